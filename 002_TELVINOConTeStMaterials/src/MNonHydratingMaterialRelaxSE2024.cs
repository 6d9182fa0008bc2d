/*
 * Holds the parameters of a non-hydrating concrete material that also carries relaxation data, on
 * top of the data kept by MNonHydratingMaterial2013. Each public setter first checks CanChange and
 * throws ChangingWriteProtectedException when the instance is write-protected. The two value
 * constructors fill the same defaults and create a new MRelaxData that receives this instance. The
 * copy constructor and GetClone both go through SetTo, which copies the base data before this
 * class's fields. HasSameParameters and the PrepareRepDescrOpen overloads compare or report the
 * same set of values, so a new field has to be added to all of them.
 */
using TELVINO.ConTeSt.MiscNoSer;
using System.Collections.Generic;
using System;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc;

namespace TELVINO.ConTeSt.Materials
{
    /// <summary>
    /// Materialinstanser för materialet icke-hydratiserande betong med relaxationsdata.
    /// </summary>
    [CanonicalTarget("BE685943-AA34-4BBF-9BDB-240B70B3F631",Scope.Published)]
    public class MNonHydratingMaterialRelaxSE2024 : MNonHydratingMaterial2013
    {
        //Stödjer denna versionen mekanik i beräkningarna?
        private bool supportMech;
        /// <summary>
        /// Poissons tal för aktuell betong.
        /// Giltig inpassning 0..0.5
        /// </summary>
        private double poRatio;
        /// <summary>
        /// Stores the value only while CanChange is true and otherwise throws. No range check is
        /// made here, so a value outside 0..0.5 is accepted as it is.
        /// </summary>
        public double PoRatio
        {
            get { return this.poRatio; }
            set
            {
                if (this.CanChange)
                    this.poRatio = value;
                else
                    throw new ChangingWriteProtectedException();
            }
        }

        /// <summary>
        /// Längdutvidgningskoefficient för aktuell betong
        /// </summary>
        private double alfaHeat;
        /// <summary>
        /// Guarded like the other setters: a write-protected material rejects a new thermal
        /// expansion coefficient with an exception instead of ignoring it.
        /// </summary>
        public double AlfaHeat
        {
            get { return this.alfaHeat; }
            set
            {
                if (this.CanChange)
                    this.alfaHeat = value;
                else
                    throw new ChangingWriteProtectedException();
            }
        }

        /// <summary>
        /// Data för att bekräfta relaxationsegenskaperna hos betongmaterialet.
        /// </summary>
        private MRelaxData relaxData;
        /// <summary>
        /// Returnerar materialinstansernas relaxationsdata
        /// </summary>
        public MRelaxData RelaxData
        {
            // There is no setter, so callers cannot assign a new MRelaxData. Only the constructors
            // and SetTo replace the object held in relaxData.
            get { return this.relaxData; }
        }

        /// <summary>
        /// Karakteristisk slutlig tryckhållfasthet
        /// </summary>
        private double fcc;
        /// <summary>
        /// Fcc is guarded by CanChange like every other parameter, and it is written unchanged into
        /// the open report.
        /// </summary>
        public double Fcc
        {
            get { return this.fcc; }
            set
            {
                if (this.CanChange)
                    this.fcc = value;
                else
                    throw new ChangingWriteProtectedException();
            }
        }

        /// <summary>
        /// Karakteristisk tryckhållfasthet i brott
        /// </summary>
        private double fct;
        /// <summary>
        /// Fct has no check against Fcc, so a value larger than Fcc is stored as given.
        /// </summary>
        public double Fct
        {
            get { return this.fct; }
            set
            {
                if (this.CanChange)
                    this.fct = value;
                else
                    throw new ChangingWriteProtectedException();
            }
        }

        /// <summary>
        /// Längdutvidgningskoefficient för beräkning av termiska längdutvidgningar
        /// </summary>
        private double alfaCT;
        /// <summary>
        /// The stored AlfaCT still takes part in copying when UseAlfaCT is false, but it is skipped
        /// in comparison and in the open report.
        /// </summary>
        public double AlfaCT
        {
            get { return this.alfaCT; }
            set
            {
                if (this.CanChange)
                    this.alfaCT = value;
                else
                    throw new ChangingWriteProtectedException();
            }
        }

        /// <summary>
        /// True om parameter alfaCT ska användas
        /// </summary>
        private bool useAlfaCT;
        /// <summary>
        /// While this flag is false, HasSameParameters ignores AlfaCT and PrepareRepDescrOpen
        /// leaves it out. Two materials that differ only in AlfaCT therefore count as equal as long
        /// as the flag is off.
        /// </summary>
        public bool UseAlfaCT
        {
            get
            {
                return this.useAlfaCT;
            }
            set
            {
                if (this.CanChange)
                    this.useAlfaCT = value;
                else
                    throw new ChangingWriteProtectedException();
            }
        }
        /// <summary>
        /// Protected konstruktor avsedd för Serialize-Deserialize.
        /// </summary>
        /// <param name="ct">CanonicalTagetAttribute ej använd</param>
        protected MNonHydratingMaterialRelaxSE2024(CanonicalTargetAttribute ct)
          : base(ct) { }
        /// <summary>
        /// Publik konstruktor för materialet anpassad för det icke-hydratiserande betongmaterialet
        /// </summary>
        public MNonHydratingMaterialRelaxSE2024()
        {
            // Both value constructors set supportMech to true. This makes HasSameParameters
            // compare the mechanical fields for instances created either way.
            this.supportMech = true;
            // A new MRelaxData is created for each instance and is given this material. The object
            // is not shared with any other material.
            this.relaxData = new MRelaxData(this);

            // The defaults are written to the fields directly, bypassing the CanChange guard on
            // the properties.
            this.poRatio = 0.18;//Poissons tal
            this.alfaHeat = 10.0e-6;//Längdutvidgningskoefficient
            this.fcc = 50.0; //Slutlig tryckhållfasthet (Karakteristisk in SE2013)
            this.fct = 5.0;  //Karakteristisk tryckhållfasthet (i brott)
            // AlfaCT defaults to 0.8 and is active from the start, because useAlfaCT is set to
            // true on the next line.
            this.alfaCT = 0.8;
            this.useAlfaCT = true;
        }
        /// <summary>
        /// Materialkonstruktor avsedd för Serialize-Deserialize.
        /// </summary>
        /// <param name="name">Materialets namn</param>
        /// <param name="descr">Materialets beskrivning</param>
        public MNonHydratingMaterialRelaxSE2024(string name, string descr)
            : base(name, descr)
        {
            // The same defaults as the parameterless constructor, applied after the base
            // constructor has taken the name and description.
            this.supportMech = true;
            this.relaxData = new MRelaxData(this);

            this.poRatio = 0.18;//Poissons tal
            this.alfaHeat = 10.0e-6;//Längdutvidgningskoefficient
            this.fcc = 50.0; //Slutlig tryckhållfasthet (Karakteristisk in SE2013)
            this.fct = 5.0;  //Karakteristisk tryckhållfasthet (i brott)
            this.alfaCT = 0.8;
            this.useAlfaCT = true;
        }
        /// <summary>
        /// Skapar en materialinstanserna genom kopiering med MNonHydratingMaterialRelaxSE2024-parameterform
        /// </summary>
        /// <param name="m">Materialinstans vilken kopieras</param>
        public MNonHydratingMaterialRelaxSE2024(MNonHydratingMaterialRelaxSE2024 m)
        {
            // SetTo assigns most values through the guarded properties. The copy therefore
            // succeeds only if CanChange holds for the new instance.
            this.SetTo(m);
        }

        /// <summary>
        /// Returnerar om aktuell applikation och skriptmotor har mekanikstöds
        /// </summary>
        public override bool SupportMech
        {
            get
            {
                // Returns true whatever the value of the private supportMech field. That field is
                // consulted only when comparing and copying.
                return true;
            }
        }
        /// <summary>
        /// Copies the base data first and then this class's fields. The properties are assigned
        /// through their guarded setters, while supportMech is written directly. relaxData is
        /// rebuilt as a new MRelaxData from m.relaxData with this instance passed in, so the two
        /// materials hold different MRelaxData objects.
        /// </summary>
        public void SetTo(MNonHydratingMaterialRelaxSE2024 m)
        {
            base.SetTo(m);

            this.supportMech = m.supportMech;
            this.PoRatio = m.PoRatio;
            this.AlfaHeat = m.AlfaHeat;
            this.Fct = m.Fct;
            this.Fcc = m.Fcc;
            this.AlfaCT = m.AlfaCT;
            this.UseAlfaCT = m.UseAlfaCT;
            this.relaxData = new MRelaxData(m.relaxData, this);
        }
        /// <summary>
        /// Bestämmer om aktuell materialinstans och obj har samma parameterdata.
        /// </summary>
        /// <param name="obj">Grundmaterialinstanserna av klassen MNonHydratingMaterialRelaxSE2024</param>
        /// <returns>Returnerar true/false om materialinstanserna har samma parameterdata</returns>
        public override bool HasSameParameters(MAbsMaterial obj)
        {
            // The is test also accepts subclasses of this type. Any other type, and null, returns
            // false.
            if (obj is MNonHydratingMaterialRelaxSE2024)
            {
                // The base parameters are checked first, so a mismatch there ends the comparison
                // before the cast.
                if (!base.HasSameParameters(obj))
                    return false;
                MNonHydratingMaterialRelaxSE2024 m = (MNonHydratingMaterialRelaxSE2024)obj;

                // The mechanical fields are compared only when supportMech is true. If both
                // instances had it false, they would match on the base data alone.
                if (this.supportMech != m.supportMech)
                    return false;
                if (this.supportMech)
                {
                    if (this.PoRatio != m.PoRatio)
                        return false;
                    if (this.AlfaHeat != m.AlfaHeat)
                        return false;
                    if (this.Fcc != m.Fcc)
                        return false;
                    if (this.Fct != m.Fct)
                        return false;
                    if (this.UseAlfaCT != m.UseAlfaCT)
                        return false;
                    // AlfaCT counts only while the flag is on. For example, with UseAlfaCT true on
                    // both and AlfaCT 0.8 against 0.7 the result is false, but with the flag false
                    // on both the same values give true.
                    if (this.UseAlfaCT && this.AlfaCT != m.AlfaCT)
                        return false;
                    // The relaxation data is compared through MRelaxData.Equals as the last step.
                    if (!this.relaxData.Equals(m.relaxData))
                        return false;
                }
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// Returnerar materialinstansernas hashkod för datatypen MNonHydratingMaterialRelaxSE2024
        /// </summary>
        /// <returns>Hashkoden för materialinstansen MNonHydratingMaterialRelaxSE2024</returns>
        public override int GetHashCode()
        {
            // Combines the base hash with the hashes of AlfaHeat and PoRatio by XOR. Fcc, Fct,
            // AlfaCT and the relaxation data do not enter the hash.
            return base.GetHashCode() ^
                   this.AlfaHeat.GetHashCode() ^
                   this.PoRatio.GetHashCode();
        }
        /// <summary>
        /// Returnerar en kloninstans med materialet MNonHydratingMaterialRelaxSE2024
        /// </summary>
        /// <returns>Kloninstans med materialet MNonHydratingMaterialRelaxSE2024. Typecasta mot MAbsMaterial</returns>
        public override MAbsMaterial GetClone()
        {
            // The clone is built through the copy constructor, so it inherits SetTo's need for a
            // changeable target.
            return new MNonHydratingMaterialRelaxSE2024(this);
        }
        /// <summary>
        /// Adds no confidential rows of its own; only the base rows are produced.
        /// </summary>
        protected override void PrepareRepDescrConfidential(List<MIReportTextRow> listrows, int curtab)
        {
            base.PrepareRepDescrConfidential(listrows, curtab);
        }
        /// <summary>
        /// Passes only listrows and curtab on to the base, so the edited material does not affect
        /// the confidential part.
        /// </summary>
        protected override void PrepareRepDescrConfidential(List<MIReportTextRow> listrows, int curtab, MAbsMaterial edited)
        {
            base.PrepareRepDescrConfidential(listrows, curtab);
        }
        protected override void PrepareRepDescrOpen(List<MIReportTextRow> listrows, int curtab)
        {
            // The base rows are written first, then Poisson's ratio, thermal expansion, Fcc and
            // Fct. AlfaCT follows only when in use, and the relaxation rows come last.
            base.PrepareRepDescrOpen(listrows, curtab);
            this.RepOut(VariableHandler.PoissonsRatio, this.poRatio, listrows, curtab);
            this.RepOut(VariableHandler.AlfaH, this.alfaHeat, listrows, curtab);
            this.RepOut(VariableHandler.Fcc, this.fcc, listrows, curtab);
            this.RepOut(VariableHandler.Fct, this.fct, listrows, curtab);
            if (this.UseAlfaCT)
                this.RepOut(VariableHandler.AlfaCT, this.alfaCT, listrows, curtab);
            this.relaxData.PrepareRepDescrOpen(listrows, curtab, (MAbsMaterial)this);
        }
        protected override void PrepareRepDescrOpen(List<MIReportTextRow> listrows, int curtab, MAbsMaterial edited)
        {
            // When edited is of another type, the full description of this material is written. If
            // the two differ, an "ändrad till:" paragraph follows, with the edited material's own
            // description one tab level deeper.
            if (!(edited is MNonHydratingMaterialRelaxSE2024))
            {
                this.PrepareRepDescrOpen(listrows, curtab);
                if (!this.Equals(edited))
                {
                    listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.X("ändrad till:"), curtab));
                    edited.GetRepDescr(listrows, curtab + 1, false, false);
                }
            }
            else
            {
                // For an edited material of this type, each value is written as an original/edited
                // pair through the three-value RepOut overload.
                base.PrepareRepDescrOpen(listrows, curtab);
                MNonHydratingMaterialRelaxSE2024 m = (MNonHydratingMaterialRelaxSE2024)edited;
                {
                    this.RepOut(VariableHandler.PoissonsRatio, this.poRatio, m.poRatio, listrows, curtab);
                    this.RepOut(VariableHandler.AlfaH, this.alfaHeat, m.alfaHeat, listrows, curtab);
                    this.RepOut(VariableHandler.Fcc, this.fcc, m.fcc, listrows, curtab);
                    this.RepOut(VariableHandler.Fct, this.fct, m.fct, listrows, curtab);
                    // A change of the UseAlfaCT flag gets its own text paragraph, worded according
                    // to whether the edited material uses AlfaCT.
                    if (this.useAlfaCT != m.useAlfaCT)
                        if (m.useAlfaCT)
                            listrows.Add(MIReportTextRow.GetTextParagraph(VariableHandler.AlfaCT.Name + Xlator.X(" används till skillnad från originalmaterial."), curtab));
                        else
                            listrows.Add(MIReportTextRow.GetTextParagraph(VariableHandler.AlfaCT.Name + Xlator.X(" används inte till skillnad från originalmaterial."), curtab));
                    // The AlfaCT pair is written only when the original uses it. If only the
                    // edited material uses AlfaCT, the paragraph above is the only mention of it.
                    if (this.useAlfaCT)
                        this.RepOut(VariableHandler.AlfaCT, this.alfaCT, m.alfaCT, listrows, curtab);
                    // The relaxation data reports its own differences against the edited
                    // material's relaxation data.
                    this.relaxData.PrepareRepDescrOpen(listrows, curtab, m.relaxData, (MAbsMaterial)this);
                }
            }
        }
    }
}

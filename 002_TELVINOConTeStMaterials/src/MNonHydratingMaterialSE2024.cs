/*
 * Holds the parameters of a non-hydrating concrete material with Poisson's ratio, thermal
 * expansion, E-modulus and two strengths, on top of MNonHydratingMaterial2013. Each public setter
 * throws ChangingWriteProtectedException unless CanChange is true. Both value constructors write
 * the same defaults directly to the fields. Copying runs through SetTo, comparison through
 * HasSameParameters, and the PrepareRepDescrOpen overloads write the values into report rows, so
 * these four places must list the same fields.
 */
using TELVINO.ConTeSt.MiscNoSer;
using System.Collections.Generic;
using System;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc;

namespace TELVINO.ConTeSt.Materials
{
    /// <summary>
    /// Materialinstanser för materialet icke-hydratiserande betong.
    /// </summary>
    [CanonicalTarget("5C63ABE3-9E4F-40AA-96BD-B3CF27BAB9D6", Scope.Published)]
    public class MNonHydratingMaterialSE2024 : MNonHydratingMaterial2013
    {
        //Stödjer denna versionen mekanik i beräkningarna?
        private bool supportMech;
        /// <summary>
        /// Poissons tal för aktuell betong.
        /// Giltig inpassning 0..0.5
        /// </summary>
        private double poRatio;
        /// <summary>
        /// Writes only while CanChange is true and otherwise throws. The 0..0.5 range in the field
        /// comment is not checked here.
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
        /// expansion coefficient with an exception.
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
        /// E-modul för aktuell betong
        /// </summary>
        private double eModulus;
        /// <summary>
        /// The E-modulus is guarded here, but SetTo writes the field directly, so copying never
        /// goes through this check.
        /// </summary>
        public double EModulus
        {
            get { return this.eModulus; }
            set
            {
                if (this.CanChange)
                    this.eModulus = value;
                else
                    throw new ChangingWriteProtectedException();
            }
        }

        /// <summary>
        /// Karakteristisk slutlig tryckhållfasthet
        /// </summary>
        private double fcc;
        /// <summary>
        /// Fcc is reported and compared unchanged. The setter does no range check.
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
        /// Fct has no check against Fcc, so any value is stored as given while the material is
        /// changeable.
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
        /// Protected konstruktor avsedd för Serialize-Deserialize.
        /// </summary>
        /// <param name="ct">CanonicalTagetAttribute ej använd</param>
        protected MNonHydratingMaterialSE2024(CanonicalTargetAttribute ct)
          : base(ct) { }
        /// <summary>
        /// Publik konstruktor för materialet anpassad för det icke-hydratiserande betongmaterialet
        /// </summary>
        public MNonHydratingMaterialSE2024()
        {
            // supportMech is set to true in both value constructors, so HasSameParameters compares
            // the mechanical fields.
            this.supportMech = true;

            // Default E-modulus 5.0, written to the field directly like the other defaults,
            // bypassing the CanChange guard.
            this.eModulus = 5.0;//E-modul
            this.poRatio = 0.18;//Poissons tal
            this.alfaHeat = 10.0e-6;//Längdutvidgningskoefficient
            this.fcc = 50.0; //Slutlig tryckhållfasthet (Karakteristisk in SE2013)
            this.fct = 5.0;  //Karakteristisk tryckhållfasthet (i brott)
        }

        /// <summary>
        /// Hands name and description to the base constructor and then sets the same defaults as
        /// the parameterless constructor.
        /// </summary>
        public MNonHydratingMaterialSE2024(string name, string descr)
            : base(name, descr)
        {
            this.supportMech = true;

            this.eModulus = 5.0;//E-modul
            this.poRatio = 0.18;//Poissons tal
            this.alfaHeat = 10.0e-6;//Längdutvidgningskoefficient
            this.fcc = 50.0; //Slutlig tryckhållfasthet (Karakteristisk in SE2013)
            this.fct = 5.0;  //Karakteristisk tryckhållfasthet (i brott)
        }
        /// <summary>
        /// Skapar en materialinstanserna genom kopiering med MNonHydratingMaterialSE2024-parameterform
        /// </summary>
        /// <param name="m">Materialinstans vilken kopieras</param>
        public MNonHydratingMaterialSE2024(MNonHydratingMaterialSE2024 m)
        {
            // SetTo assigns four values through guarded properties, so the copy needs CanChange to
            // be true on the new instance.
            this.SetTo(m);
        }

        /// <summary>
        /// Returnerar om aktuell applikation och skriptmotor har mekanikstöds
        /// </summary>
        public override bool SupportMech
        {
            get
            {
                // Returns true regardless of the supportMech field, which is used only in
                // comparison and copying.
                return true;
            }
        }



        /// <summary>
        /// Copies the base data first. PoRatio, AlfaHeat, Fct and Fcc go through their guarded
        /// setters, while supportMech and eModulus are written to the fields directly.
        /// </summary>
        public void SetTo(MNonHydratingMaterialSE2024 m)
        {
            base.SetTo(m);

            this.supportMech = m.supportMech;
            this.PoRatio = m.PoRatio;
            this.AlfaHeat = m.AlfaHeat;
            this.Fct = m.Fct;
            this.Fcc = m.Fcc;
            this.eModulus = m.eModulus;
        }
        /// <summary>
        /// Bestämmer om aktuell materialinstans och obj har samma parameterdata.
        /// </summary>
        /// <param name="obj">Grundmaterialinstanserna av klassen MNonHydratingMaterialSE2024</param>
        /// <returns>Returnerar true/false om materialinstanserna har samma parameterdata</returns>
        public override bool HasSameParameters(MAbsMaterial obj)
        {
            // Accepts this type and its subclasses. Any other type, or null, gives false without
            // touching the base comparison.
            if (obj is MNonHydratingMaterialSE2024)
            {
                // A mismatch in the base parameters ends the comparison before the cast.
                if (!base.HasSameParameters(obj))
                    return false;
                MNonHydratingMaterialSE2024 m = (MNonHydratingMaterialSE2024)obj;

                // With supportMech false on both, the block below is skipped and equality rests on
                // the base data alone.
                if (this.supportMech != m.supportMech)
                    return false;
                if (this.supportMech)
                {
                    // Exact double comparison: values that differ only by rounding make the
                    // materials unequal.
                    if (this.PoRatio != m.PoRatio)
                        return false;
                    if (this.AlfaHeat != m.AlfaHeat)
                        return false;
                    if (this.EModulus != m.EModulus)
                        return false;
                    if (this.Fcc != m.Fcc)
                        return false;
                    if (this.Fct != m.Fct)
                        return false;
                }
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// Returnerar materialinstansernas hashkod för datatypen MNonHydratingMaterialSE2024
        /// </summary>
        /// <returns>Hashkoden för materialinstansen MNonHydratingMaterialSE2024</returns>
        public override int GetHashCode()
        {
            // XORs the base hash with the hashes of AlfaHeat, PoRatio and EModulus. Fcc and Fct
            // are left out of the hash.
            return base.GetHashCode() ^
                   this.AlfaHeat.GetHashCode() ^
                    this.PoRatio.GetHashCode() ^
                    this.EModulus.GetHashCode();
        }
        /// <summary>
        /// Returnerar en kloninstans med materialet MNonHydratingMaterialSE2024
        /// </summary>
        /// <returns>Kloninstans med materialet MNonHydratingMaterialSE2024. Typecasta mot MAbsMaterial</returns>
        public override MAbsMaterial GetClone()
        {
            // The clone goes through the copy constructor and SetTo.
            return new MNonHydratingMaterialSE2024(this);
        }
        protected override void PrepareRepDescrConfidential(List<MIReportTextRow> listrows, int curtab)
        {
            // No confidential rows of its own are added.
            base.PrepareRepDescrConfidential(listrows, curtab);
        }
        protected override void PrepareRepDescrConfidential(List<MIReportTextRow> listrows, int curtab, MAbsMaterial edited)
        {
            // The edited material is not passed to the base, so the confidential part is the same
            // as without it.
            base.PrepareRepDescrConfidential(listrows, curtab);
        }
        protected override void PrepareRepDescrOpen(List<MIReportTextRow> listrows, int curtab)
        {
            // The base rows are written first, then Poisson's ratio, thermal expansion, E-modulus,
            // Fcc and Fct, in that order.
            base.PrepareRepDescrOpen(listrows, curtab);
            this.RepOut(VariableHandler.PoissonsRatio, this.poRatio, listrows, curtab);
            this.RepOut(VariableHandler.AlfaH, this.alfaHeat, listrows, curtab);
            this.RepOut(VariableHandler.Emodulus, this.eModulus, listrows, curtab);
            this.RepOut(VariableHandler.Fcc, this.fcc, listrows, curtab);
            this.RepOut(VariableHandler.Fct, this.fct, listrows, curtab);
        }
        protected override void PrepareRepDescrOpen(List<MIReportTextRow> listrows, int curtab, MAbsMaterial edited)
        {
            // For an edited material of another type, the full description of this one is written.
            // If the two are unequal, an "ändrad till:" paragraph follows, with the edited
            // description indented one tab level deeper.
            if (!(edited is MNonHydratingMaterialSE2024))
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
                // For an edited material of this type, the base rows are written and then each
                // value as an original/edited pair in the same order as the single-material
                // report.
                base.PrepareRepDescrOpen(listrows, curtab);
                MNonHydratingMaterialSE2024 m = (MNonHydratingMaterialSE2024)edited;
                {
                    this.RepOut(VariableHandler.PoissonsRatio, this.poRatio, m.poRatio, listrows, curtab);
                    this.RepOut(VariableHandler.AlfaH, this.alfaHeat, m.alfaHeat, listrows, curtab);
                    this.RepOut(VariableHandler.Emodulus, this.eModulus, m.eModulus, listrows, curtab);
                    this.RepOut(VariableHandler.Fcc, this.fcc, m.fcc, listrows, curtab);
                    this.RepOut(VariableHandler.Fct, this.fct, m.fct, listrows, curtab);
                }
            }
        }
    }
}

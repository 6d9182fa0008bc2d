/*
 * Holds the parameters of a young concrete material on top of MYoungConcrete2013. These cover
 * Poisson's ratio, thermal expansion, the 28-day strength, beta1, reinforcement contents across
 * and along the normal force, relaxation data in MRelaxDataYC, and four shrinkage-model values.
 * Each public setter throws ChangingWriteProtectedException unless CanChange is true. The value
 * constructors fill the same defaults and create a new MRelaxDataYC that receives this instance.
 * SetTo, HasSameParameters and the two PrepareRepDescrOpen overloads each walk the same list of
 * fields and must be kept in step with it.
 */
using TELVINO.ConTeSt.MiscNoSer;
using System.Collections.Generic;
using System;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc;

namespace TELVINO.ConTeSt.Materials
{
    /// <summary>
    /// Materialinstanser för materialet unggbetong anpassat för SHR.
    /// </summary>
    [CanonicalTarget("6325D087-AC8C-4199-9F4F-F4A3B8EDDCBC",Scope.Published)]
    public class MYoungConcreteSE2024 : MYoungConcrete2013
    {
        //Stödjer denna versionen mekanik i beräkningarna?
        private bool supportMech;
        /// <summary>
        /// Poissons tal för aktuell betong.
        /// Giltig inpassning 0..0.5
        /// </summary>
        private double poRatio;
        /// <summary>
        /// Stores the value only while CanChange is true and otherwise throws. The 0..0.5 range is
        /// not checked.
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
        /// Guarded like every other setter in this class; a write-protected material rejects the
        /// change with an exception.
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
        /// Karaktäristisk tryckhållfasthet vid 28 dygn.
        /// </summary>
        private double fct28d;
        /// <summary>
        /// The 28-day strength is reported under VariableHandler.Fct28d. The setter does no range
        /// check.
        /// </summary>
        public double Fct28d
        {
            get { return this.fct28d; }
            set
            {
                if (this.CanChange)
                    this.fct28d = value;
                else
                    throw new ChangingWriteProtectedException();
            }
        }

        /// <summary>
        /// Värde på faktorn beta1 för betongens utveckling av elasticitetsmodul.
        /// </summary>
        private double beta1;
        /// <summary>
        /// beta1 is written to the field directly by SetTo, so this guard only applies to outside
        /// edits.
        /// </summary>
        public double Beta1
        {
            get { return this.beta1; }
            set
            {
                if (this.CanChange)
                    this.beta1 = value;
                else
                    throw new ChangingWriteProtectedException();
            }
        }

        /// <summary>
        /// Längdutvidgningskoefficienten för betong
        /// </summary>
        private double alfact;
        /// <summary>
        /// Unlike most defaults, the constructors assign this value through the property, so it
        /// passes the CanChange check there.
        /// </summary>
        public double Alfact
        {
            get { return this.alfact; }
            set
            {
                if (this.CanChange)
                    this.alfact = value;
                else
                    throw new ChangingWriteProtectedException();
            }
        }

        /// <summary>
        /// Värde på armeringsinnehåll tvärs normalkraftens riktning
        /// </summary>
        private double raaT;
        /// <summary>
        /// The property name RhoT fronts the field raaT. Both constructors set it through the
        /// property to 0.0.
        /// </summary>
        public double RhoT
        {
            get { return this.raaT; }
            set
            {
                if (this.CanChange)
                    this.raaT = value;
                else
                    throw new ChangingWriteProtectedException();
            }
        }

        /// <summary>
        /// Värde på armeringsinnehåll i normalkraftens riktning
        /// </summary>
        private double raaFi;
        /// <summary>
        /// Fronts raaFi and defaults to 0.0, set through the property in the constructors like
        /// RhoT.
        /// </summary>
        public double RhoFi
        {
            get { return this.raaFi; }
            set
            {
                if (this.CanChange)
                    this.raaFi = value;
                else
                    throw new ChangingWriteProtectedException();
            }
        }

        /// <summary>
        /// Relaxationsdata för aktuell betong
        /// </summary>
        private MRelaxDataYC relaxData;
        public MRelaxDataYC RelaxData
        {
            // Read-only: only the constructors and SetTo replace the MRelaxDataYC object.
            get { return this.relaxData; }
        }

        /// <summary>
        /// Värde på tiden efter vilken den större delen av krympningskvoten utvecklats.
        /// </summary>
        private double timeSHR1;
        /// <summary>
        /// timeSHR1 defaults to 5.0 and is reported before ThetaSHR and EthaSHR.
        /// </summary>
        public double TimeSHR1
        {
            get { return this.timeSHR1; }
            set
            {
                if (this.CanChange)
                    this.timeSHR1 = value;
                else
                    throw new ChangingWriteProtectedException();
            }
        }

        /// <summary>
        /// Värde på betongens fria krympning, vilket betongen ska tilldelas.
        /// </summary>
        private double epsSHRTOT;
        /// <summary>
        /// The free shrinkage defaults to -0.0002. It is reported last, under
        /// VariableHandler.EpsSU.
        /// </summary>
        public double EpsSHRTOT
        {
            get { return this.epsSHRTOT; }
            set
            {
                if (this.CanChange)
                    this.epsSHRTOT = value;
                else
                    throw new ChangingWriteProtectedException();
            }
        }

        /// <summary>
        /// Värde på övergångstiden i dygn för modellregel a.1.2 i den allmänna korttidsmodellen för krympning.
        /// </summary>
        private double thetaSHR;
        /// <summary>
        /// Defaults to 72.0 days and is compared exactly in HasSameParameters.
        /// </summary>
        public double ThetaSHR
        {
            get { return this.thetaSHR; }
            set
            {
                if (this.CanChange)
                    this.thetaSHR = value;
                else
                    throw new ChangingWriteProtectedException();
            }
        }

        /// <summary>
        /// Värde på exponenten etha i modellregel a.1.2 i den allmänna korttidsmodellen för krympning.
        /// </summary>
        private double ethaSHR;
        /// <summary>
        /// The exponent defaults to 0.4 and is reported under VariableHandler.EthaSH.
        /// </summary>
        public double EthaSHR
        {
            get { return this.ethaSHR; }
            set
            {
                if (this.CanChange)
                    this.ethaSHR = value;
                else
                    throw new ChangingWriteProtectedException();
            }
        }
        /// <summary>
        /// Protected konstruktor avsedd för Serialize-Deserialize.
        /// </summary>
        /// <param name="ct">CanonicalTagetAttribute ej använd</param>
        protected MYoungConcreteSE2024(CanonicalTargetAttribute ct)
          : base(ct) { }

        /// <summary>
        /// Publik konstruktor med standardvärden.
        /// </summary>
        public MYoungConcreteSE2024()
        {
            // supportMech is set to true, so HasSameParameters compares every field of this class.
            this.supportMech = true;
            // Each instance gets its own MRelaxDataYC, created with this material passed in.
            this.relaxData = new MRelaxDataYC(this);

            this.poRatio = 0.18;
            this.alfaHeat = 10.0e-6;
            this.fct28d = 5.0;
            this.beta1 = 0.667;
            // Alfact, RhoFi and RhoT are set through their guarded properties, unlike the
            // surrounding defaults. These three lines throw if CanChange is false at this point.
            this.Alfact = 0.7;
            this.RhoFi = 0.0;
            this.RhoT = 0.0;
            this.timeSHR1 = 5.0;
            // The default free shrinkage is a negative value, -0.0002.
            this.epsSHRTOT = -0.0002;
            this.thetaSHR = 72.0;
            this.ethaSHR = 0.4;
        }


        /// <summary>
        /// Publik konstruktor avsedd för Serialize-Deserialize.
        /// </summary>
        /// <param name="name">Namn för kloninstans</param>
        /// <param name="descr">Beskrivning för kloninstans</param>
        /// <param name="supheat">Stöd för värmeberäkningen för kloninstans</param>
        public MYoungConcreteSE2024(string name, string descr, bool supheat = true)
            : base(name, descr, supheat)
        {
            // The base constructor receives name, description and the heat-support flag, which
            // defaults to true. The defaults that follow match the parameterless constructor.
            this.supportMech = true;
            this.relaxData = new MRelaxDataYC(this);

            this.poRatio = 0.18;
            this.alfaHeat = 10.0e-6;
            this.fct28d = 5.0;
            this.beta1 = 0.667;
            this.Alfact = 0.7;
            this.RhoFi = 0.0;
            this.RhoT = 0.0;
            this.timeSHR1 = 5.0;
            this.epsSHRTOT = -0.0002;
            this.thetaSHR = 72.0;
            this.ethaSHR = 0.4;

        }
        /// <summary>
        /// SetTo assigns PoRatio and AlfaHeat through the guarded setters, so the copy needs
        /// CanChange on the new instance.
        /// </summary>
        public MYoungConcreteSE2024(MYoungConcreteSE2024 m) { this.SetTo(m); }

        /// <summary>
        /// Returnerar om aktuell applikation och skriptmotor har mekanikstöds
        /// </summary>
        public override bool SupportMech
        {
            get
            {
                // Returns true independent of the supportMech field.
                return true;
            }
        }
        /// <summary>
        /// Copies the base data first. Only PoRatio and AlfaHeat pass through guarded setters; the
        /// other fields are written directly. relaxData is rebuilt as a new MRelaxDataYC from m's
        /// data with this instance passed in.
        /// </summary>
        public void SetTo(MYoungConcreteSE2024 m)
        {
            base.SetTo(m);

            this.supportMech = m.supportMech;
            this.PoRatio = m.PoRatio;
            this.AlfaHeat = m.AlfaHeat;
            this.fct28d = m.fct28d;
            this.beta1 = m.beta1;
            this.alfact = m.alfact;
            this.raaT = m.raaT;
            this.raaFi = m.raaFi;
            this.relaxData = new MRelaxDataYC(m.relaxData, this);
            this.timeSHR1 = m.timeSHR1;
            this.epsSHRTOT = m.epsSHRTOT;
            this.thetaSHR = m.thetaSHR;
            this.ethaSHR = m.ethaSHR;
        }
        /// <summary>
        /// Bestämmer om aktuell materialinstans och obj har samma parameterdata.
        /// </summary>
        /// <param name="obj">Grundmaterialinstanserna av klassen MYoungConcreteSE2024</param>
        /// <returns>Returnerar true/false om materialinstanserna har samma parameterdata</returns>
        public override bool HasSameParameters(MAbsMaterial obj)
        {
            // Accepts this type and its subclasses. Any other type, or null, returns false.
            if (obj is MYoungConcreteSE2024)
            {
                // The base comparison runs first and ends the test on any mismatch.
                if (!base.HasSameParameters(obj))
                    return false;
                MYoungConcreteSE2024 m = (MYoungConcreteSE2024)obj;

                if (this.supportMech != m.supportMech)
                    return false;
                // All fields below are compared only while supportMech is true. Each comparison is
                // an exact double test, so values differing by rounding count as different.
                if (this.supportMech)
                {
                    if (this.PoRatio != m.PoRatio)
                        return false;
                    if (this.AlfaHeat != m.AlfaHeat)
                        return false;
                    if (this.fct28d != m.fct28d)
                        return false;
                    if (this.beta1 != m.beta1)
                        return false;
                    if (this.alfact != m.alfact)
                        return false;
                    if (this.raaT != m.raaT)
                        return false;
                    if (this.raaFi != m.raaFi)
                        return false;
                    // The relaxation data is compared through MRelaxDataYC.Equals, between the
                    // reinforcement and shrinkage checks.
                    if (!this.relaxData.Equals(m.relaxData))
                        return false;
                    if (this.timeSHR1 != m.timeSHR1)
                        return false;
                    if (this.epsSHRTOT != m.epsSHRTOT)
                        return false;
                    if (this.thetaSHR != m.thetaSHR)
                        return false;
                    if (this.ethaSHR != m.ethaSHR)
                        return false;
                }
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// Returnerar materialinstansernas hashkod för datatypen MYoungConcreteSE2024
        /// </summary>
        /// <returns>Hashkoden för materialinstansen MYoungConcreteSE2024</returns>
        public override int GetHashCode()
        {
            // XORs the base hash with Fcc28d, ThetaRef_fin and S. None of these is declared in
            // this class, and none of this class's own fields enters the hash.
            return base.GetHashCode()
                 ^ this.Fcc28d.GetHashCode()
                 ^ this.ThetaRef_fin.GetHashCode()
                 ^ this.S.GetHashCode();
        }
        /// <summary>
        /// Returnerar en kloninstans med materialet MYoungConcreteSE2024
        /// </summary>
        /// <returns>Kloninstans med materialet MYoungConcreteSE2024. Typecasta mot MAbsMaterial</returns>
        public override MAbsMaterial GetClone()
        {
            // The clone is produced by the copy constructor.
            return new MYoungConcreteSE2024(this);
        }
        protected override void PrepareRepDescrConfidential(List<MIReportTextRow> listrows, int curtab)
        {
            // No confidential rows of its own are added.
            base.PrepareRepDescrConfidential(listrows, curtab);
        }
        protected override void PrepareRepDescrConfidential(List<MIReportTextRow> listrows, int curtab, MAbsMaterial edited)
        {
            // The edited material is not passed on, so the confidential part ignores it.
            base.PrepareRepDescrConfidential(listrows, curtab);
        }
        protected override void PrepareRepDescrOpen(List<MIReportTextRow> listrows, int curtab)
        {
            // The base rows come first. Then follow this class's values, the relaxation rows
            // between RhoFi and TimeSHR1, and the free shrinkage last.
            base.PrepareRepDescrOpen(listrows, curtab);

            this.RepOut(VariableHandler.PoissonsRatio, this.poRatio, listrows, curtab);
            this.RepOut(VariableHandler.AlfaH, this.alfaHeat, listrows, curtab);
            this.RepOut(VariableHandler.Fct28d, this.fct28d, listrows, curtab);
            this.RepOut(VariableHandler.Beta1, this.beta1, listrows, curtab);
            this.RepOut(VariableHandler.AlfaCT, this.alfact, listrows, curtab);
            this.RepOut(VariableHandler.RhoT, this.raaT, listrows, curtab);
            this.RepOut(VariableHandler.RhoFi, this.raaFi, listrows, curtab);
            this.relaxData.PrepareRepDescrOpen(listrows, curtab, (MAbsMaterial)this);
            this.RepOut(VariableHandler.TimeSHR1, this.timeSHR1, listrows, curtab);
            this.RepOut(VariableHandler.ThetaSHR, this.thetaSHR, listrows, curtab);
            this.RepOut(VariableHandler.EthaSH, this.ethaSHR, listrows, curtab);
            this.RepOut(VariableHandler.EpsSU, this.epsSHRTOT, listrows, curtab);
        }
        protected override void PrepareRepDescrOpen(List<MIReportTextRow> listrows, int curtab, MAbsMaterial edited)
        {
            // Base rows are written before the type test, so they appear in both branches.
            base.PrepareRepDescrOpen(listrows, curtab);

            // For an edited material of another type, this material's full description is written.
            // If the two are unequal, an "ändrad till:" paragraph and the edited description
            // follow, indented one level deeper.
            if (!(edited is MYoungConcreteSE2024))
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
                // For an edited material of this type, every value is written as an
                // original/edited pair, in the same order as the single-material report.
                MYoungConcreteSE2024 m = (MYoungConcreteSE2024)edited;
                {
                    this.RepOut(VariableHandler.PoissonsRatio, this.poRatio, m.poRatio, listrows, curtab);
                    this.RepOut(VariableHandler.AlfaH, this.alfaHeat, m.alfaHeat, listrows, curtab);
                    this.RepOut(VariableHandler.Fct28d, this.fct28d, m.fct28d, listrows, curtab);
                    this.RepOut(VariableHandler.Beta1, this.beta1, m.beta1, listrows, curtab);
                    this.RepOut(VariableHandler.AlfaCT, this.alfact, m.alfact, listrows, curtab);
                    this.RepOut(VariableHandler.RhoT, this.raaT, m.raaT, listrows, curtab);
                    this.RepOut(VariableHandler.RhoFi, this.raaFi, m.raaFi, listrows, curtab);
                    // The relaxation data reports its own differences against the edited
                    // material's MRelaxDataYC.
                    this.relaxData.PrepareRepDescrOpen(listrows, curtab, m.relaxData, (MAbsMaterial)this);
                    this.RepOut(VariableHandler.TimeSHR1, this.timeSHR1, m.timeSHR1, listrows, curtab);
                    this.RepOut(VariableHandler.ThetaSHR, this.thetaSHR, m.thetaSHR, listrows, curtab);
                    this.RepOut(VariableHandler.EthaSH, this.ethaSHR, m.ethaSHR, listrows, curtab);
                    this.RepOut(VariableHandler.EpsSU, this.epsSHRTOT, m.epsSHRTOT, listrows, curtab);
                }
            }
        }
    }
}

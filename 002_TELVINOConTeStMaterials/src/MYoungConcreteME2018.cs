/*
 * Holds a young-concrete material. It stores mix data (binder, strength, consistence and exposure
 * classes), thermal data, a block of numeric model parameters and optional sorption and transport
 * tables. Constructors either fill defaults or take the model parameters from an indexed array,
 * and SetTo, used by the copy constructor and GetClone, copies another instance's state into a new
 * object. Most setters are guarded by the inherited CanChange flag. HasSameParameters compares two
 * instances field by field, and the four report methods turn the mix data into report rows, either
 * alone or against an edited material.
 */
using System;
using System.Collections.Generic;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.Materials
{
    /// <summary>
    /// Mix data, thermal data and model parameters live in private fields. The thermal and class
    /// fields are filled by each public constructor, while the model parameters are filled only by
    /// the array constructor, SetTo or their property setters, and start at 0 otherwise.
    /// </summary>
    [CanonicalTargetAttribute("206F8864-D9EA-4299-AEED-E8271A6142AA", Scope.All)]
    public class MYoungConcreteME2018 : MAbsYoungConcrete
    {
        private double density;
        private double heatCapacitivity;
        private LinearFuncOfDouble heatConductivity;

        private MBinderClass binderClass;
        private MStrengthClass strengthClass;
        private double vct;
        private MConsistenceClass conClass;
        private MExpClassComb expClass;
        /// <summary>
        /// Report methods write a dmax row only when this value is above 0.
        /// </summary>
        private int dmax;
        private double co2Equ;
        /// <summary>
        /// Decides whether co2Equ is written to reports; HasSameParameters compares both fields
        /// regardless of this flag.
        /// </summary>
        private bool hasCO2Equ;

        private double cemCont;
        /// <summary>
        /// Constant true for this class; no field or constructor can turn it off.
        /// </summary>
        public override bool SupportFcc28dCemContEasyEdit { get { return true; } }

        /// <summary>
        /// Model parameters, filled in this order from p[0] to p[12] by the array constructor;
        /// kappaQ, factFcc and kappaFcc come from p[15], p[13] and p[14], out of declaration order.
        /// </summary>
        private double thetaRef;
        private double kappa3;
        private double factAdj;
        private double factSat;
        private double kappaSat;
        private double krnc;
        private double factSpeed;
        private double kappaSpeed;
        private double factStart;
        private double tauStart;
        private double alfaMax;
        private double wnMax;
        private double qMax;
        private double kappaQ;
        private double factFcc;
        private double kappaFcc;
        /// <summary>
        /// The array constructor sets this to 0 rather than reading it from p, so only its property
        /// or SetTo give it another value.
        /// </summary>
        private double epsilon;
        /// <summary>
        /// Multiplier between the stored factFcc and the reported Fcc28d. It is 1 from the default
        /// constructors and p[16] from the array constructor. It has no property, so it changes
        /// only through constructors and SetTo.
        /// </summary>
        private double Fcc28DFactor;
        /// <summary>
        /// Read back by SupportHeat and SupportHum; only the name-and-description constructor lets
        /// a caller set them to false.
        /// </summary>
        private bool supportHeat;
        private bool supportHum;

        /// <summary>
        /// Every guarded setter in this class follows one rule: the value is stored only while the
        /// inherited CanChange is true, otherwise ChangingWriteProtectedException is thrown and the
        /// old value stays.
        /// </summary>
        public double Density
        {
            get { return density; }
            set
            {
                if (CanChange)
                    this.density = value;
                else
                    throw new ChangingWriteProtectedException();
            }
        }
        public double HeatCapacitivity
        {
            get { return heatCapacitivity; }
            set
            {
                if (CanChange)
                    this.heatCapacitivity = value;
                else
                    throw new ChangingWriteProtectedException();
            }
        }
        /// <summary>
        /// Getter only, so the reference cannot be replaced from outside; constructors and SetTo
        /// replace it.
        /// </summary>
        public LinearFuncOfDouble HeatConductivity { get { return heatConductivity; } }

        public override MBinderClass Binder
        {
            get { return binderClass; }
            set
            {
                if (CanChange)
                    this.binderClass = value;
                else
                    throw new ChangingWriteProtectedException();
            }
        }
        public override MStrengthClass StrengthClass
        {
            get { return strengthClass; }
            set
            {
                if (CanChange)
                    this.strengthClass = value;
                else
                    throw new ChangingWriteProtectedException();
            }
        }
        public override double Vct
        {
            get { return vct; }
            set
            {
                if (CanChange)
                    this.vct = value;
                else
                    throw new ChangingWriteProtectedException();
            }
        }
        public override MConsistenceClass ConClass
        {
            get { return conClass; }
            set
            {
                if (CanChange)
                    this.conClass = value;
                else
                    throw new ChangingWriteProtectedException();
            }
        }
        public override MExpClassComb ExpClass
        {
            get { return expClass; }
            set
            {
                if (CanChange)
                    this.expClass = value;
                else
                    throw new ChangingWriteProtectedException();
            }
        }
        public override int Dmax
        {
            get { return dmax; }
            set
            {
                if (CanChange)
                    this.dmax = value;
                else
                    throw new ChangingWriteProtectedException();
            }
        }

        public override double CO2Equ
        {
            get { return co2Equ; }
            set
            {
                if (CanChange)
                    this.co2Equ = value;
                else
                    throw new ChangingWriteProtectedException();
            }
        }
        public override bool HasCO2Equ
        {
            get { return hasCO2Equ; }
            set
            {
                if (CanChange)
                    this.hasCO2Equ = value;
                else
                    throw new ChangingWriteProtectedException();
            }
        }
        public override double CemCont
        {
            get { return cemCont; }
            set
            {
                if (CanChange)
                    this.cemCont = value;
                else
                    throw new ChangingWriteProtectedException();
            }
        }

        /// <summary>
        /// The four sorption and transport members are plain auto-properties, so unlike the guarded
        /// ones they can be set regardless of CanChange. Both default-data constructors leave them
        /// null, and SetTo and HasSameParameters accept null.
        /// </summary>
        public double[] RadiusBaseSorption { get; set; }

        public List<METimeBasedMatrix> SorptionData { get; set; }

        public double[] RadiusBaseTransport { get; set; }

        public List<METimeBasedMatrix> TransportData { get; set; }

        /// <summary>
        /// Private setter: only constructors and SetTo replace the function object.
        /// </summary>
        public LinearFuncOfDouble WnFactFunc { get; private set; }

        /// <summary>
        /// Sets only WnFactFunc, to the single pair (10, 1). Every other field, heatConductivity
        /// and Fcc28DFactor included, keeps its type default here, so Fcc28d reads 0 × 0 = 0 until
        /// the fields are filled.
        /// </summary>
        protected MYoungConcreteME2018(CanonicalTargetAttribute ct) : base(ct) 
        {
            WnFactFunc = new LinearFuncOfDouble(this);
            WnFactFunc.AddChange(10.0, 1.0);
        }

        /// <summary>
        /// Builds the default mix. Dmax, Vct, Density and HeatCapacitivity are assigned through
        /// guarded setters, so these lines throw unless CanChange is true at this point.
        /// </summary>
        public MYoungConcreteME2018()
            : base("", "") 
        {
            supportHeat = true;
            supportHum = true;
            heatConductivity = new LinearFuncOfDouble(this);
            WnFactFunc = new LinearFuncOfDouble(this);
            WnFactFunc.AddChange(10.0, 1.0);

            // Each constructor builds its own MBinderClass, while the strength and consistence
            // classes are the objects returned by the collections' Get.
            binderClass = new MBinderClass(MCementClassCol.Get("CEM II/A-V"), false);
            strengthClass = MStrengthClassCol.Get("C 45/55");
            conClass = MConsistenceClassCol.Get("S3");
            Dmax = 16;
            Vct = 0.38;
            // Built after Vct is assigned so it receives 0.38; moved above that line it would get
            // 0.
            expClass = new MExpClassComb(Vct);
            Density = 2350;
            HeatCapacitivity = 1000;
            // Cleared before adding, so only the four pairs below define the function: 2.1 at 0
            // and 100, 1.7 at 124 and 10000.
            heatConductivity.Data.Clear();
            heatConductivity.AddChange(0.0, 2.1);
            heatConductivity.AddChange(100.0, 2.1);
            heatConductivity.AddChange(124.0, 1.7);
            heatConductivity.AddChange(10000.0, 1.7);
            // With a factor of 1, Fcc28d equals factFcc, which stays 0 here until set.
            Fcc28DFactor = 1;
        }

        /// <summary>
        /// Same defaults as the parameterless constructor; it differs only in taking the name,
        /// description and the two support flags from the caller.
        /// </summary>
        public MYoungConcreteME2018(string name, string descr, bool supheat = true, bool suphum = true) : base(name, descr)
        {
            supportHeat = supheat;
            supportHum = suphum;
            heatConductivity = new LinearFuncOfDouble(this);
            WnFactFunc = new LinearFuncOfDouble(this);
            WnFactFunc.AddChange(10.0, 1.0);

            binderClass = new MBinderClass(MCementClassCol.Get("CEM II/A-V"), false);
            strengthClass = MStrengthClassCol.Get("C 45/55");
            conClass = MConsistenceClassCol.Get("S3");
            Dmax = 16;
            Vct = 0.38;
            expClass = new MExpClassComb(Vct);
            Density = 2350;
            HeatCapacitivity = 1000;
            heatConductivity.Data.Clear();
            heatConductivity.AddChange(0.0, 2.1);
            heatConductivity.AddChange(100.0, 2.1);
            heatConductivity.AddChange(124.0, 1.7);
            heatConductivity.AddChange(10000.0, 1.7);
            Fcc28DFactor = 1;
        }

        /// <summary>
        /// Builds a fully parameterised material. p must hold at least 17 values, indices 0 to 16,
        /// or an IndexOutOfRangeException is thrown part way through. The double arrays and lists
        /// are stored as the caller's references, so later changes made through those references
        /// show up in this material.
        /// </summary>
        public MYoungConcreteME2018(string name, string descr,LinearFuncOfDouble heatcond, double density, double heatcap, double cemcont, double vct, 
            double[] p, double[] sorpkr, List<METimeBasedMatrix> sorplist, double[] transpkr, List<METimeBasedMatrix> transplist, LinearFuncOfDouble wnfactfunc) : base(name, descr)
        {
            supportHeat = true;
            supportHum = true;
            heatConductivity = heatcond;

            binderClass = new MBinderClass(MCementClassCol.Get("CEM II/A-V"), false);
            strengthClass = MStrengthClassCol.Get("C 45/55");
            conClass = MConsistenceClassCol.Get("S3");
            Dmax = 16;
            Vct = vct;
            // Built after Vct so it sees the caller's vct rather than 0.
            expClass = new MExpClassComb(Vct);
            Density = density;
            heatCapacitivity = heatcap;
            cemCont = cemcont;

            thetaRef = p[0];
            kappa3 = p[1];
            factAdj = p[2];
            factSat = p[3];
            kappaSat = p[4];
            krnc = p[5];
            factSpeed = p[6];
            kappaSpeed = p[7];
            factStart = p[8];
            tauStart = p[9];
            alfaMax = p[10];
            wnMax = p[11];
            qMax = p[12];
            kappaQ = p[15];
            // Goes through the guarded FactFcc setter, unlike its neighbours. Fcc28d reads factFcc
            // times p[16]: with p[13] = 40 and p[16] = 1.25 it reports 50.
            FactFcc = p[13];
            kappaFcc = p[14];
            epsilon = 0;

            Fcc28DFactor = p[16];

            RadiusBaseSorption = sorpkr;
            SorptionData = sorplist;
            RadiusBaseTransport = transpkr;
            TransportData = transplist;
            WnFactFunc = wnfactfunc;
        }

        /// <summary>
        /// Starts from an empty base name and description, then SetTo copies the state of m;
        /// GetClone relies on this.
        /// </summary>
        public MYoungConcreteME2018(MYoungConcreteME2018 m) : base("", "")
        {
            SetTo(m);
        }

        public override bool SupportHum { get { return supportHum; } }
        public override bool SupportHeat { get { return supportHeat; } }
        /// <summary>
        /// Constant false whichever constructor built the object.
        /// </summary>
        public override bool SupportMech { get { return false; } }

        /// <summary>
        /// Copies m into this object by direct field writes, so unlike the properties it does not
        /// consult CanChange in this class. Binder and exposure classes become new instances, while
        /// the strength and consistence class objects are shared with m.
        /// </summary>
        public void SetTo(MYoungConcreteME2018 m)
        {
            base.SetTo(m);
            binderClass = new MBinderClass(m.binderClass);
            strengthClass = m.strengthClass;
            conClass = m.conClass;
            dmax = m.dmax;
            expClass = new MExpClassComb(m.expClass);
            co2Equ = m.co2Equ;
            hasCO2Equ = m.hasCO2Equ;
            supportHeat = m.supportHeat;
            supportHum = m.supportHum;
            density = m.density;
            heatCapacitivity = m.heatCapacitivity;
            // heatConductivity and WnFactFunc become new LinearFuncOfDouble objects built from
            // m's, passing null as the second argument.
            heatConductivity = new LinearFuncOfDouble(m.heatConductivity, null);
            vct = m.vct;
            cemCont = m.cemCont;
            thetaRef = m.thetaRef;
            kappa3 = m.kappa3;
            factAdj = m.factAdj;
            factSat = m.factSat;
            kappaSat = m.kappaSat;
            krnc = m.krnc;
            // Reads through the getters here; they return the same fields as the neighbouring
            // direct reads.
            factSpeed = m.FactSpeed;
            kappaSpeed = m.kappaSpeed;
            factStart = m.factStart;
            tauStart = m.tauStart;
            alfaMax = m.alfaMax;
            wnMax = m.wnMax;
            qMax = m.qMax;
            kappaQ = m.kappaQ;
            factFcc = m.FactFcc;
            kappaFcc = m.kappaFcc;
            epsilon = m.epsilon;
            Fcc28DFactor = m.Fcc28DFactor;
            WnFactFunc = new LinearFuncOfDouble(m.WnFactFunc, null);

            // SetTo deep-copies the arrays, matrices and functions, so the copy shares no mutable
            // state with m. Sorption and transport arrays and lists that are null in m, as the
            // default constructors leave them, stay null in the copy.
            RadiusBaseSorption = (double[])m.RadiusBaseSorption?.Clone();
            SorptionData = m.SorptionData?.ConvertAll(x => new METimeBasedMatrix(x));
            RadiusBaseTransport = (double[])m.RadiusBaseTransport?.Clone();
            TransportData = m.TransportData?.ConvertAll(x => new METimeBasedMatrix(x));
        }

        /// <summary>
        /// Model-parameter accessors; each follows the guarded-setter rule.
        /// </summary>
        public double Kappa3 { get { return kappa3; } set { if (CanChange) kappa3 = value; else throw new ChangingWriteProtectedException(); } }
        public double FactAdj { get { return factAdj; } set { if (CanChange) factAdj = value; else throw new ChangingWriteProtectedException(); } }
        public double FactSat { get { return factSat; } set { if (CanChange) factSat = value; else throw new ChangingWriteProtectedException(); } }
        public double KappaSat { get { return kappaSat; } set { if (CanChange) kappaSat = value; else throw new ChangingWriteProtectedException(); } }
        public double Krnc { get { return krnc; } set { if (CanChange) krnc = value; else throw new ChangingWriteProtectedException(); } }
        public double FactSpeed { get { return factSpeed; } set { if (CanChange) factSpeed = value; else throw new ChangingWriteProtectedException(); } }
        public double KappaSpeed { get { return kappaSpeed; } set { if (CanChange) kappaSpeed = value; else throw new ChangingWriteProtectedException(); } }
        public double FactStart { get { return factStart; } set { if (CanChange) factStart = value; else throw new ChangingWriteProtectedException(); } }
        public double TauStart { get { return tauStart; } set { if (CanChange) tauStart = value; else throw new ChangingWriteProtectedException(); } }
        public double AlfaMax { get { return alfaMax; } set { if (CanChange) alfaMax = value; else throw new ChangingWriteProtectedException(); } }
        public double WnMax { get { return wnMax; } set { if (CanChange) wnMax = value; else throw new ChangingWriteProtectedException(); } }
        public double QMax { get { return qMax; } set { if (CanChange) qMax = value; else throw new ChangingWriteProtectedException(); } }
        public double KappaQ { get { return kappaQ; } set { if (CanChange) kappaQ = value; else throw new ChangingWriteProtectedException(); } }
        public double FactFcc { get { return factFcc; } set { if (CanChange) factFcc = value; else throw new ChangingWriteProtectedException(); } }
        public double KappaFcc { get { return kappaFcc; } set { if (CanChange) kappaFcc = value; else throw new ChangingWriteProtectedException(); } }
        public double Epsilon { get { return epsilon; } set { if (CanChange) epsilon = value; else throw new ChangingWriteProtectedException(); } }
        /// <summary>
        /// Fcc28d is derived: the getter multiplies factFcc by Fcc28DFactor and the setter divides
        /// by it, so factFcc is what is stored. With a factor of 1.1, setting 55 stores 50 and
        /// reading gives 55 again, up to rounding. With a factor of 0, the setter stores infinity,
        /// or NaN when the value is also 0.
        /// </summary>
        public override double Fcc28d { get { return factFcc * Fcc28DFactor; } set { if (CanChange) factFcc = value / Fcc28DFactor; else throw new ChangingWriteProtectedException(); } }

        public double ThetaRef { get { return thetaRef; } set { if(CanChange) thetaRef = value; else throw new ChangingWriteProtectedException(); } }

        public void ImportFrom(MDTYoungConcrete2013 m)
        {
        }

        /// <summary>
        /// Returns false for any object that is not this type, null included. Fields are compared
        /// one at a time, and the first mismatch returns false. Doubles use exact !=, so values
        /// must match exactly, and a NaN field makes even a copy differ. binderClass, expClass,
        /// HeatConductivity and WnFactFunc are dereferenced and must be non-null; strength and
        /// consistence classes go through object.Equals, which accepts null. Nothing from the base
        /// class is compared here.
        /// </summary>
        public override bool HasSameParameters(MAbsMaterial obj)
        {
            if (obj is MYoungConcreteME2018)
            {
                MYoungConcreteME2018 m = (MYoungConcreteME2018)obj;
                if (vct != m.vct)
                    return false;
                if (!binderClass.Equals(m.binderClass))
                    return false;
                if (!object.Equals(strengthClass, m.strengthClass))
                    return false;
                if (!object.Equals(conClass, m.conClass))
                    return false;
                if (dmax != m.dmax)
                    return false;
                if (!expClass.Equals(m.expClass))
                    return false;
                if (co2Equ != m.co2Equ)
                    return false;
                if (hasCO2Equ != m.hasCO2Equ)
                    return false;
                if (supportHeat != m.supportHeat)
                    return false;
                if (supportHum != m.supportHum)
                    return false;
                if (Density != m.Density)
                    return false;
                if (HeatCapacitivity != m.HeatCapacitivity)
                    return false;
                if (!HeatConductivity.Equals(m.HeatConductivity))
                    return false;                
                if (cemCont != m.cemCont)
                    return false;
                if (thetaRef != m.thetaRef)
                    return false;
                if (kappa3 != m.kappa3)
                    return false;
                if (factAdj != m.factAdj)
                    return false;
                if (factSat != m.factSat)
                    return false;
                if (kappaSat != m.kappaSat)
                    return false;
                if (krnc != m.krnc)
                    return false;
                if (factSpeed != m.factSpeed)
                    return false;
                if (kappaSpeed != m.kappaSpeed)
                    return false;
                if (factStart != m.factStart)
                    return false;
                if (tauStart != m.tauStart)
                    return false;
                if (alfaMax != m.alfaMax)
                    return false;
                if (wnMax != m.wnMax)
                    return false;
                if (qMax != m.qMax)
                    return false;
                if (kappaQ != m.kappaQ)
                    return false;
                if (factFcc != m.factFcc)
                    return false;
                if (kappaFcc != m.kappaFcc)
                    return false;
                // Compared separately from factFcc, so materials with the same Fcc28d but a
                // different split still differ: 50 × 1.1 and 55 × 1.0 both read 55 yet fail here.
                if (Fcc28DFactor != m.Fcc28DFactor)
                    return false;
                if (epsilon != m.epsilon)
                    return false;
                // The arrays and matrix lists are compared element by element in order, so the
                // same values in a different order count as different. Unset ones equal only unset.
                if (RadiusBaseSorption?.Length != m.RadiusBaseSorption?.Length)
                    return false;
                // When the array is null, i < null is false and the loop is skipped. Otherwise the
                // length check above guarantees m's array has the same length, so indexing it
                // stays in range.
                for(int i=0; i< RadiusBaseSorption?.Length;i++)
                    if (RadiusBaseSorption[i] != m.RadiusBaseSorption[i])
                        return false;
                if (SorptionData?.Count != m.SorptionData?.Count)
                    return false;
                for (int i = 0; i < SorptionData?.Count; i++)
                    if(!SorptionData[i].Equals(m.SorptionData[i]))
                        return false;

                if (RadiusBaseTransport?.Length != m.RadiusBaseTransport?.Length)
                    return false;
                for (int i = 0; i < RadiusBaseTransport?.Length; i++)
                    if (RadiusBaseTransport[i] != m.RadiusBaseTransport[i])
                        return false;
                if (TransportData?.Count != m.TransportData?.Count)
                    return false;
                for (int i = 0; i < TransportData?.Count; i++)
                    if (!TransportData[i].Equals(m.TransportData[i]))
                        return false;

                // Checked last, after the tables, and requires this WnFactFunc to be non-null.
                if (!WnFactFunc.Equals(m.WnFactFunc))
                    return false;

                return true;
            }
            return false;
        }

        public override int GetHashCode()
        {
            // XOR of the base hash and three parameters. XOR ignores order, so swapping the values
            // of FactFcc and ThetaRef gives the same hash, and two equal values among them cancel
            // each other out.
            return base.GetHashCode() ^ FactFcc.GetHashCode() ^ ThetaRef.GetHashCode() ^ FactStart.GetHashCode();
        }

        public override MAbsMaterial GetClone()
        {
            // Returns a new instance filled through the copy constructor and SetTo.
            return new MYoungConcreteME2018(this);
        }

        /// <summary>
        /// Adds a label row for the recipe type and for each class that is non-null, then numeric
        /// rows: vct always, dmax only when above 0, co2Equ only when hasCO2Equ is set, then
        /// cemCont and Fcc28d. Labels go through Xlator.X before formatting, so translations are
        /// looked up by the format string with its {0} placeholder.
        /// </summary>
        protected override void PrepareRepDescrConfidential(List<MIReportTextRow> listrows, int curtab)
        {
            listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.X("Recepttyp : {0}"), RecipeTypeString), curtab));
            if (strengthClass != null)
            {
                listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.X("Hållfasthetsklass : {0}"), strengthClass.Name), curtab));
            }
            if (binderClass != null)
            {
                listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.X("Bindemedel : {0}"), binderClass.ToString()), curtab));
            }
            if (conClass != null)
            {
                listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.X("Konsistensklass : {0}"), conClass.Name), curtab));
            }
            if (expClass != null)
            {
                listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.X("Exponeringsklass(er) : {0}"), expClass.ToString()), curtab));
            }

            RepOut(VariableHandler.Vct, vct, listrows, curtab);
            if (dmax > 0)
                RepOut(VariableHandler.Dmax, dmax, listrows, curtab);

            if (hasCO2Equ)
            {
                RepOut(VariableHandler.CO2Equ, co2Equ, listrows, curtab);
            }

            RepOut(VariableHandler.CemCont, cemCont, listrows, curtab);
            // Fcc28d is the derived product, so the report shows factFcc × Fcc28DFactor rather
            // than the stored factFcc.
            RepOut(VariableHandler.Fcc28d, Fcc28d, listrows, curtab);
        }
        /// <summary>
        /// When edited is another type, it writes this material's own description. If the two also
        /// differ by Equals, it adds an 'ändrad till:' row followed by edited's description one tab
        /// deeper. When edited is the same type, the label rows still come from this object only,
        /// and vct, dmax, cemCont and Fcc28d are passed to RepOut with both this and ed values.
        /// </summary>
        protected override void PrepareRepDescrConfidential(List<MIReportTextRow> listrows, int curtab, MAbsMaterial edited)
        {
            if (!(edited is MYoungConcreteME2018))
            {
                PrepareRepDescrConfidential(listrows, curtab);
                if (!Equals(edited))
                {
                    listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.X("ändrad till:"), curtab));
                    edited.GetRepDescr(listrows, curtab + 1, false, false);
                }
            }
            else
            {
                MYoungConcreteME2018 ed = (MYoungConcreteME2018)edited;
                listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.X("Recepttyp : {0}"), RecipeTypeString), curtab));
                if (strengthClass != null)
                {
                    listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.X("Hållfasthetsklass : {0}"), strengthClass.Name), curtab));
                }
                if (binderClass != null)
                {
                    listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.X("Bindemedel : {0}"), binderClass.ToString()), curtab));
                }
                if (conClass != null)
                {
                    listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.X("Konsistensklass : {0}"), conClass.Name), curtab));
                }
                if (expClass != null)
                {
                    listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.X("Exponeringsklass(er) : {0}"), expClass.ToString()), curtab));
                }

                RepOut(VariableHandler.Vct, vct, ed.vct, listrows, curtab);
                // Whether the dmax row appears depends only on this object's dmax, not on ed's.
                if (dmax > 0)
                    RepOut(VariableHandler.Dmax, dmax, ed.dmax, listrows, curtab);

                if (HasCO2Equ)
                {
                    // Uses the single-value RepOut with this object's co2Equ even when ed holds
                    // another value, and the row depends only on this object's flag.
                    RepOut(VariableHandler.CO2Equ, co2Equ, listrows, curtab);
                }

                RepOut(VariableHandler.CemCont, cemCont, ed.cemCont, listrows, curtab);
                RepOut(VariableHandler.Fcc28d, Fcc28d, ed.Fcc28d, listrows, curtab);
            }
        }
        /// <summary>
        /// Builds the same rows, in the same order, as the unedited confidential variant, so a
        /// change meant for both report kinds must be made in both.
        /// </summary>
        protected override void PrepareRepDescrOpen(List<MIReportTextRow> listrows, int curtab)
        {
            listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.X("Recepttyp : {0}"), RecipeTypeString), curtab));
            if (strengthClass != null)
            {
                listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.X("Hållfasthetsklass : {0}"), strengthClass.Name), curtab));
            }
            if (binderClass != null)
            {
                listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.X("Bindemedel : {0}"), binderClass.ToString()), curtab));
            }
            if (conClass != null)
            {
                listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.X("Konsistensklass : {0}"), conClass.Name), curtab));
            }
            if (expClass != null)
            {
                listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.X("Exponeringsklass(er) : {0}"), expClass.ToString()), curtab));
            }

            RepOut(VariableHandler.Vct, vct, listrows, curtab);
            if (dmax > 0)
                RepOut(VariableHandler.Dmax, dmax, listrows, curtab);

            if (hasCO2Equ)
            {
                RepOut(VariableHandler.CO2Equ, co2Equ, listrows, curtab);
            }

            RepOut(VariableHandler.CemCont, cemCont, listrows, curtab);
            RepOut(VariableHandler.Fcc28d, Fcc28d, listrows, curtab);
        }
        /// <summary>
        /// Matches the edited confidential variant row for row, including the dmax and CO2Equ
        /// handling.
        /// </summary>
        protected override void PrepareRepDescrOpen(List<MIReportTextRow> listrows, int curtab, MAbsMaterial edited)
        {
            if (!(edited is MYoungConcreteME2018))
            {
                PrepareRepDescrOpen(listrows, curtab);
                if (!Equals(edited))
                {
                    listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.X("ändrad till:"), curtab));
                    edited.GetRepDescr(listrows, curtab + 1, false, false);
                }
            }
            else
            {
                MYoungConcreteME2018 ed = (MYoungConcreteME2018)edited;
                // Omöjligt att förändra dessa
                listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.X("Recepttyp : {0}"), RecipeTypeString), curtab));
                if (strengthClass != null)
                {
                    listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.X("Hållfasthetsklass : {0}"), strengthClass.Name), curtab));
                }
                if (binderClass != null)
                {
                    listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.X("Bindemedel : {0}"), binderClass.ToString()), curtab));
                }
                if (conClass != null)
                {
                    listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.X("Konsistensklass : {0}"), conClass.Name), curtab));
                }
                if (expClass != null)
                {
                    listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.X("Exponeringsklass(er) : {0}"), expClass.ToString()), curtab));
                }

                RepOut(VariableHandler.Vct, vct, ed.vct, listrows, curtab);
                if (dmax > 0)
                    RepOut(VariableHandler.Dmax, dmax, ed.dmax, listrows, curtab);

                if (HasCO2Equ)
                {
                    RepOut(VariableHandler.CO2Equ, co2Equ, listrows, curtab);
                }

                RepOut(VariableHandler.CemCont, cemCont, ed.cemCont, listrows, curtab);
                RepOut(VariableHandler.Fcc28d, Fcc28d, ed.Fcc28d, listrows, curtab);
            }
        }
    }
}

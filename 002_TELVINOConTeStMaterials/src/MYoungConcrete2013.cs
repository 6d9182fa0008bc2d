using System;
using System.Collections.Generic;
using TELVINO.ConTeSt;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.Materials
{
    /// <summary>
    /// Yet another material model to describe the chemical reactions and properties of the concrete. In this model the
    /// parameters are completly defined by the recipe and not limited to the scope defined by directly measurable parameters.
    /// As an optional extension this model might include the prediction of the fresh and early hardened concrete.
    /// </summary>
    [CanonicalTarget("F46D4F28-3998-493D-B08B-B302710FB918", Scope.All)]
    public class MYoungConcrete2013 :MAbsYoungConcrete
    {
        private double density;
        private double heatCapacitivity;
        private LinearFuncOfDouble heatConductivity;

        private MBinderClass binderClass;
        private MStrengthClass strengthClass;
        private double vct;
        private MConsistenceClass conClass;
        private MExpClassComb expClass;
        private int dmax;
        private double co2Equ;
        private bool hasCO2Equ;
        private double _te0;
        private double betaDIni;
        private double thetaRefIni;
        private double kappa3Ini;
        private double betaDSet;
        private double thetaRefSet;
        private double kappa3Set;
        private double betaDFin;
        private double thetaRefFin;
        private double kappa3Fin;
        private bool supportHeat;
        private double wc;
        private double cemCont;
        private double _t1;
        private double kappa1;
        private double lambda1;
        private double s;
        private double _teIni;
        private double _teFin;
        private double _nSet;
        private double _nCC28d;
        private double fSet;
        private double fcc28d;
        private double tempD;
        private double kappaTemp;
        private double timeD;
        private double kappaTime;
        private double dMaxDrop28;

        /// <inheritdoc />
        public override bool SupportFcc28dCemContEasyEdit => true;

        /// <summary>
        /// Gets or sets the density of the concrete [kg/m^3].
        /// </summary>
        public double Density { get => density; set { if (CanChange) density = value; else throw new ChangingWriteProtectedException(); } }

        /// <summary>
        /// Gets or sets the heat capacitivity of the concrete [J/(K·kg)].
        /// </summary>
        public double HeatCapacitivity { get => heatCapacitivity; set { if (CanChange) heatCapacitivity = value; else throw new ChangingWriteProtectedException(); } }

        /// <summary>
        /// Gets the heat conductivity of the concrete [W/(m·K)].
        /// </summary>
        public LinearFuncOfDouble HeatConductivity => heatConductivity;

        /// <summary>
        /// Gets BinderClass. See this as information when you want to control recipes. This value has also the 
        /// meaning of the applied cement type, however it is not used besides reporting in the heat-only calculations.
        /// </summary>
        public override MBinderClass Binder { get => binderClass; set { if (CanChange) binderClass = value; else throw new ChangingWriteProtectedException(); } }

        /// <summary>
        /// Gets StrengthClass. See this as information when you want to control recipes.
        /// </summary>
        public override MStrengthClass StrengthClass { get => strengthClass; set { if (CanChange) strengthClass = value; else throw new ChangingWriteProtectedException(); } }

        /// <summary>
        /// Gets vct [-]. See this as information when you want to control recipes.
        /// </summary>
        public override double Vct { get => vct; set { if (CanChange) vct = value; else throw new ChangingWriteProtectedException(); } }

        /// <summary>
        /// Gets consistence class.
        /// </summary>
        public override MConsistenceClass ConClass { get => conClass; set { if (CanChange) conClass = value; else throw new ChangingWriteProtectedException(); } }

        /// <summary>
        /// Gets exposurclass
        /// </summary>
        public override MExpClassComb ExpClass { get => expClass; set { if (CanChange) expClass = value; else throw new ChangingWriteProtectedException(); } }

        /// <summary>
        /// Gets Dmax
        /// </summary>
        public override int Dmax { get => dmax; set { if (CanChange) dmax = value; else throw new ChangingWriteProtectedException(); } }

        /// <summary>
        /// Gets CO2equivalent
        /// </summary>
        public override double CO2Equ { get => co2Equ; set { if (CanChange) co2Equ = value; else throw new ChangingWriteProtectedException(); } }

        /// <summary>
        /// Gets HasCO2Equ
        /// </summary>
        public override bool HasCO2Equ { get => hasCO2Equ; set { if (CanChange) hasCO2Equ = value; else throw new ChangingWriteProtectedException(); } }

        /// <summary>
        /// Gets the temperature which is the reference for maturity calculation (usually 0 °C) [°C].
        /// </summary>
        public double te0 { get => _te0; set { if (CanChange) _te0 = value; else throw new ChangingWriteProtectedException(); } }
        /// <summary>
        /// Gets the relative reaction rate at the start of the reaction (usually 0.1) [-].
        /// </summary>
        public double BetaD_ini { get => betaDIni; set { if (CanChange) betaDIni = value; else throw new ChangingWriteProtectedException(); } }

        /// <summary>
        /// Gets the scaling factor of the temperature-maturity function of the reaction rate at the start of the reaction, typically approximately 3200K [K].
        /// </summary>
        public double ThetaRef_ini { get => thetaRefIni; set { if (CanChange) thetaRefIni = value; else throw new ChangingWriteProtectedException(); } }

        /// <summary>
        /// Gets the reaction heat of complete reaction (typically 150,000 to 300,000 J/kg cement) [J/(K·kg)].
        /// </summary>
        public double Kappa3_ini { get => kappa3Ini; set { if (CanChange) kappa3Ini = value; else throw new ChangingWriteProtectedException(); } }

        /// <summary>
        /// Gets the relative reaction rate at the time that the standstill of the reaction is reached (Gelpoint) (usually 1.0) [-].
        /// </summary>
        public double BetaD_set { get => betaDSet; set { if (CanChange) betaDSet = value; else throw new ChangingWriteProtectedException(); } }
        /// <summary>
        /// Gets the scaling factor of the temperature-maturity function of the reaction rate at the time the standstill of the reaction is reached (Gelpoint), 
        /// typically approximately 3050 K [K].
        /// </summary>
        public double ThetaRef_set { get => thetaRefSet; set { if (CanChange) thetaRefSet = value; else throw new ChangingWriteProtectedException(); } }
        /// <summary>
        /// Gets the reaction heat of complete reaction, typically 150 000 to 300 000 J/kg cement.
        /// </summary>
        public double Kappa3_set { get => kappa3Set; set { if (CanChange) kappa3Set = value; else throw new ChangingWriteProtectedException(); } }

        /// <summary>
        /// Gets the relative reaction rate at the end of the reaction (typically 1.0) [-].
        /// </summary>
        public double BetaD_fin { get => betaDFin; set { if (CanChange) betaDFin = value; else throw new ChangingWriteProtectedException(); } }
        /// <summary>
        /// Gets the scaling factor of the temperature-maturity function of the reaction rate at the end of the reaction, 
        /// typically approximately 2900 K [K].
        /// </summary>
        public double ThetaRef_fin { get => thetaRefFin; set { if (CanChange) thetaRefFin = value; else throw new ChangingWriteProtectedException(); } }
        /// <summary>
        /// Gets the reaction heat of complete reaction, typically 150 000 to 300 000 J/kg cement.
        /// </summary>
        public double Kappa3_fin { get => kappa3Fin; set { if (CanChange) kappa3Fin = value; else throw new ChangingWriteProtectedException(); } }

        /// <summary>
        /// Gets the ratio of water in the concrete per cement weigth [-].
        /// </summary>
        public double Wc { get => wc; set { if (CanChange) wc = value; else throw new ChangingWriteProtectedException(); } }

        /// <summary>
        /// Gets the cement content in the concrete [kg/m^3].
        /// </summary>
        public override double CemCont { get => cemCont; set { if (CanChange) cemCont = value; else throw new ChangingWriteProtectedException(); } }

        /// <summary>
        /// Gets the time when the number of cooling points changes. typically 5.3 to 7.2 hours after concrete casting [h].
        /// </summary>
        public double t1 { get => _t1; set { if (CanChange) _t1 = value; else throw new ChangingWriteProtectedException(); } }
        /// <summary>
        /// Gets the reduction of the number of lost heat points before and after t1 [-].
        /// </summary>
        public double Kappa1 { get => kappa1; set { if (CanChange) kappa1 = value; else throw new ChangingWriteProtectedException(); } }
        /// <summary>
        /// Gets the proportion of water evaporated without self-cooling effect related to the weight of water in the fresh concrete, typically 0.0 [-].
        /// </summary>
        public double Lambda1 { get => lambda1; set { if (CanChange) lambda1 = value; else throw new ChangingWriteProtectedException(); } }

        /// <summary>
        /// Gets the maturity period in an isothermal process after which 3/4 of the reaction heat has evolved (Schleusner temperature sum) [°C].
        /// </summary>
        public double S { get => s; set { if (CanChange) s = value; else throw new ChangingWriteProtectedException(); } }

        /// <summary>
        /// Gets the temperature for determination of the setting.
        /// </summary>
        public double teIni { get => _teIni; set { if (CanChange) _teIni = value; else throw new ChangingWriteProtectedException(); } }
        /// <summary>
        /// Gets the temperature for determination of the end of setting.
        /// </summary>
        public double teFin { get => _teFin; set { if (CanChange) _teFin = value; else throw new ChangingWriteProtectedException(); } }
        /// <summary>
        /// Gets the time when a compressive strength of 3000000 Pa should be reached at the temperature of teIni given in h.
        /// </summary>
        public double n_set { get => _nSet; set { if (CanChange) _nSet = value; else throw new ChangingWriteProtectedException(); } }
        /// <summary>
        /// Gets the time when the compressive strength is equal to 28 days at any desired temperature (usually 0.5 at 20 °C, or 0.6 at 5 °C) in d.
        /// </summary>
        public double nCC28d { get => _nCC28d; set { if (CanChange) _nCC28d = value; else throw new ChangingWriteProtectedException(); } }
        /// <summary>
        /// Gets the compressive strength at the time of n_set given in MPa.
        /// </summary>
        public double FSet { get => fSet; set { if (CanChange) fSet = value; else throw new ChangingWriteProtectedException(); } }
        /// <inheritdoc />
        public override double Fcc28d { get => fcc28d; set { if (CanChange) fcc28d = value; else throw new ChangingWriteProtectedException(); } }
        /// <summary>
        /// Gets the reference temperature for the temperature function of the strength calculation [°C].
        /// </summary>
        public double TempD { get => tempD; set { if (CanChange) tempD = value; else throw new ChangingWriteProtectedException(); } }
        /// <summary>
        /// Gets the power for the temperature function of the strength calculation [-].
        /// </summary>
        public double KappaTemp { get => kappaTemp; set { if (CanChange) kappaTemp = value; else throw new ChangingWriteProtectedException(); } }
        /// <summary>
        /// Gets the reference time for the time function of the strength calculation [d].
        /// </summary>
        public double TimeD { get => timeD; set { if (CanChange) timeD = value; else throw new ChangingWriteProtectedException(); } }
        /// <summary>
        /// Gets the power for the time function of the strength calculation [-].
        /// </summary>
        public double KappaTime { get => kappaTime; set { if (CanChange) kappaTime = value; else throw new ChangingWriteProtectedException(); } }
        /// <summary>
        /// Gets the fraction per day compressive strength drop between 28d and 180d at 20 C [-].
        /// </summary>
        public double DMaxDrop28 { get => dMaxDrop28; set { if (CanChange) dMaxDrop28 = value; else throw new ChangingWriteProtectedException(); } }

        /// <inheritdoc />
        protected MYoungConcrete2013(CanonicalTargetAttribute ct) : base(ct) => lambda1 = 1d;

        /// <inheritdoc />
        public MYoungConcrete2013()
            : base("", "")
        {
            // The parameterless constructor always enables heat support; the named constructor
            // lets the caller choose. Both fill the same default recipe, so a change to one
            // default list has to be made in the other as well.
            supportHeat = true;

            // The conductivity function is created with this material as its owner before any
            // setter runs, so the later AddChange calls apply to a function tied to this instance.
            heatConductivity = new LinearFuncOfDouble(this);
            binderClass = new MBinderClass(MCementClassCol.Get("CEM II/A-V"), false);
            strengthClass = MStrengthClassCol.Get("C 45/55");
            conClass = MConsistenceClassCol.Get("S3");
            // Dmax, Vct and the later values go through the public setters, which throw
            // ChangingWriteProtectedException when CanChange is false; this only works because
            // CanChange allows changes while the object is being built.
            Dmax = 16;
            Vct = 0.38;
            // The exposure class combination is built from Vct, so Vct must be assigned first;
            // setting it in the other order would build the combination from the default zero.
            expClass = new MExpClassComb(Vct);

            Density = 2350;
            HeatCapacitivity = 1000;
            // The function is cleared before the points are added, so the curve holds exactly the
            // four points below and nothing left over from its own construction.
            HeatConductivity.Data.Clear();
            
            // Conductivity is 2.1 up to 100 and 1.7 from 124 onward, with the two flat segments
            // joined between 100 and 124; the points are added in rising order of X.
            HeatConductivity.AddChange(0, 2.1);
            HeatConductivity.AddChange(100, 2.1);
            HeatConductivity.AddChange(124, 1.7);
            HeatConductivity.AddChange(10000, 1.7);

            te0 = 0;
            // The chained assignment gives the ini, set and fin values the same start value, so by
            // default all three reaction phases behave alike until edited.
            BetaD_ini = BetaD_set = BetaD_fin = 1;
            ThetaRef_ini = ThetaRef_set = ThetaRef_fin = 3150;
            Kappa3_ini = Kappa3_set = Kappa3_fin = 0.275;
            Wc = 247000;
            t1 = 5.87;
            Kappa1 = 2.9;
            CemCont = 470;
            // Lambda1 is 1 here, the same value the protected constructor assigns and ImportFrom
            // always sets.
            Lambda1 = 1;
            teIni = 3;
            teFin = 6;
            n_set = 3;
            FSet = 0.5;
            Fcc28d = 73;
            S = 0.14;
            nCC28d = 0.5;
            DMaxDrop28 = 0.33;
            TempD = 39;
            KappaTemp = 4;
            TimeD = 27;
            KappaTime = 4;
        }

        /// <inheritdoc />
        public MYoungConcrete2013(string name, string descr, bool supheat = true)
            : base(name, descr)
        {
            // Heat support is fixed at construction and copied by SetTo; no property setter
            // changes it afterwards.
            supportHeat = supheat;
            // Same default setup as the parameterless constructor; keep the two lists matched.
            heatConductivity = new LinearFuncOfDouble(this);
            binderClass = new MBinderClass(MCementClassCol.Get("CEM II/A-V"), false);
            strengthClass = MStrengthClassCol.Get("C 45/55");
            conClass = MConsistenceClassCol.Get("S3");
            Dmax = 16;
            // Vct is set before the exposure class, which is derived from it.
            Vct = 0.38;
            expClass = new MExpClassComb(Vct);

            Density = 2350;
            HeatCapacitivity = 1000;
            // The curve is cleared so it holds only the four points added below.
            HeatConductivity.Data.Clear();
            HeatConductivity.AddChange(0, 2.1);
            HeatConductivity.AddChange(100, 2.1);
            HeatConductivity.AddChange(124, 1.7);
            HeatConductivity.AddChange(10000, 1.7);

            te0 = 0;
            BetaD_ini = BetaD_set = BetaD_fin = 1;
            ThetaRef_ini = ThetaRef_set = ThetaRef_fin = 3150;
            Kappa3_ini = Kappa3_set = Kappa3_fin = 0.275;
            Wc = 247000;
            t1 = 5.87;
            Kappa1 = 2.9;
            CemCont = 470;
            Lambda1 = 1;
            teIni = 3;
            teFin = 6;
            n_set = 3;
            FSet = 0.5;
            Fcc28d = 73;
            S = 0.14;
            nCC28d = 0.5;
            DMaxDrop28 = 0.33;
            TempD = 39;
            KappaTemp = 4;
            TimeD = 27;
            KappaTime = 4;
        }

        /// <inheritdoc />
        public MYoungConcrete2013(MYoungConcrete2013 m)
            : base("", "")
        {
            // All state comes from SetTo, so every new field needs a line there or a copied
            // instance will silently keep its default.
            SetTo(m);
        }

        /// <inheritdoc />
        public override bool SupportHum => false;

        /// <inheritdoc />
        public override bool SupportHeat => supportHeat;

        /// <inheritdoc />
        public override bool SupportMech => false;

        /// <inheritdoc />
        public void SetTo(MYoungConcrete2013 m)
        {
            // The base part is copied first, and then each field is written directly instead of
            // through the setters, so copying also works when this instance would refuse changes
            // through its properties.
            base.SetTo(m);
            // Binder, exposure class and conductivity are copied into new objects so that later
            // edits to the copy do not change the source; strength and consistence class are
            // shared references.
            binderClass = new MBinderClass(m.binderClass);
            strengthClass = m.strengthClass;
            conClass = m.conClass;
            dmax = m.dmax;
            expClass = new MExpClassComb(m.expClass);
            co2Equ = m.co2Equ;
            hasCO2Equ = m.hasCO2Equ;
            _te0 = m._te0;
            betaDIni = m.betaDIni;
            thetaRefIni = m.thetaRefIni;
            kappa3Ini = m.kappa3Ini;
            betaDSet = m.betaDSet;
            thetaRefSet = m.thetaRefSet;
            kappa3Set = m.kappa3Set;
            betaDFin = m.betaDFin;
            thetaRefFin = m.thetaRefFin;
            kappa3Fin = m.kappa3Fin;
            s = m.s;
            _teIni = m._teIni;
            _teFin = m._teFin;
            _nSet = m._nSet;
            _nCC28d = m._nCC28d;
            fSet = m.fSet;
            fcc28d = m.fcc28d;
            tempD = m.tempD;
            kappaTemp = m.kappaTemp;
            timeD = m.timeD;
            kappaTime = m.kappaTime;
            dMaxDrop28 = m.dMaxDrop28;
            supportHeat = m.supportHeat;
            density = m.density;
            heatCapacitivity = m.heatCapacitivity;
            // The copied conductivity function is given no owner (null IChangable), unlike the
            // function the constructors create with this as owner.
            heatConductivity = new LinearFuncOfDouble(m.heatConductivity, (IChangable)null);
            vct = m.vct;
            cemCont = m.cemCont;
            wc = m.wc;
            _t1 = m._t1;
            kappa1 = m.kappa1;
            lambda1 = m.lambda1;
        }

        /// <summary>
        /// Imports all values from the binding parameters supported by a model as indirect source. Use this
        /// method if a Diffusion model should be initialized by the results of an heat capacity model.
        /// </summary>
        /// <param name="m">
        /// The model from which the measurable data should be used.
        /// </param>
        public void ImportFrom(MDTYoungConcrete2013 m)
        {
            // Only the measured parameters are taken over; recipe data (binder, classes, vct,
            // dmax, CO2) and the conductivity curve keep their current values.
            _te0 = m.te0;
            // The source model has a single BetaD, ThetaRef and Kappa3, so each is copied into all
            // three phases. These three go through the setters and throw when CanChange is false,
            // while the other fields are written directly.
            BetaD_ini = BetaD_set = BetaD_fin = m.BetaD;
            ThetaRef_ini = ThetaRef_set = ThetaRef_fin = m.ThetaRef;
            Kappa3_ini = Kappa3_set = Kappa3_fin = m.Kappa3;
            s = m.S;
            _teIni = m.teIni;
            _teFin = m.teFin;
            _nSet = m.n_set;
            _nCC28d = m.nCC28d;
            fSet = m.FSet;
            fcc28d = m.Fcc28d;
            tempD = m.TempD;
            kappaTemp = m.KappaTemp;
            timeD = m.TimeD;
            kappaTime = m.KappaTime;
            dMaxDrop28 = m.DMaxDrop28;

            density = m.Density;
            heatCapacitivity = m.HeatCapacitivity;

            cemCont = m.CemCont;
            wc = m.Wc;
            _t1 = m.t1;
            kappa1 = m.Kappa1;
            // Lambda1 is not read from the source; it is always reset to 1.
            lambda1 = 1;
        }

        /// <inheritdoc />
        public override bool HasSameParameters(MAbsMaterial obj)
        {
            // Any other material type, including a subclass checked against a base instance, is
            // handled by this is test; a different type always returns false.
            if (obj is MYoungConcrete2013)
            {
                MYoungConcrete2013 c = (MYoungConcrete2013)obj;
                // Doubles are compared with exact inequality, so values that differ only by
                // rounding count as different parameters.
                if (vct != c.vct) return false;

                // binderClass and expClass are called through Equals on this instance and must not
                // be null here, while strength and consistence class go through object.Equals,
                // which also accepts null.
                if (!binderClass.Equals(c.binderClass)) return false;
                if (!object.Equals(strengthClass, c.strengthClass)) return false;
                if (!object.Equals(conClass, c.conClass)) return false;
                if (dmax != c.dmax) return false;
                if (!expClass.Equals(c.expClass)) return false;

                if (co2Equ != c.co2Equ) return false;
                if (hasCO2Equ != c.hasCO2Equ) return false;

                // The heat flag is compared before the heat block, so two materials reach the
                // block below only when they agree on it.
                if (supportHeat != c.supportHeat) return false;

                // Density, heat capacity, the conductivity curve, cement content, wc, t1, Kappa1
                // and Lambda1 are compared only when heat is supported; without heat support,
                // materials that differ only in these fields count as equal.
                if (supportHeat)
                {
                    if (Density != c.Density) return false;
                    if (HeatCapacitivity != c.HeatCapacitivity) return false;
                    if (!HeatConductivity.Equals(c.HeatConductivity)) return false;
                    if (cemCont != c.cemCont) return false;
                    if (wc != c.wc) return false;
                    if (_t1 != c._t1) return false;
                    if (kappa1 != c.kappa1) return false;
                    if (lambda1 != c.lambda1) return false;
                }

                // The reaction and strength parameters are always compared, whether or not heat is
                // supported.
                if (_te0 != c._te0) return false;
                if (betaDIni != c.betaDIni) return false;
                if (thetaRefIni != c.thetaRefIni) return false;
                if (kappa3Ini != c.kappa3Ini) return false;
                if (betaDSet != c.betaDSet) return false;
                if (thetaRefSet != c.thetaRefSet) return false;
                if (kappa3Set != c.kappa3Set) return false;
                if (betaDFin != c.betaDFin) return false;
                if (thetaRefFin != c.thetaRefFin) return false;
                if (kappa3Fin != c.kappa3Fin) return false;
                if (s != c.s) return false;
                if (_teIni != c._teIni) return false;
                if (_teFin != c._teFin) return false;
                if (_nSet != c._nSet) return false;
                if (_nCC28d != c._nCC28d) return false;
                if (fSet != c.fSet) return false;
                if (fcc28d != c.fcc28d) return false;
                if (tempD != c.tempD) return false;
                if (kappaTemp != c.kappaTemp) return false;
                if (timeD != c.timeD) return false;
                if (kappaTime != c.kappaTime) return false;
                if (dMaxDrop28 != c.dMaxDrop28) return false;

                return true;
            }
            else
                return false;
        }

        /// <inheritdoc />
        public override int GetHashCode() => base.GetHashCode() ^ Fcc28d.GetHashCode() ^ ThetaRef_fin.GetHashCode() ^ S.GetHashCode();

        /// <inheritdoc />
        public override MAbsMaterial GetClone() => new MYoungConcrete2013(this);

        /// <inheritdoc />
        protected override void PrepareRepDescrConfidential(List<MIReportTextRow> listrows, int curtab)
        {
            // The confidential report lists only the recipe and the 28-day strength, never the
            // heat or reaction parameters that the open report shows.
            listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.X("Recepttyp : {0}"), RecipeTypeString), curtab));
            if (strengthClass != null) listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.XI("ce1bbe1b-fd85-4853-9517-9d6f86f24b0a", "Hållfasthetsklass : {0}"), strengthClass.Name), curtab));
            if (binderClass != null) listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.X("Bindemedel : {0}"), binderClass.ToString()), curtab));
            if (conClass != null) listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.XI("c5726ab1-014d-47d4-ad83-5de8549b8afc", "Konsistensklass : {0}"), conClass.Name), curtab));
            if (expClass != null) listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.X("Exponeringsklass(er) : {0}"), expClass.ToString()), curtab));
            RepOut(VariableHandler.Vct, vct, listrows, curtab);
            // Dmax is reported only when it is positive, so zero or a negative value leaves no
            // row.
            if (dmax > 0) RepOut(VariableHandler.Dmax, dmax, listrows, curtab);
            // The CO2 equivalent row appears only when HasCO2Equ is set; the stored value is
            // ignored otherwise.
            if (hasCO2Equ) RepOut(VariableHandler.CO2Equ, co2Equ, listrows, curtab);
            RepOut(VariableHandler.CemCont, cemCont, listrows, curtab);
            RepOut(VariableHandler.Fcc28d, fcc28d, listrows, curtab);
        }

        /// <inheritdoc />
        protected override void PrepareRepDescrConfidential(List<MIReportTextRow> listrows, int curtab, MAbsMaterial edited)
        {
            // If the edited material is another type, the own report is written in full and, only
            // when the two differ by Equals, the edited material's own description is appended one
            // tab deeper under a "changed to" row.
            if (!(edited is MYoungConcrete2013))
            {
                PrepareRepDescrConfidential(listrows, curtab);
                if (!Equals(edited))
                {
                    listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.XI("85662aff-7985-478d-9177-0b219a0d269a", "ändrad till:"), curtab));
                    edited.GetRepDescr(listrows, curtab + 1, false, false);
                }
                return;
            }
            // From here edited is known to be this type, so both values of each parameter can be
            // passed to the two-value RepOut.
            MYoungConcrete2013 edit = (MYoungConcrete2013)edited;

            listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.X("Recepttyp : {0}"), RecipeTypeString), curtab));
            // Classes, binder and exposure are shown only as they are in this instance; changes to
            // them in the edited material do not show in this report.
            if (strengthClass != null) listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.XI("c1c3fd11-2bb8-4e6c-8da0-38ae4dd4d0d5", "Hållfasthetsklass : {0}"), strengthClass.Name), curtab));
            if (binderClass != null) listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.X("Bindemedel : {0}"), binderClass.ToString()), curtab));
            if (conClass != null) listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.XI("a2681305-2fdf-4eb3-9ac2-001eda5c1055", "Konsistensklass : {0}"), conClass.Name), curtab));
            if (expClass != null) listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.X("Exponeringsklass(er) : {0}"), expClass.ToString()), curtab));
            RepOut(VariableHandler.Vct, vct, edit.vct, listrows, curtab);
            if (dmax > 0) RepOut(VariableHandler.Dmax, dmax, edit.dmax, listrows, curtab);
            // CO2 is written with the one-value RepOut, so a changed CO2 value in the edited
            // material is not shown.
            if (hasCO2Equ) RepOut(VariableHandler.CO2Equ, co2Equ, listrows, curtab);
            RepOut(VariableHandler.CemCont, cemCont, edit.cemCont, listrows, curtab);
            RepOut(VariableHandler.Fcc28d, fcc28d, edit.fcc28d, listrows, curtab);
        }

        /// <inheritdoc />
        protected override void PrepareRepDescrOpen(List<MIReportTextRow> listrows, int curtab)
        {
            listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.X("Recepttyp : {0}"), RecipeTypeString), curtab));
            if (strengthClass != null) listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.XI("ce1bbe1b-fd85-4853-9517-9d6f86f24b0a", "Hållfasthetsklass : {0}"), strengthClass.Name), curtab));
            if (binderClass != null) listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.X("Bindemedel : {0}"), binderClass.ToString()), curtab));
            if (conClass != null) listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.XI("c5726ab1-014d-47d4-ad83-5de8549b8afc", "Konsistensklass : {0}"), conClass.Name), curtab));
            if (expClass != null) listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.X("Exponeringsklass(er) : {0}"), expClass.ToString()), curtab));
            RepOut(VariableHandler.Vct, vct, listrows, curtab);
            if (dmax > 0) RepOut(VariableHandler.Dmax, dmax, listrows, curtab);
            if (hasCO2Equ) RepOut(VariableHandler.CO2Equ, co2Equ, listrows, curtab);
            RepOut(VariableHandler.Density, density, listrows, curtab);
            RepOut(VariableHandler.HeatCap, heatCapacitivity, listrows, curtab);
            // The conductivity curve has a heading row, then one row per point (X as temperature,
            // Y as conductivity) one tab deeper, in the order held in Data.
            listrows.Add(MIReportTextRow.GetTextParagraph(VariableHandler.HeatCond.Name, curtab));
            foreach (var x in HeatConductivity.Data)
                listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.XI("a2d4ca59-944d-4ad7-ae37-3877b258d17e", "{0} : {1}"), VariableHandler.teh.FormatWithUnit(x.X), VariableHandler.HeatCond.FormatWithUnit(x.Y)), curtab + 1));
            // The wc field is reported under the Wu variable.
            RepOut(VariableHandler.Wu, wc, listrows, curtab);
            RepOut(VariableHandler.CemCont, cemCont, listrows, curtab);
            RepOut(VariableHandler.t1, _t1, listrows, curtab);
            RepOut(VariableHandler.Kappa1, kappa1, listrows, curtab);
            RepOut(VariableHandler.Lambda1, lambda1, listrows, curtab);
            RepOut(VariableHandler.te_ini, _teIni, listrows, curtab);
            RepOut(VariableHandler.te_fin, _teFin, listrows, curtab);
            RepOut(VariableHandler.te0, _te0, listrows, curtab);
            RepOut(VariableHandler.BetaD_ini, betaDIni, listrows, curtab);
            RepOut(VariableHandler.ThetaRef_ini, thetaRefIni, listrows, curtab);
            RepOut(VariableHandler.Kappa3_ini, kappa3Ini, listrows, curtab);
            RepOut(VariableHandler.BetaD_set, betaDSet, listrows, curtab);
            RepOut(VariableHandler.ThetaRef_set, thetaRefSet, listrows, curtab);
            RepOut(VariableHandler.Kappa3_set, kappa3Set, listrows, curtab);
            RepOut(VariableHandler.BetaD_fin, betaDFin, listrows, curtab);
            RepOut(VariableHandler.ThetaRef_fin, thetaRefFin, listrows, curtab);
            RepOut(VariableHandler.Kappa3_fin, kappa3Fin, listrows, curtab);
            RepOut(VariableHandler.s, s, listrows, curtab);
            RepOut(VariableHandler.N_set, _nSet, listrows, curtab);
            RepOut(VariableHandler.Ncc28d, _nCC28d, listrows, curtab);
            RepOut(VariableHandler.Fcc_set, fSet, listrows, curtab);
            RepOut(VariableHandler.Fcc28d, fcc28d, listrows, curtab);
            RepOut(VariableHandler.DMaxDrop28d, dMaxDrop28, listrows, curtab);
            // TempD is read through its property here, while the other rows use the fields; both
            // return the same value.
            RepOut(VariableHandler.TempD, TempD, listrows, curtab);
            RepOut(VariableHandler.KappaTemp, kappaTemp, listrows, curtab);
            RepOut(VariableHandler.TimeD, timeD, listrows, curtab);
            RepOut(VariableHandler.KappaTime, kappaTime, listrows, curtab);
        }

        /// <inheritdoc />
        protected override void PrepareRepDescrOpen(List<MIReportTextRow> listrows, int curtab, MAbsMaterial edited)
        {
            // Same fallback as the confidential variant: a different material type gets the plain
            // open report, then the edited material's own description when Equals finds a
            // difference.
            if (!(edited is MYoungConcrete2013))
            {
                PrepareRepDescrOpen(listrows, curtab);
                if (!Equals(edited))
                {
                    listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.XI("85662aff-7985-478d-9177-0b219a0d269a", "ändrad till:"), curtab));
                    edited.GetRepDescr(listrows, curtab + 1, false, false);
                }
                return;
            }
            MYoungConcrete2013 edit = (MYoungConcrete2013)edited;

            listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.X("Recepttyp : {0}"), RecipeTypeString), curtab));
            if (strengthClass != null) listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.XI("c1c3fd11-2bb8-4e6c-8da0-38ae4dd4d0d5", "Hållfasthetsklass : {0}"), strengthClass.Name), curtab));
            if (binderClass != null) listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.X("Bindemedel : {0}"), binderClass.ToString()), curtab));
            if (conClass != null) listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.XI("a2681305-2fdf-4eb3-9ac2-001eda5c1055", "Konsistensklass : {0}"), conClass.Name), curtab));
            if (expClass != null) listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.X("Exponeringsklass(er) : {0}"), expClass.ToString()), curtab));
            RepOut(VariableHandler.Vct, vct, edit.vct, listrows, curtab);
            if (dmax > 0) RepOut(VariableHandler.Dmax, dmax, edit.dmax, listrows, curtab);
            // CO2 uses the one-value RepOut here as well, so its edit is not shown.
            if (hasCO2Equ) RepOut(VariableHandler.CO2Equ, co2Equ, listrows, curtab);
            RepOut(VariableHandler.Density, density, edit.density, listrows, curtab);
            RepOut(VariableHandler.HeatCap, heatCapacitivity, edit.heatCapacitivity, listrows, curtab);
            listrows.Add(MIReportTextRow.GetTextParagraph(VariableHandler.HeatCond.Name, curtab));
            // The own curve is always listed; the edited curve is added below only when the two
            // differ.
            foreach (var x in HeatConductivity.Data)
                listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.XI("79a6fc7c-6542-44fb-9b55-4189e609268a", "{0} : {1}"), VariableHandler.teh.FormatWithUnit(x.X), VariableHandler.HeatCond.FormatWithUnit(x.Y)), curtab + 1));
            // The curve is compared as a whole, so a change at any point lists the full edited
            // curve two tabs deeper, not only the changed points.
            if (!HeatConductivity.Equals(edit.HeatConductivity))
            {
                listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.XI("c30209fc-5987-41cb-ba53-f98b4d9fc09e", "ändrad till:"), curtab + 1));
                foreach (var y in edit.HeatConductivity.Data)
                    listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.XI("ac5b0ac9-a144-4992-8e43-272b9a46e136", "{0} : {1}"), VariableHandler.teh.FormatWithUnit(y.X), VariableHandler.HeatCond.FormatWithUnit(y.Y)), curtab + 2));
            }
            // From here each parameter is passed as its current and edited value.
            RepOut(VariableHandler.Wu, wc, edit.wc, listrows, curtab);
            RepOut(VariableHandler.CemCont, cemCont, edit.cemCont, listrows, curtab);
            RepOut(VariableHandler.t1, _t1, edit._t1, listrows, curtab);
            RepOut(VariableHandler.Kappa1, kappa1, edit.kappa1, listrows, curtab);
            RepOut(VariableHandler.Lambda1, lambda1, edit.lambda1, listrows, curtab);
            RepOut(VariableHandler.te_ini, _teIni, edit._teIni, listrows, curtab);
            RepOut(VariableHandler.te_fin, _teFin, edit._teFin, listrows, curtab);
            RepOut(VariableHandler.te0, _te0, edit._te0, listrows, curtab);
            RepOut(VariableHandler.BetaD_ini, betaDIni, edit.betaDIni, listrows, curtab);
            RepOut(VariableHandler.ThetaRef_ini, thetaRefIni, edit.thetaRefIni, listrows, curtab);
            RepOut(VariableHandler.Kappa3_ini, kappa3Ini, edit.kappa3Ini, listrows, curtab);
            RepOut(VariableHandler.BetaD_set, betaDSet, edit.betaDSet, listrows, curtab);
            RepOut(VariableHandler.ThetaRef_set, thetaRefSet, edit.thetaRefSet, listrows, curtab);
            RepOut(VariableHandler.Kappa3_set, kappa3Set, edit.kappa3Set, listrows, curtab);
            RepOut(VariableHandler.BetaD_fin, betaDFin, edit.betaDFin, listrows, curtab);
            RepOut(VariableHandler.ThetaRef_fin, thetaRefFin, edit.thetaRefFin, listrows, curtab);
            RepOut(VariableHandler.Kappa3_fin, kappa3Fin, edit.kappa3Fin, listrows, curtab);
            RepOut(VariableHandler.s, s, edit.s, listrows, curtab);
            RepOut(VariableHandler.N_set, _nSet, edit._nSet, listrows, curtab);
            RepOut(VariableHandler.Ncc28d, _nCC28d, edit._nCC28d, listrows, curtab);
            RepOut(VariableHandler.Fcc_set, fSet, edit.fSet, listrows, curtab);
            RepOut(VariableHandler.Fcc28d, fcc28d, edit.fcc28d, listrows, curtab);
            RepOut(VariableHandler.DMaxDrop28d, dMaxDrop28, edit.dMaxDrop28, listrows, curtab);
            RepOut(VariableHandler.TempD, tempD, edit.tempD, listrows, curtab);
            RepOut(VariableHandler.KappaTemp, kappaTemp, edit.kappaTemp, listrows, curtab);
            RepOut(VariableHandler.TimeD, timeD, edit.timeD, listrows, curtab);
            RepOut(VariableHandler.KappaTime, kappaTime, edit.kappaTime, listrows, curtab);
        }
    }
}

/*
 * Holds four material parameters and turns a temperature step into an equivalent time increment.
 * Theta scales ThetaRef by (30/(T+10))^Kappa3, BetaT is an exponential factor that equals 1 at 20
 * °C (with 273 added to both temperatures), and Dte multiplies BetaD, BetaT and the elapsed time.
 * The DDteD methods give the partial derivatives of that increment with respect to ThetaRef and
 * Kappa3. In this class Dte0 enters none of these formulas.
 */
using System;
using System.Collections.Generic;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.MtrlCalcBO
{
	[CanonicalTarget("D35C656E-BDC7-485B-A223-05BA710CDA16",Scope.Project)]
	public class MatParam
    {
        public double Dte0 { get; private set; }
        public double BetaD { get; private set; }
        public double ThetaRef { get; private set; }
        public double Kappa3 { get; private set; }

        /// <summary>
        /// Leaves all four parameters at zero, unlike the public constructor's defaults.
        /// </summary>
        protected MatParam(CanonicalTargetAttribute ct) : base() { }

        public MatParam(double dte0 = 0, double betaD = 1, double thetaRef = 4000, double kappa3 = 0.3)
        {
            this.Dte0 = dte0;
            this.BetaD = betaD;
            this.ThetaRef = thetaRef;
            this.Kappa3 = kappa3;
        }
        public MatParam(MatParam p)
        {
            this.Dte0 = p.Dte0;
            this.BetaD = p.BetaD;
            this.ThetaRef = p.ThetaRef;
            this.Kappa3 = p.Kappa3;
        }
        
        /// <summary>
        /// Overwrites this instance in place, so every holder of this reference sees the new
        /// values.
        /// </summary>
        public void SetTo(MatParam p)
        {
            this.Dte0 = p.Dte0;
            this.BetaD = p.BetaD;
            this.ThetaRef = p.ThetaRef;
            this.Kappa3 = p.Kappa3;
        }


        /// <summary>
        /// At T = 20 the base is 30/30 = 1, so Theta equals ThetaRef; at T = 50 with the defaults
        /// it is 4000 × 0.5^0.3 ≈ 3249.
        /// </summary>
        public double Theta(double T)
        {
            return ThetaRef * Math.Pow(30 / (T + 10), Kappa3);
        }

        public double BetaT(double T)
        {
            // With the defaults at T = 50 the exponent is 3249 × (1/293 − 1/323) ≈ 1.03, giving
            // about 2.8.
            return Math.Exp(Theta(T) * (1 / (20 + 273.0) - 1 / (T + 273)));
        }

        public double DBetaTDThetaRef(double T)
        {
            return BetaT(T) * Math.Pow(30 / (T + 10), Kappa3) * (1 / (20 + 273.0) - 1 / (T + 273));
        }

        public double DBetaTDKappa3(double T)
        {
            // The logarithm comes from differentiating the base raised to Kappa3; it is zero at T
            // = 20 and negative above it.
            return  BetaT(T) * Theta(T) * (1 / (20 + 273.0) - 1 / (T + 273)) * Math.Log((30 / (10 + T)));             
        }

        public double Dte(double T, double time)
        {
            // With BetaD = 1 and the defaults, one time unit at 50 °C yields about 2.8 units of
            // equivalent time.
            return BetaD * BetaT(T) * time;
        }

        public double DDteDThetaRef(double T, double time)
        {
            return BetaD * DBetaTDThetaRef(T) * time;
        }

        public double DDteDKappa3(double T, double time)
        {
            return BetaD * DBetaTDKappa3(T) * time;
        }

        public override string ToString()
        {
            return string.Format("te0={0} BetaD={1} ThetaRef={2} Kappa3={3}",
                VariableHandler.te0.FormatWithUnit(this.Dte0),
                VariableHandler.BetaD.FormatWithUnit(this.BetaD),
                VariableHandler.ThetaRef.FormatWithUnit(this.ThetaRef),
                VariableHandler.Kappa3.FormatWithUnit(this.Kappa3));
        }

        /// <summary>
        /// Reads only the first two elements: x[0] as ThetaRef and x[1] as Kappa3.
        /// </summary>
        public static string FormatShort(double[] x)
        {
            return string.Format("ThetaRef={0} Kappa3={1}",
                VariableHandler.ThetaRef.FormatWithUnit(x[0]),
                VariableHandler.Kappa3.FormatWithUnit(x[1]));
        }
        /// <summary>
        /// Appends one line per parameter without clearing the list first.
        /// </summary>
        public void GetStrings(List<string> ls)
        {
            ls.Add(string.Format("te0={0}", VariableHandler.te0.FormatWithUnit(this.Dte0)));
            ls.Add(string.Format("BetaD={0}", VariableHandler.BetaD.FormatWithUnit(this.BetaD)));
            ls.Add(string.Format("ThetaRef={0}", VariableHandler.ThetaRef.FormatWithUnit(this.ThetaRef)));
            ls.Add(string.Format("Kappa3={0}", VariableHandler.Kappa3.FormatWithUnit(this.Kappa3)));
        }
        /// <summary>
        /// Dte0 is written to the target's te0 field.
        /// </summary>
        public void GetMDT(MDTYoungConcrete2013 mdt)
        {
            mdt.te0 = this.Dte0;
            mdt.BetaD = this.BetaD;
            mdt.ThetaRef = this.ThetaRef;
            mdt.Kappa3 = this.Kappa3;
        }

    }
}

/*
 * Three parameters of the heat curve W(te) = Wu·exp(-(ln(1 + te/Time1))^-Kappa1), with a negative
 * te clamped to zero. The class computes W, its partial derivatives in each parameter, the
 * normalized curve Alfa and the rate of Alfa in te. The defaults are 436, 8.5 and 1.3. It also
 * formats the parameters for display and copies them into an MDTYoungConcrete2013 object.
 */
using System;
using System.Collections.Generic;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Materials;

namespace TELVINO.ConTeSt.MtrlCalcBO
{
    [CanonicalTarget("F1A1C1B0-BCC8-4FF8-A10C-FBF19EEF5BAA", Scope.Global)]
    public class HeatParam
    {
        #region Properties

        public double Wu { get; private set; } // Endckawiegeeffekt in kJ/kg
        public double Time1 { get; private set; } // Hydratationsbezugszeit in h
        public double Kappa1 { get; private set; } // Beschleunigungsfaktor

        #endregion

        #region Constructors, Destructors

        protected HeatParam(CanonicalTargetAttribute ct) { }

        public HeatParam(double wu = 436, double time1 = 8.5, double kappa1 = 1.3)
        {
            Wu = wu;
            Time1 = time1;
            Kappa1 = kappa1;
        }

        public HeatParam(HeatParam p)
        {
            Wu = p.Wu;
            Time1 = p.Time1;
            Kappa1 = p.Kappa1;
        }

        /// <summary>
        /// Overwrites the values in place, so existing references see the new values, unlike with
        /// the copy constructor.
        /// </summary>
        public void SetTo(HeatParam p)
        {
            Wu = p.Wu;
            Time1 = p.Time1;
            Kappa1 = p.Kappa1;
        }

        #endregion

        #region Methods

        // Tools

        public override string ToString()
        {
            return string.Format("Wu={0} t1={1} Kappa1={2}", VariableHandler.Wu_k.FormatWithUnit(Wu), 
                                                            VariableHandler.t1.FormatWithUnit(Time1), 
                                                            VariableHandler.Kappa1.FormatWithUnit(Kappa1));
        }

        /// <summary>
        /// x must hold at least three entries, in the order Wu, Time1, Kappa1.
        /// </summary>
        public static string FormatShort(double[] x)
        {
            return string.Format("Wu={0} t1={1} Kappa1={2}", VariableHandler.Wu_k.FormatWithUnit(x[0]),
                                                            VariableHandler.t1.FormatWithUnit(x[1]),
                                                            VariableHandler.Kappa1.FormatWithUnit(x[2]));
        }

        public void GetStrings(List<string> ls)
        {
            ls.Add(string.Format("Wu={0}", VariableHandler.Wu_k.FormatWithUnit(Wu)));
            ls.Add(string.Format("t1={0}", VariableHandler.t1.FormatWithUnit(Time1)));
            ls.Add(string.Format("Kappa1={0}", VariableHandler.Kappa1.FormatWithUnit(Kappa1)));
        }

        /// <summary>
        /// Wc gets Wu times 1000, which turns kJ/kg into J/kg.
        /// </summary>
        public void GetMDT(MDTYoungConcrete2013 mdt)
        {
            mdt.Wc = Wu * 1000.0;
            mdt.t1 = Time1;
            mdt.Kappa1 = Kappa1;

        }

        // Math

        public double W(double te)
        {
            // The clamp keeps the log argument at 1 or more. At te = 0 the log is 0, its negative
            // power is +∞ and Exp(-∞) = 0, so W(0) = 0. With the defaults and te = 8.5: ln 2 ≈
            // 0.693, 0.693^-1.3 ≈ 1.61, exp(-1.61) ≈ 0.20, so W ≈ 87.
            double tecut = (te < 0.0) ? 0.0 : te;
            return Math.Exp(-Math.Pow(Math.Log(1.0 + tecut / Time1), -Kappa1)) * Wu;
        }

        /// <summary>
        /// Equals W without the factor Wu, the same value as Alfa.
        /// </summary>
        public double DWDWu(double te)
        {
            double tecut = (te < 0.0) ? 0.0 : te;
            return Math.Exp(-Math.Pow(Math.Log(1.0 + tecut / Time1), -Kappa1));
        }

        /// <summary>
        /// Chain rule on L = ln(1 + te/Time1), whose derivative in Time1 is -te / (Time1²·(1 +
        /// te/Time1)), multiplied by W·Kappa1·L^(-Kappa1-1).
        /// </summary>
        public double DWDTime1(double te)
        {
            double tecut = (te < 0.0) ? 0.0 : te;
            return -W(te) * Kappa1 * tecut * Math.Pow(Math.Log(1.0 + tecut / Time1), -Kappa1 - 1.0) / (Time1 *  Time1 * (1.0 + tecut / Time1));
        }

        /// <summary>
        /// The derivative of -L^-Kappa1 in Kappa1 is L^-Kappa1·ln L, so the result is negative
        /// while L &lt; 1, that is for te below (e − 1)·Time1.
        /// </summary>
        public double DWDKappa1(double te) 
        {
            double tecut = (te < 0.0) ? 0.0 : te;
            return W(te) * Math.Pow(Math.Log(1.0 + tecut / Time1), -Kappa1) * Math.Log(Math.Log(1.0 + tecut / Time1));
        }

        public double Alfa(double te)
        {
            double tecut = (te < 0.0) ? 0.0 : te;
            return Math.Exp(-Math.Pow(Math.Log(1.0 + tecut / Time1), -Kappa1));
        }

        /// <summary>
        /// Uses dL/dte = 1 / (Time1 + te), giving Alfa·Kappa1·L^(-Kappa1-1) / (Time1 + te).
        /// </summary>
        public double DalfaDte(double te)
        {
            double tecut = (te < 0.0) ? 0.0 : te;
            return Alfa(te) * Kappa1 * Math.Pow(Math.Log(1.0 + tecut / Time1), -Kappa1 - 1.0) / (Time1 + tecut);
        }

        #endregion


    }
}

/*
 * Holds the parameters of a three-stage reference curve and evaluates it, together with its
 * partial derivatives. FccRef is zero before TimeFresh, rises as a power curve to FccSurf at
 * TimeSurf, and then follows an exponential branch that equals Fcc28d at te = 672. TimeStar,
 * computed by Tst, makes the two later branches meet at TimeSurf, and the constructors cache it.
 * The DFccRefD* methods differentiate FccRef with respect to te, Fcc28d, S and Ncc28d, drawing on
 * the DTstD* derivatives of TimeStar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.MtrlCalcBO
{
    [CanonicalTarget("BA415D19-F542-4203-9A10-DBE314A61FCE")]
    public class FccParam
    {
        // Parameter for fresh concrete
        public double TimeFresh { get; private set; } // A, setpoint, no adaptation

        /// <summary>
        /// These defaults are public static and writable. The defaults constructor reads them at
        /// construction, so a change affects only objects created afterwards.
        /// </summary>
        public static double StdTimeFresh = 3; // 3 hours
        // Parameters normally for adapted to project
        public double TimeSurf { get; private set; } // A, adaptation

        public static double StdTimeSurf = 5; // unit hours
        public double FccSurf { get; private set; } // A, adaptation

        public static double StdFccSurf = 0.5; // unit Ncm/Gg = 100 N/Mg
        public double NSurf { get; private set; } // A, adaptation

        public static double StdNSurf = 3; // unit dimensionless
        public double Fcc28d { get; private set; } // A, adaptation
        public double S { get; private set; } // A, adaptation
        public double Ncc28d { get; private set; } // A, adaptation
        /// <summary>
        /// Caches Tst() for the values set at construction or copied by SetTo, and is never
        /// recomputed on read. The protected constructor leaves it at 0.
        /// </summary>
        private double TimeStar;

        protected FccParam(CanonicalTargetAttribute ct)
        {
        }

        /// <summary>
        /// With the defaults, ln(0.5/50)/0.2 ≈ -23.03, so pwr ≈ 24.03² ≈ 577.2. TimeStar is then
        /// (672 - 5·577.2)/(1 - 577.2) ≈ 3.84.
        /// </summary>
        public FccParam(double fcc28d = 50.0, double s = 0.2, double ncc28d = 0.5)
        {
            // Default values given
            TimeFresh = StdTimeFresh;
            TimeSurf = StdTimeSurf;
            FccSurf = StdFccSurf;
            NSurf = StdNSurf;
            Fcc28d = fcc28d;
            S = s;
            Ncc28d = ncc28d;
            TimeStar = Tst();
        }

        public FccParam(double timefresh, double fccsurf, double nsurf, double timesurf, double fcc28d, double s,
            double ncc28d)
        {
            TimeFresh = timefresh;
            TimeSurf = timesurf;
            FccSurf = fccsurf;
            NSurf = nsurf;
            Fcc28d = fcc28d;
            S = s;
            Ncc28d = ncc28d;
            TimeStar = Tst();
        }

        public FccParam(FccParam p)
        {
            this.TimeFresh = p.TimeFresh;
            this.TimeSurf = p.TimeSurf;
            this.FccSurf = p.FccSurf;
            this.NSurf = p.NSurf;
            this.Fcc28d = p.Fcc28d;
            this.S = p.S;
            this.Ncc28d = p.Ncc28d;
            this.TimeStar = p.TimeStar;
        }

        /// <summary>
        /// Copies TimeStar rather than recomputing it, which matches because every input is copied
        /// from the same source.
        /// </summary>
        public void SetTo(FccParam p)
        {
            this.TimeFresh = p.TimeFresh;
            this.TimeSurf = p.TimeSurf;
            this.FccSurf = p.FccSurf;
            this.NSurf = p.NSurf;
            this.Fcc28d = p.Fcc28d;
            this.S = p.S;
            this.Ncc28d = p.Ncc28d;
            this.TimeStar = p.TimeStar;
        }

        public override string ToString()
        {
            return String.Format("te_ini={0} Fcc_set={1} N_set={2} te_fin={3} Fcc28d={4} S={5} Ncc28d={6}",
                VariableHandler.te_ini.FormatWithUnit(TimeFresh),
                VariableHandler.Fcc_set.FormatWithUnit(FccSurf),
                VariableHandler.N_set.FormatWithUnit(NSurf),
                VariableHandler.te_fin.FormatWithUnit(TimeSurf),
                VariableHandler.Fcc28d.FormatWithUnit(Fcc28d),
                VariableHandler.s.FormatWithUnit(S),
                VariableHandler.Ncc28d.FormatWithUnit(Ncc28d));
        }

        /// <summary>
        /// Expects at least three entries, in the order Fcc28d, S, Ncc28d.
        /// </summary>
        public static string FormatShort(double[] x)
        {
            return String.Format("Fcc28d={0} S={1} Ncc28d={2}",
                VariableHandler.Fcc28d.FormatWithUnit(x[0]),
                VariableHandler.s.FormatWithUnit(x[1]),
                VariableHandler.Ncc28d.FormatWithUnit(x[2]));
        }

        public void GetStrings(List<string> ls)
        {
            ls.Add(String.Format("te_ini={0}",VariableHandler.te_ini.FormatWithUnit(TimeFresh)));
            ls.Add(String.Format("Fcc_set={0}",VariableHandler.Fcc_set.FormatWithUnit(FccSurf)));
            ls.Add(String.Format("N_set={0}",VariableHandler.N_set.FormatWithUnit(NSurf)));
            ls.Add(String.Format("te_fin={0}",VariableHandler.te_fin.FormatWithUnit(TimeSurf)));
            ls.Add(String.Format("Fcc28d={0}",VariableHandler.Fcc28d.FormatWithUnit(Fcc28d)));
            ls.Add(String.Format("S={0}",VariableHandler.s.FormatWithUnit(S)));
            ls.Add(String.Format("Ncc28d={0}",VariableHandler.Ncc28d.FormatWithUnit(Ncc28d)));
        }

        /// <summary>
        /// Maps TimeFresh to teIni, FccSurf to FSet, NSurf to n_set and TimeSurf to teFin; the
        /// others keep their names.
        /// </summary>
        public void GetMDT(MDTYoungConcrete2013 mdt)
        {
            mdt.teIni = this.TimeFresh;
            mdt.FSet = this.FccSurf;
            mdt.n_set = this.NSurf;
            mdt.teFin = this.TimeSurf;
            mdt.Fcc28d = this.Fcc28d;
            mdt.S = this.S;
            mdt.nCC28d = this.Ncc28d;
        }

        /// <summary>
        /// Solves FccRef's last branch for TimeStar so that it equals FccSurf at te = TimeSurf.
        /// Setting ((672 - T)/(TimeSurf - T))^Ncc28d = 1 - ln(FccSurf/Fcc28d)/S and taking the
        /// Ncc28d-th root gives pwr. Rearranging 672 - T = pwr·(TimeSurf - T) then gives this
        /// fraction.
        /// </summary>
        public double Tst()
        {
            double pwr = Math.Pow(1.0 - Math.Log(FccSurf / Fcc28d) / S, 1.0 / Ncc28d);
            return (672.0 - TimeSurf * pwr) / (1.0 - pwr);
        }

        /// <summary>
        /// Differentiates Tst with the quotient rule through pwr. Since the base's derivative with
        /// respect to Fcc28d is 1/(S·Fcc28d), dpwr = pwrPrim/(Fcc28d·Ncc28d·S), with pwrPrim the
        /// base raised to 1/Ncc28d - 1.
        /// </summary>
        public double DTstDFcc28d()
        {
            double pwr = Math.Pow(1.0 - Math.Log(FccSurf / Fcc28d) / S, 1.0 / Ncc28d);
            double pwrPrim = Math.Pow(1.0 - Math.Log(FccSurf / Fcc28d) / S, 1.0 / Ncc28d - 1.0);
            return -TimeSurf * pwrPrim / (Fcc28d * Ncc28d * S * (1.0 - pwr)) +
                   pwrPrim * (672.0 - TimeSurf * pwr) / (Fcc28d * Ncc28d * S * (1.0 - pwr) * (1.0 - pwr));
        }

        /// <summary>
        /// Follows the same pattern as DTstDFcc28d, except that the base's derivative with respect
        /// to S is ln(FccSurf/Fcc28d)/S², which is where ratio comes in.
        /// </summary>
        public double DTstDS()
        {
            double ratio = Math.Log(FccSurf / Fcc28d);
            double pwr = Math.Pow(1.0 - Math.Log(FccSurf / Fcc28d) / S, 1.0 / Ncc28d);
            double pwrPrim = Math.Pow(1.0 - Math.Log(FccSurf / Fcc28d) / S, 1.0 / Ncc28d - 1.0);
            return -TimeSurf * ratio * pwrPrim / (Ncc28d * S * S * (1.0 - pwr)) +
                   ratio * pwrPrim * (672.0 - TimeSurf * pwr) / (Ncc28d * S * S * (1.0 - pwr) * (1.0 - pwr));
        }

        /// <summary>
        /// Here pwr depends on Ncc28d through its exponent, so dpwr/dNcc28d =
        /// -pwr·ln(base)/Ncc28d². That sign flips the two terms compared with the other DTstD
        /// methods.
        /// </summary>
        public double DTstDNcc28d()
        {
            double lnbase = Math.Log(1.0 - Math.Log(FccSurf / Fcc28d) / S);
            double pwr = Math.Pow(1.0 - Math.Log(FccSurf / Fcc28d) / S, 1.0 / Ncc28d);
            return TimeSurf * pwr * lnbase / (Ncc28d * Ncc28d * (1.0 - pwr)) -
                   pwr * (672.0 - TimeSurf * pwr) * lnbase / (Ncc28d * Ncc28d * (1.0 - pwr) * (1.0 - pwr));
        }

        #region Calculated values from input values (for debugging)

        // te Reference age in hours

        /// <summary>
        /// Fcc reference in Ncm/Gg = 100 N/Mg
        /// </summary>
        public double FccRef(double te)
        {
            // Example with the defaults at te = 4: ((4-3)/(5-3))³ = 0.125, times 0.5 gives 0.0625.
            // At te = 672 the last branch gives Fcc28d·exp(0) = Fcc28d.
            if (te < TimeFresh)
                return 0.0;
            if (te < TimeSurf)
                return FccSurf * Math.Pow((te - TimeFresh) / (TimeSurf - TimeFresh), NSurf);
            return Fcc28d * Math.Exp(S * (1.0 - Math.Pow((672.0 - TimeStar) / (te - TimeStar), Ncc28d)));
        }

        public double DFccRefDte(double te)
        {
            if (te < TimeFresh)
                return 0.0;
            if (te < TimeSurf)
                return FccSurf * Math.Pow((te - TimeFresh) / (TimeSurf - TimeFresh), NSurf - 1.0) * NSurf / (TimeSurf - TimeFresh);
            // Derivative of the exponential branch with respect to te. TimeStar is held fixed
            // here, because it does not depend on te.
            return FccRef(te) * Ncc28d * S * (672.0 - TimeStar) * Math.Pow((672.0 - TimeStar) / (te - TimeStar), Ncc28d - 1.0) / ((te - TimeStar) * (te - TimeStar));
        }

        public double DFccRefDFcc28d(double te)
        {
            // Below TimeSurf the curve uses none of Fcc28d, S or Ncc28d, so these partial
            // derivatives are zero there.
            if (te < TimeSurf)
                return 0.0;
            // Beyond the direct exp term, this term carries the change of TimeStar via
            // DTstDFcc28d, because moving Fcc28d also moves TimeStar.
            return Math.Exp(S * (1.0 - Math.Pow((672.0 - TimeStar) / (te - TimeStar), Ncc28d))) - FccRef(te) * Ncc28d * S *
                   Math.Pow((672.0 - TimeStar) / (te - TimeStar), Ncc28d - 1.0) *
                   ((672.0 - TimeStar) * DTstDFcc28d() / ((te - TimeStar) * (te - TimeStar)) - DTstDFcc28d() / (te - TimeStar));
        }

        public double DFccRefDS(double te)
        {
            if (te < TimeSurf)
                return 0.0;
            return FccRef(te) * (1.0 - Math.Pow((672.0 - TimeStar) / (te - TimeStar), Ncc28d) - Ncc28d * S *
                                 Math.Pow((672.0 - TimeStar) / (te - TimeStar), Ncc28d - 1.0) *
                                 ((672.0 - TimeStar) * DTstDS() / ((te - TimeStar) * (te - TimeStar)) - DTstDS() / (te - TimeStar)));
        }

        public double DFccRefDNcc28d(double te)
        {
            if (te < TimeSurf)
                return 0.0;
            return -FccRef(te) * S * Math.Pow((672.0 - TimeStar) / (te - TimeStar), Ncc28d) *
                   (Math.Log((672.0 - TimeStar) / (te - TimeStar)) +
                    Ncc28d * (te - TimeStar) * ((672.0 - TimeStar) * DTstDNcc28d() / ((te - TimeStar) * (te - TimeStar)) - DTstDNcc28d() / (te - TimeStar)) / (672.0 - TimeStar));
        }


        #endregion
    }
}

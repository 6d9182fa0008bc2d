/*
 * Implements a young-concrete material model in which temperature and equivalent time te, in
 * hours, drive heat release, strength growth and a strength reduction. GetBetaT gives the
 * temperature factor used both by GetDte, which advances te, and by GetQ, which gives the heat
 * rate. All three pick their constants by phase: te below teIni, te below teFin, or later. The
 * constructor precomputes tBlupp for the final strength curve and deltaRef for GetFccRed, which
 * keeps running sums in a MyStore obtained from AllocateStore.
 */
using System;
using TELVINO.ConTeSt.GeneralComputation;
using TELVINO.ConTeSt.Materials;

namespace TELVINO.ConTeSt.HeatComputation {
public class HCMtrlYC2013 : HCAbsMtrlYC {
    private MYoungConcrete2013 theMtrl;

    private double tBlupp;
    private double deltaRef;

    public HCMtrlYC2013 (MYoungConcrete2013 mtrl) {
        theMtrl = mtrl;
        double X = GCMath.Pow (1.0 - Math.Log (theMtrl.FSet / theMtrl.Fcc28d) / theMtrl.S, 1.0 / theMtrl.nCC28d);
        // Chosen so that the final strength curve equals FSet at teFin and Fcc28d at 672 hours,
        // joining the setting branch without a step. With r = (672 - tBlupp)/(teFin - tBlupp),
        // setting Fcc28d·exp(S(1 - r^nCC28d)) = FSet gives r = X, which solves to this expression.
        tBlupp = (28.0 * 24.0 - X * theMtrl.teFin) / (1.0 - X);
        deltaRef = this.GetDeltaRef ();
    }

    public override double HeatConductivity (double te) {
        return theMtrl.HeatConductivity[te];
    }

    public override double Density {
        get { return theMtrl.Density; }
    }

    public override double HeatCapacitivity {
        get { return theMtrl.HeatCapacitivity; }
    }

    public override double Dte0 {
        get { return theMtrl.te0; }
    }

    public double GetBetaT (double T, double te) {
        // Temperatures below -9.9 give no progress; the factor equals 1 at T = 20, where 1/293 -
        // 1/(T + 273) is zero.
        if (T < -9.9) return 0.0;

        double x = 0.0;
        if (te < theMtrl.teIni)
            x = Math.Exp (theMtrl.ThetaRef_ini * (GCMath.Pow (30.0 / (T + 10.0), theMtrl.Kappa3_ini)) * (1.0 / (293.0) - 1.0 / (T + 273.0)));
        else if (te < theMtrl.teFin)
            x = Math.Exp (theMtrl.ThetaRef_set * (GCMath.Pow (30.0 / (T + 10.0), theMtrl.Kappa3_set)) * (1.0 / (293.0) - 1.0 / (T + 273.0)));
        else
            x = Math.Exp (theMtrl.ThetaRef_fin * (GCMath.Pow (30.0 / (T + 10.0), theMtrl.Kappa3_fin)) * (1.0 / (293.0) - 1.0 / (T + 273.0)));
        return x;
    }

    public override double GetDte (double T, TimeSecondDouble dt, double te) {
        // dt is in seconds and te in hours, so dividing by 3600 yields hours: one hour at 20
        // degrees adds exactly the BetaD of the current phase.
        if (te < theMtrl.teIni)
            return theMtrl.BetaD_ini * (double)dt.Seconds * this.GetBetaT (T, te) / (1.0 * 3600.0);
        else if (te < theMtrl.teFin)
            return theMtrl.BetaD_set * (double)dt.Seconds * this.GetBetaT (T, te) / (1.0 * 3600.0);
        return theMtrl.BetaD_fin * (double)dt.Seconds * this.GetBetaT (T, te) / (1.0 * 3600.0);
    }

    public override double GetQ (double T, double te) {
        double fBetaD = 0.0;
        if (te < theMtrl.teIni)
            fBetaD = theMtrl.BetaD_ini;
        else if (te < theMtrl.teFin)
            fBetaD = theMtrl.BetaD_set;
        else
            fBetaD = theMtrl.BetaD_fin;
        // Negative te is clamped to 0, which gives x = 1 and no heat.
        double x = 1.0 + (te > 0.0 ? te : 0.0) / theMtrl.t1;
        if (x <= 1.0) return 0.0;
        double a1 = Math.Exp (-theMtrl.Lambda1 * GCMath.Pow (Math.Log (x), -theMtrl.Kappa1));
        double a2 = GCMath.Pow (Math.Log (x), -1.0 - theMtrl.Kappa1);
        // This is the derivative of exp(-Lambda1·ln(x)^-Kappa1) with respect to te, converted to
        // per second and scaled by the te rate fBetaD·BetaT, so heat follows how fast te advances.
        double fETerm = a1 * (theMtrl.Lambda1 * theMtrl.Kappa1 / theMtrl.t1) / (1.0 * 3600.0) * fBetaD * a2 / x * this.GetBetaT (T, te);
        return theMtrl.CemCont * theMtrl.Wc * fETerm;
    }

    public override double GetFcc (double te) {
        // Zero before teIni, then a power rise to FSet at teFin, then the final curve anchored by
        // tBlupp.
        if (te < theMtrl.teIni)
            return 0.0;
        else if (te < theMtrl.teFin)
            return GCMath.Pow ((te - theMtrl.teIni) / (theMtrl.teFin - theMtrl.teIni), theMtrl.n_set) * theMtrl.FSet;
        else
            return theMtrl.Fcc28d * Math.Exp (theMtrl.S * (1.0 - GCMath.Pow ((28.0 * 24.0 - tBlupp) / (te - tBlupp), theMtrl.nCC28d)));
    }

    /// <summary>
    /// store must be a MyStore from AllocateStore and is mutated, so each point needs its own store
    /// and calls must come in time order; the first trapezoid uses 0 as its previous value.
    /// </summary>
    public override double GetFccRed (double T1, double T2, double te1, double te2, double Fcc1, double Fcc2, object store) {
        var ldata = (MyStore)store;
        double fTime = te2 > 0.0 ? te2 : 0.0;
        double fVal = this.GetGammaTemp (T2) * this.GetGammaTime (te2) * (Math.Exp (-theMtrl.Lambda1 * GCMath.Pow (Math.Log (1.0 + fTime / theMtrl.t1), -theMtrl.Kappa1))) / (fTime + theMtrl.t1) * GCMath.Pow (Math.Log (1.0 + fTime / theMtrl.t1), -1.0 - theMtrl.Kappa1);
        ldata.S1 += (fVal + ldata.S0) / 2.0 * (te2 - te1);
        ldata.S0 = fVal;
        // When the accumulated integral reaches deltaRef, the reduction equals DMaxDrop28·Fcc28d.
        return Fcc2 - ldata.S1 / deltaRef * theMtrl.DMaxDrop28 * theMtrl.Fcc28d;
    }

    private double GetGammaTemp (double T) {
        if (T <= 1.0) return 0.0;
        return Math.Exp (-GCMath.Pow (T / theMtrl.TempD, -theMtrl.KappaTemp));
    }

    private double GetGammaTime (double Time) {
        if (Time <= 1.0) return 0.0;
        return Math.Exp (-GCMath.Pow (Time / theMtrl.TimeD, -theMtrl.KappaTime));
    }

    /// <summary>
    /// Trapezoid integral, from 0.1 to 672 hours, of GetGammaTime times the same kernel that
    /// GetFccRed uses, without the temperature factor. Steps grow by 5 percent, about 180 of them,
    /// and the last step is cut at 672. Points at or below 1 hour contribute zero because
    /// GetGammaTime is zero there.
    /// </summary>
    private double GetDeltaRef () {
        double S = 0.0;
        double tim0 = 0.1;
        double tim1 = tim0 * 1.05;
        double f = (Math.Exp (-theMtrl.Lambda1 * GCMath.Pow (Math.Log (1.0 + tim0 / theMtrl.t1), -theMtrl.Kappa1))) / (tim0 + theMtrl.t1) * GCMath.Pow (Math.Log (1.0 + tim0 / theMtrl.t1), -1.0 - theMtrl.Kappa1);
        double fVal0 = this.GetGammaTime (tim0) * f;
        double fVal1;
        while (tim1 < 28.0 * 24.0) {
            f = (Math.Exp (-theMtrl.Lambda1 * GCMath.Pow (Math.Log (1.0 + tim1 / theMtrl.t1), -theMtrl.Kappa1))) / (tim1 + theMtrl.t1) * GCMath.Pow (Math.Log (1.0 + tim1 / theMtrl.t1), -1.0 - theMtrl.Kappa1);
            fVal1 = this.GetGammaTime (tim1) * f;
            S += (fVal0 + fVal1) / 2.0 * (tim1 - tim0);
            tim0 = tim1;
            fVal0 = fVal1;
            tim1 = 1.05 * tim0;
        }
        tim1 = 28.0 * 24.0;
        f = (Math.Exp (-theMtrl.Lambda1 * GCMath.Pow (Math.Log (1.0 + tim1 / theMtrl.t1), -theMtrl.Kappa1))) / (tim1 + theMtrl.t1) * GCMath.Pow (Math.Log (1.0 + tim1 / theMtrl.t1), -1.0 - theMtrl.Kappa1);
        fVal1 = this.GetGammaTime (tim1) * f;
        S += (fVal0 + fVal1) / 2.0 * (tim1 - tim0);
        return S;
    }

    class MyStore { public double S0, S1; }

    public override object AllocateStore () {
        return new MyStore ();
    }
}

}

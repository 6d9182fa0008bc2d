/*
 * Young-concrete material model that gives, for a time value te, the tensile strength and the
 * shrinkage strain, the thermal strain for a temperature step, and stress-dependent corrections to
 * strain increments. The constructor derives tBlupp once so that GetFct's strength curve joins up,
 * and it builds the relaxation data. GetNewState hands out states bound to this material.
 */
using System;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.GeneralComputation;
using TELVINO.ConTeSt.Materials;

namespace TELVINO.ConTeSt.PLSComputation
{
    internal class PCMtrlYCConTeSt : PCMtrlAbsYC
    {
        private double TimeS0 = 4;
        private double tBlupp;

        public MYoungConcreteSE2024 MtrlDef { get; private set; }
        public PCMRelaxYC RelaxData { get; private set; }

        public PCMtrlYCConTeSt(MYoungConcreteSE2024 mtrldef)
        {
            MtrlDef = mtrldef;

            // tBlupp is solved so the late compressive curve equals FSet at te = teFin and Fcc28d
            // at te = 672, where the power term is 1 and the exponent vanishes.
            double tmp1 = GCMath.Pow(1 - Math.Log(MtrlDef.FSet / MtrlDef.Fcc28d) / MtrlDef.S, 1 / MtrlDef.nCC28d);
            tBlupp = (672 - tmp1 * MtrlDef.teFin) / (1 - tmp1);

            RelaxData = new PCMRelaxYC(MtrlDef.RelaxData);
        }
        public override PCMStateAbsYC GetNewState()
        {
            return new PCMStateYCConTeSt(this);
        }

        public double GetDeT(double dT)
        {
            // The thermal strain increment is linear in the temperature step.
            return dT * MtrlDef.AlfaHeat;
        }

        public double GetESH(double te)
        {
            if (te <= MtrlDef.TimeSHR1)
                return 0;
            double theta = Math.Pow((te - MtrlDef.TimeSHR1) / MtrlDef.ThetaSHR, MtrlDef.EthaSHR);
            // Below theta 0.0125 the term exp(-1/theta) is at most exp(-80), so it is taken as
            // zero; for large theta the strain approaches EpsSHRTOT.
            if (theta < 0.0125)
                return 0;
            return MtrlDef.EpsSHRTOT * Math.Exp(-1.0 / theta);
        }

        public double GetCorrDeT(double deT, double stress, double dT, double fct, double te)
        {
            double stress_ratio = 1.0;
            // The factor is 1 + RhoT times the stress-to-strength ratio, clamped to [-1, 1] and
            // signed by dT. It stays 1 for near-zero stress, low strength, early te or a dT of 0.
            // For example, stress at twice fct with RhoT 0.3 and dT > 0 gives 1.3.
            if (Math.Abs(stress) >= 0.001 && fct >= 0.15 * 1e6 && te >= 0.5)
            {
                double stress_ratio2 = stress / fct;
                if (stress_ratio2 < -1) stress_ratio2 = -1;
                if (stress_ratio2 > 1) stress_ratio2 = 1;
                stress_ratio = 1 + MtrlDef.RhoT * stress_ratio2 * Math.Sign(dT);
            }
            return stress_ratio * deT;
        }

        public double GetCorrDeSH(double deSH, double stress, double dT, double fct, double te)
        {
            double stress_ratio = 1.0;
            // Same scheme with RhoFi, and the sign still comes from the temperature step dT.
            if (Math.Abs(stress) >= 0.001 && fct >= 0.15 * 1e6 && te >= 0.5)
            {
                double stress_ratio2 = stress / fct;
                if (stress_ratio2 < -1) stress_ratio2 = -1;
                if (stress_ratio2 > 1) stress_ratio2 = 1;
                stress_ratio = 1 + MtrlDef.RhoFi * stress_ratio2 * Math.Sign(dT);
            }
            return stress_ratio * deSH;
        }

        public double GetFct(double te)
        {
            double fcc;
            // Compressive strength is 0 before teIni, rises as a power curve to FSet at teFin,
            // then follows the exponential curve toward Fcc28d. Tensile strength is Fct28d times
            // that strength's ratio to Fcc28d raised to Beta1, and the result is multiplied by
            // 1e6.
            if (te < MtrlDef.teIni)
                fcc = 0;
            else if (te < MtrlDef.teFin)
                fcc = GCMath.Pow((te - MtrlDef.teIni) / (MtrlDef.teFin - MtrlDef.teIni), MtrlDef.n_set) * MtrlDef.FSet;
            else
                fcc = MtrlDef.Fcc28d * Math.Exp(MtrlDef.S * (1 - GCMath.Pow((672 - tBlupp) / (te - tBlupp), MtrlDef.nCC28d)));

            double ret_val = MtrlDef.Fct28d * GCMath.Pow(fcc / MtrlDef.Fcc28d, MtrlDef.Beta1);

            return ret_val * 1e6;
        }
    }
}

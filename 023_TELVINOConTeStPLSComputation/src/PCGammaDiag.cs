/*
 * Tracks a nonlinear stress–strain diagram for one material point across time steps. It works in
 * stress ratios (stress over strength, negative for compression) and matching strain ratios.
 * SetNewTimeStep stores the current compressive and tensile strengths, SetNewIter evaluates a
 * trial stress and its average secant factor GammaAve, and FinalizeTimeStep commits the trial as
 * the start point of the next step. Gamma is 1 up to ratio AlfaCT and falls linearly towards 0 as
 * the ratio nears 1, so only positive ratios above AlfaCT soften. SetNewTimeStep must come first,
 * because zero strengths force the neutral result.
 */
using System;
using TELVINO.ConTeSt.Materials;

namespace TELVINO.ConTeSt.PLSComputation
{
    internal class PCGammaDiag
    {
        public double StressRat0 { get; private set; }
        public double StressRat1 { get; private set; }
        public double StrainRat0 { get; private set; }
        public double StrainRat1 { get; private set; }
        public double Gamma0 { get; private set; }
        public double Gamma1 { get; private set; }
        public double GammaAve { get; private set; }

        public const double LowestFfcc = 150000;
        public const double LowestFfct = 150000;
        private double AlfaCT;
        private double StressRatMax;
        private const double MaxKsi = 0.999;
        private double Fcc1;
        private double Fct1;

        public PCGammaDiag(double alfact)
        {
            AlfaCT = alfact;
            StressRat0 = 0;
            StrainRat0 = 0;
            Gamma0 = 1;
            StressRatMax = 0;
        }

        public void SetNewTimeStep(double fcc1, double fct1)
        {
            Fcc1 = fcc1;
            Fct1 = fct1;
        }

        public void SetNewIter(double stress)
        {
            // Strengths at or below 150000 give a neutral, linear state with zero ratios and no
            // softening, instead of dividing by a near-zero strength.
            if (Fcc1 <= LowestFfcc || Fct1 <= LowestFfct)
            {
                Gamma1 = 1;
                GammaAve = 1;
                StressRat1 = 0;
                StrainRat1 = 0;
                return;
            }
            // Compression divides by Fcc1 and gives a negative ratio; tension divides by Fct1.
            // Example: a stress of 1.5e6 with Fct1 = 3e6 gives 0.5.
            if (stress <= 0)
                StressRat1 = stress / Fcc1;
            else
                StressRat1 = stress / Fct1;
            // Only loading past both the previous maximum and the start ratio follows the curve.
            // GammaAve is then the secant slope between the start and trial points. Example with
            // AlfaCT 0.7 and a start at 0.7: a trial ratio of 0.85 gives zeta = 0.7 +
            // 0.3·ln(0.3/0.15) ≈ 0.908, so GammaAve ≈ 0.15 / 0.208 ≈ 0.72.
            if (StressRat1 >= StressRatMax)
            {
                if (StressRat1 > StressRat0)
                {
                    Gamma1 = GammaOfKsi(StressRat1);
                    StrainRat1 = ZetaOfKsi(StressRat1);
                    GammaAve = (StressRat1 - StressRat0) / (StrainRat1 - StrainRat0);
                }
                else
                {
                    Gamma1 = 1;
                    StrainRat1 = StrainRat0 + (StressRat1 - StressRat0);
                    GammaAve = 1;
                }
            }
            else
            {
                // Below the previous maximum, unloading and reloading are elastic: the strain
                // ratio moves by exactly the change in stress ratio.
                if (StressRat1 <= StressRat0)
                {
                    Gamma1 = 1;
                    StrainRat1 = StrainRat0 + (StressRat1 - StressRat0);
                    GammaAve = 1;
                }
                else
                {
                    Gamma1 = 1;
                    StrainRat1 = StrainRat0 + (StressRat1 - StressRat0);
                    GammaAve = 1;
                }
            }
        }

        public void FinalizeTimeStep(double stress)
        {
            SetNewIter(stress);
            StressRat0 = StressRat1;
            StrainRat0 = StrainRat1;
            Gamma0 = Gamma1;
            // While the maximum is still under AlfaCT, it simply follows the latest ratio. History
            // is kept only once the curve has been entered.
            if (StressRat1 > StressRatMax || StressRatMax < AlfaCT)
                StressRatMax = StressRat1;
        }

        /// <summary>
        /// Strain ratio on the virgin curve. It is linear up to AlfaCT and logarithmic beyond. Past
        /// MaxKsi it continues linearly with the end slope, which keeps 1 − ksi away from zero.
        /// </summary>
        public double ZetaOfKsi(double ksi)
        {
            if (ksi <= AlfaCT) return ksi;
            else if (ksi < MaxKsi) return AlfaCT + (1 - AlfaCT) * Math.Log((1 - AlfaCT) / (1 - ksi));
            else return AlfaCT + (1 - AlfaCT) * Math.Log((1 - AlfaCT) / (1 - MaxKsi)) + (ksi - MaxKsi) / GammaOfKsi(MaxKsi);
        }
        /// <summary>
        /// Tangent slope of the curve, the reciprocal of dZeta/dKsi = (1 − AlfaCT)/(1 − ksi). It is
        /// held constant beyond MaxKsi to match ZetaOfKsi.
        /// </summary>
        public double GammaOfKsi(double ksi)
        {
            if (ksi <= AlfaCT) return 1;
            else if (ksi < MaxKsi) return (1 - ksi) / (1 - AlfaCT);
            else return (1 - MaxKsi) / (1 - AlfaCT);
        }
    }
}

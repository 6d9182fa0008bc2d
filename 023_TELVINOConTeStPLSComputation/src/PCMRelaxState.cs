/*
 * Keeps one material point's relaxation stress as a sum of NumberOfMu components, one per
 * retardation time in the shared PCMRelax data. SetNewTimestep must run first in each step. It
 * converts the step to temperature-adjusted time, computes each component's decay, the stress
 * released by that decay (DSigma0) and the step modulus (Eave). FinalizeTimeStep then adds the
 * strain increment times Eave, less the decay, to each component. The totals are what callers
 * read.
 */
using System;

using TELVINO.ConTeSt.Materials;

namespace TELVINO.ConTeSt.PLSComputation
{
    /// <summary>
    /// For non-YC-based materials
    /// </summary>
    internal class PCMRelaxState
    {
        private PCMRelax RelaxData;
        private double[] Eave;
        private double[] Sigma;
        private double[] DSigma0;
        private double[] Dx;
        private double[] Ex;
        private double[] Fkapp;
        private double[] Flam;

        public int NumberOfMu { get { return RelaxData.RetardationTimesCount; } }
        public double EaveTot { get; private set; }
        public double E1Tot { get; private set; }
        public double SigmaTot { get; private set; }
        public double DSigma0Tot { get; private set; }

        public PCMRelaxState(PCMRelax relaxdata)
        {
            RelaxData = relaxdata;
            Sigma = new double[NumberOfMu];
            DSigma0 = new double[NumberOfMu];
            Eave = new double[NumberOfMu];
            Dx = new double[NumberOfMu];
            Ex = new double[NumberOfMu];
            Fkapp = new double[NumberOfMu];
            Flam = new double[NumberOfMu];
        }

        /// <summary>
        /// Equivalent time uses the factor exp(ThetaTemp·(1/293 − 1/Tk)), which is 1 at T = 20. At
        /// or below −10 nothing relaxes.
        /// </summary>
        private double DtStress(double T, double dt)
        {
            if (T <= -10) return 0;
            double Tk = T + 273;
            double dtFactor = Math.Exp(RelaxData.ThetaTemp * (1 / 293.0 - 1 / Tk));
            return dt * dtFactor;
        }

        public void SetNewTimestep(double dt, double Tave)
        {
            double DtStress_ = DtStress(Tave, dt);
            for (int i = 0; i < NumberOfMu; i++) Dx[i] = DtStress_ / RelaxData.RetardationTimes[i];
            // For tiny Dx, 1 − e^−x loses precision, so Flam = (1 − e^−x)/x uses its series. Fkapp
            // is the fraction of component stress released this step. Example: Dx = 1 gives Ex ≈
            // 0.368, Fkapp ≈ 0.632, Flam ≈ 0.632.
            for (int mu = 0; mu < NumberOfMu; mu++)
                if (Dx[mu] < 1e-20)
                {
                    Flam[mu] = 1 - Dx[mu] / 2.0 + Dx[mu] * Dx[mu] / 6.0 - Dx[mu] * Dx[mu] * Dx[mu] / 24.0 + Dx[mu] * Dx[mu] * Dx[mu] * Dx[mu] / 120.0;
                    Fkapp[mu] = Dx[mu] * Flam[mu];
                    Ex[mu] = 1 - Fkapp[mu];
                }
                else
                {
                    Ex[mu] = Math.Exp(-Dx[mu]);
                    Fkapp[mu] = 1 - Ex[mu];
                    Flam[mu] = Fkapp[mu] / Dx[mu];
                }
            DSigma0Tot = 0;
            for (int mu = 0; mu < NumberOfMu; mu++) 
            { 
                // Uses Sigma from the end of the previous step, so this must run before
                // FinalizeTimeStep updates it.
                DSigma0[mu] = Sigma[mu] * Fkapp[mu];
                DSigma0Tot += DSigma0[mu];
            }
            // Eave is this state's own array, filled from the shared RelaxData.Relax entries
            // scaled for the current timestep.
            EaveTot = 0;
            for (int mu = 0; mu < NumberOfMu; mu++)
            {
                Eave[mu] = RelaxData.Relax[mu] * Flam[mu];
                EaveTot += Eave[mu];
            }
            // Total modulus without the Flam scaling, used after the step is finalized.
            E1Tot = RelaxData.EModulusTot;
        }

        public void FinalizeTimeStep(double de)
        {
            SigmaTot = 0;
            for (int mu = 0; mu < NumberOfMu; mu++) 
            { 
                // Example: Sigma 10, Eave 20, de 0.1 and DSigma0 5 give 10 + 2 − 5 = 7.
                Sigma[mu] += de * Eave[mu] - DSigma0[mu];
                SigmaTot += Sigma[mu];
            }
        }
    }
}

/*
 * Scales a relaxation spectrum for computation: each strength is multiplied by RelaxMulFactor
 * times 1e9 and summed into EModulusTot, while retardation times and ThetaTemp pass through
 * unchanged.
 */
using TELVINO.ConTeSt.Materials;

namespace TELVINO.ConTeSt.PLSComputation
{
    internal class PCMRelax
    {
        private MRelaxData RelaxData;
        private double[] theRelax;

        public double ThetaTemp { get { return RelaxData.ThetaTemp; } }
        public double[] RetardationTimes { get { return RelaxData.RetardationTimes; } }
        public double[] Relax { get { return theRelax; } }
        public double EModulusTot { get; private set; }

        public int RetardationTimesCount { get { return RetardationTimes.GetLength(0); } }

        public PCMRelax(MRelaxData relaxdata)
        {
            RelaxData = relaxdata;

            // Cloned so scaling leaves the source array untouched; for example, 0.5 and 1.5 with
            // factor 2 give 1e9 and 3e9, total 4e9.
            theRelax = (double[])RelaxData.Relax.Clone();

            EModulusTot = 0;
            for (int i = 0; i < RetardationTimesCount; i++)
            {
                theRelax[i] *= RelaxData.RelaxMulFactor * 1e9;
                EModulusTot += theRelax[i];
            }
        }
    }
}

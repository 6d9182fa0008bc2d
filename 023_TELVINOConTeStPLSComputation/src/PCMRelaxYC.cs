/*
 * Holds the age-dependent relaxation table for a project: a copy of Relax scaled by
 * RelaxMulFactor·1e9, plus log10 of each age. E(age) interpolates every component linearly in
 * log10 of age and holds the first or last row outside the table. GetEModulus sums those
 * components. Ages must be positive and ascending for the logarithms and the interval search to
 * work.
 */
using System;

using TELVINO.ConTeSt.Materials;

namespace TELVINO.ConTeSt.PLSComputation
{
    /// <summary>
    /// Immutable class instantiated once per project
    /// Only for YC-based materials
    /// </summary>
    internal class PCMRelaxYC
    {
        private MRelaxDataYC RelaxData;

        public double ThetaTemp { get { return RelaxData.ThetaTemp; } }
        public double[] Age { get { return RelaxData.Age; } }
        public double[] RetardationTimes { get { return RelaxData.RetardationTimes; } }
        private double[] Log10Age;

        private double[,] theRelax;
        public double[,] Relax { get { return theRelax; } }

        public int AgesCount { get { return Age.GetLength(0); } }
        public int RetardationTimesCount { get { return RetardationTimes.GetLength(0); } }

        public PCMRelaxYC(MRelaxDataYC relaxdata)
        {
            RelaxData = relaxdata;
            // Cloned so that the scaling does not change the source table.
            theRelax = (double[,])RelaxData.Relax.Clone();
            for (int i = 0; i < AgesCount; i++)
                for (int j = 0; j < RetardationTimesCount; j++)
                    theRelax[i, j] *= RelaxData.RelaxMulFactor * 1e9;
            Log10Age = new double[AgesCount];
            for (int i = 0; i < AgesCount; i++) Log10Age[i] = Math.Log10(Age[i]);
        }

        public double[] E(double age)
        {
            double[] Eres = new double[RetardationTimesCount];
            // Ages below the first entry take the first row.
            if (age < Age[0])
            {
                for (int mu = 0; mu < RetardationTimesCount; mu++) Eres[mu] = theRelax[0, mu];
                return Eres;
            }
            double log10age = Math.Log10(age);
            for (int i = 0; i < AgesCount - 1; i++)
                if (Age[i] <= age && age <= Age[i + 1])
                {
                    // Log-linear interpolation. Example: ages 1 and 10 with values 10 and 20 give
                    // 15 at age √10.
                    for (int mu = 0; mu < RetardationTimesCount; mu++) Eres[mu] = theRelax[i + 1, mu] * (log10age - Log10Age[i]) / (Log10Age[i + 1] - Log10Age[i]) + theRelax[i, mu] * (Log10Age[i + 1] - log10age) / (Log10Age[i + 1] - Log10Age[i]);
                    return Eres;
                }
            // Ages above the last entry take the last row.
            for (int mu = 0; mu < RetardationTimesCount; mu++) Eres[mu] = theRelax[AgesCount - 1, mu];
            return Eres;
        }

        public double GetEModulus(double age)
        {
            double[] Eres = E(age);
            double Eres_ = 0;
            for (int mu = 0; mu < RetardationTimesCount; mu++) Eres_ += Eres[mu];
            return Eres_;
        }
    }
}

using System;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Materials
{
    /// <summary>
    /// Matris i x och y, med en multifaktor och tid
    /// </summary>
    [CanonicalTarget("61C6E9A0-D2D3-4BFD-B258-B92ACE207EF0", Scope.CommunicationExchange)]	/* UNIQUEID: 16B6D949-9184-43A2-99EB-4871EE160F5C */
	public class METimeBasedMatrix : IEquatable<METimeBasedMatrix>
    {
        /// <summary>
        /// Tid matrisen gäller för, det är upp till källan att ta hand om detta
        /// </summary>
        public double Time { get; set; }
        /// <summary>
        /// Multifaktorn
        /// </summary>
        public double MulFact { get; set; } = 1;
        /// <summary>
        /// 2D-matrisen i cubic spline-format
        /// </summary>
        public double[,] Matrix { get; set; }

        /// <summary>
        /// Läs-konstruktor
        /// </summary>
        /// <param name="cta"></param>
		protected METimeBasedMatrix(CanonicalTargetAttribute cta)
        {
        }

        /// <summary>
        /// Standardkonstruktör
        /// </summary>
        /// <param name="t">Tid i dygn</param>
        /// <param name="m">2D-matris i cubic spline-format</param>
        /// <param name="mul">Multifaktor</param>
        public METimeBasedMatrix(double t, double[,] m, double mul)
        {
            // The matrix array is stored by reference, and no dimensions or contents are checked
            // here.
            Time = t;
            MulFact = mul;
            Matrix = m;
        }

        /// <summary>
        /// Kopia
        /// </summary>
        /// <param name="met">Kopieringsobjektet</param>
        public METimeBasedMatrix(METimeBasedMatrix met)
        {
            Time = met.Time;
            MulFact = met.MulFact;
            // Only the array reference is shared, so the copy and the source both see later
            // element writes made through either of them.
            Matrix = met.Matrix;
        }

        /// <summary>
        /// Implementering av interfacet
        /// </summary>
        /// <param name="other">Andra</param>
        /// <returns>Ja eller nej</returns>
        public bool Equals(METimeBasedMatrix other)
        {
            // A null other, or a null Matrix on either side, throws instead of returning false.
            // Time and MulFact use exact double equality, so values that differ only by rounding
            // are reported as different.
            if (Time != other.Time)
                return false;
            if (MulFact != other.MulFact)
                return false;
            if (Matrix.GetLength(0) != other.Matrix.GetLength(0))
                return false;
            if (Matrix.GetLength(1) != other.Matrix.GetLength(1))
                return false;
            // The loops run only after both dimensions have been checked as equal, so the indexing
            // cannot go out of range.
            for (int j = 0; j < Matrix.GetLength(0); j++)
            {
                for (int i = 0; i < Matrix.GetLength(1); i++)
                {
                    if (Matrix[j, i] != other.Matrix[j, i])
                        return false;
                }
            }
            return true;
        }
    }
}

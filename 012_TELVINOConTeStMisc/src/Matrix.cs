/*
 * Supplies static vector helpers and three linear solvers over double arrays. The vector routines
 * touch only the first curdim entries and spread the work with Parallel.For. CGM chains them with
 * SparseMatrix.MulWithCol into a conjugate gradient solve. GaussElim solves a dense system by
 * overwriting its inputs, and SolveAsymTriDiag solves a three-band system by forward elimination
 * and back substitution.
 */
using System;
using System.Threading.Tasks;
using TELVINO.ConTeSt.MiscNoSer;


namespace TELVINO.ConTeSt.Misc
{
    public class Matrix
    {
        public static readonly int maxpar = 32;

        /// <summary>
        /// The Res = V1 - V2 for a curdim - long vector type double[].
        /// </summary>
        /// <param name="V1"></param>
        /// <param name="V2"></param>
        /// <param name="Res"></param>
        /// <param name="curdim"></param>
        public static void SubCol(double[] V1, double[] V2, double[] Res, int curdim)
        {
            Parallel.For(0, curdim, i => Res[i] = V1[i] - V2[i]);
        }
        /// <summary>
        /// The skalarprodukt av two curdim - long vectors.
        /// </summary>
        /// <param name="V1"></param>
        /// <param name="V2"></param>
        /// <param name="curdim"></param>
        /// <returns>skalar product</returns>
        public static double Scalar(double[] V1, double[] V2, int curdim)
        {
            // Sums V1[i] * V2[i] for i below curdim. Each task adds its partial sum to Sum under
            // lockobj, so concurrent updates are not lost.
            double Sum = 0;
            object lockobj = new object();
            Parallel.For(0, maxpar + 1, mi =>
            {
                double sum = 0;
                int hi = (mi + 1) * curdim;
                hi = hi < curdim ? hi : curdim;
                for (int i = mi * curdim; i < hi; i++)
                {

                    sum += V1[i] * V2[i];
                }
                lock (lockobj)
                {
                    Sum += sum;
                }
            });
            return Sum;
        }
        /// <summary>
        /// Returns the Euclidean length of V1 - V2 over the first curdim entries, that is the
        /// square root of the summed squares. It uses the same locked partial sums as Scalar.
        /// </summary>
        public static double DiffNormSquare(double[] V1, double[] V2, int curdim)
        {
            double Sum = 0;
            object lockobj = new object();
            Parallel.For(0, maxpar + 1, mi =>
            {
                double sum = 0;
                int hi = (mi + 1) * curdim;
                hi = hi < curdim ? hi : curdim;
                for (int i = mi * curdim; i < hi; i++)
                {

                    sum += (V1[i] - V2[i]) * (V1[i] - V2[i]);
                }
                lock (lockobj)
                {
                    Sum += sum;
                }
            });
            return Math.Sqrt(Sum);
        }
        public static double DiffNormMax(double[] V1, double[] V2, int curdim)
        {
            // Largest absolute entry difference, computed sequentially; 0 when curdim is 0.
            double dnm = 0;
            for (int i = 0; i < curdim; i++)
            {
                double temp = Math.Abs(V1[i] - V2[i]);
                if (dnm < temp) dnm = temp;
            }
            return dnm;
        }
        /// <summary>
        /// Computes Res= V1 + s * V2 for curdim - vectors.
        /// </summary>
        /// <param name="V1"></param>
        /// <param name="s"></param>
        /// <param name="V2"></param>
        /// <param name="Res"></param>
        /// <param name="curdim"></param>
        public static void AddSMul(double[] V1, double s, double[] V2, double[] Res, int curdim)
        {
            Parallel.For(0, curdim, i => Res[i] = V1[i] + s * V2[i]);
        }
        /// <summary>
        /// Computes V1 = f * V2; for curdim - vectors.
        /// </summary>
        /// <param name="V1"></param>
        /// <param name="f"></param>
        /// <param name="curdim"></param>
        public static void Scale(double[] V1, double f, int curdim)
        {
            Parallel.For(0, curdim, i => V1[i] *= f);

        }
        /// <summary>
        /// Dest = Sour for curdim - vectors.
        /// </summary>
        /// <param name="Dest"></param>
        /// <param name="Sour"></param>
        /// <param name="curdim"></param>
        public static void CopyV(double[] Dest, double[] Sour, int curdim)
        {
            Parallel.For(0, curdim, i => Dest[i] = Sour[i]);
        }
        public static void SetV(double[] Dest, double Sour, int curdim)
        {
            Parallel.For(0, curdim, i => Dest[i] = Sour);
        }
        /// <summary>
        /// Solves MM * X = RS , where X is in start also used as start vector, usign the Conjugated Gradient Method.
        /// </summary>
        /// <param name="MM"></param>
        /// <param name="RS"></param>
        /// <param name="X"></param>
        /// <param name="epsilon2"></param>
        /// <param name="curdim"></param>
        /// <returns>Number of iterations</returns>
        public static long CGM(SparseMatrix MM, double[] RS, double[] X, double epsilon2, int curdim)
        {
            // P is the search direction, Q = MM * P, and R is the residual RS - MM * X. The loop
            // stops once R·R is at most epsilon2 squared, so epsilon2 bounds the residual length,
            // and there is no iteration cap. A start vector already within tolerance returns 0
            // with X unchanged. As a conjugate gradient method it assumes MM is symmetric positive
            // definite.
            double[] P = new double[MM.Dim];
            double[] Q = new double[MM.Dim];
            double[] R = new double[MM.Dim];
            int iterations = 0;
            double delta_old = 0;

            MM.MulWithCol(X, P, curdim);
            SubCol(RS, P, R, curdim);
            double delta = Scalar(R, R, curdim);
            while (delta > epsilon2 * epsilon2)
            {
                iterations++;
                if (iterations == 1)
                {
                    CopyV(P, R, curdim);
                }
                else
                {
                    // alpha is the ratio of the new to the old squared residual, giving P = R +
                    // alpha * P as the next direction conjugate to the earlier ones.
                    double alpha = delta / delta_old;
                    AddSMul(R, alpha, P, P, curdim);
                }
                MM.MulWithCol(P, Q, curdim);
                // beta is the step length delta / (P·Q). X moves along P, and R is updated by
                // -beta * Q instead of recomputing RS - MM * X.
                double beta = delta / Scalar(P, Q, curdim);
                AddSMul(X, beta, P, X, curdim);
                AddSMul(R, -beta, Q, R, curdim);
                delta_old = delta;
                delta = Scalar(R, R, curdim);
            }

            return iterations;
        }
        /// <summary>
        /// Eliminates without pivoting and overwrites A and b. A zero pivot A[rowel, rowel] yields
        /// infinity or NaN rather than an exception.
        /// </summary>
        public static double[] GaussElim(double[,] A, double[] b, int dim)
        {
            double[] X = new double[dim];

            #region Parallel gauss eliminaiton 
            void SolveForRow(int rowel)
            {
                int colel = rowel;
                // Within one step the rows below rowel are independent, so they are reduced in
                // parallel. The outer loop must stay sequential, because each step uses the rows
                // left by the previous one.
                Parallel.For(rowel + 1, dim, rowsub =>
                {
                    double factor = A[rowsub, colel] / (A[rowel, colel]);

                    for (int coladd = colel; coladd < dim; coladd++)
                        A[rowsub, coladd] -= A[rowel, coladd] * factor;
                    b[rowsub] -= b[rowel] * factor;
                });
            }
            for (int rowel = 0; rowel < dim - 1; rowel++)
            {
                SolveForRow(rowel);
            }
            #endregion
            #region Non-parallel last stage
            // Back substitution from the last row up, using the upper triangle left by the
            // elimination.
            for (int i = dim - 1; i >= 0; i--)
            {
                int currow = i;
                for (int k = dim - 1; k > currow; k--)
                    b[currow] -= A[currow, k] * X[k];
                X[currow] = b[currow] / (A[currow, currow]);
            }
            #endregion
            return X;
        }
        /// <summary>
        /// a is the main diagonal, b the band below it (b[i - 1] multiplies x[i - 1] in row i), c
        /// the band above it (c[i] multiplies x[i + 1]) and f the right side. The solution is
        /// written into x, which is also returned. Example: size 2, a = {2, 2}, b = {1}, c = {1}, f
        /// = {3, 3} gives alfa = {2, 1.5}, g = {3, 1.5} and x = {1, 1}.
        /// </summary>
        public static double[] SolveAsymTriDiag(
            double[] a, double[] b, double[] c, double[] f,
            double[] x, int size)
        {
            int _nTDsize = size;
            double[] alfa = new double[_nTDsize];
            double[] beta = new double[_nTDsize - 1];
            double[] g = new double[_nTDsize];
            //Forward Substitution
            alfa[0] = a[0];
            for (int i = 1; i < _nTDsize; i++)
            {
                beta[i - 1] = b[i - 1] / alfa[i - 1];
                alfa[i] = a[i] - beta[i - 1] * c[i - 1];
            }
            g[0] = f[0];
            for (int i = 1; i < _nTDsize; i++)
            {
                g[i] = f[i] - beta[i - 1] * g[i - 1];
            }
            //backward substitution
            x[_nTDsize - 1] = g[_nTDsize - 1] / alfa[_nTDsize - 1];
            for (int i = _nTDsize - 2; i >= 0; i--)
            {
                x[i] = (g[i] - c[i] * x[i + 1]) / alfa[i];
            }
            return x;
        }
    }
}

/*
 * Checks the nonlinear optimiser's grid-start search and the pivoting Gaussian solver on problems
 * with known answers. ExpFit and Quad implement the problem interface that NLOptAutoSearch drives.
 * SetX stores a trial point, Error and GradError are read at that point, and GetClone returns a
 * copy that shares the measured data. Each test passes bounds, start counts per parameter and
 * tolerances through NLOptAutoSearchParams. It then checks the sorted answers, the progress
 * callback, locked parameters, an early stop and a cancelled run. The last test builds a
 * right-hand side from a known solution and expects GaussPartPiv to give that solution back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using TELVINO.ConTeSt.MiscNum;
using TELVINO.ConTeSt.MiscNum.Opt;
using Xunit;

namespace TELVINO.ConTeSt.Tests
{
    public class MiscNumTests
    {
        // Least-squares fit of y = a * exp(-b * t) to points made from known a and b.
        class ExpFit : INLOptProbCloneable
        {
            /// <summary>
            /// T holds the seven sample times and Y the exact model values at them. Both are filled
            /// only in the constructor, and clones share the same arrays.
            /// </summary>
            readonly double[] T, Y;
            /// <summary>
            /// The current trial point. Only SetX writes it, and Error and GradError read it, so
            /// SetX must run before either of them.
            /// </summary>
            double A, B;
            public int Clones;
            public ExpFit(double a, double b)
            {
                T = new double[] { 0, 0.5, 1, 2, 3, 5, 8 };
                Y = Array.ConvertAll(T, t => a * Math.Exp(-b * t));
            }
            /// <summary>
            /// The copy shares T and Y but leaves A and B at zero, so a clone must get SetX before
            /// it is evaluated.
            /// </summary>
            ExpFit(ExpFit f) { T = f.T; Y = f.Y; }
            public int Dim => 2;
            public void SetX(double[] x) { A = x[0]; B = x[1]; }
            public double Error
            {
                // Sum of squared residuals over the seven points. At a = 3 and b = 0.4 every
                // residual is exactly zero.
                get { double e = 0; for (int i = 0; i < T.Length; i++) e += Math.Pow(Y[i] - A * Math.Exp(-B * T[i]), 2); return e; }
            }
            /// <summary>
            /// The point count, 7. The locked-parameter test expects the reported error to be
            /// sqrt(Error / 7), the RMS residual.
            /// </summary>
            public double ErrorSizefactor => T.Length;
            public double[] GradError
            {
                get
                {
                    double[] g = new double[2];
                    for (int i = 0; i < T.Length; i++)
                    {
                        // With r = y - a*e^(-bt), dr/da = -e^(-bt) and dr/db = a*t*e^(-bt). The
                        // two lines below therefore add 2r times these terms to the gradient of
                        // r².
                        double ex = Math.Exp(-B * T[i]), r = Y[i] - A * ex;
                        g[0] -= 2 * r * ex;
                        g[1] += 2 * r * A * T[i] * ex;
                    }
                    return g;
                }
            }
            public INLOptProbCloneable GetClone(int cnr = 0) { Clones++; return new ExpFit(this); }
        }

        /// <summary>
        /// Bounds are a in [0.1, 10] and b in [0.01, 2], with 3 start values each, so 9 starts in
        /// all.
        /// </summary>
        static NLOptAutoSearchParams Params() =>
            new NLOptAutoSearchParams(new[] { 0.1, 0.01 }, new[] { 10.0, 2.0 }, new[] { 3, 3 }, 1e-4);

        [Fact]
        public void AutoSearchRecoversKnownParametersAndReportsProgress()
        {
            var prob = new ExpFit(3.0, 0.4);
            int last = -1, max = -1;
            // The callback keeps the last progress count and the maximum it was given; the error
            // argument is not used.
            var s = new NLOptAutoSearch(prob, Params(), new[] { 1e-3, 1e-3 }, new NLOptCtrlParams(1e-4),
                (cur, m, err) => { last = cur; max = m; });
            Assert.True(s.Count >= 1);
            Assert.Equal(3.0, s[0].X[0], 2);
            Assert.Equal(0.4, s[0].X[1], 2);
            Assert.True(s[0].Error < 1e-3);
            // Answers are sorted by error; the grid of 3x3 starts is reported against SMaxIter.
            for (int i = 1; i < s.Count; i++) Assert.True(s[i].Error >= s[i - 1].Error);
            Assert.Equal(9, max);
            Assert.Equal(9, last);
        }

        [Fact]
        public void LockedParametersStayAtTheirValues()
        {
            var prob = new ExpFit(3.0, 0.4);
            // Only b is locked, at 0.4. The 0.0 given for a sits in an unlocked slot, and the test
            // expects a to be fitted to 3.0.
            var p = new NLOptAutoSearchParams(new[] { 0.1, 0.01 }, new[] { 10.0, 2.0 }, new[] { 3, 3 },
                new[] { false, true }, new[] { 0.0, 0.4 }, 1e-4);
            var s = new NLOptAutoSearch(prob, p, new[] { 1e-3, 1e-3 }, new NLOptCtrlParams(1e-4), null);
            Assert.Equal(0.4, s[0].X[1], 10);
            Assert.Equal(3.0, s[0].X[0], 2);

            // All locked: no optimisation, one answer with the error at the locked point.
            var all = new NLOptAutoSearchParams(new[] { 0.1, 0.01 }, new[] { 10.0, 2.0 }, new[] { 3, 3 },
                new[] { true, true }, new[] { 2.0, 0.4 }, 1e-4);
            var one = new NLOptAutoSearch(prob, all, new[] { 1e-3, 1e-3 }, new NLOptCtrlParams(1e-4), null);
            Assert.Equal(1, one.Count);
            Assert.Equal(2.0, one[0].X[0], 10);
            // Evaluates the problem directly at the locked point (2, 0.4) to get the error the
            // search should report.
            prob.SetX(new[] { 2.0, 0.4 });
            Assert.Equal(Math.Sqrt(prob.Error / prob.ErrorSizefactor), one[0].Error, 10);
        }

        // Error (x - 5.2)^2 from the one start 5: the first line search gains less than the
        // tolerance, so no further step runs and its point must be the answer.
        class Quad : INLOptProbCloneable
        {
            double X;
            public int Dim => 1;
            public void SetX(double[] x) { X = x[0]; }
            public double Error => (X - 5.2) * (X - 5.2);
            public double ErrorSizefactor => 1;
            public double[] GradError => new[] { 2 * (X - 5.2) };
            /// <summary>
            /// Returns a fresh Quad with X at zero, so the clone holds no trial point until SetX.
            /// </summary>
            public INLOptProbCloneable GetClone(int cnr = 0) => new Quad();
        }

        [Fact]
        public void FirstLineSearchResultIsKeptWhenTheSearchStopsAfterIt()
        {
            // One start in [0, 10] with a tolerance of 0.3. This puts the optimum at 5.2, close to
            // the start value 5.
            var s = new NLOptAutoSearch(new Quad(), new NLOptAutoSearchParams(new[] { 0.0 }, new[] { 10.0 }, new[] { 1 }, 0.3),
                new[] { 1e-3 }, new NLOptCtrlParams(0.3), null);
            Assert.True(s[0].Error < 0.1);
            Assert.True(Math.Abs(s[0].X[0] - 5.2) < 0.1);
        }

        [Fact]
        public void CancelledSearchIsMarkedCancelled()
        {
            // CancelAsync sets the cancellation request before the search begins, so the search
            // meets it at its first check.
            var worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            worker.CancelAsync();
            var args = new DoWorkEventArgs(null);
            var s = new NLOptAutoSearch(new ExpFit(3.0, 0.4), Params(), new[] { 1e-3, 1e-3 },
                new NLOptCtrlParams(1e-4), worker, args);
            Assert.True(args.Cancel);
            Assert.Equal(0, s.Count);
        }

        [Fact]
        public void GaussPartPivSolvesSystemNeedingPivoting()
        {
            // First pivot is zero, so the rows must be swapped.
            double[,] a = { { 0, 2, 1 }, { 1, 1, 1 }, { 2, 1, 3 } };
            double[] x = { 1, -2, 3 };
            double[] b = new double[3];
            // Multiplies the matrix by x, which gives b = {-1, 2, 9}.
            for (int i = 0; i < 3; i++) for (int j = 0; j < 3; j++) b[i] += a[i, j] * x[j];
            double[] r = TELVINONum.GaussPartPiv(a, b);
            // Each component must match the known solution to 9 decimals.
            for (int i = 0; i < 3; i++) Assert.Equal(x[i], r[i], 9);
        }
    }
}

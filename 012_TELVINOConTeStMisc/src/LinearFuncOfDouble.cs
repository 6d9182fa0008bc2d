/*
 * Models a function of a double as a piecewise linear curve through the inherited point list,
 * which the lookup loop expects sorted by X. The indexer interpolates between points and holds the
 * end values flat outside the range. Integrate and Average build on the indexer, and the filter
 * and slicing methods create new functions by sampling this one through it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.Misc
{
    [CanonicalTarget("5BAA10E5-1176-4819-82B0-AD0493074A93")]
    public class LinearFuncOfDouble : ConstFuncOfDouble<double>
    {
        /// <summary>
        /// Returns 0 when there are no points and the first Y at or left of the first point.
        /// Otherwise it returns the value on the first segment whose X range contains x.
        /// </summary>
        public override double this[double x]
        {
            get
            {
                if (theData.Count == 0) return 0;
                if (x <= theData[0].X) return theData[0].Y;
                for (int i = 0; i < theData.Count - 1; i++)
                {
                    // we should have if theDat[i].X <= x <= theDat[i + 1].X
                    if (theData[i].X <= x && x <= theData[i + 1].X)
                    {
                        // Slope k and intercept m of the line through the segment's two points.
                        // For points (0, 0) and (2, 4), k = 2 and m = 0, so x = 1 gives 2.
                        double k = (theData[i + 1].Y - theData[i].Y) / (theData[i + 1].X - theData[i].X);
                        double m = theData[i].Y - k * theData[i].X;
                        return k * x + m;
                    }
                }
                // Reached when no segment contains x, which for sorted points means x lies past
                // the last one.
                return theData[theData.Count - 1].Y;
            }
        }
        /// <summary>
        /// Integrates exactly with the trapezoid rule, because the curve is straight between the
        /// interval ends and the stored points strictly inside them. An empty or reversed interval
        /// (t0 &gt;= t1) gives 0. Example: points (0, 0) and (2, 4) over [0, 2] give (0 + 4) * 2 /
        /// 2 = 4.
        /// </summary>
        public double Integrate(double t0, double t1)
        {
            if (t0 >= t1) return 0;
            SortedDictionary<double, double> NSD = new SortedDictionary<double, double>();
            NSD[t0] = this[t0];
            foreach (FuncPointOfDouble<double> FPOD in theData)
            {
                if (t0 < FPOD.X && FPOD.X < t1)
                    NSD[FPOD.X] = FPOD.Y;
            }
            NSD[t1] = this[t1];
            double res = 0;
            for (int i = 0; i < NSD.Count - 1; i++)
            {
                res += (NSD.ElementAt(i).Value + NSD.ElementAt(i + 1).Value) * (NSD.ElementAt(i + 1).Key - NSD.ElementAt(i).Key) / 2;

            }
            return res;
        }
        /// <summary>
        /// Mean value over [t0, t1]. A zero-length interval returns the point value instead of
        /// dividing by zero, and a reversed interval gives 0 because Integrate does.
        /// </summary>
        public double Average(double t0, double t1)
        {
            if (t0 == t1) return this[t0];
            return Integrate(t0, t1) / (t1 - t0);
        }
        protected LinearFuncOfDouble(CanonicalTargetAttribute ct)
            : base(ct) { }
        public LinearFuncOfDouble(bool canchange = true)
            : base(canchange) { }
        public LinearFuncOfDouble(IChangable parent) : base(parent) { }

        public LinearFuncOfDouble(ConstFuncOfDouble<double> s, IChangable newparent = null) :
            base(s, newparent)
        { }

        public LinearFuncOfDouble(double[] x, double[] y, bool canchange = true) :
            base(x, y, canchange)
        { }

        public override bool Equals(object obj)
        {
            return (obj is LinearFuncOfDouble && base.Equals(obj));
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        /// <summary>
        /// Builds a smoothed copy. Points before startafter are copied unchanged, and a point at
        /// startafter takes the current value. After that, each filterbase step below the last X
        /// gets the mean over a window of half-width filterbase. Example: points at 0..10 with
        /// filterbase 2 give averaged points at 2, 4, 6 and 8, and the point at 10 reuses the
        /// average from 8.
        /// </summary>
        public LinearFuncOfDouble GetFiltered(double filterbase, double startafter = 0)
        {
            LinearFuncOfDouble filtout = new LinearFuncOfDouble(true);
            if (Data.Count <= 0) return filtout;
            for (int i = 0; i < Data.Count && Data[i].X < startafter; i++)
            {
                filtout.Append(Data[i].X, Data[i].Y);
            }
            filtout.Append(startafter, this[startafter]);
            double lastval = -1e30;
            // filterbase must be positive; otherwise t never grows and the loop does not end while
            // it is below the last X.
            for (double t = startafter + filterbase; t < Data[Data.Count - 1].X; t += filterbase)
            {
                lastval = Average(t - filterbase, t + filterbase);
                filtout.Append(t, lastval);
            }
            filtout.Sort();
            // The -1e30 start value marks that no window was averaged because the range was
            // shorter than one step. In that case the last stored point is kept as it is.
            if (lastval > -1e30)
                filtout.AddChange(Data[Data.Count - 1].X, lastval);
            else
                filtout.AddChange(Data[Data.Count - 1].X, Data[Data.Count - 1].Y);
            filtout.Sort();
            return filtout;
        }
        /// <summary>
        /// Provides new linear function based on this for t <= x
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public LinearFuncOfDouble GetFuncBefore(double x)
        {
            // Gives null when no point lies before x and a whole copy when x is at or past the
            // last point. Otherwise it keeps the points left of x and adds one at x with the
            // interpolated value.
            if (Data.Count == 0) return null;
            if (Data[0].X >= x) return null;
            if (Data.Last().X <= x) return new LinearFuncOfDouble(this);
            LinearFuncOfDouble newfunc = new LinearFuncOfDouble(true);
            foreach (var fpod in Data)
            {
                if (fpod.X < x) newfunc.AddChange(fpod.X, fpod.Y);
            }
            newfunc.AddChange(x, this[x]);
            return newfunc;
        }
        /// <summary>
        /// Provides new linear function based on this t => x
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public LinearFuncOfDouble GetFuncAfter(double x)
        {
            // Mirror of GetFuncBefore: a copy when x is at or before the first point, null when
            // nothing lies after x. Otherwise it adds an interpolated start at x followed by the
            // points right of x.
            if (Data.Count == 0) return null;
            if (Data[0].X >= x) return new LinearFuncOfDouble(this);
            if (Data.Last().X <= x) return null;
            LinearFuncOfDouble newfunc = new LinearFuncOfDouble(true);
            newfunc.AddChange(x, this[x]);
            foreach (var fpod in Data)
            {
                if (fpod.X > x) newfunc.AddChange(fpod.X, fpod.Y);
            }
            return newfunc;

        }
        /// <summary>
        /// Provides new linear function based on this x1 =< t <= x2
        /// </summary>
        /// <param name="x1"></param>
        /// <param name="x2"></param>
        /// <returns></returns>
        public LinearFuncOfDouble GetFuncBetween(double x1, double x2)
        {
            // Null, like GetFuncAfter, when nothing lies after x1.
            return this.GetFuncAfter(x1)?.GetFuncBefore(x2);
        }
    }
}

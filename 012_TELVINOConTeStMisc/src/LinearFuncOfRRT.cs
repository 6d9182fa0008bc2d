/*
 * Builds the same piecewise linear curve as LinearFuncOfDouble, but its points are keyed by
 * RRTimeGO and compared and interpolated through their RelTotalHours value. The two converters
 * copy the points into a LinearFuncOfDouble keyed by relative hours or relative days, so that
 * class's integration and filtering can be used.
 */
using System;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.Misc
{
    [CanonicalTarget("3F4EF078-4DC3-48E2-BDAF-BFA088FFA1CA")]
    public class LinearFuncOfRRT : ConstFuncOfRRT<double>
    {
        public override double this[RRTimeGO x]
        {
            get
            {
                // With no points the result is 0; before the first point and after the last, the
                // end values are held.
                if (theData.Count == 0) return 0;
                if (x.RelTotalHours <= theData[0].X.RelTotalHours) return theData[0].Y;
                for (int i = 0; i < theData.Count - 1; i++)
                {
                    // we should have if theDat[i].X <= x <= theDat[i + 1].X
                    if (theData[i].X.RelTotalHours <= x.RelTotalHours &&
                        x.RelTotalHours <= theData[i + 1].X.RelTotalHours)
                    {
                        // Each end point's Y is weighted by the fraction of the segment on the
                        // other side of x. Points at 0 h with 10 and at 10 h with 20 give 15 at 5
                        // h.
                        return theData[i + 1].Y * (x.RelTotalHours - theData[i].X.RelTotalHours)
                            / (theData[i + 1].X.RelTotalHours - theData[i].X.RelTotalHours) +
                            theData[i].Y * (theData[i + 1].X.RelTotalHours - x.RelTotalHours)
                            / (theData[i + 1].X.RelTotalHours - theData[i].X.RelTotalHours);
                    }
                }
                return theData[theData.Count - 1].Y;
            }
        }

        protected LinearFuncOfRRT(CanonicalTargetAttribute ct)
            : base(ct) { }
        public LinearFuncOfRRT(bool canchange = true)
            : base(canchange) { }
        public LinearFuncOfRRT(IChangable parent) : base(parent) { }

        public LinearFuncOfRRT(ConstFuncOfRRT<double> s, IChangable newparent = null) :
            base(s, newparent)
        { }

        /// <summary>
        /// Points keep their order and Y values; only X becomes RelTotalHours.
        /// </summary>
        public LinearFuncOfDouble GetLinRelativeTimeBasedInHours()
        {
            LinearFuncOfDouble lfod = new LinearFuncOfDouble(true);
            foreach (var FPOR in this.theData)
            {
                lfod.AddChange(FPOR.X.RelTotalHours, FPOR.Y);
            }
            return lfod;
        }
        public LinearFuncOfDouble GetLinRelativeTimeBasedInDays()
        {
            LinearFuncOfDouble lfod = new LinearFuncOfDouble(true);
            foreach (var FPOR in this.theData)
            {
                lfod.AddChange(FPOR.X.RelTotalDays, FPOR.Y);
            }
            return lfod;
        }
        public override bool Equals(object obj)
        {
            // Equal only when the other object is also a LinearFuncOfRRT and the base comparison
            // holds.
            return (obj is LinearFuncOfRRT && base.Equals(obj));
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}

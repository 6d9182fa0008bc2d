/*
 * Keeps a resizable list of per-curve flags, with copying, in-place assignment and element-wise
 * equality. Every size change goes through AdjustSize, which pads with true or trims from the end
 * and ignores a requested size of zero or less. As a result, neither setting Count nor SetTo can
 * empty the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.Misc;

namespace TELVINO.ConTeSt.PlotBaseBO
{
    [CanonicalTargetAttribute("90403938-7EEC-4425-A3EB-CC0361C49114", Scope.Absolute)]
    public class PBCurvesViewDef
    {
        private List<bool> theValues;

        public int Count
        {
            get { return this.theValues.Count; }
            // Setting Count resizes the list instead of storing a value: going from 2 to 4 appends
            // two true flags, and 0 or less leaves the size unchanged.
            set { this.AdjustSize(value); }
        }

        public bool this[int i]
        {
            get { return this.theValues[i]; }
            set { this.theValues[i] = value; }
        }

        protected PBCurvesViewDef(CanonicalTargetAttribute ct)
        {
        }

        /// <summary>
        /// The list starts with count visible flags; a count of zero or less leaves it empty.
        /// </summary>
        public PBCurvesViewDef(int count = 1)
        {
            this.theValues = new List<bool>();
            this.AdjustSize(count);
        }

        public PBCurvesViewDef(PBCurvesViewDef cv)
        {
            this.theValues = new List<bool>();
            this.AdjustSize(cv.Count);

            // After AdjustSize the list has cv.Count entries whenever cv.Count is positive, so
            // these indexes are in range.
            for (int i = 0; i < cv.Count; i++)
            {
                this.theValues[i] = cv[i];
            }
        }

        public void SetTo(PBCurvesViewDef cv)
        {
            // An empty cv leaves this list as it was, because AdjustSize ignores zero.
            this.AdjustSize(cv.Count);

            for (int i = 0; i < cv.Count; i++)
            {
                this.theValues[i] = cv[i];
            }
        }

        void AdjustSize(int to)
        {
            if (to <= 0)
                return;

            // New entries default to true.
            while (this.theValues.Count < to)
            {
                this.theValues.Add(true);
            }

            // Trimming starts at the end, so the earlier flags keep their positions and values.
            while (this.theValues.Count > to)
            {
                this.theValues.RemoveAt(this.theValues.Count - 1);
            }
        }

        public override bool Equals(object obj)
        {
            if (obj is PBCurvesViewDef)
            {
                PBCurvesViewDef cmp = (PBCurvesViewDef)obj;

                // Equality needs the same length and a matching flag at every index.
                if (this.Count != cmp.Count)
                    return false;

                for (int i = 0; i < this.Count; i++)
                {
                    if (this[i] != cmp[i])
                        return false;
                }

                return true;
            }
            else
            {
                return false;
            }
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}

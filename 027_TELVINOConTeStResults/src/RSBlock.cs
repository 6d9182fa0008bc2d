/*
 * Wraps one mesh block together with the result elements built from its mesh elements, and caches
 * extremes and weighted averages of result fields for the block. The constructor creates one
 * RSElement per element of the block. Each of the three CalcCachedResults methods walks that list
 * over the field arrays passed in and fills only its own group of properties. The temperature and
 * PLS passes run only for young-concrete blocks, and the moisture pass only for moist blocks. When
 * a pass is skipped, the earlier values of its properties are kept.
 */
using System.Collections.Generic;
using System.Linq;

using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Mesh;

namespace TELVINO.ConTeSt.Results
{
    [CanonicalTarget("808DB7CC-4060-4EF7-A255-A1D905AB660B", Scope.Product)]
    public class RSBlock
    {
        private MHMBlock mBlock;

        private List<RSElement> listElements;

        public MHMBlock MBlock
        {
            get
            {
                return mBlock;
            }
        }

        public List<RSElement> ListElements
        {
            get
            {
                return listElements;
            }
        }

        [CanonicalExclude]
        public double MinMaturity { get; private set; }
        [CanonicalExclude]
        public double AveMaturity { get; private set; }
        [CanonicalExclude]
        public double MinStrength { get; private set; }
        [CanonicalExclude]
        public double AveStrength { get; private set; }

        [CanonicalExclude]
        public double MaxRH { get; private set; }
        [CanonicalExclude]
        public double AveRH { get; private set; }

        [CanonicalExclude]
        public double MaxStressRatio { get; private set; }
        [CanonicalExclude]
        public double AveStressRatio { get; private set; }

        [CanonicalExclude]
        public double MaxStrainRatio { get; private set; }
        [CanonicalExclude]
        public double AveStrainRatio { get; private set; }

        /// <summary>
        /// Leaves the block and the element list null, unlike the public constructor.
        /// </summary>
        protected RSBlock(CanonicalTargetAttribute ct) { }
        /// <summary>
        /// A null block leaves the element list empty. Otherwise the list holds one RSElement per
        /// mesh element, in the block's own order.
        /// </summary>
        public RSBlock(MHMBlock mb)
        {
            mBlock = mb;
            listElements = new List<RSElement>();
            if (mBlock != null)
            {
                mb.ListElements.ForEach(x => listElements.Add(new RSElement(x)));
            }
        }

        /// <summary>
        /// Fills the maturity and strength minimums and averages from te and fcc. NaN results are
        /// skipped. If the list is empty or every element gives NaN, MinMaturity stays at 1e30 and
        /// AveMaturity at 0, and the same holds for strength.
        /// </summary>
        public void CalcCachedResultsTemp(float[,] te, float[,] fcc)
        {
            if (!MBlock.IsYoungConcrete)
                return;

            MinMaturity = 1e30;
            AveMaturity = 0.0;

            MinStrength = 1e30;
            AveStrength = 0.0;

            double tr1 = 0;
            double tr2 = 0;

            double fr1 = 0;
            double fr2 = 0;

            foreach (var e in listElements)
            {
                double v = e.Min(te);
                if (!double.IsNaN(v) && v < MinMaturity)
                    MinMaturity = v;

                v = e.Min(fcc);
                if (!double.IsNaN(v) && v < MinStrength)
                    MinStrength = v;

                double v1 = 0;
                double v2 = 0;

                // Ave returns a pair that is summed across elements, and the average is the ratio
                // of the two sums. Example: elements giving (10, 2) and (30, 4) produce 40 / 6 ≈
                // 6.67, not the plain mean of 5 and 7.5.
                e.Ave(te, out v1, out v2);

                if (!double.IsNaN(v1))
                {
                    tr1 = tr1 + v1; tr2 = tr2 + v2;
                }

                e.Ave(fcc, out v1, out v2);

                if (!double.IsNaN(v1))
                {
                    fr1 = fr1 + v1; fr2 = fr2 + v2;
                }

                // The ratio is recomputed after each element, so after the loop it covers all
                // elements. A zero weight total leaves the average at 0.
                if (tr2 > 0)
                    AveMaturity = tr1 / tr2;
                if (fr2 > 0)
                    AveStrength = fr1 / fr2;
            }
        }


        /// <summary>
        /// Uses the same scheme for relative humidity, but tracks the maximum. The maximum starts
        /// at -1e30 and stays there if no element gives a number.
        /// </summary>
        public void CalcCachedResultsMoist(float[,] rh)
        {
            if (!MBlock.IsMoist)
                return;

            MaxRH = -1e30;
            AveRH = 0.0;

            double tr1 = 0;
            double tr2 = 0;

            foreach (var e in listElements)
            {
                double v = e.Max(rh);
                if (!double.IsNaN(v) && v > MaxRH)
                    MaxRH = v;

                double v1 = 0;
                double v2 = 0;

                e.Ave(rh, out v1, out v2);

                if (!double.IsNaN(v1))
                {
                    tr1 = tr1 + v1; tr2 = tr2 + v2;
                }

                if (tr2 > 0)
                    AveRH = tr1 / tr2;
            }
        }

        /// <summary>
        /// Computes the maximum and weighted average of the stress and strain ratios, gated on
        /// young concrete like the temperature pass. Each ratio keeps its own sums, so a NaN
        /// average in one does not affect the other.
        /// </summary>
        public void CalcCachedResultsPLS(float[,] stressrat, float[,] strainrat)
        {
            if (!MBlock.IsYoungConcrete)
                return;

            MaxStressRatio = -1e30;
            AveStressRatio = 0.0;

            MaxStrainRatio = -1e30;
            AveStrainRatio = 0.0;

            double ts1 = 0;
            double ts2 = 0;

            double te1 = 0;
            double te2 = 0;

            foreach (var e in listElements)
            {
                double v = e.Max(stressrat);
                if (!double.IsNaN(v) && v > MaxStressRatio)
                    MaxStressRatio = v;

                v = e.Max(strainrat);
                if (!double.IsNaN(v) && v > MaxStrainRatio)
                    MaxStrainRatio = v;

                double v1 = 0;
                double v2 = 0;

                e.Ave(stressrat, out v1, out v2);

                if (!double.IsNaN(v1))
                {
                    ts1 = ts1 + v1; ts2 = ts2 + v2;
                }

                e.Ave(strainrat, out v1, out v2);

                if (!double.IsNaN(v1))
                {
                    te1 = te1 + v1; te2 = te2 + v2;
                }

                if (ts2 > 0)
                    AveStressRatio = ts1 / ts2;
                if (te2 > 0)
                    AveStrainRatio = te1 / te2;
            }
        }

    }
}

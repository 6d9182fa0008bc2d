/*
 * Holds the computation side of one cast block: it pairs a mesh block with its casting
 * description, picks a material from the block's handling and wraps each mesh element in a
 * PCElement. Calls run in order: the constructor, then SetUp, then Connect, then AverageResults.
 * SetUp builds the element list and, for young concrete, registers requirement controllers with
 * the shared Comp. Connect lets each element claim slots and sizes the result arrays, and
 * AverageResults refills those arrays from the elements and turns sums into means. The requirement
 * controllers later read IsAwake to decide whether a limit breach counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.Mesh;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.GeneralComputation;

namespace TELVINO.ConTeSt.PLSComputation
{
    public class PCBlock
    {
        public PCPLSComp Comp { get; private set; }
        public MHMBlock MBlock { get; private set; }
        public CDBlock CBlock { get; private set; }

        public List<PCElement> ListElements { get; private set; }

        internal PCMtrlAbs Mtrl { get; private set; }
        internal PCMtrlAbsYC YCMtrl { get; private set; }

        internal PCInnerLoad InnerLoad { get; private set; }

        /// <summary>
        /// True only when a young-concrete material was produced; a young-concrete block whose
        /// material the generator does not recognise leaves YCMtrl null and reads false here.
        /// </summary>
        internal bool IsYoungConcrete { get { return YCMtrl != null; } }
        /// <summary>
        /// True when at least one element is in a state other than Sleeping; an empty element list
        /// gives false.
        /// </summary>
        internal bool IsAwake { get { return ListElements.Any(x => x.State != PCElement.ElementStateType.Sleeping); } }

        /// <summary>
        /// Stays null unless SetUp finds a used crack-safety requirement on a young-concrete block.
        /// </summary>
        public Nullable<double> CrackSafetyMaxStressRatio = null;

        /// <summary>
        /// Each Res array holds a per-slot sum, then a mean, and its Count partner holds how many
        /// contributions reached that slot; Connect sizes both.
        /// </summary>
        internal double[] ResSigma { get; private set; }
        internal int[] ResSigmaCount { get; private set; }

        internal double[] ResSigmaRat { get; private set; }
        internal int[] ResSigmaRatCount { get; private set; }

        internal double[] ResEps { get; private set; }
        internal int[] ResEpsCount { get; private set; }

        internal double[] ResEpsRat { get; private set; }
        internal int[] ResEpsRatCount { get; private set; }

        internal double[] ResEEffective { get; private set; }
        internal int[] ResEEfectiveCount { get; private set; }

        internal double[] ResFct { get; private set; }
        internal int[] ResFctCount { get; private set; }
        /// <summary>
        /// Slot count shared by all result arrays; it is zero until Connect runs.
        /// </summary>
        private int ResVectorSize;

        /// <summary>
        /// Taken from the filling start's RelTotalHours for young concrete; other blocks start at
        /// zero.
        /// </summary>
        public double StartTime { get { return IsYoungConcrete ? CBlock.Filling.StartTime.RelTotalHours : 0; } }

        public PCBlock(MHMBlock mb, CDBlock cdb, PCPLSComp hc)
        {
            Comp = hc;

            MBlock = mb;
            CBlock = cdb;

            // The cast picks the handling type that matches the block kind; a mismatch throws
            // InvalidCastException. The other material field is set to null, so at most one of the
            // two is non-null.
            if (CBlock.IsYoungConcrete)
            {
                YCMtrl = PCMtrlGenerator.GetPCMtrlYC(((CDBlHYoungConcrete)CBlock.Handling).MaterialDescr.EditObj);
                Mtrl = null;
            }
            else
            {
                Mtrl = PCMtrlGenerator.GetPCMtrl(((CDAbsBlockHandlingNonYC)CBlock.Handling).MaterialDescr.EditObj);
                YCMtrl = null;
            }

            InnerLoad = new PCInnerLoad(cdb.Stress.InnerLoad, mb);
        }
        public void SetUp()
        {
            if (CBlock.IsYoungConcrete)
            {
                // Crack safety is registered apart from ReqList, and its stress ratio is also kept
                // on the block.
                if (CBlock.Reqs.ReqCrackSafety.IsUsed)
                {
                    Comp.ListReqCtrl.Add(new PCReqCrackSafetyCtrl(CBlock.Reqs.ReqCrackSafety, CBlock, Comp));
                    CrackSafetyMaxStressRatio = CBlock.Reqs.ReqCrackSafety.StressRatio;
                }

                // Only used stress-ratio and strain-ratio requirements produce controllers; other
                // requirement types in the list are ignored.
                foreach (var req in CBlock.Reqs.ReqList)
                    if (req.IsUsed)
                    {
                        if (req is CDReqStressRatio)
                            Comp.ListReqCtrl.Add(new PCReqStressRatioCtrl((CDReqStressRatio)req, CBlock, Comp));

                        if (req is CDReqStrainRatio)
                            Comp.ListReqCtrl.Add(new PCReqStrainRatioCtrl((CDReqStrainRatio)req, CBlock, Comp));
                    }
            }

            ListElements = new List<PCElement>();
            // Elements are created in mesh order, and each gets a reference back to this block.
            MBlock.ListElements.ForEach(x => ListElements.Add(new PCElement(this, x)));

            ResVectorSize = 0;
        }
        public void Connect()
        {
            ResVectorSize = 0;
            // Each element advances the shared counter by reference as it takes its slots, so slot
            // numbers follow element order.
            ListElements.ForEach(x => x.Connect(ref ResVectorSize)); // Setting element mapping assuming one extra bound element first in each
            // One slot is added beyond the counter value the last element leaves behind.
            ResVectorSize++;

            ResSigma = new double[ResVectorSize];
            ResSigmaCount = new int[ResVectorSize];

            ResSigmaRat = new double[ResVectorSize];
            ResSigmaRatCount = new int[ResVectorSize];

            ResEps = new double[ResVectorSize];
            ResEpsCount = new int[ResVectorSize];

            ResEpsRat = new double[ResVectorSize];
            ResEpsRatCount = new int[ResVectorSize];

            ResEEffective = new double[ResVectorSize];
            ResEEfectiveCount = new int[ResVectorSize];

            ResFct = new double[ResVectorSize];
            ResFctCount = new int[ResVectorSize];
        }
    
        /// <summary>
        /// Requires both an awake block and an inner load flagged IsLHBased.
        /// </summary>
        public bool IsLHBasedActive()
        {
            return IsAwake && InnerLoad.IsLHBased;
            // Note: this criterion also exludes blocks that are not yet hardening. This must be checked, if some more analysis methods tackle hardening blocks
            // with inner loads.
        }

        public void AverageResults()
        {
            // Sums and counts are cleared first so values from an earlier step do not carry over.
            for (int i = 0; i < ResVectorSize; i++)
            {
                ResSigma[i] = 0;
                ResSigmaCount[i] = 0;
                ResSigmaRat[i] = 0;
                ResSigmaRatCount[i] = 0;
                ResEps[i] = 0;
                ResEpsCount[i] = 0;
                ResEpsRat[i] = 0;
                ResEpsRatCount[i] = 0;
                ResEEffective[i] = 0;
                ResEEfectiveCount[i] = 0;
                ResFct[i] = 0;
                ResFctCount[i] = 0;
            }
          
            // The elements fill the sums and counts, and the loop below turns them into means.
            ListElements.ForEach(x => x.CollectResultsForAveraging());

            for (int i = 0; i < ResVectorSize; i++)
            {
                // Division happens only for counts above one. A count of one already holds its
                // value, and a count of zero leaves the slot at 0 instead of dividing by zero. For
                // example, a sum of 6 with count 3 becomes 2.
                if (ResSigmaCount[i] > 1)
                    ResSigma[i] /= ResSigmaCount[i];
                if (ResSigmaRatCount[i] > 1)
                    ResSigmaRat[i] /= ResSigmaRatCount[i];
                if (ResEpsCount[i] > 1)
                    ResEps[i] /= ResEpsCount[i];
                if (ResEpsRatCount[i] > 1)
                    ResEpsRat[i] /= ResEpsRatCount[i];
                if (ResEEfectiveCount[i] > 1)
                    ResEEffective[i] /= ResEEfectiveCount[i];
                if (ResFctCount[i] > 1)
                    ResFct[i] /= ResFctCount[i];
            }
        }
    }
}

/*
 * Checks a two-event strength requirement on one block boundary. The constructor places each
 * weighted sampling point from the requirement in a result-mesh element. Each check refreshes the
 * point strengths from the results' strength cache and compares their weighted mean against a
 * threshold. The first event fires once the mean reaches StartStrength. The second fires once the
 * mean reaches StopStrength or MaxTime has passed since FFTime1; in the latter case the stop text
 * is switched to the time-based description.
 */
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.GeneralComputation;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.Mesh;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.Results;


namespace TELVINO.ConTeSt.HeatComputation {
    class HCReqBdGlattCtrl : GCAbsReqTwoEvents {

        Dictionary<RSLoCoTri2D, PointData> Points;

        RSBlock RBlock;

        HCBlock HBlock;

        RSResults Results;

        class PointData {

            public double Weight { get; private set; }

            public double Fcc { get; set; }

            public PointData (double w) {
                Weight = w;
                Fcc = 0.0;
            }

            public void CollectFcc (ref double sumwfcc, ref double sumw) {
                sumwfcc += this.Fcc * this.Weight;
                sumw += Weight;
            }

            public void Update (double fcc, double time) {
                // NaN strengths are skipped, so a point keeps its last valid value, starting from
                // 0.
                if (double.IsNaN (fcc)) return;
                this.Fcc = fcc;
            }
        }

        CDReqBdGlatt ReqGlatt;

        CDBlockBound CBB;

        public HCReqBdGlattCtrl (CDReqBdGlatt req, CDBlockBound bb, HCHeatComp hc) : base (
            new RSDoubleBasedStringSpec ($"{bb.TheBoundary.Block.Name.Name}:{bb.TheBoundary.Name.Name}: {req.GetStartDescr ()}", default (RSSourceCompTypeEnum), true),
            new RSDoubleBasedStringSpec ($"{bb.TheBoundary.Block.Name.Name}:{bb.TheBoundary.Name.Name}: {req.GetStopDescrFcc ()}", default (RSSourceCompTypeEnum), true), hc.Results) {
            CBB = bb;
            RBlock = hc.Results.Mesh.BlockMapping[bb.TheBoundary.Block];
            HBlock = hc.BlockMapping[bb.TheBoundary.Block];
            ReqGlatt = req;
            var weightedpoints = req.SamplingDef.GeneratePointWeightList (bb);
            Points = new Dictionary<RSLoCoTri2D, PointData> ();
            foreach (var wp in weightedpoints) {
                RSLoCoTri2D loco = null;
                // First stops at the first element whose GetLoCoTest returns non-null, leaving
                // loco set by the lambda; if no element matches, First throws
                // InvalidOperationException.
                RBlock.ListElements.First (x => (loco = x.GetLoCoTest (wp.Key)) != null);
                // Assigning by indexer replaces any entry with an equal key.
                Points[loco] = new PointData (wp.Value);
            }
            this.Results = hc.Results;
        }

        public override bool IsFulFilled1 (double t) {
            // Points are refreshed even while the block is not Awake, so they hold current values
            // when it wakes.
            foreach (var ppd in Points)
                ppd.Value.Update (ppd.Key.Get (this.Results.Strength.Cache), t);
            if (HBlock.State != HCBlock.BlockStateType.Awake) return false;

            double fSum = 0.0, fSumW = 0.0;
            foreach (var ppd in Points)
                ppd.Value.CollectFcc (ref fSum, ref fSumW);

            // With no points or zero total weight the mean is NaN, and the comparison is false.
            return fSum / fSumW >= ReqGlatt.StartStrength;
        }

        public override bool IsFulFilled2 (double t) {
            foreach (var ppd in Points)
                ppd.Value.Update (ppd.Key.Get (this.Results.Strength.Cache), t);
            if (HBlock.State != HCBlock.BlockStateType.Awake) return false;

            double fSum = 0.0, fSumW = 0.0;
            foreach (var ppd in Points)
                ppd.Value.CollectFcc (ref fSum, ref fSumW);
            if (fSum / fSumW >= ReqGlatt.StopStrength) return true;
            else if (t >= this.FFTime1 + ReqGlatt.MaxTime) {
                this.Spec2 = new RSDoubleBasedStringSpec ($"{CBB.TheBoundary.Block.Name.Name}:{CBB.TheBoundary.Name.Name}: {ReqGlatt.GetStopDescrTime ()}", default (RSSourceCompTypeEnum), true);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Equality is by reference to the same block boundary; the constant hash code keeps this
        /// consistent with Equals.
        /// </summary>
        public override bool Equals (object obj) {
            if (obj is HCReqBdGlattCtrl) {
                var x = (HCReqBdGlattCtrl)obj;
                if ((object)this.CBB != (object)x.CBB) return false;
                return true;
            }
            return false;
        }

        public override int GetHashCode () {
            return 0;
        }

    }

}

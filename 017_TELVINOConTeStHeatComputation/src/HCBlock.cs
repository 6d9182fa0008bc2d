/*
 * Adapts one mesh block and its casting description to the heat computation. SetUp builds an
 * HCElement per mesh element and chooses the material, start temperature and initial state. For
 * young concrete it also registers casting events, requirement controllers and a TMax level with
 * the shared HCHeatComp. For every visible boundary it stores the created boundary condition in
 * HeatComp.BoundaryMapping. After SetUp, the block moves through BlockStateType by UpdateStatePre
 * and UpdateStatePost, and ReconnectBoundariesAtWakeup rewires its boundaries once while the block
 * is waking.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.Mesh;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.GeneralComputation;
using TELVINO.ConTeSt.Results;

namespace TELVINO.ConTeSt.HeatComputation {
    public class HCBlock {

        HCHeatComp HeatComp;

        public MHMBlock MBlock { get; private set; }

        public CDBlock CBlock { get; private set; }

        public List<HCElement> ListElements { get; private set; }

        public HCMovingBoundary HMovingBoundary { get; private set; }

        public HCAbsMtrl Mtrl { get; private set; }

        public HCAbsMtrlYC YCMtrl { get; private set; }

        public HCGeomBasedTemp StartTemp { get; private set; }

        /// <summary>
        /// True only after SetMtrl has received a young-concrete material; SetUp relies on this
        /// when it tests IsSimulatingFilling.
        /// </summary>
        internal bool IsYoungConcrete { get { return YCMtrl != null; } }

        internal bool IsSimulatingFilling {
            get { return IsYoungConcrete && CBlock.Filling.Type != CDFillingYC.FillingType.Instant; }
        }

        /// <summary>
        /// Young concrete starts Sleeping, moves to WakingUp once the filling start is reached, and
        /// moves to Awake when all its elements are awake; other blocks go from AwakeFromStart to
        /// Awake at their first UpdateStatePost.
        /// </summary>
        public BlockStateType State { get; private set; }

        public bool BoundariesReconnected { get; private set; }

        /// <summary>
        /// Null unless the block is young concrete with a used TMax requirement.
        /// </summary>
        public double? TMax { get; private set; }   

        public enum BlockStateType { AwakeFromStart, Sleeping, WakingUp, Awake };

        #region Construction and Setup

        public HCBlock (MHMBlock mb, CDBlock cdb, HCHeatComp hc) {
            this.HeatComp = hc;
            this.MBlock = mb;
            this.CBlock = cdb;
            this.TMax = null;
        }

        /// <summary>
        /// Must run before Connect, which walks the ListElements created here.
        /// </summary>
        public void SetUp () {
            ListElements = new List<HCElement> ();
            MBlock.ListElements.ForEach (x => {
                ListElements.Add (new HCElement (this, x));
            });
            if (CBlock.IsYoungConcrete) {
                CDBlHYoungConcrete yc = (CDBlHYoungConcrete)CBlock.Handling;
                this.StartTemp = new HCGeomBasedTemp (yc.CastingTemp);
                // SetMtrl comes before the IsSimulatingFilling test below, because that property
                // reads YCMtrl through IsYoungConcrete.
                SetMtrl (HCFactoriesMaterials.CreateYC (yc.MaterialDescr.EditObj));
                State = BlockStateType.Sleeping;
                // Non-instant filling gets a moving-boundary condition built from the casting
                // temperature, plus two events at the filling start and stop times; instant
                // filling gets a single event at the start time.
                if (IsSimulatingFilling) {
                    HMovingBoundary = new HCMovingBoundary ();
                    HMovingBoundary.BC = HCFactoryMovingBound.CreateBC (CBlock.MovingBound.Handling, yc.CastingTemp, HeatComp);
                    HeatComp.Results.ListEvents.Add (new RSDoubleBasedString (CBlock.Filling.StartTime.RelTotalHours, $"{CBlock.ToString ()} {MiscNoSer.Xlator.X ("Gjutning startar")}", default (RSSourceCompTypeEnum), true));
                    HeatComp.Results.ListEvents.Add (new RSDoubleBasedString (CBlock.Filling.StopTime, $"{CBlock.ToString ()} {MiscNoSer.Xlator.X ("Gjutning slutar")}", default (RSSourceCompTypeEnum), true));
                }
                else {
                    HeatComp.Results.ListEvents.Add (new RSDoubleBasedString (CBlock.Filling.StartTime.RelTotalHours, $"{CBlock.ToString ()} {MiscNoSer.Xlator.X ("Gjutning")}", default (RSSourceCompTypeEnum), true));
                }
                if (CBlock.Reqs.ReqStrengthClass.IsUsed) {
                    // The strength-class requirement yields two controllers that differ only in
                    // the boolean argument.
                    HeatComp.ListReqCtrl.Add (new HCReqStrengthCtrl (CBlock.Reqs.ReqStrengthClass, CBlock, true, HeatComp));
                    HeatComp.ListReqCtrl.Add (new HCReqStrengthCtrl (CBlock.Reqs.ReqStrengthClass, CBlock, false, HeatComp));
                }
                if (CBlock.Reqs.ReqTMax.IsUsed) {
                    TMax = CBlock.Reqs.ReqTMax.TMax;
                    HeatComp.Results.AddReqLevels (new RSReqLevel ($"{CBlock.Block.Name.Name}: {CBlock.Reqs.ReqTMax.ReqLevelName}", CBlock.Reqs.ReqTMax.TMax, RSResultValueTypeEnum.Temperature));
                }
                // Each used requirement in ReqList is matched by type against the three controller
                // kinds; a requirement of any other type adds nothing.
                foreach (var x in CBlock.Reqs.ReqList) {
                    if (x.IsUsed) {
                        if (x is CDReqMaturity) HeatComp.ListReqCtrl.Add (new HCReqMaturityCtrl ((CDReqMaturity)x, CBlock, HeatComp));
                        if (x is CDReqStrength) HeatComp.ListReqCtrl.Add (new HCReqStrengthCtrl ((CDReqStrength)x, CBlock, HeatComp));
                        if (x is CDReqPercentOfFinStrength) HeatComp.ListReqCtrl.Add (new HCReqStrengthCtrl ((CDReqPercentOfFinStrength)x, CBlock, HeatComp));
                    }
                }
            }
            else {
                this.StartTemp = new HCGeomBasedTemp (CBlock.StartTemp, CBlock.Block);
                var m = (CDAbsBlockHandlingNonYC)CBlock.Handling;
                SetMtrl (HCFactoriesMaterials.CreateNonYC (m.MaterialDescr.EditObj));
                State = BlockStateType.AwakeFromStart;
            }
            foreach (var cdb in CBlock.Boundaries) {
                // Invisible boundaries get neither a condition nor a boundary-class controller.
                if (cdb.Visibility != CDAbsBound.BoundVisibility.Invisible) {
                    if (this.CBlock.UseCompoundBound) {
                        // With a compound boundary, the shared CompoundBound supplies both the
                        // boundary-class requirement and the condition, and a controller is still
                        // added for each visible boundary.
                        if (CBlock.IsYoungConcrete && CBlock.CompoundBound.ReqBdClass.IsUsed) {
                            HeatComp.ListReqCtrl.Add (new HCReqBdClassCtrl (CBlock.CompoundBound.ReqBdClass, cdb, HeatComp));
                        }
                        var hcb = HCFactoryBound.CreateBC (cdb, HeatComp, CBlock.CompoundBound);
                        // A null result leaves any condition already in the mapping for that
                        // boundary unchanged.
                        if (hcb != null) {
                            HeatComp.BoundaryMapping[cdb.TheBoundary.Boundary].BC = hcb;
                        }
                    }
                    else {
                        // Boundary-class requirements are only checked on boundaries that are not
                        // adiabatic.
                        if (this.CBlock.IsYoungConcrete && cdb.BoundType != CDBlockBound.BoundTypeType.ADIABATIC && cdb.ReqBdClass.IsUsed) {
                            HeatComp.ListReqCtrl.Add (new HCReqBdClassCtrl (cdb.ReqBdClass, cdb, HeatComp));
                        }
                        var hcb = HCFactoryBound.CreateBC (cdb, HeatComp, null);
                        if (hcb != null) {
                            HeatComp.BoundaryMapping[cdb.TheBoundary.Boundary].BC = hcb;
                        }
                    }
                }
            }

        }

        #endregion

        /// <summary>
        /// Mtrl always holds the material; YCMtrl holds the same object only when it is an
        /// HCAbsMtrlYC and is reset to null otherwise, which is what IsYoungConcrete reads.
        /// </summary>
        public void SetMtrl (HCAbsMtrl mtrl) {
            if (mtrl is HCAbsMtrlYC) {
                this.Mtrl = mtrl;
                this.YCMtrl = (HCAbsMtrlYC)mtrl;
            }
            else {
                this.Mtrl = mtrl;
                this.YCMtrl = null;
            }
        }

        public void Connect () {
            ListElements.ForEach (x => x.Connect ());
        }

        public BlockStateType UpdateStatePre (TimeHourDouble t0) {
            BlockStateType state = this.State;
            // Example: a filling that starts at 5.0 relative hours wakes the block at the first
            // step whose t0 is 5.0 hours or later; other states pass through unchanged.
            if (this.State == BlockStateType.Sleeping && CBlock.Filling.StartTime.RelTotalHours <= t0.Hours) state = BlockStateType.WakingUp;
            this.State = state;
            return this.State;
        }

        public BlockStateType UpdateStatePost (TimeHourDouble t0, TimeHourDouble t1) {
            BlockStateType state = this.State;
            switch (State) {
                case BlockStateType.AwakeFromStart:
                    state = BlockStateType.Awake;
                    break;
                case BlockStateType.WakingUp:
                    // The block stays WakingUp while any element is not Awake; with no elements
                    // Any is false, so the block becomes Awake at once. Sleeping and Awake are
                    // never changed here.
                    if (!ListElements.Any (x => x.State != HCElement.ElementStateType.Awake)) state = BlockStateType.Awake;
                    break;
            }
            this.State = state;
            return this.State;
        }

        public void ReconnectBoundariesAtWakeup () {
            // Runs at most once per block, and only in the WakingUp state.
            if (this.State != BlockStateType.WakingUp) return;
            if (this.BoundariesReconnected) return;
            BoundariesReconnected = true;
            foreach (var cb in MBlock.ListBoundaries) {
                var hcb = HeatComp.BoundaryMapping[cb.GeoBoundary];
                var ob = hcb.OtherBlock (this);
                // Only boundaries shared with a block that is no longer sleeping are changed: they
                // take the moving-boundary condition, or null when filling is instant and no
                // moving boundary exists.
                if (ob != null && ob.State != HCBlock.BlockStateType.Sleeping) hcb.BC = (this.HMovingBoundary == null ? null : this.HMovingBoundary.BC);
            }
        }
    }
}

/*
 * Links a mesh boundary to the heat and moisture computation. The constructor stores itself in the
 * mesh boundary's Tag, and LeftBlock and RightBlock map each mesh side through BlockMapping,
 * giving null for a missing side. The boundary never moves.
 */
using TELVINO.ConTeSt.Mesh;

namespace TELVINO.ConTeSt.HeatMoistComputation
{
    public class HMCBoundary : HMCAbsBoundary
    {
        public HMCBoundCondME BCME { get; set; }
        public MHMBoundary MBoundary { get; private set; }
        private HMCHeatMoistComp HeatComp;
        public HMCBlock LeftBlock { get { if (MBoundary.LeftBlock != null) return HeatComp.BlockMapping[MBoundary.LeftBlock.GeoBlock]; else return null; } }
        public HMCBlock RightBlock { get { if (MBoundary.RightBlock != null) return HeatComp.BlockMapping[MBoundary.RightBlock.GeoBlock]; else return null; } }

        /// <summary>
        /// Any argument that is not LeftBlock, including null or a block not on this boundary,
        /// returns LeftBlock.
        /// </summary>
        public HMCBlock OtherBlock(HMCBlock b)
        {
            if (LeftBlock == b)
                return RightBlock;
            else
                return LeftBlock;
        }

        public HMCBoundary(MHMBoundary mb, HMCHeatMoistComp hc)
        {
            HeatComp = hc;
            MBoundary = mb;
            mb.Tag = this;
        }

        public override bool IsMoving
        {
            get { return false; }
        }
    }
}

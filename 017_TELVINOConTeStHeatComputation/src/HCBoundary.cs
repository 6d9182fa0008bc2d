/*
 * Wraps a mesh boundary for the heat computation and resolves its two sides to heat-computation
 * blocks through HeatComp.BlockMapping, keyed by each mesh block's GeoBlock. The constructor
 * stores the wrapper in the mesh boundary's Tag, and IsMoving returns false.
 */
using TELVINO.ConTeSt.Mesh;

namespace TELVINO.ConTeSt.HeatComputation
{
    public class HCBoundary : HCAbsBoundary
    {
        private HCHeatComp HeatComp;

        public MHMBoundary MBoundary { get; private set; }

        public HCBlock LeftBlock
        {
            get
            {
                // A missing side yields null without a lookup.
                if (MBoundary.LeftBlock != null) return HeatComp.BlockMapping[MBoundary.LeftBlock.GeoBlock];

                return null;
            }
        }

        public HCBlock RightBlock
        {
            get
            {
                if (MBoundary.RightBlock != null) return HeatComp.BlockMapping[MBoundary.RightBlock.GeoBlock];

                return null;
            }
        }

        /// <summary>
        /// Returns the right block when b is the left one, otherwise the left block, so a block on
        /// neither side also yields the left block.
        /// </summary>
        public HCBlock OtherBlock(HCBlock b)
        {
            if (LeftBlock == b) return RightBlock;

            return LeftBlock;
        }

        public HCBoundary(MHMBoundary mb, HCHeatComp hc)
        {
            HeatComp = hc;
            MBoundary = mb;
            // Links the mesh boundary back to this object.
            mb.Tag = this;
        }

        public override bool IsMoving { get { return false; } }
    }
}

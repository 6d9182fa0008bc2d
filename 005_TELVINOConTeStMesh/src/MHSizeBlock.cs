/*
 * Holds the element size rule for one structure block, plus one child rule per block boundary. The
 * children are kept both in a list and in a dictionary keyed by the geometry boundary. Analyze
 * lets every boundary analyze itself, then derives the block's own size from material type and
 * cross-section when the rule is automatic. GetSize starts from the block rule, narrows it through
 * each boundary rule and caps it by the size passed in. SyncWithGeo rebuilds the boundary rules to
 * match the block's current boundary segments.
 */
namespace TELVINO.ConTeSt.Mesh
{
    using System;
    using TELVINO.ConTeSt.Serialization;
    using TELVINO.ConTeSt.StructureGeometry;
    using System.Collections.Generic;
    using System.Linq;
    using TELVINO.ConTeSt.FloatGeometry2D;
    using TELVINO.ConTeSt.CastingDescription;
    using TELVINO.ConTeSt.Misc;
    using static TELVINO.ConTeSt.MiscNoSer.Xlator;

    [CanonicalTarget("82465618-6ECD-4AF0-A55F-E9B359AF9EB6")]
    public class MHSizeBlock : MHSizeAbs
    {
        private SGBlock theBlock;
        private List<MHSizeBlockBound> theBoundaries;
        /// <summary>
        /// Must hold exactly the objects in theBoundaries. SyncWithGeo rebuilds it from that list.
        /// </summary>
        private Dictionary<SGBlockBound, MHSizeBlockBound> boundMapping;

        public SGBlock Block
        {
            get { return theBlock; }
        }

        public IReadOnlyDictionary<SGBlockBound, MHSizeBlockBound> BoundMapping
        {
            get { return boundMapping; }
        }

        protected MHSizeBlock(CanonicalTargetAttribute ct)
            : base(ct)
        {
        }

        public MHSizeBlock(SGBlock b)
            : base(false)
        {
            theBlock = b;
            theBoundaries = new List<MHSizeBlockBound>();
            boundMapping = new Dictionary<SGBlockBound, MHSizeBlockBound>();
            foreach (SGBlockBound bb in theBlock.BoundSegments)
            {
                MHSizeBlockBound mb = new MHSizeBlockBound(bb);
                theBoundaries.Add(mb);
                // Boundary rules are created in the order of BoundSegments.
                boundMapping[bb] = mb;
            }
        }

        public override void Analyze(CDCastingDescription cd)
        {
            // Boundaries are analyzed before the automatic check, so they refresh even when the
            // block's own rule is manual.
            theBoundaries.ForEach(x => x.Analyze(cd));
            if (!Spec.IsAuto) return;
            double shortfactor = 4.0;
            double size = 0.5;
            // A material type not listed below keeps the starting values 4.0 and 0.5.
            switch (cd.BlockMapping[theBlock].MtrlType)
            {
                case CDBlock.BlockMtrlTypeEnum.Gravel:
                    shortfactor = 10.0;
                    size = 0.2;
                    break;
                case CDBlock.BlockMtrlTypeEnum.Soil: // Can be moist
                    shortfactor = 10.0;
                    size = 0.04;
                    break;
                case CDBlock.BlockMtrlTypeEnum.Inactive: // Unknown soil or other, default
                case CDBlock.BlockMtrlTypeEnum.YoungConcrete:
                    shortfactor = 4.0;
                    size = 0.5;
                    break;
            }
            // The material size is capped by the estimated smallest cross-section divided by the
            // factor. Example: Soil in a 0.3 section gives min(0.04, 0.03) = 0.03. Young concrete
            // in a 1.0 section gives min(0.5, 0.25) = 0.25.
            size = Math.Min(size, theBlock.MinXYCrossSectionEst / shortfactor);
            Spec.IsUsed = true;
            Spec.Size = size;
            Spec.Dist = size * 2.0;
            Spec.ChangeRate = 0.5;
        }

        public override double GetMaxSize(double oldmax = 0.0)
        {
            double size = base.GetMaxSize(oldmax);
            // The running value passes through the block rule and then each boundary in turn, each
            // taking the previous result.
            theBoundaries.ForEach(x => size = x.GetMaxSize(size));
            return size;
        }

        public override void SetMaxSize(double max)
        {
            base.SetMaxSize(max);
            // Every boundary receives the same maximum as the block.
            theBoundaries.ForEach(x => x.SetMaxSize(max));
        }

        public override double GetSize(GAbsPoint p, double s)
        {
            // Each boundary rule receives the running size and returns the smaller of it and its
            // own value, so the result is the tightest of all rules, finally capped by s.
            double retsize = Spec.GetSize(p, theBlock);
            theBoundaries.ForEach(bb => retsize = bb.GetSize(p, retsize));
            return Math.Min(retsize, s);
        }

        public void SyncWithGeo()
        {
            // Existing rules are reused, so their settings survive. Segments without a rule get a
            // fresh one. Removing reused rules from theBoundaries leaves only the rules whose
            // segments are gone, and these are dropped when the list is replaced.
            List<MHSizeBlockBound> listready = new List<MHSizeBlockBound>();
            foreach (SGBlockBound bb in theBlock.BoundSegments)
            {
                if (boundMapping.ContainsKey(bb))
                {
                    MHSizeBlockBound mb = boundMapping[bb];
                    listready.Add(mb);
                    theBoundaries.Remove(mb);
                }
                else
                {
                    MHSizeBlockBound mb = new MHSizeBlockBound(bb);
                    listready.Add(mb);
                }
            }
            theBoundaries = listready;
            // Rebuilding the map from the new list removes keys of deleted segments.
            boundMapping.Clear();
            theBoundaries.ForEach(x => boundMapping[x.Bound] = x);
        }

        public override bool IsManual
        {
            get
            {
                if (base.IsManual) return true;
                // A manual setting on any single boundary makes the whole block count as manual.
                return theBoundaries.Any(x => x.IsManual);
            }
        }

        public override string ObjectName
        {
            get { return string.Format(XI("269799c4-2b7a-4dcf-b612-5f4927c5cb26","Block: ") + theBlock.Name.Name); }
        }

        public override void GetRepDescr(List<MIReportTextRow> listrows, int curtab, bool onlyifmanual)
        {
            base.GetRepDescr(listrows, curtab, onlyifmanual);
            // Boundaries are reported one tab deeper than their block.
            theBoundaries.ForEach(b => b.GetRepDescr(listrows, curtab + 1, onlyifmanual));
        }
    }
}

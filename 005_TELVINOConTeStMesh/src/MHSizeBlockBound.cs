/*
 * Holds the element size rule for one boundary of a block. In automatic mode Analyze turns the
 * rule on only when the boundary is visible, the block is young concrete and the relevant required
 * boundary class is in use. The class is the block's compound bound when one is used; otherwise it
 * is the boundary's own class, and adiabatic boundaries are excluded. The size is then derived
 * from that class's sampling depth. GetSize only tightens the incoming size while the rule is in
 * use.
 */
namespace TELVINO.ConTeSt.Mesh
{
    using System;
    using TELVINO.ConTeSt.Serialization;
    using TELVINO.ConTeSt.StructureGeometry;
    using TELVINO.ConTeSt.CastingDescription;
    using TELVINO.ConTeSt.FloatGeometry2D;
    using static TELVINO.ConTeSt.MiscNoSer.Xlator;

    [CanonicalTarget("E1EE841A-A83B-4E5C-8BCC-B1C4F4B93890")]
    public class MHSizeBlockBound : MHSizeAbs
    {
        private SGBlockBound theBound;

        public SGBlockBound Bound
        {
            get { return theBound; }
        }

        protected MHSizeBlockBound(CanonicalTargetAttribute ct)
            : base(ct)
        {
        }

        public MHSizeBlockBound(SGBlockBound b)
            : base(true)
        {
            theBound = b;
        }

        public override void Analyze(CDCastingDescription cd)
        {
            if (!Spec.IsAuto) return;
            // The rule is switched off before any check, so each early return below leaves it
            // unused.
            Spec.IsUsed = false;
            if (cd.BlockMapping[theBound.Block].BoundMapping[theBound].Visibility == CDAbsBound.BoundVisibility.Invisible) return;
            if (!cd.BlockMapping[theBound.Block].IsYoungConcrete) return;
            if (cd.BlockMapping[theBound.Block].UseCompoundBound)
            {
                // With a compound bound, only the compound class decides whether the rule applies.
                // The depth below is then read from the compound class as well.
                if (!cd.BlockMapping[theBound.Block].CompoundBound.ReqBdClass.IsUsed) return;
            }
            else
            {
                if (cd.BlockMapping[theBound.Block].BoundMapping[theBound].BoundType == CDBlockBound.BoundTypeType.ADIABATIC)
                    return;
                if (!cd.BlockMapping[theBound.Block].BoundMapping[theBound].ReqBdClass.IsUsed) return;
            }
            // Example: a sampling depth of 0.02 gives a size of 0.05, a distance of 0.035 and a
            // change rate of 0.7.
            double size = (cd.BlockMapping[theBound.Block].UseCompoundBound
                ? cd.BlockMapping[theBound.Block].CompoundBound.ReqBdClass.SamplingDef.Depth
                : cd.BlockMapping[theBound.Block].BoundMapping[theBound].ReqBdClass.SamplingDef.Depth) * 2.5;
            Spec.IsUsed = true;
            Spec.Size = size;
            Spec.Dist = size * 0.7;
            Spec.ChangeRate = 0.7;
        }

        public override double GetSize(GAbsPoint p, double s)
        {
            // When the rule is unused, the incoming size passes through unchanged.
            return Spec.IsUsed ? Math.Min(Spec.GetSize(p, theBound.Boundary), s) : s;
        }

        public override string ObjectName
        {
            get { return string.Format(XI("32ba324e-d53e-4158-9053-c91382d4b93b","Rand: ") + theBound.Name.Name); }
        }
    }
}

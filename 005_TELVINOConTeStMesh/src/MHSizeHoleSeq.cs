/*
 * Holds the element size rule around every hole of one hole sequence. Size and distance are fixed
 * at 0.020 with change rate 0.7; they are set at construction and set again by every automatic
 * Analyze. GetSize returns the smallest of the incoming size and the rule's value for each hole.
 */
namespace TELVINO.ConTeSt.Mesh
{
    using System;
    using TELVINO.ConTeSt.Serialization;
    using TELVINO.ConTeSt.StructureGeometry;
    using TELVINO.ConTeSt.CastingDescription;
    using TELVINO.ConTeSt.FloatGeometry2D;
    using static TELVINO.ConTeSt.MiscNoSer.Xlator;

    [CanonicalTarget("2D528A75-0CA1-4AF3-9AAA-9BAA107C9935")]
    public class MHSizeHoleSeq : MHSizeAbs
    {
        private SGHoleSeq HoleSeq;
        protected MHSizeHoleSeq(CanonicalTargetAttribute ct)
            : base(ct)
        {
        }

        public MHSizeHoleSeq(SGHoleSeq hs)
            : base(false)
        {
            HoleSeq = hs;
            Spec.IsUsed = true;
            Spec.Size = 0.020;
            Spec.Dist = 0.020;
            Spec.ChangeRate = 0.7;
        }

        public override void Analyze(CDCastingDescription cd)
        {
            // A manual rule keeps its values.
            if (!Spec.IsAuto) return;
            Spec.IsUsed = true;
            Spec.Size = 0.020;
            Spec.Dist = 0.020;
            Spec.ChangeRate = 0.7;
        }

        public override double GetSize(GAbsPoint p, double s)
        {
            // With no holes, the incoming size is returned as is.
            double size = s;
            foreach (SGHole hh in HoleSeq.Holes)
            {
                size = Math.Min(size, Spec.GetSize(p, hh));
            }
            return size;
        }

        public override string ObjectName
        {
            get { return string.Format(XI("46c7efc5-d73f-460c-accf-67ed46888320","Rörserie: ") + HoleSeq.Name.Name); }
        }
    }
}

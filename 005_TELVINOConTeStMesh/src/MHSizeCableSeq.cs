/*
 * Holds the element size rule around every cable of one cable sequence. Size and distance are
 * fixed at 0.010 with change rate 0.3; they are set at construction and set again by every
 * automatic Analyze. GetSize returns the smallest of the incoming size and the rule's value for
 * each cable.
 */
namespace TELVINO.ConTeSt.Mesh
{
    using System;
    using TELVINO.ConTeSt.Serialization;
    using TELVINO.ConTeSt.StructureGeometry;
    using TELVINO.ConTeSt.CastingDescription;
    using TELVINO.ConTeSt.FloatGeometry2D;
    using static TELVINO.ConTeSt.MiscNoSer.Xlator;

    [CanonicalTarget("667B88CF-E526-4051-8525-1DEDDDAF4369")]
    public class MHSizeCableSeq : MHSizeAbs
    {
        private SGCableSeq CableSeq;

        protected MHSizeCableSeq(CanonicalTargetAttribute ct)
            : base(ct)
        {
        }

        public MHSizeCableSeq(SGCableSeq cs)
            : base(false)
        {
            CableSeq = cs;
            Spec.IsUsed = true;
            Spec.Size = 0.010;
            Spec.Dist = 0.010;
            Spec.ChangeRate = 0.3;
        }

        public override void Analyze(CDCastingDescription cd)
        {
            // A manual rule keeps its values.
            if (!Spec.IsAuto) return;
            Spec.IsUsed = true;
            Spec.Size = 0.010;
            Spec.Dist = 0.010;
            Spec.ChangeRate = 0.3;
        }

        public override double GetSize(GAbsPoint p, double s)
        {
            // With no cables, the incoming size is returned as is.
            double size = s;
            foreach (SGCable cc in CableSeq.Cables)
            {
                size = Math.Min(size, Spec.GetSize(p, cc));
            }
            return size;
        }

        public override string ObjectName
        {
            get { return string.Format(XI("fb6f37cc-421c-40c2-972c-968e019d447e","Värmekabelserie: ") + CableSeq.Name.Name); }
        }
    }
}

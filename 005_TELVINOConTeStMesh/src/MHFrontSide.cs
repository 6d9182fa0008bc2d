/*
 * Represents a directed side between two mesh points, with an optimal element size looked up from
 * the size manager at the side's Middle when the side is built. A side is made either from two
 * points or from a boundary segment, whose end points can be taken in reverse. CompareTo orders
 * sides by that stored size, so an ascending sort puts the side that wants the smallest elements
 * first.
 */
namespace TELVINO.ConTeSt.Mesh
{
    using TELVINO.ConTeSt.FloatGeometry2D;

    internal class MHFrontSide : GAbsLine, System.IComparable<MHFrontSide>
    {
        private double optSize;
        private MHMBoundSeg MBoundSeg;
        private MHMPoint MPoint1;
        private MHMPoint MPoint2;

        public double OptSize
        {
            get { return optSize; }
        }

        public MHMBoundSeg BoundSeg
        {
            get { return MBoundSeg; }
        }

        public MHMPoint MP1
        {
            get { return MPoint1; }
        }

        public MHMPoint MP2
        {
            get { return MPoint2; }
        }

        public override GPoint P1
        {
            get { return MPoint1; }
        }

        public override GPoint P2
        {
            get { return MPoint2; }
        }

        public MHFrontSide(MHMPoint p1, MHMPoint p2, MHSizeManager sm)
        {
            MPoint1 = p1;
            MPoint2 = p2;
            // OptSize is computed only here; moving a point afterwards does not update it.
            this.optSize = sm.GetSize(this.Middle);
        }

        public MHFrontSide(MHMBoundSeg bs, bool reverse, MHSizeManager sm)
        {
            MBoundSeg = bs;
            MPoint1 = reverse ? bs.MP2 : bs.MP1;
            MPoint2 = reverse ? bs.MP1 : bs.MP2;
            optSize = sm.GetSize(Middle);
        }

        public bool IsSameSide(MHFrontSide fs)
        {
            // Direction is ignored and points are compared by reference, so A→B and B→A count as
            // the same side, but two equal-coordinate copies do not.
            return ReferenceEquals(MP1, fs.MP1) && ReferenceEquals(MP2, fs.MP2) || ReferenceEquals(MP1, fs.MP2) && ReferenceEquals(MP2, fs.MP1);
        }

        public int CompareTo(MHFrontSide other)
        {
            // A null side sorts before every real side.
            if (ReferenceEquals(other, null))
                return 1;
            return this.optSize.CompareTo(other.optSize);
        }
    }
}

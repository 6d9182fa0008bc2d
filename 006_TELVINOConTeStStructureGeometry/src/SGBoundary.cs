/*
 * Models a segment between two SGPoints that at most two block edges can share, one in each slot.
 * The constructor registers the boundary with both endpoints. Attach fills the left slot for an
 * edge running Point1→Point2 and the right slot for the reverse, and Detach clears a slot. Once
 * both slots are empty, DetachFromPointsIfDeleteable unregisters the boundary from its points.
 */
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.StructureGeometry
{
    [CanonicalTarget("108CAC89-D5EC-479B-B1A5-56EB88CD3872", Scope.Structure)]
    public class SGBoundary:GAbsLine
    {
        private SGPoint thePoint1;
        private SGPoint thePoint2;

        private SGBlockBound leftBlockBound;
        private SGBlockBound rightBlockBound;

        public SGPoint Point1
        {
            get
            {
                return thePoint1;
            }
        }
        public SGPoint Point2
        {
            get
            {
                return thePoint2;
            }
        }

        public override GPoint P1
        {
            get
            {
                return thePoint1;
            }
        }

        public override GPoint P2
        {
            get
            {
                return thePoint2;
            }
        }
        public SGBlockBound LeftBlockBound
        {
            get
            {
                return leftBlockBound;
            }
        }
        public SGBlockBound RightBlockBound
        {
            get
            {
                return rightBlockBound;
            }
        }

        [CanonicalExclude]
        public object Tag { get; set; }

        protected SGBoundary(CanonicalTargetAttribute ct): base() { }

        public SGBoundary(SGPoint p1, SGPoint p2)
            : base()
        {
            thePoint1 = p1;
            thePoint2 = p2;
            p1.Attach(this);
            p2.Attach(this);
        }

        internal bool CanDelete()
        {
            return (leftBlockBound == null && rightBlockBound == null);
        }

        /// <summary>
        /// Matches by point identity, in either direction, without comparing coordinates.
        /// </summary>
        internal bool CanAttach(SGPoint p1, SGPoint p2)
        {
            if (p1 == thePoint1 && p2 == thePoint2)
                return true;
            if (p1 == thePoint2 && p2 == thePoint1)
                return true;
            return false;
        }

        /// <summary>
        /// Points matching in neither direction leave both slots unchanged and return false. A
        /// match overwrites whatever bound held that slot.
        /// </summary>
        internal bool Attach(SGPoint p1, SGPoint p2, SGBlockBound left)
        {
            if (p1 == thePoint1 && p2 == thePoint2)
            {
                leftBlockBound = left;
                return true;
            }
            if (p1 == thePoint2 && p2 == thePoint1)
            {
                rightBlockBound = left;
                return true;
            }
            return false;
        }

        internal void Detach(SGBlockBound bb)
        {
            if (leftBlockBound == bb)
                leftBlockBound = null;
            if (rightBlockBound == bb)
                rightBlockBound = null;
        }

        /// <summary>
        /// Returns false and keeps the point links while any block bound is still attached.
        /// </summary>
        internal bool DetachFromPointsIfDeleteable()
        {
            bool res = CanDelete();
            if (res)
            {
                thePoint1.Detach(this);
                thePoint2.Detach(this);
            }
            return res;
        }

        public override bool Equals(object obj)
        {
            return this == obj;
        }

        /// <summary>
        /// All boundaries share hash code 0, consistent with the reference-identity Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return 0;
        }

    }
}

/*
 * A single cable point, stored as a GPoint position plus a reference back to the SGCableSeq that
 * generated it. Equality is by reference, so two cables at the same coordinates stay distinct, and
 * the constant hash code stays consistent with that.
 */
using System.Linq;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.Serialization;


namespace TELVINO.ConTeSt.StructureGeometry
{
    [CanonicalTarget("6492F637-0AF3-46BC-AA5B-A04D12779D2F", Scope.All)]
    public class SGCable : GPoint
    {
        private SGCableSeq theSeq;

        [CanonicalExclude]
        public object Tag { get; set; }

        public SGCableSeq Seq
        { get { return theSeq; } }

        protected SGCable(CanonicalTargetAttribute ct)
            : base(ct)
        { }

        public SGCable(GAbsPoint p, SGCableSeq seq)
            : base(p)
        {
            theSeq = seq;
        }

        public override bool Equals(object obj)
        {
            return ReferenceEquals(this, obj);
        }

        public override int GetHashCode()
        {
            return 0;
        }

    }
}

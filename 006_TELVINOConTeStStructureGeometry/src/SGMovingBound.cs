/*
 * A block boundary type that only passes its block and a fixed, translated label to SGAbsBound,
 * and adds no behaviour of its own.
 */
using System.Linq;

using TELVINO.ConTeSt.Serialization;

using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.StructureGeometry
{
    [CanonicalTarget("39EAB5B7-BC6B-4B21-8333-9747BF4B49A8", Scope.All)]
    public class SGMovingBound : SGAbsBound
    {
        protected SGMovingBound(CanonicalTargetAttribute ct)
            : base(ct)
        { }

        public SGMovingBound(SGBlock bl)
            : base(bl, Xlator.XI("5d32143e-7c28-4cfa-871f-fe72bad5ecb4", "Rörlig gjutrand"))
        {
        }
    }
}

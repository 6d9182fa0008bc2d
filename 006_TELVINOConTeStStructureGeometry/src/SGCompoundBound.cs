/*
 * A block boundary type that only passes its block and a fixed, translated label to SGAbsBound,
 * and adds no behaviour of its own.
 */
using System.Linq;

using TELVINO.ConTeSt.Serialization;

using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.StructureGeometry
{
    [CanonicalTarget("2192C920-465D-44A0-9B90-ADAA3A505D66", Scope.All)]
    public class SGCompoundBound : SGAbsBound
    {
        protected SGCompoundBound(CanonicalTargetAttribute ct)
            : base(ct)
        { }

        public SGCompoundBound(SGBlock bl)
            : base(bl, Xlator.XI("98890581-5d24-4b84-9835-4424b319db6f", "Hela yttre randen"))
        {
        }
    }
}

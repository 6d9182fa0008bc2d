/*
 * Abstract base for surface-layer materials whose subclasses supply ResultingHTC and ResultingMTC.
 * Equality is the base material comparison limited to this type. Neither value is compared, so the
 * base hash is reused unchanged.
 */
using System;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.Materials
{
    [CanonicalTarget("CA2B91A4-0F19-4D54-A24F-D0F85E96E362", Scope.DatabaseFile)]
    public abstract class MAbsSurfaceLayerME: MAbsMaterial
    {
        protected MAbsSurfaceLayerME(CanonicalTargetAttribute ct) : base(ct) { }

        public MAbsSurfaceLayerME(string name = "", string descr = "")
            : base(name, descr)
        {
        }

        public override bool Equals(object obj)
        {
            return obj is MAbsSurfaceLayerME && base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }


        public abstract double ResultingHTC { get; }
        public abstract double ResultingMTC { get; }
    }
}

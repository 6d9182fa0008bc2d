/*
 * Abstract base for the SLGlue family that makes subclasses supply ResultingWaterAmount. Equals
 * only adds a type check before the base material comparison, and hashing reuses the base value
 * unchanged.
 */
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Serialization;
using System;

namespace TELVINO.ConTeSt.Materials
{
    [CanonicalTarget("CCBAC7EF-601B-4C16-8981-28CC9229EC21", Scope.DatabaseFile)]
    public abstract class MAbsSLGlueME : MAbsMaterial
    {
        protected MAbsSLGlueME(CanonicalTargetAttribute ct) : base(ct) { }
        public MAbsSLGlueME(string name = "", string descr = "")
            : base(name, descr)
        {
        }

        public override bool Equals(object obj)
        {
            return obj is MAbsSLGlueME && base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public abstract double ResultingWaterAmount { get; }
    }
}

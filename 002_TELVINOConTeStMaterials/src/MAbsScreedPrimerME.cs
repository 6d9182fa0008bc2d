/*
 * Abstract base for screed primers that makes subclasses supply ResultingZMoist and
 * ResultingWaterAmount. Equals accepts only this type and then defers to the base comparison.
 * Neither value takes part in equality, so the base hash is returned as is.
 */
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Serialization;
using System;

namespace TELVINO.ConTeSt.Materials
{
    [CanonicalTarget("F3A49B85-D673-43CF-9F7F-8BE442D5CFE6", Scope.DatabaseFile)]
    public abstract class MAbsScreedPrimerME : MAbsMaterial
    {
        protected MAbsScreedPrimerME(CanonicalTargetAttribute ct) : base(ct) { }

        public MAbsScreedPrimerME(string name = "", string descr = "")
            : base(name, descr)
        {
        }

        public override bool Equals(object obj)
        {
            return obj is MAbsScreedPrimerME && base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public abstract double ResultingZMoist { get; }
        public abstract double ResultingWaterAmount { get; }
    }
}

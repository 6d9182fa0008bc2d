/*
 * Restricts material equality to MAbsInsLayer instances and makes each subclass supply
 * ResultingHTC.
 */
using System;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc;

namespace TELVINO.ConTeSt.Materials
{
    [CanonicalTarget("5A9C16D1-D99C-433F-A540-03AABFDE0F48", Scope.DatabaseFile)]
    public abstract class MAbsInsLayer : MAbsMaterial
    {
        protected MAbsInsLayer(CanonicalTargetAttribute ct) : base(ct) { }
        public MAbsInsLayer(string name = "", string descr = "")
            : base(name, descr)
        {
        }

        public override bool Equals(object obj)
        {
            if (obj is MAbsInsLayer)
            {
                MAbsInsLayer o = obj as MAbsInsLayer;
                return base.Equals(o);
            }
            return false;
        }

        /// <summary>
        /// Equal layers share a product name, so this stays consistent with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public abstract double ResultingHTC { get; }
    }
}

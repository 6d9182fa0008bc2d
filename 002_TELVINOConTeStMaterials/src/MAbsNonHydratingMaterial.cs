/*
 * Abstract base for materials that answer three capability flags through subclasses. Equality and
 * hashing extend the base material comparison with the mechanics and humidity flags.
 * AnnotationString appends " (s)" only when SupportMech is true.
 */
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Serialization;
using System;

namespace TELVINO.ConTeSt.Materials
{
    [CanonicalTarget("044F420C-1277-477B-A378-5F9114E61948", Scope.DatabaseFile)]
    public abstract class MAbsNonHydratingMaterial: MAbsMaterial
    {
        protected MAbsNonHydratingMaterial(CanonicalTargetAttribute ct) : base(ct) { }

        public MAbsNonHydratingMaterial(string name = "", string descr = "")
            : base(name, descr)
        {
        }

        /// <summary>
        /// Null or any other type gives false. SupportMoistTransp plays no part in the comparison.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is MAbsNonHydratingMaterial)
            {
                MAbsNonHydratingMaterial o = obj as MAbsNonHydratingMaterial;
                return base.Equals(o) && (SupportMech == o.SupportMech) && (SupportHum == o.SupportHum);
            }
            return false;
        }

        public override string AnnotationString => !SupportMech ? "" : " (s)";

        /// <summary>
        /// XORs in the same two flags Equals checks, so equal instances also hash alike wherever
        /// the base hash does.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode() ^ SupportHum.GetHashCode() ^ SupportMech.GetHashCode();
        }


        public abstract bool SupportMech
        {
            get;
        }

        public abstract bool SupportHum
        {
            get;
        }

        public abstract bool SupportMoistTransp
        {
            get;
        }

    }
}

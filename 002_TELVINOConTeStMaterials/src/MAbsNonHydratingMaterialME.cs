/*
 * Fixes the inherited capability flags as constants: humidity supported, mechanics and moisture
 * transport not. Equality again requires this type and compares the base result plus the two
 * flags.
 */
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Serialization;
using System;

namespace TELVINO.ConTeSt.Materials
{
    [CanonicalTarget("FC9AE302-6370-4EC2-A7BA-39A712008D5B", Scope.DatabaseFile)]
    public abstract class MAbsNonHydratingMaterialME : MAbsNonHydratingMaterial
    {
        protected MAbsNonHydratingMaterialME(CanonicalTargetAttribute ct) : base(ct) { }

        public MAbsNonHydratingMaterialME(string name = "", string descr = "")
            : base(name, descr)
        {
        }

        /// <summary>
        /// Both flags are constant here, so their checks can only differ against a subclass that
        /// overrides them.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is MAbsNonHydratingMaterialME)
            {
                MAbsNonHydratingMaterialME o = obj as MAbsNonHydratingMaterialME;
                return base.Equals(o) && (SupportMech == o.SupportMech) && (SupportHum == o.SupportHum);
            }
            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode() ^ SupportHum.GetHashCode() ^ SupportMech.GetHashCode();
        }

        /// <summary>
        /// Because this is false, the inherited AnnotationString yields an empty string for these
        /// materials.
        /// </summary>
        public override bool SupportMech
        {
            get { return false; }
        }

        public override bool SupportHum
        {
            get { return true; }
        }

        public override bool SupportMoistTransp
        {
            // Not compared by Equals or included in the hash, so it never affects equality.
            get { return false; }
        }
    }
}

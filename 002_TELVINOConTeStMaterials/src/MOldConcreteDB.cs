/*
 * Keeps a collection of non-hydrating materials wrapped in SecCapsule, with two lookups for a
 * default material and a seeding routine. DefInit appends one material with fixed density, heat
 * capacitivity and heat conductivity. The lookups then search Objects by each material's
 * SupportHum and SupportMech flags. Clone goes through the copy constructor, which hands the
 * source to the base.
 */
using System.Linq;

using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Misc.Security;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.MiscNoSer;
using System.Diagnostics.CodeAnalysis; // Suppress non-CLS infraction warnings

namespace TELVINO.ConTeSt.Materials
{
    [CanonicalTargetAttribute("9C65E100-DA63-4C4F-BDEC-D46531FFF4F0")]
    [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
    public class MOldConcreteDB : MAbsDatabase<MAbsNonHydratingMaterial>
    {
        protected MOldConcreteDB(CanonicalTargetAttribute ct) : base(ct) {}

        public MOldConcreteDB() : base(MDBTypeEnum.OldConcrete) {}
        public MOldConcreteDB(MOldConcreteDB db) : base (db) {}

        /// <summary>
        /// Plocka ut "standardbetong"
        /// </summary>
        public SecCapsule<MAbsNonHydratingMaterial> GetDefObjectHeat()
        {
            // Picks the first entry with neither SupportHum nor SupportMech; when none matches,
            // FirstOrDefault returns the capsule type's default value.
            return Objects.FirstOrDefault(x => !x.Obj.SupportHum && !x.Obj.SupportMech);
        }

        public SecCapsule<MAbsNonHydratingMaterial> GetDefObjectStress()
        {
            // Only SupportMech decides here, so an entry that also supports humidity can be
            // picked.
            return Objects.FirstOrDefault(x => x.Obj.SupportMech);
        }

        public override object Clone()
        {
            return new MOldConcreteDB(this);
        }

        public void DefInit()
        {
            MNonHydratingMaterial2013 m = new MNonHydratingMaterial2013(Xlator.XI("5bab6318-9303-4ecc-90f6-c63d77dab36e", "Gammal betong"), "");
            m.Density = 2350.0;
            m.HeatCapacitivity = 1000.0;
            m.HeatConductivity = 1.7;

            SecCapsule<MAbsNonHydratingMaterial> sm = new SecCapsule<MAbsNonHydratingMaterial>(m);
            // Nothing checks Objects first, so each call adds another such material.
            Objects.Add(sm);
        }
    }
}

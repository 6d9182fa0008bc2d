/*
 * Keeps a collection of non-hydrating materials wrapped in SecCapsule and can seed it with one
 * default material. DefInit builds that material with fixed density, heat capacitivity and heat
 * conductivity and appends it to Objects. Clone goes through the copy constructor, which hands the
 * source to the base.
 */
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Misc.Security;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.MiscNoSer;
using System.Diagnostics.CodeAnalysis; // Suppress non-CLS infraction warnings

namespace TELVINO.ConTeSt.Materials
{
    [CanonicalTargetAttribute("9A027E66-49AB-469C-BA2C-AB60C37FD4AA")]
    [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
    public class MSteelDB : MAbsDatabase<MAbsNonHydratingMaterial>
    {
        protected MSteelDB(CanonicalTargetAttribute ct) : base(ct) { }

        public MSteelDB() : base(MDBTypeEnum.Steel) {}
        public MSteelDB(MSteelDB db) : base(db) {}

        public override object Clone()
        {
            return new MSteelDB(this);
        }

        public void DefInit() // att använda vid skapande av kandidat i cascadedb
        {
            MNonHydratingMaterial2013 m = new MNonHydratingMaterial2013(Xlator.XI("ad23ff98-c3f2-4868-8508-02c305bbc1f3", "Stål"), "");
            m.Density = 7870.0;
            m.HeatCapacitivity = 449.0;
            m.HeatConductivity = 82.0;

            SecCapsule<MAbsNonHydratingMaterial> sm = new SecCapsule<MAbsNonHydratingMaterial>(m);
            // No check for an existing entry, so repeated calls add duplicates.
            Objects.Add(sm);
        }
    }
}

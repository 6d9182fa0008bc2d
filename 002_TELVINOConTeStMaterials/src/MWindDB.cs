/*
 * Keeps a collection of MWind entries wrapped in SecCapsule and can seed it with three named
 * winds. DefInit appends them in order of rising velocity: 1.0, 6.0 and 12.0. Clone goes through
 * the copy constructor, which hands the source to the base.
 */
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Misc.Security;
using TELVINO.ConTeSt.Serialization;
using System.Diagnostics.CodeAnalysis; // Suppress non-CLS infraction warnings

namespace TELVINO.ConTeSt.Materials
{
    [CanonicalTargetAttribute("EEB188F7-12D4-4794-8A86-888AD42C1425")]
    [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
    public class MWindDB : MAbsDatabase<MWind>
    {
        protected MWindDB(CanonicalTargetAttribute ct) : base(ct) { }

        public MWindDB() : base(MDBTypeEnum.Wind) {}
        public MWindDB(MWindDB db) : base(db) {}

        public override object Clone()
        {
            return new MWindDB(this);
        }

        public void DefInit() // att använda vid skapande av kandidat i cascadedb
        {
            SecCapsule<MWind> m;
            // Each call appends all three again without checking Objects for existing entries.
            m = new SecCapsule<MWind>(new MWind(Xlator.XI("ec799f13-9ede-4f42-afc9-782319a7e320", "Vindstilla"), "", 1.0));
            Objects.Add(m);
            m = new SecCapsule<MWind>(new MWind(Xlator.XI("0b09e772-3ef4-4a84-b873-e887562ca575", "Blåst"), "", 6.0));
            Objects.Add(m);
            m = new SecCapsule<MWind>(new MWind(Xlator.XI("c3742da2-f869-41f7-bd5f-27c57aa4a798", "Stark blåst"), "", 12.0));
            Objects.Add(m);
        }
    }
}

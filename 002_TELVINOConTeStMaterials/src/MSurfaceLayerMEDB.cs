/*
 * A database of surface layers registered under MDBTypeEnum.SurfaceLayerME. It is cloned through
 * its copy constructor, and DefInit adds two default floor coverings.
 */
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.Materials
{
    [CanonicalTargetAttribute(
        "A59A1748-7F07-4AF0-99C5-C60B9CC87968",
        Scope.CSharp)]
    public class MSurfaceLayerMEDB : MAbsDatabase<MAbsSurfaceLayerME>
    {
        protected MSurfaceLayerMEDB(CanonicalTargetAttribute ct)
            : base(ct)
        {
        }

        public MSurfaceLayerMEDB()
            : base(MDBTypeEnum.SurfaceLayerME)
        {
        }

        public MSurfaceLayerMEDB(MSurfaceLayerMEDB db)
            : base(db)
        {
        }

        public override object Clone()
        {
            return new MSurfaceLayerMEDB(this);
        }

        #region DefInit

        public void DefInit()
        {
            MSurfaceLayerME2020 m;

            // ZMoist 2.0E7 gives a ResultingMTC of 1 / 2.0E7 = 5E-8, with HTC 3.7.
            m = new MSurfaceLayerME2020(Xlator.X("Golvmatta1"), "");
            m.ZMoist = 2.0E7;
            m.HTC = 3.7;
            Objects.Add(new TELVINO.ConTeSt.Misc.Security.SecCapsule<MAbsSurfaceLayerME>(m));

            // ZMoist 3.0E7 gives a ResultingMTC of about 3.33E-8, with HTC 5. Both entries are
            // wrapped in a SecCapsule before being added to Objects.
            m = new MSurfaceLayerME2020(Xlator.X("Golvmatta2"), "");
            m.ZMoist = 3.0E7;
            m.HTC = 5;
            Objects.Add(new TELVINO.ConTeSt.Misc.Security.SecCapsule<MAbsSurfaceLayerME>(m));
        }
        #endregion
    }
}

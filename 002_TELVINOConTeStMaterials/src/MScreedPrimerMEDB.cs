/*
 * A database of screed primers registered under MDBTypeEnum.ScreedPrimerME. It is cloned through
 * its copy constructor, and DefInit adds two default entries.
 */
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.Materials
{
    [CanonicalTargetAttribute(
        "1653F954-3B9A-4F09-8156-44994CC07C48",
        Scope.CSharp)]
    public class MScreedPrimerMEDB : MAbsDatabase<MAbsScreedPrimerME>
    {
        protected MScreedPrimerMEDB(CanonicalTargetAttribute ct)
            : base(ct)
        {
        }

        public MScreedPrimerMEDB()
            : base(MDBTypeEnum.ScreedPrimerME)
        {
        }

        public MScreedPrimerMEDB(MScreedPrimerMEDB db)
            : base(db)
        {
        }

        public override object Clone()
        {
            return new MScreedPrimerMEDB(this);
        }

        #region DefInit

        public void DefInit()
        {
            MScreedPrimerME2020 m;

            // Primer1 keeps the constructor defaults, ZMoist 2000 and water amount 0.35. Primer2
            // differs only in ZMoist 4000. Each is wrapped in a SecCapsule before being added to
            // Objects.
            m = new MScreedPrimerME2020(Xlator.X("Primer1"), "");
            Objects.Add(new TELVINO.ConTeSt.Misc.Security.SecCapsule<MAbsScreedPrimerME>(m));

            m = new MScreedPrimerME2020(Xlator.X("Primer2"), "");
            m.ZMoist = 4000;
            Objects.Add(new TELVINO.ConTeSt.Misc.Security.SecCapsule<MAbsScreedPrimerME>(m));
        }
        #endregion
    }
}

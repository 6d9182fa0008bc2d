/*
 * A database of glue materials registered under MDBTypeEnum.SLGlueME. Clone goes through the copy
 * constructor, and DefInit fills the database with default entries.
 */
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.Materials
{
    [CanonicalTargetAttribute(
        "BD350D70-7A05-4B29-8B17-EA1393A5B6DA",
        Scope.CSharp)]
    public class MSLGlueMEDB : MAbsDatabase<MAbsSLGlueME>
    {
        protected MSLGlueMEDB(CanonicalTargetAttribute ct)
            : base(ct)
        {
        }

        public MSLGlueMEDB()
            : base(MDBTypeEnum.SLGlueME)
        {
        }

        public MSLGlueMEDB(MSLGlueMEDB db)
            : base(db)
        {
        }

        public override object Clone()
        {
            return new MSLGlueMEDB(this);
        }

        #region DefInit

        /// <summary>
        /// Adds two MSLGlueME2020 entries with default parameters and names passed through
        /// Xlator.X, each wrapped in a SecCapsule before it is added to Objects.
        /// </summary>
        public void DefInit()
        {
            MSLGlueME2020 m;

            m = new MSLGlueME2020(Xlator.X("Lim1"), "");
            Objects.Add(new TELVINO.ConTeSt.Misc.Security.SecCapsule<MAbsSLGlueME>(m));

            m = new MSLGlueME2020(Xlator.X("Lim2"), "");
            Objects.Add(new TELVINO.ConTeSt.Misc.Security.SecCapsule<MAbsSLGlueME>(m));
        }
        #endregion
    }
}

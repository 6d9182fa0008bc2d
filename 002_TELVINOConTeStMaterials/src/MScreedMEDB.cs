/*
 * A database of non-hydrating screed materials registered under MDBTypeEnum.Screed. It is cloned
 * through its copy constructor, and DefInit adds one default entry.
 */
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.Materials
{
    [CanonicalTargetAttribute(
        "87D03BEC-8490-40B8-8B3F-7E714E37102A",
        Scope.CSharp)]
    public class MScreedMEDB : MAbsDatabase<MAbsNonHydratingMaterialME>
    {
        protected MScreedMEDB(CanonicalTargetAttribute ct)
            : base(ct)
        {
        }

        public MScreedMEDB()
            : base(MDBTypeEnum.Screed)
        {
        }

        public MScreedMEDB(MScreedMEDB db)
            : base(db)
        {
        }

        public override object Clone()
        {
            return new MScreedMEDB(this);
        }

        #region DefInit

        public void DefInit()
        {
            MNonHydratingMaterialME2020 m;

            // The density 2650, heat capacity 850 and conductivity 3.7 are set on the new material
            // before it is wrapped in a SecCapsule and added to Objects.
            m = new MNonHydratingMaterialME2020(Xlator.X("Avjämning"), "");
            m.Density = 2650;
            m.HeatCapacitivity = 850;
            m.HeatConductivity = 3.7;
            Objects.Add(new TELVINO.ConTeSt.Misc.Security.SecCapsule<MAbsNonHydratingMaterialME>(m));
        }
        #endregion
    }
}

/*
 * Block handling for old, non-hydrating concrete. It picks a material description by simulation
 * type and exposes that description and the old-concrete database through base-class overrides.
 */
using System;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MtrlManager;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.CastingDescription
{
    [CanonicalTargetAttribute("D517C2EC-1C6E-4557-945C-B43F1B244BA0", Scope.LocalScope)]
    public class CDBlHOldConcrete : CDAbsBlockHandlingNonYC
    {
        private MMOldCDescr materialDescr;


        protected CDBlHOldConcrete(CanonicalTargetAttribute ct) : base(ct) { }
        

        public CDBlHOldConcrete(string name, CDSimTypeEnum simtype = CDSimTypeEnum.Temp) : base(name)
        {
            materialDescr = new MMOldCDescr();

            // Only TempPLS gets the stress description. Every other simulation type, Temp
            // included, gets the heat description.
            switch (simtype)
            {
                case CDSimTypeEnum.TempPLS:
                    materialDescr = MMOldCDescr.GetNewStress();
                    break;
                default:
                    materialDescr = MMOldCDescr.GetNewHeat();
                    break;
            }
        }


        #region Class properties defaults

        public override Boolean SupportMoisture { get { return true; } }
        /// <summary>
        /// SpecificDB reads MtrlCenter.Instance at each call and is not stored per block.
        /// </summary>
        public override MAbsDatabase<MAbsNonHydratingMaterial> SpecificDB { get { return MtrlCenter.Instance.OldConcreteDB; } }
        public override AbsObjDescr<MAbsNonHydratingMaterial> MaterialDescr { get { return materialDescr; } }
        #endregion
    }
}

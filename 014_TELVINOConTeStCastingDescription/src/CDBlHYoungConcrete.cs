/*
 * Block handling for young concrete. It holds a material description chosen by simulation type and
 * a casting temperature that the public constructor sets to 15. The report writes the material's
 * name, then the material's own description rows one tab deeper, then the temperature.
 */
using System;
using System.Collections.Generic;
using TELVINO.ConTeSt.MtrlManager;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.CastingDescription
{

    // ---------- YoungConcreteDescr

    [CanonicalTargetAttribute("A050B617-A822-4D2E-8307-6889887D9AD7", Scope.LocalScope)]
    public class CDBlHYoungConcrete : CDAbsBlockHandling
    {
        #region CDBlHYoungConcrete - belongs to CDBlHYoungConcrete

        private MMYCDescr materialDescr;
        public MMYCDescr MaterialDescr { get { return materialDescr; } }

        private Double castingTemp;
        public Double CastingTemp { get { return castingTemp; } set { castingTemp = value; } }

        #endregion

        #region Constructor and Copy-Constructor

        protected CDBlHYoungConcrete(CanonicalTargetAttribute ct) : base(ct) { }
        #endregion

        #region Class properties defaults

        public override Boolean SupportMoisture { get { return true; } }
        /// <summary>
        /// SupportStress is true when the description or its edited object is missing, and
        /// otherwise follows EditObj.SupportMech. A block made through the protected constructor,
        /// with no description assigned, therefore reports true.
        /// </summary>
        public override Boolean SupportStress { get { return MaterialDescr == null || MaterialDescr.EditObj == null || MaterialDescr.EditObj.SupportMech; } }

        #endregion


        public CDBlHYoungConcrete(string name, CDSimTypeEnum simtype = CDSimTypeEnum.Temp) : base(name)
        {
            castingTemp = 15;

            // Temp maps to the heat description and TempMoist to the moist description. Any other
            // type, such as TempPLS, gets the stress description.
            switch (simtype)
            {
                case CDSimTypeEnum.Temp:
                    materialDescr = MMYCDescr.GetNewHeat();
                    break;
                case CDSimTypeEnum.TempMoist:
                    materialDescr = MMYCDescr.GetNewMoist();
                    break;
                default:
                    materialDescr = MMYCDescr.GetNewStress();
                    break;
            }
            
        }
        #region For Computation and Outputs

        /// <summary>
        /// The material line names OrgObj, while SupportStress reads EditObj, so the report heading
        /// and the stress capability can come from different objects of the same description.
        /// </summary>
        public override void GetRepDescr(List<MIReportTextRow> listrows, int curtab)
        {
            listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.XI("0318e60a-3779-464f-82fa-ea8c2d759997", "Material : {0}"), MaterialDescr.OrgObj.ToString()), curtab));
            MaterialDescr.GetRepDescr(listrows, curtab + 1);
            listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.XI("259063d9-31d5-4b5a-9004-d214a1b0282e", "Färska betongmassans temperatur i formen : {0}"), VariableHandler.CastingTemp.FormatWithUnit(castingTemp)), curtab));
        }
        #endregion

    }
}

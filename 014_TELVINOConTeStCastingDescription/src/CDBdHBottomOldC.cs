/*
 * Describes a bottom boundary with the same five capability flags and radiant heat settings as
 * CDBdHBottom, plus a formwork choice. The formwork is either none, a conventional form taken down
 * at FwrTime, or a fixed form that stays. FWType decides which formwork properties matter; the
 * rest keep their defaults and are neither checked nor reported. CheckForComputation and
 * GetRepDescr each call the base first, then handle the formwork, then the radiant heat, so errors
 * and report rows appear in that order.
 */
using System;
using System.Collections.Generic;

using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MtrlManager;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.CastingDescription
{
    [CanonicalTargetAttribute("8B2A051E-6E3E-486E-AA29-F408E2319DF7", Scope.Home)]
    public class CDBdHBottomOldC : CDAbsBoundHandlingRefWeather
    {
        #region Redefined virtual 

        //redefined
        public override bool CanYC { get { return false; } }
        //redefined
        public override bool CanNonYC { get { return true; } }
        //redefined
        public override bool CanMoving { get { return false; } }
        //redefined
        public override bool UsesFinStrength { get { return false; } }
        //redefined
        public override bool UsesBdClass { get { return false; } }
        #endregion

        /// <summary>
        /// Formwork choice. Only the properties of the chosen kind are checked and reported.
        /// </summary>
        [CanonicalTargetAttribute("5091FC1F-02AF-4A57-9E3F-E8DBFB0DB344", Scope.Home)]
        public enum FWTypeEnum { None, Conventional, Fixed }

        public FWTypeEnum FWType { get; set; }

        //conventional formwork
        public MMConvFormDescr ConvFormwork { get; set; }
        /// <summary>
        /// Removal time of the conventional form. It is checked and reported only when FWType is
        /// Conventional.
        /// </summary>
        public RRTimeGO FwrTime { get; set; }

        //fixxed formwork
        public MMNonRemoveFormDescr NonRemoveFormwork { get; set; }

        public double RadPower { get; set; }
        public RRTimeGO RadTimeOn { get; set; }
        public RRTimeGO RadTimeOff { get; set; }
        public bool RadVarying { get; set; }
        public ConstFuncOfRRT<double> RadVariation { get; set; }

        
        /// <summary>
        /// Passes only the attribute to the base, so the formwork and radiant heat properties stay
        /// null or zero until assigned.
        /// </summary>
        protected CDBdHBottomOldC(CanonicalTargetAttribute ct)
            :base(ct)
        {
        }
        public CDBdHBottomOldC(string name, bool moist = false)
            : base(name, moist)
        {
            // Defaults to no formwork. Both formwork objects are still created, so switching
            // FWType later finds an object already present.
            FWType = FWTypeEnum.None;
            
            ConvFormwork = new MMConvFormDescr();
            FwrTime = new RRTimeGO(0, 0, 1, 0);

            NonRemoveFormwork = new MMNonRemoveFormDescr();

            RadPower = 0;
            RadTimeOn = new RRTimeGO(0, 0, 0, 0);
            RadTimeOff = new RRTimeGO(0, 0, 3, 0);
            RadVarying = false;
            RadVariation = new ConstFuncOfRRT<double>(true);
            RadVariation.AddChange(new RRTimeGO(0, 0, 0, 0), 0);
        }

        public override void CheckForComputation(List<string> errors)
        {
            base.CheckForComputation(errors);
            // The formwork time is checked only for Conventional, since Fixed has no removal time.
            // Every failing check adds the same message, so this override can add up to three
            // entries.
            if (FWType == FWTypeEnum.Conventional && FwrTime.IsBeforeOffset)
            {
                errors.Add(String.Format("{0} : {1}", Name, Xlator.X("Händelser före simuleringsstart")));
            }
            if (RadVarying && RadVariation.IsBeforeOffset)
            {
                errors.Add(String.Format("{0} : {1}", Name, Xlator.X("Händelser före simuleringsstart")));
            }
            if (!RadVarying && RadTimeOn.IsBeforeOffset)
            {
                errors.Add(String.Format("{0} : {1}", Name, Xlator.X("Händelser före simuleringsstart")));
            }
            if (!RadVarying && RadTimeOff.IsBeforeOffset)
            {
                errors.Add(String.Format("{0} : {1}", Name, Xlator.X("Händelser före simuleringsstart")));
            }
        }

        public override void GetRepDescr(List<MIReportTextRow> listrows, int curtab)
        {
            base.GetRepDescr(listrows, curtab);

            // Conventional writes the form's EditObj text and the removal time, Fixed writes only
            // its EditObj text, and None writes nothing. All rows are at curtab, and an enum value
            // outside the three cases also adds no row.
            switch (FWType)
            {
                case FWTypeEnum.Conventional:
                    listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.XI("662ee52e-cf86-489b-8cc5-a36c78f7bc2d", "Konventionell form: {0}"), ConvFormwork.EditObj.ToString()), curtab));
                    listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.XI("6e1d75eb-ac3d-47c4-b253-4164c61b635a", "Formrivning: {0}"), VariableHandler.EventTimeRRT.FormatWithUnit(FwrTime)), curtab));
                    break;
                case FWTypeEnum.Fixed:
                    listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.XI("74a20f6d-8780-473e-9e83-76a9f82f3da0","Kvarsittande form: {0}"), NonRemoveFormwork.EditObj.ToString()), curtab));
                    break;
                case FWTypeEnum.None:
                    break;
            }
            // The radiant heat part works as in CDBdHBottom: either the function points or the
            // constant power with its on and off times.
            if (RadVarying)
            {
                listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.XI("dedda789-3f10-420f-b8cd-83f37a8809b8", "Infravärme:"), curtab));
                foreach (FuncPointOfRRT<double> p in RadVariation.Data)
                {
                    listrows.Add(MIReportTextRow.GetTextParagraph(
                        String.Format("{0} : {1}",
                            VariableHandler.EventTimeRRT.FormatWithUnit(p.X),
                            VariableHandler.RadiationPowerVarying.FormatWithUnit(p.Y)),
                        curtab + 1));
                }
            }
            else
            {
                listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.XI("76ea2001-b439-40d3-8fc9-4b825399367f","Infravärme: {0}"), VariableHandler.RadiationPowerConst.FormatWithUnit(RadPower)), curtab));
                listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.XI("bd3dd0c6-7edf-41fa-8beb-94381825f8a8","På: {0}"), VariableHandler.EventTimeRRT.FormatWithUnit(RadTimeOn)), curtab + 1));
                listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.XI("52df3d4f-8ea2-41b2-af58-5cbb34160eba","Av: {0}"), VariableHandler.EventTimeRRT.FormatWithUnit(RadTimeOff)), curtab + 1));
            }

        }

    }
}

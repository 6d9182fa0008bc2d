/*
 * Describes the bottom boundary of a young-concrete block: which formwork is in place and how it
 * comes off, plus infrared heating as either a constant power between an on and an off time or a
 * table of power over time. FWType picks which formwork settings matter, and RadVarying picks the
 * heating mode. All settings are kept, so switching a mode leaves the others as they were.
 * CheckForComputation runs the base checks and then adds an error for each active time setting
 * that is flagged IsBeforeOffset. GetRepDescr adds report rows for the active formwork mode and
 * heating mode after the base rows.
 */
using System;
using System.Collections.Generic;

using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MtrlManager;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.CastingDescription
{
    /// <summary>
    /// Bottom side of young concrete cast on formwork and optionally heated by infrared; only YC
    /// use is allowed. The formwork is removed when the chosen requirements are met, at a fixed
    /// time, or never.
    /// </summary>
    [CanonicalTargetAttribute("11DA1649-35E6-43F4-B3B4-6CEB8CBFF0D8", Scope.Home)]
    public class CDBdHBottomYC : CDAbsBoundHandlingRefWeather
    {
        #region Redefined virtual 

        /// <summary>
        /// Together these three flags limit this handling to young-concrete boundaries.
        /// </summary>
        public override bool CanYC { get { return true; } }
        public override bool CanNonYC { get { return false; } }
        public override bool CanMoving { get { return false; } }
        /// <summary>
        /// Strength-based requirements apply only when the formwork is removed by requirements.
        /// </summary>
        public override bool UsesFinStrength { get { return FWType == FWTypeEnum.SolvingCriterium && FwrReqPercent.IsUsed; } }
        /// <summary>
        /// The boundary-class requirement counts only under removal by requirements and only while
        /// FwrReqBoundClass is on. With FWRTime or NonRemove, both this and UsesFinStrength return
        /// false whatever the requirement flags hold.
        /// </summary>
        public override bool UsesBdClass { get { return FWType == FWTypeEnum.SolvingCriterium && FwrReqBoundClass; } }
        #endregion

        /// <summary>
        /// SolvingCriterium: conventional formwork removed when every chosen requirement is met;
        /// FWRTime: conventional formwork removed at FwrTime; NonRemove: formwork that stays.
        /// </summary>
        [CanonicalTargetAttribute("D8743FA1-8E33-4C0A-887A-FEF618327964", Scope.Home)]
        public enum FWTypeEnum { SolvingCriterium, FWRTime, NonRemove }

        /// <summary>
        /// CheckForComputation and GetRepDescr read only the settings this value selects; the other
        /// formwork settings stay stored but are ignored.
        /// </summary>
        public FWTypeEnum FWType { get; set; }

        //conventional formwork
        public MMConvFormDescr ConvFormwork { get; set; }
        public RRTimeGO FwrTime { get; set; }
        /// <summary>
        /// The private setters mean the requirement objects are created once by the public
        /// constructor and only their fields change afterwards.
        /// </summary>
        public CDReqPercentOfFinStrength FwrReqPercent { get; private set; }
        public CDReqStrength FwrReqStrength { get; private set; }
        public bool FwrReqBoundClass { get; set; }

        //fixed formwork
        public MMNonRemoveFormDescr NonRemoveFormwork { get; set; }

        /// <summary>
        /// RadPower, RadTimeOn and RadTimeOff apply only while RadVarying is false; RadVariation
        /// replaces them while it is true.
        /// </summary>
        public double RadPower { get; set; }
        public RRTimeGO RadTimeOn { get; set; }
        public RRTimeGO RadTimeOff { get; set; }
        public bool RadVarying { get; set; }
        /// <summary>
        /// A table of (time, power) points, which GetRepDescr lists point by point.
        /// </summary>
        public ConstFuncOfRRT<double> RadVariation { get; set; }

        /// <summary>
        /// Takes only the canonical-target attribute and sets nothing, so ConvFormwork,
        /// FwrReqPercent and every other reference property stay null unless assigned afterwards.
        /// </summary>
        protected CDBdHBottomYC(CanonicalTargetAttribute ct)
            :base(ct)
        {
        }

        /// <summary>
        /// Starts with removal by requirements, the boundary class being the one used; all
        /// formwork and heating settings are created up front.
        /// </summary>
        public CDBdHBottomYC(string name, bool moist = false)
            : base(name, moist)
        {
            FWType = FWTypeEnum.SolvingCriterium;

            ConvFormwork = new MMConvFormDescr();
            // Read only when FWType is FWRTime.
            FwrTime = new RRTimeGO(0, 0, 1, 0);

            // The values are preset while the requirement is unused. Enabling it later starts from
            // 70 percent of the final strength as an average, and the strength requirement below
            // starts from 5, not as an average.
            FwrReqPercent = new CDReqPercentOfFinStrength();
            FwrReqPercent.IsUsed = false;
            FwrReqPercent.Percent = 70;
            FwrReqPercent.IsAverage = true;

            FwrReqStrength = new CDReqStrength();
            FwrReqStrength.IsUsed = false;
            FwrReqStrength.Strength = 5;
            FwrReqStrength.IsAverage = false;

            FwrReqBoundClass = true;

            NonRemoveFormwork = new MMNonRemoveFormDescr();

            // Heating starts at zero power in both modes: RadPower is 0, and RadVariation's only
            // point is 0 at time zero.
            RadPower = 0;
            RadTimeOn = new RRTimeGO(0, 0, 0, 0);
            RadTimeOff = new RRTimeGO(0, 0, 3, 0);
            RadVarying = false;
            RadVariation = new ConstFuncOfRRT<double>(true);
            RadVariation.AddChange(new RRTimeGO(0, 0, 0, 0), 0);
        }

        public override void CheckForComputation(List<string> errors)
        {
            // The base checks run first, so their errors come before this class's errors in the
            // list.
            base.CheckForComputation(errors);
            // The removal time counts only when removal is at a fixed time.
            if (FWType == FWTypeEnum.FWRTime && FwrTime.IsBeforeOffset)
            {
                errors.Add(String.Format("{0} : {1}", Name, Xlator.X("Händelser före simuleringsstart")));
            }
            // Heating is checked by mode: the table when RadVarying is set, otherwise the on and
            // off times separately. Each failing check adds the same line again, so one handling
            // can report it up to three times (FwrTime, RadTimeOn and RadTimeOff).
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
            // The rows are ordered base, then formwork, then heating; curtab + 1 indents detail
            // rows under their heading.
            base.GetRepDescr(listrows, curtab);

            switch (FWType)
            {
                // A heading row is followed by one indented row per active requirement. With none
                // active, only the heading rows appear.
                case FWTypeEnum.SolvingCriterium:
                    listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.X("Konventionell form: {0}"), ConvFormwork.EditObj.ToString()), curtab));
                    listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.X("Automatisk formrivning vid: "), curtab));
                    if (FwrReqBoundClass)
                        listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.X("Uppfyllt härdningsklasskrav för randen"), curtab + 1));
                    if (FwrReqPercent.IsUsed)
                        listrows.Add(MIReportTextRow.GetTextParagraph(FwrReqPercent.ToString(), curtab + 1));
                    if (FwrReqStrength.IsUsed)
                        listrows.Add(MIReportTextRow.GetTextParagraph(FwrReqStrength.ToString(), curtab + 1));
                    break;
                case FWTypeEnum.FWRTime:
                    listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.X("Konventionell form: {0}"), ConvFormwork.EditObj.ToString()), curtab));
                    // The removal time is formatted as an event time with its unit.
                    listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.X("Formrivning: {0}"), VariableHandler.EventTimeRRT.FormatWithUnit(FwrTime)), curtab));
                    break;
                case FWTypeEnum.NonRemove:
                    // Only the formwork that stays is reported; the conventional formwork and the
                    // removal settings are left out.
                    listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.X("Kvarsittande form: {0}"), NonRemoveFormwork.EditObj.ToString()), curtab));
                    break;
            }
            // Varying heating adds one indented "time : power" row per table point, using the
            // varying-power unit. Constant heating adds one row in the constant-power unit plus
            // indented on and off rows.
            if (RadVarying)
            {
                listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.X("Infravärme:"), curtab));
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
                listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.X("Infravärme: {0}"), VariableHandler.RadiationPowerConst.FormatWithUnit(RadPower)), curtab));
                listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.X("På: {0}"), VariableHandler.EventTimeRRT.FormatWithUnit(RadTimeOn)), curtab + 1));
                listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.X("Av: {0}"), VariableHandler.EventTimeRRT.FormatWithUnit(RadTimeOff)), curtab + 1));
            }
        }
    }
}

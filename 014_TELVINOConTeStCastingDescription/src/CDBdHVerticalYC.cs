/*
 * Describes a boundary handling that supports only YC. Formwork is removed either at a manual time
 * or automatically once the selected requirements are met, and insulation is then added after a
 * relative delay and removed at a fixed time. UsesFinStrength and UsesBdClass are computed from
 * the current settings, so they change whenever the removal mode or the requirement flags change.
 * Checks and report rows are appended after the base class's own.
 */
using System;
using System.Collections.Generic;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.MtrlManager;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.CastingDescription
{
    [CanonicalTargetAttribute("A315AB43-2B20-48FB-85A3-1121965DD825", Scope.LocalScope)]
    public class CDBdHVerticalYC : CDAbsBoundHandlingRefWeather
    {
        #region Class properties defaults

        public override bool CanYC { get { return true; } }
        public override bool CanNonYC { get { return false; } }
        public override bool CanMoving { get { return false; } }
        /// <summary>
        /// True only when removal is automatic and the percent requirement is in use. For example,
        /// ManualFormworkRemoval false with FwrReqPercent.IsUsed true gives true, but setting
        /// manual removal makes it false whatever the requirement says.
        /// </summary>
        public override bool UsesFinStrength { get { return ! ManualFormworkRemoval && FwrReqPercent.IsUsed; } }
        public override bool UsesBdClass { get { return ! ManualFormworkRemoval && FwrReqBoundClass; } }

        #endregion

        #region CDBdHVerticalYC - belongs to CDBdHVerticalYC

        // Formrivningstid

        public MMConvFormDescr ConvFormwork { get; set; }

        /// <summary>
        /// When this is true, FwrTime decides the removal and the three requirements are ignored by
        /// both the checks and the report. When it is false, FwrTime is neither checked nor
        /// reported.
        /// </summary>
        public Boolean ManualFormworkRemoval { get; set; }
        public RRTimeGO FwrTime { get; set; }

        /// <summary>
        /// Both requirement objects can be replaced only inside this class. Callers change their
        /// IsUsed and values in place.
        /// </summary>
        public CDReqPercentOfFinStrength FwrReqPercent { get; private set; }

        public CDReqStrength FwrReqStrength { get; private set; }

        public Boolean FwrReqBoundClass { get; set; }

        // Isolering direkt efter formrivningen

        public MMCoveringDescr AfterInsulation { get; set; }

        /// <summary>
        /// The delay counts from formwork removal, so it is a relative time. It is checked for
        /// being negative rather than for lying before the offset.
        /// </summary>
        public RelTime AiDelayOn { get; set; }

        public RRTimeGO AiTimeOff { get; set; }
        #endregion



        #region Constructor and Copy-Constructor

        protected CDBdHVerticalYC(CanonicalTargetAttribute ct) : base(ct) { }


        /// <summary>
        /// The inittippingreq flag decides which removal requirement starts in use. With true, the
        /// strength requirement (5, not average) is on and the percent requirement (70, average) is
        /// off. With false it is the reverse, so exactly one of the two starts in use.
        /// </summary>
        public CDBdHVerticalYC(String name, Boolean inittippingreq = true, Boolean moist = false) : base(name, moist)
        {
            // Formrivningstid
            ConvFormwork = new MMConvFormDescr();

            ManualFormworkRemoval = false;
            FwrTime = new RRTimeGO(0, 0, 1, 0);

            FwrReqPercent = new CDReqPercentOfFinStrength();
            FwrReqPercent.IsUsed = !inittippingreq;
            FwrReqPercent.Percent = 70;
            FwrReqPercent.IsAverage = true;

            FwrReqStrength = new CDReqStrength();
            FwrReqStrength.IsUsed = inittippingreq;
            FwrReqStrength.Strength = 5;
            FwrReqStrength.IsAverage = false;

            FwrReqBoundClass = true;

            // Isolering direkt efter formrivningen
            AfterInsulation = new MMCoveringDescr();
            AiDelayOn = new RelTime(0, 0, 0, 1, false);
            AiTimeOff = new RRTimeGO(0, 0, 7, 0);
        }        
        #endregion

        #region For Computation and Outputs

        public override void CheckForComputation(List<String> errors)
        {
            base.CheckForComputation(errors);

            // FwrTime matters only for manual removal. AiTimeOff is tested in every case, because
            // insulation removal is always scheduled.
            if (ManualFormworkRemoval && FwrTime.IsBeforeOffset)
                errors.Add($"{Name} : {Xlator.X($"Händelser före simuleringsstart")}");

            if (AiDelayOn.IsNegative)
                errors.Add($"{Name} : {Xlator.X($"Negativ tidsfördröjning för isolering efter formrivningen")}");

            if (AiTimeOff.IsBeforeOffset)
                errors.Add($"{Name} : {Xlator.X($"Händelser före simuleringsstart")}");

        }


        public override void GetRepDescr(List<MIReportTextRow> listrows, int curtab)
        {
            base.GetRepDescr(listrows, curtab);

            // Formrivningstid

            listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.XI("86b847f4-0efc-4efe-a988-04300dbc9906", "Konventionell form: {0}"), ConvFormwork.EditObj.ToString()), curtab));

            // Manual removal writes a single time row. Automatic removal writes a heading followed
            // by one indented row per requirement in use. If all three are off, the heading stands
            // alone.
            if (ManualFormworkRemoval)
                listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.XI("e586c283-d0da-4415-8b19-377e229f06c2", "Formrivning: {0}"), VariableHandler.EventTimeRRT.FormatWithUnit(FwrTime)), curtab));
            else
            {
                listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.XI("a20b4e08-abe3-4883-9641-0b0be30d59ec", "Automatisk formrivning vid: "), curtab));

                if (FwrReqBoundClass)
                    listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.XI("122d231b-6359-4b49-89d9-45a545b4eb2c", "Uppfyllt härdningsklasskrav för randen"), curtab + 1));

                if (FwrReqPercent.IsUsed)
                    listrows.Add(MIReportTextRow.GetTextParagraph(FwrReqPercent.ToString(), curtab + 1));

                if (FwrReqStrength.IsUsed)
                    listrows.Add(MIReportTextRow.GetTextParagraph(FwrReqStrength.ToString(), curtab + 1));

            }

            // Isolering direkt efter formrivningen
            listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.XI("2c7e5996-3df7-4ae0-8aae-b7e7939b135f", "Isolering efter formrivning: {0}"), AfterInsulation.EditObj.ToString()), curtab));
            // The delay is formatted with the relative-time formatter EventTimeRelT, while the off
            // time uses EventTimeRRT like the other absolute times.
            listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.XI("e4623940-b1e6-413f-b97a-33a4562d4e8f", "Fördröjning efter formrivning: {0}"), VariableHandler.EventTimeRelT.FormatWithUnit(AiDelayOn)), curtab + 1));
            listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.XI("769027c5-112d-4167-8b11-9b799679b89e", "Av: {0}"), VariableHandler.EventTimeRRT.FormatWithUnit(AiTimeOff)), curtab + 1));
        }

        #endregion
    }
}

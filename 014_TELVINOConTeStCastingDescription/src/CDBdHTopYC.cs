/*
 * Describes a boundary handling with two independent settings, a covering and a radiation power.
 * Each setting is either one value with an on time and an off time, or a stepwise variation over
 * time, and a Boolean flag chooses which. The constructor fills in both forms, seeding each
 * variation with a single change at time zero, so the flag can be switched without building a
 * series first. CheckForComputation and GetRepDescr run the base class first, then look only at
 * the form that the current flag selects.
 */
using System;
using System.Collections.Generic;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.MtrlManager;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.CastingDescription
{
    [CanonicalTargetAttribute("5231B9F2-82D2-4AC6-9D76-B2D7AD4B64D3", Scope.LocalScope)]
    public class CDBdHTopYC : CDAbsBoundHandlingRefWeather
    {
        #region Class properties defaults

        /// <summary>
        /// Capability overrides with constant results: both YC and non-YC use are allowed, moving
        /// is not, and neither the fin strength nor the bd class requirement is used.
        /// </summary>
        public override bool CanYC { get { return true; } }
        public override bool CanNonYC { get { return true; } }
        public override bool CanMoving { get { return false; } }
        public override bool UsesFinStrength { get { return false; } }
        public override bool UsesBdClass { get { return false; } }

        #endregion

        #region CDBdHTopYC - belongs to CDBdHTopYC

        /// <summary>
        /// Covering is used together with CovTimeOn and CovTimeOff only while CovVarying is false;
        /// when it is true, CovVariation supplies the covering over time instead.
        /// </summary>
        public MMCoveringDescr Covering { get; set; }

        public RRTimeGO CovTimeOn { get; set; }
        public RRTimeGO CovTimeOff { get; set; }

        public Boolean CovVarying { get; set; }
        public ConstFuncOfRRT<MMCoveringDescr> CovVariation { get; set; }

        /// <summary>
        /// RadPower follows the same rule as Covering: it is used with RadTimeOn and RadTimeOff
        /// only while RadVarying is false, and RadVariation replaces all three when RadVarying is
        /// true.
        /// </summary>
        public Double RadPower { get; set; }

        public RRTimeGO RadTimeOn { get; set; }
        public RRTimeGO RadTimeOff { get; set; }

        public Boolean RadVarying { get; set; }
        public ConstFuncOfRRT<Double> RadVariation { get; set; }

        #endregion

        #region Constructor and Copy-Constructor

        protected CDBdHTopYC(CanonicalTargetAttribute ct) : base(ct) { }


        public CDBdHTopYC(String name, Boolean moist = false) : base(name, moist)
        {
            Covering = new MMCoveringDescr(); 

            CovTimeOn = new RRTimeGO(0, 0, 0, 1.0);
            CovTimeOff = new RRTimeGO(0, 0, 7, 0);
            CovVarying = false;
            CovVariation = new ConstFuncOfRRT<MMCoveringDescr>(true);
            // The covering series starts with one change at time zero holding a fresh covering
            // description, so turning CovVarying on already gives a series to check and report.
            CovVariation.AddChange(new RRTimeGO(0, 0, 0, 0), new MMCoveringDescr());

            RadPower = 0;
            RadTimeOn = new RRTimeGO(0, 0, 0, 0);
            RadTimeOff = new RRTimeGO(0, 0, 3, 0);
            RadVarying = false;
            RadVariation = new ConstFuncOfRRT<Double>(true);
            // The radiation series is seeded the same way, with a power of 0 at time zero, which
            // matches the fixed default RadPower.
            RadVariation.AddChange(new RRTimeGO(0, 0, 0, 0), 0);
        }
        #endregion

        #region For computation and outputs

        public override void CheckForComputation(List<String> errors)
        {
            base.CheckForComputation(errors);

            // Every check here adds the same message. A varying setting tests only its series,
            // while a fixed setting tests its on and off times separately. For example, a fixed
            // covering with both times before the offset adds two identical lines.
            if (CovVarying && CovVariation.IsBeforeOffset)
                errors.Add($"{Name} : {Xlator.X($"Händelser före simuleringsstart")}");

            if (! CovVarying && CovTimeOn.IsBeforeOffset)
                errors.Add($"{Name} : {Xlator.X($"Händelser före simuleringsstart")}");
            if (!CovVarying && CovTimeOff.IsBeforeOffset)
                errors.Add($"{Name} : {Xlator.X($"Händelser före simuleringsstart")}");

            if (RadVarying && RadVariation.IsBeforeOffset)
                errors.Add($"{Name} : {Xlator.X($"Händelser före simuleringsstart")}");

            if (! RadVarying && RadTimeOn.IsBeforeOffset)
                errors.Add($"{Name} : {Xlator.X($"Händelser före simuleringsstart")}");
            if (!RadVarying && RadTimeOff.IsBeforeOffset)
                errors.Add($"{Name} : {Xlator.X($"Händelser före simuleringsstart")}");
        }

        public override void GetRepDescr(List<MIReportTextRow> listrows, int curtab)
        {
            base.GetRepDescr(listrows, curtab);

            // The report keeps the same split as the checks. A varying covering gives a heading
            // plus one indented row per series point, while a fixed covering gives the value plus
            // indented on and off rows.
            if (CovVarying)
            {
                listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.XI("46083b6d-bd6c-46f0-9390-e10e56b870ad", "Täckning:"), curtab));
                // Each point writes its time, formatted through EventTimeRRT, and its covering,
                // taken from EditObj. The rows sit one tab deeper than the heading and follow the
                // order of CovVariation.Data.
                foreach(FuncPointOfRRT<MMCoveringDescr> p in CovVariation.Data)
                    listrows.Add(MIReportTextRow.GetTextParagraph($"{VariableHandler.EventTimeRRT.FormatWithUnit(p.X)} : {p.Y.EditObj.ToString()}", curtab + 1));
                
            }
            else
            {
                listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.XI("2a9bd383-b1eb-43ec-ae2c-5d3e90aa4839", "Täckning: {0}"), Covering.EditObj.ToString()), curtab));
                listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.XI("0ffab6f8-0430-4641-af75-b5ccc4ecbeca", "På: {0}"), VariableHandler.EventTimeRRT.FormatWithUnit(CovTimeOn)), curtab + 1));
                listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.XI("cf5d617d-b72f-4f71-abe3-e0e72b3a453a", "Av: {0}"), VariableHandler.EventTimeRRT.FormatWithUnit(CovTimeOff)), curtab + 1));
            }

            if (RadVarying)
            {
                listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.XI("b98975ac-2296-43a2-97dd-5af0086cf1b0", "Infravärme:"), curtab));
                foreach (FuncPointOfRRT<Double> p in RadVariation.Data)
                    listrows.Add(MIReportTextRow.GetTextParagraph($"{VariableHandler.EventTimeRRT.FormatWithUnit(p.X)} : {VariableHandler.RadiationPowerVarying.FormatWithUnit(p.Y)}", curtab + 1));

            }
            else
            {
                listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.XI("ba53c93d-42e9-4573-95e8-e903c0ff092a", "Infravärme: {0}"), VariableHandler.RadiationPowerConst.FormatWithUnit(RadPower)), curtab));
                listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.XI("022bbff3-b241-4841-a876-8e4f25588c98", "På: {0}"), VariableHandler.EventTimeRRT.FormatWithUnit(RadTimeOn)), curtab + 1));
                listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.XI("6c80b405-54f9-4064-8626-ad9f86b684d2", "Av: {0}"), VariableHandler.EventTimeRRT.FormatWithUnit(RadTimeOff)), curtab + 1));
            }
        }
        #endregion
    }
}

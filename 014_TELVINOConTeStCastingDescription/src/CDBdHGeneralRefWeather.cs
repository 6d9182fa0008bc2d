/*
 * Describes an air-exposed boundary whose weather handling comes from the base class. It adds a
 * heat transfer coefficient and infrared heating, each either constant or a time table chosen by a
 * flag. Checks and report rows run the base method first and then add only those for the active
 * mode of each setting. The coefficient settings match those of CDBdHGeneralNonAir, and the
 * heating settings match those of CDBdHBottomYC, in defaults, checks and report rows alike.
 */
using System;
using System.Collections.Generic;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.CastingDescription
{
    /// <summary>
    /// Varying conditions against air: the weather gives the surrounding temperature and wind,
    /// while the heat transfer coefficient and the infrared heat are given here, each constant or
    /// varying over time. Allowed on every kind of boundary.
    /// </summary>
    [CanonicalTargetAttribute("7544BA66-7A2F-46D0-B5D2-02F3A750F524", Scope.All)]
    public class CDBdHGeneralRefWeather : CDAbsBoundHandlingRefWeather
    {
        public override bool CanYC { get { return true; } }
        public override bool CanNonYC { get { return true; } }
        public override bool CanMoving { get { return true; } }
        /// <summary>
        /// No strength or boundary-class requirement is tied to this handling.
        /// </summary>
        public override bool UsesFinStrength { get { return false; } }
        public override bool UsesBdClass { get { return false; } }

        public HTCObject HTC { get; set; }
        /// <summary>
        /// HTCIsVarying selects HTCVariation over HTC; the inactive one is kept but neither checked
        /// nor reported.
        /// </summary>
        public bool HTCIsVarying { get; set; }
        public ConstFuncOfRRT<HTCObject> HTCVariation { get; set; }

        public double RadPower { get; set; }
        public RRTimeGO RadTimeOn { get; set; }
        public RRTimeGO RadTimeOff { get; set; }
        /// <summary>
        /// RadVarying selects RadVariation over RadPower with its on and off times.
        /// </summary>
        public bool RadVarying { get; set; }
        public ConstFuncOfRRT<double> RadVariation { get; set; }

        /// <summary>
        /// Sets nothing, so every reference property stays null unless assigned afterwards.
        /// </summary>
        protected CDBdHGeneralRefWeather(CanonicalTargetAttribute ct) : base(ct) { }

        /// <summary>
        /// The constant coefficient and the first point of its variation start alike, so switching
        /// to varying keeps the result; heating starts off with zero power.
        /// </summary>
        public CDBdHGeneralRefWeather(string name, bool moist = false) : base(name, moist)
        {
            HTC = new HTCObject();
            HTCIsVarying = false;
            HTCVariation = new ConstFuncOfRRT<HTCObject>(true);
            HTCVariation.AddChange(new RRTimeGO(0, 0, 0, 0), new HTCObject());

            // Heating starts at zero power in both modes: RadPower is 0, and the table's only
            // point is 0 at time zero.
            RadPower = 0;
            RadTimeOn = new RRTimeGO(0, 0, 0, 0);
            RadTimeOff = new RRTimeGO(0, 0, 3, 0);
            RadVarying = false;
            RadVariation = new ConstFuncOfRRT<double>(true);
            RadVariation.AddChange(new RRTimeGO(0, 0, 0, 0), 0);
        }

        /// <summary>
        /// Only the active mode of each setting is checked, as in the other handlings.
        /// </summary>
        public override void CheckForComputation(List<string> errors)
        {
            base.CheckForComputation(errors);
            if (HTCIsVarying)
            {
                // Early events and invalid points each add at most one message, since Exists only
                // answers whether any point fails.
                if (HTCVariation.IsBeforeOffset)
                    errors.Add(String.Format("{0} : {1}", Name, Xlator.X("Händelser före simuleringsstart")));
                if (HTCVariation.Data.Exists(x => !x.Y.IsValid))
                    errors.Add(String.Format(Xlator.XI("0b241e4e-2527-47a1-a04a-869ce0611915", "Randtyp {0} har ogiltigt övergångstal."), this.ToString()));
            }
            else if (!HTC.IsValid)
                errors.Add(String.Format(Xlator.XI("0b241e4e-2527-47a1-a04a-869ce0611915", "Randtyp {0} har ogiltigt övergångstal."), this.ToString()));

            // For constant heating, the on and off times are checked separately, and each failing
            // time adds its own copy of the message.
            if (RadVarying && RadVariation.IsBeforeOffset)
                errors.Add(String.Format("{0} : {1}", Name, Xlator.X("Händelser före simuleringsstart")));
            if (!RadVarying && RadTimeOn.IsBeforeOffset)
                errors.Add(String.Format("{0} : {1}", Name, Xlator.X("Händelser före simuleringsstart")));
            if (!RadVarying && RadTimeOff.IsBeforeOffset)
                errors.Add(String.Format("{0} : {1}", Name, Xlator.X("Händelser före simuleringsstart")));
        }

        public override void GetRepDescr(List<MIReportTextRow> listrows, int curtab)
        {
            base.GetRepDescr(listrows, curtab);

            // The coefficient rows come before the heating rows, and both follow the base rows.
            if (HTCIsVarying)
            {
                listrows.Add(MIReportTextRow.GetTextParagraph(VariableHandler.HTC.Name + ":", curtab));
                foreach (FuncPointOfRRT<HTCObject> p in HTCVariation.Data)
                    listrows.Add(MIReportTextRow.GetTextParagraph(String.Format("{0} : {1}", VariableHandler.EventTimeRRT.FormatWithUnit(p.X), p.Y.ToString()), curtab + 1));
            }
            else
                HTC.GetRepDescr(listrows, curtab);

            if (RadVarying)
            {
                listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.X("Infravärme:"), curtab));
                // One indented row per table point, with the power in the varying-power unit.
                foreach (FuncPointOfRRT<double> p in RadVariation.Data)
                    listrows.Add(MIReportTextRow.GetTextParagraph(String.Format("{0} : {1}", VariableHandler.EventTimeRRT.FormatWithUnit(p.X), VariableHandler.RadiationPowerVarying.FormatWithUnit(p.Y)), curtab + 1));
            }
            else
            {
                // Constant heating gives one power row in the constant-power unit plus indented on
                // and off rows.
                listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.X("Infravärme: {0}"), VariableHandler.RadiationPowerConst.FormatWithUnit(RadPower)), curtab));
                listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.X("På: {0}"), VariableHandler.EventTimeRRT.FormatWithUnit(RadTimeOn)), curtab + 1));
                listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.X("Av: {0}"), VariableHandler.EventTimeRRT.FormatWithUnit(RadTimeOff)), curtab + 1));
            }
        }
    }
}

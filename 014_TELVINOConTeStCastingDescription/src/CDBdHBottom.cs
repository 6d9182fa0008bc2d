/*
 * Describes a bottom boundary whose only true capability flag is CanNonYC, and adds a radiant heat
 * setting to it. The heat is either a constant power switched on and off at two times or a power
 * that changes over time, and RadVarying picks which of the two is used. The constructor fills in
 * defaults. CheckForComputation and GetRepDescr each run the base-class version first, so base
 * errors and rows come before these. Only the group that RadVarying selects is checked and
 * reported; the other group is kept but ignored.
 */
using System;
using System.Collections.Generic;

using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.CastingDescription
{
    /// <summary>
    /// Of the five redefined flags, only CanNonYC returns true. Moving, final strength and
    /// boundary-class use are all switched off for this boundary.
    /// </summary>
    [CanonicalTargetAttribute("FF100E66-9ABF-4237-BA94-CDBD4B7ACCD2", Scope.Home)]
    public class CDBdHBottom : CDAbsBoundHandlingRefWeather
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
        /// Constant power, read only when RadVarying is false. It defaults to 0, so an unedited
        /// boundary reports zero power.
        /// </summary>
        public double RadPower { get; set; }
        /// <summary>
        /// The on and off times of the constant power. Like RadPower, they are checked and reported
        /// only when RadVarying is false.
        /// </summary>
        public RRTimeGO RadTimeOn { get; set; }
        public RRTimeGO RadTimeOff { get; set; }
        public bool RadVarying { get; set; }
        /// <summary>
        /// Power as a step function of time, read only when RadVarying is true.
        /// </summary>
        public ConstFuncOfRRT<double> RadVariation { get; set; }

        /// <summary>
        /// Passes only the attribute to the base and sets none of the radiant heat properties, so
        /// they stay null or zero until assigned.
        /// </summary>
        protected CDBdHBottom(CanonicalTargetAttribute ct)
            :base(ct) { }


        public CDBdHBottom(string name, bool moist = false)
            : base(name, moist)
        {
            RadPower = 0;
            RadTimeOn = new RRTimeGO(0, 0, 0, 0);
            // The default off time differs from the on time only in its third argument.
            RadTimeOff = new RRTimeGO(0, 0, 3, 0);
            RadVarying = false;
            RadVariation = new ConstFuncOfRRT<double>(true);
            // Seeds the function with one point of power 0 at the zero time. Once RadVarying is
            // switched on, the report lists one row per point, starting with this one.
            RadVariation.AddChange(new RRTimeGO(0, 0, 0, 0), 0);
        }

        public override void CheckForComputation(List<string> errors)
        {
            base.CheckForComputation(errors);
            // Checks only the group that RadVarying selects. Each failing time adds its own copy
            // of the same message, so a constant setting with both times too early adds two
            // entries.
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
           
            // When varying, writes a heading row at curtab and then one row per function point,
            // one level deeper, with time and power formatted with units. When constant, writes
            // the power at curtab and the on and off times one level deeper.
            if (RadVarying)
            {
                listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.XI("f587a286-cd5f-4d5b-9120-0fc56111c243", "Infravärme:"), curtab));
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
                listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.XI("9583994d-df19-4011-b629-fc563c547d6c", "Infravärme: {0}"), VariableHandler.RadiationPowerConst.FormatWithUnit(RadPower)), curtab));
                listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.XI("cf38c4ce-d37a-49c6-bf27-27eede4381ee","På: {0}"), VariableHandler.EventTimeRRT.FormatWithUnit(RadTimeOn)), curtab + 1));
                listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.XI("3b162a7a-bc24-4cb2-92e8-3d1c8484d956","Av: {0}"), VariableHandler.EventTimeRRT.FormatWithUnit(RadTimeOff)), curtab + 1));
            }
        }
    }
}

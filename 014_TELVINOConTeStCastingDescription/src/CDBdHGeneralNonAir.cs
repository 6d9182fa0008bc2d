/*
 * Describes a boundary whose surrounding temperature and heat transfer coefficient are set
 * directly. Each is either constant or varying over time, and a varying temperature can also come
 * from a measurement channel. The TIsVarying and HTCIsVarying flags pick the active source, and
 * CheckForComputation and GetRepDescr follow the same choice: channel first, then the time table,
 * then the constant. Detach drops the link to the channel. Unlike the weather-based handlings, its
 * checks and report rows call no base method.
 */
using System;
using System.Collections.Generic;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.CastingDescription
{
    /// <summary>
    /// Varying conditions not against air: the surrounding temperature (constant, a time table or
    /// a measurement channel) and the heat transfer coefficient are given here, not by a weather.
    /// Allowed on every kind of boundary.
    /// </summary>
    [CanonicalTargetAttribute("BECBAC69-2389-45BE-805B-8C46342CCFA5", Scope.All)]
    public class CDBdHGeneralNonAir : CDAbsBoundHandling, ICDMChannelUser
    {
        public override bool CanYC { get { return true; } }
        public override bool CanNonYC { get { return true; } }
        public override bool CanMoving { get { return true; } }
        /// <summary>
        /// No strength or boundary-class requirement is tied to this handling.
        /// </summary>
        public override bool UsesFinStrength { get { return false; } }
        public override bool UsesBdClass { get { return false; } }

        public double Temp { get; set; }
        /// <summary>
        /// While TIsVarying is set, Temp is neither checked nor reported.
        /// </summary>
        public bool TIsVarying { get; set; }
        public LinearFuncOfRRT TVariation { get; set; }
        /// <summary>
        /// When set and TIsVarying is on, the channel's measured temperature replaces TVariation.
        /// </summary>
        public CDMeasurementChannel TChannel { get; set; }

        /// <summary>
        /// HTCIsVarying picks HTCVariation, a table of coefficient objects over time, over the
        /// single HTC.
        /// </summary>
        public HTCObject HTC { get; set; }
        public bool HTCIsVarying { get; set; }
        public ConstFuncOfRRT<HTCObject> HTCVariation { get; set; }

        protected CDBdHGeneralNonAir(CanonicalTargetAttribute ct) : base(ct) { }

        /// <summary>
        /// Constant values and the first point of each variation start alike (15 degrees and the
        /// default coefficient), so switching to varying keeps the result.
        /// </summary>
        public CDBdHGeneralNonAir(string name) : base(name)
        {
            Temp = 15.0;
            TIsVarying = false;
            TVariation = new LinearFuncOfRRT(true);
            TVariation.AddChange(new RRTimeGO(0, 0, 0, 0), 15.0);
            // No channel at the start, so a varying temperature uses TVariation until a channel is
            // assigned.
            TChannel = null;

            HTC = new HTCObject();
            HTCIsVarying = false;
            HTCVariation = new ConstFuncOfRRT<HTCObject>(true);
            HTCVariation.AddChange(new RRTimeGO(0, 0, 0, 0), new HTCObject());
        }

        /// <summary>
        /// Releases the channel's reference to this handling; calling it again does nothing.
        /// </summary>
        public override void Detach()
        {
            if (TChannel != null)
            {
                // The channel's reference manager is told before the field is cleared, because
                // clearing it first would lose the reference the call needs.
                TChannel.RefManager.Detach(this);
                TChannel = null;
            }
        }

        public override void CheckForComputation(List<string> errors)
        {
            // The check depends on the source: a table is checked for early events, and a channel
            // is checked for being in use and holding data. A constant temperature gets no check.
            if (TIsVarying)
            {
                if (TChannel == null)
                {
                    if (TVariation.IsBeforeOffset)
                        errors.Add(String.Format("{0} : {1}", Name, Xlator.X("Händelser före simuleringsstart")));
                }
                else if (!TChannel.Channel.IsUsed || TChannel.ResultingTemp.Data.Count == 0)
                    errors.Add(String.Format(Xlator.X("Randtyp {0} hänvisar till mätkanal {1} som saknar data eller är ej använd"), this.ToString(), TChannel.ToString()));
            }

            // A single message is added however many points are invalid, because Exists only
            // answers whether any point fails.
            if (HTCIsVarying)
            {
                if (HTCVariation.IsBeforeOffset)
                    errors.Add(String.Format("{0} : {1}", Name, Xlator.X("Händelser före simuleringsstart")));
                if (HTCVariation.Data.Exists(x => !x.Y.IsValid))
                    errors.Add(String.Format(Xlator.XI("0b241e4e-2527-47a1-a04a-869ce0611915", "Randtyp {0} har ogiltigt övergångstal."), this.ToString()));
            }
            else if (!HTC.IsValid)
                errors.Add(String.Format(Xlator.XI("0b241e4e-2527-47a1-a04a-869ce0611915", "Randtyp {0} har ogiltigt övergångstal."), this.ToString()));
        }

        /// <summary>
        /// Temperature rows come first, then coefficient rows. A constant coefficient adds its own
        /// rows through HTC.GetRepDescr.
        /// </summary>
        public override void GetRepDescr(List<MIReportTextRow> listrows, int curtab)
        {
            if (TIsVarying)
            {
                if (TChannel == null)
                {
                    listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.X("Temperatur:"), curtab));
                    foreach (FuncPointOfRRT<double> p in TVariation.Data)
                        listrows.Add(MIReportTextRow.GetTextParagraph(String.Format("{0} : {1}", VariableHandler.EventTimeRRT.FormatWithUnit(p.X), VariableHandler.T.FormatWithUnit(p.Y)), curtab + 1));
                }
                else
                    listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.X("Temperatur: Mätkanal ") + TChannel.Channel.Name.Name, curtab));
            }
            else
                listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.X("Temperatur: {0}"), VariableHandler.T.FormatWithUnit(Temp)), curtab));

            if (HTCIsVarying)
            {
                listrows.Add(MIReportTextRow.GetTextParagraph(VariableHandler.HTC.Name + ":", curtab));
                foreach (FuncPointOfRRT<HTCObject> p in HTCVariation.Data)
                    listrows.Add(MIReportTextRow.GetTextParagraph(String.Format("{0} : {1}", VariableHandler.EventTimeRRT.FormatWithUnit(p.X), p.Y.ToString()), curtab + 1));
            }
            else
                HTC.GetRepDescr(listrows, curtab);
        }
    }
}

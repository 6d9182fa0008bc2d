/*
 * Describes one named weather setting, made of air temperature, wind and an optional moisture and
 * pressure part, checks it before a computation and writes it into report rows. Air temperature
 * and wind each have a constant value and a time function, and the IsVarying flags pick which one
 * is used. Varying air temperature can instead come from a measurement channel. Moist exists only
 * when the constructor is asked for it, and its presence and its UseInitialDescription flag decide
 * which sections GetRepDescr writes.
 */
using System;
using System.Collections.Generic;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.MtrlManager;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.CastingDescription
{
    [CanonicalTarget("B082C7B7-2941-4CD7-8F0D-390DDF482063", Scope.dataLocaleDMP)]
    public class CDWeather : ICDMChannelUser
    {
        public NGName Name { get; private set; }
        /// <summary>
        /// Created once in the public constructor.
        /// </summary>
        public ReferenceManager<CDAbsBoundHandlingRefWeather> RefManager { get; private set; }

        public double AirTemp { get; set; }
        public bool ATIsVarying { get; set; }
        /// <summary>
        /// Used only when ATIsVarying is true and ATChannel is null; each point pairs a time with a
        /// temperature.
        /// </summary>
        public LinearFuncOfRRT ATVariation { get; private set; }
        /// <summary>
        /// Used together with ATIsVarying: it then replaces ATVariation in the report, and
        /// CheckForComputation checks it for data.
        /// </summary>
        public CDMeasurementChannel ATChannel { get; set; }

        public MMWindDescr WindStrength { get; set; }
        public bool WSIsVarying { get; set; }
        public ConstFuncOfRRT<MMWindDescr> WSVariation { get; private set; }

        public CDWeatherME Moist { get; private set; }

        protected CDWeather(CanonicalTargetAttribute ct) //Deserialization constructor.
        {
            this.Moist = null;
        }
        public CDWeather(String name, bool hasmoistext)
        {
            this.Name = new NGName(name);
            this.RefManager = new ReferenceManager<CDAbsBoundHandlingRefWeather>();

            this.AirTemp = 15d;
            this.ATIsVarying = false;
            // Each time function starts with one point at time zero that holds the same value as
            // its constant, so turning on ATIsVarying or WSIsVarying gives the same weather until
            // points are edited.
            this.ATVariation = new LinearFuncOfRRT(true);
            this.ATVariation.AddChange(new RRTimeGO(0, 0, 0, 0), 15d);
            // WindStrength and the first WSVariation point are two separate MMWindDescr objects,
            // each built from the wind database default.
            this.WindStrength = new MMWindDescr(MtrlCenter.Instance.WindDB.DefObject);
            this.WSIsVarying = false;
            this.WSVariation = new ConstFuncOfRRT<MMWindDescr>(true);
            this.WSVariation.AddChange(new RRTimeGO(0, 0, 0, 0), new MMWindDescr(MtrlCenter.Instance.WindDB.DefObject));
            this.ATChannel = null;
            // Without hasmoistext, Moist stays null, and both the moisture checks and the moisture
            // report section are skipped.
            if (hasmoistext)
            {
                this.Moist = new CDWeatherME();
            }
        }
        /// <summary>
        /// Reports problems by adding messages to errors rather than throwing. The channel check
        /// runs only when ATIsVarying is true and a channel is assigned. It fails if the channel is
        /// unused or its resulting temperature has no data points. Moist then adds its own checks
        /// and receives this weather as context.
        /// </summary>
        public void CheckForComputation(List<String> errors)
        {
            if (this.ATIsVarying && this.ATChannel != null)
            {
                if (!ATChannel.Channel.IsUsed || ATChannel.ResultingTemp.Data.Count == 0)
                {
                    errors.Add(String.Format(Xlator.XI("0fcb0fbd-2635-4d1b-9482-caed8178aef4", "Väderdefinition {0} hänvisar till mätkanal {1} som saknar data eller är ej använd"), this.ToString(), ATChannel.ToString()));
                }
            }

            if (this.Moist != null)
            {
                this.Moist.CheckForComputation(errors, this);
            }
        }

        public override string ToString()
        {
            return Name.Name;
        }
        public void GetRepDescr(List<MIReportTextRow> listrows, int curtab)
        {
            // Air temperature and wind are written only when there is no moisture part or it asks
            // for the initial description; otherwise only Moist's rows appear.
            if (Moist == null || Moist.UseInitialDescription)
            {
                #region Air temperature
                if (ATIsVarying)
                {
                    if (ATChannel == null)
                    {
                        listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.XI("1ca3763f-b60e-457c-9434-b42fdc1019cd", "Lufttemperatur:"), curtab));
                        // Writes one indented row per function point, time then temperature, in
                        // the order of ATVariation.Data.
                        foreach (FuncPointOfRRT<double> p in ATVariation.Data)
                        {
                            listrows.Add(MIReportTextRow.GetTextParagraph(String.Format("{0} : {1}",
                                VariableHandler.EventTimeRRT.FormatWithUnit(p.X), VariableHandler.AirTemp.FormatWithUnit(p.Y)), curtab + 1));
                        }
                    }
                    else
                    {
                        // With a channel, only the channel name is reported, not its data.
                        listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.XI("82385d50-5492-41a2-ada3-6f2d20cefa60", "Lufttemperatur: Mätkanal ") + ATChannel.Channel.Name.Name, curtab));
                    }
                }
                else
                {
                    listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.XI("86849259-8d7e-4365-a9c3-c7c186c65f42", "Lufttemperatur: {0}"), VariableHandler.AirTemp.FormatWithUnit(this.AirTemp)), curtab));
                }
                #endregion

                #region Wind
                if (WSIsVarying)
                {
                    listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.XI("87c90033-dec5-42ff-b2c8-b5f8cb264f3a", "Vindstyrka:"), curtab));
                    foreach (FuncPointOfRRT<MMWindDescr> p in WSVariation.Data)
                    {
                        listrows.Add(MIReportTextRow.GetTextParagraph(String.Format("{0} : {1}",
                            VariableHandler.EventTimeRRT.FormatWithUnit(p.X), p.Y.EditObj.ToString()), curtab + 1));
                    }
                }
                else
                {
                    listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.XI("8628bc0e-a158-4a21-a69f-b739014a8f1f", "Vindstyrka: {0}"), WindStrength.EditObj.ToString()), curtab));
                }
                #endregion
            }

            #region Moisture and pressure
            // Moisture and pressure rows are added whenever Moist exists, whatever
            // UseInitialDescription says.
            if (Moist != null)
            {
                Moist.GetRepDescr(listrows, curtab);
            }
            #endregion
        }
    }
}

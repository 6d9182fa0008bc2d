using System.Collections.Generic;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.MtrlManager;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.CastingDescription
{
    /// <summary>
    ///   Beskriver inverkan av miljön
    /// </summary>
    [CanonicalTarget("491C94BB-C595-45B0-828E-D404102019E3", Scope.TYC | Scope.REP | Scope.LIB)]
    public class CDWeatherME
    {
        /// <summary>
        ///   Sant om initialt scenario används
        /// </summary>
        public bool UseInitialDescription { get; set; }

        /// <summary>
        ///   Initialt RH 
        /// </summary>
        public double RH { get; set; }

        /// <summary>
        ///   Sant ifall RH varierar med tiden
        /// </summary>
        public bool RHIsVarying { get; set; }

        /// <summary>
        ///   Tidsvariation av RH
        /// </summary>
        public LinearFuncOfRRT RHVariation { get; set; }

        /// <summary>
        ///   Sant om klimatdata används
        /// </summary>
        public bool UseClimateTown { get; set; }

        /// <summary>
        ///   Klimatdataförskjutning från startpunkten
        /// </summary>
        public double StartClimateDelayDays { get; set; }

        /// <summary>
        ///   Vald stad för beräkning av klimatdata
        /// </summary>
        public MMClimateTownDescr ClimateTown { get; set; }

        /// <summary>
        ///   Eventuell differens som ska läggas på klimatvärden
        /// </summary>
        public MClimateDiff ClimateDiff { get; set; }

        /// <summary>
        ///   Skyddad initierare från serialisering
        /// </summary>
        /// <param name="cta">Kanonisk typ</param>
        protected CDWeatherME(CanonicalTargetAttribute cta)
        {
            // The serialization constructor creates ClimateDiff as well, so it is non-null even if
            // the stored data lacks it.
            ClimateDiff = new MClimateDiff();
        } //CDWeatherME

        /// <summary>
        ///   Initierare från gränssnitt
        /// </summary>
        public CDWeatherME()
        {
            UseInitialDescription = true;
            RH = 80.0;
            RHIsVarying = false;
            RHVariation = new LinearFuncOfRRT(true);
            RHVariation.AddChange(new RRTimeGO(0, 0, 0, 0), 80.0);
            UseClimateTown = true;
            // The climate data starts 7 days after the starting point by default.
            StartClimateDelayDays = 7;
            ClimateTown =
                new MMClimateTownDescr(MtrlCenter.Instance.ClimateTownDB.DefObject);
            ClimateDiff = new MClimateDiff();
        } //CDWeatherME

        /// <summary>
        ///   Konsistenskontroll av de ingående värdena
        /// </summary>
        /// <param name="errors">Fel i värdemängden</param>
        /// <param name="owner">Detta klimats ägare</param>
        public void CheckForComputation(List<string> errors, CDWeather owner)
        {
            // At least one source, the initial description or the climate data, must be enabled.
            // Enabling both is allowed.
            if (!UseInitialDescription &&
                !UseClimateTown)
            {
                errors.Add(string.Format(Xlator.X("Väderdefinition {0} måste använda intialbeskrivning eller klimatdata"),
                                         owner.ToString()));
            } //if
        } //CheckForComputation

        /// <summary>
        ///   Hämta rapportbeskrivningen för denna handling
        /// </summary>
        /// <param name="listrows">Rapportraderna som denna handling bidrar med</param>
        /// <param name="curtab">Nuvarande indrag</param>
        public void GetRepDescr(List<MIReportTextRow> listrows, int curtab)
        {
            if (UseInitialDescription)
            {
                if (RHIsVarying)
                {
                    listrows.Add(MIReportTextRow.GetTextParagraph(VariableHandler.RH.Name + ":", curtab));
                    foreach (var p in RHVariation.Data)
                    {
                        listrows.Add(
                            MIReportTextRow.GetTextParagraph(
                                string.Format("{0} : {1}", VariableHandler.EventTimeRRT.FormatWithUnit(p.X),
                                              VariableHandler.RH.FormatWithUnit(p.Y)), curtab + 1));
                    } //foreach
                } //if
                else
                {
                    listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(VariableHandler.RH.Name + ": {0}",
                                                                                VariableHandler.RH.FormatWithUnit(RH)),
                                                                  curtab));
                } //else
            } //if
            if (UseClimateTown)
            {
                // The delay row appears only when the initial description also applies. With
                // climate data alone, no delay is reported.
                if (UseInitialDescription)
                {
                    listrows.Add(
                        MIReportTextRow.GetTextParagraph(
                            string.Format(VariableHandler.StartClimateDelayDays.Name + " {0}",
                                          VariableHandler.StartClimateDelayDays.FormatWithUnit(StartClimateDelayDays)),
                            curtab));
                } //if
                listrows.Add(
                    MIReportTextRow.GetTextParagraph(
                        Xlator.X("Klimatdata (baseat på öppna data från SMHI): "), curtab + 1));
                ClimateTown.GetRepDescr(listrows, curtab + 1);
                ClimateDiff.GetRepDescr(listrows, curtab + 1);
            } //if
        } //GetRepDescr
    } //CDWeatherME
} //TELVINO.ConTeSt.CastingDescription

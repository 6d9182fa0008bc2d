/*
 * Holds the post-treatment climate settings for three stages: tight house, drying climate and
 * indoor climate. Each stage has an enable flag and a start time. The drying and indoor stages
 * also hold either an absolute value or a difference for their climate quantities. The public
 * constructor enables everything with default values. CheckForComputation appends an error for
 * each enabled stage that starts before the simulation offset, and for each enabled pair out of
 * the order tight house, drying, indoor. GetRepDescr writes a headline row for each enabled stage
 * and indented detail rows beneath it.
 */
using System.Collections.Generic;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.CastingDescription
{
    /// <summary>
    ///   Beskriver de mätpunkter som används för beskrivning av klimatdata
    /// </summary>
    [CanonicalTarget("6618BA61-E401-4ECD-95BF-1FDB993BA7BF", Scope.TYC | Scope.REP | Scope.LIB)]
    public class CDAbsHandlingRefWeatherME
    {
        /// <summary>
        ///   Sant om tätt-hus efterbehandling används
        /// </summary>
        public bool UseTightHouse { get; set; }

        /// <summary>
        ///   Starttidpunkt för tätt-hus efterbehandling
        /// </summary>
        public RRTimeGO TightHouseStartTime { get; set; }

        /// <summary>
        ///   Sant om torkklimatefterbehandling ska tillämpas
        /// </summary>
        public bool UseDrying { get; set; }

        /// <summary>
        ///   Starttid för torkklimatefterbehandling
        /// </summary>
        public RRTimeGO DryingStartTime { get; set; }

        /// <summary>
        ///   Sant om förhöjd temperatur ska användas i efterbehandlingsklimatet
        /// </summary>
        public bool UseDryingTemp { get; set; }

        /// <summary>
        ///   Förhöjd temperatur i efterbehandlingsklimatet
        /// </summary>
        public double DryingTemp { get; set; }

        /// <summary>
        ///   Förhöjning av temperaturen från miljö till efterbehandlingsklimat
        /// </summary>
        public double DryingTempDiff { get; set; }

        /// <summary>
        ///   Sant om reducerad RH ska användas i efterbehandlingsklimat
        /// </summary>
        public bool UseDryingRH { get; set; }

        /// <summary>
        ///   Reducerad RH i efterbehandlingsklimat
        /// </summary>
        public double DryingRH { get; set; }

        /// <summary>
        ///   Reducerad ångkoncentration i efterbehandlingsklimat
        /// </summary>
        public double DryingVCDiff { get; set; }

        /// <summary>
        ///   Sant om inomhusklimat efterbehandling används
        /// </summary>
        public bool UseIndoor { get; set; }

        /// <summary>
        ///   Start av inomhusklimat
        /// </summary>
        public RRTimeGO IndoorStartTime { get; set; }

        /// <summary>
        ///   Inomhus temperatur
        /// </summary>
        public double IndoorTemp { get; set; }

        /// <summary>
        ///   Sant om reducerad RH används för inomhusklimatet
        /// </summary>
        public bool UseIndoorRH { get; set; }

        /// <summary>
        ///   Inomhus RH
        /// </summary>
        public double IndoorRH { get; set; }

        /// <summary>
        ///   Reducering av ångkoncentration för inomhusklimat
        /// </summary>
        public double IndoorVCDiff { get; set; }

        /// <summary>
        ///   Skyddad initieringscontrollant för serialisering
        /// </summary>
        /// <param name="cta">Kanonisk typ</param>
        protected CDAbsHandlingRefWeatherME(CanonicalTargetAttribute cta)
        {
        } //CDAbsHandlingRefWeatherME

        /// <summary>
        ///   Initierare från gränssnitt
        /// </summary>
        public CDAbsHandlingRefWeatherME()
        {
            // By default all three stages are enabled.
            UseTightHouse = true;
            TightHouseStartTime = new RRTimeGO(0, 3, 0, 0);
            UseDrying = true;
            DryingStartTime = new RRTimeGO(0, 4, 0, 0);
            // UseDryingRH is true, so reports show DryingRH 60.0 and DryingVCDiff -2.0 stays
            // unused until the flag is cleared.
            UseDryingRH = true;
            DryingRH = 60.0;
            DryingVCDiff = -2.0;
            // UseDryingTemp is true, so DryingTemp 20.0 is reported rather than DryingTempDiff
            // 10.0.
            UseDryingTemp = true;
            DryingTempDiff = 10.0;
            DryingTemp = 20.0;
            UseIndoor = true;
            IndoorStartTime = new RRTimeGO(1, 0, 0, 0);
            IndoorTemp = 20.0;
            // Likewise, IndoorRH 50.0 is reported and IndoorVCDiff -2.0 is only a fallback.
            UseIndoorRH = true;
            IndoorRH = 50.0;
            IndoorVCDiff = -2.0;
        } //CDAbsHandlingRefWeatherME

        /// <summary>
        ///   Genomför konsistenskontrollen för de ingående värdena
        /// </summary>
        /// <param name="errors">Fel som upptäckts i klimatdata</param>
        /// <param name="name">Namn på klimatroten</param>
        public void CheckForComputation(List<string> errors, string name)
        {
            // Start time checks: each enabled stage whose start time IsBeforeOffset adds one
            // error, and a disabled stage is never checked even if its time is earlier.
            if (UseTightHouse &&
                TightHouseStartTime.IsBeforeOffset)
            {
                errors.Add(string.Format("{0} : {1}", name,
                                         Xlator.X("Tätt hus före simuleringsstart")));
            } //if
            if (UseDrying &&
                DryingStartTime.IsBeforeOffset)
            {
                errors.Add(string.Format("{0} : {1}", name,
                                         Xlator.X("Torkklimat före simuleringsstart")));
            } //if
            if (UseIndoor &&
                IndoorStartTime.IsBeforeOffset)
            {
                errors.Add(string.Format("{0} : {1}", name,
                                         Xlator.X("Inomhusklimat före simuleringsstart")));
            } //if
            // Ordering checks compare RelTotalHours pairwise and use >=, so equal start times also
            // count as wrong order. For example, if tight house and drying report the same hours,
            // "Torkklimat före tätt hus" is added. Each pair is checked only when both stages are
            // enabled. With tight house disabled, drying against indoor is still checked, and
            // several errors can come from one call.
            if (UseTightHouse &&
                UseDrying &&
                TightHouseStartTime.RelTotalHours >=
                DryingStartTime.RelTotalHours)
            {
                errors.Add(string.Format("{0} : {1}", name,
                                         Xlator.X("Torkklimat före tätt hus")));
            } //if
            if (UseTightHouse &&
                UseIndoor &&
                TightHouseStartTime.RelTotalHours >= IndoorStartTime.RelTotalHours)
            {
                errors.Add(string.Format("{0} : {1}", name, Xlator.X("Inomhusklimat före tätt hus")));
            } //if
            if (UseIndoor &&
                UseDrying &&
                DryingStartTime.RelTotalHours >= IndoorStartTime.RelTotalHours)
            {
                errors.Add(string.Format("{0} : {1}", name,
                                         Xlator.X("Inomhusklimat före torkklimat")));
            } //if
        } //CheckForComputation

        /// <summary>
        ///   Hämta rapportbeskrivningen
        /// </summary>
        /// <param name="listrows">Rapportrader</param>
        /// <param name="curtab">Nuvarande indrag</param>
        public void GetRepDescr(List<MIReportTextRow> listrows, int curtab)
        {
            // Headline rows for each stage use curtab; the climate values under a stage use curtab
            // + 1, so they appear nested beneath it.
            if (UseTightHouse)
            {
                listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.X("Tätt hus fr.o.m. {0}"),
                                                                            VariableHandler.
                                                                                TightHouseStartTime.Format(
                                                                                    TightHouseStartTime)),
                                                              curtab));
            } //if
            if (UseDrying)
            {
                // The drying start time is formatted with the same TightHouseStartTime formatter
                // as the tight house row.
                listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.X("Torkklimat fr.o.m. {0}"),
                                                                            VariableHandler.
                                                                                TightHouseStartTime.Format(
                                                                                    DryingStartTime)),
                                                              curtab));

                // Exactly one temperature row is written: the absolute DryingTemp when
                // UseDryingTemp is set, otherwise DryingTempDiff labelled as a difference.
                if (UseDryingTemp)
                {
                    listrows.Add(
                        MIReportTextRow.GetTextParagraph(
                            string.Format(VariableHandler.T.Name + " : {0}",
                                          VariableHandler.TDiff.FormatWithUnit(DryingTemp)),
                            curtab + 1));
                } //if
                else
                {
                    listrows.Add(
                        MIReportTextRow.GetTextParagraph(
                            string.Format(VariableHandler.TDiff.Name + " : {0}",
                                          VariableHandler.TDiff.FormatWithUnit(DryingTempDiff)),
                            curtab + 1));
                } //else
                // Exactly one humidity row: DryingRH when UseDryingRH is set, otherwise the vapour
                // concentration difference DryingVCDiff.
                if (UseDryingRH)
                {
                    listrows.Add(
                        MIReportTextRow.GetTextParagraph(
                            string.Format(VariableHandler.RH.Name + " : {0}",
                                          VariableHandler.RH.FormatWithUnit(DryingRH)),
                            curtab + 1));
                } //if
                else
                {
                    listrows.Add(
                        MIReportTextRow.GetTextParagraph(
                            string.Format(VariableHandler.VCDiff.Name + " : {0}",
                                          VariableHandler.VCDiff.FormatWithUnit(DryingVCDiff)),
                            curtab + 1));
                } //else
            } //if
            if (UseIndoor)
            {
                // The indoor start time is formatted through the TightHouseStartTime formatter as
                // well.
                listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.X("Inomhusklimat fr.o.m. {0}"),
                                                                            VariableHandler.
                                                                                TightHouseStartTime.Format(
                                                                                    IndoorStartTime)),
                                                              curtab));

                // Indoor temperature is always reported as an absolute value; unlike drying, there
                // is no difference alternative.
                listrows.Add(
                    MIReportTextRow.GetTextParagraph(
                        string.Format(VariableHandler.T.Name + " : {0}",
                                      VariableHandler.TDiff.FormatWithUnit(IndoorTemp)),
                        curtab + 1));

                // Chooses between IndoorRH and IndoorVCDiff the same way as for drying, giving one
                // row.
                if (UseIndoorRH)
                {
                    listrows.Add(
                        MIReportTextRow.GetTextParagraph(
                            string.Format(VariableHandler.RH.Name + " : {0}",
                                          VariableHandler.RH.FormatWithUnit(IndoorRH)),
                            curtab + 1));
                } //if
                else
                {
                    listrows.Add(
                        MIReportTextRow.GetTextParagraph(
                            string.Format(VariableHandler.VCDiff.Name + " : {0}",
                                          VariableHandler.VCDiff.FormatWithUnit(IndoorVCDiff)),
                            curtab + 1));
                } //else
            } //if
        } //GetRepDescr
    } //CDAbsHandlingRefWeatherME
} //TELVINO.ConTeSt.CastingDescription

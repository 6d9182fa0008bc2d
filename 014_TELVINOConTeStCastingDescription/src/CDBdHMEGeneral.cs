using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.CastingDescription
{
    /// <summary>
    ///   Allmänt randvillkor för fukt
    /// </summary>
    [CanonicalTarget("5712958A-DE28-473B-A029-A11E3AD56200", Scope.TYC | Scope.REP | Scope.LIB)]
    public class CDBdHMEGeneral : CDAbsMEBoundHandling
    {
        /// <summary>
        ///   RH i detta randplan
        /// </summary>
        public double RH { get; set; }

        /// <summary>
        ///   Sant om RH varierar med tiden
        /// </summary>
        public bool RHIsVarying { get; set; }

        /// <summary>
        ///   Tidsvariationen av RH
        /// </summary>
        public LinearFuncOfRRT RHVariation { get; set; }

        /// <summary>
        ///   Sant om randplanet är fuktsäkert
        /// </summary>
        public bool IsSealed { get; set; }

        /// <summary>
        ///   Ytans fukttransportmotstånd om den inte är tillräckligt bra
        /// </summary>
        public double Z { get; set; }

        /// <summary>
        ///   Sant om fukttransportmotstånd varierar med tiden
        /// </summary>
        public bool ZIsVarying { get; set; }

        /// <summary>
        ///   Variation av fukttransportmotstånd med tiden
        /// </summary>
        public ConstFuncOfRRT<double> ZVariation { get; set; }

        /// <summary>
        ///   Skyddad initierare från serialiseringsfunktion
        /// </summary>
        /// <param name="ct">Kanonisk typ</param>
        protected CDBdHMEGeneral(CanonicalTargetAttribute ct) : base(ct)
        {
        } //CDBdHMEGeneral

        /// <summary>
        ///   Initierare från gränssnitt
        /// </summary>
        public CDBdHMEGeneral(string name) : base(name)
        {
            // The constant RH and the first point of the variation both start at 80, so switching
            // RHIsVarying on does not change the initial value.
            RH = 80;
            RHIsVarying = false;
            RHVariation = new LinearFuncOfRRT(true);
            RHVariation.AddChange(new RRTimeGO(0, 0, 0, 0), 80);
            // Z and its variation likewise both start at 2e6.
            Z = 2e6;
            ZIsVarying = false;
            // The constant value and the time function are both kept; the IsVarying flags pick one
            // at use and at report time, and the other is left untouched.
            ZVariation = new ConstFuncOfRRT<double>(true);
            ZVariation.AddChange(new RRTimeGO(0, 0, 0, 0), 2e6);
        } //CDBdHMEGeneral

        /// <summary>
        ///   Genomför konsistenskontrollen av de ingående värdena
        /// </summary>
        /// <param name="errors">Fel som upptäcks vid konsistenskontrollen</param>
        public override void CheckForComputation(System.Collections.Generic.List<string> errors)
        {
        } //CheckForComputation

        /// <summary>
        ///   Hämta rapportbeskirvningen
        /// </summary>
        /// <param name="listrows">Listan med rapportrader som påverkas av detta randvillkor</param>
        /// <param name="curtab">Nuvarande indrag</param>
        public override void GetRepDescr(System.Collections.Generic.List<MIReportTextRow> listrows, int curtab)
        {
            // Varying values are listed as one row per change point, indented one level under a
            // header. Constant values take a single row.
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
            if (ZIsVarying)
            {
                listrows.Add(MIReportTextRow.GetTextParagraph(VariableHandler.ZMoist.Name + ":", curtab));
                foreach (var p in ZVariation.Data)
                {
                    listrows.Add(
                        MIReportTextRow.GetTextParagraph(
                            string.Format("{0} : {1}", VariableHandler.EventTimeRRT.FormatWithUnit(p.X),
                                          VariableHandler.ZMoist.FormatWithUnit(p.Y)), curtab + 1));
                } //foreach
            } //if
            else
            {
                listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(VariableHandler.ZMoist.Name + ": {0}",
                                                                            VariableHandler.ZMoist.FormatWithUnit(Z)),
                                                              curtab));
            } //else
        } //GetRepDescr
    } //CDBdHMEGeneral
} //TELVINO.ConTeSt.CastingDescription

using System.Collections.Generic;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.StructureGeometry;

namespace TELVINO.ConTeSt.CastingDescription
{
    /// <summary>
    ///   Absrakt bas för randklasser för betongpåfyllning
    /// </summary>
    [CanonicalTargetAttribute("E7167094-E5AA-44E0-A725-BF5E80F6206E", Scope.TYC | Scope.REP | Scope.LIB)]
    public abstract class CDAbsBound
    {
        /// <summary>
        ///   Möjliga utseendetyper
        /// </summary>
        [CanonicalTargetAttribute("3C6C0834-2068-401B-8353-88F04B514C9C", Scope.TYC | Scope.REP | Scope.LIB)]
        public enum BoundVisibility
        {
            /// <summary>
            ///   Osynlig
            /// </summary>
            Invisible,

            /// <summary>
            ///   Synlig från förutbestämd tidpunkt
            /// </summary>
            VisibleFrom,

            /// <summary>
            ///   Synlig till förutbestämd tidpunkt
            /// </summary>
            VisibleUntil,

            /// <summary>
            ///   Synlig under förutbestämd tidsperiod
            /// </summary>
            VisibleBetween,

            /// <summary>
            ///   Synlig under hela processen
            /// </summary>
            Visible,

            /// <summary>
            ///   Felaktig synlighetstyp (betongpåfyllning som överlappar i tid)
            /// </summary>
            Incompatible
        };

        /// <summary>
        /// Stores the raw visibility choice; nothing here checks that it matches TimeFrom and
        /// TimeUntil, so VisibilityDescr shows whatever combination has been set.
        /// </summary>
        private BoundVisibility theVisibility;
        private double timeFrom;
        private double timeUntil;
        private CDAbsBoundHandling theHandling;

        /// <summary>
        ///   Begärd absolut geometri
        /// </summary>
        public abstract SGAbsBound AbsBoundary { get; }

        /// <summary>
        ///   Begärt utseende
        /// </summary>
        public BoundVisibility Visibility
        {
            get { return theVisibility; }
            set { theVisibility = value; }
        } //Visibility

        /// <summary>
        ///   Begärd starttid för synlighet
        /// </summary>
        public double TimeFrom
        {
            get { return timeFrom; }
            set { timeFrom = value; }
        } //TimeFrom

        /// <summary>
        ///   Begärd sluttid för synlighet
        /// </summary>
        public double TimeUntil
        {
            get { return timeUntil; }
            set { timeUntil = value; }
        } //TimeUntil

        /// <summary>
        ///   Referera till randhantering 
        /// </summary>
        public CDAbsBoundHandling Handling
        {
            get { return theHandling; }
            set { theHandling = value; }
        } //Handling

        /// <summary>
        ///   Referens till ägaren av denna randklass
        /// </summary>
        public CDBlock Block { get; private set; }

        /// <summary>
        ///   Skyddad initierare från serialisering
        /// </summary>
        /// <param name="ct">Kanonisk typ</param>
        protected CDAbsBound(CanonicalTargetAttribute ct)
        {
        } //CDAbsBound

        /// <summary>
        ///   Initierare
        /// </summary>
        /// <param name="b">Blocket som denna randklass knyts till</param>
        public CDAbsBound(CDBlock b)
        {
            // A new boundary starts with no handling, so Detach and GetRepDescr do nothing until
            // one is assigned.
            theHandling = null;
            // Block can only be set here, so a boundary built through the serialization
            // constructor leaves it at whatever deserialization restores.
            Block = b;
        } //CDAbsBound

        /// <summary>
        ///   Beskriver visningen av starttiden
        /// </summary>
        public string TimeFromString
        {
            get
            {
                // Written as !(x >= 0) so that NaN takes this branch along with negative times.
                // Any such time is shown as the leveling text instead of an hour value.
                if (!(TimeFrom >= 0))
                {
                    return Xlator.X("avjämning");
                } //if
                else
                {
                    // Two decimals with an hour suffix, for example 3.456 becomes "3.46(h)" under
                    // an invariant-style number format.
                    return string.Format("{0:F2}(h)", TimeFrom);
                } //else
            } //get
        } //TimeFromString

        /// <summary>
        ///   Beskriver visningen av sluttiden
        /// </summary>
        public string TimeUntilString
        {
            get
            {
                // Same NaN-inclusive test as TimeFromString, but on the field rather than the
                // property; the two read the same value.
                if (!(timeUntil >= 0))
                {
                    return Xlator.X("avjämning");
                } //if
                else
                {
                    return string.Format("{0:F2}(h)", TimeUntil);
                } //else
            } //get
        } //TimeUntilString

        /// <summary>
        ///   Förståeligt namn för synlighetsvalet
        /// </summary>
        public string VisibilityDescr
        {
            get
            {
                // Each case picks which of the time strings to show. VisibleFrom ignores TimeUntil
                // and VisibleUntil ignores TimeFrom.
                switch (Visibility)
                {
                    case BoundVisibility.Invisible:
                        return Xlator.XI("5bf7488d-cee9-4e1c-96b5-2fba491215bb",
                                         "Osynlig (full termisk kontakt)");
                    case BoundVisibility.VisibleFrom:
                        return
                            string.Format(
                                Xlator.XI("c9447a0f-cd68-48ac-a488-e8328c5dfd70",
                                          "Från {0}"), TimeFromString);
                    case BoundVisibility.VisibleUntil:
                        return string.Format(Xlator.XI("3bab869b-1bea-45cd-ae2d-b0df82d9ece3", "Till {0}"), TimeUntilString);
                    case BoundVisibility.VisibleBetween:
                        return string.Format(Xlator.XI("74f97479-d1d1-4a8b-8193-0f4807f0c24f", "Från {0} till {1}"),
                                             TimeFromString, TimeUntilString);
                    case BoundVisibility.Visible:
                        return Xlator.XI("3695c5e0-8b2b-457e-bdc1-8ed9c04c00e5", "Alltid");
                    case BoundVisibility.Incompatible:
                        return Xlator.XI("e5d353c9-7e54-4bca-99b5-ec7a06123ff8", "Fel: betongpåfyllning överlappar i tid");
                    // Unreachable for the declared values; it covers casts of out-of-range
                    // integers to the enum.
                    default:
                        return "";
                } //switch
            } //get
        } //VisibilityDescr

        /// <summary>
        ///   Omvärdering av synlighet vid förändrade omständigheter
        /// </summary>
        /// <param name="isfree">Sant om denna randklass är fri för fullständig detach</param>
        public virtual void CheckVisibility(bool isfree)
        {
            // Uses the non-short-circuit &; both operands are plain bools, so the result matches
            // &&.
            if (Visibility == BoundVisibility.Invisible &
                isfree)
            {
                // Detach from the handling's reference manager first, then drop the reference, so
                // the manager never keeps a boundary that no longer points back to it.
                if (Handling != null)
                {
                    Handling.RefManager.Detach(this);
                } //if
                Handling = null;
            } //if
        } //CheckVisibility

        /// <summary>
        ///   Beskriv randklassen
        /// </summary>
        /// <returns>Strängbeskrivning</returns>
        public override string ToString()
        {
            // Goes through AbsBoundary, so subclasses that return null there would throw here.
            return AbsBoundary.Block.Name.Name + ":" + AbsBoundary.Name.Name;
        } //ToString

        /// <summary>
        ///   Detach-metod vid radering
        /// </summary>
        public virtual void Detach()
        {
            // Repeated calls are harmless. After the first call Handling is null and nothing
            // further happens.
            if (Handling != null)
            {
                Handling.RefManager.Detach(this);
                Handling = null;
            }
        } //Detach

        /// <summary>
        ///   Hämta rapportbeskrivning för denna randklass
        /// </summary>
        /// <param name="listrows">Lista med rapportrader som höjs med denna randklass</param>
        /// <param name="curtab">Nuvarande indrag</param>
        /// <param name="isyc">Sant om block-bocket är beräknat</param>
        public virtual void GetRepDescr(List<MIReportTextRow> listrows, int curtab, bool isyc)
        {
            // Boundaries without a handling add no row to the report.
            if (theHandling != null)
            {
                listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.XI("d1f65e2e-b06d-42c3-a008-1a9e76399274", "Randtyp : {0}"), theHandling.ToString()), curtab));
            } //if
        } //GetRepDescr
    } //CDAbsBound
} //TELVINO.ConTeSt.CastingDescription

using System.Collections.Generic;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.StructureGeometry;

namespace TELVINO.ConTeSt.CastingDescription
{
    /// <summary>
    ///   Beskrivning av randklass som refererar till en randklass i geometrin.
    /// </summary>
    [CanonicalTarget("C9575293-1A75-427B-965C-10DC287AB038", Scope.TYC | Scope.REP | Scope.LIB)]
    public class CDCompoundBound : CDAbsBound
    {
        /// <summary>
        /// The geometry boundary is fixed at construction; there is no setter.
        /// </summary>
        private SGCompoundBound theBoundary;
        private CDReqBdClass reqBdClass;

        /// <summary>
        ///   Begärd randklass
        /// </summary>
        public SGCompoundBound TheBoundary
        {
            get { return theBoundary; }
        } //TheBoundary

        /// <summary>
        ///   Begärd absolut geometri
        /// </summary>
        public override SGAbsBound AbsBoundary
        {
            get { return theBoundary; }
        } //AbsBoundary

        /// <summary>
        ///   Krav som ställs på randen
        /// </summary>
        public CDReqBdClass ReqBdClass
        {
            get { return reqBdClass; }
        } //ReqBdClass

        /// <summary>
        ///   Skyddad initierare som används vid serialisering
        /// </summary>
        /// <param name="ct">Kanonisk typ</param>
        protected CDCompoundBound(CanonicalTargetAttribute ct) : base(ct)
        {
        } //CDCompoundBound

        /// <summary>
        ///   Initierare
        /// </summary>
        /// <param name="b">Den begärda sammansatta randklassen</param>
        /// <param name="cdb">Blocket som denna sammansatta randklass opereras på</param>
        public CDCompoundBound(SGCompoundBound b, CDBlock cdb) : base(cdb)
        {
            theBoundary = b;
            // Each compound boundary owns its own requirement object, created fresh here and not
            // shared.
            reqBdClass = new CDReqBdClass();
        } //CDCompoundBound

        /// <summary>
        ///   För sammansatta block sker ingen automatisk värdering
        /// </summary>
        /// <param name="isfree">Om randklassen ej används kan den raderas</param>
        public override void CheckVisibility(bool isfree)
        {
        } //CheckVisibility

        /// <summary>
        ///   Beskriv block-randklassen i redigeringsytan
        /// </summary>
        /// <returns>Strängbeskrivning</returns>
        public override string ToString()
        {
            return TheBoundary.Block.Name.Name + ":" + TheBoundary.Name.Name;
        } //ToString

        /// <summary>
        ///   Skriv ut deskriptionen i rapportsammanställningen
        /// </summary>
        /// <param name="listrows">Lista med modulrader som påverkas</param>
        /// <param name="curtab">Nuvarande indentering</param>
        /// <param name="isyc">Sant om block-blocket innehåller ett beräknat block</param>
        public override void GetRepDescr(List<MIReportTextRow> listrows, int curtab, bool isyc)
        {
            // Requirements are reported only for a computed block and only when they are in use.
            // The base handling row follows either way.
            if (isyc && reqBdClass.IsUsed)
            {
                listrows.Add(
                    MIReportTextRow.GetTextParagraph(Xlator.XI("d980c6b9-8fab-4168-95c3-a499def0c965", "Föreskrivna krav"),
                                                     curtab));

                reqBdClass.GetRepDescr(listrows, curtab + 1);
            }
            base.GetRepDescr(listrows, curtab, isyc);
        } //GetRepDescr
    } //CDCompoundBound
} //TELVINO.ConTeSt.CastingDescription

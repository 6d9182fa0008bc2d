using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.MtrlManager;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.StructureGeometry;

namespace TELVINO.ConTeSt.CastingDescription
{
    /// <summary>
    ///   Beskrivning av blocktypen isoleringsmaterial
    /// </summary>
    [CanonicalTarget("1EA875CB-E00B-4AA5-80A5-25A891FF302E", Scope.TYC | Scope.REP | Scope.LIB)]
    public class CDBlHInsMtrl : CDAbsBlockHandlingNonYC
    {
        private MMInsMtrlDescr materialDescr;
        /// <summary>
        ///   Skyddad initierare från serialisering
        /// </summary>
        /// <param name="ct">Kanonisk typ</param>
        protected CDBlHInsMtrl(CanonicalTargetAttribute ct) : base(ct)
        {
        } //CDBlHInsMtrl

        /// <summary>
        ///   Initierare från gränssnitt
        /// </summary>
        /// <param name="name">Namn på blocket</param>
        public CDBlHInsMtrl(string name) : base(name)
        {
            // Only the name-based constructor creates the description; the serialization path
            // relies on deserialization to set it.
            materialDescr = new MMInsMtrlDescr();
        } //CDBlHInsMtrl

        /// <summary>
        ///   Presenter databasen för isoleringsmaterial
        /// </summary>
        public override MAbsDatabase<MAbsNonHydratingMaterial> SpecificDB
        {
            // Insulation blocks draw their materials from the shared insulation database
            // singleton.
            get { return MtrlCenter.Instance.InsMtrlDB; }
        } //SpecificDB

        /// <summary>
        ///   Presentera material-beskrivningen
        /// </summary>
        public override AbsObjDescr<MAbsNonHydratingMaterial> MaterialDescr
        {
            get { return materialDescr; }
        } //MaterialDescr
    } //CDBlHInsMtrl
} //TELVINO.ConTeSt.CastingDescription

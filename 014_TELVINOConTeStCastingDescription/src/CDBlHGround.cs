using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.MtrlManager;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.StructureGeometry;

namespace TELVINO.ConTeSt.CastingDescription
{
    /// <summary>
    ///   Beskriver ett markblock
    /// </summary>
    [CanonicalTarget("1FF0691F-B810-434F-8830-F2B21E089D22", Scope.TYC | Scope.REP | Scope.LIB)]
    public class CDBlHGround : CDAbsBlockHandlingNonYC
    {
        private MMGroundDescr materialDescr;
        /// <summary>
        ///   Skyddad initierare från serialisering
        /// </summary>
        /// <param name="ct">Kanonisk typ av blocket</param>
        protected CDBlHGround(CanonicalTargetAttribute ct) : base(ct)
        {
        } //CDBlHGround

        /// <summary>
        ///   Initierare för att skapa markblock
        /// </summary>
        /// <param name="name">Namn på blocket</param>
        public CDBlHGround(string name) : base(name)
        {
            // Only the name-based constructor creates the description; the serialization path
            // relies on deserialization to set it.
            materialDescr = new MMGroundDescr();
        } //CDBlHGround

        /// <summary>
        ///   Presentera databasen för matris-materialet
        /// </summary>
        public override MAbsDatabase<MAbsNonHydratingMaterial> SpecificDB
        {
            // Ground blocks draw their materials from the shared ground database singleton.
            get { return MtrlCenter.Instance.GroundDB; }
        } //SpecificDB

        /// <summary>
        ///   Presentera materialbeskrivningen
        /// </summary>
        public override AbsObjDescr<MAbsNonHydratingMaterial> MaterialDescr
        {
            get { return materialDescr; }
        } //MaterialDescr
    } //CDBlHGround
} //TELVINO.ConTeSt.CastingDescription

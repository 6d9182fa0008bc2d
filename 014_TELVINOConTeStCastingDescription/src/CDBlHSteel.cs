using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.MtrlManager;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.StructureGeometry;

namespace TELVINO.ConTeSt.CastingDescription
{
    /// <summary>
    ///   Beskriver ett stålblock
    /// </summary>
    [CanonicalTarget("D160FC5F-DABA-4E66-9FA8-B5E61682E876", Scope.TYC | Scope.REP | Scope.LIB)]
    public class CDBlHSteel : CDAbsBlockHandlingNonYC
    {
        /// <summary>
        /// Only the name-based constructor creates this; after the serialization constructor it
        /// stays null until deserialization fills it, which SupportStress guards against.
        /// </summary>
        private MMSteelDescr materialDescr;
        /// <summary>
        ///   Skyddad initierare från serialisering
        /// </summary>
        /// <param name="ct">Kanonisk typ</param>
        protected CDBlHSteel(CanonicalTargetAttribute ct) : base(ct)
        {
        } //CDBlHSteel

        /// <summary>
        ///   Initerare
        /// </summary>
        /// <param name="name">Namn på block-typen</param>
        public CDBlHSteel(string name) : base(name)
        {
            materialDescr = new MMSteelDescr();
        } //CDBlHSteel

        /// <summary>
        ///   Sant om aktuell materialtyp stödjer framräknande av deformationer och spänningar
        /// </summary>
        public override bool SupportStress
        {
            get
            {
                // Returns false instead of throwing when the description or its edited object is
                // missing, for example during deserialization.
                if (MaterialDescr == null) return false;
                if (MaterialDescr.EditObj == null) return false;
                return MaterialDescr.EditObj.SupportMech;
            }
        } //SupportStress

        /// <summary>
        ///   Presentera den aktuella matris-typens databas
        /// </summary>
        public override MAbsDatabase<MAbsNonHydratingMaterial> SpecificDB
        {
            // Takes the material list from the shared steel database singleton, not from a
            // per-instance store.
            get { return MtrlCenter.Instance.SteelDB; }
        } //SpecificDB

        /// <summary>
        ///   Presentera den aktuella materialbeskrivningen
        /// </summary>
        public override AbsObjDescr<MAbsNonHydratingMaterial> MaterialDescr
        {
            get { return materialDescr; }
        } //MaterialDescr
    } //CDBlHSteel
} //TELVINO.ConTeSt.CastingDescription

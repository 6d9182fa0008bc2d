/*
 * Defines a curve along one block boundary. Its name joins a localized prefix with the block's
 * name and the boundary's name. Validity is decided by the results set, and cloning builds a new
 * definition from the same boundary.
 */
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.StructureGeometry;
using TELVINO.ConTeSt.FloatGeometry2D;

namespace TELVINO.ConTeSt.Results
{
    [CanonicalTarget("549B5317-4544-4AF5-8346-91B2F1AA2A31", Scope.NormalStruct)]
    public class RSBlockBoundEnvCurveDef : RSAbsCurveDef
    {
        /// <summary>
        /// Name reads this value's Block and Name, so it must be non-null before Name is read.
        /// </summary>
        public SGBlockBound BlockBound { get; set; }

        #region Constructors

        /// <summary>
        /// Used for serialization.
        /// </summary>
        protected RSBlockBoundEnvCurveDef(CanonicalTargetAttribute ct)
            :base(ct)
        {
        }

        public RSBlockBoundEnvCurveDef(SGBlockBound bb)
        {
            BlockBound = bb;
        }

        #endregion

        #region Properties

        public override string Name
        {
            get 
            {
                return Xlator.X("Omgivning för ") + BlockBound.Block.Name.Name + ":" + BlockBound.Name.Name;
            }
        }

        #endregion

        #region IsValidFor

        public override bool IsValid(RSResults res, RSResultValueTypeEnum restype, RSSourceCompTypeEnum sctype)
        {
            // The results set decides support from this boundary together with the requested value
            // type and source component type.
            return res.IsValueTypeSupported(BlockBound, restype, sctype);
        }

        #endregion

        #region Clone

        public override RSAbsCurveDef Clone()
        {
            return new RSBlockBoundEnvCurveDef(BlockBound);
        }

        #endregion
    }
}

/*
 * Defines a curve that reduces one block's values to a minimum, maximum or average, chosen by the
 * ValueType the base class keeps. The display name picks a localized prefix from that choice and
 * appends the block name. IsValid asks the results set whether the block supports the requested
 * value and source type. Clone rebuilds the definition from the same block and choice.
 */
using System;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.StructureGeometry;
using TELVINO.ConTeSt.FloatGeometry2D;

namespace TELVINO.ConTeSt.Results
{
    /// <summary>
    /// Description of RSBlockCurveDef.
    /// </summary>
    [CanonicalTarget("66C09EBB-30FE-45E2-B585-97AD52E6D4E2", Scope.NormalStruct)]
    public class RSBlockCurveDef : RSAbsMinMaxAveCurveDef
    {
        #region Fields

        private SGBlock theBlock;

        #endregion

        #region Constructors

        public SGBlock Block
        {
            get { return theBlock; }
            set { theBlock = value; }
        }

        /// <summary>
        /// Used for serialization.
        /// </summary>
        protected RSBlockCurveDef(CanonicalTargetAttribute ct)     
            :base(ct)
        {          
        }


        /// <summary>
        /// Average is the default reduction when no choice is given. The choice is passed to the
        /// base class, which exposes it as ValueType.
        /// </summary>
        public RSBlockCurveDef(SGBlock block, RSMinMaxAveEnum mma = RSMinMaxAveEnum.Ave)
            :base(mma)
        {  
            theBlock = block;
        }

        #endregion

        #region Properties

        public override string Name
        {
            get
            {
                // Stays empty if ValueType holds a value outside the three cases, so the name is
                // then just the block name.
                string header = "";
                switch (ValueType)
                {
                    case RSMinMaxAveEnum.Min: header = Xlator.XI("649a01b6-9d99-4ec6-a12e-d16ab5afe6a2", "Min för "); break;
                    case RSMinMaxAveEnum.Max: header = Xlator.XI("af0b5752-8211-425a-baee-1f259dc6b64e", "Max för "); break;
                    case RSMinMaxAveEnum.Ave: header = Xlator.XI("a6471c77-0787-42d8-afaf-e1a07e1fba47", "Medel för "); break;
                }

                return header + Block.Name.Name;
            }
        }

        #endregion

        #region IsValidFor

        public override bool IsValid(RSResults res, RSResultValueTypeEnum restype, RSSourceCompTypeEnum sctype)
        {
            return res.IsValueTypeSupported(theBlock, restype, sctype);
        }

        #endregion

        #region Clone

        public override RSAbsCurveDef Clone()
        {
            return new RSBlockCurveDef(theBlock, ValueType);
        }

        #endregion
    }
}

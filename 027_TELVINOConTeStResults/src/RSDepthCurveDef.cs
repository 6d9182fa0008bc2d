/*
 * Defines a curve taken at a depth inside one block. The depth is either given from the top, as a
 * percentage or in millimetres, or is an equivalent depth when Equ is set. The display name
 * follows the same choice, IsValid defers to the results set for the block, and Clone carries over
 * all four settings.
 */
using System;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.StructureGeometry;

namespace TELVINO.ConTeSt.Results
{
    [CanonicalTarget("E10A1EDE-4203-481A-A2E0-49C582467C72", Scope.NormalStruct)]
    public class RSDepthCurveDef : RSAbsCurveDef
    {
        public SGBlock Block { get; set; }
        public double Depth { get; set; }
        public bool Equ { get; set; }
        public bool DepthInMM { get; set; }

        /// <summary>
        /// Used for serialization.
        /// </summary>
        protected RSDepthCurveDef(CanonicalTargetAttribute ct)
            :base(ct)
        {
        }

        /// <param name="depthprc">0 to 100</param>
        public RSDepthCurveDef(SGBlock block, double depthprc, bool equ = false, bool mm = false)
        {
            // Name reads Block's Name, so block must be non-null before Name is used.
            Block = block;
            // Depth is a percentage from 0 to 100 unless DepthInMM is set, in which case it is read as
            // millimetres.
            Depth = depthprc;
            Equ = equ;
            DepthInMM = mm;
        }

        #region Properties

        public override string Name
        {
            get 
            {
                // When Equ is true, Depth and DepthInMM play no part in the name.
                if (Equ)
                {
                    return String.Format(Xlator.X("Ekvivalent djup för {0}"), Block.Name.Name);

                }
                else
                {
                    string dpt;
                    // Example: a Depth of 30 is formatted as a percentage by default, or in
                    // millimetres when DepthInMM is true. The same number is read in whichever
                    // unit the flag selects.
                    if(DepthInMM)
                        dpt = String.Format("{0} {1}", VariableHandler.DepthMillimeter.FormatWithUnit(Depth), Xlator.X("från ovansida"));
                    else
                        dpt = String.Format("{0} {1}", VariableHandler.DepthPercent.FormatWithUnit(Depth), Xlator.X("från ovansida"));
                    return String.Format(Xlator.X("Djup {0} {1}"), dpt, Block.Name.Name);
                }
            }
        }

        #endregion

        #region IsValidFor

        public override bool IsValid(RSResults res, RSResultValueTypeEnum restype, RSSourceCompTypeEnum sctype)
        {
            return res.IsValueTypeSupported(Block, restype, sctype);
        }

        #endregion

        #region Clone

        public override RSAbsCurveDef Clone()
        {
            // The optional arguments are passed explicitly so the copy keeps Equ and DepthInMM
            // instead of getting their false defaults.
            return new RSDepthCurveDef(Block, Depth, Equ, DepthInMM);
        }

        #endregion
    }
}

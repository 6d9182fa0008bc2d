/*
 * Describes a curve at a depth inside one structure block, either the block's equivalent depth or
 * a depth given as a percent. Name builds the curve label from the block name and, unless Equ is
 * set, the formatted percent. IsValid asks the results object whether the block supports a value
 * type and source kind. Clone copies the three settings into a new definition.
 */
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.StructureGeometry;

namespace TELVINO.ConTeSt.Results
{
    [CanonicalTarget("E10A1EDE-4203-481A-A2E0-49C582467C72", Scope.Global | Scope.Local | Scope.ConPro)]
    public class RSEquDepthCurveDef : RSAbsCurveDef
    {
        private SGBlock theBlock;
        private double theDepthPercent;
        private bool isEqu;

        public SGBlock Block { get => theBlock; set => theBlock = value; }
        public double DepthPercent { get => theDepthPercent; set => theDepthPercent = value; }
        public bool Equ { get => isEqu; set => isEqu = value; }

        /// <summary>
        /// The body is empty, so the block, percent and flag stay at their defaults; Name reads
        /// Block.Name.Name and needs Block set first.
        /// </summary>
        protected RSEquDepthCurveDef(CanonicalTargetAttribute ct) : base(ct)
        {
        }

        public RSEquDepthCurveDef(SGBlock block, double depthprc, bool equ)
        {
            Block = block;
            DepthPercent = depthprc;
            Equ = equ;
        }

        public override string Name
        {
            get
            {
                // When Equ is true, DepthPercent is ignored; otherwise
                // VariableHandler.DepthPercent formats it with its unit before it goes into the
                // label.
                if (Equ)
                    return string.Format(Xlator.X("Ekvivalent djup för {0}"), Block.Name.Name);
                else
                {
                    string draft = string.Format("{0} {1}", VariableHandler.DepthPercent.FormatWithUnit(DepthPercent), Xlator.X("från ovansida"));
                    return string.Format(Xlator.X("Djup {0} för {1}"), draft, Block.Name.Name);
                }
            }
        }

        /// <summary>
        /// Validity depends only on the block, not on the depth settings.
        /// </summary>
        public override bool IsValid(RSResults res, RSResultValueType restype, RSSourceCompType sctype)
        {
            return res.IsValueTypeSupported(Block, restype, sctype);
        }

        /// <summary>
        /// Builds the copy through the public constructor, so it has the same block, percent and
        /// flag.
        /// </summary>
        public override RSAbsCurveDef Clone()
        {
            return new RSEquDepthCurveDef(Block, DepthPercent, Equ);
        }
    }
}

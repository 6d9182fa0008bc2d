using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;

using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.Results
{
    /// <summary>
    /// Base class of diagram definitions. Each subclass owns one diagram, exposed through AbsDiag.
    /// </summary>
    [CanonicalTarget("D06EA62B-5F0F-40D3-9E7C-ED6E2C8166C1", Scope.Product)]
    public abstract class RSAbsDiagDef
    {
        public string Name { get { return theName; } set { theName = value; } }

        private string theName;

        public RSResultValueTypeEnum ResultValue { get { return resultValue; } }

        /// <summary>
        /// The result value type and source are fixed at construction and have no setters.
        /// </summary>
        private RSResultValueTypeEnum resultValue;

        public RSSourceCompTypeEnum SourceComp { get { return sourceComp; } }

        private RSSourceCompTypeEnum sourceComp;

        public abstract RSDiagDefTypeEnum DiagDefType
        {
            get;
        }

        public abstract RSAbsDiag AbsDiag
        {
            get;
        }

        protected RSAbsDiagDef(CanonicalTargetAttribute ct)
        {
        }

        public RSAbsDiagDef(string name, RSResultValueTypeEnum rv, RSSourceCompTypeEnum sc)
        {
            this.resultValue = rv;
            this.sourceComp = sc;
            theName = name;
        }

        /// <summary>
        /// Source computation of a value type where a caller names none: the stress run for the
        /// stress values, the heat run for all others.
        /// </summary>
        public static RSSourceCompTypeEnum SourceOf(RSResultValueTypeEnum vt) =>
            vt >= RSResultValueTypeEnum.Stress && vt <= RSResultValueTypeEnum.TensileStrength ? RSSourceCompTypeEnum.Stress : RSSourceCompTypeEnum.Heat;

        public bool CanDelete => AbsDiag.CanDelete;

        public virtual void FilterValidContents(RSResults res)
        {
        }

        /// <summary>
        /// Overrides call this first so that FilterValidContents runs before the diagram is
        /// refreshed.
        /// </summary>
        public virtual void Update(RSResults res)
        {
            FilterValidContents(res);
        }

        public override string ToString()
        {
            return Name;
        }
    }
}

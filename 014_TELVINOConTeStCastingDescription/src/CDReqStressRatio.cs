/*
 * Requirement holding a stress-ratio limit and an average/maximum switch; equality and hashing use
 * both values, and the display texts take their name and number format from
 * VariableHandler.ResStressRatio.
 */
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.CastingDescription
{
    /// <summary>
    /// Stress-ratio requirement of a stress simulation: the block's average or largest stress
    /// ratio may not exceed StressRatio.
    /// </summary>
    [CanonicalTarget("C04B036E-AF61-4F30-A72C-EB2FD25B16E9", Scope.Xml)]
    public class CDReqStressRatio : CDAbsRequirement
    {
        /// <summary>
        /// Upper limit for the stress ratio; the public constructor starts it at 0.7.
        /// </summary>
        double theStressRatio;
        public double StressRatio
        {
            get { return theStressRatio; }
            set { theStressRatio = value; }
        }

        /// <summary>
        /// False compares the largest stress ratio and true the average; the flag also picks the
        /// word shown in Name and ReqLevelName.
        /// </summary>
        bool isAverage;
        public bool IsAverage
        {
            get { return isAverage; }
            set { isAverage = value; }
        }

        protected CDReqStressRatio(CanonicalTargetAttribute ct) : base(ct) { }
        public CDReqStressRatio() : base(true, CDSimTypeEnum.TempPLS)
        {
            theStressRatio = 0.7;
            isAverage = false;
        }

        /// <summary>
        /// Equality covers the limit and the average/max flag only.
        /// </summary>
        public override bool Equals(object obj)
        {
            // A CDReqCrackSafety with the same limit is a different type and so never equal to
            // this requirement.
            if (obj is CDReqStressRatio)
            {
                CDReqStressRatio o = (CDReqStressRatio)obj;
                // Exact double comparison, so limits that differ only by rounding are unequal.
                if (theStressRatio != o.theStressRatio) return false;
                if (isAverage != o.isAverage) return false;
                return true;
            }
            return false;
        }

        public override int GetHashCode()
        {
            // The XOR of both hashes matches Equals, which compares exactly these two fields.
            return (theStressRatio.GetHashCode() ^ isAverage.GetHashCode());
        }

        private string IsAverageString
        {
            get
            {
                if (isAverage) return Xlator.X("medel"); else return Xlator.X("max");
            }
        }

        public override string Name
        {
            get
            {
                return string.Format("{0}({1}) <= {2}", VariableHandler.ResStressRatio.Name, IsAverageString,
                    VariableHandler.ResStressRatio.Format(theStressRatio));
            }
        }

        public override string ReqLevelName
        {
            get
            {
                // Only the parenthesised average/maximum word, without name or limit.
                return "(" + IsAverageString + ")";
            }
        }
    }
}

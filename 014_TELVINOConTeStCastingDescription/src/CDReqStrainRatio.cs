/*
 * Requirement holding a strain-ratio limit and an average/maximum switch; equality and hashing use
 * both values, and the display texts take their name and number format from
 * VariableHandler.ResStrainRatio.
 */
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.CastingDescription
{
    /// <summary>
    /// Strain-ratio requirement of a stress simulation: the block's average or largest strain
    /// ratio may not exceed StrainRatio.
    /// </summary>
    [CanonicalTarget("114411FB-307E-4D5A-8FF6-A5A719FD9200", Scope.Xml)]
    public class CDReqStrainRatio : CDAbsRequirement
    {
        /// <summary>
        /// Upper limit for the strain ratio; the public constructor starts it at 0.7.
        /// </summary>
        double theStrainRatio;
        public double StrainRatio
        {
            get { return theStrainRatio; }
            set { theStrainRatio = value; }
        }

        /// <summary>
        /// False compares the largest strain ratio and true the average; the flag also picks the
        /// word shown in Name and ReqLevelName.
        /// </summary>
        bool isAverage;
        public bool IsAverage
        {
            get { return isAverage; }
            set { isAverage = value; }
        }

        protected CDReqStrainRatio(CanonicalTargetAttribute ct) : base(ct) { }
        public CDReqStrainRatio() : base(true, CDSimTypeEnum.TempPLS)
        {
            theStrainRatio = 0.7;
            isAverage = false;
        }

        /// <summary>
        /// Equality covers the limit and the average/max flag only.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is CDReqStrainRatio)
            {
                CDReqStrainRatio o = (CDReqStrainRatio)obj;
                // Exact double comparison, so limits that differ only by rounding count as
                // different.
                if (theStrainRatio != o.theStrainRatio) return false;
                if (isAverage != o.isAverage) return false;
                return true;
            }
            return false;
        }

        public override int GetHashCode()
        {
            // The XOR of both hashes keeps equal objects on equal hashes, because Equals compares
            // exactly these two fields.
            return (theStrainRatio.GetHashCode() ^ isAverage.GetHashCode());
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
                // With the defaults this gives the variable name, the translated maximum word in
                // parentheses, then "<=" and 0.7 in the variable's format.
                return string.Format("{0}({1}) <= {2}", VariableHandler.ResStrainRatio.Name, IsAverageString,
                    VariableHandler.ResStrainRatio.Format(theStrainRatio));
            }
        }

        public override string ReqLevelName
        {
            get
            {
                // Only the parenthesised average/maximum word, with no name or limit.
                return "(" + IsAverageString + ")";
            }
        }
    }
}

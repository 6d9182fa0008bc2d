/*
 * Requirement that maturity reach at least a given value for temperature simulation. The value is
 * checked either as a minimum or as an average. It defaults to 500, checked as a minimum. The same
 * min/average label appears both in Name and in ReqLevelName, and equality and hashing use the
 * value and the mode together.
 */
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.CastingDescription
{
    [CanonicalTarget("B22B9568-BB33-4C04-BCE0-111D35A609A0", Scope.Xml)]
    public class CDReqMaturity : CDAbsRequirement
    {
        double theMaturity;
        public double Maturity
        {
            get { return theMaturity; }
            set { theMaturity = value; }
        }

        bool isAverage;
        public bool IsAverage
        {
            get { return isAverage; }
            set { isAverage = value; }
        }

        protected CDReqMaturity(CanonicalTargetAttribute ct) : base(ct) { }
        public CDReqMaturity() : base(true, CDSimTypeEnum.Temp)
        {
            isAverage = false;
            theMaturity = 500;
        }

        /// <summary>
        /// Exact double comparison of the maturity value, plus a match on the average flag.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is CDReqMaturity)
            {
                CDReqMaturity o = (CDReqMaturity)obj;
                if (theMaturity != o.theMaturity) return false;
                if (isAverage != o.isAverage) return false;
                return true;
            }
            return false;
        }

        public override int GetHashCode()
        {
            return (theMaturity.GetHashCode() ^ isAverage.GetHashCode());
        }

        /// <summary>
        /// Localized label for the mode: one text when the requirement is an average, the other
        /// when it is a minimum.
        /// </summary>
        private string IsAverageString
        {
            get
            {
                if (isAverage) return Xlator.XI("f7f30d59-4fa9-4785-bf74-bad46b917bcf", "medel"); else return Xlator.XI("5d40213d-7089-47e1-94ec-85f236734792", "min");
            }
        }

        public override string Name
        {
            // Produces text of the form "name(mode) >= value", for example the variable's name
            // followed by (min) and the formatted 500 for a new instance.
            get { return string.Format("{0}({1}) >= {2}", VariableHandler.teh.Name, IsAverageString, VariableHandler.teh.Format(theMaturity)); }
        }

        /// <summary>
        /// Only the mode in parentheses, for example "(min)".
        /// </summary>
        public override string ReqLevelName
        {
            get
            {
                return "(" + IsAverageString + ")";
            }
        }
    }
}

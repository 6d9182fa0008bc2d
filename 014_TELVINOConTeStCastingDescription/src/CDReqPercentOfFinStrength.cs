/*
 * Requirement that strength reach a percentage of the required 28-day strength for temperature
 * simulation. The percentage is checked either as an average or as a minimum. It defaults to 70,
 * checked as an average. Name states the rule without a number for the 28-day strength, while
 * GetFullReqName adds the strength it is given in brackets. Equality and hashing use the
 * percentage and the mode.
 */
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.CastingDescription
{
    [CanonicalTarget("DE989BD2-0450-4575-95FB-8BA94CF116FF", Scope.Xml)]
    public class CDReqPercentOfFinStrength : CDAbsRequirement
    {
        double thePercent;
        public double Percent
        {
            get { return thePercent; }
            set { thePercent = value; }
        }

        bool isAverage;
        public bool IsAverage
        {
            get { return isAverage; }
            set { isAverage = value; }
        }

        protected CDReqPercentOfFinStrength(CanonicalTargetAttribute ct) : base(ct) { }
        public CDReqPercentOfFinStrength() : base(true, CDSimTypeEnum.Temp)
        {
            thePercent = 70;
            isAverage = true;
        }

        /// <summary>
        /// The percentage must match exactly as a double and the average flag must agree.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is CDReqPercentOfFinStrength)
            {
                CDReqPercentOfFinStrength o = (CDReqPercentOfFinStrength)obj;
                if (thePercent != o.thePercent) return false;
                if (isAverage != o.isAverage) return false;
                return true;
            }
            return false;
        }

        public override int GetHashCode()
        {
            return (thePercent.GetHashCode() ^ isAverage.GetHashCode());
        }

        /// <summary>
        /// Same text as Name, with the given 28-day strength appended in brackets; the method does
        /// not check finstrength and only formats it.
        /// </summary>
        public string GetFullReqName(double finstrength)
        {
            return string.Format("{0}({1}) >= {2} {3} [{4}]",
                VariableHandler.Fcc.Name, isAverage ? Xlator.XI("b7583d1e-07a8-4c99-976c-533cbb0ecc5c", "medel") : Xlator.XI("b653c610-f1e1-46bb-8fce-8d6849fdec3c", "min"),
                VariableHandler.Percent.FormatWithUnit(thePercent), Xlator.XI("4c78bbf3-6911-4b3a-a21a-f675117261c4", "av fordrad 28-dygnshållfasthet"), VariableHandler.Fcc28d.FormatWithUnit(finstrength));
        }

        private string IsAverageString
        {
            get
            {
                if (isAverage) return Xlator.XI("bb7973e1-0915-47d9-ad8f-3ba1fa4495a8", "medel"); else return Xlator.XI("22832d39-14d2-44b4-b181-8d14c648f356", "min");
            }
        }

        /// <summary>
        /// The rule without any absolute strength value, so it reads the same whatever the 28-day
        /// strength turns out to be.
        /// </summary>
        public override string Name
        {
            get
            {
                return string.Format("{0}({1}) >= {2} {3}", VariableHandler.Fcc.Name, IsAverageString,
                    VariableHandler.Percent.FormatWithUnit(thePercent), Xlator.XI("1891f6f0-a528-41ac-bd48-0976b69dad14", "av fordrad 28-dygnshållfasthet"));
            }
        }

        /// <summary>
        /// Only the mode in parentheses, as with the other level-based requirements.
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

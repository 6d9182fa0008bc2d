/*
 * Requirement that strength reach an absolute value for temperature simulation. The value is
 * checked either as a minimum or as an average. A new instance holds 20, and because the
 * constructor leaves the average flag at its default of false, it starts as a minimum check.
 * Equality and hashing use the value and the mode, and the mode also supplies the text in
 * parentheses for Name and ReqLevelName.
 */
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.CastingDescription
{
    [CanonicalTarget("8C1AB96C-1AEB-464B-BBE7-F687E8470A90", Scope.Xml)]
    public class CDReqStrength : CDAbsRequirement
    {
        double theStrength;
        public double Strength
        {
            get { return theStrength; }
            set { theStrength = value; }
        }

        bool isAverage;
        public bool IsAverage
        {
            get { return isAverage; }
            set { isAverage = value; }
        }

        protected CDReqStrength(CanonicalTargetAttribute ct) : base(ct) { }
        /// <summary>
        /// Only the strength is set here; isAverage stays false, so a new requirement reads as a
        /// minimum.
        /// </summary>
        public CDReqStrength() : base(true, CDSimTypeEnum.Temp)
        {
            theStrength = 20;
        }

        /// <summary>
        /// The strength must match exactly as a double and the average flag must agree.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is CDReqStrength)
            {
                CDReqStrength o = (CDReqStrength)obj;
                if (theStrength != o.theStrength) return false;
                if (isAverage != o.isAverage) return false;
                return true;
            }
            return false;
        }

        public override int GetHashCode()
        {
            return (theStrength.GetHashCode() ^ isAverage.GetHashCode());
        }

        private string IsAverageString
        {
            get
            {
                if (isAverage) return Xlator.XI("dad548b2-5f9e-4068-b7aa-ec79e06a7bee", "medel"); else return Xlator.XI("842bc2fc-e8a9-492c-ae5d-64e17435df2d", "min");
            }
        }

        /// <summary>
        /// Produces text of the form "name(mode) &gt;= strength", with the strength shown with its
        /// unit.
        /// </summary>
        public override string Name
        {
            get
            {
                return string.Format("{0}({1}) >= {2}", VariableHandler.Fcc.Name, IsAverageString,
                    VariableHandler.Fcc.FormatWithUnit(theStrength));
            }
        }

        /// <summary>
        /// Only the mode in parentheses, for example "(min)" for a new instance.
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

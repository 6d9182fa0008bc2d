/*
 * Defines a maximum temperature requirement whose only setting is TMax, which defaults to 60. Two
 * such requirements are equal when their TMax values match, and Name shows the limit as "<=".
 */
using System;

using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.CastingDescription
{
    [CanonicalTargetAttribute("42A6943F-565D-4C0C-8F9E-CA8D9FD0FFB9", Scope.Home)]
    public class CDReqTMax : CDAbsRequirement
    {
        #region Properties

        /// <summary>
        /// Backing field that Equals, GetHashCode and Name read directly instead of going through
        /// TMax.
        /// </summary>
        double theTMax;
        public double TMax
        {
            get { return theTMax; }
            set { theTMax = value; }
        }

        #endregion

        #region Constructors and initialization

        protected CDReqTMax(CanonicalTargetAttribute ct)
            : base(ct)
        {}

        public CDReqTMax()
            : base(true, CDSimTypeEnum.Temp)
        {
            theTMax = 60;
        }

        #endregion
               
        #region Equality overrides

        public override bool Equals(object obj)
        {
            if (obj is CDReqTMax)
            {
                CDReqTMax other = (CDReqTMax)obj;
                // Compared with !=, so any difference in the double value makes the two unequal.
                if (theTMax != other.theTMax) return false;
                // IsUsed and SimType not matter for equality
                return true;
            }
            return false;
        }

        public override int GetHashCode()
        {
            return theTMax.GetHashCode();
        }

        #endregion

        #region Inherited methods

        public override string Name
        {
            // Uses Format rather than FormatWithUnit, unlike the Name of CDReqRH.
            get { return String.Format("{0} <= {1}", VariableHandler.T.Name, VariableHandler.T.Format(theTMax)); }
        }

        public override string ReqLevelName
        {
            get { return Xlator.X("T max"); }
        }

        #endregion
    }
}

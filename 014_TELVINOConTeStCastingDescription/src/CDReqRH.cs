/*
 * Defines a requirement that RH stay at or below RH minus a safety margin, taken at a position
 * chosen by ReqRHPosEnum. Equals and GetHashCode compare requirements by these settings. Name and
 * ReqLevelName are both built from the same position text. CheckForComputation adds a depth check
 * against the block height for the millimetre position.
 */
using System;
using System.Collections.Generic;

using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.CastingDescription
{
    [CanonicalTargetAttribute("5092463B-D165-4FDB-9039-C9438A2CD2F2", Scope.Home)]
    public class CDReqRH : CDAbsRequirement
    {
        [CanonicalTargetAttribute("E494A138-E456-4A5F-9257-C9793C34223F", Scope.Home)]
        public enum ReqRHPosEnum { Equivalent, Percent, Millimieter, Average, Max }

        #region Properties

        public double RH { get; set; }
        public double SafetyMargin { get; set; }
        /// <summary>
        /// The limit actually applied. With the defaults 85 and 4 it is 81, and this is the value
        /// Name shows.
        /// </summary>
        public double FinalRHLevel { get { return RH - SafetyMargin; } }

        /// <summary>
        /// Equals compares Depth for every position except Equivalent, including Average and Max,
        /// even though their labels do not show it.
        /// </summary>
        public double Depth { get; set; }
        /// <summary>
        /// PosType can be set only through the constructor, which defaults to Equivalent.
        /// </summary>
        public ReqRHPosEnum PosType { get; private set;  }

        #endregion

        #region Constructors and Initialization

        protected CDReqRH(CanonicalTargetAttribute ct)
            : base(ct)
        { 
        }

        public CDReqRH(ReqRHPosEnum pos = ReqRHPosEnum.Equivalent)
            : base(true, CDSimTypeEnum.Temp)
        {
            RH = 85;
            SafetyMargin = 4;
            Depth = 40;
            PosType = pos;
        }


        #endregion

        #region Equality overrides

        public override bool Equals(object obj)
        {
            if (obj is CDReqRH)
            {
                CDReqRH other = (CDReqRH)obj;
                if (RH != other.RH) return false;
                if (SafetyMargin != other.SafetyMargin) return false;
                if (PosType != other.PosType) return false;
                // With Equivalent position, two requirements with different Depth values still
                // count as equal.
                if (PosType != CDReqRH.ReqRHPosEnum.Equivalent)
                    if (Depth != other.Depth) return false;
                // IsUsed and SimType not matter for equality
                return true;
            }
            return false;
        }

        public override int GetHashCode()
        {
            // Hashes only RH and SafetyMargin, which Equals also compares, so equal requirements
            // always hash alike. Requirements that differ only in position or depth share a hash.
            return (RH.GetHashCode() ^ SafetyMargin.GetHashCode());
        }

        #endregion

        #region Inherited methods

        private string DepthString
        {
            get
            {
                // Millimieter and Percent share one text pattern but format Depth with different
                // units. An enum value outside these cases gives an empty string.
                switch (this.PosType)
                {
                    case ReqRHPosEnum.Equivalent:
                        return Xlator.X("ekvivalent djup");
                    case ReqRHPosEnum.Millimieter:
                        return String.Format(Xlator.X("djup {0}"), VariableHandler.DepthMillimeter.FormatWithUnit(Depth));
                    case ReqRHPosEnum.Percent:
                        return String.Format(Xlator.X("djup {0}"), VariableHandler.DepthPercent.FormatWithUnit(Depth));
                    case ReqRHPosEnum.Average:
                        return Xlator.X("medel");
                    case ReqRHPosEnum.Max:
                        return Xlator.X("max.");
                }
                return "";

            }
        }

        public override string Name
        {
            // With the defaults and the Equivalent position, this gives the RH name, the
            // equivalent-depth text in parentheses, "<=", and 81 with its unit.
            get { return String.Format("{0}({1}) <= {2}", VariableHandler.RH.Name, DepthString, VariableHandler.RH.FormatWithUnit(FinalRHLevel) ); }
        }

        public override string ReqLevelName
        {
            get { return "(" + DepthString + ")"; }
        }
 
        #endregion

        public override void CheckForComputation(List<string> errors, CDBlock block)
        {
            base.CheckForComputation(errors, block);
            if (PosType==CDReqRH.ReqRHPosEnum.Millimieter)
            {
                double h = block.Block.BoundRect.Height;
                // Only the millimetre position is checked: Depth is divided by 1000 and compared
                // with the block's bounding height. Percent depths are not checked here.
                if (Depth/1000 >= h)
                {
                    errors.Add(String.Format("{0} : {1}", block.ToString(), Xlator.X("Kravdjup utanför blocket")));
                }
            }
        }

    }
}

using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.CastingDescription
{
    /// <summary>
    /// Crack-safety requirement of a stress simulation: the block's largest stress ratio (stress
    /// over tensile strength) may not exceed StressRatio. The default 0.7 matches a crack safety
    /// factor of about 1.4.
    /// </summary>
    [CanonicalTarget("E5B98A6F-D078-4B54-97C7-EDD63E3139A2", Scope.Xml)]
    public class CDReqCrackSafety : CDAbsRequirement
    {
        double theStressRatio;
        public double StressRatio
        {
            get { return theStressRatio; }
            set { theStressRatio = value; }
        }

        protected CDReqCrackSafety(CanonicalTargetAttribute ct) : base(ct) { }
        public CDReqCrackSafety() : base(true, CDSimTypeEnum.TempPLS)
        {
            theStressRatio = 0.7;
        }

        /// <summary>
        /// Equality covers the limit only, as for the other requirements.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is CDReqCrackSafety)
            {
                CDReqCrackSafety o = (CDReqCrackSafety)obj;
                if (theStressRatio != o.theStressRatio) return false;
                return true;
            }
            return false;
        }

        public override int GetHashCode()
        {
            return theStressRatio.GetHashCode();
        }

        public override string Name
        {
            get
            {
                return string.Format("{0} : {1}(max) <= {2}", Xlator.X("Spricksäkerhet"), VariableHandler.ResStressRatio.Name,
                    VariableHandler.ResStressRatio.Format(theStressRatio));
            }
        }

        public override string ReqLevelName
        {
            get { return Xlator.X("Spricksäkerhet"); }
        }
    }
}

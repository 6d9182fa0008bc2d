/*
 * Gives a drying environment condition whose temperature and moisture are either fixed values or
 * offsets added to a referenced weather condition. Each average is first worked out from this
 * condition's own settings. When the base class reports InTransition at t0, that value is passed
 * to GetTransValue together with the previous condition's average for the same interval. GetVCAve
 * is built from GetRHAve and GetTempAve, so both go through the transition logic separately.
 */
using TELVINO.ConTeSt.CastingDescription;

namespace TELVINO.ConTeSt.HeatMoistComputation
{
    public class HMCEnvCondDrying : HMCEnvCondAbs
    {
        private double Moist;
        private double Temp;
        /// <summary>
        /// When true, Temp is an offset added to LastWeatherCond's temperature average; when false,
        /// Temp is the absolute temperature.
        /// </summary>
        private bool IsTempDiff;
        /// <summary>
        /// When true, Moist is an offset added to LastWeatherCond's GetVCAve value; when false,
        /// Moist is the RH value itself.
        /// </summary>
        private bool IsMoistDiff;
        private HMCEnvCondAbs LastWeatherCond;

        public HMCEnvCondDrying(double starttime, HMCEnvCondAbs prev, bool ismoistdiff, double moist, bool istempdiff, double temp, HMCEnvCondAbs lastweathercond)
            :base(starttime, prev)
        {
            this.IsMoistDiff = ismoistdiff;
            this.Moist = moist;
            this.IsTempDiff = istempdiff;
            this.Temp = temp;
            this.LastWeatherCond = lastweathercond;
        }

        protected double GetOwnTempAve(double t0, double t1)
        {
            if (!this.IsTempDiff)
                return this.Temp;
            // Example: weather average 12 and Temp 5 give 17.
            return this.LastWeatherCond.GetTempAve(t0, t1) + this.Temp;
        }
        
        public override double GetTempAve(double t0, double t1)
        {
            if (InTransition(t0))
                return GetTransValue(t0, this.PreviousCond.GetTempAve(t0, t1), GetOwnTempAve(t0, t1));
            return GetOwnTempAve(t0, t1);
        }
        public override double GetRHAve(double t0, double t1)
        {
            double own_result = 0;
            if (this.IsMoistDiff)
            {
                // Uses the public GetTempAve, so during a transition the RH is converted at the
                // blended temperature rather than this condition's own temperature.
                double t_ave = GetTempAve(t0, t1);
                own_result = NonIsoThermal.FiOfVT(this.LastWeatherCond.GetVCAve(t0, t1) + this.Moist, t_ave);
            }
            else own_result = this.Moist;

            if (InTransition(t0))
                return GetTransValue(t0, this.PreviousCond.GetRHAve(t0, t1), own_result);
            return own_result;
        }
        public override double GetVCAve(double t0, double t1)
        {
            // No own VC value is stored, so the VC is derived from the RH times Vs of the averaged
            // temperature.
            return GetRHAve(t0, t1) * NonIsoThermal.Vs(GetTempAve(t0, t1));
        }
    }
}

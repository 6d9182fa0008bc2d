/*
 * Gives an indoor environment condition with a fixed temperature and a moisture that is either
 * fixed or an offset on a referenced weather condition's GetVCAve value. While the base class
 * reports InTransition at t0, each average goes through GetTransValue together with the previous
 * condition's value. GetVCAve is derived from the RH and temperature averages.
 */
using TELVINO.ConTeSt.CastingDescription;

namespace TELVINO.ConTeSt.HeatMoistComputation
{
    public class HMCEnvCondIndoor: HMCEnvCondAbs
    {
        private double Moist;
        private double Temp;
        /// <summary>
        /// When true, Moist is added to LastWeatherCond's GetVCAve value and converted with FiOfVT;
        /// when false, Moist is used directly as the RH.
        /// </summary>
        private bool IsMoistDiff;
        private HMCEnvCondAbs LastWeatherCond;

        public HMCEnvCondIndoor(double starttime, HMCEnvCondAbs prev, bool ismoistdiff, double moist, double temp, HMCEnvCondAbs lastweathercond)
            :base(starttime, prev)
        {
            this.IsMoistDiff = ismoistdiff;
            this.Moist = moist;
            this.Temp = temp;
            this.LastWeatherCond = lastweathercond;
        }
        
        public override double GetTempAve(double t0, double t1)
        {
            if (InTransition(t0))
                return GetTransValue(t0, this.PreviousCond.GetTempAve(t0, t1), this.Temp);
            return this.Temp;
        }
        public override double GetRHAve(double t0, double t1)
        {
            double own_result = 0;
            if (this.IsMoistDiff)
            {
                // During a transition this is already the blended temperature, not Temp alone.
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
            // Derived from the two other averages, each with its own transition handling.
            return GetRHAve(t0, t1) * NonIsoThermal.Vs(GetTempAve(t0, t1));
        }
    }
}

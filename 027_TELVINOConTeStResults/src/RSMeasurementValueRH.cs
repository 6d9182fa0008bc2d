/*
 * Wraps one measured RH value with the relative humidity and temperature computed for it, and
 * formats both for display.
 */
using TELVINO.ConTeSt;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.CastingDescription;

namespace TELVINO.ConTeSt.Results
{
    [CanonicalTarget("D2BA1400-6151-4BE6-9740-180DA3138817", Scope.Product)]
    public class RSMeasurementValueRH
    {
        public CDMeasurementValueRH CDValue { get; private set; }

        public double ComputedRH { get; private set; }
        public double ComputedT { get; private set; }

        public bool IsValid { get; private set; }

        protected RSMeasurementValueRH(CanonicalTargetAttribute ct)
        {
        }

        /// <summary>
        /// Used when both computed values are available, so IsValid is true.
        /// </summary>
        public RSMeasurementValueRH(CDMeasurementValueRH cdv, double rh, double t)
        {
            CDValue = cdv;
            ComputedRH = rh;
            ComputedT = t;
            IsValid = true;
        }

        /// <summary>
        /// Used when no computation is available. The computed values are NaN and IsValid is false,
        /// which makes ToString leave them out.
        /// </summary>
        public RSMeasurementValueRH(CDMeasurementValueRH cdv)
        {
            CDValue = cdv;
            ComputedRH = double.NaN;
            ComputedT = double.NaN;
            IsValid = false;
        }

        /// <summary>
        /// Both texts start with the measurement time, the measured RH and its uncertainty. Only
        /// the valid form adds the computed RH and temperature, formatted with units.
        /// </summary>
        public override string ToString()
        {
            if (IsValid)
                return string.Format(Xlator.X("{0}  Uppmätt RF {1} +/- {2}  Beräknat RF {3} vid {4}"),
                    VariableHandler.RealTimePoint.Format(CDValue.Time),
                    VariableHandler.RH.Format(CDValue.Value),
                    VariableHandler.RH.FormatWithUnit(CDValue.Uncertainty),
                    VariableHandler.RH.FormatWithUnit(ComputedRH),
                    VariableHandler.T.FormatWithUnit(ComputedT));
            else
                return string.Format(Xlator.X("{0}  Uppmätt RF {1} +/- {2}  Beräkning saknas."), 
                    VariableHandler.RealTimePoint.Format(CDValue.Time),
                    VariableHandler.RH.Format(CDValue.Value),
                    VariableHandler.RH.FormatWithUnit(CDValue.Uncertainty));
        }
    }
}

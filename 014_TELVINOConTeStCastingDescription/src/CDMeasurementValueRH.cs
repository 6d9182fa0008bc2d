/*
 * Stores one timed measurement with a value and an uncertainty, and tests whether a predicted
 * value falls inside the band around it.
 */
using System;

using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.CastingDescription
{
    [CanonicalTargetAttribute("DA964C5C-D56C-4A5D-B588-CE7F238FC14B", Scope.Home)]
    public class CDMeasurementValueRH
    {
        #region Properties

        public DateTime Time { get; private set; }
        public double Value { get; set; }
        public double Uncertainty { get; set; }

        #endregion

        #region Constructors and initialization

        protected CDMeasurementValueRH(CanonicalTargetAttribute cta)
        {}

        public CDMeasurementValueRH(DateTime t)
        {
            Time = t;
            Value = 95;
            Uncertainty = 3;
        }

        #endregion

        /// <summary>
        /// The band is inclusive. With the defaults 95 and 3, predictions from 92 to 98 return
        /// true, and 91.9 returns false.
        /// </summary>
        public bool IsPredictionWithin(double p)
        {
            return (Math.Abs(Value - p) <= Uncertainty);
        }
    }
}

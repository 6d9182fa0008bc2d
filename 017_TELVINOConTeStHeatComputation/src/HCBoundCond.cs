/*
 * Turns one boundary description from the casting model into time functions, in hours, of
 * surrounding temperature, heat transfer coefficient and applied power, plus a wind speed function
 * when weather data is used. Each constructor fills TempFunc, HTCFunc and PowerFunc, and through
 * InitWeather also WindVelFunc, and only then calls Setup. Setup reads those functions to register
 * their change times in TimePoints and resets the per-step state. During a run, SetTimeStart
 * samples the HTC and power at the start of a step and records the wind speed. SetTimeStep then
 * averages the temperature over the step and extends the result curves, reusing the WindSpeed set
 * by the preceding SetTimeStart, so the two must be called in that order.
 */
using System;
using System.Linq;

using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.GeneralComputation;
using TELVINO.ConTeSt.MtrlManager;
using TELVINO.ConTeSt.CastingDescription;

namespace TELVINO.ConTeSt.HeatComputation
{
    using TELVINO.ConTeSt.Materials;

    // HTC [W/(m²·K)]
    // time [h]

    public class HCBoundCond : HCAbsCond
    {
        /// <summary>
        /// Gives a free-surface HTC from wind speed w: linear below 5, a power law in w^0.78 from 5
        /// upward. Example: w = 1 gives 5.6 + 3.95 = 9.55, while w = 5 takes the second branch, 7.6
        /// · 5^0.78 ≈ 26.7, a little above the 25.35 the linear branch would give there. Math.Log
        /// is only reached for w of at least 5, so it never sees zero or a negative value.
        /// </summary>
        public static double HTCOfWind(double w)
        {
            if (w < 5) return 5.6 + 3.95 * w;

            return 7.6 * Math.Exp(0.78 * Math.Log(w));
        }

        // current condition
        public double T { get; protected set; }
        /// <summary>
        /// Combined coefficient from the last SetTimeStart: the HTCFunc value, put in series with
        /// the wind HTC when a wind function exists.
        /// </summary>
        public double HTC { get; protected set; }
        /// <summary>
        /// Power sampled from PowerFunc at the last step start.
        /// </summary>
        public double P { get; protected set; }
        /// <summary>
        /// Wind speed sampled at the last step start, 0.0 when there is no wind function.
        /// </summary>
        public double WindSpeed { get; protected set; }

        // resulting temperature function
        public LinearFuncOfDouble ResTempCurve { get; private set; }

        /// <summary>
        /// Wind speed history written by SetTimeStart and SetTimeStep, with one entry at each step
        /// start and one just before each step end.
        /// </summary>
        public LinearFuncOfDouble ResWindCurve { get; private set; }


        /// <summary>
        /// HTC used while the surface is in full contact, for example after formwork removal or
        /// outside the covering period.
        /// </summary>
        protected readonly double HTCFullContact = 1000;
        /// <summary>
        /// Equals HTCOfWind(1) = 9.55, the free-surface coefficient used by several constructors.
        /// </summary>
        protected readonly double HTCRealFreeSurf= HTCOfWind(1);

        protected LinearFuncOfDouble TempFunc = new LinearFuncOfDouble(true);
        protected ConstFuncOfDouble<double> HTCFunc = new ConstFuncOfDouble<double>(true);
        protected ConstFuncOfDouble<double> PowerFunc = new ConstFuncOfDouble<double>(true);

        /// <summary>
        /// Stays null unless InitWeather runs; Setup and SetTimeStart test for null and then skip
        /// the wind part.
        /// </summary>
        protected ConstFuncOfDouble<double> WindVelFunc;

        /// <summary>
        /// Must run after all functions are filled, since it only reads their current entries.
        /// </summary>
        private void Setup()
        {
            // Collects the change times of the wind, HTC and power functions into TimePoints,
            // skipping times already present; the temperature function's points are not added
            // here.
            if (WindVelFunc != null)
            {
                foreach (var x in WindVelFunc.Data)
                    if (!TimePoints.Contains(x.X)) TimePoints.Add(x.X);
            }

            foreach (var x in HTCFunc.Data)
                if (!TimePoints.Contains(x.X)) TimePoints.Add(x.X);

            foreach (var x in PowerFunc.Data)
                if (!TimePoints.Contains(x.X)) TimePoints.Add(x.X);

            // With -1 stored, the first SetTimeStart reports MainMatrixPartsChanged unless the
            // sampled HTC is exactly -1.
            HTC = -1;

            // Fresh result curves, so each Setup starts recording from empty.
            ResTempCurve = new LinearFuncOfDouble(true);
            ResWindCurve = new LinearFuncOfDouble(true);

            // Base-class setup runs last, after TimePoints is complete.
            SetupAbs();
        }

        /// <summary>
        /// Samples the step-start values at t0.
        /// </summary>
        public override void SetTimeStart(TimeHourDouble t0)
        {
            var oldHTC = HTC;

            HTC = HTCFunc[t0.Hours];
            if (WindVelFunc != null)
                HTC = 1.0 / (1.0 / HTC + 1.0 / HTCOfWind(WindVelFunc[t0.Hours]));

            P = PowerFunc[t0.Hours];

            // Exact comparison with the previous step's HTC; only a changed value sets the flag.
            MainMatrixPartsChanged = HTC != oldHTC;

            WindSpeed = WindVelFunc == null ? 0.0 : WindVelFunc[t0.Hours];

            // The initial temperature point at 0 h is added only when the run starts at or before
            // 0 h.
            if (t0.Hours <= 0.0)
                ResTempCurve.AddChange(0.0, TempFunc[0.0]);

            // Together with the entry 0.001 h before the step end in SetTimeStep, this holds the
            // recorded wind constant across each step.
            ResWindCurve.AddChange(t0.Hours, WindSpeed);
        }

        public override void SetTimeStep(TimeHourDouble t0, TimeHourDouble t1)
        {
            // T is the average of the temperature function over [t0, t1], not a sample at one end.
            T = TempFunc.Average(t0.Hours, t1.Hours);

            // The temperature curve gets the function's value at the step end.
            ResTempCurve.AddChange(t1.Hours, TempFunc[t1.Hours]);
            ResWindCurve.AddChange(t1.Hours - 0.001, WindSpeed);
        }

        /// <summary>
        /// Temperature is either the absolute value or the casting temperature plus the offset,
        /// constant from 0 h; the HTC is the free-surface value and the power is zero.
        /// </summary>
        public HCBoundCond(CDBdHMoving b, double castingtemp)
        {
            if (b.UseAbs)
                TempFunc.AddChange(0.0, b.TempAbs);
            else
                TempFunc.AddChange(0.0, castingtemp + b.TempDiff); 

            HTCFunc.AddChange(0.0, HTCRealFreeSurf);
            PowerFunc.AddChange(0.0, 0.0);

            Setup();
        }
        /// <summary>
        /// Constant temperature and constant resulting HTC from 0 h, with zero power.
        /// </summary>
        public HCBoundCond(CDBdHConstantNonAir b)
        {
            TempFunc.AddChange(0.0, b.Temp);
            HTCFunc.AddChange(0.0, b.HTC.ResultingHTC);
            PowerFunc.AddChange(0.0, 0.0);

            Setup();
        }

        public HCBoundCond(CDBdHGeneralNonAir b)
        {
            // A varying temperature comes from the channel's resulting curve when a channel is
            // set, otherwise from the description's own variation.
            if (b.TIsVarying)
            {
                if (b.TChannel==null)
                {
                    foreach (var x in b.TVariation.GetRelativeTimeBasedInHours().Data)
                        TempFunc.AddChange(x.X, x.Y);
                }
                else
                {
                    foreach(var x in b.TChannel.ResultingTemp.Data)
                        TempFunc.AddChange(x.X, x.Y);
                }
            }
            else
                TempFunc.AddChange(0.0, b.Temp);

            // The HTC is likewise either taken point by point from its variation or held constant.
            if (b.HTCIsVarying)
            {
                foreach (var x in b.HTCVariation.GetRelativeTimeBasedInHours().Data)
                    HTCFunc.AddChange(x.X, x.Y.ResultingHTC);
            }
            else
                HTCFunc.AddChange(0.0, b.HTC.ResultingHTC);

            PowerFunc.AddChange(0.0, 0.0);

            Setup();
        }

        /// <summary>
        /// Weather-driven boundary with free-surface HTC 9.55 and zero power; SetTimeStart puts
        /// this in series with the wind HTC.
        /// </summary>
        public HCBoundCond(CDAbsBoundHandlingRefWeather b)
        {
            InitWeather(b);

            HTCFunc.AddChange(0.0, HTCRealFreeSurf);
            PowerFunc.AddChange(0.0, 0.0);

            Setup();
        }
        /// <summary>
        /// Fills TempFunc from the air temperature and creates WindVelFunc. Weather protection adds
        /// WPTempDiff to every temperature point and fixes the wind at 1.0 instead of using the
        /// weather data, which gives a wind HTC of 9.55.
        /// </summary>
        protected void InitWeather(CDAbsBoundHandlingRefWeather b)
        {
            var CurrentAddTempDiffByWeatherProtection = b.IsWeatherProtected ? b.WPTempDiff : 0;

            if (b.Weather.ATIsVarying)
            {
                if (b.Weather.ATChannel == null)
                {
                    foreach (var x in b.Weather.ATVariation.GetLinRelativeTimeBasedInHours().Data)
                        TempFunc.AddChange(x.X, x.Y + CurrentAddTempDiffByWeatherProtection);
                }
                else
                {
                    foreach (var x in b.Weather.ATChannel.ResultingTemp.Data)
                        TempFunc.AddChange(x.X, x.Y + CurrentAddTempDiffByWeatherProtection);
                }
            }
            else
                TempFunc.AddChange(0.0, b.Weather.AirTemp + CurrentAddTempDiffByWeatherProtection);

            // Created here, so every constructor that calls InitWeather gets the wind combination
            // in SetTimeStart.
            WindVelFunc = new ConstFuncOfDouble<double>(true);

            if (b.IsWeatherProtected)
            {
                WindVelFunc.AddChange(0.0, 1.0);
            }
            else
            {
                if (b.Weather.WSIsVarying)
                {
                    foreach (var x in b.Weather.WSVariation.GetRelativeTimeBasedInHours().Data)
                        WindVelFunc.AddChange(x.X, x.Y.EditObj.Velocity);
                }
                else
                    WindVelFunc.AddChange(0.0, b.Weather.WindStrength.EditObj.Velocity);
            }
        }

        /// <summary>
        /// Weather temperature and wind, an HTC from its variation or a constant, and radiation
        /// power.
        /// </summary>
        public HCBoundCond(CDBdHGeneralRefWeather b)
        {
            InitWeather(b);

            if (b.HTCIsVarying)
            {
                foreach (var x in b.HTCVariation.GetRelativeTimeBasedInHours().Data)
                    HTCFunc.AddChange(x.X, x.Y.ResultingHTC);
            }
            else
                HTCFunc.AddChange(0.0, b.HTC.ResultingHTC); 

            if (b.RadVarying)
            {
                foreach (var x in b.RadVariation.GetRelativeTimeBasedInHours().Data)
                    PowerFunc.AddChange(x.X, x.Y);
            }
            else
            {
                // For fixed radiation, the power is 0 before the on time, RadPower from then on,
                // and 0 again from the off time. Example: on at 2 h, off at 10 h, power 300 gives
                // entries (0, 0), (2, 300), (10, 0); with an on time of 0 the first entry is
                // skipped because the second lands at 0 h.
                if (b.RadTimeOn.RelTotalHours > 0.0)
                    PowerFunc.AddChange(0.0, 0.0);

                PowerFunc.AddChange(b.RadTimeOn.RelTotalHours, b.RadPower);

                // With zero power the off entry is left out, since the value is already zero.
                if (b.RadPower != 0.0)
                    PowerFunc.AddChange(b.RadTimeOff.RelTotalHours, 0.0);
            }

            Setup();
        }
        /// <summary>
        /// The formwork type picks the HTC: None gives full contact throughout, Fixed uses the
        /// non-removable formwork's HTC, and Conventional uses the formwork's HTC until FwrTime and
        /// full contact after it.
        /// </summary>
        public HCBoundCond(CDBdHBottomOldC b)
        {
            InitWeather(b);

            switch(b.FWType)
            {
                case CDBdHBottomOldC.FWTypeEnum.None:
                    HTCFunc.AddChange(0.0, HTCFullContact);
                    break;
                case CDBdHBottomOldC.FWTypeEnum.Fixed:
                    HTCFunc.AddChange(0, b.NonRemoveFormwork.EditObj.ResultingHTC);
                    break;
                case CDBdHBottomOldC.FWTypeEnum.Conventional:
                    HTCFunc.AddChange(0.0, b.ConvFormwork.EditObj.ResultingHTC);
                    HTCFunc.AddChange(b.FwrTime.RelTotalHours, HTCFullContact);
                    break;
            }

            if (b.RadVarying)
            {
                foreach (var x in b.RadVariation.GetRelativeTimeBasedInHours().Data)
                    PowerFunc.AddChange(x.X, x.Y);
            }
            else
            {
                if (b.RadTimeOn.RelTotalHours > 0.0)
                    PowerFunc.AddChange(0.0, 0.0);

                PowerFunc.AddChange(b.RadTimeOn.RelTotalHours, b.RadPower);

                if (b.RadPower != 0.0)
                    PowerFunc.AddChange(b.RadTimeOff.RelTotalHours, 0.0);
            }

            Setup();
        }

        /// <summary>
        /// Covering gives full contact until CovTimeOn, the covering's HTC from there, and full
        /// contact again at CovTimeOff. That last entry is skipped when the covering's HTC already
        /// equals full contact. Radiation follows the same pattern as in the other constructors.
        /// </summary>
        public HCBoundCond(CDBdHTopYC b)
        {
            InitWeather(b);

            if (b.CovVarying)
            {
                foreach (var x in b.CovVariation.GetRelativeTimeBasedInHours().Data)
                    HTCFunc.AddChange(x.X, x.Y.EditObj.ResultingHTC);
            }
            else
            {
                if (b.CovTimeOn.RelTotalHours > 0.0)
                    HTCFunc.AddChange(0.0, HTCFullContact);

                HTCFunc.AddChange(b.CovTimeOn.RelTotalHours, b.Covering.EditObj.ResultingHTC);

                if (b.Covering.EditObj.ResultingHTC != HTCFullContact)
                    HTCFunc.AddChange(b.CovTimeOff.RelTotalHours, HTCFullContact);
            }

            if (b.RadVarying)
            {
                foreach (var x in b.RadVariation.GetRelativeTimeBasedInHours().Data)
                    PowerFunc.AddChange(x.X, x.Y);
            }
            else
            {
                if (b.RadTimeOn.RelTotalHours > 0.0)
                    PowerFunc.AddChange(0.0, 0.0);

                PowerFunc.AddChange(b.RadTimeOn.RelTotalHours, b.RadPower);

                if (b.RadPower != 0.0)
                    PowerFunc.AddChange(b.RadTimeOff.RelTotalHours, 0.0);
            }

            Setup();
        }

        /// <summary>
        /// Weather temperature and wind, with the insulation's constant HTC.
        /// </summary>
        public HCBoundCond(CDBdHVertical b)
        {
            InitWeather(b);

            HTCFunc.AddChange(0.0, b.Insulation.EditObj.ResultingHTC);
            
            Setup();
        }

        /// <summary>
        /// Formwork HTC from 0 h. With manual removal, full contact holds from FwrTime for
        /// AiDelayOn hours, then the after-insulation HTC applies, then full contact again from
        /// AiTimeOff. Example: removal at 24 h with a 2 h delay gives (24, 1000) and then (26,
        /// insulation HTC); with no delay only the insulation entry at 24 h is added.
        /// </summary>
        protected HCBoundCond(CDBdHVerticalYC b)
        {
            InitWeather(b);

            HTCFunc.AddChange(0.0, b.ConvFormwork.EditObj.ResultingHTC);

            if (b.ManualFormworkRemoval) // manually remove formwork then insulate
            {
                if (b.AiDelayOn.TotalHours > 0.0)
                    HTCFunc.AddChange(b.FwrTime.RelTotalHours, HTCFullContact);

                HTCFunc.AddChange(b.FwrTime.RelTotalHours + b.AiDelayOn.TotalHours, b.AfterInsulation.EditObj.ResultingHTC);

                if (b.AfterInsulation.EditObj.ResultingHTC != HTCFullContact)
                    HTCFunc.AddChange(b.AiTimeOff.RelTotalHours, HTCFullContact);
            }

            Setup();
        }


        /// <summary>
        /// Cooling pipe with a constant medium temperature. While the pipe is on, the HTC is the
        /// pipe HTC times the first hole's correction factor, so Holes needs at least one entry;
        /// while it is off, the HTC is 0. Example: pipe HTC 200 with factor 0.5 gives 100 while on.
        /// </summary>
        public HCBoundCond(CDHoleSeq seq)
        {
            TempFunc.AddChange(0, seq.Handling.MediumTemp);

            if (seq.Handling.OnOffVarying)
            {
                foreach (var x in seq.Handling.OnOffVariation.GetRelativeTimeBasedInHours().Data)
                    HTCFunc.AddChange(x.X, x.Y ? seq.CoolingPipe.EditObj.ResultingHTC * seq.HoleSeq.Holes[0].HTCCorrectionFactor : 0.0);
            }
            else
            {
                if (seq.Handling.TimeOn.RelTotalHours > 0.0)
                    HTCFunc.AddChange(0.0, 0.0);

                HTCFunc.AddChange(seq.Handling.TimeOn.RelTotalHours, seq.CoolingPipe.EditObj.ResultingHTC * seq.HoleSeq.Holes[0].HTCCorrectionFactor);

                // The test uses the uncorrected pipe HTC, so a nonzero pipe HTC adds the off entry
                // even when the correction factor is 0.
                if (seq.CoolingPipe.EditObj.ResultingHTC != 0.0)
                    HTCFunc.AddChange(seq.Handling.TimeOff.RelTotalHours, 0.0);
            }

            Setup();
        }

        /// <summary>
        /// Full contact throughout, plus radiation.
        /// </summary>
        public HCBoundCond(CDBdHBottom b)
        {
            InitWeather(b);

            HTCFunc.AddChange(0.0, HTCFullContact);

            if (b.RadVarying)
            {
                foreach (var x in b.RadVariation.GetRelativeTimeBasedInHours().Data)
                    PowerFunc.AddChange(x.X, x.Y);
            }
            else
            {
                if (b.RadTimeOn.RelTotalHours > 0.0)
                    PowerFunc.AddChange(0.0, 0.0);

                PowerFunc.AddChange(b.RadTimeOn.RelTotalHours, b.RadPower);

                if (b.RadPower != 0.0)
                    PowerFunc.AddChange(b.RadTimeOff.RelTotalHours, 0.0);
            }

            Setup();
        }

        /// <summary>
        /// The formwork HTC depends on FWType, and radiation uses the same pattern as the other
        /// constructors.
        /// </summary>
        protected HCBoundCond(CDBdHBottomYC b)
        {
            InitWeather(b);

            switch (b.FWType)
            {
                case CDBdHBottomYC.FWTypeEnum.SolvingCriterium:
                    // The conventional formwork HTC holds until the requirements are met;
                    // HCBoundCondBottomYC adds the removal.
                    HTCFunc.AddChange(0.0, b.ConvFormwork.EditObj.ResultingHTC);
                    break;
                case CDBdHBottomYC.FWTypeEnum.NonRemove:
                    HTCFunc.AddChange(0, b.NonRemoveFormwork.EditObj.ResultingHTC);
                    break;
                // Conventional formwork until FwrTime, full contact after it.
                case CDBdHBottomYC.FWTypeEnum.FWRTime:
                    HTCFunc.AddChange(0.0, b.ConvFormwork.EditObj.ResultingHTC);
                    HTCFunc.AddChange(b.FwrTime.RelTotalHours, HTCFullContact);
                    break;
            }

            if (b.RadVarying)
            {
                foreach (var x in b.RadVariation.GetRelativeTimeBasedInHours().Data)
                    PowerFunc.AddChange(x.X, x.Y);
            }
            else
            {
                if (b.RadTimeOn.RelTotalHours > 0.0)
                    PowerFunc.AddChange(0.0, 0.0);

                PowerFunc.AddChange(b.RadTimeOn.RelTotalHours, b.RadPower);

                if (b.RadPower != 0.0)
                    PowerFunc.AddChange(b.RadTimeOff.RelTotalHours, 0.0);
            }

            Setup();
        }

        /// <summary>
        /// Same covering and radiation handling as the CDBdHTopYC constructor.
        /// </summary>
        protected HCBoundCond(CDBdHTopYCGlatt b)
        {
            InitWeather(b);

            if (b.CovVarying)
            {
                foreach (var x in b.CovVariation.GetRelativeTimeBasedInHours().Data)
                    HTCFunc.AddChange(x.X, x.Y.EditObj.ResultingHTC);
            }
            else
            {
                if (b.CovTimeOn.RelTotalHours > 0.0)
                    HTCFunc.AddChange(0.0, HTCFullContact);

                HTCFunc.AddChange(b.CovTimeOn.RelTotalHours, b.Covering.EditObj.ResultingHTC);

                if (b.Covering.EditObj.ResultingHTC != HTCFullContact)
                    HTCFunc.AddChange(b.CovTimeOff.RelTotalHours, HTCFullContact);
            }

            if (b.RadVarying)
            {
                foreach (var x in b.RadVariation.GetRelativeTimeBasedInHours().Data)
                    PowerFunc.AddChange(x.X, x.Y);
            }
            else
            {
                if (b.RadTimeOn.RelTotalHours > 0.0)
                    PowerFunc.AddChange(0.0, 0.0);

                PowerFunc.AddChange(b.RadTimeOn.RelTotalHours, b.RadPower);

                if (b.RadPower != 0.0)
                    PowerFunc.AddChange(b.RadTimeOff.RelTotalHours, 0.0);
            }

            Setup();
        }
    }
}

/*
 * Builds the time-dependent heat and moisture boundary conditions for one surface from several
 * kinds of boundary description, then evaluates them during a run. Each constructor fills the
 * change functions for coefficients, power, wind and phase flags, and appends conditions to the
 * environment chain in TempModel. It then calls Setup, which gathers the change times into
 * TimePoints and resets the computed coefficients. For each interval, SetTimeStart(t0) sets HTC,
 * MTC, P and WindSpeed and flags whether HTC changed. SetTimeStep(t0, t1) then averages T, VC and
 * RH over the interval and recomputes MTC with that T. Both methods also append points in hours to
 * the result curves.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.MtrlManager;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Results;

namespace TELVINO.ConTeSt.HeatMoistComputation
{
    public class HMCBoundCond : HMCAbsCond
    {
        #region Protected sticky variables
        /// <summary>
        /// Marks full contact. SetTimeStart substitutes it on a free boundary, and the constructors
        /// compare HTC values against it with exact equality to decide whether MTC becomes
        /// MTCFullContact or 0.
        /// </summary>
        protected readonly double HTCFullContact = 1000.0;
        /// <summary>
        /// Equals HTCOfWind(1.0) = 5.6 + 3.95 = 9.55 W/(m2 K); the casting constructor uses it as
        /// the surface HTC.
        /// </summary>
        protected readonly double HTCRealFreeSurf = HTCOfWind(1.0);
        /// <summary>
        /// Mass transfer counterpart of HTCFullContact: constructors pair it with an HTC of
        /// HTCFullContact, and pair any other HTC with an MTC of 0.
        /// </summary>
        protected readonly double MTCFullContact = 1;

        /// <summary>
        /// Holds the chain of environment conditions (ListCond) that constructors append to, each
        /// new condition linked to the one before it; SetTimeStep reads averaged temperature,
        /// vapour concentration and RH from it.
        /// </summary>
        protected HMCEnvComplexModel TempModel = new HMCEnvComplexModel(604800.0);
        protected LinearFuncOfDouble TempFunc = new LinearFuncOfDouble(true);
        protected LinearFuncOfDouble RHFunc = new LinearFuncOfDouble(true);
        /// <summary>
        /// Records from which time climate data applies; its change times feed TimePoints.
        /// </summary>
        protected ConstFuncOfDouble<bool> UseClimate = new ConstFuncOfDouble<bool>(true);
        protected HMCClimate Climate;

        /// <summary>
        /// When true at a time and HMTCFixed is false, SetTimeStart replaces the HTCFunc and
        /// MTCFunc values with full contact, so only the wind term remains; set from the
        /// tight-house, drying and indoor start times.
        /// </summary>
        protected ConstFuncOfDouble<bool> UseFreeBoundary = new ConstFuncOfDouble<bool>(true);
        protected ConstFuncOfDouble<double> HTCFunc = new ConstFuncOfDouble<double>(true);
        protected ConstFuncOfDouble<double> PowerFunc = new ConstFuncOfDouble<double>(true);
        /// <summary>
        /// When true, the wind terms and WindSpeed use 1 m/s instead of the WindVelFunc value.
        /// </summary>
        protected ConstFuncOfDouble<bool> NoWind = new ConstFuncOfDouble<bool>(true);

        /// <summary>
        /// Drying and indoor phases set either a forced value (ForceTemp with ForcedTempFunc,
        /// ForceRH with ForcedRHFunc) or a difference (TempDiffFunc, VCDiffFunc) at their start
        /// time; the same choice is passed to the condition appended to TempModel.
        /// </summary>
        protected ConstFuncOfDouble<double> TempDiffFunc = new ConstFuncOfDouble<double>(true);
 
        protected ConstFuncOfDouble<bool> ForceTemp = new ConstFuncOfDouble<bool>(true);
        protected ConstFuncOfDouble<double> ForcedTempFunc = new ConstFuncOfDouble<double>(true);
        protected ConstFuncOfDouble<bool> ForceRH = new ConstFuncOfDouble<bool>(true);
        protected ConstFuncOfDouble<double> ForcedRHFunc = new ConstFuncOfDouble<double>(true);
        protected ConstFuncOfDouble<double> VCDiffFunc = new ConstFuncOfDouble<double>(true);

        protected ConstFuncOfDouble<double> MTCFunc = new ConstFuncOfDouble<double>(true);

        /// <summary>
        /// Stays null unless InitWeather runs; while null, neither coefficient gets a wind term and
        /// WindSpeed is 0.
        /// </summary>
        protected ConstFuncOfDouble<double> WindVelFunc;

        /// <summary>
        /// Set for non-removable formwork; keeps HTCFunc and MTCFunc in force even when
        /// UseFreeBoundary turns true.
        /// </summary>
        protected bool HMTCFixed; 

        #endregion
        #region Calculated
        /// <summary> Temperature [K] </summary>
        public double T { get; protected set; }
        /// <summary> Heat transfer coefficient [W/(m2 K)] </summary>
        public double HTC { get; protected set; }
        /// <summary> Ambient pressure [Pa]</summary>
        public double P { get; protected set; }
        // MTC [kg/(m2.s.Pa)]
        public double MTC { get; protected set; }
        /// <summary> Vapour concentration [kg/m3] </summary>
        public double VC { get; protected set; }

        /// <summary> MTC multiplied by sorption factor </summary>
        public double GetMTCSorp(double sorpfact)
        {
            return MTC * sorpfact;
        }

        /// <summary>
        /// Set by SetTimeStart and reused by SetTimeStep for the wind result curve.
        /// </summary>
        public double WindSpeed { get; protected set; }
        public double RH { get; protected set; }
        /// <summary>
        /// Result curves use time in hours, with RH in percent.
        /// </summary>
        public LinearFuncOfDouble ResTempCurve { get; private set; }
        public LinearFuncOfDouble ResWindCurve { get; private set; }
        public LinearFuncOfDouble ResRHCurve { get; private set; }
        /// <summary>
        /// Phase start events (tight house, drying, indoor) with their time in hours.
        /// </summary>
        public List<RSDoubleBasedString> ResultEvents { get; private set; } = new List<RSDoubleBasedString>();

        #endregion
        #region MTC-utilities
        /// <summary>
        /// Calculates HTC based on wind velocity w [m/s]
        /// </summary>
        public static double HTCOfWind(double w)
        {
            // Linear below 5 m/s; from 5 m/s the power law 7.6·w^0.78, written as exp(0.78·ln w).
            // Example: w = 2 gives 5.6 + 7.9 = 13.5, and w = 5 gives 7.6·3.51 ≈ 26.7 against 25.35
            // from the linear branch, so the value jumps slightly at 5 m/s.
            if (w >= 5)
                return 7.6 * Math.Exp(0.78 * Math.Log(w));
            else
                return 5.6 + 3.95 * w;
        }

        /// <summary>
        /// Calculate MTC (kg/s m2 Pa) based on wind (m/s) and temperature (K) according to Carrera & Torgal 
        /// (refered to in Test/HMCBoundCond.cs MTC is calculated according to "Hygrothermal Properties of Struct. materials", J.C Torgal, 2012, page 120)
        /// </summary>
        public static double MTCOfWind(double w, double T)
        {   
            // Dl f(w) = 2,188 x 10-8 + 1,859 x 10-8·w där f(w) är [kg/(s.m.Pa)] och w är [m/s].
            return (2.188e-8 + 1.859e-8 * w) * NonIsoThermal.Ps(T) / NonIsoThermal.Vs(T);
        }
        #endregion
        #region Setup
        /// <summary>
        /// Must run after a constructor has added every change, because it unions their change
        /// times into the inherited TimePoints. A change added later would not become a step
        /// boundary.
        /// </summary>
        private void Setup()
        {
            // Contains keeps each time once by exact equality, and the list is not sorted here.
            // TempFunc and RHFunc are not scanned; the forced value functions share their times
            // with ForceTemp and ForceRH, which are scanned.
            foreach (FuncPointOfDouble<bool> fpd in UseClimate.Data)
                if (!TimePoints.Contains(fpd.X))
                    TimePoints.Add(fpd.X);

            // Scanned only when InitWeather created the wind function.
            if (WindVelFunc != null)
                foreach (FuncPointOfDouble<double> fpd in WindVelFunc.Data)
                    if (!TimePoints.Contains(fpd.X))
                        TimePoints.Add(fpd.X);

            foreach (FuncPointOfDouble<double> fpd in HTCFunc.Data)
                if (!TimePoints.Contains(fpd.X))
                    TimePoints.Add(fpd.X);

            foreach (FuncPointOfDouble<double> fpd in PowerFunc.Data)
                if (!TimePoints.Contains(fpd.X))
                    TimePoints.Add(fpd.X);

            foreach (FuncPointOfDouble<bool> fpd in NoWind.Data)
                if (!TimePoints.Contains(fpd.X))
                    TimePoints.Add(fpd.X);

            foreach (FuncPointOfDouble<double> fpd in TempDiffFunc.Data)
                if (!TimePoints.Contains(fpd.X))
                    TimePoints.Add(fpd.X);

            foreach (FuncPointOfDouble<bool> fpd in ForceTemp.Data)
                if (!TimePoints.Contains(fpd.X))
                    TimePoints.Add(fpd.X);

            foreach (FuncPointOfDouble<bool> fpd in ForceRH.Data)
                if (!TimePoints.Contains(fpd.X))
                    TimePoints.Add(fpd.X);

            foreach (FuncPointOfDouble<double> fpd in VCDiffFunc.Data)
                if (!TimePoints.Contains(fpd.X))
                    TimePoints.Add(fpd.X);

            foreach (FuncPointOfDouble<double> fpd in MTCFunc.Data)
                if (!TimePoints.Contains(fpd.X))
                    TimePoints.Add(fpd.X);

            foreach (FuncPointOfDouble<bool> fpd in UseFreeBoundary.Data)
                if (!TimePoints.Contains(fpd.X))
                    TimePoints.Add(fpd.X);

            // -1 is not a usable coefficient, so the first SetTimeStart compares against it and
            // normally reports MainMatrixPartsChanged; MTC is overwritten before use.
            HTC = -1.0;
            MTC = -1.0;

            // Fresh curves on each Setup, so results start empty for this condition.
            ResTempCurve = new LinearFuncOfDouble(true);
            ResWindCurve = new LinearFuncOfDouble(true);
            ResRHCurve = new LinearFuncOfDouble(true);

            // Runs last so the base class sees the complete TimePoints.
            SetupAbs();
        }

        #endregion
        #region Tight house and drying
        /// <summary>
        /// Start times in seconds; -1 means the phase is not configured, which the properties below
        /// test with &gt;= 0.
        /// </summary>
        private double TightHouseTimeStart = -1.0;
        private double DryingTimeStart = -1.0;
        private double IndoorTimeStart = -1.0;

        /// <summary>
        /// Phases nest: a configured drying or indoor start alone makes IsTightHouse true, and
        /// indoor also makes IsDrying true. Example: drying at 864000 s with no tight-house phase
        /// gives IsTightHouse and IsDrying true from 864000 s on. All three compare against
        /// CurTime, the t0 of the last SetTimeStart or SetTimeStep.
        /// </summary>
        public bool IsTightHouse { get { return (TightHouseTimeStart >= 0 && CurTime >= TightHouseTimeStart) || (DryingTimeStart >= 0 && CurTime >= DryingTimeStart) || (IndoorTimeStart >= 0 && CurTime >= IndoorTimeStart); } }
        public bool IsDrying { get { return (DryingTimeStart >= 0 && CurTime >= DryingTimeStart) || (IndoorTimeStart >= 0 && CurTime >= IndoorTimeStart); } }
        public bool IsIndoor { get { return (IndoorTimeStart >= 0 && CurTime >= IndoorTimeStart); } }

        #endregion
        #region Base routines
        private double CurTime;

        /// <summary>
        /// Call before SetTimeStep of the same interval: MainMatrixPartsChanged and the WindSpeed
        /// that SetTimeStep plots come from here.
        /// </summary>
        public override void SetTimeStart(double t0)
        {
            CurTime = t0;
            // Kept to detect whether HTC changes in this call.
            double prevhtc = HTC;

            // A free boundary replaces the function values with full contact, unless non-removable
            // formwork has fixed them.
            if (UseFreeBoundary[t0] && !HMTCFixed)
            {
                HTC = HTCFullContact;
                MTC = MTCFullContact;
            }
            else
            {
                HTC = HTCFunc[t0];
                MTC = MTCFunc[t0];
            }
            
            // Adds the wind surface term in series: 1/HTC = 1/HTC + 1/HTCOfWind(w). Example: HTC
            // 1000 at 1 m/s gives 1/(0.001 + 1/9.55) ≈ 9.46. An HTC of 0 gives 1/0 = infinity in
            // double arithmetic, so the total stays 0.
            if (WindVelFunc != null)
                if (NoWind[t0])
                    HTC = 1 / (1 / HTC + 1 / HTCOfWind(1.0));
                else
                    HTC = 1 / (1 / HTC + 1 / HTCOfWind(WindVelFunc[t0]));

            // Same series rule for MTC, applied only when MTC is positive, so an MTC of 0 set for
            // a covering stays 0. MTCOfWind uses the T left from the previous SetTimeStep;
            // SetTimeStep recomputes MTC with this interval's T.
            if (WindVelFunc != null && MTC > 0)
            {
                if (NoWind[t0])
                    MTC = 1 / (1 / MTC + 1 / MTCOfWind(1.0, T));
                else
                    MTC = 1 / (1 / MTC + 1 / MTCOfWind(WindVelFunc[t0],T));
            }
            // Taken straight from PowerFunc, which the weather constructors fill from their
            // radiation schedule.
            P = PowerFunc[t0];

            // Only an HTC change sets the flag; MTC and P changes do not. The comparison is exact,
            // so any difference counts.
            MainMatrixPartsChanged = !(HTC == prevhtc);
            // 0 without a wind function, 1 m/s when NoWind holds, else the wind function value.
            WindSpeed = WindVelFunc == null ? 0.0 : NoWind[t0] ? 1.0 : WindVelFunc[t0];

            // At or before time 0, adds the starting temperature and RH at hour 0, averaged over
            // the first second; RH is multiplied by 100 to give percent.
            double t0h = t0 / 3600.0;
            if (t0h <= 0)
            {
                ResTempCurve.AddChange(0, TempModel.GetAveTemp(0, 1));
                ResRHCurve.AddChange(0, TempModel.GetAveRH(0, 1) * 100);
            }
            // Pairs with the point SetTimeStep adds 0.001 h before t1, so the curve shows each
            // interval's wind as a level with near-vertical edges.
            ResWindCurve.AddChange(t0h, WindSpeed);
        }

        /// <summary>
        /// HTC, P and WindSpeed stay as SetTimeStart set them; only the environment averages and
        /// MTC change here.
        /// </summary>
        public override void SetTimeStep(double t0, double t1)
        {
            CurTime = t0;
            // Averages over the whole interval [t0, t1].
            T = TempModel.GetAveTemp(t0, t1);
            VC = TempModel.GetAveVC(t0, t1);
            RH = TempModel.GetAveRH(t0, t1);

            // Rebuilds MTC as SetTimeStart does, now with the averaged T of this interval.
            if (UseFreeBoundary[t0] && !HMTCFixed)
                MTC = MTCFullContact;
            else
                MTC = MTCFunc[t0];

            if (WindVelFunc != null && MTC > 0)
            {
                if (NoWind[t0])
                    MTC = 1 / (1 / MTC + 1 / MTCOfWind(1.0, T));
                else
                      MTC = 1 / (1 / MTC + 1 / MTCOfWind(WindVelFunc[t0], T));
            }

            // Temperature and RH are sampled over the one second after t1 and stored at t1 in
            // hours. Wind is stored 0.001 h (3.6 s) before t1, because the next SetTimeStart adds
            // the new speed at t1 when the next interval starts there.
            double t1h = t1 / 3600.0;
            ResTempCurve.AddChange(t1h, TempModel.GetAveTemp(t1, t1 + 1.0));
            ResWindCurve.AddChange(t1h - 0.001, WindSpeed);
            ResRHCurve.AddChange(t1h, TempModel.GetAveRH(t1, t1 + 1.0) * 100); ;
        }

        #endregion
        #region Constructors
        //
        // Handling of CASTING PROCESSES
        // 

        public HMCBoundCond(CDBdHMoving b, double castingtemp)
        {
            // Each flag function gets false at time 0 so lookups have a value from the start; the
            // casting case creates no wind function.
            ForceTemp.AddChange(0, false);
            ForceRH.AddChange(0, false);
            UseClimate.AddChange(0, false);
            NoWind.AddChange(0, false);
            UseFreeBoundary.AddChange(0, false);

            // Temperature is either absolute or relative to the casting temperature, e.g. 20 + 5 =
            // 25 with TempDiff 5.
            if (b.UseAbs)
                TempFunc.AddChange(0, b.TempAbs);
            else
                TempFunc.AddChange(0, castingtemp + b.TempDiff);

            // Uses the fixed free-surface HTC of 9.55; with no wind function, SetTimeStart uses it
            // as is.
            HTCFunc.AddChange(0.0, HTCRealFreeSurf);
            PowerFunc.AddChange(0.0, 0.0);

            // RH 1 as a fraction; with MTC 0 and no free boundary, SetTimeStart and SetTimeStep
            // keep MTC at 0 for this case.
            RHFunc.AddChange(0, 1);
            MTCFunc.AddChange(0.0, 0.0);
            VCDiffFunc.AddChange(0.0, 0.0);

            // Appends a varying condition driven by TempFunc and RHFunc; LastOrDefault links it to
            // the last condition already in the list, or to null if there is none.
            this.TempModel.ListCond.Add(new HMCEnvCondVarying(0.0, TempModel.ListCond.LastOrDefault(), this.TempFunc, this.RHFunc));
            // Setup runs last in every constructor, after all changes are added.
            Setup();
        }

        public HMCBoundCond(CDBdHConstantNonAir b)
        {
            ForceTemp.AddChange(0, false);
            ForceRH.AddChange(0, false);
            UseClimate.AddChange(0, false);
            NoWind.AddChange(0, false);
            UseFreeBoundary.AddChange(0, false);

            // Constant temperature and HTC from the description; this constructor adds no MTC or
            // RH changes.
            TempFunc.AddChange(0, b.Temp);
            HTCFunc.AddChange(0.0, b.HTC.ResultingHTC);
            PowerFunc.AddChange(0.0, 0.0);

            this.TempModel.ListCond.Add(new HMCEnvCondVarying(0.0, TempModel.ListCond.LastOrDefault(), this.TempFunc, this.RHFunc));
            Setup();
        }

        public HMCBoundCond(CDBdHGeneralNonAir b)
        {
            ForceTemp.AddChange(0, false);
            ForceRH.AddChange(0, false);
            UseClimate.AddChange(0, false);
            NoWind.AddChange(0, false);
            UseFreeBoundary.AddChange(0, false);

            // Varying temperature comes from TChannel when one is set, otherwise from TVariation.
            // Both are hour-based and converted to seconds by ×3600, e.g. 2 h → 7200 s.
            if (b.TIsVarying)
            {
                if (b.TChannel == null)
                    foreach (FuncPointOfDouble<double> fp in b.TVariation.GetRelativeTimeBasedInHours().Data)
                        TempFunc.AddChange(fp.X * 3600.0, fp.Y);
                else
                    foreach (FuncPointOfDouble<double> fp in b.TChannel.ResultingTemp.Data)
                        TempFunc.AddChange(fp.X * 3600.0, fp.Y);
            }
            else
                TempFunc.AddChange(0, b.Temp);

            // HTC changes are converted from hours to seconds the same way.
            if (b.HTCIsVarying)
                foreach (FuncPointOfDouble<HTCObject> fp in b.HTCVariation.GetRelativeTimeBasedInHours().Data)
                    HTCFunc.AddChange(fp.X * 3600.0, fp.Y.ResultingHTC);
            else
                HTCFunc.AddChange(0.0, b.HTC.ResultingHTC);

            PowerFunc.AddChange(0.0, 0.0);

            this.TempModel.ListCond.Add(new HMCEnvCondVarying(0.0, TempModel.ListCond.LastOrDefault(), this.TempFunc, this.RHFunc));
            Setup();
        }


        //
        // Handling of WEATHER
        //
        // identical initialisation for handling happened for the following three constructors (reference-weather, bottom, top)
        // so we put this partial functionality into one single init-routine

        protected void InitWeather(CDAbsBoundHandlingRefWeather b, DateTime starttime, DateTime stoptime)
        {
            // Shared by the weather constructors. It resets the flags at 0 and builds the wind
            // function, the outdoor condition chain and the tight-house, drying and indoor phases.
            // Callers add HTC, MTC and power changes afterwards and then call Setup.
            ForceTemp.AddChange(0, false);
            ForceRH.AddChange(0, false);
            UseClimate.AddChange(0, false);
            NoWind.AddChange(0, false);
            UseFreeBoundary.AddChange(0, false);

             // Creating WindVelFunc here turns on the wind terms in SetTimeStart and SetTimeStep;
             // hours are converted to seconds.
             WindVelFunc = new ConstFuncOfDouble<double>(true);
            if (b.Weather.WSIsVarying)
                foreach (FuncPointOfDouble<MMWindDescr> fp in b.Weather.WSVariation.GetRelativeTimeBasedInHours().Data)
                    WindVelFunc.AddChange(
                        fp.X * 3600.0, //<-- WindVelFunc ska ha tid i sekunder 
                        fp.Y.EditObj.Velocity);
                
                else
                    WindVelFunc.AddChange(0.0, //<--  ska ha tid i sekunder 
                        b.Weather.WindStrength.EditObj.Velocity);

            // Tracks the latest outdoor condition appended; the drying and indoor conditions
            // receive it.
            HMCEnvCondAbs prev = null;

            // Initial description: temperature from ATChannel, ATVariation (linear hour-based
            // form) or a constant, and RH converted from percent to a fraction, e.g. 75 → 0.75.
            if (b.Weather.Moist.UseInitialDescription)
            {
                if (b.Weather.ATIsVarying)
                {
                    if (b.Weather.ATChannel == null)
                        foreach (FuncPointOfDouble<double> fp in b.Weather.ATVariation.GetLinRelativeTimeBasedInHours().Data)
                            TempFunc.AddChange(fp.X * 3600.0, fp.Y);
                    else
                        foreach (FuncPointOfDouble<double> fp in b.Weather.ATChannel.ResultingTemp.Data)
                            TempFunc.AddChange(fp.X * 3600.0, fp.Y);
                }
                else
                    TempFunc.AddChange(0.0, b.Weather.AirTemp);

                // Climate is off at 0; the climate-town block below switches it on.
                UseClimate.AddChange(0, false);

                if (b.Weather.Moist.RHIsVarying)
                {
                    foreach (FuncPointOfDouble<double> fp in b.Weather.Moist.RHVariation.GetRelativeTimeBasedInHours().Data)
                        RHFunc.AddChange(fp.X * 3600.0, fp.Y / 100.0);
                }
                else
                    RHFunc.AddChange(0.0, b.Weather.Moist.RH / 100.0);

                // Becomes prev and is linked to any condition already in the list.
                prev = new HMCEnvCondVarying(0.0, TempModel.ListCond.LastOrDefault(), this.TempFunc, this.RHFunc);
                TempModel.ListCond.Add(prev);
            }

            // With a climate town, the climate condition takes over after StartClimateDelayDays
            // when an initial description exists, otherwise from time 0. Days are converted to
            // seconds by ×86400, e.g. 3 days → 259200 s.
            if (b.Weather.Moist.UseClimateTown)
            {

                Climate = new HMCClimate(b.Weather.Moist.ClimateTown.EditObj, starttime, stoptime, b.Weather.Moist.ClimateDiff);

                if (b.Weather.Moist.UseInitialDescription)
                {
                    UseClimate.AddChange(b.Weather.Moist.StartClimateDelayDays * 24.0 * 3600.0, true);
                    prev = new HMCEnvCondClimate(b.Weather.Moist.StartClimateDelayDays * 24.0 * 3600.0, TempModel.ListCond.LastOrDefault(), Climate);
                    TempModel.ListCond.Add(prev);
                }
                else
                {
                    prev = new HMCEnvCondClimate(0.0, TempModel.ListCond.LastOrDefault(), Climate);
                    TempModel.ListCond.Add(prev);
                    UseClimate.AddChange(0, true);
                }
            }

            // Tight house: from its start time, wind is taken as 1 m/s, the boundary becomes free
            // (full contact plus the wind term), and the climate gets SetNoRain.
            if (b.Moist.UseTightHouse)
            {
                TightHouseTimeStart = b.Moist.TightHouseStartTime.RelTotalDays * 24.0 * 3600.0;

                // Event time in hours, e.g. 10 days → 864000 s → 240 h.
                ResultEvents.Add(new RSDoubleBasedString(TightHouseTimeStart / 3600.0, Xlator.X("Tätt hus"), RSSourceCompTypeEnum.Heat, true));
                NoWind.AddChange(TightHouseTimeStart, true);
                
                UseFreeBoundary.AddChange(TightHouseTimeStart, true);

                if (Climate != null) Climate.SetNoRain(TightHouseTimeStart);
            }

            if (b.Moist.UseDrying)
            {
                // Drying repeats the tight-house switches from its own start time. It then sets RH
                // and temperature either as forced values or as differences; RH percent is divided
                // by 100 and the VC difference by 1000.
                DryingTimeStart = b.Moist.DryingStartTime.RelTotalDays * 24.0 * 3600.0;

                ResultEvents.Add(new RSDoubleBasedString(b.Moist.DryingStartTime.RelTotalDays * 24.0, Xlator.X("Torkklimat"), RSSourceCompTypeEnum.Heat, true));
                NoWind.AddChange(DryingTimeStart, true);
                UseFreeBoundary.AddChange(DryingTimeStart, true);
                if (Climate != null) Climate.SetNoRain(DryingTimeStart);


                if (b.Moist.UseDryingRH)
                {
                    ForceRH.AddChange(DryingTimeStart, true);
                    ForcedRHFunc.AddChange(DryingTimeStart, b.Moist.DryingRH / 100.0);
                }
                else
                {
                    ForceRH.AddChange(DryingTimeStart, false);
                    VCDiffFunc.AddChange(DryingTimeStart, b.Moist.DryingVCDiff / 1000.0);
                }

                if (b.Moist.UseDryingTemp)
                {
                    ForceTemp.AddChange(DryingTimeStart, true);
                    ForcedTempFunc.AddChange(DryingTimeStart, b.Moist.DryingTemp);
                }
                else
                {
                    ForceTemp.AddChange(DryingTimeStart, false);
                    TempDiffFunc.AddChange(DryingTimeStart, b.Moist.DryingTempDiff);
                }

                // Linked to the last condition and also given prev, the last outdoor condition;
                // Last() needs at least one condition already in ListCond. The flags passed are
                // true when a difference, not a forced value, is used.
                TempModel.ListCond.Add(new HMCEnvCondDrying(DryingTimeStart, TempModel.ListCond.Last(),
                    !b.Moist.UseDryingRH, b.Moist.UseDryingRH ? b.Moist.DryingRH / 100.0 : b.Moist.DryingVCDiff / 1000.0,
                    !b.Moist.UseDryingTemp, b.Moist.UseDryingTemp ? b.Moist.DryingTemp : b.Moist.DryingTempDiff, prev));
                    
            }

            if (b.Moist.UseIndoor)
            {
                // Indoor works like drying, except that the temperature is always forced to
                // IndoorTemp.
                IndoorTimeStart = b.Moist.IndoorStartTime.RelTotalDays * 24.0 * 3600.0;
                ResultEvents.Add(new RSDoubleBasedString(b.Moist.IndoorStartTime.RelTotalDays * 24.0, Xlator.X("Inomhusklimat"), RSSourceCompTypeEnum.Heat, true));
                NoWind.AddChange(IndoorTimeStart, true);
                UseFreeBoundary.AddChange(IndoorTimeStart, true);

                if (Climate != null) Climate.SetNoRain(IndoorTimeStart);

                if (b.Moist.UseIndoorRH)
                {
                    ForceRH.AddChange(IndoorTimeStart, true);
                    ForcedRHFunc.AddChange(IndoorTimeStart, b.Moist.IndoorRH / 100.0);
                }
                else
                {
                    ForceRH.AddChange(IndoorTimeStart, false);
                    VCDiffFunc.AddChange(IndoorTimeStart, b.Moist.IndoorVCDiff / 1000.0);
                }

                ForceTemp.AddChange(IndoorTimeStart, true);
                ForcedTempFunc.AddChange(IndoorTimeStart, b.Moist.IndoorTemp);

                // Has the same Last() precondition and the same difference flag as the drying
                // condition.
                TempModel.ListCond.Add(new HMCEnvCondIndoor(IndoorTimeStart, TempModel.ListCond.Last(), !b.Moist.UseIndoorRH, b.Moist.UseIndoorRH ? b.Moist.IndoorRH / 100.0 : b.Moist.IndoorVCDiff / 1000.0, b.Moist.IndoorTemp, prev));
            }
        }


        public HMCBoundCond(CDAbsBoundHandlingRefWeather b, DateTime starttime, DateTime stoptime)
        {

            // Weather only: HTCFunc, MTCFunc and PowerFunc get no changes in this constructor.
            InitWeather(b, starttime, stoptime);
            Setup();
        }
        


        public HMCBoundCond(CDBdHGeneralRefWeather b, DateTime starttime, DateTime stoptime)
        {

            InitWeather(b, starttime, stoptime);

            // Applies SetNoRain from time 0 for this surface, in addition to any phase start times
            // InitWeather set.
            if (Climate != null) Climate.SetNoRain(0.0);

            // Each HTC change gets a matching MTC: full contact only when the HTC equals
            // HTCFullContact exactly, else 0.
            if (b.HTCIsVarying)
                foreach (FuncPointOfDouble<HTCObject> fp in b.HTCVariation.GetRelativeTimeBasedInHours().Data)
                {
                    HTCFunc.AddChange(fp.X * 3600.0, fp.Y.ResultingHTC);
                    MTCFunc.AddChange(fp.X * 3600.0, fp.Y.ResultingHTC == HTCFullContact ? MTCFullContact : 0.0);
                }
            else
            {
                HTCFunc.AddChange(0.0, b.HTC.ResultingHTC);
                MTCFunc.AddChange(0.0, b.HTC.ResultingHTC == HTCFullContact ? MTCFullContact : 0.0);
            }

            // Radiation either follows RadVariation or is one on/off pulse. Example: on at 2 h,
            // off at 10 h, power 500 gives 0 at 0 s, 500 at 7200 s and 0 at 36000 s. With on at 0
            // the leading 0 is skipped, and with power 0 no off change is added.
            if (b.RadVarying)
                foreach (FuncPointOfDouble<double> fp in b.RadVariation.GetRelativeTimeBasedInHours().Data)
                    PowerFunc.AddChange(fp.X * 3600.0, fp.Y);
            else
            {
                if (b.RadTimeOn.RelTotalHours > 0.0)
                    PowerFunc.AddChange(0, 0.0);

                PowerFunc.AddChange(b.RadTimeOn.RelTotalHours * 3600.0, b.RadPower);

                if (b.RadPower != 0.0)
                    PowerFunc.AddChange(b.RadTimeOff.RelTotalHours * 3600.0, 0.0);
            }
            Setup();
        }

        public HMCBoundCond(CDBdHBottomOldC b, DateTime starttime, DateTime stoptime)
        {
            InitWeather(b, starttime, stoptime);
            
             if (Climate != null) Climate.SetNoRain(0.0);

            //behandlar HMT och huttar i MTCFunc med 1 kg/m2s och Pa
            switch (b.FWType)
            {
                // Conventional formwork: its HTC with MTC 0 until the removal time, then full
                // contact for both.
                case CDBdHBottomOldC.FWTypeEnum.Conventional:
                    HTCFunc.AddChange(0, b.ConvFormwork.EditObj.ResultingHTC);
                    HTCFunc.AddChange(b.FwrTime.RelTotalHours * 3600.0, HTCFullContact);//byter till full kontakt i förmhålande till formens borttagningstid!
                    MTCFunc.AddChange(0, 0.0); // 0 MTC
                    MTCFunc.AddChange(b.FwrTime.RelTotalHours * 3600.0, MTCFullContact);  //fullkontakt med MTC=1
                    break; 
                // Fixed formwork keeps its HTC and MTC 0 for the run, and HMTCFixed stops the
                // free-boundary phases from replacing them.
                case CDBdHBottomOldC.FWTypeEnum.Fixed:
                    HTCFunc.AddChange(0, b.NonRemoveFormwork.EditObj.ResultingHTC);
                    MTCFunc.AddChange(0, 0.0); // 0 MTC
                    HMTCFixed = true;
                    break;
                // No formwork: full contact for both coefficients from the start.
                case CDBdHBottomOldC.FWTypeEnum.None:
                    HTCFunc.AddChange(0, HTCFullContact);
                    MTCFunc.AddChange(0, MTCFullContact);  //fullkontakt med MTC=1
                    break;
            }

            // Same radiation pulse rules as in the general weather constructor.
            if (b.RadVarying)
                foreach (FuncPointOfDouble<double> fp in b.RadVariation.GetRelativeTimeBasedInHours().Data)
                    PowerFunc.AddChange(fp.X * 3600.0, fp.Y);
            else
            {
                if (b.RadTimeOn.RelTotalHours > 0.0)
                    PowerFunc.AddChange(0, 0.0);

                PowerFunc.AddChange(b.RadTimeOn.RelTotalHours * 3600.0, b.RadPower);

                if (b.RadPower != 0.0)
                    PowerFunc.AddChange(b.RadTimeOff.RelTotalHours * 3600.0, 0.0);
            }
            Setup();
        }
        
        public HMCBoundCond(CDBdHTopYC b, DateTime starttime, DateTime stoptime)
        {   
            InitWeather(b, starttime, stoptime);

         //behandlar HMT och huttar i MTCFunc med 1 kg/m2s och Pa
            if (b.CovVarying)
                foreach (FuncPointOfDouble<MMCoveringDescr> fp in b.CovVariation.GetRelativeTimeBasedInHours().Data)
                {
                    HTCFunc.AddChange(fp.X * 3600.0, fp.Y.EditObj.ResultingHTC);
                    MTCFunc.AddChange(fp.X * 3600.0, fp.Y.EditObj.ResultingHTC == HTCFullContact ? MTCFullContact : 0.0);
                }
            else
            {
                // Without a variation: full contact before the covering goes on (added only if it
                // goes on after 0), the covering's HTC from CovTimeOn, and full contact again at
                // CovTimeOff unless the covering is itself full contact. MTC follows HTC by the
                // exact-equality rule.
                if (b.CovTimeOn.RelTotalHours > 0.0)
                {
                    HTCFunc.AddChange(0.0, HTCFullContact);
                    MTCFunc.AddChange(0.0, MTCFullContact);
                }

                HTCFunc.AddChange(b.CovTimeOn.RelTotalHours * 3600.0, b.Covering.EditObj.ResultingHTC);
                MTCFunc.AddChange(b.CovTimeOn.RelTotalHours * 3600.0, b.Covering.EditObj.ResultingHTC == HTCFullContact ? MTCFullContact : 0.0);

                if (b.Covering.EditObj.ResultingHTC != HTCFullContact)
                {
                    HTCFunc.AddChange(b.CovTimeOff.RelTotalHours * 3600.0, HTCFullContact);
                    MTCFunc.AddChange(b.CovTimeOff.RelTotalHours * 3600.0, MTCFullContact);
                }
            }

            // Same radiation pulse rules as in the general weather constructor.
            if (b.RadVarying)
                foreach (FuncPointOfDouble<double> fp in b.RadVariation.GetRelativeTimeBasedInHours().Data)
                    PowerFunc.AddChange(fp.X * 3600.0, fp.Y);
            else
            {
                if (b.RadTimeOn.RelTotalHours > 0.0)
                    PowerFunc.AddChange(0.0, 0.0);

                PowerFunc.AddChange(b.RadTimeOn.RelTotalHours * 3600.0, b.RadPower);

                if (b.RadPower != 0.0)
                    PowerFunc.AddChange(b.RadTimeOff.RelTotalHours * 3600.0, 0.0);
            }
            Setup();
        }

        public HMCBoundCond(CDBdHVertical b, DateTime starttime, DateTime stoptime)
        {  
            InitWeather(b, starttime, stoptime);

            if (Climate != null) Climate.SetNoRain(0.0);
            // Insulation HTC from time 0; this constructor adds no MTC or power changes.
            HTCFunc.AddChange(0.0, b.Insulation.EditObj.ResultingHTC);
             
            Setup();
        }

        protected HMCBoundCond(CDBdHVerticalYC b, DateTime starttime, DateTime stoptime)
        {
            InitWeather(b, starttime, stoptime);

            if (Climate != null) Climate.SetNoRain(0.0);
            HTCFunc.AddChange(0.0, b.ConvFormwork.EditObj.ResultingHTC);
            // Starts with the formwork HTC. Manual removal then sets full contact at FwrTime if
            // the after-insulation delay is positive, and the after-insulation HTC at FwrTime plus
            // the delay. Full contact returns at AiTimeOff unless the after-insulation is full
            // contact. Example: removal at 24 h with a 2 h delay gives full contact at 86400 s and
            // insulation at 93600 s.
            if (b.ManualFormworkRemoval)
            {
                if (b.AiDelayOn.TotalHours > 0.0)
                    HTCFunc.AddChange(b.FwrTime.RelTotalHours * 3600.0, HTCFullContact);
                HTCFunc.AddChange((b.FwrTime.RelTotalHours + b.AiDelayOn.TotalHours) * 3600.0, b.AfterInsulation.EditObj.ResultingHTC);

                if (b.AfterInsulation.EditObj.ResultingHTC != HTCFullContact)
                    HTCFunc.AddChange(b.AiTimeOff.RelTotalHours * 3600.0, HTCFullContact);
            }
            Setup();
        }

        public HMCBoundCond(CDHoleSeq seq)
        {
            ForceTemp.AddChange(0, false);
            ForceRH.AddChange(0, false);
            UseClimate.AddChange(0, false);
            NoWind.AddChange(0, false);
            UseFreeBoundary.AddChange(0, false);

            // Pipe boundary: medium temperature and MTC 0, with HTC switched between the pipe HTC
            // scaled by the first hole's correction factor and 0.
            TempFunc.AddChange(0, seq.Handling.MediumTemp);
            MTCFunc.AddChange(0.0, 0.0); // 0 MTC
            RHFunc.AddChange(0, 100.0);

            // The on/off variation maps true to the scaled pipe HTC and false to 0; Holes must
            // hold at least one hole.
            if (seq.Handling.OnOffVarying)
                foreach (FuncPointOfDouble<bool> fp in seq.Handling.OnOffVariation.GetRelativeTimeBasedInHours().Data)
                    HTCFunc.AddChange(fp.X * 3600.0, fp.Y ? seq.CoolingPipe.EditObj.ResultingHTC * seq.HoleSeq.Holes[0].HTCCorrectionFactor : 0);
            else
            {
                // Fixed schedule: 0 before TimeOn (added only if it is after 0), the scaled HTC
                // from TimeOn, and 0 again from TimeOff when the pipe HTC is nonzero.
                if (seq.Handling.TimeOn.RelTotalHours > 0.0)
                    HTCFunc.AddChange(0.0, 0.0);

                HTCFunc.AddChange(seq.Handling.TimeOn.RelTotalHours * 3600.0, seq.CoolingPipe.EditObj.ResultingHTC * seq.HoleSeq.Holes[0].HTCCorrectionFactor);

                if (seq.CoolingPipe.EditObj.ResultingHTC != 0.0)
                    HTCFunc.AddChange(seq.Handling.TimeOff.RelTotalHours * 3600.0, 0.0);
            }

            Setup();
        }

        public HMCBoundCond(CDBdHBottom b, DateTime starttime, DateTime stoptime)
        {
            InitWeather(b, starttime, stoptime);

            if (Climate != null) Climate.SetNoRain(0.0);
            
            // Bottom without formwork: full contact for HTC and MTC from 0, then radiation as in
            // the other weather constructors.
            HTCFunc.AddChange(0, HTCFullContact);
            MTCFunc.AddChange(0, MTCFullContact);

            if (b.RadVarying)
                foreach (FuncPointOfDouble<double> fp in b.RadVariation.GetRelativeTimeBasedInHours().Data)
                    PowerFunc.AddChange(fp.X * 3600.0, fp.Y);
            else
            {
                if (b.RadTimeOn.RelTotalHours > 0.0)
                    PowerFunc.AddChange(0, 0.0);

                PowerFunc.AddChange(b.RadTimeOn.RelTotalHours * 3600.0, b.RadPower);

                if (b.RadPower != 0.0)
                    PowerFunc.AddChange(b.RadTimeOff.RelTotalHours * 3600.0, 0.0);
            }
            Setup();
        }


        protected HMCBoundCond(CDBdHBottomYC b, DateTime starttime, DateTime stoptime)
        {
            InitWeather(b, starttime, stoptime);

            if (Climate != null) Climate.SetNoRain(0.0);

            switch (b.FWType)
            {
                // Adds only the formwork HTC and MTC 0 at time 0, with no removal change. Unlike
                // NonRemove it leaves HMTCFixed false, so the free-boundary phases still replace
                // them.
                case CDBdHBottomYC.FWTypeEnum.SolvingCriterium:
                    HTCFunc.AddChange(0, b.ConvFormwork.EditObj.ResultingHTC);
                    MTCFunc.AddChange(0, 0.0); // 0 MTC
                    break;
                // Like conventional formwork: full contact for both coefficients from FwrTime.
                case CDBdHBottomYC.FWTypeEnum.FWRTime:
                    HTCFunc.AddChange(0, b.ConvFormwork.EditObj.ResultingHTC);
                    MTCFunc.AddChange(0, 0.0); // 0 MTC
                    HTCFunc.AddChange(b.FwrTime.RelTotalHours * 3600.0, HTCFullContact);//byter till full kontakt i förmhålande till formens borttagningstid!
                    MTCFunc.AddChange(b.FwrTime.RelTotalHours * 3600.0, MTCFullContact);

                    break;
                // Like fixed formwork: HMTCFixed keeps the formwork HTC and MTC 0 through the
                // free-boundary phases.
                case CDBdHBottomYC.FWTypeEnum.NonRemove:
                    HTCFunc.AddChange(0, b.NonRemoveFormwork.EditObj.ResultingHTC);
                    MTCFunc.AddChange(0, 0.0); // 0 MTC
                    HMTCFixed = true;
                    break;
            }

            if (b.RadVarying)
                foreach (FuncPointOfDouble<double> fp in b.RadVariation.GetRelativeTimeBasedInHours().Data)
                    PowerFunc.AddChange(fp.X * 3600.0, fp.Y);
            else
            {
                if (b.RadTimeOn.RelTotalHours > 0.0)
                    PowerFunc.AddChange(0, 0.0);

                PowerFunc.AddChange(b.RadTimeOn.RelTotalHours * 3600.0, b.RadPower);

                if (b.RadPower != 0.0)
                    PowerFunc.AddChange(b.RadTimeOff.RelTotalHours * 3600.0, 0.0);
            }
            Setup();
        }

        protected HMCBoundCond(CDBdHTopYCGlatt b, DateTime starttime, DateTime stoptime)
        {
            InitWeather(b, starttime, stoptime);
           

            // Same covering and radiation rules as the CDBdHTopYC constructor.
            if (b.CovVarying)
                foreach (FuncPointOfDouble<MMCoveringDescr> fp in b.CovVariation.GetRelativeTimeBasedInHours().Data)
                {
                    HTCFunc.AddChange(fp.X * 3600.0, fp.Y.EditObj.ResultingHTC);
                    MTCFunc.AddChange(fp.X * 3600.0, fp.Y.EditObj.ResultingHTC == HTCFullContact ? MTCFullContact : 0.0);
                }
            else
            {
                if (b.CovTimeOn.RelTotalHours > 0.0)
                {
                    HTCFunc.AddChange(0.0, HTCFullContact);
                    MTCFunc.AddChange(0.0, MTCFullContact);
                }
                
                HTCFunc.AddChange(b.CovTimeOn.RelTotalHours * 3600.0, b.Covering.EditObj.ResultingHTC);
                MTCFunc.AddChange(b.CovTimeOn.RelTotalHours * 3600.0, b.Covering.EditObj.ResultingHTC == HTCFullContact ? MTCFullContact : 0.0);

                if (b.Covering.EditObj.ResultingHTC != HTCFullContact)
                {
                    HTCFunc.AddChange(b.CovTimeOff.RelTotalHours * 3600.0, HTCFullContact);
                    MTCFunc.AddChange(b.CovTimeOff.RelTotalHours * 3600.0, MTCFullContact);
                }
            }

            if (b.RadVarying)
                foreach (FuncPointOfDouble<double> fp in b.RadVariation.GetRelativeTimeBasedInHours().Data)
                    PowerFunc.AddChange(fp.X * 3600.0, fp.Y);
            else
            {
                if (b.RadTimeOn.RelTotalHours > 0.0)
                    PowerFunc.AddChange(0.0, 0.0);

                PowerFunc.AddChange(b.RadTimeOn.RelTotalHours * 3600.0, b.RadPower);

                if (b.RadPower != 0.0)
                    PowerFunc.AddChange(b.RadTimeOff.RelTotalHours * 3600.0, 0.0);
            }
            Setup();

        }

        protected HMCBoundCond(CDBdHTopYCGlattFloor b, DateTime starttime, DateTime stoptime)
        {
            InitWeather(b, starttime, stoptime);

            

            // Same covering and radiation rules as the CDBdHTopYC constructor.
            if (b.CovVarying)
                foreach (FuncPointOfDouble<MMCoveringDescr> fp in b.CovVariation.GetRelativeTimeBasedInHours().Data)
                {
                    HTCFunc.AddChange(fp.X * 3600.0, fp.Y.EditObj.ResultingHTC);
                    MTCFunc.AddChange(fp.X * 3600.0, fp.Y.EditObj.ResultingHTC == HTCFullContact ? MTCFullContact : 0.0);
                }
            else
            {
                if (b.CovTimeOn.RelTotalHours > 0.0)
                {
                    HTCFunc.AddChange(0.0, HTCFullContact);
                    MTCFunc.AddChange(0.0, MTCFullContact);
                }
                
                HTCFunc.AddChange(b.CovTimeOn.RelTotalHours * 3600.0, b.Covering.EditObj.ResultingHTC);
                MTCFunc.AddChange(b.CovTimeOn.RelTotalHours * 3600.0, b.Covering.EditObj.ResultingHTC == HTCFullContact ? MTCFullContact : 0.0);

                if (b.Covering.EditObj.ResultingHTC != HTCFullContact)
                {
                    HTCFunc.AddChange(b.CovTimeOff.RelTotalHours * 3600.0, HTCFullContact);
                    MTCFunc.AddChange(b.CovTimeOff.RelTotalHours * 3600.0, MTCFullContact);
                }
            }

            if (b.RadVarying)
                foreach (FuncPointOfDouble<double> fp in b.RadVariation.GetRelativeTimeBasedInHours().Data)
                    PowerFunc.AddChange(fp.X * 3600.0, fp.Y);
            else
            {
                if (b.RadTimeOn.RelTotalHours > 0.0)
                    PowerFunc.AddChange(0.0, 0.0);

                PowerFunc.AddChange(b.RadTimeOn.RelTotalHours * 3600.0, b.RadPower);

                if (b.RadPower != 0.0)
                    PowerFunc.AddChange(b.RadTimeOff.RelTotalHours * 3600.0, 0.0);
            }
            Setup();
        }

        protected HMCBoundCond(CDBdHTopSCFloor b, DateTime starttime, DateTime stoptime)
        {
            // Weather part only: HTCFunc, MTCFunc and PowerFunc get no changes here.
            InitWeather(b, starttime, stoptime);

            Setup();
        }

        protected HMCBoundCond(CDBdHTopSC b, DateTime starttime, DateTime stoptime)
        {
            // Weather part only: HTCFunc, MTCFunc and PowerFunc get no changes here.
            InitWeather(b, starttime, stoptime);
          
            Setup();
        }
        #endregion
    }
}

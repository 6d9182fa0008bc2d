/*
 * Turns a cable's on/off description into a step function of power over seconds and exposes its
 * value at each step start as P. A varying schedule gives Power or 0 at each relative hour point.
 * Otherwise power switches on at TimeOn and off at TimeOff. Setup registers every change time as a
 * time point and marks the matrix as unchanged, since only the load vector depends on P.
 */
using System;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.CastingDescription;

namespace TELVINO.ConTeSt.HeatMoistComputation
{
    class HMCCableCond : HMCAbsCond
    {
        public double P { get; private set; }
        protected ConstFuncOfDouble<double> PowerFunc = new ConstFuncOfDouble<double>(true);

        public HMCCableCond(CDCableHandling ch)
        {
            // Tidsfunktionerna
            if(ch.OnOffVarying)
            {
                foreach (FuncPointOfDouble<bool> pd in ch.OnOffVariation.GetRelativeTimeBasedInHours().Data)
                    PowerFunc.AddChange(pd.X * 3600, (pd.Y  ? ch.Power : 0));
            }
            else
            {
                // With a positive TimeOn, power is 0 from the start until then. Example: TimeOn 2
                // h keeps 0 until 7200 s and then gives Power.
                if (ch.TimeOn.RelTotalHours > 0)
                    PowerFunc.AddChange(0, 0);
                PowerFunc.AddChange(ch.TimeOn.RelTotalHours * 3600, ch.Power);
                // An off change is added only when the power is nonzero.
                if(ch.Power != 0)
                    PowerFunc.AddChange(ch.TimeOff.RelTotalHours * 3600, 0);
            }

            Setup();
        }

        private void Setup()
        {
            // Tidsfunktionerna
            foreach (FuncPointOfDouble<double> pd in PowerFunc.Data)
            {
                if (!TimePoints.Contains(pd.X))
                    TimePoints.Add(pd.X);
            }

            // Matrisen förändras inte
            MainMatrixPartsChanged = false;
            SetupAbs();
        }

        public override void SetTimeStart(double t0)
        {
            // P stays at its start-of-step value for the whole step, so SetTimeStep has nothing to
            // update.
            this.P = PowerFunc[t0];
        }

        public override void SetTimeStep(double t0, double t1)
        {
            /* Ingenting ska göras */
        }
    }
}

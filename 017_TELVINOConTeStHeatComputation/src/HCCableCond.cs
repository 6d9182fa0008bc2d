/*
 * Describes a heating cable's power as a function of relative time in hours, built from either an
 * on/off variation or fixed on and off times. Setup registers every change time as a solver time
 * point. SetTimeStart sets P to the function's value at the step start, and HCCable.Build adds
 * that value to the right-hand side.
 */
using TELVINO.ConTeSt.CastingDescription;

using TELVINO.ConTeSt.GeneralComputation;
using TELVINO.ConTeSt.Misc;

namespace TELVINO.ConTeSt.HeatComputation 
{
    class HCCableCond : HCAbsCond
    {

        public double P
        {
            get;
            private set;
        }
        
        #region dimming

        /// <summary>
        /// Holds the power change points, with each X in relative hours.
        /// </summary>
        protected ConstFuncOfDouble<double> PowerFunc = new ConstFuncOfDouble<double>(true);

        #endregion dimming

        public HCCableCond(CDCableHandling ch)
        {
            if (ch.OnOffVarying)
            {
                foreach (FuncPointOfDouble<bool> fp in ch.OnOffVariation.GetRelativeTimeBasedInHours().Data)
                {
                    // Each on/off point becomes a change to the cable power when on, or to 0 when
                    // off.
                    PowerFunc.AddChange(fp.X, fp.Y ? ch.Power : 0);
                }
            }
            else
            {
                // Example: TimeOn 5 h, TimeOff 48 h and Power 20 give the changes (0,0), (5,20)
                // and (48,0).
                if (ch.TimeOn.RelTotalHours > 0) PowerFunc.AddChange(0, 0);

                PowerFunc.AddChange(ch.TimeOn.RelTotalHours, ch.Power);

                // With zero power, the off change is not added because the value is already 0.
                if (ch.Power != 0)
                {
                    PowerFunc.AddChange(ch.TimeOff.RelTotalHours, 0);
                }
            }

            Setup();
        }

        private void Setup()
        {
            foreach (FuncPointOfDouble<double> fp in PowerFunc.Data)
            {
                if (!TimePoints.Contains(fp.X))
                    TimePoints.Add(fp.X);
            }
            
            // Power only enters the right-hand-side vector, so the main matrix is reported as
            // unchanged.
            MainMatrixPartsChanged = false;

            SetupAbs();
        }
        
        public override void SetTimeStart(TimeHourDouble t0)
        {
            // P is read only at the step start, so a change inside a step takes effect from the
            // next step whose start it reaches.
            P = PowerFunc[t0.Hours];
        }
        public override void SetTimeStep(TimeHourDouble t0, TimeHourDouble t1)
        { }
    }
}

/*
 * Builds a moisture boundary condition whose relative humidity and mass transfer coefficient are
 * stored as functions of simulation time in seconds, and the solver reads them step by step. Both
 * constructors fill RHFunc, with percent converted to a fraction, and MTCFunc, with the reciprocal
 * of Z or zero when sealed, and then call Setup. Setup adds each MTC change time to TimePoints and
 * calls SetupAbs. SetTimeStart takes the MTC at the start of the step. SetTimeStep averages RH
 * over the step and logs RH in percent against hours into ResRHCurve. When a temperature block is
 * linked, it also derives VC from RH and that block's top temperature.
 */
using System;
using System.Linq;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.Misc;

namespace TELVINO.ConTeSt.HeatMoistComputation
{
    public class HMCBoundCondME : HMCAbsCond
    {
        public double MTC { get; protected set; }
        /// <summary>
        /// Relative humidity as a fraction, taken as RHFunc.Average over the last step, not as a
        /// point value.
        /// </summary>
        public double RH { get; protected set; }
        /// <summary>
        /// Updated only while HasTemp is true; otherwise it keeps its default value.
        /// </summary>
        public double VC { get; private set; }
        /// <summary>
        /// Logged RH in percent against hours: one point at t = 0 plus one at the end of each step.
        /// </summary>
        public LinearFuncOfDouble ResRHCurve { get; private set; }
        protected LinearFuncOfDouble RHFunc = new LinearFuncOfDouble(true);
        /// <summary>
        /// Holds 1/Z keyed by seconds; Setup copies its change times into TimePoints.
        /// </summary>
        protected ConstFuncOfDouble<double> MTCFunc = new ConstFuncOfDouble<double>(true);
        private HMCBlock TempBlock;
        public bool HasTemp { get; private set; }

        /// <summary>
        /// Must run after MTCFunc is filled. Change times of RHFunc are not added, because
        /// SetTimeStep averages RH over each step instead.
        /// </summary>
        private void Setup()
        {
            foreach (FuncPointOfDouble<double> d in MTCFunc.Data)
            {
                if (!TimePoints.Contains(d.X))
                    TimePoints.Add(d.X);
            }
            // -1 means no coefficient has been chosen yet; SetTimeStart sets the real value.
            MTC = -1;
            ResRHCurve = new LinearFuncOfDouble(true);
            SetupAbs();
        }

        public HMCBoundCondME(CDBdHMEGeneral b)
        {
            if (b.RHIsVarying == true)
            {
                foreach (FuncPointOfDouble<double> d in b.RHVariation.GetLinRelativeTimeBasedInHours().Data)
                {
                    // Hours become seconds and percent becomes a fraction, so a point at 2 h and
                    // 85 % is stored as (7200, 0.85).
                    RHFunc.AddChange(d.X * 3600.0, d.Y / 100.0);
                }
            }
            else
                RHFunc.AddChange(0.0, b.RH / 100.0);

            if (b.IsSealed == true)
            {
                // A sealed boundary gets a zero coefficient for the whole run, whatever Z holds.
                MTCFunc.AddChange(0.0, 0.0);
            }
            else
            {
                if (b.ZIsVarying == true)
                {
                    foreach (FuncPointOfDouble<double> d in b.ZVariation.GetRelativeTimeBasedInHours().Data)
                    {
                        // Z is a resistance, so the coefficient is its reciprocal; Z = 200 gives
                        // 0.005.
                        MTCFunc.AddChange(d.X * 3600.0, 1.0 / d.Y);
                    }
                }
                else
                    MTCFunc.AddChange(0.0, 1.0 / b.Z);
            }

            // Setup av temporär
            TempBlock = null;
            // The general boundary links no block, so VC is never computed for it.
            HasTemp = false;

            Setup();
        }

        /// <summary>
        /// Moisture boundary towards the ground, through the insulation block where there is one.
        /// RH and Z come from the handling as for the general boundary; the vapour content at the
        /// boundary follows the top temperature of the insulation block, or of the ground block
        /// without one. Without a computation (preview) no block temperature is used.
        /// </summary>
        public HMCBoundCondME(CDBdHMEIsoGround b, HMCHeatMoistComp hc)
        {
            if (b.RHIsVarying)
            {
                foreach (FuncPointOfDouble<double> d in b.RHVariation.GetLinRelativeTimeBasedInHours().Data)
                    RHFunc.AddChange(d.X * 3600.0, d.Y / 100.0);
            }
            else
                RHFunc.AddChange(0.0, b.RH / 100.0);

            // Either the flag or the sealed boundary type gives zero transfer.
            if (b.IsSealed || b.BoundType == CDBdHMEIsoGround.BoundTypeEnum.Sealed)
                MTCFunc.AddChange(0.0, 0.0);
            else if (b.ZIsVarying)
            {
                foreach (FuncPointOfDouble<double> d in b.ZVariation.GetRelativeTimeBasedInHours().Data)
                    MTCFunc.AddChange(d.X * 3600.0, 1.0 / d.Y);
            }
            else
                MTCFunc.AddChange(0.0, 1.0 / b.Z);

            // The insulation block is preferred; the ground block is used only when there is no
            // insulation block.
            CDBlock tb = b.BlockIso ?? b.BlockGround;
            // With no computation (preview) or no block, TempBlock is null and HasTemp stays
            // false.
            TempBlock = (hc == null || tb == null) ? null : hc.BlockMapping[tb.Block];
            HasTemp = TempBlock != null;

            Setup();
        }

        public override void SetTimeStart(double t0)
        {
            // The coefficient is held for the whole step at its value at the start of the step.
            MTC = MTCFunc[t0];
            MainMatrixPartsChanged = false;
            // Only the very first time - on this boundary =================
            if (t0 / 3600 <= 0.0)
                ResRHCurve.AddChange(0.0, RHFunc[0.0] * 100.0);
        }

        public override void SetTimeStep(double t0, double t1)
        {
            RH = RHFunc.Average(t0, t1);

            double hs = t1 / 3600.0;
            // The logged point is the value at t1 in percent, while RH holds the average over the
            // step.
            this.ResRHCurve.AddChange(hs, this.RHFunc[t1] * 100.0);
            // Räkna fuktability index
            if (this.HasTemp == true)
                this.VC = NonIsoThermal.VOfFiT(this.RH, this.TempBlock.TopTemp);
        }

    }
}

/*
 * Switches a top boundary to the full-contact heat transfer coefficient between two times reported
 * by a shared two-event requirement controller. The constructor registers an on handler and an off
 * handler, reusing an equal controller from hc.ListReqCtrl if one exists. Each handler sets
 * isGlattOn and adds its time to TimePoints. SetTimeStart then overrides the base HTC while the
 * flag is on.
 */
using System;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.GeneralComputation;

namespace TELVINO.ConTeSt.HeatComputation
{
    class HCBoundCondTopYCGlatt : HCBoundCond
    {
        #region Attributes

        /// <summary>
        /// Toggled by the two callbacks and read in SetTimeStart, so its value depends on which
        /// notifications have already arrived.
        /// </summary>
        private bool isGlattOn = false;
        private CDBdHTopYCGlatt cdBound;
        private HCHeatComp HeatComp;

        #endregion Attributes


        public HCBoundCondTopYCGlatt(CDBdHTopYCGlatt b, CDBlockBound bb, HCHeatComp hc) : base(b)
        {
            this.cdBound = b;
            this.HeatComp = hc;

            if (b.ReqGlatt.IsUsed)
            {
                HCReqBdGlattCtrl req = new HCReqBdGlattCtrl(b.ReqGlatt, bb, hc);
                // When an equal controller already exists, both handlers are attached to it and
                // the new req is not added.
                HCReqBdGlattCtrl dummy = hc.ListReqCtrl.Find(x => { return x.Equals(req); }) as HCReqBdGlattCtrl;
                if (dummy != null)
                {
                    GCAbsReqTwoEvents gcrold = (GCAbsReqTwoEvents)dummy;
                    gcrold.ReqFulfilledNotify1 += this.ReqGlattOn;
                    gcrold.ReqFulfilledNotify2 += this.ReqGlattOff;
                }
                else
                {
                    hc.ListReqCtrl.Add(req);
                    req.ReqFulfilledNotify1 += this.ReqGlattOn;
                    req.ReqFulfilledNotify2 += this.ReqGlattOff;
                }
            }
        }


        #region checking methods between Abstract and the specialized methods
        public void ReqGlattOn(double t)
        {
            if (t < 0)
                return;
            this.isGlattOn = true;
            CheckEvent(t);
        }
        public void ReqGlattOff(double t)
        {
            if (t < 0)
                return;
            this.isGlattOn = false;
            CheckEvent(t);
        }
        /// <summary>
        /// Adds t without duplicates and re-sorts so the solver steps exactly at the switch time.
        /// </summary>
        private void CheckEvent(double t)
        {
            if (!TimePoints.Contains(t))
                TimePoints.Add(t);

            TimePoints.Sort();
        }

        public override void SetTimeStart(TimeHourDouble t0)
        {
            // The HTC is saved before the base call, so the change flag compares against the value
            // from the previous step.
            double oldh = this.HTC;
            base.SetTimeStart(t0);
            if (isGlattOn)
            {
                this.HTC = this.HTCFullContact;
                // With wind, the two coefficients are combined in series. For example, 10 and 10
                // give 1/(0.1+0.1) = 5.
                if (this.WindVelFunc != null)
                    this.HTC = 1 / ((1 / this.HTC) + (1 / HTCOfWind(this.WindVelFunc[t0.Hours])));
                // This is set only while the flag is on. Otherwise whatever the base call set is
                // kept.
                this.MainMatrixPartsChanged = this.HTC != oldh;
            }
        }  
        #endregion
    }
}

/*
 * Boundary condition for a top surface whose coefficients change while a smoothing requirement is
 * active. The constructor reuses an equal HMCReqBdGlattCtrl from hc.ListReqCtrl, or registers a
 * new one. It then chains ReqGlattOn and ReqGlattOff onto the controller's first and second
 * notifications. Those callbacks flip isGlattOn and add their time as a time point. While the flag
 * is on, SetTimeStart and SetTimeStep override the coefficients the base computed.
 */
using System;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.HeatMoistComputation
{
    internal class HMCBoundCondTopYCGlatt : HMCBoundCond
    {
        private bool isGlattOn;

        private CDBdHTopYCGlatt cdBound;
        private HMCHeatMoistComp HeatComp;

        public HMCBoundCondTopYCGlatt(CDBdHTopYCGlatt b, CDBlockBound bb, HMCHeatMoistComp hc)
            : base(b, hc.StartTime, hc.StartTime + TimeSpan.FromDays(hc.SimTimeDays))
        {
            cdBound = b;
            HeatComp = hc;
            if (b.ReqGlatt.IsUsed)
            {
                HMCAbsReqCtrl req = new HMCReqBdGlattCtrl(b.ReqGlatt, bb, hc);
                HMCAbsReqCtrl reqo = hc.ListReqCtrl.Find((x) => x.Equals(req));
                // Delegate.Combine appends to the existing invocation list, so handlers already
                // subscribed by other boundaries keep being called.
                if (reqo != null)
                {
                    ((HMCAbsReqTwoEvents)reqo).ReqFulfilledNotify1 =
                        (HMCAbsReqCtrl.ReqFulfilledDel)Delegate.Combine(((HMCAbsReqTwoEvents)reqo).ReqFulfilledNotify1,
                        new HMCAbsReqCtrl.ReqFulfilledDel(ReqGlattOn));
                    ((HMCAbsReqTwoEvents)reqo).ReqFulfilledNotify2 =
                        (HMCAbsReqCtrl.ReqFulfilledDel)Delegate.Combine(((HMCAbsReqTwoEvents)reqo).ReqFulfilledNotify2,
                        new HMCAbsReqCtrl.ReqFulfilledDel(ReqGlattOff));
                }
                else
                {
                    hc.ListReqCtrl.Add(req);
                    ((HMCReqBdGlattCtrl)req).ReqFulfilledNotify1 =
                        (HMCAbsReqCtrl.ReqFulfilledDel)Delegate.Combine(((HMCReqBdGlattCtrl)req).ReqFulfilledNotify1,
                        new HMCAbsReqCtrl.ReqFulfilledDel(ReqGlattOn));
                    ((HMCReqBdGlattCtrl)req).ReqFulfilledNotify2 =
                        (HMCAbsReqCtrl.ReqFulfilledDel)Delegate.Combine(((HMCReqBdGlattCtrl)req).ReqFulfilledNotify2,
                        new HMCAbsReqCtrl.ReqFulfilledDel(ReqGlattOff));
                }
            }
        }

        public void ReqGlattOn(double t)
        {
            if (t < 0)
                return;
            isGlattOn = true;
            CheckEvent(t);
        }

        public void ReqGlattOff(double t)
        {
            if (t < 0)
                return;
            isGlattOn = false;
            CheckEvent(t);
        }

        private void CheckEvent(double t)
        {
            // The time point is added once, and the list is re-sorted so later steps see it in
            // order.
            if (!TimePoints.Contains(t))
                TimePoints.Add(t);
            TimePoints.Sort();
        }

        public override void SetTimeStart(double t0)
        {
            // HTC is read before the base resets it, so the full-contact result can be compared
            // against the previous value.
            double oldhtc = this.HTC;
            base.SetTimeStart(t0);
            if (isGlattOn)
            {
                HTC = HTCFullContact;
                MTC = MTCFullContact;
                if (WindVelFunc != null)
                {
                    // Full contact and wind act in series through the sum of inverses. Example:
                    // full contact 10 with a wind value of 20 gives 1/(0.1 + 0.05) ≈ 6.67.
                    HTC = 1 / (1 / HTC + 1 / HMCBoundCond.HTCOfWind(WindVelFunc[t0]));
                    MTC = 1 / (1 / MTC + 1 / HMCBoundCond.MTCOfWind(WindVelFunc[t0], T));
                }
                // This is set only while the flag is on; otherwise the base's value stands.
                MainMatrixPartsChanged = (HTC != oldhtc);
            }
        }

        public override void SetTimeStep(double t0, double t1)
        {
            // Only MTC is recomputed per step here; HTC keeps the value chosen at the step start.
            base.SetTimeStep(t0, t1);
            if (isGlattOn)
            {
                MTC = MTCFullContact;
                if (WindVelFunc != null)
                {
                    MTC = 1 / (1 / MTC + 1 / HMCBoundCond.MTCOfWind(WindVelFunc[t0], T));
                }
            }
        }
    }
}

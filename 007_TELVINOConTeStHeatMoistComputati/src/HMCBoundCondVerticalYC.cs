/*
 * Boundary condition for vertical formwork whose removal time follows requirement checks and which
 * may receive after-insulation. Unless removal is manual, the constructor registers up to three
 * requirement controllers in the shared hc.ListReqCtrl, reusing equal ones, and subscribes its
 * callbacks. When every enabled requirement has reported, CheckEvent logs removal at the latest
 * time. It then schedules coefficient changes: full contact at removal when insulation is delayed,
 * the insulation's HTC after the delay, and a return to full contact at the insulation's off time.
 */
using System;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.StructureGeometry;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.Materials;

namespace TELVINO.ConTeSt.HeatMoistComputation
{
    internal class HMCBoundCondVerticalYC : HMCBoundCond
    {
        private bool IsReqBdClass;
        private bool IsReqStrength;
        private bool IsReqPercent;
        private double timeBdClass = double.NaN;
        private double timePercent = double.NaN;
        private double timeStrength = double.NaN;

        private CDBdHVerticalYC cdBound;
        private HMCHeatMoistComp HeatComp;
        private string EventDescr;

        public HMCBoundCondVerticalYC(CDBdHVerticalYC b, CDBlockBound bb, HMCHeatMoistComp hc, CDReqBdClass altreqbdclass = null)
            : base(b, hc.StartTime, hc.StartTime + TimeSpan.FromDays(hc.SimTimeDays))
        {
            EventDescr = bb.TheBoundary.Block.Name.Name + ":" + bb.TheBoundary.Name.Name + ": " +
                         Xlator.X("Formrivning");
            cdBound = b;
            HeatComp = hc;
            // With manual removal no requirements are registered, so no callback ever reaches
            // CheckEvent.
            if (!b.ManualFormworkRemoval)
            {
                if (b.FwrReqBoundClass)
                {
                    IsReqBdClass = true;
                    // altreqbdclass, when given, replaces the boundary's own boundary-class
                    // requirement.
                    HMCReqBdClassCtrl req = new HMCReqBdClassCtrl(altreqbdclass ?? bb.ReqBdClass, bb, hc);
                    // Equal controllers are shared between boundaries; the new one is kept only
                    // when none matches.
                    HMCAbsReqCtrl reqo = hc.ListReqCtrl.Find((x) => x.Equals(req));
                    if (reqo != null)
                        ((HMCAbsReqOneEvent)reqo).ReqFulfilledNotify += ReqBdClassOK;
                    else
                    {
                        hc.ListReqCtrl.Add(req);
                        req.ReqFulfilledNotify += ReqBdClassOK;
                    }
                }
                if (b.FwrReqPercent.IsUsed)
                {
                    IsReqPercent = true;
                    HMCReqStrengthCtrl req = new HMCReqStrengthCtrl(b.FwrReqPercent, hc.Descr.BlockMapping[bb.TheBoundary.Block], hc);
                    HMCAbsReqCtrl reqo = hc.ListReqCtrl.Find((x) => x.Equals(req));
                    if (reqo != null)
                        ((HMCAbsReqOneEvent)reqo).ReqFulfilledNotify += ReqPercentOfFinStrengthOK;
                    else
                    {
                        hc.ListReqCtrl.Add(req);
                        req.ReqFulfilledNotify += ReqPercentOfFinStrengthOK;
                    }
                }
                if (b.FwrReqStrength.IsUsed)
                {
                    IsReqStrength = true;
                    HMCReqStrengthCtrl req = new HMCReqStrengthCtrl(b.FwrReqStrength, hc.Descr.BlockMapping[bb.TheBoundary.Block], hc);
                    HMCAbsReqCtrl reqo = hc.ListReqCtrl.Find((x) => x.Equals(req));
                    if (reqo != null)
                        ((HMCAbsReqOneEvent)reqo).ReqFulfilledNotify += ReqStrengthOK;
                    else
                    {
                        hc.ListReqCtrl.Add(req);
                        req.ReqFulfilledNotify += ReqStrengthOK;
                    }
                }
            }
        }

        public void ReqBdClassOK(double t)
        {
            // Negative times are ignored and leave the stored time unchanged.
            if (t < 0)
                return;
            timeBdClass = t;
            CheckEvent();
        }

        public void ReqStrengthOK(double t)
        {
            if (t < 0)
                return;
            timeStrength = t;
            CheckEvent();
        }

        public void ReqPercentOfFinStrengthOK(double t)
        {
            if (t < 0)
                return;
            timePercent = t;
            CheckEvent();
        }

        private void CheckEvent()
        {
            // Starts at MinValue so the checks keep the latest required time. Any enabled
            // requirement still at NaN stops the event.
            double t = double.MinValue;
            if (IsReqBdClass)
            {
                if (double.IsNaN(timeBdClass))
                    return;
                if (t < timeBdClass)
                    t = timeBdClass;
            }
            if (IsReqPercent)
            {
                if (double.IsNaN(timePercent))
                    return;
                if (t < timePercent)
                    t = timePercent;
            }
            if (IsReqStrength)
            {
                if (double.IsNaN(timeStrength))
                    return;
                if (t < timeStrength)
                    t = timeStrength;
            }

            HeatComp.Results.ListEvents.Add(new RSDoubleBasedString(t, EventDescr, RSSourceCompTypeEnum.Heat, true));

            // t is in hours, like the requirement checks; the functions and time points are in
            // seconds.
            double removal = t * 3600.0;
            // Example: removal at t = 48 h with a 12 h delay gives removal 172800 s and
            // insulationOn 216000 s. insulationOff comes from AiTimeOff alone, not from t.
            double insulationOn = (t + cdBound.AiDelayOn.TotalHours) * 3600.0;
            double insulationOff = cdBound.AiTimeOff.RelTotalHours * 3600.0;

            // A full-contact interval is needed only when insulation is delayed. With zero delay,
            // insulationOn equals removal and the insulation value applies directly.
            if (cdBound.AiDelayOn.TotalHours > 0)
            {
                HTCFunc.AddChange(removal, HTCFullContact);
                MTCFunc.AddChange(removal, MTCFullContact);

                if (!TimePoints.Contains(removal))
                    TimePoints.Add(removal);
            }

            // After-insulation starts at t plus the delay; with zero delay it starts at t directly.
            HTCFunc.AddChange(insulationOn, cdBound.AfterInsulation.EditObj.ResultingHTC);

            if (!TimePoints.Contains(insulationOn))
                TimePoints.Add(insulationOn);

            // The off change is needed only when the insulation actually differs from full
            // contact. Moisture transfer is not changed by insulation.
            if (cdBound.AfterInsulation.EditObj.ResultingHTC != HTCFullContact)
            {
                HTCFunc.AddChange(insulationOff, HTCFullContact);

                if (!TimePoints.Contains(insulationOff))
                    TimePoints.Add(insulationOff);
            }

            // Keeps the time points ascending after up to three insertions.
            TimePoints.Sort();
        }
    }
}

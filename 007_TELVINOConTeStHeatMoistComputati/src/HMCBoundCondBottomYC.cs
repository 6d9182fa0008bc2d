/*
 * Boundary condition for bottom formwork whose removal time follows requirement checks. Only
 * SolvingCriterium formwork registers requirements: up to three controllers for boundary class,
 * percent of final strength and strength. Each goes into the shared hc.ListReqCtrl, or an equal
 * controller already there is reused, and the matching callback subscribes to it. Each callback
 * stores its time and calls CheckEvent. CheckEvent waits until every enabled requirement has a
 * time, then logs a removal event at the latest one. From that time it switches the heat and
 * moisture transfer coefficients to their full-contact values.
 */
using System;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.StructureGeometry;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.Materials;

namespace TELVINO.ConTeSt.HeatMoistComputation
{
    internal class HMCBoundCondBottomYC : HMCBoundCond
    {
        /// <summary>
        /// Each flag says that a requirement must be met. Its time field stays NaN until that
        /// requirement's notification arrives.
        /// </summary>
        private bool IsReqBdClass;
        private bool IsReqStrength;
        private bool IsReqPercent;
        private double timeBdClass = double.NaN;
        private double timePercent = double.NaN;
        private double timeStrength = double.NaN;

        private CDBdHBottomYC cdBound;
        private HMCHeatMoistComp HeatComp;
        private string EventDescr;

        public HMCBoundCondBottomYC(CDBdHBottomYC b, CDBlockBound bb, HMCHeatMoistComp hc, CDReqBdClass altreqbdclass = null)
            : base(b, hc.StartTime, hc.StartTime + TimeSpan.FromDays(hc.SimTimeDays))
        {
            EventDescr = bb.TheBoundary.Block.Name.Name + ":" + bb.TheBoundary.Name.Name + ": " +
                          Xlator.X("Formrivning");
            cdBound = b;
            HeatComp = hc;
            // Only SolvingCriterium formwork gets removal requirements; other types never schedule a
            // change here.
            if (b.FWType == CDBdHBottomYC.FWTypeEnum.SolvingCriterium)
            {
                if (b.FwrReqBoundClass)
                {
                    IsReqBdClass = true;
                    // altreqbdclass, when given, replaces the boundary's own boundary-class
                    // requirement.
                    HMCReqBdClassCtrl req = new HMCReqBdClassCtrl(altreqbdclass ?? bb.ReqBdClass, bb, hc);
                    // Matching by Equals lets several boundaries share one controller, so a
                    // requirement is evaluated once. When a match is found, the new req is
                    // discarded.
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
            // Starts at MinValue so the checks below keep the latest required time. Example:
            // boundary class met at 20 h and strength at 36 h gives t = 36.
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

            // From time t the heat and moisture transfer coefficients become the full-contact
            // values.
            // t is in hours, the functions and time points in seconds.
            double removal = t * 3600.0;
            // Example: t = 36 h gives 129600 s.
            HTCFunc.AddChange(removal, HTCFullContact);
            MTCFunc.AddChange(removal, MTCFullContact);

            // The time point is added only once, and sorting keeps the list ascending.
            if (!TimePoints.Contains(removal))
                TimePoints.Add(removal);
            TimePoints.Sort();
        }
    }
}

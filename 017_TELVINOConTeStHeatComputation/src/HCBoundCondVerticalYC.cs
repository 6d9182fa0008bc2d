/*
 * Schedules formwork removal for a vertical boundary and then the insulation that follows it. The
 * time is either a fixed manual time or the latest time at which every requirement in use has been
 * met. In the requirement case, the constructor subscribes to requirement controllers, sharing an
 * equal one from hc.ListReqCtrl when present. The callbacks store their times and call CheckEvent.
 * When all times are known, CheckEvent logs the event and adds HTC changes. Full contact applies
 * during the delay, the after-insulation HTC applies after it, and full contact returns at
 * AiTimeOff if the two HTCs differ.
 */
using System;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.GeneralComputation;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Results;

namespace TELVINO.ConTeSt.HeatComputation
{
    /// <summary>
    /// behaviour for surface, that normally has isulation but marked as Yes Capsule
    /// </summary>
    class HCBoundCondVerticalYC : HCBoundCond
    {
        #region Attributes

        /// <summary>
        /// Each of these times stays NaN until a non-negative notification arrives. CheckEvent
        /// treats NaN as still pending.
        /// </summary>
        private double timeBdClass = Double.NaN;
        private double timePercent = Double.NaN;
        private double timeStrength = Double.NaN;
        private bool IsReqBdClass;
        private bool IsReqStrength;
        private bool IsReqPercent;
        private CDBdHVerticalYC cdBound;
        private HCHeatComp HeatComp;
        string EventDescr;

        #endregion Attributes

        public HCBoundCondVerticalYC(CDBdHVerticalYC b, CDBlockBound bb, HCHeatComp hc, CDReqBdClass altreqbdclass = null) : base(b)
        {
            EventDescr = bb.TheBoundary.Block.Name.Name + ":" + bb.TheBoundary.Name.Name + ": " + Xlator.XI("f729dc50-8672-4a84-a6d3-e1bf674dbe10", "Formrivning");

            cdBound = b;
            HeatComp = hc;

            // With manual removal, only the event is logged and no HTC changes are scheduled here.
            if (b.ManualFormworkRemoval)
            {
                HeatComp.Results.ListEvents.Add(new RSDoubleBasedString(b.FwrTime.RelTotalHours, EventDescr, RSSourceCompTypeEnum.Heat, true));
            }
            else
            {
                if (b.FwrReqBoundClass)
                {
                    IsReqBdClass = true;
                    HCReqBdClassCtrl req = new HCReqBdClassCtrl(altreqbdclass ?? bb.ReqBdClass, bb, hc);
                    // Reusing an equal controller lets several boundaries share one requirement
                    // check. In that case the new req is discarded and only the handler is
                    // attached.
                    HCReqBdClassCtrl dummy = hc.ListReqCtrl.Find(x => { return x.Equals(req); }) as HCReqBdClassCtrl;
                    if (dummy != null)
                    {
                        GCAbsReqOneEvent gcrold = (GCAbsReqOneEvent)dummy;
                        gcrold.ReqFulfilledNotify += ReqBdClassOK;
                    }
                    else
                    {
                        hc.ListReqCtrl.Add(req);
                        req.ReqFulfilledNotify += this.ReqBdClassOK;
                    }
                }
                
                if (b.FwrReqPercent.IsUsed)
                {
                    IsReqPercent = true;
                    HCReqStrengthCtrl req = new HCReqStrengthCtrl(b.FwrReqPercent, hc.Descr.BlockMapping[bb.TheBoundary.Block], hc);
                    HCReqStrengthCtrl dummy = hc.ListReqCtrl.Find(x => { return x.Equals(req); }) as HCReqStrengthCtrl;
                    if (dummy != null)
                    {
                        GCAbsReqOneEvent gcrold = (GCAbsReqOneEvent)dummy;
                        gcrold.ReqFulfilledNotify += ReqPercentOfFinStrengthOK;
                    }
                    else
                    {
                        hc.ListReqCtrl.Add(req);
                        req.ReqFulfilledNotify += this.ReqPercentOfFinStrengthOK;
                    }
                }
                
                if (b.FwrReqStrength.IsUsed)
                {
                    IsReqStrength = true;
                    HCReqStrengthCtrl req = new HCReqStrengthCtrl(b.FwrReqStrength, hc.Descr.BlockMapping[bb.TheBoundary.Block], hc);
                    HCReqStrengthCtrl dummy = hc.ListReqCtrl.Find(x => { return x.Equals(req); }) as HCReqStrengthCtrl;
                    if (dummy != null)
                    {
                        GCAbsReqOneEvent gcrold = (GCAbsReqOneEvent)dummy;
                        gcrold.ReqFulfilledNotify += ReqStrengthOK;
                    }
                    else
                    {
                        hc.ListReqCtrl.Add(req);
                        req.ReqFulfilledNotify += this.ReqStrengthOK;
                    }
                }
            }
        }

        #region checking methods between Abstract and the specialized methods
        public void ReqBdClassOK(double t)
        {
            // Negative times are ignored, so this criterion remains pending.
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
            // The start value is double.MinValue so any required time replaces it, and cmax ends
            // as the latest of the required times.
            double cmax = double.MinValue;
            if (IsReqBdClass)
            {
                if (Double.IsNaN(timeBdClass))
                    return;
                if (cmax < timeBdClass)
                    cmax = timeBdClass;
            }
            if (IsReqPercent)
            {
                if (Double.IsNaN(timePercent))
                    return;
                if (cmax < timePercent)
                    cmax = timePercent;
            }
            if (IsReqStrength)
            {
                if (Double.IsNaN(timeStrength))
                    return;
                if (cmax < timeStrength)
                    cmax = timeStrength;
            }
            HeatComp.Results.ListEvents.Add(new RSDoubleBasedString(cmax, EventDescr, RSSourceCompTypeEnum.Heat, true));

            // Only with a positive delay is full contact set at cmax. With zero delay, the
            // after-insulation change below falls at cmax itself.
            if (cdBound.AiDelayOn.TotalHours > 0)
            {
                HTCFunc.AddChange(cmax, this.HTCFullContact);
                if (!TimePoints.Contains(cmax))
                TimePoints.Add(cmax);
            }
            // Example: cmax 30 h and a delay of 2 h give full contact at 30 h and the
            // after-insulation HTC at 32 h.
            HTCFunc.AddChange(cmax + cdBound.AiDelayOn.TotalHours, cdBound.AfterInsulation.EditObj.ResultingHTC);
            if (!TimePoints.Contains(cmax + cdBound.AiDelayOn.TotalHours))
                TimePoints.Add(cmax + cdBound.AiDelayOn.TotalHours);
            if (cdBound.AfterInsulation.EditObj.ResultingHTC != this.HTCFullContact)
            {
                // AiTimeOff is used as its own relative time and is not offset by cmax.
                HTCFunc.AddChange(cdBound.AiTimeOff.RelTotalHours, this.HTCFullContact);
                if (!TimePoints.Contains(cdBound.AiTimeOff.RelTotalHours))
                    TimePoints.Add(cdBound.AiTimeOff.RelTotalHours);
            }
            // Sorting keeps the time points in order after up to three additions.
            TimePoints.Sort();
        }

        #endregion
    }
}

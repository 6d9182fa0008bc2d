/*
 * Schedules the formwork-removal event for a bottom boundary, either at a fixed time or once every
 * chosen requirement has been met. With a fixed time, the constructor logs the event at once.
 * Otherwise it subscribes to one requirement controller for each criterion in use, reusing an
 * equal controller already in hc.ListReqCtrl. Each callback stores its time and calls CheckEvent.
 * CheckEvent waits until all criteria in use have a time, then takes the latest one to log the
 * event, switch the HTC to full contact and add a solver time point.
 */
using System;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.GeneralComputation;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Results;

namespace TELVINO.ConTeSt.HeatComputation
{
    class HCBoundCondBottomYC : HCBoundCond
    {
        #region Attributes

        /// <summary>
        /// Each of these three times stays NaN until its callback reports a non-negative time, and
        /// NaN is how CheckEvent tells that a criterion is still pending.
        /// </summary>
        private double timeBdClass = Double.NaN;
        private double timePercent = Double.NaN;
        private double timeStrength = Double.NaN;
        /// <summary>
        /// These flags are set only by the constructor and mark which criteria CheckEvent must wait
        /// for.
        /// </summary>
        private bool IsReqBdClass;
        private bool IsReqStrength;
        private bool IsReqPercent;
        private CDBdHBottomYC cdBound;
        private HCHeatComp HeatComp;
        /// <summary>
        /// Holds the block and boundary names plus a translated label, used for both the fixed-time
        /// event and the computed event.
        /// </summary>
        string EventDescr;

        #endregion Attributes

        public HCBoundCondBottomYC(CDBdHBottomYC b, CDBlockBound bb, HCHeatComp hc, CDReqBdClass altreqbdclass = null) : base(b)
        {
            EventDescr = bb.TheBoundary.Block.Name.Name + ":" + bb.TheBoundary.Name.Name + ": " + Xlator.XI("2edb5ba9-9000-477e-a810-472ea1a72d01", "Formrivning");

            cdBound = b;
            HeatComp = hc;

            // If FWType is neither of these two values, nothing is subscribed and no event is
            // logged here.
            if (b.FWType == CDBdHBottomYC.FWTypeEnum.FWRTime)
            {
                HeatComp.Results.ListEvents.Add(new RSDoubleBasedString(b.FwrTime.RelTotalHours, EventDescr, RSSourceCompTypeEnum.Heat, true));
            }
            else if (b.FWType == CDBdHBottomYC.FWTypeEnum.SolvingCriterium)
            {
                if (b.FwrReqBoundClass)
                {
                    IsReqBdClass = true;
                    HCReqBdClassCtrl req = new HCReqBdClassCtrl(altreqbdclass ?? bb.ReqBdClass, bb, hc);
                    // An equal controller may already exist because another boundary registered
                    // it. In that case only this handler is attached to it and the new req is
                    // dropped, so one controller can notify several boundaries.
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
                
                // The percent and absolute strength criteria both use HCReqStrengthCtrl for the
                // same block and differ only in the requirement passed in.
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
            // Negative times are ignored, so the criterion stays NaN and CheckEvent keeps waiting.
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

        /// <summary>
        /// Example: bound class met at 12 h with percent still NaN returns early. When percent is
        /// later met at 20 h, cmax becomes 20 and the event is placed at 20 h.
        /// </summary>
        private void CheckEvent()
        {
            // The start value is double.MinValue so the first time from a required criterion
            // always replaces it.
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
            // This runs on every call that finds all required times present, so a later
            // notification adds the event again.
            HeatComp.Results.ListEvents.Add(new RSDoubleBasedString(cmax, EventDescr, RSSourceCompTypeEnum.Heat, true));

            // From the removal time onward the boundary uses the full-contact HTC.
            HTCFunc.AddChange(cmax, this.HTCFullContact);
            // Adding cmax as a time point, without duplicates, makes the solver step exactly at
            // the change. Sorting keeps the points in time order.
            if (!TimePoints.Contains(cmax))
                TimePoints.Add(cmax);

            TimePoints.Sort();
        }

        #endregion
    }
}

/*
 * Handles a top-surface boundary with two phases: full contact while a glatt requirement holds,
 * then a flooring surface layer. The first notification of an HMCReqBdGlattCtrl turns glatt on and
 * the second turns it off, and each adds its time to TimePoints. Flooring goes on either at a
 * fixed time or once every drying requirement in DryReqDic has been met, and glue water and events
 * are handled as for the other top floor boundary. SetTimeStart and SetTimeStep set base values
 * first, then full-contact values if glatt is on, then surface layer values if flooring is on.
 * Flooring therefore wins when both apply, and wind transfer is added in series when a wind
 * function exists.
 */
using System;
using System.Collections.Generic;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Results;
using System.Linq;

namespace TELVINO.ConTeSt.HeatMoistComputation
{
    internal class HMCBoundCondTopYCGlattFloor : HMCBoundCond
    {
        /// <summary>
        /// Switched only by ReqGlattOn and ReqGlattOff; read at the start and in each step.
        /// </summary>
        private bool isGlattOn;
        public bool IsFloorOn { get; private set; }
        private HMCAbsReqCtrl.ReqFulfilledDel FlooringResEventDelegate;
        private HMCAbsReqCtrl.ReqFulfilledDel FlooringBeforeIndoorResEventDelegate;
        CDBdHTopYCGlattFloor cdBound;
        HMCHeatMoistComp HeatComp;
        /// <summary>
        /// Created only when flooring waits on drying requirements; each entry becomes true when
        /// its requirement is notified.
        /// </summary>
        private Dictionary<CDReqRH, bool> DryReqDic;

        public HMCBoundCondTopYCGlattFloor(CDBdHTopYCGlattFloor b, CDBlockBound bb, HMCHeatMoistComp hc) : base(b, hc.StartTime, hc.StartTime + TimeSpan.FromDays(hc.SimTimeDays))
        {
            isGlattOn = false;
            IsFloorOn = false;
            cdBound = b;
            HeatComp = hc;
            if (b.ReqGlatt.IsUsed == true)
            {
                HMCReqBdGlattCtrl r = new HMCReqBdGlattCtrl(b.ReqGlatt, bb, hc);
                // The lookup uses Equals, so an equal control that is already registered is reused
                // and only subscribed to, not added a second time.
                HMCAbsReqCtrl r1 = hc.ListReqCtrl.Find(x => x.Equals(r));
                if (r1 != null)
                {
                    // A found match is cast to HMCAbsReqTwoEvents to reach its two notifications.
                    HMCAbsReqTwoEvents r0 = (HMCAbsReqTwoEvents)r1;
                    r0.ReqFulfilledNotify1 += new HMCAbsReqCtrl.ReqFulfilledDel(ReqGlattOn);
                    r0.ReqFulfilledNotify2 += new HMCAbsReqCtrl.ReqFulfilledDel(ReqGlattOff);
                }
                else
                {
                    // When no equal control exists, this one is registered so that the computation
                    // checks it.
                    hc.ListReqCtrl.Add(r);
                    r.ReqFulfilledNotify1 += new HMCAbsReqCtrl.ReqFulfilledDel(ReqGlattOn);
                    r.ReqFulfilledNotify2 += new HMCAbsReqCtrl.ReqFulfilledDel(ReqGlattOff);
                }
            }

            if (b.IsFlooring == true)
            {
                if (b.FlooringAtFixedTime == true)
                {
                    // The flooring time in hours relative to the start becomes a time requirement
                    // that notifies this boundary.
                    HMCReqTimeCtrl r = new HMCReqTimeCtrl(b.FlooringTime.RelTotalHours, bb.ToString() + " " + Xlator.X("Mattläggning"), hc);
                    hc.ListReqCtrl.Add(r);
                    r.ReqFulfilledNotify += (t) =>
                    {
                        IsFloorOn = true;
                        // With glue, the block under this boundary gets the glue's water amount
                        // for saturation adjustment.
                        if (b.UseGlue == true)
                            hc.BlockMapping[bb.Block.Block].SaturationAdjustmentNeeded = b.Glue.EditObj.ResultingWaterAmount;

                        // Om denna inte finns med i fallet innan inomhusmiljön är etablerad så kommer hållfasthetsanalyset att bli fel
                        if (!IsIndoor)
                        {
                            hc.Results.ListEvents.Add(new RSDoubleBasedString(bb.ToString() + " " + Xlator.X("Mattläggning innan inomhusmiljö etablerad."), RSSourceCompTypeEnum.Heat));
                        }
                    };
                }
                else
                {
                    //Torra ska göras
                    DryReqDic = new Dictionary<CDReqRH, bool>();
                    foreach (CDReqRH r in bb.ListDryingReqs)
                    {
                        DryReqDic[r] = false;
                        // Jag gillar inte detta trots att linq aldrig är så effektivt och detta behöver göras vid varje kontroll ifall tid
                        // kommer påverkas av någon event.
                        HMCReqRHCtrl r0 = (HMCReqRHCtrl)hc.ListReqCtrl.Find(x => x is HMCReqRHCtrl && ((HMCReqRHCtrl)x).CDReq == r);
                        // Capturing r lets each notification mark only its own entry.
                        r0.ReqFulfilledNotify += (t) => { DryReqChange(t, r); };
                    }

                    FlooringResEventDelegate += (t) =>
                    {
                        // Detta event förflyttas inte pga presim, enligt utredning men kan seriöst diskuteras om man ska göra det!
                        hc.Results.ListEvents.Add(new RSDoubleBasedString(t, bb.ToString() + " " + Xlator.X("Mattläggning"), RSSourceCompTypeEnum.Heat, true));

                        if (b.UseGlue == true)
                            hc.BlockMapping[bb.Block.Block].SaturationAdjustmentNeeded = b.Glue.EditObj.ResultingWaterAmount;
                    };
                    FlooringBeforeIndoorResEventDelegate += (t) =>
                    {
                        // Denna sker inte förrän simtiden avslutats, dvs. t ska inte tillämpas på detta fall!
                        hc.Results.ListEvents.Add(new RSDoubleBasedString(bb.ToString() + " " + Xlator.X("Mattläggning innan inomhusmiljö etablerad."), RSSourceCompTypeEnum.Heat));
                    };
                }
            }
        }

        /// <summary>
        /// Negative times are ignored, so a notification before the start leaves glatt off and adds
        /// no time point.
        /// </summary>
        public void ReqGlattOn(double t)
        {
            if (t < 0.0)
                return;

            isGlattOn = true;
            CheckEvent(t);
        }

        /// <summary>
        /// As with switching on, a negative time changes nothing.
        /// </summary>
        public void ReqGlattOff(double t)
        {
            if (t < 0.0)
                return;

            isGlattOn = false;
            CheckEvent(t);
        }

        /// <summary>
        /// Flooring turns on only when the last unmet requirement is notified. A requirement
        /// reported again after that raises the events again, and with no requirements flooring
        /// never turns on here.
        /// </summary>
        public void DryReqChange(double t, CDReqRH r)
        {
            DryReqDic[r] = true;

            if (DryReqDic.ToList().All(x => x.Value == true))
            {
                IsFloorOn = true;
                CheckEvent(t);
                FlooringResEventDelegate?.Invoke(t);

                // Om denna inte finns med i fallet innan inomhusmiljön är etablerad så kommer hållfasthetsanalyset att bli fel
                if (!IsIndoor)
                {
                    FlooringBeforeIndoorResEventDelegate?.Invoke(t);
                }
            }
        }

        /// <summary>
        /// Adds t at most once and re-sorts TimePoints.
        /// </summary>
        private void CheckEvent(double t)
        {
            if (!TimePoints.Contains(t))
                TimePoints.Add(t);
            TimePoints.Sort();
        }

        public override void SetTimeStart(double t0)
        {
            // Both the glatt branch and the flooring branch compare against this value from before
            // the base call.
            double oldHTC = HTC;

            base.SetTimeStart(t0);
            if (isGlattOn == true)
            {
                // Full-contact values replace the base values while glatt is on.
                HTC = HTCFullContact;
                MTC = MTCFullContact;
                if (WindVelFunc != null)
                {
                    // Series combination: a contact HTC of 20 and a wind HTC of 20 give 1/(0.05 +
                    // 0.05) = 10.
                    HTC = 1.0 / ((1.0 / HTC) + (1.0 / HTCOfWind(WindVelFunc[t0])));
                    MTC = 1.0 / ((1.0 / MTC) + (1.0 / MTCOfWind(WindVelFunc[t0], base.T)));
                }
                // If flooring is also on, this flag is recomputed below against the same oldHTC.
                MainMatrixPartsChanged = HTC != oldHTC;
            }

            // Checked after glatt so that surface layer values override full contact when both are
            // on.
            if (cdBound.IsFlooring == true && IsFloorOn == true)
            {
                HTC = cdBound.SurfaceLayer.EditObj.ResultingHTC;
                MTC = cdBound.SurfaceLayer.EditObj.ResultingMTC;
                if (WindVelFunc != null)
                {
                    HTC = 1.0 / ((1.0 / HTC) + (1.0 / HTCOfWind(WindVelFunc[t0])));
                    MTC = 1.0 / ((1.0 / MTC) + (1.0 / MTCOfWind(WindVelFunc[t0], base.T)));
                }
                MainMatrixPartsChanged = HTC != oldHTC;
            }
        }

        public override void SetTimeStep(double t0, double t1)
        {
            // Only MTC is refreshed per step; HTC keeps its value from the start of the step.
            base.SetTimeStep(t0, t1);
            if (isGlattOn == true)
            {
                MTC = MTCFullContact;
                if (WindVelFunc != null)
                {
                    MTC = 1.0 / ((1.0 / MTC) + (1.0 / MTCOfWind(WindVelFunc[t0], base.T)));
                }
            }

            // As at the start, flooring comes last and its MTC overrides the full-contact one.
            if (cdBound.IsFlooring == true && IsFloorOn == true)
            {                
                MTC = cdBound.SurfaceLayer.EditObj.ResultingMTC;
                if (WindVelFunc != null)
                {
                    MTC = 1.0 / ((1.0 / MTC) + (1.0 / MTCOfWind(WindVelFunc[t0], base.T)));
                }
            }
        }

    }

}

/*
 * Handles a top-surface boundary that switches to a flooring surface layer once flooring is in
 * place. For fixed-time flooring, a time requirement is added to the computation's ListReqCtrl,
 * and its notification turns IsFloorOn on. Otherwise the boundary waits until every drying
 * requirement of the block boundary, tracked in DryReqDic, has been met; it then turns flooring
 * on, adds the time to TimePoints and raises the flooring events. Glue sets a water amount on the
 * block for saturation adjustment, and flooring before the indoor climate is established is logged
 * as an event. SetTimeStart and SetTimeStep run the base first and then overwrite the transfer
 * coefficients with surface layer values.
 */
using System;
using System.Collections.Generic;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Results;
using System.Linq;

namespace TELVINO.ConTeSt.HeatMoistComputation
{
    internal class HMCBoundCondTopSCFloor : HMCBoundCond
    {
        public bool IsFloorOn { get; private set; }
        private HMCAbsReqCtrl.ReqFulfilledDel FlooringResEventDelegate;
        private HMCAbsReqCtrl.ReqFulfilledDel FlooringBeforeIndoorResEventDelegate;
        CDBdHTopSCFloor cdBound;
        HMCHeatMoistComp HeatComp;
        /// <summary>
        /// Created only when flooring waits on drying; it has one entry per requirement, which
        /// becomes true once that requirement is fulfilled.
        /// </summary>
        private Dictionary<CDReqRH, bool> DryReqDic;

        /// <summary>
        /// The base receives the simulation start and, as the end, the start plus SimTimeDays.
        /// </summary>
        public HMCBoundCondTopSCFloor(CDBdHTopSCFloor b, CDBlockBound bb, HMCHeatMoistComp hc) : base(b, hc.StartTime, hc.StartTime + TimeSpan.FromDays(hc.SimTimeDays))
        {
            IsFloorOn = false;
            cdBound = b;
            HeatComp = hc;
            if (b.IsFlooring == true)
            {
                if (b.FlooringAtFixedTime == true)
                {
                    // The flooring time in hours relative to the start becomes a time requirement,
                    // which is added to the shared list so that the computation checks it.
                    HMCReqTimeCtrl r = new HMCReqTimeCtrl(b.FlooringTime.RelTotalHours, bb.ToString() + " " + Xlator.X("Mattläggning"), hc);
                    hc.ListReqCtrl.Add(r);
                    r.ReqFulfilledNotify += (t) =>
                        {
                            IsFloorOn = true;
                            // With glue, the block under this boundary gets the glue's water
                            // amount through SaturationAdjustmentNeeded.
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
                        // The lambda captures r, so each notification marks only its own
                        // requirement.
                        r0.ReqFulfilledNotify += (t) => { DryReqChange(t, r); };
                    }

                    // Raised only when all drying requirements are met; it logs flooring at time t
                    // and applies the glue water.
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
        /// With requirements A and B, A's notification only records A, and B's notification then
        /// finds both true and turns flooring on at B's time. A requirement reported again after
        /// all are met raises the flooring events again. With no drying requirements, flooring
        /// never turns on on this path.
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
        /// Adds t only once, then sorts TimePoints so the new time sits in order.
        /// </summary>
        private void CheckEvent(double t)
        {
            if (!TimePoints.Contains(t))
                TimePoints.Add(t);
            TimePoints.Sort();
        }

        public override void SetTimeStart(double t0)
        {
            // Kept so that the matrix is marked changed only when the final HTC differs from the
            // one before this call.
            double oldHTC = HTC;

            base.SetTimeStart(t0);
            if (cdBound.IsFlooring == true && IsFloorOn == true)
            {
                // Surface layer values replace whatever the base set.
                HTC = cdBound.SurfaceLayer.EditObj.ResultingHTC;
                MTC = cdBound.SurfaceLayer.EditObj.ResultingMTC;
                if (WindVelFunc != null)
                {
                    // Resistances add in series: a layer HTC of 10 and a wind HTC of 15 give
                    // 1/(0.1 + 0.0667) = 6.
                    HTC = 1.0 / ((1.0 / HTC) + (1.0 / HTCOfWind(WindVelFunc[t0])));
                    MTC = 1.0 / ((1.0 / MTC) + (1.0 / MTCOfWind(WindVelFunc[t0], base.T)));
                }
                // Set only on the flooring path; otherwise the flag from the base stands.
                MainMatrixPartsChanged = HTC != oldHTC;
            }
        }

        public override void SetTimeStep(double t0, double t1)
        {
            base.SetTimeStep(t0, t1);

            if (cdBound.IsFlooring == true && IsFloorOn == true)
            {
                // Overwrites the MTC left by the base step; HTC keeps the value set at the start
                // of the step.
                MTC = cdBound.SurfaceLayer.EditObj.ResultingMTC;
                if (WindVelFunc != null)
                {
                    MTC = 1.0 / ((1.0 / MTC) + (1.0 / MTCOfWind(WindVelFunc[t0], base.T)));
                }
            }
        }

    }

}

/*
 * Builds boundary condition objects from casting block boundaries. Each object is cached per
 * boundary in the computation's BlockBoundHandlingMapping and added to its ListAbsCond. Invisible
 * boundaries, and adiabatic ones without a compound bound, get no object. Normal boundaries, or
 * any boundary given with a compound bound, are built from a handling type. All other boundaries
 * resolve through their CopyBoundary. CreatePreviewBC builds a single object from a handling and a
 * time window without touching any computation state.
 */
using System;
using TELVINO.ConTeSt.CastingDescription;

namespace TELVINO.ConTeSt.HeatMoistComputation
{
    static public class HMCFactoryBound
    {
        /// <summary>
        /// compb, when given, supplies the handling and overrides the adiabatic and non-normal
        /// checks, so its Handling is used instead of the block boundary's own.
        /// </summary>
        public static HMCBoundCond CreateBC(CDBlockBound bb, HMCHeatMoistComp hc, CDCompoundBound compb = null)
        {
            if (bb.Visibility == CDAbsBound.BoundVisibility.Invisible)
                return null;
            if (bb.BoundType == CDBlockBound.BoundTypeType.ADIABATIC && compb == null)
                return null;
            if (bb.BoundType == CDBlockBound.BoundTypeType.NORMAL || compb != null)
            {
                // Returns the cached object so each boundary maps to at most one condition. This
                // also holds when null was cached, since ContainsKey is true for it.
                if (hc.BlockBoundHandlingMapping.ContainsKey(bb))
                    return hc.BlockBoundHandlingMapping[bb];

                HMCBoundCond result = null;
                CDAbsBoundHandling han = (compb == null) ? bb.Handling : compb.Handling;
                // These are separate ifs rather than else-ifs: a handling matching several types
                // gets the result of the last matching test.
                if (han is CDBdHConstantNonAir)
                {
                    result = new HMCBoundCond((CDBdHConstantNonAir)han);
                }
                if (han is CDBdHGeneralNonAir)
                {
                    result = new HMCBoundCond((CDBdHGeneralNonAir)han);
                }
                if (han is CDBdHGeneralRefWeather)
                {
                    // Weather-based conditions get the window from StartTime to StartTime plus
                    // SimTimeDays, e.g. 28 simulation days give an end 28 days later.
                    result = new HMCBoundCond((CDBdHGeneralRefWeather)han, hc.StartTime, hc.StartTime + TimeSpan.FromDays(hc.SimTimeDays));
                }
                if (han is CDBdHBottomOldC)
                {
                    result = new HMCBoundCond((CDBdHBottomOldC)han, hc.StartTime, hc.StartTime + TimeSpan.FromDays(hc.SimTimeDays));
                }
                if (han is CDBdHTopYC)
                {
                    result = new HMCBoundCond((CDBdHTopYC)han, hc.StartTime, hc.StartTime + TimeSpan.FromDays(hc.SimTimeDays));
                }
                if (han is CDBdHVertical)
                {
                    result = new HMCBoundCond((CDBdHVertical)han, hc.StartTime, hc.StartTime + TimeSpan.FromDays(hc.SimTimeDays));
                }
                if (han is CDBdHVerticalYC)
                {
                    // The compound bound's ReqBdClass is passed only when a compound bound was
                    // given; otherwise null.
                    result = new HMCBoundCondVerticalYC((CDBdHVerticalYC)han, bb, hc, (compb == null) ? null : compb.ReqBdClass);
                }
                if (han is CDBdHBottom)
                {
                    result = new HMCBoundCond((CDBdHBottom)han, hc.StartTime, hc.StartTime + TimeSpan.FromDays(hc.SimTimeDays));
                }
                if (han is CDBdHBottomYC)
                {
                    result = new HMCBoundCondBottomYC((CDBdHBottomYC)han, bb, hc, (compb == null) ? null : compb.ReqBdClass);
                }
                if (han is CDBdHTopYCGlatt)
                {
                    result = new HMCBoundCondTopYCGlatt((CDBdHTopYCGlatt)han, bb, hc);
                }
                if (han is CDBdHTopYCGlattFloor)
                {
                    result = new HMCBoundCondTopYCGlattFloor((CDBdHTopYCGlattFloor)han, bb, hc);
                }
                if (han is CDBdHTopSCFloor)
                {
                    result = new HMCBoundCondTopSCFloor((CDBdHTopSCFloor)han, bb, hc);
                }
                if (han is CDBdHTopSC)
                {
                    result = new HMCBoundCond((CDAbsBoundHandlingRefWeather)han, hc.StartTime, hc.StartTime + TimeSpan.FromDays(hc.SimTimeDays));
                }

                // Stored even when null, so an unknown handling is not rebuilt on later calls for
                // the same boundary.
                hc.BlockBoundHandlingMapping[bb] = result;
                if (result != null)
                {
                    hc.ListAbsCond.Add(result);
                }
                return result;
            }
            
            // Non-normal, non-adiabatic boundaries reuse the condition of the boundary they copy.
            if (hc.BlockBoundHandlingMapping.ContainsKey(bb.CopyBoundary))
                return hc.BlockBoundHandlingMapping[bb.CopyBoundary];

            // Called without a compound bound, so the copied boundary is judged by its own
            // visibility and type; a chain of copies is followed recursively until a normal
            // boundary is reached.
            return CreateBC(bb.CopyBoundary, hc, null);
                        
        }

        /// <summary>
        /// Nothing is cached or added to a computation here, so repeated calls build new objects
        /// each time.
        /// </summary>
        public static HMCBoundCond CreatePreviewBC(CDAbsBoundHandling Handling, DateTime StartTime, DateTime StopTime)
        {
            HMCBoundCond result = null;
            if (Handling is CDBdHConstantNonAir)
            {
                result = new HMCBoundCond((CDBdHConstantNonAir)Handling);
            }
            if (Handling is CDBdHGeneralNonAir)
            {
                result = new HMCBoundCond((CDBdHGeneralNonAir)Handling);
            }
            // Weather-based handlings need a Weather object; without one the result stays null.
            if (Handling is CDBdHGeneralRefWeather && ((CDBdHGeneralRefWeather)Handling).Weather != null)
            {
                CDBdHGeneralRefWeather han = (CDBdHGeneralRefWeather)Handling;
                // Null is returned unless the moisture is described by the initial description or
                // a climate town.
                if (!han.Weather.Moist.UseInitialDescription && !han.Weather.Moist.UseClimateTown)
                    return null;
                result = new HMCBoundCond(han, StartTime, StopTime);
            }
            if (Handling is CDAbsBoundHandlingRefWeather && ((CDAbsBoundHandlingRefWeather)Handling).Weather != null)
            {
                CDAbsBoundHandlingRefWeather han = (CDAbsBoundHandlingRefWeather)Handling;
                if (!han.Weather.Moist.UseInitialDescription && !han.Weather.Moist.UseClimateTown)
                    return null;
                result = new HMCBoundCond(han, StartTime, StopTime);
            }

            return result;
        }
    }
}

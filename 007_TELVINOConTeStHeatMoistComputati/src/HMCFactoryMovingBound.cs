/*
 * Builds the boundary condition for a moving boundary from its handling type and adds any non-null
 * result to the computation's ListAbsCond. The casting temperature is used only for CDBdHMoving
 * handlings. Weather-based handlings use the window from StartTime over SimTimeDays days. Unknown
 * handlings give null and are not added.
 */
using System;
using TELVINO.ConTeSt.CastingDescription;

namespace TELVINO.ConTeSt.HeatMoistComputation
{
    public static class HMCFactoryMovingBound
    {
        public static HMCBoundCond CreateBC(CDAbsBoundHandling bh, double castingtemp, HMCHeatMoistComp hc)
        {
            HMCBoundCond result = null;
            // Separate ifs: if a handling matches several types, the last matching test decides
            // the result.
            if (bh is CDBdHMoving)
            {
                result = new HMCBoundCond((CDBdHMoving)bh, castingtemp);
            }
            if (bh is CDBdHConstantNonAir)
            {
                result = new HMCBoundCond((CDBdHConstantNonAir)bh);
            }
            if (bh is CDBdHGeneralNonAir)
            {
                result = new HMCBoundCond((CDBdHGeneralNonAir)bh);
            }
            if (bh is CDBdHGeneralRefWeather)
            {
                result = new HMCBoundCond((CDBdHGeneralRefWeather)bh, hc.StartTime, hc.StartTime + TimeSpan.FromDays(hc.SimTimeDays));
            }

            if (result != null)
            {
                hc.ListAbsCond.Add(result);
            }
            return result;
        }
    }
}

/*
 * Builds ME boundary conditions from ME handling descriptions. The handling type picks the
 * constructor, and unknown handlings give null. CreateBC adds each object it builds to the
 * computation's ListAbsCond. CreatePreviewBC builds the same object without any computation, and
 * there is no caching in either method.
 */
using TELVINO.ConTeSt.CastingDescription;

namespace TELVINO.ConTeSt.HeatMoistComputation
{
    static public class HMCFactoryBoundME
    {
        public static HMCBoundCondME CreateBC(CDAbsMEBoundHandling bh, HMCHeatMoistComp hc)
        {
            HMCBoundCondME result = null;
            if(bh is CDBdHMEGeneral)
            {
                result = new HMCBoundCondME((CDBdHMEGeneral)bh);
            }
            // The iso ground variant is the only one that receives the computation object.
            if (bh is CDBdHMEIsoGround)
            {
                result = new HMCBoundCondME((CDBdHMEIsoGround)bh, hc);
            }
            
            if (result != null)
            {
                hc.ListAbsCond.Add(result);
            }
            return result;
        }
        public static HMCBoundCondME CreatePreviewBC(CDAbsMEBoundHandling bh)
        {
            HMCBoundCondME result = null;
            if(bh is CDBdHMEGeneral)
            {
                result = new HMCBoundCondME((CDBdHMEGeneral)bh);
            }
            if (bh is CDBdHMEIsoGround)
            {
                // Preview has no computation, so null is passed where CreateBC passes hc.
                result = new HMCBoundCondME((CDBdHMEIsoGround)bh, null);
            }
            
            return result;
        }
    }
}

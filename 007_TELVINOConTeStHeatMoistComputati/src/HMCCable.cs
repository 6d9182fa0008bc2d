/*
 * Adds a cable's current power P to the right-hand side at its mesh point, unless the point's
 * index falls outside the current dimension.
 */
using TELVINO.ConTeSt.Mesh;
using TELVINO.ConTeSt.StructureGeometry;

namespace TELVINO.ConTeSt.HeatMoistComputation
{
    public class HMCCable
    {
        public HMCCable(SGCable cab, MHMPoint mp, HMCHeatMoistComp hc)
        {
            MPoint = mp;
            CableCond = hc.CableSeqHandlingMapping[cab.Seq];
        }

        public void Build(double[] RS, int curdim)
        {
            if (MPoint.CalcIndex >= curdim)
                return;
            RS[MPoint.CalcIndex] += CableCond.P;
        }

        // Plats för instance-variabler:
        private HMCCableCond CableCond;
        private MHMPoint MPoint;
    }
}

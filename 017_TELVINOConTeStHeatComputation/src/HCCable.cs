/*
 * Adds a heating cable's current power to the right-hand-side vector at the mesh point the cable
 * maps to. The power comes from the HCCableCond that hc maps to the cable's Seq.
 */
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.StructureGeometry;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Mesh;

namespace TELVINO.ConTeSt.HeatComputation
{
    public class HCCable
    {
        private HCCableCond CableCond;
        private MHMPoint MPoint;
        public HCCable(SGCable cab, MHMPoint mp, HCHeatComp hc)
        {
            MPoint = mp;
            // Cables with the same Seq get the same condition object, so they share one power
            // value.
            CableCond = hc.CableSeqHandlingMapping[cab.Seq];
        }

        public void Build(double[] RS, int curdim)
        {
            // Points whose CalcIndex is at or beyond curdim are not part of the current system, so
            // they get no contribution.
            if (MPoint.CalcIndex >= curdim)
                return;
            
            RS[MPoint.CalcIndex] += CableCond.P;
        }
    }
}

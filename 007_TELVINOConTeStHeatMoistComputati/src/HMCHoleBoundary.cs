/*
 * A fixed boundary for a mesh hole that links itself to the hole through its Tag. It takes its
 * condition from the computation.
 */
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.Mesh;

namespace TELVINO.ConTeSt.HeatMoistComputation
{
  public class HMCHoleBoundary : HMCAbsBoundary
  {
    private HMCHeatMoistComp HeatComp;
    public MHMHoleBoundary MHole { get; private set; }


    public HMCHoleBoundary(MHMHoleBoundary mb, HMCHeatMoistComp hc)
    {
      HeatComp = hc;
      MHole = mb;
      mb.Tag = this;

      // Throws KeyNotFoundException unless the hole's sequence is already in
      // HoleSeqHandlingMapping.
      BC = hc.HoleSeqHandlingMapping[mb.GeoHole.Seq];
    }

    public override bool IsMoving => false;
  }
}

/*
 * Wraps a mesh hole boundary as a non-moving boundary, tags the mesh object with this wrapper, and
 * takes its condition from HoleSeqHandlingMapping, which must already be filled.
 */
using TELVINO.ConTeSt.Mesh;

namespace TELVINO.ConTeSt.HeatComputation
{
  public class HCHoleBoundary : HCAbsBoundary
  {
    public override bool IsMoving
    {
      get { return false; }
    }

    public MHMHoleBoundary MHole { get; private set; }

    HCHeatComp HeatComp;

    public HCHoleBoundary(MHMHoleBoundary mb, HCHeatComp hc)
    {
      HeatComp = hc;
      MHole = mb;
      mb.Tag = this;
      BC = hc.HoleSeqHandlingMapping[mb.GeoHole.Seq];
    }
  }
}

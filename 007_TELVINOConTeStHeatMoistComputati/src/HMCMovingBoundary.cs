/*
 * Boundary that differs from HMCAbsBoundary only by reporting itself as moving.
 */
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.Mesh;

namespace TELVINO.ConTeSt.HeatMoistComputation
{
  public class HMCMovingBoundary : HMCAbsBoundary
  {
    public override bool IsMoving => true;
  }
}

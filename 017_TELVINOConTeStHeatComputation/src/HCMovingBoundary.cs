/*
 * A boundary kind whose IsMoving is always true.
 */
namespace TELVINO.ConTeSt.HeatComputation
{
  public class HCMovingBoundary : HCAbsBoundary
  {
    public override bool IsMoving
    {
      get { return true; }
    }
  }
}

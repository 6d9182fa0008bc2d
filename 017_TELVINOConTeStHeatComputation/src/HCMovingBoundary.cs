namespace TELVINO.ConTeSt.HeatComputation
{
  /// <summary>
  /// A boundary that always reports itself as moving.
  /// </summary>
  public class HCMovingBoundary : HCPelsaniaBoundary
  {
    public override bool IsMoving
    {
      get { return true; }
    }
  }
}

/*
 * Mutable 2D point with double coordinates. Besides the settable X and Y, it can be built from
 * numbers, copied from any GAbsPoint, or overwritten in place with SetTo. It defaults to (0,0).
 */
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.FloatGeometry2D
{
  [CanonicalTargetAttribute("C52F3919-255E-4211-A738-7A287F22FB5C", Scope.Model | Scope.View | Scope.Store)]
    public class GPoint : GAbsPoint
    {
    double x;
    double y;

    public override double X
    {
      get { return x; }
      set { x = value; }
    }
    public override double Y
    {
      get { return y; }
      set { y = value; }
    }

    /// <summary>
    /// The coordinates stay zero until serialization sets them.
    /// </summary>
    protected GPoint(CanonicalTargetAttribute ct)
    {
      /* done in serialization */
    }

    public GPoint(double x = 0, double y = 0)
    {
      this.x = x;
      this.y = y;
    }

    public GPoint(GAbsPoint p)
    {
      this.x = p.X;
      this.y = p.Y;
    }

    public void SetTo(GAbsPoint p)
    {
      this.x = p.X;
      this.y = p.Y;
    }
    }
}

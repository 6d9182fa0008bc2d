/*
 * Concrete rectangle that stores its lower-left and upper-right corners in two GPoint fields. The
 * constructors sort the given coordinates so lowerLeft gets the minimum X and Y and upperRight the
 * maximum, which is the order GAbsRect expects. The P1 and P2 setters store whatever point they
 * are given, without sorting.
 */
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.FloatGeometry2D
{
  [CanonicalTargetAttribute("0AF0BF4C-8904-4850-81A5-FE887EEAE12B", Scope.Model | Scope.View | Scope.Store)]
    public class GRect : GAbsRect
    {
    GPoint lowerLeft;
    GPoint upperRight;

    public override GPoint P1
    { get { return lowerLeft; } set { lowerLeft = value; } }
    public override GPoint P2
    { get { return upperRight; } set { upperRight = value; } }

    /// <summary>
    /// Leaves both corners null, to be set by the framework.
    /// </summary>
    protected GRect(CanonicalTargetAttribute ct)
    {
      /* done in framework */
    }

    /// <summary>
    /// Accepts the coordinates in any order. For example, (3,1,0,2) becomes lowerLeft (0,1) and
    /// upperRight (3,2). With no arguments it is the unit square.
    /// </summary>
    public GRect(double x1 = 0, double y1 = 0, double x2 = 1, double y2 = 1)
    {
      this.lowerLeft = new GPoint(x1 < x2 ? x1 : x2, y1 < y2 ? y1 : y2);
      this.upperRight = new GPoint(x1 >= x2 ? x1 : x2, y1 >= y2 ? y1 : y2);
    }

    public GRect(GAbsPoint p1, GAbsPoint p2)
    {
      this.lowerLeft = new GPoint(p1.X < p2.X ? p1.X : p2.X, p1.Y < p2.Y ? p1.Y : p2.Y);
      this.upperRight = new GPoint(p1.X >= p2.X ? p1.X : p2.X, p1.Y >= p2.Y ? p1.Y : p2.Y);
    }

    public GRect(GAbsRect r)
    {
      this.lowerLeft = new GPoint(r.P1);
      this.upperRight = new GPoint(r.P2);
    }

    /// <summary>
    /// Overwrites the existing corner points in place, without reordering their coordinates.
    /// </summary>
    public void SetTo(GAbsRect r)
    {
      this.lowerLeft.SetTo(r.P1);
      this.upperRight.SetTo(r.P2);
    }
  }

}

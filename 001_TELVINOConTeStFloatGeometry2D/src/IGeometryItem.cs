/*
 * Shared contract for geometry items: a center point, a bounding rectangle and a point distance.
 */
namespace TELVINO.ConTeSt.FloatGeometry2D
{
  public interface IGeometryItem
  {
    GPoint Center
    { get; }
    GRect BoundRect
    { get; }

    double Distance(GAbsPoint rp);
    }
}

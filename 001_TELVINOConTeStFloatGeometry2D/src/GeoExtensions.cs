/*
 * Reports a hit when an item's Distance is at most the given tolerance, boundary included.
 */
namespace TELVINO.ConTeSt.FloatGeometry2D
{
  public static class GeoExtensions
  {
    public static bool HitTest(this IGeometryItem gi, GAbsPoint rp, double dist)
    {
      return gi.Distance(rp) <= dist;
    }
    }
}

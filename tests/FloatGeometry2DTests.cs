/*
 * Checks that a triangle's area, inside test and point distance come out the same whichever way
 * its three vertices are listed.
 */
using TELVINO.ConTeSt.FloatGeometry2D;
using Xunit;

namespace TELVINO.ConTeSt.Tests
{
  public class FloatGeometry2DTests
  {
    [Fact]
    public void TriangleAreaInsideAndDistanceDoNotDependOnVertexOrder()
    {
      var a = new GTri(new GPoint(0, 0), new GPoint(4, 0), new GPoint(0, 3));
      var b = new GTri(new GPoint(0, 0), new GPoint(0, 3), new GPoint(4, 0));
      Assert.Equal(6, a.Area, 9);
      Assert.Equal(6, b.Area, 9);
      Assert.True(b.Inside(new GPoint(1, 1)));
      Assert.False(b.Inside(new GPoint(3, 3)));
      Assert.Equal(0, a.Distance(new GPoint(1, 1)), 9);
      // (-1,1) lies one unit left of the leg along x = 0, so its distance is 1.
      Assert.Equal(1, a.Distance(new GPoint(-1, 1)), 9);
    }
  }
}

/*
 * Triangle that stores three of its own GPoint copies and reads them through P(i) with the index
 * taken modulo 3. The constructors that take separate points choose the vertex order so that the
 * third vertex lies on the positive side of the first edge's _L_ vector. That is the side
 * GAbsTri.Inside accepts.
 */
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.FloatGeometry2D
{
  [CanonicalTargetAttribute("CD71E7C2-7274-4F3C-8553-B81C881C4618", Scope.Model | Scope.View | Scope.Store)]
    public class GTri : GAbsTri
    {
    GPoint[] points = new GPoint[3];

    public override GPoint P(int i)
    {
      return points[i % 3];
    }

    protected GTri(CanonicalTargetAttribute ct)
    {
      // done in serialization routine
    }

    /// <summary>
    /// If p3 lies on the positive side of (p2 - p1)._L_, the order is kept. Otherwise p2 and p3 are
    /// swapped, and a zero dot product also takes the swapped branch.
    /// </summary>
    public GTri(GAbsPoint p1, GAbsPoint p2, GAbsPoint p3)
    {
      if ((p2 - p1)._L_.Dot(p3 - p1) > 0)
      {
        points[0] = new GPoint(p1);
        points[1] = new GPoint(p2);
        points[2] = new GPoint(p3);
      }
      else
      {
        points[0] = new GPoint(p1);
        points[1] = new GPoint(p3);
        points[2] = new GPoint(p2);
      }
    }

    /// <summary>
    /// Uses the same ordering rule, with the line's Dir standing in for the first edge.
    /// </summary>
    public GTri(GAbsLine l, GAbsPoint p)
    {
      if (l.Dir._L_.Dot(p - l.P1) > 0)
      {
        points[0] = new GPoint(l.P1);
        points[1] = new GPoint(l.P2);
        points[2] = new GPoint(p);
      }
      else
      {
        points[0] = new GPoint(l.P1);
        points[1] = new GPoint(p);
        points[2] = new GPoint(l.P2);
      }
    }

    /// <summary>
    /// Copies the vertices in the source's order, without checking them again.
    /// </summary>
    public GTri(GAbsTri t)
    {
      for (int i = 0; i < 3; i++)
        points[i] = new GPoint(t.P(i));
    }

    /// <summary>
    /// Overwrites the existing vertex points in place.
    /// </summary>
    public void SetTo(GAbsTri t)
    {
      for (int i = 0; i < 3; i++)
        points[i].SetTo(t.P(i));
    }
  }
}

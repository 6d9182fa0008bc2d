/*
 * Triangle geometry over an abstract vertex accessor P(i), which a subclass supplies. Seg(i) joins
 * P(i) to the next vertex and wraps from the last vertex back to P(0). The bounding box, distance,
 * containment and intersection tests are all built from P and Seg. Inside checks that the point
 * lies on the non-negative side of each edge's _L_ vector. It is therefore correct only when the
 * vertices are ordered so the opposite vertex lies on that side, which the GTri constructors
 * arrange. Equality ignores which vertex comes first but keeps the cyclic order.
 */
using System;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.FloatGeometry2D
{
  [CanonicalTargetAttribute("918C7127-2AD6-4939-8D56-11B9C718E490", Scope.Model | Scope.View | Scope.Store)]
    public abstract class GAbsTri : IGeometryItem
    {
    public abstract GPoint P(int i);
    public GLineSeg Seg(int i)
    { return new GLineSeg(this.P(i % 3), this.P((i + 1) % 3)); }

    /// <summary>
    /// Scans the three vertices for their minimum and maximum X and Y, starting from P(0).
    /// </summary>
    public GRect BoundRect
    {
      get
      {
        double xmin = this.P(0).X;
        double xmax = this.P(0).X;
        double ymin = this.P(0).Y;
        double ymax = this.P(0).Y;
        for (int i = 1; i < 3; i++)
        {
          if (xmin > this.P(i).X)
            xmin = this.P(i).X;
          if (xmax < this.P(i).X)
            xmax = this.P(i).X;
          if (ymin > this.P(i).Y)
            ymin = this.P(i).Y;
          if (ymax < this.P(i).Y)
            ymax = this.P(i).Y;
        }
        return new GRect(xmin, ymin, xmax, ymax);
      }
    }

    public GPoint Center
    { get { return (P(0) + P(1) + P(2)) / 3; } }

    /// <summary>
    /// Points inside or on the triangle give zero. Otherwise the result is the smallest distance to
    /// the three edges.
    /// </summary>
    public double Distance(GAbsPoint rp)
    {
      if (Inside(rp))
        return 0;
      double d1 = Seg(0).Distance(rp);
      double d2 = Seg(1).Distance(rp);
      double d3 = Seg(2).Distance(rp);
      return Math.Min(d1, Math.Min(d2, d3));
    }

    /// <summary>
    /// For each edge, it dots the offset from the edge's start vertex with the edge's _L_ vector. A
    /// negative value on any edge rejects the point, and zero keeps it, so points on the edges
    /// count as inside.
    /// </summary>
    public bool Inside(GAbsPoint p)
    {
      if ((p - this.P(0)).Dot((this.P(1) - this.P(0))._L_) < 0) return false;
      if ((p - this.P(1)).Dot((this.P(2) - this.P(1))._L_) < 0) return false;
      if ((p - this.P(2)).Dot((this.P(0) - this.P(2))._L_) < 0) return false;
      return true;
    }

    public bool IsVertex(GAbsPoint p)
    {
      if (p.Equals(this.P(0))) return true;
      if (p.Equals(this.P(1))) return true;
      if (p.Equals(this.P(2))) return true;
      return false;
    }

    public bool Intersect(GAbsLine l)
    {
      if (this.Seg(0).Intersect(l)) return true;
      if (this.Seg(1).Intersect(l)) return true;
      if (this.Seg(2).Intersect(l)) return true;
      return false;
    }

    /// <summary>
    /// First rejects cheaply when the bounding boxes do not overlap. It then catches the
    /// containment cases: a triangle vertex inside the rectangle, or a rectangle corner inside the
    /// triangle. Only after that does it check every triangle edge against every rectangle edge for
    /// a crossing.
    /// </summary>
    public bool Intersect(GAbsRect r)
    {
      if (!this.BoundRect.Overlap(r))
        return false;
      for (int i = 0; i < 3; i++)
        if (r.Inside(this.P(i)))
          return true;
      if (this.Inside(r.LowerLeft)) return true;
      if (this.Inside(r.LowerRight)) return true;
      if (this.Inside(r.UpperLeft)) return true;
      if (this.Inside(r.UpperRight)) return true;
      for (int i = 0; i < 3; i++)
      {
        if (Seg(i).Intersect(r.EdgeLower)) return true;
        if (Seg(i).Intersect(r.EdgeUpper)) return true;
        if (Seg(i).Intersect(r.EdgeRight)) return true;
        if (Seg(i).Intersect(r.EdgeLeft)) return true;
      }
      return false;
    }

    /// <summary>
    /// Multiplies the first edge's Abs by the Dot of its Norm._L_ with the offset to the third
    /// vertex. It halves the product and drops the sign, so the result does not depend on the
    /// vertex order.
    /// </summary>
    public double Area
    { get { return System.Math.Abs((this.P(1) - this.P(0)).Abs * (this.P(1) - this.P(0)).Norm._L_.Dot(this.P(2) - this.P(0)) / 2); } }

    public override string ToString()
    {
      return string.Format("[{0}-{1}-{2}]", P(0).ToString(), P(1).ToString(), P(2).ToString());
    }

    /// <summary>
    /// Matches the same vertices under any of the three rotations. A triangle with its vertices in
    /// reversed order is not equal, and a non-triangle object is never equal.
    /// </summary>
    public override bool Equals(object obj)
    {
      if (obj is GAbsTri)
      {
        GAbsTri at = (GAbsTri)obj;
        return
              (P(0).Equals(at.P(0)) && P(1).Equals(at.P(1)) && P(2).Equals(at.P(2))) ||
              (P(0).Equals(at.P(1)) && P(1).Equals(at.P(2)) && P(2).Equals(at.P(0))) ||
              (P(0).Equals(at.P(2)) && P(1).Equals(at.P(0)) && P(2).Equals(at.P(1)));
      }
      return false;
    }

    /// <summary>
    /// XOR does not depend on order, so rotated triangles that compare equal also get the same
    /// hash.
    /// </summary>
    public override int GetHashCode()
    {
      return P(0).GetHashCode() ^ P(1).GetHashCode() ^ P(2).GetHashCode();
    }
    }
}

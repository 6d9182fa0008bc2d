/*
 * Axis-aligned rectangle geometry built on two abstract corners, P1 and P2, which a subclass
 * stores. Every member assumes P1 holds the smaller X and Y and P2 the larger. The GRect
 * constructors set them up that way. Width, Height, the corner and edge properties, and the
 * containment and overlap tests all read only those two points. Distance treats the filled
 * rectangle as the shape: it returns zero inside and otherwise the nearest of the four edge
 * segments. The corner properties return fresh GPoint copies, so changing them never moves the
 * rectangle.
 */
using System;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.FloatGeometry2D
{
  [CanonicalTargetAttribute("C160460F-438A-4F1D-9AA4-4A00D2367DB3", Scope.Model | Scope.View | Scope.Store)]
    public abstract class GAbsRect : IGeometryItem
    {
    public abstract GPoint P1
    { get; set; }
    public abstract GPoint P2
    { get; set; }
    public GPoint Center
    { get { return (P1 + P2) / 2; } }
    public GRect BoundRect
    { get { return new GRect(this); } }
    /// <summary>
    /// Returns zero for any point inside or on the border. Otherwise it builds the four edges as
    /// new segments and takes the smallest GLineSeg distance among them.
    /// </summary>
    public double Distance(GAbsPoint rp)
    {
      if (Inside(rp))
        return 0;
      double d1 = new GLineSeg(new GPoint(P1.X, P1.Y), new GPoint(P1.X, P2.Y)).Distance(rp);
      double d2 = new GLineSeg(new GPoint(P2.X, P1.Y), new GPoint(P2.X, P2.Y)).Distance(rp);
      double d3 = new GLineSeg(new GPoint(P1.X, P1.Y), new GPoint(P2.X, P1.Y)).Distance(rp);
      double d4 = new GLineSeg(new GPoint(P1.X, P2.Y), new GPoint(P2.X, P2.Y)).Distance(rp);
      return Math.Min(Math.Min(d1, d2), Math.Min(d3, d4));
    }

    public double Width
    { get { return P2.X - P1.X; } }

    public double Height
    { get { return P2.Y - P1.Y; } }

    /// <summary>
    /// The bounds are inclusive, so points on the border count as inside.
    /// </summary>
    public bool Inside(GAbsPoint p)
    {
      if (P1.X > p.X || P2.X < p.X) return false;
      if (P1.Y > p.Y || P2.Y < p.Y) return false;
      return true;
    }

    /// <summary>
    /// Touching counts as overlap. For example, [0,0]-[1,1] and [1,0]-[2,1] overlap because the
    /// shared edge at x=1 passes every test.
    /// </summary>
    public bool Overlap(GAbsRect r)
    {
      if (r.P2.X < this.P1.X) return false;
      if (r.P1.X > this.P2.X) return false;
      if (r.P2.Y < this.P1.Y) return false;
      if (r.P1.Y > this.P2.Y) return false;
      return true;
    }

    /// <summary>
    /// Uses strict comparisons, so rectangles that only share an edge or a corner do not overlap.
    /// For example, [0,0]-[1,1] against [1,0]-[2,1] fails at r.P1.X &gt;= this.P2.X (1 &gt;= 1).
    /// </summary>
    public bool OverlapExceptLines(GAbsRect r)
    {
      if (r.P2.X <= this.P1.X) return false;
      if (r.P1.X >= this.P2.X) return false;
      if (r.P2.Y <= this.P1.Y) return false;
      if (r.P1.Y >= this.P2.Y) return false;
      return true;
    }

    public GPoint LowerLeft
    { get { return new GPoint(P1); } }

    public GPoint LowerRight
    { get { return new GPoint(P2.X, P1.Y); } }

    public GPoint UpperLeft
    { get { return new GPoint(P1.X, P2.Y); } }

    public GPoint UpperRight
    { get { return new GPoint(P2); } }

    /// <summary>
    /// The four edges run lower, right, upper, left, each starting where the previous one ends,
    /// giving a closed loop around the rectangle.
    /// </summary>
    public GLineSeg EdgeLower
    { get { return new GLineSeg(this.LowerLeft, this.LowerRight); } }

    public GLineSeg EdgeRight
    { get { return new GLineSeg(this.LowerRight, this.UpperRight); } }

    public GLineSeg EdgeUpper
    { get { return new GLineSeg(this.UpperRight, this.UpperLeft); } }

    public GLineSeg EdgeLeft
    { get { return new GLineSeg(this.UpperLeft, this.LowerLeft); } }

    /// <summary>
    /// Returns the smallest rectangle that covers both. For example, [0,0]-[1,1] + [2,-1]-[3,0]
    /// gives [0,-1]-[3,1].
    /// </summary>
    public static GRect operator +(GAbsRect r1, GAbsRect r2)
    {
      return new GRect(System.Math.Min(r1.P1.X, r2.P1.X),
      System.Math.Min(r1.P1.Y, r2.P1.Y),
      System.Math.Max(r1.P2.X, r2.P2.X),
      System.Math.Max(r1.P2.Y, r2.P2.Y));
    }

    public override string ToString()
    {
      return string.Format("[{0}-{1}]", P1.ToString(), P2.ToString());
    }

    /// <summary>
    /// Two rectangles are equal when both corners match. Any other object falls back to the base
    /// reference equality.
    /// </summary>
    public override bool Equals(object obj)
    {
      if (obj is GAbsRect)
      {
        GAbsRect ar = (GAbsRect)obj;
        return P1.Equals(ar.P1) && P2.Equals(ar.P2);
      }

      return base.Equals(obj);
    }

    public override int GetHashCode()
    {
      return P1.GetHashCode() ^ P2.GetHashCode();
    }
    }
}

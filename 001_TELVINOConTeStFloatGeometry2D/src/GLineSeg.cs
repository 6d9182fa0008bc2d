/*
 * Line segment holding two GPoint objects of its own. The constructors copy the points they are
 * given, so later changes to the caller's points do not affect the segment. The P1 and P2 getters
 * hand out the stored objects themselves.
 */
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.FloatGeometry2D
{
  [CanonicalTargetAttribute("BD457C97-7A75-400D-A71B-EB28D511674B", Scope.Model | Scope.View | Scope.Store)]
    public class GLineSeg : GAbsLine
    {
    GPoint p1;
    GPoint p2;

    public override GPoint P1
    { get { return p1; } }
    public override GPoint P2
    { get { return p2; } }

    /// <summary>
    /// Leaves both endpoints null, to be filled in by serialization.
    /// </summary>
    protected GLineSeg(CanonicalTargetAttribute ct)
    {
      /* done in serialization */
    }

    /// <summary>
    /// Defaults to the segment from (0,0) to (1,0).
    /// </summary>
    public GLineSeg()
    {
      this.p1 = new GPoint(0, 0);
      this.p2 = new GPoint(1, 0);
    }

    /// <summary>
    /// Builds a segment from the origin to a copy of p.
    /// </summary>
    public GLineSeg(GAbsPoint p)
    {
      this.p1 = new GPoint(0, 0);
      this.p2 = new GPoint(p);
    }

    public GLineSeg(GAbsPoint p1, GAbsPoint p2)
    {
      this.p1 = new GPoint(p1);
      this.p2 = new GPoint(p2);
    }

    public GLineSeg(GAbsLine l)
    {
      this.p1 = new GPoint(l.P1);
      this.p2 = new GPoint(l.P2);
    }

    /// <summary>
    /// Overwrites the coordinates of the existing endpoints, keeping any references to them valid.
    /// </summary>
    public virtual void SetTo(GAbsLine l)
    {
      this.p1.SetTo(l.P1);
      this.p2.SetTo(l.P2);
    }
    }
}

/*
 * Line stored as a GLineSeg whose P2 is always P1 plus the Norm of the direction. Every
 * constructor and SetTo applies the same rule, so P2 marks only the direction and not a given
 * second point.
 */
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.FloatGeometry2D
{
  [CanonicalTargetAttribute("7A343D1A-3804-40B5-BB3B-3C007ACE2CA5", Scope.Model | Scope.View | Scope.Store)]
    public class GLine : GLineSeg
    {

    protected GLine(CanonicalTargetAttribute ct)
        : base(ct)
    { }

    public GLine()
      : base()
    { }

    public GLine(GAbsPoint p)
      : base(new GPoint(0, 0), p.Norm)
    {
    }

    public GLine(GAbsPoint p1, GAbsPoint p2)
      : base(p1, p1 + (p2 - p1).Norm)
    {
    }

    public GLine(GAbsLine l)
      : base(l.P1, l.P1 + (l.P2 - l.P1).Norm)
    {
    }

    /// <summary>
    /// Writes into the existing P1 and P2 objects instead of replacing them, so references already
    /// taken from P1 or P2 see the new values.
    /// </summary>
    public override void SetTo(GAbsLine l)
    {
      this.P1.SetTo(l.P1);
      this.P2.SetTo(l.P1 + (l.P2 - l.P1).Norm);
    }
    }
}

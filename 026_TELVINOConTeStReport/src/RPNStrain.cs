/*
 * Builds the report chapter for Strain diagrams and keeps its children matched to the current
 * results. Synchronize wraps each new Strain definition in a node chosen by its concrete type. It
 * removes wrappers whose definition is no longer listed, runs the base synchronization, and then
 * hides the node if every child is hidden. AddToReport emits the heading, the comment lines and
 * then the base content.
 */
using System;
using System.Linq;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.StructureGeometry;
using TELVINO.ConTeSt.Mesh;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Report
{
  [CanonicalTarget("0E9C9D79-748A-40E7-BEB4-25271FA713C4", Scope.Public)]
  public class RPNStrain : RPNAbs
  {
    protected RPNStrain(CanonicalTargetAttribute ct)
      : base(ct)
    {
    }

    public RPNStrain()
    {
    }

    public override void Synchronize(SGTime time, SGGeometry geo, CDCastingDescription descr, MHSizeManager size,
                                     RSResults res, bool isfree, String notes)
    {
      foreach (RSAbsDiagDef ad in res.ListDiags)
      {
        // Skips definitions already wrapped by reference, so calling Synchronize again with the
        // same results adds nothing.
        if ((ad.ResultValue == RSResultValueTypeEnum.Strain) &&
                !ListChildren.Any(x => ((x as RPNAbsDiag).AbsDef == ad)))
        {
          // Only animated colour maps, curve diagrams and one-dimensional time colour maps get
          // wrappers; other definition types are ignored.
          if (ad is RSAnimColorMapDef)
          {
            ListChildren.Add(new RPNAnimColorMapDiag(ad as RSAnimColorMapDef));
          }
          else if (ad is RSCurveDiagDef)
          {
            ListChildren.Add(new RPNCurveChartDiag(ad as RSCurveDiagDef));
          }
          else if (ad is RSOneDTimeColorMapDef)
          {
            ListChildren.Add(
              new RPNOneDTimeColorMapDiag(ad as RSOneDTimeColorMapDef));
          }
        }
      }
      // A wrapper is kept only while its exact definition object remains in res.ListDiags. Every
      // child is cast to RPNAbsDiag here.
      ListChildren.RemoveAll(
        x => !res.ListDiags.Any(y => y == (x as RPNAbsDiag).AbsDef));

      base.Synchronize(time, geo, descr, size, res, isfree, notes);
      // Set after the base call. An empty child list leaves Any false, so the node hides.
      this.IsHidden = !this.ListChildren.Any(x => !x.IsHidden);
    }

    public override string ToString()
    {
      return Xlator.X("Töjning");
    }

    public override void AddToReport(IReportGenerator repgen)
    {
      // An early return also skips base.AddToReport, so no child output appears.
      if (IsHidden || !IsUsed) return;

      repgen.AddChapter(this.ToString(), true);

      // Only non-empty comment text is split, one paragraph per line.
      if ((this.Comments != null) && (this.Comments.Length > 0))
      {
        foreach (string s in this.Comments.SplitLines())
          repgen.AddParagraph(s, 0, false);
      }

      base.AddToReport(repgen);
    }
  }
}

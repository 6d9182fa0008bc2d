/*
 * Builds RPReport trees for different simulation types and checks which chapters they have. It
 * fills them from results made by ResultsTests.Compute and checks which chapters are hidden and
 * which diagram sections they hold. Def attaches a diagram definition with one view to the
 * results. Sync passes the time, geometry, description, size and results to the report, which adds
 * or drops sections to match the definitions. Outline turns each generator call into one text
 * line, so the output of AddToReport can be compared as a list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.PlotBaseBO;
using TELVINO.ConTeSt.Report;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.StructureGeometry;
using Xunit;

namespace TELVINO.ConTeSt.Tests
{
  public class ReportTests
  {
    // Writes every call as one line, so a test can read the report's outline.
    class Outline : IReportGenerator
    {
      public List<string> Lines = new List<string>();
      /// <summary>
      /// One to three '#' marks tell the three heading levels apart in the expected lines.
      /// </summary>
      public void AddChapter(string text, bool usenumber = true) => Lines.Add("# " + text);
      public void AddSubChapter(string text, bool usenumber = true) => Lines.Add("## " + text);
      public void AddSubSubChapter(string text, bool usenumber = true) => Lines.Add("### " + text);
      public void AddParagraph(string text, int tn = 0, bool highlite = false) => Lines.Add(text);
      public void Paginate() { }
      public void AddDiagView(RSMeshDiag diag, PBDiagViewDef view) => Lines.Add("view");
      public void AddDiagView(RPNMeshView rpn) => Lines.Add("view");
      public void AddDiagView(RSAnimColorMapDiag diag, PBDiagViewDef view) => Lines.Add("view");
      /// <summary>
      /// Only the color-map and curve-chart views log their definition's name; the other views log
      /// just "view".
      /// </summary>
      public void AddDiagView(RPNAnimColorMapView rpn) => Lines.Add("map " + rpn.Def.Name);
      public void AddDiagView(RSOneDTimeColorMapDiag diag, PBDiagViewDef view) => Lines.Add("view");
      public void AddDiagView(RPNOneDTimeColorMapView rpn) => Lines.Add("view");
      public void AddDiagView(RSTriBoolColorMapDiag diag, PBDiagViewDef view) => Lines.Add("view");
      public void AddDiagView(RPNTriBoolMapView rpn) => Lines.Add("view");
      public void AddDiagView(RSCurveDiag diag, PBDiagViewDef view) => Lines.Add("view");
      public void AddDiagView(RPNCurveChartView rpn) => Lines.Add("curves " + rpn.Def.Name);
      public void AddDiagView(RPNStructureDescription rpn, SGGeometry geo, CDCastingDescription cd, bool isfree) => Lines.Add("structure");
    }

    /// <summary>
    /// The added view matters: a diagram whose views are all removed is hidden, as the stress test
    /// shows.
    /// </summary>
    static T Def<T>(ResultsTests.Computed c, T def) where T : RSAbsViewDiagDef
    {
      def.Views.Add(new PBDiagViewDef(new GRect(0, 0, 1, 1)) { GivenName = "v" });
      c.Res.AddDiagDef(def);
      return def;
    }

    static void Sync(RPReport r, ResultsTests.Computed c) => r.Synchronize(c.Res.Time, c.Geo, c.Descr, c.Size, c.Res, true, "notes");

    /// <summary>
    /// Chapter node types begin with "RPN"; Substring(3) drops it so that bare chapter names are
    /// compared.
    /// </summary>
    static string[] Chapters(RPReport r) => r.ListChildren.Select(x => x.GetType().Name.Substring(3)).ToArray();

    [Fact]
    public void ChaptersFollowTheSimulationType()
    {
      Assert.Equal(new[] { "ProblemDescription", "StructureDescription", "Measurements", "Mesh", "ResultEventsWarnings",
        "Temperature", "Strength", "Maturity", "WindVelocity" }, Chapters(new RPReport(false, CDSimTypeEnum.Temp)));
      // With measurements only, a thermal report has no structure, mesh or warnings.
      Assert.Equal(new[] { "ProblemDescription", "Measurements", "Temperature", "Strength", "Maturity", "WindVelocity" },
        Chapters(new RPReport(true, CDSimTypeEnum.Temp)));
      // For TempMoist, Measurements comes last and RelativeHumidity is among the chapters.
      Assert.Equal("Measurements", Chapters(new RPReport(false, CDSimTypeEnum.TempMoist)).Last());
      Assert.Contains("RelativeHumidity", Chapters(new RPReport(false, CDSimTypeEnum.TempMoist)));
      // For TempPLS the six stress chapters follow the first seven chapters.
      Assert.Equal(new[] { "Stress", "StressRatio", "Strain", "StrainRatio", "EffectiveEmodulus", "TensileStrengh" },
        Chapters(new RPReport(false, CDSimTypeEnum.TempPLS)).Skip(7).Take(6));
    }

    [Fact]
    public void HeatReportHoldsOneSectionPerDiagramOfItsQuantity()
    {
      var c = ResultsTests.Compute();
      var temp = Def(c, new RSCurveDiagDef("Blocks"));
      temp.ListDefs.Add(new RSBlockCurveDef(c.Slab));
      Def(c, new RSAnimColorMapDef("Map"));
      Def(c, new RSCurveDiagDef("Age", RSResultValueTypeEnum.Maturity));

      var report = new RPReport(false, CDSimTypeEnum.Temp);
      Sync(report, c);
      RPNAbs Chapter(string name) => report.ListChildren.Single(x => x.GetType().Name == "RPN" + name);
      // Temperature holds the Blocks and Map diagrams and Maturity holds Age; Strength has no
      // diagram and is hidden.
      Assert.Equal(2, Chapter("Temperature").ListChildren.Count);
      Assert.Single(Chapter("Maturity").ListChildren);
      Assert.True(Chapter("Strength").IsHidden);
      Assert.False(Chapter("Measurements").IsHidden);

      // Only the chapters with diagrams are printed here.
      report.ListChildren.ForEach(x => x.IsUsed = x is RPNTemperature || x is RPNMaturity || x is RPNStrength);
      // The comment text is split at its line break into two paragraphs, printed right after the
      // chapter heading.
      Chapter("Temperature").Comments = "first\r\nsecond";
      var outline = new Outline();
      report.AddToReport(outline);
      // Strength is used but prints nothing because it is hidden. Each printed diagram gives a
      // subchapter, its view gives a subsubchapter, and then the view itself follows.
      Assert.Equal(new[] { "# Temperatur", "first", "second", "## Blocks", "### v", "curves Blocks", "## Map", "### v", "map Map",
        "# Mognadsålder", "## Age", "### v", "curves Age" }, outline.Lines);

      // A diagram deleted from the results leaves the report on the next synchronization.
      c.Res.DelDiagDef(temp);
      Sync(report, c);
      // After the deletion only the Map section is left in Temperature.
      Assert.Single(Chapter("Temperature").ListChildren);
    }

    [Fact]
    public void StressReportTakesStressDiagramsAndHidesEmptyChapters()
    {
      var c = ResultsTests.Compute(CDSimTypeEnum.TempPLS);
      var stress = Def(c, new RSCurveDiagDef("Stress", RSResultValueTypeEnum.Stress));
      var strain = Def(c, new RSOneDTimeColorMapDef("Strain", RSResultValueTypeEnum.Strain));
      // The strain definition takes Stress as its source because of its value type, so it belongs
      // in the stress report.
      Assert.Equal(RSSourceCompTypeEnum.Stress, strain.SourceComp);

      var report = new RPReport(false, CDSimTypeEnum.TempPLS);
      Sync(report, c);
      RPNAbs Chapter(string name) => report.ListChildren.Single(x => x.GetType().Name == "RPN" + name);
      // The report node holds the very definition objects added to the results.
      Assert.Same(stress, ((RPNAbsDiag)Chapter("Stress").ListChildren.Single()).AbsDef);
      Assert.Same(strain, ((RPNAbsDiag)Chapter("Strain").ListChildren.Single()).AbsDef);
      Assert.False(Chapter("Stress").IsHidden);
      // StressRatio has no diagram, so it is hidden.
      Assert.True(Chapter("StressRatio").IsHidden);

      // A diagram whose views are all removed is hidden, and so is its chapter.
      stress.Views.Clear();
      Sync(report, c);
      Assert.True(Chapter("Stress").IsHidden);
    }
  }
}

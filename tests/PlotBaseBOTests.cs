/*
 * Writes a diagram with a three-point and a two-point curve to a temporary text file with
 * ExportToTextFile. It then reads the lines back and checks the axis header, the curve-name row
 * and the tab-separated value columns. The file is deleted even when an assert fails.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.PlotBaseBO;
using Xunit;

namespace TELVINO.ConTeSt.Tests
{
  public class PlotBaseBOTests
  {
    /// <summary>
    /// The invariant culture lets "1.5" parse the same on any machine locale.
    /// </summary>
    static double Num(string s) => double.Parse(s, CultureInfo.InvariantCulture);

    [Fact]
    public void CurveDiagramExportedAsTextReadsBackColumnPerAxisAndCurve()
    {
      var diag = new PBCurveDiag { Name = "d", XDef = VariableHandler.TimeRelRound15min, YDef = VariableHandler.T };
      diag.ListCurves.Add(new PBCurve("long", new LinearFuncOfDouble(new[] { 0.0, 1.5, 3.0 }, new[] { 20.0, 25.25, 30.5 })));
      diag.ListCurves.Add(new PBCurve("short", new LinearFuncOfDouble(new[] { 0.0, 2.0 }, new[] { -1.0, 4.125 })));
      string file = Path.GetTempFileName();
      try
      {
        diag.ExportToTextFile(file);
        string[] lines = File.ReadAllLines(file);

        // Axis header, curve names, then as many rows as the longest curve.
        Assert.Equal(5, lines.Length);
        Assert.Contains(VariableHandler.TimeRelRound15min.NameAndUnit, lines[0]);
        Assert.Contains(VariableHandler.T.NameAndUnit, lines[0]);
        // Each curve fills an x and a y column, so the names row holds four columns plus a
        // trailing empty field.
        Assert.Equal(new[] { "long", "", "short", "", "" }, lines[1].Split('\t'));

        string[][] rows = lines.Skip(2).Select(l => l.Split('\t')).ToArray();
        Assert.Equal(new[] { 0.0, 20.0, 0.0, -1.0 }, rows[0].Take(4).Select(Num));
        Assert.Equal(new[] { 1.5, 25.25, 2.0, 4.125 }, rows[1].Take(4).Select(Num));
        // The shorter curve leaves its cells empty so the columns stay aligned.
        Assert.Equal(new[] { 3.0, 30.5 }, rows[2].Take(2).Select(Num));
        // Row three has only the long curve's third point, so the short curve's two cells and the
        // trailing field are empty.
        Assert.Equal(new[] { "", "", "" }, rows[2].Skip(2).Take(3));
      }
      finally { File.Delete(file); }
    }
  }
}

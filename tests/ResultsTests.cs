/*
 * Builds a small computed case by hand and checks how RSResults answers value queries and diagram
 * definitions on it. Compute lays out a slab on ground, meshes it and fills temperature and
 * maturity at 0, 10 and 20 h from known formulas. It then marks the heat results valid, so
 * expected values can be written as T(y, t) or 2t. The tests read block min/max/average, point and
 * depth values and channel curves. They also check that definitions without supported values are
 * dropped, and that a diagram definition survives a serialization round trip.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.Mesh;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.StructureGeometry;
using Xunit;

namespace TELVINO.ConTeSt.Tests
{
  public class ResultsTests
  {
    /// <summary>
    /// Holds what Compute builds, so the tests can query the results with the same slab, ground and
    /// channel objects.
    /// </summary>
    internal class Computed
    {
      public SGGeometry Geo;
      public CDCastingDescription Descr;
      public MHSizeManager Size;
      public RSResults Res;
      public SGBlock Slab, Ground;
      public SGMeasurementChannel Channel;
    }

    // T(x, y, t) = 20 + 10 y + t: linear in space, so block averages and values at points are exact.
    internal static double T(double y, double t) => 20 + 10 * y + t;

    /// <summary>
    /// For each time, NewCache starts a step, every element's three corners get v at that corner
    /// and time, and AddCacheToRes stores the step as time t.
    /// </summary>
    static void Fill(RSField2Dt f, RSMesh mesh, Func<GPoint, double, double> v, params float[] times)
    {
      foreach (float t in times)
      {
        f.NewCache();
        // Young-concrete fields hold only the young-concrete elements, which come first.
        foreach (RSElement e in mesh.ListElements.Where(e => e.ResultIndex < f.MaxElements))
          for (int i = 0; i < 3; i++) f.Cache[e.ResultIndex, i] = (float)v(e.P(i), t);
        f.AddCacheToRes(t);
      }
    }

    // A young-concrete slab (1 x 0.3) on ground (1 x 0.4), meshed, with a temperature field at 0, 10
    // and 20 h and one used channel in the slab, as a heat computation leaves the results.
    internal static Computed Compute(CDSimTypeEnum simtype = CDSimTypeEnum.Temp)
    {
      var c = new Computed { Geo = new SGGeometry("res") };
      // The slab spans y 0 to 0.3 and the ground y -0.4 to 0; the two blocks meet at y = 0.
      c.Slab = c.Geo.AddBlock(new List<GPoint> { new GPoint(0, 0), new GPoint(1, 0), new GPoint(1, 0.3), new GPoint(0, 0.3) });
      c.Ground = c.Geo.AddBlock(new List<GPoint> { new GPoint(0, -0.4), new GPoint(1, -0.4), new GPoint(1, 0), new GPoint(0, 0) });
      // The channel at (0.25, 0.1) lies in the slab, so its simulated temperature is T(0.1, t).
      c.Channel = c.Geo.AddChannel(new GPoint(0.25, 0.1));
      c.Channel.IsUsed = true;
      var time = new SGTime();
      c.Descr = new CDCastingDescription(c.Geo, time, simtype);
      c.Size = new MHSizeManager(c.Geo);
      // Each block is registered with both the description and the size manager before Analyze and
      // meshing.
      c.Geo.Blocks.ForEach(b => { c.Descr.AddBlock(b); c.Size.AddBlock(b); });
      // Only the slab is young concrete, so only its elements are held in young-concrete fields.
      c.Descr.BlockMapping[c.Slab].IsYoungConcrete = true;
      c.Descr.AddChannel(c.Channel);
      c.Size.Analyze(c.Descr);
      var mesh = new MHMesh(c.Geo, c.Descr, c.Size);
      mesh.CreateMesh();

      c.Res = new RSResults(time, c.Geo, c.Descr, mesh);
      c.Res.SetNewMesh();
      c.Res.AddChannel(c.Descr.ChannelMapping[c.Channel]);
      c.Res.InitHeatRes();
      Fill(c.Res.Temperature, c.Res.Mesh, (p, t) => T(p.Y, t), 0, 10, 20);
      // Maturity is 2t everywhere, giving 0, 20 and 40 at the three steps.
      Fill(c.Res.Maturity, c.Res.Mesh, (p, t) => 2 * t, 0, 10, 20);
      // The channel's stored curve goes from (0, 0) to (20, 30).
      c.Res.ChannelMapping[c.Channel].SetResults(new LinearFuncOfDouble(new[] { 0.0, 20 }, new[] { 0.0, 30 }), null);
      c.Res.SetHeatSimValid();
      c.Res.SetHeatMeasurementValid();
      return c;
    }

    /// <summary>
    /// Field values are stored as float, so the comparisons round them to four decimals.
    /// </summary>
    static double[] Ys(RSCurve c) => c.Curve.Data.Select(p => Math.Round(p.Y, 4)).ToArray();

    [Fact]
    public void BlockMinMaxAverageAndDepthOfAComputedField()
    {
      var c = Compute();
      RSField2Dt f = c.Res.Temperature;
      // Halfway between the steps at 0 and 10 h.
      Assert.Equal(T(0, 5), f.GetValue(c.Slab, 5, RSMinMaxAveEnum.Min), 4);
      // At t = 5: min T(0, 5) = 25, max T(0.3, 5) = 28, average T(0.15, 5) = 26.5.
      Assert.Equal(T(0.3, 5), f.GetValue(c.Slab, 5, RSMinMaxAveEnum.Max), 4);
      Assert.Equal(T(0.15, 5), f.GetValue(c.Slab, 5, RSMinMaxAveEnum.Ave), 4);
      // The point value at 15 h is 20 + 1 + 15 = 36, between the steps at 10 and 20.
      Assert.Equal(T(0.1, 15), f.GetValue(new GPoint(0.25, 0.1), 15), 4);
      // 25 h lies after the last step at 20 h, so the result is NaN rather than an extrapolated
      // value.
      Assert.True(double.IsNaN(f.GetValue(c.Slab, 25, RSMinMaxAveEnum.Ave)));

      // A diagram named only by its title shows temperatures from the heat run.
      var def = new RSCurveDiagDef("blocks");
      def.ListDefs.Add(new RSBlockCurveDef(c.Slab, RSMinMaxAveEnum.Min));
      def.ListDefs.Add(new RSBlockCurveDef(c.Slab));
      // Without flags 50 is read as a share of the depth (the mid height); with the last flag set,
      // 100 is millimetres: 0.3 - 0.1 = 0.2.
      def.ListDefs.Add(new RSDepthCurveDef(c.Slab, 50));
      def.ListDefs.Add(new RSDepthCurveDef(c.Slab, 100, false, true));
      c.Res.AddDiagDef(def);

      Assert.Equal(RSSourceCompTypeEnum.Heat, def.SourceComp);
      Assert.True(def.Diag.IsValid);
      var curves = def.Diag.ListCurves;
      Assert.Equal(4, curves.Count);
      // Every curve has points at exactly the three stored times.
      Assert.All(curves, x => Assert.Equal(new[] { 0.0, 10, 20 }, x.Curve.Data.Select(p => p.X)));
      Assert.Equal(new[] { T(0, 0), T(0, 10), T(0, 20) }, Ys(curves[0]));
      // Average and 50 % depth are both the mid height; 100 mm below the top is y = 0.2.
      Assert.Equal(new[] { T(0.15, 0), T(0.15, 10), T(0.15, 20) }, Ys(curves[1]));
      Assert.Equal(Ys(curves[1]), Ys(curves[2]));
      Assert.Equal(new[] { T(0.2, 0), T(0.2, 10), T(0.2, 20) }, Ys(curves[3]));
    }

    [Fact]
    public void ChannelCurvesOverTimeFollowSimulationOrStoredResults()
    {
      var c = Compute();
      var temp = new RSCurveDiagDef("channel");
      temp.ListDefs.Add(new RSChannelCurveDef(c.Channel, smoothed: true));
      c.Res.AddDiagDef(temp);
      // The smoothed channel curve follows the field at y = 0.1: 21, 31, 41.
      Assert.Equal(new[] { T(0.1, 0), T(0.1, 10), T(0.1, 20) }, Ys(temp.Diag.ListCurves.Single()));

      // Maturity of a channel in young concrete comes from the stored curve unless simulated.
      var mat = new RSCurveDiagDef("maturity", RSResultValueTypeEnum.Maturity);
      mat.ListDefs.Add(new RSChannelCurveDef(c.Channel));
      mat.ListDefs.Add(new RSChannelCurveDef(c.Channel, true));
      c.Res.AddDiagDef(mat);
      // The first curve is the stored line, with points at 0 and 30; the one built with true reads
      // the simulated 2t: 0, 20, 40.
      Assert.Equal(new[] { 0.0, 30 }, Ys(mat.Diag.ListCurves[0]));
      Assert.Equal(new[] { 0.0, 20, 40 }, Ys(mat.Diag.ListCurves[1]));

      // Invalid heat results empty the diagram instead of showing stale curves.
      c.Res.InvalidateHeatSim(true);
      Assert.False(temp.Diag.IsValid);
      Assert.Empty(temp.Diag.ListCurves);
    }

    [Fact]
    public void DefinitionsWithoutSupportedValuesAreDropped()
    {
      var c = Compute();
      // Stress values come from the stress run when no source is named; they exist in young concrete
      // and stress blocks, never in a channel.
      var s = new RSCurveDiagDef("stress", RSResultValueTypeEnum.Stress);
      // The value type alone makes Stress the source.
      Assert.Equal(RSSourceCompTypeEnum.Stress, s.SourceComp);
      s.ListDefs.Add(new RSChannelCurveDef(c.Channel));
      s.ListDefs.Add(new RSBlockCurveDef(c.Slab, RSMinMaxAveEnum.Max));
      s.ListDefs.Add(new RSBlockCurveDef(c.Ground, RSMinMaxAveEnum.Max));
      c.Res.AddDiagDef(s);
      // AddDiagDef filters ListDefs in place: the channel and the ground's block curve are
      // removed, and the slab's block curve is kept.
      Assert.Same(c.Slab, ((RSBlockCurveDef)s.ListDefs.Single()).Block);

      // Moisture values need a moist block; removing the channel drops its curves.
      var rh = new RSCurveDiagDef("rh", RSResultValueTypeEnum.RelativeHumidity);
      rh.ListDefs.Add(new RSBlockCurveDef(c.Slab));
      var t = new RSCurveDiagDef("t");
      t.ListDefs.Add(new RSChannelCurveDef(c.Channel));
      c.Res.AddDiagDef(rh);
      c.Res.AddDiagDef(t);
      // The slab is not a moist block here, so rh loses its only definition, while the temperature
      // channel curve stays.
      Assert.Empty(rh.ListDefs);
      Assert.Single(t.ListDefs);
      c.Geo.DelChannel(c.Channel);
      // Deleting the channel from the results removes the curve definitions that refer to it.
      c.Res.DelChannel(c.Channel);
      Assert.Empty(t.ListDefs);
    }

    [Fact]
    public void ResultTypesRegisterOnceAndADiagramDefinitionRoundTrips()
    {
      // A new context, separate from the materials context the other tests use, gets every part's
      // types registered into it.
      var sc = new SerialContext(new BasicXmlSerializer(), 5);
      FloatGeometry2D.SerialContextInit.Init(sc);
      Misc.SerialContextInit.Init(sc);
      Materials.SerialContextInit.Init(sc);
      MtrlManager.SerialContextInit.Init(sc);
      StructureGeometry.SerialContextInit.Init(sc);
      CastingDescription.SerialContextInit.Init(sc);
      PlotBaseBO.SerialContextInit.Init(sc);
      Results.SerialContextInit.Init(sc);
      Report.SerialContextInit.Init(sc);

      var geo = new SGGeometry("g");
      SGBlock b = geo.AddBlock(new List<GPoint> { new GPoint(0, 0), new GPoint(1, 0), new GPoint(1, 1), new GPoint(0, 1) });
      var def = new RSCurveDiagDef("depths", RSResultValueTypeEnum.RelativeHumidity);
      def.ListDefs.Add(new RSDepthCurveDef(b, 40, false, true));
      var ms = new MemoryStream();
      var w = sc.CreateWriter(ms);
      w.WriteObject(def);
      w.Close();
      // The reader works on a copy of the written bytes.
      var back = (RSCurveDiagDef)sc.CreateReader(new MemoryStream(ms.ToArray())).ReadObject();

      // Name, value type and source all come back unchanged; the source is still Heat for the
      // relative-humidity diagram.
      Assert.Equal(("depths", RSResultValueTypeEnum.RelativeHumidity, RSSourceCompTypeEnum.Heat), (back.Name, back.ResultValue, back.SourceComp));
      var d = (RSDepthCurveDef)back.ListDefs.Single();
      Assert.Equal((40.0, false, true), (d.Depth, d.Equ, d.DepthInMM));
      // The block read back is compared to b by name.
      Assert.Equal(b.Name.Name, d.Block.Name.Name);
    }
  }
}

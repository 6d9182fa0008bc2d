/*
 * Tests the heat computation on one rectangular block built by the nested Case helper, which ties
 * geometry, casting description, size manager, mesh and results together. A test gives bounds
 * their handlings and then calls Run, which recalculates filling, checks visibility, sizes, meshes
 * and resizes the results before the heat run. The outcomes are compared with closed-form values:
 * hydration heat under adiabatic bounds, one-sided cooling of a plane wall, and a wind film in
 * series. The last tests check requirement events and when formwork comes off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.GeneralComputation;
using TELVINO.ConTeSt.HeatComputation;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.Mesh;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.StructureGeometry;
using Xunit;

namespace TELVINO.ConTeSt.Tests
{
  public class HeatComputationTests
  {
    /// <summary>
    /// One rectangular block (width 1, given height) described, meshed and ready for a heat run, the
    /// way a template builds a problem: every bound adiabatic until a test gives it a handling.
    /// </summary>
    internal class Case
    {
      public SGGeometry Geo = new SGGeometry("heat");
      public SGTime Time = new SGTime();
      /// <summary>
      /// These four are set in the constructor from Geo and Time, which the field initializers have
      /// already created.
      /// </summary>
      public CDCastingDescription Descr;
      public MHSizeManager Sizes;
      public MHMesh Mesh;
      public RSResults Results;
      public SGBlock Block;
      /// <summary>
      /// Looked up on every access, so it works only after Descr.AddBlock(Block) in the
      /// constructor.
      /// </summary>
      public CDBlock CBlock => Descr.BlockMapping[Block];

      public Case(double height, bool yc, CDSimTypeEnum sim = CDSimTypeEnum.Temp)
      {
        Descr = new CDCastingDescription(Geo, Time, sim);
        Sizes = new MHSizeManager(Geo);
        Mesh = new MHMesh(Geo, Descr, Sizes);
        Results = new RSResults(Time, Geo, Descr, Mesh);
        // The corners are listed counter-clockwise, so Bound finds the bottom at (0.5, 0) and the
        // top at (0.5, height).
        Block = Geo.AddBlock(new List<GPoint> { new GPoint(0, 0), new GPoint(1, 0), new GPoint(1, height), new GPoint(0, height) });
        // Each of the three keeps its own mapping for the block, which later lookups such as
        // CBlock and Results.Temperature depend on.
        Descr.AddBlock(Block); Sizes.AddBlock(Block); Results.AddBlock(Block);
        CDAbsBlockHandling h = yc ? new CDBlHYoungConcrete("yc", sim) : new CDBlHOldConcrete("oc", sim);
        Descr.ListBlockHandling.Add(h);
        CBlock.IsYoungConcrete = yc;
        CBlock.Handling = h;
        // The block handling is both listed in the description and attached to the block through
        // its reference manager.
        h.RefManager.Attach(CBlock);
      }

      /// <summary>The bound whose middle has the given y (0 = bottom, height = top).</summary>
      public CDBlockBound Bound(double x, double y) { return CBlock.BoundMapping[Block.FindBound(new GPoint(x, y))]; }

      public void SetHandling(CDBlockBound b, CDAbsBoundHandling h)
      {
        // A handling shared by several bounds is listed only once.
        if (!Descr.ListBoundHandling.Contains(h)) Descr.ListBoundHandling.Add(h);
        b.BoundType = CDBlockBound.BoundTypeType.NORMAL;
        b.Handling = h;
        h.RefManager.Attach(b);
      }

      /// <summary>
      /// Makes a new handling object on every call, so two bounds given Air never share one.
      /// </summary>
      public static CDBdHConstantNonAir Air(double temp, double htc)
      {
        var h = new CDBdHConstantNonAir("air");
        h.Temp = temp;
        h.HTC.HTC = htc;
        return h;
      }

      /// <summary>
      /// The steps run in a fixed order: filling and visibility come first, then sizes and mesh,
      /// and the results are resized for the new mesh before the heat computation runs.
      /// </summary>
      public void Run(double days)
      {
        Time.TimeLength = days;
        Descr.RecalcFilling();
        Descr.CheckBoundVisibility(false);
        Sizes.Analyze(Descr);
        Mesh.CreateMesh();
        Assert.True(Mesh.IsValid);
        Results.SetNewMesh();
        new HCHeatComp(Geo, Descr, Mesh, days, Results).RunComp();
      }

      /// <summary>
      /// Tests subtract hours from this, as in End - 12 or End - 24.
      /// </summary>
      public double End => Results.Temperature.Time.ListTimePoints.Last();
      public double T(double t, RSMinMaxAveEnum m) { return Results.Temperature.GetValue(Block, t, m); }
    }

    [Fact]
    public void YoungConcreteHeatsUpByHydrationAndCoolsTowardsTheAir()
    {
      var c = new Case(0.5, true);
      c.SetHandling(c.Bound(0.5, 0.5), Case.Air(10, 5));
      c.Run(4);

      Assert.True(c.Results.IsHeatValid);
      var hours = c.Results.Temperature.Time.ListTimePoints;
      double peak = hours.Max(t => c.T(t, RSMinMaxAveEnum.Max));
      // Exact equality works because the peak was taken from these same values.
      double tPeak = hours.First(t => c.T(t, RSMinMaxAveEnum.Max) == peak);
      Assert.True(peak > 15 + 10, $"peak {peak}");
      // The peak is neither at the start nor in the final day, so the block was still cooling at
      // the end.
      Assert.InRange(tPeak, 12, c.End - 24);
      // after the peak the block loses heat to the 10 degree air but stays above it
      double end = c.T(c.End, RSMinMaxAveEnum.Max);
      Assert.True(end < peak - 5 && end > 10, $"end {end}");
      // Still falling over the last 12 hours.
      Assert.True(c.T(c.End, RSMinMaxAveEnum.Max) < c.T(c.End - 12, RSMinMaxAveEnum.Max));
    }

    [Fact]
    public void AdiabaticBlockWarmsByExactlyTheReleasedHeat()
    {
      // No bound gets a handling, so all four stay adiabatic.
      var c = new Case(0.3, true);
      c.Run(2);

      var m = (MYoungConcrete2013)((CDBlHYoungConcrete)c.CBlock.Handling).MaterialDescr.EditObj;
      // The average maturity at the end serves as the equivalent age te.
      double te = c.Results.Maturity.GetValue(c.Block, c.End, RSMinMaxAveEnum.Ave);
      // cumulative heat per volume after equivalent age te, Q = C·Wc·exp(-λ1·ln(1+te/t1)^-κ1)
      double q = m.CemCont * m.Wc * Math.Exp(-m.Lambda1 * Math.Pow(Math.Log(1 + te / m.t1), -m.Kappa1));
      // Heat per volume divided by volumetric heat capacity gives the temperature rise.
      double rise = q / (m.Density * m.HeatCapacitivity);

      Assert.True(rise > 10, $"rise {rise}");
      // The tolerance is 3 % of the rise, e.g. ±0.6 for a rise of 20; the 15 is the starting
      // temperature this comparison takes.
      Assert.Equal(15 + rise, c.T(c.End, RSMinMaxAveEnum.Ave), rise * 0.03);
      // nothing flows through adiabatic bounds, so the block stays uniform
      Assert.Equal(c.T(c.End, RSMinMaxAveEnum.Max), c.T(c.End, RSMinMaxAveEnum.Min), 2);
    }

    [Fact]
    public void AirBoundCoolsAtTheRateOfItsHeatTransferCoefficient()
    {
      const double L = 0.1, h = 0.5, T0 = 20, Ta = 0;
      var c = new Case(L, false);
      c.CBlock.StartTemp.T1 = T0;
      // Only the top at y = L cools and the bottom is adiabatic, which matches half of a wall of
      // thickness 2L cooled on both faces, with Bi = hL/k.
      c.SetHandling(c.Bound(0.5, L), Case.Air(Ta, h));
      c.Run(5);

      var m = (MNonHydratingMaterial2013)((CDBlHOldConcrete)c.CBlock.Handling).MaterialDescr.EditObj;
      // plane wall cooled on one face: first mode of λ·tan λ = Bi
      double bi = h * L / m.HeatConductivity, l = 0.5;
      // Newton steps from 0.5 on f(λ) = λ·tanλ − Bi, whose derivative is tanλ + λ/cos²λ.
      for (int i = 0; i < 50; i++) l -= (l * Math.Tan(l) - bi) / (Math.Tan(l) + l / Math.Pow(Math.Cos(l), 2));
      double c1 = 4 * Math.Sin(l) / (2 * l + Math.Sin(2 * l));
      double t = c.End;
      // The Fourier number is diffusivity k/(ρc) times the time in seconds (hours × 3600), divided
      // by L².
      double fo = m.HeatConductivity / (m.Density * m.HeatCapacitivity) * t * 3600 / (L * L);
      // The factor sinλ/λ turns the first mode's centre value into the mean over the thickness,
      // matching the block average compared below.
      double expected = Ta + (T0 - Ta) * c1 * Math.Sin(l) / l * Math.Exp(-l * l * fo);

      // Ensures the expected drop is between 5 and 15 degrees, so the 3 % comparison below tests
      // real cooling.
      Assert.InRange(T0 - expected, 5, 15);
      Assert.Equal(expected, c.T(t, RSMinMaxAveEnum.Ave), (T0 - expected) * 0.03);
    }

    [Fact]
    public void WeatherBoundAddsWindResistanceInSeries()
    {
      var w = new CDWeather("w", false);
      w.AirTemp = 7;
      var b = new CDBdHGeneralRefWeather("wb") { Weather = w };
      b.HTC.HTC = 10;
      double v = w.WindStrength.EditObj.Velocity;

      var bc = new HCBoundCond(b);
      bc.SetTimeStart((TimeHourDouble)0.0);
      bc.SetTimeStep((TimeHourDouble)0.0, (TimeHourDouble)1.0);
      // For example, v = 2 gives 5.6 + 7.9 = 13.5, and in series with 10 that is 1/(0.1 + 0.074) ≈
      // 5.74.
      double wind = v < 5 ? 5.6 + 3.95 * v : 7.6 * Math.Pow(v, 0.78);
      Assert.Equal(1 / (1 / 10.0 + 1 / wind), bc.HTC, 9);
      Assert.Equal(7, bc.T, 9);

      // a weather protection shelters the surface to 1 m/s and shifts the air temperature
      b.IsWeatherProtected = true;
      b.WPTempDiff = 4;
      bc = new HCBoundCond(b);
      bc.SetTimeStart((TimeHourDouble)0.0);
      bc.SetTimeStep((TimeHourDouble)0.0, (TimeHourDouble)1.0);
      // At 1 m/s the wind coefficient is 5.6 + 3.95 = 9.55, and the air temperature becomes 7 + 4
      // = 11.
      Assert.Equal(1 / (1 / 10.0 + 1 / 9.55), bc.HTC, 9);
      Assert.Equal(11, bc.T, 9);
    }

    [Fact]
    public void RequirementControlsReportWhenMetAndFlagWhenNever()
    {
      var c = new Case(0.3, true);
      c.SetHandling(c.Bound(0.5, 0.3), Case.Air(10, 10));
      var reached = new CDReqMaturity { Maturity = 36 };
      // Average maturity 1e5 is never reached in a 3-day run.
      var never = new CDReqMaturity { Maturity = 1e5, IsAverage = true };
      c.CBlock.Reqs.ReqList.Add(reached);
      c.CBlock.Reqs.ReqList.Add(never);
      // curing class 1 on the top: every sampling point 12 h at or above 5 degrees
      var top = c.Bound(0.5, 0.3);
      top.ReqBdClass.IsUsed = true;
      top.ReqBdClass.Class = new MBoundClass(MBoundClass.BdClassType.BcClass1);
      c.Run(3);

      // Single fails unless exactly one event text ends with the requirement's string.
      RSDoubleBasedString Event(string s) => c.Results.ListEvents.Single(e => e.Text.EndsWith(s));
      var met = Event(reached.ToString());
      Assert.Equal(RSDoubleBasedString.TypeEnum.TimeBased, met.StringType);
      Assert.False(met.IsRed);
      Assert.True(c.Results.Maturity.GetValue(c.Block, met.Coord, RSMinMaxAveEnum.Min) >= 36);
      // One time unit earlier the minimum maturity was still below 36, so the event sits at the
      // first time point that meets it.
      Assert.True(c.Results.Maturity.GetValue(c.Block, met.Coord - 1, RSMinMaxAveEnum.Min) < 36);

      var unmet = Event(never.ToString());
      Assert.Equal(RSDoubleBasedString.TypeEnum.NotOccurred, unmet.StringType);
      Assert.True(unmet.IsRed);

      var cured = Event(top.ReqBdClass.ToString());
      // Class 1 needs 12 hours at or above 5 degrees, so the event falls between 12 and 13.5.
      Assert.InRange(cured.Coord, 12, 13.5);
    }

    [Fact]
    public void FormworkComesOffWhenTheLastOfItsRequirementsIsMet()
    {
      var c = new Case(0.3, true);
      // The formwork comes off by its requirements: the bound class and a strength of 5.
      var fw = new CDBdHBottomYC("bottom") { Weather = new CDWeather("w", false), FWType = CDBdHBottomYC.FWTypeEnum.SolvingCriterium };
      fw.FwrReqBoundClass = true;
      fw.FwrReqStrength.IsUsed = true;
      fw.FwrReqStrength.Strength = 5;
      var bottom = c.Bound(0.5, 0);
      bottom.ReqBdClass.Class = new MBoundClass(MBoundClass.BdClassType.BcClass1);
      c.SetHandling(bottom, fw);
      c.Run(3);

      double At(string s) => c.Results.ListEvents.Single(e => e.Text.EndsWith(s)).Coord;
      double cls = At(bottom.ReqBdClass.ToString()), strength = At(fw.FwrReqStrength.ToString());
      // Both requirements occur, at different times, so taking the later one below is a real
      // check.
      Assert.True(cls > 0 && strength > 0 && cls != strength, $"{cls} {strength}");
      // The removal event names the bound but is not its class event.
      var removal = c.Results.ListEvents.Single(e => e.Text.StartsWith(bottom + ": ") && !e.Text.EndsWith(bottom.ReqBdClass.ToString()));
      Assert.Equal(Math.Max(cls, strength), removal.Coord);
    }
  }
}

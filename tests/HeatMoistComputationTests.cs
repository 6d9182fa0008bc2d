/*
 * Tests the heat-moisture boundary conditions and vapour relations, then runs a moisture template
 * end to end against the shipped material database. A boundary object is driven the way a
 * computation drives it: SetTimeStart, then SetTimeStep for an interval, after which T, RH, HTC
 * and MTC hold that interval's values. Times are given in seconds and events in hours. The
 * database test reinitializes the global MtrlCenter and restores its defaults in finally. It
 * belongs to the MtrlCenter collection, so it does not run in parallel with other tests in that
 * collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.HeatMoistComputation;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.Problem;
using TELVINO.ConTeSt.MtrlManager;
using Xunit;

namespace TELVINO.ConTeSt.Tests
{
  public class HeatMoistComputationTests
  {
    /// <summary>
    /// Seconds in an hour and in a day.
    /// </summary>
    const double H = 3600, D = 24 * 3600;

    [Fact]
    public void SurfaceIsVapourTightUntilDryingThenOpensToTheDryingClimate()
    {
      var w = new CDWeather("w", true) { AirTemp = 10 };
      w.Moist.UseInitialDescription = true;
      w.Moist.UseClimateTown = false;
      w.Moist.RH = 80;
      var b = new CDBdHGeneralRefWeather("top", true) { Weather = w };
      b.HTC.HTC = 10;
      b.Moist.UseTightHouse = false;
      b.Moist.UseIndoor = false;
      b.Moist.UseDrying = true;
      b.Moist.DryingStartTime = new RRTimeGO(0, 0, 2, 0);
      b.Moist.UseDryingRH = true;
      b.Moist.DryingRH = 40;
      b.Moist.UseDryingTemp = true;
      b.Moist.DryingTemp = 20;
      double v = w.WindStrength.EditObj.Velocity;
      var start = new DateTime(2026, 3, 1);
      // The condition covers 30 days from the given start date.
      var bc = new HMCBoundCond(b, start, start.AddDays(30));

      // Each interval needs SetTimeStart before SetTimeStep.
      void Step(double t0, double t1) { bc.SetTimeStart(t0); bc.SetTimeStep(t0, t1); }

      Step(0, H);
      Assert.Equal(10, bc.T, 6);
      // The weather's 80 % comes back as the fraction 0.8.
      Assert.Equal(0.8, bc.RH, 6);
      // a covered surface (HTC below full contact) passes no vapour; heat goes through the wind film
      Assert.Equal(0, bc.MTC);
      Assert.Equal(1 / (1 / 10.0 + 1 / HMCBoundCond.HTCOfWind(v)), bc.HTC, 9);

      // the drying climate takes over at its start (events in hours) and is fully in after a week
      Assert.Equal(48, bc.ResultEvents.Single().Coord, 9);
      // 3.5 days into the drying, RH lies strictly between the weather's 0.8 and the drying 0.4.
      Step(2 * D + 3.5 * D, 2 * D + 3.5 * D + H);
      Assert.InRange(bc.RH, 0.41, 0.79);
      // 10 days is 8 days past the drying start, beyond the week.
      Step(10 * D, 10 * D + H);
      Assert.Equal(0.4, bc.RH, 6);
      Assert.Equal(20, bc.T, 6);
      // from then on the surface is free: full contact behind a still-air (1 m/s) film
      Assert.Equal(1 / (1 / 1000.0 + 1 / HMCBoundCond.HTCOfWind(1)), bc.HTC, 9);
      // Full contact adds a resistance of 1, in series with the wind's mass transfer at the
      // surface temperature.
      Assert.Equal(1 / (1 / 1.0 + 1 / HMCBoundCond.MTCOfWind(1, bc.T)), bc.MTC, 15);
    }

    [Fact]
    public void MoistureBoundTakesPercentAsFractionHoursAsSecondsAndZAsResistance()
    {
      var b = new CDBdHMEGeneral("me") { RHIsVarying = true, ZIsVarying = true };
      b.RHVariation.AddChange(new RRTimeGO(0, 0, 0, 10), 40);
      // RH goes to 40 % at 10 h and Z to 1e6 at 5 h.
      b.ZVariation.AddChange(new RRTimeGO(0, 0, 0, 5), 1e6);
      var bc = new HMCBoundCondME(b);

      bc.SetTimeStart(0);
      bc.SetTimeStep(0, 10 * H);
      // RH 80 % falls linearly to 40 % at 10 h: the step average is 60 %
      Assert.Equal(0.6, bc.RH, 9);
      // MTC is the reciprocal of Z: 1/(2·10⁶) before the 5 h change, 1/10⁶ after it.
      Assert.Equal(1 / 2e6, bc.MTC, 15);
      // The result curve is indexed in hours and keeps RH in percent.
      Assert.Equal(40, bc.ResRHCurve[10], 9);
      double next = 0; bool atstart = false;
      Assert.True(bc.NextEvent(0, ref next, ref atstart));
      // The Z change at 5 h, given in seconds: 18000.
      Assert.Equal(5 * H, next);
      bc.SetTimeStart(5 * H);
      Assert.Equal(1 / 1e6, bc.MTC, 15);

      b.IsSealed = true;
      bc = new HMCBoundCondME(b);
      bc.SetTimeStart(5 * H);
      // Sealing overrides Z, so no vapour passes.
      Assert.Equal(0, bc.MTC);
    }

    [Fact]
    public void GroundBoundFollowsItsTypeAndUsesNoBlockTemperatureInPreview()
    {
      var g = new CDBdHMEIsoGround("ground", null) { Z = 4e5 };
      var bc = HMCFactoryBoundME.CreatePreviewBC(g);
      bc.SetTimeStart(0);
      bc.SetTimeStep(0, H);
      // Z = 4e5 gives MTC = 2.5e-6.
      Assert.Equal(1 / 4e5, bc.MTC, 15);
      Assert.Equal(0.8, bc.RH, 9);
      // The preview condition carries no block temperature.
      Assert.False(bc.HasTemp);

      g.BoundType = CDBdHMEIsoGround.BoundTypeEnum.Sealed;
      bc = HMCFactoryBoundME.CreatePreviewBC(g);
      bc.SetTimeStart(0);
      Assert.Equal(0, bc.MTC);
    }

    [Fact]
    public void VapourContentFollowsSaturationAndKelvinRelationInverts()
    {
      // saturation at 20 degrees: about 2340 Pa, 17.3 g/m3
      Assert.InRange(NonIsoThermal.Ps(20), 2330, 2350);
      // Four decimal places allow 0.00865 ± 0.00005.
      Assert.Equal(0.5 * 0.0173, NonIsoThermal.VOfFiT(0.5, 20), 4);
      Assert.Equal(0.5, NonIsoThermal.FiOfVT(NonIsoThermal.VOfFiT(0.5, 20), 20), 12);
      // Each inverse returns the input it started from, to 12 decimals.
      Assert.Equal(0.6, NonIsoThermal.FiOfKrT(NonIsoThermal.KrOfFiT(0.6, 15), 15), 12);
    }
  }

  [Collection("MtrlCenter")]
  public class HeatMoistShippedDatabaseTests
  {
    [Fact]
    public void MoistureTemplateWithTheShippedMixesDriesAtItsSurface()
    {
      // the shipped folder (ExecEnvData.OrgFilesPath beside the exe) holds the seven ycme mixes
      MtrlCenter.InitDir(Path.Combine(AppContext.BaseDirectory, "Database"), Directory.CreateTempSubdirectory("priv").FullName, new Dictionary<string, bool>());
      try
      {
        var db = MtrlCenter.Instance.YoungConcreteDB;
        // Seven mixes support humidity, listed by w/c ratio in this order.
        Assert.Equal(new[] { 0.55, 0.50, 0.45, 0.40, 0.38, 0.35, 0.32 }, db.Objects.Where(x => x.Obj.SupportHum).Select(x => x.Obj.Vct));
        TELVINOProblem2D p = ProblemFactory.GetNewProblem(ProblemFactory.Templates.First(t => t.Type == TemplateTypeEnum.Slab01f));
        // the template takes the first moisture mix
        Assert.Equal(0.55, ((CDBlHYoungConcrete)p.Descr.BlockMapping[p.Geo.Blocks[0]].Handling).MaterialDescr.EditObj.Vct);
        p.Time.TimeLength = 24;
        // An empty error list means the problem is ready to compute.
        Assert.Empty(p.CheckForComputation());
        p.Mesh.CreateMesh();
        p.Results.SetNewMesh();
        p.GetHeatComp().RunComp();
        Assert.True(p.Results.IsHeatValid);

        // moisture starts 14 days after casting from the self-desiccated state, then the free
        // surface of the slab (0.2 m thick) dries while its middle stays moist
        RSField2Dt rh = p.Results.RelativeHumidity;
        double t0 = rh.Time.ListTimePoints.First(), t1 = rh.Time.ListTimePoints.Last();
        // The top point is 1 mm below the surface at y = 0.2; the middle point is at half the
        // thickness.
        GPoint top = new GPoint(0.2, 0.199), mid = new GPoint(0.2, 0.1);
        Assert.InRange(rh.GetValue(mid, t0), 90.0, 99.0);
        Assert.True(rh.GetValue(top, t1) < rh.GetValue(top, t0) - 1);
        Assert.True(rh.GetValue(top, t1) < rh.GetValue(mid, t1) - 1);
      }
      finally { MtrlCenter.InitDef(); }
    }
  }
}

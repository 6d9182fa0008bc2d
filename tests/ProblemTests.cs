/*
 * Integration tests that build 2D problems from the factory templates, mesh them, run heat, stress
 * and moisture computations, and check the results, a saved-and-reopened copy, the pre-computation
 * checks and report synchronisation. The constructor sets up the global material state for each
 * test and Dispose undoes it. The helpers fix the order a computation needs: checks, mesh, reset
 * results to the new mesh, then heat. The collection attribute makes these tests run one after
 * another with the other tests in the same collection, since they share that global state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.MtrlManager;
using TELVINO.ConTeSt.Problem;
using TELVINO.ConTeSt.Report;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.StructureGeometry;
using Xunit;
using SerialContextInit = TELVINO.ConTeSt.Problem.SerialContextInit;

namespace TELVINO.ConTeSt.Tests
{
  [Collection("MtrlCenter")]
  public class ProblemTests : IDisposable
  {
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own fresh private folder
    /// under the temp path, removed again in Dispose.
    /// </summary>
    readonly string priv = Directory.CreateTempSubdirectory("priv").FullName;

    // The built-in recipes support heat only; stress and moisture templates pick the first
    // material that supports them, which the shipped folder (Database beside the exe) holds.
    public ProblemTests()
    {
      // The materials serialization context is static, so it is built only when no earlier test
      // has built it.
      if (Materials.SerialContextInit.scMaterials == null)
        Materials.SerialContextInit.Init();
      MtrlCenter.InitDir(Path.Combine(AppContext.BaseDirectory, "Database"), priv, new Dictionary<string, bool>());
    }

    public void Dispose()
    {
      // Restores the default material setup before the private folder it was pointed at is
      // deleted.
      MtrlCenter.InitDef();
      Directory.Delete(priv, true);
    }

    // Short simulations keep the computations fast; the templates' own length is weeks.
    static TELVINOProblem2D New(TemplateTypeEnum type, double days = 2)
    {
      // First throws when no template has the requested type.
      TELVINOProblem2D p = ProblemFactory.GetNewProblem(ProblemFactory.Templates.First(t => t.Type == type));
      // Time length is in days, so the default simulates two days.
      p.Time.TimeLength = days;
      return p;
    }

    static void MeshAndHeat(TELVINOProblem2D p)
    {
      // Meshing only happens after the checks report no errors.
      Assert.Empty(p.CheckForComputation());
      p.Mesh.CreateMesh();
      Assert.True(p.Mesh.IsValid);
      // Results must be reset to the new mesh before the heat computation writes into them.
      p.Results.SetNewMesh();
      p.GetHeatComp().RunComp();
      Assert.True(p.Results.IsHeatValid);
    }

    /// <summary>
    /// Takes the block's per-time-point maximum curve, then its largest value over all time points;
    /// Max throws if the curve has no points.
    /// </summary>
    static double BlockMax(RSField2Dt field, SGBlock b)
      => field.GetCurve(new RSBlockCurveDef(b, RSMinMaxAveEnum.Max)).Curve.Data.Max(pt => pt.Y);

    static SGBlock YoungBlock(TELVINOProblem2D p)
      => p.Geo.Blocks.First(b => p.Descr.BlockMapping[b].IsYoungConcrete);

    [Fact]
    public void EveryTemplateGivesAProblemThatMeshes()
    {
      foreach (TemplateDef def in ProblemFactory.Templates)
      {
        TELVINOProblem2D p = ProblemFactory.GetNewProblem(def);
        // This is the only template that skips meshing and the support checks.
        if (def.Type == TemplateTypeEnum.Measurement)
        {
          // The measurement template has channels only, nothing to mesh.
          Assert.True(p.HasOnlyMeasurements);
          continue;
        }
        // A problem is moist exactly when its template supports moisture, and PLS exactly when it
        // supports PLS.
        Assert.Equal(def.Support == TemplateSupportEnum.Moisture, p.IsMoist);
        Assert.Equal(def.Support == TemplateSupportEnum.PLS, p.IsPLS);
        Assert.NotEmpty(p.Geo.Blocks);
        p.Mesh.CreateMesh();
        Assert.True(p.Mesh.IsValid, def.Type + " does not mesh");
      }
    }

    [Theory]
    [InlineData(TemplateTypeEnum.Wall01pls)]
    [InlineData(TemplateTypeEnum.Slab01pls)]
    public void HeatThenStressForWallAndSlab(TemplateTypeEnum type)
    {
      TELVINOProblem2D p = New(type);
      // Without a mesh and valid heat results there is no stress computation to get.
      Assert.Null(p.GetPLSComp()); // stress needs mesh and heat first
      MeshAndHeat(p);
      SGBlock b = YoungBlock(p);
      CDBlHYoungConcrete yc = (CDBlHYoungConcrete)p.Descr.BlockMapping[b].Handling;
      // The hydrating concrete warms above its casting temperature.
      Assert.True(BlockMax(p.Results.Temperature, b) > yc.CastingTemp);

      p.GetPLSComp().RunComp();
      Assert.True(p.Results.IsPLSValid);
      // Once stress results are valid, no stress computation is left to run.
      Assert.Null(p.GetPLSComp());
      SGBlock sb = p.Geo.Blocks.First(x => p.Descr.BlockMapping[x].IsStress);
      double smax = BlockMax(p.Results.Stress, sb);
      Assert.False(double.IsNaN(smax) || double.IsInfinity(smax));
      // The largest absolute stress over time must be nonzero, so a result of all zeros fails even
      // though it is finite.
      Assert.NotEqual(0.0, p.Results.Stress.GetCurve(new RSBlockCurveDef(sb, RSMinMaxAveEnum.Max)).Curve.Data.Select(pt => pt.Y).Max(v => System.Math.Abs(v)));
    }

    [Fact]
    public void HeatAndMoistureForAMoistureTemplate()
    {
      // Moisture results are kept from day 14 on only.
      TELVINOProblem2D p = New(TemplateTypeEnum.Slab01f, 16);
      Assert.True(p.IsMoist);
      MeshAndHeat(p);
      SGBlock b = YoungBlock(p);
      Assert.False(double.IsNaN(BlockMax(p.Results.Temperature, b)));
      Assert.NotEmpty(p.Results.RelativeHumidity.Time.ListTimePoints);
      // Time points are in hours: day 14 is 14 * 24 = 336.
      Assert.True(p.Results.RelativeHumidity.Time.ListTimePoints[0] >= 14 * 24);
      // Relative humidity is a percentage.
      Assert.InRange(BlockMax(p.Results.RelativeHumidity, b), 0.0, 100.0);
    }

    [Fact]
    public void HiddenBoundGivesHumidityFromItsMoistureStartTime()
    {
      TELVINOProblem2D p = New(TemplateTypeEnum.Slab01f);
      CDBlockBound bb = p.Descr.BlockMapping[YoungBlock(p)].BoundMapping.Values.First(x => x.BoundType == CDBlockBound.BoundTypeType.NORMAL);
      // The bound is hidden for heat but visible for moisture from time 10.
      bb.Visibility = CDAbsBound.BoundVisibility.Invisible;
      bb.Moist.Visibility = CDAbsBound.BoundVisibility.VisibleFrom;
      bb.Moist.TimeFrom = 10;
      // The input humidity rises from 50 at 0 to 60 at 24; filtering drops everything before the
      // moisture start time.
      var rh = new RSBlocklBoundEnv(p.Results, bb).FilterRH(new Misc.LinearFuncOfDouble(new double[] { 0, 24 }, new double[] { 50, 60 }));
      // So the filtered curve starts at 10, not at 0.
      Assert.Equal(10, rh.Data[0].X);
    }

    [Fact]
    public void ComputedProblemSavesAndReopensWithTheSameResults()
    {
      SerialContextInit.Init();
      TELVINOProblem2D p = New(TemplateTypeEnum.Wall01);
      // Runs checks, mesh and computation in one call and reports success.
      Assert.True(p.ComputeWithoutFeedback());
      var ms = new MemoryStream();
      var w = SerialContextInit.ScProblem.CreateWriter(ms);
      w.WriteObject(p);
      w.Close();
      // Rewinds the stream so the reader starts at the written object.
      ms.Position = 0;
      var q = (TELVINOProblem2D)SerialContextInit.ScProblem.CreateReader(ms).ReadObject();

      Assert.True(q.Results.IsHeatValid);
      Assert.Equal(p.Geo.Blocks.Count, q.Geo.Blocks.Count);
      for (int i = 0; i < p.Geo.Blocks.Count; i++)
      {
        Assert.Equal(p.Geo.Blocks[i].Name.ToString(), q.Geo.Blocks[i].Name.ToString());
        // Maximum temperatures must agree to five decimal places.
        Assert.Equal(BlockMax(p.Results.Temperature, p.Geo.Blocks[i]), BlockMax(q.Results.Temperature, q.Geo.Blocks[i]), 5);
      }
      Assert.Equal(p.Results.ListDiags.Count, q.Results.ListDiags.Count);
    }

    [Fact]
    public void StressTemplateWithOldConcreteChecksWithTheShippedDatabases()
    {
      // The old-concrete block takes the first old concrete with mechanics from the shipped file.
      TELVINOProblem2D p = New(TemplateTypeEnum.Wall08pls, 1);
      Assert.Empty(p.CheckForComputation());
      var old = (CDBlHOldConcrete)p.Descr.ListBlockHandling.Single(h => h is CDBlHOldConcrete);
      Assert.IsType<MNonHydratingMaterialSE2024>(old.MaterialDescr.EditObj);
    }

    [Fact]
    public void CheckForComputationNamesTheBlockWithoutHandling()
    {
      TELVINOProblem2D p = New(TemplateTypeEnum.Wall05b);
      Assert.Empty(p.CheckForComputation());
      SGBlock ground = p.Geo.Blocks.First(b => !p.Descr.BlockMapping[b].IsYoungConcrete);
      // Removing the handling of a non-young-concrete block is enough to make the checks fail.
      p.Descr.BlockMapping[ground].Handling = null;

      List<string> errors = p.CheckForComputation();
      Assert.Contains(errors, e => e.StartsWith(ground.Name.ToString()));
      // The returned list is the same instance the problem keeps as its errors.
      Assert.Same(errors, p.Errors);
      // A problem that fails its checks is neither meshed nor computed.
      Assert.False(p.ComputeWithoutFeedback());
      // The failed checks stop the run before meshing.
      Assert.False(p.Mesh.IsValid);
    }

    [Fact]
    public void ComputeWithoutFeedbackAndSynchronizeReport()
    {
      TELVINOProblem2D p = New(TemplateTypeEnum.Slab03);
      Assert.True(p.ComputeWithoutFeedback());
      Assert.True(p.Mesh.IsValid);
      Assert.True(p.Results.IsHeatValid);
      // A finished computation records the machine it ran on.
      Assert.NotNull(p.EnvData.ComputedAtMachine);
      Assert.Null(p.GetHeatComp()); // nothing left to run

      p.SynchronizeReport();
      p.SynchronizeReport(); // a second pass adds no duplicates
      RPNAbs strength = p.Report.ListChildren.Single(x => x is RPNStrength);
      // Counts the strength diagrams of the three kinds the report chapter lists; the chapter must
      // hold exactly one child per diagram.
      int defs = p.Results.ListDiags.Count(d => d.ResultValue == RSResultValueTypeEnum.Strength
        && (d is RSCurveDiagDef || d is RSAnimColorMapDef || d is RSOneDTimeColorMapDef));
      Assert.True(defs > 0);
      Assert.Equal(defs, strength.ListChildren.Count);
      // Templates give their diagrams no views yet, so the chapter has nothing to show.
      Assert.True(strength.IsHidden);
    }

    [Fact]
    public void MoistureRunEndingBeforeTheScreedsAreLaidComputes()
    {
      // Both screed layers are laid after 240 days: the face between them has no surroundings in this run.
      TELVINOProblem2D p = New(TemplateTypeEnum.Slab01fs2, 15);
      Assert.True(p.ComputeWithoutFeedback());
      // Index 1 is taken as the lower screed, whose face to the upper screed is visible only
      // between two times.
      SGBlock lower = p.Geo.Blocks[1];
      SGBlockBound face = lower.BoundSegments.Single(b => p.Descr.BlockMapping[lower].BoundMapping[b].Visibility == CDAbsBound.BoundVisibility.VisibleBetween);
      // That face has no temperature curve, because the run ends before either screed exists.
      Assert.Null(p.Results.BlockBoundMapping[face].GetCurve(new RSBlockBoundEnvCurveDef(face), RSResultValueTypeEnum.Temperature));
    }
  }
}

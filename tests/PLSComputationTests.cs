/*
 * Runs the stress computation PCPLSComp on a slab whose heat has already been computed with
 * HeatComputationTests.Case. It checks the stresses that come out and the events raised by
 * stress-ratio requirements. HeatedSlab sets the material, load, restraint, air boundaries and any
 * requirements before the heat run. RunComp then starts from those heat results.
 */
using System;
using System.Linq;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.Misc.Security;
using TELVINO.ConTeSt.PLSComputation;
using TELVINO.ConTeSt.Results;
using Xunit;

namespace TELVINO.ConTeSt.Tests
{
  public class PLSComputationTests
  {
    /// <summary>
    /// A young-concrete slab of a stress material, restrained as the slab templates restrain it,
    /// with its heat already computed.
    /// </summary>
    static HeatComputationTests.Case HeatedSlab(params CDAbsRequirement[] reqs)
    {
      var c = new HeatComputationTests.Case(0.3, true, CDSimTypeEnum.TempPLS);
      ((CDBlHYoungConcrete)c.CBlock.Handling).MaterialDescr.SetObject(
        new SecCapsule<MAbsYoungConcrete>(new MYoungConcreteSE2024("se", "")));
      c.CBlock.Stress.InnerLoad.SetToConstOne();
      // Translation is fully restrained; both rotations use factor 0.1 and differ only in limit
      // type.
      c.Descr.RestraintPLS.Translation.SetTo(CDRestraintPart.RestraintTypeEnum.Full, 0.1, CDRestraintPart.RestraintLimitTypeEnum.NoLimit);
      c.Descr.RestraintPLS.RotationVert.SetTo(CDRestraintPart.RestraintTypeEnum.Factor, 0.1, CDRestraintPart.RestraintLimitTypeEnum.NonZero);
      c.Descr.RestraintPLS.RotationHorz.SetTo(CDRestraintPart.RestraintTypeEnum.Factor, 0.1, CDRestraintPart.RestraintLimitTypeEnum.Zero);
      c.SetHandling(c.Bound(0.5, 0.3), HeatComputationTests.Case.Air(5, 10));
      c.SetHandling(c.Bound(0.5, 0), HeatComputationTests.Case.Air(5, 10));
      foreach (var r in reqs) c.CBlock.Reqs.ReqList.Add(r);
      // Only heat is computed here: the stress results stay invalid until RunComp, as the first
      // test asserts.
      c.Run(3);
      Assert.True(c.Results.IsHeatValid);
      return c;
    }

    [Fact]
    public void RunCompAfterHeatGivesStresses()
    {
      var c = HeatedSlab();
      Assert.False(c.Results.IsPLSValid);

      // The 3 passed here is the same value given to c.Run(3) in HeatedSlab.
      new PCPLSComp(c.Geo, c.Descr, c.Mesh, 3, c.Results).RunComp();

      Assert.True(c.Results.IsPLSValid);
      var hours = c.Results.Stress.Time.ListTimePoints;
      double Stress(double t, RSMinMaxAveEnum m) => c.Results.Stress.GetValue(c.Block, t, m);
      Assert.All(hours, t => Assert.True(double.IsFinite(Stress(t, RSMinMaxAveEnum.Max))));
      // restrained young concrete is compressed while it warms and pulled (MPa) once it cools
      float warm = hours.First(t => c.T(t, RSMinMaxAveEnum.Max) > 25);
      // warm is the first output hour at which the slab's maximum temperature passes 25; First
      // throws if that never happens.
      Assert.True(Stress(warm, RSMinMaxAveEnum.Min) < 0);
      // The message shows the actual end stress when it stays at or below 1.
      Assert.True(Stress(c.End, RSMinMaxAveEnum.Max) > 1, $"{Stress(c.End, RSMinMaxAveEnum.Max)}");

      // stresses rest on the heat results, so new heat results call for a new stress run
      c.Results.InvalidateHeatSim();
      // Invalidating the heat results makes PLSSimulationNeeded true.
      Assert.True(c.Results.PLSSimulationNeeded);
    }

    [Fact]
    public void StressRatioRequirementIsRedWhenExceededAndNotWhenNever()
    {
      // The limits lie far outside any stress ratio: -1e9 is passed at once and 1e9 never, so each
      // requirement has a known outcome.
      var exceeded = new CDReqStressRatio { StressRatio = -1e9 };
      var never = new CDReqStressRatio { StressRatio = 1e9, IsAverage = true };
      var c = HeatedSlab(exceeded, never);

      new PCPLSComp(c.Geo, c.Descr, c.Mesh, 3, c.Results).RunComp();

      // Events are found by their text ending with the requirement's ResultName; Single fails if a
      // requirement yields no event or several.
      var hit = c.Results.ListEvents.Single(e => e.Text.EndsWith(exceeded.ResultName));
      Assert.Equal(RSDoubleBasedString.TypeEnum.TimeBased, hit.StringType);
      Assert.Equal(RSSourceCompTypeEnum.Stress, hit.SourceComp);
      Assert.True(hit.IsRed);
      var miss = c.Results.ListEvents.Single(e => e.Text.EndsWith(never.ResultName));
      Assert.Equal(RSDoubleBasedString.TypeEnum.NotOccurred, miss.StringType);
      Assert.False(miss.IsRed);
    }
  }
}

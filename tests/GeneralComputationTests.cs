using System;
using System.Linq;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.GeneralComputation;
using TELVINO.ConTeSt.Mesh;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.StructureGeometry;
using Xunit;

namespace TELVINO.ConTeSt.Tests
{
  public class GeneralComputationTests
  {
    // Requirements met from a given time on, as the computations' controllers test their fields.
    class ReqFrom : GCAbsReqOneEvent
    {
      readonly double from;
      public ReqFrom(double from, RSDoubleBasedStringSpec spec, RSResults res) : base(spec, res) { this.from = from; }
      public override bool IsFulFilled(double t) => t >= from;
    }

    class ReqTwo : GCAbsReqTwoEvents
    {
      readonly double from1, from2;
      public ReqTwo(double from1, double from2, RSResults res)
        : base(new RSDoubleBasedStringSpec("first", RSSourceCompTypeEnum.Heat, true), new RSDoubleBasedStringSpec("second", RSSourceCompTypeEnum.Heat, true), res)
      { this.from1 = from1; this.from2 = from2; }
      public override bool IsFulFilled1(double t) => t >= from1;
      public override bool IsFulFilled2(double t) => t >= from2;
    }

    static RSResults Results()
    {
      var geo = new SGGeometry("req");
      var time = new SGTime();
      var cd = new CDCastingDescription(geo, time, CDSimTypeEnum.Temp);
      return new RSResults(time, geo, cd, new MHMesh(geo, cd, new MHSizeManager(geo)));
    }

    static string[] Events(RSResults res) => res.ListEvents.Select(e => e.Text + "@" + e.Coord + (e.IsRed ? "!" : "")).ToArray();

    [Fact]
    public void RequirementFiresOnceAtTheLastTimeCheckedInTheSpan()
    {
      var res = Results();
      var req = new ReqFrom(2, new RSDoubleBasedStringSpec("strength", RSSourceCompTypeEnum.Heat, true), res);
      req.Check(1);
      req.FireEvent();
      Assert.Empty(res.ListEvents);
      req.Check(2);
      req.Check(3);
      req.FireEvent();
      req.Check(4);
      req.FireEvent();
      req.SupervisionEnd();
      Assert.True(req.CanDelete());
      Assert.Equal(new[] { "strength@3" }, Events(res));

      // One never met is reported as not occurred at the end of supervision: red when it was wanted.
      new ReqFrom(10, new RSDoubleBasedStringSpec("wanted", RSSourceCompTypeEnum.Heat, true), res).SupervisionEnd();
      new ReqFrom(10, new RSDoubleBasedStringSpec("feared", RSSourceCompTypeEnum.Heat, false), res).SupervisionEnd();
      Assert.Equal(new[] { "strength@3", "wanted@-1!", "feared@-1" }, Events(res));
    }

    [Fact]
    public void TwoEventRequirementTestsTheSecondOnlyAfterTheFirst()
    {
      var res = Results();
      var req = new ReqTwo(2, 0, res);
      req.Check(1);
      Assert.True(double.IsNaN(req.FFTime2));
      req.Check(2);
      req.Check(3);
      req.FireEvent();
      Assert.True(req.CanDelete());
      Assert.Equal(new[] { "first@2", "second@3" }, Events(res));

      var res2 = Results();
      var late = new ReqTwo(1, 5, res2);
      late.Check(1);
      late.Check(2);
      late.FireEvent();
      Assert.False(late.CanDelete());
      late.SupervisionEnd();
      Assert.Equal(new[] { "first@1", "second@-1!" }, Events(res2));
    }

    static long[] Steps(GCTimeCtrl c, int n) => Enumerable.Range(0, n).Select(_ => c.GetNextStep().Ticks).ToArray();

    [Fact]
    public void TimeControlLengthensStepsOnlyAtWholeHours()
    {
      var c = new GCTimeCtrl(GCTimeCtrl.InitTypeDef.InitEuler);
      // Starting one tick past the hour, the eight one-tick steps end off the hour, so the
      // one-tick step repeats until the next whole hour before the two-tick unit takes over.
      TimeLong t = (TimeLong)1;
      var got = new System.Collections.Generic.List<long>();
      while (t.Ticks < 20)
      {
        TimeLong dt = c.GetNextStep(t);
        got.Add(dt.Ticks);
        t = t + dt;
      }
      Assert.Equal(Enumerable.Repeat(1L, 15).Concat(new[] { 2L, 2L }), got);
    }

    [Fact]
    public void TimeControlRestartsAtShortestStepOnCastingAndCoefficientChange()
    {
      var c = new GCTimeCtrl(GCTimeCtrl.InitTypeDef.InitTemp);
      Assert.All(Steps(c, 96), s => Assert.Equal(1, s));
      Assert.Equal(2, c.GetNextStep().Ticks);

      // A changed heat transfer coefficient gives eight short steps, then the longer unit again.
      c.HTCChanged();
      Assert.Equal(Enumerable.Repeat(1L, 8).Append(2L), Steps(c, 9));

      // While casting every step is one tick; afterwards the table starts over with full counts.
      c.SetCastingOn();
      Assert.All(Steps(c, 200), s => Assert.Equal(1, s));
      c.SetCastingOff();
      Assert.Equal(Enumerable.Repeat(1L, 96).Append(2L), Steps(c, 97));
    }

    [Fact]
    public void EulerTimeControlTakesShortestStepLandsOnEventsAndMovesThroughSequences()
    {
      var c = new GCTimeCtrlEuler();
      Assert.False(c.CanSimulate);
      c.AddSeqConst(1000, 3600);
      c.AddSeqEuler(7200, 0.5, 3600);
      c.InitSimulation();
      Assert.True(c.CanSimulate);
      Assert.False(c.EvaluateEuler);

      // The temperature table's 450 s beats the sequence's 3600 s.
      Assert.Equal(450, c.GetNextStep(0, false, false, false, null));
      // An event within 110 % of the step is landed on exactly (450 -> 480).
      Assert.Equal(480, c.GetNextStep(450, false, false, false, 930));
      // 930 s used of the first sequence's 1000 s; the next step finishes it.
      Assert.False(c.EvaluateEuler);
      Assert.Equal(450, c.GetNextStep(930, false, false, false, 5000));
      Assert.True(c.EvaluateEuler);
    }
  }
}

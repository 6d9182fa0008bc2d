/*
 * Exercises the casting description. Tests build a small two-block model through Describe: a
 * young-concrete slab on old concrete. They attach block and bound handlings and read back the
 * messages that CheckForComputation collects. Helpers cover the repeated steps: finding a bound by
 * a point on it, attaching a handling together with its reference manager, and gathering errors.
 * Further tests cover which handling types the factory builds and which blocks they serve, the
 * checks on formwork removal and covering times, interpolation of the inner-load reduction table,
 * and a serialization round trip after every layer's initializer has run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.StructureGeometry;
using Xunit;

namespace TELVINO.ConTeSt.Tests
{
  public class CastingDescriptionTests
  {
    /// <summary>
    /// Text that ends the message raised when a handling's active time lies before the simulation
    /// start; the times test compares whole messages against it.
    /// </summary>
    const string Early = "Händelser före simuleringsstart";

    /// <summary>
    /// Adds a rectangle block with corners listed from (x1, y1) around to (x1, y2) and sets the
    /// name that later prefixes its error messages, such as "Grund : ...".
    /// </summary>
    static SGBlock Rect(SGGeometry geo, string name, double x1, double y1, double x2, double y2)
    {
      var b = geo.AddBlock(new List<GPoint> { new GPoint(x1, y1), new GPoint(x2, y1), new GPoint(x2, y2), new GPoint(x1, y2) });
      b.Name.GivenName = name;
      return b;
    }

    // A young-concrete slab (1 x 0.3) cast on old concrete (1 x 0.4), described as the templates do.
    static CDCastingDescription Describe(out CDBlock slab, out CDBlock ground)
    {
      var geo = new SGGeometry("cd");
      var s = Rect(geo, "Bjälklag", 0, 0, 1, 0.3);
      var g = Rect(geo, "Grund", 0, -0.4, 1, 0);
      // BlockMapping is read only after AddBlock, so each geometry block must be added before its
      // CDBlock is looked up.
      var cd = new CDCastingDescription(geo, new SGTime(), CDSimTypeEnum.Temp);
      cd.AddBlock(s);
      cd.AddBlock(g);
      slab = cd.BlockMapping[s];
      ground = cd.BlockMapping[g];
      slab.IsYoungConcrete = true;
      slab.Handling = new CDBlHYoungConcrete("Ung betong");
      // Registers the slab as a user of its handling, the same pairing Use makes for bounds; a
      // handling whose users are gone reports Unreferenced.
      slab.Handling.RefManager.Attach(slab);
      // Filling is recalculated before visibility is checked, because the last part of the first
      // test shows that a face's visibility follows the filling times of the blocks on both sides.
      cd.RecalcFilling();
      cd.CheckBoundVisibility(false);
      return cd;
    }

    /// <summary>
    /// Finds the geometry bound through the point and maps it to this block's bound. A point on a
    /// shared edge, such as (0.5, 0), gives a different CDBlockBound for each block.
    /// </summary>
    static CDBlockBound Bound(CDBlock b, double x, double y) => b.BoundMapping[b.Block.FindBound(new GPoint(x, y))];

    /// <summary>
    /// Makes the bound a normal one, gives it the handling and registers the bound with the
    /// handling's reference manager.
    /// </summary>
    static void Use(CDBlockBound bb, CDAbsBoundHandling h)
    {
      bb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      bb.Handling = h;
      h.RefManager.Attach(bb);
    }

    /// <summary>
    /// Runs the full description check; an empty list means nothing is missing.
    /// </summary>
    static List<string> Check(CDCastingDescription cd)
    {
      var errors = new List<string>();
      cd.CheckForComputation(errors);
      return errors;
    }

    /// <summary>
    /// Checks one handling on its own, with no description around it, so only its own settings are
    /// reported.
    /// </summary>
    static List<string> Check(CDAbsBoundHandling h)
    {
      var errors = new List<string>();
      h.CheckForComputation(errors);
      return errors;
    }

    /// <summary>
    /// A relative time that the removal and covering checks treat as lying before the simulation
    /// start.
    /// </summary>
    static RRTimeGO BeforeStart() => new RRTimeGO(new RelTime(0, 0, 0, 2, true));

    [Fact]
    public void CheckForComputationNamesWhatTheDescriptionLacks()
    {
      // Starting state: the ground has no block handling, the slab's top is normal but has no
      // handling, and a used channel has no readings. Each gap gives its own message, prefixed by
      // block and bound names.
      var cd = Describe(out var slab, out var ground);
      var weather = new CDWeather("Vädret", false);
      cd.ListWeather.Add(weather);
      var top = Bound(slab, 0.5, 0.3);
      top.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      var channel = cd.Geo.AddChannel(new GPoint(0.5, 0.15));
      channel.IsUsed = true;
      cd.AddChannel(channel);
      cd.UpdateChannels();

      var errors = Check(cd);
      Assert.Contains("Grund : Blocktyp ej vald", errors);
      Assert.Contains($"Bjälklag : {top.TheBoundary.Name} : Randtyp ej vald", errors);
      Assert.Contains(errors, e => e.Contains("används men har inga mätdata"));
      // An import with no readings leaves the channel as it was.
      cd.ChannelMapping[channel].AddImportedValues(new ConstFuncOfDateTime<double>());
      Assert.Empty(cd.ChannelMapping[channel].ImportedTemp.Data);
      // The face on the old concrete is hidden, so its missing handling is no error.
      Assert.Equal(CDAbsBound.BoundVisibility.Invisible, Bound(slab, 0.5, 0).Visibility);

      // A weather-based handling without its weather is reported under the handling's name.
      var h = new CDBdHTopYC("Ovansida");
      cd.ListBoundHandling.Add(h);
      Use(top, h);
      Assert.Contains("Ovansida : Väderlek ej vald", Check(cd));

      // Once the handling has its weather, the ground its handling and the channel is no longer
      // used, nothing is left to report.
      h.Weather = weather;
      weather.RefManager.Attach(h);
      ground.Handling = new CDBlHOldConcrete("Gammal betong");
      channel.IsUsed = false;
      cd.UpdateChannels();
      Assert.Empty(Check(cd));

      // Filling at a height speed shows the moving casting edge, which then needs its handling.
      slab.Filling.Type = CDFillingYC.FillingType.HeightSpeed;
      cd.RecalcFilling();
      cd.CheckBoundVisibility(false);
      Assert.Equal(CDAbsBound.BoundVisibility.VisibleBetween, slab.MovingBound.Visibility);
      // The slab is 0.3 high, so filling at HeightSpeed stops after 0.3 / HeightSpeed; a speed of
      // 0.1 would give 3.
      Assert.Equal(0.3 / slab.Filling.HeightSpeed, slab.Filling.StopTime, 9);
      Assert.Contains(Check(cd), e => e.EndsWith("Randtyp ej vald"));
      // CDBdHMoving is the factory type whose flags allow only moving edges.
      slab.MovingBound.Handling = new CDBdHMoving("Rörlig gjutrand");
      Assert.Empty(Check(cd));

      // Young concrete cast just as the slab's filling ends: the face is open while the slab fills.
      ground.IsYoungConcrete = true;
      // The ground starts filling at the moment the slab stops, so the shared face is open from
      // the slab's side only between the two fillings, while from the ground's side it stays
      // hidden.
      ground.Filling.StartTime = new RRTimeGO(0, 0, 0, slab.Filling.StopTime);
      cd.RecalcFilling();
      cd.CheckBoundVisibility(false);
      Assert.Equal(CDAbsBound.BoundVisibility.VisibleBetween, Bound(slab, 0.5, 0).Visibility);
      Assert.Equal(CDAbsBound.BoundVisibility.Invisible, Bound(ground, 0.5, 0).Visibility);
    }

    [Fact]
    public void FactoryHandlingsAcceptTheirBlocksAndBounds()
    {
      // index: type, young concrete, other blocks, moving casting edge
      var expected = new (Type t, bool yc, bool nonyc, bool moving)[]
      {
        (typeof(CDBdHTopYC), true, true, false), (typeof(CDBdHTopYCGlatt), true, false, false),
        (typeof(CDBdHVerticalYC), true, false, false), (typeof(CDBdHVertical), false, true, false),
        (typeof(CDBdHBottomYC), true, false, false), (typeof(CDBdHBottomOldC), false, true, false),
        (typeof(CDBdHBottom), false, true, false), (typeof(CDBdHMoving), false, false, true),
        (typeof(CDBdHConstantNonAir), true, true, true), (typeof(CDBdHGeneralRefWeather), true, true, true),
        (typeof(CDBdHGeneralNonAir), true, true, true),
      };
      // The table's order must match HandlingTypes, because HandlingFactory picks the type by its
      // index there; one index past the end gives null.
      Assert.Equal(expected.Length, CDAbsBoundHandling.HandlingTypes.Count);
      for (int i = 0; i < expected.Length; i++)
      {
        var h = CDAbsBoundHandling.HandlingFactory(i, "h" + i);
        Assert.IsType(expected[i].t, h);
        // The three flags are compared as one tuple, so a failure shows all of them at once.
        Assert.Equal((expected[i].yc, expected[i].nonyc, expected[i].moving), (h.CanYC, h.CanNonYC, h.CanMoving));
      }
      Assert.Null(CDAbsBoundHandling.HandlingFactory(expected.Length, "x"));

      // Turning a block into young concrete drops the handlings that cannot serve it.
      Describe(out _, out var ground);
      var side = Bound(ground, 0, -0.2);
      var bottom = Bound(ground, 0.5, -0.4);
      var oldc = new CDBdHBottomOldC("Undersida");
      var general = new CDBdHGeneralRefWeather("Allmän");
      Use(bottom, oldc);
      Use(side, general);
      // Setting IsYoungConcrete re-checks the block's bound handlings. CDBdHBottomOldC cannot
      // serve young concrete, so it is removed and its manager is left without users. The general
      // weather handling serves both kinds and stays.
      ground.IsYoungConcrete = true;
      Assert.Null(bottom.Handling);
      Assert.True(oldc.RefManager.Unreferenced);
      Assert.Same(general, side.Handling);
    }

    [Fact]
    public void AutomaticFormworkRemovalNeedsTheRequirementsItWatches()
    {
      // The bottom-type handling goes on the right side and the vertical one on the left. The
      // block's strength class and the right side's class requirement are switched off, so the
      // watched requirements are missing.
      var cd = Describe(out var slab, out var ground);
      ground.Handling = new CDBlHOldConcrete("Gammal betong");
      var weather = new CDWeather("Vädret", false);
      var bottom = new CDBdHBottomYC("Undersida") { Weather = weather };
      var side = new CDBdHVerticalYC("Sida", false) { Weather = weather };
      Use(Bound(slab, 1, 0.15), bottom);
      Use(Bound(slab, 0, 0.15), side);
      slab.Reqs.ReqStrengthClass.IsUsed = false;
      Bound(slab, 1, 0.15).ReqBdClass.IsUsed = false;

      // Removal by requirements: the bound class is watched by default, the percent of final
      // strength only for the vertical side (its tipping requirement is off).
      Assert.True(bottom.UsesBdClass);
      Assert.False(bottom.UsesFinStrength);
      Assert.True(side.UsesFinStrength);
      var errors = Check(cd);
      // Each missing requirement is reported once. The bound class is reported for the right side,
      // whose requirement is off. The final-strength percent is reported for the vertical side,
      // since the block has no strength class.
      Assert.Single(errors, e => e.EndsWith("Randtyp övervakar härdningskrav för rand utan att härdningskravet är specificerat"));
      Assert.Single(errors, e => e.EndsWith("Randtyp övervakar procent av sluthållfasthet utan att hållfasthetsklass är vald för blocket"));

      // A removal time, or formwork that stays, watches nothing.
      bottom.FWType = CDBdHBottomYC.FWTypeEnum.FWRTime;
      side.ManualFormworkRemoval = true;
      Assert.False(bottom.UsesBdClass || bottom.UsesFinStrength || side.UsesBdClass || side.UsesFinStrength);
      // Formwork that is never removed watches nothing either, so the whole description passes.
      bottom.FWType = CDBdHBottomYC.FWTypeEnum.NonRemove;
      Assert.Empty(Check(cd));
    }

    [Fact]
    public void OnlyTheActiveRemovalAndCoveringTimesMustNotPrecedeTheStart()
    {
      var weather = new CDWeather("Vädret", false);

      // A removal time before the start raises nothing until FWType makes that removal time the
      // active choice.
      var bottom = new CDBdHBottomYC("Undersida") { Weather = weather, FwrTime = BeforeStart() };
      Assert.Empty(Check(bottom));
      bottom.FWType = CDBdHBottomYC.FWTypeEnum.FWRTime;
      Assert.Equal(new[] { "Undersida : " + Early }, Check(bottom));

      var side = new CDBdHVerticalYC("Sida") { Weather = weather, FwrTime = BeforeStart() };
      Assert.Empty(Check(side));
      // Manual removal makes the side's removal time count. A negative insulation delay after
      // removal adds a second message, in this order.
      side.ManualFormworkRemoval = true;
      side.AiDelayOn = new RelTime(0, 0, 0, 1, true);
      Assert.Equal(new[] { "Sida : " + Early, "Sida : Negativ tidsfördröjning för isolering efter formrivningen" }, Check(side));

      var top = new CDBdHTopYCGlatt("Ovansida") { Weather = weather, CovTimeOn = BeforeStart() };
      Assert.Equal(new[] { "Ovansida : " + Early }, Check(top));
      // A varying covering no longer uses CovTimeOn, but a change in its variation placed before
      // the start is reported again.
      top.CovVarying = true;
      Assert.Empty(Check(top));
      top.CovVariation.AddChange(BeforeStart(), top.Covering);
      Assert.Single(Check(top));

      // Flooring at a fixed time depends on the indoor climate, so turning UseIndoor off is
      // reported.
      var floor = new CDBdHTopYCGlattFloor("Golv", true) { Weather = new CDWeather("Fukt", true), IsFlooring = true, FlooringAtFixedTime = true };
      floor.Moist.UseIndoor = false;
      Assert.Contains("Golv : Kan inte lägga golv utan/före inomhusklimat", Check(floor));
    }

    [Fact]
    public void GeneralNonAirChecksItsChannelAndCoefficient()
    {
      var cd = Describe(out _, out _);
      var channel = cd.Geo.AddChannel(SGMeasurementChannel.TypeEnum.Air);
      cd.AddChannel(channel);
      cd.UpdateChannels();
      var cdch = cd.ChannelMapping[channel];
      // A varying temperature taken from an air channel. Attaching the handling to the channel is
      // what makes ChannelsUsedInSim see it.
      var h = new CDBdHGeneralNonAir("Vatten") { TIsVarying = true, TChannel = cdch };
      cdch.RefManager.Attach(h);
      Assert.True(cd.ChannelsUsedInSim());
      Assert.Single(Check(h), e => e.Contains("mätkanal"));

      // A zero heat transfer coefficient is invalid; with the temperature made constant, it is the
      // only message left.
      h.HTC.HTC = 0;
      h.TIsVarying = false;
      Assert.Equal(new[] { "Randtyp Vatten har ogiltigt övergångstal." }, Check(h));

      // Detach clears TChannel and releases the channel, after which no channel counts as used.
      h.Detach();
      Assert.Null(h.TChannel);
      Assert.False(cd.ChannelsUsedInSim());
    }

    [Fact]
    public void InnerLoadReductionInterpolatesItsTable()
    {
      // An empty table gives a factor of 1, that is, no reduction.
      var red = new CDInnerLoadReduction();
      Assert.Equal(1.0, red.InnerLoadReduction(2, 1, 10));
      var h2 = new CDInnerLoadReductionHeight(2);
      h2.AddWidth(1, new[] { 5.0, 15.0 }, new[] { 0.5, 1.0 });
      h2.AddWidth(3, new[] { 5.0, 15.0 }, new[] { 0.3, 0.8 });
      var h4 = new CDInnerLoadReductionHeight(4);
      h4.AddWidth(1, new[] { 5.0 }, new[] { 0.9 });
      red.AddHeight(h4);
      // Heights are added out of order; the lookup at height 3 below still falls between heights 2
      // and 4.
      red.AddHeight(h2);

      // Traced through the table. Height 2, width 1, length 10 lies midway between lengths 5 and
      // 15: (0.5 + 1.0) / 2 = 0.75. Width 2 lies midway between width 1 (0.75) and width 3 ((0.3 +
      // 0.8) / 2 = 0.55): 0.65. Height 1, width 5, length 0 clamp to 2, 3 and 5: 0.3. Height 3
      // lies between 0.5 at height 2 and 0.9 at height 4: 0.7.
      Assert.Equal(0.75, red.InnerLoadReduction(2, 1, 10), 9);   // between lengths
      Assert.Equal(0.65, red.InnerLoadReduction(2, 2, 10), 9);   // between widths
      Assert.Equal(0.3, red.InnerLoadReduction(1, 5, 0), 9);     // clamped to the table's edges
      Assert.Equal(0.7, red.InnerLoadReduction(3, 1, 5), 9);     // between heights

      // The inner load copies its reduction table, so editing the copy leaves the original alone.
      var il = new CDInnerLoad { Reduction = red };
      var copy = il.GetClone();
      copy.Reduction.Heights[0].AddWidth(1, new[] { 5.0 }, new[] { 0.0 });
      // At length 5 the original still gives height 2's 0.5, not the 0.0 added to the clone.
      Assert.Equal(0.5, il.Reduction.InnerLoadReduction(2, 1, 5), 9);

      // Restraint from the length/height ratio is full at the joint and fades towards the free edge.
      var lh = new CDInnerLoadLHBased();
      // Worked values: ratio 5 gives 1 at 0 and 0.5 at 1 in the second argument, while ratio 1
      // gives 0 even at 0.5.
      Assert.Equal(1.0, lh.InnerLoad(5, 0));
      Assert.Equal(0.5, lh.InnerLoad(5, 1), 9);
      Assert.Equal(0.0, lh.InnerLoad(1, 0.5));
    }

    [Fact]
    public void DescriptionTypesRegisterOnceAndRoundTrip()
    {
      // One context of format version 5 receives the types of every layer that the casting
      // description refers to, lower layers first.
      var sc = new SerialContext(new BasicXmlSerializer(), 5);
      FloatGeometry2D.SerialContextInit.Init(sc);
      Misc.SerialContextInit.Init(sc);
      Materials.SerialContextInit.Init(sc);
      MtrlManager.SerialContextInit.Init(sc);
      StructureGeometry.SerialContextInit.Init(sc);
      CastingDescription.SerialContextInit.Init(sc);

      var h = new CDBdHGeneralNonAir("Vatten") { Temp = 8, HTCIsVarying = true };
      h.HTCVariation.AddChange(new RRTimeGO(0, 0, 2, 0), new HTCObject { HTC = 12 });
      var il = new CDInnerLoad();
      var part = new CDInnerLoadReductionHeight(2);
      part.AddWidth(1, new[] { 5.0, 15.0 }, new[] { 0.5, 1.0 });
      il.Reduction.AddHeight(part);

      // Writes the object and closes the writer so the stream is complete, then reads a new object
      // from a copy of the bytes.
      object RoundTrip(object o)
      {
        var ms = new MemoryStream();
        var w = sc.CreateWriter(ms);
        w.WriteObject(o);
        w.Close();
        return sc.CreateReader(new MemoryStream(ms.ToArray())).ReadObject();
      }

      var h2 = (CDBdHGeneralNonAir)RoundTrip(h);
      Assert.Equal("Vatten", h2.Name.Name);
      Assert.Equal(8, h2.Temp);
      // A lookup after the only change in the variation returns that change's value, 12.
      Assert.Equal(12, h2.HTCVariation[new RRTimeGO(0, 0, 3, 0)].HTC);
      Assert.Equal(0.75, ((CDInnerLoad)RoundTrip(il)).Reduction.InnerLoadReduction(2, 1, 10), 9);
    }
  }
}

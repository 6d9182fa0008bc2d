/*
 * Builds a complete two-block problem inside the given TELVINOProblem2D: it registers weather,
 * boundary and block handlings in p.Descr, lays out six base points as two stacked quadrilateral
 * blocks that share one edge, links named bounds to handlings, and finally registers result
 * diagram definitions. The work runs in one direction: handlings first, then geometry, then each
 * block and bound entry in p.Descr.BlockMapping is pointed at a handling and attached to that
 * handling's RefManager. The p.IsMoist flag is read throughout and switches on the moisture
 * variants of handlings, the equivalent-depth control and a different set of diagrams. Later steps
 * read ListWeather[0] and ListBlockHandling[0] and [1] by index, so the order in which those lists
 * are filled must be kept.
 */
using System.Collections.Generic;

using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.StructureGeometry;

namespace TELVINO.ConTeSt.Problem
{
  /// <summary>
  /// Stateless holder for the single setup routine; it keeps no fields, so everything it builds
  /// lives in the problem passed to Init.
  /// </summary>
  public static class Slab01s
  {
    /// <summary>
    /// Fills p in place and returns nothing. Each time a handling is given to a referrer, it is
    /// followed by Attach on that handling's RefManager, and a weather given to a handling is
    /// attached the same way; keep every such pair together when editing, so a reference never goes
    /// unregistered.
    /// </summary>
    public static void Init(TELVINOProblem2D p)
    {
      p.Descr.ListCableHandling.Add(new CDCableHandling(Xlator.X("Kabelhantering1")));
      p.Descr.ListHoleHandling.Add(new CDHoleHandling(Xlator.X("Rörhantering1")));

      // This is the weather entry that every weather-dependent bound handling below reads back as
      // ListWeather[0]; it sits at index 0 only if the list is empty when Init starts.
      p.Descr.ListWeather.Add(new CDWeather(Xlator.X("Vädret"), p.IsMoist));

      // Handling for the block's moving bound; it is not placed on any named edge but is assigned
      // to bl1's MovingBound further down.
      CDBdHMoving bhmov = new CDBdHMoving(Xlator.X("Rörlig gjutrand"));
      bhmov.TempDiff = 5;
      p.Descr.ListBoundHandling.Add(bhmov);

      // Bottom handling for the young-concrete block; like the two top handlings after it, it
      // takes p.IsMoist at construction and is tied to the shared weather entry.
      CDBdHBottomYC bhbyc = new CDBdHBottomYC(Xlator.X("Undersida ung betong"), p.IsMoist);
      bhbyc.Weather = p.Descr.ListWeather[0];
      // Registers bhbyc as a user of the weather, mirroring the Weather assignment on the line
      // above.
      p.Descr.ListWeather[0].RefManager.Attach(bhbyc);
      p.Descr.ListBoundHandling.Add(bhbyc);

      CDBdHTopYCGlatt bhtyc = new CDBdHTopYCGlatt(Xlator.X("Ovansida ung betong"), p.IsMoist);
      bhtyc.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(bhtyc);
      p.Descr.ListBoundHandling.Add(bhtyc);

      // the surface of the screed has to 'know' the state of the young 
      // concrete, so that it can consider the shading of the upper surface.
      CDBdHTopSCFloor bhtsc = new CDBdHTopSCFloor(Xlator.X("Ovansida avjämning"), p.IsMoist);
      bhtsc.Weather = p.Descr.ListWeather[0];
      // bhtyc must already exist here, because its Moist value is read; if the young-concrete top
      // handling is moved or replaced, this link has to follow it.
      bhtsc.Moist = bhtyc.Moist;
      p.Descr.ListWeather[0].RefManager.Attach(bhtsc);
      p.Descr.ListBoundHandling.Add(bhtsc);

      // Block handlings are read back by position: index 0 (young concrete, built with the
      // description's SimType) goes to bl1 and index 1 goes to bl2, so swapping these two lines
      // swaps the materials.
      p.Descr.ListBlockHandling.Add(new CDBlHYoungConcrete(Xlator.X("Ung betong"), p.Descr.SimType));
      p.Descr.ListBlockHandling.Add(new CDBlHScreed(Xlator.X("Avjämning")));


      // The size manager must be set before the points are added, since each AddBasePoint call
      // takes it and resolves the named coordinates "x1", "x2", "y1" and so on through it.
      p.Geo.SizeManager = new SGSMSlab01s();
      
      // Points pair up by row: p1/p2 use y1, p3/p4 use y2 and p5/p6 use y3, while p1, p3 and p5
      // share x1 and p2, p4 and p6 share x2.
      SGPoint p1 = p.Geo.AddBasePoint("x1", "y1", p.Geo.SizeManager);
      SGPoint p2 = p.Geo.AddBasePoint("x2", "y1", p.Geo.SizeManager);
      SGPoint p3 = p.Geo.AddBasePoint("x1", "y2", p.Geo.SizeManager);
      SGPoint p4 = p.Geo.AddBasePoint("x2", "y2", p.Geo.SizeManager);
      SGPoint p5 = p.Geo.AddBasePoint("x1", "y3", p.Geo.SizeManager);
      SGPoint p6 = p.Geo.AddBasePoint("x2", "y3", p.Geo.SizeManager);

      // Corners are listed around the outline (p1, p2, p4, p3), not in row order. The entry in
      // p.Descr.BlockMapping for the new block is indexed right after, so it is present once
      // AddBlock returns.
      SGBlock bl1 = p.AddBlock(new List<SGPoint> { p1, p2, p4, p3 });
      bl1.Name.GivenName = Xlator.X("Bjälklag");
      // Flags bl1 as young concrete and links it to handling index 0; the Attach below records
      // that link on the handling.
      p.Descr.BlockMapping[bl1].IsYoungConcrete = true;
      p.Descr.BlockMapping[bl1].Handling = p.Descr.ListBlockHandling[0];
      p.Descr.BlockMapping[bl1].Handling.RefManager.Attach(p.Descr.BlockMapping[bl1]);

      // bl2 reuses p3 and p4, so the two blocks meet along the edge p3–p4 and bl2 lies on the
      // y2–y3 rows.
      SGBlock bl2 = p.AddBlock(new List<SGPoint> { p3, p4, p6, p5 });
      bl2.Name.GivenName = Xlator.X("Avjämning");
      p.Descr.BlockMapping[bl2].IsScreed = true;
      p.Descr.BlockMapping[bl2].Handling = p.Descr.ListBlockHandling[1];
      p.Descr.BlockMapping[bl2].Handling.RefManager.Attach(p.Descr.BlockMapping[bl2]);
      // Makes bl2's description entry depend on bl1's entry, which is why bl1 must be fully set up
      // first.
      p.Descr.BlockMapping[bl2].DependentOnBlock = p.Descr.BlockMapping[bl1];

      // Three channels at the same mx1 position, at my3, my2 and my1. The fourth channel is of the
      // Air type and takes no coordinates.
      SGMeasurementChannel m1 = p.AddChannel("mx1", "my3", Xlator.X("Snitt överst ung betong"));
      SGMeasurementChannel m2 = p.AddChannel("mx1", "my2", Xlator.X("Snitt mitten ung betong"));
      SGMeasurementChannel m3 = p.AddChannel("mx1", "my1", Xlator.X("Snitt underst ung betong"));
      SGMeasurementChannel m4 = p.AddChannel(SGMeasurementChannel.TypeEnum.Air, Xlator.X("Luft"));
      
      // A bound is looked up by its edge midpoint within a tolerance of 0.0005. For example, with
      // p1 at (0, 0) and p2 at (2, 0), the search point is (1, 0). A corner would lie on two
      // edges, while the midpoint lies on only one.
      SGBlockBound bd = bl1.FindBound(((p1 + p2) / 2), 0.0005);
      bd.Name.GivenName = Xlator.X("Undersida ung betong");
      // Only bounds that get a handling are switched to NORMAL and attached; the side bounds below
      // are just named.
      CDBlockBound cdbd = p.Descr.BlockMapping[bl1].BoundMapping[bd];
      cdbd.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cdbd.Handling = bhbyc;
      bhbyc.RefManager.Attach(cdbd);
      // The equivalent-depth control is set only in moist mode, and it points at the same bottom
      // handling used for this bound.
      if (p.IsMoist)
        p.Descr.BlockMapping[bl1].Moist.ControlBbHEquDepth = bhbyc;

      // Side bounds of bl1 (edges p2–p4 and p1–p3) get names only and keep whatever type and
      // handling they already have.
      bd = bl1.FindBound(((p2 + p4) / 2), 0.0005);
      bd.Name.GivenName = Xlator.X("Höger snitt");

      bd = bl1.FindBound(((p1 + p3) / 2), 0.0005);
      bd.Name.GivenName = Xlator.X("Vänster snitt");

      // Edge p3–p4 is the top of bl1 and also the shared edge with bl2; here it is looked up
      // through bl1 and gets the young-concrete top handling.
      bd = bl1.FindBound(((p3 + p4) / 2), 0.0005);
      bd.Name.GivenName = Xlator.X("Ovansida ung betong");
      cdbd = p.Descr.BlockMapping[bl1].BoundMapping[bd];
      cdbd.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cdbd.Handling = bhtyc;
      bhtyc.RefManager.Attach(cdbd);

      // The moving bound is reached through the block's description entry, not through FindBound,
      // and gets the handling built with TempDiff 5.
      p.Descr.BlockMapping[bl1].MovingBound.Handling = bhmov;
      bhmov.RefManager.Attach(p.Descr.BlockMapping[bl1].MovingBound);

      // The same p3–p4 edge, this time looked up through bl2, so the name goes on bl2's bound
      // there; no handling or type is set for it.
      bd = bl2.FindBound(((p3 + p4) / 2), 0.0005);
      bd.Name.GivenName = Xlator.X("Undersida avjämning");

      bd = bl2.FindBound(((p4 + p6) / 2), 0.0005);
      bd.Name.GivenName = Xlator.X("Höger snitt");

      bd = bl2.FindBound(((p3 + p5) / 2), 0.0005);
      bd.Name.GivenName = Xlator.X("Vänster snitt");

      // Edge p5–p6 is bl2's top and the only bl2 bound that gets a handling, namely the top
      // handling that shares Moist with bhtyc.
      bd = bl2.FindBound(((p5 + p6) / 2), 0.0005);
      bd.Name.GivenName = Xlator.X("Ovansida avjämning");
      cdbd = p.Descr.BlockMapping[bl2].BoundMapping[bd];
      cdbd.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cdbd.Handling = bhtsc;
      bhtsc.RefManager.Attach(cdbd);


      // These description passes come after all blocks, bounds and handlings are wired, so they
      // see the finished setup.
      p.Descr.RecalcFilling();
      p.Descr.CheckBoundVisibility(false);

      // Mesh sizing reads the completed description, so it has to follow the calls above.
      p.MeshSize.Analyze(p.Descr);

      // Diagram definitions are appended in this order: 16 in all without moisture and 37 with it.
      p.Results.AddDiagDef(new RSMeshDiagDef());
      p.Results.AddDiagDef(new RSEventListDef());
      
      p.Results.AddDiagDef(new RSEarlyFreezingMapDef());
      p.Results.AddDiagDef(new RSTMaxExceededMapDef());
      // Temperature, maturity and strength each get a pair: an animated colour map and a
      // depth-time colour map along MiddleCutAlongY, with both trailing arguments left null.
      p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat));
      p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY, null, null));
      p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat));
      p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY, null, null));
      p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat));
      p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY, null, null));
      // Moist mode adds the same pair of colour maps for five moisture quantities, which makes ten
      // more diagrams.
      if (p.IsMoist)
      {
        p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.RelativeHumidity, RSSourceCompTypeEnum.Heat));
        p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.RelativeHumidity, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY, null, null));
        p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.VaporContent, RSSourceCompTypeEnum.Heat));
        p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.VaporContent, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY, null, null));
        p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.VaporPressure, RSSourceCompTypeEnum.Heat));
        p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.VaporPressure, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY, null, null));
        p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.WaterEvap, RSSourceCompTypeEnum.Heat));
        p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.WaterEvap, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY, null, null));
        p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.WaterNonEvap, RSSourceCompTypeEnum.Heat));
        p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.WaterNonEvap, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY, null, null));
      }

      // Reused for every curve diagram below; each instance is filled and handed to AddDiagDef
      // before the variable is reassigned.
      RSCurveDiagDef rscd;

      // Block statistics use Min, Max and Ave for bl1 but only Ave for bl2. In moist mode, the
      // temperature diagram alone also gets the depth-20 curve with the true flag.
      rscd = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
      if (p.IsMoist)
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 20, true));
      rscd.ListDefs.Add(new RSBlockCurveDef(bl1, RSMinMaxAveEnum.Min));
      rscd.ListDefs.Add(new RSBlockCurveDef(bl1, RSMinMaxAveEnum.Max));
      rscd.ListDefs.Add(new RSBlockCurveDef(bl1, RSMinMaxAveEnum.Ave));
      rscd.ListDefs.Add(new RSBlockCurveDef(bl2, RSMinMaxAveEnum.Ave));
      p.Results.AddDiagDef(rscd);
      rscd = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
      rscd.ListDefs.Add(new RSBlockCurveDef(bl1, RSMinMaxAveEnum.Min));
      rscd.ListDefs.Add(new RSBlockCurveDef(bl1, RSMinMaxAveEnum.Max));
      rscd.ListDefs.Add(new RSBlockCurveDef(bl1, RSMinMaxAveEnum.Ave));
      rscd.ListDefs.Add(new RSBlockCurveDef(bl2, RSMinMaxAveEnum.Ave));
      p.Results.AddDiagDef(rscd);
      rscd = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
      rscd.ListDefs.Add(new RSBlockCurveDef(bl1, RSMinMaxAveEnum.Min));
      rscd.ListDefs.Add(new RSBlockCurveDef(bl1, RSMinMaxAveEnum.Max));
      rscd.ListDefs.Add(new RSBlockCurveDef(bl1, RSMinMaxAveEnum.Ave));
      rscd.ListDefs.Add(new RSBlockCurveDef(bl2, RSMinMaxAveEnum.Ave));
      p.Results.AddDiagDef(rscd);

      // Measurement comparison diagrams exist only without moisture. Each of m1–m3 is added once
      // with false and once with true, and the air channel m4 appears only in the temperature
      // diagram, with false.
      if (!p.IsMoist)
      {
        rscd = new RSCurveDiagDef(Xlator.X("Mätdata jmf. simulering"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
        rscd.ListDefs.Add(new RSChannelCurveDef(m1, false));
        rscd.ListDefs.Add(new RSChannelCurveDef(m1, true));
        rscd.ListDefs.Add(new RSChannelCurveDef(m2, false));
        rscd.ListDefs.Add(new RSChannelCurveDef(m2, true));
        rscd.ListDefs.Add(new RSChannelCurveDef(m3, false));
        rscd.ListDefs.Add(new RSChannelCurveDef(m3, true));
        rscd.ListDefs.Add(new RSChannelCurveDef(m4, false));
        p.Results.AddDiagDef(rscd);
        rscd = new RSCurveDiagDef(Xlator.X("Mätdata jmf. simulering"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
        rscd.ListDefs.Add(new RSChannelCurveDef(m1, false));
        rscd.ListDefs.Add(new RSChannelCurveDef(m1, true));
        rscd.ListDefs.Add(new RSChannelCurveDef(m2, false));
        rscd.ListDefs.Add(new RSChannelCurveDef(m2, true));
        rscd.ListDefs.Add(new RSChannelCurveDef(m3, false));
        rscd.ListDefs.Add(new RSChannelCurveDef(m3, true));
        p.Results.AddDiagDef(rscd);
        rscd = new RSCurveDiagDef(Xlator.X("Mätdata jmf. simulering"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
        rscd.ListDefs.Add(new RSChannelCurveDef(m1, false));
        rscd.ListDefs.Add(new RSChannelCurveDef(m1, true));
        rscd.ListDefs.Add(new RSChannelCurveDef(m2, false));
        rscd.ListDefs.Add(new RSChannelCurveDef(m2, true));
        rscd.ListDefs.Add(new RSChannelCurveDef(m3, false));
        rscd.ListDefs.Add(new RSChannelCurveDef(m3, true));
        p.Results.AddDiagDef(rscd);
      }
      // In moist mode, each quantity gets a curve diagram at eight depths of bl1 (1, 10, 20, 40,
      // 60, 80, 90 and 99), built the same way for every quantity.
      if (p.IsMoist)
      {
        rscd = new RSCurveDiagDef(Xlator.X("Olika djup"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 1));
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 10));
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 20));
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 40));
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 60));
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 80));
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 90));
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 99));
        p.Results.AddDiagDef(rscd);
        rscd = new RSCurveDiagDef(Xlator.X("Olika djup"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 1));
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 10));
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 20));
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 40));
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 60));
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 80));
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 90));
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 99));
        p.Results.AddDiagDef(rscd);
        rscd = new RSCurveDiagDef(Xlator.X("Olika djup"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 1));
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 10));
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 20));
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 40));
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 60));
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 80));
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 90));
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 99));
        p.Results.AddDiagDef(rscd);
        // The moisture quantities get a block diagram that also carries Min and Max for bl2, plus
        // the depth-20 curve with the true flag, unlike the three heat quantities above.
        rscd = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel/ekv. djup"), RSResultValueTypeEnum.RelativeHumidity, RSSourceCompTypeEnum.Heat);
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 20, true));
        rscd.ListDefs.Add(new RSBlockCurveDef(bl1, RSMinMaxAveEnum.Min));
        rscd.ListDefs.Add(new RSBlockCurveDef(bl1, RSMinMaxAveEnum.Max));
        rscd.ListDefs.Add(new RSBlockCurveDef(bl1, RSMinMaxAveEnum.Ave));
        rscd.ListDefs.Add(new RSBlockCurveDef(bl2, RSMinMaxAveEnum.Min));
        rscd.ListDefs.Add(new RSBlockCurveDef(bl2, RSMinMaxAveEnum.Max));
        rscd.ListDefs.Add(new RSBlockCurveDef(bl2, RSMinMaxAveEnum.Ave));
        p.Results.AddDiagDef(rscd);
        rscd = new RSCurveDiagDef(Xlator.X("Olika djup"), RSResultValueTypeEnum.RelativeHumidity, RSSourceCompTypeEnum.Heat);
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 1));
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 10));
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 20));
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 40));
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 60));
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 80));
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 90));
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 99));
        p.Results.AddDiagDef(rscd);
        rscd = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel/ekv. djup"), RSResultValueTypeEnum.VaporContent, RSSourceCompTypeEnum.Heat);
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 20, true));
        rscd.ListDefs.Add(new RSBlockCurveDef(bl1, RSMinMaxAveEnum.Min));
        rscd.ListDefs.Add(new RSBlockCurveDef(bl1, RSMinMaxAveEnum.Max));
        rscd.ListDefs.Add(new RSBlockCurveDef(bl1, RSMinMaxAveEnum.Ave));
        rscd.ListDefs.Add(new RSBlockCurveDef(bl2, RSMinMaxAveEnum.Min));
        rscd.ListDefs.Add(new RSBlockCurveDef(bl2, RSMinMaxAveEnum.Max));
        rscd.ListDefs.Add(new RSBlockCurveDef(bl2, RSMinMaxAveEnum.Ave));
        p.Results.AddDiagDef(rscd);
        rscd = new RSCurveDiagDef(Xlator.X("Olika djup"), RSResultValueTypeEnum.VaporContent, RSSourceCompTypeEnum.Heat);
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 1));
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 10));
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 20));
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 40));
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 60));
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 80));
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 90));
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 99));
        p.Results.AddDiagDef(rscd);
        rscd = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel/ekv. djup"), RSResultValueTypeEnum.VaporPressure, RSSourceCompTypeEnum.Heat);
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 20, true));
        rscd.ListDefs.Add(new RSBlockCurveDef(bl1, RSMinMaxAveEnum.Min));
        rscd.ListDefs.Add(new RSBlockCurveDef(bl1, RSMinMaxAveEnum.Max));
        rscd.ListDefs.Add(new RSBlockCurveDef(bl1, RSMinMaxAveEnum.Ave));
        rscd.ListDefs.Add(new RSBlockCurveDef(bl2, RSMinMaxAveEnum.Min));
        rscd.ListDefs.Add(new RSBlockCurveDef(bl2, RSMinMaxAveEnum.Max));
        rscd.ListDefs.Add(new RSBlockCurveDef(bl2, RSMinMaxAveEnum.Ave));
        p.Results.AddDiagDef(rscd);
        rscd = new RSCurveDiagDef(Xlator.X("Olika djup"), RSResultValueTypeEnum.VaporPressure, RSSourceCompTypeEnum.Heat);
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 1));
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 10));
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 20));
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 40));
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 60));
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 80));
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 90));
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 99));
        p.Results.AddDiagDef(rscd);
        rscd = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel/ekv. djup"), RSResultValueTypeEnum.WaterEvap, RSSourceCompTypeEnum.Heat);
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 20, true));
        rscd.ListDefs.Add(new RSBlockCurveDef(bl1, RSMinMaxAveEnum.Min));
        rscd.ListDefs.Add(new RSBlockCurveDef(bl1, RSMinMaxAveEnum.Max));
        rscd.ListDefs.Add(new RSBlockCurveDef(bl1, RSMinMaxAveEnum.Ave));
        rscd.ListDefs.Add(new RSBlockCurveDef(bl2, RSMinMaxAveEnum.Min));
        rscd.ListDefs.Add(new RSBlockCurveDef(bl2, RSMinMaxAveEnum.Max));
        rscd.ListDefs.Add(new RSBlockCurveDef(bl2, RSMinMaxAveEnum.Ave));
        p.Results.AddDiagDef(rscd);
        rscd = new RSCurveDiagDef(Xlator.X("Olika djup"), RSResultValueTypeEnum.WaterEvap, RSSourceCompTypeEnum.Heat);
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 1));
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 10));
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 20));
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 40));
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 60));
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 80));
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 90));
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 99));
        p.Results.AddDiagDef(rscd);
        rscd = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel/ekv. djup"), RSResultValueTypeEnum.WaterNonEvap, RSSourceCompTypeEnum.Heat);
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 20, true));
        rscd.ListDefs.Add(new RSBlockCurveDef(bl1, RSMinMaxAveEnum.Min));
        rscd.ListDefs.Add(new RSBlockCurveDef(bl1, RSMinMaxAveEnum.Max));
        rscd.ListDefs.Add(new RSBlockCurveDef(bl1, RSMinMaxAveEnum.Ave));
        rscd.ListDefs.Add(new RSBlockCurveDef(bl2, RSMinMaxAveEnum.Min));
        rscd.ListDefs.Add(new RSBlockCurveDef(bl2, RSMinMaxAveEnum.Max));
        rscd.ListDefs.Add(new RSBlockCurveDef(bl2, RSMinMaxAveEnum.Ave));
        p.Results.AddDiagDef(rscd);
        rscd = new RSCurveDiagDef(Xlator.X("Olika djup"), RSResultValueTypeEnum.WaterNonEvap, RSSourceCompTypeEnum.Heat);
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 1));
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 10));
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 20));
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 40));
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 60));
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 80));
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 90));
        rscd.ListDefs.Add(new RSDepthCurveDef(bl1, 99));
        p.Results.AddDiagDef(rscd);

        // The measurement-point humidity list is the last definition and is added only in moist
        // mode.
        p.Results.AddDiagDef(new RSMeasurementPointRHListDef());
      }

    }

  }
}

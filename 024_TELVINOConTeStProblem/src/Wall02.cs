/*
 * Init fills one TELVINOProblem2D with a wall of young concrete cast on an old concrete slab,
 * writing every object into p and keeping no state of its own. The order of steps matters. All
 * handlings are created first, because later steps fetch some of them by list index. The size
 * manager is set before any base point is made. Blocks exist before their bounds are looked up by
 * edge midpoint, and every bound is mapped before filling is recalculated and mesh size is
 * analysed. Diagram definitions come last and refer back to the blocks and measurement channels
 * built earlier.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.MiscNoSer; // Xlator
using TELVINO.ConTeSt.StructureGeometry;

namespace TELVINO.ConTeSt.Problem {
  /// <summary>
  /// The way we work is; Problem contains all static data (due to be serialisable). This class is
  /// just a data holder for the Init method. All data is put into the single Problem instance.
  /// </summary>
  public static class Wall02 {
    #region Public methods -----------------------------------------------------------------
    /// <summary>
    /// Initialise problem p.
    /// </summary>
    /// <param name="p"></param>
    public static void Init(TELVINOProblem2D p) {
      // init tmsym
      TMSymmetry tmSym = new TMSymmetry();
      // The same tmSym instance is kept locally so that later steps can register bound mappings on
      // it with tmSym.Add after it is stored on p.
      p.tmSymmetry = tmSym;

      // define casting description -----------------

      // define weather
      CDCableHandling cableHandling = new CDCableHandling(Xlator.XI("07a72dca-011c-48a2-98e5-6516338a35df", "Kabelhantering1"));
      // Cable and hole handlings are only added to their lists here; nothing later in Init assigns
      // them to a block or bound.
      p.Descr.ListCableHandling.Add(cableHandling);
      CDHoleHandling holeHandling = new CDHoleHandling(Xlator.XI("e9b0d0e9-4b79-489e-96ee-5508a3ed72b5", "Rörhantering1"));
      p.Descr.ListHoleHandling.Add(holeHandling);
      // The only weather created; its moisture flag comes from p.IsMoist, so p.IsMoist must
      // already be set before Init runs.
      CDWeather weather = new CDWeather(Xlator.XI("e7f64cef-3858-4eeb-821b-2115506ae312", "Vädret"), p.IsMoist);
      p.Descr.ListWeather.Add(weather);

      // defines BdHandling AbsBound handling
      CDBdHMoving moving = new CDBdHMoving(Xlator.XI("392324a8-13d8-481b-bf21-0b67667b2a98", "Rörlig gjutrand"));
      // moving is given no Weather here, unlike every boundary handling below it, and is later
      // attached only to the young block's MovingBound.
      moving.TempDiff = 5;
      p.Descr.ListBoundHandling.Add(moving);
      CDBdHBottomOldC bottom = new CDBdHBottomOldC(Xlator.XI("810fc861-c0a7-47ed-9d6e-9e6b91f6900e", "Undersida gammal betong"), false);
      // ListWeather[0] is taken to be the weather added just above, which holds only if
      // ListWeather was empty when Init started; the same precondition applies to every
      // ListWeather[0] below.
      bottom.Weather = p.Descr.ListWeather[0];
      // Every Weather or Handling assignment in Init is paired with Attach on the referenced
      // object's RefManager, so the referenced object learns about its referrer; change the two
      // together or they drift apart.
      p.Descr.ListWeather[0].RefManager.Attach(bottom);
      p.Descr.ListBoundHandling.Add(bottom);
      CDBdHTopYC topYC1 = new CDBdHTopYC(Xlator.XI("60b8d74c-f646-4622-a62c-07ab31ab6508", "Ovansida ung betong"), false);
      topYC1.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(topYC1);
      p.Descr.ListBoundHandling.Add(topYC1);
      // topOC1, topOC2 and topOC3 are later given to the left, middle and right top edges of the
      // old slab, in that order.
      CDBdHTopYC topOC1 = new CDBdHTopYC(Xlator.XI("1afcba63-421b-4f75-8d2c-af642f191d67", "Ovansida vänster gammal betong"), false);
      topOC1.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(topOC1);
      p.Descr.ListBoundHandling.Add(topOC1);
      CDBdHTopYC topOC2 = new CDBdHTopYC(Xlator.XI("a706bfbb-33ff-46ec-badd-fe6cc4983be6", "Ovansida mitt gammal betong"), false);
      topOC2.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(topOC2);
      p.Descr.ListBoundHandling.Add(topOC2);
      CDBdHTopYC topOC3 = new CDBdHTopYC(Xlator.XI("e78b435c-2089-49ea-98d5-8d645e932d80", "Ovansida höger gammal betong"), false);
      topOC3.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(topOC3);
      p.Descr.ListBoundHandling.Add(topOC3);
      // verYC1 and verYC2 are built with the same flags and differ only in name; they end up on
      // the wall's left and right faces.
      CDBdHVerticalYC verYC1 = new CDBdHVerticalYC(Xlator.XI("91a64376-6b8e-40c3-a446-ab0ea98215ba", "Vänster sida ung betong"), true, false);
      verYC1.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(verYC1);
      p.Descr.ListBoundHandling.Add(verYC1);
      CDBdHVerticalYC verYC2 = new CDBdHVerticalYC(Xlator.XI("1249f6e3-5bd7-4d88-a0ba-364c309ccb92", "Höger sida ung betong"), true, false);
      verYC2.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(verYC2);
      p.Descr.ListBoundHandling.Add(verYC2);

      // defines CDBlHandling block handlings
      p.Descr.ListBlockHandling.Add(new CDBlHOldConcrete(Xlator.XI("85c8756d-99e0-4da8-a635-cc5606c145c1", "Gammal betong"), CDSimTypeEnum.Temp));
      p.Descr.ListBlockHandling.Add(new CDBlHYoungConcrete(Xlator.XI("884a0928-2fb0-4415-97de-56ff82b50977", "Ung betong"), CDSimTypeEnum.Temp));

      // AddBasePoint resolves names such as "x1" or "y2" through this size manager, so it has to
      // be set before the first point is created.
      p.Geo.SizeManager = new SGSMWall02();

      // ---- id. points
      SGPoint p1 = p.Geo.AddBasePoint("x1", "y1", p.Geo.SizeManager);
      SGPoint p2 = p.Geo.AddBasePoint("x4", "y1", p.Geo.SizeManager);

      // The points form a grid in which x1 < x2 < x3 < x4 by their use: p1 and p2 lie on row y1,
      // p3 to p6 on row y2, and p7 and p8 on row y3, with the wall's x-range x2..x3 lying inside
      // the slab's x1..x4.
      SGPoint p3 = p.Geo.AddBasePoint("x1", "y2", p.Geo.SizeManager);
      SGPoint p4 = p.Geo.AddBasePoint("x2", "y2", p.Geo.SizeManager);
      SGPoint p5 = p.Geo.AddBasePoint("x3", "y2", p.Geo.SizeManager);
      SGPoint p6 = p.Geo.AddBasePoint("x4", "y2", p.Geo.SizeManager);

      SGPoint p7 = p.Geo.AddBasePoint("x2", "y3", p.Geo.SizeManager);
      SGPoint p8 = p.Geo.AddBasePoint("x3", "y3", p.Geo.SizeManager);

      // The old slab is the six-point outline p1, p2, p6, p5, p4, p3. Its top runs through p6, p5,
      // p4 and p3, so the top is split into three edges: right (p6–p5), middle (p5–p4) and left
      // (p4–p3).
      SGBlock old_b = p.AddBlock(new List<SGPoint> { p1, p2, p6, p5, p4, p3 });
      old_b.Name.GivenName = Xlator.XI("76022407-ee35-4923-adb2-791a0e89f453", "Bjälklag");
      // Indexing BlockMapping straight after AddBlock relies on AddBlock having created the
      // mapping entry for the new block.
      p.Descr.BlockMapping[old_b].IsYoungConcrete = false;
      p.Descr.BlockMapping[old_b].Handling = p.Descr.ListBlockHandling[0];
      // The block mapping is attached to its handling in the same way bounds are attached to
      // boundary handlings.
      p.Descr.BlockMapping[old_b].Handling.RefManager.Attach(p.Descr.BlockMapping[old_b]);

      // The wall rests on the slab's middle top edge, because p4 and p5 are shared by both blocks.
      // That shared edge is never looked up or given a handling in Init.
      SGBlock young_b = p.AddBlock(new List<SGPoint> { p4, p5, p8, p7 });
      young_b.Name.GivenName = Xlator.XI("bbecd45c-2f44-429c-837d-2dc3bdae65bb", "Vägg");
      p.Descr.BlockMapping[young_b].IsYoungConcrete = true;
      p.Descr.BlockMapping[young_b].Handling = p.Descr.ListBlockHandling[1];
      p.Descr.BlockMapping[young_b].Handling.RefManager.Attach(p.Descr.BlockMapping[young_b]);
      // Only the young block gets a filling type, which fits RecalcFilling being called once all
      // mappings are complete.
      p.Descr.BlockMapping[young_b].Filling.Type = CDFillingYC.FillingType.HeightSpeed;

      // Measurement channels
      SGMeasurementChannel ch1 = p.AddChannel("mx1", "my1", Xlator.XI("544cf3bf-c613-421a-955f-94e58434ef0d", "Nedre vänster ung betong"));
      // Channels ch1 to ch9 sit on a three-by-three grid of named coordinates mx1..mx3 by
      // my1..my3, with ch1 to ch3 on row my1, ch4 to ch6 on row my2 and ch7 to ch9 on row my3.
      SGMeasurementChannel ch2 = p.AddChannel("mx2", "my1", Xlator.XI("0b8f67f2-c494-4ece-a22f-bd4bf522dc53", "Nedre mitten ung betong"));
      SGMeasurementChannel ch3 = p.AddChannel("mx3", "my1", Xlator.XI("b0608b9d-1b88-4683-84ee-e9d6ca2f0205", "Nedre höger ung betong"));
      SGMeasurementChannel ch4 = p.AddChannel("mx1", "my2", Xlator.XI("e4caf5a7-035d-4537-9915-ee5e9528eafd", "Mitten vänster ung betong"));
      SGMeasurementChannel ch5 = p.AddChannel("mx2", "my2", Xlator.XI("eecb1469-6311-4f9e-a1ff-facf352ff54a", "Mitten mitten ung betong"));
      SGMeasurementChannel ch6 = p.AddChannel("mx3", "my2", Xlator.XI("570c562f-f5ab-42a9-ab44-fec66d059adf", "Mitten höger ung betong"));
      SGMeasurementChannel ch7 = p.AddChannel("mx1", "my3", Xlator.XI("f3012fca-efa2-490a-9318-6f6a6f179163", "Övre vänster ung betong"));
      SGMeasurementChannel ch8 = p.AddChannel("mx2", "my3", Xlator.XI("0f64c0ea-14a0-4e01-a0c5-e9c0e8076fe2", "Övre mitten ung betong"));
      SGMeasurementChannel ch9 = p.AddChannel("mx3", "my3", Xlator.XI("91a4a6c3-fee0-4ed1-a438-4434d069a496", "Övre höger ung betong"));
      // The air channel uses the overload that takes a channel type instead of coordinate names,
      // so it has no position in the section.
      SGMeasurementChannel air = p.AddChannel(SGMeasurementChannel.TypeEnum.Air, Xlator.XI("cfa64301-61fd-4e56-8b2c-1d7ed2aa85db", "Luft"));


      // id for Old concrete -------------------------------------
      SGBlockBound b1 = old_b.FindBound((p1 + p2) / 2d, 0.0005);
      // FindBound is given the midpoint of an edge's two endpoints with a tolerance of 0.0005.
      // With p1 at (0, 0) and p2 at (4, 0), for example, it searches near (2, 0) and picks the
      // bottom edge; a point placed on a corner could not tell two edges apart.
      b1.Name.GivenName = Xlator.XI("e4a6f20a-8b87-45a2-8611-ebb1c49d7cb7", "Undersida");
      // Bound mapping
      CDBlockBound m1 = p.Descr.BlockMapping[old_b].BoundMapping[b1];
      // Each mapped bound in Init gets NORMAL type, one handling, and an Attach back from that
      // handling.
      m1.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      m1.Handling = bottom;
      bottom.RefManager.Attach(m1);

      // a2
      SGBlockBound b2 = old_b.FindBound((p2 + p6) / 2d, 0.0005);
      // The slab's right side b2, and its left side b6 further down, are named but not mapped, so
      // their bound mappings keep whatever defaults AddBlock gave them.
      b2.Name.GivenName = Xlator.XI("736155b9-c706-4664-95ca-eb9d6629dc3d", "Höger sida");

      // a3
      SGBlockBound b3 = old_b.FindBound((p5 + p6) / 2d, 0.0005);
      // b3 is the right part of the slab's top, between p5 and p6, east of the wall.
      b3.Name.GivenName = Xlator.XI("6363d414-bc79-4c78-b1ca-ec3bd3f7d868", "Ovansida höger");
      // Bound mapping
      CDBlockBound m3 = p.Descr.BlockMapping[old_b].BoundMapping[b3];
      // m3, the right top bound, is registered with the left handling topOC1 and its own handling
      // topOC3. The wall's right side m8 is registered the same way, with verYC1 and verYC2.
      tmSym.Add(m3, topOC1, topOC3);
      m3.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      m3.Handling = topOC3;
      topOC3.RefManager.Attach(m3);

      // a4 
      SGBlockBound b4 = old_b.FindBound((p4 + p5) / 2d, 0.0005);
      b4.Name.GivenName = Xlator.XI("9536ef28-d3e0-4562-84b9-c26346ac4910", "Ovansida mitt");
      // Bound mapping
      CDBlockBound m4 = p.Descr.BlockMapping[old_b].BoundMapping[b4];
      // b4 is the slab's top edge under the wall, shared with the young block, and it gets its own
      // handling topOC2.
      m4.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      m4.Handling = topOC2;
      topOC2.RefManager.Attach(m4);

      // a5
      SGBlockBound b5 = old_b.FindBound((p3 + p4) / 2d, 0.0005);
      b5.Name.GivenName = Xlator.XI("dd6af13d-e3be-440b-8816-d75b56776e18", "Ovansida vänster");
      // Bound mapping
      CDBlockBound m5 = p.Descr.BlockMapping[old_b].BoundMapping[b5];
      m5.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      m5.Handling = topOC1;
      topOC1.RefManager.Attach(m5);

      // a6
      SGBlockBound b6 = old_b.FindBound((p1 + p3) / 2d, 0.0005);
      // Each block keeps its own bounds, so the slab's left side b6 and the wall's left side b7
      // can carry the same given name and still be separate objects.
      b6.Name.GivenName = Xlator.XI("0fa13447-0fbf-49ed-b6c0-c99518515a61", "Vänster sida");

      // id a7
      SGBlockBound b7 = young_b.FindBound((p4 + p7) / 2d, 0.0005);
      // FindBound is called on young_b here, so only the wall's own edges are searched.
      b7.Name.GivenName = Xlator.XI("9f61e5a1-54b4-40a3-afd1-dd4b2df91d97", "Vänster sida");
      // Bound mapping
      CDBlockBound m7 = p.Descr.BlockMapping[young_b].BoundMapping[b7];
      m7.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      m7.Handling = verYC1;
      verYC1.RefManager.Attach(m7);

      // id a8
      SGBlockBound b8 = young_b.FindBound((p5 + p8) / 2d, 0.0005);
      b8.Name.GivenName = Xlator.XI("c795a836-d127-4f2a-be02-1411eff0adbd", "Höger sida");
      // Bound mapping
      CDBlockBound m8 = p.Descr.BlockMapping[young_b].BoundMapping[b8];
      // Only m3 and m8, the right-hand bounds, are passed to tmSym; their left counterparts m5 and
      // m7 are not registered.
      tmSym.Add(m8, verYC1, verYC2);
      m8.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      m8.Handling = verYC2;
      verYC2.RefManager.Attach(m8);

      // id a9
      SGBlockBound b9 = young_b.FindBound((p7 + p8) / 2d, 0.0005);
      b9.Name.GivenName = Xlator.XI("8cbbfbac-a7b2-473b-9c5d-27cbba97b774", "Ovansida");
      // Bound mapping
      CDBlockBound m9 = p.Descr.BlockMapping[young_b].BoundMapping[b9];
      m9.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      m9.Handling = topYC1;
      topYC1.RefManager.Attach(m9);

      // The wall's moving bound is a separate object from its four edges and is the only place the
      // moving handling is used.
      p.Descr.BlockMapping[young_b].MovingBound.Handling = moving;
      moving.RefManager.Attach(p.Descr.BlockMapping[young_b].MovingBound);

      // Ensure filling is recalced, in case template has changed
      p.Descr.RecalcFilling();
      // Let the appearance of the bounds follow what CDHandling says about them
      p.Descr.CheckBoundVisibility(false);

      // Analyse mesh size before variable handling
      p.MeshSize.Analyze(p.Descr);

      // Add diagrams ----------------------
      p.Results.AddDiagDef(new RSMeshDiagDef());
      // Diagram definitions are added in the order they appear here; Init does not sort them.
      p.Results.AddDiagDef(new RSEventListDef());
      // 2d
      p.Results.AddDiagDef(new RSEarlyFreezingMapDef());
      // 2d
      p.Results.AddDiagDef(new RSTMaxExceededMapDef());
      // 2d
      p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("08531552-b641-4930-8de2-08226e023346", "Animerad färgkarta"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat));
      // The three animated colour maps differ only in the result value type (temperature,
      // maturity, strength) and share the same display text.
      p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("135b11cb-5d50-4c30-87b2-00f30fdef2d2", "Animerad färgkarta"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat));
      p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("eb7eaabd-67a0-4733-94df-459b58d26484", "Animerad färgkarta"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat));
      // 3c
      RSCurveDiagDef curve3c1 = new RSCurveDiagDef(Xlator.XI("c87c6516-78f6-46a3-a515-23f77c7b1df1", "Blockens min/max/medel"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
      // The temperature curve covers min, max and average for both blocks, six curves in all. The
      // maturity and strength curves below cover only young_b, three curves each.
      curve3c1.ListDefs.Add(new RSBlockCurveDef(young_b, RSMinMaxAveEnum.Min));
      curve3c1.ListDefs.Add(new RSBlockCurveDef(young_b, RSMinMaxAveEnum.Max));
      curve3c1.ListDefs.Add(new RSBlockCurveDef(young_b, RSMinMaxAveEnum.Ave));
      curve3c1.ListDefs.Add(new RSBlockCurveDef(old_b, RSMinMaxAveEnum.Min));
      curve3c1.ListDefs.Add(new RSBlockCurveDef(old_b, RSMinMaxAveEnum.Max));
      curve3c1.ListDefs.Add(new RSBlockCurveDef(old_b, RSMinMaxAveEnum.Ave));
      p.Results.AddDiagDef(curve3c1);
      RSCurveDiagDef curve3c2 = new RSCurveDiagDef(Xlator.XI("ea4c1de5-cf28-46a3-b8e1-fc8c84c56384", "Blockens min/max/medel"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
      // Same block curves as curve3c1 minus the old slab, with maturity as the value type.
      curve3c2.ListDefs.Add(new RSBlockCurveDef(young_b, RSMinMaxAveEnum.Min));
      curve3c2.ListDefs.Add(new RSBlockCurveDef(young_b, RSMinMaxAveEnum.Max));
      curve3c2.ListDefs.Add(new RSBlockCurveDef(young_b, RSMinMaxAveEnum.Ave));
      p.Results.AddDiagDef(curve3c2);
      RSCurveDiagDef curve3c3 = new RSCurveDiagDef(Xlator.XI("423d1e09-da93-4102-bc8e-f2db8a84c1e1", "Blockens min/max/medel"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
      curve3c3.ListDefs.Add(new RSBlockCurveDef(young_b, RSMinMaxAveEnum.Min));
      curve3c3.ListDefs.Add(new RSBlockCurveDef(young_b, RSMinMaxAveEnum.Max));
      curve3c3.ListDefs.Add(new RSBlockCurveDef(young_b, RSMinMaxAveEnum.Ave));
      p.Results.AddDiagDef(curve3c3);
      RSCurveDiagDef curve3c4 = new RSCurveDiagDef(Xlator.XI("8d3888ae-4ad3-40f6-a121-4d4b225e0f98", "Mätdata jmf. simulering"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
      // Every channel curve is added twice, once with false and once with true, so ch1 to ch9 give
      // eighteen entries here.
      curve3c4.ListDefs.Add(new RSChannelCurveDef(ch1, false));
      curve3c4.ListDefs.Add(new RSChannelCurveDef(ch1, true));
      curve3c4.ListDefs.Add(new RSChannelCurveDef(ch2, false));
      curve3c4.ListDefs.Add(new RSChannelCurveDef(ch2, true));
      curve3c4.ListDefs.Add(new RSChannelCurveDef(ch3, false));
      curve3c4.ListDefs.Add(new RSChannelCurveDef(ch3, true));
      curve3c4.ListDefs.Add(new RSChannelCurveDef(ch4, false));
      curve3c4.ListDefs.Add(new RSChannelCurveDef(ch4, true));
      curve3c4.ListDefs.Add(new RSChannelCurveDef(ch5, false));
      curve3c4.ListDefs.Add(new RSChannelCurveDef(ch5, true));
      curve3c4.ListDefs.Add(new RSChannelCurveDef(ch6, false));
      curve3c4.ListDefs.Add(new RSChannelCurveDef(ch6, true));
      curve3c4.ListDefs.Add(new RSChannelCurveDef(ch7, false));
      curve3c4.ListDefs.Add(new RSChannelCurveDef(ch7, true));
      curve3c4.ListDefs.Add(new RSChannelCurveDef(ch8, false));
      curve3c4.ListDefs.Add(new RSChannelCurveDef(ch8, true));
      curve3c4.ListDefs.Add(new RSChannelCurveDef(ch9, false));
      curve3c4.ListDefs.Add(new RSChannelCurveDef(ch9, true));
      // The air channel appears only in the temperature diagram and only with false, bringing this
      // list to nineteen entries.
      curve3c4.ListDefs.Add(new RSChannelCurveDef(air, false));
      p.Results.AddDiagDef(curve3c4);
      RSCurveDiagDef curve3c5 = new RSCurveDiagDef(Xlator.XI("73b5194e-22d9-4a52-bdf8-3ee4fd874521", "Mätdata jmf. simulering"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
      // The maturity diagram repeats the eighteen entries for ch1 to ch9 and leaves out the air
      // channel.
      curve3c5.ListDefs.Add(new RSChannelCurveDef(ch1, false));
      curve3c5.ListDefs.Add(new RSChannelCurveDef(ch1, true));
      curve3c5.ListDefs.Add(new RSChannelCurveDef(ch2, false));
      curve3c5.ListDefs.Add(new RSChannelCurveDef(ch2, true));
      curve3c5.ListDefs.Add(new RSChannelCurveDef(ch3, false));
      curve3c5.ListDefs.Add(new RSChannelCurveDef(ch3, true));
      curve3c5.ListDefs.Add(new RSChannelCurveDef(ch4, false));
      curve3c5.ListDefs.Add(new RSChannelCurveDef(ch4, true));
      curve3c5.ListDefs.Add(new RSChannelCurveDef(ch5, false));
      curve3c5.ListDefs.Add(new RSChannelCurveDef(ch5, true));
      curve3c5.ListDefs.Add(new RSChannelCurveDef(ch6, false));
      curve3c5.ListDefs.Add(new RSChannelCurveDef(ch6, true));
      curve3c5.ListDefs.Add(new RSChannelCurveDef(ch7, false));
      curve3c5.ListDefs.Add(new RSChannelCurveDef(ch7, true));
      curve3c5.ListDefs.Add(new RSChannelCurveDef(ch8, false));
      curve3c5.ListDefs.Add(new RSChannelCurveDef(ch8, true));
      curve3c5.ListDefs.Add(new RSChannelCurveDef(ch9, false));
      curve3c5.ListDefs.Add(new RSChannelCurveDef(ch9, true));
      p.Results.AddDiagDef(curve3c5);
      RSCurveDiagDef curve3c6 = new RSCurveDiagDef(Xlator.XI("dcd42489-e77d-40a6-ac65-3eadc14e9801", "Mätdata jmf. simulering"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
      // The strength diagram has the same eighteen channel entries as the maturity one, also
      // without the air channel, and it is the last definition Init adds.
      curve3c6.ListDefs.Add(new RSChannelCurveDef(ch1, false));
      curve3c6.ListDefs.Add(new RSChannelCurveDef(ch1, true));
      curve3c6.ListDefs.Add(new RSChannelCurveDef(ch2, false));
      curve3c6.ListDefs.Add(new RSChannelCurveDef(ch2, true));
      curve3c6.ListDefs.Add(new RSChannelCurveDef(ch3, false));
      curve3c6.ListDefs.Add(new RSChannelCurveDef(ch3, true));
      curve3c6.ListDefs.Add(new RSChannelCurveDef(ch4, false));
      curve3c6.ListDefs.Add(new RSChannelCurveDef(ch4, true));
      curve3c6.ListDefs.Add(new RSChannelCurveDef(ch5, false));
      curve3c6.ListDefs.Add(new RSChannelCurveDef(ch5, true));
      curve3c6.ListDefs.Add(new RSChannelCurveDef(ch6, false));
      curve3c6.ListDefs.Add(new RSChannelCurveDef(ch6, true));
      curve3c6.ListDefs.Add(new RSChannelCurveDef(ch7, false));
      curve3c6.ListDefs.Add(new RSChannelCurveDef(ch7, true));
      curve3c6.ListDefs.Add(new RSChannelCurveDef(ch8, false));
      curve3c6.ListDefs.Add(new RSChannelCurveDef(ch8, true));
      curve3c6.ListDefs.Add(new RSChannelCurveDef(ch9, false));
      curve3c6.ListDefs.Add(new RSChannelCurveDef(ch9, true));
      p.Results.AddDiagDef(curve3c6);
    } // Init
    #endregion
  } // Wall02
} // ns TELVINO.ConTeSt.Problem

/*
 * Builds a complete two-block problem, a ground block with a young-concrete slab standing on it,
 * by filling the given TELVINOProblem2D in three phases: casting-description handlings, then
 * geometry with bound associations and mesh analysis, then result diagram definitions. Handlings
 * are created first so that blocks, bounds and the moving bound can be pointed at them. Each
 * handling assignment is paired with a RefManager.Attach on the handling that is referenced. IsPLS
 * switches between a stress variant (inner load, restraints, stress diagrams) and a variant with
 * measurement channels and measured-versus-simulated curves. Every step adds to p's lists rather
 * than replacing them.
 */
using System.Collections.Generic;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.StructureGeometry;

namespace TELVINO.ConTeSt.Problem {
  public static class Slab25b {
    /// <summary>
    /// Mutates p in place and returns nothing. The order of the regions matters: bounds can only be
    /// given handlings once the handlings exist, the mesh analysis reads the finished description,
    /// and the diagrams refer to blockMid and the channels created in the geometry phase.
    /// </summary>
    public static void Init(TELVINOProblem2D p) {
      #region Build casting description
      // Add new cable handling
      p.Descr.ListCableHandling.Add(new CDCableHandling(Xlator.XI("6215da89-fbff-43fb-a977-bb7d996d22b7", "Kabelhantering1")));
      // Add new hole handling
      p.Descr.ListHoleHandling.Add(new CDHoleHandling(Xlator.XI("d981a6e7-6fd1-4512-bf3a-0beae0504a69", "Rörhantering1")));
      // Add new weather
      p.Descr.ListWeather.Add(new CDWeather(Xlator.XI("caf573b2-6f16-4328-a9ed-58e1290d487c", "Vädret"), p.IsMoist));
      // Add new boundary handling conditions
      CDBdHMoving castingEdge = new CDBdHMoving(Xlator.XI("1b67cba3-efae-4e6b-a745-4a1b68e514da", "Rörlig gjutrand"));
      // TempDiff is the only setting changed on the moving casting-edge handling; it takes effect
      // once the handling is attached to the slab's moving bound near the end of the geometry
      // phase.
      castingEdge.TempDiff = 5.0;
      p.Descr.ListBoundHandling.Add(castingEdge);
      CDBdHTopYCGlatt topBoundGlatt = new CDBdHTopYCGlatt(Xlator.XI("ea16dd1d-0a6b-49af-bad7-1a4afcc05f79", "Ovansida ung betong glättning"), false);
      // ListWeather[0] is taken to be the weather added just above; if the list already held
      // entries before Init, all three weather-dependent bound handlings would get that earlier
      // weather instead.
      topBoundGlatt.Weather = p.Descr.ListWeather[0];
      // The weather's RefManager is told about every handling that references it, here and for the
      // two bound handlings below, so the reference is registered on both sides.
      p.Descr.ListWeather[0].RefManager.Attach(topBoundGlatt);
      p.Descr.ListBoundHandling.Add(topBoundGlatt);
      CDBdHVerticalYC boundVertical = new CDBdHVerticalYC(Xlator.XI("f649e1cc-5f38-4786-b663-e72144cc2d7b", "Vänster sida ung betong"), true, false);
      boundVertical.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(boundVertical);
      p.Descr.ListBoundHandling.Add(boundVertical);
      CDBdHTopYC boundTop = new CDBdHTopYC(Xlator.XI("b998ca33-a81b-4384-ba50-473d6e04ed7a", "Ovansida"), false);
      boundTop.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(boundTop);
      p.Descr.ListBoundHandling.Add(boundTop);
      // Constant non-air handling for the cut below the ground: a fixed heat transfer coefficient
      // of 1000 without layers and a fixed temperature of 6. It is later given only to the ground
      // block's bottom bound.
      CDBdHConstantNonAir boundConstBelow = new CDBdHConstantNonAir(Xlator.XI("aa8465ae-45f4-4470-8258-55b9ee76b1c2", "Mark undre snitt"));
      boundConstBelow.HTC.HTC = 1000.0;
      boundConstBelow.HTC.UseLayers = false;
      boundConstBelow.Temp = 6.0;
      p.Descr.ListBoundHandling.Add(boundConstBelow);
      // Add new block handling conditions
      CDBlHGround groundHandling = new CDBlHGround(Xlator.XI("1b11c6fa-9a02-4548-90f7-c830321957b0", "Mark"));
      // The young-concrete handling is built with the description's SimType, so it must be created
      // after SimType has its final value.
      CDBlHYoungConcrete concreteHandling = new CDBlHYoungConcrete(Xlator.XI("23758031-2a89-4e2f-a635-93d3e8f73507", "Ung betong"), p.Descr.SimType);
      // Ground handling is added before the concrete handling, so they sit in the list in that
      // order.
      p.Descr.ListBlockHandling.Add(groundHandling);
      p.Descr.ListBlockHandling.Add(concreteHandling);
      #endregion
      #region Build structure geometry
      // The size manager must be set before the base points, since every AddBasePoint call below
      // passes p.Geo.SizeManager together with the named coordinates.
      p.Geo.SizeManager = new SGSMSlab25b();
      // Add base points
      SGPoint p00 = p.Geo.AddBasePoint("x1", "y1", p.Geo.SizeManager);
      SGPoint p30 = p.Geo.AddBasePoint("x3", "y1", p.Geo.SizeManager);
      SGPoint p01 = p.Geo.AddBasePoint("x1", "y2", p.Geo.SizeManager);
      SGPoint p11 = p.Geo.AddBasePoint("x2", "y2", p.Geo.SizeManager);
      SGPoint p31 = p.Geo.AddBasePoint("x3", "y2", p.Geo.SizeManager);
      SGPoint p12 = p.Geo.AddBasePoint("x2", "y3", p.Geo.SizeManager);
      SGPoint p32 = p.Geo.AddBasePoint("x3", "y3", p.Geo.SizeManager);
      // Add blocks
      SGBlock blockBelow = p.AddBlock(new List<SGPoint>() { p00, p30, p31, p11, p01 });
      blockBelow.Name.GivenName = Xlator.XI("c09413d6-9abf-4e39-850c-33a3dcf810cf", "Mark");
      // The BlockMapping entry for a new block is indexed straight after AddBlock; the code relies
      // on AddBlock having created it.
      p.Descr.BlockMapping[blockBelow].IsYoungConcrete = false;
      p.Descr.BlockMapping[blockBelow].Handling = groundHandling;
      // The block handling's RefManager is attached to the block's mapping entry, matching the
      // Handling assignment just made.
      p.Descr.BlockMapping[blockBelow].Handling.RefManager.Attach(p.Descr.BlockMapping[blockBelow]);
      // Only the ground block gets a start-temperature type here; the slab keeps whatever its
      // mapping entry starts with.
      p.Descr.BlockMapping[blockBelow].StartTemp.TempType = CDStartTemp.StartTempType.GroundModel;
      // The slab outline p11, p31, p32, p12 spans x2 to x3 between y2 and y3 and rests on the
      // ground edge p11 to p31.
      SGBlock blockMid = p.AddBlock(new List<SGPoint>() { p11, p31, p32, p12 });
      blockMid.Name.GivenName = Xlator.XI("48d03962-09dc-4dcf-8d28-3ae0edc4b4dc", "Platta på mark");
      p.Descr.BlockMapping[blockMid].IsYoungConcrete = true;
      p.Descr.BlockMapping[blockMid].Handling = concreteHandling;
      p.Descr.BlockMapping[blockMid].Handling.RefManager.Attach(p.Descr.BlockMapping[blockMid]);
      // In the stress variant the slab's inner load is set to a constant one.
      if (p.IsPLS) {
        p.Descr.BlockMapping[blockMid].Stress.InnerLoad.SetToConstOne();
      }
      if (p.IsPLS) {
        // Restraints for the stress variant: translation and vertical rotation use Full,
        // horizontal rotation uses Factor with a NonZero limit, and all three are given 0.1.
        p.Descr.RestraintPLS.Translation.SetTo(CDRestraintPart.RestraintTypeEnum.Full, 0.1, CDRestraintPart.RestraintLimitTypeEnum.NoLimit);
        p.Descr.RestraintPLS.RotationVert.SetTo(CDRestraintPart.RestraintTypeEnum.Full, 0.1, CDRestraintPart.RestraintLimitTypeEnum.NoLimit);
        p.Descr.RestraintPLS.RotationHorz.SetTo(CDRestraintPart.RestraintTypeEnum.Factor, 0.1, CDRestraintPart.RestraintLimitTypeEnum.NonZero);
      }
      // Add measurement channels
      SGMeasurementChannel channel1 = null, channel2 = null, channel3 = null;
      SGMeasurementChannel channel4 = null, channel5 = null, channel6 = null;
      SGMeasurementChannel channelAir = null;
      if (!p.IsPLS) {
        // Six channels form a 2 by 3 grid of named positions, mx1 and mx2 against my1 to my3. The
        // seventh channel is an Air-type channel with no position.
        channel1 = p.AddChannel("mx1", "my1", Xlator.XI("6da85ea7-ec11-4beb-97e9-4aa032d1bf76", "Vänster kant undre ung betong"));
        channel2 = p.AddChannel("mx1", "my2", Xlator.XI("32ec0e50-9cbd-4916-b53b-feed57b2b0ab", "Vänster kant mitten ung betong"));
        channel3 = p.AddChannel("mx1", "my3", Xlator.XI("7f525591-5cc5-4963-aac4-2aa121f452d7", "Vänster kant övre ung betong"));
        channel4 = p.AddChannel("mx2", "my1", Xlator.XI("afbb82c7-d7c0-4812-b0f9-291b9c25be3d", "Högra snitt undre ung betong"));
        channel5 = p.AddChannel("mx2", "my2", Xlator.XI("be264820-a3f5-4433-9a43-8dc8a9bc6c85", "Högra snitt mitten ung betong"));
        channel6 = p.AddChannel("mx2", "my3", Xlator.XI("bbe15d65-57ae-4fec-84fd-478f8e46615b", "Högra snitt övre ung betong"));
        channelAir = p.AddChannel(SGMeasurementChannel.TypeEnum.Air, Xlator.XI("cd5989f4-3f6f-46cd-a8df-c395b07d7870", "Luft"));
      }
      // Associate bounds
      SGBlockBound belowBoundBottom1 = blockBelow.FindBound((p00 + p30) / 2.0, 0.0005);
      belowBoundBottom1.Name.GivenName = Xlator.XI("9eab3f03-ce4d-4032-85b8-23716a6d74d8", "Undre snitt");
      CDBlockBound belowBlockBound = p.Descr.BlockMapping[blockBelow].BoundMapping[belowBoundBottom1];
      belowBlockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      belowBlockBound.Handling = boundConstBelow;
      boundConstBelow.RefManager.Attach(belowBlockBound);
      // The left and right cuts of the ground are only named here; no handling is assigned to them
      // in this method.
      SGBlockBound belowBoundBottom2 = blockBelow.FindBound((p00 + p01) / 2.0, 0.0005);
      belowBoundBottom2.Name.GivenName = Xlator.XI("40fffc63-7151-47ff-83c0-711c5c08b611", "Vänster snitt");
      SGBlockBound belowBoundBottom3 = blockBelow.FindBound((p30 + p31) / 2.0, 0.0005);
      belowBoundBottom3.Name.GivenName = Xlator.XI("d231ef67-0438-464b-bc34-c743130c3b77", "Höger snitt");
      // Both parts of the ground's top, the exposed left part p01 to p11 and the part p11 to p31
      // under the slab, are given the same boundTop handling.
      SGBlockBound belowBoundTop1 = blockBelow.FindBound((p01 + p11) / 2.0, 0.0005);
      belowBoundTop1.Name.GivenName = Xlator.XI("ba8e0091-ea08-4fdd-8aba-66f5a2180656", "Ovansida vänster");
      CDBlockBound belowBlockBoundTop1 = p.Descr.BlockMapping[blockBelow].BoundMapping[belowBoundTop1];
      belowBlockBoundTop1.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      belowBlockBoundTop1.Handling = boundTop;
      boundTop.RefManager.Attach(belowBlockBoundTop1);
      SGBlockBound belowBoundTop2 = blockBelow.FindBound((p11 + p31) / 2.0, 0.0005);
      belowBoundTop2.Name.GivenName = Xlator.XI("edaa9c28-c8b5-4231-b4c9-fc7dc6060efb", "Ovansida höger");
      CDBlockBound belowBlockBoundTop2 = p.Descr.BlockMapping[blockBelow].BoundMapping[belowBoundTop2];
      belowBlockBoundTop2.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      belowBlockBoundTop2.Handling = boundTop;
      boundTop.RefManager.Attach(belowBlockBoundTop2);
      // The slab's left side, p11 to p12, gets the vertical young-concrete handling. Its right
      // side, p31 to p32, is named only.
      SGBlockBound blockBound1 = blockMid.FindBound((p11 + p12) / 2.0, 0.0005);
      blockBound1.Name.GivenName = Xlator.XI("8f655575-66f6-4cd2-825c-38fe6ea914a7", "Vänster sida");
      CDBlockBound midBlockBound1 = p.Descr.BlockMapping[blockMid].BoundMapping[blockBound1];
      midBlockBound1.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      midBlockBound1.Handling = boundVertical;
      boundVertical.RefManager.Attach(midBlockBound1);
      SGBlockBound blockBound2 = blockMid.FindBound((p31 + p32) / 2.0, 0.0005);
      blockBound2.Name.GivenName = Xlator.XI("4e5bbed8-1b21-4828-ada5-8e0aba88ed2e", "Höger snitt");
      // The slab's top, p12 to p32, is the only bound given the topBoundGlatt handling.
      SGBlockBound blockBound3 = blockMid.FindBound((p12 + p32) / 2.0, 0.0005);
      blockBound3.Name.GivenName = Xlator.XI("546d0407-f60d-4a27-8a5f-cddd55707829", "Ovansida");
      CDBlockBound blockMidTop = p.Descr.BlockMapping[blockMid].BoundMapping[blockBound3];
      blockMidTop.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      blockMidTop.Handling = topBoundGlatt;
      topBoundGlatt.RefManager.Attach(blockMidTop);
      // The moving bound is read from the slab's mapping entry rather than found by a midpoint. It
      // gets the casting-edge handling, and the handling's RefManager is attached to that same
      // bound.
      CDAbsBound movingBound = p.Descr.BlockMapping[blockMid].MovingBound;
      movingBound.Handling = castingEdge;
      castingEdge.RefManager.Attach(p.Descr.BlockMapping[blockMid].MovingBound);
      // RecalcFilling and the visibility check run only after every bound has its handling, so
      // they see the finished description.
      p.Descr.RecalcFilling();
      p.Descr.CheckBoundVisibility(false);
      #endregion
      // Mesh-size analysis reads the finished description, so it must come after the geometry
      // region and before any change that could alter blocks or bounds.
      p.MeshSize.Analyze(p.Descr);
      #region Build results
      // The mesh, event-list, early-freezing and maximum-temperature diagrams are added in both
      // variants. The crack-safety map is added only in the stress variant.
      p.Results.AddDiagDef(new RSMeshDiagDef());
      p.Results.AddDiagDef(new RSEventListDef());
      p.Results.AddDiagDef(new RSEarlyFreezingMapDef());
      p.Results.AddDiagDef(new RSTMaxExceededMapDef());
      if (p.IsPLS) p.Results.AddDiagDef(new RSCrackSafetyFailedMapDef());
      // Animated color maps for temperature, degree of hydration, and maturity
      p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("e7bff68c-5248-4ebc-ba9d-f75221e99010", "Animerad färgkarta"),
        RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat));
      // The three animated maps cover Temperature, Maturity and Strength, all taken from the Heat
      // computation.
      p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("f73a2f19-1293-4a5f-a08f-a3d7755b5c50", "Animerad färgkarta"),
        RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat));
      p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("d4546f35-4579-42d0-bf0d-ec76ebdfa380", "Animerad färgkarta"),
        RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat));
      // Curve type diagram for middle slab
      RSCurveDiagDef curvDiag = new RSCurveDiagDef(Xlator.XI("0c5ddfb0-c1f6-4b65-bd8a-1e19531ee33b", "Blockens min/max/medel"),
        RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
      // Min, max and average curves are defined only for the slab; the ground block gets no block
      // curves.
      curvDiag.ListDefs.Add(new RSBlockCurveDef(blockMid, RSMinMaxAveEnum.Min));
      curvDiag.ListDefs.Add(new RSBlockCurveDef(blockMid, RSMinMaxAveEnum.Max));
      curvDiag.ListDefs.Add(new RSBlockCurveDef(blockMid, RSMinMaxAveEnum.Ave));
      // curvDiag is added before it is reassigned, so each diagram keeps its own RSCurveDiagDef
      // and its own ListDefs.
      p.Results.AddDiagDef(curvDiag);
      curvDiag = new RSCurveDiagDef(Xlator.XI("b41c14ae-9e73-40c5-b991-8607d9b3aa4f", "Blockens min/max/medel"),
        RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
      curvDiag.ListDefs.Add(new RSBlockCurveDef(blockMid, RSMinMaxAveEnum.Min));
      curvDiag.ListDefs.Add(new RSBlockCurveDef(blockMid, RSMinMaxAveEnum.Max));
      curvDiag.ListDefs.Add(new RSBlockCurveDef(blockMid, RSMinMaxAveEnum.Ave));
      p.Results.AddDiagDef(curvDiag);
      curvDiag = new RSCurveDiagDef(Xlator.XI("ab5c1cdc-1703-4cce-83b8-514c1f6d2a8c", "Blockens min/max/medel"),
        RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
      curvDiag.ListDefs.Add(new RSBlockCurveDef(blockMid, RSMinMaxAveEnum.Min));
      curvDiag.ListDefs.Add(new RSBlockCurveDef(blockMid, RSMinMaxAveEnum.Max));
      curvDiag.ListDefs.Add(new RSBlockCurveDef(blockMid, RSMinMaxAveEnum.Ave));
      p.Results.AddDiagDef(curvDiag);
      // Each of the six grid channels appears twice, once with false and once with true, in the
      // Temperature, Maturity and Strength diagrams. The air channel is added only once, with
      // false, and only to the Temperature diagram.
      if (!p.IsPLS) {
        // Curve type diagram comparing measurement data with simulation
        curvDiag = new RSCurveDiagDef(Xlator.XI("c12e5435-4f88-4ed7-8ecd-e7362cc199b3", "Mätdata jmf. simulering"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
        curvDiag.ListDefs.Add(new RSChannelCurveDef(channel1, false));
        curvDiag.ListDefs.Add(new RSChannelCurveDef(channel1, true));
        curvDiag.ListDefs.Add(new RSChannelCurveDef(channel2, false));
        curvDiag.ListDefs.Add(new RSChannelCurveDef(channel2, true));
        curvDiag.ListDefs.Add(new RSChannelCurveDef(channel3, false));
        curvDiag.ListDefs.Add(new RSChannelCurveDef(channel3, true));
        curvDiag.ListDefs.Add(new RSChannelCurveDef(channel4, false));
        curvDiag.ListDefs.Add(new RSChannelCurveDef(channel4, true));
        curvDiag.ListDefs.Add(new RSChannelCurveDef(channel5, false));
        curvDiag.ListDefs.Add(new RSChannelCurveDef(channel5, true));
        curvDiag.ListDefs.Add(new RSChannelCurveDef(channel6, false));
        curvDiag.ListDefs.Add(new RSChannelCurveDef(channel6, true));
        curvDiag.ListDefs.Add(new RSChannelCurveDef(channelAir, false));
        p.Results.AddDiagDef(curvDiag);
        curvDiag = new RSCurveDiagDef(Xlator.XI("4cbf8989-5372-46e7-8812-af1ce99c1cfa", "Mätdata jmf. simulering"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
        curvDiag.ListDefs.Add(new RSChannelCurveDef(channel1, false));
        curvDiag.ListDefs.Add(new RSChannelCurveDef(channel1, true));
        curvDiag.ListDefs.Add(new RSChannelCurveDef(channel2, false));
        curvDiag.ListDefs.Add(new RSChannelCurveDef(channel2, true));
        curvDiag.ListDefs.Add(new RSChannelCurveDef(channel3, false));
        curvDiag.ListDefs.Add(new RSChannelCurveDef(channel3, true));
        curvDiag.ListDefs.Add(new RSChannelCurveDef(channel4, false));
        curvDiag.ListDefs.Add(new RSChannelCurveDef(channel4, true));
        curvDiag.ListDefs.Add(new RSChannelCurveDef(channel5, false));
        curvDiag.ListDefs.Add(new RSChannelCurveDef(channel5, true));
        curvDiag.ListDefs.Add(new RSChannelCurveDef(channel6, false));
        curvDiag.ListDefs.Add(new RSChannelCurveDef(channel6, true));
        p.Results.AddDiagDef(curvDiag);
        curvDiag = new RSCurveDiagDef(Xlator.XI("2044b691-77cc-4aee-ab04-c4c952a27d1b", "Mätdata jmf. simulering"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
        curvDiag.ListDefs.Add(new RSChannelCurveDef(channel1, false));
        curvDiag.ListDefs.Add(new RSChannelCurveDef(channel1, true));
        curvDiag.ListDefs.Add(new RSChannelCurveDef(channel2, false));
        curvDiag.ListDefs.Add(new RSChannelCurveDef(channel2, true));
        curvDiag.ListDefs.Add(new RSChannelCurveDef(channel3, false));
        curvDiag.ListDefs.Add(new RSChannelCurveDef(channel3, true));
        curvDiag.ListDefs.Add(new RSChannelCurveDef(channel4, false));
        curvDiag.ListDefs.Add(new RSChannelCurveDef(channel4, true));
        curvDiag.ListDefs.Add(new RSChannelCurveDef(channel5, false));
        curvDiag.ListDefs.Add(new RSChannelCurveDef(channel5, true));
        curvDiag.ListDefs.Add(new RSChannelCurveDef(channel6, false));
        curvDiag.ListDefs.Add(new RSChannelCurveDef(channel6, true));
        p.Results.AddDiagDef(curvDiag);
      }
      // In the stress variant, each of the five stress-computation value types (Stress,
      // StressRatio, Strain, StrainRatio and EffectiveEmodulus) gets an animated map plus a slab
      // min/max/average curve diagram. TensileStrength gets a sixth such pair.
      if (p.IsPLS) {
        // These labels use Xlator.X with text alone, unlike the Xlator.XI calls above that also
        // pass a key string.
        p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.Stress, RSSourceCompTypeEnum.Stress));
        curvDiag = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.Stress, RSSourceCompTypeEnum.Stress);
        curvDiag.ListDefs.Add(new RSBlockCurveDef(blockMid, RSMinMaxAveEnum.Min));
        curvDiag.ListDefs.Add(new RSBlockCurveDef(blockMid, RSMinMaxAveEnum.Max));
        curvDiag.ListDefs.Add(new RSBlockCurveDef(blockMid, RSMinMaxAveEnum.Ave));
        p.Results.AddDiagDef(curvDiag);
        p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.StressRatio, RSSourceCompTypeEnum.Stress));
        curvDiag = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.StressRatio, RSSourceCompTypeEnum.Stress);
        curvDiag.ListDefs.Add(new RSBlockCurveDef(blockMid, RSMinMaxAveEnum.Min));
        curvDiag.ListDefs.Add(new RSBlockCurveDef(blockMid, RSMinMaxAveEnum.Max));
        curvDiag.ListDefs.Add(new RSBlockCurveDef(blockMid, RSMinMaxAveEnum.Ave));
        p.Results.AddDiagDef(curvDiag);
        p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.Strain, RSSourceCompTypeEnum.Stress));
        curvDiag = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.Strain, RSSourceCompTypeEnum.Stress);
        curvDiag.ListDefs.Add(new RSBlockCurveDef(blockMid, RSMinMaxAveEnum.Min));
        curvDiag.ListDefs.Add(new RSBlockCurveDef(blockMid, RSMinMaxAveEnum.Max));
        curvDiag.ListDefs.Add(new RSBlockCurveDef(blockMid, RSMinMaxAveEnum.Ave));
        p.Results.AddDiagDef(curvDiag);
        p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.StrainRatio, RSSourceCompTypeEnum.Stress));
        curvDiag = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.StrainRatio, RSSourceCompTypeEnum.Stress);
        curvDiag.ListDefs.Add(new RSBlockCurveDef(blockMid, RSMinMaxAveEnum.Min));
        curvDiag.ListDefs.Add(new RSBlockCurveDef(blockMid, RSMinMaxAveEnum.Max));
        curvDiag.ListDefs.Add(new RSBlockCurveDef(blockMid, RSMinMaxAveEnum.Ave));
        p.Results.AddDiagDef(curvDiag);
        p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.EffectiveEmodulus, RSSourceCompTypeEnum.Stress));
        curvDiag = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.EffectiveEmodulus, RSSourceCompTypeEnum.Stress);
        curvDiag.ListDefs.Add(new RSBlockCurveDef(blockMid, RSMinMaxAveEnum.Min));
        curvDiag.ListDefs.Add(new RSBlockCurveDef(blockMid, RSMinMaxAveEnum.Max));
        curvDiag.ListDefs.Add(new RSBlockCurveDef(blockMid, RSMinMaxAveEnum.Ave));
        p.Results.AddDiagDef(curvDiag);
        // TensileStrength closes the stress diagram list; the curve diagram again covers only
        // blockMid, using the same min, max and average order as every other block curve diagram.
        p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.TensileStrength, RSSourceCompTypeEnum.Stress));
        curvDiag = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.TensileStrength, RSSourceCompTypeEnum.Stress);
        curvDiag.ListDefs.Add(new RSBlockCurveDef(blockMid, RSMinMaxAveEnum.Min));
        curvDiag.ListDefs.Add(new RSBlockCurveDef(blockMid, RSMinMaxAveEnum.Max));
        curvDiag.ListDefs.Add(new RSBlockCurveDef(blockMid, RSMinMaxAveEnum.Ave));
        p.Results.AddDiagDef(curvDiag);
      }
      #endregion
    }
  }
}

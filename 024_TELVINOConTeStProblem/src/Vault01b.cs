/*
 * Sets up a complete casting problem on the passed TELVINOProblem2D. It registers one weather,
 * twelve boundary handlings and four block handlings, places fourteen base points by named
 * size-manager coordinates, and joins them into ground, slab, wall and Valve blocks. Each block
 * and selected block edges then get a handling, and every such reference is paired with an Attach
 * call on the referenced object's RefManager. Once the description is complete it is recalculated,
 * checked for bound visibility and analysed for mesh size, and result diagram definitions are
 * added. When p.IsPLS is true, stress flags, loads, restraints and extra stress diagrams are added
 * as well.
 */
using System.Collections.Generic;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.StructureGeometry;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.Mesh;

namespace TELVINO.ConTeSt.Problem
{
    /// <summary>
    /// Holds only Init and keeps no state of its own; everything it builds is stored on the problem
    /// passed in.
    /// </summary>
    public static class Vault01b
    {
        /// <summary>
        /// Indexes of the block handlings in the order Init adds them to ListBlockHandling.
        /// </summary>
        enum enumCDBlockHandling { Ground, SlabOnGround, Wall, Valve }

        /// <summary>
        /// Appends to p's lists rather than replacing them, yet reads back the weather as
        /// ListWeather[0] and block handlings by enum index, so it assumes those lists start empty.
        /// Steps run in dependency order: handlings before the blocks and bounds that refer to
        /// them, blocks before FindBound on their edges, and the finished description before
        /// RecalcFilling, mesh analysis and result definitions.
        /// </summary>
        public static void Init(TELVINOProblem2D p)
        {
            p.Descr.ListCableHandling.Add(new CDCableHandling(Xlator.X("Kabelhantering1")));
            p.Descr.ListHoleHandling.Add(new CDHoleHandling(Xlator.X("Rörhantering1")));

            // The only weather entry; all ten weather-linked boundary handlings below read it as
            // ListWeather[0], so inserting another weather ahead of it would redirect all of them.
            p.Descr.ListWeather.Add(new CDWeather(Xlator.X("Vädret"), p.IsMoist));

            // Moving boundary handling with TempDiff 5; it is linked to no edge, only to the Valve
            // block's MovingBound near the end of Init.
            CDBdHMoving movingBoundHandling = new CDBdHMoving(Xlator.X("Rörlig gjutrand"));
            movingBoundHandling.TempDiff = 5;
            p.Descr.ListBoundHandling.Add(movingBoundHandling);
            // Constant handling for the ground block's bottom edge p1 to p2, with HTC 1000,
            // UseLayers off and Temp 6; unlike the handlings that follow, it is given no Weather.
            CDBdHConstantNonAir groundBoundHandling = new CDBdHConstantNonAir(Xlator.X("Mark undre snitt"));
            groundBoundHandling.HTC.HTC = 1000;
            groundBoundHandling.HTC.UseLayers = false;
            groundBoundHandling.Temp = 6;
            p.Descr.ListBoundHandling.Add(groundBoundHandling);
            // The next ten handlings all repeat one pattern: create it, set Weather to the shared
            // weather and Attach it to that weather's RefManager, then add it to
            // ListBoundHandling. Keep the Attach whenever Weather is set, so the weather's
            // RefManager knows every handling that refers to it. This one serves the ground's top
            // edge p3 to p4.
            CDBdHTopYC boundHandlerGroundTop1 = new CDBdHTopYC(Xlator.X("Ovansida mark"), false);
            boundHandlerGroundTop1.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(boundHandlerGroundTop1);
            p.Descr.ListBoundHandling.Add(boundHandlerGroundTop1);
            // Serves the slab's top-right edge p7 to p8.
            CDBdHTopYC boundHandlerSlabGroundTop = new CDBdHTopYC(Xlator.X("Ovansida höger platta på mark"), false);
            boundHandlerSlabGroundTop.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(boundHandlerSlabGroundTop);
            p.Descr.ListBoundHandling.Add(boundHandlerSlabGroundTop);
            // Despite the variable name, this handling goes on the slab's top-left edge p6 to p7,
            // not on the ground block.
            CDBdHTopYC boundHandlerGroundTop2 = new CDBdHTopYC(Xlator.X("Ovansida vänster platta på mark"), false);
            boundHandlerGroundTop2.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(boundHandlerGroundTop2);
            p.Descr.ListBoundHandling.Add(boundHandlerGroundTop2);
            // Serves the slab's left side p4 to p6.
            CDBdHVertical boundHandlerSlabGroundSideL = new CDBdHVertical(Xlator.X("Vänster sida platta på mark"), false);
            boundHandlerSlabGroundSideL.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(boundHandlerSlabGroundSideL);
            p.Descr.ListBoundHandling.Add(boundHandlerSlabGroundSideL);
            // Serves the wall's top edge p10 to p11.
            CDBdHTopYC boundHandlerWallTop1 = new CDBdHTopYC(Xlator.X("Ovansida vägg"), false);
            boundHandlerWallTop1.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(boundHandlerWallTop1);
            p.Descr.ListBoundHandling.Add(boundHandlerWallTop1);
            // Serves only the lower part of the wall's left side, p6 to p9; the upper part copies
            // a Valve bound instead.
            CDBdHVertical boundHandlerWallSideL = new CDBdHVertical(Xlator.X("Vänster sida vägg"), false);
            boundHandlerWallSideL.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(boundHandlerWallSideL);
            p.Descr.ListBoundHandling.Add(boundHandlerWallSideL);
            // Serves the wall's whole right side p7 to p11.
            CDBdHVertical boundHandlerWallSideR = new CDBdHVertical(Xlator.X("Höger sida vägg"), false);
            boundHandlerWallSideR.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(boundHandlerWallSideR);
            p.Descr.ListBoundHandling.Add(boundHandlerWallSideR);
            // Serves the Valve's underside p11 to p12, the part that lies beyond the wall.
            CDBdHBottomYC boundHandlerValveBottom = new CDBdHBottomYC(Xlator.X("Undersida valv"), false);
            boundHandlerValveBottom.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(boundHandlerValveBottom);
            p.Descr.ListBoundHandling.Add(boundHandlerValveBottom);
            // The only CDBdHVerticalYC here and the only handling built with true as well as
            // false; it serves the Valve's left side p10 to p13, which the wall's upper left bound
            // also copies.
            CDBdHVerticalYC boundHandlerValveSideL = new CDBdHVerticalYC(Xlator.X("Vänster sida valv"), true, false);
            boundHandlerValveSideL.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(boundHandlerValveSideL);
            p.Descr.ListBoundHandling.Add(boundHandlerValveSideL);
            // Serves the Valve's top edge p13 to p14.
            CDBdHTopYC boundHandlerValveTop = new CDBdHTopYC(Xlator.X("Ovansida valv"), false);
            boundHandlerValveTop.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(boundHandlerValveTop);
            p.Descr.ListBoundHandling.Add(boundHandlerValveTop);

            // These four adds must stay in the order of enumCDBlockHandling, since blocks below
            // fetch their handling by casting that enum to an index; for example SlabOnGround
            // casts to 1 and picks the old-concrete slab handling. The three concrete handlings
            // also take p.Descr.SimType.
            p.Descr.ListBlockHandling.Add(new CDBlHGround(Xlator.X("Mark")));
            p.Descr.ListBlockHandling.Add(new CDBlHOldConcrete(Xlator.X("Gammal betong platta på mark"), p.Descr.SimType));
            p.Descr.ListBlockHandling.Add(new CDBlHOldConcrete(Xlator.X("Gammal betong vägg"), p.Descr.SimType));
            p.Descr.ListBlockHandling.Add(new CDBlHYoungConcrete(Xlator.X("Ung betong valv"), p.Descr.SimType));

            // Base points are given as pairs of coordinate names, resolved through this size
            // manager, so the layout changes with the names' values rather than with numbers in
            // this method.
            p.Geo.SizeManager = new SGSMVault01b();
            // Point grid: p1 and p2 lie on y1; p3, p4 and p5 on y2; p6, p7 and p8 on y3; p9 on y4;
            // p10, p11 and p12 on y5; p13 and p14 on y6. Neighbouring blocks share points so they
            // meet along common edges, and p4, p7, p9 and p11 split long edges so each part can be
            // its own bound.
            SGPoint p1 = p.Geo.AddBasePoint("x1", "y1", p.Geo.SizeManager);
            SGPoint p2 = p.Geo.AddBasePoint("x4", "y1", p.Geo.SizeManager);
            SGPoint p3 = p.Geo.AddBasePoint("x1", "y2", p.Geo.SizeManager);
            SGPoint p4 = p.Geo.AddBasePoint("x2", "y2", p.Geo.SizeManager);
            SGPoint p5 = p.Geo.AddBasePoint("x4", "y2", p.Geo.SizeManager);
            SGPoint p6 = p.Geo.AddBasePoint("x2", "y3", p.Geo.SizeManager);
            SGPoint p7 = p.Geo.AddBasePoint("x3", "y3", p.Geo.SizeManager);
            SGPoint p8 = p.Geo.AddBasePoint("x4", "y3", p.Geo.SizeManager);
            SGPoint p9 = p.Geo.AddBasePoint("x2", "y4", p.Geo.SizeManager);
            SGPoint p10 = p.Geo.AddBasePoint("x2", "y5", p.Geo.SizeManager);
            SGPoint p11 = p.Geo.AddBasePoint("x3", "y5", p.Geo.SizeManager);
            SGPoint p12 = p.Geo.AddBasePoint("x4", "y5", p.Geo.SizeManager);
            SGPoint p13 = p.Geo.AddBasePoint("x2", "y6", p.Geo.SizeManager);
            SGPoint p14 = p.Geo.AddBasePoint("x4", "y6", p.Geo.SizeManager);

            // Ground polygon spanning x1 to x4 between y1 and y2; p4 on its top edge divides that
            // edge into p3 to p4, which gets a weather top handling, and p4 to p5, which the slab
            // sits on.
            SGBlock blockGround = p.AddBlock(new List<SGPoint> { p1, p2, p5, p4, p3 });
            blockGround.Name.GivenName = Xlator.X("Mark");
            // BlockMapping returns the description entry for a block AddBlock has just created;
            // ground and the two old-concrete blocks are marked not young.
            p.Descr.BlockMapping[blockGround].IsYoungConcrete = false;
            p.Descr.BlockMapping[blockGround].Handling = p.Descr.ListBlockHandling[(int)enumCDBlockHandling.Ground];
            // Each Handling assignment is paired with an Attach of the block description on that
            // handling's RefManager; the same pairing follows every Handling, Weather and
            // CopyBoundary link in Init.
            p.Descr.BlockMapping[blockGround].Handling.RefManager.Attach(p.Descr.BlockMapping[blockGround]);
            // Only the ground block sets a start-temperature type, GroundModel.
            p.Descr.BlockMapping[blockGround].StartTemp.TempType = CDStartTemp.StartTempType.GroundModel;
            // Slab polygon spanning x2 to x4 between y2 and y3; p7 splits its top into p6 to p7,
            // under the wall, and p7 to p8.
            SGBlock blockSlab = p.AddBlock(new List<SGPoint> { p4, p5, p8, p7, p6 });
            blockSlab.Name.GivenName = Xlator.X("Platta på mark");
            p.Descr.BlockMapping[blockSlab].IsYoungConcrete = false;
            // Stress is enabled for the slab only when p.IsPLS is true.
            if (p.IsPLS)
            {
                p.Descr.BlockMapping[blockSlab].IsStress = true;
            }
            p.Descr.BlockMapping[blockSlab].Handling = p.Descr.ListBlockHandling[(int)enumCDBlockHandling.SlabOnGround];
            p.Descr.BlockMapping[blockSlab].Handling.RefManager.Attach(p.Descr.BlockMapping[blockSlab]);
            // InnerLoad is touched only under the same IsPLS check that set IsStress above.
            if (p.IsPLS)
            {
                p.Descr.BlockMapping[blockSlab].Stress.InnerLoad.SetToConstOne();
            }
            // Wall polygon spanning x2 to x3 from y3 up to y5, with p9 at y4 splitting its left
            // side into a lower and an upper part.
            SGBlock blockWall = p.AddBlock(new List<SGPoint> { p6, p7, p11, p10, p9 });
            blockWall.Name.GivenName = Xlator.X("Vägg");
            p.Descr.BlockMapping[blockWall].IsYoungConcrete = false;
            if (p.IsPLS)
            {
                p.Descr.BlockMapping[blockWall].IsStress = true;
            }
            p.Descr.BlockMapping[blockWall].Handling = p.Descr.ListBlockHandling[(int)enumCDBlockHandling.Wall];
            p.Descr.BlockMapping[blockWall].Handling.RefManager.Attach(p.Descr.BlockMapping[blockWall]);
            if (p.IsPLS)
            {
                p.Descr.BlockMapping[blockWall].Stress.InnerLoad.SetToConstOne();
            }
            // Valve polygon spanning x2 to x4 between y5 and y6; p11 splits its underside so p10
            // to p11 meets the wall top and p11 to p12 is the exposed underside.
            SGBlock blockValve = p.AddBlock(new List<SGPoint> { p10, p11, p12, p14, p13 });
            blockValve.Name.GivenName = Xlator.X("Valv");
            // The Valve is the only block marked as young concrete and the only one given a moving
            // bound below.
            p.Descr.BlockMapping[blockValve].IsYoungConcrete = true;
            p.Descr.BlockMapping[blockValve].Handling = p.Descr.ListBlockHandling[(int)enumCDBlockHandling.Valve];
            p.Descr.BlockMapping[blockValve].Handling.RefManager.Attach(p.Descr.BlockMapping[blockValve]);
            // The Valve's InnerLoad uses SetToLHHorzL2ROrConstNonZero, while slab and wall use
            // SetToConstOne; IsStress is not set for the Valve here.
            if(p.IsPLS)
                p.Descr.BlockMapping[blockValve].Stress.InnerLoad.SetToLHHorzL2ROrConstNonZero();

            // Restraints when p.IsPLS is true: translation and vertical rotation are Full with
            // NoLimit, horizontal rotation is Factor with a NonZero limit, and all three pass 0.1
            // as their value.
            if (p.IsPLS)
            {
                p.Descr.RestraintPLS.Translation.SetTo(CDRestraintPart.RestraintTypeEnum.Full, 0.1, CDRestraintPart.RestraintLimitTypeEnum.NoLimit);
                p.Descr.RestraintPLS.RotationVert.SetTo(CDRestraintPart.RestraintTypeEnum.Full, 0.1, CDRestraintPart.RestraintLimitTypeEnum.NoLimit);
                p.Descr.RestraintPLS.RotationHorz.SetTo(CDRestraintPart.RestraintTypeEnum.Factor, 0.1, CDRestraintPart.RestraintLimitTypeEnum.NonZero);
            }

            // FindBound locates a block edge from a point and the 0.0005 tolerance; passing the
            // midpoint of an edge's two vertices picks that edge. For example (p1 + p2) / 2 is the
            // middle of the bottom edge on y1 and lies on no other edge of the ground block.
            SGBlockBound bound = blockGround.FindBound(((p1 + p2) / 2), 0.0005);
            bound.Name.GivenName = Xlator.X("Undre snitt");
            CDBlockBound blockBound = p.Descr.BlockMapping[blockGround].BoundMapping[bound];
            blockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            blockBound.Handling = groundBoundHandling;
            groundBoundHandling.RefManager.Attach(blockBound);
            // The left and right cuts are only named; their type and handling stay as BoundMapping
            // already held them.
            bound = blockGround.FindBound((p1 + p3) / 2, 0.0005);
            bound.Name.GivenName = Xlator.X("Vänster snitt");
            bound = blockGround.FindBound((p2 + p5) / 2, 0.0005);
            bound.Name.GivenName = Xlator.X("Höger snitt");
            // Ground top p3 to p4 gets the first weather top handling.
            bound = blockGround.FindBound((p3 + p4) / 2, 0.0005);
            bound.Name.GivenName = Xlator.X("Ovansida");
            blockBound = p.Descr.BlockMapping[blockGround].BoundMapping[bound];
            blockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            blockBound.Handling = boundHandlerGroundTop1;
            boundHandlerGroundTop1.RefManager.Attach(blockBound);

            // The slab's right cut p5 to p8 is only named, and its bottom p4 to p5 is not looked
            // up at all.
            bound = blockSlab.FindBound((p5 + p8) / 2, 0.0005);
            bound.Name.GivenName = Xlator.X("Höger snitt");
            bound = blockSlab.FindBound((p7 + p8) / 2, 0.0005);
            bound.Name.GivenName = Xlator.X("Ovansida höger");
            blockBound = p.Descr.BlockMapping[blockSlab].BoundMapping[bound];
            blockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            blockBound.Handling = boundHandlerSlabGroundTop;
            boundHandlerSlabGroundTop.RefManager.Attach(blockBound);
            // p6 to p7 is also the wall's bottom edge; here the slab-side bound receives
            // boundHandlerGroundTop2.
            bound = blockSlab.FindBound((p6 + p7) / 2, 0.0005);
            bound.Name.GivenName = Xlator.X("Ovansida vänster");
            blockBound = p.Descr.BlockMapping[blockSlab].BoundMapping[bound];
            blockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            blockBound.Handling = boundHandlerGroundTop2;
            boundHandlerGroundTop2.RefManager.Attach(blockBound);
            bound = blockSlab.FindBound((p4 + p6) / 2, 0.0005);
            bound.Name.GivenName = Xlator.X("Vänster sida");
            blockBound = p.Descr.BlockMapping[blockSlab].BoundMapping[bound];
            blockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            blockBound.Handling = boundHandlerSlabGroundSideL;
            boundHandlerSlabGroundSideL.RefManager.Attach(blockBound);

            // The wall's left side is split at p9: the lower part gets its own vertical handling,
            // the upper part copies another bound.
            bound = blockWall.FindBound((p6 + p9) / 2, 0.0005);
            bound.Name.GivenName = Xlator.X("Vänster sida nedre del");
            blockBound = p.Descr.BlockMapping[blockWall].BoundMapping[bound];
            blockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            blockBound.Handling = boundHandlerWallSideL;
            boundHandlerWallSideL.RefManager.Attach(blockBound);
            // A COPY bound gets no Handling; its CopyBoundary points at the Valve's left-side
            // bound, and the wall bound is attached to that bound's CopyRefManager rather than a
            // RefManager.
            bound = blockWall.FindBound((p9 + p10) / 2, 0.0005);
            bound.Name.GivenName = Xlator.X("Vänster sida övre del");
            blockBound = p.Descr.BlockMapping[blockWall].BoundMapping[bound];
            blockBound.BoundType = CDBlockBound.BoundTypeType.COPY;
            // The Valve bound is looked up before the Valve section below names it and assigns
            // boundHandlerValveSideL; this works because blockValve was already created above.
            CDBlockBound copy = p.Descr.BlockMapping[blockValve].BoundMapping[blockValve.FindBound((p10 + p13) / 2, 0.0005)];
            blockBound.CopyBoundary = copy;
            copy.CopyRefManager.Attach(blockBound);
            // The wall's right side p7 to p11 runs the full height from y3 to y5 with no split.
            bound = blockWall.FindBound((p7 + p11) / 2, 0.0005);
            bound.Name.GivenName = Xlator.X("Höger sida");
            blockBound = p.Descr.BlockMapping[blockWall].BoundMapping[bound];
            blockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            blockBound.Handling = boundHandlerWallSideR;
            boundHandlerWallSideR.RefManager.Attach(blockBound);
            // Wall top p10 to p11 coincides with the Valve's bottom-left edge; the wall side gets
            // the weather top handling, and the Valve's own p10 to p11 edge is not configured in
            // this method.
            bound = blockWall.FindBound((p10 + p11) / 2, 0.0005);
            bound.Name.GivenName = Xlator.X("Ovansida");
            blockBound = p.Descr.BlockMapping[blockWall].BoundMapping[bound];
            blockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            blockBound.Handling = boundHandlerWallTop1;
            boundHandlerWallTop1.RefManager.Attach(blockBound);

            // The Valve's right cut p12 to p14 is only named.
            bound = blockValve.FindBound((p12 + p14) / 2, 0.0005);
            bound.Name.GivenName = Xlator.X("Höger snitt");
            bound = blockValve.FindBound((p10 + p13) / 2, 0.0005);
            bound.Name.GivenName = Xlator.X("Vänster sida");
            blockBound = p.Descr.BlockMapping[blockValve].BoundMapping[bound];
            blockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            blockBound.Handling = boundHandlerValveSideL;
            boundHandlerValveSideL.RefManager.Attach(blockBound);
            // Underside p11 to p12 is the Valve edge to the right of the wall.
            bound = blockValve.FindBound((p11 + p12) / 2, 0.0005);
            bound.Name.GivenName = Xlator.X("Undersida");
            blockBound = p.Descr.BlockMapping[blockValve].BoundMapping[bound];
            blockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            blockBound.Handling = boundHandlerValveBottom;
            boundHandlerValveBottom.RefManager.Attach(blockBound);
            // Valve top p13 to p14 spans the full width from x2 to x4.
            bound = blockValve.FindBound((p13 + p14) / 2, 0.0005);
            bound.Name.GivenName = Xlator.X("Ovansida");
            blockBound = p.Descr.BlockMapping[blockValve].BoundMapping[bound];
            blockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            blockBound.Handling = boundHandlerValveTop;
            boundHandlerValveTop.RefManager.Attach(blockBound);

            // MovingBound belongs to the block description rather than to an edge; it gets the
            // moving handling with the usual Attach pairing.
            p.Descr.BlockMapping[blockValve].MovingBound.Handling = movingBoundHandling;
            movingBoundHandling.RefManager.Attach(p.Descr.BlockMapping[blockValve].MovingBound);

            // Both calls act on the finished description, so every block, bound and handling link
            // must be set before this point.
            p.Descr.RecalcFilling();
            p.Descr.CheckBoundVisibility(false);

            // Mesh sizing receives the finished description, so changes to blocks or bounds must
            // stay before this call.
            p.MeshSize.Analyze(p.Descr);

            // Ten diagram definitions are always added: four maps and lists, three animated color
            // maps and three min/max/average curve sets; when p.IsPLS is true thirteen more
            // follow.
            p.Results.AddDiagDef(new RSMeshDiagDef());
            p.Results.AddDiagDef(new RSEventListDef());
            p.Results.AddDiagDef(new RSEarlyFreezingMapDef());
            p.Results.AddDiagDef(new RSTMaxExceededMapDef());
            // The crack-safety map is added only when p.IsPLS is true.
            if (p.IsPLS)
            {
                p.Results.AddDiagDef(new RSCrackSafetyFailedMapDef());
            }
            // The three animated maps share one label and differ only by value type: temperature,
            // maturity and strength, all from the heat computation.
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat));
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat));
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat));
            // Temperature curves cover Valve, wall and slab with min, max and average each, nine
            // entries in all; the ground block gets no curve.
            RSCurveDiagDef curveDiagDefT = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            curveDiagDefT.ListDefs.Add(new RSBlockCurveDef(blockValve, RSMinMaxAveEnum.Min));
            curveDiagDefT.ListDefs.Add(new RSBlockCurveDef(blockValve, RSMinMaxAveEnum.Max));
            curveDiagDefT.ListDefs.Add(new RSBlockCurveDef(blockValve, RSMinMaxAveEnum.Ave));
            curveDiagDefT.ListDefs.Add(new RSBlockCurveDef(blockWall, RSMinMaxAveEnum.Min));
            curveDiagDefT.ListDefs.Add(new RSBlockCurveDef(blockWall, RSMinMaxAveEnum.Max));
            curveDiagDefT.ListDefs.Add(new RSBlockCurveDef(blockWall, RSMinMaxAveEnum.Ave));
            curveDiagDefT.ListDefs.Add(new RSBlockCurveDef(blockSlab, RSMinMaxAveEnum.Min));
            curveDiagDefT.ListDefs.Add(new RSBlockCurveDef(blockSlab, RSMinMaxAveEnum.Max));
            curveDiagDefT.ListDefs.Add(new RSBlockCurveDef(blockSlab, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(curveDiagDefT);
            // Despite the name curveDiagDefMin, this set plots Maturity, and only for the Valve.
            RSCurveDiagDef curveDiagDefMin = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            curveDiagDefMin.ListDefs.Add(new RSBlockCurveDef(blockValve, RSMinMaxAveEnum.Min));
            curveDiagDefMin.ListDefs.Add(new RSBlockCurveDef(blockValve, RSMinMaxAveEnum.Max));
            curveDiagDefMin.ListDefs.Add(new RSBlockCurveDef(blockValve, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(curveDiagDefMin);
            // Despite the name curveDiagDefMax, this set plots Strength, again only for the Valve.
            RSCurveDiagDef curveDiagDefMax = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
            curveDiagDefMax.ListDefs.Add(new RSBlockCurveDef(blockValve, RSMinMaxAveEnum.Min));
            curveDiagDefMax.ListDefs.Add(new RSBlockCurveDef(blockValve, RSMinMaxAveEnum.Max));
            curveDiagDefMax.ListDefs.Add(new RSBlockCurveDef(blockValve, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(curveDiagDefMax);
            // Six stress value types each get an animated map followed by a curve set: Stress,
            // StressRatio, Strain and StrainRatio cover Valve, wall and slab, while
            // EffectiveEmodulus and TensileStrength cover only Valve and wall.
            if (p.IsPLS)
            {
                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.Stress, RSSourceCompTypeEnum.Stress));
                // Variable names in this block do not match their value types; go by the
                // RSResultValueTypeEnum argument, so curveDiagDefDeformation plots Stress.
                RSCurveDiagDef curveDiagDefDeformation = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.Stress, RSSourceCompTypeEnum.Stress);
                curveDiagDefDeformation.ListDefs.Add(new RSBlockCurveDef(blockValve, RSMinMaxAveEnum.Min));
                curveDiagDefDeformation.ListDefs.Add(new RSBlockCurveDef(blockValve, RSMinMaxAveEnum.Max));
                curveDiagDefDeformation.ListDefs.Add(new RSBlockCurveDef(blockValve, RSMinMaxAveEnum.Ave));
                curveDiagDefDeformation.ListDefs.Add(new RSBlockCurveDef(blockWall, RSMinMaxAveEnum.Min));
                curveDiagDefDeformation.ListDefs.Add(new RSBlockCurveDef(blockWall, RSMinMaxAveEnum.Max));
                curveDiagDefDeformation.ListDefs.Add(new RSBlockCurveDef(blockWall, RSMinMaxAveEnum.Ave));
                curveDiagDefDeformation.ListDefs.Add(new RSBlockCurveDef(blockSlab, RSMinMaxAveEnum.Min));
                curveDiagDefDeformation.ListDefs.Add(new RSBlockCurveDef(blockSlab, RSMinMaxAveEnum.Max));
                curveDiagDefDeformation.ListDefs.Add(new RSBlockCurveDef(blockSlab, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(curveDiagDefDeformation);
                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.StressRatio, RSSourceCompTypeEnum.Stress));
                RSCurveDiagDef curveDiagDefHorzTensileStress = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.StressRatio, RSSourceCompTypeEnum.Stress);
                curveDiagDefHorzTensileStress.ListDefs.Add(new RSBlockCurveDef(blockValve, RSMinMaxAveEnum.Min));
                curveDiagDefHorzTensileStress.ListDefs.Add(new RSBlockCurveDef(blockValve, RSMinMaxAveEnum.Max));
                curveDiagDefHorzTensileStress.ListDefs.Add(new RSBlockCurveDef(blockValve, RSMinMaxAveEnum.Ave));
                curveDiagDefHorzTensileStress.ListDefs.Add(new RSBlockCurveDef(blockWall, RSMinMaxAveEnum.Min));
                curveDiagDefHorzTensileStress.ListDefs.Add(new RSBlockCurveDef(blockWall, RSMinMaxAveEnum.Max));
                curveDiagDefHorzTensileStress.ListDefs.Add(new RSBlockCurveDef(blockWall, RSMinMaxAveEnum.Ave));
                curveDiagDefHorzTensileStress.ListDefs.Add(new RSBlockCurveDef(blockSlab, RSMinMaxAveEnum.Min));
                curveDiagDefHorzTensileStress.ListDefs.Add(new RSBlockCurveDef(blockSlab, RSMinMaxAveEnum.Max));
                curveDiagDefHorzTensileStress.ListDefs.Add(new RSBlockCurveDef(blockSlab, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(curveDiagDefHorzTensileStress);
                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.Strain, RSSourceCompTypeEnum.Stress));
                RSCurveDiagDef curveDiagDefVertTensileStress = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.Strain, RSSourceCompTypeEnum.Stress);
                curveDiagDefVertTensileStress.ListDefs.Add(new RSBlockCurveDef(blockValve, RSMinMaxAveEnum.Min));
                curveDiagDefVertTensileStress.ListDefs.Add(new RSBlockCurveDef(blockValve, RSMinMaxAveEnum.Max));
                curveDiagDefVertTensileStress.ListDefs.Add(new RSBlockCurveDef(blockValve, RSMinMaxAveEnum.Ave));
                curveDiagDefVertTensileStress.ListDefs.Add(new RSBlockCurveDef(blockWall, RSMinMaxAveEnum.Min));
                curveDiagDefVertTensileStress.ListDefs.Add(new RSBlockCurveDef(blockWall, RSMinMaxAveEnum.Max));
                curveDiagDefVertTensileStress.ListDefs.Add(new RSBlockCurveDef(blockWall, RSMinMaxAveEnum.Ave));
                curveDiagDefVertTensileStress.ListDefs.Add(new RSBlockCurveDef(blockSlab, RSMinMaxAveEnum.Min));
                curveDiagDefVertTensileStress.ListDefs.Add(new RSBlockCurveDef(blockSlab, RSMinMaxAveEnum.Max));
                curveDiagDefVertTensileStress.ListDefs.Add(new RSBlockCurveDef(blockSlab, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(curveDiagDefVertTensileStress);
                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.StrainRatio, RSSourceCompTypeEnum.Stress));
                RSCurveDiagDef curveDiagDefHorzTensileStrain = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.StrainRatio, RSSourceCompTypeEnum.Stress);
                curveDiagDefHorzTensileStrain.ListDefs.Add(new RSBlockCurveDef(blockValve, RSMinMaxAveEnum.Min));
                curveDiagDefHorzTensileStrain.ListDefs.Add(new RSBlockCurveDef(blockValve, RSMinMaxAveEnum.Max));
                curveDiagDefHorzTensileStrain.ListDefs.Add(new RSBlockCurveDef(blockValve, RSMinMaxAveEnum.Ave));
                curveDiagDefHorzTensileStrain.ListDefs.Add(new RSBlockCurveDef(blockWall, RSMinMaxAveEnum.Min));
                curveDiagDefHorzTensileStrain.ListDefs.Add(new RSBlockCurveDef(blockWall, RSMinMaxAveEnum.Max));
                curveDiagDefHorzTensileStrain.ListDefs.Add(new RSBlockCurveDef(blockWall, RSMinMaxAveEnum.Ave));
                curveDiagDefHorzTensileStrain.ListDefs.Add(new RSBlockCurveDef(blockSlab, RSMinMaxAveEnum.Min));
                curveDiagDefHorzTensileStrain.ListDefs.Add(new RSBlockCurveDef(blockSlab, RSMinMaxAveEnum.Max));
                curveDiagDefHorzTensileStrain.ListDefs.Add(new RSBlockCurveDef(blockSlab, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(curveDiagDefHorzTensileStrain);
                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.EffectiveEmodulus, RSSourceCompTypeEnum.Stress));
                // This EffectiveEmodulus curve has six entries, Valve and wall only; the slab is
                // left out.
                RSCurveDiagDef curveDiagDefVertTensileStrain = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.EffectiveEmodulus, RSSourceCompTypeEnum.Stress);
                curveDiagDefVertTensileStrain.ListDefs.Add(new RSBlockCurveDef(blockValve, RSMinMaxAveEnum.Min));
                curveDiagDefVertTensileStrain.ListDefs.Add(new RSBlockCurveDef(blockValve, RSMinMaxAveEnum.Max));
                curveDiagDefVertTensileStrain.ListDefs.Add(new RSBlockCurveDef(blockValve, RSMinMaxAveEnum.Ave));
                curveDiagDefVertTensileStrain.ListDefs.Add(new RSBlockCurveDef(blockWall, RSMinMaxAveEnum.Min));
                curveDiagDefVertTensileStrain.ListDefs.Add(new RSBlockCurveDef(blockWall, RSMinMaxAveEnum.Max));
                curveDiagDefVertTensileStrain.ListDefs.Add(new RSBlockCurveDef(blockWall, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(curveDiagDefVertTensileStrain);
                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.TensileStrength, RSSourceCompTypeEnum.Stress));
                // Despite the Compressive variable name, this curve plots TensileStrength for
                // Valve and wall only.
                RSCurveDiagDef curveDiagDefHorzCompressiveStress = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.TensileStrength, RSSourceCompTypeEnum.Stress);
                curveDiagDefHorzCompressiveStress.ListDefs.Add(new RSBlockCurveDef(blockValve, RSMinMaxAveEnum.Min));
                curveDiagDefHorzCompressiveStress.ListDefs.Add(new RSBlockCurveDef(blockValve, RSMinMaxAveEnum.Max));
                curveDiagDefHorzCompressiveStress.ListDefs.Add(new RSBlockCurveDef(blockValve, RSMinMaxAveEnum.Ave));
                curveDiagDefHorzCompressiveStress.ListDefs.Add(new RSBlockCurveDef(blockWall, RSMinMaxAveEnum.Min));
                curveDiagDefHorzCompressiveStress.ListDefs.Add(new RSBlockCurveDef(blockWall, RSMinMaxAveEnum.Max));
                curveDiagDefHorzCompressiveStress.ListDefs.Add(new RSBlockCurveDef(blockWall, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(curveDiagDefHorzCompressiveStress);
            }
        }
    }
}

/*
 * Sets up a ready-made two-dimensional case inside the given problem object, made of a ground
 * block, an insulation block and two young concrete blocks. Init first fills the description's
 * lists of handlings, then builds thirteen base points and four blocks from them, links each block
 * and chosen edge to a handling, and finally registers the result diagrams. Each time a handling
 * is assigned to a block, bound or moving bound, a matching RefManager.Attach call records that
 * user on the handling, so the two steps come in pairs. Blocks pick their handling by list index,
 * and filling, visibility and mesh analysis run only after all blocks and bounds are set. The
 * IsPLS flag adds inner loads, restraints and stress diagrams on top of the thermal setup.
 */
namespace TELVINO.ConTeSt.Problem
{
    /// <summary>
    /// Holds only the static Init setup and keeps no state of its own between calls.
    /// </summary>
    public static class WallSlab01a
    {
        /// <summary>
        /// Writes the whole case into p and returns nothing. p must already hold Descr, Geo,
        /// Results and MeshSize objects, because every step dereferences them. The lists it appends
        /// to are indexed from zero as if they started empty. On a problem that already holds
        /// handlings, ListWeather[0] and the ListBlockHandling indices would point at the earlier
        /// entries.
        /// </summary>
        public static void Init(TELVINOProblem2D p)
        {
            // The cable and pipe handlings are each added once and are not referenced again in
            // this method.
            p.Descr.ListCableHandling.Add(new CastingDescription.CDCableHandling(MiscNoSer.Xlator.X("Kabelhantering1")));
            p.Descr.ListHoleHandling.Add(new CastingDescription.CDHoleHandling(MiscNoSer.Xlator.X("Rörhantering1")));

            // This is the only weather added here, so every later ListWeather[0] refers to it. Its
            // moisture setting comes from p.IsMoist.
            p.Descr.ListWeather.Add(new CastingDescription.CDWeather(MiscNoSer.Xlator.X("Vädret"), p.IsMoist));

            // One moving-bound handling with TempDiff 5.0 is created here and later shared by both
            // young concrete blocks.
            CastingDescription.CDBdHMoving bdhMoving = new CastingDescription.CDBdHMoving(MiscNoSer.Xlator.X("Rörlig gjutrand"));
            bdhMoving.TempDiff = 5.0;
            p.Descr.ListBoundHandling.Add(bdhMoving);
            // Constant boundary with HTC 1000, no layers and Temp 6. Only the bottom edge of the
            // ground block uses it.
            CastingDescription.CDBdHConstantNonAir bdhConstUnder = new CastingDescription.CDBdHConstantNonAir(MiscNoSer.Xlator.X("Mark undre snitt"));
            bdhConstUnder.HTC.HTC = 1000;
            bdhConstUnder.HTC.UseLayers = false;
            bdhConstUnder.Temp = 6;
            p.Descr.ListBoundHandling.Add(bdhConstUnder);
            // Each top-surface handling gets the single weather and is attached to that weather's
            // RefManager. bdhTop serves the wall top, bdhTop2 and bdhTop3 the slab's two top
            // edges, and bdhTop4 the ground top.
            CastingDescription.CDBdHTopYC bdhTop = new CastingDescription.CDBdHTopYC(MiscNoSer.Xlator.X("Ovansida ung betong"), false);
            bdhTop.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(bdhTop);
            p.Descr.ListBoundHandling.Add(bdhTop);
            CastingDescription.CDBdHTopYC bdhTop2 = new CastingDescription.CDBdHTopYC(MiscNoSer.Xlator.X("Ovansida höger gammal betong"), false);
            bdhTop2.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(bdhTop2);
            p.Descr.ListBoundHandling.Add(bdhTop2);
            CastingDescription.CDBdHTopYC bdhTop3 = new CastingDescription.CDBdHTopYC(MiscNoSer.Xlator.X("Ovansida vänster gammal betong"), false);
            bdhTop3.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(bdhTop3);
            p.Descr.ListBoundHandling.Add(bdhTop3);
            CastingDescription.CDBdHTopYC bdhTop4 = new CastingDescription.CDBdHTopYC(MiscNoSer.Xlator.X("Ovansida mark"), false);
            bdhTop4.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(bdhTop4);
            p.Descr.ListBoundHandling.Add(bdhTop4);
            // The two vertical young-concrete handlings serve the wall's left and right sides. The
            // plain vertical handling after them serves the lower left side of the slab.
            CastingDescription.CDBdHVerticalYC bdhVert = new CastingDescription.CDBdHVerticalYC(MiscNoSer.Xlator.X("Vänster sida ung betong"), true, false);
            bdhVert.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(bdhVert);
            p.Descr.ListBoundHandling.Add(bdhVert);
            CastingDescription.CDBdHVerticalYC bdhVert2 = new CastingDescription.CDBdHVerticalYC(MiscNoSer.Xlator.X("Höger sida ung betong"), true, false);
            bdhVert2.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(bdhVert2);
            p.Descr.ListBoundHandling.Add(bdhVert2);
            CastingDescription.CDBdHVertical bdhVertGround = new CastingDescription.CDBdHVertical(MiscNoSer.Xlator.X("Vänster sida platta på mark"), false);
            bdhVertGround.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(bdhVertGround);
            p.Descr.ListBoundHandling.Add(bdhVertGround);

            // The order of these four Add calls fixes the indices used below: 0 ground, 1 slab
            // concrete, 2 wall concrete, 3 insulation. Reordering them would hand blocks the wrong
            // handling.
            p.Descr.ListBlockHandling.Add(new CastingDescription.CDBlHGround(MiscNoSer.Xlator.X("Mark")));
            p.Descr.ListBlockHandling.Add(new CastingDescription.CDBlHYoungConcrete(MiscNoSer.Xlator.X("Ung betong platta"), p.Descr.SimType));
            p.Descr.ListBlockHandling.Add(new CastingDescription.CDBlHYoungConcrete(MiscNoSer.Xlator.X("Ung betong vägg"), p.Descr.SimType));
            p.Descr.ListBlockHandling.Add(new CastingDescription.CDBlHInsMtrl(MiscNoSer.Xlator.X("Isolering")));
            // The size manager must be set before any base point, since each AddBasePoint call
            // receives it together with an x key and a y key.
            p.Geo.SizeManager = new StructureGeometry.SGSMWallSlab01a();
            // Point objects reused by several blocks give those blocks shared edges. For example,
            // p04 and p05 appear in both the insulation and slab outlines, and p07 and p08 appear
            // in both the slab and wall outlines.
            StructureGeometry.SGPoint p01 = p.Geo.AddBasePoint("x1", "y1", p.Geo.SizeManager);
            StructureGeometry.SGPoint p02 = p.Geo.AddBasePoint("x4", "y1", p.Geo.SizeManager);
            StructureGeometry.SGPoint p03 = p.Geo.AddBasePoint("x1", "y2", p.Geo.SizeManager);
            StructureGeometry.SGPoint p04 = p.Geo.AddBasePoint("x2", "y2", p.Geo.SizeManager);
            StructureGeometry.SGPoint p05 = p.Geo.AddBasePoint("x4", "y2", p.Geo.SizeManager);
            StructureGeometry.SGPoint p06 = p.Geo.AddBasePoint("x2", "y3", p.Geo.SizeManager);
            StructureGeometry.SGPoint p07 = p.Geo.AddBasePoint("x2", "y4", p.Geo.SizeManager);
            StructureGeometry.SGPoint p08 = p.Geo.AddBasePoint("x3", "y4", p.Geo.SizeManager);
            StructureGeometry.SGPoint p09 = p.Geo.AddBasePoint("x4", "y4", p.Geo.SizeManager);
            StructureGeometry.SGPoint p10 = p.Geo.AddBasePoint("x2", "y5", p.Geo.SizeManager);
            StructureGeometry.SGPoint p11 = p.Geo.AddBasePoint("x3", "y5", p.Geo.SizeManager);
            StructureGeometry.SGPoint p12 = p.Geo.AddBasePoint("x2", "y2d", p.Geo.SizeManager);
            StructureGeometry.SGPoint p13 = p.Geo.AddBasePoint("x4", "y2d", p.Geo.SizeManager);
            // The ground outline runs p01, p02, p13, p12, p04, p03, so it shares the edges p13-p12
            // and p12-p04 with the insulation block built next.
            StructureGeometry.SGBlock b1 = p.AddBlock(new System.Collections.Generic.List<StructureGeometry.SGPoint> { p01, p02, p13, p12, p04, p03 });
            b1.Name.GivenName = MiscNoSer.Xlator.X("Mark");
            // Each block mapping takes its handling from ListBlockHandling by index and is then
            // attached to that handling, so the handling can track the mappings that use it.
            p.Descr.BlockMapping[b1].IsYoungConcrete = false;
            p.Descr.BlockMapping[b1].Handling = p.Descr.ListBlockHandling[0]; ;
            p.Descr.BlockMapping[b1].Handling.RefManager.Attach(p.Descr.BlockMapping[b1]);
            // Only the ground block has its start temperature type set here, to the ground model.
            p.Descr.BlockMapping[b1].StartTemp.TempType = CastingDescription.CDStartTemp.StartTempType.GroundModel;
            StructureGeometry.SGBlock b2 = p.AddBlock(new System.Collections.Generic.List<StructureGeometry.SGPoint> { p12, p13, p05, p04 });
            b2.Name.GivenName = MiscNoSer.Xlator.X("Isolering");
            p.Descr.BlockMapping[b2].IsYoungConcrete = false;
            p.Descr.BlockMapping[b2].Handling = p.Descr.ListBlockHandling[3];
            p.Descr.BlockMapping[b2].Handling.RefManager.Attach(p.Descr.BlockMapping[b2]);
            // The slab outline includes p06 on its left edge. This splits that side into a lower
            // part p04-p06 and an upper part p06-p07, which are given different bound types
            // further down.
            StructureGeometry.SGBlock b3 = p.AddBlock(new System.Collections.Generic.List<StructureGeometry.SGPoint> { p04, p05, p09, p08, p07, p06 });
            b3.Name.GivenName = MiscNoSer.Xlator.X("Platta på mark");
            p.Descr.BlockMapping[b3].IsYoungConcrete = true;
            p.Descr.BlockMapping[b3].Handling = p.Descr.ListBlockHandling[1];
            p.Descr.BlockMapping[b3].Handling.RefManager.Attach(p.Descr.BlockMapping[b3]);
            // Under IsPLS the slab gets a constant-one inner load, and the wall below gets a
            // vertical-or-constant nonzero one.
            if (p.IsPLS)
            {
                p.Descr.BlockMapping[b3].Stress.InnerLoad.SetToConstOne();
            }
            StructureGeometry.SGBlock b4 = p.AddBlock(new System.Collections.Generic.List<StructureGeometry.SGPoint> { p07, p08, p11, p10 });
            b4.Name.GivenName = MiscNoSer.Xlator.X("Vägg");
            p.Descr.BlockMapping[b4].IsYoungConcrete = true;
            p.Descr.BlockMapping[b4].Handling = p.Descr.ListBlockHandling[2]; ;
            p.Descr.BlockMapping[b4].Handling.RefManager.Attach(p.Descr.BlockMapping[b4]);
            // Only the wall's filling type is set, to height and speed. RecalcFilling near the end
            // runs with this setting already in place.
            p.Descr.BlockMapping[b4].Filling.Type = CastingDescription.CDFillingYC.FillingType.HeightSpeed;
            if (p.IsPLS)
            {
                p.Descr.BlockMapping[b4].Stress.InnerLoad.SetToLHVertOrConstNonZero();
            }

            // Translation and vertical rotation use full restraint with no limit. Horizontal
            // rotation uses the factor type with a nonzero limit. All three take the value 0.1.
            if (p.IsPLS)
            {
                p.Descr.RestraintPLS.Translation.SetTo(CastingDescription.CDRestraintPart.RestraintTypeEnum.Full, 0.1, CastingDescription.CDRestraintPart.RestraintLimitTypeEnum.NoLimit);
                p.Descr.RestraintPLS.RotationVert.SetTo(CastingDescription.CDRestraintPart.RestraintTypeEnum.Full, 0.1, CastingDescription.CDRestraintPart.RestraintLimitTypeEnum.NoLimit);
                p.Descr.RestraintPLS.RotationHorz.SetTo(CastingDescription.CDRestraintPart.RestraintTypeEnum.Factor, 0.1, CastingDescription.CDRestraintPart.RestraintLimitTypeEnum.NonZero);
            }

            // Each bound is located by the midpoint of its two corner points, with tolerance
            // 0.0005. A midpoint lies on that one edge only, whereas a corner touches two edges.
            // Here (p01+p02)/2 picks the bottom edge of the ground block, which receives the
            // constant handling.
            StructureGeometry.SGBlockBound bound1 = b1.FindBound((p01 + p02) / 2, 0.0005);
            bound1.Name.GivenName = MiscNoSer.Xlator.X("Undre snitt");
            CastingDescription.CDBlockBound cdBound1 = p.Descr.BlockMapping[b1].BoundMapping[bound1];
            cdBound1.BoundType = CastingDescription.CDBlockBound.BoundTypeType.NORMAL;
            cdBound1.Handling = bdhConstUnder;
            bdhConstUnder.RefManager.Attach(cdBound1);
            // The left and right cuts of the ground block are only named; no handling or bound
            // type is set on them in this method.
            bound1 = b1.FindBound((p01 + p03) / 2, 0.0005);
            bound1.Name.GivenName = MiscNoSer.Xlator.X("Vänster snitt");
            bound1 = b1.FindBound((p02 + p13) / 2, 0.0005);
            bound1.Name.GivenName = MiscNoSer.Xlator.XI("ccfa388c-e170-4f82-89d8-50c8b606c944", "Höger snitt");
            // The ground top between p03 and p04 is handled by bdhTop4.
            bound1 = b1.FindBound((p03 + p04) / 2, 0.0005);
            bound1.Name.GivenName = MiscNoSer.Xlator.X("Ovansida");
            cdBound1 = p.Descr.BlockMapping[b1].BoundMapping[bound1];
            cdBound1.BoundType = CastingDescription.CDBlockBound.BoundTypeType.NORMAL;
            cdBound1.Handling = bdhTop4;
            bdhTop4.RefManager.Attach(cdBound1);
            // The right cuts of the insulation and slab blocks are likewise only named.
            StructureGeometry.SGBlockBound bound2 = b2.FindBound((p05 + p13) / 2, 0.0005);
            bound2.Name.GivenName = MiscNoSer.Xlator.X("Höger snitt");
            StructureGeometry.SGBlockBound bound3 = b3.FindBound((p05 + p09) / 2, 0.0005);
            bound3.Name.GivenName = MiscNoSer.Xlator.X("Höger snitt");
            // The slab's top edges p08-p09 and p07-p08 each get their own top handling, bdhTop2
            // and bdhTop3 respectively.
            bound3 = b3.FindBound((p08 + p09) / 2, 0.0005);
            bound3.Name.GivenName = MiscNoSer.Xlator.X("Ovansida höger");
            CastingDescription.CDBlockBound cdBound3 = p.Descr.BlockMapping[b3].BoundMapping[bound3];
            cdBound3.BoundType = CastingDescription.CDBlockBound.BoundTypeType.NORMAL;
            cdBound3.Handling = bdhTop2;
            bdhTop2.RefManager.Attach(cdBound3);
            bound3 = b3.FindBound((p07 + p08) / 2, 0.0005);
            bound3.Name.GivenName = MiscNoSer.Xlator.X("Ovansida vänster");
            cdBound3 = p.Descr.BlockMapping[b3].BoundMapping[bound3];
            cdBound3.BoundType = CastingDescription.CDBlockBound.BoundTypeType.NORMAL;
            cdBound3.Handling = bdhTop3;
            bdhTop3.RefManager.Attach(cdBound3);
            // The lower left side p04-p06 uses the plain vertical handling bdhVertGround.
            bound3 = b3.FindBound((p04 + p06) / 2, 0.0005);
            bound3.Name.GivenName = MiscNoSer.Xlator.X("Vänster sida nedre del");
            cdBound3 = p.Descr.BlockMapping[b3].BoundMapping[bound3];
            cdBound3.BoundType = CastingDescription.CDBlockBound.BoundTypeType.NORMAL;
            cdBound3.Handling = bdhVertGround;
            bdhVertGround.RefManager.Attach(cdBound3);
            // The upper left side p06-p07 is a COPY bound and gets no handling of its own. Instead
            // it points through CopyBoundary at the wall's left side p07-p10, and that wall bound
            // records it via CopyRefManager. Both edges run along the same x2 line.
            bound3 = b3.FindBound((p06 + p07) / 2, 0.0005);
            bound3.Name.GivenName = MiscNoSer.Xlator.X("Vänster sida övre del");
            cdBound3 = p.Descr.BlockMapping[b3].BoundMapping[bound3];
            cdBound3.BoundType = CastingDescription.CDBlockBound.BoundTypeType.COPY;
            // The wall's left bound has to be found here, before CopyBoundary is assigned, because
            // the copy target is looked up through it.
            StructureGeometry.SGBlockBound bound4 = b4.FindBound((p07 + p10) / 2, 0.0005);
            bound4.Name.GivenName = MiscNoSer.Xlator.X("Vänster sida");
            cdBound3.CopyBoundary = p.Descr.BlockMapping[b4].BoundMapping[bound4];
            cdBound3.CopyBoundary.CopyRefManager.Attach(cdBound3);
            // The wall's left side gets its own handling, bdhVert. The right side p08-p11 then
            // gets bdhVert2, and the top p10-p11 gets bdhTop.
            CastingDescription.CDBlockBound cdBound4 = p.Descr.BlockMapping[b4].BoundMapping[bound4];
            cdBound4.BoundType = CastingDescription.CDBlockBound.BoundTypeType.NORMAL;
            cdBound4.Handling = bdhVert;
            bdhVert.RefManager.Attach(cdBound4);
            bound4 = b4.FindBound((p08 + p11) / 2, 0.0005);
            bound4.Name.GivenName = MiscNoSer.Xlator.X("Höger sida");
            cdBound4 = p.Descr.BlockMapping[b4].BoundMapping[bound4];
            cdBound4.BoundType = CastingDescription.CDBlockBound.BoundTypeType.NORMAL;
            cdBound4.Handling = bdhVert2;
            bdhVert2.RefManager.Attach(cdBound4);
            bound4 = b4.FindBound((p10 + p11) / 2, 0.0005);
            bound4.Name.GivenName = MiscNoSer.Xlator.X("Ovansida");
            cdBound4 = p.Descr.BlockMapping[b4].BoundMapping[bound4];
            cdBound4.BoundType = CastingDescription.CDBlockBound.BoundTypeType.NORMAL;
            cdBound4.Handling = bdhTop;
            bdhTop.RefManager.Attach(cdBound4);
            // Both concrete blocks share the one moving-bound handling, and each block's
            // MovingBound is attached to it separately.
            p.Descr.BlockMapping[b3].MovingBound.Handling = bdhMoving;
            bdhMoving.RefManager.Attach(p.Descr.BlockMapping[b3].MovingBound);
            p.Descr.BlockMapping[b4].MovingBound.Handling = bdhMoving;
            bdhMoving.RefManager.Attach(p.Descr.BlockMapping[b4].MovingBound);
            // These three calls come after every block, bound and handling is set, so filling,
            // bound visibility and mesh sizes are worked out from the finished description.
            p.Descr.RecalcFilling();
            p.Descr.CheckBoundVisibility(false);
            p.MeshSize.Analyze(p.Descr);
            // The diagram definitions are registered in this order. The crack-safety map is added
            // only when IsPLS is set.
            p.Results.AddDiagDef(new Results.RSMeshDiagDef());
            p.Results.AddDiagDef(new Results.RSEventListDef());
            p.Results.AddDiagDef(new Results.RSEarlyFreezingMapDef());
            p.Results.AddDiagDef(new Results.RSTMaxExceededMapDef());
            if (p.IsPLS)
            {
                p.Results.AddDiagDef(new Results.RSCrackSafetyFailedMapDef());
            }
            // Three animated color maps, for temperature, maturity and strength, all from the heat
            // computation.
            p.Results.AddDiagDef(new Results.RSAnimColorMapDef(MiscNoSer.Xlator.X("Animerad färgkarta"), Results.RSResultValueTypeEnum.Temperature, Results.RSSourceCompTypeEnum.Heat));
            p.Results.AddDiagDef(new Results.RSAnimColorMapDef(MiscNoSer.Xlator.X("Animerad färgkarta"), Results.RSResultValueTypeEnum.Maturity, Results.RSSourceCompTypeEnum.Heat));
            p.Results.AddDiagDef(new Results.RSAnimColorMapDef(MiscNoSer.Xlator.X("Animerad färgkarta"), Results.RSResultValueTypeEnum.Strength, Results.RSSourceCompTypeEnum.Heat));
            // The temperature curve diagram tracks the min, max and average of both the wall b4
            // and the slab b3. The maturity and strength diagrams below track only the wall.
            Results.RSCurveDiagDef curveDiag = new Results.RSCurveDiagDef(MiscNoSer.Xlator.X("Blockens min/max/medel"), Results.RSResultValueTypeEnum.Temperature, Results.RSSourceCompTypeEnum.Heat);
            curveDiag.ListDefs.Add(new Results.RSBlockCurveDef(b4, Results.RSMinMaxAveEnum.Min));
            curveDiag.ListDefs.Add(new Results.RSBlockCurveDef(b4, Results.RSMinMaxAveEnum.Max));
            curveDiag.ListDefs.Add(new Results.RSBlockCurveDef(b4, Results.RSMinMaxAveEnum.Ave));
            curveDiag.ListDefs.Add(new Results.RSBlockCurveDef(b3, Results.RSMinMaxAveEnum.Min));
            curveDiag.ListDefs.Add(new Results.RSBlockCurveDef(b3, Results.RSMinMaxAveEnum.Max));
            curveDiag.ListDefs.Add(new Results.RSBlockCurveDef(b3, Results.RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(curveDiag);
            // curveDiag is reassigned to a new object rather than cleared. That way the definition
            // just passed to AddDiagDef is not altered by the next diagram's curves.
            curveDiag = new Results.RSCurveDiagDef(MiscNoSer.Xlator.X("Blockens min/max/medel"), Results.RSResultValueTypeEnum.Maturity, Results.RSSourceCompTypeEnum.Heat);
            curveDiag.ListDefs.Add(new Results.RSBlockCurveDef(b4, Results.RSMinMaxAveEnum.Min));
            curveDiag.ListDefs.Add(new Results.RSBlockCurveDef(b4, Results.RSMinMaxAveEnum.Max));
            curveDiag.ListDefs.Add(new Results.RSBlockCurveDef(b4, Results.RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(curveDiag);
            curveDiag = new Results.RSCurveDiagDef(MiscNoSer.Xlator.X("Blockens min/max/medel"), Results.RSResultValueTypeEnum.Strength, Results.RSSourceCompTypeEnum.Heat);
            curveDiag.ListDefs.Add(new Results.RSBlockCurveDef(b4, Results.RSMinMaxAveEnum.Min));
            curveDiag.ListDefs.Add(new Results.RSBlockCurveDef(b4, Results.RSMinMaxAveEnum.Max));
            curveDiag.ListDefs.Add(new Results.RSBlockCurveDef(b4, Results.RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(curveDiag);
            // Stress-side diagrams: each value gets an animated map and a min/max/average curve
            // diagram. Stress, stress ratio, strain and strain ratio cover both the wall and the
            // slab.
            if (p.IsPLS)
            {
                p.Results.AddDiagDef(new Results.RSAnimColorMapDef(MiscNoSer.Xlator.X("Animerad färgkarta"), Results.RSResultValueTypeEnum.Stress, Results.RSSourceCompTypeEnum.Stress));
                curveDiag = new Results.RSCurveDiagDef(MiscNoSer.Xlator.X("Blockens min/max/medel"), Results.RSResultValueTypeEnum.Stress, Results.RSSourceCompTypeEnum.Stress);
                curveDiag.ListDefs.Add(new Results.RSBlockCurveDef(b4, Results.RSMinMaxAveEnum.Min));
                curveDiag.ListDefs.Add(new Results.RSBlockCurveDef(b4, Results.RSMinMaxAveEnum.Max));
                curveDiag.ListDefs.Add(new Results.RSBlockCurveDef(b4, Results.RSMinMaxAveEnum.Ave));
                curveDiag.ListDefs.Add(new Results.RSBlockCurveDef(b3, Results.RSMinMaxAveEnum.Min));
                curveDiag.ListDefs.Add(new Results.RSBlockCurveDef(b3, Results.RSMinMaxAveEnum.Max));
                curveDiag.ListDefs.Add(new Results.RSBlockCurveDef(b3, Results.RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(curveDiag);
                p.Results.AddDiagDef(new Results.RSAnimColorMapDef(MiscNoSer.Xlator.X("Animerad färgkarta"), Results.RSResultValueTypeEnum.StressRatio, Results.RSSourceCompTypeEnum.Stress));
                curveDiag = new Results.RSCurveDiagDef(MiscNoSer.Xlator.X("Blockens min/max/medel"), Results.RSResultValueTypeEnum.StressRatio, Results.RSSourceCompTypeEnum.Stress);
                curveDiag.ListDefs.Add(new Results.RSBlockCurveDef(b4, Results.RSMinMaxAveEnum.Min));
                curveDiag.ListDefs.Add(new Results.RSBlockCurveDef(b4, Results.RSMinMaxAveEnum.Max));
                curveDiag.ListDefs.Add(new Results.RSBlockCurveDef(b4, Results.RSMinMaxAveEnum.Ave));
                curveDiag.ListDefs.Add(new Results.RSBlockCurveDef(b3, Results.RSMinMaxAveEnum.Min));
                curveDiag.ListDefs.Add(new Results.RSBlockCurveDef(b3, Results.RSMinMaxAveEnum.Max));
                curveDiag.ListDefs.Add(new Results.RSBlockCurveDef(b3, Results.RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(curveDiag);
                p.Results.AddDiagDef(new Results.RSAnimColorMapDef(MiscNoSer.Xlator.X("Animerad färgkarta"), Results.RSResultValueTypeEnum.Strain, Results.RSSourceCompTypeEnum.Stress));
                curveDiag = new Results.RSCurveDiagDef(MiscNoSer.Xlator.X("Blockens min/max/medel"), Results.RSResultValueTypeEnum.Strain, Results.RSSourceCompTypeEnum.Stress);
                curveDiag.ListDefs.Add(new Results.RSBlockCurveDef(b4, Results.RSMinMaxAveEnum.Min));
                curveDiag.ListDefs.Add(new Results.RSBlockCurveDef(b4, Results.RSMinMaxAveEnum.Max));
                curveDiag.ListDefs.Add(new Results.RSBlockCurveDef(b4, Results.RSMinMaxAveEnum.Ave));
                curveDiag.ListDefs.Add(new Results.RSBlockCurveDef(b3, Results.RSMinMaxAveEnum.Min));
                curveDiag.ListDefs.Add(new Results.RSBlockCurveDef(b3, Results.RSMinMaxAveEnum.Max));
                curveDiag.ListDefs.Add(new Results.RSBlockCurveDef(b3, Results.RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(curveDiag);
                p.Results.AddDiagDef(new Results.RSAnimColorMapDef(MiscNoSer.Xlator.X("Animerad färgkarta"), Results.RSResultValueTypeEnum.StrainRatio, Results.RSSourceCompTypeEnum.Stress));
                curveDiag = new Results.RSCurveDiagDef(MiscNoSer.Xlator.X("Blockens min/max/medel"), Results.RSResultValueTypeEnum.StrainRatio, Results.RSSourceCompTypeEnum.Stress);
                curveDiag.ListDefs.Add(new Results.RSBlockCurveDef(b4, Results.RSMinMaxAveEnum.Min));
                curveDiag.ListDefs.Add(new Results.RSBlockCurveDef(b4, Results.RSMinMaxAveEnum.Max));
                curveDiag.ListDefs.Add(new Results.RSBlockCurveDef(b4, Results.RSMinMaxAveEnum.Ave));
                curveDiag.ListDefs.Add(new Results.RSBlockCurveDef(b3, Results.RSMinMaxAveEnum.Min));
                curveDiag.ListDefs.Add(new Results.RSBlockCurveDef(b3, Results.RSMinMaxAveEnum.Max));
                curveDiag.ListDefs.Add(new Results.RSBlockCurveDef(b3, Results.RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(curveDiag);
                // The effective modulus and tensile strength curves list only the wall block b4,
                // not the slab.
                p.Results.AddDiagDef(new Results.RSAnimColorMapDef(MiscNoSer.Xlator.X("Animerad färgkarta"), Results.RSResultValueTypeEnum.EffectiveEmodulus, Results.RSSourceCompTypeEnum.Stress));
                curveDiag = new Results.RSCurveDiagDef(MiscNoSer.Xlator.X("Blockens min/max/medel"), Results.RSResultValueTypeEnum.EffectiveEmodulus, Results.RSSourceCompTypeEnum.Stress);
                curveDiag.ListDefs.Add(new Results.RSBlockCurveDef(b4, Results.RSMinMaxAveEnum.Min));
                curveDiag.ListDefs.Add(new Results.RSBlockCurveDef(b4, Results.RSMinMaxAveEnum.Max));
                curveDiag.ListDefs.Add(new Results.RSBlockCurveDef(b4, Results.RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(curveDiag);
                p.Results.AddDiagDef(new Results.RSAnimColorMapDef(MiscNoSer.Xlator.X("Animerad färgkarta"), Results.RSResultValueTypeEnum.TensileStrength, Results.RSSourceCompTypeEnum.Stress));
                curveDiag = new Results.RSCurveDiagDef(MiscNoSer.Xlator.X("Blockens min/max/medel"), Results.RSResultValueTypeEnum.TensileStrength, Results.RSSourceCompTypeEnum.Stress);
                curveDiag.ListDefs.Add(new Results.RSBlockCurveDef(b4, Results.RSMinMaxAveEnum.Min));
                curveDiag.ListDefs.Add(new Results.RSBlockCurveDef(b4, Results.RSMinMaxAveEnum.Max));
                curveDiag.ListDefs.Add(new Results.RSBlockCurveDef(b4, Results.RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(curveDiag);
            }
        }
    }
}

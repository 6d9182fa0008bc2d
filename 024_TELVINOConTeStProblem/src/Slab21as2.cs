/*
 * Builds a complete two-dimensional casting problem for a slab by filling the TELVINOProblem2D it
 * is given. The model is five rectangles stacked in one column on twelve named base points: ground
 * at the bottom, then insulation, a young-concrete slab and two screed layers. Init first creates
 * the handling objects in p.Descr, then creates the geometry and binds each block, and selected
 * block edges, to those handlings. Every Handling or Weather assignment is followed by an Attach
 * on the assigned object's RefManager. Once the description is complete it recalculates filling,
 * checks bound visibility and analyzes mesh size, then registers result diagram definitions whose
 * set depends on p.IsMoist.
 */
using TELVINO.ConTeSt;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.StructureGeometry;


namespace TELVINO.ConTeSt.Problem
{
    /// <summary>
    /// A static holder with no fields, so everything Init creates lives in the problem object
    /// passed in.
    /// </summary>
    public static class Slab21as2
    {
        /// <summary>
        /// Changes p in place and returns nothing. It expects p.Descr to exist, and each block is
        /// looked up in p.Descr.BlockMapping right after AddBlock, so AddBlock must create that
        /// mapping entry. p.IsMoist is read many times and must give the same answer at each check.
        /// isoGroundH is created under one check and dereferenced under two later ones, so a change
        /// in between would break that pairing.
        /// </summary>
        public static void Init(TELVINOProblem2D p)
        {
            p.Descr.ListCableHandling.Add(new CDCableHandling(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Kabelhantering1")));
            p.Descr.ListHoleHandling.Add(new CDHoleHandling(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Rörhantering1")));
            // The weather is built with p.IsMoist and then read back as ListWeather[0] by all four
            // top-surface handlings below. Index 0 is this entry only if the list was empty when
            // Init was called.
            p.Descr.ListWeather.Add(new CDWeather(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Vädret"), p.IsMoist));
            // tAux is kept in a local because it is bound later to block3's MovingBound rather
            // than to an edge. TempDiff is the only property the code changes on it.
            CDBdHMoving tAux = new CDBdHMoving(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Rörlig gjutrand"));
            tAux.TempDiff = 5;
            p.Descr.ListBoundHandling.Add(tAux);
            // Handling for block3's upper edge. It is created before the two screed top handlings
            // because they take their Moist value from it.
            CDBdHTopYCGlatt bdHTopYCGlatt = new CDBdHTopYCGlatt(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Ovansida ung betong"), p.IsMoist);
            bdHTopYCGlatt.Weather = p.Descr.ListWeather[0];
            // Every object that gets a Weather in this method is attached to that weather's
            // RefManager right away. The same pairing is used for every Handling assignment below.
            p.Descr.ListWeather[0].RefManager.Attach(bdHTopYCGlatt);
            p.Descr.ListBoundHandling.Add(bdHTopYCGlatt);
            // Handling for block4's upper edge. It shares the weather with the other top handlings
            // and takes its Moist value from bdHTopYCGlatt rather than keeping its own.
            CDBdHTopSC bdHTopSc = new CDBdHTopSC(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Ovansida avjämning"), p.IsMoist);
            bdHTopSc.Weather = p.Descr.ListWeather[0];
            bdHTopSc.Moist = bdHTopYCGlatt.Moist;
            p.Descr.ListWeather[0].RefManager.Attach(bdHTopSc);
            p.Descr.ListBoundHandling.Add(bdHTopSc);
            // Same setup as bdHTopSc, but it is bound to block5's upper edge, which is the top of
            // the whole stack.
            CDBdHTopSCFloor bdHTopScFloor = new CDBdHTopSCFloor(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Ovansida avjämning golv"), p.IsMoist);
            bdHTopScFloor.Weather = p.Descr.ListWeather[0];
            bdHTopScFloor.Moist = bdHTopYCGlatt.Moist;
            p.Descr.ListWeather[0].RefManager.Attach(bdHTopScFloor);
            p.Descr.ListBoundHandling.Add(bdHTopScFloor);
            // Bound to block2's upper edge. Unlike the three top handlings above it gets no Moist
            // assignment, so it keeps the value its constructor derived from p.IsMoist.
            CDBdHTopYC bdHTopYC = new CDBdHTopYC(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Ovansida"), p.IsMoist);
            bdHTopYC.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(bdHTopYC);
            p.Descr.ListBoundHandling.Add(bdHTopYC);
            // Fixed-condition handling for the lower edge of block1, the bottom of the model. HTC,
            // UseLayers and Temp are set here, and no other handling in this method shares these
            // values.
            CDBdHConstantNonAir constant = new CDBdHConstantNonAir(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Mark undre snitt"));
            constant.HTC.HTC = 1000;
            constant.HTC.UseLayers = false;
            constant.Temp = 6;
            p.Descr.ListBoundHandling.Add(constant);
            // The five block handlings are added to ListBlockHandling in the order ground,
            // youngConc, insul, screedLo, screedUp. This differs from the geometric order, where
            // the insulation lies between the ground and the slab.
            CDBlHGround ground = new CDBlHGround(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Mark"));
            CDBlHInsMtrl insul = new CDBlHInsMtrl(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Isolering"));
            // youngConc is the only block handling that receives p.Descr.SimType.
            CDBlHYoungConcrete youngConc = new CDBlHYoungConcrete(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Ung betong"), p.Descr.SimType);
            CDBlHScreed screedLo = new CDBlHScreed(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Avjämning undre lager"));
            CDBlHScreed screedUp = new CDBlHScreed(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Avjämning övre lager"));
            p.Descr.ListBlockHandling.Add(ground);
            p.Descr.ListBlockHandling.Add(youngConc);
            p.Descr.ListBlockHandling.Add(insul);
            p.Descr.ListBlockHandling.Add(screedLo);
            p.Descr.ListBlockHandling.Add(screedUp);
            // The size manager must be set before any AddBasePoint call, since each call passes it
            // along with symbolic coordinate names. Points are given by name pairs, not numbers:
            // two x names and six y names give twelve corners, with p(2k-1) at (x1, yk) and p(2k)
            // at (x2, yk). For example, p7 is (x1, y4).
            p.Geo.SizeManager = new SGSMSlab21as2();
            SGPoint p1 = p.Geo.AddBasePoint("x1", "y1", p.Geo.SizeManager);
            SGPoint p2 = p.Geo.AddBasePoint("x2", "y1", p.Geo.SizeManager);
            SGPoint p3 = p.Geo.AddBasePoint("x1", "y2", p.Geo.SizeManager);
            SGPoint p4 = p.Geo.AddBasePoint("x2", "y2", p.Geo.SizeManager);
            SGPoint p5 = p.Geo.AddBasePoint("x1", "y3", p.Geo.SizeManager);
            SGPoint p6 = p.Geo.AddBasePoint("x2", "y3", p.Geo.SizeManager);
            SGPoint p7 = p.Geo.AddBasePoint("x1", "y4", p.Geo.SizeManager);
            SGPoint p8 = p.Geo.AddBasePoint("x2", "y4", p.Geo.SizeManager);
            SGPoint p9 = p.Geo.AddBasePoint("x1", "y5", p.Geo.SizeManager);
            SGPoint p10 = p.Geo.AddBasePoint("x2", "y5", p.Geo.SizeManager);
            SGPoint p11 = p.Geo.AddBasePoint("x1", "y6", p.Geo.SizeManager);
            SGPoint p12 = p.Geo.AddBasePoint("x2", "y6", p.Geo.SizeManager);
            // Each block lists its corners as (x1,yk), (x2,yk), (x2,yk+1), (x1,yk+1); for block1
            // that is p1, p2, p4, p3, spanning y1 to y2. Consecutive blocks share an edge, so the
            // five blocks cover y1 to y6 as one column.
            SGBlock block1 = p.AddBlock(new System.Collections.Generic.List<SGPoint>() { p1, p2, p4, p3 });
            block1.Name.GivenName = TELVINO.ConTeSt.MiscNoSer.Xlator.X("Mark");
            // Ground is the only block given a start temperature, the GroundModel type. The other
            // blocks keep whatever their mappings hold by default.
            p.Descr.BlockMapping[block1].IsYoungConcrete = false;
            p.Descr.BlockMapping[block1].Handling = ground;
            p.Descr.BlockMapping[block1].Handling.RefManager.Attach(p.Descr.BlockMapping[block1]);
            p.Descr.BlockMapping[block1].StartTemp.TempType = CDStartTemp.StartTempType.GroundModel;
            SGBlock block2 = p.AddBlock(new System.Collections.Generic.List<SGPoint>() { p3, p4, p6, p5 });
            block2.Name.GivenName = TELVINO.ConTeSt.MiscNoSer.Xlator.X("Isolering");
            // Insulation is marked as not young concrete and is given neither a screed flag nor a
            // start temperature.
            p.Descr.BlockMapping[block2].IsYoungConcrete = false;
            p.Descr.BlockMapping[block2].Handling = insul;
            p.Descr.BlockMapping[block2].Handling.RefManager.Attach(p.Descr.BlockMapping[block2]);
            SGBlock block3 = p.AddBlock(new System.Collections.Generic.List<SGPoint>() { p5, p6, p8, p7 });
            block3.Name.GivenName = TELVINO.ConTeSt.MiscNoSer.Xlator.X("Platta");
            // block3 is the only block marked as young concrete.
            p.Descr.BlockMapping[block3].IsYoungConcrete = true;
            p.Descr.BlockMapping[block3].Handling = youngConc;
            p.Descr.BlockMapping[block3].Handling.RefManager.Attach(p.Descr.BlockMapping[block3]);
            // EquDepth 40 is set only in moist mode. The moist-mode diagrams below add
            // RSDepthCurveDef(block3, 40, true) with the same value.
            if (p.IsMoist) p.Descr.BlockMapping[block3].Moist.EquDepth = 40;
            SGBlock block4 = p.AddBlock(new System.Collections.Generic.List<SGPoint>() { p7, p8, p10, p9 });
            block4.Name.GivenName = TELVINO.ConTeSt.MiscNoSer.Xlator.X("Avjämning undre lager");
            // The screed blocks use IsScreed instead of IsYoungConcrete.
            p.Descr.BlockMapping[block4].IsScreed = true;
            p.Descr.BlockMapping[block4].Handling = screedLo;
            p.Descr.BlockMapping[block4].Handling.RefManager.Attach(p.Descr.BlockMapping[block4]);
            // DependentOnBlock forms a chain: block4 points to the slab mapping, and block5 points
            // to block4's mapping.
            p.Descr.BlockMapping[block4].DependentOnBlock = p.Descr.BlockMapping[block3];
            SGBlock block5 = p.AddBlock(new System.Collections.Generic.List<SGPoint>() { p9, p10, p12, p11 });
            block5.Name.GivenName = TELVINO.ConTeSt.MiscNoSer.Xlator.X("Avjämning övre lager");
            p.Descr.BlockMapping[block5].IsScreed = true;
            p.Descr.BlockMapping[block5].Handling = screedUp;
            p.Descr.BlockMapping[block5].Handling.RefManager.Attach(p.Descr.BlockMapping[block5]);
            p.Descr.BlockMapping[block5].DependentOnBlock = p.Descr.BlockMapping[block4];
            // Stays null in dry mode. Each later use of it sits inside an IsMoist check.
            CDBdHMEIsoGround isoGroundH = null;
            if (p.IsMoist)
            {
                // Built from the ground and insulation mappings and added to ListMEBoundHandling.
                // The only place it is attached below is the Moist part of block3's lower edge.
                // RH, Z and IsSealed are the only properties set.
                isoGroundH = new CDBdHMEIsoGround(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Fuktrand mot isolering/mark"), p.Descr.BlockMapping[block1], p.Descr.BlockMapping[block2]);
                isoGroundH.RH = 100;
                isoGroundH.Z = 2e6;
                isoGroundH.IsSealed = true;
                p.Descr.ListMEBoundHandling.Add(isoGroundH);
            }
            // The three concrete channels share the x name mx1 and differ only in their y name
            // (my3, my2, my1). The air channel is placed by type, not by coordinates. The channel
            // objects are used by the dry-mode comparison diagrams.
            SGMeasurementChannel t1Channel = p.AddChannel("mx1", "my3", TELVINO.ConTeSt.MiscNoSer.Xlator.X("Snitt överst ung betong"));
            SGMeasurementChannel t2Channel = p.AddChannel("mx1", "my2", TELVINO.ConTeSt.MiscNoSer.Xlator.X("Snitt mitten ung betong"));
            SGMeasurementChannel t3Channel = p.AddChannel("mx1", "my1", TELVINO.ConTeSt.MiscNoSer.Xlator.X("Snitt underst ung betong"));
            SGMeasurementChannel airChannel = p.AddChannel(SGMeasurementChannel.TypeEnum.Air, TELVINO.ConTeSt.MiscNoSer.Xlator.X("Luft"));
            // bIntern and hb are reused for every edge. An edge is found by passing the midpoint
            // of its two corners to FindBound on the block that owns it; for block1, (p1+p2)/2
            // selects the lower edge on y1. The order of the corners in the sum does not matter,
            // as (p6+p5)/2 shows.
            SGBlockBound bIntern; CDBlockBound hb;
            bIntern = block1.FindBound((p1 + p2) / 2);
            bIntern.Name.GivenName = TELVINO.ConTeSt.MiscNoSer.Xlator.X("Undre snitt");
            // Only edges that receive a handling are looked up in BoundMapping and given BoundType
            // NORMAL. All side edges, and the lower edges of both screeds, only get a display
            // name.
            hb = p.Descr.BlockMapping[block1].BoundMapping[bIntern];
            hb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            hb.Handling = constant;
            constant.RefManager.Attach(hb);
            // The side edges of every block are named the same way, with (x1 corners)/2 for the
            // left and (x2 corners)/2 for the right.
            bIntern = block1.FindBound((p1 + p3) / 2);
            bIntern.Name.GivenName = TELVINO.ConTeSt.MiscNoSer.Xlator.X("Vänster snitt");
            bIntern = block1.FindBound((p2 + p4) / 2);
            bIntern.Name.GivenName = TELVINO.ConTeSt.MiscNoSer.Xlator.X("Höger snitt");
            // block2's upper edge lies on the same line as block3's lower edge. Each is fetched
            // through its own block and its own BoundMapping, so they are set up separately:
            // block2's edge gets bdHTopYC, while block3's edge gets only a moisture handling.
            bIntern = block2.FindBound((p5 + p6) / 2);
            bIntern.Name.GivenName = TELVINO.ConTeSt.MiscNoSer.Xlator.X("Ovansida");
            hb = p.Descr.BlockMapping[block2].BoundMapping[bIntern];
            hb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            hb.Handling = bdHTopYC;
            bdHTopYC.RefManager.Attach(hb);
            bIntern = block2.FindBound((p3 + p5) / 2);
            bIntern.Name.GivenName = TELVINO.ConTeSt.MiscNoSer.Xlator.X("Vänster snitt");
            bIntern = block2.FindBound((p4 + p6) / 2);
            bIntern.Name.GivenName = TELVINO.ConTeSt.MiscNoSer.Xlator.X("Höger snitt");
            // BoundType is set to NORMAL here, but no Handling is assigned. In moist mode only the
            // Moist part is bound, to isoGroundH.
            bIntern = block3.FindBound((p6 + p5) / 2);
            bIntern.Name.GivenName = TELVINO.ConTeSt.MiscNoSer.Xlator.X("Undersida mot isolering/mark");
            hb = p.Descr.BlockMapping[block3].BoundMapping[bIntern];
            hb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            if (p.IsMoist)
            {
                // isoGroundH is non-null here because this branch uses the same IsMoist test that
                // created it.
                hb.Moist.Handling = isoGroundH;
                isoGroundH.RefManager.Attach(hb.Moist);
            }
            bIntern = block3.FindBound((p6 + p8) / 2);
            bIntern.Name.GivenName = TELVINO.ConTeSt.MiscNoSer.Xlator.X("Höger snitt");
            bIntern = block3.FindBound((p5 + p7) / 2);
            bIntern.Name.GivenName = TELVINO.ConTeSt.MiscNoSer.Xlator.X("Vänster snitt");
            // block3's upper edge, on y4, takes bdHTopYCGlatt. block4's lower edge lies on the
            // same line but below it is only named.
            bIntern = block3.FindBound((p7 + p8) / 2);
            bIntern.Name.GivenName = TELVINO.ConTeSt.MiscNoSer.Xlator.X("Ovansida ung betong");
            hb = p.Descr.BlockMapping[block3].BoundMapping[bIntern];
            hb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            hb.Handling = bdHTopYCGlatt;
            bdHTopYCGlatt.RefManager.Attach(hb);
            // The moving bound belongs to block3's mapping rather than to an edge found with
            // FindBound. tAux is attached to it in the same way as edge handlings are.
            p.Descr.BlockMapping[block3].MovingBound.Handling = tAux;
            tAux.RefManager.Attach(p.Descr.BlockMapping[block3].MovingBound);
            // Lower screed: only its upper edge, on y5, receives a handling, bdHTopSc.
            bIntern = block4.FindBound((p7 + p8) / 2);
            bIntern.Name.GivenName = TELVINO.ConTeSt.MiscNoSer.Xlator.X("Undersida avjämning");
            bIntern = block4.FindBound((p8 + p10) / 2);
            bIntern.Name.GivenName = TELVINO.ConTeSt.MiscNoSer.Xlator.X("Höger snitt");
            bIntern = block4.FindBound((p7 + p9) / 2);
            bIntern.Name.GivenName = TELVINO.ConTeSt.MiscNoSer.Xlator.X("Vänster snitt");
            bIntern = block4.FindBound((p9 + p10) / 2);
            bIntern.Name.GivenName = TELVINO.ConTeSt.MiscNoSer.Xlator.X("Ovansida avjämning");
            hb = p.Descr.BlockMapping[block4].BoundMapping[bIntern];
            hb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            hb.Handling = bdHTopSc;
            bdHTopSc.RefManager.Attach(hb);
            // Upper screed: its upper edge, on y6, is the top of the model and takes
            // bdHTopScFloor.
            bIntern = block5.FindBound((p9 + p10) / 2);
            bIntern.Name.GivenName = TELVINO.ConTeSt.MiscNoSer.Xlator.X("Undersida avjämning");
            bIntern = block5.FindBound((p10 + p12) / 2);
            bIntern.Name.GivenName = TELVINO.ConTeSt.MiscNoSer.Xlator.X("Höger snitt");
            bIntern = block5.FindBound((p9 + p11) / 2);
            bIntern.Name.GivenName = TELVINO.ConTeSt.MiscNoSer.Xlator.X("Vänster snitt");
            bIntern = block5.FindBound((p11 + p12) / 2);
            bIntern.Name.GivenName = TELVINO.ConTeSt.MiscNoSer.Xlator.X("Ovansida avjämning");
            hb = p.Descr.BlockMapping[block5].BoundMapping[bIntern];
            hb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            hb.Handling = bdHTopScFloor;
            bdHTopScFloor.RefManager.Attach(hb);
            // These three calls run only after every block, edge and handling has been set, so
            // they act on the finished description.
            p.Descr.RecalcFilling();
            p.Descr.CheckBoundVisibility(false);
            p.MeshSize.Analyze(p.Descr);
            {
                p.Results.AddDiagDef(new RSMeshDiagDef());
                p.Results.AddDiagDef(new RSEventListDef());
                p.Results.AddDiagDef(new RSEarlyFreezingMapDef());
                p.Results.AddDiagDef(new RSTMaxExceededMapDef());

                // Each quantity gets a pair of maps: an animated map and a depth-by-time map using
                // MiddleCutAlongY. Every definition in this method, including the moisture ones,
                // passes RSSourceCompTypeEnum.Heat.
                p.Results.AddDiagDef(new RSAnimColorMapDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat));
                p.Results.AddDiagDef(new RSOneDTimeColorMapDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));
                p.Results.AddDiagDef(new RSAnimColorMapDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat));
                p.Results.AddDiagDef(new RSOneDTimeColorMapDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));
                p.Results.AddDiagDef(new RSAnimColorMapDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat));
                p.Results.AddDiagDef(new RSOneDTimeColorMapDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));
                // Moist mode adds the same pair of maps for RelativeHumidity, VaporContent,
                // VaporPressure, WaterEvap and WaterNonEvap, which makes ten more definitions.
                if (p.IsMoist)
                {
                    p.Results.AddDiagDef(new RSAnimColorMapDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.RelativeHumidity, RSSourceCompTypeEnum.Heat));
                    p.Results.AddDiagDef(new RSOneDTimeColorMapDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.RelativeHumidity, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));
                    p.Results.AddDiagDef(new RSAnimColorMapDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.VaporContent, RSSourceCompTypeEnum.Heat));
                    p.Results.AddDiagDef(new RSOneDTimeColorMapDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.VaporContent, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));
                    p.Results.AddDiagDef(new RSAnimColorMapDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.VaporPressure, RSSourceCompTypeEnum.Heat));
                    p.Results.AddDiagDef(new RSOneDTimeColorMapDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.VaporPressure, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));
                    p.Results.AddDiagDef(new RSAnimColorMapDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.WaterEvap, RSSourceCompTypeEnum.Heat));
                    p.Results.AddDiagDef(new RSOneDTimeColorMapDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.WaterEvap, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));
                    p.Results.AddDiagDef(new RSAnimColorMapDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.WaterNonEvap, RSSourceCompTypeEnum.Heat));
                    p.Results.AddDiagDef(new RSOneDTimeColorMapDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.WaterNonEvap, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));
                }

                // def is reused: each new RSCurveDiagDef is filled and added before the next one
                // replaces it. In these three diagrams block3 gets min, max and average curves,
                // while both screeds get only an average.
                RSCurveDiagDef def;
                def = new RSCurveDiagDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
                // Only the temperature diagram gets this extra depth-40 curve, and only in moist
                // mode.
                if (p.IsMoist) def.ListDefs.Add(new RSDepthCurveDef(block3, 40, true));
                def.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Min));
                def.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Max));
                def.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Ave));
                def.ListDefs.Add(new RSBlockCurveDef(block4, RSMinMaxAveEnum.Ave));
                def.ListDefs.Add(new RSBlockCurveDef(block5, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(def);
                def = new RSCurveDiagDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
                def.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Min));
                def.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Max));
                def.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Ave));
                def.ListDefs.Add(new RSBlockCurveDef(block4, RSMinMaxAveEnum.Ave));
                def.ListDefs.Add(new RSBlockCurveDef(block5, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(def);
                def = new RSCurveDiagDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
                def.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Min));
                def.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Max));
                def.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Ave));
                def.ListDefs.Add(new RSBlockCurveDef(block4, RSMinMaxAveEnum.Ave));
                def.ListDefs.Add(new RSBlockCurveDef(block5, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(def);

                // Dry mode only. Each concrete channel appears twice, once with false and once
                // with true. The air channel appears only in the temperature diagram, and only
                // with false.
                if (!p.IsMoist)
                {
                    def = new RSCurveDiagDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Mätdata jmf. simulering"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
                    def.ListDefs.Add(new RSChannelCurveDef(t1Channel, false));
                    def.ListDefs.Add(new RSChannelCurveDef(t1Channel, true));
                    def.ListDefs.Add(new RSChannelCurveDef(t2Channel, false));
                    def.ListDefs.Add(new RSChannelCurveDef(t2Channel, true));
                    def.ListDefs.Add(new RSChannelCurveDef(t3Channel, false));
                    def.ListDefs.Add(new RSChannelCurveDef(t3Channel, true));
                    def.ListDefs.Add(new RSChannelCurveDef(airChannel, false));
                    p.Results.AddDiagDef(def);

                    def = new RSCurveDiagDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Mätdata jmf. simulering"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
                    def.ListDefs.Add(new RSChannelCurveDef(t1Channel, false));
                    def.ListDefs.Add(new RSChannelCurveDef(t1Channel, true));
                    def.ListDefs.Add(new RSChannelCurveDef(t2Channel, false));
                    def.ListDefs.Add(new RSChannelCurveDef(t2Channel, true));
                    def.ListDefs.Add(new RSChannelCurveDef(t3Channel, false));
                    def.ListDefs.Add(new RSChannelCurveDef(t3Channel, true));
                    p.Results.AddDiagDef(def);

                    def = new RSCurveDiagDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Mätdata jmf. simulering"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
                    def.ListDefs.Add(new RSChannelCurveDef(t1Channel, false));
                    def.ListDefs.Add(new RSChannelCurveDef(t1Channel, true));
                    def.ListDefs.Add(new RSChannelCurveDef(t2Channel, false));
                    def.ListDefs.Add(new RSChannelCurveDef(t2Channel, true));
                    def.ListDefs.Add(new RSChannelCurveDef(t3Channel, false));
                    def.ListDefs.Add(new RSChannelCurveDef(t3Channel, true));
                    p.Results.AddDiagDef(def);
                }

                // Moist mode only. Temperature, maturity and strength each get eight depth curves
                // in block3, at 1, 10, 20, 40, 60, 80, 90 and 99, all with false.
                if (p.IsMoist)
                {

                    def = new RSCurveDiagDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Olika djup"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 1, false));
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 10, false));
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 20, false));
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 40, false));
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 60, false));
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 80, false));
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 90, false));
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 99, false));
                    p.Results.AddDiagDef(def);
                    def = new RSCurveDiagDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Olika djup"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 1, false));
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 10, false));
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 20, false));
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 40, false));
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 60, false));
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 80, false));
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 90, false));
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 99, false));
                    p.Results.AddDiagDef(def);
                    def = new RSCurveDiagDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Olika djup"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 1, false));
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 10, false));
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 20, false));
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 40, false));
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 60, false));
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 80, false));
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 90, false));
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 99, false));
                    p.Results.AddDiagDef(def);

                    // For each of the five moisture quantities two diagrams follow. The first has
                    // the depth-40 curve with true plus min, max and average for block3, block4
                    // and block5; unlike the temperature diagram, the screeds get min and max here
                    // too. The second is the same eight-depth set as above.
                    def = new RSCurveDiagDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Blockens min/max/medel/ekv. djup"), RSResultValueTypeEnum.RelativeHumidity, RSSourceCompTypeEnum.Heat);
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 40, true));
                    def.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Min));
                    def.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Max));
                    def.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Ave));
                    def.ListDefs.Add(new RSBlockCurveDef(block4, RSMinMaxAveEnum.Min));
                    def.ListDefs.Add(new RSBlockCurveDef(block4, RSMinMaxAveEnum.Max));
                    def.ListDefs.Add(new RSBlockCurveDef(block4, RSMinMaxAveEnum.Ave));
                    def.ListDefs.Add(new RSBlockCurveDef(block5, RSMinMaxAveEnum.Min));
                    def.ListDefs.Add(new RSBlockCurveDef(block5, RSMinMaxAveEnum.Max));
                    def.ListDefs.Add(new RSBlockCurveDef(block5, RSMinMaxAveEnum.Ave));
                    p.Results.AddDiagDef(def);
                    def = new RSCurveDiagDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Olika djup"), RSResultValueTypeEnum.RelativeHumidity, RSSourceCompTypeEnum.Heat);
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 1, false));
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 10, false));
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 20, false));
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 40, false));
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 60, false));
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 80, false));
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 90, false));
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 99, false));
                    p.Results.AddDiagDef(def);

                    def = new RSCurveDiagDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Blockens min/max/medel/ekv. djup"), RSResultValueTypeEnum.VaporContent, RSSourceCompTypeEnum.Heat);
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 40, true));
                    def.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Min));
                    def.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Max));
                    def.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Ave));
                    def.ListDefs.Add(new RSBlockCurveDef(block4, RSMinMaxAveEnum.Min));
                    def.ListDefs.Add(new RSBlockCurveDef(block4, RSMinMaxAveEnum.Max));
                    def.ListDefs.Add(new RSBlockCurveDef(block4, RSMinMaxAveEnum.Ave));
                    def.ListDefs.Add(new RSBlockCurveDef(block5, RSMinMaxAveEnum.Min));
                    def.ListDefs.Add(new RSBlockCurveDef(block5, RSMinMaxAveEnum.Max));
                    def.ListDefs.Add(new RSBlockCurveDef(block5, RSMinMaxAveEnum.Ave));
                    p.Results.AddDiagDef(def);
                    def = new RSCurveDiagDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Olika djup"), RSResultValueTypeEnum.VaporContent, RSSourceCompTypeEnum.Heat);
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 1, false));
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 10, false));
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 20, false));
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 40, false));
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 60, false));
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 80, false));
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 90, false));
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 99, false));
                    p.Results.AddDiagDef(def);

                    def = new RSCurveDiagDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Blockens min/max/medel/ekv. djup"), RSResultValueTypeEnum.VaporPressure, RSSourceCompTypeEnum.Heat);
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 40, true));
                    def.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Min));
                    def.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Max));
                    def.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Ave));
                    def.ListDefs.Add(new RSBlockCurveDef(block4, RSMinMaxAveEnum.Min));
                    def.ListDefs.Add(new RSBlockCurveDef(block4, RSMinMaxAveEnum.Max));
                    def.ListDefs.Add(new RSBlockCurveDef(block4, RSMinMaxAveEnum.Ave));
                    def.ListDefs.Add(new RSBlockCurveDef(block5, RSMinMaxAveEnum.Min));
                    def.ListDefs.Add(new RSBlockCurveDef(block5, RSMinMaxAveEnum.Max));
                    def.ListDefs.Add(new RSBlockCurveDef(block5, RSMinMaxAveEnum.Ave));
                    p.Results.AddDiagDef(def);
                    def = new RSCurveDiagDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Olika djup"), RSResultValueTypeEnum.VaporPressure, RSSourceCompTypeEnum.Heat);
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 1, false));
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 10, false));
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 20, false));
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 40, false));
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 60, false));
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 80, false));
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 90, false));
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 99, false));
                    p.Results.AddDiagDef(def);

                    def = new RSCurveDiagDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Blockens min/max/medel/ekv. djup"), RSResultValueTypeEnum.WaterEvap, RSSourceCompTypeEnum.Heat);
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 40, true));
                    def.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Min));
                    def.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Max));
                    def.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Ave));
                    def.ListDefs.Add(new RSBlockCurveDef(block4, RSMinMaxAveEnum.Min));
                    def.ListDefs.Add(new RSBlockCurveDef(block4, RSMinMaxAveEnum.Max));
                    def.ListDefs.Add(new RSBlockCurveDef(block4, RSMinMaxAveEnum.Ave));
                    def.ListDefs.Add(new RSBlockCurveDef(block5, RSMinMaxAveEnum.Min));
                    def.ListDefs.Add(new RSBlockCurveDef(block5, RSMinMaxAveEnum.Max));
                    def.ListDefs.Add(new RSBlockCurveDef(block5, RSMinMaxAveEnum.Ave));
                    p.Results.AddDiagDef(def);
                    def = new RSCurveDiagDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Olika djup"), RSResultValueTypeEnum.WaterEvap, RSSourceCompTypeEnum.Heat);
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 1, false));
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 10, false));
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 20, false));
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 40, false));
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 60, false));
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 80, false));
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 90, false));
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 99, false));
                    p.Results.AddDiagDef(def);

                    def = new RSCurveDiagDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Blockens min/max/medel/ekv. djup"), RSResultValueTypeEnum.WaterNonEvap, RSSourceCompTypeEnum.Heat);
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 40, true));
                    def.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Min));
                    def.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Max));
                    def.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Ave));
                    def.ListDefs.Add(new RSBlockCurveDef(block4, RSMinMaxAveEnum.Min));
                    def.ListDefs.Add(new RSBlockCurveDef(block4, RSMinMaxAveEnum.Max));
                    def.ListDefs.Add(new RSBlockCurveDef(block4, RSMinMaxAveEnum.Ave));
                    def.ListDefs.Add(new RSBlockCurveDef(block5, RSMinMaxAveEnum.Min));
                    def.ListDefs.Add(new RSBlockCurveDef(block5, RSMinMaxAveEnum.Max));
                    def.ListDefs.Add(new RSBlockCurveDef(block5, RSMinMaxAveEnum.Ave));
                    p.Results.AddDiagDef(def);
                    def = new RSCurveDiagDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Olika djup"), RSResultValueTypeEnum.WaterNonEvap, RSSourceCompTypeEnum.Heat);
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 1, false));
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 10, false));
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 20, false));
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 40, false));
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 60, false));
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 80, false));
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 90, false));
                    def.ListDefs.Add(new RSDepthCurveDef(block3, 99, false));
                    p.Results.AddDiagDef(def);
                    // The RH measurement-point list is added last, and only in moist mode.
                    p.Results.AddDiagDef(new RSMeasurementPointRHListDef());
                }
            }
        }
    }

}

/*
 * Sets up a complete two-layer slab problem in one static call. It creates handling objects in the
 * problem description, defines six base points that form two stacked rectangular blocks, wires the
 * blocks and their edges to those handlings, and registers result diagrams. Every assignment of a
 * handling is paired with an Attach on that handling's RefManager, so each handling keeps track of
 * what refers to it. Handlings are read back by index (ListWeather[0], ListBlockHandling[0] and
 * [1]), so the order of the Add calls decides which block gets which handling. The description is
 * finalized and the mesh size analyzed only after all geometry and mappings exist, and the result
 * definitions come last because they refer to the blocks and channels created earlier.
 */
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.StructureGeometry;

namespace TELVINO.ConTeSt.Problem
{
    /// <summary>
    /// Builds the two-block slab case (old concrete below, young concrete cast on top) into an
    /// empty problem; handling lists are filled by position, so call it only on a fresh
    /// TELVINOProblem2D.
    /// </summary>
    public static class Slab02
    {
        /// <summary>
        /// Changes p in place and returns nothing; p.IsMoist is passed to the weather and both
        /// static boundary handlings, and it also decides whether the extra moisture diagrams are
        /// registered near the end.
        /// </summary>
        static public void Init(TELVINOProblem2D p)
        {
            p.Descr.ListCableHandling.Add(new CDCableHandling(Xlator.XI(@"af7c9d70-80ae-4c15-96e5-2c18debcf221",@"Kabelhantering1")));
            p.Descr.ListHoleHandling.Add(new CDHoleHandling(Xlator.XI(@"15052afe-e6b6-4acb-8223-290e64ce878f",@"Rörhantering1")));
            // The single weather entry created here is later read back as ListWeather[0] by both
            // the bottom and the top boundary handlings.
            p.Descr.ListWeather.Add(new CDWeather(Xlator.XI(@"2d244d04-f339-403f-b74a-6a4a42395a23",@"Vädret"), p.IsMoist));

            var BdHTopMovingConc = new CDBdHMoving(Xlator.XI(@"193cc2b5-c62f-43ae-bc7e-95484b3edf5f",@"Rörlig gjutrand"));
            BdHTopMovingConc.TempDiff = 5.0;
            p.Descr.ListBoundHandling.Add(BdHTopMovingConc);

            // The handling is built with p.IsMoist and then given the shared weather; Attach
            // registers it with the weather's RefManager as one of the weather's referrers.
            var BdHBottomOldC = new CDBdHBottomOldC(Xlator.XI(@"fccdc878-188b-4e04-8806-3192bce9fdc4",@"Undersida gammal betong"), p.IsMoist);
            BdHBottomOldC.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(BdHBottomOldC);
            p.Descr.ListBoundHandling.Add(BdHBottomOldC);

            // Wired the same way as the bottom handling: it shares weather entry 0 and is
            // registered as a second referrer of that weather.
            var BdHTopYCGlatt = new CDBdHTopYCGlatt(Xlator.XI(@"ae12301f-2172-48c6-9069-dbf83c4106c5",@"Ovansida ung betong"), p.IsMoist);
            BdHTopYCGlatt.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(BdHTopYCGlatt);
            p.Descr.ListBoundHandling.Add(BdHTopYCGlatt);

            // The old-concrete handling is created with CDSimTypeEnum.Temp fixed, while the
            // young-concrete handling follows p.Descr.SimType; indices 0 and 1 of
            // ListBlockHandling are relied on below for the bottom and top block.
            p.Descr.ListBlockHandling.Add(new CDBlHOldConcrete(Xlator.XI(@"2078df79-03fa-4698-854d-ca6b759bd5e6",@"Gammal betong"), CDSimTypeEnum.Temp));
            p.Descr.ListBlockHandling.Add(new CDBlHYoungConcrete(Xlator.XI(@"aee07629-b0db-4f1c-bd8c-366a36438f5e",@"Ung betong"), p.Descr.SimType));

            // BIG use the special size manager!
            p.Geo.SizeManager = new SGSMSlab02();

            // Declared outside the scoped blocks below so that the channels and blocks are still
            // in reach for the result definitions at the end of the method.
            SGMeasurementChannel sgmcTop;
            SGMeasurementChannel sgmcMid;
            SGMeasurementChannel sgmcBottom;
            SGMeasurementChannel sgmcAir;
            SGBlock blBottom;
            SGBlock blTop;

            // The size manager must already be set, since each AddBasePoint receives it. Points
            // are given by the symbolic names x1, x2 and y1 to y3, forming a 2 by 3 grid: p1
            // (x1,y1), p2 (x2,y1), p3 (x1,y2), p4 (x2,y2), p5 (x1,y3), p6 (x2,y3).
            var p1 = p.Geo.AddBasePoint(@"x1", @"y1", p.Geo.SizeManager);
            var p2 = p.Geo.AddBasePoint(@"x2", @"y1", p.Geo.SizeManager);
            var p3 = p.Geo.AddBasePoint(@"x1", @"y2", p.Geo.SizeManager);
            var p4 = p.Geo.AddBasePoint(@"x2", @"y2", p.Geo.SizeManager);
            var p5 = p.Geo.AddBasePoint(@"x1", @"y3", p.Geo.SizeManager);
            var p6 = p.Geo.AddBasePoint(@"x2", @"y3", p.Geo.SizeManager);
            {
                // Corners go round the rectangle in order (x1,y1), (x2,y1), (x2,y2), (x1,y2),
                // which is counter-clockwise when x2 > x1 and y2 > y1; the edge p3-p4 is shared
                // with the top block.
                var lstPoints = new List<SGPoint> { p1, p2, p4, p3 };
                blBottom = p.AddBlock(lstPoints);
                blBottom.Name.GivenName = Xlator.XI(@"7c892d04-cd37-4e02-a1a7-216f6c38f432",@"Undre bjälklag");
                // BlockMapping[blBottom] is read right after AddBlock. The handling is set first,
                // and then this mapping is attached as a referrer of that handling.
                p.Descr.BlockMapping[blBottom].IsYoungConcrete = false;
                p.Descr.BlockMapping[blBottom].Handling = p.Descr.ListBlockHandling[0];
                p.Descr.BlockMapping[blBottom].Handling.RefManager.Attach(p.Descr.BlockMapping[blBottom]);
            }
            {
                // Same corner order one row higher, reusing p3 and p4 so both blocks meet along
                // y2.
                var lstPoints = new List<SGPoint> { p3, p4, p6, p5 };
                blTop = p.AddBlock(lstPoints);
                blTop.Name.GivenName = Xlator.XI(@"5d49b2e4-0ed1-45b5-8ee6-6cc97a3b735c",@"Övre bjälklag");
                // Marks the top block as young concrete and gives it ListBlockHandling[1], the
                // young-concrete handling that was added second.
                p.Descr.BlockMapping[blTop].IsYoungConcrete = true;
                p.Descr.BlockMapping[blTop].Handling = p.Descr.ListBlockHandling[1];
                p.Descr.BlockMapping[blTop].Handling.RefManager.Attach(p.Descr.BlockMapping[blTop]);

                // Three channels share the symbolic x position mx1 and sit at the heights my3, my2
                // and my1; the air channel is created by type and has no position.
                sgmcTop = p.AddChannel(@"mx1", @"my3", Xlator.XI(@"849d495a-a726-4568-b49d-1a657a58bb85",@"Snitt överst ung betong"));
                sgmcMid = p.AddChannel(@"mx1", @"my2", Xlator.XI(@"c0cd98df-8a75-4140-8321-ac7757148acb",@"Snitt mitten ung betong"));
                sgmcBottom = p.AddChannel(@"mx1", @"my1", Xlator.XI(@"b919d212-4602-4ef7-af5d-7e6a2cfc7622",@"Snitt underst ung betong"));
                sgmcAir = p.AddChannel(SGMeasurementChannel.TypeEnum.Air, Xlator.XI(@"9ab8a609-a57e-4acf-a0d2-e9dc3b48d254",@"Luft"));
            }

            {
                // first block: bottom boundary & sides
                {
                    // Edges are found by their midpoint within a tolerance of 0.0005; for example,
                    // (p1+p2)/2 lies halfway between x1 and x2 at y1, the middle of the bottom
                    // edge. This is the only edge of the bottom block that gets a boundary type
                    // and a handling.
                    var sg = blBottom.FindBound((p1 + p2) / 2.0, 0.0005);
                    sg.Name.GivenName = Xlator.XI(@"4df5f80b-aa3c-49f9-94b2-ff270e4a8626",@"Undersida");
                    var cd = p.Descr.BlockMapping[blBottom].BoundMapping[sg];
                    cd.BoundType = CDBlockBound.BoundTypeType.NORMAL;
                    cd.Handling = BdHBottomOldC;
                    BdHBottomOldC.RefManager.Attach(cd);
                }
                {
                    // Side edges only receive a name here; their boundary mapping is left
                    // unchanged.
                    var sg = blBottom.FindBound((p1 + p3) / 2.0, 0.0005);
                    sg.Name.GivenName = Xlator.XI(@"e5cd1fcc-0660-4656-83e6-56c02b6f1032",@"Vänster snitt");
                }
                {
                    var sg = blBottom.FindBound((p2 + p4) / 2.0, 0.0005);
                    sg.Name.GivenName = Xlator.XI(@"15b27772-549e-4551-ad8c-fcb47d3f3b1d",@"Höger snitt");
                }

                // second block: sides & top boundary
                {
                    // The top block's sides are named the same way as the bottom block's; neither
                    // block looks up the shared edge p3-p4.
                    var sg = blTop.FindBound((p3 + p5) / 2.0, 0.0005);
                    sg.Name.GivenName = Xlator.XI(@"3eb9b202-a2f2-49ba-8379-e9dea274ab80",@"Vänster snitt");
                }
                {
                    var sg = blTop.FindBound((p4 + p6) / 2.0, 0.0005);
                    sg.Name.GivenName = Xlator.XI(@"a5136498-f238-42f5-b52f-326ec05bbd2f",@"Höger snitt");
                }
                {
                    // The top edge p5-p6 gets the top-side handling, with the same pairing of the
                    // Handling assignment and Attach as on the bottom edge, so the handling's
                    // reference list stays in step.
                    var sg = blTop.FindBound((p5 + p6) / 2.0, 0.0005);
                    sg.Name.GivenName = Xlator.XI(@"851ce374-cb32-4318-a332-19df28b1e8b6",@"Ovansida ung betong");
                    var cd = p.Descr.BlockMapping[blTop].BoundMapping[sg];
                    cd.BoundType = CDBlockBound.BoundTypeType.NORMAL;
                    cd.Handling = BdHTopYCGlatt;
                    BdHTopYCGlatt.RefManager.Attach(cd);
                }
                {
                    // top boundary is allways moving
                    var tBound = p.Descr.BlockMapping[blTop];
                    // The moving bound belongs to the block mapping rather than to an edge, so it
                    // gets its own handling in addition to the static handling on the top edge.
                    tBound.MovingBound.Handling = BdHTopMovingConc;
                    BdHTopMovingConc.RefManager.Attach(tBound.MovingBound);
                }
            }

            // Runs only after every block and edge mapping has its handling, so the recalculation
            // sees the finished description; the mesh size analysis below reads the same finished
            // description.
            p.Descr.RecalcFilling();
            p.Descr.CheckBoundVisibility(false);

            p.MeshSize.Analyze(p.Descr);

            // collections of standard graphs special to this problem
            p.Results.AddDiagDef(new RSMeshDiagDef());
            p.Results.AddDiagDef(new RSEventListDef());
            p.Results.AddDiagDef(new RSEarlyFreezingMapDef());
            p.Results.AddDiagDef(new RSTMaxExceededMapDef());

            // Each result value type gets a pair of diagrams: an animated colour map and a
            // depth-time map taken along the middle cut in Y. Temperature, maturity and strength
            // always get such a pair.
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI(@"eb9b5e07-d7f3-4888-8976-3f798a0f3644",@"Animerad färgkarta"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat));
            p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));

            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI(@"a3e5651a-1da1-49c2-a8ec-7467587e9b86",@"Animerad färgkarta"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat));
            p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));

            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI(@"2fb4f15a-4241-47ac-8a64-398b76daadd4",@"Animerad färgkarta"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat));
            p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));
            // Moist problems add five more value pairs. Counting the four standard diagrams, a
            // moist setup registers 20 diagram definitions up to this point, against 10 for a dry
            // one.
            if (p.IsMoist)
            {
                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.RelativeHumidity, RSSourceCompTypeEnum.Heat));
                p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.RelativeHumidity, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));

                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.VaporContent, RSSourceCompTypeEnum.Heat));
                p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.VaporContent, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));

                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.VaporPressure, RSSourceCompTypeEnum.Heat));
                p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.VaporPressure, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));

                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.WaterEvap, RSSourceCompTypeEnum.Heat));
                p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.WaterEvap, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));

                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.WaterNonEvap, RSSourceCompTypeEnum.Heat));
                p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.WaterNonEvap, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));
            }

            {
                // Temperature curves cover the min, max and average of both blocks, six curves in
                // all, while the maturity and strength diagrams below track only the top block.
                var rscd = new RSCurveDiagDef(Xlator.XI(@"466fcd84-289c-4f3b-9bca-98229ab232ef",@"Blockens min/max/medel"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
                rscd.ListDefs.Add(new RSBlockCurveDef(blTop, RSMinMaxAveEnum.Min));
                rscd.ListDefs.Add(new RSBlockCurveDef(blTop, RSMinMaxAveEnum.Max));
                rscd.ListDefs.Add(new RSBlockCurveDef(blTop, RSMinMaxAveEnum.Ave));
                rscd.ListDefs.Add(new RSBlockCurveDef(blBottom, RSMinMaxAveEnum.Min));
                rscd.ListDefs.Add(new RSBlockCurveDef(blBottom, RSMinMaxAveEnum.Max));
                rscd.ListDefs.Add(new RSBlockCurveDef(blBottom, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(rscd);
            }
            {
                // Only blTop is plotted here, as in the strength diagram that follows.
                var rscd = new RSCurveDiagDef(Xlator.XI(@"1d9a8be5-8412-47b2-9031-a4dc9281b165",@"Blockens min/max/medel"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
                rscd.ListDefs.Add(new RSBlockCurveDef(blTop, RSMinMaxAveEnum.Min));
                rscd.ListDefs.Add(new RSBlockCurveDef(blTop, RSMinMaxAveEnum.Max));
                rscd.ListDefs.Add(new RSBlockCurveDef(blTop, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(rscd);
            }
            {
                var rscd = new RSCurveDiagDef(Xlator.XI(@"dd308c32-d076-4ed9-aee8-2ce97145f623",@"Blockens min/max/medel"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
                rscd.ListDefs.Add(new RSBlockCurveDef(blTop, RSMinMaxAveEnum.Min));
                rscd.ListDefs.Add(new RSBlockCurveDef(blTop, RSMinMaxAveEnum.Max));
                rscd.ListDefs.Add(new RSBlockCurveDef(blTop, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(rscd);
            }

            {
                // Each of the three concrete channels is added twice, once with false and once
                // with true. The air channel appears only in this temperature diagram, and only
                // once, with false.
                var rscd = new RSCurveDiagDef(Xlator.XI(@"948eac59-222c-47ca-8e61-bac11cf25d6f",@"Mätdata jmf. simulering"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
                rscd.ListDefs.Add(new RSChannelCurveDef(sgmcTop, false));
                rscd.ListDefs.Add(new RSChannelCurveDef(sgmcTop, true));
                rscd.ListDefs.Add(new RSChannelCurveDef(sgmcMid, false));
                rscd.ListDefs.Add(new RSChannelCurveDef(sgmcMid, true));
                rscd.ListDefs.Add(new RSChannelCurveDef(sgmcBottom, false));
                rscd.ListDefs.Add(new RSChannelCurveDef(sgmcBottom, true));
                rscd.ListDefs.Add(new RSChannelCurveDef(sgmcAir, false));
                p.Results.AddDiagDef(rscd);
            }
            {
                // Same channel pairs as the temperature comparison, but without the air channel.
                var rscd = new RSCurveDiagDef(Xlator.XI(@"02982af7-40d9-4d2f-b9b0-d8f34b0a9e09",@"Mätdata jmf. simulering"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
                rscd.ListDefs.Add(new RSChannelCurveDef(sgmcTop, false));
                rscd.ListDefs.Add(new RSChannelCurveDef(sgmcTop, true));
                rscd.ListDefs.Add(new RSChannelCurveDef(sgmcMid, false));
                rscd.ListDefs.Add(new RSChannelCurveDef(sgmcMid, true));
                rscd.ListDefs.Add(new RSChannelCurveDef(sgmcBottom, false));
                rscd.ListDefs.Add(new RSChannelCurveDef(sgmcBottom, true));
                p.Results.AddDiagDef(rscd);
            }
            {
                // Strength repeats the maturity channel set: the top, middle and bottom channels,
                // each with false and then true.
                var rscd = new RSCurveDiagDef(Xlator.XI(@"4d189629-c348-407a-923d-e429aac9bdc5",@"Mätdata jmf. simulering"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
                rscd.ListDefs.Add(new RSChannelCurveDef(sgmcTop, false));
                rscd.ListDefs.Add(new RSChannelCurveDef(sgmcTop, true));
                rscd.ListDefs.Add(new RSChannelCurveDef(sgmcMid, false));
                rscd.ListDefs.Add(new RSChannelCurveDef(sgmcMid, true));
                rscd.ListDefs.Add(new RSChannelCurveDef(sgmcBottom, false));
                rscd.ListDefs.Add(new RSChannelCurveDef(sgmcBottom, true));
                p.Results.AddDiagDef(rscd);
            }
        }
    }
}

/*
 * Builds a complete three-block 2D casting problem on the TELVINOProblem2D passed in: handling
 * profiles, geometry, boundary assignments, measurement channels and result diagram definitions.
 * Init first fills the description's handling lists, then sets the size manager. It creates eleven
 * base points from named coordinate keys, joins them into three polygon blocks, and finds each
 * block edge by its midpoint to name it and link it to a boundary handling. Every link between a
 * user and a profile is made from both ends: the user's Handling, Weather or CopyBoundary is set,
 * and the user is attached to the profile's RefManager or CopyRefManager. Once the description is
 * complete, Init recalculates filling, checks bound visibility and analyzes mesh size, then
 * registers map and curve diagrams over the blocks and channels.
 */
namespace TELVINO.ConTeSt.Problem
{
    using CastingDescription;
    using FloatGeometry2D;
    using MiscNoSer;
    using Results;
    using StructureGeometry;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Holds only the Init setup routine and keeps no state of its own; everything it creates is
    /// stored in the problem passed to Init.
    /// </summary>
    public static class Slab07
    {
        /// <summary>
        /// Expects the description lists to be empty on entry. Later lines reach profiles by fixed
        /// index (ListWeather[0], ListBlockHandling[0] to [2]), and those indexes match the objects
        /// added here only when nothing was in the lists beforehand.
        /// </summary>
        public static void Init(TELVINOProblem2D p)
        {
            // Add Handling Profiles
            p.Descr.ListCableHandling.Add(new CDCableHandling(Xlator.XI("0bfac3cf-ba8e-4176-88a5-4b09e48d13b7", "Kabelhantering1")));
            p.Descr.ListHoleHandling.Add(new CDHoleHandling(Xlator.XI("d29be099-6963-499d-903d-1943019c7cca", "Rörhantering1")));
            // The weather profile receives p.IsMoist as it stands at the moment Init runs.
            p.Descr.ListWeather.Add(new CDWeather(Xlator.XI("2da3c260-4120-4db2-9845-49016590d248", "Vädret"), p.IsMoist));

            // The moving-bound profile is the only boundary handling not given the weather. Its
            // TempDiff is set to 5.0, and it is assigned later only to the moving bound of bl3.
            CDBdHMoving bdH1 = new CDBdHMoving(Xlator.XI("e9bff2ac-18f2-4f72-8b64-c8b0ad60011c", "Rörlig gjutrand"));
            bdH1.TempDiff = 5.0;
            p.Descr.ListBoundHandling.Add(bdH1);

            CDBdHBottom bdH2 = new CDBdHBottom(Xlator.XI("339d7e9d-122d-4bc6-bbe2-81de8bdf9f6c", "Undersida"), false);
            // Each weather-dependent boundary profile is wired from both ends: it stores the
            // weather, and it is attached to the weather's RefManager. The same pattern repeats
            // for bdH3 to bdH7.
            bdH2.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(bdH2);
            p.Descr.ListBoundHandling.Add(bdH2);

            CDBdHTopYCGlatt bdH3 = new CDBdHTopYCGlatt(Xlator.XI("1fb9c592-ce97-44d2-9a74-86ecf9864a6e", "Ovansida ung betong"), false);
            bdH3.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(bdH3);
            p.Descr.ListBoundHandling.Add(bdH3);

            CDBdHVerticalYC bdH4 = new CDBdHVerticalYC(Xlator.XI("f0878f63-96f2-4ce7-ac21-f50d987652c2", "Vertikal sida ung betong"), false, false);
            bdH4.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(bdH4);
            p.Descr.ListBoundHandling.Add(bdH4);

            // bdH5 and bdH6 are separate instances of the same type. bdH5 later goes to the lower
            // left edge of bl1, and bdH6 goes to its right edge.
            CDBdHVertical bdH5 = new CDBdHVertical(Xlator.XI("974402e5-1a20-4c42-8300-37aeda763345", "Vänster sida gammal betong"), false);
            bdH5.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(bdH5);
            p.Descr.ListBoundHandling.Add(bdH5);

            CDBdHVertical bdH6 = new CDBdHVertical(Xlator.XI("56d4cad5-fc07-4765-b272-3c4e513cc124", "Höger sida gammal betong"), false);
            bdH6.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(bdH6);
            p.Descr.ListBoundHandling.Add(bdH6);

            // bdH7 is the only boundary profile used by several bounds: the top edge of bl1 and
            // the left and top edges of bl2 all take it.
            CDBdHTopYC bdH7 = new CDBdHTopYC(Xlator.XI("95aa9484-76d8-4f7b-bf38-d3c99a1378e6", "Ovansida gammal betong"), false);
            bdH7.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(bdH7);
            p.Descr.ListBoundHandling.Add(bdH7);

            // Add block Handling Profiles
            p.Descr.ListBlockHandling.Add(new CDBlHOldConcrete(Xlator.XI("8060f584-d472-42ba-9d00-1f86c69f4493", "Gammal betong plattbärlag"), CDSimTypeEnum.Temp));
            // Block profiles are read back by position when the blocks are created, so the order
            // here decides the assignment: bl1 takes index 0, bl2 index 1, and bl3 the
            // young-concrete profile at index 2.
            p.Descr.ListBlockHandling.Add(new CDBlHOldConcrete(Xlator.XI("8a9607d6-6eaf-4a8f-af96-359f610ac1dc", "Gammal betong vägg"), CDSimTypeEnum.Temp));
            p.Descr.ListBlockHandling.Add(new CDBlHYoungConcrete(Xlator.XI("099ff72e-a62f-4e60-8032-54ff9ea4354f", "Ung betong"), CDSimTypeEnum.Temp));

            // The size manager must be set before the base points, because each AddBasePoint call
            // is passed p.Geo.SizeManager as it is at that moment.
            p.Geo.SizeManager = new SGSMSlab07();

            // Just define the ang of the points here
            var p1 = p.Geo.AddBasePoint("x1", "y1", p.Geo.SizeManager);
            // Each point is given by a pair of coordinate keys, and keys repeat across points. For
            // example, p4, p5, p6 and p7 all use y3, while p10 and p11 share y4.
            var p2 = p.Geo.AddBasePoint("x2", "y1", p.Geo.SizeManager);
            var p3 = p.Geo.AddBasePoint("x1", "y2", p.Geo.SizeManager);
            var p4 = p.Geo.AddBasePoint("x1", "y3", p.Geo.SizeManager);
            var p5 = p.Geo.AddBasePoint("x2s", "y3", p.Geo.SizeManager);
            var p6 = p.Geo.AddBasePoint("x2", "y3", p.Geo.SizeManager);
            var p7 = p.Geo.AddBasePoint("x3", "y3", p.Geo.SizeManager);
            var p8 = p.Geo.AddBasePoint("x2s", "y3s", p.Geo.SizeManager);
            var p9 = p.Geo.AddBasePoint("x3", "y3s", p.Geo.SizeManager);
            var p10 = p.Geo.AddBasePoint("x1", "y4", p.Geo.SizeManager);
            var p11 = p.Geo.AddBasePoint("x3", "y4", p.Geo.SizeManager);


            // bl1 is the six-point polygon p1, p2, p6, p5, p4, p3. Its edge p6-p5 is shared with
            // bl2, and its edge p5-p4 is shared with bl3.
            var bl1 = p.AddBlock(new List<SGPoint>() { p1, p2, p6, p5, p4, p3 });
            bl1.Name.GivenName = Xlator.XI("b0c3a986-6cfc-405d-821d-427a86b11b0f", "Vägg");
            // The BlockMapping entry for the new block is read straight after AddBlock. It is
            // linked from both ends with ListBlockHandling[0]: as its Handling, and by being
            // attached to that handling's RefManager.
            p.Descr.BlockMapping[bl1].IsYoungConcrete = false;
            p.Descr.BlockMapping[bl1].Handling = p.Descr.ListBlockHandling[0];
            p.Descr.BlockMapping[bl1].Handling.RefManager.Attach(p.Descr.BlockMapping[bl1]);


            // bl2 is the five-point polygon p5, p6, p7, p9, p8. It shares edges p5-p8 and p8-p9
            // with bl3.
            var bl2 = p.AddBlock(new List<SGPoint>() { p5, p6, p7, p9, p8 });
            bl2.Name.GivenName = Xlator.XI("dd5702ba-5493-4b7e-a0c8-3513c53347a6", "Plattbärlag");
            p.Descr.BlockMapping[bl2].IsYoungConcrete = false;
            p.Descr.BlockMapping[bl2].Handling = p.Descr.ListBlockHandling[1];
            p.Descr.BlockMapping[bl2].Handling.RefManager.Attach(p.Descr.BlockMapping[bl2]);


            // bl3 is the only block flagged as young concrete and the only one given
            // ListBlockHandling[2]. It is also the only block in the maturity and strength curve
            // diagrams below.
            var bl3 = p.AddBlock(new List<SGPoint>() { p4, p5, p8, p9, p11, p10 });
            bl3.Name.GivenName = Xlator.XI("c7563fc7-217c-425a-83f1-2fe2cf1c4516", "Pågjutning");
            p.Descr.BlockMapping[bl3].IsYoungConcrete = true;
            p.Descr.BlockMapping[bl3].Handling = p.Descr.ListBlockHandling[2];
            p.Descr.BlockMapping[bl3].Handling.RefManager.Attach(p.Descr.BlockMapping[bl3]);

            // Nine measurement channels are placed by coordinate key pairs (mx1 to mx4 with my1 to
            // my4), in the same way as the base points. ldc1 to ldc6 and ldc7 to ldc9 form the two
            // groups compared in the channel diagrams.
            var ldc1 = p.AddChannel("mx1", "my1", Xlator.XI("79886c26-3107-4c4f-b8dd-2017eac0b6d3", "Hörnet nedre yttre ung betong"));
            var ldc2 = p.AddChannel("mx2", "my1", Xlator.XI("37d3c8b9-9f78-4899-bd2a-a1a502ca5275", "Hörnet nedre inre ung betong"));
            var ldc3 = p.AddChannel("mx1", "my4", Xlator.XI("3514ffb9-a306-4cec-9996-5bcc403d3465", "Hörnet mittsnitt yttre ung betong"));
           var ldc4 =  p.AddChannel("mx2", "my2", Xlator.XI("4c646117-6dcd-41ec-8f85-6cb0195d70a5", "Hörnet mittsnitt mitten ung betong"));
            var ldc5=  p.AddChannel("mx3", "my4", Xlator.XI("8da15f32-25a1-4a4f-bf96-685b34c59374", "Hörnet inre snitt överst ung betong"));
            var ldc6 = p.AddChannel("mx3", "my2", Xlator.XI("e22f62fb-cbe3-487a-8224-2cafefabe386", "Hörnet inre snitt underst ung betong"));
            var ldc7 = p.AddChannel("mx4", "my4", Xlator.XI("200f185b-b88e-499c-a5e8-d18feb6d0dc7", "Inre snitt överst ung betong"));
            var ldc8 = p.AddChannel("mx4", "my3", Xlator.XI("c2921f1e-9e74-4d04-a685-9f542ae40619", "Inre snitt mitten ung betong"));
            var ldc9 = p.AddChannel("mx4", "my2", Xlator.XI("75a6d5a6-1256-48b3-9637-9784ddf39ff1", "Inre snitt underst ung betong"));
            // ldc10 is created by type Air, with no position keys. It appears only in the two
            // temperature comparison diagrams, once each and with false.
            var ldc10 = p.AddChannel(SGMeasurementChannel.TypeEnum.Air, Xlator.XI("e923d0b9-92b4-4382-a8d0-65d2e6781b6a", "Luft"));


            // FindBound locates an edge from a point on it, here the midpoint of the edge's two
            // end points, searched within 0.0005. For example, with p1 at (0, 0) and p2 at (2, 0),
            // the probe is (1, 0). This bottom edge is only named; its BoundType and Handling are
            // left as they were.
            var bnd = bl1.FindBound((p1 + p2) / 2, 0.0005);
            bnd.Name.GivenName = Xlator.XI("84a4b8de-4923-4c88-bed4-ae75c792ca89", "Undersida");

            // Each handled edge goes through the same steps: find the bound, name it, fetch its
            // BoundMapping entry, set BoundType and Handling, then attach the entry to the
            // handling's RefManager.
            bnd = bl1.FindBound((p2 + p6) / 2, 0.0005);
            bnd.Name.GivenName = Xlator.XI("38c5631c-ee12-4e69-8329-7acfea9442a3", "Höger sida");
            var bndh = p.Descr.BlockMapping[bl1].BoundMapping[bnd];
            bndh.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bndh.Handling = bdH6;
            bdH6.RefManager.Attach(bndh);

            bnd = bl1.FindBound((p1 + p3) / 2, 0.0005);
            bnd.Name.GivenName = Xlator.XI("5b2d0d74-d2e7-4705-a2df-5466429065b5", "Vänster sida nedre del");
            bndh = p.Descr.BlockMapping[bl1].BoundMapping[bnd];
            bndh.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bndh.Handling = bdH5;
            bdH5.RefManager.Attach(bndh);

            // The upper left edge of bl1 (p3-p4) is a COPY bound. Instead of a handling, it refers
            // to the BoundMapping entry of the left edge of bl3 (p4-p10), and that entry's
            // CopyRefManager gets this bound attached. This works here because all three blocks
            // were added before any bound is set.
            bnd = bl1.FindBound((p3 + p4) / 2, 0.0005);
            bnd.Name.GivenName = Xlator.XI("053f7108-3a04-426d-8d35-85e01fa34c9a", "Vänster sida övre del");
            bndh = p.Descr.BlockMapping[bl1].BoundMapping[bnd];
            bndh.BoundType = CDBlockBound.BoundTypeType.COPY;
            var tempbnd = p.Descr.BlockMapping[bl3].BoundMapping[bl3.FindBound((p4 + p10) / 2, 0.0005)];
            bndh.CopyBoundary = tempbnd;
            tempbnd.CopyRefManager.Attach(bndh);

            bnd = bl1.FindBound((p4 + p5) / 2, 0.0005);
            bnd.Name.GivenName = Xlator.XI("e17f90ff-f31d-4f2a-bef0-3a66e70d6bcf", "Ovansida");
            bndh = p.Descr.BlockMapping[bl1].BoundMapping[bnd];
            bndh.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bndh.Handling = bdH7;
            bdH7.RefManager.Attach(bndh);


            // The bottom edge of bl2 (p6-p7) is the only edge given bdH2.
            bnd = bl2.FindBound((p6 + p7) / 2, 0.0005);
            bnd.Name.GivenName = Xlator.XI("4f7de4d0-9990-45bd-a0d9-94455baa54dc", "Undersida");
            bndh = p.Descr.BlockMapping[bl2].BoundMapping[bnd];
            bndh.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bndh.Handling = bdH2;
            bdH2.RefManager.Attach(bndh);

            // The right edge p7-p9 is only named. The variable bnd is reused straight away for the
            // left edge p5-p8, which bl2 shares with bl3.
            bnd = bl2.FindBound((p7 + p9) / 2, 0.0005);
            bnd.Name.GivenName = Xlator.XI("0d3214b5-3384-4284-a577-72c5275d7906", "Höger snitt");
            bnd = bl2.FindBound((p5 + p8) / 2, 0.0005);
            bnd.Name.GivenName = Xlator.XI("a8812088-bab5-4c38-bfe4-4a77a80507ee", "Vänster sida");
            bndh = p.Descr.BlockMapping[bl2].BoundMapping[bnd];
            bndh.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bndh.Handling = bdH7;
            bdH7.RefManager.Attach(bndh);

            // The top edge p8-p9 is also shared with bl3. Like p5-p8, it gets bdH7 through the
            // BoundMapping of bl2.
            bnd = bl2.FindBound((p8 + p9) / 2, 0.0005);
            bnd.Name.GivenName = Xlator.XI("d2fcde04-b7c4-4cd3-8b01-a87fd4a6a39a", "Ovansida");
            bndh = p.Descr.BlockMapping[bl2].BoundMapping[bnd];
            bndh.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bndh.Handling = bdH7;
            bdH7.RefManager.Attach(bndh);


            // This is the same BoundMapping entry that the earlier COPY bound of bl1 refers to.
            // Its own handling, bdH4, is only assigned here.
            bnd = bl3.FindBound((p4 + p10) / 2, 0.0005);
            bnd.Name.GivenName = Xlator.XI("7636fd31-7393-4743-aa19-923a1ab88643", "Vänster sida ung betong");
            bndh = p.Descr.BlockMapping[bl3].BoundMapping[bnd];
            bndh.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bndh.Handling = bdH4;
            bdH4.RefManager.Attach(bndh);

            // The right edge p9-p11 is only named, like the matching edge p7-p9 of bl2.
            bnd = bl3.FindBound((p9 + p11) / 2, 0.0005);
            bnd.Name.GivenName = Xlator.XI("86d7d0f5-9688-4ac6-a3ed-b32bb8942c5a", "Höger snitt");

            // The top edge of the young block takes bdH3, the profile used by no other bound.
            bnd = bl3.FindBound((p10 + p11) / 2, 0.0005);
            bnd.Name.GivenName = Xlator.XI("0348b7a4-fbd8-4a42-ae6a-73a3637f2104", "Ovansida ung betong");
            bndh = p.Descr.BlockMapping[bl3].BoundMapping[bnd];
            bndh.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bndh.Handling = bdH3;
            bdH3.RefManager.Attach(bndh);

            // The moving bound is not found by midpoint. It is read directly from the block
            // mapping of bl3 and linked from both ends with bdH1.
            p.Descr.BlockMapping[bl3].MovingBound.Handling = bdH1;
            bdH1.RefManager.Attach(p.Descr.BlockMapping[bl3].MovingBound);


            // configure filling
            p.Descr.RecalcFilling();
            // Filling is recalculated and bound visibility checked only after every block, bound
            // and handling above is in place. The mesh size analysis follows and is given the
            // finished description.
            p.Descr.CheckBoundVisibility(false);

            p.MeshSize.Analyze(p.Descr);


            // The general diagrams come first: mesh, event list, the early freezing and TMax
            // exceeded maps, then one animated colour map each for temperature, maturity and
            // strength from the Heat source.
            p.Results.AddDiagDef(new RSMeshDiagDef());
            p.Results.AddDiagDef(new RSEventListDef());
            p.Results.AddDiagDef(new RSEarlyFreezingMapDef());
            p.Results.AddDiagDef(new RSTMaxExceededMapDef());
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("865ec074-d2b1-467b-a611-4c1cf01ae403", "Animerad färgkarta"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat));
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("d0b82870-218f-496d-97ad-728760d5b272", "Animerad färgkarta"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat));
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("789a8033-e176-46d0-9c50-398ebdd614dc", "Animerad färgkarta"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat));


            // Each curve diagram plots Min, Max and Ave per block. The temperature diagram covers
            // all three blocks, listing bl3 first, then bl2, then bl1.
            var def = new RSCurveDiagDef(Xlator.XI("8d96bf56-0421-4b11-8627-1358ea8dca1d", "Blockens min/max/medel"), RSResultValueTypeEnum.Temperature);
            def.ListDefs.Add(new RSBlockCurveDef(bl3, RSMinMaxAveEnum.Min));
            def.ListDefs.Add(new RSBlockCurveDef(bl3, RSMinMaxAveEnum.Max));
            def.ListDefs.Add(new RSBlockCurveDef(bl3, RSMinMaxAveEnum.Ave));
            def.ListDefs.Add(new RSBlockCurveDef(bl2, RSMinMaxAveEnum.Min));
            def.ListDefs.Add(new RSBlockCurveDef(bl2, RSMinMaxAveEnum.Max));
            def.ListDefs.Add(new RSBlockCurveDef(bl2, RSMinMaxAveEnum.Ave));
            def.ListDefs.Add(new RSBlockCurveDef(bl1, RSMinMaxAveEnum.Min));
            def.ListDefs.Add(new RSBlockCurveDef(bl1, RSMinMaxAveEnum.Max));
            def.ListDefs.Add(new RSBlockCurveDef(bl1, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(def);

            // The maturity and strength curve diagrams list only bl3.
            def = new RSCurveDiagDef(Xlator.XI("8ad221b9-e241-42a2-89e1-04a0ea4e0058", "Blockens min/max/medel"), RSResultValueTypeEnum.Maturity);
            def.ListDefs.Add(new RSBlockCurveDef(bl3, RSMinMaxAveEnum.Min));
            def.ListDefs.Add(new RSBlockCurveDef(bl3, RSMinMaxAveEnum.Max));
            def.ListDefs.Add(new RSBlockCurveDef(bl3, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(def);

            def = new RSCurveDiagDef(Xlator.XI("8f3c45c4-e06c-4155-a1df-7172c6a37eec", "Blockens min/max/medel"), RSResultValueTypeEnum.Strength);
            def.ListDefs.Add(new RSBlockCurveDef(bl3, RSMinMaxAveEnum.Min));
            def.ListDefs.Add(new RSBlockCurveDef(bl3, RSMinMaxAveEnum.Max));
            def.ListDefs.Add(new RSBlockCurveDef(bl3, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(def);

            // Each channel diagram adds every position channel twice, once with false and once
            // with true. ldc1 to ldc6 fill the diagrams titled for "hörnet", and ldc7 to ldc9 fill
            // those titled for "inre snittet".
            var dd3 = new RSCurveDiagDef(Xlator.XI("25c66b7c-d12c-42f6-92d2-69f1296284ea", "Mätdata jmf. simulering hörnet"), RSResultValueTypeEnum.Temperature);
            dd3.ListDefs.Add(new RSChannelCurveDef(ldc1, false));
            dd3.ListDefs.Add(new RSChannelCurveDef(ldc1, true));
            dd3.ListDefs.Add(new RSChannelCurveDef(ldc2, false));
            dd3.ListDefs.Add(new RSChannelCurveDef(ldc2, true));
            dd3.ListDefs.Add(new RSChannelCurveDef(ldc3, false));
            dd3.ListDefs.Add(new RSChannelCurveDef(ldc3, true));
            dd3.ListDefs.Add(new RSChannelCurveDef(ldc4, false));
            dd3.ListDefs.Add(new RSChannelCurveDef(ldc4, true));
            dd3.ListDefs.Add(new RSChannelCurveDef(ldc5, false));
            dd3.ListDefs.Add(new RSChannelCurveDef(ldc5, true));
            dd3.ListDefs.Add(new RSChannelCurveDef(ldc6, false));
            dd3.ListDefs.Add(new RSChannelCurveDef(ldc6, true));
            // The air channel is added once, with false, and only to the two temperature
            // comparison diagrams.
            dd3.ListDefs.Add(new RSChannelCurveDef(ldc10, false));
            p.Results.AddDiagDef(dd3);

            dd3 = new RSCurveDiagDef(Xlator.XI("204a3b4e-2608-4d6f-b071-a7abb3c8492d", "Mätdata jmf. simulering inre snittet"), RSResultValueTypeEnum.Temperature);
            dd3.ListDefs.Add(new RSChannelCurveDef(ldc7, false));
            dd3.ListDefs.Add(new RSChannelCurveDef(ldc7, true));
            dd3.ListDefs.Add(new RSChannelCurveDef(ldc8, false));
            dd3.ListDefs.Add(new RSChannelCurveDef(ldc8, true));
            dd3.ListDefs.Add(new RSChannelCurveDef(ldc9, false));
            dd3.ListDefs.Add(new RSChannelCurveDef(ldc9, true));
            dd3.ListDefs.Add(new RSChannelCurveDef(ldc10, false));
            p.Results.AddDiagDef(dd3);

            // The maturity and strength comparisons repeat the same two channel groups without
            // ldc10. This gives six channel diagrams in all: two per value type.
            dd3 = new RSCurveDiagDef(Xlator.XI("de5f2477-7231-462f-8297-91ccd73453a2", "Mätdata jmf. simulering hörnet"), RSResultValueTypeEnum.Maturity);
            dd3.ListDefs.Add(new RSChannelCurveDef(ldc1, false));
            dd3.ListDefs.Add(new RSChannelCurveDef(ldc1, true));
            dd3.ListDefs.Add(new RSChannelCurveDef(ldc2, false));
            dd3.ListDefs.Add(new RSChannelCurveDef(ldc2, true));
            dd3.ListDefs.Add(new RSChannelCurveDef(ldc3, false));
            dd3.ListDefs.Add(new RSChannelCurveDef(ldc3, true));
            dd3.ListDefs.Add(new RSChannelCurveDef(ldc4, false));
            dd3.ListDefs.Add(new RSChannelCurveDef(ldc4, true));
            dd3.ListDefs.Add(new RSChannelCurveDef(ldc5, false));
            dd3.ListDefs.Add(new RSChannelCurveDef(ldc5, true));
            dd3.ListDefs.Add(new RSChannelCurveDef(ldc6, false));
            dd3.ListDefs.Add(new RSChannelCurveDef(ldc6, true));
            p.Results.AddDiagDef(dd3);

            dd3 = new RSCurveDiagDef(Xlator.XI("d30b0b40-cb6e-4d09-80f5-ede5ee294ff1", "Mätdata jmf. simulering inre snittet"), RSResultValueTypeEnum.Maturity);
            dd3.ListDefs.Add(new RSChannelCurveDef(ldc7, false));
            dd3.ListDefs.Add(new RSChannelCurveDef(ldc7, true));
            dd3.ListDefs.Add(new RSChannelCurveDef(ldc8, false));
            dd3.ListDefs.Add(new RSChannelCurveDef(ldc8, true));
            dd3.ListDefs.Add(new RSChannelCurveDef(ldc9, false));
            dd3.ListDefs.Add(new RSChannelCurveDef(ldc9, true));
            p.Results.AddDiagDef(dd3);

            dd3 = new RSCurveDiagDef(Xlator.XI("c2742f6b-4812-407d-b3fa-6a8bad280dbb", "Mätdata jmf. simulering hörnet"), RSResultValueTypeEnum.Strength);
            dd3.ListDefs.Add(new RSChannelCurveDef(ldc1, false));
            dd3.ListDefs.Add(new RSChannelCurveDef(ldc1, true));
            dd3.ListDefs.Add(new RSChannelCurveDef(ldc2, false));
            dd3.ListDefs.Add(new RSChannelCurveDef(ldc2, true));
            dd3.ListDefs.Add(new RSChannelCurveDef(ldc3, false));
            dd3.ListDefs.Add(new RSChannelCurveDef(ldc3, true));
            dd3.ListDefs.Add(new RSChannelCurveDef(ldc4, false));
            dd3.ListDefs.Add(new RSChannelCurveDef(ldc4, true));
            dd3.ListDefs.Add(new RSChannelCurveDef(ldc5, false));
            dd3.ListDefs.Add(new RSChannelCurveDef(ldc5, true));
            dd3.ListDefs.Add(new RSChannelCurveDef(ldc6, false));
            dd3.ListDefs.Add(new RSChannelCurveDef(ldc6, true));
            p.Results.AddDiagDef(dd3);

            dd3 = new RSCurveDiagDef(Xlator.XI("6d273edd-4699-452e-b72d-7a394a7fe70e", "Mätdata jmf. simulering inre snittet"), RSResultValueTypeEnum.Strength);
            dd3.ListDefs.Add(new RSChannelCurveDef(ldc7, false));
            dd3.ListDefs.Add(new RSChannelCurveDef(ldc7, true));
            dd3.ListDefs.Add(new RSChannelCurveDef(ldc8, false));
            dd3.ListDefs.Add(new RSChannelCurveDef(ldc8, true));
            dd3.ListDefs.Add(new RSChannelCurveDef(ldc9, false));
            dd3.ListDefs.Add(new RSChannelCurveDef(ldc9, true));
            p.Results.AddDiagDef(dd3);
        }
    }
}

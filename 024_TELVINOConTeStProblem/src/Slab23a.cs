/*
 * Builds a complete two-dimensional simulation setup on a TELVINOProblem2D in one pass. It
 * registers handling objects in the problem description, lays out named base points through an
 * SGSMSlab23a size manager, and from them forms three adjoining polygon blocks whose shared
 * vertices make their edges coincide. Each block and selected block bound is then given a
 * handling, and each assignment is paired with an Attach on the handling's RefManager. Measurement
 * channels are placed, the description is refreshed and analysed for mesh size, and result diagram
 * definitions are registered that refer back to the concrete block and the channels.
 */
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.StructureGeometry;
using System.Collections.Generic;
using static TELVINO.ConTeSt.MiscNoSer.Xlator;

namespace TELVINO.ConTeSt.Problem
{
    /// <summary>
    /// Holds only the static Init routine and keeps no state, so everything it produces lives in
    /// the problem object passed to Init.
    /// </summary>
    public static class Slab23a
    {
        /// <summary>
        /// Populates p in place and returns nothing. Later steps look up blocks, bounds and
        /// handlings made by earlier ones, so the order of the sections matters. It expects the
        /// weather list to start empty, since the weather is read back at index 0. Called twice on
        /// the same p, the list Add calls would append a second set of handlings rather than
        /// replace the first.
        /// </summary>
        public static void Init(TELVINOProblem2D p)
        {
            // Cable and hole handlings are only added to their description lists; nothing else in
            // this method refers to them.
            p.Descr.ListCableHandling.Add(new CDCableHandling(XI("95a61f81-ec5f-487d-a246-7fbe6d301d36", "Kabelhantering1")));
            p.Descr.ListHoleHandling.Add(new CDHoleHandling(XI("1fb1b7b1-68c5-420c-9daf-7a38bab23642", "Rörhantering1")));
            // The weather is built with p.IsMoist, the same flag passed to both top-side boundary
            // handlings below.
            p.Descr.ListWeather.Add(new CDWeather(XI("fe0f62d3-7184-490e-a2ea-e0022bcd5575", "Vädret"), p.IsMoist));
            // b1 is later bound to the concrete block's MovingBound rather than to a listed edge;
            // its TempDiff is set before it is added to the list.
            CDBdHMoving b1 = new CDBdHMoving(XI("39cf01fd-e078-4fcf-ac11-c47d29474621", "Rörlig gjutrand"));
            b1.TempDiff = 5;
            p.Descr.ListBoundHandling.Add(b1);
            CDBdHTopYCGlatt h1 = new CDBdHTopYCGlatt(XI("d54b5a10-a6ab-402c-b7e4-45c441ceb93a", "Ovansida ung betong glättning"), p.IsMoist);
            // ListWeather[0] is the weather added above only when the list was empty before Init;
            // otherwise a different weather would be linked here and to c1.
            h1.Weather = p.Descr.ListWeather[0];
            // Each reference set in this method is followed by passing the referring object to
            // Attach on the referenced object's RefManager; a changed assignment should keep both
            // steps together.
            p.Descr.ListWeather[0].RefManager.Attach(h1);
            p.Descr.ListBoundHandling.Add(h1);
            // c1 is built and linked to the weather like h1 but is a separate type; it ends up on
            // the five top edges of block_magn, while h1 goes on the concrete block's top edge.
            CDBdHTopYC c1 = new CDBdHTopYC(XI("1c648bf6-c27c-4682-8b05-d18d8b066f48", "Ovansida"), p.IsMoist);
            c1.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(c1);
            p.Descr.ListBoundHandling.Add(c1);
            // hc1 serves only the bottom edge of the ground block; it is given HTC 1000 with
            // UseLayers off and Temp 6, and it has no weather link.
            CDBdHConstantNonAir hc1 = new CDBdHConstantNonAir(XI("cec49253-2a0b-4da5-9135-55d30d7143ad", "Mark undre snitt"));
            hc1.HTC.HTC = 1000;
            hc1.HTC.UseLayers = false;
            hc1.Temp = 6;
            p.Descr.ListBoundHandling.Add(hc1);
            // One block handling per block created below: bh1 for the ground block, bc1 for the
            // concrete block and bi1 for block_magn. Only bc1 receives p.Descr.SimType at
            // construction.
            CDBlHGround bh1 = new CDBlHGround(XI("07dcae41-b506-4c8b-a5c7-87ae8560837f", "Mark"));
            CDBlHYoungConcrete bc1 = new CDBlHYoungConcrete(XI("9d94c2be-9055-469a-87f2-f9335566bffe", "Ung betong"), p.Descr.SimType);
            CDBlHInsMtrl bi1 = new CDBlHInsMtrl(XI("ed2de34f-663a-4d99-927a-312486442d9c", "Isolering"));
            p.Descr.ListBlockHandling.Add(bh1);
            p.Descr.ListBlockHandling.Add(bc1);
            p.Descr.ListBlockHandling.Add(bi1);
            // The size manager has to be in place before the AddBasePoint calls, since each call
            // passes it along with the named x and y coordinates such as x1 or y3d.
            p.Geo.SizeManager = new SGSMSlab23a();
            // Sixteen base points are declared. The names without a d suffix form the concrete
            // block's lower polyline and top edge; the d-suffixed names form a second polyline
            // with the same pattern of y names. Each point is built once and reused, so blocks
            // that share a vertex share the same SGPoint object.
            SGPoint
                pnt_x1_y1 = p.Geo.AddBasePoint("x1", "y1", p.Geo.SizeManager),
                pnt_x6_y1 = p.Geo.AddBasePoint("x6", "y1", p.Geo.SizeManager),
                pnt_x1_y3 = p.Geo.AddBasePoint("x1", "y3", p.Geo.SizeManager),
                pnt_x2_y3 = p.Geo.AddBasePoint("x2", "y3", p.Geo.SizeManager),
                pnt_x3_y2 = p.Geo.AddBasePoint("x3", "y2", p.Geo.SizeManager),
                pnt_x4_y2 = p.Geo.AddBasePoint("x4", "y2", p.Geo.SizeManager),
                pnt_x5_y3 = p.Geo.AddBasePoint("x5", "y3", p.Geo.SizeManager),
                pnt_x6_y3 = p.Geo.AddBasePoint("x6", "y3", p.Geo.SizeManager),
                pnt_x1_y4 = p.Geo.AddBasePoint("x1", "y4", p.Geo.SizeManager),
                pnt_x6_y4 = p.Geo.AddBasePoint("x6", "y4", p.Geo.SizeManager),
                pnt_x1_y3d = p.Geo.AddBasePoint("x1", "y3d", p.Geo.SizeManager),
                pnt_x2d_y3d = p.Geo.AddBasePoint("x2d", "y3d", p.Geo.SizeManager),
                pnt_x3d_y2d = p.Geo.AddBasePoint("x3d", "y2d", p.Geo.SizeManager),
                pnt_x4d_y2d = p.Geo.AddBasePoint("x4d", "y2d", p.Geo.SizeManager),
                pnt_x5d_y3d = p.Geo.AddBasePoint("x5d", "y3d", p.Geo.SizeManager),
                pnt_x6_y3d = p.Geo.AddBasePoint("x6", "y3d", p.Geo.SizeManager);
            // Ground outline of eight vertices: the x1_y1 to x6_y1 edge, then x6_y3d, along the
            // d-suffixed points back to x1_y3d, closing at x1_y1.
            List<SGPoint> points_ground = new List<SGPoint> { pnt_x1_y1, pnt_x6_y1, pnt_x6_y3d, pnt_x5d_y3d, pnt_x4d_y2d, pnt_x3d_y2d, pnt_x2d_y3d, pnt_x1_y3d };
            // The lines that follow index BlockMapping with the new block straight away, so they
            // rely on AddBlock having created its mapping entry.
            SGBlock block_ground = p.AddBlock(points_ground);
            block_ground.Name.GivenName = XI("1ca7f3f6-6aae-4d31-9940-0b6b0b8e231b", "Mark");
            // Ground block: not young concrete, handled by bh1, and its start temperature type is
            // set to GroundModel after the handling is attached.
            p.Descr.BlockMapping[block_ground].IsYoungConcrete = false;
            p.Descr.BlockMapping[block_ground].Handling = bh1;
            p.Descr.BlockMapping[block_ground].Handling.RefManager.Attach(p.Descr.BlockMapping[block_ground]);
            p.Descr.BlockMapping[block_ground].StartTemp.TempType = CDStartTemp.StartTempType.GroundModel;
            // block_magn's twelve vertices trace the ground's upper polyline from x1_y3d to x6_y3d
            // and return along the concrete block's lower polyline from x6_y3 to x1_y3, so it
            // fills the strip between the other two blocks and shares edges with both.
            List<SGPoint> points_magn = new List<SGPoint> { pnt_x1_y3d, pnt_x2d_y3d, pnt_x3d_y2d, pnt_x4d_y2d, pnt_x5d_y3d, pnt_x6_y3d, pnt_x6_y3, pnt_x5_y3, pnt_x4_y2, pnt_x3_y2, pnt_x2_y3, pnt_x1_y3 };
            SGBlock block_magn = p.AddBlock(points_magn);
            block_magn.Name.GivenName = XI("d00646a4-7259-4949-b756-cc7bf65a30f5", "Isolering");
            // Unlike the ground block, block_magn gets no start temperature setting here, so its
            // mapping entry keeps whatever StartTemp it already holds.
            p.Descr.BlockMapping[block_magn].IsYoungConcrete = false;
            p.Descr.BlockMapping[block_magn].Handling = bi1;
            p.Descr.BlockMapping[block_magn].Handling.RefManager.Attach(p.Descr.BlockMapping[block_magn]);
            // Concrete outline: the same lower polyline as block_magn, closed by the top edge from
            // x6_y4 to x1_y4.
            List<SGPoint> points_platta = new List<SGPoint> { pnt_x1_y3, pnt_x2_y3, pnt_x3_y2, pnt_x4_y2, pnt_x5_y3, pnt_x6_y3, pnt_x6_y4, pnt_x1_y4 };
            SGBlock block_platta = p.AddBlock(points_platta);
            block_platta.Name.GivenName = XI("aa57e6a6-0e05-4197-929e-70e840f89d8d", "Platta på mark");
            // This is the only block flagged as young concrete, and it is the block that every
            // min/max/average curve further down refers to.
            p.Descr.BlockMapping[block_platta].IsYoungConcrete = true;
            p.Descr.BlockMapping[block_platta].Handling = bc1;
            p.Descr.BlockMapping[block_platta].Handling.RefManager.Attach(p.Descr.BlockMapping[block_platta]);

            // Channels 1 to 17 are placed by pairs of named measurement coordinates. Channels 1–3,
            // 4–6, 12–14 and 15–17 each hold one mx value and step through my2, my3 and my4.
            SGMeasurementChannel channel_1 = p.AddChannel("mx1", "my2", XI("4db1525c-178d-4abc-9e45-867ce0d4bb97", "Vänstra snitt undre ung betong"));
            SGMeasurementChannel channel_2 = p.AddChannel("mx1", "my3", XI("1a2cef1c-1467-487d-8fe0-f80d056499c6", "Vänstra snitt mitten ung betong"));
            SGMeasurementChannel channel_3 = p.AddChannel("mx1", "my4", XI("a4fe785c-e14d-4eee-8047-9c9d9651545a", "Vänstra snitt övre ung betong"));
            SGMeasurementChannel channel_4 = p.AddChannel("mx2", "my2", XI("be2648ed-fc4e-4aa1-969b-5070be0534cd", "Vänster votkant undre ung betong"));
            SGMeasurementChannel channel_5 = p.AddChannel("mx2", "my3", XI("1e68a49f-ce7d-4ed7-a46d-a7f33dca829f", "Vänster votkant mitten ung betong"));
            SGMeasurementChannel channel_6 = p.AddChannel("mx2", "my4", XI("cc8d944a-d878-4d54-8d3f-04b52f71b674", "Vänster votkant övre ung betong"));
            // Channels 7 to 9 share my1 across mx3, mx4 and mx5, and channels 8, 10 and 11 share
            // mx4 with my1, mys and my4.
            SGMeasurementChannel channel_7 = p.AddChannel("mx3", "my1", XI("baa07495-aa78-4cbe-93e1-a3d22c76ff18", "Vot botten vänster ung betong"));
            SGMeasurementChannel channel_8 = p.AddChannel("mx4", "my1", XI("46915687-03e6-482c-8453-c9e568e3c7d9", "Vot botten mitten ung betong"));
            SGMeasurementChannel channel_9 = p.AddChannel("mx5", "my1", XI("03ffaf12-3993-4d26-9016-e71370c3cdfd", "Vot botten höger ung betong"));
            SGMeasurementChannel channel_10 = p.AddChannel("mx4", "mys", XI("36018a44-bece-4373-b7c6-51dd0854e69a", "Vot mitten mitten ung betong"));
            SGMeasurementChannel channel_11 = p.AddChannel("mx4", "my4", XI("1eb2beb3-f6d5-4e9c-a0a8-4eb78abfa854", "Vot övre mitten ung betong"));
            SGMeasurementChannel channel_12 = p.AddChannel("mx6", "my2", XI("3416a044-3e1a-4612-8451-948e541907f5", "Höger votkant undre ung betong"));
            SGMeasurementChannel channel_13 = p.AddChannel("mx6", "my3", XI("bdc1871a-2758-4375-aa51-f81ddf89460e", "Höger votkant mitten ung betong"));
            SGMeasurementChannel channel_14 = p.AddChannel("mx6", "my4", XI("5784cf76-f542-4ab9-95cc-9cc38604559b", "Höger votkant övre ung betong"));
            SGMeasurementChannel channel_15 = p.AddChannel("mx7", "my2", XI("cc63d067-9de3-4617-9c66-d09b60970b77", "Högra snitt undre ung betong"));
            SGMeasurementChannel channel_16 = p.AddChannel("mx7", "my3", XI("d23ea44c-b777-4e03-9970-8939f1d9baea", "Högra snitt mitten ung betong"));
            SGMeasurementChannel channel_17 = p.AddChannel("mx7", "my4", XI("7a5493e4-906f-410c-b9c5-6dfa03d36138", "Högra snitt övre ung betong"));
            // channel_18 is created by type Air rather than by coordinates; it is added once, with
            // flag false only, to each temperature comparison diagram below.
            SGMeasurementChannel channel_18 = p.AddChannel(SGMeasurementChannel.TypeEnum.Air, XI("d710553e-97fc-4e72-ab02-1ae721b9e012", "Luft"));

            //Rand under mark
            SGBlockBound bitem_x3_y1__x4_y1 = block_ground.FindBound((pnt_x1_y1 + pnt_x6_y1) / 2.0, 0.0005);
            // The bound above is found on block_ground from the midpoint of x1_y1 and x6_y1 with a
            // 0.0005 tolerance. A midpoint lies inside one edge only, whereas an end vertex is
            // shared by two edges, so each lookup in this method averages an edge's two end
            // points; the left-side lookup below, for example, averages x1_y1 and x1_y3d.
            bitem_x3_y1__x4_y1.Name.GivenName = XI("018d88e4-d083-4f2a-886d-514380d391ca", "Undre snitt");
            // BoundMapping is indexed with the SGBlockBound just found, so the bound has to come
            // from the same block whose mapping is used.
            CDBlockBound cblock_x3_y1__x4_y1 = p.Descr.BlockMapping[block_ground].BoundMapping[bitem_x3_y1__x4_y1];
            cblock_x3_y1__x4_y1.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cblock_x3_y1__x4_y1.Handling = hc1;
            hc1.RefManager.Attach(cblock_x3_y1__x4_y1);

            //Ground margin och block begränsande ränder, vänster och höger
            SGBlockBound bitem_x1_y1__x1_y3d = block_ground.FindBound((pnt_x1_y1 + pnt_x1_y3d) / 2.0, 0.0005);
            // The side edges of the ground block, like the side edges of the other blocks below,
            // are only named: no BoundType or Handling is set for them here.
            bitem_x1_y1__x1_y3d.Name.GivenName = XI("7d691336-a6a4-4ce4-9d20-36c79bc240b3", "Vänster snitt");
            SGBlockBound bitem_x6_y1__x6_y3d = block_ground.FindBound((pnt_x6_y1 + pnt_x6_y3d) / 2.0, 0.0005);
            bitem_x6_y1__x6_y3d.Name.GivenName = XI("a832f5ab-7b23-4162-9601-e94aeefecab6", "Höger snitt");

            //magn vänster, höger och övre ränder
            SGBlockBound bitem_x1_y3d__x1_y3 = block_magn.FindBound((pnt_x1_y3d + pnt_x1_y3) / 2.0, 0.0005);
            bitem_x1_y3d__x1_y3.Name.GivenName = XI("82bbfa35-0526-4ac2-9c1a-70edff5f27b7", "Vänster snitt");
            SGBlockBound bitem_x6_y3d__x6_y3 = block_magn.FindBound((pnt_x6_y3d + pnt_x6_y3) / 2.0, 0.0005);
            bitem_x6_y3d__x6_y3.Name.GivenName = XI("f06d9191-4761-48a9-9be0-cdc9ff251a47", "Höger snitt");
            // The five top edges of block_magn follow the concrete block's lower polyline x1_y3,
            // x2_y3, x3_y2, x4_y2, x5_y3, x6_y3. Each is looked up separately, set to NORMAL,
            // given c1, and its CDBlockBound is attached to c1.
            SGBlockBound bitem_x1_y3__x2_y3 = block_magn.FindBound((pnt_x1_y3 + pnt_x2_y3) / 2.0, 0.0005);
            bitem_x1_y3__x2_y3.Name.GivenName = XI("797ee843-d618-4eae-b059-9f52a8ffbed5", "Ovansida vänster");
            // From here on the cblock_x3_y1__x4_y1 local is reused for each looked-up CDBlockBound
            // in turn, whichever edge it holds.
            cblock_x3_y1__x4_y1 = p.Descr.BlockMapping[block_magn].BoundMapping[bitem_x1_y3__x2_y3];
            cblock_x3_y1__x4_y1.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cblock_x3_y1__x4_y1.Handling = c1;
            c1.RefManager.Attach(cblock_x3_y1__x4_y1);
            SGBlockBound bitem_x2_y3__x3_y2 = block_magn.FindBound((pnt_x2_y3 + pnt_x3_y2) / 2.0, 0.0005);
            bitem_x2_y3__x3_y2.Name.GivenName = XI("ae94615c-4d19-4bad-9976-8a9d3843dfef", "Ovansida vot vänster");
            cblock_x3_y1__x4_y1 = p.Descr.BlockMapping[block_magn].BoundMapping[bitem_x2_y3__x3_y2];
            cblock_x3_y1__x4_y1.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cblock_x3_y1__x4_y1.Handling = c1;
            c1.RefManager.Attach(cblock_x3_y1__x4_y1);
            SGBlockBound bitem_x3_y2__x4_y2 = block_magn.FindBound((pnt_x3_y2 + pnt_x4_y2) / 2.0, 0.0005);
            bitem_x3_y2__x4_y2.Name.GivenName = XI("647ae2a0-949d-41b3-b052-46bec59b6413", "Ovansida vot mitten");
            cblock_x3_y1__x4_y1 = p.Descr.BlockMapping[block_magn].BoundMapping[bitem_x3_y2__x4_y2];
            cblock_x3_y1__x4_y1.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cblock_x3_y1__x4_y1.Handling = c1;
            c1.RefManager.Attach(cblock_x3_y1__x4_y1);
            SGBlockBound bitem_x4_y2__x5_y3 = block_magn.FindBound((pnt_x4_y2 + pnt_x5_y3) / 2.0, 0.0005);
            bitem_x4_y2__x5_y3.Name.GivenName = XI("512ae5a3-9f18-413e-9d53-310472abd746", "Ovansida vot höger");
            cblock_x3_y1__x4_y1 = p.Descr.BlockMapping[block_magn].BoundMapping[bitem_x4_y2__x5_y3];
            cblock_x3_y1__x4_y1.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cblock_x3_y1__x4_y1.Handling = c1;
            c1.RefManager.Attach(cblock_x3_y1__x4_y1);
            SGBlockBound bitem_x5_y3__x6_y3 = block_magn.FindBound((pnt_x5_y3 + pnt_x6_y3) / 2.0, 0.0005);
            bitem_x5_y3__x6_y3.Name.GivenName = XI("a58d9069-5c28-4437-b06c-8625f2e57bf3", "Ovansida höger");
            cblock_x3_y1__x4_y1 = p.Descr.BlockMapping[block_magn].BoundMapping[bitem_x5_y3__x6_y3];
            cblock_x3_y1__x4_y1.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cblock_x3_y1__x4_y1.Handling = c1;
            c1.RefManager.Attach(cblock_x3_y1__x4_y1);

            //platta undre och sidor
            SGBlockBound bitem_x1_y3__x2_y3_2 = block_platta.FindBound((pnt_x1_y3 + pnt_x2_y3) / 2.0, 0.0005);
            // The concrete block's five lower edges are the same segments seen from block_platta,
            // so they are looked up again on that block to get its own SGBlockBound and mapping
            // entry. They receive type NORMAL but no Handling, and their names go through X
            // instead of XI.
            bitem_x1_y3__x2_y3_2.Name.GivenName = X("Undersida mot isolering/mark vänster");
            cblock_x3_y1__x4_y1 = p.Descr.BlockMapping[block_platta].BoundMapping[bitem_x1_y3__x2_y3_2];
            cblock_x3_y1__x4_y1.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            SGBlockBound bitem_x2_y3__x3_y2_2 = block_platta.FindBound((pnt_x2_y3 + pnt_x3_y2) / 2.0, 0.0005);
            bitem_x2_y3__x3_y2_2.Name.GivenName = X("Undersida mot isolering/mark vot vänster");
            cblock_x3_y1__x4_y1 = p.Descr.BlockMapping[block_platta].BoundMapping[bitem_x2_y3__x3_y2_2];
            cblock_x3_y1__x4_y1.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            SGBlockBound bitem_x3_y2__x4_y2_2 = block_platta.FindBound((pnt_x3_y2 + pnt_x4_y2) / 2.0, 0.0005);
            bitem_x3_y2__x4_y2_2.Name.GivenName = X("Undersida mot isolering/mark vot");
            cblock_x3_y1__x4_y1 = p.Descr.BlockMapping[block_platta].BoundMapping[bitem_x3_y2__x4_y2_2];
            cblock_x3_y1__x4_y1.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            SGBlockBound bitem_x4_y2__x5_y3_2 = block_platta.FindBound((pnt_x4_y2 + pnt_x5_y3) / 2.0, 0.0005);
            bitem_x4_y2__x5_y3_2.Name.GivenName = X("Undersida mot isolering/mark vot höger");
            cblock_x3_y1__x4_y1 = p.Descr.BlockMapping[block_platta].BoundMapping[bitem_x4_y2__x5_y3_2];
            cblock_x3_y1__x4_y1.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            SGBlockBound bitem_x5_y3__x6_y3_2 = block_platta.FindBound((pnt_x5_y3 + pnt_x6_y3) / 2.0, 0.0005);
            bitem_x5_y3__x6_y3_2.Name.GivenName = X("Undersida mot isolering/mark höger");
            cblock_x3_y1__x4_y1 = p.Descr.BlockMapping[block_platta].BoundMapping[bitem_x5_y3__x6_y3_2];
            cblock_x3_y1__x4_y1.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            SGBlockBound bitem_x1_y3__x1_y4 = block_platta.FindBound((pnt_x1_y3 + pnt_x1_y4) / 2.0, 0.0005);
            // The concrete block's side edges x1_y3–x1_y4 and x6_y3–x6_y4 are named only, as with
            // the other blocks' sides.
            bitem_x1_y3__x1_y4.Name.GivenName = XI("06911d35-ee75-49ac-8a64-53fb71111ffd", "Vänster snitt");
            SGBlockBound bitem_x6_y3__x6_y4 = block_platta.FindBound((pnt_x6_y3 + pnt_x6_y4) / 2.0, 0.0005);
            bitem_x6_y3__x6_y4.Name.GivenName = XI("2ff13eec-b9a8-44bd-8576-7a961785d4fc", "Höger snitt");

            //Ovansida platta
            SGBlockBound bitem_x1_y4__x6_y4 = block_platta.FindBound((pnt_x1_y4 + pnt_x6_y4) / 2.0, 0.0005);
            // The top edge from x1_y4 to x6_y4 is the only edge of block_platta that receives a
            // handling, h1.
            bitem_x1_y4__x6_y4.Name.GivenName = XI("1cf23e60-33b0-434e-99b6-60889f85d7b8", "Ovansida");
            cblock_x3_y1__x4_y1 = p.Descr.BlockMapping[block_platta].BoundMapping[bitem_x1_y4__x6_y4];
            cblock_x3_y1__x4_y1.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cblock_x3_y1__x4_y1.Handling = h1;
            h1.RefManager.Attach(cblock_x3_y1__x4_y1);
            // The moving bound belongs to the block's mapping entry itself rather than being found
            // with FindBound; b1 is set on it and attached in the same way as the edge handlings.
            p.Descr.BlockMapping[block_platta].MovingBound.Handling = b1;
            b1.RefManager.Attach(p.Descr.BlockMapping[block_platta].MovingBound);

            // These three calls come only after every block, bound and handling is set up, so they
            // act on the finished description; MeshSize.Analyze receives p.Descr after
            // RecalcFilling and CheckBoundVisibility(false) have run on it.
            p.Descr.RecalcFilling();
            p.Descr.CheckBoundVisibility(false);
            p.MeshSize.Analyze(p.Descr);

            // -------- Result diags
            // Lägg till mesh, animerade färgkartor
            p.Results.AddDiagDef(new RSMeshDiagDef());
            // The event list, early freezing map and TMax exceeded map definitions are added
            // without arguments.
            p.Results.AddDiagDef(new RSEventListDef());
            p.Results.AddDiagDef(new RSEarlyFreezingMapDef());
            p.Results.AddDiagDef(new RSTMaxExceededMapDef());
            // Three animated colour maps follow, one each for Temperature, Maturity and Strength,
            // all taking values from the Heat source computation.
            p.Results.AddDiagDef(new RSAnimColorMapDef(XI("fd6f4cb3-6bc3-406e-8b08-399a4272a753", "Animerad färgkarta"),
                RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat));
            p.Results.AddDiagDef(new RSAnimColorMapDef(XI("0d8abb58-3d81-431c-8853-1119477330f2", "Animerad färgkarta"),
                RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat));
            p.Results.AddDiagDef(new RSAnimColorMapDef(XI("7743b799-44b8-493b-b45e-79ba99e903df", "Animerad färgkarta"),
                RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat));
            // Lägg till blockgraf - curvedefs

            RSCurveDiagDef def1 = new RSCurveDiagDef(XI("aad3e642-cc71-4936-802f-1b1dff84dd26", "Blockens min/max/medel"),
                RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            // Min, Max and Ave curves for block_platta; the same triple is repeated for Maturity
            // and Strength, giving three diagrams of three curves each.
            def1.ListDefs.Add(new RSBlockCurveDef(block_platta, RSMinMaxAveEnum.Min));
            def1.ListDefs.Add(new RSBlockCurveDef(block_platta, RSMinMaxAveEnum.Max));
            def1.ListDefs.Add(new RSBlockCurveDef(block_platta, RSMinMaxAveEnum.Ave));
            // def1 is given a new object after each AddDiagDef, so each registered diagram has its
            // own curve list.
            p.Results.AddDiagDef(def1);

            def1 = new RSCurveDiagDef(XI("fb50235d-e3c7-4056-9633-5c45d51e7bcd", "Blockens min/max/medel"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            def1.ListDefs.Add(new RSBlockCurveDef(block_platta, RSMinMaxAveEnum.Min));
            def1.ListDefs.Add(new RSBlockCurveDef(block_platta, RSMinMaxAveEnum.Max));
            def1.ListDefs.Add(new RSBlockCurveDef(block_platta, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(def1);

            def1 = new RSCurveDiagDef(XI("d6ccd12b-1038-42a7-ba29-64000098738c", "Blockens min/max/medel"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
            def1.ListDefs.Add(new RSBlockCurveDef(block_platta, RSMinMaxAveEnum.Min));
            def1.ListDefs.Add(new RSBlockCurveDef(block_platta, RSMinMaxAveEnum.Max));
            def1.ListDefs.Add(new RSBlockCurveDef(block_platta, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(def1);

            // Nine comparison diagrams follow: channel groups 1–6, 7–11 and 12–17, each for
            // Temperature, Maturity and Strength. Every channel is added twice, with flag false
            // and then true, so this first diagram has 6 × 2 + 1 = 13 curves once the air channel
            // is counted.
            RSCurveDiagDef def2 = new RSCurveDiagDef(XI("bc6f4d2d-46bc-4378-9903-f16c816f28b5", "Mätdata jmf. simulering vänster"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            def2.ListDefs.Add(new RSChannelCurveDef(channel_1, false));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_1, true));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_2, false));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_2, true));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_3, false));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_3, true));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_4, false));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_4, true));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_5, false));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_5, true));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_6, false));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_6, true));
            // The air channel is appended last and only with false; the Maturity and Strength
            // versions leave it out, giving them 12, 10 and 12 curves.
            def2.ListDefs.Add(new RSChannelCurveDef(channel_18, false));
            p.Results.AddDiagDef(def2);

            // The middle group uses channels 7 to 11, giving 5 × 2 + 1 = 11 curves in the
            // temperature version.
            def2 = new RSCurveDiagDef(XI("2a25471c-61e8-4b9a-8730-457a6b3a4498", "Mätdata jmf. simulering vot"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            def2.ListDefs.Add(new RSChannelCurveDef(channel_7, false));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_7, true));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_8, false));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_8, true));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_9, false));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_9, true));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_10, false));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_10, true));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_11, false));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_11, true));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_18, false));
            p.Results.AddDiagDef(def2);

            // The third group uses channels 12 to 17, giving 6 × 2 + 1 = 13 curves in the
            // temperature version.
            def2 = new RSCurveDiagDef(XI("5d3d81f8-77f5-4325-9046-0bd1b657b4d4", "Mätdata jmf. simulering höger"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            def2.ListDefs.Add(new RSChannelCurveDef(channel_12, false));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_12, true));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_13, false));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_13, true));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_14, false));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_14, true));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_15, false));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_15, true));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_16, false));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_16, true));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_17, false));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_17, true));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_18, false));
            p.Results.AddDiagDef(def2);

            // The Maturity versions repeat the channel lists and flag order of the temperature
            // versions, without channel_18.
            def2 = new RSCurveDiagDef(XI("1ae4a97d-4dfc-4960-8733-be136c828743", "Mätdata jmf. simulering vänster"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            def2.ListDefs.Add(new RSChannelCurveDef(channel_1, false));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_1, true));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_2, false));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_2, true));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_3, false));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_3, true));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_4, false));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_4, true));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_5, false));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_5, true));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_6, false));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_6, true));
            p.Results.AddDiagDef(def2);

            def2 = new RSCurveDiagDef(XI("2d37515b-a8fa-44f3-ad00-bbc17ba37bfa", "Mätdata jmf. simulering vot"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            def2.ListDefs.Add(new RSChannelCurveDef(channel_7, false));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_7, true));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_8, false));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_8, true));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_9, false));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_9, true));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_10, false));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_10, true));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_11, false));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_11, true));
            p.Results.AddDiagDef(def2);

            def2 = new RSCurveDiagDef(XI("8af828a3-e937-4381-be7b-69b7225ca907", "Mätdata jmf. simulering höger"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            def2.ListDefs.Add(new RSChannelCurveDef(channel_12, false));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_12, true));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_13, false));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_13, true));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_14, false));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_14, true));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_15, false));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_15, true));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_16, false));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_16, true));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_17, false));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_17, true));
            p.Results.AddDiagDef(def2);

            // The Strength versions repeat the Maturity groups; a channel added to or moved
            // between groups has to be changed in all three value types to keep the diagrams
            // matched.
            def2 = new RSCurveDiagDef(XI("3288641e-542b-4849-832a-76d198ee62f8", "Mätdata jmf. simulering vänster"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
            def2.ListDefs.Add(new RSChannelCurveDef(channel_1, false));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_1, true));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_2, false));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_2, true));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_3, false));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_3, true));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_4, false));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_4, true));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_5, false));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_5, true));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_6, false));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_6, true));
            p.Results.AddDiagDef(def2);

            def2 = new RSCurveDiagDef(XI("59c8c12a-c03a-4660-a356-03dcba77471e", "Mätdata jmf. simulering vot"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
            def2.ListDefs.Add(new RSChannelCurveDef(channel_7, false));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_7, true));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_8, false));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_8, true));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_9, false));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_9, true));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_10, false));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_10, true));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_11, false));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_11, true));
            p.Results.AddDiagDef(def2);

            // The Strength comparison for channels 12 to 17 is the last definition added, so
            // diagrams are registered in the order they appear in this method.
            def2 = new RSCurveDiagDef(XI("c827bc82-fe82-4c60-a9d8-c43e0cf4b0ff", "Mätdata jmf. simulering höger"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
            def2.ListDefs.Add(new RSChannelCurveDef(channel_12, false));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_12, true));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_13, false));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_13, true));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_14, false));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_14, true));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_15, false));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_15, true));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_16, false));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_16, true));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_17, false));
            def2.ListDefs.Add(new RSChannelCurveDef(channel_17, true));
            p.Results.AddDiagDef(def2);
        }
    }
}

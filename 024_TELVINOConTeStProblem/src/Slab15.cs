/*
 * Builds a complete two-dimensional heat-simulation setup inside the TELVINOProblem2D it is given.
 * It registers handlings in p.Descr, lays out five polygon blocks from grid points named by column
 * and row strings, ties chosen block edges to boundary handlings, adds measurement channels and
 * registers result diagrams. Handlings are linked to their users in two steps: a property
 * assignment and a RefManager.Attach call on the handling. Order matters: handlings exist before
 * blocks use them, blocks exist before FindBound and BoundMapping are read, and the filling,
 * visibility and mesh steps run only after every block and bound is set.
 */
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.StructureGeometry;
using System.Collections.Generic;

namespace TELVINO.ConTeSt.Problem
{
    /// <summary>
    /// Holds a single entry point, Init, and declares no fields. Each call therefore works only on
    /// the problem object it is passed.
    /// </summary>
    public static class Slab15
    {
        /// <summary>
        /// Definierar problem reproducerat från mätningar
        /// </summary>
        public static void Init(TELVINOProblem2D p)
        {
            //Setup the handling - GIVE NAMES!!!
            p.Descr.ListCableHandling.Add(new CDCableHandling(Xlator.XI("62c7cda2-c6ac-440c-87ef-85d1366c0d51", "Kabelhantering1")));
            p.Descr.ListHoleHandling.Add(new CDHoleHandling(Xlator.XI("fa9436a0-4bfe-42d1-ad05-2c431b322aa5", "Rörhantering1")));
            // The weather is built from p.IsMoist, so that flag must be set before Init is called.
            // This weather is expected to become ListWeather[0], which the boundary handlings
            // below read by index. If the list already held entries before this call, index 0
            // would point at an older weather instead.
            p.Descr.ListWeather.Add(new CDWeather(Xlator.XI("c1b61157-8b62-459d-85c5-211b7853fcdd", "Vädret"), p.IsMoist));

            //Boundary handling. Use the templates that fits best. Modify if needed.
            CDBdHMoving moving = new CDBdHMoving(Xlator.XI("98d3de56-00d5-4fce-a847-b3fed78813fd", "Rörlig gjutrand"));
            // TempDiff is set before the moving handling is added to the list. This handling is
            // used once, on block5's MovingBound near the end, and never on an edge found with
            // FindBound.
            moving.TempDiff = 5.0;
            p.Descr.ListBoundHandling.Add(moving);
            CDBdHBottom bottom = new CDBdHBottom(Xlator.XI("9b14a03c-be92-4dcf-89cf-96e6b9f53046", "Undersida"), false);
            // Each weather-dependent boundary handling is linked to the weather in both
            // directions. Its Weather property points at the weather, and the weather's RefManager
            // gets an Attach for the handling. A new handling of this kind should repeat all three
            // steps: set Weather, Attach, add to ListBoundHandling.
            bottom.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(bottom);
            p.Descr.ListBoundHandling.Add(bottom);
            // topYCGlatt ends up on a single edge in this method, the top edge p21–p22 of block5.
            // topYC, created below, is shared by nine edges spread over block1, block4, block3 and
            // block2.
            CDBdHTopYCGlatt topYCGlatt = new CDBdHTopYCGlatt(Xlator.XI("60fcb3c5-7767-4ce4-b040-b1005ff99b20", "Ovansida ung betong glättning"), false);
            topYCGlatt.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(topYCGlatt);
            p.Descr.ListBoundHandling.Add(topYCGlatt);
            CDBdHVertical vertical = new CDBdHVertical(Xlator.XI("f2d0171d-27b4-4d25-916c-cd7db267b483", "Vänster sida"), false);
            vertical.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(vertical);
            p.Descr.ListBoundHandling.Add(vertical);
            CDBdHTopYC topYC = new CDBdHTopYC(Xlator.XI("d9a37d14-c2cd-4d7f-a333-2046efbb6df2", "Ovansida"), false);
            topYC.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(topYC);
            p.Descr.ListBoundHandling.Add(topYC);

            //Setup block handling -  equal for every similar block
            CDBlHSteel steel = new CDBlHSteel(Xlator.XI("fb96e88e-bc7f-4d82-9b39-d58b761265e5", "Stål"));
            // There is one block handling per material group, and each instance is shared by every
            // block of that kind. steel serves block1 and block4, concrete serves block2 and
            // block3, and youngConcrete serves block5. A change to one instance therefore affects
            // all blocks using it.
            CDBlHOldConcrete concrete = new CDBlHOldConcrete(Xlator.XI("ed8b4e7d-5bf4-4f14-a083-ecf0dc558303", "Gammal betong plattbärlag"));
            CDBlHYoungConcrete youngConcrete = new CDBlHYoungConcrete(Xlator.XI("dc2df1cc-7a6d-4110-b47c-6d158e30c1a7", "Ung betong"));

            // The block handlings are added to the description before any block mapping refers to
            // them below.
            p.Descr.ListBlockHandling.Add(steel);
            p.Descr.ListBlockHandling.Add(concrete);
            p.Descr.ListBlockHandling.Add(youngConcrete);

            //Geometry
            p.Geo.SizeManager = new SGSMSlab15();
            // The size manager is installed before the first base point, because every
            // AddBasePoint call is handed p.Geo.SizeManager to resolve a column name ("x1" to
            // "x10") and a row name ("y1" to "y6"). Each point is created once and then reused by
            // reference in several block outlines. Neighbouring blocks therefore share the very
            // same corner objects, not separately computed copies.
            SGPoint p1 = p.Geo.AddBasePoint("x2", "y1", p.Geo.SizeManager);
            SGPoint p2 = p.Geo.AddBasePoint("x9", "y1", p.Geo.SizeManager);
            SGPoint p3 = p.Geo.AddBasePoint("x1", "y2", p.Geo.SizeManager);
            SGPoint p4 = p.Geo.AddBasePoint("x2", "y2", p.Geo.SizeManager);
            SGPoint p5 = p.Geo.AddBasePoint("x3", "y2", p.Geo.SizeManager);
            SGPoint p6 = p.Geo.AddBasePoint("x4", "y2", p.Geo.SizeManager);
            SGPoint p7 = p.Geo.AddBasePoint("x5", "y2", p.Geo.SizeManager);
            SGPoint p8 = p.Geo.AddBasePoint("x6", "y2", p.Geo.SizeManager);
            SGPoint p9 = p.Geo.AddBasePoint("x7", "y2", p.Geo.SizeManager);
            SGPoint p10 = p.Geo.AddBasePoint("x8", "y2", p.Geo.SizeManager);
            SGPoint p11 = p.Geo.AddBasePoint("x9", "y2", p.Geo.SizeManager);
            SGPoint p12 = p.Geo.AddBasePoint("x10", "y2", p.Geo.SizeManager);
            // p13 to p16 share row y3 and are upper corners of block2 and block3; every one of
            // them is also a corner of block5.
            SGPoint p13 = p.Geo.AddBasePoint("x1", "y3", p.Geo.SizeManager);
            SGPoint p14 = p.Geo.AddBasePoint("x3", "y3", p.Geo.SizeManager);
            SGPoint p15 = p.Geo.AddBasePoint("x8", "y3", p.Geo.SizeManager);
            SGPoint p16 = p.Geo.AddBasePoint("x10", "y3", p.Geo.SizeManager);
            // p17 and p18 on row y4 are used only by block4, where they form the top of its notch.
            SGPoint p17 = p.Geo.AddBasePoint("x5", "y4", p.Geo.SizeManager);
            SGPoint p18 = p.Geo.AddBasePoint("x6", "y4", p.Geo.SizeManager);
            // p19 and p20 on row y5 are the upper corners of block4.
            SGPoint p19 = p.Geo.AddBasePoint("x4", "y5", p.Geo.SizeManager);
            SGPoint p20 = p.Geo.AddBasePoint("x7", "y5", p.Geo.SizeManager);
            // p21 and p22 on row y6 sit at columns x1 and x10 and close the top of block5.
            SGPoint p21 = p.Geo.AddBasePoint("x1", "y6", p.Geo.SizeManager);
            SGPoint p22 = p.Geo.AddBasePoint("x10", "y6", p.Geo.SizeManager);

            // block1 runs along row y1 from column x2 to x9, steps to row y2 at x9, then returns
            // along row y2 through every column down to x2. It closes from p4 back to p1. Listing
            // all the row-y2 points splits that side into separate edges: p5–p6, p7–p8 and p9–p10
            // can then each be found on their own below.
            SGBlock block1 = p.AddBlock(new List<SGPoint>() { p1, p2, p11, p10, p9, p8, p7, p6, p5, p4 });
            // The name goes on the geometry block, while IsYoungConcrete and Handling go on
            // p.Descr.BlockMapping[block1]. That mapping is indexed right after AddBlock, so
            // AddBlock must already have created the entry.
            block1.Name.GivenName = Xlator.XI("21bea820-d96a-489f-9e0c-09688941733c", "Hattbalk nedre del");
            p.Descr.BlockMapping[block1].IsYoungConcrete = false;
            p.Descr.BlockMapping[block1].Handling = steel;
            // Attach registers this block mapping with the handling it now uses. Keep it paired
            // with the Handling assignment above: if a block's handling changes, the attachment
            // has to follow.
            p.Descr.BlockMapping[block1].Handling.RefManager.Attach(p.Descr.BlockMapping[block1]);

            // From p6 and p7 on row y2 the outline climbs to p17 on row y4, crosses to p18, drops
            // to p8 and on to p9. It then rises to p20 on row y5, crosses to p19 and closes down
            // to p6. The p7–p17–p18–p8 detour forms a notch, so block4 shares only the edges p6–p7
            // and p8–p9 with block1.
            SGBlock block4 = p.AddBlock(new List<SGPoint>() { p6, p7, p17, p18, p8, p9, p20, p19 });
            block4.Name.GivenName = Xlator.XI("dbd620f9-92ed-46c6-a6be-1a8cf12487e8", "Hattbalk övre del");
            p.Descr.BlockMapping[block4].IsYoungConcrete = false;
            p.Descr.BlockMapping[block4].Handling = steel;
            p.Descr.BlockMapping[block4].Handling.RefManager.Attach(p.Descr.BlockMapping[block4]);

            // block2 has five corners between columns x1 and x3 on rows y2 and y3. Its base is
            // split at p4 into p3–p4 and p4–p5. The second of these is also the closing edge of
            // block1.
            SGBlock block2 = p.AddBlock(new List<SGPoint>() { p3, p4, p5, p14, p13 });
            block2.Name.GivenName = Xlator.XI("19e41643-441e-496b-8a50-e9aa653a329a", "Plattbärlag vänstra");
            p.Descr.BlockMapping[block2].IsYoungConcrete = false;
            p.Descr.BlockMapping[block2].Handling = concrete;
            p.Descr.BlockMapping[block2].Handling.RefManager.Attach(p.Descr.BlockMapping[block2]);

            // block3 follows the same five-corner pattern between columns x8 and x10. Its edge
            // p10–p11 coincides with an edge of block1.
            SGBlock block3 = p.AddBlock(new List<SGPoint>() { p10, p11, p12, p16, p15 });
            block3.Name.GivenName = Xlator.XI("72fcf0fb-b285-4e43-8f62-b306b0f779ec", "Plattbärlag högra");
            p.Descr.BlockMapping[block3].IsYoungConcrete = false;
            p.Descr.BlockMapping[block3].Handling = concrete;
            p.Descr.BlockMapping[block3].Handling.RefManager.Attach(p.Descr.BlockMapping[block3]);

            // block5 has twelve corners and follows the upper side of everything below it. It runs
            // p13–p14–p5 over block2, p5–p6 over block1, p6–p19–p20–p9 around block4, p9–p10 over
            // block1 again and p10–p15–p16 over block3. It then closes across the top through p22
            // and p21.
            SGBlock block5 = p.AddBlock(new List<SGPoint>() { p13, p14, p5, p6, p19, p20, p9, p10, p15, p16, p22, p21 });
            block5.Name.GivenName = Xlator.XI("27e61fcf-3477-49b1-9607-4a23c5555a86", "Pågjutning");
            // block5 is the only block marked IsYoungConcrete = true and the only one mapped to
            // youngConcrete. It is also the block whose MovingBound receives the moving handling
            // further down.
            p.Descr.BlockMapping[block5].IsYoungConcrete = true;
            p.Descr.BlockMapping[block5].Handling = youngConcrete;
            p.Descr.BlockMapping[block5].Handling.RefManager.Attach(p.Descr.BlockMapping[block5]);

            //Setup measurement channels
            SGMeasurementChannel measChannel1 = p.AddChannel("mx1", "myy1", Xlator.XI("7d71e8bd-c34a-4eea-b2e5-106833475a34", "Vänstra snitt undre ung betong"));
            // Each channel is placed by a pair of coordinate names passed as strings.
            // measChannel1–3 and measChannel13–15 use "mx1" or "mx5" with "myy1" to "myy3", while
            // measChannel4–12 use "mx2" to "mx4" with "my1" to "my4". Every channel is kept in a
            // variable because the diagram definitions below refer to it.
            SGMeasurementChannel measChannel2 = p.AddChannel("mx1", "myy2", Xlator.XI("50b6d3bd-0644-4600-b13f-44f3f2a4e25c", "Vänstra snitt mitten ung betong"));
            SGMeasurementChannel measChannel3 = p.AddChannel("mx1", "myy3", Xlator.XI("98a95ad9-bc33-454c-9e8a-ff8dabe7f8be", "Vänstra snitt övre ung betong"));

            SGMeasurementChannel measChannel4 = p.AddChannel("mx2", "my1", Xlator.XI("f1a46578-bcfb-4670-9b69-9baa62fa0ae8", "Balk vänster nedre ung betong"));
            SGMeasurementChannel measChannel5 = p.AddChannel("mx2", "my2", Xlator.XI("1a2b3b28-5cf5-4a67-acbc-eae6ca493b37", "Balk vänster ök plattbärlag ung betong"));
            SGMeasurementChannel measChannel6 = p.AddChannel("mx2", "my3", Xlator.XI("aca61de9-b92c-4ecf-8fd5-18915aee5a63", "Balk vänster ök balk ung betong"));
            SGMeasurementChannel measChannel7 = p.AddChannel("mx2", "my4", Xlator.XI("4abb206b-055e-4c44-a86d-f4d838d1fac0", "Balk vänster övre ung betong"));
            SGMeasurementChannel measChannel8 = p.AddChannel("mx3", "my4", Xlator.XI("154c0afe-63e2-4693-b592-1bec9a0ea645", "Balk mitten övre ung betong"));
            SGMeasurementChannel measChannel9 = p.AddChannel("mx4", "my1", Xlator.XI("dd1349e5-bdd7-425d-aafb-cd8a0452cdf1", "Balk höger nedre ung betong"));
            SGMeasurementChannel measChannel10 = p.AddChannel("mx4", "my2", Xlator.XI("0ffc6a69-2bdd-48fd-a315-3d1e443f600a", "Balk höger ök plattbärlag ung betong"));
            SGMeasurementChannel measChannel11 = p.AddChannel("mx4", "my3", Xlator.XI("046f5201-504f-4496-83af-ff095f77b398", "Balk höger ök balk ung betong"));
            SGMeasurementChannel measChannel12 = p.AddChannel("mx4", "my4", Xlator.XI("e2780df0-ab34-4e86-9fbc-c6cb85901b4d", "Balk höger övre ung betong"));

            SGMeasurementChannel measChannel13 = p.AddChannel("mx5", "myy1", Xlator.XI("ae1ca7c2-9b2f-4139-84da-8e6bf1aaa86b", "Högra snitt undre ung betong"));
            SGMeasurementChannel measChannel14 = p.AddChannel("mx5", "myy2", Xlator.XI("5d530715-f32f-42fe-8d5c-af3ab01436a7", "Högra snitt mitten ung betong"));
            SGMeasurementChannel measChannel15 = p.AddChannel("mx5", "myy3", Xlator.XI("f7d8d9d7-69d0-4919-a8d6-341f7912a980", "Högra snitt övre ung betong"));
            // measChannel16 comes from the overload that takes SGMeasurementChannel.TypeEnum.Air,
            // with no pair of coordinate names.
            SGMeasurementChannel measChannel16 = p.AddChannel(SGMeasurementChannel.TypeEnum.Air, Xlator.XI("4e5ac058-8866-4d60-8f59-1915c6ece3fb", "Luft"));

            //Position the boundaries for the handlings we have created recently
            //Block1
            SGBlockBound bound1 = block1.FindBound((p1 + p2) / 2, 0.0005);
            // FindBound is probed with the midpoint of an edge's two corners and a search
            // tolerance of 0.0005. For example, corners at (0.0, 0.0) and (1.2, 0.0) give a probe
            // point of (0.6, 0.0). A midpoint is used instead of a corner because each corner lies
            // on two edges at once.
            bound1.Name.GivenName = Xlator.XI("54f2392b-9bfb-462b-a4c9-a7616bbaf8aa", "Undersida");
            // Each configured edge follows the same four steps: look up its CDBlockBound in the
            // block's BoundMapping, set it to NORMAL, assign a handling and Attach it to that
            // handling. blBound1 is reused for every edge of block1, so each group must read the
            // entry for its own bound.
            CDBlockBound blBound1 = p.Descr.BlockMapping[block1].BoundMapping[bound1];
            blBound1.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            blBound1.Handling = bottom;
            bottom.RefManager.Attach(blBound1);
            SGBlockBound bound2 = block1.FindBound((p2 + p11) / 2, 0.0005);
            // p2–p11 is block1's side edge at column x9, and it gets the same bottom handling as
            // the base edge p1–p2.
            bound2.Name.GivenName = Xlator.XI("f6306b14-d49c-44e3-9d7c-a805eff850cf", "Nedre högra sida");
            blBound1 = p.Descr.BlockMapping[block1].BoundMapping[bound2];
            blBound1.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            blBound1.Handling = bottom;
            bottom.RefManager.Attach(blBound1);
            SGBlockBound bound3 = block1.FindBound((p1 + p4) / 2, 0.0005);
            // p1–p4 is the closing edge of block1's outline, from its last point back to its
            // first, and it is found by its midpoint like the others.
            bound3.Name.GivenName = Xlator.XI("528f403f-882d-4b9f-be11-09aa1728e718", "Nedre vänstra sida");
            blBound1 = p.Descr.BlockMapping[block1].BoundMapping[bound3];
            blBound1.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            blBound1.Handling = bottom;
            bottom.RefManager.Attach(blBound1);
            SGBlockBound bound4 = block1.FindBound((p5 + p6) / 2, 0.0005);
            // p5–p6 and p9–p10 are also edges of block5, and on the block1 side they get topYC.
            bound4.Name.GivenName = Xlator.XI("80623dce-5528-4ea7-ab32-7a6cdf606905", "Övre sida vänster");
            blBound1 = p.Descr.BlockMapping[block1].BoundMapping[bound4];
            blBound1.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            blBound1.Handling = topYC;
            topYC.RefManager.Attach(blBound1);
            SGBlockBound bound5 = block1.FindBound((p9 + p10) / 2, 0.0005);
            bound5.Name.GivenName = Xlator.XI("ae139297-e60a-4a0c-9044-4f409e8f0791", "Övre sida höger");
            blBound1 = p.Descr.BlockMapping[block1].BoundMapping[bound5];
            blBound1.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            blBound1.Handling = topYC;
            topYC.RefManager.Attach(blBound1);
            SGBlockBound bound6 = block1.FindBound((p7 + p8) / 2, 0.0005);
            // The edge p7–p8 under block4's notch only receives a name; no BoundMapping entry is
            // changed for it in this method.
            bound6.Name.GivenName = Xlator.XI("f7b6cff9-766d-4172-83c1-68f9c13878a6", "Insida");

            //Block4
            SGBlockBound bound7 = block4.FindBound((p19 + p20) / 2, 0.0005);
            // Block4's three outer edges, p19–p20, p6–p19 and p9–p20, all get topYC through
            // blBound2, using the same four steps as block1.
            bound7.Name.GivenName = Xlator.XI("f4d9b297-5cc6-42de-a120-6dd676a550f6", "Ovansida");
            CDBlockBound blBound2 = p.Descr.BlockMapping[block4].BoundMapping[bound7];
            blBound2.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            blBound2.Handling = topYC;
            topYC.RefManager.Attach(blBound2);
            SGBlockBound bound8 = block4.FindBound((p6 + p19) / 2, 0.0005);
            bound8.Name.GivenName = Xlator.XI("9bf39f94-277a-4af4-945d-33e2d30dc701", "Vänster sida");
            blBound2 = p.Descr.BlockMapping[block4].BoundMapping[bound8];
            blBound2.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            blBound2.Handling = topYC;
            topYC.RefManager.Attach(blBound2);
            SGBlockBound bound9 = block4.FindBound((p9 + p20) / 2, 0.0005);
            bound9.Name.GivenName = Xlator.XI("b6406726-4a84-436b-bed8-da61805b3239", "Höger sida");
            blBound2 = p.Descr.BlockMapping[block4].BoundMapping[bound9];
            blBound2.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            blBound2.Handling = topYC;
            topYC.RefManager.Attach(blBound2);
            SGBlockBound bound10 = block4.FindBound((p17 + p18) / 2, 0.0005);
            // The notch edges p17–p18, p7–p17 and p8–p18 only receive names here, with no handling
            // assigned.
            bound10.Name.GivenName = Xlator.XI("8cc21038-74a5-4197-a418-3f986e3cf823", "Ovre insida");
            SGBlockBound bound11 = block4.FindBound((p7 + p17) / 2, 0.0005);
            bound11.Name.GivenName = Xlator.XI("5982ea7e-704f-45ca-95f5-d579bf97e536", "Vänster insida");
            SGBlockBound bound12 = block4.FindBound((p8 + p18) / 2, 0.0005);
            bound12.Name.GivenName = Xlator.XI("c661fbd4-2c03-4a4c-aa34-646000956a25", "Höger insida");

            //Block3
            SGBlockBound bound13 = block3.FindBound((p12 + p16) / 2, 0.0005);
            // The edge p12–p16 at column x10 is only named. The base edge p11–p12, the part of
            // block3 that extends past block1, gets the bottom handling.
            bound13.Name.GivenName = Xlator.XI("ad7222ca-ba06-48fe-8a39-0d860ac28008", "Höger snitt");
            SGBlockBound bound14 = block3.FindBound((p11 + p12) / 2, 0.0005);
            bound14.Name.GivenName = Xlator.XI("57bb5748-6c96-47f2-9fd9-49b798a37bdf", "Undersida");
            CDBlockBound blBound3 = p.Descr.BlockMapping[block3].BoundMapping[bound14];
            blBound3.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            blBound3.Handling = bottom;
            bottom.RefManager.Attach(blBound3);
            SGBlockBound bound15 = block3.FindBound((p10 + p15) / 2, 0.0005);
            // p10–p15 and p15–p16 are shared with block5, and on the block3 side they get topYC.
            bound15.Name.GivenName = Xlator.XI("8f1a0f31-91e9-45e8-bd75-b5106481d1b4", "Vänster sida");
            blBound3 = p.Descr.BlockMapping[block3].BoundMapping[bound15];
            blBound3.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            blBound3.Handling = topYC;
            topYC.RefManager.Attach(blBound3);
            SGBlockBound bound16 = block3.FindBound((p15 + p16) / 2, 0.0005);
            bound16.Name.GivenName = Xlator.XI("855c090b-5f10-4e29-aa20-5008e9991683", "Ovansida");
            blBound3 = p.Descr.BlockMapping[block3].BoundMapping[bound16];
            blBound3.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            blBound3.Handling = topYC;
            topYC.RefManager.Attach(blBound3);

            //Block2
            SGBlockBound bound17 = block2.FindBound((p3 + p13) / 2, 0.0005);
            // Block2 repeats block3's arrangement. The outer edge p3–p13 is only named, the base
            // p3–p4 gets bottom, and p5–p14 and p13–p14 get topYC.
            bound17.Name.GivenName = Xlator.XI("6f5c002d-2872-4af5-a32e-fb6a18e747b2", "Vänster snitt");
            SGBlockBound bound18 = block2.FindBound((p3 + p4) / 2, 0.0005);
            bound18.Name.GivenName = Xlator.XI("adb86731-2cf3-4ea8-969e-95f5023a6d68", "Undersida");
            CDBlockBound blBound4 = p.Descr.BlockMapping[block2].BoundMapping[bound18];
            blBound4.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            blBound4.Handling = bottom;
            bottom.RefManager.Attach(blBound4);
            SGBlockBound bound19 = block2.FindBound((p5 + p14) / 2, 0.0005);
            bound19.Name.GivenName = Xlator.XI("e5c685f0-129e-437d-a024-16fd085dbf8a", "Vänster sida");
            blBound4 = p.Descr.BlockMapping[block2].BoundMapping[bound19];
            blBound4.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            blBound4.Handling = topYC;
            topYC.RefManager.Attach(blBound4);
            SGBlockBound bound20 = block2.FindBound((p13 + p14) / 2, 0.0005);
            bound20.Name.GivenName = Xlator.XI("3a3c6804-682e-433f-8268-739865481843", "Ovansida");
            blBound4 = p.Descr.BlockMapping[block2].BoundMapping[bound20];
            blBound4.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            blBound4.Handling = topYC;
            topYC.RefManager.Attach(blBound4);

            //Block5
            SGBlockBound bound21 = block5.FindBound((p13 + p21) / 2, 0.0005);
            // Block5's outer edges at columns x1 and x10 are only named. Its top edge p21–p22 is
            // its only FindBound edge that gets a handling, topYCGlatt.
            bound21.Name.GivenName = Xlator.XI("7a7dc1d1-56b0-4994-bec7-0f772cc7eb01", "Vänster snitt");
            SGBlockBound bound22 = block5.FindBound((p16 + p22) / 2, 0.0005);
            bound22.Name.GivenName = Xlator.XI("1a7888da-1d51-4524-9baa-9c3a86b7cfa9", "Höger snitt");
            SGBlockBound bound23 = block5.FindBound((p21 + p22) / 2, 0.0005);
            bound23.Name.GivenName = Xlator.XI("f1ee03b5-0af3-40ab-a2be-52d97fa77ebb", "Ovansida");
            CDBlockBound blBound5 = p.Descr.BlockMapping[block5].BoundMapping[bound23];
            blBound5.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            blBound5.Handling = topYCGlatt;
            topYCGlatt.RefManager.Attach(blBound5);

            //Setting handling to open boundary
            p.Descr.BlockMapping[block5].MovingBound.Handling = moving;
            // MovingBound is read from block5's mapping, not found with FindBound. It is linked
            // with the same assign-then-Attach pairing as the edges.
            moving.RefManager.Attach(p.Descr.BlockMapping[block5].MovingBound);

            //Describe how the problem is filled with blocks
            p.Descr.RecalcFilling();
            // RecalcFilling runs only once every block, edge handling and the moving bound are in
            // place, and CheckBoundVisibility follows it with false. MeshSize.Analyze then reads
            // the finished p.Descr, so it has to come after both.
            p.Descr.CheckBoundVisibility(false);

            p.MeshSize.Analyze(p.Descr);

            //Setup default diagrams. 
            p.Results.AddDiagDef(new RSMeshDiagDef());
            // Four argument-free diagram definitions are registered first. They are followed by
            // three animated color maps that differ only in value type, Temperature, Maturity and
            // Strength, all from the Heat source.
            p.Results.AddDiagDef(new RSEventListDef());
            p.Results.AddDiagDef(new RSEarlyFreezingMapDef());
            p.Results.AddDiagDef(new RSTMaxExceededMapDef());
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("18a7e80a-4af6-46aa-9ff2-cd37d4a97a89", "Animerad färgkarta"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat));
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("e59796b2-9c63-4fc5-88ca-df157fa19f63", "Animerad färgkarta"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat));
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("b2f72960-b3cb-4fcf-a678-52cdbdd00641", "Animerad färgkarta"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat));

            //Definition of diagram "Blockens min/max/medel" for Temperature
            RSCurveDiagDef diagdefBlockensminmaxmedel = new RSCurveDiagDef(Xlator.XI("74b60d3a-d01c-4462-b41b-2da9502dc418", "Blockens min/max/medel"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            // Each RSBlockCurveDef adds one curve for one block and one statistic. This
            // Temperature diagram gets nine curves: Min, Max and Ave for block5, then block2, then
            // block3. block1 and block4 get no curves.
            diagdefBlockensminmaxmedel.ListDefs.Add(new RSBlockCurveDef(block5, RSMinMaxAveEnum.Min));
            diagdefBlockensminmaxmedel.ListDefs.Add(new RSBlockCurveDef(block5, RSMinMaxAveEnum.Max));
            diagdefBlockensminmaxmedel.ListDefs.Add(new RSBlockCurveDef(block5, RSMinMaxAveEnum.Ave));
            diagdefBlockensminmaxmedel.ListDefs.Add(new RSBlockCurveDef(block2, RSMinMaxAveEnum.Min));
            diagdefBlockensminmaxmedel.ListDefs.Add(new RSBlockCurveDef(block2, RSMinMaxAveEnum.Max));
            diagdefBlockensminmaxmedel.ListDefs.Add(new RSBlockCurveDef(block2, RSMinMaxAveEnum.Ave));
            diagdefBlockensminmaxmedel.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Min));
            diagdefBlockensminmaxmedel.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Max));
            diagdefBlockensminmaxmedel.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(diagdefBlockensminmaxmedel);

            //Definition of diagram "Blockens min/max/medel" for RelHum
            RSCurveDiagDef diagdefBlockensminmaxmedel2 = new RSCurveDiagDef(Xlator.XI("dace9b4d-2443-48e5-9b0b-ddb1fe0763ea", "Blockens min/max/medel"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            // This Maturity diagram holds only the three block5 curves: Min, Max and Ave.
            diagdefBlockensminmaxmedel2.ListDefs.Add(new RSBlockCurveDef(block5, RSMinMaxAveEnum.Min));
            diagdefBlockensminmaxmedel2.ListDefs.Add(new RSBlockCurveDef(block5, RSMinMaxAveEnum.Max));
            diagdefBlockensminmaxmedel2.ListDefs.Add(new RSBlockCurveDef(block5, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(diagdefBlockensminmaxmedel2);

            //Definition of diagram "Blockens min/max/medel" for CompStrengthRatio
            RSCurveDiagDef diagdefBlockensminmaxmedel3 = new RSCurveDiagDef(Xlator.XI("5d03f574-3283-438d-aa11-f1a1c413d84b", "Blockens min/max/medel"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
            // The same three block5 curves, this time for the Strength value type.
            diagdefBlockensminmaxmedel3.ListDefs.Add(new RSBlockCurveDef(block5, RSMinMaxAveEnum.Min));
            diagdefBlockensminmaxmedel3.ListDefs.Add(new RSBlockCurveDef(block5, RSMinMaxAveEnum.Max));
            diagdefBlockensminmaxmedel3.ListDefs.Add(new RSBlockCurveDef(block5, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(diagdefBlockensminmaxmedel3);

            //Definition of diagram "Mätdata jmf. simulering runt balken" for Temperature
            RSCurveDiagDef diagdefMtdatajmf = new RSCurveDiagDef(Xlator.XI("826e8d77-9db4-496c-8e68-950c1d4035b3", "Mätdata jmf. simulering runt balken"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            // Each channel around the beam, measChannel4 to measChannel12, is added twice, once
            // with false and once with true, which gives 18 curves. The air channel measChannel16
            // is then added with false only, for 19 curves in total.
            diagdefMtdatajmf.ListDefs.Add(new RSChannelCurveDef(measChannel4, false));
            diagdefMtdatajmf.ListDefs.Add(new RSChannelCurveDef(measChannel4, true));
            diagdefMtdatajmf.ListDefs.Add(new RSChannelCurveDef(measChannel5, false));
            diagdefMtdatajmf.ListDefs.Add(new RSChannelCurveDef(measChannel5, true));
            diagdefMtdatajmf.ListDefs.Add(new RSChannelCurveDef(measChannel6, false));
            diagdefMtdatajmf.ListDefs.Add(new RSChannelCurveDef(measChannel6, true));
            diagdefMtdatajmf.ListDefs.Add(new RSChannelCurveDef(measChannel7, false));
            diagdefMtdatajmf.ListDefs.Add(new RSChannelCurveDef(measChannel7, true));
            diagdefMtdatajmf.ListDefs.Add(new RSChannelCurveDef(measChannel8, false));
            diagdefMtdatajmf.ListDefs.Add(new RSChannelCurveDef(measChannel8, true));
            diagdefMtdatajmf.ListDefs.Add(new RSChannelCurveDef(measChannel9, false));
            diagdefMtdatajmf.ListDefs.Add(new RSChannelCurveDef(measChannel9, true));
            diagdefMtdatajmf.ListDefs.Add(new RSChannelCurveDef(measChannel10, false));
            diagdefMtdatajmf.ListDefs.Add(new RSChannelCurveDef(measChannel10, true));
            diagdefMtdatajmf.ListDefs.Add(new RSChannelCurveDef(measChannel11, false));
            diagdefMtdatajmf.ListDefs.Add(new RSChannelCurveDef(measChannel11, true));
            diagdefMtdatajmf.ListDefs.Add(new RSChannelCurveDef(measChannel12, false));
            diagdefMtdatajmf.ListDefs.Add(new RSChannelCurveDef(measChannel12, true));
            diagdefMtdatajmf.ListDefs.Add(new RSChannelCurveDef(measChannel16, false));
            p.Results.AddDiagDef(diagdefMtdatajmf);

            //Definition of diagram "Mätdata jmf. simulering höger/vänster snitt" for Temperature
            RSCurveDiagDef diagdefMtdatajmf2 = new RSCurveDiagDef(Xlator.XI("90eb0030-ef1a-4c34-adb4-4131669a9b20", "Mätdata jmf. simulering höger/vänster snitt"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            // The same pairing for the six section channels, measChannel1–3 and measChannel13–15,
            // gives 12 curves. The air channel is added once with false, making 13.
            diagdefMtdatajmf2.ListDefs.Add(new RSChannelCurveDef(measChannel1, false));
            diagdefMtdatajmf2.ListDefs.Add(new RSChannelCurveDef(measChannel1, true));
            diagdefMtdatajmf2.ListDefs.Add(new RSChannelCurveDef(measChannel2, false));
            diagdefMtdatajmf2.ListDefs.Add(new RSChannelCurveDef(measChannel2, true));
            diagdefMtdatajmf2.ListDefs.Add(new RSChannelCurveDef(measChannel3, false));
            diagdefMtdatajmf2.ListDefs.Add(new RSChannelCurveDef(measChannel3, true));
            diagdefMtdatajmf2.ListDefs.Add(new RSChannelCurveDef(measChannel13, false));
            diagdefMtdatajmf2.ListDefs.Add(new RSChannelCurveDef(measChannel13, true));
            diagdefMtdatajmf2.ListDefs.Add(new RSChannelCurveDef(measChannel14, false));
            diagdefMtdatajmf2.ListDefs.Add(new RSChannelCurveDef(measChannel14, true));
            diagdefMtdatajmf2.ListDefs.Add(new RSChannelCurveDef(measChannel15, false));
            diagdefMtdatajmf2.ListDefs.Add(new RSChannelCurveDef(measChannel15, true));
            diagdefMtdatajmf2.ListDefs.Add(new RSChannelCurveDef(measChannel16, false));
            p.Results.AddDiagDef(diagdefMtdatajmf2);

            //Definition of diagram "Mätdata jmf. simulering runt balken" for RelHum
            RSCurveDiagDef diagdefMtdatajmf3 = new RSCurveDiagDef(Xlator.XI("f75a2e57-1158-4a60-afc6-2384ce318422", "Mätdata jmf. simulering runt balken"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            // The Maturity version of the beam diagram has the same 18 paired curves as the
            // Temperature one, without the air channel.
            diagdefMtdatajmf3.ListDefs.Add(new RSChannelCurveDef(measChannel4, false));
            diagdefMtdatajmf3.ListDefs.Add(new RSChannelCurveDef(measChannel4, true));
            diagdefMtdatajmf3.ListDefs.Add(new RSChannelCurveDef(measChannel5, false));
            diagdefMtdatajmf3.ListDefs.Add(new RSChannelCurveDef(measChannel5, true));
            diagdefMtdatajmf3.ListDefs.Add(new RSChannelCurveDef(measChannel6, false));
            diagdefMtdatajmf3.ListDefs.Add(new RSChannelCurveDef(measChannel6, true));
            diagdefMtdatajmf3.ListDefs.Add(new RSChannelCurveDef(measChannel7, false));
            diagdefMtdatajmf3.ListDefs.Add(new RSChannelCurveDef(measChannel7, true));
            diagdefMtdatajmf3.ListDefs.Add(new RSChannelCurveDef(measChannel8, false));
            diagdefMtdatajmf3.ListDefs.Add(new RSChannelCurveDef(measChannel8, true));
            diagdefMtdatajmf3.ListDefs.Add(new RSChannelCurveDef(measChannel9, false));
            diagdefMtdatajmf3.ListDefs.Add(new RSChannelCurveDef(measChannel9, true));
            diagdefMtdatajmf3.ListDefs.Add(new RSChannelCurveDef(measChannel10, false));
            diagdefMtdatajmf3.ListDefs.Add(new RSChannelCurveDef(measChannel10, true));
            diagdefMtdatajmf3.ListDefs.Add(new RSChannelCurveDef(measChannel11, false));
            diagdefMtdatajmf3.ListDefs.Add(new RSChannelCurveDef(measChannel11, true));
            diagdefMtdatajmf3.ListDefs.Add(new RSChannelCurveDef(measChannel12, false));
            diagdefMtdatajmf3.ListDefs.Add(new RSChannelCurveDef(measChannel12, true));
            p.Results.AddDiagDef(diagdefMtdatajmf3);

            //Definition of diagram "Mätdata jmf. simulering höger/vänster snitt" for RelHum
            RSCurveDiagDef diagdefMtdatajmf4 = new RSCurveDiagDef(Xlator.XI("959e33a6-eab7-4697-bb61-0a8ab69d14d9", "Mätdata jmf. simulering höger/vänster snitt"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            // The Maturity version of the section diagram has the 12 paired curves and no air
            // channel.
            diagdefMtdatajmf4.ListDefs.Add(new RSChannelCurveDef(measChannel1, false));
            diagdefMtdatajmf4.ListDefs.Add(new RSChannelCurveDef(measChannel1, true));
            diagdefMtdatajmf4.ListDefs.Add(new RSChannelCurveDef(measChannel2, false));
            diagdefMtdatajmf4.ListDefs.Add(new RSChannelCurveDef(measChannel2, true));
            diagdefMtdatajmf4.ListDefs.Add(new RSChannelCurveDef(measChannel3, false));
            diagdefMtdatajmf4.ListDefs.Add(new RSChannelCurveDef(measChannel3, true));
            diagdefMtdatajmf4.ListDefs.Add(new RSChannelCurveDef(measChannel13, false));
            diagdefMtdatajmf4.ListDefs.Add(new RSChannelCurveDef(measChannel13, true));
            diagdefMtdatajmf4.ListDefs.Add(new RSChannelCurveDef(measChannel14, false));
            diagdefMtdatajmf4.ListDefs.Add(new RSChannelCurveDef(measChannel14, true));
            diagdefMtdatajmf4.ListDefs.Add(new RSChannelCurveDef(measChannel15, false));
            diagdefMtdatajmf4.ListDefs.Add(new RSChannelCurveDef(measChannel15, true));
            p.Results.AddDiagDef(diagdefMtdatajmf4);

            //Definition of diagram "Mätdata jmf. simulering runt balken" for CompStrengthRatio
            RSCurveDiagDef diagdefMtdatajmf5 = new RSCurveDiagDef(Xlator.XI("88b4e7e2-3973-4d82-8e0a-097e2f886152", "Mätdata jmf. simulering runt balken"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
            // The Strength version of the beam diagram has the same 18 paired curves as the
            // Maturity one.
            diagdefMtdatajmf5.ListDefs.Add(new RSChannelCurveDef(measChannel4, false));
            diagdefMtdatajmf5.ListDefs.Add(new RSChannelCurveDef(measChannel4, true));
            diagdefMtdatajmf5.ListDefs.Add(new RSChannelCurveDef(measChannel5, false));
            diagdefMtdatajmf5.ListDefs.Add(new RSChannelCurveDef(measChannel5, true));
            diagdefMtdatajmf5.ListDefs.Add(new RSChannelCurveDef(measChannel6, false));
            diagdefMtdatajmf5.ListDefs.Add(new RSChannelCurveDef(measChannel6, true));
            diagdefMtdatajmf5.ListDefs.Add(new RSChannelCurveDef(measChannel7, false));
            diagdefMtdatajmf5.ListDefs.Add(new RSChannelCurveDef(measChannel7, true));
            diagdefMtdatajmf5.ListDefs.Add(new RSChannelCurveDef(measChannel8, false));
            diagdefMtdatajmf5.ListDefs.Add(new RSChannelCurveDef(measChannel8, true));
            diagdefMtdatajmf5.ListDefs.Add(new RSChannelCurveDef(measChannel9, false));
            diagdefMtdatajmf5.ListDefs.Add(new RSChannelCurveDef(measChannel9, true));
            diagdefMtdatajmf5.ListDefs.Add(new RSChannelCurveDef(measChannel10, false));
            diagdefMtdatajmf5.ListDefs.Add(new RSChannelCurveDef(measChannel10, true));
            diagdefMtdatajmf5.ListDefs.Add(new RSChannelCurveDef(measChannel11, false));
            diagdefMtdatajmf5.ListDefs.Add(new RSChannelCurveDef(measChannel11, true));
            diagdefMtdatajmf5.ListDefs.Add(new RSChannelCurveDef(measChannel12, false));
            diagdefMtdatajmf5.ListDefs.Add(new RSChannelCurveDef(measChannel12, true));
            p.Results.AddDiagDef(diagdefMtdatajmf5);

            //Definition of diagram "Mätdata jmf. simulering höger/vänster snitt" for CompStrengthRatio
            RSCurveDiagDef diagdefMtdatajmf6 = new RSCurveDiagDef(Xlator.XI("bdc53635-ce50-409e-881b-141276153d04", "Mätdata jmf. simulering höger/vänster snitt"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
            // The Strength version of the section diagram has the same 12 paired curves. It is the
            // last definition registered, so Init returns with p's description, mesh analysis and
            // diagrams all set.
            diagdefMtdatajmf6.ListDefs.Add(new RSChannelCurveDef(measChannel1, false));
            diagdefMtdatajmf6.ListDefs.Add(new RSChannelCurveDef(measChannel1, true));
            diagdefMtdatajmf6.ListDefs.Add(new RSChannelCurveDef(measChannel2, false));
            diagdefMtdatajmf6.ListDefs.Add(new RSChannelCurveDef(measChannel2, true));
            diagdefMtdatajmf6.ListDefs.Add(new RSChannelCurveDef(measChannel3, false));
            diagdefMtdatajmf6.ListDefs.Add(new RSChannelCurveDef(measChannel3, true));
            diagdefMtdatajmf6.ListDefs.Add(new RSChannelCurveDef(measChannel13, false));
            diagdefMtdatajmf6.ListDefs.Add(new RSChannelCurveDef(measChannel13, true));
            diagdefMtdatajmf6.ListDefs.Add(new RSChannelCurveDef(measChannel14, false));
            diagdefMtdatajmf6.ListDefs.Add(new RSChannelCurveDef(measChannel14, true));
            diagdefMtdatajmf6.ListDefs.Add(new RSChannelCurveDef(measChannel15, false));
            diagdefMtdatajmf6.ListDefs.Add(new RSChannelCurveDef(measChannel15, true));
            p.Results.AddDiagDef(diagdefMtdatajmf6);
        }

    }
}

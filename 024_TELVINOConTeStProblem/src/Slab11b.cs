/*
 * Builds one fixed two-dimensional casting case on a TELVINOProblem2D by filling its description,
 * geometry and result definitions in a single pass. Handling objects of the CDCableHandling,
 * CDHoleHandling, CDWeather, boundary and block types are created first and appended to lists in
 * p.Descr. Base points are then laid out by coordinate names through the SGSMSlab11b size manager
 * and joined into seven polygon blocks. Each block and chosen edges are linked to those handlings,
 * and every link is paired with a RefManager.Attach call on the handling. Measurement channels are
 * placed next, the description is recalculated and the mesh analyzed, and map and curve diagram
 * definitions are registered in p.Results. The order matters: handlings must exist before they are
 * assigned, blocks before their BoundMapping is read, and channels before curves refer to them.
 */
using System.Collections.Generic;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.Report;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.MiscNoSer;
using System.Windows.Media.Media3D;
using TELVINO.ConTeSt.StructureGeometry;

namespace TELVINO.ConTeSt.Problem
{
    /// <summary>
    /// Holds no state; Init only adds to the problem it is given, so running it twice on one
    /// problem appends every handling and diagram a second time to the description and result
    /// lists.
    /// </summary>
    public static class Slab11b
    {
        /// <summary>
        /// Initierar modellen med geometri, materialset och teknik.
        /// </summary>
        public static void Init(TELVINOProblem2D p)
        {
            #region Tekniker, blockhanteringar och randhantieringar
            #region Kabelhantering
            // The CDCableHandling and CDHoleHandling objects are only created and listed; nothing
            // later in Init assigns either of them to a block or bound.
            var ch = new CDCableHandling(Xlator.XI("730d47ff-390c-4025-adae-230d63c450d0", "Kabelhantering1"));
            // Handlings are appended with Add, so anything already in these lists stays ahead of
            // the new entries.
            p.Descr.ListCableHandling.Add(ch);
            #endregion //Kabelhantering
            #region Rörhantering
            var hh = new CDHoleHandling(Xlator.XI("6136139c-c0c6-4fb8-9601-3f7a48768180", "Rörhantering1"));
            p.Descr.ListHoleHandling.Add(hh);
            #endregion //Rörhantering
            #region Väder
            // p.IsMoist is evaluated here, at construction, so the value that counts is the one
            // the problem holds when Init runs.
            var w = new CDWeather(Xlator.XI("5b48b768-0439-4a56-ab2a-adc30f7229a5", "Vädret"), p.IsMoist);
            p.Descr.ListWeather.Add(w);
            #endregion //Väder
            #region Rörlig gjutkant
            // The CDBdHMoving handling mb is shared by both young-concrete blocks, bk6 and bk7,
            // through their MovingBound entries near the end of Init.
            var mb = new CDBdHMoving(Xlator.XI("a43bc7fc-d3af-404c-a97a-4cf6caf9c0d3", "Rörlig gjutrand"));
            // TempDiff is set to 5 before mb is listed or attached to any block.
            mb.TempDiff = 5;
            p.Descr.ListBoundHandling.Add(mb);
            #endregion //Rörlig gjutkant
            #region Undersida gammalbetong
            // Every weather-dependent boundary handling below repeats the same three steps: point
            // Weather at ListWeather[0], attach the handling to that weather's RefManager, then
            // append it to ListBoundHandling. ListWeather[0] is w only when the list was empty
            // before Init; otherwise these handlings bind to an earlier weather entry.
            var ob = new CDBdHBottom(Xlator.XI("0d906e42-5bf2-4c02-9f42-921ded64e534", "Undersida gammal betong"), false);
            ob.Weather = p.Descr.ListWeather[0];
            // The Attach call pairs with the Weather assignment above; every handling that gets a
            // Weather in Init also gets this call, so when adding or changing one of these blocks
            // keep both lines together and on the same weather.
            p.Descr.ListWeather[0].RefManager.Attach(ob);
            p.Descr.ListBoundHandling.Add(ob);
            #endregion //Undersida gammalbetong
            #region Ovansida
            // ow4 is a CDBdHTopYCGlatt and is used only for the top edge of bk7, while ow3, the
            // CDBdHTopYC made next, is used only for the top edge of bk6.
            var ow4 = new CDBdHTopYCGlatt(Xlator.XI("ffeb9c5d-5323-4eb9-96ea-b650a077c7e1", "Ovansida ung betong glättning"), false);
            ow4.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(ow4);
            p.Descr.ListBoundHandling.Add(ow4);
            #endregion //Ovansida
            #region Ovansida
            var ow3 = new CDBdHTopYC(Xlator.XI("a8c7c9a7-108a-4322-ac2d-eb284160ac67", "Ovansida ung betong"), false);
            ow3.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(ow3);
            p.Descr.ListBoundHandling.Add(ow3);
            #endregion //Ovansida
            #region Vänstersida
            // on2 serves the left side of bk2 and the left side of bk3.
            var on2 = new CDBdHVertical(Xlator.XI("c99b44d1-8cb6-45e9-8f9f-34fd6e4bbce2", "Vänster sida gammal betong"), false);
            on2.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(on2);
            p.Descr.ListBoundHandling.Add(on2);
            #endregion //Vänstersida
            #region Högersida
            // on3 is used for a single edge, the right side p12-p18 of bk4.
            var on3 = new CDBdHVertical(Xlator.XI("97d651a2-2793-4061-a74a-45fee735d4d9", "Höger sida gammal betong"), false);
            on3.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(on3);
            p.Descr.ListBoundHandling.Add(on3);
            #endregion //Högersida
            #region Innansida
            // on1 serves the inner sides: the lower and upper right edges of bk3 and the lower and
            // upper left edges of bk4, four bound mappings in all.
            var on1 = new CDBdHVertical(Xlator.XI("6e429f17-925f-4ab8-86a6-72021d8ba7c1", "Insida gammal betong"), false);
            on1.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(on1);
            p.Descr.ListBoundHandling.Add(on1);
            #endregion //Innansida
            #region Ovansida
            // ow2 is the most shared boundary handling: it is assigned to six edges, the two top
            // edges of bk2, the top edges of bk3, bk4 and bk5, and the left edge of bk5.
            var ow2 = new CDBdHTopYC(Xlator.XI("f85f5049-af3b-4d70-a997-fcd6ef60e211", "Ovansida gammal betong"), false);
            ow2.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(ow2);
            p.Descr.ListBoundHandling.Add(ow2);
            #endregion //Ovansida
            #region Markranden
            // bg1 is the only boundary handling here that gets no Weather and no weather attach;
            // it is used only for the bottom edge p1-p2 of bk1.
            var bg1 = new CDBdHConstantNonAir(Xlator.XI("40c7725d-2334-40ef-9464-95d252232c7c", "Mark undre snitt"));
            // HTC.HTC is set to 1000 with UseLayers turned off, and the fixed temperature Temp to
            // 6, before bg1 is listed.
            bg1.HTC.HTC = 1000;
            bg1.HTC.UseLayers = false;
            bg1.Temp = 6;
            p.Descr.ListBoundHandling.Add(bg1);
            #endregion //Markranden
            #region Marklagret
            // on4 is the CDBdHTopYC used for the top edge p5-p6 of the ground block bk1.
            var on4 = new CDBdHTopYC(Xlator.XI("85932947-109e-4736-b597-6cf68d31c546", "Ovansida mark"), false);
            on4.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(on4);
            p.Descr.ListBoundHandling.Add(on4);
            #endregion
            #region Blockhantering
            // Five block handlings are made: bl1 as CDBlHGround, bl2 to bl4 as CDBlHOldConcrete
            // and bl5 as CDBlHYoungConcrete; all but bl1 are built with CDSimTypeEnum.Temp. bl3 is
            // later shared by bk3 and bk4, and bl5 by bk6 and bk7, while bl2 and bl4 each serve
            // one block.
            var bl1 = new CDBlHGround(Xlator.XI("6cbb5b72-5f4e-4470-a35b-234497931ac0", "Mark"));
            var bl2 = new CDBlHOldConcrete(Xlator.XI("46ae6577-e09f-4ca1-bea4-31c5e850d37c", "Gammal betong platta på mark"), CDSimTypeEnum.Temp);
            var bl3 = new CDBlHOldConcrete(Xlator.XI("a2268ae0-ab9b-4c75-868a-a4b55b8e62ac", "Gammal betong skalmur"), CDSimTypeEnum.Temp);
            var bl4 = new CDBlHOldConcrete(Xlator.XI("8041e4c4-4f07-45ce-bf8d-0f009be6661b", "Gammal betong plattbärlag"), CDSimTypeEnum.Temp);
            var bl5 = new CDBlHYoungConcrete(Xlator.XI("b45f9c23-d087-4eab-aedf-a4e262e23000", "Ung betong"), CDSimTypeEnum.Temp);
            // They are appended in this order, so within ListBlockHandling they follow bl1 to bl5
            // after any entries already present.
            p.Descr.ListBlockHandling.Add(bl1);
            p.Descr.ListBlockHandling.Add(bl2);
            p.Descr.ListBlockHandling.Add(bl3);
            p.Descr.ListBlockHandling.Add(bl4);
            p.Descr.ListBlockHandling.Add(bl5);
            #endregion
            #endregion

            #region Ramar för områden

            // Every AddBasePoint call below passes p.Geo.SizeManager along with an x name and a y
            // name, so the size manager must be assigned before the first point is added.
            p.Geo.SizeManager = new SGSMSlab11b();

            // Points p1 to p8 take names from the x/y set and p9 to p24 from the xx/yy set; points
            // given the same name share it, for example p1 ("x1","y1") and p5 ("x1","y3") both use
            // "x1" and differ only in the y name.
            var p1 = p.Geo.AddBasePoint("x1", "y1", p.Geo.SizeManager);
            var p2 = p.Geo.AddBasePoint("x4", "y1", p.Geo.SizeManager);
            var p3 = p.Geo.AddBasePoint("x2", "y2", p.Geo.SizeManager);
            var p4 = p.Geo.AddBasePoint("x5", "y2", p.Geo.SizeManager);
            var p5 = p.Geo.AddBasePoint("x1", "y3", p.Geo.SizeManager);
            var p6 = p.Geo.AddBasePoint("x2", "y3", p.Geo.SizeManager);
            var p7 = p.Geo.AddBasePoint("x6", "y3", p.Geo.SizeManager);
            var p8 = p.Geo.AddBasePoint("x4", "y3", p.Geo.SizeManager);
            // Names ending in s appear only in p17 and p20 ("xx4s") and in p20 and p21 ("yy5s").
            var p9 = p.Geo.AddBasePoint("xx1", "yy3", p.Geo.SizeManager);
            var p10 = p.Geo.AddBasePoint("xx2", "yy3", p.Geo.SizeManager);
            var p11 = p.Geo.AddBasePoint("xx3", "yy3", p.Geo.SizeManager);
            var p12 = p.Geo.AddBasePoint("xx4", "yy3", p.Geo.SizeManager);
            var p13 = p.Geo.AddBasePoint("xx5", "yy3", p.Geo.SizeManager);
            var p14 = p.Geo.AddBasePoint("xx2", "yy4", p.Geo.SizeManager);
            var p15 = p.Geo.AddBasePoint("xx3", "yy4", p.Geo.SizeManager);
            var p16 = p.Geo.AddBasePoint("xx3", "yy5", p.Geo.SizeManager);
            var p17 = p.Geo.AddBasePoint("xx4s", "yy5", p.Geo.SizeManager);
            var p18 = p.Geo.AddBasePoint("xx4", "yy5", p.Geo.SizeManager);
            var p19 = p.Geo.AddBasePoint("xx5", "yy5", p.Geo.SizeManager);
            var p20 = p.Geo.AddBasePoint("xx4s", "yy5s", p.Geo.SizeManager);
            var p21 = p.Geo.AddBasePoint("xx5", "yy5s", p.Geo.SizeManager);
            var p22 = p.Geo.AddBasePoint("xx1", "yy6", p.Geo.SizeManager);
            var p23 = p.Geo.AddBasePoint("xx2", "yy6", p.Geo.SizeManager);
            var p24 = p.Geo.AddBasePoint("xx5", "yy6", p.Geo.SizeManager);

            // Each block is an ordered point list describing a polygon whose first point is not
            // repeated at the end. bk1 uses eight points, and its chain p8, p7, p4, p3, p6 appears
            // in reverse in bk2 (p6, p3, p4, p7, p8), so the two blocks share those edges.
            var bk1 = p.AddBlock(new List<SGPoint> { p1, p2, p8, p7, p4, p3, p6, p5 });
            bk1.Name.GivenName = Xlator.XI("a77fe58e-b88a-4ab8-9904-b9100a337d4e", "Mark");
            // The BlockMapping entry for bk1 is indexed right after AddBlock, so it must exist by
            // then; each block below repeats the same settings: IsYoungConcrete, Handling and the
            // RefManager attach.
            p.Descr.BlockMapping[bk1].IsYoungConcrete = false;
            p.Descr.BlockMapping[bk1].Handling = bl1;
            // The attach is made through the mapping's new Handling, so it has to follow the
            // assignment; swapping the two lines would attach to whatever handling the entry held
            // before.
            p.Descr.BlockMapping[bk1].Handling.RefManager.Attach(p.Descr.BlockMapping[bk1]);
            // Only the ground block bk1 gets a start temperature type, GroundModel; the other
            // blocks keep whatever StartTemp their mapping already holds.
            p.Descr.BlockMapping[bk1].StartTemp.TempType = CDStartTemp.StartTempType.GroundModel;
            // bk2 has ten points; besides the chain shared with bk1 it runs through p13 to p9,
            // whose corners are also used by bk3, bk6 and bk4.
            var bk2 = p.AddBlock(new List<SGPoint> { p6, p3, p4, p7, p8, p13, p12, p11, p10, p9 });
            bk2.Name.GivenName = Xlator.XI("9978c038-ab00-48da-8a51-b7995cb2949c", "Platta på mark");
            p.Descr.BlockMapping[bk2].IsYoungConcrete = false;
            p.Descr.BlockMapping[bk2].Handling = bl2;
            p.Descr.BlockMapping[bk2].Handling.RefManager.Attach(p.Descr.BlockMapping[bk2]);
            // bk3 is a five-point polygon whose corners p10 and p14 are shared with bk6 and p23
            // with bk7.
            var bk3 = p.AddBlock(new List<SGPoint> { p9, p10, p14, p23, p22 });
            bk3.Name.GivenName = Xlator.XI("ea60b545-0dfb-4823-a039-7f22e08e1e18", "Skalmur, yttre skal");
            p.Descr.BlockMapping[bk3].IsYoungConcrete = false;
            p.Descr.BlockMapping[bk3].Handling = bl3;
            p.Descr.BlockMapping[bk3].Handling.RefManager.Attach(p.Descr.BlockMapping[bk3]);
            var bk4 = p.AddBlock(new List<SGPoint> { p11, p12, p18, p17, p16, p15 });
            bk4.Name.GivenName = Xlator.XI("fa98efb2-54e1-4cf0-9b0d-f79fa9f62c48", "Skalmur, inre skal");
            p.Descr.BlockMapping[bk4].IsYoungConcrete = false;
            // bk4 reuses bl3 instead of a handling of its own, so bl3's RefManager gets a second
            // attach, one for each of the bk3 and bk4 mappings.
            p.Descr.BlockMapping[bk4].Handling = bl3;
            p.Descr.BlockMapping[bk4].Handling.RefManager.Attach(p.Descr.BlockMapping[bk4]);
            // bk5 shares the edge p17-p18 with bk4 and is the only block that uses bl4.
            var bk5 = p.AddBlock(new List<SGPoint> { p17, p18, p19, p21, p20 });
            bk5.Name.GivenName = Xlator.XI("6832216d-5d6c-4547-95de-088176cb7fc2", "Plattbärlag");
            p.Descr.BlockMapping[bk5].IsYoungConcrete = false;
            p.Descr.BlockMapping[bk5].Handling = bl4;
            p.Descr.BlockMapping[bk5].Handling.RefManager.Attach(p.Descr.BlockMapping[bk5]);
            // bk6 and bk7 are the only blocks flagged as young concrete, and both use bl5; bk6 is
            // the four-point block p10, p11, p15, p14.
            var bk6 = p.AddBlock(new List<SGPoint> { p10, p11, p15, p14 });
            bk6.Name.GivenName = Xlator.XI("16b6d698-2c6e-4fd3-9bd8-f8cb65a72060", "Pågjutning del 1");
            p.Descr.BlockMapping[bk6].IsYoungConcrete = true;
            p.Descr.BlockMapping[bk6].Handling = bl5;
            p.Descr.BlockMapping[bk6].Handling.RefManager.Attach(p.Descr.BlockMapping[bk6]);
            // bk7 shares corners with bk3, bk6, bk4 and bk5 through p14, p15, p16, p17, p20 and
            // p21, and closes along the top edge p24-p23.
            var bk7 = p.AddBlock(new List<SGPoint> { p14, p15, p16, p17, p20, p21, p24, p23 });
            bk7.Name.GivenName = Xlator.XI("e10a183a-9255-47fe-9c38-7f5670e5147b", "Pågjutning del 2");
            p.Descr.BlockMapping[bk7].IsYoungConcrete = true;
            p.Descr.BlockMapping[bk7].Handling = bl5;
            p.Descr.BlockMapping[bk7].Handling.RefManager.Attach(p.Descr.BlockMapping[bk7]);

            #endregion

            #region Kanaler

            #region Nedre
            // Channels are placed by an x name and a y name; c1 to c9 form a three-by-three set,
            // with "mx1" to "mx3" crossed with "my1" to "my3".
            var c1 = p.AddChannel("mx1", "my1", Xlator.XI("8a84f18f-2169-481b-a838-0071c65102f1", "Nedre vänster del 1 ung betong"));
            var c2 = p.AddChannel("mx2", "my1", Xlator.XI("7da7a9b1-b506-4646-936e-c49ba1a21260", "Nedre mitten del 1 ung betong"));
            var c3 = p.AddChannel("mx3", "my1", Xlator.XI("c86126b7-a6bd-4528-b197-eef48c4ebd10", "Nedre höger del 1 ung betong"));
            #endregion

            #region Mitten
            var c4 = p.AddChannel("mx1", "my2", Xlator.XI("e94f9bcd-9151-48ef-991e-bd71f03b26bd", "Mitten vänstra del 1 ung betong"));
            var c5 = p.AddChannel("mx2", "my2", Xlator.XI("980fec8f-5629-4983-bf64-4bea5f2904ac", "Mitten mitten del 1 ung betong"));
            var c6 = p.AddChannel("mx3", "my2", Xlator.XI("be12579d-080b-442d-8663-03665b6749d1", "Mitten högra del 1 ung betong"));
            #endregion

            #region Övre
            var c7 = p.AddChannel("mx1", "my3", Xlator.XI("b75733cb-a251-47ac-9979-73b62c34ef6c", "Övre vänster del 1 ung betong"));
            var c8 = p.AddChannel("mx2", "my3", Xlator.XI("1e047efc-6758-459e-9cf7-4ee04fb94035", "Övre mitten del 1 ung betong"));
            var c9 = p.AddChannel("mx3", "my3", Xlator.XI("a50ecb42-f551-4d66-8ba2-bcaa7feaec20", "Övre höger del 1 ung betong"));
            #endregion


            ///
            /// Del 2
            /// //////////
            var c10 = p.AddChannel("mx1", "my4", Xlator.XI("ac3e0de5-5208-4c3a-9f26-4d9e1528219d", "Nedre snitt vänster del 2 ung betong"));
            // c10 to c12 repeat the "mx1" to "mx3" pattern on "my4"; the channels after them use
            // mixed pairs, and some y names recur, such as "my8" with "mx1", "mx5" and "mx6" in
            // c15, c17 and c20.
            var c11 = p.AddChannel("mx2", "my4", Xlator.XI("f0c0821c-751d-4a51-9fba-915e6ae4a284", "Nedre snitt mitten del 2 ung betong"));
            var c12 = p.AddChannel("mx3", "my4", Xlator.XI("45446f47-7998-4183-93da-f40216faa2ff", "Nedre snitt höger del 2 ung betong"));

            var c13 = p.AddChannel("mx1", "my5", Xlator.XI("2bd0aa3d-c845-4dd8-8333-fbd98908fa18", "Hörnet nedre yttre ung betong"));
            var c14 = p.AddChannel("mx4", "my5", Xlator.XI("eee7e01e-8b70-4c52-abcd-a9d86ac3d4dc", "Hörnet nedre inre ung betong"));

            var c15 = p.AddChannel("mx1", "my8", Xlator.XI("fd2e70bc-6a6e-41c6-9cff-fd02d9e60d10", "Hörnet mittsnitt yttre ung betong"));

            // c16 and c17 share "mx5" and differ only in the y name, "my6" against "my8".
            var c16 = p.AddChannel("mx5", "my6", Xlator.XI("12bcb0f0-7d57-43ec-905b-0b00983d124a", "Hörnet inre snitt överst ung betong"));

            var c17 = p.AddChannel("mx5", "my8", Xlator.XI("1f1b6385-2197-44a3-824a-6c4e6027cc0d", "Hörnet inre snitt underst ung betong"));

            // c18 to c20 keep the x name "mx6" and go through "my6", "my7" and "my8".
            var c18 = p.AddChannel("mx6", "my6", Xlator.XI("25e60533-5ee9-414b-a126-19096460c7b1", "Högra snitt undre del 2 ung betong"));
            var c19 = p.AddChannel("mx6", "my7", Xlator.XI("0457e1d3-576d-486f-8537-ab5650b046c8", "Högra snitt mitten del 2 ung betong"));
            var c20 = p.AddChannel("mx6", "my8", Xlator.XI("442d235a-270f-42ec-b8a2-0c34ab97b084", "Högra snitt övre del 2 ung betong"));

            // cl1 is the only channel of type Air and gets no position names; it appears only in
            // the three temperature comparison diagrams, each time once and with false.
            var cl1 = p.AddChannel(SGMeasurementChannel.TypeEnum.Air, Xlator.XI("d696cc6d-214a-4bde-8703-6e5c4e07bd6d", "Luft"));

            #endregion

            #region Randkopplingar
            #region Block1
            // Edges are found from the midpoint of two block corners with a tolerance of 0.0005,
            // using SGPoint addition and division: for example, with p1 at (0,0) and p2 at (4,0)
            // the search point is (2,0). The two corners should be the ends of one edge of that
            // block, since the midpoint of two non-adjacent corners need not lie on any edge.
            var bd1 = bk1.FindBound((p1 + p2) / 2, 0.0005);
            bd1.Name.GivenName = Xlator.XI("59a0476a-0049-4fac-96ce-86fd39125e6c", "Undre snitt");
            // The bound found is the key into that block's BoundMapping; its entry then gets the
            // boundary type NORMAL, the handling and the RefManager attach, in that order.
            var cd1 = p.Descr.BlockMapping[bk1].BoundMapping[bd1];
            cd1.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cd1.Handling = bg1;
            // As with the blocks, the attach follows the Handling assignment and is made on the
            // handling just assigned.
            bg1.RefManager.Attach(cd1);

            // bd1 is reused for each lookup; the left cut p1-p5 and the right cut p2-p8 of bk1
            // only receive names, and no BoundMapping entry is changed for them.
            bd1 = bk1.FindBound((p1 + p5) / 2, 0.0005);
            bd1.Name.GivenName = Xlator.XI("d45fdf66-3ab8-4295-af7c-8232794f9deb", "Vänster snitt");
            bd1 = bk1.FindBound((p2 + p8) / 2, 0.0005);
            bd1.Name.GivenName = Xlator.XI("71baf061-7cba-4911-908c-e6d48ad2cbfa", "Höger snitt");
            bd1 = bk1.FindBound((p5 + p6) / 2, 0.0005);
            bd1.Name.GivenName = Xlator.XI("b0812583-4154-4d3e-8b96-9e78f8ec5459", "Ovansida");
            // cd2 is looked up after bd1 has moved to the top edge p5-p6, so it is that edge's
            // mapping, not the mapping of either cut named just before.
            var cd2 = p.Descr.BlockMapping[bk1].BoundMapping[bd1];
            cd2.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cd2.Handling = on4;
            on4.RefManager.Attach(cd2);
            #endregion
            #region Block2
            // bk2 has two separately found top edges, p10-p11 and p12-p13, both given ow2; cd3 is
            // reused for the second one.
            var bd2 = bk2.FindBound((p10 + p11) / 2, 0.0005);
            bd2.Name.GivenName = Xlator.XI("20fe16a7-1c3a-4140-982e-1551b9757c86", "Ovansida inre");
            var cd3 = p.Descr.BlockMapping[bk2].BoundMapping[bd2];
            cd3.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cd3.Handling = ow2;
            ow2.RefManager.Attach(cd3);

            bd2 = bk2.FindBound((p12 + p13) / 2, 0.0005);
            bd2.Name.GivenName = Xlator.XI("9fc8656e-74ea-4555-82e8-39f23e822fdd", "Ovansida höger");
            cd3 = p.Descr.BlockMapping[bk2].BoundMapping[bd2];
            cd3.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cd3.Handling = ow2;
            ow2.RefManager.Attach(cd3);

            // The right cut p8-p13 of bk2 is only named; the left side p6-p9 gets on2, the same
            // handling as the left side of bk3.
            bd2 = bk2.FindBound((p8 + p13) / 2, 0.0005);
            bd2.Name.GivenName = Xlator.XI("e7139249-e0ee-4617-b5c5-cfaba1235e19", "Höger snitt");
            bd2 = bk2.FindBound((p6 + p9) / 2, 0.0005);
            bd2.Name.GivenName = Xlator.XI("7248d197-578a-4bd5-8c66-5fd400df10d9", "Vänster sida");
            var cd4 = p.Descr.BlockMapping[bk2].BoundMapping[bd2];
            cd4.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cd4.Handling = on2;
            on2.RefManager.Attach(cd4);
            #endregion
            #region Block3
            // bk3's right side is split at p14 into a lower edge p10-p14 and an upper edge
            // p14-p23, each found on its own and both given on1.
            var bd3 = bk3.FindBound((p9 + p22) / 2, 0.0005);
            bd3.Name.GivenName = Xlator.XI("bac437eb-710a-48bf-9cee-d7910f62f492", "Vänster sida");
            var cd5 = p.Descr.BlockMapping[bk3].BoundMapping[bd3];
            cd5.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cd5.Handling = on2;
            on2.RefManager.Attach(cd5);

            bd3 = bk3.FindBound((p10 + p14) / 2, 0.0005);
            bd3.Name.GivenName = Xlator.XI("5a9a92ff-a6b0-482c-92d6-d669aa42bcee", "Höger sida nedre");
            var cd6 = p.Descr.BlockMapping[bk3].BoundMapping[bd3];
            cd6.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cd6.Handling = on1;
            on1.RefManager.Attach(cd6);

            bd3 = bk3.FindBound((p14 + p23) / 2, 0.0005);
            bd3.Name.GivenName = Xlator.XI("dc727e6d-3253-48a6-a0f5-d0724ed1252f", "Höger sida övre");
            cd6 = p.Descr.BlockMapping[bk3].BoundMapping[bd3];
            cd6.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cd6.Handling = on1;
            on1.RefManager.Attach(cd6);

            // The top edge p22-p23 of bk3 is given ow2, the same handling as the top edges of bk2.
            bd3 = bk3.FindBound((p22 + p23) / 2, 0.0005);
            bd3.Name.GivenName = Xlator.XI("8f6fe1d9-e4e2-4c6a-a84a-376a7cde6ffd", "Ovansida");
            cd6 = p.Descr.BlockMapping[bk3].BoundMapping[bd3];
            cd6.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cd6.Handling = ow2;
            ow2.RefManager.Attach(cd6);
            #endregion
            #region Block4
            // bk4's left side is likewise split at p15 into p11-p15 and p15-p16, both given on1.
            var bd4 = bk4.FindBound((p11 + p15) / 2, 0.0005);
            bd4.Name.GivenName = Xlator.XI("2e967e45-19d6-42ff-a0ae-e5cf6114c763", "Vänster sida nedre del");
            var cd7 = p.Descr.BlockMapping[bk4].BoundMapping[bd4];
            cd7.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cd7.Handling = on1;
            on1.RefManager.Attach(cd7);

            bd4 = bk4.FindBound((p15 + p16) / 2, 0.0005);
            bd4.Name.GivenName = Xlator.XI("b675c21d-99d0-4ec5-8454-275920e05a02", "Vänster sida övre del");
            cd7 = p.Descr.BlockMapping[bk4].BoundMapping[bd4];
            cd7.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cd7.Handling = on1;
            on1.RefManager.Attach(cd7);

            bd4 = bk4.FindBound((p16 + p17) / 2, 0.0005);
            bd4.Name.GivenName = Xlator.XI("fcdea70e-e5e4-474e-b256-d3790aa8da33", "Ovansida");
            cd7 = p.Descr.BlockMapping[bk4].BoundMapping[bd4];
            cd7.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cd7.Handling = ow2;
            ow2.RefManager.Attach(cd7);

            // The right side p12-p18 is the only bk4 edge given on3, and cd8 is its sole mapping.
            bd4 = bk4.FindBound((p12 + p18) / 2, 0.0005);
            bd4.Name.GivenName = Xlator.XI("0b6eebba-c6c3-4653-9973-763777007f46", "Höger sida");
            var cd8 = p.Descr.BlockMapping[bk4].BoundMapping[bd4];
            cd8.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cd8.Handling = on3;
            on3.RefManager.Attach(cd8);
            #endregion
            #region Block5
            // The right cut p19-p21 of bk5 is only named; the three edges after it all get
            // handlings.
            var bd5 = bk5.FindBound((p19 + p21) / 2, 0.0005);
            bd5.Name.GivenName = Xlator.XI("40e85169-922a-4a9f-adb4-214c6b624eb6", "Höger snitt");

            // The left edge p17-p20 of bk5 gets ow2, although it is a side rather than a top edge.
            bd5 = bk5.FindBound((p17 + p20) / 2, 0.0005);
            bd5.Name.GivenName = Xlator.XI("26cd0ed4-52be-40a6-a00d-eb686333b83d", "Vänster sida");
            var cd10 = p.Descr.BlockMapping[bk5].BoundMapping[bd5];
            cd10.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cd10.Handling = ow2;
            ow2.RefManager.Attach(cd10);

            bd5 = bk5.FindBound((p20 + p21) / 2, 0.0005);
            bd5.Name.GivenName = Xlator.XI("3bca4dc4-e5ed-4f3c-a367-61e99c99c94a", "Ovansida");
            cd10 = p.Descr.BlockMapping[bk5].BoundMapping[bd5];
            cd10.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cd10.Handling = ow2;
            ow2.RefManager.Attach(cd10);

            // The bottom edge p18-p19 of bk5 is the only bound mapping given ob.
            bd5 = bk5.FindBound((p18 + p19) / 2, 0.0005);
            bd5.Name.GivenName = Xlator.XI("f4e6a996-be5d-482a-b5ce-fb6871e24920", "Undersida");
            cd10 = p.Descr.BlockMapping[bk5].BoundMapping[bd5];
            cd10.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cd10.Handling = ob;
            ob.RefManager.Attach(cd10);
            #endregion
            #region Block6
            // For bk6 only the top edge p14-p15 is linked, to ow3; its other edges are neither
            // named nor mapped.
            var bd6 = bk6.FindBound((p14 + p15) / 2, 0.0005);
            bd6.Name.GivenName = Xlator.XI("be6eb6e4-a82c-4b95-9f66-8b4f26c3a3e3", "Ovansida ung betong");
            var cd11 = p.Descr.BlockMapping[bk6].BoundMapping[bd6];
            cd11.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cd11.Handling = ow3;
            ow3.RefManager.Attach(cd11);
            // Besides its edges, each young-concrete block points its MovingBound at the shared mb
            // with the same attach step; bk7 repeats this below, so mb ends up attached twice.
            p.Descr.BlockMapping[bk6].MovingBound.Handling = mb;
            mb.RefManager.Attach(p.Descr.BlockMapping[bk6].MovingBound);
            #endregion
            #region Block7
            // bk7's right cut p21-p24 is only named before bd7 moves on to the top edge p23-p24.
            var bd7 = bk7.FindBound((p21 + p24) / 2, 0.0005);
            bd7.Name.GivenName = Xlator.XI("b682690c-5292-4426-9fbb-c8aa943f4217", "Höger snitt");
            bd7 = bk7.FindBound((p23 + p24) / 2, 0.0005);
            bd7.Name.GivenName = Xlator.XI("e444c0d7-eaf6-4ccd-9d1c-6ebdec4c72ae", "Ovansida ung betong");
            var cd16 = p.Descr.BlockMapping[bk7].BoundMapping[bd7];
            cd16.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cd16.Handling = ow4;
            ow4.RefManager.Attach(cd16);
            p.Descr.BlockMapping[bk7].MovingBound.Handling = mb;
            mb.RefManager.Attach(p.Descr.BlockMapping[bk7].MovingBound);
            #endregion
            #endregion
            // These three calls run once all blocks, edges and handlings are linked, so they work
            // on the finished description: RecalcFilling first, then the bound visibility check
            // with false, then mesh size analysis of p.Descr.
            p.Descr.RecalcFilling();
            p.Descr.CheckBoundVisibility(false);
            p.MeshSize.Analyze(p.Descr);
            #region Diagram
            // Four diagram definitions built without arguments are registered first; each later
            // AddDiagDef call passes its definition to p.Results in the order written.
            p.Results.AddDiagDef(new RSMeshDiagDef());
            p.Results.AddDiagDef(new RSEventListDef());
            p.Results.AddDiagDef(new RSEarlyFreezingMapDef());
            p.Results.AddDiagDef(new RSTMaxExceededMapDef());

            // Three animated color maps follow, one each for temperature, maturity and strength,
            // all with the Heat source type; dia can be reused because each instance has been
            // passed to AddDiagDef before the variable is replaced.
            var dia = new RSAnimColorMapDef(Xlator.XI("a7e24d3e-2f73-4eba-9584-2cac36fad368", "Animerad färgkarta"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            p.Results.AddDiagDef(dia);
            dia = new RSAnimColorMapDef(Xlator.XI("ad15f980-9f76-436a-9a17-a93dc4339f26", "Animerad färgkarta"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            p.Results.AddDiagDef(dia);
            dia = new RSAnimColorMapDef(Xlator.XI("98760bf4-521b-4845-aeac-2e9a3044462a", "Animerad färgkarta"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
            p.Results.AddDiagDef(dia);

            // cdia is reassigned for every curve diagram, so all ListDefs.Add calls for one
            // diagram must come before the next assignment; after that the earlier instance is no
            // longer reachable through cdia.
            RSCurveDiagDef cdia;

            #region Temperatur
            // The temperature block diagram adds min, max and average curves for bk6, bk7, bk5 and
            // bk2, twelve curve definitions in all; bk1, bk3 and bk4 get none.
            cdia = new RSCurveDiagDef(Xlator.XI("154d607a-dbd4-49e0-86ee-e752154d2ffe", "Blockens min/max/medel"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            cdia.ListDefs.Add(new RSBlockCurveDef(bk6, RSMinMaxAveEnum.Min));
            cdia.ListDefs.Add(new RSBlockCurveDef(bk6, RSMinMaxAveEnum.Max));
            cdia.ListDefs.Add(new RSBlockCurveDef(bk6, RSMinMaxAveEnum.Ave));
            cdia.ListDefs.Add(new RSBlockCurveDef(bk7, RSMinMaxAveEnum.Min));
            cdia.ListDefs.Add(new RSBlockCurveDef(bk7, RSMinMaxAveEnum.Max));
            cdia.ListDefs.Add(new RSBlockCurveDef(bk7, RSMinMaxAveEnum.Ave));
            cdia.ListDefs.Add(new RSBlockCurveDef(bk5, RSMinMaxAveEnum.Min));
            cdia.ListDefs.Add(new RSBlockCurveDef(bk5, RSMinMaxAveEnum.Max));
            cdia.ListDefs.Add(new RSBlockCurveDef(bk5, RSMinMaxAveEnum.Ave));
            cdia.ListDefs.Add(new RSBlockCurveDef(bk2, RSMinMaxAveEnum.Min));
            cdia.ListDefs.Add(new RSBlockCurveDef(bk2, RSMinMaxAveEnum.Max));
            cdia.ListDefs.Add(new RSBlockCurveDef(bk2, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(cdia);
            #endregion
            #region Spänning
            // This block diagram uses RSResultValueTypeEnum.Maturity and covers only the
            // young-concrete blocks bk6 and bk7, six curves in all.
            cdia = new RSCurveDiagDef(Xlator.XI("6a35b668-44b5-47eb-b4d8-b54ad5d030ad", "Blockens min/max/medel"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            cdia.ListDefs.Add(new RSBlockCurveDef(bk6, RSMinMaxAveEnum.Min));
            cdia.ListDefs.Add(new RSBlockCurveDef(bk6, RSMinMaxAveEnum.Max));
            cdia.ListDefs.Add(new RSBlockCurveDef(bk6, RSMinMaxAveEnum.Ave));
            cdia.ListDefs.Add(new RSBlockCurveDef(bk7, RSMinMaxAveEnum.Min));
            cdia.ListDefs.Add(new RSBlockCurveDef(bk7, RSMinMaxAveEnum.Max));
            cdia.ListDefs.Add(new RSBlockCurveDef(bk7, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(cdia);
            #endregion
            #region Töjning
            // This block diagram uses RSResultValueTypeEnum.Strength and holds the same six curves
            // for bk6 and bk7 as the maturity diagram.
            cdia = new RSCurveDiagDef(Xlator.XI("0a12ad2e-207a-4855-9b67-21ca6956abd5", "Blockens min/max/medel"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
            cdia.ListDefs.Add(new RSBlockCurveDef(bk6, RSMinMaxAveEnum.Min));
            cdia.ListDefs.Add(new RSBlockCurveDef(bk6, RSMinMaxAveEnum.Max));
            cdia.ListDefs.Add(new RSBlockCurveDef(bk6, RSMinMaxAveEnum.Ave));
            cdia.ListDefs.Add(new RSBlockCurveDef(bk7, RSMinMaxAveEnum.Min));
            cdia.ListDefs.Add(new RSBlockCurveDef(bk7, RSMinMaxAveEnum.Max));
            cdia.ListDefs.Add(new RSBlockCurveDef(bk7, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(cdia);
            #endregion

            #region Mätdata jmf simulering
            #region Temperatur
            #region Temp del 1
            // Each channel comparison diagram lists each of its channels twice, first with false
            // and then with true; here that is c1 to c9, 18 curves, plus cl1 once with false, 19
            // in all.
            cdia = new RSCurveDiagDef(Xlator.XI("74c42977-90cf-47cf-81c1-49997919b162", "Mätdata jmf. simulering del 1"),
                RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            cdia.ListDefs.Add(new RSChannelCurveDef(c1, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c1, true));
            cdia.ListDefs.Add(new RSChannelCurveDef(c2, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c2, true));
            cdia.ListDefs.Add(new RSChannelCurveDef(c3, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c3, true));
            cdia.ListDefs.Add(new RSChannelCurveDef(c4, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c4, true));
            cdia.ListDefs.Add(new RSChannelCurveDef(c5, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c5, true));
            cdia.ListDefs.Add(new RSChannelCurveDef(c6, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c6, true));
            cdia.ListDefs.Add(new RSChannelCurveDef(c7, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c7, true));
            cdia.ListDefs.Add(new RSChannelCurveDef(c8, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c8, true));
            cdia.ListDefs.Add(new RSChannelCurveDef(c9, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c9, true));
            cdia.ListDefs.Add(new RSChannelCurveDef(cl1, false));
            p.Results.AddDiagDef(cdia);
            #endregion //Temp del 1
            #region Temp del 2 ovanför vägg
            // The part 2 diagram above the wall uses c10 to c17, 16 channel curves, plus cl1 once,
            // 17 in all.
            cdia = new RSCurveDiagDef(Xlator.XI("5439c6f7-0886-489a-837b-c95195093642", "Mätdata jmf. simulering del 2 ovanför vägg"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            cdia.ListDefs.Add(new RSChannelCurveDef(c10, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c10, true));
            cdia.ListDefs.Add(new RSChannelCurveDef(c11, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c11, true));
            cdia.ListDefs.Add(new RSChannelCurveDef(c12, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c12, true));
            cdia.ListDefs.Add(new RSChannelCurveDef(c13, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c13, true));
            cdia.ListDefs.Add(new RSChannelCurveDef(c14, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c14, true));
            cdia.ListDefs.Add(new RSChannelCurveDef(c15, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c15, true));
            cdia.ListDefs.Add(new RSChannelCurveDef(c16, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c16, true));
            cdia.ListDefs.Add(new RSChannelCurveDef(c17, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c17, true));
            cdia.ListDefs.Add(new RSChannelCurveDef(cl1, false));
            p.Results.AddDiagDef(cdia);
            #endregion //Temp del 2 ovanför vägg
            #region Temp del 2 högra snittet
            // The right-cut diagram uses c18 to c20, six curves, plus cl1, seven in all.
            cdia = new RSCurveDiagDef(Xlator.XI("88c382d6-82b7-43c0-a955-53c8ca0ead06","Mätdata jmf. simulering del 2 höger snitt"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            cdia.ListDefs.Add(new RSChannelCurveDef(c18, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c18, true));
            cdia.ListDefs.Add(new RSChannelCurveDef(c19, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c19, true));
            cdia.ListDefs.Add(new RSChannelCurveDef(c20, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c20, true));
            cdia.ListDefs.Add(new RSChannelCurveDef(cl1, false));
            p.Results.AddDiagDef(cdia);
            #endregion //Temp del 2 högra snittet
            #endregion //Temperatur
            #region Spänning
            #region Spänning del 1
            // The maturity comparison diagrams repeat the three temperature channel groups with
            // the same false and true pairs but leave out cl1; this one has 18 curves for c1 to
            // c9.
            cdia = new RSCurveDiagDef(Xlator.XI("3c36b41e-f117-46fd-907d-91210dd3adb6","Mätdata jmf. simulering del 1"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            cdia.ListDefs.Add(new RSChannelCurveDef(c1, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c1, true));
            cdia.ListDefs.Add(new RSChannelCurveDef(c2, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c2, true));
            cdia.ListDefs.Add(new RSChannelCurveDef(c3, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c3, true));
            cdia.ListDefs.Add(new RSChannelCurveDef(c4, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c4, true));
            cdia.ListDefs.Add(new RSChannelCurveDef(c5, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c5, true));
            cdia.ListDefs.Add(new RSChannelCurveDef(c6, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c6, true));
            cdia.ListDefs.Add(new RSChannelCurveDef(c7, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c7, true));
            cdia.ListDefs.Add(new RSChannelCurveDef(c8, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c8, true));
            cdia.ListDefs.Add(new RSChannelCurveDef(c9, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c9, true));
            p.Results.AddDiagDef(cdia);
            #endregion //Spänning del 1
            #region Spänning del 2 ovanför vägg
            // Part 2 above the wall: c10 to c17 as false and true pairs, 16 curves and no air
            // channel.
            cdia = new RSCurveDiagDef(Xlator.XI("a8ffb6c9-23e7-4fd6-b879-3ad93659ea34","Mätdata jmf. simulering del 2 ovanför vägg"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            cdia.ListDefs.Add(new RSChannelCurveDef(c10, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c10, true));
            cdia.ListDefs.Add(new RSChannelCurveDef(c11, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c11, true));
            cdia.ListDefs.Add(new RSChannelCurveDef(c12, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c12, true));
            cdia.ListDefs.Add(new RSChannelCurveDef(c13, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c13, true));
            cdia.ListDefs.Add(new RSChannelCurveDef(c14, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c14, true));
            cdia.ListDefs.Add(new RSChannelCurveDef(c15, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c15, true));
            cdia.ListDefs.Add(new RSChannelCurveDef(c16, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c16, true));
            cdia.ListDefs.Add(new RSChannelCurveDef(c17, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c17, true));
            p.Results.AddDiagDef(cdia);
            #endregion //Spänning del 2 ovanför vägg
            #region Spänning del 2 högra snittet
            // Right cut: c18 to c20, six curves, again without cl1.
            cdia = new RSCurveDiagDef(Xlator.XI("f082c916-d237-42cd-85a3-2f8cd666374d","Mätdata jmf. simulering del 2 höger snitt"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            cdia.ListDefs.Add(new RSChannelCurveDef(c18, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c18, true));
            cdia.ListDefs.Add(new RSChannelCurveDef(c19, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c19, true));
            cdia.ListDefs.Add(new RSChannelCurveDef(c20, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c20, true));
            p.Results.AddDiagDef(cdia);
            #endregion //Spänning del 2 högra snittet
            #endregion
            #region Töjning
            #region Töjning del 1
            // The strength comparison diagrams use the same three channel groups as the maturity
            // ones, also without cl1; this one holds 18 curves for c1 to c9.
            cdia = new RSCurveDiagDef(Xlator.XI("05cdd900-0a3a-4324-81dd-8329cc90eb2c","Mätdata jmf. simulering del 1"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
            cdia.ListDefs.Add(new RSChannelCurveDef(c1, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c1, true));
            cdia.ListDefs.Add(new RSChannelCurveDef(c2, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c2, true));
            cdia.ListDefs.Add(new RSChannelCurveDef(c3, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c3, true));
            cdia.ListDefs.Add(new RSChannelCurveDef(c4, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c4, true));
            cdia.ListDefs.Add(new RSChannelCurveDef(c5, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c5, true));
            cdia.ListDefs.Add(new RSChannelCurveDef(c6, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c6, true));
            cdia.ListDefs.Add(new RSChannelCurveDef(c7, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c7, true));
            cdia.ListDefs.Add(new RSChannelCurveDef(c8, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c8, true));
            cdia.ListDefs.Add(new RSChannelCurveDef(c9, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c9, true));
            p.Results.AddDiagDef(cdia);
            #endregion //Töjning del 1
            #region Töjning del 2 ovanför vägg
            // Same 16 curves for c10 to c17 as the maturity diagram above the wall, now with
            // RSResultValueTypeEnum.Strength.
            cdia = new RSCurveDiagDef(Xlator.XI("bbc9fbe2-65ce-4848-9a15-8dba0dc0a6c0","Mätdata jmf. simulering del 2 ovanför vägg"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
            cdia.ListDefs.Add(new RSChannelCurveDef(c10, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c10, true));
            cdia.ListDefs.Add(new RSChannelCurveDef(c11, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c11, true));
            cdia.ListDefs.Add(new RSChannelCurveDef(c12, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c12, true));
            cdia.ListDefs.Add(new RSChannelCurveDef(c13, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c13, true));
            cdia.ListDefs.Add(new RSChannelCurveDef(c14, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c14, true));
            cdia.ListDefs.Add(new RSChannelCurveDef(c15, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c15, true));
            cdia.ListDefs.Add(new RSChannelCurveDef(c16, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c16, true));
            cdia.ListDefs.Add(new RSChannelCurveDef(c17, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c17, true));
            p.Results.AddDiagDef(cdia);
            #endregion //Töjning del 2 ovanför vägg
            #region Töjning del 2 högra snittet
            // Last channel group: c18 to c20, six strength curves.
            cdia = new RSCurveDiagDef(Xlator.XI("007dbf32-57bc-4f6f-9b1b-0620d4005e8d","Mätdata jmf. simulering del 2 höger snitt"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
            cdia.ListDefs.Add(new RSChannelCurveDef(c18, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c18, true));
            cdia.ListDefs.Add(new RSChannelCurveDef(c19, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c19, true));
            cdia.ListDefs.Add(new RSChannelCurveDef(c20, false));
            cdia.ListDefs.Add(new RSChannelCurveDef(c20, true));
            // With this call Init has passed 19 diagram definitions to p.Results: four plain ones,
            // three color maps, three block curve diagrams and nine channel comparison diagrams.
            p.Results.AddDiagDef(cdia);
            #endregion //Töjning del 2 högra snittet

            #endregion
            #endregion
            #endregion
        }
    }
}

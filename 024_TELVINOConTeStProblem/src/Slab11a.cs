/*
 * Builds one complete two-dimensional casting problem in the object passed in. It first registers
 * weather, boundary and block handlings, then defines named corner points, eight polygonal blocks
 * and the measurement channels. It then links each block, and chosen edges of those blocks, to a
 * handling. Last, it runs the description's recalculation, visibility and mesh-size steps and
 * registers the result diagrams. The handlings, the single weather object and the shared points
 * are state that later steps reuse, so the steps must stay in this order: handlings before they
 * are assigned, the size manager before the points, blocks before their edges are looked up, and
 * every mapping before the final analysis calls.
 */
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.StructureGeometry;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.Results;

namespace TELVINO.ConTeSt.Problem
{
    /// <summary>
    /// Static holder for a single entry point with no state of its own. Everything Init builds
    /// lives in the problem it receives, so calling it twice on the same problem would append every
    /// handling and diagram definition to the same lists a second time.
    /// </summary>
    public static class Slab11a
    {
        /// <summary>
        /// Works in a fixed order because later steps read objects that earlier steps created:
        /// ListWeather[0], BlockMapping[block] and BoundMapping[B] are all indexed without checks.
        /// Moving a step ahead of the objects it reads would make that lookup fail. No argument is
        /// checked, so p and its Descr, Geo, MeshSize and Results members must already exist.
        /// </summary>
        public static void Init(TELVINOProblem2D p)
        {
            // The cable handling and the hole handling are only added to their lists; nothing else
            // in this method refers to them.
            p.Descr.ListCableHandling.Add(new CDCableHandling(Xlator.XI("2a30d7a8-e872-431f-88b8-ebdc556b0f61","Kabelhantering1")));
            p.Descr.ListHoleHandling.Add(new CDHoleHandling(Xlator.XI("36cb8957-9ce2-412e-84aa-a6a6c86de100","Rörhantering1")));
            // This is the only weather this method adds. Every later ListWeather[0] read assumes
            // it sits at index 0, so if the list already held entries, those reads would pick up
            // the earlier weather instead.
            p.Descr.ListWeather.Add(new CDWeather(Xlator.XI("bc3977ff-dd0a-4cc1-9327-0b58c7fc6b82","Vädret"),p.IsMoist));
            // The moving-bound handling is not linked to the weather. Later it becomes the
            // MovingBound handling of both young-concrete blocks, block7 and block8.
            CDBdHMoving movb = new CDBdHMoving(Xlator.XI("f15af4f9-8de7-4d23-a80f-ae4b30b498dd","Rörlig gjutrand"));
            // A fixed temperature difference of 5.0 stored on the one shared moving-bound
            // handling, so it applies to both young-concrete blocks at once.
            movb.TempDiff = 5.0;
            p.Descr.ListBoundHandling.Add(movb);
            CDBdHBottom bh = new CDBdHBottom(Xlator.XI("aeb62ba0-e09e-40f6-b1b1-f04463072e8b","Undersida gammal betong"),false);
            // Each weather-dependent handling follows the same three steps: point Weather at the
            // shared weather, attach the handling to that weather's RefManager, then add it to the
            // list. Setting Weather without the Attach would leave the weather's RefManager
            // without this handling. This bottom handling is used for one edge only, the underside
            // of block6.
            bh.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(bh);
            p.Descr.ListBoundHandling.Add(bh);
            
            // Same three-step weather link as above. This instance is used only for the top edge
            // of block8.
            CDBdHTopYCGlatt tgb = new CDBdHTopYCGlatt(Xlator.XI("8354da09-3166-4400-aa4c-16569932bb23", "Ovansida ung betong glättning"), false);
            tgb.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(tgb);
            p.Descr.ListBoundHandling.Add(tgb);
           
            // Same weather link. This instance is used only for the top edge of block7, even
            // though tb1 below has the same type; keeping them separate means changing one leaves
            // the other untouched.
            CDBdHTopYC tb = new CDBdHTopYC(Xlator.XI("535fd96d-b565-4512-a863-66b5451c237a","Ovansida ung betong"),false);
            tb.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(tb);
            p.Descr.ListBoundHandling.Add(tb);

            // This vertical handling is shared by two left edges: one on block3 and one on block4.
            CDBdHVertical lvb1 = new CDBdHVertical(Xlator.XI("b2e5cc37-f417-4d2b-aaed-36fb15242fb0","Vänster sida gammal betong"),false);
            lvb1.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(lvb1);
            p.Descr.ListBoundHandling.Add(lvb1);

            // This vertical handling is used for one edge only, the right side of block5.
            CDBdHVertical rvb1 = new CDBdHVertical(Xlator.XI("92b2ab3c-9ac0-492d-ae29-84476ae93c55","Höger sida gammal betong"),false);
            rvb1.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(rvb1);
            p.Descr.ListBoundHandling.Add(rvb1);

            // This vertical handling is shared by four edges: the two right edges of block4 and
            // the two left edges of block5.
            CDBdHVertical vb = new CDBdHVertical(Xlator.XI("a103bbf6-b006-49a8-bcb0-1cbf61e39e60","Insida gammal betong"),false);
            vb.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(vb);
            p.Descr.ListBoundHandling.Add(vb);
            
            // The most widely shared handling in the method. It is assigned to six edges: two on
            // block3, one on block4, one on block5 and two on block6.
            CDBdHTopYC tb1 = new CDBdHTopYC(Xlator.XI("d653ce92-a989-42d5-81f2-5b570ed55083","Ovansida gammal betong"),false);
            tb1.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(tb1);
            p.Descr.ListBoundHandling.Add(tb1);

            // Unlike the handlings above, this one gets no Weather and is not attached to the
            // weather's RefManager. Its behaviour comes only from the three values set next. It is
            // used only for block1's bottom edge.
            CDBdHConstantNonAir bgu = new CDBdHConstantNonAir(Xlator.XI("f024c00e-581f-4332-8980-a79232eb3e6a","Mark undre snitt"));
            // A fixed heat-transfer coefficient of 1000.0 with UseLayers turned off, and a fixed
            // boundary temperature of 6.0.
            bgu.HTC.HTC = 1000.0;
            bgu.HTC.UseLayers = false;
            bgu.Temp = 6.0;
            p.Descr.ListBoundHandling.Add(bgu);

            
            // Weather-linked top handling shared by the top edges of block1 and block2. Those two
            // edges lie on the same "y3" row.
            CDBdHTopYC tbg = new CDBdHTopYC(Xlator.XI("13ed66bd-768d-4113-95d1-754fa61360d5","Ovansida mark"),false);
            tbg.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(tbg);
            p.Descr.ListBoundHandling.Add(tbg);

           

            // One block handling each for ground, young concrete and insulation, plus three
            // separate old-concrete handlings. bho2 ends up shared by block4 and block5, and bhy
            // by block7 and block8. None of them is linked to the weather.
            CDBlHGround bhg = new CDBlHGround(Xlator.XI("5f3de721-85e9-4330-8edf-2a38206c3974", "Mark"));
            CDBlHOldConcrete bho1 = new CDBlHOldConcrete(Xlator.XI("48710d19-d544-471f-b648-206e7042b87f", "Gammal betong platta på mark"));
            CDBlHOldConcrete bho2 = new CDBlHOldConcrete(Xlator.XI("99b764d7-ba43-402f-9ee9-24c6df27d3b1", "Gammal betong skalmur"));
            CDBlHOldConcrete bho3 = new CDBlHOldConcrete(Xlator.XI("ac134682-ee75-437f-a10d-a6c52c01771c", "Gammal betong plattbärlag"));
            CDBlHYoungConcrete bhy = new CDBlHYoungConcrete(Xlator.XI("55406fc2-50c9-4110-bd3b-fc5bf29b4ea4","Ung betong"));
            CDBlHInsMtrl bhis = new CDBlHInsMtrl(Xlator.XI("7c92dca5-59f3-430a-aba5-1628ba7f198b", "Isolering"));
            // Nothing in this method reads ListBlockHandling by index, so the order of these adds
            // only sets the order of the list.
            p.Descr.ListBlockHandling.Add(bhg);
            p.Descr.ListBlockHandling.Add(bho1);
            p.Descr.ListBlockHandling.Add(bho2);
            p.Descr.ListBlockHandling.Add(bho3);
            p.Descr.ListBlockHandling.Add(bhy);
            p.Descr.ListBlockHandling.Add(bhis);

            // Assigned before the points because each AddBasePoint call below reads
            // p.Geo.SizeManager as its third argument. If the points were added first, they would
            // receive whatever manager was there before.
            p.Geo.SizeManager = new SGSMSlab11a();

            //Base points
            SGPoint p1 = p.Geo.AddBasePoint("x1", "y1", p.Geo.SizeManager);
            // Each point is a pair of coordinate names. Points that share a name share that
            // coordinate: p1 and p2 both use "y1", so the edge between them is horizontal, and p1
            // and p5 both use "x1", so that edge is vertical. The same SGPoint instances are
            // reused in the corner lists of neighbouring blocks, which is how blocks come to share
            // corners.
            SGPoint p2 = p.Geo.AddBasePoint("x4", "y1", p.Geo.SizeManager);

            SGPoint p3 = p.Geo.AddBasePoint("x2", "y2", p.Geo.SizeManager);      
            SGPoint p4 = p.Geo.AddBasePoint("x5", "y2", p.Geo.SizeManager);

            SGPoint p5 = p.Geo.AddBasePoint("x1", "y3", p.Geo.SizeManager);
            SGPoint p6 = p.Geo.AddBasePoint("x2", "y3", p.Geo.SizeManager);
            SGPoint p7 = p.Geo.AddBasePoint("x6", "y3", p.Geo.SizeManager);
            SGPoint p8 = p.Geo.AddBasePoint("x4", "y3", p.Geo.SizeManager);

            // The pa points mix suffixed names with plain ones. pa3 shares "y3" with p5 and p6,
            // and pa2a shares "x4" with p2 and p8, so these points line up with the outer corners.
            SGPoint pa1 = p.Geo.AddBasePoint("x2d", "y2d", p.Geo.SizeManager);
            SGPoint pa2 = p.Geo.AddBasePoint("x5d", "y2d", p.Geo.SizeManager);
            SGPoint pa3 = p.Geo.AddBasePoint("x2d", "y3", p.Geo.SizeManager);
            SGPoint pa1a = p.Geo.AddBasePoint("x6d", "y3d", p.Geo.SizeManager);
            SGPoint pa2a = p.Geo.AddBasePoint("x4", "y3d", p.Geo.SizeManager);

            // pb1 to pb5 all lie on row "yy3". They are the run of corners where block3 meets
            // blocks 4, 7 and 5.
            SGPoint pb1 = p.Geo.AddBasePoint("xx1","yy3", p.Geo.SizeManager);
            SGPoint pb2 = p.Geo.AddBasePoint("xx2", "yy3", p.Geo.SizeManager);
            SGPoint pb3 = p.Geo.AddBasePoint("xx3", "yy3", p.Geo.SizeManager);
            SGPoint pb4 = p.Geo.AddBasePoint("xx4", "yy3", p.Geo.SizeManager);
            SGPoint pb5 = p.Geo.AddBasePoint("xx5", "yy3", p.Geo.SizeManager);
            SGPoint pb6 = p.Geo.AddBasePoint("xx2", "yy4", p.Geo.SizeManager);
            SGPoint pb7 = p.Geo.AddBasePoint("xx3", "yy4", p.Geo.SizeManager);
            SGPoint pb8 = p.Geo.AddBasePoint("xx3", "yy5", p.Geo.SizeManager);
            SGPoint pb9 = p.Geo.AddBasePoint("xx4s", "yy5", p.Geo.SizeManager);
            SGPoint pb10 = p.Geo.AddBasePoint("xx4", "yy5", p.Geo.SizeManager);
            SGPoint pb11 = p.Geo.AddBasePoint("xx5", "yy5", p.Geo.SizeManager);
            // pb12 and pb13 sit on row "yy5s", and pb9 and pb12 share "xx4s", so block6's edge
            // pb12–pb9 is vertical.
            SGPoint pb12 = p.Geo.AddBasePoint("xx4s", "yy5s", p.Geo.SizeManager);
            SGPoint pb13 = p.Geo.AddBasePoint("xx5", "yy5s", p.Geo.SizeManager);
            // pb1a, pb2a and pb5a lie on the top row "yy6" and serve as top corners of block4 and
            // block8.
            SGPoint pb1a = p.Geo.AddBasePoint("xx1","yy6", p.Geo.SizeManager);
            SGPoint pb2a = p.Geo.AddBasePoint("xx2", "yy6", p.Geo.SizeManager);
            SGPoint pb5a = p.Geo.AddBasePoint("xx5", "yy6", p.Geo.SizeManager);

            //Block
            SGBlock block1 = p.AddBlock(new System.Collections.Generic.List<SGPoint>() { p1, p2, pa2a, pa1a, pa2, pa1, pa3, p5 });           
            // A corner list defines the block's edges: each consecutive pair, plus the closing
            // pair from the last corner back to the first (here p5 back to p1). The FindBound
            // calls below pick edges by the midpoint of such pairs, so reordering or replacing a
            // corner changes which edges those calls can find.
            block1.Name.GivenName = Xlator.XI("7bb196e8-1b1f-421a-b67a-c8724e982290", "Mark");
            
            // BlockMapping is indexed right after AddBlock, so this relies on AddBlock having
            // created the entry for the new block. Only block7 and block8 are marked as young
            // concrete.
            p.Descr.BlockMapping[block1].IsYoungConcrete = false;
            // The handling is set on the block mapping, and the mapping is attached to the
            // handling's RefManager, so each side refers to the other. The cast picks the
            // RefManager as declared on CDAbsBlockHandling.
            p.Descr.BlockMapping[block1].Handling = bhg;
            ((CDAbsBlockHandling)bhg).RefManager.Attach(p.Descr.BlockMapping[block1]);
            // Only block1 has its start-temperature type set in this method. Every other block
            // keeps whatever type its mapping already had.
            p.Descr.BlockMapping[block1].StartTemp.TempType = CDStartTemp.StartTempType.GroundModel;


            // Ten corners. block2 shares pa1, pa2, pa1a, pa2a and pa3 with block1, and p3, p4, p6,
            // p7 and p8 with block3.
            SGBlock block2 = p.AddBlock(new System.Collections.Generic.List<SGPoint>() { pa1, pa2, pa1a, pa2a, p8, p7, p4, p3, p6, pa3 });
            block2.Name.GivenName = Xlator.XI("b84ecff3-f2a4-4596-a1ae-b9e7896f3d5e", "Isolering");
            p.Descr.BlockMapping[block2].IsYoungConcrete = false;
            p.Descr.BlockMapping[block2].Handling = bhis;
            ((CDAbsBlockHandling)bhis).RefManager.Attach(p.Descr.BlockMapping[block2]);

            // The upper run pb5 through pb1 is shared with block4 (pb1–pb2), block7 (pb2–pb3) and
            // block5 (pb3–pb4).
            SGBlock block3 = p.AddBlock(new System.Collections.Generic.List<SGPoint>() { p6, p3, p4, p7, p8, pb5, pb4, pb3, pb2, pb1 });
            block3.Name.GivenName = Xlator.XI("efcf21ee-249e-4d83-8e43-c6a4eca1eef3", "Platta på mark");
            p.Descr.BlockMapping[block3].IsYoungConcrete = false;
            p.Descr.BlockMapping[block3].Handling = bho1;
            ((CDAbsBlockHandling)bho1).RefManager.Attach(p.Descr.BlockMapping[block3]);

            // Five corners. The list closes from pb1a back to pb1, which is the left edge looked
            // up later.
            SGBlock block4 = p.AddBlock(new System.Collections.Generic.List<SGPoint>() { pb1, pb2, pb6, pb2a,pb1a });
            block4.Name.GivenName = Xlator.XI("c748b93b-c059-4029-a343-7d528c6b4eb1", "Skalmur, yttre skal");
            p.Descr.BlockMapping[block4].IsYoungConcrete = false;
            p.Descr.BlockMapping[block4].Handling = bho2;
            ((CDAbsBlockHandling)bho2).RefManager.Attach(p.Descr.BlockMapping[block4]);

            // Uses the same bho2 as block4, so that one handling ends up with two block mappings
            // attached to its RefManager.
            SGBlock block5 = p.AddBlock(new System.Collections.Generic.List<SGPoint>() { pb3, pb4, pb10, pb9, pb8, pb7});
            block5.Name.GivenName = Xlator.XI("4d156c89-14a0-47ad-8909-af8969bd92ed", "Skalmur, inre skal");
            p.Descr.BlockMapping[block5].IsYoungConcrete = false;
            p.Descr.BlockMapping[block5].Handling = bho2;
            ((CDAbsBlockHandling)bho2).RefManager.Attach(p.Descr.BlockMapping[block5]);

            // Shares pb9, pb12 and pb13 with block8, and pb9–pb10 with block5.
            SGBlock block6 = p.AddBlock(new System.Collections.Generic.List<SGPoint>() { pb9, pb10, pb11, pb13, pb12});
            block6.Name.GivenName = Xlator.XI("04d8def3-3e63-44c0-99a3-197cd81f285b", "Plattbärlag");
            p.Descr.BlockMapping[block6].IsYoungConcrete = false;
            p.Descr.BlockMapping[block6].Handling = bho3;
            ((CDAbsBlockHandling)bho3).RefManager.Attach(p.Descr.BlockMapping[block6]);

            // The first young-concrete block. It sits on block3's edge pb2–pb3 and shares pb6–pb7
            // with block8.
            SGBlock block7 = p.AddBlock(new System.Collections.Generic.List<SGPoint>() { pb2, pb3, pb7, pb6 });
            block7.Name.GivenName = Xlator.XI("646887bb-9a09-43d7-a5ca-f703e2b8716d", "Pågjutning del 1");
            p.Descr.BlockMapping[block7].IsYoungConcrete = true;
            p.Descr.BlockMapping[block7].Handling = bhy;
            ((CDAbsBlockHandling)bhy).RefManager.Attach(p.Descr.BlockMapping[block7]);

            // The second young-concrete block, sharing bhy with block7. It touches block4 at pb6
            // and pb2a, block5 along pb7–pb8–pb9, and block6 at pb9, pb12 and pb13.
            SGBlock block8 = p.AddBlock(new System.Collections.Generic.List<SGPoint>() { pb6, pb7, pb8, pb9, pb12, pb13, pb5a, pb2a });
            block8.Name.GivenName = Xlator.XI("ddab8a89-fb14-414a-a8f1-f0aeacfc1556", "Pågjutning del 2");
            p.Descr.BlockMapping[block8].IsYoungConcrete = true;
            p.Descr.BlockMapping[block8].Handling = bhy;
            ((CDAbsBlockHandling)bhy).RefManager.Attach(p.Descr.BlockMapping[block8]);


            //Measurement channels
            SGMeasurementChannel ch1 = p.AddChannel("mx1", "my1", Xlator.XI("445e004d-a041-4cd9-8361-3cee2e74bdcd", "Nedre vänster del 1 ung betong"));
            // Like ch1 above, each channel is placed by a pair of coordinate names. ch1 to ch9
            // form a three-by-three grid over "mx1".."mx3" and "my1".."my3", and these nine make
            // up the first group of comparison charts.
            SGMeasurementChannel ch2 = p.AddChannel("mx2", "my1", Xlator.XI("394a0115-f644-46e9-b7f1-304c62ab7220", "Nedre mitten del 1 ung betong"));
            SGMeasurementChannel ch3 = p.AddChannel("mx3", "my1", Xlator.XI("4563038e-cdc7-49ed-8765-5a53046e0d59", "Nedre höger del 1 ung betong"));
            SGMeasurementChannel ch4 = p.AddChannel("mx1", "my2", Xlator.XI("614c711a-de62-4f55-95ae-d7b0ca787cae", "Mitten vänstra del 1 ung betong"));
            SGMeasurementChannel ch5 = p.AddChannel("mx2", "my2", Xlator.XI("9a1db3d7-1ad1-4943-ac9a-89f10b8bf262", "Mitten mitten del 1 ung betong"));
            SGMeasurementChannel ch6 = p.AddChannel("mx3", "my2", Xlator.XI("0690665b-ee29-47d4-a1d0-51ca30679bc8", "Mitten högra del 1 ung betong"));
            SGMeasurementChannel ch7 = p.AddChannel("mx1", "my3", Xlator.XI("fe665497-d22f-490c-a0f7-f8a8f4bf91e8", "Övre vänster del 1 ung betong"));
            SGMeasurementChannel ch8 = p.AddChannel("mx2", "my3", Xlator.XI("246fc26b-4749-4260-a647-b47326eb790e", "Övre mitten del 1 ung betong"));
            SGMeasurementChannel ch9 = p.AddChannel("mx3", "my3", Xlator.XI("a1446c9b-6817-4a2e-92ce-a50759e3d8e2", "Övre höger del 1 ung betong"));
            // ch10 to ch12 reuse "mx1".."mx3" on row "my4". ch13 to ch17 mix several names.
            // Together, ch10 to ch17 make up the second chart group.
            SGMeasurementChannel ch10 = p.AddChannel("mx1", "my4", Xlator.XI("6921ca82-1822-4efc-aca9-71cc0d852ca9", "Nedre snitt vänster del 2 ung betong"));
            SGMeasurementChannel ch11 = p.AddChannel("mx2", "my4", Xlator.XI("689b3359-78d9-4470-b42d-62e982b0254a", "Nedre snitt mitten del 2 ung betong"));
            SGMeasurementChannel ch12 = p.AddChannel("mx3", "my4", Xlator.XI("4bfc01f1-b9c8-4ca8-bdd9-9a1a35efadf4", "Nedre snitt höger del 2 ung betong"));
            SGMeasurementChannel ch13 = p.AddChannel("mx1", "my5", Xlator.XI("3f8158a1-488a-4d03-8bae-f5f6903c03ac", "Hörnet nedre yttre ung betong"));
            SGMeasurementChannel ch14 = p.AddChannel("mx4", "my5", Xlator.XI("06965c08-b814-4948-8562-64d4b33b7493", "Hörnet nedre inre ung betong"));
            SGMeasurementChannel ch15 = p.AddChannel("mx1", "my8", Xlator.XI("14e7c6c3-242b-4893-943b-23b8d93fb3aa", "Hörnet mittsnitt yttre ung betong"));
            SGMeasurementChannel ch16 = p.AddChannel("mx5", "my6", Xlator.XI("69834537-08da-4404-8150-3723a20b494f", "Hörnet inre snitt överst ung betong"));
            SGMeasurementChannel ch17 = p.AddChannel("mx5", "my8", Xlator.XI("644461e0-8e01-4097-a18e-f5a5478927d4", "Hörnet inre snitt underst ung betong"));
            // ch18 to ch20 share "mx6" and step through "my6".."my8"; they make up the third chart
            // group.
            SGMeasurementChannel ch18 = p.AddChannel("mx6", "my6", Xlator.XI("8054095c-2393-4927-85b6-baf2a228b6d7", "Högra snitt undre del 2 ung betong"));
            SGMeasurementChannel ch19 = p.AddChannel("mx6", "my7", Xlator.XI("c1dfcc6b-9b6f-4432-90fe-f03f26cbf6d3", "Högra snitt mitten del 2 ung betong"));
            SGMeasurementChannel ch20 = p.AddChannel("mx6", "my8", Xlator.XI("bc517178-3847-4618-b76b-2bc1e51c450d", "Högra snitt övre del 2 ung betong"));
            // This channel is created from TypeEnum.Air with no coordinates. It is appended to the
            // three channel charts of default value type, but not to the Temperature or Maturity
            // ones.
            SGMeasurementChannel ch21 = p.AddChannel(SGMeasurementChannel.TypeEnum.Air, Xlator.XI("0566963d-801f-4ccb-88cb-f2be8c0feb44", "Luft"));


            //Boundaries
            SGBlockBound B = block1.FindBound(((p1 + p2)/2.0), 0.0005);
            // FindBound is given a probe point and a tolerance of 0.0005. Each probe is the
            // midpoint of two consecutive corners of that block's list: p1 and p2 are block1's
            // first two corners, so (p1+p2)/2.0 lies on the edge between them. This relies on the
            // SGPoint + and / operators and on the midpoint falling within tolerance of exactly
            // that edge.
            B.Name.GivenName = Xlator.XI("71840bfa-fffa-4232-8048-55b3991382de", "Undre snitt");
            // The same SGBlockBound object that FindBound returned is the key into this block's
            // BoundMapping.
            CDBlockBound bound = p.Descr.BlockMapping[block1].BoundMapping[B];
            // Each edge that gets a handling goes through three steps: BoundType NORMAL, Handling,
            // and Attach to the handling's RefManager. Leaving out the Attach would leave the
            // handling without a back reference to this bound.
            bound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bound.Handling = bgu;
            bgu.RefManager.Attach(bound);

            // p5 to p1 is block1's closing edge. Edges that are only named, like this one and the
            // next, keep whatever BoundType and Handling their mapping already had; this method
            // assigns them nothing.
            B = block1.FindBound(((p1 + p5) / 2.0), 0.0005);
            B.Name.GivenName = Xlator.XI("9b6b6192-4aa5-41d2-8644-b0945b6384a1", "Vänster snitt");

            B = block1.FindBound(((p2 + pa2a) / 2.0), 0.0005);
            B.Name.GivenName = Xlator.XI("7322c746-c95e-401c-b4ba-898be9f24a59", "Höger snitt");

            // pa3 and p5 are block1's last two corners. Because p5, pa3 and p6 all lie on "y3",
            // this edge and block2's pa3–p6 edge below lie on the same row and both get tbg.
            B = block1.FindBound(((p5 + pa3) / 2.0), 0.0005);
            B.Name.GivenName = Xlator.XI("f78a0d9b-ee5b-4623-9997-3cd66cfa25a0", "Ovansida");
            bound = p.Descr.BlockMapping[block1].BoundMapping[B];
            bound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bound.Handling = tbg;
            tbg.RefManager.Attach(bound);

            // pa2a and p8 both use "x4", like p2, so this named-only edge continues block1's right
            // edge p2–pa2a along one vertical line.
            B = block2.FindBound(((p8 + pa2a) / 2.0), 0.0005);
            B.Name.GivenName = Xlator.XI("087bb47f-786c-4c78-a999-403d23429434", "Höger snitt");

            B = block2.FindBound(((p6 + pa3) / 2.0), 0.0005);
            B.Name.GivenName = Xlator.XI("ea7d76d0-87e2-4830-b9fb-3f60a2455106", "Ovansida");
            bound = p.Descr.BlockMapping[block2].BoundMapping[B];
            bound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bound.Handling = tbg;
            tbg.RefManager.Attach(bound);


            // block3 gets tb1 on pb2–pb3 and pb4–pb5. The remaining pieces of its upper run,
            // pb1–pb2 and pb3–pb4, are shared with block4 and block5 and get no handling here.
            B = block3.FindBound(((pb2 + pb3) / 2.0), 0.0005);
            B.Name.GivenName = Xlator.XI("9d9c6ca2-5515-4c67-896e-58b09eba966f", "Ovansida inre");
            bound = p.Descr.BlockMapping[block3].BoundMapping[B];
            bound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bound.Handling = tb1;
            tb1.RefManager.Attach(bound);

            B = block3.FindBound(((pb4 + pb5) / 2.0), 0.0005);
            B.Name.GivenName = Xlator.XI("590ead18-2b77-491e-8841-4d8d07d6012a", "Ovansida höger");
            bound = p.Descr.BlockMapping[block3].BoundMapping[B];
            bound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bound.Handling = tb1;
            tb1.RefManager.Attach(bound);
 
            // Named only, so this right edge keeps its existing settings.
            B = block3.FindBound(((p8 + pb5) / 2.0), 0.0005);
            B.Name.GivenName = Xlator.XI("af152ded-8195-46b3-8c38-724ae5247360", "Höger snitt");


            // pb1 back to p6 is block3's closing edge. lvb1 is also given to block4's left edge,
            // which continues it upward from pb1.
            B = block3.FindBound(((p6 + pb1) / 2.0), 0.0005);
            B.Name.GivenName = Xlator.XI("c6433458-c0a9-4e37-acff-f7904e98ba9c", "Vänster sida");
            bound = p.Descr.BlockMapping[block3].BoundMapping[B];
            bound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bound.Handling = lvb1;
            lvb1.RefManager.Attach(bound);

            // pb1a to pb1 closes block4's corner list.
            B = block4.FindBound(((pb1 + pb1a) / 2.0), 0.0005);
            B.Name.GivenName = Xlator.XI("6d25d7da-b12a-4904-9fec-9c7f462d80d4", "Vänster sida");
            bound = p.Descr.BlockMapping[block4].BoundMapping[B];
            bound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bound.Handling = lvb1;
            lvb1.RefManager.Attach(bound);

            // block4's right side is split at pb6 into two edges, pb2–pb6 and pb6–pb2a, and both
            // get vb.
            B = block4.FindBound(((pb2 + pb6) / 2.0), 0.0005);
            B.Name.GivenName = Xlator.XI("9a18108e-0222-4d9e-8383-56b15db9ef69", "Höger sida nedre");
            bound = p.Descr.BlockMapping[block4].BoundMapping[B];
            bound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bound.Handling = vb;
            vb.RefManager.Attach(bound);

            B = block4.FindBound(((pb6 + pb2a) / 2.0), 0.0005);
            B.Name.GivenName = Xlator.XI("181e5b02-38bb-450c-8ca8-4f831d2a235f", "Höger sida övre");
            bound = p.Descr.BlockMapping[block4].BoundMapping[B];
            bound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bound.Handling = vb;
            vb.RefManager.Attach(bound);

            // pb1a–pb2a is block4's top edge, on row "yy6".
            B = block4.FindBound(((pb1a + pb2a) / 2.0), 0.0005);
            B.Name.GivenName = Xlator.XI("7c432dc4-241c-476c-b23e-93510cd5897d", "Ovansida");
            bound = p.Descr.BlockMapping[block4].BoundMapping[B];
            bound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bound.Handling = tb1;
            tb1.RefManager.Attach(bound);

            // block5's left side is split at pb7 into two edges that both get vb, matching
            // block4's right side across the gap.
            B = block5.FindBound(((pb3 + pb7) / 2.0), 0.0005);
            B.Name.GivenName = Xlator.XI("26816693-f12a-45d2-9bd0-2ba7a2cb6ded", "Vänster sida nedre del");
            bound = p.Descr.BlockMapping[block5].BoundMapping[B];
            bound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bound.Handling = vb;
            vb.RefManager.Attach(bound);

            B = block5.FindBound(((pb7 + pb8) / 2.0), 0.0005);
            B.Name.GivenName = Xlator.XI("d482b38e-6828-4488-8114-2283cfb9651c", "Vänster sida övre del");
            bound = p.Descr.BlockMapping[block5].BoundMapping[B];
            bound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bound.Handling = vb;
            vb.RefManager.Attach(bound);

            // pb8 to pb9 is block5's top edge. The other vertical handling rvb1 goes to the
            // opposite side, pb4–pb10.
            B = block5.FindBound(((pb8 + pb9) / 2.0), 0.0005);
            B.Name.GivenName = Xlator.XI("e59bc283-1e5b-4ce9-94d8-e40f2ea9d007", "Ovansida");
            bound = p.Descr.BlockMapping[block5].BoundMapping[B];
            bound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bound.Handling = tb1;
            tb1.RefManager.Attach(bound);

            B = block5.FindBound(((pb4 + pb10) / 2.0), 0.0005);
            B.Name.GivenName = Xlator.XI("2c5c7504-b080-43b0-9dc8-e2437586dd75", "Höger sida");
            bound = p.Descr.BlockMapping[block5].BoundMapping[B];
            bound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bound.Handling = rvb1;
            rvb1.RefManager.Attach(bound);

            // Named only, so this right edge of block6 keeps its existing settings.
            B = block6.FindBound(((pb11 + pb13) / 2.0), 0.0005);
            B.Name.GivenName = Xlator.XI("b55b62fd-b371-4348-99bc-630a08c66870", "Höger snitt");

            // pb12 back to pb9 closes block6's list. This vertical edge gets tb1, the same
            // handling as block6's top.
            B = block6.FindBound(((pb9 + pb12) / 2.0), 0.0005);
            B.Name.GivenName = Xlator.XI("1ff00171-bac0-4302-8b2c-b0a23965daa3", "Vänster sida");
            bound = p.Descr.BlockMapping[block6].BoundMapping[B];
            bound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bound.Handling = tb1;
            tb1.RefManager.Attach(bound);

            B = block6.FindBound(((pb12 + pb13) / 2.0), 0.0005);
            B.Name.GivenName = Xlator.XI("c97cd72a-70db-435e-a022-b4d572bcc7f6", "Ovansida");
            bound = p.Descr.BlockMapping[block6].BoundMapping[B];
            bound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bound.Handling = tb1;
            tb1.RefManager.Attach(bound);

            // pb10–pb11 is block6's second edge and the only place the bottom handling bh is used.
            B = block6.FindBound(((pb10 + pb11) / 2.0), 0.0005);
            B.Name.GivenName = Xlator.XI("ff4ba4d6-ba73-4432-bc96-c9c1f0dbbd0d", "Undersida");
            bound = p.Descr.BlockMapping[block6].BoundMapping[B];
            bound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bound.Handling = bh;
            bh.RefManager.Attach(bound);
            
            // pb7 to pb6 is block7's last edge, the same corner pair as block8's first edge.
            B = block7.FindBound(((pb6 + pb7) / 2.0), 0.0005);
            B.Name.GivenName = Xlator.XI("a0e4ebf4-f38e-41a7-a324-1ab0fcd5d181", "Ovansida ung betong");
            bound = p.Descr.BlockMapping[block7].BoundMapping[B];
            bound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bound.Handling = tb;
            tb.RefManager.Attach(bound);
            // The moving bound is set on the block mapping directly, not through BoundMapping. The
            // cast selects the RefManager declared on CDAbsBoundHandling. The same movb is
            // attached again for block8 below.
            p.Descr.BlockMapping[block7].MovingBound.Handling = movb;
            ((CDAbsBoundHandling)movb).RefManager.Attach(p.Descr.BlockMapping[block7].MovingBound);

            // Named only, so this right edge of block8 keeps its existing settings.
            B = block8.FindBound(((pb13 + pb5a) / 2.0), 0.0005);
            B.Name.GivenName = Xlator.XI("d9d94c78-7b58-44b4-aeaa-e7d671f272e1", "Höger snitt");

            // pb2a–pb5a closes block8 along row "yy6". It gets the separate tgb handling rather
            // than the tb used on block7's top.
            B = block8.FindBound(((pb2a + pb5a) / 2.0), 0.0005);
            B.Name.GivenName = Xlator.XI("273776c7-0e12-4fa3-816e-12c7ebcae523", "Ovansida ung betong");
            bound = p.Descr.BlockMapping[block8].BoundMapping[B];           
            bound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bound.Handling = tgb;
            tgb.RefManager.Attach(bound);
            p.Descr.BlockMapping[block8].MovingBound.Handling = movb;
            ((CDAbsBoundHandling)movb).RefManager.Attach(p.Descr.BlockMapping[block8].MovingBound);


            // These three calls run only after every block and bound has its mapping set.
            // MeshSize.Analyze receives the finished description, so anything added to the
            // description after this point is not part of that call.
            p.Descr.RecalcFilling();
            p.Descr.CheckBoundVisibility(false);
            p.MeshSize.Analyze(p.Descr);

            // Diagram definitions are registered in the order added. The three animated colour
            // maps differ only in the value-type argument: none, Temperature and Maturity. The
            // same three-way split repeats for every curve chart group below.
            p.Results.AddDiagDef(new RSMeshDiagDef());
            p.Results.AddDiagDef(new RSEventListDef());
            p.Results.AddDiagDef(new RSEarlyFreezingMapDef());
            p.Results.AddDiagDef(new RSTMaxExceededMapDef());
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("ef03667c-3aa5-4f8b-b27e-0f6201de5bb9","Animerad färgkarta")));
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("bfa97837-7916-42f7-8469-b41861b85960","Animerad färgkarta"), RSResultValueTypeEnum.Temperature));
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("b9a76279-25f0-469f-876a-a8db36bd00cf","Animerad färgkarta"), RSResultValueTypeEnum.Maturity));
            // The default-type block chart covers min, max and average for blocks 7, 8, 6 and 3,
            // giving twelve curves. The Temperature and Maturity variants that follow cover only
            // blocks 7 and 8.
            RSCurveDiagDef def = new RSCurveDiagDef(Xlator.XI("94b09062-0a5e-4616-946f-28eeba9e5625","Blockens min/max/medel"));
            def.ListDefs.Add(new RSBlockCurveDef(block7, RSMinMaxAveEnum.Min));
            def.ListDefs.Add(new RSBlockCurveDef(block7, RSMinMaxAveEnum.Max));
            def.ListDefs.Add(new RSBlockCurveDef(block7, RSMinMaxAveEnum.Ave));
            def.ListDefs.Add(new RSBlockCurveDef(block8, RSMinMaxAveEnum.Min));
            def.ListDefs.Add(new RSBlockCurveDef(block8, RSMinMaxAveEnum.Max));
            def.ListDefs.Add(new RSBlockCurveDef(block8, RSMinMaxAveEnum.Ave));
            def.ListDefs.Add(new RSBlockCurveDef(block6, RSMinMaxAveEnum.Min));
            def.ListDefs.Add(new RSBlockCurveDef(block6, RSMinMaxAveEnum.Max));
            def.ListDefs.Add(new RSBlockCurveDef(block6, RSMinMaxAveEnum.Ave));
            def.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Min));
            def.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Max));
            def.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(def);
            // def is reused. Each earlier chart has already been passed to AddDiagDef, so
            // assigning a new RSCurveDiagDef does not remove it from Results.
            def = new RSCurveDiagDef(Xlator.XI("ac439768-f463-4007-909b-40c1e869aee2","Blockens min/max/medel"),RSResultValueTypeEnum.Temperature);
            def.ListDefs.Add(new RSBlockCurveDef(block7, RSMinMaxAveEnum.Min));
            def.ListDefs.Add(new RSBlockCurveDef(block7, RSMinMaxAveEnum.Max));
            def.ListDefs.Add(new RSBlockCurveDef(block7, RSMinMaxAveEnum.Ave));
            def.ListDefs.Add(new RSBlockCurveDef(block8, RSMinMaxAveEnum.Min));
            def.ListDefs.Add(new RSBlockCurveDef(block8, RSMinMaxAveEnum.Max));
            def.ListDefs.Add(new RSBlockCurveDef(block8, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(def);
            def = new RSCurveDiagDef(Xlator.XI("4329dae4-cd65-442a-8f9a-cdc5763e87b8","Blockens min/max/medel"), RSResultValueTypeEnum.Maturity);
            def.ListDefs.Add(new RSBlockCurveDef(block7, RSMinMaxAveEnum.Min));
            def.ListDefs.Add(new RSBlockCurveDef(block7, RSMinMaxAveEnum.Max));
            def.ListDefs.Add(new RSBlockCurveDef(block7, RSMinMaxAveEnum.Ave));
            def.ListDefs.Add(new RSBlockCurveDef(block8, RSMinMaxAveEnum.Min));
            def.ListDefs.Add(new RSBlockCurveDef(block8, RSMinMaxAveEnum.Max));
            def.ListDefs.Add(new RSBlockCurveDef(block8, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(def);

            // Channel charts come in three groups, each built once per value type, nine charts in
            // all. Every channel appears twice, once plain and once with the extra true argument,
            // and ch21 is appended only in the three default-type charts.
            def = new RSCurveDiagDef(Xlator.XI("541b8ed2-81f5-4b79-be2a-a97122952ba3","Mätdata jmf. simulering del 1"));
            def.ListDefs.Add(new RSChannelCurveDef(ch1));
            def.ListDefs.Add(new RSChannelCurveDef(ch1, true));
            def.ListDefs.Add(new RSChannelCurveDef(ch2));
            def.ListDefs.Add(new RSChannelCurveDef(ch2, true));
            def.ListDefs.Add(new RSChannelCurveDef(ch3));
            def.ListDefs.Add(new RSChannelCurveDef(ch3, true));
            def.ListDefs.Add(new RSChannelCurveDef(ch4));
            def.ListDefs.Add(new RSChannelCurveDef(ch4, true));
            def.ListDefs.Add(new RSChannelCurveDef(ch5));
            def.ListDefs.Add(new RSChannelCurveDef(ch5, true));
            def.ListDefs.Add(new RSChannelCurveDef(ch6));
            def.ListDefs.Add(new RSChannelCurveDef(ch6, true));
            def.ListDefs.Add(new RSChannelCurveDef(ch7));
            def.ListDefs.Add(new RSChannelCurveDef(ch7, true));
            def.ListDefs.Add(new RSChannelCurveDef(ch8));
            def.ListDefs.Add(new RSChannelCurveDef(ch8, true));
            def.ListDefs.Add(new RSChannelCurveDef(ch9));
            def.ListDefs.Add(new RSChannelCurveDef(ch9, true));
            def.ListDefs.Add(new RSChannelCurveDef(ch21));
            p.Results.AddDiagDef(def);

            // Second group: ch10 to ch17, each in both forms, plus the air channel ch21.
            def = new RSCurveDiagDef(Xlator.XI("24752ee3-a532-4d25-92f7-2ad362ab7c6b","Mätdata jmf. simulering del 2 ovanför vägg"));
            def.ListDefs.Add(new RSChannelCurveDef(ch10));
            def.ListDefs.Add(new RSChannelCurveDef(ch10, true));
            def.ListDefs.Add(new RSChannelCurveDef(ch11));
            def.ListDefs.Add(new RSChannelCurveDef(ch11, true));
            def.ListDefs.Add(new RSChannelCurveDef(ch12));
            def.ListDefs.Add(new RSChannelCurveDef(ch12, true));
            def.ListDefs.Add(new RSChannelCurveDef(ch13));
            def.ListDefs.Add(new RSChannelCurveDef(ch13, true));
            def.ListDefs.Add(new RSChannelCurveDef(ch14));
            def.ListDefs.Add(new RSChannelCurveDef(ch14, true));
            def.ListDefs.Add(new RSChannelCurveDef(ch15));
            def.ListDefs.Add(new RSChannelCurveDef(ch15, true));
            def.ListDefs.Add(new RSChannelCurveDef(ch16));
            def.ListDefs.Add(new RSChannelCurveDef(ch16, true));
            def.ListDefs.Add(new RSChannelCurveDef(ch17));
            def.ListDefs.Add(new RSChannelCurveDef(ch17, true));
            def.ListDefs.Add(new RSChannelCurveDef(ch21));
            p.Results.AddDiagDef(def);
            // Third group: ch18 to ch20, each in both forms, plus ch21.
            def = new RSCurveDiagDef(Xlator.XI("bba8e054-7d6a-45d3-acdc-6a2bf03e1cca","Mätdata jmf. simulering del 2 höger snitt"));
            def.ListDefs.Add(new RSChannelCurveDef(ch18));
            def.ListDefs.Add(new RSChannelCurveDef(ch18, true));
            def.ListDefs.Add(new RSChannelCurveDef(ch19));
            def.ListDefs.Add(new RSChannelCurveDef(ch19, true));
            def.ListDefs.Add(new RSChannelCurveDef(ch20));
            def.ListDefs.Add(new RSChannelCurveDef(ch20, true));
            def.ListDefs.Add(new RSChannelCurveDef(ch21));
            p.Results.AddDiagDef(def);

            // Temperature version of the first group, with the same pairs as before but without
            // ch21.
            def = new RSCurveDiagDef(Xlator.XI("b6e676e3-0518-4473-b1ca-6be9c519d885","Mätdata jmf. simulering del 1"), RSResultValueTypeEnum.Temperature);
            def.ListDefs.Add(new RSChannelCurveDef(ch1));
            def.ListDefs.Add(new RSChannelCurveDef(ch1, true));
            def.ListDefs.Add(new RSChannelCurveDef(ch2));
            def.ListDefs.Add(new RSChannelCurveDef(ch2, true));
            def.ListDefs.Add(new RSChannelCurveDef(ch3));
            def.ListDefs.Add(new RSChannelCurveDef(ch3, true));
            def.ListDefs.Add(new RSChannelCurveDef(ch4));
            def.ListDefs.Add(new RSChannelCurveDef(ch4, true));
            def.ListDefs.Add(new RSChannelCurveDef(ch5));
            def.ListDefs.Add(new RSChannelCurveDef(ch5, true));
            def.ListDefs.Add(new RSChannelCurveDef(ch6));
            def.ListDefs.Add(new RSChannelCurveDef(ch6, true));
            def.ListDefs.Add(new RSChannelCurveDef(ch7));
            def.ListDefs.Add(new RSChannelCurveDef(ch7, true));
            def.ListDefs.Add(new RSChannelCurveDef(ch8));
            def.ListDefs.Add(new RSChannelCurveDef(ch8, true));
            def.ListDefs.Add(new RSChannelCurveDef(ch9));
            def.ListDefs.Add(new RSChannelCurveDef(ch9, true));
            p.Results.AddDiagDef(def);

            // Temperature version of the second group, without ch21.
            def = new RSCurveDiagDef(Xlator.XI("925bf8cd-f272-4b81-9b92-96c68399a2d6","Mätdata jmf. simulering del 2 ovanför vägg"),RSResultValueTypeEnum.Temperature);
            def.ListDefs.Add(new RSChannelCurveDef(ch10));
            def.ListDefs.Add(new RSChannelCurveDef(ch10, true));
            def.ListDefs.Add(new RSChannelCurveDef(ch11));
            def.ListDefs.Add(new RSChannelCurveDef(ch11, true));
            def.ListDefs.Add(new RSChannelCurveDef(ch12));
            def.ListDefs.Add(new RSChannelCurveDef(ch12, true));
            def.ListDefs.Add(new RSChannelCurveDef(ch13));
            def.ListDefs.Add(new RSChannelCurveDef(ch13, true));
            def.ListDefs.Add(new RSChannelCurveDef(ch14));
            def.ListDefs.Add(new RSChannelCurveDef(ch14, true));
            def.ListDefs.Add(new RSChannelCurveDef(ch15));
            def.ListDefs.Add(new RSChannelCurveDef(ch15, true));
            def.ListDefs.Add(new RSChannelCurveDef(ch16));
            def.ListDefs.Add(new RSChannelCurveDef(ch16, true));
            def.ListDefs.Add(new RSChannelCurveDef(ch17));
            def.ListDefs.Add(new RSChannelCurveDef(ch17, true));
            p.Results.AddDiagDef(def);
            // Temperature version of the third group, without ch21.
            def = new RSCurveDiagDef(Xlator.XI("36fa88f8-42d0-4017-8b68-af94faf814be","Mätdata jmf. simulering del 2 höger snitt"), RSResultValueTypeEnum.Temperature);
            def.ListDefs.Add(new RSChannelCurveDef(ch18));
            def.ListDefs.Add(new RSChannelCurveDef(ch18, true));
            def.ListDefs.Add(new RSChannelCurveDef(ch19));
            def.ListDefs.Add(new RSChannelCurveDef(ch19, true));
            def.ListDefs.Add(new RSChannelCurveDef(ch20));
            def.ListDefs.Add(new RSChannelCurveDef(ch20, true));
            p.Results.AddDiagDef(def);

            // Maturity version of the first group, without ch21.
            def = new RSCurveDiagDef(Xlator.XI("3a9d2f16-60cb-4faf-b4ca-8913697296ec","Mätdata jmf. simulering del 1"), RSResultValueTypeEnum.Maturity);
            def.ListDefs.Add(new RSChannelCurveDef(ch1));
            def.ListDefs.Add(new RSChannelCurveDef(ch1, true));
            def.ListDefs.Add(new RSChannelCurveDef(ch2));
            def.ListDefs.Add(new RSChannelCurveDef(ch2, true));
            def.ListDefs.Add(new RSChannelCurveDef(ch3));
            def.ListDefs.Add(new RSChannelCurveDef(ch3, true));
            def.ListDefs.Add(new RSChannelCurveDef(ch4));
            def.ListDefs.Add(new RSChannelCurveDef(ch4, true));
            def.ListDefs.Add(new RSChannelCurveDef(ch5));
            def.ListDefs.Add(new RSChannelCurveDef(ch5, true));
            def.ListDefs.Add(new RSChannelCurveDef(ch6));
            def.ListDefs.Add(new RSChannelCurveDef(ch6, true));
            def.ListDefs.Add(new RSChannelCurveDef(ch7));
            def.ListDefs.Add(new RSChannelCurveDef(ch7, true));
            def.ListDefs.Add(new RSChannelCurveDef(ch8));
            def.ListDefs.Add(new RSChannelCurveDef(ch8, true));
            def.ListDefs.Add(new RSChannelCurveDef(ch9));
            def.ListDefs.Add(new RSChannelCurveDef(ch9, true));
            p.Results.AddDiagDef(def);

            // Maturity version of the second group, without ch21.
            def = new RSCurveDiagDef(Xlator.XI("269e62d4-e5a6-4287-9067-6a7508f86476","Mätdata jmf. simulering del 2 ovanför vägg"), RSResultValueTypeEnum.Maturity);
            def.ListDefs.Add(new RSChannelCurveDef(ch10));
            def.ListDefs.Add(new RSChannelCurveDef(ch10, true));
            def.ListDefs.Add(new RSChannelCurveDef(ch11));
            def.ListDefs.Add(new RSChannelCurveDef(ch11, true));
            def.ListDefs.Add(new RSChannelCurveDef(ch12));
            def.ListDefs.Add(new RSChannelCurveDef(ch12, true));
            def.ListDefs.Add(new RSChannelCurveDef(ch13));
            def.ListDefs.Add(new RSChannelCurveDef(ch13, true));
            def.ListDefs.Add(new RSChannelCurveDef(ch14));
            def.ListDefs.Add(new RSChannelCurveDef(ch14, true));
            def.ListDefs.Add(new RSChannelCurveDef(ch15));
            def.ListDefs.Add(new RSChannelCurveDef(ch15, true));
            def.ListDefs.Add(new RSChannelCurveDef(ch16));
            def.ListDefs.Add(new RSChannelCurveDef(ch16, true));
            def.ListDefs.Add(new RSChannelCurveDef(ch17));
            def.ListDefs.Add(new RSChannelCurveDef(ch17, true));
            p.Results.AddDiagDef(def);
            // Maturity version of the third group and the last definition registered, so it ends
            // up last in the results' diagram list.
            def = new RSCurveDiagDef(Xlator.XI("db9736ec-c5e2-40f0-8200-818b9c153d2a","Mätdata jmf. simulering del 2 höger snitt"), RSResultValueTypeEnum.Maturity);
            def.ListDefs.Add(new RSChannelCurveDef(ch18));
            def.ListDefs.Add(new RSChannelCurveDef(ch18, true));
            def.ListDefs.Add(new RSChannelCurveDef(ch19));
            def.ListDefs.Add(new RSChannelCurveDef(ch19, true));
            def.ListDefs.Add(new RSChannelCurveDef(ch20));
            def.ListDefs.Add(new RSChannelCurveDef(ch20, true));
            p.Results.AddDiagDef(def);
        }
    }
}

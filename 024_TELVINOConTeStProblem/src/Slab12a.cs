/*
 * Builds a complete two-dimensional casting problem in one pass by writing straight into the
 * problem object it is given. It first adds weather, boundary handlings and block handlings to the
 * description. It then lays out polygonal blocks from named coordinates, links each block and
 * selected edges to those handlings, places measurement channels, and registers result diagrams.
 * Every link is made twice: the handling or weather is assigned, and the user is attached to that
 * object's RefManager, so the two steps must stay paired. Handlings exist before the blocks and
 * bounds that point at them, and the closing RecalcFilling, CheckBoundVisibility and
 * MeshSize.Analyze calls run only after every block, edge and moving bound is configured.
 */
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.StructureGeometry;

namespace TELVINO.ConTeSt.Problem
{
    /// <summary>
    /// Holds no state of its own; all results of Init live in the TELVINOProblem2D instance passed
    /// to it.
    /// </summary>
    public static class Slab12a
    {
        /// <summary>
        /// Expects a problem whose description lists start empty, because the weather is read back
        /// as ListWeather[0], which is the entry added here only when that list held nothing
        /// before. Each call appends a fresh set of handlings, blocks, channels and diagrams, so
        /// running it twice on one problem adds everything a second time.
        /// </summary>
        public static void Init(TELVINOProblem2D p)
        {
            // One cable handling and one hole handling are added; nothing further down refers to
            // either, so they only populate their lists.
            p.Descr.ListCableHandling.Add(new CDCableHandling(Xlator.XI("ea465a35-6009-45d0-9865-e24909fed120", "Kabelhantering1")));

            p.Descr.ListHoleHandling.Add(new CDHoleHandling(Xlator.XI("3e9c0025-9c2f-4169-94f9-fdb347d08831", "Rörhantering1")));

            // The single weather entry. Its moisture flag is copied from p.IsMoist at this moment,
            // and eight of the boundary handlings below take this entry as their Weather.
            p.Descr.ListWeather.Add(new CDWeather(Xlator.XI("4029eac5-db3f-483f-bfd9-0c8026a83b39", "Vädret"), p.IsMoist));

            // Moving-boundary handling with TempDiff set to 5. It is later given to the
            // MovingBound of both young-concrete blocks, block6 and block7, so this one value
            // governs both.
            CDBdHMoving OldConcreteMovingBoundHandling = new CDBdHMoving(Xlator.XI("ed45c1dd-677c-438e-94e5-8d6f41259c32", "Rörlig gjutrand"));
            OldConcreteMovingBoundHandling.TempDiff = 5;

            p.Descr.ListBoundHandling.Add(OldConcreteMovingBoundHandling);

            // Each weather-dependent boundary handling follows the same three steps: construct it,
            // set Weather to the single weather entry, and attach the handling to that entry's
            // RefManager. Keep the assignment and the Attach together so that the weather's
            // RefManager lists exactly the handlings whose Weather points at it.
            CDBdHBottom ConstBot0 = new CDBdHBottom(Xlator.XI("06e7f51a-3270-4a03-9484-bf51af586be8", "Undersida gammal betong"), false);
            ConstBot0.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(ConstBot0);

            // ConstBot0 is used for exactly one edge further down, the underside of block5 between
            // xx63 and xx73.
            p.Descr.ListBoundHandling.Add(ConstBot0);

            // OldSlabTop is used only for block7's edge from xx50 to xx70.
            CDBdHTopYCGlatt OldSlabTop = new CDBdHTopYCGlatt(Xlator.XI("233441a6-870e-4dc0-983e-815cee36ce09", "Ovansida ung betong glättning"), false);
            OldSlabTop.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(OldSlabTop);

            p.Descr.ListBoundHandling.Add(OldSlabTop);

            // OldWallTop is used only for the edge xx42–xx52, which block6 shares with block7, and
            // it is set on block6's entry for that edge.
            CDBdHTopYC OldWallTop = new CDBdHTopYC(Xlator.XI("a9fd9935-fb3d-488d-9ef8-7de199f3a617", "Ovansida ung betong"), false);
            OldWallTop.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(OldWallTop);

            p.Descr.ListBoundHandling.Add(OldWallTop);

            // ConstRight0 is applied to two edges: block2's side from xx11 to xx31 and block3's
            // side from xx31 to xx40. Those two edges meet at xx31.
            CDBdHVertical ConstRight0 = new CDBdHVertical(Xlator.XI("48f11c06-d8d5-4731-a184-542d139de9bb", "Vänster sida gammal betong"), false);
            ConstRight0.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(ConstRight0);

            p.Descr.ListBoundHandling.Add(ConstRight0);

            // ConstLeft0 is applied to a single edge, block4's side from xx61 to xx63.
            CDBdHVertical ConstLeft0 = new CDBdHVertical(Xlator.XI("d23e8028-fa42-47e5-b27c-1c0b03af3e0e", "Höger sida gammal betong"), false);
            ConstLeft0.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(ConstLeft0);

            p.Descr.ListBoundHandling.Add(ConstLeft0);

            // InsulPlasticInner0 goes on four edges of block3 and block4, each of which is also an
            // edge of a young-concrete block: xx41–xx42 and xx51–xx52 with block6, and xx42–xx50
            // and xx52–xx53 with block7.
            CDBdHVertical InsulPlasticInner0 = new CDBdHVertical(Xlator.XI("e3477d97-fec4-4245-9d68-24eb2c4d50df", "Insida gammal betong"), false);
            InsulPlasticInner0.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(InsulPlasticInner0);

            p.Descr.ListBoundHandling.Add(InsulPlasticInner0);

            // InsulPlasticTop0 is attached six times: block2 at xx41–xx51 and xx61–xx71, block3 at
            // xx40–xx50, block4 at xx53–xx63s, and block5 at xx63s–xx64s and xx64s–xx74s.
            CDBdHTopYC InsulPlasticTop0 = new CDBdHTopYC(Xlator.XI("0a729805-638c-4160-afec-a0a355c92a20", "Ovansida gammal betong"), false);
            InsulPlasticTop0.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(InsulPlasticTop0);

            p.Descr.ListBoundHandling.Add(InsulPlasticTop0);


            // This is the one boundary handling with no weather link. It holds a fixed heat
            // transfer coefficient of 1000 with UseLayers off and a fixed temperature of 6, and it
            // is applied only to block0's edge from xx00 to xx10.
            CDBdHConstantNonAir MarkNon0 = new CDBdHConstantNonAir(Xlator.XI("afca06be-4642-4326-b87d-28b06b3482db", "Mark undre snitt"));
            MarkNon0.HTC.HTC = 1000;
            MarkNon0.HTC.UseLayers = false;
            MarkNon0.Temp = 6;

            p.Descr.ListBoundHandling.Add(MarkNon0);

            // MarkTopYC0 covers block0's edge from xx01 to xx11. Block0's edges from xx22 to xx21
            // and from xx21 to xx11 are shared with block1 and are given no handling here.
            CDBdHTopYC MarkTopYC0 = new CDBdHTopYC(Xlator.XI("68ff3d22-8752-420d-9b5d-129fad3791c0", "Ovansida mark"), false);
            MarkTopYC0.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(MarkTopYC0);

            p.Descr.ListBoundHandling.Add(MarkTopYC0);


            // Six block handlings are created: ground, three separate old-concrete handlings (one
            // for block2, one shared by block3 and block4, one for block5), one young-concrete
            // handling and one insulation handling.
            CDBlHGround GroundBlockHandling = new CDBlHGround(Xlator.XI("aaa45b05-9df5-4ae2-b62a-effc279373e2", "Mark"));

            // All three old-concrete handlings and the young one are constructed with
            // CDSimTypeEnum.Temp. Ground and insulation take only a name.
            CDBlHOldConcrete OldBlockHandling = new CDBlHOldConcrete(Xlator.XI("50b0eff8-3629-46b6-a873-66711367afaf", "Gammal betong platta på mark"), CDSimTypeEnum.Temp);

            CDBlHOldConcrete OldBlockHandling0 = new CDBlHOldConcrete(Xlator.XI("6fc15264-05f3-4ab9-aebb-940cd60a9e4d", "Gammal betong skalmur"), CDSimTypeEnum.Temp);

            CDBlHOldConcrete OldBlockHandling1 = new CDBlHOldConcrete(Xlator.XI("ebcb3da9-8e9e-4615-8205-f3adc7fbd4c6", "Gammal betong plattbärlag"), CDSimTypeEnum.Temp);

            // The single young-concrete handling is shared by block6 and block7.
            CDBlHYoungConcrete YoungBlockHandling = new CDBlHYoungConcrete(Xlator.XI("eff7b03b-7ae4-44cf-a321-879d54e26ed4", "Ung betong"), CDSimTypeEnum.Temp);

            CDBlHInsMtrl InsBlockHandling = new CDBlHInsMtrl(Xlator.XI("058b88f5-2459-4acd-9e7c-c8444faf9c39", "Isolering"));

            // The handlings are appended in this order. Blocks below hold the handling objects
            // directly, not list positions.
            p.Descr.ListBlockHandling.Add(GroundBlockHandling);
            p.Descr.ListBlockHandling.Add(OldBlockHandling);
            p.Descr.ListBlockHandling.Add(OldBlockHandling0);
            p.Descr.ListBlockHandling.Add(OldBlockHandling1);
            p.Descr.ListBlockHandling.Add(YoungBlockHandling);
            p.Descr.ListBlockHandling.Add(InsBlockHandling);


            // The size manager is set before the AddBasePoint calls, and each call receives it
            // together with a pair of coordinate names. No numeric coordinates appear in this
            // file; every base point is given only by an x name and a y name.
            p.Geo.SizeManager = new SGSMSlab12a();
            // Variable names follow a grid-like pattern, but the coordinate names passed in decide
            // where each point lies. For example, xx10 uses x4/y1 and xx12 uses x4/y3, so the two
            // share an x name. Likewise xx11 and xx21 share x2.
            SGPoint xx00 = p.Geo.AddBasePoint("x1", "y1", p.Geo.SizeManager);
            SGPoint xx10 = p.Geo.AddBasePoint("x4", "y1", p.Geo.SizeManager);
            SGPoint xx01 = p.Geo.AddBasePoint("x1", "y3", p.Geo.SizeManager);
            SGPoint xx11 = p.Geo.AddBasePoint("x2", "y3", p.Geo.SizeManager);
            SGPoint xx12 = p.Geo.AddBasePoint("x4", "y3", p.Geo.SizeManager);
            SGPoint xx21 = p.Geo.AddBasePoint("x2", "y3d", p.Geo.SizeManager);
            SGPoint xx22 = p.Geo.AddBasePoint("x4", "y3d", p.Geo.SizeManager);
            // From here the points use a second set of names, xx1 to xx5 with yy3 to yy6. Points
            // with the same x name, such as xx31 and xx40 on xx1, sit at one x position.
            SGPoint xx31 = p.Geo.AddBasePoint("xx1", "yy3", p.Geo.SizeManager);
            SGPoint xx41 = p.Geo.AddBasePoint("xx2", "yy3", p.Geo.SizeManager);
            SGPoint xx51 = p.Geo.AddBasePoint("xx3", "yy3", p.Geo.SizeManager);
            SGPoint xx61 = p.Geo.AddBasePoint("xx4", "yy3", p.Geo.SizeManager);
            SGPoint xx71 = p.Geo.AddBasePoint("xx5", "yy3", p.Geo.SizeManager);
            SGPoint xx42 = p.Geo.AddBasePoint("xx2", "yy4", p.Geo.SizeManager);
            SGPoint xx52 = p.Geo.AddBasePoint("xx3", "yy4", p.Geo.SizeManager);
            SGPoint xx53 = p.Geo.AddBasePoint("xx3", "yy5", p.Geo.SizeManager);
            // The extra names xx4s and yy5s belong to xx63s and xx64s. xx63s is a corner of
            // block4, block5 and block7, and xx64s of block5 and block7, so changing either
            // reshapes all the blocks that use it.
            SGPoint xx63s = p.Geo.AddBasePoint("xx4s", "yy5", p.Geo.SizeManager);
            SGPoint xx63 = p.Geo.AddBasePoint("xx4", "yy5", p.Geo.SizeManager);
            SGPoint xx73 = p.Geo.AddBasePoint("xx5", "yy5", p.Geo.SizeManager);
            SGPoint xx64s = p.Geo.AddBasePoint("xx4s", "yy5s", p.Geo.SizeManager);
            SGPoint xx74s = p.Geo.AddBasePoint("xx5", "yy5s", p.Geo.SizeManager);
            SGPoint xx40 = p.Geo.AddBasePoint("xx1", "yy6", p.Geo.SizeManager);
            SGPoint xx50 = p.Geo.AddBasePoint("xx2", "yy6", p.Geo.SizeManager);
            SGPoint xx70 = p.Geo.AddBasePoint("xx5", "yy6", p.Geo.SizeManager);

            // AddBlock takes an outline as an ordered corner list, whose consecutive entries form
            // edges and whose last entry joins the first. Every FindBound call below uses the
            // midpoint of two such neighbours, for example xx00 and xx01 here, the first and last
            // entries of block0.
            SGBlock block0 = p.AddBlock(new System.Collections.Generic.List<SGPoint>() { xx00, xx10, xx22, xx21, xx11, xx01 });
            block0.Name.GivenName = Xlator.XI("2f887c3c-9bda-4469-980c-696db2d04ee3", "Mark");
            // Each block is configured through its p.Descr.BlockMapping entry, which is available
            // once AddBlock has returned. The code sets IsYoungConcrete, then Handling, then
            // attaches that same entry to the handling's RefManager; the other seven blocks repeat
            // this order.
            p.Descr.BlockMapping[block0].IsYoungConcrete = false;
            p.Descr.BlockMapping[block0].Handling = GroundBlockHandling;
            p.Descr.BlockMapping[block0].Handling.RefManager.Attach(p.Descr.BlockMapping[block0]);
            // Only the ground block gets an explicit start temperature type, the ground model. The
            // other blocks keep whatever StartTemp their entries already hold.
            p.Descr.BlockMapping[block0].StartTemp.TempType = CDStartTemp.StartTempType.GroundModel;
            // The insulation block is the four-cornered region xx21, xx22, xx12, xx11. It shares
            // xx22–xx21 and xx21–xx11 with block0, and xx11–xx12 with block2.
            SGBlock block1 = p.AddBlock(new System.Collections.Generic.List<SGPoint>() { xx21, xx22, xx12, xx11 });
            block1.Name.GivenName = Xlator.XI("0cea468e-442e-45b2-9d6b-ee145ca3edf4", "Isolering");
            p.Descr.BlockMapping[block1].IsYoungConcrete = false;
            p.Descr.BlockMapping[block1].Handling = InsBlockHandling;
            p.Descr.BlockMapping[block1].Handling.RefManager.Attach(p.Descr.BlockMapping[block1]);
            // block2's run from xx71 back to xx31 is split by xx61, xx51 and xx41 into the
            // stretches it shares with block4 (xx61–xx51), block6 (xx51–xx41) and block3
            // (xx41–xx31). The stretch xx71–xx61 borders no other block.
            SGBlock block2 = p.AddBlock(new System.Collections.Generic.List<SGPoint>() { xx11, xx12, xx71, xx61, xx51, xx41, xx31 });
            block2.Name.GivenName = Xlator.XI("81cf2dce-e1b6-4c75-8529-08db1f5548b1", "Platta på mark");
            p.Descr.BlockMapping[block2].IsYoungConcrete = false;
            p.Descr.BlockMapping[block2].Handling = OldBlockHandling;
            p.Descr.BlockMapping[block2].Handling.RefManager.Attach(p.Descr.BlockMapping[block2]);
            // block3 shares xx31–xx41 with block2, xx41–xx42 with block6 and xx42–xx50 with
            // block7. Its remaining edges, xx50–xx40 and xx40–xx31, are the ones given
            // weather-linked handlings below.
            SGBlock block3 = p.AddBlock(new System.Collections.Generic.List<SGPoint>() { xx31, xx41, xx42, xx50, xx40 });
            block3.Name.GivenName = Xlator.XI("a01c221e-5d7a-4162-a39d-88f117b70efc", "Skalmur, yttre skal");
            p.Descr.BlockMapping[block3].IsYoungConcrete = false;
            p.Descr.BlockMapping[block3].Handling = OldBlockHandling0;
            p.Descr.BlockMapping[block3].Handling.RefManager.Attach(p.Descr.BlockMapping[block3]);
            // block4 shares xx51–xx61 with block2, xx51–xx52 with block6, xx52–xx53 and xx53–xx63s
            // with block7, and xx63–xx63s with block5.
            SGBlock block4 = p.AddBlock(new System.Collections.Generic.List<SGPoint>() { xx51, xx61, xx63, xx63s, xx53, xx52 });
            block4.Name.GivenName = Xlator.XI("bca46a04-b4c7-43e2-b2e1-269c22605cbc", "Skalmur, inre skal");
            p.Descr.BlockMapping[block4].IsYoungConcrete = false;
            // block3 and block4 reuse OldBlockHandling0, so two block entries end up attached to
            // it.
            p.Descr.BlockMapping[block4].Handling = OldBlockHandling0;
            p.Descr.BlockMapping[block4].Handling.RefManager.Attach(p.Descr.BlockMapping[block4]);
            // block5 meets block4 along xx63s–xx63 and block7 along xx63s–xx64s and xx64s–xx74s.
            SGBlock block5 = p.AddBlock(new System.Collections.Generic.List<SGPoint>() { xx63s, xx63, xx73, xx74s, xx64s });
            block5.Name.GivenName = Xlator.XI("0ad12749-744e-4f92-8c86-cad4c8a0d608", "Plattbärlag");
            p.Descr.BlockMapping[block5].IsYoungConcrete = false;
            p.Descr.BlockMapping[block5].Handling = OldBlockHandling1;
            p.Descr.BlockMapping[block5].Handling.RefManager.Attach(p.Descr.BlockMapping[block5]);
            // IsYoungConcrete is true only for block6 and block7, the two blocks that also receive
            // the moving-boundary handling further down.
            SGBlock block6 = p.AddBlock(new System.Collections.Generic.List<SGPoint>() { xx41, xx51, xx52, xx42 });
            block6.Name.GivenName = Xlator.XI("a169ec94-3681-4498-965e-67bb640918de", "Pågjutning del 1");
            p.Descr.BlockMapping[block6].IsYoungConcrete = true;
            p.Descr.BlockMapping[block6].Handling = YoungBlockHandling;
            p.Descr.BlockMapping[block6].Handling.RefManager.Attach(p.Descr.BlockMapping[block6]);
            // block7 has eight corners and meets block6 at xx42–xx52, block3 at xx42–xx50, block4
            // at xx52–xx53 and xx53–xx63s, and block5 at xx63s–xx64s and xx64s–xx74s. Only
            // xx74s–xx70 and xx70–xx50 border no other block.
            SGBlock block7 = p.AddBlock(new System.Collections.Generic.List<SGPoint>() { xx42, xx52, xx53, xx63s, xx64s, xx74s, xx70, xx50 });
            block7.Name.GivenName = Xlator.XI("e4c65d22-1f34-4c39-b73d-c19c182d1b8b", "Pågjutning del 2");
            p.Descr.BlockMapping[block7].IsYoungConcrete = true;
            p.Descr.BlockMapping[block7].Handling = YoungBlockHandling;
            p.Descr.BlockMapping[block7].Handling.RefManager.Attach(p.Descr.BlockMapping[block7]);


            // Twenty point channels are placed by pairs of coordinate names, mx1 to mx6 and my1 to
            // my8. The nine on my1 to my3 form the first comparison group below, the eight that
            // follow form the second, and the three on mx6 form the third.
            SGMeasurementChannel chBl10 = p.AddChannel("mx1", "my1", Xlator.XI("fcc0b535-ac0e-43c7-af28-45eebbcc2d74", "Nedre vänster del 1 ung betong"));
            SGMeasurementChannel chBl20 = p.AddChannel("mx2", "my1", Xlator.XI("2026100a-ed79-4335-8732-2ab9aeb25051", "Nedre mitten del 1 ung betong"));
            SGMeasurementChannel chBl30 = p.AddChannel("mx3", "my1", Xlator.XI("6afe6e2e-e38d-44e7-988a-0131ee451218", "Nedre höger del 1 ung betong"));
            SGMeasurementChannel chBl11 = p.AddChannel("mx1", "my2", Xlator.XI("99be9da7-2d5e-4754-b11e-88e9dcdf8a18", "Mitten vänstra del 1 ung betong"));
            SGMeasurementChannel chBl21 = p.AddChannel("mx2", "my2", Xlator.XI("a83a1342-967d-47b7-9787-40293cfaa7de", "Mitten mitten del 1 ung betong"));
            SGMeasurementChannel chBl31 = p.AddChannel("mx3", "my2", Xlator.XI("147e909f-33ed-4ded-b5f3-eab3120cc1f0", "Mitten högra del 1 ung betong"));
            SGMeasurementChannel chBl12 = p.AddChannel("mx1", "my3", Xlator.XI("ed835274-c810-4347-93ab-e3ba36a258ac", "Övre vänster del 1 ung betong"));
            SGMeasurementChannel chBl22 = p.AddChannel("mx2", "my3", Xlator.XI("7ac39af9-aa41-422b-b509-d72e396c9e86", "Övre mitten del 1 ung betong"));
            SGMeasurementChannel chBl32 = p.AddChannel("mx3", "my3", Xlator.XI("d0f34c7a-afde-4d95-9ffa-65b4eea9b78d", "Övre höger del 1 ung betong"));
            // From here the channels belong to the second group. mx1 is reused at my4, my5 and
            // my8, so several channels share an x position.
            SGMeasurementChannel chBl103 = p.AddChannel("mx1", "my4", Xlator.XI("ee561d25-0d5d-427f-bb3f-bf6a8b142824", "Nedre snitt vänster del 2 ung betong"));
            SGMeasurementChannel chBl113 = p.AddChannel("mx2", "my4", Xlator.XI("b804cbbf-7f88-4780-9d6c-7a2543bce332", "Nedre snitt mitten del 2 ung betong"));
            SGMeasurementChannel chBl123 = p.AddChannel("mx3", "my4", Xlator.XI("525c0fad-8593-4524-97c2-29979150f1f7", "Nedre snitt höger del 2 ung betong"));
            SGMeasurementChannel chBl103x = p.AddChannel("mx1", "my5", Xlator.XI("431352b7-1076-4ea5-aaf4-55986cbee052", "Hörnet nedre yttre ung betong"));
            SGMeasurementChannel chBl123x = p.AddChannel("mx4", "my5", Xlator.XI("b7cd6ea5-abdb-477e-a1b7-ba9dd1655161", "Hörnet nedre inre ung betong"));
            SGMeasurementChannel chBl103b = p.AddChannel("mx1", "my8", Xlator.XI("e9252d4c-18aa-42ac-b23b-9924eb4ffef6", "Hörnet mittsnitt yttre ung betong"));
            SGMeasurementChannel chBl113x = p.AddChannel("mx5", "my6", Xlator.XI("d694b56f-6e84-48c5-b441-842231c91d3f", "Hörnet inre snitt överst ung betong"));
            SGMeasurementChannel chBl123b = p.AddChannel("mx5", "my8", Xlator.XI("00bb2b29-f651-44e8-aea5-67e7730b7452", "Hörnet inre snitt underst ung betong"));
            SGMeasurementChannel chBl133x = p.AddChannel("mx6", "my6", Xlator.XI("f1bc9c39-9212-4fdf-85c9-2aaa055506dd", "Högra snitt undre del 2 ung betong"));
            SGMeasurementChannel chBl133 = p.AddChannel("mx6", "my7", Xlator.XI("4e1657a4-8dd8-4da1-8141-3fc95279744a", "Högra snitt mitten del 2 ung betong"));
            SGMeasurementChannel chBl133b = p.AddChannel("mx6", "my8", Xlator.XI("68ff14c4-ed61-45c1-9d2d-fabdd22c13ef", "Högra snitt övre del 2 ung betong"));
            // The air channel has a type instead of a position. It appears in each of the three
            // temperature comparison diagrams and in none of the maturity or strength ones.
            SGMeasurementChannel chAir = p.AddChannel(SGMeasurementChannel.TypeEnum.Air, Xlator.XI("3dfb5605-95f4-45f3-b645-4f9f705fc35b", "Luft"));

            // Edges are found by giving the block a probe point and a tolerance of 0.0005. The
            // probe is the midpoint of two adjacent corners: for corners at (0, 0) and (2, 0) it
            // is (1, 0). Moving a corner therefore moves the probe with it, and no separate lookup
            // needs changing.
            SGBlockBound bload0 = block0.FindBound((xx10 + xx00) / 2, 0.0005);
            bload0.Name.GivenName = Xlator.XI("74dcf673-8fb1-4b71-9f4c-3cc4592312fb", "Undre snitt");
            // BoundMapping turns the geometric edge into its description entry. Then come the same
            // three steps as for blocks: BoundType NORMAL, Handling, and an Attach to that
            // handling's RefManager.
            CDBlockBound boundIns0x0 = p.Descr.BlockMapping[block0].BoundMapping[bload0];
            boundIns0x0.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            boundIns0x0.Handling = MarkNon0;
            MarkNon0.RefManager.Attach(boundIns0x0);

            // block0's edges xx00–xx01 and xx10–xx22 are only named; their bound type and handling
            // are not set here.
            bload0 = block0.FindBound((xx00 + xx01) / 2, 0.0005);
            bload0.Name.GivenName = Xlator.XI("03e2e977-c0b0-47f6-8d64-1b48ea3c12ee", "Vänster snitt");

            bload0 = block0.FindBound((xx10 + xx22) / 2, 0.0005);
            bload0.Name.GivenName = Xlator.XI("bae970f8-ea70-411b-9701-1ec7debc0e93", "Höger snitt");

            bload0 = block0.FindBound((xx01 + xx11) / 2, 0.0005);
            bload0.Name.GivenName = Xlator.XI("4813c01d-e4f4-4e2d-9fd0-9fc291e11292", "Ovansida");
            CDBlockBound boundIns0x0y = p.Descr.BlockMapping[block0].BoundMapping[bload0];
            boundIns0x0y.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            boundIns0x0y.Handling = MarkTopYC0;
            MarkTopYC0.RefManager.Attach(boundIns0x0y);

            // block1's edge xx12–xx22 is only named, and it is the only edge of block1 looked up
            // at all.
            SGBlockBound bload1 = block1.FindBound((xx12 + xx22) / 2, 0.0005);
            bload1.Name.GivenName = Xlator.XI("3ef0e941-3881-4956-9fe0-725e54d203a1", "Höger snitt");
            // xx41–xx51 is block2's stretch shared with block6, and it receives the top-side
            // handling InsulPlasticTop0 on block2's entry.
            bload0 = block2.FindBound((xx41 + xx51) / 2, 0.0005);
            bload0.Name.GivenName = Xlator.XI("9f193652-55df-44c8-a089-97df00733641", "Ovansida inre");
            CDBlockBound boundIns2x0y = p.Descr.BlockMapping[block2].BoundMapping[bload0];
            boundIns2x0y.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            boundIns2x0y.Handling = InsulPlasticTop0;
            InsulPlasticTop0.RefManager.Attach(boundIns2x0y);

            // xx61–xx71 borders no other block and gets the same handling as the stretch above.
            bload0 = block2.FindBound((xx61 + xx71) / 2, 0.0005);
            bload0.Name.GivenName = Xlator.XI("78dd08a0-354f-4d94-bc52-d66f6e607dea", "Ovansida höger");
            CDBlockBound boundIns2x0y0 = p.Descr.BlockMapping[block2].BoundMapping[bload0];
            boundIns2x0y0.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            boundIns2x0y0.Handling = InsulPlasticTop0;
            InsulPlasticTop0.RefManager.Attach(boundIns2x0y0);


            // Each edge given the display name "Höger snitt" (on block0, block1, block2, block5
            // and block7) is only named, never assigned a handling.
            bload0 = block2.FindBound((xx12 + xx71) / 2, 0.0005);
            bload0.Name.GivenName = Xlator.XI("65475ad5-056d-4be8-b724-dc82b1d9de8e", "Höger snitt");

            // block2's edge xx11–xx31 gets ConstRight0, the handling also used for block3's edge
            // xx31–xx40 next.
            bload0 = block2.FindBound((xx11 + xx31) / 2, 0.0005);
            bload0.Name.GivenName = Xlator.XI("8c7f6818-0cef-4ffd-96d5-a5ab7d75596d", "Vänster sida");
            CDBlockBound boundIns2x2 = p.Descr.BlockMapping[block2].BoundMapping[bload0];
            boundIns2x2.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            boundIns2x2.Handling = ConstRight0;
            ConstRight0.RefManager.Attach(boundIns2x2);

            // The variable bload3 is reused later for several block5 and block6 edges; each reuse
            // looks up a new edge before the entry is read.
            SGBlockBound bload3 = block3.FindBound((xx31 + xx40) / 2, 0.0005);
            bload3.Name.GivenName = Xlator.XI("4e37491f-2ca2-4159-84e7-725bb08d0af2", "Vänster sida");
            CDBlockBound boundIns3x2 = p.Descr.BlockMapping[block3].BoundMapping[bload3];
            boundIns3x2.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            boundIns3x2.Handling = ConstRight0;
            ConstRight0.RefManager.Attach(boundIns3x2);

            // This edge and the next are the two parts of block3 that face the young blocks,
            // xx41–xx42 against block6 and xx42–xx50 against block7. Both use InsulPlasticInner0.
            SGBlockBound bload3x0 = block3.FindBound((xx41 + xx42) / 2, 0.0005);
            bload3x0.Name.GivenName = Xlator.XI("4fa7ed9d-a3ef-4fce-80ec-b5f5ecf7454b", "Höger sida nedre");
            CDBlockBound boundIns3x0 = p.Descr.BlockMapping[block3].BoundMapping[bload3x0];
            boundIns3x0.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            boundIns3x0.Handling = InsulPlasticInner0;
            InsulPlasticInner0.RefManager.Attach(boundIns3x0);

            SGBlockBound bload3x1 = block3.FindBound((xx42 + xx50) / 2, 0.0005);
            bload3x1.Name.GivenName = Xlator.XI("24ed96f1-04a0-48e6-ad57-6041a8e4c320", "Höger sida övre");
            CDBlockBound boundIns3x1 = p.Descr.BlockMapping[block3].BoundMapping[bload3x1];
            boundIns3x1.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            boundIns3x1.Handling = InsulPlasticInner0;
            InsulPlasticInner0.RefManager.Attach(boundIns3x1);

            // block3's edge xx40–xx50 borders no other block and gets InsulPlasticTop0.
            SGBlockBound bload3x2 = block3.FindBound((xx40 + xx50) / 2, 0.0005);
            bload3x2.Name.GivenName = Xlator.XI("55237b0f-3998-4239-9c3a-bcd05d8acf02", "Ovansida");
            CDBlockBound boundIns3x2x2 = p.Descr.BlockMapping[block3].BoundMapping[bload3x2];
            boundIns3x2x2.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            boundIns3x2x2.Handling = InsulPlasticTop0;
            InsulPlasticTop0.RefManager.Attach(boundIns3x2x2);

            // block4 repeats the pattern from block3: xx51–xx52 faces block6 and xx52–xx53 faces
            // block7, and both get InsulPlasticInner0.
            SGBlockBound bload3x3 = block4.FindBound((xx51 + xx52) / 2, 0.0005);
            bload3x3.Name.GivenName = Xlator.XI("798525fb-ee82-4f23-943e-0f7c89f6aa09", "Vänster sida nedre del");
            CDBlockBound boundIns3x3 = p.Descr.BlockMapping[block4].BoundMapping[bload3x3];
            boundIns3x3.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            boundIns3x3.Handling = InsulPlasticInner0;
            InsulPlasticInner0.RefManager.Attach(boundIns3x3);

            SGBlockBound bload3x4 = block4.FindBound((xx52 + xx53) / 2, 0.0005);
            bload3x4.Name.GivenName = Xlator.XI("f84e3345-707e-49c8-9024-80c16c1329ba", "Vänster sida övre del");
            CDBlockBound boundIns3x4 = p.Descr.BlockMapping[block4].BoundMapping[bload3x4];
            boundIns3x4.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            boundIns3x4.Handling = InsulPlasticInner0;
            InsulPlasticInner0.RefManager.Attach(boundIns3x4);

            // xx53–xx63s is shared with block7 and gets InsulPlasticTop0.
            SGBlockBound bload3x5 = block4.FindBound((xx53 + xx63s) / 2, 0.0005);
            bload3x5.Name.GivenName = Xlator.XI("eb2432d6-bb6c-4bb6-afea-d7fe196640c3", "Ovansida");
            CDBlockBound boundIns3x5 = p.Descr.BlockMapping[block4].BoundMapping[bload3x5];
            boundIns3x5.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            boundIns3x5.Handling = InsulPlasticTop0;
            InsulPlasticTop0.RefManager.Attach(boundIns3x5);

            // xx61–xx63 borders no other block, and it is the only edge using ConstLeft0.
            SGBlockBound bload3x6 = block4.FindBound((xx61 + xx63) / 2, 0.0005);
            bload3x6.Name.GivenName = Xlator.XI("61f216c2-de08-4e4a-9d6a-107feb2f73d5", "Höger sida");
            CDBlockBound boundIns3x6 = p.Descr.BlockMapping[block4].BoundMapping[bload3x6];
            boundIns3x6.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            boundIns3x6.Handling = ConstLeft0;
            ConstLeft0.RefManager.Attach(boundIns3x6);

            // block5's edge xx73–xx74s is only named.
            SGBlockBound bload4 = block5.FindBound((xx73 + xx74s) / 2, 0.0005);
            bload4.Name.GivenName = Xlator.XI("b578072f-2555-4279-aceb-0f827b0c0825", "Höger snitt");

            // Both block5 edges that border block7, xx63s–xx64s here and xx64s–xx74s next, get
            // InsulPlasticTop0.
            bload3 = block5.FindBound((xx63s + xx64s) / 2, 0.0005);
            bload3.Name.GivenName = Xlator.XI("769cb0c2-2512-402c-86b6-0a95ab129b93", "Vänster sida");
            CDBlockBound boundIns5x3 = p.Descr.BlockMapping[block5].BoundMapping[bload3];
            boundIns5x3.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            boundIns5x3.Handling = InsulPlasticTop0;
            InsulPlasticTop0.RefManager.Attach(boundIns5x3);

            bload3 = block5.FindBound((xx64s + xx74s) / 2, 0.0005);
            bload3.Name.GivenName = Xlator.XI("74a2f639-bcf5-441d-b545-90d42a114d71", "Ovansida");
            CDBlockBound boundIns5x3x3 = p.Descr.BlockMapping[block5].BoundMapping[bload3];
            boundIns5x3x3.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            boundIns5x3x3.Handling = InsulPlasticTop0;
            InsulPlasticTop0.RefManager.Attach(boundIns5x3x3);

            // xx63–xx73 belongs to block5 alone, and it is the only edge using ConstBot0.
            bload3 = block5.FindBound((xx63 + xx73) / 2, 0.0005);
            bload3.Name.GivenName = Xlator.XI("eb92a944-9c6a-4284-9fa8-6acb00915b81", "Undersida");
            CDBlockBound boundIns5x3x3x3 = p.Descr.BlockMapping[block5].BoundMapping[bload3];
            boundIns5x3x3x3.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            boundIns5x3x3x3.Handling = ConstBot0;
            ConstBot0.RefManager.Attach(boundIns5x3x3x3);

            // The shared edge xx42–xx52 is looked up from block6, so OldWallTop is set on block6's
            // BoundMapping entry. block7's entry for the same edge is not touched.
            bload3 = block6.FindBound((xx42 + xx52) / 2, 0.0005);
            bload3.Name.GivenName = Xlator.XI("897c1a5d-2c1f-46f8-84e0-a2f96a892148", "Ovansida ung betong");

            CDBlockBound boundIns6x3x3x3 = p.Descr.BlockMapping[block6].BoundMapping[bload3];
            boundIns6x3x3x3.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            boundIns6x3x3x3.Handling = OldWallTop;
            OldWallTop.RefManager.Attach(boundIns6x3x3x3);

            // Each young block's MovingBound entry gets the shared moving-boundary handling and is
            // attached to it. After block7 is done, that handling has two MovingBound entries
            // attached.
            p.Descr.BlockMapping[block6].MovingBound.Handling = OldConcreteMovingBoundHandling;
            OldConcreteMovingBoundHandling.RefManager.Attach(p.Descr.BlockMapping[block6].MovingBound);
            // block7's edges with no neighbouring block: xx74s–xx70 is only named, and xx50–xx70
            // gets OldSlabTop.
            SGBlockBound bload7 = block7.FindBound((xx74s + xx70) / 2, 0.0005);
            bload7.Name.GivenName = Xlator.XI("d7ffd22c-6b10-432e-973a-b8f4d4a0e50b", "Höger snitt");

            bload7 = block7.FindBound((xx50 + xx70) / 2, 0.0005);
            bload7.Name.GivenName = Xlator.XI("ab916f36-0a1b-480c-b8ef-b40a0c5676c4", "Ovansida ung betong");
            CDBlockBound boundIns7x1 = p.Descr.BlockMapping[block7].BoundMapping[bload7];
            boundIns7x1.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            boundIns7x1.Handling = OldSlabTop;
            OldSlabTop.RefManager.Attach(boundIns7x1);

            // Second attachment to the moving-boundary handling; with it, the TempDiff of 5 set at
            // the top applies to both young blocks.
            p.Descr.BlockMapping[block7].MovingBound.Handling = OldConcreteMovingBoundHandling;
            OldConcreteMovingBoundHandling.RefManager.Attach(p.Descr.BlockMapping[block7].MovingBound);
            // These calls come after every block, edge and moving bound above has been configured,
            // so they work on the finished description. MeshSize.Analyze receives p.Descr itself.
            p.Descr.RecalcFilling();
            p.Descr.CheckBoundVisibility(false);
            p.MeshSize.Analyze(p.Descr);

            // Result definitions refer to blocks and channels created above, so they must stay
            // after the geometry. First come four definitions that take no block or channel.
            p.Results.AddDiagDef(new RSMeshDiagDef());
            p.Results.AddDiagDef(new RSEventListDef());
            p.Results.AddDiagDef(new RSEarlyFreezingMapDef());
            p.Results.AddDiagDef(new RSTMaxExceededMapDef());
            // Three animated color maps, one each for temperature, maturity and strength, all from
            // the heat computation.
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("92f1b373-c844-4d0d-b8b0-c15f9cc0fd35", "Animerad färgkarta"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat));
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("43753cec-44ea-4386-a2f5-cf6d1b4b560d", "Animerad färgkarta"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat));
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("24885c01-acc2-4725-b52c-7b9395ba44b6", "Animerad färgkarta"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat));
            // For each listed block there is one definition without a selector, one with Min and
            // one with Max. Four blocks (6, 7, 5 and 2) give twelve definitions; blocks 0, 1, 3
            // and 4 are not plotted.
            RSCurveDiagDef curveT = new RSCurveDiagDef(Xlator.XI("3dbba1a0-0c2d-48b6-9733-db4d29946a9a", "Blockens min/max/medel"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            curveT.ListDefs.Add(new RSBlockCurveDef(block6));
            curveT.ListDefs.Add(new RSBlockCurveDef(block6, RSMinMaxAveEnum.Min));
            curveT.ListDefs.Add(new RSBlockCurveDef(block6, RSMinMaxAveEnum.Max));
            curveT.ListDefs.Add(new RSBlockCurveDef(block7));
            curveT.ListDefs.Add(new RSBlockCurveDef(block7, RSMinMaxAveEnum.Min));
            curveT.ListDefs.Add(new RSBlockCurveDef(block7, RSMinMaxAveEnum.Max));
            curveT.ListDefs.Add(new RSBlockCurveDef(block5));
            curveT.ListDefs.Add(new RSBlockCurveDef(block5, RSMinMaxAveEnum.Min));
            curveT.ListDefs.Add(new RSBlockCurveDef(block5, RSMinMaxAveEnum.Max));
            curveT.ListDefs.Add(new RSBlockCurveDef(block2));
            curveT.ListDefs.Add(new RSBlockCurveDef(block2, RSMinMaxAveEnum.Min));
            curveT.ListDefs.Add(new RSBlockCurveDef(block2, RSMinMaxAveEnum.Max));
            p.Results.AddDiagDef(curveT);
            // The maturity and strength block curves cover only the two young-concrete blocks,
            // with six definitions each.
            RSCurveDiagDef curveM = new RSCurveDiagDef(Xlator.XI("738a445e-8360-40a2-b04f-cf22c6e5793d", "Blockens min/max/medel"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            curveM.ListDefs.Add(new RSBlockCurveDef(block6));
            curveM.ListDefs.Add(new RSBlockCurveDef(block6, RSMinMaxAveEnum.Min));
            curveM.ListDefs.Add(new RSBlockCurveDef(block6, RSMinMaxAveEnum.Max));
            curveM.ListDefs.Add(new RSBlockCurveDef(block7));
            curveM.ListDefs.Add(new RSBlockCurveDef(block7, RSMinMaxAveEnum.Min));
            curveM.ListDefs.Add(new RSBlockCurveDef(block7, RSMinMaxAveEnum.Max));
            p.Results.AddDiagDef(curveM);
            // Same blocks and order as the maturity curves; only the result value type changes.
            RSCurveDiagDef curveR = new RSCurveDiagDef(Xlator.XI("c8ee9d64-b244-412b-89b4-4d3a81e6d2f4", "Blockens min/max/medel"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
            curveR.ListDefs.Add(new RSBlockCurveDef(block6));
            curveR.ListDefs.Add(new RSBlockCurveDef(block6, RSMinMaxAveEnum.Min));
            curveR.ListDefs.Add(new RSBlockCurveDef(block6, RSMinMaxAveEnum.Max));
            curveR.ListDefs.Add(new RSBlockCurveDef(block7));
            curveR.ListDefs.Add(new RSBlockCurveDef(block7, RSMinMaxAveEnum.Min));
            curveR.ListDefs.Add(new RSBlockCurveDef(block7, RSMinMaxAveEnum.Max));
            p.Results.AddDiagDef(curveR);

            // Each channel is listed twice, once with the one-argument constructor and once with
            // true as second argument, so both curves for a channel sit next to each other. Group
            // one has nine channels plus air: 9 × 2 + 1 = 19 definitions.
            RSCurveDiagDef curveTM = new RSCurveDiagDef(Xlator.XI("d72cab84-2520-4af9-9ea0-e2ea344b34bd", "Mätdata jmf. simulering del 1"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            curveTM.ListDefs.Add(new RSChannelCurveDef(chBl10));
            curveTM.ListDefs.Add(new RSChannelCurveDef(chBl10, true));
            curveTM.ListDefs.Add(new RSChannelCurveDef(chBl20));
            curveTM.ListDefs.Add(new RSChannelCurveDef(chBl20, true));
            curveTM.ListDefs.Add(new RSChannelCurveDef(chBl30));
            curveTM.ListDefs.Add(new RSChannelCurveDef(chBl30, true));
            curveTM.ListDefs.Add(new RSChannelCurveDef(chBl11));
            curveTM.ListDefs.Add(new RSChannelCurveDef(chBl11, true));
            curveTM.ListDefs.Add(new RSChannelCurveDef(chBl21));
            curveTM.ListDefs.Add(new RSChannelCurveDef(chBl21, true));
            curveTM.ListDefs.Add(new RSChannelCurveDef(chBl31));
            curveTM.ListDefs.Add(new RSChannelCurveDef(chBl31, true));
            curveTM.ListDefs.Add(new RSChannelCurveDef(chBl12));
            curveTM.ListDefs.Add(new RSChannelCurveDef(chBl12, true));
            curveTM.ListDefs.Add(new RSChannelCurveDef(chBl22));
            curveTM.ListDefs.Add(new RSChannelCurveDef(chBl22, true));
            curveTM.ListDefs.Add(new RSChannelCurveDef(chBl32));
            curveTM.ListDefs.Add(new RSChannelCurveDef(chBl32, true));
            curveTM.ListDefs.Add(new RSChannelCurveDef(chAir));
            p.Results.AddDiagDef(curveTM);
            // The eight second-group channels plus air give 8 × 2 + 1 = 17 definitions.
            RSCurveDiagDef curveTM2 = new RSCurveDiagDef(Xlator.XI("1bcb32f0-2b64-4d44-8dba-b113ea6f5826", "Mätdata jmf. simulering del 2 ovanför vägg"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            curveTM2.ListDefs.Add(new RSChannelCurveDef(chBl103));
            curveTM2.ListDefs.Add(new RSChannelCurveDef(chBl103, true));
            curveTM2.ListDefs.Add(new RSChannelCurveDef(chBl113));
            curveTM2.ListDefs.Add(new RSChannelCurveDef(chBl113, true));
            curveTM2.ListDefs.Add(new RSChannelCurveDef(chBl123));
            curveTM2.ListDefs.Add(new RSChannelCurveDef(chBl123, true));
            curveTM2.ListDefs.Add(new RSChannelCurveDef(chBl103x));
            curveTM2.ListDefs.Add(new RSChannelCurveDef(chBl103x, true));
            curveTM2.ListDefs.Add(new RSChannelCurveDef(chBl123x));
            curveTM2.ListDefs.Add(new RSChannelCurveDef(chBl123x, true));
            curveTM2.ListDefs.Add(new RSChannelCurveDef(chBl103b));
            curveTM2.ListDefs.Add(new RSChannelCurveDef(chBl103b, true));
            curveTM2.ListDefs.Add(new RSChannelCurveDef(chBl113x));
            curveTM2.ListDefs.Add(new RSChannelCurveDef(chBl113x, true));
            curveTM2.ListDefs.Add(new RSChannelCurveDef(chBl123b));
            curveTM2.ListDefs.Add(new RSChannelCurveDef(chBl123b, true));
            curveTM2.ListDefs.Add(new RSChannelCurveDef(chAir));
            p.Results.AddDiagDef(curveTM2);
            // The three channels on mx6 plus air give 3 × 2 + 1 = 7 definitions.
            RSCurveDiagDef curveTM3 = new RSCurveDiagDef(Xlator.XI("b28c64ae-c5a9-4a93-8c75-7f22b082f5d1", "Mätdata jmf. simulering del 2 höger snitt"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            curveTM3.ListDefs.Add(new RSChannelCurveDef(chBl133x));
            curveTM3.ListDefs.Add(new RSChannelCurveDef(chBl133x, true));
            curveTM3.ListDefs.Add(new RSChannelCurveDef(chBl133));
            curveTM3.ListDefs.Add(new RSChannelCurveDef(chBl133, true));
            curveTM3.ListDefs.Add(new RSChannelCurveDef(chBl133b));
            curveTM3.ListDefs.Add(new RSChannelCurveDef(chBl133b, true));
            curveTM3.ListDefs.Add(new RSChannelCurveDef(chAir));
            p.Results.AddDiagDef(curveTM3);


            // The maturity diagrams repeat the three channel groups in the same order without the
            // air channel, giving 18, 16 and 6 definitions.
            RSCurveDiagDef curveTK = new RSCurveDiagDef(Xlator.XI("38b01bf7-5928-4e77-ad2d-665b58fed33d", "Mätdata jmf. simulering del 1"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            curveTK.ListDefs.Add(new RSChannelCurveDef(chBl10));
            curveTK.ListDefs.Add(new RSChannelCurveDef(chBl10, true));
            curveTK.ListDefs.Add(new RSChannelCurveDef(chBl20));
            curveTK.ListDefs.Add(new RSChannelCurveDef(chBl20, true));
            curveTK.ListDefs.Add(new RSChannelCurveDef(chBl30));
            curveTK.ListDefs.Add(new RSChannelCurveDef(chBl30, true));
            curveTK.ListDefs.Add(new RSChannelCurveDef(chBl11));
            curveTK.ListDefs.Add(new RSChannelCurveDef(chBl11, true));
            curveTK.ListDefs.Add(new RSChannelCurveDef(chBl21));
            curveTK.ListDefs.Add(new RSChannelCurveDef(chBl21, true));
            curveTK.ListDefs.Add(new RSChannelCurveDef(chBl31));
            curveTK.ListDefs.Add(new RSChannelCurveDef(chBl31, true));
            curveTK.ListDefs.Add(new RSChannelCurveDef(chBl12));
            curveTK.ListDefs.Add(new RSChannelCurveDef(chBl12, true));
            curveTK.ListDefs.Add(new RSChannelCurveDef(chBl22));
            curveTK.ListDefs.Add(new RSChannelCurveDef(chBl22, true));
            curveTK.ListDefs.Add(new RSChannelCurveDef(chBl32));
            curveTK.ListDefs.Add(new RSChannelCurveDef(chBl32, true));
            p.Results.AddDiagDef(curveTK);
            // Same eight channels and pairing as the temperature version, minus the air channel.
            RSCurveDiagDef curveTK2 = new RSCurveDiagDef(Xlator.XI("6d9818e0-c1ed-47ea-a787-1488d761ec6c", "Mätdata jmf. simulering del 2 ovanför vägg"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            curveTK2.ListDefs.Add(new RSChannelCurveDef(chBl103));
            curveTK2.ListDefs.Add(new RSChannelCurveDef(chBl103, true));
            curveTK2.ListDefs.Add(new RSChannelCurveDef(chBl113));
            curveTK2.ListDefs.Add(new RSChannelCurveDef(chBl113, true));
            curveTK2.ListDefs.Add(new RSChannelCurveDef(chBl123));
            curveTK2.ListDefs.Add(new RSChannelCurveDef(chBl123, true));
            curveTK2.ListDefs.Add(new RSChannelCurveDef(chBl103x));
            curveTK2.ListDefs.Add(new RSChannelCurveDef(chBl103x, true));
            curveTK2.ListDefs.Add(new RSChannelCurveDef(chBl123x));
            curveTK2.ListDefs.Add(new RSChannelCurveDef(chBl123x, true));
            curveTK2.ListDefs.Add(new RSChannelCurveDef(chBl103b));
            curveTK2.ListDefs.Add(new RSChannelCurveDef(chBl103b, true));
            curveTK2.ListDefs.Add(new RSChannelCurveDef(chBl113x));
            curveTK2.ListDefs.Add(new RSChannelCurveDef(chBl113x, true));
            curveTK2.ListDefs.Add(new RSChannelCurveDef(chBl123b));
            curveTK2.ListDefs.Add(new RSChannelCurveDef(chBl123b, true));
            p.Results.AddDiagDef(curveTK2);
            RSCurveDiagDef curveTK3 = new RSCurveDiagDef(Xlator.XI("e680e300-1b69-40b5-b860-eeb51260e024", "Mätdata jmf. simulering del 2 höger snitt"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            curveTK3.ListDefs.Add(new RSChannelCurveDef(chBl133x));
            curveTK3.ListDefs.Add(new RSChannelCurveDef(chBl133x, true));
            curveTK3.ListDefs.Add(new RSChannelCurveDef(chBl133));
            curveTK3.ListDefs.Add(new RSChannelCurveDef(chBl133, true));
            curveTK3.ListDefs.Add(new RSChannelCurveDef(chBl133b));
            curveTK3.ListDefs.Add(new RSChannelCurveDef(chBl133b, true));
            p.Results.AddDiagDef(curveTK3);


            // The strength diagrams mirror the maturity ones group for group, so any channel added
            // to a group has to be added in all three value types to keep them aligned.
            RSCurveDiagDef curveTT = new RSCurveDiagDef(Xlator.XI("792624cd-7c22-45da-8f54-02131d875946", "Mätdata jmf. simulering del 1"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
            curveTT.ListDefs.Add(new RSChannelCurveDef(chBl10));
            curveTT.ListDefs.Add(new RSChannelCurveDef(chBl10, true));
            curveTT.ListDefs.Add(new RSChannelCurveDef(chBl20));
            curveTT.ListDefs.Add(new RSChannelCurveDef(chBl20, true));
            curveTT.ListDefs.Add(new RSChannelCurveDef(chBl30));
            curveTT.ListDefs.Add(new RSChannelCurveDef(chBl30, true));
            curveTT.ListDefs.Add(new RSChannelCurveDef(chBl11));
            curveTT.ListDefs.Add(new RSChannelCurveDef(chBl11, true));
            curveTT.ListDefs.Add(new RSChannelCurveDef(chBl21));
            curveTT.ListDefs.Add(new RSChannelCurveDef(chBl21, true));
            curveTT.ListDefs.Add(new RSChannelCurveDef(chBl31));
            curveTT.ListDefs.Add(new RSChannelCurveDef(chBl31, true));
            curveTT.ListDefs.Add(new RSChannelCurveDef(chBl12));
            curveTT.ListDefs.Add(new RSChannelCurveDef(chBl12, true));
            curveTT.ListDefs.Add(new RSChannelCurveDef(chBl22));
            curveTT.ListDefs.Add(new RSChannelCurveDef(chBl22, true));
            curveTT.ListDefs.Add(new RSChannelCurveDef(chBl32));
            curveTT.ListDefs.Add(new RSChannelCurveDef(chBl32, true));
            p.Results.AddDiagDef(curveTT);
            // Second strength group, the same eight channels in the same order as the other two
            // second-group diagrams.
            RSCurveDiagDef curveTT2 = new RSCurveDiagDef(Xlator.XI("b91b40c8-78dd-44c3-88c1-003561bbde1e", "Mätdata jmf. simulering del 2 ovanför vägg"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
            curveTT2.ListDefs.Add(new RSChannelCurveDef(chBl103));
            curveTT2.ListDefs.Add(new RSChannelCurveDef(chBl103, true));
            curveTT2.ListDefs.Add(new RSChannelCurveDef(chBl113));
            curveTT2.ListDefs.Add(new RSChannelCurveDef(chBl113, true));
            curveTT2.ListDefs.Add(new RSChannelCurveDef(chBl123));
            curveTT2.ListDefs.Add(new RSChannelCurveDef(chBl123, true));
            curveTT2.ListDefs.Add(new RSChannelCurveDef(chBl103x));
            curveTT2.ListDefs.Add(new RSChannelCurveDef(chBl103x, true));
            curveTT2.ListDefs.Add(new RSChannelCurveDef(chBl123x));
            curveTT2.ListDefs.Add(new RSChannelCurveDef(chBl123x, true));
            curveTT2.ListDefs.Add(new RSChannelCurveDef(chBl103b));
            curveTT2.ListDefs.Add(new RSChannelCurveDef(chBl103b, true));
            curveTT2.ListDefs.Add(new RSChannelCurveDef(chBl113x));
            curveTT2.ListDefs.Add(new RSChannelCurveDef(chBl113x, true));
            curveTT2.ListDefs.Add(new RSChannelCurveDef(chBl123b));
            curveTT2.ListDefs.Add(new RSChannelCurveDef(chBl123b, true));
            p.Results.AddDiagDef(curveTT2);
            RSCurveDiagDef curveTT3 = new RSCurveDiagDef(Xlator.XI("db145c84-2dac-4e28-9037-6d54a1d50257", "Mätdata jmf. simulering del 2 höger snitt"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
            curveTT3.ListDefs.Add(new RSChannelCurveDef(chBl133x));
            curveTT3.ListDefs.Add(new RSChannelCurveDef(chBl133x, true));
            curveTT3.ListDefs.Add(new RSChannelCurveDef(chBl133));
            curveTT3.ListDefs.Add(new RSChannelCurveDef(chBl133, true));
            curveTT3.ListDefs.Add(new RSChannelCurveDef(chBl133b));
            curveTT3.ListDefs.Add(new RSChannelCurveDef(chBl133b, true));
            // With this call, nineteen diagram definitions are registered: four general, three
            // animated maps, three block-curve diagrams and nine channel comparison diagrams.
            p.Results.AddDiagDef(curveTT3);
        }
    }
}

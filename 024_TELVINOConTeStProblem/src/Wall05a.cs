/*
 * Fills a TELVINOProblem2D with the default Wall05a setup in one pass: handling descriptions
 * first, then base points and four blocks, then measurement channels, named block bounds with
 * their handlings, and finally result diagram definitions. Later steps find earlier objects by
 * list position (ListWeather[0], ListBlockHandling[0] to [3]) or through the block, bound and
 * channel variables created earlier, so the order of the steps matters. Whenever a handling is
 * given to a block, a bound, the moving bound or a weather user, the code also calls Attach on
 * that handling's RefManager with the receiving object. Filling, bound visibility and mesh size
 * are worked out only once all blocks and bounds exist.
 */
namespace TELVINO.ConTeSt.Problem
{
    using System.Collections.Generic;

    using TELVINO.ConTeSt.CastingDescription;
    using TELVINO.ConTeSt.MiscNoSer;
    using TELVINO.ConTeSt.Results;
    using TELVINO.ConTeSt.StructureGeometry;

    /// <summary>
    /// Class describing default setup for case Wall05a.
    /// </summary>
    public static class Wall05a
    {
        #region Methods

        /// <summary>
        /// Adds casting description, geometry and results to a problem.
        /// </summary>
        /// <param name="p">The problem.</param>
        public static void Init(TELVINOProblem2D p)
        {
            // The instance is stored on the problem before any entries exist; Add is called on the
            // local tmsy later, while bounds of the top block are being set up.
            TMSymmetry tmsy = new TMSymmetry();
            p.tmSymmetry = tmsy;
            // Handling descriptions
            p.Descr.ListCableHandling.Add(
                new CDCableHandling(
                    Xlator.XI("481a13a1-eb92-4983-a430-331b4a14e15d", "Kabelhantering1")));
            // Exactly one cable handling and one hole handling are added; none of the blocks or
            // bounds below refer to them.
            p.Descr.ListHoleHandling.Add(
                new CDHoleHandling(
                    Xlator.XI("dec3ee8d-d05f-434b-b977-2e2103f19802", "Rörhantering1")));
            // This is the only weather added, so it sits at ListWeather[0], which every
            // weather-dependent boundary handling below reads. p.IsMoist is read once here, when
            // Init runs.
            p.Descr.ListWeather.Add(
                new CDWeather(
                    Xlator.XI("0be440ea-a10c-431f-b56d-376bc37045c6", "Vädret"),
                    p.IsMoist));

            // bd0 is not put on any block bound; it is given to the moving bound of the wall block
            // near the end of the bound setup.
            var bd0 = new CDBdHMoving(Xlator.XI("a32e70ce-2bd8-483e-9fac-d905f34e32e4", "Rörlig gjutrand"))
            {
                TempDiff = 5.0
            };
            // ListBoundHandling gets bd0 to bd7 in the order they are created; bounds reach them
            // through the local variables, not by index.
            p.Descr.ListBoundHandling.Add(bd0);

            // The nested initializer for HTC sets HTC and UseLayers on the object the constructor
            // already created, instead of putting a new one in its place. bd1 is later given only
            // to the lower bound of the ground block.
            var bd1 = new CDBdHConstantNonAir(Xlator.XI("72218d24-a3da-42d7-841c-a8123b3bfdcf", "Mark undre snitt"))
            {
                HTC = { HTC = 1000, UseLayers = false },
                Temp = 6
            };
            p.Descr.ListBoundHandling.Add(bd1);

            // bd2 to bd7 all share the single weather, and each one is attached to that weather's
            // RefManager right after it is created, so the weather has six attached handlings.
            var bd2 = new CDBdHTopYC(Xlator.XI("88202a47-7968-4c30-badb-951c941c5163", "Ovansida ung betong"), false)
            {
                Weather = p.Descr.ListWeather[0]
            };
            p.Descr.ListWeather[0].RefManager.Attach(bd2);
            p.Descr.ListBoundHandling.Add(bd2);

            // bd3, bd4 and bd5 are the same kind as bd2 and differ only in their text; they are
            // later put on the left, middle and right parts of the slab top.
            var bd3 = new CDBdHTopYC(Xlator.XI("bde1aa11-3d93-419c-afa1-8ab8e211c04b", "Ovansida vänster gammal betong"), false)
            {
                Weather = p.Descr.ListWeather[0]
            };
            p.Descr.ListWeather[0].RefManager.Attach(bd3);
            p.Descr.ListBoundHandling.Add(bd3);

            var bd4 = new CDBdHTopYC(Xlator.XI("2c215ba9-e318-48a5-8113-2b9422810090", "Ovansida mitt gammal betong"), false)
            {
                Weather = p.Descr.ListWeather[0]
            };
            p.Descr.ListWeather[0].RefManager.Attach(bd4);
            p.Descr.ListBoundHandling.Add(bd4);

            var bd5 = new CDBdHTopYC(Xlator.XI("f13bf1ea-9ec0-4ed1-aaf7-9e0587eb0a59", "Ovansida höger gammal betong"), false)
            {
                Weather = p.Descr.ListWeather[0]
            };
            p.Descr.ListWeather[0].RefManager.Attach(bd5);
            p.Descr.ListBoundHandling.Add(bd5);

            // bd6 and bd7 are the left and right side handlings of the wall block; both take the
            // same constructor flags.
            var bd6 = new CDBdHVerticalYC(Xlator.XI("4e2cbe85-91ae-4d39-8c79-95bb893410c8", "Vänster sida ung betong"), true, false)
            {
                Weather = p.Descr.ListWeather[0]
            };
            p.Descr.ListWeather[0].RefManager.Attach(bd6);
            p.Descr.ListBoundHandling.Add(bd6);

            var bd7 = new CDBdHVerticalYC(Xlator.XI("7c8ef02b-2b69-4a4d-a270-d435ce752b76", "Höger sida ung betong"), true, false)
            {
                Weather = p.Descr.ListWeather[0]
            };
            p.Descr.ListWeather[0].RefManager.Attach(bd7);
            p.Descr.ListBoundHandling.Add(bd7);

            // The position in ListBlockHandling is what the blocks use: [0] ground, [1] old
            // concrete, [2] young concrete, [3] insulation material. Reordering these four Add
            // calls changes which handling each block gets.
            p.Descr.ListBlockHandling.Add(new CDBlHGround(Xlator.XI("8c8dc514-98a7-4889-9885-411ca007410e", "Mark")));
            p.Descr.ListBlockHandling.Add(new CDBlHOldConcrete(Xlator.XI("c10df4fa-606a-418b-8db2-30b4876a800b", "Gammal betong"), CDSimTypeEnum.Temp));
            p.Descr.ListBlockHandling.Add(new CDBlHYoungConcrete(Xlator.XI("8970e143-778e-4cb6-b956-1d9272596d8c", "Ung betong"), CDSimTypeEnum.Temp));
            p.Descr.ListBlockHandling.Add(new CDBlHInsMtrl(Xlator.XI("d334737f-1618-432d-b310-a981f0cb7c33", "Isolering")));

            // Geometry
            p.Geo.SizeManager = new SGSMWall05a();

            // Points are given by coordinate names, not numbers; the values come from the
            // SGSMWall05a size manager, which must be assigned above before any AddBasePoint call.
            // The pw points share the x1 and x4 names with the pd points, so the outer left and
            // right edges line up.
            SGPoint pw1 = p.Geo.AddBasePoint("x1", "y1", p.Geo.SizeManager);
            SGPoint pw2 = p.Geo.AddBasePoint("x4", "y1", p.Geo.SizeManager);

            SGPoint pw3 = p.Geo.AddBasePoint("x1", "y3", p.Geo.SizeManager);
            SGPoint pw4 = p.Geo.AddBasePoint("x5", "y3", p.Geo.SizeManager);
            SGPoint pw5 = p.Geo.AddBasePoint("x6", "y2", p.Geo.SizeManager);
            SGPoint pw6 = p.Geo.AddBasePoint("x7", "y2", p.Geo.SizeManager);
            SGPoint pw7 = p.Geo.AddBasePoint("x8", "y3", p.Geo.SizeManager);
            SGPoint pw8 = p.Geo.AddBasePoint("x4", "y3", p.Geo.SizeManager);
            SGPoint pw9 = p.Geo.AddBasePoint("x1", "y4", p.Geo.SizeManager);
            SGPoint pw10 = p.Geo.AddBasePoint("x2", "y4", p.Geo.SizeManager);
            SGPoint pw11 = p.Geo.AddBasePoint("x3", "y4", p.Geo.SizeManager);
            SGPoint pw12 = p.Geo.AddBasePoint("x4", "y4", p.Geo.SizeManager);
            SGPoint pw13 = p.Geo.AddBasePoint("x2", "y5", p.Geo.SizeManager);
            SGPoint pw14 = p.Geo.AddBasePoint("x3", "y5", p.Geo.SizeManager);

            // The pd points form a second contour on the y3d and y2d levels, mirroring pw3 to pw8
            // one-to-one (pd1 to pw3, pd2 to pw4 and so on). They form the shared edge between the
            // ground block and the insulation block.
            SGPoint pd1 = p.Geo.AddBasePoint("x1", "y3d", p.Geo.SizeManager);
            SGPoint pd2 = p.Geo.AddBasePoint("x5d", "y3d", p.Geo.SizeManager);
            SGPoint pd3 = p.Geo.AddBasePoint("x6d", "y2d", p.Geo.SizeManager);
            SGPoint pd4 = p.Geo.AddBasePoint("x7d", "y2d", p.Geo.SizeManager);
            SGPoint pd5 = p.Geo.AddBasePoint("x8d", "y3d", p.Geo.SizeManager);
            SGPoint pd6 = p.Geo.AddBasePoint("x4", "y3d", p.Geo.SizeManager);

            // The ground block runs along the y1 row and back along the pd contour from pd6 to
            // pd1; the insulation block lists the same contour from pd1 to pd6, so the shared
            // points are walked in opposite order in the two blocks. BlockMapping is indexed right
            // after AddBlock, so each block's mapping entry is read as soon as the block is added.
            SGBlock bk1 = p.AddBlock(new List<SGPoint> { pw1, pw2, pd6, pd5, pd4, pd3, pd2, pd1 });
            bk1.Name.GivenName = Xlator.XI("3c3d1d80-c68c-41fd-b5bb-7341b7905e58", "Mark");
            p.Descr.BlockMapping[bk1].IsYoungConcrete = false;
            p.Descr.BlockMapping[bk1].Handling = p.Descr.ListBlockHandling[0];
            p.Descr.BlockMapping[bk1].Handling.RefManager.Attach(p.Descr.BlockMapping[bk1]);
            // Only the ground block has its start temperature type changed here; the other blocks
            // keep whatever the mapping holds.
            p.Descr.BlockMapping[bk1].StartTemp.TempType = CDStartTemp.StartTempType.GroundModel;

            // Twelve points: the pd contour below and the pw3 to pw8 contour above, walked back
            // from pw8 to pw3, so this block is the band between the two contours. It takes
            // ListBlockHandling[3], the insulation material.
            SGBlock bk2 = p.AddBlock(new List<SGPoint> { pd1, pd2, pd3, pd4, pd5, pd6, pw8, pw7, pw6, pw5, pw4, pw3 });
            bk2.Name.GivenName = Xlator.XI("4f4b1f17-8a3d-469f-bd34-473d823a5136", "Isolering");
            p.Descr.BlockMapping[bk2].IsYoungConcrete = false;
            p.Descr.BlockMapping[bk2].Handling = p.Descr.ListBlockHandling[3];
            p.Descr.BlockMapping[bk2].Handling.RefManager.Attach(p.Descr.BlockMapping[bk2]);

            // The slab block's lower edge is the pw3 to pw8 contour it shares with the insulation
            // block. Its top runs along y4 and is split at pw10 and pw11, so the part under the
            // wall becomes its own bound.
            SGBlock bk3 = p.AddBlock(new List<SGPoint> { pw3, pw4, pw5, pw6, pw7, pw8, pw12, pw11, pw10, pw9 });
            bk3.Name.GivenName = Xlator.XI("d09070e1-b0cd-4cb2-8b9c-d1eec6f0570b", "Platta på mark");
            p.Descr.BlockMapping[bk3].IsYoungConcrete = false;
            p.Descr.BlockMapping[bk3].Handling = p.Descr.ListBlockHandling[1];
            p.Descr.BlockMapping[bk3].Handling.RefManager.Attach(p.Descr.BlockMapping[bk3]);

            // The wall block's bottom edge pw10 to pw11 is the middle piece of the slab top. It is
            // the only block marked as young concrete, and it takes ListBlockHandling[2].
            SGBlock bk4 = p.AddBlock(new List<SGPoint> { pw10, pw11, pw14, pw13 });
            bk4.Name.GivenName = Xlator.XI("67176518-16dd-4373-ae9d-e7bc59dfad8e", "Vägg");
            p.Descr.BlockMapping[bk4].IsYoungConcrete = true;
            p.Descr.BlockMapping[bk4].Handling = p.Descr.ListBlockHandling[2];
            p.Descr.BlockMapping[bk4].Handling.RefManager.Attach(p.Descr.BlockMapping[bk4]);
            // RecalcFilling near the end of Init runs after this filling type is set.
            p.Descr.BlockMapping[bk4].Filling.Type = CDFillingYC.FillingType.HeightSpeed;

            // Measurement channels
            SGMeasurementChannel c1 = p.AddChannel("mx1", "my1", Xlator.XI("ed7129b5-b125-4abd-b88b-cb173ba0c810", "Nedre vänster ung betong"));
            // Channels c1 to c9 form a 3 by 3 grid of named positions, mx1 to mx3 across and my1
            // to my3 up. The same c variables are used again in the result curves at the end.
            SGMeasurementChannel c2 = p.AddChannel("mx2", "my1", Xlator.XI("16f1d747-516e-489f-94cd-1df14e29450d", "Nedre mitten ung betong"));
            SGMeasurementChannel c3 = p.AddChannel("mx3", "my1", Xlator.XI("7e474dfc-e588-4077-a260-fcfeab94d602", "Nedre höger ung betong"));
            SGMeasurementChannel c4 = p.AddChannel("mx1", "my2", Xlator.XI("656538dc-f4a7-4d4b-9c3a-aa17c6190b8e", "Mitten vänster ung betong"));
            SGMeasurementChannel c5 = p.AddChannel("mx2", "my2", Xlator.XI("492274b5-90e2-484a-b324-cf1d622a262c", "Mitten mitten ung betong"));
            SGMeasurementChannel c6 = p.AddChannel("mx3", "my2", Xlator.XI("b6ea287a-ab1d-4c87-b237-8f4cc5bd0010", "Mitten höger ung betong"));
            SGMeasurementChannel c7 = p.AddChannel("mx1", "my3", Xlator.XI("104a4843-e5b2-4bf6-9258-96a095c4d0db", "Övre vänster ung betong"));
            SGMeasurementChannel c8 = p.AddChannel("mx2", "my3", Xlator.XI("e7eae549-8ecf-438b-88c5-0dbd2d26a8c7", "Övre mitten ung betong"));
            SGMeasurementChannel c9 = p.AddChannel("mx3", "my3", Xlator.XI("be9ab367-f103-47e9-a5b8-ca99a0ee6c3f", "Övre höger ung betong"));
            // The air channel is built from a type only, with no position names, and appears only
            // in the temperature channel diagram.
            SGMeasurementChannel c10 = p.AddChannel(SGMeasurementChannel.TypeEnum.Air, Xlator.XI("31aaed51-0700-4ae1-af9b-f71d72cc2a97", "Luft"));

            // Boundaries
            // bk1
            SGBlockBound bn = bk1.FindBound((pw1 + pw2) / 2, 0.0005);
            // Each bound is found by passing the midpoint of its two end points to FindBound with
            // a tolerance of 0.0005. For example, pw1 and pw2 share y1, so their midpoint lies
            // halfway along the bottom edge of the ground block and selects that edge.
            bn.Name.GivenName = Xlator.XI("0ec52089-3eb4-44a5-a396-4d54292fc1d6", "Undre snitt");
            // This lower bound of the ground block is the only bound given bd1.
            CDBlockBound bi = p.Descr.BlockMapping[bk1].BoundMapping[bn];
            bi.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bi.Handling = bd1;
            bd1.RefManager.Attach(bi);

            // Side bounds of the ground, insulation and slab blocks, and the slab's right cut,
            // only get a name; their BoundType and Handling stay as the mapping set them.
            bn = bk1.FindBound((pw1 + pd1) / 2, 0.0005);
            bn.Name.GivenName = Xlator.XI("5d26dd3f-3581-48c6-9513-a10ae7a27b0e", "Vänster snitt");

            bn = bk1.FindBound((pw2 + pd6) / 2, 0.0005);
            bn.Name.GivenName = Xlator.XI("aa37c191-2231-4846-bffd-501f64c966ec", "Höger snitt");

            // bk2
            bn = bk2.FindBound((pw3 + pd1) / 2, 0.0005);
            bn.Name.GivenName = Xlator.XI("edda1816-d534-4e17-a68b-1d820d410bc4", "Vänster snitt");

            bn = bk2.FindBound((pw8 + pd6) / 2, 0.0005);
            bn.Name.GivenName = Xlator.XI("3bc80c92-6861-4820-b884-a1f71b502c10", "Höger snitt");

            // bk3
            bn = bk3.FindBound((pw3 + pw9) / 2, 0.0005);
            bn.Name.GivenName = Xlator.XI("3c52d681-b919-4f8d-94b8-a9e36a53d948", "Vänster snitt");

            // The three top parts of the slab, pw9 to pw10, pw10 to pw11 and pw11 to pw12, are
            // each found by their own midpoint and get bd3, bd4 and bd5 in turn. The middle part
            // is the edge under the wall block.
            bn = bk3.FindBound((pw9 + pw10) / 2, 0.0005);
            bn.Name.GivenName = Xlator.XI("21c97c41-2c98-4309-b283-f4a2b7aa6bdd", "Ovansida vänster");
            bi = p.Descr.BlockMapping[bk3].BoundMapping[bn];
            bi.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bi.Handling = bd3;
            bd3.RefManager.Attach(bi);

            bn = bk3.FindBound((pw10 + pw11) / 2, 0.0005);
            bn.Name.GivenName = Xlator.XI("12d3dabc-e404-4fbc-9418-2d99de4e911e", "Ovansida mitt");
            bi = p.Descr.BlockMapping[bk3].BoundMapping[bn];
            bi.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bi.Handling = bd4;
            bd4.RefManager.Attach(bi);

            bn = bk3.FindBound((pw11 + pw12) / 2, 0.0005);
            bn.Name.GivenName = Xlator.XI("db8df822-907f-4b86-97e0-ce9e222790bc", "Ovansida höger");
            bi = p.Descr.BlockMapping[bk3].BoundMapping[bn];
            // The right top bound is recorded in the symmetry object with the left and right
            // handlings bd3 and bd5.
            tmsy.Add(bi, bd3, bd5);
            bi.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bi.Handling = bd5;
            bd5.RefManager.Attach(bi);
            tmsy.Add(bi, bd3, bd5);

            bn = bk3.FindBound((pw8 + pw12) / 2, 0.0005);
            bn.Name.GivenName = Xlator.XI("99ee45fe-1af8-4aa0-8646-a93d46f8a729", "Höger snitt");

            // bk4
            bn = bk4.FindBound((pw10 + pw13) / 2, 0.0005);
            // The wall's side bounds run from pw10 to pw13 and from pw11 to pw14, with bd6 on the
            // left and bd7 on the right.
            bn.Name.GivenName = Xlator.XI("837d6375-4985-44b8-8cee-fd2be79092f2", "Vänster sida");
            bi = p.Descr.BlockMapping[bk4].BoundMapping[bn];
            bi.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bi.Handling = bd6;
            bd6.RefManager.Attach(bi);

            bn = bk4.FindBound((pw11 + pw14) / 2, 0.0005);
            bn.Name.GivenName = Xlator.XI("4a754d09-2d2d-4661-8497-53ee57b96952", "Höger sida");
            bi = p.Descr.BlockMapping[bk4].BoundMapping[bn];
            bi.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bi.Handling = bd7;
            bd7.RefManager.Attach(bi);
            // As for the slab top, the right side bound is recorded with its left and right
            // handling pair, here bd6 and bd7.
            tmsy.Add(bi, bd6, bd7);

            bn = bk4.FindBound((pw13 + pw14) / 2, 0.0005);
            // The wall top takes bd2. The wall block's moving bound is not found with FindBound;
            // it is reached through the mapping and given bd0, again with a matching Attach.
            bn.Name.GivenName = Xlator.XI("9a46b065-5848-41ae-a040-9ccc84d73cfe", "Ovansida");
            bi = p.Descr.BlockMapping[bk4].BoundMapping[bn];
            bi.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bi.Handling = bd2;
            bd2.RefManager.Attach(bi);
            p.Descr.BlockMapping[bk4].MovingBound.Handling = bd0;
            bd0.RefManager.Attach(p.Descr.BlockMapping[bk4].MovingBound);

            // Calculate and initiate remaining stuff
            p.Descr.RecalcFilling();
            // These three calls come after every block, handling and bound is set, and before any
            // result definition is added.
            p.Descr.CheckBoundVisibility(false);
            p.MeshSize.Analyze(p.Descr);

            // Add results
            p.Results.AddDiagDef(new RSMeshDiagDef());
            // The mesh, event list, early freezing and maximum temperature diagram definitions
            // take no arguments and refer to no block or channel.
            p.Results.AddDiagDef(new RSEventListDef());
            p.Results.AddDiagDef(new RSEarlyFreezingMapDef());
            p.Results.AddDiagDef(new RSTMaxExceededMapDef());
            // One animated colour map is added for each value type: temperature, maturity and
            // strength, all from the heat computation.
            p.Results.AddDiagDef(
                new RSAnimColorMapDef(
                    Xlator.XI("0968977e-b005-4e89-a75b-bd3569765f08", "Animerad färgkarta"),
                    RSResultValueTypeEnum.Temperature,
                    RSSourceCompTypeEnum.Heat));
            p.Results.AddDiagDef(
                new RSAnimColorMapDef(
                    Xlator.XI("dbe7f1e3-45b3-480b-9c16-c7c4cd23c5f9", "Animerad färgkarta"),
                    RSResultValueTypeEnum.Maturity,
                    RSSourceCompTypeEnum.Heat));
            p.Results.AddDiagDef(
                new RSAnimColorMapDef(
                    Xlator.XI("2c4cc5d6-00d0-41dc-a269-88e09f005463", "Animerad färgkarta"),
                    RSResultValueTypeEnum.Strength,
                    RSSourceCompTypeEnum.Heat));

            // The block min/max/mean temperature diagram has three curves each for the wall and
            // slab blocks; the maturity and strength versions below cover only the wall block.
            RSCurveDiagDef diag = new RSCurveDiagDef(
                Xlator.XI("b59e2f55-dec1-42cc-8e66-3690df294e65", "Blockens min/max/medel"),
                RSResultValueTypeEnum.Temperature,
                RSSourceCompTypeEnum.Heat);
            diag.ListDefs.Add(new RSBlockCurveDef(bk4, RSMinMaxAveEnum.Min));
            diag.ListDefs.Add(new RSBlockCurveDef(bk4, RSMinMaxAveEnum.Max));
            diag.ListDefs.Add(new RSBlockCurveDef(bk4, RSMinMaxAveEnum.Ave));
            diag.ListDefs.Add(new RSBlockCurveDef(bk3, RSMinMaxAveEnum.Min));
            diag.ListDefs.Add(new RSBlockCurveDef(bk3, RSMinMaxAveEnum.Max));
            diag.ListDefs.Add(new RSBlockCurveDef(bk3, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(diag);

            diag = new RSCurveDiagDef(
                Xlator.XI("5d4da5d2-25f8-4de8-bbc4-68d7ebea0036", "Blockens min/max/medel"),
                RSResultValueTypeEnum.Maturity,
                RSSourceCompTypeEnum.Heat);
            diag.ListDefs.Add(new RSBlockCurveDef(bk4, RSMinMaxAveEnum.Min));
            diag.ListDefs.Add(new RSBlockCurveDef(bk4, RSMinMaxAveEnum.Max));
            diag.ListDefs.Add(new RSBlockCurveDef(bk4, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(diag);

            diag = new RSCurveDiagDef(
                Xlator.XI("1e8c6b58-43d5-48b6-bc61-0b33ef73f495", "Blockens min/max/medel"),
                RSResultValueTypeEnum.Strength,
                RSSourceCompTypeEnum.Heat);
            diag.ListDefs.Add(new RSBlockCurveDef(bk4, RSMinMaxAveEnum.Min));
            diag.ListDefs.Add(new RSBlockCurveDef(bk4, RSMinMaxAveEnum.Max));
            diag.ListDefs.Add(new RSBlockCurveDef(bk4, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(diag);

            // Each of c1 to c9 gets two curves, one with the flag false and one with it true, in
            // channel order. Only this temperature diagram also holds the air channel, with a
            // single curve whose flag is false.
            diag = new RSCurveDiagDef(
                Xlator.XI("07195bc6-4819-46c3-84ee-0169a6b2140e", "Mätdata jmf. simulering"),
                RSResultValueTypeEnum.Temperature,
                RSSourceCompTypeEnum.Heat);
            diag.ListDefs.Add(new RSChannelCurveDef(c1, false));
            diag.ListDefs.Add(new RSChannelCurveDef(c1, true));
            diag.ListDefs.Add(new RSChannelCurveDef(c2, false));
            diag.ListDefs.Add(new RSChannelCurveDef(c2, true));
            diag.ListDefs.Add(new RSChannelCurveDef(c3, false));
            diag.ListDefs.Add(new RSChannelCurveDef(c3, true));
            diag.ListDefs.Add(new RSChannelCurveDef(c4, false));
            diag.ListDefs.Add(new RSChannelCurveDef(c4, true));
            diag.ListDefs.Add(new RSChannelCurveDef(c5, false));
            diag.ListDefs.Add(new RSChannelCurveDef(c5, true));
            diag.ListDefs.Add(new RSChannelCurveDef(c6, false));
            diag.ListDefs.Add(new RSChannelCurveDef(c6, true));
            diag.ListDefs.Add(new RSChannelCurveDef(c7, false));
            diag.ListDefs.Add(new RSChannelCurveDef(c7, true));
            diag.ListDefs.Add(new RSChannelCurveDef(c8, false));
            diag.ListDefs.Add(new RSChannelCurveDef(c8, true));
            diag.ListDefs.Add(new RSChannelCurveDef(c9, false));
            diag.ListDefs.Add(new RSChannelCurveDef(c9, true));
            diag.ListDefs.Add(new RSChannelCurveDef(c10, false));
            p.Results.AddDiagDef(diag);

            // Maturity and strength diagrams repeat the same 18 channel curves for c1 to c9,
            // without the air channel.
            diag = new RSCurveDiagDef(
                Xlator.XI("164518c5-fdde-46be-ae99-24d06169fd39", "Mätdata jmf. simulering"),
                RSResultValueTypeEnum.Maturity,
                RSSourceCompTypeEnum.Heat);
            diag.ListDefs.Add(new RSChannelCurveDef(c1, false));
            diag.ListDefs.Add(new RSChannelCurveDef(c1, true));
            diag.ListDefs.Add(new RSChannelCurveDef(c2, false));
            diag.ListDefs.Add(new RSChannelCurveDef(c2, true));
            diag.ListDefs.Add(new RSChannelCurveDef(c3, false));
            diag.ListDefs.Add(new RSChannelCurveDef(c3, true));
            diag.ListDefs.Add(new RSChannelCurveDef(c4, false));
            diag.ListDefs.Add(new RSChannelCurveDef(c4, true));
            diag.ListDefs.Add(new RSChannelCurveDef(c5, false));
            diag.ListDefs.Add(new RSChannelCurveDef(c5, true));
            diag.ListDefs.Add(new RSChannelCurveDef(c6, false));
            diag.ListDefs.Add(new RSChannelCurveDef(c6, true));
            diag.ListDefs.Add(new RSChannelCurveDef(c7, false));
            diag.ListDefs.Add(new RSChannelCurveDef(c7, true));
            diag.ListDefs.Add(new RSChannelCurveDef(c8, false));
            diag.ListDefs.Add(new RSChannelCurveDef(c8, true));
            diag.ListDefs.Add(new RSChannelCurveDef(c9, false));
            diag.ListDefs.Add(new RSChannelCurveDef(c9, true));
            p.Results.AddDiagDef(diag);

            diag = new RSCurveDiagDef(
                Xlator.XI("fb86c690-37fd-416f-9527-7c69587846c4", "Mätdata jmf. simulering"),
                RSResultValueTypeEnum.Strength,
                RSSourceCompTypeEnum.Heat);
            diag.ListDefs.Add(new RSChannelCurveDef(c1, false));
            diag.ListDefs.Add(new RSChannelCurveDef(c1, true));
            diag.ListDefs.Add(new RSChannelCurveDef(c2, false));
            diag.ListDefs.Add(new RSChannelCurveDef(c2, true));
            diag.ListDefs.Add(new RSChannelCurveDef(c3, false));
            diag.ListDefs.Add(new RSChannelCurveDef(c3, true));
            diag.ListDefs.Add(new RSChannelCurveDef(c4, false));
            diag.ListDefs.Add(new RSChannelCurveDef(c4, true));
            diag.ListDefs.Add(new RSChannelCurveDef(c5, false));
            diag.ListDefs.Add(new RSChannelCurveDef(c5, true));
            diag.ListDefs.Add(new RSChannelCurveDef(c6, false));
            diag.ListDefs.Add(new RSChannelCurveDef(c6, true));
            diag.ListDefs.Add(new RSChannelCurveDef(c7, false));
            diag.ListDefs.Add(new RSChannelCurveDef(c7, true));
            diag.ListDefs.Add(new RSChannelCurveDef(c8, false));
            diag.ListDefs.Add(new RSChannelCurveDef(c8, true));
            diag.ListDefs.Add(new RSChannelCurveDef(c9, false));
            diag.ListDefs.Add(new RSChannelCurveDef(c9, true));
            p.Results.AddDiagDef(diag);
        }
        #endregion
    }
}

/*
 * Builds a complete two-dimensional casting problem inside a TELVINOProblem2D: handling objects, a
 * named-coordinate geometry of four blocks, measurement channels and result diagrams. Init runs as
 * one straight sequence, and each stage uses objects that the earlier stages created. Handlings
 * are created first, then points and blocks, then bounds, because each block and each bound is
 * handed one of those handlings. Every Handling or Weather assignment is paired with an Attach
 * call on the assigned object's RefManager. After the description is complete it is recalculated
 * and analysed, and only then are diagram definitions registered against the finished blocks and
 * channels.
 */
using System.Collections.Generic;
using TELVINO.ConTeSt.Problem;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.StructureGeometry;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.Results;

namespace TELVINO.ConTeSt.Problem
{
    /// <summary>
    /// Has no state of its own; Init is its only member and writes everything into the problem
    /// passed to it.
    /// </summary>
    public static class Slab17
    {
        /// <summary>
        /// Everything goes through Add calls on p's lists, so a second call on the same problem
        /// adds a second set of handlings and diagram definitions. The ListWeather[0] lookups below
        /// point at the weather added here only if ListWeather was empty on entry.
        /// </summary>
        public static void Init(TELVINOProblem2D p) {

            // The cable and hole handlings are only added to their lists; nothing later in this
            // method refers to them.
            p.Descr.ListCableHandling.Add(new CDCableHandling(Xlator.XI("25c2feb1-53f7-42fe-8ee0-14cf710fed65", "Kabelhantering1")));
            p.Descr.ListHoleHandling.Add(new CDHoleHandling(Xlator.XI("73deae2b-9bd0-4045-bb47-436cf690b701", "Rörhantering1")));
            // This single weather object, built with p.IsMoist, is later given to all three top
            // and bottom bound handlings.
            p.Descr.ListWeather.Add(new CDWeather(Xlator.XI("4bec7d45-2388-4aff-b850-25550bece490", "Vädret"), p.IsMoist));

            // blokkant gets TempDiff 5 before it is listed. It is used only once, as the handling
            // of the young concrete block's MovingBound.
            CDBdHMoving blokkant = new CDBdHMoving(Xlator.XI("4c49753d-fbaa-49ad-8a7d-54f43deb7691", "Rörlig gjutrand"));
            blokkant.TempDiff = 5;
            p.Descr.ListBoundHandling.Add(blokkant);

            // botten ends up on the outer bottom and both side edges of Bbalk, and on the
            // uncovered bottom parts of both slab blocks.
            CDBdHBottom botten = new CDBdHBottom(Xlator.XI("9f783646-3164-4454-8b9f-2354d8865b66", "Undersida"), false);
            botten.Weather = p.Descr.ListWeather[0];
            // Weather is assigned and the handling is attached to the weather's RefManager as a
            // pair. The same pairing is repeated for every Handling assignment below, so when you
            // edit one side of a pair, keep the other with it.
            p.Descr.ListWeather[0].RefManager.Attach(botten);
            p.Descr.ListBoundHandling.Add(botten);

            // toppung is used on exactly one edge, the top of Bungbetong.
            CDBdHTopYCGlatt toppung = new CDBdHTopYCGlatt(Xlator.XI("0f381e5e-4fe7-4733-b12f-953495687390", "Ovansida ung betong"), false);
            toppung.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(toppung);
            p.Descr.ListBoundHandling.Add(toppung);

            // toppluft covers the middle top segment of Bbalk, both slab tops, and the slab edges
            // at x3 and x4.
            CDBdHTopYC toppluft = new CDBdHTopYC(Xlator.XI("64bec84f-4d88-4974-b483-97b770f490dc", "Ovansida"), false);
            toppluft.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(toppluft);
            p.Descr.ListBoundHandling.Add(toppluft);

            // All three block handlings use CDSimTypeEnum.Temp. baralhg serves only Bbalk, platta
            // is shared by both slab blocks, and ungbetong serves only Bungbetong.
            CDBlHOldConcrete baralhg = new CDBlHOldConcrete(Xlator.XI("9224578f-a2ae-45a4-8eb7-f76c3cc11422", "Gammal betong balk"), CDSimTypeEnum.Temp);
            CDBlHOldConcrete platta = new CDBlHOldConcrete(Xlator.XI("977c9c9c-0c78-4a36-a630-845b0090f1ed", "Gammal betong plattbärlag"), CDSimTypeEnum.Temp);
            CDBlHYoungConcrete ungbetong = new CDBlHYoungConcrete(Xlator.XI("ef075785-8b27-48fc-9a83-e0022dcfee88", "Ung betong"), CDSimTypeEnum.Temp);
            p.Descr.ListBlockHandling.Add(baralhg);
            p.Descr.ListBlockHandling.Add(platta);
            p.Descr.ListBlockHandling.Add(ungbetong);

            // Every AddBasePoint call takes the size manager, so it has to be assigned before the
            // first point is added. Points are placed by coordinate names instead of numbers.
            p.Geo.SizeManager = new SGSMSlab17();

            // Only fourteen points are created: two in row y1, six in y2, four in y3 and two in
            // y4. That is just the corners and edge split points that the four block outlines
            // need.
            SGPoint pX2_Y1 = p.Geo.AddBasePoint("x2", "y1", p.Geo.SizeManager);
            SGPoint pX5_Y1 = p.Geo.AddBasePoint("x5", "y1", p.Geo.SizeManager);

            // Row y2 has six points because the top of Bbalk and the bottoms of both slab blocks
            // meet on it, and each junction needs its own split point.
            SGPoint pX1_Y2 = p.Geo.AddBasePoint("x1", "y2", p.Geo.SizeManager);
            SGPoint pX2_Y2 = p.Geo.AddBasePoint("x2", "y2", p.Geo.SizeManager);
            SGPoint pX3_Y2 = p.Geo.AddBasePoint("x3", "y2", p.Geo.SizeManager);
            SGPoint pX4_Y2 = p.Geo.AddBasePoint("x4", "y2", p.Geo.SizeManager);
            SGPoint pX5_Y2 = p.Geo.AddBasePoint("x5", "y2", p.Geo.SizeManager);
            SGPoint pX6_Y2 = p.Geo.AddBasePoint("x6", "y2", p.Geo.SizeManager);

            SGPoint pX1_Y3 = p.Geo.AddBasePoint("x1", "y3", p.Geo.SizeManager);
            SGPoint pX3_Y3 = p.Geo.AddBasePoint("x3", "y3", p.Geo.SizeManager);
            SGPoint pX4_Y3 = p.Geo.AddBasePoint("x4", "y3", p.Geo.SizeManager);
            SGPoint pX6_Y3 = p.Geo.AddBasePoint("x6", "y3", p.Geo.SizeManager);

            SGPoint pX1_Y4 = p.Geo.AddBasePoint("x1", "y4", p.Geo.SizeManager);
            SGPoint pX6_Y4 = p.Geo.AddBasePoint("x6", "y4", p.Geo.SizeManager);

            // Bbalk runs from x2 to x5 between rows y1 and y2. The points x3 and x4 on its y2 edge
            // split that top edge into three segments, so the middle x3 to x4 piece can later be
            // found and handled as a bound of its own.
            SGBlock Bbalk = p.AddBlock(new List<SGPoint>() { pX2_Y1, pX5_Y1, pX5_Y2, pX4_Y2, pX3_Y2, pX2_Y2});
            Bbalk.Name.GivenName = Xlator.XI("92767be3-1bc4-4e61-be01-81b8c559aa6e", "Betongbalk");
            // The BlockMapping entry is read right after AddBlock, so AddBlock must have created
            // it. Each block then gets its flag, its handling and an Attach, in that order.
            p.Descr.BlockMapping[Bbalk].IsYoungConcrete = false;
            p.Descr.BlockMapping[Bbalk].Handling = baralhg;
            p.Descr.BlockMapping[Bbalk].Handling.RefManager.Attach(p.Descr.BlockMapping[Bbalk]);

            // Bplat1 spans x1 to x3 between y2 and y3. Its bottom is split at x2, so the free part
            // from x1 to x2 is separate from the part from x2 to x3 that lies on Bbalk's top.
            SGBlock Bplat1 = p.AddBlock(new List<SGPoint>() { pX1_Y2, pX2_Y2, pX3_Y2, pX3_Y3, pX1_Y3 });
            Bplat1.Name.GivenName = Xlator.XI("77fd9d1a-9d09-40e5-b58a-52cfdd0007c1", "Vänstra plattbärlag");
            p.Descr.BlockMapping[Bplat1].IsYoungConcrete = false;
            p.Descr.BlockMapping[Bplat1].Handling = platta;
            p.Descr.BlockMapping[Bplat1].Handling.RefManager.Attach(p.Descr.BlockMapping[Bplat1]);

            // Bplat2 mirrors Bplat1 from x4 to x6. Its bottom is split at x5, and the part from x4
            // to x5 coincides with Bbalk's right top segment.
            SGBlock Bplat2 = p.AddBlock(new List<SGPoint>() { pX4_Y2, pX5_Y2, pX6_Y2, pX6_Y3, pX4_Y3 });
            Bplat2.Name.GivenName = Xlator.XI("415e9f44-6e38-4bc8-bf3a-34fe4aa9449a", "Högra plattbärlag");
            p.Descr.BlockMapping[Bplat2].IsYoungConcrete = false;
            p.Descr.BlockMapping[Bplat2].Handling = platta;
            p.Descr.BlockMapping[Bplat2].Handling.RefManager.Attach(p.Descr.BlockMapping[Bplat2]);

            // The outline runs along y3 from x1 to x3 and drops to y2. It crosses x3 to x4 on
            // Bbalk's middle top segment, climbs back to y3 at x4, continues to x6 and closes
            // along y4. The block therefore fills the gap between the slabs and covers both slab
            // tops.
            SGBlock Bungbetong = p.AddBlock(new List<SGPoint>() { pX1_Y3, pX3_Y3, pX3_Y2, pX4_Y2, pX4_Y3, pX6_Y3, pX6_Y4, pX1_Y4 });
            Bungbetong.Name.GivenName = Xlator.XI("aa1472be-fb9e-427c-9248-8716a3e5fafa", "Pågjutning");
            // This is the only block in the problem flagged as young concrete.
            p.Descr.BlockMapping[Bungbetong].IsYoungConcrete = true;
            p.Descr.BlockMapping[Bungbetong].Handling = ungbetong;
            p.Descr.BlockMapping[Bungbetong].Handling.RefManager.Attach(p.Descr.BlockMapping[Bungbetong]);


            // Channels are placed by their own mx/my coordinate names, which are separate from the
            // x/y geometry names. The returned channel objects are reused by the curve diagrams
            // further down.
            SGMeasurementChannel channel11 = p.AddChannel("mx1", "my3", Xlator.XI("b3c43437-3833-4360-9aa6-3c9ac196a2bd", "Vänstra snitt undre ung betong"));
            SGMeasurementChannel channel12 = p.AddChannel("mx1", "my4", Xlator.XI("7ac59032-4455-4b8f-928c-af4a386b5088", "Vänstra snitt mitten ung betong"));
            SGMeasurementChannel channel13 = p.AddChannel("mx1", "my5", Xlator.XI("5040a169-68a9-49ce-abeb-5ef633d10b04", "Vänstra snitt övre ung betong"));
            SGMeasurementChannel channel21 = p.AddChannel("mx2", "my1", Xlator.XI("c6b8f896-97eb-44df-bd06-5fc2685ca677", "Ovanför vägg vänster hörn ung betong"));
            SGMeasurementChannel channel32 = p.AddChannel("mx3", "my2", Xlator.XI("e1208d4c-2f13-4176-bd4b-3b3c3018ee49", "Ovanför vägg mitten undre ung betong"));
            SGMeasurementChannel channel34 = p.AddChannel("mx3", "my4", Xlator.XI("d84425c6-ebcb-4521-9932-1194158fdde6", "Ovanför vägg mitten mitten ung betong"));
            SGMeasurementChannel channel35 = p.AddChannel("mx3", "my5", Xlator.XI("92c0e5b2-10e8-4354-9d5d-d2acf9fc2cb9", "Ovanför vägg mitten övre ung betong"));
            SGMeasurementChannel channel41 = p.AddChannel("mx4", "my1", Xlator.XI("da160b74-2cfd-44c1-ac5a-9e5ddabb9397", "Ovanför vägg höger hörn ung betong"));
            SGMeasurementChannel channel51 = p.AddChannel("mx5", "my3", Xlator.XI("de9c77bf-1d43-430b-933d-ac7ea668e0fa", "Högra snitt undre ung betong"));
            SGMeasurementChannel channel52 = p.AddChannel("mx5", "my4", Xlator.XI("8de71420-f355-4a00-a03c-297d6a1c7156", "Högra snitt mitten ung betong"));
            SGMeasurementChannel channel53 = p.AddChannel("mx5", "my5", Xlator.XI("a486d1c0-985e-4706-99bd-a981ae78c7fe", "Högra snitt övre ung betong"));
            // The air channel has no position. It appears only in the three temperature comparison
            // diagrams, and only with the false flag.
            SGMeasurementChannel channel0 = p.AddChannel(SGMeasurementChannel.TypeEnum.Air, Xlator.XI("20bcaf66-f074-447b-8e94-bd655e90a8bb", "Luft"));

            // Each bound is looked up by the midpoint of two neighbouring outline points, with
            // tolerance 0.0005. For example, (pX2_Y1 + pX5_Y1) / 2 lies on Bbalk's y1 edge, so
            // that whole edge is returned. The bound is named, its CDBlockBound is fetched through
            // BoundMapping, and it gets its type, handling and Attach.
            SGBlockBound bb;
            bb = Bbalk.FindBound((pX2_Y1 + pX5_Y1) / 2, 0.0005);
            bb.Name.GivenName = Xlator.XI("66d14996-9df0-48df-b246-e723b29ce2fb", "Undersida");
            CDBlockBound bdbb;
            bdbb = p.Descr.BlockMapping[Bbalk].BoundMapping[bb];
            bdbb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bdbb.Handling = botten;
            botten.RefManager.Attach(bdbb);
            // Bbalk's left edge, x2 from y1 to y2, gets the same bottom handling as its underside.
            bb = Bbalk.FindBound((pX2_Y1 + pX2_Y2) / 2, 0.0005);
            bb.Name.GivenName = Xlator.XI("b169de82-fa31-42d3-b3a1-6159a2b52126", "Vänster sida");
            bdbb = p.Descr.BlockMapping[Bbalk].BoundMapping[bb];
            bdbb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bdbb.Handling = botten;
            botten.RefManager.Attach(bdbb);
            // Bbalk's right edge at x5 is treated the same way as the left.
            bb = Bbalk.FindBound((pX5_Y1 + pX5_Y2) / 2, 0.0005);
            bb.Name.GivenName = Xlator.XI("8fdeb4a9-ba7f-4faa-b7ed-8e0e093760b9", "Höger sida");
            bdbb = p.Descr.BlockMapping[Bbalk].BoundMapping[bb];
            bdbb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bdbb.Handling = botten;
            botten.RefManager.Attach(bdbb);
            // The midpoint of x3 and x4 selects only the middle top segment, which is the edge
            // shared with Bungbetong's notch. It gets toppluft, and Bbalk's two outer top segments
            // under the slabs get no handling here.
            bb = Bbalk.FindBound((pX3_Y2 + pX4_Y2) / 2, 0.0005);
            bb.Name.GivenName = Xlator.XI("03120a4e-afe9-499d-a95a-5e43ccc5363a", "Ovansida");
            bdbb = p.Descr.BlockMapping[Bbalk].BoundMapping[bb];
            bdbb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bdbb.Handling = toppluft;
            toppluft.RefManager.Attach(bdbb);

            // The x1 edge of Bplat1 is only named; this method sets no type or handling for it.
            bb = Bplat1.FindBound((pX1_Y2 + pX1_Y3) / 2, 0.0005);
            bb.Name.GivenName = Xlator.XI("d2a28b52-5df5-4a7e-972b-21110c81d820", "Vänster snitt");
            // The x3 edge from y2 to y3 faces the left side of Bungbetong's notch.
            bb = Bplat1.FindBound((pX3_Y2 + pX3_Y3) / 2, 0.0005);
            bb.Name.GivenName = Xlator.XI("8378f803-6941-41f9-bf2b-00338b28a753", "Höger sida");
            bdbb = p.Descr.BlockMapping[Bplat1].BoundMapping[bb];
            bdbb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bdbb.Handling = toppluft;
            toppluft.RefManager.Attach(bdbb);
            // Taking the midpoint of x1 and x2 picks the free bottom part, not the part resting on
            // Bbalk.
            bb = Bplat1.FindBound((pX1_Y2 + pX2_Y2) / 2, 0.0005);
            bb.Name.GivenName = Xlator.XI("dd833c20-7c54-4d0f-9535-2254d3a53449", "Undersida");
            bdbb = p.Descr.BlockMapping[Bplat1].BoundMapping[bb];
            bdbb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bdbb.Handling = botten;
            botten.RefManager.Attach(bdbb);
            // The y3 top from x1 to x3 is the edge under Bungbetong.
            bb = Bplat1.FindBound((pX1_Y3 + pX3_Y3) / 2, 0.0005);
            bb.Name.GivenName = Xlator.XI("633d3c02-417d-4069-94e1-8a8fa532ba6c", "Ovansida");
            bdbb = p.Descr.BlockMapping[Bplat1].BoundMapping[bb];
            bdbb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bdbb.Handling = toppluft;
            toppluft.RefManager.Attach(bdbb);

            // Bplat2's x4 edge faces the right side of the notch and mirrors Bplat1's x3 edge.
            bb = Bplat2.FindBound((pX4_Y2 + pX4_Y3) / 2, 0.0005);
            bb.Name.GivenName = Xlator.XI("c1b0abf4-7b0d-4f6a-8ddd-6cc97b37d099", "Vänster sida");
            bdbb = p.Descr.BlockMapping[Bplat2].BoundMapping[bb];
            bdbb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bdbb.Handling = toppluft;
            toppluft.RefManager.Attach(bdbb);
            // The x6 edge is only named, like Bplat1's x1 edge.
            bb = Bplat2.FindBound((pX6_Y2 + pX6_Y3) / 2, 0.0005);
            bb.Name.GivenName = Xlator.XI("409e83f3-99eb-4a99-859e-02ea6efcd33d", "Höger snitt");
            // The midpoint of x5 and x6 picks the bottom part beyond Bbalk.
            bb = Bplat2.FindBound((pX5_Y2 + pX6_Y2) / 2, 0.0005);
            bb.Name.GivenName = Xlator.XI("782bdaba-a8d4-468c-acf9-793d998a4754", "Undersida");
            bdbb = p.Descr.BlockMapping[Bplat2].BoundMapping[bb];
            bdbb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bdbb.Handling = botten;
            botten.RefManager.Attach(bdbb);
            bb = Bplat2.FindBound((pX4_Y3 + pX6_Y3) / 2, 0.0005);
            bb.Name.GivenName = Xlator.XI("1cface96-f1fb-4c14-b664-61452daefa6d", "Ovansida");
            bdbb = p.Descr.BlockMapping[Bplat2].BoundMapping[bb];
            bdbb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bdbb.Handling = toppluft;
            toppluft.RefManager.Attach(bdbb);

            // Only the left, right and top edges of Bungbetong are looked up. Its bottom edges
            // along the slabs and the notch are not touched here.
            bb = Bungbetong.FindBound((pX1_Y3 + pX1_Y4) / 2, 0.0005);
            bb.Name.GivenName = Xlator.XI("c13aae0b-446a-4d21-961b-9cfaf11873e5", "Vänster snitt");
            bb = Bungbetong.FindBound((pX6_Y3 + pX6_Y4) / 2, 0.0005);
            bb.Name.GivenName = Xlator.XI("9d5dd7f4-6ac4-4501-abc2-48fbbb95d656", "Höger snitt");
            // The y4 edge spans the full width from x1 to x6.
            bb = Bungbetong.FindBound((pX1_Y4 + pX6_Y4) / 2, 0.0005);
            bb.Name.GivenName = Xlator.XI("bbd0d12f-5b42-499b-afc0-4925ca6c2569", "Ovansida ung betong");
            bdbb = p.Descr.BlockMapping[Bungbetong].BoundMapping[bb];
            // The top of the young concrete is NORMAL, the same bound type used on every bound
            // set in this method.
            bdbb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bdbb.Handling = toppung;
            toppung.RefManager.Attach(bdbb);
            // MovingBound is a separate member of the block mapping rather than an edge found by
            // FindBound. It is paired with blokkant and its Attach in the same way as the other
            // bounds.
            p.Descr.BlockMapping[Bungbetong].MovingBound.Handling = blokkant;
            blokkant.RefManager.Attach(p.Descr.BlockMapping[Bungbetong].MovingBound);



            // These three calls run after every block, bound and moving-bound assignment, so they
            // see the finished description. MeshSize.Analyze receives that description directly.
            p.Descr.RecalcFilling();
            p.Descr.CheckBoundVisibility(false);
            p.MeshSize.Analyze(p.Descr);


            // These four definitions take no block or channel arguments.
            p.Results.AddDiagDef(new RSMeshDiagDef());
            p.Results.AddDiagDef(new RSEventListDef());
            p.Results.AddDiagDef(new RSEarlyFreezingMapDef());
            p.Results.AddDiagDef(new RSTMaxExceededMapDef());

            // The three animated colour maps share one display text and differ only in result
            // value type: temperature, maturity and strength.
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("bc96bfc4-5a3c-4f43-ba9a-a27bf7564622", "Animerad färgkarta"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat));
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("5dccaee4-f44e-4d86-9d27-9c01a6d0d0a1", "Animerad färgkarta"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat));
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("df5f698e-f3e1-4ee0-bb70-541c95d1aa96", "Animerad färgkarta"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat));

            // One variable c is reused for every curve diagram. Each instance has to be passed to
            // AddDiagDef before c is reassigned, or that diagram is lost.
            RSCurveDiagDef c;
            // 1. Temperatur, uppdelat i min, max och medel, för pågjutning, plattbärlag och balk
            c = new RSCurveDiagDef(Xlator.XI("c06fe3d5-5789-4578-9860-fd746d190289", "Blockens min/max/medel"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            // Each block contributes a Min, Max and Ave curve. This temperature diagram covers all
            // four blocks, while the next two cover Bungbetong only.
            c.ListDefs.Add(new RSBlockCurveDef(Bungbetong, RSMinMaxAveEnum.Min));
            c.ListDefs.Add(new RSBlockCurveDef(Bungbetong, RSMinMaxAveEnum.Max));
            c.ListDefs.Add(new RSBlockCurveDef(Bungbetong, RSMinMaxAveEnum.Ave));
            c.ListDefs.Add(new RSBlockCurveDef(Bplat1, RSMinMaxAveEnum.Min));
            c.ListDefs.Add(new RSBlockCurveDef(Bplat1, RSMinMaxAveEnum.Max));
            c.ListDefs.Add(new RSBlockCurveDef(Bplat1, RSMinMaxAveEnum.Ave));
            c.ListDefs.Add(new RSBlockCurveDef(Bplat2, RSMinMaxAveEnum.Min));
            c.ListDefs.Add(new RSBlockCurveDef(Bplat2, RSMinMaxAveEnum.Max));
            c.ListDefs.Add(new RSBlockCurveDef(Bplat2, RSMinMaxAveEnum.Ave));
            c.ListDefs.Add(new RSBlockCurveDef(Bbalk, RSMinMaxAveEnum.Min));
            c.ListDefs.Add(new RSBlockCurveDef(Bbalk, RSMinMaxAveEnum.Max));
            c.ListDefs.Add(new RSBlockCurveDef(Bbalk, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(c);
            // 2. RF, uppdelat i min, max och medel, för pågjutning
            c = new RSCurveDiagDef(Xlator.XI("2c4d2b10-e741-4719-8b69-6b09d2f36603", "Blockens min/max/medel"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            c.ListDefs.Add(new RSBlockCurveDef(Bungbetong, RSMinMaxAveEnum.Min));
            c.ListDefs.Add(new RSBlockCurveDef(Bungbetong, RSMinMaxAveEnum.Max));
            c.ListDefs.Add(new RSBlockCurveDef(Bungbetong, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(c);
            // 3. Betonghållfasthet, uppdelat i min, max och medel, för pågjutning
            c = new RSCurveDiagDef(Xlator.XI("9fa4a084-ca2a-4ec4-a906-228e799fefcb", "Blockens min/max/medel"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
            c.ListDefs.Add(new RSBlockCurveDef(Bungbetong, RSMinMaxAveEnum.Min));
            c.ListDefs.Add(new RSBlockCurveDef(Bungbetong, RSMinMaxAveEnum.Max));
            c.ListDefs.Add(new RSBlockCurveDef(Bungbetong, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(c);

            // 4. Jämförelse temperaturutveckling mätning och beräkning vänster snitt
            c = new RSCurveDiagDef(Xlator.XI("fdda3cae-7223-45f0-9b5c-d5f82525b91a", "Mätdata jmf. simulering vänster snitt"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            // Each positioned channel is added twice, first with false and then with true, so both
            // curves for one position sit next to each other.
            c.ListDefs.Add(new RSChannelCurveDef(channel11, false));
            c.ListDefs.Add(new RSChannelCurveDef(channel11, true));
            c.ListDefs.Add(new RSChannelCurveDef(channel12, false));
            c.ListDefs.Add(new RSChannelCurveDef(channel12, true));
            c.ListDefs.Add(new RSChannelCurveDef(channel13, false));
            c.ListDefs.Add(new RSChannelCurveDef(channel13, true));
            c.ListDefs.Add(new RSChannelCurveDef(channel0, false));
            p.Results.AddDiagDef(c);
            // 5. Jämförelse temperaturutveckling mätning och beräkning ovanför balk
            c = new RSCurveDiagDef(Xlator.XI("d411a593-8771-4f4e-a6e6-d76a877b6bc9", "Mätdata jmf. simulering ovanför vägg"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            // This group uses the five channels at mx2, mx3 and mx4.
            c.ListDefs.Add(new RSChannelCurveDef(channel21, false));
            c.ListDefs.Add(new RSChannelCurveDef(channel21, true));
            c.ListDefs.Add(new RSChannelCurveDef(channel32, false));
            c.ListDefs.Add(new RSChannelCurveDef(channel32, true));
            c.ListDefs.Add(new RSChannelCurveDef(channel34, false));
            c.ListDefs.Add(new RSChannelCurveDef(channel34, true));
            c.ListDefs.Add(new RSChannelCurveDef(channel35, false));
            c.ListDefs.Add(new RSChannelCurveDef(channel35, true));
            c.ListDefs.Add(new RSChannelCurveDef(channel41, false));
            c.ListDefs.Add(new RSChannelCurveDef(channel41, true));
            c.ListDefs.Add(new RSChannelCurveDef(channel0, false));
            p.Results.AddDiagDef(c);
            // 6. Jämförelse temperaturutveckling mätning och beräkning höger snitt
            c = new RSCurveDiagDef(Xlator.XI("5eecc5d4-150b-4c89-a19d-f2c9ec5e9cea", "Mätdata jmf. simulering höger snitt"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            // This group uses the three channels at mx5, the counterpart of the mx1 group.
            c.ListDefs.Add(new RSChannelCurveDef(channel51, false));
            c.ListDefs.Add(new RSChannelCurveDef(channel51, true));
            c.ListDefs.Add(new RSChannelCurveDef(channel52, false));
            c.ListDefs.Add(new RSChannelCurveDef(channel52, true));
            c.ListDefs.Add(new RSChannelCurveDef(channel53, false));
            c.ListDefs.Add(new RSChannelCurveDef(channel53, true));
            c.ListDefs.Add(new RSChannelCurveDef(channel0, false));
            p.Results.AddDiagDef(c);




            // 13. Jämförelse RF mätning och beräkning vänster snitt
            c = new RSCurveDiagDef(Xlator.XI("56a5fbc1-2d0d-478b-9246-4100559cec47", "Mätdata jmf. simulering vänster snitt"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            // This is the same mx1 channel set as the temperature comparison, but for maturity and
            // without the air channel.
            c.ListDefs.Add(new RSChannelCurveDef(channel11, false));
            c.ListDefs.Add(new RSChannelCurveDef(channel11, true));
            c.ListDefs.Add(new RSChannelCurveDef(channel12, false));
            c.ListDefs.Add(new RSChannelCurveDef(channel12, true));
            c.ListDefs.Add(new RSChannelCurveDef(channel13, false));
            c.ListDefs.Add(new RSChannelCurveDef(channel13, true));
            p.Results.AddDiagDef(c);
            // 14. Jämförelse RF mätning och beräkning ovanför balk
            c = new RSCurveDiagDef(Xlator.XI("f7be116a-b31b-4417-9867-a6b8843f18de", "Mätdata jmf. simulering ovanför vägg"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            // This is the same mx2 to mx4 set, without air.
            c.ListDefs.Add(new RSChannelCurveDef(channel21, false));
            c.ListDefs.Add(new RSChannelCurveDef(channel21, true));
            c.ListDefs.Add(new RSChannelCurveDef(channel32, false));
            c.ListDefs.Add(new RSChannelCurveDef(channel32, true));
            c.ListDefs.Add(new RSChannelCurveDef(channel34, false));
            c.ListDefs.Add(new RSChannelCurveDef(channel34, true));
            c.ListDefs.Add(new RSChannelCurveDef(channel35, false));
            c.ListDefs.Add(new RSChannelCurveDef(channel35, true));
            c.ListDefs.Add(new RSChannelCurveDef(channel41, false));
            c.ListDefs.Add(new RSChannelCurveDef(channel41, true));
            p.Results.AddDiagDef(c);
            // 15. Jämförelse RF mätning och beräkning höger snitt
            c = new RSCurveDiagDef(Xlator.XI("6f139a8c-68b1-4b8d-9300-97da0b3863fe", "Mätdata jmf. simulering höger snitt"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            // This is the mx5 set, without air.
            c.ListDefs.Add(new RSChannelCurveDef(channel51, false));
            c.ListDefs.Add(new RSChannelCurveDef(channel51, true));
            c.ListDefs.Add(new RSChannelCurveDef(channel52, false));
            c.ListDefs.Add(new RSChannelCurveDef(channel52, true));
            c.ListDefs.Add(new RSChannelCurveDef(channel53, false));
            c.ListDefs.Add(new RSChannelCurveDef(channel53, true));
            p.Results.AddDiagDef(c);

            // 19. Jämförelse hållfasthet mätning och beräkning vänster snitt
            c = new RSCurveDiagDef(Xlator.XI("293d554c-3091-43a9-b5f6-4268ad622ff2", "Mätdata jmf. simulering vänster snitt"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
            // Strength comparisons reuse the three channel groups, again without the air channel.
            c.ListDefs.Add(new RSChannelCurveDef(channel11, false));
            c.ListDefs.Add(new RSChannelCurveDef(channel11, true));
            c.ListDefs.Add(new RSChannelCurveDef(channel12, false));
            c.ListDefs.Add(new RSChannelCurveDef(channel12, true));
            c.ListDefs.Add(new RSChannelCurveDef(channel13, false));
            c.ListDefs.Add(new RSChannelCurveDef(channel13, true));
            p.Results.AddDiagDef(c);
            // 20. Jämförelse hållfasthet mätning och beräkning ovanför balk
            c = new RSCurveDiagDef(Xlator.XI("d90cc43e-f9e0-46a4-b0cb-dd592a484814", "Mätdata jmf. simulering ovanför vägg"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
            // This is the mx2 to mx4 group for strength.
            c.ListDefs.Add(new RSChannelCurveDef(channel21, false));
            c.ListDefs.Add(new RSChannelCurveDef(channel21, true));
            c.ListDefs.Add(new RSChannelCurveDef(channel32, false));
            c.ListDefs.Add(new RSChannelCurveDef(channel32, true));
            c.ListDefs.Add(new RSChannelCurveDef(channel34, false));
            c.ListDefs.Add(new RSChannelCurveDef(channel34, true));
            c.ListDefs.Add(new RSChannelCurveDef(channel35, false));
            c.ListDefs.Add(new RSChannelCurveDef(channel35, true));
            c.ListDefs.Add(new RSChannelCurveDef(channel41, false));
            c.ListDefs.Add(new RSChannelCurveDef(channel41, true));
            p.Results.AddDiagDef(c);
            // 21. Jämförelse hållfasthet mätning och beräkning höger snitt
            c = new RSCurveDiagDef(Xlator.XI("e11ae094-d061-46bd-b3cd-bd48fc1cf1e5", "Mätdata jmf. simulering höger snitt"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
            // This is the mx5 group for strength, and the last definition Init adds.
            c.ListDefs.Add(new RSChannelCurveDef(channel51, false));
            c.ListDefs.Add(new RSChannelCurveDef(channel51, true));
            c.ListDefs.Add(new RSChannelCurveDef(channel52, false));
            c.ListDefs.Add(new RSChannelCurveDef(channel52, true));
            c.ListDefs.Add(new RSChannelCurveDef(channel53, false));
            c.ListDefs.Add(new RSChannelCurveDef(channel53, true));
            p.Results.AddDiagDef(c);

        }

    }
}

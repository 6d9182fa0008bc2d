/*
 * Builds a complete two-block 2D casting problem inside a caller-supplied TELVINOProblem2D by
 * filling its description, geometry and result definitions in one pass. Init first creates the
 * handling objects (cable, hole, weather, boundary and block handlings), then the base points and
 * the two block polygons, then finds each block edge by its midpoint and binds it to one of those
 * handlings. Each assignment of a handling is paired with a RefManager.Attach call on the
 * referenced object, so both sides of a link are set together. Once the geometry is bound, the
 * description is recalculated, the mesh size analyzed, and the blocks and measurement channels are
 * wired into nineteen diagram definitions. Later steps read lists by position (ListWeather[0],
 * ListBlockHandling[0] and [1]), so the order of the Add calls matters, and those positions point
 * at the objects added here only if the lists were empty on entry.
 */
namespace TELVINO
{
    namespace ConTeSt
    {
        namespace Problem
        {
            /// <summary>
            /// This class creates the slab19-problem parameter objects
            /// </summary>
            public static class Slab19
            {
                /// <summary>
                /// Initializes a TELVINOProblem2D Object corresponding to the Slab19 problem
                /// </summary>
                /// <param name="p">Reference to TELVINOProblem2D object to be given values</param>
                public static void Init(TELVINOProblem2D p)
                {
                    // Create standard cable handling object
                    p.Descr.ListCableHandling.Add(new CastingDescription.CDCableHandling(MiscNoSer.Xlator.XI("31aa0021-7f7c-4a1f-921c-aadfbb82a02e", "Kabelhantering1")));

                    // Create standard hole handling object
                    p.Descr.ListHoleHandling.Add(new CastingDescription.CDHoleHandling(MiscNoSer.Xlator.XI("80487d21-ccab-4ca4-8958-61d9a73b43b9", "Rörhantering1")));

                    // Create standard weather object
                    p.Descr.ListWeather.Add(new CastingDescription.CDWeather(MiscNoSer.Xlator.XI("e05e7105-348c-40c8-8793-b5c3e9149618", "Vädret"), p.IsMoist));

                    // The moving-boundary handling is created early but only linked at the end of
                    // the edge setup, where it becomes the MovingBound handling of the Bjalklag
                    // block. TempDiff is set to 5.0 here, and nothing else in this method changes
                    // it.
                    CastingDescription.CDBdHMoving Bdmoving = new CastingDescription.CDBdHMoving(MiscNoSer.Xlator.XI("20c2a0e6-6381-4661-9bb2-ded8507388e6", "Rörlig gjutrand"));
                    Bdmoving.TempDiff = 5.0;
                    // ListBoundHandling receives six handlings in order: this moving one first,
                    // then Bd1 to Bd5. Nothing in this method reads them back by index; each is
                    // used through its local variable.
                    p.Descr.ListBoundHandling.Add(Bdmoving);

                    // The five handlings Bd1 to Bd5 follow the same three steps: construct, point
                    // Weather at ListWeather[0], and attach the handling to that weather's
                    // RefManager. ListWeather[0] is the CDWeather added just above only when the
                    // list was empty on entry; otherwise these handlings would share an older
                    // weather object. Bd1 is later bound to the two outer lower edges of Bjalklag.
                    CastingDescription.CDBdHBottomYC Bd1 = new CastingDescription.CDBdHBottomYC(MiscNoSer.Xlator.XI("5a0699e1-36d7-429a-b9c6-4c76b610c60f", "Undersida ung betong"), false);
                    Bd1.Weather = p.Descr.ListWeather[0];
                    // The Attach must target the same object that was just stored in Weather.
                    // Otherwise the handling would point at one weather object while being
                    // registered with another.
                    p.Descr.ListWeather[0].RefManager.Attach(Bd1);
                    p.Descr.ListBoundHandling.Add(Bd1);

                    // Bd2 is later bound to the top edge of Bjalklag, the one between X1Y3 and
                    // X4Y3.
                    CastingDescription.CDBdHTopYCGlatt Bd2 = new CastingDescription.CDBdHTopYCGlatt(MiscNoSer.Xlator.XI("436540cb-fcea-442b-a862-cb3fa10bcd2e", "Ovansida ung betong"), false);
                    Bd2.Weather = p.Descr.ListWeather[0];
                    p.Descr.ListWeather[0].RefManager.Attach(Bd2);
                    p.Descr.ListBoundHandling.Add(Bd2);

                    // Bd3 takes one more boolean argument than the other boundary handlings. It is
                    // later bound to the Bjalklag edge between X1Y2 and X1Y3.
                    CastingDescription.CDBdHVerticalYC Bd3 = new CastingDescription.CDBdHVerticalYC(MiscNoSer.Xlator.XI("46f7061c-7d20-4a95-908f-fd6b05207a29", "Vänster sida ung betong"), false, false);
                    Bd3.Weather = p.Descr.ListWeather[0];
                    p.Descr.ListWeather[0].RefManager.Attach(Bd3);
                    p.Descr.ListBoundHandling.Add(Bd3);

                    // Bd4 is reused for three BetongBalk edges: the edge on y1 and both edges
                    // running from y1 to y2. Its RefManager therefore ends up with three
                    // attachments from edge mappings.
                    CastingDescription.CDBdHBottom Bd4 = new CastingDescription.CDBdHBottom(MiscNoSer.Xlator.XI("e7c78d23-2057-4853-a15d-2363cb046ebb", "Undersida"), false);
                    Bd4.Weather = p.Descr.ListWeather[0];
                    p.Descr.ListWeather[0].RefManager.Attach(Bd4);
                    p.Descr.ListBoundHandling.Add(Bd4);

                    // Bd5 is bound only to the BetongBalk edge between X2Y2 and X3Y2. Bjalklag's
                    // bottom also runs along that segment.
                    CastingDescription.CDBdHTopYC Bd5 = new CastingDescription.CDBdHTopYC(MiscNoSer.Xlator.XI("fc2cc4a8-828c-499c-a8e0-2ccc5e8d70c8", "Ovansida gammal betong"), false);
                    Bd5.Weather = p.Descr.ListWeather[0];
                    p.Descr.ListWeather[0].RefManager.Attach(Bd5);
                    p.Descr.ListBoundHandling.Add(Bd5);

                    // Create the block handling object that corresponds to an existing older concrete block
                    p.Descr.ListBlockHandling.Add(new CastingDescription.CDBlHOldConcrete(MiscNoSer.Xlator.XI("3b4bb3e3-122b-4d88-bdea-ad2157c4e502", "Gammal betong")));

                    // Create the block handling object that corresponds to an young concrete block
                    p.Descr.ListBlockHandling.Add(new CastingDescription.CDBlHYoungConcrete(MiscNoSer.Xlator.XI("53adc692-49bc-44f1-901f-22fb1aa1b225", "Ung betong")));

                    // Create dimensioning object
                    p.Geo.SizeManager = new StructureGeometry.SGSMSlab19();

                    // Create coordinate base points
                    StructureGeometry.SGPoint BasePointX2Y1 = p.Geo.AddBasePoint("x2", "y1", p.Geo.SizeManager);
                    // Each base point is named by a pair of dimension names and is given the
                    // SGSMSlab19 size manager assigned just above, so that manager has to be set
                    // before the first AddBasePoint call. Eight points are made: two on y1 (x2,
                    // x3), four on y2 (x1 to x4) and two on y3 (x1, x4).
                    StructureGeometry.SGPoint BasePointX3Y1 = p.Geo.AddBasePoint("x3", "y1", p.Geo.SizeManager);
                    StructureGeometry.SGPoint BasePointX1Y2 = p.Geo.AddBasePoint("x1", "y2", p.Geo.SizeManager);
                    StructureGeometry.SGPoint BasePointX2Y2 = p.Geo.AddBasePoint("x2", "y2", p.Geo.SizeManager);
                    StructureGeometry.SGPoint BasePointX3Y2 = p.Geo.AddBasePoint("x3", "y2", p.Geo.SizeManager);
                    StructureGeometry.SGPoint BasePointX4Y2 = p.Geo.AddBasePoint("x4", "y2", p.Geo.SizeManager);
                    StructureGeometry.SGPoint BasePointX1Y3 = p.Geo.AddBasePoint("x1", "y3", p.Geo.SizeManager);
                    // The points stay in locals because the block polygons, the edge midpoints and
                    // the bound lookups below all refer to them again.
                    StructureGeometry.SGPoint BasePointX4Y3 = p.Geo.AddBasePoint("x4", "y3", p.Geo.SizeManager);

                    // Create block shapes
                    StructureGeometry.SGBlock BetongBalk = p.AddBlock(new System.Collections.Generic.List<StructureGeometry.SGPoint>() { BasePointX2Y1, BasePointX3Y1, BasePointX3Y2, BasePointX2Y2 });
                    // BetongBalk is the quadrilateral X2Y1, X3Y1, X3Y2, X2Y2, spanning y1 to y2
                    // and bounded by x2 and x3. The next lines index p.Descr.BlockMapping with the
                    // returned block, relying on AddBlock having created that entry.
                    BetongBalk.Name.GivenName = MiscNoSer.Xlator.XI("cec7a2f5-3083-4f61-ba2a-4b9975ffcae2", "Betongbalk");
                    // It is marked as not young concrete and given ListBlockHandling[0], the
                    // CDBlHOldConcrete added first. Swapping the two block-handling Add calls
                    // above would swap the handlings of both blocks.
                    p.Descr.BlockMapping[BetongBalk].IsYoungConcrete = false;
                    p.Descr.BlockMapping[BetongBalk].Handling = p.Descr.ListBlockHandling[0];
                    // The block mapping is registered with the handling it now points to, so the
                    // handling's RefManager and the mapping's Handling stay in step.
                    p.Descr.BlockMapping[BetongBalk].Handling.RefManager.Attach(p.Descr.BlockMapping[BetongBalk]);
                    // Bjalklag is a six-point polygon spanning y2 to y3 from x1 to x4. Its vertex
                    // list puts X2Y2 and X3Y2 on its bottom, so it has six edges, and its bottom
                    // is split into three: X1Y2–X2Y2, X2Y2–X3Y2 and X3Y2–X4Y2. The middle one
                    // coincides with BetongBalk's top edge.
                    StructureGeometry.SGBlock Bjalklag = p.AddBlock(new System.Collections.Generic.List<StructureGeometry.SGPoint>() { BasePointX1Y2, BasePointX2Y2, BasePointX3Y2, BasePointX4Y2, BasePointX4Y3, BasePointX1Y3 });
                    Bjalklag.Name.GivenName = MiscNoSer.Xlator.XI("555464b3-2f54-41bd-a5ab-99ce6a0de1ee", "Bjälklag");
                    // Bjalklag is flagged as young concrete and given ListBlockHandling[1], the
                    // CDBlHYoungConcrete, again relying on the add order above.
                    p.Descr.BlockMapping[Bjalklag].IsYoungConcrete = true;
                    p.Descr.BlockMapping[Bjalklag].Handling = p.Descr.ListBlockHandling[1];
                    // As with BetongBalk, setting Handling and attaching the mapping happen
                    // together. Changing one without the other would leave the link registered on
                    // one side only.
                    p.Descr.BlockMapping[Bjalklag].Handling.RefManager.Attach(p.Descr.BlockMapping[Bjalklag]);

                    // Create measurement channels
                    StructureGeometry.SGMeasurementChannel channel1 = p.AddChannel("mx1", "my1", MiscNoSer.Xlator.XI("596990a7-4690-470d-b3ee-4354d50f9f69", "Vänstra snitt undre ung betong"));
                    // Channels 1 to 11 are placed by pairs of named coordinates (mx1 to mx5, my1
                    // to my3) rather than by base points. Channels 1 to 3 use mx1, channels 4 to 8
                    // use mx2 to mx4, and channels 9 to 11 use mx5; these three groups each get
                    // their own comparison diagram below.
                    StructureGeometry.SGMeasurementChannel channel2 = p.AddChannel("mx1", "my2", MiscNoSer.Xlator.XI("6de4109f-f62b-4328-9e7a-d3d7722566fb", "Vänstra snitt mitten ung betong"));
                    StructureGeometry.SGMeasurementChannel channel3 = p.AddChannel("mx1", "my3", MiscNoSer.Xlator.XI("69941dba-3117-4e65-b320-8c16998962fe", "Vänstra snitt övre ung betong"));
                    StructureGeometry.SGMeasurementChannel channel4 = p.AddChannel("mx2", "my1", MiscNoSer.Xlator.XI("93926255-da55-44ec-b4f2-36b6b16af3c8", "Ovanför vägg vänster hörn ung betong"));
                    StructureGeometry.SGMeasurementChannel channel5 = p.AddChannel("mx3", "my1", MiscNoSer.Xlator.XI("f290c8ae-5342-4930-b546-727d1fd0c8bd", "Ovanför vägg mitten undre ung betong"));
                    StructureGeometry.SGMeasurementChannel channel6 = p.AddChannel("mx3", "my2", MiscNoSer.Xlator.XI("f155b2a4-4f4f-4c20-b0d0-67d1535eb820", "Ovanför vägg mitten mitten ung betong"));
                    StructureGeometry.SGMeasurementChannel channel7 = p.AddChannel("mx3", "my3", MiscNoSer.Xlator.XI("c8d6de7d-bbd8-4138-90df-b7ea79639bfc", "Ovanför vägg mitten övre ung betong"));
                    StructureGeometry.SGMeasurementChannel channel8 = p.AddChannel("mx4", "my1", MiscNoSer.Xlator.XI("fe0160b4-9fc3-45c5-97ad-9861c6113816", "Ovanför vägg höger hörn ung betong"));
                    StructureGeometry.SGMeasurementChannel channel9 = p.AddChannel("mx5", "my1", MiscNoSer.Xlator.XI("bf9e66a9-7013-49f7-8ba9-de311ff5d8cf", "Högra snitt undre ung betong"));
                    StructureGeometry.SGMeasurementChannel channel10 = p.AddChannel("mx5", "my2", MiscNoSer.Xlator.XI("84e96eb4-4e54-4c12-809d-83f4a29936f8", "Högra snitt mitten ung betong"));
                    StructureGeometry.SGMeasurementChannel channel11 = p.AddChannel("mx5", "my3", MiscNoSer.Xlator.XI("8132e9cd-699d-4803-b1c4-c700f8ee0cc3", "Högra snitt övre ung betong"));
                    // Channel 12 uses the overload that takes a TypeEnum instead of coordinates,
                    // here TypeEnum.Air. It appears only in the three temperature comparison
                    // diagrams, with a single false curve each.
                    StructureGeometry.SGMeasurementChannel channel12 = p.AddChannel(StructureGeometry.SGMeasurementChannel.TypeEnum.Air, MiscNoSer.Xlator.XI("7836c480-2573-4b80-93a0-09a7443c7d1a", "Luft"));

                    // Adjust boundary handlings
                    StructureGeometry.SGBlockBound Bd = BetongBalk.FindBound((BasePointX2Y1 + BasePointX3Y1) / 2.0, 0.0005);
                    // Each edge is found by probing the midpoint of its two end points with a
                    // tolerance of 0.0005, using SGPoint's + and / operators. For example, if x2
                    // were 1.0 and x3 were 3.0, this probe would lie at x = 2.0 on y1. The probe
                    // has to fall on exactly one edge, which is why Bjalklag's split bottom is
                    // probed segment by segment.
                    Bd.Name.GivenName = MiscNoSer.Xlator.XI("d4fc6773-3b6c-45cb-af7c-9dac80995d34", "Undersida");
                    // An edge's casting settings live in the block's BoundMapping, keyed by the
                    // geometric SGBlockBound just found. Each configured edge gets BoundType
                    // NORMAL, a handling, and an Attach on that handling.
                    CastingDescription.CDBlockBound BdCast = p.Descr.BlockMapping[BetongBalk].BoundMapping[Bd];
                    BdCast.BoundType = CastingDescription.CDBlockBound.BoundTypeType.NORMAL;
                    BdCast.Handling = Bd4;
                    Bd4.RefManager.Attach(BdCast);
                    // Bd and BdCast are reused for every edge, so each edge's settings must be
                    // complete before the next FindBound overwrites them. This edge, X2Y1 to X2Y2,
                    // also takes Bd4.
                    Bd = BetongBalk.FindBound((BasePointX2Y1 + BasePointX2Y2) / 2.0, 0.0005);
                    Bd.Name.GivenName = MiscNoSer.Xlator.XI("a3256732-516d-4331-bb3c-ffcedc8162b1", "Vänster sida");
                    BdCast = p.Descr.BlockMapping[BetongBalk].BoundMapping[Bd];
                    BdCast.BoundType = CastingDescription.CDBlockBound.BoundTypeType.NORMAL;
                    BdCast.Handling = Bd4;
                    Bd4.RefManager.Attach(BdCast);
                    // The edge X3Y1 to X3Y2 is the third BetongBalk edge bound to Bd4, and its
                    // Attach is the third on Bd4's RefManager.
                    Bd = BetongBalk.FindBound((BasePointX3Y1 + BasePointX3Y2) / 2.0, 0.0005);
                    Bd.Name.GivenName = MiscNoSer.Xlator.XI("520225ff-f3df-4799-b3d4-444bc42f905e", "Höger sida");
                    BdCast = p.Descr.BlockMapping[BetongBalk].BoundMapping[Bd];
                    BdCast.BoundType = CastingDescription.CDBlockBound.BoundTypeType.NORMAL;
                    BdCast.Handling = Bd4;
                    Bd4.RefManager.Attach(BdCast);
                    // BetongBalk's top, X2Y2 to X3Y2, gets Bd5 instead of Bd4. This is the segment
                    // shared with the middle of Bjalklag's bottom.
                    Bd = BetongBalk.FindBound((BasePointX2Y2 + BasePointX3Y2) / 2.0, 0.0005);
                    Bd.Name.GivenName = MiscNoSer.Xlator.XI("23d0c422-aea4-484a-a0e1-3203684072b0", "Ovansida");
                    BdCast = p.Descr.BlockMapping[BetongBalk].BoundMapping[Bd];
                    BdCast.BoundType = CastingDescription.CDBlockBound.BoundTypeType.NORMAL;
                    BdCast.Handling = Bd5;
                    Bd5.RefManager.Attach(BdCast);

                    // Bjalklag's edges start here, using the same find, name, map and attach
                    // sequence. The edge X1Y2 to X1Y3 receives Bd3.
                    Bd = Bjalklag.FindBound((BasePointX1Y2 + BasePointX1Y3) / 2.0, 0.0005);
                    Bd.Name.GivenName = MiscNoSer.Xlator.XI("f45ebe45-cd9e-4f5c-9a81-33813906b9be", "Vänster sida");
                    BdCast = p.Descr.BlockMapping[Bjalklag].BoundMapping[Bd];
                    BdCast.BoundType = CastingDescription.CDBlockBound.BoundTypeType.NORMAL;
                    BdCast.Handling = Bd3;
                    Bd3.RefManager.Attach(BdCast);
                    // For the edge X4Y2 to X4Y3, only the name is set. Its BoundMapping entry
                    // keeps whatever AddBlock gave it, with no BoundType, handling or Attach from
                    // this method.
                    Bd = Bjalklag.FindBound((BasePointX4Y2 + BasePointX4Y3) / 2.0, 0.0005);
                    Bd.Name.GivenName = MiscNoSer.Xlator.XI("705f4173-68c2-4a74-8859-4876f738205f", "Höger snitt");
                    // The outer bottom segments X1Y2–X2Y2 and X3Y2–X4Y2 both receive Bd1. The
                    // middle segment X2Y2–X3Y2 is not looked up on Bjalklag.
                    Bd = Bjalklag.FindBound((BasePointX1Y2 + BasePointX2Y2) / 2.0, 0.0005);
                    Bd.Name.GivenName = MiscNoSer.Xlator.XI("50aa3fe0-f379-4a0f-b08b-e5dc78e7300e", "Undersida vänster");
                    BdCast = p.Descr.BlockMapping[Bjalklag].BoundMapping[Bd];
                    BdCast.BoundType = CastingDescription.CDBlockBound.BoundTypeType.NORMAL;
                    BdCast.Handling = Bd1;
                    Bd1.RefManager.Attach(BdCast);
                    Bd = Bjalklag.FindBound((BasePointX3Y2 + BasePointX4Y2) / 2.0, 0.0005);
                    Bd.Name.GivenName = MiscNoSer.Xlator.XI("f77ad3bd-759b-4907-a7b3-c18020ee5286", "Undersida höger");
                    BdCast = p.Descr.BlockMapping[Bjalklag].BoundMapping[Bd];
                    BdCast.BoundType = CastingDescription.CDBlockBound.BoundTypeType.NORMAL;
                    BdCast.Handling = Bd1;
                    Bd1.RefManager.Attach(BdCast);
                    // The top edge, X1Y3 to X4Y3, receives Bd2. That completes the bound handlings
                    // assigned to Bjalklag in this method.
                    Bd = Bjalklag.FindBound((BasePointX1Y3 + BasePointX4Y3) / 2.0, 0.0005);
                    Bd.Name.GivenName = MiscNoSer.Xlator.XI("962b97e7-693f-4f15-ac80-1935851498e9", "Ovansida ung betong");
                    BdCast = p.Descr.BlockMapping[Bjalklag].BoundMapping[Bd];
                    BdCast.BoundType = CastingDescription.CDBlockBound.BoundTypeType.NORMAL;
                    BdCast.Handling = Bd2;
                    // By this point Bd1 has two edge attachments, Bd2, Bd3 and Bd5 one each, and
                    // Bd4 three.
                    Bd2.RefManager.Attach(BdCast);

                    // The moving bound is a separate property of the block mapping, not an entry
                    // in BoundMapping, so it is set directly; in this method only Bjalklag's is
                    // set. RecalcFilling, CheckBoundVisibility(false) and MeshSize.Analyze then
                    // run in that order on the finished description, so every block, edge and
                    // handling link has to be in place before them.
                    p.Descr.BlockMapping[Bjalklag].MovingBound.Handling = Bdmoving;
                    Bdmoving.RefManager.Attach(p.Descr.BlockMapping[Bjalklag].MovingBound);

                    // Recalcs the "filling" of the concrete blocks
                    p.Descr.RecalcFilling();


                    // Check the bound visibility
                    p.Descr.CheckBoundVisibility(false);

                    // Analyze the mesh size
                    p.MeshSize.Analyze(p.Descr);


                    // Create result diagram definitions
                    p.Results.AddDiagDef(new Results.RSMeshDiagDef());
                    // Together with the mesh diagram added just before, the first seven
                    // definitions take no block or channel. The three animated color maps share
                    // one display text and differ only in Temperature, Maturity and Strength.
                    p.Results.AddDiagDef(new Results.RSEventListDef());
                    p.Results.AddDiagDef(new Results.RSEarlyFreezingMapDef());
                    p.Results.AddDiagDef(new Results.RSTMaxExceededMapDef());
                    p.Results.AddDiagDef(new Results.RSAnimColorMapDef(MiscNoSer.Xlator.XI("93a2a053-aa96-4676-b1b9-3ecee537a367", "Animerad färgkarta"), Results.RSResultValueTypeEnum.Temperature));
                    p.Results.AddDiagDef(new Results.RSAnimColorMapDef(MiscNoSer.Xlator.XI("adc5dd4d-2caa-4293-a4ef-633cc9f65819", "Animerad färgkarta"), Results.RSResultValueTypeEnum.Maturity));
                    p.Results.AddDiagDef(new Results.RSAnimColorMapDef(MiscNoSer.Xlator.XI("acaedc94-5b52-4538-876a-91ebfc3bfb84", "Animerad färgkarta"), Results.RSResultValueTypeEnum.Strength));
                    // CurveDiag is rebound to a fresh RSCurveDiagDef for each curve diagram. Its
                    // curves are appended to ListDefs before it is passed to AddDiagDef, so no two
                    // diagrams share one ListDefs. This temperature diagram holds min, max and
                    // average for both blocks, six curves in all.
                    Results.RSCurveDiagDef CurveDiag = new Results.RSCurveDiagDef(MiscNoSer.Xlator.XI("8b14ec73-135c-45c6-80e8-073dc591bb05", "Blockens min/max/medel"), Results.RSResultValueTypeEnum.Temperature);
                    CurveDiag.ListDefs.Add(new Results.RSBlockCurveDef(Bjalklag, Results.RSMinMaxAveEnum.Min));
                    CurveDiag.ListDefs.Add(new Results.RSBlockCurveDef(Bjalklag, Results.RSMinMaxAveEnum.Max));
                    CurveDiag.ListDefs.Add(new Results.RSBlockCurveDef(Bjalklag, Results.RSMinMaxAveEnum.Ave));
                    CurveDiag.ListDefs.Add(new Results.RSBlockCurveDef(BetongBalk, Results.RSMinMaxAveEnum.Min));
                    CurveDiag.ListDefs.Add(new Results.RSBlockCurveDef(BetongBalk, Results.RSMinMaxAveEnum.Max));
                    CurveDiag.ListDefs.Add(new Results.RSBlockCurveDef(BetongBalk, Results.RSMinMaxAveEnum.Ave));
                    // The block-curve diagrams come in value-type order Temperature, Maturity,
                    // Strength, matching the order of the animated color maps above.
                    p.Results.AddDiagDef(CurveDiag);
                    // The maturity and strength block diagrams list only Bjalklag's three curves.
                    // BetongBalk appears only in the temperature one.
                    CurveDiag = new Results.RSCurveDiagDef(MiscNoSer.Xlator.XI("5e079f96-13cb-4330-a7c8-d96eb87af9c6", "Blockens min/max/medel"), Results.RSResultValueTypeEnum.Maturity);
                    CurveDiag.ListDefs.Add(new Results.RSBlockCurveDef(Bjalklag, Results.RSMinMaxAveEnum.Min));
                    CurveDiag.ListDefs.Add(new Results.RSBlockCurveDef(Bjalklag, Results.RSMinMaxAveEnum.Max));
                    CurveDiag.ListDefs.Add(new Results.RSBlockCurveDef(Bjalklag, Results.RSMinMaxAveEnum.Ave));
                    p.Results.AddDiagDef(CurveDiag);
                    CurveDiag = new Results.RSCurveDiagDef(MiscNoSer.Xlator.XI("6ab50826-bbc5-419e-9116-5049b4cb9f17", "Blockens min/max/medel"), Results.RSResultValueTypeEnum.Strength);
                    CurveDiag.ListDefs.Add(new Results.RSBlockCurveDef(Bjalklag, Results.RSMinMaxAveEnum.Min));
                    CurveDiag.ListDefs.Add(new Results.RSBlockCurveDef(Bjalklag, Results.RSMinMaxAveEnum.Max));
                    CurveDiag.ListDefs.Add(new Results.RSBlockCurveDef(Bjalklag, Results.RSMinMaxAveEnum.Ave));
                    p.Results.AddDiagDef(CurveDiag);
                    // Nine channel diagrams follow, one per channel group and value type: three
                    // for temperature, then three for maturity, then three for strength. Within
                    // each, every channel is added twice, first with false and then with true.
                    CurveDiag = new Results.RSCurveDiagDef(MiscNoSer.Xlator.XI("9edaf6e8-6813-47e6-86f8-c8a08f971423", "Mätdata jmf. simulering vänster snitt"), Results.RSResultValueTypeEnum.Temperature);
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel1, false));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel1, true));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel2, false));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel2, true));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel3, false));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel3, true));
                    // Channel 12 closes each temperature diagram with one false curve, giving this
                    // diagram seven curves.
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel12, false));
                    p.Results.AddDiagDef(CurveDiag);
                    // This group covers channels 4 to 8 at mx2, mx3 and mx4. With the closing air
                    // curve it holds eleven curves.
                    CurveDiag = new Results.RSCurveDiagDef(MiscNoSer.Xlator.XI("55b4b966-ad06-4f92-a001-13ac7c2828bb", "Mätdata jmf. simulering ovanför vägg"), Results.RSResultValueTypeEnum.Temperature);
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel4, false));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel4, true));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel5, false));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel5, true));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel6, false));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel6, true));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel7, false));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel7, true));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel8, false));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel8, true));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel12, false));
                    // The eleven curves are ten from channels 4 to 8 (two each) plus the single
                    // air curve.
                    p.Results.AddDiagDef(CurveDiag);
                    // Channels 9 to 11 at mx5 form the third temperature group, again closed by
                    // channel 12, for seven curves.
                    CurveDiag = new Results.RSCurveDiagDef(MiscNoSer.Xlator.XI("4c3f3a12-06c4-4f87-a32a-e4ecbb340a54", "Mätdata jmf. simulering höger snitt"), Results.RSResultValueTypeEnum.Temperature);
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel9, false));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel9, true));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel10, false));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel10, true));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel11, false));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel11, true));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel12, false));
                    p.Results.AddDiagDef(CurveDiag);
                    // The maturity diagrams repeat the three channel groups without channel 12, so
                    // they hold six, ten and six curves.
                    CurveDiag = new Results.RSCurveDiagDef(MiscNoSer.Xlator.XI("2c2e64ed-16d9-4a46-be5c-7bf0cdc9b262", "Mätdata jmf. simulering vänster snitt"), Results.RSResultValueTypeEnum.Maturity);
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel1, false));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel1, true));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel2, false));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel2, true));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel3, false));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel3, true));
                    p.Results.AddDiagDef(CurveDiag);
                    CurveDiag = new Results.RSCurveDiagDef(MiscNoSer.Xlator.XI("22d394d8-eab5-47dd-9df8-7a9d38a52462", "Mätdata jmf. simulering ovanför vägg"), Results.RSResultValueTypeEnum.Maturity);
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel4, false));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel4, true));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel5, false));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel5, true));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel6, false));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel6, true));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel7, false));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel7, true));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel8, false));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel8, true));
                    // As in the temperature version, the false and true curves for each of
                    // channels 4 to 8 are kept next to each other.
                    p.Results.AddDiagDef(CurveDiag);
                    CurveDiag = new Results.RSCurveDiagDef(MiscNoSer.Xlator.XI("17344956-ad85-43e3-9454-3e5e5d9cd2b9", "Mätdata jmf. simulering höger snitt"), Results.RSResultValueTypeEnum.Maturity);
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel9, false));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel9, true));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel10, false));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel10, true));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel11, false));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel11, true));
                    p.Results.AddDiagDef(CurveDiag);
                    // The strength diagrams copy the maturity layout: the same groups, the same
                    // false-then-true order, and no air channel.
                    CurveDiag = new Results.RSCurveDiagDef(MiscNoSer.Xlator.XI("75529513-e720-416c-bdab-8f9e959c442a", "Mätdata jmf. simulering vänster snitt"), Results.RSResultValueTypeEnum.Strength);
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel1, false));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel1, true));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel2, false));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel2, true));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel3, false));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel3, true));
                    p.Results.AddDiagDef(CurveDiag);
                    CurveDiag = new Results.RSCurveDiagDef(MiscNoSer.Xlator.XI("29150a8c-4f12-4c95-8e49-1b20d5251b72", "Mätdata jmf. simulering ovanför vägg"), Results.RSResultValueTypeEnum.Strength);
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel4, false));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel4, true));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel5, false));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel5, true));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel6, false));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel6, true));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel7, false));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel7, true));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel8, false));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel8, true));
                    // The curve counts again run six, ten and six across the three groups.
                    p.Results.AddDiagDef(CurveDiag);
                    CurveDiag = new Results.RSCurveDiagDef(MiscNoSer.Xlator.XI("40a11726-71cd-4a98-bab6-c5b7862976f3", "Mätdata jmf. simulering höger snitt"), Results.RSResultValueTypeEnum.Strength);
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel9, false));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel9, true));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel10, false));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel10, true));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel11, false));
                    CurveDiag.ListDefs.Add(new Results.RSChannelCurveDef(channel11, true));
                    // This last AddDiagDef brings the definitions added by Init to nineteen: seven
                    // without curves, three block-curve diagrams and nine channel-curve diagrams.
                    p.Results.AddDiagDef(CurveDiag);
                }
            }
        }
    }
}

/*
 * Builds a complete layered-slab problem inside the TELVINOProblem2D passed in. It registers
 * cable, hole, weather, boundary and block handlings in p.Descr, lays out ten base points through
 * an SGSMSlab21bs2 size manager, stacks four rectangular blocks on them (ground, slab and two
 * screed layers), and binds chosen block bounds to boundary handlings. Each time a handling is
 * assigned, a RefManager.Attach call on that handling follows, passing the object that now refers
 * to it. Once the description is complete it refreshes filling and bound visibility, analyzes mesh
 * size, and adds result diagram definitions. p.IsMoist switches on the moisture extras and chooses
 * between measurement-channel curves and depth curves.
 */
using System.Collections.Generic;

using TELVINO.ConTeSt.StructureGeometry;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.GeneralComputation;

using GPointF = System.Drawing.PointF;
using GRectangleF = System.Drawing.RectangleF;

namespace TELVINO.ConTeSt.Problem
{
    /// <summary>
    /// Static holder for the single Init routine; it keeps no fields, so everything it builds lives
    /// in the problem object handed to Init.
    /// </summary>
    public static class Slab21bs2
    {
        #region Public methods

        /// <summary>
        /// Works on p in place and returns nothing. The steps depend on one another. Handlings are
        /// created before any block or bound points at them. Blocks are added before FindBound and
        /// BoundMapping are used on them. Every block and bound is set before RecalcFilling,
        /// CheckBoundVisibility and MeshSize.Analyze run. Reordering these groups would make a
        /// later step read mapping entries or handlings that are not yet filled in.
        /// </summary>
        public static void Init(TELVINOProblem2D p)
        {
            // General casting description:
            CDCableHandling cablehand1 = new CDCableHandling(Xlator.X("Kabelhantering1"));
            // cablehand1 and holehand1 are only registered here; nothing later in Init refers to
            // them again.
            p.Descr.ListCableHandling.Add(cablehand1);
            CDHoleHandling holehand1 = new CDHoleHandling(Xlator.X("Rörhantering1"));
            p.Descr.ListHoleHandling.Add(holehand1);
            // The weather, like the four top handlings below, is built with p.IsMoist, so the
            // moist flag has to be settled on p before Init is called.
            CDWeather weather1 = new CDWeather(Xlator.X("Vädret"), p.IsMoist);
            p.Descr.ListWeather.Add(weather1);

            CDBdHMoving movinghand = new CDBdHMoving(Xlator.X("Rörlig gjutrand"));
            // TempDiff 5.0 is the only setting changed on the moving-bound handling. It is wired
            // to the slab's MovingBound after the slab's bounds are set up.
            movinghand.TempDiff = 5.0;
            p.Descr.ListBoundHandling.Add(movinghand);

            CDBdHTopYCGlatt topYCglatthand = new CDBdHTopYCGlatt(Xlator.X("Ovansida ung betong"), p.IsMoist);
            // ListWeather[0] is weather1 only if the list was empty when Init began. With an
            // earlier entry present, all four top handlings would point at that entry instead.
            topYCglatthand.Weather = p.Descr.ListWeather[0];
            // Each top handling that takes the weather is also attached to the weather's
            // RefManager. The other three top handlings repeat the same pair of steps.
            p.Descr.ListWeather[0].RefManager.Attach(topYCglatthand);
            p.Descr.ListBoundHandling.Add(topYCglatthand);
            CDBdHTopSC topSChand = new CDBdHTopSC(Xlator.X("Ovansida avjämning"), p.IsMoist);
            topSChand.Weather = p.Descr.ListWeather[0];
            // Takes topYCglatthand's Moist value in place of the one from its own constructor.
            // topSCFloorhand does the same below, while topYChand keeps its own.
            topSChand.Moist = topYCglatthand.Moist;
            p.Descr.ListWeather[0].RefManager.Attach(topSChand);
            p.Descr.ListBoundHandling.Add(topSChand);
            CDBdHTopSCFloor topSCFloorhand = new CDBdHTopSCFloor(Xlator.X("Ovansida avjämning golv"), p.IsMoist);
            topSCFloorhand.Weather = p.Descr.ListWeather[0];
            topSCFloorhand.Moist = topYCglatthand.Moist;
            p.Descr.ListWeather[0].RefManager.Attach(topSCFloorhand);
            p.Descr.ListBoundHandling.Add(topSCFloorhand);
            CDBdHTopYC topYChand = new CDBdHTopYC(Xlator.X("Ovansida"), p.IsMoist);
            topYChand.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(topYChand);
            p.Descr.ListBoundHandling.Add(topYChand);

            // Fixed-value boundary for the ground's lowest edge: heat transfer coefficient 1000.0
            // with layers off and temperature 6.0. It is attached to that edge in the ground bound
            // section.
            CDBdHConstantNonAir groundBoundHand = new CDBdHConstantNonAir(Xlator.X("Mark undre snitt"));
            groundBoundHand.HTC.HTC = 1000.0;
            groundBoundHand.HTC.UseLayers = false;
            groundBoundHand.Temp = 6.0;
            p.Descr.ListBoundHandling.Add(groundBoundHand);

            // Blockhandling:
            CDBlHGround groundBlockHand = new CDBlHGround(Xlator.X("Mark"));
            // Only the young-concrete handling receives p.Descr.SimType. The two screed handlings
            // share a class but are separate objects, so each screed block is attached to its own
            // handling.
            CDBlHYoungConcrete youngConcreteBlockHand = new CDBlHYoungConcrete(Xlator.X("Ung betong"), p.Descr.SimType);
            CDBlHScreed screedlowerBlockHand = new CDBlHScreed(Xlator.X("Avjämning undre lager"));
            CDBlHScreed screedupperBlockHand = new CDBlHScreed(Xlator.X("Avjämning övre lager"));
            // The handlings are registered in the same order as the blocks built below, which span
            // rows y1-y2, y2-y3, y3-y4 and y4-y5.
            p.Descr.ListBlockHandling.Add(groundBlockHand);
            p.Descr.ListBlockHandling.Add(youngConcreteBlockHand);
            p.Descr.ListBlockHandling.Add(screedlowerBlockHand);
            p.Descr.ListBlockHandling.Add(screedupperBlockHand);

            // Geometry
            p.Geo.SizeManager = new SGSMSlab21bs2();

            // Add base points
            SGPoint x1_1 = p.Geo.AddBasePoint("x1", "y1", p.Geo.SizeManager);
            // Each base point pairs a column name with a row name, both resolved through the size
            // manager. Odd-numbered points sit on x1 and even-numbered ones on x2, and each pair
            // moves one row from y1 to y5. For example, x3_1 is (x1, y2) and x4_1 is (x2, y2).
            SGPoint x2_1 = p.Geo.AddBasePoint("x2", "y1", p.Geo.SizeManager);
            SGPoint x3_1 = p.Geo.AddBasePoint("x1", "y2", p.Geo.SizeManager);
            SGPoint x4_1 = p.Geo.AddBasePoint("x2", "y2", p.Geo.SizeManager);
            SGPoint x5_1 = p.Geo.AddBasePoint("x1", "y3", p.Geo.SizeManager);
            SGPoint x6_1 = p.Geo.AddBasePoint("x2", "y3", p.Geo.SizeManager);
            SGPoint x7_1 = p.Geo.AddBasePoint("x1", "y4", p.Geo.SizeManager);
            SGPoint x8_1 = p.Geo.AddBasePoint("x2", "y4", p.Geo.SizeManager);
            SGPoint x9_1 = p.Geo.AddBasePoint("x1", "y5", p.Geo.SizeManager);
            SGPoint x10_1 = p.Geo.AddBasePoint("x2", "y5", p.Geo.SizeManager);

            // SGBlocks and mapping
            // Ground
            SGBlock ground = p.AddBlock(new List<SGPoint> { x1_1, x2_1, x4_1, x3_1 });
            // The corners go x1_1, x2_1, x4_1, x3_1, that is (x1,y1), (x2,y1), (x2,y2), (x1,y2),
            // walking round the rectangle; swapping x4_1 and x3_1 would make the outline cross
            // itself. The lines below index BlockMapping by the new block straight after AddBlock,
            // so they rely on that entry existing by then.
            ground.Name.GivenName = Xlator.X("Mark");
            p.Descr.BlockMapping[ground].IsYoungConcrete = false;
            p.Descr.BlockMapping[ground].Handling = groundBlockHand;
            // Setting Handling and calling Attach on it go as a pair, so the block handling
            // records the mapping entry that uses it. The slab and both screed blocks repeat the
            // pair.
            p.Descr.BlockMapping[ground].Handling.RefManager.Attach(p.Descr.BlockMapping[ground]);
            // Only the ground's start temperature type is set; the other three blocks keep
            // whatever StartTemp their mapping entries already hold.
            p.Descr.BlockMapping[ground].StartTemp.TempType = CDStartTemp.StartTempType.GroundModel;

            // Slab
            SGBlock slab = p.AddBlock(new List<SGPoint> { x3_1, x4_1, x6_1, x5_1 });
            // The slab spans rows y2-y3 and shares the edge x3_1 to x4_1 with the ground. Each
            // block has its own bound on that edge, reached through that block's own FindBound.
            slab.Name.GivenName = Xlator.X("Platta");
            p.Descr.BlockMapping[slab].IsYoungConcrete = true;
            p.Descr.BlockMapping[slab].Handling = youngConcreteBlockHand;
            p.Descr.BlockMapping[slab].Handling.RefManager.Attach(p.Descr.BlockMapping[slab]);
            if (p.IsMoist)
            {
                // The same 40.0 reappears further down as the depth of every depth curve created
                // with the true flag.
                p.Descr.BlockMapping[slab].Moist.EquDepth = 40.0;
            }

            // Screed lower
            SGBlock screedlower = p.AddBlock(new List<SGPoint> { x5_1, x6_1, x8_1, x7_1 });
            // The screed blocks are flagged with IsScreed, whereas the ground and the slab set
            // IsYoungConcrete to false and true.
            screedlower.Name.GivenName = Xlator.X("Avjämning undre lager");
            p.Descr.BlockMapping[screedlower].IsScreed = true;
            p.Descr.BlockMapping[screedlower].Handling = screedlowerBlockHand;
            p.Descr.BlockMapping[screedlower].Handling.RefManager.Attach(p.Descr.BlockMapping[screedlower]);
            // The dependencies form a chain: the lower screed depends on the slab, and the upper
            // screed depends on the lower screed.
            p.Descr.BlockMapping[screedlower].DependentOnBlock = p.Descr.BlockMapping[slab];

            // Screed upper
            SGBlock screedupper = p.AddBlock(new List<SGPoint> { x7_1, x8_1, x10_1, x9_1 });
            screedupper.Name.GivenName = Xlator.X("Avjämning övre lager");
            p.Descr.BlockMapping[screedupper].IsScreed = true;
            p.Descr.BlockMapping[screedupper].Handling = screedupperBlockHand;
            p.Descr.BlockMapping[screedupper].Handling.RefManager.Attach(p.Descr.BlockMapping[screedupper]);
            p.Descr.BlockMapping[screedupper].DependentOnBlock = p.Descr.BlockMapping[screedlower];

            // Special moist stuff
            CDBdHMEIsoGround meisoground = null;

            if (p.IsMoist)
            {
                // meisoground stays null unless p.IsMoist. Its only later use is inside another
                // IsMoist check, so the null value is not dereferenced in this method. It is built
                // around the ground's mapping entry, with null as the third argument.
                meisoground = new  CDBdHMEIsoGround(Xlator.X("Fuktrand mot isolering/mark"), p.Descr.BlockMapping[ground], null);
                meisoground.RH = 100.0;
                meisoground.Z = 2E6;
                meisoground.IsSealed = true;
                // Goes into ListMEBoundHandling, a list separate from ListBoundHandling, which
                // holds the heat-side boundary handlings.
                p.Descr.ListMEBoundHandling.Add(meisoground);
            }

            // Test 7
            // Channels
            SGMeasurementChannel tempchannel1 = p.AddChannel("mx1", "my3", Xlator.X("Snitt överst ung betong"));
            // The three point channels sit on column mx1 at rows my3, my2 and my1. They feed curve
            // diagrams only in the non-moist case.
            SGMeasurementChannel tempchannel2 = p.AddChannel("mx1", "my2", Xlator.X("Snitt mitten ung betong"));
            SGMeasurementChannel tempchannel3 = p.AddChannel("mx1", "my1", Xlator.X("Snitt underst ung betong"));
            // The air-type channel is created with Xlator.XI and an extra identifier argument
            // rather than with row and column names.
            SGMeasurementChannel innerTempchannel = p.AddChannel(SGMeasurementChannel.TypeEnum.Air, Xlator.XI("9610c8d6-c441-474f-b036-2390e31337b6", "Luft"));

            // Both locals are reused for every bound below. Each section assigns boundx before
            // reading it, and assigns boundinfo from that boundx, so no value carries over from
            // one bound to the next.
            SGBlockBound boundx;
            CDBlockBound boundinfo;

            // The group 'rectangle' for ground layer, Test 7, all bounds

            boundx = ground.FindBound((x1_1 + x2_1) / 2.0);
            // FindBound receives the midpoint of an edge. (x1_1 + x2_1) / 2.0 lies halfway along
            // row y1 between x1 and x2, which is the ground's lowest edge. A midpoint belongs to
            // one edge only, whereas a corner point is shared by two.
            boundx.Name.GivenName = Xlator.X("Undre snitt");

            // BoundMapping is indexed by the bound object FindBound returned, so it must be read
            // from the mapping of the same block that FindBound was called on.
            boundinfo = p.Descr.BlockMapping[ground].BoundMapping[boundx];
            boundinfo.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            boundinfo.Handling = groundBoundHand;
            // The bound mapping now uses groundBoundHand, so it is attached to that handling, the
            // same pairing used for the blocks.
            groundBoundHand.RefManager.Attach(boundinfo);

            boundx = ground.FindBound((x1_1 + x3_1) / 2.0);
            // In every block the left and right side bounds are only named; they receive no
            // BoundType or handling in Init.
            boundx.Name.GivenName = Xlator.X("Vänster snitt");

            boundx = ground.FindBound((x2_1 + x4_1) / 2.0);
            boundx.Name.GivenName = Xlator.X("Höger snitt");

            boundx = ground.FindBound((x3_1 + x4_1) / 2.0);
            boundx.Name.GivenName = Xlator.X("Ovansida");

            // The ground's upper edge takes topYChand, one of the four top handlings linked to the
            // weather.
            boundinfo = p.Descr.BlockMapping[ground].BoundMapping[boundx];
            boundinfo.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            boundinfo.Handling = topYChand;
            topYChand.RefManager.Attach(boundinfo);

            // The slab layer, Test 7, all bounds

            boundx = slab.FindBound((x3_1 + x4_1) / 2.0);
            // The midpoint is the same as the ground's top, but it is looked up on slab, so it
            // returns the slab's own bound. This bound gets a BoundType and, in the moist case, a
            // moisture handling, but no heat handling.
            boundx.Name.GivenName = Xlator.X("Undersida mot mark");

            boundinfo = p.Descr.BlockMapping[slab].BoundMapping[boundx];
            boundinfo.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            if (p.IsMoist)
            {
                // The moisture handling is set on boundinfo.Moist rather than on boundinfo, and it
                // is that Moist object that is attached to meisoground.
                boundinfo.Moist.Handling = meisoground;
                meisoground.RefManager.Attach(boundinfo.Moist);
            }

            boundx = slab.FindBound((x4_1 + x6_1) / 2.0);
            boundx.Name.GivenName = Xlator.X("Höger snitt");

            boundx = slab.FindBound((x3_1 + x5_1) / 2.0);
            boundx.Name.GivenName = Xlator.X("Vänster snitt");

            boundx = slab.FindBound((x5_1 + x6_1) / 2.0);
            boundx.Name.GivenName = Xlator.X("Ovansida ung betong");

            boundinfo = p.Descr.BlockMapping[slab].BoundMapping[boundx];
            boundinfo.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            // The slab's upper edge takes topYCglatthand, the top handling whose Moist value was
            // copied to the two screed top handlings.
            boundinfo.Handling = topYCglatthand;
            topYCglatthand.RefManager.Attach(boundinfo);

            // MovingBound belongs to the slab's mapping entry rather than to a found bound, so no
            // FindBound lookup is needed. movinghand is attached to it like any other handling.
            p.Descr.BlockMapping[slab].MovingBound.Handling = movinghand;
            movinghand.RefManager.Attach(p.Descr.BlockMapping[slab].MovingBound);

            // The screed lower layer, Test 7, all bounds

            boundx = screedlower.FindBound((x5_1 + x6_1) / 2.0);
            // Shares the midpoint (x5_1 + x6_1) / 2.0 with the slab's upper edge, but this bound
            // belongs to the lower screed and is only named.
            boundx.Name.GivenName = Xlator.X("Undersida avjämning");

            boundx = screedlower.FindBound((x6_1 + x8_1) / 2.0);
            boundx.Name.GivenName = Xlator.X("Höger snitt");

            boundx = screedlower.FindBound((x5_1 + x7_1) / 2.0);
            boundx.Name.GivenName = Xlator.X("Vänster snitt");

            boundx = screedlower.FindBound((x7_1 + x8_1) / 2.0);
            boundx.Name.GivenName = Xlator.X("Ovansida avjämning");

            boundinfo = p.Descr.BlockMapping[screedlower].BoundMapping[boundx];
            boundinfo.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            // The lower screed's top edge takes topSChand, while the upper screed's top edge below
            // takes topSCFloorhand.
            boundinfo.Handling = topSChand;
            topSChand.RefManager.Attach(boundinfo);

            // The screed upper layer, Test 7, all bounds

            boundx = screedupper.FindBound((x7_1 + x8_1) / 2.0);
            // The upper screed's lower edge carries the same name as the lower screed's lower edge
            // and, like it, gets no handling.
            boundx.Name.GivenName = Xlator.X("Undersida avjämning");

            boundx = screedupper.FindBound((x8_1 + x10_1) / 2.0);
            boundx.Name.GivenName = Xlator.X("Höger snitt");

            boundx = screedupper.FindBound((x7_1 + x9_1) / 2.0);
            boundx.Name.GivenName = Xlator.X("Vänster snitt");

            boundx = screedupper.FindBound((x9_1 + x10_1) / 2.0);
            boundx.Name.GivenName = Xlator.X("Ovansida avjämning");

            boundinfo = p.Descr.BlockMapping[screedupper].BoundMapping[boundx];
            boundinfo.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            // The upper screed's top edge is the last bound to receive a handling. Across all four
            // blocks, exactly four edges get a heat handling, one per block: ground bottom, ground
            // top, slab top and lower screed top, plus this one.
            boundinfo.Handling = topSCFloorhand;
            topSCFloorhand.RefManager.Attach(boundinfo);

            // *******************************************
            // end Test 7

            // Manually refreshing filling levels and visual level states
            p.Descr.RecalcFilling();
            // RecalcFilling and CheckBoundVisibility come after all block and bound setup, so they
            // see the finished description.
            p.Descr.CheckBoundVisibility(false);

            // Mesh size analysis reads the same finished p.Descr. It runs before any result
            // definitions are added, and those only refer to blocks and channels created above.
            p.MeshSize.Analyze(p.Descr);

            // Results:
            // ========
            // - DIAGS
            // Consistency-checking result diags
            p.Results.AddDiagDef(new RSMeshDiagDef());
            // Diagram definitions are added in a fixed order. First come ten maps and lists: four
            // checking and state diagrams, then a map pair each for temperature, maturity and
            // strength. Ten moisture maps follow when moist, and curve diagrams come last. A
            // non-moist problem ends with 16 definitions and a moist one with 37.
            p.Results.AddDiagDef(new RSEventListDef());

            // Fresh-concrete state histories
            p.Results.AddDiagDef(new RSEarlyFreezingMapDef());
            p.Results.AddDiagDef(new RSTMaxExceededMapDef());

            // Temperature results
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat));
            // Each value type gets two forms: an animated color map and a depth-time map using
            // MiddleCutAlongY. All of them, including the moisture values below, pass
            // RSSourceCompTypeEnum.Heat.
            p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));

            // Heat results
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat));
            p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));

            // Powerloss results
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat));
            p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));

            // Adds map pairs for RelativeHumidity, VaporContent, VaporPressure, WaterEvap and
            // WaterNonEvap, in that order, giving ten extra map definitions.
            if (p.IsMoist)
            {
                // Moisture results
                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.RelativeHumidity, RSSourceCompTypeEnum.Heat));
                p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.RelativeHumidity, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));

                // Vapor pressure results
                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.VaporContent, RSSourceCompTypeEnum.Heat));
                p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.VaporContent, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));

                // Pore humidity results
                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.VaporPressure, RSSourceCompTypeEnum.Heat));
                p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.VaporPressure, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));

                // Relative humidity results
                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.WaterEvap, RSSourceCompTypeEnum.Heat));
                p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.WaterEvap, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));

                // Hydration results
                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.WaterNonEvap, RSSourceCompTypeEnum.Heat));
                p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.WaterNonEvap, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));
            }

            // Curves
            RSCurveDiagDef curves;
            // curves is reused: each group builds a fresh RSCurveDiagDef, fills its ListDefs, and
            // hands it to AddDiagDef before the variable is reassigned.
            curves = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            if (p.IsMoist)
            {
                // In the moist case only the temperature diagram starts with the 40.0 depth curve
                // flagged true; the maturity and strength diagrams below do not get it.
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 40.0, true, false));
            }
            // In these three diagrams the slab gets min, max and average curves, while each screed
            // gets only its average. The moisture diagrams later give the screeds all three.
            curves.ListDefs.Add(new RSBlockCurveDef(slab, RSMinMaxAveEnum.Min));
            curves.ListDefs.Add(new RSBlockCurveDef(slab, RSMinMaxAveEnum.Max));
            curves.ListDefs.Add(new RSBlockCurveDef(slab, RSMinMaxAveEnum.Ave));
            curves.ListDefs.Add(new RSBlockCurveDef(screedlower, RSMinMaxAveEnum.Ave));
            curves.ListDefs.Add(new RSBlockCurveDef(screedupper, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(curves);
            curves = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            curves.ListDefs.Add(new RSBlockCurveDef(slab, RSMinMaxAveEnum.Min));
            curves.ListDefs.Add(new RSBlockCurveDef(slab, RSMinMaxAveEnum.Max));
            curves.ListDefs.Add(new RSBlockCurveDef(slab, RSMinMaxAveEnum.Ave));
            curves.ListDefs.Add(new RSBlockCurveDef(screedlower, RSMinMaxAveEnum.Ave));
            curves.ListDefs.Add(new RSBlockCurveDef(screedupper, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(curves);
            curves = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
            curves.ListDefs.Add(new RSBlockCurveDef(slab, RSMinMaxAveEnum.Min));
            curves.ListDefs.Add(new RSBlockCurveDef(slab, RSMinMaxAveEnum.Max));
            curves.ListDefs.Add(new RSBlockCurveDef(slab, RSMinMaxAveEnum.Ave));
            curves.ListDefs.Add(new RSBlockCurveDef(screedlower, RSMinMaxAveEnum.Ave));
            curves.ListDefs.Add(new RSBlockCurveDef(screedupper, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(curves);

            // Channel comparisons are added only when not moist, and depth-curve diagrams only
            // when moist, so exactly one of the two groups reaches p.Results.
            if (!p.IsMoist)
            {
                curves = new RSCurveDiagDef(Xlator.X("Mätdata jmf. simulering"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
                // Each point channel is added twice, first with false and then with true. The air
                // channel is added once, with false, and only to the temperature diagram.
                curves.ListDefs.Add(new RSChannelCurveDef(tempchannel1, false));
                curves.ListDefs.Add(new RSChannelCurveDef(tempchannel1, true));
                curves.ListDefs.Add(new RSChannelCurveDef(tempchannel2, false));
                curves.ListDefs.Add(new RSChannelCurveDef(tempchannel2, true));
                curves.ListDefs.Add(new RSChannelCurveDef(tempchannel3, false));
                curves.ListDefs.Add(new RSChannelCurveDef(tempchannel3, true));
                curves.ListDefs.Add(new RSChannelCurveDef(innerTempchannel, false));
                p.Results.AddDiagDef(curves);

                curves = new RSCurveDiagDef(Xlator.X("Mätdata jmf. simulering"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
                curves.ListDefs.Add(new RSChannelCurveDef(tempchannel1, false));
                curves.ListDefs.Add(new RSChannelCurveDef(tempchannel1, true));
                curves.ListDefs.Add(new RSChannelCurveDef(tempchannel2, false));
                curves.ListDefs.Add(new RSChannelCurveDef(tempchannel2, true));
                curves.ListDefs.Add(new RSChannelCurveDef(tempchannel3, false));
                curves.ListDefs.Add(new RSChannelCurveDef(tempchannel3, true));
                p.Results.AddDiagDef(curves);

                curves = new RSCurveDiagDef(Xlator.X("Mätdata jmf. simulering"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
                curves.ListDefs.Add(new RSChannelCurveDef(tempchannel1, false));
                curves.ListDefs.Add(new RSChannelCurveDef(tempchannel1, true));
                curves.ListDefs.Add(new RSChannelCurveDef(tempchannel2, false));
                curves.ListDefs.Add(new RSChannelCurveDef(tempchannel2, true));
                curves.ListDefs.Add(new RSChannelCurveDef(tempchannel3, false));
                curves.ListDefs.Add(new RSChannelCurveDef(tempchannel3, true));
                p.Results.AddDiagDef(curves);
            }
            if (p.IsMoist)
            {
                // Eight depth curves on the slab at 1.0, 10.0, 20.0, 40.0, 60.0, 80.0, 90.0 and
                // 99.0, all with both flags false. The same list is repeated for every value type
                // in the moist case.
                curves = new RSCurveDiagDef(Xlator.X("Olika djup"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 1.0, false, false));
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 10.0, false, false));
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 20.0, false, false));
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 40.0, false, false));
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 60.0, false, false));
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 80.0, false, false));
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 90.0, false, false));
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 99.0, false, false));
                p.Results.AddDiagDef(curves);

                curves = new RSCurveDiagDef(Xlator.X("Olika djup"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 1.0, false, false));
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 10.0, false, false));
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 20.0, false, false));
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 40.0, false, false));
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 60.0, false, false));
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 80.0, false, false));
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 90.0, false, false));
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 99.0, false, false));
                p.Results.AddDiagDef(curves);

                curves = new RSCurveDiagDef(Xlator.X("Olika djup"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 1.0, false, false));
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 10.0, false, false));
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 20.0, false, false));
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 40.0, false, false));
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 60.0, false, false));
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 80.0, false, false));
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 90.0, false, false));
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 99.0, false, false));
                p.Results.AddDiagDef(curves);

                // For each of the five moisture value types, a block diagram is followed by a
                // depth diagram. The block diagram has the 40.0 curve flagged true, then min, max
                // and average for the slab and both screeds. That makes ten diagrams in all.
                curves = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel/ekv. djup"), RSResultValueTypeEnum.RelativeHumidity, RSSourceCompTypeEnum.Heat);
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 40.0, true, false));
                curves.ListDefs.Add(new RSBlockCurveDef(slab, RSMinMaxAveEnum.Min));
                curves.ListDefs.Add(new RSBlockCurveDef(slab, RSMinMaxAveEnum.Max));
                curves.ListDefs.Add(new RSBlockCurveDef(slab, RSMinMaxAveEnum.Ave));
                curves.ListDefs.Add(new RSBlockCurveDef(screedlower, RSMinMaxAveEnum.Min));
                curves.ListDefs.Add(new RSBlockCurveDef(screedlower, RSMinMaxAveEnum.Max));
                curves.ListDefs.Add(new RSBlockCurveDef(screedlower, RSMinMaxAveEnum.Ave));
                curves.ListDefs.Add(new RSBlockCurveDef(screedupper, RSMinMaxAveEnum.Min));
                curves.ListDefs.Add(new RSBlockCurveDef(screedupper, RSMinMaxAveEnum.Max));
                curves.ListDefs.Add(new RSBlockCurveDef(screedupper, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(curves);

                curves = new RSCurveDiagDef(Xlator.X("Olika djup"), RSResultValueTypeEnum.RelativeHumidity, RSSourceCompTypeEnum.Heat);
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 1.0, false, false));
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 10.0, false, false));
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 20.0, false, false));
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 40.0, false, false));
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 60.0, false, false));
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 80.0, false, false));
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 90.0, false, false));
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 99.0, false, false));
                p.Results.AddDiagDef(curves);

                curves = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel/ekv. djup"), RSResultValueTypeEnum.VaporContent, RSSourceCompTypeEnum.Heat);
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 40.0, true, false));
                curves.ListDefs.Add(new RSBlockCurveDef(slab, RSMinMaxAveEnum.Min));
                curves.ListDefs.Add(new RSBlockCurveDef(slab, RSMinMaxAveEnum.Max));
                curves.ListDefs.Add(new RSBlockCurveDef(slab, RSMinMaxAveEnum.Ave));
                curves.ListDefs.Add(new RSBlockCurveDef(screedlower, RSMinMaxAveEnum.Min));
                curves.ListDefs.Add(new RSBlockCurveDef(screedlower, RSMinMaxAveEnum.Max));
                curves.ListDefs.Add(new RSBlockCurveDef(screedlower, RSMinMaxAveEnum.Ave));
                curves.ListDefs.Add(new RSBlockCurveDef(screedupper, RSMinMaxAveEnum.Min));
                curves.ListDefs.Add(new RSBlockCurveDef(screedupper, RSMinMaxAveEnum.Max));
                curves.ListDefs.Add(new RSBlockCurveDef(screedupper, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(curves);

                curves = new RSCurveDiagDef(Xlator.X("Olika djup"), RSResultValueTypeEnum.VaporContent, RSSourceCompTypeEnum.Heat);
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 1.0, false, false));
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 10.0, false, false));
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 20.0, false, false));
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 40.0, false, false));
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 60.0, false, false));
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 80.0, false, false));
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 90.0, false, false));
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 99.0, false, false));
                p.Results.AddDiagDef(curves);

                curves = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel/ekv. djup"), RSResultValueTypeEnum.VaporPressure, RSSourceCompTypeEnum.Heat);
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 40.0, true, false));
                curves.ListDefs.Add(new RSBlockCurveDef(slab, RSMinMaxAveEnum.Min));
                curves.ListDefs.Add(new RSBlockCurveDef(slab, RSMinMaxAveEnum.Max));
                curves.ListDefs.Add(new RSBlockCurveDef(slab, RSMinMaxAveEnum.Ave));
                curves.ListDefs.Add(new RSBlockCurveDef(screedlower, RSMinMaxAveEnum.Min));
                curves.ListDefs.Add(new RSBlockCurveDef(screedlower, RSMinMaxAveEnum.Max));
                curves.ListDefs.Add(new RSBlockCurveDef(screedlower, RSMinMaxAveEnum.Ave));
                curves.ListDefs.Add(new RSBlockCurveDef(screedupper, RSMinMaxAveEnum.Min));
                curves.ListDefs.Add(new RSBlockCurveDef(screedupper, RSMinMaxAveEnum.Max));
                curves.ListDefs.Add(new RSBlockCurveDef(screedupper, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(curves);

                curves = new RSCurveDiagDef(Xlator.X("Olika djup"), RSResultValueTypeEnum.VaporPressure, RSSourceCompTypeEnum.Heat);
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 1.0, false, false));
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 10.0, false, false));
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 20.0, false, false));
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 40.0, false, false));
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 60.0, false, false));
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 80.0, false, false));
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 90.0, false, false));
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 99.0, false, false));
                p.Results.AddDiagDef(curves);

                curves = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel/ekv. djup"), RSResultValueTypeEnum.WaterEvap, RSSourceCompTypeEnum.Heat);
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 40.0, true, false));
                curves.ListDefs.Add(new RSBlockCurveDef(slab, RSMinMaxAveEnum.Min));
                curves.ListDefs.Add(new RSBlockCurveDef(slab, RSMinMaxAveEnum.Max));
                curves.ListDefs.Add(new RSBlockCurveDef(slab, RSMinMaxAveEnum.Ave));
                curves.ListDefs.Add(new RSBlockCurveDef(screedlower, RSMinMaxAveEnum.Min));
                curves.ListDefs.Add(new RSBlockCurveDef(screedlower, RSMinMaxAveEnum.Max));
                curves.ListDefs.Add(new RSBlockCurveDef(screedlower, RSMinMaxAveEnum.Ave));
                curves.ListDefs.Add(new RSBlockCurveDef(screedupper, RSMinMaxAveEnum.Min));
                curves.ListDefs.Add(new RSBlockCurveDef(screedupper, RSMinMaxAveEnum.Max));
                curves.ListDefs.Add(new RSBlockCurveDef(screedupper, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(curves);

                curves = new RSCurveDiagDef(Xlator.X("Olika djup"), RSResultValueTypeEnum.WaterEvap, RSSourceCompTypeEnum.Heat);
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 1.0, false, false));
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 10.0, false, false));
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 20.0, false, false));
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 40.0, false, false));
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 60.0, false, false));
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 80.0, false, false));
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 90.0, false, false));
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 99.0, false, false));
                p.Results.AddDiagDef(curves);

                curves = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel/ekv. djup"), RSResultValueTypeEnum.WaterNonEvap, RSSourceCompTypeEnum.Heat);
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 40.0, true, false));
                curves.ListDefs.Add(new RSBlockCurveDef(slab, RSMinMaxAveEnum.Min));
                curves.ListDefs.Add(new RSBlockCurveDef(slab, RSMinMaxAveEnum.Max));
                curves.ListDefs.Add(new RSBlockCurveDef(slab, RSMinMaxAveEnum.Ave));
                curves.ListDefs.Add(new RSBlockCurveDef(screedlower, RSMinMaxAveEnum.Min));
                curves.ListDefs.Add(new RSBlockCurveDef(screedlower, RSMinMaxAveEnum.Max));
                curves.ListDefs.Add(new RSBlockCurveDef(screedlower, RSMinMaxAveEnum.Ave));
                curves.ListDefs.Add(new RSBlockCurveDef(screedupper, RSMinMaxAveEnum.Min));
                curves.ListDefs.Add(new RSBlockCurveDef(screedupper, RSMinMaxAveEnum.Max));
                curves.ListDefs.Add(new RSBlockCurveDef(screedupper, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(curves);

                curves = new RSCurveDiagDef(Xlator.X("Olika djup"), RSResultValueTypeEnum.WaterNonEvap, RSSourceCompTypeEnum.Heat);
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 1.0, false, false));
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 10.0, false, false));
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 20.0, false, false));
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 40.0, false, false));
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 60.0, false, false));
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 80.0, false, false));
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 90.0, false, false));
                curves.ListDefs.Add(new RSDepthCurveDef(slab, 99.0, false, false));
                p.Results.AddDiagDef(curves);

                // The RH list of measurement points is the last definition and is added only when
                // moist.
                p.Results.AddDiagDef(new RSMeasurementPointRHListDef());
            }
        }
        #endregion
    }
}

/*
 * Builds a preset two-dimensional problem of three stacked rectangular blocks: a bottom block
 * flagged as young concrete and two screed layers above it, each screed block depending on the
 * block beneath. Init first appends handlings to the description's lists, then installs the
 * SGSMSlab01s2 size manager, creates eight named base points and builds the blocks from them. It
 * locates each block edge by its midpoint to name it, binding a boundary handling to the outer
 * bottom edge and to each block's top edge. Every handling assignment is paired with an Attach on
 * the assigned object's RefManager. The finished description is recalculated and analysed for
 * meshing, and result diagram definitions are registered, with the moisture-related set added only
 * when p.IsMoist is true.
 */
using System.Collections.Generic;

using System.Windows;

using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.StructureGeometry;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.Mesh;
using TELVINO.ConTeSt.Problem;
using TELVINO.ConTeSt.FloatGeometry2D;

namespace TELVINO.ConTeSt.Problem
{
    /// <summary>
    /// Has no state of its own, so all configuration lands on the TELVINOProblem2D passed to Init.
    /// </summary>
    public static class Slab01s2
    {
        /// <summary>
        /// Fills p in place and returns nothing. It appends to p.Descr's handling lists rather than
        /// replacing them, yet later picks block handlings by positions 0, 1 and 2, so it expects
        /// ListBlockHandling to be empty on entry. p.IsMoist is read several times and decides both
        /// what the constructors receive and which result diagrams are added.
        /// </summary>
        public static void Init(TELVINOProblem2D p)
        {
            // One cable handling and one hole handling are registered; apart from their names they
            // get no settings here.
            CDCableHandling cblh;
            cblh = new CDCableHandling(Xlator.X("Kabelhantering1"));
            p.Descr.ListCableHandling.Add(cblh);
            CDHoleHandling hlh;
            hlh = new CDHoleHandling(Xlator.X("Rörhantering1"));
            p.Descr.ListHoleHandling.Add(hlh);
            // A single weather object serves all four outer boundary handlings below. Each stores
            // it in Weather and is attached to its RefManager, so every outer top and bottom
            // boundary refers to this one instance.
            CDWeather wth;
            // p.IsMoist is passed to the weather and to the four outer boundary handlings at
            // construction; the moving-boundary and block handlings do not receive it.
            wth = new CDWeather(Xlator.X("Vädret"), p.IsMoist);
            p.Descr.ListWeather.Add(wth);
            // This handling is later bound to the young-concrete block's MovingBound rather than
            // to any edge. TempDiff = 5 is the only numeric property set on any handling in this
            // method.
            CDBdHMoving cbhmv;
            cbhmv = new CDBdHMoving(Xlator.X("Rörlig gjutrand"));
            cbhmv.TempDiff = 5;
            p.Descr.ListBoundHandling.Add(cbhmv);
            // Besides binding the young-concrete bottom edge, this handling also becomes the
            // block's ControlBbHEquDepth in moist runs.
            CDBdHBottomYC cbhbotyc;
            cbhbotyc = new CDBdHBottomYC(Xlator.X("Undersida ung betong"), p.IsMoist);
            cbhbotyc.Weather = wth;
            wth.RefManager.Attach(cbhbotyc);
            p.Descr.ListBoundHandling.Add(cbhbotyc);
            CDBdHTopYCGlatt cbhtopyc;
            cbhtopyc = new CDBdHTopYCGlatt(Xlator.X("Ovansida ung betong"), p.IsMoist);
            cbhtopyc.Weather = wth;
            wth.RefManager.Attach(cbhtopyc);
            p.Descr.ListBoundHandling.Add(cbhtopyc);
            // Both screed top handlings take their Moist from cbhtopyc, so that handling has to be
            // constructed before them.
            CDBdHTopSC cbhtopsc;
            cbhtopsc = new CDBdHTopSC(Xlator.X("Ovansida avjämning"), p.IsMoist);
            cbhtopsc.Weather = wth;
            cbhtopsc.Moist = cbhtopyc.Moist;
            wth.RefManager.Attach(cbhtopsc);
            p.Descr.ListBoundHandling.Add(cbhtopsc);
            CDBdHTopSCFloor cbhtopfl;
            cbhtopfl = new CDBdHTopSCFloor(Xlator.X("Ovansida avjämning golv"), p.IsMoist);
            cbhtopfl.Weather = wth;
            cbhtopfl.Moist = cbhtopyc.Moist;
            wth.RefManager.Attach(cbhtopfl);
            p.Descr.ListBoundHandling.Add(cbhtopfl);
            // Block handlings are appended in the order young concrete, lower screed, upper
            // screed. The blocks below fetch them by positions 0, 1 and 2, so reordering these
            // adds would hand a block the wrong handling. Only the young-concrete handling
            // receives p.Descr.SimType.
            CDBlHYoungConcrete cblyc;
            cblyc = new CDBlHYoungConcrete(Xlator.X("Ung betong"), p.Descr.SimType);
            p.Descr.ListBlockHandling.Add(cblyc);
            CDBlHScreed cblsc1;
            cblsc1 = new CDBlHScreed(Xlator.X("Avjämning undre lager"));
            p.Descr.ListBlockHandling.Add(cblsc1);
            CDBlHScreed cblsc2;
            cblsc2 = new CDBlHScreed(Xlator.X("Avjämning övre lager"));
            p.Descr.ListBlockHandling.Add(cblsc2);

            // The size manager must be in place before any base point is added, because each
            // AddBasePoint call reads p.Geo.SizeManager and passes it along with the symbolic
            // coordinate names.
            p.Geo.SizeManager = new SGSMSlab01s2();

            // The eight points form a 2 by 4 grid: columns x1 and x2 and rows y1 to y4, with
            // odd-numbered points in column x1 and even-numbered points in x2. Rows y1/y2 bound
            // the young-concrete block, y2/y3 the lower screed and y3/y4 the upper screed, so
            // neighbouring blocks share the two corner points on their common row.
            SGPoint pnt1;
            pnt1 = p.Geo.AddBasePoint("x1", "y1",p.Geo.SizeManager);
            SGPoint pnt2;
            pnt2 = p.Geo.AddBasePoint("x2", "y1", p.Geo.SizeManager);
            SGPoint pnt3;
            pnt3 = p.Geo.AddBasePoint("x1", "y2", p.Geo.SizeManager);
            SGPoint pnt4;
            pnt4 = p.Geo.AddBasePoint("x2", "y2", p.Geo.SizeManager);
            SGPoint pnt5;
            pnt5 = p.Geo.AddBasePoint("x1", "y3", p.Geo.SizeManager);
            SGPoint pnt6;
            pnt6 = p.Geo.AddBasePoint("x2", "y3", p.Geo.SizeManager);
            SGPoint pnt7;
            pnt7 = p.Geo.AddBasePoint("x1", "y4", p.Geo.SizeManager);
            SGPoint pnt8;
            pnt8 = p.Geo.AddBasePoint("x2", "y4", p.Geo.SizeManager);

            SGBlock bllyc;
            // Corners are listed around the perimeter, not row by row: pnt1 (x1,y1), pnt2 (x2,y1),
            // pnt4 (x2,y2), pnt3 (x1,y2). Swapping pnt4 and pnt3 would make the outline cross
            // itself. The other two blocks follow the same order.
            bllyc = p.AddBlock(new List<SGPoint>(new SGPoint[] { pnt1, pnt2, pnt4, pnt3 }));
            bllyc.Name.GivenName = Xlator.X("Bjälklag");
            // The code indexes BlockMapping with the block returned by AddBlock straight away,
            // relying on AddBlock having created that entry. The entry is flagged as young
            // concrete, given handling 0 and registered with that handling's RefManager.
            p.Descr.BlockMapping[bllyc].IsYoungConcrete = true;
            p.Descr.BlockMapping[bllyc].Handling = p.Descr.ListBlockHandling[0];
            p.Descr.BlockMapping[bllyc].Handling.RefManager.Attach(p.Descr.BlockMapping[bllyc]);

            SGBlock blsc1;
            blsc1 = p.AddBlock(new List<SGPoint>(new SGPoint[] { pnt3, pnt4, pnt6, pnt5 }));
            blsc1.Name.GivenName = Xlator.X("Avjämning undre lager");
            p.Descr.BlockMapping[blsc1].IsScreed = true;
            p.Descr.BlockMapping[blsc1].Handling = p.Descr.ListBlockHandling[1];
            p.Descr.BlockMapping[blsc1].Handling.RefManager.Attach(p.Descr.BlockMapping[blsc1]);
            // DependentOnBlock chains the layers from the bottom up: the lower screed depends on
            // the young-concrete block, and the upper screed depends on the lower screed.
            p.Descr.BlockMapping[blsc1].DependentOnBlock = p.Descr.BlockMapping[bllyc];

            SGBlock blsc2;
            blsc2 = p.AddBlock(new List<SGPoint>(new SGPoint[] { pnt5, pnt6, pnt8, pnt7 }));
            blsc2.Name.GivenName = Xlator.X("Avjämning övre lager");
            p.Descr.BlockMapping[blsc2].IsScreed = true;
            p.Descr.BlockMapping[blsc2].Handling = p.Descr.ListBlockHandling[2];
            p.Descr.BlockMapping[blsc2].Handling.RefManager.Attach(p.Descr.BlockMapping[blsc2]);
            p.Descr.BlockMapping[blsc2].DependentOnBlock = p.Descr.BlockMapping[blsc1];

            // Three channels sit in column mx1 at rows my3, my2 and my1, and the air channel is
            // given no position. All four are referenced only by the comparison curves that are
            // added when p.IsMoist is false.
            SGMeasurementChannel ch1;
            ch1 = p.AddChannel("mx1", "my3", Xlator.X("Snitt överst ung betong"));
            SGMeasurementChannel ch2;
            ch2 = p.AddChannel("mx1", "my2", Xlator.X("Snitt mitten ung betong"));
            SGMeasurementChannel ch3;
            ch3 = p.AddChannel("mx1", "my1", Xlator.X("Snitt underst ung betong"));
            SGMeasurementChannel chair;
            chair = p.AddChannel(SGMeasurementChannel.TypeEnum.Air, Xlator.X("Luft"));

            SGBlockBound bnd;
            double d4;
            // d4 is passed with every midpoint to FindBound. Each edge is picked by the midpoint
            // of its two corners; for example, (pnt1 + pnt2) / 2 lies halfway along row y1, which
            // selects the edge running from pnt1 to pnt2.
            d4 = 0.0005;
            bnd = bllyc.FindBound((pnt1 + pnt2) / 2, d4);
            bnd.Name.GivenName = Xlator.X("Undersida ung betong");
            CDBlockBound cbndc;
            // BoundMapping turns the geometric bound into its description entry. Setting BoundType
            // to NORMAL and Handling here is what binds this edge to cbhbotyc, and Attach
            // registers the entry with that handling.
            cbndc = p.Descr.BlockMapping[bllyc].BoundMapping[bnd];
            cbndc.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cbndc.Handling = cbhbotyc;
            cbhbotyc.RefManager.Attach(cbndc);
            // This is the only block-level Moist setting made in the method, and it exists only in
            // moist runs.
            if (p.IsMoist)
            {
                p.Descr.BlockMapping[bllyc].Moist.ControlBbHEquDepth = cbhbotyc;
            }
            // Side edges only get names. Their BoundMapping entries are not touched, so they keep
            // whatever BoundType and Handling they had when the mapping was created.
            bnd = bllyc.FindBound((pnt2 + pnt4) / 2, d4);
            bnd.Name.GivenName = Xlator.X("Höger snitt");
            bnd = bllyc.FindBound((pnt1 + pnt3) / 2, d4);
            bnd.Name.GivenName = Xlator.X("Vänster snitt");
            // The y2 edge is shared with the lower screed. Here it is found within the
            // young-concrete block and bound to cbhtopyc; the lower screed finds its own bound at
            // the same midpoint and only renames it.
            bnd = bllyc.FindBound((pnt3 + pnt4) / 2, d4);
            bnd.Name.GivenName = Xlator.X("Ovansida ung betong");
            cbndc = p.Descr.BlockMapping[bllyc].BoundMapping[bnd];
            cbndc.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cbndc.Handling = cbhtopyc;
            cbhtopyc.RefManager.Attach(cbndc);
            // The moving boundary belongs to the block mapping rather than to an edge found above.
            // It gets cbhmv and is attached to it, like every other handling assignment.
            p.Descr.BlockMapping[bllyc].MovingBound.Handling = cbhmv;
            cbhmv.RefManager.Attach(p.Descr.BlockMapping[bllyc].MovingBound);

            // In the lower screed only the top edge on row y3 gets a handling, cbhtopsc. Its
            // bottom edge uses the same (pnt3 + pnt4) / 2 midpoint as the young-concrete top, but
            // is looked up in this block's own bound set.
            bnd = blsc1.FindBound((pnt3 + pnt4) / 2, d4);
            bnd.Name.GivenName = Xlator.X("Undersida avjämning");
            bnd = blsc1.FindBound((pnt4 + pnt6) / 2, d4);
            bnd.Name.GivenName = Xlator.X("Höger snitt");
            bnd = blsc1.FindBound((pnt3 + pnt5) / 2, d4);
            bnd.Name.GivenName = Xlator.X("Vänster snitt");
            bnd = blsc1.FindBound((pnt5 + pnt6) / 2, d4);
            bnd.Name.GivenName = Xlator.X("Ovansida avjämning");
            cbndc = p.Descr.BlockMapping[blsc1].BoundMapping[bnd];
            cbndc.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cbndc.Handling = cbhtopsc;
            cbhtopsc.RefManager.Attach(cbndc);

            // The upper screed follows the same pattern. Its y3 bottom repeats the midpoint of the
            // lower screed's top, and its y4 top, the outermost edge, gets the floor variant
            // cbhtopfl.
            bnd = blsc2.FindBound((pnt5 + pnt6) / 2, d4);
            bnd.Name.GivenName = Xlator.X("Undersida avjämning");
            bnd = blsc2.FindBound((pnt6 + pnt8) / 2, d4);
            bnd.Name.GivenName = Xlator.X("Höger snitt");
            bnd = blsc2.FindBound((pnt5 + pnt7) / 2, d4);
            bnd.Name.GivenName = Xlator.X("Vänster snitt");
            bnd = blsc2.FindBound((pnt7 + pnt8) / 2, d4);
            bnd.Name.GivenName = Xlator.X("Ovansida avjämning");
            cbndc = p.Descr.BlockMapping[blsc2].BoundMapping[bnd];
            cbndc.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cbndc.Handling = cbhtopfl;
            cbhtopfl.RefManager.Attach(cbndc);
            
            // These calls act on the description as a whole, so they run only after every block,
            // mapping and boundary handling has been set. MeshSize.Analyze receives the finished
            // p.Descr.
            p.Descr.RecalcFilling();
            p.Descr.CheckBoundVisibility(false);
            p.MeshSize.Analyze(p.Descr);
            // Ten definitions are always registered: mesh, event list, two maps, and an animated
            // map plus a depth-time map for each of temperature, maturity and strength.
            p.Results.AddDiagDef(new RSMeshDiagDef());
            p.Results.AddDiagDef(new RSEventListDef());
            p.Results.AddDiagDef(new RSEarlyFreezingMapDef());
            p.Results.AddDiagDef(new RSTMaxExceededMapDef());
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.Temperature));
            p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.Temperature));
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.Maturity));
            p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.Maturity));
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.Strength));
            p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.Strength));
            // Moist runs add the same animated and depth-time pair for five more quantities,
            // making ten more definitions.
            if (p.IsMoist)
            {
                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.RelativeHumidity));
                p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.RelativeHumidity));
                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.VaporContent));
                p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.VaporContent));
                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.VaporPressure));
                p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.VaporPressure));
                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.WaterEvap));
                p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.WaterEvap));
                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.WaterNonEvap));
                p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.WaterNonEvap));
            }
            // cdd is reused as a cursor. Each diagram is filled with its curve definitions before
            // AddDiagDef is called, then a new RSCurveDiagDef is created for the next one.
            RSCurveDiagDef cdd;
            cdd = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"),RSResultValueTypeEnum.Temperature);
            // In moist runs, the temperature diagram starts with a depth curve at 20 with the flag
            // set to true, the same entry that heads each moisture min/max diagram. The maturity
            // and strength diagrams do not get it.
            if (p.IsMoist)
            {
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 20, true));
            }
            // The young-concrete block contributes min, max and average curves, while the screed
            // blocks contribute only their average. The same five curves follow in the maturity
            // and strength diagrams.
            cdd.ListDefs.Add(new RSBlockCurveDef(bllyc, RSMinMaxAveEnum.Min));
            cdd.ListDefs.Add(new RSBlockCurveDef(bllyc, RSMinMaxAveEnum.Max));
            cdd.ListDefs.Add(new RSBlockCurveDef(bllyc, RSMinMaxAveEnum.Ave));
            cdd.ListDefs.Add(new RSBlockCurveDef(blsc1, RSMinMaxAveEnum.Ave));
            cdd.ListDefs.Add(new RSBlockCurveDef(blsc2, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(cdd);
            cdd = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.Maturity);
            cdd.ListDefs.Add(new RSBlockCurveDef(bllyc, RSMinMaxAveEnum.Min));
            cdd.ListDefs.Add(new RSBlockCurveDef(bllyc, RSMinMaxAveEnum.Max));
            cdd.ListDefs.Add(new RSBlockCurveDef(bllyc, RSMinMaxAveEnum.Ave));
            cdd.ListDefs.Add(new RSBlockCurveDef(blsc1, RSMinMaxAveEnum.Ave));
            cdd.ListDefs.Add(new RSBlockCurveDef(blsc2, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(cdd);
            cdd = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.Strength);
            cdd.ListDefs.Add(new RSBlockCurveDef(bllyc, RSMinMaxAveEnum.Min));
            cdd.ListDefs.Add(new RSBlockCurveDef(bllyc, RSMinMaxAveEnum.Max));
            cdd.ListDefs.Add(new RSBlockCurveDef(bllyc, RSMinMaxAveEnum.Ave));
            cdd.ListDefs.Add(new RSBlockCurveDef(blsc1, RSMinMaxAveEnum.Ave));
            cdd.ListDefs.Add(new RSBlockCurveDef(blsc2, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(cdd);
            // Only non-moist runs compare channels. Each of ch1 to ch3 is added twice, first with
            // false and then with true, and the air channel is added once, to the temperature
            // diagram only. This gives 7 curves for temperature and 6 each for maturity and
            // strength.
            if (!p.IsMoist)
            {
                cdd = new RSCurveDiagDef(Xlator.X("Mätdata jmf. simulering"), RSResultValueTypeEnum.Temperature);
                cdd.ListDefs.Add(new RSChannelCurveDef(ch1, false));
                cdd.ListDefs.Add(new RSChannelCurveDef(ch1, true));
                cdd.ListDefs.Add(new RSChannelCurveDef(ch2, false));
                cdd.ListDefs.Add(new RSChannelCurveDef(ch2, true));
                cdd.ListDefs.Add(new RSChannelCurveDef(ch3, false));
                cdd.ListDefs.Add(new RSChannelCurveDef(ch3, true));
                cdd.ListDefs.Add(new RSChannelCurveDef(chair, false));
                p.Results.AddDiagDef(cdd);
                cdd = new RSCurveDiagDef(Xlator.X("Mätdata jmf. simulering"), RSResultValueTypeEnum.Maturity);
                cdd.ListDefs.Add(new RSChannelCurveDef(ch1, false));
                cdd.ListDefs.Add(new RSChannelCurveDef(ch1, true));
                cdd.ListDefs.Add(new RSChannelCurveDef(ch2, false));
                cdd.ListDefs.Add(new RSChannelCurveDef(ch2, true));
                cdd.ListDefs.Add(new RSChannelCurveDef(ch3, false));
                cdd.ListDefs.Add(new RSChannelCurveDef(ch3, true));
                p.Results.AddDiagDef(cdd);
                cdd = new RSCurveDiagDef(Xlator.X("Mätdata jmf. simulering"), RSResultValueTypeEnum.Strength);
                cdd.ListDefs.Add(new RSChannelCurveDef(ch1, false));
                cdd.ListDefs.Add(new RSChannelCurveDef(ch1, true));
                cdd.ListDefs.Add(new RSChannelCurveDef(ch2, false));
                cdd.ListDefs.Add(new RSChannelCurveDef(ch2, true));
                cdd.ListDefs.Add(new RSChannelCurveDef(ch3, false));
                cdd.ListDefs.Add(new RSChannelCurveDef(ch3, true));
                p.Results.AddDiagDef(cdd);
            }
            if (p.IsMoist)
            {
                // Moist runs get depth curves for the young-concrete block instead of channel
                // curves. The same eight depths (1, 10, 20, 40, 60, 80, 90, 99) are used with the
                // flag set to false, for temperature, maturity and strength alike.
                cdd = new RSCurveDiagDef(Xlator.X("Olika djup"), RSResultValueTypeEnum.Temperature);
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 1, false));
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 10, false));
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 20, false));
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 40, false));
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 60, false));
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 80, false));
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 90, false));
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 99, false));
                p.Results.AddDiagDef(cdd);
                cdd = new RSCurveDiagDef(Xlator.X("Olika djup"), RSResultValueTypeEnum.Maturity);
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 1, false));
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 10, false));
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 20, false));
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 40, false));
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 60, false));
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 80, false));
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 90, false));
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 99, false));
                p.Results.AddDiagDef(cdd);
                cdd = new RSCurveDiagDef(Xlator.X("Olika djup"), RSResultValueTypeEnum.Strength);
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 1, false));
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 10, false));
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 20, false));
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 40, false));
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 60, false));
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 80, false));
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 90, false));
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 99, false));
                p.Results.AddDiagDef(cdd);
                // Each of the five moisture quantities gets two diagrams. The first holds the
                // flagged depth curve at 20 plus min, max and average for all three blocks, 10
                // curves in all; the second holds the eight depth curves. Counting everything, a
                // moist run registers 37 definitions and a dry run 16.
                cdd = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel/ekv. djup"), RSResultValueTypeEnum.RelativeHumidity);
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 20, true));
                cdd.ListDefs.Add(new RSBlockCurveDef(bllyc, RSMinMaxAveEnum.Min));
                cdd.ListDefs.Add(new RSBlockCurveDef(bllyc, RSMinMaxAveEnum.Max));
                cdd.ListDefs.Add(new RSBlockCurveDef(bllyc, RSMinMaxAveEnum.Ave));
                cdd.ListDefs.Add(new RSBlockCurveDef(blsc1, RSMinMaxAveEnum.Min));
                cdd.ListDefs.Add(new RSBlockCurveDef(blsc1, RSMinMaxAveEnum.Max));
                cdd.ListDefs.Add(new RSBlockCurveDef(blsc1, RSMinMaxAveEnum.Ave));
                cdd.ListDefs.Add(new RSBlockCurveDef(blsc2, RSMinMaxAveEnum.Min));
                cdd.ListDefs.Add(new RSBlockCurveDef(blsc2, RSMinMaxAveEnum.Max));
                cdd.ListDefs.Add(new RSBlockCurveDef(blsc2, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(cdd);
                cdd = new RSCurveDiagDef(Xlator.X("Olika djup"), RSResultValueTypeEnum.RelativeHumidity);
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 1, false));
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 10, false));
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 20, false));
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 40, false));
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 60, false));
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 80, false));
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 90, false));
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 99, false));
                p.Results.AddDiagDef(cdd);
                cdd = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel/ekv. djup"), RSResultValueTypeEnum.VaporContent);
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 20, true));
                cdd.ListDefs.Add(new RSBlockCurveDef(bllyc, RSMinMaxAveEnum.Min));
                cdd.ListDefs.Add(new RSBlockCurveDef(bllyc, RSMinMaxAveEnum.Max));
                cdd.ListDefs.Add(new RSBlockCurveDef(bllyc, RSMinMaxAveEnum.Ave));
                cdd.ListDefs.Add(new RSBlockCurveDef(blsc1, RSMinMaxAveEnum.Min));
                cdd.ListDefs.Add(new RSBlockCurveDef(blsc1, RSMinMaxAveEnum.Max));
                cdd.ListDefs.Add(new RSBlockCurveDef(blsc1, RSMinMaxAveEnum.Ave));
                cdd.ListDefs.Add(new RSBlockCurveDef(blsc2, RSMinMaxAveEnum.Min));
                cdd.ListDefs.Add(new RSBlockCurveDef(blsc2, RSMinMaxAveEnum.Max));
                cdd.ListDefs.Add(new RSBlockCurveDef(blsc2, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(cdd);
                cdd = new RSCurveDiagDef(Xlator.X("Olika djup"), RSResultValueTypeEnum.VaporContent);
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 1, false));
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 10, false));
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 20, false));
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 40, false));
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 60, false));
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 80, false));
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 90, false));
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 99, false));
                p.Results.AddDiagDef(cdd);
                cdd = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel/ekv. djup"), RSResultValueTypeEnum.VaporPressure);
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 20, true));
                cdd.ListDefs.Add(new RSBlockCurveDef(bllyc, RSMinMaxAveEnum.Min));
                cdd.ListDefs.Add(new RSBlockCurveDef(bllyc, RSMinMaxAveEnum.Max));
                cdd.ListDefs.Add(new RSBlockCurveDef(bllyc, RSMinMaxAveEnum.Ave));
                cdd.ListDefs.Add(new RSBlockCurveDef(blsc1, RSMinMaxAveEnum.Min));
                cdd.ListDefs.Add(new RSBlockCurveDef(blsc1, RSMinMaxAveEnum.Max));
                cdd.ListDefs.Add(new RSBlockCurveDef(blsc1, RSMinMaxAveEnum.Ave));
                cdd.ListDefs.Add(new RSBlockCurveDef(blsc2, RSMinMaxAveEnum.Min));
                cdd.ListDefs.Add(new RSBlockCurveDef(blsc2, RSMinMaxAveEnum.Max));
                cdd.ListDefs.Add(new RSBlockCurveDef(blsc2, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(cdd);
                cdd = new RSCurveDiagDef(Xlator.X("Olika djup"), RSResultValueTypeEnum.VaporPressure);
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 1, false));
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 10, false));
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 20, false));
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 40, false));
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 60, false));
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 80, false));
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 90, false));
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 99, false));
                p.Results.AddDiagDef(cdd);
                cdd = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel/ekv. djup"), RSResultValueTypeEnum.WaterEvap);
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 20, true));
                cdd.ListDefs.Add(new RSBlockCurveDef(bllyc, RSMinMaxAveEnum.Min));
                cdd.ListDefs.Add(new RSBlockCurveDef(bllyc, RSMinMaxAveEnum.Max));
                cdd.ListDefs.Add(new RSBlockCurveDef(bllyc, RSMinMaxAveEnum.Ave));
                cdd.ListDefs.Add(new RSBlockCurveDef(blsc1, RSMinMaxAveEnum.Min));
                cdd.ListDefs.Add(new RSBlockCurveDef(blsc1, RSMinMaxAveEnum.Max));
                cdd.ListDefs.Add(new RSBlockCurveDef(blsc1, RSMinMaxAveEnum.Ave));
                cdd.ListDefs.Add(new RSBlockCurveDef(blsc2, RSMinMaxAveEnum.Min));
                cdd.ListDefs.Add(new RSBlockCurveDef(blsc2, RSMinMaxAveEnum.Max));
                cdd.ListDefs.Add(new RSBlockCurveDef(blsc2, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(cdd);
                cdd = new RSCurveDiagDef(Xlator.X("Olika djup"), RSResultValueTypeEnum.WaterEvap);
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 1, false));
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 10, false));
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 20, false));
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 40, false));
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 60, false));
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 80, false));
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 90, false));
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 99, false));
                p.Results.AddDiagDef(cdd);
                cdd = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel/ekv. djup"), RSResultValueTypeEnum.WaterNonEvap);
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 20, true));
                cdd.ListDefs.Add(new RSBlockCurveDef(bllyc, RSMinMaxAveEnum.Min));
                cdd.ListDefs.Add(new RSBlockCurveDef(bllyc, RSMinMaxAveEnum.Max));
                cdd.ListDefs.Add(new RSBlockCurveDef(bllyc, RSMinMaxAveEnum.Ave));
                cdd.ListDefs.Add(new RSBlockCurveDef(blsc1, RSMinMaxAveEnum.Min));
                cdd.ListDefs.Add(new RSBlockCurveDef(blsc1, RSMinMaxAveEnum.Max));
                cdd.ListDefs.Add(new RSBlockCurveDef(blsc1, RSMinMaxAveEnum.Ave));
                cdd.ListDefs.Add(new RSBlockCurveDef(blsc2, RSMinMaxAveEnum.Min));
                cdd.ListDefs.Add(new RSBlockCurveDef(blsc2, RSMinMaxAveEnum.Max));
                cdd.ListDefs.Add(new RSBlockCurveDef(blsc2, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(cdd);
                cdd = new RSCurveDiagDef(Xlator.X("Olika djup"), RSResultValueTypeEnum.WaterNonEvap);
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 1, false));
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 10, false));
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 20, false));
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 40, false));
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 60, false));
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 80, false));
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 90, false));
                cdd.ListDefs.Add(new RSDepthCurveDef(bllyc, 99, false));
                p.Results.AddDiagDef(cdd);
                // This definition is added only in moist runs, takes no constructor arguments and
                // is registered after every curve diagram.
                RSMeasurementPointRHListDef mrhd1;
                mrhd1 = new RSMeasurementPointRHListDef();
                p.Results.AddDiagDef(mrhd1);
            }
        }
    }
}

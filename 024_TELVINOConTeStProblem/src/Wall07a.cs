/*
 * Builds one complete problem setup in a single pass by filling the TELVINOProblem2D handed to
 * Init. Handling objects for cables, holes, weather, boundaries and block materials go into
 * p.Descr first. Then the cross-section is defined as named base points resolved through an
 * SGSMWall07a size manager, and four blocks are built from them. Block edges are picked out by
 * probing each block at an edge midpoint, and each edge gets a type and a handling. Every Handling
 * or Weather assignment is followed by an Attach on the referenced object's RefManager. Filling,
 * visibility and mesh sizes are recomputed only once all blocks and bounds exist, and the method
 * ends by registering result diagrams.
 */
using System.Collections.Generic;
using System.Linq;

using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.StructureGeometry;
using static TELVINO.ConTeSt.MiscNoSer.Xlator;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.FloatGeometry2D;

namespace TELVINO.ConTeSt.Problem {
    /// <summary>
    /// Holds no state of its own; all setup is written into the problem passed to Init. Nothing
    /// here checks whether that problem was already set up, so a second call repeats every Add.
    /// </summary>
    public static class Wall07a {
        /// <summary>
        /// Expects p to already own Descr, Geo, MeshSize and Results, since every step writes into
        /// them. The steps depend on each other: handlings first, then geometry and blocks, then
        /// bounds that refer to both, then recalculation, meshing and results.
        /// </summary>
        public static void Init(TELVINOProblem2D p) {
            // The cable and hole handlings are added to their lists but are not referred to again
            // in this method.
            p.Descr.ListCableHandling.Add(new CDCableHandling(XI("9abe2296-66d4-42ed-b81b-b2c3d44bd7f7", "Kabelhantering1") ) );
            p.Descr.ListHoleHandling.Add(new CDHoleHandling(XI("74058485-369c-4ff4-909a-71e8e1612cc9", "Rörhantering1") ) );

            // The weather object is built with the problem's own IsMoist value; all boundary
            // handlings that need weather are linked to it further down.
            CDWeather weather1 = new CDWeather(XI("0945c3ee-3186-42ce-9dc9-466dd78b71af", "Vädret"), p.IsMoist);
            p.Descr.ListWeather.Add(weather1);

            // movingGjutRand is linked at the end of the bound setup to the wall block's
            // MovingBound; its TempDiff of 5 is the only property this method sets on it.
            CDBdHMoving movingGjutRand = new CDBdHMoving(XI("203a51e1-b37d-43f2-9a61-228e2ce94abc", "Rörlig gjutrand"));
            movingGjutRand.TempDiff = 5;
            p.Descr.ListBoundHandling.Add(movingGjutRand);
            // markUndre is a fixed non-air condition with HTC 1000, layers switched off and Temp
            // 6. It is used only for the bottom cut of the marken block.
            CDBdHConstantNonAir markUndre = new CDBdHConstantNonAir(XI("825b14d6-cb73-434f-903a-7b648ff32fa4", "Mark undre snitt"));
            markUndre.HTC.HTC = 1000;
            markUndre.HTC.UseLayers = false;
            markUndre.Temp = 6;
            p.Descr.ListBoundHandling.Add(markUndre);

            // The top and vertical handlings read their weather from ListWeather[0] rather than
            // from weather1; the two are the same object only if ListWeather was empty on entry.
            // Each handling is attached to that weather's RefManager right after assignment, and
            // is also added to ListBoundHandling.
            CDBdHTopYC topYC_YB = new CDBdHTopYC(XI("8b03d900-d31c-4b7e-bc2a-b368871eafd1", "Ovansida mark"), false);
            topYC_YB.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(topYC_YB);
            p.Descr.ListBoundHandling.Add(topYC_YB);

            // topYC, topHogerOldC and topVansterOldC are built the same way and differ only in
            // name. Each one is later assigned to a different top edge, so a change to one of them
            // affects only that edge.
            CDBdHTopYC topYC = new CDBdHTopYC(XI("4408721c-6340-4f2f-83b2-7642fabe2d9a", "Ovansida ung betong"), false);
            topYC.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(topYC);
            p.Descr.ListBoundHandling.Add(topYC);
            CDBdHTopYC topHogerOldC = new CDBdHTopYC(XI("43f83706-65d5-456e-aeb9-7dcd77e99d31", "Ovansida höger gammal betong"), false);
            topHogerOldC.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(topHogerOldC);
            p.Descr.ListBoundHandling.Add(topHogerOldC);
            CDBdHTopYC topVansterOldC = new CDBdHTopYC(XI("8a3cb46c-599b-47c4-a7fe-18ca69f75d33", "Ovansida vänster gammal betong"), false);
            topVansterOldC.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(topVansterOldC);
            p.Descr.ListBoundHandling.Add(topVansterOldC);

            // Both wall-side handlings are built with the same constructor flags (true, false) and
            // differ only in name. vertLeft below is a plain CDBdHVertical, and it is used only
            // for the lower left edge of platta.
            CDBdHVerticalYC vertLeftYC = new CDBdHVerticalYC(XI("1343c9dc-bfea-4601-87da-243220dbd303", "Vänster sida ung betong"), true, false);
            vertLeftYC.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(vertLeftYC);
            p.Descr.ListBoundHandling.Add(vertLeftYC);
            CDBdHVerticalYC vertRightYC = new CDBdHVerticalYC(XI("9749f111-6f1e-46e7-bd24-f8d38e7d70e7", "Höger sida ung betong"), true, false);
            vertRightYC.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(vertRightYC);
            p.Descr.ListBoundHandling.Add(vertRightYC);
            CDBdHVertical vertLeft = new CDBdHVertical(XI("df0b1e6f-3f9b-40c2-a179-ca3c2433187d", "Vänster sida platta på mark"), false);
            vertLeft.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(vertLeft);
            p.Descr.ListBoundHandling.Add(vertLeft);

            // One block handling per material. The two concrete handlings are built with
            // CDSimTypeEnum.Temp. They are only created and listed here, and are assigned to
            // blocks once the geometry exists.
            CDBlHGround ground = new CDBlHGround(XI("0bc5e87d-56a2-4ead-8074-a4a0fe7dd5fa", "Mark"));
            CDBlHOldConcrete oldConcrete = new CDBlHOldConcrete(XI("9d25b2df-7c18-4a85-a7ff-0e56c4662138", "Gammal betong"), CDSimTypeEnum.Temp);
            CDBlHYoungConcrete youngConcrete = new CDBlHYoungConcrete(XI("5155e77c-a1f5-4953-9ffe-8a10d8191437", "Ung betong"), CDSimTypeEnum.Temp);
            CDBlHInsMtrl insMtrl = new CDBlHInsMtrl(XI("f37854ac-1c09-4b63-9c29-704e491beba1", "Isolering"));
            p.Descr.ListBlockHandling.Add(ground );
            p.Descr.ListBlockHandling.Add(oldConcrete);
            p.Descr.ListBlockHandling.Add(youngConcrete);
            p.Descr.ListBlockHandling.Add(insMtrl); 

            // The size manager must be set before any AddBasePoint call, because each point is
            // created from an x name and a y name passed together with this manager. Points that
            // reuse a name, such as x1y1 and x1y3, get the same x entry from the manager.
            p.Geo.SizeManager = new SGSMWall07a();
            SGPoint x1y1 = p.Geo.AddBasePoint("x1", "y1", p.Geo.SizeManager);
            SGPoint x4y1 = p.Geo.AddBasePoint("x4", "y1", p.Geo.SizeManager);
            SGPoint x2y2 = p.Geo.AddBasePoint("x2", "y2", p.Geo.SizeManager);
            SGPoint x5y2 = p.Geo.AddBasePoint("x5", "y2", p.Geo.SizeManager);
            SGPoint x1y3 = p.Geo.AddBasePoint("x1", "y3", p.Geo.SizeManager);
            SGPoint x2y3 = p.Geo.AddBasePoint("x2", "y3", p.Geo.SizeManager);
            SGPoint x6y3 = p.Geo.AddBasePoint("x6", "y3", p.Geo.SizeManager);
            SGPoint x4y3 = p.Geo.AddBasePoint("x4", "y3", p.Geo.SizeManager);
            SGPoint x2y4 = p.Geo.AddBasePoint("x2", "y4", p.Geo.SizeManager);
            SGPoint x2y5 = p.Geo.AddBasePoint("x2", "y5", p.Geo.SizeManager);
            SGPoint x3y5 = p.Geo.AddBasePoint("x3", "y5", p.Geo.SizeManager);
            SGPoint x4y5 = p.Geo.AddBasePoint("x4", "y5", p.Geo.SizeManager);
            SGPoint x2y6 = p.Geo.AddBasePoint("x2", "y6", p.Geo.SizeManager);
            SGPoint x3y6 = p.Geo.AddBasePoint("x3", "y6", p.Geo.SizeManager);
            // In the points with a d suffix the variable names do not always match the names
            // passed in. x2y3d uses x2d with plain y3, and x4y3d uses plain x4 with y3d, so go by
            // the arguments when changing coordinates.
            SGPoint x2y2d = p.Geo.AddBasePoint("x2d", "y2d", p.Geo.SizeManager);
            SGPoint x5y2d = p.Geo.AddBasePoint("x5d", "y2d", p.Geo.SizeManager);
            SGPoint x2y3d = p.Geo.AddBasePoint("x2d", "y3", p.Geo.SizeManager);
            SGPoint x6y3d = p.Geo.AddBasePoint("x6d", "y3d", p.Geo.SizeManager);
            SGPoint x4y3d = p.Geo.AddBasePoint("x4", "y3d", p.Geo.SizeManager);

            // Each block lists its corner points in the order they follow around its outline.
            // marken and isolering share x2y2d, x5y2d, x6y3d, x4y3d and x2y3d. isolering and
            // platta share x2y3, x2y2, x5y2, x6y3 and x4y3. platta and vägg share x2y5 and x3y5,
            // so neighbouring blocks have common corner points.
            SGBlock marken = p.AddBlock(new List<SGPoint>() { x1y1, x4y1, x4y3d, x6y3d, x5y2d, x2y2d, x2y3d, x1y3 } );
            marken.Name.GivenName = XI("ec21bf85-acd9-490d-8cdf-7f92ab08643b", "Mark");
            // BlockMapping[marken] is the description entry keyed by the block. The same pattern
            // is repeated for every block: set the young-concrete flag, assign the handling, then
            // attach the entry to that handling's RefManager.
            p.Descr.BlockMapping[marken].IsYoungConcrete = false;
            p.Descr.BlockMapping[marken].Handling = ground;
            p.Descr.BlockMapping[marken].Handling.RefManager.Attach(p.Descr.BlockMapping[marken]);
            // Only marken has its start temperature type set here (GroundModel). The other blocks
            // keep whatever StartTemp their entries already have.
            p.Descr.BlockMapping[marken].StartTemp.TempType = CDStartTemp.StartTempType.GroundModel;


            // isolering's outline runs out along the shared edges with marken and back along the
            // shared edges with platta, closing at x2y3 and x2y3d.
            SGBlock isolering = p.AddBlock(new List<SGPoint>() { x2y2d, x5y2d, x6y3d, x4y3d, x4y3, x6y3, x5y2, x2y2, x2y3, x2y3d } );
            isolering.Name.GivenName = XI("64d5b281-885a-43d2-94c4-e31d262eb3be", "Isolering");
            p.Descr.BlockMapping[isolering].IsYoungConcrete = false;
            p.Descr.BlockMapping[isolering].Handling = insMtrl;
            p.Descr.BlockMapping[isolering].Handling.RefManager.Attach(p.Descr.BlockMapping[isolering]);

            // platta includes x2y4 between x2y5 and x2y3, so its left side becomes two edges. That
            // split lets the lower edge get its own handling and the upper edge copy the wall's
            // left side.
            SGBlock platta = p.AddBlock(new List<SGPoint>() { x2y3, x2y2, x5y2, x6y3, x4y3, x4y5, x3y5, x2y5, x2y4 } );
            platta.Name.GivenName = XI("725d9350-0dea-45e9-8a80-2b73ffa8bb4b", "Platta på mark");
            p.Descr.BlockMapping[platta].IsYoungConcrete = false;
            p.Descr.BlockMapping[platta].Handling = oldConcrete;
            p.Descr.BlockMapping[platta].Handling.RefManager.Attach(p.Descr.BlockMapping[platta]);

            SGBlock vägg = p.AddBlock(new List<SGPoint>() { x2y5, x3y5, x3y6, x2y6 } );
            vägg.Name.GivenName = XI("e66d0696-2d85-4112-8eee-0fef1260f627", "Vägg");
            // vägg is the only block marked as young concrete, and the only one whose filling type
            // is set (HeightSpeed). RecalcFilling is called only after this and all bounds are in
            // place.
            p.Descr.BlockMapping[vägg].IsYoungConcrete = true;
            p.Descr.BlockMapping[vägg].Handling = youngConcrete;
            p.Descr.BlockMapping[vägg].Handling.RefManager.Attach(p.Descr.BlockMapping[vägg]);
            p.Descr.BlockMapping[vägg].Filling.Type = CDFillingYC.FillingType.HeightSpeed;


            // Channels are placed by coordinate names on a three-by-three grid, with mx1 to mx3
            // paired with my1 to my3. Each pair is used exactly once, giving nine channels.
            SGMeasurementChannel nedreYttreYBG = p.AddChannel("mx1", "my1", XI("242bcbdc-bfc6-42e9-9f37-3e35b3ec353b", "Nedre yttre ung betong") ); 
            SGMeasurementChannel nedreMittenYBG = p.AddChannel("mx2", "my1", XI("ecfc7749-ead1-48da-a780-23e5a7f8c8f3", "Nedre mitten ung betong") );
            SGMeasurementChannel nedreInreYBG = p.AddChannel("mx3", "my1", XI("775b1751-20fe-4292-9eb3-1223049b0ba0", "Nedre inre ung betong") ); 
            SGMeasurementChannel mittenYttreYBG = p.AddChannel("mx1", "my2", XI("0e46de82-8b3f-4775-a94a-401d9a4b6204", "Mitten yttre ung betong") );
            SGMeasurementChannel mittenMittenYBG = p.AddChannel("mx2", "my2", XI("8eff2b3b-f3a6-4602-801d-e92ec7dfcca7", "Mitten mitten ung betong") );
            SGMeasurementChannel mittenInreYBG = p.AddChannel("mx3", "my2", XI("a5d8aec9-ca26-48ee-b528-6cf76f048833", "Mitten inre ung betong") ); 
            SGMeasurementChannel ovreYttreYBG = p.AddChannel("mx1", "my3", XI("0c354f9b-9e9a-4e7a-b8fe-3f5f8075fc79", "Övre yttre ung betong") ); 
            SGMeasurementChannel ovreMittenYBG = p.AddChannel("mx2", "my3", XI("419afecd-bad3-492f-8507-a0c4cdc27225", "Övre mitten ung betong") ); 
            SGMeasurementChannel ovreInreYBG = p.AddChannel("mx3", "my3", XI("688f0eee-ea9a-4f08-947c-63445a0b20b8", "Övre inre ung betong") ); 
            // The air channel is created by type instead of by coordinate names, and it appears
            // only in the temperature comparison diagram.
            SGMeasurementChannel tempLuft = p.AddChannel(SGMeasurementChannel.TypeEnum.Air, XI("f6e33ded-9e8e-4e8f-ac38-cff735e0d3f4", "Luft") );

            // Ändra randvillkor
            SGBlockBound marknedreSnitt = marken.FindBound( (x1y1 + x4y1) / 2, 5e-4);
            // The bottom cut of marken is set to NORMAL with markUndre. Apart from the top, it is
            // the only marken edge given its own handling; the left and right cuts below are only
            // named.
            marknedreSnitt.Name.GivenName = XI("90cb8ac8-108a-4471-8a3c-42130af38c70", "Undre snitt");
            CDBlockBound cdMarkBoundUndreSnitt = p.Descr.BlockMapping[marken].BoundMapping[marknedreSnitt];
            cdMarkBoundUndreSnitt.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cdMarkBoundUndreSnitt.Handling = markUndre;
            markUndre.RefManager.Attach(cdMarkBoundUndreSnitt);

            // FindBound looks for the block edge passing through the given point, within 5e-4.
            // Each probe is the midpoint of the edge's two end points; for example, corners at (0,
            // 0) and (4, 0) give (2, 0). If a point is moved, the two corners passed here must
            // still be the ends of one edge of that block.
            SGBlockBound marknvansterSnitt = marken.FindBound( (x1y1 + x1y3) / 2, 5e-4);
            marknvansterSnitt.Name.GivenName = XI("10b7abc6-513a-4d7a-9961-c774de36aede", "Vänster snitt");
            SGBlockBound marknhogerSnitt = marken.FindBound((x4y1 + x4y3d) / 2, 5e-4);
            marknhogerSnitt.Name.GivenName = XI("a7e9e2e0-18d8-4c31-baba-94d6c20e3780", "Höger snitt");
            // The top of marken runs from x1y3 to x2y3d. It gets topYC_YB, the same handling later
            // used for the top of isolering, so both edges are attached to one handling.
            SGBlockBound markenovreSnitt = marken.FindBound((x1y3 + x2y3d) / 2, 5e-4);
            markenovreSnitt.Name.GivenName = XI("8c3016c2-0ca4-44c8-872e-78981667d8bf", "Ovansida");
            CDBlockBound cdMarkBoundOvreSnitt = p.Descr.BlockMapping[marken].BoundMapping[markenovreSnitt];
            cdMarkBoundOvreSnitt.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cdMarkBoundOvreSnitt.Handling = topYC_YB;
            topYC_YB.RefManager.Attach(cdMarkBoundOvreSnitt);
            
            // isolering's right cut is only named. Its top, between x2y3d and x2y3, gets topYC_YB
            // like marken's top.
            SGBlockBound isoHogerSnitt = isolering.FindBound((x4y3 + x4y3d) / 2, 5e-4);
            isoHogerSnitt.Name.GivenName = XI("b4abd73f-087e-45e1-9b2f-ba8c4aabcb5c", "Höger snitt");
            SGBlockBound isoOvreSnitt = isolering.FindBound((x2y3 + x2y3d) / 2, 5e-4);
            isoOvreSnitt.Name.GivenName = XI("fde30a8e-2047-49de-bbf2-cf3425b75b07", "Ovansida");
            CDBlockBound cdIsoBoundOvreSnitt = p.Descr.BlockMapping[isolering].BoundMapping[isoOvreSnitt];
            cdIsoBoundOvreSnitt.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cdIsoBoundOvreSnitt.Handling = topYC_YB;
            topYC_YB.RefManager.Attach(cdIsoBoundOvreSnitt);

            // platta's right cut is only named. Its top is split at x3y5: the edge from x3y5 to
            // x4y5 gets topHogerOldC. The edge from x2y5 to x3y5, whose corners vägg also uses,
            // gets topVansterOldC.
            SGBlockBound plattaHogerSnitt = platta.FindBound((x4y3 + x4y5) / 2, 5e-4); 
            plattaHogerSnitt.Name.GivenName = XI("0cbe58f6-434e-4050-a4e7-8b03331ba1b9", "Höger snitt");
            SGBlockBound plattaOvreSnitt = platta.FindBound((x3y5 + x4y5) / 2, 5e-4); 
            plattaOvreSnitt.Name.GivenName = XI("0aed2f64-dfd3-4a5c-b27c-3414089ea6bf", "Ovansida höger");
            CDBlockBound cdPlattaBoundOvreSnitt = p.Descr.BlockMapping[platta].BoundMapping[plattaOvreSnitt];
            cdPlattaBoundOvreSnitt.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cdPlattaBoundOvreSnitt.Handling = topHogerOldC;
            topHogerOldC.RefManager.Attach(cdPlattaBoundOvreSnitt);
            SGBlockBound plattaOvreVanSnitt = platta.FindBound((x2y5 + x3y5) / 2, 5e-4);
            plattaOvreVanSnitt.Name.GivenName = XI("cd1b8d5c-2356-427c-b2d5-3a45635668f0", "Ovansida vänster");
            CDBlockBound cdPlattaBoundOvreVanSnitt = p.Descr.BlockMapping[platta].BoundMapping[plattaOvreVanSnitt];
            cdPlattaBoundOvreVanSnitt.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cdPlattaBoundOvreVanSnitt.Handling = topVansterOldC;
            topVansterOldC.RefManager.Attach(cdPlattaBoundOvreVanSnitt);
            // The lower left edge of platta, from x2y3 to x2y4, is an ordinary NORMAL bound using
            // vertLeft.
            SGBlockBound plattaVanSnittNedre = platta.FindBound((x2y3 + x2y4) / 2, 5e-4);
            plattaVanSnittNedre.Name.GivenName = XI("6ce04c17-0b0b-4e60-9ad6-fb65cc252754", "Vänster sida nedre del");
            CDBlockBound cdPlattaBoundVanSnittNedre = p.Descr.BlockMapping[platta].BoundMapping[plattaVanSnittNedre];
            cdPlattaBoundVanSnittNedre.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cdPlattaBoundVanSnittNedre.Handling = vertLeft;
            vertLeft.RefManager.Attach(cdPlattaBoundVanSnittNedre);
            // The upper left edge, from x2y4 to x2y5, is set to COPY and is given no Handling. It
            // takes its boundary from the wall's left side, linked on the following lines.
            SGBlockBound plattaVanSnittOvre = platta.FindBound((x2y4 + x2y5) / 2, 5e-4);
            plattaVanSnittOvre.Name.GivenName = XI("2f08aab8-752d-4099-977f-7d096249c8be", "Vänster sida övre del");
            CDBlockBound cdPlattaBoundVanSnittOvre = p.Descr.BlockMapping[platta].BoundMapping[plattaVanSnittOvre];
            cdPlattaBoundVanSnittOvre.BoundType = CDBlockBound.BoundTypeType.COPY;

            // The wall's left bound is looked up inline here and again as vaggVanSide just after,
            // with the same midpoint and tolerance. The copy link is two-sided: the copying bound
            // points at its source through CopyBoundary, and the source attaches the copier in its
            // CopyRefManager.
            CDBlockBound cdPlattaBoundzVanSnitt = p.Descr.BlockMapping[vägg].BoundMapping[vägg.FindBound((x2y5 + x2y6) / 2, 5e-4) ];
            cdPlattaBoundVanSnittOvre.CopyBoundary = cdPlattaBoundzVanSnitt;
            cdPlattaBoundzVanSnitt.CopyRefManager.Attach(cdPlattaBoundVanSnittOvre);
            // Setting the wall's left side to NORMAL with vertLeftYC afterwards leaves the copy
            // link in place. Nothing in this method clears CopyBoundary on the platta bound.
            SGBlockBound vaggVanSide = vägg.FindBound((x2y5 + x2y6) / 2, 5e-4);
            vaggVanSide.Name.GivenName = XI("149950bf-d35d-48e9-9faf-b9204c0f0af7", "Vänster sida");
            CDBlockBound cdVaggBoundVanSide = p.Descr.BlockMapping[vägg].BoundMapping[vaggVanSide];
            cdVaggBoundVanSide.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cdVaggBoundVanSide.Handling = vertLeftYC;
            vertLeftYC.RefManager.Attach(cdVaggBoundVanSide);

            // The wall's right side gets vertRightYC; no other bound copies from it.
            SGBlockBound vaggHogerSide = vägg.FindBound((x3y5 + x3y6) / 2, 5e-4);
            vaggHogerSide.Name.GivenName = XI("b88ef904-6faf-47e5-b14d-47e8ed971547", "Höger sida");
            CDBlockBound cdVaggBoundHogerSide = p.Descr.BlockMapping[vägg].BoundMapping[vaggHogerSide];
            cdVaggBoundHogerSide.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cdVaggBoundHogerSide.Handling = vertRightYC;
            vertRightYC.RefManager.Attach(cdVaggBoundHogerSide);


            // The wall top gets topYC. Together with the two sides, this covers every wall edge
            // except the bottom from x2y5 to x3y5, which this method leaves untouched on the wall
            // block.
            SGBlockBound vaggOvreSnitt = vägg.FindBound((x2y6 + x3y6) / 2, 5e-4);
            vaggOvreSnitt.Name.GivenName = XI("de983c59-9f4f-47bd-99f8-fec9363e55ed", "Ovansida");
            CDBlockBound cdVaggBoundOvreSnitt = p.Descr.BlockMapping[vägg].BoundMapping[vaggOvreSnitt];
            cdVaggBoundOvreSnitt.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cdVaggBoundOvreSnitt.Handling = topYC;
            topYC.RefManager.Attach(cdVaggBoundOvreSnitt);

            // MovingBound is a member of the wall's description entry, not one of its BoundMapping
            // edges. It follows the same pairing: assign the Handling, then attach the entry to
            // movingGjutRand's RefManager.
            p.Descr.BlockMapping[vägg].MovingBound.Handling = movingGjutRand;
            movingGjutRand.RefManager.Attach(p.Descr.BlockMapping[vägg].MovingBound );

            // Called only after all blocks, bounds and the wall's HeightSpeed filling type are in
            // place.
            p.Descr.RecalcFilling();

            // Called with false once every bound that this method changes has its type and
            // handling.
            p.Descr.CheckBoundVisibility(false);

            // Meshning (nu ser det ut som det kommer att se ut.
            p.MeshSize.Analyze(p.Descr);
            // Results
            p.Results.AddDiagDef(new RSMeshDiagDef() );
            // Like the mesh diagram above, the event list, early-freezing map and exceeded-TMax
            // map take no arguments.
            p.Results.AddDiagDef(new RSEventListDef() );
            p.Results.AddDiagDef(new RSEarlyFreezingMapDef() );
            p.Results.AddDiagDef(new RSTMaxExceededMapDef() );
            // The three animated colour maps differ only in result value: temperature, maturity
            // and strength, each from the heat source component.
            p.Results.AddDiagDef(new RSAnimColorMapDef(XI("4122c445-3fb7-4301-8d6a-ae725f02a1f9", "Animerad färgkarta"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat) );
            p.Results.AddDiagDef(new RSAnimColorMapDef(XI("32792e5e-a08f-4717-8f8d-e0808d5a0afa", "Animerad färgkarta"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat));
            p.Results.AddDiagDef(new RSAnimColorMapDef(XI("ee4bed40-e6a3-4029-9805-96a8e132c8f5", "Animerad färgkarta"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat));

            // Block curves come in Min, Max and Ave triples. This temperature diagram covers vägg
            // and platta, while the maturity and strength diagrams below cover only vägg.
            RSCurveDiagDef rsc = new RSCurveDiagDef(XI("e37b6c77-fe21-40d6-823a-2ed489be6fa0", "Blockens min/max/medel"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            rsc.ListDefs.Add(new RSBlockCurveDef(vägg, RSMinMaxAveEnum.Min));
            rsc.ListDefs.Add(new RSBlockCurveDef(vägg, RSMinMaxAveEnum.Max));
            rsc.ListDefs.Add(new RSBlockCurveDef(vägg, RSMinMaxAveEnum.Ave));

            rsc.ListDefs.Add(new RSBlockCurveDef(platta, RSMinMaxAveEnum.Min));
            rsc.ListDefs.Add(new RSBlockCurveDef(platta, RSMinMaxAveEnum.Max));
            rsc.ListDefs.Add(new RSBlockCurveDef(platta, RSMinMaxAveEnum.Ave));

            p.Results.AddDiagDef(rsc);


            // rsc is reused for each new diagram only after AddDiagDef has been given the previous
            // one.
            rsc = new RSCurveDiagDef(XI("19541a83-72bd-47aa-b9fd-0aca30ab36ba", "Blockens min/max/medel"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            rsc.ListDefs.Add(new RSBlockCurveDef(vägg, RSMinMaxAveEnum.Min));
            rsc.ListDefs.Add(new RSBlockCurveDef(vägg, RSMinMaxAveEnum.Max));
            rsc.ListDefs.Add(new RSBlockCurveDef(vägg, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(rsc);
            rsc = new RSCurveDiagDef(XI("4325cb0c-18ff-4775-92e1-1849bdf9a0f9", "Blockens min/max/medel"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
            rsc.ListDefs.Add(new RSBlockCurveDef(vägg, RSMinMaxAveEnum.Min));
            rsc.ListDefs.Add(new RSBlockCurveDef(vägg, RSMinMaxAveEnum.Max));
            rsc.ListDefs.Add(new RSBlockCurveDef(vägg, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(rsc);

            // Mätdata för vägg
            rsc = new RSCurveDiagDef(XI("eb9215bf-2121-4311-85a1-83d962d8f762", "Mätdata jmf. simulering"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            // Each grid channel is added twice, first with false and then with true, giving 18
            // curves for the nine channels. The air channel is added once with false, for 19
            // curves in this diagram.
            rsc.ListDefs.Add(new RSChannelCurveDef(nedreYttreYBG, false));
            rsc.ListDefs.Add(new RSChannelCurveDef(nedreYttreYBG, true));
            rsc.ListDefs.Add(new RSChannelCurveDef(nedreMittenYBG, false));
            rsc.ListDefs.Add(new RSChannelCurveDef(nedreMittenYBG, true));
            rsc.ListDefs.Add(new RSChannelCurveDef(nedreInreYBG, false));
            rsc.ListDefs.Add(new RSChannelCurveDef(nedreInreYBG, true));
            rsc.ListDefs.Add(new RSChannelCurveDef(mittenYttreYBG, false)); 
            rsc.ListDefs.Add(new RSChannelCurveDef(mittenYttreYBG, true)); 
            rsc.ListDefs.Add(new RSChannelCurveDef(mittenMittenYBG, false));
            rsc.ListDefs.Add(new RSChannelCurveDef(mittenMittenYBG, true));
            rsc.ListDefs.Add(new RSChannelCurveDef(mittenInreYBG, false)); 
            rsc.ListDefs.Add(new RSChannelCurveDef(mittenInreYBG, true)); 
            rsc.ListDefs.Add(new RSChannelCurveDef(ovreYttreYBG, false)); 
            rsc.ListDefs.Add(new RSChannelCurveDef(ovreYttreYBG, true)); 
            rsc.ListDefs.Add(new RSChannelCurveDef(ovreMittenYBG, false)); 
            rsc.ListDefs.Add(new RSChannelCurveDef(ovreMittenYBG, true)); 
            rsc.ListDefs.Add(new RSChannelCurveDef(ovreInreYBG, false)); 
            rsc.ListDefs.Add(new RSChannelCurveDef(ovreInreYBG, true)); 
            rsc.ListDefs.Add(new RSChannelCurveDef(tempLuft, false));


            p.Results.AddDiagDef(rsc);
            // The maturity comparison repeats the same 18 grid-channel curves in the same order
            // but leaves out tempLuft.
            rsc = new RSCurveDiagDef(XI("9b4fb4e3-7471-4e6a-bf8c-4d46532df745", "Mätdata jmf. simulering"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            rsc.ListDefs.Add(new RSChannelCurveDef(nedreYttreYBG, false));
            rsc.ListDefs.Add(new RSChannelCurveDef(nedreYttreYBG, true));
            rsc.ListDefs.Add(new RSChannelCurveDef(nedreMittenYBG, false));
            rsc.ListDefs.Add(new RSChannelCurveDef(nedreMittenYBG, true));
            rsc.ListDefs.Add(new RSChannelCurveDef(nedreInreYBG, false));
            rsc.ListDefs.Add(new RSChannelCurveDef(nedreInreYBG, true));
            rsc.ListDefs.Add(new RSChannelCurveDef(mittenYttreYBG, false));
            rsc.ListDefs.Add(new RSChannelCurveDef(mittenYttreYBG, true));
            rsc.ListDefs.Add(new RSChannelCurveDef(mittenMittenYBG, false));
            rsc.ListDefs.Add(new RSChannelCurveDef(mittenMittenYBG, true));
            rsc.ListDefs.Add(new RSChannelCurveDef(mittenInreYBG, false));
            rsc.ListDefs.Add(new RSChannelCurveDef(mittenInreYBG, true));
            rsc.ListDefs.Add(new RSChannelCurveDef(ovreYttreYBG, false));
            rsc.ListDefs.Add(new RSChannelCurveDef(ovreYttreYBG, true));
            rsc.ListDefs.Add(new RSChannelCurveDef(ovreMittenYBG, false));
            rsc.ListDefs.Add(new RSChannelCurveDef(ovreMittenYBG, true));
            rsc.ListDefs.Add(new RSChannelCurveDef(ovreInreYBG, false));
            rsc.ListDefs.Add(new RSChannelCurveDef(ovreInreYBG, true));
            p.Results.AddDiagDef(rsc);
            // The strength comparison also uses the same 18 grid-channel curves without tempLuft.
            // It is the last diagram Init registers.
            rsc = new RSCurveDiagDef(XI("177a8e61-4280-4888-9f1e-4b4bab755ec6", "Mätdata jmf. simulering"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
            rsc.ListDefs.Add(new RSChannelCurveDef(nedreYttreYBG, false));
            rsc.ListDefs.Add(new RSChannelCurveDef(nedreYttreYBG, true));
            rsc.ListDefs.Add(new RSChannelCurveDef(nedreMittenYBG, false));
            rsc.ListDefs.Add(new RSChannelCurveDef(nedreMittenYBG, true));
            rsc.ListDefs.Add(new RSChannelCurveDef(nedreInreYBG, false));
            rsc.ListDefs.Add(new RSChannelCurveDef(nedreInreYBG, true));
            rsc.ListDefs.Add(new RSChannelCurveDef(mittenYttreYBG, false));
            rsc.ListDefs.Add(new RSChannelCurveDef(mittenYttreYBG, true));
            rsc.ListDefs.Add(new RSChannelCurveDef(mittenMittenYBG, false));
            rsc.ListDefs.Add(new RSChannelCurveDef(mittenMittenYBG, true));
            rsc.ListDefs.Add(new RSChannelCurveDef(mittenInreYBG, false));
            rsc.ListDefs.Add(new RSChannelCurveDef(mittenInreYBG, true));
            rsc.ListDefs.Add(new RSChannelCurveDef(ovreYttreYBG, false));
            rsc.ListDefs.Add(new RSChannelCurveDef(ovreYttreYBG, true));
            rsc.ListDefs.Add(new RSChannelCurveDef(ovreMittenYBG, false));
            rsc.ListDefs.Add(new RSChannelCurveDef(ovreMittenYBG, true));
            rsc.ListDefs.Add(new RSChannelCurveDef(ovreInreYBG, false));
            rsc.ListDefs.Add(new RSChannelCurveDef(ovreInreYBG, true));
            p.Results.AddDiagDef(rsc);
        }
    }
}

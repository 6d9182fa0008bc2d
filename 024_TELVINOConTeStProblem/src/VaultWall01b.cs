/*
 * Builds a complete two-dimensional casting problem into the object passed in. It sets up a ground
 * block, an existing slab, and two young-concrete blocks, "Vägg" and "Valv", stacked on the slab,
 * each with boundary treatments, materials, optional stress settings and result diagrams. Init
 * first registers handling objects in the description's lists. It then places grid points through
 * a size manager, builds blocks from those points and wires each block and each chosen edge to a
 * handling. Finally it recalculates filling, checks bound visibility, analyzes mesh size and adds
 * diagrams. Handlings are later picked by list index, so the order of the Add calls matters, and
 * IsPLS adds stress loads, restraints and stress diagrams on top of the thermal setup.
 */
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.StructureGeometry;
using System;
using System.Collections.Generic;

namespace TELVINO.ConTeSt.Problem
{
    /// <summary>
    /// Holds a single static setup routine and keeps no state of its own, so everything it builds
    /// lives in the problem object it is given.
    /// </summary>
    public static class VaultWall01b
    {
        /// <summary>
        /// Fills p in place and returns nothing. The lookups by index into ListWeather and
        /// ListBlockHandling assume those lists start empty: if they already hold entries, index 0
        /// refers to an earlier entry instead of the ones added here.
        /// </summary>
        public static void Init(TELVINOProblem2D p)
        {
            // Cable and hole handlings are only registered; nothing else in Init refers to them.
            p.Descr.ListCableHandling.Add(new CDCableHandling(Xlator.X("Kabelhantering1")));

            p.Descr.ListHoleHandling.Add(new CDHoleHandling(Xlator.X("Rörhantering1")));

            // The single weather entry is built with p.IsMoist and becomes index 0, which every
            // weather-driven boundary handling below points at.
            p.Descr.ListWeather.Add(new CDWeather(Xlator.X("Vädret"), p.IsMoist));

            // This moving-bound handling, with TempDiff 5.0, is not tied to an edge; it is shared
            // by the MovingBound of both young-concrete blocks near the end of Init.
            CDBdHMoving cBdHMoving = new CDBdHMoving(Xlator.X("Rörlig gjutrand"));
            cBdHMoving.TempDiff = 5.0;
            p.Descr.ListBoundHandling.Add(cBdHMoving);

            // Constant boundary for the bottom cut of the ground block: HTC 1000.0 with UseLayers
            // off and Temp 6.0 are fixed here rather than taken from the weather entry.
            CDBdHConstantNonAir cBdHConstantNonAir1 = new CDBdHConstantNonAir(Xlator.X("Mark undre snitt"));
            cBdHConstantNonAir1.HTC.HTC = 1000.0;
            cBdHConstantNonAir1.HTC.UseLayers = false;
            cBdHConstantNonAir1.Temp = 6.0;
            p.Descr.ListBoundHandling.Add(cBdHConstantNonAir1);

            // Each weather-linked handling follows the same three steps: set Weather to entry 0,
            // register the handling with that weather's RefManager, and add it to
            // ListBoundHandling. The same pairing of an assignment with an Attach on the target's
            // RefManager is kept for every reference set in this method.
            CDBdHTopYC cBdHTopYC1 = new CDBdHTopYC(Xlator.X("Ovansida mark"), false);
            cBdHTopYC1.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(cBdHTopYC1);
            p.Descr.ListBoundHandling.Add(cBdHTopYC1);

            // Two top handlings for the slab's exposed top: this one goes to the part right of x3,
            // the next to the part from x2 to x3.
            CDBdHTopYC cBdHTopYC2 = new CDBdHTopYC(Xlator.X("Ovansida höger platta på mark"), false);
            cBdHTopYC2.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(cBdHTopYC2);
            p.Descr.ListBoundHandling.Add(cBdHTopYC2);

            CDBdHTopYC cBdHTopYC3 = new CDBdHTopYC(Xlator.X("Ovansida vänster platta på mark"), false);
            cBdHTopYC3.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(cBdHTopYC3);
            p.Descr.ListBoundHandling.Add(cBdHTopYC3);

            // The slab's lower left side is the only boundary using CDBdHVertical; the wall and
            // vault sides use CDBdHVerticalYC with the flags true, false.
            CDBdHVertical cBdHVertical = new CDBdHVertical(Xlator.X("Vänster sida platta på mark"), false);
            cBdHVertical.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(cBdHVertical);
            p.Descr.ListBoundHandling.Add(cBdHVertical);

            CDBdHTopYC cBdHTopYC4 = new CDBdHTopYC(Xlator.X("Ovansida vägg"), false);
            cBdHTopYC4.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(cBdHTopYC4);
            p.Descr.ListBoundHandling.Add(cBdHTopYC4);

            CDBdHVerticalYC cBdHVerticalYC1 = new CDBdHVerticalYC(Xlator.X("Vänster sida vägg"), true, false);
            cBdHVerticalYC1.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(cBdHVerticalYC1);
            p.Descr.ListBoundHandling.Add(cBdHVerticalYC1);

            CDBdHVerticalYC cBdHVerticalYC2 = new CDBdHVerticalYC(Xlator.X("Höger sida vägg"), true, false);
            cBdHVerticalYC2.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(cBdHVerticalYC2);
            p.Descr.ListBoundHandling.Add(cBdHVerticalYC2);

            // The vault underside gets the only CDBdHBottomYC in the problem.
            CDBdHBottomYC cBdHBottomYC = new CDBdHBottomYC(Xlator.X("Undersida valv"), false);
            cBdHBottomYC.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(cBdHBottomYC);
            p.Descr.ListBoundHandling.Add(cBdHBottomYC);

            CDBdHVerticalYC cBdHVerticalYC3 = new CDBdHVerticalYC(Xlator.X("Vänster sida valv"), true, false);
            cBdHVerticalYC3.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(cBdHVerticalYC3);
            p.Descr.ListBoundHandling.Add(cBdHVerticalYC3);

            CDBdHTopYC cBdHTopYC5 = new CDBdHTopYC(Xlator.X("Ovansida valv"), false);
            cBdHTopYC5.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(cBdHTopYC5);
            p.Descr.ListBoundHandling.Add(cBdHTopYC5);

            // The four block handlings must stay in this order, because the blocks below take them
            // by index: 0 is "Mark", 1 "Gammal betong", 2 the wall handling and 3 the vault
            // handling.
            p.Descr.ListBlockHandling.Add(new CDBlHGround(Xlator.X("Mark")));

            // Both concrete handlings receive p.Descr.SimType at construction, so the simulation
            // type must already be set on the description when Init runs.
            p.Descr.ListBlockHandling.Add(new CDBlHOldConcrete(Xlator.X("Gammal betong"), p.Descr.SimType));

            p.Descr.ListBlockHandling.Add(new CDBlHYoungConcrete(Xlator.X("Ung betong vägg"), p.Descr.SimType));

            p.Descr.ListBlockHandling.Add(new CDBlHYoungConcrete(Xlator.X("Ung betong valv"), p.Descr.SimType));

            // The size manager has to be assigned before any AddBasePoint call, since each call
            // passes it along with an x label and a y label from the grid x1 to x4 by y1 to y6.
            p.Geo.SizeManager = new SGSMVaultWall01b();

            // Grid positions: point1 is (x1,y1) and point2 (x4,y1); point3 to point5 lie on y2 at
            // x1, x2, x4; point6 is (x2,y3); point7 to point9 lie on y4 at x2, x3, x4; point10 to
            // point12 lie on y5 at x2, x3, x4; point13 and point14 lie on y6 at x2 and x4.
            SGPoint point1 = p.Geo.AddBasePoint("x1", "y1", p.Geo.SizeManager);
            SGPoint point2 = p.Geo.AddBasePoint("x4", "y1", p.Geo.SizeManager);

            SGPoint point3 = p.Geo.AddBasePoint("x1", "y2", p.Geo.SizeManager);
            SGPoint point4 = p.Geo.AddBasePoint("x2", "y2", p.Geo.SizeManager);
            SGPoint point5 = p.Geo.AddBasePoint("x4", "y2", p.Geo.SizeManager);

            SGPoint point6 = p.Geo.AddBasePoint("x2", "y3", p.Geo.SizeManager);

            SGPoint point7 = p.Geo.AddBasePoint("x2", "y4", p.Geo.SizeManager);
            SGPoint point8 = p.Geo.AddBasePoint("x3", "y4", p.Geo.SizeManager);
            SGPoint point9 = p.Geo.AddBasePoint("x4", "y4", p.Geo.SizeManager);

            SGPoint point10 = p.Geo.AddBasePoint("x2", "y5", p.Geo.SizeManager);
            SGPoint point11 = p.Geo.AddBasePoint("x3", "y5", p.Geo.SizeManager);
            SGPoint point12 = p.Geo.AddBasePoint("x4", "y5", p.Geo.SizeManager);

            SGPoint point13 = p.Geo.AddBasePoint("x2", "y6", p.Geo.SizeManager);
            SGPoint point14 = p.Geo.AddBasePoint("x4", "y6", p.Geo.SizeManager);


            // Vertices are listed in order around each outline. The ground block spans x1 to x4
            // and y1 to y2 but includes point4 (x2,y2), which splits its top edge at x2:
            // point3-point4 becomes the exposed top side named later, and point4-point5 is the
            // edge under the slab.
            SGBlock sgblock1 = p.AddBlock(new List<SGPoint> { point1, point2, point5, point4, point3 });
            sgblock1.Name.GivenName = Xlator.X("Mark");
            // BlockMapping[sgblock1] is read straight after AddBlock, so AddBlock must have
            // created the description entry for the new block.
            p.Descr.BlockMapping[sgblock1].IsYoungConcrete = false;
            p.Descr.BlockMapping[sgblock1].Handling = p.Descr.ListBlockHandling[0];
            p.Descr.BlockMapping[sgblock1].Handling.RefManager.Attach(p.Descr.BlockMapping[sgblock1]);
            // Only the ground block gets a GroundModel start temperature; the other blocks keep
            // whatever StartTemp their mapping already has.
            p.Descr.BlockMapping[sgblock1].StartTemp.TempType = CDStartTemp.StartTempType.GroundModel;

            // Slab outline: point6 (x2,y3) splits the left side into a lower and an upper edge,
            // and point8 (x3,y4) splits the top at x3, so the part from x2 to x3 lines up with the
            // wall's bottom and the part from x3 to x4 stays separate.
            SGBlock sgblock2 = p.AddBlock(new List<SGPoint> { point4, point5, point9, point8, point7, point6 });
            sgblock2.Name.GivenName = Xlator.X("Platta på mark");
            p.Descr.BlockMapping[sgblock2].IsYoungConcrete = false;
            // With IsPLS the old slab is marked for stress and given a constant inner load; the
            // two young-concrete blocks get their own load rules further down.
            if (p.IsPLS)
            {
                p.Descr.BlockMapping[sgblock2].IsStress = true;
            }

            p.Descr.BlockMapping[sgblock2].Handling = p.Descr.ListBlockHandling[1];
            p.Descr.BlockMapping[sgblock2].Handling.RefManager.Attach(p.Descr.BlockMapping[sgblock2]);
            if (p.IsPLS)
            {
                p.Descr.BlockMapping[sgblock2].Stress.InnerLoad.SetToConstOne();
            }

            // Wall block: the rectangle x2 to x3, y4 to y5. Its bottom edge point7-point8 is the
            // same line as the slab's left top part, and its top edge point10-point11 is the same
            // line as the left part of the vault's bottom.
            SGBlock sgblock3 = p.AddBlock(new List<SGPoint> { point7, point8, point11, point10 });
            sgblock3.Name.GivenName = Xlator.X("Vägg");
            p.Descr.BlockMapping[sgblock3].IsYoungConcrete = true;
            p.Descr.BlockMapping[sgblock3].Handling = p.Descr.ListBlockHandling[2];
            p.Descr.BlockMapping[sgblock3].Handling.RefManager.Attach(p.Descr.BlockMapping[sgblock3]);
            // HeightSpeed filling is set only on the wall block; RecalcFilling near the end of
            // Init runs after every block exists.
            p.Descr.BlockMapping[sgblock3].Filling.Type = CDFillingYC.FillingType.HeightSpeed;
            if (p.IsPLS)
            {
                // Wall and vault get different load rules: SetToLHVertOrConstNonZero here and
                // SetToLHHorzL2ROrConstNonZero for the vault.
                p.Descr.BlockMapping[sgblock3].Stress.InnerLoad.SetToLHVertOrConstNonZero();
            }

            // Vault block: x2 to x4, y5 to y6. point11 (x3,y5) splits the bottom so that x2 to x3
            // sits on the wall and x3 to x4 is the underside given its own handling below.
            SGBlock sgblock4 = p.AddBlock(new List<SGPoint> { point10, point11, point12, point14, point13 });
            sgblock4.Name.GivenName = Xlator.X("Valv");
            p.Descr.BlockMapping[sgblock4].IsYoungConcrete = true;
            p.Descr.BlockMapping[sgblock4].Handling = p.Descr.ListBlockHandling[3];
            p.Descr.BlockMapping[sgblock4].Handling.RefManager.Attach(p.Descr.BlockMapping[sgblock4]);
            if (p.IsPLS)
            {
                p.Descr.BlockMapping[sgblock4].Stress.InnerLoad.SetToLHHorzL2ROrConstNonZero();
            }

            if (p.IsPLS)
            {
                // The restraint is set once for the whole problem: translation and vertical
                // rotation are Full with 0.1 and NoLimit, while horizontal rotation uses Factor
                // with 0.1 and NonZero.
                p.Descr.RestraintPLS.Translation.SetTo(CDRestraintPart.RestraintTypeEnum.Full, 0.1, CDRestraintPart.RestraintLimitTypeEnum.NoLimit);
                p.Descr.RestraintPLS.RotationVert.SetTo(CDRestraintPart.RestraintTypeEnum.Full, 0.1, CDRestraintPart.RestraintLimitTypeEnum.NoLimit);
                p.Descr.RestraintPLS.RotationHorz.SetTo(CDRestraintPart.RestraintTypeEnum.Factor, 0.1, CDRestraintPart.RestraintLimitTypeEnum.NonZero);
            }

            // Each edge is looked up by its midpoint, the average of its two end points, with
            // 0.0005 passed along on every lookup. For example, the ground block's bottom cut is
            // found at the midpoint of point1 (x1,y1) and point2 (x4,y1). Moving a base point or
            // changing a block outline can make a lookup land on a different edge or on none, so
            // these midpoint pairs must follow the outlines above.
            TELVINO.ConTeSt.StructureGeometry.SGBlockBound b = sgblock1.FindBound((point1 + point2) / 2.0, 0.0005);
            b.Name.GivenName = Xlator.X("Undre snitt");
            // BoundMapping is keyed by the geometric bound; the description object it returns is
            // what carries BoundType and Handling.
            CDBlockBound cBlockBound1 = p.Descr.BlockMapping[sgblock1].BoundMapping[b];
            cBlockBound1.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cBlockBound1.Handling = cBdHConstantNonAir1;
            cBdHConstantNonAir1.RefManager.Attach(cBlockBound1);

            // The ground block's left and right cuts are only named; no handling or bound type is
            // assigned, so they keep what their BoundMapping entries already hold.
            b = sgblock1.FindBound((point1 + point3) / 2.0, 0.0005);
            b.Name.GivenName = Xlator.X("Vänster snitt");

            b = sgblock1.FindBound((point2 + point5) / 2.0, 0.0005);
            b.Name.GivenName = Xlator.X("Höger snitt");

            // This edge is point3-point4, x1 to x2 on y2; the part point4-point5 under the slab is
            // never looked up.
            b = sgblock1.FindBound((point3 + point4) / 2.0, 0.0005);
            b.Name.GivenName = Xlator.X("Ovansida");

            CDBlockBound cBlockBound4 = p.Descr.BlockMapping[sgblock1].BoundMapping[b];
            cBlockBound4.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cBlockBound4.Handling = cBdHTopYC1;
            cBdHTopYC1.RefManager.Attach(cBlockBound4);

            // The slab's right cut point5-point9 is only named, like the ground block's side cuts;
            // b is then reused for the right top part.
            b = sgblock2.FindBound((point5 + point9) / 2.0, 0.0005);
            b.Name.GivenName = Xlator.X("Höger snitt");
            b = sgblock2.FindBound((point8 + point9) / 2.0, 0.0005);
            b.Name.GivenName = Xlator.X("Ovansida höger");

            CDBlockBound cBlockBound7 = p.Descr.BlockMapping[sgblock2].BoundMapping[b];
            cBlockBound7.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cBlockBound7.Handling = cBdHTopYC2;
            cBdHTopYC2.RefManager.Attach(cBlockBound7);

            // point7-point8 is also the wall's bottom edge; here it is handled as a bound of the
            // slab block, with its own top handling.
            b = sgblock2.FindBound((point7 + point8) / 2.0, 0.0005);
            b.Name.GivenName = Xlator.X("Ovansida vänster");
            CDBlockBound cBlockBound8 = p.Descr.BlockMapping[sgblock2].BoundMapping[b];
            cBlockBound8.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cBlockBound8.Handling = cBdHTopYC3;
            cBdHTopYC3.RefManager.Attach(cBlockBound8);

            // The lower left part, x2 from y2 to y3, uses the plain vertical handling, while the
            // upper part is copied from the wall.
            b = sgblock2.FindBound((point4 + point6) / 2.0, 0.0005);
            b.Name.GivenName = Xlator.X("Vänster sida nedre del");
            CDBlockBound cBlockBound9 = p.Descr.BlockMapping[sgblock2].BoundMapping[b];
            cBlockBound9.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cBlockBound9.Handling = cBdHVertical;
            cBdHVertical.RefManager.Attach(cBlockBound9);

            b = sgblock2.FindBound((point6 + point7) / 2.0, 0.0005);
            b.Name.GivenName = Xlator.X("Vänster sida övre del");
            CDBlockBound cBlockBound10 = p.Descr.BlockMapping[sgblock2].BoundMapping[b];
            // A COPY bound takes its treatment from another bound instead of a Handling. The
            // slab's upper left edge, x2 from y3 to y4, copies the wall's left side, x2 from y4 to
            // y5. The source bound registers the copier through CopyRefManager, in the same
            // pairing pattern as Attach.
            cBlockBound10.BoundType = CDBlockBound.BoundTypeType.COPY;

            CDBlockBound b2 =
                p.Descr.BlockMapping[sgblock3].BoundMapping[sgblock3.FindBound((point7 + point10) / 2.0, 0.0005)];
            cBlockBound10.CopyBoundary = b2;
            b2.CopyRefManager.Attach(cBlockBound10);

            // Looks up the same wall edge as b2 just above, then names it and gives it the
            // left-side handling.
            b = sgblock3.FindBound((point7 + point10) / 2.0, 0.0005);
            b.Name.GivenName = Xlator.X("Vänster sida");
            CDBlockBound cBlockBound11 = p.Descr.BlockMapping[sgblock3].BoundMapping[b];
            cBlockBound11.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cBlockBound11.Handling = cBdHVerticalYC1;
            cBdHVerticalYC1.RefManager.Attach(cBlockBound11);

            b = sgblock3.FindBound((point8 + point11) / 2.0, 0.0005);
            b.Name.GivenName = Xlator.X("Höger sida");
            CDBlockBound cBlockBound12 = p.Descr.BlockMapping[sgblock3].BoundMapping[b];
            cBlockBound12.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cBlockBound12.Handling = cBdHVerticalYC2;
            cBdHVerticalYC2.RefManager.Attach(cBlockBound12);

            // The wall's top edge point10-point11 is the same line as the vault's lower left part,
            // which the vault block never looks up.
            b = sgblock3.FindBound((point10 + point11) / 2.0, 0.0005);
            b.Name.GivenName = Xlator.X("Ovansida");
            CDBlockBound cBlockBound13 = p.Descr.BlockMapping[sgblock3].BoundMapping[b];
            cBlockBound13.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cBlockBound13.Handling = cBdHTopYC4;
            cBdHTopYC4.RefManager.Attach(cBlockBound13);

            // The vault's right cut is only named; b is then reused for the left side, whose
            // handling is set just after.
            b = sgblock4.FindBound((point12 + point14) / 2.0, 0.0005);
            b.Name.GivenName = Xlator.X("Höger snitt");
            b = sgblock4.FindBound((point10 + point13) / 2.0, 0.0005);
            b.Name.GivenName = Xlator.X("Vänster sida");

            CDBlockBound cBlockBound16 = p.Descr.BlockMapping[sgblock4].BoundMapping[b];
            cBlockBound16.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cBlockBound16.Handling = cBdHVerticalYC3;
            cBdHVerticalYC3.RefManager.Attach(cBlockBound16);

            // The underside is point11-point12, x3 to x4 on y5, the part of the vault bottom that
            // does not sit on the wall.
            b = sgblock4.FindBound((point11 + point12) / 2.0, 0.0005);
            b.Name.GivenName = Xlator.X("Undersida");
            CDBlockBound cBlockBound17 = p.Descr.BlockMapping[sgblock4].BoundMapping[b];
            cBlockBound17.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cBlockBound17.Handling = cBdHBottomYC;
            cBdHBottomYC.RefManager.Attach(cBlockBound17);

            b = sgblock4.FindBound((point13 + point14) / 2.0, 0.0005);
            b.Name.GivenName = Xlator.X("Ovansida");
            CDBlockBound cBlockBound18 = p.Descr.BlockMapping[sgblock4].BoundMapping[b];
            cBlockBound18.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cBlockBound18.Handling = cBdHTopYC5;
            cBdHTopYC5.RefManager.Attach(cBlockBound18);

            // Both young-concrete blocks share the single moving-bound handling, and each
            // MovingBound is attached separately, so that handling's RefManager receives two
            // Attach calls.
            p.Descr.BlockMapping[sgblock3].MovingBound.Handling = cBdHMoving;
            cBdHMoving.RefManager.Attach(p.Descr.BlockMapping[sgblock3].MovingBound);
            p.Descr.BlockMapping[sgblock4].MovingBound.Handling = cBdHMoving;
            cBdHMoving.RefManager.Attach(p.Descr.BlockMapping[sgblock4].MovingBound);

            // These three calls come after every block, handling and bound has been wired, so they
            // run against the complete description.
            p.Descr.RecalcFilling();
            p.Descr.CheckBoundVisibility(false);
            p.MeshSize.Analyze(p.Descr);

            // Mesh, event list and the two map definitions are added in every mode; the
            // crack-safety map is added only with IsPLS.
            p.Results.AddDiagDef(new RSMeshDiagDef());

            p.Results.AddDiagDef(new RSEventListDef());
            
            p.Results.AddDiagDef(new RSEarlyFreezingMapDef());
            
            p.Results.AddDiagDef(new RSTMaxExceededMapDef());
            
            if (p.IsPLS)
            {
                p.Results.AddDiagDef(new RSCrackSafetyFailedMapDef());
            }

            // Three animated color maps share one title and differ only by result value:
            // temperature, maturity and strength, all taken from the heat computation.
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"),
                RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat));
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"),
                RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat));
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"),
                RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat));

            // Temperature curves cover vault, wall and slab with Min, Max and Ave each, which
            // gives nine curves; the ground block is not included.
            RSCurveDiagDef rscurveDiagDef1 = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"),
                RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            rscurveDiagDef1.ListDefs.Add(new RSBlockCurveDef(sgblock4, RSMinMaxAveEnum.Min));
            rscurveDiagDef1.ListDefs.Add(new RSBlockCurveDef(sgblock4, RSMinMaxAveEnum.Max));
            rscurveDiagDef1.ListDefs.Add(new RSBlockCurveDef(sgblock4, RSMinMaxAveEnum.Ave));
            rscurveDiagDef1.ListDefs.Add(new RSBlockCurveDef(sgblock3, RSMinMaxAveEnum.Min));
            rscurveDiagDef1.ListDefs.Add(new RSBlockCurveDef(sgblock3, RSMinMaxAveEnum.Max));
            rscurveDiagDef1.ListDefs.Add(new RSBlockCurveDef(sgblock3, RSMinMaxAveEnum.Ave));
            rscurveDiagDef1.ListDefs.Add(new RSBlockCurveDef(sgblock2, RSMinMaxAveEnum.Min));
            rscurveDiagDef1.ListDefs.Add(new RSBlockCurveDef(sgblock2, RSMinMaxAveEnum.Max));
            rscurveDiagDef1.ListDefs.Add(new RSBlockCurveDef(sgblock2, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(rscurveDiagDef1);

            // Maturity and strength curves cover only the vault and wall, six curves each, leaving
            // out the old slab.
            RSCurveDiagDef rscurveDiagDef2 = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"),
                RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            rscurveDiagDef2.ListDefs.Add(new RSBlockCurveDef(sgblock4, RSMinMaxAveEnum.Min));
            rscurveDiagDef2.ListDefs.Add(new RSBlockCurveDef(sgblock4, RSMinMaxAveEnum.Max));
            rscurveDiagDef2.ListDefs.Add(new RSBlockCurveDef(sgblock4, RSMinMaxAveEnum.Ave));
            rscurveDiagDef2.ListDefs.Add(new RSBlockCurveDef(sgblock3, RSMinMaxAveEnum.Min));
            rscurveDiagDef2.ListDefs.Add(new RSBlockCurveDef(sgblock3, RSMinMaxAveEnum.Max));
            rscurveDiagDef2.ListDefs.Add(new RSBlockCurveDef(sgblock3, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(rscurveDiagDef2);

            RSCurveDiagDef rscurveDiagDef3 = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"),
                RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
            rscurveDiagDef3.ListDefs.Add(new RSBlockCurveDef(sgblock4, RSMinMaxAveEnum.Min));
            rscurveDiagDef3.ListDefs.Add(new RSBlockCurveDef(sgblock4, RSMinMaxAveEnum.Max));
            rscurveDiagDef3.ListDefs.Add(new RSBlockCurveDef(sgblock4, RSMinMaxAveEnum.Ave));
            rscurveDiagDef3.ListDefs.Add(new RSBlockCurveDef(sgblock3, RSMinMaxAveEnum.Min));
            rscurveDiagDef3.ListDefs.Add(new RSBlockCurveDef(sgblock3, RSMinMaxAveEnum.Max));
            rscurveDiagDef3.ListDefs.Add(new RSBlockCurveDef(sgblock3, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(rscurveDiagDef3);

            // Stress-side results pair each value with an animated map and a curve diagram.
            // Stress, StressRatio, Strain and StrainRatio cover vault, wall and slab with nine
            // curves each.
            if (p.IsPLS)
            {
                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"),
                    RSResultValueTypeEnum.Stress, RSSourceCompTypeEnum.Stress));
                RSCurveDiagDef rscurveDiagDef4 = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"),
                    RSResultValueTypeEnum.Stress, RSSourceCompTypeEnum.Stress);
                rscurveDiagDef4.ListDefs.Add(new RSBlockCurveDef(sgblock4, RSMinMaxAveEnum.Min));
                rscurveDiagDef4.ListDefs.Add(new RSBlockCurveDef(sgblock4, RSMinMaxAveEnum.Max));
                rscurveDiagDef4.ListDefs.Add(new RSBlockCurveDef(sgblock4, RSMinMaxAveEnum.Ave));
                rscurveDiagDef4.ListDefs.Add(new RSBlockCurveDef(sgblock3, RSMinMaxAveEnum.Min));
                rscurveDiagDef4.ListDefs.Add(new RSBlockCurveDef(sgblock3, RSMinMaxAveEnum.Max));
                rscurveDiagDef4.ListDefs.Add(new RSBlockCurveDef(sgblock3, RSMinMaxAveEnum.Ave));
                rscurveDiagDef4.ListDefs.Add(new RSBlockCurveDef(sgblock2, RSMinMaxAveEnum.Min));
                rscurveDiagDef4.ListDefs.Add(new RSBlockCurveDef(sgblock2, RSMinMaxAveEnum.Max));
                rscurveDiagDef4.ListDefs.Add(new RSBlockCurveDef(sgblock2, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(rscurveDiagDef4);

                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"),
                    RSResultValueTypeEnum.StressRatio, RSSourceCompTypeEnum.Stress));
                RSCurveDiagDef rscurveDiagDef5 = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"),
                    RSResultValueTypeEnum.StressRatio, RSSourceCompTypeEnum.Stress);
                rscurveDiagDef5.ListDefs.Add(new RSBlockCurveDef(sgblock4, RSMinMaxAveEnum.Min));
                rscurveDiagDef5.ListDefs.Add(new RSBlockCurveDef(sgblock4, RSMinMaxAveEnum.Max));
                rscurveDiagDef5.ListDefs.Add(new RSBlockCurveDef(sgblock4, RSMinMaxAveEnum.Ave));
                rscurveDiagDef5.ListDefs.Add(new RSBlockCurveDef(sgblock3, RSMinMaxAveEnum.Min));
                rscurveDiagDef5.ListDefs.Add(new RSBlockCurveDef(sgblock3, RSMinMaxAveEnum.Max));
                rscurveDiagDef5.ListDefs.Add(new RSBlockCurveDef(sgblock3, RSMinMaxAveEnum.Ave));
                rscurveDiagDef5.ListDefs.Add(new RSBlockCurveDef(sgblock2, RSMinMaxAveEnum.Min));
                rscurveDiagDef5.ListDefs.Add(new RSBlockCurveDef(sgblock2, RSMinMaxAveEnum.Max));
                rscurveDiagDef5.ListDefs.Add(new RSBlockCurveDef(sgblock2, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(rscurveDiagDef5);

                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"),
                    RSResultValueTypeEnum.Strain, RSSourceCompTypeEnum.Stress));
                RSCurveDiagDef rscurveDiagDef6 = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"),
                    RSResultValueTypeEnum.Strain, RSSourceCompTypeEnum.Stress);
                rscurveDiagDef6.ListDefs.Add(new RSBlockCurveDef(sgblock4, RSMinMaxAveEnum.Min));
                rscurveDiagDef6.ListDefs.Add(new RSBlockCurveDef(sgblock4, RSMinMaxAveEnum.Max));
                rscurveDiagDef6.ListDefs.Add(new RSBlockCurveDef(sgblock4, RSMinMaxAveEnum.Ave));
                rscurveDiagDef6.ListDefs.Add(new RSBlockCurveDef(sgblock3, RSMinMaxAveEnum.Min));
                rscurveDiagDef6.ListDefs.Add(new RSBlockCurveDef(sgblock3, RSMinMaxAveEnum.Max));
                rscurveDiagDef6.ListDefs.Add(new RSBlockCurveDef(sgblock3, RSMinMaxAveEnum.Ave));
                rscurveDiagDef6.ListDefs.Add(new RSBlockCurveDef(sgblock2, RSMinMaxAveEnum.Min));
                rscurveDiagDef6.ListDefs.Add(new RSBlockCurveDef(sgblock2, RSMinMaxAveEnum.Max));
                rscurveDiagDef6.ListDefs.Add(new RSBlockCurveDef(sgblock2, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(rscurveDiagDef6);

                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"),
                    RSResultValueTypeEnum.StrainRatio, RSSourceCompTypeEnum.Stress));
                RSCurveDiagDef rscurveDiagDef7 = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"),
                    RSResultValueTypeEnum.StrainRatio, RSSourceCompTypeEnum.Stress);
                rscurveDiagDef7.ListDefs.Add(new RSBlockCurveDef(sgblock4, RSMinMaxAveEnum.Min));
                rscurveDiagDef7.ListDefs.Add(new RSBlockCurveDef(sgblock4, RSMinMaxAveEnum.Max));
                rscurveDiagDef7.ListDefs.Add(new RSBlockCurveDef(sgblock4, RSMinMaxAveEnum.Ave));
                rscurveDiagDef7.ListDefs.Add(new RSBlockCurveDef(sgblock3, RSMinMaxAveEnum.Min));
                rscurveDiagDef7.ListDefs.Add(new RSBlockCurveDef(sgblock3, RSMinMaxAveEnum.Max));
                rscurveDiagDef7.ListDefs.Add(new RSBlockCurveDef(sgblock3, RSMinMaxAveEnum.Ave));
                rscurveDiagDef7.ListDefs.Add(new RSBlockCurveDef(sgblock2, RSMinMaxAveEnum.Min));
                rscurveDiagDef7.ListDefs.Add(new RSBlockCurveDef(sgblock2, RSMinMaxAveEnum.Max));
                rscurveDiagDef7.ListDefs.Add(new RSBlockCurveDef(sgblock2, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(rscurveDiagDef7);

                // EffectiveEmodulus and TensileStrength curves, like maturity and strength, cover
                // only the vault and wall, six curves each.
                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"),
                    RSResultValueTypeEnum.EffectiveEmodulus, RSSourceCompTypeEnum.Stress));
                RSCurveDiagDef rscurveDiagDef8 = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"),
                    RSResultValueTypeEnum.EffectiveEmodulus, RSSourceCompTypeEnum.Stress);
                rscurveDiagDef8.ListDefs.Add(new RSBlockCurveDef(sgblock4, RSMinMaxAveEnum.Min));
                rscurveDiagDef8.ListDefs.Add(new RSBlockCurveDef(sgblock4, RSMinMaxAveEnum.Max));
                rscurveDiagDef8.ListDefs.Add(new RSBlockCurveDef(sgblock4, RSMinMaxAveEnum.Ave));
                rscurveDiagDef8.ListDefs.Add(new RSBlockCurveDef(sgblock3, RSMinMaxAveEnum.Min));
                rscurveDiagDef8.ListDefs.Add(new RSBlockCurveDef(sgblock3, RSMinMaxAveEnum.Max));
                rscurveDiagDef8.ListDefs.Add(new RSBlockCurveDef(sgblock3, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(rscurveDiagDef8);

                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"),
                    RSResultValueTypeEnum.TensileStrength, RSSourceCompTypeEnum.Stress));
                RSCurveDiagDef rscurveDiagDef9 = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"),
                    RSResultValueTypeEnum.TensileStrength, RSSourceCompTypeEnum.Stress);
                rscurveDiagDef9.ListDefs.Add(new RSBlockCurveDef(sgblock4, RSMinMaxAveEnum.Min));
                rscurveDiagDef9.ListDefs.Add(new RSBlockCurveDef(sgblock4, RSMinMaxAveEnum.Max));
                rscurveDiagDef9.ListDefs.Add(new RSBlockCurveDef(sgblock4, RSMinMaxAveEnum.Ave));
                rscurveDiagDef9.ListDefs.Add(new RSBlockCurveDef(sgblock3, RSMinMaxAveEnum.Min));
                rscurveDiagDef9.ListDefs.Add(new RSBlockCurveDef(sgblock3, RSMinMaxAveEnum.Max));
                rscurveDiagDef9.ListDefs.Add(new RSBlockCurveDef(sgblock3, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(rscurveDiagDef9);
            }
        }
    }
}

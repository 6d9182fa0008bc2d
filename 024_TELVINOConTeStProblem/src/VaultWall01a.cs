/*
 * Builds one complete two-dimensional casting problem on the given TELVINOProblem2D. It first
 * registers the handling objects in the problem description: cable, hole, weather, boundary and
 * block handlings. It then places named base points through a size manager and joins them into
 * five polygon blocks. It binds each block, and chosen block edges, to those handlings, and adds
 * the stress and restraint settings only when p.IsPLS is true. Last, it recomputes filling, bound
 * visibility and mesh size, and adds result diagram definitions. Every link between a handling and
 * its user is made in two steps: assign the handling, then Attach the user to the handling's
 * RefManager.
 */
using System.Collections.Generic;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.StructureGeometry;

namespace TELVINO.ConTeSt.Problem
{
	/// <summary>
	/// Stateless setup class: everything it creates is stored on the TELVINOProblem2D passed to
	/// Init, so calling Init twice on one problem would append a second set of handlings and
	/// blocks.
	/// </summary>
	public static class VaultWall01a
	{
        /// <summary>
        /// Expects p to have empty description lists, because later lines reach handlings by fixed
        /// list position (ListWeather[0], ListBlockHandling[0..4]). The steps run in order:
        /// handlings, then geometry, then block and bound mapping, then the derived recalculations,
        /// then results.
        /// </summary>
        public static void Init(TELVINOProblem2D p)
        {
            p.Descr.ListCableHandling.Add(new CDCableHandling(MiscNoSer.Xlator.X("Kabelhantering1")));

            p.Descr.ListHoleHandling.Add(new CDHoleHandling(MiscNoSer.Xlator.X("Rörhantering1")));

            // This weather becomes ListWeather[0], the one weather shared by every exposed
            // boundary handling created below; its moisture flag comes straight from p.IsMoist.
            p.Descr.ListWeather.Add(new CDWeather(MiscNoSer.Xlator.X("Vädret"), p.IsMoist));

            // One moving-boundary handling, shared by the moving bounds of both young concrete
            // blocks (bk4 and bk5) near the end of Init, so changing TempDiff here affects both.
            CDBdHMoving movbds = new CDBdHMoving(MiscNoSer.Xlator.X("Rörlig gjutrand"));
            movbds.TempDiff = 5.0;
            p.Descr.ListBoundHandling.Add(movbds);

            // Fixed-temperature boundary for the bottom cut of the ground block: heat transfer
            // coefficient 1000.0 with layers off and a temperature of 6.0. Only the bottom edge of
            // bk1 is bound to it.
            CDBdHConstantNonAir belowground = new CDBdHConstantNonAir(MiscNoSer.Xlator.X("Mark undre snitt"));
            belowground.HTC.HTC = 1000.0;
            belowground.HTC.UseLayers = false;
            belowground.Temp = 6.0;
            p.Descr.ListBoundHandling.Add(belowground);

            // Each exposed boundary handling below follows the same three steps: point its Weather
            // at ListWeather[0], Attach it to that weather's RefManager so the weather knows its
            // users, and add it to ListBoundHandling. Leaving out the Attach would leave the
            // weather with no record of the handling that refers to it.
            CDBdHTopYC outwall = new CDBdHTopYC(MiscNoSer.Xlator.X("Ovansida mark"), false);
            outwall.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(outwall);
            p.Descr.ListBoundHandling.Add(outwall);
            CDBdHTopYC outright = new CDBdHTopYC(MiscNoSer.Xlator.X("Ovansida höger platta på mark"), false);
            outright.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(outright);
            p.Descr.ListBoundHandling.Add(outright);
            CDBdHTopYC outleft = new CDBdHTopYC(MiscNoSer.Xlator.X("Ovansida vänster platta på mark"), false);
            outleft.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(outleft);
            p.Descr.ListBoundHandling.Add(outleft);
            // outleftside is a plain vertical handling, unlike outwall1, outwall2 and outceil1,
            // which use the young-concrete vertical type with two flags.
            CDBdHVertical outleftside = new CDBdHVertical(MiscNoSer.Xlator.X("Vänster sida platta på mark"), false);
            outleftside.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(outleftside);
            p.Descr.ListBoundHandling.Add(outleftside);
            CDBdHTopYC outwaaa = new CDBdHTopYC(MiscNoSer.Xlator.X("Ovansida vägg"), false);
            outwaaa.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(outwaaa);
            p.Descr.ListBoundHandling.Add(outwaaa);
            // The two boolean arguments are passed as given. This handling goes on the left side
            // of the wall block bk4, and through the COPY link set up later, on the upper left
            // side of bk3 as well.
            CDBdHVerticalYC outwall1 = new CDBdHVerticalYC(MiscNoSer.Xlator.X("Vänster sida vägg"), true, false);
            outwall1.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(outwall1);
            p.Descr.ListBoundHandling.Add(outwall1);
            CDBdHVerticalYC outwall2 = new CDBdHVerticalYC(MiscNoSer.Xlator.X("Höger sida vägg"), true, false);
            outwall2.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(outwall2);
            p.Descr.ListBoundHandling.Add(outwall2);
            // Bottom-face handling. It is bound to the part of bk5's lower edge from x3 to x4, the
            // only stretch of that edge not shared with bk4.
            CDBdHBottomYC outceil = new CDBdHBottomYC(MiscNoSer.Xlator.X("Undersida valv"), false);
            outceil.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(outceil);
            p.Descr.ListBoundHandling.Add(outceil);
            CDBdHVerticalYC outceil1 = new CDBdHVerticalYC(MiscNoSer.Xlator.X("Vänster sida valv"), true, false);
            outceil1.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(outceil1);
            p.Descr.ListBoundHandling.Add(outceil1);
            CDBdHTopYC outceil2 = new CDBdHTopYC(MiscNoSer.Xlator.X("Ovansida valv"), false);
            outceil2.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(outceil2);
            p.Descr.ListBoundHandling.Add(outceil2);

            // The positions in this list matter. Index 0 is ground, 1 old concrete, 2 young
            // concrete for the wall, 3 young concrete for the vault, 4 insulation. The block
            // assignments below pick these by index, so reordering or inserting here silently
            // swaps the handlings.
            p.Descr.ListBlockHandling.Add(new CDBlHGround(MiscNoSer.Xlator.X("Mark")));
            p.Descr.ListBlockHandling.Add(new CDBlHOldConcrete(MiscNoSer.Xlator.X("Gammal betong"), p.Descr.SimType));
            p.Descr.ListBlockHandling.Add(new CDBlHYoungConcrete(MiscNoSer.Xlator.X("Ung betong vägg"), p.Descr.SimType));
            p.Descr.ListBlockHandling.Add(new CDBlHYoungConcrete(MiscNoSer.Xlator.X("Ung betong valv"), p.Descr.SimType));
            p.Descr.ListBlockHandling.Add(new CDBlHInsMtrl(MiscNoSer.Xlator.X("Isolering")));


            // The size manager must be set before any AddBasePoint call, since each point is
            // created from its x and y labels through this manager.
            p.Geo.SizeManager = new SGSMVaultWall01a();

            // Points are named by the x label and y label they combine. Blocks share points rather
            // than copies of coordinates, so neighbouring blocks get exactly coincident edges.
            SGPoint x1y1 = p.Geo.AddBasePoint("x1", "y1", p.Geo.SizeManager);
            SGPoint x4y1 = p.Geo.AddBasePoint("x4", "y1", p.Geo.SizeManager);

            SGPoint x1y2 = p.Geo.AddBasePoint("x1", "y2", p.Geo.SizeManager);
            SGPoint x2y2 = p.Geo.AddBasePoint("x2", "y2", p.Geo.SizeManager);
            SGPoint x4y2 = p.Geo.AddBasePoint("x4", "y2", p.Geo.SizeManager);

            SGPoint x2y3 = p.Geo.AddBasePoint("x2", "y3", p.Geo.SizeManager);
            SGPoint x2y4 = p.Geo.AddBasePoint("x2", "y4", p.Geo.SizeManager);
            SGPoint x3y4 = p.Geo.AddBasePoint("x3", "y4", p.Geo.SizeManager);
            SGPoint x4y4 = p.Geo.AddBasePoint("x4", "y4", p.Geo.SizeManager);

            SGPoint x2y5 = p.Geo.AddBasePoint("x2", "y5", p.Geo.SizeManager);
            SGPoint x3y5 = p.Geo.AddBasePoint("x3", "y5", p.Geo.SizeManager);
            SGPoint x4y5 = p.Geo.AddBasePoint("x4", "y5", p.Geo.SizeManager);

            SGPoint x2y6 = p.Geo.AddBasePoint("x2", "y6", p.Geo.SizeManager);
            SGPoint x4y6 = p.Geo.AddBasePoint("x4", "y6", p.Geo.SizeManager);

            // The y2d row lies on the same x2 and x4 columns as y2. Together with y2 it encloses
            // the insulation block bk2, which sits in a notch of the ground block.
            SGPoint x2y2d = p.Geo.AddBasePoint("x2", "y2d", p.Geo.SizeManager);
            SGPoint x4y2d = p.Geo.AddBasePoint("x4", "y2d", p.Geo.SizeManager);

            // Ground block: a six-corner outline whose corners x4y2d, x2y2d and x2y2 cut out the
            // rectangle taken by bk2. BlockMapping gains an entry for the block once AddBlock
            // returns, which the indexer lookups below rely on. Its start temperature comes from
            // the ground model, and no other block sets StartTemp here.
            SGBlock bk1 = p.AddBlock(new List<SGPoint> { x1y1, x4y1, x4y2d, x2y2d, x2y2, x1y2 });
            bk1.Name.GivenName = MiscNoSer.Xlator.X("Mark");
            p.Descr.BlockMapping[bk1].IsYoungConcrete = false;
            p.Descr.BlockMapping[bk1].Handling = p.Descr.ListBlockHandling[0];
            p.Descr.BlockMapping[bk1].Handling.RefManager.Attach(p.Descr.BlockMapping[bk1]);
            p.Descr.BlockMapping[bk1].StartTemp.TempType = CDStartTemp.StartTempType.GroundModel;

            // Insulation block filling the notch of bk1, linked to ListBlockHandling[4].
            SGBlock bk2 = p.AddBlock(new List<SGPoint> { x2y2d, x4y2d, x4y2, x2y2 });
            bk2.Name.GivenName = MiscNoSer.Xlator.X("Isolering");
            p.Descr.BlockMapping[bk2].IsYoungConcrete = false;
            p.Descr.BlockMapping[bk2].Handling = p.Descr.ListBlockHandling[4];
            p.Descr.BlockMapping[bk2].Handling.RefManager.Attach(p.Descr.BlockMapping[bk2]);

            // Existing slab block with six corners. x2y3 sits on its left side between x2y2 and
            // x2y4, splitting that side into two edges that get different boundary types further
            // down. With IsPLS it also takes part in the stress calculation.
            SGBlock bk3 = p.AddBlock(new List<SGPoint> { x2y2, x4y2, x4y4, x3y4, x2y4, x2y3 });
            bk3.Name.GivenName = MiscNoSer.Xlator.X("Platta på mark");
            p.Descr.BlockMapping[bk3].IsYoungConcrete = false;
            if (p.IsPLS)
            {
                p.Descr.BlockMapping[bk3].IsStress = true;
            }
            p.Descr.BlockMapping[bk3].Handling = p.Descr.ListBlockHandling[1];
            p.Descr.BlockMapping[bk3].Handling.RefManager.Attach(p.Descr.BlockMapping[bk3]);
            // Constant unit inner load for the old slab, applied only in the stress case.
            if (p.IsPLS)
            {
                // Add innerload
                p.Descr.BlockMapping[bk3].Stress.InnerLoad.SetToConstOne();
            }

            // Wall block standing on the x2..x3 stretch of bk3's top. It is young concrete, filled
            // with the HeightSpeed filling type, and linked to ListBlockHandling[2].
            SGBlock bk4 = p.AddBlock(new List<SGPoint> { x2y4, x3y4, x3y5, x2y5 });
            bk4.Name.GivenName = MiscNoSer.Xlator.X("Vägg");
            p.Descr.BlockMapping[bk4].IsYoungConcrete = true;
            p.Descr.BlockMapping[bk4].Handling = p.Descr.ListBlockHandling[2];
            p.Descr.BlockMapping[bk4].Handling.RefManager.Attach(p.Descr.BlockMapping[bk4]);
            p.Descr.BlockMapping[bk4].Filling.Type = CDFillingYC.FillingType.HeightSpeed;
            if (p.IsPLS)
            {
                // Add innerload
                p.Descr.BlockMapping[bk4].Stress.InnerLoad.SetToLHVertOrConstNonZero();
            }

            // Vault block. Its bottom edge is split at x3y5 into a stretch shared with the top of
            // bk4 (x2..x3) and an overhang (x3..x4). No filling type is set here, unlike bk4.
            SGBlock bk5 = p.AddBlock(new List<SGPoint> { x2y5, x3y5, x4y5, x4y6, x2y6 });
            bk5.Name.GivenName = MiscNoSer.Xlator.X("Valv");
            p.Descr.BlockMapping[bk5].IsYoungConcrete = true;
            p.Descr.BlockMapping[bk5].Handling = p.Descr.ListBlockHandling[3];
            p.Descr.BlockMapping[bk5].Handling.RefManager.Attach(p.Descr.BlockMapping[bk5]);
            // Inner loads differ per block: bk4 uses the vertical variant and bk5 the horizontal
            // left-to-right variant, each falling back to a non-zero constant.
            if (p.IsPLS)
            {
                // Add innerload
                p.Descr.BlockMapping[bk5].Stress.InnerLoad.SetToLHHorzL2ROrConstNonZero();
            }

            // Add restraints
            if (p.IsPLS)
            {
                // Restraints apply only in the stress case. Translation and vertical rotation are
                // fully restrained with no limit. Horizontal rotation uses a factor with the
                // NonZero limit type. All three pass 1E-1 as their value.
                p.Descr.RestraintPLS.Translation.SetTo(CDRestraintPart.RestraintTypeEnum.Full, 1E-1, CDRestraintPart.RestraintLimitTypeEnum.NoLimit);
                p.Descr.RestraintPLS.RotationVert.SetTo(CDRestraintPart.RestraintTypeEnum.Full, 1E-1, CDRestraintPart.RestraintLimitTypeEnum.NoLimit);
                p.Descr.RestraintPLS.RotationHorz.SetTo(CDRestraintPart.RestraintTypeEnum.Factor, 1E-1, CDRestraintPart.RestraintLimitTypeEnum.NonZero);
            }

            // Three locals reused for every edge lookup below. Each lookup overwrites them, so
            // each edge must be fully configured before the next FindBound call.
            SGBlockBound infraparallell;
            CDBlockBound inframapping;
            SGBlockBound otherpara;

            // Edges are found by a point on them: the average of two corner points is the midpoint
            // of the straight edge between them. For example, corners at (0,0) and (4,0) give
            // (2,0). 5E-4 is passed as the search tolerance. The edge is named, set to NORMAL,
            // given its handling and Attached to that handling's RefManager.
            infraparallell = bk1.FindBound((x1y1+x4y1)/2.0, 5E-4);
            infraparallell.Name.GivenName = MiscNoSer.Xlator.X("Undre snitt");
            inframapping = p.Descr.BlockMapping[bk1].BoundMapping[infraparallell];
            inframapping.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            inframapping.Handling = belowground;
            belowground.RefManager.Attach(inframapping);

            // The left and right cuts of the ground block are only renamed. No handling is
            // assigned, so they keep whatever boundary settings the new mapping started with.
            otherpara = bk1.FindBound((x1y1+x1y2)/2.0, 5E-4);
            otherpara.Name.GivenName = MiscNoSer.Xlator.X("Vänster snitt");
            otherpara = bk1.FindBound((x4y1+x4y2d)/2.0, 5E-4);
            otherpara.Name.GivenName = MiscNoSer.Xlator.X("Höger snitt");

            // The exposed ground surface from x1 to x2 takes outwall, a weather-driven top
            // handling.
            infraparallell = bk1.FindBound((x1y2+x2y2)/2.0, 5E-4);
            infraparallell.Name.GivenName = MiscNoSer.Xlator.X("Ovansida");
            inframapping = p.Descr.BlockMapping[bk1].BoundMapping[infraparallell];
            inframapping.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            inframapping.Handling = outwall;
            outwall.RefManager.Attach(inframapping);


            // The right side of the insulation block is only renamed.
            otherpara = bk2.FindBound((x4y2 + x4y2d)/2.0, 5E-4);
            otherpara.Name.GivenName = MiscNoSer.Xlator.X("Höger snitt");


            // bk3's right side is only named. Its top is split at x3y4: the right stretch (x3..x4)
            // is open to the air and takes outright, while the left stretch (x2..x3) lies under
            // the wall and takes outleft.
            otherpara = bk3.FindBound((x4y2 + x4y4)/2.0, 5E-4);
            otherpara.Name.GivenName = MiscNoSer.Xlator.X("Höger snitt");
            otherpara = bk3.FindBound((x3y4 + x4y4)/2.0, 5E-4);
            otherpara.Name.GivenName = MiscNoSer.Xlator.X("Ovansida höger");
            inframapping = p.Descr.BlockMapping[bk3].BoundMapping[otherpara];
            inframapping.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            inframapping.Handling = outright;
            outright.RefManager.Attach(inframapping);

            otherpara = bk3.FindBound((x2y4 + x3y4)/2.0, 5E-4);
            otherpara.Name.GivenName = MiscNoSer.Xlator.X("Ovansida vänster");
            inframapping = p.Descr.BlockMapping[bk3].BoundMapping[otherpara];
            inframapping.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            inframapping.Handling = outleft;
            outleft.RefManager.Attach(inframapping);

            // The lower part of the slab's left side, up to x2y3, takes its own plain vertical
            // handling.
            infraparallell = bk3.FindBound((x2y2 + x2y3)/2.0, 5E-4);
            infraparallell.Name.GivenName = MiscNoSer.Xlator.X("Vänster sida nedre del");
            inframapping = p.Descr.BlockMapping[bk3].BoundMapping[infraparallell];
            inframapping.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            inframapping.Handling = outleftside;
            outleftside.RefManager.Attach(inframapping);

            // The upper part of the slab's left side is not given a handling. It is set to COPY
            // and copies the boundary of bk4's left edge found just below, which lies on the same
            // x2 column directly above it.
            infraparallell = bk3.FindBound((x2y3 + x2y4)/2.0, 5E-4);
            infraparallell.Name.GivenName = MiscNoSer.Xlator.X("Vänster sida övre del");
            inframapping = p.Descr.BlockMapping[bk3].BoundMapping[infraparallell];
            inframapping.BoundType = CDBlockBound.BoundTypeType.COPY;

            // The copied edge is looked up through bk4 by the midpoint of x2y4 and x2y5. The COPY
            // mapping is linked through CopyRefManager, not RefManager, so the source edge tracks
            // which mappings copy it.
            SGBlockBound othersize = bk4.FindBound((x2y4 + x2y5)/2.0, 5E-4);
            CDBlockBound otherside = p.Descr.BlockMapping[bk4].BoundMapping[othersize];
            inframapping.CopyBoundary = otherside;
            otherside.CopyRefManager.Attach(inframapping);


            // The same bk4 edge that was just used as the copy source. Only now does it get its
            // name, NORMAL type and outwall1 handling, which the copying edge of bk3 then follows.
            otherpara = bk4.FindBound((x2y4 + x2y5)/2.0, 5E-4);
            otherpara.Name.GivenName = MiscNoSer.Xlator.X("Vänster sida");
            inframapping = p.Descr.BlockMapping[bk4].BoundMapping[otherpara];
            inframapping.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            inframapping.Handling = outwall1;
            outwall1.RefManager.Attach(inframapping);

            otherpara = bk4.FindBound((x3y4 + x3y5)/2.0, 5E-4);
            otherpara.Name.GivenName = MiscNoSer.Xlator.X("Höger sida");
            inframapping = p.Descr.BlockMapping[bk4].BoundMapping[otherpara];
            inframapping.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            inframapping.Handling = outwall2;
            outwall2.RefManager.Attach(inframapping);

            // The top of the wall, x2..x3 at y5, is the stretch shared with the bottom of bk5. It
            // gets the top handling outwaaa.
            infraparallell = bk4.FindBound((x2y5 + x3y5)/2.0, 5E-4);
            infraparallell.Name.GivenName = MiscNoSer.Xlator.X("Ovansida");
            inframapping = p.Descr.BlockMapping[bk4].BoundMapping[infraparallell];
            inframapping.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            inframapping.Handling = outwaaa;
            outwaaa.RefManager.Attach(inframapping);


            // bk5's right cut is only named. Its left side takes outceil1, the same vertical
            // young-concrete type as the wall sides.
            otherpara = bk5.FindBound((x4y5 + x4y6)/2.0, 5E-4);
            otherpara.Name.GivenName = MiscNoSer.Xlator.X("Höger snitt");
            otherpara = bk5.FindBound((x2y5 + x2y6)/2.0, 5E-4);
            otherpara.Name.GivenName = MiscNoSer.Xlator.X("Vänster sida");
            inframapping = p.Descr.BlockMapping[bk5].BoundMapping[otherpara];
            inframapping.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            inframapping.Handling = outceil1;
            outceil1.RefManager.Attach(inframapping);


            // Only the overhang stretch x3..x4 of the vault's lower edge is looked up here. Its
            // midpoint lies on neither bk4's top nor the x2..x3 stretch.
            infraparallell = bk5.FindBound((x3y5 + x4y5)/2.0, 5E-4);
            infraparallell.Name.GivenName = MiscNoSer.Xlator.X("Undersida");
            inframapping = p.Descr.BlockMapping[bk5].BoundMapping[infraparallell];
            inframapping.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            inframapping.Handling = outceil;
            outceil.RefManager.Attach(inframapping);

            // The full top edge of the vault, x2 to x4 at y6, takes outceil2.
            infraparallell = bk5.FindBound((x2y6 + x4y6)/2.0, 5E-4);
            infraparallell.Name.GivenName = MiscNoSer.Xlator.X("Ovansida");
            inframapping = p.Descr.BlockMapping[bk5].BoundMapping[infraparallell];
            inframapping.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            inframapping.Handling = outceil2;
            outceil2.RefManager.Attach(inframapping);


            // Both young concrete blocks share movbds for their moving boundary, and each block's
            // MovingBound is Attached separately so the handling holds both users.
            p.Descr.BlockMapping[bk4].MovingBound.Handling = movbds;
            movbds.RefManager.Attach(p.Descr.BlockMapping[bk4].MovingBound);
            p.Descr.BlockMapping[bk5].MovingBound.Handling = movbds;
            movbds.RefManager.Attach(p.Descr.BlockMapping[bk5].MovingBound);


            // These recalculations run only after every block and edge mapping is in place, since
            // they work from the finished description. Moving them earlier would compute filling,
            // bound visibility and mesh size from an incomplete model.
            p.Descr.RecalcFilling();
            p.Descr.CheckBoundVisibility(false);
            p.MeshSize.Analyze(p.Descr);

            // Diagram definitions are added in the order they should appear. The crack safety map
            // exists only in the stress case.
            p.Results.AddDiagDef(new RSMeshDiagDef());
            p.Results.AddDiagDef(new RSEventListDef());
            p.Results.AddDiagDef(new RSEarlyFreezingMapDef());
            p.Results.AddDiagDef(new RSTMaxExceededMapDef());
            if (p.IsPLS)
            {
                p.Results.AddDiagDef(new RSCrackSafetyFailedMapDef());
            }
            // Animated maps for temperature, maturity and strength from the heat computation. All
            // use the same title and differ only in the result value type.
            p.Results.AddDiagDef(new RSAnimColorMapDef(MiscNoSer.Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat));
            p.Results.AddDiagDef(new RSAnimColorMapDef(MiscNoSer.Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat));
            p.Results.AddDiagDef(new RSAnimColorMapDef(MiscNoSer.Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat));

            // Each curve diagram lists min, max and average curves per block. Temperature covers
            // bk5, bk4 and bk3 (nine curves), while maturity and strength below cover only the
            // young blocks bk5 and bk4 (six curves).
            RSCurveDiagDef myblockdef = new RSCurveDiagDef(MiscNoSer.Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            myblockdef.ListDefs.Add(new RSBlockCurveDef(bk5, RSMinMaxAveEnum.Min));
            myblockdef.ListDefs.Add(new RSBlockCurveDef(bk5, RSMinMaxAveEnum.Max));
            myblockdef.ListDefs.Add(new RSBlockCurveDef(bk5, RSMinMaxAveEnum.Ave));
            myblockdef.ListDefs.Add(new RSBlockCurveDef(bk4, RSMinMaxAveEnum.Min));
            myblockdef.ListDefs.Add(new RSBlockCurveDef(bk4, RSMinMaxAveEnum.Max));
            myblockdef.ListDefs.Add(new RSBlockCurveDef(bk4, RSMinMaxAveEnum.Ave));
            myblockdef.ListDefs.Add(new RSBlockCurveDef(bk3, RSMinMaxAveEnum.Min));
            myblockdef.ListDefs.Add(new RSBlockCurveDef(bk3, RSMinMaxAveEnum.Max));
            myblockdef.ListDefs.Add(new RSBlockCurveDef(bk3, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(myblockdef);

            myblockdef = new RSCurveDiagDef(MiscNoSer.Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            myblockdef.ListDefs.Add(new RSBlockCurveDef(bk5, RSMinMaxAveEnum.Min));
            myblockdef.ListDefs.Add(new RSBlockCurveDef(bk5, RSMinMaxAveEnum.Max));
            myblockdef.ListDefs.Add(new RSBlockCurveDef(bk5, RSMinMaxAveEnum.Ave));
            myblockdef.ListDefs.Add(new RSBlockCurveDef(bk4, RSMinMaxAveEnum.Min));
            myblockdef.ListDefs.Add(new RSBlockCurveDef(bk4, RSMinMaxAveEnum.Max));
            myblockdef.ListDefs.Add(new RSBlockCurveDef(bk4, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(myblockdef);

            myblockdef = new RSCurveDiagDef(MiscNoSer.Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
            myblockdef.ListDefs.Add(new RSBlockCurveDef(bk5, RSMinMaxAveEnum.Min));
            myblockdef.ListDefs.Add(new RSBlockCurveDef(bk5, RSMinMaxAveEnum.Max));
            myblockdef.ListDefs.Add(new RSBlockCurveDef(bk5, RSMinMaxAveEnum.Ave));
            myblockdef.ListDefs.Add(new RSBlockCurveDef(bk4, RSMinMaxAveEnum.Min));
            myblockdef.ListDefs.Add(new RSBlockCurveDef(bk4, RSMinMaxAveEnum.Max));
            myblockdef.ListDefs.Add(new RSBlockCurveDef(bk4, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(myblockdef);
           
            // Stress-side results are added only when IsPLS is true, matching the stress flags and
            // restraints set above. Each pairs an animated map with a curve diagram of the same
            // value type.
            if (p.IsPLS)
            {
                p.Results.AddDiagDef(new RSAnimColorMapDef(MiscNoSer.Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.Stress, RSSourceCompTypeEnum.Stress));

                // Stress, stress ratio, strain and strain ratio curves include the old slab bk3,
                // which takes part in the stress calculation.
                myblockdef = new RSCurveDiagDef(MiscNoSer.Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.Stress, RSSourceCompTypeEnum.Stress);
                myblockdef.ListDefs.Add(new RSBlockCurveDef(bk5, RSMinMaxAveEnum.Min));
                myblockdef.ListDefs.Add(new RSBlockCurveDef(bk5, RSMinMaxAveEnum.Max));
                myblockdef.ListDefs.Add(new RSBlockCurveDef(bk5, RSMinMaxAveEnum.Ave));
                myblockdef.ListDefs.Add(new RSBlockCurveDef(bk4, RSMinMaxAveEnum.Min));
                myblockdef.ListDefs.Add(new RSBlockCurveDef(bk4, RSMinMaxAveEnum.Max));
                myblockdef.ListDefs.Add(new RSBlockCurveDef(bk4, RSMinMaxAveEnum.Ave));
                myblockdef.ListDefs.Add(new RSBlockCurveDef(bk3, RSMinMaxAveEnum.Min));
                myblockdef.ListDefs.Add(new RSBlockCurveDef(bk3, RSMinMaxAveEnum.Max));
                myblockdef.ListDefs.Add(new RSBlockCurveDef(bk3, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(myblockdef);

                p.Results.AddDiagDef(new RSAnimColorMapDef(MiscNoSer.Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.StressRatio, RSSourceCompTypeEnum.Stress));

                myblockdef = new RSCurveDiagDef(MiscNoSer.Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.StressRatio, RSSourceCompTypeEnum.Stress);
                myblockdef.ListDefs.Add(new RSBlockCurveDef(bk5, RSMinMaxAveEnum.Min));
                myblockdef.ListDefs.Add(new RSBlockCurveDef(bk5, RSMinMaxAveEnum.Max));
                myblockdef.ListDefs.Add(new RSBlockCurveDef(bk5, RSMinMaxAveEnum.Ave));
                myblockdef.ListDefs.Add(new RSBlockCurveDef(bk4, RSMinMaxAveEnum.Min));
                myblockdef.ListDefs.Add(new RSBlockCurveDef(bk4, RSMinMaxAveEnum.Max));
                myblockdef.ListDefs.Add(new RSBlockCurveDef(bk4, RSMinMaxAveEnum.Ave));
                myblockdef.ListDefs.Add(new RSBlockCurveDef(bk3, RSMinMaxAveEnum.Min));
                myblockdef.ListDefs.Add(new RSBlockCurveDef(bk3, RSMinMaxAveEnum.Max));
                myblockdef.ListDefs.Add(new RSBlockCurveDef(bk3, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(myblockdef);

                p.Results.AddDiagDef(new RSAnimColorMapDef(MiscNoSer.Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.Strain, RSSourceCompTypeEnum.Stress));
                myblockdef = new RSCurveDiagDef(MiscNoSer.Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.Strain, RSSourceCompTypeEnum.Stress);
                myblockdef.ListDefs.Add(new RSBlockCurveDef(bk5, RSMinMaxAveEnum.Min));
                myblockdef.ListDefs.Add(new RSBlockCurveDef(bk5, RSMinMaxAveEnum.Max));
                myblockdef.ListDefs.Add(new RSBlockCurveDef(bk5, RSMinMaxAveEnum.Ave));
                myblockdef.ListDefs.Add(new RSBlockCurveDef(bk4, RSMinMaxAveEnum.Min));
                myblockdef.ListDefs.Add(new RSBlockCurveDef(bk4, RSMinMaxAveEnum.Max));
                myblockdef.ListDefs.Add(new RSBlockCurveDef(bk4, RSMinMaxAveEnum.Ave));
                myblockdef.ListDefs.Add(new RSBlockCurveDef(bk3, RSMinMaxAveEnum.Min));
                myblockdef.ListDefs.Add(new RSBlockCurveDef(bk3, RSMinMaxAveEnum.Max));
                myblockdef.ListDefs.Add(new RSBlockCurveDef(bk3, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(myblockdef);

                p.Results.AddDiagDef(new RSAnimColorMapDef(MiscNoSer.Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.StrainRatio, RSSourceCompTypeEnum.Stress));

                myblockdef = new RSCurveDiagDef(MiscNoSer.Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.StrainRatio, RSSourceCompTypeEnum.Stress);
                myblockdef.ListDefs.Add(new RSBlockCurveDef(bk5, RSMinMaxAveEnum.Min));
                myblockdef.ListDefs.Add(new RSBlockCurveDef(bk5, RSMinMaxAveEnum.Max));
                myblockdef.ListDefs.Add(new RSBlockCurveDef(bk5, RSMinMaxAveEnum.Ave));
                myblockdef.ListDefs.Add(new RSBlockCurveDef(bk4, RSMinMaxAveEnum.Min));
                myblockdef.ListDefs.Add(new RSBlockCurveDef(bk4, RSMinMaxAveEnum.Max));
                myblockdef.ListDefs.Add(new RSBlockCurveDef(bk4, RSMinMaxAveEnum.Ave));
                myblockdef.ListDefs.Add(new RSBlockCurveDef(bk3, RSMinMaxAveEnum.Min));
                myblockdef.ListDefs.Add(new RSBlockCurveDef(bk3, RSMinMaxAveEnum.Max));
                myblockdef.ListDefs.Add(new RSBlockCurveDef(bk3, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(myblockdef);

                // Effective E-modulus and tensile strength curves cover only the young blocks bk5
                // and bk4, leaving out bk3 as the maturity and strength heat curves do.
                p.Results.AddDiagDef(new RSAnimColorMapDef(MiscNoSer.Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.EffectiveEmodulus, RSSourceCompTypeEnum.Stress));

                myblockdef = new RSCurveDiagDef(MiscNoSer.Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.EffectiveEmodulus, RSSourceCompTypeEnum.Stress);
                myblockdef.ListDefs.Add(new RSBlockCurveDef(bk5, RSMinMaxAveEnum.Min));
                myblockdef.ListDefs.Add(new RSBlockCurveDef(bk5, RSMinMaxAveEnum.Max));
                myblockdef.ListDefs.Add(new RSBlockCurveDef(bk5, RSMinMaxAveEnum.Ave));
                myblockdef.ListDefs.Add(new RSBlockCurveDef(bk4, RSMinMaxAveEnum.Min));
                myblockdef.ListDefs.Add(new RSBlockCurveDef(bk4, RSMinMaxAveEnum.Max));
                myblockdef.ListDefs.Add(new RSBlockCurveDef(bk4, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(myblockdef);

                p.Results.AddDiagDef(new RSAnimColorMapDef(MiscNoSer.Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.TensileStrength, RSSourceCompTypeEnum.Stress));

                myblockdef = new RSCurveDiagDef(MiscNoSer.Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.TensileStrength, RSSourceCompTypeEnum.Stress);
                myblockdef.ListDefs.Add(new RSBlockCurveDef(bk5, RSMinMaxAveEnum.Min));
                myblockdef.ListDefs.Add(new RSBlockCurveDef(bk5, RSMinMaxAveEnum.Max));
                myblockdef.ListDefs.Add(new RSBlockCurveDef(bk5, RSMinMaxAveEnum.Ave));
                myblockdef.ListDefs.Add(new RSBlockCurveDef(bk4, RSMinMaxAveEnum.Min));
                myblockdef.ListDefs.Add(new RSBlockCurveDef(bk4, RSMinMaxAveEnum.Max));
                myblockdef.ListDefs.Add(new RSBlockCurveDef(bk4, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(myblockdef);
            }
        }
	}
}

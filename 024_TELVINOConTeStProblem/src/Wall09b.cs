/*
 * Builds a complete two-dimensional casting problem in place on the given TELVINOProblem2D. It has
 * a ground block, a slab block standing on it, a young-concrete wall block on the slab and an
 * old-concrete block resting on the wall's top points, and it ends by adding result diagram
 * definitions. First the handlings are appended to the description's lists. Then the geometry is
 * built from named base points resolved by SGSMWall09b, and each block and chosen boundary is tied
 * back to a handling by its list index. Every handling assignment is paired with attaching the
 * referrer to that handling's RefManager, and most stress-only settings apply only when p.IsPLS is
 * set.
 */
using System.Collections.Generic;

namespace TELVINO.ConTeSt.Problem
{
	/// <summary>
	/// Two plates on ground and wall on these plates
	/// </summary>
	public static class Wall09b
	{
		/// <summary>
		/// Initialization of problem
		/// </summary>
		/// <param name="p">Problem has to be declared earlier </param>
		public static void Init(TELVINOProblem2D p)
		{
			// the basic initialization
			p.Descr.ListCableHandling.Add(new CastingDescription.CDCableHandling(MiscNoSer.Xlator.X("Kabelhantering1")));
			// Cable and hole handlings are only appended; nothing later in Init refers to these
			// two lists.
			p.Descr.ListHoleHandling.Add(new CastingDescription.CDHoleHandling(MiscNoSer.Xlator.X("Rörhantering1")));
			// The weather receives p.IsMoist. Boundary handlings 2 to 11 below all take
			// ListWeather[0], so this entry must already exist when they are built.
			p.Descr.ListWeather.Add(new CastingDescription.CDWeather(MiscNoSer.Xlator.X("Vädret"), p.IsMoist));
			{ CastingDescription.CDBdHMoving bhd = new CastingDescription.CDBdHMoving(MiscNoSer.Xlator.X("Rörlig gjutrand"));
				// This becomes index 0 of ListBoundHandling and is assigned near the end to the
				// wall's MovingBound. Every later ListBoundHandling[n] lookup depends on the order
				// of these appends, so inserting or reordering one changes which handling all
				// following indices refer to.
				bhd.TempDiff = 5; p.Descr.ListBoundHandling.Add(bhd); }
			{ CastingDescription.CDBdHConstantNonAir bhd = new CastingDescription.CDBdHConstantNonAir(MiscNoSer.Xlator.X("Mark undre snitt"));
				// Index 1 has HTC set to 1e3, layers off and Temp 6; it is used only for the
				// ground's lower cut.
				bhd.HTC.HTC = 1e3; bhd.HTC.UseLayers = false; bhd.Temp = 6; p.Descr.ListBoundHandling.Add(bhd); }
			// second
			{ CastingDescription.CDBdHTopYC bhd = new CastingDescription.CDBdHTopYC(MiscNoSer.Xlator.X("Ovansida mark"), false);
				// Index 2 is for the exposed top of the ground. Each scoped block from here on
				// sets the shared weather on the handling and attaches the handling to that
				// weather's RefManager. The braces let every block reuse the name bhd.
				bhd.Weather = p.Descr.ListWeather[0]; p.Descr.ListWeather[0].RefManager.Attach(bhd); p.Descr.ListBoundHandling.Add(bhd); }
			{ CastingDescription.CDBdHTopYC bhd = new CastingDescription.CDBdHTopYC(MiscNoSer.Xlator.X("Ovansida höger platta på mark"), false);
				// Indices 3 to 5 follow: the slab's right top part, its left top part and the
				// lower part of its left side.
				bhd.Weather = p.Descr.ListWeather[0]; p.Descr.ListWeather[0].RefManager.Attach(bhd); p.Descr.ListBoundHandling.Add(bhd); }
			{ CastingDescription.CDBdHTopYC bhd = new CastingDescription.CDBdHTopYC(MiscNoSer.Xlator.X("Ovansida vänster platta på mark"), false);
				bhd.Weather = p.Descr.ListWeather[0]; p.Descr.ListWeather[0].RefManager.Attach(bhd); p.Descr.ListBoundHandling.Add(bhd); }
			{ CastingDescription.CDBdHVertical bhd = new CastingDescription.CDBdHVertical(MiscNoSer.Xlator.X("Vänster sida platta på mark"), false);
				bhd.Weather = p.Descr.ListWeather[0]; p.Descr.ListWeather[0].RefManager.Attach(bhd); p.Descr.ListBoundHandling.Add(bhd); }
			{ CastingDescription.CDBdHTopYC bhd = new CastingDescription.CDBdHTopYC(MiscNoSer.Xlator.X("Ovansida vägg"), false);
				// Index 6 is the wall top. Indices 7 and 8, the two wall sides, are the only
				// handlings built as CDBdHVerticalYC, with the extra true argument.
				bhd.Weather = p.Descr.ListWeather[0]; p.Descr.ListWeather[0].RefManager.Attach(bhd); p.Descr.ListBoundHandling.Add(bhd); }
			{ CastingDescription.CDBdHVerticalYC bhd = new CastingDescription.CDBdHVerticalYC(MiscNoSer.Xlator.X("Vänster sida vägg"), true, false);
				bhd.Weather = p.Descr.ListWeather[0]; p.Descr.ListWeather[0].RefManager.Attach(bhd); p.Descr.ListBoundHandling.Add(bhd); }
			{ CastingDescription.CDBdHVerticalYC bhd = new CastingDescription.CDBdHVerticalYC(MiscNoSer.Xlator.X("Höger sida vägg"), true, false);
				bhd.Weather = p.Descr.ListWeather[0]; p.Descr.ListWeather[0].RefManager.Attach(bhd); p.Descr.ListBoundHandling.Add(bhd); }
			{ CastingDescription.CDBdHBottom bhd = new CastingDescription.CDBdHBottom(MiscNoSer.Xlator.X("Undersida valv"), false);
				// Indices 9 to 11 belong to the block above the wall: its exposed underside, its
				// left side and its top.
				bhd.Weather = p.Descr.ListWeather[0]; p.Descr.ListWeather[0].RefManager.Attach(bhd); p.Descr.ListBoundHandling.Add(bhd); }
			{ CastingDescription.CDBdHVertical bhd = new CastingDescription.CDBdHVertical(MiscNoSer.Xlator.X("Vänster sida valv"), false);
				bhd.Weather = p.Descr.ListWeather[0]; p.Descr.ListWeather[0].RefManager.Attach(bhd); p.Descr.ListBoundHandling.Add(bhd); }
			{ CastingDescription.CDBdHTopYC bhd = new CastingDescription.CDBdHTopYC(MiscNoSer.Xlator.X("Ovansida valv"), false);
				bhd.Weather = p.Descr.ListWeather[0]; p.Descr.ListWeather[0].RefManager.Attach(bhd); p.Descr.ListBoundHandling.Add(bhd); }

			// block handling
			p.Descr.ListBlockHandling.Add(new CastingDescription.CDBlHGround(MiscNoSer.Xlator.X("Mark")));
			// Block handlings are also used by position: 0 ground, 1 slab, 2 wall, 3 the block
			// above the wall. The three concrete handlings take p.Descr.SimType as it stands when
			// Init runs.
			p.Descr.ListBlockHandling.Add(new CastingDescription.CDBlHOldConcrete(MiscNoSer.Xlator.X("Gammal betong"), p.Descr.SimType));
			p.Descr.ListBlockHandling.Add(new CastingDescription.CDBlHYoungConcrete(MiscNoSer.Xlator.X("Ung betong vägg"), p.Descr.SimType));
			p.Descr.ListBlockHandling.Add(new CastingDescription.CDBlHOldConcrete(MiscNoSer.Xlator.X("Gammal betong valv"), p.Descr.SimType));

			// Geometry setting up
			// For a parameterized sizemanager there have to be values for each parameter, example x3 belongs to the SGSMWall09 sensitive parameters
			p.Geo.SizeManager = new StructureGeometry.SGSMWall09b();

			// The structure geometry is build up via basepoints - blocks - bounds
			// It can be done having 
			//    - predefined geometry points (=basepoints)
			//    - define some blocks based on these points 
			// This would give a first version of the Problem. The userdefined data are set by modifications afterwards

			StructureGeometry.SGPoint Pt1 = p.Geo.AddBasePoint("x1", "y1", p.Geo.SizeManager);
			// With Pt1, these points use only columns x1, x2, x4 and rows y1, y2 and outline the
			// ground. Pt4 at (x2, y2) is the corner shared by ground and slab, and Pt6 at (x2, y3)
			// splits the slab's left side in two.
			StructureGeometry.SGPoint Pt2 = p.Geo.AddBasePoint("x4", "y1", p.Geo.SizeManager);
			StructureGeometry.SGPoint Pt3 = p.Geo.AddBasePoint("x1", "y2", p.Geo.SizeManager);
			StructureGeometry.SGPoint Pt4 = p.Geo.AddBasePoint("x2", "y2", p.Geo.SizeManager);
			StructureGeometry.SGPoint Pt5 = p.Geo.AddBasePoint("x4", "y2", p.Geo.SizeManager);
			StructureGeometry.SGPoint Pt6 = p.Geo.AddBasePoint("x2", "y3", p.Geo.SizeManager);

			// Row y4: Pt7 and Pt8 are both top corners of the slab and bottom corners of the wall,
			// so the slab top is split at x3. The part from Pt7 to Pt8 lies under the wall, and
			// the part from Pt8 to Pt9 is exposed.
			StructureGeometry.SGPoint Pt7 = p.Geo.AddBasePoint("x2", "y4", p.Geo.SizeManager);
			StructureGeometry.SGPoint Pt8 = p.Geo.AddBasePoint("x3", "y4", p.Geo.SizeManager);
			StructureGeometry.SGPoint Pt9 = p.Geo.AddBasePoint("x4", "y4", p.Geo.SizeManager);

			// Row y5 holds the wall top, Pt10 to Pt11, which is also the start of the upper
			// block's bottom. Pt11 to Pt12 is the part of that bottom not resting on the wall.
			StructureGeometry.SGPoint Pt10 = p.Geo.AddBasePoint("x2", "y5", p.Geo.SizeManager);
			StructureGeometry.SGPoint Pt11 = p.Geo.AddBasePoint("x3", "y5", p.Geo.SizeManager);
			StructureGeometry.SGPoint Pt12 = p.Geo.AddBasePoint("x4", "y5", p.Geo.SizeManager);

			// Row y6 closes the upper block from x2 to x4.
			StructureGeometry.SGPoint Pt13 = p.Geo.AddBasePoint("x2", "y6", p.Geo.SizeManager);
			StructureGeometry.SGPoint Pt14 = p.Geo.AddBasePoint("x4", "y6", p.Geo.SizeManager);

			// A first block based on the above defined points (=points of the block)
			StructureGeometry.SGBlock BGround = p.AddBlock(new List<StructureGeometry.SGPoint> { Pt1, Pt2, Pt5, Pt4, Pt3 });
			// change of the userdefined data
			BGround.Name.GivenName = MiscNoSer.Xlator.X("Mark");
			// The ground is not young concrete, uses block handling 0 and has start temperature
			// type GroundModel.
			p.Descr.BlockMapping[BGround].IsYoungConcrete = false;
			p.Descr.BlockMapping[BGround].Handling = p.Descr.ListBlockHandling[0];
			// Assigning Handling and attaching the mapping to the handling's RefManager are done
			// as a pair for every block in this method.
			p.Descr.BlockMapping[BGround].Handling.RefManager.Attach(p.Descr.BlockMapping[BGround]);
			p.Descr.BlockMapping[BGround].StartTemp.TempType = CastingDescription.CDStartTemp.StartTempType.GroundModel;

			// The slab outline runs Pt4, Pt5, Pt9, Pt8, Pt7, Pt6. Listing Pt8 and Pt6 gives
			// separate edges at those points, which the FindBound calls below pick out by their
			// midpoints.
			StructureGeometry.SGBlock BSlab = p.AddBlock(new List<StructureGeometry.SGPoint> { Pt4, Pt5, Pt9, Pt8, Pt7, Pt6 });
			BSlab.Name.GivenName = MiscNoSer.Xlator.X("Platta på mark");
			p.Descr.BlockMapping[BSlab].IsYoungConcrete = false;
			// With stress enabled, the slab and the upper block are marked IsStress. The wall is
			// not marked here, but all three get a constant inner load of one.
			if (p.IsPLS) { p.Descr.BlockMapping[BSlab].IsStress = true; }
			p.Descr.BlockMapping[BSlab].Handling = p.Descr.ListBlockHandling[1];
			p.Descr.BlockMapping[BSlab].Handling.RefManager.Attach(p.Descr.BlockMapping[BSlab]);
			if (p.IsPLS) { p.Descr.BlockMapping[BSlab].Stress.InnerLoad.SetToConstOne(); }

			StructureGeometry.SGBlock BWall = p.AddBlock(new List<StructureGeometry.SGPoint> { Pt7, Pt8, Pt11, Pt10 });
			BWall.Name.GivenName = MiscNoSer.Xlator.X("Vägg");
			// The wall is the only young-concrete block. Its filling is described by height and
			// speed, and it uses block handling 2.
			p.Descr.BlockMapping[BWall].IsYoungConcrete = true;
			p.Descr.BlockMapping[BWall].Handling = p.Descr.ListBlockHandling[2];
			p.Descr.BlockMapping[BWall].Handling.RefManager.Attach(p.Descr.BlockMapping[BWall]);
			p.Descr.BlockMapping[BWall].Filling.Type = CastingDescription.CDFillingYC.FillingType.HeightSpeed;
			if (p.IsPLS) { p.Descr.BlockMapping[BWall].Stress.InnerLoad.SetToConstOne(); }

			// The upper block touches the wall along Pt10 to Pt11 and continues to column x4
			// through Pt12.
			StructureGeometry.SGBlock BWall2 = p.AddBlock(new List<StructureGeometry.SGPoint> { Pt10, Pt11, Pt12, Pt14, Pt13 });
			BWall2.Name.GivenName = MiscNoSer.Xlator.X("Valv");
			p.Descr.BlockMapping[BWall2].IsYoungConcrete = false;
			if (p.IsPLS) { p.Descr.BlockMapping[BWall2].IsStress = true; }
			p.Descr.BlockMapping[BWall2].Handling = p.Descr.ListBlockHandling[3];
			p.Descr.BlockMapping[BWall2].Handling.RefManager.Attach(p.Descr.BlockMapping[BWall2]);
			if (p.IsPLS) { p.Descr.BlockMapping[BWall2].Stress.InnerLoad.SetToConstOne(); }

			// For stress runs, translation and vertical rotation are restrained with type Full,
			// and horizontal rotation with type Factor. Each call passes 0.1, with limit NoLimit
			// for the first two and NonZero for the third.
			if (p.IsPLS)
			{
				p.Descr.RestraintPLS.Translation.SetTo(CastingDescription.CDRestraintPart.RestraintTypeEnum.Full,
					0.1, CastingDescription.CDRestraintPart.RestraintLimitTypeEnum.NoLimit);
				p.Descr.RestraintPLS.RotationVert.SetTo(CastingDescription.CDRestraintPart.RestraintTypeEnum.Full,
					0.1, CastingDescription.CDRestraintPart.RestraintLimitTypeEnum.NoLimit);
				p.Descr.RestraintPLS.RotationHorz.SetTo(CastingDescription.CDRestraintPart.RestraintTypeEnum.Factor,
					0.1, CastingDescription.CDRestraintPart.RestraintLimitTypeEnum.NonZero);
			}

			// Modification of the bounds
			// the underside
			StructureGeometry.SGBlockBound bound = BGround.FindBound((Pt1 + Pt2) / 2, .0005);
			// The bound found above is the ground's bottom edge, located by the midpoint of Pt1
			// and Pt2 within .0005. It is renamed here and then mapped to handling 1.
			bound.Name.GivenName = MiscNoSer.Xlator.X("Undre snitt");
			CastingDescription.CDBlockBound cdBound = p.Descr.BlockMapping[BGround].BoundMapping[bound];
			// Bound type NORMAL is set before each handling assignment in this method; the slab's
			// upper left side is the only bound switched to COPY.
			cdBound.BoundType = CastingDescription.CDBlockBound.BoundTypeType.NORMAL;
			cdBound.Handling = p.Descr.ListBoundHandling[1];
			p.Descr.ListBoundHandling[1].RefManager.Attach(cdBound);
			// changing of name of the boundaries 
			bound = BGround.FindBound((Pt1 + Pt3) / 2, .0005); bound.Name.GivenName = MiscNoSer.Xlator.X("Vänster snitt");
			// The ground's left and right cuts, and later the slab's right cut and the upper
			// block's right cut, are only renamed; no handling is assigned to them here.
			bound = BGround.FindBound((Pt2 + Pt5) / 2, .0005); bound.Name.GivenName = MiscNoSer.Xlator.X("Höger snitt");
			bound = BGround.FindBound((Pt3 + Pt4) / 2, .0005); bound.Name.GivenName = MiscNoSer.Xlator.X("Ovansida");
			// The ground top from Pt3 to Pt4 is the part not covered by the slab, and it gets
			// handling 2.
			cdBound = p.Descr.BlockMapping[BGround].BoundMapping[bound];

			cdBound.BoundType = CastingDescription.CDBlockBound.BoundTypeType.NORMAL;
			cdBound.Handling = p.Descr.ListBoundHandling[2];
			p.Descr.ListBoundHandling[2].RefManager.Attach(cdBound);

			bound = BSlab.FindBound((Pt5 + Pt9) / 2, .0005); bound.Name.GivenName = MiscNoSer.Xlator.X("Höger snitt");
			// The slab's exposed top from Pt8 to Pt9 gets handling 3. The part from Pt7 to Pt8,
			// which the wall also has as its bottom edge, gets handling 4.
			bound = BSlab.FindBound((Pt8 + Pt9) / 2, .0005); bound.Name.GivenName = MiscNoSer.Xlator.X("Ovansida höger");
			cdBound = p.Descr.BlockMapping[BSlab].BoundMapping[bound];
			cdBound.BoundType = CastingDescription.CDBlockBound.BoundTypeType.NORMAL;
			cdBound.Handling = p.Descr.ListBoundHandling[3];
			p.Descr.ListBoundHandling[3].RefManager.Attach(cdBound);
			bound = BSlab.FindBound((Pt7 + Pt8) / 2, .0005); bound.Name.GivenName = MiscNoSer.Xlator.X("Ovansida vänster");
			cdBound = p.Descr.BlockMapping[BSlab].BoundMapping[bound];
			cdBound.BoundType = CastingDescription.CDBlockBound.BoundTypeType.NORMAL;
			cdBound.Handling = p.Descr.ListBoundHandling[4];
			p.Descr.ListBoundHandling[4].RefManager.Attach(cdBound);
			// The slab's left side is split at Pt6, and the lower part from Pt4 to Pt6 gets the
			// vertical handling 5.
			bound = BSlab.FindBound((Pt4 + Pt6) / 2, .0005); bound.Name.GivenName = MiscNoSer.Xlator.X("Vänster sida nedre del");
			cdBound = p.Descr.BlockMapping[BSlab].BoundMapping[bound];
			cdBound.BoundType = CastingDescription.CDBlockBound.BoundTypeType.NORMAL;
			// This changes the handling, and an id in a separate list
			cdBound.Handling = p.Descr.ListBoundHandling[5];
			p.Descr.ListBoundHandling[5].RefManager.Attach(cdBound);
			// The upper part from Pt6 to Pt7 gets no handling; it becomes a COPY boundary instead.
			bound = BSlab.FindBound((Pt6 + Pt7) / 2, .0005); bound.Name.GivenName = MiscNoSer.Xlator.X("Vänster sida övre del");
			cdBound = p.Descr.BlockMapping[BSlab].BoundMapping[bound];
			cdBound.BoundType = CastingDescription.CDBlockBound.BoundTypeType.COPY;

			// This changes the copy property, and changes the reference in the old reference boundary
			CastingDescription.CDBlockBound torefereb = p.Descr.BlockMapping[BWall].BoundMapping[BWall.FindBound((Pt7 + Pt10) / 2, .0005)];
			// It copies the wall's left boundary, found at the midpoint of Pt7 and Pt10, which
			// lies on column x2 like the slab's left side. The copied CDBlockBound records the
			// slab bound in its CopyRefManager, in the same way handlings record their users.
			cdBound.CopyBoundary = torefereb;
			torefereb.CopyRefManager.Attach(cdBound);

			// Access to bounds and their mappings through the block and not the global mapping table of the problem
			bound = BWall.FindBound((Pt7 + Pt10) / 2, .0005); bound.Name.GivenName = MiscNoSer.Xlator.X("Vänster sida");
			// The wall's left and right sides get handlings 7 and 8, and its top edge on row y5
			// gets handling 6.
			cdBound = p.Descr.BlockMapping[BWall].BoundMapping[bound];
			cdBound.BoundType = CastingDescription.CDBlockBound.BoundTypeType.NORMAL;
			cdBound.Handling = p.Descr.ListBoundHandling[7];
			p.Descr.ListBoundHandling[7].RefManager.Attach(cdBound);
			bound = BWall.FindBound((Pt8 + Pt11) / 2, .0005); bound.Name.GivenName = MiscNoSer.Xlator.X("Höger sida");
			cdBound = p.Descr.BlockMapping[BWall].BoundMapping[bound];
			cdBound.BoundType = CastingDescription.CDBlockBound.BoundTypeType.NORMAL;
			cdBound.Handling = p.Descr.ListBoundHandling[8];
			p.Descr.ListBoundHandling[8].RefManager.Attach(cdBound);
			bound = BWall.FindBound((Pt10 + Pt11) / 2, .0005); bound.Name.GivenName = MiscNoSer.Xlator.X("Ovansida");
			cdBound = p.Descr.BlockMapping[BWall].BoundMapping[bound];
			cdBound.BoundType = CastingDescription.CDBlockBound.BoundTypeType.NORMAL;
			cdBound.Handling = p.Descr.ListBoundHandling[6];
			p.Descr.ListBoundHandling[6].RefManager.Attach(cdBound);

			bound = BWall2.FindBound((Pt12 + Pt14) / 2, .0005); bound.Name.GivenName = MiscNoSer.Xlator.X("Höger snitt");
			// The upper block's left side from Pt10 to Pt13 takes handling 10, the exposed
			// underside from Pt11 to Pt12 takes handling 9, and the top from Pt13 to Pt14 takes
			// handling 11.
			bound = BWall2.FindBound((Pt10 + Pt13) / 2, .0005); bound.Name.GivenName = MiscNoSer.Xlator.X("Vänster sida");
			cdBound = p.Descr.BlockMapping[BWall2].BoundMapping[bound];
			cdBound.BoundType = CastingDescription.CDBlockBound.BoundTypeType.NORMAL;
			cdBound.Handling = p.Descr.ListBoundHandling[10];
			p.Descr.ListBoundHandling[10].RefManager.Attach(cdBound);
			bound = BWall2.FindBound((Pt11 + Pt12) / 2, .0005); bound.Name.GivenName = MiscNoSer.Xlator.X("Undersida");
			cdBound = p.Descr.BlockMapping[BWall2].BoundMapping[bound];
			cdBound.BoundType = CastingDescription.CDBlockBound.BoundTypeType.NORMAL;
			cdBound.Handling = p.Descr.ListBoundHandling[9];
			p.Descr.ListBoundHandling[9].RefManager.Attach(cdBound);
			bound = BWall2.FindBound((Pt13 + Pt14) / 2, .0005); bound.Name.GivenName = MiscNoSer.Xlator.X("Ovansida");
			cdBound = p.Descr.BlockMapping[BWall2].BoundMapping[bound];
			cdBound.BoundType = CastingDescription.CDBlockBound.BoundTypeType.NORMAL;
			cdBound.Handling = p.Descr.ListBoundHandling[11];
			p.Descr.ListBoundHandling[11].RefManager.Attach(cdBound);

			// The next line is not essential but enhances the speed while searching, using another criteria
			p.Descr.BlockMapping[BWall].MovingBound.Handling = p.Descr.ListBoundHandling[0];
			// The wall's moving boundary uses handling 0, the one with TempDiff 5, and like every
			// other bound it is attached to that handling's RefManager.
			p.Descr.ListBoundHandling[0].RefManager.Attach(p.Descr.BlockMapping[BWall].MovingBound);

			// These calls come after all blocks, bounds and handlings are mapped, so filling
			// recalculation, the boundary visibility check (passed false) and the mesh size
			// analysis all work on the finished description.
			p.Descr.RecalcFilling();
			p.Descr.CheckBoundVisibility(false);
			p.MeshSize.Analyze(p.Descr);

			// Diagram definitions are added to p.Results in this order; the crack-safety map is
			// added only for stress runs.
			p.Results.AddDiagDef(new Results.RSMeshDiagDef());
			p.Results.AddDiagDef(new Results.RSEventListDef());
			p.Results.AddDiagDef(new Results.RSEarlyFreezingMapDef());
			p.Results.AddDiagDef(new Results.RSTMaxExceededMapDef());
			if (p.IsPLS)
			{
				p.Results.AddDiagDef(new Results.RSCrackSafetyFailedMapDef());
			}

			// Three animated colour maps come from the heat computation: temperature, maturity and
			// strength.
			p.Results.AddDiagDef(new Results.RSAnimColorMapDef(MiscNoSer.Xlator.X("Animerad färgkarta"),
				Results.RSResultValueTypeEnum.Temperature, Results.RSSourceCompTypeEnum.Heat));
			p.Results.AddDiagDef(new Results.RSAnimColorMapDef(MiscNoSer.Xlator.X("Animerad färgkarta"),
				Results.RSResultValueTypeEnum.Maturity, Results.RSSourceCompTypeEnum.Heat));
			p.Results.AddDiagDef(new Results.RSAnimColorMapDef(MiscNoSer.Xlator.X("Animerad färgkarta"),
				Results.RSResultValueTypeEnum.Strength, Results.RSSourceCompTypeEnum.Heat));


			// The temperature curve diagram holds min, max and average curves for the wall, the
			// upper block and the slab; the ground block gets no curve in any diagram.
			Results.RSCurveDiagDef rrc = new Results.RSCurveDiagDef(MiscNoSer.Xlator.X("Blockens min/max/medel"),
				Results.RSResultValueTypeEnum.Temperature, Results.RSSourceCompTypeEnum.Heat);
			rrc.ListDefs.Add(new Results.RSBlockCurveDef(BWall, Results.RSMinMaxAveEnum.Min));
			rrc.ListDefs.Add(new Results.RSBlockCurveDef(BWall, Results.RSMinMaxAveEnum.Max));
			rrc.ListDefs.Add(new Results.RSBlockCurveDef(BWall, Results.RSMinMaxAveEnum.Ave));
			rrc.ListDefs.Add(new Results.RSBlockCurveDef(BWall2, Results.RSMinMaxAveEnum.Min));
			rrc.ListDefs.Add(new Results.RSBlockCurveDef(BWall2, Results.RSMinMaxAveEnum.Max));
			rrc.ListDefs.Add(new Results.RSBlockCurveDef(BWall2, Results.RSMinMaxAveEnum.Ave));
			rrc.ListDefs.Add(new Results.RSBlockCurveDef(BSlab, Results.RSMinMaxAveEnum.Min));
			rrc.ListDefs.Add(new Results.RSBlockCurveDef(BSlab, Results.RSMinMaxAveEnum.Max));
			rrc.ListDefs.Add(new Results.RSBlockCurveDef(BSlab, Results.RSMinMaxAveEnum.Ave));

			p.Results.AddDiagDef(rrc);

			// Maturity curves, like the strength curves after them, cover only the wall, the
			// single young-concrete block.
			rrc = new Results.RSCurveDiagDef(MiscNoSer.Xlator.X("Blockens min/max/medel"), Results.RSResultValueTypeEnum.Maturity,
				Results.RSSourceCompTypeEnum.Heat);
			rrc.ListDefs.Add(new Results.RSBlockCurveDef(BWall, Results.RSMinMaxAveEnum.Min));
			rrc.ListDefs.Add(new Results.RSBlockCurveDef(BWall, Results.RSMinMaxAveEnum.Max));
			rrc.ListDefs.Add(new Results.RSBlockCurveDef(BWall, Results.RSMinMaxAveEnum.Ave));

			p.Results.AddDiagDef(rrc);

			rrc = new Results.RSCurveDiagDef(MiscNoSer.Xlator.X("Blockens min/max/medel"), Results.RSResultValueTypeEnum.Strength,
				Results.RSSourceCompTypeEnum.Heat);
			rrc.ListDefs.Add(new Results.RSBlockCurveDef(BWall, Results.RSMinMaxAveEnum.Min));
			rrc.ListDefs.Add(new Results.RSBlockCurveDef(BWall, Results.RSMinMaxAveEnum.Max));
			rrc.ListDefs.Add(new Results.RSBlockCurveDef(BWall, Results.RSMinMaxAveEnum.Ave));

			p.Results.AddDiagDef(rrc);

			// In stress runs, each value type gets an animated colour map and a min/max/average
			// curve diagram from the stress computation, and rrc is reassigned to a new
			// RSCurveDiagDef for each type.
			if (p.IsPLS)
			{
				p.Results.AddDiagDef(new Results.RSAnimColorMapDef(MiscNoSer.Xlator.X("Animerad färgkarta"),
					Results.RSResultValueTypeEnum.Stress, Results.RSSourceCompTypeEnum.Stress));
				rrc = new Results.RSCurveDiagDef(MiscNoSer.Xlator.X("Blockens min/max/medel"), Results.RSResultValueTypeEnum.Stress,
					Results.RSSourceCompTypeEnum.Stress);

				// Curves for stress, stress ratio, strain and strain ratio cover the wall, the
				// upper block and the slab.
				rrc.ListDefs.Add(new Results.RSBlockCurveDef(BWall, Results.RSMinMaxAveEnum.Min));
				rrc.ListDefs.Add(new Results.RSBlockCurveDef(BWall, Results.RSMinMaxAveEnum.Max));
				rrc.ListDefs.Add(new Results.RSBlockCurveDef(BWall, Results.RSMinMaxAveEnum.Ave));
				rrc.ListDefs.Add(new Results.RSBlockCurveDef(BWall2, Results.RSMinMaxAveEnum.Min));
				rrc.ListDefs.Add(new Results.RSBlockCurveDef(BWall2, Results.RSMinMaxAveEnum.Max));
				rrc.ListDefs.Add(new Results.RSBlockCurveDef(BWall2, Results.RSMinMaxAveEnum.Ave));
				rrc.ListDefs.Add(new Results.RSBlockCurveDef(BSlab, Results.RSMinMaxAveEnum.Min));
				rrc.ListDefs.Add(new Results.RSBlockCurveDef(BSlab, Results.RSMinMaxAveEnum.Max));
				rrc.ListDefs.Add(new Results.RSBlockCurveDef(BSlab, Results.RSMinMaxAveEnum.Ave));

				p.Results.AddDiagDef(rrc);

				p.Results.AddDiagDef(new Results.RSAnimColorMapDef(MiscNoSer.Xlator.X("Animerad färgkarta"),
					Results.RSResultValueTypeEnum.StressRatio, Results.RSSourceCompTypeEnum.Stress));
				rrc = new Results.RSCurveDiagDef(MiscNoSer.Xlator.X("Blockens min/max/medel"), Results.RSResultValueTypeEnum.StressRatio,
					Results.RSSourceCompTypeEnum.Stress);
				rrc.ListDefs.Add(new Results.RSBlockCurveDef(BWall, Results.RSMinMaxAveEnum.Min));
				rrc.ListDefs.Add(new Results.RSBlockCurveDef(BWall, Results.RSMinMaxAveEnum.Max));
				rrc.ListDefs.Add(new Results.RSBlockCurveDef(BWall, Results.RSMinMaxAveEnum.Ave));
				rrc.ListDefs.Add(new Results.RSBlockCurveDef(BWall2, Results.RSMinMaxAveEnum.Min));
				rrc.ListDefs.Add(new Results.RSBlockCurveDef(BWall2, Results.RSMinMaxAveEnum.Max));
				rrc.ListDefs.Add(new Results.RSBlockCurveDef(BWall2, Results.RSMinMaxAveEnum.Ave));
				rrc.ListDefs.Add(new Results.RSBlockCurveDef(BSlab, Results.RSMinMaxAveEnum.Min));
				rrc.ListDefs.Add(new Results.RSBlockCurveDef(BSlab, Results.RSMinMaxAveEnum.Max));
				rrc.ListDefs.Add(new Results.RSBlockCurveDef(BSlab, Results.RSMinMaxAveEnum.Ave));

				p.Results.AddDiagDef(rrc);

				p.Results.AddDiagDef(new Results.RSAnimColorMapDef(MiscNoSer.Xlator.X("Animerad färgkarta"),
					Results.RSResultValueTypeEnum.Strain, Results.RSSourceCompTypeEnum.Stress));
				rrc = new Results.RSCurveDiagDef(MiscNoSer.Xlator.X("Blockens min/max/medel"), Results.RSResultValueTypeEnum.Strain,
					Results.RSSourceCompTypeEnum.Stress);
				rrc.ListDefs.Add(new Results.RSBlockCurveDef(BWall, Results.RSMinMaxAveEnum.Min));
				rrc.ListDefs.Add(new Results.RSBlockCurveDef(BWall, Results.RSMinMaxAveEnum.Max));
				rrc.ListDefs.Add(new Results.RSBlockCurveDef(BWall, Results.RSMinMaxAveEnum.Ave));
				rrc.ListDefs.Add(new Results.RSBlockCurveDef(BWall2, Results.RSMinMaxAveEnum.Min));
				rrc.ListDefs.Add(new Results.RSBlockCurveDef(BWall2, Results.RSMinMaxAveEnum.Max));
				rrc.ListDefs.Add(new Results.RSBlockCurveDef(BWall2, Results.RSMinMaxAveEnum.Ave));
				rrc.ListDefs.Add(new Results.RSBlockCurveDef(BSlab, Results.RSMinMaxAveEnum.Min));
				rrc.ListDefs.Add(new Results.RSBlockCurveDef(BSlab, Results.RSMinMaxAveEnum.Max));
				rrc.ListDefs.Add(new Results.RSBlockCurveDef(BSlab, Results.RSMinMaxAveEnum.Ave));

				p.Results.AddDiagDef(rrc);
				p.Results.AddDiagDef(new Results.RSAnimColorMapDef(MiscNoSer.Xlator.X("Animerad färgkarta"),
					Results.RSResultValueTypeEnum.StrainRatio, Results.RSSourceCompTypeEnum.Stress));
				rrc = new Results.RSCurveDiagDef(MiscNoSer.Xlator.X("Blockens min/max/medel"), Results.RSResultValueTypeEnum.StrainRatio,
					Results.RSSourceCompTypeEnum.Stress);
				rrc.ListDefs.Add(new Results.RSBlockCurveDef(BWall, Results.RSMinMaxAveEnum.Min));
				rrc.ListDefs.Add(new Results.RSBlockCurveDef(BWall, Results.RSMinMaxAveEnum.Max));
				rrc.ListDefs.Add(new Results.RSBlockCurveDef(BWall, Results.RSMinMaxAveEnum.Ave));
				rrc.ListDefs.Add(new Results.RSBlockCurveDef(BWall2, Results.RSMinMaxAveEnum.Min));
				rrc.ListDefs.Add(new Results.RSBlockCurveDef(BWall2, Results.RSMinMaxAveEnum.Max));
				rrc.ListDefs.Add(new Results.RSBlockCurveDef(BWall2, Results.RSMinMaxAveEnum.Ave));
				rrc.ListDefs.Add(new Results.RSBlockCurveDef(BSlab, Results.RSMinMaxAveEnum.Min));
				rrc.ListDefs.Add(new Results.RSBlockCurveDef(BSlab, Results.RSMinMaxAveEnum.Max));
				rrc.ListDefs.Add(new Results.RSBlockCurveDef(BSlab, Results.RSMinMaxAveEnum.Ave));

				p.Results.AddDiagDef(rrc);

				// Effective modulus curves, and the tensile strength curves after them, cover only
				// the wall, as maturity and strength do.
				p.Results.AddDiagDef(new Results.RSAnimColorMapDef(MiscNoSer.Xlator.X("Animerad färgkarta"),
					Results.RSResultValueTypeEnum.EffectiveEmodulus, Results.RSSourceCompTypeEnum.Stress));
				rrc = new Results.RSCurveDiagDef(MiscNoSer.Xlator.X("Blockens min/max/medel"), Results.RSResultValueTypeEnum.EffectiveEmodulus,
					Results.RSSourceCompTypeEnum.Stress);
				rrc.ListDefs.Add(new Results.RSBlockCurveDef(BWall, Results.RSMinMaxAveEnum.Min));
				rrc.ListDefs.Add(new Results.RSBlockCurveDef(BWall, Results.RSMinMaxAveEnum.Max));
				rrc.ListDefs.Add(new Results.RSBlockCurveDef(BWall, Results.RSMinMaxAveEnum.Ave));

				p.Results.AddDiagDef(rrc);
				p.Results.AddDiagDef(new Results.RSAnimColorMapDef(MiscNoSer.Xlator.X("Animerad färgkarta"),
					Results.RSResultValueTypeEnum.TensileStrength, Results.RSSourceCompTypeEnum.Stress));
				rrc = new Results.RSCurveDiagDef(MiscNoSer.Xlator.X("Blockens min/max/medel"), Results.RSResultValueTypeEnum.TensileStrength,
					Results.RSSourceCompTypeEnum.Stress);
				rrc.ListDefs.Add(new Results.RSBlockCurveDef(BWall, Results.RSMinMaxAveEnum.Min));
				rrc.ListDefs.Add(new Results.RSBlockCurveDef(BWall, Results.RSMinMaxAveEnum.Max));
				rrc.ListDefs.Add(new Results.RSBlockCurveDef(BWall, Results.RSMinMaxAveEnum.Ave));

				p.Results.AddDiagDef(rrc);
			}
		}
	}
}

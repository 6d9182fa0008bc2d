/*
 * Builds a ready-made slab problem with four blocks stacked along rows y1 to y5 that share edges:
 * ground, insulation, a young-concrete slab and a screed layer. Init first fills the casting
 * description with weather, boundary and block handlings. It then builds the geometry from named
 * size keys through an SGSMSlab21as size manager, maps each block and chosen block bounds to those
 * handlings, and registers the result diagrams. Every handling assignment is paired with an Attach
 * on that handling's RefManager. The problem's IsMoist flag decides whether a moisture boundary,
 * an equivalent depth and the moisture diagrams are added, or the measurement-channel comparison
 * diagrams.
 */
namespace TELVINO.ConTeSt.Problem
{
	using System.Collections.Generic;
	using TELVINO.ConTeSt.StructureGeometry;
	using TELVINO.ConTeSt.CastingDescription;
	using TELVINO.ConTeSt.Results;

	/// <summary>
	/// Holds only a static setup routine and keeps no state of its own, so everything it builds
	/// lives in the problem passed to Init.
	/// </summary>
	public static class Slab21as
	{
		/// <summary>
		/// Relies on the problem's description lists starting empty, because later lines read
		/// ListWeather[0] as the weather added here. Any weather already in that list would be used
		/// instead. Each call appends a full new set of handlings, blocks, channels and diagrams,
		/// so calling it twice on one problem duplicates them.
		/// </summary>
		public static void Init(TELVINOProblem2D p)
		{
			// One cable handling and one hole handling are added with default settings only;
			// nothing in this method assigns them to a block or bound.
			p.Descr.ListCableHandling.Add(new TELVINO.ConTeSt.CastingDescription.CDCableHandling(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Kabelhantering1")));
			p.Descr.ListHoleHandling.Add(new TELVINO.ConTeSt.CastingDescription.CDHoleHandling(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Rörhantering1")));

			// This single weather is reached through ListWeather[0] by all three top-surface
			// handlings. Like those handlings, it receives the problem's IsMoist flag when it is
			// built.
			p.Descr.ListWeather.Add(new CDWeather(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Vädret"), p.IsMoist));
			// Handling for the slab's moving casting boundary with TempDiff set to 5. It is
			// attached to the slab block's MovingBound near the end of the bound setup, not to an
			// edge.
			CDBdHMoving movinggjutrandhandling = new CDBdHMoving(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Rörlig gjutrand"));
			movinggjutrandhandling.TempDiff = 5;
			p.Descr.ListBoundHandling.Add(movinggjutrandhandling);

			// Top-surface handling for the young concrete. Each of the three top handlings is
			// given the shared weather and registered with that weather's RefManager. A new
			// weather-dependent handling should get both steps as well.
			CDBdHTopYCGlatt ovansidayglatthandling = new CDBdHTopYCGlatt(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Ovansida ung betong"), p.IsMoist);
			ovansidayglatthandling.Weather = p.Descr.ListWeather[0];
			p.Descr.ListWeather[0].RefManager.Attach(ovansidayglatthandling);
			p.Descr.ListBoundHandling.Add(ovansidayglatthandling);

			CDBdHTopSCFloor ovansidaavjamningarhandling = new CDBdHTopSCFloor(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Ovansida avjämning"), p.IsMoist);
			ovansidaavjamningarhandling.Weather = p.Descr.ListWeather[0];
			// The screed top takes its Moist setting from the young-concrete top handling instead
			// of the one its constructor produced, so both top surfaces start from the same
			// moisture settings.
			ovansidaavjamningarhandling.Moist = ovansidayglatthandling.Moist;
			p.Descr.ListWeather[0].RefManager.Attach(ovansidaavjamningarhandling);
			p.Descr.ListBoundHandling.Add(ovansidaavjamningarhandling);

			// Plain top handling; below, it is given to the insulation block's copy of edge C.
			CDBdHTopYC ovansidahandling = new CDBdHTopYC(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Ovansida"), p.IsMoist);
			ovansidahandling.Weather = p.Descr.ListWeather[0];
			p.Descr.ListWeather[0].RefManager.Attach(ovansidahandling);
			p.Descr.ListBoundHandling.Add(ovansidahandling);

			// Fixed-condition boundary for the bottom edge of the ground block: heat transfer
			// coefficient 1000 without layers and a temperature of 6.0. Only that edge uses it.
			CDBdHConstantNonAir undreytasnittethandling = new CDBdHConstantNonAir(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Mark undre snitt"));
			undreytasnittethandling.HTC.HTC = 1000;
			undreytasnittethandling.HTC.UseLayers = false;
			undreytasnittethandling.Temp = 6.0;
			p.Descr.ListBoundHandling.Add(undreytasnittethandling);

			// One block handling per material. ListBlockHandling receives them in the order
			// ground, young concrete, insulation, screed, which is not the order the blocks are
			// created below. The young-concrete handling also takes the description's SimType.
			CDBlHGround markhand = new CDBlHGround(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Mark"));
			CDBlHInsMtrl isolmaterial = new CDBlHInsMtrl(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Isolering"));
			CDBlHYoungConcrete plattmaterial = new CDBlHYoungConcrete(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Ung betong"), p.Descr.SimType);
			CDBlHScreed avjamnmaterial = new CDBlHScreed(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Avjämning"));
			p.Descr.ListBlockHandling.Add(markhand);
			p.Descr.ListBlockHandling.Add(plattmaterial);
			p.Descr.ListBlockHandling.Add(isolmaterial);
			p.Descr.ListBlockHandling.Add(avjamnmaterial);

			// The size manager must be set before any base point is added, because every
			// AddBasePoint call is passed p.Geo.SizeManager along with the pair of key names that
			// defines the point.
			p.Geo.SizeManager = new SGSMSlab21as();

			// Ten base points on columns x1 and x2 and rows y1 to y5, named A to E by row.
			// Neighboring blocks reuse the same row of points, so they meet on common edges B, C
			// and D.
			SGPoint A1 = p.Geo.AddBasePoint("x1", "y1", p.Geo.SizeManager);
			SGPoint A2 = p.Geo.AddBasePoint("x2", "y1", p.Geo.SizeManager);

			SGPoint B1 = p.Geo.AddBasePoint("x1", "y2", p.Geo.SizeManager);
			SGPoint B2 = p.Geo.AddBasePoint("x2", "y2", p.Geo.SizeManager);

			SGPoint C1 = p.Geo.AddBasePoint("x1", "y3", p.Geo.SizeManager);
			SGPoint C2 = p.Geo.AddBasePoint("x2", "y3", p.Geo.SizeManager);

			SGPoint D1 = p.Geo.AddBasePoint("x1", "y4", p.Geo.SizeManager);
			SGPoint D2 = p.Geo.AddBasePoint("x2", "y4", p.Geo.SizeManager);

			SGPoint E1 = p.Geo.AddBasePoint("x1", "y5", p.Geo.SizeManager);
			SGPoint E2 = p.Geo.AddBasePoint("x2", "y5", p.Geo.SizeManager);

			// Each block is given four corners: along its first row from x1 to x2, then back along
			// the next row from x2 to x1, which goes once around the quadrilateral. The ground
			// block spans rows A and B.
			SGBlock ytblock = p.AddBlock(new List<SGPoint> { A1, A2, B2, B1});
			ytblock.Name.GivenName = TELVINO.ConTeSt.MiscNoSer.Xlator.X("Mark");
			// The mapping entry is read right after AddBlock, so this code relies on AddBlock
			// having created it. The ground block is not young concrete and starts from the
			// ground-model start temperature.
			p.Descr.BlockMapping[ytblock].IsYoungConcrete = false;
			p.Descr.BlockMapping[ytblock].Handling = markhand;
			// Each block mapping is attached to the RefManager of the handling it now uses. Any
			// other handling assigned here should be paired with Attach the same way.
			p.Descr.BlockMapping[ytblock].Handling.RefManager.Attach(p.Descr.BlockMapping[ytblock]);
			p.Descr.BlockMapping[ytblock].StartTemp.TempType = CDStartTemp.StartTempType.GroundModel;

			// Insulation block between rows B and C, directly on the ground block's edge B.
			SGBlock isolblock = p.AddBlock(new List<SGPoint> { B1, B2, C2, C1});
			isolblock.Name.GivenName = TELVINO.ConTeSt.MiscNoSer.Xlator.X("Isolering");
			p.Descr.BlockMapping[isolblock].IsYoungConcrete = false;
			p.Descr.BlockMapping[isolblock].Handling = isolmaterial;
			p.Descr.BlockMapping[isolblock].Handling.RefManager.Attach(p.Descr.BlockMapping[isolblock]);

			// Slab block between rows C and D, resting on the insulation's edge C.
			SGBlock plattblock = p.AddBlock(new List<SGPoint> { C1, C2, D2, D1 });
			plattblock.Name.GivenName = TELVINO.ConTeSt.MiscNoSer.Xlator.X("Platta");
			// The slab is the one block explicitly flagged as young concrete; the ground and
			// insulation blocks are set to false.
			p.Descr.BlockMapping[plattblock].IsYoungConcrete = true;
			p.Descr.BlockMapping[plattblock].Handling = plattmaterial;
			p.Descr.BlockMapping[plattblock].Handling.RefManager.Attach(p.Descr.BlockMapping[plattblock]);
			// In the moisture case the slab gets an equivalent depth of 40.0. The equivalent-depth
			// curves in the diagrams use the same 40.0, so the two values should change together.
			if (p.IsMoist)
				p.Descr.BlockMapping[plattblock].Moist.EquDepth = 40.0;

			// Screed block between rows D and E, on the slab's top edge D. It is marked as screed
			// and tied to the slab's mapping through DependentOnBlock, so it refers to the slab's
			// mapping object.
			SGBlock avjblock = p.AddBlock(new List<SGPoint> { D1, D2, E2, E1 });
			avjblock.Name.GivenName = TELVINO.ConTeSt.MiscNoSer.Xlator.X("Avjämning");
			p.Descr.BlockMapping[avjblock].IsScreed = true;
			p.Descr.BlockMapping[avjblock].Handling = avjamnmaterial;
			p.Descr.BlockMapping[avjblock].Handling.RefManager.Attach(p.Descr.BlockMapping[avjblock]);
			p.Descr.BlockMapping[avjblock].DependentOnBlock = p.Descr.BlockMapping[plattblock];

			// The moisture boundary exists only when IsMoist is true; otherwise cdbreledis stays
			// null. It is built from the ground and insulation block mappings, marked sealed, and
			// given RH 100.0 and Z 2e6.
			CDBdHMEIsoGround cdbreledis = null;
			if (p.IsMoist)
			{
				cdbreledis = new CDBdHMEIsoGround(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Fuktrand mot isolering/mark"), p.Descr.BlockMapping[ytblock], p.Descr.BlockMapping[isolblock]);
				cdbreledis.RH = 100.0;
				cdbreledis.Z = 2e6;
				cdbreledis.IsSealed = true;
				p.Descr.ListMEBoundHandling.Add(cdbreledis);
			}

			// Three measurement channels share column mx1 and use rows my3, my2 and my1, plus one
			// air channel. They are read only by the comparison diagrams created when IsMoist is
			// false.
			SGMeasurementChannel c1 = p.AddChannel("mx1", "my3", TELVINO.ConTeSt.MiscNoSer.Xlator.X("Snitt överst ung betong"));
			SGMeasurementChannel c2 = p.AddChannel("mx1", "my2", TELVINO.ConTeSt.MiscNoSer.Xlator.X("Snitt mitten ung betong"));
			SGMeasurementChannel c3 = p.AddChannel("mx1", "my1", TELVINO.ConTeSt.MiscNoSer.Xlator.X("Snitt underst ung betong"));
			SGMeasurementChannel csurr = p.AddChannel(SGMeasurementChannel.TypeEnum.Air, TELVINO.ConTeSt.MiscNoSer.Xlator.X("Luft"));

			// Bounds are found by the midpoint of their edge, within a tolerance of 5e-4. For
			// example, corners at (0, 0) and (2, 0) give the point (1, 0). The ground block's
			// bottom edge gets the fixed 6.0 condition and the NORMAL bound type.
			SGBlockBound bb = ytblock.FindBound((A1 + A2) / 2, 5e-4);		//Undre snitt 
			bb.Name.GivenName = TELVINO.ConTeSt.MiscNoSer.Xlator.X("Undre snitt");
			CDBlockBound cdbb = p.Descr.BlockMapping[ytblock].BoundMapping[bb];
			cdbb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			cdbb.Handling = undreytasnittethandling;
			undreytasnittethandling.RefManager.Attach(cdbb);

			// Side edges are only named here. They keep whatever handling their mapping already
			// has.
			bb = ytblock.FindBound((A1 + B1) / 2, 5e-4);		//Vänster snitt
			bb.Name.GivenName = TELVINO.ConTeSt.MiscNoSer.Xlator.X("Vänster snitt");
			bb = ytblock.FindBound((A2 + B2) / 2, 5e-4);		//Höger snitt
			bb.Name.GivenName = TELVINO.ConTeSt.MiscNoSer.Xlator.X("Höger snitt");

			// Edge C belongs to both the insulation block and the slab, but each block has its own
			// bound object in its BoundMapping. The insulation's copy gets the plain top handling;
			// the slab's copy, below, gets only a moisture handling.
			bb = isolblock.FindBound((C1 + C2) / 2, 5e-4);		//Ovansida 
			bb.Name.GivenName = TELVINO.ConTeSt.MiscNoSer.Xlator.X("Ovansida");
			cdbb = p.Descr.BlockMapping[isolblock].BoundMapping[bb];
			cdbb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			cdbb.Handling = ovansidahandling;
			ovansidahandling.RefManager.Attach(cdbb);

			bb = isolblock.FindBound((B1 + C1) / 2, 5e-4);		//Vänster snitt
			bb.Name.GivenName = TELVINO.ConTeSt.MiscNoSer.Xlator.X("Vänster snitt");
			bb = isolblock.FindBound((B2 + C2) / 2, 5e-4);		//Höger snitt
			bb.Name.GivenName = TELVINO.ConTeSt.MiscNoSer.Xlator.X("Höger snitt");

			// (C2 + C1) / 2 is the same point as (C1 + C2) / 2, so this finds the slab's own copy
			// of edge C. It is set to NORMAL even when no moisture handling follows.
			bb = plattblock.FindBound((C2 + C1) / 2, 5e-4);		//Undersida
			bb.Name.GivenName = TELVINO.ConTeSt.MiscNoSer.Xlator.X("Undersida mot isolering/mark");
			cdbb = p.Descr.BlockMapping[plattblock].BoundMapping[bb];
			cdbb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			// The moisture handling is set only when IsMoist is true. Within that branch
			// cdbreledis was created under the same condition, so it is not null there, and the
			// slab bound's Moist part is attached to it.
			if (p.IsMoist)
			{
				cdbb.Moist.Handling = cdbreledis;
				if (cdbreledis != null)
					cdbreledis.RefManager.Attach(cdbb.Moist);
			}

			bb = plattblock.FindBound((C2 + D2) / 2, 5e-4);		//Höger snitt
			bb.Name.GivenName = TELVINO.ConTeSt.MiscNoSer.Xlator.X("Höger snitt");
			bb = plattblock.FindBound((C1 + D1) / 2, 5e-4);		//Vänster snitt
			bb.Name.GivenName = TELVINO.ConTeSt.MiscNoSer.Xlator.X("Vänster snitt");
			// The slab's top edge D gets the young-concrete top handling that shares the weather.
			bb = plattblock.FindBound((D1 + D2) / 2, 5e-4);		//Ovansida ung betong
			bb.Name.GivenName = TELVINO.ConTeSt.MiscNoSer.Xlator.X("Ovansida ung betong");
			cdbb = p.Descr.BlockMapping[plattblock].BoundMapping[bb];
			cdbb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			cdbb.Handling = ovansidayglatthandling;
			ovansidayglatthandling.RefManager.Attach(cdbb);
			// The moving casting boundary is a property of the whole slab mapping, not of one
			// edge, so it is set and attached through MovingBound.
			p.Descr.BlockMapping[plattblock].MovingBound.Handling = movinggjutrandhandling;
			movinggjutrandhandling.RefManager.Attach(p.Descr.BlockMapping[plattblock].MovingBound);

			// Edge D again, this time the screed's own copy. It is only named, while the screed's
			// top edge E gets the screed top handling.
			bb = avjblock.FindBound((D1 + D2) / 2, 5e-4);		//Undersida av avjämningslagret
			bb.Name.GivenName = TELVINO.ConTeSt.MiscNoSer.Xlator.X("Undersida avjämning");
			bb = avjblock.FindBound((D2 + E2) / 2, 5e-4);		//Höger snitt
			bb.Name.GivenName = TELVINO.ConTeSt.MiscNoSer.Xlator.X("Höger snitt");
			bb = avjblock.FindBound((D1 + E1) / 2, 5e-4);		//Vänster snitt
			bb.Name.GivenName = TELVINO.ConTeSt.MiscNoSer.Xlator.X("Vänster snitt");
			bb = avjblock.FindBound((E1 + E2) / 2, 5e-4);		//Ovansida avjämningslagret
			bb.Name.GivenName = TELVINO.ConTeSt.MiscNoSer.Xlator.X("Ovansida avjämning");
			cdbb = p.Descr.BlockMapping[avjblock].BoundMapping[bb];
			cdbb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			cdbb.Handling = ovansidaavjamningarhandling;
			ovansidaavjamningarhandling.RefManager.Attach(cdbb);

			// These three calls come after every block and bound has been set, so filling, bound
			// visibility and mesh sizing all work on the finished description. MeshSize.Analyze
			// takes the description itself as input.
			p.Descr.RecalcFilling();
			p.Descr.CheckBoundVisibility(false);
			p.MeshSize.Analyze(p.Descr);

			// Mesh, event list and the two map diagrams are added in both modes, before any curve
			// diagram.
			p.Results.AddDiagDef(new RSMeshDiagDef());

			p.Results.AddDiagDef(new RSEventListDef());

			p.Results.AddDiagDef(new RSEarlyFreezingMapDef());
			p.Results.AddDiagDef(new RSTMaxExceededMapDef());

			// Temperature, maturity and strength each get an animated color map and a depth-time
			// color map along the middle cut in y. The two trailing nulls are passed as they
			// stand.
			p.Results.AddDiagDef(new RSAnimColorMapDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat));
			p.Results.AddDiagDef(new RSOneDTimeColorMapDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY, null, null));
			p.Results.AddDiagDef(new RSAnimColorMapDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat));
			p.Results.AddDiagDef(new RSOneDTimeColorMapDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY, null, null));
			p.Results.AddDiagDef(new RSAnimColorMapDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat));
			p.Results.AddDiagDef(new RSOneDTimeColorMapDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY, null, null));
			// The moisture case adds the same pair of maps for relative humidity, vapor content,
			// vapor pressure, WaterEvap and WaterNonEvap. Every map uses the Heat source
			// component.
			if (p.IsMoist)
			{
				p.Results.AddDiagDef(new RSAnimColorMapDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.RelativeHumidity, RSSourceCompTypeEnum.Heat));
				p.Results.AddDiagDef(new RSOneDTimeColorMapDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.RelativeHumidity, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY, null, null));
				p.Results.AddDiagDef(new RSAnimColorMapDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.VaporContent, RSSourceCompTypeEnum.Heat));
				p.Results.AddDiagDef(new RSOneDTimeColorMapDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.VaporContent, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY, null, null));
				p.Results.AddDiagDef(new RSAnimColorMapDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.VaporPressure, RSSourceCompTypeEnum.Heat));
				p.Results.AddDiagDef(new RSOneDTimeColorMapDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.VaporPressure, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY, null, null));
				p.Results.AddDiagDef(new RSAnimColorMapDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.WaterEvap, RSSourceCompTypeEnum.Heat));
				p.Results.AddDiagDef(new RSOneDTimeColorMapDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.WaterEvap, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY, null, null));
				p.Results.AddDiagDef(new RSAnimColorMapDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.WaterNonEvap, RSSourceCompTypeEnum.Heat));
				p.Results.AddDiagDef(new RSOneDTimeColorMapDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.WaterNonEvap, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY, null, null));
			}

			// Min, max and average curves for the slab plus the screed's average, for temperature,
			// maturity and strength. In the moisture case the temperature diagram also starts with
			// the 40.0 equivalent-depth curve.
			RSCurveDiagDef dia = new RSCurveDiagDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
			if (p.IsMoist)
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 40.0, true, false));
			dia.ListDefs.Add(new RSBlockCurveDef(plattblock, RSMinMaxAveEnum.Min));
			dia.ListDefs.Add(new RSBlockCurveDef(plattblock, RSMinMaxAveEnum.Max));
			dia.ListDefs.Add(new RSBlockCurveDef(plattblock, RSMinMaxAveEnum.Ave));
			dia.ListDefs.Add(new RSBlockCurveDef(avjblock, RSMinMaxAveEnum.Ave));
			p.Results.AddDiagDef(dia);
			// The same diagram variable is reused: each new RSCurveDiagDef is filled and added
			// before the next one replaces it, so every AddDiagDef must come before the next
			// reassignment.
			dia = new RSCurveDiagDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
			dia.ListDefs.Add(new RSBlockCurveDef(plattblock, RSMinMaxAveEnum.Min));
			dia.ListDefs.Add(new RSBlockCurveDef(plattblock, RSMinMaxAveEnum.Max));
			dia.ListDefs.Add(new RSBlockCurveDef(plattblock, RSMinMaxAveEnum.Ave));
			dia.ListDefs.Add(new RSBlockCurveDef(avjblock, RSMinMaxAveEnum.Ave));
			p.Results.AddDiagDef(dia);
			dia = new RSCurveDiagDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
			dia.ListDefs.Add(new RSBlockCurveDef(plattblock, RSMinMaxAveEnum.Min));
			dia.ListDefs.Add(new RSBlockCurveDef(plattblock, RSMinMaxAveEnum.Max));
			dia.ListDefs.Add(new RSBlockCurveDef(plattblock, RSMinMaxAveEnum.Ave));
			dia.ListDefs.Add(new RSBlockCurveDef(avjblock, RSMinMaxAveEnum.Ave));
			p.Results.AddDiagDef(dia);
			// Without moisture, each property gets a channel comparison diagram. Every concrete
			// channel appears twice, once plain and once with the flag set. Only the temperature
			// diagram includes the air channel.
			if (!p.IsMoist)
			{
				dia = new RSCurveDiagDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Mätdata jmf. simulering"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
				dia.ListDefs.Add(new RSChannelCurveDef(c1));
				dia.ListDefs.Add(new RSChannelCurveDef(c1, true));
				dia.ListDefs.Add(new RSChannelCurveDef(c2));
				dia.ListDefs.Add(new RSChannelCurveDef(c2, true));
				dia.ListDefs.Add(new RSChannelCurveDef(c3));
				dia.ListDefs.Add(new RSChannelCurveDef(c3, true));
				dia.ListDefs.Add(new RSChannelCurveDef(csurr));
				p.Results.AddDiagDef(dia);
				dia = new RSCurveDiagDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Mätdata jmf. simulering"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
				dia.ListDefs.Add(new RSChannelCurveDef(c1));
				dia.ListDefs.Add(new RSChannelCurveDef(c1, true));
				dia.ListDefs.Add(new RSChannelCurveDef(c2));
				dia.ListDefs.Add(new RSChannelCurveDef(c2, true));
				dia.ListDefs.Add(new RSChannelCurveDef(c3));
				dia.ListDefs.Add(new RSChannelCurveDef(c3, true));
				p.Results.AddDiagDef(dia);
				dia = new RSCurveDiagDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Mätdata jmf. simulering"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
				dia.ListDefs.Add(new RSChannelCurveDef(c1));
				dia.ListDefs.Add(new RSChannelCurveDef(c1, true));
				dia.ListDefs.Add(new RSChannelCurveDef(c2));
				dia.ListDefs.Add(new RSChannelCurveDef(c2, true));
				dia.ListDefs.Add(new RSChannelCurveDef(c3));
				dia.ListDefs.Add(new RSChannelCurveDef(c3, true));
				p.Results.AddDiagDef(dia);

			}
			// With moisture, the slab gets curves at the fixed depths 1, 10, 20, 40, 60, 80, 90
			// and 99 for temperature, maturity and strength. This replaces the channel comparison
			// diagrams.
			if (p.IsMoist)
			{
				dia = new RSCurveDiagDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Olika djup"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 1.0, false, false));
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 10.0, false, false));
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 20.0, false, false));
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 40.0, false, false));
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 60.0, false, false));
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 80.0, false, false));
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 90.0, false, false));
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 99.0, false, false));
				p.Results.AddDiagDef(dia);
				dia = new RSCurveDiagDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Olika djup"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 1.0, false, false));
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 10.0, false, false));
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 20.0, false, false));
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 40.0, false, false));
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 60.0, false, false));
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 80.0, false, false));
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 90.0, false, false));
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 99.0, false, false));
				p.Results.AddDiagDef(dia);
				dia = new RSCurveDiagDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Olika djup"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 1.0, false, false));
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 10.0, false, false));
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 20.0, false, false));
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 40.0, false, false));
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 60.0, false, false));
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 80.0, false, false));
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 90.0, false, false));
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 99.0, false, false));
				p.Results.AddDiagDef(dia);
				// Each moisture quantity gets a diagram headed by the 40.0 equivalent-depth curve,
				// with min, max and average for both slab and screed. A diagram follows with the
				// same eight fixed depths used above.
				dia = new RSCurveDiagDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Blockens min/max/medel/ekv. djup"), RSResultValueTypeEnum.RelativeHumidity, RSSourceCompTypeEnum.Heat);
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 40.0, true, false));
				dia.ListDefs.Add(new RSBlockCurveDef(plattblock, RSMinMaxAveEnum.Min));
				dia.ListDefs.Add(new RSBlockCurveDef(plattblock, RSMinMaxAveEnum.Max));
				dia.ListDefs.Add(new RSBlockCurveDef(plattblock, RSMinMaxAveEnum.Ave));
				dia.ListDefs.Add(new RSBlockCurveDef(avjblock, RSMinMaxAveEnum.Min));
				dia.ListDefs.Add(new RSBlockCurveDef(avjblock, RSMinMaxAveEnum.Max));
				dia.ListDefs.Add(new RSBlockCurveDef(avjblock, RSMinMaxAveEnum.Ave));
				p.Results.AddDiagDef(dia);
				dia = new RSCurveDiagDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Olika djup"), RSResultValueTypeEnum.RelativeHumidity, RSSourceCompTypeEnum.Heat);
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 1.0, false, false));
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 10.0, false, false));
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 20.0, false, false));
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 40.0, false, false));
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 60.0, false, false));
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 80.0, false, false));
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 90.0, false, false));
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 99.0, false, false));
				p.Results.AddDiagDef(dia);
				dia = new RSCurveDiagDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Blockens min/max/medel/ekv. djup"), RSResultValueTypeEnum.VaporContent, RSSourceCompTypeEnum.Heat);
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 40.0, true, false));
				dia.ListDefs.Add(new RSBlockCurveDef(plattblock, RSMinMaxAveEnum.Min));
				dia.ListDefs.Add(new RSBlockCurveDef(plattblock, RSMinMaxAveEnum.Max));
				dia.ListDefs.Add(new RSBlockCurveDef(plattblock, RSMinMaxAveEnum.Ave));
				dia.ListDefs.Add(new RSBlockCurveDef(avjblock, RSMinMaxAveEnum.Min));
				dia.ListDefs.Add(new RSBlockCurveDef(avjblock, RSMinMaxAveEnum.Max));
				dia.ListDefs.Add(new RSBlockCurveDef(avjblock, RSMinMaxAveEnum.Ave));
				p.Results.AddDiagDef(dia);
				dia = new RSCurveDiagDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Olika djup"), RSResultValueTypeEnum.VaporContent, RSSourceCompTypeEnum.Heat);
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 1.0, false, false));
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 10.0, false, false));
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 20.0, false, false));
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 40.0, false, false));
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 60.0, false, false));
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 80.0, false, false));
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 90.0, false, false));
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 99.0, false, false));
				p.Results.AddDiagDef(dia);
				dia = new RSCurveDiagDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Blockens min/max/medel/ekv. djup"), RSResultValueTypeEnum.VaporPressure, RSSourceCompTypeEnum.Heat);
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 40.0, true, false));
				dia.ListDefs.Add(new RSBlockCurveDef(plattblock, RSMinMaxAveEnum.Min));
				dia.ListDefs.Add(new RSBlockCurveDef(plattblock, RSMinMaxAveEnum.Max));
				dia.ListDefs.Add(new RSBlockCurveDef(plattblock, RSMinMaxAveEnum.Ave));
				dia.ListDefs.Add(new RSBlockCurveDef(avjblock, RSMinMaxAveEnum.Min));
				dia.ListDefs.Add(new RSBlockCurveDef(avjblock, RSMinMaxAveEnum.Max));
				dia.ListDefs.Add(new RSBlockCurveDef(avjblock, RSMinMaxAveEnum.Ave));
				p.Results.AddDiagDef(dia);
				dia = new RSCurveDiagDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Olika djup"), RSResultValueTypeEnum.VaporPressure, RSSourceCompTypeEnum.Heat);
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 1.0, false, false));
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 10.0, false, false));
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 20.0, false, false));
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 40.0, false, false));
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 60.0, false, false));
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 80.0, false, false));
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 90.0, false, false));
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 99.0, false, false));
				p.Results.AddDiagDef(dia);
				dia = new RSCurveDiagDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Blockens min/max/medel/ekv. djup"), RSResultValueTypeEnum.WaterEvap, RSSourceCompTypeEnum.Heat);
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 40.0, true, false));
				dia.ListDefs.Add(new RSBlockCurveDef(plattblock, RSMinMaxAveEnum.Min));
				dia.ListDefs.Add(new RSBlockCurveDef(plattblock, RSMinMaxAveEnum.Max));
				dia.ListDefs.Add(new RSBlockCurveDef(plattblock, RSMinMaxAveEnum.Ave));
				dia.ListDefs.Add(new RSBlockCurveDef(avjblock, RSMinMaxAveEnum.Min));
				dia.ListDefs.Add(new RSBlockCurveDef(avjblock, RSMinMaxAveEnum.Max));
				dia.ListDefs.Add(new RSBlockCurveDef(avjblock, RSMinMaxAveEnum.Ave));
				p.Results.AddDiagDef(dia);
				dia = new RSCurveDiagDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Olika djup"), RSResultValueTypeEnum.WaterEvap, RSSourceCompTypeEnum.Heat);
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 1.0, false, false));
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 10.0, false, false));
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 20.0, false, false));
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 40.0, false, false));
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 60.0, false, false));
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 80.0, false, false));
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 90.0, false, false));
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 99.0, false, false));
				p.Results.AddDiagDef(dia);
				dia = new RSCurveDiagDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Blockens min/max/medel/ekv. djup"), RSResultValueTypeEnum.WaterNonEvap, RSSourceCompTypeEnum.Heat);
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 40.0, true, false));
				dia.ListDefs.Add(new RSBlockCurveDef(plattblock, RSMinMaxAveEnum.Min));
				dia.ListDefs.Add(new RSBlockCurveDef(plattblock, RSMinMaxAveEnum.Max));
				dia.ListDefs.Add(new RSBlockCurveDef(plattblock, RSMinMaxAveEnum.Ave));
				dia.ListDefs.Add(new RSBlockCurveDef(avjblock, RSMinMaxAveEnum.Min));
				dia.ListDefs.Add(new RSBlockCurveDef(avjblock, RSMinMaxAveEnum.Max));
				dia.ListDefs.Add(new RSBlockCurveDef(avjblock, RSMinMaxAveEnum.Ave));
				p.Results.AddDiagDef(dia);
				dia = new RSCurveDiagDef(TELVINO.ConTeSt.MiscNoSer.Xlator.X("Olika djup"), RSResultValueTypeEnum.WaterNonEvap, RSSourceCompTypeEnum.Heat);
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 1.0, false, false));
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 10.0, false, false));
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 20.0, false, false));
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 40.0, false, false));
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 60.0, false, false));
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 80.0, false, false));
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 90.0, false, false));
				dia.ListDefs.Add(new RSDepthCurveDef(plattblock, 99.0, false, false));
				p.Results.AddDiagDef(dia);

				// A measurement-point relative-humidity list closes the moisture-only diagrams. It
				// is added only when IsMoist is true.
				p.Results.AddDiagDef(new RSMeasurementPointRHListDef());
			}
		}

	}
}

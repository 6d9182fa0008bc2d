/*
 * Builds the complete Wall05b setup inside a freshly created 2D problem: a ground section, a slab
 * on the ground and a young-concrete wall standing on the slab. The order is fixed. First the
 * boundary and block handlings go into the casting description, then named base points and three
 * polygon blocks are created, and the blocks are tied to handlings by list index. Nine grid
 * channels and one air channel are added next. The block edges are then found by their midpoints
 * and wired to the handlings, with each assignment mirrored by a RefManager.Attach back-reference.
 * Filling, bound visibility and mesh sizing are computed only after the description is complete,
 * and the result diagrams are registered last.
 */
using System;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.StructureGeometry;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.MiscNoSer;
using System.Collections.Generic;

namespace TELVINO.ConTeSt.Problem
{
	/// <summary>
	/// <seealso cref="T:TELVINO.ConTeSt.Problem.TELVINOProblemSetup"/>
	/// <para>This class contains the definition of the Wall05b problem setup.</para>
	/// </summary>
	public static class Wall05b
	{

		/// <summary>
		/// This function creates all objects required for the Wall05b problem in a newly created TELVINOProblem. 
		/// </summary>
		/// <param name="p">References the TELVINOProblem.</param>
		/// <remarks>
		/// This function is called when a new TELVINOProblem object is created.
		/// </remarks>
		public static void Init(TELVINOProblem2D p)
		{

			// Setup symmetry manager
			TMSymmetry tms = new TMSymmetry();
			// The symmetry manager stays in the local tms as well as in the problem, because the
			// right-hand bounds of the slab top and the wall are registered with it further down.
			p.tmSymmetry = tms;

			// CastingDescription
			p.Descr.ListCableHandling.Add(new CDCableHandling(Xlator.XI("5db489f2-2cce-4d2c-b6bf-e7ce4d4025d1", "Kabelhantering1")));
			p.Descr.ListHoleHandling.Add(new CDHoleHandling(Xlator.XI("21cc45a9-7f89-4b87-889a-36e7566abcde", "Rörhantering1")));
			// This weather object is the only one added, so ListWeather[0] below always refers to
			// it; every top and vertical handling reads it, which is why it must be added before
			// them. The problem's moisture flag is passed into it.
			p.Descr.ListWeather.Add(new CDWeather(Xlator.XI("8726d2fc-59d6-44b6-9148-7df72eedd82a", "Vädret"), p.IsMoist));
			// The moving-boundary handling gets a fixed TempDiff of 5 and is used only for the
			// wall's MovingBound near the end of the method.
			CDBdHMoving hmov = new CDBdHMoving(Xlator.XI("e17280ea-fd40-4385-ae44-6ed6103a6e00", "Rörlig gjutrand"));
			hmov.TempDiff = 5;
			p.Descr.ListBoundHandling.Add(hmov);
			// Constant non-air handling for the bottom cut of the ground, with a fixed
			// heat-transfer coefficient of 1000 (layers off) and a temperature of 6; the bottom
			// bound found later is its only user.
			var mrk = new CDBdHConstantNonAir(Xlator.XI("d2732830-b4cc-45de-92ea-eb555d3aad98", "Mark undre snitt"));
			mrk.HTC.HTC = 1000;
			mrk.HTC.UseLayers = false;
			mrk.Temp = 6;
			p.Descr.ListBoundHandling.Add(mrk);
			// The four top handlings are built identically. Each gets the shared weather and is
			// attached to that weather's RefManager, so the weather keeps a reference back to
			// every handling using it. otopyc1 goes to the wall top, and otopyc2–otopyc4 go to the
			// left, middle and right segments of the slab top.
			CDBdHTopYC otopyc1 = new CDBdHTopYC(Xlator.XI("f14dddf0-4bbe-49e5-8878-b95b584631d9", "Ovansida ung betong"), false);
			otopyc1.Weather = p.Descr.ListWeather[0];
			p.Descr.ListWeather[0].RefManager.Attach(otopyc1);
			p.Descr.ListBoundHandling.Add(otopyc1);
			CDBdHTopYC otopyc2 = new CDBdHTopYC(Xlator.XI("ce22f99d-2458-4c41-b64d-168681341d4c", "Ovansida vänster gammal betong"), false);
			otopyc2.Weather = p.Descr.ListWeather[0];
			p.Descr.ListWeather[0].RefManager.Attach(otopyc2);
			p.Descr.ListBoundHandling.Add(otopyc2);
			CDBdHTopYC otopyc3 = new CDBdHTopYC(Xlator.XI("06fdf882-bcf4-489b-ae1d-b70b02cab424", "Ovansida mitt gammal betong"), false);
			otopyc3.Weather = p.Descr.ListWeather[0];
			p.Descr.ListWeather[0].RefManager.Attach(otopyc3);
			p.Descr.ListBoundHandling.Add(otopyc3);
			CDBdHTopYC otopyc4 = new CDBdHTopYC(Xlator.XI("e68e224d-1a60-45e6-891a-03c18b57a138", "Ovansida höger gammal betong"), false);
			otopyc4.Weather = p.Descr.ListWeather[0];
			p.Descr.ListWeather[0].RefManager.Attach(otopyc4);
			p.Descr.ListBoundHandling.Add(otopyc4);
			// Vertical handlings for the wall's left and right faces follow the same weather
			// assignment and Attach pattern as the top handlings.
			CDBdHVerticalYC vycleft = new CDBdHVerticalYC(Xlator.XI("5f986140-f029-492b-b739-8f9fd3097d1e", "Vänster sida ung betong"), true, false);
			vycleft.Weather = p.Descr.ListWeather[0];
			p.Descr.ListWeather[0].RefManager.Attach(vycleft);
			p.Descr.ListBoundHandling.Add(vycleft);
			CDBdHVerticalYC vycright = new CDBdHVerticalYC(Xlator.XI("19388620-4d6b-4c6c-a764-3a1ab0543d92", "Höger sida ung betong"), true, false);
			vycright.Weather = p.Descr.ListWeather[0];
			p.Descr.ListWeather[0].RefManager.Attach(vycright);
			p.Descr.ListBoundHandling.Add(vycright);
			// The add order fixes the indices read when blocks are mapped: 0 is ground, 1 is old
			// concrete, 2 is young concrete. Inserting another block handling before these would
			// silently shift which handling each block receives.
			p.Descr.ListBlockHandling.Add(new CDBlHGround(Xlator.XI("2ec66237-0d2a-4598-bd2e-6c3558f7372d", "Mark")));
			p.Descr.ListBlockHandling.Add(new CDBlHOldConcrete(Xlator.XI("7a33459e-a591-47a9-8826-e7733b949c2f", "Gammal betong"), CDSimTypeEnum.Temp));
			p.Descr.ListBlockHandling.Add(new CDBlHYoungConcrete(Xlator.XI("a0b416aa-88ab-4391-bf1a-e979a2fec1a0", "Ung betong"), CDSimTypeEnum.Temp));

			// Wall05b (basblock)
			p.Geo.SizeManager = new SGSMWall05b();
			// Each base point is given by an x size name and a y size name together with the size
			// manager. SizeManager must therefore be assigned first, or these calls would receive
			// an unset manager. A variable named only by its x part sits on y1 (x1, x4) or on y3
			// (x8).
			var x1 = p.Geo.AddBasePoint("x1", "y1", p.Geo.SizeManager);
			var x4 = p.Geo.AddBasePoint("x4", "y1", p.Geo.SizeManager);
			var x1y3 = p.Geo.AddBasePoint("x1", "y3", p.Geo.SizeManager);
			var x5y3 = p.Geo.AddBasePoint("x5", "y3", p.Geo.SizeManager);
			// x6y2 and x7y2 drop the shared ground/slab edge from the y3 level to y2 between x5
			// and x8.
			var x6y2 = p.Geo.AddBasePoint("x6", "y2", p.Geo.SizeManager);
			var x7y2 = p.Geo.AddBasePoint("x7", "y2", p.Geo.SizeManager);
			var x8 = p.Geo.AddBasePoint("x8", "y3", p.Geo.SizeManager);
			var x4y3= p.Geo.AddBasePoint("x4", "y3", p.Geo.SizeManager);
			// Row y4 is the slab top, split at x2 and x3; row y5 is the wall top, so the wall
			// spans x2 to x3.
			var x1y4 = p.Geo.AddBasePoint("x1", "y4", p.Geo.SizeManager);
			var x2y4 = p.Geo.AddBasePoint("x2", "y4", p.Geo.SizeManager);
			var x3y4 = p.Geo.AddBasePoint("x3", "y4", p.Geo.SizeManager);
			var x4y4 = p.Geo.AddBasePoint("x4", "y4", p.Geo.SizeManager);
			var x2y5 = p.Geo.AddBasePoint("x2", "y5", p.Geo.SizeManager);
			var x3y5 = p.Geo.AddBasePoint("x3", "y5", p.Geo.SizeManager);

			// Add blocks
			SGBlock b1 = p.AddBlock(new List<SGPoint>() { x1, x4, x4y3, x8, x7y2, x6y2, x5y3, x1y3 });
			// The ground's outline runs x1, x4, x4y3 and then back along the stepped top edge. The
			// slab outline below walks that same edge in reverse order, x1y3 to x4y3, so the two
			// blocks share it.
			b1.Name.GivenName = Xlator.XI("5cca6519-bff4-4ec1-91c9-7a4e7a82b576", "Mark");
			// The code reads BlockMapping[block] right after AddBlock, so that entry must already
			// exist for the new block. The ground takes handling index 0 and is the only block
			// given the GroundModel start temperature.
			p.Descr.BlockMapping[b1].IsYoungConcrete = false;
			p.Descr.BlockMapping[b1].Handling = p.Descr.ListBlockHandling[0];
			p.Descr.BlockMapping[b1].Handling.RefManager.Attach(p.Descr.BlockMapping[b1]);
			p.Descr.BlockMapping[b1].StartTemp.TempType = CDStartTemp.StartTempType.GroundModel; 
			// The slab outline closes over the shared stepped edge and then runs across the y4 row
			// from x4 back to x1; its x2y4–x3y4 segment is the wall's base.
			SGBlock bplatta_mark = p.AddBlock(new List<SGPoint>() { x1y3, x5y3, x6y2, x7y2, x8, x4y3, x4y4, x3y4, x2y4, x1y4});
			bplatta_mark.Name.GivenName = Xlator.XI("878f70e3-c566-4810-9861-c9c545346419", "Platta på mark");
			p.Descr.BlockMapping[bplatta_mark].IsYoungConcrete = false;
			p.Descr.BlockMapping[bplatta_mark].Handling = p.Descr.ListBlockHandling[1];
			p.Descr.BlockMapping[bplatta_mark].Handling.RefManager.Attach(p.Descr.BlockMapping[bplatta_mark]);
			// The wall is the only block marked as young concrete. It takes handling index 2 and
			// HeightSpeed filling, which is set here before RecalcFilling runs at the end.
			SGBlock bwall = p.AddBlock(new List<SGPoint>() { x2y4, x3y4, x3y5, x2y5});
			bwall.Name.GivenName = Xlator.XI("7ec68b65-d7a0-4fdb-8937-960862326223", "Vägg");
			p.Descr.BlockMapping[bwall].IsYoungConcrete = true;
			p.Descr.BlockMapping[bwall].Handling = p.Descr.ListBlockHandling[2];
			p.Descr.BlockMapping[bwall].Handling.RefManager.Attach(p.Descr.BlockMapping[bwall]);
			p.Descr.BlockMapping[bwall].Filling.Type = CDFillingYC.FillingType.HeightSpeed;

			// Add channels
			SGMeasurementChannel ch1 = p.AddChannel("mx1", "my1", Xlator.XI("f6cc03e2-f8a3-43a8-aadb-f879b481b4c8", "Nedre vänster ung betong"));
			// Channels ch1–ch9 form a 3×3 grid from the size names mx1–mx3 by my1–my3, and each is
			// listed below by its own variable.
			SGMeasurementChannel ch2 = p.AddChannel("mx2", "my1", Xlator.XI("5f00541a-63d4-4f9f-8a05-5a0aeb44d0df", "Nedre mitten ung betong"));
			SGMeasurementChannel ch3 = p.AddChannel("mx3", "my1", Xlator.XI("2babeea5-ee89-4bef-921c-31e93408a59e", "Nedre höger ung betong"));
			SGMeasurementChannel ch4 = p.AddChannel("mx1", "my2", Xlator.XI("c5ffebaa-56c5-409a-9b11-92da7777f3d1", "Mitten vänster ung betong"));
			SGMeasurementChannel ch5 = p.AddChannel("mx2", "my2", Xlator.XI("34494054-aca0-4132-9260-9801d80d8287", "Mitten mitten ung betong"));
			SGMeasurementChannel ch6 = p.AddChannel("mx3", "my2", Xlator.XI("158d495b-2d24-409d-973f-cb94f47ba0f0", "Mitten höger ung betong"));
			SGMeasurementChannel ch7 = p.AddChannel("mx1", "my3", Xlator.XI("84f84a27-2b19-48be-a47f-66ade38c519d", "Övre vänster ung betong"));
			SGMeasurementChannel ch8 = p.AddChannel("mx2", "my3", Xlator.XI("e753109b-e2ce-4513-b7a7-a704fa998cac", "Övre mitten ung betong"));
			SGMeasurementChannel ch9 = p.AddChannel("mx3", "my3", Xlator.XI("d2dbef66-ff4f-42ef-b182-1941523d0137", "Övre höger ung betong"));
			// The air channel has a type but no position, and it appears only in the temperature
			// measurement plot.
			SGMeasurementChannel ch10 = p.AddChannel(SGMeasurementChannel.TypeEnum.Air, Xlator.XI("ffbe6474-ce2c-4367-8983-b328843f63d3", "Luft"));
			
			// Setup bounds - basblock
			SGBlockBound nedkant1 = b1.FindBound((x1 + x4) / 2, 5e-4) as SGBlockBound;
			// The bottom bound is taken from the ground block's mapping, given the constant
			// handling and NORMAL type, and attached so that mrk references it.
			nedkant1.Name.GivenName = Xlator.XI("f92d1b07-8eab-416f-8a0b-beb3f1fe29c4", "Undre snitt");
			CDBlockBound nedkant = p.Descr.BlockMapping[b1].BoundMapping[nedkant1];
			nedkant.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			nedkant.Handling = mrk;
			mrk.RefManager.Attach(nedkant);
			// FindBound looks up the block edge nearest the midpoint of two base points within a
			// tolerance of 5e-4. For example, points at (0,0) and (4,0) give (2,0), which selects
			// the edge between them, not its corners. The ground's left and right cuts are only
			// named; no handling is assigned to them here.
			SGBlockBound vansido1 = b1.FindBound((x1 + x1y3) / 2, 5e-4); 
			vansido1.Name.GivenName = Xlator.XI("076a6a57-4b95-45ac-b9ef-5ca466eea11c", "Vänster snitt");
			SGBlockBound hogersido1 = b1.FindBound((x4 + x4y3) / 2, 5e-4);
			hogersido1.Name.GivenName = Xlator.XI("a73f5f26-435b-46dc-8aa5-a21a7c5752cd", "Höger snitt");

			// Setup bounds - plattablock
			SGBlockBound vansido2 = bplatta_mark.FindBound((x1y3 + x1y4) / 2, 5e-4); 
			// The slab's left cut is only named, like the ground's side cuts.
			vansido2.Name.GivenName = Xlator.XI("fc5be652-df65-4df1-a299-35e3dcc66ad8", "Vänster snitt");
			// The slab top is looked up as three separate segments (x1–x2, x2–x3, x3–x4). Each
			// gets its own top handling through the mapping, the NORMAL type and an Attach.
			SGBlockBound ovansido1 = bplatta_mark.FindBound((x1y4 + x2y4) / 2, 5e-4); 
			ovansido1.Name.GivenName = Xlator.XI("2612ef66-949a-4963-9ef5-15ca42cd78e0", "Ovansida vänster");
			CDBlockBound ovansidoBlock1 = p.Descr.BlockMapping[bplatta_mark].BoundMapping[ovansido1];
			ovansidoBlock1.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			ovansidoBlock1.Handling = otopyc2;
			otopyc2.RefManager.Attach(ovansidoBlock1);
			SGBlockBound ovansido2 = bplatta_mark.FindBound((x2y4 + x3y4) / 2, 5e-4); 
			ovansido2.Name.GivenName = Xlator.XI("bcd70610-06ce-4922-924b-b26426ab21c2", "Ovansida mitt");
			CDBlockBound ovansidoBlock2 = p.Descr.BlockMapping[bplatta_mark].BoundMapping[ovansido2];
			ovansidoBlock2.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			ovansidoBlock2.Handling = otopyc3;
			otopyc3.RefManager.Attach(ovansidoBlock2);
			SGBlockBound ovansido3 = bplatta_mark.FindBound((x3y4 + x4y4) / 2, 5e-4); 
			ovansido3.Name.GivenName = Xlator.XI("89b7cf66-bf5d-4a6e-866a-3a3c83c9b360", "Ovansida höger");
			CDBlockBound ovansidoBlock3 = p.Descr.BlockMapping[bplatta_mark].BoundMapping[ovansido3];
			// Registers the slab's right-top bound with the symmetry manager together with the
			// left and right top handlings.
			tms.Add(ovansidoBlock3, otopyc2, otopyc4);
			ovansidoBlock3.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			ovansidoBlock3.Handling = otopyc4;
			otopyc4.RefManager.Attach(ovansidoBlock3);
			tms.Add(ovansidoBlock3, otopyc2, otopyc4);
			// The slab's right cut is only named and gets no handling here.
			SGBlockBound hogersido2 = bplatta_mark.FindBound((x4y3 + x4y4) / 2, 5e-4); 
			hogersido2.Name.GivenName = Xlator.XI("4ed4fcde-7253-4c6b-9df3-7fb2067526b5", "Höger snitt");

			// Setup bounds - wallblock
			SGBlockBound vansido3 = bwall.FindBound((x2y4 + x2y5) / 2, 5e-4); 
			// The wall's left face is found at the midpoint of x2y4–x2y5 and wired to vycleft.
			vansido3.Name.GivenName = Xlator.XI("bc213816-3d56-41b5-af74-4716cb7b0901", "Vänster sida");
			CDBlockBound vansidoBlock3 = p.Descr.BlockMapping[bwall].BoundMapping[vansido3];			
			vansidoBlock3.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			vansidoBlock3.Handling = vycleft;
			vycleft.RefManager.Attach(vansidoBlock3);
			// The right face is wired to vycright and then registered with the symmetry manager
			// alongside vycleft, in the same way as the slab's right-top segment.
			SGBlockBound hogersido3 = bwall.FindBound((x3y4 + x3y5) / 2, 5e-4); 
			hogersido3.Name.GivenName = Xlator.XI("df3255dc-f608-4208-ba2f-efe31187043a", "Höger sida");
			CDBlockBound hogersidoBlock3 = p.Descr.BlockMapping[bwall].BoundMapping[hogersido3];
			hogersidoBlock3.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			hogersidoBlock3.Handling = vycright;
			vycright.RefManager.Attach(hogersidoBlock3);
			tms.Add(hogersidoBlock3, vycleft, vycright);
			// The wall top uses otopyc1, the only top handling not used on the slab.
			SGBlockBound ovansido4 = bwall.FindBound((x2y5 + x3y5) / 2, 5e-4); 
			ovansido4.Name.GivenName = Xlator.XI("b88fc4d1-8e8d-465e-8439-d353998b276f", "Ovansida");
			CDBlockBound ovansidoBlock4 = p.Descr.BlockMapping[bwall].BoundMapping[ovansido4];
			ovansidoBlock4.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			ovansidoBlock4.Handling = otopyc1;
			otopyc1.RefManager.Attach(ovansidoBlock4);
			// The wall's MovingBound is reached through the block mapping instead of FindBound and
			// is tied to the moving-boundary handling.
			p.Descr.BlockMapping[bwall].MovingBound.Handling = hmov;
			hmov.RefManager.Attach(p.Descr.BlockMapping[bwall].MovingBound);

			// Finish casting description
			p.Descr.RecalcFilling();
			// Runs after every block and bound handling is assigned. MeshSize.Analyze then reads
			// the finished description, so moving it above the wiring would size the mesh from an
			// incomplete setup.
			p.Descr.CheckBoundVisibility(false);

			// Calculate mesh size and increments.
			p.MeshSize.Analyze(p.Descr);

			// Set results (a result may be added to the end in init methods of consecutive euro codes)
			p.Results.AddDiagDef(new RSMeshDiagDef());
			// Diagram definitions are added in a fixed order: mesh, event list, early freezing,
			// exceeded maximum temperature, then the animated maps and curves.
			p.Results.AddDiagDef(new RSEventListDef());
			p.Results.AddDiagDef(new RSEarlyFreezingMapDef());
			p.Results.AddDiagDef(new RSTMaxExceededMapDef());
			// Three animated colour maps share one Heat source and differ only in value type:
			// Temperature, Maturity, Strength.
			p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("4c82e327-877d-476f-bd37-4c437553d78c", "Animerad färgkarta"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat));
			p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("6a9fed7e-e359-4cc0-b391-2e8bc535ce3c", "Animerad färgkarta"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat));
			p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("b3af4ab7-e5f5-4051-b792-dc8caed23b9d", "Animerad färgkarta"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat));
			// Temperature min/max/average curves cover both the wall and the slab, while the next
			// two plots cover only the wall.
			RSCurveDiagDef tempPlot = new RSCurveDiagDef(Xlator.XI("ab2db5cc-7168-42af-9863-38ba3bca5f5d", "Blockens min/max/medel"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
			tempPlot.ListDefs.Add(new RSBlockCurveDef(bwall, RSMinMaxAveEnum.Min));
			tempPlot.ListDefs.Add(new RSBlockCurveDef(bwall, RSMinMaxAveEnum.Max));
			tempPlot.ListDefs.Add(new RSBlockCurveDef(bwall, RSMinMaxAveEnum.Ave));
			tempPlot.ListDefs.Add(new RSBlockCurveDef(bplatta_mark, RSMinMaxAveEnum.Min));
			tempPlot.ListDefs.Add(new RSBlockCurveDef(bplatta_mark, RSMinMaxAveEnum.Max));
			tempPlot.ListDefs.Add(new RSBlockCurveDef(bplatta_mark, RSMinMaxAveEnum.Ave));
			p.Results.AddDiagDef(tempPlot);
			// Despite the variable name, this plot shows Maturity, with min/max/average curves for
			// the wall only.
			RSCurveDiagDef tempDiffPlot = new RSCurveDiagDef(Xlator.XI("354f33d9-efdc-4a42-9b79-7c4196c42bc8", "Blockens min/max/medel"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
			tempDiffPlot.ListDefs.Add(new RSBlockCurveDef(bwall, RSMinMaxAveEnum.Min));
			tempDiffPlot.ListDefs.Add(new RSBlockCurveDef(bwall, RSMinMaxAveEnum.Max));
			tempDiffPlot.ListDefs.Add(new RSBlockCurveDef(bwall, RSMinMaxAveEnum.Ave));
			p.Results.AddDiagDef(tempDiffPlot);
			// Despite the variable name, this plot shows Strength, with min/max/average curves for
			// the wall only.
			RSCurveDiagDef maturityPlot = new RSCurveDiagDef(Xlator.XI("63870d63-03a3-4980-a87f-face9b1e07e6", "Blockens min/max/medel"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
			maturityPlot.ListDefs.Add(new RSBlockCurveDef(bwall, RSMinMaxAveEnum.Min));
			maturityPlot.ListDefs.Add(new RSBlockCurveDef(bwall, RSMinMaxAveEnum.Max));
			maturityPlot.ListDefs.Add(new RSBlockCurveDef(bwall, RSMinMaxAveEnum.Ave));
			p.Results.AddDiagDef(maturityPlot);
			// Each of ch1–ch9 is added twice, once with the flag false and once with true, giving
			// 18 curves. The air channel adds a single false curve, so this plot has 19 entries.
			RSCurveDiagDef tempDataPlot = new RSCurveDiagDef(Xlator.XI("239a39a2-89c7-4a4a-9d70-9fec8b313296", "Mätdata jmf. simulering"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
			tempDataPlot.ListDefs.Add(new RSChannelCurveDef(ch1, false));
			tempDataPlot.ListDefs.Add(new RSChannelCurveDef(ch1, true));
			tempDataPlot.ListDefs.Add(new RSChannelCurveDef(ch2, false));
			tempDataPlot.ListDefs.Add(new RSChannelCurveDef(ch2, true));
			tempDataPlot.ListDefs.Add(new RSChannelCurveDef(ch3, false));
			tempDataPlot.ListDefs.Add(new RSChannelCurveDef(ch3, true));
			tempDataPlot.ListDefs.Add(new RSChannelCurveDef(ch4, false));
			tempDataPlot.ListDefs.Add(new RSChannelCurveDef(ch4, true));
			tempDataPlot.ListDefs.Add(new RSChannelCurveDef(ch5, false));
			tempDataPlot.ListDefs.Add(new RSChannelCurveDef(ch5, true));
			tempDataPlot.ListDefs.Add(new RSChannelCurveDef(ch6, false));
			tempDataPlot.ListDefs.Add(new RSChannelCurveDef(ch6, true));
			tempDataPlot.ListDefs.Add(new RSChannelCurveDef(ch7, false));
			tempDataPlot.ListDefs.Add(new RSChannelCurveDef(ch7, true));
			tempDataPlot.ListDefs.Add(new RSChannelCurveDef(ch8, false));
			tempDataPlot.ListDefs.Add(new RSChannelCurveDef(ch8, true));
			tempDataPlot.ListDefs.Add(new RSChannelCurveDef(ch9, false));
			tempDataPlot.ListDefs.Add(new RSChannelCurveDef(ch9, true));
			tempDataPlot.ListDefs.Add(new RSChannelCurveDef(ch10, false));
			p.Results.AddDiagDef(tempDataPlot);
			// Same 18 channel curves as the temperature plot but for Maturity; the air channel is
			// not included.
			RSCurveDiagDef tempGradDataPlot = new RSCurveDiagDef(Xlator.XI("3c30dd0e-5a21-4afe-a5b5-c326e061acb8", "Mätdata jmf. simulering"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
			tempGradDataPlot.ListDefs.Add(new RSChannelCurveDef(ch1, false));
			tempGradDataPlot.ListDefs.Add(new RSChannelCurveDef(ch1, true));
			tempGradDataPlot.ListDefs.Add(new RSChannelCurveDef(ch2, false));
			tempGradDataPlot.ListDefs.Add(new RSChannelCurveDef(ch2, true));
			tempGradDataPlot.ListDefs.Add(new RSChannelCurveDef(ch3, false));
			tempGradDataPlot.ListDefs.Add(new RSChannelCurveDef(ch3, true));
			tempGradDataPlot.ListDefs.Add(new RSChannelCurveDef(ch4, false));
			tempGradDataPlot.ListDefs.Add(new RSChannelCurveDef(ch4, true));
			tempGradDataPlot.ListDefs.Add(new RSChannelCurveDef(ch5, false));
			tempGradDataPlot.ListDefs.Add(new RSChannelCurveDef(ch5, true));
			tempGradDataPlot.ListDefs.Add(new RSChannelCurveDef(ch6, false));
			tempGradDataPlot.ListDefs.Add(new RSChannelCurveDef(ch6, true));
			tempGradDataPlot.ListDefs.Add(new RSChannelCurveDef(ch7, false));
			tempGradDataPlot.ListDefs.Add(new RSChannelCurveDef(ch7, true));
			tempGradDataPlot.ListDefs.Add(new RSChannelCurveDef(ch8, false));
			tempGradDataPlot.ListDefs.Add(new RSChannelCurveDef(ch8, true));
			tempGradDataPlot.ListDefs.Add(new RSChannelCurveDef(ch9, false));
			tempGradDataPlot.ListDefs.Add(new RSChannelCurveDef(ch9, true));
			p.Results.AddDiagDef(tempGradDataPlot);
			// Same 18 channel curves for Strength, again without the air channel.
			RSCurveDiagDef maturityDataPlot = new RSCurveDiagDef(Xlator.XI("810a7578-3ffc-473b-88fe-43ac9e24298b", "Mätdata jmf. simulering"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
			maturityDataPlot.ListDefs.Add(new RSChannelCurveDef(ch1, false));
			maturityDataPlot.ListDefs.Add(new RSChannelCurveDef(ch1, true));
			maturityDataPlot.ListDefs.Add(new RSChannelCurveDef(ch2, false));
			maturityDataPlot.ListDefs.Add(new RSChannelCurveDef(ch2, true));
			maturityDataPlot.ListDefs.Add(new RSChannelCurveDef(ch3, false));
			maturityDataPlot.ListDefs.Add(new RSChannelCurveDef(ch3, true));
			maturityDataPlot.ListDefs.Add(new RSChannelCurveDef(ch4, false));
			maturityDataPlot.ListDefs.Add(new RSChannelCurveDef(ch4, true));
			maturityDataPlot.ListDefs.Add(new RSChannelCurveDef(ch5, false));
			maturityDataPlot.ListDefs.Add(new RSChannelCurveDef(ch5, true));
			maturityDataPlot.ListDefs.Add(new RSChannelCurveDef(ch6, false));
			maturityDataPlot.ListDefs.Add(new RSChannelCurveDef(ch6, true));
			maturityDataPlot.ListDefs.Add(new RSChannelCurveDef(ch7, false));
			maturityDataPlot.ListDefs.Add(new RSChannelCurveDef(ch7, true));
			maturityDataPlot.ListDefs.Add(new RSChannelCurveDef(ch8, false));
			maturityDataPlot.ListDefs.Add(new RSChannelCurveDef(ch8, true));
			maturityDataPlot.ListDefs.Add(new RSChannelCurveDef(ch9, false));
			maturityDataPlot.ListDefs.Add(new RSChannelCurveDef(ch9, true));
			// This is the last diagram added, so it stays at the end of the results list unless a
			// later init appends more.
			p.Results.AddDiagDef(maturityDataPlot);
		}
	}
}

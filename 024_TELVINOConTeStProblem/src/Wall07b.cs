/*
 * Builds a complete two-dimensional casting problem on the given TELVINOProblem2D in one fixed
 * sequence: it registers handling objects in the description, places named base points through an
 * SGSMWall07b size manager, builds three blocks from those points, binds handlings to blocks and
 * block edges, adds measurement channels, and registers result diagrams. Almost every assignment
 * of a handling to a user is paired with a RefManager.Attach call on that handling, so the link is
 * recorded on both sides. The order of steps matters: handlings are read back by list index,
 * points must exist before blocks, blocks before their edges are looked up, and filling is
 * recalculated only after every boundary is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.HeatMoistComputation;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.StructureGeometry;

namespace TELVINO.ConTeSt.Problem
{
	/// <summary>
	/// Holds only the setup routine for this one problem layout and keeps no state of its own.
	/// </summary>
	public static class Wall07b
	{

		/// <summary>
		/// Fills p in place and returns nothing. It reads back ListWeather[0] and
		/// ListBlockHandling[0], [1] and [2] right after adding to them, so it assumes those lists
		/// start empty; if p already held entries, those indices would pick older objects instead
		/// of the ones added here.
		/// </summary>
		public static void Init(TELVINOProblem2D p)
		{

			p.Descr.ListCableHandling.Add(new CDCableHandling(Xlator.XI("222827d8-e3a3-47de-a35d-bb7d20ff922b", "Kabelhantering1")));

			p.Descr.ListHoleHandling.Add(new CDHoleHandling(Xlator.XI("10e18d95-e20b-40cd-b144-e625b50aa9a9", "Rörhantering1")));

			// A single weather object is created with the problem's IsMoist flag, and every
			// weather-dependent boundary handling below points to it as ListWeather[0].
			p.Descr.ListWeather.Add(new CDWeather(Xlator.XI("10980d00-a0ea-488d-95cb-ad4681fd8cd4", "Vädret"), p.IsMoist));

			// The moving boundary handling is not tied to a block edge; it is attached to the
			// young block's MovingBound near the end of Init.
			CDBdHMoving mH = new CDBdHMoving(Xlator.XI("3abfdfa1-f72a-48e8-8a91-b260619f9406", "Rörlig gjutrand"));
			mH.TempDiff = 5;
			p.Descr.ListBoundHandling.Add(mH);


			CDBdHConstantNonAir hGround = new CDBdHConstantNonAir(Xlator.XI("bcd402a0-444c-45f7-98b3-65d528b472fc", "Mark undre snitt"));
			// This handling is given a fixed HTC value of 1e3 with layers turned off and a fixed
			// Temp of 6, and it is used only for the bottom cut edge of the lower block.
			hGround.HTC.HTC = 1e3;
			hGround.HTC.UseLayers = false;
			hGround.Temp = 6;
			p.Descr.ListBoundHandling.Add(hGround);

			// The four top-surface handlings are identical in setup, with the second constructor
			// argument false, but each is kept separate so that exactly one edge uses it: upper
			// right block top, upper left block right top, upper left block left top, and lower
			// block top.
			CDBdHTopYC hYoungTop = new CDBdHTopYC(Xlator.XI("70e94dc7-dfb0-47f6-9f72-13d156150e4e", "Ovansida ung betong"), false);
			hYoungTop.Weather = p.Descr.ListWeather[0];
			// Weather is set on the handling and the handling is attached to the weather's
			// RefManager, so the reference is recorded in both directions, as is done for every
			// weather-dependent handling here.
			p.Descr.ListWeather[0].RefManager.Attach(hYoungTop);
            p.Descr.ListBoundHandling.Add(hYoungTop);

            CDBdHTopYC hOldRTop = new CDBdHTopYC(Xlator.XI("9abbcb73-3f74-410d-8eb1-fe086443c63b", "Ovansida höger gammal betong"), false);
            hOldRTop.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(hOldRTop);
            p.Descr.ListBoundHandling.Add(hOldRTop);

            CDBdHTopYC hOldLTop = new CDBdHTopYC(Xlator.XI("0a2f03d4-1995-4961-8f82-8bce17993481", "Ovansida vänster gammal betong"), false);
            hOldLTop.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(hOldLTop);
            p.Descr.ListBoundHandling.Add(hOldLTop);

            CDBdHTopYC hGroundTop = new CDBdHTopYC(Xlator.XI("2cf0f96c-eb09-4d9e-ba7f-60c62853c776", "Ovansida mark"), false);
            hGroundTop.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(hGroundTop);
            p.Descr.ListBoundHandling.Add(hGroundTop);

            // The two CDBdHVerticalYC handlings, built with the arguments true and false, serve
            // the left and right sides of the upper right block; the left one also feeds, by copy,
            // the upper left side of the upper left block.
            CDBdHVerticalYC hYoungVert = new CDBdHVerticalYC(Xlator.XI("f220c489-27a2-4877-b393-fdb55a414aef", "Vänster sida ung betong"), true, false);
			hYoungVert.Weather = p.Descr.ListWeather[0];
			p.Descr.ListWeather[0].RefManager.Attach(hYoungVert);
			p.Descr.ListBoundHandling.Add(hYoungVert);


            CDBdHVerticalYC hYoungVRight = new CDBdHVerticalYC(Xlator.XI("6edab1ed-95ad-4ac3-af62-fb0ad343f70f", "Höger sida ung betong"), true, false);
			hYoungVRight.Weather = p.Descr.ListWeather[0];
			p.Descr.ListWeather[0].RefManager.Attach(hYoungVRight);
			p.Descr.ListBoundHandling.Add(hYoungVRight);

			// A plain CDBdHVertical, built with false, for the lower part of the upper left
			// block's left side, below x2y4.
			CDBdHVertical hPlate = new CDBdHVertical(Xlator.XI("c34138c5-ee61-4a5c-9d38-f7c1481e396e", "Vänster sida platta på mark"), false);
            hPlate.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(hPlate);
            p.Descr.ListBoundHandling.Add(hPlate);


			// Block handlings are added in the order index 0, 1, 2, and the block mappings below
			// take them by exactly these indices, so reordering these lines changes which block
			// gets which handling.
			p.Descr.ListBlockHandling.Add(new CDBlHGround(Xlator.XI("c128af6b-2786-4e19-ad0e-88e856b2ba34", "Mark")));
			p.Descr.ListBlockHandling.Add(new CDBlHOldConcrete(Xlator.XI("62023fc0-e1e6-4b23-8fcf-88dbbeb40525", "Gammal betong"), CDSimTypeEnum.Temp));
			p.Descr.ListBlockHandling.Add(new CDBlHYoungConcrete(Xlator.XI("3cb18d03-c299-4762-ae24-eda2ffa6e41e", "Ung betong"), CDSimTypeEnum.Temp));



			// The size manager must be set first, because every AddBasePoint call below passes it
			// along with the string labels of the point's x and y coordinates.
			p.Geo.SizeManager = new SGSMWall07b();

            // Fourteen base points are declared, each named by its x and y labels; the same point
            // object is reused in every block that shares that corner.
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

            // The lower block is an eight-point polygon. Its run x2y3, x2y2, x5y2, x6y3, x4y3 is
            // listed in reverse order by the upper left block below, so the two blocks share that
            // chain of edges.
            SGBlock lowerBlock = p.AddBlock(new List<SGPoint>() { x1y1, x4y1, x4y3, x6y3, x5y2, x2y2, x2y3, x1y3 });
			lowerBlock.Name.GivenName = Xlator.XI("29ddcd33-f621-4508-944f-f9ba02dc1273", "Mark");
			p.Descr.BlockMapping[lowerBlock].IsYoungConcrete = false;   // behöver ej detta innan p.Descr.VerifyDescriptions() anropas
			// Each block's mapping takes its handling from the list and is attached back to that
			// handling's RefManager.
			p.Descr.BlockMapping[lowerBlock].Handling = p.Descr.ListBlockHandling[0];
			p.Descr.BlockMapping[lowerBlock].Handling.RefManager.Attach(p.Descr.BlockMapping[lowerBlock]);
			// Only the lower block gets the GroundModel start temperature type; the other two keep
			// whatever StartTemp their mapping already has.
			p.Descr.BlockMapping[lowerBlock].StartTemp.TempType = CDStartTemp.StartTempType.GroundModel;

			// The upper left block is a nine-point polygon that shares the edge x2y5–x3y5 with the
			// upper right block, which is a four-point rectangle spanning x2 to x3 and y5 to y6.
			SGBlock upperLeftBlock = p.AddBlock(new List<SGPoint>() { x2y3, x2y2, x5y2, x6y3, x4y3, x4y5, x3y5, x2y5, x2y4 });
			upperLeftBlock.Name.GivenName = Xlator.XI("fde2c7cd-05cf-46a6-8e28-516e67646c5e", "Platta på mark");
			p.Descr.BlockMapping[upperLeftBlock].IsYoungConcrete = false;   // behöver ej detta innan p.Descr.VerifyDescriptions() anropas
			p.Descr.BlockMapping[upperLeftBlock].Handling = p.Descr.ListBlockHandling[1];
			p.Descr.BlockMapping[upperLeftBlock].Handling.RefManager.Attach(p.Descr.BlockMapping[upperLeftBlock]);

			SGBlock upperRightBlock = p.AddBlock(new List<SGPoint>() { x2y5, x3y5, x3y6, x2y6 });
			upperRightBlock.Name.GivenName = Xlator.XI("2c36a2b5-75af-4d9f-b992-ffef5741913c", "Vägg");
			p.Descr.BlockMapping[upperRightBlock].IsYoungConcrete = true;   // behöver ej detta innan p.Descr.VerifyDescriptions() anropas
			p.Descr.BlockMapping[upperRightBlock].Handling = p.Descr.ListBlockHandling[2];
			p.Descr.BlockMapping[upperRightBlock].Handling.RefManager.Attach(p.Descr.BlockMapping[upperRightBlock]);
			// The upper right block is the only one set to HeightSpeed filling, and it is also the
			// only one given a moving-bound handling.
			p.Descr.BlockMapping[upperRightBlock].Filling.Type = CDFillingYC.FillingType.HeightSpeed;

			//*************************************************
			// Mätkanaler
			//*************************************************

			SGMeasurementChannel mChannel1a = p.AddChannel("mx1", "my1", Xlator.XI("fade02af-45cb-428a-b760-ec9b412ec3e2", "Nedre yttre ung betong"));
			// Nine channels form a three-by-three grid of the labels mx1 to mx3 and my1 to my3,
			// each addressed by label strings in the same way as the base points.
			SGMeasurementChannel mChannel2a = p.AddChannel("mx2", "my1", Xlator.XI("f27bf601-6c59-4fdd-950b-758c85d31271", "Nedre mitten ung betong"));
            SGMeasurementChannel mChannel3a = p.AddChannel("mx3", "my1", Xlator.XI("7a56bda1-11d6-4c84-be0b-c2fccb0a53e2", "Nedre inre ung betong"));
            SGMeasurementChannel mChannel1b = p.AddChannel("mx1", "my2", Xlator.XI("7b1a2bc7-6900-4ac4-a749-3ce93e0587ea", "Mitten yttre ung betong"));
			SGMeasurementChannel mChannel2b = p.AddChannel("mx2", "my2", Xlator.XI("7ff03629-6f11-4d0f-8738-bfce44b9fe97", "Mitten mitten ung betong"));
            SGMeasurementChannel mChannel3b = p.AddChannel("mx3", "my2", Xlator.XI("e7cd59a7-3b01-4f2f-a70e-190b83e6597f", "Mitten inre ung betong"));
            SGMeasurementChannel mChannel1c = p.AddChannel("mx1", "my3", Xlator.XI("dc923fe9-8124-4250-bf01-a133002df0da", "Övre yttre ung betong"));
			SGMeasurementChannel mChannel2c = p.AddChannel("mx2", "my3", Xlator.XI("4ce183cb-b1a6-4a92-8ec0-ae471c281410", "Övre mitten ung betong"));
            SGMeasurementChannel mChannel3c = p.AddChannel("mx3", "my3", Xlator.XI("b1a4513a-268b-44ed-9de8-4d46d4762a86", "Övre inre ung betong"));
            // The air channel uses the overload that takes a channel type instead of coordinate
            // labels.
            SGMeasurementChannel mChannel3d = p.AddChannel(SGMeasurementChannel.TypeEnum.Air, Xlator.XI("8543c3e5-a606-4736-8c34-8654840adfc6", "Luft"));

            // Each edge is found by the midpoint of its two corner points with a tolerance of
            // 0.0005. For example, (x1y1 + x4y1) / 2 lies halfway along the bottom edge of the
            // lower block, away from the corners that the neighbouring edges share.
            SGBlockBound bound1 = lowerBlock.FindBound((x1y1 + x4y1) / 2, 0.0005);
			bound1.Name.GivenName = Xlator.XI("0003fba0-49b7-428f-ab15-a92353a76180", "Undre snitt");
			CDBlockBound bd1 = p.Descr.BlockMapping[lowerBlock].BoundMapping[bound1];
			bd1.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			bd1.Handling = hGround;
			hGround.RefManager.Attach(bd1);

			// The left and right cut edges of the lower block are only named here and get no
			// explicit bound type or handling.
			bound1 = lowerBlock.FindBound((x1y1 + x1y3) / 2, 0.0005);
			bound1.Name.GivenName = Xlator.XI("02c722ac-3257-4e22-a2a9-916c4386c91d", "Vänster snitt");

			bound1 = lowerBlock.FindBound((x4y1 + x4y3) / 2, 0.0005);
			bound1.Name.GivenName = Xlator.XI("69584fea-5dfa-4e12-b788-c55b7a648f48", "Höger snitt");

			// The lower block's top edge from x1y3 to x2y3 is the exposed ground surface left of
			// the wall, and it is bound to hGroundTop.
			bound1 = lowerBlock.FindBound((x1y3 + x2y3) / 2, 0.0005);
            bound1.Name.GivenName = Xlator.XI("1e1cfea4-7e41-4685-b2e6-d5c5947d73a3", "Ovansida");

			bd1 = p.Descr.BlockMapping[lowerBlock].BoundMapping[bound1];
			bd1.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			bd1.Handling = hGroundTop;
			hGroundTop.RefManager.Attach(bd1);

            // Like the lower block's cut edges, the upper left block's right cut edge is only
            // named.
            bound1 = upperLeftBlock.FindBound((x4y3 + x4y5) / 2, 0.0005);
			bound1.Name.GivenName = Xlator.XI("e7023c07-a498-4cf4-9a42-82563571a4fb", "Höger snitt");

			bound1 = upperLeftBlock.FindBound((x3y5 + x4y5) / 2, 0.0005);
			bound1.Name.GivenName = Xlator.XI("a4ae5f0a-4f70-4f7d-b993-67f8079a4375", "Ovansida höger");

			bd1 = p.Descr.BlockMapping[upperLeftBlock].BoundMapping[bound1];
			bd1.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			bd1.Handling = hOldRTop;
			hOldRTop.RefManager.Attach(bd1);

			bound1 = upperLeftBlock.FindBound((x2y5 + x3y5) / 2, 0.0005);
			bound1.Name.GivenName = Xlator.XI("27ae5c1b-ca2d-4b11-81a6-4ea7e99da12f", "Ovansida vänster");

			bd1 = p.Descr.BlockMapping[upperLeftBlock].BoundMapping[bound1];
			bd1.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			bd1.Handling = hOldLTop;
			hOldLTop.RefManager.Attach(bd1);

			// The upper left block's left side is split at x2y4 into two edges: the lower part
			// uses the hPlate handling, and the upper part copies another boundary.
			bound1 = upperLeftBlock.FindBound((x2y3 + x2y4) / 2, 0.0005);
			bound1.Name.GivenName = Xlator.XI("2a4580cf-78f5-4d2e-8a79-9db02934bcfc", "Vänster sida nedre del");

			bd1 = p.Descr.BlockMapping[upperLeftBlock].BoundMapping[bound1];
			bd1.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			bd1.Handling = hPlate;
			hPlate.RefManager.Attach(bd1);

            bound1 = upperLeftBlock.FindBound((x2y4 + x2y5) / 2, 0.0005);
			bound1.Name.GivenName = Xlator.XI("31b49092-47b2-46f3-8954-664bcf578154", "Vänster sida övre del");
			bd1 = p.Descr.BlockMapping[upperLeftBlock].BoundMapping[bound1];
			// A COPY bound takes its values from CopyBoundary instead of a handling. Here it takes
			// them from the upper right block's left side, which lies directly above it on the
			// same x2 line, running from y5 to y6.
			bd1.BoundType = CDBlockBound.BoundTypeType.COPY;
			CDBlockBound bd2 = p.Descr.BlockMapping[upperRightBlock].BoundMapping[upperRightBlock.FindBound((x2y5 + x2y6) / 2, 0.0005)];
			bd1.CopyBoundary = bd2;

			// The source bound records its copier in CopyRefManager, in the same way that
			// handlings record their users.
			bd2.CopyRefManager.Attach(bd1);

			// This lookup returns the same edge that was used as the copy source just above, and
			// it now receives its name and its own NORMAL handling.
			bound1 = upperRightBlock.FindBound((x2y5 + x2y6) / 2, 0.0005);
			bound1.Name.GivenName = Xlator.XI("80d58359-22c7-4516-b2eb-a824b5804143", "Vänster sida");
			bd1 = p.Descr.BlockMapping[upperRightBlock].BoundMapping[bound1];
			bd1.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			bd1.Handling = hYoungVert;
			hYoungVert.RefManager.Attach(bd1);


            bound1 = upperRightBlock.FindBound((x3y5 + x3y6) / 2, 0.0005);
            bound1.Name.GivenName = Xlator.XI("4dcc08d0-66fe-470a-8094-ef160a07b321", "Höger sida");
            bd1 = p.Descr.BlockMapping[upperRightBlock].BoundMapping[bound1];
			bd1.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			bd1.Handling = hYoungVRight;
			hYoungVRight.RefManager.Attach(bd1);

			bound1 = upperRightBlock.FindBound((x2y6 + x3y6) / 2, 0.0005);
			bound1.Name.GivenName = Xlator.XI("99a515f6-6803-436c-b80d-c00eb0e5e17b", "Ovansida");
			bd1 = p.Descr.BlockMapping[upperRightBlock].BoundMapping[bound1];
			bd1.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			bd1.Handling = hYoungTop;
			hYoungTop.RefManager.Attach(bd1);

			// The moving bound of the young block is handled through its mapping's MovingBound
			// property, not through a FindBound lookup, and it is paired with mH's RefManager.
			p.Descr.BlockMapping[upperRightBlock].MovingBound.Handling = mH;
			mH.RefManager.Attach(p.Descr.BlockMapping[upperRightBlock].MovingBound);

			// This runs after all blocks, edges and the moving bound are configured, because it
			// recalculates filling from the mapping just set up.
			p.Descr.RecalcFilling();    // beräkna fallning (and rise) och sätt S-gränserna med korrekt z-koordinat
			p.Descr.CheckBoundVisibility(false);

			//*************************************************

			p.MeshSize.Analyze(p.Descr);


			//*************************************************
			// Diagramdefinitioner
			//*************************************************

			p.Results.AddDiagDef(new RSMeshDiagDef());
			// Result diagrams are registered in this order: the mesh, the event list, two map
			// types, then three animated colour maps for temperature, maturity and strength, all
			// drawn from the Heat computation.
			p.Results.AddDiagDef(new RSEventListDef());
			p.Results.AddDiagDef(new RSEarlyFreezingMapDef());
			p.Results.AddDiagDef(new RSTMaxExceededMapDef());
			p.Results.AddDiagDef(new RSAnimColorMapDef(
				Xlator.XI("538de68a-0d71-4ac5-9364-829c79a96438", "Animerad färgkarta"), RSResultValueTypeEnum.Temperature,
				RSSourceCompTypeEnum.Heat));

			p.Results.AddDiagDef(new RSAnimColorMapDef(
				Xlator.XI("722703c3-ed8d-4b32-b1ff-2eda12a47abc", "Animerad färgkarta"), RSResultValueTypeEnum.Maturity,
				RSSourceCompTypeEnum.Heat));

			p.Results.AddDiagDef(new RSAnimColorMapDef(
				Xlator.XI("3c1774d9-1460-4ad6-8af0-2948b0a926b8", "Animerad färgkarta"), RSResultValueTypeEnum.Strength,
				RSSourceCompTypeEnum.Heat));


			// Blockens kurvor
			RSCurveDiagDef defTempBlocks = new RSCurveDiagDef(
				Xlator.XI("2b859038-ad69-4b2f-8a31-47b762452a7b", "Blockens min/max/medel"), RSResultValueTypeEnum.Temperature,
				RSSourceCompTypeEnum.Heat);
			// The temperature curve diagram holds min, max and average curves for both upper
			// blocks; the lower block is not plotted.
			defTempBlocks.ListDefs.Add(new RSBlockCurveDef(upperRightBlock, RSMinMaxAveEnum.Min));
			defTempBlocks.ListDefs.Add(new RSBlockCurveDef(upperRightBlock, RSMinMaxAveEnum.Max));
			defTempBlocks.ListDefs.Add(new RSBlockCurveDef(upperRightBlock, RSMinMaxAveEnum.Ave));
			defTempBlocks.ListDefs.Add(new RSBlockCurveDef(upperLeftBlock, RSMinMaxAveEnum.Min));
			defTempBlocks.ListDefs.Add(new RSBlockCurveDef(upperLeftBlock, RSMinMaxAveEnum.Max));
			defTempBlocks.ListDefs.Add(new RSBlockCurveDef(upperLeftBlock, RSMinMaxAveEnum.Ave));
			p.Results.AddDiagDef(defTempBlocks);

			RSCurveDiagDef defAccDegDay = new RSCurveDiagDef(
				Xlator.XI("14df8d9f-2aed-46c7-9962-c299a3421dd2", "Blockens min/max/medel"), RSResultValueTypeEnum.Maturity,
				RSSourceCompTypeEnum.Heat);
			// The maturity and strength block diagrams cover only the upper right block.
			defAccDegDay.ListDefs.Add(new RSBlockCurveDef(upperRightBlock, RSMinMaxAveEnum.Min));
			defAccDegDay.ListDefs.Add(new RSBlockCurveDef(upperRightBlock, RSMinMaxAveEnum.Max));
			defAccDegDay.ListDefs.Add(new RSBlockCurveDef(upperRightBlock, RSMinMaxAveEnum.Ave));
			p.Results.AddDiagDef(defAccDegDay);

			RSCurveDiagDef defHydGrade = new RSCurveDiagDef(
				Xlator.XI("1c397600-448e-4103-8bc8-ee29f0297205", "Blockens min/max/medel"), RSResultValueTypeEnum.Strength,
				RSSourceCompTypeEnum.Heat);
			defHydGrade.ListDefs.Add(new RSBlockCurveDef(upperRightBlock, RSMinMaxAveEnum.Min));
			defHydGrade.ListDefs.Add(new RSBlockCurveDef(upperRightBlock, RSMinMaxAveEnum.Max));
			defHydGrade.ListDefs.Add(new RSBlockCurveDef(upperRightBlock, RSMinMaxAveEnum.Ave));
			p.Results.AddDiagDef(defHydGrade);

			// Mätdatakurvor jmf med simuleringsresultat

			RSCurveDiagDef defMeas = new RSCurveDiagDef(
				Xlator.XI("a3b1d322-9faf-45fe-864f-d381621894d3", "Mätdata jmf. simulering"),
				RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
			// Each grid channel is added twice, once with false and once with true, so every
			// position contributes two curves to the same diagram.
			defMeas.ListDefs.Add(new RSChannelCurveDef(mChannel1a, false));
			defMeas.ListDefs.Add(new RSChannelCurveDef(mChannel1a, true));
			defMeas.ListDefs.Add(new RSChannelCurveDef(mChannel2a, false));
			defMeas.ListDefs.Add(new RSChannelCurveDef(mChannel2a, true));
			defMeas.ListDefs.Add(new RSChannelCurveDef(mChannel3a, false));
			defMeas.ListDefs.Add(new RSChannelCurveDef(mChannel3a, true));
			defMeas.ListDefs.Add(new RSChannelCurveDef(mChannel1b, false));
			defMeas.ListDefs.Add(new RSChannelCurveDef(mChannel1b, true));
			defMeas.ListDefs.Add(new RSChannelCurveDef(mChannel2b, false));
			defMeas.ListDefs.Add(new RSChannelCurveDef(mChannel2b, true));
			defMeas.ListDefs.Add(new RSChannelCurveDef(mChannel3b, false));
			defMeas.ListDefs.Add(new RSChannelCurveDef(mChannel3b, true));
			defMeas.ListDefs.Add(new RSChannelCurveDef(mChannel1c, false));
			defMeas.ListDefs.Add(new RSChannelCurveDef(mChannel1c, true));
			defMeas.ListDefs.Add(new RSChannelCurveDef(mChannel2c, false));
			defMeas.ListDefs.Add(new RSChannelCurveDef(mChannel2c, true));
			defMeas.ListDefs.Add(new RSChannelCurveDef(mChannel3c, false));
			defMeas.ListDefs.Add(new RSChannelCurveDef(mChannel3c, true));
			// The air channel appears only in the temperature comparison, and only once, with
			// false; the maturity and strength comparisons leave it out.
			defMeas.ListDefs.Add(new RSChannelCurveDef(mChannel3d, false));
			p.Results.AddDiagDef(defMeas);

			// The defMeas variable is reused for a new instance, and the previous object has
			// already been passed to AddDiagDef.
			defMeas = new RSCurveDiagDef(Xlator.XI("b816e93e-a5ce-4686-872d-005ab0cb0160", "Mätdata jmf. simulering"),
				RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
			defMeas.ListDefs.Add(new RSChannelCurveDef(mChannel1a, false));
			defMeas.ListDefs.Add(new RSChannelCurveDef(mChannel1a, true));
			defMeas.ListDefs.Add(new RSChannelCurveDef(mChannel2a, false));
			defMeas.ListDefs.Add(new RSChannelCurveDef(mChannel2a, true));
			defMeas.ListDefs.Add(new RSChannelCurveDef(mChannel3a, false));
			defMeas.ListDefs.Add(new RSChannelCurveDef(mChannel3a, true));
			defMeas.ListDefs.Add(new RSChannelCurveDef(mChannel1b, false));
			defMeas.ListDefs.Add(new RSChannelCurveDef(mChannel1b, true));
			defMeas.ListDefs.Add(new RSChannelCurveDef(mChannel2b, false));
			defMeas.ListDefs.Add(new RSChannelCurveDef(mChannel2b, true));
			defMeas.ListDefs.Add(new RSChannelCurveDef(mChannel3b, false));
			defMeas.ListDefs.Add(new RSChannelCurveDef(mChannel3b, true));
			defMeas.ListDefs.Add(new RSChannelCurveDef(mChannel1c, false));
			defMeas.ListDefs.Add(new RSChannelCurveDef(mChannel1c, true));
			defMeas.ListDefs.Add(new RSChannelCurveDef(mChannel2c, false));
			defMeas.ListDefs.Add(new RSChannelCurveDef(mChannel2c, true));
			defMeas.ListDefs.Add(new RSChannelCurveDef(mChannel3c, false));
			defMeas.ListDefs.Add(new RSChannelCurveDef(mChannel3c, true));
			p.Results.AddDiagDef(defMeas);

			defMeas = new RSCurveDiagDef(Xlator.XI("6d03c302-38a8-4ca5-9eef-41c15186c7d2", "Mätdata jmf. simulering"),
				RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
			// The strength comparison repeats the same eighteen channel curves, in the same order,
			// as the maturity comparison.
			defMeas.ListDefs.Add(new RSChannelCurveDef(mChannel1a, false));
			defMeas.ListDefs.Add(new RSChannelCurveDef(mChannel1a, true));
			defMeas.ListDefs.Add(new RSChannelCurveDef(mChannel2a, false));
			defMeas.ListDefs.Add(new RSChannelCurveDef(mChannel2a, true));
			defMeas.ListDefs.Add(new RSChannelCurveDef(mChannel3a, false));
			defMeas.ListDefs.Add(new RSChannelCurveDef(mChannel3a, true));
			defMeas.ListDefs.Add(new RSChannelCurveDef(mChannel1b, false));
			defMeas.ListDefs.Add(new RSChannelCurveDef(mChannel1b, true));
			defMeas.ListDefs.Add(new RSChannelCurveDef(mChannel2b, false));
			defMeas.ListDefs.Add(new RSChannelCurveDef(mChannel2b, true));
			defMeas.ListDefs.Add(new RSChannelCurveDef(mChannel3b, false));
			defMeas.ListDefs.Add(new RSChannelCurveDef(mChannel3b, true));
			defMeas.ListDefs.Add(new RSChannelCurveDef(mChannel1c, false));
			defMeas.ListDefs.Add(new RSChannelCurveDef(mChannel1c, true));
			defMeas.ListDefs.Add(new RSChannelCurveDef(mChannel2c, false));
			defMeas.ListDefs.Add(new RSChannelCurveDef(mChannel2c, true));
			defMeas.ListDefs.Add(new RSChannelCurveDef(mChannel3c, false));
			defMeas.ListDefs.Add(new RSChannelCurveDef(mChannel3c, true));
			p.Results.AddDiagDef(defMeas);
		}
	}
}

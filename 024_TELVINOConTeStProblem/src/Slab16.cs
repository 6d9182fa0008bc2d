/*
 * Builds a fixed test case into a TELVINOProblem2D with three concrete blocks, two marked old and
 * one marked young, each with its own boundary handlings, measurement channels and result
 * diagrams. Init first creates the handling objects and adds them to the lists of p.Descr. It then
 * defines base points through the SGSMSlab16 size manager, builds the blocks from point lists and
 * links each block and selected block edges to a handling. Every time a handling is assigned, the
 * user is also attached to that handling's RefManager, so both sides of the link are set together.
 * Once all links exist, the description is recalculated, checked and analysed for mesh size, and
 * the diagram definitions are registered last because they refer to the blocks and channels made
 * earlier.
 */
using System.Collections.Generic;


using Xlator = TELVINO.ConTeSt.MiscNoSer.Xlator;
using TELVINO.ConTeSt.StructureGeometry;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.Results;

namespace TELVINO.ConTeSt.Problem
{
	/// <summary>
	/// Testfall handling av lastfall
	/// Enkel rektangulär platta, mitt emellan underlag, fri uppvärmning och avsvalning
	/// </summary>
	public static class Slab16
	{
		/// <summary>
		/// Initiera problemet
		/// Skapa geometri och beskrivning
		/// </summary>
		/// <param name="p">gjutproblemet som ska initieras</param>
		public static void Init(TELVINOProblem2D p)
		{
			// Cable and hole handlings are created with a key string and a Swedish text through
			// Xlator.XI and added to their lists, but no block or bound below refers to either of
			// them.
			CDCableHandling ch1;
			ch1 = new CDCableHandling(Xlator.XI("79ecf078-835f-4b72-8bfd-b32f0757ca4c", "Kabelhantering1"));
			p.Descr.ListCableHandling.Add(ch1);

			CDHoleHandling hh1;
			hh1 = new CDHoleHandling(Xlator.XI("598c047b-79c0-470c-9a36-2f1e8afde311", "Rörhantering1"));
			p.Descr.ListHoleHandling.Add(hh1);

			CDWeather cdw;
			// The single weather object takes its moisture flag from p.IsMoist. The boundary
			// handlings that follow read it back as ListWeather[0].
			cdw = new CDWeather(Xlator.XI("30f9f314-4356-41ce-a1b7-dd241a9905d7", "Vädret"), p.IsMoist);
			p.Descr.ListWeather.Add(cdw);

			CDBdHMoving cdbh0;
			cdbh0 = new CDBdHMoving(Xlator.XI("3f41a976-e624-4cd3-b662-c759d9665044", "Rörlig gjutrand"));
			// This is the handling for the moving bound of the young block, assigned near the end
			// of Init. TempDiff is set to 5 here and nowhere else.
			cdbh0.TempDiff = 5;
			p.Descr.ListBoundHandling.Add(cdbh0);

			CDBdHTopYCGlatt cdbhy;
			// The young-concrete top handling, with its flag false, is later assigned only to the
			// top edge of youngBlock.
			cdbhy = new CDBdHTopYCGlatt(Xlator.XI("d65301f4-6416-4923-8396-28c3e9132595", "Ovansida ung betong glättning"), false);
			// Setting Weather and attaching to the weather's RefManager always come as a pair, and
			// every boundary handling with a Weather below repeats this pattern.
			cdbhy.Weather = p.Descr.ListWeather[0];
			p.Descr.ListWeather[0].RefManager.Attach(cdbhy);
			p.Descr.ListBoundHandling.Add(cdbhy);

			CDBdHVerticalYC cdbvy;
			// The young-concrete vertical handling, with both flags false, is later used only for
			// the left edge of youngBlock.
			cdbvy = new CDBdHVerticalYC(Xlator.XI("4dd7ca4a-68e0-4619-b1a3-337380eb0668", "Vänster sida ung betong"), false, false);
			cdbvy.Weather = p.Descr.ListWeather[0];
			p.Descr.ListWeather[0].RefManager.Attach(cdbvy);
			p.Descr.ListBoundHandling.Add(cdbvy);

			CDBdHBottom cdbhb;
			// The bottom handling is shared by three edges: the underside and right side of
			// oldBeam and the free underside of precBeam.
			cdbhb = new CDBdHBottom(Xlator.XI("3dfd7f95-89e4-4b95-ae09-89155dd16b11", "Undersida"), false);
			cdbhb.Weather = p.Descr.ListWeather[0];
			p.Descr.ListWeather[0].RefManager.Attach(cdbhb);
			p.Descr.ListBoundHandling.Add(cdbhb);

			CDBdHVertical cdv;
			// This vertical handling is used only for the lower left edge of oldBeam. The upper
			// left edge copies the young block instead.
			cdv = new CDBdHVertical(Xlator.XI("9b260dc1-ba53-4e58-a051-4f03de630f94", "Vänster sida"), false);
			cdv.Weather = p.Descr.ListWeather[0];
			p.Descr.ListWeather[0].RefManager.Attach(cdv);
			p.Descr.ListBoundHandling.Add(cdv);

			CDBdHTopYC cdbh1;
			// The top handling is reused for three edges: the top of oldBeam under the young
			// block, and the left and top edges of precBeam.
			cdbh1 = new CDBdHTopYC(Xlator.XI("ef8a4e27-4729-4963-8383-527dc8004300", "Ovansida"), false);
			cdbh1.Weather = p.Descr.ListWeather[0];
			p.Descr.ListWeather[0].RefManager.Attach(cdbh1);
			p.Descr.ListBoundHandling.Add(cdbh1);

			CDBlHOldConcrete cdbol;
			// All three block handlings are built with CDSimTypeEnum.Temp, so the old and young
			// concrete use the same simulation type.
			cdbol = new CDBlHOldConcrete(Xlator.XI("2e78e3a4-055f-4e4a-aa47-e0a5a1c7e9ea", "Gammal betong balk"), CDSimTypeEnum.Temp);
			CDBlHOldConcrete cdblp;
			cdblp = new CDBlHOldConcrete(Xlator.XI("34f0f989-ecff-4a48-beac-19fb14e729a3", "Gammal betong plattbärlag"), CDSimTypeEnum.Temp);
			CDBlHYoungConcrete cdbly;
			cdbly = new CDBlHYoungConcrete(Xlator.XI("be9c345c-7ad4-492a-ae46-48d2260a8b7e", "Ung betong"), CDSimTypeEnum.Temp);
			// The three block handlings are added to the list here. Each is tied to its block only
			// after AddBlock has created that block's description entry.
			p.Descr.ListBlockHandling.Add(cdbol);
			p.Descr.ListBlockHandling.Add(cdblp);
			p.Descr.ListBlockHandling.Add(cdbly);

			// Building the geometry

			// Specify constants
			p.Geo.SizeManager = new SGSMSlab16();

			// Add base points
			// Outer bottom ring - the dimensions 
			SGPoint bp11 = p.Geo.AddBasePoint("x1", "y1", p.Geo.SizeManager);
			// Base points are named by the digits in their variable: bpXY takes coordinate names
			// "xX" and "yY", so bp31 is ("x3", "y1"). Those names are resolved through the size
			// manager passed in, which must already be assigned, otherwise null would be passed.
			SGPoint bp31 = p.Geo.AddBasePoint("x3", "y1", p.Geo.SizeManager);
			// Outer middle ring
			SGPoint bp12 = p.Geo.AddBasePoint("x1", "y2", p.Geo.SizeManager);
			// Outer top ring
			SGPoint bp13 = p.Geo.AddBasePoint("x1", "y3", p.Geo.SizeManager);
			// The four points on "y3" let the shared edges be split. bp23 divides the top of
			// oldBeam, and bp33 divides the bottom of precBeam.
			SGPoint bp23 = p.Geo.AddBasePoint("x2", "y3", p.Geo.SizeManager);
			SGPoint bp33 = p.Geo.AddBasePoint("x3", "y3", p.Geo.SizeManager);
			SGPoint bp43 = p.Geo.AddBasePoint("x4", "y3", p.Geo.SizeManager);
			// Inner middle ring
			SGPoint bp24 = p.Geo.AddBasePoint("x2", "y4", p.Geo.SizeManager);
			SGPoint bp44 = p.Geo.AddBasePoint("x4", "y4", p.Geo.SizeManager);
			// Inner top ring
			SGPoint bp15 = p.Geo.AddBasePoint("x1", "y5", p.Geo.SizeManager);
			SGPoint bp45 = p.Geo.AddBasePoint("x4", "y5", p.Geo.SizeManager);


			// Add blocks
			List<SGPoint> lspbb = new List<SGPoint>();
			// oldBeam has six vertices. bp12 splits its left side into a lower and an upper bound,
			// which are handled differently below. bp23 splits its top, so 13–23 meets youngBlock
			// and 23–33 meets precBeam.
			lspbb.Add(bp11);
			lspbb.Add(bp31);
			lspbb.Add(bp33);
			lspbb.Add(bp23);
			lspbb.Add(bp13);
			lspbb.Add(bp12);
			SGBlock oldBeam;
			// AddBlock returns the geometric block. The following lines index p.Descr.BlockMapping
			// with it directly, so they depend on AddBlock having created that mapping entry.
			oldBeam = p.AddBlock(lspbb);
			oldBeam.Name.GivenName = Xlator.XI("b851d853-18e2-4ae7-889b-134cf17aff22", "Betongbalk");
			// IsYoungConcrete is false for oldBeam and precBeam and true only for youngBlock,
			// matching the handling type assigned to each.
			p.Descr.BlockMapping[oldBeam].IsYoungConcrete = false;
			p.Descr.BlockMapping[oldBeam].Handling =cdbol;
			// The block's description entry is registered with its own handling's RefManager, the
			// same pairing used for every bound handling below.
			p.Descr.BlockMapping[oldBeam].Handling.RefManager.Attach(p.Descr.BlockMapping[oldBeam]);

			List<SGPoint> lspbp = new List<SGPoint>();
			// precBeam has five vertices. Its bottom runs 23–33–43, so bp33 splits it into the
			// part lying on oldBeam and the free underside 33–43 that is found later.
			lspbp.Add(bp23);
			lspbp.Add(bp33);
			lspbp.Add(bp43);
			lspbp.Add(bp44);
			lspbp.Add(bp24);
			SGBlock precBeam;
			precBeam = p.AddBlock(lspbp);
			precBeam.Name.GivenName = Xlator.XI("79bffa50-3256-49f8-b854-f385b0ee3df9", "Plattbärlag");
			p.Descr.BlockMapping[precBeam].IsYoungConcrete = false;
			p.Descr.BlockMapping[precBeam].Handling = cdblp;
			p.Descr.BlockMapping[precBeam].Handling.RefManager.Attach(p.Descr.BlockMapping[precBeam]);


			List<SGPoint> lspby = new List<SGPoint>();
			// youngBlock's outline runs 13–23 along oldBeam, 23–24 and 24–44 along precBeam, then
			// 44–45 on the right, 45–15 on top and 15–13 on the left.
			lspby.Add(bp13);
			lspby.Add(bp23);
			lspby.Add(bp24);
			lspby.Add(bp44);
			lspby.Add(bp45);
			lspby.Add(bp15);
			SGBlock youngBlock;
			youngBlock = p.AddBlock(lspby);
			youngBlock.Name.GivenName = Xlator.XI("bc090c45-f2b1-48d4-a804-8dc6a7cb440c", "Pågjutning");
			p.Descr.BlockMapping[youngBlock].IsYoungConcrete = true;
			p.Descr.BlockMapping[youngBlock].Handling = cdbly;
			p.Descr.BlockMapping[youngBlock].Handling.RefManager.Attach(p.Descr.BlockMapping[youngBlock]);


			// Measurement channels for Young Block
			SGMeasurementChannel measChY10;
			// Channels are placed by symbolic coordinate names "mx…" and "my…", not by base
			// points. The Swedish text describes the position.
			measChY10 = p.AddChannel("mx1", "my1", Xlator.XI("4d89907e-afb6-4b93-80bf-3cb0a912595c", "Hörnet nedre yttre ung betong"));
			SGMeasurementChannel measChY20;
			measChY20 = p.AddChannel("mx2", "my1", Xlator.XI("d486f199-70ab-4b4a-9d76-e36c5e3b5ced", "Hörnet nedre inre ung betong"));
			SGMeasurementChannel measChY14;
			measChY14 = p.AddChannel("mx1", "my4", Xlator.XI("f8047d40-5528-4fc3-b076-5a007de1efba", "Hörnet mittsnitt yttre ung betong"));
			SGMeasurementChannel measChY24;
			measChY24 = p.AddChannel("mx2", "my4", Xlator.XI("f9c522e8-cad7-4306-97cb-4d8cc9694b27", "Hörnet mittsnitt inre ung betong"));
			SGMeasurementChannel measChY34;
			measChY34 = p.AddChannel("mx3", "my4", Xlator.XI("0e186d1c-130f-431b-b3ee-98e48076ccf7", "Hörnet inre snitt överst ung betong"));
			SGMeasurementChannel measChY32;
			measChY32 = p.AddChannel("mx3", "my2", Xlator.XI("a5b27622-e3c2-489e-acd3-46c43a694bd4", "Hörnet inre snitt underst ung betong"));
			SGMeasurementChannel measChY42;
			measChY42 = p.AddChannel("mx4", "my2", Xlator.XI("b8ac4139-32e6-4089-aa0a-398895d8d4e6", "Högra snitt undre ung betong"));
			SGMeasurementChannel measChY43;
			measChY43 = p.AddChannel("mx4", "my3", Xlator.XI("d0697a39-faea-4add-b658-6f920192226e", "Högra snitt mitten ung betong"));
			SGMeasurementChannel measChY44;
			measChY44 = p.AddChannel("mx4", "my4", Xlator.XI("8088c861-98be-4028-a581-fefc31df877f", "Högra snitt övre ung betong"));
			SGMeasurementChannel measChYA;
			// The air channel uses the overload that takes a channel type instead of coordinates.
			measChYA = p.AddChannel(SGMeasurementChannel.TypeEnum.Air, Xlator.XI("0076dad6-029b-4915-ac8e-5cb915534325", "Luft"));


			// Assign actions to boundaries (find the right ones)
			//
			SGBlockBound bbUnder;   // Undersida
			// Each bound is found by the midpoint of its two end points, with 0.0005 as the
			// tolerance. A vertex touches two edges of the block, but the midpoint of bp11 and
			// bp31 lies only on the bottom edge between them.
			bbUnder = oldBeam.FindBound((bp11 + bp31) / 2, 0.0005);
			bbUnder.Name.GivenName = Xlator.XI("f28aa2f4-2cae-4aa6-8319-2ebb6b024a4b", "Undersida");
			// BoundMapping turns the geometric bound into its CDBlockBound, which carries the
			// bound type and handling.
			CDBlockBound cdbbUnder = p.Descr.BlockMapping[oldBeam].BoundMapping[bbUnder];
			cdbbUnder.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			cdbbUnder.Handling = cdbhb;
			cdbhb.RefManager.Attach(cdbbUnder);
			//
			SGBlockBound bbRight;   // Högra sidan - från balken till över - förbindelsesnittet
			// The right side of oldBeam, bp31 to bp33, gets the same bottom handling as its
			// underside.
			bbRight = oldBeam.FindBound((bp31 + bp33) / 2, 0.0005);
			bbRight.Name.GivenName = Xlator.XI("ff822314-cf86-47fd-9f49-60533a21d40d", "Höger sida");
			CDBlockBound cdbbRight = p.Descr.BlockMapping[oldBeam].BoundMapping[bbRight];
			cdbbRight.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			cdbbRight.Handling = cdbhb;
			cdbhb.RefManager.Attach(cdbbRight);
			//
			SGBlockBound bbLeftFirst;   // Vänstra sidan först
			// The lower left segment, bp11 to bp12, exists only because bp12 was put into the
			// oldBeam outline.
			bbLeftFirst = oldBeam.FindBound((bp11 + bp12) / 2, 0.0005);
			bbLeftFirst.Name.GivenName = Xlator.XI("6e1a932c-5922-4291-9874-91d7300e4366", "Vänstra sida nedre del");
			CDBlockBound cdbbLeftFirst = p.Descr.BlockMapping[oldBeam].BoundMapping[bbLeftFirst];
			cdbbLeftFirst.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			cdbbLeftFirst.Handling = cdv;
			cdv.RefManager.Attach(cdbbLeftFirst);
			//
			SGBlockBound bbLeftSecond;   // Vänstra sidan andra biten
			// The upper left segment gets BoundType COPY and no handling of its own. Its
			// conditions come from the young block's left bound set up next.
			bbLeftSecond = oldBeam.FindBound((bp12 + bp13) / 2, 0.0005);
			bbLeftSecond.Name.GivenName = Xlator.XI("4132725e-d22c-4377-9dbe-38e2a7cbd1e1", "Vänster sida övre del");
			CDBlockBound cdbbLeftSecond = p.Descr.BlockMapping[oldBeam].BoundMapping[bbLeftSecond];
			cdbbLeftSecond.BoundType = CDBlockBound.BoundTypeType.COPY;

			// Attach CDBlockBounds to assign their boundary conditions to be the same as in the young block.
			CDBlockBound cdbbLeftYoung = p.Descr.BlockMapping[youngBlock].BoundMapping[youngBlock.FindBound((bp13 + bp15) / 2, 0.0005)];
			//
			cdbbLeftSecond.CopyBoundary = cdbbLeftYoung;
			// A copying bound is attached to the source's CopyRefManager, not to a RefManager,
			// matching the CopyBoundary link set just above.
			cdbbLeftYoung.CopyRefManager.Attach(cdbbLeftSecond);

			SGBlockBound bbTop;     // Ovansida ljusa betongen 
			// The segment bp13 to bp23 is the part of oldBeam's top that lies under youngBlock.
			bbTop = oldBeam.FindBound((bp13 + bp23) / 2, 0.0005);
			bbTop.Name.GivenName = Xlator.XI("0ec32a63-c43e-47b7-9d98-6b08b7d86c40", "Ovansida");
			CDBlockBound cdbbTop = p.Descr.BlockMapping[oldBeam].BoundMapping[bbTop];
			cdbbTop.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			cdbbTop.Handling = cdbh1;
			cdbh1.RefManager.Attach(cdbbTop);


			// Third block
			SGBlockBound bbThirdBRight;   // Block 3 högra snittet
			// The right cut of precBeam only gets a name here. No bound type or handling is set
			// for it in this method.
			bbThirdBRight = precBeam.FindBound((bp43 + bp44) / 2, 0.0005);
			bbThirdBRight.Name.GivenName = Xlator.XI("36ced44a-a378-46b2-a33e-71892a0d17e3", "Höger snitt");
			SGBlockBound bbThirdBotRight;   // Block 3 Undersida
			// The midpoint of bp33 and bp43 selects the free half of precBeam's bottom, not the
			// half resting on oldBeam.
			bbThirdBotRight = precBeam.FindBound((bp33 + bp43) / 2, 0.0005);
			bbThirdBotRight.Name.GivenName = Xlator.XI("b61b854c-443b-4561-a70a-9098775dd91a", "Undersida");
			CDBlockBound cdbbThirdBotRight = p.Descr.BlockMapping[precBeam].BoundMapping[bbThirdBotRight];
			cdbbThirdBotRight.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			cdbbThirdBotRight.Handling = cdbhb;
			cdbhb.RefManager.Attach(cdbbThirdBotRight);
			SGBlockBound bbThirdLeft;   // Block 3 Vänstra snittet
			// The left edge bp23 to bp24 is the side precBeam shares with youngBlock.
			bbThirdLeft = precBeam.FindBound((bp23 + bp24) / 2, 0.0005);
			bbThirdLeft.Name.GivenName = Xlator.XI("27382e6d-b12b-499b-9576-830a7cace031", "Vänster sida");
			CDBlockBound cdbbThirdLeft = p.Descr.BlockMapping[precBeam].BoundMapping[bbThirdLeft];
			cdbbThirdLeft.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			cdbbThirdLeft.Handling = cdbh1;
			cdbh1.RefManager.Attach(cdbbThirdLeft);
			SGBlockBound bbThirdTop;   // Block 3 Ovansida
			// The top edge bp24 to bp44 also borders youngBlock and gets the same top handling.
			bbThirdTop = precBeam.FindBound((bp24 + bp44) / 2, 0.0005);
			bbThirdTop.Name.GivenName = Xlator.XI("9332faa0-eb3f-4a17-9373-6f7381ad0ad7", "Ovansida");
			CDBlockBound cdbbThirdTop = p.Descr.BlockMapping[precBeam].BoundMapping[bbThirdTop];
			cdbbThirdTop.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			cdbbThirdTop.Handling = cdbh1;
			cdbh1.RefManager.Attach(cdbbThirdTop);

			// Fourth block - new concrete
			SGBlockBound bbFourthRight;   // Block 2 högra snittet
			// Like the right cut of precBeam, the young block's right edge bp44 to bp45 is only
			// named.
			bbFourthRight = youngBlock.FindBound((bp44 + bp45) / 2, 0.0005);
			bbFourthRight.Name.GivenName = Xlator.XI("c4b1339d-e3ad-4eda-9e58-df0b17913860", "Höger snitt");
			SGBlockBound bbFourthLeft;   // Block 2 Vänstra snittet
			// This is the same bound already used as the copy source for oldBeam's upper left
			// edge, so its handling also governs that edge.
			bbFourthLeft = youngBlock.FindBound((bp13 + bp15) / 2, 0.0005);
			bbFourthLeft.Name.GivenName = Xlator.XI("5ec4ee40-b53e-478d-b648-a5c087a4f789", "Vänster sida");
			CDBlockBound cdbbFourthLeft = p.Descr.BlockMapping[youngBlock].BoundMapping[bbFourthLeft];
			cdbbFourthLeft.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			cdbbFourthLeft.Handling = cdbvy;
			cdbvy.RefManager.Attach(cdbbFourthLeft);
			SGBlockBound bbFourthTop;   // Block 2 Ovansida
			// The top of youngBlock is the only bound that gets the top handling for young
			// concrete.
			bbFourthTop = youngBlock.FindBound((bp15 + bp45) / 2, 0.0005);
			bbFourthTop.Name.GivenName = Xlator.XI("5e5ab0c6-eaba-46fd-a5d3-d46808541acb", "Ovansida");
			CDBlockBound cdbbFourthTop = p.Descr.BlockMapping[youngBlock].BoundMapping[bbFourthTop];
			cdbbFourthTop.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			cdbbFourthTop.Handling = cdbhy;
			cdbhy.RefManager.Attach(cdbbFourthTop);
			(p.Descr.BlockMapping[youngBlock].MovingBound as CDAbsBound).Handling = cdbh0;
			// The moving bound is reached through an as-cast to CDAbsBound, both for setting its
			// handling and for attaching it to that handling's RefManager.
			cdbh0.RefManager.Attach(p.Descr.BlockMapping[youngBlock].MovingBound as CDAbsBound);

			// Recalculate
			p.Descr.RecalcFilling();
			//
			p.Descr.CheckBoundVisibility(false);
			//
			p.MeshSize.Analyze(p.Descr);

			// Lägg första översiktsdiagrammet
			p.Results.AddDiagDef(new RSMeshDiagDef());

			// Lägg händelseloggen
			p.Results.AddDiagDef(new RSEventListDef());

			// Lägg kartan för tidig avsvalning
			p.Results.AddDiagDef(new RSEarlyFreezingMapDef());

			// Lägg kartan för TMax överskridande
			p.Results.AddDiagDef(new RSTMaxExceededMapDef());

			// Lägg animerad diagramdefinition för temperaturen
			p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("1d3fcf36-a7d8-4d6a-95b9-2d89e999941b", "Animerad färgkarta"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat));

			// Lägg animerad diagramdefinition för termisk mognad
			p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("c3607593-3505-444a-a014-964972590396", "Animerad färgkarta"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat));

			// Lägg animerad diagramdefinition för E-modul
			p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("1776d1d9-da99-407e-8f34-92eb668c171f", "Animerad färgkarta"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat));

			// Lägg diagramdefinition för blocket i temperaturen
			RSCurveDiagDef resDiagDef;
			// The temperature diagram holds nine curves: minimum, maximum and average for each of
			// the three blocks.
			resDiagDef = new RSCurveDiagDef(Xlator.XI("6df35c42-bb3d-4210-9ece-5e0f02498b61", "Blockens min/max/medel"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
			resDiagDef.ListDefs.Add(new RSBlockCurveDef(youngBlock, RSMinMaxAveEnum.Min));
			resDiagDef.ListDefs.Add(new RSBlockCurveDef(youngBlock, RSMinMaxAveEnum.Max));
			resDiagDef.ListDefs.Add(new RSBlockCurveDef(youngBlock, RSMinMaxAveEnum.Ave));
			resDiagDef.ListDefs.Add(new RSBlockCurveDef(precBeam, RSMinMaxAveEnum.Min));
			resDiagDef.ListDefs.Add(new RSBlockCurveDef(precBeam, RSMinMaxAveEnum.Max));
			resDiagDef.ListDefs.Add(new RSBlockCurveDef(precBeam, RSMinMaxAveEnum.Ave));
			resDiagDef.ListDefs.Add(new RSBlockCurveDef(oldBeam, RSMinMaxAveEnum.Min));
			resDiagDef.ListDefs.Add(new RSBlockCurveDef(oldBeam, RSMinMaxAveEnum.Max));
			resDiagDef.ListDefs.Add(new RSBlockCurveDef(oldBeam, RSMinMaxAveEnum.Ave));
			// Once a definition is registered, resDiagDef is pointed at a new instance.
			// Reassigning the variable leaves the already added definition unchanged.
			p.Results.AddDiagDef(resDiagDef);

			// Lägg diagramdefinition för blocktemperaturmognaden
			resDiagDef = new RSCurveDiagDef(Xlator.XI("a2a6632e-1b25-450b-bfd6-91747f472248", "Blockens min/max/medel"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
			// Maturity curves are defined only for youngBlock, not for the two old blocks.
			resDiagDef.ListDefs.Add(new RSBlockCurveDef(youngBlock, RSMinMaxAveEnum.Min));
			resDiagDef.ListDefs.Add(new RSBlockCurveDef(youngBlock, RSMinMaxAveEnum.Max));
			resDiagDef.ListDefs.Add(new RSBlockCurveDef(youngBlock, RSMinMaxAveEnum.Ave));
			p.Results.AddDiagDef(resDiagDef);

			// Lägg diagramdefinition för blockens E-modul
			resDiagDef = new RSCurveDiagDef(Xlator.XI("ca206098-5a51-44d9-b774-4e880fe0e3ef", "Blockens min/max/medel"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
			// Strength curves are likewise defined only for youngBlock.
			resDiagDef.ListDefs.Add(new RSBlockCurveDef(youngBlock, RSMinMaxAveEnum.Min));
			resDiagDef.ListDefs.Add(new RSBlockCurveDef(youngBlock, RSMinMaxAveEnum.Max));
			resDiagDef.ListDefs.Add(new RSBlockCurveDef(youngBlock, RSMinMaxAveEnum.Ave));
			p.Results.AddDiagDef(resDiagDef);

			// Lägg diagramdefinition för jämförelse med mätningar för hörnet vad gäller temperaturen
			resDiagDef = new RSCurveDiagDef(Xlator.XI("1ce1b920-03fd-4a76-a03b-df88a7e9e59d", "Mätdata jmf. simulering hörnet"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
			// Each of the six corner channels is listed twice, once with false and once with true,
			// giving paired curves per position.
			resDiagDef.ListDefs.Add(new RSChannelCurveDef(measChY10, false));
			resDiagDef.ListDefs.Add(new RSChannelCurveDef(measChY10, true));
			resDiagDef.ListDefs.Add(new RSChannelCurveDef(measChY20, false));
			resDiagDef.ListDefs.Add(new RSChannelCurveDef(measChY20, true));
			resDiagDef.ListDefs.Add(new RSChannelCurveDef(measChY14, false));
			resDiagDef.ListDefs.Add(new RSChannelCurveDef(measChY14, true));
			resDiagDef.ListDefs.Add(new RSChannelCurveDef(measChY24, false));
			resDiagDef.ListDefs.Add(new RSChannelCurveDef(measChY24, true));
			resDiagDef.ListDefs.Add(new RSChannelCurveDef(measChY34, false));
			resDiagDef.ListDefs.Add(new RSChannelCurveDef(measChY34, true));
			resDiagDef.ListDefs.Add(new RSChannelCurveDef(measChY32, false));
			resDiagDef.ListDefs.Add(new RSChannelCurveDef(measChY32, true));
			// The air channel appears once, with false, and only in the two temperature
			// comparisons.
			resDiagDef.ListDefs.Add(new RSChannelCurveDef(measChYA, false));
			p.Results.AddDiagDef(resDiagDef);

			// Lägg diagramdefinition för jämförelse med mätningar för högra snittet vad gäller temperaturen
			resDiagDef = new RSCurveDiagDef(Xlator.XI("cb7edac8-df67-4139-ae5b-d9a26c3b37ec", "Mätdata jmf. simulering höger snitt"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
			// The right-cut comparison uses the three channels at "mx4", paired in the same way as
			// the corner channels.
			resDiagDef.ListDefs.Add(new RSChannelCurveDef(measChY42, false));
			resDiagDef.ListDefs.Add(new RSChannelCurveDef(measChY42, true));
			resDiagDef.ListDefs.Add(new RSChannelCurveDef(measChY43, false));
			resDiagDef.ListDefs.Add(new RSChannelCurveDef(measChY43, true));
			resDiagDef.ListDefs.Add(new RSChannelCurveDef(measChY44, false));
			resDiagDef.ListDefs.Add(new RSChannelCurveDef(measChY44, true));
			resDiagDef.ListDefs.Add(new RSChannelCurveDef(measChYA, false));
			p.Results.AddDiagDef(resDiagDef);

			// Lägg diagramdefinition för jämförelse med mätningar för hörnet vad gäller termisk mognad
			resDiagDef = new RSCurveDiagDef(Xlator.XI("54a13642-a37b-47a7-a141-397aae60bf71", "Mätdata jmf. simulering hörnet"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
			// These are the same six corner channels in the same order as the temperature
			// comparison, now for maturity and without the air channel.
			resDiagDef.ListDefs.Add(new RSChannelCurveDef(measChY10, false));
			resDiagDef.ListDefs.Add(new RSChannelCurveDef(measChY10, true));
			resDiagDef.ListDefs.Add(new RSChannelCurveDef(measChY20, false));
			resDiagDef.ListDefs.Add(new RSChannelCurveDef(measChY20, true));
			resDiagDef.ListDefs.Add(new RSChannelCurveDef(measChY14, false));
			resDiagDef.ListDefs.Add(new RSChannelCurveDef(measChY14, true));
			resDiagDef.ListDefs.Add(new RSChannelCurveDef(measChY24, false));
			resDiagDef.ListDefs.Add(new RSChannelCurveDef(measChY24, true));
			resDiagDef.ListDefs.Add(new RSChannelCurveDef(measChY34, false));
			resDiagDef.ListDefs.Add(new RSChannelCurveDef(measChY34, true));
			resDiagDef.ListDefs.Add(new RSChannelCurveDef(measChY32, false));
			resDiagDef.ListDefs.Add(new RSChannelCurveDef(measChY32, true));
			p.Results.AddDiagDef(resDiagDef);

			// Lägg diagramdefinition för jämförelse med mätningar för högra snittet vad gäller termisk mognad
			resDiagDef = new RSCurveDiagDef(Xlator.XI("f30e9a99-eb7d-44dc-acde-7eeba77ef3c9", "Mätdata jmf. simulering höger snitt"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
			// These are the right-cut channels again, for maturity and without air.
			resDiagDef.ListDefs.Add(new RSChannelCurveDef(measChY42, false));
			resDiagDef.ListDefs.Add(new RSChannelCurveDef(measChY42, true));
			resDiagDef.ListDefs.Add(new RSChannelCurveDef(measChY43, false));
			resDiagDef.ListDefs.Add(new RSChannelCurveDef(measChY43, true));
			resDiagDef.ListDefs.Add(new RSChannelCurveDef(measChY44, false));
			resDiagDef.ListDefs.Add(new RSChannelCurveDef(measChY44, true));
			p.Results.AddDiagDef(resDiagDef);

			// Lägg diagramdefinition för jämförelse med mätningar för hörnet vad gäller E-modul
			resDiagDef = new RSCurveDiagDef(Xlator.XI("631a9164-6c95-4702-afee-5afe6922d1ac", "Mätdata jmf. simulering hörnet"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
			// The strength comparison for the corner repeats the channel list used for maturity.
			resDiagDef.ListDefs.Add(new RSChannelCurveDef(measChY10, false));
			resDiagDef.ListDefs.Add(new RSChannelCurveDef(measChY10, true));
			resDiagDef.ListDefs.Add(new RSChannelCurveDef(measChY20, false));
			resDiagDef.ListDefs.Add(new RSChannelCurveDef(measChY20, true));
			resDiagDef.ListDefs.Add(new RSChannelCurveDef(measChY14, false));
			resDiagDef.ListDefs.Add(new RSChannelCurveDef(measChY14, true));
			resDiagDef.ListDefs.Add(new RSChannelCurveDef(measChY24, false));
			resDiagDef.ListDefs.Add(new RSChannelCurveDef(measChY24, true));
			resDiagDef.ListDefs.Add(new RSChannelCurveDef(measChY34, false));
			resDiagDef.ListDefs.Add(new RSChannelCurveDef(measChY34, true));
			resDiagDef.ListDefs.Add(new RSChannelCurveDef(measChY32, false));
			resDiagDef.ListDefs.Add(new RSChannelCurveDef(measChY32, true));
			p.Results.AddDiagDef(resDiagDef);

			// Lägg diagramdefinition för jämförelse med mätningar för högra snittet vad gäller E-modul
			resDiagDef = new RSCurveDiagDef(Xlator.XI("8356700f-4dda-4b4c-b1c3-79004bf92a3b", "Mätdata jmf. simulering höger snitt"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
			// The last definition, strength at the right cut, completes three value types times
			// two channel groups, six comparison diagrams in all.
			resDiagDef.ListDefs.Add(new RSChannelCurveDef(measChY42, false));
			resDiagDef.ListDefs.Add(new RSChannelCurveDef(measChY42, true));
			resDiagDef.ListDefs.Add(new RSChannelCurveDef(measChY43, false));
			resDiagDef.ListDefs.Add(new RSChannelCurveDef(measChY43, true));
			resDiagDef.ListDefs.Add(new RSChannelCurveDef(measChY44, false));
			resDiagDef.ListDefs.Add(new RSChannelCurveDef(measChY44, true));
			p.Results.AddDiagDef(resDiagDef);
		}
	}
}

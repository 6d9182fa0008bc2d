/*
 * Builds a complete two-dimensional slab problem in one pass, filling the TELVINOProblem2D it is
 * given and keeping no state of its own. The problem's Descr lists receive the handling objects
 * first. Its Geo then receives base points made through a size manager, and p.AddBlock and
 * p.AddChannel create the blocks and measurement channels. After that, block edges are tied to the
 * handlings, the description is rechecked, and p.Results receives the diagram definitions. Links
 * are made from both sides: an object's Handling is set, and that handling's RefManager.Attach
 * records the object, so each handling knows who uses it. The order matters because later steps
 * look up objects made earlier, such as the BlockMapping entry for a new block and the handlings
 * bh0 to bh4.
 */
using System.Collections.Generic;

using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.StructureGeometry;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.Results;

namespace TELVINO.ConTeSt.Problem
{
	public static class Slab14
	{
		/// <summary>
		/// Every ListWeather[0] lookup below is meant to reach the weather added here, which holds
		/// only if the list was empty on entry. All adds are unconditional, so a second call on the
		/// same problem would add a second set of handlings, blocks, channels and diagrams.
		/// </summary>
		public static void Init(TELVINOProblem2D p)
		{
			// Handlingsobjekt
			p.Descr.ListCableHandling.Add(new CDCableHandling(Xlator.XI("bbaf9280-ab95-4685-af3c-32ffaacbed6e", "Kabelhantering1")));
			p.Descr.ListHoleHandling.Add(new CDHoleHandling(Xlator.XI("c75ca843-4558-47cf-89d1-2ed57ee8fd68", "Rörhantering1")));
			// The weather takes p.IsMoist from the problem at setup time; it is the single weather
			// that bh1 to bh4 share.
			p.Descr.ListWeather.Add(new CDWeather(Xlator.XI("f98bffc0-a8d4-44c6-bb13-aba6ad3aebb5", "Vädret"), p.IsMoist));
			CDBdHMoving bh0 = new CDBdHMoving(Xlator.XI("8b357eb0-8714-4e06-a2c9-0f61981afe56", "Rörlig gjutrand"));
			// TempDiff is set only on this handling, which is attached at the end of the boundary
			// setup to block2's moving bound.
			bh0.TempDiff = 5;
			p.Descr.ListBoundHandling.Add(bh0);
			CDBdHBottom bh1 = new CDBdHBottom(Xlator.XI("d63f28b5-7624-4ab1-aa9d-e90d6157c526", "Undersida"), false);
			// bh1 to bh4 each point at the shared weather and are attached to its RefManager, so
			// the weather can reach every handling that depends on it; bh0 is never linked to a
			// weather.
			bh1.Weather = p.Descr.ListWeather[0];
			p.Descr.ListWeather[0].RefManager.Attach(bh1);
			p.Descr.ListBoundHandling.Add(bh1);
			CDBdHTopYCGlatt bh2 = new CDBdHTopYCGlatt(Xlator.XI("2fe04b29-efd7-447b-ab3d-08c9708600e2", "Ovansida ung betong glättning"), false);
			bh2.Weather = p.Descr.ListWeather[0];
			p.Descr.ListWeather[0].RefManager.Attach(bh2);
			p.Descr.ListBoundHandling.Add(bh2);
			CDBdHVertical bh3 = new CDBdHVertical(Xlator.XI("bdbb9ce5-7d96-4e72-b38c-356e93ff2cfe", "Vänster sida"), false);
			bh3.Weather = p.Descr.ListWeather[0];
			p.Descr.ListWeather[0].RefManager.Attach(bh3);
			p.Descr.ListBoundHandling.Add(bh3);
			CDBdHTopYC bh4 = new CDBdHTopYC(Xlator.XI("1087f89c-0b7c-45d0-be45-8ea8f2ce4ef7", "Ovansida"), false);
			bh4.Weather = p.Descr.ListWeather[0];
			p.Descr.ListWeather[0].RefManager.Attach(bh4);
			p.Descr.ListBoundHandling.Add(bh4);
			// The three block handlings are used one per block, in order: bkh0 for block0, bkh1
			// for block1 and bkh2 for block2.
			CDBlHSteel bkh0 = new CDBlHSteel(Xlator.XI("57e09479-be27-4246-89f5-f00bcfadaba7", "Stål"));
			CDBlHOldConcrete bkh1 = new CDBlHOldConcrete(Xlator.XI("20f49c38-c131-4c91-b61f-17fc3937f695", "Gammal betong plattbärlag"), 0);
			CDBlHYoungConcrete bkh2 = new CDBlHYoungConcrete(Xlator.XI("41aaf404-ef6b-48bb-9b8a-d3486298f6b1", "Ung betong"), 0);
			p.Descr.ListBlockHandling.Add(bkh0);
			p.Descr.ListBlockHandling.Add(bkh1);
			p.Descr.ListBlockHandling.Add(bkh2);

			//
			// Geometri
			//
			p.Geo.SizeManager = new SGSMSlab14();
			// SizeManager must be assigned before this point because every base point is made with
			// it. The 13 points are named by six x names and five y names. A point used by several
			// blocks is the same object in each list, which is how the blocks come to share
			// corners and edges.
			SGPoint bp1 = p.Geo.AddBasePoint("x1", "y1", p.Geo.SizeManager);
			SGPoint bp2 = p.Geo.AddBasePoint("x5", "y1", p.Geo.SizeManager);
			SGPoint bp3 = p.Geo.AddBasePoint("x2", "y2", p.Geo.SizeManager);
			SGPoint bp4 = p.Geo.AddBasePoint("x4", "y2", p.Geo.SizeManager);
			SGPoint bp5 = p.Geo.AddBasePoint("x5", "y2", p.Geo.SizeManager);
			SGPoint bp6 = p.Geo.AddBasePoint("x6", "y2", p.Geo.SizeManager);
			SGPoint bp7 = p.Geo.AddBasePoint("x4", "y3", p.Geo.SizeManager);
			SGPoint bp8 = p.Geo.AddBasePoint("x6", "y3", p.Geo.SizeManager);
			SGPoint bp9 = p.Geo.AddBasePoint("x2", "y4", p.Geo.SizeManager);
			SGPoint bp10 = p.Geo.AddBasePoint("x3", "y4", p.Geo.SizeManager);
			SGPoint bp11 = p.Geo.AddBasePoint("x6", "y4", p.Geo.SizeManager);
			SGPoint bp12 = p.Geo.AddBasePoint("x1", "y5", p.Geo.SizeManager);
			SGPoint bp13 = p.Geo.AddBasePoint("x3", "y5", p.Geo.SizeManager);
			
			// block0 is a nine-corner outline, block1 has five corners and block2 has seven.
			// block2 shares the corner pairs bp3–bp4, bp9–bp10 and its closing edge bp9–bp3 with
			// block0, and bp4–bp7 and bp7–bp8 with block1. block1 shares bp4–bp5 with block0.
			SGBlock block0, block1, block2;

			// C-balk
			block0 = p.AddBlock(new List<SGPoint>() { bp1, bp2, bp5, bp4, bp3, bp9, bp10, bp13, bp12 });
			block0.Name.GivenName = Xlator.XI("f8149a60-23f5-4eaf-a6a9-dccc83ceeac7", "C-balk");
			// The BlockMapping[block0] lookup relies on AddBlock having made an entry for the new
			// block. IsYoungConcrete is false for block0 and block1 and true only for block2.
			p.Descr.BlockMapping[block0].IsYoungConcrete = false;
			p.Descr.BlockMapping[block0].Handling = bkh0;
			// The Handling assignment and the Attach call belong together: the mapping points at
			// bkh0, and bkh0 records the mapping in return.
			p.Descr.BlockMapping[block0].Handling.RefManager.Attach(p.Descr.BlockMapping[block0]);
			// Plattbärlag
			block1 = p.AddBlock(new List<SGPoint>() { bp4, bp5, bp6, bp8, bp7 });
			block1.Name.GivenName = Xlator.XI("56ebf3fc-3406-4e89-887f-390e59952645", "Plattbärlag");
			p.Descr.BlockMapping[block1].IsYoungConcrete = false;
			p.Descr.BlockMapping[block1].Handling = bkh1;
			p.Descr.BlockMapping[block1].Handling.RefManager.Attach(p.Descr.BlockMapping[block1]);
			// Pågjutning
			block2 = p.AddBlock(new List<SGPoint>() { bp3, bp4, bp7, bp8, bp11, bp10, bp9 });
			block2.Name.GivenName = Xlator.XI("33578a58-2fa7-4531-b18b-dcf43e60263a", "Pågjutning");
			p.Descr.BlockMapping[block2].IsYoungConcrete = true;
			p.Descr.BlockMapping[block2].Handling = bkh2;
			p.Descr.BlockMapping[block2].Handling.RefManager.Attach(p.Descr.BlockMapping[block2]);

			//
			// Mätkanaler
			//
			SGMeasurementChannel mch0 = p.AddChannel("mx1", "my1",
				Xlator.XI("55dd60b6-0e58-4db3-a685-ca897be0cea5", "Hörnet nedre yttre ung betong"));
			// Channels mch0 to mch8 are placed by pairs of coordinate names (mx1 to mx4 with my1
			// to my4), much as base points use x and y names. mch0 and mch2 share mx1, while mch1
			// and mch3 use mx2 with different y names.
			SGMeasurementChannel mch1 = p.AddChannel("mx2", "my1",
				Xlator.XI("4e5f239b-b45f-499e-a27b-b28627536f36", "Hörnet nedre inre ung betong"));
			SGMeasurementChannel mch2 = p.AddChannel("mx1", "my4",
				Xlator.XI("535ca911-9002-41ee-9682-55724f28dfbe", "Hörnet mittsnitt yttre ung betong"));
			SGMeasurementChannel mch3 = p.AddChannel("mx2", "my2",
				Xlator.XI("d066c386-9b38-4938-b5dc-4721ebc0bc50", "Hörnet mittsnitt inre ung betong"));
			SGMeasurementChannel mch4 = p.AddChannel("mx3", "my4",
				Xlator.XI("b566cb62-6384-4b8b-ba86-6b139ee1c7c5", "Hörnet inre snitt överst ung betong"));
			SGMeasurementChannel mch5 = p.AddChannel("mx3", "my2",
				Xlator.XI("dbc497d2-f377-486a-bd1d-8c72d7cd5411", "Hörnet inre snitt underst ung betong"));
			SGMeasurementChannel mch6 = p.AddChannel("mx4", "my2",
				Xlator.XI("6034c9f0-9358-4f08-919d-5fd22344e01c", "Högra snitt undre ung betong"));
			SGMeasurementChannel mch7 = p.AddChannel("mx4", "my3",
				Xlator.XI("9c736929-d6b9-4a58-80d9-3daa13a778e4", "Högra snitt mitten ung betong"));
			SGMeasurementChannel mch8 = p.AddChannel("mx4", "my4",
				Xlator.XI("4206a42f-60a9-4e0d-a38e-6bdf4bf7a833", "Högra snitt övre ung betong"));
			// mch9 is made by type alone, with no coordinate names, and it appears only in the
			// temperature diagrams below.
			SGMeasurementChannel mch9 =  p.AddChannel(SGMeasurementChannel.TypeEnum.Air,
				Xlator.XI("8443c55a-08ee-4576-8ed5-c754ddc7b42a", "Luft"));

			//
			// Randvillkor
			//
			SGBlockBound bound;
			// Each edge is found by probing the midpoint of its two end points with a tolerance of
			// 0.0005. With ends at (0, 0) and (0.4, 0), the probe is (0.2, 0), which lies on that
			// one edge, whereas an end point would touch two edges.
			CDBlockBound d0;

			// C-balk
			bound = block0.FindBound((bp1 + bp2) / 2, 0.0005);
			bound.Name.GivenName = Xlator.XI("2047c03f-f5c2-4236-93a4-1d18f4ec1cf1", "Undersida");
			// BoundMapping[bound] is the per-block description of the edge just found, so the
			// bound must come from the same block's FindBound. Each configured edge gets type
			// NORMAL, a handling, and the matching Attach.
			d0 = p.Descr.BlockMapping[block0].BoundMapping[bound];
			d0.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			d0.Handling = bh1;
			bh1.RefManager.Attach(d0);
			bound = block0.FindBound((bp2 + bp5) / 2, 0.0005);
			bound.Name.GivenName = Xlator.XI("be91bb56-61e0-455b-9a17-f98437806943", "Nedre högra sida");
			d0 = p.Descr.BlockMapping[block0].BoundMapping[bound];
			d0.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			d0.Handling = bh1;
			bh1.RefManager.Attach(d0);
			// bp3–bp4, bp3–bp9 and bp9–bp10 are also edges of block2's outline. On block0's side
			// they get bh4, like its upper right and top faces.
			bound = block0.FindBound((bp3 + bp4) / 2, 0.0005);
			bound.Name.GivenName = Xlator.XI("3a9ba9e4-3441-42d9-8739-2aac5fdd46f8", "Nedre insida");
			d0 = p.Descr.BlockMapping[block0].BoundMapping[bound];
			d0.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			d0.Handling = bh4;
			bh4.RefManager.Attach(d0);
			bound = block0.FindBound((bp3 + bp9) / 2, 0.0005);
			bound.Name.GivenName = Xlator.XI("e977539d-380e-4071-a8be-17b5ce43aed8", "Vertikal insida");
			d0 = p.Descr.BlockMapping[block0].BoundMapping[bound];
			d0.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			d0.Handling = bh4;
			bh4.RefManager.Attach(d0);
			bound = block0.FindBound((bp9 + bp10) / 2, 0.0005);
			bound.Name.GivenName = Xlator.XI("a9904bfd-e6d3-4ad0-8231-ed4a87c76e26", "Övre insida");
			d0 = p.Descr.BlockMapping[block0].BoundMapping[bound];
			d0.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			d0.Handling = bh4;
			bh4.RefManager.Attach(d0);
			bound = block0.FindBound((bp10 + bp13) / 2, 0.0005);
			bound.Name.GivenName = Xlator.XI("aa6bc0e0-148d-4c8f-901d-a438af89ff51", "Övre högra sida");
			d0 = p.Descr.BlockMapping[block0].BoundMapping[bound];
			d0.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			d0.Handling = bh4;
			bh4.RefManager.Attach(d0);
			bound = block0.FindBound((bp12 + bp13) / 2, 0.0005);
			bound.Name.GivenName = Xlator.XI("4b764d4f-d671-4f8e-a918-ca4c8ea73189", "Ovansida");
			d0 = p.Descr.BlockMapping[block0].BoundMapping[bound];
			d0.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			d0.Handling = bh4;
			bh4.RefManager.Attach(d0);
			// The left side is the only edge given bh3. Eight of block0's nine edges get a
			// handling; bp4–bp5, which block0 shares with block1, is not looked up in either
			// block.
			bound = block0.FindBound((bp1 + bp12) / 2, 0.0005);
			bound.Name.GivenName = Xlator.XI("47b95f7a-45b0-43ed-b8b8-46300acc681c", "Vänstra sida");
			d0 = p.Descr.BlockMapping[block0].BoundMapping[bound];
			d0.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			d0.Handling = bh3;
			bh3.RefManager.Attach(d0);
			// Plattbärlag
			bound = block1.FindBound((bp6 + bp8) / 2, 0.0005);
			bound.Name.GivenName = Xlator.XI("bb868529-f040-4d4b-920c-ee5179bc806b", "Höger snitt");
			// The lookup reuses the variable bound, so the cut named just above is not otherwise
			// referenced again.
			bound = block1.FindBound((bp5 + bp6) / 2, 0.0005);
			// block1's underside gets bh1, like block0's underside and lower right side, so the
			// same bottom handling spans both blocks.
			bound.Name.GivenName = Xlator.XI("f11df8ec-d662-4884-ab2a-84de6e0094fd", "Undersida");
			d0 = p.Descr.BlockMapping[block1].BoundMapping[bound];
			d0.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			d0.Handling = bh1;
			bh1.RefManager.Attach(d0);
			// block1's left side and top (bp4–bp7 and bp7–bp8) are the two edges it shares with
			// block2; here they get bh4.
			bound = block1.FindBound((bp4 + bp7) / 2, 0.0005);
			bound.Name.GivenName = Xlator.XI("5d83d779-b637-43d6-833a-d2fd7f246051", "Vänster sida");
			d0 = p.Descr.BlockMapping[block1].BoundMapping[bound];
			d0.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			d0.Handling = bh4;
			bh4.RefManager.Attach(d0);
			bound = block1.FindBound((bp7 + bp8) / 2, 0.0005);
			bound.Name.GivenName = Xlator.XI("8049e5b4-c0c0-4f5b-bdde-c47631ffa828", "Ovansida");
			d0 = p.Descr.BlockMapping[block1].BoundMapping[bound];
			d0.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			d0.Handling = bh4;
			bh4.RefManager.Attach(d0);
			// Pågjutning
			bound = block2.FindBound((bp8 + bp11) / 2, 0.0005);
			// As with block1's cut at bp6–bp8, block2's right cut only receives a name and no
			// BoundMapping settings.
			bound.Name.GivenName = Xlator.XI("2df35bac-760b-4e19-ace0-eee061b7962a", "Höger snitt");
			bound = block2.FindBound((bp10 + bp11) / 2, 0.0005);
			// The top edge bp10–bp11 is the only edge given bh2. block2's edges shared with the
			// other blocks are not configured on block2's side.
			bound.Name.GivenName = Xlator.XI("0ddb702f-b6e0-4b1f-986a-b7fc49d97d0d", "Ovansida");
			d0 = p.Descr.BlockMapping[block2].BoundMapping[bound];
			d0.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			d0.Handling = bh2;
			bh2.RefManager.Attach(d0);
			((CDAbsBound)p.Descr.BlockMapping[block2].MovingBound).Handling = bh0;
			bh0.RefManager.Attach((CDAbsBound)p.Descr.BlockMapping[block2].MovingBound);

			// Kolla filler och se om Problem.Filling ska förändras
			p.Descr.RecalcFilling();
			// These checks follow all block, bound and handling assignments, so they work on the
			// finished description. The mesh analysis after them likewise sees every block and
			// bound.
			p.Descr.CheckBoundVisibility(false);

			// Kolla meshstorleker
			p.MeshSize.Analyze(p.Descr);

			// Diagram
			p.Results.AddDiagDef(new RSMeshDiagDef());
			// In all, 16 diagram definitions are added: four with no arguments, three animated
			// colour maps, three block curve diagrams and six channel diagrams.
			p.Results.AddDiagDef(new RSEventListDef());
			p.Results.AddDiagDef(new RSEarlyFreezingMapDef());
			p.Results.AddDiagDef(new RSTMaxExceededMapDef());
			// The three colour maps share the same text but have different identifiers. They
			// differ only in result value type (Temperature, Maturity, Strength), and all use the
			// Heat source.
			p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("80b70285-14a6-4cfa-a78f-25b2df845254", "Animerad färgkarta"),
				RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat));
			p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("a1f6b96b-c8b6-4e39-a3c3-e31d36a691e2", "Animerad färgkarta"),
				RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat));
			p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("a5807537-11bf-4662-a1ee-9e423448c6e3", "Animerad färgkarta"),
				RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat));
			// rscd0 is reused: each definition is filled, passed to AddDiagDef, and then replaced
			// by a new object, so later ListDefs.Add calls never change a diagram already added.
			// The temperature diagram holds min, max and average for block2 and block1, six curves
			// in all.
			RSCurveDiagDef rscd0 = new RSCurveDiagDef(Xlator.XI("5a35524d-4976-44ca-b212-e7b937b24712", "Blockens min/max/medel"), 
				RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
			rscd0.ListDefs.Add(new RSBlockCurveDef(block2, RSMinMaxAveEnum.Min));
			rscd0.ListDefs.Add(new RSBlockCurveDef(block2, RSMinMaxAveEnum.Max));
			rscd0.ListDefs.Add(new RSBlockCurveDef(block2, RSMinMaxAveEnum.Ave));
			rscd0.ListDefs.Add(new RSBlockCurveDef(block1, RSMinMaxAveEnum.Min));
			rscd0.ListDefs.Add(new RSBlockCurveDef(block1, RSMinMaxAveEnum.Max));
			rscd0.ListDefs.Add(new RSBlockCurveDef(block1, RSMinMaxAveEnum.Ave));
			p.Results.AddDiagDef(rscd0);
			rscd0 = new RSCurveDiagDef(Xlator.XI("717638a3-0200-4ad7-bddd-a9bf5722a822", "Blockens min/max/medel"),
				RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
			// The maturity and strength block diagrams cover block2 alone, three curves each;
			// block0 is never plotted.
			rscd0.ListDefs.Add(new RSBlockCurveDef(block2, RSMinMaxAveEnum.Min));
			rscd0.ListDefs.Add(new RSBlockCurveDef(block2, RSMinMaxAveEnum.Max));
			rscd0.ListDefs.Add(new RSBlockCurveDef(block2, RSMinMaxAveEnum.Ave));
			p.Results.AddDiagDef(rscd0);
			rscd0 = new RSCurveDiagDef(Xlator.XI("233cf543-840b-4ec7-ac46-ae67bc5ecc54", "Blockens min/max/medel"),
				RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
			rscd0.ListDefs.Add(new RSBlockCurveDef(block2, RSMinMaxAveEnum.Min));
			rscd0.ListDefs.Add(new RSBlockCurveDef(block2, RSMinMaxAveEnum.Max));
			rscd0.ListDefs.Add(new RSBlockCurveDef(block2, RSMinMaxAveEnum.Ave));
			p.Results.AddDiagDef(rscd0);
			rscd0 = new RSCurveDiagDef(Xlator.XI("ac79ef13-1fbd-45a6-b13c-e1f412970712", "Mätdata jmf. simulering hörnet"),
				RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
			// Each positioned channel appears twice, once with false and once with true. This
			// corner diagram therefore holds 6 × 2 + 1 = 13 curves, the last being mch9 with false
			// only.
			rscd0.ListDefs.Add(new RSChannelCurveDef(mch0, false));
			rscd0.ListDefs.Add(new RSChannelCurveDef(mch0, true));
			rscd0.ListDefs.Add(new RSChannelCurveDef(mch1, false));
			rscd0.ListDefs.Add(new RSChannelCurveDef(mch1, true));
			rscd0.ListDefs.Add(new RSChannelCurveDef(mch2, false));
			rscd0.ListDefs.Add(new RSChannelCurveDef(mch2, true));
			rscd0.ListDefs.Add(new RSChannelCurveDef(mch3, false));
			rscd0.ListDefs.Add(new RSChannelCurveDef(mch3, true));
			rscd0.ListDefs.Add(new RSChannelCurveDef(mch4, false));
			rscd0.ListDefs.Add(new RSChannelCurveDef(mch4, true));
			rscd0.ListDefs.Add(new RSChannelCurveDef(mch5, false));
			rscd0.ListDefs.Add(new RSChannelCurveDef(mch5, true));
			rscd0.ListDefs.Add(new RSChannelCurveDef(mch9, false));
			p.Results.AddDiagDef(rscd0);
			rscd0 = new RSCurveDiagDef(Xlator.XI("d0913a15-b9bb-4c17-a534-1fe0c2d90c34", "Mätdata jmf. simulering höger snitt"),
				RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
			// The right-cut group uses mch6 to mch8 with both flags plus mch9, giving 3 × 2 + 1 =
			// 7 curves.
			rscd0.ListDefs.Add(new RSChannelCurveDef(mch6, false));
			rscd0.ListDefs.Add(new RSChannelCurveDef(mch6, true));
			rscd0.ListDefs.Add(new RSChannelCurveDef(mch7, false));
			rscd0.ListDefs.Add(new RSChannelCurveDef(mch7, true));
			rscd0.ListDefs.Add(new RSChannelCurveDef(mch8, false));
			rscd0.ListDefs.Add(new RSChannelCurveDef(mch8, true));
			rscd0.ListDefs.Add(new RSChannelCurveDef(mch9, false));
			p.Results.AddDiagDef(rscd0);
			rscd0 = new RSCurveDiagDef(Xlator.XI("60122633-04e9-4c65-aaea-a8bcaf1ae08d", "Mätdata jmf. simulering hörnet"),
				RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
			// The maturity channel diagrams leave out mch9, giving 12 curves for the corner and 6
			// for the right cut.
			rscd0.ListDefs.Add(new RSChannelCurveDef(mch0, false));
			rscd0.ListDefs.Add(new RSChannelCurveDef(mch0, true));
			rscd0.ListDefs.Add(new RSChannelCurveDef(mch1, false));
			rscd0.ListDefs.Add(new RSChannelCurveDef(mch1, true));
			rscd0.ListDefs.Add(new RSChannelCurveDef(mch2, false));
			rscd0.ListDefs.Add(new RSChannelCurveDef(mch2, true));
			rscd0.ListDefs.Add(new RSChannelCurveDef(mch3, false));
			rscd0.ListDefs.Add(new RSChannelCurveDef(mch3, true));
			rscd0.ListDefs.Add(new RSChannelCurveDef(mch4, false));
			rscd0.ListDefs.Add(new RSChannelCurveDef(mch4, true));
			rscd0.ListDefs.Add(new RSChannelCurveDef(mch5, false));
			rscd0.ListDefs.Add(new RSChannelCurveDef(mch5, true));
			p.Results.AddDiagDef(rscd0);
			rscd0 = new RSCurveDiagDef(Xlator.XI("5561b5e9-2f37-4bc7-bdd2-58449838acf6", "Mätdata jmf. simulering höger snitt"),
				RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
			rscd0.ListDefs.Add(new RSChannelCurveDef(mch6, false));
			rscd0.ListDefs.Add(new RSChannelCurveDef(mch6, true));
			rscd0.ListDefs.Add(new RSChannelCurveDef(mch7, false));
			rscd0.ListDefs.Add(new RSChannelCurveDef(mch7, true));
			rscd0.ListDefs.Add(new RSChannelCurveDef(mch8, false));
			rscd0.ListDefs.Add(new RSChannelCurveDef(mch8, true));
			p.Results.AddDiagDef(rscd0);
			rscd0 = new RSCurveDiagDef(Xlator.XI("d71ae96c-5b79-40fd-bb56-d0f1a15d801e", "Mätdata jmf. simulering hörnet"),
				RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
			// The strength diagrams repeat the maturity channel lists exactly, so each of the two
			// channel groups is shown for Temperature, Maturity and Strength.
			rscd0.ListDefs.Add(new RSChannelCurveDef(mch0, false));
			rscd0.ListDefs.Add(new RSChannelCurveDef(mch0, true));
			rscd0.ListDefs.Add(new RSChannelCurveDef(mch1, false));
			rscd0.ListDefs.Add(new RSChannelCurveDef(mch1, true));
			rscd0.ListDefs.Add(new RSChannelCurveDef(mch2, false));
			rscd0.ListDefs.Add(new RSChannelCurveDef(mch2, true));
			rscd0.ListDefs.Add(new RSChannelCurveDef(mch3, false));
			rscd0.ListDefs.Add(new RSChannelCurveDef(mch3, true));
			rscd0.ListDefs.Add(new RSChannelCurveDef(mch4, false));
			rscd0.ListDefs.Add(new RSChannelCurveDef(mch4, true));
			rscd0.ListDefs.Add(new RSChannelCurveDef(mch5, false));
			rscd0.ListDefs.Add(new RSChannelCurveDef(mch5, true));
			p.Results.AddDiagDef(rscd0);
			rscd0 = new RSCurveDiagDef(Xlator.XI("3faf7ded-a8f6-41f4-870a-38ef07beb1f8", "Mätdata jmf. simulering höger snitt"),
				RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
			rscd0.ListDefs.Add(new RSChannelCurveDef(mch6, false));
			rscd0.ListDefs.Add(new RSChannelCurveDef(mch6, true));
			rscd0.ListDefs.Add(new RSChannelCurveDef(mch7, false));
			rscd0.ListDefs.Add(new RSChannelCurveDef(mch7, true));
			rscd0.ListDefs.Add(new RSChannelCurveDef(mch8, false));
			rscd0.ListDefs.Add(new RSChannelCurveDef(mch8, true));
			p.Results.AddDiagDef(rscd0);
		}
	}
}

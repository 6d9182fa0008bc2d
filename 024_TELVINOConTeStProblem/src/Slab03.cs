/*
 * Builds a complete two-block casting problem inside a TELVINOProblem2D. It registers description
 * items, lays out eight named base points and two polygon blocks on them, and assigns block and
 * boundary handlings. It then places measurement channels and adds result diagram definitions.
 * Each time a handling is stored on a holder, the holder is also registered with that handling's
 * RefManager (or a boundary's CopyRefManager), so both sides of each link are set together. Steps
 * depend on order: list indices 0 and 1 assume the insertion order above them, and the
 * recalculation and mesh analysis run only after every block and bound is wired.
 */
using System.Collections.Generic;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.StructureGeometry;

namespace TELVINO.ConTeSt.Problem
{
	/// <summary>
	/// Holds one setup routine and keeps no state of its own, so Init is the only entry point.
	/// </summary>
	public static class Slab03
	{
		/// <summary>
		/// Fills p in place and returns nothing. It only adds to p's lists, so if p already holds
		/// items, indices such as ListWeather[0] and ListBlockHandling[0] point at whatever was
		/// there first rather than at the items added here.
		/// </summary>
		public static void Init(TELVINOProblem2D p)
		{
			// One cable handling and one hole handling are registered; nothing else in this method
			// refers to them.
			p.Descr.ListCableHandling.Add(new CDCableHandling(Xlator.XI("648d863f-7cfb-4d0a-860d-8bb7f2a3332b", "Kabelhantering1")));
			p.Descr.ListHoleHandling.Add(new CDHoleHandling(Xlator.XI("22f6ce56-1126-4d51-98f3-b7775a4f67fa", "Rörhantering1")));
			// The weather takes p.IsMoist at construction and must be added before the boundary
			// handlings, because each of them reads ListWeather[0].
			p.Descr.ListWeather.Add(new CDWeather(Xlator.XI("a67506fb-8b64-429a-8984-e9b8bf53b2b3", "Vädret"), p.IsMoist));

			// hmo is attached near the end to bl2's MovingBound rather than to a fixed edge;
			// TempDiff is set to 5, with no unit shown here.
			var hmo = new CDBdHMoving(Xlator.XI("91f12f5b-fc8a-4249-9308-2cbd913235de", "Rörlig gjutrand"));
			hmo.TempDiff = 5;
			p.Descr.ListBoundHandling.Add(hmo);
			// Each boundary handling follows the same three steps: set Weather, register the
			// handling with the weather's RefManager, then add it to ListBoundHandling. The extra
			// constructor flags are passed as false throughout.
			var bot = new CDBdHBottomYC(Xlator.XI("9bd4aece-e5f7-4e56-aa25-12ee087a6958", "Undersida ung betong"), false);
			bot.Weather = p.Descr.ListWeather[0];
			p.Descr.ListWeather[0].RefManager.Attach(bot);
			p.Descr.ListBoundHandling.Add(bot);
			var top = new CDBdHTopYCGlatt(Xlator.XI("ac78648c-619f-4341-be54-30881e4bd55d", "Ovansida ung betong"), false);
			top.Weather = p.Descr.ListWeather[0];
			p.Descr.ListWeather[0].RefManager.Attach(top);
			p.Descr.ListBoundHandling.Add(top);
			var vert = new CDBdHVerticalYC(Xlator.XI("f383fb86-f18b-465e-891b-9cf35098e490", "Vertikal sida ung betong"), false, false);
			vert.Weather = p.Descr.ListWeather[0];
			p.Descr.ListWeather[0].RefManager.Attach(vert);
			p.Descr.ListBoundHandling.Add(vert);
			// left and right share the CDBdHVertical type but are separate objects, so each side
			// of bl can be changed on its own.
			var left = new CDBdHVertical(Xlator.XI("97976312-9717-46e5-9cd6-f25ded7c99cc", "Vänster sida gammal betong"), false);
			left.Weather = p.Descr.ListWeather[0];
			p.Descr.ListWeather[0].RefManager.Attach(left);
			p.Descr.ListBoundHandling.Add(left);
			var right = new CDBdHVertical(Xlator.XI("d4ffbdbf-560a-4104-93f4-e884668363db", "Höger sida gammal betong"), false);
			right.Weather = p.Descr.ListWeather[0];
			p.Descr.ListWeather[0].RefManager.Attach(right);
			p.Descr.ListBoundHandling.Add(right);
			var oldTop = new CDBdHTopYC(Xlator.XI("8e482c2b-b29c-4517-95b6-6b8d12574632", "Ovansida gammal betong"), false);
			oldTop.Weather = p.Descr.ListWeather[0];
			p.Descr.ListWeather[0].RefManager.Attach(oldTop);
			p.Descr.ListBoundHandling.Add(oldTop);
			// Index 0 is the old-concrete handling and index 1 the young-concrete handling; the
			// block setup below picks them by these indices.
			p.Descr.ListBlockHandling.Add(new CDBlHOldConcrete(Xlator.XI("a06bb3c5-8674-4de4-a59c-e3000c20f191", "Gammal betong"), CDSimTypeEnum.Temp));
			p.Descr.ListBlockHandling.Add(new CDBlHYoungConcrete(Xlator.XI("fcf64bd8-4354-4027-9d6e-baf036769f1f", "Ung betong"), CDSimTypeEnum.Temp));

			// The size manager must be set before any base point is added, since every
			// AddBasePoint call receives it along with the coordinate names. In each point name
			// the digits are the name indices minus one, e.g. p12 is (x2, y3) and p00 is (x1, y1).
			p.Geo.SizeManager = new SGSMSlab03();
			var p00 = p.Geo.AddBasePoint("x1", "y1", p.Geo.SizeManager);
			var p10 = p.Geo.AddBasePoint("x2", "y1", p.Geo.SizeManager);
			var p01 = p.Geo.AddBasePoint("x1", "y2", p.Geo.SizeManager);
			var p02 = p.Geo.AddBasePoint("x1", "y3", p.Geo.SizeManager);
			var p12 = p.Geo.AddBasePoint("x2", "y3", p.Geo.SizeManager);
			var p22 = p.Geo.AddBasePoint("x3", "y3", p.Geo.SizeManager);
			var p03 = p.Geo.AddBasePoint("x1", "y4", p.Geo.SizeManager);
			var p23 = p.Geo.AddBasePoint("x3", "y4", p.Geo.SizeManager);
			// bl is a five-point outline; p01 splits its left side into two edges (x1 from y1 to
			// y2 and from y2 to y3), so the lower part can take a normal handling and the upper
			// part can copy bl2's boundary.
			var bl = p.AddBlock(new List<SGPoint>() { p00, p10, p12, p02, p01 });
			bl.Name.GivenName = Xlator.XI("f0de6ba6-d66d-4c95-84f9-ae005c8b01fa", "Vägg");
			// The BlockMapping entry for bl is used right after AddBlock. It is flagged as not
			// young, given the old-concrete handling and registered with it.
			p.Descr.BlockMapping[bl].IsYoungConcrete = false;
			p.Descr.BlockMapping[bl].Handling = p.Descr.ListBlockHandling[0];
			p.Descr.BlockMapping[bl].Handling.RefManager.Attach(p.Descr.BlockMapping[bl]);
			// bl2's lower side runs along y3 and is split at p12: the edge p02-p12 coincides with
			// bl's top edge, and the edge p12-p22 runs on to x3.
			var bl2 = p.AddBlock(new List<SGPoint>() { p02, p12, p22, p23, p03 });
			bl2.Name.GivenName = Xlator.XI("c9b5fa85-3754-4e8d-9d5f-2558080ff61b", "Bjälklag");
			p.Descr.BlockMapping[bl2].IsYoungConcrete = true;
			p.Descr.BlockMapping[bl2].Handling = p.Descr.ListBlockHandling[1];
			p.Descr.BlockMapping[bl2].Handling.RefManager.Attach(p.Descr.BlockMapping[bl2]);

			// Ten positioned channels are placed by pairs of measurement-point names (mx1..mx4,
			// my1..my3). ch to ch7 and ch8 to ch10 feed separate diagram groups below.
			var ch = p.AddChannel("mx1", "my1", Xlator.XI("f5bd4149-c79b-49e3-815b-ae8cccf3bc57", "Hörnet nedre yttre ung betong"));
			var ch2 = p.AddChannel("mx2", "my1", Xlator.XI("28515deb-c5cc-40fc-a5fd-c51d99adcd1e", "Hörnet nedre mitten ung betong"));
			var ch3 = p.AddChannel("mx3", "my1", Xlator.XI("d83f232d-8455-4c65-a8b2-cfe6d1b8dbbc", "Hörnet nedre inre ung betong"));
			var ch4 = p.AddChannel("mx1", "my3", Xlator.XI("dc85705a-e6ec-40b2-ba76-140e6682a7b6", "Hörnet mittsnitt yttre ung betong"));
			var ch5 = p.AddChannel("mx2", "my2", Xlator.XI("d2df81f6-96b1-4045-b42e-c427e6f17416", "Hörnet mittsnitt mitten ung betong"));
			var ch6 = p.AddChannel("mx3", "my3", Xlator.XI("05cf084f-4d78-4152-b41c-eccb42c7a26e", "Hörnet inre snitt överst ung betong"));
			var ch7 = p.AddChannel("mx3", "my2", Xlator.XI("0fd53b47-f00d-4f41-83de-46383db8bfad", "Hörnet inre snitt mitten ung betong"));
			var ch8 = p.AddChannel("mx4", "my3", Xlator.XI("e7d396e4-2e86-4bb3-b82a-b19131e73c17", "Inre snitt överst ung betong"));
			var ch9 = p.AddChannel("mx4", "my2", Xlator.XI("669ae6ed-2c43-4f6e-9027-c90641a13f02", "Inre snitt mitten ung betong"));
			var ch10 = p.AddChannel("mx4", "my1", Xlator.XI("757a0de5-86c3-4335-8e68-ca9e457111bd", "Inre snitt underst ung betong"));
			// ch11 is an air channel with no position and only appears in the temperature
			// comparison diagrams, with a single curve.
			var ch11 = p.AddChannel(SGMeasurementChannel.TypeEnum.Air, Xlator.XI("0a7b5b11-33e2-4a3b-9aeb-653612bafb55", "Luft"));

			// Edges are located by their midpoint, e.g. (p00 + p10) / 2 for bl's bottom, with a
			// search tolerance of 0.0005. This bottom edge only gets a name; its BoundMapping
			// entry stays as AddBlock created it.
			var bou = bl.FindBound((p00 + p10) / 2, 0.0005);
			bou.Name.GivenName = Xlator.XI("43a5cd1b-406a-43db-a416-78df49f5d518", "Undersida");

			bou = bl.FindBound((p10 + p12) / 2, 0.0005);
			bou.Name.GivenName = Xlator.XI("da0556ab-c55b-428b-b40a-ef436b60b218", "Höger sida");
			// Each configured bound follows a fixed pattern: fetch the block's BoundMapping entry
			// for the found edge, set BoundType, assign the handling, then register the entry with
			// that handling's RefManager.
			var bd = p.Descr.BlockMapping[bl].BoundMapping[bou];
			bd.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			bd.Handling = right;
			right.RefManager.Attach(bd);
			bou = bl.FindBound((p00 + p01) / 2, 0.0005);
			bou.Name.GivenName = Xlator.XI("be388fbe-9b0e-4162-90a3-a1d0a7692a7f", "Vänster sida nedre del");
			bd = p.Descr.BlockMapping[bl].BoundMapping[bou];
			bd.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			bd.Handling = left;
			left.RefManager.Attach(bd);
			bou = bl.FindBound((p01 + p02) / 2, 0.0005);
			bou.Name.GivenName = Xlator.XI("cf50abf3-bc88-4c11-b036-919eedf1c50c", "Vänster sida övre del");
			bd = p.Descr.BlockMapping[bl].BoundMapping[bou];
			// This upper left edge of bl gets no handling of its own. As COPY, it points at bl2's
			// left boundary (midpoint of p02 and p03) and is registered in that boundary's
			// CopyRefManager. That target is the same edge that receives vert further down.
			bd.BoundType = CDBlockBound.BoundTypeType.COPY;
			var bbd = p.Descr.BlockMapping[bl2].BoundMapping[bl2.FindBound((p02 + p03) / 2, 0.0005)];
			bd.CopyBoundary = bbd;
			bbd.CopyRefManager.Attach(bd);
			// bl's top edge p02-p12 is the edge that coincides with part of bl2's lower side; it
			// receives oldTop.
			bou = bl.FindBound((p02 + p12) / 2, 0.0005);
			bou.Name.GivenName = Xlator.XI("5282756d-964f-400e-9b92-1d94caa95194", "Ovansida");
			bd = p.Descr.BlockMapping[bl].BoundMapping[bou];
			bd.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			bd.Handling = oldTop;
			oldTop.RefManager.Attach(bd);

			// Found by the same midpoint used for the copy target above, so the name and the vert
			// handling land on the boundary that bl's upper left edge copies.
			bou = bl2.FindBound((p02 + p03) / 2, 0.0005);
			bou.Name.GivenName = Xlator.XI("6f170c09-054e-486b-b44f-2dd7652c57bc", "Vänster sida ung betong");
			bd = p.Descr.BlockMapping[bl2].BoundMapping[bou];
			bd.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			bd.Handling = vert;
			vert.RefManager.Attach(bd);
			// Only the p12-p22 part of bl2's lower side gets bot; the p02-p12 part is the edge
			// that coincides with bl's top.
			bou = bl2.FindBound((p12 + p22) / 2, 0.0005);
			bou.Name.GivenName = Xlator.XI("495b9415-8bc6-4292-82d7-ecef4373b5d4", "Undersida ung betong");
			bd = p.Descr.BlockMapping[bl2].BoundMapping[bou];
			bd.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			bd.Handling = bot;
			bot.RefManager.Attach(bd);
			// bl2's right edge p22-p23 is only named, like bl's bottom edge.
			bou = bl2.FindBound((p22 + p23) / 2, 0.0005);
			bou.Name.GivenName = Xlator.XI("a2f843eb-7fa0-4e21-a816-c9d124c31662", "Höger sida");
			bou = bl2.FindBound((p03 + p23) / 2, 0.0005);
			bou.Name.GivenName = Xlator.XI("5479f4e9-fd16-4556-9342-93e3c78cd611", "Ovansida ung betong");
			bd = p.Descr.BlockMapping[bl2].BoundMapping[bou];
			bd.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			bd.Handling = top;
			top.RefManager.Attach(bd);

			// The moving bound is set directly on bl2's mapping instead of being found through an
			// edge midpoint.
			p.Descr.BlockMapping[bl2].MovingBound.Handling = hmo;
			hmo.RefManager.Attach(p.Descr.BlockMapping[bl2].MovingBound);

			// These three calls come after every block, bound and handling is set, so they see the
			// finished description; MeshSize.Analyze takes p.Descr as its input.
			p.Descr.RecalcFilling();
			p.Descr.CheckBoundVisibility(false);
			p.MeshSize.Analyze(p.Descr);
			// Result definitions are added in a fixed order: four map-type definitions, then three
			// animated colour maps for temperature, maturity and strength, then the curve
			// diagrams.
			p.Results.AddDiagDef(new RSMeshDiagDef());
			p.Results.AddDiagDef(new RSEventListDef());
			p.Results.AddDiagDef(new RSEarlyFreezingMapDef());
			p.Results.AddDiagDef(new RSTMaxExceededMapDef());
			p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("4255fc86-ab6e-47f1-b247-83c5a46b1216", "Animerad färgkarta"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat));
			p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("7ebabbcc-1337-4716-ac23-a831a894088b", "Animerad färgkarta"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat));
			p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("9ab15172-55de-4fa7-8cf8-784a39979e28", "Animerad färgkarta"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat));
			// The temperature block-curve diagram holds min, max and average for both blocks, six
			// curves in all; the maturity and strength versions below cover only bl2.
			var rd = new RSCurveDiagDef(Xlator.XI("40b8c022-9c44-4950-89cb-e5c31eb292c8", "Blockens min/max/medel"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
			rd.ListDefs.Add(new RSBlockCurveDef(bl2, RSMinMaxAveEnum.Min));
			rd.ListDefs.Add(new RSBlockCurveDef(bl2, RSMinMaxAveEnum.Max));
			rd.ListDefs.Add(new RSBlockCurveDef(bl2, RSMinMaxAveEnum.Ave));
			rd.ListDefs.Add(new RSBlockCurveDef(bl, RSMinMaxAveEnum.Min));
			rd.ListDefs.Add(new RSBlockCurveDef(bl, RSMinMaxAveEnum.Max));
			rd.ListDefs.Add(new RSBlockCurveDef(bl, RSMinMaxAveEnum.Ave));
			p.Results.AddDiagDef(rd);
			rd = new RSCurveDiagDef(Xlator.XI("0d770b08-7a3f-4fc3-8df2-f96de52845a2", "Blockens min/max/medel"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
			rd.ListDefs.Add(new RSBlockCurveDef(bl2, RSMinMaxAveEnum.Min));
			rd.ListDefs.Add(new RSBlockCurveDef(bl2, RSMinMaxAveEnum.Max));
			rd.ListDefs.Add(new RSBlockCurveDef(bl2, RSMinMaxAveEnum.Ave));
			p.Results.AddDiagDef(rd);
			rd = new RSCurveDiagDef(Xlator.XI("0f3ebfda-5d5c-4ec2-a8a5-1e42986d8db9", "Blockens min/max/medel"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
			rd.ListDefs.Add(new RSBlockCurveDef(bl2, RSMinMaxAveEnum.Min));
			rd.ListDefs.Add(new RSBlockCurveDef(bl2, RSMinMaxAveEnum.Max));
			rd.ListDefs.Add(new RSBlockCurveDef(bl2, RSMinMaxAveEnum.Ave));
			p.Results.AddDiagDef(rd);
			// Each channel gets two curves, one built with false and one with true, so ch to ch7
			// give fourteen curves; ch11 adds a fifteenth in this temperature diagram.
			rd = new RSCurveDiagDef(Xlator.XI("f9ea465a-7d15-4eee-966c-27d1847f8965", "Mätdata jmf. simulering hörnet"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
			rd.ListDefs.Add(new RSChannelCurveDef(ch, false));
			rd.ListDefs.Add(new RSChannelCurveDef(ch, true));
			rd.ListDefs.Add(new RSChannelCurveDef(ch2, false));
			rd.ListDefs.Add(new RSChannelCurveDef(ch2, true));
			rd.ListDefs.Add(new RSChannelCurveDef(ch3, false));
			rd.ListDefs.Add(new RSChannelCurveDef(ch3, true));
			rd.ListDefs.Add(new RSChannelCurveDef(ch4, false));
			rd.ListDefs.Add(new RSChannelCurveDef(ch4, true));
			rd.ListDefs.Add(new RSChannelCurveDef(ch5, false));
			rd.ListDefs.Add(new RSChannelCurveDef(ch5, true));
			rd.ListDefs.Add(new RSChannelCurveDef(ch6, false));
			rd.ListDefs.Add(new RSChannelCurveDef(ch6, true));
			rd.ListDefs.Add(new RSChannelCurveDef(ch7, false));
			rd.ListDefs.Add(new RSChannelCurveDef(ch7, true));
			rd.ListDefs.Add(new RSChannelCurveDef(ch11, false));
			p.Results.AddDiagDef(rd);
			// The ch8 to ch10 group gives six paired curves, plus ch11 as a seventh in this
			// temperature version only.
			rd = new RSCurveDiagDef(Xlator.XI("b615d385-ab77-4dbf-8065-7f1d711e6161", "Mätdata jmf. simulering inre snittet"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
			rd.ListDefs.Add(new RSChannelCurveDef(ch8, false));
			rd.ListDefs.Add(new RSChannelCurveDef(ch8, true));
			rd.ListDefs.Add(new RSChannelCurveDef(ch9, false));
			rd.ListDefs.Add(new RSChannelCurveDef(ch9, true));
			rd.ListDefs.Add(new RSChannelCurveDef(ch10, false));
			rd.ListDefs.Add(new RSChannelCurveDef(ch10, true));
			rd.ListDefs.Add(new RSChannelCurveDef(ch11, false));
			p.Results.AddDiagDef(rd);
			// The maturity diagrams repeat both channel groups with the same false/true pairing
			// but leave out ch11.
			rd = new RSCurveDiagDef(Xlator.XI("35fbf07c-3b13-4c47-a25d-9334e803dfc9", "Mätdata jmf. simulering hörnet"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
			rd.ListDefs.Add(new RSChannelCurveDef(ch, false));
			rd.ListDefs.Add(new RSChannelCurveDef(ch, true));
			rd.ListDefs.Add(new RSChannelCurveDef(ch2, false));
			rd.ListDefs.Add(new RSChannelCurveDef(ch2, true));
			rd.ListDefs.Add(new RSChannelCurveDef(ch3, false));
			rd.ListDefs.Add(new RSChannelCurveDef(ch3, true));
			rd.ListDefs.Add(new RSChannelCurveDef(ch4, false));
			rd.ListDefs.Add(new RSChannelCurveDef(ch4, true));
			rd.ListDefs.Add(new RSChannelCurveDef(ch5, false));
			rd.ListDefs.Add(new RSChannelCurveDef(ch5, true));
			rd.ListDefs.Add(new RSChannelCurveDef(ch6, false));
			rd.ListDefs.Add(new RSChannelCurveDef(ch6, true));
			rd.ListDefs.Add(new RSChannelCurveDef(ch7, false));
			rd.ListDefs.Add(new RSChannelCurveDef(ch7, true));
			p.Results.AddDiagDef(rd);
			rd = new RSCurveDiagDef(Xlator.XI("435a389d-044d-4beb-9b2b-0a57764531da", "Mätdata jmf. simulering inre snittet"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
			rd.ListDefs.Add(new RSChannelCurveDef(ch8, false));
			rd.ListDefs.Add(new RSChannelCurveDef(ch8, true));
			rd.ListDefs.Add(new RSChannelCurveDef(ch9, false));
			rd.ListDefs.Add(new RSChannelCurveDef(ch9, true));
			rd.ListDefs.Add(new RSChannelCurveDef(ch10, false));
			rd.ListDefs.Add(new RSChannelCurveDef(ch10, true));
			p.Results.AddDiagDef(rd);
			// The strength diagrams close the list with the same two channel groups and pairing as
			// maturity, again without ch11.
			rd = new RSCurveDiagDef(Xlator.XI("bbc718a7-d50e-467b-ba80-78069a52f103", "Mätdata jmf. simulering hörnet"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
			rd.ListDefs.Add(new RSChannelCurveDef(ch, false));
			rd.ListDefs.Add(new RSChannelCurveDef(ch, true));
			rd.ListDefs.Add(new RSChannelCurveDef(ch2, false));
			rd.ListDefs.Add(new RSChannelCurveDef(ch2, true));
			rd.ListDefs.Add(new RSChannelCurveDef(ch3, false));
			rd.ListDefs.Add(new RSChannelCurveDef(ch3, true));
			rd.ListDefs.Add(new RSChannelCurveDef(ch4, false));
			rd.ListDefs.Add(new RSChannelCurveDef(ch4, true));
			rd.ListDefs.Add(new RSChannelCurveDef(ch5, false));
			rd.ListDefs.Add(new RSChannelCurveDef(ch5, true));
			rd.ListDefs.Add(new RSChannelCurveDef(ch6, false));
			rd.ListDefs.Add(new RSChannelCurveDef(ch6, true));
			rd.ListDefs.Add(new RSChannelCurveDef(ch7, false));
			rd.ListDefs.Add(new RSChannelCurveDef(ch7, true));
			p.Results.AddDiagDef(rd);
			rd = new RSCurveDiagDef(Xlator.XI("5c001e28-ddd3-44bc-991c-b7d30d40c56c", "Mätdata jmf. simulering inre snittet"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
			rd.ListDefs.Add(new RSChannelCurveDef(ch8, false));
			rd.ListDefs.Add(new RSChannelCurveDef(ch8, true));
			rd.ListDefs.Add(new RSChannelCurveDef(ch9, false));
			rd.ListDefs.Add(new RSChannelCurveDef(ch9, true));
			rd.ListDefs.Add(new RSChannelCurveDef(ch10, false));
			rd.ListDefs.Add(new RSChannelCurveDef(ch10, true));
			p.Results.AddDiagDef(rd);
		}
	}
}

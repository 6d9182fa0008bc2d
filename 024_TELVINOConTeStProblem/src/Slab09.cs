/*
 * Builds a complete two-dimensional casting problem in one pass: a new slab cast in two parts on
 * top of old concrete made up of a wall, a lower slab, two shell walls and a slab carrier. Init
 * fills p.Descr with handlings, then builds points and blocks, then gives the block edges names
 * and handlings, and finally registers measurement channels and result diagrams. Later steps look
 * handlings up by list index, so they must run in this order on a problem whose handling, weather
 * and block lists start empty. Every Handling or Weather assignment is paired with a
 * RefManager.Attach call on the object assigned.
 */
using System.Collections.Generic;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.GeneralComputation;
using TELVINO.ConTeSt.StructureGeometry;
using TELVINO.ConTeSt.Mesh;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.CastingDescription;

namespace TELVINO.ConTeSt.Problem
{
	/// <summary>Beskriver den slab-modell som används i ett projekt och i ett examensarbete.</summary>
	public static class Slab09
	{
		/// <summary>Initierar en 2D-dimensionerat projekt. </summary>
		public static void Init(TELVINOProblem2D p)
		{
			// Adds one cable handling, one hole handling and one weather. The weather gets
			// p.IsMoist. Each text passes through Xlator.XI together with its own key string.
			p.Descr.ListCableHandling.Add(new CDCableHandling(Xlator.XI("6aa1fee4-6375-469d-b3a0-2b5e664237bf","Kabelhantering1")));
			p.Descr.ListHoleHandling.Add(new CDHoleHandling(Xlator.XI("53f53784-f747-4143-83e7-0c8441148bfa","Rörhantering1")));
			// ListWeather[0] is read below as this weather, which holds only if ListWeather had no
			// entries before Init.
			p.Descr.ListWeather.Add(new CDWeather(Xlator.XI("f9f79e61-ed2e-4d5b-876e-769c68f82d87","Vädret"),p.IsMoist));


			// Hantering av rörliga ränder
			{
				// Becomes ListBoundHandling[0], the only bound handling given a TempDiff value
				// here. It is used for the moving bounds of the two young blocks, not for edges
				// found by FindBound, and is the only bound handling not linked to the weather.
				CDBdHMoving bd = new CDBdHMoving(Xlator.XI("8cdc4588-aa82-4557-9573-7120071fe503","Rörlig gjutrand"));
				bd.TempDiff = 5;
				p.Descr.ListBoundHandling.Add(bd);
			}

			// Hantering av nedre gammalbetong-randen
			{
				CDBdHBottom bd = new CDBdHBottom(Xlator.XI("ecc69f05-e657-42c4-b917-58a98e249ce5","Undersida gammal betong"),false);
				// Sets the handling's Weather and then registers the handling with that weather's
				// RefManager. Each of the seven weather-linked bound handlings repeats this pair.
				bd.Weather = p.Descr.ListWeather[0];
				p.Descr.ListWeather[0].RefManager.Attach(bd);
				p.Descr.ListBoundHandling.Add(bd);
			}


			// Hantering av ovre ungbetongrand med glatt avrand
			{
				// Becomes ListBoundHandling[2], used only for the top edge p20–p21 of the second
				// young block bl6.
				CDBdHTopYCGlatt bd = new CDBdHTopYCGlatt(Xlator.XI("20212484-21ac-416a-a006-bf74b6f66afd","Ovansida ung betong glättning"),false);
				bd.Weather = p.Descr.ListWeather[0];
				p.Descr.ListWeather[0].RefManager.Attach(bd);
				p.Descr.ListBoundHandling.Add(bd);
			}

			// Hantering av ovre ungbetongrand med grov avrand
			{
				// Becomes ListBoundHandling[3], used only for the top edge p11–p12 of the first
				// young block bl5.
				CDBdHTopYC bd = new CDBdHTopYC(Xlator.XI("f9ed2ff1-25de-4d3f-afc6-9fd4b9598340","Ovansida ung betong"),false);
				bd.Weather = p.Descr.ListWeather[0];
				p.Descr.ListWeather[0].RefManager.Attach(bd);
				p.Descr.ListBoundHandling.Add(bd);
			}

			// Hantering av vänstersidans randvillkor
			{
				// Becomes ListBoundHandling[4], used for the left edges of bl0, bl1 and bl2.
				// Together they form the outer left side of the old concrete.
				CDBdHVertical bd = new CDBdHVertical(Xlator.XI("0733614f-89c1-444c-9cdf-01e7353299c1","Vänster sida gammal betong"),false);
				bd.Weather = p.Descr.ListWeather[0];
				p.Descr.ListWeather[0].RefManager.Attach(bd);
				p.Descr.ListBoundHandling.Add(bd);
			}

			// Hantering av högersidans randvillkor
			{
				// Becomes ListBoundHandling[5], used for the right edge of bl0 and the right edge
				// p9–p15 of bl3.
				CDBdHVertical bd = new CDBdHVertical(Xlator.XI("fa36ce72-d578-4d3f-bb37-3b4b0a6a9394","Höger sida gammal betong"),false);
				bd.Weather = p.Descr.ListWeather[0];
				p.Descr.ListWeather[0].RefManager.Attach(bd);
				p.Descr.ListBoundHandling.Add(bd);
			}

			// Hantering av randvillkor mot inre av ok-balk
			{
				// Becomes ListBoundHandling[6], used for the edges of the shell blocks bl2 and bl3
				// that they share with the young blocks bl5 and bl6.
				CDBdHVertical bd = new CDBdHVertical(Xlator.XI("44039284-4b01-4ab2-8a78-4bff65e81b0d","Insida gammal betong"),false);
				bd.Weather = p.Descr.ListWeather[0];
				p.Descr.ListWeather[0].RefManager.Attach(bd);
				p.Descr.ListBoundHandling.Add(bd);
			}

			// Hantering av övre randvillkoret på gammalbetong
			{
				// Becomes ListBoundHandling[7], the most used bound handling. It covers the top
				// edges of bl1, bl2, bl3 and bl4, including edges that bl1, bl3 and bl4 share with
				// the young blocks.
				CDBdHTopYC bd = new CDBdHTopYC(Xlator.XI("585220a6-1783-4e0e-8085-545be33deda3","Ovansida gammal betong"),false);
				bd.Weather = p.Descr.ListWeather[0];
				p.Descr.ListWeather[0].RefManager.Attach(bd);
				p.Descr.ListBoundHandling.Add(bd);
			}


			// Hantering av gammalbetong
			{
				// Becomes ListBlockHandling[0]. It is shared by the wall bl0 and the lower slab
				// bl1.
				CDBlHOldConcrete old = new CDBlHOldConcrete(Xlator.XI("955e4691-cbdb-4b2b-9605-5f8a69071d83","Gammal betong vägg/nedre bjälklag"), CDSimTypeEnum.Temp);
				p.Descr.ListBlockHandling.Add(old);
			}			

			// Hantering av vanlig skalmur
			{
				// Becomes ListBlockHandling[1]. It is shared by the outer and inner shell blocks
				// bl2 and bl3.
				CDBlHOldConcrete old = new CDBlHOldConcrete(Xlator.XI("b210eb47-6f58-40e2-a679-aef0847f1625","Gammal betong skalmur"), CDSimTypeEnum.Temp);
				p.Descr.ListBlockHandling.Add(old);
			}
			
			// Hantering av plattbärlag
			{
				// Becomes ListBlockHandling[2]. Only the slab carrier bl4 uses it.
				CDBlHOldConcrete old = new CDBlHOldConcrete(Xlator.XI("a299da1d-e5ed-4cd6-a544-a53a8354c95a","Gammal betong plattbärlag"), CDSimTypeEnum.Temp);
				p.Descr.ListBlockHandling.Add(old);
			}

			// Hantering av ung betong
			{
				// Becomes ListBlockHandling[3], the only young-concrete handling. Both cast parts
				// bl5 and bl6 use it.
				CDBlHYoungConcrete young = new CDBlHYoungConcrete(Xlator.XI("5b6aeb46-daff-4f20-8422-3be57f37dd1f","Ung betong"), CDSimTypeEnum.Temp);
				p.Descr.ListBlockHandling.Add(young);
			}


			//Sätt storlek i projektet:
			p.Geo.SizeManager = new SGSMSlab09();

			// Bygg geometrin
			SGPoint p1 = p.Geo.AddBasePoint("x1","y1",p.Geo.SizeManager);
			// Coordinates are given as names that p.Geo.SizeManager resolves, so the size manager
			// must be set before the first AddBasePoint. Points that share a name share that
			// coordinate: p1 and p3 both use "x1", so the edge between them is vertical, and p1
			// and p2 both use "y1", so that edge is horizontal.
			SGPoint p2 = p.Geo.AddBasePoint("x2","y1",p.Geo.SizeManager);
			SGPoint p3 = p.Geo.AddBasePoint("x1","y2",p.Geo.SizeManager);
			SGPoint p4 = p.Geo.AddBasePoint("x2","y2",p.Geo.SizeManager);
			SGPoint p5 = p.Geo.AddBasePoint("x3","y2",p.Geo.SizeManager);
			// The points from p6 on use the "xx"/"yy" names. They link to the wall points only
			// through the blocks built below, for example p3–p6 as the left edge of bl1.
			SGPoint p6 = p.Geo.AddBasePoint("xx1","yy3",p.Geo.SizeManager);
			SGPoint p7 = p.Geo.AddBasePoint("xx2","yy3",p.Geo.SizeManager);
			SGPoint p8 = p.Geo.AddBasePoint("xx3","yy3",p.Geo.SizeManager);
			SGPoint p9 = p.Geo.AddBasePoint("xx4","yy3",p.Geo.SizeManager);
			SGPoint p10 = p.Geo.AddBasePoint("xx5","yy3",p.Geo.SizeManager);
			SGPoint p11 = p.Geo.AddBasePoint("xx2","yy4",p.Geo.SizeManager);
			SGPoint p12 = p.Geo.AddBasePoint("xx3","yy4",p.Geo.SizeManager);
			SGPoint p13 = p.Geo.AddBasePoint("xx3","yy5",p.Geo.SizeManager);
			// p14 and p17 share "xx4s", and p17 and p18 share "yy5s". The slab carrier bl4 is
			// bounded by these coordinates together with "xx5" and "yy5".
			SGPoint p14 = p.Geo.AddBasePoint("xx4s","yy5",p.Geo.SizeManager);
			SGPoint p15 = p.Geo.AddBasePoint("xx4","yy5",p.Geo.SizeManager);
			SGPoint p16 = p.Geo.AddBasePoint("xx5","yy5",p.Geo.SizeManager);
			SGPoint p17 = p.Geo.AddBasePoint("xx4s","yy5s",p.Geo.SizeManager);
			SGPoint p18 = p.Geo.AddBasePoint("xx5","yy5s",p.Geo.SizeManager);
			SGPoint p19 = p.Geo.AddBasePoint("xx1","yy6",p.Geo.SizeManager);
			SGPoint p20 = p.Geo.AddBasePoint("xx2","yy6",p.Geo.SizeManager);
			SGPoint p21 = p.Geo.AddBasePoint("xx5","yy6",p.Geo.SizeManager);
			// Vertices are listed in boundary order, and each consecutive pair plus last-to-first
			// forms an edge. For bl0 that gives p1–p2, p2–p4, p4–p3 and p3–p1. The FindBound calls
			// below rely on these edges.
			SGBlock bl0 = p.AddBlock( new List<SGPoint> {p1,p2,p4,p3});
			bl0.Name.GivenName = Xlator.XI("b231cc89-3d49-44e7-9100-cd5b5cd95555","Vägg");
			// BlockMapping is keyed by the SGBlock that AddBlock returned. Every block gets the
			// same three steps: young flag, handling by list index, and registration of the
			// mapping with that handling's RefManager.
			p.Descr.BlockMapping[bl0].IsYoungConcrete = false;
			p.Descr.BlockMapping[bl0].Handling = p.Descr.ListBlockHandling[0];
			p.Descr.BlockMapping[bl0].Handling.RefManager.Attach(p.Descr.BlockMapping[bl0]);
			// bl1 has eight edges. It shares p3–p4 with bl0, p6–p7 with bl2, p7–p8 with bl5 and
			// p8–p9 with bl3, and the remaining edges face outward.
			SGBlock bl1 = p.AddBlock( new List<SGPoint> {p3,p4,p5,p10,p9,p8,p7,p6});
			bl1.Name.GivenName = Xlator.XI("57138c71-5d27-438f-9b3e-40b1c52031ea","Nedre bjälklag");
			p.Descr.BlockMapping[bl1].IsYoungConcrete = false;
			p.Descr.BlockMapping[bl1].Handling = p.Descr.ListBlockHandling[0];
			p.Descr.BlockMapping[bl1].Handling.RefManager.Attach(p.Descr.BlockMapping[bl1]);
			// The outer shell bl2 sits on bl1 along p6–p7. Its right side is split at p11 into
			// p7–p11, next to bl5, and p11–p20, next to bl6.
			SGBlock bl2 = p.AddBlock( new List<SGPoint> {p6,p7,p11,p20,p19});
			bl2.Name.GivenName = Xlator.XI("bac36b4e-2931-4f28-9854-bc7eed995106","Skalmur, yttre skal");
			p.Descr.BlockMapping[bl2].IsYoungConcrete = false;
			p.Descr.BlockMapping[bl2].Handling = p.Descr.ListBlockHandling[1];
			p.Descr.BlockMapping[bl2].Handling.RefManager.Attach(p.Descr.BlockMapping[bl2]);
			// The inner shell bl3 sits on bl1 along p8–p9. It touches bl5 along p8–p12, bl6 along
			// p12–p13 and p13–p14, and bl4 along p14–p15.
			SGBlock bl3 = p.AddBlock( new List<SGPoint> {p8,p9,p15,p14,p13,p12});
			bl3.Name.GivenName = Xlator.XI("3d3dd14f-57d9-4d99-a45c-e1d9079f0879","Skalmur, inre skal");
			p.Descr.BlockMapping[bl3].IsYoungConcrete = false;
			p.Descr.BlockMapping[bl3].Handling = p.Descr.ListBlockHandling[1];
			p.Descr.BlockMapping[bl3].Handling.RefManager.Attach(p.Descr.BlockMapping[bl3]);
			// The slab carrier bl4 rests on bl3 along p14–p15. Its left and top edges p14–p17 and
			// p17–p18 are shared with bl6.
			SGBlock bl4 = p.AddBlock( new List<SGPoint> {p14,p15,p16,p18,p17});
			bl4.Name.GivenName = Xlator.XI("fc7978d4-c47b-4bc9-89f2-a9c6fd384f5a","Plattbärlag");
			p.Descr.BlockMapping[bl4].IsYoungConcrete = false;
			p.Descr.BlockMapping[bl4].Handling = p.Descr.ListBlockHandling[2];
			p.Descr.BlockMapping[bl4].Handling.RefManager.Attach(p.Descr.BlockMapping[bl4]);
			// The first young part bl5 is enclosed on all four edges: p7–p8 by bl1, p8–p12 by bl3,
			// p12–p11 by bl6 and p11–p7 by bl2.
			SGBlock bl5 = p.AddBlock( new List<SGPoint> {p7,p8,p12,p11});
			bl5.Name.GivenName = Xlator.XI("c25e1a2e-d87f-44f4-af6c-2d7c35213565","Pågjutning del 1");
			p.Descr.BlockMapping[bl5].IsYoungConcrete = true;
			p.Descr.BlockMapping[bl5].Handling = p.Descr.ListBlockHandling[3];
			p.Descr.BlockMapping[bl5].Handling.RefManager.Attach(p.Descr.BlockMapping[bl5]);
			// Edges p18–p21 and p21–p20 are the only edges of bl6 not shared with another block.
			// All its other edges meet bl5, bl3, bl4 or bl2.
			SGBlock bl6 = p.AddBlock( new List<SGPoint> {p11,p12,p13,p14,p17,p18,p21,p20});
			bl6.Name.GivenName = Xlator.XI("61453829-925c-4f76-a9b3-6d4c8cc14f89","Pågjutning del 2");
			p.Descr.BlockMapping[bl6].IsYoungConcrete = true;
			p.Descr.BlockMapping[bl6].Handling = p.Descr.ListBlockHandling[3];
			p.Descr.BlockMapping[bl6].Handling.RefManager.Attach(p.Descr.BlockMapping[bl6]);

			// Temperaturgivare för ung betong
			SGMeasurementChannel ch1 = p.AddChannel("mx1","my1",Xlator.XI("53da13d2-76c7-45e8-9c9e-5eab2da77571","Nedre vänster del 1 ung betong"));
			// Channels are placed by named coordinates in the same way as the base points. ch1 to
			// ch9 form a three-by-three grid from mx1–mx3 and my1–my3, and they make up the part 1
			// diagrams below.
			SGMeasurementChannel ch2 = p.AddChannel("mx2","my1",Xlator.XI("2f4b6f78-6642-4bcb-a857-8249aa3517e5","Nedre mitten del 1 ung betong"));
			SGMeasurementChannel ch3 = p.AddChannel("mx3","my1",Xlator.XI("194c0897-cead-4f41-977f-9bb97dbb7d8f","Nedre höger del 1 ung betong"));
			SGMeasurementChannel ch4 = p.AddChannel("mx1","my2",Xlator.XI("c114c076-65ed-458e-b31b-caeedf62e050","Mitten vänstra del 1 ung betong"));
			SGMeasurementChannel ch5 = p.AddChannel("mx2","my2",Xlator.XI("0da30dbb-9e4d-4747-b26b-330d9770d520","Mitten mitten del 1 ung betong"));
			SGMeasurementChannel ch6 = p.AddChannel("mx3","my2",Xlator.XI("29fb7f03-5c0c-490a-b2b0-b06c285db2d8","Mitten högra del 1 ung betong"));
			SGMeasurementChannel ch7 = p.AddChannel("mx1","my3",Xlator.XI("209d19ab-f166-4f50-934e-aba88448a53d","Övre vänster del 1 ung betong"));
			SGMeasurementChannel ch8 = p.AddChannel("mx2","my3",Xlator.XI("25ccc1d6-751e-424d-a533-235b6699a5e2","Övre mitten del 1 ung betong"));
			SGMeasurementChannel ch9 = p.AddChannel("mx3","my3",Xlator.XI("c4511078-88b1-465d-8f21-112c37ff6350","Övre höger del 1 ung betong"));
			// ch10 to ch17 use my4, my5, my6 and my8 and make up the "above wall" part 2 diagrams.
			// ch15 and ch17 share my8 with ch20.
			SGMeasurementChannel ch10 = p.AddChannel("mx1","my4",Xlator.XI("c348f923-07c5-43c0-a62f-49c7dbd2327b","Nedre snitt vänster del 2 ung betong"));
			SGMeasurementChannel ch11 = p.AddChannel("mx2","my4",Xlator.XI("1fc7d6f1-b7a9-4b1a-b105-0b4e192d3ffe","Nedre snitt mitten del 2 ung betong"));
			SGMeasurementChannel ch12 = p.AddChannel("mx3","my4",Xlator.XI("ef3fdcb1-ca44-4edb-9be3-cf3f6fdc59e7","Nedre snitt höger del 2 ung betong"));
			SGMeasurementChannel ch13 = p.AddChannel("mx1","my5",Xlator.XI("85d2a086-dac8-4b40-8ff1-6581a92447ab","Hörnet nedre yttre ung betong"));
			SGMeasurementChannel ch14 = p.AddChannel("mx4","my5",Xlator.XI("275be06f-d201-4e52-9791-3a78eb7f8087","Hörnet nedre inre ung betong"));
			SGMeasurementChannel ch15 = p.AddChannel("mx1","my8",Xlator.XI("934cc512-78ed-43a9-896c-ad8e190ef5bd","Hörnet mittsnitt yttre ung betong"));
			SGMeasurementChannel ch16 = p.AddChannel("mx5","my6",Xlator.XI("d1b25cd1-3ffb-46f3-ac5e-505dc7b8bfbf","Hörnet inre snitt överst ung betong"));
			SGMeasurementChannel ch17 = p.AddChannel("mx5","my8",Xlator.XI("df1b8489-e149-4526-ba2e-c8c80150566b","Hörnet inre snitt underst ung betong"));
			// ch18 to ch20 share mx6 and make up the "right cut" part 2 diagrams.
			SGMeasurementChannel ch18 = p.AddChannel("mx6","my6",Xlator.XI("74021161-cac2-45d7-bf9d-74bb48b44261","Högra snitt undre del 2 ung betong"));
			SGMeasurementChannel ch19 = p.AddChannel("mx6","my7",Xlator.XI("5c479f68-9016-423d-853c-f7aec613d5c9","Högra snitt mitten del 2 ung betong"));
			SGMeasurementChannel ch20 = p.AddChannel("mx6","my8",Xlator.XI("4d296bee-3167-4109-9abc-0f02f32fb0f0","Högra snitt övre del 2 ung betong"));

			// Luftstemperaturgivare
			SGMeasurementChannel ch21 = p.AddChannel(SGMeasurementChannel.TypeEnum.Air,Xlator.XI("d1b0c0b3-c064-4ec1-b8d5-4406ffe96595","Luft"));


			{
				// Each bound is located by the midpoint of two adjacent vertices, with 0.0005 as
				// the search tolerance. If p1 were at (0, 0) and p2 at (2, 0), (p1+p2)/2 would be
				// (1, 0), which lies only on the edge p1–p2. The bottom edge of bl0 is named here
				// but gets no handling.
				SGBlockBound bb = bl0.FindBound((p1+p2)/2, 0.0005);
				bb.Name.GivenName = Xlator.XI("3a79ffc4-eeca-4dfd-9c8a-47c65e8a593d","Undersida");
				bb = bl0.FindBound((p1+p3)/2, 0.0005);
				bb.Name.GivenName = Xlator.XI("9965f589-9392-47d3-9e4f-927b1805ddbb","Vänster sida");
                // The block bound description comes from the block's BoundMapping, keyed by the
                // SGBlockBound just found. It is set to NORMAL and given a bound handling by
                // index, and is then registered with that handling.
                CDBlockBound cdb = p.Descr.BlockMapping[bl0].BoundMapping[bb];
                cdb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
                cdb.Handling = p.Descr.ListBoundHandling[4];
				p.Descr.ListBoundHandling[4].RefManager.Attach(cdb);
			

				// The right side p2–p4 of bl0 uses handling 5. The top p4–p3 is shared with bl1
				// and is not looked up.
				bb = bl0.FindBound((p2+p4)/2, 0.0005);
				bb.Name.GivenName = Xlator.XI("40de53e4-0c67-4fd7-8473-b160554341da","Höger sida");
                cdb = p.Descr.BlockMapping[bl0].BoundMapping[bb];
                cdb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
                cdb.Handling = p.Descr.ListBoundHandling[5];
                p.Descr.ListBoundHandling[5].RefManager.Attach(cdb);
			}
			
			{
				// The right cut p5–p10 of bl1 gets only a name, and its BoundType and Handling are
				// left as they are.
				SGBlockBound bb = bl1.FindBound((p5+p10)/2, 0.0005);
				bb.Name.GivenName = Xlator.XI("a7571575-a972-4479-bac1-3565251d6ff8","Höger snitt");
				
				bb = bl1.FindBound((p3+p6)/2, 0.0005);
				bb.Name.GivenName = Xlator.XI("b82950ae-8b51-43de-bdf9-f1b09f969f8f","Vänster sida");
                CDBlockBound cdb = p.Descr.BlockMapping[bl1].BoundMapping[bb];
                cdb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
                cdb.Handling = p.Descr.ListBoundHandling[4];
				p.Descr.ListBoundHandling[4].RefManager.Attach(cdb);
				
				// The edge p7–p8 is also bl5's bottom. Here it gets the old-concrete top handling
				// 7 as a bound of bl1.
				bb = bl1.FindBound((p7+p8)/2, 0.0005);
				bb.Name.GivenName = Xlator.XI("be58e9e4-14b9-4dba-936b-2191240dcfb1","Ovansida inre");
                cdb = p.Descr.BlockMapping[bl1].BoundMapping[bb];
                cdb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
                cdb.Handling = p.Descr.ListBoundHandling[7];
				p.Descr.ListBoundHandling[7].RefManager.Attach(cdb);
				
				bb = bl1.FindBound((p9+p10)/2, 0.0005);
				bb.Name.GivenName = Xlator.XI("c6d6eee4-6f85-4231-99e2-e7ff2f8ab7d1","Ovansida höger");
                cdb = p.Descr.BlockMapping[bl1].BoundMapping[bb];
                cdb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
                cdb.Handling = p.Descr.ListBoundHandling[7];
				p.Descr.ListBoundHandling[7].RefManager.Attach(cdb);
				
				// p4–p5 is the part of bl1's bottom outside the shared edge p3–p4 with bl0. It
				// gets the underside handling 1.
				bb = bl1.FindBound((p4+p5)/2, 0.0005);
				bb.Name.GivenName = Xlator.XI("b305c0bb-9125-4a14-854a-078aa7655059","Undersida");
                cdb = p.Descr.BlockMapping[bl1].BoundMapping[bb];
                cdb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
                cdb.Handling = p.Descr.ListBoundHandling[1];
				p.Descr.ListBoundHandling[1].RefManager.Attach(cdb);
			}
	    
			{
				// The left side p6–p19 of bl2 continues the outer left side, so it uses handling 4
				// like bl0 and bl1.
				SGBlockBound bb = bl2.FindBound((p6+p19)/2, 0.0005);
				bb.Name.GivenName = Xlator.XI("0c552138-98b9-4e70-871f-0d1f8db9c3d4","Vänster sida");
                CDBlockBound cdb = p.Descr.BlockMapping[bl2].BoundMapping[bb];
                cdb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
                cdb.Handling = p.Descr.ListBoundHandling[4];
				p.Descr.ListBoundHandling[4].RefManager.Attach(cdb);

				// Both halves of bl2's right side face young concrete, p7–p11 facing bl5 and
				// p11–p20 facing bl6, and both use handling 6.
				bb = bl2.FindBound((p7+p11)/2, 0.0005);
				bb.Name.GivenName = Xlator.XI("2ae94439-3071-4fb0-82c4-b2ea95ce3ba7","Höger sida nedre");
                cdb = p.Descr.BlockMapping[bl2].BoundMapping[bb];
                cdb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
                cdb.Handling = p.Descr.ListBoundHandling[6];
				p.Descr.ListBoundHandling[6].RefManager.Attach(cdb);
				
				bb = bl2.FindBound((p11+p20)/2, 0.0005);
				bb.Name.GivenName = Xlator.XI("0ddd20ed-a972-4e43-a21d-3eb2a23088db","Höger sida övre");
                cdb = p.Descr.BlockMapping[bl2].BoundMapping[bb];
                cdb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
                cdb.Handling = p.Descr.ListBoundHandling[6];
				p.Descr.ListBoundHandling[6].RefManager.Attach(cdb);

				// p19–p20 is the only top edge of bl2 and gets handling 7.
				bb = bl2.FindBound((p19+p20)/2, 0.0005);
				bb.Name.GivenName = Xlator.XI("b47ac135-c5cc-4c77-81bb-f68929abdfbd","Ovansida");
                cdb = p.Descr.BlockMapping[bl2].BoundMapping[bb];
                cdb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
                cdb.Handling = p.Descr.ListBoundHandling[7];
				p.Descr.ListBoundHandling[7].RefManager.Attach(cdb);
			}

			{
				// The left side of bl3 is split at p12 in the same way as the right side of bl2.
				// Both halves face young concrete and use handling 6.
				SGBlockBound bb = bl3.FindBound((p8+p12)/2, 0.0005);
				bb.Name.GivenName = Xlator.XI("7070d76e-4185-4618-bce5-5d210a8fd1bd","Vänster sida nedre del");
                CDBlockBound cdb = p.Descr.BlockMapping[bl3].BoundMapping[bb];
                cdb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
                cdb.Handling = p.Descr.ListBoundHandling[6];
				p.Descr.ListBoundHandling[6].RefManager.Attach(cdb);

				bb = bl3.FindBound((p12+p13)/2, 0.0005);
				bb.Name.GivenName = Xlator.XI("2aee582d-03a5-4f4e-9aa8-3400d7cf8241","Vänster sida övre del");
                cdb = p.Descr.BlockMapping[bl3].BoundMapping[bb];
                cdb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
                cdb.Handling = p.Descr.ListBoundHandling[6];
				p.Descr.ListBoundHandling[6].RefManager.Attach(cdb);
				
				// p13–p14 is shared with bl6 and gets handling 7, as the old-concrete top of bl3.
				bb = bl3.FindBound((p13+p14)/2, 0.0005);
				bb.Name.GivenName = Xlator.XI("90fb3c41-c118-40e8-98c5-d5dec3a81cdd","Ovansida");
                cdb = p.Descr.BlockMapping[bl3].BoundMapping[bb];
                cdb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
                cdb.Handling = p.Descr.ListBoundHandling[7];
				p.Descr.ListBoundHandling[7].RefManager.Attach(cdb);
				
				// The right side p9–p15 of bl3 uses handling 5, the same as bl0's right side.
				bb = bl3.FindBound((p9+p15)/2, 0.0005);
				bb.Name.GivenName = Xlator.XI("7e807f1e-f014-469a-92a7-f427e1c88ac2","Höger sida");
                cdb = p.Descr.BlockMapping[bl3].BoundMapping[bb];
                cdb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
                cdb.Handling = p.Descr.ListBoundHandling[5];
				p.Descr.ListBoundHandling[5].RefManager.Attach(cdb);
			}	   


			{
				// The right cut p16–p18 of bl4 gets only a name, like the right cuts of bl1 and
				// bl6.
				SGBlockBound bb = bl4.FindBound((p16+p18)/2, 0.0005);
				bb.Name.GivenName = Xlator.XI("be02b340-2be9-47b6-89d8-e9bd65fd9c35","Höger snitt");
				
				// Both edges that bl4 shares with bl6, p14–p17 and p17–p18, get the old-concrete
				// top handling 7, including the vertical one.
				bb = bl4.FindBound((p14+p17)/2, 0.0005);
				bb.Name.GivenName = Xlator.XI("4f01b825-f236-4253-9c46-8b1df5322d29","Vänster sida");
                CDBlockBound cdb = p.Descr.BlockMapping[bl4].BoundMapping[bb];
                cdb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
                cdb.Handling = p.Descr.ListBoundHandling[7];
				p.Descr.ListBoundHandling[7].RefManager.Attach(cdb);

				bb = bl4.FindBound((p17+p18)/2, 0.0005);
				bb.Name.GivenName = Xlator.XI("d3ca1298-4234-4f2d-9659-cf093e7f541b","Ovansida");
                cdb = p.Descr.BlockMapping[bl4].BoundMapping[bb];
                cdb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
                cdb.Handling = p.Descr.ListBoundHandling[7];
				p.Descr.ListBoundHandling[7].RefManager.Attach(cdb);

				// The underside p15–p16 uses handling 1. The other part of bl4's bottom, p14–p15,
				// rests on bl3 and is not looked up.
				bb = bl4.FindBound((p15+p16)/2, 0.0005);
				bb.Name.GivenName = Xlator.XI("1f68ea54-80c9-4368-b5e5-c05ad8f8fcb9","Undersida");
                cdb = p.Descr.BlockMapping[bl4].BoundMapping[bb];
                cdb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
                cdb.Handling = p.Descr.ListBoundHandling[1];
				p.Descr.ListBoundHandling[1].RefManager.Attach(cdb);
			}		

			{
				// The top p11–p12 of bl5 is also bl6's bottom. It gets handling 3 with the weather
				// link.
				SGBlockBound bb = bl5.FindBound((p11+p12)/2, 0.0005);
				bb.Name.GivenName = Xlator.XI("bdf22ee7-cf13-433b-9245-435565496e84","Ovansida ung betong");
                CDBlockBound cdb = p.Descr.BlockMapping[bl5].BoundMapping[bb];
                cdb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
                cdb.Handling = p.Descr.ListBoundHandling[3];
				p.Descr.ListBoundHandling[3].RefManager.Attach(cdb);
                // MovingBound is reached through the block mapping rather than through FindBound.
                // It gets the moving-bound handling 0 and is registered with it.
                p.Descr.BlockMapping[bl5].MovingBound.Handling = p.Descr.ListBoundHandling[0];
				p.Descr.ListBoundHandling[0].RefManager.Attach(p.Descr.BlockMapping[bl5].MovingBound);
			}

			{
				// The right cut p18–p21 of bl6 gets only a name.
				SGBlockBound bb = bl6.FindBound((p18+p21)/2, 0.0005);
				bb.Name.GivenName = Xlator.XI("bf9ea0a0-638e-45bc-bee2-a4614dbb7c87","Höger snitt");
				
				// p20–p21 is the top of the second young part and uses handling 2. It differs from
				// handling 3, which bl5's top uses, in handling type.
				bb = bl6.FindBound((p20+p21)/2, 0.0005);
				bb.Name.GivenName = Xlator.XI("e95eeb8b-dd07-45df-a9a5-f63f8eb1d968","Ovansida ung betong");
                CDBlockBound cdb = p.Descr.BlockMapping[bl6].BoundMapping[bb];
                cdb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
                cdb.Handling = p.Descr.ListBoundHandling[2];
				p.Descr.ListBoundHandling[2].RefManager.Attach(cdb);
                // Both young blocks share the same moving-bound handling, so a change to
                // ListBoundHandling[0] affects both.
                p.Descr.BlockMapping[bl6].MovingBound.Handling = p.Descr.ListBoundHandling[0];
				p.Descr.ListBoundHandling[0].RefManager.Attach(p.Descr.BlockMapping[bl6].MovingBound);
			}	   

			// These three calls run after every block and bound handling has been assigned, so
			// each works on the complete description. MeshSize.Analyze is given p.Descr as it
			// stands at that point.
			p.Descr.RecalcFilling();
			p.Descr.CheckBoundVisibility(false);
			p.MeshSize.Analyze(p.Descr);

	
			// Registers nineteen diagram definitions in all: seven map and list views, three
			// block-curve diagrams and nine channel-curve diagrams.
			p.Results.AddDiagDef(new RSMeshDiagDef());
			p.Results.AddDiagDef(new RSEventListDef());
			p.Results.AddDiagDef(new RSEarlyFreezingMapDef());
			p.Results.AddDiagDef(new RSTMaxExceededMapDef());
			// The three animated color maps share one visible title but have distinct keys. They
			// differ only in value type: temperature, maturity and strength.
			p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("6b3b12c7-73c6-4b32-94b4-d7cc4b5ceebd","Animerad färgkarta"),RSResultValueTypeEnum.Temperature,RSSourceCompTypeEnum.Heat));
			p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("a98bb2d8-2a96-47d9-89e8-1b9183e41c04","Animerad färgkarta"),RSResultValueTypeEnum.Maturity,RSSourceCompTypeEnum.Heat));						    
			p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("1332a565-ffb6-45dd-b522-f2a3e3a51cbe","Animerad färgkarta"),RSResultValueTypeEnum.Strength,RSSourceCompTypeEnum.Heat));

			
			// The temperature curves add min, max and average for the two young blocks and also
			// for bl4 and bl1, which gives twelve curves.
			RSCurveDiagDef d1 = new RSCurveDiagDef(Xlator.XI("07e6d899-2e62-4591-9cf8-c4f949b66866","Blockens min/max/medel"),RSResultValueTypeEnum.Temperature,RSSourceCompTypeEnum.Heat );
			d1.ListDefs.Add(new RSBlockCurveDef(bl5,RSMinMaxAveEnum.Min));
			d1.ListDefs.Add(new RSBlockCurveDef(bl5,RSMinMaxAveEnum.Max));
			d1.ListDefs.Add(new RSBlockCurveDef(bl5,RSMinMaxAveEnum.Ave));						
			d1.ListDefs.Add(new RSBlockCurveDef(bl6,RSMinMaxAveEnum.Min));
			d1.ListDefs.Add(new RSBlockCurveDef(bl6,RSMinMaxAveEnum.Max));
			d1.ListDefs.Add(new RSBlockCurveDef(bl6,RSMinMaxAveEnum.Ave));

			d1.ListDefs.Add(new RSBlockCurveDef(bl4,RSMinMaxAveEnum.Min));
			d1.ListDefs.Add(new RSBlockCurveDef(bl4,RSMinMaxAveEnum.Max));
			d1.ListDefs.Add(new RSBlockCurveDef(bl4,RSMinMaxAveEnum.Ave));

			d1.ListDefs.Add(new RSBlockCurveDef(bl1,RSMinMaxAveEnum.Min));
			d1.ListDefs.Add(new RSBlockCurveDef(bl1,RSMinMaxAveEnum.Max));
			d1.ListDefs.Add(new RSBlockCurveDef(bl1,RSMinMaxAveEnum.Ave));

			p.Results.AddDiagDef(d1);


			// The maturity and strength block diagrams keep only the six curves of the young
			// blocks bl5 and bl6.
			d1 = new RSCurveDiagDef(Xlator.XI("8e863b2d-4b56-463f-985f-28af158e16d4","Blockens min/max/medel"),RSResultValueTypeEnum.Maturity,RSSourceCompTypeEnum.Heat);
			d1.ListDefs.Add(new RSBlockCurveDef(bl5,RSMinMaxAveEnum.Min));
			d1.ListDefs.Add(new RSBlockCurveDef(bl5,RSMinMaxAveEnum.Max));
			d1.ListDefs.Add(new RSBlockCurveDef(bl5,RSMinMaxAveEnum.Ave));						
			d1.ListDefs.Add(new RSBlockCurveDef(bl6,RSMinMaxAveEnum.Min));
			d1.ListDefs.Add(new RSBlockCurveDef(bl6,RSMinMaxAveEnum.Max));
			d1.ListDefs.Add(new RSBlockCurveDef(bl6,RSMinMaxAveEnum.Ave));

			p.Results.AddDiagDef(d1);


			d1 = new RSCurveDiagDef(Xlator.XI("39519a66-e3d0-4cf6-ba72-f285088330ca","Blockens min/max/medel"),RSResultValueTypeEnum.Strength,RSSourceCompTypeEnum.Heat);
			d1.ListDefs.Add(new RSBlockCurveDef(bl5,RSMinMaxAveEnum.Min));
			d1.ListDefs.Add(new RSBlockCurveDef(bl5,RSMinMaxAveEnum.Max));
			d1.ListDefs.Add(new RSBlockCurveDef(bl5,RSMinMaxAveEnum.Ave));						
			d1.ListDefs.Add(new RSBlockCurveDef(bl6,RSMinMaxAveEnum.Min));
			d1.ListDefs.Add(new RSBlockCurveDef(bl6,RSMinMaxAveEnum.Max));
			d1.ListDefs.Add(new RSBlockCurveDef(bl6,RSMinMaxAveEnum.Ave));


			p.Results.AddDiagDef(d1);


			// Each measurement channel is added twice, once with false and once with true, so nine
			// channels give eighteen curves. The air channel ch21, which has no coordinates, is
			// added once with false.
			d1 = new RSCurveDiagDef(Xlator.XI("1ff52d75-f9ef-4895-bfcf-0529324dc323","Mätdata jmf. simulering del 1"),RSResultValueTypeEnum.Temperature,RSSourceCompTypeEnum.Heat );
			d1.ListDefs.Add(new RSChannelCurveDef(ch1,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch1,true));
			d1.ListDefs.Add(new RSChannelCurveDef(ch2,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch2,true));
			d1.ListDefs.Add(new RSChannelCurveDef(ch3,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch3,true));
			d1.ListDefs.Add(new RSChannelCurveDef(ch4,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch4,true));
			d1.ListDefs.Add(new RSChannelCurveDef(ch5,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch5,true));
			d1.ListDefs.Add(new RSChannelCurveDef(ch6,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch6,true));
			d1.ListDefs.Add(new RSChannelCurveDef(ch7,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch7,true));
			d1.ListDefs.Add(new RSChannelCurveDef(ch8,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch8,true));
			d1.ListDefs.Add(new RSChannelCurveDef(ch9,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch9,true));
			d1.ListDefs.Add(new RSChannelCurveDef(ch21,false));
			p.Results.AddDiagDef(d1);

			// Same pattern for ch10 to ch17, which gives sixteen paired curves plus the single air
			// curve.
			d1 = new RSCurveDiagDef(Xlator.XI("08062a31-baae-48d4-8ed2-67c4ecbbf2df","Mätdata jmf. simulering del 2 ovanför vägg"),RSResultValueTypeEnum.Temperature,RSSourceCompTypeEnum.Heat );
			d1.ListDefs.Add(new RSChannelCurveDef(ch10,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch10,true));
			d1.ListDefs.Add(new RSChannelCurveDef(ch11,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch11,true));
			d1.ListDefs.Add(new RSChannelCurveDef(ch12,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch12,true));
			d1.ListDefs.Add(new RSChannelCurveDef(ch13,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch13,true));
			d1.ListDefs.Add(new RSChannelCurveDef(ch14,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch14,true));
			d1.ListDefs.Add(new RSChannelCurveDef(ch15,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch15,true));
			d1.ListDefs.Add(new RSChannelCurveDef(ch16,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch16,true));
			d1.ListDefs.Add(new RSChannelCurveDef(ch17,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch17,true));
			d1.ListDefs.Add(new RSChannelCurveDef(ch21,false));
			p.Results.AddDiagDef(d1);

	
			// Same pattern for the three right-cut channels: six curves plus air.
			d1 = new RSCurveDiagDef(Xlator.XI("702555a8-e5a7-4c50-a3b0-eea3df72bb5f","Mätdata jmf. simulering del 2 höger snitt"),RSResultValueTypeEnum.Temperature,RSSourceCompTypeEnum.Heat );
			d1.ListDefs.Add(new RSChannelCurveDef(ch18,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch18,true));
			d1.ListDefs.Add(new RSChannelCurveDef(ch19,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch19,true));
			d1.ListDefs.Add(new RSChannelCurveDef(ch20,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch20,true));
			d1.ListDefs.Add(new RSChannelCurveDef(ch21,false));
			p.Results.AddDiagDef(d1);
	
			// The maturity version of the part 1 diagram repeats the channel pairs of the
			// temperature version without the air channel.
			d1 = new RSCurveDiagDef(Xlator.XI("e1abe822-fb52-4c9a-a9d2-7de7d473eb5f","Mätdata jmf. simulering del 1"),RSResultValueTypeEnum.Maturity,RSSourceCompTypeEnum.Heat );
			d1.ListDefs.Add(new RSChannelCurveDef(ch1,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch1,true));
			d1.ListDefs.Add(new RSChannelCurveDef(ch2,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch2,true));
			d1.ListDefs.Add(new RSChannelCurveDef(ch3,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch3,true));
			d1.ListDefs.Add(new RSChannelCurveDef(ch4,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch4,true));
			d1.ListDefs.Add(new RSChannelCurveDef(ch5,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch5,true));
			d1.ListDefs.Add(new RSChannelCurveDef(ch6,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch6,true));
			d1.ListDefs.Add(new RSChannelCurveDef(ch7,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch7,true));
			d1.ListDefs.Add(new RSChannelCurveDef(ch8,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch8,true));
			d1.ListDefs.Add(new RSChannelCurveDef(ch9,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch9,true));
			p.Results.AddDiagDef(d1);

			// Maturity version of the "above wall" diagram. It has the same sixteen curves as the
			// temperature version and no air curve.
			d1 = new RSCurveDiagDef(Xlator.XI("c69a57d5-a199-48cd-bacb-01389f19ae0d","Mätdata jmf. simulering del 2 ovanför vägg"),RSResultValueTypeEnum.Maturity,RSSourceCompTypeEnum.Heat );
			d1.ListDefs.Add(new RSChannelCurveDef(ch10,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch10,true));
			d1.ListDefs.Add(new RSChannelCurveDef(ch11,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch11,true));
			d1.ListDefs.Add(new RSChannelCurveDef(ch12,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch12,true));
			d1.ListDefs.Add(new RSChannelCurveDef(ch13,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch13,true));
			d1.ListDefs.Add(new RSChannelCurveDef(ch14,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch14,true));
			d1.ListDefs.Add(new RSChannelCurveDef(ch15,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch15,true));
			d1.ListDefs.Add(new RSChannelCurveDef(ch16,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch16,true));
			d1.ListDefs.Add(new RSChannelCurveDef(ch17,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch17,true));
			p.Results.AddDiagDef(d1);

	
			// Maturity version for the right cut: ch18 to ch20 in pairs, with no air curve.
			d1 = new RSCurveDiagDef(Xlator.XI("e6fd9c5c-2750-451a-be57-0b7e6c65e2ff","Mätdata jmf. simulering del 2 höger snitt"),RSResultValueTypeEnum.Maturity,RSSourceCompTypeEnum.Heat );
			d1.ListDefs.Add(new RSChannelCurveDef(ch18,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch18,true));
			d1.ListDefs.Add(new RSChannelCurveDef(ch19,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch19,true));
			d1.ListDefs.Add(new RSChannelCurveDef(ch20,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch20,true));
			p.Results.AddDiagDef(d1);
	
			// The three strength diagrams repeat the maturity layout channel for channel, again
			// with no air curve.
			d1 = new RSCurveDiagDef(Xlator.XI("be6c9852-3105-4458-8819-7459adc2a76d","Mätdata jmf. simulering del 1"),RSResultValueTypeEnum.Strength,RSSourceCompTypeEnum.Heat );
			d1.ListDefs.Add(new RSChannelCurveDef(ch1,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch1,true));
			d1.ListDefs.Add(new RSChannelCurveDef(ch2,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch2,true));
			d1.ListDefs.Add(new RSChannelCurveDef(ch3,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch3,true));
			d1.ListDefs.Add(new RSChannelCurveDef(ch4,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch4,true));
			d1.ListDefs.Add(new RSChannelCurveDef(ch5,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch5,true));
			d1.ListDefs.Add(new RSChannelCurveDef(ch6,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch6,true));
			d1.ListDefs.Add(new RSChannelCurveDef(ch7,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch7,true));
			d1.ListDefs.Add(new RSChannelCurveDef(ch8,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch8,true));
			d1.ListDefs.Add(new RSChannelCurveDef(ch9,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch9,true));
			p.Results.AddDiagDef(d1);

			// Strength version of the "above wall" diagram, covering ch10 to ch17.
			d1 = new RSCurveDiagDef(Xlator.XI("90f8b53c-9ea3-4bae-9d0c-80ca9a2e63f8","Mätdata jmf. simulering del 2 ovanför vägg"),RSResultValueTypeEnum.Strength,RSSourceCompTypeEnum.Heat );
			d1.ListDefs.Add(new RSChannelCurveDef(ch10,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch10,true));
			d1.ListDefs.Add(new RSChannelCurveDef(ch11,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch11,true));
			d1.ListDefs.Add(new RSChannelCurveDef(ch12,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch12,true));
			d1.ListDefs.Add(new RSChannelCurveDef(ch13,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch13,true));
			d1.ListDefs.Add(new RSChannelCurveDef(ch14,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch14,true));
			d1.ListDefs.Add(new RSChannelCurveDef(ch15,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch15,true));
			d1.ListDefs.Add(new RSChannelCurveDef(ch16,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch16,true));
			d1.ListDefs.Add(new RSChannelCurveDef(ch17,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch17,true));
			p.Results.AddDiagDef(d1);
	
			// Strength version for the right cut, and the last registration in Init.
			d1 = new RSCurveDiagDef(Xlator.XI("14f5b082-8fc9-47eb-ad7e-83772ead5bd2","Mätdata jmf. simulering del 2 höger snitt"),RSResultValueTypeEnum.Strength,RSSourceCompTypeEnum.Heat );
			d1.ListDefs.Add(new RSChannelCurveDef(ch18,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch18,true));
			d1.ListDefs.Add(new RSChannelCurveDef(ch19,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch19,true));
			d1.ListDefs.Add(new RSChannelCurveDef(ch20,false));
			d1.ListDefs.Add(new RSChannelCurveDef(ch20,true));
			p.Results.AddDiagDef(d1);
		}
	}
}

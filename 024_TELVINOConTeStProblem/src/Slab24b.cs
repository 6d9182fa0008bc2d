/*
 * Builds a complete two-dimensional casting problem, a young-concrete slab on ground, by filling
 * the description, geometry, channels and result definitions of the given TELVINOProblem2D in one
 * fixed sequence. Handling objects are created first and appended to the description's lists, and
 * later steps pick them out again by list index, so the order of those appends is part of the
 * contract. Base points are then built from size-manager keys and formed into a ground block and a
 * slab block. Each block edge is located by its midpoint to name it and bind a bound handling.
 * Finally filling, bound visibility and mesh size are worked out from the finished description,
 * and sixteen diagram definitions are added over the slab block and the measurement channels.
 */
using System.Collections.Generic;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.GeneralComputation;
using TELVINO.ConTeSt.Mesh;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.PLSComputation;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.StructureGeometry;
namespace TELVINO.ConTeSt.Problem {
	public static class Slab24b {
		/// <summary>
		/// Expects the handling and weather lists of p to be empty on entry, because every later
		/// lookup such as ListBoundHandling[4] or ListWeather[0] counts on the items appended here
		/// sitting at indices 0 upward. Anything already present would shift those indices and bind
		/// the wrong handling.
		/// </summary>
		public static void Init(TELVINOProblem2D p) {
			// Lists
			p.Descr.ListCableHandling.Add(new CDCableHandling(Xlator.XI("0d0551a0-fb18-4a62-a41f-275b3cfd471c", "Kabelhantering1")));	// <<<<<<Add list item
			// The cable and hole handling lists each get one entry, and nothing else in Init
			// refers to them by index.
			p.Descr.ListHoleHandling.Add(new CDHoleHandling(Xlator.XI("fb37bbf3-1bf9-4751-a661-9eff43401198", "Rörhantering1")));		// <<<<<<Add list item
			// The single weather entry is built with the problem's IsMoist flag and becomes
			// ListWeather[0]. The three young-concrete surface handlings below all reference it.
			p.Descr.ListWeather.Add(new CDWeather(Xlator.XI("879578ea-0c86-4404-824f-5857a2676e84", "Vädret"),
				p.IsMoist));	// <<<<<<Add list item
			// Becomes ListBoundHandling[0], with TempDiff set to 5. It is bound only to the slab's
			// moving bound near the end of Init.
			p.Descr.ListBoundHandling.Add(new CDBdHMoving(Xlator.XI("71b702d1-4246-4f2c-97bc-635807d0d3e3", "Rörlig gjutrand")) {	// <<<<<<Add list item
				TempDiff = 5
			});
			// Becomes ListBoundHandling[1] and is bound to the slab's top edge mp21–mp23. It takes
			// the shared weather, and the Attach call below registers it with that weather's
			// RefManager, so the link is recorded on both sides. The same three steps of create,
			// attach and add repeat for the next two handlings.
			var topGlatt = new CDBdHTopYCGlatt(Xlator.XI("f2d7a4d1-8cc2-4896-b79f-b875d23a98b6", "Ovansida ung betong glättning"), false) {
				Weather = p.Descr.ListWeather[0]
			};
			p.Descr.ListWeather[0].RefManager.Attach(topGlatt);
			p.Descr.ListBoundHandling.Add(topGlatt);	// <<<<<<Add list item
			// Becomes ListBoundHandling[2] and is bound only to the slab's left vertical edge
			// mp11–mp21.
			var verticalLeft = new CDBdHVerticalYC(Xlator.XI("8da41329-58c9-4715-aa2f-b7cc3cef5cad", "Vänster sida ung betong"), true, false) {
				Weather = p.Descr.ListWeather[0]
			};
			p.Descr.ListWeather[0].RefManager.Attach(verticalLeft);
			p.Descr.ListBoundHandling.Add(verticalLeft);	// <<<<<<Add list item
			// Becomes ListBoundHandling[3], the one handling reused for all five ground top-edge
			// segments from mp10 across to mp13.
			var top = new CDBdHTopYC(Xlator.XI("87a22b72-bec3-43fb-800f-f2992d3edfb6", "Ovansida"), false) {
				Weather = p.Descr.ListWeather[0]
			};
			p.Descr.ListWeather[0].RefManager.Attach(top);
			p.Descr.ListBoundHandling.Add(top);	// <<<<<<Add list item
			// Becomes ListBoundHandling[4] and is bound only to the ground block's bottom edge.
			// Unlike the three before it, it refers to no weather; it sets a heat transfer
			// coefficient of 1000 with layers off and a temperature of 6.
			p.Descr.ListBoundHandling.Add(new CDBdHConstantNonAir(Xlator.XI("f8a3e820-1425-460f-a6ca-7c90d7cb2226", "Mark undre snitt")) {	// <<<<<<Add list item
				HTC = { HTC = 1000, UseLayers = false },
				Temp = 6,
			});
			// These two block handlings land at index 0 and index 1 and are picked by those
			// indices for the ground block and the slab block respectively.
			p.Descr.ListBlockHandling.Add(new CDBlHGround(Xlator.XI("f6a97b04-dc80-4bb9-bc8e-dcf0d0f873b2", "Mark")));	// <<<<<<Add list item
			p.Descr.ListBlockHandling.Add(new CDBlHYoungConcrete(Xlator.XI("d47eefc9-2fe6-4c48-bf42-4b59fd99fb32", "Ung betong")));	// <<<<<<Add list item

			// Size manager
			p.Geo.SizeManager = new SGSMSlab24b();

			// Geometry
			var mp00 = p.Geo.AddBasePoint("x1", "y1", p.Geo.SizeManager);
			// Each base point is placed by an x key and a y key resolved through the size manager
			// assigned just above, so the manager must be set before these calls. Points sharing a
			// key share that coordinate: mp00 and mp20 lie on y1, mp10 through mp13 on y3, and
			// mp21 and mp23 on y4.
			var mp20 = p.Geo.AddBasePoint("x5", "y1", p.Geo.SizeManager);
			var mp01 = p.Geo.AddBasePoint("x2", "y2", p.Geo.SizeManager);
			var mp02 = p.Geo.AddBasePoint("x3", "y2", p.Geo.SizeManager);
			var mp10 = p.Geo.AddBasePoint("x1", "y3", p.Geo.SizeManager);
			var mp11 = p.Geo.AddBasePoint("x2", "y3", p.Geo.SizeManager);
			var mp12 = p.Geo.AddBasePoint("x4", "y3", p.Geo.SizeManager);
			var mp13 = p.Geo.AddBasePoint("x5", "y3", p.Geo.SizeManager);
			var mp21 = p.Geo.AddBasePoint("x2", "y4", p.Geo.SizeManager);
			var mp23 = p.Geo.AddBasePoint("x5", "y4", p.Geo.SizeManager);

			// Declared outside the two block scopes so the bound lookups and the curve definitions
			// further down can reach both blocks.
			SGBlock groundBlock, slabBlock;

			// Block 0: Ground
			{
				// The ground outline of eight points runs along the bottom mp00–mp20, up the right
				// side to mp13, and back along the top through mp12, mp02, mp01 and mp11 to mp10.
				// The stretch mp11–mp01–mp02–mp12–mp13 forms the recess that the slab block fills.
				var bl = groundBlock = p.AddBlock(new List<SGPoint>() { mp00, mp20, mp13, mp12, mp02, mp01, mp11, mp10 });
				bl.Name.GivenName = Xlator.XI("098e0a0f-6339-40ac-b8fa-a70a1e16ebf4", "Mark");
				// The ground block is marked as not young concrete and gets block handling index
				// 0, and the mapping is registered with that handling's RefManager. Its start
				// temperature comes from the ground model rather than a fixed value.
				p.Descr.BlockMapping[bl].IsYoungConcrete = false;
				p.Descr.BlockMapping[bl].Handling = p.Descr.ListBlockHandling[0];
				p.Descr.BlockMapping[bl].Handling.RefManager.Attach(p.Descr.BlockMapping[bl]);
				p.Descr.BlockMapping[bl].StartTemp.TempType = CDStartTemp.StartTempType.GroundModel;
			}

			// Block 1: Platta på mark (rörlig kant)
			{
				// The slab outline reuses the five recess points mp11, mp01, mp02, mp12 and mp13,
				// so both blocks share those edges exactly. It then closes over the top through
				// mp23 and mp21.
				var bl = slabBlock = p.AddBlock(new List<SGPoint>() { mp11, mp01, mp02, mp12, mp13, mp23, mp21 });
				bl.Name.GivenName = Xlator.XI("92dd1fb8-b43a-4090-bccd-18de1a3cc731", "Platta på mark");
				// The slab is marked as young concrete and gets block handling index 1. Init sets
				// no start temperature type for it, unlike the ground block.
				p.Descr.BlockMapping[bl].IsYoungConcrete = true;
				p.Descr.BlockMapping[bl].Handling = p.Descr.ListBlockHandling[1];
				p.Descr.BlockMapping[bl].Handling.RefManager.Attach(p.Descr.BlockMapping[bl]);
			}

			// Channels
			var ch1 = p.AddChannel("mx1", "my1", Xlator.XI("efb140d0-224c-4d78-98c4-3e47eb4dad54", "Vot botten vänster ung betong"));
			// Each positioned channel is placed by an mx key and an my key; ch4 uses the key mys.
			// Channels ch1 to ch5 and ch6 to chb are later split into two diagram groups.
			var ch2 = p.AddChannel("mx2", "my1", Xlator.XI("88608769-9635-4d15-8c16-7723cc6b84dd", "Vot botten mitten ung betong"));
			var ch3 = p.AddChannel("mx3", "my1", Xlator.XI("3fcc6a3f-db7d-4166-826c-889e89c76939", "Vot botten höger ung betong"));
			var ch4 = p.AddChannel("mx1", "mys", Xlator.XI("d860bf3b-03a2-4d3b-b38a-a4f2fbc5ac9a", "Vot vänster mitten ung betong"));
			var ch5 = p.AddChannel("mx1", "my4", Xlator.XI("688d2579-7dfe-44a9-971d-b14e14fcced0", "Vot vänster övre ung betong"));
			var ch6 = p.AddChannel("mx4", "my2", Xlator.XI("eb4b89f3-6179-4c34-a7e5-04dc91d1e45c", "Höger votkant undre ung betong"));
			var ch7 = p.AddChannel("mx4", "my3", Xlator.XI("d183a3aa-25f2-4456-92c9-d9e0101c6985", "Höger votkant mitten ung betong"));
			var ch8 = p.AddChannel("mx4", "my4", Xlator.XI("4221954c-7139-4cad-a887-b1bec78b4a29", "Höger votkant övre ung betong"));
			var ch9 = p.AddChannel("mx5", "my2", Xlator.XI("9a05e4b8-dbd6-42f9-ac53-3f3ce66ec9a5", "Högra snitt undre ung betong"));
			var cha = p.AddChannel("mx5", "my3", Xlator.XI("513c86d8-8d6d-4154-8a5d-91a84dbc7bd4", "Högra snitt mitten ung betong"));
			var chb = p.AddChannel("mx5", "my4", Xlator.XI("8e1b72a1-c3a9-480c-b414-9e4e982774bd", "Högra snitt övre ung betong"));
			// The air-type channel takes no position keys and appears only in the two temperature
			// comparison diagrams.
			var chc = p.AddChannel(SGMeasurementChannel.TypeEnum.Air, Xlator.XI("b4b30f29-c48b-4c08-b541-0f3ea6be8586", "Luft"));

			// Boundary handling
			SGBlockBound name;
			// name and cd are reused by every block below, and each block overwrites them before
			// use, so no value carries from one block to the next.
			CDBlockBound cd;

			{	// Undre snitt
				// FindBound is given an edge midpoint and a tolerance of 0.0005 and returns that
				// block bound. The midpoint of mp00 and mp20 lies on the bottom edge at y1; for
				// example, with x1 at 0 and x5 at 10 it sits at x 5. Any change to the point keys
				// must keep each midpoint on a single edge of the block being searched.
				name = groundBlock.FindBound((mp00 + mp20) / 2, 0.0005);
				name.Name.GivenName = Xlator.XI("a24dcdec-5cad-4af3-97a2-f5f478b7fdef", "Undre snitt");
				// Looks up the ground block's description entry for the found bound, sets it to
				// NORMAL with handling index 4, and registers cd with that handling's RefManager.
				// The same three steps repeat for every handled edge below.
				cd = p.Descr.BlockMapping[groundBlock].BoundMapping[name];
				cd.BoundType = CDBlockBound.BoundTypeType.NORMAL;
				cd.Handling = p.Descr.ListBoundHandling[4];
				p.Descr.ListBoundHandling[4].RefManager.Attach(cd);
			}

			{	// Left
				// The ground's left and right sides are only named; Init gives them no bound type
				// or handling.
				name = groundBlock.FindBound((mp00 + mp10) / 2, 0.0005);
				name.Name.GivenName = Xlator.XI("ecc3d810-841b-4a7d-a3a0-f6bec4edd77a", "Vänster snitt");
			}

			{	// Right
				name = groundBlock.FindBound((mp20 + mp13) / 2, 0.0005);
				name.Name.GivenName = Xlator.XI("2a456f01-acf1-4eea-b615-9f66c1976c04", "Höger snitt");
			}

			{	// Ovansida
				// The exposed ground top between mp10 and mp11, left of the slab, uses handling
				// index 3.
				name = groundBlock.FindBound((mp10 + mp11) / 2, 0.0005);
				name.Name.GivenName = Xlator.XI("95510f36-b4d9-4292-8f43-64ec9f0a45a4", "Ovansida");
				cd = p.Descr.BlockMapping[groundBlock].BoundMapping[name];
				cd.BoundType = CDBlockBound.BoundTypeType.NORMAL;
				cd.Handling = p.Descr.ListBoundHandling[3];
				p.Descr.ListBoundHandling[3].RefManager.Attach(cd);
			}
			{	// Vänster vot
				// This block and the next three cover the shared recess edges from the ground
				// block's side, all with handling index 3. Init never touches the slab block's
				// entries for these edges.
				name = groundBlock.FindBound((mp11 + mp01) / 2, 0.0005);
				name.Name.GivenName = Xlator.XI("4eaba737-0f75-49c4-b1e4-1d477847dc82", "Vänster insida vot");
				cd = p.Descr.BlockMapping[groundBlock].BoundMapping[name];
				cd.BoundType = CDBlockBound.BoundTypeType.NORMAL;
				cd.Handling = p.Descr.ListBoundHandling[3];
				p.Descr.ListBoundHandling[3].RefManager.Attach(cd);
			}
			{	// Ovansida vot
				name = groundBlock.FindBound((mp01 + mp02) / 2, 0.0005);
				name.Name.GivenName = Xlator.XI("9be0b7f6-db1c-4b41-9b80-c23fe85a0958", "Ovansida vot");
				cd = p.Descr.BlockMapping[groundBlock].BoundMapping[name];
				cd.BoundType = CDBlockBound.BoundTypeType.NORMAL;
				cd.Handling = p.Descr.ListBoundHandling[3];
				p.Descr.ListBoundHandling[3].RefManager.Attach(cd);
			}
			{	// Ovansida vot höger
				name = groundBlock.FindBound((mp02 + mp12) / 2, 0.0005);
				name.Name.GivenName = Xlator.XI("4ab5505c-be7a-4664-8193-972c1e2332fd", "Ovansida vot höger");
				cd = p.Descr.BlockMapping[groundBlock].BoundMapping[name];
				cd.BoundType = CDBlockBound.BoundTypeType.NORMAL;
				cd.Handling = p.Descr.ListBoundHandling[3];
				p.Descr.ListBoundHandling[3].RefManager.Attach(cd);
			}
			{	// Ovansida höger
				name = groundBlock.FindBound((mp12 + mp13) / 2, 0.0005);
				name.Name.GivenName = Xlator.XI("1d871d48-a12d-401c-926c-e0e84b940788", "Ovansida höger");
				cd = p.Descr.BlockMapping[groundBlock].BoundMapping[name];
				cd.BoundType = CDBlockBound.BoundTypeType.NORMAL;
				cd.Handling = p.Descr.ListBoundHandling[3];
				p.Descr.ListBoundHandling[3].RefManager.Attach(cd);
			}

			{	// Vänster sida
				// The slab's left side, on x2 between y3 and y4, is bound to handling index 2.
				name = slabBlock.FindBound((mp11 + mp21) / 2, 0.0005);
				name.Name.GivenName = Xlator.XI("d8345264-50ec-41e1-921f-caddade8c3fc", "Vänster sida");
				cd = p.Descr.BlockMapping[slabBlock].BoundMapping[name];
				cd.BoundType = CDBlockBound.BoundTypeType.NORMAL;
				cd.Handling = p.Descr.ListBoundHandling[2];
				p.Descr.ListBoundHandling[2].RefManager.Attach(cd);
			}
			{	// Höger
				// The slab's right side on x5 is only named, like the ground's right side.
				name = slabBlock.FindBound((mp13 + mp23) / 2, 0.0005);
				name.Name.GivenName = Xlator.XI("49c1beef-ca7d-4162-a4dc-36242aed2cb7", "Höger snitt");
			}
			{	// Ovansida
				// The slab top from mp21 to mp23 on y4 is bound to handling index 1.
				name = slabBlock.FindBound((mp21 + mp23) / 2, 0.0005);
				name.Name.GivenName = Xlator.XI("d92b202c-de38-4ba1-ac42-2a3bfe887db5", "Ovansida");
				cd = p.Descr.BlockMapping[slabBlock].BoundMapping[name];
				cd.BoundType = CDBlockBound.BoundTypeType.NORMAL;
				cd.Handling = p.Descr.ListBoundHandling[1];
				p.Descr.ListBoundHandling[1].RefManager.Attach(cd);
			}

			{	// Moving boundary
				// The moving bound is taken directly from the slab's block mapping rather than
				// through FindBound, and gets handling index 0.
				var mb = p.Descr.BlockMapping[slabBlock].MovingBound;
				mb.Handling = p.Descr.ListBoundHandling[0];
				p.Descr.ListBoundHandling[0].RefManager.Attach(mb);
			}

			// Runs only after every block and bound holds its handling, so it sees the final
			// description. Bound visibility and the mesh size analysis that follow also work from
			// that finished state.
			p.Descr.RecalcFilling();

			p.Descr.CheckBoundVisibility(false);

			// Mesh size
			p.MeshSize.Analyze(p.Descr);

			// Diagrams
			p.Results.AddDiagDef(new RSMeshDiagDef());
			// Four argument-free diagram definitions come first, followed by three animated color
			// maps, one each for temperature, maturity and strength.
			p.Results.AddDiagDef(new RSEventListDef());
			p.Results.AddDiagDef(new RSEarlyFreezingMapDef());
			p.Results.AddDiagDef(new RSTMaxExceededMapDef());
			// Animated color maps
			p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("4c8cd1a8-a994-4c9f-85c0-e12345b5c785", "Animerad färgkarta"), RSResultValueTypeEnum.Temperature));
			p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("51108650-6d51-4602-9862-9eea1c685c30", "Animerad färgkarta"), RSResultValueTypeEnum.Maturity));
			p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("bf5608f9-fffa-4ba7-adc2-50a329bd1ce0", "Animerad färgkarta"), RSResultValueTypeEnum.Strength));
			// Block curves
			var diag = new RSCurveDiagDef(Xlator.XI("6c9b65f3-f4ae-41a4-9f80-14d135e85b11", "Blockens min/max/medel"), RSResultValueTypeEnum.Temperature);
			// Each block curve diagram holds min, max and average curves for the slab block only,
			// and the same trio repeats for temperature, maturity and strength.
			diag.ListDefs.Add(new RSBlockCurveDef(slabBlock, RSMinMaxAveEnum.Min));
			diag.ListDefs.Add(new RSBlockCurveDef(slabBlock, RSMinMaxAveEnum.Max));
			diag.ListDefs.Add(new RSBlockCurveDef(slabBlock, RSMinMaxAveEnum.Ave));
			p.Results.AddDiagDef(diag);
			diag = new RSCurveDiagDef(Xlator.XI("ff13959f-ee1a-4d2c-851c-e8b516bd2562", "Blockens min/max/medel"), RSResultValueTypeEnum.Maturity);
			diag.ListDefs.Add(new RSBlockCurveDef(slabBlock, RSMinMaxAveEnum.Min));
			diag.ListDefs.Add(new RSBlockCurveDef(slabBlock, RSMinMaxAveEnum.Max));
			diag.ListDefs.Add(new RSBlockCurveDef(slabBlock, RSMinMaxAveEnum.Ave));
			p.Results.AddDiagDef(diag);
			diag = new RSCurveDiagDef(Xlator.XI("bf483e2d-6d9e-4894-9fd1-187cdd65df9b", "Blockens min/max/medel"), RSResultValueTypeEnum.Strength);
			diag.ListDefs.Add(new RSBlockCurveDef(slabBlock, RSMinMaxAveEnum.Min));
			diag.ListDefs.Add(new RSBlockCurveDef(slabBlock, RSMinMaxAveEnum.Max));
			diag.ListDefs.Add(new RSBlockCurveDef(slabBlock, RSMinMaxAveEnum.Ave));
			p.Results.AddDiagDef(diag);
			// Channel curves
			diag = new RSCurveDiagDef(Xlator.XI("95775f28-5e3a-4025-a7b4-b9c27ccc30aa", "Mätdata jmf. simulering vot"), RSResultValueTypeEnum.Temperature);
			// Each channel is added twice, once with false as the second argument and once through
			// the single-argument overload, giving paired curves in the order ch1 to ch5.
			diag.ListDefs.Add(new RSChannelCurveDef(ch1, false));
			diag.ListDefs.Add(new RSChannelCurveDef(ch1));
			diag.ListDefs.Add(new RSChannelCurveDef(ch2, false));
			diag.ListDefs.Add(new RSChannelCurveDef(ch2));
			diag.ListDefs.Add(new RSChannelCurveDef(ch3, false));
			diag.ListDefs.Add(new RSChannelCurveDef(ch3));
			diag.ListDefs.Add(new RSChannelCurveDef(ch4, false));
			diag.ListDefs.Add(new RSChannelCurveDef(ch4));
			diag.ListDefs.Add(new RSChannelCurveDef(ch5, false));
			diag.ListDefs.Add(new RSChannelCurveDef(ch5));
			// The air channel is added once, with false, as the last curve of this temperature
			// diagram.
			diag.ListDefs.Add(new RSChannelCurveDef(chc, false));
			p.Results.AddDiagDef(diag);
			// The right-hand group runs ch6 to chb in the same paired pattern, again closed by the
			// air channel.
			diag = new RSCurveDiagDef(Xlator.XI("dc93d9f3-76e3-420e-81d5-03c4295604ee", "Mätdata jmf. simulering höger"), RSResultValueTypeEnum.Temperature);
			diag.ListDefs.Add(new RSChannelCurveDef(ch6, false));
			diag.ListDefs.Add(new RSChannelCurveDef(ch6));
			diag.ListDefs.Add(new RSChannelCurveDef(ch7, false));
			diag.ListDefs.Add(new RSChannelCurveDef(ch7));
			diag.ListDefs.Add(new RSChannelCurveDef(ch8, false));
			diag.ListDefs.Add(new RSChannelCurveDef(ch8));
			diag.ListDefs.Add(new RSChannelCurveDef(ch9, false));
			diag.ListDefs.Add(new RSChannelCurveDef(ch9));
			diag.ListDefs.Add(new RSChannelCurveDef(cha, false));
			diag.ListDefs.Add(new RSChannelCurveDef(cha));
			diag.ListDefs.Add(new RSChannelCurveDef(chb, false));
			diag.ListDefs.Add(new RSChannelCurveDef(chb));
			diag.ListDefs.Add(new RSChannelCurveDef(chc, false));
			p.Results.AddDiagDef(diag);
			// The maturity and strength diagrams repeat both channel groups without the air
			// channel. That gives six channel diagrams and sixteen diagram definitions in all.
			diag = new RSCurveDiagDef(Xlator.XI("10486816-f38e-4216-91cc-b1f8dddbef23", "Mätdata jmf. simulering vot"), RSResultValueTypeEnum.Maturity);
			diag.ListDefs.Add(new RSChannelCurveDef(ch1, false));
			diag.ListDefs.Add(new RSChannelCurveDef(ch1));
			diag.ListDefs.Add(new RSChannelCurveDef(ch2, false));
			diag.ListDefs.Add(new RSChannelCurveDef(ch2));
			diag.ListDefs.Add(new RSChannelCurveDef(ch3, false));
			diag.ListDefs.Add(new RSChannelCurveDef(ch3));
			diag.ListDefs.Add(new RSChannelCurveDef(ch4, false));
			diag.ListDefs.Add(new RSChannelCurveDef(ch4));
			diag.ListDefs.Add(new RSChannelCurveDef(ch5, false));
			diag.ListDefs.Add(new RSChannelCurveDef(ch5));
			p.Results.AddDiagDef(diag);
			diag = new RSCurveDiagDef(Xlator.XI("0065ee01-2a3a-4169-87ff-b75648f7f4ae", "Mätdata jmf. simulering höger"), RSResultValueTypeEnum.Maturity);
			diag.ListDefs.Add(new RSChannelCurveDef(ch6, false));
			diag.ListDefs.Add(new RSChannelCurveDef(ch6));
			diag.ListDefs.Add(new RSChannelCurveDef(ch7, false));
			diag.ListDefs.Add(new RSChannelCurveDef(ch7));
			diag.ListDefs.Add(new RSChannelCurveDef(ch8, false));
			diag.ListDefs.Add(new RSChannelCurveDef(ch8));
			diag.ListDefs.Add(new RSChannelCurveDef(ch9, false));
			diag.ListDefs.Add(new RSChannelCurveDef(ch9));
			diag.ListDefs.Add(new RSChannelCurveDef(cha, false));
			diag.ListDefs.Add(new RSChannelCurveDef(cha));
			diag.ListDefs.Add(new RSChannelCurveDef(chb, false));
			diag.ListDefs.Add(new RSChannelCurveDef(chb));
			p.Results.AddDiagDef(diag);
			diag = new RSCurveDiagDef(Xlator.XI("28d87a58-89ff-46ba-9ac5-c5e56cbbe607", "Mätdata jmf. simulering vot"), RSResultValueTypeEnum.Strength);
			diag.ListDefs.Add(new RSChannelCurveDef(ch1, false));
			diag.ListDefs.Add(new RSChannelCurveDef(ch1));
			diag.ListDefs.Add(new RSChannelCurveDef(ch2, false));
			diag.ListDefs.Add(new RSChannelCurveDef(ch2));
			diag.ListDefs.Add(new RSChannelCurveDef(ch3, false));
			diag.ListDefs.Add(new RSChannelCurveDef(ch3));
			diag.ListDefs.Add(new RSChannelCurveDef(ch4, false));
			diag.ListDefs.Add(new RSChannelCurveDef(ch4));
			diag.ListDefs.Add(new RSChannelCurveDef(ch5, false));
			diag.ListDefs.Add(new RSChannelCurveDef(ch5));
			p.Results.AddDiagDef(diag);
			diag = new RSCurveDiagDef(Xlator.XI("01276f93-f8fb-40cd-a94a-e9104aca9a54", "Mätdata jmf. simulering höger"), RSResultValueTypeEnum.Strength);
			diag.ListDefs.Add(new RSChannelCurveDef(ch6, false));
			diag.ListDefs.Add(new RSChannelCurveDef(ch6));
			diag.ListDefs.Add(new RSChannelCurveDef(ch7, false));
			diag.ListDefs.Add(new RSChannelCurveDef(ch7));
			diag.ListDefs.Add(new RSChannelCurveDef(ch8, false));
			diag.ListDefs.Add(new RSChannelCurveDef(ch8));
			diag.ListDefs.Add(new RSChannelCurveDef(ch9, false));
			diag.ListDefs.Add(new RSChannelCurveDef(ch9));
			diag.ListDefs.Add(new RSChannelCurveDef(cha, false));
			diag.ListDefs.Add(new RSChannelCurveDef(cha));
			diag.ListDefs.Add(new RSChannelCurveDef(chb, false));
			diag.ListDefs.Add(new RSChannelCurveDef(chb));
			p.Results.AddDiagDef(diag);
		}
	}
}

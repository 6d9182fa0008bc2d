/*
 * Builds a complete two-dimensional temperature simulation setup for three concrete blocks: a
 * lower wall section, a slab above it, and a young-concrete wall on top of the slab. Init first
 * creates the shared description objects (weather, boundary handlings, block handlings). It then
 * lays out named base points through a size manager, builds blocks from those points, and wires
 * each block edge to a handling. Along the way it records left/right handling pairs in a symmetry
 * object. Finally it places measurement channels and registers the result diagrams. Most steps
 * read objects stored by earlier steps by list index or by mapping key, so the order of the calls
 * matters.
 */
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.StructureGeometry;
using System.Collections.Generic;

namespace TELVINO.ConTeSt.Problem
{
	/// <summary>
	/// A young concrete wall cast on top of an old slab, which in turn rests on an old wall section below.
	/// The old wall and the slab are old concrete; the upper wall is young concrete with a moving casting bound.
	/// </summary>
	public static class Wall03
	{
		/// <summary>
		/// Fills an empty-looking TELVINOProblem2D in place; nothing is returned, and every object
		/// created here is reachable afterwards only through p.
		/// </summary>
		public static void Init(TELVINOProblem2D p)
		{
			// The symmetry object is stored on p while still empty; later steps fill it through
			// the local reference, so both names point to the same instance.
			TMSymmetry symmetry = new TMSymmetry();
			p.tmSymmetry = symmetry;
			p.Descr.ListCableHandling.Add(new CastingDescription.CDCableHandling(Xlator.XI("d40a53fe-3dde-4603-9e3e-5693c7a180a6", "Kabelhantering1")));
			p.Descr.ListHoleHandling.Add(new CastingDescription.CDHoleHandling(Xlator.XI("ff4ef5b2-e0b1-4a6a-b453-5ad9e6ea1ab9", "Rörhantering1")));
			// This is the only weather added here, so every later ListWeather[0] refers to it.
			// Adding another weather before it would silently retarget all ten boundary handlings
			// below.
			p.Descr.ListWeather.Add(new CastingDescription.CDWeather(Xlator.XI("29a82b57-f3a5-41e3-8ea1-3cacb1d46b51", "Vädret"), p.IsMoist));

			// The moving casting bound handling gets no Weather. It is attached further down to
			// block3's MovingBound rather than to any edge mapping.
			CastingDescription.CDBdHMoving movable = new CastingDescription.CDBdHMoving(Xlator.XI("2aee7db4-4341-4287-ab69-04490eade1bc", "Rörlig gjutrand"))
			{
				TempDiff = 5
			};
			p.Descr.ListBoundHandling.Add(movable);

			// Each boundary handling follows the same three steps: create it with Weather set,
			// attach it to the weather's RefManager, and add it to ListBoundHandling. Setting
			// Weather without the Attach call would leave the weather's reference list out of step
			// with the handlings that use it.
			CastingDescription.CDBdHVertical vertLeft_bound = new CastingDescription.CDBdHVertical(Xlator.XI("12e7e76c-0a22-4a11-b774-ad2044d67b0e", "Vänster sida gammal vägg"), false)
			{
				Weather = p.Descr.ListWeather[0]
			};
			p.Descr.ListWeather[0].RefManager.Attach(vertLeft_bound);
			p.Descr.ListBoundHandling.Add(vertLeft_bound);
			CastingDescription.CDBdHVertical vertRight_bound = new CastingDescription.CDBdHVertical(Xlator.XI("6d138912-947d-483b-aeef-436faed89e12", "Höger sida gammal vägg"), false)
			{
				Weather = p.Descr.ListWeather[0]
			};
			p.Descr.ListWeather[0].RefManager.Attach(vertRight_bound);
			p.Descr.ListBoundHandling.Add(vertRight_bound);
			CastingDescription.CDBdHBottomOldC bottomLeft_bound = new CastingDescription.CDBdHBottomOldC(Xlator.XI("6cf299f2-8844-4a23-8bf5-baf92543517c", "Undersida vänster gammal betong"), false)
			{
				Weather = p.Descr.ListWeather[0]
			};
			p.Descr.ListWeather[0].RefManager.Attach(bottomLeft_bound);
			p.Descr.ListBoundHandling.Add(bottomLeft_bound);
			CastingDescription.CDBdHBottomOldC bottomRight_bound = new CastingDescription.CDBdHBottomOldC(Xlator.XI("bc6a8fab-71e6-4ff7-a3e8-a19f146a88fa", "Undersida höger gammal betong"), false)
			{
				Weather = p.Descr.ListWeather[0]
			};
			p.Descr.ListWeather[0].RefManager.Attach(bottomRight_bound);
			p.Descr.ListBoundHandling.Add(bottomRight_bound);
			CastingDescription.CDBdHTopYC topmidOldC_bound = new CastingDescription.CDBdHTopYC(Xlator.XI("f2bf73cd-bbd8-41f7-b1d5-d1a886731e9e", "Ovansida mitt gammal betong"), false)
			{
				Weather = p.Descr.ListWeather[0]
			};
			p.Descr.ListWeather[0].RefManager.Attach(topmidOldC_bound);
			p.Descr.ListBoundHandling.Add(topmidOldC_bound);
			CastingDescription.CDBdHTopYC topRightOldC_bound = new CastingDescription.CDBdHTopYC(Xlator.XI("d61dce35-2e8b-4b8b-9589-fc249574320b", "Ovansida höger gammal betong"), false)
			{
				Weather = p.Descr.ListWeather[0]
			};
			p.Descr.ListWeather[0].RefManager.Attach(topRightOldC_bound);
			p.Descr.ListBoundHandling.Add(topRightOldC_bound);
			CastingDescription.CDBdHTopYC topLeftOldC_bound = new CastingDescription.CDBdHTopYC(Xlator.XI("d05e35d5-b05d-4855-87cd-e186648fba8a", "Ovansida vänster gammal betong"), false)
			{
				Weather = p.Descr.ListWeather[0]
			};
			p.Descr.ListWeather[0].RefManager.Attach(topLeftOldC_bound);
			p.Descr.ListBoundHandling.Add(topLeftOldC_bound);
			// top_bound is used only for block3's upper edge, while the three handlings above
			// serve the slab's upper edges. All four share the CDBdHTopYC type.
			CastingDescription.CDBdHTopYC top_bound = new CastingDescription.CDBdHTopYC(Xlator.XI("2d3185c0-2f59-4cfa-a35b-d2d0fe965490", "Ovansida ung betong"), false)
			{
				Weather = p.Descr.ListWeather[0]
			};
			p.Descr.ListWeather[0].RefManager.Attach(top_bound);
			p.Descr.ListBoundHandling.Add(top_bound);
			// Unlike the old-wall vertical handlings, the young-concrete edge handlings use
			// CDBdHVerticalYC with two flags. These go to block3's left and right edges.
			CastingDescription.CDBdHVerticalYC leftEdge_bound = new CastingDescription.CDBdHVerticalYC(Xlator.XI("7dcb86c9-447f-4f38-8ce7-fea0008ab1fb", "Vänster sida ung betong"), true, false)
			{
				Weather = p.Descr.ListWeather[0]
			};
			p.Descr.ListWeather[0].RefManager.Attach(leftEdge_bound);
			p.Descr.ListBoundHandling.Add(leftEdge_bound);
			CastingDescription.CDBdHVerticalYC rightEdge_bound = new CastingDescription.CDBdHVerticalYC(Xlator.XI("8d78ad61-f43d-4af1-8e49-04651736b7bf", "Höger sida ung betong"), true, false)
			{
				Weather = p.Descr.ListWeather[0]
			};
			p.Descr.ListWeather[0].RefManager.Attach(rightEdge_bound);
			p.Descr.ListBoundHandling.Add(rightEdge_bound);

			// Add order fixes the indices used later: index 0 is the old-concrete handling (blocks
			// 1 and 2) and index 1 the young-concrete handling (block 3). Swapping these two lines
			// would swap the materials.
			p.Descr.ListBlockHandling.Add(new CastingDescription.CDBlHOldConcrete(Xlator.XI("0864df50-df6b-42d4-aa9f-a2d8c2d8b418", "Gammal betong"), CDSimTypeEnum.Temp));
			p.Descr.ListBlockHandling.Add(new CastingDescription.CDBlHYoungConcrete(Xlator.XI("2cc7a82c-567f-436b-8125-d8224a5224b1", "Ung betong"), CDSimTypeEnum.Temp));

			// The size manager must be set before any AddBasePoint call, since each point is built
			// from coordinate names such as "x2" and "y1" that it resolves.
			p.Geo.SizeManager = new SGSMWall03();

			// Points are given by named coordinates, not numbers, so the actual sizes come from
			// SGSMWall03. x1..x7 and y1..y4 are combined so that block edges share endpoints.
			SGPoint gp1 = p.Geo.AddBasePoint("x2", "y1", p.Geo.SizeManager);//1
			SGPoint gp2 = p.Geo.AddBasePoint("x3", "y1", p.Geo.SizeManager);//2
			SGPoint gp3 = p.Geo.AddBasePoint("x1", "y2", p.Geo.SizeManager);//3
			SGPoint gp4 = p.Geo.AddBasePoint("x2", "y2", p.Geo.SizeManager);//4
			SGPoint gp5 = p.Geo.AddBasePoint("x3", "y2", p.Geo.SizeManager);//5
			SGPoint gp6 = p.Geo.AddBasePoint("x4", "y2", p.Geo.SizeManager);//6
			SGPoint gp7 = p.Geo.AddBasePoint("x1", "y3", p.Geo.SizeManager);//7
			SGPoint gp8 = p.Geo.AddBasePoint("x5", "y3", p.Geo.SizeManager);//8
			SGPoint gp9 = p.Geo.AddBasePoint("x6", "y3", p.Geo.SizeManager);//9
			SGPoint gp10 = p.Geo.AddBasePoint("x7", "y3", p.Geo.SizeManager);//10
			SGPoint gp11 = p.Geo.AddBasePoint("x5", "y4", p.Geo.SizeManager);//11
			SGPoint gp12 = p.Geo.AddBasePoint("x6", "y4", p.Geo.SizeManager);//12

			// The lower wall section is the rectangle gp1-gp2-gp5-gp4, spanning x2..x3 and y1..y2.
			// Its top edge gp5-gp4 is the same segment as part of the slab's bottom edge.
			SGBlock block1 = p.AddBlock(new List<SGPoint>() { gp1, gp2, gp5, gp4 });
			block1.Name.GivenName = Xlator.XI("d040a38f-c22e-467b-bc50-6bc9fb460edd", "Undre väggsektion");
			// The block mapping entry is indexed right after AddBlock, so AddBlock must create the
			// entry for the new block. Handling assignment is paired with Attach on the handling's
			// RefManager, as for weather.
			p.Descr.BlockMapping[block1].IsYoungConcrete = false;
			p.Descr.BlockMapping[block1].Handling = p.Descr.ListBlockHandling[0];
			p.Descr.BlockMapping[block1].Handling.RefManager.Attach(p.Descr.BlockMapping[block1]);
			// The slab outline runs along y2 from x1 to x4 through gp4 and gp5 shared with block1.
			// It then returns along y3 from x7 back to x1 through gp9 and gp8 shared with block3.
			// Listing the shared points as vertices splits the edges so each part becomes its own
			// bound.
			SGBlock block2 = p.AddBlock(new List<SGPoint>() { gp3, gp4, gp5, gp6, gp10, gp9, gp8, gp7 });
			block2.Name.GivenName = Xlator.XI("50e26d12-db68-4caa-8470-336380cb490f", "Undre bjälklag");
			p.Descr.BlockMapping[block2].IsYoungConcrete = false;
			p.Descr.BlockMapping[block2].Handling = p.Descr.ListBlockHandling[0];
			p.Descr.BlockMapping[block2].Handling.RefManager.Attach(p.Descr.BlockMapping[block2]);
			// The upper wall spans x5..x6 and y3..y4. Its bottom edge gp8-gp9 coincides with the
			// slab's middle top segment.
			SGBlock block3 = p.AddBlock(new List<SGPoint>() { gp8, gp9, gp12, gp11 });
			block3.Name.GivenName = Xlator.XI("25a611be-0e6b-4a5e-8e87-18c90b7ee397", "Övre vägg");
			p.Descr.BlockMapping[block3].IsYoungConcrete = true;
			p.Descr.BlockMapping[block3].Handling = p.Descr.ListBlockHandling[1];
			p.Descr.BlockMapping[block3].Handling.RefManager.Attach(p.Descr.BlockMapping[block3]);
			// HeightSpeed filling is set only on block3, the one young-concrete block and the one
			// given a moving bound below.
			p.Descr.BlockMapping[block3].Filling.Type = CastingDescription.CDFillingYC.FillingType.HeightSpeed;

			// Nine channels form a 3 by 3 grid from the named coordinates mx1..mx3 and my1..my3.
			// They are used below in the channel comparison diagrams.
			SGMeasurementChannel mchannel1 = p.AddChannel("mx1", "my1", Xlator.XI("3c989b89-c1a3-4fa0-8ba6-5ac266382e38", "Nedre vänster ung betong"));
			SGMeasurementChannel mchannel2 = p.AddChannel("mx2", "my1", Xlator.XI("d6938144-1c27-46e7-9901-f7267d68d264", "Nedre mitten ung betong"));
			SGMeasurementChannel mchannel3 = p.AddChannel("mx3", "my1", Xlator.XI("dd67afe2-f086-4423-a06a-4533804bb05d", "Nedre höger ung betong"));
			SGMeasurementChannel mchannel4 = p.AddChannel("mx1", "my2", Xlator.XI("5ae2c87c-6fca-4971-812f-0fd54330c724", "Mitten vänster ung betong"));
			SGMeasurementChannel mchannel5 = p.AddChannel("mx2", "my2", Xlator.XI("e58afff2-cbc6-4f60-9f35-8fbc94129a8e", "Mitten mitten ung betong"));
			SGMeasurementChannel mchannel6 = p.AddChannel("mx3", "my2", Xlator.XI("d17f650b-18aa-4bcb-914b-77b1ab347d47", "Mitten höger ung betong"));
			SGMeasurementChannel mchannel7 = p.AddChannel("mx1", "my3", Xlator.XI("5aea45df-f80b-4fb7-9d57-c064b118780b", "Övre vänstra ung betong"));
			SGMeasurementChannel mchannel8 = p.AddChannel("mx2", "my3", Xlator.XI("387cb329-1d96-415c-8466-0161a9cffe68", "Övre mitten ung betong"));
			SGMeasurementChannel mchannel9 = p.AddChannel("mx3", "my3", Xlator.XI("112b3d01-410d-4ca2-8393-2810d3964ab1", "Övre höger ung betong"));

			// The air channel has no position. It is added only to the temperature comparison
			// diagram, not to the maturity or strength ones.
			SGMeasurementChannel mchannel10 = p.AddChannel(SGMeasurementChannel.TypeEnum.Air, Xlator.XI("4005f3c7-bb8e-4f82-919a-f961e0c7508b", "Luft"));

			// Each bound is found by the midpoint of its two end points with a 0.0005 tolerance.
			// For example, (gp1+gp4)/2 lies halfway up block1's left edge at x2, between y1 and
			// y2. The tolerance is in the same units as the size manager's coordinates.
			SGBlockBound blockBound1 = block1.FindBound((gp1 + gp4)/2, 0.0005);
			blockBound1.Name.GivenName = Xlator.XI("df5da8de-0819-40c4-b0f8-7d4b3f3f166f", "Vänster sida");
			{
				// The inner braces only scope a fresh blockBoundMapping variable per edge, which
				// lets the same name be reused in each block.
				CDBlockBound blockBoundMapping = p.Descr.BlockMapping[block1].BoundMapping[blockBound1];
				blockBoundMapping.BoundType = CDBlockBound.BoundTypeType.NORMAL;
				blockBoundMapping.Handling = vertLeft_bound;
				vertLeft_bound.RefManager.Attach(blockBoundMapping);
			}
			blockBound1 = block1.FindBound((gp2 + gp5) / 2, 0.0005);
			blockBound1.Name.GivenName = Xlator.XI("e89cef54-35c6-46d0-bea7-d88e44a6244d", "Höger sida");
			{
				CDBlockBound blockBoundMapping = p.Descr.BlockMapping[block1].BoundMapping[blockBound1];
				blockBoundMapping.BoundType = CDBlockBound.BoundTypeType.NORMAL;
				blockBoundMapping.Handling = vertRight_bound;
				vertRight_bound.RefManager.Attach(blockBoundMapping);
				// The pair is registered once, on the right-side mapping, after both the left and
				// the right mappings have their handlings. The same pattern repeats for the slab
				// bottom, the slab top sides, and the young wall sides.
				symmetry.Add(blockBoundMapping, vertLeft_bound, vertRight_bound);
			}
			// Block1's bottom edge only gets a name here. No handling is assigned to it in this
			// method.
			blockBound1 = block1.FindBound((gp1 + gp2) / 2, 0.0005);
			blockBound1.Name.GivenName = Xlator.XI("e30a4c8e-a9c5-4c5a-8a0a-1cb4113bcad3", "Undersida");

			SGBlockBound blockBound2 = block2.FindBound((gp3 + gp4) / 2, 0.0005);
			blockBound2.Name.GivenName = Xlator.XI("5daa98dc-2029-4140-8cc1-2a5618ca4707", "Undersida vänster");
			{
				CDBlockBound blockBoundMapping = p.Descr.BlockMapping[block2].BoundMapping[blockBound2];
				blockBoundMapping.BoundType = CDBlockBound.BoundTypeType.NORMAL;
				blockBoundMapping.Handling = bottomLeft_bound;
				bottomLeft_bound.RefManager.Attach(blockBoundMapping);
			}
			blockBound2 = block2.FindBound((gp5 + gp6) / 2, 0.0005);
			blockBound2.Name.GivenName = Xlator.XI("85bd4d30-0184-4fca-8214-b85e96ad1ce8", "Undersida höger");
			{
				CDBlockBound blockBoundMapping = p.Descr.BlockMapping[block2].BoundMapping[blockBound2];
				blockBoundMapping.BoundType = CDBlockBound.BoundTypeType.NORMAL;
				blockBoundMapping.Handling = bottomRight_bound;
				bottomRight_bound.RefManager.Attach(blockBoundMapping);
				symmetry.Add(blockBoundMapping, bottomLeft_bound, bottomRight_bound);
			}
			// The two vertical cut edges of the slab, at x1 and between x4 and x7, are only named.
			// They get no handling here.
			blockBound2 = block2.FindBound((gp3 + gp7) / 2, 0.0005);
			blockBound2.Name.GivenName = Xlator.XI("9deaae2d-cf67-4a33-86f9-0f596a5b6d14", "Vänster snitt");
			blockBound2 = block2.FindBound((gp6 + gp10) / 2, 0.0005);
			blockBound2.Name.GivenName = Xlator.XI("01d2be2b-e359-468f-a2fc-b345d82e7fb4", "Höger snitt");
			blockBound2 = block2.FindBound((gp7 + gp8) / 2, 0.0005);
			blockBound2.Name.GivenName = Xlator.XI("f0ca5378-b0cb-49cf-845b-b1494d978e2c", "Ovansida vänster");
			{
				CDBlockBound blockBoundMapping = p.Descr.BlockMapping[block2].BoundMapping[blockBound2];
				blockBoundMapping.BoundType = CDBlockBound.BoundTypeType.NORMAL;
				blockBoundMapping.Handling = topLeftOldC_bound;
				topLeftOldC_bound.RefManager.Attach(blockBoundMapping);
			}
			// The midpoint of gp8-gp9 picks the slab's top segment that lies under the young wall.
			// It still gets an old-concrete top handling, but it is not part of the symmetry pair
			// registered two edges later.
			blockBound2 = block2.FindBound((gp8 + gp9) / 2, 0.0005);
			blockBound2.Name.GivenName = Xlator.XI("129157d7-f210-4e62-b593-a2823eacfb80", "Ovansida mitt");
			{
				CDBlockBound blockBoundMapping = p.Descr.BlockMapping[block2].BoundMapping[blockBound2];
				blockBoundMapping.BoundType = CDBlockBound.BoundTypeType.NORMAL;
				blockBoundMapping.Handling = topmidOldC_bound;
				topmidOldC_bound.RefManager.Attach(blockBoundMapping);
			}
			blockBound2 = block2.FindBound((gp9 + gp10) / 2, 0.0005);
			blockBound2.Name.GivenName = Xlator.XI("8be3decd-3bd6-4aa6-a532-b8f8a72246dd", "Ovansida höger");
			{
				CDBlockBound blockBoundMapping = p.Descr.BlockMapping[block2].BoundMapping[blockBound2];
				blockBoundMapping.BoundType = CDBlockBound.BoundTypeType.NORMAL;
				blockBoundMapping.Handling = topRightOldC_bound;
				topRightOldC_bound.RefManager.Attach(blockBoundMapping);
				symmetry.Add(blockBoundMapping, topLeftOldC_bound, topRightOldC_bound);
			}


			// Block3's bottom edge, shared with the slab, is not looked up or named here. Only its
			// left, right and top edges get handlings.
			SGBlockBound blockBound3 = block3.FindBound((gp8 + gp11) / 2, 0.0005);
			blockBound3.Name.GivenName = Xlator.XI("9e870dad-96a6-42ea-9114-e8cd9d4b675e", "Vänster sida");
			{
				CDBlockBound blockBoundMapping = p.Descr.BlockMapping[block3].BoundMapping[blockBound3];
				blockBoundMapping.BoundType = CDBlockBound.BoundTypeType.NORMAL;
				blockBoundMapping.Handling = leftEdge_bound;
				leftEdge_bound.RefManager.Attach(blockBoundMapping);
			}
			blockBound3 = block3.FindBound((gp9 + gp12) / 2, 0.0005);
			blockBound3.Name.GivenName = Xlator.XI("d087af6f-b1a9-4c71-9739-4e54db97b07d", "Höger sida");
			{
				CDBlockBound blockBoundMapping = p.Descr.BlockMapping[block3].BoundMapping[blockBound3];
				blockBoundMapping.BoundType = CDBlockBound.BoundTypeType.NORMAL;
				blockBoundMapping.Handling = rightEdge_bound;
				rightEdge_bound.RefManager.Attach(blockBoundMapping);
				symmetry.Add(blockBoundMapping, leftEdge_bound, rightEdge_bound);
			}
			blockBound3 = block3.FindBound((gp11 + gp12) / 2, 0.0005);
			blockBound3.Name.GivenName = Xlator.XI("e082811f-7dc7-4d47-8142-1b26f2ea594b", "Ovansida");
			{
				CDBlockBound blockBoundMapping = p.Descr.BlockMapping[block3].BoundMapping[blockBound3];
				blockBoundMapping.BoundType = CDBlockBound.BoundTypeType.NORMAL;
				blockBoundMapping.Handling = top_bound;
				top_bound.RefManager.Attach(blockBoundMapping);
			}
			// The moving casting bound belongs to block3's mapping as a whole, not to a single
			// edge. It uses the same attach pairing as the edge mappings.
			p.Descr.BlockMapping[block3].MovingBound.Handling = movable;
			movable.RefManager.Attach(p.Descr.BlockMapping[block3].MovingBound);

			// These three calls come after every block, bound and moving-bound mapping above is
			// set. Whatever they derive from p.Descr therefore sees the finished setup; the mesh
			// analysis in particular reads the whole description.
			p.Descr.RecalcFilling();
			p.Descr.CheckBoundVisibility(false);
			p.MeshSize.Analyze(p.Descr);


			// Registers the general result views: the mesh, the event list, two maps, and three
			// animated colour maps that differ only in the value type shown.
			p.Results.AddDiagDef(new RSMeshDiagDef());
			p.Results.AddDiagDef(new RSEventListDef());
			p.Results.AddDiagDef(new RSEarlyFreezingMapDef());
			p.Results.AddDiagDef(new RSTMaxExceededMapDef());
			p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("a1940590-b422-43e9-a813-647f2af16680", "Animerad färgkarta"), RSResultValueTypeEnum.Temperature));
			p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("e9ded822-ba0c-4310-97bd-fe0af012bef6", "Animerad färgkarta"), RSResultValueTypeEnum.Maturity));
			p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("29ea3770-f571-4dd2-bda9-56e8540b2916", "Animerad färgkarta"), RSResultValueTypeEnum.Strength));

			// Block min-max-ave-diagram
			RSCurveDiagDef md = new RSCurveDiagDef(Xlator.XI("92410ae0-8dec-44a0-839f-c11c0a94b4b9", "Blockens min/max/medel"), RSResultValueTypeEnum.Temperature);
			md.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Min));
			md.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Max));
			md.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Ave));
			md.ListDefs.Add(new RSBlockCurveDef(block2, RSMinMaxAveEnum.Min));
			md.ListDefs.Add(new RSBlockCurveDef(block2, RSMinMaxAveEnum.Max));
			md.ListDefs.Add(new RSBlockCurveDef(block2, RSMinMaxAveEnum.Ave));
			md.ListDefs.Add(new RSBlockCurveDef(block1, RSMinMaxAveEnum.Min));
			md.ListDefs.Add(new RSBlockCurveDef(block1, RSMinMaxAveEnum.Max));
			md.ListDefs.Add(new RSBlockCurveDef(block1, RSMinMaxAveEnum.Ave));
			p.Results.AddDiagDef(md);
			// The maturity and strength diagrams include only block3, the young-concrete block.
			md = new RSCurveDiagDef(Xlator.XI("850eb992-617d-44e2-921c-0e5980c92df4", "Blockens min/max/medel"), RSResultValueTypeEnum.Maturity);
			md.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Min));
			md.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Max));
			md.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Ave));
			p.Results.AddDiagDef(md);
			md = new RSCurveDiagDef(Xlator.XI("a3d27eec-33f7-4e10-81a9-826ce245e219", "Blockens min/max/medel"), RSResultValueTypeEnum.Strength);
			md.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Min));
			md.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Max));
			md.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Ave));
			p.Results.AddDiagDef(md);

			// Channel-aktuella data
			md = new RSCurveDiagDef(Xlator.XI("4e8926aa-da4b-4c92-b283-804b08f9c132", "Mätdata jmf. simulering"), RSResultValueTypeEnum.Temperature);
			md.ListDefs.Add(new RSChannelCurveDef(mchannel1, false));
			md.ListDefs.Add(new RSChannelCurveDef(mchannel1, true));
			md.ListDefs.Add(new RSChannelCurveDef(mchannel2, false));
			md.ListDefs.Add(new RSChannelCurveDef(mchannel2, true));
			md.ListDefs.Add(new RSChannelCurveDef(mchannel3, false));
			md.ListDefs.Add(new RSChannelCurveDef(mchannel3, true));
			md.ListDefs.Add(new RSChannelCurveDef(mchannel4, false));
			md.ListDefs.Add(new RSChannelCurveDef(mchannel4, true));
			md.ListDefs.Add(new RSChannelCurveDef(mchannel5, false));
			md.ListDefs.Add(new RSChannelCurveDef(mchannel5, true));
			md.ListDefs.Add(new RSChannelCurveDef(mchannel6, false));
			md.ListDefs.Add(new RSChannelCurveDef(mchannel6, true));
			md.ListDefs.Add(new RSChannelCurveDef(mchannel7, false));
			md.ListDefs.Add(new RSChannelCurveDef(mchannel7, true));
			md.ListDefs.Add(new RSChannelCurveDef(mchannel8, false));
			md.ListDefs.Add(new RSChannelCurveDef(mchannel8, true));
			md.ListDefs.Add(new RSChannelCurveDef(mchannel9, false));
			md.ListDefs.Add(new RSChannelCurveDef(mchannel9, true));

			// The air channel is added only once, with false, and only to this temperature
			// diagram.
			md.ListDefs.Add(new RSChannelCurveDef(mchannel10, false));
			p.Results.AddDiagDef(md);
			// Same channel list as the temperature diagram but without the air channel, which
			// gives 18 curves per diagram here and in the strength diagram below.
			md = new RSCurveDiagDef(Xlator.XI("4c17e8ea-1463-47a3-bff8-20d164becff4", "Mätdata jmf. simulering"), RSResultValueTypeEnum.Maturity);
			md.ListDefs.Add(new RSChannelCurveDef(mchannel1, false));
			md.ListDefs.Add(new RSChannelCurveDef(mchannel1, true));
			md.ListDefs.Add(new RSChannelCurveDef(mchannel2, false));
			md.ListDefs.Add(new RSChannelCurveDef(mchannel2, true));
			md.ListDefs.Add(new RSChannelCurveDef(mchannel3, false));
			md.ListDefs.Add(new RSChannelCurveDef(mchannel3, true));
			md.ListDefs.Add(new RSChannelCurveDef(mchannel4, false));
			md.ListDefs.Add(new RSChannelCurveDef(mchannel4, true));
			md.ListDefs.Add(new RSChannelCurveDef(mchannel5, false));
			md.ListDefs.Add(new RSChannelCurveDef(mchannel5, true));
			md.ListDefs.Add(new RSChannelCurveDef(mchannel6, false));
			md.ListDefs.Add(new RSChannelCurveDef(mchannel6, true));
			md.ListDefs.Add(new RSChannelCurveDef(mchannel7, false));
			md.ListDefs.Add(new RSChannelCurveDef(mchannel7, true));
			md.ListDefs.Add(new RSChannelCurveDef(mchannel8, false));
			md.ListDefs.Add(new RSChannelCurveDef(mchannel8, true));
			md.ListDefs.Add(new RSChannelCurveDef(mchannel9, false));
			md.ListDefs.Add(new RSChannelCurveDef(mchannel9, true));
			p.Results.AddDiagDef(md);
			md = new RSCurveDiagDef(Xlator.XI("5c91361e-b99a-4f83-8cde-3f2d9fc87fb3", "Mätdata jmf. simulering"), RSResultValueTypeEnum.Strength);
			md.ListDefs.Add(new RSChannelCurveDef(mchannel1, false));
			md.ListDefs.Add(new RSChannelCurveDef(mchannel1, true));
			md.ListDefs.Add(new RSChannelCurveDef(mchannel2, false));
			md.ListDefs.Add(new RSChannelCurveDef(mchannel2, true));
			md.ListDefs.Add(new RSChannelCurveDef(mchannel3, false));
			md.ListDefs.Add(new RSChannelCurveDef(mchannel3, true));
			md.ListDefs.Add(new RSChannelCurveDef(mchannel4, false));
			md.ListDefs.Add(new RSChannelCurveDef(mchannel4, true));
			md.ListDefs.Add(new RSChannelCurveDef(mchannel5, false));
			md.ListDefs.Add(new RSChannelCurveDef(mchannel5, true));
			md.ListDefs.Add(new RSChannelCurveDef(mchannel6, false));
			md.ListDefs.Add(new RSChannelCurveDef(mchannel6, true));
			md.ListDefs.Add(new RSChannelCurveDef(mchannel7, false));
			md.ListDefs.Add(new RSChannelCurveDef(mchannel7, true));
			md.ListDefs.Add(new RSChannelCurveDef(mchannel8, false));
			md.ListDefs.Add(new RSChannelCurveDef(mchannel8, true));
			md.ListDefs.Add(new RSChannelCurveDef(mchannel9, false));
			md.ListDefs.Add(new RSChannelCurveDef(mchannel9, true));
			p.Results.AddDiagDef(md);
		}
	}
}

/*
 * Builds a complete two-block heat simulation setup on the given TELVINOProblem2D: a four-corner
 * block flagged as old concrete and a six-corner block flagged as young concrete, joined along one
 * shared edge. Init first fills the descriptor's handling lists. It then lays out eight base
 * points from named sizes, builds the two blocks, finds their edges by midpoint and ties each edge
 * to a handling. It ends by registering measurement channels and result diagrams. Handlings are
 * later picked by list index, so the order of the Add calls is part of the setup's contract. Each
 * time a handling or weather is assigned, Attach is called on the referenced object's RefManager
 * with the referrer.
 */
using System.Collections.Generic;
using TELVINO.ConTeSt;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.StructureGeometry;

namespace TELVINO.ConTeSt.Problem
{
	/// <summary>
	/// Holds no state of its own; everything it creates is stored on the problem passed to Init.
	/// </summary>
	public static class Slab04
	{
		/// <summary>
		/// Changes p in place. It expects p.Descr's weather and block-handling lists to be empty on
		/// entry, because later lines read ListWeather[0], ListBlockHandling[0] and
		/// ListBlockHandling[1] and assume those are the entries added here.
		/// </summary>
		public static void Init(TELVINOProblem2D p)
		{
			// The symmetry object is stored on p before it is filled. The local reference is kept
			// so that the Add calls further down fill the same instance p holds.
			TMSymmetry tmSymmetry = new TMSymmetry();
			p.tmSymmetry = tmSymmetry;
			// The cable and hole handlings are only registered in the lists; nothing later in Init
			// refers to them.
			p.Descr.ListCableHandling.Add(new CDCableHandling(Xlator.XI("4a291744-c803-4f0d-b39b-630b55138c78", "Kabelhantering1")));
			p.Descr.ListHoleHandling.Add(new CDHoleHandling(Xlator.XI("e4c3082b-6e59-46d7-a1fe-e9586703c277", "Rörhantering1")));
			// This is the only weather entry, so it sits at index 0, and every weather-bound
			// handling below reads it back through ListWeather[0]. p.IsMoist is passed once at
			// construction.
			p.Descr.ListWeather.Add(new CDWeather(Xlator.XI("e7b93446-5bb6-4180-8d54-9fae6153e9e2", "Vädret"), p.IsMoist));
			// The moving-bound handling gets no Weather, unlike the handlings that follow. It is
			// wired to the slab block's MovingBound near the end of Init.
			var bhMoving = new CDBdHMoving(Xlator.XI("9347191d-1fa8-4d07-8c13-d354fe60454a", "Rörlig gjutrand")) { TempDiff=5.0 };
			p.Descr.ListBoundHandling.Add(bhMoving);
			var bhBottomRight = new CDBdHBottomYC(Xlator.XI("365f9c41-dfd1-4d40-9e7a-bfbbc35085f9", "Undersida höger ung betong"), false) { Weather = p.Descr.ListWeather[0] };
			// The as-cast gives null instead of throwing if the handling were not a
			// CDAbsBoundHandlingRefWeather. The same pattern repeats for each of the five
			// handlings below.
			p.Descr.ListWeather[0].RefManager.Attach(bhBottomRight as CDAbsBoundHandlingRefWeather);
			p.Descr.ListBoundHandling.Add(bhBottomRight);
			var bhBottomLeft = new CDBdHBottomYC(Xlator.XI("081b4cda-1ede-47ed-8f10-115bae16b744", "Undersida vänster ung betong"), false) { Weather = p.Descr.ListWeather[0] };
			p.Descr.ListWeather[0].RefManager.Attach(bhBottomLeft as CDAbsBoundHandlingRefWeather);
			p.Descr.ListBoundHandling.Add(bhBottomLeft);
			var bhTopYoung = new CDBdHTopYCGlatt(Xlator.XI("739b3024-3e61-45c3-891d-96c358989f5e", "Ovansida ung betong"), false) { Weather = p.Descr.ListWeather[0] };
			p.Descr.ListWeather[0].RefManager.Attach(bhTopYoung as CDAbsBoundHandlingRefWeather);
			p.Descr.ListBoundHandling.Add(bhTopYoung);
			var bhLeftOld = new CDBdHVertical(Xlator.XI("5be2bedf-28ea-4ca6-8b58-43ace916acff", "Vänster sida gammal betong"), false) { Weather = p.Descr.ListWeather[0] };
			p.Descr.ListWeather[0].RefManager.Attach(bhLeftOld as CDAbsBoundHandlingRefWeather);
			p.Descr.ListBoundHandling.Add(bhLeftOld);
			var bhRightOld = new CDBdHVertical(Xlator.XI("2fc0001c-a7a2-4af2-ad2b-8bf735060e93", "Höger sida gammal betong"), false) { Weather = p.Descr.ListWeather[0] };
			p.Descr.ListWeather[0].RefManager.Attach(bhRightOld as CDAbsBoundHandlingRefWeather);
			p.Descr.ListBoundHandling.Add(bhRightOld);
			var bhTopOld = new CDBdHTopYC(Xlator.XI("2fe9a194-25d8-4883-a1d2-7358273318af", "Ovansida gammal betong"), false) { Weather = p.Descr.ListWeather[0] };
			p.Descr.ListWeather[0].RefManager.Attach(bhTopOld as CDAbsBoundHandlingRefWeather);
			p.Descr.ListBoundHandling.Add(bhTopOld);
			// The order of these two Adds fixes the indices used when the blocks are mapped: index
			// 0 is the old-concrete handling and index 1 the young-concrete one. Swapping them
			// would swap the materials of the two blocks.
			p.Descr.ListBlockHandling.Add(new CDBlHOldConcrete(Xlator.XI("022e9f47-57ac-41f0-a793-55aa1e8306c1", "Gammal betong"), CDSimTypeEnum.Temp));
			p.Descr.ListBlockHandling.Add(new CDBlHYoungConcrete(Xlator.XI("90d1b950-9c4c-42e9-a38b-725fbea851f3", "Ung betong"), CDSimTypeEnum.Temp));

			// The size manager must be set before any AddBasePoint, since every point is created
			// from size names that it resolves. There are four x names and three y names. The y1
			// row has two points, the y2 row four and the y3 row two.
			p.Geo.SizeManager = new SGSMSlab04();
			SGPoint p00 = p.Geo.AddBasePoint("x2", "y1", p.Geo.SizeManager);
			SGPoint p10 = p.Geo.AddBasePoint("x3", "y1", p.Geo.SizeManager);
			SGPoint p01 = p.Geo.AddBasePoint("x1", "y2", p.Geo.SizeManager);
			SGPoint p11 = p.Geo.AddBasePoint("x2", "y2", p.Geo.SizeManager);
			SGPoint p21 = p.Geo.AddBasePoint("x3", "y2", p.Geo.SizeManager);
			SGPoint p30 = p.Geo.AddBasePoint("x4", "y2", p.Geo.SizeManager);
			SGPoint p02 = p.Geo.AddBasePoint("x1", "y3", p.Geo.SizeManager);
			SGPoint p31 = p.Geo.AddBasePoint("x4", "y3", p.Geo.SizeManager);

			// The wall block spans x2 to x3 between the y1 and y2 rows. BlockMapping is indexed by
			// the block right after AddBlock, so this line relies on AddBlock having created that
			// entry.
			var blockWall = p.AddBlock(new List<SGPoint>() { p00, p10, p21, p11 });
			blockWall.Name.GivenName = Xlator.XI("a574eb5c-2c8a-4a47-8412-4cff5c26775c", "Vägg");
			p.Descr.BlockMapping[blockWall].IsYoungConcrete = false;
			// The handling is chosen by index into ListBlockHandling, and the Attach call on the
			// next line registers the block mapping with that handling.
			p.Descr.BlockMapping[blockWall].Handling = p.Descr.ListBlockHandling[0];
			p.Descr.BlockMapping[blockWall].Handling.RefManager.Attach(p.Descr.BlockMapping[blockWall]);
			// The slab block spans x1 to x4 between the y2 and y3 rows. Its y2 side is split at
			// p11 and p21, so the segment p11–p21 is exactly the wall's y2 edge and the two blocks
			// share it.
			var blockSlab = p.AddBlock(new List<SGPoint>() { p01, p11, p21, p30, p31, p02 });
			blockSlab.Name.GivenName = Xlator.XI("4f848af3-fc27-4f2c-a897-60a6ba9d226a", "Bjälklag");
			p.Descr.BlockMapping[blockSlab].IsYoungConcrete = true;
			p.Descr.BlockMapping[blockSlab].Handling = p.Descr.ListBlockHandling[1];
			p.Descr.BlockMapping[blockSlab].Handling.RefManager.Attach(p.Descr.BlockMapping[blockSlab]);

			// Channels are placed by size names rather than points. Positions mx1, mx3 and mx5
			// each carry three heights (my1 to my3), while mx2 and mx4 carry only my1. The
			// variables keep that x-then-y numbering.
			var channel11 = p.AddChannel("mx1", "my1", Xlator.XI("4829858c-6e50-4c16-b686-e122355a7e50", "Vänstra snitt undre ung betong"));
			var channel12 = p.AddChannel("mx1", "my2", Xlator.XI("aed32c07-866e-448a-b71d-36fee0f32997", "Vänstra snitt mitten ung betong"));
			var channel13 = p.AddChannel("mx1", "my3", Xlator.XI("fbd128a5-9c64-4cf2-a826-b5276d271836", "Vänstra snitt övre ung betong"));
			var channel21 = p.AddChannel("mx2", "my1", Xlator.XI("2639e71f-7a38-4cec-9a1e-95853d0aaf04", "Ovanför vägg vänster hörn ung betong"));
			var channel31 = p.AddChannel("mx3", "my1", Xlator.XI("8d55ac76-c26b-4a0b-b7e5-97f3f8805d44", "Ovanför vägg mitten undre ung betong"));
			var channel32 = p.AddChannel("mx3", "my2", Xlator.XI("0e2f38d7-fd01-43e4-9ed8-3efc31d4d6cc", "Ovanför vägg mitten mitten ung betong"));
			var channel33 = p.AddChannel("mx3", "my3", Xlator.XI("432d10f5-3502-42f6-9c75-4a6b4b8bf1ed", "Ovanför vägg mitten övre ung betong"));
			var channel41 = p.AddChannel("mx4", "my1", Xlator.XI("a06c3770-c79e-4ce2-b5d2-9a6e10492911", "Ovanför vägg höger hörn ung betong"));
			var channel51 = p.AddChannel("mx5", "my1", Xlator.XI("3e33f771-63b4-4e62-9221-951ec40275a1", "Högra snitt undre ung betong"));
			var channel52 = p.AddChannel("mx5", "my2", Xlator.XI("0b1ba8b2-952a-4c01-8557-b7a272773289", "Högra snitt mitten ung betong"));
			var channel53 = p.AddChannel("mx5", "my3", Xlator.XI("a3cb2c04-3b58-4e31-8263-2bea0d350006", "Högra snitt övre ung betong"));
			// The air channel is created by type and has no position.
			var channelAir = p.AddChannel(SGMeasurementChannel.TypeEnum.Air, Xlator.XI("2fde42a4-68a6-47c3-a3a0-2650beb6b2e1", "Luft"));

			// Each edge is found by probing its midpoint with a tolerance of 0.0005. For example,
			// if p00 were (0.1, 0.0) and p10 were (0.3, 0.0), the probe would be (0.2, 0.0), which
			// lies on that edge and on no other edge of the block. Any change to the corner points
			// must keep each midpoint on its own edge. This y1 edge of the wall is only named; no
			// BoundType or Handling is set on it here.
			var walletop = blockWall.FindBound((p00+p10)/2.0, 0.0005);
			walletop.Name.GivenName = Xlator.XI("7b1aaedf-a131-4b29-953c-9610c55016bb", "Undersida");
			var wallleft = blockWall.FindBound((p00+p11)/2.0, 0.0005);
			wallleft.Name.GivenName = Xlator.XI("0e7896cf-5406-423a-9932-2984647b0d0f", "Vänster sida");
			// The bound found above is used as the key into the block's BoundMapping, so the
			// lookup must follow FindBound on the same block.
			var bwawl = p.Descr.BlockMapping[blockWall].BoundMapping[wallleft];
			bwawl.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			bwawl.Handling = bhLeftOld;
			bhLeftOld.RefManager.Attach(bwawl as CDAbsBound);
			var wallright = blockWall.FindBound((p10+p21)/2.0, 0.0005);
			wallright.Name.GivenName = Xlator.XI("49cbb7f6-7d4c-4f41-818f-8fc2b9e7a159", "Höger sida");
			var bwar = p.Descr.BlockMapping[blockWall].BoundMapping[wallright];
			bwar.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			bwar.Handling = bhRightOld;
			bhRightOld.RefManager.Attach(bwar as CDAbsBound);
			// Registers the right wall bound with both vertical old-concrete handlings. The left
			// bound is not passed, only its handling.
			tmSymmetry.Add(bwar, bhLeftOld, bhRightOld);
			// The p11–p21 midpoint hits the edge the wall shares with the slab. Only the wall's
			// mapping of that edge gets a handling; the slab's side of it is never looked up.
			var wallbottom = blockWall.FindBound((p11+p21)/2.0, 0.0005);
			wallbottom.Name.GivenName = Xlator.XI("ddfcf577-9046-40f5-8e27-485b7eca20a2", "Ovansida");
			var bwaw = p.Descr.BlockMapping[blockWall].BoundMapping[wallbottom];
			bwaw.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			bwaw.Handling = bhTopOld;
			bhTopOld.RefManager.Attach(bwaw as CDAbsBound);

			// The slab's x1 and x4 edges are found and named only; their mappings keep whatever
			// BoundType and Handling they already had.
			var slableft = blockSlab.FindBound((p01+p02)/2.0, 0.0005);
			slableft.Name.GivenName = Xlator.XI("c4397a6e-8460-4bf0-a428-95dc5664cb5f", "Vänster snitt");
			var slabright = blockSlab.FindBound((p30+p31)/2.0, 0.0005);
			slabright.Name.GivenName = Xlator.XI("9d3b05c6-6532-4768-a30a-60cb0098c811", "Höger snitt");
			// This is the part of the slab's y2 side from x1 to x2, left of the wall. The part
			// from x3 to x4 is handled next, and the middle part is the shared edge.
			var slabbottomleft = blockSlab.FindBound((p01+p11)/2.0, 0.0005);
			slabbottomleft.Name.GivenName = Xlator.XI("c1c362fd-9e18-4195-9add-5ddc4c3aacc7", "Undersida vänster");
			var bsblomra = p.Descr.BlockMapping[blockSlab].BoundMapping[slabbottomleft];
			bsblomra.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			bsblomra.Handling = bhBottomLeft;
			bhBottomLeft.RefManager.Attach(bsblomra as CDAbsBound);
			var slabbottom = blockSlab.FindBound((p21+p30)/2.0, 0.0005);
			slabbottom.Name.GivenName = Xlator.XI("27583619-2fef-4e02-9a2f-be689ca86218", "Undersida höger");
			var bsba = p.Descr.BlockMapping[blockSlab].BoundMapping[slabbottom];
			bsba.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			bsba.Handling = bhBottomRight;
			bhBottomRight.RefManager.Attach(bsba as CDAbsBound);
			// Pairs the right bottom bound with the left and right bottom handlings, in the same
			// way as the wall pair above.
			tmSymmetry.Add(bsba, bhBottomLeft, bhBottomRight);

			// p02 and p31 are the slab's two y3 corners, so their midpoint falls on the slab's
			// single top edge.
			var slabtop = blockSlab.FindBound((p02+p31)/2.0, 0.0005);
			slabtop.Name.GivenName = Xlator.XI("7e68e510-f8ec-4d8f-86b3-4fa4e1ef1e8b", "Ovansida ung betong");
			var bst = p.Descr.BlockMapping[blockSlab].BoundMapping[slabtop];
			bst.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			bst.Handling = bhTopYoung;
			bhTopYoung.RefManager.Attach(bst as CDAbsBound);

			// The moving bound is reached through the block mapping, not through FindBound, and is
			// the only place bhMoving is used.
			p.Descr.BlockMapping[blockSlab].MovingBound.Handling = bhMoving;
			bhMoving.RefManager.Attach(p.Descr.BlockMapping[blockSlab].MovingBound as CDAbsBound);

			// These three calls come after every block and bound has its handling.
			// MeshSize.Analyze reads the finished descriptor, so moving bound wiring below it
			// would leave the analysis out of date.
			p.Descr.RecalcFilling();
			p.Descr.CheckBoundVisibility(false);
			p.MeshSize.Analyze(p.Descr);
			// Besides the four map diagrams, three animated colour maps are added, one each for
			// temperature, maturity and strength, all taken from the Heat source.
			p.Results.AddDiagDef(new RSMeshDiagDef());
			p.Results.AddDiagDef(new RSEventListDef());
			p.Results.AddDiagDef(new RSEarlyFreezingMapDef());
			p.Results.AddDiagDef(new RSTMaxExceededMapDef());
			p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("a4d171ea-2fb4-491e-a2c6-f613d582cce6", "Animerad färgkarta"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat));
			p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("9b13fe03-cc08-408f-b330-c6b46310970b", "Animerad färgkarta"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat));
			p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("addf14ec-bff3-4728-9e2b-05236d6cb285", "Animerad färgkarta"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat));

			// The temperature min/max/average curves cover both blocks, while the maturity and
			// strength versions cover only the slab block. The variable is reused, which is safe
			// because each definition is passed to AddDiagDef before the variable is reassigned.
			var curvedef11 = new RSCurveDiagDef(Xlator.XI("aaa3a6aa-35e6-41aa-aa4e-c8c75b57e5be", "Blockens min/max/medel"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
			curvedef11.ListDefs.Add(new RSBlockCurveDef(blockSlab, RSMinMaxAveEnum.Min));
			curvedef11.ListDefs.Add(new RSBlockCurveDef(blockSlab, RSMinMaxAveEnum.Max));
			curvedef11.ListDefs.Add(new RSBlockCurveDef(blockSlab, RSMinMaxAveEnum.Ave));
			curvedef11.ListDefs.Add(new RSBlockCurveDef(blockWall, RSMinMaxAveEnum.Min));
			curvedef11.ListDefs.Add(new RSBlockCurveDef(blockWall, RSMinMaxAveEnum.Max));
			curvedef11.ListDefs.Add(new RSBlockCurveDef(blockWall, RSMinMaxAveEnum.Ave));
			p.Results.AddDiagDef(curvedef11);
			curvedef11 = new RSCurveDiagDef(Xlator.XI("569c3981-a14f-4cf2-b092-474facff28f5", "Blockens min/max/medel"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
			curvedef11.ListDefs.Add(new RSBlockCurveDef(blockSlab, RSMinMaxAveEnum.Min));
			curvedef11.ListDefs.Add(new RSBlockCurveDef(blockSlab, RSMinMaxAveEnum.Max));
			curvedef11.ListDefs.Add(new RSBlockCurveDef(blockSlab, RSMinMaxAveEnum.Ave));
			p.Results.AddDiagDef(curvedef11);
			curvedef11 = new RSCurveDiagDef(Xlator.XI("aeb1e893-eddb-4112-9b4f-34b64ceb4449", "Blockens min/max/medel"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
			curvedef11.ListDefs.Add(new RSBlockCurveDef(blockSlab, RSMinMaxAveEnum.Min));
			curvedef11.ListDefs.Add(new RSBlockCurveDef(blockSlab, RSMinMaxAveEnum.Max));
			curvedef11.ListDefs.Add(new RSBlockCurveDef(blockSlab, RSMinMaxAveEnum.Ave));
			p.Results.AddDiagDef(curvedef11);

			// Each channel is added twice, once with false and once with true, in that order. The
			// air channel is added once, with false, and only to the three temperature diagrams.
			var curvedef12 = new RSCurveDiagDef(Xlator.XI("d1da235d-6f98-4863-b31b-b06db2469ecf", "Mätdata jmf. simulering vänster snitt"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
			curvedef12.ListDefs.Add(new RSChannelCurveDef(channel11, false));
			curvedef12.ListDefs.Add(new RSChannelCurveDef(channel11, true));
			curvedef12.ListDefs.Add(new RSChannelCurveDef(channel12, false));
			curvedef12.ListDefs.Add(new RSChannelCurveDef(channel12, true));
			curvedef12.ListDefs.Add(new RSChannelCurveDef(channel13, false));
			curvedef12.ListDefs.Add(new RSChannelCurveDef(channel13, true));
			curvedef12.ListDefs.Add(new RSChannelCurveDef(channelAir, false));
			p.Results.AddDiagDef(curvedef12);
			// This group covers the channels at mx2, mx3 and mx4, which lie between x2 and x3 only
			// if the size manager places them there; the code itself does not tie them to the
			// wall.
			var curvedef121 = new RSCurveDiagDef(Xlator.XI("c154b6a5-f377-4d40-a269-6a3f48c42ead", "Mätdata jmf. simulering ovanför vägg"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
			curvedef121.ListDefs.Add(new RSChannelCurveDef(channel21, false));
			curvedef121.ListDefs.Add(new RSChannelCurveDef(channel21, true));
			curvedef121.ListDefs.Add(new RSChannelCurveDef(channel31, false));
			curvedef121.ListDefs.Add(new RSChannelCurveDef(channel31, true));
			curvedef121.ListDefs.Add(new RSChannelCurveDef(channel32, false));
			curvedef121.ListDefs.Add(new RSChannelCurveDef(channel32, true));
			curvedef121.ListDefs.Add(new RSChannelCurveDef(channel33, false));
			curvedef121.ListDefs.Add(new RSChannelCurveDef(channel33, true));
			curvedef121.ListDefs.Add(new RSChannelCurveDef(channel41, false));
			curvedef121.ListDefs.Add(new RSChannelCurveDef(channel41, true));
			curvedef121.ListDefs.Add(new RSChannelCurveDef(channelAir, false));
			p.Results.AddDiagDef(curvedef121);
			var curvedef122 = new RSCurveDiagDef(Xlator.XI("484b7ca0-f480-4973-932c-9191592ab6b7", "Mätdata jmf. simulering höger snitt"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
			curvedef122.ListDefs.Add(new RSChannelCurveDef(channel51, false));
			curvedef122.ListDefs.Add(new RSChannelCurveDef(channel51, true));
			curvedef122.ListDefs.Add(new RSChannelCurveDef(channel52, false));
			curvedef122.ListDefs.Add(new RSChannelCurveDef(channel52, true));
			curvedef122.ListDefs.Add(new RSChannelCurveDef(channel53, false));
			curvedef122.ListDefs.Add(new RSChannelCurveDef(channel53, true));
			curvedef122.ListDefs.Add(new RSChannelCurveDef(channelAir, false));
			p.Results.AddDiagDef(curvedef122);

			// The maturity diagrams repeat the temperature grouping of channels exactly but leave
			// out the air channel.
			var curvedef21 = new RSCurveDiagDef(Xlator.XI("4ac6560c-d8f9-4d6d-a75e-20494e5095ef", "Mätdata jmf. simulering vänster snitt"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
			curvedef21.ListDefs.Add(new RSChannelCurveDef(channel11, false));
			curvedef21.ListDefs.Add(new RSChannelCurveDef(channel11, true));
			curvedef21.ListDefs.Add(new RSChannelCurveDef(channel12, false));
			curvedef21.ListDefs.Add(new RSChannelCurveDef(channel12, true));
			curvedef21.ListDefs.Add(new RSChannelCurveDef(channel13, false));
			curvedef21.ListDefs.Add(new RSChannelCurveDef(channel13, true));
			p.Results.AddDiagDef(curvedef21);
			var curvedef211 = new RSCurveDiagDef(Xlator.XI("a57bd7a0-c62c-4819-8e8d-0a5653caf435", "Mätdata jmf. simulering ovanför vägg"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
			curvedef211.ListDefs.Add(new RSChannelCurveDef(channel21, false));
			curvedef211.ListDefs.Add(new RSChannelCurveDef(channel21, true));
			curvedef211.ListDefs.Add(new RSChannelCurveDef(channel31, false));
			curvedef211.ListDefs.Add(new RSChannelCurveDef(channel31, true));
			curvedef211.ListDefs.Add(new RSChannelCurveDef(channel32, false));
			curvedef211.ListDefs.Add(new RSChannelCurveDef(channel32, true));
			curvedef211.ListDefs.Add(new RSChannelCurveDef(channel33, false));
			curvedef211.ListDefs.Add(new RSChannelCurveDef(channel33, true));
			curvedef211.ListDefs.Add(new RSChannelCurveDef(channel41, false));
			curvedef211.ListDefs.Add(new RSChannelCurveDef(channel41, true));
			p.Results.AddDiagDef(curvedef211);
			var curvedef212 = new RSCurveDiagDef(Xlator.XI("072ecf83-a0e2-4c02-a677-b975c4f7daca", "Mätdata jmf. simulering höger snitt"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
			curvedef212.ListDefs.Add(new RSChannelCurveDef(channel51, false));
			curvedef212.ListDefs.Add(new RSChannelCurveDef(channel51, true));
			curvedef212.ListDefs.Add(new RSChannelCurveDef(channel52, false));
			curvedef212.ListDefs.Add(new RSChannelCurveDef(channel52, true));
			curvedef212.ListDefs.Add(new RSChannelCurveDef(channel53, false));
			curvedef212.ListDefs.Add(new RSChannelCurveDef(channel53, true));
			p.Results.AddDiagDef(curvedef212);

			// The strength diagrams follow the same three groups as maturity, again without the
			// air channel, so each result type ends up with a left, middle and right channel
			// diagram.
			var curvedef31 = new RSCurveDiagDef(Xlator.XI("2733b698-bfcb-4e11-9507-9aebbafed53c", "Mätdata jmf. simulering vänster snitt"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
			curvedef31.ListDefs.Add(new RSChannelCurveDef(channel11, false));
			curvedef31.ListDefs.Add(new RSChannelCurveDef(channel11, true));
			curvedef31.ListDefs.Add(new RSChannelCurveDef(channel12, false));
			curvedef31.ListDefs.Add(new RSChannelCurveDef(channel12, true));
			curvedef31.ListDefs.Add(new RSChannelCurveDef(channel13, false));
			curvedef31.ListDefs.Add(new RSChannelCurveDef(channel13, true));
			p.Results.AddDiagDef(curvedef31);
			var curvedef311 = new RSCurveDiagDef(Xlator.XI("6000d1ff-4a1d-4fa9-b7a7-67046089b52b", "Mätdata jmf. simulering ovanför vägg"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
			curvedef311.ListDefs.Add(new RSChannelCurveDef(channel21, false));
			curvedef311.ListDefs.Add(new RSChannelCurveDef(channel21, true));
			curvedef311.ListDefs.Add(new RSChannelCurveDef(channel31, false));
			curvedef311.ListDefs.Add(new RSChannelCurveDef(channel31, true));
			curvedef311.ListDefs.Add(new RSChannelCurveDef(channel32, false));
			curvedef311.ListDefs.Add(new RSChannelCurveDef(channel32, true));
			curvedef311.ListDefs.Add(new RSChannelCurveDef(channel33, false));
			curvedef311.ListDefs.Add(new RSChannelCurveDef(channel33, true));
			curvedef311.ListDefs.Add(new RSChannelCurveDef(channel41, false));
			curvedef311.ListDefs.Add(new RSChannelCurveDef(channel41, true));
			p.Results.AddDiagDef(curvedef311);
			var curvedef312 = new RSCurveDiagDef(Xlator.XI("a4dac384-4464-4302-8272-da072e9971e0", "Mätdata jmf. simulering höger snitt"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
			curvedef312.ListDefs.Add(new RSChannelCurveDef(channel51, false));
			curvedef312.ListDefs.Add(new RSChannelCurveDef(channel51, true));
			curvedef312.ListDefs.Add(new RSChannelCurveDef(channel52, false));
			curvedef312.ListDefs.Add(new RSChannelCurveDef(channel52, true));
			curvedef312.ListDefs.Add(new RSChannelCurveDef(channel53, false));
			curvedef312.ListDefs.Add(new RSChannelCurveDef(channel53, true));
			p.Results.AddDiagDef(curvedef312);
		}
	}
}

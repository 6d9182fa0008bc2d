/*
 * Builds a complete sample 2D problem in a TELVINOProblem2D: two concrete blocks that share an
 * edge, with weather, boundary and block handlings, measurement channels and result diagrams. Init
 * first creates the handling objects in the problem description. It then lays out points from
 * named coordinates, forms the two blocks and links each block edge to a handling. Every link is
 * mirrored by an Attach call on the handling's RefManager. Handlings are later fetched by list
 * index, so the order in which they are added matters, and the lists are expected to start empty.
 */
using TELVINO.ConTeSt;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.StructureGeometry;

namespace TELVINO.ConTeSt.Problem
{

	/// <summary>
	/// Provides static access to a sample 2D problem.
	/// </summary>
	public static class Slab20
    {

		/// <summary>
		/// Gives the values of some example 2D problem data.
		/// </summary>
		/// <param name="p">Instance to receive the example values.</param>
		public static void Init(TELVINOProblem2D p)
        {
            // The cable and hole handlings are only added to their lists; nothing later in Init
            // refers to them.
            p.Descr.ListCableHandling.Add(new CDCableHandling(Xlator.XI("71ff5bc6-33cd-4b91-8b9a-132ee1fb78c9", "Kabelhantering1")));
			p.Descr.ListHoleHandling.Add(new CDHoleHandling(Xlator.XI("31650f18-defa-402d-aa2c-6db6d35d0f26", "Rörhantering1")));

			// The weather is created with the current value of p.IsMoist. From here on it is read
			// back as ListWeather[0], which is only this entry if the list was empty before Init
			// ran.
			p.Descr.ListWeather.Add(new CDWeather(Xlator.XI("c7b608f1-c463-4c12-920e-1e8df6d21977", "Vädret"), p.IsMoist));

			// The points are declared here but assigned only after the size manager exists,
			// because each AddBasePoint call receives it.
			SGPoint p1;
            SGPoint p2;
            SGPoint p3;
            SGPoint p4;
            SGPoint p5;
            SGPoint p6;
            SGPoint p7;
            SGPoint p8;

			// The moving boundary handling is not linked to an edge. It is assigned to the young
			// block's MovingBound near the end of the geometry setup.
			CDBdHMoving wh = new CDBdHMoving(Xlator.XI("78ba101c-9aef-40bf-ba95-700c143595fa", "Rörlig gjutrand"))
			{
				TempDiff = 5
			};
			p.Descr.ListBoundHandling.Add(wh);

			// Each of the five boundary handlings that follow uses the same steps. It is created,
			// its Weather is set to the single weather entry, the handling is attached to that
			// weather's RefManager, and it is then added to ListBoundHandling.
			CDBdHBottomYC wh2 = new CDBdHBottomYC(Xlator.XI("1b8efb58-37b8-4faa-b075-e8419b7ad99b", "Undersida ung betong"), false)
			{
				Weather = p.Descr.ListWeather[0]
			};
			p.Descr.ListWeather[0].RefManager.Attach(wh2);
			p.Descr.ListBoundHandling.Add(wh2);

			CDBdHTopYCGlatt wh3 = new CDBdHTopYCGlatt(Xlator.XI("9d1e983f-a68a-446c-990e-dcedf0ace5ec", "Ovansida ung betong"), false)
			{
				Weather = p.Descr.ListWeather[0]
			};
			p.Descr.ListWeather[0].RefManager.Attach(wh3);
			p.Descr.ListBoundHandling.Add(wh3);

			CDBdHVerticalYC wh4 = new CDBdHVerticalYC(Xlator.XI("864c6951-4256-4f25-bd62-bb856e8df353", "Vertikal sida ung betong"), false, false)
			{
				Weather = p.Descr.ListWeather[0]
			};
			p.Descr.ListWeather[0].RefManager.Attach(wh4);
			p.Descr.ListBoundHandling.Add(wh4);

			CDBdHBottom wh5 = new CDBdHBottom(Xlator.XI("6c92d831-80bd-4af7-8c42-2b0fc27d7739", "Undersida"), false)
			{
				Weather = p.Descr.ListWeather[0]
			};
			p.Descr.ListWeather[0].RefManager.Attach(wh5);
			p.Descr.ListBoundHandling.Add(wh5);

			CDBdHTopYC wh6 = new CDBdHTopYC(Xlator.XI("8252a776-b9b5-41aa-a342-a92d69cdab2e", "Ovansida gammal betong"), false)
			{
				Weather = p.Descr.ListWeather[0]
			};
			p.Descr.ListWeather[0].RefManager.Attach(wh6);
			p.Descr.ListBoundHandling.Add(wh6);

			// The order matters here: index 0 is the old-concrete handling and index 1 the
			// young-concrete one. The block setup below picks them by these indices.
			p.Descr.ListBlockHandling.Add(new CDBlHOldConcrete(Xlator.XI("1ee2fa02-c2d7-4197-b491-31147ab200fc", "Gammal betong"), CDSimTypeEnum.Temp));

			p.Descr.ListBlockHandling.Add(new CDBlHYoungConcrete(Xlator.XI("1ec198a1-d77d-4209-a500-584667d406bf", "Ung betong"), CDSimTypeEnum.Temp));

			// The size manager must be set before any base point is added, since it is passed to
			// every AddBasePoint call that resolves the named coordinates.
			p.Geo.SizeManager = new SGSMSlab20();

			// The points form a grid of named coordinates. p1, p2 and p3 lie on y1 and y2, p4, p5
			// and p6 on the shared row y3, and p7 and p8 on y4.
			p1 = p.Geo.AddBasePoint("x1", "y1", p.Geo.SizeManager);
			p2 = p.Geo.AddBasePoint("x2", "y1", p.Geo.SizeManager);
			p3 = p.Geo.AddBasePoint("x1", "y2", p.Geo.SizeManager);

			p4 = p.Geo.AddBasePoint("x1", "y3", p.Geo.SizeManager);
			p5 = p.Geo.AddBasePoint("x2", "y3", p.Geo.SizeManager);
			p6 = p.Geo.AddBasePoint("x3", "y3", p.Geo.SizeManager);

			p7 = p.Geo.AddBasePoint("x1", "y4", p.Geo.SizeManager);
			p8 = p.Geo.AddBasePoint("x3", "y4", p.Geo.SizeManager);

			// The first block has five vertices. p3 lies on its x1 edge and splits that side into
			// two segments, p1–p3 and p3–p4, so the two parts can get different boundary treatment
			// below. The BlockMapping entry for the block is used right after AddBlock, so
			// AddBlock is expected to create it.
			SGBlock b = p.AddBlock(new System.Collections.Generic.List<SGPoint>() { p1, p2, p5, p4, p3 });
			b.Name.GivenName = Xlator.XI("9bc15d0d-de5c-4055-afeb-b42e9784b032", "Vägg");
			p.Descr.BlockMapping[b].IsYoungConcrete = false;
			p.Descr.BlockMapping[b].Handling = p.Descr.ListBlockHandling[0];
			p.Descr.BlockMapping[b].Handling.RefManager.Attach(p.Descr.BlockMapping[b]);

			// The second block reuses p4 and p5 from the first block. The extra vertex p5 splits
			// its y3 edge, so the stretch p5–p6 becomes a segment of its own, separate from the
			// edge p4–p5 that it shares with the first block.
			SGBlock b2 = p.AddBlock(new System.Collections.Generic.List<SGPoint>() { p4, p5, p6, p8, p7 });
			b2.Name.GivenName = Xlator.XI("9f0b3c03-de24-4daf-9ab1-cf145783c383", "Bjälklag");
			p.Descr.BlockMapping[b2].IsYoungConcrete = true;
			p.Descr.BlockMapping[b2].Handling = p.Descr.ListBlockHandling[1];
			p.Descr.BlockMapping[b2].Handling.RefManager.Attach(p.Descr.BlockMapping[b2]);

			// Ten temperature channels are placed by symbolic coordinate names mx1 to mx4 and my1
			// to my3, each with its own display text.
			SGMeasurementChannel mch1 = p.AddChannel("mx1", "my1", Xlator.XI("4890bee4-8a30-44f7-a0be-128d27c5d81f", "Hörnet nedre yttre ung betong"));
			SGMeasurementChannel mch2 = p.AddChannel("mx2", "my1", Xlator.XI("018273ec-83ce-41b5-a5e5-88197e256089", "Hörnet nedre mitten ung betong"));
			SGMeasurementChannel mch3 = p.AddChannel("mx3", "my1", Xlator.XI("ee757233-775f-481a-a90d-3082899cec93", "Hörnet nedre inre ung betong"));
			SGMeasurementChannel mch4 = p.AddChannel("mx1", "my3", Xlator.XI("8d6f3693-113c-4728-901b-6005ce67b236", "Hörnet mittsnitt yttre ung betong"));
			SGMeasurementChannel mch5 = p.AddChannel("mx2", "my2", Xlator.XI("14b76a60-6eb4-4ceb-93f3-07fda2f657b1", "Hörnet mittsnitt mitten ung betong"));
			SGMeasurementChannel mch6 = p.AddChannel("mx3", "my3", Xlator.XI("64a3821d-5ec5-40ad-9c17-d991b496b2aa", "Hörnet inre snitt överst ung betong"));
			SGMeasurementChannel mch7 = p.AddChannel("mx3", "my2", Xlator.XI("24d81f2a-b442-4b60-af79-65bfbc30dce5", "Hörnet inre snitt mitten ung betong"));
			SGMeasurementChannel mch8 = p.AddChannel("mx4", "my3", Xlator.XI("97ddb389-9c33-44ca-ad84-2e6a16e3b80e", "Inre snitt överst ung betong"));
			SGMeasurementChannel mch9 = p.AddChannel("mx4", "my2", Xlator.XI("c6f9e6a2-a194-4e02-8fc4-5c17d104b6c4", "Inre snitt mitten ung betong"));
			SGMeasurementChannel mch10 = p.AddChannel("mx4", "my1", Xlator.XI("10824355-69a0-41ff-abfd-a893967f1470", "Inre snitt underst ung betong"));

			// The air channel is created by type alone, with no coordinates.
			SGMeasurementChannel mch1a = p.AddChannel(SGMeasurementChannel.TypeEnum.Air, Xlator.XI("1bc2a4ce-6d10-4c4a-9ab5-f0e770fd31f5", "Luft"));

			SGBlockBound bo;
			CDBlockBound bho;

			// A bound is found by a point on it within a tolerance of 0.0005, searching only this
			// block's edges. For example, p1 and p2 both lie on y1, so their midpoint falls on the
			// bottom edge p1–p2 and that edge is returned.
			bo = b.FindBound((p1 + p2) / 2, 0.0005);
			bo.Name.GivenName = Xlator.XI("8735ed6b-d70d-4fee-a25f-a0e85d924c80", "Undersida");
			// BoundMapping turns the geometric bound into its description object. A NORMAL bound
			// gets a Handling, and the same bound is then attached to that handling's RefManager
			// so both sides stay linked.
			bho = p.Descr.BlockMapping[b].BoundMapping[bo];
			bho.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			bho.Handling = wh5;
			wh5.RefManager.Attach((CDAbsBound)bho);

			// The right side and the lower left segment of the first block reuse the same bottom
			// handling, wh5.
			bo = b.FindBound((p2 + p5) / 2, 0.0005);
			bo.Name.GivenName = Xlator.XI("b4f5e959-3d4a-4b34-b074-68f92bcf571d", "Höger sida");
			bho = p.Descr.BlockMapping[b].BoundMapping[bo];
			bho.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			bho.Handling = wh5;
			wh5.RefManager.Attach(bho);

			bo = b.FindBound((p1 + p3) / 2, 0.0005);
			bo.Name.GivenName = Xlator.XI("0247e573-a208-4b2e-a62d-f3ae0b210351", "Vänster sida nedre del");
			bho = p.Descr.BlockMapping[b].BoundMapping[bo];
			bho.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			bho.Handling = wh5;
			wh5.RefManager.Attach((CDAbsBound)bho);

			// The upper left segment, p3–p4, is set to COPY rather than given a handling. It
			// copies the young block's x1 side, p4–p7, and is registered with that source's
			// CopyRefManager. The source is the same object that gets configured further down, so
			// taking it before that configuration is harmless.
			bo = b.FindBound((p3 + p4) / 2, 0.0005);
			bo.Name.GivenName = Xlator.XI("0373c838-0eb8-4e3d-a474-1b7522d262b7", "Vänster sida övre del");
			bho = p.Descr.BlockMapping[b].BoundMapping[bo];
			bho.BoundType = CDBlockBound.BoundTypeType.COPY;
			CDBlockBound copySource = p.Descr.BlockMapping[b2].BoundMapping[b2.FindBound((p4 + p7) / 2, 0.0005)];
			bho.CopyBoundary = copySource;
			copySource.CopyRefManager.Attach(bho);

			// The top of the first block is the shared edge p4–p5 and gets wh6. Init sets nothing
			// on the young block's own bound for this edge.
			bo = b.FindBound((p4 + p5) / 2, 0.0005);
			bo.Name.GivenName = Xlator.XI("d60a6e44-4e1a-4aa4-b679-8a2a96fce365", "Ovansida");
			bho = p.Descr.BlockMapping[b].BoundMapping[bo];
			bho.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			bho.Handling = wh6;
			wh6.RefManager.Attach((CDAbsBound)bho);

			// The young block's x1 side, p4–p7, gets wh4. This is also the bound that the old
			// block's upper left segment copies.
			bo = b2.FindBound((p4 + p7) / 2, 0.0005);
			bo.Name.GivenName = Xlator.XI("dce2082f-dff9-41f9-b83f-634a7fabe132", "Vänster sida ung betong");
			bho = p.Descr.BlockMapping[b2].BoundMapping[bo];
			bho.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			bho.Handling = wh4;
			wh4.RefManager.Attach(bho);

			// The young block's y3 segment p5–p6, which is not shared with the first block, gets
			// the bottom handling wh2.
			bo = b2.FindBound((p5 + p6) / 2, 0.0005);
			bo.Name.GivenName = Xlator.XI("8faf3c23-3a55-4a93-a582-cbc87d686e6a", "Undersida ung betong");
			bho = p.Descr.BlockMapping[b2].BoundMapping[bo];
			bho.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			bho.Handling = wh2;
			wh2.RefManager.Attach((CDAbsBound)bho);

			// This side only receives a name; Init sets no bound type or handling on it.
			bo = b2.FindBound((p6 + p8) / 2, 0.0005);
			bo.Name.GivenName = Xlator.XI("af5ed99c-4c24-472f-82ba-01532ce878f5", "Höger sida");

			bo = b2.FindBound((p7 + p8) / 2, 0.0005);
			bo.Name.GivenName = Xlator.XI("d78c7fe5-547f-47ab-9c48-99b8d8ffcac2", "Ovansida ung betong");
			bho = p.Descr.BlockMapping[b2].BoundMapping[bo];
			bho.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			bho.Handling = wh3;
			wh3.RefManager.Attach((CDAbsBound)bho);

			// The moving boundary is a separate member of the block mapping, not one of the edges
			// found above.
			p.Descr.BlockMapping[b2].MovingBound.Handling = wh;
			wh.RefManager.Attach((CDAbsBound)p.Descr.BlockMapping[b2].MovingBound);

			// These calls come after every block, bound and handling link is in place, so they
			// work on the finished description.
			p.Descr.RecalcFilling();
			p.Descr.CheckBoundVisibility(false);
			p.MeshSize.Analyze(p.Descr);

			// Diagram definitions are registered last, once the blocks and channels they refer to
			// exist.
			p.Results.AddDiagDef(new RSMeshDiagDef());
			p.Results.AddDiagDef(new RSEventListDef());

			p.Results.AddDiagDef(new RSEarlyFreezingMapDef());
			p.Results.AddDiagDef(new RSTMaxExceededMapDef());

			// The three animated color maps share one display text but have different ids. They
			// differ only in which result value they show.
			p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("fcbc92da-c01e-46b5-9eae-630726e366ee", "Animerad färgkarta"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat));
			p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("1d5ec5db-ecc8-475e-9d60-872dd60485a1", "Animerad färgkarta"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat));
			p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("ac49b297-d887-4dac-9314-e3788ce10f0b", "Animerad färgkarta"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat));

			// The temperature block curves cover both blocks with min, max and average. The
			// maturity and strength sets below cover only the young block.
			RSCurveDiagDef curves = new RSCurveDiagDef(Xlator.XI("1b9e793e-1ccd-4dfa-a396-ab8d30150aec", "Blockens min/max/medel"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
			curves.ListDefs.Add(new RSBlockCurveDef(b2, RSMinMaxAveEnum.Min));
			curves.ListDefs.Add(new RSBlockCurveDef(b2, RSMinMaxAveEnum.Max));
			curves.ListDefs.Add(new RSBlockCurveDef(b2, RSMinMaxAveEnum.Ave));
			curves.ListDefs.Add(new RSBlockCurveDef(b, RSMinMaxAveEnum.Min));
			curves.ListDefs.Add(new RSBlockCurveDef(b, RSMinMaxAveEnum.Max));
			curves.ListDefs.Add(new RSBlockCurveDef(b, RSMinMaxAveEnum.Ave));
			p.Results.AddDiagDef(curves);

			curves = new RSCurveDiagDef(Xlator.XI("93c7693a-4a53-4315-b52c-d7cd9d815bac", "Blockens min/max/medel"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
			curves.ListDefs.Add(new RSBlockCurveDef(b2, RSMinMaxAveEnum.Min));
			curves.ListDefs.Add(new RSBlockCurveDef(b2, RSMinMaxAveEnum.Max));
			curves.ListDefs.Add(new RSBlockCurveDef(b2, RSMinMaxAveEnum.Ave));
			p.Results.AddDiagDef(curves);

			curves = new RSCurveDiagDef(Xlator.XI("339753aa-5e7f-44a9-9085-b5ba054738e0", "Blockens min/max/medel"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
			curves.ListDefs.Add(new RSBlockCurveDef(b2, RSMinMaxAveEnum.Min));
			curves.ListDefs.Add(new RSBlockCurveDef(b2, RSMinMaxAveEnum.Max));
			curves.ListDefs.Add(new RSBlockCurveDef(b2, RSMinMaxAveEnum.Ave));
			p.Results.AddDiagDef(curves);

			// Channels
			curves = new RSCurveDiagDef(Xlator.XI("8caabe4a-f03a-4464-bea8-513896129ec8", "Mätdata jmf. simulering hörnet"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
			// Each channel in the corner group, mch1 to mch7, is added as a pair of curves, once
			// with false and once with true.
			curves.ListDefs.Add(new RSChannelCurveDef(mch1, false));
			curves.ListDefs.Add(new RSChannelCurveDef(mch1, true));
			curves.ListDefs.Add(new RSChannelCurveDef(mch2, false));
			curves.ListDefs.Add(new RSChannelCurveDef(mch2, true));
			curves.ListDefs.Add(new RSChannelCurveDef(mch3, false));
			curves.ListDefs.Add(new RSChannelCurveDef(mch3, true));
			curves.ListDefs.Add(new RSChannelCurveDef(mch4, false));
			curves.ListDefs.Add(new RSChannelCurveDef(mch4, true));
			curves.ListDefs.Add(new RSChannelCurveDef(mch5, false));
			curves.ListDefs.Add(new RSChannelCurveDef(mch5, true));
			curves.ListDefs.Add(new RSChannelCurveDef(mch6, false));
			curves.ListDefs.Add(new RSChannelCurveDef(mch6, true));
			curves.ListDefs.Add(new RSChannelCurveDef(mch7, false));
			curves.ListDefs.Add(new RSChannelCurveDef(mch7, true));

			// The air channel is added once, with false, and only to the two temperature channel
			// diagrams.
			curves.ListDefs.Add(new RSChannelCurveDef(mch1a, false));
			p.Results.AddDiagDef(curves);

			// This diagram holds the inner-section channels mch8 to mch10, paired in the same way
			// as the corner group.
			curves = new RSCurveDiagDef(Xlator.XI("76a6de25-d284-4a86-a245-06ffe554c010", "Mätdata jmf. simulering inre snittet"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
			curves.ListDefs.Add(new RSChannelCurveDef(mch8, false));
			curves.ListDefs.Add(new RSChannelCurveDef(mch8, true));
			curves.ListDefs.Add(new RSChannelCurveDef(mch9, false));
			curves.ListDefs.Add(new RSChannelCurveDef(mch9, true));
			curves.ListDefs.Add(new RSChannelCurveDef(mch10, false));
			curves.ListDefs.Add(new RSChannelCurveDef(mch10, true));
			curves.ListDefs.Add(new RSChannelCurveDef(mch1a, false));
			p.Results.AddDiagDef(curves);

			// The maturity channel diagrams repeat the corner and inner-section groups without the
			// air channel.
			curves = new RSCurveDiagDef(Xlator.XI("ef43bddb-6a1d-4f89-b039-411df7f1ef54", "Mätdata jmf. simulering hörnet"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
			curves.ListDefs.Add(new RSChannelCurveDef(mch1, false));
			curves.ListDefs.Add(new RSChannelCurveDef(mch1, true));
			curves.ListDefs.Add(new RSChannelCurveDef(mch2, false));
			curves.ListDefs.Add(new RSChannelCurveDef(mch2, true));
			curves.ListDefs.Add(new RSChannelCurveDef(mch3, false));
			curves.ListDefs.Add(new RSChannelCurveDef(mch3, true));
			curves.ListDefs.Add(new RSChannelCurveDef(mch4, false));
			curves.ListDefs.Add(new RSChannelCurveDef(mch4, true));
			curves.ListDefs.Add(new RSChannelCurveDef(mch5, false));
			curves.ListDefs.Add(new RSChannelCurveDef(mch5, true));
			curves.ListDefs.Add(new RSChannelCurveDef(mch6, false));
			curves.ListDefs.Add(new RSChannelCurveDef(mch6, true));
			curves.ListDefs.Add(new RSChannelCurveDef(mch7, false));
			curves.ListDefs.Add(new RSChannelCurveDef(mch7, true));
			p.Results.AddDiagDef(curves);

			curves = new RSCurveDiagDef(Xlator.XI("54f67dc6-46bb-4e09-884b-33cc6081201f", "Mätdata jmf. simulering inre snittet"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
			curves.ListDefs.Add(new RSChannelCurveDef(mch8, false));
			curves.ListDefs.Add(new RSChannelCurveDef(mch8, true));
			curves.ListDefs.Add(new RSChannelCurveDef(mch9, false));
			curves.ListDefs.Add(new RSChannelCurveDef(mch9, true));
			curves.ListDefs.Add(new RSChannelCurveDef(mch10, false));
			curves.ListDefs.Add(new RSChannelCurveDef(mch10, true));
			p.Results.AddDiagDef(curves);

			// The strength channel diagrams follow the same pattern as the maturity ones, ending
			// the set at six channel diagrams.
			curves = new RSCurveDiagDef(Xlator.XI("2d124c46-200c-4800-a646-2c53b0f3dbb8", "Mätdata jmf. simulering hörnet"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
			curves.ListDefs.Add(new RSChannelCurveDef(mch1, false));
			curves.ListDefs.Add(new RSChannelCurveDef(mch1, true));
			curves.ListDefs.Add(new RSChannelCurveDef(mch2, false));
			curves.ListDefs.Add(new RSChannelCurveDef(mch2, true));
			curves.ListDefs.Add(new RSChannelCurveDef(mch3, false));
			curves.ListDefs.Add(new RSChannelCurveDef(mch3, true));
			curves.ListDefs.Add(new RSChannelCurveDef(mch4, false));
			curves.ListDefs.Add(new RSChannelCurveDef(mch4, true));
			curves.ListDefs.Add(new RSChannelCurveDef(mch5, false));
			curves.ListDefs.Add(new RSChannelCurveDef(mch5, true));
			curves.ListDefs.Add(new RSChannelCurveDef(mch6, false));
			curves.ListDefs.Add(new RSChannelCurveDef(mch6, true));
			curves.ListDefs.Add(new RSChannelCurveDef(mch7, false));
			curves.ListDefs.Add(new RSChannelCurveDef(mch7, true));
			p.Results.AddDiagDef(curves);

			curves = new RSCurveDiagDef(Xlator.XI("b0557f7d-0a78-4ed5-8599-453e8371152b", "Mätdata jmf. simulering inre snittet"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
			curves.ListDefs.Add(new RSChannelCurveDef(mch8, false));
			curves.ListDefs.Add(new RSChannelCurveDef(mch8, true));
			curves.ListDefs.Add(new RSChannelCurveDef(mch9, false));
			curves.ListDefs.Add(new RSChannelCurveDef(mch9, true));
			curves.ListDefs.Add(new RSChannelCurveDef(mch10, false));
			curves.ListDefs.Add(new RSChannelCurveDef(mch10, true));
			p.Results.AddDiagDef(curves);
		}
    }
}

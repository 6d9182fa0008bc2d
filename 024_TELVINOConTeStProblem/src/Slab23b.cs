/*
 * Builds a complete two-dimensional casting problem in p: a ground block under a young-concrete
 * block, plus the weather, boundary and block handlings, measurement channels and result diagrams
 * that go with them. Init first fills p.Descr with handling objects. It then adds base points
 * named by symbolic coordinates, which the SGSMSlab23b size manager turns into positions, builds
 * the two blocks from those points, and binds each block and selected edge to a handling. Every
 * binding is also registered with the handling's RefManager. Filling, boundary visibility and mesh
 * analysis run once the description is complete, and the diagram definitions at the end refer to
 * the blocks and channels created earlier, so the sections must stay in this order.
 */
using System.Collections.Generic;
using TELVINO.ConTeSt.StructureGeometry;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Problem
{
	/// <summary>
	/// 	<para>
	///  Plint.
	/// 	</para>
	/// </summary>
	public static class Slab23b
	{
		/// <summary>Setup the problem p with simulation and results definitions, to be used with the passed problem.</summary>
		/// <param name="p">Problem to setup.</param>
		public static void Init( TELVINOProblem2D p )
		{
			//*** Simuleringsobjekt ***//

			//Kabelhanteringar
			p.Descr.ListCableHandling.Add( new CDCableHandling( Xlator.XI( "fa8a6409-c301-4531-82de-5cfb83818a5c", "Kabelhantering1" ) ) );

			//Rörhanteringar
			p.Descr.ListHoleHandling.Add( new CDHoleHandling( Xlator.XI( "308115b3-cc68-4c8a-ba34-4a1eef5788ff", "Rörhantering1" ) ) );

			//Vädret
			p.Descr.ListWeather.Add( new CDWeather( Xlator.XI( "cd7b44e4-546a-49f4-9411-42b17d271d37", "Vädret" ), p.IsMoist ) );

			//Randhanteringar
			CDBdHMoving cdbdhMov = new CDBdHMoving( Xlator.XI( "930647e2-9c4d-4ff2-a82a-f78ea32576e7", "Rörlig gjutrand" ) );
			// The moving cast boundary handling gets a temperature difference of 5.0; near the end
			// of Init it is bound to the young-concrete block's MovingBound.
			cdbdhMov.TempDiff = 5.0;
			p.Descr.ListBoundHandling.Add( cdbdhMov );

			//Ovansida ung betong, glättning
			var cdbdhOvUBYCGlatt = new CDBdHTopYCGlatt( Xlator.XI( "856aa223-d937-4079-9606-d615f1218ab9", "Ovansida ung betong glättning" ), false );
			// ListWeather[0] is the weather added above only if the list was empty when Init
			// started; both top-surface handlings rely on that index.
			cdbdhOvUBYCGlatt.Weather = p.Descr.ListWeather[0];
			// Attach records the handling with the weather's RefManager; Init pairs an assignment
			// with an Attach call in the same way for every binding below.
			p.Descr.ListWeather[0].RefManager.Attach( cdbdhOvUBYCGlatt );
			// This smoothed top-surface handling is later bound only to the concrete block's upper
			// edge.
			p.Descr.ListBoundHandling.Add( cdbdhOvUBYCGlatt );

			//Ovansida ung betong
			var cdbdhOvUBYC = new CDBdHTopYC( Xlator.XI( "f637b6dc-eef7-412c-95e0-23ec0a90de99", "Ovansida" ), false );
			// Unlike the smoothed handling, this plain top-surface handling is bound to the five
			// upper edges of the ground block further down.
			cdbdhOvUBYC.Weather = p.Descr.ListWeather[0];
			p.Descr.ListWeather[0].RefManager.Attach( cdbdhOvUBYC );
			p.Descr.ListBoundHandling.Add( cdbdhOvUBYC );

			//Marken
			var cdbdhMarken = new CDBdHConstantNonAir( Xlator.XI( "527d5a38-8fa6-4e58-8a4d-a2742b39cef5", "Mark undre snitt" ) );
			// The handling for the lower ground section uses a fixed heat transfer coefficient of
			// 1000.0 without layers and a constant temperature of 6.0. It is applied only to the
			// ground block's bottom edge.
			cdbdhMarken.HTC.HTC = 1000.0;
			cdbdhMarken.HTC.UseLayers = false;
			// This constant temperature holds for the whole run on that edge, since no other
			// temperature source is set for it here.
			cdbdhMarken.Temp = 6.0;
			p.Descr.ListBoundHandling.Add( cdbdhMarken );

			//Blockhanteringar
			CDBlHGround blockhGround = new CDBlHGround( Xlator.XI( "0e31b898-8adb-4030-88bd-a188ab3fe484", "Mark" ) );
			// default(CDSimTypeEnum) passes the enum's zero value as the simulation type of the
			// young-concrete handling.
			CDBlHYoungConcrete blockhUYC = new CDBlHYoungConcrete( Xlator.XI( "5afc266b-bf90-49ac-8507-9489068bd428", "Ung betong" ), default( CDSimTypeEnum ) );
			// Both block handlings are in the description before any block mapping refers to them.
			p.Descr.ListBlockHandling.Add( blockhGround );
			p.Descr.ListBlockHandling.Add( blockhUYC );

			//*** Geometri ***

			p.Geo.SizeManager = ( SGSizeManager )( new SGSMSlab23b() );
			//Marken nedanför ung betong
			SGPoint ptx1y1 = p.Geo.AddBasePoint( "x1", "y1", p.Geo.SizeManager );
			// Base points are given as coordinate names and resolved through p.Geo.SizeManager, so
			// the size manager must be assigned before the first AddBasePoint call.
			SGPoint ptx6y1 = p.Geo.AddBasePoint( "x6", "y1", p.Geo.SizeManager );
			//Nivån ovan ung betong
			SGPoint ptx1y3 = p.Geo.AddBasePoint( "x1", "y3", p.Geo.SizeManager );
			// These six points form the contour shared by ground and concrete: x1, x2, x5 and x6
			// lie on y3, while x3 and x4 lie on y2.
			SGPoint ptx2y3 = p.Geo.AddBasePoint( "x2", "y3", p.Geo.SizeManager );
			SGPoint ptx3y2 = p.Geo.AddBasePoint( "x3", "y2", p.Geo.SizeManager );
			SGPoint ptx4y2 = p.Geo.AddBasePoint( "x4", "y2", p.Geo.SizeManager );
			SGPoint ptx5y3 = p.Geo.AddBasePoint( "x5", "y3", p.Geo.SizeManager );
			SGPoint ptx6y3 = p.Geo.AddBasePoint( "x6", "y3", p.Geo.SizeManager );
			//Ovansida ung betong
			SGPoint ptx1y4 = p.Geo.AddBasePoint( "x1", "y4", p.Geo.SizeManager );
			// These two corners at y4 close the concrete block at the top.
			SGPoint ptx6y4 = p.Geo.AddBasePoint( "x6", "y4", p.Geo.SizeManager );

			//Mark, moturs den översta betongen
			SGBlock blMark = p.AddBlock( new List<SGPoint> { ptx1y1, ptx6y1, ptx6y3, ptx5y3, ptx4y2, ptx3y2, ptx2y3, ptx1y3 } );
			blMark.Name.GivenName = Xlator.XI( "a68cf516-c382-4033-8523-b7b89dff1f02", "Mark" );
			// BlockMapping is indexed right after AddBlock, so AddBlock must create the block's
			// mapping entry.
			p.Descr.BlockMapping[blMark].IsYoungConcrete = false;
			p.Descr.BlockMapping[blMark].Handling = blockhGround;
			// The mapping is attached to the handling it has just been given. The handling is read
			// back through the mapping, so Handling must be set first.
			p.Descr.BlockMapping[blMark].Handling.RefManager.Attach( p.Descr.BlockMapping[blMark] );

			// Only the ground block's start temperature type is set here, to the ground model; the
			// concrete block keeps its mapping's existing start temperature.
			p.Descr.BlockMapping[blMark].StartTemp.TempType = CDStartTemp.StartTempType.GroundModel;

			//Ung betong
			SGBlock blUBY = p.AddBlock( new List<SGPoint> { ptx1y3, ptx2y3, ptx3y2, ptx4y2, ptx5y3, ptx6y3, ptx6y4, ptx1y4 } );
			blUBY.Name.GivenName = Xlator.XI( "036571fe-310d-4f70-99f7-93fa61e9aee8", "Platta på mark" );

			// IsYoungConcrete is true only for this block, and the moving bound and every block
			// curve below are tied to it.
			p.Descr.BlockMapping[blUBY].IsYoungConcrete = true;
			p.Descr.BlockMapping[blUBY].Handling = blockhUYC;
			// The same assign-then-Attach order as for the ground block links the concrete mapping
			// to blockhUYC.
			p.Descr.BlockMapping[blUBY].Handling.RefManager.Attach( p.Descr.BlockMapping[blUBY] );

			//*** Mätkanaler ***

			//Vänster i betongen
			SGMeasurementChannel chVu = p.AddChannel( "mx1", "my2", Xlator.XI( "e1884b1a-9235-4191-ac3f-fca826d78c42", "Vänstra snitt undre ung betong" ) );
			SGMeasurementChannel chVm = p.AddChannel( "mx1", "my3", Xlator.XI( "b7563bb5-a9fe-46c1-910d-5eeee3f5a6b8", "Vänstra snitt mitten ung betong" ) );
			SGMeasurementChannel chVö = p.AddChannel( "mx1", "my4", Xlator.XI( "946db1d6-3bd6-41d9-9563-3a09742423a0", "Vänstra snitt övre ung betong" ) );

			//Vänster votkant
			SGMeasurementChannel chVVu = p.AddChannel( "mx2", "my2", Xlator.XI( "6dd36d20-8ebc-465f-98fb-faf1197fd7a9", "Vänster votkant undre ung betong" ) );
			SGMeasurementChannel chVVm = p.AddChannel( "mx2", "my3", Xlator.XI( "5945c43c-d81d-4a68-93a0-b3ba9c7ebcea", "Vänster votkant mitten ung betong" ) );
			SGMeasurementChannel chVVö = p.AddChannel( "mx2", "my4", Xlator.XI( "0dde2f4c-eaf2-4836-8538-e231dbfb63c3", "Vänster votkant övre ung betong" ) );

			//Botten vot
			SGMeasurementChannel chVb = p.AddChannel( "mx3", "my1", Xlator.XI( "a8066df1-2a86-4568-b1ca-5140e95eccce", "Vot botten vänster ung betong" ) );
			SGMeasurementChannel chMb = p.AddChannel( "mx4", "my1", Xlator.XI( "c1e4f744-7b5f-4cb1-9ba3-8468ce0cce1d", "Vot botten mitten ung betong" ) );
			SGMeasurementChannel chHb = p.AddChannel( "mx5", "my1", Xlator.XI( "77add370-cab6-4fdd-bca2-9d7304b2bbc6", "Vot botten höger ung betong" ) );

			//Mitten vot
			SGMeasurementChannel chMm = p.AddChannel( "mx4", "mys", Xlator.XI( "41ddf087-7e44-4e0e-ba4d-34b4035183f4", "Vot mitten mitten ung betong" ) );
			SGMeasurementChannel chMö = p.AddChannel( "mx4", "my4", Xlator.XI( "b9d04a3b-f139-4994-8cf6-23bbba839534", "Vot övre mitten ung betong" ) );

			//Höger votkant
			SGMeasurementChannel chHVu = p.AddChannel( "mx6", "my2", Xlator.XI( "98c00d59-07f4-4e22-8bca-6a36993825ef", "Höger votkant undre ung betong" ) );
			SGMeasurementChannel chHVm = p.AddChannel( "mx6", "my3", Xlator.XI( "189b2912-2381-4981-8cf0-d83c567705fe", "Höger votkant mitten ung betong" ) );
			SGMeasurementChannel chHVö = p.AddChannel( "mx6", "my4", Xlator.XI( "c55f2aea-70c3-4663-b2eb-81f732eef4ed", "Höger votkant övre ung betong" ) );

			//Höger i betongen
			SGMeasurementChannel chHu = p.AddChannel( "mx7", "my2", Xlator.XI( "8b68496f-c545-448c-a329-6dfc8fc45558", "Högra snitt undre ung betong" ) );
			SGMeasurementChannel chHm = p.AddChannel( "mx7", "my3", Xlator.XI( "18b81551-7c2c-4499-babd-6cc76a4dbafc", "Högra snitt mitten ung betong" ) );
			// The air channel below is created by type rather than by position, and only the
			// temperature comparison diagrams use it.
			SGMeasurementChannel chHö = p.AddChannel( "mx7", "my4", Xlator.XI( "b0c7741b-07c5-4653-85c4-77f3dc80e156", "Högra snitt övre ung betong" ) );

			//Luft
			SGMeasurementChannel ch112 = p.AddChannel( SGMeasurementChannel.TypeEnum.Air, Xlator.XI( "306b017d-1ab0-44c4-bba3-5d9f61eeba5e", "Luft" ) );

			//*** Randvillkor ***/

			SGBlockBound bndeUsU = blMark.FindBound( ( ptx1y1 + ptx6y1 ) / 2, 0.0005 );
			// FindBound locates an edge by a point on it: (ptx1y1 + ptx6y1) / 2 is the midpoint of
			// the bottom edge, and 0.0005 is the search tolerance.
			bndeUsU.Name.GivenName = Xlator.XI( "bf01449f-8485-429a-aebf-dd03b40991a6", "Undre snitt" );
			// Binding an edge takes three steps: look up its CDBlockBound in the block's
			// BoundMapping, set BoundType and Handling, and then Attach it to the handling.
			var cdbdeUsU = p.Descr.BlockMapping[blMark].BoundMapping[bndeUsU];
			cdbdeUsU.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			cdbdeUsU.Handling = cdbdhMarken;
			cdbdhMarken.RefManager.Attach( cdbdeUsU );

			// bndeUsU is reused for each edge. The left and right ground sections are only named,
			// and their BoundMapping entries stay unchanged.
			bndeUsU = blMark.FindBound( ( ptx1y1 + ptx1y3 ) / 2, 0.0005 );
			bndeUsU.Name.GivenName = Xlator.XI( "75622d73-e812-4ec3-ac59-880db894b6d5", "Vänster snitt" );

			bndeUsU = blMark.FindBound( ( ptx6y1 + ptx6y3 ) / 2, 0.0005 );
			bndeUsU.Name.GivenName = Xlator.XI( "ac4c7be5-632f-47ce-b752-cb6d3eed28c2", "Höger snitt" );

			// The five ground edges from x1y3 to x6y3 are the ones shared with the concrete block.
			// On the ground block's mapping, each gets the weather-linked handling cdbdhOvUBYC.
			bndeUsU = blMark.FindBound( ( ptx1y3 + ptx2y3 ) / 2, 0.0005 );
			bndeUsU.Name.GivenName = Xlator.XI( "936da122-a4b8-4901-8958-e30ac8be0caa", "Ovansida vänster" );
			cdbdeUsU = p.Descr.BlockMapping[blMark].BoundMapping[bndeUsU];
			cdbdeUsU.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			cdbdeUsU.Handling = cdbdhOvUBYC;
			cdbdhOvUBYC.RefManager.Attach( cdbdeUsU );

			// The midpoint of x2y3 and x3y2 lies on the diagonal edge that joins the y3 line to
			// the y2 stretch.
			bndeUsU = blMark.FindBound( ( ptx2y3 + ptx3y2 ) / 2, 0.0005 );
			bndeUsU.Name.GivenName = Xlator.XI( "698d43d6-0bcd-46e3-ad11-078dbc662a4b", "Ovansida vot vänster" );
			cdbdeUsU = p.Descr.BlockMapping[blMark].BoundMapping[bndeUsU];
			cdbdeUsU.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			cdbdeUsU.Handling = cdbdhOvUBYC;
			cdbdhOvUBYC.RefManager.Attach( cdbdeUsU );

			// The midpoint of x3y2 and x4y2 finds the straight stretch at y2, the only shared edge
			// between two y2 points.
			bndeUsU = blMark.FindBound( ( ptx3y2 + ptx4y2 ) / 2, 0.0005 );
			bndeUsU.Name.GivenName = Xlator.XI( "fbe4c4c1-85c5-42bc-87bf-f0b57da532e1", "Ovansida vot mitten" );
			cdbdeUsU = p.Descr.BlockMapping[blMark].BoundMapping[bndeUsU];
			cdbdeUsU.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			cdbdeUsU.Handling = cdbdhOvUBYC;
			cdbdhOvUBYC.RefManager.Attach( cdbdeUsU );

			// This is the diagonal edge back up from x4y2 to x5y3, mirroring the left one.
			bndeUsU = blMark.FindBound( ( ptx4y2 + ptx5y3 ) / 2, 0.0005 );
			bndeUsU.Name.GivenName = Xlator.XI( "9dc22c5c-1b40-490e-ab27-6f303b36dc37", "Ovansida vot höger" );
			cdbdeUsU = p.Descr.BlockMapping[blMark].BoundMapping[bndeUsU];
			cdbdeUsU.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			cdbdeUsU.Handling = cdbdhOvUBYC;
			cdbdhOvUBYC.RefManager.Attach( cdbdeUsU );

			// This is the last shared edge, from x5y3 to the right corner x6y3, and it gets the
			// same handling as the other four.
			bndeUsU = blMark.FindBound( ( ptx5y3 + ptx6y3 ) / 2, 0.0005 );
			bndeUsU.Name.GivenName = Xlator.XI( "4b22277f-bb5a-499e-8a34-d1246624889a", "Ovansida höger" );
			cdbdeUsU = p.Descr.BlockMapping[blMark].BoundMapping[bndeUsU];
			cdbdeUsU.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			cdbdeUsU.Handling = cdbdhOvUBYC;
			cdbdhOvUBYC.RefManager.Attach( cdbdeUsU );

			//Övre betongskiktet
			bndeUsU = blUBY.FindBound( ( ptx1y3 + ptx1y4 ) / 2, 0.0005 );
			// The concrete side edges are only named; like the ground side edges, they keep their
			// existing mapping.
			bndeUsU.Name.GivenName = Xlator.XI( "f66106df-093d-4be4-b365-c598c0d059dc", "Vänster snitt" );

			bndeUsU = blUBY.FindBound( ( ptx6y3 + ptx6y4 ) / 2, 0.0005 );
			bndeUsU.Name.GivenName = Xlator.XI( "cd8e2432-b762-46cb-95af-05f7c0fdda2c", "Höger snitt" );

			// The midpoint of x1y4 and x6y4 finds the concrete top edge, the only edge given the
			// smoothed handling.
			bndeUsU = blUBY.FindBound( ( ptx1y4 + ptx6y4 ) / 2, 0.0005 );
			bndeUsU.Name.GivenName = Xlator.XI( "f42d2221-841f-446c-a6a6-79a2923cf959", "Ovansida" );
			cdbdeUsU = p.Descr.BlockMapping[blUBY].BoundMapping[bndeUsU];
			cdbdeUsU.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			cdbdeUsU.Handling = cdbdhOvUBYCGlatt;
			cdbdhOvUBYCGlatt.RefManager.Attach( cdbdeUsU );

			( p.Descr.BlockMapping[blUBY].MovingBound as CDAbsBound ).Handling = cdbdhMov;
			// The moving bound is reached through the concrete block's mapping rather than through
			// FindBound, and it is attached after its Handling is set, as every other edge is.
			cdbdhMov.RefManager.Attach( p.Descr.BlockMapping[blUBY].MovingBound );

			//*** Efterarbete ***
			p.Descr.RecalcFilling();
			// Filling and boundary visibility are recalculated only after every block and edge has
			// its handling, so they work on the finished description.
			p.Descr.CheckBoundVisibility( false );
			// Mesh size analysis takes the completed description as input, so it runs after the
			// filling and visibility steps and before any result definitions.
			p.MeshSize.Analyze( p.Descr );

			//*** Resultat ***
			p.Results.AddDiagDef( new RSMeshDiagDef() );
			// These map and list diagrams are added without any block or channel definitions.
			p.Results.AddDiagDef( new RSEventListDef() );
			p.Results.AddDiagDef( new RSEarlyFreezingMapDef() );
			p.Results.AddDiagDef( new RSTMaxExceededMapDef() );

			// One animated colour map is added for each value type (temperature, maturity and
			// strength), each from the heat computation.
			p.Results.AddDiagDef( new RSAnimColorMapDef( Xlator.XI( "e8e58c61-5ac6-4717-845c-5fd642066b54", "Animerad färgkarta" ), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat ) );
			p.Results.AddDiagDef( new RSAnimColorMapDef( Xlator.XI( "b07d4eba-4ef7-4341-a186-10eb89570198", "Animerad färgkarta" ), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat ) );
			p.Results.AddDiagDef( new RSAnimColorMapDef( Xlator.XI( "7fab0d8f-a898-4aa7-add8-dda78491fdad", "Animerad färgkarta" ), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat ) );

			// For each of the three value types, a curve diagram gets the concrete block's Min,
			// Max and Ave curves. cdia is then rebuilt for the next diagram after AddDiagDef has
			// taken the current one.
			RSCurveDiagDef cdia = new RSCurveDiagDef( Xlator.XI( "806c0ca4-cc0e-4237-8318-04cfe814de3a", "Blockens min/max/medel" ), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat );
			cdia.ListDefs.Add( new RSBlockCurveDef( blUBY, RSMinMaxAveEnum.Min ) );
			cdia.ListDefs.Add( new RSBlockCurveDef( blUBY, RSMinMaxAveEnum.Max ) );
			cdia.ListDefs.Add( new RSBlockCurveDef( blUBY, RSMinMaxAveEnum.Ave ) );
			p.Results.AddDiagDef( cdia );
			cdia = new RSCurveDiagDef( Xlator.XI( "d3535f77-65c6-4121-8e32-43b54d5fb214", "Blockens min/max/medel" ), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat );
			cdia.ListDefs.Add( new RSBlockCurveDef( blUBY, RSMinMaxAveEnum.Min ) );
			cdia.ListDefs.Add( new RSBlockCurveDef( blUBY, RSMinMaxAveEnum.Max ) );
			cdia.ListDefs.Add( new RSBlockCurveDef( blUBY, RSMinMaxAveEnum.Ave ) );
			p.Results.AddDiagDef( cdia );
			cdia = new RSCurveDiagDef( Xlator.XI( "c17317e2-e414-4595-bb35-e8e439f4ea9e", "Blockens min/max/medel" ), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat );
			cdia.ListDefs.Add( new RSBlockCurveDef( blUBY, RSMinMaxAveEnum.Min ) );
			cdia.ListDefs.Add( new RSBlockCurveDef( blUBY, RSMinMaxAveEnum.Max ) );
			cdia.ListDefs.Add( new RSBlockCurveDef( blUBY, RSMinMaxAveEnum.Ave ) );
			p.Results.AddDiagDef( cdia );

			//Temperaturer
			cdia = new RSCurveDiagDef( Xlator.XI( "595aa5fc-3688-4de8-a858-251254a170d9", "Mätdata jmf. simulering vänster" ), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat );
			// Each channel is added twice, once with false and once with true, so every
			// measurement position gives a pair of curves in the diagram.
			cdia.ListDefs.Add( new RSChannelCurveDef( chVu, false ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chVu, true ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chVm, false ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chVm, true ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chVö, false ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chVö, true ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chVVu, false ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chVVu, true ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chVVm, false ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chVVm, true ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chVVö, false ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chVVö, true ) );
			// The air channel is added once, with false only, and appears only in the three
			// temperature comparison diagrams.
			cdia.ListDefs.Add( new RSChannelCurveDef( ch112, false ) );
			p.Results.AddDiagDef( cdia );
			// The recess diagram groups the channels at mx3, mx4 and mx5 on my1, plus the mx4
			// column at mys and my4.
			cdia = new RSCurveDiagDef( Xlator.XI( "185a64eb-1c13-49e2-937b-5b509592bc88", "Mätdata jmf. simulering vot" ), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat );
			cdia.ListDefs.Add( new RSChannelCurveDef( chVb, false ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chVb, true ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chMb, false ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chMb, true ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chHb, false ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chHb, true ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chMm, false ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chMm, true ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chMö, false ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chMö, true ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( ch112, false ) );
			p.Results.AddDiagDef( cdia );
			// The right diagram mirrors the left one, using the mx6 and mx7 channels.
			cdia = new RSCurveDiagDef( Xlator.XI( "45ed7851-f753-4eb0-ae84-66c6436031c0", "Mätdata jmf. simulering höger" ), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat );
			cdia.ListDefs.Add( new RSChannelCurveDef( chHVu, false ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chHVu, true ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chHVm, false ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chHVm, true ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chHVö, false ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chHVö, true ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chHu, false ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chHu, true ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chHm, false ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chHm, true ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chHö, false ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chHö, true ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( ch112, false ) );
			p.Results.AddDiagDef( cdia );

			//Fuktförhållanden
			cdia = new RSCurveDiagDef( Xlator.XI( "d7e44569-4700-4a73-9250-820843008080", "Mätdata jmf. simulering vänster" ), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat );
			// The maturity comparison diagrams reuse the channel groups and flag pairs of the
			// temperature ones but leave out the air channel.
			cdia.ListDefs.Add( new RSChannelCurveDef( chVu, false ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chVu, true ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chVm, false ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chVm, true ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chVö, false ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chVö, true ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chVVu, false ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chVVu, true ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chVVm, false ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chVVm, true ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chVVö, false ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chVVö, true ) );
			p.Results.AddDiagDef( cdia );
			cdia = new RSCurveDiagDef( Xlator.XI( "0ec30d58-b2df-4383-a437-32363c5cc19d", "Mätdata jmf. simulering vot" ), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat );
			cdia.ListDefs.Add( new RSChannelCurveDef( chVb, false ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chVb, true ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chMb, false ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chMb, true ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chHb, false ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chHb, true ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chMm, false ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chMm, true ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chMö, false ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chMö, true ) );
			p.Results.AddDiagDef( cdia );
			cdia = new RSCurveDiagDef( Xlator.XI( "c6469bb8-65fb-4726-bf85-6df082932947", "Mätdata jmf. simulering höger" ), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat );
			cdia.ListDefs.Add( new RSChannelCurveDef( chHVu, false ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chHVu, true ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chHVm, false ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chHVm, true ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chHVö, false ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chHVö, true ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chHu, false ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chHu, true ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chHm, false ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chHm, true ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chHö, false ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chHö, true ) );
			p.Results.AddDiagDef( cdia );

			//Fuktförhållanden
			cdia = new RSCurveDiagDef( Xlator.XI( "57a3f3c2-8299-4968-b39c-88bcc7613c40", "Mätdata jmf. simulering vänster" ), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat );
			// The strength diagrams repeat the maturity grouping, again without the air channel.
			// Together, Init adds nine channel comparison diagrams, three for each value type.
			cdia.ListDefs.Add( new RSChannelCurveDef( chVu, false ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chVu, true ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chVm, false ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chVm, true ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chVö, false ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chVö, true ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chVVu, false ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chVVu, true ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chVVm, false ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chVVm, true ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chVVö, false ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chVVö, true ) );
			p.Results.AddDiagDef( cdia );
			cdia = new RSCurveDiagDef( Xlator.XI( "5ef797fd-1f4d-4c0f-9ffb-62f935315fab", "Mätdata jmf. simulering vot" ), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat );
			cdia.ListDefs.Add( new RSChannelCurveDef( chVb, false ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chVb, true ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chMb, false ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chMb, true ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chHb, false ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chHb, true ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chMm, false ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chMm, true ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chMö, false ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chMö, true ) );
			p.Results.AddDiagDef( cdia );
			cdia = new RSCurveDiagDef( Xlator.XI( "c5602736-de3d-418c-af89-b4fa3e89de63", "Mätdata jmf. simulering höger" ), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat );
			cdia.ListDefs.Add( new RSChannelCurveDef( chHVu, false ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chHVu, true ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chHVm, false ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chHVm, true ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chHVö, false ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chHVö, true ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chHu, false ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chHu, true ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chHm, false ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chHm, true ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chHö, false ) );
			cdia.ListDefs.Add( new RSChannelCurveDef( chHö, true ) );
			// This last AddDiagDef brings the total to nineteen diagram definitions: four maps and
			// lists, three colour maps, three block curve diagrams and nine channel diagrams.
			p.Results.AddDiagDef( cdia );
		}
	}
}

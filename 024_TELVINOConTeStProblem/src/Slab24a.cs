/*
 * Builds the shared part of a 2D thermal problem with three blocks (ground, insulation, young
 * concrete) by filling the passed TELVINOProblem2D step by step. Handlings come first: weather,
 * five boundary handlings and three block handlings, held in locals so that later steps can link
 * to them. Geometry follows, made of symbolic base points resolved by an SGSMSlab24a size manager
 * and three polygon blocks, and then the measurement channels and the per-bound handling
 * assignments. Each link sets a Handling or Weather reference and then registers the
 * back-reference through that object's RefManager.Attach, and the two halves must stay paired. The
 * method ends by recalculating, analysing the mesh and registering result diagrams.
 */
using System.Collections.Generic;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.StructureGeometry;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Problem;

namespace TELVINO.ConTeSt.Problem
{
    /// <summary>
    /// Static class that specifies a problem.
    /// </summary>
    public static class Slab24a 
    {
        /// <summary>
        /// This problem does not stand on it own, it is included from the Slab24a-s.
        /// This Init is called from the respective Slab24a-s to set up the common parts of the problem.
        /// </summary>
        /// <param name="p">
        /// The problem under construction.
        /// </param>
        public static void Init(TELVINOProblem2D p)
        {
            // First add any wanted handlings, these refer to and must come before the geometry
            // All IDs are "GUIDed" to make them uniqe
            p.Descr.ListCableHandling.Add(
                new CDCableHandling(Xlator.XI("117fea27-6c7d-4c47-91f0-ea8dedaa4ef5", "Kabelhantering1")));
            // Cable and hole handlings are only added to the description; nothing later in Init
            // refers to them.
            p.Descr.ListHoleHandling.Add(new CDHoleHandling(Xlator.XI("ee5ea9de-21bb-45c1-a270-6ea15c28de10", "Rörhantering1")));
            // Add weather-handling
            p.Descr.ListWeather.Add(new CDWeather(Xlator.XI("f8b0da0f-882a-4bc1-af64-0f55a360c1f5", "Vädret"), p.IsMoist));

            // Add boundary-handling with both exterior and interior boundaries
            // This is only default, unlimited, moving so far
            // Boundary mapping for all blocks have to be set individually
            CDBdHMoving bhmA =
                new CDBdHMoving(Xlator.XI("1c3da20d-594e-47c5-a515-ce37e46e24f7", "Rörlig gjutrand"));
            // The moving-boundary handling gets its TempDiff before it is added; 5.0 is the only
            // setting changed from its defaults here.
            bhmA.TempDiff = 5.0;
            // bhmA is linked to no block bound below; it is attached only to BLOCK3's MovingBound
            // near the end of Init.
            p.Descr.ListBoundHandling.Add(bhmA);

            // Top free surface
            CDBdHTopYCGlatt bhmB =
                new CDBdHTopYCGlatt(Xlator.XI("ab3092fe-9fa5-453f-9c08-aee4c7efbf20", "Ovansida ung betong glättning"), false);
            // Association to weather
            bhmB.Weather = p.Descr.ListWeather[0];
            // Setting bhmB.Weather is one side of the link, and Attach registers bhmB with the
            // weather's RefManager as the other. ListWeather[0] is the weather added above only if
            // the list held none before Init.
            p.Descr.ListWeather[0].RefManager.Attach(bhmB);
            // bhmB is used by exactly one bound: the top of BLOCK3.
            p.Descr.ListBoundHandling.Add(bhmB);

            // Left side formwork
            CDBdHVerticalYC bhmC =
                new CDBdHVerticalYC(Xlator.XI("7d9443be-64af-4d7c-845e-c3827f0576a4", "Vänster sida ung betong"), true, false);
            // Association to weather
            bhmC.Weather = p.Descr.ListWeather[0];
            // The same Weather/Attach pair as for bhmB, so the weather keeps references to every
            // handling that reads it.
            p.Descr.ListWeather[0].RefManager.Attach(bhmC);
            // bhmC serves only the left side of BLOCK3, between P7 and P9.
            p.Descr.ListBoundHandling.Add(bhmC);

            // General surface boundary
            CDBdHTopYC bhmD =
                new CDBdHTopYC(Xlator.XI("5b70a44d-b4cd-4528-aa3f-610a7b458d30", "Ovansida"), false);
            // Association to weather
            bhmD.Weather = p.Descr.ListWeather[0];
            // bhmD is the third handling tied to the same weather entry.
            p.Descr.ListWeather[0].RefManager.Attach(bhmD);
            // bhmD is the most shared handling: it is attached to the top bound of BLOCK1 and to
            // five bounds of BLOCK2, six CDBlockBound objects in all.
            p.Descr.ListBoundHandling.Add(bhmD);

            // Gound handling
            CDBdHConstantNonAir bhmE =
                new CDBdHConstantNonAir(Xlator.XI("174c11b6-2f75-4f1b-b295-5bb7ce27d915", "Mark undre snitt"));
            // Unlike bhmB, bhmC and bhmD, the ground handling has no weather link; its HTC value,
            // layer flag and Temp are set directly on the object.
            bhmE.HTC.HTC = 1000.0;
            bhmE.HTC.UseLayers = false;
            bhmE.Temp = 6.0;
            // bhmE is used only for the bottom bound of BLOCK1, between P1 and P5.
            p.Descr.ListBoundHandling.Add(bhmE);

            // Block handlings
            CDAbsBlockHandling groundHandling =
                new CDBlHGround(Xlator.XI("6bf67cd3-3da2-4510-9e8e-c545a1fd4bc7", "Mark"));
            // The young-concrete handling is created with CDSimTypeEnum.Temp. Each Slab24a-s that
            // calls Init shares this setting.
            CDAbsBlockHandling concHandlingOn =
                new CDBlHYoungConcrete(Xlator.XI("aab7ed66-13c2-43ef-ae23-aff8d8e5be59", "Ung betong"), CDSimTypeEnum.Temp);
            // The insulation block handling uses HTC since the insulation is removed just after the slab is casted (det behöver inte troligen)
            CDAbsBlockHandling insHandling =
                new CDBlHInsMtrl(Xlator.XI("b5e0d4a7-9729-4c32-a384-d2b34ae8c3ef", "Isolering"));
            // The three block handlings are added in the order ground, young concrete, insulation.
            // Each is later assigned to exactly one block: BLOCK1, BLOCK3 and BLOCK2 respectively.
            p.Descr.ListBlockHandling.Add(groundHandling);
            p.Descr.ListBlockHandling.Add(concHandlingOn);
            p.Descr.ListBlockHandling.Add(insHandling);

            // Create problem geometry with a size-manager (x and y are set when meshing)
            p.Geo.SizeManager = new SGSMSlab24a();
            // Six base points with symbolic coordinates in the mesh-size-manager
            SGPoint P1 = p.Geo.AddBasePoint("x1", "y1", p.Geo.SizeManager);
            // The point names do not follow the order of creation; what matters is the pair of
            // symbolic names. Points that share a name share that coordinate, so P1 and P5 (both
            // "y1") lie on one horizontal line, and P1 and P6 (both "x1") lie on one vertical
            // line.
            SGPoint P5 = p.Geo.AddBasePoint("x5", "y1", p.Geo.SizeManager);
            SGPoint P2 = p.Geo.AddBasePoint("x2", "y2", p.Geo.SizeManager);
            SGPoint P3 = p.Geo.AddBasePoint("x3", "y2", p.Geo.SizeManager);
            // P6, P7, P4 and P8 all use "y3", which puts them on one horizontal line; Q3 below
            // uses "y3" as well.
            SGPoint P6 = p.Geo.AddBasePoint("x1", "y3", p.Geo.SizeManager);
            SGPoint P7 = p.Geo.AddBasePoint("x2", "y3", p.Geo.SizeManager);
            SGPoint P4 = p.Geo.AddBasePoint("x4", "y3", p.Geo.SizeManager);
            SGPoint P8 = p.Geo.AddBasePoint("x5", "y3", p.Geo.SizeManager);
            // P9 and P10 appear only in BLOCK3's outline; their edge is the bound that later gets
            // bhmB.
            SGPoint P9 = p.Geo.AddBasePoint("x2", "y4", p.Geo.SizeManager);
            SGPoint P10 = p.Geo.AddBasePoint("x5", "y4", p.Geo.SizeManager);
            // Next four base points are for a CDMeshProjectionBlockFactory
            // SGPoints are defined also only by coordinates in the mesh-size-manager
            SGPoint Q1 = p.Geo.AddBasePoint("x2d", "y2d", p.Geo.SizeManager);
            // Q1 and Q2 share "y2d", and Q3 is the only Q point that reuses a plain P coordinate
            // ("y3").
            SGPoint Q2 = p.Geo.AddBasePoint("x3d", "y2d", p.Geo.SizeManager);
            SGPoint Q3 = p.Geo.AddBasePoint("x2d", "y3", p.Geo.SizeManager);
            // Q4 uses "y3d", the same as Q5, so the edge Q4–Q5 is horizontal.
            SGPoint Q4 = p.Geo.AddBasePoint("x4d", "y3d", p.Geo.SizeManager);
            // Fifth base point is just to make a nice picture
            SGPoint Q5 = p.Geo.AddBasePoint("x5", "y3d", p.Geo.SizeManager);
            // The block
            SGBlock BLOCK1 = p.AddBlock(new List<SGPoint> { P1, P5, Q5, Q4, Q2, Q1, Q3, P6 });
            // BLOCK1 is listed along its outline. The run Q5, Q4, Q2, Q1, Q3 is the edge it shares
            // with BLOCK2, which lists the same points in reverse order.
            BLOCK1.Name.GivenName = Xlator.XI("3a0df644-9470-49da-b32c-a2111ad4f302", "Mark");
            // BlockMapping is indexed straight after AddBlock, so AddBlock must already have
            // created the mapping entry for the new block.
            p.Descr.BlockMapping[BLOCK1].IsYoungConcrete = false;
            p.Descr.BlockMapping[BLOCK1].Handling = groundHandling;
            // The block mapping is registered with the handling's RefManager right after the
            // handling is set, following the same pairing used for the weather links.
            p.Descr.BlockMapping[BLOCK1].Handling.RefManager.Attach(p.Descr.BlockMapping[BLOCK1]);
            // Only the ground block gets an explicit start-temperature type; BLOCK2 and BLOCK3
            // keep whatever their mappings default to.
            p.Descr.BlockMapping[BLOCK1].StartTemp.TempType = CDStartTemp.StartTempType.GroundModel;
            // BLOCK2 lies between the other two blocks. Q1, Q2, Q4, Q5 are shared with BLOCK1, and
            // P8, P4, P3, P2, P7 are shared with BLOCK3, which lists them in the opposite
            // direction.
            SGBlock BLOCK2 = p.AddBlock(new List<SGPoint> { Q1, Q2, Q4, Q5, P8, P4, P3, P2, P7, Q3 });
            BLOCK2.Name.GivenName = Xlator.XI("38704b4f-b06b-452a-ae54-cccc9b16ded2", "Isolering");
            p.Descr.BlockMapping[BLOCK2].IsYoungConcrete = false;
            p.Descr.BlockMapping[BLOCK2].Handling = insHandling;
            p.Descr.BlockMapping[BLOCK2].Handling.RefManager.Attach(p.Descr.BlockMapping[BLOCK2]);
            // BLOCK3's outline runs from P7 through the lower edge shared with BLOCK2 to P8, then
            // up to P10 and back along the top edge P10–P9.
            SGBlock BLOCK3 = p.AddBlock(new List<SGPoint> { P7, P2, P3, P4, P8, P10, P9 });
            BLOCK3.Name.GivenName = Xlator.XI("a885665a-2dcf-4213-97c2-1b244e1f8f0b", "Platta på mark");
            // Only BLOCK3 is flagged as young concrete, which matches the young-concrete handling
            // and the moving bound assigned to it.
            p.Descr.BlockMapping[BLOCK3].IsYoungConcrete = true;
            p.Descr.BlockMapping[BLOCK3].Handling = concHandlingOn;
            // All three blocks now hold a handling and are registered with it; the bound lookups
            // below depend on these mappings existing.
            p.Descr.BlockMapping[BLOCK3].Handling.RefManager.Attach(p.Descr.BlockMapping[BLOCK3]);

            // After any handling in any geometry structure init
            /*
             * Skapa mätkanaler
             * link
             * Find part of geometry
             * find bound
             * Attach bound and handling
             */
            // Create measurement channels
            // mx1, my1
            SGMeasurementChannel MChA = p.AddChannel("mx1", "my1", Xlator.XI("b41f9353-e901-4f0c-b2c7-097bb713a276", "Vot botten vänster ung betong"));
            // mx2, my1
            SGMeasurementChannel MChB = p.AddChannel("mx2", "my1", Xlator.XI("b9d44700-c1c4-4029-b9c0-2b7b83633d0d", "Vot botten mitten ung betong"));
            // mx3, my1
            SGMeasurementChannel MChC = p.AddChannel("mx3", "my1", Xlator.XI("540ff1ef-7942-4814-9ea3-292573ac04f4", "Vot botten höger ung betong"));
            // mx1, mys
            SGMeasurementChannel MChD = p.AddChannel("mx1", "mys", Xlator.XI("6c2a1381-2ec1-44ad-b75b-8d0dbca01999", "Vot vänster mitten ung betong"));
            // mx1, my4
            SGMeasurementChannel MChE = p.AddChannel("mx1", "my4", Xlator.XI("bf813f45-226d-448f-8a62-3f6f87e3d455", "Vot vänster övre ung betong"));
            // mx4, my2
            SGMeasurementChannel MChF = p.AddChannel("mx4", "my2", Xlator.XI("9d59723d-1fa3-473c-95c4-af34a4e64ad6", "Höger votkant undre ung betong"));
            // mx4, my3
            SGMeasurementChannel MChG = p.AddChannel("mx4", "my3", Xlator.XI("b360f43f-221b-4f27-bee5-9dca969d95fc", "Höger votkant mitten ung betong"));
            // mx4, my4
            SGMeasurementChannel MChH = p.AddChannel("mx4", "my4", Xlator.XI("6c2acdc7-7cc1-4425-ae36-898c20532cd2", "Höger votkant övre ung betong"));
            // mx5, my2
            SGMeasurementChannel MChI = p.AddChannel("mx5", "my2", Xlator.XI("df172d77-4c47-4ad6-9ad0-ef93e8419d48", "Högra snitt undre ung betong"));
            // mx5, my3
            SGMeasurementChannel MChJ = p.AddChannel("mx5", "my3", Xlator.XI("6ca85a53-af96-4571-bdd6-1e0f59a68aad", "Högra snitt mitten ung betong"));
            // mx5, my4
            SGMeasurementChannel MChK = p.AddChannel("mx5", "my4", Xlator.XI("764a0da2-bc62-4cee-afd1-ab46dd5f967d", "Högra snitt övre ung betong"));
            // Fallback measurement channel
            SGMeasurementChannel MChAir = p.AddChannel(SGMeasurementChannel.TypeEnum.Air, Xlator.XI("84e966c7-6be9-4556-9001-e04dd5bf2d1d", "Luft"));

            // Bound handling for blocks ...
            // Handle bounds with FindBound,
            SGBlockBound ebb = BLOCK1.FindBound((P1 + P5) / 2.0, 0.0005);
            // FindBound is given a point built from two adjacent corners of the block and returns
            // a geometric SGBlockBound. The block mapping's BoundMapping then turns it into the
            // CDBlockBound that carries the type and handling.
            ebb.Name.GivenName = Xlator.XI("8cb0494c-201b-4299-b1c3-325b898b0deb", "Undre snitt");
            // BoundMapping is keyed by the geometric bound found just above, so a FindBound that
            // matches a different edge would assign the handling to that edge instead.
            CDBlockBound bb = p.Descr.BlockMapping[BLOCK1].BoundMapping[ebb];
            bb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            // The handling is set and the bound is attached to that handling's RefManager, keeping
            // both sides of the link consistent.
            bb.Handling = bhmE;
            bhmE.RefManager.Attach(bb);
            // The left and right cuts of BLOCK1 are only given names; no bound type or handling is
            // assigned to them here.
            ebb = BLOCK1.FindBound((P1 + P6) / 2.0, 0.0005);
            ebb.Name.GivenName = Xlator.XI("8ec68131-7078-4ca7-b7ae-f799e603a1ab", "Vänster snitt");
             ebb = BLOCK1.FindBound((P5 + P8) / 2.0, 0.0005);
            // The ebb returned here is renamed only.
            ebb.Name.GivenName = Xlator.XI("8e1dcafc-9934-4f68-87ec-1a66733658a3", "Höger snitt");
            // Top bound with cover
            ebb = BLOCK1.FindBound((P6 + Q3) / 2.0, 0.0005);
            // P6 and Q3 both use "y3", so this lookup point lies on BLOCK1's top edge between
            // them.
            ebb.Name.GivenName = Xlator.XI("df59edbb-4df5-488d-935e-1f29eb6dec83", "Ovansida");
            bb = p.Descr.BlockMapping[BLOCK1].BoundMapping[ebb];
            // Each bound that receives a handling is set to NORMAL first, in the same order every
            // time: type, handling, Attach.
            bb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bb.Handling = bhmD;
            bhmD.RefManager.Attach(bb);
            // Block 2
            ebb = BLOCK2.FindBound((Q5 + P8) / 2.0, 0.0005);
            // BLOCK2's right cut between Q5 and P8 is only named.
            ebb.Name.GivenName = Xlator.XI("c2aaa8bd-6a3e-4a31-9c78-846ef988d8bf", "Höger snitt");
            // Top bound with cover
            ebb = BLOCK2.FindBound((Q3 + P7) / 2.0, 0.0005);
            // The lookup between Q3 and P7 uses a stretch of outline that belongs to BLOCK2 alone.
            ebb.Name.GivenName = Xlator.XI("9bc80b7f-b046-4004-a741-206ca7aa298c", "Ovansida vänster");
            bb = p.Descr.BlockMapping[BLOCK2].BoundMapping[ebb];
            bb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bb.Handling = bhmD;
            bhmD.RefManager.Attach(bb);
            // P7–P2 is part of the edge BLOCK2 shares with BLOCK3. Here only BLOCK2's side gets a
            // handling; BLOCK3's side of that edge gets none in Init.
            ebb = BLOCK2.FindBound((P7 + P2) / 2.0, 0.0005);
            ebb.Name.GivenName = Xlator.XI("016777d8-b2e7-4876-8141-8eb97fb0f3e6", "Vänster insida vot");
            bb = p.Descr.BlockMapping[BLOCK2].BoundMapping[ebb];
            bb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bb.Handling = bhmD;
            bhmD.RefManager.Attach(bb);
            // Each of the following BLOCK2 bounds repeats the same four steps with bhmD, moving
            // along P2–P3, P3–P4 and P4–P8.
            ebb = BLOCK2.FindBound((P2 + P3) / 2.0, 0.0005);
            ebb.Name.GivenName = Xlator.XI("3af399f2-4471-4c33-9445-4526b121392a", "Ovansida vot");
            bb = p.Descr.BlockMapping[BLOCK2].BoundMapping[ebb];
            bb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bb.Handling = bhmD;
            bhmD.RefManager.Attach(bb);
            ebb = BLOCK2.FindBound((P3 + P4) / 2.0, 0.0005);
            ebb.Name.GivenName = Xlator.XI("510c2ed6-c941-4998-aa10-e028fb68c748", "Ovansida vot höger");
            bb = p.Descr.BlockMapping[BLOCK2].BoundMapping[ebb];
            bb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bb.Handling = bhmD;
            bhmD.RefManager.Attach(bb);
            // This is the last of the five BLOCK2 bounds tied to bhmD.
            ebb = BLOCK2.FindBound((P4 + P8) / 2.0, 0.0005);
            ebb.Name.GivenName = Xlator.XI("c4b56336-d35c-4074-966d-d9df66359598", "Ovansida höger");
            bb = p.Descr.BlockMapping[BLOCK2].BoundMapping[ebb];
            bb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bb.Handling = bhmD;
            bhmD.RefManager.Attach(bb);
            // Block 3
            ebb = BLOCK3.FindBound((P7 + P9) / 2.0, 0.0005);
            // The left side of BLOCK3 (P7–P9) is the only bound that uses bhmC.
            ebb.Name.GivenName = Xlator.XI("9dfad590-39e9-4bff-8e80-6e0efb5a42f3", "Vänster sida");
            bb = p.Descr.BlockMapping[BLOCK3].BoundMapping[ebb];
            bb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bb.Handling = bhmC;
            bhmC.RefManager.Attach(bb);
            // BLOCK3's right cut is named without a handling, like the right cuts of BLOCK1 and
            // BLOCK2.
            ebb = BLOCK3.FindBound((P8 + P10) / 2.0, 0.0005);
            ebb.Name.GivenName = Xlator.XI("afcf5170-e2e4-47cd-9dac-1708732b7a2c", "Höger snitt");
            // The top edge P9–P10 gets bhmB, the handling that was built with a weather link.
            ebb = BLOCK3.FindBound((P9 + P10) / 2.0, 0.0005);
            ebb.Name.GivenName = Xlator.XI("6d162802-cf88-4c73-8637-7b092206b545", "Ovansida");
            bb = p.Descr.BlockMapping[BLOCK3].BoundMapping[ebb];
            bb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bb.Handling = bhmB;
            bhmB.RefManager.Attach(bb);
            // Select moveable bound
            p.Descr.BlockMapping[BLOCK3].MovingBound.Handling = bhmA;
            // The moving bound is reached through the block mapping rather than through FindBound,
            // and bhmA is attached to it in the same way as the other handlings.
            bhmA.RefManager.Attach(p.Descr.BlockMapping[BLOCK3].MovingBound);
            // Recalc filling
            p.Descr.RecalcFilling();
            // Check visibility
            p.Descr.CheckBoundVisibility(false);





            #region Resultatfönster för ...

            // Analyzes and settup which element that are of what type
            p.MeshSize.Analyze(p.Descr);

            // Add diags to results
            p.Results.AddDiagDef(new RSMeshDiagDef());
            // After the mesh analysis, the diagram definitions are registered in a fixed order;
            // each AddDiagDef call appends one more definition to p.Results.
            p.Results.AddDiagDef(new RSEventListDef());
            p.Results.AddDiagDef(new RSEarlyFreezingMapDef());
            p.Results.AddDiagDef(new RSTMaxExceededMapDef());
            // The three animated colour maps differ only in the value type (Temperature, Maturity,
            // Strength); all of them use the Heat source.
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("d6e5893a-86f3-4257-91fe-16462bb24aa2", "Animerad färgkarta"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat));
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("4a49aa81-5c80-40ef-bb78-af3984cad497", "Animerad färgkarta"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat));
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("ed3a951f-4fb6-435f-88c0-743ff1e2c389", "Animerad färgkarta"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat));
            // Each block curve diagram holds three curves for BLOCK3 (Min, Max, Ave). The other
            // two blocks get no block curves.
            RSCurveDiagDef curveDiagDef1 = new RSCurveDiagDef(Xlator.XI("281c6d81-21e4-4b12-b163-42ee7a93547e", "Blockens min/max/medel"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            curveDiagDef1.ListDefs.Add(new RSBlockCurveDef(BLOCK3, RSMinMaxAveEnum.Min));
            curveDiagDef1.ListDefs.Add(new RSBlockCurveDef(BLOCK3, RSMinMaxAveEnum.Max));
            curveDiagDef1.ListDefs.Add(new RSBlockCurveDef(BLOCK3, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(curveDiagDef1);
            // curveDiagDef1 is reused as a variable. The previous definition has already been
            // handed to Results, and reassigning the local does not change it.
            curveDiagDef1 = new RSCurveDiagDef(Xlator.XI("2c8b79ae-3e73-498c-8183-35582c70d7a7", "Blockens min/max/medel"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            curveDiagDef1.ListDefs.Add(new RSBlockCurveDef(BLOCK3, RSMinMaxAveEnum.Min));
            curveDiagDef1.ListDefs.Add(new RSBlockCurveDef(BLOCK3, RSMinMaxAveEnum.Max));
            curveDiagDef1.ListDefs.Add(new RSBlockCurveDef(BLOCK3, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(curveDiagDef1);
            curveDiagDef1 = new RSCurveDiagDef(Xlator.XI("acb3ba49-451a-4688-8648-a8f0ec14d0a6", "Blockens min/max/medel"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
            curveDiagDef1.ListDefs.Add(new RSBlockCurveDef(BLOCK3, RSMinMaxAveEnum.Min));
            curveDiagDef1.ListDefs.Add(new RSBlockCurveDef(BLOCK3, RSMinMaxAveEnum.Max));
            curveDiagDef1.ListDefs.Add(new RSBlockCurveDef(BLOCK3, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(curveDiagDef1);
            // Channel curves are grouped by position. A–E form one diagram, and each channel is
            // added twice, with false and with true.
            curveDiagDef1 = new RSCurveDiagDef(Xlator.XI("f57d1f6c-cba6-48e4-a87a-be68f8d80191", "Mätdata jmf. simulering vot"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChA, false));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChA, true));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChB, false));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChB, true));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChC, false));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChC, true));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChD, false));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChD, true));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChE, false));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChE, true));
            // The air channel appears once, with false only. It is added only to the two
            // Temperature channel diagrams, not to the Maturity or Strength ones.
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChAir, false));
            p.Results.AddDiagDef(curveDiagDef1);
            // The second Temperature diagram covers channels F–K and repeats the false/true pairs,
            // with the air channel last.
            curveDiagDef1 = new RSCurveDiagDef(Xlator.XI("2f885c4f-7058-4c5e-b004-c271ab5532d4", "Mätdata jmf. simulering höger"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChF, false));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChF, true));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChG, false));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChG, true));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChH, false));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChH, true));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChI, false));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChI, true));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChJ, false));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChJ, true));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChK, false));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChK, true));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChAir, false));
            p.Results.AddDiagDef(curveDiagDef1);
            // The Maturity diagram for channels A–E matches the Temperature one except that the
            // air channel is left out.
            curveDiagDef1 = new RSCurveDiagDef(Xlator.XI("52088347-8068-4d32-a8f2-18871f071034", "Mätdata jmf. simulering vot"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChA, false));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChA, true));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChB, false));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChB, true));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChC, false));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChC, true));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChD, false));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChD, true));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChE, false));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChE, true));
            p.Results.AddDiagDef(curveDiagDef1);
            // Channels F–K repeat for Maturity, again without the air channel.
            curveDiagDef1 = new RSCurveDiagDef(Xlator.XI("5315e51e-a4b5-4eef-98b9-3f69ad550929", "Mätdata jmf. simulering höger"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChF, false));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChF, true));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChG, false));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChG, true));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChH, false));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChH, true));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChI, false));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChI, true));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChJ, false));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChJ, true));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChK, false));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChK, true));
            p.Results.AddDiagDef(curveDiagDef1);
            // The Strength diagrams follow the same A–E and F–K split as Maturity, so each value
            // type ends up with one diagram per channel group.
            curveDiagDef1 = new RSCurveDiagDef(Xlator.XI("029a9cfb-f27a-4c4c-89fd-8ee22f4f1f91", "Mätdata jmf. simulering vot"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChA, false));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChA, true));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChB, false));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChB, true));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChC, false));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChC, true));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChD, false));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChD, true));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChE, false));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChE, true));
            p.Results.AddDiagDef(curveDiagDef1);
            // This is the last diagram definition. Channels F–K are paired false/true for
            // Strength, with no air channel.
            curveDiagDef1 = new RSCurveDiagDef(Xlator.XI("0f3302c4-d463-4e2d-8ebe-e096bced49a1", "Mätdata jmf. simulering höger"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChF, false));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChF, true));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChG, false));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChG, true));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChH, false));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChH, true));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChI, false));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChI, true));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChJ, false));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChJ, true));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChK, false));
            curveDiagDef1.ListDefs.Add(new RSChannelCurveDef(MChK, true));
            // Results then holds 4 fixed diagrams, 3 colour maps, 3 block curve diagrams and 6
            // channel diagrams, 16 definitions in all.
            p.Results.AddDiagDef(curveDiagDef1);

            #endregion, Resultatfönster för ...


        }
    }
}

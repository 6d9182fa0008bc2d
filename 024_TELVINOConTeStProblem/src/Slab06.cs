/*
 * Builds a complete two-dimensional problem on the TELVINOProblem2D passed in: three concrete
 * blocks laid out from named corner dimensions, the boundary and block handlings they use,
 * measurement channels, and the result diagrams drawn from them. Init first fills the description
 * lists and then picks handlings from them by position, so the add order matters, and the indices
 * hold only if the lists start out empty. Whenever a handling, weather or copy source is assigned
 * to a referrer, the referrer is also attached to that object's RefManager, and the two steps stay
 * paired throughout. Filling, bound visibility and mesh size analysis run only after every block
 * and bound is set. The result definitions come last because they refer to the finished blocks and
 * channels.
 */
using System.Collections.Generic;
using TELVINO.ConTeSt.StructureGeometry;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.Results;

namespace TELVINO.ConTeSt.Problem
{
    /// <summary>
    /// Static with no fields, so all state lives in the problem object handed to Init.
    /// </summary>
    public static class Slab06
    {
        ///------------------------------------------------------------------------
        /// <summary>
        /// Create geometry, channels and default results objects.
        /// </summary>
		public static void Init(TELVINOProblem2D p)
        {
            // Cable and hole handling
            CDCableHandling chf1 = new CDCableHandling(Xlator.XI("f936f6ce-240b-4874-9886-8f1081a3cc38", "Kabelhantering1"));
            // The cable and hole lists each get one entry, and nothing later in Init reads them
            // back.
            p.Descr.ListCableHandling.Add(chf1);
            CDHoleHandling chf2 = new CDHoleHandling(Xlator.XI("1dfc33d5-7aac-4c3b-b7d9-358ec042e55e", "Rörhantering1"));
            p.Descr.ListHoleHandling.Add(chf2);
            // Weather
            CDWeather newWeather1 = new CDWeather(Xlator.XI("ceee9562-affa-4ae9-a8b3-321797e5d828", "Vädret"), p.IsMoist);
            // This is the only weather entry. Later lines read it as ListWeather[0], which is this
            // object only if the list was empty on entry.
            p.Descr.ListWeather.Add(newWeather1);
            // Bound handling
            CDBdHMoving newBH1 = new CDBdHMoving(Xlator.XI("fe95031f-619c-418b-bd41-d86524d108b0", "Rörlig gjutrand"));
            // Only the moving-bound handling gets a TempDiff here; the other handlings keep
            // whatever their constructors set.
            newBH1.TempDiff = 5;
            // The add order fixes the positions used further down, assuming the list started
            // empty: 0 newBH1, 1 newBH2, 2 newBH3, 3 newBH4, 4 newBH5, 5 newBH6, 6 newBH7.
            p.Descr.ListBoundHandling.Add(newBH1);
            CDBdHBottomOldC newBH2 = new CDBdHBottomOldC(Xlator.XI("d545f95f-e6c2-4d1c-bf37-2c86c9575de5", "Undersida"), false);
            newBH2.Weather = p.Descr.ListWeather[0];
            // Each fixed-side handling is linked to the weather in two steps: set Weather, then
            // attach the handling to the weather's RefManager. Keep both steps together when
            // adding another handling.
            p.Descr.ListWeather[0].RefManager.Attach(newBH2);
            p.Descr.ListBoundHandling.Add(newBH2);
            CDBdHTopYCGlatt newBH3 = new CDBdHTopYCGlatt(Xlator.XI("6fc5e3bd-822f-4864-88e9-b4653aa567ad", "Ovansida ung betong"), false);
            newBH3.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(newBH3);
            p.Descr.ListBoundHandling.Add(newBH3);
            CDBdHVerticalYC newBH4 = new CDBdHVerticalYC(Xlator.XI("442a4b57-9adc-497d-97b6-02a596aa89a1", "Vertikal sida ung betong"), false, false);
            newBH4.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(newBH4);
            p.Descr.ListBoundHandling.Add(newBH4);
            CDBdHVertical newBH5 = new CDBdHVertical(Xlator.XI("6a07cfca-024c-4b8c-89e0-ab28bc9866c1", "Vänster sida gammal betong"), false);
            newBH5.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(newBH5);
            p.Descr.ListBoundHandling.Add(newBH5);
            CDBdHVertical newBH6 = new CDBdHVertical(Xlator.XI("19768459-79c3-4f6a-9f77-5168fe2f7c2c", "Höger sida gammal betong"), false);
            newBH6.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(newBH6);
            p.Descr.ListBoundHandling.Add(newBH6);
            CDBdHTopYC newBH7 = new CDBdHTopYC(Xlator.XI("3e2930c6-e75c-413d-9756-dbefeac5173b", "Ovansida gammal betong"), false);
            newBH7.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(newBH7);
            p.Descr.ListBoundHandling.Add(newBH7);
			// Block handling
			p.Descr.ListBlockHandling.Add(new CDBlHOldConcrete(Xlator.XI("d7b180a9-b63a-4f00-b89e-3be5601e80af", "Gammal betong"), CDSimTypeEnum.Temp));
			// The old concrete handling goes in at index 0 and the young at index 1. The blocks
			// below take their Handling from these positions.
			p.Descr.ListBlockHandling.Add(new CDBlHYoungConcrete(Xlator.XI("0051728c-4a53-4fb2-a9fb-1a867af42193", "Ung betong"), CDSimTypeEnum.Temp));
			// The geometry
			SGSMSlab06 BPMethod = new SGSMSlab06();
			// The same SGSMSlab06 instance is both the geometry's SizeManager and the method each
			// base point is created with.
			p.Geo.SizeManager = BPMethod;
			// Define corner points
			SGPoint pLL = p.Geo.AddBasePoint("x1", "y1", BPMethod);
			// Points are given by dimension names rather than numbers. The block lists below read
			// counterclockwise when x1 < x2 < x3 and y1 < y2 < y3 < y4 < y5.
			SGPoint pLM = p.Geo.AddBasePoint("x2", "y1", BPMethod);
			// pLR lies at (x1, y2), directly above pLL. pUL at (x1, y3) sits on the left side of
			// bk2 between y2 and y4 and splits that side into two bounds.
			SGPoint pLR = p.Geo.AddBasePoint("x1", "y2", BPMethod);
			SGPoint pM = p.Geo.AddBasePoint("x2", "y2", BPMethod);
			SGPoint pMR = p.Geo.AddBasePoint("x3", "y2", BPMethod);
			SGPoint pUL = p.Geo.AddBasePoint("x1", "y3", BPMethod);
			SGPoint pCL = p.Geo.AddBasePoint("x1", "y4", BPMethod);
			SGPoint pCR = p.Geo.AddBasePoint("x3", "y4", BPMethod);
            SGPoint pUR = p.Geo.AddBasePoint("x1", "y5", BPMethod);
            SGPoint pR = p.Geo.AddBasePoint("x3", "y5", BPMethod);
            // Make block, note counter clockwise order
			SGBlock bk1 = p.AddBlock(new List<SGPoint>(){pLL,  pLM, pM, pLR});
			// bk1 is the rectangle from x1 to x2 and from y1 to y2.
			bk1.Name.GivenName = Xlator.XI("a8926b73-e40e-4e4d-90ec-6b54555acf38", "Vägg");
			// The BlockMapping entry for the block is read right after AddBlock returns it. Each
			// block sets IsYoungConcrete and a Handling of the matching kind.
			p.Descr.BlockMapping[bk1].IsYoungConcrete = false;
			p.Descr.BlockMapping[bk1].Handling = p.Descr.ListBlockHandling[0];
			// Same pairing as with weather: assign Handling, then attach the block's mapping to
			// that handling's RefManager.
			p.Descr.BlockMapping[bk1].Handling.RefManager.Attach(p.Descr.BlockMapping[bk1]);
            // Make block
			SGBlock bk2 = p.AddBlock(new List<SGPoint>(){pLR,  pM, pMR, pCR, pCL, pUL});
			// bk2 is the rectangle x1..x3 by y2..y4 with two extra corners. pM splits its bottom
			// into x1..x2, the edge shared with bk1's top, and x2..x3. pUL splits its left side at
			// y3.
			bk2.Name.GivenName = Xlator.XI("58aeb0ff-0ed7-49b4-9892-955df1b480dd", "Undre bjälklag");
			p.Descr.BlockMapping[bk2].IsYoungConcrete = false;
			p.Descr.BlockMapping[bk2].Handling = p.Descr.ListBlockHandling[0];
			p.Descr.BlockMapping[bk2].Handling.RefManager.Attach(p.Descr.BlockMapping[bk2]);
			// Make block
			SGBlock bk3 = p.AddBlock(new List<SGPoint>(){pCL,  pCR, pR, pUR});
			// bk3 is the rectangle x1..x3 by y4..y5 resting on bk2's top edge. It is the only
			// block marked as young concrete.
			bk3.Name.GivenName = Xlator.XI("5669f738-2eea-4a4b-ab1c-cdf1a4f18524", "Övre bjälklag");
			p.Descr.BlockMapping[bk3].IsYoungConcrete = true;
			// Index 1 is the CDBlHYoungConcrete entry.
			p.Descr.BlockMapping[bk3].Handling = p.Descr.ListBlockHandling[1];
			p.Descr.BlockMapping[bk3].Handling.RefManager.Attach(p.Descr.BlockMapping[bk3]);
            // Measurment channels
            SGMeasurementChannel mc1 = p.AddChannel("mx1", "my1", Xlator.XI("28a0841d-5722-41a1-ae7c-cf7375f45506", "Hörnet nedre yttre ung betong"));
            // Each channel is located by a pair of dimension names. mc1 to mc7 and mc8 to mc10 are
            // grouped into separate diagrams further down.
            SGMeasurementChannel mc2 = p.AddChannel("mx2", "my1", Xlator.XI("65af79a0-5481-421f-bafb-252265e96554", "Hörnet nedre mitten ung betong"));
            SGMeasurementChannel mc3 = p.AddChannel("mx3", "my1", Xlator.XI("c400fc37-939e-40ff-86a8-ea0b388709b6", "Hörnet nedre inre ung betong"));
            SGMeasurementChannel mc4 = p.AddChannel("mx1", "my3", Xlator.XI("7111282a-5843-4b6b-af41-7e67dd13a6d4", "Hörnet mittsnitt yttre ung betong"));
            SGMeasurementChannel mc5 = p.AddChannel("mx2", "my2", Xlator.XI("281747f5-7c33-4139-9854-3e41eed52231", "Hörnet mittsnitt mitten ung betong"));
            SGMeasurementChannel mc6 = p.AddChannel("mx3", "my3", Xlator.XI("c552a910-9589-49a3-b1de-8aad5863ced6", "Hörnet inre snitt överst ung betong"));
            SGMeasurementChannel mc7 = p.AddChannel("mx3", "my2", Xlator.XI("6138ba7a-0d0b-476e-9c8d-dd5258c9168f", "Hörnet inre snitt mitten ung betong"));
            SGMeasurementChannel mc8 = p.AddChannel("mx4", "my3", Xlator.XI("316547f3-8430-46fe-ad55-ccac522cd4da", "Inre snitt överst ung betong"));
            SGMeasurementChannel mc9 = p.AddChannel("mx4", "my2", Xlator.XI("73fd72ba-440a-44fb-b835-f93ffd511adb", "Inre snitt mitten ung betong"));
            SGMeasurementChannel mc10 = p.AddChannel("mx4", "my1", Xlator.XI("6813a703-e7af-4a38-9d6f-5cf897af2483", "Inre snitt underst ung betong"));
            // The air channel is created by type instead of by position, so it has no mx/my pair.
            SGMeasurementChannel mc11 = p.AddChannel(SGMeasurementChannel.TypeEnum.Air, Xlator.XI("ccf5e371-e769-47a9-be36-88992f024625", "Luft"));
			// Name boundaries and change handling for boundaries
			SGBlockBound b = bk1.FindBound((pLL + pLM) / 2, 0.0005);
			// FindBound gets the midpoint of the two corners plus a tolerance of 0.0005. For
			// example, pLL at (0, 0) and pLM at (0.4, 0) give (0.2, 0). This bottom edge of bk1 is
			// only renamed; its BoundMapping entry is left as it was.
			b.Name.GivenName =  Xlator.XI("a05e34c6-42fb-4eb8-a89f-e89e542d6692", "Undersida");
			b = bk1.FindBound((pLM + pM) / 2, 0.0005);
			b.Name.GivenName = Xlator.XI("29f02119-209d-49e7-bc0f-ccefd1c7a80a", "Höger sida");
			// Pattern for every handled bound: fetch its CDBlockBound from the block's
			// BoundMapping, set NORMAL, assign a handling by index, then attach the bound to that
			// handling's RefManager.
			CDBlockBound cb = p.Descr.BlockMapping[bk1].BoundMapping[b];
			cb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			// Index 5 is newBH6, a CDBdHVertical linked to the weather.
			cb.Handling = p.Descr.ListBoundHandling[5];
			p.Descr.ListBoundHandling[5].RefManager.Attach(cb);
			b = bk1.FindBound((pLL + pLR) / 2, 0.0005);
			b.Name.GivenName =  Xlator.XI("174b3d79-671c-4c86-b20c-3c286bf54379", "Vänster sida");
			cb = p.Descr.BlockMapping[bk1].BoundMapping[b];
			cb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			// Index 4 is newBH5. The lower left part of bk2 reuses it further down, so one
			// handling serves both bounds.
			cb.Handling = p.Descr.ListBoundHandling[4];
			p.Descr.ListBoundHandling[4].RefManager.Attach(cb);
			b = bk2.FindBound((pM + pMR) / 2, 0.0005);
			b.Name.GivenName = Xlator.XI("97911036-734d-4fa3-a0e3-3c95cff9f382", "Undersida");
			cb = p.Descr.BlockMapping[bk2].BoundMapping[b];
			cb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			// Index 1 is newBH2, the CDBdHBottomOldC handling. It goes on bk2's bottom from x2 to
			// x3, the part not covered by bk1.
			cb.Handling = p.Descr.ListBoundHandling[1];
			p.Descr.ListBoundHandling[1].RefManager.Attach(cb);
			b = bk2.FindBound((pMR + pCR) / 2, 0.0005);
			// bk2's right side is only renamed, as is bk3's right side further down; neither gets
			// a handling or type here.
			b.Name.GivenName = Xlator.XI("08b222b6-c08c-4cf4-9181-a0d10e2ea438", "Höger snitt");
			b = bk2.FindBound((pLR + pUL) / 2, 0.0005);
			b.Name.GivenName = Xlator.XI("bb792445-20be-4ebd-95b9-4b9551b460cd", "Vänster sida nedre del");
			cb = p.Descr.BlockMapping[bk2].BoundMapping[b];
			cb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			cb.Handling = p.Descr.ListBoundHandling[4];
			p.Descr.ListBoundHandling[4].RefManager.Attach(cb);
			b = bk2.FindBound((pUL + pCL) / 2, 0.0005);
			b.Name.GivenName = Xlator.XI("be6cb683-56f5-44b9-b648-0d58aeebe7f2", "Vänster sida övre del");
			cb = p.Descr.BlockMapping[bk2].BoundMapping[b];
			// This bound copies another bound instead of getting its own Handling. The upper left
			// part of bk2, from y3 to y4, follows bk3's left side.
			cb.BoundType = CDBlockBound.BoundTypeType.COPY;
			// cb2 is bk3's left edge from pCL to pUR. It is looked up straight from BoundMapping
			// before that bound gets its name. The link is registered on cb2's CopyRefManager, not
			// on a handling's RefManager.
			CDBlockBound cb2 = p.Descr.BlockMapping[bk3].BoundMapping[bk3.FindBound((pCL+pUR)/2, 0.0005)];
			cb.CopyBoundary = cb2;
			cb2.CopyRefManager.Attach(cb);
			b = bk2.FindBound((pCL + pCR) / 2, 0.0005);
			// bk2's top runs from pCL to pCR, the same corners as bk3's bottom. It gets index 6,
			// newBH7.
			b.Name.GivenName = Xlator.XI("b437d7b6-1717-461d-9f59-20250520ada1", "Ovansida");
			cb = p.Descr.BlockMapping[bk2].BoundMapping[b];
			cb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			cb.Handling = p.Descr.ListBoundHandling[6];
			p.Descr.ListBoundHandling[6].RefManager.Attach(cb);
			b = bk3.FindBound((pCL + pUR) / 2, 0.0005);
			// The same bound that bk2's upper left part copies. Giving it newBH4 therefore also
			// decides what the copying bound follows.
			b.Name.GivenName =Xlator.XI("395e3fd5-a4e5-4fe4-bea9-87d12dee0865", "Vänster sida ung betong");
			cb = p.Descr.BlockMapping[bk3].BoundMapping[b];
			cb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			// Index 3 is newBH4, the CDBdHVerticalYC handling.
			cb.Handling = p.Descr.ListBoundHandling[3];
			p.Descr.ListBoundHandling[3].RefManager.Attach(cb);
			b = bk3.FindBound((pCR + pR) / 2, 0.0005);
			b.Name.GivenName = Xlator.XI("29621494-3b29-4d10-af94-00e032fabcb6", "Höger snitt");
			b = bk3.FindBound((pUR + pR) / 2, 0.0005);
			b.Name.GivenName = Xlator.XI("f829cee9-403c-4357-ace3-24d85dbf98f6", "Ovansida ung betong");
			cb = p.Descr.BlockMapping[bk3].BoundMapping[b];
			cb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			// Index 2 is newBH3, the CDBdHTopYCGlatt handling, placed on bk3's top edge.
			cb.Handling = p.Descr.ListBoundHandling[2];
			p.Descr.ListBoundHandling[2].RefManager.Attach(cb);
			// The moving bound belongs to bk3's block mapping rather than to any edge. It gets
			// index 0, the CDBdHMoving entry whose TempDiff was set to 5.
			p.Descr.BlockMapping[bk3].MovingBound.Handling = p.Descr.ListBoundHandling[0];
			p.Descr.ListBoundHandling[0].RefManager.Attach(p.Descr.BlockMapping[bk3].MovingBound);

			// FillingData
			p.Descr.RecalcFilling();
			// Filling and bound visibility are recalculated only after every handling and copy
			// link is in place. The mesh size analysis that follows also reads the finished
			// description.
			p.Descr.CheckBoundVisibility(false);

			// Mesh size analysis
			p.MeshSize.Analyze(p.Descr);

			// Define some result things
			// DiagDef = RSAbsDiagDef
			p.Results.AddDiagDef(new RSMeshDiagDef());   // "Natkartan"
			// These fixed definitions take no blocks or channels; only the definitions below refer
			// to the geometry.
			p.Results.AddDiagDef(new RSEventListDef());  // "Loggträd"
			p.Results.AddDiagDef(new RSEarlyFreezingMapDef());  // "Tjälrisktjälr"
			p.Results.AddDiagDef(new RSTMaxExceededMapDef()); // "Maxtemperaturtabell"
			// Color maps in the form of animation-DiagDef:s.
			p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("ccebe43f-35ec-401f-9bc4-968c965b68b1", "Animerad färgkarta"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat));
			// All three color maps share one default text but use distinct keys. They differ only
			// in value type: temperature, maturity or strength.
			p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("81df1e4d-9ad8-4444-9741-8ead3cc0299e", "Animerad färgkarta"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat));
			p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("59b3ef73-b6f3-4f4a-96f9-1e79f9d1e9b9", "Animerad färgkarta"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat));
			// Curve defs
			RSCurveDiagDef curveDef;
			curveDef = new RSCurveDiagDef(Xlator.XI("869b8b50-8773-470d-8a4c-fdcf2b5e5637", "Blockens min/max/medel"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
			// The temperature curves show min, max and average for bk3 and then bk2. bk1 appears
			// in no result definition.
			curveDef.ListDefs.Add(new RSBlockCurveDef(bk3, RSMinMaxAveEnum.Min));
			curveDef.ListDefs.Add(new RSBlockCurveDef(bk3, RSMinMaxAveEnum.Max));
			curveDef.ListDefs.Add(new RSBlockCurveDef(bk3, RSMinMaxAveEnum.Ave));
			curveDef.ListDefs.Add(new RSBlockCurveDef(bk2, RSMinMaxAveEnum.Min));
			curveDef.ListDefs.Add(new RSBlockCurveDef(bk2, RSMinMaxAveEnum.Max));
			curveDef.ListDefs.Add(new RSBlockCurveDef(bk2, RSMinMaxAveEnum.Ave));
			// Six curves in total: three per block for two blocks.
			p.Results.AddDiagDef(curveDef);

			curveDef = new RSCurveDiagDef(Xlator.XI("43ece11c-0c48-4dbb-b5d9-815e938f6bac", "Blockens min/max/medel"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
			// The maturity curves cover bk3 alone, so this diagram has three curves.
			curveDef.ListDefs.Add(new RSBlockCurveDef(bk3, RSMinMaxAveEnum.Min));
			curveDef.ListDefs.Add(new RSBlockCurveDef(bk3, RSMinMaxAveEnum.Max));
			curveDef.ListDefs.Add(new RSBlockCurveDef(bk3, RSMinMaxAveEnum.Ave));
			p.Results.AddDiagDef(curveDef);

			curveDef = new RSCurveDiagDef(Xlator.XI("4d873e2a-dfc6-4653-af07-21eeb877e640", "Blockens min/max/medel"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
			// Strength likewise covers only bk3, with the same min, max and average set.
			curveDef.ListDefs.Add(new RSBlockCurveDef(bk3, RSMinMaxAveEnum.Min));
			curveDef.ListDefs.Add(new RSBlockCurveDef(bk3, RSMinMaxAveEnum.Max));
			curveDef.ListDefs.Add(new RSBlockCurveDef(bk3, RSMinMaxAveEnum.Ave));
			p.Results.AddDiagDef(curveDef);
            // Diagrams
            curveDef = new RSCurveDiagDef(Xlator.XI("46d426b0-b5b7-4c33-b0b9-d832f533b9e5", "Mätdata jmf. simulering hörnet"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            // Each channel is added twice, once with false and once with true, giving two curves
            // per channel. Seven channels plus the air curve make fifteen curves.
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc1, false));
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc1, true));
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc2, false));
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc2, true));
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc3, false));
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc3, true));
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc4, false));
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc4, true));
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc5, false));
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc5, true));
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc6, false));
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc6, true));
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc7, false));
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc7, true));
            // The air channel is added only with false and only in the two temperature channel
            // diagrams.
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc11, false));
            p.Results.AddDiagDef(curveDef);

            curveDef = new RSCurveDiagDef(Xlator.XI("3bf28817-f1ea-4cac-8c55-bd5b6c517468", "Mätdata jmf. simulering inre snittet"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            // mc8, mc9 and mc10 give six curves here; with air the total is seven.
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc8, false));
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc8, true));
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc9, false));
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc9, true));
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc10, false));
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc10, true));
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc11, false));
            p.Results.AddDiagDef(curveDef);

            curveDef = new RSCurveDiagDef(Xlator.XI("6e86dcdf-4561-4c80-884e-dbde4d6e7508", "Mätdata jmf. simulering hörnet"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            // This set has the same corner channels as the temperature diagram but no air curve,
            // so fourteen curves.
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc1, false));
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc1, true));
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc2, false));
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc2, true));
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc3, false));
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc3, true));
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc4, false));
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc4, true));
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc5, false));
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc5, true));
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc6, false));
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc6, true));
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc7, false));
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc7, true));
            p.Results.AddDiagDef(curveDef);

            curveDef = new RSCurveDiagDef(Xlator.XI("76f737d4-47f4-42e6-8309-2c0b6cd419ec", "Mätdata jmf. simulering inre snittet"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            // mc8 to mc10 again, six curves without air.
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc8, false));
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc8, true));
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc9, false));
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc9, true));
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc10, false));
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc10, true));
            p.Results.AddDiagDef(curveDef);

            curveDef = new RSCurveDiagDef(Xlator.XI("cf8adb3f-f7fa-454c-95e1-d0feca405b4c", "Mätdata jmf. simulering hörnet"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
            // Strength repeats the maturity layout channel for channel.
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc1, false));
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc1, true));
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc2, false));
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc2, true));
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc3, false));
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc3, true));
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc4, false));
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc4, true));
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc5, false));
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc5, true));
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc6, false));
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc6, true));
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc7, false));
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc7, true));
            p.Results.AddDiagDef(curveDef);

            curveDef = new RSCurveDiagDef(Xlator.XI("84e43faa-37b1-4cea-b162-1cf867e8da44", "Mätdata jmf. simulering inre snittet"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
            // The last diagram mirrors the maturity one for mc8 to mc10; after it Init adds
            // nothing more to p.
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc8, false));
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc8, true));
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc9, false));
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc9, true));
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc10, false));
            curveDef.ListDefs.Add(new RSChannelCurveDef(mc10, true));
            p.Results.AddDiagDef(curveDef);
		} // Init
	} // Slab06.cs
}

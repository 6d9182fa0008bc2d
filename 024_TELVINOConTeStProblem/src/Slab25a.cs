/*
 * Builds a complete 2D slab-on-ground problem into the given TELVINOProblem2D. It registers the
 * cable, hole, weather, boundary and block handlings in p.Descr, lays out three polygon blocks
 * from named size points, ties their edges and the moving casting edge to those handlings, and
 * then adds result diagram definitions. Two flags steer the build: p.IsPLS adds the stress-side
 * load, the restraints and the stress diagrams, while its negation adds measurement channels and
 * measured-versus-simulated curves. Handlings must be in their lists before blocks or edges point
 * to them, and blocks must exist before their edges can be found; filling, visibility and mesh
 * analysis run only after all of that.
 */
using System.Collections.Generic;

using TELVINO.ConTeSt;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.Report;
using TELVINO.ConTeSt.GeneralComputation;
using TELVINO.ConTeSt.Mesh;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.HeatMoistComputation;
using TELVINO.ConTeSt.PLSComputation;
using TELVINO.ConTeSt.StructureGeometry;
using TELVINO.ConTeSt.CastingDescription;
namespace TELVINO.ConTeSt.Problem {
    /// <remarks> 
    /// init-funktionen, och den datasamling den innehåller, är automatgenererad.
    /// Editera inte i onödan!
    /// </remarks>
    public static class Slab25a {
        /// <summary>
        /// Fills p in one pass and expects it to be fresh. Every handling is appended with Add and
        /// the weather is later read back by position as ListWeather[0], so on a problem that
        /// already holds a weather entry, index 0 would not be the one added here. p.IsMoist,
        /// p.IsPLS and p.Descr.SimType are read while building, so they must be set before the
        /// call.
        /// </summary>
        public static void Init(TELVINOProblem2D p) {
            // Cable and hole handlings are added once each and are not referred to again in Init.
            p.Descr.ListCableHandling.Add(new CDCableHandling(Xlator.XI("3a5c95a2-2358-4888-a04d-fd154c1a578b","Kabelhantering1")));

            p.Descr.ListHoleHandling.Add(new CDHoleHandling(Xlator.XI("a88b6ea9-bcf4-4bea-b3c3-959ed78100ca","Rörhantering1")));

            // The single weather added here is the entry that bound2, bound3 and bound4 read back
            // as ListWeather[0], so it has to be added before them.
            p.Descr.ListWeather.Add(new CDWeather(Xlator.XI("ff8738c0-5352-49d0-8190-e24155466373","Vädret"), p.IsMoist));

            // bound1 is not attached to any block edge but to g2's MovingBound near the end of the
            // edge setup; its TempDiff is set to 5.0.
            var bound1 = new CDBdHMoving(Xlator.XI("7944f2b2-b12a-4d9b-b4f5-eda90825fa47","Rörlig gjutrand"));
            bound1.TempDiff = 5.0;
            p.Descr.ListBoundHandling.Add(bound1);

            // bound2 to bound4 share one pattern: point Weather at the shared entry, call Attach
            // on that weather's RefManager with the bound, then add the bound to
            // ListBoundHandling. The same pairing of a Handling or Weather assignment with an
            // Attach call recurs for every block and edge below, so a change to one should be
            // matched by the other.
            var bound2 = new CDBdHTopYCGlatt(Xlator.XI("410f8443-2e9f-43a9-b01e-e2512cc3251e","Ovansida ung betong glättning"), false);
            bound2.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(bound2);
            p.Descr.ListBoundHandling.Add(bound2);

            var bound3 = new CDBdHVerticalYC(Xlator.XI("037d9ce7-9d89-45b4-8f18-dcca39ac1c98","Vänster sida ung betong"), true, false);
            bound3.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(bound3);
            p.Descr.ListBoundHandling.Add(bound3);

            var bound4 = new CDBdHTopYC(Xlator.XI("ae36ee2e-4b4f-484a-8c7b-91c75a8ff0c1","Ovansida"), false);
            bound4.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(bound4);
            p.Descr.ListBoundHandling.Add(bound4);

            // bound5 uses no weather. It has a fixed heat transfer coefficient of 1000.0 with
            // layers turned off and a temperature of 6.0, and is used only for the bottom edge of
            // the ground.
            var bound5 = new CDBdHConstantNonAir(Xlator.XI("a30815e5-fed5-48b8-a6fe-c440a73b3090","Mark undre snitt"));
            bound5.HTC.HTC = 1000.0;
            bound5.HTC.UseLayers = false;
            bound5.Temp = 6.0;
            p.Descr.ListBoundHandling.Add(bound5);

            // The three block handlings are listed in this order, and each is later assigned to
            // exactly one geometric block: block1 to g1, block3 to g3 and block2 to g2. Only
            // block2 is given p.Descr.SimType.
            var block1 = new CDBlHGround(Xlator.XI("26d1b736-5c5e-4eba-9cf7-d1025c39c508","Mark"));
            var block2 = new CDBlHYoungConcrete(Xlator.XI("0bde5594-1391-4d76-81fa-14e102c61e21","Ung betong"), p.Descr.SimType);
            var block3 = new CDBlHInsMtrl(Xlator.XI("0f1b2a52-2fe6-4ad3-b579-03ad1a1023ba","Isolering"));
            p.Descr.ListBlockHandling.Add(block1);
            p.Descr.ListBlockHandling.Add(block2);
            p.Descr.ListBlockHandling.Add(block3);

            // The size manager is set before any AddBasePoint call, since each call is passed it
            // along with two string keys. The variable names do not follow the keys: P3_1 is (x1,
            // y1), P3_3 is (x3, y1), P1_3 is (x1, y2), P3_2 is (x3, y2) and P2_2 is (x2, y3).
            p.Geo.SizeManager = new SGSMSlab25a();
            var P3_1 = p.Geo.AddBasePoint("x1", "y1", p.Geo.SizeManager);
            var P3_3 = p.Geo.AddBasePoint("x3", "y1", p.Geo.SizeManager);
            var P1_3 = p.Geo.AddBasePoint("x1", "y2", p.Geo.SizeManager);
            var P2_3 = p.Geo.AddBasePoint("x2", "y2", p.Geo.SizeManager);
            var P3_2 = p.Geo.AddBasePoint("x3", "y2", p.Geo.SizeManager);
            var P2_2 = p.Geo.AddBasePoint("x2", "y3", p.Geo.SizeManager);
            var P3_3b = p.Geo.AddBasePoint("x3", "y3", p.Geo.SizeManager);
            var P2_2b = p.Geo.AddBasePoint("x2", "y2d", p.Geo.SizeManager);
            var P3_2b = p.Geo.AddBasePoint("x3", "y2d", p.Geo.SizeManager);

            // g1 traces six points: along y1 from x1 to x3, to y2d at x3, back to x2, to y2 at x2,
            // then to x1. The rectangle x2..x3 between y2d and y2 that this outline leaves out is
            // exactly g3, and g2 spans x2..x3 from y2 to y3, so the three blocks share corner
            // points.
            var g1 = p.AddBlock(new List<SGPoint>{P3_1, P3_3, P3_2b, P2_2b, P2_3, P1_3});
            g1.Name.GivenName = Xlator.XI("01c1da12-9c53-462b-87df-6a86b960d119","Mark");
            // BlockMapping is indexed by the block returned from AddBlock, so a block must be
            // added before its mapping is set. g1 is the only block given a start temperature
            // type, here the ground model.
            p.Descr.BlockMapping[g1].IsYoungConcrete = false;
            p.Descr.BlockMapping[g1].Handling = block1;
            p.Descr.BlockMapping[g1].Handling.RefManager.Attach(p.Descr.BlockMapping[g1]);
            p.Descr.BlockMapping[g1].StartTemp.TempType = CDStartTemp.StartTempType.GroundModel;

            var g3 = p.AddBlock(new List<SGPoint>{P2_2b, P3_2b, P3_2, P2_3});
            g3.Name.GivenName = Xlator.XI("2713bac5-7b7d-475e-a16e-d33b5d9dac9f","Isolering");
            p.Descr.BlockMapping[g3].IsYoungConcrete = false;
            p.Descr.BlockMapping[g3].Handling = block3;
            p.Descr.BlockMapping[g3].Handling.RefManager.Attach(p.Descr.BlockMapping[g3]);

            var g2 = p.AddBlock(new List<SGPoint>{P2_3, P3_2, P3_3b, P2_2});
            g2.Name.GivenName = Xlator.XI("2da281d5-be5c-47f9-98b1-9483e0e8c1f7","Platta på mark");
            // g2 is the only block marked as young concrete. Every block curve and the crack,
            // stress and strain diagrams below refer to g2.
            p.Descr.BlockMapping[g2].IsYoungConcrete = true;
            p.Descr.BlockMapping[g2].Handling = block2;
            p.Descr.BlockMapping[g2].Handling.RefManager.Attach(p.Descr.BlockMapping[g2]);

            // With PLS on, the inner load of the concrete block g2 is set to constant one.
            if (p.IsPLS) {
                p.Descr.BlockMapping[g2].Stress.InnerLoad.SetToConstOne();
            }

            // Translation and vertical rotation use Full with no limit, while horizontal rotation
            // uses Factor with the NonZero limit; all three are passed 0.1.
            if(p.IsPLS) {
                p.Descr.RestraintPLS.Translation.SetTo(CDRestraintPart.RestraintTypeEnum.Full, 0.1, CDRestraintPart.RestraintLimitTypeEnum.NoLimit);
                p.Descr.RestraintPLS.RotationVert.SetTo(CDRestraintPart.RestraintTypeEnum.Full, 0.1, CDRestraintPart.RestraintLimitTypeEnum.NoLimit);
                p.Descr.RestraintPLS.RotationHorz.SetTo(CDRestraintPart.RestraintTypeEnum.Factor, 0.1, CDRestraintPart.RestraintLimitTypeEnum.NonZero);
            }

            // The channels start as null so that they are definitely assigned. They only get
            // values when PLS is off, and the MD diagrams that use them are built under the same
            // !p.IsPLS test, so no null channel reaches RSChannelCurveDef.
            SGMeasurementChannel cL1 = null;
            SGMeasurementChannel cL2 = null;
            SGMeasurementChannel cL3 = null;
            SGMeasurementChannel cR1 = null;
            SGMeasurementChannel cR2 = null;
            SGMeasurementChannel cR3 = null;
            SGMeasurementChannel cA = null;
            if (!p.IsPLS) {
                // Six channels sit at the named positions mx1 and mx2 crossed with my1, my2 and
                // my3, giving a 2 by 3 grid; cA is created by the Air type instead of a position.
                cL1 = p.AddChannel("mx1", "my1", Xlator.XI("be56dde3-f60a-4073-9e63-723b6fa21d41","Vänster kant undre ung betong"));
                cL2 = p.AddChannel("mx1", "my2", Xlator.XI("410f22e8-ded3-443e-8c97-8ae507262bed","Vänster kant mitten ung betong"));
                cL3 = p.AddChannel("mx1", "my3", Xlator.XI("0480080e-db0b-4353-b35b-f26f066397aa","Vänster kant övre ung betong"));
                cR1 = p.AddChannel("mx2", "my1", Xlator.XI("62e29a59-4ba8-4ba7-b458-aed0cedbc2ff","Högra snitt undre ung betong"));
                cR2 = p.AddChannel("mx2", "my2", Xlator.XI("a9b871fb-e90d-4584-a7a4-000f2f08e781","Högra snitt mitten ung betong"));
                cR3 = p.AddChannel("mx2", "my3", Xlator.XI("cfde539b-0888-4db9-8600-d956b3213bfa","Högra snitt övre ung betong"));
                cA = p.AddChannel(SGMeasurementChannel.TypeEnum.Air, Xlator.XI("16152f6f-0a72-497f-a8ce-30b847af4e83","Luft"));
            }

            { // först g1-g3
                // Each edge is found by the midpoint of its two end points with a tolerance of
                // 0.0005. For example, (P3_1 + P3_3)/2 lies on g1's edge along y1, halfway between
                // x1 and x3. The edge that is returned is then used as the key into that block's
                // BoundMapping.
                var b = g1.FindBound((P3_1 + P3_3)/2, 0.0005);
                b.Name.GivenName = Xlator.XI("d7c582cb-a69a-41df-b7e0-ac7c60fae388","Undre snitt");
                // The bottom edge of the ground gets the constant bound5. The left and right cuts
                // of g1 found next are only named and get no handling.
                var bh = p.Descr.BlockMapping[g1].BoundMapping[b];
                bh.BoundType = CDBlockBound.BoundTypeType.NORMAL;
                bh.Handling = bound5;
                bound5.RefManager.Attach(bh);
                b = g1.FindBound((P3_1 + P1_3)/2, 0.0005);
                b.Name.GivenName = Xlator.XI("c79ab55a-41fa-43ce-b22b-f8d05ad42fcf","Vänster snitt");
                b = g1.FindBound((P3_3 + P3_2b)/2, 0.0005);
                b.Name.GivenName = Xlator.XI("2a7da3a9-f0ea-42d3-8a71-05472dec1b59","Höger snitt");
                // g1's top runs from x1 to x2 along y2 and gets bound4, the same handling later
                // given to g3's top.
                b = g1.FindBound((P1_3 + P2_3)/2, 0.0005);
                b.Name.GivenName = Xlator.XI("93626e6b-8280-4c6c-84f2-beb15435e103","Ovansida");
                bh = p.Descr.BlockMapping[g1].BoundMapping[b];
                bh.BoundType = CDBlockBound.BoundTypeType.NORMAL;
                bh.Handling = bound4;
                bound4.RefManager.Attach(bh);
            }
            {
                // For g3 only the right cut and the top are looked up, and only the top receives
                // bound4. Its two edges along y2d and at x2 meet g1 and are left as they are.
                var b = g3.FindBound((P3_2b + P3_2)/2, 0.0005);
                b.Name.GivenName = Xlator.XI("d3771363-e5e0-4c3f-b942-69e793817ac9","Höger snitt");
                b = g3.FindBound((P2_3+ P3_2)/2, 0.0005);
                b.Name.GivenName = Xlator.XI("aaa74c3b-2952-44b7-9764-94d87f8c4179","Ovansida");
                var bh = p.Descr.BlockMapping[g3].BoundMapping[b];
                bh.BoundType = CDBlockBound.BoundTypeType.NORMAL;
                bh.Handling = bound4;
                bound4.RefManager.Attach(bh);
            }
            {
                // g2's left side at x2 gets bound3, its top along y3 gets bound2, and its right
                // cut at x3 is only named. Its bottom edge along y2 is not looked up here.
                var b = g2.FindBound((P2_3 + P2_2)/2, 0.0005);
                b.Name.GivenName = Xlator.XI("f6123127-0e1f-4a5d-8b25-74a9141eab8c","Vänster sida");
                var bh = p.Descr.BlockMapping[g2].BoundMapping[b];
                bh.BoundType = CDBlockBound.BoundTypeType.NORMAL;
                bh.Handling = bound3;
                bound3.RefManager.Attach(bh);
                b = g2.FindBound((P3_2 + P3_3b)/2, 0.0005);
                b.Name.GivenName = Xlator.XI("7cbe6caf-b9e1-4b71-8b81-144365f5727f","Höger snitt");
                b = g2.FindBound((P2_2 + P3_3b)/2, 0.0005);
                b.Name.GivenName = Xlator.XI("cd24d542-6073-4d3c-9f76-744ee6017471","Ovansida");
                bh = p.Descr.BlockMapping[g2].BoundMapping[b];
                bh.BoundType = CDBlockBound.BoundTypeType.NORMAL;
                bh.Handling = bound2;
                bound2.RefManager.Attach(bh);
                // The moving bound is a separate member of g2's mapping, not an entry in
                // BoundMapping. It gets bound1 with the usual matching Attach.
                p.Descr.BlockMapping[g2].MovingBound.Handling = bound1;
                bound1.RefManager.Attach(p.Descr.BlockMapping[g2].MovingBound);
            }

            // These three calls come after all blocks, handlings and edges are in place, so they
            // work on the final layout; the mesh size analysis takes the whole p.Descr as its
            // input.
            p.Descr.RecalcFilling();
            p.Descr.CheckBoundVisibility(false);
            p.MeshSize.Analyze(p.Descr);

            // Diagram definitions are only appended to p.Results, in the order of the AddDiagDef
            // calls.
            p.Results.AddDiagDef(new RSMeshDiagDef());
            p.Results.AddDiagDef(new RSEventListDef());

            p.Results.AddDiagDef(new RSEarlyFreezingMapDef());
            p.Results.AddDiagDef(new RSTMaxExceededMapDef());
            // The crack safety map is added only when PLS is on.
            if (p.IsPLS) { // ännu så länge
                p.Results.AddDiagDef(new RSCrackSafetyFailedMapDef()); 
            }
            // Three animated color maps come from the heat computation, one each for temperature,
            // maturity and strength. The display text is the same for all three, but each uses its
            // own key.
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("d602911c-1995-48b3-a57b-f9299fdde30d","Animerad färgkarta"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat));
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("91ac4c32-816c-45fc-baa8-e0741c48de41","Animerad färgkarta"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat));
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("a0b6116d-aba1-41b5-8d66-4c54796bbf0c","Animerad färgkarta"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat));

            // Each min/max/average diagram holds three curves for g2, one for each RSMinMaxAveEnum
            // value, in the order Min, Max, Ave. SigY2 and SigY3 repeat this for maturity and
            // strength.
            var SigY1 = new RSCurveDiagDef(Xlator.XI("d0364675-10af-480a-b824-b27f328e6ddb","Blockens min/max/medel"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            SigY1.ListDefs.Add(new RSBlockCurveDef(g2, RSMinMaxAveEnum.Min));
            SigY1.ListDefs.Add(new RSBlockCurveDef(g2, RSMinMaxAveEnum.Max));
            SigY1.ListDefs.Add(new RSBlockCurveDef(g2, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(SigY1); // en slags standarddiagram, frivilligt!

            var SigY2 = new RSCurveDiagDef(Xlator.XI("71b86081-a18b-4ed9-926d-5b441ee31ac7","Blockens min/max/medel"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            SigY2.ListDefs.Add(new RSBlockCurveDef(g2, RSMinMaxAveEnum.Min));
            SigY2.ListDefs.Add(new RSBlockCurveDef(g2, RSMinMaxAveEnum.Max));
            SigY2.ListDefs.Add(new RSBlockCurveDef(g2, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(SigY2);

            var SigY3 = new RSCurveDiagDef(Xlator.XI("8a383dc8-377d-4529-9f3c-cb05af50f5ee","Blockens min/max/medel"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
            SigY3.ListDefs.Add(new RSBlockCurveDef(g2, RSMinMaxAveEnum.Min));
            SigY3.ListDefs.Add(new RSBlockCurveDef(g2, RSMinMaxAveEnum.Max));
            SigY3.ListDefs.Add(new RSBlockCurveDef(g2, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(SigY3);

            if (!p.IsPLS) {
                var MD1 = new RSCurveDiagDef(Xlator.XI("43c94135-5853-4816-b452-a14149ca9422","Mätdata jmf. simulering"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
                // Each of the six concrete channels is added twice, once with false and once with
                // true as the second argument. The air channel cA appears only in this temperature
                // diagram and only with false, so MD1 has thirteen curves while MD2 and MD3 have
                // twelve.
                MD1.ListDefs.Add(new RSChannelCurveDef(cL1, false));
                MD1.ListDefs.Add(new RSChannelCurveDef(cL1, true));
                MD1.ListDefs.Add(new RSChannelCurveDef(cL2, false));
                MD1.ListDefs.Add(new RSChannelCurveDef(cL2, true));
                MD1.ListDefs.Add(new RSChannelCurveDef(cL3, false));
                MD1.ListDefs.Add(new RSChannelCurveDef(cL3, true));
                MD1.ListDefs.Add(new RSChannelCurveDef(cR1, false));
                MD1.ListDefs.Add(new RSChannelCurveDef(cR1, true));
                MD1.ListDefs.Add(new RSChannelCurveDef(cR2, false));
                MD1.ListDefs.Add(new RSChannelCurveDef(cR2, true));
                MD1.ListDefs.Add(new RSChannelCurveDef(cR3, false));
                MD1.ListDefs.Add(new RSChannelCurveDef(cR3, true));
                MD1.ListDefs.Add(new RSChannelCurveDef(cA, false));
                p.Results.AddDiagDef(MD1); // en slags standarddiagram, frivilligt!

                var MD2 = new RSCurveDiagDef(Xlator.XI("bd6ae562-6e45-4952-84f2-ac78f759647a","Mätdata jmf. simulering"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
                MD2.ListDefs.Add(new RSChannelCurveDef(cL1, false));
                MD2.ListDefs.Add(new RSChannelCurveDef(cL1, true));
                MD2.ListDefs.Add(new RSChannelCurveDef(cL2, false));
                MD2.ListDefs.Add(new RSChannelCurveDef(cL2, true));
                MD2.ListDefs.Add(new RSChannelCurveDef(cL3, false));
                MD2.ListDefs.Add(new RSChannelCurveDef(cL3, true));
                MD2.ListDefs.Add(new RSChannelCurveDef(cR1, false));
                MD2.ListDefs.Add(new RSChannelCurveDef(cR1, true));
                MD2.ListDefs.Add(new RSChannelCurveDef(cR2, false));
                MD2.ListDefs.Add(new RSChannelCurveDef(cR2, true));
                MD2.ListDefs.Add(new RSChannelCurveDef(cR3, false));
                MD2.ListDefs.Add(new RSChannelCurveDef(cR3, true));

                p.Results.AddDiagDef(MD2);

                var MD3 = new RSCurveDiagDef(Xlator.XI("c40d9559-0bbf-4578-93a6-d77df1fadf9c","Mätdata jmf. simulering"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
                MD3.ListDefs.Add(new RSChannelCurveDef(cL1, false));
                MD3.ListDefs.Add(new RSChannelCurveDef(cL1, true));
                MD3.ListDefs.Add(new RSChannelCurveDef(cL2, false));
                MD3.ListDefs.Add(new RSChannelCurveDef(cL2, true));
                MD3.ListDefs.Add(new RSChannelCurveDef(cL3, false));
                MD3.ListDefs.Add(new RSChannelCurveDef(cL3, true));
                MD3.ListDefs.Add(new RSChannelCurveDef(cR1, false));
                MD3.ListDefs.Add(new RSChannelCurveDef(cR1, true));
                MD3.ListDefs.Add(new RSChannelCurveDef(cR2, false));
                MD3.ListDefs.Add(new RSChannelCurveDef(cR2, true));
                MD3.ListDefs.Add(new RSChannelCurveDef(cR3, false));
                MD3.ListDefs.Add(new RSChannelCurveDef(cR3, true));

                p.Results.AddDiagDef(MD3);
            }

            if (p.IsPLS) {
                // The PLS results follow one pattern for each value type: an animated color map,
                // then a min/max/average diagram over g2. This is done for stress, stress ratio,
                // strain, strain ratio, effective E-modulus and tensile strength. These labels go
                // through Xlator.X with the text only, not through XI with a key as everywhere
                // else in Init.
                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.Stress, RSSourceCompTypeEnum.Stress));
                var SigX1P = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.Stress, RSSourceCompTypeEnum.Stress);
                SigX1P.ListDefs.Add(new RSBlockCurveDef(g2, RSMinMaxAveEnum.Min));
                SigX1P.ListDefs.Add(new RSBlockCurveDef(g2, RSMinMaxAveEnum.Max));
                SigX1P.ListDefs.Add(new RSBlockCurveDef(g2, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(SigX1P);

                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.StressRatio, RSSourceCompTypeEnum.Stress));
                var SigY1P = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.StressRatio, RSSourceCompTypeEnum.Stress);
                SigY1P.ListDefs.Add(new RSBlockCurveDef(g2, RSMinMaxAveEnum.Min));
                SigY1P.ListDefs.Add(new RSBlockCurveDef(g2, RSMinMaxAveEnum.Max));
                SigY1P.ListDefs.Add(new RSBlockCurveDef(g2, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(SigY1P);

                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.Strain, RSSourceCompTypeEnum.Stress));
                var SigX3P = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.Strain, RSSourceCompTypeEnum.Stress);
                SigX3P.ListDefs.Add(new RSBlockCurveDef(g2, RSMinMaxAveEnum.Min));
                SigX3P.ListDefs.Add(new RSBlockCurveDef(g2, RSMinMaxAveEnum.Max));
                SigX3P.ListDefs.Add(new RSBlockCurveDef(g2, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(SigX3P);

                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.StrainRatio, RSSourceCompTypeEnum.Stress));
                var SigY3P = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.StrainRatio, RSSourceCompTypeEnum.Stress);
                SigY3P.ListDefs.Add(new RSBlockCurveDef(g2, RSMinMaxAveEnum.Min));
                SigY3P.ListDefs.Add(new RSBlockCurveDef(g2, RSMinMaxAveEnum.Max));
                SigY3P.ListDefs.Add(new RSBlockCurveDef(g2, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(SigY3P);

                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.EffectiveEmodulus, RSSourceCompTypeEnum.Stress));
                var SigXP = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.EffectiveEmodulus, RSSourceCompTypeEnum.Stress);
                SigXP.ListDefs.Add(new RSBlockCurveDef(g2, RSMinMaxAveEnum.Min));
                SigXP.ListDefs.Add(new RSBlockCurveDef(g2, RSMinMaxAveEnum.Max));
                SigXP.ListDefs.Add(new RSBlockCurveDef(g2, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(SigXP);

                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.TensileStrength, RSSourceCompTypeEnum.Stress));
                var SigYP = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.TensileStrength, RSSourceCompTypeEnum.Stress);
                SigYP.ListDefs.Add(new RSBlockCurveDef(g2, RSMinMaxAveEnum.Min));
                SigYP.ListDefs.Add(new RSBlockCurveDef(g2, RSMinMaxAveEnum.Max));
                SigYP.ListDefs.Add(new RSBlockCurveDef(g2, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(SigYP);
            }
        }
    }
}

/*
 * Builds a complete three-layer 2D slab problem on the given TELVINOProblem2D: handlings,
 * geometry, bounds, measurement channels and result diagram definitions. Init first creates every
 * handling. It then places eight base points on a two-column, four-row grid and builds three
 * rectangular blocks that share edges. It links each block and each named bound to its handling,
 * finalizes the description, and registers result diagrams that mostly refer to block3. The flags
 * p.IsMoist and p.IsPLS decide which handlings, restraints, channels and diagrams are added. The
 * locals iso and c1–c4 are only set under the same flags that later read them.
 */
using System.Collections.Generic;
using System.Linq;

using TELVINO.ConTeSt.StructureGeometry;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.FloatGeometry2D;

using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Problem
{
    /// <summary>
    /// Stateless holder for a single entry point; every effect of Init lands on the problem object
    /// passed in.
    /// </summary>
    public static class Slab21a
    {
        /// <summary>
        /// Fills p in dependency order: handlings before the blocks and bounds that point at them,
        /// blocks before their bounds are looked up, and the description is finalized before result
        /// definitions that name block3 and the channels. It reads p.IsMoist and p.IsPLS
        /// throughout, so both flags must already hold their final values when it is called.
        /// </summary>
        public static void Init(TELVINOProblem2D p)
        {
            // Cable and hole handlings are registered with only a name; no block or bound in this
            // method is given either of them.
            p.Descr.ListCableHandling.Add(new CDCableHandling(Xlator.XI(
                "058ecf20-ebe8-498c-8b2c-58025c2c266f", "Kabelhantering1")));
            p.Descr.ListHoleHandling.Add(new CDHoleHandling(Xlator.XI(
                "81bcd165-2cf4-420e-85bf-4bfd2411ff5b", "Rörhantering1")));
            // The weather object takes p.IsMoist like the boundary handlings do, and both top
            // handlings created below are tied to it.
            p.Descr.ListWeather.Add(new CDWeather(Xlator.XI("938e85c5-5eb1-4021-8fcc-e523237f4e43", "Vädret"),
                p.IsMoist));
            // The moving-bound handling gets TempDiff 5; its only user is block3's MovingBound,
            // linked near the end of Init.
            CDBdHMoving movingHand = new CDBdHMoving(
            Xlator.XI("0c62ec37-145e-42d0-a561-b6dd302cb9fc", "Rörlig gjutrand"))
            {
                TempDiff = 5,
            };
            p.Descr.ListBoundHandling.Add(movingHand);
            // Declared as the shared base type so that either concrete class chosen below can
            // receive Weather and be attached the same way.
            CDAbsBoundHandlingRefWeather topHand;
            // Moist problems get the Floor variant and dry ones the plain variant. Both receive
            // the same label text and the IsMoist flag.
            if (p.IsMoist)
                topHand = new CDBdHTopYCGlattFloor
                    (Xlator.X("Ovansida ung betong"), p.IsMoist);
            else
                topHand = new CDBdHTopYCGlatt
                    (Xlator.X("Ovansida ung betong"), p.IsMoist);
            // Index 0 is the weather added above, provided the list started empty. Each
            // weather-dependent handling both gets Weather set and is attached to that weather's
            // RefManager, and the same pairing is repeated for topHand2.
            topHand.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(topHand);
            p.Descr.ListBoundHandling.Add(topHand);
            // topHand2 ends up on block2's upper edge, while topHand goes on block3's upper edge;
            // the two are separate handlings even though both are top-surface handlings.
            CDBdHTopYC topHand2 = new CDBdHTopYC
                (Xlator.XI("607c87de-67e2-484f-9081-819af2a45847", "Ovansida"), p.IsMoist);
            topHand2.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(topHand2);
            p.Descr.ListBoundHandling.Add(topHand2);
            // Fixed-value handling for block1's edge between p1 and p2. Its HTC is set to 1000
            // with UseLayers off, and Temp is set to 6.
            CDBdHConstantNonAir bottomHand = new CDBdHConstantNonAir(
            Xlator.XI("32d8fb0d-04bf-4d34-b7fe-4093a70eee50", "Mark undre snitt"));
            bottomHand.HTC.HTC = 1000;
            bottomHand.HTC.UseLayers = false;
            bottomHand.Temp = 6;
            p.Descr.ListBoundHandling.Add(bottomHand);

            // Block handlings are listed as ground, concrete, insulation, which differs from the
            // block build order (ground, insulation, concrete). Positions in ListBlockHandling
            // therefore do not match block numbers.
            CDBlHGround groundHand = new CDBlHGround(
                Xlator.XI("eb64664c-d272-48f0-8ea1-14dbfac37c9b", "Mark"));
            CDBlHYoungConcrete concreteHand = new CDBlHYoungConcrete(
                Xlator.XI("8825d8ea-fa35-4e30-b689-f455505ecc00", "Ung betong"), p.Descr.SimType);
            CDBlHInsMtrl insHand = new CDBlHInsMtrl(
                Xlator.XI("d32e1db3-7adc-452e-a1c5-0255360048a2", "Isolering"));
            p.Descr.ListBlockHandling.Add(groundHand);
            p.Descr.ListBlockHandling.Add(concreteHand);
            p.Descr.ListBlockHandling.Add(insHand);

            // SizeManager is assigned before the points because every AddBasePoint call passes it
            // along with the named coordinates.
            p.Geo.SizeManager = new SGSMSlab21a();
            // Grid: x1 and x2 are the two columns and y1 to y4 the four rows. Odd-numbered points
            // lie on x1 and even-numbered on x2, so p1/p2, p3/p4, p5/p6 and p7/p8 each share a
            // row.
            SGPoint p1 = p.Geo.AddBasePoint("x1", "y1", p.Geo.SizeManager);
            SGPoint p2 = p.Geo.AddBasePoint("x2", "y1", p.Geo.SizeManager);
            SGPoint p3 = p.Geo.AddBasePoint("x1", "y2", p.Geo.SizeManager);
            SGPoint p4 = p.Geo.AddBasePoint("x2", "y2", p.Geo.SizeManager);
            SGPoint p5 = p.Geo.AddBasePoint("x1", "y3", p.Geo.SizeManager);
            SGPoint p6 = p.Geo.AddBasePoint("x2", "y3", p.Geo.SizeManager);
            SGPoint p7 = p.Geo.AddBasePoint("x1", "y4", p.Geo.SizeManager);
            SGPoint p8 = p.Geo.AddBasePoint("x2", "y4", p.Geo.SizeManager);

            // The corner order p1, p2, p4, p3 walks around the rectangle between rows y1 and y2.
            // The order p1, p2, p3, p4 would jump diagonally and cross itself; the other two
            // blocks use the same walk-around pattern.
            SGBlock block1 = p.AddBlock(new List<SGPoint>(new SGPoint[] { p1, p2, p4, p3 }));
            block1.Name.GivenName = Xlator.XI("89c94ce7-fa9a-44fe-836a-1d118069233f", "Mark");
            // Every block mapping gets IsYoungConcrete, a Handling, and an Attach of the mapping
            // to that handling's RefManager. block1 alone also sets its start temperature type to
            // GroundModel; the other blocks keep whatever start temperature their mapping already
            // has.
            p.Descr.BlockMapping[block1].IsYoungConcrete = false;
            p.Descr.BlockMapping[block1].Handling = groundHand;
            p.Descr.BlockMapping[block1].Handling.RefManager.Attach(p.Descr.BlockMapping[block1]);
            p.Descr.BlockMapping[block1].StartTemp.TempType = CDStartTemp.StartTempType.GroundModel;
            // block2 spans rows y2 to y3 and shares the edge p3–p4 with block1.
            SGBlock block2 = p.AddBlock(new List<SGPoint>(new SGPoint[] { p3, p4, p6, p5 }));
            block2.Name.GivenName = Xlator.XI("59be29ce-8122-4ec5-b9c7-8537c89aa230", "Isolering");
            p.Descr.BlockMapping[block2].IsYoungConcrete = false;
            p.Descr.BlockMapping[block2].Handling = insHand;
            p.Descr.BlockMapping[block2].Handling.RefManager.Attach(p.Descr.BlockMapping[block2]);
            // block3 spans rows y3 to y4, shares the edge p5–p6 with block2, and is the only block
            // marked as young concrete. All curve diagrams below refer to it.
            SGBlock block3 = p.AddBlock(new List<SGPoint>(new SGPoint[] { p5, p6, p8, p7 }));
            block3.Name.GivenName = Xlator.XI("85f4d74f-0242-4961-9739-52159dba9249", "Platta");
            p.Descr.BlockMapping[block3].IsYoungConcrete = true;
            p.Descr.BlockMapping[block3].Handling = concreteHand;
            p.Descr.BlockMapping[block3].Handling.RefManager.Attach(p.Descr.BlockMapping[block3]);
            // EquDepth 40 uses the same number as the depth-40 curves with a true third argument
            // further down; changing one does not change the other.
            if (p.IsMoist)
            {
                p.Descr.BlockMapping[block3].Moist.EquDepth = 40;
            }
            if (p.IsPLS)
            {
                // Only the young-concrete block gets an inner load in PLS mode.
                p.Descr.BlockMapping[block3].Stress.InnerLoad.SetToConstOne();
            }
            // PLS restraint: translation and vertical rotation are Full with 0.1 and no limit.
            // Horizontal rotation is Factor with 0.1 and the NonZero limit type.
            if (p.IsPLS)
            {
                p.Descr.RestraintPLS.Translation.SetTo(
                    CDRestraintPart.RestraintTypeEnum.Full, 0.1, CDRestraintPart.RestraintLimitTypeEnum.NoLimit);
                p.Descr.RestraintPLS.RotationVert.SetTo(
                    CDRestraintPart.RestraintTypeEnum.Full, 0.1, CDRestraintPart.RestraintLimitTypeEnum.NoLimit);
                p.Descr.RestraintPLS.RotationHorz.SetTo(
                    CDRestraintPart.RestraintTypeEnum.Factor, 0.1, CDRestraintPart.RestraintLimitTypeEnum.NonZero);
            }

            // iso remains null unless IsMoist. Every later read of iso is inside an IsMoist
            // branch, so the null is never dereferenced.
            CDBdHMEIsoGround iso = null;
            if (p.IsMoist)
            {
                // The moisture bound handling is built from the ground and insulation block
                // mappings. It is then given RH 100, Z 2e6 (two million) and IsSealed true.
                iso = new CDBdHMEIsoGround(
                    Xlator.X("Fuktrand mot isolering/mark"),
                    p.Descr.BlockMapping[block1], p.Descr.BlockMapping[block2]);
                iso.RH = 100;
                iso.Z = 2e6;
                iso.IsSealed = true;
                p.Descr.ListMEBoundHandling.Add(iso);
            }

            // The four channels stay null in PLS mode. They are only read inside the block that
            // requires !IsPLS, so no null channel reaches a curve definition.
            SGMeasurementChannel c1 = null;
            SGMeasurementChannel c2 = null;
            SGMeasurementChannel c3 = null;
            SGMeasurementChannel c4 = null;
            if (!p.IsPLS)
            {
                // c1 to c3 are positioned by the named coordinates mx1 with my3, my2 and my1. c4
                // takes no position and is typed Air instead.
                c1 = p.AddChannel("mx1", "my3", Xlator.XI("d0ea9e86-87b5-4eeb-b492-4a31994ca2dd", "Snitt överst ung betong"));
                c2 = p.AddChannel("mx1", "my2", Xlator.XI("6ec18258-7dd8-4c8f-8fec-0efbdf8a352d", "Snitt mitten ung betong"));
                c3 = p.AddChannel("mx1", "my1", Xlator.XI("59025bf7-150d-4fa0-bb5f-fa0772d597f9", "Snitt underst ung betong"));
                c4 = p.AddChannel(SGMeasurementChannel.TypeEnum.Air, Xlator.XI("75130ec1-9e23-40dc-95c4-3d89e26e5637", "Luft"));
            }

            // Sets the handling for bounds in block 1.
            SGBlockBound bound;
            CDBlockBound cbound;
            // FindBound is given the midpoint of an edge plus a tolerance of 0.0005. For example,
            // with p1 at (0, 0) and p2 at (2, 0) the probe is (1, 0), which lies on that edge
            // only. Each block has its own bound objects, so an edge shared by two blocks is
            // looked up and handled separately through each block.
            bound = block1.FindBound((p1 + p2) / 2, 0.0005);
            bound.Name.GivenName = Xlator.XI("446c6976-206f-446b-9b3a-cc3f6e9a35b1", "Undre snitt");
            // BoundMapping is keyed by the SGBlockBound just found. cbound is reused for each
            // handled bound, so every block of steps must finish with it before the next lookup
            // reassigns it.
            cbound = p.Descr.BlockMapping[block1].BoundMapping[bound];
            cbound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cbound.Handling = bottomHand;
            bottomHand.RefManager.Attach(cbound);

            // Side edges are only named; their bound type and handling stay as the mapping created
            // them.
            bound = block1.FindBound((p1 + p3) / 2, 0.0005);
            bound.Name.GivenName = Xlator.XI("fcfde148-14df-41b8-aeb5-61e99139fa52", "Vänster snitt");

            bound = block1.FindBound((p2 + p4) / 2, 0.0005);
            bound.Name.GivenName = Xlator.XI("da3f8e4d-1176-4d01-b78a-a7145abd486d", "Höger snitt");
            // Block 2.
            bound = block2.FindBound((p5 + p6) / 2, 0.0005);
            bound.Name.GivenName = Xlator.XI("b8c4f016-c52a-48e3-92e2-5a9b639ecc2e", "Ovansida");
            cbound = p.Descr.BlockMapping[block2].BoundMapping[bound];
            cbound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cbound.Handling = topHand2;
            topHand2.RefManager.Attach(cbound);

            bound = block2.FindBound((p3 + p5) / 2, 0.0005);
            bound.Name.GivenName = Xlator.XI("4d9f0de3-c28c-4208-95ed-7d4a88fbf8e9", "Vänster snitt");

            bound = block2.FindBound((p4 + p6) / 2, 0.0005);
            bound.Name.GivenName = Xlator.XI("80af2a9f-fd69-45af-a7f4-c100ade3379f", "Höger snitt");

            // (p6 + p5) / 2 is the same midpoint as (p5 + p6) / 2, since the order of addition
            // does not matter. This bound is made NORMAL, but the only handling it receives is the
            // moisture handling, and only when IsMoist.
            bound = block3.FindBound((p6 + p5) / 2, 0.0005);
            bound.Name.GivenName = Xlator.X("Undersida mot isolering/mark");
            cbound = p.Descr.BlockMapping[block3].BoundMapping[bound];
            cbound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            if (p.IsMoist)
            {
                // The moisture handling goes on cbound.Moist, and that sub-object, not cbound
                // itself, is what gets attached to iso.
                cbound.Moist.Handling = iso;
                iso.RefManager.Attach(cbound.Moist);
            }

            // Like the sides of the other blocks, block3's side edges only receive names.
            bound = block3.FindBound((p6 + p8) / 2, 0.0005);
            bound.Name.GivenName = Xlator.XI("251bfa5b-2e60-4545-889b-b399e3da1c65", "Höger snitt");

            bound = block3.FindBound((p5 + p7) / 2, 0.0005);
            bound.Name.GivenName = Xlator.XI("d68da274-5f7d-44b8-afe2-d5307b0c72e8", "Vänster snitt");

            // block3's upper edge is the young-concrete top surface and gets topHand, the variant
            // chosen by IsMoist near the start.
            bound = block3.FindBound((p7 + p8) / 2, 0.0005);
            bound.Name.GivenName = Xlator.XI("b7c44e23-392c-4812-b1ec-636f250f274f", "Ovansida ung betong");
            cbound = p.Descr.BlockMapping[block3].BoundMapping[bound];
            cbound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cbound.Handling = topHand;
            topHand.RefManager.Attach(cbound);

            // The moving bound is linked to movingHand with the same assign-then-Attach pairing
            // used for the other handlings.
            p.Descr.BlockMapping[block3].MovingBound.Handling = movingHand;
            movingHand.RefManager.Attach(p.Descr.BlockMapping[block3].MovingBound);

            // These three calls come after every block, bound and handling assignment, so they
            // operate on the complete description. Geometry or handling edits made after them
            // would not be reflected in what they computed.
            p.Descr.RecalcFilling();
            p.Descr.CheckBoundVisibility(false);
            p.MeshSize.Analyze(p.Descr);

            //
            // Result diagrams and curves
            //
            p.Results.AddDiagDef(new RSMeshDiagDef());
            // These map and list diagrams are added in every mode; only the crack-safety map below
            // depends on a flag.
            p.Results.AddDiagDef(new RSEventListDef());
            p.Results.AddDiagDef(new RSEarlyFreezingMapDef());
            p.Results.AddDiagDef(new RSTMaxExceededMapDef());
            if (p.IsPLS)
            {
                // The crack-safety map is registered only for PLS problems, the only mode that
                // also sets restraints and inner load.
                p.Results.AddDiagDef(new RSCrackSafetyFailedMapDef());
            }

            // Temperature, Maturity and Strength each get a pair: an animated colour map and a
            // depth-over-time map along the middle cut in Y. All three pairs use the Heat source.
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("dd19b985-fd32-40fb-af04-9addea882c23", "Animerad färgkarta"),
                RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat));
            p.Results.AddDiagDef(new RSOneDTimeColorMapDef(
                Xlator.X("Färgkarta djup+tid"),
                RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));

            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("83a122d3-7662-4d62-a098-6af3c6cdb936", "Animerad färgkarta"),
                RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat));
            p.Results.AddDiagDef(new RSOneDTimeColorMapDef(
                Xlator.X("Färgkarta djup+tid"),
                RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));

            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("fafa7d5c-b8c0-4e79-93e1-d77771e6569d", "Animerad färgkarta"),
                RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat));
            p.Results.AddDiagDef(new RSOneDTimeColorMapDef(
                Xlator.X("Färgkarta djup+tid"),
                RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));

            // Moist problems add the same map pair for RelativeHumidity, VaporContent,
            // VaporPressure, WaterEvap and WaterNonEvap, still with the Heat source.
            if (p.IsMoist)
            {
                p.Results.AddDiagDef(new RSAnimColorMapDef(
                    Xlator.X("Animerad färgkarta"),RSResultValueTypeEnum.RelativeHumidity, RSSourceCompTypeEnum.Heat));
                p.Results.AddDiagDef(new RSOneDTimeColorMapDef(
                    Xlator.X("Färgkarta djup+tid"),RSResultValueTypeEnum.RelativeHumidity, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));
                p.Results.AddDiagDef(new RSAnimColorMapDef(
                    Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.VaporContent, RSSourceCompTypeEnum.Heat));
                p.Results.AddDiagDef(new RSOneDTimeColorMapDef(
                    Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.VaporContent, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));
                p.Results.AddDiagDef(new RSAnimColorMapDef(
                    Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.VaporPressure, RSSourceCompTypeEnum.Heat));
                p.Results.AddDiagDef(new RSOneDTimeColorMapDef(
                    Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.VaporPressure, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));
                p.Results.AddDiagDef(new RSAnimColorMapDef(
                    Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.WaterEvap, RSSourceCompTypeEnum.Heat));
                p.Results.AddDiagDef(new RSOneDTimeColorMapDef(
                    Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.WaterEvap, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));
                p.Results.AddDiagDef(new RSAnimColorMapDef(
                    Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.WaterNonEvap, RSSourceCompTypeEnum.Heat));
                p.Results.AddDiagDef(new RSOneDTimeColorMapDef(
                    Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.WaterNonEvap, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));
            }

            // Temperatures
            RSCurveDiagDef curveDef = new RSCurveDiagDef(
                Xlator.XI("eefd3f69-b266-42b9-8f87-47cd1043fb7b", "Blockens min/max/medel"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            // In moist mode the temperature diagram gets a depth-40 curve (third argument true)
            // ahead of block3's min, max and average curves. In dry mode it holds only the three
            // block curves.
            if (p.IsMoist)
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 40, true, false));
            curveDef.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Min));
            curveDef.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Max));
            curveDef.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(curveDef);
            // Binding extent.
            curveDef = new RSCurveDiagDef(
                Xlator.XI("d33c0bcb-aabe-45fa-9976-95133795536d", "Blockens min/max/medel"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            // The Maturity diagram, labelled by its comment above, holds only block3's min, max
            // and average, with no depth curve in either mode.
            curveDef.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Min));
            curveDef.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Max));
            curveDef.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(curveDef);
            // Hydration.
            curveDef = new RSCurveDiagDef(
                Xlator.XI("f00035b2-9fec-486d-a672-05e9ae25a3c9", "Blockens min/max/medel"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
            // The Strength diagram, labelled Hydration in the comment above, holds the same three
            // block curves.
            curveDef.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Min));
            curveDef.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Max));
            curveDef.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(curveDef);

            // This guard is stricter than the one that created the channels: moist, non-PLS
            // problems still get channels c1 to c4 but no comparison diagrams. Here c1 to c3 each
            // appear twice, with false and then true as the second argument.
            if (!p.IsMoist && !p.IsPLS)
            {
                // Measurement points.
                curveDef = new RSCurveDiagDef(
                    Xlator.XI("d7ae0229-1f95-4bbd-ad46-d48221687aad", "Mätdata jmf. simulering"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
                curveDef.ListDefs.Add(new RSChannelCurveDef(c1, false));
                curveDef.ListDefs.Add(new RSChannelCurveDef(c1, true));
                curveDef.ListDefs.Add(new RSChannelCurveDef(c2, false));
                curveDef.ListDefs.Add(new RSChannelCurveDef(c2, true));
                curveDef.ListDefs.Add(new RSChannelCurveDef(c3, false));
                curveDef.ListDefs.Add(new RSChannelCurveDef(c3, true));
                // Only the temperature comparison includes the Air channel c4; the Maturity and
                // Strength comparisons below list c1 to c3 only.
                curveDef.ListDefs.Add(new RSChannelCurveDef(c4, false));
                p.Results.AddDiagDef(curveDef);
                curveDef = new RSCurveDiagDef(
                    Xlator.XI("75adc25f-88be-47c8-8e57-6f79e7f4559a", "Mätdata jmf. simulering"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
                curveDef.ListDefs.Add(new RSChannelCurveDef(c1, false));
                curveDef.ListDefs.Add(new RSChannelCurveDef(c1, true));
                curveDef.ListDefs.Add(new RSChannelCurveDef(c2, false));
                curveDef.ListDefs.Add(new RSChannelCurveDef(c2, true));
                curveDef.ListDefs.Add(new RSChannelCurveDef(c3, false));
                curveDef.ListDefs.Add(new RSChannelCurveDef(c3, true));
                p.Results.AddDiagDef(curveDef);
                curveDef = new RSCurveDiagDef(
                    Xlator.XI("19eddfce-95be-4664-aa51-13445dfc3c82", "Mätdata jmf. simulering"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
                curveDef.ListDefs.Add(new RSChannelCurveDef(c1, false));
                curveDef.ListDefs.Add(new RSChannelCurveDef(c1, true));
                curveDef.ListDefs.Add(new RSChannelCurveDef(c2, false));
                curveDef.ListDefs.Add(new RSChannelCurveDef(c2, true));
                curveDef.ListDefs.Add(new RSChannelCurveDef(c3, false));
                curveDef.ListDefs.Add(new RSChannelCurveDef(c3, true));
                p.Results.AddDiagDef(curveDef);
            }

            // In moist mode each quantity gets a diagram of eight depth curves at 1, 10, 20, 40,
            // 60, 80, 90 and 99 with both flags false. The list is repeated verbatim for every
            // quantity, so a change to the depths has to be made in each copy.
            if (p.IsMoist)
            {
                // Temperature at different depths.
                curveDef = new RSCurveDiagDef(
                    Xlator.X("Olika djup"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 1, false, false));
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 10, false, false));
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 20, false, false));
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 40, false, false));
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 60, false, false));
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 80, false, false));
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 90, false, false));
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 99, false, false));
                p.Results.AddDiagDef(curveDef);
                curveDef = new RSCurveDiagDef
                    (Xlator.X("Olika djup"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 1, false, false));
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 10, false, false));
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 20, false, false));
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 40, false, false));
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 60, false, false));
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 80, false, false));
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 90, false, false));
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 99, false, false));
                p.Results.AddDiagDef(curveDef);
                curveDef = new RSCurveDiagDef
                    (Xlator.X("Olika djup"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 1, false, false));
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 10, false, false));
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 20, false, false));
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 40, false, false));
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 60, false, false));
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 80, false, false));
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 90, false, false));
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 99, false, false));
                p.Results.AddDiagDef(curveDef);
                // Depths.
                curveDef = new RSCurveDiagDef
                    (Xlator.X("Blockens min/max/medel/ekv. djup"), RSResultValueTypeEnum.RelativeHumidity, RSSourceCompTypeEnum.Heat);
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 40, true, false));
                curveDef.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Min));
                curveDef.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Max));
                curveDef.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(curveDef);
                curveDef = new RSCurveDiagDef
                    (Xlator.X("Olika djup"), RSResultValueTypeEnum.RelativeHumidity, RSSourceCompTypeEnum.Heat);
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 1, false, false));
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 10, false, false));
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 20, false, false));
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 40, false, false));
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 60, false, false));
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 80, false, false));
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 90, false, false));
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 99, false, false));
                p.Results.AddDiagDef(curveDef);
                // VaporContent follows the same two-diagram pattern as RelativeHumidity: a
                // min/max/average/depth-40 diagram, then the eight-depth diagram.
                curveDef = new RSCurveDiagDef
                    (Xlator.X("Blockens min/max/medel/ekv. djup"), RSResultValueTypeEnum.VaporContent, RSSourceCompTypeEnum.Heat);
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 40, true, false));
                curveDef.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Min));
                curveDef.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Max));
                curveDef.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(curveDef);
                curveDef = new RSCurveDiagDef
                    (Xlator.X("Olika djup"), RSResultValueTypeEnum.VaporContent, RSSourceCompTypeEnum.Heat);
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 1, false, false));
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 10, false, false));
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 20, false, false));
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 40, false, false));
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 60, false, false));
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 80, false, false));
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 90, false, false));
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 99, false, false));
                p.Results.AddDiagDef(curveDef);
                // VaporPressure repeats the pattern with identical depths and block curves.
                curveDef = new RSCurveDiagDef
                    (Xlator.X("Blockens min/max/medel/ekv. djup"), RSResultValueTypeEnum.VaporPressure, RSSourceCompTypeEnum.Heat);
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 40, true, false));
                curveDef.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Min));
                curveDef.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Max));
                curveDef.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(curveDef);
                curveDef = new RSCurveDiagDef
                    (Xlator.X("Olika djup"), RSResultValueTypeEnum.VaporPressure, RSSourceCompTypeEnum.Heat);
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 1, false, false));
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 10, false, false));
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 20, false, false));
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 40, false, false));
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 60, false, false));
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 80, false, false));
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 90, false, false));
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 99, false, false));
                p.Results.AddDiagDef(curveDef);
                // WaterEvap repeats the pattern again.
                curveDef = new RSCurveDiagDef
                    (Xlator.X("Blockens min/max/medel/ekv. djup"), RSResultValueTypeEnum.WaterEvap, RSSourceCompTypeEnum.Heat);
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 40, true, false));
                curveDef.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Min));
                curveDef.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Max));
                curveDef.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(curveDef);
                curveDef = new RSCurveDiagDef
                    (Xlator.X("Olika djup"), RSResultValueTypeEnum.WaterEvap, RSSourceCompTypeEnum.Heat);
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 1, false, false));
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 10, false, false));
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 20, false, false));
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 40, false, false));
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 60, false, false));
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 80, false, false));
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 90, false, false));
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 99, false, false));
                p.Results.AddDiagDef(curveDef);
                // WaterNonEvap is the last moisture quantity given the two-diagram pattern.
                curveDef = new RSCurveDiagDef
                    (Xlator.X("Blockens min/max/medel/ekv. djup"), RSResultValueTypeEnum.WaterNonEvap, RSSourceCompTypeEnum.Heat);
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 40, true, false));
                curveDef.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Min));
                curveDef.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Max));
                curveDef.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(curveDef);
                curveDef = new RSCurveDiagDef
                    (Xlator.X("Olika djup"), RSResultValueTypeEnum.WaterNonEvap, RSSourceCompTypeEnum.Heat);
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 1, false, false));
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 10, false, false));
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 20, false, false));
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 40, false, false));
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 60, false, false));
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 80, false, false));
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 90, false, false));
                curveDef.ListDefs.Add(new RSDepthCurveDef(block3, 99, false, false));
                p.Results.AddDiagDef(curveDef);

                // The relative-humidity measurement point list is added only for moist problems,
                // after all moisture curve diagrams.
                p.Results.AddDiagDef(new RSMeasurementPointRHListDef());
            }

            // PLS problems add three diagrams each for Stress, StressRatio, Strain, StrainRatio,
            // EffectiveEmodulus and TensileStrength: an animated map, a depth-over-time map along
            // the middle cut in Y, and block3's min, max and average curves. All of them use the
            // Stress source rather than Heat.
            if (p.IsPLS)
            {
                p.Results.AddDiagDef(new RSAnimColorMapDef(
                    Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.Stress, RSSourceCompTypeEnum.Stress));
                p.Results.AddDiagDef(new RSOneDTimeColorMapDef(
                    Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.Stress, RSSourceCompTypeEnum.Stress, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));
                curveDef = new RSCurveDiagDef(
                    Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.Stress, RSSourceCompTypeEnum.Stress);
                curveDef.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Min));
                curveDef.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Max));
                curveDef.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(curveDef);
                // StressRatio uses the same map, map and curve triple as Stress.
                p.Results.AddDiagDef(new RSAnimColorMapDef(
                    Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.StressRatio, RSSourceCompTypeEnum.Stress));
                p.Results.AddDiagDef(new RSOneDTimeColorMapDef(
                    Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.StressRatio, RSSourceCompTypeEnum.Stress, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));
                curveDef = new RSCurveDiagDef(
                    Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.StressRatio, RSSourceCompTypeEnum.Stress);
                curveDef.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Min));
                curveDef.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Max));
                curveDef.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(curveDef);
                // Strain follows with the identical triple structure.
                p.Results.AddDiagDef(new RSAnimColorMapDef(
                    Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.Strain, RSSourceCompTypeEnum.Stress));
                p.Results.AddDiagDef(new RSOneDTimeColorMapDef(
                    Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.Strain, RSSourceCompTypeEnum.Stress, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));
                curveDef = new RSCurveDiagDef(
                    Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.Strain, RSSourceCompTypeEnum.Stress);
                curveDef.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Min));
                curveDef.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Max));
                curveDef.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(curveDef);
                // StrainRatio repeats the triple.
                p.Results.AddDiagDef(new RSAnimColorMapDef(
                    Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.StrainRatio, RSSourceCompTypeEnum.Stress));
                p.Results.AddDiagDef(new RSOneDTimeColorMapDef(
                    Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.StrainRatio, RSSourceCompTypeEnum.Stress, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));
                curveDef = new RSCurveDiagDef(
                    Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.StrainRatio, RSSourceCompTypeEnum.Stress);
                curveDef.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Min));
                curveDef.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Max));
                curveDef.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(curveDef);
                // EffectiveEmodulus repeats the triple.
                p.Results.AddDiagDef(new RSAnimColorMapDef(
                    Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.EffectiveEmodulus, RSSourceCompTypeEnum.Stress));
                p.Results.AddDiagDef(new RSOneDTimeColorMapDef(
                    Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.EffectiveEmodulus, RSSourceCompTypeEnum.Stress, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));
                curveDef = new RSCurveDiagDef(
                    Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.EffectiveEmodulus, RSSourceCompTypeEnum.Stress);
                curveDef.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Min));
                curveDef.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Max));
                curveDef.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(curveDef);
                // TensileStrength is the last PLS quantity, with the same three diagrams.
                p.Results.AddDiagDef(new RSAnimColorMapDef(
                    Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.TensileStrength, RSSourceCompTypeEnum.Stress));
                p.Results.AddDiagDef(new RSOneDTimeColorMapDef(
                    Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.TensileStrength, RSSourceCompTypeEnum.Stress, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));
                curveDef = new RSCurveDiagDef(
                    Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.TensileStrength, RSSourceCompTypeEnum.Stress);
                curveDef.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Min));
                curveDef.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Max));
                curveDef.ListDefs.Add(new RSBlockCurveDef(block3, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(curveDef);
            }
        }
    }
}

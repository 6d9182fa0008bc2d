/*
 * Builds a complete two-dimensional problem with one block on the TELVINOProblem2D it is given. It
 * registers cable, hole, weather, boundary and block handlings, builds one rectangular block from
 * four base points, and links handlings to the block and to its bottom, top and moving bounds. It
 * then registers result diagram definitions. Two flags on the problem, IsMoist and IsPLS, choose
 * the top-boundary class, the load and restraint setup, whether measurement channels exist, and
 * which diagrams are added. Order matters: handlings exist before the block refers to them, and
 * bounds are looked up only after the block is added.
 */
using System.Collections.Generic;

using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.StructureGeometry;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Problem
{
    /// <summary>
    /// Holds no state of its own; everything Init builds is stored in the problem object passed to
    /// it.
    /// </summary>
    public static class Slab01
    {
        /// <summary>
        /// Changes p in place and returns nothing. p.IsMoist and p.IsPLS must be set beforehand,
        /// since they are read throughout to pick classes and branches. Later steps read index 0 of
        /// the weather and block handling lists, so those lists must start empty for index 0 to be
        /// the entries added here.
        /// </summary>
        public static void Init(TELVINOProblem2D p)
        {
            /* I descr anges */
            p.Descr.ListCableHandling.Add(new CDCableHandling(Xlator.XI("d69e6dbe-4880-4a7d-af76-145bdef0d166", "Kabelhantering1")));
            // The cable and hole handlings are only registered in the description; nothing later
            // in this method links a block or bound to either of them.
            p.Descr.ListHoleHandling.Add(new CDHoleHandling(Xlator.XI("6d62c316-6efa-4bf0-af64-f1d38bd34a2b", "Rörhantering1")));
            // The single weather entry receives p.IsMoist, and both the bottom and top boundary
            // handlings below refer to it through ListWeather[0].
            p.Descr.ListWeather.Add(new CDWeather(Xlator.XI("bacbde1b-a5bb-4905-a021-f5489246df1f", "Vädret"), p.IsMoist));
            // The moving-boundary handling is kept in a local so it can be linked to the block's
            // MovingBound near the end of the method.
            CDBdHMoving boundhMoving = new CDBdHMoving(Xlator.XI("07ecc5d0-a917-49c6-b700-10816aa24e55", "Rörlig gjutrand"));
            // TempDiff is the only property set on it here; every other property keeps the value
            // given by its constructor.
            boundhMoving.TempDiff = 5;
            p.Descr.ListBoundHandling.Add(boundhMoving);
            // The bottom handling is built with p.IsMoist and is later linked to the bottom bound;
            // in the moist case it is also stored as the block's Moist.ControlBbHEquDepth.
            CDBdHBottomYC boundhBottom = new CDBdHBottomYC(Xlator.XI("6b58c0b5-2ad3-487c-9eda-0260b8acef39", "Undersida ung betong"), p.IsMoist);
            // Each Weather assignment is followed by an Attach of the same handling on that
            // weather's RefManager, and the top handling repeats the pair below, so the two steps
            // belong together.
            boundhBottom.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(boundhBottom);
            p.Descr.ListBoundHandling.Add(boundhBottom);
            // Declared as the shared base type so that either top class chosen below can be stored
            // in one variable and given the same weather.
            CDAbsBoundHandlingRefWeather boundhTop;
            // Moist problems get CDBdHTopYCGlattFloor and the others get CDBdHTopYCGlatt; both
            // receive the same label and the moist flag.
            if (p.IsMoist)
            {
                boundhTop = new CDBdHTopYCGlattFloor(Xlator.X("Ovansida ung betong"), p.IsMoist);
            }
            else
            {
                boundhTop = new CDBdHTopYCGlatt(Xlator.X("Ovansida ung betong"), p.IsMoist);
            }
            // The top handling gets the same first weather entry as the bottom handling, so both
            // faces refer to one weather.
            boundhTop.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(boundhTop);
            p.Descr.ListBoundHandling.Add(boundhTop);
            // *** Blocks
            p.Descr.ListBlockHandling.Add(new CDBlHYoungConcrete(Xlator.XI("0c4e32f3-c4e1-4cba-b11d-062bf2eb6a04", "Ung betong"), p.Descr.SimType));
            /* I Geometry Refine anges */
            p.Geo.SizeManager = new SGSMSlab01();
            // The size manager is assigned on the line above and passed to every AddBasePoint
            // call, so it must be set first. The four points are the corners (x1,y1), (x2,y1),
            // (x1,y2) and (x2,y2), given by parameter name.
            SGPoint point1 = p.Geo.AddBasePoint("x1", "y1", p.Geo.SizeManager);
            SGPoint point2 = p.Geo.AddBasePoint("x2", "y1", p.Geo.SizeManager);
            SGPoint point3 = p.Geo.AddBasePoint("x1", "y2", p.Geo.SizeManager);
            SGPoint point4 = p.Geo.AddBasePoint("x2", "y2", p.Geo.SizeManager);
            // The block's corners are listed as point1, point2, point4, point3. This walks
            // (x1,y1), (x2,y1), (x2,y2), (x1,y2) around the rectangle; putting point3 before
            // point4 would make the outline cross itself.
            SGBlock block;
            /* I descr anges : */
            /* Bjalklaget */
            block = p.AddBlock(new List<SGPoint>(new SGPoint[] { point1, point2, point4, point3 }));
            // BlockMapping[block] is looked up by the new block, so it can be read only after
            // AddBlock. It is marked as young concrete and given the first block handling, which
            // is the CDBlHYoungConcrete added above when the list starts empty.
            block.Name.GivenName = Xlator.XI("c9a60616-9919-466a-8a1e-fce32cd4b4e2", "Bjälklag");
            p.Descr.BlockMapping[block].IsYoungConcrete = true;
            p.Descr.BlockMapping[block].Handling = p.Descr.ListBlockHandling[0];
            // As with the weather links, the Handling assignment is followed by an Attach of the
            // mapping entry on that handling's RefManager.
            p.Descr.BlockMapping[block].Handling.RefManager.Attach(p.Descr.BlockMapping[block]);
            // Under IsPLS, the block's inner stress load is set to a constant one before the
            // restraint is configured.
            if (p.IsPLS)
            {
                p.Descr.BlockMapping[block].Stress.InnerLoad.SetToConstOne();
            }
            // The three restraint parts all use 0.1 but differ in the other arguments: translation
            // is Full with NoLimit, vertical rotation is Factor with NonZero, and horizontal
            // rotation is Factor with Zero.
            if (p.IsPLS)
            {
                p.Descr.RestraintPLS.Translation.SetTo(CDRestraintPart.RestraintTypeEnum.Full, 0.1,
                    CDRestraintPart.RestraintLimitTypeEnum.NoLimit);
                p.Descr.RestraintPLS.RotationVert.SetTo(CDRestraintPart.RestraintTypeEnum.Factor, 0.1,
                    CDRestraintPart.RestraintLimitTypeEnum.NonZero);
                p.Descr.RestraintPLS.RotationHorz.SetTo(CDRestraintPart.RestraintTypeEnum.Factor, 0.1,
                    CDRestraintPart.RestraintLimitTypeEnum.Zero);
            }
            // Channels
            SGMeasurementChannel channelTop = null;
            SGMeasurementChannel channelHalf = null;
            SGMeasurementChannel channelBottom = null;
            SGMeasurementChannel channelAir = null;
            // All four channels stay null when IsPLS is true. They are read only in the results
            // branch that requires both !IsPLS and !IsMoist, so a null channel never reaches
            // RSChannelCurveDef.
            if (!p.IsPLS)
            {
                // The three cut channels share "mx1" and differ only in the vertical parameter:
                // my3 for channelTop, my2 for channelHalf and my1 for channelBottom.
                channelTop = p.AddChannel("mx1", "my3", Xlator.XI("e2d1ce1f-4ec5-424c-9aed-66a07eaa9d1b", "Snitt överst ung betong"));
                channelHalf = p.AddChannel("mx1", "my2", Xlator.XI("1f403f9d-4c11-4022-aefe-1b4c966c4826", "Snitt mitten ung betong"));
                channelBottom = p.AddChannel("mx1", "my1", Xlator.XI("c87c6527-3d2c-43e2-97fd-da83c48c004d", "Snitt underst ung betong"));
                // The air channel is added by channel type rather than by a position pair.
                channelAir = p.AddChannel(SGMeasurementChannel.TypeEnum.Air, Xlator.XI("e5bbd6f3-f566-459b-9cca-e04a5ab50c54", "Luft"));
            }
            // Bounds
            SGBlockBound bound;
            // Each bound is found from the averaged point of the two corners that end it, with
            // tolerance 0.0005. For the bottom this is (point1 + point2) / 2, which lies on the
            // edge from (x1,y1) to (x2,y1). FindBound results are used without a null check, so
            // the block must have an edge through each of these points.
            CDBlockBound boundHand;
            /* Start bound - underside */
            bound = block.FindBound((point1 + point2) / 2, 0.0005);
            bound.Name.GivenName = Xlator.XI("661da66f-7c0d-452b-acef-872f027488a1", "Undersida ung betong");
            // The bound's description entry is read from the block's BoundMapping, set to NORMAL
            // and given the bottom handling, and the entry is then attached to that handling.
            boundHand = p.Descr.BlockMapping[block].BoundMapping[bound];
            boundHand.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            boundHand.Handling = boundhBottom;
            boundhBottom.RefManager.Attach(boundHand);
            // Only in the moist case does the bottom handling also become the block's
            // ControlBbHEquDepth.
            if (p.IsMoist)
            {
                p.Descr.BlockMapping[block].Moist.ControlBbHEquDepth = boundhBottom;
            }
            /* Right bound */
            bound = block.FindBound((point2 + point4) / 2, 0.0005);
            // The right and left bounds are only named. Their BoundMapping entries are not touched
            // here, so they keep whatever type and handling they already have.
            bound.Name.GivenName = Xlator.XI("f9f646a1-6a90-422c-9e81-5d465de0fffa", "Höger snitt");
            /* Left bound */
            bound = block.FindBound((point1 + point3) / 2, 0.0005);
            // (point1 + point3) / 2 lies on the edge where x equals x1, between y1 and y2.
            bound.Name.GivenName = Xlator.XI("7719e0c2-1081-4ca4-879a-c59b331c5155", "Vänster snitt");
            /* End bound - top*/
            bound = block.FindBound((point3 + point4) / 2, 0.0005);
            // The top bound, found between point3 and point4, gets the same NORMAL setup as the
            // bottom, but with the top handling chosen earlier by IsMoist.
            bound.Name.GivenName = Xlator.XI("5e97ed39-bc07-4671-96dc-0edb1d57d9a3", "Ovansida ung betong");
            boundHand = p.Descr.BlockMapping[block].BoundMapping[bound];
            boundHand.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            boundHand.Handling = boundhTop;
            boundhTop.RefManager.Attach(boundHand);
            // The moving bound is not looked up by position; it is a member of the block's mapping
            // and receives the moving handling with TempDiff 5.
            p.Descr.BlockMapping[block].MovingBound.Handling = boundhMoving;
            boundhMoving.RefManager.Attach(p.Descr.BlockMapping[block].MovingBound);
            /* Reclac filling etc */
            p.Descr.RecalcFilling();
            // RecalcFilling and CheckBoundVisibility run only after every handling is linked, and
            // the mesh size analysis that follows reads the finished description.
            p.Descr.CheckBoundVisibility(false);
            /* Mesh size analysis */
            p.MeshSize.Analyze(p.Descr);
            /* *** Results */
            p.Results.AddDiagDef(new RSMeshDiagDef());
            p.Results.AddDiagDef(new RSEventListDef());
            p.Results.AddDiagDef(new RSEarlyFreezingMapDef());
            p.Results.AddDiagDef(new RSTMaxExceededMapDef());
            // The crack-safety map is the first definition that depends on IsPLS; the others come
            // at the end of the method.
            if (p.IsPLS)
            {
                p.Results.AddDiagDef(new RSCrackSafetyFailedMapDef());
            }
            // Temperature, maturity and strength are each registered as a pair: an
            // RSAnimColorMapDef, then an RSOneDTimeColorMapDef with MiddleCutAlongY, both with
            // Heat as source.
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("5dc3a11c-a524-44f5-8ea0-2d587060a74f", "Animerad färgkarta"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat));
            p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat,
                RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("b7969a2d-4c23-4a36-9fc9-623e474c53d8", "Animerad färgkarta"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat));
            p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat,
                RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("a5e5958f-4547-4a52-9021-5dd41050ca06", "Animerad färgkarta"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat));
            p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat,
                RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));
            // The moist pairs follow the same pattern for five more quantities, still with Heat as
            // source, which adds ten definitions.
            if (p.IsMoist)
            {
                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.RelativeHumidity, RSSourceCompTypeEnum.Heat));
                p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.RelativeHumidity, RSSourceCompTypeEnum.Heat,
                    RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));
                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.VaporContent, RSSourceCompTypeEnum.Heat));
                p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.VaporContent, RSSourceCompTypeEnum.Heat,
                    RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));
                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.VaporPressure, RSSourceCompTypeEnum.Heat));
                p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.VaporPressure, RSSourceCompTypeEnum.Heat,
                    RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));
                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.WaterEvap, RSSourceCompTypeEnum.Heat));
                p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.WaterEvap, RSSourceCompTypeEnum.Heat,
                    RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));
                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.WaterNonEvap, RSSourceCompTypeEnum.Heat));
                p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.WaterNonEvap, RSSourceCompTypeEnum.Heat,
                    RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));
            }
            // diag is reused for every curve diagram: each one is built, filled through ListDefs
            // and passed to AddDiagDef before the variable is overwritten.
            RSCurveDiagDef diag;
            diag = new RSCurveDiagDef(Xlator.XI("734c2dc0-c59d-4821-981d-eefde9ddb038", "Blockens min/max/medel"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            // Only the temperature block diagram gets the extra depth curve at 20 with the true
            // flag, only when IsMoist is set, and it is listed before the min, max and average
            // curves.
            if (p.IsMoist)
            {
                diag.ListDefs.Add(new RSDepthCurveDef(block, 20, true));
            }
            diag.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Min));
            diag.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Max));
            diag.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(diag);
            // The maturity and strength block diagrams get the same min, max and average curves,
            // with no depth curve even in the moist case.
            diag = new RSCurveDiagDef(Xlator.XI("9e18d5c7-c22d-4fa5-ae3d-078e995d0318", "Blockens min/max/medel"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            diag.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Min));
            diag.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Max));
            diag.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(diag);
            diag = new RSCurveDiagDef(Xlator.XI("daa00d02-e221-4b7b-93fc-97c176c1a510", "Blockens min/max/medel"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
            diag.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Min));
            diag.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Max));
            diag.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(diag);
            // The channel comparison diagrams need both flags to be false, which is exactly the
            // case in which all four channels were created.
            if (!p.IsMoist && !p.IsPLS)
            {
                // Each cut channel appears twice, with false and then true. The air channel
                // appears only in this temperature diagram and only with false, so the temperature
                // diagram has seven curves and the maturity and strength diagrams have six.
                diag = new RSCurveDiagDef(Xlator.XI("ab6aff97-59f4-4794-ab02-1c34d75f75b8", "Mätdata jmf. simulering"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
                diag.ListDefs.Add(new RSChannelCurveDef(channelTop, false));
                diag.ListDefs.Add(new RSChannelCurveDef(channelTop, true));
                diag.ListDefs.Add(new RSChannelCurveDef(channelHalf, false));
                diag.ListDefs.Add(new RSChannelCurveDef(channelHalf, true));
                diag.ListDefs.Add(new RSChannelCurveDef(channelBottom, false));
                diag.ListDefs.Add(new RSChannelCurveDef(channelBottom, true));
                diag.ListDefs.Add(new RSChannelCurveDef(channelAir, false));
                p.Results.AddDiagDef(diag);
                // The maturity and strength comparison diagrams list the three cut channels in the
                // same top, middle, bottom order as the temperature diagram.
                diag = new RSCurveDiagDef(Xlator.XI("af1c96f7-a666-4036-8148-ee11d840108a", "Mätdata jmf. simulering"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
                diag.ListDefs.Add(new RSChannelCurveDef(channelTop, false));
                diag.ListDefs.Add(new RSChannelCurveDef(channelTop, true));
                diag.ListDefs.Add(new RSChannelCurveDef(channelHalf, false));
                diag.ListDefs.Add(new RSChannelCurveDef(channelHalf, true));
                diag.ListDefs.Add(new RSChannelCurveDef(channelBottom, false));
                diag.ListDefs.Add(new RSChannelCurveDef(channelBottom, true));
                p.Results.AddDiagDef(diag);
                diag = new RSCurveDiagDef(Xlator.XI("116eb7b3-c9b5-464b-bc0b-35ad43ee3a5d", "Mätdata jmf. simulering"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
                diag.ListDefs.Add(new RSChannelCurveDef(channelTop, false));
                diag.ListDefs.Add(new RSChannelCurveDef(channelTop, true));
                diag.ListDefs.Add(new RSChannelCurveDef(channelHalf, false));
                diag.ListDefs.Add(new RSChannelCurveDef(channelHalf, true));
                diag.ListDefs.Add(new RSChannelCurveDef(channelBottom, false));
                diag.ListDefs.Add(new RSChannelCurveDef(channelBottom, true));
                p.Results.AddDiagDef(diag);
            }
            // Moist problems get curves at the fixed depths 1, 10, 20, 40, 60, 80, 90 and 99 for
            // temperature, maturity and strength. The same eight values repeat in every depth
            // diagram below, so changing one set usually means changing them all.
            if (p.IsMoist)
            {
                diag = new RSCurveDiagDef(Xlator.X("Olika djup"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
                diag.ListDefs.Add(new RSDepthCurveDef(block, 1));
                diag.ListDefs.Add(new RSDepthCurveDef(block, 10));
                diag.ListDefs.Add(new RSDepthCurveDef(block, 20));
                diag.ListDefs.Add(new RSDepthCurveDef(block, 40));
                diag.ListDefs.Add(new RSDepthCurveDef(block, 60));
                diag.ListDefs.Add(new RSDepthCurveDef(block, 80));
                diag.ListDefs.Add(new RSDepthCurveDef(block, 90));
                diag.ListDefs.Add(new RSDepthCurveDef(block, 99));
                p.Results.AddDiagDef(diag);
                diag = new RSCurveDiagDef(Xlator.X("Olika djup"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
                diag.ListDefs.Add(new RSDepthCurveDef(block, 1));
                diag.ListDefs.Add(new RSDepthCurveDef(block, 10));
                diag.ListDefs.Add(new RSDepthCurveDef(block, 20));
                diag.ListDefs.Add(new RSDepthCurveDef(block, 40));
                diag.ListDefs.Add(new RSDepthCurveDef(block, 60));
                diag.ListDefs.Add(new RSDepthCurveDef(block, 80));
                diag.ListDefs.Add(new RSDepthCurveDef(block, 90));
                diag.ListDefs.Add(new RSDepthCurveDef(block, 99));
                p.Results.AddDiagDef(diag);
                diag = new RSCurveDiagDef(Xlator.X("Olika djup"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
                diag.ListDefs.Add(new RSDepthCurveDef(block, 1));
                diag.ListDefs.Add(new RSDepthCurveDef(block, 10));
                diag.ListDefs.Add(new RSDepthCurveDef(block, 20));
                diag.ListDefs.Add(new RSDepthCurveDef(block, 40));
                diag.ListDefs.Add(new RSDepthCurveDef(block, 60));
                diag.ListDefs.Add(new RSDepthCurveDef(block, 80));
                diag.ListDefs.Add(new RSDepthCurveDef(block, 90));
                diag.ListDefs.Add(new RSDepthCurveDef(block, 99));
                p.Results.AddDiagDef(diag);
                // For the five moisture quantities, the min, max and average diagram also carries
                // the depth curve at 20 with the true flag. Each quantity is then followed by its
                // own eight-depth diagram, adding two curve diagrams per quantity.
                diag = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel/ekv. djup"), RSResultValueTypeEnum.RelativeHumidity, RSSourceCompTypeEnum.Heat);
                diag.ListDefs.Add(new RSDepthCurveDef(block, 20, true));
                diag.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Min));
                diag.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Max));
                diag.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(diag);
                diag = new RSCurveDiagDef(Xlator.X("Olika djup"), RSResultValueTypeEnum.RelativeHumidity, RSSourceCompTypeEnum.Heat);
                diag.ListDefs.Add(new RSDepthCurveDef(block, 1));
                diag.ListDefs.Add(new RSDepthCurveDef(block, 10));
                diag.ListDefs.Add(new RSDepthCurveDef(block, 20));
                diag.ListDefs.Add(new RSDepthCurveDef(block, 40));
                diag.ListDefs.Add(new RSDepthCurveDef(block, 60));
                diag.ListDefs.Add(new RSDepthCurveDef(block, 80));
                diag.ListDefs.Add(new RSDepthCurveDef(block, 90));
                diag.ListDefs.Add(new RSDepthCurveDef(block, 99));
                p.Results.AddDiagDef(diag);
                diag = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel/ekv. djup"), RSResultValueTypeEnum.VaporContent, RSSourceCompTypeEnum.Heat);
                diag.ListDefs.Add(new RSDepthCurveDef(block, 20, true));
                diag.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Min));
                diag.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Max));
                diag.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(diag);
                diag = new RSCurveDiagDef(Xlator.X("Olika djup"), RSResultValueTypeEnum.VaporContent, RSSourceCompTypeEnum.Heat);
                diag.ListDefs.Add(new RSDepthCurveDef(block, 1));
                diag.ListDefs.Add(new RSDepthCurveDef(block, 10));
                diag.ListDefs.Add(new RSDepthCurveDef(block, 20));
                diag.ListDefs.Add(new RSDepthCurveDef(block, 40));
                diag.ListDefs.Add(new RSDepthCurveDef(block, 60));
                diag.ListDefs.Add(new RSDepthCurveDef(block, 80));
                diag.ListDefs.Add(new RSDepthCurveDef(block, 90));
                diag.ListDefs.Add(new RSDepthCurveDef(block, 99));
                p.Results.AddDiagDef(diag);
                diag = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel/ekv. djup"), RSResultValueTypeEnum.VaporPressure, RSSourceCompTypeEnum.Heat);
                diag.ListDefs.Add(new RSDepthCurveDef(block, 20, true));
                diag.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Min));
                diag.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Max));
                diag.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(diag);
                diag = new RSCurveDiagDef(Xlator.X("Olika djup"), RSResultValueTypeEnum.VaporPressure, RSSourceCompTypeEnum.Heat);
                diag.ListDefs.Add(new RSDepthCurveDef(block, 1));
                diag.ListDefs.Add(new RSDepthCurveDef(block, 10));
                diag.ListDefs.Add(new RSDepthCurveDef(block, 20));
                diag.ListDefs.Add(new RSDepthCurveDef(block, 40));
                diag.ListDefs.Add(new RSDepthCurveDef(block, 60));
                diag.ListDefs.Add(new RSDepthCurveDef(block, 80));
                diag.ListDefs.Add(new RSDepthCurveDef(block, 90));
                diag.ListDefs.Add(new RSDepthCurveDef(block, 99));
                p.Results.AddDiagDef(diag);
                diag = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel/ekv. djup"), RSResultValueTypeEnum.WaterEvap, RSSourceCompTypeEnum.Heat);
                diag.ListDefs.Add(new RSDepthCurveDef(block, 20, true));
                diag.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Min));
                diag.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Max));
                diag.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(diag);
                diag = new RSCurveDiagDef(Xlator.X("Olika djup"), RSResultValueTypeEnum.WaterEvap, RSSourceCompTypeEnum.Heat);
                diag.ListDefs.Add(new RSDepthCurveDef(block, 1));
                diag.ListDefs.Add(new RSDepthCurveDef(block, 10));
                diag.ListDefs.Add(new RSDepthCurveDef(block, 20));
                diag.ListDefs.Add(new RSDepthCurveDef(block, 40));
                diag.ListDefs.Add(new RSDepthCurveDef(block, 60));
                diag.ListDefs.Add(new RSDepthCurveDef(block, 80));
                diag.ListDefs.Add(new RSDepthCurveDef(block, 90));
                diag.ListDefs.Add(new RSDepthCurveDef(block, 99));
                p.Results.AddDiagDef(diag);
                diag = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel/ekv. djup"), RSResultValueTypeEnum.WaterNonEvap, RSSourceCompTypeEnum.Heat);
                diag.ListDefs.Add(new RSDepthCurveDef(block, 20, true));
                diag.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Min));
                diag.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Max));
                diag.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(diag);
                diag = new RSCurveDiagDef(Xlator.X("Olika djup"), RSResultValueTypeEnum.WaterNonEvap, RSSourceCompTypeEnum.Heat);
                diag.ListDefs.Add(new RSDepthCurveDef(block, 1));
                diag.ListDefs.Add(new RSDepthCurveDef(block, 10));
                diag.ListDefs.Add(new RSDepthCurveDef(block, 20));
                diag.ListDefs.Add(new RSDepthCurveDef(block, 40));
                diag.ListDefs.Add(new RSDepthCurveDef(block, 60));
                diag.ListDefs.Add(new RSDepthCurveDef(block, 80));
                diag.ListDefs.Add(new RSDepthCurveDef(block, 90));
                diag.ListDefs.Add(new RSDepthCurveDef(block, 99));
                p.Results.AddDiagDef(diag);
                // The RSMeasurementPointRHListDef is added once and closes the moist section,
                // after all moisture curve diagrams.
                p.Results.AddDiagDef(new RSMeasurementPointRHListDef());
            }
            // Under IsPLS, six quantities each get three definitions in this order: an
            // RSAnimColorMapDef, an RSOneDTimeColorMapDef with MiddleCutAlongY, and a block min,
            // max and average curve diagram, all with Stress as source. This adds 18 definitions.
            if (p.IsPLS)
            {
                // Crack quantities are charted with RSSourceCompTypeEnum.Stress, while all other
                // charts use Total.
                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.Stress, RSSourceCompTypeEnum.Stress));
                p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.Stress, RSSourceCompTypeEnum.Stress,
                    RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));
                // Unlike the temperature block curves, these stress-side block diagrams never get
                // a depth curve, even when IsMoist is also true.
                diag = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.Stress, RSSourceCompTypeEnum.Stress);
                diag.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Min));
                diag.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Max));
                diag.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(diag);
                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.StressRatio, RSSourceCompTypeEnum.Stress));
                p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.StressRatio, RSSourceCompTypeEnum.Stress,
                    RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));
                diag = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.StressRatio, RSSourceCompTypeEnum.Stress);
                diag.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Min));
                diag.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Max));
                diag.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(diag);
                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.Strain, RSSourceCompTypeEnum.Stress));
                p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.Strain, RSSourceCompTypeEnum.Stress,
                    RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));
                diag = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.Strain, RSSourceCompTypeEnum.Stress);
                diag.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Min));
                diag.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Max));
                diag.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(diag);
                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.StrainRatio, RSSourceCompTypeEnum.Stress));
                p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.StrainRatio, RSSourceCompTypeEnum.Stress,
                    RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));
                diag = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.StrainRatio, RSSourceCompTypeEnum.Stress);
                diag.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Min));
                diag.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Max));
                diag.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(diag);
                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.EffectiveEmodulus, RSSourceCompTypeEnum.Stress));
                p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.EffectiveEmodulus, RSSourceCompTypeEnum.Stress,
                    RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));
                diag = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.EffectiveEmodulus, RSSourceCompTypeEnum.Stress);
                diag.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Min));
                diag.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Max));
                diag.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(diag);
                // TensileStrength is the last quantity in the IsPLS section, and its curve diagram
                // is the final definition Init adds.
                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.TensileStrength, RSSourceCompTypeEnum.Stress));
                p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.TensileStrength, RSSourceCompTypeEnum.Stress,
                    RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));
                diag = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.TensileStrength, RSSourceCompTypeEnum.Stress);
                diag.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Min));
                diag.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Max));
                diag.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(diag);
            }
        }
    }
}

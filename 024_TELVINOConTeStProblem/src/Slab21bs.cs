/*
 * Builds a complete 2D casting problem from three stacked rectangular blocks: ground spanning
 * y1–y2, a young-concrete slab spanning y2–y3, and screed spanning y3–y4, all between x1 and x2.
 * It first registers the cable, hole, weather, boundary and block handlings in p.Descr, then
 * creates the geometry through the size manager and links each block and selected edge to a
 * handling. Every link is made in both directions: a property is set, and the same owner is
 * attached to the handling's RefManager. After all edges are assigned, the description is
 * recalculated and the mesh analysed. Then result diagram definitions are added to p.Results, many
 * of them only when p.IsMoist is set.
 */
using System.Collections.Generic;

using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.StructureGeometry;

namespace TELVINO.ConTeSt.Problem
{

    /// <summary>
    /// Holds no fields, so each call to Init works only on the problem passed in and shares no
    /// state with other calls.
    /// </summary>
    public static class Slab21bs
    {
        /// <summary>
        /// Appends to the lists in p.Descr and p.Results rather than replacing them. Later lines
        /// read p.Descr.ListWeather[0], so the weather created here is the one used only if that
        /// list was empty on entry. A second call on the same problem would add a second set of
        /// handlings, blocks and diagrams.
        /// </summary>
        public static void Init(TELVINOProblem2D p)
        {
            p.Descr.ListCableHandling.Add(new CDCableHandling(Xlator.X("Kabelhantering1")));
            p.Descr.ListHoleHandling.Add(new CDHoleHandling(Xlator.X("Rörhantering1")));

            // The weather takes p.IsMoist. The three top-surface handlings below pick it up
            // through ListWeather[0], not through a local variable.
            p.Descr.ListWeather.Add(new CDWeather(Xlator.X("Vädret"), p.IsMoist));

            // Slab handling for the moving boundary, with TempDiff set to 5. It is linked to the
            // slab block's MovingBound near the end of the boundary setup.
            CDBdHMoving cDBdHMoving1 = new CDBdHMoving(Xlator.X("Rörlig gjutrand"));
            cDBdHMoving1.TempDiff = 5;
            p.Descr.ListBoundHandling.Add(cDBdHMoving1);
            // Top handling for the slab's upper edge. Setting Weather and attaching the handling
            // to that weather's RefManager records the reference on both sides, so the weather
            // knows which handlings depend on it.
            CDBdHTopYCGlatt cDBdHTopYCGlatt1 = new CDBdHTopYCGlatt(Xlator.X("Ovansida ung betong"), p.IsMoist);
            cDBdHTopYCGlatt1.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(cDBdHTopYCGlatt1);
            p.Descr.ListBoundHandling.Add(cDBdHTopYCGlatt1);
            // Top handling for the screed's upper edge. It uses the same weather and the same
            // two-sided registration as the slab top.
            CDBdHTopSCFloor cDBdHTopSCFloor1 = new CDBdHTopSCFloor(Xlator.X("Ovansida avjämning"), p.IsMoist);
            cDBdHTopSCFloor1.Weather = p.Descr.ListWeather[0];
            // Copies Moist from the slab-top handling created just above, so this assignment must
            // stay after that construction.
            cDBdHTopSCFloor1.Moist = cDBdHTopYCGlatt1.Moist;
            p.Descr.ListWeather[0].RefManager.Attach(cDBdHTopSCFloor1);
            p.Descr.ListBoundHandling.Add(cDBdHTopSCFloor1);
            // This top handling is later assigned to the ground block's upper edge, not to the
            // slab. That edge is where ground and slab meet.
            CDBdHTopYC cDBdHTopYC1 = new CDBdHTopYC(Xlator.X("Ovansida"), p.IsMoist);
            cDBdHTopYC1.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(cDBdHTopYC1);
            p.Descr.ListBoundHandling.Add(cDBdHTopYC1);
            // Fixed-condition handling for the lowest ground edge: HTC of 1000 with UseLayers
            // switched off, and Temp of 6.0. It is attached to that edge in the ground boundary
            // section.
            CDBdHConstantNonAir cDBdHConstantNonAir1 = new CDBdHConstantNonAir(Xlator.X("Mark undre snitt"));
            cDBdHConstantNonAir1.HTC.HTC = 1000;
            cDBdHConstantNonAir1.HTC.UseLayers = false;
            cDBdHConstantNonAir1.Temp = 6.0;
            p.Descr.ListBoundHandling.Add(cDBdHConstantNonAir1);

            // One handling per block kind. They are added to ListBlockHandling in the order
            // ground, young concrete, screed. Only the young-concrete handling receives
            // p.Descr.SimType.
            CDBlHGround cDBlHGround1 = new CDBlHGround(Xlator.X("Mark"));
            CDBlHYoungConcrete cDBlHYoungConcrete1 = new CDBlHYoungConcrete(Xlator.X("Ung betong"), p.Descr.SimType);
            CDBlHScreed cDBlHScreed1 = new CDBlHScreed(Xlator.X("Avjämning"));
            p.Descr.ListBlockHandling.Add(cDBlHGround1);
            p.Descr.ListBlockHandling.Add(cDBlHYoungConcrete1);
            p.Descr.ListBlockHandling.Add(cDBlHScreed1);

            // The size manager must be in place before any AddBasePoint call, because each call
            // passes it and refers to coordinates by names such as "x1" and "y2". In the point
            // variable names, the first digit is the x index. The second digit runs 1, 3, 4, 5 for
            // y1, y2, y3, y4, so point13 sits at (x1, y2).
            p.Geo.SizeManager = new SGSMSlab21bs();
            SGPoint point11 = p.Geo.AddBasePoint("x1", "y1", p.Geo.SizeManager);
            SGPoint point21 = p.Geo.AddBasePoint("x2", "y1", p.Geo.SizeManager);
            SGPoint point13 = p.Geo.AddBasePoint("x1", "y2", p.Geo.SizeManager);
            SGPoint point23 = p.Geo.AddBasePoint("x2", "y2", p.Geo.SizeManager);
            SGPoint point14 = p.Geo.AddBasePoint("x1", "y3", p.Geo.SizeManager);
            SGPoint point24 = p.Geo.AddBasePoint("x2", "y3", p.Geo.SizeManager);
            SGPoint point15 = p.Geo.AddBasePoint("x1", "y4", p.Geo.SizeManager);
            SGPoint point25 = p.Geo.AddBasePoint("x2", "y4", p.Geo.SizeManager);
            // Blocks

            SGBlock blockGround = p.AddBlock(new List<SGPoint> { point11, point21, point23, point13 });
            // AddBlock receives the four corners in order around the rectangle (x1y1, x2y1, x2y2,
            // x1y2). BlockMapping is indexed right after AddBlock, so AddBlock must create the
            // block's description entry.
            blockGround.Name.GivenName = Xlator.X("Mark");
            // The ground block is marked as not young concrete and gets the ground handling. Its
            // start temperature type is set to GroundModel.
            p.Descr.BlockMapping[blockGround].IsYoungConcrete = false;
            p.Descr.BlockMapping[blockGround].Handling = cDBlHGround1;
            p.Descr.BlockMapping[blockGround].Handling.RefManager.Attach(p.Descr.BlockMapping[blockGround]);
            p.Descr.BlockMapping[blockGround].StartTemp.TempType = CDStartTemp.StartTempType.GroundModel;
            // The slab shares its lower edge, point13 to point23, with the ground block's upper
            // edge.
            SGBlock blockSlab = p.AddBlock(new List<SGPoint> { point13, point23, point24, point14 });
            blockSlab.Name.GivenName = Xlator.X("Platta");
            // The slab is the only block flagged IsYoungConcrete. It is linked to the
            // young-concrete handling by the same set-then-Attach pattern used for the ground.
            p.Descr.BlockMapping[blockSlab].IsYoungConcrete = true;
            p.Descr.BlockMapping[blockSlab].Handling = cDBlHYoungConcrete1;
            p.Descr.BlockMapping[blockSlab].Handling.RefManager.Attach(p.Descr.BlockMapping[blockSlab]);
            // EquDepth 40 matches the depth 40 used with the true flag in the RSDepthCurveDef
            // entries of the moist diagrams further down.
            if (p.IsMoist)
            {
                p.Descr.BlockMapping[blockSlab].Moist.EquDepth = 40;
            }
            // The screed shares its lower edge, point14 to point24, with the slab's upper edge.
            SGBlock blockScreed = p.AddBlock(new List<SGPoint> { point14, point24, point25, point15 });
            blockScreed.Name.GivenName = Xlator.X("Avjämning");
            // The screed is flagged IsScreed rather than IsYoungConcrete.
            p.Descr.BlockMapping[blockScreed].IsScreed = true;
            p.Descr.BlockMapping[blockScreed].Handling = cDBlHScreed1;
            p.Descr.BlockMapping[blockScreed].Handling.RefManager.Attach(p.Descr.BlockMapping[blockScreed]);
            // DependentOnBlock refers to the slab's mapping, which means the slab mapping must be
            // created before this line.
            p.Descr.BlockMapping[blockScreed].DependentOnBlock = p.Descr.BlockMapping[blockSlab];

            // Moist handlings
            CDBdHMEIsoGround handlingMEIso = null;
            // handlingMEIso stays null in a dry problem. It is dereferenced only inside IsMoist
            // branches, so dry runs never touch it.
            if (p.IsMoist)
            {
                // This moisture boundary handling is built around the ground block's mapping. Its
                // values are RH 100, Z 2e6 and IsSealed true. It goes into ListMEBoundHandling,
                // separate from the thermal boundary list.
                handlingMEIso = new CDBdHMEIsoGround(Xlator.X("Fuktrand mot isolering/mark"), p.Descr.BlockMapping[blockGround]);
                handlingMEIso.RH = 100;
                handlingMEIso.Z = 2e6;
                handlingMEIso.IsSealed = true;
                p.Descr.ListMEBoundHandling.Add(handlingMEIso);
            }

            // Bond Measurement channels
            SGMeasurementChannel channel1 = p.AddChannel("mx1", "my3", Xlator.X("Snitt överst ung betong"));
            // These three channels use the named coordinates mx1 with my3, my2 and my1
            // respectively. They feed only the measured-data diagrams, which are added only when
            // the problem is not moist.
            SGMeasurementChannel channel2 = p.AddChannel("mx1", "my2", Xlator.X("Snitt mitten ung betong"));
            SGMeasurementChannel channel3 = p.AddChannel("mx1", "my1", Xlator.X("Snitt underst ung betong"));
            // The air channel is created by type and has no coordinates. Its label comes from
            // Xlator.XI with an identifier string plus text, unlike the other labels.
            SGMeasurementChannel channelA = p.AddChannel(SGMeasurementChannel.TypeEnum.Air, Xlator.XI("9610c8d6-c441-474f-b036-2390e31337b6", "Luft")); // Air

            // Boundaries
            SGBlockBound bound0;
            // bound0 and boundH are reused for every edge below. Each assignment replaces the
            // previous edge, so an edge's settings must be complete before the next FindBound.
            CDBlockBound boundH;

            // Ground
            bound0 = blockGround.FindBound((point11 + point21) / 2, 0.0005);
            // FindBound locates an edge from a point on it, here the midpoint of two corners,
            // using a tolerance of 0.0005. For example, (point11 + point21) / 2 is the middle of
            // the y1 edge, and only that ground edge lies within the tolerance of it.
            bound0.Name.GivenName = Xlator.X("Undre snitt");
            // The edge's description comes from the block's BoundMapping, keyed by the
            // SGBlockBound just found. It is set to NORMAL and given the fixed-condition handling,
            // and the edge is then attached back to that handling.
            boundH = p.Descr.BlockMapping[blockGround].BoundMapping[bound0];
            boundH.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            boundH.Handling = cDBdHConstantNonAir1;
            cDBdHConstantNonAir1.RefManager.Attach(boundH);
            // The side edges of the ground block are only given names. They receive no BoundType
            // or handling in this method.
            bound0 = blockGround.FindBound((point11 + point13) / 2, 0.0005);
            bound0.Name.GivenName = Xlator.X("Vänster snitt");
            bound0 = blockGround.FindBound((point21 + point23) / 2, 0.0005);
            bound0.Name.GivenName = Xlator.X("Höger snitt");
            // This midpoint is also used for the slab's lower edge. Each block finds its own
            // SGBlockBound for the shared edge, so ground and slab keep separate BoundMapping
            // entries with separate settings.
            bound0 = blockGround.FindBound((point13 + point23) / 2, 0.0005);
            bound0.Name.GivenName = Xlator.X("Ovansida");
            // The ground's upper edge uses the cDBdHTopYC1 top handling, linked in both directions
            // like the others.
            boundH = p.Descr.BlockMapping[blockGround].BoundMapping[bound0];
            boundH.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            boundH.Handling = cDBdHTopYC1;
            cDBdHTopYC1.RefManager.Attach(boundH);

            // Slab
            bound0 = blockSlab.FindBound((point13 + point23) / 2, 0.0005);
            // The slab's lower edge is set to NORMAL, but no thermal Handling is assigned here.
            // Only its Moist part receives a handling, and only in moist mode.
            bound0.Name.GivenName = Xlator.X("Undersida mot mark");
            boundH = p.Descr.BlockMapping[blockSlab].BoundMapping[bound0];
            boundH.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            if (p.IsMoist) //Fukt
            {
                // handlingMEIso is non-null here because this block is entered under the same
                // IsMoist condition as its construction. The edge's Moist object, not boundH
                // itself, is attached to the handling.
                boundH.Moist.Handling = handlingMEIso;
                handlingMEIso.RefManager.Attach(boundH.Moist);
            }
            // The slab sides are named only, like the ground sides.
            bound0 = blockSlab.FindBound((point23 + point24) / 2, 0.0005);
            bound0.Name.GivenName = Xlator.X("Höger snitt");
            bound0 = blockSlab.FindBound((point13 + point14) / 2, 0.0005);
            bound0.Name.GivenName = Xlator.X("Vänster snitt");
            // The slab's upper edge lies at y3, shared with the screed's lower edge. This
            // slab-side entry is the one that gets the slab-top handling.
            bound0 = blockSlab.FindBound((point14 + point24) / 2, 0.0005);
            bound0.Name.GivenName = Xlator.X("Ovansida ung betong");
            boundH = p.Descr.BlockMapping[blockSlab].BoundMapping[bound0];
            boundH.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            boundH.Handling = cDBdHTopYCGlatt1;
            cDBdHTopYCGlatt1.RefManager.Attach(boundH);
            // The moving-boundary handling is linked to the slab's MovingBound, which is not one
            // of the four found edges.
            p.Descr.BlockMapping[blockSlab].MovingBound.Handling = cDBdHMoving1;
            cDBdHMoving1.RefManager.Attach(p.Descr.BlockMapping[blockSlab].MovingBound);

            // Screed
            bound0 = blockScreed.FindBound((point14 + point24) / 2, 0.0005);
            // The screed's lower edge is only named. Its thermal setting lives on the slab-side
            // entry of the same edge at y3.
            bound0.Name.GivenName = Xlator.X("Undersida avjämning");
            bound0 = blockScreed.FindBound((point24 + point25) / 2, 0.0005);
            bound0.Name.GivenName = Xlator.X("Höger snitt");
            bound0 = blockScreed.FindBound((point14 + point15) / 2, 0.0005);
            bound0.Name.GivenName = Xlator.X("Vänster snitt");
            // The screed's top edge at y4 gets the screed-top handling, which shares weather and
            // Moist with the slab top.
            bound0 = blockScreed.FindBound((point15 + point25) / 2, 0.0005);
            bound0.Name.GivenName = Xlator.X("Ovansida avjämning");
            boundH = p.Descr.BlockMapping[blockScreed].BoundMapping[bound0];
            boundH.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            boundH.Handling = cDBdHTopSCFloor1;
            cDBdHTopSCFloor1.RefManager.Attach(boundH);
            // These three calls run after every block and edge has its handling, so they see the
            // finished description. MeshSize.Analyze comes last and receives p.Descr after
            // RecalcFilling and CheckBoundVisibility(false) have run on it.
            p.Descr.RecalcFilling();
            p.Descr.CheckBoundVisibility(false);
            p.MeshSize.Analyze(p.Descr);

            // Diagrams
            p.Results.AddDiagDef(new RSMeshDiagDef());
            // Diagram definitions are added in sequence, starting with the mesh and event-list
            // views.
            p.Results.AddDiagDef(new RSEventListDef());

            // "Färgkartor"
            p.Results.AddDiagDef(new RSEarlyFreezingMapDef());
            // The map definitions come in pairs for each result value: an animated map and a
            // depth-plus-time map cut with MiddleCutAlongY. Temperature, Maturity and Strength are
            // always added, all with the Heat source component.
            p.Results.AddDiagDef(new RSTMaxExceededMapDef());
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat));
            p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat));
            p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat));
            p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));
            // In moist mode, the same pair is added for RelativeHumidity, VaporContent,
            // VaporPressure, WaterEvap and WaterNonEvap. These still pass
            // RSSourceCompTypeEnum.Heat.
            if (p.IsMoist)
            {
                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.RelativeHumidity, RSSourceCompTypeEnum.Heat));
                p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.RelativeHumidity, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));
                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.VaporContent, RSSourceCompTypeEnum.Heat));
                p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.VaporContent, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));
                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.VaporPressure, RSSourceCompTypeEnum.Heat));
                p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.VaporPressure, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));
                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.WaterEvap, RSSourceCompTypeEnum.Heat));
                p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.WaterEvap, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));
                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.WaterNonEvap, RSSourceCompTypeEnum.Heat));
                p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.WaterNonEvap, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));
            }

            // Simulated

            // Block channels
            RSCurveDiagDef diag = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            // The temperature min/max/average diagram gets an extra leading depth curve at 40 with
            // the true flag only in moist mode. Otherwise it holds slab Min, Max and Ave plus
            // screed Ave, four curves in all.
            if (p.IsMoist)
            {
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 40, true, false));
            }
            diag.ListDefs.Add(new RSBlockCurveDef(blockSlab, RSMinMaxAveEnum.Min));
            diag.ListDefs.Add(new RSBlockCurveDef(blockSlab, RSMinMaxAveEnum.Max));
            diag.ListDefs.Add(new RSBlockCurveDef(blockSlab, RSMinMaxAveEnum.Ave));
            diag.ListDefs.Add(new RSBlockCurveDef(blockScreed, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(diag);
            // The maturity and strength versions repeat the four block curves without the depth
            // curve, whatever the moisture mode.
            diag = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            diag.ListDefs.Add(new RSBlockCurveDef(blockSlab, RSMinMaxAveEnum.Min));
            diag.ListDefs.Add(new RSBlockCurveDef(blockSlab, RSMinMaxAveEnum.Max));
            diag.ListDefs.Add(new RSBlockCurveDef(blockSlab, RSMinMaxAveEnum.Ave));
            diag.ListDefs.Add(new RSBlockCurveDef(blockScreed, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(diag);
            diag = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
            diag.ListDefs.Add(new RSBlockCurveDef(blockSlab, RSMinMaxAveEnum.Min));
            diag.ListDefs.Add(new RSBlockCurveDef(blockSlab, RSMinMaxAveEnum.Max));
            diag.ListDefs.Add(new RSBlockCurveDef(blockSlab, RSMinMaxAveEnum.Ave));
            diag.ListDefs.Add(new RSBlockCurveDef(blockScreed, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(diag);

            // Measured data
            if (!p.IsMoist)
            {
                // Measured-data diagrams are added only for dry problems. Each of the three
                // channels appears twice, with the flag false and then true. The temperature
                // diagram also includes the air channel, giving seven curves, while maturity and
                // strength have six.
                diag = new RSCurveDiagDef(Xlator.X("Mätdata jmf. simulering"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
                diag.ListDefs.Add(new RSChannelCurveDef(channel1, false));
                diag.ListDefs.Add(new RSChannelCurveDef(channel1, true));
                diag.ListDefs.Add(new RSChannelCurveDef(channel2, false));
                diag.ListDefs.Add(new RSChannelCurveDef(channel2, true));
                diag.ListDefs.Add(new RSChannelCurveDef(channel3, false));
                diag.ListDefs.Add(new RSChannelCurveDef(channel3, true));
                diag.ListDefs.Add(new RSChannelCurveDef(channelA, false));
                p.Results.AddDiagDef(diag);
                // Same channel pairs as the temperature diagram, but without the air channel.
                diag = new RSCurveDiagDef(Xlator.X("Mätdata jmf. simulering"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
                diag.ListDefs.Add(new RSChannelCurveDef(channel1, false));
                diag.ListDefs.Add(new RSChannelCurveDef(channel1, true));
                diag.ListDefs.Add(new RSChannelCurveDef(channel2, false));
                diag.ListDefs.Add(new RSChannelCurveDef(channel2, true));
                diag.ListDefs.Add(new RSChannelCurveDef(channel3, false));
                diag.ListDefs.Add(new RSChannelCurveDef(channel3, true));
                p.Results.AddDiagDef(diag);
                diag = new RSCurveDiagDef(Xlator.X("Mätdata jmf. simulering"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
                diag.ListDefs.Add(new RSChannelCurveDef(channel1, false));
                diag.ListDefs.Add(new RSChannelCurveDef(channel1, true));
                diag.ListDefs.Add(new RSChannelCurveDef(channel2, false));
                diag.ListDefs.Add(new RSChannelCurveDef(channel2, true));
                diag.ListDefs.Add(new RSChannelCurveDef(channel3, false));
                diag.ListDefs.Add(new RSChannelCurveDef(channel3, true));
                p.Results.AddDiagDef(diag);
            }

            // Depth curves
            if (p.IsMoist)
            {
                // In moist mode, depth diagrams use the slab at depths 1, 10, 20, 40, 60, 80, 90
                // and 99, all with both flags false. The same eight depths are repeated for every
                // quantity below.
                diag = new RSCurveDiagDef(Xlator.X("Olika djup"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 1, false, false));
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 10, false, false));
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 20, false, false));
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 40, false, false));
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 60, false, false));
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 80, false, false));
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 90, false, false));
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 99, false, false));
                p.Results.AddDiagDef(diag);
                diag = new RSCurveDiagDef(Xlator.X("Olika djup"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 1, false, false));
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 10, false, false));
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 20, false, false));
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 40, false, false));
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 60, false, false));
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 80, false, false));
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 90, false, false));
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 99, false, false));
                p.Results.AddDiagDef(diag);
                diag = new RSCurveDiagDef(Xlator.X("Olika djup"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 1, false, false));
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 10, false, false));
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 20, false, false));
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 40, false, false));
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 60, false, false));
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 80, false, false));
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 90, false, false));
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 99, false, false));
                p.Results.AddDiagDef(diag);

                // Fukt
                diag = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel/ekv. djup"), RSResultValueTypeEnum.RelativeHumidity, RSSourceCompTypeEnum.Heat);
                // The moisture min/max/average diagrams start with the depth-40 curve flagged
                // true, matching the slab's EquDepth. They then list Min, Max and Ave for both
                // slab and screed, six block curves where the heat diagrams list only the screed
                // average.
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 40, true, false));
                diag.ListDefs.Add(new RSBlockCurveDef(blockSlab, RSMinMaxAveEnum.Min));
                diag.ListDefs.Add(new RSBlockCurveDef(blockSlab, RSMinMaxAveEnum.Max));
                diag.ListDefs.Add(new RSBlockCurveDef(blockSlab, RSMinMaxAveEnum.Ave));
                diag.ListDefs.Add(new RSBlockCurveDef(blockScreed, RSMinMaxAveEnum.Min));
                diag.ListDefs.Add(new RSBlockCurveDef(blockScreed, RSMinMaxAveEnum.Max));
                diag.ListDefs.Add(new RSBlockCurveDef(blockScreed, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(diag);
                // The relative-humidity depth diagram uses the same eight depths as the
                // temperature diagram.
                diag = new RSCurveDiagDef(Xlator.X("Olika djup"), RSResultValueTypeEnum.RelativeHumidity, RSSourceCompTypeEnum.Heat);
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 1, false, false));
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 10, false, false));
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 20, false, false));
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 40, false, false));
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 60, false, false));
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 80, false, false));
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 90, false, false));
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 99, false, false));
                p.Results.AddDiagDef(diag);
                // Vapor content follows the same two-diagram pattern: min/max/average with the
                // depth-40 curve, then the eight depths.
                diag = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel/ekv. djup"), RSResultValueTypeEnum.VaporContent, RSSourceCompTypeEnum.Heat);
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 40, true, false));
                diag.ListDefs.Add(new RSBlockCurveDef(blockSlab, RSMinMaxAveEnum.Min));
                diag.ListDefs.Add(new RSBlockCurveDef(blockSlab, RSMinMaxAveEnum.Max));
                diag.ListDefs.Add(new RSBlockCurveDef(blockSlab, RSMinMaxAveEnum.Ave));
                diag.ListDefs.Add(new RSBlockCurveDef(blockScreed, RSMinMaxAveEnum.Min));
                diag.ListDefs.Add(new RSBlockCurveDef(blockScreed, RSMinMaxAveEnum.Max));
                diag.ListDefs.Add(new RSBlockCurveDef(blockScreed, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(diag);
                diag = new RSCurveDiagDef(Xlator.X("Olika djup"), RSResultValueTypeEnum.VaporContent, RSSourceCompTypeEnum.Heat);
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 1, false, false));
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 10, false, false));
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 20, false, false));
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 40, false, false));
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 60, false, false));
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 80, false, false));
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 90, false, false));
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 99, false, false));
                p.Results.AddDiagDef(diag);
                // Vapor pressure follows the same two-diagram pattern.
                diag = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel/ekv. djup"), RSResultValueTypeEnum.VaporPressure, RSSourceCompTypeEnum.Heat);
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 40, true, false));
                diag.ListDefs.Add(new RSBlockCurveDef(blockSlab, RSMinMaxAveEnum.Min));
                diag.ListDefs.Add(new RSBlockCurveDef(blockSlab, RSMinMaxAveEnum.Max));
                diag.ListDefs.Add(new RSBlockCurveDef(blockSlab, RSMinMaxAveEnum.Ave));
                diag.ListDefs.Add(new RSBlockCurveDef(blockScreed, RSMinMaxAveEnum.Min));
                diag.ListDefs.Add(new RSBlockCurveDef(blockScreed, RSMinMaxAveEnum.Max));
                diag.ListDefs.Add(new RSBlockCurveDef(blockScreed, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(diag);
                diag = new RSCurveDiagDef(Xlator.X("Olika djup"), RSResultValueTypeEnum.VaporPressure, RSSourceCompTypeEnum.Heat);
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 1, false, false));
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 10, false, false));
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 20, false, false));
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 40, false, false));
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 60, false, false));
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 80, false, false));
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 90, false, false));
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 99, false, false));
                p.Results.AddDiagDef(diag);
                // Evaporable water follows the same two-diagram pattern.
                diag = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel/ekv. djup"), RSResultValueTypeEnum.WaterEvap, RSSourceCompTypeEnum.Heat);
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 40, true, false));
                diag.ListDefs.Add(new RSBlockCurveDef(blockSlab, RSMinMaxAveEnum.Min));
                diag.ListDefs.Add(new RSBlockCurveDef(blockSlab, RSMinMaxAveEnum.Max));
                diag.ListDefs.Add(new RSBlockCurveDef(blockSlab, RSMinMaxAveEnum.Ave));
                diag.ListDefs.Add(new RSBlockCurveDef(blockScreed, RSMinMaxAveEnum.Min));
                diag.ListDefs.Add(new RSBlockCurveDef(blockScreed, RSMinMaxAveEnum.Max));
                diag.ListDefs.Add(new RSBlockCurveDef(blockScreed, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(diag);
                diag = new RSCurveDiagDef(Xlator.X("Olika djup"), RSResultValueTypeEnum.WaterEvap, RSSourceCompTypeEnum.Heat);
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 1, false, false));
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 10, false, false));
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 20, false, false));
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 40, false, false));
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 60, false, false));
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 80, false, false));
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 90, false, false));
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 99, false, false));
                p.Results.AddDiagDef(diag);
                // Non-evaporable water follows the same pattern.
                diag = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel/ekv. djup"), RSResultValueTypeEnum.WaterNonEvap, RSSourceCompTypeEnum.Heat);
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 40, true, false));
                diag.ListDefs.Add(new RSBlockCurveDef(blockSlab, RSMinMaxAveEnum.Min));
                diag.ListDefs.Add(new RSBlockCurveDef(blockSlab, RSMinMaxAveEnum.Max));
                diag.ListDefs.Add(new RSBlockCurveDef(blockSlab, RSMinMaxAveEnum.Ave));
                diag.ListDefs.Add(new RSBlockCurveDef(blockScreed, RSMinMaxAveEnum.Min));
                diag.ListDefs.Add(new RSBlockCurveDef(blockScreed, RSMinMaxAveEnum.Max));
                diag.ListDefs.Add(new RSBlockCurveDef(blockScreed, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(diag);
                // This is the last depth diagram. It is followed by the measurement-point RH list,
                // which like everything in this branch is added only for moist problems.
                diag = new RSCurveDiagDef(Xlator.X("Olika djup"), RSResultValueTypeEnum.WaterNonEvap, RSSourceCompTypeEnum.Heat);
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 1, false, false));
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 10, false, false));
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 20, false, false));
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 40, false, false));
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 60, false, false));
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 80, false, false));
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 90, false, false));
                diag.ListDefs.Add(new RSDepthCurveDef(blockSlab, 99, false, false));
                p.Results.AddDiagDef(diag);

                // Mätpunktsdiagram
                p.Results.AddDiagDef(new RSMeasurementPointRHListDef());
            }
        }
    }
}

/*
 * Sets up a fixed three-layer slab case inside a TELVINOProblem2D: ground at the bottom, an old
 * slab above it, and a newly cast layer on top. Init first creates the handling objects in the
 * problem's description lists. It then builds eight base points and three stacked blocks, and
 * links each block and chosen edge to a handling by setting the mapping's Handling and attaching
 * the mapping to that handling's RefManager. After the geometry it recalculates the description,
 * analyzes mesh size and registers the result diagrams. Every moisture-only item is added only
 * when p.IsMoist is true.
 */
using System.Collections.Generic;
using TELVINO.ConTeSt.StructureGeometry;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Problem
{
    /// <summary>
    /// Builds the ready-made case of a young concrete layer cast on an old slab that lies on
    /// ground, filling the handlings, geometry, boundaries, measuring channels and default results
    /// of a TELVINOProblem2D.
    /// </summary>
    public static class Slab22
    {
        /// <summary>
        /// Fills p in place and returns nothing. Every list in p is grown with Add, so calling this
        /// twice on the same problem adds each handling, block, channel and diagram a second time.
        /// The steps must keep their order: handlings exist before blocks refer to them, blocks
        /// exist before their edges are looked up, and the description is recalculated only after
        /// all mappings are set.
        /// </summary>
        public static void Init(TELVINOProblem2D p)
        {
            p.Descr.ListCableHandling.Add(new CDCableHandling(Xlator.XI("62239756-85fe-44b1-9349-73db5dff2928", "Kabelhantering1")));
            p.Descr.ListHoleHandling.Add(new CDHoleHandling(Xlator.XI("de46b97e-584f-4488-88b7-aa627685e7c6", "Rörhantering1")));
            // Later lines read ListWeather[0] instead of keeping this reference. So the two top
            // handlings get this weather only if ListWeather was empty before Init.
            p.Descr.ListWeather.Add(new CDWeather(Xlator.XI("3e9c80ec-83dc-4834-9444-7f2be85ff867", "Vädret"), p.IsMoist));

            // MH, with TempDiff 5, is used only as the moving bound of the cast layer b3, which is
            // attached near the end of the geometry section.
            CDBdHMoving MH = new CDBdHMoving(Xlator.XI("20f55296-0e6e-48b6-9b99-ce9981802c08", "Rörlig gjutrand"));
            MH.TempDiff = 5;
            p.Descr.ListBoundHandling.Add(MH);
            
            // TYc and TYcRat share the single weather object. Each one has its Weather property
            // set and is also attached to the weather's RefManager, so the link runs both ways.
            // TYc later goes on b3's top edge and TYcRat on b2's top edge.
            CDBdHTopYCGlatt TYc = new CDBdHTopYCGlatt(Xlator.XI("f3be6d82-172a-47eb-acbf-0edc8ee785fc", "Ovansida ung betong"), p.IsMoist);
            TYc.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(TYc);
            p.Descr.ListBoundHandling.Add(TYc);
            
            CDBdHTopYC TYcRat = new CDBdHTopYC(Xlator.XI("4b83260c-3dbb-44e1-a11d-c874a2325e4a", "Ovansida"), p.IsMoist);
            TYcRat.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(TYcRat);
            p.Descr.ListBoundHandling.Add(TYcRat);

            // MH1 stays null when the problem is not moist. It is dereferenced only inside the
            // IsMoist branches below, so those uses must stay guarded by the same flag.
            CDBdHMEGeneral MH1 = null;
            if (p.IsMoist)
            {
                MH1 = new CDBdHMEGeneral(Xlator.X("Fuktrand mot isolering/mark"));
                MH1.RH = 100.0;
                MH1.Z = 2.0e6;
                MH1.IsSealed = true;
                p.Descr.ListMEBoundHandling.Add(MH1);
            }

            // MB is applied only to the lowest edge of the ground block. Its values are a fixed
            // HTC of 1000, UseLayers off and Temp 6.
            CDBdHConstantNonAir MB = new CDBdHConstantNonAir(Xlator.XI("c680bc9e-86ac-40f6-a322-9b854c823d65", "Mark undre snitt"));
            MB.HTC.HTC = 1000;
            MB.HTC.UseLayers = false;
            MB.Temp = 6;
            p.Descr.ListBoundHandling.Add(MB);

            CDBlHGround MM = new CDBlHGround(Xlator.XI("22efca6a-10eb-4f3b-91da-8c298f881ac3", "Mark"));
            // Y follows the problem's own SimType, while O is built with CDSimTypeEnum.Temp
            // whatever SimType p has. The ground and old-slab blocks use MM and O; only the top
            // block uses Y.
            CDBlHYoungConcrete Y = new CDBlHYoungConcrete(Xlator.XI("5f2b676f-96db-4239-8d6c-d395b2fac2b3", "Ung betong"), p.Descr.SimType);
            CDBlHOldConcrete O = new CDBlHOldConcrete(Xlator.XI("cb8e2333-8b08-47d6-b55b-9bde1fe3a43b", "Gammal betong"), CDSimTypeEnum.Temp);
            p.Descr.ListBlockHandling.Add(MM);
            p.Descr.ListBlockHandling.Add(Y);
            p.Descr.ListBlockHandling.Add(O);


            // The size manager must be assigned before AddBasePoint, because each call resolves
            // its coordinate names through it. x1 and x2 give the two sides, and y1 to y4 give the
            // four levels that separate the three layers.
            p.Geo.SizeManager = new SGSMSlab22();
            
            SGPoint p1 = p.Geo.AddBasePoint("x1", "y1", p.Geo.SizeManager);
            SGPoint p2 = p.Geo.AddBasePoint("x2", "y1", p.Geo.SizeManager);
            SGPoint p3 = p.Geo.AddBasePoint("x1", "y2", p.Geo.SizeManager);
            SGPoint p4 = p.Geo.AddBasePoint("x2", "y2", p.Geo.SizeManager);

            SGPoint p5 = p.Geo.AddBasePoint("x1", "y3", p.Geo.SizeManager);
            SGPoint p6 = p.Geo.AddBasePoint("x2", "y3", p.Geo.SizeManager);
            SGPoint p7 = p.Geo.AddBasePoint("x1", "y4", p.Geo.SizeManager);
            SGPoint p8 = p.Geo.AddBasePoint("x2", "y4", p.Geo.SizeManager);

            // Corners are listed around the rectangle (p1, p2, p4, p3) rather than in creation
            // order, which would cross the diagonal. Blocks b1 and b2 share p3 and p4, and b2 and
            // b3 share p5 and p6, so neighbouring layers share an edge.
            SGBlock b1 = p.AddBlock(new List<SGPoint>() { p1, p2, p4, p3 });
            b1.Name.GivenName = Xlator.XI("14f44685-8e23-4d2b-8a79-17c368dc101b", "Mark");
            // The mapping for b1 is read right after AddBlock, so this code relies on AddBlock
            // having created the entry. Each block then gets the same pattern: set the
            // young-concrete flag, set the handling, and attach the mapping back to it. Only b1
            // also gets the GroundModel start temperature.
            p.Descr.BlockMapping[b1].IsYoungConcrete = false;
            p.Descr.BlockMapping[b1].Handling = MM;
            p.Descr.BlockMapping[b1].Handling.RefManager.Attach(p.Descr.BlockMapping[b1]);
            p.Descr.BlockMapping[b1].StartTemp.TempType = CDStartTemp.StartTempType.GroundModel;
            SGBlock b2 = p.AddBlock(new List<SGPoint>() { p3, p4, p6, p5 });
            b2.Name.GivenName = Xlator.XI("e4d36881-736b-4675-a8cb-faeaf62e3fb1", "Gammal platta");
            p.Descr.BlockMapping[b2].IsYoungConcrete = false;
            p.Descr.BlockMapping[b2].Handling =  O;
            p.Descr.BlockMapping[b2].Handling.RefManager.Attach(p.Descr.BlockMapping[b2]);
            SGBlock b3 = p.AddBlock(new List<SGPoint>() { p5, p6, p8, p7 });
            b3.Name.GivenName = Xlator.XI("ad5fca7b-44f9-48ec-a67f-203959da76e3", "Pågjutning");
            p.Descr.BlockMapping[b3].IsYoungConcrete = true;
            p.Descr.BlockMapping[b3].Handling = Y;
            p.Descr.BlockMapping[b3].Handling.RefManager.Attach(p.Descr.BlockMapping[b3]);

            // In the moist case only the cast layer b3 gets an EquDepth of 40. The two lower
            // blocks keep whatever their mappings hold.
            if (p.IsMoist)
            {
                p.Descr.BlockMapping[b3].Moist.EquDepth = 40.0;
            }

            // The three section channels share mx1 and differ only by level my1 to my3. mEnv is an
            // air channel with no position. All four channels are used again in the
            // measurement-comparison curve diagrams at the end.
            SGMeasurementChannel mTop = p.AddChannel("mx1", "my3", Xlator.XI("1aecd18c-3e24-4a1c-bda4-5e2861660cc8", "Snitt överst ung betong"));
            SGMeasurementChannel mMid = p.AddChannel("mx1", "my2", Xlator.XI("47de8a06-cc20-437e-b2e3-21933f7e178a", "Snitt mitten ung betong"));
            SGMeasurementChannel mBot = p.AddChannel("mx1", "my1", Xlator.XI("26dafbc9-7de1-4cd7-8007-152f06c68c7a", "Snitt underst ung betong"));
            SGMeasurementChannel mEnv = p.AddChannel(SGMeasurementChannel.TypeEnum.Air, Xlator.XI("ca57eaf6-42fe-4655-ae6f-22d9bf22d574", "Luft"));

            // bb and c are reused for every edge below. Each FindBound result must be mapped and
            // handled before the next lookup overwrites these variables.
            SGBlockBound bb;
            CDBlockBound c;

            //block1
            bb = b1.FindBound((p1 + p2) / 2, 0.0005);
            bb.Name.GivenName = Xlator.XI("7e831aaa-17ea-4a77-91fc-196fb0f270e3", "Undre snitt");
            // Only the lower edge of the ground block gets a handling, MB. The left and right
            // edges of every block are only given names here and keep whatever bound settings
            // their mappings already hold.
            c = p.Descr.BlockMapping[b1].BoundMapping[bb];
            c.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            c.Handling = MB;
            MB.RefManager.Attach(c);
            // Each edge is found by the midpoint of its two corners with a tolerance of 0.0005.
            // For example, (p1 + p3) / 2 lies on the left edge of b1 between levels y1 and y2.
            bb = b1.FindBound((p1 + p3) / 2, 0.0005);
            bb.Name.GivenName = Xlator.XI("2f3d0bff-41be-4358-ac82-bf0657f9d268", "Vänster snitt");
            bb = b1.FindBound((p2 + p4) / 2, 0.0005);
            bb.Name.GivenName = Xlator.XI("75e4788c-386a-4625-bf4b-fa3d3c84e299", "Höger snitt");

            //block2
            bb = b2.FindBound((p3 + p4) / 2, 0.0005);
            bb.Name.GivenName = Xlator.X("Undersida mot mark");
            // The old slab's underside gets no heat handling here. In the moist case it gets only
            // the moisture handling MH1, attached through c.Moist rather than c itself.
            c = p.Descr.BlockMapping[b2].BoundMapping[bb];
            c.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            if (p.IsMoist)
            {
                c.Moist.Handling = MH1;
                MH1.RefManager.Attach(c.Moist);
            }
            // This edge, from p5 to p6, is the same line as the bottom of b3. It is handled from
            // b2's side with TYcRat, while b3's own mapping of that edge is left untouched.
            bb = b2.FindBound((p5 + p6) / 2, 0.0005);
            bb.Name.GivenName = Xlator.XI("4ca8c604-2e1d-4bc4-abfd-08e8e8f1dc20", "Ovansida");
            c = p.Descr.BlockMapping[b2].BoundMapping[bb];
            c.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            c.Handling = TYcRat;
            TYcRat.RefManager.Attach(c);
            bb = b2.FindBound((p3 + p5) / 2, 0.0005);
            bb.Name.GivenName = Xlator.XI("46995433-ec9b-4e95-9354-e3a9a7afa50e", "Vänster snitt");
            bb = b2.FindBound((p4 + p6) / 2, 0.0005);
            bb.Name.GivenName = Xlator.XI("61bce61e-19a1-42a1-8248-521e660d71a2", "Höger snitt");

            //block3
            bb = b3.FindBound((p6 + p8) / 2, 0.0005);
            bb.Name.GivenName = Xlator.XI("c944e9d5-dbc4-4e8c-8b07-96ae152eab40", "Höger snitt");
            bb = b3.FindBound((p5 + p7) / 2, 0.0005);
            bb.Name.GivenName = Xlator.XI("67a5dbdc-2132-4dff-8503-48737fbc6e8e", "Vänster snitt");
            bb = b3.FindBound((p7 + p8) / 2, 0.0005);
            bb.Name.GivenName = Xlator.XI("11254548-dd71-4eba-8fa0-d10891ed5561", "Ovansida ung betong");
            // The cast layer's top edge gets TYc. Its moving bound gets MH, attached the same way
            // through RefManager.
            c = p.Descr.BlockMapping[b3].BoundMapping[bb];
            c.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            c.Handling = TYc;
            TYc.RefManager.Attach(c);
            p.Descr.BlockMapping[b3].MovingBound.Handling = MH;
            MH.RefManager.Attach(p.Descr.BlockMapping[b3].MovingBound);

            // These three calls run only after every block and edge mapping is set, so they work
            // from the finished setup. The false argument is passed as given to
            // CheckBoundVisibility.
            p.Descr.RecalcFilling();
            p.Descr.CheckBoundVisibility(false);
            p.MeshSize.Analyze(p.Descr);


            // **************** Result *************************

            p.Results.AddDiagDef(new RSMeshDiagDef());
            // These four diagram definitions take no value type or source, unlike the color maps
            // and curves below.
            p.Results.AddDiagDef(new RSEventListDef());
            p.Results.AddDiagDef(new RSEarlyFreezingMapDef());
            p.Results.AddDiagDef(new RSTMaxExceededMapDef());
            
            //Color maps
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("bcf0c168-c258-475f-8835-34cedc2e5035", "Animerad färgkarta"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat));
            p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("57cb73b9-be3b-4491-93bd-6e7387f5aeb2", "Animerad färgkarta"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat));
            p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("b4883f41-eb7a-497b-8d83-c5354bcd4f99", "Animerad färgkarta"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat));
            p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat, RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY));
            // The humidity, vapor and water value types get their map pairs only in the moist
            // case, matching the moisture handlings added above.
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

            // Curve diagrams
            RSCurveDiagDef CD = new RSCurveDiagDef(Xlator.XI("6b3410f3-17f3-4644-8f74-aad401d745a6", "Blockens min/max/medel"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            // The temperature curves cover both the cast layer b3 and the old slab b2, with min,
            // max and average for each. The maturity and strength diagrams below use b3 only.
            CD.ListDefs.Add(new RSBlockCurveDef(b3, RSMinMaxAveEnum.Min));
            CD.ListDefs.Add(new RSBlockCurveDef(b3, RSMinMaxAveEnum.Max));
            CD.ListDefs.Add(new RSBlockCurveDef(b3, RSMinMaxAveEnum.Ave));
            CD.ListDefs.Add(new RSBlockCurveDef(b2, RSMinMaxAveEnum.Min));
            CD.ListDefs.Add(new RSBlockCurveDef(b2, RSMinMaxAveEnum.Max));
            CD.ListDefs.Add(new RSBlockCurveDef(b2, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(CD);

            // CD is reassigned only after the previous definition has been passed to AddDiagDef.
            // Each diagram is therefore registered before its variable is reused.
            CD = new RSCurveDiagDef(Xlator.XI("b5c8c310-4243-4fb8-b79b-a7b3b6f8c6d8", "Blockens min/max/medel"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            CD.ListDefs.Add(new RSBlockCurveDef(b3, RSMinMaxAveEnum.Min));
            CD.ListDefs.Add(new RSBlockCurveDef(b3, RSMinMaxAveEnum.Max));
            CD.ListDefs.Add(new RSBlockCurveDef(b3, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(CD);

            CD = new RSCurveDiagDef(Xlator.XI("64bb6c8e-6857-47a2-b042-d1db619143c6", "Blockens min/max/medel"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
            CD.ListDefs.Add(new RSBlockCurveDef(b3, RSMinMaxAveEnum.Min));
            CD.ListDefs.Add(new RSBlockCurveDef(b3, RSMinMaxAveEnum.Max));
            CD.ListDefs.Add(new RSBlockCurveDef(b3, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(CD);

            // Each section channel is added twice, once with false and once with true. The air
            // channel mEnv appears once, and only in this temperature diagram.
            CD = new RSCurveDiagDef(Xlator.XI("df5816fc-2190-4aa5-8d08-ab79dee1f1eb", "Mätdata jmf. simulering"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            CD.ListDefs.Add(new RSChannelCurveDef(mTop, false));
            CD.ListDefs.Add(new RSChannelCurveDef(mTop, true));
            CD.ListDefs.Add(new RSChannelCurveDef(mMid, false));
            CD.ListDefs.Add(new RSChannelCurveDef(mMid, true));
            CD.ListDefs.Add(new RSChannelCurveDef(mBot, false));
            CD.ListDefs.Add(new RSChannelCurveDef(mBot, true));
            CD.ListDefs.Add(new RSChannelCurveDef(mEnv, false));
            p.Results.AddDiagDef(CD);

            // The maturity and strength comparisons repeat the temperature set without mEnv, so
            // they hold six curves each instead of seven.
            CD = new RSCurveDiagDef(Xlator.XI("eab7fdb6-5329-49b7-94e1-550d75854f80", "Mätdata jmf. simulering"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            CD.ListDefs.Add(new RSChannelCurveDef(mTop, false));
            CD.ListDefs.Add(new RSChannelCurveDef(mTop, true));
            CD.ListDefs.Add(new RSChannelCurveDef(mMid, false));
            CD.ListDefs.Add(new RSChannelCurveDef(mMid, true));
            CD.ListDefs.Add(new RSChannelCurveDef(mBot, false));
            CD.ListDefs.Add(new RSChannelCurveDef(mBot, true));
            p.Results.AddDiagDef(CD);

            CD = new RSCurveDiagDef(Xlator.XI("3acd8994-ef4e-4ebe-a0c8-fe3761456f4b", "Mätdata jmf. simulering"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
            CD.ListDefs.Add(new RSChannelCurveDef(mTop, false));
            CD.ListDefs.Add(new RSChannelCurveDef(mTop, true));
            CD.ListDefs.Add(new RSChannelCurveDef(mMid, false));
            CD.ListDefs.Add(new RSChannelCurveDef(mMid, true));
            CD.ListDefs.Add(new RSChannelCurveDef(mBot, false));
            CD.ListDefs.Add(new RSChannelCurveDef(mBot, true));
            p.Results.AddDiagDef(CD);

            
        }


    }
}

/*
 * Fills a TELVINOProblem2D with a fixed layout of three concrete blocks: a wall below a lower
 * slab, with a young-concrete upper slab on top. Init first creates the handling objects and adds
 * them to the description lists. It then places named grid points and builds blocks from them, and
 * finds each block edge by its midpoint so it can be named and given a handling. Each handling
 * assignment is paired with a RefManager.Attach call so the handling keeps a back-reference to its
 * user. The last step registers measurement channels and the result diagram definitions that read
 * from the blocks and channels.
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
    /// Holds no state; everything Init builds is stored on the problem object passed in.
    /// </summary>
    public static class Slab05
    {
        /// <summary>
        /// Expects a problem whose Descr handling lists are empty, because later steps take items
        /// by index (ListWeather[0], ListBlockHandling[0] and [1]) instead of using the local
        /// variables. If a list already had items, those indexes would point at the older entries.
        /// </summary>
        public static void Init(TELVINOProblem2D p)
        {
            // The symmetry object is stored on the problem now, and the pairs for it are added
            // further down with m.Add once the matching bounds exist.
            TMSymmetry m = new TMSymmetry();
            p.tmSymmetry = m;

            CDCableHandling ch1 = 
                new CDCableHandling(Xlator.XI("8d831758-b84b-43fa-a5a0-9a7eea420f1a", "Kabelhantering1"));
            p.Descr.ListCableHandling.Add(ch1);

            CDHoleHandling hh1 = 
                new CDHoleHandling(Xlator.XI("6dea4260-a0e7-4393-9593-cca03a6343ac", "Rörhantering1"));
            p.Descr.ListHoleHandling.Add(hh1);
            
            // Moisture is read from p.IsMoist once, when the weather is built, and is not kept in
            // sync with later changes here.
            CDWeather w1 = 
                new CDWeather(Xlator.XI("f54aa115-fe6f-48e9-9d35-dbed3f1daede", "Vädret"), p.IsMoist);
            p.Descr.ListWeather.Add(w1);

            // The moving-boundary handling is the only handling given a TempDiff. It is attached
            // to the upper slab's MovingBound near the end of Init.
            CDBdHMoving bh1 = 
                new CDBdHMoving(Xlator.XI("80185b0f-f541-400c-8eed-c975238fe3db", "Rörlig gjutrand")); 
            bh1.TempDiff = 5;
            p.Descr.ListBoundHandling.Add(bh1);

            CDBdHBottomOldC bh2 = 
                new CDBdHBottomOldC(Xlator.XI("07bad454-d1d7-46cd-bda9-20b81689d309", "Undersida höger gammal betong"), false);
            // Every bound handling from here on is linked to the weather in two directions:
            // Weather points forward, and RefManager.Attach gives the weather a reference back to
            // the handling.
            bh2.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(bh2);
            p.Descr.ListBoundHandling.Add(bh2);

            CDBdHBottomOldC bh3 = 
                new CDBdHBottomOldC(Xlator.XI("f96514d1-ee6e-4df2-ad72-237fda6f95c1", "Undersida vänster gammal betong"), false);
            bh3.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(bh3);
            p.Descr.ListBoundHandling.Add(bh3);

            CDBdHTopYCGlatt bh4 = 
                new CDBdHTopYCGlatt(Xlator.XI("8b9cd0f7-ec1f-44a9-948d-8b1136decced", "Ovansida ung betong"), false);
            bh4.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(bh4);
            p.Descr.ListBoundHandling.Add(bh4);

            // bh5 and bh6 are the left and right wall-side handlings, and they are later
            // registered as a symmetry pair.
            CDBdHVertical bh5 = 
                new CDBdHVertical(Xlator.XI("ded769db-569a-4bdb-b787-7076a173376f", "Vänster sida gammal betong"), false);
            bh5.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(bh5);
            p.Descr.ListBoundHandling.Add(bh5);

            CDBdHVertical bh6 = 
                new CDBdHVertical(Xlator.XI("b5c5a7cb-452e-4caf-8067-6efe70a9a2df", "Höger sida gammal betong"), false);
            bh6.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(bh6);
            p.Descr.ListBoundHandling.Add(bh6);

            CDBdHTopYC bh7 = 
                new CDBdHTopYC(Xlator.XI("efe3f6b9-f51e-4bb0-823c-1c196c5fced5", "Ovansida gammal betong"), false);
            bh7.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(bh7);
            p.Descr.ListBoundHandling.Add(bh7);

            // Block handling order matters: index 0 becomes the old-concrete handling shared by
            // the wall and the lower slab, and index 1 becomes the young-concrete handling used by
            // the upper slab.
            CDBlHOldConcrete blh1 =
                new CDBlHOldConcrete(Xlator.XI("5a4c8d9b-77ba-46ab-8fd0-74bd6beb01c6", "Gammal betong"), CDSimTypeEnum.Temp);
            p.Descr.ListBlockHandling.Add(blh1);
            CDBlHYoungConcrete blh2 =
                new CDBlHYoungConcrete(Xlator.XI("a3454f47-cc7e-4248-8c03-dd254bd5e687", "Ung betong"), CDSimTypeEnum.Temp);
            p.Descr.ListBlockHandling.Add(blh2);
            
            // The size manager must be set before any AddBasePoint call, because each point is
            // given by coordinate names (x1..x4, y1..y4) that this manager resolves.
            p.Geo.SizeManager = new SGSMSlab05();
            // The points lie on a grid. p0 and p1 sit at x2 and x3 on y1. p2 through p5 run x1 to
            // x4 on y2. p6 and p7 sit at x1 and x4 on y3, and p8 and p9 at x1 and x4 on y4.
            SGPoint p0 = p.Geo.AddBasePoint("x2", "y1", p.Geo.SizeManager);
            SGPoint p1 = p.Geo.AddBasePoint("x3", "y1", p.Geo.SizeManager);
            SGPoint p2 = p.Geo.AddBasePoint("x1", "y2", p.Geo.SizeManager);
            SGPoint p3 = p.Geo.AddBasePoint("x2", "y2", p.Geo.SizeManager);
            SGPoint p4 = p.Geo.AddBasePoint("x3", "y2", p.Geo.SizeManager);
            SGPoint p5 = p.Geo.AddBasePoint("x4", "y2", p.Geo.SizeManager);
            // övre ung betong
            SGPoint p6 = p.Geo.AddBasePoint("x1", "y3", p.Geo.SizeManager);
            SGPoint p7 = p.Geo.AddBasePoint("x4", "y3", p.Geo.SizeManager);
            SGPoint p8 = p.Geo.AddBasePoint("x1", "y4", p.Geo.SizeManager);
            SGPoint p9 = p.Geo.AddBasePoint("x4", "y4", p.Geo.SizeManager);

            // The wall is the quadrilateral p0 to p1 to p4 to p3, so its top edge p3 to p4 lies on
            // the lower slab's bottom line.
            SGBlock b1 = p.AddBlock(new List<SGPoint>() { p0, p1, p4, p3 });
            b1.Name.GivenName = Xlator.XI("75419c23-7114-4f55-bd9d-380e596778e0", "Vägg");
            // BlockMapping[b1] is read straight after AddBlock, so this depends on AddBlock having
            // registered the block in the description.
            p.Descr.BlockMapping[b1].IsYoungConcrete = false;
            p.Descr.BlockMapping[b1].Handling = 
                p.Descr.ListBlockHandling[0];
            // After Handling is set, Attach gives the shared old-concrete handling a
            // back-reference to this block's mapping. Both the wall and the lower slab are
            // attached to the same object.
            p.Descr.BlockMapping[b1].Handling.RefManager.Attach(p.Descr.BlockMapping[b1]);

            // The lower slab is a six-point polygon. Using p3 and p4 as corners splits its bottom
            // line into three edges: p2 to p3, p3 to p4 (shared with the wall top), and p4 to p5.
            // That split lets the left and right undersides be found and handled on their own.
            SGBlock b2 = p.AddBlock(new List<SGPoint>() { p2, p3, p4, p5, p7, p6 });
            b2.Name.GivenName = Xlator.XI("ec52fab5-a078-47af-b1b3-f6a5be809c0e", "Undre bjälklag");
            p.Descr.BlockMapping[b2].IsYoungConcrete = false;
            p.Descr.BlockMapping[b2].Handling =
                p.Descr.ListBlockHandling[0];
            p.Descr.BlockMapping[b2].Handling.RefManager.Attach(p.Descr.BlockMapping[b2]);

            // The upper slab shares its bottom edge p6 to p7 with the top of the lower slab.
            SGBlock b3 = p.AddBlock(new List<SGPoint>() { p6, p7, p9, p8 });
            b3.Name.GivenName = Xlator.XI("7024c9c3-af19-4928-83be-cb36bd7b79e8", "Övre bjälklag");
            // Only this block is marked as young concrete, and it is the only one given
            // ListBlockHandling[1].
            p.Descr.BlockMapping[b3].IsYoungConcrete = true;
            p.Descr.BlockMapping[b3].Handling =
                p.Descr.ListBlockHandling[1];
            p.Descr.BlockMapping[b3].Handling.RefManager.Attach(p.Descr.BlockMapping[b3]);

            // The nine positioned channels form a 3 by 3 grid of named coordinates: mx1, mx2 and
            // mx3 for the left, middle and right sections, each at my1, my2 and my3. The variable
            // names follow that scheme (cvs, cvbv2, cvh with suffix 1 to 3).
            SGMeasurementChannel cvs1 = p.AddChannel("mx1", "my1", Xlator.XI("f87f3617-b8d5-4ab3-bd9e-08ce47c6dad8", "Vänstra snitt undre ung betong"));
            SGMeasurementChannel cvs2 = p.AddChannel("mx1", "my2", Xlator.XI("da4c2ca1-5bc4-495d-851d-fa5a1119893a", "Vänstra snitt mitten ung betong"));
            SGMeasurementChannel cvs3 = p.AddChannel("mx1", "my3", Xlator.XI("c599b692-350f-4bd6-bab3-9d80d27d5030", "Vänstra snitt övre ung betong"));
            SGMeasurementChannel cvbv21 = p.AddChannel("mx2", "my1", Xlator.XI("e673ca14-a133-47c1-bcc8-d18dda37c289", "Ovanför vägg mitten undre ung betong"));
            SGMeasurementChannel cvbv22 = p.AddChannel("mx2", "my2", Xlator.XI("a0ab5dd2-a4f8-4462-94be-6a34556fb505", "Ovanför vägg mitten mitten ung betong"));
            SGMeasurementChannel cvbv23 = p.AddChannel("mx2", "my3", Xlator.XI("4c158b7c-90d8-4eec-ad6f-0410962b04e1", "Ovanför vägg mitten övre ung betong"));
            SGMeasurementChannel cvh1 = p.AddChannel("mx3", "my1", Xlator.XI("1f0a49d4-755e-4c02-b6c5-dc8c25a150b9", "Högra snitt undre ung betong"));
            SGMeasurementChannel cvh2 = p.AddChannel("mx3", "my2", Xlator.XI("00d139d1-02f6-4f45-b943-e7269b875903", "Högra snitt mitten ung betong"));
            SGMeasurementChannel cvh3 = p.AddChannel("mx3", "my3", Xlator.XI("aa26dd76-0afc-4bb4-b1ed-1b63634b9fbc", "Högra snitt övre ung betong"));
            // The air channel uses the overload that takes a channel type instead of coordinates.
            // It appears only in the temperature comparison diagrams below.
            SGMeasurementChannel cvluft = p.AddChannel(SGMeasurementChannel.TypeEnum.Air, Xlator.XI("1c9cbc70-1bb1-4c7e-963e-c5b146fb5b5f", "Luft"));

            // FindBound locates an edge by a point within 0.0005 of it. The midpoint of two
            // corners is used, so (p0 + p1) / 2 lands on the wall's bottom edge. The wall bottom
            // is only renamed here, and its mapping is left as it is.
            SGBlockBound bd1 = b1.FindBound((p0 + p1) / 2, 0.0005); // Undersida av vägg
            bd1.Name.GivenName = Xlator.XI("157631f7-268c-4abc-9420-beab14a988c1", "Undersida");
            // bd1, cdbd1 and cdbd2 are reused scratch variables. Each bound must be fully
            // configured before the next FindBound overwrites bd1.
            bd1 = b1.FindBound((p0 + p3) / 2, 0.0005); // Vänster sida av vägg
            bd1.Name.GivenName = Xlator.XI("64e675f4-2f93-48ce-8647-199e24a4e110", "Vänster sida");
            // Each configured bound takes the same three steps: BoundType NORMAL, a Handling, and
            // an Attach so the handling can reach the bound mapping.
            CDBlockBound cdbd1 = p.Descr.BlockMapping[b1].BoundMapping[bd1];
            cdbd1.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cdbd1.Handling = bh5;
            bh5.RefManager.Attach(cdbd1);
            bd1 = b1.FindBound((p1 + p4) / 2, 0.0005); // Höger sida av vägg
            bd1.Name.GivenName = Xlator.XI("e96a0eca-681e-4bf1-bb52-7da4aff745c4", "Höger sida");
            CDBlockBound cdbd2 = p.Descr.BlockMapping[b1].BoundMapping[bd1];
            cdbd2.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cdbd2.Handling = bh6;
            bh6.RefManager.Attach(cdbd2);
            // Registers the right wall side against the pair bh5 (left) and bh6 (right), tying the
            // two wall-side handlings together in the symmetry object.
            m.Add(cdbd2, bh5, bh6); // Symmetrisnitt
            
            // The cut edges of both slabs, at x1 and x4, are only renamed, and no handling is
            // assigned to them here.
            bd1 = b2.FindBound((p2 + p6) / 2, 0.0005); // Vänster snitt av undre bjälklag
            bd1.Name.GivenName = Xlator.XI("150ccb03-df27-4dab-9e6c-ed17a40eaeb0", "Vänster snitt");

            bd1 = b2.FindBound((p5 + p7) / 2, 0.0005); // Höger snitt av undre bjälklag
            bd1.Name.GivenName = Xlator.XI("56cd18d3-3540-4280-81ad-dd542216ebaf", "Höger snitt");

            // The midpoint of p2 and p3 lies on the left part of the split bottom line, not on the
            // p3 to p4 edge shared with the wall, so only the exposed left underside is found.
            bd1 = b2.FindBound((p2 + p3) / 2, 0.0005); // Undersida vänster av undre bjälklag
            bd1.Name.GivenName = Xlator.XI("a2330fae-2608-4abf-b899-d64c5d32a659", "Undersida vänster");
            cdbd1 = p.Descr.BlockMapping[b2].BoundMapping[bd1];
            cdbd1.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cdbd1.Handling = bh3;
            bh3.RefManager.Attach(cdbd1);

            bd1 = b2.FindBound((p4 + p5) / 2, 0.0005); // Undersida höger av undre bjälklag
            bd1.Name.GivenName = Xlator.XI("9bc6c383-8985-4f4e-acbd-c1a816e0433c", "Undersida höger");
            cdbd2 = p.Descr.BlockMapping[b2].BoundMapping[bd1];
            cdbd2.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cdbd2.Handling = bh2;
            bh2.RefManager.Attach(cdbd2);
            // Second symmetry pair: the right underside bound, with bh3 for the left underside and
            // bh2 for the right. This mirrors how the wall sides were paired.
            m.Add(cdbd2, bh3, bh2); // Symmetrisnitt

            // This is the lower slab's top edge, the one shared with the upper slab. It gets the
            // old-concrete top handling bh7.
            bd1 = b2.FindBound((p6 + p7) / 2, 0.0005); // Ovansida av undre bjälklag
            bd1.Name.GivenName = Xlator.XI("2a61819e-52f8-4101-9989-cbbcc6c43846", "Ovansida");
            cdbd1 = p.Descr.BlockMapping[b2].BoundMapping[bd1];
            cdbd1.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cdbd1.Handling = bh7;
            bh7.RefManager.Attach(cdbd1);

            bd1 = b3.FindBound((p6 + p8) / 2, 0.0005); // Vänster snitt av övre bjälklag
            bd1.Name.GivenName = Xlator.XI("47ed9426-8069-457f-b67e-0a2ec5027cc6", "Vänster snitt");

            bd1 = b3.FindBound((p7 + p9) / 2, 0.0005); // Höger snitt av övre bjälklag
            bd1.Name.GivenName = Xlator.XI("89d403b5-44b7-4384-baae-86cef15ca173", "Höger snitt");

            // The upper slab's top edge takes two handlings: bh4 through its bound mapping, and
            // bh1 through the block mapping's MovingBound.
            bd1 = b3.FindBound((p8 + p9) / 2, 0.0005); // Ovansida av övre bjälklag
            bd1.Name.GivenName = Xlator.XI("35b9d06d-311e-4f59-9e17-f09f0a2311ca", "Ovansida ung betong");
            cdbd1 = p.Descr.BlockMapping[b3].BoundMapping[bd1];
            cdbd1.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cdbd1.Handling = bh4;
            bh4.RefManager.Attach(cdbd1);
            p.Descr.BlockMapping[b3].MovingBound.Handling = bh1;
            bh1.RefManager.Attach(p.Descr.BlockMapping[b3].MovingBound);

            // These calls run after every block, bound and handling is set, so they work on the
            // finished description. Mesh size analysis comes last and receives the description
            // directly.
            p.Descr.RecalcFilling();
            p.Descr.CheckBoundVisibility(false);
            p.MeshSize.Analyze(p.Descr);
            // The general diagrams come first: mesh, event list, and the two map diagrams. These
            // take no block or channel arguments.
            p.Results.AddDiagDef(new RSMeshDiagDef());
            p.Results.AddDiagDef(new RSEventListDef());
            p.Results.AddDiagDef(new RSEarlyFreezingMapDef());
            p.Results.AddDiagDef(new RSTMaxExceededMapDef());
            // There are three animated colour maps, one each for Temperature, Maturity and
            // Strength, all drawn from the Heat computation.
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("a05f61f3-8618-4f9f-a05c-a40c1cccf0d3", "Animerad färgkarta"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat));
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("ad528139-4ff6-420b-a5ce-90b5f3346ea1", "Animerad färgkarta"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat));
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("64632d15-06d4-4036-84ff-b070ce90730f", "Animerad färgkarta"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat));

            // The temperature min/max/average diagram holds six curves: Min, Max and Ave for the
            // upper slab b3, then the same three for the lower slab b2. The wall b1 has no curves.
            RSCurveDiagDef curvedef = new RSCurveDiagDef(Xlator.XI("c6c3a4f5-15f5-4c4d-abb5-ed52b27e10d7", "Blockens min/max/medel"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            curvedef.ListDefs.Add(new RSBlockCurveDef(b3, RSMinMaxAveEnum.Min));
            curvedef.ListDefs.Add(new RSBlockCurveDef(b3, RSMinMaxAveEnum.Max));
            curvedef.ListDefs.Add(new RSBlockCurveDef(b3, RSMinMaxAveEnum.Ave));
            curvedef.ListDefs.Add(new RSBlockCurveDef(b2, RSMinMaxAveEnum.Min));
            curvedef.ListDefs.Add(new RSBlockCurveDef(b2, RSMinMaxAveEnum.Max));
            curvedef.ListDefs.Add(new RSBlockCurveDef(b2, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(curvedef);
            // The maturity and strength versions hold only the three b3 curves, so the lower slab
            // appears in the temperature block diagram alone.
            curvedef = new RSCurveDiagDef(Xlator.XI("49dc8df8-df07-4805-9988-b0184ea75102", "Blockens min/max/medel"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            curvedef.ListDefs.Add(new RSBlockCurveDef(b3, RSMinMaxAveEnum.Min));
            curvedef.ListDefs.Add(new RSBlockCurveDef(b3, RSMinMaxAveEnum.Max));
            curvedef.ListDefs.Add(new RSBlockCurveDef(b3, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(curvedef);
            curvedef = new RSCurveDiagDef(Xlator.XI("d35c2519-5dc2-4215-bac8-3c946be075fc", "Blockens min/max/medel"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
            curvedef.ListDefs.Add(new RSBlockCurveDef(b3, RSMinMaxAveEnum.Min));
            curvedef.ListDefs.Add(new RSBlockCurveDef(b3, RSMinMaxAveEnum.Max));
            curvedef.ListDefs.Add(new RSBlockCurveDef(b3, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(curvedef);
            // The comparison diagrams come in groups of three sections (left, above wall, right)
            // for each of Temperature, Maturity and Strength, giving nine in all.
            curvedef = new RSCurveDiagDef(Xlator.XI("ef8c6347-cf3d-414d-857a-b48a88044d2f", "Mätdata jmf. simulering vänster snitt"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            // Each channel is added twice, once with false and once with true, so every position
            // has two curves in the same diagram.
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvs1, false));
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvs1, true));
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvs2, false));
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvs2, true));
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvs3, false));
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvs3, true));
            // In temperature diagrams the air channel is added once, with false, after the three
            // position pairs, for seven curves per diagram.
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvluft, false));
            p.Results.AddDiagDef(curvedef);
            curvedef = new RSCurveDiagDef(Xlator.XI("9a39f1c8-4def-49ef-8b26-1b535c97f932", "Mätdata jmf. simulering ovanför vägg"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvbv21, false));
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvbv21, true));
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvbv22, false));
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvbv22, true));
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvbv23, false));
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvbv23, true));
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvluft, false));
            p.Results.AddDiagDef(curvedef);
            curvedef = new RSCurveDiagDef(Xlator.XI("7c68d3fd-3ca2-4d4a-9d38-8ab0fb31c807", "Mätdata jmf. simulering höger snitt"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvh1, false));
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvh1, true));
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvh2, false));
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvh2, true));
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvh3, false));
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvh3, true));
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvluft, false));
            p.Results.AddDiagDef(curvedef);
            // The maturity comparison diagrams repeat the temperature ones without the air
            // channel, leaving six curves each.
            curvedef = new RSCurveDiagDef(Xlator.XI("90a179fd-4cc2-4fd8-bac4-035eb1d8685d", "Mätdata jmf. simulering vänster snitt"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvs1, false));
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvs1, true));
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvs2, false));
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvs2, true));
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvs3, false));
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvs3, true));
            p.Results.AddDiagDef(curvedef);
            curvedef = new RSCurveDiagDef(Xlator.XI("8d029fbf-b1b4-4be2-997f-dfc447e25366", "Mätdata jmf. simulering ovanför vägg"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvbv21, false));
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvbv21, true));
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvbv22, false));
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvbv22, true));
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvbv23, false));
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvbv23, true));
            p.Results.AddDiagDef(curvedef);
            curvedef = new RSCurveDiagDef(Xlator.XI("0e7302e2-121a-4312-b1ab-44d1e89a5bfa", "Mätdata jmf. simulering höger snitt"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvh1, false));
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvh1, true));
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvh2, false));
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvh2, true));
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvh3, false));
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvh3, true));
            p.Results.AddDiagDef(curvedef);
            // The strength comparison diagrams follow the same six-curve pattern as the maturity
            // ones.
            curvedef = new RSCurveDiagDef(Xlator.XI("eb3138be-9cf0-4c75-8d5f-b4b877af7905", "Mätdata jmf. simulering vänster snitt"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvs1, false));
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvs1, true));
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvs2, false));
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvs2, true));
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvs3, false));
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvs3, true));
            p.Results.AddDiagDef(curvedef);
            curvedef = new RSCurveDiagDef(Xlator.XI("70f67223-c7f1-47c7-93c3-ce8af4dc8bc1", "Mätdata jmf. simulering ovanför vägg"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvbv21, false));
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvbv21, true));
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvbv22, false));
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvbv22, true));
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvbv23, false));
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvbv23, true));
            p.Results.AddDiagDef(curvedef);
            curvedef = new RSCurveDiagDef(Xlator.XI("671639dd-6ef3-4234-8afb-fcb97b3cc025", "Mätdata jmf. simulering höger snitt"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvh1, false));
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvh1, true));
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvh2, false));
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvh2, true));
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvh3, false));
            curvedef.ListDefs.Add(new RSChannelCurveDef(cvh3, true));
            p.Results.AddDiagDef(curvedef);
        }
    }
}

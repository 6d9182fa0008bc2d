/*
 * Sets up a complete two-dimensional casting problem on a TELVINOProblem2D: an old-concrete wall
 * block, two old-concrete slab blocks beside its top, and a young-concrete block cast over all
 * three. Block, boundary, cable, hole and weather handlings are created first and stored in
 * p.Descr lists. Base points from an SGSMSlab08 size manager then define the four block polygons,
 * and measurement channels are added. Selected block edges are found by their midpoints and linked
 * in both directions to a handling, and two of them are also registered with a TMSymmetry. The
 * description is then recalculated and the mesh analyzed, and result diagram definitions come
 * last. Handlings must exist before anything refers to them, and several lists are read back by
 * index, so the order of additions matters.
 */
using System;
using System.Collections.Generic;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.StructureGeometry;

namespace TELVINO.ConTeSt.Problem
{
    /// <summary>
    /// Holds a single entry point and keeps no state of its own, so every piece of the problem is
    /// written into the TELVINOProblem2D passed to Init.
    /// </summary>
    public static class Slab08
    {
        /// <summary>
        /// Fills p in place and returns nothing: it only appends to and indexes into p's Descr,
        /// Geo, MeshSize and Results. The fixed indexes [0], [1] and [2] used below assume
        /// ListWeather and ListBlockHandling held nothing before this call.
        /// </summary>
        public static void Init(TELVINOProblem2D p)
        {
            // The symmetry object is stored on p right away and filled further down by two
            // tmSym.Add calls. Each call pairs a right-hand bound with the handling of its
            // left-hand counterpart and with its own handling.
            TMSymmetry tmSym = new TMSymmetry();
            p.tmSymmetry = tmSym;
            // The cable and hole handlings are each added once, built only from a label.
            p.Descr.ListCableHandling.Add(new CDCableHandling(Xlator.XI("c7956a6f-7e49-419d-9c83-f348b016aff4","Kabelhantering1")));
            p.Descr.ListHoleHandling.Add(new CDHoleHandling(Xlator.XI("121e8d19-15d6-4072-bef0-c0bc79f6de98","Rörhantering1")));
            // The weather takes p.IsMoist at construction, so that flag must be set on p before
            // Init runs. This entry becomes ListWeather[0], which every boundary handling below
            // except bdhMoving is tied to.
            p.Descr.ListWeather.Add(new CDWeather(Xlator.XI("2da52227-2411-4af2-ba30-f0f60b598ea4","Vädret"), p.IsMoist));

            // Environment:

            var bdhMoving = new CDBdHMoving(Xlator.XI("bca47c4f-017a-477b-ac6b-87182d7f3835", "Rörlig gjutrand")) { TempDiff = 5 };
            // Unlike the other boundary handlings, bdhMoving gets no weather; its only setting is
            // TempDiff = 5. It is attached to the young block's moving bound near the end.
            p.Descr.ListBoundHandling.Add(bdhMoving);

            // Each weather-dependent boundary handling goes through the same three steps. Weather
            // is set to ListWeather[0], the handling is attached to that weather's RefManager so
            // the weather holds a back-reference to it, and the handling is added to
            // ListBoundHandling. bdhBottomOC ends up on the right slab's bottom and bdhBottomYC on
            // the left slab's bottom.
            var bdhBottomOC = new CDBdHBottom(Xlator.XI("5ad25d52-5e55-428a-bee1-8810b5de94da", "Undersida höger gammal betong"), false) { Weather = p.Descr.ListWeather[0] };
            p.Descr.ListWeather[0].RefManager.Attach(bdhBottomOC);
            p.Descr.ListBoundHandling.Add(bdhBottomOC);

            var bdhBottomYC = new CDBdHBottom(Xlator.XI("09b75c50-9a94-4df6-8b7a-b5b8fd276c5d", "Undersida vänster gammal betong"), false) { Weather = p.Descr.ListWeather[0] };
            p.Descr.ListWeather[0].RefManager.Attach(bdhBottomYC);
            p.Descr.ListBoundHandling.Add(bdhBottomYC);

            // bdhTopYCGlatt is later given to just one bound, the top edge of the young block bYC.
            var bdhTopYCGlatt = new CDBdHTopYCGlatt(Xlator.XI("3781def0-9404-40d4-a8e4-d75cb6c615e6", "Ovansida ung betong"), false) { Weather = p.Descr.ListWeather[0] };
            p.Descr.ListWeather[0].RefManager.Attach(bdhTopYCGlatt);
            p.Descr.ListBoundHandling.Add(bdhTopYCGlatt);
            
            var bdhVerticalYCL = new CDBdHVertical(Xlator.XI("1d6814ea-75fd-4a42-b30a-e9cb88a36081", "Vänster sida gammal betong"), false) { Weather = p.Descr.ListWeather[0] };
            p.Descr.ListWeather[0].RefManager.Attach(bdhVerticalYCL);
            p.Descr.ListBoundHandling.Add(bdhVerticalYCL);

            var bdhVerticalYCR = new CDBdHVertical(Xlator.XI("57887be0-9ff8-4139-9ceb-608b4a6cf279", "Höger sida gammal betong"), false) { Weather = p.Descr.ListWeather[0] };
            p.Descr.ListWeather[0].RefManager.Attach(bdhVerticalYCR);
            p.Descr.ListBoundHandling.Add(bdhVerticalYCR);

            // bdhTopOC is shared by five bounds below: the wall top, the left slab's right side
            // and top, and the right slab's left side and top.
            var bdhTopOC = new CDBdHTopYC(Xlator.XI("17efe012-5824-47b7-9cbc-72c73e4b0481", "Ovansida gammal betong"), false) { Weather = p.Descr.ListWeather[0] };
            p.Descr.ListWeather[0].RefManager.Attach(bdhTopOC);
            p.Descr.ListBoundHandling.Add(bdhTopOC);

            // Block handlings are read back by position. Index 0 is the wall's, index 1 is shared
            // by both slab blocks and index 2 is the young concrete's, so inserting or reordering
            // entries here changes which block gets which handling.
            p.Descr.ListBlockHandling.Add(new CDBlHOldConcrete(Xlator.XI("f048612e-3328-45b8-a4e9-650b39cf5c1b", "Gammal betong vägg"), CDSimTypeEnum.Temp));
            p.Descr.ListBlockHandling.Add(new CDBlHOldConcrete(Xlator.XI("ddce9eaa-1c24-4c01-83fa-9c6eb7eeb4c5","Gammal betong plattbärlag"), CDSimTypeEnum.Temp));
            p.Descr.ListBlockHandling.Add(new CDBlHYoungConcrete(Xlator.XI("b8fe2268-285f-4cd7-9de5-61786e40f12e", "Ung betong"), CDSimTypeEnum.Temp));
           

            // Geometry:
            p.Geo.SizeManager = new SGSMSlab08();
            // SizeManager must be set before the first AddBasePoint, because each point is created
            // from an x name and a y name together with that manager.
            SGPoint px2y1 = p.Geo.AddBasePoint("x2", "y1", p.Geo.SizeManager);

            SGPoint px3y1 = p.Geo.AddBasePoint("x3", "y1", p.Geo.SizeManager);

            SGPoint px1y2 = p.Geo.AddBasePoint("x1", "y2", p.Geo.SizeManager);
            SGPoint px2y2 = p.Geo.AddBasePoint("x2", "y2", p.Geo.SizeManager);
            // The wall polygon splits its top edge at x3s and x2s, which gives the short edge from
            // px2sy2 to px3sy2 that the young block's outline also uses.
            SGPoint px2sy2 = p.Geo.AddBasePoint("x2s", "y2", p.Geo.SizeManager);
            SGPoint px3sy2 = p.Geo.AddBasePoint("x3s", "y2", p.Geo.SizeManager);
            SGPoint px3y2 = p.Geo.AddBasePoint("x3", "y2", p.Geo.SizeManager);
            SGPoint px4y2 = p.Geo.AddBasePoint("x4", "y2", p.Geo.SizeManager);

            SGPoint px1y2s = p.Geo.AddBasePoint("x1", "y2s", p.Geo.SizeManager);
            // px2y2s is built from x2s and y2s, and px3y2s from x3s and y2s. The polygons and
            // bound lookups below use them as those corners.
            SGPoint px2y2s = p.Geo.AddBasePoint("x2s", "y2s", p.Geo.SizeManager);
            SGPoint px3y2s = p.Geo.AddBasePoint("x3s", "y2s", p.Geo.SizeManager);
            SGPoint px4y2s = p.Geo.AddBasePoint("x4", "y2s", p.Geo.SizeManager);

            SGPoint px1y3 = p.Geo.AddBasePoint("x1", "y3", p.Geo.SizeManager);
            SGPoint px4y3 = p.Geo.AddBasePoint("x4", "y3", p.Geo.SizeManager);

            // Each polygon lists its corners in order around the block. Neighbouring blocks reuse
            // the same SGPoint objects, so shared edges, such as the wall top from px2sy2 to
            // px3sy2, coincide exactly in bVag and bYC.
            SGBlock bVag = p.AddBlock(new List<SGPoint>(new SGPoint[] { px2y1, px3y1, px3y2, px3sy2, px2sy2, px2y2 }));
            bVag.Name.GivenName = Xlator.XI("7191dc4b-69a8-4fc1-836e-0f0f03443eff","Vägg");
            // BlockMapping is indexed right after AddBlock, so the code relies on AddBlock
            // creating the block's mapping entry. Each block then gets its young-concrete flag, a
            // handling taken from ListBlockHandling by index, and an Attach so the handling's
            // RefManager holds the mapping.
            p.Descr.BlockMapping[bVag].IsYoungConcrete = false;
            p.Descr.BlockMapping[bVag].Handling = p.Descr.ListBlockHandling[0];
            p.Descr.BlockMapping[bVag].Handling.RefManager.Attach(p.Descr.BlockMapping[bVag]);

            // bPlattL has five corners: along y2 from x1 to x2, on through px2sy2, up to (x2s,
            // y2s), and back along y2s to x1.
            SGBlock bPlattL = p.AddBlock(new List<SGPoint>(new SGPoint[] { px1y2, px2y2, px2sy2, px2y2s, px1y2s }));
            bPlattL.Name.GivenName = Xlator.XI("22e186fd-ccfe-40cb-a753-50ee9b151812","Vänstra plattbärlag");
            p.Descr.BlockMapping[bPlattL].IsYoungConcrete = false;
            p.Descr.BlockMapping[bPlattL].Handling = p.Descr.ListBlockHandling[1];
            p.Descr.BlockMapping[bPlattL].Handling.RefManager.Attach(p.Descr.BlockMapping[bPlattL]);

            // bPlattR is built the same way on the right with five corners, and it takes the same
            // slab handling at index 1.
            SGBlock bPlattR = p.AddBlock(new List<SGPoint>(new SGPoint[] { px3sy2, px3y2, px4y2, px4y2s, px3y2s }));
            bPlattR.Name.GivenName = Xlator.XI("1ed4bc02-d0cd-4095-965a-a58e32554561","Högra plattbärlag");
            p.Descr.BlockMapping[bPlattR].IsYoungConcrete = false;
            p.Descr.BlockMapping[bPlattR].Handling = p.Descr.ListBlockHandling[1];
            p.Descr.BlockMapping[bPlattR].Handling.RefManager.Attach(p.Descr.BlockMapping[bPlattR]);

            // bYC's eight corners run along both slab tops at y2s. Between x2s and x3s the outline
            // steps to y2 over the wall's top edge, and it closes along the full-width top at y3,
            // so it borders all three old-concrete blocks.
            SGBlock bYC = p.AddBlock(new List<SGPoint>(new SGPoint[] { px1y2s, px2y2s, px2sy2, px3sy2, px3y2s, px4y2s, px4y3, px1y3 }));
            bYC.Name.GivenName = Xlator.XI("3338628f-9df8-44cd-a0bd-5c59aa562364","Pågjutning");
            // Only bYC is flagged IsYoungConcrete and uses index 2, and it is also the only block
            // given maturity and strength curves below.
            p.Descr.BlockMapping[bYC].IsYoungConcrete = true;
            p.Descr.BlockMapping[bYC].Handling = p.Descr.ListBlockHandling[2];
            p.Descr.BlockMapping[bYC].Handling.RefManager.Attach(p.Descr.BlockMapping[bYC]);

            // Result channels:
            var cxmx1ymy3 = p.AddChannel("mx1", "my3", Xlator.XI("78c4d4d6-0c6f-4ea8-befb-ee5a4bef9274","Vänstra snitt undre ung betong"));
            // Each channel is placed by a pair of named measurement coordinates, and the returned
            // object is what the curve definitions refer to. mx1, mx3 and mx5 each carry three
            // heights, while mx2 and mx4 have one each, at my1.
            var cxmx1ymy4 = p.AddChannel("mx1", "my4", Xlator.XI("5be78bee-aeba-4c45-a8c6-7d234ffb9cf2","Vänstra snitt mitten ung betong"));
            var cxmx1ymy5 = p.AddChannel("mx1", "my5", Xlator.XI("ab649701-9e98-4b30-8075-cb8261513f94","Vänstra snitt övre ung betong"));
            var cxmx2ymy1 = p.AddChannel("mx2", "my1", Xlator.XI("20b9c746-95ca-4587-b006-5fc7f5ddfaf9","Ovanför vägg vänster hörn ung betong"));
            var cxmx3ymy2 = p.AddChannel("mx3", "my2", Xlator.XI("0ac679df-6bd8-40eb-a63b-a2dae3ea67c5","Ovanför vägg mitten undre ung betong"));
            var cxmx3ymy4 = p.AddChannel("mx3", "my4", Xlator.XI("72773f26-daa8-4465-a51b-daad2ea128e7","Ovanför vägg mitten mitten ung betong"));
            var cxmx3ymy5 = p.AddChannel("mx3", "my5", Xlator.XI("2311d0d8-f90c-4016-a5aa-d9cb0748b395","Ovanför vägg mitten övre ung betong"));
            var cxmx4ymy1 = p.AddChannel("mx4", "my1", Xlator.XI("14de2b5c-8a9d-4115-a518-358bb6affc5c","Ovanför vägg höger hörn ung betong"));
            var cxmx5ymy3 = p.AddChannel("mx5", "my3", Xlator.XI("e985b251-6538-4505-8c40-02925fcab61b","Högra snitt undre ung betong"));
            var cxmx5ymy4 = p.AddChannel("mx5", "my4", Xlator.XI("8d8903f5-d0a1-4f15-bec9-c3281151385a","Högra snitt mitten ung betong"));
            var cxmx5ymy5 = p.AddChannel("mx5", "my5", Xlator.XI("fd47a9e3-d4d3-4207-b186-4a4aa5695075","Högra snitt övre ung betong"));
            // The air channel is created from a type instead of coordinates. It appears as an
            // extra curve only in the three temperature comparison diagrams.
            var caym = p.AddChannel(SGMeasurementChannel.TypeEnum.Air, Xlator.XI("81fca059-431f-4c42-ac17-8fb099a18361","Luft"));

            // Find and name bounds:
            SGBlockBound b = bVag.FindBound((px2y1 + px3y1) / 2, 0.0005);
            // Each edge is picked by the midpoint of its two end corners with a tolerance of
            // 0.0005; here (px2y1 + px3y1) / 2 lies on the wall's bottom. This bound, like the cut
            // edges of the slabs and of bYC, is only named and gets no BoundType or Handling in
            // this method.
            b.Name.GivenName = Xlator.XI("c161bd32-782c-4897-acc4-10ede9322b40","Undersida");

            b = bVag.FindBound((px2y1 + px2y2) / 2, 0.0005);
            b.Name.GivenName = Xlator.XI("de017883-fd14-436e-b504-5cdd99ab113e","Vänster sida");
            // BoundMapping[b] gives the description record of this edge. It is set to NORMAL,
            // given its handling, and attached to that handling's RefManager: the same two-way
            // link used for blocks.
            var bHVert = p.Descr.BlockMapping[bVag].BoundMapping[b];
            bHVert.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bHVert.Handling = bdhVerticalYCL;
            // bHVert carries bdhVerticalYCL, which the tmSym registration for the right side
            // refers to.
            bdhVerticalYCL.RefManager.Attach(bHVert);

            b = bVag.FindBound((px3y1 + px3y2) / 2, 0.0005);
            b.Name.GivenName = Xlator.XI("e555bd21-12f7-46c3-856f-5d97f23e29eb","Höger sida");
            var bHVert2 = p.Descr.BlockMapping[bVag].BoundMapping[b];
            bHVert2.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bHVert2.Handling = bdhVerticalYCR;
            bdhVerticalYCR.RefManager.Attach(bHVert2);
            // The right side is registered with tmSym only after it has its own handling, together
            // with bdhVerticalYCL from the wall's left side and its own bdhVerticalYCR.
            tmSym.Add(bHVert2, bdhVerticalYCL, bdhVerticalYCR);

            // The wall top edge from px2sy2 to px3sy2 is also part of bYC's outline. Here it is
            // taken from bVag and given bdhTopOC.
            b = bVag.FindBound((px2sy2 + px3sy2) / 2, 0.0005);
            b.Name.GivenName = Xlator.XI("801aeb36-97bc-4f53-b9df-4e3a9a2e3c5d","Ovansida");
            var bHTop = p.Descr.BlockMapping[bVag].BoundMapping[b];
            bHTop.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bHTop.Handling = bdhTopOC;
            bdhTopOC.RefManager.Attach(bHTop);

            // The slab's outer left edge at x1 is only named.
            b = bPlattL.FindBound((px1y2 + px1y2s) / 2, 0.0005);
            b.Name.GivenName = Xlator.XI("39f298de-ef86-4bed-9c17-04e4db2e05ff","Vänster snitt");

            // bPlattL's right side runs from px2sy2 to (x2s, y2s) and borders bYC. It gets
            // bdhTopOC, the same handling as the slab tops.
            b = bPlattL.FindBound((px2sy2 + px2y2s) / 2, 0.0005);
            b.Name.GivenName = Xlator.XI("df8d1d20-8597-4865-aeec-dafa04c253b3","Höger sida");
            var bHVertPl = p.Descr.BlockMapping[bPlattL].BoundMapping[b];
            bHVertPl.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bHVertPl.Handling = bdhTopOC;
            bdhTopOC.RefManager.Attach(bHVertPl);

            // The left slab's bottom gets bdhBottomYC, which is later passed to tmSym as the left
            // counterpart of the right slab's bottom.
            b = bPlattL.FindBound((px1y2 + px2y2) / 2, 0.0005);
            b.Name.GivenName = Xlator.XI("b5799410-c96d-4599-b9ae-5563a94213f8","Undersida");
            var bHButtom = p.Descr.BlockMapping[bPlattL].BoundMapping[b];
            bHButtom.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bHButtom.Handling = bdhBottomYC;
            bdhBottomYC.RefManager.Attach(bHButtom);

            b = bPlattL.FindBound((px1y2s + px2y2s) / 2, 0.0005);
            b.Name.GivenName = Xlator.XI("7141cc31-8b5e-445f-b560-70abc0f41495","Ovansida");
            var bHTopPl = p.Descr.BlockMapping[bPlattL].BoundMapping[b];
            bHTopPl.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bHTopPl.Handling = bdhTopOC;
            bdhTopOC.RefManager.Attach(bHTopPl);

            // bPlattR's left side, from px3sy2 to (x3s, y2s), also borders bYC and likewise gets
            // bdhTopOC.
            b = bPlattR.FindBound((px3sy2 + px3y2s) / 2, 0.0005);
            b.Name.GivenName = Xlator.XI("95526990-362b-4dc8-85ac-0b687bea52c4","Vänster sida");
            var bHVertPr = p.Descr.BlockMapping[bPlattR].BoundMapping[b];
            bHVertPr.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bHVertPr.Handling = bdhTopOC;
            bdhTopOC.RefManager.Attach(bHVertPr);

            // The slab's outer right edge at x4 is only named.
            b = bPlattR.FindBound((px4y2 + px4y2s) / 2, 0.0005);
            b.Name.GivenName = Xlator.XI("fdf873f7-4f9c-4633-b216-3fbb19e23b69","Höger snitt");

            b = bPlattR.FindBound((px3y2 + px4y2) / 2, 0.0005);
            b.Name.GivenName = Xlator.XI("6deb476b-62d7-4c6c-b7be-24d06ad98661","Undersida");
            var bHButtom2 = p.Descr.BlockMapping[bPlattR].BoundMapping[b];
            bHButtom2.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bHButtom2.Handling = bdhBottomOC;
            bdhBottomOC.RefManager.Attach(bHButtom2);
            // This uses the same argument order as the vertical pair: the bound on the right, the
            // handling of its left counterpart, then its own handling.
            tmSym.Add(bHButtom2, bdhBottomYC, bdhBottomOC);

            b = bPlattR.FindBound((px3y2s + px4y2s) / 2, 0.0005);
            b.Name.GivenName = Xlator.XI("807bdf3f-c6db-4091-bfb7-cfb6eba5cb83","Ovansida");
            var bHTopPr = p.Descr.BlockMapping[bPlattR].BoundMapping[b];
            bHTopPr.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bHTopPr.Handling = bdhTopOC;
            bdhTopOC.RefManager.Attach(bHTopPr);

            // bYC's two cut edges at x1 and x4 are only named, like the slab cut edges below them.
            b = bYC.FindBound((px1y2s + px1y3) / 2, 0.0005);
            b.Name.GivenName = Xlator.XI("c2a2aff3-bf1b-4815-b074-a0b539f841ff","Vänster snitt");

            b = bYC.FindBound((px4y2s + px4y3) / 2, 0.0005);
            b.Name.GivenName = Xlator.XI("4d7af05a-4dc9-4902-8c0c-62c4dbf5c1f0","Höger snitt");

            // The full-width top edge from px1y3 to px4y3 is the only bound given bdhTopYCGlatt.
            b = bYC.FindBound((px1y3 + px4y3) / 2, 0.0005);
            b.Name.GivenName = Xlator.XI("304b2075-076d-4877-ba06-f3891ae3c782","Ovansida ung betong");
            var bHTopYC = p.Descr.BlockMapping[bYC].BoundMapping[b];
            bHTopYC.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bHTopYC.Handling = bdhTopYCGlatt;
            bdhTopYCGlatt.RefManager.Attach(bHTopYC);

            // Moving bound:
            p.Descr.BlockMapping[bYC].MovingBound.Handling = bdhMoving;
            // The moving bound belongs to bYC's mapping rather than being a found edge, so no
            // FindBound is needed. It gets bdhMoving and the same back-link through RefManager.
            bdhMoving.RefManager.Attach(p.Descr.BlockMapping[bYC].MovingBound);

            // Initiate
            p.Descr.RecalcFilling();
            p.Descr.CheckBoundVisibility(false);

            // The mesh size analysis receives p.Descr once filling and bound visibility have been
            // recalculated.
            p.MeshSize.Analyze(p.Descr);

            // The first four diagram definitions take no block, channel or value type.
            p.Results.AddDiagDef(new RSMeshDiagDef());
            p.Results.AddDiagDef(new RSEventListDef());
            p.Results.AddDiagDef(new RSEarlyFreezingMapDef());
            p.Results.AddDiagDef(new RSTMaxExceededMapDef());
            // The three animated colour maps differ only in the first string passed to Xlator.XI
            // and in the value type: temperature, maturity and strength, all from the heat
            // computation.
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("f07f4cf8-a69e-49a0-9b49-062f946fd668","Animerad färgkarta"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat));
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("fc18455a-98b1-48ae-955f-b413d4dd50cc","Animerad färgkarta"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat));
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("fa7bebf1-23b4-4e23-939f-ec0bdff87879","Animerad färgkarta"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat));
            
            // Blocks:
            RSCurveDiagDef ctDef = new RSCurveDiagDef(Xlator.XI("fcb9b5ef-dfae-451e-b414-45eebee988d6","Blockens min/max/medel"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            // The temperature block diagram covers all four blocks with a min, max and average
            // curve for each, giving twelve curves.
            ctDef.ListDefs.Add(new RSBlockCurveDef(bYC, RSMinMaxAveEnum.Min));
            ctDef.ListDefs.Add(new RSBlockCurveDef(bYC, RSMinMaxAveEnum.Max));
            ctDef.ListDefs.Add(new RSBlockCurveDef(bYC, RSMinMaxAveEnum.Ave));
            ctDef.ListDefs.Add(new RSBlockCurveDef(bPlattL, RSMinMaxAveEnum.Min));
            ctDef.ListDefs.Add(new RSBlockCurveDef(bPlattL, RSMinMaxAveEnum.Max));
            ctDef.ListDefs.Add(new RSBlockCurveDef(bPlattL, RSMinMaxAveEnum.Ave));
            ctDef.ListDefs.Add(new RSBlockCurveDef(bPlattR, RSMinMaxAveEnum.Min));
            ctDef.ListDefs.Add(new RSBlockCurveDef(bPlattR, RSMinMaxAveEnum.Max));
            ctDef.ListDefs.Add(new RSBlockCurveDef(bPlattR, RSMinMaxAveEnum.Ave));
            ctDef.ListDefs.Add(new RSBlockCurveDef(bVag, RSMinMaxAveEnum.Min));
            ctDef.ListDefs.Add(new RSBlockCurveDef(bVag, RSMinMaxAveEnum.Max));
            ctDef.ListDefs.Add(new RSBlockCurveDef(bVag, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(ctDef);
            
            // The maturity block diagram, and the strength one after it, contain only bYC, with
            // three curves each.
            RSCurveDiagDef csDef = new RSCurveDiagDef(Xlator.XI("ff3a032b-7783-4ca9-acad-bdcb4a7fc1d0","Blockens min/max/medel"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            csDef.ListDefs.Add(new RSBlockCurveDef(bYC, RSMinMaxAveEnum.Min));
            csDef.ListDefs.Add(new RSBlockCurveDef(bYC, RSMinMaxAveEnum.Max));
            csDef.ListDefs.Add(new RSBlockCurveDef(bYC, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(csDef);
            
            RSCurveDiagDef ceDef = new RSCurveDiagDef(Xlator.XI("e0016336-bd68-4e7d-a37e-d68afdbcbac0","Blockens min/max/medel"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
            ceDef.ListDefs.Add(new RSBlockCurveDef(bYC, RSMinMaxAveEnum.Min));
            ceDef.ListDefs.Add(new RSBlockCurveDef(bYC, RSMinMaxAveEnum.Max));
            ceDef.ListDefs.Add(new RSBlockCurveDef(bYC, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(ceDef);

            // Measured data:
            RSCurveDiagDef ctmxDef = new RSCurveDiagDef(Xlator.XI("14322297-bdec-44be-9697-c0fd0fdc931b","Mätdata jmf. simulering vänster snitt"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            // Each channel is added twice, once with false and once with true, so it contributes
            // two curves. The air channel is added once, with false, giving the left section 3 × 2
            // + 1 = 7 curves.
            ctmxDef.ListDefs.Add(new RSChannelCurveDef(cxmx1ymy3, false));
            ctmxDef.ListDefs.Add(new RSChannelCurveDef(cxmx1ymy3, true));
            ctmxDef.ListDefs.Add(new RSChannelCurveDef(cxmx1ymy4, false));
            ctmxDef.ListDefs.Add(new RSChannelCurveDef(cxmx1ymy4, true));
            ctmxDef.ListDefs.Add(new RSChannelCurveDef(cxmx1ymy5, false));
            ctmxDef.ListDefs.Add(new RSChannelCurveDef(cxmx1ymy5, true));
            ctmxDef.ListDefs.Add(new RSChannelCurveDef(caym, false));
            p.Results.AddDiagDef(ctmxDef);
          
            // The section above the wall uses the five channels at mx2, mx3 and mx4: 5 × 2 + 1 =
            // 11 curves.
            RSCurveDiagDef ctmx2Def = new RSCurveDiagDef(Xlator.XI("807aa837-c5ad-4ce9-ac46-98a213bffcea","Mätdata jmf. simulering ovanför vägg"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            ctmx2Def.ListDefs.Add(new RSChannelCurveDef(cxmx2ymy1, false));
            ctmx2Def.ListDefs.Add(new RSChannelCurveDef(cxmx2ymy1, true));
            ctmx2Def.ListDefs.Add(new RSChannelCurveDef(cxmx3ymy2, false));
            ctmx2Def.ListDefs.Add(new RSChannelCurveDef(cxmx3ymy2, true));
            ctmx2Def.ListDefs.Add(new RSChannelCurveDef(cxmx3ymy4, false));
            ctmx2Def.ListDefs.Add(new RSChannelCurveDef(cxmx3ymy4, true));
            ctmx2Def.ListDefs.Add(new RSChannelCurveDef(cxmx3ymy5, false));
            ctmx2Def.ListDefs.Add(new RSChannelCurveDef(cxmx3ymy5, true));
            ctmx2Def.ListDefs.Add(new RSChannelCurveDef(cxmx4ymy1, false));
            ctmx2Def.ListDefs.Add(new RSChannelCurveDef(cxmx4ymy1, true));
            ctmx2Def.ListDefs.Add(new RSChannelCurveDef(caym, false));
            p.Results.AddDiagDef(ctmx2Def);
            
            // The right section uses the three mx5 channels in the same way as the left section: 7
            // curves.
            RSCurveDiagDef ctmx3Def = new RSCurveDiagDef(Xlator.XI("5d0e4eac-5fa7-4484-af85-d31c9022707c","Mätdata jmf. simulering höger snitt"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            ctmx3Def.ListDefs.Add(new RSChannelCurveDef(cxmx5ymy3, false));
            ctmx3Def.ListDefs.Add(new RSChannelCurveDef(cxmx5ymy3, true));
            ctmx3Def.ListDefs.Add(new RSChannelCurveDef(cxmx5ymy4, false));
            ctmx3Def.ListDefs.Add(new RSChannelCurveDef(cxmx5ymy4, true));
            ctmx3Def.ListDefs.Add(new RSChannelCurveDef(cxmx5ymy5, false));
            ctmx3Def.ListDefs.Add(new RSChannelCurveDef(cxmx5ymy5, true));
            ctmx3Def.ListDefs.Add(new RSChannelCurveDef(caym, false));
            p.Results.AddDiagDef(ctmx3Def);
            
            // The maturity comparison diagrams repeat the three channel groups without the air
            // channel, giving 6, 10 and 6 curves.
            RSCurveDiagDef cdmxDef = new RSCurveDiagDef(Xlator.XI("b275686d-2e21-4c68-b6a2-c1df9cc4a110","Mätdata jmf. simulering vänster snitt"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            cdmxDef.ListDefs.Add(new RSChannelCurveDef(cxmx1ymy3, false));
            cdmxDef.ListDefs.Add(new RSChannelCurveDef(cxmx1ymy3, true));
            cdmxDef.ListDefs.Add(new RSChannelCurveDef(cxmx1ymy4, false));
            cdmxDef.ListDefs.Add(new RSChannelCurveDef(cxmx1ymy4, true));
            cdmxDef.ListDefs.Add(new RSChannelCurveDef(cxmx1ymy5, false));
            cdmxDef.ListDefs.Add(new RSChannelCurveDef(cxmx1ymy5, true));
            p.Results.AddDiagDef(cdmxDef);
            
            RSCurveDiagDef cdmx2Def = new RSCurveDiagDef(Xlator.XI("bb0dadbe-5952-4300-bccb-2cd63afb1c65","Mätdata jmf. simulering ovanför vägg"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            cdmx2Def.ListDefs.Add(new RSChannelCurveDef(cxmx2ymy1, false));
            cdmx2Def.ListDefs.Add(new RSChannelCurveDef(cxmx2ymy1, true));
            cdmx2Def.ListDefs.Add(new RSChannelCurveDef(cxmx3ymy2, false));
            cdmx2Def.ListDefs.Add(new RSChannelCurveDef(cxmx3ymy2, true));
            cdmx2Def.ListDefs.Add(new RSChannelCurveDef(cxmx3ymy4, false));
            cdmx2Def.ListDefs.Add(new RSChannelCurveDef(cxmx3ymy4, true));
            cdmx2Def.ListDefs.Add(new RSChannelCurveDef(cxmx3ymy5, false));
            cdmx2Def.ListDefs.Add(new RSChannelCurveDef(cxmx3ymy5, true));
            cdmx2Def.ListDefs.Add(new RSChannelCurveDef(cxmx4ymy1, false));
            cdmx2Def.ListDefs.Add(new RSChannelCurveDef(cxmx4ymy1, true));
            p.Results.AddDiagDef(cdmx2Def);
            
            RSCurveDiagDef cdmx3Def = new RSCurveDiagDef(Xlator.XI("536f19e7-0679-4f7c-8b11-5aa69f8895f3","Mätdata jmf. simulering höger snitt"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            cdmx3Def.ListDefs.Add(new RSChannelCurveDef(cxmx5ymy3, false));
            cdmx3Def.ListDefs.Add(new RSChannelCurveDef(cxmx5ymy3, true));
            cdmx3Def.ListDefs.Add(new RSChannelCurveDef(cxmx5ymy4, false));
            cdmx3Def.ListDefs.Add(new RSChannelCurveDef(cxmx5ymy4, true));
            cdmx3Def.ListDefs.Add(new RSChannelCurveDef(cxmx5ymy5, false));
            cdmx3Def.ListDefs.Add(new RSChannelCurveDef(cxmx5ymy5, true));
            p.Results.AddDiagDef(cdmx3Def);

            // The strength comparison diagrams use the same channel groups and curve counts as the
            // maturity ones, again without the air channel.
            RSCurveDiagDef cemxDef = new RSCurveDiagDef(Xlator.XI("e3ce50ed-9697-487d-9131-e108879fa6b2","Mätdata jmf. simulering vänster snitt"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
            cemxDef.ListDefs.Add(new RSChannelCurveDef(cxmx1ymy3, false));
            cemxDef.ListDefs.Add(new RSChannelCurveDef(cxmx1ymy3, true));
            cemxDef.ListDefs.Add(new RSChannelCurveDef(cxmx1ymy4, false));
            cemxDef.ListDefs.Add(new RSChannelCurveDef(cxmx1ymy4, true));
            cemxDef.ListDefs.Add(new RSChannelCurveDef(cxmx1ymy5, false));
            cemxDef.ListDefs.Add(new RSChannelCurveDef(cxmx1ymy5, true));
            p.Results.AddDiagDef(cemxDef);

            RSCurveDiagDef cemx2Def = new RSCurveDiagDef(Xlator.XI("49af08e8-e7ce-4bc1-b7ef-608a7d423dbd","Mätdata jmf. simulering ovanför vägg"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
            cemx2Def.ListDefs.Add(new RSChannelCurveDef(cxmx2ymy1, false));
            cemx2Def.ListDefs.Add(new RSChannelCurveDef(cxmx2ymy1, true));
            cemx2Def.ListDefs.Add(new RSChannelCurveDef(cxmx3ymy2, false));
            cemx2Def.ListDefs.Add(new RSChannelCurveDef(cxmx3ymy2, true));
            cemx2Def.ListDefs.Add(new RSChannelCurveDef(cxmx3ymy4, false));
            cemx2Def.ListDefs.Add(new RSChannelCurveDef(cxmx3ymy4, true));
            cemx2Def.ListDefs.Add(new RSChannelCurveDef(cxmx3ymy5, false));
            cemx2Def.ListDefs.Add(new RSChannelCurveDef(cxmx3ymy5, true));
            cemx2Def.ListDefs.Add(new RSChannelCurveDef(cxmx4ymy1, false));
            cemx2Def.ListDefs.Add(new RSChannelCurveDef(cxmx4ymy1, true));
            p.Results.AddDiagDef(cemx2Def);

            // This is the last definition added. Nothing is recalculated after the result
            // definitions, so they play no part in the filling or mesh analysis above.
            RSCurveDiagDef cemx3Def = new RSCurveDiagDef(Xlator.XI("ef62ad30-323b-45fc-8f20-2e0694d1190b","Mätdata jmf. simulering höger snitt"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
            cemx3Def.ListDefs.Add(new RSChannelCurveDef(cxmx5ymy3, false));
            cemx3Def.ListDefs.Add(new RSChannelCurveDef(cxmx5ymy3, true));
            cemx3Def.ListDefs.Add(new RSChannelCurveDef(cxmx5ymy4, false));
            cemx3Def.ListDefs.Add(new RSChannelCurveDef(cxmx5ymy4, true));
            cemx3Def.ListDefs.Add(new RSChannelCurveDef(cxmx5ymy5, false));
            cemx3Def.ListDefs.Add(new RSChannelCurveDef(cxmx5ymy5, true));
            p.Results.AddDiagDef(cemx3Def);
        }
    }
}

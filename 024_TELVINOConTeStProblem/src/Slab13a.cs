/*
 * Builds a complete, fixed two-dimensional casting model inside a TELVINOProblem2D. Handlings are
 * created first and registered in prob.Descr, so that blocks and boundaries can later point at
 * them. A size manager is installed, points are placed from named coordinates, nine polygon blocks
 * are built from those points, and selected block boundaries are found by probing edge midpoints
 * and given a boundary handling. Whenever a Handling or Weather is assigned here, the assigning
 * code also calls Attach on that object's RefManager with the object that now refers to it. The
 * description is finalised, and then measurement channels and twenty result diagram definitions
 * are added to prob.Results.
 */
namespace TELVINO.ConTeSt.Problem
{
    using TELVINO.ConTeSt.CastingDescription;
    using TELVINO.ConTeSt.MiscNoSer;
    using TELVINO.ConTeSt.Results;
    using TELVINO.ConTeSt.StructureGeometry;
    using System.Collections.Generic;

    /// <summary>
    /// Holds only the one setup routine and keeps no state of its own, so each call creates fresh
    /// handlings, geometry and result objects. prob.tmSymmetry and prob.Geo.SizeManager are
    /// replaced outright, while the description lists, blocks, channels and diagram definitions are
    /// extended through Add calls.
    /// </summary>
    public static class Slab13a
    {
        /// <summary>
        /// Dereferences prob.Descr, prob.Geo, prob.MeshSize and prob.Results without null checks,
        /// so all four must exist before the call. Apart from these, the only value read from prob
        /// is IsMoist, which goes to the weather. The body runs in one pass: handlings, then
        /// points, then blocks, then boundaries, then finalisation, then diagrams. Each later stage
        /// uses local variables created by an earlier one.
        /// </summary>
        public static void Init(TELVINOProblem2D prob)
        {
            // Created before any boundary is configured and stored on prob straight away. The
            // three Add calls further down can then register their left/right handling pairs on
            // the instance that prob holds.
            var tmSymmetry = new TMSymmetry();
            prob.tmSymmetry = tmSymmetry;

            // Every Xlator.XI call in this method pairs a fixed GUID key with a default display
            // text. Each named handling, block, boundary, channel and diagram is labelled this
            // way, so a new object should get its own new key rather than a copied one.
            prob.Descr.ListCableHandling.Add(new CDCableHandling(Xlator.XI("435dbe33-35a4-4ed7-b25f-a90d61e3dab1", "Kabelhantering1")));
            prob.Descr.ListHoleHandling.Add(new CDHoleHandling(Xlator.XI("8e507f5d-0349-45e8-9acc-2dbf93140482", "Rörhantering1")));
            // The weather's moisture flag follows prob.IsMoist. Every air-facing boundary handling
            // below is nevertheless constructed with moist: false, whatever that flag is.
            prob.Descr.ListWeather.Add(new CDWeather(Xlator.XI("d4dc045b-2670-42c4-a3c5-ca27a26b29ab", "Vädret"), prob.IsMoist));
            // This handling is not given to any geometric edge. It is attached to the MovingBound
            // of both young-concrete blocks near the end of the boundary setup. TempDiff = 5 is
            // the only property set on it here.
            CDBdHMoving movingEdge = new CDBdHMoving(Xlator.XI("18917cde-973d-4bdf-b6ae-d5a99fb4af4c", "Rörlig gjutrand"));
            movingEdge.TempDiff = 5;
            prob.Descr.ListBoundHandling.Add(movingEdge);
            // Each of the ten air-facing handlings follows the same four steps: construct it, set
            // Weather to ListWeather[0], Attach it to that weather's RefManager, and add it to
            // ListBoundHandling. Index 0 is the weather added just above only if ListWeather was
            // empty when Init began. bottomLeftOld is used only on the left carrier's underside.
            CDBdHBottom bottomLeftOld = new CDBdHBottom(Xlator.XI("c40cbfc2-4d9a-4108-8583-411e0fe7164e", "Undersida vänster gammal betong"), moist: false);
            // Weather and the Attach call on the next line go together. If one is changed to a
            // different weather object, the other must change with it, so that the weather's
            // RefManager lists this handling.
            bottomLeftOld.Weather = prob.Descr.ListWeather[0];
            prob.Descr.ListWeather[0].RefManager.Attach(bottomLeftOld);
            prob.Descr.ListBoundHandling.Add(bottomLeftOld);
            // Used only on the right carrier's underside. It is later paired with bottomLeftOld in
            // tmSymmetry, with that underside as the boundary argument.
            CDBdHBottom bottomRightOld = new CDBdHBottom(Xlator.XI("9eebc2ae-31fa-4efc-aa00-936ec0aa9180", "Undersida höger gammal betong"), moist: false);
            bottomRightOld.Weather = prob.Descr.ListWeather[0];
            prob.Descr.ListWeather[0].RefManager.Attach(bottomRightOld);
            prob.Descr.ListBoundHandling.Add(bottomRightOld);
            // Used on exactly one edge: castPart2Block's top along yy6.
            CDBdHTopYCGlatt topYoungTrowelled = new CDBdHTopYCGlatt(Xlator.XI("67ca232d-1c41-44c2-86bf-ba629fc6f93e", "Ovansida ung betong glättning"), moist: false);
            topYoungTrowelled.Weather = prob.Descr.ListWeather[0];
            prob.Descr.ListWeather[0].RefManager.Attach(topYoungTrowelled);
            prob.Descr.ListBoundHandling.Add(topYoungTrowelled);
            // Used on exactly one edge: castPart1Block's top at yy4, which is also part of
            // castPart2Block's lower outline.
            CDBdHTopYC topYoung = new CDBdHTopYC(Xlator.XI("4ce54e76-f15e-44c3-b6ed-f8f26e74b67f", "Ovansida ung betong"), moist: false);
            topYoung.Weather = prob.Descr.ListWeather[0];
            prob.Descr.ListWeather[0].RefManager.Attach(topYoung);
            prob.Descr.ListBoundHandling.Add(topYoung);
            // Used only on the left shell's outer face at xx2. It is later paired with
            // sideRightOld in tmSymmetry.
            CDBdHVertical sideLeftOld = new CDBdHVertical(Xlator.XI("37b2998c-1ea1-42ac-8245-fac2900302c2", "Vänster sida gammal betong"), moist: false);
            sideLeftOld.Weather = prob.Descr.ListWeather[0];
            prob.Descr.ListWeather[0].RefManager.Attach(sideLeftOld);
            prob.Descr.ListBoundHandling.Add(sideLeftOld);
            // Used only on the right shell's outer face at xx5.
            CDBdHVertical sideRightOld = new CDBdHVertical(Xlator.XI("7caec8f4-74cd-4fd6-bc2a-10b3adfbf507", "Höger sida gammal betong"), moist: false);
            sideRightOld.Weather = prob.Descr.ListWeather[0];
            prob.Descr.ListWeather[0].RefManager.Attach(sideRightOld);
            prob.Descr.ListBoundHandling.Add(sideRightOld);
            // Shared by four edges: the lower and upper parts of each shell's inner face, at xx3
            // on the left and xx4 on the right. Those faces border castPart1Block below yy4 and
            // castPart2Block above it.
            CDBdHVertical insideOld = new CDBdHVertical(Xlator.XI("40d367f3-0349-4775-b74e-a50a64edb76f", "Insida gammal betong"), moist: false);
            insideOld.Weather = prob.Descr.ListWeather[0];
            prob.Descr.ListWeather[0].RefManager.Attach(insideOld);
            prob.Descr.ListBoundHandling.Add(insideOld);
            // Applied to the slab's top between xx1 and xx2 only. It is the left member of the
            // first tmSymmetry pair.
            CDBdHTopYC topLeftOld = new CDBdHTopYC(Xlator.XI("969aa1c2-818b-4f4f-8a6c-52c814ea28b2", "Ovansida vänster gammal betong"), moist: false);
            topLeftOld.Weather = prob.Descr.ListWeather[0];
            prob.Descr.ListWeather[0].RefManager.Attach(topLeftOld);
            prob.Descr.ListBoundHandling.Add(topLeftOld);
            // Applied to the slab's top between xx5 and xx6 only.
            CDBdHTopYC topRightOld = new CDBdHTopYC(Xlator.XI("576b437b-3dcb-4004-b0f6-d132237499de", "Ovansida höger gammal betong"), moist: false);
            topRightOld.Weather = prob.Descr.ListWeather[0];
            prob.Descr.ListWeather[0].RefManager.Attach(topRightOld);
            prob.Descr.ListBoundHandling.Add(topRightOld);
            // The most widely shared boundary handling. It is attached to seven edges: the slab's
            // inner top, both shell tops, and the inner side and top of each carrier. Changing a
            // setting on it therefore affects all seven.
            CDBdHTopYC topOld = new CDBdHTopYC(Xlator.XI("4832b7a1-f6c3-4c07-923d-2342e5b20b71", "Ovansida gammal betong"), moist: false);
            topOld.Weather = prob.Descr.ListWeather[0];
            prob.Descr.ListWeather[0].RefManager.Attach(topOld);
            prob.Descr.ListBoundHandling.Add(topOld);
            // Unlike the weather-driven handlings, this one gets a fixed Temp of 6.0 and an HTC of
            // 1000.0 with UseLayers switched off, and it is never given a Weather. It is applied
            // only to the ground block's bottom edge.
            CDBdHConstantNonAir groundLowerCut = new CDBdHConstantNonAir(Xlator.XI("bde10da8-6609-4f88-a47f-57de313ff439", "Mark undre snitt"));
            groundLowerCut.HTC.HTC = 1000.0;
            groundLowerCut.HTC.UseLayers = false;
            groundLowerCut.Temp = 6.0;
            prob.Descr.ListBoundHandling.Add(groundLowerCut);
            // Six block handlings are created, but nine blocks use them. The shell-wall, carrier
            // and young-concrete handlings are each shared by two blocks, and the ground, slab and
            // insulation handlings serve one block each. The three old-concrete handlings and the
            // young-concrete one are all built with CDSimTypeEnum.Temp.
            CDBlHGround groundHandling = new CDBlHGround(Xlator.XI("e41c86ef-beda-49aa-9be9-f2053566845e", "Mark"));
            CDBlHOldConcrete slabOnGroundHandling = new CDBlHOldConcrete(Xlator.XI("4a8b1dc7-050e-40f5-908d-ff5c3dde9534", "Gammal betong platta på mark"), CDSimTypeEnum.Temp);
            CDBlHOldConcrete shellWallHandling = new CDBlHOldConcrete(Xlator.XI("eeeb6a03-ad3f-4b42-8f53-1fa361af0617", "Gammal betong skalmur"), CDSimTypeEnum.Temp);
            CDBlHOldConcrete slabCarrierHandling = new CDBlHOldConcrete(Xlator.XI("c9ce4c64-8379-485c-ab74-990eead1f689", "Gammal betong plattbärlag"), CDSimTypeEnum.Temp);
            CDBlHYoungConcrete youngConcreteHandling = new CDBlHYoungConcrete(Xlator.XI("eb48da5c-fa37-4948-a068-fe55bca4ee1b", "Ung betong"), CDSimTypeEnum.Temp);
            CDBlHInsMtrl insulationHandling = new CDBlHInsMtrl(Xlator.XI("2ee7cc8b-3c4c-4873-a730-53179e55643b", "Isolering"));
            // All six block handlings are added here, before any block exists. The block mappings
            // assigned below can therefore only reference handlings that are already in the
            // description.
            prob.Descr.ListBlockHandling.Add(groundHandling);
            prob.Descr.ListBlockHandling.Add(slabOnGroundHandling);
            prob.Descr.ListBlockHandling.Add(shellWallHandling);
            prob.Descr.ListBlockHandling.Add(slabCarrierHandling);
            prob.Descr.ListBlockHandling.Add(youngConcreteHandling);
            prob.Descr.ListBlockHandling.Add(insulationHandling);
            // Must come before the first AddBasePoint. Every point is placed by passing coordinate
            // names such as x1 and y1 together with prob.Geo.SizeManager, so replacing the manager
            // after this point would leave the existing points built against the old one.
            prob.Geo.SizeManager = new SGSMSlab13a();
            // Variable names mirror the coordinate names passed in. Points that share a name, such
            // as ptX1Y1 and ptX1Y3 sharing x1, are placed from the same coordinate, which is what
            // lets neighbouring polygons meet on common edges.
            SGPoint ptX1Y1 = prob.Geo.AddBasePoint("x1", "y1", prob.Geo.SizeManager);
            SGPoint ptX6Y1 = prob.Geo.AddBasePoint("x6", "y1", prob.Geo.SizeManager);
            SGPoint ptX1Y3 = prob.Geo.AddBasePoint("x1", "y3", prob.Geo.SizeManager);
            SGPoint ptX2Y3 = prob.Geo.AddBasePoint("x2", "y3", prob.Geo.SizeManager);
            SGPoint ptX3Y2 = prob.Geo.AddBasePoint("x3", "y2", prob.Geo.SizeManager);
            SGPoint ptX4Y2 = prob.Geo.AddBasePoint("x4", "y2", prob.Geo.SizeManager);
            SGPoint ptX5Y3 = prob.Geo.AddBasePoint("x5", "y3", prob.Geo.SizeManager);
            SGPoint ptX6Y3 = prob.Geo.AddBasePoint("x6", "y3", prob.Geo.SizeManager);
            // The d-suffixed points trace the interface between the ground and insulation blocks.
            // ptX1Y3d and ptX6Y3d reuse x1 and x6, so this interface reaches both outer side
            // edges.
            SGPoint ptX1Y3d = prob.Geo.AddBasePoint("x1", "y3d", prob.Geo.SizeManager);
            SGPoint ptX2dY3d = prob.Geo.AddBasePoint("x2d", "y3d", prob.Geo.SizeManager);
            SGPoint ptX3dY2d = prob.Geo.AddBasePoint("x3d", "y2d", prob.Geo.SizeManager);
            SGPoint ptX4dY2d = prob.Geo.AddBasePoint("x4d", "y2d", prob.Geo.SizeManager);
            SGPoint ptX5dY3d = prob.Geo.AddBasePoint("x5d", "y3d", prob.Geo.SizeManager);
            SGPoint ptX6Y3d = prob.Geo.AddBasePoint("x6", "y3d", prob.Geo.SizeManager);
            // The xx/yy points carry the upper structure: the slab top at yy3, the shells, the
            // carriers and the cast blocks. They are a separate coordinate set from the x/y
            // points, and the slab's sloping side edges join the two sets.
            SGPoint ptXx1Yy3 = prob.Geo.AddBasePoint("xx1", "yy3", prob.Geo.SizeManager);
            SGPoint ptXx2Yy3 = prob.Geo.AddBasePoint("xx2", "yy3", prob.Geo.SizeManager);
            SGPoint ptXx3Yy3 = prob.Geo.AddBasePoint("xx3", "yy3", prob.Geo.SizeManager);
            SGPoint ptXx4Yy3 = prob.Geo.AddBasePoint("xx4", "yy3", prob.Geo.SizeManager);
            SGPoint ptXx5Yy3 = prob.Geo.AddBasePoint("xx5", "yy3", prob.Geo.SizeManager);
            SGPoint ptXx6Yy3 = prob.Geo.AddBasePoint("xx6", "yy3", prob.Geo.SizeManager);
            SGPoint ptXx3Yy4 = prob.Geo.AddBasePoint("xx3", "yy4", prob.Geo.SizeManager);
            SGPoint ptXx4Yy4 = prob.Geo.AddBasePoint("xx4", "yy4", prob.Geo.SizeManager);
            SGPoint ptXx1Yy5 = prob.Geo.AddBasePoint("xx1", "yy5", prob.Geo.SizeManager);
            SGPoint ptXx2Yy5 = prob.Geo.AddBasePoint("xx2", "yy5", prob.Geo.SizeManager);
            // The s-suffixed names xx2s, xx5s and yy5s mark where each carrier ends on its shell
            // top and the carrier's top level. castPart2Block's stepped lower outline passes
            // through all of these points.
            SGPoint ptXx2sYy5 = prob.Geo.AddBasePoint("xx2s", "yy5", prob.Geo.SizeManager);
            SGPoint ptXx3Yy5 = prob.Geo.AddBasePoint("xx3", "yy5", prob.Geo.SizeManager);
            SGPoint ptXx4Yy5 = prob.Geo.AddBasePoint("xx4", "yy5", prob.Geo.SizeManager);
            SGPoint ptXx5sYy5 = prob.Geo.AddBasePoint("xx5s", "yy5", prob.Geo.SizeManager);
            SGPoint ptXx5Yy5 = prob.Geo.AddBasePoint("xx5", "yy5", prob.Geo.SizeManager);
            SGPoint ptXx6Yy5 = prob.Geo.AddBasePoint("xx6", "yy5", prob.Geo.SizeManager);
            SGPoint ptXx1Yy5s = prob.Geo.AddBasePoint("xx1", "yy5s", prob.Geo.SizeManager);
            SGPoint ptXx2sYy5s = prob.Geo.AddBasePoint("xx2s", "yy5s", prob.Geo.SizeManager);
            SGPoint ptXx5sYy5s = prob.Geo.AddBasePoint("xx5s", "yy5s", prob.Geo.SizeManager);
            SGPoint ptXx6Yy5s = prob.Geo.AddBasePoint("xx6", "yy5s", prob.Geo.SizeManager);
            SGPoint ptXx1Yy6 = prob.Geo.AddBasePoint("xx1", "yy6", prob.Geo.SizeManager);
            SGPoint ptXx6Yy6 = prob.Geo.AddBasePoint("xx6", "yy6", prob.Geo.SizeManager);
            // Ground outline: along the bottom from x1 to x6, up the x6 side, then back to x1
            // through the d-suffixed interface points. The insulation block lists those interface
            // points in the opposite order, so any point added to this interface must be inserted
            // into both lists to keep the shared edges identical.
            SGBlock groundBlock = prob.AddBlock(new List<SGPoint>
            {
                ptX1Y1,
                ptX6Y1,
                ptX6Y3d,
                ptX5dY3d,
                ptX4dY2d,
                ptX3dY2d,
                ptX2dY3d,
                ptX1Y3d
            });
            // BlockMapping is indexed by the block immediately after AddBlock, so this relies on
            // AddBlock having already created the block's description entry. The same pattern
            // follows every AddBlock below.
            groundBlock.Name.GivenName = Xlator.XI("d786b804-b7ed-4192-9765-de56abcc2e76", "Mark");
            prob.Descr.BlockMapping[groundBlock].IsYoungConcrete = false;
            prob.Descr.BlockMapping[groundBlock].Handling = groundHandling;
            // Handling assignment and Attach are paired for every block. Changing this block's
            // handling means updating both lines, or the old handling's RefManager keeps listing
            // this mapping and the new one never learns of it.
            prob.Descr.BlockMapping[groundBlock].Handling.RefManager.Attach(prob.Descr.BlockMapping[groundBlock]);
            // Only the ground block gets its start temperature type set here, to GroundModel. The
            // other eight blocks keep the StartTemp they had when their mapping entries were
            // created.
            prob.Descr.BlockMapping[groundBlock].StartTemp.TempType = CDStartTemp.StartTempType.GroundModel;
            // Insulation outline: the ground interface from x1 to x6, up the x6 side to y3, then
            // back along the slab's underside points at y3 and y2 to ptX1Y3. The outline closes
            // down the x1 side.
            SGBlock insulationBlock = prob.AddBlock(new List<SGPoint>
            {
                ptX1Y3d,
                ptX2dY3d,
                ptX3dY2d,
                ptX4dY2d,
                ptX5dY3d,
                ptX6Y3d,
                ptX6Y3,
                ptX5Y3,
                ptX4Y2,
                ptX3Y2,
                ptX2Y3,
                ptX1Y3
            });
            insulationBlock.Name.GivenName = Xlator.XI("0d3907c0-4c13-4aa6-b0b0-fbcab376f436", "Isolering");
            prob.Descr.BlockMapping[insulationBlock].IsYoungConcrete = false;
            prob.Descr.BlockMapping[insulationBlock].Handling = insulationHandling;
            prob.Descr.BlockMapping[insulationBlock].Handling.RefManager.Attach(prob.Descr.BlockMapping[insulationBlock]);
            // Slab outline: its bottom repeats the insulation top from left to right, then it
            // returns along yy3 from xx6 to xx1. The yy3 edge is split at xx2, xx3, xx4 and xx5 so
            // that the shells and castPart1Block can stand on it, and so the three exposed pieces
            // can carry their own top handlings.
            SGBlock slabBlock = prob.AddBlock(new List<SGPoint>
            {
                ptX1Y3,
                ptX2Y3,
                ptX3Y2,
                ptX4Y2,
                ptX5Y3,
                ptX6Y3,
                ptXx6Yy3,
                ptXx5Yy3,
                ptXx4Yy3,
                ptXx3Yy3,
                ptXx2Yy3,
                ptXx1Yy3
            });
            slabBlock.Name.GivenName = Xlator.XI("60d59e3f-6dd4-438d-b303-4a64e02a8fe1", "Platta på mark");
            prob.Descr.BlockMapping[slabBlock].IsYoungConcrete = false;
            prob.Descr.BlockMapping[slabBlock].Handling = slabOnGroundHandling;
            prob.Descr.BlockMapping[slabBlock].Handling.RefManager.Attach(prob.Descr.BlockMapping[slabBlock]);
            // Left shell wall between xx2 and xx3, from yy3 up to yy5. Its inner face is split at
            // yy4, where castPart1Block's top meets it. Its top is split at xx2s, where the left
            // carrier stops resting on it.
            SGBlock leftShellBlock = prob.AddBlock(new List<SGPoint>
            {
                ptXx2Yy3,
                ptXx3Yy3,
                ptXx3Yy4,
                ptXx3Yy5,
                ptXx2sYy5,
                ptXx2Yy5
            });
            leftShellBlock.Name.GivenName = Xlator.XI("9a19ed3f-577c-4ba2-b97c-12a28c807604", "Skalmur, vänster skal");
            prob.Descr.BlockMapping[leftShellBlock].IsYoungConcrete = false;
            prob.Descr.BlockMapping[leftShellBlock].Handling = shellWallHandling;
            prob.Descr.BlockMapping[leftShellBlock].Handling.RefManager.Attach(prob.Descr.BlockMapping[leftShellBlock]);
            // Mirror of the left shell, between xx4 and xx5. The inner face is split at yy4, and
            // the top at xx5s.
            SGBlock rightShellBlock = prob.AddBlock(new List<SGPoint>
            {
                ptXx4Yy3,
                ptXx5Yy3,
                ptXx5Yy5,
                ptXx5sYy5,
                ptXx4Yy5,
                ptXx4Yy4
            });
            rightShellBlock.Name.GivenName = Xlator.XI("bbcbba15-6144-4449-9ee1-228942de3cbb", "Skalmur, höger skal");
            prob.Descr.BlockMapping[rightShellBlock].IsYoungConcrete = false;
            prob.Descr.BlockMapping[rightShellBlock].Handling = shellWallHandling;
            prob.Descr.BlockMapping[rightShellBlock].Handling.RefManager.Attach(prob.Descr.BlockMapping[rightShellBlock]);
            // Left carrier outline: its bottom runs from xx1 to xx2 and on to xx2s. The part from
            // xx2 to xx2s lies on the left shell's top, while the part from xx1 to xx2 is a
            // separate edge that is given bottomLeftOld below.
            SGBlock leftCarrierBlock = prob.AddBlock(new List<SGPoint>
            {
                ptXx1Yy5,
                ptXx2Yy5,
                ptXx2sYy5,
                ptXx2sYy5s,
                ptXx1Yy5s
            });
            // Both carrier blocks share slabCarrierHandling, so block-level settings made on it
            // apply to the left and right carrier alike.
            leftCarrierBlock.Name.GivenName = Xlator.XI("75771cea-cf50-452b-b89c-4bda68e7b2b4", "Plattbärlag vänstra");
            prob.Descr.BlockMapping[leftCarrierBlock].IsYoungConcrete = false;
            prob.Descr.BlockMapping[leftCarrierBlock].Handling = slabCarrierHandling;
            prob.Descr.BlockMapping[leftCarrierBlock].Handling.RefManager.Attach(prob.Descr.BlockMapping[leftCarrierBlock]);
            // Right carrier outline, mirroring the left one. Its bottom from xx5s to xx5 lies on
            // the right shell, and its own underside piece runs from xx5 to xx6.
            SGBlock rightCarrierBlock = prob.AddBlock(new List<SGPoint>
            {
                ptXx5sYy5,
                ptXx5Yy5,
                ptXx6Yy5,
                ptXx6Yy5s,
                ptXx5sYy5s
            });
            rightCarrierBlock.Name.GivenName = Xlator.XI("61366f0c-b4b2-4ea4-90fd-e51d41689a89", "Plattbärlag högra");
            prob.Descr.BlockMapping[rightCarrierBlock].IsYoungConcrete = false;
            prob.Descr.BlockMapping[rightCarrierBlock].Handling = slabCarrierHandling;
            prob.Descr.BlockMapping[rightCarrierBlock].Handling.RefManager.Attach(prob.Descr.BlockMapping[rightCarrierBlock]);
            // First young-concrete block: the rectangle between the shells' inner faces, from the
            // slab top at yy3 up to yy4.
            SGBlock castPart1Block = prob.AddBlock(new List<SGPoint>
            {
                ptXx3Yy3,
                ptXx4Yy3,
                ptXx4Yy4,
                ptXx3Yy4
            });
            castPart1Block.Name.GivenName = Xlator.XI("8486331a-a54c-49f5-9bde-6610565f970b", "Pågjutning del 1");
            // Only the two cast blocks are flagged IsYoungConcrete, and both use
            // youngConcreteHandling. Every other block is set to false explicitly.
            prob.Descr.BlockMapping[castPart1Block].IsYoungConcrete = true;
            prob.Descr.BlockMapping[castPart1Block].Handling = youngConcreteHandling;
            prob.Descr.BlockMapping[castPart1Block].Handling.RefManager.Attach(prob.Descr.BlockMapping[castPart1Block]);
            // Second young-concrete block. Its lower outline steps from yy5s over the left carrier
            // down to yy5, down to yy4 across castPart1Block's top, and back up over the right
            // carrier. Its top runs along yy6 across the full width from xx1 to xx6.
            SGBlock castPart2Block = prob.AddBlock(new List<SGPoint>
            {
                ptXx1Yy5s,
                ptXx2sYy5s,
                ptXx2sYy5,
                ptXx3Yy5,
                ptXx3Yy4,
                ptXx4Yy4,
                ptXx4Yy5,
                ptXx5sYy5,
                ptXx5sYy5s,
                ptXx6Yy5s,
                ptXx6Yy6,
                ptXx1Yy6
            });
            castPart2Block.Name.GivenName = Xlator.XI("122dbe63-49ce-445a-88dc-9e5b71175add", "Pågjutning del 2");
            prob.Descr.BlockMapping[castPart2Block].IsYoungConcrete = true;
            prob.Descr.BlockMapping[castPart2Block].Handling = youngConcreteHandling;
            prob.Descr.BlockMapping[castPart2Block].Handling.RefManager.Attach(prob.Descr.BlockMapping[castPart2Block]);
            // Channels are positioned by measurement grid names passed as strings. The nine
            // combinations of mx3 to mx5 with my1 to my3 are the channels used by the first group
            // of channel diagrams.
            SGMeasurementChannel chMx3My1 = prob.AddChannel("mx3", "my1", Xlator.XI("b379270c-178d-4767-991f-bdffff136acd", "Nedre vänster del 1 ung betong"));
            SGMeasurementChannel chMx4My1 = prob.AddChannel("mx4", "my1", Xlator.XI("ececab59-43dc-453e-9ce8-978a0990faeb", "Nedre mitten del 1 ung betong"));
            SGMeasurementChannel chMx5My1 = prob.AddChannel("mx5", "my1", Xlator.XI("cce1f5d2-6eab-48fa-8318-4e6a970f3e73", "Nedre höger del 1 ung betong"));
            SGMeasurementChannel chMx3My2 = prob.AddChannel("mx3", "my2", Xlator.XI("1c8e84af-2a5e-4b92-9e59-cb35ab800f8a", "Mitten vänstra del 1 ung betong"));
            SGMeasurementChannel chMx4My2 = prob.AddChannel("mx4", "my2", Xlator.XI("f47b5a87-786f-4d2b-9aaf-c3043cfd5918", "Mitten mitten del 1 ung betong"));
            SGMeasurementChannel chMx5My2 = prob.AddChannel("mx5", "my2", Xlator.XI("7b183f39-86ea-496f-820d-783a02475d10", "Mitten högra del 1 ung betong"));
            SGMeasurementChannel chMx3My3 = prob.AddChannel("mx3", "my3", Xlator.XI("fc513892-1cef-4975-afc6-45251ed23b7b", "Övre vänster del 1 ung betong"));
            SGMeasurementChannel chMx4My3 = prob.AddChannel("mx4", "my3", Xlator.XI("fc0ec953-9d19-4d13-b232-087dfdcdf5c6", "Övre mitten del 1 ung betong"));
            SGMeasurementChannel chMx5My3 = prob.AddChannel("mx5", "my3", Xlator.XI("9cb8be8a-c482-4e62-81b1-bccd97cbc65a", "Övre höger del 1 ung betong"));
            // The next eight channels are the my4 row plus those at mx2/my5, mx4 with my6, my8 and
            // my9, and mx6/my5. These are exactly the channels of the second group of channel
            // diagrams.
            SGMeasurementChannel chMx3My4 = prob.AddChannel("mx3", "my4", Xlator.XI("1bf762a2-cf52-4fa4-80f1-7699b5c8e44e", "Nedre snitt vänster del 2 ung betong"));
            SGMeasurementChannel chMx4My4 = prob.AddChannel("mx4", "my4", Xlator.XI("7fb7319c-7fdc-4efa-a8c9-84517a753802", "Nedre snitt mitten del 2 ung betong"));
            SGMeasurementChannel chMx5My4 = prob.AddChannel("mx5", "my4", Xlator.XI("2f0e999a-e2e0-4dd5-9f17-1f945a533bca", "Nedre snitt höger del 2 ung betong"));
            SGMeasurementChannel chMx2My5 = prob.AddChannel("mx2", "my5", Xlator.XI("9476bbb7-2a1d-4fb5-b43f-53fd4f76708f", "Ovanför vägg vänster hörn ung betong"));
            SGMeasurementChannel chMx4My6 = prob.AddChannel("mx4", "my6", Xlator.XI("4ad23920-dbb7-4cbf-90cf-97484f638f47", "Ovanför vägg mitten undre ung betong"));
            SGMeasurementChannel chMx4My8 = prob.AddChannel("mx4", "my8", Xlator.XI("902c3024-9d14-4af8-a466-06e322958d5a", "Ovanför vägg mitten mitten ung betong"));
            SGMeasurementChannel chMx4My9 = prob.AddChannel("mx4", "my9", Xlator.XI("5d128f26-7439-4841-ad46-e2cb60c6d7fb", "Ovanför vägg mitten övre ung betong"));
            SGMeasurementChannel chMx6My5 = prob.AddChannel("mx6", "my5", Xlator.XI("8599b397-4b09-4472-9941-911f2b631a3d", "Ovanför vägg höger hörn ung betong"));
            // The last six positioned channels, at mx7 and mx1 for my7 to my9, form the third
            // group of channel diagrams. That makes 23 positioned channels in all.
            SGMeasurementChannel chMx7My7 = prob.AddChannel("mx7", "my7", Xlator.XI("2e577d4a-d1f2-4777-82c6-26bab88b1688", "Högra snitt undre del 2 ung betong"));
            SGMeasurementChannel chMx7My8 = prob.AddChannel("mx7", "my8", Xlator.XI("50cfaa87-c291-4b54-a9f7-93cf065a4e4b", "Högra snitt mitten del 2 ung betong"));
            SGMeasurementChannel chMx7My9 = prob.AddChannel("mx7", "my9", Xlator.XI("4525441b-848a-40fb-b866-4c4558300e75", "Högra snitt övre del 2 ung betong"));
            SGMeasurementChannel chMx1My7 = prob.AddChannel("mx1", "my7", Xlator.XI("7eab5291-3510-462f-a930-f28572886d06", "Vänstra snitt undre del 2 ung betong"));
            SGMeasurementChannel chMx1My8 = prob.AddChannel("mx1", "my8", Xlator.XI("c49047a8-4068-4b58-9a7b-72f53fe49712", "Vänstra snitt mitten del 2 ung betong"));
            SGMeasurementChannel chMx1My9 = prob.AddChannel("mx1", "my9", Xlator.XI("30bffc98-d595-40e1-bc8c-4984ebf10624", "Vänstra snitt övre del 2 ung betong"));
            // Created by type instead of by grid position. It is plotted only unsmoothed, and only
            // in the three temperature channel diagrams.
            SGMeasurementChannel airChannel = prob.AddChannel(SGMeasurementChannel.TypeEnum.Air, Xlator.XI("ea5427a5-7bf2-4d49-b4c1-cb2fb1eaca6a", "Luft"));
            // Every boundary is found by the midpoint of two adjacent points in its block's
            // outline, with a tolerance of 0.0005. For example, points at (0, 0) and (4, 0) give
            // the probe point (2, 0). The two points must be neighbours in that block's list,
            // counting last and first as neighbours, for the midpoint to lie on one of its edges.
            SGBlockBound bound = groundBlock.FindBound((ptX1Y1 + ptX6Y1) / 2.0, 0.0005);
            bound.Name.GivenName = Xlator.XI("04b6351b-366c-4503-bacc-6f6d59d250d5", "Undre snitt");
            // BoundMapping maps a geometric boundary to its description entry. Setting BoundType
            // to NORMAL, assigning Handling, and attaching the entry to that handling is the
            // three-step pattern repeated for every configured edge below.
            CDBlockBound blockBound = prob.Descr.BlockMapping[groundBlock].BoundMapping[bound];
            blockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            blockBound.Handling = groundLowerCut;
            groundLowerCut.RefManager.Attach(blockBound);
            // The ground block's two side edges, and every other edge at x1, x6, xx1 or xx6 in
            // this method, are only named. No BoundType or Handling is set on them here.
            bound = groundBlock.FindBound((ptX1Y1 + ptX1Y3d) / 2.0, 0.0005);
            bound.Name.GivenName = Xlator.XI("16f3b7dc-69f1-49e7-8ad5-eaf3e95d58a9", "Vänster snitt");
            bound = groundBlock.FindBound((ptX6Y1 + ptX6Y3d) / 2.0, 0.0005);
            bound.Name.GivenName = Xlator.XI("4a69f15d-961f-4d72-af3c-74b49707de0d", "Höger snitt");
            // The insulation side edges lie on the same x1 and x6 lines as the ground block's, so
            // the two blocks' side edges are stacked along each side.
            bound = insulationBlock.FindBound((ptX1Y3d + ptX1Y3) / 2.0, 0.0005);
            bound.Name.GivenName = Xlator.XI("c4fd9140-e17a-4ec9-9cdd-92a71c7852a0", "Vänster snitt");
            bound = insulationBlock.FindBound((ptX6Y3d + ptX6Y3) / 2.0, 0.0005);
            bound.Name.GivenName = Xlator.XI("8dd1085f-8a1c-4c10-b496-982853acc986", "Höger snitt");
            // The slab's side edges run from the y3 points up to the yy3 points. They are the only
            // edges joining the lower and upper coordinate sets.
            bound = slabBlock.FindBound((ptX1Y3 + ptXx1Yy3) / 2.0, 0.0005);
            bound.Name.GivenName = Xlator.XI("92d9516b-d1d4-4a45-a4fa-e9b0fdda3ee5", "Vänster snitt");
            bound = slabBlock.FindBound((ptX6Y3 + ptXx6Yy3) / 2.0, 0.0005);
            bound.Name.GivenName = Xlator.XI("0353c718-564e-4eac-a339-3b597a234f44", "Höger snitt");
            // Of the five pieces of the slab's yy3 top, only the three not covered by a shell are
            // looked up: xx1 to xx2, xx3 to xx4 and xx5 to xx6. The pieces under the shells are
            // left as they are.
            bound = slabBlock.FindBound((ptXx1Yy3 + ptXx2Yy3) / 2.0, 0.0005);
            bound.Name.GivenName = Xlator.XI("617f248b-1e02-4c0c-b84d-9490b6eaac06", "Ovansida vänster");
            blockBound = prob.Descr.BlockMapping[slabBlock].BoundMapping[bound];
            blockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            blockBound.Handling = topLeftOld;
            topLeftOld.RefManager.Attach(blockBound);
            // This slab top piece is also castPart1Block's bottom edge, since that block's first
            // two points are ptXx3Yy3 and ptXx4Yy3.
            bound = slabBlock.FindBound((ptXx3Yy3 + ptXx4Yy3) / 2.0, 0.0005);
            bound.Name.GivenName = Xlator.XI("47251106-b561-42e6-ab3b-e4f33021e14e", "Ovansida inre");
            blockBound = prob.Descr.BlockMapping[slabBlock].BoundMapping[bound];
            blockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            blockBound.Handling = topOld;
            topOld.RefManager.Attach(blockBound);
            bound = slabBlock.FindBound((ptXx5Yy3 + ptXx6Yy3) / 2.0, 0.0005);
            bound.Name.GivenName = Xlator.XI("dcb91dd1-b89f-4e4a-a0d9-0206e38c84cf", "Ovansida höger");
            blockBound = prob.Descr.BlockMapping[slabBlock].BoundMapping[bound];
            blockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            blockBound.Handling = topRightOld;
            topRightOld.RefManager.Attach(blockBound);
            // At this point blockBound is the slab's right top entry. The call must stay directly
            // after that entry is configured, because the next lookup reassigns blockBound. The
            // same placement applies to the two later tmSymmetry calls.
            tmSymmetry.Add(blockBound, topLeftOld, topRightOld);
            // The outer face of the left shell is the single edge from yy3 to yy5 at xx2. The left
            // carrier sits above that level, so this edge is not split.
            bound = leftShellBlock.FindBound((ptXx2Yy3 + ptXx2Yy5) / 2.0, 0.0005);
            bound.Name.GivenName = Xlator.XI("798ed625-91c7-400b-a021-c08633c7ffe8", "Vänster sida");
            blockBound = prob.Descr.BlockMapping[leftShellBlock].BoundMapping[bound];
            blockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            blockBound.Handling = sideLeftOld;
            sideLeftOld.RefManager.Attach(blockBound);
            // The lower inner face borders castPart1Block and the upper one borders
            // castPart2Block. Both still get insideOld, so the split at yy4 only separates the two
            // boundary entries.
            bound = leftShellBlock.FindBound((ptXx3Yy3 + ptXx3Yy4) / 2.0, 0.0005);
            bound.Name.GivenName = Xlator.XI("8f082b85-e902-4038-b1b2-0675befbe6e0", "Höger sida nedre");
            blockBound = prob.Descr.BlockMapping[leftShellBlock].BoundMapping[bound];
            blockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            blockBound.Handling = insideOld;
            insideOld.RefManager.Attach(blockBound);
            bound = leftShellBlock.FindBound((ptXx3Yy4 + ptXx3Yy5) / 2.0, 0.0005);
            bound.Name.GivenName = Xlator.XI("d6b0ebb7-a086-4ad7-8bb0-562026a080bf", "Höger sida övre");
            blockBound = prob.Descr.BlockMapping[leftShellBlock].BoundMapping[bound];
            blockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            blockBound.Handling = insideOld;
            insideOld.RefManager.Attach(blockBound);
            // This shell top piece, from xx2s to xx3, is also part of castPart2Block's lower
            // outline.
            bound = leftShellBlock.FindBound((ptXx2sYy5 + ptXx3Yy5) / 2.0, 0.0005);
            bound.Name.GivenName = Xlator.XI("97a382bf-ae05-459c-8355-d883d764f005", "Ovansida");
            blockBound = prob.Descr.BlockMapping[leftShellBlock].BoundMapping[bound];
            blockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            blockBound.Handling = topOld;
            topOld.RefManager.Attach(blockBound);
            // The right shell's inner face is configured in the same two pieces as the left, both
            // with insideOld. This accounts for the last two of the four insideOld edges.
            bound = rightShellBlock.FindBound((ptXx4Yy3 + ptXx4Yy4) / 2.0, 0.0005);
            bound.Name.GivenName = Xlator.XI("8b78291c-bbe2-40d3-8b8b-49e32b4e5e2f", "Vänster sida nedre del");
            blockBound = prob.Descr.BlockMapping[rightShellBlock].BoundMapping[bound];
            blockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            blockBound.Handling = insideOld;
            insideOld.RefManager.Attach(blockBound);
            bound = rightShellBlock.FindBound((ptXx4Yy4 + ptXx4Yy5) / 2.0, 0.0005);
            bound.Name.GivenName = Xlator.XI("31cec82a-a585-4dd4-a605-be612fb3510d", "Vänster sida övre del");
            blockBound = prob.Descr.BlockMapping[rightShellBlock].BoundMapping[bound];
            blockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            blockBound.Handling = insideOld;
            insideOld.RefManager.Attach(blockBound);
            // The right shell's top piece from xx4 to xx5s, also part of castPart2Block's lower
            // outline.
            bound = rightShellBlock.FindBound((ptXx4Yy5 + ptXx5sYy5) / 2.0, 0.0005);
            bound.Name.GivenName = Xlator.XI("475ed21b-7397-4017-b799-4c8d8c42fde1", "Ovansida");
            blockBound = prob.Descr.BlockMapping[rightShellBlock].BoundMapping[bound];
            blockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            blockBound.Handling = topOld;
            topOld.RefManager.Attach(blockBound);
            // After this block, blockBound is the right shell's outer face, which the next call
            // passes with the side handling pair.
            bound = rightShellBlock.FindBound((ptXx5Yy3 + ptXx5Yy5) / 2.0, 0.0005);
            bound.Name.GivenName = Xlator.XI("e18339cc-e555-4a40-8555-d0c6b6cb7b2f", "Höger sida");
            blockBound = prob.Descr.BlockMapping[rightShellBlock].BoundMapping[bound];
            blockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            blockBound.Handling = sideRightOld;
            sideRightOld.RefManager.Attach(blockBound);
            // Registers sideLeftOld and sideRightOld with the right shell's outer face, following
            // the same pattern as the top pair on the slab.
            tmSymmetry.Add(blockBound, sideLeftOld, sideRightOld);
            bound = leftCarrierBlock.FindBound((ptXx1Yy5 + ptXx1Yy5s) / 2.0, 0.0005);
            bound.Name.GivenName = Xlator.XI("70f542f4-e75e-4875-b261-7e89fc1b2e14", "Vänster snitt");
            // The carrier's inner side at xx2s runs up from yy5 to yy5s. It is shared with
            // castPart2Block's outline and gets topOld like the carrier top.
            bound = leftCarrierBlock.FindBound((ptXx2sYy5 + ptXx2sYy5s) / 2.0, 0.0005);
            bound.Name.GivenName = Xlator.XI("93e93774-5e0f-4e4b-a882-55b69052091f", "Höger sida");
            blockBound = prob.Descr.BlockMapping[leftCarrierBlock].BoundMapping[bound];
            blockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            blockBound.Handling = topOld;
            topOld.RefManager.Attach(blockBound);
            bound = leftCarrierBlock.FindBound((ptXx1Yy5s + ptXx2sYy5s) / 2.0, 0.0005);
            bound.Name.GivenName = Xlator.XI("869e4f30-274e-4a95-9e8c-301fa1a53f4b", "Ovansida");
            blockBound = prob.Descr.BlockMapping[leftCarrierBlock].BoundMapping[bound];
            blockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            blockBound.Handling = topOld;
            topOld.RefManager.Attach(blockBound);
            // Only the xx1 to xx2 part of the carrier's bottom is configured. The xx2 to xx2s part
            // rests on the left shell and is not looked up.
            bound = leftCarrierBlock.FindBound((ptXx1Yy5 + ptXx2Yy5) / 2.0, 0.0005);
            bound.Name.GivenName = Xlator.XI("42bc6312-6a75-4a77-8b8f-ed4412ccfec3", "Undersida");
            blockBound = prob.Descr.BlockMapping[leftCarrierBlock].BoundMapping[bound];
            blockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            blockBound.Handling = bottomLeftOld;
            bottomLeftOld.RefManager.Attach(blockBound);
            bound = rightCarrierBlock.FindBound((ptXx6Yy5 + ptXx6Yy5s) / 2.0, 0.0005);
            bound.Name.GivenName = Xlator.XI("044f420d-54ba-4481-9509-95cacc6497ac", "Höger snitt");
            // The right carrier's inner side at xx5s, shared with castPart2Block's outline,
            // mirrors the left one and also uses topOld.
            bound = rightCarrierBlock.FindBound((ptXx5sYy5 + ptXx5sYy5s) / 2.0, 0.0005);
            bound.Name.GivenName = Xlator.XI("73ba9958-fb8e-4950-b9a9-8417f1632205", "Vänster sida");
            blockBound = prob.Descr.BlockMapping[rightCarrierBlock].BoundMapping[bound];
            blockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            blockBound.Handling = topOld;
            topOld.RefManager.Attach(blockBound);
            bound = rightCarrierBlock.FindBound((ptXx5sYy5s + ptXx6Yy5s) / 2.0, 0.0005);
            bound.Name.GivenName = Xlator.XI("3febf65d-2c54-4d49-8e67-b46eb2182943", "Ovansida");
            blockBound = prob.Descr.BlockMapping[rightCarrierBlock].BoundMapping[bound];
            blockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            blockBound.Handling = topOld;
            topOld.RefManager.Attach(blockBound);
            // The right carrier's underside from xx5 to xx6. After this block, blockBound holds it
            // for the third and last tmSymmetry pair.
            bound = rightCarrierBlock.FindBound((ptXx5Yy5 + ptXx6Yy5) / 2.0, 0.0005);
            bound.Name.GivenName = Xlator.XI("fdcf85f8-9ac1-423f-80f0-b61ecf620961", "Undersida");
            blockBound = prob.Descr.BlockMapping[rightCarrierBlock].BoundMapping[bound];
            blockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            blockBound.Handling = bottomRightOld;
            bottomRightOld.RefManager.Attach(blockBound);
            tmSymmetry.Add(blockBound, bottomLeftOld, bottomRightOld);
            // castPart1Block's top, from xx3 to xx4 at yy4, which castPart2Block's lower outline
            // also passes along. It is the only edge given topYoung.
            bound = castPart1Block.FindBound((ptXx3Yy4 + ptXx4Yy4) / 2.0, 0.0005);
            bound.Name.GivenName = Xlator.XI("b334b267-51f2-42ad-9b97-9c395719080a", "Ovansida ung betong");
            blockBound = prob.Descr.BlockMapping[castPart1Block].BoundMapping[bound];
            blockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            blockBound.Handling = topYoung;
            topYoung.RefManager.Attach(blockBound);
            // MovingBound is not found through FindBound. It is a property of the block's
            // description entry, and both cast blocks point it at the same movingEdge handling,
            // with its RefManager attached to each.
            prob.Descr.BlockMapping[castPart1Block].MovingBound.Handling = movingEdge;
            movingEdge.RefManager.Attach(prob.Descr.BlockMapping[castPart1Block].MovingBound);
            // castPart2Block's side edges at xx1 and xx6 are only named, like the other outer side
            // edges.
            bound = castPart2Block.FindBound((ptXx1Yy5s + ptXx1Yy6) / 2.0, 0.0005);
            bound.Name.GivenName = Xlator.XI("ca96954d-6487-4fd6-b55c-b6febf51dbba", "Vänster snitt");
            bound = castPart2Block.FindBound((ptXx6Yy5s + ptXx6Yy6) / 2.0, 0.0005);
            bound.Name.GivenName = Xlator.XI("7c57b10b-fc04-44e2-ba22-e8e746496252", "Höger snitt");
            // The full-width top along yy6 is castPart2Block's only configured fixed edge, and it
            // is the single use of topYoungTrowelled.
            bound = castPart2Block.FindBound((ptXx1Yy6 + ptXx6Yy6) / 2.0, 0.0005);
            bound.Name.GivenName = Xlator.XI("aeab9217-012d-4f48-9c35-57ca55b76b0a", "Ovansida ung betong");
            blockBound = prob.Descr.BlockMapping[castPart2Block].BoundMapping[bound];
            blockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            blockBound.Handling = topYoungTrowelled;
            topYoungTrowelled.RefManager.Attach(blockBound);
            prob.Descr.BlockMapping[castPart2Block].MovingBound.Handling = movingEdge;
            movingEdge.RefManager.Attach(prob.Descr.BlockMapping[castPart2Block].MovingBound);
            // Runs once, after every block mapping, boundary entry and moving bound is set. The
            // order is: filling recalculation, boundary visibility check with isfree false, then
            // mesh-size analysis. Moving these calls above the boundary setup would have them act
            // on an incomplete description.
            prob.Descr.RecalcFilling();
            prob.Descr.CheckBoundVisibility(isfree: false);
            prob.MeshSize.Analyze(prob.Descr);
            // The first seven diagram definitions take no block or channel arguments. The three
            // animated colour maps share one default title and differ only in result value type:
            // temperature, maturity and strength.
            prob.Results.AddDiagDef(new RSMeshDiagDef());
            prob.Results.AddDiagDef(new RSEventListDef());
            prob.Results.AddDiagDef(new RSEarlyFreezingMapDef());
            prob.Results.AddDiagDef(new RSTMaxExceededMapDef());
            prob.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("d2ccf566-df87-4398-b856-16f151f4abcb", "Animerad färgkarta"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat));
            prob.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("5dc7b5f9-5f11-4f46-9a24-afdb343f642b", "Animerad färgkarta"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat));
            prob.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("ac9e8200-59af-48aa-bf56-61fb2e5aeae3", "Animerad färgkarta"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat));
            // All curve diagrams reuse the diagDef variable, so each definition must be passed to
            // AddDiagDef before diagDef is reassigned, or it never reaches prob.Results. Each
            // block contributes three curves, Min, Max and Ave, giving six curves for the two cast
            // blocks.
            RSCurveDiagDef diagDef = new RSCurveDiagDef(Xlator.XI("1e0d3898-2c94-447c-b527-8ef24296eab8", "Blockens min/max/medel ung betong"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            diagDef.ListDefs.Add(new RSBlockCurveDef(castPart1Block, RSMinMaxAveEnum.Min));
            diagDef.ListDefs.Add(new RSBlockCurveDef(castPart1Block, RSMinMaxAveEnum.Max));
            diagDef.ListDefs.Add(new RSBlockCurveDef(castPart1Block, RSMinMaxAveEnum.Ave));
            diagDef.ListDefs.Add(new RSBlockCurveDef(castPart2Block, RSMinMaxAveEnum.Min));
            diagDef.ListDefs.Add(new RSBlockCurveDef(castPart2Block, RSMinMaxAveEnum.Max));
            diagDef.ListDefs.Add(new RSBlockCurveDef(castPart2Block, RSMinMaxAveEnum.Ave));
            prob.Results.AddDiagDef(diagDef);
            // A temperature diagram for the slab and both carriers, with three blocks times three
            // statistics, for nine curves. These blocks appear in no maturity or strength diagram.
            diagDef = new RSCurveDiagDef(Xlator.XI("335ee27d-e8cb-4809-9773-12369694c47e", "Blockens min/max/medel plattbärlag+undre bjälklag"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            diagDef.ListDefs.Add(new RSBlockCurveDef(slabBlock, RSMinMaxAveEnum.Min));
            diagDef.ListDefs.Add(new RSBlockCurveDef(slabBlock, RSMinMaxAveEnum.Max));
            diagDef.ListDefs.Add(new RSBlockCurveDef(slabBlock, RSMinMaxAveEnum.Ave));
            diagDef.ListDefs.Add(new RSBlockCurveDef(leftCarrierBlock, RSMinMaxAveEnum.Min));
            diagDef.ListDefs.Add(new RSBlockCurveDef(leftCarrierBlock, RSMinMaxAveEnum.Max));
            diagDef.ListDefs.Add(new RSBlockCurveDef(leftCarrierBlock, RSMinMaxAveEnum.Ave));
            diagDef.ListDefs.Add(new RSBlockCurveDef(rightCarrierBlock, RSMinMaxAveEnum.Min));
            diagDef.ListDefs.Add(new RSBlockCurveDef(rightCarrierBlock, RSMinMaxAveEnum.Max));
            diagDef.ListDefs.Add(new RSBlockCurveDef(rightCarrierBlock, RSMinMaxAveEnum.Ave));
            prob.Results.AddDiagDef(diagDef);
            // Repeats the two cast blocks' six Min/Max/Ave curves with Maturity as the result
            // value type.
            diagDef = new RSCurveDiagDef(Xlator.XI("2b8f4a2b-db27-4198-a6a3-49c60a04d165", "Blockens min/max/medel"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            diagDef.ListDefs.Add(new RSBlockCurveDef(castPart1Block, RSMinMaxAveEnum.Min));
            diagDef.ListDefs.Add(new RSBlockCurveDef(castPart1Block, RSMinMaxAveEnum.Max));
            diagDef.ListDefs.Add(new RSBlockCurveDef(castPart1Block, RSMinMaxAveEnum.Ave));
            diagDef.ListDefs.Add(new RSBlockCurveDef(castPart2Block, RSMinMaxAveEnum.Min));
            diagDef.ListDefs.Add(new RSBlockCurveDef(castPart2Block, RSMinMaxAveEnum.Max));
            diagDef.ListDefs.Add(new RSBlockCurveDef(castPart2Block, RSMinMaxAveEnum.Ave));
            prob.Results.AddDiagDef(diagDef);
            // The same six cast-block curves once more, for Strength. This completes the four
            // block-curve diagrams.
            diagDef = new RSCurveDiagDef(Xlator.XI("83776b64-8398-4214-8bcf-5e9641417da0", "Blockens min/max/medel"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
            diagDef.ListDefs.Add(new RSBlockCurveDef(castPart1Block, RSMinMaxAveEnum.Min));
            diagDef.ListDefs.Add(new RSBlockCurveDef(castPart1Block, RSMinMaxAveEnum.Max));
            diagDef.ListDefs.Add(new RSBlockCurveDef(castPart1Block, RSMinMaxAveEnum.Ave));
            diagDef.ListDefs.Add(new RSBlockCurveDef(castPart2Block, RSMinMaxAveEnum.Min));
            diagDef.ListDefs.Add(new RSBlockCurveDef(castPart2Block, RSMinMaxAveEnum.Max));
            diagDef.ListDefs.Add(new RSBlockCurveDef(castPart2Block, RSMinMaxAveEnum.Ave));
            prob.Results.AddDiagDef(diagDef);
            // Channel diagrams list each channel twice, raw first (smoothed: false) and then
            // smoothed. This first temperature diagram has nine channels, or 18 curves, plus the
            // raw air channel, for 19 in all.
            diagDef = new RSCurveDiagDef(Xlator.XI("ac972ab5-3abc-4f4c-a879-19873ce44496", "Mätdata jmf. simulering del 1"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx3My1, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx3My1, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx4My1, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx4My1, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx5My1, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx5My1, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx3My2, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx3My2, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx4My2, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx4My2, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx5My2, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx5My2, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx3My3, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx3My3, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx4My3, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx4My3, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx5My3, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx5My3, smoothed: true));
            // The air channel is added raw only, and only to the three temperature channel
            // diagrams. Its absence from the maturity and strength ones is the one difference
            // between the groups.
            diagDef.ListDefs.Add(new RSChannelCurveDef(airChannel, smoothed: false));
            prob.Results.AddDiagDef(diagDef);
            // Second-group temperature diagram: eight channels, or 16 curves, plus the air
            // channel, for 17.
            diagDef = new RSCurveDiagDef(Xlator.XI("d5d37d32-dbd4-45fb-8f28-8880ff85bd4c", "Mätdata jmf. simulering del 2 ovanför vägg"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx3My4, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx3My4, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx4My4, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx4My4, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx5My4, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx5My4, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx2My5, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx2My5, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx4My6, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx4My6, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx4My8, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx4My8, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx4My9, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx4My9, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx6My5, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx6My5, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(airChannel, smoothed: false));
            prob.Results.AddDiagDef(diagDef);
            // Third-group temperature diagram: the six channels at mx7 and mx1, or 12 curves, plus
            // the air channel, for 13.
            diagDef = new RSCurveDiagDef(Xlator.XI("89f0188e-bded-4519-b037-247f3b986589", "Mätdata jmf. simulering del 2 höger/vänster snitt"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx7My7, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx7My7, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx7My8, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx7My8, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx7My9, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx7My9, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx1My7, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx1My7, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx1My8, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx1My8, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx1My9, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx1My9, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(airChannel, smoothed: false));
            prob.Results.AddDiagDef(diagDef);
            // The maturity diagrams repeat the three channel groups in the same order without the
            // air channel, giving 18, 16 and 12 curves.
            diagDef = new RSCurveDiagDef(Xlator.XI("cde4899d-a6aa-495e-98a1-6ed717803dab", "Mätdata jmf. simulering del 1"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx3My1, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx3My1, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx4My1, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx4My1, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx5My1, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx5My1, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx3My2, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx3My2, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx4My2, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx4My2, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx5My2, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx5My2, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx3My3, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx3My3, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx4My3, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx4My3, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx5My3, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx5My3, smoothed: true));
            prob.Results.AddDiagDef(diagDef);
            // Second-group maturity diagram, matching the temperature version's channel order,
            // without the air channel.
            diagDef = new RSCurveDiagDef(Xlator.XI("46f75dde-5ade-43e8-b880-89294ec16955", "Mätdata jmf. simulering del 2 ovanför vägg"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx3My4, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx3My4, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx4My4, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx4My4, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx5My4, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx5My4, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx2My5, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx2My5, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx4My6, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx4My6, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx4My8, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx4My8, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx4My9, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx4My9, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx6My5, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx6My5, smoothed: true));
            prob.Results.AddDiagDef(diagDef);
            // Third-group maturity diagram, matching the temperature version's channel order,
            // without the air channel.
            diagDef = new RSCurveDiagDef(Xlator.XI("28de9ddd-60df-4947-8014-63822367e3ea", "Mätdata jmf. simulering del 2 höger/vänster snitt"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx7My7, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx7My7, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx7My8, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx7My8, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx7My9, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx7My9, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx1My7, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx1My7, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx1My8, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx1My8, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx1My9, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx1My9, smoothed: true));
            prob.Results.AddDiagDef(diagDef);
            // The strength diagrams repeat the same three groups once more, again without the air
            // channel. With the seven map definitions and the four block-curve diagrams, this
            // makes twenty definitions added to prob.Results.
            diagDef = new RSCurveDiagDef(Xlator.XI("9d656be1-6a2b-455d-a460-65dd453e6d27", "Mätdata jmf. simulering del 1"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx3My1, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx3My1, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx4My1, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx4My1, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx5My1, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx5My1, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx3My2, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx3My2, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx4My2, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx4My2, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx5My2, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx5My2, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx3My3, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx3My3, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx4My3, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx4My3, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx5My3, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx5My3, smoothed: true));
            prob.Results.AddDiagDef(diagDef);
            // Second-group strength diagram, same eight channels and order as the temperature and
            // maturity versions.
            diagDef = new RSCurveDiagDef(Xlator.XI("cf4ac3ac-68cd-48a6-99cf-b5802ef58d89", "Mätdata jmf. simulering del 2 ovanför vägg"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx3My4, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx3My4, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx4My4, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx4My4, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx5My4, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx5My4, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx2My5, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx2My5, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx4My6, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx4My6, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx4My8, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx4My8, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx4My9, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx4My9, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx6My5, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx6My5, smoothed: true));
            prob.Results.AddDiagDef(diagDef);
            // Third-group strength diagram, and the last definition Init adds. After it, prob
            // holds the whole model and its result definitions.
            diagDef = new RSCurveDiagDef(Xlator.XI("8bdd3f23-362c-4cfd-9b2b-52db357e6253", "Mätdata jmf. simulering del 2 höger/vänster snitt"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx7My7, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx7My7, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx7My8, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx7My8, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx7My9, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx7My9, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx1My7, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx1My7, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx1My8, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx1My8, smoothed: true));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx1My9, smoothed: false));
            diagDef.ListDefs.Add(new RSChannelCurveDef(chMx1My9, smoothed: true));
            prob.Results.AddDiagDef(diagDef);
        }
    }
}

/*
 * Builds one complete two-dimensional setup in the problem passed in: boundary handlings, material
 * handlings, geometry, and the result diagrams for a layout of five blocks (ground, insulation,
 * slab, wall and vault). Init first fills the description's handling lists, then creates sixteen
 * named base points and five polygon blocks from them. It then links each block and each chosen
 * edge to a handling, and finishes the description and mesh analysis before it declares result
 * diagrams. Several links are made by list index or by edge midpoint, so the order in which
 * handlings and points are created matters. Everything done under p.IsPLS adds extra stress
 * settings and diagrams on top of the thermal setup.
 */
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.StructureGeometry;

namespace TELVINO.ConTeSt.Problem
{
    /// <summary>
    /// Stateless holder for a single setup routine; every object it creates is stored in the
    /// problem p, so nothing survives in this class between calls.
    /// </summary>
    public static class Vault01a
    {
        /// <summary>
        /// Expects a problem whose handling lists start empty, because later lookups use fixed
        /// indices. If p already held entries, ListWeather[0] and ListBlockHandling[0..4] would
        /// resolve to those older objects instead of the ones created here.
        /// </summary>
        public static void Init(TELVINOProblem2D p)
        {
            CDCableHandling aCDCableHandling;

            aCDCableHandling = new CDCableHandling(Xlator.X("Kabelhantering1"));
            p.Descr.ListCableHandling.Add(aCDCableHandling);

            CDHoleHandling aCDHoleHandling;

            aCDHoleHandling = new CDHoleHandling(Xlator.X("Rörhantering1"));
            p.Descr.ListHoleHandling.Add(aCDHoleHandling);

            CDWeather aCDWeather;

            // The weather takes p.IsMoist at construction. As the only weather added, it becomes
            // ListWeather[0], which every weather-dependent boundary handling below reads. It
            // therefore has to be added before any of them.
            aCDWeather = new CDWeather(Xlator.X("Vädret"), p.IsMoist);
            p.Descr.ListWeather.Add(aCDWeather);

            CDBdHMoving aCDBdHMoving;

            // Gets TempDiff 5. It is not tied to an edge found by FindBound; it is attached to the
            // vault block's MovingBound near the end of Init.
            aCDBdHMoving = new CDBdHMoving(Xlator.X("Rörlig gjutrand"));
            aCDBdHMoving.TempDiff = 5;
            p.Descr.ListBoundHandling.Add(aCDBdHMoving);

            CDBdHConstantNonAir aCDBdHConstantNonAir;

            // Fixed-temperature boundary: HTC 1000 with layers switched off, and Temp 6. Its only
            // user below is the ground block's edge from a1 to a2.
            aCDBdHConstantNonAir = new CDBdHConstantNonAir(Xlator.X("Mark undre snitt"));
            aCDBdHConstantNonAir.HTC.HTC = 1000;
            aCDBdHConstantNonAir.HTC.UseLayers = false;
            aCDBdHConstantNonAir.Temp = 6;
            p.Descr.ListBoundHandling.Add(aCDBdHConstantNonAir);

            CDBdHTopYC aCDBdHTopYC;

            // Each weather-dependent handling is built the same way. Weather is set to
            // ListWeather[0], and the handling is attached to that weather's RefManager so the
            // weather keeps a back-reference to it. Keep both steps together when adding or
            // removing one of these.
            aCDBdHTopYC = new CDBdHTopYC(Xlator.X("Ovansida mark"), false);
            aCDBdHTopYC.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(aCDBdHTopYC);
            p.Descr.ListBoundHandling.Add(aCDBdHTopYC);

            CDBdHTopYC aCDBdHTopYCRight;

            // The next three handlings are all meant for the slab block: its edge a7–a8, its edge
            // a6–a7, and its edge a4–a6, in that order.
            aCDBdHTopYCRight = new CDBdHTopYC(Xlator.X("Ovansida höger platta på mark"), false);
            aCDBdHTopYCRight.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(aCDBdHTopYCRight);
            p.Descr.ListBoundHandling.Add(aCDBdHTopYCRight);

            CDBdHTopYC aCDBdHTopYCLeft;

            aCDBdHTopYCLeft = new CDBdHTopYC(Xlator.X("Ovansida vänster platta på mark"), false);
            aCDBdHTopYCLeft.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(aCDBdHTopYCLeft);
            p.Descr.ListBoundHandling.Add(aCDBdHTopYCLeft);

            CDBdHVertical aCDBdHVertical;

            aCDBdHVertical = new CDBdHVertical(Xlator.X("Vänster sida platta på mark"), false);
            aCDBdHVertical.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(aCDBdHVertical);
            p.Descr.ListBoundHandling.Add(aCDBdHVertical);

            CDBdHTopYC cDBdHTopYC;

            // The next three handlings are meant for the wall block: its edge a10–a11, its edge
            // a6–a9, and its edge a7–a11.
            cDBdHTopYC = new CDBdHTopYC(Xlator.X("Ovansida vägg"), false);
            cDBdHTopYC.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(cDBdHTopYC);
            p.Descr.ListBoundHandling.Add(cDBdHTopYC);

            CDBdHVertical cDBdHVertical;

            cDBdHVertical = new CDBdHVertical(Xlator.X("Vänster sida vägg"), false);
            cDBdHVertical.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(cDBdHVertical);
            p.Descr.ListBoundHandling.Add(cDBdHVertical);

            CDBdHVertical cDBdHVerticalRight;

            cDBdHVerticalRight = new CDBdHVertical(Xlator.X("Höger sida vägg"), false);
            cDBdHVerticalRight.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(cDBdHVerticalRight);
            p.Descr.ListBoundHandling.Add(cDBdHVerticalRight);

            CDBdHBottomYC cDBdHBottomYC;

            // The last three weather-dependent handlings are meant for the vault block's edges
            // a11–a12, a10–a13 and a13–a14. The vertical one takes an extra boolean argument of
            // true that the other constructors here do not take.
            cDBdHBottomYC = new CDBdHBottomYC(Xlator.X("Undersida valv"), false);
            cDBdHBottomYC.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(cDBdHBottomYC);
            p.Descr.ListBoundHandling.Add(cDBdHBottomYC);

            CDBdHVerticalYC cDBdHVerticalYC;

            cDBdHVerticalYC = new CDBdHVerticalYC(Xlator.X("Vänster sida valv"), true, false);
            cDBdHVerticalYC.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(cDBdHVerticalYC);
            p.Descr.ListBoundHandling.Add(cDBdHVerticalYC);

            CDBdHTopYC cDBdHTopYCVault;

            cDBdHTopYCVault = new CDBdHTopYC(Xlator.X("Ovansida valv"), false);
            cDBdHTopYCVault.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(cDBdHTopYCVault);
            p.Descr.ListBoundHandling.Add(cDBdHTopYCVault);

            CDBlHGround aCDBlHGround;

            // The order of the block handlings fixes their indices, which the block setup below
            // uses. Index 0 is ground, 1 is old concrete for the slab, 2 is old concrete for the
            // wall, 3 is young concrete for the vault, and 4 is insulation. Reordering these lines
            // silently swaps materials between blocks.
            aCDBlHGround = new CDBlHGround(Xlator.X("Mark"));
            p.Descr.ListBlockHandling.Add(aCDBlHGround);

            CDBlHOldConcrete aCDBlHOldConcrete;

            // Both old-concrete handlings receive p.Descr.SimType when they are built. The
            // young-concrete handling below does the same.
            aCDBlHOldConcrete = new CDBlHOldConcrete(Xlator.X("Gammal betong platta på mark"), p.Descr.SimType);
            p.Descr.ListBlockHandling.Add(aCDBlHOldConcrete);

            // The variable is reused here, but the first instance is already in the list at index
            // 1, so only the local reference is replaced.
            aCDBlHOldConcrete = new CDBlHOldConcrete(Xlator.X("Gammal betong vägg"), p.Descr.SimType);
            p.Descr.ListBlockHandling.Add(aCDBlHOldConcrete);

            CDBlHYoungConcrete aCDBlHYoungConcrete;

            aCDBlHYoungConcrete = new CDBlHYoungConcrete(Xlator.X("Ung betong valv"), p.Descr.SimType);
            p.Descr.ListBlockHandling.Add(aCDBlHYoungConcrete);

            CDBlHInsMtrl aCDBlHInsMtrl;

            aCDBlHInsMtrl = new CDBlHInsMtrl(Xlator.X("Isolering"));
            p.Descr.ListBlockHandling.Add(aCDBlHInsMtrl);

            // The size manager must be set before any point is created, because each AddBasePoint
            // call is handed p.Geo.SizeManager. Points are given as pairs of size names rather
            // than numbers. The grid uses x1 to x4 and y1 to y6, plus y2d, which is used only by
            // a15 and a16.
            p.Geo.SizeManager = new SGSMVault01a();
            SGPoint a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15, a16;
            a1 = p.Geo.AddBasePoint("x1", "y1", p.Geo.SizeManager);
            a2 = p.Geo.AddBasePoint("x4", "y1", p.Geo.SizeManager);
            a3 = p.Geo.AddBasePoint("x1", "y2", p.Geo.SizeManager);
            a4 = p.Geo.AddBasePoint("x2", "y2", p.Geo.SizeManager);
            a5 = p.Geo.AddBasePoint("x4", "y2", p.Geo.SizeManager);
            a6 = p.Geo.AddBasePoint("x2", "y3", p.Geo.SizeManager);
            a7 = p.Geo.AddBasePoint("x3", "y3", p.Geo.SizeManager);
            a8 = p.Geo.AddBasePoint("x4", "y3", p.Geo.SizeManager);
            a9 = p.Geo.AddBasePoint("x2", "y4", p.Geo.SizeManager);
            a10 = p.Geo.AddBasePoint("x2", "y5", p.Geo.SizeManager);
            a11 = p.Geo.AddBasePoint("x3", "y5", p.Geo.SizeManager);
            a12 = p.Geo.AddBasePoint("x4", "y5", p.Geo.SizeManager);
            a13 = p.Geo.AddBasePoint("x2", "y6", p.Geo.SizeManager);
            a14 = p.Geo.AddBasePoint("x4", "y6", p.Geo.SizeManager);
            a15 = p.Geo.AddBasePoint("x2", "y2d", p.Geo.SizeManager);
            a16 = p.Geo.AddBasePoint("x4", "y2d", p.Geo.SizeManager);

            SGBlock aSGBlock;

            // Ground outline with six corners: a1, a2, a16, a15, a4, a3. It shares edge a15–a16
            // and edge a15–a4 with the insulation block below. The block's mapping entry is looked
            // up through p.Descr.BlockMapping using the returned SGBlock, so AddBlock must have
            // created that entry.
            aSGBlock = p.AddBlock(new System.Collections.Generic.List<SGPoint>() { a1, a2, a16, a15, a4, a3 });
            aSGBlock.Name.GivenName = Xlator.X("Mark");
            p.Descr.BlockMapping[aSGBlock].IsYoungConcrete = false;
            // Assigning a handling and attaching the mapping to that handling's RefManager always
            // come as a pair here. Index 0 is the ground handling. Ground is the only block whose
            // start temperature is set, and it is set to the ground model.
            p.Descr.BlockMapping[aSGBlock].Handling = p.Descr.ListBlockHandling[0];
            p.Descr.BlockMapping[aSGBlock].Handling.RefManager.Attach(p.Descr.BlockMapping[aSGBlock]);
            p.Descr.BlockMapping[aSGBlock].StartTemp.TempType = CDStartTemp.StartTempType.GroundModel;

            SGBlock aSGBlockI;

            // Insulation sits in the four-corner space a15, a16, a5, a4, between the ground's
            // notch and the slab's edge a4–a5. It uses block handling index 4.
            aSGBlockI = p.AddBlock(new System.Collections.Generic.List<SGPoint>() { a15, a16, a5, a4 });
            aSGBlockI.Name.GivenName = Xlator.X("Isolering");
            p.Descr.BlockMapping[aSGBlockI].IsYoungConcrete = false;
            p.Descr.BlockMapping[aSGBlockI].Handling = p.Descr.ListBlockHandling[4];
            p.Descr.BlockMapping[aSGBlockI].Handling.RefManager.Attach(p.Descr.BlockMapping[aSGBlockI]);

            SGBlock aSGBlockP;

            // Slab with five corners, using old-concrete handling index 1. When p.IsPLS is true it
            // is marked for stress, and its inner load is set to constant one; both steps run only
            // in that case.
            aSGBlockP = p.AddBlock(new System.Collections.Generic.List<SGPoint>() { a4, a5, a8, a7, a6 });
            aSGBlockP.Name.GivenName = Xlator.X("Platta på mark");
            p.Descr.BlockMapping[aSGBlockP].IsYoungConcrete = false;
            if (p.IsPLS) p.Descr.BlockMapping[aSGBlockP].IsStress = true;
            p.Descr.BlockMapping[aSGBlockP].Handling = p.Descr.ListBlockHandling[1];
            p.Descr.BlockMapping[aSGBlockP].Handling.RefManager.Attach(p.Descr.BlockMapping[aSGBlockP]);
            if (p.IsPLS) p.Descr.BlockMapping[aSGBlockP].Stress.InnerLoad.SetToConstOne();

            SGBlock aSGBlockW;

            // Wall with corners a6, a7, a11, a10, a9, using handling index 2 and the same PLS
            // treatment as the slab. Its first edge, a6–a7, is also an edge of the slab, and its
            // edge a10–a11 is also the vault's first edge.
            aSGBlockW = p.AddBlock(new System.Collections.Generic.List<SGPoint>() { a6, a7, a11, a10, a9 });
            aSGBlockW.Name.GivenName = Xlator.X("Vägg");
            p.Descr.BlockMapping[aSGBlockW].IsYoungConcrete = false;
            if (p.IsPLS) p.Descr.BlockMapping[aSGBlockW].IsStress = true;
            p.Descr.BlockMapping[aSGBlockW].Handling = p.Descr.ListBlockHandling[2];
            p.Descr.BlockMapping[aSGBlockW].Handling.RefManager.Attach(p.Descr.BlockMapping[aSGBlockW]);
            if (p.IsPLS) p.Descr.BlockMapping[aSGBlockW].Stress.InnerLoad.SetToConstOne();

            SGBlock aSGBlockV;

            // The vault is the only block marked as young concrete. It uses handling index 3, and
            // under PLS its inner load is set with a different method from the one used for the
            // slab and wall.
            aSGBlockV = p.AddBlock(new System.Collections.Generic.List<SGPoint>() { a10, a11, a12, a14, a13 });
            aSGBlockV.Name.GivenName = Xlator.X("Valv");
            p.Descr.BlockMapping[aSGBlockV].IsYoungConcrete = true;
            p.Descr.BlockMapping[aSGBlockV].Handling = p.Descr.ListBlockHandling[3];
            p.Descr.BlockMapping[aSGBlockV].Handling.RefManager.Attach(p.Descr.BlockMapping[aSGBlockV]);
            if (p.IsPLS) p.Descr.BlockMapping[aSGBlockV].Stress.InnerLoad.SetToLHHorzL2ROrConstNonZero();

            if (p.IsPLS)
            {
                // Restraints are set only for PLS runs. Translation and vertical rotation use Full
                // with 0.1 and NoLimit, while horizontal rotation uses Factor with 0.1 and
                // NonZero.
                p.Descr.RestraintPLS.Translation.SetTo(CDRestraintPart.RestraintTypeEnum.Full, 0.1, CDRestraintPart.RestraintLimitTypeEnum.NoLimit);
                p.Descr.RestraintPLS.RotationVert.SetTo(CDRestraintPart.RestraintTypeEnum.Full, 0.1, CDRestraintPart.RestraintLimitTypeEnum.NoLimit);
                p.Descr.RestraintPLS.RotationHorz.SetTo(CDRestraintPart.RestraintTypeEnum.Factor, 0.1, CDRestraintPart.RestraintLimitTypeEnum.NonZero);
            }

            SGBlockBound aSGBlockBound;
            CDBlockBound aCDBlockBound;

            // An edge is located by the midpoint of its two corner points, which relies on the +
            // and / operators of SGPoint. For example, (a1 + a2) / 2 lies on the x1–x4 edge at y1,
            // and that edge is this block's first edge. The found bound's mapping then receives a
            // NORMAL type, a handling, and a RefManager back-reference.
            aSGBlockBound = aSGBlock.FindBound((a1 + a2) / 2); aSGBlockBound.Name.GivenName = Xlator.X("Undre snitt");
            aCDBlockBound = p.Descr.BlockMapping[aSGBlock].BoundMapping[aSGBlockBound];
            aCDBlockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            aCDBlockBound.Handling = aCDBdHConstantNonAir;
            aCDBdHConstantNonAir.RefManager.Attach(aCDBlockBound);

            // The left and right cuts of the ground are only named; this code assigns no type or
            // handling to them. The edge a3–a4 gets the ground-top handling.
            aSGBlockBound = aSGBlock.FindBound((a1 + a3) / 2); aSGBlockBound.Name.GivenName = Xlator.X("Vänster snitt");
            aSGBlockBound = aSGBlock.FindBound((a2 + a16) / 2); aSGBlockBound.Name.GivenName = Xlator.X("Höger snitt");
            aSGBlockBound = aSGBlock.FindBound((a3 + a4) / 2); aSGBlockBound.Name.GivenName = Xlator.X("Ovansida");
            aCDBlockBound = p.Descr.BlockMapping[aSGBlock].BoundMapping[aSGBlockBound];
            aCDBlockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            aCDBlockBound.Handling = aCDBdHTopYC;
            aCDBdHTopYC.RefManager.Attach(aCDBlockBound);

            // The insulation block's only own edge, a16–a5, is just named; its other three edges
            // are shared with the ground or the slab.
            aSGBlockBound = aSGBlockI.FindBound((a5 + a16) / 2); aSGBlockBound.Name.GivenName = Xlator.X("Höger snitt");

            // On the slab, edge a5–a8 is only named. Edges a7–a8, a6–a7 and a4–a6 get the three
            // slab handlings created above, each attached back through its RefManager.
            aSGBlockBound = aSGBlockP.FindBound((a5 + a8) / 2); aSGBlockBound.Name.GivenName = Xlator.X("Höger snitt");
            aSGBlockBound = aSGBlockP.FindBound((a7 + a8) / 2); aSGBlockBound.Name.GivenName = Xlator.X("Ovansida höger");
            aCDBlockBound = p.Descr.BlockMapping[aSGBlockP].BoundMapping[aSGBlockBound];
            aCDBlockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            aCDBlockBound.Handling = aCDBdHTopYCRight;
            aCDBdHTopYCRight.RefManager.Attach(aCDBlockBound);
            aSGBlockBound = aSGBlockP.FindBound((a6 + a7) / 2); aSGBlockBound.Name.GivenName = Xlator.X("Ovansida vänster");
            aCDBlockBound = p.Descr.BlockMapping[aSGBlockP].BoundMapping[aSGBlockBound];
            aCDBlockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            aCDBlockBound.Handling = aCDBdHTopYCLeft;
            aCDBdHTopYCLeft.RefManager.Attach(aCDBlockBound);
            aSGBlockBound = aSGBlockP.FindBound((a4 + a6) / 2); aSGBlockBound.Name.GivenName = Xlator.X("Vänster sida");
            aCDBlockBound = p.Descr.BlockMapping[aSGBlockP].BoundMapping[aSGBlockBound];
            aCDBlockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            aCDBlockBound.Handling = aCDBdHVertical;
            aCDBdHVertical.RefManager.Attach(aCDBlockBound);

            // The wall's left side is split at a9. The lower part, a6–a9, gets a normal vertical
            // handling, while the upper part, a9–a10, is configured separately on the following
            // lines.
            aSGBlockBound = aSGBlockW.FindBound((a6 + a9) / 2); aSGBlockBound.Name.GivenName = Xlator.X("Vänster sida nedre del");
            aCDBlockBound = p.Descr.BlockMapping[aSGBlockW].BoundMapping[aSGBlockBound];
            aCDBlockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            aCDBlockBound.Handling = cDBdHVertical;
            cDBdHVertical.RefManager.Attach(aCDBlockBound);
            aSGBlockBound = aSGBlockW.FindBound((a9 + a10) / 2); aSGBlockBound.Name.GivenName = Xlator.X("Vänster sida övre del");
            aCDBlockBound = p.Descr.BlockMapping[aSGBlockW].BoundMapping[aSGBlockBound];
            // A COPY edge carries no handling of its own. It points to the vault's bound on edge
            // a10–a13, which lies on the same x2 line directly above a9–a10, and registers through
            // CopyRefManager. That vault bound is found by position here, before it is named a few
            // lines below, because FindBound works from geometry.
            aCDBlockBound.BoundType = CDBlockBound.BoundTypeType.COPY;
            aCDBlockBound.CopyBoundary = p.Descr.BlockMapping[aSGBlockV].BoundMapping[aSGBlockV.FindBound((a10 + a13) / 2)];
            aCDBlockBound.CopyBoundary.CopyRefManager.Attach(aCDBlockBound);

            // The wall's right side, a7–a11, and its edge a10–a11 get their own handlings. Edge
            // a10–a11 is also the vault's edge that receives the vault-underside handling below.
            aSGBlockBound = aSGBlockW.FindBound((a7 + a11) / 2); aSGBlockBound.Name.GivenName = Xlator.X("Höger sida");
            aCDBlockBound = p.Descr.BlockMapping[aSGBlockW].BoundMapping[aSGBlockBound];
            aCDBlockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            aCDBlockBound.Handling = cDBdHVerticalRight;
            cDBdHVerticalRight.RefManager.Attach(aCDBlockBound);
            aSGBlockBound = aSGBlockW.FindBound((a10 + a11) / 2); aSGBlockBound.Name.GivenName = Xlator.X("Ovansida");
            aCDBlockBound = p.Descr.BlockMapping[aSGBlockW].BoundMapping[aSGBlockBound];
            aCDBlockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            aCDBlockBound.Handling = cDBdHTopYC;
            cDBdHTopYC.RefManager.Attach(aCDBlockBound);

            // On the vault, edge a12–a14 is only named. Edge a10–a13 gets the vertical handling
            // and is also the copy source for the wall's upper left part. Edges a11–a12 and
            // a13–a14 get the bottom and top handlings.
            aSGBlockBound = aSGBlockV.FindBound((a12 + a14) / 2); aSGBlockBound.Name.GivenName = Xlator.X("Höger snitt");
            aSGBlockBound = aSGBlockV.FindBound((a10 + a13) / 2); aSGBlockBound.Name.GivenName = Xlator.X("Vänster sida");
            aCDBlockBound = p.Descr.BlockMapping[aSGBlockV].BoundMapping[aSGBlockBound];
            aCDBlockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            aCDBlockBound.Handling = cDBdHVerticalYC;
            cDBdHVerticalYC.RefManager.Attach(aCDBlockBound);
            aSGBlockBound = aSGBlockV.FindBound((a11 + a12) / 2); aSGBlockBound.Name.GivenName = Xlator.X("Undersida");
            aCDBlockBound = p.Descr.BlockMapping[aSGBlockV].BoundMapping[aSGBlockBound];
            aCDBlockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            aCDBlockBound.Handling = cDBdHBottomYC;
            cDBdHBottomYC.RefManager.Attach(aCDBlockBound);
            aSGBlockBound = aSGBlockV.FindBound((a13 + a14) / 2); aSGBlockBound.Name.GivenName = Xlator.X("Ovansida");
            aCDBlockBound = p.Descr.BlockMapping[aSGBlockV].BoundMapping[aSGBlockBound];
            aCDBlockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            aCDBlockBound.Handling = cDBdHTopYCVault;
            cDBdHTopYCVault.RefManager.Attach(aCDBlockBound);

            // The moving boundary belongs to the vault's block mapping itself rather than to an
            // edge. Its handling is the one with TempDiff 5, and that handling is attached back to
            // the mapping.
            p.Descr.BlockMapping[aSGBlockV].MovingBound.Handling = aCDBdHMoving;
            aCDBdHMoving.RefManager.Attach(p.Descr.BlockMapping[aSGBlockV].MovingBound);

            // These calls come after every block and bound link is in place, and mesh analysis
            // reads the completed description. Moving them earlier would run them against a
            // partial setup.
            p.Descr.RecalcFilling();
            p.Descr.CheckBoundVisibility(false);

            p.MeshSize.Analyze(p.Descr);

            // Four diagram definitions are always added, and a fifth is added only for PLS runs.
            p.Results.AddDiagDef(new RSMeshDiagDef());
            p.Results.AddDiagDef(new RSEventListDef());
            p.Results.AddDiagDef(new RSEarlyFreezingMapDef());
            p.Results.AddDiagDef(new RSTMaxExceededMapDef());
            if (p.IsPLS)
            {
                p.Results.AddDiagDef(new RSCrackSafetyFailedMapDef());
            }

            // One variable is reused for every curve diagram. Each instance is passed to
            // AddDiagDef before the variable is reassigned, so none is lost.
            RSCurveDiagDef aRSCurveDiagDef;

            // Temperature, maturity and strength each get an animated colour map. The temperature
            // curves cover min, max and average for the vault, wall and slab; maturity and
            // strength curves cover only the vault. Ground and insulation get no curves.
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat));
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat));
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat));
            aRSCurveDiagDef = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockV, RSMinMaxAveEnum.Min));
            aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockV, RSMinMaxAveEnum.Max));
            aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockV, RSMinMaxAveEnum.Ave));
            aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockW, RSMinMaxAveEnum.Min));
            aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockW, RSMinMaxAveEnum.Max));
            aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockW, RSMinMaxAveEnum.Ave));
            aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockP, RSMinMaxAveEnum.Min));
            aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockP, RSMinMaxAveEnum.Max));
            aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockP, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(aRSCurveDiagDef);
            aRSCurveDiagDef = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockV, RSMinMaxAveEnum.Min));
            aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockV, RSMinMaxAveEnum.Max));
            aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockV, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(aRSCurveDiagDef);
            aRSCurveDiagDef = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
            aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockV, RSMinMaxAveEnum.Min));
            aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockV, RSMinMaxAveEnum.Max));
            aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockV, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(aRSCurveDiagDef);

            if (p.IsPLS)
            {

                // Under PLS, stress, stress ratio, strain and strain ratio each get a colour map
                // plus min, max and average curves for the vault, wall and slab, in that block
                // order.
                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.Stress, RSSourceCompTypeEnum.Stress));
                aRSCurveDiagDef = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.Stress, RSSourceCompTypeEnum.Stress);
                aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockV, RSMinMaxAveEnum.Min));
                aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockV, RSMinMaxAveEnum.Max));
                aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockV, RSMinMaxAveEnum.Ave));
                aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockW, RSMinMaxAveEnum.Min));
                aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockW, RSMinMaxAveEnum.Max));
                aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockW, RSMinMaxAveEnum.Ave));
                aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockP, RSMinMaxAveEnum.Min));
                aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockP, RSMinMaxAveEnum.Max));
                aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockP, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(aRSCurveDiagDef);

                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.StressRatio, RSSourceCompTypeEnum.Stress));
                aRSCurveDiagDef = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.StressRatio, RSSourceCompTypeEnum.Stress);
                aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockV, RSMinMaxAveEnum.Min));
                aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockV, RSMinMaxAveEnum.Max));
                aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockV, RSMinMaxAveEnum.Ave));
                aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockW, RSMinMaxAveEnum.Min));
                aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockW, RSMinMaxAveEnum.Max));
                aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockW, RSMinMaxAveEnum.Ave));
                aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockP, RSMinMaxAveEnum.Min));
                aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockP, RSMinMaxAveEnum.Max));
                aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockP, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(aRSCurveDiagDef);

                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.Strain, RSSourceCompTypeEnum.Stress));
                aRSCurveDiagDef = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.Strain, RSSourceCompTypeEnum.Stress);
                aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockV, RSMinMaxAveEnum.Min));
                aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockV, RSMinMaxAveEnum.Max));
                aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockV, RSMinMaxAveEnum.Ave));
                aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockW, RSMinMaxAveEnum.Min));
                aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockW, RSMinMaxAveEnum.Max));
                aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockW, RSMinMaxAveEnum.Ave));
                aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockP, RSMinMaxAveEnum.Min));
                aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockP, RSMinMaxAveEnum.Max));
                aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockP, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(aRSCurveDiagDef);

                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.StrainRatio, RSSourceCompTypeEnum.Stress));
                aRSCurveDiagDef = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.StrainRatio, RSSourceCompTypeEnum.Stress);
                aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockV, RSMinMaxAveEnum.Min));
                aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockV, RSMinMaxAveEnum.Max));
                aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockV, RSMinMaxAveEnum.Ave));
                aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockW, RSMinMaxAveEnum.Min));
                aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockW, RSMinMaxAveEnum.Max));
                aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockW, RSMinMaxAveEnum.Ave));
                aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockP, RSMinMaxAveEnum.Min));
                aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockP, RSMinMaxAveEnum.Max));
                aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockP, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(aRSCurveDiagDef);

                // Effective E-modulus and tensile strength get curves only for the vault and the
                // wall, so each of these two diagrams holds six curves instead of nine.
                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.EffectiveEmodulus, RSSourceCompTypeEnum.Stress));
                aRSCurveDiagDef = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.EffectiveEmodulus, RSSourceCompTypeEnum.Stress);
                aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockV, RSMinMaxAveEnum.Min));
                aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockV, RSMinMaxAveEnum.Max));
                aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockV, RSMinMaxAveEnum.Ave));
                aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockW, RSMinMaxAveEnum.Min));
                aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockW, RSMinMaxAveEnum.Max));
                aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockW, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(aRSCurveDiagDef);

                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.TensileStrength, RSSourceCompTypeEnum.Stress));
                aRSCurveDiagDef = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.TensileStrength, RSSourceCompTypeEnum.Stress);
                aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockV, RSMinMaxAveEnum.Min));
                aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockV, RSMinMaxAveEnum.Max));
                aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockV, RSMinMaxAveEnum.Ave));
                aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockW, RSMinMaxAveEnum.Min));
                aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockW, RSMinMaxAveEnum.Max));
                aRSCurveDiagDef.ListDefs.Add(new RSBlockCurveDef(aSGBlockW, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(aRSCurveDiagDef);

            }
        }
    }
}

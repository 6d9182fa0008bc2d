/*
 * Builds a complete two-dimensional wall-on-slab problem inside the given TELVINOProblem2D in one
 * pass, filling its description, geometry and result settings. Handlings for cables, holes,
 * weather, boundaries and block materials are created first and stored in p.Descr lists. Next come
 * corner points and four blocks, after which each block and several of its bounds are tied to
 * those handlings, and finally diagram definitions are registered on p.Results. Every handling
 * assigned to a block, bound or weather link is also attached to that handling's RefManager, so
 * both sides of each link are set together. The p.IsPLS flag switches between a stress variant,
 * with restraints and stress diagrams, and a variant with measurement channels and
 * measured-versus-simulated curves.
 */
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.StructureGeometry;
using System.Collections.Generic;

namespace TELVINO.ConTeSt.Problem {

    /// <summary>
    /// Holds only this setup routine and keeps no state between calls.
    /// </summary>
    public static class Wall06a {
        /// <summary>
        /// Changes p in place and returns nothing. Later steps pick block handlings by fixed list
        /// index and read the weather back as ListWeather[0], so they resolve to the objects
        /// created here only if those lists are empty on entry. A second call on the same problem
        /// would append a second set while the indexes still point at the first.
        /// </summary>
        public static void Init(TELVINOProblem2D p) {

            #region Handlings

            // One cable handling and one hole handling are registered, but nothing in this routine
            // links them to a block or bound.
            p.Descr.ListCableHandling.Add(new CDCableHandling(Xlator.XI("e2515a2a-19b4-4587-b71f-fcc5caa55150", "Kabelhantering1")));
            p.Descr.ListHoleHandling.Add(new CDHoleHandling(Xlator.XI("2237fdc4-ba5d-40ca-b17e-bbdc49b27cc2", "Rörhantering1")));

            // The single weather object shared by every weather-dependent boundary handling below;
            // p.IsMoist is passed in at construction.
            p.Descr.ListWeather.Add(new CDWeather(Xlator.XI("34afddb5-814c-4a46-ae73-6330adbc2320", "Vädret"), p.IsMoist));

            // Handling for the wall's moving bound. It is created now but linked to the wall only
            // at the end, after all fixed bounds are mapped; TempDiff is 5.
            CDBdHMoving bdhmoving = new CDBdHMoving(Xlator.XI("2e9bbdad-7a87-4c5e-95b9-ca8609b2fce0", "Rörlig gjutrand"));
            bdhmoving.TempDiff = 5;
            p.Descr.ListBoundHandling.Add(bdhmoving);

            // Constant-condition handling later given to the bottom cut of the ground block, with
            // a fixed heat transfer coefficient of 1000, layers off and a temperature of 6. Unlike
            // the seven handlings after it, it has no weather link.
            CDBdHConstantNonAir btmyb = new CDBdHConstantNonAir(Xlator.XI("5488c67e-f722-4085-8c16-52e18c0b1f31", "Mark undre snitt"));
            btmyb.HTC.HTC = 1000;
            btmyb.HTC.UseLayers = false;
            btmyb.Temp = 6;
            p.Descr.ListBoundHandling.Add(btmyb);

            // Each of the next seven boundary handlings follows the same three steps: set Weather
            // to the shared weather, attach the handling to the weather's RefManager, then add it
            // to ListBoundHandling. Keep the three steps together when adding another one.
            CDBdHTopYC bdhtopyc = new CDBdHTopYC(Xlator.XI("c66908ba-d973-4824-8911-7d1ed64a7d7d", "Ovansida ung betong"), false);
            // Reads the weather back by index 0 instead of using the object created above, so it
            // is that same object only if ListWeather was empty on entry.
            bdhtopyc.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(bdhtopyc);
            p.Descr.ListBoundHandling.Add(bdhtopyc);

            CDBdHTopYC btopright = new CDBdHTopYC(Xlator.XI("e0732d98-b201-434f-a2d8-9d12abc0bbc8", "Ovansida höger gammal betong"), false);
            btopright.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(btopright);
            p.Descr.ListBoundHandling.Add(btopright);

            CDBdHTopYC btopleft = new CDBdHTopYC(Xlator.XI("e00af609-240b-4a72-9b33-d438d2073aab", "Ovansida vänster gammal betong"), false);
            btopleft.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(btopleft);
            p.Descr.ListBoundHandling.Add(btopleft);

            CDBdHTopYC bdhtopyc2 = new CDBdHTopYC(Xlator.XI("2d923387-c5b9-4450-a157-a68d21cf3f30", "Ovansida mark"), false);
            bdhtopyc2.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(bdhtopyc2);
            p.Descr.ListBoundHandling.Add(bdhtopyc2);

            // The wall's left and right faces get two separate handlings built with the same pair
            // of flags.
            CDBdHVerticalYC bdhvertyc = new CDBdHVerticalYC(Xlator.XI("d44b27bc-b57c-4173-b3f0-c5092c1899a0", "Vänster sida ung betong"), true, false);
            bdhvertyc.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(bdhvertyc);
            p.Descr.ListBoundHandling.Add(bdhvertyc);

            CDBdHVerticalYC bdhvertycright = new CDBdHVerticalYC(Xlator.XI("7151d683-73ad-484d-bb17-8d8fd66c0ef9", "Höger sida ung betong"), true, false);
            bdhvertycright.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(bdhvertycright);
            p.Descr.ListBoundHandling.Add(bdhvertycright);

            // Plain vertical handling for the lower left face of the slab; unlike the YC variants
            // it takes a single flag.
            CDBdHVertical verti = new CDBdHVertical(Xlator.XI("460608c3-84b0-4717-aff6-2869729997e7", "Vänster sida platta på mark"), false);
            verti.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(verti);
            p.Descr.ListBoundHandling.Add(verti);

            // Block handlings are added in a fixed order that later code relies on by index: 0
            // ground, 1 old concrete for the slab, 2 young concrete for the wall, 3 insulation.
            // Inserting or reordering an entry here shifts those indexes and silently links blocks
            // to the wrong material.
            p.Descr.ListBlockHandling.Add(new CDBlHGround(Xlator.XI("707dddf7-97ac-482c-b622-cf890f87f982", "Mark")));
            // Both concrete handlings take the current p.Descr.SimType at construction.
            p.Descr.ListBlockHandling.Add(new CDBlHOldConcrete(Xlator.XI("a1d13b37-7466-40c4-99f2-d541a4001078", "Gammal betong"), p.Descr.SimType));
            p.Descr.ListBlockHandling.Add(new CDBlHYoungConcrete(Xlator.XI("1bf06e53-a560-4aeb-9aa8-71d84e7cc9be", "Ung betong"), p.Descr.SimType));
            p.Descr.ListBlockHandling.Add(new CDBlHInsMtrl(Xlator.XI("fbe66567-223a-4b44-b1c1-5ff2a0298702", "Isolering")));

            #endregion

            #region Geometry

            // The size manager must be assigned before any AddBasePoint call, because each point
            // is created against it. Named coordinates such as x1 or y2d are resolved through it
            // rather than given as numbers here.
            p.Geo.SizeManager = new SGSMWall06a();

            // Thirteen corner points on a grid of x1 to x4 by y1 to y5, plus an extra level y2d
            // used only at x2 and x4 to split off the insulation strip. Adjacent blocks reuse the
            // same point variables for their common corners.
            SGPoint x1y1 = p.Geo.AddBasePoint("x1", "y1", p.Geo.SizeManager);
            SGPoint x4y1 = p.Geo.AddBasePoint("x4", "y1", p.Geo.SizeManager);
            SGPoint x1y2 = p.Geo.AddBasePoint("x1", "y2", p.Geo.SizeManager);
            SGPoint x2y2 = p.Geo.AddBasePoint("x2", "y2", p.Geo.SizeManager);
            SGPoint x4y2 = p.Geo.AddBasePoint("x4", "y2", p.Geo.SizeManager);
            SGPoint x2y3 = p.Geo.AddBasePoint("x2", "y3", p.Geo.SizeManager);
            SGPoint x2y4 = p.Geo.AddBasePoint("x2", "y4", p.Geo.SizeManager);
            SGPoint x3y4 = p.Geo.AddBasePoint("x3", "y4", p.Geo.SizeManager);
            SGPoint x4y4 = p.Geo.AddBasePoint("x4", "y4", p.Geo.SizeManager);
            SGPoint x2y5 = p.Geo.AddBasePoint("x2", "y5", p.Geo.SizeManager);
            SGPoint x3y5 = p.Geo.AddBasePoint("x3", "y5", p.Geo.SizeManager);
            SGPoint x2y2d = p.Geo.AddBasePoint("x2", "y2d", p.Geo.SizeManager);
            SGPoint x4y2d = p.Geo.AddBasePoint("x4", "y2d", p.Geo.SizeManager);


            // mark i bottnen
            SGBlock groundblock = p.AddBlock(new List<SGPoint> { x1y1, x4y1, x4y2d, x2y2d, x2y2, x1y2 });
            // The outline order x1y1, x4y1, x4y2d, x2y2d, x2y2, x1y2 walks the ground block's
            // boundary and leaves out the rectangle from x2 to x4 between y2d and y2, which the
            // insulation block fills. The BlockMapping lookups here rely on p.AddBlock having
            // registered the block in p.Descr.BlockMapping.
            groundblock.Name.GivenName = Xlator.XI("42bad83c-7a8e-484e-bda0-0d4f7c8fdf13", "Mark");
            p.Descr.BlockMapping[groundblock].IsYoungConcrete = false;
            p.Descr.BlockMapping[groundblock].Handling = p.Descr.ListBlockHandling[0];
            p.Descr.BlockMapping[groundblock].Handling.RefManager.Attach(p.Descr.BlockMapping[groundblock]);
            // Only the ground block gets a start temperature type here; the other blocks keep
            // whatever StartTemp they already have.
            p.Descr.BlockMapping[groundblock].StartTemp.TempType = CDStartTemp.StartTempType.GroundModel;

            // Rectangle from x2 to x4 between levels y2d and y2, sitting in the notch of the
            // ground block and under the slab; it takes handling index 3, insulation.
            SGBlock insulationblock = p.AddBlock(new List<SGPoint> { x2y2d, x4y2d, x4y2, x2y2 });
            insulationblock.Name.GivenName = Xlator.XI("d7421e53-39bd-4860-a820-769581412f99", "Isolering");
            p.Descr.BlockMapping[insulationblock].IsYoungConcrete = false;
            p.Descr.BlockMapping[insulationblock].Handling = p.Descr.ListBlockHandling[3];
            p.Descr.BlockMapping[insulationblock].Handling.RefManager.Attach(p.Descr.BlockMapping[insulationblock]);

            // platta under väggen
            SGBlock slabblock = p.AddBlock(new List<SGPoint> { x2y2, x4y2, x4y4, x3y4, x2y4, x2y3 });
            // The slab outline adds x2y3 as an extra corner on its left side, splitting that side
            // into two bounds, y2 to y3 and y3 to y4, which get different treatment below. x3y4
            // likewise splits the top edge where the wall's right side meets it.
            slabblock.Name.GivenName = Xlator.XI("d1c9ab68-ab19-48bf-bf25-d1bd1aba69e5", "Platta på mark");
            p.Descr.BlockMapping[slabblock].IsYoungConcrete = false;
            // In the stress variant the slab is flagged IsStress and, once its handling is linked,
            // given a constant inner load.
            if (p.IsPLS)
                p.Descr.BlockMapping[slabblock].IsStress = true;
            p.Descr.BlockMapping[slabblock].Handling = p.Descr.ListBlockHandling[1];
            p.Descr.BlockMapping[slabblock].Handling.RefManager.Attach(p.Descr.BlockMapping[slabblock]);
            if (p.IsPLS)
                p.Descr.BlockMapping[slabblock].Stress.InnerLoad.SetToConstOne();             // egenvikt

            // själva väggblocket
            SGBlock wallblock = p.AddBlock(new List<SGPoint> { x2y4, x3y4, x3y5, x2y5 });
            // The wall stands on the slab between x2 and x3, sharing corners x2y4 and x3y4. It is
            // the only block flagged as young concrete and takes handling index 2.
            wallblock.Name.GivenName = Xlator.XI("4d9d6085-164f-4be9-afbb-68bdc4187390", "Vägg");
            p.Descr.BlockMapping[wallblock].IsYoungConcrete = true;
            p.Descr.BlockMapping[wallblock].Handling = p.Descr.ListBlockHandling[2];
            p.Descr.BlockMapping[wallblock].Handling.RefManager.Attach(p.Descr.BlockMapping[wallblock]);
            p.Descr.BlockMapping[wallblock].Filling.Type = CDFillingYC.FillingType.HeightSpeed;  // ingen bottenfog
            // The wall's inner load uses a different setter from the slab's constant one.
            if (p.IsPLS)
                p.Descr.BlockMapping[wallblock].Stress.InnerLoad.SetToLHVertOrConstNonZero();

            // stativa randvillkor
            if (p.IsPLS) {
                // Restraints are set only in the stress variant. Translation and vertical rotation
                // use Full with NoLimit, while horizontal rotation uses Factor with NonZero; all
                // three pass 0.1.
                p.Descr.RestraintPLS.Translation.SetTo(CDRestraintPart.RestraintTypeEnum.Full, 0.1, CDRestraintPart.RestraintLimitTypeEnum.NoLimit);
                p.Descr.RestraintPLS.RotationVert.SetTo(CDRestraintPart.RestraintTypeEnum.Full, 0.1, CDRestraintPart.RestraintLimitTypeEnum.NoLimit);
                p.Descr.RestraintPLS.RotationHorz.SetTo(CDRestraintPart.RestraintTypeEnum.Factor, 0.1, CDRestraintPart.RestraintLimitTypeEnum.NonZero);
            }
            #endregion

            #region Measurement Channels

            // Channels start as null and are created only when p.IsPLS is false. Every later use
            // sits inside a matching !p.IsPLS block, so no null channel reaches RSChannelCurveDef.
            SGMeasurementChannel channel11 = null, channel21 = null, channel31 = null;
            SGMeasurementChannel channel12 = null, channel22 = null, channel32 = null;
            SGMeasurementChannel channel13 = null, channel23 = null, channel33 = null;
            SGMeasurementChannel channelair = null;
            if (!p.IsPLS) {
                // Nine channels on a three-by-three grid of measurement coordinates mx1..mx3 by
                // my1..my3, named channel{x}{y}. The air channel is created by type rather than by
                // position.
                channel11 = p.AddChannel("mx1", "my1", Xlator.XI("ca19190e-2890-4a22-9a1e-64014c0a6e8e", "Nedre yttre ung betong"));
                channel21 = p.AddChannel("mx2", "my1", Xlator.XI("9b56ff7a-f8fe-48e9-84fb-227b7586b5ea", "Nedre mitten ung betong"));
                channel31 = p.AddChannel("mx3", "my1", Xlator.XI("67e04487-eb37-4598-9a48-4ec30dd46788", "Nedre inre ung betong"));
                channel12 = p.AddChannel("mx1", "my2", Xlator.XI("1f73ca7e-e06e-4ab7-80c9-35b7bbaa385b", "Mitten yttre ung betong"));
                channel22 = p.AddChannel("mx2", "my2", Xlator.XI("57ba9972-90c5-46c7-aaa8-252587348087", "Mitten mitten ung betong"));
                channel32 = p.AddChannel("mx3", "my2", Xlator.XI("1c106d5b-9d8f-41e8-a140-ba8ee642dd7d", "Mitten inre ung betong"));
                channel13 = p.AddChannel("mx1", "my3", Xlator.XI("6d3d4fbe-52db-4e2b-ba96-02f599ab8189", "Övre yttre ung betong"));
                channel23 = p.AddChannel("mx2", "my3", Xlator.XI("6ab0114f-943e-4149-8f54-c8135863281f", "Övre mitten ung betong"));
                channel33 = p.AddChannel("mx3", "my3", Xlator.XI("a85c8bf9-2e5b-418b-9f8e-0bda2845e30e", "Övre inre ung betong"));
                channelair = p.AddChannel(SGMeasurementChannel.TypeEnum.Air, Xlator.XI("ab673140-a6ee-45ad-a121-e57fc42ef086", "Luft"));
            }

            #endregion

            #region Boundary and BlockMapping

            // sätt nu alla randvillkor
            SGBlockBound bb = groundblock.FindBound((x1y1 + x4y1) / 2, 0.0005);
            // Each FindBound call passes the midpoint of two adjacent corners of the block plus a
            // tolerance of 0.0005, picking out the edge between those corners. For example, with
            // x1 at 0 and x4 at 4, this call probes (2, y1), the middle of the bottom edge. The
            // same bb and bm variables are reused for every edge, so each lookup must be mapped
            // before the variable is reassigned.
            bb.Name.GivenName = Xlator.XI("96f59ab4-6e0f-4182-b889-1e0c317498e4", "Undre snitt");
            // Every NORMAL bound here is set in the same order: BoundType, then Handling, then
            // Attach on that handling's RefManager with the mapping.
            CDBlockBound bm = p.Descr.BlockMapping[groundblock].BoundMapping[bb];
            bm.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bm.Handling = btmyb;
            btmyb.RefManager.Attach(bm);

            // Some cuts are only named and get no BoundType or handling in this routine: the
            // ground block's left and right cuts and the right cuts of the insulation and slab.
            bb = groundblock.FindBound((x1y1 + x1y2) / 2, 0.0005);
            bb.Name.GivenName = Xlator.XI("cd53c423-efe7-4b1d-ae30-aab38da1783c", "Vänster snitt");    // ground block vänster

            bb = groundblock.FindBound((x4y1 + x4y2d) / 2, 0.0005);
            bb.Name.GivenName = Xlator.XI("ccfa388c-e170-4f82-89d8-50c8b606c944", "Höger snitt");  // ground block höger

            bb = groundblock.FindBound((x1y2 + x2y2) / 2, 0.0005);
            bb.Name.GivenName = Xlator.XI("dba984f2-0632-4939-b171-b71a7608a794", "Ovansida"); // groundblock överkant

            bm = p.Descr.BlockMapping[groundblock].BoundMapping[bb];
            bm.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bm.Handling = bdhtopyc2;
            bdhtopyc2.RefManager.Attach(bm);

            bb = insulationblock.FindBound((x4y2d + x4y2) / 2, 0.0005);
            bb.Name.GivenName = Xlator.XI("19387242-8203-4b90-b518-c04279142ecc", "Höger snitt");

            bb = slabblock.FindBound((x4y2 + x4y4) / 2, 0.0005);
            bb.Name.GivenName = Xlator.XI("045ca630-509a-4e61-a8a4-fcbf27784b66", "Höger snitt");  // slabblock höger

            // The slab top is split at x3. The part from x3 to x4 gets btopright, and the part
            // from x2 to x3, where the wall stands, gets btopleft.
            bb = slabblock.FindBound((x3y4 + x4y4) / 2, 0.0005);
            bb.Name.GivenName = Xlator.XI("6dd51b2b-df84-4dce-9a7b-79e2921bfad3", "Ovansida höger");

            bm = p.Descr.BlockMapping[slabblock].BoundMapping[bb];
            bm.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bm.Handling = btopright;
            btopright.RefManager.Attach(bm);

            bb = slabblock.FindBound((x2y4 + x3y4) / 2, 0.0005);
            bb.Name.GivenName = Xlator.XI("3d357110-2134-48be-9780-78b12b1c5661", "Ovansida vänster"); // slabblock, ovansida vänster gammal betong

            bm = p.Descr.BlockMapping[slabblock].BoundMapping[bb];
            bm.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bm.Handling = btopleft;
            btopleft.RefManager.Attach(bm);

            // Lower left face of the slab, from y2 to y3, uses the plain vertical handling verti.
            bb = slabblock.FindBound((x2y2 + x2y3) / 2, 0.0005);
            bb.Name.GivenName = Xlator.XI("64e03603-40f3-48aa-9a7f-999f4f95889c", "Vänster sida nedre del"); // slabblock, vänster sida nedre delen av plattan gammal betong

            bm = p.Descr.BlockMapping[slabblock].BoundMapping[bb];
            bm.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bm.Handling = verti;
            verti.RefManager.Attach(bm);

            // Upper left face of the slab, from y3 to y4, gets no handling of its own and is set
            // to COPY. The order of the next steps matters. bm still points at this slab mapping
            // when bb moves to the wall's left face, so CopyBoundary links the slab edge to the
            // wall edge. Only after that is bm reassigned to the wall's mapping.
            bb = slabblock.FindBound((x2y3 + x2y4) / 2, 0.0005);
            bb.Name.GivenName = Xlator.XI("4b967b6f-f957-46a6-bca9-554c1a897510", "Vänster sida övre del");  // vänsterkanten längst upp

            bm = p.Descr.BlockMapping[slabblock].BoundMapping[bb];
            bm.BoundType = CDBlockBound.BoundTypeType.COPY;

            bb = wallblock.FindBound((x2y4 + x2y5) / 2, 0.0005);
            bb.Name.GivenName = Xlator.XI("ff97f503-0c68-43e5-b4de-20f5c3fc1bbd", "Vänster sida"); // vänster sida

            // The copied wall bound records the copying slab bound in its CopyRefManager, in the
            // same way handlings record their users in RefManager.
            bm.CopyBoundary = p.Descr.BlockMapping[wallblock].BoundMapping[bb];  // bottenplattans kontaktyta
            bm.CopyBoundary.CopyRefManager.Attach(bm);

            // Same bb as the copy source: the wall's left face gets its own NORMAL handling, and
            // the slab's upper left face then copies it.
            bm = p.Descr.BlockMapping[wallblock].BoundMapping[bb];
            bm.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bm.Handling = bdhvertyc;
            bdhvertyc.RefManager.Attach(bm);

            // The wall's right face uses a handling object separate from the left one, so the two
            // sides can be changed independently.
            bb = wallblock.FindBound((x3y4 + x3y5) / 2, 0.0005);  // högerkanten
            bb.Name.GivenName = Xlator.XI("7079ba6e-a701-4b03-ae42-60d3de448a41", "Höger sida");

            bm = p.Descr.BlockMapping[wallblock].BoundMapping[bb];
            bm.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bm.Handling = bdhvertycright;
            bdhvertycright.RefManager.Attach(bm);

            // The top of the wall uses bdhtopyc, while the ground surface between x1 and x2 at y2
            // uses the separate bdhtopyc2.
            bb = wallblock.FindBound((x2y5 + x3y5) / 2, 0.0005);  // ovansidan
            bb.Name.GivenName = Xlator.XI("8df0b6d8-6ab5-4702-8d0f-2e3bf4835489", "Ovansida"); // top

            bm = p.Descr.BlockMapping[wallblock].BoundMapping[bb];
            bm.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            bm.Handling = bdhtopyc;
            bdhtopyc.RefManager.Attach(bm);

            ((CDAbsBound)p.Descr.BlockMapping[wallblock].MovingBound).Handling = bdhmoving;  // Moving bound
            // Attaches the wall's MovingBound itself to bdhmoving, completing the link set through
            // the cast above. A direct cast like that throws InvalidCastException if MovingBound
            // is not a CDAbsBound.
            bdhmoving.RefManager.Attach(p.Descr.BlockMapping[wallblock].MovingBound);

            // These three calls come after every block and bound has been mapped, so they work on
            // the finished description; moving them earlier would run them on a partly built one.
            // Mesh sizing comes last and reads p.Descr after filling and bound visibility are
            // updated.
            p.Descr.RecalcFilling();
            p.Descr.CheckBoundVisibility(false);

            p.MeshSize.Analyze(p.Descr);

            #endregion

            #region Results

            // Diagram definitions are added in a fixed sequence: general maps first, then heat
            // color maps and block curves, then either measured-versus-simulated curves or stress
            // diagrams depending on p.IsPLS.
            p.Results.AddDiagDef(new RSMeshDiagDef());

            p.Results.AddDiagDef(new RSEventListDef());

            p.Results.AddDiagDef(new RSEarlyFreezingMapDef());
            p.Results.AddDiagDef(new RSTMaxExceededMapDef());
            // The crack safety map is added only in the stress variant, the only one in which this
            // routine sets stress data on blocks.
            if (p.IsPLS)
                p.Results.AddDiagDef(new RSCrackSafetyFailedMapDef());

            // Three animated heat maps for temperature, maturity and strength share one label text
            // but pass separate keys to Xlator.XI.
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("225ff9e0-3a2b-4338-8ca9-9c2729565e04", "Animerad färgkarta"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat));
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("0975584a-f716-442c-ab83-348be1e9b2dd", "Animerad färgkarta"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat));
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("96b6fa2b-97f9-43e3-8f15-1d6c9c69cb3f", "Animerad färgkarta"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat));

            // Temperature curves cover both wall and slab with min, max and average, while the
            // maturity and strength curves after them cover only the wall, the young concrete
            // block.
            RSCurveDiagDef blockcurvedef = new RSCurveDiagDef(Xlator.XI("265887cb-9530-4b9d-a16d-93212557a1d9", "Blockens min/max/medel"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            blockcurvedef.ListDefs.Add(new RSBlockCurveDef(wallblock, RSMinMaxAveEnum.Min));
            blockcurvedef.ListDefs.Add(new RSBlockCurveDef(wallblock, RSMinMaxAveEnum.Max));
            blockcurvedef.ListDefs.Add(new RSBlockCurveDef(wallblock, RSMinMaxAveEnum.Ave));
            blockcurvedef.ListDefs.Add(new RSBlockCurveDef(slabblock, RSMinMaxAveEnum.Min));
            blockcurvedef.ListDefs.Add(new RSBlockCurveDef(slabblock, RSMinMaxAveEnum.Max));
            blockcurvedef.ListDefs.Add(new RSBlockCurveDef(slabblock, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(blockcurvedef);

            // blockcurvedef is given a new object each time; each one is added to p.Results before
            // the variable is reassigned, so no definition is lost.
            blockcurvedef = new RSCurveDiagDef(Xlator.XI("49c91280-d197-4192-97ee-cde10853061d", "Blockens min/max/medel"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            blockcurvedef.ListDefs.Add(new RSBlockCurveDef(wallblock, RSMinMaxAveEnum.Min));
            blockcurvedef.ListDefs.Add(new RSBlockCurveDef(wallblock, RSMinMaxAveEnum.Max));
            blockcurvedef.ListDefs.Add(new RSBlockCurveDef(wallblock, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(blockcurvedef);

            blockcurvedef = new RSCurveDiagDef(Xlator.XI("77a7c0b7-aacd-4ad5-a613-13999659d54e", "Blockens min/max/medel"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
            blockcurvedef.ListDefs.Add(new RSBlockCurveDef(wallblock, RSMinMaxAveEnum.Min));
            blockcurvedef.ListDefs.Add(new RSBlockCurveDef(wallblock, RSMinMaxAveEnum.Max));
            blockcurvedef.ListDefs.Add(new RSBlockCurveDef(wallblock, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(blockcurvedef);

            if (!p.IsPLS) {
                // Each of the nine wall channels adds two curves, one with false and one with true
                // as the second argument. The air channel adds a single false curve, and only to
                // this temperature diagram.
                RSCurveDiagDef tempcurvedef = new RSCurveDiagDef(Xlator.XI("0ba2a2c9-ea0a-43eb-9645-ee918c391250", "Mätdata jmf. simulering"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
                tempcurvedef.ListDefs.Add(new RSChannelCurveDef(channel11, false));
                tempcurvedef.ListDefs.Add(new RSChannelCurveDef(channel11, true));
                tempcurvedef.ListDefs.Add(new RSChannelCurveDef(channel21, false));
                tempcurvedef.ListDefs.Add(new RSChannelCurveDef(channel21, true));
                tempcurvedef.ListDefs.Add(new RSChannelCurveDef(channel31, false));
                tempcurvedef.ListDefs.Add(new RSChannelCurveDef(channel31, true));
                tempcurvedef.ListDefs.Add(new RSChannelCurveDef(channel12, false));
                tempcurvedef.ListDefs.Add(new RSChannelCurveDef(channel12, true));
                tempcurvedef.ListDefs.Add(new RSChannelCurveDef(channel22, false));
                tempcurvedef.ListDefs.Add(new RSChannelCurveDef(channel22, true));
                tempcurvedef.ListDefs.Add(new RSChannelCurveDef(channel32, false));
                tempcurvedef.ListDefs.Add(new RSChannelCurveDef(channel32, true));
                tempcurvedef.ListDefs.Add(new RSChannelCurveDef(channel13, false));
                tempcurvedef.ListDefs.Add(new RSChannelCurveDef(channel13, true));
                tempcurvedef.ListDefs.Add(new RSChannelCurveDef(channel23, false));
                tempcurvedef.ListDefs.Add(new RSChannelCurveDef(channel23, true));
                tempcurvedef.ListDefs.Add(new RSChannelCurveDef(channel33, false));
                tempcurvedef.ListDefs.Add(new RSChannelCurveDef(channel33, true));
                tempcurvedef.ListDefs.Add(new RSChannelCurveDef(channelair, false));
                p.Results.AddDiagDef(tempcurvedef);

                // The maturity diagram lists the same eighteen channel curves as the temperature
                // one but leaves out the air channel.
                RSCurveDiagDef timecurvedef = new RSCurveDiagDef(Xlator.XI("ec490a1f-6273-40ad-b513-edd21035436c", "Mätdata jmf. simulering"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
                timecurvedef.ListDefs.Add(new RSChannelCurveDef(channel11, false));
                timecurvedef.ListDefs.Add(new RSChannelCurveDef(channel11, true));
                timecurvedef.ListDefs.Add(new RSChannelCurveDef(channel21, false));
                timecurvedef.ListDefs.Add(new RSChannelCurveDef(channel21, true));
                timecurvedef.ListDefs.Add(new RSChannelCurveDef(channel31, false));
                timecurvedef.ListDefs.Add(new RSChannelCurveDef(channel31, true));
                timecurvedef.ListDefs.Add(new RSChannelCurveDef(channel12, false));
                timecurvedef.ListDefs.Add(new RSChannelCurveDef(channel12, true));
                timecurvedef.ListDefs.Add(new RSChannelCurveDef(channel22, false));
                timecurvedef.ListDefs.Add(new RSChannelCurveDef(channel22, true));
                timecurvedef.ListDefs.Add(new RSChannelCurveDef(channel32, false));
                timecurvedef.ListDefs.Add(new RSChannelCurveDef(channel32, true));
                timecurvedef.ListDefs.Add(new RSChannelCurveDef(channel13, false));
                timecurvedef.ListDefs.Add(new RSChannelCurveDef(channel13, true));
                timecurvedef.ListDefs.Add(new RSChannelCurveDef(channel23, false));
                timecurvedef.ListDefs.Add(new RSChannelCurveDef(channel23, true));
                timecurvedef.ListDefs.Add(new RSChannelCurveDef(channel33, false));
                timecurvedef.ListDefs.Add(new RSChannelCurveDef(channel33, true));
                p.Results.AddDiagDef(timecurvedef);

                // The strength diagram repeats the same eighteen channel curves, again without the
                // air channel.
                RSCurveDiagDef mcurvedef = new RSCurveDiagDef(Xlator.XI("1c0c8926-6598-4438-bd6d-b4a72e69810e", "Mätdata jmf. simulering"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
                mcurvedef.ListDefs.Add(new RSChannelCurveDef(channel11, false));
                mcurvedef.ListDefs.Add(new RSChannelCurveDef(channel11, true));
                mcurvedef.ListDefs.Add(new RSChannelCurveDef(channel21, false));
                mcurvedef.ListDefs.Add(new RSChannelCurveDef(channel21, true));
                mcurvedef.ListDefs.Add(new RSChannelCurveDef(channel31, false));
                mcurvedef.ListDefs.Add(new RSChannelCurveDef(channel31, true));
                mcurvedef.ListDefs.Add(new RSChannelCurveDef(channel12, false));
                mcurvedef.ListDefs.Add(new RSChannelCurveDef(channel12, true));
                mcurvedef.ListDefs.Add(new RSChannelCurveDef(channel22, false));
                mcurvedef.ListDefs.Add(new RSChannelCurveDef(channel22, true));
                mcurvedef.ListDefs.Add(new RSChannelCurveDef(channel32, false));
                mcurvedef.ListDefs.Add(new RSChannelCurveDef(channel32, true));
                mcurvedef.ListDefs.Add(new RSChannelCurveDef(channel13, false));
                mcurvedef.ListDefs.Add(new RSChannelCurveDef(channel13, true));
                mcurvedef.ListDefs.Add(new RSChannelCurveDef(channel23, false));
                mcurvedef.ListDefs.Add(new RSChannelCurveDef(channel23, true));
                mcurvedef.ListDefs.Add(new RSChannelCurveDef(channel33, false));
                mcurvedef.ListDefs.Add(new RSChannelCurveDef(channel33, true));
                p.Results.AddDiagDef(mcurvedef);
            }

            // Each stress quantity gets an animated map and a min/max/average curve set. Stress,
            // StressRatio, Strain and StrainRatio cover both wall and slab, while
            // EffectiveEmodulus and TensileStrength cover only the wall.
            if (p.IsPLS) {
                // Labels in this block go through Xlator.X with text only, unlike the Xlator.XI
                // calls elsewhere that also pass a key.
                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.Stress, RSSourceCompTypeEnum.Stress));
                blockcurvedef = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.Stress, RSSourceCompTypeEnum.Stress);
                blockcurvedef.ListDefs.Add(new RSBlockCurveDef(wallblock, RSMinMaxAveEnum.Min));
                blockcurvedef.ListDefs.Add(new RSBlockCurveDef(wallblock, RSMinMaxAveEnum.Max));
                blockcurvedef.ListDefs.Add(new RSBlockCurveDef(wallblock, RSMinMaxAveEnum.Ave));
                blockcurvedef.ListDefs.Add(new RSBlockCurveDef(slabblock, RSMinMaxAveEnum.Min));
                blockcurvedef.ListDefs.Add(new RSBlockCurveDef(slabblock, RSMinMaxAveEnum.Max));
                blockcurvedef.ListDefs.Add(new RSBlockCurveDef(slabblock, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(blockcurvedef);

                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.StressRatio, RSSourceCompTypeEnum.Stress));
                blockcurvedef = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.StressRatio, RSSourceCompTypeEnum.Stress);
                blockcurvedef.ListDefs.Add(new RSBlockCurveDef(wallblock, RSMinMaxAveEnum.Min));
                blockcurvedef.ListDefs.Add(new RSBlockCurveDef(wallblock, RSMinMaxAveEnum.Max));
                blockcurvedef.ListDefs.Add(new RSBlockCurveDef(wallblock, RSMinMaxAveEnum.Ave));
                blockcurvedef.ListDefs.Add(new RSBlockCurveDef(slabblock, RSMinMaxAveEnum.Min));
                blockcurvedef.ListDefs.Add(new RSBlockCurveDef(slabblock, RSMinMaxAveEnum.Max));
                blockcurvedef.ListDefs.Add(new RSBlockCurveDef(slabblock, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(blockcurvedef);

                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.Strain, RSSourceCompTypeEnum.Stress));
                blockcurvedef = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.Strain, RSSourceCompTypeEnum.Stress);
                blockcurvedef.ListDefs.Add(new RSBlockCurveDef(wallblock, RSMinMaxAveEnum.Min));
                blockcurvedef.ListDefs.Add(new RSBlockCurveDef(wallblock, RSMinMaxAveEnum.Max));
                blockcurvedef.ListDefs.Add(new RSBlockCurveDef(wallblock, RSMinMaxAveEnum.Ave));
                blockcurvedef.ListDefs.Add(new RSBlockCurveDef(slabblock, RSMinMaxAveEnum.Min));
                blockcurvedef.ListDefs.Add(new RSBlockCurveDef(slabblock, RSMinMaxAveEnum.Max));
                blockcurvedef.ListDefs.Add(new RSBlockCurveDef(slabblock, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(blockcurvedef);

                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.StrainRatio, RSSourceCompTypeEnum.Stress));
                blockcurvedef = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.StrainRatio, RSSourceCompTypeEnum.Stress);
                blockcurvedef.ListDefs.Add(new RSBlockCurveDef(wallblock, RSMinMaxAveEnum.Min));
                blockcurvedef.ListDefs.Add(new RSBlockCurveDef(wallblock, RSMinMaxAveEnum.Max));
                blockcurvedef.ListDefs.Add(new RSBlockCurveDef(wallblock, RSMinMaxAveEnum.Ave));
                blockcurvedef.ListDefs.Add(new RSBlockCurveDef(slabblock, RSMinMaxAveEnum.Min));
                blockcurvedef.ListDefs.Add(new RSBlockCurveDef(slabblock, RSMinMaxAveEnum.Max));
                blockcurvedef.ListDefs.Add(new RSBlockCurveDef(slabblock, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(blockcurvedef);

                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.EffectiveEmodulus, RSSourceCompTypeEnum.Stress));
                blockcurvedef = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.EffectiveEmodulus, RSSourceCompTypeEnum.Stress);
                blockcurvedef.ListDefs.Add(new RSBlockCurveDef(wallblock, RSMinMaxAveEnum.Min));
                blockcurvedef.ListDefs.Add(new RSBlockCurveDef(wallblock, RSMinMaxAveEnum.Max));
                blockcurvedef.ListDefs.Add(new RSBlockCurveDef(wallblock, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(blockcurvedef);

                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.TensileStrength, RSSourceCompTypeEnum.Stress));
                blockcurvedef = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.TensileStrength, RSSourceCompTypeEnum.Stress);
                blockcurvedef.ListDefs.Add(new RSBlockCurveDef(wallblock, RSMinMaxAveEnum.Min));
                blockcurvedef.ListDefs.Add(new RSBlockCurveDef(wallblock, RSMinMaxAveEnum.Max));
                blockcurvedef.ListDefs.Add(new RSBlockCurveDef(wallblock, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(blockcurvedef);
            }

            #endregion
        }
    }
}

/*
 * Builds a complete two-dimensional casting problem for a young concrete wall on a slab that rests
 * on ground. Handling objects are created first and added to p.Descr so that the later block and
 * bound setup can point at them. Three polygon blocks are then laid out from named size parameters
 * that SGSMWall06b supplies, and each block edge is bound to a handling or, in one case, copied
 * from another edge. Every reference made by assignment is matched by an Attach call on the
 * referenced object's RefManager. The flag p.IsPLS chooses between a stress setup and a
 * temperature setup with measurement channels, and result diagram definitions are added last.
 */
using System;
using System.Collections.Generic;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.StructureGeometry;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Problem
{
    public static class Wall06b
    {
        /// <summary>
        /// Fills an already created problem in place; the order of the regions matters because
        /// later steps index into lists and find bounds that earlier steps created.
        /// </summary>
        public static void Init(TELVINOProblem2D p)
        {
            #region Kabelhantering
            // Cable and hole handlings are created with their defaults and only added to the
            // description; nothing further down in Init reads ch1 or hh1.
            CDCableHandling ch1 = new CDCableHandling(Xlator.XI(
                "8e1a5803-13f4-47a8-994f-99d343aa6400", "Kabelhantering1"));
            p.Descr.ListCableHandling.Add(ch1);
            #endregion
            #region Rörhantering
            CDHoleHandling hh1 = new CDHoleHandling(Xlator.XI(
                "5de904de-ed81-4fb3-a38f-55fbe9c81095", "Rörhantering1"));
            p.Descr.ListHoleHandling.Add(hh1);
            #endregion
            #region väder
            // The one weather entry takes its moisture flag from the problem. Every weather-driven
            // bound handling below reads ListWeather[0], which is w1 only when the list was empty
            // before Init ran.
            CDWeather w1 = new CDWeather(Xlator.XI("6fa5ad8b-1d30-42e2-ad2a-5ebc37c37a19",
                "Vädret"), p.IsMoist);
            p.Descr.ListWeather.Add(w1);
            #endregion

            #region randhantering
            #region randhantering - rörlig, används endast för ytan (eller masjen, dock inte litzen) på vänster sida av vägg
            // This handling is never put on a fixed edge; it is assigned to the wall block's
            // MovingBound near the end of the bound setup, with TempDiff set to 5.0 here.
            CDBdHMoving rhm1 = new CDBdHMoving(Xlator.XI("a1301831-e6d4-4dd8-a7d8-7472ea390061",
                "Rörlig gjutrand"));
            rhm1.TempDiff = 5.0;
            p.Descr.ListBoundHandling.Add(rhm1);
            #endregion
            #region randhantering - värmeövergångstal i nederkant av mark
            // Constant handling for the bottom cut of the ground block, the edge p1–p4, with a
            // fixed transfer coefficient of 1000, layers switched off and a temperature of 6.
            CDBdHConstantNonAir rhc1 = new CDBdHConstantNonAir(Xlator.XI(
                "67b567ac-c14a-4c9b-ab86-36d3c44ce9b4", "Mark undre snitt"));
            rhc1.HTC.HTC = 1000;
            rhc1.HTC.UseLayers = false;
            rhc1.Temp = 6; // Kylt in från mark
            p.Descr.ListBoundHandling.Add(rhc1);
            #endregion
            #region randhantering - vädret på övre sidan av gjuten vägg
            // Each weather handling follows the same three steps: point Weather at the shared
            // weather entry, register the handling with that entry's RefManager so the reference
            // is recorded on both sides, then add it to ListBoundHandling. This one goes on the
            // wall's top edge p17–p18.
            CDBdHTopYC rhv1 = new CDBdHTopYC(Xlator.XI("8b506574-1953-42db-bed3-ba9a2eebdb52",
                "Ovansida ung betong"), false);
            rhv1.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(rhv1);
            p.Descr.ListBoundHandling.Add(rhv1);
            #endregion
            #region randhantering - vädret på övre sidan av övre delen på gjutna vägg
            // Used for the slab's top right edge p13–p14, the part of the slab top to the right of
            // the wall.
            CDBdHTopYC rhv1_sv = new CDBdHTopYC(Xlator.XI("ddd598e5-9f31-4bed-b1e4-661485760df0",
                "Ovansida höger gammal betong"), false);
            rhv1_sv.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(rhv1_sv);
            p.Descr.ListBoundHandling.Add(rhv1_sv);
            #endregion
            #region randhantering - vädret på övre sidan av nedre delen på gjutna vägg
            // Used for the slab's top edge p12–p13; that same segment is also the base edge of the
            // wall block b5.
            CDBdHTopYC rhv1_nv = new CDBdHTopYC(Xlator.XI("0fe0b401-d396-4501-ac86-67738289325d",
                "Ovansida vänster gammal betong"), false);
            rhv1_nv.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(rhv1_nv);
            p.Descr.ListBoundHandling.Add(rhv1_nv);
            #endregion
            #region randhantering - vädret på övre sidan av platta på mark
            // Used for the ground block's top edge p5–p6, the strip of ground top to the left of
            // the slab.
            CDBdHTopYC rhv1_pm = new CDBdHTopYC(Xlator.XI("f4ab1076-16b1-47f0-a1a5-52ff17497bcf",
                "Ovansida mark"), false);
            rhv1_pm.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(rhv1_pm);
            p.Descr.ListBoundHandling.Add(rhv1_pm);
            #endregion
            #region randhantering - vädret på vänster sida av gjuten vägg
            // Goes on the wall's left edge p12–p17. Through the COPY bound set up further down,
            // the slab's upper left segment p9–p12 also follows this edge.
            CDBdHVerticalYC rhv2 = new CDBdHVerticalYC(Xlator.XI("b91e6a94-406c-4767-a280-09156e6051da",
                "Vänster sida ung betong"), true, false);
            rhv2.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(rhv2);
            p.Descr.ListBoundHandling.Add(rhv2);
            #endregion
            #region randhantering - vädret på höger sida av gjuten vägg
            // Goes on the wall's right edge p13–p18.
            CDBdHVerticalYC rhv3 = new CDBdHVerticalYC(Xlator.XI("707bf6b1-25ba-46c3-b76e-607ece6c8180",
                "Höger sida ung betong"), true, false);

            rhv3.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(rhv3);
            p.Descr.ListBoundHandling.Add(rhv3);
            #endregion
            #region randhantering - vädret på vänster sida av platta på mark
            // Unlike the two handlings above, this is the plain vertical type and not the young
            // concrete one; it covers the slab's lower left segment p6–p9.
            CDBdHVertical rhv4 = new CDBdHVertical(Xlator.XI("3c0d3ecf-6c8c-423d-9688-8b4129447f8d",
                "Vänster sida platta på mark"), false);
            rhv4.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach(rhv4);
            p.Descr.ListBoundHandling.Add(rhv4);
            #endregion

            #endregion
            #region blockhantering
            // Block handlings are added in the order ground, old concrete, young concrete. The
            // block setup reads them back as ListBlockHandling[0], [1] and [2], so reordering
            // these calls, or a list that is not empty on entry, changes which block gets which
            // handling.
            p.Descr.ListBlockHandling.Add(new CDBlHGround(Xlator.XI("cdbb10dc-f34c-441c-aca5-d3f0415fdd4c",
                "Mark")));
            p.Descr.ListBlockHandling.Add(new CDBlHOldConcrete(Xlator.XI("f2fc721d-0751-4f06-8514-58a79aa8ec39",
                "Gammal betong"), p.Descr.SimType));
            p.Descr.ListBlockHandling.Add(new CDBlHYoungConcrete(Xlator.XI("b42fdd63-04ee-43c2-b085-2fb0af5425a3",
                "Ung betong"), p.Descr.SimType));
            #endregion

            #region storleksminne
            // The size manager must be set before any base point is added, because every
            // AddBasePoint call passes it to resolve the named coordinates.
            p.Geo.SizeManager = new SGSMWall06b();
            #endregion

            #region geometri
            // Points are named by the coordinates they take from the size names x1..x4 and y1..y5;
            // for example p6 is (x2, y2) and p13 is (x3, y4). Blocks that share an edge reuse the
            // same point objects.
            SGPoint p1 = p.Geo.AddBasePoint("x1", "y1", p.Geo.SizeManager);
            SGPoint p4 = p.Geo.AddBasePoint("x4", "y1", p.Geo.SizeManager);
            SGPoint p5 = p.Geo.AddBasePoint("x1", "y2", p.Geo.SizeManager);
            SGPoint p6 = p.Geo.AddBasePoint("x2", "y2", p.Geo.SizeManager);
            SGPoint p8 = p.Geo.AddBasePoint("x4", "y2", p.Geo.SizeManager);
            SGPoint p9 = p.Geo.AddBasePoint("x2", "y3", p.Geo.SizeManager);
            SGPoint p12 = p.Geo.AddBasePoint("x2", "y4", p.Geo.SizeManager);
            SGPoint p13 = p.Geo.AddBasePoint("x3", "y4", p.Geo.SizeManager);
            SGPoint p14 = p.Geo.AddBasePoint("x4", "y4", p.Geo.SizeManager);
            SGPoint p17 = p.Geo.AddBasePoint("x2", "y5", p.Geo.SizeManager);
            SGPoint p18 = p.Geo.AddBasePoint("x3", "y5", p.Geo.SizeManager);

            // The ground block spans x1..x4 and y1..y2. Vertex p6 splits its top side at x2, so
            // the part p5–p6 becomes a bound of its own, separate from the part p6–p8 under the
            // slab.
            SGBlock b1 = p.AddBlock(new List<SGPoint> { p1, p4, p8, p6, p5 });
            b1.Name.GivenName = Xlator.XI("cbe4cbfd-d80a-474f-b376-de19685ac093", "Mark");
            // The ground block is not young concrete, takes handling [0] and has its start
            // temperature set to the ground model.
            p.Descr.BlockMapping[b1].IsYoungConcrete = false;
            p.Descr.BlockMapping[b1].Handling = p.Descr.ListBlockHandling[0];
            p.Descr.BlockMapping[b1].Handling.RefManager.Attach(p.Descr.BlockMapping[b1]);
            p.Descr.BlockMapping[b1].StartTemp.TempType = CDStartTemp.StartTempType.GroundModel;
            // The slab spans x2..x4 and y2..y4. Point p9 splits its left side at y3 and p13 splits
            // its top at x3, which gives separate bounds for the lower left, upper left, wall base
            // and top right segments.
            SGBlock b4 = p.AddBlock(new List<SGPoint> { p6, p8, p14, p13, p12, p9 });
            b4.Name.GivenName = Xlator.XI("91659665-89ba-445b-a970-d5e610250294", "Platta på mark");
            p.Descr.BlockMapping[b4].IsYoungConcrete = false;
            // Only in the stress setup is the slab marked as a stress block, and only then does it
            // get a constant inner load.
            if (p.IsPLS)
            {
                p.Descr.BlockMapping[b4].IsStress = true;
            }
            p.Descr.BlockMapping[b4].Handling = p.Descr.ListBlockHandling[1];
            p.Descr.BlockMapping[b4].Handling.RefManager.Attach(p.Descr.BlockMapping[b4]);
            if (p.IsPLS)
            {
                p.Descr.BlockMapping[b4].Stress.InnerLoad.SetToConstOne();
            }
            // The wall block spans x2..x3 and y4..y5 and stands on the slab's edge p12–p13. It is
            // the only block marked as young concrete.
            SGBlock b5 = p.AddBlock(new List<SGPoint> { p12, p13, p18, p17 });
            b5.Name.GivenName = Xlator.XI("9de3995d-1b5a-407e-b466-7c7b0abca6ec", "Vägg");
            p.Descr.BlockMapping[b5].IsYoungConcrete = true;
            p.Descr.BlockMapping[b5].Handling = p.Descr.ListBlockHandling[2];
            p.Descr.BlockMapping[b5].Handling.RefManager.Attach(p.Descr.BlockMapping[b5]);
            // The filling type is set here, and RecalcFilling further down runs after the moving
            // bound has been assigned.
            p.Descr.BlockMapping[b5].Filling.Type = CDFillingYC.FillingType.HeightSpeed;
            if (p.IsPLS)
            {
                // The wall's inner load is set with a different call from the slab's constant one,
                // and only in the stress setup.
                p.Descr.BlockMapping[b5].Stress.InnerLoad.SetToLHVertOrConstNonZero();
            }
            if (p.IsPLS)
            {
                // Restraint for the stress setup: translation and vertical rotation are Full with
                // 0.1 and NoLimit, while horizontal rotation is Factor with 0.1 and NonZero.
                p.Descr.RestraintPLS.Translation.SetTo(
                    CDRestraintPart.RestraintTypeEnum.Full, 0.1,
                    CDRestraintPart.RestraintLimitTypeEnum.NoLimit);
                p.Descr.RestraintPLS.RotationVert.SetTo(
                    CDRestraintPart.RestraintTypeEnum.Full, 0.1,
                    CDRestraintPart.RestraintLimitTypeEnum.NoLimit);
                p.Descr.RestraintPLS.RotationHorz.SetTo(
                    CDRestraintPart.RestraintTypeEnum.Factor, 0.1,
                    CDRestraintPart.RestraintLimitTypeEnum.NonZero);
            }

            // The channels stay null in the stress setup. The comparison diagrams that use them
            // are built only under the same !p.IsPLS condition, so a null channel is never passed
            // on.
            SGMeasurementChannel mc1 = null;
            SGMeasurementChannel mc2 = null;
            SGMeasurementChannel mc3 = null;
            SGMeasurementChannel mc4 = null;
            SGMeasurementChannel mc5 = null;
            SGMeasurementChannel mc6 = null;
            SGMeasurementChannel mc7 = null;
            SGMeasurementChannel mc8 = null;
            SGMeasurementChannel mc9 = null;
            SGMeasurementChannel mc_luft = null;
            if (!p.IsPLS)
            {
                // Nine channels form a 3 by 3 grid from the size names mx1..mx3 and my1..my3, each
                // labelled by its position in the young concrete.
                mc1 = p.AddChannel("mx1", "my1", Xlator.XI("001cfe9d-58a7-4f91-ab01-e9b6b25b141c",
                    "Nedre yttre ung betong"));
                mc2 = p.AddChannel("mx2", "my1", Xlator.XI("fd82212d-4877-412c-87c9-cc2a6e63fd62",
                    "Nedre mitten ung betong"));
                mc3 = p.AddChannel("mx3", "my1", Xlator.XI("28fdad81-1172-43d5-8903-42e409de0747",
                    "Nedre inre ung betong"));
                mc4 = p.AddChannel("mx1", "my2", Xlator.XI("2b6c22d1-4830-4c38-a404-8415cb296f8c",
                    "Mitten yttre ung betong"));
                mc5 = p.AddChannel("mx2", "my2", Xlator.XI("d0422552-ce1d-4f71-a2b6-6edd89d45f43",
                    "Mitten mitten ung betong"));
                mc6 = p.AddChannel("mx3", "my2", Xlator.XI("1bbfc9e3-edcb-4544-a66c-6fe10426c942",
                    "Mitten inre ung betong"));
                mc7 = p.AddChannel("mx1", "my3", Xlator.XI("388c09cb-2772-4c32-a3b6-9d172510f800",
                    "Övre yttre ung betong"));
                mc8 = p.AddChannel("mx2", "my3", Xlator.XI("1f2f1728-8305-45cf-80dc-6ce606e07895",
                    "Övre mitten ung betong"));
                mc9 = p.AddChannel("mx3", "my3", Xlator.XI("0ca9e237-50d0-40af-b33a-a807f5d99c62",
                    "Övre inre ung betong"));
                // The air channel is added by type and has no coordinates, unlike the grid
                // channels.
                mc_luft = p.AddChannel(SGMeasurementChannel.TypeEnum.Air, Xlator.XI(
                    "d4d135e0-529d-486e-922f-4571a0cbcea6", "Luft"));
            }

            #region Hantering av block randen
            // Randhantering för block Mark
            SGBlockBound bb1 = b1.FindBound((p1 + p4) / 2, 0.0005);
            // FindBound picks the edge of b1 that lies within 0.0005 of the given point. Using the
            // midpoint of two adjacent vertices singles out the one edge between them, while a
            // vertex would touch two edges; (p1 + p4) / 2 is ((x1 + x4) / 2, y1), which is the
            // bottom edge.
            bb1.Name.GivenName = Xlator.XI("d5041ac7-5186-4fe5-9a95-e7e8812e7262", "Undre snitt");
            // The mapped bound is set to NORMAL, given the handling, and registered with that
            // handling's RefManager, the same pattern as for the weather links.
            CDBlockBound rb1 = p.Descr.BlockMapping[b1].BoundMapping[bb1];
            rb1.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            rb1.Handling = rhc1;
            rhc1.RefManager.Attach(rb1);
            // The left and right cuts of the ground block are only renamed here; Init does not
            // change their bound entries.
            bb1 = b1.FindBound((p1 + p5) / 2, 0.0005);
            bb1.Name.GivenName = Xlator.XI("2037cb87-86c2-4056-9893-ae0542e0702d", "Vänster snitt");
            bb1 = b1.FindBound((p4 + p8) / 2, 0.0005);
            bb1.Name.GivenName = Xlator.XI("9d4aacd9-8eb0-4d70-9eac-46ccc1a00b36", "Höger snitt");
            // The ground top left of the slab, p5–p6, gets the ground-top weather handling.
            bb1 = b1.FindBound((p5 + p6) / 2, 0.0005);
            bb1.Name.GivenName = Xlator.XI("9ce83dda-0787-4de1-9897-c97a6c26a11b", "Ovansida");
            rb1 = p.Descr.BlockMapping[b1].BoundMapping[bb1];
            rb1.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            rb1.Handling = rhv1_pm;
            rhv1_pm.RefManager.Attach(rb1);

            // Randhantering för block Platta på mark
            SGBlockBound bb4 = b4.FindBound((p8 + p14) / 2, 0.0005);
            // The slab's right edge p8–p14 is only renamed here; Init does not change its bound
            // entry.
            bb4.Name.GivenName = Xlator.XI("22eca969-d0cc-4d5a-8c19-0ea4ca112983", "Höger snitt");
            bb4 = b4.FindBound((p13 + p14) / 2, 0.0005);
            bb4.Name.GivenName = Xlator.XI("5dd03ec3-8f5e-4030-bf84-9527dffdc560", "Ovansida höger");
            CDBlockBound rb4 = p.Descr.BlockMapping[b4].BoundMapping[bb4];
            rb4.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            rb4.Handling = rhv1_sv;
            rhv1_sv.RefManager.Attach(rb4);
            // This is the slab side of the edge that the wall block b5 stands on.
            bb4 = b4.FindBound((p12 + p13) / 2, 0.0005);
            bb4.Name.GivenName = Xlator.XI("e1ee3711-022f-49e1-b7ed-ee0bcdf6d852", "Ovansida vänster");
            rb4 = p.Descr.BlockMapping[b4].BoundMapping[bb4];
            rb4.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            rb4.Handling = rhv1_nv;
            rhv1_nv.RefManager.Attach(rb4);
            // The lower left segment p6–p9 runs from the ground top at y2 up to the split point at
            // y3.
            bb4 = b4.FindBound((p6 + p9) / 2, 0.0005);
            bb4.Name.GivenName = Xlator.XI("6dee0a41-a7f6-4d3e-bc35-c3e09fe1faee", "Vänster sida nedre del");
            rb4 = p.Descr.BlockMapping[b4].BoundMapping[bb4];
            rb4.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            rb4.Handling = rhv4;
            rhv4.RefManager.Attach(rb4);
            // The upper left segment p9–p12 lies on the same line x2 as the wall's left edge. It
            // is set to COPY instead of getting a handling of its own.
            bb4 = b4.FindBound((p9 + p12) / 2, 0.0005);
            bb4.Name.GivenName = Xlator.XI("b9fad106-c02e-4956-bc0a-10e0d81bcac4", "Vänster sida övre del");
            rb4 = p.Descr.BlockMapping[b4].BoundMapping[bb4];
            rb4.BoundType = CDBlockBound.BoundTypeType.COPY;
            // The wall's left bound is looked up here, before it is named below, so that the slab
            // segment can copy it. The copier is registered through CopyRefManager, not
            // RefManager, which is the pair used for COPY links.
            CDBlockBound rb5 = p.Descr.BlockMapping[b5].BoundMapping[b5.FindBound((p12 + p17) / 2, 0.0005)];
            rb4.CopyBoundary = rb5;
            rb5.CopyRefManager.Attach(rb4);

            // Randhantering för block Vägg
            SGBlockBound bb5 = b5.FindBound((p12 + p17) / 2, 0.0005);
            // This is the same bound that was fetched above for the copy; it now gets the
            // left-side weather handling that the copied slab segment follows.
            bb5.Name.GivenName = Xlator.XI("e8516eae-7f10-476a-9009-7dd9b63f61e2", "Vänster sida");
            rb5 = p.Descr.BlockMapping[b5].BoundMapping[bb5];
            rb5.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            rb5.Handling = rhv2;
            rhv2.RefManager.Attach(rb5);
            bb5 = b5.FindBound((p13 + p18) / 2, 0.0005);
            bb5.Name.GivenName = Xlator.XI("d67e5d40-3345-42b1-8fe5-b3c20178b818", "Höger sida");
            rb5 = p.Descr.BlockMapping[b5].BoundMapping[bb5];
            rb5.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            rb5.Handling = rhv3;
            rhv3.RefManager.Attach(rb5);
            // The wall top p17–p18 gets the young concrete top handling rhv1.
            bb5 = b5.FindBound((p17 + p18) / 2, 0.0005);
            bb5.Name.GivenName = Xlator.XI("a25bc800-6090-48c5-9606-b4f5c0b17d70", "Ovansida");
            rb5 = p.Descr.BlockMapping[b5].BoundMapping[bb5];
            rb5.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            rb5.Handling = rhv1;
            rhv1.RefManager.Attach(rb5);
            //Från och med här är det intryckta randen som gäller
            p.Descr.BlockMapping[b5].MovingBound.Handling = rhm1;
            rhm1.RefManager.Attach(p.Descr.BlockMapping[b5].MovingBound);
            #endregion
            #endregion

            //Intryckning av gjutrand på vänster sida av vägg
            p.Descr.RecalcFilling();
            // Both calls come after every handling, copy and moving bound is set, so they work on
            // the final description.
            p.Descr.CheckBoundVisibility(false);

            #region Meshstorleken
            // Mesh size analysis takes the finished description, so it has to stay after all block
            // and bound setup.
            p.MeshSize.Analyze(p.Descr);
            #endregion
            #region Resultatdiagram för presentationsprogrammet
            // These map diagrams are added in both setups; the crack safety map is added only in
            // the stress setup.
            p.Results.AddDiagDef(new RSMeshDiagDef());
            p.Results.AddDiagDef(new RSEventListDef());
            p.Results.AddDiagDef(new RSEarlyFreezingMapDef());
            p.Results.AddDiagDef(new RSTMaxExceededMapDef());
            if (p.IsPLS)
            {
                p.Results.AddDiagDef(new RSCrackSafetyFailedMapDef());
            }

            // The three animated maps share the same label text but have separate keys, and differ
            // only in the value shown: temperature, maturity and strength from the heat
            // computation.
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("5e277130-227a-4fbd-bdc7-7bc2fdd92947",
                "Animerad färgkarta"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat));
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("0482780f-60b1-4c8d-b76f-0036e95d37db",
                "Animerad färgkarta"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat));
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("b8002bc4-9eec-4cfc-9531-086e42100830",
                "Animerad färgkarta"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat));
            #region min, max, pnt
            // The temperature curves cover both the wall b5 and the slab b4, with min, max and
            // average for each. The maturity and strength curves below cover only b5, the single
            // young concrete block.
            RSCurveDiagDef d = new RSCurveDiagDef(Xlator.XI("845246d6-7238-4ebe-9477-dc3b106d38b3",
                "Blockens min/max/medel"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            d.ListDefs.Add(new RSBlockCurveDef(b5, RSMinMaxAveEnum.Min));
            d.ListDefs.Add(new RSBlockCurveDef(b5, RSMinMaxAveEnum.Max));
            d.ListDefs.Add(new RSBlockCurveDef(b5, RSMinMaxAveEnum.Ave));
            d.ListDefs.Add(new RSBlockCurveDef(b4, RSMinMaxAveEnum.Min));
            d.ListDefs.Add(new RSBlockCurveDef(b4, RSMinMaxAveEnum.Max));
            d.ListDefs.Add(new RSBlockCurveDef(b4, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(d);
            d = new RSCurveDiagDef(Xlator.XI("f7f8c380-120a-4f96-9c2b-fb71f3d8d400",
                "Blockens min/max/medel"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            d.ListDefs.Add(new RSBlockCurveDef(b5, RSMinMaxAveEnum.Min));
            d.ListDefs.Add(new RSBlockCurveDef(b5, RSMinMaxAveEnum.Max));
            d.ListDefs.Add(new RSBlockCurveDef(b5, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(d);
            d = new RSCurveDiagDef(Xlator.XI("82764312-74bf-45f4-b819-89e3afba3244",
                "Blockens min/max/medel"), RSResultValueTypeEnum.Strength,
                RSSourceCompTypeEnum.Heat);
            d.ListDefs.Add(new RSBlockCurveDef(b5, RSMinMaxAveEnum.Min));
            d.ListDefs.Add(new RSBlockCurveDef(b5, RSMinMaxAveEnum.Max));
            d.ListDefs.Add(new RSBlockCurveDef(b5, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(d);
            #endregion
            #region pb jmf med sim
            if (!p.IsPLS)
            {
                // Each grid channel is added twice, once with false and once with true. The air
                // channel appears only once, with false, and only in the temperature diagram.
                d = new RSCurveDiagDef(Xlator.XI("81ab391b-8541-45d8-b544-d5ccd4e1504e",
                    "Mätdata jmf. simulering"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
                d.ListDefs.Add(new RSChannelCurveDef(mc1, false));
                d.ListDefs.Add(new RSChannelCurveDef(mc1, true));
                d.ListDefs.Add(new RSChannelCurveDef(mc2, false));
                d.ListDefs.Add(new RSChannelCurveDef(mc2, true));
                d.ListDefs.Add(new RSChannelCurveDef(mc3, false));
                d.ListDefs.Add(new RSChannelCurveDef(mc3, true));
                d.ListDefs.Add(new RSChannelCurveDef(mc4, false));
                d.ListDefs.Add(new RSChannelCurveDef(mc4, true));
                d.ListDefs.Add(new RSChannelCurveDef(mc5, false));
                d.ListDefs.Add(new RSChannelCurveDef(mc5, true));
                d.ListDefs.Add(new RSChannelCurveDef(mc6, false));
                d.ListDefs.Add(new RSChannelCurveDef(mc6, true));
                d.ListDefs.Add(new RSChannelCurveDef(mc7, false));
                d.ListDefs.Add(new RSChannelCurveDef(mc7, true));
                d.ListDefs.Add(new RSChannelCurveDef(mc8, false));
                d.ListDefs.Add(new RSChannelCurveDef(mc8, true));
                d.ListDefs.Add(new RSChannelCurveDef(mc9, false));
                d.ListDefs.Add(new RSChannelCurveDef(mc9, true));
                d.ListDefs.Add(new RSChannelCurveDef(mc_luft, false));
                p.Results.AddDiagDef(d);
                // Maturity comparison uses the same nine channel pairs but leaves out the air
                // channel.
                d = new RSCurveDiagDef(Xlator.XI("2027c164-8348-491a-a51c-a2fb5f15165f",
                    "Mätdata jmf. simulering"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
                d.ListDefs.Add(new RSChannelCurveDef(mc1, false));
                d.ListDefs.Add(new RSChannelCurveDef(mc1, true));
                d.ListDefs.Add(new RSChannelCurveDef(mc2, false));
                d.ListDefs.Add(new RSChannelCurveDef(mc2, true));
                d.ListDefs.Add(new RSChannelCurveDef(mc3, false));
                d.ListDefs.Add(new RSChannelCurveDef(mc3, true));
                d.ListDefs.Add(new RSChannelCurveDef(mc4, false));
                d.ListDefs.Add(new RSChannelCurveDef(mc4, true));
                d.ListDefs.Add(new RSChannelCurveDef(mc5, false));
                d.ListDefs.Add(new RSChannelCurveDef(mc5, true));
                d.ListDefs.Add(new RSChannelCurveDef(mc6, false));
                d.ListDefs.Add(new RSChannelCurveDef(mc6, true));
                d.ListDefs.Add(new RSChannelCurveDef(mc7, false));
                d.ListDefs.Add(new RSChannelCurveDef(mc7, true));
                d.ListDefs.Add(new RSChannelCurveDef(mc8, false));
                d.ListDefs.Add(new RSChannelCurveDef(mc8, true));
                d.ListDefs.Add(new RSChannelCurveDef(mc9, false));
                d.ListDefs.Add(new RSChannelCurveDef(mc9, true));
                p.Results.AddDiagDef(d);
                // Strength comparison repeats the maturity channel list exactly.
                d = new RSCurveDiagDef(Xlator.XI("038eb80f-eed6-471b-b449-a177f30d20c0",
                    "Mätdata jmf. simulering"), RSResultValueTypeEnum.Strength,
                    RSSourceCompTypeEnum.Heat);
                d.ListDefs.Add(new RSChannelCurveDef(mc1, false));
                d.ListDefs.Add(new RSChannelCurveDef(mc1, true));
                d.ListDefs.Add(new RSChannelCurveDef(mc2, false));
                d.ListDefs.Add(new RSChannelCurveDef(mc2, true));
                d.ListDefs.Add(new RSChannelCurveDef(mc3, false));
                d.ListDefs.Add(new RSChannelCurveDef(mc3, true));
                d.ListDefs.Add(new RSChannelCurveDef(mc4, false));
                d.ListDefs.Add(new RSChannelCurveDef(mc4, true));
                d.ListDefs.Add(new RSChannelCurveDef(mc5, false));
                d.ListDefs.Add(new RSChannelCurveDef(mc5, true));
                d.ListDefs.Add(new RSChannelCurveDef(mc6, false));
                d.ListDefs.Add(new RSChannelCurveDef(mc6, true));
                d.ListDefs.Add(new RSChannelCurveDef(mc7, false));
                d.ListDefs.Add(new RSChannelCurveDef(mc7, true));
                d.ListDefs.Add(new RSChannelCurveDef(mc8, false));
                d.ListDefs.Add(new RSChannelCurveDef(mc8, true));
                d.ListDefs.Add(new RSChannelCurveDef(mc9, false));
                d.ListDefs.Add(new RSChannelCurveDef(mc9, true));
                p.Results.AddDiagDef(d);
            }
            #endregion
            if (p.IsPLS)
            {
                // These stress-setup labels are built with Xlator.X from the text alone, whereas
                // every other label in Init passes a key to Xlator.XI.
                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"),
                    RSResultValueTypeEnum.Stress, RSSourceCompTypeEnum.Stress));
                // Stress, stress ratio, strain and strain ratio curves include both b5 and b4,
                // matching the two blocks that get inner loads in the stress setup.
                d = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"),
                    RSResultValueTypeEnum.Stress, RSSourceCompTypeEnum.Stress);
                d.ListDefs.Add(new RSBlockCurveDef(b5, RSMinMaxAveEnum.Min));
                d.ListDefs.Add(new RSBlockCurveDef(b5, RSMinMaxAveEnum.Max));
                d.ListDefs.Add(new RSBlockCurveDef(b5, RSMinMaxAveEnum.Ave));
                d.ListDefs.Add(new RSBlockCurveDef(b4, RSMinMaxAveEnum.Min));
                d.ListDefs.Add(new RSBlockCurveDef(b4, RSMinMaxAveEnum.Max));
                d.ListDefs.Add(new RSBlockCurveDef(b4, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(d);
                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"),
                    RSResultValueTypeEnum.StressRatio, RSSourceCompTypeEnum.Stress));
                d = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"),
                    RSResultValueTypeEnum.StressRatio, RSSourceCompTypeEnum.Stress);
                d.ListDefs.Add(new RSBlockCurveDef(b5, RSMinMaxAveEnum.Min));
                d.ListDefs.Add(new RSBlockCurveDef(b5, RSMinMaxAveEnum.Max));
                d.ListDefs.Add(new RSBlockCurveDef(b5, RSMinMaxAveEnum.Ave));
                d.ListDefs.Add(new RSBlockCurveDef(b4, RSMinMaxAveEnum.Min));
                d.ListDefs.Add(new RSBlockCurveDef(b4, RSMinMaxAveEnum.Max));
                d.ListDefs.Add(new RSBlockCurveDef(b4, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(d);
                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"),
                    RSResultValueTypeEnum.Strain, RSSourceCompTypeEnum.Stress));
                d = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"),
                    RSResultValueTypeEnum.Strain, RSSourceCompTypeEnum.Stress);
                d.ListDefs.Add(new RSBlockCurveDef(b5, RSMinMaxAveEnum.Min));
                d.ListDefs.Add(new RSBlockCurveDef(b5, RSMinMaxAveEnum.Max));
                d.ListDefs.Add(new RSBlockCurveDef(b5, RSMinMaxAveEnum.Ave));
                d.ListDefs.Add(new RSBlockCurveDef(b4, RSMinMaxAveEnum.Min));
                d.ListDefs.Add(new RSBlockCurveDef(b4, RSMinMaxAveEnum.Max));
                d.ListDefs.Add(new RSBlockCurveDef(b4, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(d);
                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"),
                    RSResultValueTypeEnum.StrainRatio, RSSourceCompTypeEnum.Stress));
                d = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"),
                    RSResultValueTypeEnum.StrainRatio, RSSourceCompTypeEnum.Stress);
                d.ListDefs.Add(new RSBlockCurveDef(b5, RSMinMaxAveEnum.Min));
                d.ListDefs.Add(new RSBlockCurveDef(b5, RSMinMaxAveEnum.Max));
                d.ListDefs.Add(new RSBlockCurveDef(b5, RSMinMaxAveEnum.Ave));
                d.ListDefs.Add(new RSBlockCurveDef(b4, RSMinMaxAveEnum.Min));
                d.ListDefs.Add(new RSBlockCurveDef(b4, RSMinMaxAveEnum.Max));
                d.ListDefs.Add(new RSBlockCurveDef(b4, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(d);
                // Effective modulus and tensile strength curves are defined for the wall b5 only.
                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"),
                    RSResultValueTypeEnum.EffectiveEmodulus, RSSourceCompTypeEnum.Stress));
                d = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"),
                    RSResultValueTypeEnum.EffectiveEmodulus, RSSourceCompTypeEnum.Stress);
                d.ListDefs.Add(new RSBlockCurveDef(b5, RSMinMaxAveEnum.Min));
                d.ListDefs.Add(new RSBlockCurveDef(b5, RSMinMaxAveEnum.Max));
                d.ListDefs.Add(new RSBlockCurveDef(b5, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(d);
                p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"),
                    RSResultValueTypeEnum.TensileStrength, RSSourceCompTypeEnum.Stress));
                d = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"),
                    RSResultValueTypeEnum.TensileStrength, RSSourceCompTypeEnum.Stress);
                d.ListDefs.Add(new RSBlockCurveDef(b5, RSMinMaxAveEnum.Min));
                d.ListDefs.Add(new RSBlockCurveDef(b5, RSMinMaxAveEnum.Max));
                d.ListDefs.Add(new RSBlockCurveDef(b5, RSMinMaxAveEnum.Ave));
                p.Results.AddDiagDef(d);
            }
            #endregion
        }
    }
}

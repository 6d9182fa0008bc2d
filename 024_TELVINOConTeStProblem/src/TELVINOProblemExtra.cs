/*
 * Builds example setups for a two-dimensional TELVINOProblem2D, covering measurement channels,
 * casting handlings, geometry and result diagrams. Measurement.Init adds ten unpositioned,
 * measurement-only channels and registers three curve diagrams that plot all ten, one each for
 * temperature, maturity and strength. Column02.Init builds a complete problem from one rectangular
 * block in a fixed order. It fills the handling lists in p.Descr first, then builds geometry from
 * named sizes, then adds channels and wires the boundaries. It finishes with filling, visibility
 * and mesh analysis, then registers the result diagrams. Wherever a handling is linked to an
 * object, the code both assigns the reference and calls Attach on the handling's RefManager, and
 * the two steps are kept paired throughout.
 */
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.PLSComputation;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.StructureGeometry;

using System.Collections.Generic;

namespace TELVINO.ConTeSt.Problem
{
    /// <summary>
    /// Krav:
    /// addera mätkanaler, ange vilka som är relevanta för simulering.
    /// </summary>
    public static class Measurement
    {
        /// <summary>
        /// Fills p with ten channels and three diagrams without touching geometry, so the channels
        /// carry no coordinates. Adding or removing a channel means editing its creation line and
        /// its curve line in each of the three diagram blocks below.
        /// </summary>
        public static void Init(TELVINOProblem2D p)
        {
            // The variables chmc0 to chmc9 are created in this order, and every diagram below
            // lists their curves in the same order.
            SGMeasurementChannel chmc0 = p.AddChannel(SGMeasurementChannel.TypeEnum.OnlyMeasurement, "");
            SGMeasurementChannel chmc1 = p.AddChannel(SGMeasurementChannel.TypeEnum.OnlyMeasurement, "");
            SGMeasurementChannel chmc2 = p.AddChannel(SGMeasurementChannel.TypeEnum.OnlyMeasurement, "");
            SGMeasurementChannel chmc3 = p.AddChannel(SGMeasurementChannel.TypeEnum.OnlyMeasurement, "");
            SGMeasurementChannel chmc4 = p.AddChannel(SGMeasurementChannel.TypeEnum.OnlyMeasurement, "");
            SGMeasurementChannel chmc5 = p.AddChannel(SGMeasurementChannel.TypeEnum.OnlyMeasurement, "");
            SGMeasurementChannel chmc6 = p.AddChannel(SGMeasurementChannel.TypeEnum.OnlyMeasurement, "");
            SGMeasurementChannel chmc7 = p.AddChannel(SGMeasurementChannel.TypeEnum.OnlyMeasurement, "");
            SGMeasurementChannel chmc8 = p.AddChannel(SGMeasurementChannel.TypeEnum.OnlyMeasurement, "");
            SGMeasurementChannel chmc9 = p.AddChannel(SGMeasurementChannel.TypeEnum.OnlyMeasurement, "");
            // This is the first of three diagram blocks that differ only in their key and result
            // value type (Temperature, then Maturity, then Strength). All three use the Heat
            // source and the same ten channels.
            RSCurveDiagDef diag = new RSCurveDiagDef(Xlator.XI("63d17b78-b246-4188-b636-57004d21e439", "Mätdata"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            // Every curve passes false as the second argument. Column02 pairs each positioned
            // channel's false curve with a true one, but this method adds only the false variant.
            diag.ListDefs.Add((RSAbsCurveDef)new RSChannelCurveDef(chmc0, false));
            diag.ListDefs.Add((RSAbsCurveDef)new RSChannelCurveDef(chmc1, false));
            diag.ListDefs.Add((RSAbsCurveDef)new RSChannelCurveDef(chmc2, false));
            diag.ListDefs.Add((RSAbsCurveDef)new RSChannelCurveDef(chmc3, false));
            diag.ListDefs.Add((RSAbsCurveDef)new RSChannelCurveDef(chmc4, false));
            diag.ListDefs.Add((RSAbsCurveDef)new RSChannelCurveDef(chmc5, false));
            diag.ListDefs.Add((RSAbsCurveDef)new RSChannelCurveDef(chmc6, false));
            diag.ListDefs.Add((RSAbsCurveDef)new RSChannelCurveDef(chmc7, false));
            diag.ListDefs.Add((RSAbsCurveDef)new RSChannelCurveDef(chmc8, false));
            diag.ListDefs.Add((RSAbsCurveDef)new RSChannelCurveDef(chmc9, false));
            // The diagram is registered only after all ten curves are in its list. The next line
            // then points diag at a new object, so this registered diagram is not changed
            // afterwards.
            p.Results.AddDiagDef((RSAbsDiagDef)diag);
            diag = new RSCurveDiagDef(Xlator.XI("22e3a323-5fcf-4763-9013-9dab15d19b25", "Mätdata"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            diag.ListDefs.Add((RSAbsCurveDef)new RSChannelCurveDef(chmc0, false));
            diag.ListDefs.Add((RSAbsCurveDef)new RSChannelCurveDef(chmc1, false));
            diag.ListDefs.Add((RSAbsCurveDef)new RSChannelCurveDef(chmc2, false));
            diag.ListDefs.Add((RSAbsCurveDef)new RSChannelCurveDef(chmc3, false));
            diag.ListDefs.Add((RSAbsCurveDef)new RSChannelCurveDef(chmc4, false));
            diag.ListDefs.Add((RSAbsCurveDef)new RSChannelCurveDef(chmc5, false));
            diag.ListDefs.Add((RSAbsCurveDef)new RSChannelCurveDef(chmc6, false));
            diag.ListDefs.Add((RSAbsCurveDef)new RSChannelCurveDef(chmc7, false));
            diag.ListDefs.Add((RSAbsCurveDef)new RSChannelCurveDef(chmc8, false));
            diag.ListDefs.Add((RSAbsCurveDef)new RSChannelCurveDef(chmc9, false));
            p.Results.AddDiagDef((RSAbsDiagDef)diag);
            diag = new RSCurveDiagDef(Xlator.XI("0459a562-fca9-41f2-98ce-26893e9347e9", "Mätdata"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
            diag.ListDefs.Add((RSAbsCurveDef)new RSChannelCurveDef(chmc0, false));
            diag.ListDefs.Add((RSAbsCurveDef)new RSChannelCurveDef(chmc1, false));
            diag.ListDefs.Add((RSAbsCurveDef)new RSChannelCurveDef(chmc2, false));
            diag.ListDefs.Add((RSAbsCurveDef)new RSChannelCurveDef(chmc3, false));
            diag.ListDefs.Add((RSAbsCurveDef)new RSChannelCurveDef(chmc4, false));
            diag.ListDefs.Add((RSAbsCurveDef)new RSChannelCurveDef(chmc5, false));
            diag.ListDefs.Add((RSAbsCurveDef)new RSChannelCurveDef(chmc6, false));
            diag.ListDefs.Add((RSAbsCurveDef)new RSChannelCurveDef(chmc7, false));
            diag.ListDefs.Add((RSAbsCurveDef)new RSChannelCurveDef(chmc8, false));
            diag.ListDefs.Add((RSAbsCurveDef)new RSChannelCurveDef(chmc9, false));
            p.Results.AddDiagDef((RSAbsDiagDef)diag);
        }
    }

    /// <summary>
    /// Exempel på en problembeskrivning: pelare med fyrkantigt tvärsnitt.
    /// </summary>
    public static class Column02
    {
        /// <summary>
        /// Fyrkantigt tvärsnitt med kanaler och randvillkor.
        /// </summary>
        /// <param name="p"></param>
        public static void Init(TELVINOProblem2D p)
        {
            // Column02.Init's steps depend on one another's order. Handling objects must exist in
            // p.Descr before the block and bounds refer to them, and RecalcFilling and the mesh
            // analysis come only after all wiring is done.
            p.CrossSection = TELVINOProblem2D.CrossSectionType.Horizontal;
            //Cable handling
            p.Descr.ListCableHandling.Add(new CastingDescription.CDCableHandling(Xlator.XI("f9be9e05-0096-4520-995e-714a6df88498", "Kabelhantering1")));
            //Hole handling
            p.Descr.ListHoleHandling.Add(new CastingDescription.CDHoleHandling(Xlator.XI("469f8d13-5315-4299-8c18-5148113622e1", "Rörhantering1")));
            //Weather handling
            p.Descr.ListWeather.Add(new CastingDescription.CDWeather(Xlator.XI("0d2331e7-5e57-4ff8-99aa-397b61dc6f2f", "Vädret"), p.IsMoist));

            //Bound handling
            CastingDescription.CDBdHMoving cdbhmoving = new CastingDescription.CDBdHMoving(Xlator.XI("c4d6c09f-95ca-4840-bacb-cec79cda2451", "Rörlig gjutrand"));
            // TempDiff is set to 5 on the moving-bound handling before it is added to the list and
            // later assigned to the block's MovingBound.
            cdbhmoving.TempDiff = 5;
            p.Descr.ListBoundHandling.Add(cdbhmoving);

            // The constructor flags (true, false) are passed as they stand. This handling is used
            // below as the block's compound bound.
            CastingDescription.CDBdHVerticalYC cdbh0 = new CastingDescription.CDBdHVerticalYC(Xlator.XI("347e11c5-6c6d-44c7-964b-c4bf31d51a82", "Utsida ung betong"), true, false);
            // Reading index 0 picks the weather entry added just above only if ListWeather held
            // nothing before this method ran. The same holds for ListBlockHandling[0] further
            // down.
            cdbh0.Weather = p.Descr.ListWeather[0];
            // Registers the reverse link for the Weather assignment on the line above, following
            // the assign-then-Attach pairing used throughout this method.
            p.Descr.ListWeather[0].RefManager.Attach(cdbh0);
            p.Descr.ListBoundHandling.Add(cdbh0);

            //Block handling
            p.Descr.ListBlockHandling.Add(new CastingDescription.CDBlHYoungConcrete(Xlator.XI("173d66ee-1554-46f3-a133-97f7b1a1c3c2", "Ung betong"), CastingDescription.CDSimTypeEnum.Temp));


            //Geometry
            p.Geo.SizeManager = new SGSMColumn02();//manager of named length sizes

            //Define a 4-point block representing the column.
            SGPoint p00 = p.Geo.AddBasePoint("x1", "y1", p.Geo.SizeManager);
            // The four corners combine the named sizes x1/x2 with y1/y2 and resolve them through
            // the size manager installed just above, so that manager must be set before any
            // AddBasePoint call.
            SGPoint p10 = p.Geo.AddBasePoint("x2", "y1", p.Geo.SizeManager);
            SGPoint p01 = p.Geo.AddBasePoint("x1", "y2", p.Geo.SizeManager);
            SGPoint p11 = p.Geo.AddBasePoint("x2", "y2", p.Geo.SizeManager);
            // The points are passed as p00, p10, p11, p01, which walks around the rectangle's
            // edge. Passing them in creation order (p00, p10, p01, p11) would join opposite
            // corners and cross two edges.
            SGBlock blck1 = p.AddBlock(new List<SGPoint>() { { p00 }, { p10 }, { p11 }, { p01 } });
            blck1.Name.GivenName = Xlator.XI("14c59a08-1997-4bc1-8e22-b9a19f4abdf0", "Pelare");
            // The mapping entry is looked up with the block object returned by AddBlock, so these
            // settings apply to that one block.
            p.Descr.BlockMapping[blck1].IsYoungConcrete = true; //talar om att denna kropp är ung betong
            p.Descr.BlockMapping[blck1].Handling = p.Descr.ListBlockHandling[0];
            // Attach is called on the handling just assigned, with the same mapping entry, keeping
            // the reference and its back-link in step.
            p.Descr.BlockMapping[blck1].Handling.RefManager.Attach(p.Descr.BlockMapping[blck1]);


            //channel
            SGMeasurementChannel c0m = p.AddChannel("mx1", "my1", Xlator.XI("252103cd-274f-49f2-bef5-f1dbb93c178d", "Pelaren, mitten"));
            // The four positioned channels use every pairing of mx1/mx2 with my1/my2. The pairings
            // are (mx1,my1), (mx1,my2), (mx2,my1) and (mx2,my2), four distinct points named
            // through the same size names as the geometry.
            SGMeasurementChannel c1m = p.AddChannel("mx1", "my2", Xlator.XI("a9b11a0e-c08c-4a07-910b-9f0eb0236389", "Pelaren, sida (horisontell i bild)"));
            SGMeasurementChannel c2m = p.AddChannel("mx2", "my1", Xlator.XI("2bc46ff1-0acb-4f83-870e-b7a0226ea02b", "Pelaren, sida (vertikal i bild)"));
            SGMeasurementChannel c3m = p.AddChannel("mx2", "my2", Xlator.XI("67ee51a2-0fe3-4790-a109-efde0abdb48f", "Pelaren, hörnet"));
            // The air channel is created by type, with no coordinates, unlike the four channels
            // above.
            SGMeasurementChannel c4m = p.AddChannel(SGMeasurementChannel.TypeEnum.Air, Xlator.XI("e8672f25-9272-4063-98fd-f3c8d51eb820", "Luft"));//just air is ok


            //Bound handling
            p.Descr.BlockMapping[blck1].UseCompoundBound = true;
            // The compound bound gets cdbh0, the young-concrete outer-side handling tied to the
            // weather entry. UseCompoundBound is switched on one line earlier.
            p.Descr.BlockMapping[blck1].CompoundBound.Handling = cdbh0;
            cdbh0.RefManager.Attach(p.Descr.BlockMapping[blck1].CompoundBound);

            // The moving bound gets cdbhmoving (TempDiff 5), again followed by Attach for the
            // back-link.
            p.Descr.BlockMapping[blck1].MovingBound.Handling = cdbhmoving;
            cdbhmoving.RefManager.Attach(p.Descr.BlockMapping[blck1].MovingBound);


            // Called after the block, its handling and both bounds are wired, so it works on the
            // finished description. The mesh-size analysis that follows also reads p.Descr after
            // this step.
            p.Descr.RecalcFilling();
            p.Descr.CheckBoundVisibility(false);

            //mesh size
            p.MeshSize.Analyze(p.Descr);//default for "normal"

            //Results
            p.Results.AddDiagDef((RSAbsDiagDef)new RSMeshDiagDef());//mesh for report
            // Result definitions are registered one after another on p.Results. The same pattern
            // follows for the mesh, event list, two map definitions and the three animated colour
            // maps.
            p.Results.AddDiagDef((RSAbsDiagDef)new RSEventListDef());//report
            p.Results.AddDiagDef((RSAbsDiagDef)new RSEarlyFreezingMapDef());//results
            p.Results.AddDiagDef((RSAbsDiagDef)new RSTMaxExceededMapDef());//results
            // The three animated maps differ only in key and result value type, matching the
            // Temperature/Maturity/Strength trio used for every curve diagram in this file.
            p.Results.AddDiagDef((RSAbsDiagDef)new RSAnimColorMapDef(Xlator.XI("c7a1694d-5637-4bd1-aaca-a655776b147b", "Animerad färgkarta"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat));
            p.Results.AddDiagDef((RSAbsDiagDef)new RSAnimColorMapDef(Xlator.XI("589d7016-0ca5-4cd7-bc75-942216f9e8b6", "Animerad färgkarta"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat));
            p.Results.AddDiagDef((RSAbsDiagDef)new RSAnimColorMapDef(Xlator.XI("f7c8583f-7819-40e6-91dd-e37183cc0fae", "Animerad färgkarta"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat));

            // This single variable is reused for six curve diagrams. Each one is registered before
            // the variable is pointed at the next new object.
            RSCurveDiagDef cdd;

            // The block statistics curves cover the only block, blck1, with one curve each for
            // Min, Max and Ave. The same three curves repeat for maturity and strength.
            cdd = new RSCurveDiagDef(Xlator.XI("c73f43e0-029a-4d5d-bb57-31b4a75344e4", "Blockens min/max/medel"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            cdd.ListDefs.Add((RSAbsCurveDef)(new RSBlockCurveDef(blck1, RSMinMaxAveEnum.Min)));
            cdd.ListDefs.Add((RSAbsCurveDef)(new RSBlockCurveDef(blck1, RSMinMaxAveEnum.Max)));
            cdd.ListDefs.Add((RSAbsCurveDef)(new RSBlockCurveDef(blck1, RSMinMaxAveEnum.Ave)));
            p.Results.AddDiagDef((RSAbsDiagDef)cdd);

            cdd = new RSCurveDiagDef(Xlator.XI("ae486fc2-0e38-4458-bdcd-c0473a4db12b", "Blockens min/max/medel"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            cdd.ListDefs.Add((RSAbsCurveDef)(new RSBlockCurveDef(blck1, RSMinMaxAveEnum.Min)));
            cdd.ListDefs.Add((RSAbsCurveDef)(new RSBlockCurveDef(blck1, RSMinMaxAveEnum.Max)));
            cdd.ListDefs.Add((RSAbsCurveDef)(new RSBlockCurveDef(blck1, RSMinMaxAveEnum.Ave)));
            p.Results.AddDiagDef((RSAbsDiagDef)cdd);

            cdd = new RSCurveDiagDef(Xlator.XI("96d28c58-49b4-4dbe-83a3-c2f7cf2111a4", "Blockens min/max/medel"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
            cdd.ListDefs.Add((RSAbsCurveDef)(new RSBlockCurveDef(blck1, RSMinMaxAveEnum.Min)));
            cdd.ListDefs.Add((RSAbsCurveDef)(new RSBlockCurveDef(blck1, RSMinMaxAveEnum.Max)));
            cdd.ListDefs.Add((RSAbsCurveDef)(new RSBlockCurveDef(blck1, RSMinMaxAveEnum.Ave)));
            p.Results.AddDiagDef((RSAbsDiagDef)cdd);


            // Each of the four positioned channels appears twice, first with false and then with
            // true as the second argument, giving eight curves.
            cdd = new RSCurveDiagDef(Xlator.XI("bff89ab6-4957-4654-a3f9-ee535c6af802", "Mätdata jmf. simulering"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            cdd.ListDefs.Add((RSAbsCurveDef)(new RSChannelCurveDef(c0m, false)));
            cdd.ListDefs.Add((RSAbsCurveDef)(new RSChannelCurveDef(c0m, true)));
            cdd.ListDefs.Add((RSAbsCurveDef)(new RSChannelCurveDef(c1m, false)));
            cdd.ListDefs.Add((RSAbsCurveDef)(new RSChannelCurveDef(c1m, true)));
            cdd.ListDefs.Add((RSAbsCurveDef)(new RSChannelCurveDef(c2m, false)));
            cdd.ListDefs.Add((RSAbsCurveDef)(new RSChannelCurveDef(c2m, true)));
            cdd.ListDefs.Add((RSAbsCurveDef)(new RSChannelCurveDef(c3m, false)));
            cdd.ListDefs.Add((RSAbsCurveDef)(new RSChannelCurveDef(c3m, true)));
            // The air channel c4m is added only to this temperature diagram and only with false.
            // The maturity and strength versions below list just the four positioned channels.
            cdd.ListDefs.Add((RSAbsCurveDef)(new RSChannelCurveDef(c4m, false)));
            p.Results.AddDiagDef((RSAbsDiagDef)cdd);

            // Identical to the temperature block apart from the key and value type, and without
            // the air channel.
            cdd = new RSCurveDiagDef(Xlator.XI("87923d2e-f898-420a-b89d-b7fc19cc260f", "Mätdata jmf. simulering"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            cdd.ListDefs.Add((RSAbsCurveDef)(new RSChannelCurveDef(c0m, false)));
            cdd.ListDefs.Add((RSAbsCurveDef)(new RSChannelCurveDef(c0m, true)));
            cdd.ListDefs.Add((RSAbsCurveDef)(new RSChannelCurveDef(c1m, false)));
            cdd.ListDefs.Add((RSAbsCurveDef)(new RSChannelCurveDef(c1m, true)));
            cdd.ListDefs.Add((RSAbsCurveDef)(new RSChannelCurveDef(c2m, false)));
            cdd.ListDefs.Add((RSAbsCurveDef)(new RSChannelCurveDef(c2m, true)));
            cdd.ListDefs.Add((RSAbsCurveDef)(new RSChannelCurveDef(c3m, false)));
            cdd.ListDefs.Add((RSAbsCurveDef)(new RSChannelCurveDef(c3m, true)));
            p.Results.AddDiagDef((RSAbsDiagDef)cdd);

            // The third variant uses the Strength value type and the same eight channel curves as
            // the maturity diagram.
            cdd = new RSCurveDiagDef(Xlator.XI("11855954-47d6-4ca8-9350-51a09cc69e08", "Mätdata jmf. simulering"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
            cdd.ListDefs.Add((RSAbsCurveDef)(new RSChannelCurveDef(c0m, false)));
            cdd.ListDefs.Add((RSAbsCurveDef)(new RSChannelCurveDef(c0m, true)));
            cdd.ListDefs.Add((RSAbsCurveDef)(new RSChannelCurveDef(c1m, false)));
            cdd.ListDefs.Add((RSAbsCurveDef)(new RSChannelCurveDef(c1m, true)));
            cdd.ListDefs.Add((RSAbsCurveDef)(new RSChannelCurveDef(c2m, false)));
            cdd.ListDefs.Add((RSAbsCurveDef)(new RSChannelCurveDef(c2m, true)));
            cdd.ListDefs.Add((RSAbsCurveDef)(new RSChannelCurveDef(c3m, false)));
            cdd.ListDefs.Add((RSAbsCurveDef)(new RSChannelCurveDef(c3m, true)));
            p.Results.AddDiagDef((RSAbsDiagDef)cdd);
        }
    }

}

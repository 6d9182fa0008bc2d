/*
 * Builds a default problem of a single square column cast in young concrete, set up in a
 * horizontal cross-section. Init fills the problem's description with weather, boundary and block
 * handlings, then creates the geometry block and links it to those handlings. It then adds
 * measurement channels and prepares the mesh data. Last, it registers the result diagrams that
 * read from that block and those channels. Handlings are added to lists before the block code
 * reads them back by index, so the order of steps matters.
 */
using TELVINO.ConTeSt.StructureGeometry;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.PLSComputation;
using TELVINO.ConTeSt.HeatComputation;
using TELVINO.ConTeSt.HeatMoistComputation;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Materials;
using System.Collections.Generic;
namespace TELVINO.ConTeSt.Problem
{
    public static class Column01
    {
        /// <summary>
        /// The problem passed in is changed in place; nothing is returned.
        /// </summary>
        public static void Init(TELVINOProblem2D p)
        {
            p.CrossSection = TELVINOProblem2D.CrossSectionType.Horizontal;

            p.Descr.ListCableHandling.Add(new CDCableHandling(Xlator.XI("392c2b07-3563-4582-826b-245e4edf2b17", "Kabelhantering1")));
            p.Descr.ListHoleHandling.Add(new CDHoleHandling(Xlator.XI("716edbc1-3626-4e9a-8e93-09b73cb9f02b", "Rörhantering1")));
            // The weather must be added here, before the boundary handling below reads
            // ListWeather[0]; that index depends on this being the only entry added to the list.
            p.Descr.ListWeather.Add(new CDWeather(Xlator.XI("35ee1485-a33c-46c8-b2b9-415ef2898baf", "Vädret"), p.IsMoist));

            CDBdHMoving bdhmov = new CDBdHMoving(Xlator.XI("1e0b056e-949a-420f-b96e-3ca73db9cbe4", "Rörlig gjutrand"));
            // Sets the moving casting boundary's TempDiff to 5.
            bdhmov.TempDiff = 5;
            p.Descr.ListBoundHandling.Add(bdhmov);
            CDBdHVerticalYC bdhoutside1 = new CDBdHVerticalYC(Xlator.XI("ad310ba7-e3a2-4ae1-910d-8e010546b38a", "Utsida ung betong"), true, false);
            bdhoutside1.Weather = p.Descr.ListWeather[0];
            // Each assignment of a handling is paired with an Attach call on that handling's
            // RefManager, which registers the object now using it; the same pairing is repeated
            // for the block, compound bound and moving bound below.
            p.Descr.ListWeather[0].RefManager.Attach(bdhoutside1);

            p.Descr.ListBoundHandling.Add(bdhoutside1);

            // This becomes ListBlockHandling[0], the entry the column block is given below.
            p.Descr.ListBlockHandling.Add(new CDBlHYoungConcrete(Xlator.XI("291668c7-df1a-405a-ada6-cf51a5c2a554", "Ung betong"), CDSimTypeEnum.Temp));



            // The size manager and generator are column-specific and are set before any block is
            // added.
            p.Geo.SizeManager = new SGSMColumn01();
            p.Geo.Generator = new SGGeneratorColumn01();

            List<GPoint> li;
            SGBlock b;

            li = new List<GPoint>() { new GPoint(0.0, 0.0), new GPoint(1.0, 0.0), new GPoint(1.0, 1.0), new GPoint(0.0, 1.0) };
            // The column is a unit square from (0,0) to (1,1), listed counter-clockwise, with
            // 0.0005 passed as the second argument.
            b = p.AddBlock(li, 0.0005);
            // Base point positions are refreshed right after adding the block, before it is named
            // and mapped.
            p.UpdateBasePointPositions();
            b.Name.GivenName = Xlator.XI("7b01f2c9-ec4b-42d6-a5d4-4af4a5073041", "Pelare");
            // BlockMapping is indexed by the new block, so the entry for b is read right after
            // AddBlock.
            p.Descr.BlockMapping[b].IsYoungConcrete = true;
            p.Descr.BlockMapping[b].Handling = p.Descr.ListBlockHandling[0];
            p.Descr.BlockMapping[b].Handling.RefManager.Attach(p.Descr.BlockMapping[b]);
            // The first two channels share "my1" and differ only in the x name, "mx1" versus
            // "mx2".
            SGMeasurementChannel chan = p.AddChannel("mx1", "my1", Xlator.XI("37987a31-5ed5-4d4d-9d2a-8cc710efdc22", "Pelaren, mitten"));
            SGMeasurementChannel chanyre = p.AddChannel("mx2", "my1", Xlator.XI("41245e6d-19ac-441d-9424-69f13a61c084", "Pelaren, yttre"));
            // The air channel is made by type, with no coordinate names.
            SGMeasurementChannel chanluft = p.AddChannel(SGMeasurementChannel.TypeEnum.Air, Xlator.XI("682477e2-6f83-4a4c-8c4a-620ceb0524b2", "Luft"));

            // The block's outer boundary is handled as one compound bound that uses the
            // young-concrete outside handling, while its casting surface uses the moving handling.
            p.Descr.BlockMapping[b].UseCompoundBound = true;
            p.Descr.BlockMapping[b].CompoundBound.Handling = bdhoutside1;
            bdhoutside1.RefManager.Attach(p.Descr.BlockMapping[b].CompoundBound);
            p.Descr.BlockMapping[b].MovingBound.Handling = bdhmov;
            bdhmov.RefManager.Attach(p.Descr.BlockMapping[b].MovingBound);
            // Filling, boundary visibility and mesh-size analysis run only after all mappings are
            // in place, since each reads the finished description.
            p.Descr.RecalcFilling();
            p.Descr.CheckBoundVisibility(false);
            p.MeshSize.Analyze(p.Descr);

            p.Results.AddDiagDef(new RSMeshDiagDef());
            p.Results.AddDiagDef(new RSEventListDef());
            p.Results.AddDiagDef(new RSEarlyFreezingMapDef());
            p.Results.AddDiagDef(new RSTMaxExceededMapDef());

            // One animated colour map is added for each of temperature, maturity and strength, all
            // from the heat computation.
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("7430e6fb-493a-4ba4-bd07-e77bb4ac487b", "Animerad färgkarta"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat));
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("920c2aac-bf97-4d8c-b421-dfff85ff3b44", "Animerad färgkarta"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat));
            p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("05e2e004-0ff9-41b0-863d-788bad1d0164", "Animerad färgkarta"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat));

            // Each curve diagram gets the column's min, max and average, once for each of the
            // three result types.
            var crv = new RSCurveDiagDef(Xlator.XI("f864c2a4-3046-4658-bce5-532967c299d1", "Blockens min/max/medel"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            crv.ListDefs.Add(new RSBlockCurveDef(b, RSMinMaxAveEnum.Min));
            crv.ListDefs.Add(new RSBlockCurveDef(b, RSMinMaxAveEnum.Max));
            crv.ListDefs.Add(new RSBlockCurveDef(b, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(crv);
            crv = new RSCurveDiagDef(Xlator.XI("69c26cee-7c2a-435f-a0bd-5cb7c816994a", "Blockens min/max/medel"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            crv.ListDefs.Add(new RSBlockCurveDef(b, RSMinMaxAveEnum.Min));
            crv.ListDefs.Add(new RSBlockCurveDef(b, RSMinMaxAveEnum.Max));
            crv.ListDefs.Add(new RSBlockCurveDef(b, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(crv);
            crv = new RSCurveDiagDef(Xlator.XI("c37e1197-0ec7-4379-a26d-a6b165dc36c0", "Blockens min/max/medel"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
            crv.ListDefs.Add(new RSBlockCurveDef(b, RSMinMaxAveEnum.Min));
            crv.ListDefs.Add(new RSBlockCurveDef(b, RSMinMaxAveEnum.Max));
            crv.ListDefs.Add(new RSBlockCurveDef(b, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(crv);

            // Each channel is added twice, with false and with true. Only this temperature diagram
            // also plots the air channel, and that one only with false.
            crv = new RSCurveDiagDef(Xlator.XI("d9da0f03-d0a5-4fb9-9b0f-e6e0c7b46844", "Mätdata jmf. simulering"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            crv.ListDefs.Add(new RSChannelCurveDef(chan, false));
            crv.ListDefs.Add(new RSChannelCurveDef(chan, true));
            crv.ListDefs.Add(new RSChannelCurveDef(chanyre, false));
            crv.ListDefs.Add(new RSChannelCurveDef(chanyre, true));
            crv.ListDefs.Add(new RSChannelCurveDef(chanluft, false));
            p.Results.AddDiagDef(crv);
            crv = new RSCurveDiagDef(Xlator.XI("39445580-6973-4ac0-9e04-d0a1f54b44fd", "Mätdata jmf. simulering"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
            crv.ListDefs.Add(new RSChannelCurveDef(chan, false));
            crv.ListDefs.Add(new RSChannelCurveDef(chan, true));
            crv.ListDefs.Add(new RSChannelCurveDef(chanyre, false));
            crv.ListDefs.Add(new RSChannelCurveDef(chanyre, true));
            p.Results.AddDiagDef(crv);
            crv = new RSCurveDiagDef(Xlator.XI("b4ead560-cfe2-406d-94b1-2a0d89fe099a", "Mätdata jmf. simulering"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
            crv.ListDefs.Add(new RSChannelCurveDef(chan, false));
            crv.ListDefs.Add(new RSChannelCurveDef(chan, true));
            crv.ListDefs.Add(new RSChannelCurveDef(chanyre, false));
            crv.ListDefs.Add(new RSChannelCurveDef(chanyre, true));
            p.Results.AddDiagDef(crv);

        }
    }
}

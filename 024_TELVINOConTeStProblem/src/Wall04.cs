/*
 * Fills the TELVINOProblem2D passed in with one complete casting case: boundary, block, weather,
 * cable and hole handlings, a three-block 2D geometry, measurement channels and result diagrams.
 * The handlings are created first and then bound to blocks and block edges. Each time a handling
 * or copy source is assigned to a consumer, the consumer is also attached to that handling's ref
 * manager, which keeps the link recorded in both directions. Geometry depends on the size manager
 * set just before the points are created. The filling, visibility and mesh-size passes run only
 * after every block and bound has been configured.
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
    /// Has no fields, so every call works only through the problem object it receives.
    /// </summary>
    public static class Wall04
    {
        /// <summary>
        /// The lookups by index below (ListWeather[0], ListBlockHandling[0] and [1]) pick the
        /// entries added here only when those lists are empty on entry, so this should run once on
        /// a freshly created problem.
        /// </summary>
        public static void Init( TELVINOProblem2D p )
        {
            // The cable and hole handlings are registered but not referenced again in this method.
            p.Descr.ListCableHandling.Add( new CDCableHandling( Xlator.XI( "17cc94df-9ef1-4532-81fd-83684432a1b3" , "Kabelhantering1" ) ) );
            p.Descr.ListHoleHandling.Add( new CDHoleHandling( Xlator.XI( "ab509d51-4e8a-462b-8df0-b2bd85d1fbf3" , "Rörhantering1" ) ) );
            // The weather takes p.IsMoist as it stands at this moment. It is the one weather entry
            // that every later boundary handling shares.
            p.Descr.ListWeather.Add( new CDWeather( Xlator.XI( "a92093ee-995c-46f4-b7c1-8690e1191964" , "Vädret" ),p.IsMoist ) );
            // The moving boundary handling is not tied to weather. It is attached further down to
            // the moving bound of the top block, bl3.
            var b1 = new CDBdHMoving( Xlator.XI( "a55f50cf-3b05-4240-8c0d-eacf87260889" , "Rörlig gjutrand" ) );
            b1.TempDiff = 5d;
            p.Descr.ListBoundHandling.Add( b1 );
            // From here to b10 each boundary handling follows the same three steps: create it,
            // point it at the shared weather and attach it to that weather's ref manager, then add
            // it to the list. Skipping the attach would leave the weather without a record of that
            // user.
            var b2 = new CDBdHBottomOldC( Xlator.XI( "86e7ca5d-1269-443c-b873-04a6c9402b53" , "Undersida gammal betong" ),false );
            b2.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach( b2 );
            p.Descr.ListBoundHandling.Add( b2 );
            var b3 = new CDBdHTopYC( Xlator.XI( "f6e8d970-880a-4f23-bae6-d866e8d08251" , "Ovansida ung betong" ),false );
            b3.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach( b3 );
            p.Descr.ListBoundHandling.Add( b3 );
            var b4 = new CDBdHTopYC( Xlator.XI( "54deb8fc-20ce-4af1-a2a6-afa2ab84ce22" , "Ovansida höger gammal betong" ),false );
            b4.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach( b4 );
            p.Descr.ListBoundHandling.Add( b4 );
            var b5 = new CDBdHTopYC( Xlator.XI( "26d75658-4535-459e-a55a-2c0e88d0f289" , "Ovansida vänster gammal betong" ),false );
            b5.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach( b5 );
            p.Descr.ListBoundHandling.Add( b5 );
            // The two vertical handlings of this kind take the flags true,false, while b8 to b10
            // below use a different type with a single false flag.
            var b6 = new CDBdHVerticalYC( Xlator.XI( "47a7125d-3635-47e6-9666-8a927b5544fe" , "Vänster sida ung betong" ) ,true,false );
            b6.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach( b6 );
            p.Descr.ListBoundHandling.Add( b6 );
            var b7 = new CDBdHVerticalYC( Xlator.XI( "62e5ccad-4ae5-4365-8c16-f60f1607fc3d" , "Höger sida ung betong" ) ,true,false );
            b7.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach( b7 );
            p.Descr.ListBoundHandling.Add( b7 );
            var b8 = new CDBdHVertical( Xlator.XI( "694462b0-8814-42b6-83c7-2f333a834c90" , "Vänster sida gammal vägg" ),false );
            b8.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach( b8 );
            p.Descr.ListBoundHandling.Add( b8 );
            var b9 = new CDBdHVertical( Xlator.XI( "4214d9eb-6944-4bfb-81da-09c337d68ee0" , "Höger sida gammal vägg" ),false );
            b9.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach( b9 );
            p.Descr.ListBoundHandling.Add( b9 );
            var b10 = new CDBdHVertical( Xlator.XI( "09209a99-b811-415b-a9c0-2fde672aa6ab" , "Vänster sida gammalt bjälklag" ),false );
            b10.Weather = p.Descr.ListWeather[0];
            p.Descr.ListWeather[0].RefManager.Attach( b10 );
            p.Descr.ListBoundHandling.Add( b10 );
            // Index 0 is the handling for old concrete and index 1 is the one for young concrete.
            // The blocks below select them by these positions.
            p.Descr.ListBlockHandling.Add( new CDBlHOldConcrete( Xlator.XI( "01ab3868-8911-47ee-90f9-cfa867f73be0" , "Gammal betong" ),CDSimTypeEnum.Temp ) );
            p.Descr.ListBlockHandling.Add( new CDBlHYoungConcrete( Xlator.XI( "b99477c9-44b9-498e-b8ae-77d6f3bbb481" , "Ung betong" ),CDSimTypeEnum.Temp ) );
            // This must be set before any base point exists, because each AddBasePoint call is
            // handed this manager to resolve the named coordinates x1..x4 and y1..y5.
            p.Geo.SizeManager = new SGSMWall04();
            // Layout of the points: p1 (x1,y1), p2 (x4,y1), p3 (x1,y2), p4 (x4,y2), p5 (x3,y2), p6
            // (x1,y3), p7 (x1,y4), p8 (x2,y4), p9 (x3,y4), p10 (x1,y5), p11 (x2,y5).
            SGPoint p1 = p.Geo.AddBasePoint( "x1","y1",p.Geo.SizeManager );
            SGPoint p2 = p.Geo.AddBasePoint( "x4","y1",p.Geo.SizeManager );
            SGPoint p3 = p.Geo.AddBasePoint( "x1","y2",p.Geo.SizeManager );
            SGPoint p4 = p.Geo.AddBasePoint( "x4","y2",p.Geo.SizeManager );
            SGPoint p5 = p.Geo.AddBasePoint( "x3","y2",p.Geo.SizeManager );
            SGPoint p6 = p.Geo.AddBasePoint( "x1","y3",p.Geo.SizeManager );
            SGPoint p7 = p.Geo.AddBasePoint( "x1","y4",p.Geo.SizeManager );
            SGPoint p8 = p.Geo.AddBasePoint( "x2","y4",p.Geo.SizeManager );
            SGPoint p9 = p.Geo.AddBasePoint( "x3","y4",p.Geo.SizeManager );
            SGPoint p10 = p.Geo.AddBasePoint( "x1","y5",p.Geo.SizeManager );
            SGPoint p11 = p.Geo.AddBasePoint( "x2","y5",p.Geo.SizeManager );

            // bl1 is the rectangle x1..x4 by y1..y2. This code reads BlockMapping[bl1] straight
            // after AddBlock, so it relies on that entry existing as soon as AddBlock returns.
            SGBlock bl1 = p.AddBlock( new List<SGPoint> { p1,p2,p4,p3 } );
            bl1.Name.GivenName = Xlator.XI( "695c505e-0f59-40a0-93a3-3168b7e31329" , "Undre väggsektion" );
            // Marked as not young concrete and given the old-concrete handling, with the block
            // mapping attached back to that handling.
            p.Descr.BlockMapping[bl1].IsYoungConcrete = false;
            p.Descr.BlockMapping[bl1].Handling = p.Descr.ListBlockHandling[0];
            p.Descr.BlockMapping[bl1].Handling.RefManager.Attach( p.Descr.BlockMapping[bl1] );
            // bl2 has seven corners. Its bottom edge is split at p4, so p3–p4 lines up with bl1's
            // top edge and p4–p5 becomes a separate bound. Its left edge is split at p6 and its
            // top edge at p8, so p7–p8 lines up with bl3's bottom edge.
            SGBlock bl2 = p.AddBlock( new List<SGPoint> { p3,p4,p5,p9,p8,p7,p6 } );
            bl2.Name.GivenName = Xlator.XI( "279c99ff-e838-4244-afca-d00e172578d0" , "Undre bjälklag" );
            p.Descr.BlockMapping[bl2].IsYoungConcrete = false;
            p.Descr.BlockMapping[bl2].Handling = p.Descr.ListBlockHandling[0];
            p.Descr.BlockMapping[bl2].Handling.RefManager.Attach( p.Descr.BlockMapping[bl2] );
            // bl3 is the rectangle x1..x2 by y4..y5 standing on bl2. It is the only block that
            // gets the young-concrete handling.
            SGBlock bl3 = p.AddBlock( new List<SGPoint> { p7,p8,p11,p10 } );
            bl3.Name.GivenName = Xlator.XI( "db3e8c85-3b5a-432a-be7c-bf5d9e877142" , "Övre vägg" );
            p.Descr.BlockMapping[bl3].IsYoungConcrete = true;
            p.Descr.BlockMapping[bl3].Handling = p.Descr.ListBlockHandling[1];
            p.Descr.BlockMapping[bl3].Handling.RefManager.Attach( p.Descr.BlockMapping[bl3] );
            // The filling type is set before RecalcFilling runs near the end.
            p.Descr.BlockMapping[bl3].Filling.Type = CDFillingYC.FillingType.HeightSpeed;
             // Measurement channels
            SGMeasurementChannel c1 = p.AddChannel( "mx1" ,"my1",Xlator.XI( "a783e041-3bb3-4e7b-a071-60ca50a2dffa" , "Nedre yttre ung betong" ) );
            // Together with c1, the first nine channels form a 3 by 3 grid from the coordinate
            // names mx1–mx3 crossed with my1–my3.
            SGMeasurementChannel c2 = p.AddChannel( "mx2" ,"my1",Xlator.XI( "6ae095b9-2dba-4cbf-a34b-9d2f35a16a5d" , "Nedre mitten ung betong" ) );
            SGMeasurementChannel c3 = p.AddChannel( "mx3" ,"my1",Xlator.XI( "724f5696-952d-457e-8013-5d1c8aee93d0" , "Nedre inre ung betong" ) );
            SGMeasurementChannel c4 = p.AddChannel( "mx1" ,"my2",Xlator.XI( "ec5d7cf4-9965-47d2-85ad-3404d601a307" , "Mitten yttre ung betong" ) );
            SGMeasurementChannel c5 = p.AddChannel( "mx2" ,"my2",Xlator.XI( "9f737b7f-f5bd-457f-9ae6-9726e6611790" , "Mitten mitten ung betong" ) );
            SGMeasurementChannel c6 = p.AddChannel( "mx3" ,"my2",Xlator.XI( "2ab65c59-1fff-4e49-b578-c7bdf31dfad7" , "Mitten inre ung betong" ) );
            SGMeasurementChannel c7 = p.AddChannel( "mx1" ,"my3",Xlator.XI( "a3cc1dd6-bb42-463d-8d1d-b49d78d376b8" , "Övre yttre ung betong" ) );
            SGMeasurementChannel c8 = p.AddChannel( "mx2" ,"my3",Xlator.XI( "d14acc74-a4c8-46cb-bc37-9fdeb3951a97" , "Övre mitten ung betong" ) );
            SGMeasurementChannel c9 = p.AddChannel( "mx3" ,"my3",Xlator.XI( "a3ef3bad-13aa-421d-acc8-78920467dd52" , "Övre inre ung betong" ) );
            // The air channel is created by type and has no coordinates.
            SGMeasurementChannel c10 = p.AddChannel( SGMeasurementChannel.TypeEnum.Air,Xlator.XI( "cb7e2581-9432-4e03-a330-81703d69268a" , "Luft" ) );
            // A bound is found by the midpoint of its two end corners, with a tolerance of 0.0005.
            // For example, (p1 + p3) / 2 lies at x1, halfway between y1 and y2, which is on bl1's
            // left edge only.
            SGBlockBound sg = bl1.FindBound( (p1 + p3) / 2,0.0005 );
            sg.Name.GivenName = Xlator.XI( "b25e9c42-2724-4c4d-a58b-3479e93e2428" , "Vänster sida" );
            // The block bound description for a geometric bound is reached through the block's
            // mapping and then its BoundMapping. Setting NORMAL together with a Handling gives the
            // edge its own boundary handling.
            CDBlockBound db = p.Descr.BlockMapping[bl1].BoundMapping[sg];
            db.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            db.Handling = b8;
            b8.RefManager.Attach( db );
            sg = bl1.FindBound( (p2 + p4) / 2,0.0005 );
            sg.Name.GivenName = Xlator.XI( "3168415e-4df7-4912-8659-c7e11867ab3f" , "Höger sida" );
            db = p.Descr.BlockMapping[bl1].BoundMapping[sg];
            db.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            db.Handling = b9;
            b9.RefManager.Attach( db );
            // bl1's bottom edge is only named. No handling is assigned to it in this method.
            sg = bl1.FindBound( (p1 + p2) / 2,0.0005 );
            sg.Name.GivenName = Xlator.XI( "33681f7a-a47a-4497-ad5e-aab5df41f400" , "Undersida" );
            // This is the p4–p5 part of bl2's bottom, the part not matched by bl1's top edge. It
            // gets the handling for the underside of old concrete.
            sg = bl2.FindBound( (p4 + p5) / 2,0.0005 );
            sg.Name.GivenName = Xlator.XI( "f3eb1f63-1fd4-4fd0-a944-092176dce19d" , "Undersida" );
            db = p.Descr.BlockMapping[bl2].BoundMapping[sg];
            db.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            db.Handling = b2;
            b2.RefManager.Attach( db );
            // bl2's right side p5–p9 is only named, with no handling set here.
            sg = bl2.FindBound( (p5 + p9) / 2,0.0005 );
            sg.Name.GivenName = Xlator.XI( "642d87b3-902f-4d90-bfaf-9a90d1dd720d" , "Höger sida" );
            sg = bl2.FindBound( (p8 + p9) / 2,0.0005 );
            sg.Name.GivenName = Xlator.XI( "a81d5856-e555-47b9-b615-a17f55bfc738" , "Ovansida höger" );
            db = p.Descr.BlockMapping[bl2].BoundMapping[sg];
            db.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            db.Handling = b4;
            b4.RefManager.Attach( db );
            // The p7–p8 segment is the one matched by bl3's bottom edge. It still receives b5 as a
            // NORMAL handling.
            sg = bl2.FindBound( (p7 + p8) / 2,0.0005 );
            sg.Name.GivenName = Xlator.XI( "50d2bea9-aa83-4f73-bad4-ee44019f1099" , "Ovansida vänster" );
            db = p.Descr.BlockMapping[bl2].BoundMapping[sg];
            db.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            db.Handling = b5;
            b5.RefManager.Attach( db );
            // The lower part of bl2's left side, p3–p6, gets b10.
            sg = bl2.FindBound( (p3 + p6) / 2,0.0005 );
            sg.Name.GivenName = Xlator.XI( "a859cc5f-8057-4a0a-b599-547d5e61c6a4" , "Vänster sida nedre del" );
            db = p.Descr.BlockMapping[bl2].BoundMapping[sg];
            db.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            db.Handling = b10;
            b10.RefManager.Attach( db );
            sg = bl2.FindBound( (p6 + p7) / 2,0.0005 );
            sg.Name.GivenName = Xlator.XI( "92ea180c-a841-4eab-b83e-32eb76b6ecf5" , "Vänster sida övre del" );
            db = p.Descr.BlockMapping[bl2].BoundMapping[sg];
            // COPY makes the upper part of bl2's left side, p6–p7, take its boundary from another
            // bound instead of from a handling. It is registered with the source's CopyRefManager
            // rather than a RefManager.
            db.BoundType = CDBlockBound.BoundTypeType.COPY;
            CDBlockBound c = p.Descr.BlockMapping[bl3].BoundMapping[bl3.FindBound( (p7 + p10) / 2,0.0005 )];
            db.CopyBoundary = c;
            c.CopyRefManager.Attach( db );

            sg = bl3.FindBound( (p7 + p10) / 2,0.0005 );
            sg.Name.GivenName = Xlator.XI( "2a3a6abc-a329-4f03-b3be-601ba434d8a1" , "Vänster sida" );
            db = p.Descr.BlockMapping[bl3].BoundMapping[sg];
            db.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            db.Handling = b6;
            b6.RefManager.Attach( db );
            sg = bl3.FindBound( (p8 + p11) / 2,0.0005 );
            sg.Name.GivenName = Xlator.XI( "bf197d56-d26d-446e-885e-9fee41e0ec63" , "Höger sida" );
            db = p.Descr.BlockMapping[bl3].BoundMapping[sg];
            db.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            db.Handling = b7;
            b7.RefManager.Attach( db );
            sg = bl3.FindBound( (p10 + p11) / 2,0.0005 );
            sg.Name.GivenName = Xlator.XI( "736f22da-a021-4d19-beea-ce961a9744fd" , "Ovansida" );
            db = p.Descr.BlockMapping[bl3].BoundMapping[sg];
            db.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            db.Handling = b3;
            b3.RefManager.Attach( db );
            // bl3's moving bound is reached through MovingBound, not through FindBound, and it
            // gets the moving-edge handling b1 with its TempDiff of 5.
            p.Descr.BlockMapping[bl3].MovingBound.Handling = b1;
            b1.RefManager.Attach( p.Descr.BlockMapping[bl3].MovingBound );
            // These three calls come last because they read the finished description. Filling is
            // recalculated from bl3's filling type, bound visibility is checked with false, and
            // mesh sizes are analysed from the complete description.
            p.Descr.RecalcFilling();
            p.Descr.CheckBoundVisibility( false );
            p.MeshSize.Analyze( p.Descr );

            // Result diagrams are only defined here. Each AddDiagDef registers one definition on
            // p.Results.
            p.Results.AddDiagDef( new RSMeshDiagDef() );
            p.Results.AddDiagDef( new RSEventListDef() );
            p.Results.AddDiagDef( new RSEarlyFreezingMapDef() );
            p.Results.AddDiagDef( new RSTMaxExceededMapDef() );
            // Three animated colour maps share one label and differ only by the value type:
            // temperature, maturity and strength, all from the heat computation.
            p.Results.AddDiagDef( new RSAnimColorMapDef( Xlator.XI( "82f4e149-7ce9-4e63-b065-bc0b6f5f73bb" , "Animerad färgkarta" ),RSResultValueTypeEnum.Temperature,RSSourceCompTypeEnum.Heat ) );
            p.Results.AddDiagDef( new RSAnimColorMapDef( Xlator.XI( "0f0fe21d-cc0c-46bd-8649-a8dcf42be51b" , "Animerad färgkarta" ),RSResultValueTypeEnum.Maturity,RSSourceCompTypeEnum.Heat ) );
            p.Results.AddDiagDef( new RSAnimColorMapDef( Xlator.XI( "4bfb9632-1cfe-4408-8920-2aaa3f397d54" , "Animerad färgkarta" ),RSResultValueTypeEnum.Strength,RSSourceCompTypeEnum.Heat ) );
            // The temperature curve diagram holds min, max and average curves for bl3 and bl2, six
            // curves in total.
            RSCurveDiagDef cd = new RSCurveDiagDef( Xlator.XI( "722d5d54-be72-45a9-9791-53d0805c553a" , "Blockens min/max/medel" ),RSResultValueTypeEnum.Temperature,RSSourceCompTypeEnum.Heat );
            cd.ListDefs.Add( new RSBlockCurveDef( bl3,RSMinMaxAveEnum.Min ) );
            cd.ListDefs.Add( new RSBlockCurveDef( bl3,RSMinMaxAveEnum.Max ) );
            cd.ListDefs.Add( new RSBlockCurveDef( bl3,RSMinMaxAveEnum.Ave ) );
            cd.ListDefs.Add( new RSBlockCurveDef( bl2,RSMinMaxAveEnum.Min ) );
            cd.ListDefs.Add( new RSBlockCurveDef( bl2,RSMinMaxAveEnum.Max ) );
            cd.ListDefs.Add( new RSBlockCurveDef( bl2,RSMinMaxAveEnum.Ave ) );
            p.Results.AddDiagDef( cd );
            // The maturity and strength curve diagrams cover only bl3, with three curves each.
            cd = new RSCurveDiagDef( Xlator.XI( "9914e7e1-5cf0-4c50-8c98-c992f872dd6f" , "Blockens min/max/medel" ),RSResultValueTypeEnum.Maturity,RSSourceCompTypeEnum.Heat );
            cd.ListDefs.Add( new RSBlockCurveDef( bl3,RSMinMaxAveEnum.Min ) );
            cd.ListDefs.Add( new RSBlockCurveDef( bl3,RSMinMaxAveEnum.Max ) );
            cd.ListDefs.Add( new RSBlockCurveDef( bl3,RSMinMaxAveEnum.Ave ) );
            p.Results.AddDiagDef( cd );
            cd = new RSCurveDiagDef( Xlator.XI( "5531e81b-67f1-41f2-9945-6a022cf5668a" , "Blockens min/max/medel" ),RSResultValueTypeEnum.Strength,RSSourceCompTypeEnum.Heat );
            cd.ListDefs.Add( new RSBlockCurveDef( bl3,RSMinMaxAveEnum.Min ) );
            cd.ListDefs.Add( new RSBlockCurveDef( bl3,RSMinMaxAveEnum.Max ) );
            cd.ListDefs.Add( new RSBlockCurveDef( bl3,RSMinMaxAveEnum.Ave ) );
            p.Results.AddDiagDef( cd );

            // Each of the nine grid channels is added twice, once with false and once with true,
            // so the diagram holds 18 channel curves plus one for the air channel.
            RSCurveDiagDef def = new RSCurveDiagDef( Xlator.XI( "e02cc61c-6ddf-447b-bc3b-7a506cd9b2ae" , "Mätdata jmf. simulering" ),RSResultValueTypeEnum.Temperature,RSSourceCompTypeEnum.Heat );
            def.ListDefs.Add( new RSChannelCurveDef( c1,false ) );
            def.ListDefs.Add( new RSChannelCurveDef( c1,true ) );
            def.ListDefs.Add( new RSChannelCurveDef( c2,false ) );
            def.ListDefs.Add( new RSChannelCurveDef( c2,true ) );
            def.ListDefs.Add( new RSChannelCurveDef( c3,false ) );
            def.ListDefs.Add( new RSChannelCurveDef( c3,true ) );
            def.ListDefs.Add( new RSChannelCurveDef( c4,false ) );
            def.ListDefs.Add( new RSChannelCurveDef( c4,true ) );
            def.ListDefs.Add( new RSChannelCurveDef( c5,false ) );
            def.ListDefs.Add( new RSChannelCurveDef( c5,true ) );
            def.ListDefs.Add( new RSChannelCurveDef( c6,false ) );
            def.ListDefs.Add( new RSChannelCurveDef( c6,true ) );
            def.ListDefs.Add( new RSChannelCurveDef( c7,false ) );
            def.ListDefs.Add( new RSChannelCurveDef( c7,true ) );
            def.ListDefs.Add( new RSChannelCurveDef( c8,false ) );
            def.ListDefs.Add( new RSChannelCurveDef( c8,true ) );
            def.ListDefs.Add( new RSChannelCurveDef( c9,false ) );
            def.ListDefs.Add( new RSChannelCurveDef( c9,true ) );
            // Only the temperature comparison includes the air channel, and only with the false
            // flag.
            def.ListDefs.Add( new RSChannelCurveDef( c10,false ) );
            p.Results.AddDiagDef( def );
            // The maturity and strength comparisons repeat the 18 grid-channel curves without the
            // air channel.
            def = new RSCurveDiagDef( Xlator.XI( "398bbef3-6711-45ea-94ce-63fec5e22825" , "Mätdata jmf. simulering" ),RSResultValueTypeEnum.Maturity,RSSourceCompTypeEnum.Heat );
            def.ListDefs.Add( new RSChannelCurveDef( c1,false ) );
            def.ListDefs.Add( new RSChannelCurveDef( c1,true ) );
            def.ListDefs.Add( new RSChannelCurveDef( c2,false ) );
            def.ListDefs.Add( new RSChannelCurveDef( c2,true ) );
            def.ListDefs.Add( new RSChannelCurveDef( c3,false ) );
            def.ListDefs.Add( new RSChannelCurveDef( c3,true ) );
            def.ListDefs.Add( new RSChannelCurveDef( c4,false ) );
            def.ListDefs.Add( new RSChannelCurveDef( c4,true ) );
            def.ListDefs.Add( new RSChannelCurveDef( c5,false ) );
            def.ListDefs.Add( new RSChannelCurveDef( c5,true ) );
            def.ListDefs.Add( new RSChannelCurveDef( c6,false ) );
            def.ListDefs.Add( new RSChannelCurveDef( c6,true ) );
            def.ListDefs.Add( new RSChannelCurveDef( c7,false ) );
            def.ListDefs.Add( new RSChannelCurveDef( c7,true ) );
            def.ListDefs.Add( new RSChannelCurveDef( c8,false ) );
            def.ListDefs.Add( new RSChannelCurveDef( c8,true ) );
            def.ListDefs.Add( new RSChannelCurveDef( c9,false ) );
            def.ListDefs.Add( new RSChannelCurveDef( c9,true ) );
            p.Results.AddDiagDef( def );
            def = new RSCurveDiagDef( Xlator.XI( "6a29ad66-7df8-4f4d-9cff-55822ce9f100" , "Mätdata jmf. simulering" ),RSResultValueTypeEnum.Strength,RSSourceCompTypeEnum.Heat );
            def.ListDefs.Add( new RSChannelCurveDef( c1,false ) );
            def.ListDefs.Add( new RSChannelCurveDef( c1,true ) );
            def.ListDefs.Add( new RSChannelCurveDef( c2,false ) );
            def.ListDefs.Add( new RSChannelCurveDef( c2,true ) );
            def.ListDefs.Add( new RSChannelCurveDef( c3,false ) );
            def.ListDefs.Add( new RSChannelCurveDef( c3,true ) );
            def.ListDefs.Add( new RSChannelCurveDef( c4,false ) );
            def.ListDefs.Add( new RSChannelCurveDef( c4,true ) );
            def.ListDefs.Add( new RSChannelCurveDef( c5,false ) );
            def.ListDefs.Add( new RSChannelCurveDef( c5,true ) );
            def.ListDefs.Add( new RSChannelCurveDef( c6,false ) );
            def.ListDefs.Add( new RSChannelCurveDef( c6,true ) );
            def.ListDefs.Add( new RSChannelCurveDef( c7,false ) );
            def.ListDefs.Add( new RSChannelCurveDef( c7,true ) );
            def.ListDefs.Add( new RSChannelCurveDef( c8,false ) );
            def.ListDefs.Add( new RSChannelCurveDef( c8,true ) );
            def.ListDefs.Add( new RSChannelCurveDef( c9,false ) );
            def.ListDefs.Add( new RSChannelCurveDef( c9,true ) );
            p.Results.AddDiagDef( def );
        }
    }
}

/*
 * Builds a complete two-block casting problem inside a TELVINOProblem2D in a single pass. It first
 * creates boundary, weather and block handlings, then lays out eight grid points and two blocks
 * against the SGSMSlab18 size manager. Next it finds the blocks' edges and binds each one to a
 * handling, and finally it registers result diagrams. Every link between a handling and the object
 * that uses it is made in two steps: assign the handling, then call Attach on that handling's
 * RefManager, so both sides agree. Lookups by list index assume the handling and weather lists
 * were empty when Init began, and the description must be fully wired before filling, visibility
 * and mesh analysis run.
 */
namespace TELVINO.ConTeSt.Problem
{
  /// <summary>
  /// Holds only the Init entry point and keeps no state of its own, so each call works entirely on
  /// the problem object passed in.
  /// </summary>
  public static class Slab18
  {
    /// <summary>
    /// Fills p in place and returns nothing. p, and its Descr, Geo, MeshSize and Results members,
    /// are dereferenced throughout with no null checks, so all of them must already exist when Init
    /// is called.
    /// </summary>
    public static void Init(TELVINOProblem2D p)
    {
      // Every label in this method goes through Xlator.XI with a fixed identifier string followed
      // by a text. The identifiers differ on every call, even where the text repeats, as it does
      // in the diagram titles further down, so each label keeps its own key.
      p.Descr.ListCableHandling.Add(new TELVINO.ConTeSt.CastingDescription.CDCableHandling(TELVINO.ConTeSt.MiscNoSer.Xlator.XI("b89c357e-bbc0-4fa6-acba-c5604f3bc7be", "Kabelhantering1")));
      p.Descr.ListHoleHandling.Add(new TELVINO.ConTeSt.CastingDescription.CDHoleHandling(TELVINO.ConTeSt.MiscNoSer.Xlator.XI("ab52f429-9461-4dbe-bd14-be3974238c5e", "Rörhantering1")));
      // The single weather object takes p.IsMoist as it is at this moment. If ListWeather starts
      // empty, the object lands at index 0, and every weather-linked boundary handling below reads
      // it back by that index.
      p.Descr.ListWeather.Add(new TELVINO.ConTeSt.CastingDescription.CDWeather(TELVINO.ConTeSt.MiscNoSer.Xlator.XI("1f312fb0-79e6-477e-a956-1a6967c92cc4", "Vädret"), p.IsMoist));
      // The moving-boundary handling is configured before it is added. Unlike the four handlings
      // that follow, it gets no Weather link. It is bound to block2's MovingBound near the end of
      // Init.
      TELVINO.ConTeSt.CastingDescription.CDBdHMoving cdBdHmoving = new TELVINO.ConTeSt.CastingDescription.CDBdHMoving(TELVINO.ConTeSt.MiscNoSer.Xlator.XI("69ff943c-6f0b-4d4e-bc05-2fc6547e4668", "Rörlig gjutrand"));
      cdBdHmoving.TempDiff = 5.0;
      p.Descr.ListBoundHandling.Add(cdBdHmoving);
      // The four boundary handlings from here on share one three-step pattern: set Weather to the
      // shared weather object, Attach the handling to that weather's RefManager, then add it to
      // ListBoundHandling. This first one is later given to block2's two bottom segments, left and
      // right of block1.
      TELVINO.ConTeSt.CastingDescription.CDBdHBottomYC cdBdHbottomYc1 = new TELVINO.ConTeSt.CastingDescription.CDBdHBottomYC(TELVINO.ConTeSt.MiscNoSer.Xlator.XI("7e9d09e7-e0e1-459f-bae9-c82fc826884d", "Undersida ung betong"), false);
      cdBdHbottomYc1.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(cdBdHbottomYc1);
      p.Descr.ListBoundHandling.Add(cdBdHbottomYc1);
      // Built the same way as the one above. It ends up on exactly one bound: block2's top edge
      // between points 7 and 8.
      TELVINO.ConTeSt.CastingDescription.CDBdHTopYCGlatt cdBdHtopYcglatt1 = new TELVINO.ConTeSt.CastingDescription.CDBdHTopYCGlatt(TELVINO.ConTeSt.MiscNoSer.Xlator.XI("8dba24ef-5277-48d3-9d86-9b48c0ffb08d", "Ovansida ung betong"), false);
      cdBdHtopYcglatt1.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(cdBdHtopYcglatt1);
      p.Descr.ListBoundHandling.Add(cdBdHtopYcglatt1);
      // Shared by three of block1's four edges (bottom, left and right), so its RefManager
      // collects three attached bounds. Block1's top edge takes the next handling instead.
      TELVINO.ConTeSt.CastingDescription.CDBdHBottom cdBdHbottom = new TELVINO.ConTeSt.CastingDescription.CDBdHBottom(TELVINO.ConTeSt.MiscNoSer.Xlator.XI("2bc262f4-980f-4a97-83c0-e43001034ce9", "Undersida"), false);
      cdBdHbottom.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(cdBdHbottom);
      p.Descr.ListBoundHandling.Add(cdBdHbottom);
      // Used only for block1's top edge 4-5. That edge lies on the same y2 line as block2's
      // bottom, between block2's bottom-left and bottom-right segments.
      TELVINO.ConTeSt.CastingDescription.CDBdHTopYC cdBdHtopYc = new TELVINO.ConTeSt.CastingDescription.CDBdHTopYC(TELVINO.ConTeSt.MiscNoSer.Xlator.XI("3c66e79c-72d8-4604-9ecb-692a05c788c4", "Ovansida gammal betong"), false);
      cdBdHtopYc.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(cdBdHtopYc);
      p.Descr.ListBoundHandling.Add(cdBdHtopYc);
      // The two block handlings land at ListBlockHandling indices 0 and 1 in this order, and the
      // blocks pick them by those indices: block1 takes 0 and block2 takes 1. Swapping these two
      // lines, or adding another block handling before them, would give each block a different
      // handling without any error. Both are created with CDSimTypeEnum.Temp.
      p.Descr.ListBlockHandling.Add(new TELVINO.ConTeSt.CastingDescription.CDBlHOldConcrete(TELVINO.ConTeSt.MiscNoSer.Xlator.XI("990bf0f5-9089-49f7-bdfb-1c337fa708fb", "Gammal betong"), TELVINO.ConTeSt.CastingDescription.CDSimTypeEnum.Temp));
      p.Descr.ListBlockHandling.Add(new TELVINO.ConTeSt.CastingDescription.CDBlHYoungConcrete(TELVINO.ConTeSt.MiscNoSer.Xlator.XI("ce78fd2b-b99d-477e-892c-e598e445fe32", "Ung betong"), TELVINO.ConTeSt.CastingDescription.CDSimTypeEnum.Temp));
      // The size manager must be in place before any AddBasePoint call, because each point is
      // created against p.Geo.SizeManager. Points are given by coordinate names such as "x2" and
      // "y1" rather than by numbers.
      p.Geo.SizeManager = new TELVINO.ConTeSt.StructureGeometry.SGSMSlab18();
      // The eight points as (x, y) names are: 1=(x2,y1), 2=(x3,y1), 3=(x1,y2), 4=(x2,y2),
      // 5=(x3,y2), 6=(x4,y2), 7=(x1,y3), 8=(x4,y3). Points 4 and 5 lie on the y2 line that both
      // blocks use, which is where the two blocks meet.
      TELVINO.ConTeSt.StructureGeometry.SGPoint sgPoint1 = p.Geo.AddBasePoint("x2", "y1", p.Geo.SizeManager);
      TELVINO.ConTeSt.StructureGeometry.SGPoint sgPoint2 = p.Geo.AddBasePoint("x3", "y1", p.Geo.SizeManager);
      TELVINO.ConTeSt.StructureGeometry.SGPoint sgPoint3 = p.Geo.AddBasePoint("x1", "y2", p.Geo.SizeManager);
      TELVINO.ConTeSt.StructureGeometry.SGPoint sgPoint4 = p.Geo.AddBasePoint("x2", "y2", p.Geo.SizeManager);
      TELVINO.ConTeSt.StructureGeometry.SGPoint sgPoint5 = p.Geo.AddBasePoint("x3", "y2", p.Geo.SizeManager);
      TELVINO.ConTeSt.StructureGeometry.SGPoint sgPoint6 = p.Geo.AddBasePoint("x4", "y2", p.Geo.SizeManager);
      TELVINO.ConTeSt.StructureGeometry.SGPoint sgPoint7 = p.Geo.AddBasePoint("x1", "y3", p.Geo.SizeManager);
      TELVINO.ConTeSt.StructureGeometry.SGPoint sgPoint8 = p.Geo.AddBasePoint("x4", "y3", p.Geo.SizeManager);
      // block1 is the quadrilateral 1-2-5-4, spanning x2..x3 and y1..y2. The point list walks its
      // outline, and its four edges are later found from the midpoints of the pairs 1-2, 2-5, 4-5
      // and 1-4.
      TELVINO.ConTeSt.StructureGeometry.SGBlock block1 = p.AddBlock(new System.Collections.Generic.List<TELVINO.ConTeSt.StructureGeometry.SGPoint>()
      {
        sgPoint1,
        sgPoint2,
        sgPoint5,
        sgPoint4
      });
      block1.Name.GivenName = TELVINO.ConTeSt.MiscNoSer.Xlator.XI("ad6d123c-38c5-4598-9c28-31efd0392789", "Betongbalk");
      // BlockMapping is indexed with block1 straight after AddBlock, so AddBlock must already have
      // created the matching description entry, or this lookup fails. Here block1 is marked as not
      // young concrete and tied to block handling index 0.
      p.Descr.BlockMapping[block1].IsYoungConcrete = false;
      p.Descr.BlockMapping[block1].Handling = p.Descr.ListBlockHandling[0];
      // The handling's RefManager records the mapping entry that now uses it. The Handling
      // property is read back for this call, so it has to return the object that was just
      // assigned.
      p.Descr.BlockMapping[block1].Handling.RefManager.Attach(p.Descr.BlockMapping[block1]);
      // block2 is the six-point outline 3-4-5-6-8-7, spanning x1..x4 and y2..y3. Points 4 and 5
      // split its bottom edge on y2 into three segments: left (3-4), middle (4-5) and right (5-6).
      // The middle segment coincides in position with block1's top edge.
      TELVINO.ConTeSt.StructureGeometry.SGBlock block2 = p.AddBlock(new System.Collections.Generic.List<TELVINO.ConTeSt.StructureGeometry.SGPoint>()
      {
        sgPoint3,
        sgPoint4,
        sgPoint5,
        sgPoint6,
        sgPoint8,
        sgPoint7
      });
      block2.Name.GivenName = TELVINO.ConTeSt.MiscNoSer.Xlator.XI("a49b2cb2-d870-464d-be92-295e782b764e", "Bjälklag");
      // block2 is the block marked as young concrete and takes block handling index 1. It is also
      // the block whose MovingBound receives the moving-boundary handling near the end of Init.
      p.Descr.BlockMapping[block2].IsYoungConcrete = true;
      p.Descr.BlockMapping[block2].Handling = p.Descr.ListBlockHandling[1];
      p.Descr.BlockMapping[block2].Handling.RefManager.Attach(p.Descr.BlockMapping[block2]);
      // Eleven channels are placed by name pairs. mx1, mx3 and mx5 each carry three channels, at
      // my1, my2 and my3, while mx2 and mx4 carry one each at my1. The comparison diagrams further
      // down group them as ch1-ch3, ch4-ch8 and ch9-ch11.
      TELVINO.ConTeSt.StructureGeometry.SGMeasurementChannel ch1 = p.AddChannel("mx1", "my1", TELVINO.ConTeSt.MiscNoSer.Xlator.XI("9846b43b-a69b-407e-80b3-e198a8d05664", "Vänstra snitt undre ung betong"));
      TELVINO.ConTeSt.StructureGeometry.SGMeasurementChannel ch2 = p.AddChannel("mx1", "my2", TELVINO.ConTeSt.MiscNoSer.Xlator.XI("986573d3-15ad-4fb8-bdac-7bcbd7a6f16c", "Vänstra snitt mitten ung betong"));
      TELVINO.ConTeSt.StructureGeometry.SGMeasurementChannel ch3 = p.AddChannel("mx1", "my3", TELVINO.ConTeSt.MiscNoSer.Xlator.XI("a70d07b0-0fe1-4bff-8197-f99940f3abd1", "Vänstra snitt övre ung betong"));
      TELVINO.ConTeSt.StructureGeometry.SGMeasurementChannel ch4 = p.AddChannel("mx2", "my1", TELVINO.ConTeSt.MiscNoSer.Xlator.XI("1fb832b1-2dbd-43a6-a949-ff98850294e9", "Ovanför vägg vänster hörn ung betong"));
      TELVINO.ConTeSt.StructureGeometry.SGMeasurementChannel ch5 = p.AddChannel("mx3", "my1", TELVINO.ConTeSt.MiscNoSer.Xlator.XI("3742d44f-3aee-4b5c-8647-3a6a43d37719", "Ovanför vägg mitten undre ung betong"));
      TELVINO.ConTeSt.StructureGeometry.SGMeasurementChannel ch6 = p.AddChannel("mx3", "my2", TELVINO.ConTeSt.MiscNoSer.Xlator.XI("1e5aa6fe-030f-47de-97c9-b5f374bd92af", "Ovanför vägg mitten mitten ung betong"));
      TELVINO.ConTeSt.StructureGeometry.SGMeasurementChannel ch7 = p.AddChannel("mx3", "my3", TELVINO.ConTeSt.MiscNoSer.Xlator.XI("9411079f-f5ad-4b37-ba94-1d7467390743", "Ovanför vägg mitten övre ung betong"));
      TELVINO.ConTeSt.StructureGeometry.SGMeasurementChannel ch8 = p.AddChannel("mx4", "my1", TELVINO.ConTeSt.MiscNoSer.Xlator.XI("7c8734ec-adb4-489f-be07-f693f6aba97a", "Ovanför vägg höger hörn ung betong"));
      TELVINO.ConTeSt.StructureGeometry.SGMeasurementChannel ch9 = p.AddChannel("mx5", "my1", TELVINO.ConTeSt.MiscNoSer.Xlator.XI("a6c63b05-94d3-4f4f-b51e-72e65d540f82", "Högra snitt undre ung betong"));
      TELVINO.ConTeSt.StructureGeometry.SGMeasurementChannel ch10 = p.AddChannel("mx5", "my2", TELVINO.ConTeSt.MiscNoSer.Xlator.XI("cadf90b4-6579-42ef-8376-2010b7b75773", "Högra snitt mitten ung betong"));
      TELVINO.ConTeSt.StructureGeometry.SGMeasurementChannel ch11 = p.AddChannel("mx5", "my3", TELVINO.ConTeSt.MiscNoSer.Xlator.XI("97977378-d471-4066-8aa4-3f4e4e43fe43", "Högra snitt övre ung betong"));
      // The twelfth channel uses the TypeEnum.Air overload with no coordinate names. It is added
      // only to the three temperature comparison diagrams, never to the maturity or strength ones.
      TELVINO.ConTeSt.StructureGeometry.SGMeasurementChannel ch12 = p.AddChannel(TELVINO.ConTeSt.StructureGeometry.SGMeasurementChannel.TypeEnum.Air, TELVINO.ConTeSt.MiscNoSer.Xlator.XI("feb19b93-fbc4-4851-b2f8-133519b07085", "Luft"));
      // Each edge is found from the midpoint of its two end points, with a tolerance of 0.0005.
      // The points are cast to GAbsPoint so the sum and the division by 2.0 act on coordinates.
      // For example, if x2, x3 and y1 gave 0.0, 0.4 and 0.0, the search point would be (0.2, 0.0),
      // which lies on edge 1-2 and on no other edge of block1. The result is used at once, so the
      // edge must exist within that tolerance.
      TELVINO.ConTeSt.StructureGeometry.SGBlockBound sgBlockBound1 = block1.FindBound((TELVINO.ConTeSt.FloatGeometry2D.GAbsPoint) (((TELVINO.ConTeSt.FloatGeometry2D.GAbsPoint) sgPoint1 + (TELVINO.ConTeSt.FloatGeometry2D.GAbsPoint) sgPoint2) / 2.0), 0.0005);
      sgBlockBound1.Name.GivenName = TELVINO.ConTeSt.MiscNoSer.Xlator.XI("074f1d67-548f-41cc-9ece-90fb3c483f00", "Undersida");
      // BoundMapping is keyed by the geometric bound just found and yields the description-side
      // bound whose type and handling are set next. In each such group, the Handling assignment
      // and the RefManager.Attach use the same handling object, cast to the abstract handling and
      // bound types.
      TELVINO.ConTeSt.CastingDescription.CDBlockBound blockNoKey1 = p.Descr.BlockMapping[block1].BoundMapping[sgBlockBound1];
      blockNoKey1.BoundType = TELVINO.ConTeSt.CastingDescription.CDBlockBound.BoundTypeType.NORMAL;
      blockNoKey1.Handling = (TELVINO.ConTeSt.CastingDescription.CDAbsBoundHandling) cdBdHbottom;
      cdBdHbottom.RefManager.Attach((TELVINO.ConTeSt.CastingDescription.CDAbsBound) blockNoKey1);
      // Left edge 1-4 of block1, typed and handled exactly like its bottom edge.
      TELVINO.ConTeSt.StructureGeometry.SGBlockBound sgBlockBound2 = block1.FindBound((TELVINO.ConTeSt.FloatGeometry2D.GAbsPoint) (((TELVINO.ConTeSt.FloatGeometry2D.GAbsPoint) sgPoint1 + (TELVINO.ConTeSt.FloatGeometry2D.GAbsPoint) sgPoint4) / 2.0), 0.0005);
      sgBlockBound2.Name.GivenName = TELVINO.ConTeSt.MiscNoSer.Xlator.XI("27f6574c-da91-4bd3-927d-f867aa08faca", "Vänster sida");
      TELVINO.ConTeSt.CastingDescription.CDBlockBound blockNoKey2 = p.Descr.BlockMapping[block1].BoundMapping[sgBlockBound2];
      blockNoKey2.BoundType = TELVINO.ConTeSt.CastingDescription.CDBlockBound.BoundTypeType.NORMAL;
      blockNoKey2.Handling = (TELVINO.ConTeSt.CastingDescription.CDAbsBoundHandling) cdBdHbottom;
      cdBdHbottom.RefManager.Attach((TELVINO.ConTeSt.CastingDescription.CDAbsBound) blockNoKey2);
      // Right edge 2-5 of block1 takes the same handling again. This is the third bound attached
      // to cdBdHbottom's RefManager.
      TELVINO.ConTeSt.StructureGeometry.SGBlockBound sgBlockBound3 = block1.FindBound((TELVINO.ConTeSt.FloatGeometry2D.GAbsPoint) (((TELVINO.ConTeSt.FloatGeometry2D.GAbsPoint) sgPoint2 + (TELVINO.ConTeSt.FloatGeometry2D.GAbsPoint) sgPoint5) / 2.0), 0.0005);
      sgBlockBound3.Name.GivenName = TELVINO.ConTeSt.MiscNoSer.Xlator.XI("5f3c79cc-a382-4709-925e-73300e6c88fd", "Höger sida");
      TELVINO.ConTeSt.CastingDescription.CDBlockBound blockNoKey3 = p.Descr.BlockMapping[block1].BoundMapping[sgBlockBound3];
      blockNoKey3.BoundType = TELVINO.ConTeSt.CastingDescription.CDBlockBound.BoundTypeType.NORMAL;
      blockNoKey3.Handling = (TELVINO.ConTeSt.CastingDescription.CDAbsBoundHandling) cdBdHbottom;
      cdBdHbottom.RefManager.Attach((TELVINO.ConTeSt.CastingDescription.CDAbsBound) blockNoKey3);
      // Top edge 4-5 of block1 is the one that borders block2, and it is the only bound given
      // cdBdHtopYc.
      TELVINO.ConTeSt.StructureGeometry.SGBlockBound sgBlockBound4 = block1.FindBound((TELVINO.ConTeSt.FloatGeometry2D.GAbsPoint) (((TELVINO.ConTeSt.FloatGeometry2D.GAbsPoint) sgPoint4 + (TELVINO.ConTeSt.FloatGeometry2D.GAbsPoint) sgPoint5) / 2.0), 0.0005);
      sgBlockBound4.Name.GivenName = TELVINO.ConTeSt.MiscNoSer.Xlator.XI("7d009e33-0f0c-4841-95cf-0d0234fcb881", "Ovansida");
      TELVINO.ConTeSt.CastingDescription.CDBlockBound blockNoKey4 = p.Descr.BlockMapping[block1].BoundMapping[sgBlockBound4];
      blockNoKey4.BoundType = TELVINO.ConTeSt.CastingDescription.CDBlockBound.BoundTypeType.NORMAL;
      blockNoKey4.Handling = (TELVINO.ConTeSt.CastingDescription.CDAbsBoundHandling) cdBdHtopYc;
      cdBdHtopYc.RefManager.Attach((TELVINO.ConTeSt.CastingDescription.CDAbsBound) blockNoKey4);
      // block2's two end edges, 3-7 and 6-8, are found and named only. Their BoundMapping entries
      // are not touched here, so they keep whatever BoundType and Handling the description gave
      // them when block2 was added.
      TELVINO.ConTeSt.StructureGeometry.SGBlockBound sgBlockBound5 = block2.FindBound((TELVINO.ConTeSt.FloatGeometry2D.GAbsPoint) (((TELVINO.ConTeSt.FloatGeometry2D.GAbsPoint) sgPoint3 + (TELVINO.ConTeSt.FloatGeometry2D.GAbsPoint) sgPoint7) / 2.0), 0.0005);
      sgBlockBound5.Name.GivenName = TELVINO.ConTeSt.MiscNoSer.Xlator.XI("57c01a84-c75d-4ae0-b32f-cada5bc08a4b", "Vänster snitt");
      TELVINO.ConTeSt.StructureGeometry.SGBlockBound sgBlockBound6 = block2.FindBound((TELVINO.ConTeSt.FloatGeometry2D.GAbsPoint) (((TELVINO.ConTeSt.FloatGeometry2D.GAbsPoint) sgPoint6 + (TELVINO.ConTeSt.FloatGeometry2D.GAbsPoint) sgPoint8) / 2.0), 0.0005);
      sgBlockBound6.Name.GivenName = TELVINO.ConTeSt.MiscNoSer.Xlator.XI("b688f913-b327-447d-a4e7-10b3533092be", "Höger snitt");
      // Bottom-left segment 3-4 of block2. The middle segment 4-5 is never looked up from block2
      // in this method.
      TELVINO.ConTeSt.StructureGeometry.SGBlockBound sgBlockBound7 = block2.FindBound((TELVINO.ConTeSt.FloatGeometry2D.GAbsPoint) (((TELVINO.ConTeSt.FloatGeometry2D.GAbsPoint) sgPoint3 + (TELVINO.ConTeSt.FloatGeometry2D.GAbsPoint) sgPoint4) / 2.0), 0.0005);
      sgBlockBound7.Name.GivenName = TELVINO.ConTeSt.MiscNoSer.Xlator.XI("545121e5-dc37-4ba5-afdd-95b75346486c", "Undersida vänster");
      TELVINO.ConTeSt.CastingDescription.CDBlockBound blockNoKey5 = p.Descr.BlockMapping[block2].BoundMapping[sgBlockBound7];
      blockNoKey5.BoundType = TELVINO.ConTeSt.CastingDescription.CDBlockBound.BoundTypeType.NORMAL;
      blockNoKey5.Handling = (TELVINO.ConTeSt.CastingDescription.CDAbsBoundHandling) cdBdHbottomYc1;
      cdBdHbottomYc1.RefManager.Attach((TELVINO.ConTeSt.CastingDescription.CDAbsBound) blockNoKey5);
      // Bottom-right segment 5-6 takes the same handling as the bottom-left one, so cdBdHbottomYc1
      // ends up with two attached bounds, one on each side of block1.
      TELVINO.ConTeSt.StructureGeometry.SGBlockBound sgBlockBound8 = block2.FindBound((TELVINO.ConTeSt.FloatGeometry2D.GAbsPoint) (((TELVINO.ConTeSt.FloatGeometry2D.GAbsPoint) sgPoint5 + (TELVINO.ConTeSt.FloatGeometry2D.GAbsPoint) sgPoint6) / 2.0), 0.0005);
      sgBlockBound8.Name.GivenName = TELVINO.ConTeSt.MiscNoSer.Xlator.XI("6be1378b-d2ca-460f-81cc-512385cc6707", "Undersida höger");
      TELVINO.ConTeSt.CastingDescription.CDBlockBound blockNoKey6 = p.Descr.BlockMapping[block2].BoundMapping[sgBlockBound8];
      blockNoKey6.BoundType = TELVINO.ConTeSt.CastingDescription.CDBlockBound.BoundTypeType.NORMAL;
      blockNoKey6.Handling = (TELVINO.ConTeSt.CastingDescription.CDAbsBoundHandling) cdBdHbottomYc1;
      cdBdHbottomYc1.RefManager.Attach((TELVINO.ConTeSt.CastingDescription.CDAbsBound) blockNoKey6);
      // Top edge 7-8 spans the full width from x1 to x4. It is the only bound linked to the
      // handling built as CDBdHTopYCGlatt.
      TELVINO.ConTeSt.StructureGeometry.SGBlockBound sgBlockBound9 = block2.FindBound((TELVINO.ConTeSt.FloatGeometry2D.GAbsPoint) (((TELVINO.ConTeSt.FloatGeometry2D.GAbsPoint) sgPoint7 + (TELVINO.ConTeSt.FloatGeometry2D.GAbsPoint) sgPoint8) / 2.0), 0.0005);
      sgBlockBound9.Name.GivenName = TELVINO.ConTeSt.MiscNoSer.Xlator.XI("9204203f-5b3e-4c6e-aa59-eefc6160cb34", "Ovansida ung betong");
      TELVINO.ConTeSt.CastingDescription.CDBlockBound blockNoKey7 = p.Descr.BlockMapping[block2].BoundMapping[sgBlockBound9];
      blockNoKey7.BoundType = TELVINO.ConTeSt.CastingDescription.CDBlockBound.BoundTypeType.NORMAL;
      blockNoKey7.Handling = (TELVINO.ConTeSt.CastingDescription.CDAbsBoundHandling) cdBdHtopYcglatt1;
      cdBdHtopYcglatt1.RefManager.Attach((TELVINO.ConTeSt.CastingDescription.CDAbsBound) blockNoKey7);
      ((TELVINO.ConTeSt.CastingDescription.CDAbsBound) p.Descr.BlockMapping[block2].MovingBound).Handling = (TELVINO.ConTeSt.CastingDescription.CDAbsBoundHandling) cdBdHmoving;
      // Completes the pair begun by the Handling assignment just above: the moving-boundary
      // handling's RefManager records block2's MovingBound, cast to CDAbsBound like every other
      // bound link here. Only block2's mapping receives a moving-boundary handling.
      cdBdHmoving.RefManager.Attach((TELVINO.ConTeSt.CastingDescription.CDAbsBound) p.Descr.BlockMapping[block2].MovingBound);
      // These three calls run only after every block and bound has its handling, because each one
      // takes the whole description. The order is RecalcFilling first, then CheckBoundVisibility
      // with false, then the mesh-size analysis of p.Descr. Moving any of them above the wiring
      // would run them on a partly built description.
      p.Descr.RecalcFilling();
      p.Descr.CheckBoundVisibility(false);
      p.MeshSize.Analyze(p.Descr);
      // Nineteen diagram definitions are registered in total: four built with no arguments, three
      // animated colour maps, three block curve diagrams and nine channel comparison diagrams.
      p.Results.AddDiagDef((TELVINO.ConTeSt.Results.RSAbsDiagDef) new TELVINO.ConTeSt.Results.RSMeshDiagDef());
      p.Results.AddDiagDef((TELVINO.ConTeSt.Results.RSAbsDiagDef) new TELVINO.ConTeSt.Results.RSEventListDef());
      p.Results.AddDiagDef((TELVINO.ConTeSt.Results.RSAbsDiagDef) new TELVINO.ConTeSt.Results.RSEarlyFreezingMapDef());
      p.Results.AddDiagDef((TELVINO.ConTeSt.Results.RSAbsDiagDef) new TELVINO.ConTeSt.Results.RSTMaxExceededMapDef());
      // The three colour maps share one title text but differ in value type: Temperature, Maturity
      // and Strength, all from the Heat source. The same three value types, in the same order,
      // repeat in both families of curve diagrams below.
      p.Results.AddDiagDef((TELVINO.ConTeSt.Results.RSAbsDiagDef) new TELVINO.ConTeSt.Results.RSAnimColorMapDef(TELVINO.ConTeSt.MiscNoSer.Xlator.XI("6f4a607e-3922-41bd-9139-05c15a249680", "Animerad färgkarta"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.Temperature, TELVINO.ConTeSt.Results.RSSourceCompTypeEnum.Heat));
      p.Results.AddDiagDef((TELVINO.ConTeSt.Results.RSAbsDiagDef) new TELVINO.ConTeSt.Results.RSAnimColorMapDef(TELVINO.ConTeSt.MiscNoSer.Xlator.XI("a73c78cb-d6d3-47c3-ab59-af2b14f1a492", "Animerad färgkarta"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.Maturity, TELVINO.ConTeSt.Results.RSSourceCompTypeEnum.Heat));
      p.Results.AddDiagDef((TELVINO.ConTeSt.Results.RSAbsDiagDef) new TELVINO.ConTeSt.Results.RSAnimColorMapDef(TELVINO.ConTeSt.MiscNoSer.Xlator.XI("ed45816d-2629-4d2f-abd9-c65e463b4e7a", "Animerad färgkarta"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.Strength, TELVINO.ConTeSt.Results.RSSourceCompTypeEnum.Heat));
      // Only the temperature block diagram holds curves for both blocks, six in all: min, max and
      // average for block2, then the same three for block1. The maturity and strength block
      // diagrams list block2 alone.
      TELVINO.ConTeSt.Results.RSCurveDiagDef rsCurveDiagDef1 = new TELVINO.ConTeSt.Results.RSCurveDiagDef(TELVINO.ConTeSt.MiscNoSer.Xlator.XI("c2be5ff8-e37c-46c2-823c-c8ef335796e2", "Blockens min/max/medel"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.Temperature, TELVINO.ConTeSt.Results.RSSourceCompTypeEnum.Heat);
      rsCurveDiagDef1.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSBlockCurveDef(block2, TELVINO.ConTeSt.Results.RSMinMaxAveEnum.Min));
      rsCurveDiagDef1.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSBlockCurveDef(block2, TELVINO.ConTeSt.Results.RSMinMaxAveEnum.Max));
      rsCurveDiagDef1.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSBlockCurveDef(block2, TELVINO.ConTeSt.Results.RSMinMaxAveEnum.Ave));
      rsCurveDiagDef1.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSBlockCurveDef(block1, TELVINO.ConTeSt.Results.RSMinMaxAveEnum.Min));
      rsCurveDiagDef1.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSBlockCurveDef(block1, TELVINO.ConTeSt.Results.RSMinMaxAveEnum.Max));
      rsCurveDiagDef1.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSBlockCurveDef(block1, TELVINO.ConTeSt.Results.RSMinMaxAveEnum.Ave));
      p.Results.AddDiagDef((TELVINO.ConTeSt.Results.RSAbsDiagDef) rsCurveDiagDef1);
      // Each curve diagram has its ListDefs filled before AddDiagDef is called on it, following
      // the same order as the temperature one.
      TELVINO.ConTeSt.Results.RSCurveDiagDef rsCurveDiagDef2 = new TELVINO.ConTeSt.Results.RSCurveDiagDef(TELVINO.ConTeSt.MiscNoSer.Xlator.XI("348555b0-99b2-4ce4-990a-b20dd013a062", "Blockens min/max/medel"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.Maturity, TELVINO.ConTeSt.Results.RSSourceCompTypeEnum.Heat);
      rsCurveDiagDef2.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSBlockCurveDef(block2, TELVINO.ConTeSt.Results.RSMinMaxAveEnum.Min));
      rsCurveDiagDef2.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSBlockCurveDef(block2, TELVINO.ConTeSt.Results.RSMinMaxAveEnum.Max));
      rsCurveDiagDef2.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSBlockCurveDef(block2, TELVINO.ConTeSt.Results.RSMinMaxAveEnum.Ave));
      p.Results.AddDiagDef((TELVINO.ConTeSt.Results.RSAbsDiagDef) rsCurveDiagDef2);
      TELVINO.ConTeSt.Results.RSCurveDiagDef rsCurveDiagDef3 = new TELVINO.ConTeSt.Results.RSCurveDiagDef(TELVINO.ConTeSt.MiscNoSer.Xlator.XI("4deea197-6acc-4a4e-a8db-e737b864bf16", "Blockens min/max/medel"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.Strength, TELVINO.ConTeSt.Results.RSSourceCompTypeEnum.Heat);
      rsCurveDiagDef3.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSBlockCurveDef(block2, TELVINO.ConTeSt.Results.RSMinMaxAveEnum.Min));
      rsCurveDiagDef3.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSBlockCurveDef(block2, TELVINO.ConTeSt.Results.RSMinMaxAveEnum.Max));
      rsCurveDiagDef3.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSBlockCurveDef(block2, TELVINO.ConTeSt.Results.RSMinMaxAveEnum.Ave));
      p.Results.AddDiagDef((TELVINO.ConTeSt.Results.RSAbsDiagDef) rsCurveDiagDef3);
      // Nine channel diagrams follow, one for each pair of value type and channel group: ch1-ch3,
      // ch4-ch8 and ch9-ch11. Every channel appears twice in a row, first with false and then with
      // true as the second argument.
      TELVINO.ConTeSt.Results.RSCurveDiagDef rsCurveDiagDef4 = new TELVINO.ConTeSt.Results.RSCurveDiagDef(TELVINO.ConTeSt.MiscNoSer.Xlator.XI("4d97b301-d314-479d-8d73-57f23f8bec9b", "Mätdata jmf. simulering vänster snitt"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.Temperature, TELVINO.ConTeSt.Results.RSSourceCompTypeEnum.Heat);
      rsCurveDiagDef4.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch1, false));
      rsCurveDiagDef4.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch1, true));
      rsCurveDiagDef4.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch2, false));
      rsCurveDiagDef4.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch2, true));
      rsCurveDiagDef4.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch3, false));
      rsCurveDiagDef4.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch3, true));
      // ch12 is added once, with false only, as the last curve. It appears only in the three
      // temperature channel diagrams.
      rsCurveDiagDef4.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch12, false));
      p.Results.AddDiagDef((TELVINO.ConTeSt.Results.RSAbsDiagDef) rsCurveDiagDef4);
      // Same pattern for the second group, ch4 to ch8. That makes ten channel curves plus the ch12
      // curve.
      TELVINO.ConTeSt.Results.RSCurveDiagDef rsCurveDiagDef5 = new TELVINO.ConTeSt.Results.RSCurveDiagDef(TELVINO.ConTeSt.MiscNoSer.Xlator.XI("231204cc-a947-4151-a7fc-e3d29623c984", "Mätdata jmf. simulering ovanför vägg"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.Temperature, TELVINO.ConTeSt.Results.RSSourceCompTypeEnum.Heat);
      rsCurveDiagDef5.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch4, false));
      rsCurveDiagDef5.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch4, true));
      rsCurveDiagDef5.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch5, false));
      rsCurveDiagDef5.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch5, true));
      rsCurveDiagDef5.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch6, false));
      rsCurveDiagDef5.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch6, true));
      rsCurveDiagDef5.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch7, false));
      rsCurveDiagDef5.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch7, true));
      rsCurveDiagDef5.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch8, false));
      rsCurveDiagDef5.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch8, true));
      rsCurveDiagDef5.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch12, false));
      p.Results.AddDiagDef((TELVINO.ConTeSt.Results.RSAbsDiagDef) rsCurveDiagDef5);
      // Temperature diagram for the third group, ch9 to ch11, again ending with the single ch12
      // curve.
      TELVINO.ConTeSt.Results.RSCurveDiagDef rsCurveDiagDef6 = new TELVINO.ConTeSt.Results.RSCurveDiagDef(TELVINO.ConTeSt.MiscNoSer.Xlator.XI("eb0ffe85-6f16-4ac6-9e6d-3267427c4048", "Mätdata jmf. simulering höger snitt"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.Temperature, TELVINO.ConTeSt.Results.RSSourceCompTypeEnum.Heat);
      rsCurveDiagDef6.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch9, false));
      rsCurveDiagDef6.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch9, true));
      rsCurveDiagDef6.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch10, false));
      rsCurveDiagDef6.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch10, true));
      rsCurveDiagDef6.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch11, false));
      rsCurveDiagDef6.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch11, true));
      rsCurveDiagDef6.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch12, false));
      p.Results.AddDiagDef((TELVINO.ConTeSt.Results.RSAbsDiagDef) rsCurveDiagDef6);
      // From here the three channel groups repeat for Maturity, with the same false-then-true
      // pairs but without ch12.
      TELVINO.ConTeSt.Results.RSCurveDiagDef rsCurveDiagDef7 = new TELVINO.ConTeSt.Results.RSCurveDiagDef(TELVINO.ConTeSt.MiscNoSer.Xlator.XI("14631339-9618-4b98-bc07-7d6e6568d27b", "Mätdata jmf. simulering vänster snitt"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.Maturity, TELVINO.ConTeSt.Results.RSSourceCompTypeEnum.Heat);
      rsCurveDiagDef7.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch1, false));
      rsCurveDiagDef7.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch1, true));
      rsCurveDiagDef7.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch2, false));
      rsCurveDiagDef7.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch2, true));
      rsCurveDiagDef7.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch3, false));
      rsCurveDiagDef7.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch3, true));
      p.Results.AddDiagDef((TELVINO.ConTeSt.Results.RSAbsDiagDef) rsCurveDiagDef7);
      // Maturity diagram for ch4 to ch8, ten curves and no ch12.
      TELVINO.ConTeSt.Results.RSCurveDiagDef rsCurveDiagDef8 = new TELVINO.ConTeSt.Results.RSCurveDiagDef(TELVINO.ConTeSt.MiscNoSer.Xlator.XI("faef677c-3a5b-4dc5-98e9-5315046f2d29", "Mätdata jmf. simulering ovanför vägg"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.Maturity, TELVINO.ConTeSt.Results.RSSourceCompTypeEnum.Heat);
      rsCurveDiagDef8.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch4, false));
      rsCurveDiagDef8.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch4, true));
      rsCurveDiagDef8.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch5, false));
      rsCurveDiagDef8.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch5, true));
      rsCurveDiagDef8.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch6, false));
      rsCurveDiagDef8.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch6, true));
      rsCurveDiagDef8.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch7, false));
      rsCurveDiagDef8.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch7, true));
      rsCurveDiagDef8.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch8, false));
      rsCurveDiagDef8.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch8, true));
      p.Results.AddDiagDef((TELVINO.ConTeSt.Results.RSAbsDiagDef) rsCurveDiagDef8);
      // Maturity diagram for ch9 to ch11, six curves.
      TELVINO.ConTeSt.Results.RSCurveDiagDef rsCurveDiagDef9 = new TELVINO.ConTeSt.Results.RSCurveDiagDef(TELVINO.ConTeSt.MiscNoSer.Xlator.XI("3222e296-cdb6-4d24-ae39-2850a3d8413b", "Mätdata jmf. simulering höger snitt"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.Maturity, TELVINO.ConTeSt.Results.RSSourceCompTypeEnum.Heat);
      rsCurveDiagDef9.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch9, false));
      rsCurveDiagDef9.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch9, true));
      rsCurveDiagDef9.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch10, false));
      rsCurveDiagDef9.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch10, true));
      rsCurveDiagDef9.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch11, false));
      rsCurveDiagDef9.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch11, true));
      p.Results.AddDiagDef((TELVINO.ConTeSt.Results.RSAbsDiagDef) rsCurveDiagDef9);
      // The last three diagrams repeat the three channel groups for Strength, again without ch12.
      TELVINO.ConTeSt.Results.RSCurveDiagDef rsCurveDiagDef10 = new TELVINO.ConTeSt.Results.RSCurveDiagDef(TELVINO.ConTeSt.MiscNoSer.Xlator.XI("5c4875dc-e4b5-4d69-ada5-4504e7513667", "Mätdata jmf. simulering vänster snitt"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.Strength, TELVINO.ConTeSt.Results.RSSourceCompTypeEnum.Heat);
      rsCurveDiagDef10.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch1, false));
      rsCurveDiagDef10.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch1, true));
      rsCurveDiagDef10.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch2, false));
      rsCurveDiagDef10.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch2, true));
      rsCurveDiagDef10.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch3, false));
      rsCurveDiagDef10.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch3, true));
      p.Results.AddDiagDef((TELVINO.ConTeSt.Results.RSAbsDiagDef) rsCurveDiagDef10);
      // Strength diagram for ch4 to ch8, ten curves.
      TELVINO.ConTeSt.Results.RSCurveDiagDef rsCurveDiagDef11 = new TELVINO.ConTeSt.Results.RSCurveDiagDef(TELVINO.ConTeSt.MiscNoSer.Xlator.XI("2b11912c-ab4c-42a8-974c-2067f60deeeb", "Mätdata jmf. simulering ovanför vägg"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.Strength, TELVINO.ConTeSt.Results.RSSourceCompTypeEnum.Heat);
      rsCurveDiagDef11.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch4, false));
      rsCurveDiagDef11.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch4, true));
      rsCurveDiagDef11.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch5, false));
      rsCurveDiagDef11.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch5, true));
      rsCurveDiagDef11.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch6, false));
      rsCurveDiagDef11.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch6, true));
      rsCurveDiagDef11.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch7, false));
      rsCurveDiagDef11.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch7, true));
      rsCurveDiagDef11.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch8, false));
      rsCurveDiagDef11.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch8, true));
      p.Results.AddDiagDef((TELVINO.ConTeSt.Results.RSAbsDiagDef) rsCurveDiagDef11);
      // Strength diagram for ch9 to ch11. It is the final definition registered, and nothing after
      // it changes p.
      TELVINO.ConTeSt.Results.RSCurveDiagDef rsCurveDiagDef12 = new TELVINO.ConTeSt.Results.RSCurveDiagDef(TELVINO.ConTeSt.MiscNoSer.Xlator.XI("03533fe1-b120-46e5-82f9-fe74213f0e6a", "Mätdata jmf. simulering höger snitt"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.Strength, TELVINO.ConTeSt.Results.RSSourceCompTypeEnum.Heat);
      rsCurveDiagDef12.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch9, false));
      rsCurveDiagDef12.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch9, true));
      rsCurveDiagDef12.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch10, false));
      rsCurveDiagDef12.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch10, true));
      rsCurveDiagDef12.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch11, false));
      rsCurveDiagDef12.ListDefs.Add((TELVINO.ConTeSt.Results.RSAbsCurveDef) new TELVINO.ConTeSt.Results.RSChannelCurveDef(ch11, true));
      p.Results.AddDiagDef((TELVINO.ConTeSt.Results.RSAbsDiagDef) rsCurveDiagDef12);
    }
  }
}

/*
 * Fills an empty two-dimensional problem with a complete preset: a six-cornered old-concrete block
 * and a four-cornered young-concrete block that shares the p3–p4 edge with it. Init first builds
 * the shared description objects (one weather, the boundary handlings and two block handlings),
 * then the geometry from named coordinates resolved by SGSMWall08. It then links each block and
 * each block edge to those objects and finally registers result diagrams. Every Handling or
 * CopyBoundary assignment is paired with an Attach on the referenced object's reference manager.
 * When p.IsPLS is set, stress settings, restraints and stress diagrams are added as well.
 */
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.StructureGeometry;
using System;
using System.Collections.Generic;

namespace TELVINO.ConTeSt.Problem
{
  /// <summary>
  /// Ready-made setup of a young wall cast on an old wall, filling an empty TELVINOProblem2D.
  /// </summary>
  public static class Wall08
  {
    /// <summary>
    /// Expects p to hold no weather, handlings or blocks yet: later steps read ListWeather[0] and
    /// ListBlockHandling[0] and [1] by position and assume they are the objects added here.
    /// </summary>
    public static void Init(TELVINOProblem2D p)
    {
      p.Descr.ListCableHandling.Add(new CDCableHandling(Xlator.X("Kabelhantering1")));
      p.Descr.ListHoleHandling.Add(new CDHoleHandling(Xlator.X("Rörhantering1")));
      // The single weather object takes its moisture flag from the problem; every boundary
      // handling below that has a Weather refers to this instance at index 0.
      p.Descr.ListWeather.Add(new CDWeather(Xlator.X("Vädret"), p.IsMoist));
      // Handling for the young block's moving boundary; it is linked to that block's MovingBound
      // near the end, not to an edge found by midpoint.
      CDBdHMoving bhandlingMosign = new CDBdHMoving(Xlator.X("Rörlig gjutrand"));
      bhandlingMosign.TempDiff = 5.0;
  
      p.Descr.ListBoundHandling.Add(bhandlingMosign);
      // Each young-concrete top and side handling receives the shared weather and is attached to
      // that weather's reference manager, so the weather has a record of every handling that uses
      // it.
      CDBdHTopYC bhandlingTop = new CDBdHTopYC(Xlator.X("Ovansida ung betong"), false);
      bhandlingTop.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(bhandlingTop);
      p.Descr.ListBoundHandling.Add(bhandlingTop);
      CDBdHVerticalYC bhandlingLeftYC = new CDBdHVerticalYC(Xlator.X("Vänster sida ung betong"), true, false);
      bhandlingLeftYC.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(bhandlingLeftYC);
      p.Descr.ListBoundHandling.Add(bhandlingLeftYC);
      CDBdHVerticalYC bhandlingRightYC = new CDBdHVerticalYC(Xlator.X("Höger sida ung betong"), true, false);
      bhandlingRightYC.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(bhandlingRightYC);
      p.Descr.ListBoundHandling.Add(bhandlingRightYC);

      // The old wall gets its own set: two top handlings for the parts of its top edge on either
      // side of p4, and two vertical ones built with CDBdHVertical instead of the young-concrete
      // variant.
      CDBdHTopYC bhandlingTopOC = new CDBdHTopYC(Xlator.X("Ovansida vänster gammal betong"), false);
      bhandlingTopOC.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(bhandlingTopOC);
      p.Descr.ListBoundHandling.Add(bhandlingTopOC);
      CDBdHTopYC bhandlingTopOCh = new CDBdHTopYC(Xlator.X("Ovansida höger gammal betong"), false);
      bhandlingTopOCh.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(bhandlingTopOCh);
      p.Descr.ListBoundHandling.Add(bhandlingTopOCh);
      CDBdHVertical bhandlingLeftOC = new CDBdHVertical(Xlator.X("Vänster sida gammal betong"), false);
      bhandlingLeftOC.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(bhandlingLeftOC);
      p.Descr.ListBoundHandling.Add(bhandlingLeftOC);
      CDBdHVertical bhandlingRightOC = new CDBdHVertical(Xlator.X("Vänster sida gammal betong"), false);
      bhandlingRightOC.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(bhandlingRightOC);
      p.Descr.ListBoundHandling.Add(bhandlingRightOC);

      // Insertion order matters: index 0 is read as the old-concrete handling and index 1 as the
      // young-concrete one when the blocks are mapped below.
      p.Descr.ListBlockHandling.Add(new CDBlHOldConcrete(Xlator.X("Gammal betong"), p.Descr.SimType));
      p.Descr.ListBlockHandling.Add(new CDBlHYoungConcrete(Xlator.X("Ung betong"), p.Descr.SimType));

      // Points are given by coordinate names, not numbers; AddBasePoint is passed
      // p.Geo.SizeManager, so the size manager has to be assigned before the first point is added.
      p.Geo.SizeManager = new SGSMWall08();
      // Eight points: column x1 carries y1, y2, y3 and y4, column x2 carries y3 and y4, and column
      // x3 carries y1 and y3. p7 at (x1, y2) is an extra corner that splits the old block's left
      // edge into a lower and an upper part.
      SGPoint p1 = p.Geo.AddBasePoint("x1", "y1", p.Geo.SizeManager);
      SGPoint p2 = p.Geo.AddBasePoint("x3", "y1", p.Geo.SizeManager);
      SGPoint p7 = p.Geo.AddBasePoint("x1", "y2", p.Geo.SizeManager);
      SGPoint p3 = p.Geo.AddBasePoint("x1", "y3", p.Geo.SizeManager);
      SGPoint p4 = p.Geo.AddBasePoint("x2", "y3", p.Geo.SizeManager);
      SGPoint p5 = p.Geo.AddBasePoint("x3", "y3", p.Geo.SizeManager);
      SGPoint p8 = p.Geo.AddBasePoint("x1", "y4", p.Geo.SizeManager);
      SGPoint p9 = p.Geo.AddBasePoint("x2", "y4", p.Geo.SizeManager);

      // Corners in the order p1, p2, p5, p4, p3, p7 give six edges: bottom, right side, two top
      // pieces meeting at p4, and the left side split at p7. The BlockMapping entry used on the
      // next lines is read straight after AddBlock returns.
      SGBlock blockOC = p.AddBlock(new List<SGPoint>() { p1, p2, p5, p4, p3, p7 });
      blockOC.Name.GivenName = Xlator.X("Gammal vägg");
      p.Descr.BlockMapping[blockOC].IsYoungConcrete = false;
      // In PLS mode stress is enabled for the old block here; the young block gets no IsStress
      // assignment in this method.
      if (p.IsPLS)
        p.Descr.BlockMapping[blockOC].IsStress = true;
      // The block handling assignment and its Attach follow the same pairing used for boundary
      // handlings.
      p.Descr.BlockMapping[blockOC].Handling = p.Descr.ListBlockHandling[0];
      p.Descr.BlockMapping[blockOC].Handling.RefManager.Attach(p.Descr.BlockMapping[blockOC]);

      if (p.IsPLS)
        p.Descr.BlockMapping[blockOC].Stress.InnerLoad.SetToConstOne();

      // The young block reuses p3 and p4, so its bottom edge coincides with the old block's p3–p4
      // edge, and it reaches up to y4.
      SGBlock blockYC = p.AddBlock(new List<SGPoint>() { p3, p4, p9, p8 });
      blockYC.Name.GivenName = Xlator.X("Vägg");
      p.Descr.BlockMapping[blockYC].IsYoungConcrete = true;
      p.Descr.BlockMapping[blockYC].Handling = p.Descr.ListBlockHandling[1];
      p.Descr.BlockMapping[blockYC].Handling.RefManager.Attach(p.Descr.BlockMapping[blockYC]);
      p.Descr.BlockMapping[blockYC].Filling.Type = CDFillingYC.FillingType.HeightSpeed;
      // Inner loads differ by block: the old block uses SetToConstOne, the young block
      // SetToLHVertOrConstNonZero.
      if (p.IsPLS)
        p.Descr.BlockMapping[blockYC].Stress.InnerLoad.SetToLHVertOrConstNonZero();

      if (p.IsPLS)
      {
        // These restraints are problem-wide, not per block: translation and vertical rotation are
        // Full, horizontal rotation is Factor, each with 0.1 and no limit.
        p.Descr.RestraintPLS.Translation.SetTo(CDRestraintPart.RestraintTypeEnum.Full, 0.1, CDRestraintPart.RestraintLimitTypeEnum.NoLimit);
        p.Descr.RestraintPLS.RotationVert.SetTo(CDRestraintPart.RestraintTypeEnum.Full, 0.1, CDRestraintPart.RestraintLimitTypeEnum.NoLimit);
        p.Descr.RestraintPLS.RotationHorz.SetTo(CDRestraintPart.RestraintTypeEnum.Factor, 0.1, CDRestraintPart.RestraintLimitTypeEnum.NoLimit);
      }

      // Each edge is found by the midpoint of its two corners within 5e-4; with p1 at (0, 0) and
      // p2 at (4, 0) the probe point is (2, 0), which lies on the bottom edge only. The bottom
      // edge is only named here: no BoundType or Handling is set for it.
      SGBlockBound boundYOCU = blockOC.FindBound((p1 + p2) / 2, 5e-4);
      boundYOCU.Name.GivenName = Xlator.X("Undre snitt");

      // boundYOCU and handlerBoundYOCU are reused for each old-block edge, so every edge's name,
      // type and handling must be set before the variables move to the next edge.
      boundYOCU = blockOC.FindBound((p4 + p5) / 2, 5e-4);
      boundYOCU.Name.GivenName = Xlator.X("Ovansida höger");
      CDBlockBound handlerBoundYOCU = p.Descr.BlockMapping[blockOC].BoundMapping[boundYOCU];
      handlerBoundYOCU.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      handlerBoundYOCU.Handling = bhandlingTopOCh;
      bhandlingTopOCh.RefManager.Attach(handlerBoundYOCU);

      boundYOCU = blockOC.FindBound((p3 + p4) / 2, 5e-4);
      boundYOCU.Name.GivenName = Xlator.X("Ovansida vänster");
      handlerBoundYOCU = p.Descr.BlockMapping[blockOC].BoundMapping[boundYOCU];
      handlerBoundYOCU.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      handlerBoundYOCU.Handling = bhandlingTopOC;
      bhandlingTopOC.RefManager.Attach(handlerBoundYOCU);

      // The upper left edge, p7 to p3, gets no handling of its own: BoundType COPY together with
      // CopyBoundary makes it follow the young block's left edge p3–p8, which continues it upward
      // along x1. This link is registered through CopyRefManager, not RefManager.
      boundYOCU = blockOC.FindBound((p7 + p3) / 2, 5e-4);
      boundYOCU.Name.GivenName = Xlator.X("Vänster sida övre del");
      handlerBoundYOCU = p.Descr.BlockMapping[blockOC].BoundMapping[boundYOCU];
      handlerBoundYOCU.BoundType = CDBlockBound.BoundTypeType.COPY;

      // This looks up the same young-block edge that is named and given its handling further down;
      // the copy link does not depend on that later setup having run first.
      CDBlockBound boundOCYC = p.Descr.BlockMapping[blockYC].BoundMapping[blockYC.FindBound((p3 + p8) / 2, 5e-4)];
      handlerBoundYOCU.CopyBoundary = boundOCYC;
      boundOCYC.CopyRefManager.Attach(handlerBoundYOCU);

      // The lower left part and the right side of the old block take the two old-concrete vertical
      // handlings.
      boundYOCU = blockOC.FindBound((p1 + p7) / 2, 5e-4);
      boundYOCU.Name.GivenName = Xlator.X("Vänster sida nedre del");
      handlerBoundYOCU = p.Descr.BlockMapping[blockOC].BoundMapping[boundYOCU];
      handlerBoundYOCU.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      handlerBoundYOCU.Handling = bhandlingLeftOC;
      bhandlingLeftOC.RefManager.Attach(handlerBoundYOCU);

      boundYOCU = blockOC.FindBound((p2 + p5) / 2, 5e-4);
      boundYOCU.Name.GivenName = Xlator.X("Höger sida");
      handlerBoundYOCU = p.Descr.BlockMapping[blockOC].BoundMapping[boundYOCU];
      handlerBoundYOCU.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      handlerBoundYOCU.Handling = bhandlingRightOC;
      bhandlingRightOC.RefManager.Attach(handlerBoundYOCU);

      // Young-block edges get the young-concrete handlings: left p3–p8, right p4–p9 and top p8–p9.
      // Its bottom p3–p4 is left without a handling here.
      SGBlockBound boundYCYC = blockYC.FindBound((p3 + p8) / 2, 5e-4);
      boundYCYC.Name.GivenName = Xlator.X("Vänster sida");
      CDBlockBound handlerBoundYCYC = p.Descr.BlockMapping[blockYC].BoundMapping[boundYCYC];
      handlerBoundYCYC.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      handlerBoundYCYC.Handling = bhandlingLeftYC;
      bhandlingLeftYC.RefManager.Attach(handlerBoundYCYC);
      boundYCYC = blockYC.FindBound((p4 + p9) / 2, 5e-4);
      boundYCYC.Name.GivenName = Xlator.X("Höger sida");
      handlerBoundYCYC = p.Descr.BlockMapping[blockYC].BoundMapping[boundYCYC];
      handlerBoundYCYC.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      handlerBoundYCYC.Handling = bhandlingRightYC;
      bhandlingRightYC.RefManager.Attach(handlerBoundYCYC);
      SGBlockBound boundYCTop = blockYC.FindBound((p8 + p9) / 2, 5e-4);
      boundYCTop.Name.GivenName = Xlator.X("Ovansida");
      CDBlockBound handlerBoundYCTop = p.Descr.BlockMapping[blockYC].BoundMapping[boundYCTop];
      handlerBoundYCTop.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      handlerBoundYCTop.Handling = bhandlingTop;
      bhandlingTop.RefManager.Attach(handlerBoundYCTop);

      // The moving boundary belongs to the block mapping itself, so it is linked directly rather
      // than through a FindBound lookup.
      p.Descr.BlockMapping[blockYC].MovingBound.Handling = bhandlingMosign;
      bhandlingMosign.RefManager.Attach(p.Descr.BlockMapping[blockYC].MovingBound);

      // Placed after every block, bound and handling link exists, so both calls see the complete
      // description; MeshSize.Analyze takes p.Descr and comes last in the setup.
      p.Descr.RecalcFilling();
      p.Descr.CheckBoundVisibility(false);

      p.MeshSize.Analyze(p.Descr);

      // Mesh, event list, early-freezing and maximum-temperature maps are always added; the crack
      // safety map only in PLS mode.
      p.Results.AddDiagDef(new RSMeshDiagDef());
      p.Results.AddDiagDef(new RSEventListDef());
      p.Results.AddDiagDef(new RSEarlyFreezingMapDef());
      p.Results.AddDiagDef(new RSTMaxExceededMapDef());
      if (p.IsPLS)
        p.Results.AddDiagDef(new RSCrackSafetyFailedMapDef());
      // Three animated colour maps share one display text and differ only by value type
      // (temperature, maturity and strength, all from the heat computation); each passes its own
      // key to XI.
      p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("5e277130-227a-4fbd-bdc7-7bc2fdd92947", "Animerad färgkarta"),
                                                  RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat));
      p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("0482780f-60b1-4c8d-b76f-0036e95d37db", "Animerad färgkarta"),
                                                  RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat));
      p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("b8002bc4-9eec-4cfc-9531-086e42100830", "Animerad färgkarta"),
                                                  RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat));
      // Temperature curves cover min, max and average of both blocks, while the maturity and
      // strength curves below cover only the young block.
      RSCurveDiagDef curve = new RSCurveDiagDef(Xlator.XI("845246d6-7238-4ebe-9477-dc3b106d38b3", "Blockens min/max/medel"),
                                                 RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
      curve.ListDefs.Add(new RSBlockCurveDef(blockYC, RSMinMaxAveEnum.Min));
      curve.ListDefs.Add(new RSBlockCurveDef(blockYC, RSMinMaxAveEnum.Max));
      curve.ListDefs.Add(new RSBlockCurveDef(blockYC, RSMinMaxAveEnum.Ave));
      curve.ListDefs.Add(new RSBlockCurveDef(blockOC, RSMinMaxAveEnum.Min));
      curve.ListDefs.Add(new RSBlockCurveDef(blockOC, RSMinMaxAveEnum.Max));
      curve.ListDefs.Add(new RSBlockCurveDef(blockOC, RSMinMaxAveEnum.Ave));
      p.Results.AddDiagDef(curve);
      // curve is replaced by a new object after each AddDiagDef, so every registered diagram keeps
      // its own ListDefs.
      curve = new RSCurveDiagDef(Xlator.XI("f7f8c380-120a-4f96-9c2b-fb71f3d8d400", "Blockens min/max/medel"),
                                                 RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
      curve.ListDefs.Add(new RSBlockCurveDef(blockYC, RSMinMaxAveEnum.Min));
      curve.ListDefs.Add(new RSBlockCurveDef(blockYC, RSMinMaxAveEnum.Max));
      curve.ListDefs.Add(new RSBlockCurveDef(blockYC, RSMinMaxAveEnum.Ave));
      p.Results.AddDiagDef(curve);
      curve = new RSCurveDiagDef(Xlator.XI("82764312-74bf-45f4-b819-89e3afba3244", "Blockens min/max/medel"),
                                                 RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
      curve.ListDefs.Add(new RSBlockCurveDef(blockYC, RSMinMaxAveEnum.Min));
      curve.ListDefs.Add(new RSBlockCurveDef(blockYC, RSMinMaxAveEnum.Max));
      curve.ListDefs.Add(new RSBlockCurveDef(blockYC, RSMinMaxAveEnum.Ave));
      p.Results.AddDiagDef(curve);

      if (p.IsPLS)
      {
        // Stress-side diagrams use X without a key. Stress, stress ratio, strain and strain ratio
        // curves cover both blocks.
        p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"),
                                                   RSResultValueTypeEnum.Stress, RSSourceCompTypeEnum.Stress));
        curve = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"),
                                                   RSResultValueTypeEnum.Stress, RSSourceCompTypeEnum.Stress);
        curve.ListDefs.Add(new RSBlockCurveDef(blockYC, RSMinMaxAveEnum.Min));
        curve.ListDefs.Add(new RSBlockCurveDef(blockYC, RSMinMaxAveEnum.Max));
        curve.ListDefs.Add(new RSBlockCurveDef(blockYC, RSMinMaxAveEnum.Ave));
        curve.ListDefs.Add(new RSBlockCurveDef(blockOC, RSMinMaxAveEnum.Min));
        curve.ListDefs.Add(new RSBlockCurveDef(blockOC, RSMinMaxAveEnum.Max));
        curve.ListDefs.Add(new RSBlockCurveDef(blockOC, RSMinMaxAveEnum.Ave));
        p.Results.AddDiagDef(curve);
        p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"),
                                            RSResultValueTypeEnum.StressRatio, RSSourceCompTypeEnum.Stress));
        curve = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"),
                                                   RSResultValueTypeEnum.StressRatio, RSSourceCompTypeEnum.Stress);
        curve.ListDefs.Add(new RSBlockCurveDef(blockYC, RSMinMaxAveEnum.Min));
        curve.ListDefs.Add(new RSBlockCurveDef(blockYC, RSMinMaxAveEnum.Max));
        curve.ListDefs.Add(new RSBlockCurveDef(blockYC, RSMinMaxAveEnum.Ave));
        curve.ListDefs.Add(new RSBlockCurveDef(blockOC, RSMinMaxAveEnum.Min));
        curve.ListDefs.Add(new RSBlockCurveDef(blockOC, RSMinMaxAveEnum.Max));
        curve.ListDefs.Add(new RSBlockCurveDef(blockOC, RSMinMaxAveEnum.Ave));
        p.Results.AddDiagDef(curve);
        p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"),
                                            RSResultValueTypeEnum.Strain, RSSourceCompTypeEnum.Stress));
        curve = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"),
                                                   RSResultValueTypeEnum.Strain, RSSourceCompTypeEnum.Stress);
        curve.ListDefs.Add(new RSBlockCurveDef(blockYC, RSMinMaxAveEnum.Min));
        curve.ListDefs.Add(new RSBlockCurveDef(blockYC, RSMinMaxAveEnum.Max));
        curve.ListDefs.Add(new RSBlockCurveDef(blockYC, RSMinMaxAveEnum.Ave));
        curve.ListDefs.Add(new RSBlockCurveDef(blockOC, RSMinMaxAveEnum.Min));
        curve.ListDefs.Add(new RSBlockCurveDef(blockOC, RSMinMaxAveEnum.Max));
        curve.ListDefs.Add(new RSBlockCurveDef(blockOC, RSMinMaxAveEnum.Ave));
        p.Results.AddDiagDef(curve);
        p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"),
                                            RSResultValueTypeEnum.StrainRatio, RSSourceCompTypeEnum.Stress));
        curve = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"),
                                                   RSResultValueTypeEnum.StrainRatio, RSSourceCompTypeEnum.Stress);
        curve.ListDefs.Add(new RSBlockCurveDef(blockYC, RSMinMaxAveEnum.Min));
        curve.ListDefs.Add(new RSBlockCurveDef(blockYC, RSMinMaxAveEnum.Max));
        curve.ListDefs.Add(new RSBlockCurveDef(blockYC, RSMinMaxAveEnum.Ave));
        curve.ListDefs.Add(new RSBlockCurveDef(blockOC, RSMinMaxAveEnum.Min));
        curve.ListDefs.Add(new RSBlockCurveDef(blockOC, RSMinMaxAveEnum.Max));
        curve.ListDefs.Add(new RSBlockCurveDef(blockOC, RSMinMaxAveEnum.Ave));
        p.Results.AddDiagDef(curve);
        // Effective modulus and tensile strength curves cover only the young block, as maturity
        // and strength do on the heat side.
        p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"),
                                            RSResultValueTypeEnum.EffectiveEmodulus, RSSourceCompTypeEnum.Stress));
        curve = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"),
                                                   RSResultValueTypeEnum.EffectiveEmodulus, RSSourceCompTypeEnum.Stress);
        curve.ListDefs.Add(new RSBlockCurveDef(blockYC, RSMinMaxAveEnum.Min));
        curve.ListDefs.Add(new RSBlockCurveDef(blockYC, RSMinMaxAveEnum.Max));
        curve.ListDefs.Add(new RSBlockCurveDef(blockYC, RSMinMaxAveEnum.Ave));
        p.Results.AddDiagDef(curve);
        p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"),
                                            RSResultValueTypeEnum.TensileStrength, RSSourceCompTypeEnum.Stress));
        curve = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"),
                                                   RSResultValueTypeEnum.TensileStrength, RSSourceCompTypeEnum.Stress);
        curve.ListDefs.Add(new RSBlockCurveDef(blockYC, RSMinMaxAveEnum.Min));
        curve.ListDefs.Add(new RSBlockCurveDef(blockYC, RSMinMaxAveEnum.Max));
        curve.ListDefs.Add(new RSBlockCurveDef(blockYC, RSMinMaxAveEnum.Ave));
        p.Results.AddDiagDef(curve);
      }
    }
  }
}

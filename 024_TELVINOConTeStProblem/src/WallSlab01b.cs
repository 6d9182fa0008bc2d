/*
 * Builds a ready-to-run 2D casting problem with three blocks: a ground block, a slab on it and a
 * wall on the slab. Init fills p.Descr with handlings, p.Geo with points and blocks, and p.Results
 * with diagram definitions. The order is fixed: handlings are created first, then blocks and their
 * bounds are built and linked to them, then filling, bound visibility and mesh size are worked out
 * from the finished description, and result diagrams come last. Each link to a handling, weather
 * or copy source is made twice, once by setting the property and once by attaching the referrer to
 * the target's RefManager. When p.IsPLS is set, stress loads, restraints and stress diagrams are
 * added as well.
 */
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.StructureGeometry;
using System.Collections.Generic;


#nullable disable
namespace TELVINO.ConTeSt.Problem;

/// <summary>
/// Has no state of its own; everything Init creates is stored in the TELVINOProblem2D it is given.
/// </summary>
public static class WallSlab01b
{
  /// <summary>
  /// Later steps look up ListWeather[0] and ListBlockHandling[0], [1] and [2] by position. They
  /// reach the entries added here only if those lists are empty when Init starts.
  /// </summary>
  public static void Init(TELVINOProblem2D p)
  {
    p.Descr.ListCableHandling.Add(new CDCableHandling(Xlator.X("Kabelhantering1")));
    p.Descr.ListHoleHandling.Add(new CDHoleHandling(Xlator.X("Rörhantering1")));
    // The moisture flag comes from the problem. Every air-facing bound handling below refers to
    // this one weather entry.
    p.Descr.ListWeather.Add(new CDWeather(Xlator.X("Vädret"), p.IsMoist));
    // The single moving-edge handling, with a TempDiff of 5.0, is shared by the moving bounds of
    // both the slab and the wall near the end of the method.
    CDBdHMoving cdBdHmoving1 = new CDBdHMoving(Xlator.X("Rörlig gjutrand"));
    cdBdHmoving1.TempDiff = 5.0;
    p.Descr.ListBoundHandling.Add((CDAbsBoundHandling) cdBdHmoving1);
    // Handling for the ground's bottom cut: a fixed heat transfer coefficient of 1000.0 with
    // UseLayers off and a temperature of 6.0. It does not refer to the weather.
    CDBdHConstantNonAir cdBdHconstantNonAir = new CDBdHConstantNonAir(Xlator.X("Mark undre snitt"));
    cdBdHconstantNonAir.HTC.HTC = 1000.0;
    cdBdHconstantNonAir.HTC.UseLayers = false;
    cdBdHconstantNonAir.Temp = 6.0;
    p.Descr.ListBoundHandling.Add((CDAbsBoundHandling) cdBdHconstantNonAir);
    // The four top handlings are used as follows: topYc1 on the wall top, topYc2 on the slab's
    // p8–p9 edge, topYc3 on the slab's p7–p8 edge and topYc4 on the ground top p3–p4. Each gets
    // weather[0] and is attached to that weather's RefManager, so the weather knows which
    // handlings use it.
    CDBdHTopYC cdBdHtopYc1 = new CDBdHTopYC(Xlator.X("Ovansida ung betong"), false);
    cdBdHtopYc1.Weather = p.Descr.ListWeather[0];
    p.Descr.ListWeather[0].RefManager.Attach((CDAbsBoundHandlingRefWeather) cdBdHtopYc1);
    p.Descr.ListBoundHandling.Add((CDAbsBoundHandling) cdBdHtopYc1);
    CDBdHTopYC cdBdHtopYc2 = new CDBdHTopYC(Xlator.X("Ovansida höger gammal betong"), false);
    cdBdHtopYc2.Weather = p.Descr.ListWeather[0];
    p.Descr.ListWeather[0].RefManager.Attach((CDAbsBoundHandlingRefWeather) cdBdHtopYc2);
    p.Descr.ListBoundHandling.Add((CDAbsBoundHandling) cdBdHtopYc2);
    CDBdHTopYC cdBdHtopYc3 = new CDBdHTopYC(Xlator.X("Ovansida vänster gammal betong"), false);
    cdBdHtopYc3.Weather = p.Descr.ListWeather[0];
    p.Descr.ListWeather[0].RefManager.Attach((CDAbsBoundHandlingRefWeather) cdBdHtopYc3);
    p.Descr.ListBoundHandling.Add((CDAbsBoundHandling) cdBdHtopYc3);
    CDBdHTopYC cdBdHtopYc4 = new CDBdHTopYC(Xlator.X("Ovansida mark"), false);
    cdBdHtopYc4.Weather = p.Descr.ListWeather[0];
    p.Descr.ListWeather[0].RefManager.Attach((CDAbsBoundHandlingRefWeather) cdBdHtopYc4);
    p.Descr.ListBoundHandling.Add((CDAbsBoundHandling) cdBdHtopYc4);
    // verticalYc1 goes to the wall side p7–p10 and verticalYc2 to the wall side p8–p11. Both are
    // built with the arguments true, false.
    CDBdHVerticalYC cdBdHverticalYc1 = new CDBdHVerticalYC(Xlator.X("Vänster sida ung betong"), true, false);
    cdBdHverticalYc1.Weather = p.Descr.ListWeather[0];
    p.Descr.ListWeather[0].RefManager.Attach((CDAbsBoundHandlingRefWeather) cdBdHverticalYc1);
    p.Descr.ListBoundHandling.Add((CDAbsBoundHandling) cdBdHverticalYc1);
    CDBdHVerticalYC cdBdHverticalYc2 = new CDBdHVerticalYC(Xlator.X("Höger sida ung betong"), true, false);
    cdBdHverticalYc2.Weather = p.Descr.ListWeather[0];
    p.Descr.ListWeather[0].RefManager.Attach((CDAbsBoundHandlingRefWeather) cdBdHverticalYc2);
    p.Descr.ListBoundHandling.Add((CDAbsBoundHandling) cdBdHverticalYc2);
    // This handling is used only for the lower part p4–p6 of the slab's x2 side.
    CDBdHVertical cdBdHvertical = new CDBdHVertical(Xlator.X("Vänster sida platta på mark"), false);
    cdBdHvertical.Weather = p.Descr.ListWeather[0];
    p.Descr.ListWeather[0].RefManager.Attach((CDAbsBoundHandlingRefWeather) cdBdHvertical);
    p.Descr.ListBoundHandling.Add((CDAbsBoundHandling) cdBdHvertical);
    // Order matters: the blocks below pick their handling by index, 0 for the ground block, 1 for
    // the slab and 2 for the wall. Both young-concrete handlings receive the description's SimType
    // when they are built.
    p.Descr.ListBlockHandling.Add((CDAbsBlockHandling) new CDBlHGround(Xlator.X("Mark")));
    p.Descr.ListBlockHandling.Add((CDAbsBlockHandling) new CDBlHYoungConcrete(Xlator.X("Ung betong platta"), p.Descr.SimType));
    p.Descr.ListBlockHandling.Add((CDAbsBlockHandling) new CDBlHYoungConcrete(Xlator.X("Ung betong vägg"), p.Descr.SimType));
    // The size manager is set before any point is added, because each AddBasePoint call receives
    // it along with the symbolic coordinate names.
    p.Geo.SizeManager = (SGSizeManager) new SGSMWallSlab01b();
    SGPoint p1 = p.Geo.AddBasePoint("x1", "y1", p.Geo.SizeManager);
    SGPoint p2 = p.Geo.AddBasePoint("x4", "y1", p.Geo.SizeManager);
    SGPoint p3 = p.Geo.AddBasePoint("x1", "y2", p.Geo.SizeManager);
    SGPoint p4 = p.Geo.AddBasePoint("x2", "y2", p.Geo.SizeManager);
    SGPoint p5 = p.Geo.AddBasePoint("x4", "y2", p.Geo.SizeManager);
    SGPoint p6 = p.Geo.AddBasePoint("x2", "y3", p.Geo.SizeManager);
    SGPoint p7 = p.Geo.AddBasePoint("x2", "y4", p.Geo.SizeManager);
    SGPoint p8 = p.Geo.AddBasePoint("x3", "y4", p.Geo.SizeManager);
    SGPoint p9 = p.Geo.AddBasePoint("x4", "y4", p.Geo.SizeManager);
    SGPoint p10 = p.Geo.AddBasePoint("x2", "y5", p.Geo.SizeManager);
    SGPoint p11 = p.Geo.AddBasePoint("x3", "y5", p.Geo.SizeManager);
    // The ground outline runs p1, p2, p5, p4, p3. Because p4 sits between p5 and p3, its y2 side
    // splits into two bounds: p3–p4, which is its own top, and p4–p5, which is also the first edge
    // of the slab outline.
    SGBlock sgBlock1 = p.AddBlock(new List<SGPoint>()
    {
      p1,
      p2,
      p5,
      p4,
      p3
    });
    sgBlock1.Name.GivenName = Xlator.X("Mark");
    // The ground block is not young concrete. Its start temperature uses the ground model.
    p.Descr.BlockMapping[sgBlock1].IsYoungConcrete = false;
    p.Descr.BlockMapping[sgBlock1].Handling = p.Descr.ListBlockHandling[0];
    // The BlockMapping entry, not the geometric block, is what gets registered with the handling's
    // RefManager. The slab and wall below repeat this pattern.
    p.Descr.BlockMapping[sgBlock1].Handling.RefManager.Attach(p.Descr.BlockMapping[sgBlock1]);
    p.Descr.BlockMapping[sgBlock1].StartTemp.TempType = CDStartTemp.StartTempType.GroundModel;
    // The slab outline runs p4, p5, p9, p8, p7, p6. p6 splits its x2 side into p4–p6 and p6–p7. p8
    // splits its y4 side into p9–p8 and p8–p7, and p7–p8 is also the first edge of the wall
    // outline.
    SGBlock sgBlock2 = p.AddBlock(new List<SGPoint>()
    {
      p4,
      p5,
      p9,
      p8,
      p7,
      p6
    });
    sgBlock2.Name.GivenName = Xlator.X("Platta på mark");
    p.Descr.BlockMapping[sgBlock2].IsYoungConcrete = true;
    p.Descr.BlockMapping[sgBlock2].Handling = p.Descr.ListBlockHandling[1];
    p.Descr.BlockMapping[sgBlock2].Handling.RefManager.Attach(p.Descr.BlockMapping[sgBlock2]);
    // For PLS problems the slab's inner load is set to a constant one. The wall below uses
    // SetToLHVertOrConstNonZero instead.
    if (p.IsPLS)
      p.Descr.BlockMapping[sgBlock2].Stress.InnerLoad.SetToConstOne();
    SGBlock sgBlock3 = p.AddBlock(new List<SGPoint>()
    {
      p7,
      p8,
      p11,
      p10
    });
    sgBlock3.Name.GivenName = Xlator.X("Vägg");
    p.Descr.BlockMapping[sgBlock3].IsYoungConcrete = true;
    p.Descr.BlockMapping[sgBlock3].Handling = p.Descr.ListBlockHandling[2];
    p.Descr.BlockMapping[sgBlock3].Handling.RefManager.Attach(p.Descr.BlockMapping[sgBlock3]);
    // Only the wall uses height-speed filling. RecalcFilling is called only after all blocks are
    // configured, so it sees this setting.
    p.Descr.BlockMapping[sgBlock3].Filling.Type = CDFillingYC.FillingType.HeightSpeed;
    if (p.IsPLS)
      p.Descr.BlockMapping[sgBlock3].Stress.InnerLoad.SetToLHVertOrConstNonZero();
    if (p.IsPLS)
    {
      // Translation and vertical rotation are fully restrained with no limit. Horizontal rotation
      // uses the factor type with the non-zero limit. Each of the three passes 0.1.
      p.Descr.RestraintPLS.Translation.SetTo(CDRestraintPart.RestraintTypeEnum.Full, 0.1, CDRestraintPart.RestraintLimitTypeEnum.NoLimit);
      p.Descr.RestraintPLS.RotationVert.SetTo(CDRestraintPart.RestraintTypeEnum.Full, 0.1, CDRestraintPart.RestraintLimitTypeEnum.NoLimit);
      p.Descr.RestraintPLS.RotationHorz.SetTo(CDRestraintPart.RestraintTypeEnum.Factor, 0.1, CDRestraintPart.RestraintLimitTypeEnum.NonZero);
    }
    // Each bound is found from the midpoint of its two end points with a tolerance of 0.0005. For
    // example, (p1 + p2) / 2.0 picks the ground's y1 edge. FindBound searches one block only, so
    // an edge shared by two blocks has a separate bound in each.
    SGBlockBound sgBound1 = sgBlock1.FindBound((p1 + p2) / 2.0, 0.0005);
    ((SGAbsBound) sgBound1).Name.GivenName = Xlator.X("Undre snitt");
    CDBlockBound cdBlockBound1 = p.Descr.BlockMapping[sgBlock1].BoundMapping[sgBound1];
    cdBlockBound1.BoundType = CDBlockBound.BoundTypeType.NORMAL;
    cdBlockBound1.Handling = (CDAbsBoundHandling) cdBdHconstantNonAir;
    cdBdHconstantNonAir.RefManager.Attach((CDAbsBound) cdBlockBound1);
    // The ground's left and right cuts are only named. They are given no bound type or handling
    // here.
    SGBlockBound sgBound2 = sgBlock1.FindBound((p1 + p3) / 2.0, 0.0005);
    ((SGAbsBound) sgBound2).Name.GivenName = Xlator.X("Vänster snitt");
    SGBlockBound sgBound3 = sgBlock1.FindBound((p2 + p5) / 2.0, 0.0005);
    ((SGAbsBound) sgBound3).Name.GivenName = Xlator.X("Höger snitt");
    SGBlockBound sgBound4 = sgBlock1.FindBound((p3 + p4) / 2.0, 0.0005);
    ((SGAbsBound) sgBound4).Name.GivenName = Xlator.X("Ovansida");
    // The ground's own top, p3–p4, gets topYc4. The p4–p5 part under the slab is left unset.
    CDBlockBound cdBlockBound2 = p.Descr.BlockMapping[sgBlock1].BoundMapping[sgBound4];
    cdBlockBound2.BoundType = CDBlockBound.BoundTypeType.NORMAL;
    cdBlockBound2.Handling = (CDAbsBoundHandling) cdBdHtopYc4;
    cdBdHtopYc4.RefManager.Attach((CDAbsBound) cdBlockBound2);
    // The slab's right cut is only named, like the ground's side cuts.
    SGBlockBound sgBound5 = sgBlock2.FindBound((p5 + p9) / 2.0, 0.0005);
    ((SGAbsBound) sgBound5).Name.GivenName = Xlator.X("Höger snitt");
    // The slab top to the right of the wall, p8–p9, gets topYc2.
    SGBlockBound sgBound6 = sgBlock2.FindBound((p8 + p9) / 2.0, 0.0005);
    ((SGAbsBound) sgBound6).Name.GivenName = Xlator.X("Ovansida höger");
    CDBlockBound cdBlockBound3 = p.Descr.BlockMapping[sgBlock2].BoundMapping[sgBound6];
    cdBlockBound3.BoundType = CDBlockBound.BoundTypeType.NORMAL;
    cdBlockBound3.Handling = (CDAbsBoundHandling) cdBdHtopYc2;
    cdBdHtopYc2.RefManager.Attach((CDAbsBound) cdBlockBound3);
    // The slab's p7–p8 edge, which is also the wall's first edge, gets topYc3.
    SGBlockBound sgBound7 = sgBlock2.FindBound((p7 + p8) / 2.0, 0.0005);
    ((SGAbsBound) sgBound7).Name.GivenName = Xlator.X("Ovansida vänster");
    CDBlockBound cdBlockBound4 = p.Descr.BlockMapping[sgBlock2].BoundMapping[sgBound7];
    cdBlockBound4.BoundType = CDBlockBound.BoundTypeType.NORMAL;
    cdBlockBound4.Handling = (CDAbsBoundHandling) cdBdHtopYc3;
    cdBdHtopYc3.RefManager.Attach((CDAbsBound) cdBlockBound4);
    // The lower part of the slab's x2 side, p4–p6, gets the plain vertical handling.
    SGBlockBound sgBound8 = sgBlock2.FindBound((p4 + p6) / 2.0, 0.0005);
    ((SGAbsBound) sgBound8).Name.GivenName = Xlator.X("Vänster sida nedre del");
    CDBlockBound cdBlockBound5 = p.Descr.BlockMapping[sgBlock2].BoundMapping[sgBound8];
    cdBlockBound5.BoundType = CDBlockBound.BoundTypeType.NORMAL;
    cdBlockBound5.Handling = (CDAbsBoundHandling) cdBdHvertical;
    cdBdHvertical.RefManager.Attach((CDAbsBound) cdBlockBound5);
    // The upper part p6–p7 has no handling of its own. It is a COPY bound whose CopyBoundary is
    // the wall side p7–p10, and that wall bound records it through CopyRefManager.
    SGBlockBound sgBound9 = sgBlock2.FindBound((p6 + p7) / 2.0, 0.0005);
    ((SGAbsBound) sgBound9).Name.GivenName = Xlator.X("Vänster sida övre del");
    CDBlockBound cdBlockBound6 = p.Descr.BlockMapping[sgBlock2].BoundMapping[sgBound9];
    cdBlockBound6.BoundType = CDBlockBound.BoundTypeType.COPY;
    SGBlockBound sgAbsBound1 = sgBlock3.FindBound((p7 + p10) / 2.0, 0.0005);
    CDBlockBound cdCopyBound = p.Descr.BlockMapping[sgBlock3].BoundMapping[sgAbsBound1];
    cdBlockBound6.CopyBoundary = cdCopyBound;
    cdCopyBound.CopyRefManager.Attach(cdBlockBound6);
    // This uses the same midpoint as the copy source above, so it finds the same wall bound. The
    // handling set here is therefore also what the slab's p6–p7 part copies, even though the copy
    // link was made first.
    SGBlockBound sgBound10 = sgBlock3.FindBound((p7 + p10) / 2.0, 0.0005);
    ((SGAbsBound) sgBound10).Name.GivenName = Xlator.X("Vänster sida");
    CDBlockBound cdBlockBound7 = p.Descr.BlockMapping[sgBlock3].BoundMapping[sgBound10];
    cdBlockBound7.BoundType = CDBlockBound.BoundTypeType.NORMAL;
    cdBlockBound7.Handling = (CDAbsBoundHandling) cdBdHverticalYc1;
    cdBdHverticalYc1.RefManager.Attach((CDAbsBound) cdBlockBound7);
    // The wall's other side, p8–p11, gets verticalYc2.
    SGBlockBound sgBound11 = sgBlock3.FindBound((p8 + p11) / 2.0, 0.0005);
    ((SGAbsBound) sgBound11).Name.GivenName = Xlator.X("Höger sida");
    CDBlockBound cdBlockBound8 = p.Descr.BlockMapping[sgBlock3].BoundMapping[sgBound11];
    cdBlockBound8.BoundType = CDBlockBound.BoundTypeType.NORMAL;
    cdBlockBound8.Handling = (CDAbsBoundHandling) cdBdHverticalYc2;
    cdBdHverticalYc2.RefManager.Attach((CDAbsBound) cdBlockBound8);
    // The wall top, p10–p11, gets topYc1.
    SGBlockBound sgBound12 = sgBlock3.FindBound((p10 + p11) / 2.0, 0.0005);
    ((SGAbsBound) sgBound12).Name.GivenName = Xlator.X("Ovansida");
    CDBlockBound cdBlockBound9 = p.Descr.BlockMapping[sgBlock3].BoundMapping[sgBound12];
    cdBlockBound9.BoundType = CDBlockBound.BoundTypeType.NORMAL;
    cdBlockBound9.Handling = (CDAbsBoundHandling) cdBdHtopYc1;
    cdBdHtopYc1.RefManager.Attach((CDAbsBound) cdBlockBound9);
    // Both young-concrete blocks share the one moving handling. Each MovingBound is attached on
    // its own, so the handling's RefManager lists two referrers.
    p.Descr.BlockMapping[sgBlock2].MovingBound.Handling = (CDAbsBoundHandling) cdBdHmoving1;
    cdBdHmoving1.RefManager.Attach((CDAbsBound) p.Descr.BlockMapping[sgBlock2].MovingBound);
    p.Descr.BlockMapping[sgBlock3].MovingBound.Handling = (CDAbsBoundHandling) cdBdHmoving1;
    cdBdHmoving1.RefManager.Attach((CDAbsBound) p.Descr.BlockMapping[sgBlock3].MovingBound);
    // These three calls read the finished description, so they come after every block, bound and
    // link above. Filling is recalculated, bound visibility is checked with false, and mesh size
    // is analysed from p.Descr.
    p.Descr.RecalcFilling();
    p.Descr.CheckBoundVisibility(false);
    p.MeshSize.Analyze(p.Descr);
    // Mesh, event list, early-freezing and maximum-temperature maps are added for every problem.
    // The crack-safety map is added only for PLS.
    p.Results.AddDiagDef((RSAbsDiagDef) new RSMeshDiagDef());
    p.Results.AddDiagDef((RSAbsDiagDef) new RSEventListDef());
    p.Results.AddDiagDef((RSAbsDiagDef) new RSEarlyFreezingMapDef());
    p.Results.AddDiagDef((RSAbsDiagDef) new RSTMaxExceededMapDef());
    if (p.IsPLS)
      p.Results.AddDiagDef((RSAbsDiagDef) new RSCrackSafetyFailedMapDef());
    // Three animated colour maps come from the heat computation: temperature, maturity and
    // strength.
    p.Results.AddDiagDef((RSAbsDiagDef) new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat));
    p.Results.AddDiagDef((RSAbsDiagDef) new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat));
    p.Results.AddDiagDef((RSAbsDiagDef) new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat));
    // The temperature curves give min, max and average for the wall (sgBlock3) and then the slab
    // (sgBlock2), six curves in all.
    RSCurveDiagDef rsCurveDiagDef1 = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
    rsCurveDiagDef1.ListDefs.Add((RSAbsCurveDef) new RSBlockCurveDef(sgBlock3, RSMinMaxAveEnum.Min));
    rsCurveDiagDef1.ListDefs.Add((RSAbsCurveDef) new RSBlockCurveDef(sgBlock3, RSMinMaxAveEnum.Max));
    rsCurveDiagDef1.ListDefs.Add((RSAbsCurveDef) new RSBlockCurveDef(sgBlock3, RSMinMaxAveEnum.Ave));
    rsCurveDiagDef1.ListDefs.Add((RSAbsCurveDef) new RSBlockCurveDef(sgBlock2, RSMinMaxAveEnum.Min));
    rsCurveDiagDef1.ListDefs.Add((RSAbsCurveDef) new RSBlockCurveDef(sgBlock2, RSMinMaxAveEnum.Max));
    rsCurveDiagDef1.ListDefs.Add((RSAbsCurveDef) new RSBlockCurveDef(sgBlock2, RSMinMaxAveEnum.Ave));
    p.Results.AddDiagDef((RSAbsDiagDef) rsCurveDiagDef1);
    // The maturity curves cover only the wall: three curves, min, max and average.
    RSCurveDiagDef rsCurveDiagDef2 = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
    rsCurveDiagDef2.ListDefs.Add((RSAbsCurveDef) new RSBlockCurveDef(sgBlock3, RSMinMaxAveEnum.Min));
    rsCurveDiagDef2.ListDefs.Add((RSAbsCurveDef) new RSBlockCurveDef(sgBlock3, RSMinMaxAveEnum.Max));
    rsCurveDiagDef2.ListDefs.Add((RSAbsCurveDef) new RSBlockCurveDef(sgBlock3, RSMinMaxAveEnum.Ave));
    p.Results.AddDiagDef((RSAbsDiagDef) rsCurveDiagDef2);
    // The strength curves also cover only the wall, in the same min, max, average order.
    RSCurveDiagDef rsCurveDiagDef3 = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
    rsCurveDiagDef3.ListDefs.Add((RSAbsCurveDef) new RSBlockCurveDef(sgBlock3, RSMinMaxAveEnum.Min));
    rsCurveDiagDef3.ListDefs.Add((RSAbsCurveDef) new RSBlockCurveDef(sgBlock3, RSMinMaxAveEnum.Max));
    rsCurveDiagDef3.ListDefs.Add((RSAbsCurveDef) new RSBlockCurveDef(sgBlock3, RSMinMaxAveEnum.Ave));
    p.Results.AddDiagDef((RSAbsDiagDef) rsCurveDiagDef3);
    // Non-PLS problems stop here. Every definition after this point is built from the stress
    // computation.
    if (!p.IsPLS)
      return;
    // Each stress quantity gets an animated colour map followed by a curve diagram. Each curve
    // diagram has six curves: wall min, max and average, then slab min, max and average.
    p.Results.AddDiagDef((RSAbsDiagDef) new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.Stress, RSSourceCompTypeEnum.Stress));
    RSCurveDiagDef rsCurveDiagDef4 = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.Stress, RSSourceCompTypeEnum.Stress);
    rsCurveDiagDef4.ListDefs.Add((RSAbsCurveDef) new RSBlockCurveDef(sgBlock3, RSMinMaxAveEnum.Min));
    rsCurveDiagDef4.ListDefs.Add((RSAbsCurveDef) new RSBlockCurveDef(sgBlock3, RSMinMaxAveEnum.Max));
    rsCurveDiagDef4.ListDefs.Add((RSAbsCurveDef) new RSBlockCurveDef(sgBlock3, RSMinMaxAveEnum.Ave));
    rsCurveDiagDef4.ListDefs.Add((RSAbsCurveDef) new RSBlockCurveDef(sgBlock2, RSMinMaxAveEnum.Min));
    rsCurveDiagDef4.ListDefs.Add((RSAbsCurveDef) new RSBlockCurveDef(sgBlock2, RSMinMaxAveEnum.Max));
    rsCurveDiagDef4.ListDefs.Add((RSAbsCurveDef) new RSBlockCurveDef(sgBlock2, RSMinMaxAveEnum.Ave));
    p.Results.AddDiagDef((RSAbsDiagDef) rsCurveDiagDef4);
    // The stress-ratio pair follows the same map-then-curves, wall-before-slab pattern.
    p.Results.AddDiagDef((RSAbsDiagDef) new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.StressRatio, RSSourceCompTypeEnum.Stress));
    RSCurveDiagDef rsCurveDiagDef5 = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.StressRatio, RSSourceCompTypeEnum.Stress);
    rsCurveDiagDef5.ListDefs.Add((RSAbsCurveDef) new RSBlockCurveDef(sgBlock3, RSMinMaxAveEnum.Min));
    rsCurveDiagDef5.ListDefs.Add((RSAbsCurveDef) new RSBlockCurveDef(sgBlock3, RSMinMaxAveEnum.Max));
    rsCurveDiagDef5.ListDefs.Add((RSAbsCurveDef) new RSBlockCurveDef(sgBlock3, RSMinMaxAveEnum.Ave));
    rsCurveDiagDef5.ListDefs.Add((RSAbsCurveDef) new RSBlockCurveDef(sgBlock2, RSMinMaxAveEnum.Min));
    rsCurveDiagDef5.ListDefs.Add((RSAbsCurveDef) new RSBlockCurveDef(sgBlock2, RSMinMaxAveEnum.Max));
    rsCurveDiagDef5.ListDefs.Add((RSAbsCurveDef) new RSBlockCurveDef(sgBlock2, RSMinMaxAveEnum.Ave));
    p.Results.AddDiagDef((RSAbsDiagDef) rsCurveDiagDef5);
    // The strain pair uses RSSourceCompTypeEnum.Stress as its source, like the other pairs in this
    // section.
    p.Results.AddDiagDef((RSAbsDiagDef) new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.Strain, RSSourceCompTypeEnum.Stress));
    RSCurveDiagDef rsCurveDiagDef6 = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.Strain, RSSourceCompTypeEnum.Stress);
    rsCurveDiagDef6.ListDefs.Add((RSAbsCurveDef) new RSBlockCurveDef(sgBlock3, RSMinMaxAveEnum.Min));
    rsCurveDiagDef6.ListDefs.Add((RSAbsCurveDef) new RSBlockCurveDef(sgBlock3, RSMinMaxAveEnum.Max));
    rsCurveDiagDef6.ListDefs.Add((RSAbsCurveDef) new RSBlockCurveDef(sgBlock3, RSMinMaxAveEnum.Ave));
    rsCurveDiagDef6.ListDefs.Add((RSAbsCurveDef) new RSBlockCurveDef(sgBlock2, RSMinMaxAveEnum.Min));
    rsCurveDiagDef6.ListDefs.Add((RSAbsCurveDef) new RSBlockCurveDef(sgBlock2, RSMinMaxAveEnum.Max));
    rsCurveDiagDef6.ListDefs.Add((RSAbsCurveDef) new RSBlockCurveDef(sgBlock2, RSMinMaxAveEnum.Ave));
    p.Results.AddDiagDef((RSAbsDiagDef) rsCurveDiagDef6);
    // The strain-ratio pair has the same six-curve layout.
    p.Results.AddDiagDef((RSAbsDiagDef) new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.StrainRatio, RSSourceCompTypeEnum.Stress));
    RSCurveDiagDef rsCurveDiagDef7 = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.StrainRatio, RSSourceCompTypeEnum.Stress);
    rsCurveDiagDef7.ListDefs.Add((RSAbsCurveDef) new RSBlockCurveDef(sgBlock3, RSMinMaxAveEnum.Min));
    rsCurveDiagDef7.ListDefs.Add((RSAbsCurveDef) new RSBlockCurveDef(sgBlock3, RSMinMaxAveEnum.Max));
    rsCurveDiagDef7.ListDefs.Add((RSAbsCurveDef) new RSBlockCurveDef(sgBlock3, RSMinMaxAveEnum.Ave));
    rsCurveDiagDef7.ListDefs.Add((RSAbsCurveDef) new RSBlockCurveDef(sgBlock2, RSMinMaxAveEnum.Min));
    rsCurveDiagDef7.ListDefs.Add((RSAbsCurveDef) new RSBlockCurveDef(sgBlock2, RSMinMaxAveEnum.Max));
    rsCurveDiagDef7.ListDefs.Add((RSAbsCurveDef) new RSBlockCurveDef(sgBlock2, RSMinMaxAveEnum.Ave));
    p.Results.AddDiagDef((RSAbsDiagDef) rsCurveDiagDef7);
    // The effective E-modulus pair is built from the stress computation in the same way.
    p.Results.AddDiagDef((RSAbsDiagDef) new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.EffectiveEmodulus, RSSourceCompTypeEnum.Stress));
    RSCurveDiagDef rsCurveDiagDef8 = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.EffectiveEmodulus, RSSourceCompTypeEnum.Stress);
    rsCurveDiagDef8.ListDefs.Add((RSAbsCurveDef) new RSBlockCurveDef(sgBlock3, RSMinMaxAveEnum.Min));
    rsCurveDiagDef8.ListDefs.Add((RSAbsCurveDef) new RSBlockCurveDef(sgBlock3, RSMinMaxAveEnum.Max));
    rsCurveDiagDef8.ListDefs.Add((RSAbsCurveDef) new RSBlockCurveDef(sgBlock3, RSMinMaxAveEnum.Ave));
    rsCurveDiagDef8.ListDefs.Add((RSAbsCurveDef) new RSBlockCurveDef(sgBlock2, RSMinMaxAveEnum.Min));
    rsCurveDiagDef8.ListDefs.Add((RSAbsCurveDef) new RSBlockCurveDef(sgBlock2, RSMinMaxAveEnum.Max));
    rsCurveDiagDef8.ListDefs.Add((RSAbsCurveDef) new RSBlockCurveDef(sgBlock2, RSMinMaxAveEnum.Ave));
    p.Results.AddDiagDef((RSAbsDiagDef) rsCurveDiagDef8);
    // Tensile strength is the last pair, and its curve diagram is the final definition added to
    // p.Results.
    p.Results.AddDiagDef((RSAbsDiagDef) new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.TensileStrength, RSSourceCompTypeEnum.Stress));
    RSCurveDiagDef rsCurveDiagDef9 = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.TensileStrength, RSSourceCompTypeEnum.Stress);
    rsCurveDiagDef9.ListDefs.Add((RSAbsCurveDef) new RSBlockCurveDef(sgBlock3, RSMinMaxAveEnum.Min));
    rsCurveDiagDef9.ListDefs.Add((RSAbsCurveDef) new RSBlockCurveDef(sgBlock3, RSMinMaxAveEnum.Max));
    rsCurveDiagDef9.ListDefs.Add((RSAbsCurveDef) new RSBlockCurveDef(sgBlock3, RSMinMaxAveEnum.Ave));
    rsCurveDiagDef9.ListDefs.Add((RSAbsCurveDef) new RSBlockCurveDef(sgBlock2, RSMinMaxAveEnum.Min));
    rsCurveDiagDef9.ListDefs.Add((RSAbsCurveDef) new RSBlockCurveDef(sgBlock2, RSMinMaxAveEnum.Max));
    rsCurveDiagDef9.ListDefs.Add((RSAbsCurveDef) new RSBlockCurveDef(sgBlock2, RSMinMaxAveEnum.Ave));
    p.Results.AddDiagDef((RSAbsDiagDef) rsCurveDiagDef9);
  }
}

/*
 * Builds a complete two-dimensional casting problem by filling in the TELVINOProblem2D passed to
 * Init. Init first registers handling objects (cable, hole, weather, boundary and block handling)
 * in p.Descr. It then creates named base points through a size manager and joins them into five
 * polygon blocks. It binds each block, and several of its edges, to those handlers, and every such
 * assignment is followed by an Attach on the matching reference manager. Stress flags, restraints
 * and stress diagrams are added only when p.IsPLS is true. Filling, boundary visibility and mesh
 * size are recomputed only after the whole description is in place, and result diagrams are added
 * last.
 */
using System;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.StructureGeometry;

namespace TELVINO.ConTeSt.Problem
{
  /// <summary>
  /// Static holder with no fields of its own; everything Init builds is stored in the problem
  /// object it receives.
  /// </summary>
  public static class Wall09a
  {
    /// <summary>
    /// Later lines reach handlers by list position (ListWeather[0], ListBlockHandling[0] to [4]),
    /// so those indices match the objects added here only if the lists start empty. p.IsMoist and
    /// p.Descr.SimType are read as inputs, and p.IsPLS switches the stress settings and stress
    /// diagrams on or off.
    /// </summary>
    public static void Init(TELVINOProblem2D p)
    {
      // cable and hole handling

      p.Descr.ListCableHandling.Add(new CDCableHandling(Xlator.X("Kabelhantering1")));

      p.Descr.ListHoleHandling.Add(new CDHoleHandling(Xlator.X("Rörhantering1")));

      // weather etc

      p.Descr.ListWeather.Add(new CDWeather(Xlator.X("Vädret"), p.IsMoist));

      // bound handling

      CDBdHMoving bdhMovFormWork = new CDBdHMoving(Xlator.X("Rörlig gjutrand"));
      // This handler is never placed on a fixed edge; near the end it becomes the handling of the
      // wall block's MovingBound, and the wall's filling type is set to HeightSpeed.
      bdhMovFormWork.TempDiff = 5;
      p.Descr.ListBoundHandling.Add(bdhMovFormWork);

      CDBdHConstantNonAir bdhUnderSection = new CDBdHConstantNonAir(Xlator.X("Mark undre snitt"));
      // Fixed coefficient of 1000 with layered handling off and a fixed temperature of 6.0. It has
      // no weather link and is used only for the ground block's bottom edge.
      bdhUnderSection.HTC.HTC = 1000.0;
      bdhUnderSection.HTC.UseLayers = false;
      bdhUnderSection.Temp = 6.0;
      p.Descr.ListBoundHandling.Add(bdhUnderSection);

      CDBdHTopYC bdhPlateGroundTop = new CDBdHTopYC(Xlator.X("Ovansida mark"), false);
      // Each weather-dependent boundary handler below takes weather entry 0 and then registers
      // itself with that entry's RefManager. Keep both lines together so the weather object keeps
      // track of every handler that reads it.
      bdhPlateGroundTop.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(bdhPlateGroundTop);
      p.Descr.ListBoundHandling.Add(bdhPlateGroundTop);

      CDBdHTopYC bdhPlateRTop = new CDBdHTopYC(Xlator.X("Ovansida höger platta på mark"), false);
      bdhPlateRTop.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(bdhPlateRTop);
      p.Descr.ListBoundHandling.Add(bdhPlateRTop);

      CDBdHTopYC bdhPlateLTop = new CDBdHTopYC(Xlator.X("Ovansida vänster platta på mark"), false);
      bdhPlateLTop.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(bdhPlateLTop);
      p.Descr.ListBoundHandling.Add(bdhPlateLTop);

      // Plain CDBdHVertical is used for the slab's lower left side and the vault's left side. The
      // two wall sides instead use CDBdHVerticalYC with an extra true argument, and the wall is
      // the only block marked as young concrete.
      CDBdHVertical bdhPlateLVert = new CDBdHVertical(Xlator.X("Vänster sida platta på mark"), false);
      bdhPlateLVert.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(bdhPlateLVert);
      p.Descr.ListBoundHandling.Add(bdhPlateLVert);

      CDBdHTopYC bdhWallTop = new CDBdHTopYC(Xlator.X("Ovansida vägg"), false);
      bdhWallTop.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(bdhWallTop);
      p.Descr.ListBoundHandling.Add(bdhWallTop);

      CDBdHVerticalYC bdhWallLVert = new CDBdHVerticalYC(Xlator.X("Vänster sida vägg"), true, false);
      bdhWallLVert.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(bdhWallLVert);
      p.Descr.ListBoundHandling.Add(bdhWallLVert);

      CDBdHVerticalYC bdhWallRVert = new CDBdHVerticalYC(Xlator.X("Höger sida vägg"), true, false);
      bdhWallRVert.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(bdhWallRVert);
      p.Descr.ListBoundHandling.Add(bdhWallRVert);

      // Goes to the vault edge p53–p54, the part of the vault's lower side that is not shared with
      // the wall top p52–p53.
      CDBdHBottom bdhVaultBtm = new CDBdHBottom(Xlator.X("Undersida valv"), false);
      bdhVaultBtm.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(bdhVaultBtm);
      p.Descr.ListBoundHandling.Add(bdhVaultBtm);

      CDBdHVertical bdhVaultLVert = new CDBdHVertical(Xlator.X("Vänster sida valv"), false);
      bdhVaultLVert.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(bdhVaultLVert);
      p.Descr.ListBoundHandling.Add(bdhVaultLVert);

      CDBdHTopYC bdhVaultTop = new CDBdHTopYC(Xlator.X("Ovansida valv"), false);
      bdhVaultTop.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(bdhVaultTop);
      p.Descr.ListBoundHandling.Add(bdhVaultTop);

      // block handling

      p.Descr.ListBlockHandling.Add(new CDBlHGround(Xlator.X("Mark")));
      // Index 1 serves the slab and index 3 serves the vault, so the two old-concrete blocks get
      // separate handler instances even though both are CDBlHOldConcrete.
      p.Descr.ListBlockHandling.Add(new CDBlHOldConcrete(Xlator.X("Gammal betong"), p.Descr.SimType));
      p.Descr.ListBlockHandling.Add(new CDBlHYoungConcrete(Xlator.X("Ung betong vägg"), p.Descr.SimType));
      p.Descr.ListBlockHandling.Add(new CDBlHOldConcrete(Xlator.X("Gammal betong valv"), p.Descr.SimType));
      p.Descr.ListBlockHandling.Add(new CDBlHInsMtrl(Xlator.X("Isolering")));

      // geometry

      p.Geo.SizeManager = new SGSMWall09a();

      // points
      SGPoint p11 = p.Geo.AddBasePoint("x1", "y1", p.Geo.SizeManager);
      // Each variable repeats the indices of its y and x names (p43 is x3 at y4). The size manager
      // set just above must already be in place, because every AddBasePoint call passes it to
      // resolve those names.
      SGPoint p14 = p.Geo.AddBasePoint("x4", "y1", p.Geo.SizeManager);
      SGPoint p21 = p.Geo.AddBasePoint("x1", "y2", p.Geo.SizeManager);
      SGPoint p22 = p.Geo.AddBasePoint("x2", "y2", p.Geo.SizeManager);
      SGPoint p24 = p.Geo.AddBasePoint("x4", "y2", p.Geo.SizeManager);
      SGPoint p32 = p.Geo.AddBasePoint("x2", "y3", p.Geo.SizeManager);
      SGPoint p42 = p.Geo.AddBasePoint("x2", "y4", p.Geo.SizeManager);
      SGPoint p43 = p.Geo.AddBasePoint("x3", "y4", p.Geo.SizeManager);
      SGPoint p44 = p.Geo.AddBasePoint("x4", "y4", p.Geo.SizeManager);
      SGPoint p52 = p.Geo.AddBasePoint("x2", "y5", p.Geo.SizeManager);
      SGPoint p53 = p.Geo.AddBasePoint("x3", "y5", p.Geo.SizeManager);
      SGPoint p54 = p.Geo.AddBasePoint("x4", "y5", p.Geo.SizeManager);
      SGPoint p62 = p.Geo.AddBasePoint("x2", "y6", p.Geo.SizeManager);
      SGPoint p64 = p.Geo.AddBasePoint("x4", "y6", p.Geo.SizeManager);
      // These share x2 and x4 with p22 and p24 but sit at level y2d. With p22 and p24 they frame
      // the insulation block, and the ground outline runs around it.
      SGPoint p22rock = p.Geo.AddBasePoint("x2", "y2d", p.Geo.SizeManager);
      SGPoint p24rock = p.Geo.AddBasePoint("x4", "y2d", p.Geo.SizeManager);

      // blocks
      SGBlock blockGround = p.AddBlock(new System.Collections.Generic.List<SGPoint>() { p11, p14, p24rock, p22rock, p22, p21 });
      // The outline p11, p14, p24rock, p22rock, p22, p21 gives edges p11–p14 (bottom),
      // p14–p24rock, p24rock–p22rock and p22rock–p22 (around the insulation), p22–p21 (top strip)
      // and p21–p11.
      blockGround.Name.GivenName = Xlator.X("Mark");
      p.Descr.BlockMapping[blockGround].IsYoungConcrete = false;
      // Position 0 is the ground handler. The handling is assigned first and then the block
      // mapping registers with that handler's RefManager, a pattern repeated for every block.
      p.Descr.BlockMapping[blockGround].Handling = p.Descr.ListBlockHandling[0]; p.Descr.BlockMapping[blockGround].Handling.RefManager.Attach(p.Descr.BlockMapping[blockGround]);
      // Only the ground block gets an explicit start temperature type here; the other mappings
      // keep whatever their entries already hold.
      p.Descr.BlockMapping[blockGround].StartTemp.TempType = CDStartTemp.StartTempType.GroundModel;

      SGBlock blockInsMtrl = p.AddBlock(new System.Collections.Generic.List<SGPoint>() { p22rock, p24rock, p24, p22 });
      blockInsMtrl.Name.GivenName = Xlator.X("Isolering");
      p.Descr.BlockMapping[blockInsMtrl].IsYoungConcrete = false;
      // Position 4 is the insulation material handler, the last of the five block handlers added
      // above.
      p.Descr.BlockMapping[blockInsMtrl].Handling = p.Descr.ListBlockHandling[4]; p.Descr.BlockMapping[blockInsMtrl].Handling.RefManager.Attach(p.Descr.BlockMapping[blockInsMtrl]);

      // Slab outline: the bottom p22–p24 meets the insulation top, and the left side is split at
      // p32 so that its two parts can be handled differently further down.
      SGBlock blockPlate = p.AddBlock(new System.Collections.Generic.List<SGPoint>() { p22, p24, p44, p43, p42, p32 });
      blockPlate.Name.GivenName = Xlator.X("Platta på mark");
      p.Descr.BlockMapping[blockPlate].IsYoungConcrete = false;
      // Under PLS the slab and the vault are flagged for stress. The wall gets no IsStress flag
      // here, but all three concrete blocks get InnerLoad.SetToConstOne.
      if (p.IsPLS)
        p.Descr.BlockMapping[blockPlate].IsStress = true;
      p.Descr.BlockMapping[blockPlate].Handling = p.Descr.ListBlockHandling[1]; p.Descr.BlockMapping[blockPlate].Handling.RefManager.Attach(p.Descr.BlockMapping[blockPlate]);
      if (p.IsPLS)
        p.Descr.BlockMapping[blockPlate].Stress.InnerLoad.SetToConstOne();

      // The wall spans x2 to x3 and y4 to y5. Its bottom p42–p43 uses the same two points as the
      // slab's p42–p43 edge, and its top p52–p53 is shared with the vault.
      SGBlock blockWall = p.AddBlock(new System.Collections.Generic.List<SGPoint>() { p42, p43, p53, p52 });
      blockWall.Name.GivenName = Xlator.X("Vägg");
      p.Descr.BlockMapping[blockWall].IsYoungConcrete = true;
      p.Descr.BlockMapping[blockWall].Handling = p.Descr.ListBlockHandling[2]; p.Descr.BlockMapping[blockWall].Handling.RefManager.Attach(p.Descr.BlockMapping[blockWall]);
      // This block gets young concrete handling at position 2, and HeightSpeed filling is what
      // RecalcFilling later works from.
      p.Descr.BlockMapping[blockWall].Filling.Type = CDFillingYC.FillingType.HeightSpeed;
      if (p.IsPLS)
        p.Descr.BlockMapping[blockWall].Stress.InnerLoad.SetToConstOne();

      // The vault rests on the wall top along p52–p53 and continues along p53–p54 to x4, which
      // gives it a lower edge of its own.
      SGBlock blockVault = p.AddBlock(new System.Collections.Generic.List<SGPoint>() { p52, p53, p54, p64, p62 });
      blockVault.Name.GivenName = Xlator.X("Valv");
      p.Descr.BlockMapping[blockVault].IsYoungConcrete = false;
      if (p.IsPLS)
        p.Descr.BlockMapping[blockVault].IsStress = true;
      p.Descr.BlockMapping[blockVault].Handling = p.Descr.ListBlockHandling[3]; p.Descr.BlockMapping[blockVault].Handling.RefManager.Attach(p.Descr.BlockMapping[blockVault]);
      if (p.IsPLS)
        p.Descr.BlockMapping[blockVault].Stress.InnerLoad.SetToConstOne();


      if (p.IsPLS)
      {
        // Translation and vertical rotation are fully restrained, while horizontal rotation uses
        // Factor with the NonZero limit type. Each call passes 0.1 as its numeric argument.
        p.Descr.RestraintPLS.Translation.SetTo(CDRestraintPart.RestraintTypeEnum.Full, 0.1, CDRestraintPart.RestraintLimitTypeEnum.NoLimit);
        p.Descr.RestraintPLS.RotationVert.SetTo(CDRestraintPart.RestraintTypeEnum.Full, 0.1, CDRestraintPart.RestraintLimitTypeEnum.NoLimit);
        p.Descr.RestraintPLS.RotationHorz.SetTo(CDRestraintPart.RestraintTypeEnum.Factor, 0.1, CDRestraintPart.RestraintLimitTypeEnum.NonZero);
      }

      // bounds

      // Ground
      SGBlockBound boundBlockGroundBottom = blockGround.FindBound((p11 + p14) / 2, 0.0005);
      boundBlockGroundBottom.Name.GivenName = Xlator.X("Undre snitt");
      CDBlockBound cdBoundBlockGroundBottom = p.Descr.BlockMapping[blockGround].BoundMapping[boundBlockGroundBottom];
      cdBoundBlockGroundBottom.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      // NORMAL bound with the fixed-temperature handler set above, then registered with that
      // handler.
      cdBoundBlockGroundBottom.Handling = bdhUnderSection; bdhUnderSection.RefManager.Attach(cdBoundBlockGroundBottom);
      // The ground's left and right cut edges, like the insulation's and slab's edges at x4 and
      // the vault's edge at x4, only receive names here. Their CDBlockBound entries keep whatever
      // the mapping created.
      SGBlockBound boundBlockGroundLeft = blockGround.FindBound((p11 + p21) / 2, 0.0005);
      boundBlockGroundLeft.Name.GivenName = Xlator.X("Vänster snitt");

      SGBlockBound boundBlockGroundRight = blockGround.FindBound((p14 + p24rock) / 2, 0.0005);
      boundBlockGroundRight.Name.GivenName = Xlator.X("Höger snitt");

      SGBlockBound boundBlockGroundTop = blockGround.FindBound((p21 + p22) / 2, 0.0005);
      boundBlockGroundTop.Name.GivenName = Xlator.X("Ovansida");
      CDBlockBound cdBoundBlockGroundTop = p.Descr.BlockMapping[blockGround].BoundMapping[boundBlockGroundTop];
      cdBoundBlockGroundTop.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cdBoundBlockGroundTop.Handling = bdhPlateGroundTop; bdhPlateGroundTop.RefManager.Attach(cdBoundBlockGroundTop);

      // Insulation
      SGBlockBound boundInsMtrlRight = blockInsMtrl.FindBound((p24 + p24rock) / 2, 0.0005);
      boundInsMtrlRight.Name.GivenName = Xlator.X("Höger snitt");
      // Probed on the slab block, not on the insulation block: p24–p44 is the slab's own edge at
      // x4, directly above the insulation's p24–p24rock.
      SGBlockBound boundGrndInsTmMtrlRight = blockPlate.FindBound((p24 + p44) / 2, 0.0005);
      boundGrndInsTmMtrlRight.Name.GivenName = Xlator.X("Höger snitt");

      // Plate
      SGBlockBound boundPlateRight = blockPlate.FindBound((p44 + p43) / 2, 0.0005);
      boundPlateRight.Name.GivenName = Xlator.X("Ovansida höger");
      CDBlockBound cdBoundPlateRight = p.Descr.BlockMapping[blockPlate].BoundMapping[boundPlateRight];
      cdBoundPlateRight.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cdBoundPlateRight.Handling = bdhPlateRTop; bdhPlateRTop.RefManager.Attach(cdBoundPlateRight);

      // The p42–p43 probe hits the slab edge whose end points the wall's bottom edge also uses.
      SGBlockBound boundPlateLeft = blockPlate.FindBound((p42 + p43) / 2, 0.0005);
      boundPlateLeft.Name.GivenName = Xlator.X("Ovansida vänster");
      CDBlockBound cdBoundPlateLeft = p.Descr.BlockMapping[blockPlate].BoundMapping[boundPlateLeft];
      cdBoundPlateLeft.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cdBoundPlateLeft.Handling = bdhPlateLTop; bdhPlateLTop.RefManager.Attach(cdBoundPlateLeft);

      // Lower part of the slab's left side, from p22 to p32, gets its own weather-linked vertical
      // handler.
      SGBlockBound boundPlateLeftTop = blockPlate.FindBound((p22 + p32) / 2, 0.0005);
      boundPlateLeftTop.Name.GivenName = Xlator.X("Vänster sida nedre del");
      CDBlockBound cdBoundPlateLeftTop = p.Descr.BlockMapping[blockPlate].BoundMapping[boundPlateLeftTop];
      cdBoundPlateLeftTop.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cdBoundPlateLeftTop.Handling = bdhPlateLVert; bdhPlateLVert.RefManager.Attach(cdBoundPlateLeftTop);
      // The variables are reused for the upper part p32–p42. This part is not given a handler; it
      // is a COPY bound that follows another bound.
      boundPlateLeftTop = blockPlate.FindBound((p32 + p42) / 2, 0.0005);
      boundPlateLeftTop.Name.GivenName = Xlator.X("Vänster sida övre del");
      cdBoundPlateLeftTop = p.Descr.BlockMapping[blockPlate].BoundMapping[boundPlateLeftTop];
      cdBoundPlateLeftTop.BoundType = CDBlockBound.BoundTypeType.COPY;
      // The copy source is the wall's left edge p42–p52, fetched from the wall mapping before that
      // edge is named and configured below. CopyRefManager.Attach registers this slab edge with
      // the source.
      CDBlockBound copyBoundary = p.Descr.BlockMapping[blockWall].BoundMapping[blockWall.FindBound((p42 + p52) / 2, 0.0005)];
      cdBoundPlateLeftTop.CopyBoundary = copyBoundary;
      copyBoundary.CopyRefManager.Attach(cdBoundPlateLeftTop);

      // Wall
      SGBlockBound boundWallLeft = blockWall.FindBound((p42 + p52) / 2, 0.0005);
      boundWallLeft.Name.GivenName = Xlator.X("Vänster sida");
      CDBlockBound cdBoundWallLeft = p.Descr.BlockMapping[blockWall].BoundMapping[boundWallLeft];
      cdBoundWallLeft.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cdBoundWallLeft.Handling = bdhWallLVert; bdhWallLVert.RefManager.Attach(cdBoundWallLeft);

      SGBlockBound boundWallRight = blockWall.FindBound((p43 + p53) / 2, 0.0005);
      boundWallRight.Name.GivenName = Xlator.X("Höger sida");
      CDBlockBound cdBoundWallRight = p.Descr.BlockMapping[blockWall].BoundMapping[boundWallRight];
      cdBoundWallRight.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cdBoundWallRight.Handling = bdhWallRVert; bdhWallRVert.RefManager.Attach(cdBoundWallRight);

      SGBlockBound boundWallTop = blockWall.FindBound((p52 + p53) / 2, 0.0005);
      boundWallTop.Name.GivenName = Xlator.X("Ovansida");
      CDBlockBound cdBoundWallTop = p.Descr.BlockMapping[blockWall].BoundMapping[boundWallTop];
      cdBoundWallTop.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cdBoundWallTop.Handling = bdhWallTop; bdhWallTop.RefManager.Attach(cdBoundWallTop);

      // Vault
      SGBlockBound boundVaultRight = blockVault.FindBound((p54 + p64) / 2, 0.0005);
      boundVaultRight.Name.GivenName = Xlator.X("Höger snitt");

      SGBlockBound boundVaultUnder = blockVault.FindBound((p53 + p54) / 2, 0.0005);
      boundVaultUnder.Name.GivenName = Xlator.X("Undersida");
      // The edge is found a second time with the same probe and tolerance instead of reusing
      // boundVaultUnder. The same pattern appears for the vault's left and top edges.
      CDBlockBound cdBoundVaultUnder = p.Descr.BlockMapping[blockVault].BoundMapping[blockVault.FindBound((p53 + p54) / 2, 0.0005)];
      cdBoundVaultUnder.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cdBoundVaultUnder.Handling = bdhVaultBtm; bdhVaultBtm.RefManager.Attach(cdBoundVaultUnder);

      SGBlockBound boundVaultLeft = blockVault.FindBound((p52 + p62) / 2, 0.0005);
      boundVaultLeft.Name.GivenName = Xlator.X("Vänster sida");
      CDBlockBound cdBoundVaultLeft = p.Descr.BlockMapping[blockVault].BoundMapping[blockVault.FindBound((p52 + p62) / 2, 0.0005)];
      cdBoundVaultLeft.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cdBoundVaultLeft.Handling = bdhVaultLVert; bdhVaultLVert.RefManager.Attach(cdBoundVaultLeft);

      SGBlockBound boundVaultTop = blockVault.FindBound((p62 + p64) / 2, 0.0005);
      boundVaultTop.Name.GivenName = Xlator.X("Ovansida");
      CDBlockBound cdBoundVaultTop = p.Descr.BlockMapping[blockVault].BoundMapping[blockVault.FindBound((p62 + p64) / 2, 0.0005)];
      cdBoundVaultTop.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cdBoundVaultTop.Handling = bdhVaultTop; bdhVaultTop.RefManager.Attach(cdBoundVaultTop);

      // The wall's moving bound gets the handler with TempDiff 5 and is registered with it, like
      // the fixed edges.
      p.Descr.BlockMapping[blockWall].MovingBound.Handling = bdhMovFormWork; bdhMovFormWork.RefManager.Attach(p.Descr.BlockMapping[blockWall].MovingBound);

      // Runs only after the wall's filling type and moving-bound handler are set. The visibility
      // check follows with false as its argument.
      p.Descr.RecalcFilling();
      p.Descr.CheckBoundVisibility(false);

      // Mesh sizing reads the finished description, so it must stay after all blocks, bounds and
      // handlers are attached.
      p.MeshSize.Analyze(p.Descr);
      // Map and list diagrams that need no block reference come first. The crack-safety map is
      // added only when PLS is on.
      p.Results.AddDiagDef(new RSMeshDiagDef());
      p.Results.AddDiagDef(new RSEventListDef());
      p.Results.AddDiagDef(new RSEarlyFreezingMapDef());
      p.Results.AddDiagDef(new RSTMaxExceededMapDef());
      if (p.IsPLS)
        p.Results.AddDiagDef(new RSCrackSafetyFailedMapDef());
      // These three animated maps share one title and differ only in the value they show
      // (temperature, maturity, strength), all taken from the heat computation.
      p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.Temperature, 
        RSSourceCompTypeEnum.Heat));
      p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.Maturity, 
        RSSourceCompTypeEnum.Heat));
      p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.Strength, 
        RSSourceCompTypeEnum.Heat));

      // The temperature curve holds nine entries: min, max and average for the wall, the vault and
      // the slab. The ground and insulation blocks are not plotted.
      RSCurveDiagDef curveDef = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.Temperature,
        RSSourceCompTypeEnum.Heat);
      curveDef.ListDefs.Add(new RSBlockCurveDef(blockWall, RSMinMaxAveEnum.Min));
      curveDef.ListDefs.Add(new RSBlockCurveDef(blockWall, RSMinMaxAveEnum.Max));
      curveDef.ListDefs.Add(new RSBlockCurveDef(blockWall, RSMinMaxAveEnum.Ave));
      curveDef.ListDefs.Add(new RSBlockCurveDef(blockVault, RSMinMaxAveEnum.Min));
      curveDef.ListDefs.Add(new RSBlockCurveDef(blockVault, RSMinMaxAveEnum.Max));
      curveDef.ListDefs.Add(new RSBlockCurveDef(blockVault, RSMinMaxAveEnum.Ave));
      curveDef.ListDefs.Add(new RSBlockCurveDef(blockPlate, RSMinMaxAveEnum.Min));
      curveDef.ListDefs.Add(new RSBlockCurveDef(blockPlate, RSMinMaxAveEnum.Max));
      curveDef.ListDefs.Add(new RSBlockCurveDef(blockPlate, RSMinMaxAveEnum.Ave));
      p.Results.AddDiagDef(curveDef);
      // Maturity and strength curves cover only the wall block, the one marked as young concrete.
      curveDef = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.Maturity,
        RSSourceCompTypeEnum.Heat);
      curveDef.ListDefs.Add(new RSBlockCurveDef(blockWall, RSMinMaxAveEnum.Min));
      curveDef.ListDefs.Add(new RSBlockCurveDef(blockWall, RSMinMaxAveEnum.Max));
      curveDef.ListDefs.Add(new RSBlockCurveDef(blockWall, RSMinMaxAveEnum.Ave));
      p.Results.AddDiagDef(curveDef);
      curveDef = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.Strength,
        RSSourceCompTypeEnum.Heat);
      curveDef.ListDefs.Add(new RSBlockCurveDef(blockWall, RSMinMaxAveEnum.Min));
      curveDef.ListDefs.Add(new RSBlockCurveDef(blockWall, RSMinMaxAveEnum.Max));
      curveDef.ListDefs.Add(new RSBlockCurveDef(blockWall, RSMinMaxAveEnum.Ave));
      p.Results.AddDiagDef(curveDef);

      // Under PLS each stress-side value gets an animated map and a curve diagram. Stress, stress
      // ratio, strain and strain ratio cover the wall, vault and slab, while effective E-modulus
      // and tensile strength cover only the wall. curveDef is added to the results before each
      // reassignment, so no definition is dropped.
      if (p.IsPLS)
      {
        p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.Stress, 
          RSSourceCompTypeEnum.Stress));
        curveDef = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.Stress, 
          RSSourceCompTypeEnum.Stress);
        curveDef.ListDefs.Add(new RSBlockCurveDef(blockWall, RSMinMaxAveEnum.Min));
        curveDef.ListDefs.Add(new RSBlockCurveDef(blockWall, RSMinMaxAveEnum.Max));
        curveDef.ListDefs.Add(new RSBlockCurveDef(blockWall, RSMinMaxAveEnum.Ave));
        curveDef.ListDefs.Add(new RSBlockCurveDef(blockVault, RSMinMaxAveEnum.Min));
        curveDef.ListDefs.Add(new RSBlockCurveDef(blockVault, RSMinMaxAveEnum.Max));
        curveDef.ListDefs.Add(new RSBlockCurveDef(blockVault, RSMinMaxAveEnum.Ave));
        curveDef.ListDefs.Add(new RSBlockCurveDef(blockPlate, RSMinMaxAveEnum.Min));
        curveDef.ListDefs.Add(new RSBlockCurveDef(blockPlate, RSMinMaxAveEnum.Max));
        curveDef.ListDefs.Add(new RSBlockCurveDef(blockPlate, RSMinMaxAveEnum.Ave));
        p.Results.AddDiagDef(curveDef);

        p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.StressRatio, 
          RSSourceCompTypeEnum.Stress));
        curveDef = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.StressRatio, 
          RSSourceCompTypeEnum.Stress);
        curveDef.ListDefs.Add(new RSBlockCurveDef(blockWall, RSMinMaxAveEnum.Min));
        curveDef.ListDefs.Add(new RSBlockCurveDef(blockWall, RSMinMaxAveEnum.Max));
        curveDef.ListDefs.Add(new RSBlockCurveDef(blockWall, RSMinMaxAveEnum.Ave));
        curveDef.ListDefs.Add(new RSBlockCurveDef(blockVault, RSMinMaxAveEnum.Min));
        curveDef.ListDefs.Add(new RSBlockCurveDef(blockVault, RSMinMaxAveEnum.Max));
        curveDef.ListDefs.Add(new RSBlockCurveDef(blockVault, RSMinMaxAveEnum.Ave));
        curveDef.ListDefs.Add(new RSBlockCurveDef(blockPlate, RSMinMaxAveEnum.Min));
        curveDef.ListDefs.Add(new RSBlockCurveDef(blockPlate, RSMinMaxAveEnum.Max));
        curveDef.ListDefs.Add(new RSBlockCurveDef(blockPlate, RSMinMaxAveEnum.Ave));
        p.Results.AddDiagDef(curveDef);

        p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.Strain, 
          RSSourceCompTypeEnum.Stress));
        curveDef = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.Strain, 
          RSSourceCompTypeEnum.Stress);
        curveDef.ListDefs.Add(new RSBlockCurveDef(blockWall, RSMinMaxAveEnum.Min));
        curveDef.ListDefs.Add(new RSBlockCurveDef(blockWall, RSMinMaxAveEnum.Max));
        curveDef.ListDefs.Add(new RSBlockCurveDef(blockWall, RSMinMaxAveEnum.Ave));
        curveDef.ListDefs.Add(new RSBlockCurveDef(blockVault, RSMinMaxAveEnum.Min));
        curveDef.ListDefs.Add(new RSBlockCurveDef(blockVault, RSMinMaxAveEnum.Max));
        curveDef.ListDefs.Add(new RSBlockCurveDef(blockVault, RSMinMaxAveEnum.Ave));
        curveDef.ListDefs.Add(new RSBlockCurveDef(blockPlate, RSMinMaxAveEnum.Min));
        curveDef.ListDefs.Add(new RSBlockCurveDef(blockPlate, RSMinMaxAveEnum.Max));
        curveDef.ListDefs.Add(new RSBlockCurveDef(blockPlate, RSMinMaxAveEnum.Ave));
        p.Results.AddDiagDef(curveDef);

        p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.StrainRatio, 
          RSSourceCompTypeEnum.Stress));
        curveDef = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.StrainRatio, 
          RSSourceCompTypeEnum.Stress);
        curveDef.ListDefs.Add(new RSBlockCurveDef(blockWall, RSMinMaxAveEnum.Min));
        curveDef.ListDefs.Add(new RSBlockCurveDef(blockWall, RSMinMaxAveEnum.Max));
        curveDef.ListDefs.Add(new RSBlockCurveDef(blockWall, RSMinMaxAveEnum.Ave));
        curveDef.ListDefs.Add(new RSBlockCurveDef(blockVault, RSMinMaxAveEnum.Min));
        curveDef.ListDefs.Add(new RSBlockCurveDef(blockVault, RSMinMaxAveEnum.Max));
        curveDef.ListDefs.Add(new RSBlockCurveDef(blockVault, RSMinMaxAveEnum.Ave));
        curveDef.ListDefs.Add(new RSBlockCurveDef(blockPlate, RSMinMaxAveEnum.Min));
        curveDef.ListDefs.Add(new RSBlockCurveDef(blockPlate, RSMinMaxAveEnum.Max));
        curveDef.ListDefs.Add(new RSBlockCurveDef(blockPlate, RSMinMaxAveEnum.Ave));
        p.Results.AddDiagDef(curveDef);

        p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.EffectiveEmodulus, 
          RSSourceCompTypeEnum.Stress));
        curveDef = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.EffectiveEmodulus, 
          RSSourceCompTypeEnum.Stress);
        // Wall-only entries, matching the maturity and strength curves from the heat computation.
        curveDef.ListDefs.Add(new RSBlockCurveDef(blockWall, RSMinMaxAveEnum.Min));
        curveDef.ListDefs.Add(new RSBlockCurveDef(blockWall, RSMinMaxAveEnum.Max));
        curveDef.ListDefs.Add(new RSBlockCurveDef(blockWall, RSMinMaxAveEnum.Ave));
        p.Results.AddDiagDef(curveDef);

        p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.TensileStrength, 
          RSSourceCompTypeEnum.Stress));
        curveDef = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.TensileStrength, 
          RSSourceCompTypeEnum.Stress);
        curveDef.ListDefs.Add(new RSBlockCurveDef(blockWall, RSMinMaxAveEnum.Min));
        curveDef.ListDefs.Add(new RSBlockCurveDef(blockWall, RSMinMaxAveEnum.Max));
        curveDef.ListDefs.Add(new RSBlockCurveDef(blockWall, RSMinMaxAveEnum.Ave));
        p.Results.AddDiagDef(curveDef);
      }
    }
  }
}

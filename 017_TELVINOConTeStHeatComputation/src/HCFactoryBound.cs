using TELVINO.ConTeSt.CastingDescription;

namespace TELVINO.ConTeSt.HeatComputation
{
  /// <summary>
  /// Boundary condition of a block bound, one per bound (cached in BlockBoundHandlingMapping);
  /// null for an invisible or adiabatic bound and for a handling without heat condition.
  /// </summary>
  public static class HCFactoryBound
  {
    public static HCBoundCond CreateBC(CDBlockBound bb, HCHeatComp hc, CDCompoundBound compb = null)
    {
      if (bb.Visibility == CDAbsBound.BoundVisibility.Invisible)
        return null;
      if (bb.BoundType == CDBlockBound.BoundTypeType.ADIABATIC && compb == null)
        return null;
      // A compound bound's handling replaces the bound's own one.
      if (bb.BoundType == CDBlockBound.BoundTypeType.NORMAL || compb != null)
      {
        if (hc.BlockBoundHandlingMapping.ContainsKey(bb))
          return hc.BlockBoundHandlingMapping[bb];

        HCBoundCond result = null;
        CDAbsBoundHandling han = (compb == null) ? bb.Handling : compb.Handling;
        // Later branches overwrite earlier ones for a handling that matches several types.
        if (han is CDBdHConstantNonAir) result = new HCBoundCond((CDBdHConstantNonAir)han);
        if (han is CDBdHGeneralNonAir) result = new HCBoundCond((CDBdHGeneralNonAir)han);
        if (han is CDBdHGeneralRefWeather) result = new HCBoundCond((CDBdHGeneralRefWeather)han);
        if (han is CDBdHBottomOldC) result = new HCBoundCond((CDBdHBottomOldC)han);
        if (han is CDBdHTopYC) result = new HCBoundCond((CDBdHTopYC)han);
        if (han is CDBdHVertical) result = new HCBoundCond((CDBdHVertical)han);
        if (han is CDBdHVerticalYC) result = new HCBoundCondVerticalYC((CDBdHVerticalYC)han, bb, hc, compb == null ? null : compb.ReqBdClass);
        if (han is CDBdHBottom) result = new HCBoundCond((CDBdHBottom)han);
        if (han is CDBdHBottomYC) result = new HCBoundCondBottomYC((CDBdHBottomYC)han, bb, hc, compb == null ? null : compb.ReqBdClass);
        if (han is CDBdHTopYCGlatt) result = new HCBoundCondTopYCGlatt((CDBdHTopYCGlatt)han, bb, hc);
        if (han is CDBdHTopSC || han is CDBdHTopSCFloor) result = new HCBoundCond((CDAbsBoundHandlingRefWeather)han);

        hc.BlockBoundHandlingMapping[bb] = result;
        if (result != null) hc.ListAbsCond.Add(result);
        return result;
      }

      // A copying bound uses the condition of the bound it copies.
      if (hc.BlockBoundHandlingMapping.ContainsKey(bb.CopyBoundary))
        return hc.BlockBoundHandlingMapping[bb.CopyBoundary];
      return CreateBC(bb.CopyBoundary, hc, null);
    }
  }
}

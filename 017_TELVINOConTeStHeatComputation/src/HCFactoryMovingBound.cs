/*
 * Builds the boundary condition that matches the runtime type of a boundary handling and registers
 * it in hc.ListAbsCond. If no type matches, it returns null and registers nothing; castingtemp is
 * used only for CDBdHMoving.
 */
using TELVINO.ConTeSt.CastingDescription;

namespace TELVINO.ConTeSt.HeatComputation
{
  /// <summary>
  /// 
  /// </summary>
  public static class HCFactoryMovingBound
  {
    /// <summary>
    /// 
    /// </summary>
    /// <param name="bh"></param>
    /// <param name="castingtemp"></param>
    /// <param name="hc"></param>
    /// <returns></returns>
    public static HCBoundCond CreateBC(CDAbsBoundHandling bh, double castingtemp, HCHeatComp hc)
    {
      HCBoundCond bcr = null;

      // The checks are independent ifs, so if an object matches more than one type, the last match
      // replaces the earlier result.
      if (bh is CDBdHMoving) { bcr = new HCBoundCond((CDBdHMoving)bh, castingtemp); }
      if (bh is CDBdHConstantNonAir) { bcr = new HCBoundCond((CDBdHConstantNonAir)bh); }
      if (bh is CDBdHGeneralNonAir) { bcr = new HCBoundCond((CDBdHGeneralNonAir)bh); }
      if (bh is CDBdHGeneralRefWeather) { bcr = new HCBoundCond((CDBdHGeneralRefWeather)bh); }

      if (bcr != null) { hc.ListAbsCond.Add(bcr); }

      return bcr;
    }

  }
}

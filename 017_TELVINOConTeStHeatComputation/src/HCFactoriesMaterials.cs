using TELVINO.ConTeSt.Materials;

namespace TELVINO.ConTeSt.HeatComputation
{
  /// <summary>
  /// Heat-computation material for a material of the database; null for a material type that
  /// the heat computation does not know.
  /// </summary>
  public static class HCFactoriesMaterials
  {
    public static HCAbsMtrlYC CreateYC(MAbsYoungConcrete m)
    {
      if (m is MYoungConcrete2013) return new HCMtrlYC2013((MYoungConcrete2013)m);
      return null;
    }

    public static HCAbsMtrl CreateNonYC(MAbsNonHydratingMaterial m)
    {
      if (m is MNonHydratingMaterial2013) return new HCMtrlNonYC2013((MNonHydratingMaterial2013)m);
      return null;
    }
  }
}

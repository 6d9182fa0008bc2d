/*
 * Adapts a non-hydrating material to HCAbsMtrl by passing its density, heat capacitivity and
 * conductivity straight through; conductivity ignores the temperature argument.
 */
using TELVINO.ConTeSt.Materials;

namespace TELVINO.ConTeSt.HeatComputation
{
  public class HCMtrlNonYC2013 : HCAbsMtrl
  {
    public override double Density
    {
      get { return theMtrl.Density; }
    }
    public override double HeatCapacitivity
    {
      get { return theMtrl.HeatCapacitivity; }
    }
    public override double HeatConductivity(double te = 0)
    {
      return theMtrl.HeatConductivity;
    }

    MNonHydratingMaterial2013 theMtrl;

    public HCMtrlNonYC2013(MNonHydratingMaterial2013 mtrl)
    {
      theMtrl = mtrl;
    }
  }
}

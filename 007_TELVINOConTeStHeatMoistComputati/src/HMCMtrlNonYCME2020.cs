/*
 * Wraps a non-hydrating material description. It passes density and heat capacity straight through
 * and reports a heat conductivity that ignores temperature. At construction it builds two
 * HMCSorpMatrix objects, one for sorption and one for transport, each from the material's
 * curvature base, data matrix and multiplier.
 */
using TELVINO.ConTeSt.Mesh;
using TELVINO.ConTeSt.Materials;

namespace TELVINO.ConTeSt.HeatMoistComputation
{
  public class HMCMtrlNonYCME2020 : HMCAbsMtrl
  {
    public MNonHydratingMaterialME2020 Mtrl { get; private set; }
    public HMCSorpMatrix Sorption { get; set; }     // Curve matrix for sorption
    public HMCSorpMatrix Transport { get; set; }    // Curve matrix for transport

    public HMCMtrlNonYCME2020(MNonHydratingMaterialME2020 mtrl)
    {
      Mtrl = mtrl;
      Sorption = new HMCSorpMatrix(Mtrl.CurvatureBaseSorption, Mtrl.SorptionData.Matrix, Mtrl.SorptionData.MulFact);
      Transport = new HMCSorpMatrix(Mtrl.CurvatureBaseTransport, Mtrl.TransportData.Matrix, Mtrl.TransportData.MulFact);
    }

    /// <summary>
    /// Initial fi/100. Fi = 1 is saturated.
    /// </summary>
    public double StartFi => Mtrl.StartRF / 100;

    public override double Density => Mtrl.Density;
    public override double HeatCapacitivity => Mtrl.HeatCapacitivity;
    /// <summary>
    /// The te argument is ignored, so conductivity is the same at every temperature.
    /// </summary>
    public override double HeatConductivity(double te = 0) => Mtrl.HeatConductivity;
  }

}

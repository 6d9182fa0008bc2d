/*
 * Adapts a non-hydrating material to the HMCAbsMtrl interface, passing density, heat capacity and
 * heat conductivity straight through from the wrapped material.
 */
using TELVINO.ConTeSt.Mesh;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.StructureGeometry;

namespace TELVINO.ConTeSt.HeatMoistComputation {
  public class HMCMtrlNoMoist2013 : HMCAbsMtrl {
    private MNonHydratingMaterial2013 theMtrl;
    public HMCMtrlNoMoist2013(MNonHydratingMaterial2013 mtrl) {
      theMtrl = mtrl;
    }

    public override double Density {
      get {
        return theMtrl.Density;
      }
    }

    public override double  HeatCapacitivity {
      get {
        return theMtrl.HeatCapacitivity;
      }
    }

    /// <summary>
    /// The argument is ignored, so conductivity is the wrapped material's single value whatever te
    /// is.
    /// </summary>
    public override double HeatConductivity(double te = 0) {
      return theMtrl.HeatConductivity;
    }
  }
}

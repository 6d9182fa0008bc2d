/*
 * A condition whose temperature and RH follow piecewise-linear functions of time. Both functions
 * are passed through GetFiltered once at construction. Averages over [t0, t1] come from the
 * filtered functions and are blended with the previous condition during the inherited transition
 * window. VC is RH times NonIsoThermal.Vs of the temperature.
 */
using System.Linq;
using TELVINO.ConTeSt.StructureGeometry;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.Mesh;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.Misc;

namespace TELVINO.ConTeSt.HeatMoistComputation
{
  public class HMCEnvCondVarying : HMCEnvCondAbs
  {
    LinearFuncOfDouble TempFunc;
    LinearFuncOfDouble RHFunc;

    public HMCEnvCondVarying(double starttime, HMCEnvCondAbs prev,
                           LinearFuncOfDouble tempfunc,
                           LinearFuncOfDouble rhfunc) : base(starttime, prev)
    {
      // The arguments are 172800 (2 * 24 * 3600) and 1209600 (2 * 7 * 24 * 3600). Only the results
      // of GetFiltered are kept, so every later average uses them.
      TempFunc = tempfunc.GetFiltered(2 * 24 * 3600, 2 * 7 * 24 * 3600);
      RHFunc = rhfunc.GetFiltered(2 * 24 * 3600, 2 * 7 * 24 * 3600);
    }

    public override double GetTempAve(double t0, double t1)
    {
      if (InTransition(t0))
      {
        return GetTransValue(t0, PreviousCond.GetTempAve(t0, t1), TempFunc.Average(t0, t1));
      }
      else
      {
        return TempFunc.Average(t0, t1);
      }
    }
    public override double GetRHAve(double t0, double t1)
    {
      double rh = RHFunc.Average(t0, t1);

      if (InTransition(t0))
      {
        return GetTransValue(t0, PreviousCond.GetRHAve(t0, t1), rh);
      }
      else
      {
        return rh;
      }
    }
    public override double GetVCAve(double t0, double t1)
    {
      return GetRHAve(t0, t1) * NonIsoThermal.Vs(GetTempAve(t0, t1));
    }
  }
}

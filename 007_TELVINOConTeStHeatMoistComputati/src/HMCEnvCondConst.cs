/*
 * Models an environmental condition that starts at a given time and may follow a previous
 * condition. For one transition window after its start, it blends linearly from the previous
 * condition's values to its own. HMCEnvCondConst supplies fixed temperature and RH, and
 * HMCEnvCondClimate reads them from an HMCClimate. Each variant derives VC as RH times
 * NonIsoThermal.Vs of the temperature. The previous condition answers through the same methods, so
 * its own transition can apply in turn, chaining blends back through the sequence.
 */
using TELVINO.ConTeSt.StructureGeometry;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.Mesh;
using TELVINO.ConTeSt.Results;

namespace TELVINO.ConTeSt.HeatMoistComputation
{
  public abstract class HMCEnvCondAbs
  {
    public double StartTime { get; private set; }
    public double TransitionTime { get; private set; }
    public HMCEnvCondAbs PreviousCond { get; private set; }

    public HMCEnvCondAbs(double starttime, HMCEnvCondAbs prevcond)
    {
      // The window is fixed here at 604800 (7 * 24 * 3600) and does not depend on the value passed
      // to HMCEnvComplexModel.
      TransitionTime = 7 * 24 * 3600;
      StartTime = starttime;
      PreviousCond = prevcond;
    }
    public abstract double GetTempAve(double t0, double t1);
    public abstract double GetRHAve(double t0, double t1);
    public abstract double GetVCAve(double t0, double t1);

    /// <summary>
    /// Only t0 decides. Any t0 earlier than StartTime + TransitionTime counts, including one before
    /// StartTime, and a first condition with no predecessor never blends.
    /// </summary>
    protected bool InTransition(double t0)
    {
      return (PreviousCond != null && t0 < StartTime + TransitionTime);
    }
    /// <summary>
    /// The weights always sum to 1. At t0 = StartTime the previous value is returned unchanged, and
    /// at t0 = StartTime + TransitionTime / 4 the result is 0.75 * prev + 0.25 * cur. For a t0
    /// before StartTime, f0 becomes negative and f1 exceeds 1.
    /// </summary>
    protected double GetTransValue(double t0, double prev, double cur)
    {
      double f1 = (StartTime + TransitionTime - t0) / TransitionTime;
      double f0 = (t0 - StartTime) / TransitionTime;

      return f1 * prev + f0 * cur;
    }
  }


  public class HMCEnvCondConst : HMCEnvCondAbs
  {
    double Temp;
    double RH;

    public HMCEnvCondConst(double starttime, HMCEnvCondAbs prev,
                           double temp, double rh) :
                           base(starttime, prev)
    {
      Temp = temp;
      RH = rh;
    }

    public override double GetTempAve(double t0, double t1)
    {
      if (InTransition(t0))
      {
        // The predecessor is asked for the same interval, so if it is still blending from its own
        // predecessor, that blend feeds into this one.
        return GetTransValue(t0, PreviousCond.GetTempAve(t0, t1), Temp);
      }
      else
      {
        return Temp;
      }
    }
    public override double GetRHAve(double t0, double t1)
    {
      if (InTransition(t0))
      {
        return GetTransValue(t0, PreviousCond.GetRHAve(t0, t1), RH);
      }
      else
      {
        return RH;
      }
    }
    public override double GetVCAve(double t0, double t1)
    {
      // Both factors already include any transition blending. RH is multiplied by the value of Vs
      // at the blended temperature.
      return GetRHAve(t0, t1) * NonIsoThermal.Vs(GetTempAve(t0, t1));
    }
  }


  /// <summary>
  /// Takes its temperature and RH averages from an HMCClimate object over the requested interval.
  /// It blends them the same way as the constant variant.
  /// </summary>
  public class HMCEnvCondClimate : HMCEnvCondAbs
  {
    HMCClimate Climate;

    public HMCEnvCondClimate(double starttime, HMCEnvCondAbs prev,
       HMCClimate climate) :
       base(starttime, prev)
    {
      Climate = climate;
    }

    public override double GetTempAve(double t0, double t1)
    {
      if (InTransition(t0))
      {
        return GetTransValue(t0, PreviousCond.GetTempAve(t0, t1), Climate.GetTempAve(t0, t1));
      }
      else
      {
        return Climate.GetTempAve(t0, t1);
      }
    }
    public override double GetRHAve(double t0, double t1)
    {
      // The climate RH is fetched before the transition check because it is needed in both
      // branches.
      double rh = Climate.GetRHAve(t0, t1);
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

/*
 * A requirement met once the simulated time reaches a fixed time. The event description goes only
 * into the base's result specification. Equality depends on the time value alone, so two controls
 * with different descriptions but the same time are equal.
 */
using TELVINO.ConTeSt.Results;

namespace TELVINO.ConTeSt.HeatMoistComputation
{
  /// <summary>
  /// Time control
  /// </summary>
  internal class HMCReqTimeCtrl : HMCAbsReqOneEvent
  {
    // Time norm
    private double Time;

    /// <summary>
    /// Constructor
    /// </summary>
    public HMCReqTimeCtrl(double time, string eventdescr, HMCHeatMoistComp hc) : base(
      new RSDoubleBasedStringSpec(eventdescr, RSSourceCompTypeEnum.Heat, true),
                                                            hc.Results)
    {
      Time = time;
    }

    public override bool IsFulFilled(double t)
    {
      // Inclusive, so t exactly equal to Time counts as fulfilled.
      return Time <= t;
    }

    public override bool Equals(object obj)
    {
      if (obj is HMCReqTimeCtrl)
      {
        HMCReqTimeCtrl tob = (HMCReqTimeCtrl)obj;
        // Exact double comparison, so times that differ only by rounding are not equal.
        if (Time != tob.Time)
        {
          return false;
        }
        return true;
      }
      else
      {
        return false;
      }
    }

    public override int GetHashCode()
    {
      // Time is not unique enough for a hash code
      return 0;
    }

  }
}

/*
 * Answers average temperature, relative humidity and VC over an interval [t0, t1] by picking one
 * condition from an ordered list and delegating to it. All three lookups use the same selection
 * rule. Conditions are added to ListCond by callers, and the list must hold at least one entry
 * before any lookup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.StructureGeometry;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.Mesh;
using TELVINO.ConTeSt.Results;

namespace TELVINO.ConTeSt.HeatMoistComputation
{
  public class HMCEnvComplexModel
  {
    private double TransitionTime;

    /// <summary>
    /// The lookups compare each entry's StartTime with the next one's, so entries are expected in
    /// ascending StartTime order.
    /// </summary>
    public List<HMCEnvCondAbs> ListCond { get; private set; }

    public HMCEnvComplexModel(double transtime = 7 * 24 * 3600)
    {
      TransitionTime = transtime;
      ListCond = new List<HMCEnvCondAbs>();
    }

    public double GetAveTemp(double t0, double t1)
    {
      // ListCond[0] is read before Count is checked, so an empty list throws
      // ArgumentOutOfRangeException. With one condition, or t0 at or before the first start, the
      // first condition answers.
      if (t0 <= ListCond[0].StartTime || ListCond.Count < 2)
      {
        return ListCond[0].GetTempAve(t0, t1);
      }

      // The search takes the first i with start[i] <= t0 <= start[i+1], so a t0 exactly on a
      // boundary goes to the earlier condition. With starts 0, 10 and 20: t0 = 15 picks index 1,
      // t0 = 10 picks index 0, and t0 = 25 finds no match and falls through to the last condition.
      for (int i = 0; i < ListCond.Count - 1; i++)
      {
        if (ListCond[i].StartTime <= t0 && t0 <= ListCond[i + 1].StartTime)
        {
          return ListCond[i].GetTempAve(t0, t1);
        }
      }
      return ListCond[ListCond.Count - 1].GetTempAve(t0, t1);
    }

    public double GetAveRH(double t0, double t1)
    {
      if (t0 <= ListCond[0].StartTime || ListCond.Count < 2)
      {
        return ListCond[0].GetRHAve(t0, t1);
      }

      for (int i = 0; i < ListCond.Count - 1; i++)
      {
        if (ListCond[i].StartTime <= t0 && t0 <= ListCond[i + 1].StartTime)
        {
          return ListCond[i].GetRHAve(t0, t1);
        }
      }
      return ListCond[ListCond.Count - 1].GetRHAve(t0, t1);
    }

    public double GetAveVC(double t0, double t1)
    {
      if (t0 <= ListCond[0].StartTime || ListCond.Count < 2)
      {
        return ListCond[0].GetVCAve(t0, t1);
      }

      for (int i = 0; i < ListCond.Count - 1; i++)
      {
        if (ListCond[i].StartTime <= t0 && t0 <= ListCond[i + 1].StartTime)
        {
          return ListCond[i].GetVCAve(t0, t1);
        }
      }
      return ListCond[ListCond.Count - 1].GetVCAve(t0, t1);
    }

  }
}

/*
 * Holds sorption matrices at given times and yields the matrix for any time by interpolating
 * linearly in log10 of time between the two surrounding points. SetTime caches the result in
 * CurMatrix so callers can read it without recomputing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TELVINO.ConTeSt.HeatMoistComputation {
  public class HMCSorpInterp {
    private class SorpTimePoint {
      public double Time { get; private set; }
      public HMCSorpMatrix M { get; private set; }

      public SorpTimePoint(double t, HMCSorpMatrix m) {
        Time = t;
        M = m;
      }

      public SorpTimePoint(SorpTimePoint p) {
        Time = p.Time;
        M = p.M;
      }
    }

    private List<SorpTimePoint> TimePoints;

    public double CurTime { get; private set; }
    public HMCSorpMatrix CurMatrix { get; private set; }

    public HMCSorpInterp() {
      CurTime = -1;
      CurMatrix = null;
      TimePoints = new List<SorpTimePoint>();
    }

    /// <summary>
    /// CurMatrix is copied as a new matrix, while the copied time points refer to the same matrices
    /// as si.
    /// </summary>
    public HMCSorpInterp(HMCSorpInterp si) {
      CurTime = si.CurTime;
      if (si.CurMatrix != null) {
        CurMatrix = new HMCSorpMatrix(si.CurMatrix);
      }
      TimePoints = new List<SorpTimePoint>();
      si.TimePoints.ForEach(tp => TimePoints.Add(new SorpTimePoint(tp)));
    }

    public void Add(double t, HMCSorpMatrix m) {
      TimePoints.Add(new SorpTimePoint(t, m));
    }

    public HMCSorpMatrix GetMatrix(double t) {
      if (TimePoints.Count == 0)
        return null;
      if (TimePoints.Count == 1)
        return TimePoints[0].M;
      // Before the first time, or at or below 0.1, the first matrix is used, and past the last
      // time the last one is used.
      if (t <= 0.1) // Spezialfall: Anfang immer Zeitpunkt 0.1!
        return TimePoints[0].M;
      if (t < TimePoints[0].Time)
        return TimePoints[0].M;
      for (int i = 0; i < TimePoints.Count - 1; i++) {
        if (t == TimePoints[i].Time) {
          return TimePoints[i].M;
        }
        else if (TimePoints[i].Time <= t && t < TimePoints[i + 1].Time) {
          // The weights are log-time fractions summing to 1, so points at 1 and 100 with t=10 give
          // y1=y2=0.5.
          var y1 = Math.Log10(TimePoints[i + 1].Time / t) / Math.Log10(TimePoints[i + 1].Time / TimePoints[i].Time);
          var y2 = Math.Log10(t / TimePoints[i].Time) / Math.Log10(TimePoints[i + 1].Time / TimePoints[i].Time);
          return new HMCSorpMatrix(y1, TimePoints[i].M, y2, TimePoints[i + 1].M);
        }
      }
      return TimePoints.Last().M;
    }

    public void SetTime(double t) {
      if (TimePoints.Count == 0)
        return;
      // A repeated t skips recomputation, and with no points CurTime and CurMatrix are left as
      // they are.
      if (CurTime == t)
        return;
      CurTime = t;
      CurMatrix = GetMatrix(t);
    }
  }
}

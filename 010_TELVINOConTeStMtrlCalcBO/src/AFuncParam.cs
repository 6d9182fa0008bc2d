using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TELVINO.ConTeSt.MtrlCalcBO
{
  /// <summary>
  /// A-tid funktionen efter BBK 04 kapitel 9.7.4.
  /// A(t) = a0 + (A1 - a0) e ^ (-k * (t - t_s) / t_a)
  /// 1 <= a0 <= 12
  /// 2 <= a0 <= 30
  /// 0.1 <= ts <= 4 dygn 
  /// Jämför med utvärderingen i BBK.09-kapitel7 som anger:
  /// << A0 = c0 + c1 * t_s + c2 * (t_s)^0.5 + c3/(t_s + 1) >>
  /// </summary>
  [CanonicalTarget("48332F6E-A70B-4F92-87DB-8D40AA4F00C8", Scope.All)]
  public class AFuncParam
  {
    /// <summary>
    /// Minsta värde på A, svarar mot aefter lång tid, a0 i BBK 04
    /// </summary>
    public double AMin { get; private set; }
    /// <summary>
    /// Största värde på A, svarar mot vid tiden 0, A1 i BBK 04
    /// </summary>
    public double AMax { get; private set; }
    /// <summary>
    /// Tidsparameter, t_a i BBK 04
    /// </summary>
    public double TimeA { get; private set; }
    /// <summary>
    /// Exponent, k i BBK 04
    /// </summary>
    public double Na { get; private set; }
    /// <summary>
    /// t_s i BBK 04
    /// </summary>
    public double TimeS { get; private set; }
    /// <summary>
    /// Canonical ctor
    /// </summary>
    /// <param name="ct"></param>
    protected AFuncParam(CanonicalTargetAttribute ct)
    {
    }
    /// <summary>
    /// Ctor med värden
    /// amin, amax i enheter av 10^(-6) m^3/Nh
    /// </summary>
    /// <param name="amin"></param>
    /// <param name="amax"></param>
    /// <param name="timea"></param>
    /// <param name="na"></param>
    /// <param name="times"></param>
    public AFuncParam(double amin = 1, double amax = 60, double timea = 1, double na = 0.5, double times = 0.2)
    {
      // The defaults are AMin 1, AMax 60, TimeA 1, Na 0.5 and TimeS 0.2.
      AMin = amin;
      AMax = amax;
      TimeA = timea;
      Na = na;
      TimeS = times;
    }
    /// <summary>
    /// Kopieringsctor
    /// </summary>
    /// <param name="p"></param>
    public AFuncParam(AFuncParam p)
    {
      AMin = p.AMin;
      AMax = p.AMax;
      TimeA = p.TimeA;
      Na = p.Na;
      TimeS = p.TimeS;
    }
    /// <summary>
    /// Kopierar från p
    /// </summary>
    /// <param name="p"></param>
    public void SetTo(AFuncParam p)
    {
      AMin = p.AMin;
      AMax = p.AMax;
      TimeA = p.TimeA;
      Na = p.Na;
      TimeS = p.TimeS;
    }
    /// <summary>
    /// ToString
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
      return string.Format("AMin={0} AMax={1} t_a={2} n_a={3}",
        VariableHandler.AMin.FormatWithUnit(AMin),
        VariableHandler.AMax.FormatWithUnit(AMax),
        VariableHandler.TimeA.FormatWithUnit(TimeA),
        VariableHandler.Na.FormatWithUnit(Na),
        VariableHandler.TimeFresh.FormatWithUnit(TimeS));
    }
    /// <summary>
    /// Kortformat av TimeA och Na
    /// </summary>
    /// <param name="x"></param>
    /// <returns></returns>
    public static string FormatShort(double[] x)
    {
      // The order must be x[0] = TimeA and x[1] = Na.
      return string.Format("t_a={0} n_a={1}",
        VariableHandler.TimeA.FormatWithUnit(x[0]),
        VariableHandler.Na.FormatWithUnit(x[1]));
    }
    /// <summary>
    /// Lägger till strängar som beskriver villkoret
    /// </summary>
    /// <param name="ls"></param>
    public void GetStrings(List<string> ls)
    {
      ls.Add(string.Format("AMin={0}", VariableHandler.AMin.FormatWithUnit(AMin)));
      ls.Add(string.Format("AMax={0}", VariableHandler.AMax.FormatWithUnit(AMax)));
      ls.Add(string.Format("t_a={0}", VariableHandler.TimeA.FormatWithUnit(TimeA)));
      ls.Add(string.Format("n_a={0}", VariableHandler.Na.FormatWithUnit(Na)));
      ls.Add(string.Format("t_s={0}", VariableHandler.TimeFresh.FormatWithUnit(TimeS)));
    }
    /// <summary>
    /// Ger A i aktuell tidpunkt
    /// </summary>
    /// <param name="te"></param>
    /// <returns></returns>
    public double A(double te)
    {
      if (te < TimeS) return 0.0;
      // A equals AMax at te = TimeS and decays toward AMin at rate Na/TimeA. Before TimeS it is 0,
      // not AMax. With the defaults and te = 1.2: exp(-0.5) = 0.607, so A = 1 + 59 * 0.607, which
      // is about 36.8.
      return AMin + (AMax - AMin) * Math.Exp(-Na * (te - TimeS) / TimeA);
    }
    /// <summary>
    /// Derivatan d A(te) / d TimeA
    /// </summary>
    /// <param name="te"></param>
    /// <returns></returns>
    public double DADTimeA(double te)
    {
      if (te < TimeS) return 0.0;
      // This simplifies to (AMax - AMin) * exp(...) * Na * (te - TimeS) / TimeA^2, which is
      // positive after TimeS when AMax > AMin.
      return -(AMax - AMin) * Math.Exp(-Na * (te - TimeS) / TimeA) * Na * (-te + TimeS) / TimeA / TimeA;
    }
    /// <summary>
    /// Derivatan d A(te) / d Na
    /// </summary>
    /// <param name="te"></param>
    /// <returns></returns>
    public double DADNa(double te)
    {
      if (te < TimeS) return 0.0;
      // This is negative after TimeS when AMax > AMin, because a larger Na makes A decay faster.
      return (AMax - AMin) * Math.Exp(-Na * (te - TimeS) / TimeA) * (-(te - TimeS) / TimeA);
    }
  }
}

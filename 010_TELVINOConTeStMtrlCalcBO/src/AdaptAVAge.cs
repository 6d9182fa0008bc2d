using TELVINO.ConTeSt.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.Misc;

namespace TELVINO.ConTeSt.MtrlCalcBO
{
  /// <summary>
  /// Adapterar A1 och A2 för en åldersinställning
  /// </summary>
  [CanonicalTarget("20AD0A7C-48BC-4BFF-9FF7-59B99AA9F33B", Scope.All)]
  public class AdaptAVAge
  {
    public Creep ACreep { get; private set; }
    public CreepAge CAge { get; private set; }
    /// <summary>
    /// Giltig adaptering?
    /// </summary>
    public bool Valid { get; private set; }
    /// <summary>
    /// Medelålder för denna åldersinställning
    /// </summary>
    public double AveAge { get; private set; }
    /// <summary>
    /// E-modulen för medelåldern
    /// </summary>
    public double Emodulus { get; private set; }
    /// <summary>
    /// A1 vid adaptering på hela kurvan
    /// </summary>
    public double A1Full { get; private set; }
    /// <summary>
    /// A2 vid adaptering på hela kurvan
    /// </summary>
    public double A2Full { get; private set; }
    /// <summary>
    /// A1 vid adaptering för förlängd del av kurvan
    /// </summary>
    public double A1Late { get; private set; }
    /// <summary>
    /// A2 vid adaptering för förlängd del av kurvan
    /// </summary>
    public double A2Late { get; private set; }
    /// <summary>
    /// Manuellt angivet A1
    /// </summary>
    public double A1Manual { get; set; }
    /// <summary>
    /// Manuellt angivet A2
    /// </summary>
    public double A2Manual { get; set; }

    /// <summary>
    /// Är A1 och A2 givna full, för förlängd del av kurvan eller manuellt?
    /// </summary>
    [CanonicalTarget("A14A0BA4-2103-4F64-800F-D83121BD92D1", Scope.All)]
    public enum AValueTypeEnum
    {
      /// <summary>
      /// Full
      /// </summary>
      Full = 0,
      /// <summary>
      /// Enbart den förlängda delen
      /// </summary>
      Late = 1,
      /// <summary>
      /// Manuellt angivet värde
      /// </summary>
      Manual = 2
    }
    /// <summary>
    /// Är A1 och A2 givna full, för förlängd del av kurvan eller manuellt?
    /// </summary>
    public AValueTypeEnum AValueType { get; set; }
    /// <summary>
    /// Antal prov i denna åldersinställning
    /// </summary>
    public int SampleCount
    {
      // Counts only the loaded samples of this age setting.
      get { return CAge.LoadedSampleList.Count; }
    }
    /// <summary>
    /// Canonical ctor
    /// </summary>
    /// <param name="ct"></param>
    protected AdaptAVAge(CanonicalTargetAttribute ct)
    {
    }
    /// <summary>
    /// Skapar med en källa
    /// </summary>
    /// <param name="c"></param>
    /// <param name="a"></param>
    public AdaptAVAge(Creep c, CreepAge a)
    {
      ACreep = c;
      CAge = a;
      Valid = false;
      // A new fit defaults to the coefficients from the late part of the curve.
      AValueType = AValueTypeEnum.Late;
    }
    /// <summary>
    /// Skapar med en ny Creep m.m.
    /// </summary>
    /// <param name="ad"></param>
    /// <param name="c"></param>
    /// <param name="a"></param>
    public AdaptAVAge(AdaptAVAge ad, Creep c, CreepAge a)
    {
      ACreep = c;
      CAge = a;
      Valid = ad.Valid;
      AveAge = ad.AveAge;
      Emodulus = ad.Emodulus;
      A1Full = ad.A1Full;
      A2Full = ad.A2Full;
      A1Late = ad.A1Late;
      A2Late = ad.A2Late;
      A1Manual = ad.A1Manual;
      A2Manual = ad.A2Manual;
      AValueType = ad.AValueType;
    }
    /// <summary>
    /// Giltigt A1-värde givet vilkety som är valt
    /// </summary>
    public double A1
    {
      get
      {
        // Any value other than Full or Late, including Manual, yields the manual value.
        switch (AValueType)
        {
          case AValueTypeEnum.Full:
            return A1Full;
          case AValueTypeEnum.Late:
            return A1Late;
          default:
            return A1Manual;
        }
      }
    }
    /// <summary>
    /// Giltigt A2-värde givet vilkety som är valt
    /// </summary>
    public double A2
    {
      get
      {
        switch (AValueType)
        {
          case AValueTypeEnum.Full:
            return A2Full;
          case AValueTypeEnum.Late:
            return A2Late;
          default:
            return A2Manual;
        }
      }
    }
    /// <summary>
    /// Compliancefunktionen
    /// </summary>
    /// <param name="t"></param>
    /// <returns></returns>
    public double ComplianceFunc(double t)
    {
      // The function is piecewise in log time. It is zero before DeltaTime0d, rises by A1 per
      // decade up to DeltaTime1d, then by A2 per decade, and it is continuous at DeltaTime1d. For
      // example, with Emodulus 40 the elastic part is 25, and at t = 10 * DeltaTime0d it adds
      // exactly A1.
      if (t < ACreep.DeltaTime0d) return 0.0;
      if (t <= ACreep.DeltaTime1d) return 1.0E3 / Emodulus + A1 * Math.Log10(t / ACreep.DeltaTime0d);
      return 1.0E3 / Emodulus + A1 * Math.Log10(ACreep.DeltaTime1d / ACreep.DeltaTime0d) + A2 * Math.Log10(t / ACreep.DeltaTime1d);
    }
    /// <summary>
    /// Avbildning av en prövningsåldersinställning
    /// </summary>
    /// <returns></returns>
    public LinearFuncOfDouble GetSampleFunc(int i, bool offsetwithage = false)
    {
      var f = new LinearFuncOfDouble(true);
      // offsetwithage moves load times onto the age axis by adding the average age.
      CAge.LoadedSampleList[i].ComplianceValues.ForEach(p => f.Append(offsetwithage ? p.X + AveAge : p.X, p.Y));
      f.Sort();
      return f;
    }
    /// <summary>
    /// Återger den adapterade funktionen i punkter
    /// </summary>
    /// <returns></returns>
    public LinearFuncOfDouble GetAdaptedFunc(bool offsetwithage = false)
    {
      double tmax = offsetwithage ? 100 : 10000;
      double tmin = 0.001;
      // The steps are geometric, with f = (tmax/tmin)^(1/1000), giving about 1000 points. For tmax
      // 10000 and tmin 0.001 the ratio is 1e7 and f is about 1.0163.
      double f = Math.Exp(Math.Log(tmax / tmin) / 1000.0);
      var res = new LinearFuncOfDouble(true);
      // The added point at AveAge makes the function 0 before the curve starts.
      if (offsetwithage) res.AddChange(AveAge, 0.0);
      // Om vi börjar for t=0 behöver vi en offset för att Misc skall returnera 0.0 under AveAge
      for (var t = tmin; t <= tmax; t *= f)
        res.AddChange(offsetwithage ? t + AveAge : t, ComplianceFunc(t));
      return res;
    }
    /// <summary>
    /// Adapterar A1 och A2
    /// </summary>
    /// <returns>Lyckades adapteringen</returns>
    public bool Adapt()
    {
      AveAge = 0.0;
      CAge.LoadedSampleList.ForEach(x => AveAge += x.Age);
      // An empty sample list gives 0/0, so AveAge becomes NaN.
      AveAge /= CAge.LoadedSampleList.Count;
      Emodulus = ACreep.AEmod.GetEmodulusParam().E(AveAge);
      // Full kurva först
      List<double> lnt1 = new List<double>();
      List<double> lnt2 = new List<double>();
      List<double> y = new List<double>();
      CAge.LoadedSampleList.ForEach(ls => ls.ComplianceValues.ForEach(p =>
       {
         // A point exactly at DeltaTime1d falls in this branch, and it is also used again in the
         // late fit below.
         if (p.X <= ACreep.DeltaTime1d)
         {
           lnt1.Add(Math.Log10(p.X / ACreep.DeltaTime0d));
           lnt2.Add(0.0);
           y.Add(p.Y - 1.0E3 / Emodulus);
         }
         else
         {
           lnt1.Add(Math.Log10(ACreep.DeltaTime1d / ACreep.DeltaTime0d));
           lnt2.Add(Math.Log10(p.X / ACreep.DeltaTime1d));
           y.Add(p.Y - 1.0E3 / Emodulus);
         }
       }));
      //
      double x11 = 0.0;
      lnt1.ForEach(x => x11 += x * x);
      double x22 = 0.0;
      lnt2.ForEach(x => x22 += x * x);
      double x12 = 0.0;
      for (int i = 0; i < lnt1.Count; i++) x12 += lnt1[i] * lnt2[i];
      double y1 = 0.0;
      for (int i = 0; i < lnt1.Count; i++) y1 += lnt1[i] * y[i];
      double y2 = 0.0;
      for (int i = 0; i < lnt2.Count; i++) y2 += lnt2[i] * y[i];
      //
      double den = x11 * x22 - x12 * x12;
      if (den == 0.0) return false;
      A1Full = (y1 * x22 - y2 * x12) / den;
      A2Full = (x11 * y2 - y1 * x12) / den;
      // Sen endast sen del av kurvan
      lnt1.Clear();
      lnt2.Clear();
      y.Clear();
      CAge.LoadedSampleList.ForEach(ls => ls.ComplianceValues.ForEach(p =>
      {
        // In this fit lnt1 is the same constant c for every point, so den = c^2 * n * sum of
        // squared deviations of lnt2. It is 0 when every late point has the same time.
        if (p.X >= ACreep.DeltaTime1d)
        {
          lnt1.Add(Math.Log10(ACreep.DeltaTime1d / ACreep.DeltaTime0d));
          lnt2.Add(Math.Log10(p.X / ACreep.DeltaTime1d));
          y.Add(p.Y - 1.0E3 / Emodulus);
        }
      }));
      //
      x11 = 0.0;
      lnt1.ForEach(x => x11 += x * x);
      x22 = 0.0;
      lnt2.ForEach(x => x22 += x * x);
      x12 = 0.0;
      for (int i = 0; i < lnt1.Count; i++) x12 += lnt1[i] * lnt2[i];
      y1 = 0.0;
      for (int i = 0; i < lnt1.Count; i++) y1 += lnt1[i] * y[i];
      y2 = 0.0;
      for (int i = 0; i < lnt2.Count; i++) y2 += lnt2[i] * y[i];
      //
      den = x11 * x22 - x12 * x12;
      if (den == 0.0) return false;
      A1Late = (y1 * x22 - y2 * x12) / den;
      A2Late = (x11 * y2 - y1 * x12) / den;
      // A false return from either fit leaves Valid unchanged, even though some of the fitted
      // values may already have been overwritten.
      Valid = true;
      return true;
    }
    /// <summary>
    /// Ogildiggör
    /// </summary>
    public void Invalidate()
    {
      Valid = false;
    }
  }
}

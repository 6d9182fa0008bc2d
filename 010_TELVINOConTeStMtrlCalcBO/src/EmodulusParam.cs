using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.MtrlCalcBO
{
  /// <summary>
  /// Formlerna för E-modulens utveckling efter:
  /// https://www.trafikverket.se/contentassets/530cc503ce7f4d29b52c461b82064479/b309_1_-_modeller_for_betongs_egenskaper_i_konstruktioner.pdf
  /// </summary>
  [CanonicalTarget("A4877535-BF08-47D3-AA45-1580D4A403ED", Scope.All)]
  public class EmodulusParam
  {
    /// <summary>
    /// Referensvålde, värdet för angiven tid
    /// </summary>
    public double ERef { get; private set; }
    /// <summary>
    /// Tidskonstanten
    /// </summary>
    public double Se { get; private set; }
    /// <summary>
    /// Potensvärdet
    /// </summary>
    public double Ne { get; private set; }
    /// <summary>
    /// S-tid
    /// </summary>
    public double TimeS { get; private set; }
    /// <summary>
    /// Inmatningstiden för referensvärdet ska vara 28
    /// </summary>
    public double TimeRef { get; private set; }
    /// <summary>
    /// Canonical ctor
    /// </summary>
    /// <param name="ct"></param>
    protected EmodulusParam(CanonicalTargetAttribute ct)
    {
    }
    /// <summary>
    /// Ctor med värden
    /// </summary>
    /// <param name="eref"></param>
    /// <param name="se"></param>
    /// <param name="ne"></param>
    /// <param name="ts"></param>
    public EmodulusParam(double eref = 50, double se = 0.2, double ne = 0.5, double ts = 4)
    {
      // TimeRef is always 28 and is not a constructor argument, and the copy constructors carry it
      // over.
      TimeRef = 28.0;
      ERef = eref;
      Se = se;
      Ne = ne;
      TimeS = ts;
    }
    /// <summary>
    /// Kopieringsctor
    /// </summary>
    /// <param name="p"></param>
    public EmodulusParam(EmodulusParam p)
    {
      TimeRef = p.TimeRef;
      ERef = p.ERef;
      Se = p.Se;
      Ne = p.Ne;
      TimeS = p.TimeS;
    }
    /// <summary>
    /// Kopierar från p
    /// </summary>
    /// <param name="p"></param>
    public void SetTo(EmodulusParam p)
    {
      TimeRef = p.TimeRef;
      ERef = p.ERef;
      Se = p.Se;
      Ne = p.Ne;
      TimeS = p.TimeS;
    }
    /// <summary>
    /// ToString
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
      return string.Format("E_ref={0} s_e={1} n_e={2}",
        VariableHandler.Eref.FormatWithUnit(ERef),
        VariableHandler.Se.FormatWithUnit(Se),
        VariableHandler.Ne.FormatWithUnit(Ne));
    }
    /// <summary>
    /// Kortformat av ERef och Se
    /// </summary>
    /// <param name="x"></param>
    /// <returns></returns>
    public static string FormatShort(double[] x)
    {
      return string.Format("E_ref={0} s_e={1}",
        VariableHandler.Eref.FormatWithUnit(x[0]),
        VariableHandler.Se.FormatWithUnit(x[1]));
    }
    /// <summary>
    /// Lägger till strängar som beskriver villkoret
    /// </summary>
    /// <param name="ls"></param>
    public void GetStrings(List<string> ls)
    {
      ls.Add(string.Format("E_ref={0}", VariableHandler.Eref.FormatWithUnit(ERef)));
      ls.Add(string.Format("s_e={0}", VariableHandler.Se.FormatWithUnit(Se)));
      ls.Add(string.Format("n_e={0}", VariableHandler.Ne.FormatWithUnit(Ne)));
    }
    /// <summary>
    /// Återger E-modulen i aktuell tidpunkt efter formeln:
    /// ERef * (exp(s_e * (1 - sqrt((t_ref - t_s)/(te - t_s)))))^n_e
    /// </summary>
    /// <param name="te">Tid efter tillverkning i dagar</param>
    /// <returns></returns>
    public double E(double te)
    {
      // E equals ERef at te = TimeRef. At te = TimeS the root is infinite, which gives E = 0 when
      // Se > 0. With the defaults and te = 7: sqrt(24/3) = 2.828, then 0.2 * (1 - 2.828) = -0.366,
      // exp gives 0.694, and ^0.5 gives 0.833, so E is about 41.6.
      if (te < TimeS) return 0.0;
      return ERef * Math.Pow(Math.Exp(Se * (1.0 - Math.Sqrt((TimeRef - TimeS) / (te - TimeS)))), Ne);
    }
    /// <summary>
    /// Derivatan d E(te) / d Eref
    /// </summary>
    /// <param name="te"></param>
    /// <returns></returns>
    public double DEDEref(double te)
    {
      if (te < TimeS) return 0.0;
      // This equals E(te) / ERef.
      return Math.Pow(Math.Exp(Se * (1.0 - Math.Sqrt((TimeRef - TimeS) / (te - TimeS)))), Ne);
    }
    /// <summary>
    /// Derivatan d E(te) / d Se
    /// </summary>
    /// <param name="te"></param>
    /// <returns></returns>
    public double DEDSe(double te)
    {
      if (te < TimeS) return 0.0;
      // This equals E(te) * Ne * (1 - sqrt(...)), which is 0 at te = TimeRef.
      return ERef * Math.Pow(Math.Exp(Se * (1.0 - Math.Sqrt((TimeRef - TimeS) / (te - TimeS)))), Ne) * Ne * (1.0 - Math.Sqrt((TimeRef - TimeS) / (te - TimeS)));
    }
  }
}

/*
 * Holds one town's monthly climate averages: temperature, relative humidity, rain amount and rain
 * days, one array each, indexed by month. The Res methods add an MClimateDiff's value for the same
 * month index and clamp the sum where a bound applies. The constructor, SetTo and GetClone all
 * copy the arrays with ToArray, so two towns never share an array. The report methods write a
 * header row and then one row per month.
 */
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.Materials
{
  [CanonicalTargetAttribute("E865AA73-B3B3-4AFB-BEB5-205CDA64126A", Scope.All)]
  public class MClimateTown : MAbsMaterial
  {
    /// <summary>
    /// Each of the four arrays is expected to hold one value per month, index 0 to 11; the report
    /// loop reads exactly 12 entries.
    /// </summary>
    public double[] TempAvePerMonth { get; private set; }
    public double[] RHAvePerMonth { get; private set; }
    public double[] RainAvePerMonth { get; private set; }
    public double[] RainDaysAvePerMonth { get; private set; }

    protected MClimateTown(CanonicalTargetAttribute ct):
      base(ct)
    { }

    public MClimateTown()
    { }

    /// <summary>
    /// The input arrays are copied, so a caller may pass the same array for several series or
    /// change it afterwards without affecting this town.
    /// </summary>
    internal MClimateTown(
      string name,
      string descr,
      double[] temp,
      double[] rh,
      double[] rain,
      double[] raindays)
      : base(name, descr)
    {
      TempAvePerMonth = temp.ToArray();
      RHAvePerMonth = rh.ToArray();
      RainAvePerMonth = rain.ToArray();
      RainDaysAvePerMonth = raindays.ToArray();
    }

    /// <summary>
    /// Temperature is returned unclamped; i must be a valid index in both this town's array and
    /// cd's array.
    /// </summary>
    public double ResTemp(int i, MClimateDiff cd) => TempAvePerMonth[i] + cd.TempAvePerMonth[i];

    /// <summary>
    /// Clamps the sum to the range 20 to 100; for example 95 + 10 = 105 gives 100, and 25 - 10 = 15
    /// gives 20.
    /// </summary>
    public double ResRH(int i, MClimateDiff cd)
    {
      double k = RHAvePerMonth[i] + cd.RHAvePerMonth[i];
      if(k > 100.0)
        k = 100;
      if(k < 20)
        k = 20;
      return k;
    }

    /// <summary>
    /// A negative difference can push rain below zero, so the sum is floored at 0.
    /// </summary>
    public double ResRain(int i, MClimateDiff cd)
    {
      double k = RainAvePerMonth[i] + cd.RainAvePerMonth[i];
      if(k < 0)
        k = 0;
      return k;
    }

    /// <summary>
    /// Capped at 30 rain days with no lower bound; for example 28 + 5 = 33 returns 30.
    /// </summary>
    public double ResRainDays(int i, MClimateDiff cd)
    {
      double k = RainDaysAvePerMonth[i] + cd.RainDaysAvePerMonth[i];
      if(k > 30)
        k = 30;
      return k;
    }

    public MClimateTown(MClimateTown m) => SetTo(m);

    /// <summary>
    /// Copies the base fields first, then replaces all four arrays with fresh copies of m's arrays.
    /// </summary>
    public void SetTo(MClimateTown m)
    {
      base.SetTo(m);
      TempAvePerMonth = m.TempAvePerMonth.ToArray();
      RHAvePerMonth = m.RHAvePerMonth.ToArray();
      RainAvePerMonth = m.RainAvePerMonth.ToArray();
      RainDaysAvePerMonth = m.RainDaysAvePerMonth.ToArray();
    }

    public override MAbsMaterial GetClone() => new MClimateTown(this);

    /// <summary>
    /// Compares the four series value by value over the length of TempAvePerMonth, so the other
    /// arrays must be at least that long. Name and description are not compared here, and any other
    /// material type gives false.
    /// </summary>
    public override bool HasSameParameters(MAbsMaterial obj)
    {
      if(obj is MClimateTown m)
      {
        for(int i = 0; i < TempAvePerMonth.Length; i++)
        {
          if(TempAvePerMonth[i] != m.TempAvePerMonth[i])
            return false;
          if(RHAvePerMonth[i] != m.RHAvePerMonth[i])
            return false;
          if(RainAvePerMonth[i] != m.RainAvePerMonth[i])
            return false;
          if(RainDaysAvePerMonth[i] != m.RainDaysAvePerMonth[i])
            return false;
        }
        return true;
      }
      return false;
    }

    protected override void PrepareRepDescrOpen(
      List<MIReportTextRow> listrows,
      int curtab)
    {
      listrows.Add(MIReportTextRow.GetTextParagraph(Name, curtab));
      string s = string.Format("{0,-10} {1,-16} {2,-16} {3,-16} {4,-16}",
        Xlator.X("Månad"),
        Xlator.X("Temperatur"),
        Xlator.X("RF"),
        Xlator.X("Regnmängd/månad"),
        Xlator.X("Regndagar/månad"));
      listrows.Add(MIReportTextRow.GetTextParagraph(s, curtab + 1));
      for(int i = 0; i < 12; i++)
      {
        s = string.Format("{0,10} {1,16} {2,16} {3,16} {4,16}",
          VariableHandler.MonthNames3Letters[i],
          VariableHandler.T.FormatWithUnit(TempAvePerMonth[i]),
          VariableHandler.RH.FormatWithUnit(RHAvePerMonth[i]),
          VariableHandler.RainAmountPerMonth.FormatWithUnit(RainAvePerMonth[i]),
          VariableHandler.RainDaysPerMonth.FormatWithUnit(RainDaysAvePerMonth[i]));
        listrows.Add(MIReportTextRow.GetTextParagraph(s, curtab + 1));
      }
    }

    /// <summary>
    /// The edited material is ignored, so this overload produces the same rows as the two-argument
    /// version.
    /// </summary>
    protected override void PrepareRepDescrOpen(
      List<MIReportTextRow> listrows,
      int curtab,
      MAbsMaterial edited)
    {
      PrepareRepDescrOpen(listrows, curtab);
    }
  }
}

/*
 * Handles RelTime values. Text is parsed by VariableHandler.ParseRelTime, limited to the largest
 * unit maxunit, which also sets the displayed Unit string through GetUnitString. All three format
 * slots use RelTime.ToString(). A VarDefRRT can be adapted by wrapping each value in RRTimeGO for
 * its validator.
 */
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Misc
{
  public class VarDefRelT : VarDef<RelTime>
  {
    public enum UnitEnum { Year, Month, Day, Hour }
    public UnitEnum MaxUnit { get; private set; }

    public VarDefRelT(string name, ValidatorDel<RelTime> val, string limiterror, UnitEnum maxunit = UnitEnum.Year) : base(name,
      GetUnitString(maxunit),
      val, limiterror,
      (string s) => { return VariableHandler.ParseRelTime(s, maxunit); },
      FormatRelT, FormatRelT, FormatRelTU)
    {
      MaxUnit = maxunit;
    }

    /// <summary>
    /// The default validator accepts any value whose TotalHours is at least 0.
    /// </summary>
    public VarDefRelT(string name, UnitEnum maxunit = UnitEnum.Year) : base(name,
      GetUnitString(maxunit),
      (RelTime dt) => { return dt.TotalHours >= 0; }, Xlator.X(" 0h <= ___ "),
      (string s) => { return VariableHandler.ParseRelTime(s, maxunit); },
      FormatRelT, FormatRelT, FormatRelTU)
    {
      MaxUnit = maxunit;
    }

    /// <summary>
    /// The base receives an empty limit text, so Limits is overwritten with rrt's text to keep
    /// error messages matching rrt's validator.
    /// </summary>
    public VarDefRelT(VarDefRRT rrt, UnitEnum maxunit = UnitEnum.Year) : base(rrt.Name, rrt.Unit,
      (RelTime dt) => { return rrt.theValidator(new RRTimeGO(dt)); }, "",
      (string s) => { return VariableHandler.ParseRelTime(s, maxunit); },
      FormatRelT, FormatRelT, FormatRelTU)
    {
      Limits = rrt.Limits;
    }

    /// <summary>
    /// Example: Month gives "m/d/h". Hour, or any other value, falls through to "h".
    /// </summary>
    public static string GetUnitString(UnitEnum max)
    {
      switch (max)
      {
        case UnitEnum.Year: return "y/m/d/h";
        case UnitEnum.Month: return "m/d/h";
        case UnitEnum.Day: return "d/h";
      }
      return "h";
    }

    public static string FormatRelT(RelTime dt)
    {
      return dt.ToString();
    }

    /// <summary>
    /// Returns the same text as FormatRelT; the unit argument is not used.
    /// </summary>
    public static string FormatRelTU(RelTime dt, string unit)
    {
      return dt.ToString();
    }

  }
}

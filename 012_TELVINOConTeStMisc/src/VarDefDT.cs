using System;
using System.Globalization;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Misc
{
  // Date and time

  public class VarDefDT : VarDef<DateTime>
  {
    // Use this as a standard DateTimeFormatInfo by TELVINO.ConTeSt and all variables.
    public static DateTimeFormatInfo DFI;
    static string[] WeekDayNames;

    /// <summary>
    /// Date and time variable; input goes through VariableHandler.ParseDateTime and output through
    /// DFI.
    /// </summary>
    public VarDefDT(string name, ValidatorDel<DateTime> val, string limiterror) : base(name,
      "yyyy.mm.dd hh.mm.ss",
      val, limiterror,
      (string s) => { return VariableHandler.ParseDateTime(s); },
      FormatDT, FormatDT, FormatDTU)
    {}

    /// <summary>
    /// Default range check runs ParseDateTime on both bounds at every validation, so the bounds
    /// depend on that parser accepting these strings.
    /// </summary>
    public VarDefDT(string name) : base(name, "yyyy.mm.dd hh.mm.ss",
      (DateTime dt) => { return dt >= VariableHandler.ParseDateTime("1900-01-01 00.00") && dt <= VariableHandler.ParseDateTime("2100-12-31 23.59"); }, Xlator.XI("6ea4b242-a242-4dee-b14f-15587993eaa6", "1900-01-01 00.00 <= ___ <= 2100-12-31 23.59"),
      (string s) => { return VariableHandler.ParseDateTime(s); },
      FormatDT, FormatDT, FormatDTU)
    { }

    /// <summary>
    /// Wraps a VarDefRRT: validation goes through RRTimeGO and Limits is taken from rrt.
    /// </summary>
    public VarDefDT(VarDefRRT rrt) : base(rrt.Name, rrt.Unit,
      (DateTime dt) => { return rrt.theValidator(new RRTimeGO(dt)); }, "",
      (string s) => { return VariableHandler.ParseDateTime(s); },
      FormatDT, FormatDT, FormatDTU)
    {
      Limits = rrt.Limits;
    }

    public static string FormatWithSecondFraction(DateTime dt)
    {
      return dt.ToString("yyyy.MM.dd HH.mm.ss.ff", DFI);
    }

    public static string FormatWithMinutes(DateTime dt)
    {
      return dt.ToString("yyyy.MM.dd HH.mm", DFI);
    }

    public static string FormatWithDate(DateTime dt)
    {
      return dt.ToString("yyyy.MM.dd", DFI);
    }
    
    public static string FormatDT(DateTime dt)
    {
      // Uses DFI with no format string, so the output follows DFI's default patterns as changed in
      // Init.
      return dt.ToString(DFI);
    }

    public static string FormatDTU(DateTime dt, string unit)
    {
      return dt.ToString(DFI);
    }

    public static string GetRealTimeString(DateTime dt)
    {
      return String.Format("{0:D2}:{1:D2}", dt.Hour, dt.Minute);
    }

    public static string GetRealDateString(DateTime dt)
    {
      // Indexed by DayOfWeek, where Sunday is 0, so the array must start with Sunday.
      return String.Format("{0} {1}/{2}", WeekDayNames[(int)dt.DayOfWeek], dt.Day, dt.Month);
    }

    /// <summary>
    /// Parse a date in the form of yyyymmdd.
    /// </summary>
    /// <param name="s">The string to parse.</param>
    /// <returns>The date and time, set to a time between 00:00:00 and 23:59:59.</returns>
    public DateTime ParseAndValidateYYYYMMDD(string s)
    {
      return Validated(VariableHandler.ParseDateTimeYYYYMMDD(s));
    }

    /// <summary>
    /// Parse a date in the form of ddmmyyyy.
    /// </summary>
    /// <param name="s">The string to parse.</param>
    /// <returns>The date and time, set to a time between 00:00:00 and 23:59:59.</returns>
    public DateTime ParseAndValidateDDMMYYYY(string s)
    {
      return Validated(VariableHandler.ParseDateTimeDDMMYYYY(s));
    }

    /// <summary>
    /// Parse a date in the form of mmddyyyy.
    /// </summary>
    /// <param name="s">The string to parse.</param>
    /// <returns>The date and time, set to a time between 00:00:00 and 23:59:59.</returns>
    public DateTime ParseAndValidateMMDDYYYY(string s)
    {
      return Validated(VariableHandler.ParseDateTimeMMDDYYYY(s));
    }
    
    /// <summary>
    /// Init runs once here so DFI and WeekDayNames are set before any static formatter is used.
    /// </summary>
    static VarDefDT()
    {
      Init();
    }

    /// <summary>
    /// Public so it can be called again to rebuild the translated weekday names and DFI, for
    /// example after the current culture changes.
    /// </summary>
    public static void Init()
    {
      WeekDayNames = new string[7] { Xlator.XI("413a298a-6071-4ef7-9dc4-6b1aa5208f7d", "Sö"), Xlator.XI("d23157ca-dd06-4752-a97f-1fb8c54a3085", "Må"), Xlator.XI("bd5547e5-d816-4837-87f4-40b1c51b8be4", "Ti"), Xlator.XI("dccd4091-5d50-4f04-afcd-09791b1bdc39", "On"), Xlator.XI("7d638465-e9d0-4610-9db8-2a9397d225db", "To"), Xlator.XI("3428bf11-0538-4977-b1e8-2ce30cbdf9e6", "Fr"), Xlator.XI("e64c42bb-e4b8-480c-a988-c780f4d94d4c", "Lö") };
      // Cloned so setting the separators and patterns does not change the shared current-culture
      // info.
      DFI = (DateTimeFormatInfo)DateTimeFormatInfo.CurrentInfo.Clone();
      DFI.DateSeparator = "-";
      DFI.TimeSeparator = ":";
      DFI.ShortDatePattern = "yyyy/MM/dd";
      DFI.ShortTimePattern = "HH:mm";
    }
  }
 // Date and time

  public class VarDefDTSecondFraction : VarDef<DateTime>
  {
    // Use this as a standard DateTimeFormatInfo by TELVINO.ConTeSt and all variables.
    public static DateTimeFormatInfo DFI;
    static string[] WeekDayNames;

    public VarDefDTSecondFraction(string name, ValidatorDel<DateTime> val, string limiterror) : base(name,
      "yyyy.mm.dd hh.mm.ss.ff",
      val, limiterror,
      (string s) => { return VariableHandler.ParseDateTime(s); },
      FormatDT, FormatDT, FormatDTU)
    { }

    public VarDefDTSecondFraction(string name) : base(name, "yyyy.mm.dd hh.mm.ss.ff",
      (DateTime dt) => { return dt >= VariableHandler.ParseDateTime("1900-01-01 00.00") && dt <= VariableHandler.ParseDateTime("2100-12-31 23.59"); }, Xlator.XI("8f97fd28-d673-4116-8f9a-2b856a7353fe", "1900-01-01 00.00 <= ___ <= 2100-12-31 23.59"),
      (string s) => { return VariableHandler.ParseDateTime(s); },
      FormatDT, FormatDT, FormatDTU)
    { }

    public static string FormatDT(DateTime dt)
    {
      // Fixed format string so hundredths always appear; "/" and ":" are taken from DFI, giving
      // for example 2024-01-05 13:07:09.25.
      return dt.ToString("yyyy/MM/dd HH:mm:ss.ff", DFI);
    }

    public static string FormatDTU(DateTime dt, string unit)
    {
      return dt.ToString("yyyy/MM/dd HH:mm:ss.ff", DFI);
    }

    public static string GetRealTimeString(DateTime dt)
    {
      return String.Format("{0:D2}:{1:D2}", dt.Hour, dt.Minute);
    }

    public static string GetRealDateString(DateTime dt)
    {
      return String.Format("{0} {1}/{2}", WeekDayNames[(int)dt.DayOfWeek], dt.Day, dt.Month);
    }

    /// <summary>
    /// Parse a date in the form of yyyymmdd.
    /// </summary>
    /// <param name="s">The string to parse.</param>
    /// <returns>The date and time, set to a time between 00:00:00 and 23:59:59.</returns>
    public DateTime ParseAndValidateYYYYMMDD(string s)
    {
      return Validated(VariableHandler.ParseDateTimeYYYYMMDD(s));
    }

    /// <summary>
    /// Parse a date in the form of ddmmyyyy.
    /// </summary>
    /// <param name="s">The string to parse.</param>
    /// <returns>The date and time, set to a time between 00:00:00 and 23:59:59.</returns>
    public DateTime ParseAndValidateDDMMYYYY(string s)
    {
      return Validated(VariableHandler.ParseDateTimeDDMMYYYY(s));
    }

    /// <summary>
    /// Parse a date in the form of mmddyyyy.
    /// </summary>
    /// <param name="s">The string to parse.</param>
    /// <returns>The date and time, set to a time between 00:00:00 and 23:59:59.</returns>
    public DateTime ParseAndValidateMMDDYYYY(string s)
    {
      return Validated(VariableHandler.ParseDateTimeMMDDYYYY(s));
    }
    
    static VarDefDTSecondFraction()
    {
      Init();
    }

    /// <summary>
    /// Keeps its own DFI and weekday names, separate from the ones in VarDefDT.
    /// </summary>
    public static void Init()
    {
      WeekDayNames = new string[7] { Xlator.XI("e98d4569-ecef-4723-a0ef-9a44702b130a", "Sö"), Xlator.XI("9ba0f07e-9c76-4681-ac56-ac70281bf0c7", "Må"), Xlator.XI("cc8a845d-d493-4bfa-bf67-0aa1b19948b9", "Ti"), Xlator.XI("5e929177-a6e9-4332-a186-0508ed354c98", "On"), Xlator.XI("7777ef40-d42f-47ff-b1f5-ff4fb4fc18de", "To"), Xlator.XI("9d05b15a-eaca-449b-af37-33edcd061f60", "Fr"), Xlator.XI("b800b135-7496-4ba2-8c8a-883e5329d029", "Lö") };
      DFI = (DateTimeFormatInfo)DateTimeFormatInfo.CurrentInfo.Clone();
      DFI.DateSeparator = "-";
      DFI.TimeSeparator = ":";
      DFI.ShortDatePattern = "yyyy/MM/dd";
      DFI.ShortTimePattern = "HH:mm";
    }
  }
}

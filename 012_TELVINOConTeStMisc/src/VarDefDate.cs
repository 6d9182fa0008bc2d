/*
 * Defines a date variable on VarDef<DateTime>. It parses text with VariableHandler.ParseDateTime
 * and formats it through a static DateTimeFormatInfo built by Init. The static constructor calls
 * Init before first use. Init is public, so DFI can be rebuilt later. The one-argument constructor
 * limits values to the years 1900 to 2100.
 */
using System;
using System.Globalization;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Misc
{
    public class VarDefDate : VarDef<DateTime>
    {
        public static DateTimeFormatInfo DFI;

        public VarDefDate(string name, ValidatorDel<DateTime> val, string limiterror) :
            base(name,
                 "yyyy.mm.dd", val, limiterror,
                 (string s) => { return VariableHandler.ParseDateTime(s); }, FormatDT, FormatDT, FormatDTU)
        { }

        public VarDefDate(string name) :
            base(name,
                 "yyyy.mm.dd",
                 (DateTime dt) => { return dt >= VariableHandler.ParseDateTime("1900-01-01") && dt <= VariableHandler.ParseDateTime("2100-12-31"); },
                 Xlator.X("1900-01-01 <= ___ <= 2100-12-31"),
                 (string s) => { return VariableHandler.ParseDateTime(s); }, FormatDT, FormatDT, FormatDTU)
        { }

        public static string FormatWithDate(DateTime dt)
        {
            // The dots in the pattern are literal, so DFI's date separator does not apply. Output
            // has a four-digit year and a two-digit month and day.
            return dt.ToString("yyyy.MM.dd", DFI);
        }

        public static string FormatDT(DateTime dt)
        {
            return FormatWithDate(dt);
        }

        /// <summary>
        /// The unit argument is ignored, so this output is the same as FormatDT.
        /// </summary>
        public static string FormatDTU(DateTime dt, string unit)
        {
            return FormatWithDate(dt);
        }

        public static string GetRealTimeString(DateTime dt)
        {
            // Hour is 0–23, so this gives 24-hour "HH:mm" text with leading zeros.
            return String.Format("{0:D2}:{1:D2}", dt.Hour, dt.Minute);
        }

        public DateTime ParseAndValidateYYYYMMDD(string s)
        {
            return Validated(VariableHandler.ParseDateTimeYYYYMMDD(s));
        }

        public DateTime ParseAndValidateDDMMYYYY(string s)
        {
            return Validated(VariableHandler.ParseDateTimeDDMMYYYY(s));
        }

        public DateTime ParseAndValidateMMDDYYYY(string s)
        {
            return Validated(VariableHandler.ParseDateTimeMMDDYYYY(s));
        }

        static VarDefDate()
        {
            Init();
        }

        public static void Init()
        {
            // Clone gives a writable copy, so the changes below do not touch the current culture's
            // own format info.
            DFI = (DateTimeFormatInfo)DateTimeFormatInfo.CurrentInfo.Clone();
            DFI.DateSeparator = "-";
            DFI.TimeSeparator = ":";
            DFI.ShortDatePattern = "yyyy/MM/dd";
            DFI.ShortTimePattern = "HH:mm";
        }
    }
}

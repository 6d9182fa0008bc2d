/*
 * Describes one typed input value by name and unit, bundling a parser from text to T, a validator
 * with a Limits message, and three renderings: plain, three more digits, and with unit. Depending
 * on the constructor, formatting uses composite format strings with VariableHandler.NFI or
 * delegates. The subclasses fix T and build these pieces: fixed, exponential and general double
 * formats from a digit count, plain ints, and DateTime variants that format through their own
 * static DateTimeFormatInfo set up in Init.
 */
using System;


namespace TELVINO.ConTeSt.MiscNoSer
{
    public class VarDef<T>
    {
        /// <summary>
        /// Returns true for allowed values. The bool Parse and the ParseAndValidate methods call
        /// it; the single-argument Parse does not.
        /// </summary>
        private ValidatorDel<T> theValidator;
        private ParseDel<T> theParser;

        private FormatStringDel<T> theFormater;
        private FormatStringDel<T> theFormater3MoreDigits;
        private FormatStringWithUnitDel<T> theFormaterWithUnit;

        /// <summary>
        /// Composite patterns used when the matching delegate is null. {0} receives the value, and
        /// for theFormatWithUnit {1} receives Unit.
        /// </summary>
        private string theFormat;
        private string theFormat3MoreDigits;
        private string theFormatWithUnit;



        public string Name { get; private set; }
        public string NameAndUnit { get { return string.Format("{0} ({1})", Name, Unit); } }
        public string Unit { get; private set; }
        /// <summary>
        /// Fixed prefix followed by the caller's limiterror. This is the message thrown when
        /// validation fails.
        /// </summary>
        public string Limits { get; private set; }

        /// <summary>
        /// With this constructor the formatter delegates stay null, so the Format methods fall back
        /// to string.Format with these patterns.
        /// </summary>
        public VarDef(string name, string unit, ValidatorDel<T> val, string limiterror, ParseDel<T> parse, string f, string f3, string fu)
        {
            Name = name;
            Unit = unit;
            theValidator = val;
            Limits = Xlator.XI("c878c212-7b6c-4665-b168-c152655e569a", "Giltig inom: ") + limiterror;
            theFormat = f;
            theFormat3MoreDigits = f3;
            theFormatWithUnit = fu;            
            theParser = parse;
        }

        /// <summary>
        /// With this constructor the format strings stay null, and the Format methods call these
        /// delegates instead.
        /// </summary>
        public VarDef(string name, string unit, ValidatorDel<T> val, string limiterror, ParseDel<T> parse, FormatStringDel<T> f, FormatStringDel<T> f3, FormatStringWithUnitDel<T> fu)
        {
            Name = name;
            Unit = unit;
            theValidator = val;
            Limits = Xlator.XI("5c5c19b3-fd90-4165-9ac3-08a895a4d080", "Giltig inom: ") + limiterror;
            theFormater = f;
            theFormater3MoreDigits = f3;
            theFormaterWithUnit = fu;          
            theParser = parse;
        }

        /// <summary>
        /// Parses without validating, so an out-of-range value is returned as is. Any parser
        /// exception becomes a RecoverableException that carries the original exception along.
        /// </summary>
        public T Parse(string str)
        {
            try
            {
                return theParser(str);
            }
            catch (Exception e)
            {
                throw new RecoverableException(Xlator.XI("c28c2164-1ac3-4721-a8fd-2f4fb3a442fa", "Ogiltiga tecken"), e);
            }
        }

        /// <summary>
        /// Does not throw. On a parse failure or a rejected value it returns false, and v is
        /// written only on success, so a default passed in survives failure.
        /// </summary>
        public bool Parse(string str, ref T v)
        {
            T vd;

            try
            {
                vd = theParser(str);
            }
            catch (Exception)
            {
                return false;
            }

            if (!theValidator(vd)) { return false; }

            v = vd;
            return true;
        }

        /// <summary>
        /// Parser errors and validator rejections both surface as RecoverableException. A rejection
        /// uses the Limits text as its message.
        /// </summary>
        public T ParseAndValidate(string str)
        {
            T vd;
            try
            {
                vd = theParser(str);
            }
            catch (Exception e)
            {
                throw new RecoverableException(Xlator.XI("db163dfd-cb27-4da5-af7b-789f7e1ccdc0", "Ogiltiga tecken"), e);
            }
            if (!theValidator(vd))
            {
                throw new RecoverableException(Limits);
            }
            return vd;
        }


        /// <summary>
        /// Same as ParseAndValidate, but both messages start with Name and ": ". For a variable
        /// named Length, a rejected value throws "Length: " followed by Limits.
        /// </summary>
        public T ParseAndValidateFullMsg(string str)
        {
            T vd;
            try
            {
                vd = theParser(str);
            }
            catch (Exception e)
            {
                throw new RecoverableException(Name + ": " + Xlator.XI("60205f97-815e-4bf7-a04b-21c0359b4888", "Ogiltiga tecken"), e);
            }
            if (!theValidator(vd))
            {
                throw new RecoverableException(Name + ": " + Limits);
            }
            return vd;
        }

        /// <summary>
        /// Same as the overload above, with altname in place of Name in the message prefix.
        /// </summary>
        public T ParseAndValidateFullMsg(string str, string altname)
        {
            T vd;
            try
            {
                vd = theParser(str);
            }
            catch (Exception e)
            {
                throw new RecoverableException(altname + ": " + Xlator.XI("b4737b0a-9ee7-480e-afb4-d751a88d0479", "Ogiltiga tecken"), e);
            }
            if (!theValidator(vd))
            {
                throw new RecoverableException(altname +": " + Limits);
            }
            return vd;
        }

        /// <summary>
        /// With VarDefD and dec = 2, the pattern "{0:F2}" turns 3.14159 into 3.14, formatted with
        /// VariableHandler.NFI as provider.
        /// </summary>
        public string Format(T variable)
        {
            if (theFormater == null)
            {
                return string.Format(VariableHandler.NFI, theFormat, variable);
            }
            else
            {
                return theFormater(variable);
            }
        }

        

        /// <summary>
        /// For the same VarDefD the pattern is "{0:F5}", which shows 3.14159.
        /// </summary>
        public string Format3MoreDigits(T variable)
        {
            if (theFormater3MoreDigits == null)
            {
                return string.Format(VariableHandler.NFI, theFormat3MoreDigits, variable);
            }
            else
            {
                return theFormater3MoreDigits(variable);
            }
        }

        /// <summary>
        /// The value fills {0} and Unit fills {1}. With VarDefD, dec = 2 and unit mm, 3.14159
        /// becomes "3.14 (mm)".
        /// </summary>
        public string FormatWithUnit(T variable)
        {
            if (theFormater == null)
            {
                return string.Format(VariableHandler.NFI, theFormatWithUnit, variable, Unit);
            }
            else
            {
                return theFormaterWithUnit(variable, Unit);
            }
        }

    }

    /// <summary>
    /// A double shown with dec fixed decimals, and MaxDec records dec. The patterns are built here,
    /// so dec = 3 gives "{0:F3}", "{0:F6}" and "{0:F3} ({1})".
    /// </summary>
    public class VarDefD : VarDef<double>
    {
        public int MaxDec { get; protected set; }
       

        public VarDefD(string name, string unit, ValidatorDel<double> val, string limiterror, int dec) :
            base(name, unit, val, limiterror,
              s => VariableHandler.ParseDouble(s, dec),
              "{0:F" + dec + "}",
              "{0:F" + (dec + 3) + "}",
              "{0:F" + dec + "} ({1})")
        {
            MaxDec = dec;
        }

        /// <summary>
        /// Same patterns as above, but the parser receives invprec instead of dec. dec still
        /// decides the displayed decimals.
        /// </summary>
        public VarDefD(string name, string unit, ValidatorDel<double> val, string limiterror, int dec, double invprec) :
            base(name, unit, val, limiterror,
              s => VariableHandler.ParseDouble(s, invprec),
              "{0:F" + dec + "}",
              "{0:F" + (dec + 3) + "}",
              "{0:F" + dec + "} ({1})")
        {
            MaxDec = dec;
        }

        /// <summary>
        /// Lets subclasses supply their own parser and patterns. It does not set MaxDec, so each
        /// subclass constructor assigns it.
        /// </summary>
        protected VarDefD(string name, string unit, ValidatorDel<double> val, string limiterror, ParseDel<double> parse, string f, string f3, string fu) : base(name, unit, val, limiterror, parse, f, f3, fu)
        {
        }
    }

    /// <summary>
    /// Exponential notation with dec digits after the mantissa's decimal point. dec = 2 formats
    /// 1234.5 as 1.23e+003, with the separator per NFI.
    /// </summary>
    public class VarDefDE : VarDefD
    {
        public VarDefDE(string name, string unit, ValidatorDel<double> val, string limiterror, int dec) : 
            base(name, unit, val, limiterror, 
                s => VariableHandler.ParseDouble(s, dec),
                "{0:e" + dec + "}",
                "{0:e" + (dec +3) + "}", 
                "{0:e" + dec + "} ({1})")
        {
            MaxDec = dec;
        }

        public VarDefDE(string name, string unit, ValidatorDel<double> val, string limiterror, int dec, double invprec) :
            base(name, unit, val, limiterror,
                s => VariableHandler.ParseDouble(s, invprec),
                "{0:e" + dec + "}",
                "{0:e" + (dec + 3) + "}",
                "{0:e" + dec + "} ({1})")
        {
            MaxDec = dec;
        }
    }

    /// <summary>
    /// For "g" the number counts significant digits, not decimals. dec = 3 shows 0.012345 as 0.0123
    /// and 1234.5 as 1.23e+03, while the longer pattern allows three more digits.
    /// </summary>
    public class VarDefDG : VarDefD
    {
        public VarDefDG(string name, string unit, ValidatorDel<double> val, string limiterror, int dec) :
                base(name, unit, val, limiterror,
                    s => VariableHandler.ParseDouble(s, dec),
                    "{0:g" + dec + "}",
                    "{0:g" + (dec + 3) + "}",
                    "{0:g" + dec + "} ({1})")
        {
            MaxDec = dec;
        }

        public VarDefDG(string name, string unit, ValidatorDel<double> val, string limiterror, int dec, double invprec) :
            base(name, unit, val, limiterror,
                s => VariableHandler.ParseDouble(s, invprec),
                "{0:g" + dec + "}",
                "{0:g" + (dec + 3) + "}",
                "{0:g" + dec + "} ({1})")
        {
            MaxDec = dec;
        }
    }

    /// <summary>
    /// An integer with no unit: all three patterns place the value alone, and the unit form appends
    /// Unit in brackets.
    /// </summary>
    public class VarDefI : VarDef<int>
    {
        public VarDefI(string name, string unit, ValidatorDel<int> val, string limiterror) :
                base(name, unit, val, limiterror,
                    s => VariableHandler.ParseInt(s),
                    "{0}",
                    "{0}",
                    "{0} ({1})")
        { }
    }


    /// <summary>
    /// A DateTime with an empty unit. Every delegate renders through the static DFI and ignores the
    /// unit.
    /// </summary>
    public class VarDefDT : VarDef<DateTime>
    {
        /// <summary>
        /// Shared writable format info built by Init. Changing it affects all VarDefDT formatting.
        /// </summary>
        public static System.Globalization.DateTimeFormatInfo DFI;
        private static string[] WeekDayNames;
        /// <summary>
        /// A copy of the validator, because the base class's field is private. ValidateDT needs it
        /// for the order-specific parse methods.
        /// </summary>
        private ValidatorDel<DateTime> theDTValidator;



        public VarDefDT(string name, ValidatorDel<DateTime> val, string limiterror) :
            base(name, "", val, limiterror,
                s => VariableHandler.ParseDateTime(s),
                FormatDT,
                FormatDT,
                FormatDTU)
        { theDTValidator = val; }

        /// <summary>
        /// The default validator accepts a fixed range whose bound strings are parsed by
        /// VariableHandler.ParseDateTime on each call. The same range is duplicated into
        /// theDTValidator.
        /// </summary>
        public VarDefDT(string name) :
                base(name, "", dt => (dt >= VariableHandler.ParseDateTime("1900-01-01 00.00") && dt <= VariableHandler.ParseDateTime("2100-12-31 23.59")),
                    Xlator.XI("6ea4b242-a242-4dee-b14f-15587993eaa6", "1900-01-01 00.00 <= ___ <= 2100-12-31 23.59"),
                    s => VariableHandler.ParseDateTime(s),
                    FormatDT,
                    FormatDT,
                    FormatDTU)
        { theDTValidator = dt => (dt >= VariableHandler.ParseDateTime("1900-01-01 00.00") && dt <= VariableHandler.ParseDateTime("2100-12-31 23.59")); }


        /// <summary>
        /// Literal dots separate every field here, not DFI's separators, and ff adds hundredths of
        /// a second.
        /// </summary>
        public static string FormatWithSecondFraction(DateTime dt)
        {
            return dt.ToString("yyyy.MM.dd HH.mm.ss.ff", DFI);
        }

        public static string FormatWithMinutes(DateTime dt)
        {
            return dt.ToString("yyyy.MM.dd HH.mm", DFI);
        }

        /// <summary>
        /// ToString with only a provider uses the "G" pattern: DFI.ShortDatePattern, whose '/'
        /// becomes '-', followed by the LongTimePattern kept from the cloned culture.
        /// </summary>
        public static string FormatDT(DateTime dt)
        {
            return dt.ToString(DFI);
        }

        public static string FormatDTU(DateTime dt, string unit)
        {
            return dt.ToString(DFI);
        }



        /// <summary>
        /// A 24-hour time with two-digit fields, so hour 9, minute 5 gives "09:05".
        /// </summary>
        public static string GetRealTimeString(DateTime dt)
        {
            return String.Format("{0:D2}:{1:D2}", dt.Hour, dt.Minute);
        }

        /// <summary>
        /// WeekDayNames is indexed by DayOfWeek, where Sunday is 0, so Init's array must start with
        /// Sunday. Day and month are unpadded, so day 5 of month 3 ends in "5/3".
        /// </summary>
        public static string GetRealDateString(DateTime dt)
        {
            return String.Format("{0} {1}/{2}", WeekDayNames[(int)dt.DayOfWeek], dt.Day, dt.Month);
        }


        /// <summary>
        /// Each of these parses with the order-specific VariableHandler method, then applies the
        /// constructor's validator and throws RecoverableException with Limits on rejection.
        /// </summary>
        public DateTime ParseAndValidateYYYYMMDD(string s)
        {
            return ValidateDT(VariableHandler.ParseDateTimeYYYYMMDD(s));
        }
        public DateTime ParseAndValidateDDMMYYYY(string s)
        {
            return ValidateDT(VariableHandler.ParseDateTimeDDMMYYYY(s));
        }
        public DateTime ParseAndValidateMMDDYYYY(string s)
        {
            return ValidateDT(VariableHandler.ParseDateTimeMMDDYYYY(s));
        }

        private DateTime ValidateDT(DateTime dt)
        {
            if (!theDTValidator(dt))
            {
                throw new RecoverableException(Limits);
            }
            return dt;
        }

        /// <summary>
        /// Runs Init before the type is first used, so DFI and WeekDayNames exist before the static
        /// formatters touch them.
        /// </summary>
        static VarDefDT()
        {
            Init();
        }

        /// <summary>
        /// Calling it again rebuilds both statics from the current culture at that moment,
        /// replacing the earlier objects.
        /// </summary>
        public static void Init()
        {

            WeekDayNames = new string[] { Xlator.XI("413a298a-6071-4ef7-9dc4-6b1aa5208f7d", "Sö"), Xlator.XI("d23157ca-dd06-4752-a97f-1fb8c54a3085", "Må"), Xlator.XI("bd5547e5-d816-4837-87f4-40b1c51b8be4", "Ti"), Xlator.XI("dccd4091-5d50-4f04-afcd-09791b1bdc39", "On"), Xlator.XI("7d638465-e9d0-4610-9db8-2a9397d225db", "To"), Xlator.XI("3428bf11-0538-4977-b1e8-2ce30cbdf9e6", "Fr"), Xlator.XI("e64c42bb-e4b8-480c-a988-c780f4d94d4c", "Lö") };
            // Clone gives a writable copy, so the changes below leave the thread's culture
            // untouched.
            DFI = (System.Globalization.DateTimeFormatInfo)System.Globalization.DateTimeFormatInfo.CurrentInfo.Clone();
            DFI.DateSeparator = "-";
            DFI.TimeSeparator = ":";
            DFI.ShortDatePattern = "yyyy/MM/dd";
            DFI.ShortTimePattern = "HH:mm";
        }
    }

    /// <summary>
    /// Like VarDefDT, but its delegates always show seconds and hundredths. It keeps its own static
    /// DFI and WeekDayNames, set up by its own Init.
    /// </summary>
    public class VarDefDTSecondFraction : VarDef<DateTime>
    {
        public static System.Globalization.DateTimeFormatInfo DFI;
        private static string[] WeekDayNames;
        private ValidatorDel<DateTime> theDTValidator;



        public VarDefDTSecondFraction(string name, ValidatorDel<DateTime> val, string limiterror) :
            base(name, "", val, limiterror,
                s => VariableHandler.ParseDateTime(s),
                FormatDT,
                FormatDT,
                FormatDTU)
        { theDTValidator = val; }

        /// <summary>
        /// Same default range as VarDefDT, with the bound strings parsed again on each call.
        /// </summary>
        public VarDefDTSecondFraction(string name) :
                base(name, "", dt => (dt >= VariableHandler.ParseDateTime("1900-01-01 00.00") && dt <= VariableHandler.ParseDateTime("2100-12-31 23.59")),
                    Xlator.XI("8f97fd28-d673-4116-8f9a-2b856a7353fe", "1900-01-01 00.00 <= ___ <= 2100-12-31 23.59"),
                    s => VariableHandler.ParseDateTime(s),
                    FormatDT,
                    FormatDT,
                    FormatDTU)
        { theDTValidator = dt => (dt >= VariableHandler.ParseDateTime("1900-01-01 00.00") && dt <= VariableHandler.ParseDateTime("2100-12-31 23.59")); }


        /// <summary>
        /// In this custom pattern '/' becomes DFI.DateSeparator and ':' becomes DFI.TimeSeparator,
        /// so the output reads yyyy-MM-dd HH:mm:ss.ff.
        /// </summary>
        public static string FormatDT(DateTime dt)
        {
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


        public DateTime ParseAndValidateYYYYMMDD(string s)
        {
            return ValidateDT(VariableHandler.ParseDateTimeYYYYMMDD(s));
        }
        public DateTime ParseAndValidateDDMMYYYY(string s)
        {
            return ValidateDT(VariableHandler.ParseDateTimeDDMMYYYY(s));
        }
        public DateTime ParseAndValidateMMDDYYYY(string s)
        {
            return ValidateDT(VariableHandler.ParseDateTimeMMDDYYYY(s));
        }

        private DateTime ValidateDT(DateTime dt)
        {
            if (!theDTValidator(dt))
            {
                throw new RecoverableException(Limits);
            }
            return dt;
        }

        static VarDefDTSecondFraction()
        {
            Init();
        }

        /// <summary>
        /// Same setup as VarDefDT.Init, but it writes this class's own statics, so changing one
        /// class's DFI leaves the other alone.
        /// </summary>
        public static void Init()
        {

            WeekDayNames = new string[] { Xlator.XI("e98d4569-ecef-4723-a0ef-9a44702b130a", "Sö"), Xlator.XI("9ba0f07e-9c76-4681-ac56-ac70281bf0c7", "Må"), Xlator.XI("cc8a845d-d493-4bfa-bf67-0aa1b19948b9", "Ti"), Xlator.XI("5e929177-a6e9-4332-a186-0508ed354c98", "On"), Xlator.XI("7777ef40-d42f-47ff-b1f5-ff4fb4fc18de", "To"), Xlator.XI("9d05b15a-eaca-449b-af37-33edcd061f60", "Fr"), Xlator.XI("b800b135-7496-4ba2-8c8a-883e5329d029", "Lö") };
            DFI = (System.Globalization.DateTimeFormatInfo)System.Globalization.DateTimeFormatInfo.CurrentInfo.Clone();
            DFI.DateSeparator = "-";
            DFI.TimeSeparator = ":";
            DFI.ShortDatePattern = "yyyy/MM/dd";
            DFI.ShortTimePattern = "HH:mm";
        }
    }

}

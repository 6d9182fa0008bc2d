/*
 * Turns user-entered text into numbers, date-times and relative time spans, and builds a catalogue
 * of value definitions when the type is first used. The numeric parsers all follow the same steps:
 * trim the text, turn every comma into a dot with FilterComma2Dot, then parse with NFI, whose
 * decimal separator is '.'. As a result '3,5' and '3.5' both read as 3.5, and any failure becomes
 * a RecoverableException. The bool Parse overloads wrap those parsers and return false instead of
 * throwing. ParseRRTime tries an absolute date before a relative span. The static constructor
 * fills MonthNames3Letters and then calls Init, which creates NFI before any parser can run and
 * builds each definition from a label, a unit, a bounding predicate and a text form of that bound.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Misc
{
    /// <summary>
    /// Every member is static, so the runtime runs the static constructor before the first access
    /// to any of them. That is what ensures NFI and the definitions exist before any parse or
    /// lookup.
    /// </summary>
    public static class VariableHandler
    {
        /// <summary>
        /// Runs once, before any static member is used. The month array is filled before Init is
        /// called, so anything reached from Init already sees it.
        /// </summary>
        static VariableHandler()
        {
            // Twelve abbreviations in calendar order, with index 0 for January and index 11 for
            // December, so month number m is found at m - 1. Each entry is whatever Xlator.X
            // returns for the literal given.
            MonthNames3Letters = new string[] {
                Xlator.X("Jan"),
                Xlator.X("Feb"),
                Xlator.X("Mar"),
                Xlator.X("Apr"),
                Xlator.X("Maj"),
                Xlator.X("Jun"),
                Xlator.X("Jul"),
                Xlator.X("Aug"),
                Xlator.X("Sep"),
                Xlator.X("Okt"),
                Xlator.X("Nov"),
                Xlator.X("Dec")
            };



            // Init is public and can be called again later. Each call assigns new objects to NFI
            // and to every definition property it sets, while code that kept references to the
            // earlier objects goes on using those.
            Init();



        }


        /// <summary>
        /// A public field that is not readonly. Any caller can replace the array or overwrite
        /// single entries, and every later reader sees that change.
        /// </summary>
        public static string[] MonthNames3Letters;

        /// <summary>
        /// Set only by Init. It is a writable copy of the current culture's number format with only
        /// the decimal separator forced to '.'. Together with FilterComma2Dot, this means '.' is
        /// the single decimal mark the parsers need to accept. Other symbols, such as the negative
        /// sign and the group separator, come from the culture that was current when Init ran.
        /// </summary>
        public static NumberFormatInfo NFI { get; private set; }

        /// <summary>
        /// Replaces each ',' with '.' and leaves every other character alone, so '1,25' becomes
        /// '1.25' and '1,2,3' becomes '1.2.3'. The builder is edited in place and its length never
        /// changes.
        /// </summary>
        public static string FilterComma2Dot(string s)
        {
            StringBuilder sb = new StringBuilder(s);
            for (int i = 0; i < sb.Length; i++)
            {
                if (sb[i] == ',')
                    sb[i] = '.';
            }
            return sb.ToString();
        }

        /// <summary>
        /// Parses as ParseDouble(string) does, then rounds to dec decimal places with halves
        /// rounded away from zero. With dec 1, '1,25' gives 1.3 and '-1,25' gives -1.3, where the
        /// default to-even rounding would give 1.2 and -1.2. Math.Round accepts only 0 to 15
        /// digits, so any other dec throws inside the try and is reported as the same format error
        /// as bad text.
        /// </summary>
        public static double ParseDouble(string s, int dec)
        {
            try
            {
                // Trim runs inside the try, so null input fails there and is reported the same way
                // as unparsable text.
                return Math.Round(double.Parse(FilterComma2Dot(s.Trim()), NFI), dec, MidpointRounding.AwayFromZero);
            }
            catch (Exception)
            {
                // Whatever was thrown is replaced by this exception, and the original exception
                // and its message are not kept.
                throw new RecoverableException(Xlator.XI("65b80d54-6712-41f5-9acf-18bc5a8dbcca", "Ogiltigt format"));
            }
        }

        /// <summary>
        /// Rounds to the nearest multiple of 1 / invprec instead of to a number of decimals. The
        /// value is scaled up by invprec, rounded to a whole number with halves away from zero,
        /// then scaled back down. With invprec 4.0, '2,13' becomes 8.52, then 9, then 2.25, and
        /// '2,125' becomes 8.5, then 9, then 2.25. An invprec of 0 gives 0 / 0, which is NaN, and
        /// no exception is thrown.
        /// </summary>
        public static double ParseDouble(string s, double invprec)
        {
            try
            {
                return Math.Round(double.Parse(FilterComma2Dot(s.Trim()), NFI) * invprec, 0, MidpointRounding.AwayFromZero) / invprec;
            }
            catch (Exception)
            {
                throw new RecoverableException(Xlator.XI("0717afc3-3ae9-4298-92e8-a35c94f2d5fc", "Ogiltigt format"));
            }
        }

        /// <summary>
        /// The plain parse that Parse(ref double) and ParseRelTime rely on. double.Parse with only
        /// a format provider allows surrounding whitespace, a leading sign, a decimal point, an
        /// exponent and the culture's group separator. So '  -1,5e2 ' becomes '-1.5e2' and parses
        /// to -150.
        /// </summary>
        public static double ParseDouble(string s)
        {
            try
            {
                return double.Parse(FilterComma2Dot(s.Trim()), NFI);
            }
            catch (Exception)
            {
                throw new RecoverableException(Xlator.XI("314698cc-9975-4996-ac28-b85c9016facf", "Ogiltigt format"));
            }
        }

        /// <summary>
        /// Follows the same steps with long.Parse, whose default integer style accepts a sign and
        /// surrounding whitespace but no decimal point or exponent. '12' parses, while '12,0'
        /// (turned into '12.0') and '1e3' fail. Values outside the long range raise an overflow,
        /// which is reported as the format error.
        /// </summary>
        public static long ParseLong(string s)
        {
            try
            {
                return long.Parse(FilterComma2Dot(s.Trim()), NFI);
            }
            catch (Exception)
            {
                throw new RecoverableException(Xlator.XI("817965eb-6d60-491e-a087-cd43605fcf3d", "Ogiltigt format"));
            }
        }

        /// <summary>
        /// Works like ParseLong but is limited to the int range, so '3000000000' fails here
        /// although ParseLong accepts it.
        /// </summary>
        public static int ParseInt(string s)
        {
            try
            {
                return int.Parse(FilterComma2Dot(s.Trim()), NFI);
            }
            catch (Exception)
            {
                throw new RecoverableException(Xlator.XI("b2b26752-145f-48b8-b0e8-6f8f31916ee9", "Ogiltigt format"));
            }
        }

        /// <summary>
        /// Always year-first: it forwards to ParseDateTimeYYYYMMDD. Parse(ref DateTime) therefore
        /// only ever accepts year, month, day order.
        /// </summary>
        public static DateTime ParseDateTime(string s)
        {
            return ParseDateTimeYYYYMMDD(s);
        }

        /// <summary>
        /// Accepts a four-digit year, then month and day, separated by '.', '-' or '/'. An optional
        /// single space may follow, then a 24-hour time: hour alone, hour and minute, hour to
        /// seconds, or seconds with a two-digit fraction. Unlike the numeric parsers, the input is
        /// not trimmed.
        /// </summary>
        public static DateTime ParseDateTimeYYYYMMDD(string s)
        {
            // There are 24 patterns, 8 for each date separator. Five use '.' between time fields
            // (including date alone and hour alone) and three use ':'. 'M', 'd', 'H', 'm' and 's'
            // take one or two digits, 'yyyy' exactly four and 'ff' exactly two, so a three-digit
            // fraction or a two-digit year matches no pattern.
            string[] formats = new string[] {
                "yyyy.M.d H.m.s.ff", "yyyy.M.d H.m.s", "yyyy.M.d H.m", "yyyy.M.d H", "yyyy.M.d",
                "yyyy.M.d H:m:s.ff", "yyyy.M.d H:m:s", "yyyy.M.d H:m",
                "yyyy-M-d H.m.s.ff", "yyyy-M-d H.m.s", "yyyy-M-d H.m", "yyyy-M-d H", "yyyy-M-d",
                "yyyy-M-d H:m:s.ff", "yyyy-M-d H:m:s", "yyyy-M-d H:m",
                "yyyy/M/d H.m.s.ff", "yyyy/M/d H.m.s", "yyyy/M/d H.m", "yyyy/M/d H", "yyyy/M/d",
                "yyyy/M/d H:m:s.ff", "yyyy/M/d H:m:s", "yyyy/M/d H:m" };
            try
            {
                // The whole string must match one pattern. A null provider means the current
                // culture supplies the separators that '/' and ':' stand for in the patterns,
                // while '.', '-' and the space must appear literally. DateTimeStyles.None allows
                // no extra whitespace, and the result's Kind stays unspecified.
                return DateTime.ParseExact(s, formats, null, DateTimeStyles.None);
            }
            catch (Exception)
            {
                // ParseExact throws on null input as well, so null ends up here with the same
                // message as a wrong format.
                throw new RecoverableException(Xlator.XI("eeae53c8-86be-41cc-a8aa-75dc076bc648", "Ogiltigt format"));
            }
        }

        /// <summary>
        /// Day-first form with the same three separators and the same culture handling of '/' and
        /// ':'. It has 18 patterns and no fraction of a second, so the time can go no further than
        /// seconds. Digits 3 and 4 in the first two places, followed by a year, read here as the
        /// third day of the fourth month. ParseDateTimeMMDDYYYY reads the same text the other way,
        /// so the caller chooses the order by choosing the method.
        /// </summary>
        public static DateTime ParseDateTimeDDMMYYYY(string s)
        {
            string[] formats = new string[] {
                "d.M.yyyy H.m.s", "d.M.yyyy H.m", "d.M.yyyy H", "d.M.yyyy", "d.M.yyyy H:m:s", "d.M.yyyy H:m",
                "d-M-yyyy H.m.s", "d-M-yyyy H.m", "d-M-yyyy H", "d-M-yyyy", "d-M-yyyy H:m:s", "d-M-yyyy H:m",
                "d/M/yyyy H.m.s", "d/M/yyyy H.m", "d/M/yyyy H", "d/M/yyyy", "d/M/yyyy H:m:s", "d/M/yyyy H:m" };
            try
            {
                return DateTime.ParseExact(s, formats, null, DateTimeStyles.None);
            }
            catch (Exception)
            {
                throw new RecoverableException(Xlator.XI("01e58ba3-00cf-4fb3-9daf-c6b7b38abfed", "Ogiltigt format"));
            }
        }

        /// <summary>
        /// Month-first mirror of ParseDateTimeDDMMYYYY, with M and d swapped in each of its 18
        /// patterns. A first number above 12 fails here, but the day-first parser may accept it.
        /// </summary>
        public static DateTime ParseDateTimeMMDDYYYY(string s)
        {
            string[] formats = new string[] {
                "M.d.yyyy H.m.s", "M.d.yyyy H.m", "M.d.yyyy H", "M.d.yyyy", "M.d.yyyy H:m:s", "M.d.yyyy H:m",
                "M-d-yyyy H.m.s", "M-d-yyyy H.m", "M-d-yyyy H", "M-d-yyyy", "M-d-yyyy H:m:s", "M-d-yyyy H:m",
                "M/d/yyyy H.m.s", "M/d/yyyy H.m", "M/d/yyyy H", "M/d/yyyy", "M/d/yyyy H:m:s", "M/d/yyyy H:m" };
            try
            {
                return DateTime.ParseExact(s, formats, null, DateTimeStyles.None);
            }
            catch (Exception)
            {
                throw new RecoverableException(Xlator.XI("2333f6e5-7833-4a74-8889-90a3d6e9ce0c", "Ogiltigt format"));
            }
        }

        /// <summary>
        /// Returns true and sets d on success, and returns false on any failure. d is assigned only
        /// after ParseDouble returns, so after a false result it still holds the value the caller
        /// passed in, which can serve as a fallback.
        /// </summary>
        public static bool Parse(string s, ref double d)
        {
            try
            {
                d = ParseDouble(s);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Same contract as the double overload, built on ParseLong. The value passed in is left as
        /// it was when false is returned.
        /// </summary>
        public static bool Parse(string s, ref long i)
        {
            try
            {
                i = ParseLong(s);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Same contract, built on ParseInt, so text outside the int range gives false.
        /// </summary>
        public static bool Parse(string s, ref int i)
        {
            try
            {
                i = ParseInt(s);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Both bounds are exclusive: with min 0 and max 10, '1' to '9' return true, while '0' and
        /// '10' return false. i is written before the range test, so an out-of-range number is
        /// still stored in i even though false is returned. Only a parse failure leaves i
        /// unchanged.
        /// </summary>
        public static bool Parse(string s, ref int i, int min, int max)
        {
            try
            {
                i = ParseInt(s);
            }
            catch (Exception)
            {
                return false;
            }
            return min < i && i < max;
        }

        /// <summary>
        /// Year-first only, through ParseDateTime. dt keeps the value passed in when false is
        /// returned.
        /// </summary>
        public static bool Parse(string s, ref DateTime dt)
        {
            try
            {
                dt = ParseDateTime(s);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Reads an optional leading '-' followed by up to four number-unit pairs in a fixed order:
        /// years ('y' or 'å'), months ('m'), days ('d') and hours ('h' or 't'). Each number goes
        /// through ParseDouble, so fractions written with ',' or '.' work, and none may be
        /// negative. maxunit caps the largest unit: Year allows all four, Month drops years, Day
        /// drops years and months. Hours carry no maxunit check.
        /// </summary>
        public static RelTime ParseRelTime(string s, VarDefRelT.UnitEnum maxunit = VarDefRelT.UnitEnum.Year)
        {
            // Every failure inside, including the explicit throws below, lands in the final catch
            // and is replaced by one new RecoverableException, so callers get the same message
            // whatever went wrong.
            try
            {
                bool negative = false;
                string str = s.Trim();
                // Only a '-' as the first non-blank character counts. It becomes a flag passed to
                // RelTime for the whole span rather than a sign on any one number. A '-' in front
                // of a later number makes that number negative, and it is then rejected below.
                if (str.Length > 0 && str[0] == '-')
                {
                    negative = true;
                    str = str.Substring(1);
                }

                // Splits the text into parts that each end with a unit letter. The inner loop
                // scans from pos to the next of the six lowercase unit letters and takes
                // everything from pos up to and including that letter. For '1y 2m 3,5d' the parts
                // are '1y', ' 2m' and ' 3,5d'. Text after the last unit letter never becomes a
                // part.
                List<string> parts = new List<string>();
                int pos = 0;
                while (pos < str.Length)
                {
                    int end = pos;
                    while (end < str.Length)
                    {
                        char ch = str[end];
                        if (ch == 'y' || ch == 'm' || ch == 'd' || ch == 'h' || ch == 'å' || ch == 't')
                        {
                            parts.Add(str.Substring(pos, end - pos + 1));
                            break;
                        }
                        end++;
                    }
                    // When no unit letter is left, end has reached the string length, so pos moves
                    // past it and the outer loop stops.
                    pos = end + 1;
                }
                // Empty or blank input, or text without any lowercase unit letter (for example
                // '2D'), yields no parts and fails here.
                if (parts.Count == 0)
                    throw new RecoverableException(Xlator.X("Ogiltigt format"));
                // After trimming, the unit is each part's last character, and the number is what
                // remains once that one character is dropped.
                for (int k = 0; k < parts.Count; k++)
                    parts[k] = parts[k].Trim();

                double years = 0.0;
                double months = 0.0;
                double days = 0.0;
                double hours = 0.0;
                // idx walks the parts in order. Each unit block below takes the part at idx only
                // if its letter matches, so units must appear largest first and each at most once.
                int idx = 0;

                // Years are read only when maxunit is Year. A part that is just a unit letter,
                // such as 'y', leaves an empty number, which ParseDouble rejects.
                if (idx < parts.Count && (parts[idx].Last() == 'y' || parts[idx].Last() == 'å')
                    && maxunit == VarDefRelT.UnitEnum.Year)
                {
                    years = ParseDouble(parts[idx].Substring(0, parts[idx].Length - 1).Trim());
                    if (years < 0.0)
                        throw new RecoverableException(Xlator.X("Ogiltigt format"));
                    idx++;
                }
                // Months need maxunit Year or Month. With maxunit Day, a part such as '1m' is
                // skipped here and then fails the leftover check.
                if (idx < parts.Count && parts[idx].Last() == 'm'
                    && (maxunit == VarDefRelT.UnitEnum.Year || maxunit == VarDefRelT.UnitEnum.Month))
                {
                    months = ParseDouble(parts[idx].Substring(0, parts[idx].Length - 1).Trim());
                    if (months < 0.0)
                        throw new RecoverableException(Xlator.X("Ogiltigt format"));
                    idx++;
                }
                // Days are read under Year, Month or Day. Large values are not carried into a
                // higher unit here: '45d' stays as 45 days.
                if (idx < parts.Count && parts[idx].Last() == 'd'
                    && (maxunit == VarDefRelT.UnitEnum.Year || maxunit == VarDefRelT.UnitEnum.Month || maxunit == VarDefRelT.UnitEnum.Day))
                {
                    days = ParseDouble(parts[idx].Substring(0, parts[idx].Length - 1).Trim());
                    if (days < 0.0)
                        throw new RecoverableException(Xlator.X("Ogiltigt format"));
                    idx++;
                }
                // The hours block does not test maxunit, so hours are taken whatever maxunit is.
                if (idx < parts.Count && (parts[idx].Last() == 'h' || parts[idx].Last() == 't'))
                {
                    hours = ParseDouble(parts[idx].Substring(0, parts[idx].Length - 1).Trim());
                    if (hours < 0.0)
                        throw new RecoverableException(Xlator.X("Ogiltigt format"));
                    idx++;
                }
                // A leftover part means a unit was out of order, repeated or above maxunit. In '3d
                // 2m' the months block has already been passed when '2m' is reached, and in '1d
                // 2d' the second day finds no block left.
                if (idx < parts.Count)
                    throw new RecoverableException(Xlator.X("Ogiltigt format"));

                // Example: '-1y 2m 3,5d' gives years 1, months 2, days 3.5 and hours 0, with the
                // negative flag set. Units that do not appear stay at 0.
                return new RelTime(years, months, days, hours, negative);
            }
            catch (Exception)
            {
                throw new RecoverableException(Xlator.X("Ogiltigt format"));
            }
        }

        /// <summary>
        /// First tries a year-first absolute date-time, then a relative span with every unit
        /// allowed, and wraps whichever succeeds in an RRTimeGO. The two inputs cannot both match:
        /// a span needs a unit letter, while the date patterns take only digits and separators.
        /// Every exception from an attempt, including any from the RRTimeGO constructor, is
        /// swallowed, and RecoverableException is thrown only after both attempts fail.
        /// </summary>
        public static RRTimeGO ParseRRTime(string s)
        {
            try
            {
                return new RRTimeGO(ParseDateTimeYYYYMMDD(s));
            }
            catch (Exception)
            {
            }
            try
            {
                return new RRTimeGO(ParseRelTime(s, VarDefRelT.UnitEnum.Year));
            }
            catch (Exception)
            {
            }
            throw new RecoverableException(Xlator.X("Ogiltigt format"));
        }

        /// <summary>
        /// The definitions below have private setters and are assigned in Init, so only Init
        /// replaces them. Some share a label text but differ in unit, bounds or type, so the
        /// property name, not the label, tells them apart.
        /// </summary>
        public static VarDefD T { get; private set; }
        public static VarDefD Fcc { get; private set; }
        public static VarDefD teh { get; private set; }
        public static VarDefD ted { get; private set; }
        public static VarDefD TimeRelRound15min { get; private set; }
        public static VarDefD TimeRelDaysNoRound { get; private set; }
        public static VarDefD TimeRelNoRound { get; private set; }
        public static VarDefD TimeRelRound15minPos { get; private set; }
        public static VarDefD TimeRelNoRoundPos { get; private set; }
        public static VarDefI2Pos HourOfDay { get; private set; }
        public static VarDefI2Pos MinuteOfDay { get; private set; }
        public static VarDefI2Pos SecondOfDay { get; private set; }
        public static VarDefD X { get; private set; }
        public static VarDefD Y { get; private set; }
        public static VarDefD SimTime { get; private set; }
        public static VarDefRelT SimTime2 { get; private set; }
        public static VarDefD Density { get; private set; }
        public static VarDefD HeatCap { get; private set; }
        public static VarDefD CemCont { get; private set; }
        public static VarDefD te_ini { get; private set; }
        public static VarDefD te_fin { get; private set; }
        public static VarDefD te0 { get; private set; }
        public static VarDefD BetaD { get; private set; }
        public static VarDefD ThetaRef { get; private set; }
        public static VarDefD Kappa3 { get; private set; }
        public static VarDefD BetaD_ini { get; private set; }
        public static VarDefD ThetaRef_ini { get; private set; }
        public static VarDefD Kappa3_ini { get; private set; }
        public static VarDefD BetaD_set { get; private set; }
        public static VarDefD ThetaRef_set { get; private set; }
        public static VarDefD Kappa3_set { get; private set; }
        public static VarDefD BetaD_fin { get; private set; }
        public static VarDefD ThetaRef_fin { get; private set; }
        public static VarDefD Kappa3_fin { get; private set; }
        public static VarDefD TimeFresh { get; private set; }
        public static VarDefD TimeSurf { get; private set; }
        public static VarDefD Fcc_set { get; private set; }
        public static VarDefD Fcc28d { get; private set; }
        public static VarDefD N_set { get; private set; }
        public static VarDefD Ncc28d { get; private set; }
        public static VarDefD s { get; private set; }
        public static VarDefD Wu { get; private set; }
        public static VarDefD Wu_k { get; private set; }
        public static VarDefD t1 { get; private set; }
        public static VarDefD Kappa1 { get; private set; }
        public static VarDefD Lambda1 { get; private set; }
        public static VarDefD DMaxDrop28d { get; private set; }
        public static VarDefD TempD { get; private set; }
        public static VarDefD KappaTemp { get; private set; }
        public static VarDefD TimeD { get; private set; }
        public static VarDefD KappaTime { get; private set; }
        public static VarDefD Vct { get; private set; }
        public static VarDefI Dmax { get; private set; }
        public static VarDefD WindVelocity { get; private set; }
        public static VarDefD AirTemp { get; private set; }
        public static VarDefD StartTemp { get; private set; }
        public static VarDefD CastingTemp { get; private set; }
        public static VarDefD EventTimeDoubleH { get; private set; }
        public static VarDefD EventTimeDoubleD { get; private set; }
        public static VarDefRRT EventTimeRRT { get; private set; }
        public static VarDefRelT EventTimeRelT { get; private set; }
        public static VarDefD FillingHeightSpeed { get; private set; }
        public static VarDefD FillingVolumeSpeed { get; private set; }
        public static VarDefD StructureLength { get; private set; }
        public static VarDefD GeoPos { get; private set; }
        public static VarDefD Size { get; private set; }
        public static VarDefD SizeDist { get; private set; }
        public static VarDefD SizeChangeRate { get; private set; }
        public static VarDefD Percent { get; private set; }
        public static VarDefD EnergyCorrFactor { get; private set; }
        public static VarDefD CutOffTime { get; private set; }
        public static VarDefD RadiationPowerConst { get; private set; }
        public static VarDefD RadiationPowerVarying { get; private set; }
        public static VarDefD CableHeatingPower { get; private set; }
        public static VarDefI CableHeatingCount { get; private set; }
        public static VarDefI PipeCoolingCount { get; private set; }
        public static VarDefI PipeCoolingVertexCount { get; private set; }
        public static VarDefD PipeCoolingT { get; private set; }
        public static VarDefD PipeCoolingRadius { get; private set; }
        public static VarDefD SamplePointDepth { get; private set; }
        public static VarDefD SamplePointRelPos { get; private set; }
        public static VarDefD SamplePointWeight { get; private set; }
        public static VarDefD FccGlatt { get; private set; }
        public static VarDefDT RealTimePoint { get; private set; }
        public static VarDefDTSecondFraction RealTimePointSecondFraction { get; private set; }
        public static VarDefDT StartTimePoint { get; private set; }
        public static VarDefD HTC { get; private set; }
        public static VarDefD Thickness { get; private set; }
        public static VarDefD HeatCond { get; private set; }
        public static VarDefD HydrationHeat { get; private set; }
        public static VarDefD DiagViewMinHeight { get; private set; }
        public static VarDefD DiagViewWidth { get; private set; }
        public static VarDefD DiagViewHeight { get; private set; }
        public static VarDefI PageNumber { get; private set; }
        public static VarDefD PageSize { get; private set; }
        public static VarDefD PageMargin { get; private set; }
        public static VarDefI GeneralInteger { get; private set; }
        public static VarDefD PicSizeCm { get; private set; }
        public static VarDefI PicSizePix { get; private set; }
        public static VarDefD PosUm { get; private set; }
        public static VarDefD ForcekN { get; private set; }
        public static VarDefD CrossSectionArea { get; private set; }
        public static VarDefD MeasuringLength { get; private set; }
        public static VarDefD Fct { get; private set; }
        public static VarDefD Emodulus { get; private set; }
        public static VarDefD Eref { get; private set; }
        public static VarDefD Ne { get; private set; }
        public static VarDefD Se { get; private set; }
        public static VarDefD Deltat0 { get; private set; }
        public static VarDefD Deltat1 { get; private set; }
        public static VarDefD AValue { get; private set; }
        public static VarDefD Compliance { get; private set; }
        public static VarDefD AMin { get; private set; }
        public static VarDefD AMax { get; private set; }
        public static VarDefD TimeA { get; private set; }
        public static VarDefD Na { get; private set; }
        public static VarDefD TimeSHR1 { get; private set; }
        public static VarDefD ThetaSHR { get; private set; }
        public static VarDefD EthaSH { get; private set; }
        public static VarDefD EpsSUu { get; private set; }
        public static VarDefDE EpsSU { get; private set; }
        public static VarDefD AlfaHu { get; private set; }
        public static VarDefD AlfaCu { get; private set; }
        public static VarDefDE AlfaH { get; private set; }
        public static VarDefDE AlfaC { get; private set; }
        public static VarDefD StrainU { get; private set; }
        public static VarDefD TDiff { get; private set; }
        public static VarDefD Weight { get; private set; }
        public static VarDefD Deltat2 { get; private set; }
        public static VarDefD DeltaAge0 { get; private set; }
        public static VarDefD t0_age { get; private set; }
        public static VarDefD FirstLoadDuration { get; private set; }
        public static VarDefI NumberOfAges { get; private set; }
        public static VarDefI IntervalsPerAgeDecade { get; private set; }
        public static VarDefI NumberOfLoadDecades { get; private set; }
        public static VarDefI IntervalsPerLoadDecade { get; private set; }
        public static VarDefDG Relaxation { get; private set; }
        public static VarDefDG Age { get; private set; }
        public static VarDefDG Tau { get; private set; }
        public static VarDefDG LoadDuration { get; private set; }
        public static VarDefD AlfaCT { get; private set; }
        public static VarDefD RhoT { get; private set; }
        public static VarDefD RhoFi { get; private set; }
        public static VarDefD Beta1 { get; private set; }
        public static VarDefD Fct28d { get; private set; }
        public static VarDefD Stress { get; private set; }
        public static VarDefD TimeZero { get; private set; }
        public static VarDefD AdjRelaxFactor { get; private set; }
        public static VarDefD StopAge { get; private set; }
        public static VarDefD CoolingCoefficient { get; private set; }
        public static VarDefD RH { get; private set; }
        public static VarDefD StartRH { get; private set; }
        public static VarDefD StartClimateDelayDays { get; private set; }
        public static VarDefRRT TightHouseStartTime { get; private set; }
        public static VarDefRRT DryingStartTime { get; private set; }
        public static VarDefRRT IndoorStartTime { get; private set; }
        public static VarDefD VCDiff { get; private set; }
        public static VarDefD ZMoist { get; private set; }
        public static VarDefD VC { get; private set; }
        public static VarDefD VP { get; private set; }
        public static VarDefD We { get; private set; }
        public static VarDefD Wn { get; private set; }
        public static VarDefD DepthPercent { get; private set; }
        public static VarDefD DepthMillimeter { get; private set; }
        public static VarDefD RainAmountPerMonth { get; private set; }
        public static VarDefD RainDaysPerMonth { get; private set; }
        public static VarDefD ClimDiffT { get; private set; }
        public static VarDefD ClimDiffRH { get; private set; }
        public static VarDefD ClimDiffRA { get; private set; }
        public static VarDefD ClimDiffRD { get; private set; }
        public static VarDefD LengthCoAlongCutLine { get; private set; }
        public static VarDefD SafetyMarginRH { get; private set; }
        public static VarDefD WaterAmount { get; private set; }
        public static VarDefD DryContentsPercent { get; private set; }
        public static VarDefD UsageAreaPerLiter { get; private set; }
        public static VarDefD MulFactor { get; private set; }
        public static VarDefDE SorpMatrixCompPerkgC { get; private set; }
        public static VarDefDE SorpMatrixCompPerm3 { get; private set; }
        public static VarDefDE TranspMatrixComp { get; private set; }
        public static VarDefI SorpTranspMatrixSize { get; private set; }
        public static VarDefDE MeniscusCurvature { get; private set; }
        public static VarDefD StartRF { get; private set; }
        public static VarDefD FactAdj { get; private set; }
        public static VarDefD FactSat { get; private set; }
        public static VarDefD KappaSat { get; private set; }
        public static VarDefD Krnc { get; private set; }
        public static VarDefD FactSpeed { get; private set; }
        public static VarDefD KappaSpeed { get; private set; }
        public static VarDefD FactStart { get; private set; }
        public static VarDefD TauStart { get; private set; }
        public static VarDefD AlfaMax { get; private set; }
        public static VarDefD TimeStopAlfa { get; private set; }
        public static VarDefD WnMax { get; private set; }
        public static VarDefD QnMax { get; private set; }
        public static VarDefD KappaQn { get; private set; }
        public static VarDefD QMax { get; private set; }
        public static VarDefD KappaQ { get; private set; }
        public static VarDefD FactFcc { get; private set; }
        public static VarDefD KappaFcc { get; private set; }
        public static VarDefD FactFccn { get; private set; }
        public static VarDefD KappaFccn { get; private set; }
        public static VarDefD Fcc28DFactor { get; private set; }
        public static VarDefD Fcc28DFactorn { get; private set; }
        public static VarDefD Epsilon { get; private set; }
        public static VarDefDE MoistTransp { get; private set; }
        public static VarDefD CO2Equ { get; private set; }
        public static VarDefDate GeneralDate { get; private set; }
        public static VarDefDate ValidFromDate { get; private set; }
        public static VarDefDate ValidToDate { get; private set; }
        public static VarDefD RestraintFactor { get; private set; }
        public static VarDefD InnerLoadFactor { get; private set; }
        public static VarDefD PoissonsRatio { get; private set; }
        public static VarDefD ThetaTemp { get; private set; }
        public static VarDefDG RetardationTime { get; private set; }
        public static VarDefD EthaSHR { get; private set; }
        public static VarDefDE EpsSHRTOT { get; private set; }
        public static VarDefI NumberOfRetardationTimes { get; private set; }
        public static VarDefI NumberOfRetardationTimesElast { get; private set; }
        public static VarDefD EmodulusRelax { get; private set; }
        public static VarDefD ResStress { get; private set; }
        public static VarDefD ResStressRatio { get; private set; }
        public static VarDefD ResStrain { get; private set; }
        public static VarDefD ResStrainRatio { get; private set; }
        public static VarDefD ResEffectiveEmodulus { get; private set; }
        public static VarDefD ResTensileStrength { get; private set; }
        public static VarDefD CrackSafety { get; private set; }
        public static VarDefD JointWidth { get; private set; }
        public static VarDefD SpanFromJoint { get; private set; }

        /// <summary>
        /// Fills the shared state in a fixed order: VarDefDT.Init first, then NFI, then the
        /// definitions. When Init is reached from the static constructor, no other member of this
        /// class can run before it finishes.
        /// </summary>
        public static void Init()
        {

            // Runs before StartTimePoint, RealTimePoint and RealTimePointSecondFraction are built
            // further down, so whatever it prepares is in place when those are constructed.
            VarDefDT.Init();


            // CurrentInfo can be read-only, and setting a property on a read-only NumberFormatInfo
            // throws, so a clone is edited instead. The culture is sampled at this moment, and a
            // later culture change has no effect on parsing until Init runs again.
            NFI = (NumberFormatInfo)NumberFormatInfo.CurrentInfo.Clone();
            NFI.NumberDecimalSeparator = ".";
            T = new VarDefD(Xlator.XI("c694adf3-1959-4350-918c-1ae46f7eef14", "Temperatur"), "°C",
                delegate (double d) { return -100.0 < d && d < 200.0; }, "-100.0 < ___ < 200.0", 1);
            // Each predicate is a range check on the value, and the text after it shows a bound
            // with ___ in the value's place. Whether the predicate uses '<' or '<=' decides if an
            // end point passes: here 0 is accepted and 2000 is not.
            Fcc = new VarDefD(Xlator.XI("8826d857-8eaf-42e4-8c28-a8080f8520de", "Tryckhållfasthet"), "MPa",
                delegate (double d) { return 0.0 <= d && d < 2000.0; }, "0.0 <= ___ < 2000.0", 1);
            // teh and ted share a label and the bounds 0 up to but not including 200000, but carry
            // the units 'h' and 'd', so the same number stands for a span 24 times longer in ted.
            teh = new VarDefD(Xlator.XI("ef59951a-26a0-4692-989c-a03fba2888cd", "Mognadsålder"), "h",
                delegate (double d) { return 0 <= d && d < 200000.0; }, "0.0 <= ___ < 200000.0", 2);
            ted = new VarDefD(Xlator.XI("7fdf54e0-8e2d-42b3-94b4-9d51d0e15781", "Mognadsålder"), "d",
                delegate (double d) { return 0 <= d && d < 200000.0; }, "0.0 <= ___ < 200000.0", 2);
            // TimeRelRound15min differs from TimeRelNoRound only by the extra 4.0 argument. Both
            // accept values strictly between -10000 and 200000.
            TimeRelRound15min = new VarDefD(Xlator.XI("8337cabf-c4dc-4809-bf4c-ed85e7f77ee3", "Relativ tid"), "h",
                delegate (double d) { return -10000.0 < d && d < 200000.0; }, "-10000.00 < ___ < 200000.00", 2, 4.0);
            TimeRelNoRound = new VarDefD(Xlator.XI("5f484510-2ca8-48ee-ad27-c4cbad909346", "Relativ tid"), "h",
                delegate (double d) { return -10000.0 < d && d < 200000.0; }, "-10000.00 < ___ < 200000.00", 2);
            TimeRelDaysNoRound = new VarDefD(Xlator.X("Relativ tid"), "d",
                delegate (double d) { return -10000.0 < d && d < 200000.0; }, "-10000.000 < ___ < 200000.000", 3);
            // The two Pos variants accept 0 and any larger value, with no upper limit.
            // TimeRelRound15minPos again differs from TimeRelNoRoundPos only by the trailing 4.0.
            TimeRelNoRoundPos = new VarDefD(Xlator.X("Relativ tid"), "h",
                delegate (double d) { return 0.0 <= d; }, "0.00 < ___ ", 2);
            TimeRelRound15minPos = new VarDefD(Xlator.X("Relativ tid"), "h",
                delegate (double d) { return 0.0 <= d; }, "0.00 < ___ ", 2, 4.0);
            // Time-of-day fields with inclusive bounds: hours 0 to 23, minutes and seconds 0 to
            // 59. Comparing the int with 0.0 promotes it to double and gives the same result as
            // comparing with 0.
            HourOfDay = new VarDefI2Pos(Xlator.X("Timme"), "h",
                delegate (int d) { return (0.0 <= d && d <= 23); }, "0 <= ___ <= 23");
            MinuteOfDay = new VarDefI2Pos(Xlator.X("Minut"), "m",
                delegate (int d) { return (0.0 <= d && d <= 59); }, "0 <= ___ <= 59");
            SecondOfDay = new VarDefI2Pos(Xlator.X("Sekund"), "s",
                delegate (int d) { return (0.0 <= d && d <= 59); }, "0 <= ___ <= 59");
            X = new VarDefD(Xlator.XI("57663156-9ce8-4253-93ae-b94eb5fa83bf", "X"), "m", delegate (double d) { return true; }, "", 3);
            Y = new VarDefD(Xlator.XI("e0dc2c06-841e-4261-8708-c06a6a79e61b", "Y"), "m", delegate (double d) { return true; }, "", 3);
            // SimTime takes a plain number of days strictly between 0 and 10000. SimTime2 below
            // takes a RelTime whose TotalDays must lie in the same open interval.
            SimTime = new VarDefD(Xlator.XI("f9396186-4f29-489d-8757-bbde685103cd", "Simuleringslängd"), "d",
                delegate (double d) { return 0.0 < d && d < 10000.0; }, "0 < ___ < 10000", 0);
            SimTime2 = new VarDefRelT(Xlator.X("Simuleringslängd"), delegate (RelTime d)
            {
                return 0.0 < d.TotalDays && d.TotalDays < 10000.0;
            },
                "0 < ___ < 10000d", VarDefRelT.UnitEnum.Year);
            Density = new VarDefD(Xlator.XI("b00d7ba5-7138-4314-909a-bc467d263565", "Densitet"), "kg/m³",
                delegate (double d) { return 1.0 <= d && d <= 100000.0; }, "1.0 <= ___ <= 100000.0", 1);
            HeatCap = new VarDefD(Xlator.XI("46a3bf68-f10e-476d-81f3-cd508e80e70c", "Värmekapacitivitet"), "J/(K·kg)",
                delegate (double d) { return 1.0 <= d && d <= 10000.0; }, "1.0 <= ___ <= 10000.0", 1);
            CemCont = new VarDefD(Xlator.X("Bindemedelshalt"), "kg/m³",
                delegate (double d) { return 100 <= d && d <= 2000.0; }, "100.0 <= ___ <= 2000.0", 1);
            // te_ini and te_fin accept 0 up to but not including 200000. te0 instead allows -10 to
            // 10 inclusive, so it is the only one of the three that can be negative.
            te_ini = new VarDefD(Xlator.XI("47b1562d-11f3-4908-a6c6-da90db16c3e6", "te_ini"), "h",
                delegate (double d) { return 0.0 <= d && d < 200000.0; }, "0.0 <= ___ < 200000.0", 1);
            te_fin = new VarDefD(Xlator.XI("a775bf75-8668-4552-8541-8e9763aa28dc", "te_fin"), "h",
                delegate (double d) { return 0.0 <= d && d < 200000.0; }, "0.0 <= ___ < 200000.0", 1);
            te0 = new VarDefD(Xlator.XI("b0d527b8-51e5-488e-9ca0-38db9acc7993", "te0"), "h",
                delegate (double d) { return -10 <= d && d <= 10.0; }, "-10.0 <= ___ <= 10.0", 1);
            BetaD = new VarDefD(Xlator.XI("b73ed7dc-dda7-45a0-89da-37ca9c731509", "BetaD"), "-",
                delegate (double d) { return 0.5 <= d && d <= 2.0; }, "0.5 <= ___ <= 2.0", 1);
            ThetaRef = new VarDefD(Xlator.XI("5b2d0a4c-5822-4dec-9244-d04d96728a1a", "ThetaRef"), "K",
                delegate (double d) { return 1000.0 <= d && d <= 10000.0; }, "1000.0 <= ___ <= 10000.0", 0);
            Kappa3 = new VarDefD(Xlator.XI("4d748fc7-7faf-456c-9927-3a12c0d771fd", "Kappa3"), "-",
                delegate (double d) { return 0.1 <= d && d <= 0.9; }, "0.1 <= ___ <= 0.9", 3);

            // The _ini, _set and _fin copies of BetaD, ThetaRef and Kappa3 repeat the plain
            // definitions' units and inclusive bounds: 0.5 to 2.0, 1000 to 10000 and 0.1 to 0.9. A
            // change to one of these ranges must be repeated in all four places to keep them
            // equal.
            BetaD_ini = new VarDefD(Xlator.XI("4e706d36-8e04-4f2a-b52f-417047c3c901", "BetaD_ini"), "-",
                delegate (double d) { return 0.5 <= d && d <= 2.0; }, "0.5 <= ___ <= 2.0", 1);
            ThetaRef_ini = new VarDefD(Xlator.XI("5a56c127-ad14-47a4-a993-8cf09c550475", "ThetaRef_ini"), "K",
                delegate (double d) { return 1000.0 <= d && d <= 10000.0; }, "1000.0 <= ___ <= 10000.0", 0);
            Kappa3_ini = new VarDefD(Xlator.XI("0646e3af-a0d1-4082-8e64-bec304712a9f", "Kappa3_ini"), "-",
                delegate (double d) { return 0.1 <= d && d <= 0.9; }, "0.1 <= ___ <= 0.9", 3);
            BetaD_set = new VarDefD(Xlator.XI("d5099be1-a665-4fd1-b832-561eebaa6dd6", "BetaD_set"), "-",
                delegate (double d) { return 0.5 <= d && d <= 2.0; }, "0.5 <= ___ <= 2.0", 1);
            ThetaRef_set = new VarDefD(Xlator.XI("c8549e8f-6110-40f1-b383-2d668994c4ce", "ThetaRef_set"), "K",
                delegate (double d) { return 1000.0 <= d && d <= 10000.0; }, "1000.0 <= ___ <= 10000.0", 0);
            Kappa3_set = new VarDefD(Xlator.XI("33a63710-9714-4910-b3c5-e87ebc07596c", "Kappa3_set"), "-",
                delegate (double d) { return 0.1 <= d && d <= 0.9; }, "0.1 <= ___ <= 0.9", 3);
            BetaD_fin = new VarDefD(Xlator.XI("f16fc984-6e81-4b33-af26-ac492d8b07e9", "BetaD_fin"), "-",
                delegate (double d) { return 0.5 <= d && d <= 2.0; }, "0.5 <= ___ <= 2.0", 1);
            ThetaRef_fin = new VarDefD(Xlator.XI("b650809d-bec1-4596-9ee5-6327723097c7", "ThetaRef_fin"), "K",
                delegate (double d) { return 1000.0 <= d && d <= 10000.0; }, "1000.0 <= ___ <= 10000.0", 0);
            Kappa3_fin = new VarDefD(Xlator.XI("158d7663-a5bb-4ac7-ad62-a943c2df86c4", "Kappa3_fin"), "-",
                delegate (double d) { return 0.1 <= d && d <= 0.9; }, "0.1 <= ___ <= 0.9", 3);
            TimeFresh = new VarDefD(Xlator.XI("059d7b91-ad3d-49c4-8dfa-66097e6658a0", "TimeFresh"), "h",
                delegate (double d) { return 0.0 < d && d < 100.0; }, "0.0 < ___ < 100.0", 1);
            TimeSurf = new VarDefD(Xlator.XI("831aff1f-b677-47f3-802a-85f81e92cabe", "TimeSurf"), "h",
                delegate (double d) { return 0.0 < d && d < 100.0; }, "0.0 < ___ < 100.0", 1);
            // Fcc_set allows only values above 0 and at most 2.0, much narrower than Fcc's 0 up to
            // 2000.
            Fcc_set = new VarDefD(Xlator.XI("3032032b-5321-4809-ad74-37510fb5c7bc", "Fcc_set"), "MPa",
                delegate (double d) { return 0.0 < d && d <= 2.0; }, "0.0 < ___ <= 2.0", 1);
            Fcc28d = new VarDefD(Xlator.XI("5eb21532-2555-4c15-b015-3b0a4d8ae289", "Fcc28d"), "MPa",
                delegate (double d) { return 10.0 <= d && d <= 200.0; }, "10.0 <= ___ <= 200.0", 1);
            N_set = new VarDefD(Xlator.XI("7eae5958-f7c7-4ad5-bdfb-ce3425d98d16", "N_set"), "-",
                delegate (double d) { return 0.0 < d && d < 6.0; }, "0.0 < ___ < 6.0", 3);
            Ncc28d = new VarDefD(Xlator.XI("dfe53171-f771-4c20-87a5-e2527dc61f97", "N_cc28d"), "-",
                delegate (double d) { return 0.0 < d && d < 3.0; }, "0.0 < ___ < 3.0", 3);
            s = new VarDefD(Xlator.XI("e9042d37-6600-4be0-a47a-ac3ebc2b04b5", "s"), "-",
                delegate (double d) { return 0.0 < d && d < 1.0; }, "0.0 < ___ < 1.0", 3);
            // Wu and Wu_k cover the same span in two units: 100000 to 900000 in J/kg equals 100 to
            // 900 in kJ/kg, both inclusive.
            Wu = new VarDefD(Xlator.XI("db9d6899-bb9b-4aa1-8aff-3a33b3f41834", "Wu"), "J/kg",
                delegate (double d) { return 100000.0 <= d && d <= 900000.0; }, "100000.0 <= ___ <= 900000.0", 0);
            Wu_k = new VarDefD(Xlator.XI("da07118e-3e25-444b-870d-0a82f1ab35b5", "Wu"), "kJ/kg",
                delegate (double d) { return 100.0 <= d && d <= 900.0; }, "100.0 <= ___ <= 900.0", 0);
            // t1 includes 1 but excludes 50, whereas TempD, KappaTemp and KappaTime below include
            // both of their end points.
            t1 = new VarDefD(Xlator.XI("949a6f85-371d-4aca-9106-87eb52f22f91", "t1"), "h",
                delegate (double d) { return 1.0 <= d && d < 50.0; }, "1.0 <= ___ < 50.0", 3);
            Kappa1 = new VarDefD(Xlator.XI("a06386f9-b5ad-49b5-9ae2-e8c0930dd202", "Kappa1"), "-",
                delegate (double d) { return 0.0 < d && d < 5.0; }, "0.0 < ___ < 5.0", 3);
            Lambda1 = new VarDefD(Xlator.X("Lambda1"), "-",
                delegate (double d) { return 0.0 < d; }, "0.0 < ___ ", 4);
            DMaxDrop28d = new VarDefD(Xlator.XI("f94f1309-88a0-4893-b846-bd67ef059918", "DMaxDrop28d"), "-",
                delegate (double d) { return 0.0 <= d && d <= 0.5; }, "0.0 <= ___ <= 0.5", 3);
            TempD = new VarDefD(Xlator.XI("21d2a833-6741-48e9-b80e-bc59d9abf0cb", "TempD"), "°C",
                delegate (double d) { return 20.0 <= d && d <= 100.0; }, "20.0 <= ___ <= 100.0", 1);
            KappaTemp = new VarDefD(Xlator.XI("48f49971-28e3-4417-a7e0-507590ce2eb2", "KappaTemp"), "-",
                delegate (double d) { return 1.0 <= d && d <= 10.0; }, "1.0 <= ___ <= 10.0", 3);
            TimeD = new VarDefD(Xlator.XI("1c743839-0df4-4f9f-b03e-496744a2882e", "TimeD"), "h",
                delegate (double d) { return 15.0 <= d && d < 1000.0; }, "15.0 <= ___ < 1000.0", 1);
            KappaTime = new VarDefD(Xlator.XI("f77dd575-1c70-44b3-9c86-01efeb713268", "KappaTime"), "-",
                delegate (double d) { return 1.0 <= d && d <= 10.0; }, "1.0 <= ___ <= 10.0", 3);
            Vct = new VarDefD(Xlator.XI("ecdf44e0-780e-486c-b127-df28aa529bd9", "Vct_ekv"), "-",
                delegate (double d) { return 0.1 <= d && d <= 1.0; }, "0.10 <= ___ <= 1.00", 2);
            // WindVelocity excludes both ends, so a value of exactly 0 is rejected. AirTemp below
            // is open at both ends as well, while StartTemp and CastingTemp include theirs.
            WindVelocity = new VarDefD(Xlator.XI("1c3718fc-308f-41db-9341-2c2cbaf8dcc5", "Vindhastighet"), "m/s",
                delegate (double d) { return 0.0 < d && d < 100.0; }, "0 < ___ < 100", 0);
            AirTemp = new VarDefD(Xlator.XI("f9b42a85-3a20-4561-a201-473063fa8568", "Lufttemperatur"), "°C",
                delegate (double d) { return -100.0 < d && d < 100.0; }, "-100.0 < ___ < 100.0", 1);
            StartTemp = new VarDefD(Xlator.XI("1e34e2f8-2867-4d33-b0ae-47f9f638c978", "Starttemperatur"), "°C",
                delegate (double d) { return -100.0 <= d && d <= 100.0; }, "-100.0 <= ___ <= 100.0", 0);
            CastingTemp = new VarDefD(Xlator.XI("9b0e198c-1de0-48f2-a4c9-ba07e24bce1d", "Gjuttemperatur"), "°C",
                delegate (double d) { return 5.0 <= d && d <= 60.0; }, "5.0 <= ___ <= 60.0", 0);
            // EventTimeDoubleH carries the same trailing 4.0 as the Round15min definitions, and
            // EventTimeDoubleD does not. Both accept 0 and any larger value.
            EventTimeDoubleH = new VarDefD(Xlator.XI("0b364e0f-224d-4a79-88da-dd68bf0b1c01", "Tidpunkt"), "h",
                delegate (double d) { return 0.0 <= d; }, "0.00 <= ___", 2, 4.0);
            EventTimeDoubleD = new VarDefD(Xlator.X("Tidpunkt"), "d",
                delegate (double d) { return 0.0 <= d; }, "0.00 <= ___", 1);
            // The RRT and RelT event-time definitions are built from a label alone, plus a max
            // unit for the RelT one, with no predicate or unit text passed here. Year is the
            // maxunit value under which ParseRelTime accepts all four units.
            EventTimeRRT = new VarDefRRT(Xlator.X("Tidpunkt"));
            EventTimeRelT = new VarDefRelT(Xlator.X("Tidpunkt"), VarDefRelT.UnitEnum.Year);

            // Filling speeds and cable heating power must be strictly positive and have no upper
            // bound.
            FillingHeightSpeed = new VarDefD(Xlator.XI("1a946c88-9b80-475a-9c65-763d70a00bab", "Gjuthastighet"), "m/h",
                delegate (double d) { return 0.0 < d; }, "0.0 < ___", 1);
            FillingVolumeSpeed = new VarDefD(Xlator.XI("581cad77-95dd-49f2-85ea-eb10c2d52e69", "Gjuthastighet"), "m³/h",
                delegate (double d) { return 0.0 < d; }, "0.0 < ___", 1);
            StructureLength = new VarDefD(Xlator.XI("c06348de-0ddd-4e34-bce7-b37e847ba46c", "Konstruktionslängd"), "m",
                delegate (double d) { return 0.0 < d; }, "0.000 <= ___", 3);
            // GeoPos is symmetric and inclusive, from -1000 to 1000. Size has a small non-zero
            // floor of 0.002 and a ceiling of 1.000, while SizeDist only excludes 0.
            GeoPos = new VarDefD(Xlator.XI("cc9a52cf-a47c-4d4a-8751-ec7d181718c7", "Geometrisk position"), "m",
                delegate (double d) { return -1000.0 <= d && d <= 1000.0; }, "-1000.000 <= ___ <= 1000.000", 3);
            Size = new VarDefD(Xlator.XI("e227bbae-a2f6-415f-a44f-e282568f137b", "Elementstorlek"), "m",
                delegate (double d) { return 0.002 <= d && d <= 1.000; }, "0.002 <= ___ <= 1.000", 3);
            SizeDist = new VarDefD(Xlator.XI("bc70ba6f-9bb8-4002-8dfa-c032458003d2", "Avstånd"), "m",
                delegate (double d) { return 0.0 < d && d <= 1.000; }, "0.000 < ___ <= 1.000", 3);
            SizeChangeRate = new VarDefD(Xlator.XI("c38b227a-17eb-4869-9493-ff002d075252", "Förändringstakt"), "-",
                delegate (double d) { return 0.1 <= d && d <= 0.9; }, "0.100 <= ___ <= 0.900", 3);
            Percent = new VarDefD(Xlator.XI("bc4f034c-6f61-4711-b2a0-aa4cecae08a1", "Percent"), "%",
                delegate (double d) { return 0.0 <= d && d <= 100; }, "0 <= ___ <= 100", 0);
            EnergyCorrFactor = new VarDefD(Xlator.XI("b893b964-77f2-4e26-aaa1-38af59ff116c", "EnergyCorrFactor"), "-",
                delegate (double d) { return 0.5 < d && d < 2.0; }, "0.5 < ___ < 2.0", 3);
            CutOffTime = new VarDefD(Xlator.XI("ea322a81-b558-4922-b0bb-9780d1cc1a77", "CutOffTime"), "h",
                delegate (double d) { return 100.0 <= d && d <= 1000.0; }, "100 <= ___ <= 1000", 0);
            RadiationPowerConst = new VarDefD(Xlator.XI("80e3d64e-7dd7-450d-98bd-50fcc2ed201d", "Strålningseffekt"), "W/m²",
                delegate (double d) { return 0.0 <= d && d <= 10000.0; }, "0.0 <= ___ <= 10000.0", 1);
            RadiationPowerVarying = new VarDefD(Xlator.XI("ab09b156-ca46-4ed4-944e-500c6776a601", "Strålningseffekt"), "W/m²",
                delegate (double d) { return -10000.0 <= d && d <= 10000.0; }, "-10000.0 <= ___ <= 10000.0", 1);
            CableHeatingPower = new VarDefD(Xlator.XI("b380fa39-92bc-4be1-b15b-3ec3f2946c4f", "Effekt värmekabel"), "W/m",
                delegate (double d) { return 0.0 < d; }, "0.0 < ___", 1);
            // The two series counts need at least 1. The vertex count's predicate is 3 < d, so 4
            // is the smallest value accepted.
            CableHeatingCount = new VarDefI(Xlator.XI("bdd538bb-b1a3-4611-bb6f-4a2e92361713", "Antal värmekabelar i serie"), "st",
                delegate (int d) { return 0 < d; }, "0 < ___");
            PipeCoolingCount = new VarDefI(Xlator.XI("bed176d9-4ff7-4074-933f-d97396c779b8", "Antal kylrör i serie"), "st",
                delegate (int d) { return 0 < d; }, "0 < ___");
            PipeCoolingVertexCount = new VarDefI(Xlator.XI("ff3a2e5c-cabe-4eeb-a4b2-8893e7bebf17", "Antal hörn för kylrör i nät"), "st",
                delegate (int d) { return 3 < d; }, "3 < ___");
            PipeCoolingT = new VarDefD(Xlator.XI("83357b75-57b3-4ad1-a75f-ec5124bb1315", "Medients temperatur"), "°C",
                delegate (double d) { return 0.0 < d && d < 100.0; }, "0.0 < ___ < 100.0", 1);
            PipeCoolingRadius = new VarDefD(Xlator.XI("142978e8-7760-4a57-b20e-bdff629f8cdd", "Rörradie"), "m",
                delegate (double d) { return 0.0 < d && d <= 1000.0; }, "0.000 < ___ <= 1000.000", 3);
            SamplePointDepth = new VarDefD(Xlator.XI("9f90a345-f39f-441a-901e-34cdc369d6ab", "Djup för samplingspunkt"), "m",
                delegate (double d) { return 0.0 < d && d <= 1.0; }, "0.000 < ___ <= 1.000", 3);
            SamplePointRelPos = new VarDefD(Xlator.XI("fe960571-0529-4cc8-a0b9-da997253f08b", "Relativ position för samplingspunkt"), "-",
                delegate (double d) { return 0.00 < d && d < 1.00; }, "0.00 < ___ < 1.00", 2);
            SamplePointWeight = new VarDefD(Xlator.XI("b2e0b4e8-6fe1-4465-b754-5b603a6613d4", "Vikt för samplingspunkt"), "-",
                delegate (double d) { return 0.0 < d && d <= 10.0; }, "0.0 < ___ <= 10.0", 1);
            FccGlatt = new VarDefD(Xlator.XI("82567715-88ee-4a25-842d-8eb52bdba4a5", "Glättningshållfasthet"), "MPa",
                delegate (double d) { return 0.00 < d && d <= 1.00; }, "0.00 < ___ <= 1.00", 2);
            // The three real-time point definitions are built from a label alone.
            StartTimePoint = new VarDefDT(Xlator.XI("92db8fca-fc5c-4600-9fec-b7f30a3fd0d9", "Starttidpunkt (realtid)"));
            RealTimePoint = new VarDefDT(Xlator.XI("d9952eec-f094-42e7-aa32-241a1a141d57", "Tidpunkt (realtid)"));
            RealTimePointSecondFraction = new VarDefDTSecondFraction(Xlator.XI("42a4749f-d3d5-4824-99c4-41e023d6ba3c", "Tidpunkt (realtid)"));
            HTC = new VarDefD(Xlator.XI("8c09b0ed-3d6f-4df8-83d5-8edaf9733cfd", "Värmeövergångstal"), "W/(m²·K)",
                delegate (double d) { return 0.00 < d && d <= 10000.0; }, "0.00 < ___ <= 10000.00", 3);
            HeatCond = new VarDefD(Xlator.XI("597cfe1c-10ff-4f5c-99ac-c7e43add8e8a", "Värmekonduktivitet"), "W/(m·K)",
                delegate (double d) { return 0.00 < d && d <= 10000.0; }, "0.00 < ___ <= 10000.00", 3);
            Thickness = new VarDefD(Xlator.XI("58f57791-6c81-4337-a986-ccd79531cb26", "Tjocklek"), "m",
                delegate (double d) { return 0.0 < d && d <= 10.0; }, "0.000 <= ___ <= 10.000", 4);
            // Diagram view sizes and page size need at least 5.0 and have no upper limit.
            // PageMargin's floor is 0.5, and PageNumber needs at least 1.
            DiagViewMinHeight = new VarDefD(Xlator.XI("f386cc97-1ece-4411-9c62-d6daa72d6269", "Min. höjd för diagramvy"), "cm",
                delegate (double d) { return 5.0 <= d; }, "5.0 <= ___ ", 1);
            DiagViewWidth = new VarDefD(Xlator.XI("ca701ecf-cbf9-4bf2-be0c-cd7ae0171eda", "Bredd för diagramvy"), "cm",
                delegate (double d) { return 5.0 <= d; }, "5.0 <= ___ ", 1);
            DiagViewHeight = new VarDefD(Xlator.XI("7487de70-00e7-4a6f-b56c-f35317476615", "Höjd för diagramvy"), "cm",
                delegate (double d) { return 5.0 <= d; }, "5.0 <= ___ ", 1);
            PageNumber = new VarDefI(Xlator.XI("a5d91ea3-7b94-4166-b178-2148af5ceeb7", "Sidnummer"), "",
                delegate (int d) { return 0 < d; }, "0 < ___");
            PageSize = new VarDefD(Xlator.XI("674760c3-eac5-4bba-bf1a-4fde98593c2a", "Sidstorlek"), "cm",
                delegate (double d) { return 5.0 <= d; }, "5.0 <= ___ ", 1);
            PageMargin = new VarDefD(Xlator.XI("bea7e180-8624-4d72-a59f-1e971beadabd", "Sidmarginal"), "cm",
                delegate (double d) { return 0.5 <= d; }, "0.5 <= ___ ", 1);
            // GeneralInteger's predicate accepts every int, and its range text is empty. PosUm and
            // ForcekN below do the same for doubles.
            GeneralInteger = new VarDefI(Xlator.XI("6a6fd4a6-c437-43e3-bd21-33067cc742db", "Antal"), "",
                delegate (int d) { return true; }, "");
            HydrationHeat = new VarDefD(Xlator.XI("f0c8ad98-f052-41ec-9d31-72e5db366759", "Hydratationsvärme"), "kJ/kg",
                delegate (double d) { return 0.00 <= d; }, "0.00 <= ___ ", 2);
            PicSizePix = new VarDefI(Xlator.XI("ddacf9d1-9509-4d6e-bb27-ecb9bab29884", "Bildstorlek"), "pixlar",
                delegate (int d) { return 100 <= d; }, "100 <= ___");
            PicSizeCm = new VarDefD(Xlator.XI("3d3a8496-4346-40f7-bd05-035f3da9806d", "Bildstorlek"), "cm",
                delegate (double d) { return 1.0 <= d; }, "1.0 <= ___ ", 1);
            // The predicate is 0 < d, so 1 is the smallest accepted Dmax.
            Dmax = new VarDefI(Xlator.XI("101bbcab-06cd-492e-84e2-afd6040cef2b", "Dmax"), "mm",
                delegate (int d) { return 0 < d; }, "0 <= ___");
            PosUm = new VarDefD(Xlator.XI("70d5ba16-6f3d-4ff5-ae8d-b972cd4eee4f", "Position"), "μm",
                delegate (double d) { return true; }, "", 5);
            ForcekN = new VarDefD(Xlator.XI("54023691-e564-4abd-9769-330c3dd4590c", "Kraft"), "kN",
                delegate (double d) { return true; }, "", 5);
            CrossSectionArea = new VarDefD(Xlator.XI("da54c946-f94b-4aa5-84ad-d440e5c5c32e", "Tvärsnittsyta"), "m²",
                delegate (double d) { return 0.0 <= d; }, "0.0 <= ___ ", 5);
            MeasuringLength = new VarDefD(Xlator.XI("c09b3bc9-dd51-4139-aebe-a86d897f1eea", "Mätlängd"), "m",
                delegate (double d) { return 0.0 <= d; }, "0.0 <= ___ ", 5);
            Fct = new VarDefD(Xlator.XI("2fb60ba5-2a45-452f-adb3-794cac437070", "Draghållfasthet"), "MPa",
                delegate (double d) { return 0.0 <= d && d < 2000.0; },
                "0.0 <= ___ < 200.0", 2);
            // Emodulus and Eref share unit and bounds, both strictly between 0 and 2000.
            // EmodulusRelax further down allows negative values as well.
            Emodulus = new VarDefD(Xlator.XI("8819c06f-30fd-47c5-8022-fc962a260122", "E-modul"), "GPa",
                delegate (double d) { return 0.0 < d && d < 2000.0; }, "0.0 < ___ < 2000.0", 1);
            Eref = new VarDefD(Xlator.XI("c8d7b269-115e-44e2-a0a4-3b9870b1da84", "E_ref"), "GPa",
                delegate (double d) { return 0.0 < d && d < 2000.0; }, "0.0 < ___ < 2000.0", 1);
            Se = new VarDefD(Xlator.XI("60a9b992-9c99-4e07-8046-ff361e02be28", "s_e"), "-",
                delegate (double d) { return 0.0 < d && d < 1.0; }, "0.0 < ___ < 1.0", 3);
            Ne = new VarDefD(Xlator.XI("8e008346-7d18-4ec6-8991-1f710bf0e28a", "n_e"), "-",
                delegate (double d) { return 0.0 < d && d < 10.0; }, "0.0 < ___ < 10.0", 3);
            Deltat0 = new VarDefD(Xlator.XI("5eec5ff0-b0f9-46c8-bbb7-30a27957e001", "Delta_t0"), "d",
                delegate (double d) { return 0.0 < d && d < 1.0; }, "0.0 < ___ < 1.0", 4);
            Deltat1 = new VarDefD(Xlator.XI("07702563-8e7e-40c0-b472-96b4c95fe968", "Delta_t1"), "d",
                delegate (double d) { return 0.0 < d && d < 10.0; }, "0.0 < ___ < 10.0", 4);
            AValue = new VarDefD(Xlator.XI("7a9cb9e2-8399-4c4d-9fc4-7975d614ee4d", "A-värde"), "-",
                delegate (double d) { return 0.0 <= d && d < 200.0; },
                "0.0 <= ___ < 200.0", 3);
            Compliance = new VarDefD(Xlator.XI("266a4b1a-fcaf-442f-adb9-ad46d421949b", "Komplians"), "10e-12/Pa",
                delegate (double d) { return 0.0 <= d && d < 200.0; },
                "0.0 <= ___ < 200.0", 2);
            AMin = new VarDefD(Xlator.XI("5ad587d0-55c7-4204-892e-c04e6f5d727a", "AMin"), "-",
                delegate (double d) { return 0.0 <= d && d < 200.0; },
                "0.0 <= ___ < 200.0", 3);
            AMax = new VarDefD(Xlator.XI("ed28d546-d6ba-4246-b256-16bc7e793c2c", "AMax"), "-",
                delegate (double d) { return 0.0 <= d && d < 200.0; },
                "0.0 <= ___ < 200.0", 3);
            TimeA = new VarDefD(Xlator.XI("8c7db945-4e49-4378-8589-e1973613402f", "t_a"), "d",
                delegate (double d) { return 0.0 <= d && d < 200.0; },
                "0.0 <= ___ < 200.0", 3);
            Na = new VarDefD(Xlator.XI("ce5cc2e2-6d43-4f74-9c21-25af284d16a2", "n_a"), "-",
                delegate (double d) { return 0.0 <= d && d < 200.0; },
                "0.0 <= ___ < 200.0", 3);
            // These definitions are written one per line. EpsSUu (a VarDefD in μ) and EpsSU (a
            // VarDefDE in '-') share a label and the same predicate. AlfaHu and AlfaCu in μ/K pair
            // up in the same way with AlfaH and AlfaC in 1/K.
            TimeSHR1 = new VarDefD(Xlator.X("TimeSHR1"), "h", delegate (double d) { return 0.0 <= d && d < 200.0; }, "0.0 <= ___ < 200.0", 2);
            ThetaSHR = new VarDefD(Xlator.X("ThetaSHR"), "h", delegate (double d) { return 0.0 <= d && d < 200.0; }, "0.0 <= ___ < 200.0", 2);
            EthaSH = new VarDefD(Xlator.X("EthaSHRr"), "-", delegate (double d) { return 0.0 <= d && d < 10.0; }, "0.0 <= ___ < 200.0", 3);
            EpsSUu = new VarDefD(Xlator.X("EpsSHR"), "μ", delegate (double d) { return -1000.0 <= d && d < 200.0; }, "-1000.0 <= ___ < 200.0", 2);
            EpsSU = new VarDefDE(Xlator.X("EpsSHR"), "-", delegate (double d) { return -1000.0 <= d && d < 200.0; }, "-1000.0 <= ___ < 200.0", 4);
            AlfaHu = new VarDefD(Xlator.X("AlfaHeat"), "μ/K", delegate (double d) { return 0.0 <= d && d < 200.0; }, "0.0 <= ___ < 200.0", 2);
            AlfaCu = new VarDefD(Xlator.X("Alfa_C"), "μ/K", delegate (double d) { return 0.0 <= d && d < 200.0; }, "0.0 <= ___ < 200.0", 2);
            AlfaH = new VarDefDE(Xlator.X("AlfaHeat"), "1/K", delegate (double d) { return 0.0 <= d && d < 200.0; }, "0.0 <= ___ < 200.0e-6", 4);
            AlfaC = new VarDefDE(Xlator.X("AlfaC"), "1/K", delegate (double d) { return 0.0 <= d && d < 200.0; }, "0.0 <= ___ < 200.0e-6", 4);
            StrainU = new VarDefD(Xlator.XI("4e970364-8035-47b1-ab77-139ac8014f61", "Töjning"), "μ",
                delegate (double d) { return 0.0 <= d && d < 200.0; },
                "0.0 <= ___ < 200.0", 3);
            TDiff = new VarDefD(Xlator.XI("881f6496-5a9e-4bc6-aec7-703da0b8ef4a", "Temperaturdifferens"), "°C",
                delegate (double d) { return -100.0 < d && d < 200.0; }, "-100.0 < ___ < 200.0", 1);
            Weight = new VarDefD(Xlator.XI("37bec5c4-d002-4175-aa6d-ac1419b90e9b", "Vikt"), "-",
                delegate (double d) { return 0.0 <= d && d <= 10.0; }, "0.0 <= ___ <= 10.0", 1);
            Deltat2 = new VarDefD(Xlator.XI("7ff56948-c140-410d-ac2a-282278016917", "Delta_t2"), "d",
                delegate (double d) { return 0.0 <= d; }, "0.0 <= ___", 4);
            DeltaAge0 = new VarDefD(Xlator.XI("98400dbb-2ac9-4015-9ebd-148a534a4866", "Delta_Age0"), "d",
                delegate (double d) { return 0.0 < d; }, "0.0 < ___", 4);
            t0_age = new VarDefD(Xlator.XI("a68a7a6a-5b52-4f5e-961e-d514690005bb", "t0_age"), "d",
                delegate (double d) { return 0.0 < d; }, "0.0 < ___", 4);
            FirstLoadDuration = new VarDefD(Xlator.XI("700b8a26-748d-40c5-88ae-aa40e9562a28", "Första lastvaraktigheten"), "d",
                delegate (double d) { return 0.0 < d; }, "0.0 < ___", 4);
            // NumberOfAges and NumberOfLoadDecades test 3.0 < d, so 4 is the smallest value that
            // passes. The two interval counts test 0.0 < d and accept 1 and up.
            NumberOfAges = new VarDefI(Xlator.XI("83aa6c34-5bb7-43dd-b62c-595bd0470dda", "Antal åldrar"), "-",
                delegate (int d) { return 3.0 < d; }, "3 <= ___");
            IntervalsPerAgeDecade = new VarDefI(Xlator.XI("8603bd17-86f4-43da-b19c-37f59574126d", "Intervall per åldersdekad"), "-",
                delegate (int d) { return 0.0 < d; }, "0 <= ___");
            NumberOfLoadDecades = new VarDefI(Xlator.XI("21f2550a-765a-482b-a7b2-4a1802bf7006", "Antal dekader för lastvaraktighet"), "-",
                delegate (int d) { return 3.0 < d; }, "3 <= ___");
            IntervalsPerLoadDecade = new VarDefI(Xlator.XI("1767bc5b-7e3b-4d21-ac23-ade5c45793da", "Intervall per dekad av lastvaraktighet"), "-",
                delegate (int d) { return 0.0 < d; }, "0 <= ___");
            // The four VarDefDG definitions here each accept any strictly positive value.
            // RetardationTime further down uses the same label text as Tau but a different
            // trailing argument.
            LoadDuration = new VarDefDG(Xlator.XI("d5e3bbb0-87e4-4035-8526-cdb3c00f24ad", "Lastvaraktighet"), "d",
                delegate (double d) { return 0.0 < d; }, "0.0 < ___", 5);
            Age = new VarDefDG(Xlator.XI("5f46c69e-f568-4bb0-b2f7-3a0d80a9ed6c", "Ålder"), "d",
                delegate (double d) { return 0.0 < d; }, "0.0 < ___", 5);
            Tau = new VarDefDG(Xlator.XI("7364f3fa-d446-4f5a-91e2-23adb8f258f0", "Retardationstid"), "d",
                delegate (double d) { return 0.0 < d; }, "0.0 < ___", 5);
            Relaxation = new VarDefDG(Xlator.XI("f8c87c8b-9410-42b9-ad67-1d23d5c2ba4f", "Relaxation"), "GPa",
                delegate (double d) { return 0.0 < d; }, "0.0 < ___", 5);
            // AlfaCT accepts 0.5 to 1.0 inclusive. RhoT and RhoFi accept the whole range 0 to 1
            // inclusive.
            AlfaCT = new VarDefD(Xlator.XI("c9c993a1-7e73-48b1-9d31-0161eb514c9c", "Alfa_ct"), "-",
                delegate (double d) { return 0.5 <= d && d <= 1.0; }, "0.500 <= ___ <= 1.000", 3);
            RhoT = new VarDefD(Xlator.XI("9f1ae101-f2ca-409b-a04b-894c99576283", "Rho_T"), "-",
                delegate (double d) { return 0.0 <= d && d <= 1.0; }, "0.000 <= ___ <= 1.000", 3);
            RhoFi = new VarDefD(Xlator.XI("48310674-61ad-4527-ba25-b4c7c647bb40", "Rho_fi"), "-",
                delegate (double d) { return 0.0 <= d && d <= 1.0; }, "0.000 <= ___ <= 1.000", 3);
            Fct28d = new VarDefD(Xlator.XI("0dc3f438-586b-4559-b655-1c0c9fd337cd", "Fct28d"), "MPa",
                delegate (double d) { return 0.1 < d && d < 2000.0; }, "0.1 < ___ < 2000.0", 2);
            Beta1 = new VarDefD(Xlator.XI("1c7203f8-3ac3-406a-b352-98ffa2393feb", "Beta1"), "-",
                delegate (double d) { return 0.0 < d && d <= 1.0; }, "0.000 < ___ <= 1.000", 3);
            // Stress is asymmetric at its ends: -300 is rejected while 300 is accepted.
            Stress = new VarDefD(Xlator.XI("db17894d-0f18-4c28-a9f5-d609c892c78b", "Spänning"), "MPa",
                delegate (double d) { return -300.0 < d && d <= 300.0; }, "-300.0 < ___ <= 300.0", 1);
            TimeZero = new VarDefD(Xlator.XI("7a46f0a3-7152-43df-88d7-755e665bdd91", "TimeZero"), "d",
                delegate (double d) { return 0.0 < d && d <= 30.0; }, "0.0 < ___ <= 30.0", 3);
            // AdjRelaxFactor is limited to a narrow inclusive band from 0.85 to 1.15.
            AdjRelaxFactor = new VarDefD(Xlator.XI("7f39f818-cd0c-49c5-b98f-f6050808f0db", "AdjRelax"), "-",
                delegate (double d) { return 0.85 <= d && d <= 1.15; }, "0.850 <= ___ <= 1.150", 3);
            StopAge = new VarDefD(Xlator.XI("c91e854b-c727-4f3e-affc-689517dedec7", "Stoppålder"), "h",
                delegate (double d) { return 0.0 < d; }, "0 < ___ ", 0);
            CoolingCoefficient = new VarDefD(Xlator.X("Avkylningstal"), "1/K",
                delegate (double d) { return 0.0 < d; }, "0 < ___ ", 10);
            // RH and StartRH accept 0 to 100 inclusive. StartClimateDelayDays only needs to be
            // non-negative.
            RH = new VarDefD(Xlator.X("Relativ fuktighet"), "%",
                delegate (double d) { return 0.0 <= d && d <= 100.0; }, "0.0 <= ___ <= 100.0", 1);
            StartRH = new VarDefD(Xlator.X("Start-RF"), "%",
                delegate (double d) { return 0.0 <= d && d <= 100.0; }, "0.0 <= ___ <= 100.0", 1);
            StartClimateDelayDays = new VarDefD(Xlator.X("Övergå till klimatdata efter "), "dagar",
                delegate (double d) { return 0.0 <= d; }, "0.0 <= ___ ", 0);
            // These three start-time definitions are built from a label only, like EventTimeRRT.
            TightHouseStartTime = new VarDefRRT(Xlator.X("Tätt hus startar"));
            DryingStartTime = new VarDefRRT(Xlator.X(""));
            IndoorStartTime = new VarDefRRT(Xlator.X("Inomhusklimat startar"));
            // VCDiff is signed, -100 to 100 inclusive. ZMoist excludes 0 but includes its upper
            // bound of 1e8.
            VCDiff = new VarDefD(Xlator.X("Skillnad i ånghalt"), "g/m³",
                delegate (double d) { return -100.0 <= d && d <= 100.0; }, "-100.0 <= ___ <= 100.0", 2);
            ZMoist = new VarDefD(Xlator.X("Ångmotstånd"), "s/m",
                delegate (double d) { return 0.0 < d && d <= 1e8; }, "0 <= ___ <= 100000000", 0);
            VC = new VarDefD(Xlator.X("Ånghalt"), "g/m³",
                delegate (double d) { return 0.0 <= d && d <= 100.0; },
                "-100.0 <= ___ <= 100.0", 2);
            VP = new VarDefD(Xlator.X("Ångans partialtryck"), "Pa",
                delegate (double d) { return 0.0 <= d && d <= 100000; },
                "0 <= ___ <= 100000", 0);
            We = new VarDefD(Xlator.X("Fysikaliskt bundet vatten"), "kg/m³",
                delegate (double d) { return 0.0 <= d && d <= 1000.0; },
                "0.0 <= ___ <= 1000.0", 2);
            Wn = new VarDefD(Xlator.X("Kemiskt bundet vatten"), "kg/m³",
                delegate (double d) { return 0.0 <= d && d <= 1000.0; },
                "0.0 <= ___ <= 1000.0", 2);
            DepthPercent = new VarDefD(Xlator.X("Djup"), "%",
                delegate (double d) { return 0.0 < d && d < 100.0; },
                "0 < ___ < 100", 0);
            DepthMillimeter = new VarDefD(Xlator.X("Djup"), "mm",
                delegate (double d) { return 0.0 < d; },
                "0 < ___ ", 0);
            RainAmountPerMonth = new VarDefD(Xlator.X("Regnmängd/månad"), "mm",
                delegate (double d) { return 0.0 <= d; },
                "0 <= ___ ", 0);
            RainDaysPerMonth = new VarDefD(Xlator.X("Regndagar/månad"), "-",
                delegate (double d) { return 0.0 <= d && d <= 30.0; },
                "0 <= ___ <= 30", 0);
            // The four climate-change definitions are signed and symmetric about zero: ±10 °C, ±30
            // %, ±100 mm and ±10 days, all inclusive. This differs from RainAmountPerMonth and
            // RainDaysPerMonth, which start at 0.
            ClimDiffT = new VarDefD(Xlator.X("Ändring av temperatur"), "°C",
                delegate (double d) { return -10.0 <= d && d <= 10.0; },
                "-10 <= ___ <= 10", 1);
            ClimDiffRH = new VarDefD(Xlator.X("Ändring av relativ fuktighet"), "%",
                delegate (double d) { return -30.0 <= d && d <= 30.0; },
                "-30 <= ___ <= 30", 0);
            ClimDiffRA = new VarDefD(Xlator.X("Ändring av regnmängd/månad"), "mm",
                delegate (double d) { return -100.0 <= d && d <= 100.0; },
                "-100 <= ___ <= 100", 0);
            ClimDiffRD = new VarDefD(Xlator.X("Ändring av regndagar/månad"), "-",
                delegate (double d) { return -10.0 <= d && d <= 10.0; },
                "-10 <= ___ <= 10", 0);

            LengthCoAlongCutLine = new VarDefD(Xlator.X("Längdkoordinat längst snittet"), "m",
                delegate (double d) { return true; }, "", 3);
            SafetyMarginRH = new VarDefD(Xlator.X("Säkerhetsmarginal"), "%",
                delegate (double d) { return 0.0 <= d && d <= 100.0; }, "0 <= ___ <= 100", 1);
            WaterAmount = new VarDefD(Xlator.X("Vattenmängd"), "l/m²",
                delegate (double d) { return 0.0 <= d && d <= 100.0; }, "0 <= ___ <= 10", 3);
            DryContentsPercent = new VarDefD(Xlator.X("Torrhalt"), "%",
                delegate (double d) { return 0.0 < d && d <= 100.0; }, "0 < ___ <= 100", 1);
            UsageAreaPerLiter = new VarDefD(Xlator.X("Åtgång"), "m²/l",
                delegate (double d) { return 0.0 < d && d <= 50.0; }, "0 < ___ <= 50", 1);
            MulFactor = new VarDefD(Xlator.X("Multiplikativ faktor"), "-",
                delegate (double d) { return 0.0 <= d; }, "0 <= ___", 3);
            // Matrix components and meniscus curvature accept 0 and any larger value.
            // SorpTranspMatrixSize needs at least 1.
            SorpMatrixCompPerkgC = new VarDefDE(Xlator.X("Sorptionsmatris"), "m² kg/kg C",
                delegate (double d) { return 0.0 <= d; }, "0 <= ___", 7);
            SorpMatrixCompPerm3 = new VarDefDE(Xlator.X("Sorptionsmatris"), "m² kg/m³",
                delegate (double d) { return 0.0 <= d; }, "0 <= ___", 7);
            TranspMatrixComp = new VarDefDE(Xlator.X("Transportmatris"), "J m/K",
                delegate (double d) { return 0.0 <= d; }, "0 <= ___", 7);
            SorpTranspMatrixSize = new VarDefI(Xlator.X("Matrisdimension"), "-",
                delegate (int d) { return 0 < d; }, "0 < ___");
            MeniscusCurvature = new VarDefDE(Xlator.X("Meniskkrökning"), "1/m",
                delegate (double d) { return 0.0 <= d; }, "0 <= ___", 7);
            StartRF = new VarDefD(Xlator.X("Start RF"), "%",
                delegate (double d) { return 50.0 <= d && d <= 100.0; }, "50 <= ___ <= 10", 1);
            // Most of these VarDefDE parameters exclude 0 and include their upper bound. Krnc,
            // FactSpeed and FactStart exclude both ends, and QMax and QnMax include 0.
            FactAdj = new VarDefDE(Xlator.X("FactAdj"), "-",
                delegate (double d) { return 0.0 < d && d <= 1.0; }, "0 < ___ <= 2", 7);
            FactSat = new VarDefDE(Xlator.X("FactSat"), "-",
                delegate (double d) { return 0.0 < d && d <= 1.0; }, "0 < ___ <= 2", 7);
            KappaSat = new VarDefDE(Xlator.X("KappaSat"), "-",
                delegate (double d) { return 0.0 < d && d <= 10.0; }, "0 < ___ <= 10", 7);
            Krnc = new VarDefDE(Xlator.X("Krnc"), "-",
                delegate (double d) { return 0.0 < d && d < 1.0; }, "0 < ___ < 1", 7);
            FactSpeed = new VarDefDE(Xlator.X("FactSpeed"), "-",
                delegate (double d) { return 0.0 < d && d < 2.0; }, "0 < ___ <= 2", 7);
            KappaSpeed = new VarDefDE(Xlator.X("KappaSpeed"), "-",
                delegate (double d) { return 0.0 < d && d <= 10.0; }, "0 < ___ <= 10", 7);
            FactStart = new VarDefDE(Xlator.X("FactStart"), "-",
                delegate (double d) { return 0.0 < d && d < 2.0; }, "0 < ___ <= 2", 7);
            TauStart = new VarDefDE(Xlator.X("TauStart"), "-",
                delegate (double d) { return 0.0 < d && d <= 10.0; }, "0 < ___ <= 10", 7);
            AlfaMax = new VarDefDE(Xlator.X("AlfaMax"), "-",
                delegate (double d) { return 0.0 < d && d <= 1.0; }, "0 < ___ <= 1", 7);
            TimeStopAlfa = new VarDefD(Xlator.X("TimeStopAlfa"), "d",
                delegate (double d) { return 50.0 <= d && d <= 10000.0; }, "50 <= ___ <= 10000", 1);
            WnMax = new VarDefDE(Xlator.X("Wn"), "kg/kg C",
                delegate (double d) { return 0.0 < d && d <= 1.0; }, "0 < ___ <= 1", 7);
            QMax = new VarDefDE(Xlator.X("QMax"), "kJ/kg C",
                delegate (double d) { return 0.0 <= d && d <= 1000.0; }, "0 <= ___ <= 1000", 7);
            KappaQ = new VarDefDE(Xlator.X("KappaQ"), "-",
                delegate (double d) { return 0.0 < d && d <= 10.0; }, "0 < ___ <= 10", 7);
            QnMax = new VarDefDE(Xlator.X("QnMax"), "kJ/kg C",
                delegate (double d) { return 0.0 <= d && d <= 1000.0; }, "0 <= ___ <= 1000", 7);
            KappaQn = new VarDefDE(Xlator.X("KappaQn"), "-",
                delegate (double d) { return 0.0 < d && d <= 10.0; }, "0 < ___ <= 10", 7);
            FactFcc = new VarDefDE(Xlator.X("FactFcc"), "MPa",
                delegate (double d) { return 0 < d && d <= 500.0; }, "0 < ___ <= 500", 7);
            KappaFcc = new VarDefDE(Xlator.X("KappaFcc"), "-",
                delegate (double d) { return 0.0 < d && d <= 10.0; }, "0 < ___ <= 10", 7);
            FactFccn = new VarDefDE(Xlator.X("FactFccn"), "MPa",
                delegate (double d) { return 0.0 < d && d <= 500.0; }, "0 < ___ <= 500", 7);
            KappaFccn = new VarDefDE(Xlator.X("KappaFccn"), "-",
                delegate (double d) { return 0.0 < d && d <= 10.0; }, "0 < ___ <= 10", 7);
            Fcc28DFactor = new VarDefDE(Xlator.X("Fcc28DFactor"), "-",
                delegate (double d) { return 0 < d && d <= 10.0; }, "0 < ___ <= 10", 7);
            Fcc28DFactorn = new VarDefDE(Xlator.X("Fcc28DFactorn"), "-",
                delegate (double d) { return 0 < d && d <= 10.0; }, "0 < ___ <= 10", 7);
            Epsilon = new VarDefDE(Xlator.X("Epsilon"), "-",
                delegate (double d) { return 0.0 <= d && d <= 1.0; }, "0 <= ___ <= 1", 7);
            MoistTransp = new VarDefDE(Xlator.X("Ångtransportkoefficient"), "m²/s",
                delegate (double d) { return 0.0 < d; }, "0 < ___", 7);
            CO2Equ = new VarDefD(Xlator.X("Klimatpåverkan GWP-GHG (A1-A3)"), "kg CO2-ekv/ton",
                delegate (double d) { return 0 <= d; }, "0 <= ___", 0);
            // The three date definitions pass plain strings as labels instead of going through
            // Xlator.
            GeneralDate = new VarDefDate("Datum");
            ValidFromDate = new VarDefDate("Giltigt fr.o.m.");
            ValidToDate = new VarDefDate("Giltigt t.o.m.");

            // RestraintFactor, InnerLoadFactor and PoissonsRatio each accept 0 to 1 inclusive.
            RestraintFactor = new VarDefD(Xlator.X("Mothållsgrad"), "-",
                delegate (double d) { return 0.0 <= d && d <= 1.0; }, "0.00 <= ___ <= 1.00", 2);
            InnerLoadFactor = new VarDefD(Xlator.X("Grad av inre last"), "-",
                delegate (double d) { return 0.0 <= d && d <= 1.0; }, "0.00 <= ___ <= 1.00", 2);
            PoissonsRatio = new VarDefD(Xlator.X("Tvärkontraktionstal"), "-",
                delegate (double d) { return 0.0 <= d && d <= 1.0; }, "0.00 <= ___ <= 1.00", 2);
            RetardationTime = new VarDefDG(Xlator.X("Retardationstid"), "d",
                 delegate (double d) { return 0.0 < d; }, "0.000 < ___ ", 3);
            ThetaTemp = new VarDefD(Xlator.X("Theta_Temp"), "-",
                delegate (double d) { return 1000.0 <= d && d <= 10000.0; }, "1000 <= ___ <= 10000", 0);
            EthaSHR = new VarDefD(Xlator.X("EthaSHR"), "-",
                 delegate (double d) { return 0.0 <= d && d < 10.0; }, "0.0 <= ___ < 200.0", 3);
            EpsSHRTOT = new VarDefDE(Xlator.X("EpsSHRTOT"), "-",
                 delegate (double d) { return -1000.0 <= d && d < 200.0; }, "-1000.0 <= ___ < 200.0", 4);
            // Both retardation-time counts share one label. The Elast count accepts 1 and up,
            // while the other tests 3 < d and so starts at 4.
            NumberOfRetardationTimesElast = new VarDefI(Xlator.X("Antal retardationstider"), "-",
                delegate (int d) { return 0 < d; }, "1 <= ___");
            NumberOfRetardationTimes = new VarDefI(Xlator.X("Antal retardationstider"), "-",
                delegate (int d) { return 3 < d; }, "3 < ___");
            EmodulusRelax = new VarDefD(Xlator.X("E-modul"), "GPa",
                 delegate (double d) { return -2000.0 < d && d < 2000.0; }, "-2000.0 < ___ < 2000.0", 5);
            // The result definitions mix bounds: ResStress includes -200 and excludes 200, the two
            // ratios run from -100 up to but not including 100, and ResStrain does the same over
            // ±10000.
            ResStress = new VarDefD(Xlator.X("Spänning"), "MPa",
                delegate (double d) { return -200.0 <= d && d < 200.0; }, "-200.0 <= ___ < 200.0", 1);
            ResStressRatio = new VarDefD(Xlator.X("Spänningskvot"), "-",
                delegate (double d) { return -100 <= d && d < 100.0; }, "-100.0 <= ___ < 100.0", 2);
            ResStrain = new VarDefD(Xlator.X("Töjning"), "μ",
                delegate (double d) { return -10000.0 <= d && d < 10000.0; }, "-10000.0 <= ___ < 10000.0", 1);
            ResStrainRatio = new VarDefD(Xlator.X("Töjningskvot"), "-",
                delegate (double d) { return -100 <= d && d < 100.0; }, "-100.0 <= ___ < 100.0", 2);
            ResEffectiveEmodulus = new VarDefD(Xlator.X("Effektiv E-modul"), "GPa",
                delegate (double d) { return 0.0 <= d && d < 200.0; }, "0.0 <= ___ < 200.0", 2);
            ResTensileStrength = new VarDefD(Xlator.X("Draghållfasthet"), "MPa",
                delegate (double d) { return 0.0 <= d && d < 200.0; }, "0.0 <= ___ < 200.0", 2);


            // CrackSafety excludes both ends, so exactly 1.0 and exactly 10.0 are rejected.
            CrackSafety = new VarDefD(Xlator.X("Spricksäkerhet"), "-",
                delegate (double d) { return 1.0 < d && d < 10.0; }, "1.0 < ___ < 10.0", 2);


            // JointWidth and SpanFromJoint must be strictly positive and have no upper bound.
            JointWidth = new VarDefD(Xlator.X("Fogbredd"), "m",
                delegate (double d) { return 0.0 < d; }, "0.0 < ___ ", 3);
            SpanFromJoint = new VarDefD(Xlator.X("Utsträckning från fog"), "m",
                delegate (double d) { return 0.0 < d; }, "0.0 < ___ ", 3);


        }


    }

}

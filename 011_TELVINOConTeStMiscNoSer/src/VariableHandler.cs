/*
 * Turns user-entered text into numbers and dates, and holds one shared definition object for each
 * named quantity the program reads. The numeric parsers trim the text, turn every comma into a dot
 * and parse with NFI, a culture copy whose decimal separator is a dot; some of them also round the
 * result. The date parsers match fixed sets of year-first, day-first or month-first patterns.
 * Every parse failure surfaces as RecoverableException, and the bool Parse overloads turn that
 * into a false return. The static constructor runs Init, which prepares NFI and builds every
 * definition property from a text passed through Xlator, a unit, a range predicate and a text
 * spelling out that range.
 */
using System;
using System.Text;
using System.Globalization;

namespace TELVINO.ConTeSt.MiscNoSer
{
  /// <summary>
  /// Static, so every caller shares one NFI and one instance of each definition. There is no
  /// per-object state; everything is set up through Init.
  /// </summary>
  public static class VariableHandler
  {
  // The number format to use for parsing values
    public static NumberFormatInfo NFI { get; private set; }

    /// <summary>
    /// Replaces every comma with a dot and leaves all other characters as they are, so '3,5' and
    /// '3.5' both become '3.5'. A comma used to group thousands is also turned into a dot, so
    /// '1,234.5' becomes '1.234.5'. The length never changes, and an empty input gives an empty
    /// result because the loop never runs. The swap happens on a StringBuilder copy, so the
    /// caller's string is untouched.
    /// </summary>
    public static string FilterComma2Dot(string s)
    {
      StringBuilder sb = new StringBuilder(s);
      for (int i = 0; i < sb.Length; i++)
      {
        if (sb[i] == ',')
        {
          sb[i] = '.';
        }
      }
      return sb.ToString();
    }

    /// <summary>
    /// Parses, then rounds to dec decimal places with midpoints moving away from zero. With dec 0,
    /// '2,5' gives 3 and '-2.5' gives -3, where the default banker's rounding would give 2 and -2.
    /// '3,14159' with dec 2 gives 3.14. Math.Round throws ArgumentOutOfRangeException when dec is
    /// below 0 or above 15, and the catch converts that too.
    /// </summary>
    public static double ParseDouble(string s, int dec)
    {
      // Trim runs before the comma swap, so surrounding spaces are gone first. A null s throws
      // NullReferenceException at Trim, and the catch below handles it like any other failure.
      try
      {
        return Math.Round(double.Parse(FilterComma2Dot(s.Trim()), NFI), dec, MidpointRounding.AwayFromZero);
      }
      catch (Exception)
      {
        // FormatException, the null case and the rounding-argument error all become the same
        // RecoverableException, so callers see one exception type whatever the cause. The original
        // exception is not attached.
        throw new RecoverableException(Xlator.XI("65b80d54-6712-41f5-9acf-18bc5a8dbcca", "Ogiltigt format"));
      }
    }

    /// <summary>
    /// Rounds to a step of 1/invprec: the value is multiplied by invprec, rounded to a whole number
    /// with midpoints away from zero, then divided back. With invprec 4, '1,3' gives 5.2, which
    /// rounds to 5, so 1.25; '1.125' gives exactly 4.5, which rounds to 5, also 1.25. The result is
    /// only as exact as binary floating point allows. Because the arithmetic is double, an invprec
    /// of 0 yields NaN (0/0) instead of an exception.
    /// </summary>
    public static double ParseDouble(string s, double invprec)
    {
      try
      {
        return Math.Round(double.Parse(FilterComma2Dot(s.Trim()), NFI) * invprec, 0, MidpointRounding.AwayFromZero)
             / invprec;
      }
      catch (Exception)
      {
        throw new RecoverableException(Xlator.XI("0717afc3-3ae9-4298-92e8-a35c94f2d5fc", "Ogiltigt format"));
      }
    }

    /// <summary>
    /// Returns the full double with no rounding, so '0,1' gives the nearest double to 0.1.
    /// double.Parse with a provider uses the Float and AllowThousands styles, so a leading sign and
    /// an exponent are accepted: '1,5e3' becomes '1.5e3', which is 1500. The non-rounding
    /// Parse(string, ref double) below relies on this method.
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
    /// long.Parse with a provider uses NumberStyles.Integer: optional surrounding white space, an
    /// optional leading sign, and digits only. A decimal separator is refused, so '12,0' (swapped
    /// to '12.0') and '12.5' both fail instead of truncating. A value outside the long range throws
    /// OverflowException, which the catch converts.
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
    /// Same rules as ParseLong, but limited to the int range: '2147483648' overflows and is
    /// reported as RecoverableException, while '-2147483648' is accepted.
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
    /// Only the year-first order is tried here. Day-first and month-first strings are read only
    /// when a caller uses those methods directly. Parse(string, ref DateTime) depends on this
    /// choice.
    /// </summary>
    public static DateTime ParseDateTime(string s)
    {
      return ParseDateTimeYYYYMMDD(s);
    }
    public static DateTime ParseDateTimeYYYYMMDD(string s)
    {
      // The '/' and ':' in these patterns are not literal characters. With a null provider,
      // ParseExact replaces them with the current culture's date and time separators. The '.' and
      // '-' must appear exactly as written.
      string[] formats =
      {
                  // Year-Month-Day
                  "yyyy.M.d H.m.s.ff", "yyyy.M.d H.m.s", "yyyy.M.d H.m", "yyyy.M.d H",
                  "yyyy.M.d H:m:s.ff", "yyyy.M.d H:m:s", "yyyy.M.d H:m",
                  "yyyy-M-d H.m.s.ff", "yyyy-M-d H.m.s", "yyyy-M-d H.m", "yyyy-M-d H",
                  "yyyy-M-d H:m:s.ff", "yyyy-M-d H:m:s", "yyyy-M-d H:m",
                  "yyyy/M/d H.m.s.ff", "yyyy/M/d H.m.s", "yyyy/M/d H.m", "yyyy/M/d H",
                  "yyyy/M/d H:m:s.ff", "yyyy/M/d H:m:s", "yyyy/M/d H:m"
              };
      try
      {
        // DateTimeStyles.None permits no leading or trailing white space, unlike the numeric
        // parsers, which trim. The result has DateTimeKind.Unspecified. A null s throws
        // ArgumentNullException, which the catch converts.
        return DateTime.ParseExact(s, formats, null, System.Globalization.DateTimeStyles.None);
      }
      catch (Exception)
      {
        throw new RecoverableException(Xlator.XI("eeae53c8-86be-41cc-a8aa-75dc076bc648", "Ogiltigt format"));
      }
    }

    /// <summary>
    /// Reads day, then month, then a four-digit year: '7.3.2021 14:05' is 7 March. As in the
    /// year-first set, an hour is always required, so '7.3.2021' alone fails. There are no
    /// fractional-second patterns here, so a string ending in '.25' fails.
    /// </summary>
    public static DateTime ParseDateTimeDDMMYYYY(string s)
    {
      string[] formats =
      {
                  // Day-Month-Year
                  "d.M.yyyy H.m.s",
                  "d.M.yyyy H.m",
                  "d.M.yyyy H",
                  "d.M.yyyy H:m:s",
                  "d.M.yyyy H:m",
                  "d-M-yyyy H.m.s",
                  "d-M-yyyy H.m",
                  "d-M-yyyy H",
                  "d-M-yyyy H:m:s",
                  "d-M-yyyy H:m",
                  "d/M/yyyy H.m.s",
                  "d/M/yyyy H.m",
                  "d/M/yyyy H",
                  "d/M/yyyy H:m:s",
                  "d/M/yyyy H:m"
              };
      try
      {
        // A string such as '3.7.2021 14' fits both this set and the month-first set. Which method
        // the caller picks decides the result: here it is 3 July, in ParseDateTimeMMDDYYYY it is 7
        // March.
        return DateTime.ParseExact(s, formats, null, System.Globalization.DateTimeStyles.None);
      }
      catch (Exception)
      {
        throw new RecoverableException(Xlator.XI("01e58ba3-00cf-4fb3-9daf-c6b7b38abfed", "Ogiltigt format"));
      }
    }


    /// <summary>
    /// Reads month first: '3-7-2021 14' is 7 March at 14:00. Of the three pattern sets, only this
    /// one accepts a date with no time, such as '3-7-2021', which gives midnight. Like the
    /// day-first set, it has no fractional-second patterns.
    /// </summary>
    public static DateTime ParseDateTimeMMDDYYYY(string s)
    {
      string[] formats =
      {
                  // Month-Day-Year
                  "M.d.yyyy H.m.s",
                  "M.d.yyyy H.m",
                  "M.d.yyyy H",
                  "M.d.yyyy",
                  "M.d.yyyy H:m:s",
                  "M.d.yyyy H:m",
                  "M-d-yyyy H.m.s",
                  "M-d-yyyy H.m",
                  "M-d-yyyy H",
                  "M-d-yyyy",
                  "M-d-yyyy H:m:s",
                  "M-d-yyyy H:m",
                  "M/d/yyyy H.m.s",
                  "M/d/yyyy H.m",
                  "M/d/yyyy H",
                  "M/d/yyyy",
                  "M/d/yyyy H:m:s",
                  "M/d/yyyy H:m"
              };
      try
      {
        return DateTime.ParseExact(s, formats, null, System.Globalization.DateTimeStyles.None);
      }
      catch (Exception)
      {
        throw new RecoverableException(Xlator.XI("2333f6e5-7833-4a74-8889-90a3d6e9ce0c", "Ogiltigt format"));
      }
    }

    /// <summary>
    /// Non-throwing wrapper. On success, d holds the unrounded ParseDouble result and true is
    /// returned. On any failure, false is returned and d keeps its previous value, because the
    /// assignment never runs when ParseDouble throws. Using ref rather than out means the caller
    /// must initialise d and can rely on that old value as a fallback.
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
    /// Same pattern for long: a failed or overflowing parse returns false and leaves i untouched.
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
    /// int counterpart: '3,0' fails because ParseInt refuses any decimal separator, and i then
    /// keeps its old value.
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
    /// Both bounds are exclusive: with min 0 and max 10, '5' returns true, but '0' and '10' return
    /// false. Unlike the other overloads, an out-of-range number is still written to i before false
    /// is returned, so the caller sees the rejected value. Only a parse failure leaves i unchanged.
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
    /// Goes through ParseDateTime, so only the year-first patterns are accepted. dt is unchanged
    /// when none of them match.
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
    /// Each definition is a static property with a private setter, so only code in this class
    /// replaces it and every reader gets the same instance. All of them are assigned in Init, which
    /// the static constructor runs.
    /// </summary>
    public static VarDefD T { get; private set; }

    public static VarDefD Fcc { get; private set; }

    public static VarDefD teh { get; private set; }

    public static VarDefD ted { get; private set; }

    public static VarDefD TimeRelRound15min { get; private set; }

    public static VarDefD TimeRelNoRound { get; private set; }

    public static VarDefD X { get; private set; }

    public static VarDefD Y { get; private set; }

    public static VarDefD SimTime { get; private set; }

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

     public static VarDefD DMaxDrop28d { get; private set; }

     public static VarDefD TempD { get; private set; }

     public static VarDefD KappaTemp { get; private set; }

     public static VarDefD TimeD { get; private set; }

     public static VarDefD KappaTime { get; private set; }

     public static VarDefD Vct { get; private set; }

     /// <summary>
     /// Declared as VarDefI, so its constructor in Init takes an int predicate and no trailing
     /// integer argument.
     /// </summary>
     public static VarDefI Dmax { get; private set; }

     public static VarDefD WindVelocity { get; private set; }

     public static VarDefD AirTemp { get; private set; }

     public static VarDefD StartTemp { get; private set; }

     public static VarDefD CastingTemp { get; private set; }

     public static VarDefD EventTime { get; private set; }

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

     /// <summary>
     /// The three date-time definitions use their own types, and each is constructed from a single
     /// text argument with no unit or range.
     /// </summary>
     public static VarDefDT StartTimePoint { get; private set; }

     public static VarDefDT RealTimePoint { get; private set; }

     public static VarDefDTSecondFraction RealTimePointSecondFraction { get; private set; }

     public static VarDefD HTC { get; private set; }

     public static VarDefD HeatCond { get; private set; }

     public static VarDefD Thickness { get; private set; }

     public static VarDefD DiagViewMinHeight { get; private set; }

     public static VarDefD DiagViewWidth { get; private set; }

     public static VarDefD DiagViewHeight { get; private set; }

     public static VarDefI PageNumber { get; private set; }

     public static VarDefD PageSize { get; private set; }

     public static VarDefD PageMargin { get; private set; }

     public static VarDefI GeneralInteger { get; private set; }

      public static VarDefD HydrationHeat { get; private set; }

     public static VarDefI PicSizePix { get; private set; }

     public static VarDefD PicSizeCm { get; private set; }

     public static VarDefD PosUm { get; private set; }

     public static VarDefD ForcekN { get; private set; }

     public static VarDefD CrossSectionArea { get; private set; }

     public static VarDefD MeasuringLength { get; private set; }

     public static VarDefD Fct { get; private set; }

     public static VarDefD Emodulus { get; private set; }

     public static VarDefD Eref { get; private set; }

     public static VarDefD Se { get; private set; }

     public static VarDefD Ne { get; private set; }

     public static VarDefD Deltat0 { get; private set; }

     public static VarDefD Deltat1 { get; private set; }

     public static VarDefD AValue { get; private set; }

     public static VarDefD Compliance { get; private set; }

     public static VarDefD AMin { get; private set; }

     public static VarDefD AMax { get; private set; }

     public static VarDefD TimeA { get; private set; }

     public static VarDefD Na { get; private set; }

     public static VarDefD TimeS0 { get; private set; }

     public static VarDefD TimeS1 { get; private set; }

     public static VarDefD EthaSH { get; private set; }

     public static VarDefD EpsSUu { get; private set; }

     /// <summary>
     /// VarDefDE definitions are constructed with the same five-argument shape as VarDefD.
     /// </summary>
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

     /// <summary>
     /// The four VarDefDG definitions also take the five-argument shape: text, unit, predicate,
     /// range text and integer.
     /// </summary>
     public static VarDefDG LoadDuration { get; private set; }

     public static VarDefDG Age { get; private set; }

     public static VarDefDG Tau { get; private set; }

     public static VarDefDG Relaxation { get; private set; }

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

     public static VarDefD TightHouseDelayDays { get; private set; }

     public static VarDefD DryingDelayDays { get; private set; }

     public static VarDefD IndoorDelayDays { get; private set; }

     public static VarDefD VCDiff { get; private set; }

     public static VarDefD Z { get; private set; }

     public static VarDefD VC { get; private set; }

     public static VarDefD VP { get; private set; }

     public static VarDefD We { get; private set; }

     public static VarDefD Wn { get; private set; }

     public static VarDefD DepthPercent { get; private set; }

    /// <summary>
    /// Runs once, before the first access to any static member, so NFI and all definitions exist
    /// before a Parse method or property is reached. If Init throws here, the type fails to
    /// initialise, and every later access raises TypeInitializationException.
    /// </summary>
    static VariableHandler()
    {
      Init();
    }

    /// <summary>
    /// Public, so it can be called again. Each call clones NFI afresh from the culture current at
    /// that moment and replaces every definition with a new object. References that callers kept to
    /// the earlier objects still point at the old instances.
    /// </summary>
    public static void Init()
    {
      // Called first, ahead of the VarDefDT constructions further down, so whatever VarDefDT.Init
      // prepares is in place before they run.
      VarDefDT.Init();

      // The NumberFormatInfo of the current culture can be read-only, and setting a property on a
      // read-only instance throws InvalidOperationException; Clone returns a writable copy. Only
      // the decimal separator is changed, so the sign, group separator and other settings still
      // come from the current culture.
      NFI = (NumberFormatInfo)NumberFormatInfo.CurrentInfo.Clone();
      // This must be a dot because FilterComma2Dot has already turned every comma into one. With a
      // culture whose own separator is a comma, an unmodified format would reject '3.5' and
      // therefore every swapped input.
      NFI.NumberDecimalSeparator = ".";

      // Both bounds are open: -100 and 200 are rejected, while -99.9 and 199.9 pass. Most VarDefD
      // constructions follow this shape: text, unit, predicate, range text, then an integer (here
      // 1).
      T = new VarDefD(
          Xlator.XI("c694adf3-1959-4350-918c-1ae46f7eef14", "Temperatur"),
          "°C",
          (double d) => (-100.0 < d) && (d < 200.0),
          "-100.0 < ___ < 200.0",
          1);

      // The lower bound is closed and the upper bound open: 0 is accepted, 2000 is not.
      Fcc = new VarDefD(
          Xlator.XI("8826d857-8eaf-42e4-8c28-a8080f8520de", "Tryckhållfasthet"),
          "MPa",
          (double d) => (0.0 <= d) && (d < 2000.0),
          "0.0 <= ___ < 2000.0",
          1);

      // teh and ted get the same text argument, the same range and the same trailing 2, and differ
      // only in unit. The same 200000 limit therefore covers a span 24 times longer in ted (days)
      // than in teh (hours).
      teh = new VarDefD(
          Xlator.XI("ef59951a-26a0-4692-989c-a03fba2888cd", "Mognadsålder"),
          "h",
          (double d) => (0.0 <= d) && (d < 200000.0),
          "0.0 <= ___ < 200000.0",
          2);

      ted = new VarDefD(
          Xlator.XI("7fdf54e0-8e2d-42b3-94b4-9d51d0e15781", "Mognadsålder"),
          "d",
          (double d) => (0.0 <= d) && (d < 200000.0),
          "0.0 <= ___ < 200000.0",
          2);

      // Passes 4.0 as a sixth argument; EventTime is the only other definition that does so. The
      // range admits negative values down to, but not including, -10000.
      TimeRelRound15min = new VarDefD(
          Xlator.XI("8337cabf-c4dc-4809-bf4c-ed85e7f77ee3", "Relativ tid"),
          "h",
          (double d) => (-10000.0 < d) && (d < 200000.0),
          "-10000.00 < ___ < 200000.00",
          2, 4.0);

      // Same text, unit, range and integer as TimeRelRound15min, but without the sixth argument
      // 4.0.
      TimeRelNoRound = new VarDefD(
          Xlator.XI("5f484510-2ca8-48ee-ad27-c4cbad909346", "Relativ tid"),
          "h",
          (double d) => (-10000.0 < d) && (d < 200000.0),
          "-10000.00 < ___ < 200000.00",
          2);

      // The predicate accepts every double, NaN and infinities included, because it never looks at
      // d. The range text is empty. Y below is built the same way.
      X = new VarDefD(
          Xlator.XI("57663156-9ce8-4253-93ae-b94eb5fa83bf", "X"),
          "m",
          (double d) => true,
          "",
          3);

      Y = new VarDefD(
          Xlator.XI("e0dc2c06-841e-4261-8708-c06a6a79e61b", "Y"),
          "m",
          (double d) => true,
          "",
          3);

      // Zero is excluded: 0 fails, 0.5 passes and 10000 fails. The trailing integer is 0.
      SimTime = new VarDefD(
          Xlator.XI("f9396186-4f29-489d-8757-bbde685103cd", "Simuleringslängd"),
          "d",
          (double d) => (0.0 < d) && (d < 10000.0),
          "0 < ___ < 10000",
          0);

      // Closed at both ends: 1.0 and 100000.0 are themselves accepted.
      Density = new VarDefD(
          Xlator.XI("b00d7ba5-7138-4314-909a-bc467d263565", "Densitet"),
          "kg/m³",
          (double d) => (1.0 <= d) && (d <= 100000.0),
          "1.0 <= ___ <= 100000.0",
          1);

      HeatCap = new VarDefD(
          Xlator.XI("46a3bf68-f10e-476d-81f3-cd508e80e70c", "Värmekapacitivitet"),
          "J/(K·kg)",
          (double d) => (1.0 <= d) && (d <= 10000.0),
          "1.0 <= ___ <= 10000.0",
          1);

      // Closed range: 100 and 2000 are both accepted, 99.9 is not.
      CemCont = new VarDefD(
          Xlator.XI("972cb5c2-74ac-4c0c-b3cb-533b8fdafb4d", "Cementhalt"),
          "kg/m³",
          (double d) => (100.0 <= d) && (d <= 2000.0),
          "100.0 <= ___ <= 2000.0",
          1);

      // te_ini and te_fin share teh's range, 0 to just under 200000, but pass 1 instead of 2 as
      // the trailing integer.
      te_ini = new VarDefD(
          Xlator.XI("47b1562d-11f3-4908-a6c6-da90db16c3e6", "te_ini"),
          "h",
          (double d) => (0.0 <= d) && (d < 200000.0),
          "0.0 <= ___ < 200000.0",
          1);

      te_fin = new VarDefD(
          Xlator.XI("a775bf75-8668-4552-8541-8e9763aa28dc", "te_fin"),
          "h",
          (double d) => (0.0 <= d) && (d < 200000.0),
          "0.0 <= ___ < 200000.0",
          1);

      // Unlike te_ini and te_fin, this range allows negative values: -10 through 10 inclusive.
      te0 = new VarDefD(
          Xlator.XI("b0d527b8-51e5-488e-9ca0-38db9acc7993", "te0"),
          "h",
          (double d) => (-10.0 <= d) && (d <= 10.0),
          "-10.0 <= ___ <= 10.0",
          1);

      // BetaD, ThetaRef and Kappa3 each come in four variants (plain, _ini, _set, _fin). The
      // variants of each receive identical units, predicates, range texts and trailing integers;
      // only the text passed to Xlator.XI differs.
      BetaD = new VarDefD(
          Xlator.XI("b73ed7dc-dda7-45a0-89da-37ca9c731509", "BetaD"),
          "-",
          (double d) => (0.5 <= d) && (d <= 2),
          "0.5 <= ___ <= 2.0",
          1);

      // The upper bound is written as the int 10000, which is promoted to double in d <= 10000, so
      // it compares the same as 10000.0.
      ThetaRef = new VarDefD(
          Xlator.XI("5b2d0a4c-5822-4dec-9244-d04d96728a1a", "ThetaRef"),
          "K",
          (double d) => (1000.0 <= d) && (d <= 10000),
          "1000.0 <= ___ <= 10000.0",
          0);

      Kappa3 = new VarDefD(
          Xlator.XI("4d748fc7-7faf-456c-9927-3a12c0d771fd", "Kappa3"),
          "-",
          (double d) => (0.1 <= d) && (d <= 0.9),
          "0.1 <= ___ <= 0.9",
          3);

      BetaD_ini = new VarDefD(
          Xlator.XI("4e706d36-8e04-4f2a-b52f-417047c3c901", "BetaD_ini"),
          "-",
          (double d) => (0.5 <= d) && (d <= 2),
          "0.5 <= ___ <= 2.0",
          1);

      ThetaRef_ini = new VarDefD(
          Xlator.XI("5a56c127-ad14-47a4-a993-8cf09c550475", "ThetaRef_ini"),
          "K",
          (double d) => (1000.0 <= d) && (d <= 10000),
          "1000.0 <= ___ <= 10000.0",
          0);

      Kappa3_ini = new VarDefD(
          Xlator.XI("0646e3af-a0d1-4082-8e64-bec304712a9f", "Kappa3_ini"),
          "-",
          (double d) => (0.1 <= d) && (d <= 0.9),
          "0.1 <= ___ <= 0.9",
          3);

      BetaD_set = new VarDefD(
          Xlator.XI("d5099be1-a665-4fd1-b832-561eebaa6dd6", "BetaD_set"),
          "-",
          (double d) => (0.5 <= d) && (d <= 2),
          "0.5 <= ___ <= 2.0",
          1);

      ThetaRef_set = new VarDefD(
          Xlator.XI("c8549e8f-6110-40f1-b383-2d668994c4ce", "ThetaRef_set"),
          "K",
          (double d) => (1000.0 <= d) && (d <= 10000),
          "1000.0 <= ___ <= 10000.0",
          0);

      Kappa3_set = new VarDefD(
          Xlator.XI("33a63710-9714-4910-b3c5-e87ebc07596c", "Kappa3_set"),
          "-",
          (double d) => (0.1 <= d) && (d <= 0.9),
          "0.1 <= ___ <= 0.9",
          3);

      BetaD_fin = new VarDefD(
          Xlator.XI("f16fc984-6e81-4b33-af26-ac492d8b07e9", "BetaD_fin"),
          "-",
          (double d) => (0.5 <= d) && (d <= 2),
          "0.5 <= ___ <= 2.0",
          1);

      ThetaRef_fin = new VarDefD(
          Xlator.XI("b650809d-bec1-4596-9ee5-6327723097c7", "ThetaRef_fin"),
          "K",
          (double d) => (1000.0 <= d) && (d <= 10000),
          "1000.0 <= ___ <= 10000.0",
          0);

      Kappa3_fin = new VarDefD(
          Xlator.XI("158d7663-a5bb-4ac7-ad62-a943c2df86c4", "Kappa3_fin"),
          "-",
          (double d) => (0.1 <= d) && (d <= 0.9),
          "0.1 <= ___ <= 0.9",
          3);

      // TimeFresh and TimeSurf get identical open ranges: 0 and 100 fail, 0.1 passes.
      TimeFresh = new VarDefD(
          Xlator.XI("059d7b91-ad3d-49c4-8dfa-66097e6658a0", "TimeFresh"),
          "h",
          (double d) => (0.0 < d) && (d < 100.0),
          "0.0 < ___ < 100.0",
          1);

      TimeSurf = new VarDefD(
          Xlator.XI("831aff1f-b677-47f3-802a-85f81e92cabe", "TimeSurf"),
          "h",
          (double d) => (0.0 < d) && (d < 100.0),
          "0.0 < ___ < 100.0",
          1);

      // Much narrower than Fcc: above 0 and up to 2.0 inclusive, so 2.0 passes and 2.01 fails.
      Fcc_set = new VarDefD(
          Xlator.XI("3032032b-5321-4809-ad74-37510fb5c7bc", "Fcc_set"),
          "MPa",
          (double d) => (0.0 < d) && (d <= 2.0),
          "0.0 < ___ <= 2.0",
          1);

      // Closed from 10 to 200, so a value of 5 is rejected even though Fcc would accept it.
      Fcc28d = new VarDefD(
          Xlator.XI("5eb21532-2555-4c15-b015-3b0a4d8ae289", "Fcc28d"),
          "MPa",
          (double d) => (10.0 <= d) && (d <= 200.0),
          "10.0 <= ___ <= 200.0",
          1);

      // N_set allows values up to just under 6, while Ncc28d below stops just under 3. Both
      // exclude 0.
      N_set = new VarDefD(
          Xlator.XI("7eae5958-f7c7-4ad5-bdfb-ce3425d98d16", "N_set"),
          "-",
          (double d) => (0.0 < d) && (d < 6.0),
          "0.0 < ___ < 6.0",
          3);

      Ncc28d = new VarDefD(
          Xlator.XI("dfe53171-f771-4c20-87a5-e2527dc61f97", "N_cc28d"),
          "-",
          (double d) => (0.0 < d) && (d < 3.0),
          "0.0 < ___ < 3.0",
          3);

      s = new VarDefD(
          Xlator.XI("e9042d37-6600-4be0-a47a-ac3ebc2b04b5", "s"),
          "-",
          (double d) => (0.0 < d) && (d < 1.0),
          "0.0 < ___ < 1.0",
          3);

      // Wu and Wu_k get the same text argument and trailing 0. Their units differ by a factor of
      // 1000, and the bounds scale with them: 100000–900000 J/kg here against 100–900 kJ/kg below.
      Wu = new VarDefD(
          Xlator.XI("db9d6899-bb9b-4aa1-8aff-3a33b3f41834", "Wu"),
          "J/kg",
          (double d) => (100000.0 <= d) && (d <= 900000.0),
          "100000.0 <= ___ <= 900000.0",
          0);

      Wu_k = new VarDefD(
          Xlator.XI("da07118e-3e25-444b-870d-0a82f1ab35b5", "Wu"),
          "kJ/kg",
          (double d) => (100.0 <= d) && (d <= 900.0),
          "100.0 <= ___ <= 900.0",
          0);

      // Half-open: 1.0 is accepted, 50.0 is not.
      t1 = new VarDefD(
          Xlator.XI("949a6f85-371d-4aca-9106-87eb52f22f91", "t1"),
          "h",
          (double d) => (1.0 <= d) && (d < 50.0),
          "1.0 <= ___ < 50.0",
          3);

      Kappa1 = new VarDefD(
          Xlator.XI("a06386f9-b5ad-49b5-9ae2-e8c0930dd202", "Kappa1"),
          "-",
          (double d) => (0.0 < d) && (d < 5.0),
          "0.0 < ___ < 5.0",
          3);

      // Closed from 0 to 0.5, so 0 itself is allowed.
      DMaxDrop28d = new VarDefD(
          Xlator.XI("f94f1309-88a0-4893-b846-bd67ef059918", "DMaxDrop28d"),
          "-",
          (double d) => (0.0 <= d) && (d <= 0.5),
          "0.0 <= ___ <= 0.5",
          3);

      // TempD and TimeD start at 20 and 15 respectively, and their two companion definitions share
      // a closed 1–10 range.
      TempD = new VarDefD(
          Xlator.XI("21d2a833-6741-48e9-b80e-bc59d9abf0cb", "TempD"),
          "°C",
          (double d) => (20.0 <= d) && (d <= 100.0),
          "20.0 <= ___ <= 100.0",
          1);

      KappaTemp = new VarDefD(
          Xlator.XI("48f49971-28e3-4417-a7e0-507590ce2eb2", "KappaTemp"),
          "-",
          (double d) => (1.0 <= d) && (d <= 10.0),
          "1.0 <= ___ <= 10.0",
          3);

      TimeD = new VarDefD(
          Xlator.XI("1c743839-0df4-4f9f-b03e-496744a2882e", "TimeD"),
          "h",
          (double d) => (15.0 <= d) && (d < 1000.0),
          "15.0 <= ___ < 1000.0",
          1);

      KappaTime = new VarDefD(
          Xlator.XI("f77dd575-1c70-44b3-9c86-01efeb713268", "KappaTime"),
          "-",
          (double d) => (1.0 <= d) && (d <= 10.0),
          "1.0 <= ___ <= 10.0",
          3);

      // Closed range: 0.1 and 1.0 are both accepted.
      Vct = new VarDefD(
          Xlator.XI("ecdf44e0-780e-486c-b127-df28aa529bd9", "Vct_ekv"),
          "-",
          (double d) => (0.1 <= d) && (d <= 1.0),
          "0.10 <= ___ <= 1.00",
          2);

      // Bounds are written as ints, and both are open: 0 and 100 fail.
      WindVelocity = new VarDefD(
          Xlator.XI("1c3718fc-308f-41db-9341-2c2cbaf8dcc5", "Vindhastighet"),
          "m/s",
          (double d) => (0 < d) && (d < 100),
          "0 < ___ < 100",
          0);

      // Both bounds are open: -100 and 100 are rejected.
      AirTemp = new VarDefD(
          Xlator.XI("f9b42a85-3a20-4561-a201-473063fa8568", "Lufttemperatur"),
          "°C",
          (double d) => (-100.0 < d) && (d < 100),
          "-100.0 < ___ < 100.0",
          1);

      // Closed at both ends, unlike AirTemp above: -100 and 100 pass here.
      StartTemp = new VarDefD(
          Xlator.XI("1e34e2f8-2867-4d33-b0ae-47f9f638c978", "Starttemperatur"),
          "°C",
          (double d) => (-100.0 <= d) && (d <= 100),
          "-100.0 <= ___ <= 100.0",
          0);

      // Closed range: 5 and 60 are accepted, 4.9 and 60.1 are not.
      CastingTemp = new VarDefD(
          Xlator.XI("9b0e198c-1de0-48f2-a4c9-ba07e24bce1d", "Gjuttemperatur"),
          "°C",
          (double d) => (5.0 <= d) && (d <= 60),
          "5.0 <= ___ <= 60.0",
          0);

      // Has only a lower bound, so any non-negative time passes, however large. Like
      // TimeRelRound15min, it passes 4.0 as a sixth argument.
      EventTime = new VarDefD(
          Xlator.XI("0b364e0f-224d-4a79-88da-dd68bf0b1c01", "Tidpunkt"),
          "h",
          (double d) => (0 <= d),
          "0.00 <= ___",
          2, 4.0);

      // Only positivity is checked, for both filling-speed definitions: 0 fails, any positive
      // value passes.
      FillingHeightSpeed = new VarDefD(
          Xlator.XI("1a946c88-9b80-475a-9c65-763d70a00bab", "Gjuthastighet"),
          "m/h",
          (double d) => (0.0 < d),
          "0.0 < ___",
          1);

      FillingVolumeSpeed = new VarDefD(
          Xlator.XI("581cad77-95dd-49f2-85ea-eb10c2d52e69", "Gjuthastighet"),
          "m³/h",
          (double d) => (0.0 < d),
          "0.0 < ___",
          1);

      StructureLength = new VarDefD(
          Xlator.XI("c06348de-0ddd-4e34-bce7-b37e847ba46c", "Konstruktionslängd"),
          "m",
          (double d) => (0 < d),
          "0.000 <= ___",
          3);

      // Closed range: -1000 and 1000 are both accepted.
      GeoPos = new VarDefD(
          Xlator.XI("cc9a52cf-a47c-4d4a-8751-ec7d181718c7", "Geometrisk position"),
          "m",
          (double d) => (-1000 <= d) && (d <= 1000),
          "-1000.000 <= ___ <= 1000.000",
          3);

      // Closed range: 0.002 is accepted, 0.001 is not.
      Size = new VarDefD(
          Xlator.XI("e227bbae-a2f6-415f-a44f-e282568f137b", "Elementstorlek"),
          "m",
          (double d) => (0.002 <= d) && (d <= 1),
          "0.002 <= ___ <= 1.000",
          3);

      // 0 is rejected, 1.0 is accepted.
      SizeDist = new VarDefD(
          Xlator.XI("bc70ba6f-9bb8-4002-8dfa-c032458003d2", "Avstånd"),
          "m",
          (double d) => (0.0 < d) && (d <= 1.0),
          "0.000 < ___ <= 1.000",
          3);

      // Shares Kappa3's closed 0.1–0.9 range.
      SizeChangeRate = new VarDefD(
          Xlator.XI("c38b227a-17eb-4869-9493-ff002d075252", "Förändringstakt"),
          "-",
          (double d) => (0.1 <= d) && (d <= 0.9),
          "0.100 <= ___ <= 0.900",
          3);

      // Closed 0–100 with trailing integer 0; DepthPercent further down excludes both ends.
      Percent = new VarDefD(
          Xlator.XI("bc4f034c-6f61-4711-b2a0-aa4cecae08a1", "Percent"),
          "%",
          (double d) => (0.0 <= d) && (d <= 100.0),
          "0 <= ___ <= 100",
          0);

      // Open at both ends: 0.5 and 2 themselves fail.
      EnergyCorrFactor = new VarDefD(
          Xlator.XI("b893b964-77f2-4e26-aaa1-38af59ff116c", "EnergyCorrFactor"),
          "-",
          (double d) => (0.5 < d) && (d < 2),
          "0.5 < ___ < 2.0",
          3);

      // Closed range: 100 and 1000 are both accepted.
      CutOffTime = new VarDefD(
          Xlator.XI("ea322a81-b558-4922-b0bb-9780d1cc1a77", "CutOffTime"),
          "h",
          (double d) => (100.0 <= d) && (d <= 1000),
          "100 <= ___ <= 1000",
          0);

      // The constant form starts at 0 inclusive; the varying form below also allows negatives down
      // to -10000.
      RadiationPowerConst = new VarDefD(
          Xlator.XI("80e3d64e-7dd7-450d-98bd-50fcc2ed201d", "Strålningseffekt"),
          "W/m²",
          (double d) => (0.0 <= d) && (d <= 10000),
          "0.0 <= ___ <= 10000.0",
          1);

      RadiationPowerVarying = new VarDefD(
          Xlator.XI("ab09b156-ca46-4ed4-944e-500c6776a601", "Strålningseffekt"),
          "W/m²",
          (double d) => (-10000.0 <= d) && (d <= 10000),
          "-10000.0 <= ___ <= 10000.0",
          1);

      // Only positivity is checked.
      CableHeatingPower = new VarDefD(
          Xlator.XI("b380fa39-92bc-4be1-b15b-3ec3f2946c4f", "Effekt värmekabel"),
          "W/m",
          (double d) => (0.0 < d),
          "0.0 < ___",
          1);

      // VarDefI constructions take an int predicate and no trailing integer. Here any count of 1
      // or more passes.
      CableHeatingCount = new VarDefI(
          Xlator.XI("bdd538bb-b1a3-4611-bb6f-4a2e92361713", "Antal värmekabelar i serie"),
          "st",
          (int d) => 0 < d,
          "0 < ___");

      PipeCoolingCount = new VarDefI(
          Xlator.XI("bed176d9-4ff7-4074-933f-d97396c779b8", "Antal kylrör i serie"),
          "st",
          (int d) => 0 < d,
          "0 < ___");

      // Strictly greater than 3, so 4 is the smallest accepted count.
      PipeCoolingVertexCount = new VarDefI(
          Xlator.XI("ff3a2e5c-cabe-4eeb-a4b2-8893e7bebf17", "Antal hörn för kylrör i nät"),
          "st",
          (int d) => 3 < d,
          "3 < ___");

      // Open range: 0 and 100 are rejected.
      PipeCoolingT = new VarDefD(
          Xlator.XI("83357b75-57b3-4ad1-a75f-ec5124bb1315", "Medients temperatur"),
          "°C",
          (double d) => (0.0 < d) && (d < 100.0),
          "0.0 < ___ < 100.0",
          1);

      PipeCoolingRadius = new VarDefD(
          Xlator.XI("142978e8-7760-4a57-b20e-bdff629f8cdd", "Rörradie"),
          "m",
          (double d) => (0.0 < d) && (d <= 1000.0),
          "0.000 < ___ <= 1000.000",
          3);

      // 0 is rejected, 1.0 is accepted.
      SamplePointDepth = new VarDefD(
          Xlator.XI("9f90a345-f39f-441a-901e-34cdc369d6ab", "Djup för samplingspunkt"),
          "m",
          (double d) => (0.0 < d) && (d <= 1.0),
          "0.000 < ___ <= 1.000",
          3);

      // Open range with trailing integer 2: 0 and 1 are rejected.
      SamplePointRelPos = new VarDefD(
          Xlator.XI("fe960571-0529-4cc8-a0b9-da997253f08b", "Relativ position för samplingspunkt"),
          "-",
          (double d) => (0.0 < d) && (d < 1.0),
          "0.00 < ___ < 1.00",
          2);

      SamplePointWeight = new VarDefD(
          Xlator.XI("b2e0b4e8-6fe1-4465-b754-5b603a6613d4", "Vikt för samplingspunkt"),
          "-",
          (double d) => (0.0 < d) && (d <= 10.0),
          "0.0 < ___ <= 10.0",
          1);

      // Above 0 and up to 1 inclusive.
      FccGlatt = new VarDefD(
          Xlator.XI("82567715-88ee-4a25-842d-8eb52bdba4a5", "Glättningshållfasthet"),
          "MPa",
          (double d) => (0.0 < d) && (d <= 1.0),
          "0.00 < ___ <= 1.00",
          2);

      // Each of the three date-time definitions gets only the result of Xlator.XI; no unit,
      // predicate or range text is passed here.
      StartTimePoint = new VarDefDT(
          Xlator.XI("92db8fca-fc5c-4600-9fec-b7f30a3fd0d9", "Starttidpunkt (realtid)"));

      RealTimePoint = new VarDefDT(
          Xlator.XI("d9952eec-f094-42e7-aa32-241a1a141d57", "Tidpunkt (realtid)"));

      RealTimePointSecondFraction = new VarDefDTSecondFraction(
          Xlator.XI("42a4749f-d3d5-4824-99c4-41e023d6ba3c", "Tidpunkt (realtid)"));

      // HTC and HeatCond get the same range: 0 is rejected, 10000 is accepted.
      HTC = new VarDefD(
          Xlator.XI("8c09b0ed-3d6f-4df8-83d5-8edaf9733cfd", "Värmeövergångstal"),
          "W/(m²·K)",
          (double d) => (0 < d) && (d <= 10000),
          "0.00 < ___ <= 10000.00",
          3);

      HeatCond = new VarDefD(
          Xlator.XI("597cfe1c-10ff-4f5c-99ac-c7e43add8e8a", "Värmekonduktivitet"),
          "W/(m·K)",
          (double d) => (0 < d) && (d <= 10000),
          "0.00 < ___ <= 10000.00",
          3);

      Thickness = new VarDefD(
          Xlator.XI("58f57791-6c81-4337-a986-ccd79531cb26", "Tjocklek"),
          "m",
          (double d) => (0 < d) && (d <= 10),
          "0.000 <= ___ <= 10.000",
          4);

      // Only a lower bound of 5 is checked. DiagViewWidth, DiagViewHeight and PageSize use the
      // same predicate.
      DiagViewMinHeight = new VarDefD(
          Xlator.XI("f386cc97-1ece-4411-9c62-d6daa72d6269", "Min. höjd för diagramvy"),
          "cm",
          (double d) => (5 <= d),
          "5.0 <= ___ ",
          1);

      DiagViewWidth = new VarDefD(
          Xlator.XI("ca701ecf-cbf9-4bf2-be0c-cd7ae0171eda", "Bredd för diagramvy"),
          "cm",
          (double d) => (5 <= d),
          "5.0 <= ___ ",
          1);

      DiagViewHeight = new VarDefD(
          Xlator.XI("7487de70-00e7-4a6f-b56c-f35317476615", "Höjd för diagramvy"),
          "cm",
          (double d) => (5 <= d),
          "5.0 <= ___ ",
          1);

      // Empty unit string; the predicate accepts 1 and above.
      PageNumber = new VarDefI(
          Xlator.XI("a5d91ea3-7b94-4166-b178-2148af5ceeb7", "Sidnummer"),
          "",
          (int d) => 0 < d,
          "0 < ___");

      PageSize = new VarDefD(
          Xlator.XI("674760c3-eac5-4bba-bf1a-4fde98593c2a", "Sidstorlek"),
          "cm",
          (double d) => (5 <= d),
          "5.0 <= ___ ",
          1);

      // Only a lower bound of 0.5 is checked.
      PageMargin = new VarDefD(
          Xlator.XI("bea7e180-8624-4d72-a59f-1e971beadabd", "Sidmarginal"),
          "cm",
          (double d) => (0.5 <= d),
          "0.5 <= ___ ",
          1);

      // Accepts every int, with an empty unit and an empty range text.
      GeneralInteger = new VarDefI(
          Xlator.XI("6a6fd4a6-c437-43e3-bd21-33067cc742db", "Antal"),
          "",
          (int d) => true,
          "");

      // Zero is allowed and there is no upper limit.
      HydrationHeat = new VarDefD(
          Xlator.XI("f0c8ad98-f052-41ec-9d31-72e5db366759", "Hydratationsvärme"),
          "kJ/kg",
          (double d) => 0 <= d,
          "0.00 <= ___ ",
          2);

      // 100 itself is accepted.
      PicSizePix = new VarDefI(
          Xlator.XI("ddacf9d1-9509-4d6e-bb27-ecb9bab29884", "Bildstorlek"),
          "pixlar",
          (int d) => 100 <= d,
          "100 <= ___");

      PicSizeCm = new VarDefD(
          Xlator.XI("3d3a8496-4346-40f7-bd05-035f3da9806d", "Bildstorlek"),
          "cm",
          (double d) => (1 <= d),
          "1.0 <= ___ ",
          1);

      // The predicate accepts 1 and above.
      Dmax = new VarDefI(
          Xlator.XI("101bbcab-06cd-492e-84e2-afd6040cef2b", "Dmax"),
          "mm",
          (int d) => 0 < d,
          "0 <= ___");

      // Unrestricted like X and Y, but with trailing integer 5; ForcekN below is built the same
      // way.
      PosUm = new VarDefD(
          Xlator.XI("70d5ba16-6f3d-4ff5-ae8d-b972cd4eee4f", "Position"),
          "μm",
          (double d) => true,
          "",
          5);

      ForcekN = new VarDefD(
          Xlator.XI("54023691-e564-4abd-9769-330c3dd4590c", "Kraft"),
          "kN",
          (double d) => true,
          "",
          5);

      // CrossSectionArea and MeasuringLength accept zero and anything above, with trailing integer
      // 5.
      CrossSectionArea = new VarDefD(
          Xlator.XI("da54c946-f94b-4aa5-84ad-d440e5c5c32e", "Tvärsnittsyta"),
          "m²",
          (double d) => 0 <= d,
          "0.0 <= ___ ",
          5);

      MeasuringLength = new VarDefD(
          Xlator.XI("c09b3bc9-dd51-4139-aebe-a86d897f1eea", "Mätlängd"),
          "m",
          (double d) => 0 <= d,
          "0.0 <= ___ ",
          5);

      Fct = new VarDefD(
          Xlator.XI("2fb60ba5-2a45-452f-adb3-794cac437070", "Draghållfasthet"),
          "MPa",
          (double d) => (0.0 <= d) && (d < 2000.0),
          "0.0 <= ___ < 200.0",
          2);

      // Emodulus and Eref get identical unit, range and integer; only the text argument differs.
      Emodulus = new VarDefD(
          Xlator.XI("8819c06f-30fd-47c5-8022-fc962a260122", "E-modul"),
          "GPa",
          (double d) => (0.0 < d) && (d < 2000.0),
          "0.0 < ___ < 2000.0",
          1);

      Eref = new VarDefD(
          Xlator.XI("c8d7b269-115e-44e2-a0a4-3b9870b1da84", "E_ref"),
          "GPa",
          (double d) => (0.0 < d) && (d < 2000.0),
          "0.0 < ___ < 2000.0",
          1);

      // Open range: 0 and 1 are rejected.
      Se = new VarDefD(
          Xlator.XI("60a9b992-9c99-4e07-8046-ff361e02be28", "s_e"),
          "-",
          (double d) => (0.0 < d) && (d < 1.0),
          "0.0 < ___ < 1.0",
          3);

      Ne = new VarDefD(
          Xlator.XI("8e008346-7d18-4ec6-8991-1f710bf0e28a", "n_e"),
          "-",
          (double d) => (0.0 < d) && (d < 10.0),
          "0.0 < ___ < 10.0",
          3);

      // Deltat0 is limited to just under 1 day and Deltat1 to just under 10 days. Both exclude 0
      // and pass trailing integer 4.
      Deltat0 = new VarDefD(
          Xlator.XI("5eec5ff0-b0f9-46c8-bbb7-30a27957e001", "Delta_t0"),
          "d",
          (double d) => (0.0 < d) && (d < 1.0),
          "0.0 < ___ < 1.0",
          4);

      Deltat1 = new VarDefD(
          Xlator.XI("07702563-8e7e-40c0-b472-96b4c95fe968", "Delta_t1"),
          "d",
          (double d) => (0.0 < d) && (d < 10.0),
          "0.0 < ___ < 10.0",
          4);

      // AValue, AMin, AMax, TimeA and Na share the predicate 0 <= d < 200.
      AValue = new VarDefD(
          Xlator.XI("7a9cb9e2-8399-4c4d-9fc4-7975d614ee4d", "A-värde"),
          "-",
          (double d) => (0.0 <= d) && (d < 200.0),
          "0.0 <= ___ < 200.0",
          3);

      Compliance = new VarDefD(
          Xlator.XI("266a4b1a-fcaf-442f-adb9-ad46d421949b", "Komplians"),
          "10e-12/Pa",
          (double d) => (0.0 <= d) && (d < 200.0),
          "0.0 <= ___ < 200.0",
          2);

      AMin = new VarDefD(
          Xlator.XI("5ad587d0-55c7-4204-892e-c04e6f5d727a", "AMin"),
          "-",
          (double d) => (0.0 <= d) && (d < 200.0),
          "0.0 <= ___ < 200.0",
          3);

      AMax = new VarDefD(
          Xlator.XI("ed28d546-d6ba-4246-b256-16bc7e793c2c", "AMax"),
          "-",
          (double d) => (0.0 <= d) && (d < 200.0),
          "0.0 <= ___ < 200.0",
          3);

      TimeA = new VarDefD(
          Xlator.XI("8c7db945-4e49-4378-8589-e1973613402f", "t_a"),
          "d",
          (double d) => (0.0 <= d) && (d < 200.0),
          "0.0 <= ___ < 200.0",
          3);

      Na = new VarDefD(
          Xlator.XI("ce5cc2e2-6d43-4f74-9c21-25af284d16a2", "n_a"),
          "-",
          (double d) => (0.0 <= d) && (d < 200.0),
          "0.0 <= ___ < 200.0",
          3);

      // TimeS0 and TimeS1 share the 0 <= d < 200 predicate with unit h and trailing 2.
      TimeS0 = new VarDefD(
          Xlator.XI("78957932-3607-49c1-b9c9-b31b20915e03", "t_s0"),
          "h",
          (double d) => (0.0 <= d) && (d < 200.0),
          "0.0 <= ___ < 200.0",
          2);

      TimeS1 = new VarDefD(
          Xlator.XI("d89f5190-4240-4208-b051-78b30de39a55", "t_s1"),
          "h",
          (double d) => (0.0 <= d) && (d < 200.0),
          "0.0 <= ___ < 200.0",
          2);

      EthaSH = new VarDefD(
          Xlator.XI("9b61b57e-ef3c-4610-b31f-051898673d7f", "etha_sh"),
          "-",
          (double d) => (0.0 <= d) && (d < 10.0),
          "0.0 <= ___ < 200.0",
          3);

      // Allows negatives down to -1000 inclusive, while the upper bound 200 is excluded.
      EpsSUu = new VarDefD(
          Xlator.XI("4d8a92fc-1a03-412f-81f9-87ec1375131c", "eps_su"),
          "μ",
          (double d) => (-1000.0 <= d) && (d < 200.0),
          "-1000.0 <= ___ < 200.0",
          2);

      // Shares EpsSUu's predicate and range text, but its unit is '-' instead of 'μ' and its
      // trailing integer is 4 instead of 2.
      EpsSU = new VarDefDE(
          Xlator.XI("b63ce47d-0b25-4d54-8c1d-e845f8ac9388", "eps_su"),
          "-",
          (double d) => (-1000.0 <= d) && (d < 200.0),
          "-1000.0 <= ___ < 200.0",
          4);

      // AlfaHu and AlfaCu get identical arguments apart from the text.
      AlfaHu = new VarDefD(
          Xlator.XI("a085ee05-b870-49ef-8b9e-bf8f4fd6fb8a", "alfa_h"),
          "μ/K",
          (double d) => (0.0 <= d) && (d < 200.0),
          "0.0 <= ___ < 200.0",
          2);

      AlfaCu = new VarDefD(
          Xlator.XI("15815ba7-df4e-44ae-bbba-1f39c01a69ac", "alfa_c"),
          "μ/K",
          (double d) => (0.0 <= d) && (d < 200.0),
          "0.0 <= ___ < 200.0",
          2);

      // AlfaH and AlfaC mirror AlfaHu and AlfaCu with the same predicates, but with unit '1/K'
      // instead of 'μ/K' and trailing integer 4 instead of 2.
      AlfaH = new VarDefDE(
          Xlator.XI("84ec9b2d-54c4-4a88-aedf-09089e0f78ea", "alfa_h"),
          "1/K",
          (double d) => (0.0 <= d) && (d < 200.0),
          "0.0 <= ___ < 200.0",
          4);

       AlfaC = new VarDefDE(
          Xlator.XI("c5fa668b-c25e-47fc-a480-c84dd48a4195", "alfa_c"),
          "1/K",
          (double d) => (0.0 <= d) && (d < 200.0),
          "0.0 <= ___ < 200.0",
          4);

      // Closed at 0 and open at 200.
      StrainU = new VarDefD(
          Xlator.XI("4e970364-8035-47b1-ab77-139ac8014f61", "Töjning"),
          "μ",
          (double d) => (0.0 <= d) && (d < 200.0),
          "0.0 <= ___ < 200.0",
          3);

      // Same predicate and range text as T: both ends open.
      TDiff = new VarDefD(
          Xlator.XI("881f6496-5a9e-4bc6-aec7-703da0b8ef4a", "Temperaturdifferens"),
          "°C",
          (double d) => (-100.0 < d) && (d < 200.0),
          "-100.0 < ___ < 200.0",
          1);

      // Closed range: 0 and 10 are both accepted, unlike SamplePointWeight, which rejects 0.
      Weight = new VarDefD(
          Xlator.XI("37bec5c4-d002-4175-aa6d-ac1419b90e9b", "Vikt"),
          "-",
          (double d) => (0.0 <= d) && (d <= 10.0),
          "0.0 <= ___ <= 10.0",
          1);

      // Deltat2 accepts 0, while DeltaAge0, t0_age and FirstLoadDuration below require a strictly
      // positive value.
      Deltat2 = new VarDefD(
          Xlator.XI("7ff56948-c140-410d-ac2a-282278016917", "Delta_t2"),
          "d",
          (double d) => (0.0 <= d),
          "0.0 <= ___",
          4);

      DeltaAge0 = new VarDefD(
          Xlator.XI("98400dbb-2ac9-4015-9ebd-148a534a4866", "Delta_Age0"),
          "d",
          (double d) => (0.0 < d),
          "0.0 < ___",
          4);

      t0_age = new VarDefD(
          Xlator.XI("a68a7a6a-5b52-4f5e-961e-d514690005bb", "t0_age"),
          "d",
          (double d) => (0.0 < d),
          "0.0 < ___",
          4);

      FirstLoadDuration = new VarDefD(
          Xlator.XI("700b8a26-748d-40c5-88ae-aa40e9562a28", "Första lastvaraktigheten"),
          "d",
          (double d) => (0.0 < d),
          "0.0 < ___",
          4);

      // The predicate requires more than 3, so 4 is the smallest accepted value;
      // NumberOfLoadDecades uses the same test.
      NumberOfAges = new VarDefI(
          Xlator.XI("83aa6c34-5bb7-43dd-b62c-595bd0470dda", "Antal åldrar"),
          "-",
          (int d) => 3 < d,
          "3 <= ___");

      // The predicate accepts 1 and above; IntervalsPerLoadDecade below uses the same test.
      IntervalsPerAgeDecade = new VarDefI(
          Xlator.XI("8603bd17-86f4-43da-b19c-37f59574126d", "Intervall per åldersdekad"),
          "-",
          (int d) => 0 < d,
          "0 <= ___");

      NumberOfLoadDecades = new VarDefI(
          Xlator.XI("21f2550a-765a-482b-a7b2-4a1802bf7006", "Antal dekader för lastvaraktighet"),
          "-",
          (int d) => 3 < d,
          "3 <= ___");

      IntervalsPerLoadDecade = new VarDefI(
          Xlator.XI("1767bc5b-7e3b-4d21-ac23-ade5c45793da", "Intervall per dekad av lastvaraktighet"),
          "-",
          (int d) => 0 < d,
          "0 <= ___");

      // Each of the four VarDefDG definitions accepts any positive value and passes trailing
      // integer 5.
      LoadDuration = new VarDefDG(
          Xlator.XI("d5e3bbb0-87e4-4035-8526-cdb3c00f24ad", "Lastvaraktighet"),
          "d",
          (double d) => 0.0 < d,
          "0.0 < ___",
          5);

      Age = new VarDefDG(
          Xlator.XI("5f46c69e-f568-4bb0-b2f7-3a0d80a9ed6c", "Ålder"),
          "d",
          (double d) => 0.0 < d,
          "0.0 < ___",
          5);

      Tau = new VarDefDG(
          Xlator.XI("7364f3fa-d446-4f5a-91e2-23adb8f258f0", "Retardationstid"),
          "d",
          (double d) => 0.0 < d,
          "0.0 < ___",
          5);

      Relaxation = new VarDefDG(
          Xlator.XI("f8c87c8b-9410-42b9-ad67-1d23d5c2ba4f", "Relaxation"),
          "GPa",
          (double d) => 0.0 < d,
          "0.0 < ___",
          5);

      // Closed range: 0.5 and 1.0 are both accepted.
      AlfaCT = new VarDefD(
          Xlator.XI("c9c993a1-7e73-48b1-9d31-0161eb514c9c", "Alfa_ct"),
          "-",
          (double d) => (0.5 <= d) && (d <= 1.0),
          "0.500 <= ___ <= 1.000",
          3);

      // RhoT and RhoFi share a closed 0–1 range.
      RhoT = new VarDefD(
          Xlator.XI("9f1ae101-f2ca-409b-a04b-894c99576283", "Rho_T"),
          "-",
          (double d) => (0.0 <= d) && (d <= 1.0),
          "0.000 <= ___ <= 1.000",
          3);

      RhoFi = new VarDefD(
          Xlator.XI("48310674-61ad-4527-ba25-b4c7c647bb40", "Rho_fi"),
          "-",
          (double d) => (0.0 <= d) && (d <= 1.0),
          "0.000 <= ___ <= 1.000",
          3);

      // The lower bound 0.1 is itself rejected.
      Fct28d = new VarDefD(
          Xlator.XI("0dc3f438-586b-4559-b655-1c0c9fd337cd", "Fct28d"),
          "MPa",
          (double d) => (0.1 < d) && (d < 2000.0),
          "0.1 < ___ < 2000.0",
          2);

      // 0 is rejected, 1.0 is accepted.
      Beta1 = new VarDefD(
          Xlator.XI("1c7203f8-3ac3-406a-b352-98ffa2393feb", "Beta1"),
          "-",
          (double d) => (0.0 < d) && (d <= 1.0),
          "0.000 < ___ <= 1.000",
          3);

      // Half-open: -300 is rejected, 300 is accepted.
      Stress = new VarDefD(
          Xlator.XI("db17894d-0f18-4c28-a9f5-d609c892c78b", "Spänning"),
          "MPa",
          (double d) => (-300.0 < d) && (d <= 300.0),
          "-300.0 < ___ <= 300.0",
          1);

      // 0 is rejected, 30 is accepted.
      TimeZero = new VarDefD(
          Xlator.XI("7a46f0a3-7152-43df-88d7-755e665bdd91", "TimeZero"),
          "d",
          (double d) => (0.0 < d) && (d <= 30.0),
          "0.0 < ___ <= 30.0",
          3);

      // Allows 15 percent either side of 1: 0.85 through 1.15 inclusive.
      AdjRelaxFactor = new VarDefD(
          Xlator.XI("7f39f818-cd0c-49c5-b98f-f6050808f0db", "AdjRelax"),
          "-",
          (double d) => (0.85 <= d) && (d <= 1.15),
          "0.850 <= ___ <= 1.150",
          3);

      // Only positivity is checked, with trailing integer 0.
      StopAge = new VarDefD(
          Xlator.XI("c91e854b-c727-4f3e-affc-689517dedec7", "Stoppålder"),
          "h",
          (double d) => (0.0 < d),
          "0 < ___ ",
          0);


      // From here on, the first argument comes from Xlator.X, called with the text alone and no
      // identifier string. The trailing 10 is the largest integer passed to any definition.
      CoolingCoefficient = new VarDefD(
          Xlator.X("Avkylningstal"),
          "1/K",
          (double d) => (0.0 < d),
          "0 < ___ ",
          10);

      // RH and StartRH share a closed 0–100 range.
      RH = new VarDefD(
          Xlator.X("Relativ fuktighet"),
          "%",
          (double d) => (0.0 <= d) && (d <= 100.0),
          "0.0 <= ___ <= 100.0",
          1);

      StartRH = new VarDefD(
          Xlator.X("Start-RF"),
          "%",
          (double d) => (0.0 <= d) && (d <= 100.0),
          "0.0 <= ___ <= 100.0",
          1);

      // The four delay definitions all accept 0 and anything above, with trailing integer 0.
      StartClimateDelayDays = new VarDefD(
          Xlator.X("Övergå till klimatdata efter "),
          "dagar",
          (double d) => (0.0 <= d),
          "0.0 <= ___ ",
          0);

      TightHouseDelayDays = new VarDefD(
          Xlator.X("Tätt hus efter "),
          "dagar",
          (double d) => (0.0 <= d),
          "0.0 <= ___ ",
          0);

      DryingDelayDays = new VarDefD(
          Xlator.X(""),
          "dagar",
          (double d) => (0.0 <= d),
          "0.0 <= ___ ",
          0);

      IndoorDelayDays = new VarDefD(
          Xlator.X("Inomhusklimat efter "),
          "dagar",
          (double d) => (0.0 <= d),
          "0.0 <= ___ ",
          0);

      // Closed range: -100 and 100 are both accepted.
      VCDiff = new VarDefD(
          Xlator.X("Skillnad i ånghalt"),
          "g/m³",
          (double d) => (-100.0 <= d) && (d <= 100.0),
          "-100.0 <= ___ <= 100.0",
          2);

      // The predicate rejects 0 and accepts up to 1.0E+08 inclusive.
      Z = new VarDefD(
          Xlator.X("Ångmotstånd"),
          "s/m",
          (double d) => (0.0 < d) && (d <= 1.0E+08),
          "0 <= ___ <= 100000000",
          0);

      VC = new VarDefD(
          Xlator.X("Ånghalt"),
          "g/m³",
          (double d) => (0.0 <= d) && (d <= 100.0),
          "-100.0 <= ___ <= 100.0",
          2);

      // Closed range: 0 and 100000 are both accepted.
      VP = new VarDefD(
          Xlator.X("Ångans partialtryck"),
          "Pa",
          (double d) => (0.0 <= d) && (d <= 100000.0),
          "0 <= ___ <= 100000",
          0);

      // We and Wn get identical unit, range and integer; only the text differs.
      We = new VarDefD(
          Xlator.X("Fysikaliskt bundet vatten"),
          "kg/m³",
          (double d) => (0.0 <= d) && (d <= 1000.0),
          "0.0 <= ___ <= 1000.0",
          2);

      Wn = new VarDefD(
          Xlator.X("Kemiskt bundet vatten"),
          "kg/m³",
          (double d) => (0.0 <= d) && (d <= 1000.0),
          "0.0 <= ___ <= 1000.0",
          2);

      // Open range: unlike Percent, 0 and 100 themselves fail.
      DepthPercent = new VarDefD(
          Xlator.X("Djup"),
          "%",
          (double d) => (0.0 < d) && (d < 100.0),
          "0 < ___ < 100",
          0);
    }

  } // VariableHandler class
} // Namespace

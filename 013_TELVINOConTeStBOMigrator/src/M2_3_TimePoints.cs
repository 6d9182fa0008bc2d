/*
 * Migrates stored canonical objects to a newer schema. It renames fields and turns plain numeric
 * times (hours or days) into time objects, and turns value-over-hours functions into functions
 * over those time objects. The static constructor builds the type keys first. Dispatch then
 * matches an object's type key against them and runs a fixed list of per-field steps. Every helper
 * changes the given CanonicalObject in place by reading the old field, removing it and adding the
 * converted value under the new name, so nothing is returned to the caller except, for scalar
 * times, the original number.
 */
using System;
using System.Collections.Generic;
using TELVINO.ConTeSt.Serialization;


namespace TELVINO.ConTeSt.BOMigrator
{
  /// <summary>
  /// ChangeName and AddToVariable, used by Dispatch, are not declared in this class body and are
  /// resolved through the MUtils base.
  /// </summary>
  internal class M2_3_TimePoints : MUtils
  {

    #region Static Instance Variables & Constructor

    /// <summary>
    /// Key for relative-time objects; CreateRelTime fills them with Years, Months, Days and Hours.
    /// </summary>
    private static TypeKey TK_RelTime;
    /// <summary>
    /// Key for the wrapper built by CreateRRTime, holding RelativeTP, RealTP and IsReal.
    /// </summary>
    private static TypeKey TK_RRTimeGO;

    /// <summary>
    /// The FuncPoint, ConstFunc and List keys come in one set per value type: double here, then
    /// wind, covering, HTC and bool below.
    /// </summary>
    private static TypeKey TK_FuncPointDoubleOfRRT;
    private static TypeKey TK_LinearFuncOfRRT;
    private static TypeKey TK_ConstFuncDoubleOfRRT;
    /// <summary>
    /// The list key's argument is the matching function-point key, so each list type is tied to one
    /// point type.
    /// </summary>
    private static TypeKey TK_ListOfFuncPointDoubleOfRRT;

    /// <summary>
    /// Value-type key used as the type argument of the wind function keys.
    /// </summary>
    private static TypeKey TK_MMWindDescr;

    private static TypeKey TK_FuncPointMMWindDescrOfRRT;
    private static TypeKey TK_ConstFuncMMWindDescrOfRRT;
    private static TypeKey TK_ListOfFuncPointMMWindDescrOfRRT;

    /// <summary>
    /// Value-type key used as the type argument of the covering function keys.
    /// </summary>
    private static TypeKey TK_MMCoveringDescr;

    private static TypeKey TK_FuncPointMMCoveringDescrOfRRT;
    private static TypeKey TK_ConstFuncMMCoveringDescrOfRRT;
    private static TypeKey TK_ListOfFuncPointMMCoveringDescrOfRRT;

    /// <summary>
    /// Value-type key used as the type argument of the HTC function keys.
    /// </summary>
    private static TypeKey TK_HTCObject;
    private static TypeKey TK_FuncPointHTCObjectOfRRT;
    private static TypeKey TK_ConstFuncHTCObjectOfRRT;
    private static TypeKey TK_ListOfFuncPointHTCObjectOfRRT;

    private static TypeKey TK_FuncPointBoolOfRRT;
    private static TypeKey TK_ConstFuncBoolOfRRT;
    private static TypeKey TK_ListOfFuncPointBoolOfRRT;

    /// <summary>
    /// Keys from here down are the object types Dispatch recognises.
    /// </summary>
    private static TypeKey TK_SGTime;

    private static TypeKey TK_CDFillimg;
    private static TypeKey TK_CDWeather;
    private static TypeKey TK_CDWeatherME;
    private static TypeKey TK_CDBdHTopYCGlatt;
    private static TypeKey TK_CDBdHTopYC;
    private static TypeKey TK_CDBdHBottomYC;
    private static TypeKey TK_CDBdHBottomOldC;
    private static TypeKey TK_CDBdHBottom;
    private static TypeKey TK_CDBdHVerticalYC;
    private static TypeKey TK_CDAbsHandlingRefWeatherME;
    private static TypeKey TK_CDBdHGeneralRefWeather;
    private static TypeKey TK_CDBdHGeneralNonAir;
    private static TypeKey TK_CDHoleHandling;
    private static TypeKey TK_CDCableHandling;
    private static TypeKey TK_CDBdHMEGeneral;

    /// <summary>
    /// Runs once, before any static member is used, so every key is set before Dispatch or a helper
    /// compares or creates with it.
    /// </summary>
    static M2_3_TimePoints()
    {
      #region Global MTC Strings

      TK_RelTime =
        new GuidTypeKey("91BBC721-BD17-40F0-A269-8890983BE7BC", new TypeKey[] { });
      TK_RRTimeGO =
        new GuidTypeKey("444E0E78-BF43-4613-8F64-9A02B0C6373E", new TypeKey[] { });


      // A function-point key is a GUID plus one type argument; here the argument names
      // System.Double by its CLR full name.
      TK_FuncPointDoubleOfRRT =
        new GuidTypeKey("26C1B4B1-E235-42A9-A4BE-35C93D37FDB9", new TypeKey[] { new CLRNameTypeKey(typeof(double).FullName, new TypeKey[] { })});
      TK_LinearFuncOfRRT =
        new GuidTypeKey("3F4EF078-4DC3-48E2-BDAF-BFA088FFA1CA", new TypeKey[] { });
      TK_ConstFuncDoubleOfRRT =
        new GuidTypeKey("312DD305-D87F-4E8F-9515-CCDF54DA7B3C", new TypeKey[] { new CLRNameTypeKey(typeof(double).FullName, new TypeKey[] { })});
      // "List`1" is the CLR spelling of a generic type with one parameter, and the single argument
      // fills that parameter.
      TK_ListOfFuncPointDoubleOfRRT =
        new AliasTypeKey("List`1", new TypeKey[] { TK_FuncPointDoubleOfRRT });

      TK_MMWindDescr =
        new GuidTypeKey("C8DDE58C-1DA1-4112-B389-162EF672D941", new TypeKey[] { });
      // Same GUID as TK_FuncPointDoubleOfRRT; only the type argument differs, so the two keys
      // describe different instantiations of one generic point type.
      TK_FuncPointMMWindDescrOfRRT =
        new GuidTypeKey("26C1B4B1-E235-42A9-A4BE-35C93D37FDB9", new TypeKey[] { TK_MMWindDescr}); 
      // Same GUID as TK_ConstFuncDoubleOfRRT, with the wind descriptor as its type argument.
      TK_ConstFuncMMWindDescrOfRRT =
        new GuidTypeKey("312DD305-D87F-4E8F-9515-CCDF54DA7B3C", new TypeKey[] { TK_MMWindDescr}); 
      TK_ListOfFuncPointMMWindDescrOfRRT =
        new AliasTypeKey("List`1", new TypeKey[] { TK_FuncPointMMWindDescrOfRRT });

      TK_MMCoveringDescr =
        new GuidTypeKey("3B4CBA28-C4EF-437F-A18E-31C5060317FB", new TypeKey[] { });
      TK_FuncPointMMCoveringDescrOfRRT =
        new GuidTypeKey("26C1B4B1-E235-42A9-A4BE-35C93D37FDB9", new TypeKey[] { TK_MMCoveringDescr }); 
      TK_ConstFuncMMCoveringDescrOfRRT =
        new GuidTypeKey("312DD305-D87F-4E8F-9515-CCDF54DA7B3C", new TypeKey[] { TK_MMCoveringDescr }); 
      TK_ListOfFuncPointMMCoveringDescrOfRRT =
        new AliasTypeKey("List`1", new TypeKey[] { TK_FuncPointMMCoveringDescrOfRRT });

      TK_HTCObject =
        new GuidTypeKey("2C2A8ABA-253F-4398-8214-2231CF9F362C", new TypeKey[] { });
      TK_FuncPointHTCObjectOfRRT =
        new GuidTypeKey("26C1B4B1-E235-42A9-A4BE-35C93D37FDB9", new TypeKey[] { TK_HTCObject });
      TK_ConstFuncHTCObjectOfRRT =
        new GuidTypeKey("312DD305-D87F-4E8F-9515-CCDF54DA7B3C", new TypeKey[] { TK_HTCObject });
      TK_ListOfFuncPointHTCObjectOfRRT =
        new AliasTypeKey("List`1", new TypeKey[] { TK_FuncPointHTCObjectOfRRT });

      // Bool variants are used only by the hole and cable handling branches.
      TK_FuncPointBoolOfRRT =
        new GuidTypeKey("26C1B4B1-E235-42A9-A4BE-35C93D37FDB9", new TypeKey[] { new CLRNameTypeKey(typeof(bool).FullName, new TypeKey[] { })});
      TK_ConstFuncBoolOfRRT =
        new GuidTypeKey("312DD305-D87F-4E8F-9515-CCDF54DA7B3C", new TypeKey[] { new CLRNameTypeKey(typeof(bool).FullName, new TypeKey[] { })});
      TK_ListOfFuncPointBoolOfRRT =
        new AliasTypeKey("List`1", new TypeKey[] { TK_FuncPointBoolOfRRT });

      #endregion

      // Only object type whose time field becomes a plain relative time (DoubleDayToRT) rather
      // than a wrapped one.
      TK_SGTime =
        new GuidTypeKey("173D2282-7B67-40F6-A336-81623BE82473", new TypeKey[] { });


      TK_CDFillimg =
        new GuidTypeKey("61044FA8-78A5-41B7-9F5E-88D2261C11D8", new TypeKey[] { });
      TK_CDWeather =
        new GuidTypeKey("B082C7B7-2941-4CD7-8F0D-390DDF482063", new TypeKey[] { });
      TK_CDWeatherME =
        new GuidTypeKey("491C94BB-C595-45B0-828E-D404102019E3", new TypeKey[] { });
      TK_CDBdHTopYCGlatt =
        new GuidTypeKey("1A294A14-CEB6-4033-9FE7-C2A97953C39F", new TypeKey[] { });
      TK_CDBdHTopYC =
        new GuidTypeKey("5231B9F2-82D2-4AC6-9D76-B2D7AD4B64D3", new TypeKey[] { });
      TK_CDBdHBottomYC =
        new GuidTypeKey("11DA1649-35E6-43F4-B3B4-6CEB8CBFF0D8", new TypeKey[] { });
      TK_CDBdHBottomOldC =
        new GuidTypeKey("8B2A051E-6E3E-486E-AA29-F408E2319DF7", new TypeKey[] { });
      TK_CDBdHBottom =
        new GuidTypeKey("FF100E66-9ABF-4237-BA94-CDBD4B7ACCD2", new TypeKey[] { });
      TK_CDBdHVerticalYC =
        new GuidTypeKey("A315AB43-2B20-48FB-85A3-1121965DD825", new TypeKey[] { });
      TK_CDAbsHandlingRefWeatherME =
        new GuidTypeKey("6618BA61-E401-4ECD-95BF-1FDB993BA7BF", new TypeKey[] { });
      TK_CDBdHGeneralRefWeather =
        new GuidTypeKey("7544BA66-7A2F-46D0-B5D2-02F3A750F524", new TypeKey[] { });
      TK_CDBdHGeneralNonAir =
        new GuidTypeKey("BECBAC69-2389-45BE-805B-8C46342CCFA5", new TypeKey[] { });
      TK_CDHoleHandling = 
        new GuidTypeKey("A462C0FB-35A8-4C72-B535-117E32718F6C", new TypeKey[] { });
      TK_CDCableHandling = 
        new GuidTypeKey("17DA681B-BC79-4930-87E9-E125D090DE98", new TypeKey[] { });
      TK_CDBdHMEGeneral =
        new GuidTypeKey("5712958A-DE28-473B-A029-A11E3AD56200", new TypeKey[] { });
    }

    #endregion



    #region CanConvert & DoMigration

    /// <summary>
    /// Each object is tested against the keys in order and only the first match is migrated. An
    /// object whose key matches none is left unchanged. Within a branch, the steps run in the
    /// written order on the same object.
    /// </summary>
    internal static void Dispatch(CanonicalObject co, ICanonicalFactory cf)
    {
      if (co.typeKey.Equals(TK_SGTime))
      {
        // The returned day count is not needed here and is discarded.
        DoubleDayToRT(co, cf, "timeLength", "SimTime");
      }
      else if (co.typeKey.Equals(TK_CDFillimg))
      {
        // Keeps the start in hours, or 0 when startTime is absent, for the correction two lines
        // below.
        double startval = DoubleHourToRRT(co, cf, "startTime", "StartTime");

        // The rename must come before AddToVariable, which addresses the field by its new name.
        ChangeName(co, cf, "stopTime", "ReadyAfterHours"); 
        // Passes the negated start, so with startTime 2 the value added to ReadyAfterHours is -2.
        AddToVariable(co, cf, "ReadyAfterHours", -startval); // additional change for m1.3 beta

        ChangeName(co, cf, "type", "Type");
        ChangeName(co, cf, "heightSpeed", "HeightSpeed");
        ChangeName(co, cf, "structureLength", "StructureLength");
        ChangeName(co, cf, "volumeSpeed", "VolumeSpeed");
      }
      else if (co.typeKey.Equals(TK_CDWeather))
      {
        // Weather objects: the temperature variation becomes a linear function and the
        // wind-strength variation a constant function over wind descriptors.
        ChangeName(co, cf, "theName", "Name");
        ChangeName(co, cf, "theRefManager", "RefManager");
        ChangeName(co, cf, "airTemp", "AirTemp");
        ChangeName(co, cf, "atVarying", "ATIsVarying");
        LinearFuncOfHoursToRRT(co, cf, "atVariation", "ATVariation");
        ChangeName(co, cf, "atChannel", "ATChannel");
        ChangeName(co, cf, "windStrength", "WindStrength");
        ChangeName(co, cf, "wsVarying", "WSIsVarying");
        ConstFuncTOfHoursToRRT(co, cf, "wsVariation", "WSVariation", TK_ConstFuncMMWindDescrOfRRT, TK_ListOfFuncPointMMWindDescrOfRRT, TK_FuncPointMMWindDescrOfRRT);
      }
      else if (co.typeKey.Equals(TK_CDWeatherME))
      {
        // Source and target names are equal; this still works because the helper removes the old
        // entry before adding the new one.
        LinearFuncOfHoursToRRT(co, cf, "RHVariation", "RHVariation");
      }
      else if (co.typeKey.Equals(TK_CDBdHTopYCGlatt))
      {
        // Same steps as the TK_CDBdHTopYC branch plus the reqGlatt rename.
        ChangeName(co, cf, "theCovering", "Covering");
        DoubleHourToRRT(co, cf, "covTimeOn", "CovTimeOn");
        DoubleHourToRRT(co, cf, "covTimeOff", "CovTimeOff");
        ChangeName(co, cf, "covVarying", "CovVarying");
        ConstFuncTOfHoursToRRT(co, cf, "covVariation", "CovVariation", TK_ConstFuncMMCoveringDescrOfRRT, TK_ListOfFuncPointMMCoveringDescrOfRRT, TK_FuncPointMMCoveringDescrOfRRT);
        ChangeName(co, cf, "reqGlatt", "ReqGlatt");
        ChangeName(co, cf, "radPower", "RadPower");
        DoubleHourToRRT(co, cf, "radTimeOn", "RadTimeOn");
        DoubleHourToRRT(co, cf, "radTimeOff", "RadTimeOff");
        ChangeName(co, cf, "radVarying", "RadVarying");
        // Radiation variation is always converted with the double key set, unlike the covering
        // variation above it.
        ConstFuncTOfHoursToRRT(co, cf, "radVariation", "RadVariation", TK_ConstFuncDoubleOfRRT, TK_ListOfFuncPointDoubleOfRRT, TK_FuncPointDoubleOfRRT);
      }
      else if (co.typeKey.Equals(TK_CDBdHTopYC))
      {
        ChangeName(co, cf, "theCovering", "Covering");
        DoubleHourToRRT(co, cf, "covTimeOn", "CovTimeOn");
        DoubleHourToRRT(co, cf, "covTimeOff", "CovTimeOff");
        ChangeName(co, cf, "covVarying", "CovVarying");
        ConstFuncTOfHoursToRRT(co, cf, "covVariation", "CovVariation", TK_ConstFuncMMCoveringDescrOfRRT, TK_ListOfFuncPointMMCoveringDescrOfRRT, TK_FuncPointMMCoveringDescrOfRRT);
        ChangeName(co, cf, "radPower", "RadPower");
        DoubleHourToRRT(co, cf, "radTimeOn", "RadTimeOn");
        DoubleHourToRRT(co, cf, "radTimeOff", "RadTimeOff");
        ChangeName(co, cf, "radVarying", "RadVarying");
        ConstFuncTOfHoursToRRT(co, cf, "radVariation", "RadVariation", TK_ConstFuncDoubleOfRRT, TK_ListOfFuncPointDoubleOfRRT, TK_FuncPointDoubleOfRRT);
      }
      else if (co.typeKey.Equals(TK_CDBdHBottomYC))
      {
        // fwType is renamed here, while the TK_CDBdHBottomOldC branch maps formworkType to the
        // same FWType name.
        ChangeName(co, cf, "fwType", "FWType");
        ChangeName(co, cf, "convFormwork", "ConvFormwork");
        ChangeName(co, cf, "nonRemoveFormwork", "NonRemoveFormwork");
        DoubleHourToRRT(co, cf, "fwrTime", "FwrTime");
        ChangeName(co, cf, "fwrReqPercent", "FwrReqPercent");
        ChangeName(co, cf, "fwrReqStrength", "FwrReqStrength");
        ChangeName(co, cf, "fwrReqBoundClass", "FwrReqBoundClass");
        ChangeName(co, cf, "radPower", "RadPower");
        DoubleHourToRRT(co, cf, "radTimeOn", "RadTimeOn");
        DoubleHourToRRT(co, cf, "radTimeOff", "RadTimeOff");
        ChangeName(co, cf, "radVarying", "RadVarying");
        ConstFuncTOfHoursToRRT(co, cf, "radVariation", "RadVariation", TK_ConstFuncDoubleOfRRT, TK_ListOfFuncPointDoubleOfRRT, TK_FuncPointDoubleOfRRT);
      }
      else if (co.typeKey.Equals(TK_CDBdHBottomOldC))
      {
        // Produces the same FWType, ConvFormwork, FwrTime and NonRemoveFormwork names as the
        // bottom-YC branch, from partly different source names.
        ChangeName(co, cf, "formworkType", "FWType");
        ChangeName(co, cf, "convFormwork", "ConvFormwork");
        DoubleHourToRRT(co, cf, "fwrTime", "FwrTime");
        ChangeName(co, cf, "nonRemoveFormwork", "NonRemoveFormwork");
        ChangeName(co, cf, "radPower", "RadPower");
        DoubleHourToRRT(co, cf, "radTimeOn", "RadTimeOn");
        DoubleHourToRRT(co, cf, "radTimeOff", "RadTimeOff");
        ChangeName(co, cf, "radVarying", "RadVarying");
        ConstFuncTOfHoursToRRT(co, cf, "radVariation", "RadVariation", TK_ConstFuncDoubleOfRRT, TK_ListOfFuncPointDoubleOfRRT, TK_FuncPointDoubleOfRRT);
      }
      else if (co.typeKey.Equals(TK_CDBdHBottom))
      {
        // Only the radiation fields are migrated for this type.
        ChangeName(co, cf, "radPower", "RadPower");
        DoubleHourToRRT(co, cf, "radTimeOn", "RadTimeOn");
        DoubleHourToRRT(co, cf, "radTimeOff", "RadTimeOff");
        ChangeName(co, cf, "radVarying", "RadVarying");
        ConstFuncTOfHoursToRRT(co, cf, "radVariation", "RadVariation", TK_ConstFuncDoubleOfRRT, TK_ListOfFuncPointDoubleOfRRT, TK_FuncPointDoubleOfRRT);
      }
      else if (co.typeKey.Equals(TK_CDBdHVerticalYC))
      {
        ChangeName(co, cf, "convFormwork", "ConvFormwork");
        ChangeName(co, cf, "manualFormworkRemoval", "ManualFormworkRemoval");
        DoubleHourToRRT(co, cf, "fwrTime", "FwrTime");
        ChangeName(co, cf, "fwrReqPercent", "FwrReqPercent");
        ChangeName(co, cf, "fwrReqStrength", "FwrReqStrength");
        ChangeName(co, cf, "fwrReqBoundClass", "FwrReqBoundClass");
        ChangeName(co, cf, "theAfterInsulation", "AfterInsulation");
        // aiDelayOn becomes a bare relative time (DoubleHourToRT), while aiTimeOff on the next
        // line becomes a wrapped time.
        DoubleHourToRT(co, cf, "aiDelayOn", "AiDelayOn");
        DoubleHourToRRT(co, cf, "aiTimeOff", "AiTimeOff");
      }
      else if (co.typeKey.Equals(TK_CDAbsHandlingRefWeatherME))
      {
        // Values stored in days go into the Days part of the new time, so 3 becomes Days 3 with
        // Hours 0.
        DoubleDayToRRT(co, cf, "TightHouseStartDelayDays", "TightHouseStartTime");
        DoubleDayToRRT(co, cf, "DryingStartDelayDays", "DryingStartTime");
        DoubleDayToRRT(co, cf, "IndoorStartDelayDays", "IndoorStartTime");
      }
      else if (co.typeKey.Equals(TK_CDBdHGeneralRefWeather))
      {
        // HTC variation uses the HTC-object key set; radiation variation uses the double set.
        ChangeName(co, cf, "theHTC", "HTC");
        ChangeName(co, cf, "htcVarying", "HTCIsVarying");
        ConstFuncTOfHoursToRRT(co, cf, "htcVariation", "HTCVariation", TK_ConstFuncHTCObjectOfRRT, TK_ListOfFuncPointHTCObjectOfRRT, TK_FuncPointHTCObjectOfRRT);
        ChangeName(co, cf, "radPower", "RadPower");
        DoubleHourToRRT(co, cf, "radTimeOn", "RadTimeOn");
        DoubleHourToRRT(co, cf, "radTimeOff", "RadTimeOff");
        ChangeName(co, cf, "radVarying", "RadVarying");
        ConstFuncTOfHoursToRRT(co, cf, "radVariation", "RadVariation", TK_ConstFuncDoubleOfRRT, TK_ListOfFuncPointDoubleOfRRT, TK_FuncPointDoubleOfRRT);
      }
      else if (co.typeKey.Equals(TK_CDBdHGeneralNonAir))
      {
        // Temperature variation becomes a linear function; HTC variation becomes a constant
        // function over HTC objects.
        ChangeName(co, cf, "theTemp", "Temp");
        ChangeName(co, cf, "tVarying", "TIsVarying");
        LinearFuncOfHoursToRRT(co, cf, "tVariation", "TVariation");
        ChangeName(co, cf, "tChannel", "TChannel");
        ChangeName(co, cf, "theHTC", "HTC");
        ChangeName(co, cf, "htcVarying", "HTCIsVarying");
        ConstFuncTOfHoursToRRT(co, cf, "htcVariation", "HTCVariation", TK_ConstFuncHTCObjectOfRRT, TK_ListOfFuncPointHTCObjectOfRRT, TK_FuncPointHTCObjectOfRRT);
      }
      else if (co.typeKey.Equals(TK_CDBdHMEGeneral))
      {
        // RH is migrated as a linear function and Z as a constant double function, both keeping
        // their names.
        LinearFuncOfHoursToRRT(co, cf, "RHVariation", "RHVariation");
        ConstFuncTOfHoursToRRT(co, cf, "ZVariation", "ZVariation", TK_ConstFuncDoubleOfRRT, TK_ListOfFuncPointDoubleOfRRT, TK_FuncPointDoubleOfRRT);
      }
      else if (co.typeKey.Equals(TK_CDHoleHandling))
      {
        // Hole and cable handling differ only in mediumTemp versus power; both switch schedules
        // use the bool key set.
        ChangeName(co, cf, "theName", "Name");
        ChangeName(co, cf, "theRefManager", "RefManager");
        ChangeName(co, cf, "mediumTemp", "MediumTemp");
        DoubleHourToRRT(co, cf, "timeOn", "TimeOn");
        DoubleHourToRRT(co, cf, "timeOff", "TimeOff");
        ChangeName(co, cf, "onoffVarying", "OnOffVarying");
        ConstFuncTOfHoursToRRT(co, cf, "onoffVariation", "OnOffVariation", TK_ConstFuncBoolOfRRT, TK_ListOfFuncPointBoolOfRRT, TK_FuncPointBoolOfRRT);
      }
      else if (co.typeKey.Equals(TK_CDCableHandling))
      {
        ChangeName(co, cf, "theName", "Name");
        ChangeName(co, cf, "theRefManager", "RefManager");
        ChangeName(co, cf, "power", "Power");
        DoubleHourToRRT(co, cf, "timeOn", "TimeOn");
        DoubleHourToRRT(co, cf, "timeOff", "TimeOff");
        ChangeName(co, cf, "onoffVarying", "OnOffVarying");
        ConstFuncTOfHoursToRRT(co, cf, "onoffVariation", "OnOffVariation", TK_ConstFuncBoolOfRRT, TK_ListOfFuncPointBoolOfRRT, TK_FuncPointBoolOfRRT);
      }
    }

    #endregion



    #region Create TK Isomorphic



    /// <summary>
    /// Builds a TK_RelTime object whose four numeric fields take the arguments in the order y, m,
    /// d, h.
    /// </summary>
    internal static CanonicalObject CreateRelTime(ICanonicalFactory cf, double y, double m, double d, double h)
    {
      CanonicalObject coreltime = cf.NewCanonicalObject(TK_RelTime);
      coreltime.Add("Years", cf.NewCanonicalValue(y));
      coreltime.Add("Months", cf.NewCanonicalValue(m));
      coreltime.Add("Days", cf.NewCanonicalValue(d));
      coreltime.Add("Hours", cf.NewCanonicalValue(h));
      return coreltime;
    }

    /// <summary>
    /// Builds the same four-field relative time and wraps it with the current local time as RealTP
    /// and IsReal set to false. Two calls therefore give different RealTP values even for equal
    /// arguments.
    /// </summary>
    internal static CanonicalObject CreateRRTime(ICanonicalFactory cf, double y, double m, double d, double h)
    {
      // Built inline with the same fields as CreateRelTime.
      CanonicalObject coreltime = cf.NewCanonicalObject(TK_RelTime);
      coreltime.Add("Years", cf.NewCanonicalValue(y));
      coreltime.Add("Months", cf.NewCanonicalValue(m));
      coreltime.Add("Days", cf.NewCanonicalValue(d));
      coreltime.Add("Hours", cf.NewCanonicalValue(h));
      CanonicalObject corrtime = cf.NewCanonicalObject(TK_RRTimeGO);
      corrtime.Add("RelativeTP", coreltime);
      corrtime.Add("RealTP", cf.NewCanonicalValue(DateTime.Now));
      corrtime.Add("IsReal", cf.NewCanonicalValue(false));
      return corrtime;
    }



    /// <summary>
    /// Converts one old point whose X is a number of hours, e.g. theX 6 becomes X = wrapped time
    /// with Hours 6 and other parts 0. Y is passed through as the same entity. theX must hold a
    /// CanonicalValue wrapping a double, or the casts throw.
    /// </summary>
    internal static CanonicalObject CreateFuncPointTOfRRTFromFPTOfD(CanonicalObject cofpd, ICanonicalFactory cf, TypeKey tkfuncpointtofrrt)
    {
      cofpd.TryGetValue("theX", out ICanonicalEntity cex);
      cofpd.TryGetValue("theY", out ICanonicalEntity cey);
      // The point key passed in must match the value type of theY for the result to be consistent.
      CanonicalObject corwdd = cf.NewCanonicalObject(tkfuncpointtofrrt);
      corwdd.Add("X", CreateRRTime(cf, 0, 0, 0, (double)((CanonicalValue)cex).value));
      corwdd.Add("Y", cey);
      return corwdd;
    }

    /// <summary>
    /// Creates a constant function of the requested key with canChange set to true. It then
    /// converts each old point of cocfold's theData in order and adds it to the new theData
    /// collection. An empty old list gives an empty collection.
    /// </summary>
    internal static CanonicalObject CreateConstFuncTOfHoursToRRT(CanonicalObject cocfold, ICanonicalFactory cf, TypeKey tkconstfunctofrrt, TypeKey tklistoffuncpointtofrrt, TypeKey tkfuncpointtofrrt)
    {
      CanonicalCollection coc = cf.NewCanonicalCollection(tklistoffuncpointtofrrt);
      CanonicalObject cocfnew = cf.NewCanonicalObject(tkconstfunctofrrt);
      cocfnew.Add("canChange", cf.NewCanonicalValue(true));
      cocfnew.Add("theData", coc);
      // theData must be a List<ICanonicalEntity> whose items are CanonicalObjects; any other shape
      // makes the casts below throw.
      cocfold.TryGetValue("theData", out ICanonicalEntity cecol);
      foreach (ICanonicalEntity fp in (List<ICanonicalEntity>) cecol)
        coc.Add(CreateFuncPointTOfRRTFromFPTOfD((CanonicalObject)fp, cf, tkfuncpointtofrrt));

      return cocfnew;
    }

    /// <summary>
    /// Replaces a constant function over hours by one over wrapped times, using the three keys the
    /// caller picks for the value type.
    /// </summary>
    internal static void ConstFuncTOfHoursToRRT(CanonicalObject co, ICanonicalFactory cf, string variablenamefrom, string variablenameto, TypeKey tkconstfunctofrrt, TypeKey tklistoffuncpointtofrrt, TypeKey tkfuncpointtofrrt)
    {
      // eigentliche Konvertierung ConstFuncTOfHoursToRRT

      co.TryGetValue(variablenamefrom, out ICanonicalEntity ce);
      // If the field is missing, ce is null and the next line throws when it reads baseTypeObject.
      CanonicalObject coconstfunc = (CanonicalObject)ce;
      // When the stored object has a base-type part, that part holds the data, so the conversion
      // reads from it; only one level is unwrapped.
      if (coconstfunc.baseTypeObject != null)
        coconstfunc = (CanonicalObject)coconstfunc.baseTypeObject;
      CanonicalObject corrtconstfunc = CreateConstFuncTOfHoursToRRT(coconstfunc, cf, tkconstfunctofrrt, tklistoffuncpointtofrrt, tkfuncpointtofrrt);

      // Removal comes first so the call also works when source and target names are equal.
      co.Remove(variablenamefrom);
      co.Add(variablenameto, corrtconstfunc);
    }

    /// <summary>
    /// Treats the stored linear function as a layer over a double constant function. It converts
    /// that base part and rebuilds the layering: a new linear-function object whose baseTypeObject
    /// is the converted constant function.
    /// </summary>
    internal static void LinearFuncOfHoursToRRT(CanonicalObject co, ICanonicalFactory cf, string variablenamefrom, string variablenameto)
    {
      // eigentliche Konvertierung LinearFuncOfHoursToRRT

      co.TryGetValue(variablenamefrom, out ICanonicalEntity ce);
      // Unlike ConstFuncTOfHoursToRRT there is no check here; the base-type object must exist, and
      // its value type is assumed to be double.
      CanonicalObject rrtconstfunc = CreateConstFuncTOfHoursToRRT((CanonicalObject)((CanonicalObject)ce).baseTypeObject, cf, TK_ConstFuncDoubleOfRRT, TK_ListOfFuncPointDoubleOfRRT, TK_FuncPointDoubleOfRRT);
      CanonicalObject corrtlinearfunc = cf.NewCanonicalObject(TK_LinearFuncOfRRT);
      corrtlinearfunc.baseTypeObject = rrtconstfunc;

      co.Remove(variablenamefrom);
      co.Add(variablenameto, corrtlinearfunc);
    }

    /// <summary>
    /// Converts a day count into a bare relative time with only Days set, e.g. 2.5 gives Days 2.5
    /// and Hours 0, and returns the day count.
    /// </summary>
    internal static double DoubleDayToRT(CanonicalObject co, ICanonicalFactory cf, string variablenamefrom, string variablenameto)
    {
      // Castuation am Rande: Es gibt offenbar Dateien in denen die Variable in der BO nicht vorhanden ist

      co.TryGetValue(variablenamefrom, out ICanonicalEntity ce);
      // A missing source field is handled by the null check instead of throwing.
      if (ce != null)
      {
        CanonicalObject crt = CreateRelTime(cf, 0, 0, (double)((CanonicalValue)ce).value, 0);
        co.Remove(variablenamefrom);
        co.Add(variablenameto, crt);
        // Returns the original number so callers can reuse it.
        return (double)((CanonicalValue)ce).value;
      }

      // Without a source field nothing is removed; a zero time is added so the target name always
      // exists after the call, and 0 is returned.
      CanonicalObject corrt = CreateRelTime(cf, 0, 0, 0, 0); // Castuation!
      co.Add(variablenameto, corrt);
      return 0;
    }

    /// <summary>
    /// Same as DoubleDayToRT but puts the number into Hours, e.g. 6 gives Hours 6 and Days 0.
    /// </summary>
    internal static double DoubleHourToRT(CanonicalObject co, ICanonicalFactory cf, string variablenamefrom, string variablenameto)
    {
      // Castuation am Rande: Es gibt offenbar Dateien in denen die Variable in der BO nicht vorhanden ist

      co.TryGetValue(variablenamefrom, out ICanonicalEntity ce);
      if (ce != null)
      {
        CanonicalObject crt = CreateRelTime(cf, 0, 0, 0, (double)((CanonicalValue)ce).value);
        co.Remove(variablenamefrom);
        co.Add(variablenameto, crt);
        return (double)((CanonicalValue)ce).value;
      }

      CanonicalObject corrt = CreateRelTime(cf, 0, 0, 0, 0); // Castuation!
      co.Add(variablenameto, corrt);
      return 0;
    }

    /// <summary>
    /// Wraps an hour count in a TK_RRTimeGO time, e.g. covTimeOn 12 gives RelativeTP Hours 12.
    /// Returns 12, or 0 with a zero time added when the field is absent.
    /// </summary>
    internal static double DoubleHourToRRT(CanonicalObject co, ICanonicalFactory cf, string variablenamefrom, string variablenameto)
    {
      co.TryGetValue(variablenamefrom, out ICanonicalEntity ce);
      if (ce != null)
      {
        CanonicalObject crrt = CreateRRTime(cf, 0, 0, 0, (double)((CanonicalValue)ce).value);
        co.Remove(variablenamefrom);
        co.Add(variablenameto, crrt);
        // Dispatch uses this return value only for TK_CDFillimg's startTime.
        return (double)((CanonicalValue)ce).value;
      }

      CanonicalObject corrt = CreateRRTime(cf, 0, 0, 0, 0); // Castuation!
      co.Add(variablenameto, corrt);
      return 0;
    }

    /// <summary>
    /// Like DoubleHourToRRT but fills Days, so the value is not converted to hours.
    /// </summary>
    internal static double DoubleDayToRRT(CanonicalObject co, ICanonicalFactory cf, string variablenamefrom, string variablenameto)
    {
      co.TryGetValue(variablenamefrom, out ICanonicalEntity ce);
      if (ce != null)
      {
        CanonicalObject crt = CreateRRTime(cf, 0, 0, (double)((CanonicalValue)ce).value, 0);
        co.Remove(variablenamefrom);
        co.Add(variablenameto, crt);
        return (double)((CanonicalValue)ce).value;
      }

      CanonicalObject corrt = CreateRRTime(cf, 0, 0, 0, 0); // Castuation!
      co.Add(variablenameto, corrt);
      return 0;
    }

    #endregion

  }
}

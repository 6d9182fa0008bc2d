/*
 * Upgrades several object types from their version 2 layout by matching the object's type key. For
 * the matched type, the code renames members to capitalized names, adds new members with fixed
 * defaults and wires back-references. Dispatch checks the type keys one after another and returns
 * after the first match, so an object of any other type passes through unchanged. Renaming goes
 * through ChangeName from the base class. Later steps in a branch read members by their new names,
 * so the renames must come first. Two helpers build the fresh default objects that Dispatch
 * inserts.
 */
using TELVINO.ConTeSt.Serialization;
using System;
using System.Collections.Generic;

namespace TELVINO.ConTeSt.BOMigrator {
  internal class M2_3_Mixed : MUtils {
    #region static fields
    /// <summary>
    /// Type keys identify serialized types by GUID; the List`1 aliases describe generic list
    /// collections whose element type is the inner key.
    /// </summary>
    private static TypeKey TK_PBDiagViewDef_ColorScaleTypeEnum = new GuidTypeKey("572861D1-62CE-4430-A816-FEF366C604E6");
    private static TypeKey TK_RSReqLevel = new GuidTypeKey("61CFB439-8679-4656-99B3-ECEB91A0AF0A");
    private static TypeKey TK_ListOfRSReqLevel = new AliasTypeKey("List`1", TK_RSReqLevel);
    private static TypeKey TK_CDReqRH = new GuidTypeKey("5092463B-D165-4FDB-9039-C9438A2CD2F2");
    private static TypeKey TK_CDReqRH_ReqRHPosEnum = new GuidTypeKey("E494A138-E456-4A5F-9257-C9793C34223F");
    private static TypeKey TK_CDMeasurementPointRH = new GuidTypeKey("CC1F5C40-BB54-41C0-8F59-2C26A75D94A0");
    private static TypeKey TK_ListOfCDMeasurementPointRH = new AliasTypeKey("List`1", TK_CDMeasurementPointRH);
    private static TypeKey TK_RSMeasurementPointRH = new GuidTypeKey("A4F997E5-B45D-48AB-B984-BD2699F523EE");
    private static TypeKey TK_ListOfRSMeasurementPointRH = new AliasTypeKey("List`1", TK_RSMeasurementPointRH);
    private static TypeKey TK_PBCurvesViewDef = new GuidTypeKey("90403938-7EEC-4425-A3EB-CC0361C49114");
    private static TypeKey TK_ListOfBool = new AliasTypeKey("List`1", new CLRNameTypeKey(typeof(bool).FullName));
    private static TypeKey TK_CDBlock_BlockMtrlTypeEnum = new GuidTypeKey("C8AF7386-6F90-442E-A399-D7DD3AC16096");
    private static TypeKey TK_PBDiagViewDef = new GuidTypeKey("1862E56A-F1A6-43CA-907C-2346554ECD99");
    private static TypeKey TK_RSResults = new GuidTypeKey("03FEC454-B9A3-47CE-B352-B954192A8656");
    private static TypeKey TK_CDAbsRequirement = new GuidTypeKey("400FD124-7A99-4B78-B0FC-B894E6A00FAC");
    private static TypeKey TK_CDBlockReqs = new GuidTypeKey("00C845C0-CE49-4150-B65A-E8D9C36E42E8");
    private static TypeKey TK_CDBlock = new GuidTypeKey("E9069247-3C32-4F69-B153-C3AA05E34DB9");
    private static TypeKey TK_CDCastingDescription = new GuidTypeKey("11114938-397C-4F02-9B7B-8D1B31F2760B");
    private static TypeKey TK_RSCurveDiag = new GuidTypeKey("DD915B95-897E-4A84-85D1-E392280B5C2D");
    private static TypeKey TK_RSField2Dt = new GuidTypeKey("8A777B9E-A929-4A78-B618-1357DF738772");
    private static TypeKey TK_RSTimeSet = new GuidTypeKey("9807EED8-E80F-425A-8000-307F9574D540");
    private static TypeKey TK_RSDepthCurveDef = new GuidTypeKey("E10A1EDE-4203-481A-A2E0-49C582467C72");
    #endregion
    
    internal static void Dispatch(CanonicalObject co, ICanonicalFactory cf) {
      if (co.typeKey.Equals(TK_PBDiagViewDef)) {
        ChangeName(co, cf, "givenName", "GivenName");
        ChangeName(co, cf, "viewRect", "ViewRect");
        ChangeName(co, cf, "paletteIndex", "PaletteIndex");
        ChangeName(co, cf, "viewTime", "ViewTime");
        ChangeName(co, cf, "curvesView", "CurvesView");
        // LevelsView and PointsView each get their own object from a separate
        // CreatePBCurvesViewDef call, not one shared instance.
        co.Add("LevelsView", CreatePBCurvesViewDef(cf));
        co.Add("PointsView", CreatePBCurvesViewDef(cf));
        ICanonicalEntity ce2;
        // ViewTime is read under its new name, so it is found only when the object carried
        // viewTime. With no view time, ShowXAsOffsettedTime becomes true and isRealTime supplies
        // IsRealTime. With a view time, ShowXAsOffsettedTime becomes false and isViewRealTime is
        // used instead, which leaves any isRealTime member unrenamed.
        co.TryGetValue("ViewTime", out ce2);
        if (ce2 == null) {
          co.Add("ShowXAsOffsettedTime", cf.NewCanonicalValue(true));
          ChangeName(co, cf, "isRealTime", "IsRealTime");
        } else {
          co.Add("ShowXAsOffsettedTime", cf.NewCanonicalValue(false));
          ChangeName(co, cf, "isViewRealTime", "IsRealTime");
        }
        ChangeName(co, cf, "isXLog", "IsXLog");
        ChangeName(co, cf, "isYLog", "IsYLog");
        // The color scale starts at enum value 0 with a range from 0.0 to 1.0.
        co.Add("ColorScaleType", cf.NewCanonicalEnum(TK_PBDiagViewDef_ColorScaleTypeEnum, 0));
        co.Add("ColorScaleMin", cf.NewCanonicalValue(0.0));
        co.Add("ColorScaleMax", cf.NewCanonicalValue(1.0));
        return;
      }
      if (co.typeKey.Equals(TK_RSResults)) {
        ChangeName(co, cf, "theTime", "Time");
        ChangeName(co, cf, "theGeo", "Geo");
        ChangeName(co, cf, "theDescr", "Descr");
        ChangeName(co, cf, "isMeshValid", "IsMeshValid");
        ChangeName(co, cf, "listDiags", "ListDiags");
        ChangeName(co, cf, "listTabs", "ListTabs");
        ChangeName(co, cf, "theMesh", "Mesh");
        ChangeName(co, cf, "theTemperature", "Temperature");
        ChangeName(co, cf, "theMaturity", "Maturity");
        ChangeName(co, cf, "theStrength", "Strength");
        ChangeName(co, cf, "theEarlyFreezing", "EarlyFreezing");
        ChangeName(co, cf, "theTMaxExceeded", "TMaxExceeded");
        ChangeName(co, cf, "listEvents", "ListEvents");
        ChangeName(co, cf, "listChannels", "ListChannels");
        // Both lists are added empty, and listReqLevels is added under its lowercase name, unlike
        // the renamed members above.
        co.Add("MeasurementPointsRH", cf.NewCanonicalCollection(TK_ListOfRSMeasurementPointRH));
        co.Add("listReqLevels", cf.NewCanonicalCollection(TK_ListOfRSReqLevel));
        return;
      }
      // Only the flag is renamed here; CreateCDReqRHEqu writes the same IsUsed name on the
      // requirements it builds.
      if (co.typeKey.Equals(TK_CDAbsRequirement)) {
        ChangeName(co, cf, "isUsed", "IsUsed");
        return;
      }
      if (co.typeKey.Equals(TK_CDBlockReqs)) {
        ChangeName(co, cf, "reqVCT", "ReqVCT");
        ChangeName(co, cf, "reqStrengthClass", "ReqStrengthClass");
        ChangeName(co, cf, "reqTMax", "ReqTMax");
        ChangeName(co, cf, "reqList", "ReqList");
        return;
      }
      if (co.typeKey.Equals(TK_CDBlock)) {
        ChangeName(co, cf, "theBlock", "Block");
        ChangeName(co, cf, "theBoundaries", "Boundaries");
        ChangeName(co, cf, "movingBound", "MovingBound");
        ChangeName(co, cf, "compoundBound", "CompoundBound");
        // MtrlType is derived from isYoungConcrete: a present value of true gives enum value 1,
        // while false or an absent member gives 0. The member is cast as a boolean CanonicalValue
        // and stays on the object.
        ICanonicalEntity yyyy;
        co.TryGetValue("isYoungConcrete", out yyyy);
        if (yyyy != null && ((bool)((CanonicalValue)yyyy).value)) {
          co.Add("MtrlType", cf.NewCanonicalEnum(TK_CDBlock_BlockMtrlTypeEnum, 1));
        } else {
          co.Add("MtrlType", cf.NewCanonicalEnum(TK_CDBlock_BlockMtrlTypeEnum, 0));
        }
        ChangeName(co, cf, "theHandling", "Handling");
        ChangeName(co, cf, "theFilling", "Filling");
        ChangeName(co, cf, "theReqs", "Reqs");
        ChangeName(co, cf, "startTemp", "StartTemp");
        ICanonicalEntity ce;
        co.TryGetValue("Moist", out ce);
        // A new ReqRH requirement is added only when Moist exists. Reqs is looked up under its
        // renamed name and is expected to be present whenever Moist is.
        if (ce != null) {
          co.TryGetValue("Reqs", out ce);
          ((CanonicalObject)ce).Add("ReqRH", CreateCDReqRHEqu(cf));
        }
        // Each bound reached from this block gets a Block member pointing back at this object. It
        // is set on the bound's base type object rather than on the bound itself, so the renames
        // to MovingBound and CompoundBound must already have run.
        co.TryGetValue("MovingBound", out ce);
        if (ce != null) {
          ((CanonicalObject)((CanonicalObject)ce).baseTypeObject).Add("Block", co);
        }
        // This looks up CompoundBound, the name produced by the rename above.
        co.TryGetValue("CompoundBound", out ce);
        if (ce != null) {
          ((CanonicalObject)((CanonicalObject)ce).baseTypeObject).Add("Block", co);
        }
        // Boundaries is cast to a list of entities, and every element gets the same back-reference
        // through its base type object.
        co.TryGetValue("Boundaries", out ce);
        if (ce != null) {
          foreach (ICanonicalEntity e in (List<ICanonicalEntity>)ce) {
            ((CanonicalObject)((CanonicalObject)e).baseTypeObject).Add("Block", co);
          }
        }
        return;
      }
      // Unlike the other renames, theChannels becomes MeasurementChannels, and an empty
      // MeasurementPointsRH list is added.
      if (co.typeKey.Equals(TK_CDCastingDescription)) {
        ChangeName(co, cf, "theGeo", "Geo");
        ChangeName(co, cf, "theTime", "Time");
        ChangeName(co, cf, "theChannels", "MeasurementChannels");
        ChangeName(co, cf, "listBlockHandling", "ListBlockHandling");
        ChangeName(co, cf, "listWeather", "ListWeather");
        ChangeName(co, cf, "listBoundHandling", "ListBoundHandling");
        ChangeName(co, cf, "listCableHandling", "ListCableHandling");
        ChangeName(co, cf, "listHoleHandling", "ListHoleHandling");
        ChangeName(co, cf, "listMEBoundHandling", "ListMEBoundHandling");
        co.Add("MeasurementPointsRH", cf.NewCanonicalCollection(TK_ListOfCDMeasurementPointRH));
        return;
      }
      if (co.typeKey.Equals(TK_RSCurveDiag)) {
        ChangeName(co, cf, "isXTime", "IsXTime");
        ChangeName(co, cf, "realtimeOffset", "RealtimeOffset");
        ChangeName(co, cf, "listCurves", "ListCurves");
        return;
      }
      if (co.typeKey.Equals(TK_RSField2Dt)) {
        ChangeName(co, cf, "theData", "Data");
        ChangeName(co, cf, "theTime", "Time");
        ChangeName(co, cf, "maxElements", "MaxElements");
        ChangeName(co, cf, "maxBlocks", "MaxBlocks");
        ChangeName(co, cf, "theCache", "Cache");
        ChangeName(co, cf, "minValue", "MinValue");
        ChangeName(co, cf, "maxValue", "MaxValue");
        ChangeName(co, cf, "timeForMin", "TimeForMin");
        ChangeName(co, cf, "timeForMax", "TimeForMax");
        ChangeName(co, cf, "theMesh", "Mesh");
        return;
      }
      if (co.typeKey.Equals(TK_RSTimeSet)) {
        ChangeName(co, cf, "listTimePoints", "ListTimePoints");
        return;
      }
      // DepthPercent is renamed to Depth without changing its stored value.
      if (co.typeKey.Equals(TK_RSDepthCurveDef)) {
        ChangeName(co, cf, "DepthPercent", "Depth");
        return;
      }
    }

    /// <summary>
    /// Builds a ReqRH requirement with fixed defaults. Its base type object is a fresh
    /// CDAbsRequirement with IsUsed true, and the returned object holds RH 85.0, SafetyMargin 5.0,
    /// Depth 40.0 and PosType enum value 0. Each call creates new objects, so every block gets its
    /// own instance.
    /// </summary>
    internal static CanonicalObject CreateCDReqRHEqu(ICanonicalFactory cf) {
      CanonicalObject cAOAbsReq = cf.NewCanonicalObject(TK_CDAbsRequirement);
      cAOAbsReq.Add("IsUsed", cf.NewCanonicalValue(true));
      CanonicalObject cAOReqRHEqu = cf.NewCanonicalObject(TK_CDReqRH);
      cAOReqRHEqu.baseTypeObject = cAOAbsReq;
      cAOReqRHEqu.Add("RH", cf.NewCanonicalValue(85.0));
      cAOReqRHEqu.Add("SafetyMargin", cf.NewCanonicalValue(5.0));
      cAOReqRHEqu.Add("Depth", cf.NewCanonicalValue(40.0));
      cAOReqRHEqu.Add("PosType", cf.NewCanonicalEnum(TK_CDReqRH_ReqRHPosEnum, 0));
      return cAOReqRHEqu;
    }

    /// <summary>
    /// Returns a new curves view definition whose theValues member is an empty list of booleans.
    /// </summary>
    internal static CanonicalObject CreatePBCurvesViewDef(ICanonicalFactory cf) {
      CanonicalObject cado;
      cado = cf.NewCanonicalObject(TK_PBCurvesViewDef);
      cado.Add("theValues", cf.NewCanonicalCollection(TK_ListOfBool));
      return cado;
    }
  }
}

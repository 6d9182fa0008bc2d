using System;
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Mesh;
using TELVINO.ConTeSt.StructureGeometry;

namespace TELVINO.ConTeSt.Results
{
  /// <summary>
  /// The top level result object. 
  /// </summary>
  [CanonicalTarget("03FEC454-B9A3-47CE-B352-B954192A8656", Scope.Global)]
  public class RSResults:IPostRealize
  {
    private NumberedNameFactory nameFactory;
    private bool isHeatSimValid;
    private bool isHeatMeasurementValid;
    private bool isPLSSimValid;
    Dictionary<SGMeasurementChannel, RSMeasurementChannel> channelMapping;
    List<RSMeasurementPointRH> MeasurementPointsRH;
    Dictionary<SGBlockBound, RSBlocklBoundEnv> blockboundMapping;
    List<RSReqLevel> listReqLevels;
    /// <summary>
    /// The time object belonging to this simulation
    /// </summary>
    public SGTime Time { get; private set; }
    /// <summary>
    /// The geometry object containing mesh and masks
    /// </summary>
    public SGGeometry Geo { get; private set; }
    /// <summary>
    /// The Casting Description object containing definitions for the concrete blocks.
    /// </summary>
    public CDCastingDescription Descr { get; private set; }
    /// <summary>
    /// true if mesh has been generated for the current SGGeometry object.
    /// </summary>
    public bool IsMeshValid { get; private set; }
    /// <summary>
    /// indicates whether heat simulation will be carried out with next <see cref="OnCastingSimulated"/> command.
    /// </summary>
    public bool HeatSimulationNeeded { get { return !isHeatSimValid; } }
    /// <summary>
    /// indicates wheter heat measurements will be processed with next <see cref="OnMeasurementsComputed"/> command.
    /// </summary>
    public bool HeatMeasurementProcessingNeeded { get { return !isHeatMeasurementValid; } }
    /// <summary>
    /// simple check to see that result items are present but does not check for validity of the result itself.
    /// </summary>
    public bool IsHeatValid { get { return isHeatSimValid && isHeatMeasurementValid; } }
    /// <summary>
    /// indicates whether pls simulation will be carried out with next <see cref="OnCastingSimulated"/> command.
    /// </summary>
    public bool PLSSimulationNeeded { get { return !isPLSSimValid; } }
    /// <summary>
    /// simple check to see that result items are present but does not check for validity of the result itself.
    /// </summary>
    public bool IsPLSValid { get { return isPLSSimValid && isHeatSimValid; } }
    /// <summary>
    /// the list of all available diagram definitions.
    /// </summary>
    public List<RSAbsDiagDef> ListDiags { get; private set; }
    /// <summary>
    /// the list of all available tabs. Please use Add..Tab methods to add new instances of <see cref="RSWindowTab"/>
    /// </summary>
    public List<RSWindowTab> ListTabs { get; private set; }
    /// <summary>
    /// the mesh needed to evaluate simulated results.
    /// </summary>
    public RSMesh Mesh { get; private set; }
    /// <summary>
    /// the temperature field after temperature simulation. temperature values in [°C], time values in [h].
    /// </summary>
    public RSField2Dt Temperature { get; private set; }
    /// <summary>
    /// The maturity field after temperature simulation. maturity values in [-]. When <see cref="RSField2Dt.ValueScale"/> is set to 1.0, its value is in [days].
    /// </summary>
    public RSField2Dt Maturity { get; private set; }
    /// <summary>
    /// The early strength field after temperature simulation. strength values in [MPa]. When <see cref="RSField2Dt.ValueScale"/> is set to 1.0, its value is in [N/mm2].
    /// </summary>
    public RSField2Dt Strength { get; private set; }
    /// <summary>
    /// The early freezing field after temperature simulation. Contains bool values a exit times.
    /// </summary>
    public RSFieldBool2D EarlyFreezing { get; private set; }
    /// <summary>
    /// The tmax exceeded field after temperature simulation. Contains bool values a exit times.
    /// </summary>
    public RSFieldBool2D TMaxExceeded { get; private set; }
    /// <summary>
    /// The relative humidity field after temperature simulation. rel hum values in %. ValueScale should not be set to other values than 1.0.
    /// </summary>
    public RSField2Dt RelativeHumidity { get; private set; }
    /// <summary>
    /// The saturation vapor content field after temperature simulation. sat vap content values in g/m3. ValueScale should not be set to other values than 1.0.
    /// </summary>
    public RSField2Dt VaporContent { get; private set; }
    /// <summary>
    /// The vapor pressure field after temperature simulation. vapor pressure values in kPa. ValueScale should not be set to other values than 1.0.
    /// </summary>
    public RSField2Dt VaporPressure { get; private set; }
    /// <summary>
    /// The evaporated moisture field after temperature simulation. evaporated moisture values in l/m3. ValueScale should not be set to other values than 1.0.
    /// </summary>
    public RSField2Dt WaterEvap { get; private set; }
    /// <summary>
    /// The evaporated moisture field after temperature simulation. non-evaporable moisture values in kg/m3 concrete. ValueScale should not be set to other values than 1.0.
    /// </summary>
    public RSField2Dt WaterNonEvap { get; private set; }
    /// <summary>
    /// The residual stresses field after plane stress simulation. stress values in MPa. When <see cref="RSField2Dt.ValueScale"/> is set to 1.0, its value is in [N/mm2].
    /// </summary>
    public RSField2Dt Stress { get; private set; }
    /// <summary>
    /// The residual stress ratio field after plane stress simulation. stress ratio values in &lt -]. When <see cref="RSField2Dt.ValueScale"/> is set to 100, its values are in [%].
    /// </summary>
    public RSField2Dt StressRatio { get; private set; }
    /// <summary>
    /// The residual strain field after plane stress simulation. strain values in &lt -] (dimensionsless). When <see cref="RSField2Dt.ValueScale"/> is set to 1.0e6, its value is in [µm/m]. 
    /// Note that compressive strains are positive and tensile strains are negative.
    /// </summary>
    public RSField2Dt Strain { get; private set; }
    /// <summary>
    /// The residual strain ratio field after plane stress simulation. strain ratio values in &lt -]. When <see cref="RSField2Dt.ValueScale"/> is set to 100, its values are in [%].
    /// </summary>
    public RSField2Dt StrainRatio { get; private set; }
    /// <summary>
    /// The effective E-modulus field after plane stress simulation. E-module values in MPa. When <see cref="RSField2Dt.ValueScale"/> is set to 1.0, its value is in [N/mm2].
    /// </summary>
    public RSField2Dt EffectiveEmodulus { get; private set; }
    /// <summary>
    /// The tensile strength field after plane stress simulation. f_ct values in MPa. When <see cref="RSField2Dt.ValueScale"/> is set to 1.0, its value is in [N/mm2].
    /// </summary>
    public RSField2Dt TensileStrength { get; private set; }
    /// <summary>
    /// The early crack safety check failed field after plane stress simulation. Contains bool values a exit times.
    /// </summary>
    public RSFieldBool2D CrackSafetyFailed { get; private set; }
    /// <summary>
    /// list of all logfile events associated with the complete heat simulation.
    /// </summary>
    public List<RSDoubleBasedString> ListEvents { get; private set; }
    /// <summary>
    /// list of all channel results for existing <see cref="CDMeasurementChannel">measurement channels</see>.
    /// </summary>
    public List<RSMeasurementChannel> ListChannels { get; private set; }
    /// <summary>
    /// the mapping from <see cref="SGMeasurementChannel"/> to <see cref="RSMeasurementChannel"/> to be used by diagnostic magnets.
    /// </summary>
    public IReadOnlyDictionary<SGMeasurementChannel, RSMeasurementChannel> ChannelMapping { get { return channelMapping; } }
    /// <summary>
    /// the list of all relative humidity measurement points.
    /// </summary>
    public IList<RSMeasurementPointRH> ListMeasurementPointsRH { get { return MeasurementPointsRH; } }
    /// <summary>
    /// the list of boundary environments.
    /// </summary>
    public List<RSBlocklBoundEnv> ListBlockBoundEnv { get; private set; }
    /// <summary>
    /// the mapping from <see cref="SGBlockBound"/> to <see cref="RSBlocklBoundEnv"/> to be used by diagnostic magnets.
    /// </summary>
    public IReadOnlyDictionary<SGBlockBound, RSBlocklBoundEnv> BlockBoundMapping { get { return blockboundMapping; } }
    /// <summary>
    /// the list of all results of requirement evaluations.
    /// </summary>
    public IList<RSReqLevel> ListReqLevels { get { return listReqLevels; } }

    /// <summary>
    /// internal only. does nothing.
    /// </summary>
    protected RSResults(CanonicalTargetAttribute ct)
    {
    }

    /// <summary>
    /// primary, real constructor of the result module.
    /// </summary>
    /// <param name="time"></param>
    /// <param name="geo"></param>
    /// <param name="cd"></param>
    /// <param name="mesh"></param>
    public RSResults(SGTime time, SGGeometry geo, CDCastingDescription cd, MHMesh mesh)
    {
      Time = time;
      Geo = geo;
      Descr = cd;
      // With no simulation in the geometry the heat results count as valid from the start, so
      // HeatSimulationNeeded stays false and nothing is scheduled to run.
      isHeatSimValid = !Geo.HasSimulation;
      isHeatMeasurementValid = false;
      // Same rule as the heat flag: without a simulation no mesh is required, so the mesh counts
      // as valid.
      IsMeshValid = !Geo.HasSimulation;
      ListDiags = new List<RSAbsDiagDef>();
      Mesh = new RSMesh(mesh);
      ListEvents = new List<RSDoubleBasedString>();
      ListTabs = new List<RSWindowTab>();
      nameFactory = new NumberedNameFactory();
      ListChannels = new List<RSMeasurementChannel>();
      MeasurementPointsRH = new List<RSMeasurementPointRH>();
      channelMapping = new Dictionary<SGMeasurementChannel, RSMeasurementChannel>();
      ListBlockBoundEnv = new List<RSBlocklBoundEnv>();
      blockboundMapping = new Dictionary<SGBlockBound, RSBlocklBoundEnv>();
      listReqLevels = new List<RSReqLevel>();
    }

    /// <summary>
    /// finds all <see cref="RSReqLevel"/> with specified value type.
    /// </summary>
    /// <param name="valuetype"></param>
    /// <returns></returns>
    public List<RSReqLevel> GetReqLevels(RSResultValueTypeEnum valuetype)
    {
      // Returns a new list, so changing it does not change the stored levels.
      return listReqLevels.FindAll((x) => x.ValueType == valuetype);
    }

    /// <summary>
    /// Add definitions of maximum achievable requirement level.
    /// </summary>
    /// <param name="rl"></param>
    public void AddReqLevels(RSReqLevel rl)
    {
      // Duplicates, as decided by the level's Equals, are ignored.
      if (listReqLevels.Contains(rl))
        return;
      listReqLevels.Add(rl);
    }

    /// <summary>
    /// indicates whether the list of events contains any warnings.
    /// </summary>
    public bool HeatEventListHasWarnings
    {
      get
      {
        // A warning is any event marked IsRed.
        if(ListEvents.Any((x)=>x.IsRed))
          return true;
        return false;
      }
    }

    /// <summary>
    /// invalidates results of heat simulation.
    /// primarily meant to be used by <see cref="RSVisitor"/> but can be used externally if needed.
    /// </summary>
    /// <param name="force"></param>
    public void InvalidateHeatSim(bool force=false)
    {
      // The non-short-circuit | evaluates both sides; with force set, the fields are cleared even
      // when the results are already marked invalid.
      if (isHeatSimValid|force)
      {
        // Resets to "valid" rather than false when the geometry has no simulation, matching the
        // constructor.
        isHeatSimValid = !Geo.HasSimulation;
        Temperature = null;
        Maturity = null;
        Strength = null;
        EarlyFreezing = null;
        TMaxExceeded = null;
        RelativeHumidity = null;
        VaporContent = null;
        VaporPressure = null;
        WaterEvap = null;
        WaterNonEvap = null;
        // Stress results are derived from the heat fields, so they are dropped too, and the pls
        // flag is reset so that a new pls simulation is scheduled.
        isPLSSimValid = !Geo.HasSimulation;
        Stress = null;
        StressRatio = null;
        Strain = null;
        StrainRatio = null;
        EffectiveEmodulus = null;
        TensileStrength = null;
        ListEvents.RemoveAll((x) => x.SourceComp == RSSourceCompTypeEnum.Heat);
        // Diagrams are updated only after the fields are nulled, so they see the cleared state.
        ListDiags.ForEach((x) => { x.Update(this); });
        // All requirement levels are removed, including stress ones, since every level depends on
        // the heat results.
        listReqLevels.Clear();
      }
    }

    /// <summary>
    /// invalidates all pls simulation results.
    /// primarily meant to be used by <see cref="RSVisitor"/> but can be used externally if needed
    /// </summary>
    /// <param name="force"></param>
    public void InvalidatePLSSim(bool force=false)
    {
      // Same forcing rule as InvalidateHeatSim: force clears even already invalid results.
      if (isPLSSimValid|force)
      {
        isPLSSimValid = !Geo.HasSimulation;
        Stress = null;
        StressRatio = null;
        Strain = null;
        StrainRatio = null;
        EffectiveEmodulus = null;
        TensileStrength = null;
        CrackSafetyFailed = null;
        ListEvents.RemoveAll((x) => x.SourceComp == RSSourceCompTypeEnum.Stress);
        ListDiags.ForEach((x) => { x.Update(this); });
        // Only the stress-related value types are removed; heat requirement levels stay because
        // the heat results are untouched.
        listReqLevels.RemoveAll((x)=>
          x.ValueType == RSResultValueTypeEnum.Stress||
          x.ValueType == RSResultValueTypeEnum.StressRatio||
          x.ValueType == RSResultValueTypeEnum.Strain||
          x.ValueType == RSResultValueTypeEnum.StrainRatio||
          x.ValueType == RSResultValueTypeEnum.EffectiveEmodulus||
          x.ValueType == RSResultValueTypeEnum.TensileStrength
        );
      }
    }

    /// <summary>
    /// invalidates <see cref="RSMeasurementPointRH"/> and results of <see cref="RSMeasurementChannel"/>.
    /// Primarily meant to be used by <see cref="RSVisitor"/> but can be used externally if needed.
    /// </summary>
    /// <param name="force"></param>
    public void InvalidateHeatMeasurement(bool force=false)
    {
      // With force set, channels and RH points are cleared even when already invalid.
      if(isHeatMeasurementValid|force)
      {
        isHeatMeasurementValid = false;
        ListChannels.ForEach((x) => { x.SetResults(); });
        // RH points are rebuilt only in SetHeatMeasurementValid, so after this they stay empty
        // until that call.
        MeasurementPointsRH.Clear();
        ListDiags.ForEach((x) => { x.Update(this); });
      }
    }

    /// <summary>
    /// sets results valid state and triggers default evaluations. 
    /// Primarily meant to be used by <see cref="RSVisitor"/> but can be used externally if needed.
    /// </summary>
    public void SetHeatSimValid()
    {
      // The flag is set first so that IsHeatValid below can already be true.
      isHeatSimValid = true;
      // Requires that InitHeatRes has run; EarlyFreezing and TMaxExceeded must not be null here.
      // CheckGlobals runs before AnyTrue is read.
      EarlyFreezing.CheckGlobals();
      if (EarlyFreezing.AnyTrue)
        ListEvents.Add(new RSDoubleBasedString(Xlator.XI("8bd60a37-3688-49ea-8604-7671199d7f4d", "Tidig frysning sker i ung betong"), RSSourceCompTypeEnum.Heat));
      TMaxExceeded.CheckGlobals();
      if (TMaxExceeded.AnyTrue)
        ListEvents.Add(new RSDoubleBasedString(Xlator.XI("96d55e81-eb12-4610-a451-f227946b8050", "T max överskriden i ung betong"), RSSourceCompTypeEnum.Heat));
      // Events are sorted after the new ones are appended, so the list order does not depend on
      // the order they were added.
      ListEvents.Sort();
      // Diagrams refresh only when the measurements are valid as well; otherwise the refresh waits
      // for SetHeatMeasurementValid.
      if (IsHeatValid)
        ListDiags.ForEach((x) => { x.Update(this);});
    }

    /// <summary>
    /// sets pls results valid and evaluates diagnostics. 
    /// Primarily meant to be used by <see cref="RSVisitor"/> but can be used externally if needed.
    /// </summary>
    public void SetPLSSimValid()
    {
      isPLSSimValid = true;
      // Requires that InitPLSRes has run, since CrackSafetyFailed must exist.
      CrackSafetyFailed.CheckGlobals();
      ListEvents.Sort();
      // IsPLSValid also needs isHeatSimValid, so stress diagrams are not refreshed on top of
      // invalid heat results.
      if (IsPLSValid)
        ListDiags.ForEach((x) => { x.Update(this); });
    }
    
    /// <summary>
    /// processes measurement points and triggers diagnostics evaluations.
    /// Primarily meant to be used by <see cref="RSVisitor"/> but can be used externally if needed.
    /// </summary>
    public void SetHeatMeasurementValid()
    {
      isHeatMeasurementValid = true;
      // Measurement points are built only when the heat simulation is valid too; otherwise only
      // the flag is set and nothing is evaluated.
      if (IsHeatValid)
      {
        // Points without any values are skipped, so an empty measurement series never produces a
        // result point.
        Descr.MeasurementPointsRH.ForEach((mp) => { if (mp.ListValues.Count > 0) MeasurementPointsRH.Add(new RSMeasurementPointRH(this, mp)); });
        ListDiags.ForEach((x) => { x.Update(this); });
      }
    }

    /// <summary>
    /// marks mesh as non valid and triggers eavaluation of diagnostics which may throw warnings as needed by them.
    /// Primarily meant to be used by <see cref="RSVisitor"/> but can be used externally if needed.
    /// </summary>
    public void InvalidateMesh()
    {
      Mesh.InvalidateMesh();
      // Like the heat flags, the mesh counts as valid when the geometry has no simulation.
      IsMeshValid = !Geo.HasSimulation;
      ListDiags.ForEach((x) => { x.Update(this); });
    }

    /// <summary>
    /// <inheritdoc cref="RSMesh.SetNewMesh"/>
    /// <para></para>
    /// Primarily meant to be used by <see cref="RSVisitor"/> but can be used externally if needed.
    /// </summary>
    public void SetNewMesh()
    {
      Mesh.SetNewMesh();
      // The fields created by InitHeatRes and InitPLSRes are sized from the mesh, so after a new
      // mesh they must be created again.
      IsMeshValid = true;
      ListDiags.ForEach((x) => { x.Update(this); });
    }

    /// <summary>
    /// initializes fields for heat simulation which depend on current mesh. If the mesh changes the fields need re initialization.
    /// Primarily meant to be used by <see cref="RSVisitor"/> but can be used externally if needed.
    /// </summary>
    public void InitHeatRes()
    {
      // Each field is sized from its own block/element count: temperature covers the whole mesh,
      // the young concrete fields use the YC counts and the moisture fields use the ME counts.
      Temperature = new RSField2Dt(Mesh.NumBlocks, Mesh.NumElements, Mesh);
      Maturity = new RSField2Dt(Mesh.NumYCBlocks, Mesh.NumYCElements, Mesh);
      Strength = new RSField2Dt(Mesh.NumYCBlocks, Mesh.NumYCElements, Mesh);
      EarlyFreezing = new RSFieldBool2D(Mesh.NumYCBlocks, Mesh.NumYCElements, Mesh);
      TMaxExceeded = new RSFieldBool2D(Mesh.NumYCBlocks, Mesh.NumYCElements, Mesh);
      RelativeHumidity = new RSField2Dt(Mesh.NumMEBlocks, Mesh.NumMEElements, Mesh);
      VaporContent = new RSField2Dt(Mesh.NumMEBlocks, Mesh.NumMEElements, Mesh);
      VaporPressure = new RSField2Dt(Mesh.NumMEBlocks, Mesh.NumMEElements, Mesh);
      WaterEvap = new RSField2Dt(Mesh.NumMEBlocks, Mesh.NumMEElements, Mesh);
      // Non-evaporable water uses the YC counts, not the ME counts of the other moisture fields.
      WaterNonEvap = new RSField2Dt(Mesh.NumYCBlocks, Mesh.NumYCElements, Mesh);
    }

    /// <summary>
    /// internally used simply creates missing result objects.
    /// Primarily meant to be used by <see cref="RSVisitor"/> but can be used externally if needed.
    /// </summary>
    public void InitPLSRes()
    {
      Stress = new RSField2Dt(Mesh.NumPLSBlocks, Mesh.NumPLSElements, Mesh);
      StressRatio = new RSField2Dt(Mesh.NumPLSBlocks, Mesh.NumPLSElements, Mesh);
      Strain = new RSField2Dt(Mesh.NumPLSBlocks, Mesh.NumPLSElements, Mesh);
      StrainRatio = new RSField2Dt(Mesh.NumPLSBlocks, Mesh.NumPLSElements, Mesh);
      EffectiveEmodulus = new RSField2Dt(Mesh.NumPLSBlocks, Mesh.NumPLSElements, Mesh);
      TensileStrength = new RSField2Dt(Mesh.NumPLSBlocks, Mesh.NumPLSElements, Mesh);
      // CrackSafetyFailed is sized with the YC counts while the other stress fields use the PLS
      // counts.
      CrackSafetyFailed = new RSFieldBool2D(Mesh.NumYCBlocks, Mesh.NumYCElements, Mesh);
    }

    /// <summary>
    /// add a diagram definition to the result object.
    /// </summary>
    /// <param name="def"></param>
    public void AddDiagDef(RSAbsDiagDef def)
    {
      // Variable handles are set before the update so the first Update already sees the axis and
      // value definitions.
      SetVarHandlesOnDiag(def);
      ListDiags.Add(def);
      def.Update(this);
    }

    /// <summary>
    /// remove a diagram definition.
    /// </summary>
    /// <param name="def"></param>
    /// <returns></returns>
    public bool DelDiagDef(RSAbsDiagDef def)
    {
      ListDiags.Remove(def);
      return true;
    }

    /// <summary>
    /// Assigns axis and value handles by diagram type and result value type. Value types without a
    /// case, including Other, leave the handle as it was.
    /// </summary>
    void SetVarHandlesOnDiag(RSAbsDiagDef def)
    {
      if (def is RSAnimColorMapDef cmd)
      {
        cmd.Diag.XDef = VariableHandler.X;
        cmd.Diag.YDef = VariableHandler.Y;
        switch (cmd.ResultValue)
        {
          case RSResultValueTypeEnum.Temperature: cmd.Diag.VDef = VariableHandler.T; break;
          case RSResultValueTypeEnum.Maturity: cmd.Diag.VDef = VariableHandler.teh; break;
          case RSResultValueTypeEnum.Strength: cmd.Diag.VDef = VariableHandler.Fcc; break;
          case RSResultValueTypeEnum.RelativeHumidity: cmd.Diag.VDef = VariableHandler.RH; break;
          case RSResultValueTypeEnum.VaporContent: cmd.Diag.VDef = VariableHandler.VC; break;
          case RSResultValueTypeEnum.VaporPressure: cmd.Diag.VDef = VariableHandler.VP; break;
          case RSResultValueTypeEnum.WaterEvap: cmd.Diag.VDef = VariableHandler.We; break;
          case RSResultValueTypeEnum.WaterNonEvap: cmd.Diag.VDef = VariableHandler.Wn; break;
          case RSResultValueTypeEnum.Stress: cmd.Diag.VDef = VariableHandler.ResStress; break;
          case RSResultValueTypeEnum.StressRatio: cmd.Diag.VDef = VariableHandler.ResStressRatio; break;
          case RSResultValueTypeEnum.Strain: cmd.Diag.VDef = VariableHandler.ResStrain; break;
          case RSResultValueTypeEnum.StrainRatio: cmd.Diag.VDef = VariableHandler.ResStrainRatio; break;
          case RSResultValueTypeEnum.EffectiveEmodulus: cmd.Diag.VDef = VariableHandler.ResEffectiveEmodulus; break;
          case RSResultValueTypeEnum.TensileStrength: cmd.Diag.VDef = VariableHandler.ResTensileStrength; break;
          case RSResultValueTypeEnum.Other: break;
          default: break;
        }
      }
      else if (def is RSOneDTimeColorMapDef od)
      {
        // The time axis uses relative time rounded to 15 minutes.
        od.Diag.XDef = VariableHandler.TimeRelRound15min;
        switch (od.MapType)
        {
          case RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongY: od.Diag.YDef = VariableHandler.Y; break;
          case RSOneDTimeColorMapDef.OneDTCMapTypeEnum.MiddleCutAlongX: od.Diag.YDef = VariableHandler.X; break;
          case RSOneDTimeColorMapDef.OneDTCMapTypeEnum.CutAlongLine: od.Diag.YDef = VariableHandler.LengthCoAlongCutLine; break;
        }
        switch (od.ResultValue)
        {
          case RSResultValueTypeEnum.Temperature: od.Diag.VDef = VariableHandler.T; break;
          case RSResultValueTypeEnum.Maturity: od.Diag.VDef = VariableHandler.teh; break;
          case RSResultValueTypeEnum.Strength: od.Diag.VDef = VariableHandler.Fcc; break;
          case RSResultValueTypeEnum.RelativeHumidity: od.Diag.VDef = VariableHandler.RH; break;
          case RSResultValueTypeEnum.VaporContent: od.Diag.VDef = VariableHandler.VC; break;
          case RSResultValueTypeEnum.VaporPressure: od.Diag.VDef = VariableHandler.VP; break;
          case RSResultValueTypeEnum.WaterEvap: od.Diag.VDef = VariableHandler.We; break;
          case RSResultValueTypeEnum.WaterNonEvap: od.Diag.VDef = VariableHandler.Wn; break;
          case RSResultValueTypeEnum.Stress: od.Diag.VDef = VariableHandler.ResStress; break;
          case RSResultValueTypeEnum.StressRatio: od.Diag.VDef = VariableHandler.ResStressRatio; break;
          case RSResultValueTypeEnum.Strain: od.Diag.VDef = VariableHandler.ResStrain; break;
          case RSResultValueTypeEnum.StrainRatio: od.Diag.VDef = VariableHandler.ResStrainRatio; break;
          case RSResultValueTypeEnum.EffectiveEmodulus: od.Diag.VDef = VariableHandler.ResEffectiveEmodulus; break;
          case RSResultValueTypeEnum.TensileStrength: od.Diag.VDef = VariableHandler.ResTensileStrength; break;
          case RSResultValueTypeEnum.Other: break;
          default: break;
        }
      }
      else if (def is RSCurveDiagDef cd)
      {
        cd.Diag.XDef = VariableHandler.TimeRelRound15min;
        switch (cd.ResultValue)
        {
          case RSResultValueTypeEnum.Temperature: cd.Diag.YDef = VariableHandler.T; break;
          case RSResultValueTypeEnum.Maturity: cd.Diag.YDef = VariableHandler.teh; break;
          case RSResultValueTypeEnum.Strength: cd.Diag.YDef = VariableHandler.Fcc; break;
          case RSResultValueTypeEnum.RelativeHumidity: cd.Diag.YDef = VariableHandler.RH; break;
          case RSResultValueTypeEnum.VaporContent: cd.Diag.YDef = VariableHandler.VC; break;
          case RSResultValueTypeEnum.VaporPressure: cd.Diag.YDef = VariableHandler.VP; break;
          case RSResultValueTypeEnum.WaterEvap: cd.Diag.YDef = VariableHandler.We; break;
          case RSResultValueTypeEnum.WaterNonEvap: cd.Diag.YDef = VariableHandler.Wn; break;
          // Wind velocity is mapped only for curve diagrams, not for the color maps.
          case RSResultValueTypeEnum.WindVelocity: cd.Diag.YDef = VariableHandler.WindVelocity; break;
          case RSResultValueTypeEnum.Stress: cd.Diag.YDef = VariableHandler.ResStress; break;
          case RSResultValueTypeEnum.StressRatio: cd.Diag.YDef = VariableHandler.ResStressRatio; break;
          case RSResultValueTypeEnum.Strain: cd.Diag.YDef = VariableHandler.ResStrain; break;
          case RSResultValueTypeEnum.StrainRatio: cd.Diag.YDef = VariableHandler.ResStrainRatio; break;
          case RSResultValueTypeEnum.EffectiveEmodulus: cd.Diag.YDef = VariableHandler.ResEffectiveEmodulus; break;
          case RSResultValueTypeEnum.TensileStrength: cd.Diag.YDef = VariableHandler.ResTensileStrength; break;
          case RSResultValueTypeEnum.Other: break;
          default: break;
        }
      }
      else if(def is RSEarlyFreezingMapDef EF)
      {
        EF.Diag.XDef = VariableHandler.X;
        EF.Diag.YDef = VariableHandler.Y;
        EF.Diag.TrueName = Xlator.XI("9a71e154-cf01-4ea7-b676-17c7f075e644", "Tidig frysning (före 5 MPa)");
        EF.Diag.FalseName = Xlator.XI("df9103e2-de0c-4518-81ea-473caee15c7b", "Ok");
        EF.Diag.FalseARGB = new byte[] { 0xff, 0x00, 0xff, 0x00 };
        EF.Diag.TrueARGB = new byte[] { 0xff, 0xa0, 0x00, 0x00 };
      }
      else if(def is RSTMaxExceededMapDef TM)
      {
        TM.Diag.XDef = VariableHandler.X;
        TM.Diag.YDef = VariableHandler.Y;
        TM.Diag.TrueName = Xlator.XI("41612f59-887c-4e89-a124-3dcf10fdff89", "T max överskriden");
        TM.Diag.FalseName = Xlator.XI("b2c66eaf-3a52-4655-9402-c5737ecbeadb", "Ok");
        TM.Diag.FalseARGB = new byte[] { 0xff, 0x00, 0xff, 0x00 };
        TM.Diag.TrueARGB = new byte[] { 0xff, 0xa0, 0x00, 0x00 };

      }
      else if(def is RSCrackSafetyFailedMapDef CF)
      {
        CF.Diag.XDef = VariableHandler.X;
        CF.Diag.YDef = VariableHandler.Y;
        CF.Diag.TrueName = Xlator.X("Spricksäkerhetskrav överskridet");
        CF.Diag.FalseName = Xlator.X("Ok");
        CF.Diag.FalseARGB = new byte[] { 0xff, 0x00, 0xff, 0x00 };
        CF.Diag.TrueARGB = new byte[] { 0xff, 0xa0, 0x00, 0x00 };
      }
    }

    /// <summary>
    /// Reapplied after realization so that every restored diagram gets its handles again.
    /// </summary>
    void SetVarHandlesOnDiagrams()
    {
      foreach (RSAbsDiagDef rd in ListDiags)
      {
        SetVarHandlesOnDiag(rd);
      }
    }

    /// <summary>
    /// Adds a new Tab, a window def. will be created but will not be activated for now.
    /// </summary>
    /// <param name="tt"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    public RSWindowTab AddTab(RSWindowTab.TabTypeEnum tt, string name)
    {
      // The numbered name from the factory keeps tabs distinct; the given name is stored
      // separately for display.
      RSWindowTab nt = new RSWindowTab(nameFactory.GetNextName(Xlator.XI("6f6d8b2f-0be9-4d3f-b959-c8512c239e5e", "Flik")), tt);
      nt.Name.GivenName = name;
      ListTabs.Add(nt);
      return nt;
    }

    /// <summary>
    /// Delete an existing Tab.
    /// </summary>
    /// <param name="wt"></param>
    public void DelTab(RSWindowTab wt)
    {
      // Each diagram slot of the tab is detached from its reference manager; empty slots are
      // skipped.
      for (int i = 0; i < wt.Diags.Length; i++)
      {
        if (wt.Diags[i] != null)
          wt.Diags[i].RefManager.Detach(wt);
      }
      ListTabs.Remove(wt);
    }

    /// <summary>
    /// creates a new <seealso cref="RSMeasurementChannel"/> and maintains the mapping.
    /// </summary>
    /// <param name="cdmc"></param>
    public void AddChannel(CDMeasurementChannel cdmc)
    {
      RSMeasurementChannel rsmc = new RSMeasurementChannel(cdmc);
      ListChannels.Add(rsmc);
      // The indexer replaces an existing mapping for the same channel instead of throwing.
      channelMapping[cdmc.Channel] = rsmc;
    }

    /// <summary>
    /// delete an existing <seealso cref="RSMeasurementChannel"/> and maintains the mapping.
    /// </summary>
    /// <param name="sgmc"></param>
    public void DelChannel(SGMeasurementChannel sgmc)
    {
      // Throws KeyNotFoundException if the channel was never added through AddChannel.
      ListChannels.Remove(channelMapping[sgmc]);
      channelMapping.Remove(sgmc);
      // Diagrams drop any contents that referred to the removed channel.
      ListDiags.ForEach((x) => { x.FilterValidContents(this); });
    }

    /// <summary>
    /// creates new (tied to sgblocks ways) <seealso cref="RSBlocklBoundEnv"/>. 
    /// </summary>
    /// <param name="b"></param>
    public void AddBlock(SGBlock b)
    {
      // The block must be present in Descr.BlockMapping, or the indexer throws.
      foreach(CDBlockBound crsbb in Descr.BlockMapping[b].Boundaries)
      {
        RSBlocklBoundEnv rsbb = new RSBlocklBoundEnv(this, crsbb);
        ListBlockBoundEnv.Add(rsbb);
        blockboundMapping[crsbb.TheBoundary] = rsbb;
      }
    }

    /// <summary>
    /// delete existing (tied to sgblocks ways) <seealso cref="RSBlocklBoundEnv"/>. 
    /// </summary>
    /// <param name="b"></param>
    public void DelBlock(SGBlock b)
    {
      foreach (SGBlockBound sgbb in b.BoundSegments)
      {
        // Matching uses reference identity, not Equals.
        ListBlockBoundEnv.RemoveAll((x) => ReferenceEquals(x.SGBound, sgbb));
        blockboundMapping.Remove(sgbb);
      }
      ListDiags.ForEach((x) => { x.FilterValidContents(this); });
      
    }

    /// <summary>
    /// checks wheter a specified combination of <see cref="SGMeasurementChannel"/> and <see cref="RSResultValueTypeEnum"/> is valid and the following value exists.
    /// </summary>
    /// <param name="channel"></param>
    /// <param name="vt"></param>
    /// <param name="sc"></param>
    /// <returns></returns>
    public bool IsValueTypeSupported(SGMeasurementChannel channel, RSResultValueTypeEnum vt, RSSourceCompTypeEnum sc)
    {
      // Channels no longer in the geometry are never supported.
      if (!Geo.Channels.Contains(channel))
        return false;
      switch (sc)
      {
        case RSSourceCompTypeEnum.Heat:
          // For a measurement-only geometry every heat value type counts as supported.
          if (Geo.HasOnlyMeasurements)
            return true;
          if (vt == RSResultValueTypeEnum.Temperature)
            return true;
          // Other heat values need a heat channel located in young concrete.
          if (channel.ChannelType == SGMeasurementChannel.TypeEnum.Structure && Descr.ChannelMapping[channel].IsYoungConcrete)
            return true;
          return false;
        // Channels never support stress values.
        default:
          return false;
      }
    }

    /// <summary>
    /// checks wheter a specified combination of <see cref="SGBlock"/> and <see cref="RSResultValueTypeEnum"/> is valid and the following value exists.
    /// </summary>
    /// <param name="block"></param>
    /// <param name="vt"></param>
    /// <param name="sc"></param>
    /// <returns></returns>
    public bool IsValueTypeSupported(SGBlock block, RSResultValueTypeEnum vt, RSSourceCompTypeEnum sc)
    {
      if (!Geo.Blocks.Contains(block))
        return false;
      switch (sc)
      {
        case RSSourceCompTypeEnum.Heat:
          switch (vt)
          {
            case RSResultValueTypeEnum.Temperature:
              return true;
            case RSResultValueTypeEnum.Maturity:
            case RSResultValueTypeEnum.Strength:
              return Descr.BlockMapping[block].IsYoungConcrete;
            // Moisture values exist only in blocks marked as moist.
            case RSResultValueTypeEnum.RelativeHumidity:
            case RSResultValueTypeEnum.VaporContent:
            case RSResultValueTypeEnum.VaporPressure:
            case RSResultValueTypeEnum.WaterEvap:
              return Descr.BlockMapping[block].IsMoist;
            case RSResultValueTypeEnum.WaterNonEvap:// RHMS
              // Non-evaporable water needs a block that is both moist and young concrete.
              return Descr.BlockMapping[block].IsMoist && Descr.BlockMapping[block].IsYoungConcrete;
            default: return false;
          }
        case RSSourceCompTypeEnum.Stress:
          switch(vt)
          {
            case RSResultValueTypeEnum.Stress:
            case RSResultValueTypeEnum.StressRatio:
            case RSResultValueTypeEnum.Strain:
            case RSResultValueTypeEnum.StrainRatio:
            case RSResultValueTypeEnum.EffectiveEmodulus:
            case RSResultValueTypeEnum.TensileStrength:
              return Descr.BlockMapping[block].IsStress;
            default: return false;
          }
        default: return false;
      }

    }

    /// <summary>
    /// checks wheter a specified combination of <see cref="SGBlockBound"/> and <see cref="RSResultValueTypeEnum"/> is valid and the following value exists.
    /// </summary>
    /// <param name="bb"></param>
    /// <param name="vt"></param>
    /// <param name="sc"></param>
    /// <returns></returns>
    public bool IsValueTypeSupported(SGBlockBound bb, RSResultValueTypeEnum vt, RSSourceCompTypeEnum sc)
    {
      // Unknown boundaries return false instead of throwing from the indexer below.
      if (!BlockBoundMapping.ContainsKey(bb))
        return false;
      return BlockBoundMapping[bb].IsValueTypeSupported(vt, sc);
    }

    /// <summary>
    /// helper function (hack) to create a BlockBoundEnvRef list and map. 
    /// this list and map will be needed by the legend adapter for mask information allowing to disable some boundary environments in the legend manager.
    /// This list and map is initialized in constructor but is not serialized.
    /// </summary>
    public void CheckBlockBoundEnvRef()
    {
      // The list is null only when the object was restored without it, for example through the
      // protected constructor; in that case the list and the map are rebuilt from the geometry.
      if (ListBlockBoundEnv != null)
        return;
      // The map is created together with the list, so AddBlock can fill both.
      ListBlockBoundEnv = new List<RSBlocklBoundEnv>();
      blockboundMapping = new Dictionary<SGBlockBound, RSBlocklBoundEnv>();
      foreach (SGBlock b in Geo.Blocks)
      {
        AddBlock(b);
      }

    }
#region IPostRealize Interface
    /// <inheritdoc cref="IPostRealize.PostRealizeAction"/>
    public void PostRealizeAction()
    {
      // Handles are set first, then the boundary environments are rebuilt; both are needed after
      // the object is realized.
      SetVarHandlesOnDiagrams();
      CheckBlockBoundEnvRef();
    }
#endregion

  } // RSResults

}

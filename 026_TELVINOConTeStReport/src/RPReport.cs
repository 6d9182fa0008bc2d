/*
 * Serves as the root node of a report tree. Its public constructor fills the child list with the
 * chapter nodes for one simulation type and creates a fresh target page description. The
 * structure, mesh and warnings chapters are added for the Temp type only when the report is not
 * measurements-only. The stress, strain and related ratio chapters are added only for TempPLS, and
 * the moisture-related chapters only for TempMoist. AddToReport adds nothing of its own and hands
 * the work to the base class.
 */
using System;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.CastingDescription;

namespace TELVINO.ConTeSt.Report
{
  [CanonicalTarget("9E2BC20A-2656-48C8-A7E8-7FCE8E57116A", Scope.Public)]
  public class RPReport : RPNAbs
  {
    /// <summary>
    /// Set only by the public constructor or the property; the protected constructor does not
    /// create it.
    /// </summary>
    RPTargetPageDescr targetPageDescr;
    public RPTargetPageDescr TargetPageDescr
    {
      get { return targetPageDescr; }
      set { targetPageDescr = value; }
    }

    protected RPReport(CanonicalTargetAttribute ct)
      : base(ct)
    {
    }

    /// <summary>
    /// The hasonlymeasurements flag matters only for Temp. A simtype matching no case leaves the
    /// child list as the base constructor left it, with the page description still created.
    /// </summary>
    public RPReport(Boolean hasonlymeasurements, CDSimTypeEnum simtype) : base()
    {
      targetPageDescr = new RPTargetPageDescr();
      // Children are appended in the order written, so that order fixes their order in
      // ListChildren.
      switch (simtype)
      {
        // With hasonlymeasurements false there are nine children. With true there are six: problem
        // description, measurements, temperature, strength, maturity and wind velocity.
        case CDSimTypeEnum.Temp:
          this.ListChildren.Add(new RPNProblemDescription());
          if (!hasonlymeasurements)
          {
            this.ListChildren.Add(new RPNStructureDescription());
          }
          this.ListChildren.Add(new RPNMeasurements());
          if (!hasonlymeasurements)
          {
            this.ListChildren.Add(new RPNMesh());
          }
          // Mesh and warnings are separate checks on the same flag, so both are dropped together
          // for measurements-only reports.
          if (!hasonlymeasurements)
          {
            this.ListChildren.Add(new RPNResultEventsWarnings());
          }
          this.ListChildren.Add(new RPNTemperature());
          this.ListChildren.Add(new RPNStrength());
          this.ListChildren.Add(new RPNMaturity());
          this.ListChildren.Add(new RPNWindVelocity());
          break;
        // Fourteen children: structure, mesh and warnings are always included, the
        // moisture-related chapters are added, and measurements come last.
        case CDSimTypeEnum.TempMoist:
          this.ListChildren.Add(new RPNProblemDescription());
          this.ListChildren.Add(new RPNStructureDescription());
          this.ListChildren.Add(new RPNMesh());
          this.ListChildren.Add(new RPNResultEventsWarnings());
          this.ListChildren.Add(new RPNTemperature());
          this.ListChildren.Add(new RPNRelativeHumidity());
          this.ListChildren.Add(new RPNVaporContent());
          this.ListChildren.Add(new RPNVaporPressure());
          this.ListChildren.Add(new RPNWaterEvap());
          this.ListChildren.Add(new RPNWaterNonEvap());
          this.ListChildren.Add(new RPNStrength());
          this.ListChildren.Add(new RPNMaturity());
          this.ListChildren.Add(new RPNWindVelocity());  
          this.ListChildren.Add(new RPNMeasurements()); 
          break;
        // Fifteen children: the TempMoist moisture chapters are replaced by the stress, strain and
        // related ratio chapters, effective modulus and tensile strength, with measurements third.
        case CDSimTypeEnum.TempPLS:          
          this.ListChildren.Add(new RPNProblemDescription());
          this.ListChildren.Add(new RPNStructureDescription());
          this.ListChildren.Add(new RPNMeasurements());
          this.ListChildren.Add(new RPNMesh());
          this.ListChildren.Add(new RPNResultEventsWarnings());
          this.ListChildren.Add(new RPNTemperature());
          this.ListChildren.Add(new RPNStrength());
          this.ListChildren.Add(new RPNStress());
          this.ListChildren.Add(new RPNStressRatio());
          this.ListChildren.Add(new RPNStrain());
          this.ListChildren.Add(new RPNStrainRatio());
          this.ListChildren.Add(new RPNEffectiveEmodulus());
          this.ListChildren.Add(new RPNTensileStrengh());          
          this.ListChildren.Add(new RPNMaturity());
          this.ListChildren.Add(new RPNWindVelocity());
          break;
      }
    }

    /// <summary>
    /// Emits no heading for the root; all output comes from the base implementation.
    /// </summary>
    public override void AddToReport(IReportGenerator repgen)
    {
      base.AddToReport(repgen);      
    }
  }
}

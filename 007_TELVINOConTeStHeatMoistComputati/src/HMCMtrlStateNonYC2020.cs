/*
 * Tracks one element's state for a non-hydrating ME2020 material over a time step. It keeps start
 * (0) and end (1) values of time, temperature and sorption history, and derives every moisture
 * quantity from the history through the material's sorption and transport matrices. The expected
 * order is SetStartDataT, then SetStartDataV, once at the start. Each step then runs
 * SetStartTimeStep, SetPrelTemp and SetFinalTemp, any number of SetPrelVC iterations, SetFinalVC,
 * and finally PostProcessTimeStep, which makes the end values the next start values. Until
 * SetStartDataV runs, the moisture setters return at once. Hydration-related answers are fixed:
 * Epsilon and DWeDalfat are 0, and HasEnoughPorosity is true.
 */
using System;
using TELVINO.ConTeSt.StructureGeometry;
using TELVINO.ConTeSt.Mesh;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.Materials;

namespace TELVINO.ConTeSt.HeatMoistComputation
{

  /// <summary>
  /// Calculation state for element
  /// </summary>
  public class HMCMtrlStateNonYC2020 : HMCMtrlStateAbs
  {
    public HMCMtrlNonYCME2020 MtrlDef { get; private set; }
    private HMCSorpHistory Hist0 = null;
    private HMCSorpHistory Hist1 = null;
    private double Temp0;     // Start temperature
    private double Temp1;     // Final temperature
    private double Time0;     // Start time for time step
    private double Time1;     // Final time for time step

    private bool LastDes;     // Previous time step was desorption
    /// <summary>
    /// Counts changes between adsorption and desorption across the SetPrelVC iterations of the
    /// current step. SetFinalTemp resets it.
    /// </summary>
    private int CurSwitchCount;                       // Count too many switches
    private const int MaxSwitchCount = 5;             // Max number of switches
    private bool VStarted;

    public HMCMtrlStateNonYC2020(HMCMtrlNonYCME2020 mtrldef)
    {
      MtrlDef = mtrldef;
      Alfa0 = Alfa1 = AlfaAdj0 = AlfaAdj1 = -1e30;
      Time0 = Time1 = 0;
      Hist0 = new HMCSorpHistory();
      // Hist1 and Hist0 share one history object until a VC setter assigns Hist1.
      Hist1 = Hist0;
    }

    public override double Density => MtrlDef.Density;

    public override double HeatCap => MtrlDef.HeatCapacitivity;

    /// <summary>
    /// AlfaAdj0 is passed, but HMCMtrlNonYCME2020 ignores the argument.
    /// </summary>
    public override double HeatCond => MtrlDef.HeatConductivity(AlfaAdj0);

    public override double We0 => MtrlDef.Sorption.WeOfHist(Hist0);

    public override double We1 => MtrlDef.Sorption.WeOfHist(Hist1);

    /// <summary>
    /// A We0 of 120 gives 0.12.
    /// </summary>
    public override double SorpFact => We0 / 1000d;


    public override ValueTuple<double, double> TranspCoeff0 => MtrlDef.Transport.TranspOfHist(Hist0); // gm/(m*h*tryckenh/(m2+10-2))

    public override ValueTuple<double, double> TranspCoeff1 => MtrlDef.Transport.TranspOfHist(Hist1); // gm/(m*h*tryckenh/(m2+10-2))

    public override double Epsilon => 0;

    /// <summary>
    /// New version just for ME2020
    /// </summary>
    public override double DWeDv0 => MtrlDef.Sorption.DWeDV(Hist0);

    /// <summary>
    /// New version just for ME2020
    /// </summary>
    public override double DWeDv1 => MtrlDef.Sorption.DWeDV(Hist1);

    /// <summary>
    /// New version just for ME2020
    /// </summary>
    public override double DWeDT0 => MtrlDef.Sorption.DWeDT(Hist0);

    /// <summary>
    /// New version just for ME2020
    /// </summary>
    public override double DWeDT1 => MtrlDef.Sorption.DWeDT(Hist1);

    public override double DWeDalfat0 => 0;

    public override double DWeDalfat1 => 0;

    public override bool HasEnoughPorosity => true;


    public override void SetStartDataT(double temp)
    {
      // Clearing VStarted disables moisture updates again until SetStartDataV is called.
      VStarted = false;
      Time0 = Time1 = 0;
      Temp0 = temp;
      Alfa0 = Alfa1 = AlfaAdj0 = AlfaAdj1 = -1e30;
      dQdt0 = 0; dWnDt0 = 0;
      TE0 = TE1 = -1e30;
      Fcc0 = Fcc1 = -1e30;
      Wn0 = Wn1 = -1e30;
    }

    public override void SetStartDataV()
    {
      VStarted = true;
      // Uses Temp0 from SetStartDataT, so that call must come first. With fi = 0.9, VStart becomes
      // 0.9 * Vs(Temp0).
      double fi = MtrlDef.StartFi;
      double vc = fi * NonIsoThermal.Vs(Temp0);
      VStart = vc;
      Hist0 = new HMCSorpHistory();
      Hist0.MoveToFiT(fi, Temp0);
    }

    public override void SetStartTimeStep(double dt)
    {
      // Time0 only advances in PostProcessTimeStep, so calling this twice in one step just
      // recomputes Time1 from the same start.
      Time1 = Time0 + dt;
    }

    public override void SetPrelTemp(double temp)
    {
      Temp1 = temp;
    }

    public override void SetFinalTemp(double temp)
    {
      Temp1 = temp;
      // Starts the switch tracking for this step's SetPrelVC iterations from the direction of
      // Hist0. SetPrelTemp does not reset it.
      if(VStarted)
      {
        LastDes = Hist0.IsDes;
        CurSwitchCount = 0;
      }
    }

    public override void SetPrelVC(double vc)
    {
      if (!VStarted)
      {
        return;
      }

      double vsat = NonIsoThermal.Vs(Temp1);
      // Capping at saturation keeps fi at or below 1; a vc of 1.2 * vsat gives fi = 1.
      vc = Math.Min(vc, vsat);

      double fi = vc / vsat;      // Adsorption and desorption actions considderd here
      // Each iteration builds a new history from Hist0, not from the previous iteration's Hist1,
      // so trial values do not accumulate within a step.
      HMCSorpHistory hx = new HMCSorpHistory(Hist0);
      hx.MoveToFiT(fi, Temp1);

      if (LastDes != hx.IsDes)
      {
        CurSwitchCount++;
      }
      LastDes = hx.IsDes;

      // For the first four direction changes, every proposal is accepted.
      if (CurSwitchCount < MaxSwitchCount)
      {
        Hist1 = hx;
      }

      // This branch runs once, on the call where the count reaches 5, and then pushes the count to
      // 6. On that call the proposal is kept only if its direction differs from Hist0's. After
      // that, Hist1 stays fixed for the rest of the step's SetPrelVC calls.
      if (CurSwitchCount == MaxSwitchCount)
      {
        if (LastDes != Hist0.IsDes)  // Avoid extreme swings between adsorption and desorption
        {
          Hist1 = hx;
        }
        CurSwitchCount++;
      }
    }

    public override void SetFinalVC(double vc)
    {
      if (!VStarted)
      {
        return;
      }
      double vsat = NonIsoThermal.Vs(Temp1);
      vc = Math.Min(vc, vsat);

      double fi = vc / vsat;      // Final sorption and desorption taken here
      // Unlike SetPrelVC, this always rebuilds Hist1 from Hist0, regardless of the switch count.
      Hist1 = new HMCSorpHistory(Hist0);
      Hist1.MoveToFiT(fi, Temp1);
    }

    public override void PostProcessTimeStep()
    {
      Time0 = Time1;
      Temp0 = Temp1;
      if (VStarted)
      {
        // After this, Hist0 and Hist1 refer to the same object until the next VC setter replaces
        // Hist1.
        Hist0 = Hist1;
      }
    }

    /// <summary>
    /// Saturate
    /// </summary>
    public override double Saturate(double targetfi)
    {
      // Moves Hist0 in place to targetfi at Temp0 and returns the change in We; going from 100 to
      // 130 returns 30. If Hist1 still shares Hist0's object, We1 changes as well.
      double wesat = We0;
      Hist0.MoveToFiT(targetfi, Temp0);
      return We0 - wesat;
    }

  }

}

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.MiscNum;
using TELVINO.ConTeSt.Problem;
using TELVINO.ConTeSt.MiscNum.Opt;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.MtrlCalcBO
{
  /// <summary>
  /// Class encapuslating the adaptation parameters for the stress
  /// </summary>
  [CanonicalTarget ("D6471B67-51A2-4411-9C5E-7D05F47BDA21", Scope.Global)]
  public class StressParam
  {
    /// <summary>
    /// Fixed value, reported with the parameters but never fitted.
    /// </summary>
    public const double Beta1 = 2.0 / 3.0;
    /// <summary>
    /// Crack threshold = alfa_ct * f_ct(t)
    /// This factor assigns the lower threshold for cracking, that 
    /// is f_t < l * alfa_ct > for zero stress
    /// </summary>
    public double AlfaCT { get; private set; }

    /// <summary>
    /// Assigns the value of how much the stress in inner sample decreases
    /// with an increased stress in the restraint part.
    /// -independend of sign of dstress
    /// </summary>
    public double RhoT { get; private set; }

    /// <summary>
    /// Assigns the value of how much the stress in inner sample decreases
    /// with an increased stress in the restraint part.
    /// Using different parameter for dstress<0=0
    /// </summary>
    public double RhoFi { get; private set; }
    /// <summary>
    /// fct28
    /// </summary>
    public double Fct28d { get; private set; }
    /// <summary>
    /// Factor to adjust the computed stress in SigmaEpsilon
    /// </summary>
    public double AdjRelaxFactor { get; private set; }= 1.0;
    protected StressParam(CanonicalTargetAttribute ct)
    {
    }
    /// <summary>
    /// Constructor for instance with initial
    /// values from calculated stress
    /// </summary>
    /// <param name="alfact"></param>
    /// <param name="rhot"></param>
    /// <param name="rhofi"></param>
    /// <param name="fct28d"></param>
    public StressParam(double alfact = 50, double rhot = 0.2, double rhofi = 0.5,double fct28d=4, double adjrelaxfactor = 1.0)
    {
      // Overwritten below by fct28d; the final value always comes from the argument.
      Fct28d = 28;
      AlfaCT = alfact;
      RhoT = rhot;
      RhoFi = rhofi;
      Fct28d = fct28d;
      AdjRelaxFactor = adjrelaxfactor;
    }
    /// <summary>
    /// Copy constructor
    /// </summary>
    public StressParam(StressParam p)
    {
      Fct28d = p.Fct28d;
      AlfaCT = p.AlfaCT;
      RhoT = p.RhoT;
      RhoFi = p.RhoFi;
      Fct28d = p.Fct28d;
      AdjRelaxFactor = p.AdjRelaxFactor;
    }
    public void SetTo(StressParam p)
    {
      Fct28d = p.Fct28d;
      AlfaCT = p.AlfaCT;
      RhoT = p.RhoT;
      RhoFi = p.RhoFi;
      Fct28d = p.Fct28d;
      AdjRelaxFactor = p.AdjRelaxFactor;
    }
    /// <summary>
    /// Returns the string with the parameters defining this instance
    /// with units
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
      return string.Format("Alfa_ct={0} Rho_T={1} Rho_fi={2} Fct28d={3} Beta1={4}",
          VariableHandler.AlfaCT.FormatWithUnit(AlfaCT), VariableHandler.RhoT.FormatWithUnit(RhoT),
          VariableHandler.RhoFi.FormatWithUnit(RhoFi), VariableHandler.Fct28d.FormatWithUnit(Fct28d),
            VariableHandler.Beta1.FormatWithUnit(Beta1));
    }
    /// <summary>
    /// Formats a short string from an array with parameters
    /// </summary>
    /// <param name="x"></param>
    /// <returns></returns>
    public static string FormatShort(double[] x)
    {
      return string.Format("Alfa_ct={0} Rho_T={1} Rho_fi={2} AdjRelax={3}",
          VariableHandler.AlfaCT.FormatWithUnit(x[0]), VariableHandler.RhoT.FormatWithUnit(x[1]),
          VariableHandler.RhoFi.FormatWithUnit(x[2]), VariableHandler.AdjRelaxFactor.FormatWithUnit(x[3]));
    }
    /// <summary>
    /// Returns a set of strings to be used for the results section of
    /// a report, including the stress parameters
    /// </summary>
    /// <param name="ls"></param>
    /// <param name="fp"></param>
    /// <param name="reldata"></param>
    public void GetStrings(List<string> ls, FccParam fp, RelaxData reldata)
    {
      ls.Add("ThetaT=5000 (K)");
      ls.Add(string.Format("Fcc28={0}",VariableHandler.Fcc28d.FormatWithUnit(fp.Fcc28d)));
      ls.Add(string.Format("Ftref={0}",VariableHandler.Fct28d.FormatWithUnit(Fct28d)));
      ls.Add(string.Format("Fcref={0}",VariableHandler.Fcc28d.FormatWithUnit(fp.Fcc28d)));
      ls.Add(string.Format("Beta1={0}", VariableHandler.Beta1.FormatWithUnit(Beta1)));
      ls.Add(string.Format("Alfa_ct={0}", VariableHandler.AlfaCT.FormatWithUnit(AlfaCT)));
      ls.Add(string.Format("Rho_T={0}", VariableHandler.RhoT.FormatWithUnit(RhoT)));
      ls.Add(string.Format("Rho_fi={0}", VariableHandler.RhoFi.FormatWithUnit(RhoFi)));

      AdjRelaxData ardata = new AdjRelaxData(reldata, AdjRelaxFactor);
      ardata.GetStrings(ls);
    }
    /// <summary>
    /// Return the modified strain after adaptation.
    /// if sigma>=ft then the strain (de) will be decreased,
    /// else increased
    /// </summary>
    /// <param name="e"></param>
    /// <param name="sigma"></param>
    /// <param name="ft"></param>
    /// <returns></returns>
    public double DEpsilonT0(double de, double dT, double sigma, double fct, double te)
    {
      double f = 1;
      // Below these limits the strain is left unchanged, which keeps sigma/fct from blowing up for
      // a near-zero fct and skips the earliest times.
      if (Math.Abs(sigma) >= 1e-3 && fct >= 0.1 && te >= 0.5)
      {
        // The sign of dT decides whether the strain is enlarged or reduced. Example: RhoT = 0.2,
        // sigma/fct = 0.5, dT > 0 gives f = 1.1.
        f = 1 + RhoT * (sigma / fct) * Math.Sign(dT);
      }
      return f * de;
    }
    public double DEpsilonFi0(double de, double dT, double sigma, double fct, double te)
    {
      double f = 1;
      if (Math.Abs(sigma) >= 1e-3 && fct >= 0.1 && te >= 0.5)
      {
        // Same form as DEpsilonT0 but scaled by RhoFi.
        f = 1 + RhoFi * (sigma / fct) * Math.Sign(dT);
      }
      return f * de;
    }
    /// <summary>
    /// Returns a factor multiplicated with the stress increment.
    /// If the stress is larger than fct (threshold) the factor 
    /// becomes smaller
    /// </summary>
    /// <param name="sigma"></param>
    /// <param name="dsigma"></param>
    /// <param name="ft"></param>
    /// <returns></returns>
    public double Gamma(double sigma, double dsigma, double fct)
    {
      // Only increasing stress is reduced, and AlfaCT >= 1 turns the reduction off; this also
      // keeps the division below away from 1 - AlfaCT = 0.
      if (dsigma <= 0 || AlfaCT>=1)
      {
        return 1;
      }
      if (sigma / fct <= AlfaCT)
      {
        return 1;
      }
      // Linear reduction from 1 at sigma/fct = AlfaCT to 0 at sigma/fct = 1. Example: AlfaCT =
      // 0.8, sigma/fct = 0.9 gives (1-0.9)/(1-0.8) = 0.5.
      return (1 - sigma / fct) / (1 - AlfaCT);
    }
  }
  [CanonicalTarget("1D3FDA60-2825-4F2A-A174-089C87FE1978", Scope.Global)]
  public class AdaptStress : ICMMEventHandler, IPostRealize
  {
    [CanonicalExclude]
    public Notifies.NotifyNoArgs NotifyInvalidated { get; set; }

    public StressEtc AStress { get; private set; }
    /// <summary>
    /// When != null it points to the best result of an optimization
    /// </summary>
    public NLOptAutoSearch SearchRes { get; private set; }
    /// <summary>
    /// When >=0 it is an index to the selected alternative 
    /// </summary>
    public int SelIndex { get; set; }

    public List<PointDofD> UsedPoints { get; private set; }
    public LinearFuncOfDouble GetUsedPointsAsFunc()
    {
      // The points are sorted by time after appending, so the function is ordered even when
      // UsedPoints is not.
      LinearFuncOfDouble f = new LinearFuncOfDouble(true);
      foreach (PointDofD p in UsedPoints)
      {
        f.Append(p.X, p.Y);
      }
      f.Sort();
      return f;
    }
    /// <summary>
    /// Container of various parameters used in the calculation to compute
    /// the stress parameters AlfaCT, RhoFi, RhoT, to minimize the error
    /// between computetd stress and measured
    /// </summary>
    public NLOptAutoSearchParams AParams { get; private set; }
    /// <summary>
    /// Start time point of phase 6
    /// </summary>
    public double StartTime { get; set; }
    /// <summary>
    /// End time point of phase 6
    /// </summary>
    public double StopTime { get; set; }
    /// <summary>
    /// Stress points used to iaitialize UsdPoints
    ///  
    /// </summary>
    public LinearFuncOfDouble MeasuredStress { get; private set; }

    /// <summary>
    /// When = true the AlfaCT parameter will be locked whith the valie in
    /// AlfaCT
    /// </summary>
    public bool LockAlfaCT { get; set; }
    /// <summary>
    /// Locked value of AlfaCT
    /// </summary>
    public double AlfaCTLocked { get; set; }
    /// <summary>
    /// When = true the RhoT parameter will be locked whith the valie in
    /// RhoT
    /// </summary>
    public bool LockRhoT { get; set; }
    public double RhoTLocked { get; set; }
    /// <summary>
    /// When = true the RhoFi parameter will be locked whith the valie in
    /// RhoFi
    /// </summary>
    public bool LockRhoFi { get; set; }
    public double RhoFiLocked { get; set; }
    /// <summary>
    /// When = true the AdjRelax parameter will be locked whith the valie in
    /// AdjRelax
    /// </summary>
    public bool LockAdjRel { get; set; }
    public double AdjRelLocked { get; set; } = 1.0;
    protected AdaptStress(CanonicalTargetAttribute ct)
    {
      TELVINOReleaseCheck.Control();
    }
    public void PostRealizeAction()
    {
      // Analys structure created in an older version
      if(SearchRes!=null)
      {
        for (int i = 0; i < SearchRes.Count; i++)
        {
          if (SearchRes[i].X.Length < 4)
          {
            SearchRes[i].AddParamToX(1.0);
          }
        }
      }
      if (AParams.MinX.Length < 4)
      {
        AParams.AddParam(0.85, 1.15, 10);
      }
      // Older structures may hold zero or a negative value here; 0.1 matches the default given in
      // the main constructor.
      if (AParams.MaxSearchError <= 0)
      {
        AParams.MaxSearchError = 0.1;
      }
    }
    public AdaptStress(StressEtc s)
    {
      TELVINOReleaseCheck.Control();
      AStress = s;
      UsedPoints = new List<PointDofD>();
      SelIndex = -1;
      SearchRes = null;
      // Bounds and grid divisions per parameter in the order AlfaCT, RhoT, RhoFi, AdjRelax.
      double[] minx = { 0.50, 0.00, 0.00, 0.85 };
      double[] maxx = { 1.0, 1.0, 1.0, 1.15 };
      int[] locdiv = { 10, 10, 10, 10 };
      AParams = new NLOptAutoSearchParams(minx, maxx, locdiv, 0.10);
      AlfaCTLocked = 0.85;
      RhoTLocked = 0.0;
      RhoFiLocked = 0.0;
      AdjRelLocked = 1.0;
      LockAlfaCT = false;
      // By default only AlfaCT is fitted; the others use the locked values, with RhoT and RhoFi at
      // 0 and AdjRelax at 1.
      LockRhoT = true;
      LockRhoFi = true;
      LockAdjRel = true;
      StartTime = 0;
      StopTime = 200;

    }
    public AdaptStress(StressEtc s, AdaptStress a)
    {
      // The copy does not call TELVINOReleaseCheck.Control, unlike the other constructors.
      AStress = s;
      UsedPoints = new List<PointDofD>();
      foreach (PointDofD p in a.UsedPoints) UsedPoints.Add(new PointDofD(p));
      SelIndex = a.SelIndex;
      SearchRes = a.SearchRes == null ? null : new NLOptAutoSearch(a.SearchRes);
      AParams = new NLOptAutoSearchParams(a.AParams);
      AlfaCTLocked = a.AlfaCTLocked;
      RhoTLocked = a.RhoTLocked;
      RhoFiLocked = a.RhoFiLocked;
      AdjRelLocked = a.AdjRelLocked;
      LockAlfaCT = a.LockAlfaCT;
      LockRhoT = a.LockRhoT;
      LockRhoFi = a.LockRhoFi;
      LockAdjRel = a.LockAdjRel;
      StartTime = a.StartTime;
      StopTime = a.StopTime;
      MeasuredStress = a.MeasuredStress == null ? null : new LinearFuncOfDouble(a.MeasuredStress);
    }
    public void HandleCMMEvent(CMMEvent e, ICMMEventHandler source)
    {
      switch (e.Type)
      {
        // A change in mix data, creep, free movement or sample preparation makes the fitted
        // parameters stale, so the result and selection are dropped and the stop time is reset to
        // the end of the measured stress.
        case CMMEvent.EventType.MatFccChanged:
        case CMMEvent.EventType.CreepChanged:
        case CMMEvent.EventType.FreeMovementChanged:
        case CMMEvent.EventType.SPreparedStatusChanged:
          SearchRes = null;
          SelIndex = -1;
          UsedPoints.Clear();
          AdjustStopTime();
          if (NotifyInvalidated != null) NotifyInvalidated();
          Changed();
          break;
      }
      // Forwarding to AStress is skipped when the event came from it, which avoids endless
      // ping-pong between the two handlers.
      if (source != AStress)
      {
        AStress.HandleCMMEvent(e, this);
      }
      
    }

    private void AdjustStopTime()
    {
      if (!AStress.Sample.IsPrepared) return;
      // Requires a prepared sample with at least one stress point; the stop time becomes the time
      // of the last measured stress.
      this.StopTime = AStress.Sample.ResStress.Data[AStress.Sample.ResStress.Data.Count - 1].X;
      
    }

    /// <summary>
    /// Notify that the result of the simulation is invalid
    /// </summary>
    public void InvalidateRes()
    {
      SearchRes = null;
      SelIndex = -1;
      if (NotifyInvalidated != null) NotifyInvalidated();
      Changed();
    }
    public void Changed()
    {
      // Raises SAdaptChanged through the same handler so AStress is always told about the change.
      HandleCMMEvent(new CMMEvent(CMMEvent.EventType.SAdaptChanged), null);
    }
    /// <summary>
    /// Return true if search for strss parameters needed
    /// </summary>
    /// <returns></returns>
    public bool SearchNeeded()
    {
      return SearchRes == null;
    }
    /// <summary>
    /// Return true if search for strss parameters can be performed
    /// </summary>
    /// <param name="errorlist"></param>
    /// <returns></returns>
    public bool CanSearch(List<string> errorlist)
    {
      bool ret = true;
      if (this.StopTime <= this.StartTime)
      {
        errorlist.Add(Xlator.XI("d34b5227-8d9a-40b9-a7bb-e618496495ea", "Start- och stoptidpunkt ej giltiga"));
        ret = false;
      }

      // Both the temperature and the stress series must reach StopTime, since the simulation and
      // the error use them up to that time.
      if (StopTime > AStress.Sample.ResTemp.Data[AStress.Sample.ResTemp.Data.Count - 1].X)
      {
        errorlist.Add(Xlator.XI("391797a3-daca-43f7-92b0-8b28dcd15e02", 
                          "Temperatur saknas vid stoptidpunkt"));
        ret = false;
      }
      if (StopTime > AStress.Sample.ResStress.Data[AStress.Sample.ResStress.Data.Count-1].X)
      {
        errorlist.Add(Xlator.XI("5e497ce5-f4b9-4ab2-ade7-bca8aa1c1a56",
                          "Kraft saknas vid stoptidpunkt"));
        ret = false;
      }

      return ret;
    }

    /// <summary>
    /// Search for the set of mech parameters AlfaCT, RhoT, RhoFi that
    /// minimizes the error between computed and measured stress
    /// </summary>
    /// <param name="worker"></param>
    /// <param name="workargs"></param>
    public void Search(BackgroundWorker worker, DoWorkEventArgs workargs)
    {
      //Measured stress at phase 6
      MeasuredStress = new LinearFuncOfDouble(true);
      // The window end points are interpolated so the fit always covers exactly StartTime to
      // StopTime; inner points are strictly between them so the ends are not added twice.
      MeasuredStress.Append(StartTime, AStress.Sample.ResStress[StartTime]);
      AStress.Sample.ResStress.Data.ForEach(r =>
        {
          if (StartTime < r.X && r.X < StopTime)
          {
            MeasuredStress.Append(r.X, r.Y);
          }
        }
      );
      MeasuredStress.Append(StopTime, AStress.Sample.ResStress[StopTime]);

      UsedPoints.Clear();
      MeasuredStress.Data.ForEach(p => UsedPoints.Add(new PointDofD(p.X, p.Y)));
      // Init optimization parameters
      AParams.IsLocked[0] = LockAlfaCT;
      AParams.IsLocked[1] = LockRhoT;
      AParams.IsLocked[2] = LockRhoFi;
      AParams.IsLocked[3] = LockAdjRel;

      AParams.LockedValueX[0] = AlfaCTLocked;
      AParams.LockedValueX[1] = RhoTLocked;
      AParams.LockedValueX[2] = RhoFiLocked;
      AParams.LockedValueX[3] = AdjRelLocked;

      // Used when X is out of bounds to estimate the error. We have
      // to overestimate it in relation to X differences from the bounds
      // to avoid plateus
      double[] extporderstress = { 0.001, 0.001, 0.001, 0.001 };
      // Artificial iterations at start
      NLOptCtrlParams ctrlpar = new NLOptCtrlParams(AParams.MaxSearchError);
      ctrlpar.GenOptMaxIter = 30;
      // The problem holds UsedPoints by reference; it must be filled before this call.
      SearchRes = new NLOptAutoSearch(new Problem(AStress.Sample.Fct28d, UsedPoints, GetStressSim(), AParams.MinX, AParams.MaxX, AParams.IsLocked),
                                                        AParams, extporderstress, ctrlpar, worker, workargs);
      // A cancelled search leaves no result, so Valid stays false.
      if (workargs.Cancel || worker.CancellationPending)
      {
        SearchRes = null;
        SelIndex = -1;
        return;
      }
      // Index 0 selects the first entry of the search result, which is the one taken as the fit.
      SelIndex = 0;
    }
    /// <summary>
    /// Return true if the class is in valid state for computation
    /// </summary>
    /// <returns></returns>
    public bool Valid(List<string> errlist)
    {
      if ((SelIndex < 0) && (errlist != null))
      {
        errlist.Add(Xlator.XI("2fd1ff94-ab84-494b-ba93-a9331589de11", 
                     "Beräkning av spänningsparametrar ej utförd."));
      }
      return (SelIndex >= 0);
    }
    /// <summary>
    /// Return the used stress parameters when valid is ture
    /// </summary>
    /// <returns></returns>
    public StressParam GetStressParam()
    {
      if (SelIndex >= 0)
      {
        // Fct28d comes from the sample, not from the search.
        return new StressParam(SearchRes[SelIndex].X[0],SearchRes[SelIndex].X[1],SearchRes[SelIndex].X[2],AStress.Sample.Fct28d, SearchRes[SelIndex].X[3]);
      }
      return null;
    }

    public StressSimulation GetStressSim()
    {
      return new StressSimulation(
        AStress.AMix.AMatFcc.AdMat.GetMatParam(),
        AStress.AMix.AHeat.AdHeat.GetHeatParam(),
        AStress.AMix.AMatFcc.AdRefFcc.GetRefFccParam(),
        AStress.AMix.AFccRed.AdFccRed.GetFccRedParam(),
        AStress.AMix.ACreep.ARelax.Relax,
        AStress.AMix.AFreeMovement.Adfm.GetFreeMovementParam(),
        AStress.Sample.ResTemp);
    }
    public void GetRes(List<string> ls)
    {
      switch (AStress.AMix.AMechStructure.UsedMech)
      {
        case ConcreteMixStruct.UsedType.UTCalc:
          if (SelIndex<0)
          {
            ls.Add(Xlator.XI("d09afb27-fa39-404b-9f7b-c424fbc2e69b",
                   "Spänning: ej giltig"));
          }
          else
          {
            ls.Add(Xlator.XI("058ea996-0770-4cca-b462-148c9344c3e0", 
                              "Spänning: beräknad"));
            GetStressParam().GetStrings(ls, AStress.AMix.AMatFcc.AdRefFcc.GetRefFccParam(),
                                        AStress.AMix.ACreep.ARelax.Relax);
          }
          break;
        case ConcreteMixStruct.UsedType.UTNotUsed:
          ls.Add(Xlator.XI("3e52be3d-45d8-4720-be98-c3dc3b26c0ef", "Spänning: ej använd"));
          break;
      }
    }
    /// <summary>
    /// Problem class used in search for the correct stress parameters
    /// </summary>
    private class Problem : INLOptProbCloneable, INLOptProb
    {
      /// <summary>
      /// Material parameters except the one to be optimized
      /// </summary>
      private double Fct28d;
      /// <summary>
      /// Simulation instance
      /// </summary>
      private StressSimulation SSim;
      /// <summary>
      /// Optimization parameters
      /// </summary>
      private double[] X, MinX, MaxX, Dx;
      private bool[] LockedX;
      private int Cnr;

      private List<PointDofD> SPoints;
      public int Dim { get; private set; }
      public double Error { get; private set; }

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="fct28d">fct value</param>
      /// <param name="stresspoints">stress point that are compared with the computed</param>
      /// <param name="ssim">simulation</param>
      /// <param name="minx">Min x value</param>
      /// <param name="maxx">Max x value</param>
      /// <param name="locked">Locked x</param>
      public Problem(double fct28d, List<PointDofD> stresspoints, StressSimulation ssim, double[] minx, double[] maxx, 
                                bool[] locked)
      {
        Fct28d = fct28d;
        SSim = ssim;
        SPoints = stresspoints;
        MinX = minx;
        MaxX = maxx;
        LockedX = locked;
        // Fixed at four, matching the parameter order used by StressParam construction in
        // CalcError.
        Dim = 4;
        // Finite-difference step per parameter, ordered AlfaCT, RhoT, RhoFi, AdjRelax as in the
        // search arrays.
        Dx = new double[] { 0.001, 0.001, 0.001, 0.001 };
        Cnr = 0;
      }
      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="p"></param>
      public Problem(Problem p, int cnr)
      {
        Fct28d = p.Fct28d;
        // Each clone gets its own simulation and copies of the points, so clones can compute
        // stress without sharing state; cnr is passed to ComputeStress to tell the clones apart.
        SSim = new StressSimulation(p.SSim);
        SPoints = new List<PointDofD>();
        p.SPoints.ForEach(x => { SPoints.Add(new PointDofD(x)); });
        MinX = (double[])p.MinX.Clone();
        MaxX = (double[])p.MaxX.Clone();
        LockedX = (bool[])p.LockedX.Clone();
        Dim = 4;
        Dx = (double[])p.Dx.Clone();
        Cnr = cnr;
      }
      /// <summary>
      /// Returns a clone of current instance
      /// </summary>
      /// <returns></returns>
      public INLOptProbCloneable GetClone(int cnr = 0)
      {
        return new Problem(this, cnr);
      }
      /// <summary>
      /// setter of parameters
      /// </summary>
      /// <param name="x"></param>
      public void SetX(double[] x)
      {
        // X is stored by reference, and GradError clones it before perturbing so the caller's
        // array and the cached Error stay consistent.
        X = x;
        Error = CalcError(X);
      }
      /// <summary>
      /// Compute the error for the specified x. If X is outside bounds
      /// </summary>
      /// <param name="x"></param>
      /// <returns></returns>
      public double CalcError(double[] x)
      {
        // Parameter order x[0..3] is AlfaCT, RhoT, RhoFi, AdjRelaxFactor; Fct28d is not optimised.
        StressParam sp = new StressParam(x[0], x[1], x[2], Fct28d,x[3]);
        if (SSim.ComputeStress(sp, Cnr))
        {
          double error = 0;
          foreach (PointDofD p in SPoints)
          {
            // Sum of squared differences at each used measured point; the simulated stress is read
            // by interpolation at the measured time.
            error = error + Math.Pow(p.Y - SSim.ResStress[p.X], 2);
          }
          return (error);
        }
        // A failed simulation returns 1e20 so the optimizer treats that parameter set as far worse
        // than any computed one instead of stopping.
        return 1e20;
      }
      /// <summary>
      /// Number of computed simulations needed to compute the gradient
      /// </summary>
      public double ErrorSizefactor
      {
        get
        {
          return SPoints.Count;
        }
      }
      /// <summary>
      /// Return the gradient
      /// </summary>
      public double[] GradError
      {
        get
        {
          double[] ret = new double[Dim];
          for (int i = 0; i < Dim; i++)
          {
            ret[i] = 0;
            if ((!LockedX[i]))
            {
              double[] xloc = (double[])X.Clone();
              // A forward step is used unless it would reach MaxX, then a backward step; if
              // neither side fits inside the bounds the gradient component stays zero.
              if ((xloc[i] + Dx[i] < MaxX[i]) || (xloc[i] - Dx[i] > MinX[i]))
              {
                if (xloc[i] + Dx[i] >= MaxX[i])
                {
                  xloc[i] -= Dx[i];
                  double err2 = CalcError(xloc);
                  // Backward difference: (Error - err2) / Dx is the slope at X, so both branches
                  // give the same sign convention.
                  ret[i] = (Error - err2) / Dx[i];
                }
                else
                {
                  xloc[i] += Dx[i];
                  double err1 = CalcError(xloc);
                  ret[i] = (err1 - Error) / Dx[i];
                }
              }
            }
          }
          return ret;
        }
      }
    }
  }
}

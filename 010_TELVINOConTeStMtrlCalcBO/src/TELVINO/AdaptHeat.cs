/*
 * Fits three heat-development parameters (Wu, Time1, Kappa1) for a concrete mix by least squares,
 * and serves either the fitted parameters or known ones to result output. Events arrive in
 * HandleCMMEvent, which clears the fitted result when material or heat inputs change and passes
 * every event on to the Heat object. Search builds one SAPoints group per SemiAd entry, copies the
 * lock settings into AParams and hands a Problem to NLOptAutoSearch. SelIndex then picks the
 * result row. Valid, GetHeatParam and both GetRes overloads branch on UsedHeat: UTCalc needs a
 * completed search, UTKnown uses the stored parameters and UTNotUsed yields nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using static TELVINO.ConTeSt.MtrlCalcBO.Notifies;

using TELVINO;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.MiscNum.Opt;

namespace TELVINO
{
namespace ConTeSt
{
namespace MtrlCalcBO
{
  [CanonicalTarget ("9F2EF8AC-4903-46A7-9BF5-95453E412340")]
  public class AdaptHeat : ICMMEventHandler, IPostRealize
  {
#region NotifyAble
    /// <summary>
    /// Callbacks raised by InvalidateRes and InvalidateCutOff; either may be null, which those
    /// methods check before calling.
    /// </summary>
    [CanonicalExclude]
    public NotifyNoArgs NotifyInvalidatedRes {get;set;}
    [CanonicalExclude]
    public NotifyNoArgs NotifyInvalidatedCutOff {get;set;}
#endregion
    public ConcreteMix AMix {get;private set;}
    public Heat AHeat {get;private set;}
#region Search
    public NLOptAutoSearch SearchRes {get;private set;}
    /// <summary>
    /// Row of SearchRes in use; -1 means no usable result, and every getter under UTCalc treats a
    /// negative value as not computed.
    /// </summary>
    public int SelIndex {get;set;}
#endregion
#region SAPoints
    public List<SAPoints> SAP {get;private set;}
#endregion
    public NLOptAutoSearchParams AParams {get;private set;}
#region Wu
    public bool LockWu {get;set;}
    /// <summary>
    /// Wu, Time1 and Kappa1 are search dimensions 0, 1 and 2. These defaults come from property
    /// initializers, so they hold in every constructor, and the copy constructor then overwrites
    /// them.
    /// </summary>
    public double WuLocked {get;set;} = 300.0;
#endregion
#region Time1
    public bool LockTime1 {get;set;}
    public double Time1Locked {get;set;} = 8.5;
#endregion
#region Kappa1
    public bool LockKappa1 {get;set;}
    public double Kappa1Locked {get;set;} = 1.3;
#endregion

    /// <summary>
    /// Sets nothing beyond the property initializers; PostRealizeAction reads AParams, so AParams
    /// must be set before that call.
    /// </summary>
    protected AdaptHeat (CanonicalTargetAttribute ct)
    {
      TELVINOReleaseCheck.Control ();
    }
#region IPostRealize
    public void PostRealizeAction ()
    {
      // A zero or negative tolerance is replaced by 1.0, the same figure the mix constructor
      // passes to AParams.
      if (AParams.MaxSearchError <= 0.0)
      {
        AParams.MaxSearchError = 1.0;
      }
    }
#endregion
    
#region Constructors
    public AdaptHeat (ConcreteMix mix)
    {
      TELVINOReleaseCheck.Control ();

      AMix = mix;
      // AHeat is not set here and stays null until a MixCreated event copies it from the mix.
      // HandleCMMEvent forwards every event to AHeat, so MixCreated has to arrive first.
      SelIndex = -1;
      SearchRes = null;
      SAP = new List<SAPoints> ();
      // Bounds per dimension: Wu 100 to 900, Time1 1 to 49.9, Kappa1 1.01 to 4.99, with 10
      // divisions each.
      double[] lowers = {100.0, 1.0, 1.01};
      double[] uppers = {900.0, 49.9, 4.99};
      int[] divisions = {10, 10, 10};
      AParams = new NLOptAutoSearchParams (lowers, uppers, divisions, 1.0);
    }
    /// <summary>
    /// Copies a's result, points and locks onto a new mix and heat. The copied SAPoints still refer
    /// to the SemiAd objects of a's heat until SetSA is called on them.
    /// </summary>
    public AdaptHeat (ConcreteMix mix, Heat h, AdaptHeat a)
    {
      AMix = mix;
      AHeat = h;
      SelIndex = a.SelIndex;
      SearchRes = (a.SearchRes == null ? null : new NLOptAutoSearch (a.SearchRes));
      SAP = new List<SAPoints> ();
      a.SAP.ForEach (x => SAP.Add (new SAPoints (x)));
      AParams = new NLOptAutoSearchParams (a.AParams);
      WuLocked = a.WuLocked;
      LockWu = a.LockWu;
      Time1Locked = a.Time1Locked;
      LockTime1 = a.LockTime1;
      Kappa1Locked = a.Kappa1Locked;
      LockKappa1 = a.LockKappa1;
    }
#endregion
#region Event handling
    public void HandleCMMEvent (CMMEvent e, ICMMEventHandler source)
    {
      switch (e.Type)
      {
        case CMMEvent.EventType.MixCreated :
          AHeat = AMix.AHeat;
          break;
        // Material or imported heat changes invalidate both the cut-off and the fitted result; the
        // cut-off callback runs first.
        case CMMEvent.EventType.MatFccChanged :
        case CMMEvent.EventType.HImportChanged :
          InvalidateCutOff ();
          InvalidateRes ();
          break;
        // A cut-off change clears only the fitted result.
        case CMMEvent.EventType.HCutOffChanged :
          InvalidateRes ();
          break;
      }
      // Forwarding is skipped when AHeat sent the event, so the event does not bounce back and
      // forth between the two handlers.
      if (source != AHeat)
      {
        AHeat.HandleCMMEvent (e, this);
      }
    }
    public void InvalidateCutOff ()
    {
      if (NotifyInvalidatedCutOff != null)
      {
        NotifyInvalidatedCutOff ();
      }
    }
    public void InvalidateRes ()
    {
      // Clearing SearchRes makes SearchNeeded true, and SelIndex -1 makes Valid fail under UTCalc,
      // until Search runs again.
      SearchRes = null;
      SelIndex = -1;
      if (NotifyInvalidatedRes != null)
      {
        NotifyInvalidatedRes ();
      }
      // Changed raises HHeatAdapChanged with a null source, so the event is forwarded to AHeat.
      Changed ();
    }
    public void Changed ()
    {
      HandleCMMEvent (new CMMEvent (CMMEvent.EventType.HHeatAdapChanged), null);
    }
#endregion
#region Search
/*
    Find x that minimises sum_SAP sum_ListPoints (y[i] - W (Time[i], x)) ^2
    https://nlopt.readthedocs.io/en/latest/NLopt_Algorithms/
*/
    public bool SearchNeeded ()
    {
      return SearchRes == null;
    }
    /// <summary>
    /// Stops at the first invalid input: the maturity adaptation of the mix first, then each SemiAd
    /// in order. errlist receives whatever those Valid calls add.
    /// </summary>
    public bool CanSearch (List<String> errlist)
    {
      if (!(AMix.AMatFcc.AdMat.Valid (errlist)))
      {
        return false;
      }
      for (int i = 0; i < AHeat.ListSemiAd.Count; i++)
      {
        if (!(AHeat.ListSemiAd[i].Valid (errlist)))
        {
          return false;
        }
      }
      return true;
    }
    private void GenerateWBList ()
    {
      // Rebuilt on every search with one group per SemiAd index; the point lists stay empty until
      // the Problem constructor fills them.
      SAP.Clear ();
      for (int i = 0; i < AHeat.ListSemiAd.Count; i++)
      {
        SAP.Add (new SAPoints (AHeat, i));
      }
    }
    public void Search (BackgroundWorker worker, DoWorkEventArgs workargs)
    {
      GenerateWBList ();
      // Index i of IsLocked and LockedValueX matches x[i] in Problem.SetX: 0 is Wu, 1 is Time1 and
      // 2 is Kappa1.
      AParams.IsLocked[0] = LockWu;
      AParams.LockedValueX[0] = WuLocked;
      AParams.IsLocked[1] = LockTime1;
      AParams.LockedValueX[1] = Time1Locked;
      AParams.IsLocked[2] = LockKappa1;
      AParams.LockedValueX[2] = Kappa1Locked;
      // Accuracy per dimension, in the same order.
      double[] accur = {1.0, 0.01, 0.001};
      NLOptCtrlParams ctrlparam = new NLOptCtrlParams (AParams.MaxSearchError);
      // The maturity parameters come from the mix's maturity adaptation and stay fixed during this
      // fit. The Problem constructor fills the points of SAP once, before the search starts.
      SearchRes = new NLOptAutoSearch (new Problem (AMix.AMatFcc.AdMat.GetMatParam (), SAP, AMix.AHeat), AParams, accur, ctrlparam, worker, workargs);
      // A cancelled run keeps no result, so SearchNeeded stays true.
      if (workargs.Cancel || worker.CancellationPending)
      {
        SearchRes = null;
        SelIndex = -1;
        return;
      }
      // Row 0 is selected after a completed search.
      SelIndex = 0;
    }
#endregion
#region Get (results)
    public bool Valid (List<String> errlist)
    {
      switch (AMix.AStructure.UsedHeat)
      {
        case ConcreteMixStruct.UsedType.UTCalc :
          if ((SelIndex < 0) && (errlist != null))
          {
            errlist.Add (Xlator.XI ("98081e0e-dabf-4069-bcdc-801160e57a5c", "Bräkning av värme ej utförd."));
          }
          return (SelIndex >= 0);
        case ConcreteMixStruct.UsedType.UTKnown :
          return true;
        case ConcreteMixStruct.UsedType.UTNotUsed :
          if (errlist != null)
          {
            errlist.Add (Xlator.XI ("541f5f91-216a-4f37-9234-a92ea6c2bd64", "Värmeparametrar ej använda."));
          }
          return false;
      }
      // Any UsedHeat value outside the three cases is invalid and adds no message.
      return false;
    }
    public HeatParam GetHeatParam ()
    {
      switch (AMix.AStructure.UsedHeat)
      {
        case ConcreteMixStruct.UsedType.UTCalc :
          if (SelIndex >= 0)
          {
            // Passes X[0], X[1] and X[2] in the same argument order that Problem.SetX uses, so the
            // served parameters match the fitted vector.
            return new HeatParam (SearchRes[SelIndex].X[0], SearchRes[SelIndex].X[1], SearchRes[SelIndex].X[2]);
          }
          return null;
        case ConcreteMixStruct.UsedType.UTKnown :
          return AMix.AStructure.HeatParams;

      }
      // UTNotUsed and any other value give null.
      return null;
    }
    public void GetRes (List<String> ls)
    {
      switch (AMix.AStructure.UsedHeat)
      {
        case ConcreteMixStruct.UsedType.UTCalc :
          if (SelIndex < 0)
          {
            ls.Add (Xlator.XI ("dd99b807-b387-4f6e-81ba-b96f14e49063", "Värme: ej giltig"));
            return;
          }
          ls.Add (Xlator.XI ("e9483564-4c2e-457a-9eeb-6bd39c8afdbf", "Värme: beräknad"));
          GetHeatParam ().GetStrings (ls);
          break;
        case ConcreteMixStruct.UsedType.UTKnown :
          ls.Add (Xlator.XI ("47726c46-2c17-4584-befc-45370efab137", "Värme: känd"));
          GetHeatParam ().GetStrings (ls);
          break;
        case ConcreteMixStruct.UsedType.UTNotUsed :
          ls.Add (Xlator.XI ("39f8ffea-06dc-42f3-9ff1-a78bb9ad1db2", "Värme: ej använd"));
          break;
      }
    }
    /// <summary>
    /// Returns false without touching mdt when no parameters are available. Otherwise it writes the
    /// heat parameters, plus the cement content, density and heat capacity from AHeat. A UsedHeat
    /// value outside the three cases also falls through to those writes.
    /// </summary>
    public bool GetRes (MDTYoungConcrete2013 mdt)
    {
      switch (AMix.AStructure.UsedHeat)
      {
        case ConcreteMixStruct.UsedType.UTCalc :
          if (SelIndex >= 0)
          {
            GetHeatParam ().GetMDT (mdt);
            break;
          }
          return false;
        case ConcreteMixStruct.UsedType.UTKnown :
          GetHeatParam ().GetMDT (mdt);
          break;
        case ConcreteMixStruct.UsedType.UTNotUsed :
          return false;
      }
      mdt.CemCont = AHeat.CemHalt;
      mdt.Density = AHeat.Density;
      mdt.HeatCapacitivity = AHeat.HeatCap;
      return true;
    }
#endregion
    /// <summary>
    /// Points of one SemiAd entry. The entry is kept by index, so SetSA can resolve the SemiAd
    /// again from another Heat.
    /// </summary>
    [CanonicalTarget ("94D13D2A-58CC-4DBF-A022-BE762C248DA6")]
    public class SAPoints
    {
      public SemiAd SA {get;private set;}
      public int SAIndex {get;private set;}
      public List<PointDofD> ListPoints {get;private set;}

      protected SAPoints (CanonicalTargetAttribute ct)
      {
      }
      public SAPoints (Heat h, int sai)
      {
        SAIndex = sai;
        if (h != null)
        {
          SA = h.ListSemiAd[sai];
        }
        ListPoints = new List<PointDofD> ();
      }
      public SAPoints (SAPoints p)
      {
        SAIndex = p.SAIndex;
        SA = p.SA;
        ListPoints = new List<PointDofD> ();
        p.ListPoints.ForEach (x => ListPoints.Add (new PointDofD (x)));
      }
      public void SetSA (Heat h)
      {
        SA = h.ListSemiAd[SAIndex];
      }
      public void GetData (MatParam m, Heat aheat)
      {
        // Hands ListPoints to the SemiAd to fill for the given maturity parameters and heat.
        SA.GetTeWPoints (m, ListPoints, aheat);
      }
    }
    /// <summary>
    /// Objective for NLOptAutoSearch. SetX sets the trial HeatParam, Error is the sum of squared
    /// gaps between measured Y and W(X), and GradError is its gradient. The points are filled once
    /// in the constructor, because they do not depend on x.
    /// </summary>
    public class Problem : INLOptProbCloneable
    {
	    public int Dim {get;private set;}
      private MatParam Mat;
      private int Cnr;
      private HeatParam Heat;
      private List<SAPoints> SAP;
      /// <summary>
      /// sap is kept by reference, so filling the points here also fills the owner's SAP list.
      /// </summary>
      public Problem (MatParam mat, List<SAPoints> sap, Heat aheat)
      {
        Mat = mat;
        SAP = sap;
        Dim = 3;
        foreach (SAPoints sup in SAP)
        {
          sup.GetData (Mat, aheat);
        }
        Cnr = 0;
      }
      /// <summary>
      /// The clone gets new SAPoints and shares Mat. Heat is not copied, so SetX must run before
      /// Error or GradError.
      /// </summary>
      public Problem (Problem p, int cnr)
      {
        Mat = p.Mat;
        SAP = new List<SAPoints> ();
        p.SAP.ForEach (x => SAP.Add (new SAPoints (x)));
        Dim = 3;
        Cnr = cnr;
      }
      public INLOptProbCloneable GetClone (int cnr = 0)
      {
        return new Problem (this, cnr);
      }
      public void SetX (double[] x)
      {
        Heat = new HeatParam (x[0], x[1], x[2]);
      }
	    public double Error 
	    {
	      get
	      {
	        double error = 0.0;
          foreach (SAPoints sup in SAP)
          {
            foreach (PointDofD p in sup.ListPoints)
            {
              // Example: a Y of 40 against a W(X) of 38 adds 4 to the error.
              error = error + Math.Pow (p.Y - Heat.W (p.X), 2.0);
            }
          }
          return error;
	      }
	    }
	    public double ErrorSizefactor 
	    {
	      get
	      {
          // Total point count over all groups; for example, groups of 6 and 4 points give 10.
          double fac = 0.0;
          foreach (SAPoints sup in SAP)
          {
            fac = fac + sup.ListPoints.Count;
          }
   	      return fac;
	      }
	    }
		  public double[] GradError {get
		  {
        double[] errd = new double[Dim];
        for (int i = 0; i < Dim; i++)
        {
          errd[i] = 0.0;
        }
        foreach (SAPoints sup in SAP)
        {
          foreach (PointDofD p in sup.ListPoints)
          {
            // Chain rule: d/dp (Y - W)^2 = -2 (Y - W) dW/dp, summed over all points, for p = Wu,
            // Time1 and Kappa1.
            errd[0] = errd[0] - 2.0 * (p.Y - Heat.W (p.X)) * Heat.DWDWu (p.X);
            errd[1] = errd[1] - 2.0 * (p.Y - Heat.W (p.X)) * Heat.DWDTime1 (p.X);
            errd[2] = errd[2] - 2.0 * (p.Y - Heat.W (p.X)) * Heat.DWDKappa1 (p.X);
          }
        }
        return errd;
      }}
    }
  }
}
}
}

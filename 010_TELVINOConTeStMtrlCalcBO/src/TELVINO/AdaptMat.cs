/*
 * Fits two maturity parameters (ThetaRef and Kappa3) for a concrete mix by least squares against
 * the preliminary strength curve, and serves either the fitted or the known maturity parameters.
 * HandleCMMEvent clears the result when material data, point selection or the preliminary fit
 * change, and passes events on to MatFcc. Search groups the selected strength points by water
 * bath, copies the locks into AParams and hands a Problem to NLOptAutoSearch. SelIndex then picks
 * the result row. The result getters branch on UsedMaturity: UTCalc needs a completed search,
 * UTKnown uses the stored parameters and UTNotUsed yields nothing.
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
  [CanonicalTarget ("49AA5D89-9947-41F8-9CAE-E9F55A78F592")]
  public class AdaptMat : ICMMEventHandler, IPostRealize
  {
#region NotifyAble
    [CanonicalExclude]
    public NotifyNoArgs NotifyInvalidated {get;set;}
#endregion
    public ConcreteMix AMix {get;private set;}
    public MatFcc AMatFcc {get;private set;}
#region Search
    public NLOptAutoSearch SearchRes {get;private set;}
    /// <summary>
    /// -1 means no usable fit; getters under UTCalc treat a negative value as not computed.
    /// </summary>
    public int SelIndex {get;set;}
#endregion
#region WBPoints
    public List<WBPoints> WBP {get;private set;}
#endregion
    public NLOptAutoSearchParams AParams {get;private set;}
#region ThetaRef
    public bool LockThetaRef {get;set;}
    /// <summary>
    /// These have no property initializers. Only the mix constructor sets 4000 and 0.25, so the
    /// CanonicalTargetAttribute constructor leaves them at 0 and false.
    /// </summary>
    public double ThetaRefLocked {get;set;}
#endregion
#region Kappa3
    public bool LockKappa3 {get;set;}
    public double Kappa3Locked {get;set;}
#endregion

    /// <summary>
    /// PostRealizeAction reads AParams, so AParams must be set before that call.
    /// </summary>
    protected AdaptMat (CanonicalTargetAttribute ct)
    {
      TELVINOReleaseCheck.Control ();
    }
#region IPostRealize
    public void PostRealizeAction ()
    {
      // A zero or negative tolerance becomes 0.1, the same figure the mix constructor passes.
      if (AParams.MaxSearchError <= 0.0)
      {
        AParams.MaxSearchError = 0.1;
      }
    }
#endregion
    
#region Constructors
    /// <summary>
    /// AMatFcc stays null until MixCreated copies it from the mix. HandleCMMEvent forwards every
    /// event to AMatFcc, so MixCreated has to arrive first.
    /// </summary>
    public AdaptMat (ConcreteMix mix)
    {
      TELVINOReleaseCheck.Control ();

      AMix = mix;
      SelIndex = -1;
      SearchRes = null;
      WBP = new List<WBPoints> ();
      // Dimension 0 (ThetaRef) ranges from 2000 to 6000 and dimension 1 (Kappa3) from 0.1 to 0.9,
      // with 10 divisions each.
      double[] lowers = {2000.0, 0.1};
      double[] uppers = {6000.0, 0.9};
      int[] divisions = {10, 10};
      AParams = new NLOptAutoSearchParams (lowers, uppers, divisions, 0.1);
      ThetaRefLocked = 4000.0;
      Kappa3Locked = 0.25;
      LockThetaRef = false;
      LockKappa3 = false;
    }
    /// <summary>
    /// The copied WBPoints keep the WaterBath of a's MatFcc until SetWB is called. Each copied
    /// Point keeps only its Index.
    /// </summary>
    public AdaptMat (ConcreteMix mix, MatFcc matfcc, AdaptMat a)
    {
      AMix = mix;
      AMatFcc = matfcc;
      SelIndex = a.SelIndex;
      SearchRes = (a.SearchRes == null ? null : new NLOptAutoSearch (a.SearchRes));
      WBP = new List<WBPoints> ();
      foreach (WBPoints p in a.WBP)
      {
        WBP.Add (new WBPoints (p));
      }
      AParams = new NLOptAutoSearchParams (a.AParams);
      ThetaRefLocked = a.ThetaRefLocked;
      Kappa3Locked = a.Kappa3Locked;
      LockThetaRef = a.LockThetaRef;
      LockKappa3 = a.LockKappa3;
    }
#endregion
#region Event handling
    public void HandleCMMEvent (CMMEvent e, ICMMEventHandler source)
    {
      switch (e.Type)
      {
        case CMMEvent.EventType.MixCreated :
          AMatFcc = AMix.AMatFcc;
          break;
        // Changes to material data, point selection or the preliminary fit all clear the result.
        case CMMEvent.EventType.MatFccChanged :
        case CMMEvent.EventType.MFPointSelChanged :
        case CMMEvent.EventType.MFPrelFccAdapChanged :
          InvalidateRes ();
          break;
      }
      // No forwarding happens when AMatFcc sent the event, so events do not loop between the two
      // handlers.
      if (source != AMatFcc)
      {
        AMatFcc.HandleCMMEvent (e, this);
      }
    }
    public void InvalidateRes ()
    {
      // Clearing SearchRes makes SearchNeeded true, and SelIndex -1 makes Valid fail under UTCalc,
      // until Search runs again.
      SearchRes = null;
      SelIndex = -1;
      if (NotifyInvalidated != null)
      {
        NotifyInvalidated ();
      }
      Changed ();
    }
    public void Changed ()
    {
      // The null source means this event is forwarded to AMatFcc.
      HandleCMMEvent (new CMMEvent (CMMEvent.EventType.MFMatAdapChanged), null);
    }
#endregion
#region Search
/*
    Find x that minimises sum_i sum_j(1) (y - FccRef (te_omn))^2
    https://nlopt.readthedocs.io/en/latest/NLopt_Algorithms/
*/
    public bool SearchNeeded ()
    {
      return (SearchRes == null);
    }
    public bool CanSearch (List<String> errlist)
    {
      // The preliminary strength fit must be valid, and more than 4 points must be used: 4 points
      // fail with a message, 5 points pass.
      if (!(AMatFcc.AdPrelFcc.Valid (errlist)))
      {
        return false;
      }
      if (AMatFcc.APointSel.GetUsedCount () <= 4)
      {
        if (errlist != null)
        {
          errlist.Add (Xlator.XI ("d6ea8317-2d14-4524-bc72-df8b970477de", "Antalet valda hållfasthetspunkter för beräkning lägre än 5."));
        }
      }
      return (AMatFcc.APointSel.GetUsedCount () > 4);
    }
    /// <summary>
    /// Groups consecutive points by WBIndex, starting a new group whenever WBIndex differs from the
    /// previous point's. Example: WBIndex 0,0,1,1,0 gives three groups, for baths 0, 1 and 0. A
    /// group is created even when none of its points is used, so a group can be empty. Only used
    /// points are added, each by its PointIndex.
    /// </summary>
    private void GenerateWBList ()
    {
      WBP.Clear ();
      // Starting at -1 makes the first point open a group.
      int lastwbindex = -1;
      WBPoints lastwbp = null;
      for (int i = 0; i < AMatFcc.APointSel.ListPoints.Count; i++)
      {
        if (AMatFcc.APointSel.ListPoints[i].WBIndex != lastwbindex)
        {
          lastwbindex = AMatFcc.APointSel.ListPoints[i].WBIndex;
          lastwbp = new WBPoints (AMatFcc, lastwbindex);
          WBP.Add (lastwbp);
        }
        if (AMatFcc.APointSel.ListPoints[i].Used)
        {
          lastwbp.ListPoint.Add (new Point (AMatFcc.APointSel.ListPoints[i].PointIndex));
        }
      }
    }
    public void Search (BackgroundWorker worker, DoWorkEventArgs workargs)
    {
      GenerateWBList ();
      // Index 0 is ThetaRef and index 1 is Kappa3, matching x[0] and x[1] in Problem.SetX.
      AParams.IsLocked[0] = LockThetaRef;
      AParams.IsLocked[1] = LockKappa3;
      AParams.LockedValueX[0] = ThetaRefLocked;
      AParams.LockedValueX[1] = Kappa3Locked;
      // Accuracy per dimension, in the same order.
      double[] accur = {1.0, 0.001};
      NLOptCtrlParams ctrlparam = new NLOptCtrlParams (AParams.MaxSearchError);
      // The preliminary strength parameters stay fixed; only ThetaRef and Kappa3 are searched.
      SearchRes = new NLOptAutoSearch (new Problem (AMatFcc.AdPrelFcc.GetPrelFccParam (), WBP), AParams, accur, ctrlparam, worker, workargs);
      // A cancelled run keeps no result, so SearchNeeded stays true.
      if (workargs.Cancel || worker.CancellationPending)
      {
        SearchRes = null;
        SelIndex = -1;
        return;
      }
      SelIndex = 0;
    }
#endregion
#region Get, results
    public bool Valid (List<String> errlist)
    {
      switch (AMix.AStructure.UsedMaturity)
      {
        case ConcreteMixStruct.UsedType.UTCalc :
          if ((SelIndex < 0) && (errlist != null))
          {
            errlist.Add (Xlator.XI ("1a26cca3-39f5-42a0-9102-0b898ceaa68e", "Mognadsberäkning ej utförd."));
          }
          return (SelIndex >= 0);
        case ConcreteMixStruct.UsedType.UTKnown :
          return true;
        case ConcreteMixStruct.UsedType.UTNotUsed :
          if (errlist != null)
          {
            errlist.Add (Xlator.XI ("c06b426a-a766-4077-bdec-259046b29839", "Mognadsparametrar ej använda."));
          }
          return false;
      }
      // Any UsedMaturity value outside the three cases is invalid and adds no message.
      return false;
    }
    public MatParam GetMatParam ()
    {
      switch (AMix.AStructure.UsedMaturity)
      {
        case ConcreteMixStruct.UsedType.UTCalc :
          if (SelIndex >= 0)
          {
            // The first two arguments are fixed at 0.0 and 1.0, as in Problem.SetX, so the served
            // parameters match those the fit evaluated.
            return new MatParam (0.0, 1.0, SearchRes[SelIndex].X[0], SearchRes[SelIndex].X[1]);
          }
          return null;
        case ConcreteMixStruct.UsedType.UTKnown :
          return AMix.AStructure.MaturityParams;

      }
      return null;
    }
    public void GetRes (List<String> ls)
    {
      switch (AMix.AStructure.UsedMaturity)
      {
        case ConcreteMixStruct.UsedType.UTCalc :
          if (SelIndex < 0)
          {
            ls.Add (Xlator.XI ("593880b3-517f-4d35-be8a-52ac8268f434", "Mognad: ej giltig"));
            return;
          }
          ls.Add (Xlator.XI ("fd1d527c-4b50-418f-9f77-41a8ca78061a", "Mognad: beräknad"));
          GetMatParam ().GetStrings (ls);
          break;
        case ConcreteMixStruct.UsedType.UTKnown :
          ls.Add (Xlator.XI ("cf054ef0-c399-4050-a0d1-0c3cc271a7f3", "Mognad: känd"));
          GetMatParam ().GetStrings (ls);
          break;
        case ConcreteMixStruct.UsedType.UTNotUsed :
          ls.Add (Xlator.XI ("f459a2b8-6561-42ab-9b4d-07848fe33050", "Mognad: ej använd"));
          break;
      }
    }
    public bool GetRes (MDTYoungConcrete2013 mdt)
    {
      switch (AMix.AStructure.UsedMaturity)
      {
        case ConcreteMixStruct.UsedType.UTCalc :
          if (SelIndex >= 0)
          {
            GetMatParam ().GetMDT (mdt);
            break;
          }
          return false;
        case ConcreteMixStruct.UsedType.UTKnown :
          GetMatParam ().GetMDT (mdt);
          break;
        case ConcreteMixStruct.UsedType.UTNotUsed :
          return false;
      }
      // Only the maturity parameters are written to mdt. A UsedMaturity value outside the three
      // cases returns true without writing anything.
      return true;
    }
#endregion
#region Points
    /// <summary>
    /// One strength point of a water bath. Error and GradError read te, fcc and the two te
    /// derivatives after the WaterBath has been asked to refresh the list.
    /// </summary>
    [CanonicalTarget ("DE37F54F-4CCF-4D20-A74D-F0F9946879D5")]
    public class Point
    {
      public int Index {get;private set;}
      public double Time {get;set;}
      public double te {get;set;}
      public double fcc {get;set;}
      public double dtedthetaref {get;set;}
      public double dtedkappa3 {get;set;}

      protected Point (CanonicalTargetAttribute ct)
      {
      }
      public Point (int i = 0)
      {
        Index = i;
      }
      /// <summary>
      /// Copies Index only; Time, te, fcc and both derivatives start at 0 in the copy.
      /// </summary>
      public Point (Point p)
      {
        Index = p.Index;
      }
    }

    [CanonicalTarget ("956DBB3D-448D-4C11-A0D3-B11850094E23")]
    public class WBPoints
    {
      public WaterBath WB {get;private set;}
      public int WBIndex {get;private set;}
      public List<Point> ListPoint {get;private set;}

      protected WBPoints (CanonicalTargetAttribute ct)
      {
      }
      /// <summary>
      /// The bath is kept by index, so SetWB can resolve it again from another MatFcc.
      /// </summary>
      public WBPoints (MatFcc m, int wbi)
      {
        WBIndex = wbi;
        if (m != null)
        {
          WB = m.ListWaterBath[wbi];
        }
        ListPoint = new List<Point> ();
      }
      public WBPoints (WBPoints p)
      {
        WBIndex = p.WBIndex;
        WB = p.WB;
        ListPoint = new List<Point> ();
        p.ListPoint.ForEach (x => ListPoint.Add (new Point (x)));
      }
      public void SetWB (MatFcc m)
      {
        WB = m.ListWaterBath[WBIndex];
      }
      /// <summary>
      /// GetNewte refreshes the points for the trial MatParam before Error reads them; GetNewAll is
      /// used before GradError, which also reads the te derivatives.
      /// </summary>
      public void GetNewte (MatParam m)
      {
        WB.GetTeFccPoints (m, ListPoint);
      }
      public void GetNewAll (MatParam m)
      {
        WB.GetDTeFccPoints (m, ListPoint);
      }
    }
#endregion
    /// <summary>
    /// Objective for NLOptAutoSearch. SetX builds the trial MatParam, Error sums the squared gaps
    /// between measured fcc and PrelFcc.FccRef(te), and GradError gives its gradient. The points
    /// are refreshed on every evaluation, because te depends on x.
    /// </summary>
    public class Problem : INLOptProbCloneable
    {
	    public int Dim {get;private set;}
      private FccParam PrelFcc;
      private MatParam Mat;
      private int Cnr;
      private List<WBPoints> WBP;
      public Problem (FccParam prelfcc, List<WBPoints> wbp)
      {
        PrelFcc = prelfcc;
        WBP = wbp;
        Dim = 2;
        Cnr = 0;
      }
      /// <summary>
      /// The clone gets new WBPoints and shares PrelFcc. Mat is not copied, so SetX must run before
      /// Error or GradError.
      /// </summary>
      public Problem (Problem p, int cnr)
      {
        PrelFcc = p.PrelFcc;
        WBP = new List<WBPoints> ();
        p.WBP.ForEach (x => WBP.Add (new WBPoints (x)));
        Dim = 2;
        Cnr = cnr;
      }
      public INLOptProbCloneable GetClone (int cnr = 0)
      {
        return new Problem (this, cnr);
      }
      public void SetX (double[] x)
      {
        Mat = new MatParam (0.0, 1.0, x[0], x[1]);
      }
	    public double Error 
	    {
	      get
	      {
	        double error = 0.0;
          foreach (WBPoints wbps in WBP)
          {
            wbps.GetNewte (Mat);
            foreach (Point p in wbps.ListPoint)
            {
              // Example: an fcc of 30 against a FccRef of 28.5 adds 2.25 to the error.
              error = error + Math.Pow (p.fcc - PrelFcc.FccRef (p.te), 2.0);
            }
          }
          return error;
	      }
	    }
	    public double ErrorSizefactor 
	    {
	      get
	      {
   	      double fac = 0.0;
          foreach (WBPoints wbps in WBP)
          {
            // Total used-point count over all water baths; an empty group adds 0.
            fac = fac + wbps.ListPoint.Count;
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
        foreach (WBPoints wbps in WBP)
        {
          wbps.GetNewAll (Mat);
          foreach (Point p in wbps.ListPoint)
          {
            // Chain rule through te: d/dp (fcc - FccRef(te))^2 = -2 (fcc - FccRef) dFccRef/dte
            // dte/dp, for p = ThetaRef and Kappa3.
            errd[0] = errd[0] - 2.0 * (p.fcc - PrelFcc.FccRef (p.te)) * PrelFcc.DFccRefDte (p.te) * p.dtedthetaref;
            errd[1] = errd[1] - 2.0 * (p.fcc - PrelFcc.FccRef (p.te)) * PrelFcc.DFccRefDte (p.te) * p.dtedkappa3;
          }
        }
        return errd;
      }}
    }
  }
}
}
}

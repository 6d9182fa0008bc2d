using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNum.Opt;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.MtrlCalcBO
{
  /// <summary>
  /// Implementerar adaptering av E-modul
  /// </summary>
  [CanonicalTarget("5EA679ED-6055-41A6-ACDC-D3A188EF6F0A", Scope.All)]
  public class AdaptEmodulus : ICMMEventHandler, IPostRealize
  {
    /// <summary>
    /// Anropas när resultaten ogiltigförklaras
    /// </summary>
    [CanonicalExclude]
    public Notifies.NotifyNoArgs NotifyInvalidated { get; set; }
    /// <summary>
    /// Förälder
    /// </summary>
    public Creep ACreep { get; private set; }
    /// <summary>
    /// Genom sökningen funna minsta felvärdet, valda resultatet
    /// </summary>
    public NLOptAutoSearch SearchRes { get; private set; }
    /// <summary>
    /// Index i <see cref="SearchRes"/> för vald lösning
    /// </summary>
    public int SelIndex { get; set; }
    /// <summary>
    /// Använda data för anpasningen
    /// </summary>
    public List<PointDofD> UsedPoints { get; private set; }
    /// <summary>
    /// Potensvärdet n_e
    /// </summary>
    public double Ne { get; set; }
    /// <summary>
    /// Använda punkter som funktion
    /// </summary>
    /// <returns></returns>
    public LinearFuncOfDouble GetUsedPointsAsFunc()
    {
      var f = new LinearFuncOfDouble(true);
      UsedPoints.ForEach(p => f.Append(p.X, p.Y));
      f.Sort();
      return f;
    }
    /// <summary>
    /// Sökparametrar
    /// </summary>
    public NLOptAutoSearchParams AParams { get; private set; }
    /// <summary>
    /// Är E_ref låst?
    /// </summary>
    public bool LockERef { get; set; }
    /// <summary>
    /// Låst värde för E_ref
    /// </summary>
    public double ERefLocked { get; set; }
    /// <summary>
    /// Är s_e låst?
    /// </summary>
    public bool LockSe { get; set; }
    /// <summary>
    /// Låst värde för s_e
    /// </summary>
    public double SeLocked { get; set; }
    /// <summary>
    /// Anropas efter ladda från fil
    /// </summary>
    public void PostRealizeAction()
    {
      // Fixa inför fil från ver <= 170622 dåden sparades
      if (AParams.MaxSearchError <= 0) AParams.MaxSearchError = 0.3;
    }
    /// <summary>
    /// Canonicalctor
    /// </summary>
    /// <param name="ct"></param>
    protected AdaptEmodulus(CanonicalTargetAttribute ct)
    {
      TELVINOReleaseCheck.Control();
    }
    /// <summary>
    /// Skapar med grunddata
    /// </summary>
    /// <param name="c"></param>
    public AdaptEmodulus(Creep c)
    {
      TELVINOReleaseCheck.Control();
      Ne = 0.5;
      ACreep = c;
      UsedPoints = new List<PointDofD>();
      SelIndex = -1;
      SearchRes = null;
      // Index 0 is E_ref, searched over 5..150, and index 1 is s_e, searched over 0.01..0.9, with
      // 20 grid steps each. This order must match x[0] and x[1] in Problem.SetX and the locks in
      // Search.
      double[] minp = new double[2] { 5.0, 0.01 };
      double[] maxp = new double[2] { 150.0, 0.9 };
      int[] sizep = new int[2] { 20, 20 };
      AParams = new NLOptAutoSearchParams(minp, maxp, sizep, 0.3);
      // The locked values only take effect when LockERef or LockSe is set.
      ERefLocked = 60.0;
      SeLocked = 0.25;
      LockERef = false;
      LockSe = false;
    }
    /// <summary>
    /// Skuggkopierande ctor
    /// </summary>
    /// <param name="creep">Ny förälder</param>
    /// <param name="a">Data att kopiera</param>
    public AdaptEmodulus(Creep creep, AdaptEmodulus a)
    {
      ACreep = creep;
      Ne = a.Ne;
      // New lists are built, so the copy and the source never share a list.
      UsedPoints = new List<PointDofD>();
      foreach (PointDofD p in a.UsedPoints) UsedPoints.Add(new PointDofD(p));
      SelIndex = a.SelIndex;
      SearchRes = a.SearchRes == null ? null : new NLOptAutoSearch(a.SearchRes);
      AParams = new NLOptAutoSearchParams(a.AParams);
      ERefLocked = a.ERefLocked;
      SeLocked = a.SeLocked;
      LockERef = a.LockERef;
      LockSe = a.LockSe;
    }
    /// <summary>
    /// Hanterar events
    /// </summary>
    /// <param name="e"></param>
    /// <param name="source"></param>
    public void HandleCMMEvent(CMMEvent e, ICMMEventHandler source)
    {
      switch (e.Type)
      {
        case CMMEvent.EventType.MatFccChanged:
        case CMMEvent.EventType.CImportChanged:
          // A material or import change also clears UsedPoints, whereas InvalidateRes keeps them.
          SearchRes = null;
          SelIndex = -1;
          UsedPoints.Clear();
          if (NotifyInvalidated != null)
            NotifyInvalidated();
          Changed();
          break;
      }
      // Events are passed up to the parent unless the parent sent them, which prevents a loop.
      if (source != ACreep) ACreep.HandleCMMEvent(e, this);
    }
    /// <summary>
    /// Ogiltigförklara alla resultat
    /// </summary>
    public void InvalidateRes()
    {
      SearchRes = null;
      SelIndex = -1;
      if (NotifyInvalidated != null)
        NotifyInvalidated();
      Changed();
    }
    /// <summary>
    /// Anropas när något ändrats i datat
    /// </summary>
    public void Changed()
    {
      HandleCMMEvent(new CMMEvent(CMMEvent.EventType.CEModulusAdaptChanged), null);
    }
    /// <summary>
    /// Är sökning behövlig?
    /// </summary>
    /// <returns></returns>
    public bool SearchNeeded()
    {
      return SearchRes == null;
    }
    /// <summary>
    /// Kan sökning utföras
    /// </summary>
    /// <param name="errlist"></param>
    /// <returns></returns>
    public bool CanSearch(List<string> errlist)
    {
      // The samples' ages and moduli exist only once the creep data is prepared.
      if (!ACreep.IsPreparedForAdapt) errlist.Add(Xlator.XI("a39943f3-72e0-46ae-befb-cf74cfb8892a", "Krypdata inte förberedd"));
      return ACreep.IsPreparedForAdapt;
    }
    /// <summary>
    /// Söker. En arbetstråd anropar detta anrop.
    /// </summary>
    /// <param name="worker"></param>
    /// <param name="workargs"></param>
    public void Search(BackgroundWorker worker, DoWorkEventArgs workargs)
    {
      UsedPoints.Clear();
      ACreep.ListAges.ForEach(age =>
      {
        // Each loaded sample adds one point, with its age as X and its measured modulus as Y.
        age.LoadedSampleList.ForEach(ls => UsedPoints.Add(new PointDofD(ls.Age, ls.EModulus)));
      });
      // The lock settings are copied into the parameters at search time, so edits made since the
      // last search are used.
      AParams.IsLocked[0] = LockERef;
      AParams.IsLocked[1] = LockSe;
      AParams.LockedValueX[0] = ERefLocked;
      AParams.LockedValueX[1] = SeLocked;
      double[] stepmin = new double[2] { 0.1, 0.001 };
      NLOptCtrlParams cp = new NLOptCtrlParams(AParams.MaxSearchError);
      // Problem keeps a reference to UsedPoints rather than a copy.
      SearchRes = new NLOptAutoSearch(new Problem(Ne, ACreep.AMix.AMatFcc.AdRefFcc.GetRefFccParam(), UsedPoints),
        AParams, stepmin, cp, worker, workargs);
      // A cancelled search discards its partial result, so SearchNeeded reports true again.
      if (workargs.Cancel || worker.CancellationPending)
      {
        SearchRes = null;
        SelIndex = -1;
      }
      else SelIndex = 0;
    }
    /// <summary>
    /// Anropas för att kontrollera att angiven adaption är utförd
    /// </summary>
    /// <param name="errlist"></param>
    /// <returns></returns>
    public bool Valid(List<string> errlist)
    {
      // Validity is based on SelIndex, not on SearchRes.
      if (SelIndex < 0 && errlist != null) errlist.Add(Xlator.XI("c5ec1f35-3015-4005-b312-4bfa34d02935", "Beräkning av E-modul ej utförd."));
      return SelIndex >= 0;
    }
    /// <summary>
    /// E-modulparameter för valda resultatet
    /// </summary>
    /// <returns></returns>
    public EmodulusParam GetEmodulusParam()
    {
      if (SelIndex >= 0)
        return new EmodulusParam(SearchRes[SelIndex].X[0], SearchRes[SelIndex].X[1], Ne, ACreep.AMix.AMatFcc.AdRefFcc.GetRefFccParam().TimeFresh / 24.0);
      return null;
    }
    /// <summary>
    /// Tvärgående anrop som aktiveras av importen
    /// </summary>
    public void ImportDataChanged()
    {
      HandleCMMEvent(new CMMEvent(CMMEvent.EventType.CImportChanged), null);
    }
    /// <summary>
    /// Anropas när förberedelsestatus ändras
    /// </summary>
    public void PreparedStatusChanged()
    {
      HandleCMMEvent(new CMMEvent(CMMEvent.EventType.CPreparedStatusChanged), null);
    }
    /// <summary>
    /// Implementerar sökproblemet
    /// </summary>
    private class Problem : INLOptProbCloneable, INLOptProb
    {
      /// <summary>
      /// Bearbetningsstorheter
      /// </summary>
      private EmodulusParam Emp;
      private double Ne;
      private double TimeS;
      private int Cnr;
      private List<PointDofD> EmPoints;
      public int Dim { get; private set; }
      /// <summary>
      /// Ctor
      /// </summary>
      /// <param name="ne"></param>
      /// <param name="fccp"></param>
      /// <param name="emp"></param>
      public Problem(double ne, FccParam fccp, List<PointDofD> emp)
      {
        Ne = ne;
        TimeS = fccp.TimeFresh / 24.0;
        EmPoints = emp;
        Dim = 2;
        Cnr = 0;
      }
      /// <summary>
      /// Ctor
      /// </summary>
      /// <param name="p"></param>
      /// <param name="cnr"></param>
      public Problem(Problem p, int cnr)
      {
        Ne = p.Ne;
        TimeS = p.TimeS;
        EmPoints = new List<PointDofD>();
        // Each clone gets its own list of points, so clones never share a list.
        p.EmPoints.ForEach(x => EmPoints.Add(new PointDofD(x)));
        Dim = 2;
        Cnr = cnr;
      }
      /// <summary>
      /// Återger en klon
      /// </summary>
      /// <returns></returns>
      public INLOptProbCloneable GetClone(int cnr = 0)
      {
        return new Problem(this, cnr);
      }
      /// <summary>
      /// Sätter alla styrande parametrar
      /// </summary>
      /// <param name="x"></param>
      public void SetX(double[] x)
      {
        // Emp stays null until SetX has been called, so Error and GradError need SetX first.
        Emp = new EmodulusParam(x[0], x[1], Ne, TimeS);
      }
      /// <summary>
      /// Aktuellt felreturvärde att minimera
      /// </summary>
      public double Error
      {
        get
        {
          double res = 0.0;
          // The error is the sum of squared residuals, and ErrorSizefactor gives the number of
          // points behind it.
          foreach (PointDofD p in EmPoints) res += Math.Pow((p.Y - Emp.E(p.X)), 2.0);
          return res;
        }
      }
      /// <summary>
      /// Samhörande storleksindikator
      /// </summary>
      public double ErrorSizefactor
      {
        get { return EmPoints.Count; }
      }
      /// <summary>
      /// Gradient för <see cref="Error"/>
      /// ! Felet sökes fram med hjälp av formell minsta kvadratmetoden. 
      /// Skillnaden mellan approximationen <see cref="EmodulusParam"/> och de uppmätta data multipliceras
      /// med varje styrande parameters Jakobimatris, dvs derivintan av aktuella storheten med avseende på den styrande parametern.
      /// </summary>
      public double[] GradError
      {
        get
        {
          double[] res = new double[Dim];
          for (int i = 0; i < Dim; i++) res[i] = 0.0;
          foreach (PointDofD p in EmPoints)
          {
            // The derivative of (y - E)^2 with respect to a parameter p is -2(y - E) * dE/dp.
            res[0] -= 2.0 * (p.Y - Emp.E(p.X)) * Emp.DEDEref(p.X);
            res[1] -= 2.0 * (p.Y - Emp.E(p.X)) * Emp.DEDSe(p.X);
          }
          return res;
        }
      }
    }
  }
}

/*
 * Runs a multi-start, box-bounded minimisation. InitSearch on the parameters sets the grid,
 * GenerateSearchList turns it into one start point per cell, and NLOptSimpleSearch optimises from
 * each start in parallel. Every search sees the problem through NLOptParamNormProxy, which
 * rescales each parameter so its range becomes [0,1]. ProcessAnswer keeps up to 100 answers, with
 * near-duplicates removed, sorted by error. The constructors that take a problem run the whole
 * search synchronously and report progress through a BackgroundWorker or an OptSearchProgressDel.
 */
using TELVINO.ConTeSt.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.ComponentModel;
namespace TELVINO.ConTeSt.MiscNum.Opt {
  /// <summary>
  /// Wraps a problem so its caller works in normalised coordinates while the wrapped problem still
  /// receives real ones. NLOptSimpleSearch casts its problem to this type to convert results back.
  /// </summary>
  public class NLOptParamNormProxy : INLOptProbCloneable {
    public int Dim { get; private set; }
    private INLOptProbCloneable Prob;

    // y = (x - XOffset) / DXDNorm
    // x = y * DXDNorm + XOffset

    double[] XOffset;
    double[] DXDNorm;

    /// <summary>
    /// Dim comes from SMinX, so p.InitSearch must already have run. Offset and range use MinX/MaxX,
    /// not the search bounds. A parameter whose MaxX equals MinX makes X2Norm divide by zero.
    /// </summary>
    public NLOptParamNormProxy(NLOptAutoSearchParams p, INLOptProbCloneable prob) {
      Prob = prob;
      Dim = p.SMinX.Length;
      XOffset = (double[])p.MinX.Clone();
      DXDNorm = new double[Dim];
      for (int i = 0; i < Dim; i++)
        DXDNorm[i] = p.MaxX[i] - p.MinX[i];
    }
    /// <summary>
    /// Clones the wrapped problem with the given number and copies both arrays, so each clone can
    /// be driven from its own thread.
    /// </summary>
    private NLOptParamNormProxy(NLOptParamNormProxy proxy, int cnr = 0) {
      Prob = proxy.Prob.GetClone(cnr);
      Dim = proxy.Dim;
      XOffset = (double[])proxy.XOffset.Clone();
      DXDNorm = (double[])proxy.DXDNorm.Clone();
    }
    /// <summary>
    /// Example with MinX 2 and MaxX 6: x = 5 gives (5 - 2) / 4 = 0.75. Norm2X maps 0.75 back to 5.
    /// </summary>
    public double[] X2Norm(double[] x) {
      double[] n = new double[Dim];
      for (int i = 0; i < Dim; i++)
        n[i] = (x[i] - XOffset[i]) / DXDNorm[i];
      return n;
    }
    public double[] Norm2X(double[] n) {
      double[] x = new double[Dim];
      for (int i = 0; i < Dim; i++)
        x[i] = n[i] * DXDNorm[i] + XOffset[i];
      return x;
    }
    public double Error {
      get {
        return Prob.Error;
      }
    }
    public double ErrorSizefactor {
      get {
        return Prob.ErrorSizefactor;
      }
    }

    /// <summary>
    /// Chain rule: with x = y*DXDNorm + XOffset, dE/dy = dE/dx * DXDNorm. The entries of the array
    /// the wrapped problem returns are scaled before that array is returned.
    /// </summary>
    public double[] GradError {
      get {
        double[] g = Prob.GradError;
        for (int i = 0; i < Dim; i++)
          g[i] *= DXDNorm[i];
        return g;
      }
    }

    public void SetX(double[] x) {
      Prob.SetX(Norm2X(x));
    }

    public INLOptProbCloneable GetClone(int cnr = 0) {
      return new NLOptParamNormProxy(this, cnr);
    }
  }

  /// <summary>
  /// Answers live as keys of a SortedList whose values are all null. Their order comes from
  /// NLOptSimpleAnswer.CompareTo, which sorts by error and then by coordinates.
  /// </summary>
  [CanonicalTarget("298E977B-3289-438D-B741-41AB01F3056A", Scope.General)]
  public class NLOptAutoSearch {
    // todos os resultados da busca
    SortedList<NLOptSimpleAnswer, Object> ListAnswer;
    // tolerancia de igualdade para cada parametro
    [CanonicalExclude]
    double[] SameTol;
    // Interno começa a busca a partir de StartX
    // apenas não lockeados que precisam realmente de inicialização
    [CanonicalExclude]
    double[] StartX;
    // Interno
    // Dimensão do problema
    [CanonicalExclude]
    int Dim;

    // Interno
    // Problema
    [CanonicalExclude]
    INLOptProbCloneable ProblemCloneable;

    [CanonicalExclude]
    public NLOptAutoSearchParams AParams { get; private set; }
    // Interno
    // parametros da busca
    [CanonicalExclude]
    NLOptCtrlParams CParams;

    // Interno para recuperação
    [CanonicalExclude]
    OptSearchProgressDel SPDel;
    [CanonicalExclude]
    BackgroundWorker BkgWorker;
    [CanonicalExclude]
    DoWorkEventArgs WorkArgs;

    // para contar no
    // onprogresschanged do background worker
    [CanonicalExclude]
    int CurSearch;
    // Interna
    // para gerar lista com combinacoes de parametros
    [CanonicalExclude]
    List<double[]> ListStartX;

    //
    // Interfaces Do Solver
    //
    public int Count {
      get {
        return ListAnswer.Count;
      }
    }
    /// <summary>
    /// Index 0 is the lowest-error answer kept.
    /// </summary>
    public NLOptSimpleAnswer this[int i] {
      get {
        return ListAnswer.Keys[i];
      }
    }


    /// <summary>
    /// Initialises nothing, so ListAnswer stays null until something else fills it.
    /// </summary>
    protected NLOptAutoSearch(CanonicalTargetAttribute ct) {
    }

    public NLOptAutoSearch() {
      ListAnswer = new SortedList<NLOptSimpleAnswer, Object>();
    }

    /// <summary>
    /// Copies only the answers, each with a cloned X. The problem, parameters and progress targets
    /// are left unset.
    /// </summary>
    public NLOptAutoSearch(NLOptAutoSearch search) {
      ListAnswer = new SortedList<NLOptSimpleAnswer, object>();
      foreach (NLOptSimpleAnswer a in search.ListAnswer.Keys)
        ListAnswer.Add(new NLOptSimpleAnswer(a), null);
    }

    /// <summary>
    /// Mutates its arguments: CParams has its convergence limits scaled by the problem's error size
    /// factor, and autop has its search grid built. The constructor returns only after Search has
    /// finished or been cancelled.
    /// </summary>
    public NLOptAutoSearch(INLOptProbCloneable problem, NLOptAutoSearchParams autop, double[] sametol,
      NLOptCtrlParams simplep, BackgroundWorker worker, DoWorkEventArgs workargs) {
      AParams = autop;
      CParams = simplep;
      CParams.SetErrorSizeFactor(problem.ErrorSizefactor);
      SameTol = sametol;
      ProblemCloneable = problem;
      Dim = ProblemCloneable.Dim;
      StartX = new double[Dim];
      AParams.InitSearch();
      BkgWorker = worker;
      WorkArgs = workargs;
      CurSearch = 0;
      ListAnswer = new SortedList<NLOptSimpleAnswer, object>();
      Search();
    }
    public NLOptAutoSearch(INLOptProbCloneable problem, NLOptAutoSearchParams autop, double[] sametol,
      NLOptCtrlParams simplep, OptSearchProgressDel spdel) {
      AParams = autop;
      CParams = simplep;
      CParams.SetErrorSizeFactor(problem.ErrorSizefactor);
      SameTol = sametol;
      ProblemCloneable = problem;
      Dim = ProblemCloneable.Dim;
      StartX = new double[Dim];
      AParams.InitSearch();
      SPDel = spdel;
      CurSearch = 0;
      ListAnswer = new SortedList<NLOptSimpleAnswer, object>();
      Search();
    }

    // recursivo
    // gera a lista dos startx que serão usados pela
    // simple search
    private void GenerateSearchList(int curdim) {
      if (curdim < Dim) {// dimensao nao concluida
        if (AParams.IsLocked[curdim]) {// parametro locked
          StartX[curdim] = AParams.LockedValueX[curdim];
          GenerateSearchList(curdim + 1);// chama com próxima dimensão
        } else {// parametro inicializavel
          StartX[curdim] = AParams.SMinX[curdim] + AParams.SDeltaX[curdim] / 2;
          while (StartX[curdim] <= AParams.SMaxX[curdim]) { // varia startx a cada sdeltax
            GenerateSearchList(curdim + 1); // chama com próxima dimensão
            if (AParams.SDeltaX[curdim] > 0) // sdeltax nao eh 0, avança variação
              StartX[curdim] += AParams.SDeltaX[curdim];
            else
              StartX[curdim] = AParams.SMaxX[curdim] + 1; // pula pra proxima dimensao, pois não há variação
          }
        }
      } else // dimensao concluida, start x valido para lista de inicializações
        ListStartX.Add((double[])StartX.Clone());
    }
    // Ponto central do programa
    private void Search() {
      // todos os parametros estão Locked
      bool MaxLock = true;
      for (int i = 0; i < Dim; i++) {
        if (AParams.IsLocked[i] == false) {
          MaxLock = false;
          break;
        }
      }

      if (MaxLock) {
        if (BkgWorker != null)
          BkgWorker.ReportProgress(0, 1);
        // ListAnswer is still empty here, so the delegate is not called before the first answer.
        if (SPDel != null && ListAnswer.Any())
          SPDel(0, 1, ListAnswer.Keys[0].Error);
        NLOptSimpleSearch search = new NLOptSimpleSearch(new NLOptParamNormProxy(AParams, ProblemCloneable),
          AParams.LockedValueX, AParams.SMinX, AParams.SMaxX, CParams);
        // vai calcular o erro no ponto central do cubo
        // se atende a tolerancia, guarda resposta
        search.CalcCurX();
        ProcessAnswer(new NLOptSimpleAnswer(search));
        // recupera as infor de progresso
        CurSearch++;
        if (BkgWorker != null)
          BkgWorker.ReportProgress(1, 1);
        if (SPDel != null && ListAnswer.Any())
          SPDel(1, 1, ListAnswer.Keys[0].Error);
      } else {
        // Start points are in real units; NLOptSimpleSearch normalises them itself.
        ListStartX = new List<double[]>();
        GenerateSearchList(0);
        CurSearch = 0;
        if (BkgWorker != null)
          BkgWorker.ReportProgress(CurSearch, AParams.SMaxIter);
        if (SPDel != null && ListAnswer.Any())
          SPDel(CurSearch, AParams.SMaxIter, ListAnswer.Keys[0].Error);

        // Threads draw proxies from a pool and return them after optimising. Each proxy is used by
        // one thread at a time, and no more clones are made than there are concurrent workers.
        NLOptProbCont probcont = new NLOptProbCont(new NLOptParamNormProxy(AParams, ProblemCloneable));
        System.Threading.Tasks.Parallel.ForEach<double[]>(ListStartX, x => {
          // Once cancellation is requested, the remaining start points are skipped but the loop
          // still runs to its end.
          if (!((BkgWorker != null) && BkgWorker.CancellationPending)) {
            INLOptProbCloneable threadProb = probcont.GetProb();
            NLOptSimpleSearch search = new NLOptSimpleSearch(threadProb, x,
              AParams.SMinX, AParams.SMaxX, CParams);
            // An exception inside Optimize is swallowed. Whatever ResX/ResError the search had
            // recorded before the exception is still offered to ProcessAnswer.
            try {
              search.Optimize();
            } catch (Exception) { }
            probcont.ReturnProb(threadProb);
            // Serialises updates to ListAnswer, CurSearch and progress reporting across the
            // parallel workers.
            lock (this) {
              ProcessAnswer(new NLOptSimpleAnswer(search));
              // recupera as infor de progresso
              CurSearch++;
              if (BkgWorker != null)
                BkgWorker.ReportProgress(CurSearch, AParams.SMaxIter);
              if (SPDel != null && ListAnswer.Any())
                SPDel(CurSearch, AParams.SMaxIter, ListAnswer.Keys[0].Error);
            }
          }
        });
      }

      if (BkgWorker != null && BkgWorker.CancellationPending)
        WorkArgs.Cancel = true;
    }

    // Processsa resposta com algoritmos de similaridade e filtra
    private void ProcessAnswer(NLOptSimpleAnswer a) {
      // Rejects an answer when its error or any coordinate is NaN. It also rejects any answer
      // lying, on every coordinate, within SameTol of an answer already kept; the kept one stays
      // even when the new one has lower error. After adding, only the 100 lowest-error answers are
      // kept.
      if (a.IsNaN)
        return;
      for (int i = 0; i < ListAnswer.Count; i++) {
        if (ListAnswer.Keys[i].IsSameEnough(a, SameTol))
          return;
      }
      ListAnswer.Add(a, null);
      while (ListAnswer.Count > 100)
        ListAnswer.RemoveAt(100);
    }
  }
  /// <summary>
  /// MinX, MaxX, StepX, IsLocked and LockedValueX describe the user's grid. The S-prefixed arrays
  /// and SMaxIter are derived from them by InitSearch.
  /// </summary>
  [CanonicalTarget("8EA0B879-54C0-4F23-9816-D6152FD04703", Scope.General)]
  public class NLOptAutoSearchParams {
    public double[] LockedValueX { get; private set; }
    public double[] MinX { get; private set; }
    public double[] MaxX { get; private set; }
    public int[] StepX { get; private set; }
    public bool[] IsLocked { get; private set; }
    // InitSearch
    public double[] SMinX { get; private set; }
    public double[] SMaxX { get; private set; }
    public double[] SDeltaX { get; private set; }
    public int SMaxIter { get; private set; }
    public double MaxSearchError { get; set; }

    protected NLOptAutoSearchParams(CanonicalTargetAttribute ct) {
    }

    /// <summary>
    /// All parameters start unlocked, and their locked values default to MinX.
    /// </summary>
    public NLOptAutoSearchParams(double[] minx, double[] maxx, int[] stepx, double mse) {
      MinX = (double[])minx.Clone();
      MaxX = (double[])maxx.Clone();
      StepX = (int[])stepx.Clone();
      IsLocked = new bool[MinX.Length];
      LockedValueX = (double[])minx.Clone();
      for (int i = 0; i < MinX.Length; i++)
        IsLocked[i] = false;
      MaxSearchError = mse;
    }
    public NLOptAutoSearchParams(double[] minx, double[] maxx, int[] stepx,
      bool[] islocked, double[] lockedv, double mse) {
      MinX = (double[])minx.Clone();
      MaxX = (double[])maxx.Clone();
      StepX = (int[])stepx.Clone();
      IsLocked = (bool[])islocked.Clone();
      LockedValueX = (double[])lockedv.Clone();
      MaxSearchError = mse;
    }
    /// <summary>
    /// Copies only the user settings; InitSearch must run before the copy is searched.
    /// </summary>
    public NLOptAutoSearchParams(NLOptAutoSearchParams p) {
      MinX = (double[])p.MinX.Clone();
      MaxX = (double[])p.MaxX.Clone();
      StepX = (int[])p.StepX.Clone();
      IsLocked = (bool[])p.IsLocked.Clone();
      LockedValueX = (double[])p.LockedValueX.Clone();
      MaxSearchError = p.MaxSearchError;
    }
    /// <summary>
    /// A locked parameter collapses to a zero-width range at its locked value and adds no
    /// iterations. An unlocked one is split into StepX cells, and SMaxIter is the product of the
    /// unlocked StepX values, e.g. steps 3 and 4 give 12 starts.
    /// </summary>
    public void InitSearch() {
      SMinX = (double[])MinX.Clone();
      SMaxX = (double[])MaxX.Clone();
      SDeltaX = new double[MinX.Length];
      SMaxIter = 1;
      for (int i = 0; i < MinX.Length; i++)
        if (IsLocked[i])
          SMinX[i] = SMaxX[i] = LockedValueX[i];
        else {
          SDeltaX[i] = (SMaxX[i] - SMinX[i]) / StepX[i];
          SMaxIter *= StepX[i];
        }
    }
    /// <summary>
    /// The S-prefixed arrays are not touched here, so call InitSearch again afterwards.
    /// </summary>
    public void SetTo(NLOptAutoSearchParams p) {
      MinX = (double[])p.MinX.Clone();
      MaxX = (double[])p.MaxX.Clone();
      StepX = (int[])p.StepX.Clone();
      IsLocked = (bool[])p.IsLocked.Clone();
      LockedValueX = (double[])p.LockedValueX.Clone();
      MaxSearchError = p.MaxSearchError;
    }
    /// <summary>
    /// Appends one unlocked parameter whose locked value is min. The S-prefixed arrays keep their
    /// old length until InitSearch is called.
    /// </summary>
    public void AddParam(double min, double max, int step) {
      double[] minx = new double[MinX.Length + 1];
      double[] maxx = new double[MinX.Length + 1];
      int[] stepx = new int[MinX.Length + 1];
      bool[] islocked = new bool[MinX.Length + 1];
      double[] lockedv = new double[MinX.Length + 1];
      for (int i = 0; i < MinX.Length; i++) {
        minx[i] = MinX[i];
        maxx[i] = MaxX[i];
        stepx[i] = StepX[i];
        islocked[i] = IsLocked[i];
        lockedv[i] = LockedValueX[i];
      }
      minx[MinX.Length] = min;
      maxx[MinX.Length] = max;
      stepx[MinX.Length] = step;
      islocked[MinX.Length] = false;
      lockedv[MinX.Length] = min; // is set to min
      MinX = minx;
      MaxX = maxx;
      StepX = stepx;
      LockedValueX = lockedv;
      IsLocked = islocked;
    }
  }
}

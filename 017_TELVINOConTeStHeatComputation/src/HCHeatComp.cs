/*
 * Runs a transient heat computation over a mesh, tracking temperature, maturity and strength, and
 * also reprocesses measured channels. RunComp runs the simulation, the measurement processing, or
 * both, depending on flags on the results. RunSimComp resets every list and mapping, builds the
 * structure through SetupStructure, and then steps through time until the simulated hours are
 * reached. In each step, blocks, boundary conditions and request controls set the step length; the
 * elements assemble a sparse system, which is solved by repeated conjugate-gradient passes; and
 * the results are written to new caches. Cancellation from the background worker is checked
 * between phases and ends the run early.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;

using TELVINO.ConTeSt.GeneralComputation;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.StructureGeometry;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.Mesh;
using TELVINO.ConTeSt.Results;
using System.Threading.Tasks;
using TELVINO.ConTeSt.Misc;

namespace TELVINO.ConTeSt.HeatComputation
{
  public class HCHeatComp : IComputation
  {
    public SGGeometry Geo { get; private set; }
    public CDCastingDescription Descr { get; private set; }
    public MHMesh Mesh { get; private set; }
    public RSResults Results { get; private set; }

    SparseMatrix MainMatrix;
    TimeHourDouble thSim;

    internal List<HCBlock> ListBlocks { get; private set; }
    internal List<HCBoundary> ListBoundaries { get; private set; }
    internal List<HCElement> ListElements { get; private set; }
    internal List<HCAbsCond> ListAbsCond { get; private set; }
    internal List<GCAbsReqCtrl> ListReqCtrl { get; private set; }
    internal List<HCCable> ListCables { get; private set; }
    internal List<HCHoleBoundary> ListHoles { get; private set; }

    internal Dictionary<SGBoundary, HCBoundary> BoundaryMapping { get; private set; }
    internal Dictionary<SGBlock, HCBlock> BlockMapping { get; private set; }
    internal Dictionary<CDBlockBound, HCBoundCond> BlockBoundHandlingMapping { get; private set; }
    internal Dictionary<SGCableSeq, HCCableCond> CableSeqHandlingMapping { get; private set; }
    internal Dictionary<SGHoleSeq, HCBoundCond> HoleSeqHandlingMapping { get; private set; }

    BackgroundWorker BkgWorker;
    DoWorkEventArgs WorkEvArgs;

    /// <summary>
    /// MaxCGMError is the tolerance for each conjugate-gradient solve. MaxIterError bounds the
    /// squared difference between successive solutions in the outer loop, which stops after at most
    /// MaxIterCount passes.
    /// </summary>
    readonly double MaxCGMError = 0.0001;
    readonly double MaxIterError = 0.0002;
    readonly int MaxIterCount = 100;

    public HCHeatComp(SGGeometry geo, CDCastingDescription cd, MHMesh mesh, double simtime, RSResults res)
    {
      TELVINOReleaseCheck.Control();
      Geo = geo;
      Descr = cd;
      Mesh = mesh;
      Results =res;
      // The simulation length is kept in hours: simtime is multiplied by 24, so 7 gives 168.
      thSim = (TimeHourDouble)simtime * 24.0;
    }

    /// <summary>
    /// Both parts can run in one call. When bgw is null, no progress is reported and cancellation
    /// is never detected.
    /// </summary>
    public void RunComp(BackgroundWorker bgw = null, DoWorkEventArgs wea = null)
    {
      BkgWorker = bgw;
      WorkEvArgs = wea;
      if (Results.HeatSimulationNeeded)
      {
        RunSimComp();
      }
      if (Results.HeatMeasurementProcessingNeeded)
      {
        ReportProgress(0, Xlator.X("Behandlar mätdata..."));
        HCMeasurementProcessing.UpdateChannel(Results.ListChannels);
        ReportProgress(1, Xlator.X("Uppdaterar diagramdata..."));
        Results.SetHeatMeasurementValid();
      }
    }

    public string Title
    {
      get { return Xlator.X("Beräkning av värme och hållfasthet"); }
    }

    /// <summary>
    /// Order matters here. Boundaries and hole conditions are mapped before hole boundaries and
    /// blocks are built, because the HCHoleBoundary constructor reads HoleSeqHandlingMapping. This
    /// method needs the collections that RunSimComp creates.
    /// </summary>
    public void SetupStructure()
    {
      Mesh.ListBoundaries.ForEach(x => ListBoundaries.Add(new HCBoundary(x, this)));
      ListBoundaries.ForEach(x => BoundaryMapping[x.MBoundary.GeoBoundary] = x);
      foreach (SGHoleSeq holeseq in Geo.HoleSeqs)
      {
        HCBoundCond hbc = new HCBoundCond(Descr.HoleSeqMapping[holeseq]);
        ListAbsCond.Add(hbc);

        HoleSeqHandlingMapping[holeseq] = hbc;
      }
      Mesh.ListHoles.ForEach(x => ListHoles.Add(new HCHoleBoundary(x, this)));
      Mesh.ListBlocks.ForEach(x => ListBlocks.Add(new HCBlock(x, Descr.BlockMapping[x.GeoBlock], this)));
      ListBlocks.ForEach(x => BlockMapping[x.MBlock.GeoBlock] = x);
      ListBlocks.ForEach(x => x.SetUp());
      ListBlocks.ForEach(x => x.Connect());
      // Each matrix row receives the column indices its point couples to, which are only known
      // once the blocks are connected.
      Mesh.ListPoints.ForEach(p => MainMatrix[p.CalcIndex].SetIndexList(p.GetIndexList()));
      ListBlocks.ForEach(x => x.ListElements.ForEach(y => ListElements.Add(y)));
      ListElements.ForEach(x => x.InitValues());
      // Cables

      foreach (SGCableSeq cableSeq in Geo.CableSeqs)
      {
        HCCableCond hcc = new HCCableCond(Descr.CableSeqMapping[cableSeq].Handling);
        ListAbsCond.Add(hcc);

        CableSeqHandlingMapping[cableSeq] = hcc;
      }
      foreach (KeyValuePair<SGCable, MHMPoint> kvp in Mesh.CableMapping)
      {
        ListCables.Add(new HCCable(kvp.Key, kvp.Value, this));
      }
    }

    public void RunSimComp()
    {
      // The work arrays span all mesh points, but only the first CurDim entries take part in the
      // solve.
      int n = Mesh.ListPoints.Count;
      int CurDim = 0;
      double[] T0 = new double[n];
      double[] ct = new double[n];
      double[] T1 = new double[n];
      double[] RS = new double[n];
      double[] RSQ = new double[n];

      GCTimeCtrl timectrl = new GCTimeCtrl(GCTimeCtrl.InitTypeDef.InitTemp);

      object mmlockobj = new Object();
      object rslockobj = new Object();

      ReportProgress(0, Xlator.X("Initialiserar beräkning..."));

      // Every run starts from empty lists and mappings, so a repeated run keeps no objects from an
      // earlier one.
      ListBoundaries = new List<HCBoundary>();
      ListBlocks = new List<HCBlock>();
      MainMatrix = new SparseMatrix(Mesh.ListPoints.Count);
      ListElements = new List<HCElement>();
      BoundaryMapping = new Dictionary<SGBoundary, HCBoundary>();
      BlockMapping = new Dictionary<SGBlock, HCBlock>();
      ListAbsCond = new List<HCAbsCond>();
      BlockBoundHandlingMapping = new Dictionary<CDBlockBound, HCBoundCond>();
      ListReqCtrl = new List<GCAbsReqCtrl>();
      ListCables = new List<HCCable>();
      CableSeqHandlingMapping = new Dictionary<SGCableSeq, HCCableCond>();
      ListHoles = new List<HCHoleBoundary>();
      HoleSeqHandlingMapping = new Dictionary<SGHoleSeq, HCBoundCond>();

      Results.InitHeatRes();
      Results.Temperature.NewCache();
      Results.Maturity.NewCache();
      Results.Strength.NewCache();

      SetupStructure();

      ListElements.ForEach(x => x.SetupFirstResults(Results.Temperature.Cache, Results.Maturity.Cache, Results.Strength.Cache));

      #region Time loop

      TimeLong timecur = (TimeLong)0;
      TimeLong timenext = (TimeLong)0;
      TimeLong OldDt = timenext - timecur;

      while ((TimeHourDouble)timecur < thSim)
      {
        if (CheckIfCanceld()) return;

        // Pre block update
        ParallelLoopResult presult = Parallel.ForEach(ListBlocks, x => x.UpdateStatePre(timecur));

        // Check block wakeup
        bool BlockWakeUp = ListBlocks.Any(x => x.State == HCBlock.BlockStateType.WakingUp);
        // A block waking up changes which boundaries are exposed, so every block reconnects its
        // boundaries before the conditions and elements are updated.
        if (BlockWakeUp)
        {
          ListBlocks.ForEach(x => x.ReconnectBoundariesAtWakeup());
        }

        // Control users
        ListReqCtrl.ForEach(x => x.FireEvent());
        ListReqCtrl.RemoveAll(x => x.CanDelete());
        if (BlockWakeUp)
        {
          timectrl.SetCastingOn();
        }
        else
        {
          timectrl.SetCastingOff();
        }
        Parallel.ForEach(ListAbsCond, x => x.SetTimeStart(timecur));

        // Check if MainMatrixParts is changed
        bool AbsMatrixChanged = ListAbsCond.Any(x => x.MainMatrixPartsChanged);
        if (AbsMatrixChanged)
        {
          timectrl.HTCChanged();
        }

        // Determine time step
        timenext = timecur + timectrl.GetNextStep(timecur);

        // Check timesteps from BC
        TimeHourDouble NextEvent = timenext;
        // Each condition may pull timenext earlier. NextEvent starts at timenext, and when a
        // condition reports an event whose rounded-up time is earlier, that time becomes timenext.
        // For example, a step from 10 h to 12 h with an event at 11.3 h ends at 11.3 h rounded up.
        foreach (HCAbsCond x in ListAbsCond)
        {
          if (x.NextEvent(timecur, ref NextEvent))
          {
            // The time step is shortened to the next event; timenext decides dt.
            if (TimeLong.RoundUp(NextEvent) < timenext)
            {
              timenext = TimeLong.RoundUp(NextEvent);
            }
          }
        }

        TimeLong dt = timenext - timecur;

        // Check if dt is changed
        bool deltaTChanged = (dt != OldDt);
        // OldDt starts at zero, so the first nonzero step counts as changed and forces a full
        // matrix build.
        OldDt = dt;

        // Update BCs
        Parallel.ForEach(ListAbsCond, x => x.SetTimeStep(timecur, timenext));

        // Elements new HC
        int countHC = 0;
        // Interlocked is used because elements update in parallel; countHC only signals whether
        // any conductivity changed.
        Parallel.ForEach(ListElements, x => { if (x.UpdateHeatCond()) Interlocked.Increment(ref countHC); });
        bool HeatCondChanged = countHC > 0;

        // Start temp calc
        if (timecur == (TimeLong)0) BlockWakeUp = true;
        // The first step is treated as a wakeup, so start temperatures and CurDim are set before
        // any solve uses them.
        if (BlockWakeUp)
        {
          Parallel.ForEach(ListElements, x => x.UpdateStatePre(timecur, timenext));

          ListElements.ForEach(x => x.CheckWakeupBounds());

          Matrix.SetV(T0, 0, n);
          Matrix.SetV(ct, 0, n);
          ListElements.ForEach(x => x.GetStartTemp(T0, T1, ct));

          CurDim = -1;
          // T0 holds weighted sums and ct the weights. Each point that has weight is averaged, and
          // CurDim becomes the first point without weight. For example, ct = [2,1,0,3] gives
          // CurDim = 2, so only the first two points are solved.
          for (int i = 0; i < n; i++)
          {
            if (ct[i] > 0)
            {
              T0[i] /= ct[i];
            }
            else
            {
              if (CurDim < 0) CurDim = i;
            }
          }
          if (CurDim < 0) CurDim = n;

          Matrix.CopyV(T1, T0, CurDim);

          Parallel.ForEach(ListElements, x => x.AdjustResultsForWakingup(Results.Temperature.Cache, Results.Maturity.Cache, Results.Strength.Cache, T1));
        }
        else
        {
          // Without a wakeup, the previous solution serves as the start temperature.
          Matrix.CopyV(T0, T1, CurDim);
        }

        // At this point the caches hold the state reached by the previous step, so they are
        // recorded at timecur.
        if (timecur.IsWholeHour)
        {
          Results.Temperature.AddCacheToRes((float)((TimeHourDouble)timecur).Hours);
          Results.Maturity.AddCacheToRes((float)((TimeHourDouble)timecur).Hours);
          Results.Strength.AddCacheToRes((float)((TimeHourDouble)timecur).Hours);
        }

        Matrix.SetV(RS, 0, CurDim);
        // The full matrix is rebuilt only when the active set, the step length, a conductivity or
        // a condition's matrix part changed. Otherwise only the right-hand side is assembled
        // against the existing matrix.
        if (BlockWakeUp || deltaTChanged || HeatCondChanged || AbsMatrixChanged)
        {
          MainMatrix.ClearValues(0);
          Parallel.ForEach(ListElements, x => x.Build(MainMatrix, RS, T0, dt, mmlockobj, rslockobj));
        }
        else
        {
          Parallel.ForEach(ListElements, x => x.Build(RS, T0, rslockobj));
        }

        // Cables add their contributions to RS within the active CurDim range.
        Parallel.ForEach(ListCables, x => x.Build(RS, CurDim));

        double IterError;
        int countIter = 0;
        // This is a fixed-point loop. BuildQ depends on T1, so each pass rebuilds RSQ from RS
        // using the latest T1 and solves again, starting CGM from the previous T1. The first pass
        // sets IterError to MaxValue, so at least two solves happen before convergence is tested.
        do
        {
          countIter++;
          if (CheckIfCanceld()) return;
          Matrix.CopyV(RSQ, RS, CurDim);
          Parallel.ForEach(ListElements, x => x.BuildQ(RSQ, T1, dt, rslockobj));

          // A fresh array keeps the old T1 available for the difference norm.
          double[] NewT1 = new double[n];
          Matrix.CopyV(NewT1, T1, CurDim);
          Matrix.CGM(MainMatrix, RSQ, NewT1, MaxCGMError, CurDim);

          if (countIter < 2)
          {
            IterError = double.MaxValue;
          }
          else
          {
            IterError = Matrix.DiffNormSquare(NewT1, T1, CurDim);
          }
          T1 = NewT1;
        } while (IterError > MaxIterError && countIter < MaxIterCount);

        Parallel.ForEach(ListElements, x => x.Update(T1, dt));

        // Post element update (moving boundaries)
        Parallel.ForEach(ListElements, x => x.UpdateStatePost(timecur, timenext));

        // Post block update
        Parallel.ForEach(ListBlocks, x => x.UpdateStatePost(timecur, timenext));

        // Collect result
        Results.Temperature.NewCache();
        Results.Maturity.NewCache();
        Results.Strength.NewCache();
        // The fresh caches are filled from the converged T1 and are recorded at the next whole
        // hour or after the loop ends.
        Parallel.ForEach(ListElements, x => x.CollectResults(Results.Temperature.Cache, Results.Maturity.Cache, Results.Strength.Cache, T1));

        Results.Mesh.CalcCachedResultsTemp(Results.Maturity.Cache, Results.Strength.Cache);

        ListReqCtrl.ForEach(x => x.Check(((TimeHourDouble)timenext).Hours));

        // The progress fraction is elapsed hours divided by total hours.
        ReportProgress(((TimeHourDouble)timenext).Hours / thSim.Hours, String.Format(Xlator.X("t={0:F2}(h) (ie={1:F8} ic={2})"), ((TimeHourDouble)timenext).Hours, IterError, countIter));
        if (CheckIfCanceld()) return;

        timecur = timenext;
      }

      #endregion

      ListReqCtrl.ForEach(x => x.FireEvent());
      ListReqCtrl.RemoveAll(x => x.CanDelete());
      ListReqCtrl.ForEach(x=>x.SupervisionEnd());

      // The last state is recorded even when timecur is not a whole hour.
      Results.Temperature.AddCacheToRes((float)((TimeHourDouble)timecur).Hours);
      Results.Maturity.AddCacheToRes((float)((TimeHourDouble)timecur).Hours);
      Results.Strength.AddCacheToRes((float)((TimeHourDouble)timecur).Hours);
      Parallel.ForEach(ListElements, x => x.CollectEarlyFreezing(Results.EarlyFreezing.Data));
      Parallel.ForEach(ListElements, x => x.CollectTMaxExceeded(Results.TMaxExceeded.Data));

      #region Resultat till band

      // Each geometric block boundary with a non-null result entry gets temperature and wind
      // curves from its mapped boundary condition; if no condition is mapped, it gets results
      // without curves.
      foreach (SGBlock seqBlockSeg in Geo.Blocks)
      {
        foreach (SGBlockBound seqC in seqBlockSeg.BoundSegments)
        {
          if (Results.BlockBoundMapping.ContainsKey(seqC))
          {
            RSBlocklBoundEnv descrBFbew = Results.BlockBoundMapping[seqC];
            if (descrBFbew != null)
            {
              if (!BlockBoundHandlingMapping.ContainsKey(Descr.BlockMapping[seqBlockSeg].BoundMapping[seqC]))
              {
                descrBFbew.SetResults();
              }
              else
              {
                HCBoundCond a1 = BlockBoundHandlingMapping[Descr.BlockMapping[seqBlockSeg].BoundMapping[seqC]];
                descrBFbew.SetResultsTW(a1.ResTempCurve, a1.ResWindCurve);
              }
            }
          }
        }
      }
      #endregion
      ReportProgress(1, Xlator.X("Uppdaterar diagramdata..."));
      Results.SetHeatSimValid();
    }

    #region Misc

    void ReportProgress(double done, string text)
    {
      // The percent argument is always 0; the real fraction travels inside GCProgressReport.
      if (BkgWorker != null) BkgWorker.ReportProgress(0, new GCProgressReport(done, text));
    }

    bool CheckIfCanceld()
    {
      // On cancellation, the heat simulation results are marked invalid and Cancel is set; callers
      // return at once.
      if ((BkgWorker != null) && BkgWorker.CancellationPending)
      {
        Results.InvalidateHeatSim(false);
        WorkEvArgs.Cancel = true;
        return true;
      }
      return false;
    }

    #endregion
  }
}

/*
 * Base object for a heat and moisture computation. It holds the geometry, casting description,
 * mesh and results a run works on, plus dictionaries that map geometry and description objects to
 * their computation counterparts, and lists of conditions, requirement controls, cables and holes.
 * The constructor creates all of these empty. RunComp here only records the background worker and
 * its event arguments, and derived classes can override it. ReportProgress and CheckIfCanceld
 * depend on those stored references, so RunComp must have run for progress or cancellation to take
 * effect. Objects such as HMCHoleBoundary read the mappings when they are built, so the mappings
 * must be filled before those objects are created.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.StructureGeometry;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.Mesh;
using TELVINO.ConTeSt.GeneralComputation;
using TELVINO.ConTeSt.Results;

namespace TELVINO.ConTeSt.HeatMoistComputation
{
  public class HMCHeatMoistComp : IComputation
  {
    public SGGeometry Geo { get; private set; }
    public CDCastingDescription Descr { get; private set; }
    public MHMesh Mesh { get; private set; }
    public RSResults Results { get; private set; }
    public DateTime StartTime { get; private set; }
    public double SimTimeDays { get; private set; }

    protected TimeHourDouble thSim;

    protected BackgroundWorker BkgWorker;
    protected DoWorkEventArgs WorkEvArgs;

    internal List<HMCAbsCond> ListAbsCond { get; private set; }
    internal List<HMCAbsReqCtrl> ListReqCtrl { get; private set; }
    internal List<HMCCable> ListCables { get; private set; }
    internal List<HMCHoleBoundary> ListHoles { get; private set; }


    /// <summary>
    /// Map geo boundary >> computation boundary
    /// </summary>
    internal Dictionary<SGBoundary, HMCBoundary> BoundaryMapping { get; private set; }

    /// <summary>
    /// Map geo block >> computation block
    /// </summary>
    internal Dictionary<SGBlock, HMCBlock> BlockMapping { get; private set; }

    /// <summary>
    /// One for each CDBlockBound
    /// </summary>
    internal Dictionary<CDBlockBound, HMCBoundCond> BlockBoundHandlingMapping { get; private set; }


    /// <summary>
    /// One for each SGCableSeq
    /// </summary>
    internal Dictionary<SGCableSeq, HMCCableCond> CableSeqHandlingMapping { get; private set; }

    /// <summary>
    /// One for each SGHoleSeq
    /// </summary>
    internal Dictionary<SGHoleSeq, HMCBoundCond> HoleSeqHandlingMapping { get; private set; }


    /// <summary>
    /// Constructor
    /// </summary>
    public HMCHeatMoistComp(SGGeometry geo,
                             CDCastingDescription cd,
                             MHMesh mesh,
                             double simtime,
                             DateTime starttime,
                             RSResults res)
    {
      SimTimeDays = simtime;
      StartTime = starttime;

      TELVINOReleaseCheck.Control();

      this.Geo = geo;
      this.Descr = cd;
      this.Mesh = mesh;
      this.Results = res;

      // Converts days to hours, so a simtime of 28 gives 672.
      this.thSim = (TimeHourDouble)simtime * 24;

      BlockBoundHandlingMapping = new Dictionary<CDBlockBound, HMCBoundCond>();
      CableSeqHandlingMapping = new Dictionary<SGCableSeq, HMCCableCond>();
      HoleSeqHandlingMapping = new Dictionary<SGHoleSeq, HMCBoundCond>();

      this.BoundaryMapping = new Dictionary<SGBoundary, HMCBoundary>();
      this.BlockMapping = new Dictionary<SGBlock, HMCBlock>();
      ListAbsCond = new List<HMCAbsCond>();
      ListReqCtrl = new List<HMCAbsReqCtrl>();
      ListCables = new List<HMCCable>();
      ListHoles = new List<HMCHoleBoundary>();
    }



    /// <summary>
    /// Without a worker, ReportProgress and CheckIfCanceld do nothing. An override that never
    /// reaches this code leaves BkgWorker null.
    /// </summary>
    public virtual void RunComp(BackgroundWorker bgw = null, DoWorkEventArgs wea = null)
    {
      BkgWorker = bgw;
      WorkEvArgs = wea;
    }


    public string Title => Xlator.X("Beräkning av fukt och värme");


    // -------------------------------------------------------------------------


    protected void ReportProgress(double done, string text)
    {
      // The percentage argument is always 0. The completed fraction travels in the
      // GCProgressReport instead.
      if (BkgWorker != null)
      {
        BkgWorker.ReportProgress(0, new GCProgressReport(done, text));
      }
    }

    /// <summary>
    /// When cancellation is pending, this invalidates the heat simulation results and marks the
    /// work as cancelled. A worker passed to RunComp without event arguments makes the Cancel
    /// assignment throw NullReferenceException.
    /// </summary>
    protected bool CheckIfCanceld()
    {
      if (BkgWorker != null && BkgWorker.CancellationPending)
      {
        Results.InvalidateHeatSim(false);
        WorkEvArgs.Cancel = true;
        return true;
      }
      return false;
    }

  }
}

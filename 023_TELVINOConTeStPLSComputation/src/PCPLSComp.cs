/*
 * Computes stress and strain over time for the mesh blocks flagged IsPLS, from the casting
 * description, geometry and already computed temperature, maturity and strength results. RunComp
 * stores the optional background worker and calls RunSimComp, but only when the results say a
 * simulation is needed. RunSimComp rebuilds the block and element lists through SetupStructure and
 * then steps time from zero up to the simulation length. Each step updates element state, restacks
 * the LH blocks, and iterates a global axial strain and two curvature increments until the
 * per-element DSigma values settle. It then writes element results into fresh caches and copies
 * them into the stored results at a thinning interval.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.ComponentModel;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.StructureGeometry;
using TELVINO.ConTeSt.Mesh;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.GeneralComputation;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.PLSComputation {

    /******************************************************************************************/
    /******************************************************************************************/
    public class PCPLSComp : IComputation {

        public SGGeometry Geo { get; private set; }
        public CDCastingDescription Descr { get; private set; }
        public MHMesh Mesh { get; private set; }
        public RSResults Results { get; private set; }
        /// <summary>
        /// One PCBlock per PLS mesh block, in mesh order; recreated empty by RunSimComp before
        /// SetupStructure fills it.
        /// </summary>
        internal List<PCBlock> ListBlocks { get; private set; }
        /// <summary>
        /// Subset of ListBlocks whose inner load is LH based, sorted by CompareLHBlocks; this order
        /// decides which block sits lowest when levels are stacked each step.
        /// </summary>
        internal List<PCBlock> ListLHBlocks { get; private set; }
        /// <summary>
        /// Every block's elements concatenated in block order; index i here is the same index i
        /// used in the creep0 and creep1 vectors.
        /// </summary>
        internal List<PCElement> ListElements { get; private set; }
        
        /// <summary>
        /// Controls that are fired, pruned with CanDelete and checked at t1 hours on each step,
        /// then ended after the time loop.
        /// </summary>
        internal List<GCAbsReqCtrl> ListReqCtrl { get; private set; }
       

        /// <summary>
        /// Maps a geometry block to its PCBlock; filled before SetUp and Connect run on the blocks.
        /// </summary>
        internal Dictionary<SGBlock, PCBlock> BlockMapping { get; private set; }
 
        /// <summary>
        /// Convergence threshold on the largest DSigma change between iterations; the progress text
        /// shows it divided by 1e6.
        /// </summary>
        private readonly double MaxIterError = 1e3;
        /// <summary>
        /// Iteration cap per time step; the step moves on after six iterations even if the error is
        /// still above MaxIterError.
        /// </summary>
        private readonly int    MaxIterCount = 6;
        /// <summary>
        /// Total simulated time in hours.
        /// </summary>
        private TimeHourDouble  thSim;

        private BackgroundWorker BkgWorker;
        private DoWorkEventArgs  WorkEvArgs;
 

        /// <summary>
        /// Only stores inputs; the block and element structure is built later, in RunSimComp.
        /// </summary>
        public PCPLSComp(SGGeometry geo, CDCastingDescription cd, MHMesh mesh, double simtime, RSResults res) {
            TELVINOReleaseCheck.Control();
            Geo            = geo;
            Descr          = cd;
            Mesh           = mesh;
            Results        = res;
            // simtime is multiplied by 24, so 2.5 gives 60 hours.
            thSim          = (TimeHourDouble)simtime * 24.0;

        }

        /******************************************************************************************/
        public void RunComp(BackgroundWorker bgw = null, DoWorkEventArgs wea = null) {
            BkgWorker  = bgw;
            WorkEvArgs = wea;
        
            // With the flag false, nothing is computed and the existing results are left as they
            // are.
            if (Results.PLSSimulationNeeded) RunSimComp();
        }


        /******************************************************************************************/
        public string Title {
            get { return Xlator.X("Beräkning av spänning"); }
        }

        /******************************************************************************************/
        /******************************************************************************************/
        private static int CompareLHBlocks(PCBlock b1, PCBlock b2) {
            // Orders by StartTime. Ties are broken by the switch time when the block switches from
            // LH to constant load; otherwise 1e30 is used, so blocks that never switch sort last.
            // Example: both start at 0 and one switches at 48 h, so that one comes first.
            if (b1.StartTime < b2.StartTime)
                return -1;
            else if (b1.StartTime > b2.StartTime)
                return 1;
            else {
                var t1 = b1.CBlock.Stress.InnerLoad.SwitchFromLHToConst ? b1.CBlock.Stress.InnerLoad.SwitchTime.RelTotalHours : 1e30; //Högt värde om ossäker ändå
                var t2 = b2.CBlock.Stress.InnerLoad.SwitchFromLHToConst ? b2.CBlock.Stress.InnerLoad.SwitchTime.RelTotalHours : 1e30; //Högt värde om ossäker ändå
                if (t1 < t2)
                    return -1;
                else if (t1 > t2)
                    return 1;
                else {
                    return 0;
                }
            }
        }

        /******************************************************************************************/
        public void SetupStructure() {
            // Each geometry block here must be a key in Descr.BlockMapping, otherwise the
            // dictionary lookup throws.
            var vmb = new List<MHMBlock>(Mesh.ListBlocks.Where(x => x.IsPLS));
            vmb.ForEach(x => ListBlocks.Add(new PCBlock(x, Descr.BlockMapping[x.GeoBlock], this)));
            // The mapping is filled before SetUp and Connect run, and elements are gathered and
            // initialised only after every block has connected.
            ListBlocks.ForEach(x => BlockMapping[x.MBlock.GeoBlock] = x);
            ListBlocks.ForEach(x => x.SetUp());
            ListBlocks.ForEach(x => x.Connect());
            ListBlocks.ForEach(x => x.ListElements.ForEach(y => ListElements.Add(y)));
            ListElements.ForEach(x => x.InitValues());
            ListLHBlocks = new List<PCBlock>();
            ListLHBlocks.AddRange(ListBlocks.Where(x => x.InnerLoad.IsLHBased));
            // Sorted once; the order is reused in every time step.
            ListLHBlocks.Sort(CompareLHBlocks);
        }


        /******************************************************************************************/
        /******************************************************************************************/
        public void RunSimComp() {

            // Progress reporting and cancellation are no-ops when RunComp got no worker.
            ReportProgress(0.0, Xlator.X("Initialiserar beräkning..."));

            //Element and node numbering from 0

            ListBlocks    = new List<PCBlock>();
            // Fresh collections on every run, so a repeated run does not add blocks or elements
            // twice.
            ListElements  = new List<PCElement>();
            BlockMapping  = new Dictionary<SGBlock, PCBlock>();
            ListReqCtrl   = new List<GCAbsReqCtrl>();

            SetupStructure();

            //Creep strains as vectors
            int numEl = Mesh.NumPLSElements;
            // Despite the name, these hold the per-element DSigma of the current (creep1) and
            // previous (creep0) iteration, and serve as the convergence check.
            double[] creep0 = new double[numEl];
            double[] creep1 = new double[numEl];
            Matrix.SetV(creep0, 0.0, numEl);
            Matrix.SetV(creep1, 0.0, numEl);

            //synken, istället för cgulx på sidan 87
            double XAve = 0.0;
            // Weighted centroid, recomputed in every iteration and passed to the elements.
            double YAve = 0.0;

            GCTimeCtrl TimeCtrl = new GCTimeCtrl(GCTimeCtrl.InitTypeDef.InitPLS);
            // Results are initialised before any cache is created or filled.
            Results.InitPLSRes();

            // New caches must exist before SetupFirstResults writes the starting values into them.
            Results.Stress.NewCache();
            Results.StressRatio.NewCache();
            Results.Strain.NewCache();
            Results.StrainRatio.NewCache();
            Results.TensileStrength.NewCache();
            Results.EffectiveEmodulus.NewCache();

            ListElements.ForEach(x => x.SetupFirstResults(
                Results.Stress.Cache,
                Results.StressRatio.Cache,
                Results.Strain.Cache, 
                Results.StrainRatio.Cache,  
                Results.TensileStrength.Cache, 
                Results.EffectiveEmodulus.Cache));

            TimeLong t0, t1; // t1(nytt) = t0(gammalt)

            // Both times start at zero; t1 is set from GetNextStep at the top of each step.
            t0 = (TimeLong)0; t1 = t0;
            TimeLong d_t = t1 - t0;

            //First time through at first time
            bool First = true;
            // A negative time marks that nothing has been written yet, which forces the first
            // write.
            TimeLong OldResTime = (TimeLong)(-1L);

            // Time at which casting was last switched on; the write interval grows with the time
            // elapsed since then.
            TimeLong TcasOld = (TimeLong)0L;

            // Over all times
            while (t0 < (TimeLong)(TimeSecondDouble)thSim)
            {
                // Cancellation marks the PLS results invalid and returns without the final writes.
                if (CheckIfCanceld()) return;
                ListReqCtrl.ForEach(x => x.FireEvent());
                ListReqCtrl.RemoveAll(x => x.CanDelete());

                // ######################## Start of timestep module 1 ########################

                if (First) {
                    // First is true on the first step and again whenever an element reports
                    // WillWakeupNext, which switches casting back on.
                    TimeCtrl.SetCastingOn();
                    TcasOld = t0;
                }
                else
                    TimeCtrl.SetCastingOff();

                //Time step and new t1 depending on cast period, phase changes etc
                t1 = t0 + TimeCtrl.GetNextStep(t0);

                // Source caches are positioned at t1 so the element updates below read values for
                // the end of the step.
                Results.Temperature.SetCacheToTimePoint((float)((TimeHourDouble)t1).Hours);
                Results.Maturity.SetCacheToTimePoint((float)((TimeHourDouble)t1).Hours);
                Results.Strength.SetCacheToTimePoint((float)((TimeHourDouble)t1).Hours);

                // Not used again in the loop.
                d_t = t1 - t0;
 
                //Fix material and loads (thermal and LH load) from last t0 to new t1
                Parallel.ForEach(ListElements, x => x.TimeStepPreUpdateState((TimeHourDouble)t0, (TimeHourDouble)t1));

                //Fix LH geometries / levels for time t1. Returns true if there are any LH blocks 
                var levelmoved = ListBlocks.Select(x => x.InnerLoad.SetCurTime(((TimeHourDouble)t1).Hours)).ToList().Any(x => x);

                // Levels are recomputed only on the first step or when some block's LH level moved
                // at t1.
                if (First || levelmoved) {

                    //Sum height and width (max width) for all active blocks
                    double totheight = 0.0;
                    double maxwidth  = 0.0;
                    // Example: active blocks of height 2 and 3 with widths 4 and 6 give a total
                    // height of 5 and a width of 6.
                    foreach (var mb in ListLHBlocks) {
                        if (mb.IsLHBasedActive()) {
                            totheight += mb.InnerLoad.LocalHeight;
                            if (maxwidth < mb.InnerLoad.LocalWidth)
                                maxwidth = mb.InnerLoad.LocalWidth;
                        }
                    }

                    //Adjust levels and effective height for all LH active blocks
                    double lowery = 0.0; ;
                    // Stacks active blocks in sorted order; in that example the first starts at 0
                    // and the second at 2.
                    foreach (var mb in ListLHBlocks) {
                        if (mb.IsLHBasedActive()) {
                            //Effective block height is fraction of total height according to fraction of block height           
                            mb.InnerLoad.SetCurGeo(lowery, totheight, maxwidth);
                            lowery += mb.InnerLoad.LocalHeight;
                        }
                    }
                }

                // ######################## End of timestep module 1 ########################

                //Creepstrains of previous timestep at new level t1 
                Matrix.CopyV(creep0, creep1, numEl);

                
                //Time for writing temporal results to cache memory
                if (((OldResTime.Seconds < 0) ||
                     (First) ||
                    (((t0 - OldResTime).Seconds / 3600.0 >= 1.0      && (t0 - TcasOld).Seconds / 3600.0 < 1.0*7*24.0)  ||
                     ((t0 - OldResTime).Seconds / 3600.0 >= 2.0      && (t0 - TcasOld).Seconds / 3600.0 < 2.0*7*24.0)  ||
                     ((t0 - OldResTime).Seconds / 3600.0 >= 4.0)))) {

                    // A write happens when nothing has been written yet, on a First step, or when
                    // the time since the last write is at least 1 h within the first week after
                    // casting, 2 h within two weeks, or 4 h at any time. Example: 200 h after
                    // casting with the last write 1.5 h ago, no rule matches and nothing is
                    // written.
                    OldResTime = t0;
                    Results.Stress.AddCacheToRes((float)((TimeHourDouble)t0).Hours);
                    Results.StressRatio.AddCacheToRes((float)((TimeHourDouble)t0).Hours);
                    Results.Strain.AddCacheToRes((float)((TimeHourDouble)t0).Hours);
                    Results.StrainRatio.AddCacheToRes((float)((TimeHourDouble)t0).Hours);
                    Results.TensileStrength.AddCacheToRes((float)((TimeHourDouble)t0).Hours);
                    Results.EffectiveEmodulus.AddCacheToRes((float)((TimeHourDouble)t0).Hours);
                }

                //First iteration: Update state (calculate new stress/strain, stiff matrix etc) start new iterations for old content 
                Parallel.ForEach(ListElements, x => x.TimeStepCalcStart());

                // Counts iterations within the step; reported in the progress text.
                int IterCount = 0;

                // Convergensloop, iterera till differensen blir tillräckligt liten i stress
                bool DoMoreIter = true;
                // The first iteration forces error to MaxValue, so every step runs at least two
                // iterations unless the cap is lower.
                double error = double.MaxValue;
                //Start at the beginning of every time step: New iterations
                while (DoMoreIter) {

                    IterCount++;

                    // Checked inside the iteration loop too, so a long step can still be
                    // cancelled.
                    if (CheckIfCanceld()) return;

                    //But prepare for new iterations anyway (prepostupdatestate at next step set this)
                    Parallel.ForEach(ListElements, x => x.IterCalcStart());
                   
                    // Sums run sequentially because they accumulate into captured locals; a
                    // parallel loop would race on them.
                    double GEAtot = 0.0;     //GammaE1xE0xA1/F1
                    double sumgeax = 0.0;
                    double sumgeay = 0.0;
                    ListElements.ForEach(x => GEAtot  += x.GammaEA);
                    ListElements.ForEach(x => sumgeax += x.GammaEAx);
                    ListElements.ForEach(x => sumgeay += x.GammaEAy);
                    // Example: GammaEAx summing to 12 over a GammaEA total of 4 gives an XAve of
                    // 3.
                    XAve = sumgeax / GEAtot; 
                    YAve = sumgeay / GEAtot;

                    //setcentreline is also method of reinf.             
                    Parallel.ForEach(ListElements, x => x.IterSetNewCenterLine(XAve, YAve)); 

                    //Integrate displ, rotax , rotay and N,Mx,My
                    double DN0 = 0.0;
                    // Sums of the element contributions used on the right-hand side of the solve
                    // below.
                    double DMx0 = 0.0;
                    double DMy0 = 0.0;
                    ListElements.ForEach(x => DN0 += x.DN0);
                    ListElements.ForEach(x => DMx0 += x.DMx0);
                    ListElements.ForEach(x => DMy0 += x.DMy0);

                    //integrate Gammax, Gammay
                    double GEIAtotx = 0.0;      //Gamma3xE1xI*2, inom blocket axiellt i nn-riktning
                    // Entries of the 2x2 system for the two curvature increments; det below is its
                    // determinant.
                    double GEIAtoty = 0.0; ;    //Gamma3xE1xI*1
                    double GEIAtotxy = 0.0;     //Gamma3xE1xI*3
                    ListElements.ForEach(x => GEIAtotx  += x.GEIAx);
                    ListElements.ForEach(x => GEIAtoty  += x.GEIAy);
                    ListElements.ForEach(x => GEIAtotxy += x.GEIAxy);

                    //And solve the equations for the increments of 
                    // eps0 and kappa, see Relation 52 and A.3
                    double det = GEIAtotx * GEIAtoty - GEIAtotxy * GEIAtotxy;
                    double deps;
                    double dkappax, dkappay;
                    // With zero total GammaEA or a singular system, all increments are zero for
                    // this iteration.
                    if ((GEAtot == 0.0) || (det == 0.0)) {
                        deps = 0.0;
                        dkappax = 0.0;
                        dkappay = 0.0;
                    } else {
                       //GammaE0xA0/F0 eller GammaE0xA0/F0delta
                       deps = -(1.0 - Descr.RestraintPLS.Translation.ResultingFactor) * DN0 / GEAtot; 

                        //(GammaE0xI0xF0delta*2*DM0y eller GammaE0xI0xF0delta*1*DM0x)
                        double ny = 
                          -(1.0 - Descr.RestraintPLS.RotationVert.ResultingFactor) * DMx0 * GEIAtoty + 
                            GEIAtotxy * (1.0 - Descr.RestraintPLS.RotationHorz.ResultingFactor) * DMy0;

                        // Each moment term is scaled by one minus its restraint factor, so full
                        // restraint (factor 1) removes that term. Likewise deps: factor 0.25, DN0
                        // 8 and GEAtot 2 give -0.75*8/2 = -3.
                        double nx =
                          -GEIAtotx * (1.0 - Descr.RestraintPLS.RotationHorz.ResultingFactor) * DMy0 + 
                            (1.0 - Descr.RestraintPLS.RotationVert.ResultingFactor) * DMx0 * GEIAtotxy;

                        // Cramer's rule for the 2x2 system.
                        dkappax = ny / det;
                        dkappay = nx / det;
                    }

                    //Calculates new strain for each element (prelimary results)
                    //Use new center line and new kappa and deps for all elements
                    Parallel.ForEach(ListElements, x => x.IterCalcPrelResults(deps, dkappax, dkappay, XAve, YAve)); 

                    //Store stress diff between iterations (= new stress in first iteration)
                    for (int i = 0; i < numEl; i++)
                        creep1[i] = ListElements[i].DSigma;

                    //Compare old and new stress from last iteration
                    if (IterCount < 2)
                        error = double.MaxValue;
                    else
                        error = Matrix.DiffNormMax(creep0, creep1, numEl);

                    //Store old from this iteration
                    Matrix.CopyV(creep0, creep1, numEl);

                    //Until error is small enough
                    DoMoreIter = ((error > MaxIterError) && (IterCount < MaxIterCount));

                } //Convergence loop

                //Update averages
                Parallel.ForEach(ListElements, x => x.SetTimestepResult()); //Set from mintemp to endtemp 
                // This decides whether the next step starts with casting switched on again.
                First = ListElements.Any(x => x.WillWakeupNext);

                //Old state from t0 to t1
                Parallel.ForEach(ListElements, x => x.TimeStepPostUpdateState()); 

                // Fresh caches for this step's results; they are copied into the stored results
                // only when a later step passes the write rule, or after the loop.
                Results.Stress.NewCache();
                Results.StressRatio.NewCache();
                Results.Strain.NewCache();
                Results.StrainRatio.NewCache();
                Results.TensileStrength.NewCache();
                Results.EffectiveEmodulus.NewCache();

                // Block averages are computed before the elements copy their results into the
                // caches.
                Parallel.ForEach(ListBlocks, x => x.AverageResults());

                Parallel.ForEach(ListElements, x => x.CollectResults(
                   Results.Stress.Cache,
                   Results.StressRatio.Cache,
                    Results.Strain.Cache,
                    Results.StrainRatio.Cache,
                    Results.TensileStrength.Cache,
                    Results.EffectiveEmodulus.Cache)); // lagrar för plottning ej i cacheminne, artificial age

                // Mesh cached results are derived from the stress and strain ratio caches filled
                // just above.
                Results.Mesh.CalcCachedResultsPLS(Results.StressRatio.Cache, Results.StrainRatio.Cache);

                ListReqCtrl.ForEach(x => x.Check(((TimeHourDouble)t1).Hours));

                // Fraction done is t1 over the total hours; the error is shown divided by 1e6
                // together with the iteration count.
                ReportProgress(((TimeHourDouble)t1).Hours / thSim.Hours, string.Format(Xlator.X("t={0:F2}(h) (ie={1:F8} ic={2})"), ((TimeHourDouble)t1).Hours, error / 1e6, IterCount));

                if (CheckIfCanceld()) return;

                // The end of this step becomes the start of the next; the loop ends once t0
                // reaches thSim.
                t0 = t1;

            } // time loop

            // A final fire and prune of the controls, then each is told that supervision has
            // ended.
            ListReqCtrl.ForEach(x => x.FireEvent());
            ListReqCtrl.RemoveAll(x => x.CanDelete());
            ListReqCtrl.ForEach(x => x.SupervisionEnd()); 



            //Last results
            Results.Stress.AddCacheToRes((float)((TimeHourDouble)t0).Hours);
            // The last step's caches are always written at the final t0, whatever the thinning
            // rule said.
            Results.StressRatio.AddCacheToRes((float)((TimeHourDouble)t0).Hours);
            Results.Strain.AddCacheToRes((float)((TimeHourDouble)t0).Hours);
            Results.StrainRatio.AddCacheToRes((float)((TimeHourDouble)t0).Hours);
            Results.TensileStrength.AddCacheToRes((float)((TimeHourDouble)t0).Hours);
            Results.EffectiveEmodulus.AddCacheToRes((float)((TimeHourDouble)t0).Hours);
            // Each element writes its crack safety state into the shared data.
            Parallel.ForEach(ListElements, x => x.CollectCrackSafetyFailed(Results.CrackSafetyFailed.Data));

            ReportProgress(1.0, Xlator.X("Uppdaterar diagramdata..."));

            // Set only when the loop ran to the end; every cancel path returns before this.
            Results.SetPLSSimValid();
        }

        /// <summary>
        /// The percent argument is always 0; the real fraction and text travel in the
        /// GCProgressReport.
        /// </summary>
        void ReportProgress(double done, string text) {
            if (BkgWorker != null)
                BkgWorker.ReportProgress(0, new GCProgressReport(done, text));
        }

        /// <summary>
        /// Invalidates the PLS results and sets Cancel on the event args; WorkEvArgs is used
        /// without a null check whenever a worker was given.
        /// </summary>
        private bool CheckIfCanceld() {
            if (BkgWorker != null) {
                if (BkgWorker.CancellationPending) {
                    Results.InvalidatePLSSim(false);
                    WorkEvArgs.Cancel = true;
                    return true;
                }
            }
            return false;
        }
    }
}

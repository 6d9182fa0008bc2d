/*
 * Runs a one-dimensional coupled heat and moisture simulation over a stack of blocks, and can also
 * process measurement channels. SetupStructure wraps the mesh boundaries and blocks, sorts the
 * blocks by lowest Y, and numbers the nodes of the 1D elements. RunSimComp calls SetupStructure
 * and then steps through time. Each step it updates block states, picks a step length, solves a
 * tridiagonal temperature system, then solves a vapour-content system that depends on the new
 * temperatures. It then updates element states, mirrors the 1D solution onto the 2D element
 * proxies and stores results on a thinning schedule. After the loop it finalises the result series
 * and copies boundary-condition curves into the result environment.
 */
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.GeneralComputation;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Mesh;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.StructureGeometry;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;

namespace TELVINO.ConTeSt.HeatMoistComputation
{
    public class HMCHeatMoistComp1D : HMCHeatMoistComp
    {
        /// <summary>
        /// Settings for the two fixed-point loops in RunSimComp. Each IterError value is compared
        /// with Matrix.DiffNormSquare of two successive solutions, and each IterCount value caps
        /// the number of passes.
        /// </summary>
        readonly double MaxCGMErrorT = 0.001D;
        readonly double MaxIterErrorT = 0.002D; 
        readonly int MaxIterCountT = 10;
        /// <summary>
        /// The moisture loop is stricter than the thermal one: a 1e-5 tolerance and up to 30
        /// passes, against 0.002 and 10 for temperature.
        /// </summary>
        readonly double MaxCGMErrorV = 0.001D; 
        readonly double MaxIterErrorV = 0.00001D; 
        readonly int MaxIterCountV = 30;

        /// <summary>
        /// Number of temperature nodes, set by SetupStructure to the number of 1D elements plus
        /// one.
        /// </summary>
        int Dim;
        /// <summary>
        /// Number of moisture nodes, set by SetupStructure from the moist elements only.
        /// </summary>
        int DimME;

        /// <summary>
        /// These lists are filled by SetupStructure and must be non-null first; RunSimComp replaces
        /// them with new empty lists before every setup.
        /// </summary>
        internal List<HMCBlock2DProxy> ListBlocks { get; private set; }
        internal List<HMCBoundary> ListBoundaries { get; private set; }
        internal List<HMCElement2DProxy> ListElements { get; private set; }
        internal List<HMCElement1D> ListElements1D { get; private set; }

        public HMCHeatMoistComp1D(SGGeometry geo, CDCastingDescription cd, MHMesh mesh, double simtime, DateTime starttime, RSResults res) : base(geo, cd, mesh, simtime, starttime, res)
        {
        }

        /// <summary>
        /// Runs the simulation and measurement processing only when the results report them as
        /// needed. Each part marks its own result set valid when it finishes.
        /// </summary>
        public override void RunComp(BackgroundWorker bgw = null, DoWorkEventArgs wea = null)
        {            
            base.RunComp(bgw, wea);

            if (Results.HeatSimulationNeeded)
                RunSimComp();

            if (Results.HeatMeasurementProcessingNeeded)
            {
                ReportProgress(0.0D, Xlator.X("Behandlar mätdata..."));
                HMCMeasurementProcessing.UpdateChannel(Results.ListChannels);
                ReportProgress(1.0D, Xlator.X("Uppdaterar diagramdata..."));
                Results.SetHeatMeasurementValid();
            }
        }

        /// <summary>
        /// Order matters here: both boundary and block mappings are filled before the blocks run
        /// SetUp and Connect, and the 2D element proxies are gathered only after Connect.
        /// </summary>
        public void SetupStructure()
        {
            Mesh.ListBoundaries.ForEach(x => ListBoundaries.Add(new HMCBoundary(x, this)));
            ListBoundaries.ForEach(x => BoundaryMapping[x.MBoundary.GeoBoundary] = x);
            Mesh.ListBlocks.ForEach(x => ListBlocks.Add(new HMCBlock2DProxy(x, Descr.BlockMapping[x.GeoBlock], this)));
            ListBlocks.ForEach(x => BlockMapping[x.MBlock.GeoBlock] = x);
            ListBlocks.ForEach(x => x.SetUp());
            ListBlocks.ForEach(x => x.Connect(Mesh.NumNonMENodes));
            ListBlocks.ForEach(x => x.ListElements.ForEach(y => ListElements.Add((HMCElement2DProxy)y)));
            ListElements.ForEach(x => x.InitValues());

            // Sorting by MinY fixes the order in which the blocks' 1D elements are concatenated,
            // so ElementID and node numbers increase with MinY.
            ListBlocks.Sort(new Comparison<HMCBlock2DProxy>((x, y) => x.MinY.CompareTo(y.MinY)));
            ListBlocks.ForEach(x => x.ListElements1D.ForEach(y => ListElements1D.Add(y)));
            int elid = 0;
            ListElements1D.ForEach(x => x.ElementID = elid++);

            // Consecutive elements share a node. For example, three elements get node pairs (0,1),
            // (1,2) and (2,3); Dim is 3 after the loop and 4 after the increment.
            Dim = 0;
            ListElements1D.ForEach(x =>
            {
                x.NodeNr[0] = Dim++;
                x.NodeNr[1] = Dim;
            });
            Dim++;
            // Only moist elements advance the moisture numbering. For example, elements moist,
            // dry, moist get pairs (0,1), none and (1,2), giving DimME 3. With no moist element,
            // DimME is 1.
            DimME = 0;
            ListElements1D.ForEach(x =>
            {
                if (x.IsMoist)
                {
                    x.NodeNrME[0] = DimME++; 
                    x.NodeNrME[1] = DimME;
                }
            });
            DimME++;
        }

        /// <summary>
        /// The structure is rebuilt from empty lists on each call, so results are computed from
        /// scratch.
        /// </summary>
        public void RunSimComp()
        {
            ReportProgress(0.0D, Xlator.X("Initialiserar beräkning..."));
            ListBoundaries = new List<HMCBoundary>();
            ListBlocks = new List<HMCBlock2DProxy>();
            ListElements = new List<HMCElement2DProxy>();
            ListElements1D = new List<HMCElement1D>();

            GCTimeCtrlEuler TimeCtrl = new GCTimeCtrlEuler();

            // Registers one Euler sequence spanning twice the simulated time in seconds, so it
            // covers the whole loop.
            TimeCtrl.AddSeqEuler(thSim.Hours * 3600D * 2.0D, 0.1D, 14400.0D);

            SetupStructure();            

            // zct and zcv count the leading temperature and moisture nodes that currently have a
            // contribution. Every reset, copy and solve below works only on those first entries.
            // zcv stays 0 until a moisture field wakes or saturation is adjusted, and while it is
            // 0 the moisture iteration is skipped.
            int zct = 0;
            int zcv = 0;
            int Counter = 0;

            // Matrices for moist transport
            double[] VMMDiag0 = new double[DimME];
            // Off-diagonal arrays are one shorter than their diagonals, as for any tridiagonal
            // system.
            double[] VMMSubDiag0 = new double[DimME - 1];
            double[] VMMDiag1 = new double[DimME];
            double[] VMMSubDiagUp = new double[DimME - 1];

            // Matrices for thermal transport
            double[] TMMDiag0 = new double[Dim];
            double[] TMMSubDiag0 = new double[Dim - 1];

            // RST is assembled once per step. RSIT is a fresh copy of it on each thermal pass, to
            // which BuildTQ adds the terms that depend on the current T1.
            double[] RST = new double[Dim];
            double[] RSIT = new double[Dim];

            // Vectors for thermal transport
            double[] T0 = new double[Dim];
            double[] ct = new double[Dim];
            double[] T1 = new double[Dim];

            // Vectors for moist transport
            double[] VC0 = new double[DimME];
            double[] VC1 = new double[DimME];
            double[] cv = new double[DimME];
            double[] RSV = new double[DimME];
            double[] RSIV = new double[DimME];

            // mmlockobj guards matrix assembly, start-value accumulation and the shared minimum
            // below. rslockobj guards right-hand-side assembly in the parallel element loops.
            object mmlockobj = new object();
            object rslockobj = new object();

            Results.InitHeatRes();
            Results.Temperature.NewCache();
            Results.Maturity.NewCache();
            Results.Strength.NewCache();
            Results.RelativeHumidity.NewCache();
            Results.VaporContent.NewCache();
            Results.VaporPressure.NewCache();
            Results.WaterEvap.NewCache();           
            Results.WaterNonEvap.NewCache();
            HMCTmpResults1D TmpResults1D = new HMCTmpResults1D();
            // xpos holds Count+1 node coordinates: the first element's X1, then each element's X2.
            // xwe holds two values per element filled by SetXWe.
            double[,] xwe = new double[ListElements1D.Count, 2];
            List<double> xpos = new List<double>();
            xpos.Add(ListElements1D[0].X1);
            ListElements1D.ForEach(e => xpos.Add(e.X2));
            ListElements1D.ForEach(e => e.SetXWe(xwe));
            TmpResults1D.Prepare(xpos, xwe, ListElements1D.Count, DimME);
            ListElements.ForEach(x => x.SetupFirstResults(Results.Temperature.Cache, Results.Maturity.Cache, Results.Strength.Cache, Results.RelativeHumidity.Cache, Results.VaporContent.Cache, Results.VaporPressure.Cache, Results.WaterEvap.Cache, Results.WaterNonEvap.Cache));

            // tl0 and tl1 are the start and end of the current step in seconds.
            double tl0 = 0.0D;
            double tl1 = tl0;

            // Times of the last stored thermal and moisture results. The value -1 forces a store
            // on the first step.
            double tle0 = -1.0D;
            double tlr0 = -1.0D;

            // Times of the last young-concrete wakeup (thermal) and of the last moisture wakeup or
            // saturation adjustment. These set how densely results are stored.
            double tloldchanget = 0.0D;
            double tloldchangev = 0.0D;

            double dt = tl1 - tl0;

            // Huvudloopen!
            while (tl0 < (thSim.Hours * 3600.0D))
            {
                if (CheckIfCanceld()) return;

                // Request controls fire first, and those that report CanDelete are dropped before
                // the step is computed.
                ListReqCtrl.ForEach(x => x.FireEvent());
                ListReqCtrl.RemoveAll(x => x.CanDelete());

                Parallel.ForEach(ListBlocks, x => x.UpdateStatePre(tl0));
                
                bool blockswakingup = ListBlocks.Any(x => x.StateT == HMCBlock.BlockStateType.WakingUp);
                // Only young-concrete wakeups restart the dense thermal storage schedule through
                // tloldchanget.
                bool blockswakingupme = ListBlocks.Any(x => x.StateT == HMCBlock.BlockStateType.WakingUp && x.IsYoungConcrete);
                if (blockswakingup)
                    ListBlocks.ForEach(x => x.ReconnectBoundariesAtWakeup());

                bool blockswakingupV = ListBlocks.Any(x => x.StateV == HMCBlock.BlockStateType.WakingUp);
                bool satadjusted = false;
                // ForEach rather than Any, so every block gets CheckAndAdjustSaturation even after
                // one has already reported an adjustment.
                ListBlocks.ForEach(b => { if (b.CheckAndAdjustSaturation()) satadjusted = true; });

                if (blockswakingup || satadjusted)
                    TimeCtrl.SetCastingOn();
                else
                    TimeCtrl.SetCastingOff();

                if (blockswakingupme) tloldchanget = tl0; //Ny gjutning
                if (blockswakingupV || satadjusted) tloldchangev = tl0; //Ny gjutning eller förändring i konstruktioner som ändrar mättnadsgrad

                Parallel.ForEach(ListAbsCond, x => x.SetTimeStart(tl0));

                // Påverkar variation i randvillkor konstruktionsmindningen?
                bool matrixpartschange = ListAbsCond.Any(x => x.MainMatrixPartsChanged);

                double mineuler = 1.0e30D; //Always check HYGRO
                if (blockswakingupV) 
                    mineuler = 1.0e31D; //To large aktivate separate loop
                                                         
                // Only positive GetCurEuler values count. The lock makes the compare-and-set
                // atomic across threads, and if no element qualifies, mineuler keeps its starting
                // sentinel.
                Parallel.ForEach<HMCElement1D>(ListElements1D, e =>
                {
                    double oe = e.GetCurEuler();

                    lock (mmlockobj)
                    {
                        if (oe > 0.0D && mineuler > oe)
                            mineuler = oe;
                    }
                });

                TimeCtrl.SetMinEulerCriteria(mineuler);
                double mintimetochange = 1.0e30D;
                double mintime = 1.0e30D;                
                bool mintimedueWakeup = false;
                // mintime and mintimedueWakeup are passed by reference and shared across all
                // conditions. mintimetochange keeps the earliest event reported. The wakeup flag
                // reaches GetNextStep only once zcv > 0.
                foreach (HMCAbsCond ac in ListAbsCond)
                {
                    if (ac.NextEvent(tl0, ref mintime, ref mintimedueWakeup))
                        if (mintime < mintimetochange) mintimetochange = mintime;
                }

                // mintimetochange stays at its 1e30 sentinel when no condition reports an event.
                // Below the threshold the event time is passed, otherwise null.
                if (mintimetochange < 1.0e25D)
                    tl1 = tl0 + TimeCtrl.GetNextStep(tl0, matrixpartschange, blockswakingupV, zcv > 0 ? mintimedueWakeup : false, mintimetochange);
                else
                    tl1 = tl0 + TimeCtrl.GetNextStep(tl0, matrixpartschange, blockswakingupV, zcv > 0 ? mintimedueWakeup : false, null);

                // dt is fixed for the rest of the step and is used by all assembly and update
                // calls.
                dt = tl1 - tl0;
                Parallel.ForEach(ListAbsCond, x => x.SetTimeStep(tl0,tl1));

                // UpdateHeatCond runs on every element, and Interlocked keeps the count correct
                // across the parallel threads.
                int updhccounter = 0;
                Parallel.ForEach(ListElements1D, x =>
                {
                    if (x.UpdateHeatCond())
                        Interlocked.Increment(ref updhccounter);
                });

                // Forcing a wakeup on the first step makes the start temperatures get assembled
                // and zct get set before the first solve.
                if (tl0 <= 0.0D) blockswakingup = true;
                if (blockswakingup || blockswakingupV)
                {
                    Parallel.ForEach(ListElements, x => x.UpdateStatePre(tl0, tl1));
                    Parallel.ForEach(ListElements1D, x => x.UpdateStatePre(tl0, tl1));
                }

                if (blockswakingup)
                    ListElements.ForEach(x => x.CheckWakeupBounds());

                // För Betong Temp

                if (blockswakingup)
                {
                    // Elements add weighted temperatures into T0 and weights into ct, and the
                    // division turns these into averages. zct becomes the first node with no
                    // weight. For example, ct = [2,1,0,1] gives zct = 2, so only nodes 0 and 1 are
                    // solved. T1 is seeded from T0 for those nodes only.
                    Matrix.SetV(T0, 0.0D, Dim);
                    Matrix.SetV(ct, 0.0D, Dim);
                    Parallel.ForEach(ListElements1D, x => x.GetStartTemp(T0, T1, ct, mmlockobj));
                    zct = -1;
                    for (int i = 0; i < Dim; i++)
                        if (ct[i] > 0.0D)
                            T0[i] /= ct[i];
                        else
                            if (zct < 0) zct = i;
                    if (zct < 0) zct = Dim;
                    Matrix.CopyV(T1, T0, zct); //Extrapolation from previos computations
                }

                // För Betong Vatten
                if (blockswakingupV || satadjusted)
                {
                    // Same averaging as for temperature, using cv as the weights. zcv marks the
                    // first moisture node with no contribution, or DimME when every node has one.
                    Matrix.SetV(VC0, 0.0D, DimME);
                    Matrix.SetV(cv, 0.0D, DimME);
                    ListElements1D.ForEach(x => x.GetStartVC(VC0, VC1, cv, mmlockobj));
                    zcv = -1;
                    for (int i = 0; i < DimME; i++)
                        if (cv[i] > 0.0D)
                            VC0[i] /= cv[i];
                        else
                            if (zcv < 0) zcv = i;
                    if (zcv < 0) zcv = DimME;
                    Matrix.CopyV(VC1, VC0, zcv); //Extrapolation from previos computations
                }

                // Update State and Check Material Properties
                if (blockswakingup || blockswakingupV || satadjusted)
                {
                    // After a wakeup, the current solution and the per-element TE, Fcc, We and Wn
                    // values are pushed to TmpResults1D. The 2D proxies are updated from it and
                    // their cached results adjusted before this step is solved.
                    TmpResults1D.SetRes(T1, VC1);
                    
                    double[,] remTE = new double[ListElements1D.Count, 2];
                    double[,] remFcc = new double[ListElements1D.Count, 2];
                    double[,] remWe = new double[ListElements1D.Count, 2];
                    double[,] remWn = new double[ListElements1D.Count, 2];
                    Parallel.ForEach(ListElements1D, x => x.GetCurWeWnResult(remTE, remFcc, remWe, remWn)); ;                    
                    TmpResults1D.SetWeWn(remTE, remFcc, remWe, remWn);

                    Parallel.ForEach(ListElements, x => x.UpdateT(TmpResults1D));
                    Parallel.ForEach(ListElements, x => x.UpdateV(TmpResults1D));

                    Parallel.ForEach(ListElements, x => x.AdjustResultsForWakingup(Results.Temperature.Cache, Results.Maturity.Cache, Results.Strength.Cache, Results.RelativeHumidity.Cache, Results.VaporContent.Cache, Results.VaporPressure.Cache, Results.WaterEvap.Cache, Results.WaterNonEvap.Cache, TmpResults1D));
                    // A field that did not wake up still advances to its last solved values.
                    if (!blockswakingup) Matrix.CopyV(T0, T1, zct);
                    if (!(blockswakingupV || satadjusted)) Matrix.CopyV(VC0, VC1, zcv);
                }
                else //Copy previous value
                {
                    // On an ordinary step the end values of the previous step become the start
                    // values.
                    Matrix.CopyV(T0, T1, zct);
                    Matrix.CopyV(VC0, VC1, zcv);
                }

                // Non-short-circuit ORs choose when thermal results are stored. Storage happens on
                // the first step or any wakeup, hourly within 168 h of a young-concrete casting,
                // every 4 h within 28 days, and daily otherwise. For example, at 300 h after a
                // casting, storage is every 4 h.
                if (tle0 < 0.0D | blockswakingup
                                 | (tl0 - tle0 >= 1.0D * 3600.0D && tl0 - tloldchanget < 168.0D * 3600.0D)
                                 | (tl0 - tle0 >= 4.0D * 3600.0D && tl0 - tloldchanget < 28.0D * 24.0D * 3600.0D)
                                 | (tl0 - tle0 >= 24.0D * 3600.0D))
                {
                    tle0 = tl0;
                    // The caches stored here were filled at the end of the previous step, which
                    // ended at tl0.
                    Results.Temperature.AddCacheToRes((float)(tl0 / 3600.0D));
                    Results.Maturity.AddCacheToRes((float)(tl0 / 3600.0D));
                    Results.Strength.AddCacheToRes((float)(tl0 / 3600.0D));
                }

                // Moisture results are stored on the first step or a moisture wakeup. After a
                // change they are stored hourly up to 24 h, every 4 h up to 3 days, daily up to 30
                // days, and every 4 days after that.
                if (tlr0 < 0.0D | blockswakingupV
                                  | (tl0 - tlr0 >= 1.0D * 3600.0D && tl0 - tloldchangev < 24.0D * 3600.0D)
                                  | (tl0 - tlr0 >= 4.0D * 3600.0D && tl0 - tloldchangev < 3.0D * 24.0D * 3600.0D)
                                  | (tl0 - tlr0 >= 24.0D * 3600.0D && tl0 - tloldchangev < 30.0D * 24.0D * 3600.0D)
                                  | (tl0 - tlr0 >= 4.0D * 24.0D * 3600.0D))
                {
                    tlr0 = tl0;
                    Results.RelativeHumidity.AddCacheToRes((float)(tl0 / 3600.0D));
                    Results.VaporContent.AddCacheToRes((float)(tl0 / 3600.0D));
                    Results.VaporPressure.AddCacheToRes((float)(tl0 / 3600.0D));
                    Results.WaterEvap.AddCacheToRes((float)(tl0 / 3600.0D));
                    Results.WaterNonEvap.AddCacheToRes((float)(tl0 / 3600.0D));
                }
                                               
                // Only the active part is cleared: zct entries, and zct - 1 for the off-diagonal.
                // BuildT then assembles the step matrix and base right-hand side from T0 and dt
                // once.
                Matrix.SetV(RST, 0.0D, zct);
                Matrix.SetV(TMMDiag0, 0.0D, zct);
                Matrix.SetV(TMMSubDiag0, 0.0D, zct - 1);
                Parallel.ForEach<HMCElement1D>(ListElements1D, x => x.BuildT(TMMDiag0, TMMSubDiag0, RST, T0, dt, mmlockobj, rslockobj));

                Counter = 0;
                double cgitvdiff;

                do              
                {                
                    // Only the right-hand side changes between passes. The same off-diagonal array
                    // is passed as both neighbours, so the system is symmetric. The first pass
                    // forces another one, so at least two passes run, stopping at a squared change
                    // of 0.002 or after 10 passes.
                    Counter++;
                    if (CheckIfCanceld()) return;

                    Matrix.CopyV(RSIT, RST, zct);
                    Parallel.ForEach<HMCElement1D>(ListElements1D, x => x.BuildTQ(RSIT, T1, dt, rslockobj));
                    double[] dT1new = Matrix.SolveAsymTriDiag(TMMDiag0, TMMSubDiag0, TMMSubDiag0, RSIT, new double[Dim], zct);

                    if (Counter < 2)
                        cgitvdiff = double.MaxValue;
                    else
                        cgitvdiff = Matrix.DiffNormSquare(dT1new, T1, zct);

                    T1 = dT1new;
                } while (cgitvdiff > MaxIterErrorT && Counter < MaxIterCountT);
                
                // Elements take the converged temperatures before the moisture part, which is
                // assembled from the change from T0 to T1.
                Parallel.ForEach<HMCElement1D>(ListElements1D, x => x.UpdateT(T1, dt));

                ////------------------------------------START NY FUKT DEL ----------------------------- START NY FUKT -------------------------------------
                                
                // init before iterations
                Matrix.SetV(RSV, 0.0D, zcv);
                // The start-of-step moisture matrix and right-hand side are built once. Each pass
                // below starts from copies of them.
                Matrix.SetV(VMMDiag0, 0.0D, zcv);
                Matrix.SetV(VMMSubDiag0, 0.0D, zcv - 1);                

                Parallel.ForEach<HMCElement1D>(ListElements1D, e => e.BuildStartTimeStepV(VMMDiag0, VMMSubDiag0, RSV, VC0, T0, T1, dt, mmlockobj));
                //Build RS based on T1 - T0

                Counter = 0;
                // BuildIterV modifies the matrix as well as the right-hand side, so both are
                // copied afresh on every pass. When zcv is 0 nothing is solved, and the progress
                // message reports the thermal loop's figures with Counter 0.
                if (zcv > 0)
                {
                    do
                    {
                        Counter++;
                        if (CheckIfCanceld()) return;
                        Matrix.CopyV(VMMDiag1, VMMDiag0, zcv);
                        Matrix.CopyV(VMMSubDiagUp, VMMSubDiag0, zcv - 1);
                        Matrix.CopyV(RSIV, RSV, zcv);

                        Parallel.ForEach<HMCElement1D>(ListElements1D, e => e.BuildIterV(VMMDiag1, VMMSubDiagUp, RSIV, VC0, VC1, T0, T1, dt, mmlockobj));                         
                        //Build RS based on C1 - C0, (Ta-Tb)/2 - (Tc-Td)/2

                        double[] dV1new = Matrix.SolveAsymTriDiag(VMMDiag1, VMMSubDiagUp, VMMSubDiagUp, RSIV, new double[DimME], zcv);

                        if (Counter < 2)                                                        
                            cgitvdiff = double.MaxValue;                        
                        else                            
                            cgitvdiff = Matrix.DiffNormSquare(dV1new, VC1, zcv);                        
                       
                        VC1 = dV1new;
                    } while (cgitvdiff > MaxIterErrorV && Counter < MaxIterCountV);
                }

                // Each vapour content is clamped to the range from 0 to NonIsoThermal.Vs at its
                // temperature. Moisture node i reads temperature node i + Dim - DimME; for
                // example, Dim 11 and DimME 4 pair moisture node 0 with temperature node 7. NaN
                // entries are left unchanged.
                Parallel.For(0, DimME, (i, state) =>
                {
                    if (!double.IsNaN(VC1[i]))
                    {
                        double wmaxn = NonIsoThermal.Vs(T1[i + Dim - DimME]);
                        if (VC1[i] > wmaxn)
                            VC1[i] = wmaxn;
                        if (VC1[i] < 0.0D)
                            VC1[i] = 0.0D;
                    }
                });

                Parallel.ForEach<HMCElement1D>(ListElements1D, x => x.UpdateV(VC1, dt));

                // Post-step state updates run from the finest objects to the coarsest: 1D
                // elements, then 2D proxies, then blocks.
                Parallel.ForEach(ListElements1D, x => x.UpdateStatePost(tl0, tl1));
                Parallel.ForEach(ListElements, x => x.UpdateStatePost(tl0, tl1));
                Parallel.ForEach(ListBlocks, x => x.UpdateStatePost(tl0, tl1));

                //Update State and check Material Properties
                //Again for update
                TmpResults1D.SetRes(T1, VC1);

                double[,] TE = new double[ListElements1D.Count, 2];
                double[,] Fcc = new double[ListElements1D.Count, 2];
                double[,] We = new double[ListElements1D.Count, 2];
                double[,] Wn = new double[ListElements1D.Count, 2];
                Parallel.ForEach(ListElements1D, x => x.GetCurWeWnResult(TE, Fcc, We, Wn));
                TmpResults1D.SetWeWn(TE, Fcc, We, Wn);

                Parallel.ForEach(ListElements, x => x.UpdateT(TmpResults1D));
                Parallel.ForEach(ListElements, x => x.UpdateV(TmpResults1D));

                Results.Temperature.NewCache();
                Results.Maturity.NewCache();
                Results.Strength.NewCache();
                Results.RelativeHumidity.NewCache();
                Results.VaporContent.NewCache();
                Results.VaporPressure.NewCache();
                Results.WaterEvap.NewCache();
                Results.WaterNonEvap.NewCache();
                Parallel.ForEach(ListElements, x => x.CollectResults(Results.Temperature.Cache, Results.Maturity.Cache, Results.Strength.Cache, Results.RelativeHumidity.Cache, Results.VaporContent.Cache, Results.VaporPressure.Cache, Results.WaterEvap.Cache, Results.WaterNonEvap.Cache, TmpResults1D));

                Results.Mesh.CalcCachedResultsTemp(Results.Maturity.Cache, Results.Strength.Cache);
                Results.Mesh.CalcCachedResultsMoist(Results.RelativeHumidity.Cache);

                // Request controls are checked at the step's end time in hours. Progress is the
                // fraction of simulated hours done, with the last convergence measure and pass
                // count.
                ListReqCtrl.ForEach(x => x.Check(tl1 / 3600.0D));
                ReportProgress(tl1 / 3600.0D / thSim.Hours, String.Format(Xlator.X("t={0:F2}(h) (ie={1:F8} ic={2})"), tl1 / 3600.0D, cgitvdiff, Counter));

                if (CheckIfCanceld()) return;

                tl0 = tl1;
            }

            // After the loop, pending request events fire once more and supervision ends. The last
            // caches are then stored unconditionally at tl0, which now equals the final tl1.
            ListReqCtrl.ForEach(x => x.FireEvent());
            ListReqCtrl.RemoveAll(x => x.CanDelete());

            ListReqCtrl.ForEach(x => x.SupervisionEnd());

            Results.Temperature.AddCacheToRes((float)(tl0 / 3600.0D));
            Results.Maturity.AddCacheToRes((float)(tl0 / 3600.0D));
            Results.Strength.AddCacheToRes((float)(tl0 / 3600.0D));
            Results.RelativeHumidity.AddCacheToRes((float)(tl0 / 3600.0D));
            Results.VaporContent.AddCacheToRes((float)(tl0 / 3600.0D));
            Results.VaporPressure.AddCacheToRes((float)(tl0 / 3600.0D));
            Results.WaterEvap.AddCacheToRes((float)(tl0 / 3600.0D));            
            Results.WaterNonEvap.AddCacheToRes((float)(tl0 / 3600.0D));
            Parallel.ForEach(ListElements, x => x.CollectEarlyFreezing(Results.EarlyFreezing.Data));
            Parallel.ForEach(ListElements, x => x.CollectTMaxExceeded(Results.TMaxExceeded.Data));
            // Four of the moisture series, excluding WaterNonEvap, are trimmed with
            // SkipResBeforeTime(336.0). Times are in hours, as elsewhere, so this is 14 days.
            Results.RelativeHumidity.SkipResBeforeTime(336.0D);
            Results.VaporContent.SkipResBeforeTime(336.0D);
            Results.VaporPressure.SkipResBeforeTime(336.0D);
            Results.WaterEvap.SkipResBeforeTime(336.0D);

            //Fill environment with validtyfied data
            foreach (SGBlock gb in Geo.Blocks)
            {
                foreach (SGBlockBound gbb in gb.BoundSegments)
                {
                    RSBlocklBoundEnv be = Results.BlockBoundMapping[gbb];
                    if (be != null)
                        if (BoundaryMapping.ContainsKey(gbb.Boundary))
                        {
                            HMCBoundary x = BoundaryMapping[gbb.Boundary];
                            if (x.BC != null)
                                if (Descr.BlockMapping[gb].IsMoist)
                                    be.SetResultsTWR(x.BC.ResTempCurve, x.BC.ResWindCurve, x.BC.ResRHCurve);
                                else
                                    be.SetResultsTW(x.BC.ResTempCurve, x.BC.ResWindCurve);
                            else if (x.BCME != null)
                                be.SetResultsR(x.BCME.ResRHCurve);
                            else
                                be.SetResults();
                        }
                }
            }            

            // Heat simulation results are marked valid only after the environment curves are
            // filled.
            ReportProgress(1.0D, Xlator.X("Uppdaterar diagramdata..."));
            Results.SetHeatSimValid();
        }
    }
}

#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.GeneralComputation;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.Mesh;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.StructureGeometry;

#endregion

namespace TELVINO.ConTeSt.HeatMoistComputation
{
	/// <summary>
	/// This is the computation class for the HEAT and MOISTURE simulation part.
	/// </summary>
	public class HMCHeatMoistComp2D : HMCHeatMoistComp
	{
		#region Private attributes

		/// <summary>
		/// The main matrix for the heat computation.
		/// </summary>
		private SparseMatrix MainMatrixT;

		/// <summary>
		/// The main matrix for the moisture computation.
		/// </summary>
		private SparseMatrix MainMatrixV;

		/// <summary>
		/// The full matrix used when solving the moisture equation.
		/// </summary>
		private double[,] MainMatrixFullME;

		/// <summary>
		/// The block list.
		/// </summary>
		internal List<HMCBlock2D> ListBlocks { get; private set; }
		/// <summary>
		/// The boundary list.
		/// </summary>
		internal List<HMCBoundary> ListBoundaries { get; private set; }
		/// <summary>
		/// The element list.
		/// </summary>
		internal List<HMCElement2D> ListElements { get; private set; }

		/// <summary>
		/// Max cgm error.
		/// </summary>
		private readonly double MaxCGMErrorT = .001;

		/// <summary>
		/// Max error to be reached.
		/// </summary>
		private readonly double MaxIterErrorT = .002;

		/// <summary>
		/// Max amount of allowed iterations.
		/// </summary>
		private readonly int MaxIterCountT = 10;

		/// <summary>
		/// Max cgm error.
		/// </summary>
		private readonly double MaxCGMErrorV = .001;

		/// <summary>
		/// Max error to be reached.
		/// </summary>
		private readonly double MaxIterErrorV = .00001;

		/// <summary>
		/// Max amount of allowed iterations.
		/// </summary>
		private readonly int MaxIterCountV = 30;

		#endregion

		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="geo"></param>
		/// <param name="cd"></param>
		/// <param name="mesh"></param>
		/// <param name="simtime"></param>
		/// <param name="starttime"></param>
		/// <param name="res"></param>
		public HMCHeatMoistComp2D(SGGeometry geo, CDCastingDescription cd, MHMesh mesh, double simtime,
		                            DateTime starttime, RSResults res)
			: base(geo, cd, mesh, simtime, starttime, res)
		{
		}
		#endregion

		#region Public methods

		/// <summary>
		/// Runs the heat and moisture simulation or measurement processing.
		/// </summary>
		/// <param name="bgw"></param>
		/// <param name="wea"></param>
		public override void RunComp(BackgroundWorker bgw = null, DoWorkEventArgs wea = null)
		{
			// The base setup runs first, because both branches below depend on its state.
			base.RunComp(bgw, wea);

			if (Results.HeatSimulationNeeded)
			{
				RunSimComp();
			}
			if (Results.HeatMeasurementProcessingNeeded)
			{
				ReportProgress(0.0, Xlator.X("Behandlar mätdata..."));
				// The measurement branch runs independently and can follow a simulation in the
				// same call.
				HMCMeasurementProcessing.UpdateChannel(Results.ListChannels);
				ReportProgress(1.0, Xlator.X("Uppdaterar diagramdata..."));
				Results.SetHeatMeasurementValid();
			}
		}

		/// <summary>
		/// Sets up the structure.
		/// </summary>
		public void SetupStructure()
		{
			// Boundaries must be mapped before blocks and holes are created, since those look them
			// up through BoundaryMapping.
			Mesh.ListBoundaries.ForEach(x => { ListBoundaries.Add(new HMCBoundary(x, this)); });
			ListBoundaries.ForEach(x =>
			                       { BoundaryMapping[x.MBoundary.GeoBoundary] = x; });

			// Add absorption/radiation conditions for hole sequences (mostly forms).
			foreach (SGHoleSeq hs in Geo.HoleSeqs)
			{
				HMCBoundCond hmc = new HMCBoundCond(Descr.HoleSeqMapping[hs]);
				ListAbsCond.Add(hmc);
				HoleSeqHandlingMapping[hs] = hmc;
			}

			// Create the HMCHoleBoundarys.
			Mesh.ListHoles.ForEach(x =>
			                       {
			                       	HMCHoleBoundary hb = new HMCHoleBoundary(x, this);
			                       	ListHoles.Add(hb);
			                       });

			// Create the HMCBlocks(2D).
			Mesh.ListBlocks.ForEach(x => ListBlocks.Add(new HMCBlock2D(x, Descr.BlockMapping[x.GeoBlock], this)));
			ListBlocks.ForEach(x => { BlockMapping[x.MBlock.GeoBlock] = x; });

			// First phase. Collect local nodeison boundaries.
			ListBlocks.ForEach(x => x.SetUp());

			// Second phase: Match nodeison blocks and add nodepoints from boundaries.
			ListBlocks.ForEach(x => x.Connect(Mesh.NumNonMENodes));

			// Connect the MHMPoint with indexes in the Calc structure.
			Mesh.ListPoints.ForEach(p => MainMatrixT[p.CalcIndex].SetIndexList(p.GetIndexList()));
			// Same for moisture points.
			Mesh.ListPoints.ForEach(p =>
			                        { if (p.CalcIndex >= Mesh.NumNonMENodes) MainMatrixV[p.CalcIndex - Mesh.NumNonMENodes].SetIndexList(p.GetMoistIndexList(Mesh.NumNonMENodes)); });

			// Create the elements in the blocks and add to ListElements.
			ListBlocks.ForEach(x => x.ListElements.ForEach(y => ListElements.Add((HMCElement2D)y)));

			// Initialize the values in the ListElements, from the start values.
			ListElements.ForEach(x => x.InitValues());

			// Add creep coefficients for cables.
			foreach (SGCableSeq cs in Geo.CableSeqs)
			{
				HMCCableCond hmcc = new HMCCableCond(Descr.CableSeqMapping[cs].Handling);
				ListAbsCond.Add(hmcc);
				CableSeqHandlingMapping[cs] = hmcc;
			}
			foreach (KeyValuePair<SGCable, MHMPoint> pair in Mesh.CableMapping)
			{
				ListCables.Add(new HMCCable(pair.Key, pair.Value, this));
			}
		}

		/// <summary>
		/// Runs the computation for the Heat.
		/// </summary>
		public void RunSimComp()
		{
			// The complete number of dimensions (number of nodes plus .
			int CurDim = 0;
			int CurMoistDim = 0;
			int mtxdim = Mesh.ListPoints.Count;
			// Moisture unknowns exist only for nodes with CalcIndex at or above
			// Mesh.NumNonMENodes. Moisture index i therefore pairs with heat index i +
			// NumNonMENodes, as the RH, VP and clamp loops below assume. Example: 100 points with
			// 40 non-moisture nodes give vmtxdim = 60, and moisture index 0 reads T1[40].
			int vmtxdim = mtxdim - Mesh.NumNonMENodes;

			// Two layer of temporary values.
			double[] T0 = new double[mtxdim];
			double[] ct = new double[mtxdim];
			double[] T1 = new double[mtxdim];
			double[] RST = new double[mtxdim];
			double[] RSIT = new double[mtxdim];
			double[] VC0 = new double[vmtxdim];
			double[] VC1 = new double[vmtxdim];
			double[] cv = new double[vmtxdim];
			double[] RSV = new double[vmtxdim];
			double[] RSIV = new double[vmtxdim];

			double[] RH = new double[vmtxdim];
			double[] VP = new double[vmtxdim];

			// Create an control object for the time interval.
			GCTimeCtrlEuler tsteuler = new GCTimeCtrlEuler();
			// The sequence is set up for twice the simulated duration, so the step control cannot
			// run out before the loop ends.
			tsteuler.AddSeqEuler(thSim.Hours * 3600.0 * 2, .8, 8.0 * 3600.0);

			// Some lockobjects.
			object mmlockobj = new object();
			object rslockobj = new object();

			// Init for computation.
			ReportProgress(0, Xlator.X("Initialiserar beräkning..."));

			#region Init locals.

			// SetupStructure fills these lists and matrices, so they must be created before it is
			// called.
			ListBoundaries = new List<HMCBoundary>();
			ListBlocks = new List<HMCBlock2D>();
			MainMatrixT = new SparseMatrix(mtxdim);
			MainMatrixV = new SparseMatrix(vmtxdim);
			MainMatrixFullME = new double[vmtxdim, vmtxdim];
			ListElements = new List<HMCElement2D>();

			#endregion

			// Prepare the results.
			Results.InitHeatRes();
			Results.Temperature.NewCache();
			Results.Maturity.NewCache();
			Results.Strength.NewCache();
			Results.RelativeHumidity.NewCache();
			Results.VaporContent.NewCache();
			Results.VaporPressure.NewCache();
			Results.WaterEvap.NewCache();
			Results.WaterNonEvap.NewCache();

			SetupStructure();

			#region Init elements for first results.

			ListElements.ForEach(
				x =>
				x.SetupFirstResults(Results.Temperature.Cache, Results.Maturity.Cache, Results.Strength.Cache,
				                    Results.RelativeHumidity.Cache, Results.VaporContent.Cache, Results.VaporPressure.Cache,
				                    Results.WaterEvap.Cache, Results.WaterNonEvap.Cache));
            
			#endregion

			#region Time loop

			double tl0 = 0;
			double tl1 = tl0;
			double lastcacheh = -1;
			double lastcached = -1;
			double lasttimestep = tl1 - tl0;
			while (tl0 < thSim.Hours * 3600)
			{
				// A cancelled run returns before SetHeatSimValid, so its results are never marked
				// valid.
				if (CheckIfCanceld()) return;

				// Collect all update from the controlling objects.
				Parallel.ForEach(ListBlocks, x => x.UpdateStatePre(tl0));

				// The wakeup state is read after UpdateStatePre, so it reflects the state at tl0.
				bool isanywakingup = ListBlocks.Any(x => x.StateT == HMCBlock.BlockStateType.WakingUp);
				// Re-assign boundarys for waken up blocks.
				if (isanywakingup) ListBlocks.ForEach(x => x.ReconnectBoundariesAtWakeup());
				bool isanywakingupmoist = ListBlocks.Any(x => x.StateV == HMCBlock.BlockStateType.WakingUp);

				#region Go through conditions.

				ListReqCtrl.ForEach(x => x.FireEvent());
				ListReqCtrl.RemoveAll(x => x.CanDelete());

				#endregion

				// Set loop control.
				if (isanywakingup) tsteuler.SetCastingOn();
				else tsteuler.SetCastingOff();
				// Condition start times must be set before reading MainMatrixPartsChanged and the
				// next events.
				Parallel.ForEach(ListAbsCond, x => x.SetTimeStart(tl0));
				bool arecondchanged = ListAbsCond.Any(x => x.MainMatrixPartsChanged);
				#region Find the min euler time step boundary for the elements.

				// 1e30 means no limit, and only positive element limits can lower it. A moisture
				// wakeup starts from a different sentinel, so it still differs from 1e30 when no
				// element gives a limit.
				double mineuler = 1e30;
				if (isanywakingupmoist)
					mineuler = 1e31;
				Parallel.ForEach(ListElements, e =>
				                               {
				                               	double emineuler = e.GetCurEuler();
				                               	// Elements run in parallel and share mineuler, so
				                               	// the compare-and-set must be atomic.
				                               	lock (mmlockobj)
				                               	{
				                               		if (emineuler > 0 && mineuler > emineuler)
				                               			mineuler = emineuler;
				                               	}
				                               });
				tsteuler.SetMinEulerCriteria(mineuler);

				#endregion

				#region Set time step

				double nexttimeouter = 1e30;
				double nheatctrlevent = 1e30;
				bool nheatctrlend = false;
				
				foreach (HMCAbsCond l in ListAbsCond)
				{
					if (!l.NextEvent(tl0, ref nheatctrlevent, ref nheatctrlend)) continue;
					if (nheatctrlevent < nexttimeouter) nexttimeouter = nheatctrlevent;
				}
				// Event times start at 1e30. Anything below 1e25 is a real next event that the
				// step must respect, otherwise null is passed.
				if (nexttimeouter < 1e25)
					tl1 = tl0 + tsteuler.GetNextStep(tl0, arecondchanged, isanywakingupmoist,
					                                 CurMoistDim > 0 ? nheatctrlend : false, nexttimeouter);
				else
					tl1 = tl0 + tsteuler.GetNextStep(tl0, arecondchanged, isanywakingupmoist,
					                                 CurMoistDim > 0 ? nheatctrlend : false, null);
				double cts = tl1 - tl0;
				// This is an exact comparison. Any change in step length, however small, forces
				// the thermal matrix to be rebuilt below.
				bool isstepchanged = cts != lasttimestep;
				lasttimestep = cts;
				// Conditions get the final step only after it is chosen, so BuildT sees boundary
				// values for this exact interval.
				Parallel.ForEach(ListAbsCond, x => x.SetTimeStep(tl0, tl1));

				#endregion

				#region Update thermal conductivity.

				int UpdCond = 0;
				Parallel.ForEach(ListElements, x =>
				                               {
				                               	// Elements run in parallel, so the counter must be
				                               	// incremented atomically.
				                               	if (x.UpdateHeatCond()) Interlocked.Increment(ref UpdCond);
				                               });

				bool aIsCondChanged = UpdCond > 0;

				#endregion

				#region Update if any changes.

				// The first step is always treated as a wakeup, so start temperatures, the active
				// range and the full matrix are set up before any solve.
				if (tl0 <= 0) isanywakingup = true;
				if (isanywakingup || isanywakingupmoist)
				{
					Parallel.ForEach(ListElements, x => x.UpdateStatePre(tl0, tl1));
				}

				#endregion

				#region Create start node temperatures for these elements.

				if (isanywakingup)
				{
					// Check for changes at boundary wakeup.
					ListElements.ForEach(x => x.CheckWakeupBounds());

					// Reset values.
					Matrix.SetV(T0, 0, mtxdim);
					Matrix.SetV(ct, 0, mtxdim);

					// Collect the node values into T0, ct are the markes how many values are written to the node.
					Parallel.ForEach(ListElements, x => x.GetStartTemp(T0, T1, ct, mmlockobj));

					// Calling routine, get a correct list.
					CurDim = -1;
					// Nodes shared by several elements receive one contribution per element, so
					// the sum is divided by the count. Example: three elements write 18, 20 and
					// 22, so T0 = 60 / 3 = 20. CurDim becomes the first node with no contribution,
					// and only nodes below it are solved. This relies on active nodes being
					// numbered before inactive ones.
					for (int i = 0; i < mtxdim; i++)
					{
						if (ct[i] > 0)
							T0[i] = T0[i] / ct[i];
						else if (CurDim < 0)
							CurDim = i;
					}
					// If every node received a value, the whole matrix is active.
					if (CurDim < 0)
						CurDim = mtxdim;
					// The iteration below starts from the averaged start temperatures, so T1 must
					// equal T0 on the active range.
					Matrix.CopyV(T1, T0, CurDim);
				}

				#endregion

				#region Create start moisture vapor content for these elements.

				if (isanywakingupmoist)
				{
					// Reset values.
					Matrix.SetV(VC0, 0, vmtxdim);
					Matrix.SetV(cv, 0, vmtxdim);

					// Collect the node values into T0, ct are the markes how many values are written to the node.
					Parallel.ForEach(ListElements, x => x.GetStartVC(VC0, VC1, cv, mmlockobj));

					// Calling routine, get a correct list.
					CurMoistDim = -1;
					// This is the same averaging and active-range rule as for temperature, applied
					// to vapour content. CurMoistDim stays 0 until some moisture node is active,
					// which skips the moisture iteration.
					for (int i = 0; i < vmtxdim; i++)
					{
						if (cv[i] > 0)
							VC0[i] = VC0[i] / cv[i];
						else if (CurMoistDim < 0)
							CurMoistDim = i;
					}
					if (CurMoistDim < 0) CurMoistDim = vmtxdim;
					Matrix.CopyV(VC1, VC0, CurMoistDim);
				}

				#endregion

				#region Calculate RH for the moist.

				// RH and VP are needed by AdjustResultsForWakingup, so they are computed from the
				// start values first.
				if (isanywakingup || isanywakingupmoist)
				{
					Parallel.For(0, vmtxdim, (i, state) =>
					                         {
					                         	if (double.IsNaN(VC1[i]))
					                         	{
					                         		RH[i] = double.NaN;
					                         		VP[i] = double.NaN;
					                         	}
					                         	else
					                         	{
					                         		// Assert case valid temperature 0..100 or -30..100C when frost.
					                         		RH[i] = NonIsoThermal.FiOfVT(VC1[i], T1[i + Mesh.NumNonMENodes]);
					                         		VP[i] = NonIsoThermal.Ps(T1[i + Mesh.NumNonMENodes])*RH[i];
					                         	}
					                         });
				}

				#endregion

				#region Update results at proper times.

				if (isanywakingup || isanywakingupmoist)
				{
				    Parallel.ForEach(ListElements,
				                     x =>
				                     x.AdjustResultsForWakingup(Results.Temperature.Cache,
				                                                Results.Maturity.Cache,
				                                                Results.Strength.Cache,
				                                                Results.RelativeHumidity.Cache,
				                                                Results.VaporContent.Cache,
				                                                Results.VaporPressure.Cache,
				                                                Results.WaterEvap.Cache,
				                                                Results.WaterNonEvap.Cache,
				                                                T1, VC1, RH, VP));
				    // A field that did not wake up still advances to its last solved values.
				    if (!isanywakingup) Matrix.CopyV(T0, T1, CurDim);
				    if (!isanywakingupmoist) Matrix.CopyV(VC0, VC1, CurMoistDim);
				}
				else
				{
				    // If no wakeup has occured, T0 takes the values of T1 and VC0 the values of VC1.
				    Matrix.CopyV(T0, T1, CurDim);
				    // Without a wakeup, the solved values become the start values of the next
				    // step, limited to the active ranges.
				    Matrix.CopyV(VC0, VC1, CurMoistDim);
				}
				#endregion

				#region Check intervals for results.

				// Temperature, maturity and strength are stored hourly. Moisture results are
				// stored daily. The -1 start value makes both record at t = 0.
				if (lastcacheh < 0 || tl0 - lastcacheh >= 3600)
				{
					lastcacheh = tl0;
					Results.Temperature.AddCacheToRes((float) (tl0/3600));
					Results.Maturity.AddCacheToRes((float) (tl0/3600));
					Results.Strength.AddCacheToRes((float) (tl0/3600));
				}

				if (lastcached < 0 || tl0 - lastcached >= 86400)
				{
					lastcached = tl0;
					Results.RelativeHumidity.AddCacheToRes((float) (tl0/3600));
					Results.VaporContent.AddCacheToRes((float) (tl0/3600));
					Results.VaporPressure.AddCacheToRes((float) (tl0/3600));
					Results.WaterEvap.AddCacheToRes((float) (tl0/3600));
					Results.WaterNonEvap.AddCacheToRes((float) (tl0/3600));
				}

				#endregion

				#region Clear matrixes only when needed, RSVector only.

				Matrix.SetV(RST, 0, CurDim);
				// The thermal matrix depends on the step length, conductivity, boundary conditions
				// and the set of active elements. If none of these changed, the matrix from the
				// previous step is reused and only the right-hand side is rebuilt.
				if (isanywakingup || isstepchanged || arecondchanged || aIsCondChanged)
				{
					// Build the static thermal(matrix and infinite part of the RSVector)
					// and add boundary by the way, when the timestep have changed.
					MainMatrixT.ClearValues(0);
					Parallel.ForEach(ListElements, x => x.BuildT(MainMatrixT, RST, T0, cts, mmlockobj, rslockobj));
				}
				else
				{
					Parallel.ForEach(ListElements, x => x.BuildT(RST, T0, rslockobj));
				}

				// Add boundaries to RST
				Parallel.ForEach(ListCables, x => x.Build(RST, CurDim));

				#endregion

				#region Iteration Tmp for heat computation.

				int iterc = 0;
				double uval;

				do
				{
					iterc++;

					if (CheckIfCanceld()) return;
					// The right-hand side is rebuilt from the static part in every iteration,
					// because the heat source term depends on the current T1 estimate.
					Matrix.CopyV(RSIT, RST, CurDim);

					// Calculate new value for RSIT ( <- Q in RST) (t1 zero for first iteration)
					Parallel.ForEach(ListElements, x => x.BuildTQ(RSIT, T1, cts, rslockobj));

					// Get the mean value temperature in fi.
					double[] fi = new double[mtxdim];
					// fi is a new array in each pass, so assigning it to T1 below leaves no
					// aliasing with the previous estimate.
					Matrix.CopyV(fi, T1, CurDim);
					// Solve the equation.
					Matrix.CGM(MainMatrixT, RSIT, fi, MaxCGMErrorT, CurDim);

					// The first pass has no previous solve to compare with. Forcing the error to
					// the maximum makes at least two passes run.
					if (iterc < 2)
						uval = double.MaxValue;
					else
						uval = Matrix.DiffNormSquare(fi, T1, CurDim);

					// Assign t1 the last value of fi.
					T1 = fi;

				} while (uval > MaxIterErrorT && iterc < MaxIterCountT);

				// Update the elements with new T1.
				Parallel.ForEach(ListElements, x => x.UpdateT(T1, cts));

				#endregion

				#region Build Matrix for moisture computation.

				Matrix.SetV(RSV, 0, CurMoistDim);
				// The moisture matrix depends on T0, T1 and the step length, so it is cleared and
				// rebuilt in every step.
				MainMatrixV.ClearValues(0);
				// Calculate each time at start time for this delta t. The matrix do not change during the timestep.
				Parallel.ForEach(ListElements,
				                 e =>
				                 e.BuildStartTimeStepV(MainMatrixV, RSV, VC0, T0, T1, cts, mmlockobj, rslockobj));

				#endregion

				#region Iteration Vc for moisture computation(non-linear problem).

				iterc = 0;
				if (CurMoistDim > 0)
				{
					// Get the mean value moisture content in fi.
					double[] fi;
					do
					{
						iterc++;

						if (CheckIfCanceld()) return;

						// BuildIterV adds iteration-dependent terms, so it works on a copy. This
						// keeps MainMatrixV at its start-of-step values for the next pass.
						SparseMatrix MainMatrixIV = new SparseMatrix(MainMatrixV);
						Matrix.CopyV(RSIV, RSV, CurMoistDim);
						// Calculate new value for RSIT ( <- Q in RST) (t1 zero for first iteration)
						Parallel.ForEach(ListElements,
						                 e => e.BuildIterV(MainMatrixIV, RSIV, VC0, VC1, T0, T1, cts, mmlockobj, rslockobj));

						// The moisture system is solved densely by Gauss elimination, which needs
						// a vmtxdim by vmtxdim array in memory.
						MainMatrixIV.GetFullMatrix(MainMatrixFullME);
						// Solve the equation.
						fi = Matrix.GaussElim(MainMatrixFullME, RSIV, CurMoistDim);

						// This follows the same rule as the heat loop: at least two passes, at
						// most MaxIterCountV.
						if (iterc < 2)
							uval = double.MaxValue;
						else
							uval = Matrix.DiffNormSquare(fi, VC1, CurMoistDim);

						// Assign t1 the new value of fi.
						VC1 = fi;

					} while (uval > MaxIterErrorV && iterc < MaxIterCountV);
				}

				// Vapour content is clamped to between 0 and the saturation value at the node
				// temperature. NaN marks nodes without moisture and is left unchanged.
				Parallel.For(0, vmtxdim, (i, state) =>
				                     {
				                         if (double.IsNaN(VC1[i]) == false)
				                         {
				                             double vsc = NonIsoThermal.Vs(T1[i + Mesh.NumNonMENodes]);
				                         	if (VC1[i] > vsc)
				                         	{
				                         		VC1[i] = vsc;
				                         	}
				                         	if (VC1[i] < 0)
				                         	{
				                         		VC1[i] = 0;
				                         	}
				                         }
				                     });

				#endregion

				#region Update elements with moisture.

				Parallel.ForEach(ListElements, x => x.UpdateV(VC1, cts));

				#endregion

				#region After-the-time-step-update of elements/blocks/boundaries.

				// Update elements after timestep has finished.
				Parallel.ForEach(ListElements, x => x.UpdateStatePost(tl0, tl1));

				// Iron out the differences.
				Parallel.ForEach(ListBlocks, x => x.UpdateStatePost(tl0, tl1));

				#endregion

				#region Results generation and preparations.

				// New caches are opened before collection, so each step's results replace the
				// previous ones.
				Results.Temperature.NewCache();
				Results.Maturity.NewCache();
				Results.Strength.NewCache();
				Results.RelativeHumidity.NewCache();
				Results.VaporContent.NewCache();
				Results.VaporPressure.NewCache();
				Results.WaterEvap.NewCache();
				Results.WaterNonEvap.NewCache();

				Parallel.For(0, vmtxdim, (i, state) =>
				                     {
				                         if (double.IsNaN(VC1[i]))
				                         {
				                             RH[i] = double.NaN;
				                             VP[i] = double.NaN;
				                         }
				                         else
				                         {
				                             // Assert case valid temperature 0..100 or -30..100C when frost.
											RH[i] = NonIsoThermal.FiOfVT(VC1[i], T1[i + Mesh.NumNonMENodes]);
				                         	VP[i] = NonIsoThermal.Ps(T1[i + Mesh.NumNonMENodes]) * RH[i];
				                         }
				                     });
				Parallel.ForEach(ListElements,
				                 x =>
				                 x.CollectResults(Results.Temperature.Cache, Results.Maturity.Cache,
				                                  Results.Strength.Cache, Results.RelativeHumidity.Cache,
				                                  Results.VaporContent.Cache, Results.VaporPressure.Cache,
				                                  Results.WaterEvap.Cache, Results.WaterNonEvap.Cache, T1, VC1,
				                                  RH, VP));

				Results.Mesh.CalcCachedResultsTemp(Results.Maturity.Cache, Results.Strength.Cache);
				Results.Mesh.CalcCachedResultsMoist(Results.RelativeHumidity.Cache);
				#endregion

				#region Only supervision of everything here.

				ListReqCtrl.ForEach(
					x =>
					{
						// Supervision is checked at the end time of the step, in hours.
						x.Check(tl1 / 3600);
					});

				#endregion

				// Report progress and increment time.
				ReportProgress(
					tl1/3600/thSim.Hours,
					string.Format(Xlator.X("t={0:F2}(h) (ie={1:F8} ic={2})"), tl1/3600, uval,
					              iterc));

				if (CheckIfCanceld()) return;

				tl0 = tl1;
			}

			#endregion

			#region Clean up.

			// All references are removed. 
			ListReqCtrl.ForEach(x => x.FireEvent());
			ListReqCtrl.RemoveAll(x => x.CanDelete());
			ListReqCtrl.ForEach(x => x.SupervisionEnd());

			#region Get last generated results.

			// The last state is always stored, even if less than an hour or a day has passed since
			// the previous record.
			Results.Temperature.AddCacheToRes((float) (tl0/3600));
			Results.Maturity.AddCacheToRes((float) (tl0/3600));
			Results.Strength.AddCacheToRes((float) (tl0/3600));
			Results.RelativeHumidity.AddCacheToRes((float) (tl0/3600));
			Results.VaporContent.AddCacheToRes((float) (tl0/3600));
			Results.VaporPressure.AddCacheToRes((float) (tl0/3600));
			Results.WaterEvap.AddCacheToRes((float) (tl0/3600));
			Results.WaterNonEvap.AddCacheToRes((float) (tl0/3600));

			// Get last values for early freezing if have been started but not ended.
			Parallel.ForEach(ListElements, x => x.CollectEarlyFreezing(Results.EarlyFreezing.Data));

			// Get last values for TMaxExceeded if have been started but not ended.
			Parallel.ForEach(ListElements, x => x.CollectTMaxExceeded(Results.TMaxExceeded.Data));

			#endregion

			#region Add 336 h zeros for RH, VC, VP, WE.

			// Moisture results before 336 h are skipped. Relative humidity, vapour content, vapour
			// pressure and evaporable water are affected, but non-evaporable water is not.
			Results.RelativeHumidity.SkipResBeforeTime(336);
			Results.VaporContent.SkipResBeforeTime(336);
			Results.VaporPressure.SkipResBeforeTime(336);
			Results.WaterEvap.SkipResBeforeTime(336);
			#endregion

			ReportProgress(1.0, Xlator.X("Uppdaterar diagramdata..."));
			Results.SetHeatSimValid();

			#endregion
		}

		#endregion
	}
}

/*
 * Models one triangular slice of a concrete cross-section during a time-stepped stress
 * computation. Material behaviour comes from exactly one of two material-state objects, a
 * young-concrete one or a plain one, picked when the element is built. Per time step the caller
 * must run TimeStepPreUpdateState, TimeStepCalcStart, then IterCalcStart, IterSetNewCenterLine and
 * IterCalcPrelResults each iteration, then SetTimestepResult and TimeStepPostUpdateState. Values
 * with suffix 0 belong to the start of the step and suffix 1 to its end; the post-update shifts 1
 * into 0. Results are added into per-node arrays on the owning PCBlock and written to per-element
 * result tables.
 */
using System;
using System.Linq;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.GeneralComputation;
using TELVINO.ConTeSt.Mesh;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.PLSComputation
{
	public class PCElement : GAbsTri
	{
		/// <summary>
		/// Sleeping elements have no valid temperature and carry no stiffness or results. Snoozing
		/// elements are young concrete that its material state reports as snoozing at the current
		/// maturity; they write zeros. Only Awake elements take part in the section equilibrium.
		/// </summary>
		public enum ElementStateType
		{
			Sleeping = 0,
			Snoozing = 1,
			Awake = 2,
		}

		/// <summary>
		/// Exactly one of these two is non-null; IsYoungConcrete tests the second.
		/// </summary>
		private PCMStateAbs MtrlState;
		private PCMStateAbsYC MtrlStateYC;

		/// <summary>
		/// Per-unit-area second moments of the triangle about vertex P(2), fixed by geometry and
		/// computed once in InitValues.
		/// </summary>
		private double IAxStart, IAyStart, IAxyStart;

		public PCBlock CBlock
		{
			get;
			private set;
		}

		public MHMElement MElement
		{
			get;
			private set;
		}

		public int[] NodeNr
		{
			get;
			private set;
		}

		public bool IsYoungConcrete
		{
			get { return MtrlStateYC != null; }
		}

		public ElementStateType State
		{
			get;
			private set;
		}

		public double GammaEA
		{
			get;
			private set;
		}

		public double GammaEAx
		{
			get;
			private set;
		}

		public double GammaEAy
		{
			get;
			private set;
		}

		public double DN0
		{
			get;
			private set;
		}

		public double DMx0
		{
			get;
			private set;
		}

		public double DMy0
		{
			get;
			private set;
		}

		public double GEIAx
		{
			get;
			private set;
		}

		public double GEIAy
		{
			get;
			private set;
		}

		public double GEIAxy
		{
			get;
			private set;
		}

		public double SigmaEl0
		{
			get;
			private set;
		}

		public double SigmaEl1
		{
			get;
			private set;
		}

		public double DSigma
		{
			get;
			private set;
		}

		public double SigmaRatEl0
		{
			get;
			private set;
		}

		public double SigmaRatEl1
		{
			get;
			private set;
		}

		public double EpsEl0
		{
			get;
			private set;
		}

		public double EpsEl1
		{
			get;
			private set;
		}

		public double DEps
		{
			get;
			private set;
		}

		public double EpsRatEl0
		{
			get;
			private set;
		}

		public double EpsRatEl1
		{
			get;
			private set;
		}

		/// <summary>
		/// True only between TimeStepPreUpdateState and TimeStepPostUpdateState of the step where a
		/// temperature first appears for this element.
		/// </summary>
		public bool WillWakeupNext
		{
			get
			{
				return double.IsNaN(TEl0) && !double.IsNaN(TEl1);
			}
		}

		/// <summary>
		/// NaN marks an element with no valid mean temperature yet.
		/// </summary>
		private double TEl0 = double.NaN;
		private double TEl1 = double.NaN;
		private double teEl0 = 0.0;
		private double teEl1 = 0.0;
		private double FccEl0 = 0.0;
		private double FccEl1 = 0.0;
		private double FctEl0 = 0.0;
		private double FctEl1 = 0.0;
		/// <summary>
		/// Scales the thermal and shrinkage strain increments; it keeps 1.0 unless
		/// TimeStepCalcStart runs while Awake.
		/// </summary>
		private double InnerLoadFactor = 1.0;
		/// <summary>
		/// Latches: once set it is never cleared here.
		/// </summary>
		private bool CrackSafetyFailed = false;
		public double? CrackSafetyMaxStressRatio = null;

		public PCElement(PCBlock block, MHMElement mel)
		{
			CBlock = block;
			MElement = mel;
			// Back-link so the mesh element can find this element.
			mel.Tag = this;
			NodeNr = new int[3];
			if (CBlock.IsYoungConcrete)
			{
				CrackSafetyMaxStressRatio = CBlock.CrackSafetyMaxStressRatio;
				MtrlStateYC = CBlock.YCMtrl.GetNewState();
				MtrlState = null;
			}
			else
			{
				MtrlState = CBlock.Mtrl.GetNewState();
				MtrlStateYC = null;
			}
		}

		public override GPoint P(int i)
		{
			return MElement.P(i);
		}

		/// <summary>
		/// Copies the three mesh-point indices into NodeNr and raises nnmax through the ref, so a
		/// variable shared across all elements ends up holding the largest node index.
		/// </summary>
		public void Connect(ref int nnmax)
		{
			for (int a = 0; a < 3; a++)
			{
				NodeNr[a] = MElement.Points[a].CalcIndex;
				if (nnmax < NodeNr[a])
					nnmax = NodeNr[a];
			}
		}

		/// <summary>
		/// Must run after the temperature results hold their first data, since it reads step 0 of
		/// Temperature, Maturity and Strength. A zero or negative area throws, because later
		/// stiffness sums would be meaningless.
		/// </summary>
		public void InitValues()
		{
			if (Area <= 0.0)
				throw new UnrecoverableException(Xlator.X("Elementvolymen är noll"));

			// With P(2) as origin and a, b the other vertices, integral of y squared over the
			// triangle is Area*(ya²+yb²+ya·yb)/6; Area is left out here and enters later through
			// GammaEA. Example: P2=(0,0), P0=(1,0), P1=(0,1) gives 1/6, times area 0.5 gives 1/12.
			IAxStart = (P(0).Y - P(2).Y) * (P(0).Y - P(2).Y) / 6.0;
			IAxStart += (P(1).Y - P(2).Y) * (P(1).Y - P(2).Y) / 6.0;
			IAxStart += (P(0).Y - P(2).Y) * (P(1).Y - P(2).Y) / 6.0;

			IAyStart = (P(0).X - P(2).X) * (P(0).X - P(2).X) / 6.0;
			IAyStart += (P(1).X - P(2).X) * (P(1).X - P(2).X) / 6.0;
			IAyStart += (P(0).X - P(2).X) * (P(1).X - P(2).X) / 6.0;

			// Product moment uses cross terms at half weight, hence the /12 lines.
			IAxyStart = (P(0).X - P(2).X) * (P(0).Y - P(2).Y) / 6.0;
			IAxyStart += (P(1).X - P(2).X) * (P(1).Y - P(2).Y) / 6.0;
			IAxyStart += (P(0).X - P(2).X) * (P(1).Y - P(2).Y) / 12.0;
			IAxyStart += (P(1).X - P(2).X) * (P(0).Y - P(2).Y) / 12.0;

			SigmaEl0 = 0.0;
			SigmaEl1 = 0.0;
			DSigma = 0.0;
			SigmaRatEl0 = 0.0;
			EpsEl0 = 0.0;
			DEps = 0.0;
			EpsRatEl0 = 0.0;

			double[] temp = new double[3];
			TEl0 = double.NaN;
			temp[0] = CBlock.Comp.Results.Temperature.Data[0][MElement.ResultIndex, 0];
			temp[1] = CBlock.Comp.Results.Temperature.Data[0][MElement.ResultIndex, 1];
			temp[2] = CBlock.Comp.Results.Temperature.Data[0][MElement.ResultIndex, 2];
			// A single NaN corner temperature leaves TEl0 as NaN, making the element Sleeping.
			if (!double.IsNaN(temp[0]) && !double.IsNaN(temp[1]) && !double.IsNaN(temp[2]))
				TEl0 = temp.Sum() / 3.0;

			if (double.IsNaN(TEl0))
			{
				State = ElementStateType.Sleeping;
			}
			else if (CBlock.IsYoungConcrete)
			{
				if (double.IsNaN(TEl0))
				{
					State = ElementStateType.Sleeping;
				}
				else
				{
					double[] mat = new double[3];
					mat[0] = CBlock.Comp.Results.Maturity.Data[0][MElement.ResultIndex, 0];
					mat[1] = CBlock.Comp.Results.Maturity.Data[0][MElement.ResultIndex, 1];
					mat[2] = CBlock.Comp.Results.Maturity.Data[0][MElement.ResultIndex, 2];
					teEl0 = mat.Sum() / 3.0;

					double[] fcc = new double[3];
					fcc[0] = CBlock.Comp.Results.Strength.Data[0][MElement.ResultIndex, 0];
					fcc[1] = CBlock.Comp.Results.Strength.Data[0][MElement.ResultIndex, 1];
					fcc[2] = CBlock.Comp.Results.Strength.Data[0][MElement.ResultIndex, 2];
					// Strength is scaled by 1e6 here and divided by 1e6 again when written out.
					FccEl0 = fcc.Sum() / 3.0 * 1e6;
					FctEl0 = 0.0;

					if (MtrlStateYC.IsSnoozing(teEl0))
						State = ElementStateType.Snoozing;
					else
						State = ElementStateType.Awake;
				}
			}
			else
			{
				FccEl0 = MtrlState.Fcc;
				FctEl0 = MtrlState.Fct;
				State = ElementStateType.Awake;
			}
		}

		/// <summary>
		/// Reads end-of-step corner values from the result caches, falls back to start values where
		/// they are NaN, advances the material state over the step and returns the new State.
		/// </summary>
		public ElementStateType TimeStepPreUpdateState(TimeHourDouble t0, TimeHourDouble t1)
		{
			// Step length in days, e.g. 36 hours gives 1.5.
			double td = (t1 - t0).Hours / 24.0;

			double[] temp = new double[3];
			TEl1 = double.NaN;
			temp[0] = CBlock.Comp.Results.Temperature.Cache[MElement.ResultIndex, 0];
			temp[1] = CBlock.Comp.Results.Temperature.Cache[MElement.ResultIndex, 1];
			temp[2] = CBlock.Comp.Results.Temperature.Cache[MElement.ResultIndex, 2];
			if (!double.IsNaN(temp[0]) && !double.IsNaN(temp[1]) && !double.IsNaN(temp[2]))
				TEl1 = temp.Sum() / 3.0;

			// Keeps an element that once had a temperature from dropping back to Sleeping when its
			// new values are missing.
			if (double.IsNaN(TEl1) && !double.IsNaN(TEl0))
			{
				TEl1 = TEl0;
			}

			if (CBlock.IsYoungConcrete)
			{
				if (double.IsNaN(TEl1))
				{
					State = ElementStateType.Sleeping;
					return State;
				}

				double[] mat = new double[3];
				mat[0] = CBlock.Comp.Results.Maturity.Cache[MElement.ResultIndex, 0];
				mat[1] = CBlock.Comp.Results.Maturity.Cache[MElement.ResultIndex, 1];
				mat[2] = CBlock.Comp.Results.Maturity.Cache[MElement.ResultIndex, 2];
				teEl1 = mat.Sum() / 3.0;
				if (double.IsNaN(teEl1) && !double.IsNaN(teEl0))
				{
					teEl1 = teEl0;
				}

				double[] fcc = new double[3];
				fcc[0] = CBlock.Comp.Results.Strength.Cache[MElement.ResultIndex, 0];
				fcc[1] = CBlock.Comp.Results.Strength.Cache[MElement.ResultIndex, 1];
				fcc[2] = CBlock.Comp.Results.Strength.Cache[MElement.ResultIndex, 2];
				FccEl1 = fcc.Sum() / 3.0 * 1e6;
				if (double.IsNaN(FccEl1) && !double.IsNaN(FccEl0))
				{
					FccEl1 = FccEl0;
				}

				// Passes mean temperature, temperature change, geometric mean of start and end
				// maturity, end maturity and end strength.
				MtrlStateYC.SetNewTimeStep(td, (TEl0 + TEl1) / 2.0, TEl1 - TEl0, Math.Sqrt(teEl0 * teEl1), teEl1, FccEl1);
				FctEl1 = MtrlStateYC.Fct;

				// The snoozing test uses the start-of-step maturity.
				if (MtrlStateYC.IsSnoozing(teEl0))
				{
					State = ElementStateType.Snoozing;
				}
				else
				{
					State = ElementStateType.Awake;
				}
			}
			else
			{
				MtrlState.SetNewTimeStep(td, (TEl0 + TEl1) / 2.0, TEl1 - TEl0);
				FccEl1 = MtrlState.Fcc;
				FctEl1 = MtrlState.Fct;
				State = ElementStateType.Awake;
			}

			// The previous step's stress increment, cut to a tenth, becomes the starting guess
			// that IterCalcStart adds to SigmaEl0.
			DSigma /= 10.0;

			return State;
		}

		/// <summary>
		/// Only Awake elements query the inner load at their centroid; others keep the previous
		/// factor.
		/// </summary>
		public void TimeStepCalcStart()
		{
			if (State == ElementStateType.Awake)
				InnerLoadFactor = CBlock.InnerLoad.GetInnerLoad(Center);
		}

		/// <summary>
		/// Updates the material state with the current stress estimate and sets GammaEA, the
		/// element's effective axial stiffness E·Gamma·Area; non-Awake elements get zero so they
		/// drop out of every section sum.
		/// </summary>
		public void IterCalcStart()
		{
			if (State == ElementStateType.Awake)
			{
				if (IsYoungConcrete)
				{
					// Arguments are end stress, mid-step stress, temperature change, mean tensile
					// strength and mean maturity.
					MtrlStateYC.SetNewIter(SigmaEl0 + DSigma, SigmaEl0 + DSigma / 2.0, TEl1 - TEl0, (FctEl0 + FctEl1) / 2.0, (teEl0 + teEl1) / 2.0);
					GammaEA = MtrlStateYC.Emodulus * MtrlStateYC.Gamma * Area;
				}
				else
				{
					MtrlState.SetNewIter(SigmaEl0 + DSigma);
					GammaEA = MtrlState.Emodulus * MtrlState.Gamma * Area;
				}
			}
			else
				GammaEA = 0.0;
			// Stiffness-weighted first moments about the origin.
			GammaEAx = GammaEA * Center.X;
			GammaEAy = GammaEA * Center.Y;
		}

		/// <summary>
		/// Moves the second moments to axes through (xcen, ycen) by the parallel-axis rule and
		/// computes the force and moments from restrained free strain.
		/// </summary>
		public void IterSetNewCenterLine(double xcen, double ycen)
		{
			if (State != ElementStateType.Awake)
			{
				GEIAx = GEIAy = GEIAxy = 0.0;
				DN0 = DMx0 = DMy0 = 0.0;
				return;
			}

			GEIAx = IAxStart;
			// With d = P2.Y − ycen, integral (y′+d)² = I′ + 2d·(ya+yb)/3 + d², per unit area.
			GEIAx += 2.0 * (P(0).Y - P(2).Y) * (P(2).Y - ycen) / 3.0;
			GEIAx += 2.0 * (P(1).Y - P(2).Y) * (P(2).Y - ycen) / 3.0;
			GEIAx += (P(2).Y - ycen) * (P(2).Y - ycen);
			GEIAx *= GammaEA;

			GEIAy = IAyStart;
			GEIAy += 2.0 * (P(0).X - P(2).X) * (P(2).X - xcen) / 3.0;
			GEIAy += 2.0 * (P(1).X - P(2).X) * (P(2).X - xcen) / 3.0;
			GEIAy += (P(2).X - xcen) * (P(2).X - xcen);
			GEIAy *= GammaEA;

			GEIAxy = IAxyStart;
			GEIAxy += (P(0).X - P(2).X) * (P(2).Y - ycen) / 3.0;
			GEIAxy += (P(0).Y - P(2).Y) * (P(2).X - xcen) / 3.0;
			GEIAxy += (P(1).X - P(2).X) * (P(2).Y - ycen) / 3.0;
			GEIAxy += (P(1).Y - P(2).Y) * (P(2).X - xcen) / 3.0;
			GEIAxy += (P(2).X - xcen) * (P(2).Y - ycen);
			GEIAxy *= GammaEA;

			// DN0 is the axial force the element would carry at zero imposed strain, so
			// DSigma·Area = GammaEA·DEps + DN0 holds for the increment computed in
			// IterCalcPrelResults.
			if (IsYoungConcrete)
			{
				DN0 = MtrlStateYC.DeTCorr + MtrlStateYC.DeSHCorr;
				DN0 *= InnerLoadFactor * MtrlStateYC.Emodulus;
				DN0 += MtrlStateYC.DSigmaRelax;
				DN0 *= -MtrlStateYC.Gamma * Area;
			}
			else
			{
				DN0 = MtrlState.DeT;
				DN0 *= InnerLoadFactor * MtrlState.Emodulus;
				DN0 += MtrlState.DSigmaRelax;
				DN0 *= -MtrlState.Gamma * Area;
			}
			// Moments of DN0 about the new centre line, lever arm taken at the centroid.
			DMx0 = DN0 * (Center.Y - ycen);
			DMy0 = DN0 * (Center.X - xcen);
		}

		/// <summary>
		/// Applies a plane-strain field: centre strain depscen plus curvatures dkx, dky times
		/// centroid distance.
		/// </summary>
		public void IterCalcPrelResults(double depscen, double dkx, double dky, double xcen, double ycen)
		{
			if (State != ElementStateType.Awake)
			{
				DEps = 0.0;
				DSigma = 0.0;
				return;
			}

			// Example: depscen=1e-4, dkx=2e-4, Center.Y−ycen=0.5, dky=0 gives DEps=2e-4.
			DEps = depscen + dkx * (Center.Y - ycen) + dky * (Center.X - xcen);
			if (IsYoungConcrete)
			{
				DSigma = -MtrlStateYC.DeTCorr - MtrlStateYC.DeSHCorr;
				DSigma *= InnerLoadFactor;
				DSigma += DEps;
				DSigma *= MtrlStateYC.Emodulus;
				DSigma -= MtrlStateYC.DSigmaRelax;
				DSigma *= MtrlStateYC.Gamma;
			}
			else
			{
				DSigma = -MtrlState.DeT;
				DSigma *= InnerLoadFactor;
				DSigma += DEps;
				DSigma *= MtrlState.Emodulus;
				DSigma -= MtrlState.DSigmaRelax;
				DSigma *= MtrlState.Gamma;
			}
		}

		/// <summary>
		/// Adds the converged increments to the start values and hands the mechanical strain, total
		/// minus scaled free strain, to the material state.
		/// </summary>
		public void SetTimestepResult()
		{
			if (State != ElementStateType.Awake)
			{
				EpsEl1 = 0.0;
				SigmaEl1 = 0.0;
				SigmaRatEl1 = 0.0;
				EpsRatEl1 = 0.0;
				return;
			}

			EpsEl1 = EpsEl0 + DEps;
			SigmaEl1 = SigmaEl0 + DSigma;
			if (IsYoungConcrete)
			{
				MtrlStateYC.FinalizeTimeStep(DEps - InnerLoadFactor * (MtrlStateYC.DeTCorr + MtrlStateYC.DeSHCorr), SigmaEl1);
				SigmaRatEl1 = MtrlStateYC.SigmaRat1;
				EpsRatEl1 = MtrlStateYC.EpsRat1;
				// Flags the element the first time its stress ratio exceeds the block's limit;
				// skipped when no limit is set.
				if (!CrackSafetyFailed &&
				    CrackSafetyMaxStressRatio != null &&
				    (SigmaRatEl1 > CrackSafetyMaxStressRatio.Value))
				{
					CrackSafetyFailed = true;
				}
			}
			else
			{
				MtrlState.FinalizeTimeStep(DEps - InnerLoadFactor * MtrlState.DeT, SigmaEl1);
				SigmaRatEl1 = MtrlState.SigmaRat1;
				EpsRatEl1 = MtrlState.EpsRat1;
			}
		}

		/// <summary>
		/// Makes the end-of-step values the next step's start values; must follow
		/// SetTimestepResult.
		/// </summary>
		public void TimeStepPostUpdateState()
		{
			TEl0 = TEl1;
			SigmaEl0 = SigmaEl1;
			SigmaRatEl0 = SigmaRatEl1;
			EpsEl0 = EpsEl1;
			EpsRatEl0 = EpsRatEl1;
			FccEl0 = FccEl1;
			FctEl0 = FctEl1;
			if (CBlock.IsYoungConcrete)
			{
				teEl0 = teEl1;
				FccEl0 = FccEl1;
			}
		}

		/// <summary>
		/// Only Awake elements add into the block's per-node sums and counts, one entry per corner
		/// node.
		/// </summary>
		public void CollectResultsForAveraging()
		{
			if (State == ElementStateType.Sleeping)
				return;
			if (State == ElementStateType.Snoozing)
				return;
			for (int a = 0; a < 3; a++)
			{
				CBlock.ResSigma[NodeNr[a]] += SigmaEl1;
				CBlock.ResSigmaCount[NodeNr[a]]++;
				CBlock.ResSigmaRat[NodeNr[a]] += SigmaRatEl1;
				CBlock.ResSigmaRatCount[NodeNr[a]]++;
				CBlock.ResEps[NodeNr[a]] += EpsEl1;
				CBlock.ResEpsCount[NodeNr[a]]++;
				CBlock.ResEpsRat[NodeNr[a]] += EpsRatEl1;
				CBlock.ResEpsRatCount[NodeNr[a]]++;
				if (IsYoungConcrete)
				{
					CBlock.ResEEffective[NodeNr[a]] += MtrlStateYC.Emodulus;
					CBlock.ResEEfectiveCount[NodeNr[a]] += 1;
				}
				else
				{
					CBlock.ResEEffective[NodeNr[a]] += MtrlState.Emodulus;
					CBlock.ResEEfectiveCount[NodeNr[a]] += 1;
				}
				CBlock.ResFct[NodeNr[a]] += FctEl1;
				CBlock.ResFctCount[NodeNr[a]]++;
			}
		}

		/// <summary>
		/// Writes start-of-step values for the first result frame: NaN for Sleeping, zero for
		/// Snoozing, converted values otherwise.
		/// </summary>
		public void SetupFirstResults(float[,] rsig, float[,] rsigrat, float[,] reps, float[,] repsrat, float[,] rfct, float[,] ree)
		{
			if (State == ElementStateType.Sleeping)
			{
				for (int a = 0; a < 3; a++)
				{
					rsig[MElement.ResultIndex, a] = float.NaN;
					rsigrat[MElement.ResultIndex, a] = float.NaN;
					reps[MElement.ResultIndex, a] = float.NaN;
					repsrat[MElement.ResultIndex, a] = float.NaN;
					ree[MElement.ResultIndex, a] = float.NaN;
					rfct[MElement.ResultIndex, a] = float.NaN;
				}
			}
			else if (State == ElementStateType.Snoozing)
			{
				for (int a = 0; a < 3; a++)
				{
					rsig[MElement.ResultIndex, a] = 0.0f;
					rsigrat[MElement.ResultIndex, a] = 0.0f;
					reps[MElement.ResultIndex, a] = 0.0f;
					repsrat[MElement.ResultIndex, a] = 0.0f;
					ree[MElement.ResultIndex, a] = 0.0f;
					rfct[MElement.ResultIndex, a] = 0.0f;
				}
			}
			else
			{
				for (int a = 0; a < 3; a++)
				{
					rsig[MElement.ResultIndex, a] = (float)(SigmaEl0 / 1e6);
					rsigrat[MElement.ResultIndex, a] = (float)SigmaRatEl0;
					// Strain is written multiplied by 1e6; stiffness is divided by 1e9.
					reps[MElement.ResultIndex, a] = (float)(EpsEl0 / 1e-6);
					repsrat[MElement.ResultIndex, a] = (float)EpsRatEl0;
					rfct[MElement.ResultIndex, a] = (float)(FctEl0 / 1e6);
					if (IsYoungConcrete)
						ree[MElement.ResultIndex, a] = (float)(MtrlStateYC.Emodulus / 1e9);
					else
						ree[MElement.ResultIndex, a] = (float)(MtrlState.Emodulus / 1e9);
				}
			}
		}

		public void CollectResults(float[,] rsig, float[,] rsigrat, float[,] reps, float[,] repsrat, float[,] rfct, float[,] ree)
		{
			if (State == ElementStateType.Sleeping)
			{
				// A sleeping element that has a temperature writes zeros instead of NaN.
				float v = double.IsNaN(TEl1) ? float.NaN : 0.0f;
				for (int a = 0; a < 3; a++)
				{
					rsig[MElement.ResultIndex, a] = v;
					rsigrat[MElement.ResultIndex, a] = v;
					reps[MElement.ResultIndex, a] = v;
					repsrat[MElement.ResultIndex, a] = v;
					ree[MElement.ResultIndex, a] = v;
					rfct[MElement.ResultIndex, a] = v;
				}
			}
			else if (State == ElementStateType.Snoozing)
			{
				for (int a = 0; a < 3; a++)
				{
					rsig[MElement.ResultIndex, a] = 0.0f;
					rsigrat[MElement.ResultIndex, a] = 0.0f;
					reps[MElement.ResultIndex, a] = 0.0f;
					repsrat[MElement.ResultIndex, a] = 0.0f;
					ree[MElement.ResultIndex, a] = 0.0f;
					rfct[MElement.ResultIndex, a] = 0.0f;
				}
			}
			else
			{
				// Reads the block's per-node arrays, which CollectResultsForAveraging fills, so
				// corners shared with other elements get the same values.
				for (int a = 0; a < 3; a++)
				{
					rsig[MElement.ResultIndex, a] = (float)(CBlock.ResSigma[NodeNr[a]] / 1e6);
					rsigrat[MElement.ResultIndex, a] = (float)CBlock.ResSigmaRat[NodeNr[a]];
					reps[MElement.ResultIndex, a] = (float)(CBlock.ResEps[NodeNr[a]] / 1e-6);
					repsrat[MElement.ResultIndex, a] = (float)CBlock.ResEpsRat[NodeNr[a]];
					ree[MElement.ResultIndex, a] = (float)(CBlock.ResEEffective[NodeNr[a]] / 1e9);
					rfct[MElement.ResultIndex, a] = (float)(CBlock.ResFct[NodeNr[a]] / 1e6);
				}
			}
		}

		/// <summary>
		/// Writes only for young concrete; other elements leave their entry unchanged.
		/// </summary>
		public void CollectCrackSafetyFailed(bool[] tme)
		{
			if (IsYoungConcrete)
			{
				tme[MElement.ResultIndex] = CrackSafetyFailed;
			}
		}
	}
}

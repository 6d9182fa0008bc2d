/*
 * Fits a preliminary strength-parameter set to the strength points of water baths whose target
 * temperature lies within 2 of 20, using a nonlinear auto-search. Callers check CanSearch and then
 * run Search, which fills UsedPoints and SearchRes and sets SelIndex. GetPrelFccParam then reads
 * the selected result, and Valid reports whether one is selected. An import-change event clears
 * the result and announces MFPrelFccAdapChanged, and HandleCMMEvent relays each event to the
 * linked MatFcc unless that object sent it. The nested Problem supplies the squared-error
 * objective and its gradient over the three parameters.
 */
using System;
using System.Collections.Generic;
using TELVINO.ConTeSt.MiscNum.Opt;
using System.ComponentModel;
using TELVINO.ConTeSt.Serialization;
using static TELVINO.ConTeSt.MtrlCalcBO.Notifies;


namespace TELVINO.ConTeSt.MtrlCalcBO
{
	/// <summary>
	/// Description of AdaptPrelFcc.
	/// </summary>
	/// 
	
	[CanonicalTarget("A0DC2A7B-AEB7-48A7-9F6A-01B430B3EBC6", Scope.Process)]
	public class AdaptPrelFcc : ICMMEventHandler, IPostRealize
	{
		[CanonicalExclude]
		public Notifies.NotifyNoArgs NotifyInvalidated { get; set; }

		/// <summary>
		/// Bounds and settings for the three fitted parameters; PostRealizeAction repairs its error
		/// limit.
		/// </summary>
		NLOptAutoSearchParams AParams;

		/// <summary>
		/// Concretemix proragated from
		/// </summary>		
		public ConcreteMix AMix { get; private set; }

		public MatFcc AMatFcc { get; private set; }

		/// <summary>
		/// Search results if calculated. Result summanry used if available.
		/// </summary>
		public NLOptAutoSearch SearchRes { get; private set; }

		/// <summary>
		/// Information about search result used.
		/// </summary>
		public int SelIndex { get; set; }

		/// <summary>
		/// Points used an collected when performing search. Not needed to be saved, only for display.
		/// </summary>
		public List<PointDofD> UsedPoints { get; private set; }

		/// <summary>
		/// Adds each used point as (X, Y) in list order; with no points, no changes are added to
		/// the function.
		/// </summary>
		public Misc.LinearFuncOfDouble GetUsedPointsAsFunc()
		{
			Misc.LinearFuncOfDouble res = new Misc.LinearFuncOfDouble(true);

			foreach (PointDofD p in this.UsedPoints)
			{
				res.AddChange(p.X, p.Y);
			}

			return res;
		}

		protected AdaptPrelFcc(CanonicalTargetAttribute ct)
		{
			TELVINOReleaseCheck.Control();
		}


		/// <summary>
		/// A stored MaxSearchError of zero or less becomes 0.1, the same value the mix-based
		/// constructor passes to NLOptAutoSearchParams.
		/// </summary>
		public void PostRealizeAction()
		{
			if (AParams.MaxSearchError <= 0)
			{
				AParams.MaxSearchError = 0.1; /* SERIAL REPAIR for backward compatibility */
			}
		}

		/// <summary>
		/// AMatFcc is left unset here; it is bound from AMix when a MixCreated event arrives.
		/// </summary>
		public AdaptPrelFcc(ConcreteMix mix)
		{
			TELVINOReleaseCheck.Control();
			AMix = mix;

			UsedPoints = new List<PointDofD>();
			this.SelIndex = -1;
			SearchRes = null;

			// Index 0 feeds the Fcc28d term, 1 the S term and 2 the Ncc28d term, as the gradient
			// in Problem shows.
			double[] xmin = new double[] { 5.0, 0.01, 0.1 };
			double[] xmax = new double[] { 100, 0.9, 0.9 };
			int[] div = new int[] { 10, 10, 10 };
			AParams = new NLOptAutoSearchParams(xmin, xmax, div, 0.1);
		}

		/// <summary>
		/// Deep-copies points, search result and parameters, so the copy can be searched or cleared
		/// without touching a; the mix and MatFcc come from the arguments instead.
		/// </summary>
		public AdaptPrelFcc(ConcreteMix mix, MatFcc matfcc, AdaptPrelFcc a)
		{
			//	Constructor used when copying.

			AMix = mix; AMatFcc = matfcc;

			UsedPoints = new List<PointDofD>();
			foreach (PointDofD p in a.UsedPoints)
			{
				UsedPoints.Add(new PointDofD(p));
			}
			SelIndex = a.SelIndex;
			if (a.SearchRes == null)
			{
				SearchRes = null;
			}
			else
			{
				SearchRes = new NLOptAutoSearch(a.SearchRes);
			}
			AParams = new NLOptAutoSearchParams(a.AParams);
		}


		#region ICMMEventHandler

		public void HandleCMMEvent(CMMEvent e, ICMMEventHandler source)
		{
			switch (e.Type)
			{
				case CMMEvent.EventType.MixCreated:
					this.AMatFcc = AMix.AMatFcc;
					break;

				// The old fit was made from the previous import, so result, selection and points
				// are dropped before listeners are told.
				case CMMEvent.EventType.MFImportChanged:
					this.SearchRes = null;
					this.SelIndex = -1;
					this.UsedPoints.Clear();

					if (NotifyInvalidated != null) NotifyInvalidated();

					this.Changed();
					break;
			}
			// Relaying only when the MatFcc did not send the event keeps the two objects from
			// passing it back and forth.
			if (source != AMatFcc) AMatFcc.HandleCMMEvent(e, this);
		}

		public void Changed()
		{
			// A null source means this event is also relayed to AMatFcc.
			HandleCMMEvent(new CMMEvent(CMMEvent.EventType.MFPrelFccAdapChanged), null);
		}
		#endregion


		public bool SearchNeeded()
		{
			return (this.SearchRes == null);
		}

		/// <summary>
		/// Counts strength points only in baths within 2 of 20 that pass Valid, whose errors also
		/// go into errlist. For example, baths at 19 and 22 count and one at 23 does not. A total
		/// of 2 or fewer adds a message when errlist is given and returns false, so at least 3
		/// points are needed.
		/// </summary>
		public bool CanSearch(List<string> errlist)
		{
			
			int n = 0;
			foreach (WaterBath wb in this.AMatFcc.ListWaterBath)
			{
				if (Math.Abs(wb.TargetTemp - 20) <= 2 && wb.Valid(errlist))
				{
					n += wb.Fcc.Count;
				}
			}
			if ((n <= 2) && (errlist != null)) errlist.Add(MiscNoSer.Xlator.XI("9f313903-20fb-4acd-94a0-8187c7a2b958", "Totala antalet hållfasthetspunkter för beräkning lägre än 3."));
			return (n> 2);
		}

	
		public void Search(BackgroundWorker worker, DoWorkEventArgs workargs)
		{
			// Select active WB (there are no cntrol that only one WB is used check this)

			UsedPoints.Clear();
			// Uses the same bath filter as CanSearch but collects no errors; each qualifying bath
			// appends its points to UsedPoints using a fixed MatParam.
			foreach (WaterBath wb in this.AMatFcc.ListWaterBath)
			{
				if (Math.Abs(wb.TargetTemp - 20) <= 2 && wb.Valid(null))
				{
					wb.GetTeFccPoints(new MatParam(0,1,4000,0.3), UsedPoints);
				}
			}

			// Step sizes per parameter, in the same index order as the bounds.
			double[] dx = new double[] { 0.1, 1e-3, 1e-3 };
			NLOptCtrlParams cpar = new NLOptCtrlParams(AParams.MaxSearchError);

			Problem p = new Problem(UsedPoints);
			this.SearchRes = new NLOptAutoSearch(p, AParams, dx, cpar, worker, workargs);
			// A cancelled run keeps no result and sets SelIndex to -1, so SearchNeeded stays true.
			if (workargs.Cancel || worker.CancellationPending)
			{
				SearchRes = null;
				SelIndex = -1;
				return;
			}
			// The first entry of the search result is selected.
			SelIndex = 0;

		}

		public bool Valid(List<string> errlist)
		{
			if (SelIndex < 0 && (errlist != null)) errlist.Add(MiscNoSer.Xlator.XI("0e95590a-b29a-4d77-92c7-a317f7b42f65", "Preliminär beräkning av hållfasthet ej utförd."));
			return (SelIndex >=0);
		}


		/// <summary>
		/// Returns null until a result is selected; otherwise it maps X[0], X[1] and X[2] of the
		/// selected entry into a new FccParam.
		/// </summary>
		public FccParam GetPrelFccParam()
		{
			if (SelIndex >= 0)
			{
				return new FccParam(SearchRes[SelIndex].X[0], SearchRes[SelIndex].X[1], SearchRes[SelIndex].X[2]);
			}
			return null;
		}


		/// <summary>
		/// Search objective: SetX loads a candidate, Error sums the squared misfit of FccRef(X)
		/// against Y over all points, and GradError is its gradient. SetX must be called before
		/// Error or GradError, because Fccp is unset until then.
		/// </summary>
		class Problem : INLOptProbCloneable
		{
			public int Dim { get; private set; }

			private FccParam Fccp;
			private int Cnr;

			private List<PointDofD> TeFccPoints;

			public Problem(List<PointDofD> tefcc)
			{
				this.TeFccPoints = tefcc;
				Dim = 3;
				Cnr = 0;
			}
			public Problem(Problem p, int cnr)
			{
				this.TeFccPoints = new List<PointDofD>();
				// Each clone gets its own point copies, so it never shares point objects with the
				// original.
				p.TeFccPoints.ForEach(x => TeFccPoints.Add(new PointDofD(x)));
				Dim = 3;
				Cnr = cnr;
			}
			public INLOptProbCloneable GetClone(int cnr = 0)
			{
				return new Problem(this, cnr);
			}

			public void SetX(double[] x)
			{
				this.Fccp = new FccParam(x[0], x[1], x[2]);
			}

			public double Error
			{
				get
				{
					double res = 0;
					foreach (PointDofD p in this.TeFccPoints)
					{
						// For example, a point with X=7 and Y=30 where FccRef(7)=28 adds (30−28)²
						// = 4.
						res += Math.Pow(p.Y - Fccp.FccRef(p.X), 2);
					}
					return res;
				}
			}
			public double ErrorSizefactor { get { return TeFccPoints.Count; } }

			public double[] GradError
			{
				get
				{

					double[] res = new double[Dim];
					for (int i = 0; i < 3; i++) res[i] = 0;

					foreach (PointDofD p in this.TeFccPoints)
					{
						// The derivative of (Y−FccRef)² is −2·(Y−FccRef)·dFccRef/dparam, summed
						// over the points for each parameter.
						res[0] -= 2 * (p.Y - Fccp.FccRef(p.X)) * Fccp.DFccRefDFcc28d(p.X);
						res[1] -= 2 * (p.Y - Fccp.FccRef(p.X)) * Fccp.DFccRefDS(p.X);
						res[2] -= 2 * (p.Y - Fccp.FccRef(p.X)) * Fccp.DFccRefDNcc28d(p.X);
					}
					return res;
				}
			}

		}

	}
}

/*
 * Fits reference strength parameters to user-selected test points grouped by water bath, and lets
 * the first and third parameters be locked. Search rebuilds the bath groups from AMatFcc.APointSel
 * and copies the lock settings into AParams. It then runs GetNewte on the groups with the adapted
 * material parameters and runs the nonlinear auto-search, after which SelIndex picks a result.
 * AMix.AStructure.UsedRefFcc decides whether the fitted result, a known parameter set from the mix
 * structure, or nothing is used, and Valid, GetRefFccParam and both GetRes overloads follow that
 * mode. Changes to the material, its adaptation, the import or the preliminary fit clear the
 * result through HandleCMMEvent.
 */
using System;
using System.Collections.Generic;
using TELVINO.ConTeSt.MiscNum.Opt;
using TELVINO.ConTeSt.Serialization;
using System.ComponentModel;

namespace TELVINO.ConTeSt.MtrlCalcBO
{
	/// <summary>
	/// Description of AdaptFcc.
	/// </summary>
	/// 
	
	[CanonicalTarget("14A52C72-E66A-4BD8-9682-11D7CC87D5CD", Scope.Process)]
	public class AdaptRefFcc : ICMMEventHandler, IPostRealize
	{
		[CanonicalExclude]
		public Notifies.NotifyNoArgs NotifyInvalidated { get; set; }

		/// <summary>
		/// Concretemix proragated from
		/// </summary>		
		public ConcreteMix AMix { get; private set; }

		/// <summary>
		/// Left unset by the mix-based constructor and bound from AMix on MixCreated.
		/// </summary>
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
		/// Points used as input for search.
		/// </summary>
		public List<WBPoints> WBP { get; private set; }

		/// <summary>
		/// Search overwrites the lock flags and locked values at indices 0 and 2 on every run.
		/// </summary>
		public NLOptAutoSearchParams AParams { get; private set; }


		/// <summary>
		/// When true, Search locks parameter 0 at Fcc28dLocked; LockNcc28d does the same for
		/// parameter 2 with Ncc28dLocked.
		/// </summary>
		public bool LockFcc28d { get; set; }
		public double Fcc28dLocked { get; set; }
		public bool LockNcc28d { get; set; }
		public double Ncc28dLocked { get; set; }

		protected AdaptRefFcc(CanonicalTargetAttribute ct)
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
		
		public AdaptRefFcc(ConcreteMix mix)
		{
			TELVINOReleaseCheck.Control();
            AMix = mix;

			SelIndex = -1;
			SearchRes = null;
			WBP = new List<WBPoints>();

			// Index 0 feeds the Fcc28d term, 1 the S term and 2 the Ncc28d term, as
			// Problem.GradError shows.
			double[] xmin = new double[] { 10.0, 0.01, 0.01 };
			double[] xmax = new double[] { 100, 0.99, 0.99 };
			int[] div = new int[] { 10, 10, 10 };
			AParams = new NLOptAutoSearchParams(xmin, xmax, div, 0.1);

			// Default locked values, which take effect only once the matching lock flag is turned
			// on.
			this.Ncc28dLocked = 0.50;
			this.Fcc28dLocked = 40.0;
			this.LockFcc28d = false;
			this.LockNcc28d = false;
		}

		/// <summary>
		/// Deep-copies search result, bath groups and parameters; the copied groups still refer to
		/// the same WaterBath objects, because WBPoints copies keep WB.
		/// </summary>
		public AdaptRefFcc(ConcreteMix mix, MatFcc matfcc, AdaptRefFcc a)
		{
			//	Constructor used when copying.

			AMix = mix; AMatFcc = matfcc;

			this.SelIndex = a.SelIndex;
			if (a.SearchRes == null)
			{
				SearchRes = null;
			}
			else
			{
				SearchRes = new NLOptAutoSearch(a.SearchRes);
			}
			WBP = new List<WBPoints>();
			foreach (WBPoints p in a.WBP)
			{
				WBP.Add(new WBPoints(p));
			}

			AParams = new NLOptAutoSearchParams(a.AParams);

			this.Ncc28dLocked = a.Ncc28dLocked;
			this.Fcc28dLocked = a.Fcc28dLocked;
			this.LockFcc28d = a.LockFcc28d;
			this.LockNcc28d = a.LockNcc28d;
		}


		#region ICMMEventHandler

		/// <summary>
		/// MixCreated binds AMatFcc, and the four change events listed below clear the result.
		/// </summary>
		public void HandleCMMEvent(CMMEvent e, ICMMEventHandler source)
		{
			switch (e.Type)
			{
				case CMMEvent.EventType.MixCreated:
					this.AMatFcc = AMix.AMatFcc;
					break;

				case CMMEvent.EventType.MatFccChanged:
				case CMMEvent.EventType.MFMatAdapChanged:
				case CMMEvent.EventType.MFImportChanged:
				case CMMEvent.EventType.MFPrelFccAdapChanged:
					// The event that InvalidateRes raises, MFRefFccAdapChanged, is not in this
					// list, so handling it does not trigger another invalidation.
					InvalidateRes();
					break;				
			}
			// Relaying only when the MatFcc did not send the event keeps the two objects from
			// passing it back and forth.
			if (source != AMatFcc) AMatFcc.HandleCMMEvent(e, this);
		}

		/// <summary>
		/// Clears result and selection, notifies listeners, then announces MFRefFccAdapChanged to
		/// this object and to AMatFcc.
		/// </summary>
		public void InvalidateRes()
		{
			this.SearchRes = null;
			this.SelIndex = -1;
			if (NotifyInvalidated != null) this.NotifyInvalidated();

			this.Changed();
		}

		public void Changed()
		{
			HandleCMMEvent(new CMMEvent(CMMEvent.EventType.MFRefFccAdapChanged), null);
		}
		#endregion


		public bool SearchNeeded()
		{
			return (this.SearchRes == null);
		}

		/// <summary>
		/// Fails at once if the adapted material is invalid; otherwise more than 4 used points are
		/// needed. For example, 4 points add a message and return false, while 5 pass.
		/// </summary>
		public bool CanSearch(List<string> errlist)
		{
			if (!AMatFcc.AdMat.Valid(errlist)) return false;

			if (this.AMatFcc.APointSel.GetUsedCount() <= 4 && (errlist != null)) errlist.Add(MiscNoSer.Xlator.XI("2d1c72f5-bf3a-4409-b3e9-7851e053f2c3", "Antalet valda hållfasthetspunkter för beräkning lägre än 5."));
			return (this.AMatFcc.APointSel.GetUsedCount() > 4);
		}

		/// <summary>
		/// Groups the selection by bath in list order, starting a new WBPoints whenever WBIndex
		/// differs from the previous point's. WBIndex values 0,0,1,1 give two groups, and 0,1,0
		/// gives three. A bath whose points are all unused still gets an empty group.
		/// </summary>
		private void GenerateWBList()
		{
			// Generate lists of WB with selected test points
			//    Create WB list
			WBP.Clear();
			// Starting at -1 forces a new group for the first point.
			int wbi = -1;
			WBPoints wbp = null;
			for (int i = 0; i < this.AMatFcc.APointSel.ListPoints.Count; i++)
			{
				if (AMatFcc.APointSel.ListPoints[i].WBIndex != wbi)
				{
					// Create new 
					wbi = AMatFcc.APointSel.ListPoints[i].WBIndex;
					wbp = new WBPoints(AMatFcc, wbi);
					this.WBP.Add(wbp);
				}

				if (AMatFcc.APointSel.ListPoints[i].Used)
				{
					// Only the point index is stored; te and fcc, which Error and GradError read,
					// stay at zero after this step.
					wbp.ListPoint.Add(new Point(AMatFcc.APointSel.ListPoints[i].PointIndex));
				}
			}
		}
        
		public void Search(BackgroundWorker worker, DoWorkEventArgs workargs)
		{
			// convert point sample to wb_list
			GenerateWBList();

			//	Set locked data if any

			AParams.IsLocked[0] = this.LockFcc28d;
			AParams.IsLocked[2] = this.LockNcc28d;

			AParams.LockedValueX[0] = this.Fcc28dLocked;
			AParams.LockedValueX[2] = this.Ncc28dLocked;

			//	Do search

			double[] dx = new double[] { 0.1, 1e-3, 1e-3 };
			NLOptCtrlParams cpar = new NLOptCtrlParams(AParams.MaxSearchError);

			// The Problem shares this.WBP, so GetNewte in its constructor works on the same groups
			// kept for display and copying.
			Problem p = new Problem(AMatFcc.AdMat.GetMatParam(), WBP);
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

		/// <summary>
		/// Computed mode needs a selected result, known mode always passes, not-used mode fails
		/// with a message, and any other value fails without one.
		/// </summary>
		public bool Valid(List<string> errlist)
		{
			switch (AMix.AStructure.UsedRefFcc)
			{
				case ConcreteMixStruct.UsedType.UTCalc:
					if (SelIndex < 0 && (errlist != null)) errlist.Add(MiscNoSer.Xlator.XI("37671ff7-a050-431b-a919-7d79bd75e058", "Beräkning av referenshållfasthet ej utförd."));
					return (SelIndex >= 0);

				case ConcreteMixStruct.UsedType.UTKnown:
					return true;

				case ConcreteMixStruct.UsedType.UTNotUsed:
					if (errlist != null) errlist.Add(MiscNoSer.Xlator.XI("06545923-9f1c-4611-954d-0be001ceda94", "Parametrar för referenshållfasthet ej använda."));
					return false;

				default:
					return false;
			}
		}

		/// <summary>
		/// In known mode the structure's own RefFccParams instance is returned, not a copy;
		/// computed mode returns null until a result is selected.
		/// </summary>
		public FccParam GetRefFccParam()
		{
			switch (AMix.AStructure.UsedRefFcc)
			{
				case ConcreteMixStruct.UsedType.UTCalc:
					if (SelIndex >= 0)
					{
						return new FccParam(SearchRes[SelIndex].X[0], SearchRes[SelIndex].X[1], SearchRes[SelIndex].X[2]);
					}
					return null;

				case ConcreteMixStruct.UsedType.UTKnown:
					return AMix.AStructure.RefFccParams;

				default:
					return null;
			}
		}

		/// <summary>
		/// Appends a status line for the current mode, followed by the parameter strings whenever a
		/// parameter set is in use.
		/// </summary>
		public void GetRes(List<String> ls)
		{
			switch (this.AMix.AStructure.UsedRefFcc)
			{
				case ConcreteMixStruct.UsedType.UTCalc:
					if (this.SelIndex < 0)
						ls.Add(MiscNoSer.Xlator.XI("d012dbac-e24e-4631-8fc9-592119fe4256", "Referenshållfasthet: ej giltig"));
					else
					{
						ls.Add(MiscNoSer.Xlator.XI("865b64dd-2cbd-45de-93d2-b291d23abb4c", "Referenshållfasthet: beräknad"));
					  this.GetRefFccParam().GetStrings(ls);
					}
					break;

				case ConcreteMixStruct.UsedType.UTKnown:
					ls.Add(MiscNoSer.Xlator.XI("012b54af-ccdc-4eba-926b-ce043f06ddee", "Referenshållfasthet: känd"));
					this.GetRefFccParam().GetStrings(ls);
					break;

				case ConcreteMixStruct.UsedType.UTNotUsed:
					ls.Add(MiscNoSer.Xlator.XI("92ee89c6-7fd0-4a9e-b2c4-fcf4783e980b", "Referenshållfasthet: ej använd"));
					break;
			}

		}
        
		/// <summary>
		/// Writes the active parameter set into mdt. Returns false, leaving mdt untouched, in
		/// not-used mode or when no computed result is selected.
		/// </summary>
		public bool GetRes(Materials.MDTYoungConcrete2013 mdt)
		{
			switch (this.AMix.AStructure.UsedRefFcc)
			{
				case ConcreteMixStruct.UsedType.UTCalc:
					if (this.SelIndex < 0) return false;
					this.GetRefFccParam().GetMDT(mdt);

					break;

				case ConcreteMixStruct.UsedType.UTKnown:
					this.GetRefFccParam().GetMDT(mdt);

					break;

				case ConcreteMixStruct.UsedType.UTNotUsed:
					return false;

			}
			return true;
		}

		/// <summary>
		/// Points chosen from one water bath, kept both as an index into MatFcc.ListWaterBath and
		/// as the resolved WaterBath.
		/// </summary>
		[CanonicalTarget("B4C87247-AE76-4642-B92B-3922F3B5D5A0", Scope.Process)]
		public class WBPoints
		{
			public WaterBath WB { get; private set; }
			public int WBIndex { get; private set; }

			public List<Point> ListPoint { get; private set; }

			protected WBPoints(CanonicalTargetAttribute ct)
			{
			}

			/// <summary>
			/// With a null m, WB stays unset until SetWB is called.
			/// </summary>
			public WBPoints(MatFcc m, int wbi)
			{
				this.WBIndex = wbi;
				if (m != null)
				{
					WB = m.ListWaterBath[wbi];
				}
				ListPoint = new List<Point>();
			}

			/// <summary>
			/// Shares the WaterBath reference but copies each point.
			/// </summary>
			public WBPoints(WBPoints p)
			{
				WBIndex = p.WBIndex;
				WB = p.WB;
				ListPoint = new List<Point>();
				p.ListPoint.ForEach(x => ListPoint.Add(new Point(x)));

			}

			public void SetWB(MatFcc m)
			{
				WB = m.ListWaterBath[WBIndex];
			}

			/// <summary>
			/// Passes this group's point list and the material parameters to the bath's
			/// GetTeFccPoints, so WB must be set first.
			/// </summary>
			public void GetNewte(MatParam m)
			{
				WB.GetTeFccPoints(m, ListPoint);
			}
		}


		/// <summary>
		/// One selected test point: its index within the bath plus its time, te and fcc values.
		/// </summary>
		[CanonicalTarget("C01789AE-1F3A-4D5F-87A3-7FBBAE8F0169", Scope.Process)]
		public class Point
		{
			public int Index { get; private set; }

			public double Time { get; set; }
			public double te { get; set; }

			public double fcc { get; set; }

			protected Point(CanonicalTargetAttribute ct)
			{
			}

			public Point(int i=0)
			{
				Index = i;
			}
            public Point(Point p)
			{
				Index = p.Index;
				Time = p.Time;
				te = p.te;
				fcc = p.fcc;
			}

		}
		/// <summary>
		/// Search objective: SetX loads a candidate FccParam, Error sums (fcc − FccRef(te))² over
		/// every point of every group, and GradError gives its derivative per parameter. SetX must
		/// be called before Error or GradError.
		/// </summary>
		public class Problem : INLOptProbCloneable
		{
			public int Dim { get; private set; }

			private FccParam fccp;
			private int Cnr;

			private List<WBPoints> WBP;

			public Problem(MatParam mat, List<WBPoints> wbp)
			{
				WBP = wbp;
				Dim = 3;

				//	Generate te
				foreach (WBPoints p in WBP) p.GetNewte(mat);

				Cnr = 0;
			}
			/// <summary>
			/// Clones deep-copy the groups and their points, so a clone shares no point objects
			/// with the original.
			/// </summary>
			public Problem(Problem p, int cnr)
			{
				this.WBP = new List<WBPoints>();
				p.WBP.ForEach(x => WBP.Add(new WBPoints(x)));
				Dim = 3;
				Cnr = cnr;
			}
			public INLOptProbCloneable GetClone(int cnr = 0)
			{
				return new Problem(this, cnr);
			}

			public void SetX(double[] x)
			{
				fccp = new FccParam(x[0], x[1], x[2]);
			}

         	public double Error 
            {
				get
				{
					double res = 0;
					foreach (WBPoints c in this.WBP)
					{
						foreach (Point p in c.ListPoint)
						{
							res += Math.Pow(p.fcc - fccp.FccRef(p.te), 2);
                        }
					}
					return res;
				}
			}
			/// <summary>
			/// Total point count across groups; for example, groups of 3 and 4 points give 7.
			/// </summary>
			public double ErrorSizefactor 
            {
				get
                {
					double res = 0;
					foreach (WBPoints c in this.WBP)
					{
						res += c.ListPoint.Count;
					}				
					return res; 
				} 
			}

			public double[] GradError
			{
				get
				{

					double[] res = new double[this.Dim];
					for (int i = 0; i < Dim; i++) res[i] = 0;


					foreach (WBPoints cc in this.WBP)
                    {
						foreach (Point p in cc.ListPoint)
						{
							// The derivative of (fcc−FccRef)² is −2·(fcc−FccRef)·dFccRef/dparam,
							// summed over the points for each parameter.
							res[0] -=  2 * (p.fcc - fccp.FccRef(p.te)) * fccp.DFccRefDFcc28d(p.te);
							res[1] -=  2 * (p.fcc - fccp.FccRef(p.te)) * fccp.DFccRefDS(p.te);
							res[2] -=  2 * (p.fcc - fccp.FccRef(p.te)) * fccp.DFccRefDNcc28d(p.te);
						}
					}
					return res;
				}
			}

		}
	}
}

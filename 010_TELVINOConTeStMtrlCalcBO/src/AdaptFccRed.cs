/* AdaptFccRed.cs - Adapt the stress capacity. 
 *
 * Contents:
 *
 *  Class AdaptFccRed
 *
 * This class keeps track of the adapting of results found 
 * experimental stress development with calculated from current
 * parameters concerning concrete stress development
 *
 */

using System;
using System.Collections.Generic;
using System.ComponentModel;
using TELVINO.ConTeSt.MiscNum.Opt;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.MtrlCalcBO
{

	/// <summary>
	/// Fits five strength-reduction parameters (DMaxDrop28d, TempD, KappaTemp, TimeD, KappaTime) to
	/// measured water-bath strength points with a nonlinear least-squares search, and reports the
	/// chosen set. Search copies the lock settings into AParams, rebuilds WBP from the valid water
	/// baths and runs NLOptAutoSearch over a Problem that fills and shares that same WBP list.
	/// SelIndex then picks one result row, which SetupResCurves, GetFccRedParam and the GetRes
	/// overloads read. HandleCMMEvent binds AMatFcc and AFccRed when the mix is created, drops the
	/// result when material strength or heat data change, and forwards each event to AFccRed unless
	/// AFccRed sent it. The nested WBPoints integrates the strength drop over each bath's history,
	/// and Problem turns that into the squared error and its gradient.
	/// </summary>
	[CanonicalTarget("76A6A7EB-5AEC-4AC5-AE47-C8B177C828E9", Scope.CloneOrComposite)]
	public class AdaptFccRed : ICMMEventHandler,IPostRealize
	{
		/// <summary>
		/// Marked CanonicalExclude; InvalidateRes calls it, when set, each time the search result
		/// is dropped.
		/// </summary>
		[CanonicalExclude]
		public Notifies.NotifyNoArgs NotifyInvalidated{
			get;
			set;
		}

		public ConcreteMix AMix
		{
			get; private set;
		}

		public MatFcc AMatFcc
		{
			get; private set;
		}

		/// <summary>
		/// AMatFcc and AFccRed stay unset after the mix-only constructor until a MixCreated event
		/// copies them from AMix.
		/// </summary>
		public FccRed AFccRed
		{
			get; private set;
		}

		/// <summary>
		/// Null means there is no result, which SearchNeeded tests; each entry's X holds the five
		/// fitted values, read by FccRedParam.ParIndex.
		/// </summary>
		public NLOptAutoSearch SearchRes
		{
			get; private set;
		}

		// The index to the selected search result
		public int SelIndex
		{
			// -1 means no result is selected; Search sets 0 on success, and InvalidateRes or a
			// cancelled search resets it.
			get; set;
		}
		// Water bath points
		public List<WBPoints> WBP
		{
			// Rebuilt by each Search and handed by reference to the Problem, so afterwards its
			// caches hold the histories that SetupResCurves reuses.
			get; private set;
		}

		// Optimisation parameters
		// Control and weight parameters
		public NLOptAutoSearchParams AParams
		{
			get; private set;
		}

		// Locked parameters
		public bool LockDMaxDrop28d
		{
			// Each Lock flag and its paired value are copied by Search into AParams.IsLocked and
			// AParams.LockedValueX at the same ParIndex slot.
			get; set;
		}

		public double DMaxDrop28dLocked
		{
			get; set;
		}

		public bool LockTempD
		{
			get; set;
		}

		public double TempDLocked
		{
			get; set;
		}

		public bool LockKappaTemp
		{
			get; set;
		}

		public double KappaTempLocked
		{
			get; set;
		}

		public bool LockTimeD
		{
			get; set;
		}

		public double TimeDLocked
		{
			get; set;
		}

		public bool LockKappaTime
		{
			get; set;
		}

		public double KappaTimeLocked
		{
			get; set;
		}

		/// <summary>
		/// Sets none of the properties, so AParams and the rest must be filled in before
		/// PostRealizeAction reads AParams.
		/// </summary>
		protected AdaptFccRed(CanonicalTargetAttribute ct) :
			base()
		{
			TELVINOReleaseCheck.Control();
		}

		public void PostRealizeAction()
		{
			// Search passes MaxSearchError to NLOptCtrlParams, so a zero or negative value is
			// replaced by 1.
			if (AParams.MaxSearchError <= 0)
				AParams.MaxSearchError = 1;
		}

		public AdaptFccRed (ConcreteMix mix) 
		{
			TELVINOReleaseCheck.Control();
			AMix = mix;
			SelIndex = -1;
			SearchRes = null;
			WBP = new List<WBPoints>();
			// Bounds follow the FccRedParam argument order that Problem.SetX uses: drop 0–0.5,
			// TempD 20–50, KappaTemp 1–10, TimeD 24–100, KappaTime 1–10.
			double[] lbd = { 0.0, 20.0, 1.0, 24.0, 1.0 };
			double[] ubd = { 0.5, 50.0, 10.0, 100.0, 10.0 };
			int[] locki = { 5, 5, 5, 5, 5 };
			AParams = new NLOptAutoSearchParams(lbd, ubd, locki, 1.0);
			LockDMaxDrop28d = false;
			LockTempD = false;
			LockKappaTemp = false;
			LockTimeD = false;
			LockKappaTime = false;
			// Each default locked value lies inside its bound, e.g. TempD 35 within 20–50.
			DMaxDrop28dLocked = 0.2;
			TempDLocked = 35;
			KappaTempLocked = 4;
			TimeDLocked = 40;
			KappaTimeLocked = 4;
		}

		/// <summary>
		/// Deep-copies the result, points and search parameters but takes new mix, MatFcc and
		/// FccRed references; NotifyInvalidated is not carried over.
		/// </summary>
		public AdaptFccRed (ConcreteMix mix, MatFcc mf, FccRed fr, AdaptFccRed a)
		{
			AMix = mix;
			AMatFcc = mf;
			AFccRed = fr;
			SelIndex = a.SelIndex;
			SearchRes = a.SearchRes == null ? null : 
				new NLOptAutoSearch(a.SearchRes);
			WBP = new List<WBPoints>();
			foreach (WBPoints p in a.WBP)
				WBP.Add(new WBPoints(p));
			AParams = new NLOptAutoSearchParams(a.AParams);
			LockDMaxDrop28d = a.LockDMaxDrop28d;
			LockTempD = a.LockTempD;
			LockKappaTemp = a.LockKappaTemp;
			LockTimeD = a.LockTimeD;
			LockKappaTime = a.LockKappaTime;
			DMaxDrop28dLocked = a.DMaxDrop28dLocked;
			TempDLocked = a.TempDLocked;
			KappaTempLocked = a.KappaTempLocked;
			TimeDLocked = a.TimeDLocked;
			KappaTimeLocked = a.KappaTimeLocked;
		}

		public void HandleCMMEvent(CMMEvent e, ICMMEventHandler source)
		{
			switch (e.Type) {
				case CMMEvent.EventType.MixCreated :
					AMatFcc = AMix.AMatFcc;
					AFccRed = AMix.AFccRed;
					break;
				case CMMEvent.EventType.MatFccChanged :
				case CMMEvent.EventType.HeatChanged :
					// InvalidateRes calls Changed, which re-enters here with RedFccChanged; that
					// type matches no case, so the recursion ends after forwarding it.
					InvalidateRes();
					break;
			}

			// Skipping the sender stops AFccRed from getting its own event echoed back.
			if (source != AFccRed) 
				AFccRed.HandleCMMEvent(e, this);
		}

		/// <summary>
		/// The result is cleared before the listeners and AFccRed are told, so they see
		/// SearchNeeded as true.
		/// </summary>
		public void InvalidateRes()
		{
			SearchRes = null;
			SelIndex = -1;
			if (NotifyInvalidated != null)
				NotifyInvalidated();
			Changed();
		}

		public void Changed()
		{
			HandleCMMEvent(new CMMEvent(CMMEvent.EventType.RedFccChanged), null);
		}

		public bool SearchNeeded()
		{
			return SearchRes == null;
		}

		/// <summary>
		/// Checks material, reference strength, heat and each water bath, and stops at the first
		/// failure; errlist may be null.
		/// </summary>
		public bool CanSearch (List<string> errlist)
		{
			if (!AMatFcc.AdMat.Valid(errlist))
				return false;
			if (!AMatFcc.AdRefFcc.Valid(errlist))
				return false;
			if (!AMix.AHeat.AdHeat.Valid(errlist))
				return false;
			int npoints = 0;
			for (int i = 0; i < AMatFcc.ListWaterBath.Count; i++) {
				if (!AMatFcc.ListWaterBath[i].Valid(errlist))
					return false;
				npoints += AMatFcc.ListWaterBath[i].Fcc.Count;
			}
			// Needs more than 10 points in total: two baths with 5 points each give 10 and fail,
			// while 11 passes.
			if (npoints <= 10 && errlist != null)
				errlist.Add(Xlator.XI("3cf6b6cf-88cf-48db-be3a-9eb7716ab6de",
					"Totala antalet hållfasthetspunkter för beräkning lägre än 11."));
			return npoints > 10;
		}

		/// <summary>
		/// Invalid baths are skipped silently here; each WBPoints keeps its index into
		/// ListWaterBath, so later points still refer to the right bath.
		/// </summary>
		private void GenerateWBList()
		{
			WBP.Clear();
			for (int i = 0; i < AMatFcc.ListWaterBath.Count; i++) {
				// Only add to parameter estimation if valid
				if (AMatFcc.ListWaterBath[i].Valid(null)) 
					WBP.Add(new WBPoints(AMatFcc, i));
			}
		}

		public void Search (BackgroundWorker worker, DoWorkEventArgs workargs)
		{
			// Lock settings are copied in just before the search, so changes made after it do not
			// affect SearchRes.
			GenerateWBList();
			// Copy from view to search params
			AParams.IsLocked[(int)FccRedParam.ParIndex.DMaxDrop28d] = LockDMaxDrop28d;
			AParams.IsLocked[(int)FccRedParam.ParIndex.TempD] = LockTempD;
			AParams.IsLocked[(int)FccRedParam.ParIndex.KappaTemp] = LockKappaTemp;
			AParams.IsLocked[(int)FccRedParam.ParIndex.TimeD] = LockTimeD;
			AParams.IsLocked[(int)FccRedParam.ParIndex.KappaTime] = LockKappaTime;
			AParams.LockedValueX[(int)FccRedParam.ParIndex.DMaxDrop28d] = DMaxDrop28dLocked;
			AParams.LockedValueX[(int)FccRedParam.ParIndex.TempD] = TempDLocked;
			AParams.LockedValueX[(int)FccRedParam.ParIndex.KappaTemp] = KappaTempLocked;
			AParams.LockedValueX[(int)FccRedParam.ParIndex.TimeD] = TimeDLocked;
			AParams.LockedValueX[(int)FccRedParam.ParIndex.KappaTime] = KappaTimeLocked;

			// One value per parameter, in the same order as the bounds.
			double[] scfdefault = { 0.0001, 0.01, 0.001, 0.01, 0.001 };
			NLOptCtrlParams ctrl = new NLOptCtrlParams(AParams.MaxSearchError);
			// The Problem constructor fills every WBPoints in WBP with its points and history
			// cache, and this can run for a long time on the worker thread.
			SearchRes = new NLOptAutoSearch(new Problem(AMatFcc.AdMat.GetMatParam(), AMatFcc.AdRefFcc.GetRefFccParam(), 
				AMix.AHeat.AdHeat.GetHeatParam(), WBP), AParams, scfdefault, ctrl, worker, workargs);
			// A cancelled run leaves the state the same as after InvalidateRes, without notifying
			// anyone.
			if (workargs.Cancel || worker.CancellationPending) {
				SearchRes = null;
				SelIndex = -1;
				return;
			}
			SelIndex = 0;
		}

		/// <summary>
		/// Needs the caches filled by the last Search; it rebuilds the parameter set from the
		/// selected row and recomputes CalcDeltaRef before the curves use it.
		/// </summary>
		public void SetupResCurves()
		{
			if (SelIndex < 0)
				return;
			FccRedParam FParams = new FccRedParam(
				SearchRes[SelIndex].X[(int)FccRedParam.ParIndex.DMaxDrop28d], 
				SearchRes[SelIndex].X[(int)FccRedParam.ParIndex.TempD],
				SearchRes[SelIndex].X[(int)FccRedParam.ParIndex.KappaTemp], 
				SearchRes[SelIndex].X[(int)FccRedParam.ParIndex.TimeD], 
				SearchRes[SelIndex].X[(int)FccRedParam.ParIndex.KappaTime]);
			FParams.CalcDeltaRef(AMix.AHeat.AdHeat.GetHeatParam());
			foreach (WBPoints p in WBP)
				p.CalcNewResCurve(AMix.AHeat.AdHeat.GetHeatParam(), AMatFcc.AdRefFcc.GetRefFccParam(), FParams);
		}

		public bool Valid(List<string> errlist = null)
		{
			// Only UTCalc with a selected result and UTNotUsed count as valid; any other setting
			// returns false.
			switch (AMix.AStructure.UsedFccRed) {
				case ConcreteMixStruct.UsedType.UTCalc :
					if (SelIndex < 0 && errlist != null)
						errlist.Add(Xlator.XI("6f44d413-2c9e-4df6-a061-16bb7738e3c8",
						  "Bräkning av reduktion av hållfasthet ej utförd."));
					return SelIndex >= 0;
				case ConcreteMixStruct.UsedType.UTNotUsed:
					return true;
			}
			return false;
		}

		/// <summary>
		/// Returns null when UTCalc has no selection or the setting is neither case; UTNotUsed
		/// gives the fixed set 0, 35, 1, 40, 1.
		/// </summary>
		public FccRedParam GetFccRedParam()
		{
			switch (AMix.AStructure.UsedFccRed) {
				case ConcreteMixStruct.UsedType.UTCalc : 
					if (SelIndex < 0)
						return null;
					return new FccRedParam(
						SearchRes[SelIndex].X[(int)FccRedParam.ParIndex.DMaxDrop28d], 
						SearchRes[SelIndex].X[(int)FccRedParam.ParIndex.TempD],
						SearchRes[SelIndex].X[(int)FccRedParam.ParIndex.KappaTemp], 
						SearchRes[SelIndex].X[(int)FccRedParam.ParIndex.TimeD], 
						SearchRes[SelIndex].X[(int)FccRedParam.ParIndex.KappaTime]);
				case ConcreteMixStruct.UsedType.UTNotUsed :
					return new FccRedParam(0.0, 35.0, 1.0, 40.0, 1.0);
			}
			return null;
		}

		/// <summary>
		/// Appends a status line and, for UTCalc with a selection, the parameter strings.
		/// </summary>
		public void GetRes (List<string> ls)
		{
			switch (AMix.AStructure.UsedFccRed) {
				case ConcreteMixStruct.UsedType.UTCalc :
					if (SelIndex < 0) {
						ls.Add(Xlator.XI("a67f7465-17e2-4341-b95f-b03f485b82f0",
							"Reduktion av hållfasthet: ej giltig"));
						return;
					} 
					ls.Add(Xlator.XI("334c04cd-108a-4bc4-82d0-8c8492fec2ab",
						"Reduktion av hållfasthet: beräknad"));
					GetFccRedParam().GetStrings(ls);
					break;
				case ConcreteMixStruct.UsedType.UTKnown:
					ls.Add(Xlator.XI("f9784ca3-7c4a-483d-acfd-9d5a359f97af",
						"Reduktion av hållfasthet: känd"));
					GetFccRedParam().GetStrings(ls);
					break;
				case ConcreteMixStruct.UsedType.UTNotUsed :
					ls.Add(Xlator.XI("3adab4b0-7654-4b07-9f5f-5ec3458bfd84",
						"Reduktion av hållfasthet: ej använd"));
					break;
			}
		}

		/// <summary>
		/// Returns false only for UTCalc without a selection; UTNotUsed writes fixed values
		/// straight into mdt.
		/// </summary>
		public bool GetRes (Materials.MDTYoungConcrete2013 mdt)
		{
			switch (AMix.AStructure.UsedFccRed) {
				case ConcreteMixStruct.UsedType.UTCalc :
					if (SelIndex < 0)
						return false;
					GetFccRedParam().GetMDT(mdt);
					break;
				case ConcreteMixStruct.UsedType.UTKnown:
					GetFccRedParam().GetMDT(mdt);
					break;
				case ConcreteMixStruct.UsedType.UTNotUsed :
					mdt.DMaxDrop28 = 0.0;
					mdt.TempD = 24.0;
					mdt.KappaTemp = 1.0;
					mdt.TimeD = 24.0;
					mdt.KappaTime = 1.0;
					return true;
			}
			return true;
		}

		/// <summary>
		/// One measured point: Time, Te and Fcc are inputs, while DeltaDrop and its four
		/// derivatives are recomputed by CalcNewFccRed or CalcNewAll.
		/// </summary>
		[CanonicalTarget("70B7A46F-1FE0-4C10-83E7-5EEFD43FFE64", Scope.CloneOrComposite)]
		public class Point
		{
			public double Time
			{
				get; set;
			}

			public double Te {
				get; set;
			}

			public double Fcc
			{
				get; set;
			}

			public double DeltaDrop
			{
				get; set;
			}
			public double DDeltaDropDTempD
			{
				get; set;
			}

			public double DDeltaDropDKappaTemp
			{
				get; set;
			}
			public double DDeltaDropDTimeD
			{
				get; set;
			}
			public double DDeltaDropDKappaTime
			{
				get; set;
			}


			protected Point(CanonicalTargetAttribute ct) :
				base()
			{
			}

			public Point(double time = 0.0, double te = 0.0, double fcc = 0.0)
			{
				Time = time;
				Te = te;
				Fcc = fcc;
			}

			/// <summary>
			/// Copies only the inputs; the drop fields start at zero until the next calculation.
			/// </summary>
			public Point(Point p)
			{
				Time = p.Time;
				Te = p.Te;
				Fcc = p.Fcc;
			}
		}


		/// <summary>
		/// Links one water bath, by index, to its measured points and to a history cache whose rows
		/// have time X, the GTemp input Y1, Te in Y2 and a computed strength in Y3.
		/// </summary>
		[CanonicalTarget("B5F0B771-7F87-4EA5-8EF8-32749BAE9F77", Scope.CloneOrComposite)]
		public class WBPoints
		{
			private List<Point3DofD> ListTempTeCache;

			public WaterBath WB
			{
				get; private set;
			}

			public int WBIndex
			{
				get; private set;
			}

			public int ResCount
			{
				get {
					return ListTempTeCache.Count;
				}
			}

			public double ResTe(int i)
			{
				return ListTempTeCache[i].Y2;
			}

			public double ResFcc(int i)
			{
				return ListTempTeCache[i].Y3;
			}
			public List<Point> ListPoint
			{
				get; private set;
			}

			protected WBPoints (CanonicalTargetAttribute ct) :
				base()
			{
			}

			/// <summary>
			/// With a null MatFcc, WB stays null until SetWB is called.
			/// </summary>
			public WBPoints (MatFcc m, int wbi)
			{
				WBIndex = wbi;
				if (m != null)
					WB = m.ListWaterBath[wbi];
				ListPoint = new List<Point>();
				ListTempTeCache = new List<Point3DofD>();
			}

			/// <summary>
			/// Shares the WaterBath reference but deep-copies the points and the cache, so the
			/// copy's calculations never write into the source.
			/// </summary>
			public WBPoints (WBPoints p)
			{
				WBIndex = p.WBIndex;
				WB = p.WB;
				ListPoint = new List<Point>();
				p.ListPoint.ForEach(x => ListPoint.Add(new Point(x)));
				ListTempTeCache = new List<Point3DofD>();
				p.ListTempTeCache.ForEach(x => ListTempTeCache.Add(new Point3DofD(x)));
			}

			public void SetWB(MatFcc m)
			{
				WB = m.ListWaterBath[WBIndex];
			}

			/// <summary>
			/// Both lists are cleared first, so repeated calls do not pile up rows.
			/// </summary>
			public void GetPointsAndCache(MatParam m)
			{
				ListPoint.Clear();
				ListTempTeCache.Clear();
				WB.GetTeFccPointsAndTe(m, ListPoint, ListTempTeCache);
			}

			/// <summary>
			/// Midpoint rule: each interval adds GTemp(mid Y1)·GTime(mid Y2)·DalfaDte(mid Y2)·ΔY2
			/// to drop, and Y3 = FccRef(Y2) − FccRed(drop); for example, a factor product of 0.01
			/// over ΔY2 = 10 adds 0.1. It needs at least one row, and the first row uses drop 0.
			/// </summary>
			public void CalcNewResCurve(HeatParam hp, FccParam fp, FccRedParam frp)
			{
				double drop = 0.0; // Time = 0.0 need yo be included
				ListTempTeCache[0].Y3 = fp.FccRef(ListTempTeCache[0].Y2) - frp.FccRed(drop, fp);
				for (int i = 1; i < ListTempTeCache.Count; i++) {
					drop += frp.GTemp((ListTempTeCache[i].Y1 + ListTempTeCache[i - 1].Y1) / 2.0) *
					frp.GTime((ListTempTeCache[i].Y2 + ListTempTeCache[i - 1].Y2) / 2.0) * 
					hp.DalfaDte((ListTempTeCache[i].Y2 + ListTempTeCache[i - 1].Y2) / 2.0) * 
					(ListTempTeCache[i].Y2 - ListTempTeCache[i - 1].Y2);
					ListTempTeCache[i].Y3 = fp.FccRef(ListTempTeCache[i].Y2) - frp.FccRed(drop, fp);
				}
			}


			/// <summary>
			/// Walks the sorted points and cache rows together: dropnow is the running drop at row
			/// j and droplast the drop at row j−1, and each point between the two gets a linearly
			/// interpolated DeltaDrop. It needs at least two rows and points in rising time order.
			/// </summary>
			public void CalcNewFccRed(HeatParam hp, FccParam fp, FccRedParam frp)
			{
				double droplast = 0.0;
				int j = 1;
				double teecp = (ListTempTeCache[j].Y1 + ListTempTeCache[j - 1].Y1) / 2.0;
				double dte2 = (ListTempTeCache[j].Y2 + ListTempTeCache[j - 1].Y2) / 2.0;
				double delte2 = ListTempTeCache[j].Y2 - ListTempTeCache[j - 1].Y2;
				double dropnow = frp.GTemp(teecp) * 
					frp.GTime(dte2) * hp.DalfaDte(dte2) * delte2;
				// i Loops over points to get environment temperature be interpolation 
				// j loops over Points to get temperatures to get drops be interpolation 
				for (int i = 0; i < ListPoint.Count; i++) {
					while (j < ListTempTeCache.Count) {
						// For example, X 0 and 2 with drops 0 and 0.1 give mdrop 0.05 and bdrop 0,
						// so a point at time 1 gets 0.05; a point on a shared boundary takes the
						// earlier interval.
						if (ListTempTeCache[j - 1].X <= ListPoint[i].Time && ListPoint[i].Time <= ListTempTeCache[j].X) {
							double delx = ListTempTeCache[j].X - ListTempTeCache[j - 1].X;
							double mdrop = (dropnow - droplast) / delx;
							double bdrop = dropnow - ListTempTeCache[j].X * mdrop;
							ListPoint[i].DeltaDrop = mdrop * ListPoint[i].Time + bdrop;
							i++;
							if (i >= ListPoint.Count)
								break;
						} else {
							// Before advancing, the current row's drop becomes the lower end of
							// the next interval.
							droplast = dropnow;
							if (++j >= ListTempTeCache.Count)
								break;
							teecp = (ListTempTeCache[j].Y1 + ListTempTeCache[j - 1].Y1) / 2.0;
							dte2 = (ListTempTeCache[j].Y2 + ListTempTeCache[j - 1].Y2) / 2.0;
							delte2 = ListTempTeCache[j].Y2 - ListTempTeCache[j - 1].Y2;
							dropnow += frp.GTemp(teecp) * 
							frp.GTime(dte2) * hp.DalfaDte(dte2) * delte2;
						}
					}
				}
			}

			/// <summary>
			/// Does the same walk as CalcNewFccRed, plus four parallel sums: derivatives of the
			/// drop with respect to TempD and KappaTemp come through GTemp, and those for TimeD and
			/// KappaTime come through GTime. DMaxDrop28d gets none because the drop integral does
			/// not use it.
			/// </summary>
			public void CalcNewAll(HeatParam hp, FccParam fp, FccRedParam frp)
			{
				double droplast = 0.0, ddropdtemp = 0.0, ddropdkt = 0.0, ddropdtime = 0.0, ddropdkp = 0.0;
				int j = 1;
				double teecp = (ListTempTeCache[j].Y1 + ListTempTeCache[j - 1].Y1) / 2.0;
				double dte2 = (ListTempTeCache[j].Y2 + ListTempTeCache[j - 1].Y2) / 2.0;
				double delte2 = ListTempTeCache[j].Y2 - ListTempTeCache[j - 1].Y2;
				double dropnow = frp.GTemp(teecp) * 
					frp.GTime(dte2) * hp.DalfaDte(dte2) * delte2;
				double ddropdtempnow = frp.DGTempDTempD(teecp) *
					frp.GTime(dte2) * hp.DalfaDte(dte2) * delte2;
				double ddropdktnow = frp.DGTempDKappaTemp(teecp) * 
					frp.GTime(dte2) * hp.DalfaDte(dte2) * delte2;
				double ddropdtimenow = frp.GTemp(teecp) * 
					frp.DGTimeDTimeD(dte2) * hp.DalfaDte(dte2) * delte2;
				double ddropdpnow = frp.GTemp(teecp) * 
					frp.DGTimeDKappaTime(dte2) * hp.DalfaDte(dte2) * delte2;

				// i Loops over points to get environment temperature be interpolation 
				// j loops over Points to get temperatures to get drops be interpolation 
				for (int i = 0; i < ListPoint.Count; i++) {
					while (j < ListTempTeCache.Count) {
						if (ListTempTeCache[j - 1].X <= ListPoint[i].Time && ListPoint[i].Time <= ListTempTeCache[j].X) {
							double delx = ListTempTeCache[j].X - ListTempTeCache[j - 1].X;
							double mdrop = (dropnow - droplast) / delx;
							double bdrop = dropnow - ListTempTeCache[j].X * mdrop;
							ListPoint[i].DeltaDrop = mdrop * ListPoint[i].Time + bdrop;
							mdrop = (ddropdtempnow - ddropdtemp) / delx;
							bdrop = ddropdtempnow - ListTempTeCache[j].X * mdrop;
							ListPoint[i].DDeltaDropDTempD = mdrop * ListPoint[i].Time + bdrop;
							mdrop = (ddropdktnow - ddropdkt) / delx;
							bdrop = ddropdktnow - ListTempTeCache[j].X * mdrop;
							ListPoint[i].DDeltaDropDKappaTemp = mdrop * ListPoint[i].Time + bdrop;
							mdrop = (ddropdtimenow - ddropdtime) / delx;
							bdrop = ddropdtimenow - ListTempTeCache[j].X * mdrop;
							ListPoint[i].DDeltaDropDTimeD = mdrop * ListPoint[i].Time + bdrop;
							mdrop = (ddropdpnow - ddropdkp) / delx;
							bdrop = ddropdpnow - ListTempTeCache[j].X * mdrop;
							ListPoint[i].DDeltaDropDKappaTime = mdrop * ListPoint[i].Time + bdrop;
							i++;
							if (i >= ListPoint.Count)
								break;
						} else {
							// All five running sums must shift together, or the interpolation
							// would mix values from different intervals.
							droplast = dropnow;
							ddropdtemp = ddropdtempnow;
							ddropdkt = ddropdktnow;
							ddropdtime = ddropdtimenow;
							ddropdkp = ddropdpnow;
							if (++j >= ListTempTeCache.Count)
								break;
							teecp = (ListTempTeCache[j].Y1 + ListTempTeCache[j - 1].Y1) / 2.0;
							dte2 = (ListTempTeCache[j].Y2 + ListTempTeCache[j - 1].Y2) / 2.0;
							delte2 = ListTempTeCache[j].Y2 - ListTempTeCache[j - 1].Y2;
							dropnow += frp.GTemp(teecp) * 
							frp.GTime(dte2) * hp.DalfaDte(dte2) * delte2;
							ddropdtempnow += frp.DGTempDTempD(teecp) * 
							frp.GTime(dte2) * hp.DalfaDte(dte2) * delte2;
							ddropdktnow += frp.DGTempDKappaTemp(teecp) * 
							frp.GTime(dte2) * hp.DalfaDte(dte2) * delte2;
							ddropdtimenow += frp.GTemp(teecp) * 
							frp.DGTimeDTimeD(dte2) * hp.DalfaDte(dte2) * delte2;
							ddropdpnow += frp.GTemp(teecp) * 
							frp.DGTimeDKappaTime(dte2) * hp.DalfaDte(dte2) * delte2;
						}
					}
				}
			}
		}


		/// <summary>
		/// The objective that NLOptAutoSearch minimises: SetX loads a parameter vector, then Error
		/// and GradError are evaluated over all water-bath points.
		/// </summary>
		public class Problem : INLOptProbCloneable, INLOptProb
		{
			private FccRedParam Frp;
			private int Cnr;
			private List<WBPoints> WBP;
			private MatParam MParams;
			private FccParam FParams; 
			private HeatParam HParams;

			public int Dim
			{
				get; private set;
			}

			/// <summary>
			/// Uses the caller's list directly and loads every bath, so the caller's WBP keeps the
			/// filled caches.
			/// </summary>
			public Problem (MatParam mat, FccParam fcc, HeatParam heat, List<WBPoints> wbp)
			{
				MParams = mat;
				FParams = fcc;
				HParams = heat;
				WBP = wbp;
				Dim = 5;
				foreach (WBPoints p in WBP)
					p.GetPointsAndCache(mat);
				Cnr = 0; // To be definied in clone
			}

			/// <summary>
			/// Deep-copies the WBPoints, so each clone writes DeltaDrop into its own Point objects
			/// and not into the caller's list.
			/// </summary>
			public Problem (Problem p, int cnr)
			{
				MParams = p.MParams;
				FParams = p.FParams;
				HParams = p.HParams;
				WBP = new List<WBPoints>();
				p.WBP.ForEach(x => WBP.Add(new WBPoints(x)));
				Dim = 5;
				Cnr = cnr;
			}

			public INLOptProbCloneable GetClone(int cnr = 0)
			{
				return new Problem(this, cnr);
			}

			/// <summary>
			/// Must be called before Error or GradError, which use Frp; x follows the FccRedParam
			/// argument order.
			/// </summary>
			public void SetX(double[] x)
			{
				Frp = new FccRedParam(x[0], x[1], x[2], x[3], x[4]);
				Frp.CalcDeltaRef(HParams);
			}

			/// <summary>
			/// Sums r² with r = Fcc − FccRef(Te) + FccRed(DeltaDrop), the measured value minus the
			/// predicted one; for example, 30 measured, FccRef 35 and FccRed 4 give r = −1 and add
			/// 1.
			/// </summary>
			public double Error
			{
				get {
					double error = 0.0;
					foreach (WBPoints p in WBP) {
						p.CalcNewFccRed(HParams, FParams, Frp);		
						foreach (Point x in p.ListPoint) 
							error += Math.Pow(x.Fcc - FParams.FccRef(x.Te) + Frp.FccRed(x.DeltaDrop, FParams), 2.0);
					}
					return error;
				}
			}

			/// <summary>
			/// The total point count: baths with 4, 5 and 6 points give 15.
			/// </summary>
			public double ErrorSizefactor
			{
				get {
					double scf = 0.0;
					foreach (WBPoints p in WBP) 
						scf += p.ListPoint.Count;
					return scf;
				}
			}
			
			/// <summary>
			/// Chain rule: each component adds 2r times the derivative of FccRed. It calls
			/// CalcNewAll itself, so it does not rely on Error having run first; DMaxDrop28d uses
			/// DeltaDrop directly, and the time parameters also take DeltaDrop.
			/// </summary>
			public double[] GradError
			{
				get {
					double[] grad = new double[Dim];
					for (int i = 0; i < Dim; i++)
						grad[i] = 0.0;
					foreach (WBPoints p in WBP) {
						p.CalcNewAll(HParams, FParams, Frp);		
						foreach (Point x in p.ListPoint) {
							grad[(int)FccRedParam.ParIndex.DMaxDrop28d] = grad[(int)FccRedParam.ParIndex.DMaxDrop28d] +
							2.0 * (x.Fcc - FParams.FccRef(x.Te) + Frp.FccRed(x.DeltaDrop, FParams)) * 
							Frp.DFccRedDDMaxDrop28d(x.DeltaDrop, FParams);
							grad[(int)FccRedParam.ParIndex.TempD] = grad[(int)FccRedParam.ParIndex.TempD] +
							2.0 * (x.Fcc - FParams.FccRef(x.Te) + Frp.FccRed(x.DeltaDrop, FParams)) * 
								Frp.DFccRedDTempD(x.DDeltaDropDTempD, FParams);
							grad[(int)FccRedParam.ParIndex.KappaTemp] = grad[(int)FccRedParam.ParIndex.KappaTemp] +
							2.0 * (x.Fcc - FParams.FccRef(x.Te) + Frp.FccRed(x.DeltaDrop, FParams)) * 
								Frp.DFccRedDKappaTemp(x.DDeltaDropDKappaTemp, FParams);
							grad[(int)FccRedParam.ParIndex.TimeD]= grad[(int)FccRedParam.ParIndex.TimeD] +
							2.0 * (x.Fcc - FParams.FccRef(x.Te) + Frp.FccRed(x.DeltaDrop, FParams)) * 
								Frp.DFccRedDTimeD(x.DeltaDrop, x.DDeltaDropDTimeD, FParams);
							grad[(int)FccRedParam.ParIndex.KappaTime] = grad[(int)FccRedParam.ParIndex.KappaTime] +
							2.0 * (x.Fcc - FParams.FccRef(x.Te) + Frp.FccRed(x.DeltaDrop, FParams)) * 
								Frp.DFccRedDKappaTime(x.DeltaDrop, x.DDeltaDropDKappaTime, FParams);
						}
					}
					return grad;
				}
			}
		}
	}
}

/*
 * Keeps the state of a free-movement test on one mix: casting and start times, two sample lists,
 * an adaptation helper and a temperature control curve, all created with this object as owner.
 * Changes arrive through HandleCMMEvent, which clears the prepared flag for some events and relays
 * each event to the curve, the mix and the helper, skipping whichever one sent it.
 * IsPreparedForAdapt is set only by PrepareForAdapt. Sample-count changes, import changes and
 * MatFcc changes clear it, and it then reads false until PrepareForAdapt runs again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Problem;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.MtrlCalcBO
{
	[CanonicalTarget("BDE526D9-E7C4-4A95-B1FA-285DBA0A6CFA", Scope.All)]
	public class FreeMovement : ICMMEventHandler
	{
		// Datafält
		// ========
		public ConcreteMixMech AMix { get; private set; }
		public System.DateTime CastingTime { get; set; }
		public double CastingTemp { get; set; }
		public System.DateTime StartTime { get; set; }
		public List<FreeMovementSample> AutogenDefTempSamples;
		public List<FreeMovementSample> AutogenDefSamples;
		public bool IsPreparedForAdapt { get; private set; }
		public FreeMovementTempCtrlCurve TempCtrlCurve { get; private set; }

		// Implementation
		// ==============
		public AdaptFreeMovement Adfm { get; private set; }

		// Konstruktorer
		// =============
		protected FreeMovement(CanonicalTargetAttribute ct)
		{
			// The protected constructor still creates both helpers bound to this object, but
			// leaves AMix and both sample lists null.
			Adfm = new AdaptFreeMovement(this);
			TempCtrlCurve = new FreeMovementTempCtrlCurve(this);
		}

		public FreeMovement(ConcreteMixMech mix, FreeMovementDef def)
		{
			AMix = mix;
			CastingTemp = 20.0;
			CastingTime = System.DateTime.Now;
			// Start is one hour after casting, so the CastingTime > StartTime check in CanAdapt
			// passes by default.
			StartTime = System.DateTime.Now.AddHours(1.0);
			IsPreparedForAdapt = false;
			AutogenDefSamples = new List<FreeMovementSample>();
			for (int i = 0; i < def.AutogenDefSamples; i++)
			{
				AutogenDefSamples.Add(new FreeMovementSample(this,
					string.Format(Xlator.XI("3027c0fa-0a8a-4434-9917-32eb61636736","Prov{0} (konstant T)"), ( i + 1).ToString() )));
			}
			AutogenDefTempSamples = new List<FreeMovementSample>();
			for (int i = 0; i < def.AutogenDefTempSamples; i++)
			{
				AutogenDefTempSamples.Add(new FreeMovementSample(this,
					string.Format(Xlator.XI("91b1820f-5c61-4079-a5e1-f38859128c3c", "Prov{0} (styrd T)"), (i + 1).ToString() )));
			}
			Adfm = new AdaptFreeMovement(this);
			TempCtrlCurve = new FreeMovementTempCtrlCurve(this);
		}

		public FreeMovement(FreeMovement fm, ConcreteMixMech mix)
		{
			AMix = mix;
			CastingTemp = fm.CastingTemp;
			CastingTime = fm.CastingTime;
			StartTime = fm.StartTime;
			IsPreparedForAdapt = fm.IsPreparedForAdapt;
			AutogenDefSamples = new List<FreeMovementSample>();
			// Each list gets new sample objects built from fm's, owned by this object.
			fm.AutogenDefSamples.ForEach(x => AutogenDefSamples.Add(new FreeMovementSample(x, this)));
			AutogenDefTempSamples = new List<FreeMovementSample>();
			fm.AutogenDefTempSamples.ForEach(x => AutogenDefTempSamples.Add(new FreeMovementSample(x, this)));
			Adfm = new AdaptFreeMovement(this, fm.Adfm);
			TempCtrlCurve = new FreeMovementTempCtrlCurve(fm.TempCtrlCurve,this);
		}

		// Metoder
		// ========

		public void SetNewSamples(FreeMovementDef def)
		{
			IsPreparedForAdapt = false;
			// Trims from the end and appends new samples numbered after the current count, so kept
			// samples keep their data. Going from 2 to 4 adds samples numbered 3 and 4.
			while (AutogenDefSamples.Count() > def.AutogenDefSamples)
				AutogenDefSamples.RemoveAt(AutogenDefSamples.Count() - 1);
			while (AutogenDefSamples.Count() < def.AutogenDefSamples)
				AutogenDefSamples.Add(new FreeMovementSample(this,
					string.Format(Xlator.XI("6df410db-1406-4c00-870d-f8188106cc46","Prov{0} (konstant T)"), (AutogenDefSamples.Count() + 1).ToString() )));
			while (AutogenDefTempSamples.Count() > def.AutogenDefTempSamples)
				AutogenDefTempSamples.RemoveAt(AutogenDefTempSamples.Count() - 1);
			while (AutogenDefTempSamples.Count() < def.AutogenDefTempSamples)
				AutogenDefTempSamples.Add(new FreeMovementSample(this,
					string.Format(Xlator.XI("b816e653-0835-4e55-a10d-4d1f817d4a33", "Prov{0} (styrd T)"), (AutogenDefTempSamples.Count() + 1).ToString() )));
		}

		public void HandleCMMEvent(CMMEvent e, ICMMEventHandler source)
		{
			// The derived FreeMovementChanged event is sent with a null source, so it reaches all
			// three receivers before the original event is relayed below.
			switch (e.Type)
			{
				case CMMEvent.EventType.MatFccChanged:
				case CMMEvent.EventType.FMImportChanged:
					IsPreparedForAdapt = false;
					HandleCMMEvent(new CMMEvent(CMMEvent.EventType.FreeMovementChanged), null);
					break;
				case CMMEvent.EventType.FMAdaptChanged:
					HandleCMMEvent(new CMMEvent(CMMEvent.EventType.FreeMovementChanged), null);
					break;
			}
			// Skipping the sender and passing this as source keeps an event from bouncing back to
			// where it came from.
			if (source != TempCtrlCurve)
				TempCtrlCurve.HandleCMMEvent(e, this);
			if (source != AMix)
				AMix.HandleCMMEvent(e, this);
			if (source != Adfm)
				Adfm.HandleCMMEvent(e, this);
		}

		public void ImportDataChanged()
		{
			// Clears the flag before raising the event. The handler clears it again for
			// FMImportChanged.
			IsPreparedForAdapt = false;
			HandleCMMEvent(new CMMEvent(CMMEvent.EventType.FMImportChanged), null);
		}

		public bool CanAdapt(List<string> errorlist)
		{
			// Every check runs even after a failure, so errorlist collects all problems, not just
			// the first.
			bool res = true;
			if (!AMix.AMatFcc.AdMat.Valid(errorlist)) res =false;
			// Equal times are accepted; only a start before casting fails.
			if (CastingTime > StartTime)
			{
				errorlist.Add(Xlator.XI("a787ad1b-1d21-45a3-9d68-263516bd7b29", "Starttidpunkt före gjuttidpunkt"));
				res =false;
			}
			AutogenDefSamples.ForEach(x => { if (!x.CanAdapt(errorlist)) res = false; });
			AutogenDefTempSamples.ForEach(x => { if (!x.CanAdapt(errorlist)) res = false; });
			return res;
		}

		public void PrepareForAdapt()
		{
			// Does not call CanAdapt. It prepares every sample in both lists and then sets the
			// flag.
			AutogenDefSamples.ForEach(x => x.PrepareForAdapt());
			AutogenDefTempSamples.ForEach(x => x.PrepareForAdapt());
			IsPreparedForAdapt = true;
		}
	}
}

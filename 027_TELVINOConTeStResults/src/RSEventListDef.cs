/*
 * Defines the event list view, owning an RSHeatEventListDiag that Update fills from the results.
 */
#nullable enable
using System;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.Results {
	[CanonicalTargetAttribute("14436FB6-144A-4EAA-AB46-AD06AE07E87B",Scope.All)]

	public class RSEventListDef : RSAbsDiagDef {
		RSHeatEventListDiag theDiag;

		public RSHeatEventListDiag Diag {
			get {
				return theDiag;
			}
		}

		public override RSAbsDiag AbsDiag {
			get {
				return theDiag;
			}
		}

		public override RSDiagDefTypeEnum DiagDefType {
			get {
				return RSDiagDefTypeEnum.EventList;
			}
		}

		protected RSEventListDef(CanonicalTargetAttribute ct): base(ct) {
		}

		public RSEventListDef(): base(Xlator.XI("64b13014-9efd-4287-9b33-34e52f981022","Händelser under simulering - lista"),RSResultValueTypeEnum.Other,RSSourceCompTypeEnum.Heat) {
			theDiag = new RSHeatEventListDiag(this);
		}

		/// <summary>
		/// Unlike the map definitions, every Update with valid heat results copies the event list
		/// and start time again, so the diagram follows the latest results. When heat becomes
		/// invalid, the list is dropped and the offset is reset to now. Invalid results on an
		/// already invalid diagram change nothing.
		/// </summary>
		public override void Update(RSResults res) {
			base.Update(res);
			if (!res.IsHeatValid&&theDiag.IsValid) {
				theDiag.IsValid = false;
				theDiag.ListEvents = null;
				theDiag.RealtimeOffset = DateTime.Now;
				theDiag.HighLite = false;
				return;
			}
			if (res.IsHeatValid) {
				theDiag.ListEvents = res.ListEvents;
				theDiag.RealtimeOffset = res.Time.StartTime;
				theDiag.IsValid = true;
				theDiag.HighLite = res.HeatEventListHasWarnings;
				return;
			}
		}
	}
}

/*
 * Holds the event list and its real-time start for an event list diagram; both are set from
 * outside.
 */
#nullable enable
using System;
using System.Collections.Generic;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.Results {
	[CanonicalTargetAttribute("5BC063E1-38AE-4E68-9826-5B385366E15D",Scope.All)]
	public class RSHeatEventListDiag : RSAbsDiag {		

		List<RSDoubleBasedString>? listEvents;

		DateTime realtimeOffset;

		public List<RSDoubleBasedString>? ListEvents {
			get {
				return listEvents;
			}
			set {
				listEvents = value;
			}
		}

		public DateTime RealtimeOffset {
			get {
				return realtimeOffset;
			}
			set {
				realtimeOffset = value;
			}
		}

		/// <summary>
		/// Both constructors start the offset at the current local time, so it is not left at
		/// DateTime.MinValue.
		/// </summary>
		protected RSHeatEventListDiag(CanonicalTargetAttribute ct): base(ct) {
			realtimeOffset = DateTime.Now;
		}

		public RSHeatEventListDiag(RSAbsDiagDef def): base(def) {
			realtimeOffset = DateTime.Now;
		}
	}
}

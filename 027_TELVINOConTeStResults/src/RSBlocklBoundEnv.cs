/*
 * Keeps the temperature, wind and relative humidity curves computed for one block boundary and
 * hands them out as named curves. The SetResults overloads pass each incoming curve through a
 * Filter method, which trims it to the boundary's visibility window or drops it, and then mark the
 * object valid; Invalidate clears all three curves and the flag. GetCurve and IsValueTypeSupported
 * read this state, and the validity checks consult the geometry, the casting description's
 * boundary settings and, for humidity, the block's moisture support.
 */
#nullable enable
using System;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.StructureGeometry;
using static TELVINO.ConTeSt.CastingDescription.CDAbsBound;

namespace TELVINO.ConTeSt.Results {
	[CanonicalTargetAttribute("75A3C508-576E-48E3-95AB-919CF0D86BF8",Scope.All)]
	public class RSBlocklBoundEnv {
		/// <summary>
		/// Stored curves after filtering; null means not computed or filtered out.
		/// </summary>
		LinearFuncOfDouble? Temp;

		LinearFuncOfDouble? Wind;

		LinearFuncOfDouble? RH;

		public RSResults Results {
			get;
			private set;
		}

		public SGBlockBound SGBound {
			get;
			private set;
		}

		public CDBlockBound CDBound {
			get;
			private set;
		}

		public bool IsValid {
			get;
			private set;
		}

		protected RSBlocklBoundEnv(CanonicalTargetAttribute ct) {
		}

		/// <summary>
		/// The geometric boundary is taken from the casting description's boundary, which must
		/// already have TheBoundary set.
		/// </summary>
		public RSBlocklBoundEnv(RSResults res,CDBlockBound cd) {
			Results = res;
			CDBound = cd;
			SGBound = cd.TheBoundary!;
		}

		public void Invalidate() {
			Temp = null;
			Wind = null;
			RH = null;
			IsValid = false;
		}

		/// <summary>
		/// Marks the object valid without touching the stored curves, so the previously filtered
		/// curves stay in use.
		/// </summary>
		public void SetResults() {
			IsValid = true;
		}

		/// <summary>
		/// Humidity keeps whatever value it had.
		/// </summary>
		public void SetResultsTW(LinearFuncOfDouble? t,LinearFuncOfDouble? w) {
			Temp = FilterTemp(t);
			Wind = FilterWind(w);
			IsValid = true;
		}

		public void SetResultsTWR(LinearFuncOfDouble? t,LinearFuncOfDouble? w,LinearFuncOfDouble? r) {
			Temp = FilterTemp(t);
			Wind = FilterWind(w);
			RH = FilterRH(r);
			IsValid = true;
		}

		public void SetResultsR(LinearFuncOfDouble? r) {
			RH = FilterRH(r);
			IsValid = true;
		}

		/// <summary>
		/// Returns null when the definition names another boundary, when no results are set, or
		/// when the requested curve was filtered out; value types other than the three handled also
		/// give null. The curve takes the definition's name.
		/// </summary>
		public RSCurve? GetCurve(RSBlockBoundEnvCurveDef cd,RSResultValueTypeEnum type) {
			if (cd.BlockBound!=SGBound) {
				return null;
			}
			if (!IsValid) {
				return null;
			}
			switch (type) {
				case RSResultValueTypeEnum.Temperature:
					if (Temp==null) return null;
					return new RSCurve(cd.Name,Temp);
				case RSResultValueTypeEnum.WindVelocity:
					if (Wind==null) return null;
					return new RSCurve(cd.Name,Wind);
				case RSResultValueTypeEnum.RelativeHumidity:
					if (RH==null) return null;
					return new RSCurve(cd.Name,RH);
				default:
					return null;
			}
		}

		/// <summary>
		/// Only heat computations are answered here; any other source gives false. For heat, the
		/// answer follows the matching validity check, so humidity also needs moisture data.
		/// </summary>
		public bool IsValueTypeSupported(RSResultValueTypeEnum vt,RSSourceCompTypeEnum sc) {
			if (sc==RSSourceCompTypeEnum.Heat) {
				switch (vt) {
					case RSResultValueTypeEnum.Temperature:
						return IsTempValid;
					case RSResultValueTypeEnum.RelativeHumidity:
						return IsRHValid;
					case RSResultValueTypeEnum.WindVelocity:
						return IsWindValid;
					default:
						return false;
				}
			}
			return false;
		}

		/// <summary>
		/// Temperature is offered only when the segment still belongs to its block, the boundary
		/// has a type and its visibility is neither Invisible nor Incompatible.
		/// </summary>
		public bool IsTempValid {
			get {
				if (!SGBound.Block!.BoundSegments.Contains(SGBound)) return false;
				if (CDBound.Visibility==BoundVisibility.Invisible) return false;
				if (CDBound.Visibility==BoundVisibility.Incompatible) return false;
				if (CDBound.BoundType==CDBlockBound.BoundTypeType.ADIABATIC) return false;
				return true;

			}
		}

		/// <summary>
		/// Invisible and Incompatible fall through to null. For the time-limited modes t must be non-null.
		/// </summary>
		public LinearFuncOfDouble? FilterTemp(LinearFuncOfDouble? t) {
			// A segment no longer listed among its block's boundary segments, or an adiabatic
			// boundary, gives no curve. Example: with VisibleBetween, TimeFrom 10 and TimeUntil
			// 50, the result is t.GetFuncBetween(10, 50).
			if (!SGBound.Block!.BoundSegments.Contains(SGBound)) return null;
			if (CDBound.BoundType==CDBlockBound.BoundTypeType.ADIABATIC) return null;
			switch (CDBound.Visibility) {
				case BoundVisibility.Visible:
					return t;
				case BoundVisibility.VisibleFrom:
					return t!.GetFuncAfter(CDBound.TimeFrom);
				case BoundVisibility.VisibleUntil:
					return t!.GetFuncBefore(CDBound.TimeUntil);
				case BoundVisibility.VisibleBetween:
					return t!.GetFuncBetween(CDBound.TimeFrom,CDBound.TimeUntil);
				default:
					return null;
			}
		}

		public bool IsWindValid {
			get {
				if (!SGBound.Block!.BoundSegments.Contains(SGBound)) return false;
				if (CDBound.Visibility==BoundVisibility.Invisible) return false;
				if (CDBound.Visibility==BoundVisibility.Incompatible) return false;
				if (CDBound.BoundType==CDBlockBound.BoundTypeType.ADIABATIC) return false;
				return true;
			}
		}

		/// <summary>
		/// Wind follows exactly the same rules as temperature.
		/// </summary>
		public LinearFuncOfDouble? FilterWind(LinearFuncOfDouble? t) {
			return FilterTemp(t);
		}

		/// <summary>
		/// Humidity also needs moisture data. With visibility Invisible it depends only on the moisture
		/// visibility; otherwise the block's mapping decides whether it supports moisture.
		/// </summary>
		public bool IsRHValid {
			get {
				if (!SGBound.Block!.BoundSegments.Contains(SGBound)) return false;
				if (CDBound.Moist==null) return false;
				if (CDBound.Visibility==BoundVisibility.Incompatible) return false;
				if (CDBound.BoundType==CDBlockBound.BoundTypeType.ADIABATIC) return false;
				if (CDBound.Visibility==BoundVisibility.Invisible) {
					switch (CDBound.Moist.Visibility) {
						case BoundVisibility.Visible:
						case BoundVisibility.VisibleFrom:
							return true;
						default:
							return false;
					}
				}
				// Reached only for the Visible and time-limited visibilities; the block must
				// appear in the casting description's block mapping.
				return Results.Descr!.BlockMapping[SGBound.Block!].SupportMoist;
			}
		}

		public LinearFuncOfDouble? FilterRH(LinearFuncOfDouble? t) {
			// Running IsRHValid first means that every rejected case, including a missing moisture
			// setting, returns null before the visibility switch.
			if (!IsRHValid) return null;
			BoundVisibility b = CDBound!.Visibility;
			switch (b) {
				case BoundVisibility.Visible:
					return t;
				case BoundVisibility.VisibleFrom:
					return t!.GetFuncAfter(CDBound.TimeFrom);
				case BoundVisibility.VisibleUntil:
					return t!.GetFuncBefore(CDBound.TimeUntil);
				case BoundVisibility.VisibleBetween:
					return t!.GetFuncBetween(CDBound.TimeFrom,CDBound.TimeUntil);
				// With the boundary hidden, the moisture settings' own visibility and TimeFrom
				// apply; only Visible and VisibleFrom give a curve.
				case BoundVisibility.Invisible:
					switch (CDBound.Moist!.Visibility) {
						case BoundVisibility.VisibleFrom:
							return t!.GetFuncAfter(CDBound.Moist!.TimeFrom);
						case BoundVisibility.Visible:
							return t;
						default:
							return null;
					}
				default:
					return null;
			}
		}

		/// <summary>
		/// Shows the casting description's boundary text.
		/// </summary>
		public override string? ToString() {
			return CDBound.ToString();
		}
	}
}

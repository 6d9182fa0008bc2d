/*
 * Pairs a display name with a LinearFuncOfDouble, optionally with a point; the properties expose
 * the values read-only.
 */
#nullable enable
using System.Drawing.Drawing2D;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.Misc;

using TELVINO.ConTeSt.Serialization;
using System.Security.Permissions;

namespace TELVINO.ConTeSt.Results {
	[CanonicalTargetAttribute("64719F0B-0E50-43AD-B856-493345F2BB83",Scope.All)]
	public class RSCurve {

		string theName;

		LinearFuncOfDouble theCurve;

		bool hasPoint;

		GPoint thePoint;

		public string Name {
			get {
				return theName;
			}
		}

		public LinearFuncOfDouble Curve {
			get {
				return theCurve;
			}
		}

		public bool HasPoint {
			get {
				return hasPoint;
			}
		}

		public GPoint Point {
			get {
				return thePoint;
			}
		}

		/// <summary>
		/// Leaves every field at its default.
		/// </summary>
		protected RSCurve(CanonicalTargetAttribute ct) {
		}

		/// <summary>
		/// This constructor always records no point: HasPoint is false and Point is null.
		/// </summary>
		public RSCurve(string name,LinearFuncOfDouble curve) {
			theName = name;
			theCurve = curve;
			hasPoint = false;
			thePoint = null;
		}
	}
}

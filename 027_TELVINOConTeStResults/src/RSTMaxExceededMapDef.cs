/*
 * Defines a color-map view of the results' TMaxExceeded field, shown in an RSTriBoolColorMapDiag
 * with VisualizeOnlyYoungConcrete set.
 */
#nullable enable
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.StructureGeometry;

namespace TELVINO.ConTeSt.Results {
	[CanonicalTargetAttribute("80A078D9-F4EC-4354-83B5-DA53414A8F40",Scope.All)]
	public class RSTMaxExceededMapDef: RSAbsViewDiagDef {
		RSTriBoolColorMapDiag theDiag;

		public RSTriBoolColorMapDiag Diag {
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
				return RSDiagDefTypeEnum.TMaxExceededMap;
			}
		}

		protected RSTMaxExceededMapDef(CanonicalTargetAttribute ct): base(ct) {
		}

		public RSTMaxExceededMapDef(): base(Xlator.XI("b33454b0-15b9-4e50-a4f2-826b1f33eb42","T max överskriden i ung betong - färgkarta"),RSResultValueTypeEnum.Other,RSSourceCompTypeEnum.Heat) {
			theDiag = new RSTriBoolColorMapDiag(this);
		}

		/// <summary>
		/// Follows IsHeatValid only on changes: invalid results clear the field and the
		/// highlighting, and newly valid results copy the geometry, description and field,
		/// highlighting when TMaxExceeded.AnyTrue is set. Example: two calls with heat valid fill
		/// the diagram on the first and leave it untouched on the second.
		/// </summary>
		public override void Update(RSResults res) {
			base.Update(res);
			if (!res.IsHeatValid&&theDiag.IsValid) {
				theDiag.IsValid = false;
				theDiag.Field = null;
				theDiag.HighLite = false;
				return;
			}
			if (res.IsHeatValid&&!theDiag.IsValid) {
				theDiag.Geo = res.Geo;
				theDiag.Descr = res.Descr;
				theDiag.VisualizeOnlyYoungConcrete = true;
				theDiag.Field = res.TMaxExceeded;
				theDiag.IsValid = true;
				theDiag.HighLite = res.TMaxExceeded.AnyTrue;
			}
		}
	}
}

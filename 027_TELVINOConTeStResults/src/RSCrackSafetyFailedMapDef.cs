/*
 * Defines a crack-safety color-map view whose RSTriBoolColorMapDiag shows the results'
 * CrackSafetyFailed field; Update keeps the diagram in step with the results' IsPLSValid flag.
 */
#nullable enable
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.StructureGeometry;
using TELVINO.ConTeSt.PlotBaseBO;

namespace TELVINO.ConTeSt.Results {
	[CanonicalTargetAttribute("903D5910-8A6F-4F38-A331-81C8E77159A5",Scope.All)]

	public class RSCrackSafetyFailedMapDef: RSAbsViewDiagDef {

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
				return RSDiagDefTypeEnum.CrackSafetyFailedMap;
			}
		}

		protected RSCrackSafetyFailedMapDef(CanonicalTargetAttribute ct): base(ct) {
		}

		public RSCrackSafetyFailedMapDef(): base(Xlator.X("Spricksäkerhetskrav - färgkarta"),RSResultValueTypeEnum.Other,RSSourceCompTypeEnum.Stress) {
			theDiag = new RSTriBoolColorMapDiag(this);
		}

		/// <summary>
		/// Acts only on changes: when the results become invalid the diagram is cleared, and when
		/// they become valid it is filled once, with highlighting on if the field's AnyTrue is set.
		/// While both stay valid the field is not re-read, so a new CrackSafetyFailed object is
		/// picked up only after an invalid pass.
		/// </summary>
		public override void Update(RSResults res) {
			base.Update(res);
			if (!res.IsPLSValid&&theDiag.IsValid) {
				theDiag.IsValid = false;
				theDiag.Field = null;
				theDiag.HighLite = false;
				return;
			}
			if (res.IsPLSValid&&!theDiag.IsValid) {
				theDiag.Geo = res.Geo;
				theDiag.Descr = res.Descr;
				theDiag.VisualizeOnlyYoungConcrete = true;
				theDiag.Field = res.CrackSafetyFailed;
				theDiag.IsValid = true;
				theDiag.HighLite = res.CrackSafetyFailed.AnyTrue;
			}
		}
	}
}

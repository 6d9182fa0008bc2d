/*
 * Defines the mesh view and keeps its RSMeshDiag in step with the results' IsMeshValid flag.
 */
#nullable enable
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.Results {
	[CanonicalTargetAttribute("3BDB5983-CD73-4D37-874D-34B98509CB68",Scope.All)]

	public class RSMeshDiagDef: RSAbsViewDiagDef {

		RSMeshDiag theDiag;

		public RSMeshDiag Diag {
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
				return RSDiagDefTypeEnum.MeshDiag;
			}
		}

		protected RSMeshDiagDef(CanonicalTargetAttribute ct): base(ct) {
		}

		public RSMeshDiagDef(): base(Xlator.XI("871178ad-c8ef-4f49-aed1-c60037043126","Beräkningsnät för värmesimulering"),RSResultValueTypeEnum.Other,RSSourceCompTypeEnum.Mesh) {
			theDiag = new RSMeshDiag(this);
		}

		/// <summary>
		/// Only transitions act: becoming invalid drops the mesh, and becoming valid copies
		/// res.Mesh once. While both stay valid, the first mesh is kept even if the results hold
		/// another one.
		/// </summary>
		public override void Update(RSResults res) {
			base.Update(res);
			if (!res.IsMeshValid&&theDiag.IsValid) {
				theDiag.IsValid = false;
				theDiag.Mesh = null;
				return;
			}
			if (res.IsMeshValid&&!theDiag.IsValid) {
				theDiag.Mesh = res.Mesh;
				theDiag.IsValid = true;
				return;
			}
		}
	}
}

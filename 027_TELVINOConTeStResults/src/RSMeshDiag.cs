/*
 * Carries the computational mesh shown by a mesh diagram; RSMeshDiagDef.Update sets and clears it.
 */
#nullable enable
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.Results {
	[CanonicalTargetAttribute("17B26880-B261-4C2B-9DEF-82BE4950A7EB",Scope.All)]
	public class RSMeshDiag : RSAbsDiag {		
		RSMesh theMesh;

		public RSMesh Mesh {
			get {
				return theMesh;
			}
			set {
				theMesh = value;
			}
		}

		protected RSMeshDiag(CanonicalTargetAttribute ct) : base(ct) {
		}

		public RSMeshDiag(RSAbsDiagDef diagdef): base(diagdef) { 
		}
	}
}

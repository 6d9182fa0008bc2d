/*
 * Stores one boolean per element over a mesh, together with cached flags that tell whether any
 * value is true or false. AnyTrue and AnyFalse stay false until CheckGlobals scans Data.
 */
#nullable enable
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.StructureGeometry;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace TELVINO.ConTeSt.Results {
	[CanonicalTargetAttribute("D154C525-53B0-410F-A44A-24E049CB138A",Scope.All)]
	public class RSFieldBool2D {		

		bool[]? theData;

		int maxElements;

		int maxBlocks;

		bool anyTrue;

		bool anyFalse;

		RSMesh? theMesh;

		public bool[]? Data {
			get {
				return theData;
			}
		}

		public int MaxElements {
			get {
				return maxElements;
			}
		}

		public int MaxBlocks {
			get {
				return maxBlocks;
			}
		}

		public bool AnyTrue {
			get{
				return anyTrue;
			}
		}

		public bool AnyFalse {
			get{
				return anyFalse;
			}
		}

		public RSMesh? Mesh {
			get {
				return theMesh;
			}
		}

		protected RSFieldBool2D(CanonicalTargetAttribute ct) {
		}

		/// <summary>
		/// maxblocks is only stored; the array has maxels entries, all false, and a negative count
		/// throws.
		/// </summary>
		public RSFieldBool2D(int maxblocks,int maxels,RSMesh? mesh) {
			theMesh = mesh;
			maxBlocks = maxblocks;
			maxElements = maxels;
			theData = new bool[maxElements];
		}

		/// <summary>
		/// Stops as soon as both values have been seen: for {false, true, true} it ends at index 1.
		/// An empty array leaves both flags false. Data must be set, as it is by the public
		/// constructor.
		/// </summary>
		public void CheckGlobals() {
			anyTrue = false;
			anyFalse = false;
			for (int b = 0; b<theData!.Length; b++) {
				if (theData[b]&&!anyTrue) {
					anyTrue = true;
				}
				if (!theData[b]&&!anyFalse) {
					anyFalse = true;
				}
				if (anyTrue&&anyFalse) {
					break;
				}
			}
		}
	}
}

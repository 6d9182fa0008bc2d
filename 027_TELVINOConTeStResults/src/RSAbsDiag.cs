#nullable enable
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.StructureGeometry;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;

namespace TELVINO.ConTeSt.Results {
	[CanonicalTargetAttribute("38DFCD1A-6CD1-4E7A-89D1-2CEDBF40AAE7",Scope.All)]
	public class RSAbsDiag {
		bool isValid;

		bool highLite;
		
		RSAbsDiagDef absDiagDef;

		ReferenceManager<RSWindowTab> theRefManager;

		public bool IsValid {
			get {
				return isValid;
			}
			set {
				isValid = value;
			}
		}

		public bool HighLite {
			get {
				return highLite;
			}
			set {
				highLite = value;
			}
		}

		public RSAbsDiagDef AbsDiagDef {
			get {
				return absDiagDef;
			}
		}

		public string Name {
			get {
				return AbsDiagDef.Name;
			}
		}

		public ReferenceManager<RSWindowTab> RefManager {
			get {
				return theRefManager;
			}
		}

		protected RSAbsDiag(CanonicalTargetAttribute ct) {
		}

		/// <summary>
		/// A new diagram starts invalid until its definition's Update fills it.
		/// </summary>
		public RSAbsDiag(RSAbsDiagDef diagdef) {
			absDiagDef = diagdef;
			isValid = false;
			theRefManager = new ReferenceManager<RSWindowTab>();
		}

		/// <summary>
		/// A diagram can only be deleted once no window tab references it any more.
		/// </summary>
		public bool CanDelete {
			get{
				return RefManager.Unreferenced;
			}
		}
	}
}

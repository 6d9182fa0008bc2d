#nullable enable
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.StructureGeometry;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.PlotBaseBO;

namespace TELVINO.ConTeSt.Results {
	[CanonicalTargetAttribute("D7526054-338D-457B-AA3A-5F4FF0AFC3C3",Scope.All)]
	public  abstract class RSAbsViewDiagDef:RSAbsDiagDef {
		List<PBDiagViewDef> theViews;

		public List<PBDiagViewDef> Views {
			get {
				return theViews;
			}
		}

		/// <summary>
		/// The protected constructor leaves theViews null, so Views is only set up by the public
		/// constructor.
		/// </summary>
		protected RSAbsViewDiagDef(CanonicalTargetAttribute ct): base(ct) {
		}

		/// <summary>
		/// Every definition built through this constructor starts with an empty, non-null view
		/// list.
		/// </summary>
		public RSAbsViewDiagDef(string name,RSResultValueTypeEnum rv,RSSourceCompTypeEnum sc): base(name,rv,sc) {
			theViews  = new List<PBDiagViewDef>();
		}
	}
}

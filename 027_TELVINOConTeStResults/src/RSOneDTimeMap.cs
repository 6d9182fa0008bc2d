/*
 * Plain container of triangles, value arrays, block boundary positions, a global value range and
 * start and stop times, all filled from outside.
 */
#nullable enable
using System.Collections.Generic;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.FloatGeometry2D;
using System.Security.Permissions;

namespace TELVINO.ConTeSt.Results {
	[CanonicalTargetAttribute("FA29EBB6-37BD-4863-8295-B3683105E2FD",Scope.All)]
	public class RSOneDTimeMap {
		public List<GTri> ListTri {
			get;
			private set;
		}

		public List<double[]> ListValues {
			get;
			private set;
		}

		public double GlobalMinV {
			get;
			set;
		}

		public double GlobalMaxV {
			get;
			set;
		}

		public List<double> BlockBoundY {
			get;
			private set;
		}

		public double TimeStart {
			get;
			set;
		}

		public double TimeStop {
			get;
			set;
		}

		protected RSOneDTimeMap(CanonicalTargetAttribute ct) {
		}

		/// <summary>
		/// Starts with empty lists; the other constructor leaves them null.
		/// </summary>
		public RSOneDTimeMap() {
			ListTri = new List<GTri>();
			ListValues = new List<double[]>();
			BlockBoundY = new List<double>();
		}
	}
}

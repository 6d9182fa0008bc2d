/*
 * Holds the state of an animated color-map diagram: three VarDefD definitions, a real-time start
 * offset, a list of time decorations, the time-dependent 2D field, geometry, casting description
 * and three flags that limit what is visualized. It has no logic of its own; the properties are
 * filled and read from outside.
 */
#nullable enable
using System;
using System.Collections.Generic;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.StructureGeometry;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace TELVINO.ConTeSt.Results {
	[CanonicalTargetAttribute("E78F5CB5-33FA-4371-B485-560223E839C2",Scope.All)]
	public class RSAnimColorMapDiag : RSAbsDiag {		

		/// <summary>
		/// vDef, yDef and xDef carry CanonicalExcludeAttribute; the other fields do not.
		/// </summary>
		[CanonicalExcludeAttribute]
		VarDefD vDef;

		[CanonicalExcludeAttribute]
		VarDefD yDef;

		[CanonicalExcludeAttribute]
		VarDefD xDef;

		DateTime realtimeOffset;

		List<RSDoubleBasedString> listTimeDecorations;

		RSField2Dt theField;

		public VarDefD VDef {
			get {
				return vDef;
			}
			set {
				vDef = value;
			}
		}

		public VarDefD YDef {
			get {
				return yDef;
			}
			set {
				yDef = value;
			}
		}

		public VarDefD XDef {
			get {
				return xDef;
			}
			set {
				xDef = value;
			}
		}

		public DateTime RealtimeOffset {
			get {
				return realtimeOffset;
			}
			set {
				realtimeOffset = value;
			}
		}

		public List<RSDoubleBasedString> ListTimeDecorations {
			get {
				return listTimeDecorations;
			}
			set {
				listTimeDecorations = value;
			}
		}

		public RSField2Dt Field {
			get {
				return theField;
			}
			set {
				theField = value;
			}
		}

		public SGGeometry? Geo {
			get;
			set;
		}

		public CDCastingDescription? Descr {
			get;
			set;
		}

		public bool VisualizeOnlyYoungConcrete {
			get;
			set;
		}

		public bool VisualizeOnlyME {
			get;
			set;
		}

		public bool VisualizeOnlyStress {
			get;
			set;
		}

		/// <summary>
		/// Leaves realtimeOffset at DateTime.MinValue and the list and field null; only the two
		/// flags are set explicitly.
		/// </summary>
		protected RSAnimColorMapDiag(CanonicalTargetAttribute ct) : base(ct) {
			VisualizeOnlyME = false;
			VisualizeOnlyStress = false;
		}

		/// <summary>
		/// Starts the real-time offset at the current local time.
		/// </summary>
		public RSAnimColorMapDiag(RSAbsDiagDef diagdef): base(diagdef) {
			realtimeOffset = DateTime.Now;
		}
	}
}

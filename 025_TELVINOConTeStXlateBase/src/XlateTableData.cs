/*
 * The serialized content of one language file: its definition plus one entry per string.
 * ExportLangFile builds it, and ImportLangFile reads it back.
 */
using System.Collections.Generic;

using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.XlateBase {
	[CanonicalTargetAttribute("1C6F5953-8C0F-40C4-9BD2-88B536CB0D69", Scope.Persistent | Scope.Cloning)]
	public class XlateTableData {
		public XlateLangDef LangDef { get; private set; }
		public List<XlateStringData> ListData { get; private set; }
		protected XlateTableData(CanonicalTargetAttribute cta) { }
		public XlateTableData(XlateLangDef langdef) {
			LangDef = langdef;
			ListData = new List<XlateStringData>();
		}
	}
}

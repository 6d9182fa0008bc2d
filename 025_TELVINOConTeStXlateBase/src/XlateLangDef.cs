/*
 * Describes one translation language: its name, an optional visible variant and an optional hidden
 * variant. The file it came from is kept out of the serialized form. FullName joins the name and
 * variant, and FullNameHidden adds the hidden part.
 */
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.XlateBase {
	[CanonicalTargetAttribute("992572AC-6407-4D43-BBFB-DD86A787D3B8", Scope.Persistent | Scope.Cloning)]
	public class XlateLangDef {
		public string LangName { get; set; }
		public string LangVariant { get; set; }
		public string HiddenVariant { get; set; }
		/// <summary>
		/// Set by XlateTable.ImportLangFile and used by ExportLangFile as the target path.
		/// </summary>
		[CanonicalExclude]
		public string FileName { get; set; }
		protected XlateLangDef(CanonicalTargetAttribute cta) { }
		public XlateLangDef(string name) {
			LangName = name;
			LangVariant = "";
			HiddenVariant = "";
		}
		public string FullName {
			get {
				if(string.IsNullOrWhiteSpace(LangVariant)) return LangName;
				else return string.Format("{0} {1}", LangName, LangVariant);
			}
		}
		/// <summary>
		/// Example: English, UK and x give "English UK(x)"; with a blank variant they give
		/// "English(x)".
		/// </summary>
		public string FullNameHidden {
			get {
				if(string.IsNullOrWhiteSpace(HiddenVariant)) return FullName;
				else return string.Format("{0}({1})", FullName, HiddenVariant);
			}
		}
	}
}

/*
 * Holds one translatable string: its ID, comment, at most one source reference, the default text
 * and one value slot per language. Values is index-aligned with the owning table's language list,
 * so AddLang and DelLang must be called in step with it. During import, AddValues fills the newest
 * slot. ClipExportStr flattens the record into one tab-separated row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.XlateBase {
	[CanonicalTargetAttribute("AD143EC3-A616-435B-8E72-4CF864092E53", Scope.Persistent | Scope.Cloning)]
	public class XlateString {
		public string STRID { get; private set; }
		public string Comment { get; set; }
		public XlateRef Ref { get; private set; }
		public XlateStringValue DefStr { get; private set; }
		/// <summary>
		/// Slot i holds language i; a null or empty StringValue makes XlateTable.Translate fall
		/// back to the default.
		/// </summary>
		public List<XlateStringValue> Values { get; private set; }
		[CanonicalExclude]
		public bool IsSourceDirty { get; set; }
		protected XlateString(CanonicalTargetAttribute cta) {
			IsSourceDirty = false;
		}
		/// <summary>
		/// Built from an imported file entry: one slot per language, the entry's text in the last,
		/// an empty DefStr and no Ref or Comment, so ClipExportStr writes an empty default string
		/// for strings created this way until a reference gives them one.
		/// </summary>
		public XlateString(XlateStringData fo, int langcount) {
			IsSourceDirty = false;
			STRID = fo.STRID;
			DefStr = new XlateStringValue(null, XlateStringStatus.NewString);
			Values = new List<XlateStringValue>();
			for(int a = 0; a < langcount; a++) {
				Values.Add(new XlateStringValue(null, XlateStringStatus.NewString));
			}
			AddValues(fo);
		}
		public XlateString(string strid, string defstr, XlateRef r, int langcount) {
			IsSourceDirty = false;
			STRID = strid;
			Comment = "";
			Ref = r;
			DefStr = new XlateStringValue(defstr, XlateStringStatus.NewString);
			Values = new List<XlateStringValue>();
			for(int a = 0; a < langcount; a++) {
				Values.Add(new XlateStringValue(null, XlateStringStatus.NewString));
			}
		}
		public XlateString(string strid, string comment, string defstr, XlateRef r, int langcount) {
			IsSourceDirty = false;
			STRID = strid;
			Comment = comment;
			Ref = r;
			DefStr = new XlateStringValue(defstr, XlateStringStatus.NewString);
			Values = new List<XlateStringValue>();
			for(int a = 0; a < langcount; a++) {
				Values.Add(new XlateStringValue(null, XlateStringStatus.NewString));
			}
		}
		/// <summary>
		/// Stores the entry's own value object in the last slot rather than copying it. A second
		/// call for the same string keeps only the later value.
		/// </summary>
		public void AddValues(XlateStringData fo) {// fo : fil-object
			Values[Values.Count - 1] = fo.Value;
		}
		public void AddLang() {
			Values.Add(new XlateStringValue(null, XlateStringStatus.NewString));
		}
		/// <summary>
		/// An invalid index makes RemoveAt throw ArgumentOutOfRangeException.
		/// </summary>
		public void DelLang(int index) {
			Values.RemoveAt(index);
		}
		/// <summary>
		/// Returns null for any index outside the slots, including -1.
		/// </summary>
		public string Xlate(int lang) {
			if(lang<0 || lang>=Values.Count) return null;
			return Values[lang].StringValue;
		}
		/// <summary>
		/// lang must be a valid slot index; the value object itself is added, not a copy.
		/// </summary>
		public void GenerateStringData(int lang, XlateTableData td) {
			td.ListData.Add(new XlateStringData(STRID, Values[lang]));
		}
		public void ClearRefs() {
			Ref = null;
		}
		/// <summary>
		/// Accepts a reference only while none is held; XlateTable.ClearRefs resets all of them
		/// before a new registration pass.
		/// </summary>
		public bool AddRef(XlateRef r) {
			if(Ref != null) return false;
			Ref = r;
			return true;
		}
		/// <summary>
		/// Columns match the ExportClipText header, and null parts become empty fields. For
		/// example, ID s1 with no comment or Ref, default Hej and values Hello and null gives s1,
		/// four empty fields, Hej, Hello and an empty last field.
		/// </summary>
		public string ClipExportStr {
			get {
				StringBuilder sb = new StringBuilder();
				sb.Append(STRID);
				sb.Append("\t" + (Comment == null ? "" : Comment));
				sb.Append("\t" + (Ref == null ? "" : Ref.ShortProjectDir));
				sb.Append("\t" + (Ref == null ? "" : Ref.ShortFilename));
				sb.Append("\t" + (Ref == null ? "" : Ref.LineNo.ToString() ) );
				// A missing DefStr is written as an empty field.
				sb.Append("\t" + (DefStr == null ? "" : DefStr.StringValue));
				foreach(XlateStringValue i in Values) sb.Append("\t" + (i.StringValue == null ? "" : i.StringValue));
				return sb.ToString();
			}
		}
		/// <summary>
		/// Only the path text inside Ref changes; strings without one are left as they are.
		/// </summary>
		public void XlateDir(IXlateDir xlator) {
			if(Ref != null) Ref.XlateDir(xlator);
		}
	}
}

/*
 * Keeps every translatable string by ID, together with the ordered list of languages whose indices
 * match each string's value slots. Language files are read into a new language column and written
 * back one language at a time through the shared serialization context. Translate looks up the
 * selected language. The AddRef methods register source references during a pass that starts with
 * ClearRefs. ExportClipText produces a tab-separated sheet of everything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.XlateBase {
	[CanonicalTargetAttribute("D7866A46-92B2-4E8A-ADAD-6F56FC4B6B8F", Scope.Persistent | Scope.Cloning)]
	public class XlateTable {
		/// <summary>
		/// -1 means no language is selected, so Translate returns the default.
		/// </summary>
		private int indexUsedLang;
		public Dictionary<string, XlateString> dicStringsID { get; private set; }
		public List<XlateLangDef> ListLangDefs { get; private set; }
		public int IndexUsedLang {
			get { return indexUsedLang; }
			set {
				indexUsedLang = value;
				// Indices past the end become -1: with two languages, setting 2 gives -1. Negative
				// values are stored as given and Translate treats them all as none.
				if(indexUsedLang >= ListLangDefs.Count) indexUsedLang = -1;
			}
		}
		[CanonicalExclude]
		public IXlateSTRIDGenerator STRIDGenerator { get; set; }
		protected XlateTable(CanonicalTargetAttribute cta) { }
		public XlateTable(IXlateSTRIDGenerator stridgenerator = null) {
			dicStringsID = new Dictionary<string, XlateString>();
			ListLangDefs = new List<XlateLangDef>();
			indexUsedLang = -1;
			STRIDGenerator = stridgenerator;
		}

		public bool IsSourceDirty {
			get { return dicStringsID.Values.Any(xs => xs.IsSourceDirty); }
		}
		/// <summary>
		/// Adding a slot to every string keeps indices aligned with ListLangDefs.
		/// </summary>
		public void AddLanguage(XlateLangDef ld) {
			ListLangDefs.Add(ld);
			foreach(KeyValuePair<string, XlateString> kv in dicStringsID) kv.Value.AddLang();
		}
		public void DelLanguage(int index) {
			ListLangDefs.RemoveAt(index);
			foreach(KeyValuePair<string, XlateString> kv in dicStringsID) kv.Value.DelLang(index);
		}
		/// <summary>
		/// Read and deserialization errors other than the two passed-through exception types are
		/// rethrown as RecoverableException with the file name.
		/// </summary>
		public void ImportLangFile(string filename) {
			XlateTableData td;
			XlateString currentString;

			try {
				using(FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read)) {
					td = (XlateTableData)SerialContextInit.LocalContext.CreateReader(fs).ReadObject();
					// FileName is not serialized, so it is restored from the path actually read.
					td.LangDef.FileName = filename;
					fs.Close();
				}
			}
			catch(UnrecoverableException) { throw; }
			catch(RecoverableException) { throw; }
			catch(Exception ex) { throw new RecoverableException(string.Format(Xlator.XI("7d7dbdb4-12c9-492a-a84c-c0bda39e29e9", "Kan inte läsa {0}"), filename), ex); }

			// The language goes on the end and every existing string gains a slot. The new
			// language's values therefore belong in each string's last slot, which AddValues
			// writes.
			ListLangDefs.Add(td.LangDef);
			foreach(KeyValuePair<string, XlateString> kv in dicStringsID) kv.Value.AddLang();

			// currentString caches the last string created here, so consecutive entries with the
			// same ID skip the dictionary lookup.
			currentString = null;
			foreach(XlateStringData xsd in td.ListData) {
				if(currentString != null && currentString.STRID.Equals(xsd.STRID))
					currentString.AddValues(xsd);
				else {
					if(dicStringsID.ContainsKey(xsd.STRID))
						dicStringsID[xsd.STRID].AddValues(xsd);
					else {
						// Unknown STRIDs create a string with a slot for each language.
						currentString = new XlateString(xsd, ListLangDefs.Count);
						// The indexer overwrites an existing key.
						dicStringsID[currentString.STRID] = currentString;
					}
				}
			}
		}
		/// <summary>
		/// Collects each string's value for one language and writes them to that language's
		/// FileName, replacing the file. An out-of-range lang throws before any file is opened. A
		/// language without FileName fails to open and is reported as RecoverableException.
		/// </summary>
		public void ExportLangFile(int lang) {
			XlateTableData td;

			td = new XlateTableData(ListLangDefs[lang]);

			foreach(KeyValuePair<string, XlateString> kv in dicStringsID) {
				kv.Value.GenerateStringData(lang, td);
			}

			try {
				using(FileStream fs = new FileStream(td.LangDef.FileName, FileMode.Create, FileAccess.Write, FileShare.Read)) {
					SerialWriter sw = SerialContextInit.LocalContext.CreateWriter(fs);
					sw.WriteObject(td);
					sw.Close();
					fs.Close();
				}
			}
			catch(UnrecoverableException) { throw; }
			catch(RecoverableException) { throw; }
			catch(Exception ex) { throw new RecoverableException(string.Format(Xlator.XI("2391f4a2-d4fb-442e-87f2-7ec8c2d6eb0d", "Kan inte skriva till {0}"), td.LangDef.FileName), ex); }
		}
		// Grundfunktionen
		public string Translate(string strid, string defstr) {
			// Any negative index returns the default.
			if(indexUsedLang < 0) return defstr;
			try {
				// An unknown ID throws KeyNotFoundException, which the catch turns into defstr; an
				// empty translation also gives defstr. For example, with index 0 and ID a holding
				// "", the result is defstr.
				string xlstr = dicStringsID[strid].Xlate(indexUsedLang);
				if(string.IsNullOrEmpty(xlstr)) return defstr;
				return xlstr;
			}
			catch {
				return defstr;
			}
		}
		// Funktioner för registrering av nya eller kända strängar
		public void ClearRefs() {
			foreach(KeyValuePair<string, XlateString> kv in dicStringsID)
				kv.Value.ClearRefs();
		}
		/// <summary>
		/// Creates a string under a freshly generated ID and returns that ID; an existing entry
		/// with the same ID would be replaced.
		/// </summary>
		public string AddRefNew(string defstr, XlateRef r) {
			if(STRIDGenerator == null) throw new RecoverableException("Cannot generate STRIDs");
			if(string.IsNullOrEmpty(defstr)) throw new RecoverableException("Defstr is null");

			XlateString newstr = new XlateString(STRIDGenerator.GenerateSTRID(), defstr, r, ListLangDefs.Count);
			dicStringsID[newstr.STRID] = newstr;
			return newstr.STRID;
		}
		public string AddRefNew(string comment, string defstr, XlateRef r) {
			if(STRIDGenerator == null) throw new RecoverableException("Cannot generate STRIDs");
			if(string.IsNullOrEmpty(defstr)) throw new RecoverableException("Defstr is null");

			XlateString newstr = new XlateString(STRIDGenerator.GenerateSTRID(), comment, defstr, r, ListLangDefs.Count);
			dicStringsID[newstr.STRID] = newstr;
			return newstr.STRID;
		}
		/// <summary>
		/// An unknown ID creates a new string. A known ID takes the reference and, when its default
		/// text differs, updates the text and marks it NewValue. A string that already has a
		/// reference throws.
		/// </summary>
		public void AddRef(string strid, string defstr, XlateRef r) {
			if(STRIDGenerator == null) throw new RecoverableException("Cannot generate STRIDs");
			if(string.IsNullOrEmpty(defstr)) throw new RecoverableException("Defstr is null");

			if(dicStringsID.ContainsKey(strid)) {
				// Imported strings have a null default, so any non-empty defstr counts as
				// different here.
				if(!string.Equals(dicStringsID[strid].DefStr.StringValue, defstr)) {
					if(dicStringsID[strid].AddRef(r)) {
						dicStringsID[strid].DefStr.StringValue = defstr;
						dicStringsID[strid].DefStr.Status = XlateStringStatus.NewValue;
					}
					else
						throw new RecoverableException("String already has a reference");
				}
				else {
					if(!dicStringsID[strid].AddRef(r))
						throw new RecoverableException("String already has a reference");
				}
			}
			else
				dicStringsID[strid] = new XlateString(strid, defstr, r, ListLangDefs.Count);
		}
		/// <summary>
		/// Same rules as the three-argument overload; the comment is replaced only when the
		/// reference is accepted.
		/// </summary>
		public void AddRef(string strid, string comment, string defstr, XlateRef r) {
			if(STRIDGenerator == null) throw new RecoverableException("Cannot generate STRIDs");
			if(string.IsNullOrEmpty(defstr)) throw new RecoverableException("Defstr is null");

			if(dicStringsID.ContainsKey(strid)) {
				if(!string.Equals(dicStringsID[strid].DefStr.StringValue, defstr)) {
					if(dicStringsID[strid].AddRef(r)) {
						dicStringsID[strid].DefStr.StringValue = defstr;
						dicStringsID[strid].DefStr.Status = XlateStringStatus.NewValue;
						dicStringsID[strid].Comment = comment;
					}
					else
						throw new RecoverableException("String already has a reference");
				}
				else {
					if(dicStringsID[strid].AddRef(r))
						dicStringsID[strid].Comment = comment;
					else
						throw new RecoverableException("String already has a reference");
				}
			}
			else
				dicStringsID[strid] = new XlateString(strid, comment, defstr, r, ListLangDefs.Count);
		}

		/// <summary>
		/// Header row followed by one ClipExportStr line per string, in dictionary enumeration
		/// order.
		/// </summary>
		public string ExportClipText {
			get {
				StringBuilder sb = new StringBuilder();
				sb.Append("StringID");
				sb.Append("\tComment");
				sb.Append("\tProject");
				sb.Append("\tFile");
				sb.Append("\tLine");
				sb.Append("\tDefault (Swedish)");
				foreach(XlateLangDef i in ListLangDefs) sb.Append("\t" + i.FullName);
				StringBuilder clipbuilder = new StringBuilder();
				clipbuilder.AppendLine(sb.ToString());
				foreach(KeyValuePair<string, XlateString> kv in dicStringsID) {
					clipbuilder.AppendLine(kv.Value.ClipExportStr);
				}
				return clipbuilder.ToString();
			}
		}
		/// <summary>
		/// Remaps the reference paths of all strings.
		/// </summary>
		public void XlateDir(IXlateDir xlator) {
			foreach(XlateString xs in dicStringsID.Values) xs.XlateDir(xlator);
		}
	}

}

/*
 * Wraps a translation table with a null ID generator, so it can import language files and look
 * strings up. It cannot register new ones. ImportLangFile first lets the release check end the
 * process.
 */
using System.Threading;

using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.XlateBase {
	public class XlateLicLangMgr : IXStringLookup {
		public XlateTable Table { get; private set; }
		public int IndexUsedLang {
			get { return Table.IndexUsedLang; }
			set { Table.IndexUsedLang = value; }
		}
		public bool IsLicenseValid { get { return isLicenseValid; } }
		private bool isLicenseValid = true;
		public XlateLicLangMgr() {
			Table = new XlateTable(null);
		}
		public void ImportLangFile(string filename) {
			TELVINOReleaseCheck.Control();
			Table.ImportLangFile(filename);
		}
		public string X(string strid, string defstr) {
			// Falls back to defstr when no language is selected or no translation exists.
			if(IsLicenseValid) return Table.Translate(strid, defstr);
			return defstr;
		}
		private Timer LicenseWatchdogTimer;
	}
}

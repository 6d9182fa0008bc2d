/*
 * One entry of a language file: a string ID with its value for that language.
 */
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.XlateBase {
	[CanonicalTargetAttribute("C6DE33A5-20DB-4401-B02B-7DD51384C5C2", Scope.Persistent | Scope.Cloning)]
	public class XlateStringData {
		public string STRID { get; private set; }
		public XlateStringValue Value { get; private set; }
		protected XlateStringData(CanonicalTargetAttribute cta) { }
		public XlateStringData(string strid, XlateStringValue value) {
			STRID = strid;
			Value = value;
		}
	}
}

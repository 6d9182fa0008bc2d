/*
 * Ties a string ID and an optional context ID to one source reference. The two-argument
 * constructor leaves CTXID null.
 */
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.XlateBase {
	[CanonicalTargetAttribute("83AF42F6-A703-4BBA-95E2-02432B7EB3CD", Scope.Persistent | Scope.Cloning)]
	public class XlateRefData {
		public string STRID { get; private set; }
		public string CTXID { get; private set; }
		public XlateRef Ref { get; private set; }
		protected XlateRefData(CanonicalTargetAttribute cta) { }
		public XlateRefData(string strid, XlateRef r) {
			STRID = strid;
			CTXID = null;
			Ref = r;
		}
		public XlateRefData(string strid, string ctxid, XlateRef r) {
			STRID = strid;
			CTXID = ctxid;
			Ref = r;
		}
	}
}

/*
 * A piece of text with its review status; SetTo copies both fields from another instance into this
 * one.
 */
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.XlateBase {
	[CanonicalTargetAttribute("27B1C879-DE68-4DD6-95EC-DE300EB9BAD4"
		, Scope.Persistent | Scope.Cloning)]
	public class XlateStringValue {
		public string StringValue { get; set; }
		public XlateStringStatus Status { get; set; }
		protected XlateStringValue(CanonicalTargetAttribute cta) { }
		public XlateStringValue(string v, XlateStringStatus s = XlateStringStatus.NewString) {
			StringValue = v;
			Status = s;
		}
		public void SetTo(XlateStringValue v) {
			StringValue = v.StringValue;
			Status = v.Status;
		}
	}
}

/*
 * Per-value review state; new slots start as NewString, and a changed default becomes NewValue.
 */
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.XlateBase {
	[CanonicalTargetAttribute("F31A8C79-1C7C-4A91-A3EA-BE5E99EE1DCF", Scope.Persistent | Scope.Cloning)]
	public enum XlateStringStatus { NewString, NewValue, Review, Ok, ExtReview }
}

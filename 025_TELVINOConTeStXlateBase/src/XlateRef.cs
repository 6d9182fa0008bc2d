/*
 * Records where a string is used in source: a project directory, a full file path under it and a
 * line number. It gives short forms of both paths and can remap them through an IXlateDir.
 */
using System;

using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.XlateBase {
	[CanonicalTargetAttribute("64E4F174-68B2-41D4-9018-67E6E12E0BE9", Scope.Persistent | Scope.Cloning)]
	public class XlateRef {
		public string Filename { get; private set; }
		public string ProjectDir { get; private set; }
		public int LineNo { get; private set; }
		/// <summary>
		/// Filename must start with ProjectDir plus one separator. For example, C:\src\Proj and
		/// C:\src\Proj\a.cs give a.cs; a shorter Filename makes Substring throw.
		/// </summary>
		public string ShortFilename { get { return Filename.Substring(ProjectDir.Length + 1); } }
		/// <summary>
		/// Takes the text after the last backslash, or the whole path when there is none.
		/// </summary>
		public string ShortProjectDir { get { return ProjectDir.Substring(ProjectDir.LastIndexOf('\\') + 1); } }
		protected XlateRef(CanonicalTargetAttribute cta) { }
		public XlateRef(string fn, string pd, int ln) {
			Filename = fn;
			ProjectDir = pd;
			LineNo = ln;
		}
		public override string ToString() {
			return string.Format("{0} -- {1}, line {2}", ProjectDir, ShortFilename, LineNo);
		}
		public void XlateDir(IXlateDir xlator) {
			ProjectDir = xlator.XlateDir(ProjectDir);
			Filename = xlator.XlateDir(Filename);
		}
	}
}

/*
 * Reports one view of the mesh diagram: it binds a mesh diagram definition with one of its view
 * definitions and exposes them and the definition's diagram through the abstract view properties.
 * AddToReport writes a subheading, the diagram view, then the comments and the base output.
 */
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.PlotBaseBO;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Report
{
	[CanonicalTarget("5E764508-BD07-4420-803F-4CC569714BA0", Scope.PersistentIO)]
	public class RPNMeshView : RPNAbsDiagView
	{
		private RSMeshDiagDef theDef;
		private RSMeshDiag theDiag;
		public RSMeshDiagDef Def => theDef;
		public override RSAbsViewDiagDef AbsDef => theDef;
		public RSMeshDiag Diag => theDiag;
		public override RSAbsDiag AbsDiag => theDiag;
		protected RPNMeshView(CanonicalTargetAttribute ct) : base(ct)
		{
		}
		public RPNMeshView(RSMeshDiagDef def, PBDiagViewDef viewdef) : base(viewdef)
		{
			theDef = def;
			// The cast throws if the definition's diagram is not an RSMeshDiag.
			theDiag = (RSMeshDiag)theDef.AbsDiag;
		}
		public override void AddToReport(IReportGenerator repgen)
		{
			if (IsHidden || (IsUsed == false))
				return;
			repgen.AddSubChapter(ToString());
			repgen.AddDiagView(this);
			if ((Comments != null) && (Comments.Length > 0))
			{
				foreach (string line in Comments.SplitLines())
					repgen.AddParagraph(line);
			}
			base.AddToReport(repgen);
		}
	}
}

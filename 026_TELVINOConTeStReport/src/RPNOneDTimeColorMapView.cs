/*
 * Report node for one view, passed to the base as a PBDiagViewDef, of a diagram definition whose
 * AbsDiag must be an RSOneDTimeColorMapDiag. When the node is used and not hidden, AddToReport
 * writes a sub-sub-chapter heading, then the diagram view, then one paragraph per comment line,
 * and then the base content.
 */
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.StructureGeometry;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.Mesh;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.PlotBaseBO;

namespace TELVINO.ConTeSt.Report
{
	[CanonicalTarget("61F7AD5F-8562-474F-A051-F3D2334047A6", Scope.Client)]
	public class RPNOneDTimeColorMapView : RPNAbsDiagView
	{
		public RSAbsViewDiagDef Def { get; private set; } = null;

		public override RSAbsViewDiagDef AbsDef
		{
			get { return Def; }
		}

		public RSOneDTimeColorMapDiag Diag { get; private set; } = null;

		public override RSAbsDiag AbsDiag
		{
			get { return this.Diag; }
		}


		protected RPNOneDTimeColorMapView(CanonicalTargetAttribute ct) : base(ct)
		{
		}

		public RPNOneDTimeColorMapView(RSAbsViewDiagDef def, PBDiagViewDef viewdef) : base(viewdef)
		{
			Def = def;
			// Def is accepted as the general RSAbsViewDiagDef, but this cast still requires its
			// AbsDiag to be an RSOneDTimeColorMapDiag.
			Diag = (RSOneDTimeColorMapDiag)Def.AbsDiag;
		}

		public override void AddToReport(IReportGenerator repgen)
		{
			if (IsHidden || IsUsed == false)
				return;

			repgen.AddSubSubChapter(this.ToString(), true);
			// The heading goes first, so the diagram and its comments appear under it.
			repgen.AddDiagView(this);

			// A null or empty comment string adds no paragraphs; otherwise each line from
			// SplitLines becomes its own paragraph after the diagram.
			if (Comments != null && Comments.Length > 0)
			{
				foreach (string line in Comments.SplitLines())
				{
					repgen.AddParagraph(line, 0, false);
				}
			}

			base.AddToReport(repgen);
		}
	}
}

/*
 * Builds the report chapter for maturity results. Synchronize mirrors every maturity diagram
 * definition in the results as a child diagram node and drops children whose definition has left
 * the results. The chapter hides itself when no child is visible. AddToReport then writes the
 * heading, the user comments and the children through the base class.
 */
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.Mesh;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.StructureGeometry;
using System.Linq;

namespace TELVINO.ConTeSt.Report
{
	[CanonicalTarget("924B5433-EC46-47B6-AD8A-74BD0C9FF2D5", Scope.PersistentIO)]
	public class RPNMaturity : RPNAbs
	{
		protected RPNMaturity(CanonicalTargetAttribute ct) : base(ct)
		{
		}
		public RPNMaturity() : base()
		{
		}
		public override void Synchronize(SGTime time, SGGeometry geo, CDCastingDescription descr, MHSizeManager size, RSResults res, bool isfree, string notes)
		{
			foreach (RSAbsDiagDef absdef in res.ListDiags)
			{
				// A child is added only for a maturity definition that no existing child already
				// wraps, so repeated calls do not duplicate nodes; a definition of any other
				// diagram type adds nothing.
				if ((absdef.ResultValue == RSResultValueTypeEnum.Maturity) && !ListChildren.Any(x => (((RPNAbsDiag)x).AbsDef == absdef)))
				{
					if (absdef is RSAnimColorMapDef)
						ListChildren.Add(new RPNAnimColorMapDiag((RSAnimColorMapDef)absdef));
					else if (absdef is RSCurveDiagDef)
						ListChildren.Add(new RPNCurveChartDiag((RSCurveDiagDef)absdef));
					else if (absdef is RSOneDTimeColorMapDef)
						ListChildren.Add(new RPNOneDTimeColorMapDiag((RSOneDTimeColorMapDef)absdef));
				}
			}
			// The removal checks only whether a child's definition is still in the results, not
			// its result type, and it assumes every child is an RPNAbsDiag.
			ListChildren.RemoveAll(x => (res.ListDiags.Any(y => (y == ((RPNAbsDiag)x).AbsDef)) == false));
			base.Synchronize(time, geo, descr, size, res, isfree, notes);
			// This runs after base.Synchronize, so it sees the children's final state; with no
			// children at all, Any is false and the chapter is hidden.
			IsHidden = !ListChildren.Any(x => (x.IsHidden == false));
		}
		public override string ToString()
		{
			return Xlator.XI("154df6a6-c00e-41ec-bdd7-b9a5888d165a", "Mognadsålder");
		}
		public override void AddToReport(IReportGenerator repgen)
		{
			if (IsHidden || (IsUsed == false))
				return;
			repgen.AddChapter(this.ToString());
			if ((Comments != null) && (Comments.Length > 0))
			{
				foreach (string line in Comments.SplitLines())
					repgen.AddParagraph(line);
			}
			base.AddToReport(repgen);
		}
	}
}

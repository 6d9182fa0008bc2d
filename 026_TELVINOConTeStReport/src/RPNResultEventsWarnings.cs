/*
 * Builds the events and warnings chapter. Synchronize stores the results and calls SyncChildren
 * before the base synchronize. SyncChildren keeps at most one child node for each of three warning
 * maps, early freezing, exceeded maximum temperature and failed crack safety, adding it when the
 * results hold that map definition and removing it when they do not. AddToReport writes the
 * heading and comments, then every result event, then the children through the base class.
 */
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.Mesh;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.StructureGeometry;

namespace TELVINO.ConTeSt.Report
{
	[CanonicalTarget("07CF3BFE-DB1A-471C-A50E-547F0887F7B2", Scope.PersistentIO)]
	public class RPNResultEventsWarnings : RPNAbs
	{
		private RSResults theResults;
		protected RPNResultEventsWarnings(CanonicalTargetAttribute ct) : base(ct)
		{
		}
		public RPNResultEventsWarnings() : base()
		{
		}
		public override void Synchronize(SGTime time, SGGeometry geo, CDCastingDescription descr, MHSizeManager size, RSResults res, bool isfree, string notes)
		{
			theResults = res;
			SyncChildren();
			base.Synchronize(time, geo, descr, size, res, isfree, notes);
		}
		public void SyncChildren()
		{
			// Only the first early freezing definition is used; a node is added only if none of
			// that type exists, so repeated calls do not duplicate it.
			RSEarlyFreezingMapDef efdef = theResults.ListDiags.Find(x => (x is RSEarlyFreezingMapDef)) as RSEarlyFreezingMapDef;
			if (efdef == null)
			{
				ListChildren.RemoveAll(x => (x is RPNEarlyFreezingDiag));
			}
			else
			{
				if (ListChildren.Find(x => ((x is RPNEarlyFreezingDiag))) == null)
					ListChildren.Add(new RPNEarlyFreezingDiag(efdef));
			}
			// Same rule as above, for the exceeded maximum temperature map.
			RSTMaxExceededMapDef tdef = theResults.ListDiags.Find(x => (x is RSTMaxExceededMapDef)) as RSTMaxExceededMapDef;
			if (tdef == null)
			{
				ListChildren.RemoveAll(x => (x is RPNTMaxExceededDiag));
			}
			else
			{
				if (ListChildren.Find(x => ((x is RPNTMaxExceededDiag))) == null)
					ListChildren.Add(new RPNTMaxExceededDiag(tdef));
			}
			// Same rule again, for the failed crack safety map.
			RSCrackSafetyFailedMapDef csfdef = theResults.ListDiags.Find(x => (x is RSCrackSafetyFailedMapDef)) as RSCrackSafetyFailedMapDef;
			if (csfdef == null)
			{
				ListChildren.RemoveAll(x => (x is RPNCrackSafetyFailedDiag));
			}
			else
			{
				if (ListChildren.Find(x => ((x is RPNCrackSafetyFailedDiag))) == null)
					ListChildren.Add(new RPNCrackSafetyFailedDiag(csfdef));
			}
		}
		public override string ToString()
		{
			return Xlator.XI("8812eac9-749c-4ecc-9e90-75731fe24ebd", "Händelser och varningar");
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
			// An empty paragraph is written between the comments and the event list.
			repgen.AddParagraph("");
			foreach (RSDoubleBasedString line in theResults.ListEvents)
			{
				// Each event is written at level 0 with its IsRed flag passed to the generator.
				repgen.AddParagraph(line.ToString(), 0, line.IsRed);
			}
			base.AddToReport(repgen);
		}
	}
}

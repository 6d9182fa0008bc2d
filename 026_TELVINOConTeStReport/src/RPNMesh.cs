/*
 * Builds the computational mesh chapter. Synchronize stores the geometry, size manager and
 * results, then calls SyncMeshViews before the base synchronize so the children match the results
 * first. The children are one RPNMeshView per view of the first mesh diagram definition in the
 * results. AddToReport writes the heading, comments and the size manager's text rows, then the
 * children through the base class.
 */
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.Mesh;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.PlotBaseBO;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.StructureGeometry;
using System.Collections.Generic;
using System.Linq;

namespace TELVINO.ConTeSt.Report
{
	[CanonicalTarget("3A8B5CE1-0A7A-4AAF-9F06-CD8A994B946E", Scope.PersistentIO)]
	public class RPNMesh : RPNAbs
	{
		private SGGeometry theGeo;
		private MHSizeManager theSize;
		private RSResults theResults;
		private bool isFree;
		protected RPNMesh(CanonicalTargetAttribute ct) : base(ct)
		{
		}
		public RPNMesh() : base()
		{
		}
		public override void Synchronize(SGTime time, SGGeometry geo, CDCastingDescription descr, MHSizeManager size, RSResults res, bool isfree, string notes)
		{
			theGeo = geo;
			theSize = size;
			theResults = res;
			isFree = isfree;
			SyncMeshViews();
			base.Synchronize(time, geo, descr, size, res, isfree, notes);
		}
		public void SyncMeshViews()
		{
			// Only the first RSMeshDiagDef in the list is used; with none, every child is removed.
			RSMeshDiagDef meshdef = theResults.ListDiags.Find(x => (x is RSMeshDiagDef)) as RSMeshDiagDef;
			if (meshdef == null)
			{
				ListChildren.Clear();
				return;
			}
			foreach (PBDiagViewDef view in meshdef.Views)
			{
				// Adds a view node only for a view with no node yet, so repeated synchronizing
				// keeps existing nodes and their settings; this cast assumes every child is an
				// RPNMeshView.
				if (ListChildren.Find(x => ((RPNMeshView)x).Def == meshdef && ((RPNMeshView)x).ViewDef == view) == null)
					ListChildren.Add(new RPNMeshView(meshdef, view));
			}
			// Removes nodes tied to a different mesh definition object or to a view no longer in
			// its Views; ii is stepped back after RemoveAt because the next item shifts into the
			// same index and would otherwise be skipped.
			for (int ii = 0; ii < ListChildren.Count; ii++)
			{
				if (meshdef != ((RPNMeshView)ListChildren[ii]).Def)
				{
					ListChildren.RemoveAt(ii);
					ii--;
				}
				else if (meshdef.Views.Contains(((RPNMeshView)ListChildren[ii]).ViewDef) == false)
				{
					ListChildren.RemoveAt(ii);
					ii--;
				}
			}
		}
		public override string ToString()
		{
			return Xlator.XI("07dba906-e4c5-45d9-a6f2-e9158889de6e", "Beräkningsnät");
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
			var rows = new List<MIReportTextRow>();
			// The size manager writes its description rows into the list, called with 0 and false,
			// and the rows are then added to the report.
			theSize.GetRepDescr(rows, 0, false);
			AddTextRowsToRep(rows, repgen);
			base.AddToReport(repgen);
		}
	}
}

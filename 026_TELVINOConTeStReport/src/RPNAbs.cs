using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.Mesh;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.StructureGeometry;
using System.Collections.Generic;

namespace TELVINO.ConTeSt.Report
{
	/// <summary>
	/// Base node of the report tree. Each node owns its children and passes synchronization and
	/// report output down to them in list order.
	/// </summary>
	[CanonicalTarget("E92D2F79-8EBF-4805-B174-BD118BF86908", Scope.PersistentIO)]
	public abstract class RPNAbs
	{
		private List<RPNAbs> listChildren;
		private string theComments;
		private bool isHidden;
		private bool isUsed;

		public List<RPNAbs> ListChildren => listChildren;
		public string Comments
		{
			get { return theComments; }
			set { theComments = value; }
		}
		public bool IsHidden
		{
			get { return isHidden; }
			protected set { isHidden = value; }
		}
		public bool IsUsed
		{
			get { return isUsed; }
			set { isUsed = value; }
		}
		/// <summary>
		/// Used only when the serializer creates the object, so no fields are set here and they
		/// must come from the stored data.
		/// </summary>
		protected RPNAbs(CanonicalTargetAttribute ct)
		{
		}
		public RPNAbs()
		{
			theComments = "";
			listChildren = new List<RPNAbs>();
			isUsed = true;
			isHidden = false;
		}
		/// <summary>
		/// Each override stores the state it needs before AddToReport, so Synchronize must run
		/// before the report is generated.
		/// </summary>
		public virtual void Synchronize(SGTime time, SGGeometry geo, CDCastingDescription descr, MHSizeManager size, RSResults res, bool isfree, string notes)
		{
			listChildren.ForEach(x => { x.Synchronize(time, geo, descr, size, res, isfree, notes); });
		}
		public virtual void AddToReport(IReportGenerator repgen)
		{
			listChildren.ForEach(x => { x.AddToReport(repgen); });
		}
		/// <summary>
		/// Rows with an unknown type are skipped without output.
		/// </summary>
		protected void AddTextRowsToRep(List<MIReportTextRow> listrows, IReportGenerator repgen)
		{
			foreach (MIReportTextRow row in listrows)
			{
				switch (row.RowType)
				{
					case MIReportTextRow.RowTypeEnum.Chapter:
						repgen.AddChapter(row.Text);
						break;
					case MIReportTextRow.RowTypeEnum.SubChapter:
						repgen.AddSubChapter(row.Text);
						break;
					case MIReportTextRow.RowTypeEnum.SubSubChapter:
						repgen.AddSubSubChapter(row.Text);
						break;
					case MIReportTextRow.RowTypeEnum.TextParagraph:
						repgen.AddParagraph(row.Text, row.Tabs);
						break;
					default:
						break;
				}
			}
		}
	}
}

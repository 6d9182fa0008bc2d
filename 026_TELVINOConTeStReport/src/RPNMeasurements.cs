/*
 * Builds the measurements chapter of the report. Synchronize caches the time, geometry,
 * description, results and free flag in fields, and AddToReport reads them back. AddToReport
 * therefore needs Synchronize to have run first, or theDescr is null. Both methods branch on
 * whether the casting description is moist: one path reports channel measurements as text rows,
 * the other reports relative-humidity measurement points with their values.
 */
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.Mesh;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.StructureGeometry;
using System.Linq;

namespace TELVINO.ConTeSt.Report
{
	[CanonicalTarget("9D8DD03B-80F5-4B42-9BE1-9199BBDD68CE", Scope.PersistentIO)]
	public class RPNMeasurements : RPNAbs
	{
		private SGTime theTime;
		private SGGeometry theGeo;
		private CDCastingDescription theDescr;
		private RSResults theResults;
		private bool isFree;
		/// <summary>
		/// Passed to GetRepDescrMeasurements to choose whether numeric values go into the text
		/// rows; the public constructor sets it to false.
		/// </summary>
		private bool includeNumericalValues;
		public bool IncludeNumericalValues
		{
			get { return includeNumericalValues; }
			set { includeNumericalValues = value; }
		}
		protected RPNMeasurements(CanonicalTargetAttribute ct) : base(ct)
		{
		}
		public RPNMeasurements() : base()
		{
			IncludeNumericalValues = false;
		}
		public override void Synchronize(SGTime time, SGGeometry geo, CDCastingDescription descr, MHSizeManager size, RSResults res, bool isfree, string notes)
		{
			theTime = time;
			theGeo = geo;
			theDescr = descr;
			theResults = res;
			isFree = isfree;
			base.Synchronize(time, geo, descr, size, res, isfree, notes);
			// IsHidden is set after base.Synchronize, so this value replaces anything the base
			// set.
			if (theDescr.IsMoist == false)
			{
				IsHidden = !theGeo.Channels.Any(x => x.IsUsed);
			}
			else
			{
				// Sums the value counts over all RH measurement points, so the chapter hides only
				// when no point has any value; points with 0 and 3 values give 3 and stay shown,
				// and an empty point list gives 0 and hides.
				IsHidden = theDescr.MeasurementPointsRH.Aggregate(0, (sum, mp) => sum += mp.ListValues.Count, (sum) => sum) == 0;
			}
		}
		public override string ToString()
		{
			return Xlator.XI("bf53878b-06e4-4274-8944-a1328640ae98", "Mätningar");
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
			if (theDescr.IsMoist == false)
			{
				var rows = new System.Collections.Generic.List<MIReportTextRow>();
				theDescr.GetRepDescrMeasurements(rows, includeNumericalValues);
				AddTextRowsToRep(rows, repgen);
			}
			else
			{
				// Each point is written as a paragraph, followed by its values, each passed with
				// the extra argument 1.
				foreach (RSMeasurementPointRH gr in theResults.ListMeasurementPointsRH)
				{
					repgen.AddParagraph(gr.ToString());
					foreach (RSMeasurementValueRH val in gr.ListValues)
					{
						repgen.AddParagraph(val.ToString(), 1);
					}
				}
			}
			base.AddToReport(repgen);
		}
	}
}

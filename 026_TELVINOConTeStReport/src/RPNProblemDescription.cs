/*
 * Builds the project description chapter. It holds a list of header and contents table rows and a
 * UseNotes flag, which the public constructor sets to true. Synchronize stores the notes text, and
 * AddToReport then writes the heading, comments, each printable row as one paragraph, and the
 * notes under their own subheading when they are enabled and not empty.
 */
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.Mesh;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.StructureGeometry;
using System.Collections.Generic;

namespace TELVINO.ConTeSt.Report
{
	[CanonicalTarget("17C1880C-C380-43D8-AB8C-EE679F8842C3", Scope.PersistentIO)]
	public class RPNProblemDescription : RPNAbs
	{
		private List<TableRow> listRows;
		private string theNotes;
		private bool useNotes;
		public List<TableRow> ListRows => listRows;
		public bool UseNotes
		{
			get { return useNotes; }
			set { useNotes = value; }
		}
		protected RPNProblemDescription(CanonicalTargetAttribute ct) : base(ct)
		{
		}
		public RPNProblemDescription() : base()
		{
			listRows = new List<TableRow>();
			useNotes = true;
		}
		public override void Synchronize(SGTime time, SGGeometry geo, CDCastingDescription descr, MHSizeManager size, RSResults res, bool isfree, string notes)
		{
			// Stored here because AddToReport has no notes argument; before the first call
			// theNotes is null and no notes section is written.
			theNotes = notes;
			base.Synchronize(time, geo, descr, size, res, isfree, notes);
		}
		public override string ToString()
		{
			return Xlator.XI("28fd0974-8398-4066-aeaa-185403f67ea2", "Projektbeskrivning");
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
			foreach (TableRow row in listRows)
			{
				if (row.IsPrintable)
					repgen.AddParagraph(row.ToString());
			}
			// All three checks must pass: notes switched off, null or empty all skip the
			// subheading as well as the text.
			if (UseNotes && (theNotes != null) && (theNotes.Length > 0))
			{
				repgen.AddSubChapter(Xlator.XI("64355a6a-42e8-4d2c-8633-1b41564d4cbe", "Anteckningar"));
				foreach (string line in theNotes.SplitLines())
					repgen.AddParagraph(line);
			}
			base.AddToReport(repgen);
		}
		[CanonicalTarget("788A9407-3145-47BF-B08E-57118F1EBCB0", Scope.PersistentIO)]
		public class TableRow
		{
			private string theHeader;
			private string theContents;
			public string Header
			{
				get { return theHeader; }
				set { theHeader = value; }
			}
			public string Contents
			{
				get { return theContents; }
				set { theContents = value; }
			}
			/// <summary>
			/// Every row reports true, so each row in the list is written.
			/// </summary>
			public bool IsPrintable => true;
			/// <summary>
			/// This constructor leaves both fields null, which is why ToString guards against null.
			/// </summary>
			protected TableRow(CanonicalTargetAttribute ct)
			{
			}
			public TableRow(string hdr = "", string cont = "")
			{
				theHeader = hdr;
				theContents = cont;
			}
			public override string ToString()
			{
				// Null parts become empty strings: Header "Site" with null Contents gives "Site :
				// ".
				return (theHeader != null ? theHeader : "") + " : " +
					(theContents != null ? theContents : "");
			}
		}
	}
}

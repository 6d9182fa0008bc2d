/*
 * Builds the report tree sections for strength, temperature and structure description, plus the
 * diagram and view nodes under them, from a results set. Synchronize runs top-down. Section nodes
 * add one diagram node per matching diagram definition, drop nodes whose definition has left
 * res.ListDiags, then call the base class. Diagram nodes add one view node per view in their
 * definition and then prune stale views. A diagram or section node hides itself when none of its
 * children is visible. AddToReport writes a heading at the node's level, then its comment lines,
 * then hands on to the base class; view nodes also emit their diagram before the comments.
 */
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Mesh;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.PlotBaseBO;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.StructureGeometry;
using System.Collections.Generic;
using System.Linq;

namespace TELVINO.ConTeSt.Report
{
	/// <summary>
	/// Report section for strength results; its children are diagram nodes built from the Strength
	/// diagram definitions in the results.
	/// </summary>
	[CanonicalTarget("682E4E00-53AB-4EB9-96E3-2A007691A4D6", Scope.UI)]
	public class RPNStrength : RPNAbs
	{
		protected RPNStrength(CanonicalTargetAttribute ct) : base(ct)
		{

		}
		public RPNStrength() : base() { }

		/// <summary>
		/// Every child must be an RPNAbsDiag, because both the lookup and the removal cast each
		/// child to it; any other child type throws InvalidCastException.
		/// </summary>
		public override void Synchronize(SGTime time, SGGeometry geo, CDCastingDescription descr, MHSizeManager size, RSResults res, bool isfree, string notes)
		{
			foreach (RSAbsDiagDef ad in res.ListDiags)
			{
				// A definition gets a node only if no existing child refers to that same instance,
				// so repeated synchronizations add no duplicates.
				if (ad.ResultValue == RSResultValueTypeEnum.Strength && !ListChildren.Any(x => ((RPNAbsDiag)x).AbsDef == ad))
				{
					// Only these three definition types get a node; a Strength definition of any
					// other type is silently skipped.
					if (ad is RSAnimColorMapDef)
					{
						ListChildren.Add(new RPNAnimColorMapDiag((RSAnimColorMapDef)ad));
					}
					else if (ad is RSCurveDiagDef)
					{
						ListChildren.Add(new RPNCurveChartDiag((RSCurveDiagDef)ad));
					}
					else if (ad is RSOneDTimeColorMapDef)
					{
						ListChildren.Add(new RPNOneDTimeColorMapDiag((RSOneDTimeColorMapDef)ad));
					}
				}
			}
			// Prunes children whose definition instance is no longer in res.ListDiags, for example
			// after the user deletes a diagram.
			ListChildren.RemoveAll(x => !res.ListDiags.Any(y => y == ((RPNAbsDiag)x).AbsDef));

			base.Synchronize(time, geo, descr, size, res, isfree, notes);

			// Hidden exactly when no child is visible, so a section with no children is hidden.
			// With children [hidden, visible], Any finds the visible one and the section is shown.
			IsHidden = ListChildren.Any(x => !x.IsHidden) ? false : true;
		}

		public override string ToString()
		{
			return Xlator.XI("f55d5233-9f37-4419-8838-7adf8eb00c7c", "Hållfasthet");
		}

		public override void AddToReport(IReportGenerator repgen)
		{
			// Hidden or unused sections write nothing, and the base call is skipped too.
			if (IsHidden || !IsUsed) return;

			repgen.AddChapter(this.ToString(), true);

			// Each line of the comment text becomes its own paragraph at level 0; a null or empty
			// comment adds nothing.
			if (Comments != null && Comments.Length > 0)
			{
				foreach (string x in this.Comments.SplitLines()) repgen.AddParagraph(x, 0, false);
			}
			base.AddToReport(repgen);
		}
	}

	[CanonicalTarget("E732F883-9713-4A63-81DE-7579FFE04637", Scope.UI)]
	public class RPNStructureDescription : RPNAbs
	{
		/// <summary>
		/// Copies of the last Synchronize arguments; AddToReport reads them, so Synchronize must
		/// run first or theTime and theGeo are null there.
		/// </summary>
		private SGTime theTime;
		private SGGeometry theGeo;
		private CDCastingDescription theDescr;
		private MHSizeManager theSize;
		private RSResults theResults;
		private bool isFree;
		private bool isAutoSize;
		private double minHeightCM;
		private double theWidthCM;
		private double theHeightCM;

		public bool IsAutoSize { set { isAutoSize = value; } get { return isAutoSize; } }
		public double MinHeightCM { set { minHeightCM = value; } get { return minHeightCM; } }
		public double WidthCM { set { theWidthCM = value; } get { return theWidthCM; } }
		public double HeightCM { set { theHeightCM = value; } get { return theHeightCM; } }


		/// <summary>
		/// On this path the size fields keep their language defaults (false and 0), unlike the
		/// public constructor.
		/// </summary>
		protected RPNStructureDescription(CanonicalTargetAttribute ct) : base(ct)
		{

		}

		/// <summary>
		/// Defaults to auto sizing with a 10 by 8 cm diagram and an 8 cm minimum height.
		/// </summary>
		public RPNStructureDescription() : base()
		{
			isAutoSize = true;
			WidthCM = 10;
			HeightCM = 8;
			MinHeightCM = 8;
		}


		/// <summary>
		/// Adds no children; it only stores the inputs that AddToReport needs later.
		/// </summary>
		public override void Synchronize(SGTime time, SGGeometry geo, CDCastingDescription descr, MHSizeManager size, RSResults res, bool isfree, string notes)
		{
			theTime = time;
			theGeo = geo;
			theDescr = descr;
			theSize = size;
			theResults = res;
			isFree = isfree;

			base.Synchronize(time, geo, descr, size, res, isfree, notes);
		}

		public override string ToString()
		{
			return Xlator.XI("5b2626d9-bf14-4f36-96cf-c9afa0ab4d3a", "Konstruktionsbeskrivning");
		}

		/// <summary>
		/// Writes the chapter, its comments, a "Geometry and time" subchapter with simulation
		/// length and start time, the geometry view, and the text rows for the template, sizes and
		/// casting.
		/// </summary>
		public override void AddToReport(IReportGenerator repgen)
		{
			if (IsHidden || !IsUsed) return;

			repgen.AddChapter(this.ToString(), true);
			if (Comments != null && Comments.Length > 0)
			{
				foreach (string x in this.Comments.SplitLines()) repgen.AddParagraph(x, 0, false);
			}

			//
			// Geometri och tid
			//
			repgen.AddSubChapter(Xlator.XI("3ae52172-fe4a-45d0-af97-fdab4162639f", "Geometri och tid"), true);
			// Length is printed with its unit, while the start time uses Format without a unit.
			repgen.AddParagraph(string.Format("{0} : {1} ", VariableHandler.SimTime.Name, VariableHandler.SimTime.FormatWithUnit(theTime.TimeLength)), 0, false);
			repgen.AddParagraph(string.Format("{0} : {1} ", VariableHandler.StartTimePoint.Name, VariableHandler.StartTimePoint.Format(theTime.StartTime)), 0, false);
			// Passes the stored geometry, casting description and free flag so the generator can
			// draw the structure itself.
			repgen.AddDiagView(this, theGeo, theDescr, isFree);
			List<MIReportTextRow> rows = new List<MIReportTextRow>();
			// The template name and the size-manager rows are added only for template-based
			// (non-free) geometry; free geometry goes straight to the casting description rows.
			if (!isFree)
			{
				rows.Add(MIReportTextRow.GetTextParagraph(Xlator.XI("f5be48bb-1c4e-4469-bcae-b6cca60abe1e", "Typfall: ") + theGeo.CreatedAsTemplate, 0));
				theGeo.SizeManager.GetRepDescr(rows, 0);
			}
			// The casting description rows come after any template rows in the same list, which is
			// written in one go.
			theDescr.GetRepDescrMain(rows);
			AddTextRowsToRep(rows, repgen);
			base.AddToReport(repgen);
		}
	}

	/// <summary>
	/// Temperature section; identical to the strength section except that it selects Temperature
	/// definitions.
	/// </summary>
	[CanonicalTarget("082A16F0-2844-45DC-B4A8-42C94E8D5BCC", Scope.UI)]
	public class RPNTemperature : RPNAbs
	{
		protected RPNTemperature(CanonicalTargetAttribute ct) : base(ct)
		{

		}
		public RPNTemperature() : base() { }

		public override void Synchronize(SGTime time, SGGeometry geo, CDCastingDescription descr, MHSizeManager size, RSResults res, bool isfree, string notes)
		{
			foreach (RSAbsDiagDef ad in res.ListDiags)
			{
				if (ad.ResultValue == RSResultValueTypeEnum.Temperature && !ListChildren.Any(x => ((RPNAbsDiag)x).AbsDef == ad))
				{
					if (ad is RSAnimColorMapDef)
					{
						ListChildren.Add(new RPNAnimColorMapDiag((RSAnimColorMapDef)ad));
					}
					else if (ad is RSCurveDiagDef)
					{
						ListChildren.Add(new RPNCurveChartDiag((RSCurveDiagDef)ad));
					}
					else if (ad is RSOneDTimeColorMapDef)
					{
						ListChildren.Add(new RPNOneDTimeColorMapDiag((RSOneDTimeColorMapDef)ad));
					}
				}
			}
			ListChildren.RemoveAll(x => !res.ListDiags.Any(y => y == ((RPNAbsDiag)x).AbsDef));

			base.Synchronize(time, geo, descr, size, res, isfree, notes);

			IsHidden = ListChildren.Any(x => !x.IsHidden) ? false : true;
		}

		public override string ToString()
		{
			return Xlator.XI("41bf346a-75f0-4443-927c-b4cc96caf6ca", "Temperatur");
		}

		public override void AddToReport(IReportGenerator repgen)
		{
			if (IsHidden || !IsUsed) return;

			repgen.AddChapter(this.ToString(), true);

			if (Comments != null && Comments.Length > 0)
			{
				foreach (string x in this.Comments.SplitLines()) repgen.AddParagraph(x, 0, false);
			}
			base.AddToReport(repgen);
		}
	}

	/// <summary>
	/// Base class for leaf view nodes; each one pairs a diagram definition (supplied by the
	/// subclass) with one of its view definitions.
	/// </summary>
	[CanonicalTarget("A5B91C01-4391-4E34-AB14-576DBD29EDAB", Scope.UI)]
	public abstract class RPNAbsDiagView : RPNAbs
	{
		private PBDiagViewDef theViewDef;
		private bool isAutoSize;
		private double minHeightCM;
		private double theWidthCM;
		private double theHeightCM;

		public PBDiagViewDef ViewDef { get { return theViewDef; } }
		public abstract RSAbsViewDiagDef AbsDef { get; }
		public abstract RSAbsDiag AbsDiag { get; }
		public bool IsAutoSize { set { isAutoSize = value; } get { return isAutoSize; } }
		public double MinHeightCM { set { minHeightCM = value; } get { return minHeightCM; } }
		public double WidthCM { set { theWidthCM = value; } get { return theWidthCM; } }
		public double HeightCM { set { theHeightCM = value; } get { return theHeightCM; } }

		protected RPNAbsDiagView(CanonicalTargetAttribute ct) : base(ct)
		{

		}
		/// <summary>
		/// Stores the view and sets the same size defaults as the structure description: auto size,
		/// 10 by 8 cm, 8 cm minimum height.
		/// </summary>
		public RPNAbsDiagView(PBDiagViewDef viewdef)
			: base()
		{
			theViewDef = viewdef;
			isAutoSize = true;
			WidthCM = 10;
			HeightCM = 8;
			MinHeightCM = 8;
		}

		public override string ToString()
		{
			// Uses the view definition's text as the heading, so it needs a constructor that set
			// ViewDef; after the protected constructor, ViewDef is null and this throws.
			return ViewDef.ToString();
		}
	}

	/// <summary>
	/// Diagram node whose children are view nodes, one per view of the diagram definition.
	/// </summary>
	[CanonicalTarget("AEC55D55-A9D8-4043-8C74-6E93B59920AE", Scope.UI)]
	public abstract class RPNAbsDiag : RPNAbs
	{
		public abstract RSAbsViewDiagDef AbsDef { get; }
		public abstract RSAbsDiag AbsDiag { get; }

		protected RPNAbsDiag(CanonicalTargetAttribute ct) : base(ct)
		{

		}
		public RPNAbsDiag() : base() { }

		public override void Synchronize(SGTime time, SGGeometry geo, CDCastingDescription descr, MHSizeManager size, RSResults res, bool isfree, string notes)
		{
			// Pruning runs before the base call so that the base class sees only current views.
			RemoveDeletedViews();

			base.Synchronize(time, geo, descr, size, res, isfree, notes);

			// With every view hidden or removed, the diagram node hides itself and the parent
			// section then counts it as hidden.
			IsHidden = ListChildren.Any(x => !x.IsHidden) ? false : true;

		}

		/// <summary>
		/// If user has reduced number of plots in a diagram, this will remove corresponding RP-nodes.
		/// </summary>
		public virtual void RemoveDeletedViews()
		{
			// Each child is cast to RPNAbsDiagView, so every child must be a view node.
			for (int i = 0; i < ListChildren.Count; ++i)
			{
				if (AbsDef != ((RPNAbsDiagView)ListChildren[i]).AbsDef)
				{
					ListChildren.RemoveAt(i);
					// Steps back after a removal so that the element shifted into slot i is
					// checked next. With [A,B,C] and B removed at i=1, i becomes 0, then 1, which
					// is now C.
					--i;
				}
				else if (!AbsDef.Views.Any(x => x == ((RPNAbsDiagView)ListChildren[i]).ViewDef))
				{
					// Removes a view whose view definition is no longer among the diagram
					// definition's Views, matched by instance.
					ListChildren.RemoveAt(i);
					--i;
				}
			}
		}

		public override string ToString()
		{
			return AbsDef.Name;
		}

		public override void AddToReport(IReportGenerator repgen)
		{
			if (IsHidden || !IsUsed) return;

			// Diagram nodes sit one heading level below their section, and view nodes one level
			// below that.
			repgen.AddSubChapter(this.ToString(), true);
			if (Comments != null && Comments.Length > 0)
			{
				foreach (string x in this.Comments.SplitLines()) repgen.AddParagraph(x, 0, false);
			}
			base.AddToReport(repgen);
		}
	}

	/// <summary>
	/// Diagram node for an early-freezing tri-bool map; each of its views is rendered by an
	/// RPNTriBoolMapView.
	/// </summary>
	[CanonicalTarget("EA3B4147-0EDC-4350-805C-F5E134C01824", Scope.UI)]
	public class RPNEarlyFreezingDiag : RPNAbsDiag
	{
		private RSEarlyFreezingMapDef theDef;
		private RSTriBoolColorMapDiag theDiag;

		public RSEarlyFreezingMapDef Def { get { return theDef; } }
		public override RSAbsViewDiagDef AbsDef { get { return theDef; } }
		public RSTriBoolColorMapDiag Diag { get { return theDiag; } }
		public override RSAbsDiag AbsDiag { get { return theDiag; } }


		protected RPNEarlyFreezingDiag(CanonicalTargetAttribute ct) : base(ct)
		{

		}

		public RPNEarlyFreezingDiag(RSEarlyFreezingMapDef def) : base()
		{
			theDef = def;
			// The definition's AbsDiag must be an RSTriBoolColorMapDiag, or the cast throws at
			// construction.
			theDiag = (RSTriBoolColorMapDiag)theDef.AbsDiag;
		}

		public override void Synchronize(SGTime time, SGGeometry geo, CDCastingDescription descr, MHSizeManager size, RSResults res, bool isfree, string notes)
		{
			foreach (PBDiagViewDef view in Def.Views)
			{
				// A view node is added only if no child has both this definition and this view
				// instance. Adding happens before the base call, whose pruning then drops views
				// that were removed.
				if (this.ListChildren.Find(x => ((RPNAbsDiagView)x).AbsDef == AbsDef && ((RPNAbsDiagView)x).ViewDef == view) == null)
				{
					this.ListChildren.Add(new RPNTriBoolMapView(theDef, view));
				}
			}
			base.Synchronize(time, geo, descr, size, res, isfree, notes);
		}
	}

	/// <summary>
	/// Same pattern as the early-freezing node, for crack-safety failure maps.
	/// </summary>
	[CanonicalTarget("CF36BEDB-62C1-4AC2-984B-521A37ADD122", Scope.UI)]
	public class RPNCrackSafetyFailedDiag : RPNAbsDiag
	{
		private RSCrackSafetyFailedMapDef theDef;
		private RSTriBoolColorMapDiag theDiag;

		public RSCrackSafetyFailedMapDef Def { get { return theDef; } }
		public override RSAbsViewDiagDef AbsDef { get { return theDef; } }
		public RSTriBoolColorMapDiag Diag { get { return theDiag; } }
		public override RSAbsDiag AbsDiag { get { return theDiag; } }


		protected RPNCrackSafetyFailedDiag(CanonicalTargetAttribute ct) : base(ct)
		{

		}

		public RPNCrackSafetyFailedDiag(RSCrackSafetyFailedMapDef def) : base()
		{
			theDef = def;
			theDiag = (RSTriBoolColorMapDiag)theDef.AbsDiag;
		}

		public override void Synchronize(SGTime time, SGGeometry geo, CDCastingDescription descr, MHSizeManager size, RSResults res, bool isfree, string notes)
		{
			foreach (PBDiagViewDef view in Def.Views)
			{
				if (this.ListChildren.Find(x => ((RPNAbsDiagView)x).AbsDef == AbsDef && ((RPNAbsDiagView)x).ViewDef == view) == null)
				{
					this.ListChildren.Add(new RPNTriBoolMapView(theDef, view));
				}
			}
			base.Synchronize(time, geo, descr, size, res, isfree, notes);
		}
	}

	/// <summary>
	/// Same pattern as the early-freezing node, for maximum-temperature-exceeded maps.
	/// </summary>
	[CanonicalTarget("02BE5A34-AC9C-4EE9-BE0F-9C5D6BE4308B", Scope.UI)]
	public class RPNTMaxExceededDiag : RPNAbsDiag
	{
		private RSTMaxExceededMapDef theDef;
		private RSTriBoolColorMapDiag theDiag;

		public RSTMaxExceededMapDef Def { get { return theDef; } }
		public override RSAbsViewDiagDef AbsDef { get { return theDef; } }
		public RSTriBoolColorMapDiag Diag { get { return theDiag; } }
		public override RSAbsDiag AbsDiag { get { return theDiag; } }


		protected RPNTMaxExceededDiag(CanonicalTargetAttribute ct) : base(ct)
		{

		}

		public RPNTMaxExceededDiag(RSTMaxExceededMapDef def) : base()
		{
			theDef = def;
			theDiag = (RSTriBoolColorMapDiag)theDef.AbsDiag;
		}

		public override void Synchronize(SGTime time, SGGeometry geo, CDCastingDescription descr, MHSizeManager size, RSResults res, bool isfree, string notes)
		{
			foreach (PBDiagViewDef view in Def.Views)
			{
				if (this.ListChildren.Find(x => ((RPNAbsDiagView)x).AbsDef == AbsDef && ((RPNAbsDiagView)x).ViewDef == view) == null)
				{
					this.ListChildren.Add(new RPNTriBoolMapView(theDef, view));
				}
			}
			base.Synchronize(time, geo, descr, size, res, isfree, notes);
		}
	}

	/// <summary>
	/// Leaf node that puts a single view of an animated color map into the report.
	/// </summary>
	[CanonicalTarget("1E432429-EDC2-4D45-8F63-323B536CD031", Scope.UI)]
	public class RPNAnimColorMapView : RPNAbsDiagView
	{
		private RSAbsViewDiagDef theDef;
		private RSAnimColorMapDiag theDiag;

		public RSAbsViewDiagDef Def { get { return theDef; } }
		public override RSAbsViewDiagDef AbsDef { get { return theDef; } }
		public RSAnimColorMapDiag Diag { get { return theDiag; } }
		public override RSAbsDiag AbsDiag { get { return theDiag; } }

		protected RPNAnimColorMapView(CanonicalTargetAttribute ct) : base(ct)
		{

		}
		public RPNAnimColorMapView(RSAbsViewDiagDef def, PBDiagViewDef viewdef)
			: base(viewdef)
		{
			theDef = def;
			// Throws at construction if the definition's AbsDiag is not an RSAnimColorMapDiag.
			theDiag = (RSAnimColorMapDiag)theDef.AbsDiag;
		}

		public override void AddToReport(IReportGenerator repgen)
		{
			if (IsHidden || !IsUsed) return;

			// The view's diagram goes directly under its heading, and the comment paragraphs
			// follow the diagram rather than come before it.
			repgen.AddSubSubChapter(this.ToString(), true);
			repgen.AddDiagView(this);
			if (Comments != null && Comments.Length > 0)
			{
				foreach (string x in this.Comments.SplitLines()) repgen.AddParagraph(x, 0, false);
			}
			base.AddToReport(repgen);
		}
	}

	/// <summary>
	/// Leaf node for one view of a tri-bool color map, as created by the three map diagram nodes
	/// above.
	/// </summary>
	[CanonicalTarget("DFBB03CF-7DD6-48AC-8675-CB88C3AB8CAD", Scope.UI)]
	public class RPNTriBoolMapView : RPNAbsDiagView
	{
		private RSAbsViewDiagDef theDef;
		private RSTriBoolColorMapDiag theDiag;

		public RSAbsViewDiagDef Def { get { return theDef; } }
		public override RSAbsViewDiagDef AbsDef { get { return theDef; } }
		public RSTriBoolColorMapDiag Diag { get { return theDiag; } }
		public override RSAbsDiag AbsDiag { get { return theDiag; } }

		protected RPNTriBoolMapView(CanonicalTargetAttribute ct) : base(ct)
		{

		}
		public RPNTriBoolMapView(RSAbsViewDiagDef def, PBDiagViewDef viewdef)
			: base(viewdef)
		{
			theDef = def;
			theDiag = (RSTriBoolColorMapDiag)theDef.AbsDiag;
		}

		public override void AddToReport(IReportGenerator repgen)
		{
			if (IsHidden || !IsUsed) return;

			repgen.AddSubSubChapter(this.ToString(), true);
			repgen.AddDiagView(this);
			if (Comments != null && Comments.Length > 0)
			{
				foreach (string x in this.Comments.SplitLines()) repgen.AddParagraph(x, 0, false);
			}
			base.AddToReport(repgen);
		}
	}

	/// <summary>
	/// Leaf node for one view of a curve chart.
	/// </summary>
	[CanonicalTarget("8EDBC43C-0C4C-41B4-A4B3-8A9C9B984E6F", Scope.UI)]
	public class RPNCurveChartView : RPNAbsDiagView
	{
		private RSAbsViewDiagDef theDef;
		private RSCurveDiag theDiag;

		public RSAbsViewDiagDef Def { get { return theDef; } }
		public override RSAbsViewDiagDef AbsDef { get { return theDef; } }
		public RSCurveDiag Diag { get { return theDiag; } }
		public override RSAbsDiag AbsDiag { get { return theDiag; } }

		protected RPNCurveChartView(CanonicalTargetAttribute ct) : base(ct)
		{

		}
		public RPNCurveChartView(RSAbsViewDiagDef def, PBDiagViewDef viewdef)
			: base(viewdef)
		{
			theDef = def;
			// Throws at construction if the definition's AbsDiag is not an RSCurveDiag.
			theDiag = (RSCurveDiag)theDef.AbsDiag;
		}

		public override void AddToReport(IReportGenerator repgen)
		{
			if (IsHidden || !IsUsed) return;

			repgen.AddSubSubChapter(this.ToString(), true);
			repgen.AddDiagView(this);
			if (Comments != null && Comments.Length > 0)
			{
				foreach (string x in this.Comments.SplitLines()) repgen.AddParagraph(x, 0, false);
			}
			base.AddToReport(repgen);
		}
	}
}

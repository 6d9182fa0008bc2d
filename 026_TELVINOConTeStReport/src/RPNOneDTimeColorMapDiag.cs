/*
 * Keeps a report node for one RSOneDTimeColorMapDef, with one RPNOneDTimeColorMapView child for
 * each of its views. Def and Diag are set by the public constructor and are read-only outside the
 * class. Synchronize removes children whose view has left Def.Views, adds nodes for new views, and
 * then runs the base Synchronize.
 */
using System.Linq;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.StructureGeometry;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.Mesh;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.PlotBaseBO;

namespace TELVINO.ConTeSt.Report
{
	[CanonicalTarget("45BBDC39-635B-40D5-BAB7-39D67CC159A0", Scope.Client)]
	public class RPNOneDTimeColorMapDiag : RPNAbsDiag
	{
		public RSOneDTimeColorMapDef Def { get; private set; } = null;

		public override RSAbsViewDiagDef AbsDef
		{
			get { return Def; }
		}

		public RSOneDTimeColorMapDiag Diag { get; private set; } = null;

		public override RSAbsDiag AbsDiag
		{
			get { return this.Diag; }
		}


		protected RPNOneDTimeColorMapDiag(CanonicalTargetAttribute ct) : base(ct)
		{
		}

		public RPNOneDTimeColorMapDiag(RSOneDTimeColorMapDef def)
		{
			Def = def;
			// Throws if the definition's AbsDiag is another diagram type; after the protected
			// constructor, Def and Diag stay null.
			Diag = (RSOneDTimeColorMapDiag)Def.AbsDiag;
		}

		public override void Synchronize(SGTime time, SGGeometry geo, CDCastingDescription descr, MHSizeManager size,
			RSResults res, bool isfree, string notes)
		{
			// Drop view nodes whose view no longer belongs to the definition.
			ListChildren.RemoveAll(delegate (RPNAbs x)
			{
				return !Def.Views.Any(v => v == ((RPNAbsDiagView)x).ViewDef);
			});

			foreach (var view in Def.Views)
			{
				// The match checks both the definition and the view, so a node is added only when
				// no child already shows this view of this definition. That keeps one node for
				// each view, even across repeated Synchronize calls.
				if (ListChildren.Find(delegate (RPNAbs x)
				{
					return ((RPNAbsDiagView)x).AbsDef == AbsDef && ((RPNAbsDiagView)x).ViewDef == view;
				}) == null)
				{
					ListChildren.Add(new RPNOneDTimeColorMapView(this.Def, view));
				}
			}

			base.Synchronize(time, geo, descr, size, res, isfree, notes);
		}
	}
}

/*
 * Keeps a report node for one curve chart definition, holding one RPNCurveChartView for each view
 * of that definition. The definition comes through the public constructor, and its diagram is read
 * from AbsDiag. Synchronize first prunes ListChildren and then extends it until it matches
 * Def.Views, and only then runs the base Synchronize.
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
	[CanonicalTarget("9983F154-0F47-4209-82BA-61B64C087EF3", Scope.Client)]
	public class RPNCurveChartDiag : RPNAbsDiag
	{
		private RSCurveDiagDef theDef = null;

		public RSCurveDiagDef Def
		{
			get { return theDef; }
		}

		override public RSAbsViewDiagDef AbsDef
		{
			get { return theDef; }
		}

		private RSCurveDiag theDiag = null;

		public RSCurveDiag Diag
		{
			get { return theDiag; }
		}

		override public RSAbsDiag AbsDiag
		{
			get { return theDiag; }
		}


		protected RPNCurveChartDiag( CanonicalTargetAttribute ct ) : base( ct ) 
		{
		}

		public RPNCurveChartDiag( RSCurveDiagDef def )			
		{
			theDef = def;
			// Throws if the definition's AbsDiag is not an RSCurveDiag; the protected constructor
			// leaves both fields null.
			theDiag = (RSCurveDiag)theDef.AbsDiag;
		}

		override public void Synchronize(SGTime time, SGGeometry geo, CDCastingDescription descr, MHSizeManager size,
			RSResults res, bool isfree, string notes)
		{
			// Drop view nodes whose view no longer belongs to the definition.
			ListChildren.RemoveAll(delegate (RPNAbs x)
			{
				return !Def.Views.Any(v => v == ((RPNAbsDiagView)x).ViewDef);
			});

			// New nodes are appended. With views [A, B] and children for [B, C], C is removed
			// above and A is added here, which gives [B, A].
			foreach (PBDiagViewDef view in Def.Views)
			{
				if (ListChildren.Find(
					delegate(RPNAbs x)
					{
						return ((RPNAbsDiagView) x).AbsDef == AbsDef && ((RPNAbsDiagView) x).ViewDef == view;
					}) == null)
				{
					ListChildren.Add(new RPNCurveChartView(theDef, view));
				}
			}

			base.Synchronize( time, geo, descr, size, res, isfree, notes );
		}

		
	}
}

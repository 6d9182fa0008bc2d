/*
 * Keeps the vapor pressure chapter of the report, titled with the Name of VariableHandler.VP, with
 * one diagram node for each result definition whose ResultValue is VaporPressure. Synchronize
 * creates missing nodes, removes stale ones, calls the base Synchronize, and then hides the
 * chapter when none of its children is visible.
 */
using System.Linq;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.StructureGeometry;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.Mesh;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.PlotBaseBO;

namespace TELVINO.ConTeSt.Report
{
	[CanonicalTarget("D094E44A-8F1A-4F36-8291-A5EBD35C4A3A", Scope.Client)]
	public class RPNVaporPressure : RPNAbs
	{
		protected RPNVaporPressure( CanonicalTargetAttribute ct ) : base( ct ) 
		{
		}

		public RPNVaporPressure()
		{
		}

		override public void Synchronize(SGTime time, SGGeometry geo, CDCastingDescription descr, MHSizeManager size,
			RSResults res, bool isfree, string notes)
		{
				foreach( RSAbsDiagDef ad in res.ListDiags )
				{
					// A definition already held by a child is skipped, so each definition has at
					// most one node. Definitions of any other type fall through all three branches
					// and are ignored.
					if( ad.ResultValue == Results.RSResultValueTypeEnum.VaporPressure && 
						ListChildren.Any( (RPNAbs x) => { return ( ( RPNAbsDiag )x ).AbsDef == ad; } ) == false )
					{
						if( ad is RSAnimColorMapDef )
						{
							ListChildren.Add( new RPNAnimColorMapDiag( ( RSAnimColorMapDef )ad ) );
						}
						else if( ad is RSCurveDiagDef )
						{
							ListChildren.Add( new RPNCurveChartDiag( ( RSCurveDiagDef )ad ) );
						}
						else if( ad is RSOneDTimeColorMapDef )
						{
							ListChildren.Add( new RPNOneDTimeColorMapDiag( ( RSOneDTimeColorMapDef )ad ) );
						}
					}
				}
			
			// A node is removed only when its definition no longer appears anywhere in
			// res.ListDiags. The cast requires every child to be an RPNAbsDiag.
			ListChildren.RemoveAll( (RPNAbs x) =>
			{
				return res.ListDiags.Any( ( RSAbsDiagDef y ) => { return y == ( ( RPNAbsDiag )x ).AbsDef; } ) == false;
			} );

			base.Synchronize( time, geo, descr, size, res, isfree, notes );
			// IsHidden is computed after the base call and reads each child's IsHidden at that
			// point; zero children gives true.
			IsHidden = ListChildren.Any( (RPNAbs x) => { return x.IsHidden == false; } ) == false;
		}

		override public string ToString()
		{
			return VariableHandler.VP.Name;
		}

		override public void AddToReport( IReportGenerator repgen )
		{
			// A hidden or unused node writes nothing, not even its chapter heading.
			if( IsHidden  || IsUsed == false)
				return;

			repgen.AddChapter( this.ToString(), true );

			if( Comments != null && Comments.Length > 0 )
			{
				foreach( string line in Comments.SplitLines() )
				{
					repgen.AddParagraph( line, 0, false );
				}
			}

			base.AddToReport( repgen );
		}
	
	}

}

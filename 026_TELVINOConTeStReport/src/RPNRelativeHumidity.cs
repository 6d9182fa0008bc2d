/*
 * Gathers, under one report chapter titled with the relative humidity variable's name, a diagram
 * node for each result definition whose ResultValue is RelativeHumidity. Synchronize adds the
 * missing nodes, drops nodes whose definition has left res.ListDiags, runs the base Synchronize,
 * and then hides the chapter if no child is visible.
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
	[CanonicalTarget("5430E8ED-BE5C-4EA3-B098-E82EFC6DDAB7", Scope.Client)]
	public class RPNRelativeHumidity : RPNAbs
	{
		protected RPNRelativeHumidity( CanonicalTargetAttribute ct ) : base( ct ) 
		{
		}

		public RPNRelativeHumidity()
		{
		}

		override public void Synchronize(SGTime time, SGGeometry geo, CDCastingDescription descr, MHSizeManager size,
			RSResults res, bool isfree, string notes)
		{
				foreach( RSAbsDiagDef ad in res.ListDiags )
				{
					// The Any check adds a definition only once, however often Synchronize runs.
					// Definitions of types other than the three below get no node.
					if( ad.ResultValue == Results.RSResultValueTypeEnum.RelativeHumidity && 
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

			// A child stays as long as its definition is still anywhere in res.ListDiags; every
			// child must be an RPNAbsDiag for this cast.
			ListChildren.RemoveAll( (RPNAbs x) =>
			{
				return res.ListDiags.Any( ( RSAbsDiagDef y ) => { return y == ( ( RPNAbsDiag )x ).AbsDef; } ) == false;
			} );

			base.Synchronize( time, geo, descr, size, res, isfree, notes );
			// This runs after the base Synchronize. With no children, or only hidden ones, Any is
			// false, so the node hides itself and AddToReport writes nothing.
			IsHidden = ListChildren.Any( (RPNAbs x) => { return x.IsHidden == false; } ) == false;
		}

		override public string ToString()
		{
			return VariableHandler.RH.Name;
		}

		override public void AddToReport( IReportGenerator repgen )
		{
			if( IsHidden || IsUsed == false )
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

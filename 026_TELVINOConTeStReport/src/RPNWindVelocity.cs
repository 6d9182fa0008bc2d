/*
 * Report chapter for wind velocity results, titled with the Name of VariableHandler.WindVelocity.
 * Unlike the other result chapters, Synchronize creates nodes only for curve chart definitions
 * whose ResultValue is WindVelocity. It then removes children whose definition left res.ListDiags,
 * runs the base Synchronize, and hides the chapter when no child is visible.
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
	[CanonicalTarget("0AA17826-5685-4211-9E68-39A03DCBCE12", Scope.Client)]
	public class RPNWindVelocity : RPNAbs
	{
		protected RPNWindVelocity( CanonicalTargetAttribute ct ) : base( ct ) 
		{
		}

		public RPNWindVelocity()
		{
		}

		override public void Synchronize(SGTime time, SGGeometry geo, CDCastingDescription descr, MHSizeManager size,
			RSResults res, bool isfree, string notes)
		{
				foreach( RSAbsDiagDef ad in res.ListDiags )
				{
					if( ad.ResultValue == Results.RSResultValueTypeEnum.WindVelocity && 
						ListChildren.Any( (RPNAbs x) => { return ( ( RPNAbsDiag )x ).AbsDef == ad; } ) == false )
					{
						// A WindVelocity definition of any type other than RSCurveDiagDef gets no
						// node here, so it never appears in this chapter.
						if( ad is RSCurveDiagDef )
						{
							ListChildren.Add( new RPNCurveChartDiag( ( RSCurveDiagDef )ad ) );
						}
					}
				}

			// Pruning looks through all of res.ListDiags and casts each child to RPNAbsDiag; a
			// child is removed only when its definition is missing.
			ListChildren.RemoveAll( ( RPNAbs x ) =>
				{
					return res.ListDiags.Any( ( RSAbsDiagDef y ) => { return y == ( ( RPNAbsDiag )x ).AbsDef; } ) == false;
				}
			);

			base.Synchronize( time, geo, descr, size, res, isfree, notes );
			// With no curve chart children, Any is false, so IsHidden becomes true and AddToReport
			// returns before writing the chapter.
			IsHidden = ListChildren.Any( (RPNAbs x) => { return x.IsHidden == false; } ) == false;
		}

		override public string ToString()
		{
			return VariableHandler.WindVelocity.Name;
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

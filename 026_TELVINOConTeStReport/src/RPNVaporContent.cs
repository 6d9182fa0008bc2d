/*
 * Builds the report chapter for vapor content results, titled with the Name of VariableHandler.VC.
 * Synchronize turns each definition in res.ListDiags with ResultValue VaporContent into one
 * diagram child node and removes children whose definition is gone. It then calls the base
 * Synchronize and sets IsHidden from the children, and AddToReport relies on that flag.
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
	[CanonicalTarget("B98D8638-3D26-43CC-985B-29B74078FEB2", Scope.Client)]
	public class RPNVaporContent : RPNAbs
	{
		protected RPNVaporContent( CanonicalTargetAttribute ct ) : base( ct ) 
		{
		}

		public RPNVaporContent()
		{
		}

		override public void Synchronize(SGTime time, SGGeometry geo, CDCastingDescription descr, MHSizeManager size,
			RSResults res, bool isfree, string notes)
		{
			foreach( RSAbsDiagDef ad in res.ListDiags )
			{
				// For example, an RSCurveDiagDef with ResultValue VaporContent and no existing
				// node gets an RPNCurveChartDiag; a second pass finds it through Any and adds
				// nothing.
				if( ad.ResultValue == Results.RSResultValueTypeEnum.VaporContent && 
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
	
			// Pruning checks the whole of res.ListDiags, not only the vapor content entries, and
			// casts every child to RPNAbsDiag.
			ListChildren.RemoveAll( (RPNAbs x) =>
			{
				return res.ListDiags.Any( ( RSAbsDiagDef y ) => { return y == ( ( RPNAbsDiag )x ).AbsDef; } ) == false;
			} );

			base.Synchronize( time, geo, descr, size, res, isfree, notes );
			// The node is hidden exactly when no child is visible, which includes having no
			// children at all.
			IsHidden = ListChildren.Any( (RPNAbs x) => { return x.IsHidden == false; } ) == false;
		}

		override public string ToString()
		{
			return VariableHandler.VC.Name;
		}

		override public void AddToReport( IReportGenerator repgen )
		{
			if( IsHidden || IsUsed == false )
				return;

			// The chapter heading is written before the comment paragraphs and the base content,
			// so they fall under it.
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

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
	/// <summary>
	/// Chapter for wind speed results, rebuilt from the result diagram list on every
	/// synchronization.
	/// </summary>
	[CanonicalTarget("0AA17826-5685-4211-9E68-39A03DCBCE12", Scope.Client)]
	public class RPNWindVelocity : RPNPelsania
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
				foreach( RSPelsaniaDiagDef ad in res.ListDiags )
				{
					if( ad.ResultValue == Results.RSResultValueTypeEnum.WindVelocity && 
						ListChildren.Any( (RPNPelsania x) => { return ( ( RPNPelsaniaDiag )x ).PelsaniaDef == ad; } ) == false )
					{
						// Only curve diagrams become nodes here; colour map definitions for this
						// quantity get none.
						if( ad is RSCurveDiagDef )
						{
							ListChildren.Add( new RPNCurveChartDiag( ( RSCurveDiagDef )ad ) );
						}
					}
				}

			// Removes nodes for definitions no longer listed in the results, so deleted diagrams
			// leave the report.
			ListChildren.RemoveAll( ( RPNPelsania x ) =>
				{
					return res.ListDiags.Any( ( RSPelsaniaDiagDef y ) => { return y == ( ( RPNPelsaniaDiag )x ).PelsaniaDef; } ) == false;
				}
			);

			base.Synchronize( time, geo, descr, size, res, isfree, notes );
			// Depends on child hidden flags set by base synchronization; hides the chapter when
			// nothing visible remains.
			IsHidden = ListChildren.Any( (RPNPelsania x) => { return x.IsHidden == false; } ) == false;
		}

		override public string ToString()
		{
			return VariableHandler.WindVelocity.Name;
		}

		override public void AddToReport( IReportGenerator repgen )
		{
			// Hidden or unused chapters emit nothing, children included.
			if( IsHidden || IsUsed == false )
				return;

			repgen.AddChapter( this.ToString(), true );

			// Comment lines become separate paragraphs placed before the chart.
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

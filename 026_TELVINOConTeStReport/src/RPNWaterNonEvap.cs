/*
 * Report chapter for WaterNonEvap results, titled with the Name of VariableHandler.Wn. Synchronize
 * keeps one diagram child for each WaterNonEvap definition in res.ListDiags: missing ones are
 * created by definition type, and children whose definition has left the list are dropped. After
 * the base Synchronize, the node hides itself if no child is visible. AddToReport then writes the
 * chapter only for a used, visible node.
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
	[CanonicalTarget("1C4CB28D-3A33-4FAC-BB28-013C0DF9AF7D", Scope.Client)]
	public class RPNWaterNonEvap : RPNAbs
	{
		protected RPNWaterNonEvap( CanonicalTargetAttribute ct ) : base( ct ) 
		{
		}

		public RPNWaterNonEvap()
		{
		}

		override public void Synchronize(SGTime time, SGGeometry geo, CDCastingDescription descr, MHSizeManager size,
			RSResults res, bool isfree, string notes)
		{
                foreach (RSAbsDiagDef ad in res.ListDiags)
                {
                    // The Any test keeps repeated Synchronize calls from adding a second node for
                    // the same definition.
                    if (ad.ResultValue == Results.RSResultValueTypeEnum.WaterNonEvap &&
                        ListChildren.Any((RPNAbs x) => { return ((RPNAbsDiag) x).AbsDef == ad; }) == false)
                    {
                        // Each branch casts to the type it just tested, so the constructors
                        // receive the exact definition type they expect; other types are ignored.
                        if (ad is RSAnimColorMapDef)
                        {
                            ListChildren.Add(new RPNAnimColorMapDiag((RSAnimColorMapDef) ad));
                        }
                        else if (ad is RSCurveDiagDef)
                        {
                            ListChildren.Add(new RPNCurveChartDiag((RSCurveDiagDef) ad));
                        }
                        else if (ad is RSOneDTimeColorMapDef)
                        {
                            ListChildren.Add(new RPNOneDTimeColorMapDiag((RSOneDTimeColorMapDef)ad));
                        }
                    }
                }

            // A child survives while its definition is still anywhere in res.ListDiags. The cast
            // assumes every child is an RPNAbsDiag.
            ListChildren.RemoveAll((RPNAbs x) => 
				{ return res.ListDiags.Any((RSAbsDiagDef y) => { return y == ((RPNAbsDiag) x).AbsDef; }) == false; }
				);

			base.Synchronize( time, geo, descr, size, res, isfree, notes );
			// Runs after the base call, so it sees the children's IsHidden as it stands
			// afterwards; an empty child list hides the node.
			IsHidden = ListChildren.Any( (RPNAbs x) => { return x.IsHidden == false; } ) == false;
		}

		override public string ToString()
		{
			return VariableHandler.Wn.Name;
		}

		override public void AddToReport( IReportGenerator repgen )
		{
			if( IsHidden || IsUsed == false)
				return;

			repgen.AddChapter( this.ToString(), true );

			// Null or empty Comments add no paragraphs; otherwise each line from SplitLines
			// becomes one paragraph under the chapter heading.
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

/*
 * Report chapter for WaterEvap results, titled with the Name of VariableHandler.We. Synchronize
 * scans res.ListDiags and creates an animated color map, curve chart or RPNOneDTimeColorMapDiag
 * node for each WaterEvap definition that has none yet. It prunes children whose definition has
 * disappeared, runs the base Synchronize, and sets IsHidden so that AddToReport skips the chapter
 * when nothing under it is visible.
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
	[CanonicalTarget("8F310E59-9DE9-4710-9176-DC22B372358D", Scope.Client)]
	public class RPNWaterEvap : RPNAbs
	{
		protected RPNWaterEvap( CanonicalTargetAttribute ct ) : base( ct ) 
		{
		}

		public RPNWaterEvap()
		{
		}

		override public void Synchronize(SGTime time, SGGeometry geo, CDCastingDescription descr, MHSizeManager size,
			RSResults res, bool isfree, string notes)
		{
            foreach (RSAbsDiagDef ad in res.ListDiags)
            {
                // Both conditions must hold: the definition is a WaterEvap one, and no child
                // already has it as AbsDef. This keeps the child list free of duplicates.
                if (ad.ResultValue == Results.RSResultValueTypeEnum.WaterEvap &&
                    ListChildren.Any((RPNAbs x) => { return ((RPNAbsDiag) x).AbsDef == ad; }) == false)
                {
                    // The concrete definition type chooses the node class; a WaterEvap definition
                    // of any other type gets no node.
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

            // The check runs against every definition in res.ListDiags, so a child whose
            // definition remains there is kept; each child is cast to RPNAbsDiag.
            ListChildren.RemoveAll((RPNAbs x) => 
				{ return res.ListDiags.Any((RSAbsDiagDef y) => { return y == ((RPNAbsDiag) x).AbsDef; }) == false; }
				);

			base.Synchronize( time, geo, descr, size, res, isfree, notes );
			// For example, two children that are both hidden give Any false and IsHidden true; one
			// visible child gives IsHidden false.
			IsHidden = ListChildren.Any( (RPNAbs x) => { return x.IsHidden == false; } ) == false;
		}

		override public string ToString()
		{
			return VariableHandler.We.Name;
		}

		override public void AddToReport( IReportGenerator repgen )
		{
			if( IsHidden || IsUsed == false)
				return;

			// The chapter is written before the comments and the base content, which therefore
			// appear inside it.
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

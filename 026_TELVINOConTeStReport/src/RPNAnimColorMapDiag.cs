/*
 * Keeps a report node for one animated color map definition, with one child view node for each
 * view the definition holds. The public constructor stores the definition and reads its diagram
 * from AbsDiag. Synchronize then makes ListChildren match Def.Views and calls the base Synchronize
 * last, so the base call works on the updated children.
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
	[CanonicalTarget("14CEF64A-8EC0-4E89-9160-E6C674674EFF", Scope.Client)]
	public class RPNAnimColorMapDiag : RPNAbsDiag
	{
		private RSAnimColorMapDef theDef = null;

		public RSAnimColorMapDef Def
		{
			get { return theDef; }
		}

		override public RSAbsViewDiagDef AbsDef
		{
			get { return theDef; }
		}

		private RSAnimColorMapDiag theDiag = null;

		public RSAnimColorMapDiag Diag
		{
			get { return theDiag; }
		}

		override public RSAbsDiag AbsDiag
		{
			get { return theDiag; }
		}
		

		/// <summary>
		/// This constructor leaves theDef and theDiag null, and Synchronize reads Def.Views, so a
		/// definition must be present before that call.
		/// </summary>
		protected RPNAnimColorMapDiag( CanonicalTargetAttribute ct ) : base( ct ) 
		{
		}

		public RPNAnimColorMapDiag( RSAnimColorMapDef def)
		{
			theDef = def;
			// The cast throws if AbsDiag holds another diagram type; a null AbsDiag just leaves
			// theDiag null.
			theDiag = (RSAnimColorMapDiag)theDef.AbsDiag;
		}

		override public void Synchronize(SGTime time, SGGeometry geo, CDCastingDescription descr, MHSizeManager size,
			RSResults res, bool isfree, string notes)
		{
			// Drop view nodes whose view no longer belongs to the definition.
			ListChildren.RemoveAll( (RPNAbs x) =>
			{
				// Every child must be an RPNAbsDiagView or this cast throws; when Def.Views is
				// empty, every child is removed.
				return !Def.Views.Any( v => v == ( ( RPNAbsDiagView )x ).ViewDef );
			} );

			foreach( PBDiagViewDef view in Def.Views )
			{
				if( ListChildren.Find( (RPNAbs x) =>
				{
					return ( ( RPNAbsDiagView )x ).AbsDef == AbsDef && ( ( RPNAbsDiagView )x ).ViewDef == view;
				} ) == null )
				{
					ListChildren.Add( new RPNAnimColorMapView( theDef, view ) );
				}
			}

			base.Synchronize( time, geo, descr, size, res, isfree, notes );
		}

	}
}

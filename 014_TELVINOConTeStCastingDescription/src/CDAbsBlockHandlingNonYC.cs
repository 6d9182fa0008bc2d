using System.Collections.Generic;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.MtrlManager;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.CastingDescription
{
	/// <summary>
	/// Base for non-young-concrete handling whose material comes from the non-hydrating material
	/// database.
	/// </summary>
	[CanonicalTarget("9504F1CC-15A2-40A2-B3BC-1DB25276BEB1")]
	public abstract class CDAbsBlockHandlingNonYC : CDAbsBlockHandling
	{
		public abstract MAbsDatabase<MAbsNonHydratingMaterial> SpecificDB { get; }

		public abstract AbsObjDescr<MAbsNonHydratingMaterial> MaterialDescr { get; }

		protected CDAbsBlockHandlingNonYC(CanonicalTargetAttribute ct)
			: base(ct)
		{
		}

		public CDAbsBlockHandlingNonYC(string name)
			: base(name)
		{
		}

		/// <summary>
		/// Stress support follows the edited material's SupportMech flag and is false while no
		/// descriptor or edited object is set.
		/// </summary>
		public override bool SupportStress
		{
			get
			{
				if (MaterialDescr == null)
					return false;
				if (MaterialDescr.EditObj == null)
					return false;
				return MaterialDescr.EditObj.SupportMech;
			}
		}

		/// <summary>
		/// Unlike SupportStress, this does not guard against nulls, so MaterialDescr and OrgObj
		/// must exist.
		/// </summary>
		public override void GetRepDescr(List<MIReportTextRow> listrows, int curtab)
		{
			listrows.Add(MIReportTextRow.GetTextParagraph(
				string.Format(Xlator.XI("47ac1201-f05e-4bf2-9a45-880cea4f3cc0", "Material : {0}"), MaterialDescr.OrgObj.ToString()), curtab));
			MaterialDescr.GetRepDescr(listrows, curtab + 1);
		}
	}
}

using System.Collections.Generic;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.MtrlManager;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.CastingDescription
{
	/// <summary>
	/// Base for non-young-concrete handling whose material comes from the ME non-hydrating material
	/// database.
	/// </summary>
	[CanonicalTarget("DFEA82EA-E537-489E-96EF-2B146EECF3DB")]
	public abstract class CDAbsBlockHandlingNonYCME : CDAbsBlockHandling
	{
		public abstract MAbsDatabase<MAbsNonHydratingMaterialME> SpecificDB { get; }

		public abstract AbsObjDescr<MAbsNonHydratingMaterialME> MaterialDescr { get; }

		protected CDAbsBlockHandlingNonYCME(CanonicalTargetAttribute ct)
			: base(ct)
		{
		}

		public CDAbsBlockHandlingNonYCME(string name)
			: base(name)
		{
		}

		/// <summary>
		/// Calls MaterialDescr.OrgObj.ToString() without a null check, so MaterialDescr and its
		/// OrgObj must be set before a report is written. Material details are indented one tab
		/// deeper.
		/// </summary>
		public override void GetRepDescr(List<MIReportTextRow> listrows, int curtab)
		{
			listrows.Add(MIReportTextRow.GetTextParagraph(
				string.Format(Xlator.X("Material : {0}"), MaterialDescr.OrgObj.ToString()), curtab));
			MaterialDescr.GetRepDescr(listrows, curtab + 1);
		}
	}
}

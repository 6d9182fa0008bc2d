/*
 * Block handler for a screed layer that owns a screed description and a primer description; both
 * are created by the public constructor and can only be replaced inside the class. SupportMoisture
 * always returns true. GetRepDescr writes the screed row with its nested details, then the primer
 * row and its details only when UsePrimer is set.
 */
using System.Collections.Generic;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.MtrlManager;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.CastingDescription
{
	[CanonicalTarget("91D8DBF0-24F6-4082-BA35-D9FF5227C6AF")]
	public class CDBlHScreed : CDAbsBlockHandling
	{
		public MMScreedDescr ScreedDescr { get; private set; }
		public MMScreedPrimerMEDescr PrimerDescr { get; private set; }
		public bool UsePrimer { get; set; }

		/// <summary>
		/// This constructor leaves ScreedDescr and PrimerDescr null. GetRepDescr reads
		/// ScreedDescr.OrgObj, so ScreedDescr must be set before reporting.
		/// </summary>
		protected CDBlHScreed(CanonicalTargetAttribute ct)
			: base(ct)
		{
		}

		public CDBlHScreed(string name)
			: base(name)
		{
			ScreedDescr = new MMScreedDescr();
			PrimerDescr = new MMScreedPrimerMEDescr();
			UsePrimer = true;
		}

		public override bool SupportMoisture
		{
			get
			{
				return true;
			}
		}

		public override void GetRepDescr(List<MIReportTextRow> listrows, int curtab)
		{
			listrows.Add(MIReportTextRow.GetTextParagraph(
				string.Format(Xlator.X("Avjämningsmassa : {0}"), ScreedDescr.OrgObj.ToString()), curtab));
			ScreedDescr.GetRepDescr(listrows, curtab + 1);
			if (UsePrimer == true)
			{
				listrows.Add(MIReportTextRow.GetTextParagraph(
					string.Format(Xlator.X("Primer : {0}"), PrimerDescr.OrgObj.ToString()), curtab));
				PrimerDescr.GetRepDescr(listrows, curtab + 1);
			}
		}
	}
}

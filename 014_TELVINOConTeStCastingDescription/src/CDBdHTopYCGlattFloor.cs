using System.Collections.Generic;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.MtrlManager;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.CastingDescription
{
	/// <summary>
	/// Smoothed top side of young concrete that can later carry flooring (surface layer, optional
	/// glue and a laying time), as CDBdHTopSCFloor does for the plain top side.
	/// </summary>
	[CanonicalTarget("ECD62451-AAAB-4E18-A7B1-44FA16F94A7D")]
	public class CDBdHTopYCGlattFloor : CDBdHTopYCGlatt
	{
		public bool IsFlooring { get; set; }
		public MMSurfaceLayerMEDescr SurfaceLayer { get; set; }
		public bool UseGlue { get; set; }
		public MMSLGlueMEDescr Glue { get; set; }
		public bool FlooringAtFixedTime { get; set; }
		public RRTimeGO FlooringTime { get; set; }

		protected CDBdHTopYCGlattFloor(CanonicalTargetAttribute ct)
			: base(ct)
		{
		}

		public CDBdHTopYCGlattFloor(string name, bool moist = false)
			: base(name, moist)
		{
			IsFlooring = false;
			SurfaceLayer = new MMSurfaceLayerMEDescr();
			UseGlue = true;
			Glue = new MMSLGlueMEDescr();
			FlooringAtFixedTime = false;
			FlooringTime = new RRTimeGO(0, 9, 0, 0);
		}

		public override void CheckForComputation(List<string> errors)
		{
			base.CheckForComputation(errors);
			// Same rule as CDBdHTopSCFloor: a fixed laying time needs indoor climate and may not
			// come before the indoor start.
			if (this.IsFlooring && this.FlooringAtFixedTime)
			{
				if (this.FlooringTime.IsBeforeOffset)
					errors.Add(string.Format("{0} : {1}", Name, Xlator.X("Händelser före simuleringsstart")));
				if (!this.Moist.UseIndoor || this.FlooringTime.RelTotalHours < this.Moist.IndoorStartTime.RelTotalHours)
					errors.Add(string.Format("{0} : {1}", Name, Xlator.X("Kan inte lägga golv utan/före inomhusklimat")));
			}
		}

		public override void GetRepDescr(List<MIReportTextRow> listrows, int curtab)
		{
			base.GetRepDescr(listrows, curtab);
			if (this.IsFlooring)
			{
				listrows.Add(MIReportTextRow.GetTextParagraph(
					string.Format(Xlator.X("Ytskikt: {0}"), this.SurfaceLayer.EditObj.ToString()), curtab));
				if (UseGlue)
					listrows.Add(MIReportTextRow.GetTextParagraph(
					string.Format(Xlator.X("Lim: {0}"), this.Glue.EditObj.ToString()), curtab));
				if (this.FlooringAtFixedTime)
					listrows.Add(MIReportTextRow.GetTextParagraph(
						string.Format(Xlator.X("Golvläggning: {0}"), VariableHandler.EventTimeRRT.FormatWithUnit(this.FlooringTime)),
						curtab + 1));
				else
					listrows.Add(MIReportTextRow.GetTextParagraph(
						Xlator.X("Golvläggning vid uppfyllt uttorkningskrav"), curtab + 1));
			}
		}
	}
}

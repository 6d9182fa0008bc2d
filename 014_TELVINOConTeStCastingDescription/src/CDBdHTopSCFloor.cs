/*
 * Top-boundary handler with the same capability flags as CDBdHTopSC, extended with optional
 * flooring: a surface layer, optional glue, and either a fixed laying time or no fixed time.
 * CheckForComputation runs the base checks first. Only when flooring is on at a fixed time does it
 * add errors about that time. GetRepDescr appends the flooring rows after the base report.
 */
using System.Collections.Generic;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.MtrlManager;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.CastingDescription
{
	[CanonicalTarget("D7FF23ED-E79C-4C7B-816F-A3664132B5B0")]
	public class CDBdHTopSCFloor : CDAbsBoundHandlingRefWeather
	{
		public override bool CanYC
		{
			get
			{
				return true;
			}
		}

		public override bool CanNonYC
		{
			get
			{
				return true;
			}
		}

		public override bool CanMoving
		{
			get
			{
				return false;
			}
		}

		public override bool UsesFinStrength
		{
			get
			{
				return false;
			}
		}

		public override bool UsesBdClass
		{
			get
			{
				return false;
			}
		}

		public bool IsFlooring { get; set; }
		public MMSurfaceLayerMEDescr SurfaceLayer { get; set; }
		public bool UseGlue { get; set; }
		public MMSLGlueMEDescr Glue { get; set; }
		public bool FlooringAtFixedTime { get; set; }
		public RRTimeGO FlooringTime { get; set; }

		protected CDBdHTopSCFloor(CanonicalTargetAttribute ct)
			: base(ct)
		{
		}

		public CDBdHTopSCFloor(string name, bool moist = false)
			: base(name, moist)
		{
			IsFlooring = false;
			SurfaceLayer = new MMSurfaceLayerMEDescr();
			UseGlue = true;
			Glue = new MMSLGlueMEDescr();
			FlooringAtFixedTime = false;
			// FlooringTime defaults to RRTimeGO(0, 9, 0, 0) and is only checked or reported when
			// IsFlooring and FlooringAtFixedTime are both set.
			FlooringTime = new RRTimeGO(0, 9, 0, 0);
		}

		public override void CheckForComputation(List<string> errors)
		{
			base.CheckForComputation(errors);
			if (this.IsFlooring && this.FlooringAtFixedTime)
			{
				if (this.FlooringTime.IsBeforeOffset)
					errors.Add(string.Format("{0} : {1}", Name, Xlator.X("Händelser före simuleringsstart")));
				// Fails when Moist.UseIndoor is false, or when the flooring time in RelTotalHours
				// comes before IndoorStartTime. For example, laying at 100 h with indoor start at
				// 120 h adds an error, while equal hours pass. This check and the one above can
				// both add an error for the same time.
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
				// Without a fixed time, a fixed text row is written instead of a time. Both
				// variants sit one tab deeper than the surface layer and glue rows.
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

/*
 * Top-boundary handler that adds no data or checks of its own. It only fixes the capability flags:
 * YC and non-YC are allowed, while moving, FinStrength and BdClass are reported as unused.
 * Validation and reporting are passed straight to the base class.
 */
using System.Collections.Generic;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.CastingDescription
{
	[CanonicalTarget("7ED9CB6D-60F1-49D6-869C-BF00C5284221")]
	public class CDBdHTopSC : CDAbsBoundHandlingRefWeather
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

		protected CDBdHTopSC(CanonicalTargetAttribute ct)
			: base(ct)
		{
		}

		/// <summary>
		/// moist defaults to false and is forwarded unchanged to the base constructor.
		/// </summary>
		public CDBdHTopSC(string name, bool moist = false)
			: base(name, moist)
		{
		}

		public override void CheckForComputation(List<string> errors)
		{
			base.CheckForComputation(errors);
		}

		public override void GetRepDescr(List<MIReportTextRow> listrows, int curtab)
		{
			base.GetRepDescr(listrows, curtab);
		}
	}
}

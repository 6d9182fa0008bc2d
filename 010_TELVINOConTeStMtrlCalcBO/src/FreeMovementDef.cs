/*
 * Holds how many samples of each of the two kinds FreeMovement creates. SetNewSamples resizes its
 * lists to these counts.
 */
using System.Linq;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc;

namespace TELVINO.ConTeSt.MtrlCalcBO
{
	[CanonicalTarget("ED806A55-EA94-4878-BC8A-154ED1D844B9", Scope.All)]
	public class FreeMovementDef
	{
		public int AutogenDefSamples { get; set; }
		public int AutogenDefTempSamples { get; set; }

		protected FreeMovementDef(CanonicalTargetAttribute ct)
		{
		}

		public FreeMovementDef()
		{
			// One sample of each kind by default.
			AutogenDefSamples = 1;
			AutogenDefTempSamples = 1;
		}

		public FreeMovementDef(FreeMovementDef def)
		{
			AutogenDefSamples = def.AutogenDefSamples;
			AutogenDefTempSamples = def.AutogenDefTempSamples;
		}
	}
}

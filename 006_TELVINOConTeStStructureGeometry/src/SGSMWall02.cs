using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;

/****************************************************************
 * Created 2023-12-14 20:30:28Z
 ***************************************************************/
namespace TELVINO.ConTeSt.StructureGeometry
{
	/// <summary>
	/// Size manager for wall of shape 02.
	/// Parameters are:
	/// x1 = Start of outer section
	/// x2 = Start of inner section (possibly thin section)
	/// x3 = End of wall
	/// x4 = End of outer section
	/// y1 = Lowest y coordinate
	/// y2 = Low y coordinate, middle section
	/// y3 = High y coordinate
	/// </summary>
	//NOSTYLEENFORCE
	[CanonicalTarget("9DB98743-F76E-4A8A-8781-A35BDF682141", Scope.Dev)]
	public class SGSMWall02 : SGSizeManager
	{
		/// <summary>
		/// Serialization support
		/// </summary>
		/// <param name="ct"></param>
		protected SGSMWall02(CanonicalTargetAttribute ct) : base(ct) { InitCalVal(); }
		/// <summary>
		/// Create an instance, with default values for all parameters
		/// </summary>
		public SGSMWall02()
		{
			// Sizes first, then calculators, then ReCalc to derive coordinates from the defaults.
			InitSizes();
			InitCalVal();
			ReCalc();
		}
		private void InitSizes()
		{
			// ==== StructureSizes
			AddSize("w1", "w1", 0.200D, true, "x2", "x3", 1);
			AddSize("w2", "w2", 2.200D, true, "x1", "x4", -1);
			AddSize("h1", "h1", 2.000D, false, "y2", "y3", 1);
			AddSize("h2", "h2", 0.200D, false, "y1", "y2", 1);
			// ==== MeasurementSizes
			// Please translate the following text "Positioneringsdjup" to English UK
			AddSize("md", Xlator.XI("0ce8a5a9-420d-42ee-9fbf-f87750d3301c", "Positioneringsdjup"), 0.05, false, "y1", "y2", 1, SizeDef.TypeEnum.MeasurementSize, false);
		}
		/// <summary>
		/// Initialize all calculators
		/// </summary>
		private void InitCalVal()
		{
			// ==== Structure Coords
			theCalculators["x1"] = (sm) => 0.0;
			// The inner section is centred within the outer width: (2.2 - 0.2) / 2 = 1.0, so
			// x2=1.0, x3=1.2, x4=2.2 with defaults.
			theCalculators["x2"] = (sm) => sm["x1"] + (sm["w2"] - sm["w1"])/2.0;
			theCalculators["x3"] = (sm) => sm["x2"] + sm["w1"];
			theCalculators["x4"] = (sm) => sm["x1"] + sm["w2"];
			theCalculators["y1"] = (sm) => 0.0;
			theCalculators["y2"] = (sm) => sm["y1"] + sm["h2"];
			theCalculators["y3"] = (sm) => sm["y2"] + sm["h1"];
			// ==== Measurement Coords
			theCalculators["mx1"] = (sm) => sm["x2"] + sm["md"];
			// Measurement points lie across the inner section x2..x3; defaults give mx1=1.05,
			// mx2=1.10, mx3=1.15.
			theCalculators["mx2"] = (sm) => (sm["x2"] + sm["x3"]) / 2.0;
			theCalculators["mx3"] = (sm) => sm["x3"] - sm["md"];
			// Vertical points lie in the upper section y2..y3; defaults give my1=0.25, my2=1.20,
			// my3=2.15.
			theCalculators["my1"] = (sm) => sm["y2"] + sm["md"];
			theCalculators["my2"] = (sm) => (sm["y2"] + sm["y3"]) / 2.0;
			theCalculators["my3"] = (sm) => sm["y3"] - sm["md"];
			// ==== Individual validators
			individualValidators["w1 >= 0.01"] = (sm) => sm["w1"] >= 0.01;
			individualValidators["w2 >= 0.01"] = (sm) => sm["w2"] >= 0.01;
			individualValidators["h1 >= 0.01"] = (sm) => sm["h1"] >= 0.01;
			individualValidators["h2 >= 0.01"] = (sm) => sm["h2"] >= 0.01;
			// The w1 < w2 rule below keeps x2 to the right of x1, since x2 grows with w2 - w1.
			individualValidators["md >= 0.01"] = (sm) => sm["md"] >= 0.01;
			// ==== Collective validators
			collectiveValidators["w1 < w2"] = (sm) => sm["w1"] < sm["w2"];
		}
	}
}

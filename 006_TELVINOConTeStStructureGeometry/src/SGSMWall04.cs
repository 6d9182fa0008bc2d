/****************************************************************
 * Created 2023-12-15 10:04:42Z
 ***************************************************************/
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.StructureGeometry
{
	/// <summary>
	/// Size manager for wall of shape 04.
	/// Parameters are:
	/// x1 = Start of wall left part
	/// x2 = End of wall left, start of wall right
	/// x3 = End of wall right part
	/// x4 = End of wall middle part
	/// y1 = Lowest y coordinate
	/// y2 = Start of thin part
	/// y3 = End of thin part, start of thick part
	/// y4 = End of thick part, start of high part
	/// y5 = Highest height coordinate
	/// </summary>
	//NOSTYLEENFORCE
	[CanonicalTarget("88A78E22-2A22-4976-95F8-7F26C3109AF6", Scope.Dev)]
	public class SGSMWall04 : SGSizeManager
	{
		/// <summary>
		/// Serialization support
		/// </summary>
		/// <param name="ct"></param>
		protected SGSMWall04(CanonicalTargetAttribute ct) : base(ct) { InitCalVal(); }
		/// <summary>
		/// Create an instance, with default values for all parameters
		/// </summary>
		public SGSMWall04()
		{
			// Sizes must be registered before the calculators run, since every coordinate is read
			// from them; ReCalc last fills the derived coordinates from the defaults.
			InitSizes();
			InitCalVal();
			ReCalc();
		}
		private void InitSizes()
		{
			// ==== StructureSizes
			AddSize("w1", "w1", 0.200D, true, "x1", "x2", 1);
			// w1 and w2 lie side by side along x, so the right part ends at x3 = 0.2 + 1.0 = 1.2
			// with the defaults.
			AddSize("w2", "w2", 1.000D, true, "x2", "x3", 1);
			// w3 is measured from x1 like w1 but reaches x4, so it overlaps the left part rather
			// than following it.
			AddSize("w3", "w3", 0.200D, true, "x1", "x4", -1);
			AddSize("h1", "h1", 2.000D, false, "y4", "y5", 1);
			AddSize("h2", "h2", 0.050D, false, "y3", "y4", 1);
			AddSize("h3", "h3", 0.250D, false, "y2", "y3", 1);
			AddSize("h4", "h4", 1.000D, false, "y1", "y2", 1);
			// ==== MeasurementSizes
			// Please translate the following text "Positioneringsdjup" to English UK
			AddSize("md", Xlator.XI("5a3baf33-8d78-4687-9d3e-95a113791516", "Positioneringsdjup"), 0.05, false, "y1", "y2", 1, SizeDef.TypeEnum.MeasurementSize, false);
		}
		/// <summary>
		/// Initialize all calculators
		/// </summary>
		private void InitCalVal()
		{
			// ==== Structure Coords
			theCalculators["x1"] = (sm) => 0.0;
			theCalculators["x2"] = (sm) => sm["x1"] + sm["w1"];
			theCalculators["x3"] = (sm) => sm["x2"] + sm["w2"];
			theCalculators["x4"] = (sm) => sm["x1"] + sm["w3"];
			theCalculators["y1"] = (sm) => 0.0;
			// Heights stack upward from y1 in the order h4, h3, h2, h1; defaults give y2=1.0,
			// y3=1.25, y4=1.30, y5=3.30.
			theCalculators["y2"] = (sm) => sm["y1"] + sm["h4"];
			theCalculators["y3"] = (sm) => sm["y2"] + sm["h3"];
			theCalculators["y4"] = (sm) => sm["y3"] + sm["h2"];
			theCalculators["y5"] = (sm) => sm["y4"] + sm["h1"];
			// ==== Measurement Coords
			theCalculators["mx1"] = (sm) => sm["x1"] + sm["md"];
			// Measurement points lie inside the left part only, between x1 and x2; with defaults
			// mx1=0.05, mx2=0.10, mx3=0.15.
			theCalculators["mx2"] = (sm) => (sm["x1"] + sm["x2"]) / 2.0;
			theCalculators["mx3"] = (sm) => sm["x2"] - sm["md"];
			// Vertical measurement points lie in the high part between y4 and y5; defaults give
			// my1=1.35, my2=2.30, my3=3.25.
			theCalculators["my1"] = (sm) => sm["y4"] + sm["md"];
			theCalculators["my2"] = (sm) => (sm["y4"] + sm["y5"]) / 2.0;
			theCalculators["my3"] = (sm) => sm["y5"] - sm["md"];
			// ==== Individual validators
			individualValidators["w1 >= 0.01"] = (sm) => sm["w1"] >= 0.01;
			individualValidators["w2 >= 0.01"] = (sm) => sm["w2"] >= 0.01;
			individualValidators["w3 >= 0.01"] = (sm) => sm["w3"] >= 0.01;
			individualValidators["h1 >= 0.01"] = (sm) => sm["h1"] >= 0.01;
			individualValidators["h2 >= 0.01"] = (sm) => sm["h2"] >= 0.01;
			individualValidators["h3 >= 0.01"] = (sm) => sm["h3"] >= 0.01;
			individualValidators["h4 >= 0.01"] = (sm) => sm["h4"] >= 0.01;
			// md at least 0.01 keeps mx1 and mx3 apart only while w1 stays larger than twice md.
			individualValidators["md >= 0.01"] = (sm) => sm["md"] >= 0.01;
			// ==== Collective validators
			collectiveValidators["w1+w2 > w3"] = (sm) => sm["w1"] + sm["w2"] > sm["w3"];
		}
	}
}

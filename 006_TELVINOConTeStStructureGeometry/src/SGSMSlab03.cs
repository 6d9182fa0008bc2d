/****************************************************************
 * Created 2023-12-14 20:30:17Z
 ***************************************************************/
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.StructureGeometry
{
	/// <summary>
	/// Size manager for slab of shape 03.
	/// Parameters are:
	/// x1 = Low x coordinate
	/// x2 = mid x coordinate
	/// x3 = right x coordinate
	/// y1 = Low y coordinate, low part
	/// y2 = Mid y coordinate, mid part
	/// y3 = High y coordinate, mid part
	/// y4 = High y coordinate, high part
	///
	/// x1 y4------------y4
	/// x1 -y3y3-y2y2-y1y1
	/// x2      * *
	/// x3            * *
	/// </summary>
	//NOSTYLEENFORCE
	[CanonicalTarget("3CA77618-5736-49A2-AC28-88A34D697402", Scope.Dev)]
	public class SGSMSlab03 : SGSizeManager
	{
		/// <summary>
		/// Serialization support
		/// </summary>
		/// <param name="ct"></param>
		protected SGSMSlab03(CanonicalTargetAttribute ct) : base(ct) { InitCalVal(); }
		/// <summary>
		/// Create an instance, with default values for all parameters
		/// </summary>
		public SGSMSlab03()
		{
			// Same order as the other shapes: sizes, then calculators, then ReCalc for the derived
			// coordinates.
			InitSizes();
			InitCalVal();
			ReCalc();
		}
		private void InitSizes()
		{
			// ==== StructureSizes
			AddSize("w1", "w1", 0.200D, true, "x1", "x2", -1);
			// Both widths are chained from x1, so x3 = 0.2 + 1.5 = 1.7 with the defaults.
			AddSize("w2", "w2", 1.500D, true, "x2", "x3", -1);
			AddSize("h1", "h1", 0.200D, false, "y3", "y4", 1);
			AddSize("h2", "h2", 0.050D, false, "y2", "y3", 1);
			// h3 is the bottom layer; defaults give y2=1.95, y3=2.00, y4=2.20.
			AddSize("h3", "h3", 1.950D, false, "y1", "y2", 1);
			// ==== MeasurementSizes
			// Please translate the following text "Positioneringsdjup" to English UK
			AddSize("md", Xlator.XI("360ccc11-a3fa-4179-bc34-2c644cf6ad1f", "Positioneringsdjup"), 0.05, false, "y1", "y2", 1, SizeDef.TypeEnum.MeasurementSize, false);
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
			theCalculators["y1"] = (sm) => 0.0;
			// h3 has no individual validator here, unlike w1, w2, h1 and h2, so a zero or negative
			// h3 is not rejected by this list.
			theCalculators["y2"] = (sm) => sm["y1"] + sm["h3"];
			theCalculators["y3"] = (sm) => sm["y2"] + sm["h2"];
			theCalculators["y4"] = (sm) => sm["y3"] + sm["h1"];
			// ==== Measurement Coords
			theCalculators["mx1"] = (sm) => sm["x1"] + sm["md"];
			theCalculators["mx2"] = (sm) => (sm["x1"] + sm["x2"]) / 2.0;
			theCalculators["mx3"] = (sm) => sm["x2"] - sm["md"];
			// mx4 sits md inside the right edge, 1.65 with the defaults.
			theCalculators["mx4"] = (sm) => sm["x3"] - sm["md"];
			// Vertical points lie in the top layer between y3 and y4; defaults give my1=2.05,
			// my2=2.10, my3=2.15.
			theCalculators["my1"] = (sm) => sm["y3"] + sm["md"];
			theCalculators["my2"] = (sm) => (sm["y3"] + sm["y4"]) / 2.0;
			theCalculators["my3"] = (sm) => sm["y4"] - sm["md"];
			// ==== Individual validators
			individualValidators["w1 >= 0.01"] = (sm) => sm["w1"] >= 0.01;
			individualValidators["w2 >= 0.01"] = (sm) => sm["w2"] >= 0.01;
			individualValidators["h1 >= 0.01"] = (sm) => sm["h1"] >= 0.01;
			individualValidators["h2 >= 0.01"] = (sm) => sm["h2"] >= 0.01;
			individualValidators["md >= 0.01"] = (sm) => sm["md"] >= 0.01;
			// ==== Collective validators
			collectiveValidators["w1 < w2"] = (sm) => sm["w1"] < sm["w2"];
		}
	}
}

/*
 * Describes the same wall profile as SGSMWall07a without h5, dl and the offset points derived from
 * them. Sizes span named points, calculators chain x and y coordinates from 0 through the
 * manager's indexer, and validators set lower bounds. The public constructor adds sizes, then
 * registers calculators and validators, then calls ReCalc, so every name a calculator reads is
 * defined before the first computation.
 */
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.StructureGeometry
{
	/// <summary>
	/// Wall style 7: []
	/// </summary>
	[CanonicalTarget("1DAD5C3B-6242-4DBA-ACF1-C199A8D07117", Scope.ConTeStFamilyA1)]
	public class SGSMWall07b : SGSizeManager
	{
		/// <summary>
		/// 
		/// </summary>
		protected SGSMWall07b(CanonicalTargetAttribute ct) : base(ct) { InitCalVal(); }

		/// <summary>
		/// 
		/// </summary>
		public SGSMWall07b()
		{
			// The protected constructor runs only InitCalVal, so on that path no sizes are added
			// here and ReCalc is not called.
			InitSizes();
			InitCalVal();
			ReCalc();
		}

		/// <summary>
		/// 
		/// </summary>
		private void InitSizes()
		{
			// left radar
			AddSize("w1", "w1", 0.2  , true, "x2", "x3", 1, SizeDef.TypeEnum.StructureSize);
			// The w1 and w2 spans continue right from x2, while w3 runs from x1 to x2 with sign
			// -1.
			AddSize("w2", "w2", 1  , true, "x3", "x4", 1, SizeDef.TypeEnum.StructureSize);

			// right radar
			AddSize("w3", "w3", 1  , true, "x1", "x2", -1, SizeDef.TypeEnum.StructureSize);

			// "roof"
			AddSize("w4", "w4"  , 0.2  , true, "x2", "x5", -1, SizeDef.TypeEnum.StructureSize);
			// w5 starts where w4 ends, and both carry sign -1. Their chain starts at x2, so it is
			// independent of w1 and w2.
			AddSize("w5", "w5"  , 0.2  , true, "x5", "x6", -1, SizeDef.TypeEnum.StructureSize); 

			// vertical
			AddSize("h1", "h1", 2     , false, "y5", "y6", 1, SizeDef.TypeEnum.StructureSize); 
			AddSize("h2", "h2", 0.05  , false, "y4", "y5", 1, SizeDef.TypeEnum.StructureSize);
			AddSize("h3", "h3", 0.25  , false, "y3", "y4", 1, SizeDef.TypeEnum.StructureSize);
			// The heights stack upward from y2 in the order h4, h3, h2, h1. The md label here is a
			// literal string rather than an Xlator.XI lookup.
			AddSize("h4", "h4", 0.2   , false, "y2", "y3", 1, SizeDef.TypeEnum.StructureSize);

			// Positioneringsdjup
			AddSize("md", "Positioneringsdjup", 0.05  , false, "y1", "y2", 1, SizeDef.TypeEnum.MeasurementSize, false);
		}

		/// <summary>
		/// 
		/// </summary>
		private void InitCalVal()
		{
			theCalculators["x1"] = (sm) => { return 0; };
			theCalculators["x2"] = (sm) => { return sm["x1"] + sm["w3"]; };
			theCalculators["x3"] = (sm) => { return sm["x2"] + sm["w1"]; };
			theCalculators["x4"] = (sm) => { return sm["x3"] + sm["w2"]; };
			// With the defaults, x2 is 1, x3 1.2, x4 2.2, x5 1.2 and x6 1.4.
			theCalculators["x5"] = (sm) => { return sm["x2"] + sm["w4"]; };
			theCalculators["x6"] = (sm) => { return sm["x5"] + sm["w5"]; };

			theCalculators["y1"] = (sm) => { return 0; };
			theCalculators["y2"] = (sm) => { return sm["y1"] + 2; };
			// y2 is 2 above y1 regardless of md. The heights then give y3 2.2, y4 2.45, y5 2.5 and
			// y6 4.5.
			theCalculators["y3"] = (sm) => { return sm["y2"] + sm["h4"]; };
			theCalculators["y4"] = (sm) => { return sm["y3"] + sm["h3"]; };
			theCalculators["y5"] = (sm) => { return sm["y4"] + sm["h2"]; };
			theCalculators["y6"] = (sm) => { return sm["y5"] + sm["h1"]; };

			// Positioneringsdjup
			// horisontella mitten
			theCalculators["mx1"] = (sm) => { return sm["x2"] + sm["md"]; };
			theCalculators["mx2"] = (sm) => { return (sm["x2"] + sm["x3"]) / 2.0; };
			theCalculators["mx3"] = (sm) => { return sm["x3"] - sm["md"]; };

			// vertikala mitten
			theCalculators["my1"] = (sm) => { return sm["y5"] + sm["md"];  };
			// The marker values at the defaults are my1 2.55, my2 3.5 and my3 4.45, and mx1, mx2
			// and mx3 are 1.05, 1.1 and 1.15.
			theCalculators["my2"] = (sm) => { return (sm["y5"] + sm["y6"]) / 2.0; };
			theCalculators["my3"] = (sm) => { return sm["y6"] - sm["md"]; };

			individualValidators["w1 >= 0.01"] = (SGSizeManager sm) => { return sm["w1"] >= 0.01; };
			individualValidators["w2 >= 0.01"] = (SGSizeManager sm) => { return sm["w2"] >= 0.01; };
			individualValidators["w3 >= 0.01"] = (SGSizeManager sm) => { return sm["w3"] >= 0.01; };
			individualValidators["w4 >= 0.01"] = (SGSizeManager sm) => { return sm["w4"] >= 0.01; };
			// Only w5 may be zero; every other size, md included, needs at least 0.01.
			individualValidators["w5 >= 0.0"] = (SGSizeManager sm) => { return sm["w5"] >= 0; };
			individualValidators["h1 >= 0.01"] = (SGSizeManager sm) => { return sm["h1"] >= 0.01; };
			individualValidators["h2 >= 0.01"] = (SGSizeManager sm) => { return sm["h2"] >= 0.01; };
			individualValidators["h3 >= 0.01"] = (SGSizeManager sm) => { return sm["h3"] >= 0.01; };
			individualValidators["h4 >= 0.01"] = (SGSizeManager sm) => { return sm["h4"] >= 0.01; };
			individualValidators["md >= 0.01"] = (SGSizeManager sm) => { return sm["md"] >= 0.01; };
		}
	}
}

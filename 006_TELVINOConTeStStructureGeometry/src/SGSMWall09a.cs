/*
 * Lays out a wall profile of three widths and five heights as spans between named points, and
 * computes the point coordinates from those spans. The public constructor adds the sizes,
 * registers the calculators and validators, and then calls ReCalc. The x chain starts at x1 = 0.
 * The y chain starts at a fixed y2 two above y1, and one extra point lies h5 below y2.
 */
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.StructureGeometry
{
	/// <summary>
	/// 09a
	/// </summary>
	[CanonicalTarget("F5608BA5-BE4E-4C4C-8315-B32CC0BCC5F0", Scope.ConTeStFamilyA1)]
	public class SGSMWall09a : SGSizeManager
	{
		/// <summary>
		/// 
		/// </summary>
		protected SGSMWall09a(CanonicalTargetAttribute ct) : base(ct) { InitCalVal(); }

		/// <summary>
		/// 
		/// </summary>
		public SGSMWall09a()
		{
			InitSizes();
			InitCalVal();
			ReCalc();
		}

		/// <summary>
		/// 
		/// </summary>
		private void InitSizes()
		{
			AddSize("w1", "w1",  1  , true, "x1", "x2", 1, SizeDef.TypeEnum.StructureSize);
			AddSize("w2", "w2",   0.2  , true, "x2", "x3", 1, SizeDef.TypeEnum.StructureSize);
			AddSize("w3", "w3",  1  , true, "x3", "x4", 1, SizeDef.TypeEnum.StructureSize);
			AddSize("h1", "h1",   0.2  , false, "y5", "y6", 1, SizeDef.TypeEnum.StructureSize);
			AddSize("h2", "h2",  2  , false, "y4", "y5", 1, SizeDef.TypeEnum.StructureSize); 
			AddSize("h3", "h3",   0.05  , false, "y3", "y4", 1, SizeDef.TypeEnum.StructureSize);
			AddSize("h4", "h4",   0.25  , false, "y2", "y3", 1, SizeDef.TypeEnum.StructureSize); 
			// The span runs from y2d to y2 with sign -1, and y2d is computed as y2 minus h5, so
			// the spanned distance always equals h5.
			AddSize("h5", "h5", 0.1     , false, "y2d", "y2", -1, SizeDef.TypeEnum.StructureSize);
		}

		/// <summary>
		/// 
		/// </summary>
		private void InitCalVal()
		{
			theCalculators["x1"] = (sm) => { return 0; };
			theCalculators["x2"] = (sm) => { return sm["x1"] + sm["w1"]; };
			theCalculators["x3"] = (sm) => { return sm["x2"] + sm["w2"]; };
			theCalculators["x4"] = (sm) => { return sm["x3"] + sm["w3"]; };

			theCalculators["y1"] = (sm) => { return 0; };
			// y2 is a constant 2 above y1, even though no size spans y1 to y2. The defaults then
			// give y3 2.25, y4 2.3, y5 4.3 and y6 4.5.
			theCalculators["y2"] = (sm) => { return sm["y1"] + 2; };
			theCalculators["y3"] = (sm) => { return sm["y2"] + sm["h4"]; };
			theCalculators["y4"] = (sm) => { return sm["y3"] + sm["h3"]; };
			theCalculators["y5"] = (sm) => { return sm["y4"] + sm["h2"]; };
			theCalculators["y6"] = (sm) => { return sm["y5"] + sm["h1"]; };
			// With the default h5 of 0.1, y2d is 1.9. The x chain gives x2 1, x3 1.2 and x4 2.2.
			theCalculators["y2d"] = (sm) => { return sm["y2"] - sm["h5"]; };

			// Every one of the eight sizes must be at least 0.01; there are no md size and no mx
			// or my markers.
			individualValidators["w1 >= 0.01"] = (SGSizeManager sm) => { return sm["w1"] >= 0.01; };
			individualValidators["w2 >= 0.01"] = (SGSizeManager sm) => { return sm["w2"] >= 0.01; };
			individualValidators["w3 >= 0.01"] = (SGSizeManager sm) => { return sm["w3"] >= 0.01; };
			individualValidators["h1 >= 0.01"] = (SGSizeManager sm) => { return sm["h1"] >= 0.01; };
			individualValidators["h2 >= 0.01"] = (SGSizeManager sm) => { return sm["h2"] >= 0.01; };
			individualValidators["h3 >= 0.01"] = (SGSizeManager sm) => { return sm["h3"] >= 0.01; };
			individualValidators["h4 >= 0.01"] = (SGSizeManager sm) => { return sm["h4"] >= 0.01; };
			individualValidators["h5 >= 0.01"] = (SGSizeManager sm) => { return sm["h5"] >= 0.01; };
		}
	}
}

/// <summary>
/// Wall style 8: L
/// </summary>

using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.StructureGeometry
{
	/// <summary>
	/// 08
	/// </summary>
	[CanonicalTarget("1610DEF8-C767-4638-BAF2-6309FAADC911", Scope.ConTeStFamilyA1)]
	public class SGSMWall08 : SGSizeManager
	{
		/// <summary>
		/// 
		/// </summary>
		protected SGSMWall08(CanonicalTargetAttribute ct) : base(ct) { InitCalVal(); }

		/// <summary>
		/// 
		/// </summary>
		public SGSMWall08()
		{
			// Sizes must exist before InitCalVal and ReCalc run, because the calculators read w
			// and h values by name.
			InitSizes();
			InitCalVal();
			ReCalc();
		}

		/// <summary>
		/// 
		/// </summary>
		private void InitSizes()
		{
			// The two widths chain from x1 through x2 to x3; the defaults give x2 0.2 and x3 0.4.
			AddSize("w1", "w1", 0.2  , true, "x1", "x2", 1, SizeDef.TypeEnum.StructureSize);
			AddSize("w2", "w2", 0.2  , true, "x2", "x3", 1, SizeDef.TypeEnum.StructureSize);

			AddSize("h1", "h1", 2     , false, "y3", "y4", 1, SizeDef.TypeEnum.StructureSize); 
			AddSize("h2", "h2", 0.05  , false, "y2", "y3", 1, SizeDef.TypeEnum.StructureSize);
			// Unlike the other wall styles, the bottom height h3 starts at y1, so y2 comes from h3
			// rather than from a fixed offset.
			AddSize("h3", "h3", 0.95 , false, "y1", "y2", 1, SizeDef.TypeEnum.StructureSize); 
		}

		/// <summary>
		/// 
		/// </summary>
		private void InitCalVal()
		{
			theCalculators["x1"] = (sm) => { return 0; };
			theCalculators["x2"] = (sm) => { return sm["x1"] + sm["w1"]; };
			theCalculators["x3"] = (sm) => { return sm["x2"] + sm["w2"]; };

			theCalculators["y1"] = (sm) => { return 0; };
			// With the defaults, y2 is 0.95, y3 1.0 and y4 3.0.
			theCalculators["y2"] = (sm) => { return sm["y1"] + sm["h3"]; };
			theCalculators["y3"] = (sm) => { return sm["y2"] + sm["h2"]; };
			theCalculators["y4"] = (sm) => { return sm["y3"] + sm["h1"]; };


			// Every width and height must be at least 0.01. No md size or marker points are
			// defined here.
			individualValidators["w1 >= 0.01"] = (SGSizeManager sm) => { return sm["w1"] >= 0.01; };
			individualValidators["w2 >= 0.01"] = (SGSizeManager sm) => { return sm["w2"] >= 0.01; };
			individualValidators["h1 >= 0.01"] = (SGSizeManager sm) => { return sm["h1"] >= 0.01; };
			individualValidators["h2 >= 0.01"] = (SGSizeManager sm) => { return sm["h2"] >= 0.01; };
			individualValidators["h3 >= 0.01"] = (SGSizeManager sm) => { return sm["h3"] >= 0.01; };
		}
	}
}

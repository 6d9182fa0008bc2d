/// <summary>
/// Wall style 6: ]
/// </summary>

using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.StructureGeometry
{
	/// <summary>
	/// 06b
	/// </summary>
	[CanonicalTarget("1CDAAE90-8C20-43B4-9812-D9F1550C49A9", Scope.ConTeStFamilyA1)]
	public class SGSMWall06b : SGSizeManager
	{
		/// <summary>
		/// 
		/// </summary>
		protected SGSMWall06b(CanonicalTargetAttribute ct) : base(ct) { InitCalVal(); }

		/// <summary>
		/// 
		/// </summary>
		public SGSMWall06b()
		{
			// The public constructor registers sizes first, then calculators and validators, and
			// only then calls ReCalc, so every named value exists before the first computation.
			// The protected constructor runs InitCalVal alone.
			InitSizes();
			InitCalVal();
			ReCalc();
		}

		/// <summary>
		/// 
		/// </summary>
		private void InitSizes()
		{
			// The three widths chain left to right, each starting at the point where the previous
			// one ends. The boolean flag is true for all widths and false for all heights.
			AddSize("w1", "w1", 1  , true, "x1", "x2", 1, SizeDef.TypeEnum.StructureSize);
			AddSize("w2", "w2", 0.2  , true, "x2", "x3", 1, SizeDef.TypeEnum.StructureSize);
			AddSize("w3", "w3", 1  , true, "x3", "x4", 1, SizeDef.TypeEnum.StructureSize);

			// The heights are listed top-down but stack bottom-up from y2: h3 spans y2 to y3, h2
			// spans y3 to y4, and h1 spans y4 to y5.
			AddSize("h1", "h1", 2     , false, "y4", "y5", 1, SizeDef.TypeEnum.StructureSize); 
			AddSize("h2", "h2", 0.05  , false, "y3", "y4", 1, SizeDef.TypeEnum.StructureSize);
			AddSize("h3", "h3", 0.25  , false, "y2", "y3", 1, SizeDef.TypeEnum.StructureSize);

			// Positioneringsdjup
			AddSize("md", Xlator.XI("96e78539-cf4a-49e9-9512-9ffb3c2024d1","Positioneringsdjup"), 0.05  , false, "y1", "y2", 1, SizeDef.TypeEnum.MeasurementSize, false);
		}

		/// <summary>
		/// 
		/// </summary>
		private void InitCalVal()
		{
			theCalculators["x1"] = (sm) => { return 0; };
			// Each x is the previous x plus one width. The defaults 1, 0.2 and 1 give x1 0, x2 1,
			// x3 1.2 and x4 2.2.
			theCalculators["x2"] = (sm) => { return sm["x1"] + sm["w1"]; };
			theCalculators["x3"] = (sm) => { return sm["x2"] + sm["w2"]; };
			theCalculators["x4"] = (sm) => { return sm["x3"] + sm["w3"]; };

			theCalculators["y1"] = (sm) => { return 0; };
			// y2 is a fixed offset of 2 above y1 and does not read md. The default heights then
			// give y3 2.25, y4 2.3 and y5 4.3.
			theCalculators["y2"] = (sm) => { return sm["y1"] + 2; };
			theCalculators["y3"] = (sm) => { return sm["y2"] + sm["h3"]; };
			theCalculators["y4"] = (sm) => { return sm["y3"] + sm["h2"]; };
			theCalculators["y5"] = (sm) => { return sm["y4"] + sm["h1"]; };


			// Positioneringsdjup
			// horisontella mitten
			theCalculators["mx1"] = (sm) => { return sm["x2"] + sm["md"]; };
			// mx1 and mx3 sit md inside x2 and x3, and mx2 is their midpoint. The defaults give
			// 1.05, 1.1 and 1.15.
			theCalculators["mx2"] = (sm) => { return (sm["x2"] + sm["x3"]) / 2.0; };
			theCalculators["mx3"] = (sm) => { return sm["x3"] - sm["md"]; };

			// vertikala mitten
			theCalculators["my1"] = (sm) => { return sm["y4"] + sm["md"];  };
			// The vertical markers use the h1 band between y4 and y5. The defaults give my1 2.35,
			// my2 3.3 and my3 4.25.
			theCalculators["my2"] = (sm) => { return (sm["y4"] + sm["y5"]) / 2.0; };
			theCalculators["my3"] = (sm) => { return sm["y5"] - sm["md"]; };



			// Each validator is keyed by a readable rule string, and every size, md included, must
			// be at least 0.01.
			individualValidators["w1 >= 0.01"] = (SGSizeManager sm) => { return sm["w1"] >= 0.01; };
			individualValidators["w2 >= 0.01"] = (SGSizeManager sm) => { return sm["w2"] >= 0.01; };
			individualValidators["w3 >= 0.01"] = (SGSizeManager sm) => { return sm["w3"] >= 0.01; };
			individualValidators["h1 >= 0.01"] = (SGSizeManager sm) => { return sm["h1"] >= 0.01; };
			individualValidators["h2 >= 0.01"] = (SGSizeManager sm) => { return sm["h2"] >= 0.01; };
			individualValidators["h3 >= 0.01"] = (SGSizeManager sm) => { return sm["h3"] >= 0.01; };
			individualValidators["md >= 0.01"] = (SGSizeManager sm) => { return sm["md"] >= 0.01; };
		}
	}
}

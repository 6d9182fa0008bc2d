/*
 * Holds the sizes of a wall profile as named widths and heights, each spanning a pair of named
 * points, along with calculators that turn those sizes into point coordinates and per-size minimum
 * checks. The public constructor registers the sizes, then the calculators and validators, then
 * calls ReCalc. Each calculator reads other values through the manager's indexer, so the x and y
 * coordinates chain outward from x1 and y1, which are fixed at 0. Extra points derived from h5 and
 * from a computed length dl sit beside the main chains.
 */
using TELVINO.ConTeSt.Serialization;
using System;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.StructureGeometry
{
	/// <summary>
	/// Wall style 7: []
	/// </summary>
	[CanonicalTarget("61201F8B-0412-4EE4-9E5E-328A2C0C2823", Scope.ConTeStFamilyA1)]
	public class SGSMWall07a : SGSizeManager
	{
		/// <summary>
		/// 
		/// </summary>
		protected SGSMWall07a(CanonicalTargetAttribute ct) : base(ct) { InitCalVal(); }

		/// <summary>
		/// 
		/// </summary>
		public SGSMWall07a()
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
			// left radar
			AddSize("w1", "w1", 0.2  , true, "x2", "x3", 1, SizeDef.TypeEnum.StructureSize);
			// w1 and w2 continue rightward from x2 with sign 1, while w3, w4 and w5 carry sign -1.
			// w4 starts at x2 just like w1, so at the defaults x5 equals x3, but the two move
			// independently.
			AddSize("w2", "w2", 1  , true, "x3", "x4", 1, SizeDef.TypeEnum.StructureSize);

			// right radar
			AddSize("w3", "w3", 1  , true, "x1", "x2", -1, SizeDef.TypeEnum.StructureSize);

			// "roof"
			AddSize("w4", "w4"  , 0.2  , true, "x2", "x5", -1, SizeDef.TypeEnum.StructureSize);
			AddSize("w5", "w5"  , 0.2  , true, "x5", "x6", -1, SizeDef.TypeEnum.StructureSize); 

			// vertical
			AddSize("h1", "h1", 2     , false, "y5", "y6", 1, SizeDef.TypeEnum.StructureSize); 
			AddSize("h2", "h2", 0.05  , false, "y4", "y5", 1, SizeDef.TypeEnum.StructureSize);
			AddSize("h3", "h3", 0.25  , false, "y3", "y4", 1, SizeDef.TypeEnum.StructureSize);
			AddSize("h4", "h4", 0.2   , false, "y2", "y3", 1, SizeDef.TypeEnum.StructureSize);
			// The span runs from y3d to y3, and y3d is itself computed as y3 minus h5, so the
			// spanned distance always equals h5.
			AddSize("h5", "h5", 0.1  , false, "y3d", "y3", -1, SizeDef.TypeEnum.StructureSize);

			// Positioneringsdjup
			AddSize("md", Xlator.XI("d7de2718-4d49-4fcb-b3f6-d17952955d8e","Positioneringsdjup"), 0.05  , false, "y1", "y2", 1, SizeDef.TypeEnum.MeasurementSize, false);
		}

		/// <summary>
		/// 
		/// </summary>
		private void InitCalVal()
		{
			// tan(pi/4 - a/2) with a = atan2(w5, h4) equals sec a minus tan a. With the defaults
			// w5 = h4 = 0.2, a is pi/4, so dl = 0.1 * tan(pi/8), about 0.0414. With w5 = 0, a is 0
			// and dl equals h5.
			theCalculators["dl"] = (sm) => { return sm["h5"] * Math.Tan(Math.PI / 4.0 - Math.Atan2(sm["w5"], sm["h4"]) / 2.0);  };

			theCalculators["x1"] = (sm) => { return 0; };
			theCalculators["x2"] = (sm) => { return sm["x1"] + sm["w3"]; };
			theCalculators["x3"] = (sm) => { return sm["x2"] + sm["w1"]; };
			theCalculators["x4"] = (sm) => { return sm["x3"] + sm["w2"]; };
			// x5 and x6 branch from x2, not x3. The defaults give x2 1, x3 1.2, x4 2.2, x5 1.2 and
			// x6 1.4.
			theCalculators["x5"] = (sm) => { return sm["x2"] + sm["w4"]; };
			theCalculators["x6"] = (sm) => { return sm["x5"] + sm["w5"]; };
			theCalculators["x2d"] = (sm) => { return sm["x2"] - sm["h5"]; }; // right radar
			// At the defaults, x2d is 0.9, and x5d and x6d shift by dl to about 1.2414 and 1.4414.
			theCalculators["x5d"] = (sm) => { return sm["x5"] + sm["dl"]; }; // roof
			theCalculators["x6d"] = (sm) => { return sm["x6"] + sm["dl"]; }; // roof + sign

			theCalculators["y1"] = (sm) => { return 0; };
			theCalculators["y2"] = (sm) => { return sm["y1"] + 2; };
			// y2 is a fixed 2 above y1. The default heights then give y3 2.2, y4 2.45, y5 2.5 and
			// y6 4.5, with y2d 1.9 and y3d 2.1.
			theCalculators["y3"] = (sm) => { return sm["y2"] + sm["h4"]; };
			theCalculators["y4"] = (sm) => { return sm["y3"] + sm["h3"]; };
			theCalculators["y5"] = (sm) => { return sm["y4"] + sm["h2"]; };
			theCalculators["y6"] = (sm) => { return sm["y5"] + sm["h1"]; };
			theCalculators["y2d"] = (sm) => { return sm["y2"] - sm["h5"]; }; // left radar
			theCalculators["y3d"] = (sm) => { return sm["y3"] - sm["h5"]; }; // left radar

			// Positioneringsdjup
			// horisontella mitten
			theCalculators["mx1"] = (sm) => { return sm["x2"] + sm["md"]; };
			theCalculators["mx2"] = (sm) => { return (sm["x2"] + sm["x3"]) / 2.0; };
			theCalculators["mx3"] = (sm) => { return sm["x3"] - sm["md"]; };

			// vertikala mitten
			theCalculators["my1"] = (sm) => { return sm["y5"] + sm["md"];  };
			// The markers sit inside the h1 band from y5 to y6: my1 2.55, my2 3.5 and my3 4.45 at
			// the defaults, while mx1, mx2 and mx3 come to 1.05, 1.1 and 1.15.
			theCalculators["my2"] = (sm) => { return (sm["y5"] + sm["y6"]) / 2.0; };
			theCalculators["my3"] = (sm) => { return sm["y6"] - sm["md"]; };

			individualValidators["w1 >= 0.01"] = (SGSizeManager sm) => { return sm["w1"] >= 0.01; };
			individualValidators["w2 >= 0.01"] = (SGSizeManager sm) => { return sm["w2"] >= 0.01; };
			individualValidators["w3 >= 0.01"] = (SGSizeManager sm) => { return sm["w3"] >= 0.01; };
			individualValidators["w4 >= 0.01"] = (SGSizeManager sm) => { return sm["w4"] >= 0.01; };
			// w5 is the only size allowed to be zero. Because h4 must be at least 0.01, atan2 in
			// dl then returns 0 instead of an undefined angle.
			individualValidators["w5 >= 0.0"] = (SGSizeManager sm) => { return sm["w5"] >= 0; };
			individualValidators["h1 >= 0.01"] = (SGSizeManager sm) => { return sm["h1"] >= 0.01; };
			individualValidators["h2 >= 0.01"] = (SGSizeManager sm) => { return sm["h2"] >= 0.01; };
			individualValidators["h3 >= 0.01"] = (SGSizeManager sm) => { return sm["h3"] >= 0.01; };
			individualValidators["h4 >= 0.01"] = (SGSizeManager sm) => { return sm["h4"] >= 0.01; };
			individualValidators["h5 >= 0.01"] = (SGSizeManager sm) => { return sm["h5"] >= 0.01; };
			individualValidators["md >= 0.01"] = (SGSizeManager sm) => { return sm["md"] >= 0.01; };
		}

	}
}

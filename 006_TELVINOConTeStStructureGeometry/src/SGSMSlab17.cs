/*
 * Defines a slab cross-section with three widths in a row, two inset widths inside the middle one,
 * three heights and an md size. Delegates chain the x and y points up from zero and measure the
 * inset points inward from the ends of the middle width. Marker points sit md inside an edge or
 * halfway between two points. Validators check a lower limit for each size plus two collective
 * rules that keep the inset points in order. The public constructor registers the sizes, installs
 * the delegates and calls ReCalc.
 */
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;



namespace TELVINO.ConTeSt.StructureGeometry
{
	[CanonicalTarget ( "B312B1DF-19FA-409C-B598-1EC28EB946DF", Scope.Canon )]
	public class SGSMSlab17:SGSizeManager
	{

		#region Construction and Initialization        

		/// <summary>
		/// Installs only the delegates, without registering sizes or calling ReCalc as the public
		/// constructor does.
		/// </summary>
		protected SGSMSlab17(CanonicalTargetAttribute ct) : base(ct)
		{
			InitCalVal ();
		}

		//--------------------------------------------------------------------
		public SGSMSlab17():base()
		{
			InitSizes();
			InitCalVal();
			ReCalc();
		}
		//--------------------------------------------------------------------

		private void InitSizes()
		{
			// w1, w2 and w3 chain across x1, x2, x5 and x6. w4 and w5 pass -1 and lie inside w2,
			// one at each end.
			AddSize("w1", "w1", 1.5, true, "x1", "x2", 1);
			AddSize("w2", "w2", 0.2, true, "x2", "x5", 1);
			AddSize("w3", "w3", 1.5, true, "x5", "x6", 1);
			AddSize("w4", "w4", 0.05, true, "x2", "x3", -1);
			AddSize("w5", "w5", 0.05, true, "x4", "x5", -1);

			// h1 and h3 both start at y2; h3 passes -1 where h1 passes 1.
			AddSize("h1", "h1", 0.2, false, "y2", "y4", 1);
			AddSize("h2", "h2", 0.2, false, "y1", "y2", 1);
			AddSize("h3", "h3", 0.07, false, "y2", "y3", -1);

			AddSize("md", Xlator.XI("a207caff-84e8-4122-88af-2022196ab13b","Positioneringsdjup"), 0.05, false, "y1", "y2", 1, SizeDef.TypeEnum.MeasurementSize, false);
		}

		//--------------------------------------------------------------------
		private void InitCalVal()
		{
			#region -------------------------- calculators --------------------

			// With the defaults the outer chain gives x2 = 1.5, x5 = 1.7 and x6 = 3.2.
			theCalculators["x1"] = delegate(SGSizeManager sm){return 0;};
			theCalculators["x2"] = delegate(SGSizeManager sm){return sm["x1"] + sm["w1"];};
			theCalculators["x5"] = delegate(SGSizeManager sm){return sm["x2"] + sm["w2"];};
			theCalculators["x6"] = delegate(SGSizeManager sm){return sm["x5"] + sm["w3"];};

			// x3 is measured in from x2 and x4 back from x5, so the defaults give x3 = 1.55 and x4
			// = 1.65.
			theCalculators["x3"] = delegate(SGSizeManager sm){return sm["x2"] + sm["w4"];};
			theCalculators["x4"] = delegate(SGSizeManager sm){return sm["x5"] - sm["w5"];};

			// The defaults give y2 = 0.2, y3 = 0.27 and y4 = 0.4; both y3 and y4 are measured up
			// from y2.
			theCalculators["y1"] = delegate(SGSizeManager sm){return 0;};
			theCalculators["y2"] = delegate(SGSizeManager sm){return sm["y1"] + sm["h2"];};
			theCalculators["y3"] = delegate(SGSizeManager sm){return sm["y2"] + sm["h3"];};
			theCalculators["y4"] = delegate(SGSizeManager sm){return sm["y2"] + sm["h1"];};

			// With the defaults mx2 = 1.60, mx3 = (1.55 + 1.65) / 2 = 1.6, mx4 = 1.60 and mx5 =
			// 3.2 - 0.05 = 3.15.
			theCalculators["mx1"] = delegate(SGSizeManager sm){return sm["x1"] + sm["md"];};
			theCalculators["mx2"] = delegate(SGSizeManager sm){return sm["x3"] + sm["md"];};
			theCalculators["mx3"] = delegate(SGSizeManager sm){return (sm["x3"] + sm["x4"]) / 2;};
			theCalculators["mx4"] = delegate(SGSizeManager sm){return sm["x4"] - sm["md"];};
			theCalculators["mx5"] = delegate(SGSizeManager sm){return sm["x6"] - sm["md"];};

			// With the defaults my1 = 0.25, my3 = 0.32, my4 = (0.27 + 0.4) / 2 = 0.335 and my5 =
			// 0.35.
			theCalculators["my1"] = delegate(SGSizeManager sm){return sm["y2"] + sm["md"];};
			theCalculators["my2"] = delegate(SGSizeManager sm){return sm["y3"];};
			theCalculators["my3"] = delegate(SGSizeManager sm){return sm["y3"] + sm["md"];};
			theCalculators["my4"] = delegate(SGSizeManager sm){return (sm["y3"] + sm["y4"]) / 2;};
			theCalculators["my5"] = delegate(SGSizeManager sm){return sm["y4"] - sm["md"];};
			#endregion //--------------------------------------------------
			#region -------------------------- validators ---------------------

			individualValidators["w1 >= 0.01"] = delegate(SGSizeManager sm){ return sm["w1"] >= 0.01; };
			individualValidators["w2 >= 0.01"] = delegate(SGSizeManager sm){ return sm["w2"] >= 0.01; };
			individualValidators["w3 >= 0.01"] = delegate(SGSizeManager sm){ return sm["w3"] >= 0.01; };
			individualValidators["w4 >= 0.01"] = delegate(SGSizeManager sm){ return sm["w4"] >= 0.01; };
			individualValidators["w5 >= 0.01"] = delegate(SGSizeManager sm){ return sm["w5"] >= 0.01; };
			individualValidators["h1 >= 0.01"] = delegate(SGSizeManager sm){ return sm["h1"] >= 0.01; };
			individualValidators["h2 >= 0.01"] = delegate(SGSizeManager sm){ return sm["h2"] >= 0.01; };
			individualValidators["h3 >= 0.01"] = delegate(SGSizeManager sm){ return sm["h3"] >= 0.01; };
			individualValidators["md >= 0.01"] = delegate(SGSizeManager sm){ return sm["md"] >= 0.01; };

			// Because x3 = x2 + w4 and x4 = x2 + w2 - w5, w4 + w5 < w2 is exactly the condition x3
			// < x4. Likewise h3 < h1 keeps y3 below y4.
			collectiveValidators["h3 < h1"] = delegate(SGSizeManager sm){ return sm["h3"] < sm["h1"]; };
			collectiveValidators["w4+w5 < w2"] = delegate(SGSizeManager sm){ return sm["w4"] + sm["w5"] < sm["w2"]; };
			#endregion //--------------------------------------------------
		}
		#endregion //-------------------------------------------------------
	}
}

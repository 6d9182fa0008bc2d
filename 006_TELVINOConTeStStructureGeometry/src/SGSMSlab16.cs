/*
 * Defines a slab cross-section with three widths, four heights and an md size, each registered
 * with a default. Delegates chain the x and y points up from zero, place marker points md inside
 * an edge or at a midpoint, and check a lower limit for each size. Two collective rules keep the
 * points inside a size in the right order. The public constructor registers the sizes, installs
 * the delegates and then calls ReCalc.
 */
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;



namespace TELVINO.ConTeSt.StructureGeometry
{
	[CanonicalTarget ( "9AF47E08-52B3-4B6E-96B0-9F6975E3BF33", Scope.Canon )]
	public class SGSMSlab16:SGSizeManager
	{
	#region Construction and Initialization        

		/// <summary>
		/// Installs only the delegates: no sizes are added here and ReCalc is not called.
		/// </summary>
		protected SGSMSlab16(CanonicalTargetAttribute ct) : base(ct)
		{
			InitCalVal ();
		}

		//--------------------------------------------------------------------
		public SGSMSlab16():base()
		{
			InitSizes();
			InitCalVal();
			ReCalc();
		}
		//--------------------------------------------------------------------
		private void InitSizes()
		{
			// w1 spans x1 to x3, but w3 ends at x3 and starts at x2, so x2 lies inside w1 instead
			// of on the main chain.
			AddSize("w1", "w1", 0.2, true, "x1", "x3", 1);
			AddSize("w2", "w2", 1.5, true, "x3", "x4", 1);
			AddSize("w3", "w3", 0.05, true, "x2", "x3", -1);

			AddSize("h1", "h1", 0.2, false, "y3", "y5", 1);
			AddSize("h2", "h2", 0.05, false, "y2", "y3", 1);
			AddSize("h3", "h3", 0.15, false, "y1", "y2", 1);
			// h4 and h1 both start at y3; h4 passes -1 as its last argument where h1 passes 1.
			AddSize("h4", "h4", 0.07, false, "y3", "y4", -1);

			AddSize("md", Xlator.XI("024d0358-ce50-4e39-982a-754fd2446a87","Positioneringsdjup"), 0.05, false, "y1", "y2", 1, SizeDef.TypeEnum.MeasurementSize, false);
		}
		//--------------------------------------------------------------------
		private void InitCalVal()
		{
			theCalculators["x1"] = delegate(SGSizeManager sm){return 0;};
			// x3 is computed from x1 and w1, and x2 is measured back from x3. The defaults give x3
			// = 0.2, x4 = 1.7 and x2 = 0.2 - 0.05 = 0.15.
			theCalculators["x3"] = delegate(SGSizeManager sm){return sm["x1"] + sm["w1"];};
			theCalculators["x4"] = delegate(SGSizeManager sm){return sm["x3"] + sm["w2"];};
			theCalculators["x2"] = delegate(SGSizeManager sm){return sm["x3"] - sm["w3"];};

			theCalculators["y1"] = delegate(SGSizeManager sm){return 0;};
			// The defaults give y2 = 0.15 and y3 = 0.2. Both y5 = 0.4 and y4 = 0.27 are measured
			// up from y3.
			theCalculators["y2"] = delegate(SGSizeManager sm){return sm["y1"] + sm["h3"];};
			theCalculators["y3"] = delegate(SGSizeManager sm){return sm["y2"] + sm["h2"];};
			theCalculators["y5"] = delegate(SGSizeManager sm){return sm["y3"] + sm["h1"];};
			theCalculators["y4"] = delegate(SGSizeManager sm){return sm["y3"] + sm["h4"];};

			// With the defaults mx2 = 0.15 - 0.05 = 0.10, my2 = 0.27 + 0.05 = 0.32 and my3 = (0.27
			// + 0.4) / 2 = 0.335.
			theCalculators["mx1"] = delegate(SGSizeManager sm){return sm["x1"] + sm["md"];};
			theCalculators["mx2"] = delegate(SGSizeManager sm){return sm["x2"] - sm["md"];};
			theCalculators["mx3"] = delegate(SGSizeManager sm){return sm["x3"];};
			theCalculators["mx4"] = delegate(SGSizeManager sm){return sm["x4"] - sm["md"];};

			theCalculators["my1"] = delegate(SGSizeManager sm){return sm["y3"] + sm["md"];};
			theCalculators["my2"] = delegate(SGSizeManager sm){return sm["y4"] + sm["md"];};
			theCalculators["my3"] = delegate(SGSizeManager sm){return (sm["y4"] + sm["y5"]) / 2;};
			theCalculators["my4"] = delegate(SGSizeManager sm){return sm["y5"] - sm["md"];};

			individualValidators["w1 >= 0.01"] = delegate(SGSizeManager sm){ return sm["w1"] >= 0.01; };
			individualValidators["w2 >= 0.01"] = delegate(SGSizeManager sm){ return sm["w2"] >= 0.01; };
			individualValidators["w3 >= 0.01"] = delegate(SGSizeManager sm){ return sm["w3"] >= 0.01; };
			individualValidators["h1 >= 0.01"] = delegate(SGSizeManager sm){ return sm["h1"] >= 0.01; };
			individualValidators["h2 >= 0.01"] = delegate(SGSizeManager sm){ return sm["h2"] >= 0.01; };
			individualValidators["h3 >= 0.01"] = delegate(SGSizeManager sm){ return sm["h3"] >= 0.01; };
			individualValidators["h4 >= 0.01"] = delegate(SGSizeManager sm){ return sm["h4"] >= 0.01; };
			individualValidators["md >= 0.01"] = delegate(SGSizeManager sm){ return sm["md"] >= 0.01; };

			// Since y4 = y3 + h4 and y5 = y3 + h1, h4 < h1 keeps y4 below y5. Likewise w3 < w1
			// keeps x2 = x1 + w1 - w3 above x1.
			collectiveValidators["h4 < h1"] = delegate(SGSizeManager sm){ return sm["h4"] < sm["h1"]; };
			collectiveValidators["w3 < w1"] = delegate(SGSizeManager sm){ return sm["w3"] < sm["w1"]; };
		}
		#endregion //-------------------------------------------------------
	}
}

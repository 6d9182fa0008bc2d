/*
 * Defines a plain slab cross-section of three widths in a row, two stacked heights and an md size.
 * Delegates chain the x and y points up from zero and place marker points md inside a point or at
 * a midpoint. Validators check a lower limit for each size. The public constructor registers the
 * sizes, installs the delegates and calls ReCalc.
 */
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;



namespace TELVINO.ConTeSt.StructureGeometry
{
	[CanonicalTarget ( "EB990F11-53D8-4346-8CFB-FEAB432217D1", Scope.Canon ) ]
	public class SGSMSlab18:SGSizeManager
	{

		#region Construction and Initialization        

		/// <summary>
		/// Installs only the delegates; this constructor neither registers sizes nor calls ReCalc.
		/// </summary>
		protected SGSMSlab18(CanonicalTargetAttribute ct) : base(ct)
		{
			InitCalVal ();
		}

		//--------------------------------------------------------------------
		public SGSMSlab18():base()
		{
			InitSizes();
			InitCalVal();
			ReCalc();
		}
		//--------------------------------------------------------------------
		private void InitSizes()
		{
			// All three widths pass -1 as their last argument, while the heights and md pass 1.
			AddSize("w1", "w1", 1.5, true, "x1", "x2", -1);
			AddSize("w2", "w2", 0.2, true, "x2", "x3", -1);
			AddSize("w3", "w3", 1.5, true, "x3", "x4", -1);

			AddSize("h1", "h1", 0.2, false, "y2", "y3", 1);
			AddSize("h2", "h2", 0.2, false, "y1", "y2", 1);
			AddSize("md", Xlator.XI("825e5abd-0e6c-4764-837e-7f3cb0345b89","Positioneringsdjup"), 0.05, false, "y1", "y2", 1, SizeDef.TypeEnum.MeasurementSize, false);
		}
		//--------------------------------------------------------------------
		private void InitCalVal()
		{
			// With the defaults the points are x2 = 1.5, x3 = 1.7 and x4 = 3.2 across, and y2 =
			// 0.2 and y3 = 0.4 up.
			theCalculators["x1"] = delegate(SGSizeManager sm){return 0;};
			theCalculators["x2"] = delegate(SGSizeManager sm){return sm["x1"] + sm["w1"];};
			theCalculators["x3"] = delegate(SGSizeManager sm){return sm["x2"] + sm["w2"];};
			theCalculators["x4"] = delegate(SGSizeManager sm){return sm["x3"] + sm["w3"];};

			theCalculators["y1"] = delegate(SGSizeManager sm){return 0;};
			theCalculators["y2"] = delegate(SGSizeManager sm){return sm["y1"] + sm["h2"];};
			theCalculators["y3"] = delegate(SGSizeManager sm){return sm["y2"] + sm["h1"];};

			// With the defaults mx2 = 1.55, mx3 = (1.5 + 1.7) / 2 = 1.6 and mx4 = 1.65, so the
			// three middle markers are evenly spaced across w2.
			theCalculators["mx1"] = delegate(SGSizeManager sm){return sm["x1"] + sm["md"];};
			theCalculators["mx2"] = delegate(SGSizeManager sm){return sm["x2"] + sm["md"];};
			theCalculators["mx3"] = delegate(SGSizeManager sm){return (sm["x2"] + sm["x3"]) / 2;};
			theCalculators["mx4"] = delegate(SGSizeManager sm){return sm["x3"] - sm["md"];};
			theCalculators["mx5"] = delegate(SGSizeManager sm){return sm["x4"] - sm["md"];};

			// With the defaults my1 = 0.25, my2 = (0.2 + 0.4) / 2 = 0.3 and my3 = 0.35.
			theCalculators["my1"] = delegate(SGSizeManager sm){return sm["y2"] + sm["md"];};
			theCalculators["my2"] = delegate(SGSizeManager sm){return (sm["y2"] + sm["y3"]) / 2;};
			theCalculators["my3"] = delegate(SGSizeManager sm){return sm["y3"] - sm["md"];};

			// Only lower bounds are set here. This class adds no collective rule, because no point
			// is measured back from another.
			individualValidators["w1 >= 0.01"] = delegate(SGSizeManager sm){ return sm["w1"] >= 0.01; };
			individualValidators["w2 >= 0.01"] = delegate(SGSizeManager sm){ return sm["w2"] >= 0.01; };
			individualValidators["w3 >= 0.01"] = delegate(SGSizeManager sm){ return sm["w3"] >= 0.01; };
			individualValidators["h1 >= 0.01"] = delegate(SGSizeManager sm){ return sm["h1"] >= 0.01; };
			individualValidators["h2 >= 0.01"] = delegate(SGSizeManager sm){ return sm["h2"] >= 0.01; };
			individualValidators["md >= 0.01"] = delegate(SGSizeManager sm){ return sm["md"] >= 0.01; };
		}
		#endregion //-------------------------------------------------------
	}
}

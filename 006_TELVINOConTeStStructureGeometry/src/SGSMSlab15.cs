/*
 * Defines one slab cross-section: seven widths, four heights and an md size are registered with
 * defaults, and delegates turn them into x and y point positions. Each point delegate reads the
 * point before it plus one size, starting from zero, so the points form chains. Marker points sit
 * md inside an outer edge or halfway between two points. Validator delegates set a lower limit for
 * each size. The public constructor registers the sizes, then installs the delegates, then calls
 * ReCalc.
 */
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;



namespace TELVINO.ConTeSt.StructureGeometry
{
	#region class SGSMSlab15
	[CanonicalTargetAttribute ( "BE7EC534-15D9-4CE4-8F9B-5B77DF30FE36", Scope.Canon )]
	public class SGSMSlab15 : SGSizeManager
	{
	#region Construction and Initialization        

		/// <summary>
		/// Installs only the delegates: unlike the public constructor, this one neither registers
		/// sizes nor calls ReCalc.
		/// </summary>
		protected SGSMSlab15(CanonicalTargetAttribute ct) : base(ct)
		{
			InitCalVal ();
		}

		//--------------------------------------------------------------------
		public SGSMSlab15():base()
		{
			// Sizes are added first and the delegates that read them second, and ReCalc is called
			// only once both are in place.
			InitSizes();
			InitCalVal();
			ReCalc();
		}
		//--------------------------------------------------------------------
		private void InitSizes()
		{
			// Width sizes pass true and span two x points, while the height sizes below pass false
			// and span two y points; the last argument is 1 or -1 for each size.
			AddSize("w1", "w1", 1, true, "x1", "x2", 1);
			AddSize("w2", "w2", 0.05, true, "x2", "x3", -1);
			AddSize("w3", "w3", 0.05, true, "x3", "x4", 1);
			AddSize("w4", "w4", 0.2, true, "x5", "x6", -1);
			AddSize("w5", "w5", 0.05, true, "x7", "x8", 1);
			AddSize("w6", "w6", 0.05, true, "x8", "x9", -1);
			AddSize("w7", "w7", 1, true, "x9", "x10", 1);

			AddSize("h1", "h1", 0.05, false, "y5", "y6", 1);
			AddSize("h2", "h2", 0.08, false, "y3", "y5", 1);
			AddSize("h3", "h3", 0.07, false, "y2", "y3", 1);
			AddSize("h4", "h4", 0.01, false, "y1", "y2", 1);

			// md uses the longer overload with type MeasurementSize and a label from Xlator.XI,
			// and it spans y1 to y2, the same span as h4.
			AddSize("md", Xlator.XI("8010d6c8-244f-4000-9914-3642e11f1013","Positioneringsdjup"), 0.05, false, "y1", "y2", 1, SizeDef.TypeEnum.MeasurementSize, false);
		}
		//--------------------------------------------------------------------
		private void InitCalVal()
		{
			#region -------------------------- calculators --------------------

			// With the defaults the chain gives x2 = 1, x3 = 1.05, x4 = 1.10, x6 = 1.31 and x10 =
			// 2.42. Each delegate reads its predecessor, so inserting a point means rewiring the
			// delegate after it.
			theCalculators["x1"] = delegate(SGSizeManager sm){return 0;};
			theCalculators["x2"] = delegate(SGSizeManager sm){return sm["x1"] + sm["w1"];};
			theCalculators["x3"] = delegate(SGSizeManager sm){return sm["x2"] + sm["w2"];};
			theCalculators["x4"] = delegate(SGSizeManager sm){return sm["x3"] + sm["w3"];};
			theCalculators["x5"] = delegate(SGSizeManager sm){return sm["x4"] + sm["h4"];};
			theCalculators["x6"] = delegate(SGSizeManager sm){return sm["x5"] + sm["w4"];};
			theCalculators["x7"] = delegate(SGSizeManager sm){return sm["x6"] + sm["h4"];};
			theCalculators["x8"] = delegate(SGSizeManager sm){return sm["x7"] + sm["w5"];};
			theCalculators["x9"] = delegate(SGSizeManager sm){return sm["x8"] + sm["w6"];};
			theCalculators["x10"] = delegate(SGSizeManager sm){return sm["x9"] + sm["w7"];};

			// The chain skips y4 and goes straight from y3 to y5, giving y2 = 0.01, y3 = 0.08, y5
			// = 0.16 and y6 = 0.21 with the defaults.
			theCalculators["y1"] = delegate(SGSizeManager sm){return 0;};
			theCalculators["y2"] = delegate(SGSizeManager sm){return sm["y1"] + sm["h4"];};
			theCalculators["y3"] = delegate(SGSizeManager sm){return sm["y2"] + sm["h3"];};
			theCalculators["y5"] = delegate(SGSizeManager sm){return sm["y3"] + sm["h2"];};
			theCalculators["y6"] = delegate(SGSizeManager sm){return sm["y5"] + sm["h1"];};

			// y4 is measured down from y5 rather than up along the chain, which gives 0.16 - 0.01
			// = 0.15 with the defaults.
			theCalculators["y4"] = delegate(SGSizeManager sm){return sm["y5"] - sm["h4"];};

			// Markers lie either md inside an outer edge (mx1 = 0.05, mx5 = 2.42 - 0.05 = 2.37) or
			// at a segment midpoint (mx2 = (1.05 + 1.10) / 2 = 1.075).
			theCalculators["mx1"] = delegate(SGSizeManager sm){return sm["x1"] + sm["md"];};
			theCalculators["mx2"] = delegate(SGSizeManager sm){return (sm["x3"] + sm["x4"]) / 2;};
			theCalculators["mx3"] = delegate(SGSizeManager sm){return (sm["x5"] + sm["x6"]) / 2;};
			theCalculators["mx4"] = delegate(SGSizeManager sm){return (sm["x7"] + sm["x8"]) / 2;};
			theCalculators["mx5"] = delegate(SGSizeManager sm){return sm["x10"] - sm["md"];};

			// With the defaults my1 = 0.01 + 0.05 = 0.06, my4 = 0.21 - 0.05 = 0.16 and myy2 =
			// (0.08 + 0.21) / 2 = 0.145.
			theCalculators["my1"] = delegate(SGSizeManager sm){return sm["y2"] + sm["md"];};
			theCalculators["my2"] = delegate(SGSizeManager sm){return sm["y3"];};
			theCalculators["my3"] = delegate(SGSizeManager sm){return sm["y5"];};
			theCalculators["my4"] = delegate(SGSizeManager sm){return sm["y6"] - sm["md"];};
			theCalculators["myy1"] = delegate(SGSizeManager sm){return sm["y3"] + sm["md"];};
			theCalculators["myy2"] = delegate(SGSizeManager sm){return (sm["y3"] + sm["y6"]) / 2;};
			theCalculators["myy3"] = delegate(SGSizeManager sm){return sm["y6"] - sm["md"];};
			#endregion //--------------------------------------------------
			#region -------------------------- validators ---------------------

			// Keys are readable rule texts, and each delegate returns true when its size passes.
			// This class gives every size only a lower bound and adds no collective rule that
			// relates sizes to one another.
			individualValidators["w1 >= 0.01"] = delegate(SGSizeManager sm){ return sm["w1"] >= 0.01; };
			individualValidators["w2 >= 0.01"] = delegate(SGSizeManager sm){ return sm["w2"] >= 0.01; };
			individualValidators["w3 >= 0.01"] = delegate(SGSizeManager sm){ return sm["w3"] >= 0.01; };
			individualValidators["w4 >= 0.01"] = delegate(SGSizeManager sm){ return sm["w4"] >= 0.01; };
			individualValidators["w5 >= 0.01"] = delegate(SGSizeManager sm){ return sm["w5"] >= 0.01; };
			individualValidators["w6 >= 0.01"] = delegate(SGSizeManager sm){ return sm["w6"] >= 0.01; };
			individualValidators["w7 >= 0.01"] = delegate(SGSizeManager sm){ return sm["w7"] >= 0.01; };
			individualValidators["h1 >= 0.01"] = delegate(SGSizeManager sm){ return sm["h1"] >= 0.01; };
			individualValidators["h2 >= 0.01"] = delegate(SGSizeManager sm){ return sm["h2"] >= 0.01; };
			individualValidators["h3 >= 0.01"] = delegate(SGSizeManager sm){ return sm["h3"] >= 0.01; };
			// h4 alone may go down to 0.001, ten times lower than the limit for the other sizes.
			individualValidators["h4 >= 0.001"] = delegate(SGSizeManager sm){ return sm["h4"] >= 0.001; };
			individualValidators["md >= 0.01"] = delegate(SGSizeManager sm){ return sm["md"] >= 0.01; };
			#endregion //--------------------------------------------------
		}
		#endregion //-------------------------------------------------------
	}
	#endregion //===========================================================
}

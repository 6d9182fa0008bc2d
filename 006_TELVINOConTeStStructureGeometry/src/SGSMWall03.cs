/*
 * Derives x and y positions for a wall section from six widths, three heights and a measurement
 * size md. Each of these sizes must be at least 0.01. Two x chains both start at x1 = 0: w1, w2
 * and w3 give x5, x6 and x7, while w4, w5 and w6 give x2, x3 and x4. The heights stack h3, h2 and
 * h1 from y1 = 0 up to y4. The public constructor registers sizes, then delegates, then calls
 * ReCalc; the protected constructor registers only the delegates.
 */
namespace TELVINO.ConTeSt.StructureGeometry
{
	[global::TELVINO.ConTeSt.Serialization.CanonicalTargetAttribute ("4ADB0E2E-3C6F-425F-8A05-0B3E4E529B2D", global::TELVINO.ConTeSt.Serialization.Scope.Local)]
	public class SGSMWall03: global::TELVINO.ConTeSt.StructureGeometry.SGSizeManager
	{
		protected SGSMWall03 (global::TELVINO.ConTeSt.Serialization.CanonicalTargetAttribute ct) :
			base (ct)
		{
			InitCalVal ();
		}

		public SGSMWall03 ()
		{
			InitSizes ();
			InitCalVal ();
			ReCalc ();
		}

		void InitSizes ()
		{
			// w1 to w3 pass 1 as the seventh argument and span x5–x7, while w4 to w6 pass -1 and
			// span x2–x4. The two chains share only x1.
			AddSize ("w1", "w1", 1, true, "x1", "x5", 1, SGSizeManager.SizeDef.TypeEnum.StructureSize, true, false);
			AddSize ("w2", "w2", 0.2, true, "x5", "x6", 1, SGSizeManager.SizeDef.TypeEnum.StructureSize, true, false);
			AddSize ("w3", "w3", 1, true, "x6", "x7", 1, SGSizeManager.SizeDef.TypeEnum.StructureSize, true, false);
			AddSize ("w4", "w4", 1, true, "x1", "x2", -1, SGSizeManager.SizeDef.TypeEnum.StructureSize, true, false);
			AddSize ("w5", "w5", 0.2, true, "x2", "x3", -1, SGSizeManager.SizeDef.TypeEnum.StructureSize, true, false);
			AddSize ("w6", "w6", 1, true, "x3", "x4", -1, SGSizeManager.SizeDef.TypeEnum.StructureSize, true, false);
			// Heights are listed from the highest pair down: h1 spans y3 to y4, and h3 spans y1 to
			// y2, matching the y calculators below.
			AddSize ("h1", "h1", 2, false, "y3", "y4", 1, SGSizeManager.SizeDef.TypeEnum.StructureSize, true, false);
			AddSize ("h2", "h2", 0.2, false, "y2", "y3", 1, SGSizeManager.SizeDef.TypeEnum.StructureSize, true, false);
			AddSize ("h3", "h3", 1.5, false, "y1", "y2", 1, SGSizeManager.SizeDef.TypeEnum.StructureSize, true, false);
			AddSize ("md", MiscNoSer.Xlator.XI ("60996173-0b3e-44d1-bedf-0de51c1eff30", "Positioneringsdjup"), 0.05, false, "y1", "y2", 1, SGSizeManager.SizeDef.TypeEnum.MeasurementSize, false, false);
		}

		void InitCalVal ()
		{
			theCalculators["x1"] = delegate (SGSizeManager sm) {
				return 0.0;
			}
			;
			theCalculators["x2"] = delegate (SGSizeManager sm) {
				return sm["x1"] + sm["w4"];
			}
			;
			theCalculators["x3"] = delegate (SGSizeManager sm) {
				return sm["x2"] + sm["w5"];
			}
			;
			theCalculators["x4"] = delegate (SGSizeManager sm) {
				return sm["x3"] + sm["w6"];
			}
			;
			// x5 restarts from x1 rather than x4, so the w1 chain ignores w4 to w6. With w1 = 1,
			// w2 = 0.2 and w3 = 1 it gives x5 1, x6 1.2 and x7 2.2.
			theCalculators["x5"] = delegate (SGSizeManager sm) {
				return sm["x1"] + sm["w1"];
			}
			;
			theCalculators["x6"] = delegate (SGSizeManager sm) {
				return sm["x5"] + sm["w2"];
			}
			;
			theCalculators["x7"] = delegate (SGSizeManager sm) {
				return sm["x6"] + sm["w3"];
			}
			;
			theCalculators["y1"] = delegate (SGSizeManager sm) {
				return 0.0;
			}
			;
			theCalculators["y2"] = delegate (SGSizeManager sm) {
				return sm["y1"] + sm["h3"];
			}
			;
			theCalculators["y3"] = delegate (SGSizeManager sm) {
				return sm["y2"] + sm["h2"];
			}
			;
			// With h3 1.5, h2 0.2 and h1 2 the stack gives y2 1.5, y3 1.7 and y4 3.7.
			theCalculators["y4"] = delegate (SGSizeManager sm) {
				return sm["y3"] + sm["h1"];
			}
			;
			// mx values lie across the w2 span (x5 to x6) and my values across the h1 span (y3 to
			// y4), each as start plus md, midpoint, and end minus md. With x5 1, x6 1.2 and md
			// 0.05 that is 1.05, 1.1 and 1.15.
			theCalculators["mx1"] = delegate (SGSizeManager sm) {
				return sm["x5"] + sm["md"];
			}
			;
			theCalculators["mx2"] = delegate (SGSizeManager sm) {
				return (sm["x5"] + sm["x6"]) / 2.0;
			}
			;
			theCalculators["mx3"] = delegate (SGSizeManager sm) {
				return sm["x6"] - sm["md"];
			}
			;
			theCalculators["my1"] = delegate (SGSizeManager sm) {
				return sm["y3"] + sm["md"];
			}
			;
			theCalculators["my2"] = delegate (SGSizeManager sm) {
				return (sm["y3"] + sm["y4"]) / 2.0;
			}
			;
			theCalculators["my3"] = delegate (SGSizeManager sm) {
				return sm["y4"] - sm["md"];
			}
			;
			// Each validator key is the text of its own test.
			individualValidators["w1 >= 0.01"] = delegate (SGSizeManager sm) {
				return (sm["w1"] >= 0.01);
			};
			individualValidators["w2 >= 0.01"] = delegate (SGSizeManager sm) {
				return (sm["w2"] >= 0.01);
			};
			individualValidators["w3 >= 0.01"] = delegate (SGSizeManager sm) {
				return (sm["w3"] >= 0.01);
			};
			individualValidators["w4 >= 0.01"] = delegate (SGSizeManager sm) {
				return (sm["w4"] >= 0.01);
			};
			individualValidators["w5 >= 0.01"] = delegate (SGSizeManager sm) {
				return (sm["w5"] >= 0.01);
			};
			individualValidators["w6 >= 0.01"] = delegate (SGSizeManager sm) {
				return (sm["w6"] >= 0.01);
			};
			individualValidators["h1 >= 0.01"] = delegate (SGSizeManager sm) {
				return (sm["h1"] >= 0.01);
			};
			individualValidators["h2 >= 0.01"] = delegate (SGSizeManager sm) {
				return (sm["h2"] >= 0.01);
			};
			individualValidators["h3 >= 0.01"] = delegate (SGSizeManager sm) {
				return (sm["h3"] >= 0.01);
			};
			individualValidators["md >= 0.01"] = delegate (SGSizeManager sm) {
				return (sm["md"] >= 0.01);
			};
		}
	}
}

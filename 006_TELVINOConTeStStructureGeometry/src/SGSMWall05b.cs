/*
 * Derives x and y positions for a wall section from seven widths, three heights and md. w1–w3
 * chain x2–x4 from x1 = 0, and w4–w7 chain x5–x8 from the same x1. The heights h3, h2 and h1 stack
 * y3–y5 on a y2 fixed at 2.0 above y1. The public constructor registers sizes, then delegates,
 * then calls ReCalc; the protected constructor registers only the delegates. w5, w7 and h3 may be
 * zero alone, but collective validators reject h3 at zero together with w5 or w7 at zero.
 */
namespace TELVINO.ConTeSt.StructureGeometry
{
	[global::TELVINO.ConTeSt.Serialization.CanonicalTargetAttribute ("96EBCBDB-9AAB-4D78-A456-A9618CA3D192", global::TELVINO.ConTeSt.Serialization.Scope.Local)]
	public class SGSMWall05b: global::TELVINO.ConTeSt.StructureGeometry.SGSizeManager
	{
		protected SGSMWall05b (global::TELVINO.ConTeSt.Serialization.CanonicalTargetAttribute ct) :
			base (ct)
		{
			InitCalVal ();
		}

		public SGSMWall05b ()
		{
			InitSizes ();
			InitCalVal ();
			ReCalc ();
		}

		void InitSizes ()
		{
			AddSize ("w1", "w1", 1.5, true, "x1", "x2", 1, SGSizeManager.SizeDef.TypeEnum.StructureSize, true, false);
			AddSize ("w2", "w2", 0.2, true, "x2", "x3", 1, SGSizeManager.SizeDef.TypeEnum.StructureSize, true, false);
			AddSize ("w3", "w3", 1.5, true, "x3", "x4", 1, SGSizeManager.SizeDef.TypeEnum.StructureSize, true, false);
			// w4 starts again at x1, so the -1 chain x5–x8 does not depend on w1–w3. With w4 1.3
			// and w5–w7 each 0.2, x5–x8 are 1.3, 1.5, 1.7 and 1.9.
			AddSize ("w4", "w4", 1.3, true, "x1", "x5", -1, SGSizeManager.SizeDef.TypeEnum.StructureSize, true, false);
			AddSize ("w5", "w5", 0.2, true, "x5", "x6", -1, SGSizeManager.SizeDef.TypeEnum.StructureSize, true, false);
			AddSize ("w6", "w6", 0.2, true, "x6", "x7", -1, SGSizeManager.SizeDef.TypeEnum.StructureSize, true, false);
			AddSize ("w7", "w7", 0.2, true, "x7", "x8", -1, SGSizeManager.SizeDef.TypeEnum.StructureSize, true, false);
			AddSize ("h1", "h1", 2, false, "y4", "y5", 1, SGSizeManager.SizeDef.TypeEnum.StructureSize, true, false);
			AddSize ("h2", "h2", 0.2, false, "y3", "y4", 1, SGSizeManager.SizeDef.TypeEnum.StructureSize, true, false);
			AddSize ("h3", "h3", 0.2, false, "y2", "y3", 1, SGSizeManager.SizeDef.TypeEnum.StructureSize, true, false);
			AddSize ("md", MiscNoSer.Xlator.XI ("737ffbfd-c87d-43dc-851e-2f4a2cb867ac", "Positioneringsdjup"), 0.05, false, "y1", "y2", 1, SGSizeManager.SizeDef.TypeEnum.MeasurementSize, false, false);
		}

		void InitCalVal ()
		{
			theCalculators["x1"] = delegate (SGSizeManager sm) {
				return 0.0;
			}
			;
			theCalculators["x2"] = delegate (SGSizeManager sm) {
				return sm["x1"] + sm["w1"];
			}
			;
			theCalculators["x3"] = delegate (SGSizeManager sm) {
				return sm["x2"] + sm["w2"];
			}
			;
			theCalculators["x4"] = delegate (SGSizeManager sm) {
				return sm["x3"] + sm["w3"];
			}
			;
			theCalculators["x5"] = delegate (SGSizeManager sm) {
				return sm["x1"] + sm["w4"];
			}
			;
			theCalculators["x6"] = delegate (SGSizeManager sm) {
				return sm["x5"] + sm["w5"];
			}
			;
			theCalculators["x7"] = delegate (SGSizeManager sm) {
				return sm["x6"] + sm["w6"];
			}
			;
			theCalculators["x8"] = delegate (SGSizeManager sm) {
				return sm["x7"] + sm["w7"];
			}
			;
			theCalculators["y1"] = delegate (SGSizeManager sm) {
				return 0.0;
			}
			;
			// y2 reads no size. With h3 0.2, h2 0.2 and h1 2 the levels are y3 2.2, y4 2.4 and y5
			// 4.4.
			theCalculators["y2"] = delegate (SGSizeManager sm) {
				return sm["y1"] + 2.0;
			}
			;
			theCalculators["y3"] = delegate (SGSizeManager sm) {
				return sm["y2"] + sm["h3"];
			}
			;
			theCalculators["y4"] = delegate (SGSizeManager sm) {
				return sm["y3"] + sm["h2"];
			}
			;
			theCalculators["y5"] = delegate (SGSizeManager sm) {
				return sm["y4"] + sm["h1"];
			}
			;
			// mx values span x2 to x3 and my values span y4 to y5, each as start plus md,
			// midpoint, and end minus md. With x2 1.5, x3 1.7 and md 0.05 that is 1.55, 1.6 and
			// 1.65.
			theCalculators["mx1"] = delegate (SGSizeManager sm) {
				return sm["x2"] + sm["md"];
			}
			;
			theCalculators["mx2"] = delegate (SGSizeManager sm) {
				return (sm["x2"] + sm["x3"]) / 2.0;
			}
			;
			theCalculators["mx3"] = delegate (SGSizeManager sm) {
				return sm["x3"] - sm["md"];
			}
			;
			theCalculators["my1"] = delegate (SGSizeManager sm) {
				return sm["y4"] + sm["md"];
			}
			;
			theCalculators["my2"] = delegate (SGSizeManager sm) {
				return (sm["y4"] + sm["y5"]) / 2.0;
			}
			;
			theCalculators["my3"] = delegate (SGSizeManager sm) {
				return sm["y5"] - sm["md"];
			}
			;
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
			// Only w5, w7 and h3 may reach zero; every other size needs at least 0.01.
			individualValidators["w5 >= 0.0"] = delegate (SGSizeManager sm) {
				return (sm["w5"] >= 0.0);
			};
			individualValidators["w6 >= 0.01"] = delegate (SGSizeManager sm) {
				return (sm["w6"] >= 0.01);
			};
			individualValidators["w7 >= 0.0"] = delegate (SGSizeManager sm) {
				return (sm["w7"] >= 0.0);
			};
			individualValidators["h1 >= 0.01"] = delegate (SGSizeManager sm) {
				return (sm["h1"] >= 0.01);
			};
			individualValidators["h2 >= 0.01"] = delegate (SGSizeManager sm) {
				return (sm["h2"] >= 0.01);
			};
			individualValidators["h3 >= 0.0"] = delegate (SGSizeManager sm) {
				return (sm["h3"] >= 0.0);
			};
			individualValidators["md >= 0.01"] = delegate (SGSizeManager sm) {
				return (sm["md"] >= 0.01);
			};
			// Combined with the non-negative checks above, this passes unless h3 and w5 are both
			// exactly 0.0. The next check applies the same rule to w7.
			collectiveValidators["h3 och w5 får ej vara 0.0 samtidigt"] = delegate (SGSizeManager sm) {
				return (sm["h3"] > 0.0 || sm["w5"] > 0.0);
			};
			collectiveValidators["h3 och w7 får ej vara 0.0 samtidigt"] = delegate (SGSizeManager sm) {
				return (sm["h3"] > 0.0 || sm["w7"] > 0.0);
			};
		}
	}
}

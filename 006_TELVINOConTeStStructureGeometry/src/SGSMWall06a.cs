/*
 * Derives x and y positions for a wall section. One chain of widths w1–w3 runs from x1 = 0, and
 * heights h3, h2 and h1 stack from a y2 fixed at 2.0 above y1. A point y2d lies h4 below y2. The
 * public constructor registers sizes, then delegates, then calls ReCalc; the protected constructor
 * registers only the delegates. Each size must be at least 0.01, and no check compares sizes with
 * one another.
 */
namespace TELVINO.ConTeSt.StructureGeometry
{
	[global::TELVINO.ConTeSt.Serialization.CanonicalTargetAttribute ("8C0810A8-F185-459F-B769-928B7DC33E66", global::TELVINO.ConTeSt.Serialization.Scope.Local)]
	public class SGSMWall06a: global::TELVINO.ConTeSt.StructureGeometry.SGSizeManager
	{
		protected SGSMWall06a (global::TELVINO.ConTeSt.Serialization.CanonicalTargetAttribute ct) :
			base (ct)
		{
			InitCalVal ();
		}

		public SGSMWall06a ()
		{
			InitSizes ();
			InitCalVal ();
			ReCalc ();
		}

		void InitSizes ()
		{
			AddSize ("w1", "w1", 1, true, "x1", "x2", 1, SGSizeManager.SizeDef.TypeEnum.StructureSize, true, false);
			AddSize ("w2", "w2", 0.2, true, "x2", "x3", 1, SGSizeManager.SizeDef.TypeEnum.StructureSize, true, false);
			AddSize ("w3", "w3", 1, true, "x3", "x4", 1, SGSizeManager.SizeDef.TypeEnum.StructureSize, true, false);
			AddSize ("h1", "h1", 2, false, "y4", "y5", 1, SGSizeManager.SizeDef.TypeEnum.StructureSize, true, false);
			AddSize ("h2", "h2", 0.05, false, "y3", "y4", 1, SGSizeManager.SizeDef.TypeEnum.StructureSize, true, false);
			AddSize ("h3", "h3", 0.25, false, "y2", "y3", 1, SGSizeManager.SizeDef.TypeEnum.StructureSize, true, false);
			// h4 passes -1 and spans from the derived y2d up to y2. y2d is the only calculator
			// that reads h4, so changing h4 moves only y2d.
			AddSize ("h4", "h4", 0.1, false, "y2d", "y2", -1, SGSizeManager.SizeDef.TypeEnum.StructureSize, true, false);
			AddSize ("md", MiscNoSer.Xlator.XI ("997de18b-bc8a-4f1a-9d23-46a4e7dc159e", "Positioneringsdjup"), 0.05, false, "y1", "y2", 1, SGSizeManager.SizeDef.TypeEnum.MeasurementSize, false, false);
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
			theCalculators["y1"] = delegate (SGSizeManager sm) {
				return 0.0;
			}
			;
			// With h3 0.25, h2 0.05 and h1 2: y3 = 2.25, y4 = 2.3 and y5 = 4.3. With h4 0.1, y2d
			// is 1.9.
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
			theCalculators["y2d"] = delegate (SGSizeManager sm) {
				return sm["y2"] - sm["h4"];
			}
			;
			// Measurement values span x2 to x3 and y4 to y5. With x2 1, x3 1.2 and md 0.05,
			// mx1–mx3 are 1.05, 1.1 and 1.15.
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
			individualValidators["h1 >= 0.01"] = delegate (SGSizeManager sm) {
				return (sm["h1"] >= 0.01);
			};
			individualValidators["h2 >= 0.01"] = delegate (SGSizeManager sm) {
				return (sm["h2"] >= 0.01);
			};
			individualValidators["h3 >= 0.01"] = delegate (SGSizeManager sm) {
				return (sm["h3"] >= 0.01);
			};
			individualValidators["h4 >= 0.01"] = delegate (SGSizeManager sm) {
				return (sm["h4"] >= 0.01);
			};
			individualValidators["md >= 0.01"] = delegate (SGSizeManager sm) {
				return (sm["md"] >= 0.01);
			};
		}
	}
}

/*
 * Derives x and y positions for a wall section. Two x chains start at x1 = 0: w1–w3 give x2–x4,
 * and w4–w7 give x5–x8. The heights stack h3, h2 and h1 on a y2 fixed at 2.0 above y1. It also
 * computes offsets dl and dr from h4 and the ratio of w5 or w7 to h3, uses them to move x5–x8 into
 * the d-suffixed positions, and lowers y2 and y3 by h4. w5, w7 and h3 may each be zero, but
 * collective validators reject h3 at zero together with w5 or w7 at zero. The public constructor
 * registers sizes, then delegates, then ReCalc; the protected one registers only the delegates.
 */
namespace TELVINO.ConTeSt.StructureGeometry
{
	[global::TELVINO.ConTeSt.Serialization.CanonicalTargetAttribute ("3FB748AD-FCEC-4D13-A06D-C7CCED5270EA", global::TELVINO.ConTeSt.Serialization.Scope.Local)]
	public class SGSMWall05a: global::TELVINO.ConTeSt.StructureGeometry.SGSizeManager
	{
		protected SGSMWall05a (global::TELVINO.ConTeSt.Serialization.CanonicalTargetAttribute ct) :
			base (ct)
		{
			InitCalVal ();
		}

		public SGSMWall05a ()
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
			AddSize ("w4", "w4", 1.3, true, "x1", "x5", -1, SGSizeManager.SizeDef.TypeEnum.StructureSize, true, false);
			AddSize ("w5", "w5", 0.2, true, "x5", "x6", -1, SGSizeManager.SizeDef.TypeEnum.StructureSize, true, false);
			AddSize ("w6", "w6", 0.2, true, "x6", "x7", -1, SGSizeManager.SizeDef.TypeEnum.StructureSize, true, false);
			AddSize ("w7", "w7", 0.2, true, "x7", "x8", -1, SGSizeManager.SizeDef.TypeEnum.StructureSize, true, false);
			AddSize ("h1", "h1", 2, false, "y4", "y5", 1, SGSizeManager.SizeDef.TypeEnum.StructureSize, true, false);
			AddSize ("h2", "h2", 0.2, false, "y3", "y4", 1, SGSizeManager.SizeDef.TypeEnum.StructureSize, true, false);
			AddSize ("h3", "h3", 0.2, false, "y2", "y3", 1, SGSizeManager.SizeDef.TypeEnum.StructureSize, true, false);
			// h4 is the only height passing -1. It spans from the derived y3d up to y3.
			AddSize ("h4", "h4", 0.1, false, "y3d", "y3", -1, SGSizeManager.SizeDef.TypeEnum.StructureSize, true, false);
			AddSize ("md", MiscNoSer.Xlator.XI ("059c1e07-33ff-4d3b-9aaf-380fb3b04562", "Positioneringsdjup"), 0.05, false, "y1", "y2", 1, SGSizeManager.SizeDef.TypeEnum.MeasurementSize, false, false);
		}

		void InitCalVal ()
		{
			// dl = h4·tan(π/4 − θ/2) with θ = atan2(w5, h3), which equals h4·(secθ − tanθ). w5 = 0
			// gives θ = 0 and dl = h4. h3 = 0 gives θ = π/2 and dl = 0. w5 = h3 = 0.2 with h4 0.1
			// gives dl ≈ 0.1·0.414 ≈ 0.041.
			theCalculators["dl"] = delegate (SGSizeManager sm) {
				return sm["h4"] * System.Math.Tan (System.Math.PI / 4.0 - System.Math.Atan2 (sm["w5"], sm["h3"]) / 2.0);
			}
			;
			// dr uses the same formula with w7, so equal w5 and w7 give equal offsets.
			theCalculators["dr"] = delegate (SGSizeManager sm) {
				return sm["h4"] * System.Math.Tan (System.Math.PI / 4.0 - System.Math.Atan2 (sm["w7"], sm["h3"]) / 2.0);
			}
			;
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
			// x5d and x6d move toward smaller x by dl, while x7d and x8d move toward larger x by
			// dr. With x5 1.3 and dl 0.041, x5d ≈ 1.259.
			theCalculators["x5d"] = delegate (SGSizeManager sm) {
				return sm["x5"] - sm["dl"];
			}
			;
			theCalculators["x6d"] = delegate (SGSizeManager sm) {
				return sm["x6"] - sm["dl"];
			}
			;
			theCalculators["x7d"] = delegate (SGSizeManager sm) {
				return sm["x7"] + sm["dr"];
			}
			;
			theCalculators["x8d"] = delegate (SGSizeManager sm) {
				return sm["x8"] + sm["dr"];
			}
			;
			theCalculators["y1"] = delegate (SGSizeManager sm) {
				return 0.0;
			}
			;
			// y2 is a fixed 2.0 above y1 and reads no size, so the h3–h1 stack always starts
			// there.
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
			// y2d and y3d each sit h4 below their base. With h4 0.1 and h3 0.2, y2d = 1.9 and y3d
			// = 2.1.
			theCalculators["y2d"] = delegate (SGSizeManager sm) {
				return sm["y2"] - sm["h4"];
			}
			;
			theCalculators["y3d"] = delegate (SGSizeManager sm) {
				return sm["y3"] - sm["h4"];
			}
			;
			// Measurement points use the w2 span x2 to x3 and the h1 span y4 to y5: start plus md,
			// midpoint, and end minus md.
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
			// w5, w7 and h3 only need to be non-negative, unlike the 0.01 minimum for the other
			// sizes. Their joint zero cases are caught by the collective checks below.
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
			individualValidators["h4 >= 0.01"] = delegate (SGSizeManager sm) {
				return (sm["h4"] >= 0.01);
			};
			individualValidators["md >= 0.01"] = delegate (SGSizeManager sm) {
				return (sm["md"] >= 0.01);
			};
			// Together with the non-negative checks, this fails only when h3 and w5 are both
			// exactly 0.0. The next check does the same for w7.
			collectiveValidators["h3 och w5 får ej vara 0.0 samtidigt"] = delegate (SGSizeManager sm) {
				return (sm["h3"] > 0.0 || sm["w5"] > 0.0);
			};
			collectiveValidators["h3 och w7 får ej vara 0.0 samtidigt"] = delegate (SGSizeManager sm) {
				return (sm["h3"] > 0.0 || sm["w7"] > 0.0);
			};
		}
	}
}

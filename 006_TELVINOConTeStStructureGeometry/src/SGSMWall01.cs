/*
 * Derives x and y positions from one structure size w1 and one measurement size md, and sets a
 * 0.01 lower bound for each. The public constructor registers the sizes, then the calculators and
 * validators, then calls ReCalc. The protected constructor taking a CanonicalTargetAttribute
 * registers only the delegates. Each calculator reads other values through the sm indexer, so x2
 * and y2 build on x1, y1 and w1.
 */
namespace TELVINO.ConTeSt.StructureGeometry
{
	[global::TELVINO.ConTeSt.Serialization.CanonicalTargetAttribute ("BEBAE52F-DBA0-4072-8810-8A1273048580", global::TELVINO.ConTeSt.Serialization.Scope.Local)]
	public class SGSMWall01: global::TELVINO.ConTeSt.StructureGeometry.SGSizeManager
	{
		protected SGSMWall01 (global::TELVINO.ConTeSt.Serialization.CanonicalTargetAttribute ct) :
			base (ct)
		{
			InitCalVal ();
		}

		public SGSMWall01 ()
		{
			InitSizes ();
			InitCalVal ();
			ReCalc ();
		}

		void InitSizes ()
		{
			AddSize ("w1", "w1", 0.2, true, "x1", "x2", 1, SGSizeManager.SizeDef.TypeEnum.StructureSize, true, false);
			AddSize ("md", MiscNoSer.Xlator.XI ("0d98b573-d15d-4593-84fa-dbcec2956cab", "Positioneringsdjup"), 0.05, false, "y1", "y2", 1, SGSizeManager.SizeDef.TypeEnum.MeasurementSize, false, false);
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
			theCalculators["y1"] = delegate (SGSizeManager sm) {
				return 0.0;
			}
			;
			// y2 rises twice w1 above y1: with w1 = 0.2, x2 = 0.2 and y2 = 0.4.
			theCalculators["y2"] = delegate (SGSizeManager sm) {
				return sm["y1"] + sm["w1"] * 2.0;
			}
			;
			// The mx values are md in from x1, midway, and md in from x2. With w1 0.2 and md 0.05
			// they are 0.05, 0.1 and 0.15.
			theCalculators["mx1"] = delegate (SGSizeManager sm) {
				return sm["x1"] + sm["md"];
			}
			;
			theCalculators["mx2"] = delegate (SGSizeManager sm) {
				return (sm["x1"] + sm["x2"]) / 2.0;
			}
			;
			theCalculators["mx3"] = delegate (SGSizeManager sm) {
				return sm["x2"] - sm["md"];
			}
			;
			theCalculators["my1"] = delegate (SGSizeManager sm) {
				return (sm["y1"] + sm["y2"]) / 2.0;
			}
			;
			individualValidators["w1 >= 0.01"] = delegate (SGSizeManager sm) {
				return (sm["w1"] >= 0.01);
			};
			individualValidators["md >= 0.01"] = delegate (SGSizeManager sm) {
				return (sm["md"] >= 0.01);
			};
		}
	}
}

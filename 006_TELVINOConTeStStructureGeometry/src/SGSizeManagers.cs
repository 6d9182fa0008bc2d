/*
 * Three slab size managers, each a subclass of SGSizeManager, turn named widths (w), heights (h)
 * and a measurement depth md into named coordinates. InitSizes registers the editable sizes, each
 * with a default value and the pair of coordinates it spans. InitCalVal fills theCalculators with
 * lambdas that derive every coordinate from x1 = 0 and y1 = 0 by adding or subtracting sizes. It
 * also registers checks on single sizes and on pairs of sizes. SGSMSlab12a and SGSMSlab11b repeat
 * the SGSMSlab12b layout and add sizes of their own.
 */
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.StructureGeometry {
	/// <summary>
	/// The canonical-target attribute ties this class to its identifier. The same identifier is
	/// passed to the protected constructor below.
	/// </summary>
	[CanonicalTarget("D83B1145-BE04-46DB-995A-6C840B759248", Scope.KKImplementation)]
	public class				SGSMSlab12b				: SGSizeManager {

		/// <summary>
		/// This path only registers calculators and validators; it calls neither InitSizes nor
		/// ReCalc, so no size definitions are added and no coordinates are computed here.
		/// </summary>
		protected					SGSMSlab12b				(CanonicalTargetAttribute ct)
																								: base (ct) {

			InitCalVal				();
		}

		/// <summary>
		/// Sizes are created first because the calculators registered next read them by name
		/// through sm["..."].
		/// </summary>
		public						SGSMSlab12b				() {

			// Create sizes.
			InitSizes				();

			InitCalVal				();
			// Runs last, once every size and every calculator it may evaluate is registered.
			ReCalc					();
		}


		/// <summary>
		/// The fourth argument is true for the widths and false for the heights and md. The fifth
		/// and sixth name the coordinates that each size spans.
		/// </summary>
		private void				InitSizes				() {
			// w1 spans xx1 to xx2, matching the calculator xx2 = xx1 + w1. The same holds for w2
			// to w4 along the xx chain.
			AddSize					("w1", "w1", 0.05, true, "xx1", "xx2",   2, SizeDef.TypeEnum.StructureSize, true, false);
			AddSize					("w2", "w2", 0.1, true, "xx2", "xx3",   2, SizeDef.TypeEnum.StructureSize, true, false);
			AddSize					("w3", "w3", 0.05, true, "xx3", "xx4",   2, SizeDef.TypeEnum.StructureSize, true, false);
			AddSize					("w4", "w4", 1.5, true, "xx4", "xx5",   2, SizeDef.TypeEnum.StructureSize, true, false);
			// w5 is measured backwards from xx4: its calculator is xx4s = xx4 - w5, so with the
			// defaults xx4s = 1.70 - 0.03 = 1.67.
			AddSize					("w5", "w5", 0.03, true, "xx4s", "xx4",   1, SizeDef.TypeEnum.StructureSize, true, false);
			AddSize					("w6", "w6", 1.5, true, "x1", "x2",   -1, SizeDef.TypeEnum.StructureSize, true, false);
			AddSize					("h1", "h1", 0.2, false, "yy5", "yy6",   1, SizeDef.TypeEnum.StructureSize, true, false);
			AddSize					("h2", "h2", 0.5, false, "yy4", "yy5",   1, SizeDef.TypeEnum.StructureSize, true, false);
			AddSize					("h3", "h3", 1.5, false, "yy3", "yy4",   1, SizeDef.TypeEnum.StructureSize, true, false);
			AddSize					("h4", "h4", 0.2, false, "y3", "yy3",   1, SizeDef.TypeEnum.StructureSize, true, false);
			AddSize					("h6", "h6", 0.07, false, "yy5", "yy5s",   -1, SizeDef.TypeEnum.StructureSize, true, false);
			// md is the only MeasurementSize, and the only size whose ninth argument is false. Its
			// label comes from Xlator.XI with an identifier and a fallback text.
			AddSize					("md", Xlator.XI ("dba53519-24b9-412c-b79a-1af6f8a3b4d1", "Positioneringsdjup"), 0.05, false, "y1", "y2",   1, SizeDef.TypeEnum.MeasurementSize, false, false);
		}

		/// <summary>
		/// Each coordinate is a lambda over the manager sm, so values follow any change to the
		/// sizes. Worked with the defaults: x2 = 0 + 1.5 = 1.5, xx1 = 1.5, xx2 = 1.55, xx3 = 1.65,
		/// xx4 = 1.70, xx5 = 3.20 and x4 = 3.20.
		/// </summary>
		private void				InitCalVal				() {

			// x       Must have a calc OR a differential value.
			theCalculators ["x1"]					= sm => 0.0;
			theCalculators ["x2"]					= sm => sm ["x1"] + sm ["w6"];
			theCalculators ["xx1"]					= sm => sm ["x2"];
			theCalculators ["xx2"]					= sm => sm ["xx1"] + sm ["w1"];
			theCalculators ["xx3"]					= sm => sm ["xx2"] + sm ["w2"];
			theCalculators ["xx4"]					= sm => sm ["xx3"] + sm ["w3"];
			theCalculators ["xx5"]					= sm => sm ["xx4"] + sm ["w4"];
			theCalculators ["xx4s"]					= sm => sm ["xx4"] - sm ["w5"];
			theCalculators ["x4"]					= sm => sm ["xx5"];

			// y       Must have a calc OR a differential value.
			theCalculators ["y1"]					= sm => 0.0;
			// y3 sits a fixed 2.0 above y1; it is not tied to any size. The defaults then give yy3
			// = 2.2, yy4 = 3.7, yy5 = 4.2 and yy6 = 4.4.
			theCalculators ["y3"]					= sm => sm ["y1"] + 2.0;
			theCalculators ["yy3"]					= sm => sm ["y3"] + sm ["h4"];
			theCalculators ["yy4"]					= sm => sm ["yy3"] + sm ["h3"];
			theCalculators ["yy5"]					= sm => sm ["yy4"] + sm ["h2"];
			theCalculators ["yy6"]					= sm => sm ["yy5"] + sm ["h1"];
			// yy5s rises above yy5 by h6, giving 4.2 + 0.07 = 4.27. The collective check h6 < h1
			// keeps it below yy6.
			theCalculators ["yy5s"]					= sm => sm ["yy5"] + sm ["h6"];

			// mx
			theCalculators ["mx1"]					= sm => sm ["xx2"] + sm ["md"];
			// Midpoint of the w2 span. With the defaults (1.55 + 1.65) / 2 = 1.60, which equals
			// mx1 = 1.55 + 0.05 and mx3 = 1.65 - 0.05.
			theCalculators ["mx2"]					= sm => (sm ["xx2"] + sm ["xx3"]) / 2.0;
			theCalculators ["mx3"]					= sm => sm ["xx3"] - sm ["md"];
			// Offsets inward from xx4s by md: 1.67 - 0.05 = 1.62. mx6 likewise gives 3.20 - 0.05 =
			// 3.15.
			theCalculators ["mx4"]					= sm => sm ["xx4s"] - sm ["md"];
			theCalculators ["mx5"]					= sm => sm ["xx4"];
			theCalculators ["mx6"]					= sm => sm ["xx5"] - sm ["md"];

			// my       Must have diff val or calc; do last.
			theCalculators ["my1"]					= sm => sm ["yy3"] + sm ["md"];
			theCalculators ["my2"]					= sm => (sm ["yy3"] + sm ["yy4"]) / 2.0;
			theCalculators ["my3"]					= sm => sm ["yy4"] - sm ["md"];
			theCalculators ["my4"]					= sm => sm ["yy4"] + sm ["md"];
			theCalculators ["my5"]					= sm => sm ["yy5"] + sm ["md"];
			theCalculators ["my6"]					= sm => sm ["yy5s"] + sm ["md"];
			// Midpoint between yy5s and yy6: (4.27 + 4.4) / 2 = 4.335, while my8 = 4.4 - 0.05 =
			// 4.35.
			theCalculators ["my7"]					= sm => (sm ["yy5s"] + sm ["yy6"]) / 2.0;
			theCalculators ["my8"]					= sm => sm ["yy6"] - sm ["md"];

			// The key is the readable form of the rule it tests. Each of these gives every
			// editable size, md included, a lower bound of 0.01.
			individualValidators ["w1 >= 0.01"]		= sm => sm ["w1"] >= 0.01;
			individualValidators ["w2 >= 0.01"]		= sm => sm ["w2"] >= 0.01;
			individualValidators ["w3 >= 0.01"]		= sm => sm ["w3"] >= 0.01;
			individualValidators ["w4 >= 0.01"]		= sm => sm ["w4"] >= 0.01;
			individualValidators ["w5 >= 0.01"]		= sm => sm ["w5"] >= 0.01;
			individualValidators ["w6 >= 0.01"]		= sm => sm ["w6"] >= 0.01;
			individualValidators ["h1 >= 0.01"]		= sm => sm ["h1"] >= 0.01;
			individualValidators ["h2 >= 0.01"]		= sm => sm ["h2"] >= 0.01;
			individualValidators ["h3 >= 0.01"]		= sm => sm ["h3"] >= 0.01;
			individualValidators ["h4 >= 0.01"]		= sm => sm ["h4"] >= 0.01;
			individualValidators ["h6 >= 0.01"]		= sm => sm ["h6"] >= 0.01;
			individualValidators ["md >= 0.01"]		= sm => sm ["md"] >= 0.01;

			// Since xx3 = xx4 - w3 and xx4s = xx4 - w5, this holds exactly when xx4s lies to the
			// right of xx3. The defaults pass with 0.03 < 0.05.
			collectiveValidators ["w5 < w3"]		= sm => sm ["w5"] < sm ["w3"];
			// Keeps yy5s = yy5 + h6 below yy6 = yy5 + h1. The defaults pass with 0.07 < 0.2.
			collectiveValidators ["h6 < h1"]		= sm => sm ["h6"] < sm ["h1"];
		}
	}


	/// <summary>
	/// Same layout as SGSMSlab12b plus one height, h7, which hangs below y3.
	/// </summary>
	[CanonicalTarget("92920358-DB41-470E-B34C-FC64456B94B3", Scope.KKImplementation)]
	public class				SGSMSlab12a				: SGSizeManager {

		/// <summary>
		/// As in SGSMSlab12b, this path registers calculators and validators only, without sizes or
		/// ReCalc.
		/// </summary>
		protected					SGSMSlab12a				(CanonicalTargetAttribute ct)
																								: base (ct) {

			InitCalVal				();
		}

		public						SGSMSlab12a				() {

			// Create sizes.
			InitSizes				();

			InitCalVal				();
			ReCalc					();
		}


		private void				InitSizes				() {
			AddSize					("w1", "w1", 0.05, true, "xx1", "xx2",   2, SizeDef.TypeEnum.StructureSize, true, false);
			AddSize					("w2", "w2", 0.1, true, "xx2", "xx3",   2, SizeDef.TypeEnum.StructureSize, true, false);
			AddSize					("w3", "w3", 0.05, true, "xx3", "xx4",   2, SizeDef.TypeEnum.StructureSize, true, false);
			AddSize					("w4", "w4", 1.5, true, "xx4", "xx5",   2, SizeDef.TypeEnum.StructureSize, true, false);
			AddSize					("w5", "w5", 0.03, true, "xx4s", "xx4",   1, SizeDef.TypeEnum.StructureSize, true, false);
			AddSize					("w6", "w6", 1.5, true, "x1", "x2",   -1, SizeDef.TypeEnum.StructureSize, true, false);
			AddSize					("h1", "h1", 0.2, false, "yy5", "yy6",   1, SizeDef.TypeEnum.StructureSize, true, false);
			AddSize					("h2", "h2", 0.5, false, "yy4", "yy5",   1, SizeDef.TypeEnum.StructureSize, true, false);
			AddSize					("h3", "h3", 1.5, false, "yy3", "yy4",   1, SizeDef.TypeEnum.StructureSize, true, false);
			AddSize					("h4", "h4", 0.2, false, "y3", "yy3",   1, SizeDef.TypeEnum.StructureSize, true, false);
			AddSize					("h6", "h6", 0.07, false, "yy5", "yy5s",   -1, SizeDef.TypeEnum.StructureSize, true, false);
			// h7 spans y3d to y3 with a default of 0.1, so y3d = 2.0 - 0.1 = 1.9.
			AddSize					("h7", "h7", 0.1, false, "y3d", "y3",   -1, SizeDef.TypeEnum.StructureSize, true, false);
			AddSize					("md", Xlator.XI ("193b2fa8-95aa-4301-b489-f530dc00afd5", "Positioneringsdjup"), 0.05, false, "y1", "y2",   1, SizeDef.TypeEnum.MeasurementSize, false, false);
		}

		private void				InitCalVal				() {

			// x       Must have a calc OR a differential value.
			theCalculators ["x1"]					= sm => 0.0;
			theCalculators ["x2"]					= sm => sm ["x1"] + sm ["w6"];
			theCalculators ["xx1"]					= sm => sm ["x2"];
			theCalculators ["xx2"]					= sm => sm ["xx1"] + sm ["w1"];
			theCalculators ["xx3"]					= sm => sm ["xx2"] + sm ["w2"];
			theCalculators ["xx4"]					= sm => sm ["xx3"] + sm ["w3"];
			theCalculators ["xx5"]					= sm => sm ["xx4"] + sm ["w4"];
			theCalculators ["xx4s"]					= sm => sm ["xx4"] - sm ["w5"];
			theCalculators ["x4"]					= sm => sm ["xx5"];

			// y       Must have a calc OR a differential value.
			theCalculators ["y1"]					= sm => 0.0;
			theCalculators ["y3"]					= sm => sm ["y1"] + 2.0;
			theCalculators ["yy3"]					= sm => sm ["y3"] + sm ["h4"];
			theCalculators ["yy4"]					= sm => sm ["yy3"] + sm ["h3"];
			theCalculators ["yy5"]					= sm => sm ["yy4"] + sm ["h2"];
			theCalculators ["yy6"]					= sm => sm ["yy5"] + sm ["h1"];
			// The only calculator that goes downward from y3; nothing else in this class reads
			// y3d.
			theCalculators ["y3d"]					= sm => sm ["y3"] - sm ["h7"];
			theCalculators ["yy5s"]					= sm => sm ["yy5"] + sm ["h6"];

			// mx
			theCalculators ["mx1"]					= sm => sm ["xx2"] + sm ["md"];
			theCalculators ["mx2"]					= sm => (sm ["xx2"] + sm ["xx3"]) / 2.0;
			theCalculators ["mx3"]					= sm => sm ["xx3"] - sm ["md"];
			theCalculators ["mx4"]					= sm => sm ["xx4s"] - sm ["md"];
			theCalculators ["mx5"]					= sm => sm ["xx4"];
			theCalculators ["mx6"]					= sm => sm ["xx5"] - sm ["md"];

			// my       Must have diff val or calc; do last.
			theCalculators ["my1"]					= sm => sm ["yy3"] + sm ["md"];
			theCalculators ["my2"]					= sm => (sm ["yy3"] + sm ["yy4"]) / 2.0;
			theCalculators ["my3"]					= sm => sm ["yy4"] - sm ["md"];
			theCalculators ["my4"]					= sm => sm ["yy4"] + sm ["md"];
			theCalculators ["my5"]					= sm => sm ["yy5"] + sm ["md"];
			theCalculators ["my6"]					= sm => sm ["yy5s"] + sm ["md"];
			theCalculators ["my7"]					= sm => (sm ["yy5s"] + sm ["yy6"]) / 2.0;
			theCalculators ["my8"]					= sm => sm ["yy6"] - sm ["md"];

			individualValidators ["w1 >= 0.01"]		= sm => sm ["w1"] >= 0.01;
			individualValidators ["w2 >= 0.01"]		= sm => sm ["w2"] >= 0.01;
			individualValidators ["w3 >= 0.01"]		= sm => sm ["w3"] >= 0.01;
			individualValidators ["w4 >= 0.01"]		= sm => sm ["w4"] >= 0.01;
			individualValidators ["w5 >= 0.01"]		= sm => sm ["w5"] >= 0.01;
			individualValidators ["w6 >= 0.01"]		= sm => sm ["w6"] >= 0.01;
			individualValidators ["h1 >= 0.01"]		= sm => sm ["h1"] >= 0.01;
			individualValidators ["h2 >= 0.01"]		= sm => sm ["h2"] >= 0.01;
			individualValidators ["h3 >= 0.01"]		= sm => sm ["h3"] >= 0.01;
			individualValidators ["h4 >= 0.01"]		= sm => sm ["h4"] >= 0.01;
			individualValidators ["h6 >= 0.01"]		= sm => sm ["h6"] >= 0.01;
			// Gives h7 the same 0.01 lower bound as the other sizes. No collective rule involves
			// it.
			individualValidators ["h7 >= 0.01"]		= sm => sm ["h7"] >= 0.01;
			individualValidators ["md >= 0.01"]		= sm => sm ["md"] >= 0.01;

			collectiveValidators ["w5 < w3"]		= sm => sm ["w5"] < sm ["w3"];
			collectiveValidators ["h6 < h1"]		= sm => sm ["h6"] < sm ["h1"];
		}
	}


	/// <summary>
	/// Same layout as SGSMSlab12b plus w7 and w8, which chain right from x2, and h5, which lifts y3
	/// off a computed y2.
	/// </summary>
	[CanonicalTarget("E22EB433-DC5E-45B1-9884-D8E51BDAB6B1", Scope.KKImplementation)]
	public class				SGSMSlab11b				: SGSizeManager {

		protected					SGSMSlab11b				(CanonicalTargetAttribute ct)
																								: base (ct) {

			InitCalVal				();
		}

		public						SGSMSlab11b				() {

			// Create sizes.
			InitSizes				();

			InitCalVal				();
			ReCalc					();
		}


		private void				InitSizes				() {
			AddSize					("w1", "w1", 0.05, true, "xx1", "xx2",   2, SizeDef.TypeEnum.StructureSize, true, false);
			AddSize					("w2", "w2", 0.1, true, "xx2", "xx3",   2, SizeDef.TypeEnum.StructureSize, true, false);
			AddSize					("w3", "w3", 0.05, true, "xx3", "xx4",   2, SizeDef.TypeEnum.StructureSize, true, false);
			AddSize					("w4", "w4", 1.5, true, "xx4", "xx5",   2, SizeDef.TypeEnum.StructureSize, true, false);
			AddSize					("w5", "w5", 0.03, true, "xx4s", "xx4",   1, SizeDef.TypeEnum.StructureSize, true, false);
			AddSize					("w6", "w6", 1.5, true, "x1", "x2",   -1, SizeDef.TypeEnum.StructureSize, true, false);
			// w7 spans x2 to x5 and w8 spans x5 to x6. With the defaults, x5 = 1.5 + 0.2 = 1.7 and
			// x6 = 1.9.
			AddSize					("w7", "w7", 0.2, true, "x2", "x5",   -1, SizeDef.TypeEnum.StructureSize, true, false);
			AddSize					("w8", "w8", 0.2, true, "x5", "x6",   -1, SizeDef.TypeEnum.StructureSize, true, false);
			AddSize					("h1", "h1", 0.2, false, "yy5", "yy6",   1, SizeDef.TypeEnum.StructureSize, true, false);
			AddSize					("h2", "h2", 0.5, false, "yy4", "yy5",   1, SizeDef.TypeEnum.StructureSize, true, false);
			AddSize					("h3", "h3", 1.5, false, "yy3", "yy4",   1, SizeDef.TypeEnum.StructureSize, true, false);
			AddSize					("h4", "h4", 0.2, false, "y3", "yy3",   1, SizeDef.TypeEnum.StructureSize, true, false);
			// h5 spans y2 to y3. Unlike the other two classes, y3 here depends on a size: y3 = y2
			// + h5.
			AddSize					("h5", "h5", 0.2, false, "y2", "y3",   1, SizeDef.TypeEnum.StructureSize, true, false);
			AddSize					("h6", "h6", 0.07, false, "yy5", "yy5s",   -1, SizeDef.TypeEnum.StructureSize, true, false);
			AddSize					("md", Xlator.XI ("417687d2-12a9-4589-8dec-96f4f6d23284", "Positioneringsdjup"), 0.05, false, "y1", "y2",   1, SizeDef.TypeEnum.MeasurementSize, false, false);
		}

		private void				InitCalVal				() {

			// x       Must have a calc OR a differential value.
			theCalculators ["x1"]					= sm => 0.0;
			theCalculators ["x2"]					= sm => sm ["x1"] + sm ["w6"];
			theCalculators ["xx1"]					= sm => sm ["x2"];
			theCalculators ["xx2"]					= sm => sm ["xx1"] + sm ["w1"];
			theCalculators ["xx3"]					= sm => sm ["xx2"] + sm ["w2"];
			theCalculators ["xx4"]					= sm => sm ["xx3"] + sm ["w3"];
			theCalculators ["xx5"]					= sm => sm ["xx4"] + sm ["w4"];
			theCalculators ["xx4s"]					= sm => sm ["xx4"] - sm ["w5"];
			theCalculators ["x5"]					= sm => sm ["x2"] + sm ["w7"];
			theCalculators ["x6"]					= sm => sm ["x5"] + sm ["w8"];
			theCalculators ["x4"]					= sm => sm ["xx5"];

			// y       Must have a calc OR a differential value.
			theCalculators ["y1"]					= sm => 0.0;
			// Here the fixed 2.0 offset moves to y2. With the defaults, y3 = 2.2, yy3 = 2.4, yy4 =
			// 3.9, yy5 = 4.4, yy6 = 4.6 and yy5s = 4.47.
			theCalculators ["y2"]					= sm => sm ["y1"] + 2.0;
			theCalculators ["y3"]					= sm => sm ["y2"] + sm ["h5"];
			theCalculators ["yy3"]					= sm => sm ["y3"] + sm ["h4"];
			theCalculators ["yy4"]					= sm => sm ["yy3"] + sm ["h3"];
			theCalculators ["yy5"]					= sm => sm ["yy4"] + sm ["h2"];
			theCalculators ["yy6"]					= sm => sm ["yy5"] + sm ["h1"];
			theCalculators ["yy5s"]					= sm => sm ["yy5"] + sm ["h6"];

			// mx
			theCalculators ["mx1"]					= sm => sm ["xx2"] + sm ["md"];
			theCalculators ["mx2"]					= sm => (sm ["xx2"] + sm ["xx3"]) / 2.0;
			theCalculators ["mx3"]					= sm => sm ["xx3"] - sm ["md"];
			theCalculators ["mx4"]					= sm => sm ["xx4s"] - sm ["md"];
			theCalculators ["mx5"]					= sm => sm ["xx4"];
			theCalculators ["mx6"]					= sm => sm ["xx5"] - sm ["md"];

			// my       Must have diff val or calc; do last.
			theCalculators ["my1"]					= sm => sm ["yy3"] + sm ["md"];
			theCalculators ["my2"]					= sm => (sm ["yy3"] + sm ["yy4"]) / 2.0;
			theCalculators ["my3"]					= sm => sm ["yy4"] - sm ["md"];
			theCalculators ["my4"]					= sm => sm ["yy4"] + sm ["md"];
			theCalculators ["my5"]					= sm => sm ["yy5"] + sm ["md"];
			theCalculators ["my6"]					= sm => sm ["yy5s"] + sm ["md"];
			theCalculators ["my7"]					= sm => (sm ["yy5s"] + sm ["yy6"]) / 2.0;
			theCalculators ["my8"]					= sm => sm ["yy6"] - sm ["md"];

			individualValidators ["w1 >= 0.01"]		= sm => sm ["w1"] >= 0.01;
			individualValidators ["w2 >= 0.01"]		= sm => sm ["w2"] >= 0.01;
			individualValidators ["w3 >= 0.01"]		= sm => sm ["w3"] >= 0.01;
			individualValidators ["w4 >= 0.01"]		= sm => sm ["w4"] >= 0.01;
			individualValidators ["w5 >= 0.01"]		= sm => sm ["w5"] >= 0.01;
			individualValidators ["w6 >= 0.01"]		= sm => sm ["w6"] >= 0.01;
			individualValidators ["w7 >= 0.01"]		= sm => sm ["w7"] >= 0.01;
			// w8 alone may be zero, so x6 may coincide with x5. A negative w8 still fails.
			individualValidators ["w8 >= 0.0"]		= sm => sm ["w8"] >= 0.0;
			individualValidators ["h1 >= 0.01"]		= sm => sm ["h1"] >= 0.01;
			individualValidators ["h2 >= 0.01"]		= sm => sm ["h2"] >= 0.01;
			individualValidators ["h3 >= 0.01"]		= sm => sm ["h3"] >= 0.01;
			individualValidators ["h4 >= 0.01"]		= sm => sm ["h4"] >= 0.01;
			individualValidators ["h5 >= 0.01"]		= sm => sm ["h5"] >= 0.01;
			individualValidators ["h6 >= 0.01"]		= sm => sm ["h6"] >= 0.01;
			individualValidators ["md >= 0.01"]		= sm => sm ["md"] >= 0.01;

			// The same two pair rules as the other classes. The added sizes w7, w8 and h5 have
			// only their individual bounds.
			collectiveValidators ["w5 < w3"]		= sm => sm ["w5"] < sm ["w3"];
			collectiveValidators ["h6 < h1"]		= sm => sm ["h6"] < sm ["h1"];
		}
	}
}

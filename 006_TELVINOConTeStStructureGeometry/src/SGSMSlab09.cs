/*
 * Builds a two-dimensional outline from named sizes, each registered as a span between two named
 * points. Horizontally there are two rows: an xx chain built from w1 to w4 plus an inset w5, and
 * an x row built from w6 whose end x3 copies xx5. Vertically, y2 and yy3 through yy6 stack h5, h4,
 * h3, h2 and h1 above y1 = 0, with h6 inset above yy5. The mx and my points sit md from an edge,
 * on an edge, or at a midpoint. The public constructor adds sizes, registers calculators and
 * validators, and then calls ReCalc. The protected constructor does only the middle step.
 */
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.StructureGeometry {
    [CanonicalTargetAttribute("1C308245-B27F-461D-8BBF-3175A836D8E0", Scope.Deep)]
    public class SGSMSlab09 : SGSizeManager {
        /// <summary>
        /// No sizes are added and ReCalc is not called here; only calculators and validators are
        /// registered.
        /// </summary>
        protected SGSMSlab09(CanonicalTargetAttribute ct) : base(ct) {
            InitCalVal();
        }
        public SGSMSlab09()
            : base() {
            InitSizes();
            InitCalVal();
            // ReCalc runs after both registrations because the calculators read sizes and other
            // points by name.
            ReCalc();
        }

        void InitSizes() {
            AddSize("w1", "w1", 0.05, true, "xx1", "xx2", 2, SizeDef.TypeEnum.StructureSize, true);
            AddSize("w2", "w2", 0.1, true, "xx2", "xx3", 2, SizeDef.TypeEnum.StructureSize, true);
            AddSize("w3", "w3", 0.05, true, "xx3", "xx4", 2, SizeDef.TypeEnum.StructureSize, true);
            AddSize("w4", "w4", 1.5, true, "xx4", "xx5", 2, SizeDef.TypeEnum.StructureSize, true);
            // w5 is measured back from xx4, so xx4s = xx4 - w5. The defaults give 0.2 - 0.03 =
            // 0.17.
            AddSize("w5", "w5", 0.03, true, "xx4s", "xx4", 1, SizeDef.TypeEnum.StructureSize, true);
            // w6 starts a separate x row at x1 = 0, which does not depend on the xx chain.
            AddSize("w6", "w6", 0.3, true, "x1", "x2", -1, SizeDef.TypeEnum.StructureSize, true);

            AddSize("h1", "h1", 0.2, false, "yy5", "yy6", 1, SizeDef.TypeEnum.StructureSize, true);
            AddSize("h2", "h2", 0.5, false, "yy4", "yy5", 1, SizeDef.TypeEnum.StructureSize, true);
            AddSize("h3", "h3", 1.5, false, "yy3", "yy4", 1, SizeDef.TypeEnum.StructureSize, true);
            // Declared from y2, which is y1 + h5.
            AddSize("h4", "h4", 0.2, false, "y2", "yy3", 1, SizeDef.TypeEnum.StructureSize, true);
            AddSize("h5", "h5", 1.5, false, "y1", "y2", 1, SizeDef.TypeEnum.StructureSize, true);
            AddSize("h6", "h6", 0.07, false, "yy5", "yy5s", -1, SizeDef.TypeEnum.StructureSize, true);

            AddSize("md", Xlator.XI("ef25ea69-40f6-423b-bda0-125006241a60", "Positioneringsdjup"), 0.05, false, "y1", "y2", 1, SizeDef.TypeEnum.MeasurementSize, false);
        }

        void InitCalVal() {
            // The xx chain accumulates w1 to w4 from 0. The defaults give xx2 = 0.05, xx3 = 0.15,
            // xx4 = 0.2 and xx5 = 1.7.
            theCalculators["xx1"] = new Calculator((sm) => 0.0);
            theCalculators["xx2"] = new Calculator((sm) => sm["xx1"] + sm["w1"]);
            theCalculators["xx3"] = new Calculator((sm) => sm["xx2"] + sm["w2"]);
            theCalculators["xx4"] = new Calculator((sm) => sm["xx3"] + sm["w3"]);
            theCalculators["xx5"] = new Calculator((sm) => sm["xx4"] + sm["w4"]);
            theCalculators["xx4s"] = new Calculator((sm) => sm["xx4"] - sm["w5"]);

            theCalculators["x1"] = new Calculator((sm) => 0.0);
            theCalculators["x2"] = new Calculator((sm) => sm["x1"] + sm["w6"]);
            // x3 has no size of its own. It copies xx5 (1.7 by default), so changing w6 does not
            // move it.
            theCalculators["x3"] = new Calculator((sm) => sm["xx5"]);

            // The defaults give y2 = 1.5, yy3 = 1.7, yy4 = 3.2, yy5 = 3.7 and yy6 = 3.9.
            theCalculators["y1"] = new Calculator((sm) => 0.0);
            theCalculators["y2"] = new Calculator((sm) => sm["y1"] + sm["h5"]);
            theCalculators["yy3"] = new Calculator((sm) => sm["y2"] + sm["h4"]);
            theCalculators["yy4"] = new Calculator((sm) => sm["yy3"] + sm["h3"]);
            theCalculators["yy5"] = new Calculator((sm) => sm["yy4"] + sm["h2"]);
            theCalculators["yy6"] = new Calculator((sm) => sm["yy5"] + sm["h1"]);
            // yy5s lies h6 above yy5, which is 3.77 by default.
            theCalculators["yy5s"] = new Calculator((sm) => sm["yy5"] + sm["h6"]);

            // mx1 = xx2 + md and mx3 = xx2 + w2 - md coincide, together with the midpoint mx2,
            // exactly when w2 = 2 * md. That is the case at the defaults, where all three are 0.1.
            // The defaults also give mx4 = 0.12 and mx6 = 1.65.
            theCalculators["mx1"] = new Calculator((sm) => sm["xx2"] + sm["md"]);
            theCalculators["mx2"] = new Calculator((sm) => (sm["xx2"] + sm["xx3"]) / 2.0);
            theCalculators["mx3"] = new Calculator((sm) => sm["xx3"] - sm["md"]);
            theCalculators["mx4"] = new Calculator((sm) => sm["xx4s"] - sm["md"]);
            // mx5 is xx4 itself, with no md offset (0.2 by default).
            theCalculators["mx5"] = new Calculator((sm) => sm["xx4"]);
            theCalculators["mx6"] = new Calculator((sm) => sm["xx5"] - sm["md"]);
            // The defaults give my1 to my8 as 1.75, 2.45, 3.15, 3.25, 3.75, 3.82, (3.77 + 3.9) / 2
            // = 3.835 and 3.85.
            theCalculators["my1"] = new Calculator((sm) => sm["yy3"] + sm["md"]);
            theCalculators["my2"] = new Calculator((sm) => (sm["yy3"] + sm["yy4"]) / 2.0);
            theCalculators["my3"] = new Calculator((sm) => sm["yy4"] - sm["md"]);
            theCalculators["my4"] = new Calculator((sm) => sm["yy4"] + sm["md"]);
            theCalculators["my5"] = new Calculator((sm) => sm["yy5"] + sm["md"]);
            theCalculators["my6"] = new Calculator((sm) => sm["yy5s"] + sm["md"]);
            theCalculators["my7"] = new Calculator((sm) => (sm["yy5s"] + sm["yy6"]) / 2.0);
            theCalculators["my8"] = new Calculator((sm) => sm["yy6"] - sm["md"]);

            // Each size, md included, gets its own check against the 0.01 lower bound.
            individualValidators["w1 >= 0.01"] = new Validator((sm) => sm["w1"] >= 0.01);
            individualValidators["w2 >= 0.01"] = new Validator((sm) => sm["w2"] >= 0.01);
            individualValidators["w3 >= 0.01"] = new Validator((sm) => sm["w3"] >= 0.01);
            individualValidators["w4 >= 0.01"] = new Validator((sm) => sm["w4"] >= 0.01);
            individualValidators["w5 >= 0.01"] = new Validator((sm) => sm["w5"] >= 0.01);
            individualValidators["w6 >= 0.01"] = new Validator((sm) => sm["w6"] >= 0.01);
            individualValidators["h1 >= 0.01"] = new Validator((sm) => sm["h1"] >= 0.01);
            individualValidators["h2 >= 0.01"] = new Validator((sm) => sm["h2"] >= 0.01);
            individualValidators["h3 >= 0.01"] = new Validator((sm) => sm["h3"] >= 0.01);
            individualValidators["h4 >= 0.01"] = new Validator((sm) => sm["h4"] >= 0.01);
            individualValidators["h5 >= 0.01"] = new Validator((sm) => sm["h5"] >= 0.01);
            individualValidators["h6 >= 0.01"] = new Validator((sm) => sm["h6"] >= 0.01);
            individualValidators["md >= 0.01"] = new Validator((sm) => sm["md"] >= 0.01);

            // Because xx4s = xx3 + w3 - w5, this holds exactly when xx4s lies right of xx3. The
            // defaults give 0.03 < 0.05.
            collectiveValidators["w5 < w3"] = new Validator((sm) => sm["w5"] < sm["w3"]);
            // Both yy5s and yy6 sit above yy5, by h6 and h1, so this keeps yy5s below yy6.
            collectiveValidators["h6 < h1"] = new Validator((sm) => sm["h6"] < sm["h1"]);
        }
    }
}

/*
 * Builds a two-dimensional outline from named sizes. Each size is registered as a span between two
 * named x or y points. Calculators derive each point from a zero origin by adding or subtracting
 * sizes, then place the mx and my points either md inside an edge or at a midpoint. Validators
 * check a lower bound on each size and two relations between sizes. The public constructor adds
 * sizes, then calculators and validators, and then calls ReCalc. The protected constructor only
 * registers calculators and validators.
 */
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.StructureGeometry {
    [CanonicalTargetAttribute("C688A47D-C0CB-49B2-9DCE-C63BEBC39324", Scope.Deep)]
    public class SGSMSlab08 : SGSizeManager {
        /// <summary>
        /// Only calculators and validators are registered here: no sizes are added and ReCalc is
        /// not called.
        /// </summary>
        protected SGSMSlab08(CanonicalTargetAttribute ct) : base(ct) {
            InitCalVal();
        }
        public SGSMSlab08()
            : base() {
            InitSizes();
            InitCalVal();
            // ReCalc comes last because the calculators read size values and other points through
            // sm.
            ReCalc();
        }

        void InitSizes() {
            AddSize("w1", "w1", 1.5, true, "x1", "x2", -1, SizeDef.TypeEnum.StructureSize, true);
            AddSize("w2", "w2", 0.2, true, "x2", "x3", -1, SizeDef.TypeEnum.StructureSize, true);
            AddSize("w3", "w3", 1.5, true, "x3", "x4", -1, SizeDef.TypeEnum.StructureSize, true);
            // w4 and w5 are insets from x2 and x3. With the defaults, x2s = 1.5 + 0.05 = 1.55 and
            // x3s = 1.7 - 0.05 = 1.65.
            AddSize("w4", "w4", 0.05, true, "x2", "x2s", 1, SizeDef.TypeEnum.StructureSize, true);
            AddSize("w5", "w5", 0.05, true, "x3s", "x3", 1, SizeDef.TypeEnum.StructureSize, true);

            AddSize("h1", "h1", 0.2, false, "y2", "y3", 1, SizeDef.TypeEnum.StructureSize, true);
            AddSize("h2", "h2", 1.5, false, "y1", "y2", 1, SizeDef.TypeEnum.StructureSize, true);
            AddSize("h3", "h3", 0.1, false, "y2", "y2s", -1, SizeDef.TypeEnum.StructureSize, true);

            AddSize("md", Xlator.XI("2c7a7ace-34d0-4057-bd27-1c58dcd6b0fe", "Positioneringsdjup"), 0.05, false, "y1", "y2", 1, SizeDef.TypeEnum.MeasurementSize, false);
        }

        void InitCalVal() {
            theCalculators["x1"] = new Calculator((sm) => 0.0);
            // Points chain rightward from x1 = 0. The defaults give x2 = 1.5, x3 = 1.7 and x4 =
            // 3.2.
            theCalculators["x2"] = new Calculator((sm) => sm["x1"] + sm["w1"]);
            theCalculators["x3"] = new Calculator((sm) => sm["x2"] + sm["w2"]);
            theCalculators["x4"] = new Calculator((sm) => sm["x3"] + sm["w3"]);
            theCalculators["x2s"] = new Calculator((sm) => sm["x2"] + sm["w4"]);
            theCalculators["x3s"] = new Calculator((sm) => sm["x3"] - sm["w5"]);
            
            theCalculators["y1"] = new Calculator((sm) => 0.0);
            theCalculators["y2"] = new Calculator((sm) => sm["y1"] + sm["h2"]);
            theCalculators["y3"] = new Calculator((sm) => sm["y2"] + sm["h1"]);
            theCalculators["y2s"] = new Calculator((sm) => sm["y2"] + sm["h3"]);

            // With md = 0.05 the defaults give mx1 = 0.05, mx2 = 1.6, mx3 = (1.55 + 1.65) / 2 =
            // 1.6, mx4 = 1.6 and mx5 = 3.15.
            theCalculators["mx1"] = new Calculator((sm) => sm["x1"] + sm["md"]);
            theCalculators["mx2"] = new Calculator((sm) => sm["x2s"] + sm["md"]);
            theCalculators["mx3"] = new Calculator((sm) => (sm["x2s"] + sm["x3s"]) / 2.0);
            theCalculators["mx4"] = new Calculator((sm) => sm["x3s"] - sm["md"]);
            theCalculators["mx5"] = new Calculator((sm) => sm["x4"] - sm["md"]);
            // With y2 = 1.5, y2s = 1.6 and y3 = 1.7, my1 through my5 come out as 1.55, 1.6, 1.65,
            // 1.65 and 1.65.
            theCalculators["my1"] = new Calculator((sm) => sm["y2"] + sm["md"]);
            theCalculators["my2"] = new Calculator((sm) => sm["y2s"]);
            theCalculators["my3"] = new Calculator((sm) => sm["y2s"] + sm["md"]);
            theCalculators["my4"] = new Calculator((sm) => (sm["y2s"] + sm["y3"]) / 2.0);
            theCalculators["my5"] = new Calculator((sm) => sm["y3"] - sm["md"]);

            individualValidators["w1 >= 0.01"] = new Validator((sm) => sm["w1"] >= 0.01);
            individualValidators["w2 >= 0.01"] = new Validator((sm) => sm["w2"] >= 0.01);
            individualValidators["w3 >= 0.01"] = new Validator((sm) => sm["w3"] >= 0.01);
            individualValidators["w4 >= 0.01"] = new Validator((sm) => sm["w4"] >= 0.01);
            individualValidators["w5 >= 0.01"] = new Validator((sm) => sm["w5"] >= 0.01);
            individualValidators["h1 >= 0.01"] = new Validator((sm) => sm["h1"] >= 0.01);
            individualValidators["h2 >= 0.01"] = new Validator((sm) => sm["h2"] >= 0.01);
            individualValidators["h3 >= 0.01"] = new Validator((sm) => sm["h3"] >= 0.01);
            individualValidators["md >= 0.01"] = new Validator((sm) => sm["md"] >= 0.01);

            // Because x2s = x2 + w4 and x3s = x2 + w2 - w5, this holds exactly when x2s lies left
            // of x3s. The defaults give 0.1 < 0.2.
            collectiveValidators["w4 + w5 < w2"] = new Validator((sm) => sm["w4"] + sm["w5"] < sm["w2"]);
            // Keeps y2s = y2 + h3 below y3 = y2 + h1.
            collectiveValidators["h3 < h1"] = new Validator((sm) => sm["h3"] < sm["h1"]);
        }
    }
}

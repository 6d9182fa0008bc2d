/*
 * Builds the Wall09b geometry: three widths w1–w3 step along x and four heights h1–h4 step along
 * y, each registered as a named size, and each coordinate x1–x4 and y1–y6 is computed as a running
 * sum from a zero base. Every size below 0.01 is rejected by its own validator. The public
 * constructor adds the sizes, then registers calculators and validators, and calls ReCalc last,
 * once all of them exist.
 */
using TELVINO.ConTeSt.Serialization;

using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.StructureGeometry {
    //---------------------------------------------------------------------
    //---------------------------------------------------------------------
    [CanonicalTarget("CFAD5BB6-19F4-4D32-8F98-0D88ADE1E6E6", Scope.public2)]
    //---------------------------------------------------------------------
    public class SGSMWall09b : SGSizeManager {
        //-----------------------------------------------------------------
        protected SGSMWall09b(
            CanonicalTargetAttribute ct
            )
            : base(ct) {
            // This path registers only calculators and validators; it adds no sizes and does not
            // call ReCalc.
            InitCalVal();
        }
        //-----------------------------------------------------------------
        public SGSMWall09b() {
            InitSizes();
            InitCalVal();

            ReCalc();
        }
        //-----------------------------------------------------------------
        void InitSizes() {
            // Sizes passed true are all w sizes and each spans two x coordinates; the h sizes pass
            // false and each spans two y coordinates.
            AddSize("w1", "w1", 1, true, "x1", "x2", 1);
            AddSize("w2", "w2", 0.2, true, "x2", "x3", 1);
            AddSize("w3", "w3", 1, true, "x3", "x4", 1);

            AddSize("h1", "h1", 0.2, false, "y5", "y6", 1);
            AddSize("h2", "h2", 2, false, "y4", "y5", 1);
            AddSize("h3", "h3", 0.05, false, "y3", "y4", 1);
            AddSize("h4", "h4", 0.25, false, "y2", "y3", 1);
        }
        //-----------------------------------------------------------------
        void InitCalVal() {
            // With the default widths the chain gives x1 = 0, x2 = 1, x3 = 1.2 and x4 = 2.2.
            theCalculators["x1"] = sm => 0; //base for x1

            theCalculators["x2"] = sm => sm["x1"] + sm["w1"];

            theCalculators["x3"] = sm => sm["x2"] + sm["w2"];

            theCalculators["x4"] = sm => sm["x3"] + sm["w3"];




            theCalculators["y1"] = sm => 0; //base for y1

            // y2 sits a fixed 2 above y1 instead of coming from a size, so no size spans y1 to y2;
            // with the defaults y runs 0, 2, 2.25, 2.3, 4.3, 4.5.
            theCalculators["y2"] = sm => sm["y1"] + 2;

            theCalculators["y3"] = sm => sm["y2"] + sm["h4"];

            theCalculators["y4"] = sm => sm["y3"] + sm["h3"];

            theCalculators["y5"] = sm => sm["y4"] + sm["h2"];

            theCalculators["y6"] = sm => sm["y5"] + sm["h1"];






            // Each key is the text of the rule its lambda checks.
            individualValidators["w1 >= 0.01"] = sm => sm["w1"] >= 0.01;

            individualValidators["w2 >= 0.01"] = sm => sm["w2"] >= 0.01;

            individualValidators["w3 >= 0.01"] = sm => sm["w3"] >= 0.01;





            individualValidators["h1 >= 0.01"] = sm => sm["h1"] >= 0.01;

            individualValidators["h2 >= 0.01"] = sm => sm["h2"] >= 0.01;

            individualValidators["h3 >= 0.01"] = sm => sm["h3"] >= 0.01;

            individualValidators["h4 >= 0.01"] = sm => sm["h4"] >= 0.01;
        }
    }
}

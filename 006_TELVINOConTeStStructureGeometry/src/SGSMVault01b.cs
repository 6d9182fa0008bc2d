/*
 * Sets up a geometry of three widths chained along x and four heights stacked upward from y2, each
 * with a default. The public constructor registers the sizes, then the calculators and validators,
 * and only then calls ReCalc. Calculators build each coordinate from the previous one plus a size,
 * and validators require every size to be at least 0.01.
 */
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.StructureGeometry
{
    [CanonicalTarget("7BD0AAE1-412F-44A3-8144-068CD6DF66D0", Scope.ObjectSerialization)]
    public class SGSMVault01b : SGSizeManager
    {
        protected SGSMVault01b(CanonicalTargetAttribute ct) : base(ct)
        {
            // Used with a CanonicalTarget attribute; it registers no sizes and does not call
            // ReCalc.
            InitCalVal();
        }

        public SGSMVault01b() : base()
        {
            InitSizes();
            InitCalVal();
            ReCalc();
        }

        /// <summary>
        /// Heights go bottom to top as h4, h3, h2 and h1 between y2 and y6; no size is defined
        /// below y2.
        /// </summary>
        private void InitSizes()
        {
            // AddSize(string name, string displname, double defval, bool ishorz, string lsizeid, string rsizeid, int resdir, SizeDef.TypeEnum type, bool defauto, bool ineditor)
            AddSize("w1", "w1", 1.0, true, "x1", "x2", 1, SizeDef.TypeEnum.StructureSize, true, false);
            AddSize("w2", "w2", 0.2, true, "x2", "x3", 1, SizeDef.TypeEnum.StructureSize, true, false);
            AddSize("w3", "w3", 1.0, true, "x3", "x4", 1, SizeDef.TypeEnum.StructureSize, true, false);
            AddSize("h1", "h1", 0.2, false, "y5", "y6", 1, SizeDef.TypeEnum.StructureSize, true, false);
            AddSize("h2", "h2", 0.05, false, "y4", "y5", 1, SizeDef.TypeEnum.StructureSize, true, false);
            AddSize("h3", "h3", 1.95, false, "y3", "y4", 1, SizeDef.TypeEnum.StructureSize, true, false);
            AddSize("h4", "h4", 0.3, false, "y2", "y3", 1, SizeDef.TypeEnum.StructureSize, true, false);
        }

        private void InitCalVal()
        {
            // set as calculated sizes
            theCalculators["x1"] = (sm) => { return 0.0; };
            // With the defaults, x2 = 0 + 1.0 = 1.0, x3 = 1.2 and x4 = 2.2.
            theCalculators["x2"] = (sm) => { return sm["x1"] + sm["w1"]; };
            theCalculators["x3"] = (sm) => { return sm["x2"] + sm["w2"]; };
            theCalculators["x4"] = (sm) => { return sm["x3"] + sm["w3"]; };
            theCalculators["y1"] = (sm) => { return 0.0; };
            // y2 is always 2.0, whatever the sizes are; the defaults then give y3 2.3, y4 4.25, y5
            // 4.3 and y6 4.5.
            theCalculators["y2"] = (sm) => { return sm["y1"] + 2.0; };
            theCalculators["y3"] = (sm) => { return sm["y2"] + sm["h4"]; };
            theCalculators["y4"] = (sm) => { return sm["y3"] + sm["h3"]; };
            theCalculators["y5"] = (sm) => { return sm["y4"] + sm["h2"]; };
            theCalculators["y6"] = (sm) => { return sm["y5"] + sm["h1"]; };

            // set validators
            individualValidators["w1 >= 0.01"] = (sm) => { return sm["w1"] >= 0.01; };
            // Each key names its own condition. When all of them pass, consecutive coordinates
            // differ by at least 0.01.
            individualValidators["w2 >= 0.01"] = (sm) => { return sm["w2"] >= 0.01; };
            individualValidators["w3 >= 0.01"] = (sm) => { return sm["w3"] >= 0.01; };
            individualValidators["h1 >= 0.01"] = (sm) => { return sm["h1"] >= 0.01; };
            individualValidators["h2 >= 0.01"] = (sm) => { return sm["h2"] >= 0.01; };
            individualValidators["h3 >= 0.01"] = (sm) => { return sm["h3"] >= 0.01; };
            individualValidators["h4 >= 0.01"] = (sm) => { return sm["h4"] >= 0.01; };
        }
    }
}

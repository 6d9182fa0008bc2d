/*
 * Sets up a geometry of three widths along x and four heights along y, three of them stacked above
 * y2 and one hanging below it. The public constructor registers the sizes, then the calculators
 * and validators, and then calls ReCalc. Coordinates chain from fixed origins through the sizes,
 * and validators require each size to be at least 0.01.
 */
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.StructureGeometry
{
    [CanonicalTarget("AF293273-80FC-42E0-95AD-1D6FEA1C2838", Scope.ObjectSerialization)]
    public class SGSMWallSlab01a : SGSizeManager
    {
        protected SGSMWallSlab01a(CanonicalTargetAttribute ct) : base(ct)
        {
            // Adds no sizes and skips ReCalc; only the calculators and validators are installed.
            InitCalVal();
        }

        public SGSMWallSlab01a() : base()
        {
            InitSizes();
            InitCalVal();
            ReCalc();
        }

        /// <summary>
        /// Above y2 the heights go h3, h2 and h1 up to y5. h4 has resdir -1 and spans y2d to y2.
        /// </summary>
        private void InitSizes()
        {
            // AddSize(string name, string displname, double defval, bool ishorz, string lsizeid, string rsizeid, int resdir, SizeDef.TypeEnum type, bool defauto, bool ineditor)
            AddSize("w1", "w1", 1.0, true, "x1", "x2", 1, SizeDef.TypeEnum.StructureSize, true, false);
            AddSize("w2", "w2", 0.2, true, "x2", "x3", 1, SizeDef.TypeEnum.StructureSize, true, false);
            AddSize("w3", "w3", 1.0, true, "x3", "x4", 1, SizeDef.TypeEnum.StructureSize, true, false);
            AddSize("h1", "h1", 2.0, false, "y4", "y5", 1, SizeDef.TypeEnum.StructureSize, true, false);
            AddSize("h2", "h2", 0.05, false, "y3", "y4", 1, SizeDef.TypeEnum.StructureSize, true, false);
            AddSize("h3", "h3", 0.25, false, "y2", "y3", 1, SizeDef.TypeEnum.StructureSize, true, false);
            AddSize("h4", "h4", 0.1, false, "y2d", "y2", -1, SizeDef.TypeEnum.StructureSize, true, false);
        }

        private void InitCalVal()
        {
            // set as calculated sizes
            theCalculators["x1"] = (sm) => { return 0.0; };
            // The defaults give x2 1.0, x3 1.2 and x4 2.2.
            theCalculators["x2"] = (sm) => { return sm["x1"] + sm["w1"]; };
            theCalculators["x3"] = (sm) => { return sm["x2"] + sm["w2"]; };
            theCalculators["x4"] = (sm) => { return sm["x3"] + sm["w3"]; };
            theCalculators["y1"] = (sm) => { return 0.0; };
            // y2 is 2.0 regardless of the sizes; the defaults give y3 2.25, y4 2.3 and y5 4.3.
            theCalculators["y2"] = (sm) => { return sm["y1"] + 2.0; };
            theCalculators["y3"] = (sm) => { return sm["y2"] + sm["h3"]; };
            theCalculators["y4"] = (sm) => { return sm["y3"] + sm["h2"]; };
            theCalculators["y5"] = (sm) => { return sm["y4"] + sm["h1"]; };
            // h4 is subtracted here, so y2d defaults to 2.0 - 0.1 = 1.9.
            theCalculators["y2d"] = (sm) => { return sm["y2"] - sm["h4"]; };

            // set validators
            individualValidators["w1 >= 0.01"] = (sm) => { return sm["w1"] >= 0.01; };
            // Keys are the condition text. All defaults pass, with h2 at 0.05 being the smallest.
            individualValidators["w2 >= 0.01"] = (sm) => { return sm["w2"] >= 0.01; };
            individualValidators["w3 >= 0.01"] = (sm) => { return sm["w3"] >= 0.01; };
            individualValidators["h1 >= 0.01"] = (sm) => { return sm["h1"] >= 0.01; };
            individualValidators["h2 >= 0.01"] = (sm) => { return sm["h2"] >= 0.01; };
            individualValidators["h3 >= 0.01"] = (sm) => { return sm["h3"] >= 0.01; };
            individualValidators["h4 >= 0.01"] = (sm) => { return sm["h4"] >= 0.01; };
        }
    }
}

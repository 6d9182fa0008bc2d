/*
 * Defines two size managers that stack thickness sizes upward from y1 = 0. SGSMSlab01s2 has three
 * layers, h3, h2 and h1, and SGSMSlab01s has two, h2 and h1. In each, x2 is twice the bottom
 * layer's thickness. The my values place md above y1, at the bottom layer's midpoint and md below
 * its top. Construction registers sizes, then delegates, then runs ReCalc; the protected
 * constructors re-register only the delegates.
 */
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.StructureGeometry
{
    [CanonicalTarget("4DB44CFC-E5BF-4D36-80FB-BB694F10DEE6", Scope.CT_Infrastructure)]
    public class SGSMSlab01s2 : SGSizeManager
    {
        protected SGSMSlab01s2(CanonicalTargetAttribute ct) : base(ct)
        {
            InitCalVal();
        }
        public SGSMSlab01s2()
        {
            InitSizes();
            InitCalVal();
            ReCalc();
        }

        void InitSizes()
        {
            AddSize("h1", "h1", 0.01, false, "y3", "y4", 1);
            AddSize("h2", "h2", 0.01, false, "y2", "y3", 1);
            AddSize("h3", "h3", 0.2, false, "y1", "y2", 1);
            AddSize("md", Xlator.X(""), 0.05, false, "y1", "y2", 1, SGSizeManager.SizeDef.TypeEnum.MeasurementSize, false);
        }
        void InitCalVal()
        {
            theCalculators["x1"] =  (SGSizeManager sm) => 0;
            // x2 follows h3 and is not a size of its own, so changing h3 moves both x2 and mx1.
            // With h3 = 0.2, x2 = 0.4 and mx1 = 0.2.
            theCalculators["x2"] =  (SGSizeManager sm) => sm["x1"] + sm["h3"] * 2;

            theCalculators["y1"] =  (SGSizeManager sm) => 0;
            theCalculators["y2"] =  (SGSizeManager sm) => sm["y1"] + sm["h3"];
            // y2 to y4 accumulate in the order h3, h2, h1, so the defaults give 0.2, 0.21 and
            // 0.22.
            theCalculators["y3"] =  (SGSizeManager sm) => sm["y2"] + sm["h2"];
            theCalculators["y4"] =  (SGSizeManager sm) => sm["y3"] + sm["h1"];

            theCalculators["mx1"] = (SGSizeManager sm) => (sm["x1"] + sm["x2"])/2;
            theCalculators["my1"] = (SGSizeManager sm) => sm["y1"] + sm["md"];
            theCalculators["my2"] = (SGSizeManager sm) => (sm["y1"] + sm["y2"]) / 2;
            // With md = 0.05 and y2 = 0.2, this gives my1 = 0.05, my2 = 0.1 and my3 = 0.15.
            theCalculators["my3"] = (SGSizeManager sm) => sm["y2"] - sm["md"];

            // The two thin layers allow 0.005, half the 0.01 minimum that h3 and md must meet.
            individualValidators["h1 >= 0.005"] = (SGSizeManager sm) => sm["h1"] >= 0.005;
            individualValidators["h2 >= 0.005"] = (SGSizeManager sm) => sm["h2"] >= 0.005;
            individualValidators["h3 >= 0.01"] = (SGSizeManager sm) => sm["h3"] >= 0.01;
            individualValidators["md >= 0.01"] = (SGSizeManager sm) => sm["md"] >= 0.01;
        }
    }

    [CanonicalTarget("908389F4-5CF6-4B0D-959D-AD97BED64A41", Scope.CT_Infrastructure)]
    public class SGSMSlab01s : SGSizeManager
    {
        protected SGSMSlab01s(CanonicalTargetAttribute ct) : base(ct)
        {
            InitCalVal();
        }
        public SGSMSlab01s()
        {
            InitSizes();
            InitCalVal();
            ReCalc();
        }

        void InitSizes()
        {
            AddSize("h1", "h1", 0.015, false, "y2", "y3", 1);
            AddSize("h2", "h2", 0.2, false, "y1", "y2", 1);
            AddSize("md", Xlator.X(""), 0.05, false, "y1", "y2", 1, SGSizeManager.SizeDef.TypeEnum.MeasurementSize, false);
        }
        void InitCalVal()
        {
            theCalculators["x1"] =  (SGSizeManager sm) => 0;
            theCalculators["x2"] =  (SGSizeManager sm) => sm["x1"] + sm["h2"] * 2;

            theCalculators["y1"] =  (SGSizeManager sm) => 0;
            // The defaults give y2 = 0.2 and y3 = 0.215, with x2 = 0.4 taken from h2.
            theCalculators["y2"] =  (SGSizeManager sm) => sm["y1"] + sm["h2"];
            theCalculators["y3"] =  (SGSizeManager sm) => sm["y2"] + sm["h1"];

            theCalculators["mx1"] = (SGSizeManager sm) => (sm["x1"] + sm["x2"])/2;
            theCalculators["my1"] = (SGSizeManager sm) => sm["y1"] + sm["md"];
            theCalculators["my2"] = (SGSizeManager sm) => (sm["y1"] + sm["y2"]) / 2;
            // The my values match SGSMSlab01s2 because both bottom layers default to 0.2: they are
            // 0.05, 0.1 and 0.15.
            theCalculators["my3"] = (SGSizeManager sm) => sm["y2"] - sm["md"];

            individualValidators["h1 >= 0.005"] = (SGSizeManager sm) => sm["h1"] >= 0.005;
            individualValidators["h2 >= 0.01"] = (SGSizeManager sm) => sm["h2"] >= 0.01;
            individualValidators["md >= 0.01"] = (SGSizeManager sm) => sm["md"] >= 0.01;
        }
    }
}

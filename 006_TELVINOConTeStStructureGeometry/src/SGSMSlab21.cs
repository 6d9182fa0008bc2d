/*
 * Defines three size managers that stack thickness sizes upward from a constant offset: y2 is
 * always y1 + 2, so no set can move it. SGSMSlab21as2 stacks h4, h3, h2 and h1 above y2;
 * SGSMSlab21as and SGSMSlab21bs2 each stack h3, h2 and h1. In each class, x2 is twice the
 * thickness of one layer, and the my values place md-based markers inside that same layer.
 * Construction registers sizes, then delegates, then runs ReCalc; the protected constructors
 * re-register only the delegates.
 */
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.StructureGeometry
{
    [CanonicalTarget("E5FC648A-602E-4BB4-BEBD-18DE213403F7", Scope.CT_Infrastructure)]
    public class SGSMSlab21as2 : SGSizeManager
    {
        protected SGSMSlab21as2(CanonicalTargetAttribute ct) : base(ct)
        {
            InitCalVal();
        }
        /// <summary>
        /// InitSizes must come before ReCalc because the calculators read h1 to h4 and md through
        /// the indexer, which throws for any key not yet registered.
        /// </summary>
        public SGSMSlab21as2()
        {
            InitSizes();
            InitCalVal();
            ReCalc();
        }

        void InitSizes()
        {
            AddSize("h1", "h1", 0.01, false, "y5", "y6", 1);
            AddSize("h2", "h2", 0.01, false, "y4", "y5", 1);
            AddSize("h3", "h3", 0.2, false, "y3", "y4", 1);
            AddSize("h4", "h4", 0.1, false, "y2", "y3", 1);
            AddSize("md", Xlator.X(""), 0.05, false, "y1", "y2", 1, SGSizeManager.SizeDef.TypeEnum.MeasurementSize, false);
        }
        void InitCalVal()
        {
            theCalculators["x1"] =  (SGSizeManager sm) => 0;
            theCalculators["x2"] =  (SGSizeManager sm) => sm["x1"] + sm["h3"] * 2;

            theCalculators["y1"] =  (SGSizeManager sm) => 0;
            theCalculators["y2"] =  (SGSizeManager sm) => sm["y1"] + 2;
            // With the defaults, y3 = 2.1, y4 = 2.3, y5 = 2.31 and y6 = 2.32.
            theCalculators["y3"] =  (SGSizeManager sm) => sm["y2"] + sm["h4"];
            theCalculators["y4"] =  (SGSizeManager sm) => sm["y3"] + sm["h3"];
            theCalculators["y5"] =  (SGSizeManager sm) => sm["y4"] + sm["h2"];
            theCalculators["y6"] =  (SGSizeManager sm) => sm["y5"] + sm["h1"];

            theCalculators["mx1"] = (SGSizeManager sm) => (sm["x1"] + sm["x2"])/2;
            // The markers sit inside h3, between y3 and y4. With md = 0.05 they are my1 = 2.15,
            // my2 = 2.2 and my3 = 2.25.
            theCalculators["my1"] = (SGSizeManager sm) => sm["y3"] + sm["md"];
            theCalculators["my2"] = (SGSizeManager sm) => (sm["y3"] + sm["y4"]) / 2;
            theCalculators["my3"] = (SGSizeManager sm) => sm["y4"] - sm["md"];

            individualValidators["h1 >= 0.005"] = (SGSizeManager sm) => sm["h1"] >= 0.005;
            individualValidators["h2 >= 0.005"] = (SGSizeManager sm) => sm["h2"] >= 0.005;
            individualValidators["h3 >= 0.01"] = (SGSizeManager sm) => sm["h3"] >= 0.01;
            // h4 and h3 share the 0.01 minimum; only h1 and h2 allow 0.005.
            individualValidators["h4 >= 0.01"] = (SGSizeManager sm) => sm["h4"] >= 0.01;
            individualValidators["md >= 0.01"] = (SGSizeManager sm) => sm["md"] >= 0.01;
        }
    }

    [CanonicalTarget("A72232E1-F87E-4032-B84F-416DBF7E9C37", Scope.CT_Infrastructure)]
    public class SGSMSlab21as : SGSizeManager
    {
        protected SGSMSlab21as(CanonicalTargetAttribute ct) : base(ct)
        {
            // Only the delegates are rebuilt here, so sizes and values must already be present
            // before any set or ReCalc.
            InitCalVal();
        }
        public SGSMSlab21as()
        {
            InitSizes();
            InitCalVal();
            ReCalc();
        }

        void InitSizes()
        {
            AddSize("h1", "h1", 0.015, false, "y4", "y5", 1);
            AddSize("h2", "h2", 0.2, false, "y3", "y4", 1);
            AddSize("h3", "h3", 0.1, false, "y2", "y3", 1);
            AddSize("md", Xlator.X(""), 0.05, false, "y1", "y2", 1, SGSizeManager.SizeDef.TypeEnum.MeasurementSize, false);
        }
        void InitCalVal()
        {
            theCalculators["x1"] =  (SGSizeManager sm) => 0;
            // Here x2 derives from h2, the layer between y3 and y4, so with h2 = 0.2 this gives
            // mx1 = 0.2.
            theCalculators["x2"] = (SGSizeManager sm) => sm["x1"] + sm["h2"] * 2;

            theCalculators["y1"] =  (SGSizeManager sm) => 0;
            theCalculators["y2"] =  (SGSizeManager sm) => sm["y1"] + 2;
            // The defaults give y3 = 2.1, y4 = 2.3 and y5 = 2.315.
            theCalculators["y3"] =  (SGSizeManager sm) => sm["y2"] + sm["h3"];
            theCalculators["y4"] =  (SGSizeManager sm) => sm["y3"] + sm["h2"];
            theCalculators["y5"] =  (SGSizeManager sm) => sm["y4"] + sm["h1"];

            theCalculators["mx1"] = (SGSizeManager sm) => (sm["x1"] + sm["x2"])/2;
            // The markers equal those of SGSMSlab21as2, at 2.15, 2.2 and 2.25, because h2 here
            // spans y3 to y4 just as h3 does there.
            theCalculators["my1"] = (SGSizeManager sm) => sm["y3"] + sm["md"];
            theCalculators["my2"] = (SGSizeManager sm) => (sm["y3"] + sm["y4"]) / 2;
            theCalculators["my3"] = (SGSizeManager sm) => sm["y4"] - sm["md"];

            individualValidators["h1 >= 0.005"] = (SGSizeManager sm) => sm["h1"] >= 0.005;
            individualValidators["h2 >= 0.01"] = (SGSizeManager sm) => sm["h2"] >= 0.01;
            individualValidators["h3 >= 0.01"] = (SGSizeManager sm) => sm["h3"] >= 0.01;
            individualValidators["md >= 0.01"] = (SGSizeManager sm) => sm["md"] >= 0.01;
        }
    }

    [CanonicalTarget("578CB884-B1EB-41A0-957A-87775EE582BC", Scope.CT_Infrastructure)]
    public class SGSMSlab21bs2 : SGSizeManager
    {
        protected SGSMSlab21bs2(CanonicalTargetAttribute ct) : base(ct)
        {
            InitCalVal();
        }
        public SGSMSlab21bs2()
        {
            InitSizes();
            InitCalVal();
            ReCalc();
        }
        void InitSizes()
        {
            AddSize("h1", "h1", 0.01, false, "y4", "y5", 1);
            AddSize("h2", "h2", 0.01, false, "y3", "y4", 1);
            AddSize("h3", "h3", 0.2, false, "y2", "y3", 1);
            AddSize("md", Xlator.XI("a5604950-bb21-456f-8767-74022f41d3ae", "Positioneringsdjup"), 0.05, false, "y1", "y2", 1, SGSizeManager.SizeDef.TypeEnum.MeasurementSize, false);
        }
        void InitCalVal()
        {
            theCalculators["x1"] =  (SGSizeManager sm) => 0;
            theCalculators["x2"] =  (SGSizeManager sm) => sm["x1"] + sm["h3"] * 2;

            theCalculators["y1"] =  (SGSizeManager sm) => 0;
            // Here h3 sits directly on y2 with no layer below it. The defaults give y3 = 2.2, y4 =
            // 2.21 and y5 = 2.22.
            theCalculators["y2"] =  (SGSizeManager sm) => sm["y1"] + 2;
            theCalculators["y3"] =  (SGSizeManager sm) => sm["y2"] + sm["h3"];
            theCalculators["y4"] =  (SGSizeManager sm) => sm["y3"] + sm["h2"];
            theCalculators["y5"] =  (SGSizeManager sm) => sm["y4"] + sm["h1"];

            theCalculators["mx1"] = (SGSizeManager sm) => (sm["x1"] + sm["x2"])/2;
            // The markers fall in h3, between y2 and y3: my1 = 2.05, my2 = 2.1 and my3 = 2.15.
            theCalculators["my1"] = (SGSizeManager sm) => sm["y2"] + sm["md"];
            theCalculators["my2"] = (SGSizeManager sm) => (sm["y2"] + sm["y3"]) / 2;
            theCalculators["my3"] = (SGSizeManager sm) => sm["y3"] - sm["md"];

            // There is no h4 check because this class registers no h4. A validator reading an
            // unregistered key would make every set throw.
            individualValidators["h1 >= 0.005"] = (SGSizeManager sm) => sm["h1"] >= 0.005;
            individualValidators["h2 >= 0.005"] = (SGSizeManager sm) => sm["h2"] >= 0.005;
            individualValidators["h3 >= 0.01"] = (SGSizeManager sm) => sm["h3"] >= 0.01;
            individualValidators["md >= 0.01"] = (SGSizeManager sm) => sm["md"] >= 0.01;
        }
    }
}

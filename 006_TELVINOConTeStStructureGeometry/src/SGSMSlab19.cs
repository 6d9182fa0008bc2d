/*
 * Describes a slab section as three widths laid side by side along x and two heights stacked along
 * y, plus a measurement depth md. The public constructor registers the editable sizes with their
 * defaults and installs calculators that turn those sizes into coordinates and measurement points.
 * It then calls ReCalc. Calculators read one another's results through the manager indexer, so x2
 * builds on x1, x3 on x2, and so on. Validators, keyed by text that spells out their rule, reject
 * any size below 0.01.
 */
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.StructureGeometry;

namespace TELVINO.ConTeSt.StructureGeometry
{
    [CanonicalTargetAttribute("5149B180-F2E2-47BD-9370-A0664F4B74D2", Scope.Global)]
    public class SGSMSlab19 : SGSizeManager
    {
        /// <summary>
        /// Installs only the calculators and validators. Unlike the public constructor, it neither
        /// adds default sizes nor calls ReCalc.
        /// </summary>
        protected SGSMSlab19(CanonicalTargetAttribute ct)
            : base(ct)
        {
            InitCalVal();
        }

        public SGSMSlab19()
        {
            // Sizes are registered first, so the calculators installed next have their inputs.
            // ReCalc then derives every point from the defaults.
            InitSizes();
            InitCalVal();
            ReCalc();
        }

        private void InitSizes()
        {
            // Each width spans two consecutive x points and passes true in the fourth argument,
            // where the heights pass false. With the defaults 0.2, 0.2 and 1.5 the points come out
            // as x1 0, x2 0.2, x3 0.4 and x4 1.9.
            AddSize("w1", "w1", 0.2, true, "x1", "x2", -1,
                SGSizeManager.SizeDef.TypeEnum.StructureSize, true, false);

            AddSize("w2", "w2", 0.2, true, "x2", "x3", -1,
                SGSizeManager.SizeDef.TypeEnum.StructureSize, true, false);

            AddSize("w3", "w3", 1.5, true, "x3", "x4", -1,
                SGSizeManager.SizeDef.TypeEnum.StructureSize, true, false);

            // h1 sits above h2: h2 spans y1 to y2 and h1 spans y2 to y3. With the defaults this
            // gives y2 0.2 and y3 0.4.
            AddSize("h1", "h1", 0.2, false, "y2", "y3", 1,
                SGSizeManager.SizeDef.TypeEnum.StructureSize, true, false);

            AddSize("h2", "h2", 0.2, false, "y1", "y2", 1,
                SGSizeManager.SizeDef.TypeEnum.StructureSize, true, false);

            // md is registered as a measurement size rather than a structure size, and its caption
            // comes from Xlator.XI with a fixed key.
            AddSize("md", Xlator.XI("447d6bd2-d773-4fc2-8142-101674d62743", "Positioneringsdjup"), 0.05, false, "y1", "y2", 1,
                SGSizeManager.SizeDef.TypeEnum.MeasurementSize, false, false);
        }

        private void InitCalVal()
        {
            // x1 and y1 pin the origin at zero. Every other coordinate is a running sum of sizes
            // from there.
            theCalculators["x1"] = delegate(SGSizeManager sm)
            {
                return 0.0;
            };

            theCalculators["x2"] = delegate(SGSizeManager sm)
            {
                return sm["x1"] + sm["w1"];
            };

            theCalculators["x3"] = delegate(SGSizeManager sm)
            {
                return sm["x2"] + sm["w2"];
            };

            theCalculators["x4"] = delegate(SGSizeManager sm)
            {
                return sm["x3"] + sm["w3"];
            };

            theCalculators["y1"] = delegate(SGSizeManager sm)
            {
                return 0.0;
            };

            theCalculators["y2"] = delegate(SGSizeManager sm)
            {
                return sm["y1"] + sm["h2"];
            };

            theCalculators["y3"] = delegate(SGSizeManager sm)
            {
                return sm["y2"] + sm["h1"];
            };

            // Measurement points sit md inside an edge or at a midpoint. With the defaults, mx1 is
            // 0.05, mx2 0.25, mx3 0.3 (midway between x2 and x3), mx4 0.35 and mx5 1.85.
            theCalculators["mx1"] = delegate(SGSizeManager sm)
            {
                return sm["x1"] + sm["md"];
            };

            theCalculators["mx2"] = delegate(SGSizeManager sm)
            {
                return sm["x2"] + sm["md"];
            };

            theCalculators["mx3"] = delegate(SGSizeManager sm)
            {
                return (sm["x2"] + sm["x3"]) / 2.0;
            };

            theCalculators["mx4"] = delegate(SGSizeManager sm)
            {
                return sm["x3"] - sm["md"];
            };

            theCalculators["mx5"] = delegate(SGSizeManager sm)
            {
                return sm["x4"] - sm["md"];
            };

            // The vertical points all lie within h1: my1 is md above y2, my2 is the mid-height and
            // my3 is md below y3. With the defaults they are 0.25, 0.3 and 0.35.
            theCalculators["my1"] = delegate(SGSizeManager sm)
            {
                return sm["y2"] + sm["md"];
            };

            theCalculators["my2"] = delegate(SGSizeManager sm)
            {
                return (sm["y2"] + sm["y3"]) / 2.0;
            };

            theCalculators["my3"] = delegate(SGSizeManager sm)
            {
                return sm["y3"] - sm["md"];
            };



            // Each validator returns true when its size is acceptable. The bound is inclusive, so
            // a width of exactly 0.01 passes and 0.009 fails.
            individualValidators["w1 >= 0.01"] = delegate(SGSizeManager sm)
            {
                return sm["w1"] >= 0.01;
            };

            individualValidators["w2 >= 0.01"] = delegate(SGSizeManager sm)
            {
                return sm["w2"] >= 0.01;
            };

            individualValidators["w3 >= 0.01"] = delegate(SGSizeManager sm)
            {
                return sm["w3"] >= 0.01;
            };

            individualValidators["h1 >= 0.01"] = delegate(SGSizeManager sm)
            {
                return sm["h1"] >= 0.01;
            };

            individualValidators["h2 >= 0.01"] = delegate(SGSizeManager sm)
            {
                return sm["h2"] >= 0.01;
            };

            // md is checked against the same 0.01 floor as the structure sizes, although it is
            // registered as a measurement size.
            individualValidators["md >= 0.01"] = delegate(SGSizeManager sm)
            {
                return sm["md"] >= 0.01;
            };
        }
    }
}

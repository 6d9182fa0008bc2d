/*
 * Models a slab section two widths wide along x, with three heights stacked along y and a
 * measurement depth md. The public constructor registers default sizes and installs calculators
 * that add those sizes up into x1 to x3 and y1 to y4 and place measurement points from them. It
 * then runs ReCalc. Calculators read one another through the manager indexer. Validators hold
 * every size to at least 0.01, and a collective validator requires w1 to stay strictly narrower
 * than w2.
 */
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.StructureGeometry;

namespace TELVINO.ConTeSt.StructureGeometry
{
    [CanonicalTargetAttribute("64E1CE7A-07FD-4A4D-9F14-B86D03781D17", Scope.Global)]
    public class SGSMSlab20 : SGSizeManager
    {
        /// <summary>
        /// Installs only calculators and validators. No default sizes are added and ReCalc is not
        /// called here.
        /// </summary>
        protected SGSMSlab20(CanonicalTargetAttribute ct)
            : base(ct)
        {
            InitCalVal();
        }

        public SGSMSlab20()
        {
            // Sizes are registered before the calculators that read them. ReCalc comes last, so
            // the derived points reflect the defaults.
            InitSizes();
            InitCalVal();
            ReCalc();
        }

        private void InitSizes()
        {
            // The defaults 0.2 and 1.5 give x1 0, x2 0.2 and x3 1.7, and they satisfy the w1 < w2
            // rule further down.
            AddSize("w1", "w1", 0.2, true, "x1", "x2", -1,
                SGSizeManager.SizeDef.TypeEnum.StructureSize, true, false);

            AddSize("w2", "w2", 1.5, true, "x2", "x3", -1,
                SGSizeManager.SizeDef.TypeEnum.StructureSize, true, false);

            // The heights stack bottom-up as h3, h2, h1. With the defaults this gives y1 0, y2
            // 0.15, y3 0.2 and y4 0.4.
            AddSize("h1", "h1", 0.2, false, "y3", "y4", 1,
                SGSizeManager.SizeDef.TypeEnum.StructureSize, true, false);

            AddSize("h2", "h2", 0.05, false, "y2", "y3", 1,
                SGSizeManager.SizeDef.TypeEnum.StructureSize, true, false);

            AddSize("h3", "h3", 0.15, false, "y1", "y2", 1,
                SGSizeManager.SizeDef.TypeEnum.StructureSize, true, false);


            // Registered as a measurement size rather than a structure size, with a translated
            // caption looked up by a fixed key.
            AddSize("md", Xlator.XI("ea3c6ba4-bf79-4617-aeca-92cc235fca78", "Positioneringsdjup"), 0.05, false, "y1", "y2", 1,
                SGSizeManager.SizeDef.TypeEnum.MeasurementSize, false, false);
        }

        private void InitCalVal()
        {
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

            theCalculators["y1"] = delegate(SGSizeManager sm)
            {
                return 0.0;
            };

            theCalculators["y2"] = delegate(SGSizeManager sm)
            {
                return sm["y1"] + sm["h3"];
            };

            theCalculators["y3"] = delegate(SGSizeManager sm)
            {
                return sm["y2"] + sm["h2"];
            };

            theCalculators["y4"] = delegate(SGSizeManager sm)
            {
                return sm["y3"] + sm["h1"];
            };

            // The x measurement points are: mx1 md right of x1, mx2 the middle of w1, mx3 md left
            // of x2 and mx4 md left of x3. With the defaults these are 0.05, 0.1, 0.15 and 1.65.
            theCalculators["mx1"] = delegate(SGSizeManager sm)
            {
                return sm["x1"] + sm["md"];
            };

            theCalculators["mx2"] = delegate(SGSizeManager sm)
            {
                return (sm["x1"] + sm["x2"]) / 2.0;
            };

            theCalculators["mx3"] = delegate(SGSizeManager sm)
            {
                return sm["x2"] - sm["md"];
            };

            theCalculators["mx4"] = delegate(SGSizeManager sm)
            {
                return sm["x3"] - sm["md"];
            };

            // The my points all lie within h1, between y3 and y4. With the defaults they are 0.25,
            // 0.3 and 0.35.
            theCalculators["my1"] = delegate(SGSizeManager sm)
            {
                return sm["y3"] + sm["md"];
            };

            theCalculators["my2"] = delegate(SGSizeManager sm)
            {
                return (sm["y3"] + sm["y4"]) / 2.0;
            };

            theCalculators["my3"] = delegate(SGSizeManager sm)
            {
                return sm["y4"] - sm["md"];
            };


            // Every structure size has a lower-bound validator.
            individualValidators["h3 >= 0.01"] = delegate(SGSizeManager sm)
            {
                return sm["h3"] >= 0.01;
            };

            individualValidators["w1 >= 0.01"] = delegate(SGSizeManager sm)
            {
                return sm["w1"] >= 0.01;
            };

            individualValidators["w2 >= 0.01"] = delegate(SGSizeManager sm)
            {
                return sm["w2"] >= 0.01;
            };

            individualValidators["h1 >= 0.01"] = delegate(SGSizeManager sm)
            {
                return sm["h1"] >= 0.01;
            };

            // h2 defaults to 0.05. It passes, but it sits closer to the 0.01 floor than any other
            // default.
            individualValidators["h2 >= 0.01"] = delegate(SGSizeManager sm)
            {
                return sm["h2"] >= 0.01;
            };

            individualValidators["md >= 0.01"] = delegate(SGSizeManager sm)
            {
                return sm["md"] >= 0.01;
            };


            // This collective validator compares two sizes. The comparison is strict, so equal
            // widths fail, for example w1 1.5 with w2 1.5.
            collectiveValidators["w1 < w2"] = delegate(SGSizeManager sm)
            {
                return sm["w1"] < sm["w2"];
            };
        }
    }
}

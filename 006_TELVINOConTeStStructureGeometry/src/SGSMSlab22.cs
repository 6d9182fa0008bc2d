/*
 * Slab profile with two stacked heights h1 and h2, plus md. The width has no size of its own and
 * is taken as half of h1, and the stack starts at a fixed y2 of 2.0. The public constructor
 * registers the sizes, installs calculators and validators, and then runs ReCalc to derive x1, x2,
 * y1 to y4 and the measurement points.
 */
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.StructureGeometry;

namespace TELVINO.ConTeSt.StructureGeometry
{
    /// <summary>
    /// SizeManager för SGSlab 22
    /// </summary>
    [CanonicalTargetAttribute("DC6DA957-3D22-483A-BFF0-434DB5A3D98A", Scope.Global)]
    public class SGSMSlab22 : SGSizeManager
    {
        /// <summary>
        /// Does not register sizes or call ReCalc. Only the calculator and validator delegates are
        /// installed.
        /// </summary>
        protected SGSMSlab22(CanonicalTargetAttribute ct)
            : base(ct)
        {
            InitCalVal();
        }

        public SGSMSlab22()
        {
            // Sizes precede the calculators that read them, and ReCalc derives the geometry of the
            // defaults last.
            InitSizes();
            InitCalVal();
            ReCalc();
        }

        private void InitSizes()
        {
            AddSize("h1", "h1", 0.2, false, "y3", "y4", 1,
                SGSizeManager.SizeDef.TypeEnum.StructureSize, true, false);

            AddSize("h2", "h2", 0.1, false, "y2", "y3", 1,
                SGSizeManager.SizeDef.TypeEnum.StructureSize, true, false);

            AddSize("md", Xlator.XI("3b0f018d-6745-4cc2-81cc-c32c7ccb4072", "Positioneringsdjup"), 0.05, false, "y1", "y2", 1,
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
                // Half of h1, where SGSMSlab21a uses twice h1. The default 0.2 gives x2 0.1, so
                // mx1 becomes 0.05.
                return sm["x1"] + sm["h1"] * 0.5;
            };

            theCalculators["y1"] = delegate(SGSizeManager sm)
            {
                return 0.0;
            };

            theCalculators["y2"] = delegate(SGSizeManager sm)
            {
                // A fixed 2.0 above y1. With h2 0.1 and h1 0.2 the stack reaches y3 2.1 and y4
                // 2.3.
                return sm["y1"] + 2.0;
            };

            theCalculators["y3"] = delegate(SGSizeManager sm)
            {
                return sm["y2"] + sm["h2"];
            };

            theCalculators["y4"] = delegate(SGSizeManager sm)
            {
                return sm["y3"] + sm["h1"];
            };

            theCalculators["mx1"] = delegate(SGSizeManager sm)
            {
                return (sm["x1"] + sm["x2"]) / 2.0;
            };

            // my1, my2 and my3 lie inside h1, at 2.15, 2.2 and 2.25 with the defaults.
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


            individualValidators["h1 >= 0.01"] = delegate(SGSizeManager sm)
            {
                return sm["h1"] >= 0.01;
            };

            individualValidators["h2 >= 0.01"] = delegate(SGSizeManager sm)
            {
                return sm["h2"] >= 0.01;
            };

            // md is held to the same 0.01 floor as h1 and h2.
            individualValidators["md >= 0.01"] = delegate(SGSizeManager sm)
            {
                return sm["md"] >= 0.01;
            };
        }
    }
}

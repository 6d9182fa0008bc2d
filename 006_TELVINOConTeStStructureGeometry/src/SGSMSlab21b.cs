/*
 * Single-layer variant of the same profile: one height h1 plus md. The width is derived as twice
 * h1, and h1 sits on a fixed y2 of 2.0. The public constructor registers the sizes, installs
 * calculators and validators, and ends with ReCalc, which derives x1, x2, y1 to y3 and the
 * measurement points.
 */
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.StructureGeometry;

namespace TELVINO.ConTeSt.StructureGeometry
{
    [CanonicalTargetAttribute("259CC496-4943-4C7D-8BB4-A0373B3C1258", Scope.Global)]
    public class SGSMSlab21b : SGSizeManager
    {
        /// <summary>
        /// Installs calculators and validators without registering sizes or calling ReCalc.
        /// </summary>
        protected SGSMSlab21b(CanonicalTargetAttribute ct)
            : base(ct)
        {
            InitCalVal();
        }

        public SGSMSlab21b()
        {
            // Sizes come before the calculators that read them, and ReCalc comes last.
            InitSizes();
            InitCalVal();
            ReCalc();
        }

        private void InitSizes()
        {
            AddSize("h1", "h1", 0.2, false, "y2", "y3", 1,
                SGSizeManager.SizeDef.TypeEnum.StructureSize, true, false);

            AddSize("md", Xlator.XI("a5604950-bb21-456f-8767-74022f41d3ae", "Positioneringsdjup"), 0.05, false, "y1", "y2", 1,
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
                // Twice h1: the default 0.2 gives x2 0.4, so widening the slab means raising h1.
                return sm["x1"] + sm["h1"] * 2.0;
            };

            theCalculators["y1"] = delegate(SGSizeManager sm)
            {
                return 0.0;
            };

            theCalculators["y2"] = delegate(SGSizeManager sm)
            {
                // A constant offset of 2.0 rather than a size. With the defaults, y3 is then 2.2.
                return sm["y1"] + 2.0;
            };

            theCalculators["y3"] = delegate(SGSizeManager sm)
            {
                return sm["y2"] + sm["h1"];
            };

            theCalculators["mx1"] = delegate(SGSizeManager sm)
            {
                return (sm["x1"] + sm["x2"]) / 2.0;
            };

            // With the defaults, mx1 is 0.2, and my1, my2 and my3 are 2.05, 2.1 and 2.15, all
            // within h1.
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


            // Only h1 and md are checked here, each against a floor of 0.01.
            individualValidators["h1 >= 0.01"] = delegate(SGSizeManager sm)
            {
                return sm["h1"] >= 0.01;
            };

            individualValidators["md >= 0.01"] = delegate(SGSizeManager sm)
            {
                return sm["md"] >= 0.01;
            };
        }
    }
}

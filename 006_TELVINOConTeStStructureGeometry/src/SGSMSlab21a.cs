/*
 * Defines a slab profile driven only by two heights and md. The width has no size of its own and
 * is derived as twice h1, and the layer stack starts at a fixed y2 of 2.0. The public constructor
 * registers the sizes, installs the calculators and validators, and then calls ReCalc to derive
 * x1, x2, y1 to y4 and the measurement points.
 */
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.StructureGeometry;

namespace TELVINO.ConTeSt.StructureGeometry
{
    [CanonicalTargetAttribute("833279FB-1A13-47E2-B4C8-02FD9B42D340", Scope.Global)]
    public class SGSMSlab21a : SGSizeManager
    {
        /// <summary>
        /// Sets up calculators and validators only. It adds no sizes and does not call ReCalc.
        /// </summary>
        protected SGSMSlab21a(CanonicalTargetAttribute ct)
            : base(ct)
        {
            InitCalVal();
        }

        public SGSMSlab21a()
        {
            // InitSizes must run before ReCalc, so that the calculators find h1, h2 and md.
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

            AddSize("md", Xlator.XI("bd5f7980-c66c-43ab-acf6-9139098d8d34", "Positioneringsdjup"), 0.05, false, "y1", "y2", 1,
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
                // The width is tied to h1: the default 0.2 gives x2 0.4. Changing h1 therefore
                // moves both the top edge and the right edge.
                return sm["x1"] + sm["h1"] * 2.0;
            };

            theCalculators["y1"] = delegate(SGSizeManager sm)
            {
                return 0.0;
            };

            theCalculators["y2"] = delegate(SGSizeManager sm)
            {
                // y2 is a constant 2.0 above y1 and is not a registered size. With the defaults,
                // y3 is 2.1 and y4 is 2.3.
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

            // mx1 centres on the derived width, 0.2 with the defaults. my1, my2 and my3 fall
            // inside h1 at 2.15, 2.2 and 2.25.
            theCalculators["mx1"] = delegate(SGSizeManager sm)
            {
                return (sm["x1"] + sm["x2"]) / 2.0;
            };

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

            // md has the same 0.01 floor as the two heights.
            individualValidators["md >= 0.01"] = delegate(SGSizeManager sm)
            {
                return sm["md"] >= 0.01;
            };
        }
    }
}

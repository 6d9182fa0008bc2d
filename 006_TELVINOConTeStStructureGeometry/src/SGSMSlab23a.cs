/*
 * Builds a five-part slab section along x: three wider parts w1, w3 and w5 separated by two narrow
 * parts w2 and w4. Heights h2 and h1 stack on a fixed y2 of 2.0, and a height h3 is measured down
 * from y3. The calculators add up the widths into x1 to x6 and the heights into y1 to y4. They
 * then combine h3 with the w2/h2 and w4/h2 proportions to compute the offsets dl and dr, which
 * shift x2 to x5 into x2d to x5d. Validators allow w2, w4 and h2 to be zero, but not h2 at the
 * same time as w2 or w4.
 */
using System;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.StructureGeometry;

namespace TELVINO.ConTeSt.StructureGeometry
{
    [CanonicalTargetAttribute("C15ECEC4-062E-4949-8E4A-1C3EC4A66739", Scope.Global)]
    public class SGSMSlab23a : SGSizeManager
    {
        /// <summary>
        /// Installs calculators and validators only. No sizes are added and ReCalc is not called.
        /// </summary>
        protected SGSMSlab23a(CanonicalTargetAttribute ct)
            : base(ct)
        {
            InitCalVal();
        }

        public SGSMSlab23a()
        {
            // Sizes come first, then the calculators that read them, then ReCalc over the
            // defaults.
            InitSizes();
            InitCalVal();
            ReCalc();
        }

        private void InitSizes()
        {
            // These widths pass 1 in the seventh argument, where SGSMSlab19 and SGSMSlab20 pass
            // -1. The defaults 1.5, 0.1, 0.2, 0.1 and 1.5 give x1 0, x2 1.5, x3 1.6, x4 1.8, x5
            // 1.9 and x6 3.4.
            AddSize("w1", "w1", 1.5, true, "x1", "x2", 1,
                SGSizeManager.SizeDef.TypeEnum.StructureSize, true, false);

            AddSize("w2", "w2", 0.1, true, "x2", "x3", 1,
                SGSizeManager.SizeDef.TypeEnum.StructureSize, true, false);

            AddSize("w3", "w3", 0.2, true, "x3", "x4", 1,
                SGSizeManager.SizeDef.TypeEnum.StructureSize, true, false);

            AddSize("w4", "w4", 0.1, true, "x4", "x5", 1,
                SGSizeManager.SizeDef.TypeEnum.StructureSize, true, false);

            AddSize("w5", "w5", 1.5, true, "x5", "x6", 1,
                SGSizeManager.SizeDef.TypeEnum.StructureSize, true, false);

            // h2 spans y2 to y3 and h1 spans y3 to y4, so with the defaults y3 is 2.2 and y4 is
            // 2.4.
            AddSize("h1", "h1", 0.2, false, "y3", "y4", 1,
                SGSizeManager.SizeDef.TypeEnum.StructureSize, true, false);

            AddSize("h2", "h2", 0.2, false, "y2", "y3", 1,
                SGSizeManager.SizeDef.TypeEnum.StructureSize, true, false);

            // h3 runs from y3d up to y3 and, unlike the other sizes here, passes -1 in the seventh
            // argument. The default 0.1 puts y3d at 2.1.
            AddSize("h3", "h3", 0.1, false, "y3d", "y3", -1,
                SGSizeManager.SizeDef.TypeEnum.StructureSize, true, false);


            AddSize("md", Xlator.XI("e1b8688f-97de-4275-89fa-54482d84aa73", "Positioneringsdjup"), 0.05, false, "y1", "y2", 1,
                SGSizeManager.SizeDef.TypeEnum.MeasurementSize, false, false);
        }

        private void InitCalVal()
        {
            theCalculators["dl"] = delegate(SGSizeManager sm)
            {
                // With θ = atan2(w2, h2), tan(π/4 − θ/2) equals (1 − sin θ)/cos θ. The defaults
                // give θ ≈ 0.4636, so dl ≈ 0.1 × 0.618 ≈ 0.0618. With w2 at 0 the factor is 1 and
                // dl equals h3; with h2 at 0 and w2 positive, θ is π/2 and dl is 0.
                return sm["h3"] * Math.Tan(Math.PI / 4 - Math.Atan2(sm["w2"], sm["h2"]) / 2);
            };

            theCalculators["dr"] = delegate(SGSizeManager sm)
            {
                // The same formula on the right side, using w4. The defaults also give dr ≈
                // 0.0618.
                return sm["h3"] * Math.Tan(Math.PI / 4 - Math.Atan2(sm["w4"], sm["h2"]) / 2);
            };

            // x 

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

            theCalculators["x5"] = delegate(SGSizeManager sm)
            {
                return sm["x4"] + sm["w4"];
            };

            theCalculators["x6"] = delegate(SGSizeManager sm)
            {
                return sm["x5"] + sm["w5"];
            };

            theCalculators["x2d"] = delegate(SGSizeManager sm)
            {
                // Left points move left by dl and right points move right by dr. The defaults give
                // x2d ≈ 1.4382, x3d ≈ 1.5382, x4d ≈ 1.8618 and x5d ≈ 1.9618.
                return sm["x2"] - sm["dl"];
            };

            theCalculators["x3d"] = delegate(SGSizeManager sm)
            {
                return sm["x3"] - sm["dl"];
            };

            theCalculators["x4d"] = delegate(SGSizeManager sm)
            {
                return sm["x4"] + sm["dr"];
            };

            theCalculators["x5d"] = delegate(SGSizeManager sm)
            {
                return sm["x5"] + sm["dr"];
            };

            // y

            theCalculators["y1"] = delegate(SGSizeManager sm)
            {
                return 0.0;
            };

            theCalculators["y2"] = delegate(SGSizeManager sm)
            {
                // A fixed 2.0 offset above y1, not a registered size.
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

            theCalculators["y2d"] = delegate(SGSizeManager sm)
            {
                // y2d and y3d both sit h3 below their base points, at 1.9 and 2.1 with the
                // defaults.
                return sm["y2"] - sm["h3"];
            };

            theCalculators["y3d"] = delegate(SGSizeManager sm)
            {
                return sm["y3"] - sm["h3"];
            };

            // measurement

            theCalculators["mx1"] = delegate(SGSizeManager sm)
            {
                return sm["x1"] + sm["md"];
            };

            // mx2 and mx6 sit exactly on x2 and x5, with no md offset. With the defaults, mx1 is
            // 1.55, mx2 1.5, mx3 1.65, mx4 1.7, mx5 1.75, mx6 1.9 and mx7 3.35.
            theCalculators["mx2"] = delegate(SGSizeManager sm)
            {
                return sm["x2"];
            };

            theCalculators["mx3"] = delegate(SGSizeManager sm)
            {
                return sm["x3"] + sm["md"];
            };


            theCalculators["mx4"] = delegate(SGSizeManager sm)
            {
                return (sm["x3"] + sm["x4"]) / 2.0;
            };

            theCalculators["mx5"] = delegate(SGSizeManager sm)
            {
                return sm["x4"] - sm["md"];
            };

            theCalculators["mx6"] = delegate(SGSizeManager sm)
            {
                return sm["x5"];
            };

            theCalculators["mx7"] = delegate(SGSizeManager sm)
            {
                return sm["x6"] - sm["md"];
            };

            // With the defaults the vertical points are my1 2.05, my2 2.25, my3 2.3 and my4 2.35,
            // and mys is 2.2, midway between y2 and y4.
            theCalculators["my1"] = delegate(SGSizeManager sm)
            {
                return sm["y2"] + sm["md"];
            };

            theCalculators["my2"] = delegate(SGSizeManager sm)
            {
                return sm["y3"] + sm["md"];
            };

            theCalculators["my3"] = delegate(SGSizeManager sm)
            {
                return (sm["y3"] + sm["y4"]) / 2.0;
            };

            theCalculators["my4"] = delegate(SGSizeManager sm)
            {
                return sm["y4"] - sm["md"];
            };

            theCalculators["mys"] = delegate(SGSizeManager sm)
            {
                return (sm["y2"] + sm["y4"]) / 2.0;
            };


            individualValidators["w1 >= 0.01"] = delegate(SGSizeManager sm)
            {
                return sm["w1"] >= 0.01;
            };

            // w2, w4 and h2 may be exactly zero, while every other size keeps the 0.01 floor.
            individualValidators["w2 >= 0.0"] = delegate(SGSizeManager sm)
            {
                return sm["w2"] >= 0.0;
            };

            individualValidators["w3 >= 0.01"] = delegate(SGSizeManager sm)
            {
                return sm["w3"] >= 0.01;
            };

            individualValidators["w4 >= 0.0"] = delegate(SGSizeManager sm)
            {
                return sm["w4"] >= 0.0;
            };

            individualValidators["w5 >= 0.01"] = delegate(SGSizeManager sm)
            {
                return sm["w5"] >= 0.01;
            };

            individualValidators["h1 >= 0.01"] = delegate(SGSizeManager sm)
            {
                return sm["h1"] >= 0.01;
            };

            individualValidators["h2 >= 0.0"] = delegate(SGSizeManager sm)
            {
                return sm["h2"] >= 0.0;
            };

            individualValidators["h3 >= 0.01"] = delegate(SGSizeManager sm)
            {
                return sm["h3"] >= 0.01;
            };

            individualValidators["md >= 0.01"] = delegate(SGSizeManager sm)
            {
                return sm["md"] >= 0.01;
            };


            // At least one of h2 and w2 must be positive: h2 0 with w2 0.1 passes, but both at 0
            // fails. The next rule applies the same check to w4.
            collectiveValidators["h2 och w2 får ej vara 0.0 samtidigt"] = delegate(SGSizeManager sm)
            {
                return sm["h2"] > 0.0 || sm["w2"] > 0.0;
            };

            collectiveValidators["h2 och w4 får ej vara 0.0 samtidigt"] = delegate(SGSizeManager sm)
            {
                return sm["h2"] > 0.0 || sm["w4"] > 0.0;
            };

        }
    }
}

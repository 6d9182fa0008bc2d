/*
 * Builds a two-dimensional outline from named sizes registered as spans between named points. On
 * the x axis, w6 places x2, and both an xx chain (w1 to w4, with inset w5) and an x row (w7, w8)
 * start from it. On the y axis, y2 is a fixed distance above y1, and h5, h4, h3, h2 and h1 stack
 * above it. A trigonometric offset dl, computed from h7, w7 and h5, shifts x2, x5 and x6 into x2d,
 * x5d and x6d. The mx and my points sit md from an edge, on an edge, or at a midpoint. The public
 * constructor adds sizes, registers calculators and validators, then calls ReCalc; the protected
 * one only registers.
 */
using System;

using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.StructureGeometry {
    [CanonicalTargetAttribute("C2C62C89-3E55-4819-8E49-91DBD5F2076F", Scope.Deep)]
    public class SGSMSlab11a : SGSizeManager {
        /// <summary>
        /// Only the calculators and validators are registered here; no sizes are added and ReCalc
        /// is not called.
        /// </summary>
        protected SGSMSlab11a(CanonicalTargetAttribute ct) : base(ct) {
            InitCalVal();
        }
        public SGSMSlab11a()
            : base() {
            InitSizes();
            InitCalVal();
            // ReCalc follows both registrations because every derived point reads sizes or other
            // points through sm.
            ReCalc();
        }

        void InitSizes() {
            AddSize("w1", "w1", 0.05, true, "xx1", "xx2", 2, SizeDef.TypeEnum.StructureSize, true);
            AddSize("w2", "w2", 0.1, true, "xx2", "xx3", 2, SizeDef.TypeEnum.StructureSize, true);
            AddSize("w3", "w3", 0.05, true, "xx3", "xx4", 2, SizeDef.TypeEnum.StructureSize, true);
            AddSize("w4", "w4", 1.5, true, "xx4", "xx5", 2, SizeDef.TypeEnum.StructureSize, true);
            AddSize("w5", "w5", 0.03, true, "xx4s", "xx4", 1, SizeDef.TypeEnum.StructureSize, true);
            AddSize("w6", "w6", 1.5, true, "x1", "x2", -1, SizeDef.TypeEnum.StructureSize, true);
            // w7 and w8 extend an x row from x2 to x5 to x6, apart from the xx chain that also
            // starts at x2.
            AddSize("w7", "w7", 0.2, true, "x2", "x5", -1, SizeDef.TypeEnum.StructureSize, true);
            AddSize("w8", "w8", 0.2, true, "x5", "x6", -1, SizeDef.TypeEnum.StructureSize, true);

            AddSize("h1", "h1", 0.2, false, "yy5", "yy6", 1, SizeDef.TypeEnum.StructureSize, true);
            AddSize("h2", "h2", 0.5, false, "yy4", "yy5", 1, SizeDef.TypeEnum.StructureSize, true);
            AddSize("h3", "h3", 1.5, false, "yy3", "yy4", 1, SizeDef.TypeEnum.StructureSize, true);
            AddSize("h4", "h4", 0.2, false, "y3", "yy3", 1, SizeDef.TypeEnum.StructureSize, true);
            AddSize("h5", "h5", 0.2, false, "y2", "y3", 1, SizeDef.TypeEnum.StructureSize, true);
            AddSize("h6", "h6", 0.07, false, "yy5", "yy5s", -1, SizeDef.TypeEnum.StructureSize, true);
            // h7 is measured downward from y3, matching the calculator y3d = y3 - h7.
            AddSize("h7", "h7", 0.1, false, "y3d", "y3", -1, SizeDef.TypeEnum.StructureSize, true);

            AddSize("md", Xlator.XI("98f28233-0608-4948-bdee-6207d5203e15", "Positioneringsdjup"), 0.05, false, "y1", "y2", 1, SizeDef.TypeEnum.MeasurementSize, false);
        }

        void InitCalVal() {
            // Let theta = atan2(w7, h5), whose tangent is w7 / h5. Then tan(pi/4 - theta/2) equals
            // (1 - sin theta) / cos theta, and dl is h7 times that. With the defaults w7 = h5 =
            // 0.2, theta = pi/4 and dl = 0.1 * tan(pi/8) ≈ 0.0414. With w7 = 0, dl equals h7. dl
            // shrinks toward 0 as w7 grows relative to h5.
            theCalculators["dl"] = new Calculator((sm) => sm["h7"] * Math.Tan (Math.PI/4.0 - Math.Atan2(sm["w7"], sm["h5"]) /2.0));


            theCalculators["x1"] = new Calculator((sm) => 0.0);
            theCalculators["x2"] = new Calculator((sm) => sm["x1"] + sm["w6"]);
            // The xx chain starts at x2 rather than 0, so w6 shifts all of it. The defaults give
            // xx1 = 1.5, xx2 = 1.55, xx3 = 1.65, xx4 = 1.7, xx5 = 3.2 and xx4s = 1.67.
            theCalculators["xx1"] = new Calculator((sm) => sm["x2"]);
            theCalculators["xx2"] = new Calculator((sm) => sm["xx1"] + sm["w1"]);
            theCalculators["xx3"] = new Calculator((sm) => sm["xx2"] + sm["w2"]);
            theCalculators["xx4"] = new Calculator((sm) => sm["xx3"] + sm["w3"]);
            theCalculators["xx5"] = new Calculator((sm) => sm["xx4"] + sm["w4"]);
            theCalculators["xx4s"] = new Calculator((sm) => sm["xx4"] - sm["w5"]);
            // The defaults give x5 = 1.7 and x6 = 1.9. x4 copies xx5 (3.2) and has no size of its
            // own.
            theCalculators["x5"] = new Calculator((sm) => sm["x2"] + sm["w7"]);
            theCalculators["x6"] = new Calculator((sm) => sm["x5"] + sm["w8"]);
            theCalculators["x4"] = new Calculator((sm) => sm["xx5"]);

            // x2d moves left by dl, while x5d and x6d move right by it. The defaults give about
            // 1.4586, 1.7414 and 1.9414.
            theCalculators["x2d"] = new Calculator((sm) => sm["x2"] - sm["dl"]);

            theCalculators["x5d"] = new Calculator((sm) => sm["x5"] + sm["dl"]);
            theCalculators["x6d"] = new Calculator((sm) => sm["x6"] + sm["dl"]);

            theCalculators["y1"] = new Calculator((sm) => 0.0);
            // y2 sits a fixed 2.0 above y1 and reads no size. md is declared from y1 to y2, yet it
            // does not move y2.
            theCalculators["y2"] = new Calculator((sm) => sm["y1"] + 2.0);
            // The defaults give y3 = 2.2, yy3 = 2.4, yy4 = 3.9, yy5 = 4.4 and yy6 = 4.6.
            theCalculators["y3"] = new Calculator((sm) => sm["y2"] + sm["h5"]);
            theCalculators["yy3"] = new Calculator((sm) => sm["y3"] + sm["h4"]);
            theCalculators["yy4"] = new Calculator((sm) => sm["yy3"] + sm["h3"]);
            theCalculators["yy5"] = new Calculator((sm) => sm["yy4"] + sm["h2"]);
            theCalculators["yy6"] = new Calculator((sm) => sm["yy5"] + sm["h1"]);

            // y2d and y3d lie h7 below y2 and y3, at 1.9 and 2.1 by default.
            theCalculators["y2d"] = new Calculator((sm) => sm["y2"] - sm["h7"]);
            theCalculators["y3d"] = new Calculator((sm) => sm["y3"] - sm["h7"]);

            theCalculators["yy5s"] = new Calculator((sm) => sm["yy5"] + sm["h6"]);

            // The defaults give mx1 to mx6 as 1.6, 1.6, 1.6, 1.62, 1.7 and 3.15. The first three
            // coincide because w2 = 2 * md.
            theCalculators["mx1"] = new Calculator((sm) => sm["xx2"] + sm["md"]);
            theCalculators["mx2"] = new Calculator((sm) => (sm["xx2"] + sm["xx3"]) / 2.0);
            theCalculators["mx3"] = new Calculator((sm) => sm["xx3"] - sm["md"]);
            theCalculators["mx4"] = new Calculator((sm) => sm["xx4s"] - sm["md"]);
            theCalculators["mx5"] = new Calculator((sm) => sm["xx4"]);
            theCalculators["mx6"] = new Calculator((sm) => sm["xx5"] - sm["md"]);
            // The defaults give my1 to my8 as 2.45, 3.15, 3.85, 3.95, 4.45, 4.52, (4.47 + 4.6) / 2
            // = 4.535 and 4.55.
            theCalculators["my1"] = new Calculator((sm) => sm["yy3"] + sm["md"]);
            theCalculators["my2"] = new Calculator((sm) => (sm["yy3"] + sm["yy4"]) / 2.0);
            theCalculators["my3"] = new Calculator((sm) => sm["yy4"] - sm["md"]);
            theCalculators["my4"] = new Calculator((sm) => sm["yy4"] + sm["md"]);
            theCalculators["my5"] = new Calculator((sm) => sm["yy5"] + sm["md"]);
            theCalculators["my6"] = new Calculator((sm) => sm["yy5s"] + sm["md"]);
            theCalculators["my7"] = new Calculator((sm) => (sm["yy5s"] + sm["yy6"]) / 2.0);
            theCalculators["my8"] = new Calculator((sm) => sm["yy6"] - sm["md"]);

            individualValidators["w1 >= 0.01"] = new Validator((sm) => sm["w1"] >= 0.01);
            individualValidators["w2 >= 0.01"] = new Validator((sm) => sm["w2"] >= 0.01);
            individualValidators["w3 >= 0.01"] = new Validator((sm) => sm["w3"] >= 0.01);
            individualValidators["w4 >= 0.01"] = new Validator((sm) => sm["w4"] >= 0.01);
            individualValidators["w5 >= 0.01"] = new Validator((sm) => sm["w5"] >= 0.01);
            individualValidators["w6 >= 0.01"] = new Validator((sm) => sm["w6"] >= 0.01);
            individualValidators["w7 >= 0.01"] = new Validator((sm) => sm["w7"] >= 0.01);
            // w8 alone may be zero, which lets x6 coincide with x5 and x6d with x5d.
            individualValidators["w8 >= 0.0"] = new Validator((sm) => sm["w8"] >= 0.0);
            individualValidators["h1 >= 0.01"] = new Validator((sm) => sm["h1"] >= 0.01);
            individualValidators["h2 >= 0.01"] = new Validator((sm) => sm["h2"] >= 0.01);
            individualValidators["h3 >= 0.01"] = new Validator((sm) => sm["h3"] >= 0.01);
            individualValidators["h4 >= 0.01"] = new Validator((sm) => sm["h4"] >= 0.01);
            individualValidators["h5 >= 0.01"] = new Validator((sm) => sm["h5"] >= 0.01);
            individualValidators["h6 >= 0.01"] = new Validator((sm) => sm["h6"] >= 0.01);
            individualValidators["h7 >= 0.01"] = new Validator((sm) => sm["h7"] >= 0.01);
            individualValidators["md >= 0.01"] = new Validator((sm) => sm["md"] >= 0.01);

            // Since xx4s = xx3 + w3 - w5, this keeps xx4s right of xx3. The next check likewise
            // keeps yy5s below yy6.
            collectiveValidators["w5 < w3"] = new Validator((sm) => sm["w5"] < sm["w3"]);
            collectiveValidators["h6 < h1"] = new Validator((sm) => sm["h6"] < sm["h1"]);
        }
    }
}

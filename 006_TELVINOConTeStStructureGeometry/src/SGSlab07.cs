/*
 * Size managers for six slab cross-sections. Each class registers named widths and heights,
 * defines every coordinate as a sum or difference that chains back to a zero base at x1 or y1, and
 * adds validators that reject sizes below 0.01. Most classes also register an md size of
 * MeasurementSize type, which no coordinate is built from; the calculators use it only to offset
 * the mx and my points inward from edges or around midpoints. The public constructors add the
 * sizes, register calculators and validators, and then call ReCalc. The protected constructors
 * that take a CanonicalTargetAttribute register calculators and validators but add no sizes.
 */
using TELVINO.ConTeSt.Serialization;

using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.StructureGeometry {
    //---------------------------------------------------------------------
    //---------------------------------------------------------------------
    [CanonicalTarget("E1C304C2-D896-4DD7-8029-AB1806FBE96B", Scope.public2)]
    //---------------------------------------------------------------------
    public class SGSMSlab07 : SGSizeManager {
        //-----------------------------------------------------------------
        protected SGSMSlab07(
            CanonicalTargetAttribute ct
            )
            : base(ct) {
            // Only calculators and validators are registered here; InitSizes and ReCalc are not
            // called.
            InitCalVal();
        }
        //-----------------------------------------------------------------
        public SGSMSlab07() {
            // Sizes are added before the calculators that read them, and ReCalc runs last.
            InitSizes();
            InitCalVal();

            ReCalc();
        }
        //-----------------------------------------------------------------
        void InitSizes() {
            // w1 and w2 step forward from x1 through x2 to x3, while w3 spans from x2s to x2, a
            // point that InitCalVal places w3 back from x2.
            AddSize("w1", "w1", 0.2, true, "x1", "x2", -2);
            AddSize("w2", "w2", 1.5, true, "x2", "x3", -2);
            AddSize("w3", "w3", 0.05, true, "x2s", "x2", -1);

            AddSize("h1", "h1", 0.2, false, "y3", "y4", 1);
            AddSize("h2", "h2", 0.05, false, "y2", "y3", 1);
            AddSize("h3", "h3", 1.45, false, "y1", "y2", 1);
            // h4 spans upward from y3 to y3s, inside the layer that h1 covers from y3 to y4.
            AddSize("h4", "h4", 0.1, false, "y3", "y3s", -1);

            // md is added as a MeasurementSize and is passed false where the other sizes in this
            // call pass true; no coordinate calculator adds it, and it serves only as the inward
            // offset of the mx and my points.
            AddSize("md", Xlator.XI("4138b430-9dcc-491e-9f21-55e8adee582d", "Positioneringsdjup"),
                0.03, false, "y1", "y2", 1,
                SizeDef.TypeEnum.MeasurementSize, false, false
                );

        }
        //-----------------------------------------------------------------
        void InitCalVal() {
            // With the defaults this gives x1 = 0, x2 = 0.2 and x3 = 1.7.
            theCalculators["x1"] = sm => 0; //base for x1

            theCalculators["x2"] = sm => sm["x1"] + sm["w1"];

            theCalculators["x3"] = sm => sm["x2"] + sm["w2"];

            // x2s is measured back from x2: with the defaults 0.2 − 0.05 = 0.15.
            theCalculators["x2s"] = sm => sm["x2"] - sm["w3"];



            // With the defaults y1 = 0, y2 = 1.45, y3 = 1.5 and y4 = 1.7.
            theCalculators["y1"] = sm => 0; //base for y1

            theCalculators["y2"] = sm => sm["y1"] + sm["h3"];

            theCalculators["y3"] = sm => sm["y2"] + sm["h2"];

            theCalculators["y4"] = sm => sm["y3"] + sm["h1"];

            // y3s is measured up from y3: with the defaults 1.5 + 0.1 = 1.6.
            theCalculators["y3s"] = sm => sm["y3"] + sm["h4"];




            // With md = 0.03 these give mx1 = 0.03, mx2 = 0.15 − 0.03 = 0.12, mx3 = 0.2 exactly at
            // x2, and mx4 = 1.7 − 0.03 = 1.67.
            theCalculators["mx1"] = sm => sm["x1"] + sm["md"];

            theCalculators["mx2"] = sm => sm["x2s"] - sm["md"];

            theCalculators["mx3"] = sm => sm["x2"];

            theCalculators["mx4"] = sm => sm["x3"] - sm["md"];




            // With the defaults my1 = 1.5 + 0.03 = 1.53 and my2 = 1.6 + 0.03 = 1.63.
            theCalculators["my1"] = sm => sm["y3"] + sm["md"];

            theCalculators["my2"] = sm => sm["y3s"] + sm["md"];

            // This is the midpoint between y3s and y4: (1.6 + 1.7) / 2 = 1.65.
            theCalculators["my3"] = sm => (sm["y3s"] + sm["y4"]) / 2;

            theCalculators["my4"] = sm => sm["y4"] - sm["md"];



            // Each individual validator tests one size against the 0.01 floor, and its key holds
            // the rule's text.
            individualValidators["w1 >= 0.01"] = sm => sm["w1"] >= 0.01;

            individualValidators["w2 >= 0.01"] = sm => sm["w2"] >= 0.01;

            individualValidators["w3 >= 0.01"] = sm => sm["w3"] >= 0.01;




            individualValidators["h1 >= 0.01"] = sm => sm["h1"] >= 0.01;

            individualValidators["h2 >= 0.01"] = sm => sm["h2"] >= 0.01;

            individualValidators["h3 >= 0.01"] = sm => sm["h3"] >= 0.01;

            individualValidators["h4 >= 0.01"] = sm => sm["h4"] >= 0.01;



            individualValidators["md >= 0.01"] = sm => sm["md"] >= 0.01;




            // Since x2s = x1 + w1 − w3, this rule keeps x2s to the right of x1; the defaults pass
            // because 0.05 < 0.2.
            collectiveValidators["w3 < w1"] = sm => sm["w3"] < sm["w1"];

            // Since y3s = y3 + h4 and y4 = y3 + h1, this rule keeps y3s below y4; the defaults put
            // y3s at 1.6, under y4 at 1.7.
            collectiveValidators["h4 < h1"] = sm => sm["h4"] < sm["h1"];
        }
    }


    //---------------------------------------------------------------------
    //---------------------------------------------------------------------
    [CanonicalTarget("EA60653D-8722-4C20-B427-6E288B678473", Scope.public2)]
    //---------------------------------------------------------------------
    public class SGSMSlab06 : SGSizeManager {
        //-----------------------------------------------------------------
        protected SGSMSlab06(
            CanonicalTargetAttribute ct
            )
            : base(ct) {
            // The protected path registers calculators and validators without adding sizes or
            // recalculating.
            InitCalVal();
        }
        //-----------------------------------------------------------------
        public SGSMSlab06() {
            // Sizes first, then calculators and validators, then ReCalc.
            InitSizes();
            InitCalVal();

            ReCalc();
        }
        //-----------------------------------------------------------------
        void InitSizes() {
            // Two widths step along x. Four heights stack along y with h4 at the bottom and h1 at
            // the top.
            AddSize("w1", "w1", 0.2, true, "x1", "x2", -1);
            AddSize("w2", "w2", 1.5, true, "x2", "x3", -1);

            AddSize("h1", "h1", 0.2, false, "y4", "y5", 1);
            AddSize("h2", "h2", 0.05, false, "y3", "y4", 1);
            AddSize("h3", "h3", 0.15, false, "y2", "y3", 1);
            AddSize("h4", "h4", 1.5, false, "y1", "y2", 1);

            // md defaults to 0.05 and is used only as the offset of the measurement points.
            AddSize("md", Xlator.XI("676a98e5-6d0d-4de9-9380-cb25b90b3a2e", "Positioneringsdjup"),
                0.05, false, "y1", "y2", 1,
                SizeDef.TypeEnum.MeasurementSize, false, false
                );

        }
        //-----------------------------------------------------------------
        void InitCalVal() {
            // With the defaults this gives x1 = 0, x2 = 0.2 and x3 = 1.7.
            theCalculators["x1"] = sm => 0; //base for x1

            theCalculators["x2"] = sm => sm["x1"] + sm["w1"];

            theCalculators["x3"] = sm => sm["x2"] + sm["w2"];


            // The heights stack from the bottom: y1 = 0, y2 = 1.5, y3 = 1.65, y4 = 1.7 and y5 =
            // 1.9.
            theCalculators["y1"] = sm => 0; //base for y1

            theCalculators["y2"] = sm => sm["y1"] + sm["h4"];

            theCalculators["y3"] = sm => sm["y2"] + sm["h3"];

            theCalculators["y4"] = sm => sm["y3"] + sm["h2"];

            theCalculators["y5"] = sm => sm["y4"] + sm["h1"];




            // With md = 0.05 these give mx1 = 0.05, mx2 = 0.1 at the middle of w1, mx3 = 0.15 and
            // mx4 = 1.65.
            theCalculators["mx1"] = sm => sm["x1"] + sm["md"];

            theCalculators["mx2"] = sm => (sm["x1"] + sm["x2"]) / 2;

            theCalculators["mx3"] = sm => sm["x2"] - sm["md"];

            theCalculators["mx4"] = sm => sm["x3"] - sm["md"];




            // These points lie in the top layer from y4 to y5: my1 = 1.75, my2 = 1.8 at its
            // middle, and my3 = 1.85.
            theCalculators["my1"] = sm => sm["y4"] + sm["md"];

            theCalculators["my2"] = sm => (sm["y4"] + sm["y5"]) / 2;

            theCalculators["my3"] = sm => sm["y5"] - sm["md"];



            // This class registers only single-size checks and no collective validators.
            individualValidators["w1 >= 0.01"] = sm => sm["w1"] >= 0.01;

            individualValidators["w2 >= 0.01"] = sm => sm["w2"] >= 0.01;




            individualValidators["h1 >= 0.01"] = sm => sm["h1"] >= 0.01;

            individualValidators["h2 >= 0.01"] = sm => sm["h2"] >= 0.01;

            individualValidators["h3 >= 0.01"] = sm => sm["h3"] >= 0.01;

            individualValidators["h4 >= 0.01"] = sm => sm["h4"] >= 0.01;



            individualValidators["md >= 0.01"] = sm => sm["md"] >= 0.01;
        }
    }

    //---------------------------------------------------------------------
    //---------------------------------------------------------------------
    [CanonicalTarget("3DA89E79-0DAD-4B82-AD73-7A28B81B1058", Scope.public2)]
    //---------------------------------------------------------------------
    public class SGSMSlab05 : SGSizeManager {
        //-----------------------------------------------------------------
        protected SGSMSlab05(
            CanonicalTargetAttribute ct
            )
            : base(ct) {
            InitCalVal();
        }
        //-----------------------------------------------------------------
        public SGSMSlab05() {
            InitSizes();
            InitCalVal();

            ReCalc();
        }
        //-----------------------------------------------------------------
        void InitSizes() {
            // Three widths step along x and three heights stack along y, with h3 at the bottom.
            AddSize("w1", "w1", 1.5, true, "x1", "x2", -1);
            AddSize("w2", "w2", 0.2, true, "x2", "x3", -1);
            AddSize("w3", "w3", 1.5, true, "x3", "x4", -1);

            AddSize("h1", "h1", 0.2, false, "y3", "y4", 1);
            AddSize("h2", "h2", 0.2, false, "y2", "y3", 1);
            AddSize("h3", "h3", 1.5, false, "y1", "y2", 1);

            // Here the label is passed as a plain string, not through Xlator.XI as in the other
            // slab classes.
            AddSize("md", "Positioneringsdjup",
                0.05, false, "y1", "y2", 1,
                SizeDef.TypeEnum.MeasurementSize, false, false
                );

        }
        //-----------------------------------------------------------------
        void InitCalVal() {
            // With the defaults this gives x1 = 0, x2 = 1.5, x3 = 1.7 and x4 = 3.2.
            theCalculators["x1"] = sm => 0; //base for x1

            theCalculators["x2"] = sm => sm["x1"] + sm["w1"];

            theCalculators["x3"] = sm => sm["x2"] + sm["w2"];

            theCalculators["x4"] = sm => sm["x3"] + sm["w3"];


            // With the defaults this gives y1 = 0, y2 = 1.5, y3 = 1.7 and y4 = 1.9.
            theCalculators["y1"] = sm => 0; //base for y1

            theCalculators["y2"] = sm => sm["y1"] + sm["h3"];

            theCalculators["y3"] = sm => sm["y2"] + sm["h2"];

            theCalculators["y4"] = sm => sm["y3"] + sm["h1"];




            // With md = 0.05 these give mx1 = 0.05, mx2 = 1.6 at the middle of w2, and mx3 = 3.15,
            // inset from the far edge.
            theCalculators["mx1"] = sm => sm["x1"] + sm["md"];

            theCalculators["mx2"] = sm => (sm["x2"] + sm["x3"]) / 2;

            theCalculators["mx3"] = sm => sm["x4"] - sm["md"];




            // These points lie in the top layer from y3 to y4: my1 = 1.75, my2 = 1.8 and my3 =
            // 1.85.
            theCalculators["my1"] = sm => sm["y3"] + sm["md"];

            theCalculators["my2"] = sm => (sm["y3"] + sm["y4"]) / 2;

            theCalculators["my3"] = sm => sm["y4"] - sm["md"];



            individualValidators["w1 >= 0.01"] = sm => sm["w1"] >= 0.01;

            individualValidators["w2 >= 0.01"] = sm => sm["w2"] >= 0.01;

            individualValidators["w3 >= 0.01"] = sm => sm["w3"] >= 0.01;



            individualValidators["h1 >= 0.01"] = sm => sm["h1"] >= 0.01;

            individualValidators["h2 >= 0.01"] = sm => sm["h2"] >= 0.01;

            individualValidators["h3 >= 0.01"] = sm => sm["h3"] >= 0.01;



            individualValidators["md >= 0.01"] = sm => sm["md"] >= 0.01;
        }
    }

    //---------------------------------------------------------------------
    //---------------------------------------------------------------------
    [CanonicalTarget("BB079063-602E-42C0-8BFA-769B41938C1E", Scope.public2)]
    //---------------------------------------------------------------------
    public class SGSMSlab04 : SGSizeManager {
        //-----------------------------------------------------------------
        protected SGSMSlab04(
            CanonicalTargetAttribute ct
            )
            : base(ct) {
            // Calculators and validators only; no sizes are added and no ReCalc runs on this path.
            InitCalVal();
        }
        //-----------------------------------------------------------------
        public SGSMSlab04() {
            InitSizes();
            InitCalVal();

            ReCalc();
        }
        //-----------------------------------------------------------------
        void InitSizes() {
            // Three widths along x and two heights along y, with h2 at the bottom.
            AddSize("w1", "w1", 1.5, true, "x1", "x2", -1);
            AddSize("w2", "w2", 0.2, true, "x2", "x3", -1);
            AddSize("w3", "w3", 1.5, true, "x3", "x4", -1);

            AddSize("h1", "h1", 0.2, false, "y2", "y3", 1);
            AddSize("h2", "h2", 1.5, false, "y1", "y2", 1);

            AddSize("md", Xlator.XI("c202c189-2942-4b8f-aa2c-af2b72c19943", "Positioneringsdjup"),
                0.05, false, "y1", "y2", 1,
                SizeDef.TypeEnum.MeasurementSize, false, false
                );

        }
        //-----------------------------------------------------------------
        void InitCalVal() {
            // With the defaults x runs 0, 1.5, 1.7, 3.2, and y runs 0, 1.5, 1.7.
            theCalculators["x1"] = sm => 0; //base for x1

            theCalculators["x2"] = sm => sm["x1"] + sm["w1"];

            theCalculators["x3"] = sm => sm["x2"] + sm["w2"];

            theCalculators["x4"] = sm => sm["x3"] + sm["w3"];


            theCalculators["y1"] = sm => 0; //base for y1

            theCalculators["y2"] = sm => sm["y1"] + sm["h2"];

            theCalculators["y3"] = sm => sm["y2"] + sm["h1"];




            // The five x points are set md in from the outer edges and from both sides of w2, plus
            // one at w2's middle: 0.05, 1.55, 1.6, 1.65 and 3.15.
            theCalculators["mx1"] = sm => sm["x1"] + sm["md"];

            theCalculators["mx2"] = sm => sm["x2"] + sm["md"];

            theCalculators["mx3"] = sm => (sm["x2"] + sm["x3"]) / 2;

            theCalculators["mx4"] = sm => sm["x3"] - sm["md"];

            theCalculators["mx5"] = sm => sm["x4"] - sm["md"];




            // These points lie in the top layer from y2 to y3: my1 = 1.55, my2 = 1.6 and my3 =
            // 1.65.
            theCalculators["my1"] = sm => sm["y2"] + sm["md"];

            theCalculators["my2"] = sm => (sm["y2"] + sm["y3"]) / 2;

            theCalculators["my3"] = sm => sm["y3"] - sm["md"];



            individualValidators["w1 >= 0.01"] = sm => sm["w1"] >= 0.01;

            individualValidators["w2 >= 0.01"] = sm => sm["w2"] >= 0.01;

            individualValidators["w3 >= 0.01"] = sm => sm["w3"] >= 0.01;



            individualValidators["h1 >= 0.01"] = sm => sm["h1"] >= 0.01;

            individualValidators["h2 >= 0.01"] = sm => sm["h2"] >= 0.01;



            individualValidators["md >= 0.01"] = sm => sm["md"] >= 0.01;
        }
    }


    //---------------------------------------------------------------------
    //---------------------------------------------------------------------
    [CanonicalTarget("4C10A1B3-584A-4A1F-94E0-3638F7E0227F", Scope.public2)]
    //---------------------------------------------------------------------
    public class SGSMSlab01 : SGSizeManager {
        //-----------------------------------------------------------------
        protected SGSMSlab01(
            CanonicalTargetAttribute ct
            )
            : base(ct) {
            // Registers calculators and validators without adding the h1 and md sizes.
            InitCalVal();
        }
        //-----------------------------------------------------------------
        public SGSMSlab01() {
            InitSizes();
            InitCalVal();

            ReCalc();
        }
        //-----------------------------------------------------------------
        void InitSizes() {
            // h1 is the only geometric size; the width has no size of its own and InitCalVal
            // derives it from h1.
            AddSize("h1", "h1", 0.2, false, "y1", "y2", 1);

            AddSize("md", Xlator.XI("d3a11d5a-9218-4e45-b3f0-9e553688867a", "Positioneringsdjup"),
                0.05, false, "y1", "y2", 1,
                SizeDef.TypeEnum.MeasurementSize, false, false
                );

        }
        //-----------------------------------------------------------------
        void InitCalVal() {
            theCalculators["x1"] = sm => 0; //base for x1

            // The width is twice h1, so with the default h1 = 0.2, x2 = 0.4, and it changes
            // whenever h1 changes.
            theCalculators["x2"] = sm => sm["x1"] + sm["h1"] * 2;


            theCalculators["y1"] = sm => 0; //base for y1

            theCalculators["y2"] = sm => sm["y1"] + sm["h1"];




            // The single x point is the middle of the width: (0 + 0.4) / 2 = 0.2.
            theCalculators["mx1"] = sm => (sm["x1"] + sm["x2"]) / 2;



            // With the defaults my1 = 0.05, my2 = 0.1 and my3 = 0.15, set md in from the bottom,
            // at the middle, and md in from the top.
            theCalculators["my1"] = sm => sm["y1"] + sm["md"];

            theCalculators["my2"] = sm => (sm["y1"] + sm["y2"]) / 2;

            theCalculators["my3"] = sm => sm["y2"] - sm["md"];



            // Only h1 and md are checked.
            individualValidators["h1 >= 0.01"] = sm => sm["h1"] >= 0.01;

            individualValidators["md >= 0.01"] = sm => sm["md"] >= 0.01;
        }
    }

    //---------------------------------------------------------------------
    //---------------------------------------------------------------------
    [CanonicalTarget("A6EC6BE1-3818-486B-83AF-C10935843EAA", Scope.public2)]
    //---------------------------------------------------------------------
    public class SGSMSlab02 : SGSizeManager {
        //-----------------------------------------------------------------
        protected SGSMSlab02(
            CanonicalTargetAttribute ct
            )
            : base(ct) {
            InitCalVal();
        }
        //-----------------------------------------------------------------
        public SGSMSlab02() {
            InitSizes();
            InitCalVal();

            ReCalc();
        }
        //-----------------------------------------------------------------
        void InitSizes() {
            // Two stacked heights, with h2 at the bottom from y1 to y2 and h1 above it from y2 to
            // y3.
            AddSize("h1", "h1", 0.2, false, "y2", "y3", 1);
            AddSize("h2", "h2", 0.2, false, "y1", "y2", 1);

            AddSize("md", Xlator.XI("4a982f96-50a9-4ac4-b531-563def1b36d5", "Positioneringsdjup"),
                0.05, false, "y1", "y2", 1,
                SizeDef.TypeEnum.MeasurementSize, false, false
                );

        }
        //-----------------------------------------------------------------
        void InitCalVal() {
            theCalculators["x1"] = sm => 0; //base for x1

            // The width is half the total height: with the defaults (0.2 + 0.2) × 0.5 = 0.2.
            theCalculators["x2"] = sm => sm["x1"] + (sm["h1"] + sm["h2"]) * 0.5;


            theCalculators["y1"] = sm => 0; //base for y1

            // With the defaults y1 = 0, y2 = 0.2 and y3 = 0.4.
            theCalculators["y2"] = sm => sm["y1"] + sm["h2"];

            theCalculators["y3"] = sm => sm["y2"] + sm["h1"];




            // The middle of the width: (0 + 0.2) / 2 = 0.1.
            theCalculators["mx1"] = sm => (sm["x1"] + sm["x2"]) / 2;



            // These points lie only in the upper layer from y2 to y3: my1 = 0.25, my2 = 0.3 and
            // my3 = 0.35.
            theCalculators["my1"] = sm => sm["y2"] + sm["md"];

            theCalculators["my2"] = sm => (sm["y2"] + sm["y3"]) / 2;

            theCalculators["my3"] = sm => sm["y3"] - sm["md"];


            // Each height and md has its own 0.01 floor; nothing here compares them with one
            // another.
            individualValidators["h1 >= 0.01"] = sm => sm["h1"] >= 0.01;

            individualValidators["h2 >= 0.01"] = sm => sm["h2"] >= 0.01;

            individualValidators["md >= 0.01"] = sm => sm["md"] >= 0.01;
        }
    }
}

/*
 * Defines the sizes of a slab cross-section: eleven widths w1–w11, six heights h1–h6 and one
 * measurement size md, each registered with a default value and named start and end points.
 * Calculator delegates derive those points by chaining sizes from zero origins. They build two
 * horizontal rows, xx and x, and a vertical stack, y and yy. They then place the mx and my points
 * offset by md or at midpoints. Validators set a lower bound per size plus cross-size rules. The
 * public constructor registers sizes, then delegates, then calls ReCalc; the protected one
 * registers only the delegates.
 */
using System.Xml.Serialization;

using TELVINO.ConTeSt.Serialization;
using static TELVINO.ConTeSt.MiscNoSer.Xlator;

namespace TELVINO.ConTeSt.StructureGeometry
{
    /// <summary> 
    /// Slab 13b - Släta med nok (m=nonwalkable area)
    /// </summary>
    /// <remarks>
    /// Template för denna typ av klass: Ta kopia av aktuell Slab och skriv om InitSizes (samt eventuellt InitCalval och InitVal) 
    /// </remarks>
    [CanonicalTarget("88020D8A-BBE2-47B3-8A7F-6402B45B280B", Scope.SDK)]
    public class SGSMSlab13b : SGSizeManager
    {
        /// <summary>
        /// "SOAP Constructor"
        /// </summary>
        protected SGSMSlab13b(CanonicalTargetAttribute ct)
            : base(ct)
        {
            // Registers only calculators and validators; unlike the public constructor it adds no
            // sizes and does not call ReCalc.
            InitCalVal();
        }

        /// <summary>
        /// "Normal" Constructor
        /// </summary>
        public SGSMSlab13b()
            : base()
        {
            // Sizes go in first, then the delegates that read them by key, and ReCalc runs last
            // once both are in place.
            InitSizes();
            InitCalVal();

            ReCalc();
        }

        /// <summary>
        /// Init Sizes
        /// </summary>
        private void InitSizes()
        {
            // Arguments are two names, a default, a flag true for each w and false for each h,
            // start and end point keys, an integer, the size type and two flags; the point keys
            // match the calculators, e.g. w1 runs xx1 to xx2 and xx2 is xx1 + w1.
            AddSize("w1", "w1", 1.5, true, "xx1",  "xx2",  2
                   , SizeDef.TypeEnum.StructureSize, true, false);
            AddSize("w2", "w2", 0.1, true, "xx2",  "xx3",  2
                   , SizeDef.TypeEnum.StructureSize, true, false);
            AddSize("w3", "w3", 0.2, true, "xx3",  "xx4",  2
                   , SizeDef.TypeEnum.StructureSize, true, false);
            AddSize("w4", "w4", 0.1, true, "xx4",  "xx5",  2
                   , SizeDef.TypeEnum.StructureSize, true, false);
            AddSize("w5", "w5", 1.5, true, "xx5",  "xx6",  2
                   , SizeDef.TypeEnum.StructureSize, true, false);
            // w6 and w7 are short inner offsets: w6 runs xx2 to xx2s, and w7 runs from xx5s to xx5
            // because xx5s is xx5 - w7 and so lies below xx5.
            AddSize("w6", "w6",0.05, true, "xx2",  "xx2s", 1
                   , SizeDef.TypeEnum.StructureSize, true, false);
            AddSize("w7", "w7",0.05, true, "xx5s", "xx5",  1
                   , SizeDef.TypeEnum.StructureSize, true, false);
            AddSize("w8", "w8", 1.4, true, "x1",   "x2",  -1
                   , SizeDef.TypeEnum.StructureSize, true, false);
            AddSize("w9", "w9", 0.2, true, "x2",   "x3",  -1
                   , SizeDef.TypeEnum.StructureSize, true, false);
            AddSize("w10", "w10", 0.2, true, "x3",  "x4",  -1
                   , SizeDef.TypeEnum.StructureSize, true, false);
            AddSize("w11", "w11", 0.2, true, "x4",  "x5",  -1
                   , SizeDef.TypeEnum.StructureSize, true, false);

            // Heights are listed top down but chain bottom up in the calculators: h5 from y2 to
            // y3, h4 to yy3, then h3, h2 and h1 up to yy6.
            AddSize("h1", "h1",   0.2, false, "yy5",  "yy6",  1
                   , SizeDef.TypeEnum.StructureSize, true, false);
            AddSize("h2", "h2",   0.5, false, "yy4",  "yy5",  1
                   , SizeDef.TypeEnum.StructureSize, true, false);
            AddSize("h3", "h3",   1.5, false, "yy3",  "yy4",  1
                   , SizeDef.TypeEnum.StructureSize, true, false);
            AddSize("h4", "h4",   0.2, false, "y3",   "yy3",  1
                   , SizeDef.TypeEnum.StructureSize, true, false);
            AddSize("h5", "h5",   0.2, false, "y2",   "y3",   1
                   , SizeDef.TypeEnum.StructureSize, true, false);
            AddSize("h6", "h6",  0.07, false, "yy5",  "yy5s", -1
                   , SizeDef.TypeEnum.StructureSize, true, false);

            // md is the only MeasurementSize here and takes its label from XI rather than
            // repeating the key; the mx and my points use it as their offset.
            AddSize("md", XI("e3a5c56b-0dd8-4fdd-9cba-181f5cd5d72a", "Positioneringsdjup"), 0.05, false, "y1", "y2", 1
                   , SizeDef.TypeEnum.MeasurementSize, false, false);
        }

        /// <summary>
        /// Hantera beräkningar och validators
        /// </summary>
        private void InitCalVal()
        {
            #region Calculators
            // Each xx point adds one width to the previous, so the defaults give xx2 1.5, xx3 1.6,
            // xx4 1.8, xx5 1.9 and xx6 3.4.
            theCalculators["xx1"] = delegate(SGSizeManager sm) { return 0.0; };
            theCalculators["xx2"] = delegate(SGSizeManager sm) { return sm["xx1"] + sm["w1"]; };
            theCalculators["xx3"] = delegate(SGSizeManager sm) { return sm["xx2"] + sm["w2"]; };
            theCalculators["xx4"] = delegate(SGSizeManager sm) { return sm["xx3"] + sm["w3"]; };
            theCalculators["xx5"] = delegate(SGSizeManager sm) { return sm["xx4"] + sm["w4"]; };
            theCalculators["xx6"] = delegate(SGSizeManager sm) { return sm["xx5"] + sm["w5"]; };

            // With defaults xx2s = 1.5 + 0.05 = 1.55 and xx5s = 1.9 - 0.05 = 1.85.
            theCalculators["xx2s"] = delegate(SGSizeManager sm) { return sm["xx2"] + sm["w6"]; };
            theCalculators["xx5s"] = delegate(SGSizeManager sm) { return sm["xx5"] - sm["w7"]; };


            theCalculators["x1"] = delegate(SGSizeManager sm) { return 0.0; };
            theCalculators["x2"] = delegate(SGSizeManager sm) { return sm["x1"] + sm["w8"]; };
            theCalculators["x3"] = delegate(SGSizeManager sm) { return sm["x2"] + sm["w9"]; };
            theCalculators["x4"] = delegate(SGSizeManager sm) { return sm["x3"] + sm["w10"]; };
            theCalculators["x5"] = delegate(SGSizeManager sm) { return sm["x4"] + sm["w11"]; };
            // x6 has no width of its own and is pinned to xx6, so both rows end at the same point
            // (3.4 by default).
            theCalculators["x6"] = delegate(SGSizeManager sm) { return sm["xx6"]; };

            theCalculators["y1"] = delegate(SGSizeManager sm) { return 0.0; };
            theCalculators["y2"] = delegate(SGSizeManager sm) { return sm["y1"] + 2.0; };
            theCalculators["y3"] = delegate(SGSizeManager sm) { return sm["y2"] + sm["h5"]; };

            // Above y3 the stack adds h4, h3, h2 and h1, so with defaults yy3 = y3 + 0.2, yy4 = y3
            // + 1.7, yy5 = y3 + 2.2 and yy6 = y3 + 2.4.
            theCalculators["yy3"] = delegate(SGSizeManager sm) { return sm["y3"] + sm["h4"]; };
            theCalculators["yy4"] = delegate(SGSizeManager sm) { return sm["yy3"] + sm["h3"]; };
            theCalculators["yy5"] = delegate(SGSizeManager sm) { return sm["yy4"] + sm["h2"]; };
            theCalculators["yy6"] = delegate(SGSizeManager sm) { return sm["yy5"] + sm["h1"]; };

            theCalculators["yy5s"] = delegate(SGSizeManager sm) { return sm["yy5"] + sm["h6"]; };

            // mx points step md in from a row point or sit at a midpoint; defaults give mx1 0.05,
            // mx2 1.6, mx3 1.65, mx5 1.75, mx6 1.8, mx7 3.35.
            theCalculators["mx1"] = delegate(SGSizeManager sm) { return sm["xx1"] + sm["md"];  };
            theCalculators["mx2"] = delegate(SGSizeManager sm) { return sm["xx2s"] + sm["md"];  };
            theCalculators["mx3"] = delegate(SGSizeManager sm) { return sm["xx3"] + sm["md"]; };
            // Centre of the w3 span: (1.6 + 1.8) / 2 = 1.7 with defaults.
            theCalculators["mx4"] = delegate(SGSizeManager sm) { return (sm["xx3"] + sm["xx4"]) / 2.0; };
            theCalculators["mx5"] = delegate(SGSizeManager sm) { return sm["xx4"] - sm["md"]; };
            theCalculators["mx6"] = delegate(SGSizeManager sm) { return sm["xx5s"] - sm["md"]; };
            theCalculators["mx7"] = delegate(SGSizeManager sm) { return sm["xx6"] - sm["md"]; };


            theCalculators["my1"] = delegate(SGSizeManager sm) { return sm["yy3"] + sm["md"]; };
            theCalculators["my2"] = delegate(SGSizeManager sm) { return (sm["yy3"] + sm["yy4"]) / 2.0; };
            theCalculators["my3"] = delegate(SGSizeManager sm) { return sm["yy4"] - sm["md"]; };
            theCalculators["my4"] = delegate(SGSizeManager sm) { return sm["yy4"] + sm["md"]; };
            theCalculators["my5"] = delegate(SGSizeManager sm) { return sm["yy5"] + sm["md"]; };

            // my6 lies exactly on yy5s with no md offset; my8 is the centre of the band between
            // yy5s and yy6.
            theCalculators["my6"] = delegate(SGSizeManager sm) { return sm["yy5s"]           ; };
            theCalculators["my7"] = delegate(SGSizeManager sm) { return sm["yy5s"] + sm["md"]; };
            theCalculators["my8"] = delegate(SGSizeManager sm) { return (sm["yy5s"] + sm["yy6"]) / 2.0; };
            theCalculators["my9"] = delegate(SGSizeManager sm) { return sm["yy6"] - sm["md"]; };

            #endregion

            #region Validators
            // Each individual validator is keyed by its own condition text and checks one size
            // against a lower bound.
            individualValidators["w1 >= 0.01" ] = delegate(SGSizeManager sm) { return sm["w1"] >= 0.01; };
            individualValidators["w2 >= 0.01" ] = delegate(SGSizeManager sm) { return sm["w2"] >= 0.01; };
            individualValidators["w3 >= 0.01" ] = delegate(SGSizeManager sm) { return sm["w3"] >= 0.01; };
            individualValidators["w4 >= 0.01" ] = delegate(SGSizeManager sm) { return sm["w4"] >= 0.01; };
            individualValidators["w5 >= 0.01" ] = delegate(SGSizeManager sm) { return sm["w5"] >= 0.01; };
            individualValidators["w6 >= 0.01" ] = delegate(SGSizeManager sm) { return sm["w6"] >= 0.01; };
            individualValidators["w7 >= 0.01" ] = delegate(SGSizeManager sm) { return sm["w7"] >= 0.01; };
            individualValidators["w8 >= 0.01" ] = delegate(SGSizeManager sm) { return sm["w8"] >= 0.01; };
            // w9 and w11 may be zero, unlike the other widths; the collective rules below then
            // require h5 to be positive.
            individualValidators["w9 >= 0.0"  ] = delegate(SGSizeManager sm) { return sm["w9"] >= 0.0; };
            individualValidators["w10 >= 0.01"] = delegate(SGSizeManager sm) { return sm["w10"] >= 0.01; };
            individualValidators["w11 >= 0.0" ] = delegate(SGSizeManager sm) { return sm["w11"] >= 0.0; };

            individualValidators["h1 >= 0.01" ] = delegate(SGSizeManager sm) { return sm["h1"] >= 0.01; };
            individualValidators["h2 >= 0.01" ] = delegate(SGSizeManager sm) { return sm["h2"] >= 0.01; };
            individualValidators["h3 >= 0.01" ] = delegate(SGSizeManager sm) { return sm["h3"] >= 0.01; };
            individualValidators["h4 >= 0.01" ] = delegate(SGSizeManager sm) { return sm["h4"] >= 0.01; };
            individualValidators["h5 >= 0.0"  ] = delegate(SGSizeManager sm) { return sm["h5"] >= 0.0; };
            individualValidators["h6 >= 0.01" ] = delegate(SGSizeManager sm) { return sm["h6"] >= 0.01; };

            individualValidators["md >= 0.01" ] = delegate(SGSizeManager sm) { return sm["md"] >= 0.01; };

            // Keeps xx2s = xx2 + w6 strictly below xx3 = xx2 + w2; the next two rules keep xx5s
            // above xx4 and yy5s below yy6 the same way.
            collectiveValidators["w6 < w2" ] = delegate(SGSizeManager sm) { return sm["w6"] < sm["w2"]; };
            collectiveValidators["w7 < w4" ] = delegate(SGSizeManager sm) { return sm["w7"] < sm["w4"]; };
            collectiveValidators["h6 < h1" ] = delegate(SGSizeManager sm) { return sm["h6"] < sm["h1"]; };

            // Passes when h5 or w9 is positive, so the two can't both be zero; the defaults of 0.2
            // and 0.2 pass.
            collectiveValidators["h5 och w9 får ej vara 0.0 samtidigt"] 
                             = delegate(SGSizeManager sm) { return sm["h5"] > 0.0 || sm["w9"] > 0.0; };
            collectiveValidators["h5 och w11 får ej vara 0.0 samtidigt"] 
                             = delegate(SGSizeManager sm) { return sm["h5"] > 0.0 || sm["w11"] > 0.0; };
            #endregion
        }
    }
}

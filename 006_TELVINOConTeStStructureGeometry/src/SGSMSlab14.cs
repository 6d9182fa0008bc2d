/*
 * Defines the sizes of a simpler slab section: five widths w1–w5, two heights h1 and h2 and the
 * measurement size md. Calculators chain the x points from x1 = 0. w2 and w4 both start at x2, so
 * x3 and x4 branch from the same point. The mx and my points are offset by md or placed at a
 * midpoint. The public constructor registers sizes, then delegates, then calls ReCalc; the
 * protected one registers only the delegates.
 */
using System.Xml.Serialization;

using TELVINO.ConTeSt.Serialization;
using static TELVINO.ConTeSt.MiscNoSer.Xlator;

namespace TELVINO.ConTeSt.StructureGeometry
{
    /// <summary> 
    /// Slab 14 - Slätbotten
    /// </summary>
    /// <remarks>
    /// Template för denna typ av klass: Ta kopia av aktuell Slab och skriv om InitSizes (samt eventuellt InitCalval och InitVal) 
    /// </remarks>
    [CanonicalTarget("6495D9BC-1698-41DA-9690-64B6C39939D9", Scope.SDK)]
    public class SGSMSlab14 : SGSizeManager
    {
        /// <summary>
        /// "SOAP Constructor"
        /// </summary>
        protected SGSMSlab14(CanonicalTargetAttribute ct)
            : base(ct)
        {
            // Adds no sizes and skips ReCalc, in contrast to the public constructor.
            InitCalVal();
        }

        /// <summary>
        /// "Normal" Constructor
        /// </summary>
        public SGSMSlab14()
            : base()
        {
            // Sizes first, then the delegates that look them up by key, then ReCalc once both
            // exist.
            InitSizes();
            InitCalVal();

            ReCalc();
        }

        /// <summary>
        /// Init Sizes
        /// </summary>
        private void InitSizes()
        {
            // Every size here takes integer 1; w3 runs x3 to x6, and w4 starts at x2 rather than
            // x3, matching the calculators.
            AddSize("w1", "w1",     0.01, true  , "x1" , "x2" , 1
                   , SizeDef.TypeEnum.StructureSize, true , false);
            AddSize("w2", "w2",     0.1 , true  , "x2" , "x3" , 1
                   , SizeDef.TypeEnum.StructureSize, true , false);
            AddSize("w3", "w3",     1.5 , true  , "x3" , "x6" , 1
                   , SizeDef.TypeEnum.StructureSize, true , false);
            AddSize("w4", "w4",     0.2 , true  , "x2" , "x4" , 1
                   , SizeDef.TypeEnum.StructureSize, true , false);
            AddSize("w5", "w5",     0.05, true  , "x4" , "x5" , 1
                   , SizeDef.TypeEnum.StructureSize, true , false);

            AddSize("h1", "h1",     0.13, false , "y3" , "y4" , 1
                   , SizeDef.TypeEnum.StructureSize, true , false);
            AddSize("h2", "h2",     0.07, false , "y2" , "y3" , 1
                   , SizeDef.TypeEnum.StructureSize, true , false);

            // md, the only MeasurementSize, takes its label from XI and is the offset used by the
            // mx and my points.
            AddSize("md", XI("7430616a-18c1-4267-8b0b-a2c2bf005f45", "Positioneringsdjup"), 0.05, false, "y1" , "y2" , 1
                   , SizeDef.TypeEnum.MeasurementSize, false , false);
		}

        /// <summary>
        /// Hantera beräkningar och validators
        /// </summary>
		private void InitCalVal()
        {
            #region Calculators
            // With defaults x2 0.01, x3 0.11, x4 0.21, x5 0.26 and x6 1.61; x3 and x4 both build
            // on x2.
            theCalculators["x1"] = delegate(SGSizeManager sm) { return 0.0; };
            theCalculators["x2"] = delegate(SGSizeManager sm) { return sm["x1"] + sm["w1"]; };
            theCalculators["x3"] = delegate(SGSizeManager sm) { return sm["x2"] + sm["w2"]; };
            theCalculators["x4"] = delegate(SGSizeManager sm) { return sm["x2"] + sm["w4"]; };
            theCalculators["x5"] = delegate(SGSizeManager sm) { return sm["x4"] + sm["w5"]; };
            theCalculators["x6"] = delegate(SGSizeManager sm) { return sm["x3"] + sm["w3"]; };

            theCalculators["y1"] = delegate(SGSizeManager sm) { return 0.0; };
            theCalculators["y2"] = delegate(SGSizeManager sm) { return sm["y1"] + sm["w1"]; };
            theCalculators["y3"] = delegate(SGSizeManager sm) { return sm["y2"] + sm["h2"]; };
            theCalculators["y4"] = delegate(SGSizeManager sm) { return sm["y3"] + sm["h1"]; };
            theCalculators["y5"] = delegate(SGSizeManager sm) { return sm["y4"] + sm["w1"]; };


            // With defaults mx1 = 0.01 + 0.05 = 0.06, mx2 = 0.21 - 0.05 = 0.16, mx3 = x5 = 0.26
            // with no offset, and mx4 = 1.61 - 0.05 = 1.56.
            theCalculators["mx1"] = delegate(SGSizeManager sm) { return sm["x2"] + sm["md"]; };
            theCalculators["mx2"] = delegate(SGSizeManager sm) { return sm["x4"] - sm["md"]; };
            theCalculators["mx3"] = delegate(SGSizeManager sm) { return sm["x5"]           ; };
            theCalculators["mx4"] = delegate(SGSizeManager sm) { return sm["x6"] - sm["md"]; };

            theCalculators["my1"] = delegate(SGSizeManager sm) { return sm["y2"] + sm["md"]; };
            theCalculators["my2"] = delegate(SGSizeManager sm) { return sm["y3"] + sm["md"]; };
            // Centre of the h1 band between y3 and y4; my1, my2 and my4 step md in from band
            // edges.
            theCalculators["my3"] = delegate(SGSizeManager sm) { return (sm["y3"] + sm["y4"]) / 2.0; };
            theCalculators["my4"] = delegate(SGSizeManager sm) { return sm["y4"] - sm["md"]; };
            #endregion

            #region Validators
            // w1 has the lowest bound, 0.001, below its 0.01 default; no collective validators are
            // registered, so sizes are never checked against each other.
            individualValidators["w1 >= 0.001"] = delegate(SGSizeManager sm) { return sm["w1"] >= 0.001; };
            individualValidators["w2 >= 0.01" ] = delegate(SGSizeManager sm) { return sm["w2"] >= 0.01; };
            individualValidators["w3 >= 0.01" ] = delegate(SGSizeManager sm) { return sm["w3"] >= 0.01; };
            individualValidators["w4 >= 0.01" ] = delegate(SGSizeManager sm) { return sm["w4"] >= 0.01; };
            individualValidators["w5 >= 0.01" ] = delegate(SGSizeManager sm) { return sm["w5"] >= 0.01; };

            individualValidators["h1 >= 0.01" ] = delegate(SGSizeManager sm) { return sm["h1"] >= 0.01; };
            individualValidators["h2 >= 0.01" ] = delegate(SGSizeManager sm) { return sm["h2"] >= 0.01; };

            individualValidators["md >= 0.01" ] = delegate(SGSizeManager sm) { return sm["md"] >= 0.01; };
            #endregion
        }
	}
}

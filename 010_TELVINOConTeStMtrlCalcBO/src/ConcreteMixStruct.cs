/*
 * Holds the settings of a mix. For UsedMaturity, UsedRefFcc, UsedHeat and UsedFccRed it records
 * one UsedType value, together with the parameter objects and the lists of water bath and semi-ad
 * definitions. SetTo copies another instance deeply. Both the copy constructor and the default
 * constructor use SetTo, the latter to take on the shared DefMix template.
 */
using TELVINO.ConTeSt.Serialization;
using System.Collections.Generic;

namespace TELVINO.ConTeSt.MtrlCalcBO
{
    [CanonicalTarget("037C500E-95B3-43E8-A3A6-7AFF70DBFB7E", Scope.Assembly | Scope.Public)]
    public class ConcreteMixStruct
    {
        [CanonicalTarget("732627E9-90E0-4256-AECF-F6362C72828B", Scope.Assembly | Scope.Public)]
        public enum UsedType
        {
            UTCalc, UTKnown, UTNotUsed
        }

        public UsedType UsedMaturity { get; set; }
        public MatParam MaturityParams { get; set; }
        public UsedType UsedRefFcc { get; set; }
        public FccParam RefFccParams { get; set; }
        public UsedType UsedHeat { get; set; }
        public HeatParam HeatParams { get; set; }
        public UsedType UsedFccRed { get; set; }
        public List<WaterBathDef> ListWaterBathDefs { get; private set; }
        public List<SemiAdDef> ListSemiAdDefs { get; private set; }

        /// <summary>
        /// While this initializer runs, DefMix is still null, so the template itself keeps the
        /// hard-coded values of the default constructor. Every later default instance is then a
        /// copy of DefMix, so changing DefMix changes the defaults of new structures.
        /// </summary>
        static public ConcreteMixStruct DefMix = new ConcreteMixStruct();

        protected ConcreteMixStruct(CanonicalTargetAttribute ct)
        {

        }

        public ConcreteMixStruct()
        {
            UsedMaturity = UsedType.UTCalc;
            MaturityParams = new MatParam(0.0, 1.0, 4000.0, 0.3);
            UsedRefFcc = UsedType.UTCalc;
            RefFccParams = new FccParam(50.0, 0.20, 0.5);
            UsedHeat = UsedType.UTCalc;
            HeatParams = new HeatParam(436.0, 8.5, 1.3);
            UsedFccRed = UsedType.UTCalc;
            ListWaterBathDefs = new List<WaterBathDef>();
            ListWaterBathDefs.Add(new WaterBathDef(MiscNoSer.Xlator.XI("8347c694-4702-4b63-b5b9-8bbc4e0005e7","Bas"), 20.0));
            ListWaterBathDefs.Add(new WaterBathDef(MiscNoSer.Xlator.XI("f74cc54f-98c6-4555-8f24-877d2e7a7a68", "Bas"), 35.0));
            ListWaterBathDefs.Add(new WaterBathDef(MiscNoSer.Xlator.XI("481a37b0-4d03-443b-80ce-3bc32fb1126f", "Bas"), 50.0));
            ListWaterBathDefs.Add(new WaterBathDef(MiscNoSer.Xlator.XI("4abc2bc7-0d4e-4cfc-b97c-c7006caacdfc", "Lång"), 20.0));
            ListSemiAdDefs = new List<SemiAdDef>();
            ListSemiAdDefs.Add(new SemiAdDef("Semi-ad. test 1"));
            ListSemiAdDefs.Add(new SemiAdDef("Semi-ad. test 2"));
            // Skipped only while DefMix itself is being built; otherwise the hard-coded values
            // above are overwritten by a deep copy of the template.
            if (DefMix != null)
            {
                SetTo(DefMix);
            }
        }

        public ConcreteMixStruct(ConcreteMixStruct str)
        {
            // The lists must exist before SetTo, which clears and refills them rather than
            // replacing them.
            ListWaterBathDefs = new List<WaterBathDef>();
            ListSemiAdDefs = new List<SemiAdDef>();
            SetTo(str);
        }

        /// <summary>
        /// Each parameter object and list entry is copied through its copy constructor, so the two
        /// structures share none of them. The lists keep their identity and are cleared first, so
        /// anyone holding a reference to them sees the new content.
        /// </summary>
        public void SetTo(ConcreteMixStruct str)
        {
            UsedMaturity = str.UsedMaturity;
            MaturityParams = new MatParam(str.MaturityParams);
            UsedRefFcc = str.UsedRefFcc;
            RefFccParams = new FccParam(str.RefFccParams);
            UsedHeat = str.UsedHeat;
            HeatParams = new HeatParam(str.HeatParams);
            UsedFccRed = str.UsedFccRed;
            ListWaterBathDefs.Clear();
            foreach (WaterBathDef w in str.ListWaterBathDefs)
            {
                ListWaterBathDefs.Add(new WaterBathDef(w));
            }
            ListSemiAdDefs.Clear();
            foreach (SemiAdDef s in str.ListSemiAdDefs)
            {
                ListSemiAdDefs.Add(new SemiAdDef(s));
            }
        }
    }
}

/*
 * Defines a size manager with three adjustable sizes, r, c and md, and derives x1, x2, y1, mx1,
 * mx2 and my1 from them. The public constructor registers the sizes with their defaults, then the
 * calculators and validators, then runs ReCalc so the derived values exist. The protected
 * constructor only re-registers the delegates.
 */
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.StructureGeometry
{
    [CanonicalTarget("51114AA3-BC19-43F3-9E5C-E204556DF14A", Scope.CT_Infrastructure)]
    public class SGSMColumn01 : SGSizeManager
    {
        protected SGSMColumn01(CanonicalTargetAttribute ct) : base(ct)
        {
            InitCalVal();
        }
        public SGSMColumn01()
        {
            InitSizes();
            InitCalVal();
            // With the defaults r = 0.2 and md = 0.05, ReCalc gives x1 = 0, x2 = 0.2 and mx2 =
            // 0.15.
            ReCalc();
        }

        void InitSizes()
        {
            AddSize("r"
                , Xlator.XI("e0534385-fb16-48f7-8bf9-0911e824bfa3", "Radie")
                , 0.2, true, "x1", "x2", -1);
            AddSize("c"
                , Xlator.XI("44c46b7f-6458-46d7-90f6-b38c7e71fa70", "Approximera med antal sidor")
                , 4, true, "x2", "x3", -1, SGSizeManager.SizeDef.TypeEnum.StructureSize, false, true);
            AddSize("md"
                , Xlator.XI("db778e28-0449-47eb-9398-a6fcba282e98", "Positioneringsdjup")
                , 0.05, false, "y1", "y2", 1, SGSizeManager.SizeDef.TypeEnum.MeasurementSize, false);
        }
        void InitCalVal()
        {
            theCalculators["x1"] =  (SGSizeManager sm) => 0;
            theCalculators["x2"] =  (SGSizeManager sm) => sm["x1"] + sm["r"];
            theCalculators["y1"] =  (SGSizeManager sm) => 0;

            theCalculators["mx1"] = (SGSizeManager sm) => sm["x1"];
            theCalculators["mx2"] = (SGSizeManager sm) => sm["x2"] - sm["md"];
            theCalculators["my1"] = (SGSizeManager sm) => sm["y1"];

            // These checks run on every indexer set. Setting r to 0.005 fails here, restores the
            // previous r and throws.
            individualValidators["Radie >= 0.01"] = (SGSizeManager sm) => sm["r"] >= 0.01;
            individualValidators["Minsta antal sidor är 4"] = (SGSizeManager sm) => sm["c"] >= 4;
            individualValidators["md >= 0.01"] = (SGSizeManager sm) => sm["md"] >= 0.01;
        }
    }
}

/*
 * Defines a size manager with adjustable sizes w1, h1 and md. From them it derives the x1..x2 and
 * y1..y2 bounds, their midpoints and offsets inward by md. Construction follows the same order as
 * the other size managers: sizes, then delegates, then ReCalc.
 */
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.StructureGeometry
{
    [CanonicalTarget("3E3DD206-F246-4330-B53D-96E3ADB01892", Scope.CT_Infrastructure)]
    public class SGSMColumn02 : SGSizeManager
    {
        protected SGSMColumn02(CanonicalTargetAttribute ct) : base(ct)
        {
            InitCalVal();
        }
        public SGSMColumn02()
        {
            InitSizes();
            InitCalVal();
            ReCalc();
        }
        void InitSizes()
        {
            AddSize("w1", "w1", 0.4, true, "x1", "x2", 1);
            AddSize("h1", "h1", 0.2, false, "y1", "y2", 1);
            AddSize("md"
                , Xlator.XI("d97965dc-8e2c-4b13-9ce7-50bf88671fb4", "Positioneringsdjup")
                , 0.05, false, "y1", "y2", 1, SGSizeManager.SizeDef.TypeEnum.MeasurementSize, false);
        }
        void InitCalVal()
        {
            theCalculators["x1"] =  (SGSizeManager sm) => 0;
            theCalculators["x2"] =  (SGSizeManager sm) => sm["x1"] + sm["w1"];
            theCalculators["y1"] =  (SGSizeManager sm) => 0;
            theCalculators["y2"] =  (SGSizeManager sm) => sm["y1"] + sm["h1"];

            // With the defaults w1 = 0.4, h1 = 0.2 and md = 0.05, this gives mx1 = 0.2, mx2 =
            // 0.35, my1 = 0.1 and my2 = 0.15.
            theCalculators["mx1"] = (SGSizeManager sm) => (sm["x1"]+sm["x2"])/2;
            theCalculators["mx2"] = (SGSizeManager sm) => sm["x2"] - sm["md"];
            theCalculators["my1"] = (SGSizeManager sm) => (sm["y1"]+sm["y2"])/2;
            theCalculators["my2"] = (SGSizeManager sm) => sm["y2"] - sm["md"];

            // Each key doubles as the text appended to the error message when its check fails
            // after a set.
            individualValidators["w1 >= 0.01"] = (SGSizeManager sm) => sm["w1"] >= 0.01;
            individualValidators["h1 >= 0.01"] = (SGSizeManager sm) => sm["h1"] >= 0.01;
            individualValidators["md >= 0.01"] = (SGSizeManager sm) => sm["md"] >= 0.01;
        }
    }
}

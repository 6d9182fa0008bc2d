/*
 * Plain name and target temperature pair that identifies a water bath; WaterBath copies these
 * values and IsADef matches a bath against them.
 */
using MiscNoSer = TELVINO.ConTeSt.MiscNoSer;
// canonical
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.MtrlCalcBO
{
    [CanonicalTarget("98DFEFAB-ED99-47ED-BCFB-6831B01B8048", Scope.All)]
    public class WaterBathDef
    {
        public string Name { get; set; }
        public double TargetTemp { get; set; }

        protected WaterBathDef(CanonicalTargetAttribute ct)
        {
        }
        public WaterBathDef(string name, double targettemp)
        {
            Name = name;
            TargetTemp = targettemp;
        }
        public WaterBathDef(WaterBathDef def)
            : this(def.Name, def.TargetTemp)
        {
        }
        /// <summary>
        /// Same localized format as WaterBath.Name, so a definition and its bath display alike.
        /// </summary>
        public override string ToString()
        {
            return string.Format(MiscNoSer.Xlator.XI("0d2c1c3a-d4e8-40f7-9bab-84a9d9e08768", "{0}({1:F0}°C)"), Name, TargetTemp);
        }
    }
}

using System.Collections.Generic;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.MtrlCalcGUIWPF
{
    // Working with this is a thorn in the eye, since 12 hours is not 0.5 days.
    // And a relative time (at this stage) is not a real date.
    // Therefore we disallow the use of arbitrary units.
    public class RelTimeUnit
    {
        /// <summary>
        /// Filled once by the static constructor; the list is fixed to these four units.
        /// </summary>
        public static List<RelTimeUnit> UnitList { get; private set; }

        public string Name { get; private set; }
        public double MulFactorToSec { get; private set; }

        public RelTimeUnit(string name, double mul)
        {
            Name = name;
            MulFactorToSec = mul;
        }

        public override string ToString()
        {
            return Name;
        }

        static RelTimeUnit()
        {
            UnitList = new List<RelTimeUnit>();
            UnitList.Add(new RelTimeUnit(Xlator.XI("b13eed0e-c20c-4562-abba-caf3fecec99b", "Sekunder"), 1.0));
            UnitList.Add(new RelTimeUnit(Xlator.XI("fd7f709c-0072-44df-939c-a91f6dd8b65d", "Minuter"), 60.0));
            UnitList.Add(new RelTimeUnit(Xlator.XI("860ee424-4663-4ae9-9290-aed2204e5383", "Timmar"), 3600.0));
            // A day is 86400 seconds, e.g. 2 days multiply to 172800 s.
            UnitList.Add(new RelTimeUnit(Xlator.XI("d69c4123-0a26-4f96-a0eb-ece1878de16c", "Dygn"), 60.0 * 60.0 * 24.0));
        }
    }
}

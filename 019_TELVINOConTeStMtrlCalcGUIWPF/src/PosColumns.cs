/*
 * Defines the position table columns, shown in micrometres. They build on the shared base columns
 * and bind directly to row properties.
 */
using System.Windows.Controls;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.MiscGUIWPF;

namespace TELVINO.ConTeSt.MtrlCalcGUIWPF
{
    internal class PosColTimePoint : BaseColTimePoint
    {
        public PosColTimePoint()
            : base("TimeString", "UsedTime")
        {
        }
    }


    internal class PosColValue : BaseColValue
    {
        public PosColValue()
        {
        }

        public PosColValue(int pi)
            : base(pi, Xlator.XI("cb1a7cff-a19f-4245-8694-3cc94c1fd59a", "P{0} (μm)"), new MyPosUMConverter())
        {
        }
    }


    internal class PosColAve : BaseColAveValue
    {
        /// <summary>
        /// Validity comes from ValidNoOffset rather than Valid, unlike the Fcc average.
        /// </summary>
        public PosColAve()
            : base(Xlator.XI("4d3a0806-841b-4727-9def-cc8e98981e70", "Medel (μm)"), new MyPosUMConverter(),
                    "ResultValue", "ValidNoOffset")
        {
        }
    }
}

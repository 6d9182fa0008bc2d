/*
 * Defines the temperature table columns on the shared base columns. They bind directly to row
 * properties and convert values with MyTConverter.
 */
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.MiscGUIWPF;
using System.Windows.Controls;

namespace TELVINO.ConTeSt.MtrlCalcGUIWPF
{
    internal class TempColTimePoint : BaseColTimePoint
    {
        public TempColTimePoint()
            : base("TimeString", "UsedTime")
        {
        }
    }


    internal class TempColValue : BaseColValue
    {
        public TempColValue()
        {
        }

        public TempColValue(int pi)
            : base(pi, Xlator.XI("28da2bbd-cd7d-43e4-afcb-cbead36ea0b4", "Prov{0} T(°C)"), new MyTConverter())
        {
        }
    }


    internal class TempColAjdTime : BaseColAjdTime
    {
        public TempColAjdTime()
        {
        }
    }


    internal class TempColAve : BaseColAveValue
    {
        /// <summary>
        /// nooffset picks the validity path: true uses ValidNoOffset, as the position averages do,
        /// and false uses plain Valid.
        /// </summary>
        public TempColAve(bool nooffset = false) :
            base(Xlator.XI("eaa25c6c-db99-43a0-a615-fa61b9e89d96", "Medel T(°C)"),
                    new MyTConverter(), "ResultValue", nooffset ? "ValidNoOffset" : "Valid")
        {
        }
    }
}

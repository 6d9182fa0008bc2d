/*
 * Defines the Fcc table columns as thin subclasses of the shared base columns. They bind directly
 * to row properties such as TimeString, RawValues[i] and ResultValue, and differ only in header
 * text and converter.
 */
using System.Windows.Controls;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.MiscGUIWPF;

namespace TELVINO.ConTeSt.MtrlCalcGUIWPF
{
    internal class FccColTimePoint : BaseColTimePoint
    {
        public FccColTimePoint()
            : base("TimeString", "UsedTime")
        {
        }
    }


    internal class FccColValue : BaseColValue
    {
        public FccColValue()
        {
        }

        /// <summary>
        /// Relies on the base's default paths: for pi = 0 the value binds to RawValues[0] and the
        /// header number is 1.
        /// </summary>
        public FccColValue(int pi)
            : base(pi, Xlator.XI("22db4b84-8665-4f5b-919e-af217ed55603", "Prov{0} Fcc(MPa)"), new MyFccConverter())
        {
        }
    }


    internal class FccColAjdTime : BaseColAjdTime
    {
        public FccColAjdTime()
        {
        }
    }


    internal class FccColAve : BaseColAveValue
    {
        public FccColAve()
            : base(Xlator.XI("5fe940c0-210a-4883-91ed-efa42a7e9f0b", "Medel Fcc(MPa)"),
                    new MyFccConverter(), "ResultValue", "Valid")
        {
        }
    }
}

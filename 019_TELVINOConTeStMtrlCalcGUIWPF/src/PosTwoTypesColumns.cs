/*
 * Defines columns for a grid whose items carry two value rows, Row1 and Row2, shown side by side
 * in micrometres. Each value and average column is tied to one of the two rows by its path prefix.
 * The time column binds to the item's own TimeString and UsedTime.
 */
using System.Windows.Controls;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.MiscGUIWPF;

namespace TELVINO.ConTeSt.MtrlCalcGUIWPF
{
    internal class PosTwoTypesColTimePoint : BaseColTimePoint
    {
        public PosTwoTypesColTimePoint()
            : base("TimeString", "UsedTime")
        {
        }
    }


    internal class PosTwoTypesColValueOne : BaseColValue
    {
        public PosTwoTypesColValueOne()
        {
        }

        /// <summary>
        /// For pi = 1 this binds Row1.RawValues[1], takes the strikethrough from
        /// Row1.UsedValues[1], and shows header number 2.
        /// </summary>
        public PosTwoTypesColValueOne(int pi)
            : base(pi, Xlator.XI("0c746a59-f993-49e4-85b0-96faf3e04626", "Belastad{0} (μm)"), new MyPosUMConverter(),
                "Row1.RawValues[{0}]", "Row1.UsedValues[{0}]")
        {
        }
    }


    internal class PosTwoTypesColValueTwo : BaseColValue
    {
        public PosTwoTypesColValueTwo()
        {
        }

        /// <summary>
        /// Same layout as the first value column, but reading Row2's arrays.
        /// </summary>
        public PosTwoTypesColValueTwo(int pi)
            : base(pi, Xlator.XI("740df330-e2d3-429f-9af0-8e110f699455", "Obelastad{0} (μm)"), new MyPosUMConverter(),
                "Row2.RawValues[{0}]", "Row2.UsedValues[{0}]")
        {
        }
    }


    /// <summary>
    /// Each average reads its own row's ResultValue and uses that row's ValidNoOffset, not Valid.
    /// </summary>
    internal class PosTwoTypesColAveOne : BaseColAveValue
    {
        public PosTwoTypesColAveOne()
            : base(Xlator.XI("08a79989-254f-416b-81f6-8e65733a9fb1", "Belastad medel (μm)"), new MyPosUMConverter(),
                "Row1.ResultValue", "Row1.ValidNoOffset")
        {
        }
    }


    internal class PosTwoTypesColAveTwo : BaseColAveValue
    {
        public PosTwoTypesColAveTwo()
            : base(Xlator.XI("c2f5d04e-cde9-4aca-9056-59ed9880bbdb", "Obelastad medel (μm)"), new MyPosUMConverter(),
                "Row2.ResultValue", "Row2.ValidNoOffset")
        {
        }
    }
}

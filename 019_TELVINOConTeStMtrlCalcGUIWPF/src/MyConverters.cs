using System;
using System.Globalization;
using System.Windows.Data;
using TELVINO.ConTeSt.Misc;

namespace TELVINO.ConTeSt.MtrlCalcGUIWPF
{
    /// <summary>
    /// Shows a bound double in a grid cell the way its variable formats it (decimals, no unit, the
    /// unit is in the header); the values are already in the header's unit.
    /// </summary>
    public class MyVarDefConverter : IValueConverter
    {
        private readonly VarDefD varDef;

        protected MyVarDefConverter(VarDefD vd)
        {
            varDef = vd;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return varDef.Format((double)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return varDef.Parse((string)value);
        }
    }

    /// <summary>Temperature in °C.</summary>
    public class MyTConverter : MyVarDefConverter
    {
        public MyTConverter() : base(VariableHandler.T) { }
    }

    /// <summary>Relative (adjusted) time in hours, not rounded.</summary>
    public class MyTimeRelConverter : MyVarDefConverter
    {
        public MyTimeRelConverter() : base(VariableHandler.TimeRelNoRound) { }
    }

    /// <summary>Compressive strength in MPa.</summary>
    public class MyFccConverter : MyVarDefConverter
    {
        public MyFccConverter() : base(VariableHandler.Fcc) { }
    }

    /// <summary>Force in kN.</summary>
    public class MyForcekNConverter : MyVarDefConverter
    {
        public MyForcekNConverter() : base(VariableHandler.ForcekN) { }
    }

    /// <summary>Position in μm.</summary>
    public class MyPosUMConverter : MyVarDefConverter
    {
        public MyPosUMConverter() : base(VariableHandler.PosUm) { }
    }
}

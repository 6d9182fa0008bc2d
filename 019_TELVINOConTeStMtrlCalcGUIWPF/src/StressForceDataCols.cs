/*
 * Defines the force grid's time column, per-index value columns and average column by passing
 * header texts, a kN converter and binding paths to their base column classes. The paths are built
 * with nameof on DoubleValueRow, so renaming a property keeps them in step.
 */
using System.Windows.Controls;
using TELVINO.ConTeSt.MiscGUIWPF;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.MtrlCalcBO;

namespace TELVINO.ConTeSt.MtrlCalcGUIWPF {
  internal class StressForceColTimePoint : BaseColTimePoint {
    public StressForceColTimePoint() : base(bindingstring: $"{nameof(DoubleValueRow.TimeString)}", usedstring: $"{nameof(DoubleValueRow.UsedTime)}") {
    }
  }

  internal class StressForceColValue : BaseColValue {
    public StressForceColValue() { }
    /// <summary>
    /// The doubled braces leave a literal {0} in each path, for example RawValues[{0}], alongside
    /// the index pi that is passed to the base.
    /// </summary>
    public StressForceColValue(int pi) : 
            base(pi
               , headerstring: Xlator.XI("ee94a9c6-cd35-4292-82fb-c7a9413998b9", "Kraft{0} (kN)")
               , valueconverter: new MyForcekNConverter()
               , valuebindstring: $"{nameof(DoubleValueRow.RawValues)}[{{0}}]"
               , usedbindstring: $"{nameof(DoubleValueRow.UsedValues)}[{{0}}]") { }
  }

  internal class StressForceColAve : BaseColAveValue {
    public StressForceColAve() : 
      base(headerstring: Xlator.XI("aa3cff98-af76-421a-a1b8-b62a6248e582", "Medel (kN)")
         , converter: new MyForcekNConverter()
         , valuebindstring: $"{nameof(DoubleValueRow.ResultValue)}"
         , validbindstring: $"{nameof(DoubleValueRow.Valid)}") {  }
  }
}

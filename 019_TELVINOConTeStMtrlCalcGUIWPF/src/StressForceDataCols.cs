using System.Windows.Controls;
using TELVINO.ConTeSt.MiscGUIWPF;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.MtrlCalcBO;

namespace TELVINO.ConTeSt.MtrlCalcGUIWPF {
  internal class StressForceColTimePoint : BaseColTimePoint {
    public StressForceColTimePoint() : base(sBindingTimeString: $"{nameof(Misc.BaseCalcReg.TimeString)}", sBindingUsedTime: $"{nameof(Misc.BaseCalcReg.UsedTime)}") {
    }
  }

  internal class StressForceColValue : BaseColValue {
    public StressForceColValue() { }
    /// <summary>
    /// pi fills the {0} placeholder in both the header and the binding paths, so column pi binds to
    /// element pi of RawValues and UsedValues.
    /// </summary>
    public StressForceColValue(int pi) : 
            base(pi
               , sHeader: Xlator.XI(inxGuid: "ee94a9c6-cd35-4292-82fb-c7a9413998b9", inxFrmt: "Kraft{0} (kN)")
               , myconv: new MyForcekNConverter()
               , sBindingResultValues: $"{nameof(Misc.BaseCalcReg.RawValues)}[{{0}}]"
               , sBindingUsedValues: $"{nameof(Misc.BaseCalcReg.UsedValues)}[{{0}}]") { }
  }

  internal class StressForceColAve : BaseColAveValue {
    /// <summary>
    /// Shows the per-row average force in kN, bound to ResultValue, with Valid bound for marking
    /// rows.
    /// </summary>
    public StressForceColAve() : 
      base(sHeader: Xlator.XI(inxGuid: "aa3cff98-af76-421a-a1b8-b62a6248e582", inxFrmt: "Medel (kN)")
         , myconv: new MyForcekNConverter()
         , sBindingResult: $"{nameof(Misc.BaseCalcReg.ResultValue)}"
         , sBindingValid: $"{nameof(Misc.BaseCalcReg.Valid)}") {  }
  }
}

using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscGUIWPF;
using Xunit;

namespace TELVINO.ConTeSt.Tests
{
  public class MiscGUIWPFTests
  {
    [Fact]
    public void InputTextIsParsedSetAndShownInTheVariablesFormat()
    {
      double value = 0;
      string prev = "20.0", text = " 21,46 ";
      string errs = ProcessAndValidate.ProcessAndValidateText(ref prev, ref text, () => value, x => value = x, VariableHandler.T);
      Assert.Null(errs);
      Assert.Equal(21.5, value);
      // The box and its last accepted text show the value read back, in the variable's format.
      Assert.Equal("21.5", text);
      Assert.Equal("21.5", prev);
    }

    [Fact]
    public void InputTextThatIsUnchangedOrRefusedLeavesTheValue()
    {
      int sets = 0;
      double value = 20;
      string prev = "20.0";
      string Check(string input, ProcessAndValidate.validator<double> extra = null)
      {
        string text = input;
        string errs = ProcessAndValidate.ProcessAndValidateText(ref prev, ref text, () => value, x => { value = x; sets++; }, VariableHandler.T, extra);
        Assert.Equal(input, text);
        return errs;
      }
      // Unchanged after trimming: accepted without parsing or setting.
      Assert.Null(Check(" 20.0 "));
      Assert.Equal("Ogiltiga tecken", Check("21x"));
      Assert.Equal(VariableHandler.T.Limits, Check("250"));
      // The caller's own check comes after the variable's limits.
      Assert.Equal("too warm", Check("30", x => x > 25 ? "too warm" : null));
      Assert.Equal(0, sets);
      Assert.Equal(20, value);
      Assert.Equal("20.0", prev);
    }
  }
}

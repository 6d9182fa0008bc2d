/*
 * Specializes VarDef for doubles. Text is parsed by VariableHandler.ParseDouble, and the three
 * display formats are built from a digit count dec. With dec = 2, VarDefD uses "{0:F2}", "{0:F5}"
 * and "{0:F2} ({1})", so 3.14159 shows as 3.14. VarDefDG builds the same formats with "g", where
 * dec limits significant digits instead.
 */
namespace TELVINO.ConTeSt.Misc
{
  public class VarDefD : VarDef<double>
  {
    public int MaxDec { get; protected set; }

    public VarDefD(string name, string unit, ValidatorDel<double> val, string limiterror, int dec) : base(name, unit,
      val, limiterror,
      (string s) => { return VariableHandler.ParseDouble(s, dec); },
      "{0:F" + dec.ToString() + "}", "{0:F" + (dec + 3).ToString() + "}",
      "{0:F" + dec.ToString() + "} ({1})")
    {
      MaxDec = dec;
    }

    /// <summary>
    /// The parser receives invprec instead of dec, while the display formats still come from dec.
    /// </summary>
    public VarDefD(string name, string unit, ValidatorDel<double> val, string limiterror, int dec, double invprec) : base(name, unit,
      val, limiterror,
      (string s) => { return VariableHandler.ParseDouble(s, invprec); }, 
      "{0:F" + dec.ToString() + "}", "{0:F" + (dec + 3).ToString() + "}",
      "{0:F" + dec.ToString() + "} ({1})")
    {
      MaxDec = dec;
    }

    /// <summary>
    /// Passes the format strings through unchanged, which lets VarDefDG supply "g" formats. MaxDec
    /// is not set here, so each caller assigns it.
    /// </summary>
    protected VarDefD(string name, string unit, ValidatorDel<double> val, string limiterror,
      ParseDel<double> parse,
      string f, string f3, string fu)
      : base(name, unit, val, limiterror, parse, f, f3, fu) {}
  }

  public class VarDefDG : VarDefD
  {
    /// <summary>
    /// Example: dec = 3 gives "{0:g3}", so 3.14159 shows as 3.14 and 12345 in exponent form.
    /// </summary>
    public VarDefDG(string name, string unit, ValidatorDel<double> val, string limiterror, int dec) : base(name, unit,
      val, limiterror,
      (string s) => { return VariableHandler.ParseDouble(s, dec); },
      "{0:g" + dec.ToString() + "}", "{0:g" + (dec + 3).ToString() + "}",
      "{0:g" + dec.ToString() + "} ({1})")
    {
      MaxDec = dec;
    }

    public VarDefDG(string name, string unit, ValidatorDel<double> val, string limiterror, int dec, double invprec) : base(name, unit,
      val, limiterror,
      (string s) => { return VariableHandler.ParseDouble(s, invprec); }, 
      "{0:g" + dec.ToString() + "}", "{0:g" + (dec + 3).ToString() + "}",
      "{0:g" + dec.ToString() + "} ({1})")
    {
      MaxDec = dec;
    }
  }

}

/*
 * Parses ints with VariableHandler.ParseInt, shows them with "{0}", and adds the unit in
 * parentheses for the unit format.
 */
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Misc
{

  public class VarDefI : VarDef<int>
  {
    public VarDefI(string name, string unit, ValidatorDel<int> val,
        string limiterror) : base(name, unit, val, limiterror,
        (string s) => { return VariableHandler.ParseInt(s); }, 
        "{0}", "{0}", "{0} ({1})")
    { }
  }
}

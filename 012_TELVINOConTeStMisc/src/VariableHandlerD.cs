/*
 * Declares generic delegates for formatting, validating and parsing, plus a double variant of
 * VarDefD that uses exponent notation.
 */
using System.CodeDom.Compiler;

namespace TELVINO.ConTeSt.Misc
{
    public delegate string FormatStringDel<T>(T variable);
    public delegate string FormatStringWithUnitDel<T>(T variable, string unit);
    public delegate bool ValidatorDel<T>(T variable);
    public delegate T ParseDel<T>(string s);

    public class VarDefDE : VarDefD
    {
        /// <summary>
        /// For dec = 2 the formats are "{0:e2}", "{0:e5}" and "{0:e2} ({1})", and parsing passes 2
        /// to VariableHandler.ParseDouble.
        /// </summary>
        public VarDefDE(string name, string unit, ValidatorDel<double> val, string limiterror, int dec) :
            base(name, unit, val, limiterror,
                (string s) => { return VariableHandler.ParseDouble(s, dec); },
                "{0:e" + dec.ToString() + "}", "{0:e" + (dec + 3).ToString() + "}",
                "{0:e" + dec.ToString() + "} ({1})")
        {
            MaxDec = dec;
        }
    }
}

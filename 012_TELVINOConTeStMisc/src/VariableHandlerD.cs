using System.CodeDom.Compiler;
using XLATE;

namespace TELVINO.ConTeSt.Misc
{
    /// <summary>
    /// Per-type hooks for formatting, checking and parsing variable values.
    /// </summary>
    public delegate string FormatStringDel<T>(T variable);
    public delegate string FormatStringWithUnitDel<T>(T variable, string unit);
    public delegate bool ValidatorDel<T>(T variable);
    public delegate T ParseDel<T>(string s);

    public class VarDefDE : VarDefD
    {
    }
}

/*
 * Bundles a named variable's parser, validator and formatting rules so that callers can turn user
 * text into a checked value of type T and turn the value back into text. Every parse method calls
 * theParser first. All except Parse(string) then call theValidator. A parser exception is rethrown
 * as a RecoverableException that wraps the cause, and a rejected value throws a
 * RecoverableException carrying Limits. Formatting uses a delegate when one is set and otherwise
 * uses String.Format with a stored format string and VariableHandler.NFI. Subclasses pick either
 * format strings or delegates through the two main constructors.
 */
using System;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Misc
{
  public class VarDef<T>
  {
    public string Name { get; private set; }
    /// <summary>
    /// Example: Name "Temp" and Unit "C" give "Temp (C)".
    /// </summary>
    public string NameAndUnit { get { return String.Format("{0} ({1})", Name, Unit); } }
    public string Unit { get; protected set; }
    public ValidatorDel<T> theValidator { get; protected set; }
    public ParseDel<T> theParser { get; protected set; }
    public FormatStringDel<T> theFormater { get; protected set; }
    public FormatStringDel<T> theFormater3MoreDigits { get; protected set; }
    public FormatStringWithUnitDel<T> theFormaterWithUnit { get; protected set; }
    public string Limits { get; protected set; }
    public string theFormat { get; protected set; }
    public string theFormat3MoreDigits{ get; protected set; }
    public string theFormatWithUnit { get; protected set; }

    /// <summary>
    /// This constructor leaves all formatter delegates null, so the Format methods fall back to f,
    /// f3 and fu. In fu the value is {0} and Unit is {1}.
    /// </summary>
    public VarDef(string name, string unit, ValidatorDel<T> val, string limiterror,
      ParseDel<T> parse,
      string f, string f3, string fu)
    {
      this.Name = name;
      this.Unit = unit;
      this.theValidator = val;
      // Limits is the message text used whenever the validator rejects a value: a fixed prefix
      // followed by limiterror.
      Limits = Xlator.XI("c878c212-7b6c-4665-b168-c152655e569a", "Giltig inom: ") + limiterror;
      theFormat = f;
      theFormat3MoreDigits = f3;
      theFormatWithUnit = fu;
      this.theParser = parse;
    }

    public VarDef(string name, string unit, ValidatorDel<T> val, string limiterror,
      ParseDel<T> parse, FormatStringDel<T> f, FormatStringDel<T> f3, FormatStringWithUnitDel<T> fu)
    {
      this.Name = name;
      this.Unit = unit;
      this.theValidator = val;
      Limits = Xlator.XI("5c5c19b3-fd90-4165-9ac3-08a895a4d080", "Giltig inom: ") + limiterror;
      theFormater = f;
      theFormater3MoreDigits = f;
      theFormaterWithUnit = fu;
      this.theParser = parse;
    }

    /// <summary>
    /// Copies vd's name, unit, parser, format strings and formatter delegates. Only the validator
    /// and the limit text are replaced, so the same variable can be checked against a different
    /// range.
    /// </summary>
    public VarDef(VarDef<T> vd, ValidatorDel<T> val, string limiterror)
    {
      this.Name = vd.Name;
      this.Unit = vd.Unit;
      this.theValidator = val;
      Limits = Xlator.X( "Giltig inom: " ) + limiterror;
      theFormat = vd.theFormat;
      theFormat3MoreDigits = vd.theFormat3MoreDigits;
      theFormatWithUnit = vd.theFormatWithUnit;
      theFormater = vd.theFormater;
      theFormater3MoreDigits = vd.theFormater3MoreDigits;
      theFormaterWithUnit = vd.theFormaterWithUnit;
      this.theParser = vd.theParser;
    }

    public T Parse(string str)
    {
      try
      {
        return theParser(str);
      }
      catch (Exception ix)
      {
        throw new RecoverableException(Xlator.XI("c28c2164-1ac3-4721-a8fd-2f4fb3a442fa", "Ogiltiga tecken"), ix);
      }
    }

    /// <summary>
    /// Returns false if the parser throws or the validator rejects the value. d is assigned only on
    /// success, so the caller's previous value survives a failure.
    /// </summary>
    public bool Parse(string str, ref T d)
    {
      T res;
      try
      {
        res = theParser(str);
      }
      catch (Exception)
      {
        return false;
      }
      if ( !theValidator(res)) return false;
      d = res;
      return true;
    }

    public T ParseAndValidate(string str)
    {
      T vs;
      try
      {
        vs = theParser(str);
      }
      catch (Exception ix)
      {
        throw new RecoverableException(Xlator.XI("db163dfd-cb27-4da5-af7b-789f7e1ccdc0", "Ogiltiga tecken"), ix);
      }
      if (!theValidator(vs)) throw new RecoverableException(Limits);
      return vs;
    }

    /// <summary>
    /// Returns vs when it is within the limits and throws the limit error otherwise.
    /// </summary>
    protected T Validated(T vs)
    {
      if (!theValidator(vs)) throw new RecoverableException(Limits);
      return vs;
    }

    /// <summary>
    /// Same as ParseAndValidate, but both error messages are prefixed with Name, for example "Temp:
    /// " followed by Limits.
    /// </summary>
    public T ParseAndValidateFullMsg(string str)
    {
      T vs;
      try
      {
        vs = theParser(str);
      }
      catch (Exception ix)
      {
        throw new RecoverableException(Name + ": " + Xlator.XI("60205f97-815e-4bf7-a04b-21c0359b4888", "Ogiltiga tecken"), ix);
      }
      if (!theValidator(vs)) throw new RecoverableException(Name + ": " + Limits);
      return vs;
    }

    /// <summary>
    /// altname takes the place of Name in both error messages.
    /// </summary>
    public T ParseAndValidateFullMsg(string str, string altname)
    {
      T vs;
      try
      {
        vs = theParser(str);
      }
      catch (Exception ix)
      {
        throw new RecoverableException(altname + ": " + Xlator.XI("b4737b0a-9ee7-480e-afb4-d751a88d0479", "Ogiltiga tecken"), ix);
      }
      if (!theValidator(vs)) throw new RecoverableException(altname + ": " + Limits);
      return vs;
    }

    /// <summary>
    /// Uses the delegate when one is set, otherwise formats with theFormat and the number format
    /// from VariableHandler.NFI.
    /// </summary>
    public string Format(T variable)
    {
      if (theFormater == null) return String.Format(VariableHandler.NFI, theFormat, variable);
      return theFormater(variable);
    }

    public string Format3MoreDigits(T variable)
    {
      if (theFormater3MoreDigits == null) return String.Format(VariableHandler.NFI, theFormat3MoreDigits, variable);
      return theFormater3MoreDigits(variable);
    }

    public string FormatWithUnit(T variable)
    {
      if (theFormater == null) return String.Format(VariableHandler.NFI, theFormatWithUnit, variable, Unit);
      return theFormaterWithUnit(variable, Unit);
    }

  }
}

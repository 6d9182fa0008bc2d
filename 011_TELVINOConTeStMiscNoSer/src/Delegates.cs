/*
 * Generic delegate types to validate a value, parse it from a string, and format it, with or
 * without a unit.
 */
namespace TELVINO.ConTeSt.MiscNoSer
{
  public delegate bool ValidatorDel<T>( T variable );

  public delegate T ParseDel<T>( string s );

  public delegate string FormatStringDel<T>( T variable );

  public delegate string FormatStringWithUnitDel<T>( T variable, string unit );
}

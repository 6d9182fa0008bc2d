using System;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.MtrlCalcBO
{
  /// <summary>
  /// Proxy för en serie av par av rader av doubleresultat
  /// </summary>
  public class DoubleValueRowPairProxy
  {
    /// <summary>
    /// Resultat 1
    /// </summary>
    public DoubleValueRow Row1 { get; private set; }
    /// <summary>
    /// Resultat 2
    /// </summary>
    public DoubleValueRow Row2 { get; private set; }
    /// <summary>
    /// Realtid från Row1 eller Row2
    /// </summary>
    public DateTime RealTime { get { return Row1 == null ? Row2.RealTime : Row1.RealTime; } }
    /// <summary>
    /// Relativ tid från Row1 eller Row2
    /// </summary>
    public double RelativeTime { get { return Row1 == null ? Row2.RelativeTime : Row1.RelativeTime; } }
    /// <summary>
    /// Tidsstring från Row1 eller Row2
    /// </summary>
    public string TimeString { get { return Row1 == null ? Row2.TimeString : Row1.TimeString; } }
    /// <summary>
    /// Realtid finns från Row1 eller Row2
    /// </summary>
    public bool HasRealTime { get { return Row1 == null ? Row2.HasRealTime : Row1.HasRealTime; } }
    /// <summary>
    /// Använd aktuell tidpunkt
    /// </summary>
    public bool UsedTime { get { return Row1 == null ? Row2.UsedTime : Row1.UsedTime; } set { if (Row1 != null) Row1.UsedTime = value; if (Row2 != null) Row2.UsedTime = value; } }
    /// <summary>
    /// Resultattid
    /// </summary>
    public double ResultTime { get { return Row1 == null ? Row2.ResultTime : Row1.ResultTime; } }
    /// <summary>
    /// Tiden är valid
    /// </summary>
    public bool TimeValid { get { return Row1 == null ? Row2.TimeValid : Row1.TimeValid; } }
    /// <summary>
    /// Resultattidsstring
    /// </summary>
    public string ResultTimeString { get { return Row1 == null ? Row2.ResultTimeString : Row1.ResultTimeString; } }
    /// <summary>
    /// Skapar med två rader
    /// </summary>
    /// <param name="r1"></param>
    /// <param name="r2"></param>
    public DoubleValueRowPairProxy(DoubleValueRow r1, DoubleValueRow r2)
    {
      // Row1 is preferred and Row2 is only read when Row1 is null. If both are null, every getter
      // throws a NullReferenceException. The UsedTime setter writes to whichever rows exist.
      Row1 = r1;
      Row2 = r2;
    }
    /// <summary>
    /// Räknar om värdena i båda raderna
    /// </summary>
    public void RecalcValues()
    {
      // Either row may be null, and only the existing rows are recalculated.
      if (Row1 != null) Row1.RecalcValues();
      if (Row2 != null) Row2.RecalcValues();
    }
  }
}

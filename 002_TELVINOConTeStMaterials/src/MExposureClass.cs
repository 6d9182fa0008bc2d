/*
 * Describes exposure classes, each made of a name and an optional maximum equivalent water/cement
 * ratio, and keeps a fixed shared catalogue of them. A NaN limit means the class sets no limit.
 * IsVctOK and FullName both branch on that case. Equality and hashing use only the name, and
 * MExposureClassCol finds entries by name in the same way.
 */
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using System;
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.Materials
{
  [CanonicalTargetAttribute("767C2125-FDB3-4779-B78F-EAAE77D5181D", Scope.All)]
  public class MExposureClass
  {
    string theName;
    /// <summary>
    /// NaN means "no limit"; HasVctLimit and IsVctOK both test for that value.
    /// </summary>
    double maxVct;

    public string Name => theName;

    public double MaxVct => maxVct;
    public bool HasVctLimit => !double.IsNaN(maxVct);
    /// <summary>
    /// Without a limit every value passes. Otherwise the test is inclusive: with XC 2's limit of
    /// 0.6, a value of 0.6 passes and 0.62 fails.
    /// </summary>
    public bool IsVctOK(double vct)
    {
      if(!HasVctLimit)
        return true;
      return vct <= maxVct;
    }

    protected MExposureClass(CanonicalTargetAttribute ct) { }
    public MExposureClass(string name, double maxvct = double.NaN)
    {
      maxVct = maxvct;
      theName = name;
    }

    /// <summary>
    /// Only the names are compared, so two classes with the same name but different limits count as
    /// equal; this matches GetHashCode.
    /// </summary>
    public override bool Equals(object obj)
    {
      if(obj is MExposureClass)
      {
        MExposureClass o = (MExposureClass)obj;
        if(!theName.Equals(o.theName))
          return false;
        return true;
      }
      return false;
    }

    public override int GetHashCode() => theName.GetHashCode();

    /// <summary>
    /// Picks one of two formats depending on whether a limit exists; the limit is shown in the
    /// first format only.
    /// </summary>
    public string FullName
    {
      get
      {
        if(HasVctLimit)
          return string.Format(Xlator.XI(
            "2f73d815-3cae-4122-9f9d-c96261c31417",
            "{0} / vct_ekv≤{1}"),
            theName,
            VariableHandler.Vct.Format(maxVct));

        return string.Format(Xlator.XI(
          "8e4a26e3-9f11-49b3-9098-e2752034c661",
          "{0} / ---"),
          theName,
          VariableHandler.Vct.Format(maxVct));
      }
    }
    public override string ToString() => FullName;
  }

  public static class MExposureClassCol
  {
    static List<MExposureClass> theList;
    public static IReadOnlyList<MExposureClass> List => theList;

    /// <summary>
    /// Builds the 18 entries in a fixed order the first time the class is used; X0 comes first and
    /// has no limit.
    /// </summary>
    static MExposureClassCol()
    {
      theList = new List<MExposureClass>();
      theList.Add(new MExposureClass("X0", double.NaN));
      theList.Add(new MExposureClass("XC 1", 0.9));
      theList.Add(new MExposureClass("XC 2", 0.6));
      theList.Add(new MExposureClass("XC 3", 0.55));
      theList.Add(new MExposureClass("XC 4", 0.55));
      theList.Add(new MExposureClass("XS 1", 0.45));
      theList.Add(new MExposureClass("XS 2", 0.45));
      theList.Add(new MExposureClass("XS 3", 0.40));
      theList.Add(new MExposureClass("XD 1", 0.45));
      theList.Add(new MExposureClass("XD 2", 0.45));
      theList.Add(new MExposureClass("XD 3", 0.40));
      theList.Add(new MExposureClass("XF 1", 0.60));
      theList.Add(new MExposureClass("XF 2", 0.45));
      theList.Add(new MExposureClass("XF 3", 0.55));
      theList.Add(new MExposureClass("XF 4", 0.45));
      theList.Add(new MExposureClass("XA 1", 0.50));
      theList.Add(new MExposureClass("XA 2", 0.45));
      theList.Add(new MExposureClass("XA 3", 0.40));
    }

    /// <summary>
    /// The first entry, X0, which has no limit, so IsVctOK accepts any value for the default class.
    /// </summary>
    public static MExposureClass DefObject => theList[0];

    /// <summary>
    /// Returns the first entry whose name equals s exactly; an unknown name throws
    /// UnrecoverableException instead of returning null.
    /// </summary>
    public static MExposureClass Get(string s)
    {
      MExposureClass item = List.FirstOrDefault(x => x.Name.Equals(s));
      if(item == null)
        throw new UnrecoverableException(Xlator.XI(
          "8ec07183-6f1f-45d3-8dd2-0d4c1eb5b0f2",
          "Exponeringsklassen finns ej"));
      return item;
    }

  }
}

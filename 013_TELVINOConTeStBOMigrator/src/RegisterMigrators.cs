/*
 * Registers the schema migration providers on a serialization context and supplies the step from
 * version 3 to 4, which rewrites canonical objects in place. M3_4 sends each object, before its
 * children, to M3_4_YoungConcrete.Dispatch, which picks a branch by the object's type key. For
 * three young-concrete keys it wraps the cement class in a new binder-class object, adds CO2
 * fields with defaults and derives an exposure-class combination from the numeric "vct" value. For
 * a requirement key it rebuilds that combination from a class name string. For a block key it
 * renames one field. The static type keys are the only shared state.
 */
using GuidTypeKey = TELVINO.ConTeSt.Serialization.GuidTypeKey;
using TypeKey = TELVINO.ConTeSt.Serialization.TypeKey;
using CanonicalObject = TELVINO.ConTeSt.Serialization.CanonicalObject;
using ICanonicalFactory = TELVINO.ConTeSt.Serialization.ICanonicalFactory;

namespace TELVINO.ConTeSt.BOMigrator
{
  public static class RegisterMigrators
  {
    /// <summary>
    /// Adds the three providers to sc in the order 2_3, 3_4, 4_5.
    /// </summary>
    public static void RegisterProblem(TELVINO.ConTeSt.Serialization.SerialContext sc)
    {
      sc.RegisterMigrationProvider(new M2_3());
      sc.RegisterMigrationProvider(new M3_4());
      sc.RegisterMigrationProvider(new M4_5());
    }

    public static void RegisterMaterials(TELVINO.ConTeSt.Serialization.SerialContext sc)
    {
    }
  }

  /// <summary>
  /// Static helpers for the version 3 to 4 step; ChangeName comes from the MUtils base.
  /// </summary>
  internal class M3_4_YoungConcrete : MUtils
  {
    /// <summary>
    /// Objects whose type key matches none of the branches are left unchanged; a match runs exactly
    /// one branch.
    /// </summary>
    internal static void Dispatch(CanonicalObject co, ICanonicalFactory cf)
    {
      if (co.typeKey.Equals(TK_MYoungConcrete2013) || co.typeKey.Equals(TK_MYoungConcreteME2018) || co.typeKey.Equals(TK_MYoungConcreteME2020))
      {
        // The TryGetValue result is not checked, so this step relies on cemClass holding a
        // CanonicalObject.
        co.TryGetValue("cemClass", out var cementclasselem);
        var binderclassobj = CreateMBinderClass(cf, (CanonicalObject)cementclasselem);
        // The old cement object moves inside the new binder wrapper, and its top-level key is then
        // dropped.
        co.Add("binderClass", binderclassobj);
        co.Remove("cemClass");

        // The cast makes the stored value a double rather than an int.
        co.Add("co2Equ", cf.NewCanonicalValue((double)0));
        co.Add("hasCO2Equ", cf.NewCanonicalValue(false));

        co.TryGetValue("vct", out var vctelem); 
        // Unboxing straight to double needs vct to be stored as a boxed double; a boxed int would
        // throw InvalidCastException.
        var vct = (double)((TELVINO.ConTeSt.Serialization.CanonicalValue)vctelem).value;
        var expclasscom = CreateMExpClassComb(cf, vct);
        co.Add("expClass", expclasscom);
      }
      else if (co.typeKey.Equals(TK_CDReqExpClassVct))
      {
        // The class name is read from theExpClass.theName and then replaced by a full combination
        // object.
        co.TryGetValue("theExpClass", out var expclasselement);
        ((CanonicalObject)expclasselement).TryGetValue("theName", out var item);
        var vctstr = (string)((TELVINO.ConTeSt.Serialization.CanonicalValue)item).value;

        var expclasscom = CreateMExpClassComb(cf, vctstr);
        // The old entry is removed first, so the same key can hold the new combination.
        co.Remove("theExpClass");
        co.Add("theExpClass", expclasscom);
      }
      else if (co.typeKey.Equals(TK_CDBlockReqs))
      {
        // Renames the field ReqVCT to ReqExp on the block object.
        MUtils.ChangeName(co, cf, "ReqVCT", "ReqExp");
      }
    }

    internal static CanonicalObject CreateMBinderClass(ICanonicalFactory cf, CanonicalObject cementclass)
    {
      var binderclassobj = cf.NewCanonicalObject(TK_MBindelClass);
      binderclassobj.Add("CemClass", cementclass);
      // The new binder class always gets enum value 0.
      binderclassobj.Add("BinderType", cf.NewCanonicalEnum(TK_MBindelClass_MBinderTypeEnum, 0L));
      return binderclassobj;
    }

    /// <summary>
    /// Maps one number to all four exposure parts. For example, vct 0.5 gives Carb 4, Chloride 0,
    /// Chemical 1 and Freeze [true, false, true, false].
    /// </summary>
    internal static CanonicalObject CreateMExpClassComb(ICanonicalFactory cf, double vct)
    {
      var carber = cf.NewCanonicalObject(TK_MExpCarbClass);
      // The bounds are inclusive and checked in ascending order, so the first match wins: 0.55
      // gives 4, while 0.56 gives 2.
      if (vct <= 0.55)
      {
        carber.Add("theIndex", cf.NewCanonicalValue(4));
      }
      else if (vct <= 0.6)
      {
        carber.Add("theIndex", cf.NewCanonicalValue(2));
      }
      else if (vct <= 0.9)
      {
        carber.Add("theIndex", cf.NewCanonicalValue(1));
      }
      else
      {
        carber.Add("theIndex", cf.NewCanonicalValue(0));
      }

      var chloride = cf.NewCanonicalObject(TK_MExpChlorideClass);
      if (vct <= 0.4)
      {
        chloride.Add("theIndex", cf.NewCanonicalValue(3));
      }
      else if (vct <= 0.45)
      {
        chloride.Add("theIndex", cf.NewCanonicalValue(2));
      }
      else
      {
        chloride.Add("theIndex", cf.NewCanonicalValue(0));
      }

      var chemical = cf.NewCanonicalObject(TK_MExpChemicalClass);
      if (vct <= 0.4)
      {
        chemical.Add("theIndex", cf.NewCanonicalValue(3));
      }
      else if (vct <= 0.45)
      {
        chemical.Add("theIndex", cf.NewCanonicalValue(2));
      }
      else if (vct <= 0.5)
      {
        chemical.Add("theIndex", cf.NewCanonicalValue(1));
      }
      else
      {
        chemical.Add("theIndex", cf.NewCanonicalValue(0));
      }

      var freeze = cf.NewCanonicalObject(TK_MExpFreezeClass);
      // Each flag is tested on its own, so several can be true at once; a vct above 0.6 gives all
      // false.
      bool[] datF0 = {
          vct <= 0.6,
          vct <= 0.45,
          vct <= 0.55,
          vct <= 0.45
      };
      freeze.Add("Index", cf.NewCanonicalValueArray(datF0)); 

      // Both overloads build a combination of this same shape under the keys Carb, Chloride,
      // Freeze and Chemical.
      var comb = cf.NewCanonicalObject(TK_MExpClassComb);
      comb.Add("Carb", carber);
      comb.Add("Chloride", chloride);
      comb.Add("Freeze", freeze);
      comb.Add("Chemical", chemical);

      return comb;
    }

    /// <summary>
    /// Only the part named by vctstr is set; the others keep index 0 or all-false flags. The match
    /// is exact, including the space, so "XD 2" gives Chloride 2, while an unknown name leaves
    /// every part zero.
    /// </summary>
    internal static CanonicalObject CreateMExpClassComb(ICanonicalFactory cf, string vctstr)
    {
      int ic = 0, ic2 = 0, ic3 = 0; 
      bool[] datF1 = new bool[] { false, false, false, false };

      switch (vctstr)
      {
        case "XC 1": ic = 1; break;
        case "XC 2": ic = 2; break;
        case "XC 3": ic = 3; break;
        case "XC 4": ic = 4; break;
        case "XS 1":
        case "XD 1": ic2 = 1; break;
        case "XS 2":
        case "XD 2": ic2 = 2; break;
        case "XS 3":
        case "XD 3": ic2 = 3; break;
        case "XA 1": ic3 = 1; break;
        case "XA 2": ic3 = 2; break;
        case "XA 3": ic3 = 3; break;
        case "XF 1": datF1[0] = true; break;
        case "XF 2": datF1[1] = true; break;
        case "XF 3": datF1[2] = true; break;
        case "XF 4": datF1[3] = true; break;
      }

      var carber = cf.NewCanonicalObject(TK_MExpCarbClass);
      carber.Add("theIndex", cf.NewCanonicalValue(ic));

      var chloride = cf.NewCanonicalObject(TK_MExpChlorideClass);
      chloride.Add("theIndex", cf.NewCanonicalValue(ic2));

      var chemical = cf.NewCanonicalObject(TK_MExpChemicalClass);
      chemical.Add("theIndex", cf.NewCanonicalValue(ic3));

      var freeze = cf.NewCanonicalObject(TK_MExpFreezeClass);
      freeze.Add("Index", cf.NewCanonicalValueArray(datF1));

      var comb = cf.NewCanonicalObject(TK_MExpClassComb);
      comb.Add("Carb", carber);
      comb.Add("Chloride", chloride);
      comb.Add("Freeze", freeze);
      comb.Add("Chemical", chemical);

      return comb;
    }

    /// <summary>
    /// Dispatch compares incoming type keys with these keys using Equals, and the Create methods
    /// use them to type new objects.
    /// </summary>
    static TypeKey TK_MYoungConcrete2013 = new GuidTypeKey("F46D4F28-3998-493D-B08B-B302710FB918");
    static TypeKey TK_MYoungConcreteME2020 = new GuidTypeKey("5114FE34-B1D3-4C29-9CEC-45034F255AC1");
    static TypeKey TK_MYoungConcreteME2018 = new GuidTypeKey("206F8864-D9EA-4299-AEED-E8271A6142AA");
    static TypeKey TK_MBindelClass = new GuidTypeKey("13F87F7D-69CA-4982-A6FF-EB165067A536");
    static TypeKey TK_MBindelClass_MBinderTypeEnum = new GuidTypeKey("86083A29-BCD9-4C15-AEA1-9F51689B12DB");
    static TypeKey TK_MExpClassComb = new GuidTypeKey("300082C7-AAB0-4FA3-A752-7E8E1875FB7B");
    static TypeKey TK_MExpCarbClass = new GuidTypeKey("F9605252-0B20-4E45-A66F-2B3E4034861B");
    static TypeKey TK_MExpChlorideClass = new GuidTypeKey("80489B27-5103-47E7-9361-2BD6CC729AD6");
    static TypeKey TK_MExpFreezeClass = new GuidTypeKey("2641AF9C-A91E-48C0-8884-DFAC7976F846");
    static TypeKey TK_MExpChemicalClass = new GuidTypeKey("AE9CFC86-2CF9-44C1-AD84-84F3BD5B193A");

    static TypeKey TK_CDReqExpClassVct = new GuidTypeKey("A505CD52-BCFA-4E07-84BD-898E1FB6CD00");
    static TypeKey TK_CDBlockReqs = new GuidTypeKey("00C845C0-CE49-4150-B65A-E8D9C36E42E8");

  }

  /// <summary>
  /// Provider for objects at version 3; all of its work happens before the children are visited.
  /// </summary>
  public class M3_4 : TELVINO.ConTeSt.Serialization.IMigrationProvider
  {
    public int FromVersion { get; private set; }

    public M3_4()
    {
      this.FromVersion = 3;
    }
    public void MigrateBeforeChildren(CanonicalObject co, ICanonicalFactory cf)
    {
      M3_4_YoungConcrete.Dispatch(co, cf);
    }

    public void MigrateAfterChildren(CanonicalObject co, ICanonicalFactory cf)
    {
    }
  }
}

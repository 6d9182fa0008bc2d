/*
 * Builds a slab cross-section whose sizes chain into coordinates from zero. Widths w1 to w5 tile
 * xx1 to xx6, and w8 to w11 form a four-step x chain from x1 to x5. Vertically, y2 sits a fixed 2
 * above y1, and h5, h4, h3, h2 and h1 then build up to yy6. Two derived offsets, dl and dr, come
 * from h7 and from the angles that w9 and w11 make against h5. These offsets shift x2 to x5 into
 * x2d to x5d, while y2d and y3d lie h7 below y2 and y3. Validators allow zero for w9, w11 and h5,
 * but reject h5 being zero together with either width.
 */
using System;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.StructureGeometry
{
  #region Slab13a

  [CanonicalTargetAttribute("E6868C37-B638-44C5-8798-FCC5F70B68FD", Scope.Library)]
  public class SGSMSlab13a : SGSizeManager
  {
    /// <summary>
    /// Registers only the calculators and validators. It neither adds sizes nor calls ReCalc.
    /// </summary>
    protected SGSMSlab13a(CanonicalTargetAttribute ct) : base(ct) { InitCalVal(); }

    /// <summary>
    /// Sizes are added first, then the calculators and validators are registered, and ReCalc runs
    /// last.
    /// </summary>
    public SGSMSlab13a()
    {
      InitSizes();
      InitCalVal();
      ReCalc();
    }

    void InitSizes()
    {
      // Same argument pattern as the other sizes: key, label, default, a flag that is true for w
      // sizes and false for h sizes, start and end point keys, then an integer.
      AddSize("w1", "w1", 1.5, true, "xx1", "xx2", 2);
      AddSize("w2", "w2", 0.1, true, "xx2", "xx3", 2);
      AddSize("w3", "w3", 0.2, true, "xx3", "xx4", 2);
      AddSize("w4", "w4", 0.1, true, "xx4", "xx5", 2);
      AddSize("w5", "w5", 1.5, true, "xx5", "xx6", 2);
      AddSize("w6", "w6", 0.05, true, "xx2", "xx2s", 1);
      AddSize("w7", "w7", 0.05, true, "xx5s", "xx5", 1);

      // w8 to w11 chain x1 through x5. With defaults, x2 = 1.4, x3 = 1.6, x4 = 1.8 and x5 = 2.0.
      AddSize("w8", "w8", 1.4, true, "x1", "x2", -1);
      AddSize("w9", "w9", 0.2, true, "x2", "x3", -1);
      AddSize("w10", "w10", 0.2, true, "x3", "x4", -1);
      AddSize("w11", "w11", 0.2, true, "x4", "x5", -1);

      AddSize("h1", "h1", 0.2, false, "yy5", "yy6", 1);
      AddSize("h2", "h2", 0.5, false, "yy4", "yy5", 1);
      AddSize("h3", "h3", 1.5, false, "yy3", "yy4", 1);
      // h5 spans y2 to y3 and h4 starts at y3, so neither touches y1. h7 spans downward from y3d
      // to y3.
      AddSize("h4", "h4", 0.2, false, "y3", "yy3", 1);
      AddSize("h5", "h5", 0.2, false, "y2", "y3", 1);
      AddSize("h6", "h6", 0.07, false, "yy5", "yy5s", -1);
      AddSize("h7", "h7", 0.1, false, "y3d", "y3", -1);

      // md uses the MeasurementSize type and a trailing false, and the calculators use it only to
      // offset the measurement points.
      AddSize("md", Xlator.XI("e9fdeded-4d7a-40cf-9b3a-58e0485c5109", "Positioneringsdjup"), 0.05, false, "y1", "y2", 1, SizeDef.TypeEnum.MeasurementSize, false);
    }

    void InitCalVal()
    {
      // dl = h7 · tan(π/4 − θ/2), where θ = atan2(w9, h5) is the angle whose tangent is w9/h5.
      // With defaults θ = π/4, so dl = 0.1 · tan(π/8) ≈ 0.0414. With w9 = 0, dl equals h7, and
      // with h5 = 0 and w9 > 0, θ = π/2 and dl = 0.
      theCalculators["dl"] = delegate(SGSizeManager sm)
      {
        return sm["h7"] * Math.Tan(Math.PI / 4 - Math.Atan2(sm["w9"], sm["h5"]) / 2);
      };

      // dr mirrors dl using w11 instead of w9. With defaults it also comes to about 0.0414.
      theCalculators["dr"] = delegate(SGSizeManager sm)
      {
        return sm["h7"] * Math.Tan(Math.PI / 4 - Math.Atan2(sm["w11"], sm["h5"]) / 2);
      };

      theCalculators["xx1"] = delegate(SGSizeManager sm)
      {
        return 0;
      };
      theCalculators["xx2"] = delegate(SGSizeManager sm)
      {
        return sm["xx1"] + sm["w1"];
      };
      theCalculators["xx3"] = delegate(SGSizeManager sm)
      {
        return sm["xx2"] + sm["w2"];
      };
      theCalculators["xx4"] = delegate(SGSizeManager sm)
      {
        return sm["xx3"] + sm["w3"];
      };
      theCalculators["xx5"] = delegate(SGSizeManager sm)
      {
        return sm["xx4"] + sm["w4"];
      };
      theCalculators["xx6"] = delegate(SGSizeManager sm)
      {
        return sm["xx5"] + sm["w5"];
      };
      theCalculators["xx2s"] = delegate(SGSizeManager sm)
      {
        return sm["xx2"] + sm["w6"];
      };
      theCalculators["xx5s"] = delegate(SGSizeManager sm)
      {
        return sm["xx5"] - sm["w7"];
      };

      theCalculators["x1"] = delegate(SGSizeManager sm)
      {
        return 0;
      };
      theCalculators["x2"] = delegate(SGSizeManager sm)
      {
        return sm["x1"] + sm["w8"];
      };
      theCalculators["x3"] = delegate(SGSizeManager sm)
      {
        return sm["x2"] + sm["w9"];
      };
      theCalculators["x4"] = delegate(SGSizeManager sm)
      {
        return sm["x3"] + sm["w10"];
      };
      theCalculators["x5"] = delegate(SGSizeManager sm)
      {
        return sm["x4"] + sm["w11"];
      };

      // x6 is pinned to xx6 (3.4 by default) rather than built from a size.
      theCalculators["x6"] = delegate(SGSizeManager sm)
      {
        return sm["xx6"];
      };

      // dl moves x2 and x3 left and dr moves x4 and x5 right. With defaults, x2d ≈ 1.3586, x3d ≈
      // 1.5586, x4d ≈ 1.8414 and x5d ≈ 2.0414.
      theCalculators["x2d"] = delegate(SGSizeManager sm)
      {
        return sm["x2"] - sm["dl"];
      };

      theCalculators["x3d"] = delegate(SGSizeManager sm)
      {
        return sm["x3"] - sm["dl"];
      };

      theCalculators["x4d"] = delegate(SGSizeManager sm)
      {
        return sm["x4"] + sm["dr"];
      };

      theCalculators["x5d"] = delegate(SGSizeManager sm)
      {
        return sm["x5"] + sm["dr"];
      };

      theCalculators["y1"] = delegate(SGSizeManager sm)
      {
        return 0;
      };
      // y2 sits a constant 2 above y1 with no size behind it, so changing a size never moves y2.
      theCalculators["y2"] = delegate(SGSizeManager sm)
      {
        return sm["y1"] + 2;
      };
      theCalculators["y3"] = delegate(SGSizeManager sm)
      {
        return sm["y2"] + sm["h5"];
      };
      // y2d and y3d lie h7 below y2 and y3. With defaults y3 = 2.2, so y2d = 1.9 and y3d = 2.1.
      theCalculators["y2d"] = delegate(SGSizeManager sm)
      {
        return sm["y2"] - sm["h7"];
      };

      theCalculators["y3d"] = delegate(SGSizeManager sm)
      {
        return sm["y3"] - sm["h7"];
      };

      // With defaults, yy3 = 2.4, yy4 = 3.9, yy5 = 4.4, yy6 = 4.6 and yy5s = 4.47.
      theCalculators["yy3"] = delegate(SGSizeManager sm)
      {
        return sm["y3"] + sm["h4"];
      };
      theCalculators["yy4"] = delegate(SGSizeManager sm)
      {
        return sm["yy3"] + sm["h3"];
      };
      theCalculators["yy5"] = delegate(SGSizeManager sm)
      {
        return sm["yy4"] + sm["h2"];
      };
      theCalculators["yy6"] = delegate(SGSizeManager sm)
      {
        return sm["yy5"] + sm["h1"];
      };
      theCalculators["yy5s"] = delegate(SGSizeManager sm)
      {
        return sm["yy5"] + sm["h6"];
      };

      // The xx chain does not depend on the y sizes. With md = 0.05: mx1 = 0.05, mx2 = 1.6, mx3 =
      // 1.65, mx4 = 1.7, mx5 = 1.75, mx6 = 1.8 and mx7 = 3.35.
      theCalculators["mx1"] = delegate(SGSizeManager sm)
      {
        return sm["xx1"] + sm["md"];
      };
      theCalculators["mx2"] = delegate(SGSizeManager sm)
      {
        return sm["xx2s"] + sm["md"];
      };
      theCalculators["mx3"] = delegate(SGSizeManager sm)
      {
        return sm["xx3"] + sm["md"];
      };
      theCalculators["mx4"] = delegate(SGSizeManager sm)
      {
        return (sm["xx3"] + sm["xx4"]) / 2;
      };
      theCalculators["mx5"] = delegate(SGSizeManager sm)
      {
        return sm["xx4"] - sm["md"];
      };
      theCalculators["mx6"] = delegate(SGSizeManager sm)
      {
        return sm["xx5s"] - sm["md"];
      };
      theCalculators["mx7"] = delegate(SGSizeManager sm)
      {
        return sm["xx6"] - sm["md"];
      };

      // With defaults, my1 = 2.45, my2 = 3.15, my3 = 3.85, my4 = 3.95, my5 = 4.45, my6 = 4.47, my7
      // = 4.52, my8 = 4.535 and my9 = 4.55.
      theCalculators["my1"] = delegate(SGSizeManager sm)
      {
        return sm["yy3"] + sm["md"];
      };
      theCalculators["my2"] = delegate(SGSizeManager sm)
      {
        return (sm["yy3"] + sm["yy4"]) / 2;
      };
      theCalculators["my3"] = delegate(SGSizeManager sm)
      {
        return sm["yy4"] - sm["md"];
      };
      theCalculators["my4"] = delegate(SGSizeManager sm)
      {
        return sm["yy4"] + sm["md"];
      };
      theCalculators["my5"] = delegate(SGSizeManager sm)
      {
        return sm["yy5"] + sm["md"];
      };
      theCalculators["my6"] = delegate(SGSizeManager sm)
      {
        return sm["yy5s"];
      };
      theCalculators["my7"] = delegate(SGSizeManager sm)
      {
        return sm["yy5s"] + sm["md"];
      };
      theCalculators["my8"] = delegate(SGSizeManager sm)
      {
        return (sm["yy5s"] + sm["yy6"]) / 2;
      };
      theCalculators["my9"] = delegate(SGSizeManager sm)
      {
        return sm["yy6"] - sm["md"];
      };


      individualValidators["w1 >= 0.01"] = delegate(SGSizeManager sm)
      {
        return sm["w1"] >= 0.01;
      };
      individualValidators["w2 >= 0.01"] = delegate(SGSizeManager sm)
      {
        return sm["w2"] >= 0.01;
      };
      individualValidators["w3 >= 0.01"] = delegate(SGSizeManager sm)
      {
        return sm["w3"] >= 0.01;
      };
      individualValidators["w4 >= 0.01"] = delegate(SGSizeManager sm)
      {
        return sm["w4"] >= 0.01;
      };
      individualValidators["w5 >= 0.01"] = delegate(SGSizeManager sm)
      {
        return sm["w5"] >= 0.01;
      };
      individualValidators["w6 >= 0.01"] = delegate(SGSizeManager sm)
      {
        return sm["w6"] >= 0.01;
      };
      individualValidators["w7 >= 0.01"] = delegate(SGSizeManager sm)
      {
        return sm["w7"] >= 0.01;
      };
      individualValidators["w8 >= 0.01"] = delegate(SGSizeManager sm)
      {
        return sm["w8"] >= 0.01;
      };
      // w9 may be exactly zero, unlike the 0.01 floor on most sizes. A zero makes θ zero and dl
      // equal to h7.
      individualValidators["w9 >= 0.0"] = delegate(SGSizeManager sm)
      {
        return sm["w9"] >= 0.0;
      };
      individualValidators["w10 >= 0.01"] = delegate(SGSizeManager sm)
      {
        return sm["w10"] >= 0.01;
      };
      // w11 may also be zero, in which case dr equals h7.
      individualValidators["w11 >= 0.0"] = delegate(SGSizeManager sm)
      {
        return sm["w11"] >= 0.0;
      };

      individualValidators["h1 >= 0.01"] = delegate(SGSizeManager sm)
      {
        return sm["h1"] >= 0.01;
      };
      individualValidators["h2 >= 0.01"] = delegate(SGSizeManager sm)
      {
        return sm["h2"] >= 0.01;
      };
      individualValidators["h3 >= 0.01"] = delegate(SGSizeManager sm)
      {
        return sm["h3"] >= 0.01;
      };
      individualValidators["h4 >= 0.01"] = delegate(SGSizeManager sm)
      {
        return sm["h4"] >= 0.01;
      };
      // h5 may be zero. For a positive w9 or w11, atan2 then returns π/2 and the matching offset
      // becomes 0.
      individualValidators["h5 >= 0.0"] = delegate(SGSizeManager sm)
      {
        return sm["h5"] >= 0.0;
      };
      individualValidators["h6 >= 0.01"] = delegate(SGSizeManager sm)
      {
        return sm["h6"] >= 0.01;
      };

      individualValidators["h7 >= 0.01"] = delegate(SGSizeManager sm)
      {
        return sm["h7"] >= 0.01;
      };

      individualValidators["md >= 0.01"] = delegate(SGSizeManager sm)
      {
        return sm["md"] >= 0.01;
      };

      // These rules keep the inset points xx2s, xx5s and yy5s strictly inside their spans.
      collectiveValidators["w6 < w2"] = delegate(SGSizeManager sm)
      {
        return sm["w6"] < sm["w2"];
      };
      collectiveValidators["w7 < w4"] = delegate(SGSizeManager sm)
      {
        return sm["w7"] < sm["w4"];
      };
      collectiveValidators["h6 < h1"] = delegate(SGSizeManager sm)
      {
        return sm["h6"] < sm["h1"];
      };
      // The individual checks alone would accept h5 and w9 both zero, where Math.Atan2(0, 0)
      // returns 0. This rule and the next require at least one value in each pair to be positive.
      collectiveValidators["h5 och w9 får ej vara 0.0 samtidigt"] = delegate(SGSizeManager sm)
      {
        return sm["h5"] > 0.0 || sm["w9"] > 0.0;
      };
      collectiveValidators["h5 och w11 får ej vara 0.0 samtidigt"] = delegate(SGSizeManager sm)
      {
        return sm["h5"] > 0.0 || sm["w11"] > 0.0;
      };
    }

  }

  #endregion Slab13a
}

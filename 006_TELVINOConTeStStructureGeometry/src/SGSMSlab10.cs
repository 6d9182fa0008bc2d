/*
 * Builds a slab cross-section from named lengths. Each size is registered with a default value and
 * the two point keys it spans. Delegates then derive point positions as running sums that start
 * from zero. Widths w1 to w5 chain xx1 to xx6, w8 and w9 chain x1 to x3, and h5, h4, h3, h2 and h1
 * chain y1 up to yy6. w6, w7 and h6 place inset points inside those spans. Measurement points mx
 * and my are offset from these points by md or set to midpoints. Each of the sixteen sizes has a
 * minimum-value validator, and three pair rules link insets to their spans.
 */
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.StructureGeometry
{
  #region Slab10

  [CanonicalTargetAttribute("80BBB51F-1E5A-48F7-864B-6CF343391CBB", Scope.Library)]

  public class SGSMSlab10 : SGSizeManager
  {
    /// <summary>
    /// Registers only the calculators and validators. Unlike the parameterless constructor, it
    /// neither adds sizes nor calls ReCalc.
    /// </summary>
    protected SGSMSlab10(CanonicalTargetAttribute ct) : base(ct) { InitCalVal(); }

    /// <summary>
    /// Sizes are added before the calculators that read them are registered, and ReCalc is called
    /// only after both steps.
    /// </summary>
    public SGSMSlab10()
    {
      InitSizes();
      InitCalVal();
      ReCalc();
    }

    void InitSizes()
    {
      // Arguments are key, label, default value, a flag that is true for every w size and false
      // for every h size, the start and end point keys, and a trailing integer. w1 to w5 tile xx1
      // to xx6 end to end.
      AddSize("w1", "w1", 1.5, true, "xx1", "xx2", 2);
      AddSize("w2", "w2", 0.1, true, "xx2", "xx3", 2);
      AddSize("w3", "w3", 0.2, true, "xx3", "xx4", 2);
      AddSize("w4", "w4", 0.1, true, "xx4", "xx5", 2);
      AddSize("w5", "w5", 1.5, true, "xx5", "xx6", 2);
      // w6 and w7 each run between a main point and an inset point (xx2 to xx2s, and xx5s to xx5),
      // and they pass 1 where the chained widths pass 2.
      AddSize("w6", "w6", 0.05, true, "xx2", "xx2s", 1);
      AddSize("w7", "w7", 0.05, true, "xx5s", "xx5", 1);

      // w8 and w9 form a second, independent horizontal chain starting at x1, and both pass -1 as
      // the last argument.
      AddSize("w8", "w8", 1.5, true, "x1", "x2", -1);
      AddSize("w9", "w9", 0.4, true, "x2", "x3", -1);

      // Vertical sizes are listed top first but chain bottom up: h5 spans y1 to y2, h4 y2 to yy3,
      // h3 yy3 to yy4, h2 yy4 to yy5, and h1 yy5 to yy6. h6 spans yy5 to its inset yy5s.
      AddSize("h1", "h1", 0.2, false, "yy5", "yy6", 1);
      AddSize("h2", "h2", 0.5, false, "yy4", "yy5", 1);
      AddSize("h3", "h3", 1.5, false, "yy3", "yy4", 1);
      AddSize("h4", "h4", 0.2, false, "y2", "yy3", 1);
      AddSize("h5", "h5", 0.5, false, "y1", "y2", 1);
      AddSize("h6", "h6", 0.07, false, "yy5", "yy5s", -1);

      // md is the only size added with the MeasurementSize type and a trailing false, and the
      // calculators use it only to offset measurement points.
      AddSize("md", Xlator.XI("83018851-b50c-4063-9855-d19e5dbd58ec", "Positioneringsdjup"), 0.05, false, "y1", "y2", 1, SizeDef.TypeEnum.MeasurementSize, false);
    }

    void InitCalVal()
    {
      // Each chain starts at zero and adds one size per step. With defaults, xx2 = 1.5, xx3 = 1.6,
      // xx4 = 1.8, xx5 = 1.9 and xx6 = 3.4.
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
      // Inset points sit inside a span: by default xx2s = 1.5 + 0.05 = 1.55 and xx5s = 1.9 - 0.05
      // = 1.85.
      theCalculators["xx2s"] = delegate(SGSizeManager sm)
      {
        return sm["xx2"] + sm["w6"];
      };
      theCalculators["xx5s"] = delegate(SGSizeManager sm)
      {
        return sm["xx5"] - sm["w7"];
      };



      // With defaults, x2 = 1.5 and x3 = 1.9.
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

      // x4 has no size of its own and is pinned to xx6, so the x chain ends at the same coordinate
      // as the xx chain (3.4 by default).
      theCalculators["x4"] = delegate(SGSizeManager sm)
      {
        return sm["xx6"];
      };

      // With defaults, y2 = 0.5, yy3 = 0.7, yy4 = 2.2, yy5 = 2.7, yy6 = 2.9 and yy5s = 2.77.
      theCalculators["y1"] = delegate(SGSizeManager sm)
      {
        return 0;
      };
      theCalculators["y2"] = delegate(SGSizeManager sm)
      {
        return sm["y1"] + sm["h5"];
      };
      theCalculators["yy3"] = delegate(SGSizeManager sm)
      {
        return sm["y2"] + sm["h4"];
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



      // Measurement points either move md inward from a span edge or take a midpoint. With md =
      // 0.05: mx1 = 0.05, mx2 = 1.6, mx3 = 1.65, mx5 = 1.75, mx6 = 1.8 and mx7 = 3.35.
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
        // This midpoint of xx3 and xx4 ignores md: (1.6 + 1.8) / 2 = 1.7.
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

      // With defaults, my1 = 0.75, my2 = 1.45, my3 = 2.15, my4 = 2.25 and my5 = 2.75. my6 equals
      // yy5s (2.77) with no offset, my7 = 2.82, my8 = 2.835 and my9 = 2.85.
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


      // The dictionary keys double as readable rule text. Each individual check requires its size
      // to be at least 0.01.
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
      individualValidators["w9 >= 0.01"] = delegate(SGSizeManager sm)
      {
        return sm["w9"] >= 0.01;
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
      individualValidators["h5 >= 0.01"] = delegate(SGSizeManager sm)
      {
        return sm["h5"] >= 0.01;
      };
      individualValidators["h6 >= 0.01"] = delegate(SGSizeManager sm)
      {
        return sm["h6"] >= 0.01;
      };
      individualValidators["md >= 0.01"] = delegate(SGSizeManager sm)
      {
        return sm["md"] >= 0.01;
      };
      // These pair rules keep inset points strictly inside their spans: w6 < w2 gives xx2s < xx3,
      // w7 < w4 gives xx5s > xx4, and h6 < h1 gives yy5s < yy6.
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
    }

    #endregion Slab10



  }
}

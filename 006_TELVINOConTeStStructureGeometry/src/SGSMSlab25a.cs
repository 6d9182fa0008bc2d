/*
 * Lays out a slab section from two widths and one height above y2, plus a second height h2 that
 * hangs below y2. It places markers at md from the edges or at midpoints. The public constructor
 * adds the sizes, registers calculators and validators, then calls ReCalc. The protected
 * constructor only registers calculators and validators.
 */
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.StructureGeometry
{
  [CanonicalTarget("E07179A4-4076-495E-85EF-B62288E4485C")]
  public class SGSMSlab25a : SGSizeManager
  {
    protected SGSMSlab25a(CanonicalTargetAttribute ct) : base(ct)
    {
      InitCalVal();
    }
    
    public SGSMSlab25a()
    {
      InitSizes();
      InitCalVal();
      
      ReCalc();
    }
    
    private void InitSizes()
    {
      AddSize("w1", "w1", 1.00, true , "x1", "x2");
      AddSize("w2", "w2", 1.50, true , "x2", "x3");
      
      AddSize("h1", "h1", 0.20, false, "y2", "y3");
      
      // h2 runs from y2d up to y2, and y2d is computed as y2 − h2, so h2 measures downward from
      // y2.
      AddSize("h2", "h2", 0.10, false, "y2d", "y2");

      // The md label is passed as plain text here, not through MiscNoSer.Xlator.XI.
      AddSize("md", "Positioneringsdjup", 0.05, false, "y1", "y2",
        1, SizeDef.TypeEnum.MeasurementSize);
    }
    
    private void InitCalVal()
    {
      theCalculators["x1"] = (sm) => {
        return 0;
      };
      // Each x adds its width to the previous x, giving 0, 1.0 and 2.5 with the defaults.
      theCalculators["x2"] = (sm) => {
        return sm["x1"] + sm["w1"];
      };
      theCalculators["x3"] = (sm) => {
        return sm["x2"] + sm["w2"];
      };
      
      theCalculators["y1"] = (sm) => {
        return 0;
      };
      theCalculators["y2"] = (sm) => {
        return sm["y1"] + 2.0;
      };
      theCalculators["y3"] = (sm) => {
        return sm["y2"] + sm["h1"];
      };
      
      // y2d = 2.0 − 0.1 = 1.9 with the defaults.
      theCalculators["y2d"] = (sm) => {
        return sm["y2"] - sm["h2"];
      };
      
      // Both markers sit md inside the w2 span, at 1.05 and 2.45; none lies on w1.
      theCalculators["mx1"] = (sm) => {
        return sm["x2"] + sm["md"];
      };
      theCalculators["mx2"] = (sm) => {
        return sm["x3"] - sm["md"];
      };
      
      // With the defaults, my1 = 2.05, my2 = 2.1 and my3 = 2.15.
      theCalculators["my1"] = (sm) => {
        return sm["y2"] + sm["md"];
      };
      theCalculators["my2"] = (sm) => {
        return (sm["y2"] + sm["y3"]) / 2;
      };
      theCalculators["my3"] = (sm) => {
        return sm["y3"] - sm["md"];
      };

      // Every size, h2 included, needs at least 0.01, so no size may be zero.
      individualValidators["w1 >= 0.01"] = (sm) => { return sm["w1"] >= 0.01; };
      individualValidators["w2 >= 0.01"] = (sm) => { return sm["w2"] >= 0.01; };

      individualValidators["h1 >= 0.01"] = (sm) => { return sm["h1"] >= 0.01; };
      
      individualValidators["h2 >= 0.01"] = (sm) => { return sm["h2"] >= 0.01; };

      individualValidators["md >= 0.01"] = (sm) => { return sm["md"] >= 0.01; };
    }
  }
}

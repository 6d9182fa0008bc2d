/*
 * Lays out a slab section from two widths and one height, giving coordinates x1 to x3 and y1 to
 * y3. It places markers md inside the edges of the w2 span and across h1. The public constructor
 * adds the sizes, registers calculators and validators, then calls ReCalc. The protected
 * constructor only registers calculators and validators.
 */
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.StructureGeometry
{
  [CanonicalTarget("E4BBE7C6-B7DE-46B7-A3AE-D6B0226B9891")]
  public class SGSMSlab25b : SGSizeManager
  {
    protected SGSMSlab25b(CanonicalTargetAttribute ct) : base(ct)
    {
      InitCalVal();
    }
    
    public SGSMSlab25b()
    {
      InitSizes();
      InitCalVal();
      
      ReCalc();
    }
    
    private void InitSizes()
    {
      AddSize("w1", "w1", 1.000, true , "x1", "x2");
      AddSize("w2", "w2", 1.500, true , "x2", "x3");
      
      AddSize("h1", "h1", 0.200, false, "y2", "y3");

      AddSize("md", MiscNoSer.Xlator.XI("ebcc1ef3-9748-43a4-9426-2eca82cd1ddc", "Positioneringsdjup"), 0.05, false, "y1", "y2",
        1, SizeDef.TypeEnum.MeasurementSize);
    }
    
    private void InitCalVal()
    {
      theCalculators["x1"] = (sm) => {
        return 0;
      };
      theCalculators["x2"] = (sm) => {
        // Each x adds its width to the previous x, giving 0, 1.0 and 2.5 with the defaults.
        return sm["x1"] + sm["w1"];
      };
      theCalculators["x3"] = (sm) => {
        return sm["x2"] + sm["w2"];
      };
      
      theCalculators["y1"] = (sm) => {
        return 0;
      };
      theCalculators["y2"] = (sm) => {
        // y2 is a fixed 2.0 above y1, and y3 adds h1 on top, giving 2.2 with the defaults.
        return sm["y1"] + 2.0;
      };
      theCalculators["y3"] = (sm) => {
        return sm["y2"] + sm["h1"];
      };
      
      // Both markers lie md inside the w2 span, at 1.05 and 2.45; the w1 span has none.
      theCalculators["mx1"] = (sm) => {
        return sm["x2"] + sm["md"];
      };
      theCalculators["mx2"] = (sm) => {
        return sm["x3"] - sm["md"];
      };
      
      // With the defaults, my1 = 2.05, my2 = 2.1 (the middle of h1) and my3 = 2.15.
      theCalculators["my1"] = (sm) => {
        return sm["y2"] + sm["md"];
      };
      theCalculators["my2"] = (sm) => {
        return (sm["y2"] + sm["y3"]) / 2;
      };
      theCalculators["my3"] = (sm) => {
        return sm["y3"] - sm["md"];
      };

      // Each size needs at least 0.01, and no collective validator is registered.
      individualValidators["w1 >= 0.01"] = (sm) => { return sm["w1"] >= 0.01; };
      individualValidators["w2 >= 0.01"] = (sm) => { return sm["w2"] >= 0.01; };

      individualValidators["h1 >= 0.01"] = (sm) => { return sm["h1"] >= 0.01; };
      
      individualValidators["md >= 0.01" ] = (sm) => { return sm["md"] >= 0.01; };
    }
  }
}

/*
 * Lays out a slab section from four widths and three heights, with h3 setting an offset band below
 * y2 and y3. A derived length dl, computed with System.Math, shifts x3 and x4 sideways into x3d
 * and x4d. Together with x2d, y2d and y3d, these give a set of inner points beside the main x and
 * y coordinates. Markers and single-size floor checks follow the same pattern as the other slab
 * managers. The public constructor adds the sizes, registers calculators and validators, then
 * calls ReCalc. The protected constructor registers only calculators and validators.
 */
using System;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.StructureGeometry
{
  [CanonicalTarget("10C0EF09-4F14-4A80-8EC4-76CF9F53C31C")]
  public class SGSMSlab24a : SGSizeManager
  {
    protected SGSMSlab24a(CanonicalTargetAttribute ct) : base(ct)
    {
      InitCalVal();
    }
    
    public SGSMSlab24a()
    {
      InitSizes();
      InitCalVal();
      
      ReCalc();
    }
    
    private void InitSizes()
    {
      AddSize("w1", "w1", 1.5, true , "x1", "x2");
      AddSize("w2", "w2", 0.2, true , "x2", "x3");
      AddSize("w3", "w3", 0.2, true , "x3", "x4");
      AddSize("w4", "w4", 1.5, true , "x4", "x5");
      
      AddSize("h1", "h1", 0.2, false, "y3", "y4");
      AddSize("h2", "h2", 0.2, false, "y2", "y3");
      // h3 spans from y3d up to y3, and y3d is itself y3 minus h3, so h3 measures a band directly
      // below y3.
      AddSize("h3", "h3", 0.1, false, "y3d", "y3");

      AddSize("md", MiscNoSer.Xlator.XI("6e04304c-2824-4e8d-8bcc-becf45c4cd37", "Positioneringsdjup"), 0.05, false, "y1", "y2",
        1, SizeDef.TypeEnum.MeasurementSize);
    }
    
    private void InitCalVal()
    {
      // dl = h3·tan(π/4 − θ/2), where θ = atan2(w3, h2). The defaults give θ = π/4 and tan(π/8) ≈
      // 0.4142, so dl ≈ 0.0414. When the validators hold (w3 ≥ 0, h2 ≥ 0.01), θ lies in [0, π/2),
      // so dl is above 0 and at most h3. It equals h3 when w3 is 0.
      theCalculators["dl"] = (sm) => {
        return sm["h3"] * Math.Tan(Math.PI / 4 - Math.Atan2(sm["w3"], sm["h2"]) / 2);
      };
        
      theCalculators["x1"] = (sm) => {
        return 0;
      };
      theCalculators["x2"] = (sm) => {
        // Each x is the previous x plus its width, so the defaults give x1 to x5 as 0, 1.5, 1.7,
        // 1.9 and 3.4.
        return sm["x1"] + sm["w1"];
      };
      theCalculators["x3"] = (sm) => {
        return sm["x2"] + sm["w2"];
      };
      theCalculators["x4"] = (sm) => {
        return sm["x3"] + sm["w3"];
      };
      theCalculators["x5"] = (sm) => {
        return sm["x4"] + sm["w4"];
      };
      // x2d steps h3 left of x2 (1.4 with the defaults), while x3d and x4d step dl right of x3 and
      // x4 (about 1.7414 and 1.9414).
      theCalculators["x2d"] = (sm) => {
        return sm["x2"] - sm["h3"];
      };
      theCalculators["x3d"] = (sm) => {
        return sm["x3"] + sm["dl"];
      };
      theCalculators["x4d"] = (sm) => {
        return sm["x4"] + sm["dl"];
      };
      
      theCalculators["y1"] = (sm) => {
        return 0;
      };
      theCalculators["y2"] = (sm) => {
        return sm["y1"] + 2.0;
      };
      theCalculators["y3"] = (sm) => {
        return sm["y2"] + sm["h2"];
      };
      theCalculators["y4"] = (sm) => {
        return sm["y3"] + sm["h1"];
      };
      // Both dropped points sit h3 lower, giving y2d = 1.9 and y3d = 2.1 with the defaults.
      theCalculators["y2d"] = (sm) => {
        return sm["y2"] - sm["h3"];
      };
      theCalculators["y3d"] = (sm) => {
        return sm["y3"] - sm["h3"];
      };
      
      // With md = 0.05 the markers mx1 to mx5 are 1.55, 1.6, 1.65, 1.9 and 3.35. No marker lies on
      // the w1 span, and mx4 takes x4 with no offset.
      theCalculators["mx1"] = (sm) => {
        return sm["x2"] + sm["md"];
      };
      theCalculators["mx2"] = (sm) => {
        return (sm["x2"] + sm["x3"]) / 2;
      };
      theCalculators["mx3"] = (sm) => {
        return sm["x3"] - sm["md"];
      };
      theCalculators["mx4"] = (sm) => {
        return sm["x4"];
      };
      theCalculators["mx5"] = (sm) => {
        return sm["x5"] - sm["md"];
      };
      
      // With the defaults, my1 = 2.05, my2 = 2.25, my3 = 2.3 and my4 = 2.35.
      theCalculators["my1"] = (sm) => {
        return sm["y2"] + sm["md"];
      };
      theCalculators["my2"] = (sm) => {
        return sm["y3"] + sm["md"];
      };
      theCalculators["my3"] = (sm) => {
        return (sm["y3"] + sm["y4"]) / 2;
      };
      theCalculators["my4"] = (sm) => {
        return sm["y4"] - sm["md"];
      };

      // mys is the midpoint of y2 and y4, 2.2 with the defaults.
      theCalculators["mys"] = (sm) => {
        return (sm["y2"] + sm["y4"]) / 2;
      };

      individualValidators["w1 >= 0.01"] = (sm) => { return sm["w1"] >= 0.01; };
      individualValidators["w2 >= 0.01"] = (sm) => { return sm["w2"] >= 0.01; };
      // w3 is the only size allowed to be zero; every other size, h3 included, needs at least
      // 0.01.
      individualValidators["w3 >= 0.0"] = (sm) => { return sm["w3"] >= 0.000; };
      individualValidators["w4 >= 0.01"] = (sm) => { return sm["w4"] >= 0.01; };

      individualValidators["h1 >= 0.01"] = (sm) => { return sm["h1"] >= 0.01; };
      individualValidators["h2 >= 0.01"] = (sm) => { return sm["h2"] >= 0.01; };
      individualValidators["h3 >= 0.01"] = (sm) => { return sm["h3"] >= 0.01; };
      
      individualValidators["md >= 0.01" ] = (sm) => { return sm["md"] >= 0.01; };
    }
  }
}

/*
 * Lays out a slab section from five widths and two heights that chain into coordinates x1 to x6
 * and y1 to y4. From these it places horizontal and vertical marker points at md from the edges or
 * at midpoints. Single-size validators set floors for each size. Two collective validators then
 * forbid h2 from being zero together with w2, or together with w4. The public constructor adds the
 * sizes, registers calculators and validators, then calls ReCalc. The protected constructor
 * registers only calculators and validators.
 */
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.StructureGeometry
{
  [CanonicalTarget("CD6FC227-7C4E-46D7-8CD9-99A5272C2957")]
  public class SGSMSlab23b : SGSizeManager
  {
    protected SGSMSlab23b(CanonicalTargetAttribute ct) : base(ct)
    {
      InitCalVal();
    }
    
    public SGSMSlab23b()
    {
      InitSizes();
      InitCalVal();
      
      ReCalc();
    }
    
    private void InitSizes()
    {
      // The widths run left to right from x1 to x6, each ending where the next begins. Every width
      // passes true and every height passes false.
      AddSize("w1", "w1", 1.5, true , "x1", "x2");
      AddSize("w2", "w2", 0.1, true , "x2", "x3");
      AddSize("w3", "w3", 0.2, true , "x3", "x4");
      AddSize("w4", "w4", 0.1, true , "x4", "x5");
      AddSize("w5", "w5", 1.5, true , "x5", "x6");
      
      AddSize("h1", "h1", 0.2, false, "y3", "y4");
      AddSize("h2", "h2", 0.2, false, "y2", "y3");

      AddSize("md", MiscNoSer.Xlator.XI("a26fa7ef-1616-4fa8-bb8b-b43fb10cee78", "Positioneringsdjup"), 0.05, false, "y1", "y2",
        1, SizeDef.TypeEnum.MeasurementSize);
    }
    
    private void InitCalVal()
    {
      theCalculators["x1"] = (sm) => {
        return 0;
      };
      // Each x is the previous x plus its width, so the defaults give x1 to x6 as 0, 1.5, 1.6,
      // 1.8, 1.9 and 3.4.
      theCalculators["x2"] = (sm) => {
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
      theCalculators["x6"] = (sm) => {
        return sm["x5"] + sm["w5"];
      };
      
      theCalculators["y1"] = (sm) => {
        return 0;
      };
      // y2 is a fixed 2.0 above y1, and h2 then h1 stack on top of it. The defaults give y2 = 2.0,
      // y3 = 2.2 and y4 = 2.4.
      theCalculators["y2"] = (sm) => {
        return sm["y1"] + 2.0;
      };
      theCalculators["y3"] = (sm) => {
        return sm["y2"] + sm["h2"];
      };
      theCalculators["y4"] = (sm) => {
        return sm["y3"] + sm["h1"];
      };
      
      // Horizontal markers sit md inside an edge, on an edge or at a midpoint. With md = 0.05 the
      // markers mx1 to mx7 are 0.05, 1.5, 1.65, 1.7, 1.75, 1.9 and 3.35. mx2 and mx6 take x2 and
      // x5 with no offset, and mx4 is the middle of w3.
      theCalculators["mx1"] = (sm) => {
        return sm["x1"] + sm["md"];
      };
      theCalculators["mx2"] = (sm) => {
        return sm["x2"];
      };
      theCalculators["mx3"] = (sm) => {
        return sm["x3"] + sm["md"];
      };
      theCalculators["mx4"] = (sm) => {
        return (sm["x3"] + sm["x4"]) / 2;
      };
      theCalculators["mx5"] = (sm) => {
        return sm["x4"] - sm["md"];
      };
      theCalculators["mx6"] = (sm) => {
        return sm["x5"];
      };
      theCalculators["mx7"] = (sm) => {
        return sm["x6"] - sm["md"];
      };
      
      // With the defaults, my1 = 2.05, my2 = 2.25, my3 = 2.3 (the middle of h1) and my4 = 2.35.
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

      // mys is the midpoint of the whole h2 + h1 stack, 2.2 with the defaults.
      theCalculators["mys"] = (sm) => {
        return (sm["y2"] + sm["y4"]) / 2;
      };

      individualValidators["w1 >= 0.01"] = (sm) => { return sm["w1"] >= 0.01; };
      // w2, w4 and h2 may each be zero on their own, while w1, w3, w5, h1 and md need at least
      // 0.01.
      individualValidators["w2 >= 0.0"] = (sm) => { return sm["w2"] >= 0.000; };
      individualValidators["w3 >= 0.01"] = (sm) => { return sm["w3"] >= 0.01; };
      individualValidators["w4 >= 0.0"] = (sm) => { return sm["w4"] >= 0.000; };
      individualValidators["w5 >= 0.01"] = (sm) => { return sm["w5"] >= 0.01; };

      individualValidators["h1 >= 0.01"] = (sm) => { return sm["h1"] >= 0.01; };
      individualValidators["h2 >= 0.0"] = (sm) => { return sm["h2"] >= 0.000; };
      
      individualValidators["md >= 0.01" ] = (sm) => { return sm["md"] >= 0.01; };
      
      // These rules test pairs of sizes. h2 may be zero only while w2 and w4 stay positive: h2 = 0
      // with w2 = 0.1 passes, but h2 = 0 with w2 = 0 fails.
      collectiveValidators["h2 och w2 får ej vara 0.0 samtidigt" ] = (sm) => { return sm["h2"] > 0.000 || sm["w2"] > 0.000; };
      collectiveValidators["h2 och w4 får ej vara 0.0 samtidigt" ] = (sm) => { return sm["h2"] > 0.000 || sm["w4"] > 0.000; };
    }
  }
}

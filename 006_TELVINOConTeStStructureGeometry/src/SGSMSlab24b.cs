/*
 * Lays out a slab section from four widths and two heights chained into coordinates x1 to x5 and
 * y1 to y4. It places markers at md from edges or at midpoints and checks each size against a
 * floor. The public constructor adds the sizes, registers calculators and validators, then calls
 * ReCalc. The protected constructor only registers calculators and validators.
 */
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.StructureGeometry
{
  [CanonicalTarget("F9D827C8-C94B-4749-AB38-070D536B84CC")]
  public class SGSMSlab24b : SGSizeManager
  {
    protected SGSMSlab24b(CanonicalTargetAttribute ct) : base(ct)
    {
      InitCalVal();
    }
    
    public SGSMSlab24b()
    {
      InitSizes();
      InitCalVal();
      
      ReCalc();
    }
    
    private void InitSizes()
    {
      // The widths run left to right from x1 to x5 and the heights stack from y2 to y4. Every
      // width passes true and every height passes false.
      AddSize("w1", "w1", 1.500, true , "x1", "x2");
      AddSize("w2", "w2", 0.200, true , "x2", "x3");
      AddSize("w3", "w3", 0.200, true , "x3", "x4");
      AddSize("w4", "w4", 1.500, true , "x4", "x5");
      
      AddSize("h1", "h1", 0.200, false, "y3", "y4");
      AddSize("h2", "h2", 0.200, false, "y2", "y3");

      AddSize("md", MiscNoSer.Xlator.XI("c1a28c0a-b2c9-4636-aafa-d200d0ddfddc", "Positioneringsdjup"), 0.05, false, "y1", "y2",
        1, SizeDef.TypeEnum.MeasurementSize);
    }
    
    private void InitCalVal()
    {
      theCalculators["x1"] = (sm) => {
        return 0;
      };
      // Each x adds its width to the previous x, so the defaults give x1 to x5 as 0, 1.5, 1.7, 1.9
      // and 3.4.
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
      
      theCalculators["y1"] = (sm) => {
        return 0;
      };
      theCalculators["y2"] = (sm) => {
        // y2 is a fixed 2.0 above y1, so y2, y3 and y4 default to 2.0, 2.2 and 2.4.
        return sm["y1"] + 2.0;
      };
      theCalculators["y3"] = (sm) => {
        return sm["y2"] + sm["h2"];
      };
      theCalculators["y4"] = (sm) => {
        return sm["y3"] + sm["h1"];
      };
      
      // With md = 0.05 the markers mx1 to mx5 are 1.55, 1.6, 1.65, 1.9 and 3.35. The w1 span has
      // no marker, and mx4 sits on x4 with no offset.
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

      // mys is the midpoint of the h2 + h1 stack, 2.2 with the defaults.
      theCalculators["mys"] = (sm) => {
        return (sm["y2"] + sm["y4"]) / 2;
      };

      individualValidators["w1 >= 0.01"] = (sm) => { return sm["w1"] >= 0.01; };
      individualValidators["w2 >= 0.01"] = (sm) => { return sm["w2"] >= 0.01; };
      // Only w3 may be zero, and no collective validator ties sizes together here.
      individualValidators["w3 >= 0.0"] = (sm) => { return sm["w3"] >= 0.000; };
      individualValidators["w4 >= 0.01"] = (sm) => { return sm["w4"] >= 0.01; };

      individualValidators["h1 >= 0.01"] = (sm) => { return sm["h1"] >= 0.01; };
      individualValidators["h2 >= 0.01"] = (sm) => { return sm["h2"] >= 0.01; };
      
      individualValidators["md >= 0.01" ] = (sm) => { return sm["md"] >= 0.01; };
    }
  }
}

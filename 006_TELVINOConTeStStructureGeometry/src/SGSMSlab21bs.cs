/*
 * Builds a slab section from two heights, h1 and h2, plus a measurement depth md, and derives
 * named x and y coordinates, marker points and a minimum check for each size. The public
 * constructor adds the sizes, registers the calculators and validators, then calls ReCalc. The
 * protected constructor only registers calculators and validators; it neither adds sizes nor calls
 * ReCalc. Each calculator reads other values by name through sm, so every name it reads must be
 * added as a size or registered as a calculator.
 */
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.StructureGeometry
{
  [CanonicalTarget("E1B531A7-512E-4A4E-AB16-959F5245D3F3")]
  public class SGSMSlab21bs : SGSizeManager
  {
    protected SGSMSlab21bs(CanonicalTargetAttribute ct) : base(ct)
    {
      InitCalVal();
    }
    
    public SGSMSlab21bs()
    {
      InitSizes();
      InitCalVal();
      
      // ReCalc is called only after both init calls, so the sizes and calculators are all
      // registered by the time it runs.
      ReCalc();
    }
    
    private void InitSizes()
    {
      AddSize("h1", "h1", 0.015, false, "y3", "y4");
      AddSize("h2", "h2", 0.200, false, "y2", "y3");
      
      // md takes two extra arguments, 1 and SizeDef.TypeEnum.MeasurementSize, which h1 and h2 do
      // not, and its label comes from MiscNoSer.Xlator.XI with an id and a text.
      AddSize("md", MiscNoSer.Xlator.XI("a5604950-bb21-456f-8767-74022f41d3ae", "Positioneringsdjup"), 0.05, false, "y1", "y2",
        1, SizeDef.TypeEnum.MeasurementSize);
    }
    
    private void InitCalVal()
    {
      theCalculators["x1"] = (sm) => {
        return 0;
      };
      // No width size exists here, so the width comes from the height: x2 = x1 + 2·h2. The default
      // h2 of 0.2 gives x2 = 0.4 and mx1 = 0.2.
      theCalculators["x2"] = (sm) => {
        return sm["x1"] + sm["h2"] * 2;
      };
      
      theCalculators["y1"] = (sm) => {
        return 0;
      };
      // y2 sits a fixed 2 above y1, so with the defaults y2 = 2, y3 = 2.2 and y4 = 2.215.
      theCalculators["y2"] = (sm) => {
        return sm["y1"] + 2;
      };
      theCalculators["y3"] = (sm) => {
        return sm["y2"] + sm["h2"];
      };
      theCalculators["y4"] = (sm) => {
        return sm["y3"] + sm["h1"];
      };
      
      theCalculators["mx1"] = (sm) => {
        return (sm["x1"] + sm["x2"]) / 2;
      };
      
      // With the defaults, my1 = 2.05, my2 = 2.1 and my3 = 2.15. If md is more than half of h2,
      // my1 ends up above my3.
      theCalculators["my1"] = (sm) => {
        return sm["y2"] + sm["md"];
      };
      theCalculators["my2"] = (sm) => {
        return (sm["y2"] + sm["y3"]) / 2;
      };
      theCalculators["my3"] = (sm) => {
        return sm["y3"] - sm["md"];
      };

      // Each validator key is its rule text, and each validator tests one size against its floor.
      individualValidators["h1 >= 0.005"] = (sm) => { return sm["h1"] >= 0.005; };
      individualValidators["h2 >= 0.01" ] = (sm) => { return sm["h2"] >= 0.01 ; };
      
      individualValidators["md >= 0.01" ] = (sm) => { return sm["md"] >= 0.01; };
    }
  }
}

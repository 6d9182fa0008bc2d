/*
 * Wraps a young-concrete material for the heat-moisture computation. The constructor turns its
 * sorption and transport tables into time interpolators. The overrides return the factors that
 * scale the hydration rate for temperature, adjustment and hydration degree, plus bound water,
 * heat and strength as functions of the adjusted degree. Most values are read straight from Mtrl,
 * so the wrapped object must be fully set up before construction.
 */
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.StructureGeometry;
using System;

namespace TELVINO.ConTeSt.HeatMoistComputation {
  public class HMCMtrlYCME2018 : HMCAbsMtrlYC {
    public MYoungConcreteME2018 Mtrl { get; private set; }
    public HMCSorpInterp Sorption { get; set; }
    public HMCSorpInterp Transport { get; set; }

    public HMCMtrlYCME2018(MYoungConcreteME2018 mtrl) {
      Mtrl = mtrl;
      Sorption = new HMCSorpInterp();
      // Points are added in table order, and HMCSorpInterp.GetMatrix scans them in that order, so
      // each table must be sorted by ascending Time.
      for (int i = 0; i < Mtrl.SorptionData.Count; i++) {
        Sorption.Add(Mtrl.SorptionData[i].Time, new HMCSorpMatrix(Mtrl.RadiusBaseSorption,
                    Mtrl.SorptionData[i].Matrix, Mtrl.SorptionData[i].MulFact));
      }
      Transport = new HMCSorpInterp();
      for (int i = 0; i < Mtrl.TransportData.Count; i++) {
        Transport.Add(Mtrl.TransportData[i].Time, new HMCSorpMatrix(Mtrl.RadiusBaseTransport,
                    Mtrl.TransportData[i].Matrix, Mtrl.TransportData[i].MulFact));
      }
    }

    // Beta functions
     
    public override double HeatConductivity(double alfa) {
      return Mtrl.HeatConductivity[alfa];
    }

    public override double Density {
			get {
  			return Mtrl.Density;
			}
		}


    public override double HeatCapacitivity {
			get {
  			return Mtrl.HeatCapacitivity;
			}
		}

    public override double StartWe {
      get { return (Mtrl.Vct * Mtrl.CemCont); }
    }

    public override double BetaAdj(double Temp) {
      // Temperatures above 60 are treated as 60, so Temp=80 gives 1 - FactAdj*40.
      var myT = Math.Min(Temp,60);
      return 1 - Mtrl.FactAdj * (myT - 20);
    }

    private double Theta(double T) {
      return Mtrl.ThetaRef* Math.Pow(30 / (T + 10), Mtrl.Kappa3);
    }

    public override double BetaT(double Temp) {
      // At or below -10 the factor is 0, which also keeps T+10 in Theta from reaching zero or
      // going negative. At 20 degrees the factor is 1, since 1/293 - 1/293 = 0, and above 20 it
      // exceeds 1 when Theta is positive.
      if (Temp <= -10)
        return 0;
      else
        return Math.Exp(Theta(Temp) *(  1.0 / (273 + 20)-1/(Temp+273)    )   );
    }
    
    public override double BetaSatFi(double sc) {
      return 1d;  // Sättigung führt nicht zur Ausscheidung von Wärme (bzw. ist vernachlässigbar)
    }

    public override double BetaAlfa(double alfa) {
      if (alfa >= 1)
        return 0;
      // At alfa=0 the product is (1 - FactStart) * FactSpeed, and betaSpeed falls to 0 at alfa =
      // AlfaMax.
      double betaStart = 1 - Mtrl.FactStart * Math.Exp(-alfa * Mtrl.TauStart);
      double betaSpeed = Mtrl.FactSpeed * Math.Pow((Mtrl.AlfaMax - alfa) / Mtrl.AlfaMax, Mtrl.KappaSpeed);
      return betaStart * betaSpeed;
    }

    public override double DWnDAlfaAdj(double alfaadj) {
      // This is the constant slope of WnOfAlfaAdj, which is linear in alfaadj.
      return Mtrl.WnMax * Mtrl.CemCont;
    }

    public override double WnOfAlfaAdj(double alfaadj) {
      return Mtrl.WnMax * alfaadj * Mtrl.CemCont;
    }

    public override double DQDAlfaAdj(double alfaadj) {
      return 1000 * Mtrl.QMax * Mtrl.CemCont * Mtrl.KappaQ * Math.Pow(alfaadj, Mtrl.KappaQ - 1);
    }

		public override double DQDAlfa(double alfa) {
      // hier wird die Hydratationsenergie vernachlässigt
      return 0;
    }

    public override double FccOfAlfaAdj(double alfaadj, double alfa) {
      // Only the adjusted degree counts here, and alfa is ignored.
      return Mtrl.FactFcc * Math.Pow(alfaadj, Mtrl.KappaFcc);


    }

    public override double DWnCorrFact(double T) {
      var tmp = Mtrl.WnFactFunc[T];
      return tmp;
    }
  }
}

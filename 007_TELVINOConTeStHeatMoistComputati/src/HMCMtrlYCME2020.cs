/*
 * Wraps a young-concrete material for the heat-moisture computation. The constructor builds
 * sorption and transport interpolators over time from the material's tables. The overrides supply
 * the rate factors for temperature, adjustment, moisture saturation and hydration degree. They
 * also give bound water, heat release and strength as functions of the adjusted degree alfaadj and
 * of alfa.
 */
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.StructureGeometry;
using System;

namespace TELVINO.ConTeSt.HeatMoistComputation {
  public class HMCMtrlYCME2020 : HMCAbsMtrlYC {
    public MYoungConcreteME2020 Mtrl { get; private set; }
    public HMCSorpInterp Sorption { get; set; }
    public HMCSorpInterp Transport { get; set; }

    public HMCMtrlYCME2020(MYoungConcreteME2020 mtrl) {
      Mtrl = mtrl;
      Sorption = new HMCSorpInterp();
        // Table order is kept, and the interpolator expects ascending Time.
        for (int i = 0; i < Mtrl.SorptionData.Count; i++) {
        Sorption.Add(Mtrl.SorptionData[i].Time, new HMCSorpMatrix(Mtrl.CurvatureBaseSorption,
              Mtrl.SorptionData[i].Matrix, Mtrl.SorptionData[i].MulFact));
      }
      Transport = new HMCSorpInterp();
      for (int i = 0; i < Mtrl.TransportData.Count; i++) {
        Transport.Add(Mtrl.TransportData[i].Time, new HMCSorpMatrix(Mtrl.CurvatureBaseTransport,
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
      // Capped at 60, so Temp=80 gives 1 - FactAdj*40 and Temp=20 gives 1.
      var myT = Math.Min(Temp,60);
      return 1 - Mtrl.FactAdj * (myT - 20);
    }

    private double Theta(double T) {
      return Mtrl.ThetaRef* Math.Pow(30 / (T + 10), Mtrl.Kappa3);
    }

    public override double BetaT(double Temp) {
      // The cut-off at -10 also keeps Theta's base 30/(T+10) positive. At 20 degrees the exponent
      // is 0, so the factor is 1.
      if (Temp <= -10)
        return 0;
      else
        return Math.Exp(Theta(Temp) *(  1.0 / (273 + 20)-1/(Temp+273)    )   );
    }
    
    public override double BetaSatFi(double sc) {
      // sc is clamped to [0,1] before the power, so sc=1.3 gives 1 and sc=-0.1 gives 0. At sc=0.5
      // with KappaSat=2 the factor is 0.25.
      if (sc > 1)
        sc = 1;
      if (sc < 0)
        sc = 0;
      return Math.Pow(sc, Mtrl.KappaSat);
    }

    public override double BetaAlfa(double alfa) {
      // Full hydration, or a degree past AlfaMax, stops the rate. Below that, betaStart models the
      // start-up phase and betaSpeed falls to 0 as alfa approaches AlfaMax.
      if (alfa >= 1 || alfa > Mtrl.AlfaMax)
        return 0;
      double betaStart = 1 - Mtrl.FactStart * Math.Exp(-alfa * Mtrl.TauStart);
      double betaSpeed = Mtrl.FactSpeed * Math.Pow((Mtrl.AlfaMax - alfa) / Mtrl.AlfaMax, Mtrl.KappaSpeed);
      return betaStart * betaSpeed;
    }

    public override double DWnDAlfaAdj(double alfaadj) {
      return Mtrl.WnMax * Mtrl.CemCont;
    }

    public override double WnOfAlfaAdj(double alfaadj) {
      return Mtrl.WnMax * alfaadj * Mtrl.CemCont;
    }

    public override double DQDAlfaAdj(double alfaadj) {
      // This is the derivative of 1000*QMax*CemCont*alfaadj^KappaQ with respect to alfaadj.
      // DQDAlfa below has the same form for the alfa-dependent part, using QnMax and KappaQn.
      return 1000 * Mtrl.QMax * Mtrl.CemCont * Mtrl.KappaQ * Math.Pow(alfaadj, Mtrl.KappaQ - 1);
    }

    public override double DQDAlfa(double alfa) {
      return 1000 * Mtrl.QnMax * Mtrl.CemCont * Mtrl.KappaQn * Math.Pow(alfa, Mtrl.KappaQn - 1);
    }

    public override double FccOfAlfaAdj(double alfaadj, double alfa) {
      // Strength is the sum of one term in the adjusted degree and one in alfa, each a factor
      // times a power.
      return Mtrl.FactFcc * Math.Pow(alfaadj, Mtrl.KappaFcc) + Mtrl.FactFccn * Math.Pow(alfa, Mtrl.KappaFccn);

    }

    public override double DWnCorrFact(double T) {
      var tmp = Mtrl.WnFactFunc[T];
      return tmp;
    }
  }
}

/*
 * Per-node hydration and moisture state of a young-concrete material for a coupled heat and
 * moisture time step, together with the abstract base the solver works with. Each quantity has a
 * start (0) and an end (1) copy. Temperature calls advance hydration, heat release, strength and
 * bound water explicitly from the start values. Vapour-content calls move a sorption history along
 * the matrices for the step's end time. A saturation ratio Sc0 links the two: it scales the
 * hydration rate and is recomputed after each committed step.
 */
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.Misc;
using System;
using System.Linq;

namespace TELVINO.ConTeSt.HeatMoistComputation
{
    public class HMCMtrlStateYC2020 : HMCMtrlStateAbs
    {
        public HMCMtrlYCME2020 MtrlDef { get; private set; }

        public override double Density => MtrlDef.Density;
        public override double HeatCap => MtrlDef.HeatCapacitivity;
        public override double HeatCond => MtrlDef.HeatConductivity(AlfaAdj0);

        public override double We0 { get => ((MAbsYoungConcrete)MtrlDef.Mtrl).CemCont * SorpMatrix0.WeOfHist(Hist0); }
        public override double We1 { get => ((MAbsYoungConcrete)MtrlDef.Mtrl).CemCont * SorpMatrix1.WeOfHist(Hist1); }
        public override double SorpFact { get => We0 / 1000; }
        public override (double, double) TranspCoeff0 => TranspMatrix0.TranspOfHist(Hist0);
        public override (double, double) TranspCoeff1 => TranspMatrix1.TranspOfHist(Hist1);

        public override double Epsilon => MtrlDef.Mtrl.Epsilon;

        public override double DWeDv0 { get => ((MAbsYoungConcrete)MtrlDef.Mtrl).CemCont * SorpMatrix0.DWeDV(Hist0); }
        public override double DWeDv1 { get => ((MAbsYoungConcrete)MtrlDef.Mtrl).CemCont * SorpMatrix1.DWeDV(Hist1); }
        public override double DWeDT0 { get => ((MAbsYoungConcrete)MtrlDef.Mtrl).CemCont * SorpMatrix0.DWeDT(Hist0); }
        public override double DWeDT1 { get => ((MAbsYoungConcrete)MtrlDef.Mtrl).CemCont * SorpMatrix1.DWeDT(Hist1); }
        /// <summary>
        /// Change of We caused only by the matrix changing over the step, using one history with
        /// the end and the start matrices, divided by Dt.
        /// </summary>
        public override double DWeDalfat0 { get => (((MAbsYoungConcrete)MtrlDef.Mtrl).CemCont * SorpMatrix1.WeOfHist(Hist0) - We0) / Dt; }
        public override double DWeDalfat1 { get => (We1 - ((MAbsYoungConcrete)MtrlDef.Mtrl).CemCont * SorpMatrix0.WeOfHist(Hist1)) / Dt; }

        /// <summary>
        /// True while the free water, StartWe minus bound water, is below the cement content times
        /// the maximum per-cement content of the step-start matrix.
        /// </summary>
        public override bool HasEnoughPorosity => MtrlDef.StartWe - Wn0 < ((MAbsYoungConcrete)MtrlDef.Mtrl).CemCont * MtrlDef.Sorption.GetMatrix(Time0).WeMax;

        private HMCSorpHistory SorpHistoryWnc;
        private HMCSorpMatrix SorpMatrix0;
        private HMCSorpMatrix SorpMatrix1;
        private HMCSorpMatrix TranspMatrix0;
        private HMCSorpMatrix TranspMatrix1;
        private HMCSorpHistory Hist0;
        private HMCSorpHistory Hist1;
        private double Temp0;
        private double Temp1;
        private double Time0;
        private double Time1;
        private double Sc0;
        private double dAlfadt1;
        private double dAlfaAdjdt1;
        private double V1;
        private double Dt;
        private bool LastDes;
        private int CurSwitchCount;
        private const int MaxSwitchCount = 5;
        private bool VStarted;

        public HMCMtrlStateYC2020(HMCMtrlYCME2020 mtrldef)
        {
            MtrlDef = mtrldef;
            // Reference history at humidity Krnc and temperature 20; its water content is the
            // lower end of every Sc0 ratio.
            SorpHistoryWnc = new HMCSorpHistory();
            SorpHistoryWnc.MoveToFiT(MtrlDef.Mtrl.Krnc, 20);

            Alfa0 = 0;
            Alfa1 = 0;
            AlfaAdj0 = 0;
            AlfaAdj1 = 0;
            Time0 = Time1 = 0;

            SorpMatrix0 = MtrlDef.Sorption.GetMatrix(0);
            SorpMatrix1 = SorpMatrix0;
            TranspMatrix0 = MtrlDef.Transport.GetMatrix(0);
            TranspMatrix1 = TranspMatrix0;
            Hist0 = new HMCSorpHistory();
            Hist1 = Hist0;
        }

        /// <summary>
        /// Sc0 starts at 1 and keeps that value until the first committed step or SetStartDataV
        /// recomputes it.
        /// </summary>
        public override void SetStartDataT(double temp)
        {
            VStarted = false;
            Time0 = Time1 = 0;
            Temp0 = temp;
            Alfa0 = 0;
            Alfa1 = 0;
            AlfaAdj0 = 0;
            AlfaAdj1 = 0;
            dQdt0 = 0;
            dWnDt0 = 0;
            TE0 = TE1 = 0;
            Fcc0 = Fcc1 = 0;
            Wn0 = Wn1 = 0;
            Sc0 = 1;
        }

        public override void SetStartDataV()
        {
            VStarted = true;
            SorpMatrix0 = MtrlDef.Sorption.GetMatrix(Time0);
            SorpMatrix1 = SorpMatrix0;
            TranspMatrix0 = MtrlDef.Transport.GetMatrix(Time0);
            TranspMatrix1 = TranspMatrix0;

            double wemaxre = MtrlDef.Sorption.GetMatrix(0).WeMax;
            double targetfi = SorpMatrix0.GetFiOfWeTInDesorp(wemaxre - Wn0 / ((MAbsYoungConcrete)MtrlDef.Mtrl).CemCont, Temp0);

            VStart = targetfi * NonIsoThermal.Vs(Temp0);
            Hist0 = new HMCSorpHistory();
            Hist0.MoveToFiT(targetfi, Temp0);
            // Sc0 places the start water content between the reference history and WeMax; e.g. We
            // 0.3, reference 0.1 and WeMax 0.5 give (0.3-0.1)/(0.5-0.1) = 0.5.
            Sc0 = (SorpMatrix0.WeOfHist(Hist0) - SorpMatrix0.WeOfHist(SorpHistoryWnc)) 
                / (SorpMatrix0.WeMax - SorpMatrix0.WeOfHist(SorpHistoryWnc));
        }

        /// <summary>
        /// Dt is read by every later call of the step, so this call has to come first.
        /// </summary>
        public override void SetStartTimeStep(double dt)
        {
            Dt = dt;
            Time1 = Time0 + dt;
        }

        /// <summary>
        /// Updates only hydration and heat rate, explicitly from Alfa0, AlfaAdj0 and Sc0, so
        /// repeated calls with the same temperature repeat the result.
        /// </summary>
        public override void SetPrelTemp(double temp)
        {
            Temp1 = temp;
            // BetaT at the mean step temperature times the step in hours; e.g. BetaT 1.5 over 3600
            // s adds 1.5.
            TE1 = TE0 + MtrlDef.BetaT((Temp1 + Temp0) / 2) * Dt / 3600;
            // Hydration halts once Alfa0 reaches AlfaMax or Time0 passes the material's stop time,
            // which is given in days and converted to seconds.
            if (Alfa0 < MtrlDef.Mtrl.AlfaMax && Time0 < MtrlDef.Mtrl.TimeStopAlfa * 24 * 3600)
            {
                // The per-hour rate is divided by 3600, and the saturation factor uses the Sc0
                // from the start of the step.
                dAlfadt1 = MtrlDef.BetaAlfa(Alfa0) * MtrlDef.BetaT((Temp0 + Temp1) / 2) * MtrlDef.BetaSatFi(Sc0) / 3600;
                dAlfaAdjdt1 = dAlfadt1 * MtrlDef.BetaAdj((Temp0 + Temp1) / 2);
                Alfa1 = Alfa0 + dAlfadt1 * Dt;
                AlfaAdj1 = AlfaAdj0 + dAlfaAdjdt1 * Dt;
                // The heat rate adds the contributions of both the adjusted and the plain
                // hydration rates.
                dQdt1 = MtrlDef.DQDAlfaAdj(AlfaAdj1) * dAlfaAdjdt1 + MtrlDef.DQDAlfa(Alfa1) * dAlfadt1;

            }
            else
            {
                dAlfadt1 = 0;
                dAlfaAdjdt1 = 0;
                Alfa1 = Alfa0;
                AlfaAdj1 = AlfaAdj0;
                dQdt1 = 0;
            }
        }

        /// <summary>
        /// Repeats the hydration step and also updates strength and bound water; once moisture is
        /// running it loads the end-time matrices and resets the switch tracking used by SetPrelVC.
        /// </summary>
        public override void SetFinalTemp(double temp)
        {
            Temp1 = temp;
            TE1 = TE0 + MtrlDef.BetaT((Temp1 + Temp0) / 2) * Dt / 3600;
            if (Alfa0 < MtrlDef.Mtrl.AlfaMax && Time0 < MtrlDef.Mtrl.TimeStopAlfa * 24 * 3600)
            {
                dAlfadt1 = MtrlDef.BetaAlfa(Alfa0) * MtrlDef.BetaT((Temp0 + Temp1) / 2) * MtrlDef.BetaSatFi(Sc0) / 3600;
                dAlfaAdjdt1 = dAlfadt1 * MtrlDef.BetaAdj((Temp0 + Temp1) / 2);
                Alfa1 = Alfa0 + dAlfadt1 * Dt;
                AlfaAdj1 = AlfaAdj0 + dAlfaAdjdt1 * Dt;
                dQdt1 = MtrlDef.DQDAlfaAdj(AlfaAdj1) * dAlfaAdjdt1 + MtrlDef.DQDAlfa(Alfa1) * dAlfadt1;
                Fcc1 = MtrlDef.FccOfAlfaAdj(AlfaAdj1, Alfa1);
                dWnDt1 = MtrlDef.DWnDAlfaAdj(AlfaAdj1) * dAlfaAdjdt1 * MtrlDef.DWnCorrFact((Temp1 + Temp0) / 2);
                // Two thirds of the weight lies on the new rate; e.g. dWnDt0 0.3, dWnDt1 0.6 and
                // Dt 100 add 50 to Wn0.
                Wn1 = Wn0 + (2 * dWnDt1 + dWnDt0) / 3 * Dt;
            }
            else
            {
                dAlfadt1 = 0;
                dAlfaAdjdt1 = 0;
                Alfa1 = Alfa0;
                AlfaAdj1 = AlfaAdj0;
                dQdt1 = 0;
                dWnDt1 = 0;
                Wn1 = Wn0;
                Fcc1 = Fcc0;
            }

            if (VStarted)
            {
                SorpMatrix1 = MtrlDef.Sorption.GetMatrix(Time1);
                TranspMatrix1 = MtrlDef.Transport.GetMatrix(Time1);
                // LastDes starts from Hist0, so the first vapour iteration counts a switch only if
                // its direction differs from the start history.
                LastDes = Hist0.IsDes;
                CurSwitchCount = 0;
            }
        }

        /// <summary>
        /// Each call moves a copy of Hist0 and counts flips between sorption and desorption across
        /// calls. Below five flips the history is accepted. At exactly five it is accepted only if
        /// its branch differs from Hist0's, and the counter then passes five, freezing Hist1 for
        /// the rest of the step.
        /// </summary>
        public override void SetPrelVC(double vc)
        {
            if (!VStarted)
            {
                return;
            }

            var vsat = NonIsoThermal.Vs(Temp1);
            // The cap keeps the humidity at or below 1; e.g. vsat 0.017 and vc 0.02 give 1.
            var vc1 = Math.Min(vc, vsat);
            HMCSorpHistory tmphist = new HMCSorpHistory(Hist0);
            tmphist.MoveToFiT(vc1 / vsat, Temp1);

            if (LastDes != tmphist.IsDes)
            {
                CurSwitchCount++;
            }
            LastDes = tmphist.IsDes;
            V1 = vc1;

            if (CurSwitchCount < MaxSwitchCount)
            {
                Hist1 = tmphist;
            }

            if (CurSwitchCount == MaxSwitchCount)
            {
                if (LastDes != Hist0.IsDes)
                {
                    Hist1 = tmphist;
                }
                CurSwitchCount += 1;
            }
        }

        public override void SetFinalVC(double vc)
        {
            if (!VStarted)
            {
                return;
            }

            var vsat = NonIsoThermal.Vs(Temp1);
            var vc1 = Math.Min(vc, vsat);
                // Always accepted, whatever the switch count reached during the preliminary calls.
                Hist1 = new HMCSorpHistory(Hist0);
                Hist1.MoveToFiT(vc1 / vsat, Temp1);
            V1 = vc1;
        }

        /// <summary>
        /// Commits the step: end values become start values, and histories and matrices move only
        /// once moisture is running.
        /// </summary>
        public override void PostProcessTimeStep()
        {
            Time0 = Time1;

            Temp0 = Temp1;
            Alfa0 = Alfa1;
            AlfaAdj0 = AlfaAdj1;
            dQdt0 = dQdt1;
            dWnDt0 = dWnDt1;
            Fcc0 = Fcc1;
            TE0 = TE1;
            Wn0 = Wn1;

            if (VStarted)
            {
                Hist0 = Hist1;
                SorpMatrix0 = SorpMatrix1;
                TranspMatrix0 = TranspMatrix1;
                // Recomputed from the committed history with the new start matrix, so the next
                // step's hydration rate sees the current saturation.
                Sc0 = (SorpMatrix0.WeOfHist(Hist1) - SorpMatrix0.WeOfHist(SorpHistoryWnc)) / (SorpMatrix0.WeMax - SorpMatrix0.WeOfHist(SorpHistoryWnc));
            }
            else
            {
                // Before moisture starts, the free water StartWe - Wn1 is compared with the matrix
                // at 14 days, scaled by cement content; e.g. free water 60, reference water 20 and
                // maximum 100 give 40/80 = 0.5.
                Sc0 = (MtrlDef.StartWe - Wn1 - ((MAbsYoungConcrete)MtrlDef.Mtrl).CemCont * MtrlDef.Sorption.GetMatrix(14 * 24 * 3600).WeOfHist(SorpHistoryWnc))
                    / (((MAbsYoungConcrete)MtrlDef.Mtrl).CemCont * (MtrlDef.Sorption.GetMatrix(14 * 24 * 3600).WeMax - MtrlDef.Sorption.GetMatrix(14 * 24 * 3600).WeOfHist(SorpHistoryWnc)));
            }
        }

        /// <summary>
        /// Moves the start history in place to the target humidity at Temp0, returns the change of
        /// We0, and recomputes Sc0 with the start matrix.
        /// </summary>
        public override double Saturate(double targetfi)
        {
            double prewe = We0;
            Hist0.MoveToFiT(targetfi, Temp0);
            double deltawe = We0 - prewe;

            Sc0 = (SorpMatrix0.WeOfHist(Hist1) - SorpMatrix0.WeOfHist(SorpHistoryWnc))
                / (SorpMatrix0.WeMax - SorpMatrix0.WeOfHist(SorpHistoryWnc));

            return deltawe;
        }
    }

    /// <summary>
    /// Values come in pairs, 0 for the step start and 1 for the step end. Virtual properties with
    /// private setters stay at zero or false unless a subclass overrides them. The step hooks do
    /// nothing by default, and only Saturate must be implemented.
    /// </summary>
    public abstract class HMCMtrlStateAbs
    {
        #region Props
        public virtual double Density { get; private set; } // kg/m3
        public virtual double HeatCap { get; private set; } // kJ/kg/K
        public double Alfa0 { get; protected set; }
        public double Alfa1 { get; protected set; }
        public double AlfaAdj0 { get; protected set; }
        public double AlfaAdj1 { get; protected set; }         // Adjusted hydration degree
        public virtual double HeatCond { get; private set; } // W/m/K

        public double dQdt0 { get; protected set; }    //-dQ.dt in W/m3
        public double dQdt1 { get; protected set; }    //-dQ.dt in W/m3
        public double dWnDt0 { get; protected set; }   //-dWn.dt in kg/m3/s

        public double dWnDt1 { get; protected set; }   //-dWn.dt in kg/m3/s
        public double TE0 { get; protected set; }      // Temperature history in Kh
        public double TE1 { get; protected set; }      // Temperature history in Kh
        public double Wn0 { get; protected set; }      // Chemically bounded water in kg/m3
        public double Wn1 { get; protected set; }      // Chemically bounded water in kg/m3
        public double Fcc0 { get; protected set; }
        public double Fcc1 { get; protected set; }

        public double VStart { get; protected set; } // Initial vapour content

        // moisture
        public virtual double We0 { get; private set; }
        public virtual double We1 { get; private set; }
        public virtual double SorpFact { get; private set; }
        public virtual (double, double) TranspCoeff0 { get; private set; }
        public virtual (double, double) TranspCoeff1 { get; private set; }

        public virtual double Epsilon { get; private set; }

        #endregion Props


        #region Moisture
        public virtual double DWeDv0 { get; private set; }
        public virtual double DWeDv1 { get; private set; }

        public virtual double DWeDT0 { get; private set; }
        public virtual double DWeDT1 { get; private set; }

        public virtual double DWeDalfat0 { get; private set; }
        public virtual double DWeDalfat1 { get; private set; }

        #endregion Moisture

        public virtual bool HasEnoughPorosity { get; private set; }

        public HMCMtrlStateAbs()
        {
            Alfa0 = 0;
            Alfa1 = 0;
            AlfaAdj0 = 0;
            AlfaAdj1 = 0;
        }

        public virtual void SetStartDataT(double temp) { }
        public virtual void SetStartDataV() { }
        public virtual void SetStartTimeStep(double dt) { }
        public virtual void SetPrelTemp(double temp) { }
        public virtual void SetFinalTemp(double temp) { }
        public virtual void SetPrelVC(double vc) { }
        public virtual void SetFinalVC(double vc) { }
        public virtual void PostProcessTimeStep() { }

        public abstract double Saturate(double targetfi);
    }
}

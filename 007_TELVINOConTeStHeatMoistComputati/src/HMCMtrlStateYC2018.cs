/*
 * Tracks the per-node state of a hydrating young-concrete material through one time step of a
 * coupled heat and moisture solve, keeping a start-of-step (0) and an end-of-step (1) copy of each
 * quantity. Temperature calls advance hydration degree, heat release, strength and bound water
 * explicitly from the start values. Vapour-content calls move a sorption history along the
 * matrices chosen for the step's end time. SetStartTimeStep must run first because it sets Dt,
 * SetFinalTemp must precede the vapour calls, and PostProcessTimeStep then moves every end value
 * into the start slot.
 */
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.Misc;
using System;
using System.Linq;

namespace TELVINO.ConTeSt.HeatMoistComputation
{
    public class HMCMtrlStateYC2018 : HMCMtrlStateAbs
    {
        public HMCMtrlYCME2018 MtrlDef { get; private set; }

        public override double Density => MtrlDef.Density;
        public override double HeatCap => MtrlDef.HeatCapacitivity;
        /// <summary>
        /// Conductivity follows the step-start adjusted hydration degree, so it does not react to
        /// hydration within the current step.
        /// </summary>
        public override double HeatCond => MtrlDef.HeatConductivity(AlfaAdj0);

        public override double We0 { get => ((MAbsYoungConcrete)MtrlDef.Mtrl).CemCont * SorpMatrix0.WeOfHist(Hist0); }
        public override double We1 { get => ((MAbsYoungConcrete)MtrlDef.Mtrl).CemCont * SorpMatrix1.WeOfHist(Hist1); }
        public override double SorpFact { get => We0 / 1000; }
        /// <summary>
        /// Only the first component of the matrix transport pair is passed on; the second is fixed
        /// at zero.
        /// </summary>
        public override (double, double) TranspCoeff0 => (TranspMatrix0.TranspOfHist(Hist0).Item1, 0);
        public override (double, double) TranspCoeff1 => (TranspMatrix1.TranspOfHist(Hist1).Item1, 0);

        public override double Epsilon => MtrlDef.Mtrl.Epsilon;

        public override double DWeDv0 { get => ((MAbsYoungConcrete)MtrlDef.Mtrl).CemCont * SorpMatrix0.DWeDV(Hist0); }
        public override double DWeDv1 { get => ((MAbsYoungConcrete)MtrlDef.Mtrl).CemCont * SorpMatrix1.DWeDV(Hist1); }
        public override double DWeDT0 { get => ((MAbsYoungConcrete)MtrlDef.Mtrl).CemCont * SorpMatrix0.DWeDT(Hist0); }
        public override double DWeDT1 { get => ((MAbsYoungConcrete)MtrlDef.Mtrl).CemCont * SorpMatrix1.DWeDT(Hist1); }
        /// <summary>
        /// Change of We caused only by the matrix changing over the step: the same start history is
        /// evaluated with the end and the start matrices, and the difference is divided by Dt.
        /// </summary>
        public override double DWeDalfat0 { get => (((MAbsYoungConcrete)MtrlDef.Mtrl).CemCont * SorpMatrix1.WeOfHist(Hist0) - We0) / Dt; }
        public override double DWeDalfat1 { get => (We1 - ((MAbsYoungConcrete)MtrlDef.Mtrl).CemCont * SorpMatrix0.WeOfHist(Hist1)) / Dt; }

        public override bool HasEnoughPorosity => true;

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

        public HMCMtrlStateYC2018(HMCMtrlYCME2018 mtrldef)
        {
            MtrlDef = mtrldef;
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
        /// VStarted is cleared here, so the vapour-content calls return at once until SetStartDataV
        /// runs.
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

        /// <summary>
        /// The start humidity is read from the desorption branch at the time-zero maximum
        /// per-cement content minus Wn0/CemCont; e.g. WeMax 0.4 and Wn0/CemCont 0.1 give a lookup
        /// at 0.3 and Temp0. VStart is that humidity times the saturation vapour content at Temp0.
        /// </summary>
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
        }

        public override void SetStartTimeStep(double dt)
        {
            Dt = dt;
            Time1 = Time0 + dt;
        }

        /// <summary>
        /// Updates only hydration and heat rate, always from Alfa0 and AlfaAdj0, so repeated calls
        /// with the same temperature in one step give the same result.
        /// </summary>
        public override void SetPrelTemp(double temp)
        {
            Temp1 = temp;
            // Equivalent time grows by BetaT at the mean step temperature times the step in hours;
            // e.g. BetaT 1.5 over Dt 3600 s adds 1.5.
            TE1 = TE0 + MtrlDef.BetaT((Temp1 + Temp0) / 2) * Dt / 3600;
            // Hydration stops once Alfa0 reaches AlfaMax or Time0 passes 270 days, counted in
            // seconds as 270*24*3600.
            if (Alfa0 < MtrlDef.Mtrl.AlfaMax && Time0 < 270 * 24 * 3600)
            {
                dAlfadt1 = MtrlDef.BetaAlfa(Alfa0) * MtrlDef.BetaT((Temp0 + Temp1) / 2) / 3600;
                dAlfaAdjdt1 = dAlfadt1 * MtrlDef.BetaAdj((Temp0 + Temp1) / 2);
                Alfa1 = Alfa0 + dAlfadt1 * Dt;
                AlfaAdj1 = AlfaAdj0 + dAlfaAdjdt1 * Dt;
                dQdt1 = MtrlDef.DQDAlfaAdj(AlfaAdj1) * dAlfaAdjdt1;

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
        /// Repeats the hydration step of SetPrelTemp and also updates strength and bound water;
        /// once moisture is running it loads the end-time matrices and resets the direction-switch
        /// tracking for the vapour iterations.
        /// </summary>
        public override void SetFinalTemp(double temp)
        {
            Temp1 = temp;
            TE1 = TE0 + MtrlDef.BetaT((Temp1 + Temp0) / 2) * Dt / 3600;
            if (Alfa0 < MtrlDef.Mtrl.AlfaMax && Time0 < 270 * 24 * 3600)
            {
                dAlfadt1 = MtrlDef.BetaAlfa(Alfa0) * MtrlDef.BetaT((Temp0 + Temp1) / 2) / 3600;
                dAlfaAdjdt1 = dAlfadt1 * MtrlDef.BetaAdj((Temp0 + Temp1) / 2);
                Alfa1 = Alfa0 + dAlfadt1 * Dt;
                AlfaAdj1 = AlfaAdj0 + dAlfaAdjdt1 * Dt;
                dQdt1 = MtrlDef.DQDAlfaAdj(AlfaAdj1) * dAlfaAdjdt1;
                Fcc1 = MtrlDef.FccOfAlfaAdj(AlfaAdj1, Alfa1);
                dWnDt1 = MtrlDef.DWnDAlfaAdj(AlfaAdj1) * dAlfaAdjdt1 * MtrlDef.DWnCorrFact((Temp1 + Temp0) / 2);
                // Bound water integrates a weighted rate with two thirds on the new value; e.g.
                // dWnDt0 0.3, dWnDt1 0.6 and Dt 100 add 50 to Wn0.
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
                LastDes = Hist0.IsDes;
                CurSwitchCount = 0;
            }
        }

        /// <summary>
        /// Each call moves a copy of Hist0 to the new humidity and counts how often the sorption
        /// direction flips between calls. Below five flips the new history is accepted. At exactly
        /// five it is accepted only if it lies on the other branch from Hist0, and the counter then
        /// passes five, so later calls in the step leave Hist1 unchanged.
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

        /// <summary>
        /// Unlike SetPrelVC, the new history is always accepted, whatever the switch count.
        /// </summary>
        public override void SetFinalVC(double vc)
        {
            if (!VStarted)
            {
                return;
            }

            var vsat = NonIsoThermal.Vs(Temp1);
            var vc1 = Math.Min(vc, vsat);
            Hist1 = new HMCSorpHistory(Hist0);
            Hist1.MoveToFiT(vc1 / vsat, Temp1);
            V1 = vc1;
        }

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
            }
        }

        /// <summary>
        /// Moves the start history to the target humidity at Temp0 and returns the resulting change
        /// of We0.
        /// </summary>
        public override double Saturate(double targetfi)
        {
            double prewe = We0;
            Hist0.MoveToFiT(targetfi, Temp0);
            double deltawe = We0 - prewe;

            return deltawe;
        }
    }
}

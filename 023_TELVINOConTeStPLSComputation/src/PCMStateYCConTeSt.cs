/*
 * State for young concrete. It combines age-dependent relaxation (PCMRelaxStateYC), the nonlinear
 * diagram with tensile strength from age and compressive strength passed in per step, and
 * shrinkage tracked as ESH0 to ESH1. Thermal and shrinkage increments are corrected using average
 * stress and age, weighted by GammaStartEl. The call order per step is SetNewTimeStep, SetNewIter,
 * then FinalizeTimeStep.
 */
using System;

using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.Mesh;

namespace TELVINO.ConTeSt.PLSComputation
{
    internal class PCMStateYCConTeSt : PCMStateAbsYC
    {
        private PCMtrlYCConTeSt Mtrl;
        private PCMRelaxStateYC Relax;
        private PCGammaDiag GammaDiag;

        public PCMStateYCConTeSt(PCMtrlYCConTeSt mtrldef)
            : base()
        {
            Mtrl = mtrldef;
            Relax = new PCMRelaxStateYC(Mtrl.RelaxData);
            GammaDiag = new PCGammaDiag(Mtrl.MtrlDef.Alfact);
            ESH0 = 0;
            PoRatio = Mtrl.MtrlDef.PoRatio;
        }

        public override bool IsSnoozing(double te)
        {
            return te < ((MYoungConcrete2013)Mtrl.MtrlDef).teIni;
        }

        /// <summary>
        /// Ramps from 0 at teIni to 1 at te 12, quadratically. Example: teIni 4 and te 8 give ((8 −
        /// 4)/(12 − 4))² = 0.25.
        /// </summary>
        public override double GammaStartEl(double te)
        {
            double tesnoozing = 12;
            if (te < ((MYoungConcrete2013)Mtrl.MtrlDef).teIni + 0.001) return 0;
            if (te >= tesnoozing) return 1;
            return Math.Pow((te - ((MYoungConcrete2013)Mtrl.MtrlDef).teIni) / (tesnoozing - ((MYoungConcrete2013)Mtrl.MtrlDef).teIni), 2);
        }

        public override void SetNewTimeStep(double dt, double Tave, double dT, double teAve, double te1, double fcc1)
        {
            // Ages are divided by 24 for the relaxation table, while GetFct and GetESH take te1
            // unscaled.
            Relax.SetNewTimestep(dt, Tave, teAve / 24, te1 / 24);
            Fct = Mtrl.GetFct(te1);
            GammaDiag.SetNewTimeStep(fcc1, Fct);
            Gamma = GammaDiag.GammaAve;
            DeT = Mtrl.GetDeT(dT);
            ESH1 = Mtrl.GetESH(te1);
            // Shrinkage increment since the last finalized step.
            DeSH = ESH1 - ESH0;
            Emodulus = Relax.EaveTot;
            DSigmaRelax = Relax.DSigma0Tot;
            Gamma = GammaDiag.GammaAve;
            SigmaRat1 = GammaDiag.StressRat1;
            EpsRat1 = GammaDiag.StrainRat1;
        }

        public override void SetNewIter(double stressfin, double stressave, double dT, double fctave, double teave)
        {
            // Corrections use average stress, temperature change, tensile strength and age. They
            // are zero while GammaStartEl is 0.
            DeTCorr = Mtrl.GetCorrDeT(DeT, stressave, dT, fctave, teave) * GammaStartEl(teave);
            DeSHCorr = Mtrl.GetCorrDeSH(DeSH, stressave, dT, fctave, teave) * GammaStartEl(teave);
            GammaDiag.SetNewIter(stressfin);
            Gamma = GammaDiag.GammaAve;
            SigmaRat1 = GammaDiag.StressRat1;
            EpsRat1 = GammaDiag.StrainRat1;
        }

        public override void FinalizeTimeStep(double de, double stress)
        {
            GammaDiag.FinalizeTimeStep(stress);
            SigmaRat1 = GammaDiag.StressRat1;
            EpsRat1 = GammaDiag.StrainRat1;
            // The relaxation increment is scaled by the diagram's GammaAve.
            Relax.FinalizeTimeStep(de, GammaDiag.GammaAve);
            Emodulus = Relax.E1Tot;
            // Commits the shrinkage baseline for the next DeSH.
            ESH0 = ESH1;
        }
    }
}

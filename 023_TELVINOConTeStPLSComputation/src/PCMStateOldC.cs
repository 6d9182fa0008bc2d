/*
 * Material-point state for a non-hydrating material with relaxation. It combines PCMRelaxState for
 * relaxation with PCGammaDiag for the nonlinear diagram and copies their results into the
 * base-class fields. The strengths are fixed, so GammaDiag receives them once, in the constructor.
 * Each step runs SetNewTimeStep, then SetNewIter as often as needed, then FinalizeTimeStep.
 */
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.Mesh;

namespace TELVINO.ConTeSt.PLSComputation
{
    /// <summary>
    /// For non-YC-based materials
    /// </summary>
    internal class PCMStateOldC : PCMStateAbs
    {
        private PCMtrlOldC Mtrl;
        private PCMRelaxState Relax;
        private PCGammaDiag GammaDiag;

        public PCMStateOldC(PCMtrlOldC m)
            : base()
        {
            Mtrl = m;
            Relax = new PCMRelaxState(Mtrl.RelaxData);
            PoRatio = Mtrl.MtrlDef.PoRatio;
            // Strengths are scaled by 1e6, the scale GammaDiag compares against its 150000
            // threshold.
            Fcc = Mtrl.MtrlDef.Fcc * 1e6;
            Fct = Mtrl.MtrlDef.Fct * 1e6;
            GammaDiag = new PCGammaDiag(Mtrl.MtrlDef.AlfaCT);
            GammaDiag.SetNewTimeStep(Fcc, Fct);
        }

        public override void SetNewTimeStep(double dt, double Tave, double dT)
        {
            DeT = Mtrl.GetDeT(dT);
            Relax.SetNewTimestep(dt, Tave);
            Emodulus = Relax.EaveTot;
            DSigmaRelax = Relax.DSigma0Tot;
            // At step start, Gamma and the ratios are the values left by the last finalize.
            Gamma = GammaDiag.GammaAve;
            SigmaRat1 = GammaDiag.StressRat1;
            EpsRat1 = GammaDiag.StrainRat1;
        }

        public override void SetNewIter(double stressfin)
        {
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
            Relax.FinalizeTimeStep(de);
            // After finalizing, Emodulus is the full total modulus until the next SetNewTimeStep
            // replaces it with the step value.
            Emodulus = Relax.E1Tot;
        }
    }
}

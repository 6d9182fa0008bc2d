/*
 * Linear-elastic state for a non-hydrating material without relaxation. The modulus is constant,
 * Gamma stays 1 and no relaxation stress arises. Only the thermal strain and the stress ratios
 * change.
 */
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.Mesh;

namespace TELVINO.ConTeSt.PLSComputation
{
    internal class PCMStateOther : PCMStateAbs
    {
        private PCMtrlOther Mtrl;

        public PCMStateOther(PCMtrlOther m)
            : base()
        {
            Mtrl = m;
            PoRatio = Mtrl.MtrlDef.PoRatio;
            Emodulus = Mtrl.MtrlDef.EModulus * 1e9;
            Fcc = Mtrl.MtrlDef.Fcc * 1e6;
            Fct = Mtrl.MtrlDef.Fct * 1e6;
            Gamma = 1;
            DSigmaRelax = 0;
        }

        public override void SetNewTimeStep(double dt, double Tave, double dT)
        {
            DeT = Mtrl.GetDeT(dT);
        }

        public override void SetNewIter(double stressfin)
        {
            // Tension divides by Fct and compression by Fcc. The strain ratio equals the stress
            // ratio because the material is linear.
            SigmaRat1 = stressfin > 0 ? stressfin / Fct : stressfin / Fcc;
            EpsRat1 = SigmaRat1;
        }

        public override void FinalizeTimeStep(double de, double stress)
        {
            SigmaRat1 = stress > 0 ? stress / Fct : stress / Fcc;
            EpsRat1 = SigmaRat1;
        }
    }
}

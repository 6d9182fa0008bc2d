/*
 * Per-project wrapper for a non-hydrating material without relaxation. It hands each point a
 * PCMStateOther and supplies the thermal strain dT·AlfaHeat.
 */
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.Mesh;

namespace TELVINO.ConTeSt.PLSComputation
{
    /// <summary>
    /// Cannot be YC-based
    /// </summary>
    internal class PCMtrlOther : PCMtrlAbs
    {
        public MNonHydratingMaterialSE2024 MtrlDef { get; private set; }

        public PCMtrlOther(MNonHydratingMaterialSE2024 mtrldef)
            : base()
        {
            MtrlDef = mtrldef;
        }

        public override PCMStateAbs GetNewState()
        {
            return new PCMStateOther(this);
        }

        public double GetDeT(double dT)
        {
            return dT * MtrlDef.AlfaHeat;
        }
    }
}

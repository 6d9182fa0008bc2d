/*
 * Per-project wrapper for a non-hydrating material with relaxation. It builds the shared PCMRelax
 * once, and GetNewState gives each point its own PCMStateOldC.
 */
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.Mesh;

namespace TELVINO.ConTeSt.PLSComputation
{
    /// <summary>
    /// Immutable class instantiated once per project
    /// Only for non-YC-based materials
    /// </summary>
    internal class PCMtrlOldC : PCMtrlAbs
    {
        public MNonHydratingMaterialRelaxSE2024 MtrlDef { get; private set; }
        public PCMRelax RelaxData { get; private set; }

        public PCMtrlOldC(MNonHydratingMaterialRelaxSE2024 mtrldef)
            : base()
        {
            MtrlDef = mtrldef;
            RelaxData = new PCMRelax(MtrlDef.RelaxData);
        }

        public override PCMStateAbs GetNewState()
        {
            return new PCMStateOldC(this);
        }

        /// <summary>
        /// Thermal strain increment. Example: dT 10 with AlfaHeat 1e-5 gives 1e-4.
        /// </summary>
        public double GetDeT(double dT)
        {
            return dT * MtrlDef.AlfaHeat;
        }
    }
}

/*
 * Maps a material definition to its computation material by runtime type. One young-concrete type
 * and two non-hydrating types are recognised, and any other type, or null, yields null.
 */
using TELVINO.ConTeSt.Materials;

namespace TELVINO.ConTeSt.PLSComputation
{
    internal static class PCMtrlGenerator
    {
        public static PCMtrlAbsYC GetPCMtrlYC (MAbsYoungConcrete m)
        {
            if (m is MYoungConcreteSE2024)
                return new PCMtrlYCConTeSt((MYoungConcreteSE2024)m);

            return null;
        }

        public static PCMtrlAbs GetPCMtrl(MAbsNonHydratingMaterial m)
        {
            if (m is MNonHydratingMaterialSE2024)
                return new PCMtrlOther((MNonHydratingMaterialSE2024)m);

            if (m is MNonHydratingMaterialRelaxSE2024)
                return new PCMtrlOldC((MNonHydratingMaterialRelaxSE2024)m);

            return null;
        }
    }
}

using TELVINO.ConTeSt.Materials;

namespace TELVINO.ConTeSt.PLSComputation
{
    /// <summary>
    /// Creates states for YC-based materials.
    /// </summary>
    internal abstract class PCMtrlAbsYC
    {
        abstract public PCMStateAbsYC GetNewState();
    }
}

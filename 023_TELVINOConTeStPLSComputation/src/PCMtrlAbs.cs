using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.Mesh;

namespace TELVINO.ConTeSt.PLSComputation
{
    /// <summary>
    /// Per-project material that creates a fresh state for each point.
    /// </summary>
    internal abstract class PCMtrlAbs
    {
        abstract public PCMStateAbs GetNewState();
    }
}

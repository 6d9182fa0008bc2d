using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.Mesh;

namespace TELVINO.ConTeSt.PLSComputation
{
    /// <summary>
    /// Per-point material state, driven in the order SetNewTimeStep, then SetNewIter repeatedly,
    /// then FinalizeTimeStep.
    /// </summary>
    internal abstract class PCMStateAbs
    {
        public double PoRatio { get; protected set; }
        public double Emodulus { get; protected set; }
        public double Gamma { get; protected set; }
        public double SigmaRat1 { get; protected set; }
        public double EpsRat1 { get; protected set; }
        public double DSigmaRelax { get; protected set; }
        public double Fct { get; protected set; }
        public double Fcc { get; protected set; }
        public double DeT { get; protected set; }

        abstract public void SetNewTimeStep(double dt, double Tave, double dT);

        abstract public void SetNewIter(double stressfin);

        abstract public void FinalizeTimeStep(double de, double stress);
    }
}

using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.Mesh;

namespace TELVINO.ConTeSt.PLSComputation
{
    /// <summary>
    /// Material state for YC-based materials, with shrinkage and time-dependent start of elastic
    /// behaviour.
    /// </summary>
    internal abstract class PCMStateAbsYC
    {
        public double PoRatio { get; protected set; }
        public double Emodulus { get; protected set; }
        public double Gamma { get; protected set; }
        public double SigmaRat1 { get; protected set; }
        public double EpsRat1 { get; protected set; }
        public double DSigmaRelax { get; protected set; }
        public double Fct { get; protected set; }
        public double DeT { get; protected set; }
        public double ESH0 { get; protected set; }
        public double ESH1 { get; protected set; }
        public double DeSH { get; protected set; }
        public double DeTCorr { get; protected set; }
        public double DeSHCorr { get; protected set; }

        /// <summary>
        /// True while te is below the start age, when no stiffness has yet developed.
        /// </summary>
        abstract public bool IsSnoozing(double te);

        abstract public double GammaStartEl(double te);

        abstract public void SetNewTimeStep(double dt, double Tave, double dT, double teAve, double te1, double fcc1);

        abstract public void SetNewIter(double stressfin, double stressave, double dT, double fctave, double teave);

        abstract public void FinalizeTimeStep(double de, double stress);
    }
}

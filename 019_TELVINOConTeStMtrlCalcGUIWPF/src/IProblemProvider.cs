/*
 * Contracts for objects exposing a concrete mix and refreshing its errors and messages; a derived
 * contract adds MixMech.
 */
using TELVINO.ConTeSt.MtrlCalcBO;

namespace TELVINO.ConTeSt.MtrlCalcGUIWPF
{
    public interface IProblemProvider
    {
        ConcreteMix Mix { get; }
        void UpdateErrors();
        void UpdateMessages();

    }

    public interface IMechProblemProvider : IProblemProvider
    {
        ConcreteMixMech MixMech { get; }
        
    }
}

/*
 * Contract for a titled computation whose RunComp optionally receives a BackgroundWorker and
 * DoWork arguments.
 */
using System.ComponentModel;

namespace TELVINO.ConTeSt.GeneralComputation
{
    public interface IComputation
    {
        void RunComp(BackgroundWorker bgw = null, DoWorkEventArgs wea = null);
        string Title { get;}
    }
}

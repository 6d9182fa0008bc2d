/*
 * Contract for requirement supervisors: Check tests at time t, FireEvent reports recorded
 * fulfilments, CanDelete says when done, SupervisionEnd closes unreported events.
 */
using TELVINO.ConTeSt.Results;

namespace TELVINO.ConTeSt.HeatComputation
{
    public abstract class HCAbsReqCtrl
    {

        #region events
        public delegate void ReqFulfilledDel(double t);
        #endregion

        #region public methods
        public abstract void Check(double t);

        public abstract void FireEvent();

        public abstract bool CanDelete();
        #endregion

        #region public 'abstract' methods
        public abstract void SupervisionEnd();
        #endregion
    }
}

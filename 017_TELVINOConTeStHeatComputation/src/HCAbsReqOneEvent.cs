using TELVINO.ConTeSt.Results;

namespace TELVINO.ConTeSt.HeatComputation
{
    /// <summary>
    /// One event for request!
    /// Treatment of requests fulfillment! Covered mainly with one single request fulfillment event per condition.
    /// Conditions to be treated like propagation velocity and other specific events come later
    /// </summary>
    public abstract class HCAbsReqOneEvent : HCAbsReqCtrl
    {
        public string DescrString { get; private set; }

        public double FFTime { get; private set; }
        public bool Fired { get; private set; }

        public HCAbsReqCtrl.ReqFulfilledDel ReqFulfilledNotify;

        public HCAbsReqOneEvent(string ds, RSResults results) {
            DescrString = ds;
            FFTime = double.NaN;
            Fired = false;

            //Notification routine
            this.ReqFulfilledNotify += (t) =>
            {
                //Implement document notification of the event
                results.ListEvents.Add(new RSDoubleBasedString(t, DescrString));
            };
        }

        public override void Check(double t)
        {
            if (IsFulFilled(t))
            {
                // Overwritten on every fulfilled check until FireEvent sets Fired, so the reported
                // time is the latest fulfilled check before firing, not the first.
                FFTime = t;
            }
        }

        public override void FireEvent()
        {
            // NaN means never fulfilled; Fired ensures the event is added to results at most once.
            if (!double.IsNaN(FFTime) && (Fired == false))
            {
                ReqFulfilledNotify?.Invoke(FFTime);
                Fired = true;
            }
        }

        public override bool CanDelete()
        {
            return Fired;
        }

        public override void SupervisionEnd()
        {
            if (!Fired)
            {
                // Unmet condition is reported with time -1 as the sentinel, and marked fired so
                // CanDelete becomes true.
                ReqFulfilledNotify?.Invoke(-1);
                Fired = true;
            }
        }

        /// <summary>
        /// Verification that the request is fulfilled
        /// </summary>
        public abstract bool IsFulFilled(double t);
    }
}

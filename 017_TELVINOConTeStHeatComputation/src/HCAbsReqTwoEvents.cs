using TELVINO.ConTeSt.Results;

namespace TELVINO.ConTeSt.HeatComputation
{
    /// <summary>
    /// Two events for request!
    /// Treatment of requests fulfillment, with two pairs. used for propagation velocities and response time computation.
    /// 
    /// First pair attached to increment of time for first detector and then increment of time for second in consistency
    /// </summary>
    public abstract class HCAbsReqTwoEvents : HCAbsReqCtrl
    {
        public string DescrString1 { get; protected set; }

        public double FFTime1 { get; private set; }
        public bool Fired1 { get; private set; }

        public string DescrString2 { get; protected set; }

        public double FFTime2 { get; private set; }
        public bool Fired2 { get; private set; }

        public HCAbsReqCtrl.ReqFulfilledDel ReqFulfilledNotify1 { get; set; }
        public HCAbsReqCtrl.ReqFulfilledDel ReqFulfilledNotify2 { get; set; }

        public HCAbsReqTwoEvents(string ds1, string ds2, RSResults results)
        {
            //Treatment of event1 notification
            DescrString1 = ds1;
            FFTime1 = double.NaN;
            Fired1 = false;

            //Notification routine
            ReqFulfilledNotify1 += (t) =>
            {
                //Implement document notification of the event
                results.ListEvents.Add(new RSDoubleBasedString(t, DescrString1));
            };

            //Treatment of event2 notification
            DescrString2 = ds2;
            FFTime2 = double.NaN;
            Fired2 = false;
            ReqFulfilledNotify2 += (t) =>
            {
                //Implement document notification of the event
                results.ListEvents.Add(new RSDoubleBasedString(t, DescrString2));
            };
        }

        public override void Check(double t)
        {
            // Condition 2 is only checked after condition 1 has a time, so FFTime2 can never be
            // set before FFTime1.
            if(double.IsNaN(FFTime1))
            {
                if (IsFulFilled1(t))
                {
                    // Once set, FFTime1 is never checked again, so the first fulfilled time is
                    // kept.
                    FFTime1 = t;
                }
            }
            else
            {
                if(IsFulFilled2(t))
                {
                    // Keeps being overwritten by later fulfilled checks until event 2 fires.
                    FFTime2 = t;
                }
            }
        }

        public override void FireEvent()
        {
            // Both events can fire in the same call; event 1 is always added to results before
            // event 2.
            if ((!double.IsNaN(FFTime1)) && (Fired1 == false))
            {
                ReqFulfilledNotify1?.Invoke(FFTime1);
                Fired1 = true;
            }

            if ((!double.IsNaN(FFTime2)) && (Fired2 == false))
            {
                ReqFulfilledNotify2?.Invoke(FFTime2);
                Fired2 = true;
            }
        }

        public override bool CanDelete()
        {
            // Non-short-circuit AND; the result matches && since both operands are plain booleans.
            return (Fired1 & Fired2);
        }

        public override void SupervisionEnd()
        {
            // Each unmet event gets its own -1 entry, so a pair where only the first was met
            // yields one real time and one sentinel.
            if(!Fired1)
            {
                ReqFulfilledNotify1?.Invoke(-1);
                Fired1 = true;
            }
            if (!Fired2)
            {
                ReqFulfilledNotify2?.Invoke(-1);
                Fired2 = true;
            }
        }

        /// <summary>
        /// Verification that the event 1 is fulfilled
        /// </summary>
        public abstract bool IsFulFilled1(double t);

        /// <summary>
        /// Verification that the event 2 is fulfilled
        /// </summary>
        public abstract bool IsFulFilled2(double t);
    }
}

using System;
using TELVINO.ConTeSt.Results;

namespace TELVINO.ConTeSt.GeneralComputation
{
    /// <summary>
    /// A watched result condition. Check is called during a time span, FireEvent is called at the
    /// span's end, and SupervisionEnd is called when supervision stops.
    /// </summary>
    public abstract class GCAbsReqCtrl
    {
        // If an event based request is fulfilled during a time span but, as a result of machines discretization,
        // the level is only detected in the following time step then the fulfillment of the request is notified
        // at the end of the time span and not during the supervision of the time span.

        public abstract void Check(double t);  // registers the time if the condition is fulfilled

        public abstract void FireEvent();     // Will fire the event if the condition has been fulfilled

        public abstract bool CanDelete();

        public abstract void SupervisionEnd();

        public delegate void ReqFulfilledDel(double t);

        protected GCAbsReqCtrl() { }
    }

    /// <summary>
    /// A request with one condition. FFTime stays NaN until the condition is first met.
    /// </summary>
    public abstract class GCAbsReqOneEvent : GCAbsReqCtrl
    {

        // Spec

        public RSDoubleBasedStringSpec Spec { get; private set; }

        // FulFillTime

        public double FFTime { get; private set; }

        // Event fired?

        public bool Fired { get; private set; }

        // Notify the fulfillment of the req.

        public GCAbsReqCtrl.ReqFulfilledDel ReqFulfilledNotify;

        public GCAbsReqOneEvent(RSDoubleBasedStringSpec spec, RSResults results)
        {
            this.Spec = spec;
            FFTime = Double.NaN;
            Fired = false;
            // Every notification appends an event with the time to results.ListEvents, and a time
            // of -1 marks a condition that was never met.
            ReqFulfilledNotify += new ReqFulfilledDel((t) => { results.ListEvents.Add(new RSDoubleBasedString(t, this.Spec)); });
        }

        public abstract bool IsFulFilled(double t);

        public override void Check(double t)
        {
            // A later fulfilment overwrites the earlier time, so FireEvent reports the last time
            // checked before it runs.
            if (IsFulFilled(t)) FFTime = t;
        }

        public override void FireEvent()
        {
            // Fires at most once. Fired blocks a repeat even if Check records a new time later.
            if (!Double.IsNaN(FFTime) && !Fired)
            {
                if (ReqFulfilledNotify != null) ReqFulfilledNotify(FFTime);
                Fired = true;
            }
        }

        public override bool CanDelete()
        {
            return Fired;
        }

        public override void SupervisionEnd()
        {
            // A request that never fired is reported with time -1 and then counts as fired, so
            // CanDelete becomes true.
            if (!Fired)
            {
                if (ReqFulfilledNotify != null) ReqFulfilledNotify(-1);
                Fired = true;
            }
        }
    }

    /// <summary>
    /// Two conditions evaluated in sequence: the second is only tested after the first has been
    /// met.
    /// </summary>
    public abstract class GCAbsReqTwoEvents : GCAbsReqCtrl
    {

        // Notify the fulfillment of the request

        public GCAbsReqCtrl.ReqFulfilledDel ReqFulfilledNotify1 { get; set; }
        public GCAbsReqCtrl.ReqFulfilledDel ReqFulfilledNotify2 { get; set; }

        // Spec

        public RSDoubleBasedStringSpec Spec1 { get; protected set; }

        // FulFillTime

        public double FFTime1 { get; private set; }

        // Event fired?

        public bool Fired1 { get; private set; }

        // Spec

        public RSDoubleBasedStringSpec Spec2 { get; protected set; }

        // FulFillTime

        public double FFTime2 { get; private set; }

        // Event fired?

        public bool Fired2 { get; private set; }

        public GCAbsReqTwoEvents(RSDoubleBasedStringSpec spec1, RSDoubleBasedStringSpec spec2, RSResults results)
        {
            this.Spec1 = spec1;
            FFTime1 = Double.NaN;
            Fired1 = false;
            ReqFulfilledNotify1 += new ReqFulfilledDel((t) => { results.ListEvents.Add(new RSDoubleBasedString(t, this.Spec1)); });
            this.Spec2 = spec2;
            FFTime2 = Double.NaN;
            Fired2 = false;
            ReqFulfilledNotify2 += new ReqFulfilledDel((t) => { results.ListEvents.Add(new RSDoubleBasedString(t, this.Spec2)); });
        }

        // Determine if the fulfillment conditions are met

        public abstract bool IsFulFilled1(double t);

        public abstract bool IsFulFilled2(double t);

        public override void Check(double t)
        {
            // While FFTime1 is NaN only condition 1 is tested, so FFTime2 can never be set before
            // FFTime1.
            if (Double.IsNaN(FFTime1))
            {
                if (IsFulFilled1(t)) FFTime1 = t;
            }
            else
            {
                if (IsFulFilled2(t)) FFTime2 = t;
            }
        }

        public override void FireEvent()
        {
            if (!Double.IsNaN(FFTime1) && !Fired1)
            {
                if (ReqFulfilledNotify1 != null) ReqFulfilledNotify1(FFTime1);
                Fired1 = true;
            }
            // Both events can fire in the same call if both times were recorded within the span.
            if (!Double.IsNaN(FFTime2) && !Fired2)
            {
                if (ReqFulfilledNotify2 != null) ReqFulfilledNotify2(FFTime2);
                Fired2 = true;
            }
        }

        public override bool CanDelete()
        {
            return (Fired1 && Fired2);
        }

        public override void SupervisionEnd()
        {
            // Each event that has not fired is reported separately with -1.
            if (!Fired1)
            {
                if (ReqFulfilledNotify1 != null) ReqFulfilledNotify1(-1);
                Fired1 = true;
            }
            if (!Fired2)
            {
                if (ReqFulfilledNotify2 != null) ReqFulfilledNotify2(-1);
                Fired2 = true;
            }
        }
    }
}

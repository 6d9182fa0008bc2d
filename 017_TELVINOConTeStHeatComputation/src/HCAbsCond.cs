/*
 * Base for heat-computation conditions that change at given hours: derived classes fill TimePoints
 * and call SetupAbs, and NextEvent then hands out the next pending change time after a given time.
 */
using System;
using System.Collections.Generic;

using TELVINO.ConTeSt.GeneralComputation;

namespace TELVINO.ConTeSt.HeatComputation
{
    public abstract class HCAbsCond
    {
        public List<double> TimePoints { get; private set; }
        public bool MainMatrixPartsChanged { get; protected set; }

        public abstract void SetTimeStart(TimeHourDouble t0);
        public abstract void SetTimeStep(TimeHourDouble t0, TimeHourDouble t1);

        protected HCAbsCond()
        {
            TimePoints = new List<double>();
        }
        protected void SetupAbs()
        {
            TimePoints.Sort();
            // Needs at least one point; the start time 0.0 is not an event, and only one leading
            // 0.0 is removed.
            if (TimePoints[0] == 0.0) TimePoints.RemoveAt(0);
        }

        public bool NextEvent(TimeHourDouble tnew, ref TimeHourDouble tevent)
        {
            while (TimePoints.Count > 0)
            {
                // Consumes every point at or before tnew; for example [1, 2, 5] with tnew at 2 h
                // leaves [5] and returns true with tevent at 5 h.
                if (TimePoints[0] > tnew.Hours) break;

                TimePoints.RemoveAt(0);
            }
            if (TimePoints.Count > 0)
            {
                tevent = (TimeHourDouble)TimePoints[0];

                return true;
            }
            else
            {
                return false;
            }
        }
    }
}

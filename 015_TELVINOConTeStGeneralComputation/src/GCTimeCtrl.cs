/*
 * Supplies the next time step length in TimeLong ticks from a ladder of StepUnit entries that the
 * constructor picks, each with a step length and a number of steps to spend on it. Each
 * GetNextStep call spends one count of the current unit and moves to the next unit once that count
 * is spent. The overload that takes the current time only moves on when that time is a whole hour.
 * SetCastingOn and HTCChanged top the counts back up and restart at the first unit. While
 * IsCasting is set, both overloads return one tick and leave the counts untouched.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TELVINO.ConTeSt.GeneralComputation
{
    public class GCTimeCtrl
    {
        //*************************************************************
        //*                    VARIABLES                              *
        //*************************************************************

        public enum InitTypeDef
        {
            InitTemp,
            InitEuler,
            InitPLS
        }

        /// <summary>
        /// In every ladder the step length grows with the index. CurIndex only grows, except that
        /// SetCastingOn and HTCChanged set it back to 0.
        /// </summary>
        protected List<StepUnit> listUnits;
        protected int CurIndex;
        public bool IsCasting;

        // Constructor with three possible start time steps settings

        public GCTimeCtrl(InitTypeDef inittype)
        {
            listUnits = new List<StepUnit>();
            switch (inittype)
            {
                case InitTypeDef.InitTemp:
                    // With TimeLong's 450 s tick, this unit gives 96 steps of 450 s, 43200 s in
                    // all. The fourth unit gives 48 steps of 8 ticks, each one whole hour. The
                    // third argument is the level HTCChanged refills to.
                    listUnits.Add(new StepUnit((TimeLong)1, 96, 8));
                    listUnits.Add(new StepUnit((TimeLong)2, 96, 8));
                    listUnits.Add(new StepUnit((TimeLong)4, 96, 8));
                    listUnits.Add(new StepUnit((TimeLong)8, 48, 8));
                    listUnits.Add(new StepUnit((TimeLong)16, 48, 4));
                    listUnits.Add(new StepUnit((TimeLong)32, 48, 4));
                    listUnits.Add(new StepUnit((TimeLong)64, 48, 4));
                    listUnits.Add(new StepUnit((TimeLong)128, 48, 4));
                    listUnits.Add(new StepUnit((TimeLong)256, 1000000, 1000000));
                    break;
                case InitTypeDef.InitEuler:
                    listUnits.Add(new StepUnit((TimeLong)1, 8, 8));
                    listUnits.Add(new StepUnit((TimeLong)2, 8, 8));
                    listUnits.Add(new StepUnit((TimeLong)4, 8, 8));
                    listUnits.Add(new StepUnit((TimeLong)8, 8, 8));
                    listUnits.Add(new StepUnit((TimeLong)16, 4, 4));
                    listUnits.Add(new StepUnit((TimeLong)32, 4, 4));
                    listUnits.Add(new StepUnit((TimeLong)64, 4, 4));
                    listUnits.Add(new StepUnit((TimeLong)128, 4, 4));
                    listUnits.Add(new StepUnit((TimeLong)256, 1000000, 1000000));
                    break;
                case InitTypeDef.InitPLS:
                    listUnits.Add(new StepUnit((TimeLong)1, 192, 8));
                    listUnits.Add(new StepUnit((TimeLong)2, 192, 8));
                    listUnits.Add(new StepUnit((TimeLong)3, 192, 8));
                    listUnits.Add(new StepUnit((TimeLong)4, 96, 8));
                    listUnits.Add(new StepUnit((TimeLong)6, 96, 4));
                    listUnits.Add(new StepUnit((TimeLong)8, 96, 4));
                    listUnits.Add(new StepUnit((TimeLong)10, 96, 4));
                    listUnits.Add(new StepUnit((TimeLong)14, 96, 4));
                    listUnits.Add(new StepUnit((TimeLong)20, 96, 4));
                    listUnits.Add(new StepUnit((TimeLong)28, 96, 4));
                    listUnits.Add(new StepUnit((TimeLong)40, 96, 4));
                    listUnits.Add(new StepUnit((TimeLong)54, 96, 4));
                    listUnits.Add(new StepUnit((TimeLong)68, 96, 4));
                    listUnits.Add(new StepUnit((TimeLong)86, 96, 4));
                    listUnits.Add(new StepUnit((TimeLong)110, 96, 4));
                    listUnits.Add(new StepUnit((TimeLong)150, 96, 4));
                    listUnits.Add(new StepUnit((TimeLong)200, 1000000, 1000000));
                    break;
            }
            CurIndex = 0;
            IsCasting = false;
        }

        public void SetCastingOn() 
        {
            IsCasting = true;
            // SetBasic only raises a count, so a unit spent down to 3 of 96 goes back to 96, and
            // the ladder restarts at the smallest step.
            listUnits.ForEach(x => x.SetBasic());
            CurIndex = 0;
        }

        public void SetCastingOff() 
        { 
            IsCasting = false; 
        }

        public void HTCChanged()
        {
            // Same as the casting reset but refilling to HTCChangeCount. A spent InitTemp first
            // unit then gets 8 steps instead of 96, so the ladder climbs back faster.
            listUnits.ForEach(x => x.SetHTCChange());
            CurIndex = 0;
        }

        /// <summary>
        /// Each call consumes a count, so calling it without taking the step still moves the ladder
        /// along.
        /// </summary>
        public TimeLong GetNextStep(TimeLong curtime)
        {
            if (IsCasting)
                return (TimeLong)1;

            if (listUnits[CurIndex].CurCount > 0)
            {
                listUnits[CurIndex].CurCount--;
                return listUnits[CurIndex].StepLength;
            }

            if (curtime.IsWholeHour)
            {
                // Do not change dt more often than every full hour
                // Here time is a whole hour and CurIndex can increment

                CurIndex++;
                // The new unit's first step comes out of its count here, so a unit of 96 has 95
                // left after this call.
                listUnits[CurIndex].CurCount--;
                return listUnits[CurIndex].StepLength;
            }
            else
                return listUnits[CurIndex].StepLength;
        }

        /// <summary>
        /// Same ladder as the overload above, but it moves to the next unit as soon as the count is
        /// spent, with no whole-hour wait.
        /// </summary>
        public TimeLong GetNextStep()
        {
            if (IsCasting)
                return (TimeLong)1;

            if (listUnits[CurIndex].CurCount > 0)
            {
                listUnits[CurIndex].CurCount--;
                return listUnits[CurIndex].StepLength;
            }
            else
            {
                CurIndex++;
                listUnits[CurIndex].CurCount--;
                return listUnits[CurIndex].StepLength;
            }
        }

        /// <summary>
        /// One rung of the ladder: a step length and a remaining count, plus two refill levels that
        /// SetBasic and SetHTCChange raise CurCount to but never lower it from.
        /// </summary>
        protected class StepUnit
        {
            public TimeLong StepLength { get; private set; }
            public long CurCount { get; set; }
            public long BasicCount { get; private set; }
            public long HTCChangeCount { get; private set; }
            public StepUnit(TimeLong s, long bc, long hc)
            {
                StepLength = s;
                BasicCount = bc;
                HTCChangeCount = hc;
                CurCount = BasicCount;
            }

            public void SetBasic()
            {
                if (CurCount < BasicCount) CurCount = BasicCount;
            }

            public void SetHTCChange()
            {
                if (CurCount < HTCChangeCount) CurCount = HTCChangeCount;
            }
        }
    }
}

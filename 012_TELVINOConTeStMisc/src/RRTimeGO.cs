using System;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Misc
{
    //+================================================================
    //| This class is used to store time points relative to an offset
    //| point in time (Offset). It can either store a Real DateTime or
    //| a relative difference in time, which is represented by RelTime.
    //| 
    //| The property IsReal indicates whether Real or Relative time will
    //| be returned when reading the Real property, which always represents
    //| the time point in real time. If IsReal == true, the offset
    //| parameter is not used.
    //+================================================================

    [CanonicalTarget("444E0E78-BF43-4613-8F64-9A02B0C6373E", Scope.Session)]
    public class RRTimeGO : IComparable<RRTimeGO>, IEquatable<RRTimeGO>
    {
        //+=================================
        //| Global Offset
        //+=================================
        [CanonicalExclude]
        public static DateTime GlobalOffset { get; set; }

        //+=================================
        //| Offset property
        //+=================================

        public virtual DateTime Offset { get { return GlobalOffset; } }

        //+=================================
        //| IsReal and the representation
        //| stored.
        //+=================================

        public bool IsReal { get; private set; }
        public DateTime RealTP { get; private set; }
        public RelTime RelativeTP { get; private set; }

        //+=================================
        //| Constructor stuff.
        //+=================================

        protected RRTimeGO(CanonicalTargetAttribute ct) { }

        static RRTimeGO()
        {
            // The offset defaults to process start time until something sets it.
            GlobalOffset = DateTime.Now;
        }

        public RRTimeGO()
        {
            IsReal = false;
            RealTP = DateTime.Now;
            RelativeTP = new RelTime(0.0, 0.0, 0.0, 0.0);
        }

        public RRTimeGO(DateTime dt)
        {
            RelativeTP = new RelTime();
            SetReal(dt);
        }

        public RRTimeGO(RelTime rt)
        {
            RealTP = DateTime.Now;
            SetRelative(rt);
        }

        public RRTimeGO(double y, double m, double d, double h)
        {
            RealTP = DateTime.Now;
            SetRelative(y, m, d, h);
        }

        public RRTimeGO(RRTimeGO rrt)
        {
            SetTo(rrt);
        }


        //+================================
        //| Additional set methods
        //+================================

        public void SetRelative(double y, double m, double d, double h)
        {
            IsReal = false;
            RelativeTP = new RelTime(y, m, d, h);
        }

        public void SetRelative(RelTime rt)
        {
            IsReal = false;
            RelativeTP = new RelTime(rt);
        }

        public void SetReal(DateTime dt)
        {
            IsReal = true;
            RealTP = dt;
        }

        public void SetTo(RRTimeGO rrt)
        {
            IsReal = rrt.IsReal;
            RealTP = rrt.RealTP;
            RelativeTP = new RelTime(rrt.RelativeTP);
        }

        //+================================
        //| Methods to retrieve the time
        //+================================

        public DateTime Real
        {
            // Relative times follow GlobalOffset at read time, so changing the offset moves every
            // relative point but no real one.
            get
            {
                if (IsReal)
                    return RealTP;

                // Uses the 30-day month of RelTime, so 1 month becomes 720 hours after Offset.
                return Offset.AddHours(RelativeTP.TotalHours);
            }
        }

        public double RelTotalHours
        {
            get
            {
                if (IsReal)
                {
                    return (RealTP - Offset).TotalHours;
                }
                else
                {
                    return RelativeTP.TotalHours;
                }
            }
        }

        public double RelTotalDays
        {
            get
            {
                if (IsReal)
                {
                    return (RealTP - Offset).TotalDays;
                }
                else
                {
                    return RelativeTP.TotalDays;
                }
            }
        }

        public bool IsBeforeOffset
        {
            get
            {
                if (IsReal)
                {
                    return (RealTP < Offset);
                }
                else
                {
                    return RelativeTP.IsNegative;
                }
            }
        }

        public bool IsSameTimepoint(RRTimeGO other)
        {
            return this.Real == other.Real;
        }

        //+================================
        //| Methods to re-represent time
        //+================================

        // Change to real time. This does nothing if IsReal
        // is already true.
        public RRTimeGO ChangeToReal()
        {
            if (IsReal)
                return this;

            // The conversion goes through days, so the point is kept but the calendar split is
            // lost.
            SetReal(Offset + TimeSpan.FromDays(RelTotalDays));

            return this;
        }

        // Change to relative time. This does nothing if IsReal
        // is already false.
        public RRTimeGO ChangeToRelative()
        {
            if (!IsReal)
                return this;

            // Everything is stored as days; Normalize in RelTime then splits it back into years,
            // months, days and hours.
            SetRelative(0.0, 0.0, (RealTP - Offset).TotalDays, 0.0);

            return this;
        }

        // Change to the other representation
        public RRTimeGO ChangeTimeType()
        {
            if (IsReal)
                ChangeToRelative();
            else
                ChangeToReal();

            return this;
        }

        //+================================
        //| Comparing and checking equality
        //+================================

        public int CompareTo(RRTimeGO other)
        {
            return Real.CompareTo(other.Real);
        }

        /// <summary>
        /// Equality also requires the same representation: a real and a relative time for the same
        /// point are not equal, although IsSameTimepoint and CompareTo treat them alike.
        /// </summary>
        public bool Equals(RRTimeGO other)
        {
            if (IsReal != other.IsReal)
                return false;

            if (IsReal)
            {
                return RealTP == other.RealTP;
            }
            else
            {
                return RelativeTP.Equals(other.RelativeTP);
            }
        }

        public override bool Equals(Object obj)
        {
            return (obj is RRTimeGO) ? Equals((RRTimeGO)obj) : false;
        }

        public override int GetHashCode()
        {
            return IsReal ? RealTP.GetHashCode() : 0;
        }


        //+================================
        //| To String
        //+================================

        public override String ToString()
        {
            if (IsReal)
                return RealTP.ToString();
            else
                return RelativeTP.ToString();
        }
    }
}

/*
 * Holds a time as a double count of hours, turning seconds into hours by dividing by 3600.
 * Conversion from TimeLong and TimeSecondDouble is implicit, from a bare double explicit.
 * Arithmetic stays in hours, with multiplication and division by plain doubles. All comparison and
 * equality go through double.CompareTo and double.Equals, under which NaN equals NaN, unlike the
 * built-in double operators.
 */
using System;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.GeneralComputation
{
    // This time is measured in hours as a double

    public struct TimeHourDouble : IComparable<TimeHourDouble>, IEquatable<TimeHourDouble>
    {
        public double Hours;

        // Constructor

        public TimeHourDouble(double x)
        {
            Hours = x;
        }

        public TimeHourDouble(TimeSecondDouble sd)
        {
            Hours = sd.Seconds / 3600.0;
        }

        public TimeHourDouble(TimeLong tl)
        {
            // Seconds is a long, but dividing by 3600.0 keeps the fraction: 3 ticks are 1350 s, so
            // 0.375 h.
            Hours = tl.Seconds / 3600.0;
        }

        // Implicit conversion

        public static explicit operator TimeHourDouble(double d)
        {
            return new TimeHourDouble(d);
        }

        public static implicit operator TimeHourDouble(TimeSecondDouble d)
        {
            return new TimeHourDouble(d);
        }

        /// <summary>
        /// Conversion is implicit both ways with TimeLong, but the way back truncates to whole
        /// ticks. A round trip can lose time: 0.2 h becomes 1 tick, 0.125 h.
        /// </summary>
        public static implicit operator TimeHourDouble(TimeLong d)
        {
            return new TimeHourDouble(d);
        }

        // Addition, subtraction and multiplication with doubles

        public static TimeHourDouble operator +(TimeHourDouble t1, TimeHourDouble t2)
        {
            return new TimeHourDouble(t1.Hours + t2.Hours);
        }

        public static TimeHourDouble operator -(TimeHourDouble t1, TimeHourDouble t2)
        {
            return new TimeHourDouble(t1.Hours - t2.Hours);
        }

        public static TimeHourDouble operator *(TimeHourDouble t1, double l)
        {
            return new TimeHourDouble(t1.Hours * l);
        }

        public static TimeHourDouble operator /(TimeHourDouble t1, double l)
        {
            return new TimeHourDouble(t1.Hours / l);
        }

        // string value in hours and seconds

        public override string ToString()
        {
            // The format string passes through Xlator.XI before use. Its two arguments are the
            // hours and the same time in seconds.
            return String.Format(Xlator.XI("f52f12e2-c084-44f9-aef1-5d30e25108cd", "Timmar={0}(S:{1})"), Hours, Hours * 3600);
        }

        // Comparing. Some generic classes needs this functionality

        public int CompareTo(TimeHourDouble other)
        {
            return this.Hours.CompareTo(other.Hours);
        }

        public bool Equals(TimeHourDouble other)
        {
            return this.Hours.Equals(other.Hours);
        }

        public override bool Equals(object obj)
        {
            return ((obj is TimeHourDouble) && Equals((TimeHourDouble)obj));
        }

        public override int GetHashCode()
        {
            // The hash uses the same Hours value as Equals, so equal times hash alike.
            return this.Hours.GetHashCode();
        }

        public static bool operator ==(TimeHourDouble t1, TimeHourDouble t2)
        {
            // Goes through CompareTo, so two NaN times are equal here while double == would call
            // them unequal.
            return t1.CompareTo(t2) == 0;
        }

        public static bool operator !=(TimeHourDouble t1, TimeHourDouble t2)
        {
            return t1.CompareTo(t2) != 0;
        }

        public static bool operator <(TimeHourDouble t1, TimeHourDouble t2)
        {
            return t1.CompareTo(t2) < 0;
        }

        public static bool operator >(TimeHourDouble t1, TimeHourDouble t2)
        {
            return t1.CompareTo(t2) > 0;
        }

        public static bool operator <=(TimeHourDouble t1, TimeHourDouble t2)
        {
            return t1.CompareTo(t2) <= 0;
        }

        public static bool operator >=(TimeHourDouble t1, TimeHourDouble t2)
        {
            return t1.CompareTo(t2) >= 0;
        }
    }
}

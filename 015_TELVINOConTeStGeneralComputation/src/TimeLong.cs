/*
 * Stores time as a whole count of 450-second ticks, eight per hour, and converts to and from
 * seconds and hours. Converting from a time with a fraction truncates to whole ticks, while
 * RoundUp takes the ceiling. So 0.2 h (720 s) becomes 1 tick by conversion but 2 by RoundUp.
 * GCTimeCtrl uses IsWholeHour to decide when its step ladder may advance.
 */
using System;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.GeneralComputation
{
    // This time is 450 as a denominator over 1 hour
    // 8 as the division of 3600

    public struct TimeLong : IComparable<TimeLong>, IEquatable<TimeLong>
    {
        /// <summary>
        /// Ticks per hour: 3600 / OneTick.
        /// </summary>
        public const long div = 8;

        // Number of seconds in a tick

        public const long OneTick = 450;

        // The basic measure of time. TimeLong can have the value of 1 tick = 1 / 8 hours.

        public long Ticks;

        // Constructor

        public TimeLong(long t)
        {
            Ticks = t;
        }

        public TimeLong(TimeHourDouble hd)
        {
            // Hours become seconds and are cast to long before the integer division, so both steps
            // truncate toward zero: 0.99 h = 3564 s gives 7 ticks, not 8.
            Ticks = (long)(hd.Hours * 3600) / OneTick;
        }

        public TimeLong(TimeSecondDouble sd)
        {
            // Fractional seconds are dropped first, then whatever is short of a whole tick: 899.9
            // s gives 1 tick.
            Ticks = (long)(sd.Seconds) / OneTick;
        }

        // Implicit conversion

        public static explicit operator TimeLong(long ticks)
        {
            return new TimeLong(ticks);
        }

        public static implicit operator TimeLong(TimeHourDouble hd)
        {
            // This conversion is implicit even though it drops any part smaller than a tick.
            // RoundUp is the variant that never shrinks a positive time.
            return new TimeLong(hd);
        }

        public static implicit operator TimeLong(TimeSecondDouble hd)
        {
            return new TimeLong(hd);
        }

        // Property Seconds

        // Returns calculation time in seconds

        public long Seconds
        {
            // Exact, with no rounding, since both factors are whole numbers.
            get { return Ticks * OneTick; }
        }

        public bool IsWholeHour
        {
            // True exactly when Ticks is a multiple of 8: 16 ticks = 7200 s is whole, while 12
            // ticks = 5400 s leaves 1800.
            get { return ((Ticks * OneTick) % 3600 == 0); }
        }

        // Addition, subtraction and multiplication with long

        public static TimeLong operator +(TimeLong t1, TimeLong t2)
        {
            return new TimeLong(t1.Ticks + t2.Ticks);
        }

        public static TimeLong operator -(TimeLong t1, TimeLong t2)
        {
            return new TimeLong(t1.Ticks - t2.Ticks);
        }

        public static TimeLong operator *(TimeLong t1, long l)
        {
            // Scales the tick count. With no division operator, every result stays a whole number
            // of ticks.
            return new TimeLong(t1.Ticks * l);
        }

        // Method to correctly convert floating point time to TimeLong

        public static TimeLong RoundUp(TimeHourDouble hd)
        {
            // Computed as a double before the ceiling, so 720 s gives 1.6 and rounds up to 2
            // ticks, while an exact 900 s stays 2.
            double n = hd.Hours * 3600.0 / OneTick;
            return new TimeLong((long)Math.Ceiling(n));
        }

        // string value. Tick and seconds

        public override string ToString()
        {
            return String.Format(Xlator.XI("9257dd3c-4db0-47d6-ab2e-5f1bf901c7b3", "Ticks={0} (S:{1})"), Ticks, Seconds);
        }

        // Comparing. Some generic classes needs this functionality

        public int CompareTo(TimeLong other)
        {
            // Ordering, equality and hashing all use Ticks alone.
            return this.Ticks.CompareTo(other.Ticks);
        }

        public bool Equals(TimeLong other)
        {
            return this.Ticks.Equals(other.Ticks);
        }

        public override bool Equals(object obj)
        {
            return ((obj is TimeLong) && Equals((TimeLong)obj));
        }

        public override int GetHashCode()
        {
            return this.Ticks.GetHashCode();
        }

        public static bool operator ==(TimeLong t1, TimeLong t2)
        {
            return t1.CompareTo(t2) == 0;
        }

        public static bool operator !=(TimeLong t1, TimeLong t2)
        {
            return t1.CompareTo(t2) != 0;
        }

        public static bool operator <(TimeLong t1, TimeLong t2)
        {
            return t1.CompareTo(t2) < 0;
        }

        public static bool operator >(TimeLong t1, TimeLong t2)
        {
            return t1.CompareTo(t2) > 0;
        }

        public static bool operator <=(TimeLong t1, TimeLong t2)
        {
            return t1.CompareTo(t2) <= 0;
        }

        public static bool operator >=(TimeLong t1, TimeLong t2)
        {
            return t1.CompareTo(t2) >= 0;
        }
    }
}

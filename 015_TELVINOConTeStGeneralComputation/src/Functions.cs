/*
 * Holds a time span in seconds as a double and supplies a small math helper. TimeSecondDouble
 * converts from hours and from TimeLong without a cast, but needs an explicit cast from a bare
 * double. It adds, subtracts and scales spans, and compares them through their Seconds values.
 * GCMath.Pow guards Math.Pow against non-positive bases.
 */
using System;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.GeneralComputation
{
    public struct TimeSecondDouble : IComparable<TimeSecondDouble>, IEquatable<TimeSecondDouble>
    {
        public double Seconds;
        /// <param name="x">time increment in seconds</param>
        public TimeSecondDouble(double x)
        {
            Seconds = x;
        }
        public TimeSecondDouble(TimeHourDouble hd)
        {
            // Hours become seconds by multiplying by 3600, so 1.5 hours gives 5400 seconds.
            Seconds = 3600.0 * hd.Hours;
        }
        public TimeSecondDouble(TimeLong tl)
        {
            Seconds = tl.Seconds;
        }
        public static explicit operator TimeSecondDouble(double d)
        {
            return new TimeSecondDouble(d);
        }
        public static implicit operator TimeSecondDouble(TimeHourDouble d)
        {
            return new TimeSecondDouble(d);
        }
        public static implicit operator TimeSecondDouble(TimeLong d)
        {
            return new TimeSecondDouble(d);
        }
        public static TimeSecondDouble operator +(TimeSecondDouble t1, TimeSecondDouble t2)
        {
            return new TimeSecondDouble(t1.Seconds + t2.Seconds);
        }
        public static TimeSecondDouble operator -(TimeSecondDouble t1, TimeSecondDouble t2)
        {
            return new TimeSecondDouble(t1.Seconds - t2.Seconds);
        }
        public static TimeSecondDouble operator *(TimeSecondDouble t1, double l)
        {
            return new TimeSecondDouble(t1.Seconds * l);
        }
        /// <summary>
        /// Time increment divided by a factor
        /// </summary>
        public static TimeSecondDouble operator /(TimeSecondDouble t1, double l)
        {
            return new TimeSecondDouble(t1.Seconds / l);
        }
        public override string ToString()
        {
            // The text shows the seconds and the same span in hours (Seconds / 3600). The pattern
            // is passed through Xlator.XI under a fixed key.
            return string.Format(Xlator.XI("7e59bce2-48fe-4fcc-ab9d-8e3414f7f2b7", "Sekunder={0} (H:{1})"), Seconds, Seconds / 3600.0);
        }
        public int CompareTo(TimeSecondDouble other)
        {
            return Seconds.CompareTo(other.Seconds);
        }
        public bool Equals(TimeSecondDouble other)
        {
            return Seconds.Equals(other.Seconds);
        }
        public override bool Equals(object obj)
        {
            return obj is TimeSecondDouble && Equals((TimeSecondDouble)obj);
        }
        public override int GetHashCode()
        {
            return Seconds.GetHashCode();
        }
        /// <summary>
        /// All six comparison operators go through CompareTo, so they agree with sorting. Equals
        /// and GetHashCode both use double equality on Seconds.
        /// </summary>
        public static bool operator ==(TimeSecondDouble t1, TimeSecondDouble t2)
        {
            return t1.CompareTo(t2) == 0;
        }
        public static bool operator !=(TimeSecondDouble t1, TimeSecondDouble t2)
        {
            return t1.CompareTo(t2) != 0;
        }
        public static bool operator <(TimeSecondDouble t1, TimeSecondDouble t2)
        {
            return t1.CompareTo(t2) < 0;
        }
        public static bool operator >(TimeSecondDouble t1, TimeSecondDouble t2)
        {
            return t1.CompareTo(t2) > 0;
        }
        public static bool operator <=(TimeSecondDouble t1, TimeSecondDouble t2)
        {
            return t1.CompareTo(t2) <= 0;
        }
        public static bool operator >=(TimeSecondDouble t1, TimeSecondDouble t2)
        {
            return t1.CompareTo(t2) >= 0;
        }
    }
    public static class GCMath
    {
        public static double Pow(double x, double e)
        {
            // Any base of zero or below returns 0 instead of Math.Pow's result. For example,
            // Pow(-8, 1.0/3) gives 0 rather than NaN, and Pow(0, -1) gives 0 rather than infinity.
            if (x <= 0)
                return 0;

            return Math.Pow(x, e);
        }
    }
}

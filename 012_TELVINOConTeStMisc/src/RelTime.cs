/*
 * Stores a signed span of years, months, days and hours on a fixed scale of 12 months per year, 30
 * days per month and 24 hours per day. Normalize rebuilds the parts from their total, keeping the
 * sign in Negative and the magnitude in whole years, months under 12, whole days under 30 and
 * hours under 24. SetRelative and PostRealizeAction normalize, but SetTo copies the parts as they
 * are. Equals compares stored parts, while CompareTo and IsSameTimepoint compare TotalHours.
 */
using System;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Misc
{
    [CanonicalTarget("91BBC721-BD17-40F0-A269-8890983BE7BC", Scope.Session)]
    public class RelTime : IComparable<RelTime>, IEquatable<RelTime>, IPostRealize
    {
        //+=============================================
        //| State stored with RelTime instances
        //+=============================================
        public bool Negative { get; private set; }
        public double Years { get; private set; }
        public double Months { get; private set; }
        public double Days { get; private set; }
        public double Hours { get; private set; }

        //+=============================================
        //| Automatically called after deserialization
        //+=============================================

        //| Deserialization specific constructor

        protected RelTime(CanonicalTargetAttribute ct) { }

        public void PostRealizeAction()
        {
            Normalize();
        }

        //+=============================================
        //| Constructors
        //+=============================================

        public RelTime()
        {
            Negative = false;
            Years = 0;
            Months = 0;
            Days = 0;
            Hours = 0;
        }

        public RelTime(RelTime rt)
        {
            SetTo(rt);
        }

        /// <summary>
        /// Negative parts are allowed, e.g. (0, 0, -1, 0) gives TotalHours -24, and Normalize turns
        /// it into Negative true and Days 1.
        /// </summary>
        public RelTime(double y, double m, double d, double h, bool neg = false)
        {
            SetRelative(y, m, d, h, neg);
        }

        //+=============================================
        //| Public interface
        //+=============================================

        public void SetRelative(double y, double m, double d, double h, bool neg = false)
        {
            Negative = neg;
            Years = y;
            Months = m;
            Days = d;
            Hours = h;
            Normalize();
        }

        public void SetTo(RelTime rt)
        {
            Negative = rt.Negative;
            Years = rt.Years;
            Months = rt.Months;
            Days = rt.Days;
            Hours = rt.Hours;
        }


        public double TotalHours
        {
            get
            {
                // Example: 1y 2m 3d 4h gives ((12 + 2) × 30 + 3) × 24 + 4 = 10156 hours.
                return (((Years * 12.0 + Months) * 30.0 + Days) * 24.0 + Hours) * (Negative ? -1.0 : 1.0);
            }
        }

        public double TotalDays 
        { 
            get
            {
                return ((Years * 12.0 + Months) * 30.0 + Days + Hours / 24.0) * (Negative ? -1.0 : 1.0);
            }
        }

        public bool IsNegative
        {
            // Tests the signed total rather than the flag, so Negative true with all parts 0 gives
            // -0.0, which is not below 0.
            get { return TotalHours < 0.0; }
        }

        public bool IsSameTimepoint(RelTime other)
        {
            // Compares totals, so values with different parts but the same hour count match here
            // even where Equals says false.
            return this.TotalHours == other.TotalHours;
        }

        public int CompareTo(RelTime other)
        {
            return this.TotalHours.CompareTo(other.TotalHours);
        }

        public bool Equals(RelTime other)
        {
            // Exact part-by-part comparison of doubles. It relies on both values being normalized
            // to agree with IsSameTimepoint.
            if (this.Negative != other.Negative)
                return false;

            if (this.Years != other.Years)
                return false;

            if (this.Months != other.Months)
                return false;

            if (this.Days != other.Days)
                return false;

            if (this.Hours != other.Hours)
                return false;

            return true;
        }

        public override bool Equals(Object obj)
        {
            return (obj is RelTime) ? this.Equals((RelTime)obj) : false;
        }

        public override int GetHashCode()
        {
            // Hashes the same five parts that Equals compares, so equal values hash alike.
            int hash = Negative.GetHashCode();
            hash = hash * 31 + Years.GetHashCode();
            hash = hash * 31 + Months.GetHashCode();
            hash = hash * 31 + Days.GetHashCode();
            hash = hash * 31 + Hours.GetHashCode();
            return hash;
        }

        public override String ToString()
        {
            System.Text.StringBuilder res = new System.Text.StringBuilder();

            if (Negative)
                res.Append("-");

            // Zero parts are left out. Example: 1y 0m 3d 1.5h gives "1y 3d 1.50h " with a trailing
            // space, and all zero gives "0h".
            if (this.Years > 0)
                res.Append(String.Format("{0:F0}", this.Years) + "y ");
            if (this.Months > 0)
                res.Append(String.Format("{0:F0}", this.Months) + "m ");
            if (this.Days > 0)
                res.Append(String.Format("{0:F0}", this.Days) + "d ");
            if (this.Hours > 0)
            {
                // Fractional hours show two decimals, and whole hours show none.
                if (this.Hours != Math.Round(this.Hours))
                    res.Append(String.Format("{0:F2}", this.Hours) + "h ");
                else
                    res.Append(String.Format("{0:F0}", this.Hours) + "h ");
            }
                

            if (res.Length <= 0)
                res.Append("0h");

            return res.ToString();
        }

        /// <summary>
        /// Example: 800 hours gives Days 33 and Hours 8, then Months 1 and Days 3, then Years 0,
        /// i.e. 1m 3d 8h.
        /// </summary>
        public void Normalize()
        {
            double thours = this.TotalHours;

            // The sign goes into the flag, and the floors below work on the magnitude, so every
            // part comes out non-negative.
            Negative = thours < 0;
            
            thours *= (Negative ? -1.0 : 1.0);

            Days = Math.Floor(thours / 24.0);
            Hours = thours - Days * 24.0;

            Months = Math.Floor(Days / 30.0);
            Days -= Months * 30.0;

            Years = Math.Floor(Months / 12.0);
            Months -= Years * 12.0;
        }
    }
}

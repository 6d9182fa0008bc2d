/*
 * Holds one measurement row: a time that is either an absolute DateTime or a relative number, plus
 * several raw values, each with its own use flag. RecalcValues averages the used values into
 * ResultValue, and RecalcTime measures the row's time from an offset into ResultTime and
 * TimeValid. The Valid flags and result strings combine these results. Constructors that build
 * from raw values or from a mapped or shifted copy recompute the average, but none computes
 * ResultTime, so RecalcTime must be called before Valid can be true.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc;

namespace TELVINO.ConTeSt.MtrlCalcBO
{
    [CanonicalTarget("AB1B026D-AFF1-4E75-95E3-B8FE5BF28649", Scope.Concrete)]
    public class DoubleValueRow
    {
        public DateTime RealTime { get;  private set; }
        public double RelativeTime { get;  private set; }
        public string TimeString
        {
            get
            {
                if (HasRealTime)
                    return RealTime.ToString();
                // A relative time is shown as a plain number.
                return RelativeTime.ToString();
            }
        }
        public string TimeStringSecondFraction
        {
            get
            {
                // An absolute time goes through the shared second-fraction formatter; a relative
                // time is shown as a plain number.
                if (HasRealTime)
                    return VarDefDTSecondFraction.FormatDT(RealTime);
                return RelativeTime.ToString();
            }
        }
        /// <summary>
        /// When true, RealTime is the row's time. When false, RelativeTime is, and RealTime only
        /// keeps whatever it was last given.
        /// </summary>
        public bool HasRealTime { get; private set; }
        public bool UsedTime { get; set; }
        /// <summary>
        /// Set only by RecalcTime: hours after a DateTime offset, or the plain difference from a
        /// double offset.
        /// </summary>
        public double ResultTime { get; private set; }
        public bool TimeValid { get; private set; }

        public double[] RawValues { get; private set; }
        public bool[] UsedValues { get; private set; }
        public double ResultValue { get; private set; }
        public bool ResultValid { get; private set; }

        public string ResultTimeString { get { if (UsedTime) return ResultTime.ToString(); return ""; } }
        /// <summary>
        /// This is empty when the row is unused or has no used values, so a stale ResultValue is
        /// never shown.
        /// </summary>
        public string ResultValueString { get { if (UsedTime && ResultValid) return ResultValue.ToString(); return ""; } }
        public bool Valid { get { return UsedTime && ResultValid && TimeValid; } }
        /// <summary>
        /// This is the same check as Valid but ignores TimeValid, for callers that need no time
        /// offset.
        /// </summary>
        public bool ValidNoOffset { get { return UsedTime && ResultValid; } }

        /// <summary>
        /// Leaves every property at its default, so both arrays stay null and nothing is computed.
        /// </summary>
        protected DoubleValueRow(CanonicalTargetAttribute ct)
        { }

        /// <summary>
        /// The values are zeros and all are used, so ResultValue starts at 0 and ResultValid at
        /// true.
        /// </summary>
        public DoubleValueRow(int vcount = 3)
        {
            RealTime = DateTime.Now;
            RelativeTime = 0.0;
            HasRealTime = true;
            UsedTime = true;
            RawValues = new double[vcount];
            UsedValues = new bool[vcount];
            for (int i = 0; i < vcount; i++)
            {
                RawValues[i] = 0.0;
                UsedValues[i] = true;
            }
            RecalcValues();
        }

        public DoubleValueRow(DateTime time, double[] values)
        {
            RealTime = time;
            HasRealTime = true;
            RelativeTime = 0.0;
            UsedTime = true;
            RawValues = new double[values.Count()];
            UsedValues = new bool[values.Count()];
            for (int i = 0; i < values.Count(); i++)
            {
                RawValues[i] = values[i];
                UsedValues[i] = true;
            }
            RecalcValues();
        }

        /// <summary>
        /// used must have at least as many entries as values, or the copy loop throws.
        /// </summary>
        public DoubleValueRow(DateTime time, double[] values, bool[] used)
        {
            RealTime = time;
            HasRealTime = true;
            RelativeTime = 0.0;
            UsedTime = true;
            RawValues = new double[values.Count()];
            UsedValues = new bool[values.Count()];
            for (int i = 0; i < values.Count(); i++)
            {
                RawValues[i] = values[i];
                UsedValues[i] = used[i];
            }
            RecalcValues();
        }

        /// <summary>
        /// Copies both results as they are, without recomputing them; the arrays are cloned so the
        /// copy's flags can change independently.
        /// </summary>
        public DoubleValueRow(DoubleValueRow r)
        {
            RealTime = r.RealTime;
            RelativeTime = r.RelativeTime;
            HasRealTime = r.HasRealTime;
            UsedTime = r.UsedTime;
            ResultTime = r.ResultTime;
            TimeValid = r.TimeValid;
            RawValues = (double[])r.RawValues.Clone();
            UsedValues = (bool[])r.UsedValues.Clone();
            ResultValue = r.ResultValue;
            ResultValid = r.ResultValid;
        }

        /// <summary>
        /// Each raw value goes through the LinearMap at the same index, so lm needs at least as
        /// many entries as RawValues. The time results are copied and only the average is
        /// recomputed.
        /// </summary>
        public DoubleValueRow(DoubleValueRow r, List<LinearMap> lm)
        {
            RealTime = r.RealTime;
            RelativeTime = r.RelativeTime;
            HasRealTime = r.HasRealTime;
            UsedTime = r.UsedTime;
            ResultTime = r.ResultTime;
            TimeValid = r.TimeValid;
            RawValues = new double[r.RawValues.Count()];
            for (int i = 0; i < r.RawValues.Count(); i++)
            {
                RawValues[i] = lm[i].Map(r.RawValues[i]);
            }
            UsedValues = (bool[])r.UsedValues.Clone();
            RecalcValues();
        }

        /// <summary>
        /// Shifts each raw value by f1[i] times f2, for example 10 + 0.5 * 4 = 12. f1 must be at
        /// least as long as RawValues.
        /// </summary>
        public DoubleValueRow(DoubleValueRow r, List<double> f1, double f2)
        {
            RealTime = r.RealTime;
            RelativeTime = r.RelativeTime;
            HasRealTime = r.HasRealTime;
            UsedTime = r.UsedTime;
            ResultTime = r.ResultTime;
            TimeValid = r.TimeValid;
            RawValues = new double[r.RawValues.Count()];
            for (int i = 0; i < r.RawValues.Count(); i++)
            {
                RawValues[i] = r.RawValues[i] + f1[i] * f2;
            }
            UsedValues = (bool[])r.UsedValues.Clone();
            RecalcValues();
        }

        /// <summary>
        /// A relative-time row keeps DateTime.Now in RealTime, but HasRealTime is false, so only
        /// RelativeTime counts.
        /// </summary>
        public DoubleValueRow(double time, double[] values) 
        {
            RealTime = DateTime.Now;
            HasRealTime = false;
            RelativeTime = time;
            UsedTime = true;
            RawValues = new double[values.Count()];
            UsedValues = new bool[values.Count()];
            for (int i = 0; i < values.Count(); i++) 
            {
                RawValues[i] = values[i];
                UsedValues[i] = true;
            }
            RecalcValues();
        }

        /// <summary>
        /// Only an absolute-time row can be measured from a DateTime offset. For example, RealTime
        /// 12:30 with offset 10:00 gives 2.5 hours. An offset after the row's time, or a
        /// relative-time row, leaves ResultTime unchanged and marks it invalid.
        /// </summary>
        public void RecalcTime(DateTime offset)
        {
            if (HasRealTime)
            {
                if (offset <= RealTime)
                {
                    TimeSpan t = RealTime - offset;
                    ResultTime = t.TotalHours;
                    TimeValid = true;
                }
                else
                {
                    TimeValid = false;
                }
            }
            else
            {
                TimeValid = false;
            }
        }

        /// <summary>
        /// This mirrors the DateTime overload for relative-time rows. For example, RelativeTime 7
        /// with offset 2 gives 5, and an equal offset gives 0, which is still valid.
        /// </summary>
        public void RecalcTime(double offset)
        {
            if (!HasRealTime)
            {
                if (offset <= RelativeTime)
                {
                    ResultTime = RelativeTime - offset;
                    TimeValid = true;
                }
                else
                {
                    TimeValid = false;
                }
            }
            else
            {
                TimeValid = false;
            }
        }

        public void RecalcValues()
        {
            // This averages only the flagged values. For example, raw {2, 4, 9} with flags {true,
            // true, false} gives 3.
            double sum = 0.0;
            int count = 0;
            for (int i = 0; i < RawValues.Count(); i++) 
            {
                if (UsedValues[i]) 
                {
                    sum += RawValues[i];
                    count++;
                }
            }
            ResultValid = count > 0;
            // With no used values, ResultValue keeps its previous number and only ResultValid
            // shows that it no longer applies.
            if (count > 0)
                ResultValue = sum / count;
        }

        /// <summary>
        /// ResultTime and TimeValid stay as they were until RecalcTime is called again.
        /// </summary>
        public void SetTime(DateTime dt) 
        {
            RealTime = dt;
            HasRealTime = true;
        }

        public void SetTime(double d) 
        {
            RelativeTime = d;
            HasRealTime = false;
        }
    }
}

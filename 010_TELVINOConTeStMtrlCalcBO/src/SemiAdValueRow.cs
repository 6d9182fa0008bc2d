/*
 * Holds one measurement row: a timestamp, which is either a real DateTime or a relative number,
 * plus parallel arrays of concrete and air readings, each reading with its own use flag.
 * RecalcValues averages the used readings of each array into ResultConcrete and ResultAir.
 * RecalcTime turns the stored time into ResultTime, measured from an offset. Valid needs UsedTime,
 * at least one used reading in each array, and a RecalcTime call that accepted the time. The value
 * constructors run RecalcValues but never RecalcTime, so TimeValid starts false; only the copy
 * constructor carries TimeValid over.
 */
using System;
using System.Linq;
// canonical
using TELVINO.ConTeSt.Serialization;
using BO = TELVINO.ConTeSt.MtrlCalcBO;

namespace TELVINO.ConTeSt.MtrlCalcBO
{
    [CanonicalTarget("DE5E24FB-3ABC-4F39-929E-311EF660AC74", Scope.All)]
    public class SemiAdValueRow
    {
        public DateTime RealTime { get; private set; }
        public double RelativeTime { get; private set; }
        /// <summary>
        /// Shows RealTime when the row holds a real timestamp, otherwise the relative number, both
        /// formatted with the current culture.
        /// </summary>
        public string TimeString
        {
            get
            {
                if (HasRealTime)
                    return RealTime.ToString();
                else
                    return RelativeTime.ToString();
            }
        }
        public bool HasRealTime { get; private set; }
        /// <summary>
        /// Only property with a public setter, so callers can toggle whether the row takes part;
        /// the Result*String getters and Valid all check it.
        /// </summary>
        public bool UsedTime { get; set; }
        /// <summary>
        /// Hours since the offset for real-time rows, or the plain difference for relative rows; it
        /// keeps its old value when RecalcTime rejects the time.
        /// </summary>
        public double ResultTime { get; private set; }
        public bool TimeValid { get; private set; }

        public double[] RawConcrete { get; private set; }
        public bool[] UsedConcrete { get; private set; }
        public double ResultConcrete { get; private set; }
        public double[] RawAir { get; private set; }
        public bool[] UsedAir { get; private set; }
        public double ResultAir { get; private set; }
        public bool ResultValid { get; private set; }
        /// <summary>
        /// Empty string, not a number, when the row is switched off, so display grids show a blank
        /// cell.
        /// </summary>
        public string ResultTimeString { get { if (UsedTime) return ResultTime.ToString(); return ""; } }
        /// <summary>
        /// Blank when no reading of either array is used, because ResultConcrete then keeps
        /// whatever value it held before.
        /// </summary>
        public string ResultConcreteString { get { if (UsedTime && ResultValid) return ResultConcrete.ToString(); return ""; } }
        public string ResultAirString { get { if (UsedTime && ResultValid) return ResultAir.ToString(); return ""; } }

        public bool Valid { get { return UsedTime && ResultValid && TimeValid; } }

        /// <summary>
        /// Sets nothing, so both arrays stay null and every flag is false.
        /// </summary>
        protected SemiAdValueRow(CanonicalTargetAttribute ct)
        {
        }
        /// <summary>
        /// Builds vcount zero readings per array, all marked used, stamped with the current clock.
        /// With vcount 0 both averages have no input and ResultValid ends false.
        /// </summary>
        public SemiAdValueRow(int vcount = 1)
        {
            RealTime = DateTime.Now;
            RelativeTime = 0;
            HasRealTime = true;
            UsedTime = true;
            RawConcrete = new double[vcount];
            UsedConcrete = new bool[vcount];
            // Arrays from new are already zeroed; the loop matters for setting every use flag to
            // true.
            for (int i = 0; i < vcount; i++)
            {
                RawConcrete[i] = 0;
                UsedConcrete[i] = true;
            }
            RawAir = new double[vcount];
            UsedAir = new bool[vcount];
            for (int i = 0; i < vcount; i++)
            {
                RawAir[i] = 0;
                UsedAir[i] = true;
            }
            RecalcValues();
        }
        /// <summary>
        /// Copies the given readings into fresh arrays, so later changes to the caller's arrays do
        /// not reach this row. Concrete and air may differ in length.
        /// </summary>
        public SemiAdValueRow(DateTime time, double[] concrete, double[] air)
        {
            RealTime = time;
            HasRealTime = true;
            RelativeTime = 0.0;
            UsedTime = true;
            RawConcrete = new double[concrete.Count()];
            UsedConcrete = new bool[concrete.Count()];
            for (int i = 0; i < concrete.Count(); i++)
            {
                RawConcrete[i] = concrete[i];
                UsedConcrete[i] = true;
            }
            RawAir = new double[air.Count()];
            UsedAir = new bool[air.Count()];
            for (int i = 0; i < air.Count(); i++)
            {
                RawAir[i] = air[i];
                UsedAir[i] = true;
            }
            RecalcValues();
        }
        /// <summary>
        /// Relative-time variant: RealTime is only filled with the current clock so it is never
        /// default, while HasRealTime false makes TimeString and RecalcTime use RelativeTime.
        /// </summary>
        public SemiAdValueRow(double time, double[] concrete, double[] air)
        {
            RealTime = DateTime.Now;
            HasRealTime = false;
            RelativeTime = time;
            UsedTime = true;
            RawConcrete = new double[concrete.Count()];
            UsedConcrete = new bool[concrete.Count()];
            for (int i = 0; i < concrete.Count(); i++)
            {
                RawConcrete[i] = concrete[i];
                UsedConcrete[i] = true;
            }
            RawAir = new double[air.Count()];
            UsedAir = new bool[air.Count()];
            for (int i = 0; i < air.Count(); i++)
            {
                RawAir[i] = air[i];
                UsedAir[i] = true;
            }
            RecalcValues();
        }
        /// <summary>
        /// Time and use flag come from con only; the air row's time is ignored. ResultTime and
        /// TimeValid are not taken from either source, so RecalcTime must run before Valid can be
        /// true.
        /// </summary>
        public SemiAdValueRow(BO.DoubleValueRow con, BO.DoubleValueRow air)
        {
            RealTime = con.RealTime;
            HasRealTime = con.HasRealTime;
            RelativeTime = con.RelativeTime;
            UsedTime = con.UsedTime;
            // Clone gives this row its own arrays, so toggling a use flag here does not change the
            // source DoubleValueRow.
            RawConcrete = (double[])con.RawValues.Clone();
            UsedConcrete = (bool[])con.UsedValues.Clone();
            RawAir = (double[])air.RawValues.Clone();
            UsedAir = (bool[])air.UsedValues.Clone();
            RecalcValues();
        }
        /// <summary>
        /// Copies the computed results as they stand instead of recomputing, so the copy matches
        /// the source even if its flags changed since the last RecalcValues.
        /// </summary>
        public SemiAdValueRow(SemiAdValueRow r)
        {
            RealTime = r.RealTime;
            HasRealTime = r.HasRealTime;
            RelativeTime = r.RelativeTime;
            UsedTime = r.UsedTime;
            RawConcrete = (double[])r.RawConcrete.Clone();
            UsedConcrete = (bool[])r.UsedConcrete.Clone();
            RawAir = (double[])r.RawAir.Clone();
            UsedAir = (bool[])r.UsedAir.Clone();
            ResultTime = r.ResultTime;
            TimeValid = r.TimeValid;
            ResultConcrete = r.ResultConcrete;
            ResultAir = r.ResultAir;
            ResultValid = r.ResultValid;
        }
        /// <summary>
        /// Only real-time rows accept a DateTime offset. Example: offset 08:00, RealTime 10:30
        /// gives ResultTime 2.5 and TimeValid true. A time before the offset, or a relative row,
        /// sets TimeValid false and leaves ResultTime unchanged.
        /// </summary>
        public void RecalcTime(DateTime offset)
        {
            if (HasRealTime)
            {
                if (offset <= RealTime)
                {
                    TimeSpan ts = RealTime - offset;
                    ResultTime = ts.TotalHours;
                    TimeValid = true;
                }
                else
                    TimeValid = false;
            }
            else
                TimeValid = false;
        }
        /// <summary>
        /// Relative counterpart. Example: offset 1.0, RelativeTime 4.5 gives ResultTime 3.5. An
        /// offset after the row's time, or a real-time row, marks the time invalid.
        /// </summary>
        public void RecalcTime(double offset)
        {
            if (!HasRealTime)
            {
                if (offset <= RelativeTime)
                {
                    ResultTime = (RelativeTime - offset);
                    TimeValid = true;
                }
                else
                    TimeValid = false;
            }
            else
                TimeValid = false;
        }
        /// <summary>
        /// Averages only the readings whose flag is set. Example: RawConcrete {2, 4, 9} with flags
        /// {true, true, false} gives (2+4)/2 = 3.
        /// </summary>
        public void RecalcValues()
        {
            double csum = 0.0;
            int ccount = 0;
            for (int i = 0; i < RawConcrete.Count(); i++)
            {
                if (UsedConcrete[i])
                {
                    csum += RawConcrete[i];
                    ccount++;
                }
            }
            // With no used reading the average is skipped rather than dividing by zero, and
            // ResultValid below records that.
            if (ccount > 0)
                ResultConcrete = csum / ccount;
            double asum = 0.0;
            int acount = 0;
            for (int i = 0; i < RawAir.Count(); i++)
            {
                if (UsedAir[i])
                {
                    asum += RawAir[i];
                    acount++;
                }
            }
            if (acount > 0)
                ResultAir = asum / acount;
            ResultValid = (ccount > 0 && acount > 0);
        }
        /// <summary>
        /// Changes only the stored time and its kind; ResultTime and TimeValid stay stale until
        /// RecalcTime is called again.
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

/*
 * Keeps the temperature rows of a water bath plus two single-value rows, Offset1 and Offset2, that
 * can be placed before the first measurement. RecalcOffsetChange picks the zero time: Offset1's
 * time if it is used, otherwise the first row that uses time. From that zero it recomputes every
 * row's time, and for real-time logs it also recomputes the strength list's times. The ResetOffset
 * methods place the offset rows, and UpdateUsedList must follow to refresh the points that
 * WaterBath walks.
 */
using System;
using System.Collections.Generic;
// canonical
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc;

namespace TELVINO.ConTeSt.MtrlCalcBO
{
    [CanonicalTarget("F86E99AD-92DE-42BD-9DF1-5924F6CD52A3", Scope.All)]
    public class WaterBathTemp : IFuncDoubleOfDouble
    {
        public List<DoubleValueRow> RawList { get; private set; }
        public bool HasRealTime { get; private set; }
        public DoubleValueRow Offset1 { get; private set; }
        public DoubleValueRow Offset2 { get; private set; }
        public List<DoubleValueRow> UsedList { get; private set; }

        public int Count { get { return UsedList.Count; } }
        /// <summary>
        /// Index 0 is Offset1 whenever it is valid, so the te walk in WaterBath starts from the
        /// offset rows.
        /// </summary>
        public IPointDoubleofDouble this[int i] { get { return new PointDofD(UsedList[i].ResultTime, UsedList[i].ResultValue); } }

        public LinearFuncOfDouble GetUsedAsFunc()
        {
            LinearFuncOfDouble res = new LinearFuncOfDouble(true);
            foreach (DoubleValueRow r in UsedList)
                res.Append(r.ResultTime, r.ResultValue);
            res.Sort();
            return res;
        }
        protected WaterBathTemp(CanonicalTargetAttribute ct)
        {
        }
        public WaterBathTemp()
        {
            HasRealTime = true;
            RawList = new List<DoubleValueRow>();
            Offset1 = new DoubleValueRow(1);
            Offset2 = new DoubleValueRow(1);
            UsedList = new List<DoubleValueRow>();
        }
        /// <summary>
        /// UsedList is rebuilt from new row objects rather than from the copied RawList, so in the
        /// copy its entries are separate from RawList, Offset1 and Offset2 until UpdateUsedList
        /// runs.
        /// </summary>
        public WaterBathTemp(WaterBathTemp w)
        {
            HasRealTime = w.HasRealTime;
            RawList = new List<DoubleValueRow>();
            foreach (DoubleValueRow r in w.RawList)
                RawList.Add(new DoubleValueRow(r));
            Offset1 = new DoubleValueRow(w.Offset1);
            Offset2 = new DoubleValueRow(w.Offset2);
            UsedList = new List<DoubleValueRow>();
            foreach (DoubleValueRow r in w.UsedList)
                UsedList.Add(new DoubleValueRow(r));
        }

        /// <summary>
        /// Flips one row's use flag. With Offset1 in use it returns false. Otherwise it returns
        /// true when no row uses time, or when the first row that uses time is at or after r.
        /// Example: with row 0 off and row 1 on, r 2 gives false and r 1 gives true.
        /// </summary>
        public bool ToggleUsedTime(int r)
        {
            // if time offset not used, returns whether this row is at or before the first row using time
            RawList[r].UsedTime = !RawList[r].UsedTime;
            if (Offset1.UsedTime)
                return false;
            for (int i = 0; i < RawList.Count; i++)
            {
                if (RawList[i].UsedTime)
                {
                    if (i >= r)
                        return true;
                    return false;
                }
            }
            return true;
        }
        public void RecalcOffsetChange(WaterBathFcc fcc)
        {
            if (HasRealTime)
            {
                DateTime first = DateTime.Now;
                // Offset1 is measured from its own time, so it gets ResultTime 0 and Offset2 gets
                // its distance from Offset1.
                if (Offset1.UsedTime)
                {
                    first = Offset1.RealTime;
                    Offset1.RecalcTime(first);
                    Offset2.RecalcTime(first);
                }
                else
                {
                    bool found = false;
                    foreach (DoubleValueRow r in RawList)
                    {
                        if (r.UsedTime)
                        {
                            first = r.RealTime;
                            found = true;
                            break;
                        }
                    }
                    // When no row uses time nothing is recomputed, and the strength list is not
                    // updated either.
                    if (!found)
                        return;
                }
                foreach (DoubleValueRow r in RawList)
                    r.RecalcTime(first);
                // fcc may be null when only the temperature rows need new times.
                if (fcc != null)
                    fcc.RecalcOffsetChange(first);
            }
            else
            {
                double first = 0.0;
                if (Offset1.UsedTime)
                {
                    first = Offset1.RelativeTime;
                    Offset1.RecalcTime(first);
                    Offset2.RecalcTime(first);
                }
                else
                {
                    bool found = false;
                    foreach (DoubleValueRow r in RawList)
                    {
                        if (r.UsedTime)
                        {
                            first = r.RelativeTime;
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                        return;
                }
                foreach (DoubleValueRow r in RawList)
                    r.RecalcTime(first);
            }
        }
        /// <summary>
        /// Offset rows go in first, then valid raw rows in list order, so the used points stay
        /// ordered only if the offsets come before the first raw row.
        /// </summary>
        public void UpdateUsedList()
        {
            UsedList.Clear();
            if (Offset1.Valid)
                UsedList.Add(Offset1);
            if (Offset2.Valid)
                UsedList.Add(Offset2);
            foreach (DoubleValueRow r in RawList)
            {
                if (r.Valid)
                    UsedList.Add(r);
            }
        }
        /// <summary>
        /// Places Offset1 one hour before the first raw row, or 1.0 unit before it for relative
        /// logs, with that row's value. Example: first row at 10:00 reading 22 gives Offset1 at
        /// 09:00 reading 22. The first row is used whether or not it is marked as used. Times and
        /// UsedList are not refreshed here. Turning Offset1 off also turns Offset2 off.
        /// </summary>
        public void ResetOffset1(bool used)
        {
            if (used)
            {
                if (RawList.Count <= 0)
                {
                    Offset1.UsedTime = false;
                    Offset2.UsedTime = false;
                    return;
                }
                if (HasRealTime)
                {
                    DateTime first = RawList[0].RealTime;
                    first -= TimeSpan.FromHours(1);
                    Offset1.SetTime(first);
                    Offset1.UsedTime = true;
                }
                else
                {
                    double first = RawList[0].RelativeTime;
                    first -= 1.0;
                    Offset1.SetTime(first);
                    Offset1.UsedTime = true;
                }
                Offset1.RawValues[0] = RawList[0].ResultValue;
                Offset1.RecalcValues();
            }
            else
            {
                Offset1.UsedTime = false;
                Offset2.UsedTime = false;
            }
        }
        /// <summary>
        /// Puts Offset2 halfway between Offset1 and the first raw row. Example: 09:00 and 10:00
        /// give 09:30, and relative 4.0 and 5.0 give 4.5. It needs Offset1 in use, so ResetOffset1
        /// must run first.
        /// </summary>
        public void ResetOffset2(bool used)
        {
            if (used)
            {
                if ((RawList.Count <= 0) || (!Offset1.UsedTime))
                {
                    Offset2.UsedTime = false;
                    return;
                }
                if (HasRealTime)
                {
                    TimeSpan ts = RawList[0].RealTime - Offset1.RealTime;
                    DateTime first = Offset1.RealTime + TimeSpan.FromHours(ts.TotalHours / 2.0);
                    Offset2.SetTime(first);
                    Offset2.UsedTime = true;
                }
                else
                {
                    double first = RawList[0].RelativeTime - Offset1.RelativeTime;
                    first /= 2.0;
                    first += Offset1.RelativeTime;
                    Offset2.SetTime(first);
                    Offset2.UsedTime = true;
                }
                // Offset2 takes the first raw row's value, the same as Offset1, which gives a flat
                // start before the first measurement.
                Offset2.RawValues[0] = RawList[0].ResultValue;
                Offset2.RecalcValues();
            }
            else
                Offset2.UsedTime = false;
        }
        /// <summary>
        /// Takes the given list itself, turns both offset rows off, takes the time kind from the
        /// first row, and recomputes times for this log and for fcc. An empty list skips the
        /// recalculation and only clears the used points.
        /// </summary>
        public void SetNewRawList(List<DoubleValueRow> nrl, WaterBathFcc fcc)
        {
            RawList = nrl;
            if (nrl.Count <= 0)
            {
                HasRealTime = true;
                ResetOffset1(false);
            }
            else
            {
                HasRealTime = nrl[0].HasRealTime;
                ResetOffset1(false);
                RecalcOffsetChange(fcc);
            }
            UpdateUsedList();
        }
    }
}

/*
 * Keeps rows of timed raw readings and turns them into one value-over-time function. Each raw row
 * is mapped channel by channel through MapList into RawMappedList. The mapped rows flagged as used
 * in time and with a valid result form UsedList, and the indexers, interpolation, integration and
 * averaging all read from it. UsedList is rebuilt only by UpdateMapping, SetNewRawList or
 * UpdateUsedList, so one of these must run after the raw data, the maps or the time flags change.
 * Row times are re-based through RecalcTime on the first row whose time is used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.MtrlCalcBO
{
    [CanonicalTarget("DD5C8E81-506A-4FB9-97C2-D81EA0F5D4D4", Scope.Global)]

    public class FuncOfDoubleValueRowMap : IFuncDoubleOfDouble
    {
        #region Properties

        /// <summary>
        /// Unmapped input rows; SetNewRawList replaces the list object itself rather than copying
        /// the rows.
        /// </summary>
        public List<DoubleValueRow> RawList { get; private set; }
        /// <summary>
        /// One map per raw value channel; SetNewRawList sizes it to the channel count of the first
        /// new row.
        /// </summary>
        public List<LinearMap> MapList { get; private set; }
        /// <summary>
        /// Rebuilt from RawList by UpdateMapping; ToggleUsedTime edits the UsedTime flags of these
        /// rows.
        /// </summary>
        public List<DoubleValueRow> RawMappedList { get; private set; }
        /// <summary>
        /// Holds the same row objects as RawMappedList, in RawMappedList order; the DateTime
        /// indexer and Integrate treat this order as ascending RealTime.
        /// </summary>
        public List<DoubleValueRow> UsedList { get; private set; }

        #endregion

        #region Public Methods

        public int Count { get { return UsedList.Count; } }
        /// <summary>
        /// Returns a new point built from the row's ResultTime and ResultValue, so changing the
        /// point leaves the row untouched.
        /// </summary>
        public IPointDoubleofDouble this[int i] { get { return new PointDofD(UsedList[i].ResultTime, UsedList[i].ResultValue); } }

        /// <summary>
        /// Appends in UsedList order and sorts afterwards, so the result does not depend on the
        /// rows already being ordered by ResultTime.
        /// </summary>
        public virtual LinearFuncOfDouble GetUsedAsFunc()
        {
            LinearFuncOfDouble res = new LinearFuncOfDouble();
            foreach (DoubleValueRow d in UsedList)
                res.Append(d.ResultTime, d.ResultValue);
            res.Sort();
            return res;
        }

        /// <summary>
        /// Takes only rows whose time and channel i are both used, with x in hours from offset, so
        /// a row 90 minutes after offset gives x = 1.5; the y value is RawValues[i] of the mapped
        /// row.
        /// </summary>
        public virtual LinearFuncOfDouble GetRawMappedAsFunc(int i, DateTime offset)
        {
            LinearFuncOfDouble res = new LinearFuncOfDouble();
            foreach (DoubleValueRow d in RawMappedList)
                if (d.UsedValues[i] && d.UsedTime)
                    res.Append((d.RealTime - offset).TotalHours, d.RawValues[i]);
            res.Sort();
            return res;
        }

        public virtual LinearFuncOfDateTime GetUsedAsFuncOfDateTime()
        {
            LinearFuncOfDateTime res = new LinearFuncOfDateTime();
            foreach (DoubleValueRow d in UsedList)
                res.Append(d.RealTime, d.ResultValue);
            res.Sort();
            return res;
        }

        #endregion

        #region Constructors, Destructors

        /// <summary>
        /// Leaves every list null, so whoever uses this constructor must set the lists before any
        /// other member is called.
        /// </summary>
        protected FuncOfDoubleValueRowMap(CanonicalTargetAttribute ct) { }

        public FuncOfDoubleValueRowMap()
        {
            MapList = new List<LinearMap>();
            RawList = new List<DoubleValueRow>();
            RawMappedList = new List<DoubleValueRow>();
            UsedList = new List<DoubleValueRow>();
        }

        /// <summary>
        /// Deep copy: every row and map is cloned one by one, so in the copy UsedList holds
        /// different objects from RawMappedList until UpdateUsedList runs again.
        /// </summary>
        public FuncOfDoubleValueRowMap(FuncOfDoubleValueRowMap f)
        {
            RawList = new List<DoubleValueRow>();
            foreach (DoubleValueRow dvr in f.RawList)
                RawList.Add(new DoubleValueRow(dvr));

            MapList = new List<LinearMap>();
            foreach (LinearMap lm in f.MapList)
                MapList.Add(new LinearMap(lm));

            RawMappedList = new List<DoubleValueRow>();
            foreach (DoubleValueRow dvr in f.RawMappedList)
                RawMappedList.Add(new DoubleValueRow(dvr));

            UsedList = new List<DoubleValueRow>();
            foreach (DoubleValueRow dvr in f.UsedList)
                UsedList.Add(new DoubleValueRow(dvr));
        }

        /// <summary>
        /// Flips row r, then returns true when the first row still in use is r or a later row, or
        /// when no row is used. For example, with row 0 used, toggling row 2 returns false, while
        /// toggling row 0 off returns true. UsedList is not rebuilt here; the caller must call
        /// UpdateUsedList.
        /// </summary>
        public bool ToggleUsedTime(int r)
        {
            RawMappedList[r].UsedTime = !RawMappedList[r].UsedTime;
            for (int i = 0; i < RawMappedList.Count; i++)
                if (RawMappedList[i].UsedTime)
                    return i >= r;
            return true;
        }

        public void UpdateMapping()
        {
            RawMappedList.Clear();
            // Each mapped row is built from a raw row and all current maps, so any earlier edits
            // to the mapped rows are discarded.
            RawList.ForEach(x => RawMappedList.Add(new DoubleValueRow(x, MapList)));
            UpdateUsedList();
        }

        /// <summary>
        /// The first row with UsedTime is the time reference, even when its result is invalid. If
        /// there is no such row, UsedList stays empty and no times are recalculated. Otherwise
        /// every mapped row, used or not, is re-based on the reference time.
        /// </summary>
        public virtual void UpdateUsedList()
        {
            UsedList.Clear();
            DoubleValueRow refrow = RawMappedList.FirstOrDefault(x => x.UsedTime);
            if (refrow == null)
                return;
            foreach (DoubleValueRow dvr in RawMappedList)
            {
                if (dvr.UsedTime && dvr.ResultValid)
                    UsedList.Add(dvr);
                dvr.RecalcTime(refrow.RealTime);
            }
        }

        /// <summary>
        /// Needs at least one row in nrl. MapList keeps its existing maps for the surviving
        /// channels, drops extra maps from the end and appends identity maps as needed; for
        /// example, 3 maps and 5 channels gives two appended maps with factor 1 and offset 0.
        /// </summary>
        public virtual void SetNewRawList(List<DoubleValueRow> nrl)
        {
            while (MapList.Count() > nrl[0].RawValues.Count())
                MapList.RemoveAt(MapList.Count() - 1);
            while (MapList.Count() < nrl[0].RawValues.Count())
                MapList.Add(new LinearMap());
            RawList = nrl;
            UpdateMapping();
        }

        /// <summary>
        /// Interpolates linearly by RealTime. It returns 0 for an empty list and clamps to the
        /// first or last value outside the covered range. Example: 10 at 12:00 and 20 at 14:00 give
        /// 20·0.25 + 10·0.75 = 12.5 at 12:30.
        /// </summary>
        public double this[DateTime x]
        {
            get
            {
                if (UsedList.Count == 0)
                    return 0.0;
                if (x <= UsedList[0].RealTime)
                    return UsedList[0].ResultValue;
                for (int i = 0; i < (UsedList.Count - 1); ++i)
                {
                    if ((UsedList[i].RealTime <= x) && (x <= UsedList[i + 1].RealTime))
                        return UsedList[i + 1].ResultValue * (x - UsedList[i].RealTime).TotalSeconds / (UsedList[i + 1].RealTime - UsedList[i].RealTime).TotalSeconds
                         + UsedList[i].ResultValue * (UsedList[i + 1].RealTime - x).TotalSeconds / (UsedList[i + 1].RealTime - UsedList[i].RealTime).TotalSeconds;
                }
                return UsedList[UsedList.Count - 1].ResultValue;
            }
        }

        /// <summary>
        /// Applies the trapezoid rule in value·seconds over nodes at the two interpolated ends plus
        /// every used row strictly between them; the SortedDictionary keeps the nodes in time
        /// order. A constant 5 over one hour gives 18000. An empty or reversed interval gives 0.
        /// </summary>
        public double Integrate(DateTime t0, DateTime t1)
        {
            if (t0 >= t1)
                return 0.0;
            SortedDictionary<DateTime, double> lp = new SortedDictionary<DateTime, double>();
            lp[t0] = this[t0];
            foreach (DoubleValueRow dvr in UsedList)
                if ((t0 < dvr.RealTime) && (dvr.RealTime < t1))
                    lp[dvr.RealTime] = dvr.ResultValue;
            lp[t1] = this[t1];
            double res = 0.0;
            for (int i = 0; i < lp.Count - 1; ++i)
                res += (lp.ElementAt(i).Value + lp.ElementAt(i + 1).Value) * ((lp.ElementAt(i + 1).Key - lp.ElementAt(i).Key).TotalSeconds) / 2.0;
            return res;
        }

        /// <summary>
        /// Divides the integral by the interval length in seconds; for an empty or reversed
        /// interval it returns the value at t0 instead of dividing by zero.
        /// </summary>
        public double Average(DateTime t0, DateTime t1)
        {
            if (t0 >= t1)
                return this[t0];
            return Integrate(t0, t1) / (t1 - t0).TotalSeconds;
        }

        /// <summary>
        /// Re-bases only the used rows, on the first used row's time; unused mapped rows keep their
        /// old times, unlike in UpdateUsedList.
        /// </summary>
        public void SetStdTimeOffset()
        {
            if (UsedList.Count() < 1)
                return;
            DateTime offset = UsedList[0].RealTime;
            UsedList.ForEach(x => x.RecalcTime(offset));
        }

        /// <summary>
        /// Same re-basing as SetStdTimeOffset, but with an offset chosen by the caller and with no
        /// check for an empty list.
        /// </summary>
        public void SetTimeOffset(DateTime offset)
        {
            UsedList.ForEach(x => x.RecalcTime(offset));
        }

        #endregion
    }
}

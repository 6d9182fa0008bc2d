/*
 * Keeps the strength rows of a water bath and the subset of them that are valid, and exposes the
 * valid ones as points of (ResultTime, ResultValue). Real-time lists get their zero time from
 * WaterBathTemp, which calls RecalcOffsetChange(DateTime). Relative lists use the Offset property.
 * UpdateUsedList must run after any time recalculation so the used subset matches.
 */
using System;
using System.Collections.Generic;
// canonical
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc;

namespace TELVINO.ConTeSt.MtrlCalcBO
{
    [CanonicalTarget("67BE0681-A065-44EA-B666-21785BAF1839", Scope.All)]
    public class WaterBathFcc : IFuncDoubleOfDouble
    {
        public List<DoubleValueRow> RawList { get; private set; }
        public bool HasRealTime { get; private set; }
        public double Offset { get; set; }
        public List<DoubleValueRow> UsedList { get; private set; }

        public int Count { get { return UsedList.Count; } }
        /// <summary>
        /// Builds a fresh point on each access from UsedList, so indexes count only valid rows.
        /// </summary>
        public IPointDoubleofDouble this[int i] { get { return new PointDofD(UsedList[i].ResultTime, UsedList[i].ResultValue); } }

        /// <summary>
        /// With onlypositivetime, rows at time zero or earlier are left out, as well as negative
        /// ones.
        /// </summary>
        public LinearFuncOfDouble GetUsedAsFunc(bool onlypositivetime = false)
        {
            LinearFuncOfDouble res = new LinearFuncOfDouble(true);
            foreach (DoubleValueRow r in UsedList)
            {
                if (onlypositivetime)
                {
                    if (r.ResultTime > 0)
                        res.Append(r.ResultTime, r.ResultValue);
                }
                else
                    res.Append(r.ResultTime, r.ResultValue);
            }
            res.Sort();
            return res;
        }

        protected WaterBathFcc(CanonicalTargetAttribute ct)
        {
        }
        public WaterBathFcc()
        {
            Offset = 0.0;
            HasRealTime = true;
            RawList = new List<DoubleValueRow>();
            UsedList = new List<DoubleValueRow>();
        }
        /// <summary>
        /// Copies the raw rows; the copy's UsedList is rebuilt from its own RawList.
        /// </summary>
        public WaterBathFcc(WaterBathFcc w)
        {
            Offset = w.Offset;
            HasRealTime = w.HasRealTime;
            RawList = new List<DoubleValueRow>();
            foreach (DoubleValueRow r in w.RawList)
                RawList.Add(new DoubleValueRow(r));
            UsedList = new List<DoubleValueRow>();
            UpdateUsedList();
        }

        /// <summary>
        /// Has no effect on relative-time lists; those go through the parameterless overload.
        /// </summary>
        public void RecalcOffsetChange(DateTime offset)
        {
            if (HasRealTime)
            {
                foreach (DoubleValueRow r in RawList)
                    r.RecalcTime(offset);
            }
        }
        public void RecalcOffsetChange()
        {
            if (!HasRealTime)
            {
                foreach (DoubleValueRow r in RawList)
                    r.RecalcTime(Offset);
            }
        }
        /// <summary>
        /// UsedList holds the same row objects as RawList, not copies.
        /// </summary>
        public void UpdateUsedList()
        {
            UsedList.Clear();
            foreach (DoubleValueRow r in RawList)
            {
                if (r.Valid)
                    UsedList.Add(r);
            }
        }
        /// <summary>
        /// Takes the given list itself, without copying. For real-time rows the zero time comes
        /// from the temperature log through temp.RecalcOffsetChange, which calls back into this
        /// object. Relative rows are measured from an Offset reset to 0.0. The time kind is read
        /// from the first row only.
        /// </summary>
        public void SetNewRawList(List<DoubleValueRow> nrl, WaterBathTemp temp)
        {
            RawList = nrl;
            if (nrl.Count <= 0)
            {
                HasRealTime = true;
                Offset = 0.0;
                UpdateUsedList();
                return;
            }
            HasRealTime = nrl[0].HasRealTime;
            Offset = 0.0;
            if (HasRealTime)
                temp.RecalcOffsetChange(this);
            else
                RecalcOffsetChange();
            UpdateUsedList();
        }
    }
}

using System;
using System.Collections.Generic;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.Misc
{
    /// <summary>
    /// One point of a function of real time; stored as X and Y.
    /// </summary>
    [CanonicalTarget("C47A2E91-5B3D-4F08-A6C2-9D81E3B5F720")]
    public class FuncPointOfDateTime<T>
    {
        public DateTime X { get; set; }
        public T Y { get; set; }

        protected FuncPointOfDateTime(CanonicalTargetAttribute ct) { }

        public FuncPointOfDateTime(DateTime x, T y)
        {
            X = x;
            Y = y;
        }
    }

    /// <summary>
    /// Piecewise constant function of real time points, ordered by time: a point's Y holds
    /// from its time up to the next point. Before the first point the first Y holds; an empty
    /// function gives default(T). Changes are refused (ChangingWriteProtectedException) when
    /// CanChange is false.
    /// </summary>
    [CanonicalTarget("6F2B8D14-E9A3-47C5-B0D6-3A5C7E19F842")]
    public class ConstFuncOfDateTime<T>
    {
        protected bool canChange;
        protected List<FuncPointOfDateTime<T>> theData;

        public bool CanChange { get { return canChange; } }

        public List<FuncPointOfDateTime<T>> Data
        {
            get { return theData; }
            set { CheckChange(); theData = value; }
        }

        public virtual T this[DateTime x]
        {
            get
            {
                if (theData.Count == 0) return default(T);
                int i = 0;
                while (i + 1 < theData.Count && theData[i + 1].X <= x) i++;
                return theData[i].Y;
            }
        }

        protected ConstFuncOfDateTime(CanonicalTargetAttribute ct) { }

        public ConstFuncOfDateTime(bool canchange = true)
        {
            canChange = canchange;
            theData = new List<FuncPointOfDateTime<T>>();
        }

        private void CheckChange()
        {
            if (!CanChange) throw new ChangingWriteProtectedException();
        }

        /// <summary>
        /// Adds a point in time order; a point at the same time gets the new Y.
        /// </summary>
        public void AddChange(DateTime x, T y)
        {
            CheckChange();
            for (int i = 0; i < theData.Count; i++)
            {
                if (theData[i].X == x) { theData[i].Y = y; return; }
                if (x < theData[i].X) { theData.Insert(i, new FuncPointOfDateTime<T>(x, y)); return; }
            }
            theData.Add(new FuncPointOfDateTime<T>(x, y));
        }

        /// <summary>
        /// Adds a point at the end without ordering; Sort puts the points in time order afterwards.
        /// </summary>
        public void Append(DateTime x, T y)
        {
            CheckChange();
            theData.Add(new FuncPointOfDateTime<T>(x, y));
        }

        public void Sort()
        {
            theData.Sort((a, b) => a.X.CompareTo(b.X));
        }

        /// <summary>
        /// The same function with X as hours after start (negative before it); Y values are
        /// unchanged.
        /// </summary>
        public ConstFuncOfDouble<T> GetRelativeTimeBasedInHours(DateTime start)
        {
            ConstFuncOfDouble<T> cfod = new ConstFuncOfDouble<T>(true);
            foreach (FuncPointOfDateTime<T> p in theData)
                cfod.AddChange((p.X - start).TotalHours, p.Y);
            return cfod;
        }
    }
}

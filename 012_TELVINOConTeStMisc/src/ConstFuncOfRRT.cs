using System;
using System.Collections.Generic;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.Misc
{
    /// <summary>
    /// One point of a function of relative or real time; stored as X and Y.
    /// </summary>
    [CanonicalTarget("26C1B4B1-E235-42A9-A4BE-35C93D37FDB9")]
    public class FuncPointOfRRT<T>
    {
        public RRTimeGO X { get; set; }
        public T Y { get; set; }

        protected FuncPointOfRRT(CanonicalTargetAttribute ct) { }

        public FuncPointOfRRT(RRTimeGO x, T y)
        {
            X = x;
            Y = y;
        }

        /// <summary>
        /// The time point is copied, so changing its time type leaves the source alone.
        /// </summary>
        public FuncPointOfRRT(FuncPointOfRRT<T> p)
        {
            X = new RRTimeGO(p.X);
            Y = p.Y;
        }

        public override bool Equals(object obj)
        {
            return obj is FuncPointOfRRT<T> p && X.Equals(p.X) && Equals(Y, p.Y);
        }

        public override int GetHashCode()
        {
            return X.GetHashCode();
        }
    }

    /// <summary>
    /// Piecewise constant function of time points, ordered by RelTotalHours: a point's Y holds
    /// from its time up to the next point. Before the first point the first Y holds; an empty
    /// function gives default(T). Changes are refused (ChangingWriteProtectedException) when
    /// CanChange is false; with a parent, the parent decides.
    /// </summary>
    [CanonicalTarget("312DD305-D87F-4E8F-9515-CCDF54DA7B3C")]
    public class ConstFuncOfRRT<T>
    {
        protected bool canChange;
        protected List<FuncPointOfRRT<T>> theData;
        [CanonicalExclude]
        IChangable parent;

        public bool CanChange { get { return parent == null ? canChange : parent.CanChange; } }

        public List<FuncPointOfRRT<T>> Data
        {
            get { return theData; }
            set { CheckChange(); theData = value; }
        }

        /// <summary>
        /// True when any point lies before the simulation start.
        /// </summary>
        public bool IsBeforeOffset
        {
            get
            {
                foreach (FuncPointOfRRT<T> p in theData)
                    if (p.X.IsBeforeOffset) return true;
                return false;
            }
        }

        public virtual T this[RRTimeGO x]
        {
            get
            {
                if (theData.Count == 0) return default(T);
                int i = 0;
                while (i + 1 < theData.Count && theData[i + 1].X.RelTotalHours <= x.RelTotalHours) i++;
                return theData[i].Y;
            }
        }

        protected ConstFuncOfRRT(CanonicalTargetAttribute ct) { }

        public ConstFuncOfRRT(bool canchange = true)
        {
            canChange = canchange;
            theData = new List<FuncPointOfRRT<T>>();
        }

        public ConstFuncOfRRT(IChangable parent)
        {
            this.parent = parent;
            canChange = true;
            theData = new List<FuncPointOfRRT<T>>();
        }

        /// <summary>
        /// Copies the points; the copy belongs to newparent, or is free to change without one.
        /// </summary>
        public ConstFuncOfRRT(ConstFuncOfRRT<T> s, IChangable newparent = null)
        {
            parent = newparent;
            canChange = true;
            theData = s.GetDeepCopyData();
        }

        private void CheckChange()
        {
            if (!CanChange) throw new ChangingWriteProtectedException();
        }

        public List<FuncPointOfRRT<T>> GetDeepCopyData()
        {
            List<FuncPointOfRRT<T>> res = new List<FuncPointOfRRT<T>>();
            foreach (FuncPointOfRRT<T> p in theData) res.Add(new FuncPointOfRRT<T>(p));
            return res;
        }

        /// <summary>
        /// Adds a point in time order; a point at the same time gets the new Y.
        /// </summary>
        public void AddChange(RRTimeGO x, T y)
        {
            CheckChange();
            for (int i = 0; i < theData.Count; i++)
            {
                if (theData[i].X.RelTotalHours == x.RelTotalHours) { theData[i].Y = y; return; }
                if (x.RelTotalHours < theData[i].X.RelTotalHours) { theData.Insert(i, new FuncPointOfRRT<T>(x, y)); return; }
            }
            theData.Add(new FuncPointOfRRT<T>(x, y));
        }

        /// <summary>
        /// The same function with X as relative hours; Y values are unchanged.
        /// </summary>
        public ConstFuncOfDouble<T> GetRelativeTimeBasedInHours()
        {
            ConstFuncOfDouble<T> cfod = new ConstFuncOfDouble<T>(true);
            foreach (FuncPointOfRRT<T> p in theData)
                cfod.AddChange(p.X.RelTotalHours, p.Y);
            return cfod;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is ConstFuncOfRRT<T> f) || f.theData.Count != theData.Count) return false;
            for (int i = 0; i < theData.Count; i++)
                if (!theData[i].Equals(f.theData[i])) return false;
            return true;
        }

        public override int GetHashCode()
        {
            return theData.Count;
        }
    }
}

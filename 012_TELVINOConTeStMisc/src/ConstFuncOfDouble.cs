using System;
using System.Collections.Generic;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.Misc
{
    /// <summary>
    /// One point of a function of double; the data stays in theX and theY, as stored by older
    /// files too.
    /// </summary>
    [CanonicalTarget("8E0C2B7A-41D5-4F63-9C1E-5A7D2F96B3C1")]
    public class FuncPointOfDouble<T>
    {
        double theX;
        T theY;

        public double X { get { return theX; } set { theX = value; } }
        public T Y { get { return theY; } set { theY = value; } }

        protected FuncPointOfDouble(CanonicalTargetAttribute ct) { }

        public FuncPointOfDouble(double x, T y)
        {
            theX = x;
            theY = y;
        }

        public FuncPointOfDouble(FuncPointOfDouble<T> p)
        {
            theX = p.theX;
            theY = p.theY;
        }

        public override bool Equals(object obj)
        {
            return obj is FuncPointOfDouble<T> p && theX == p.theX && Equals(theY, p.theY);
        }

        public override int GetHashCode()
        {
            return theX.GetHashCode();
        }
    }

    /// <summary>
    /// Piecewise constant function of double: a point's Y holds from its X up to the next point.
    /// Before the first point the first Y holds; an empty function gives default(T). The points
    /// are kept sorted by X. Changes are refused (ChangingWriteProtectedException) when CanChange
    /// is false; with a parent, the parent decides.
    /// </summary>
    [CanonicalTarget("B3F1D6E2-7A48-4C95-8E0B-1D2C3F4A5B69")]
    public class ConstFuncOfDouble<T>
    {
        protected bool canChange;
        protected List<FuncPointOfDouble<T>> theData;
        [CanonicalExclude]
        IChangable parent;

        public bool CanChange { get { return parent == null ? canChange : parent.CanChange; } }

        public List<FuncPointOfDouble<T>> Data
        {
            get { return theData; }
            set { CheckChange(); theData = value; }
        }

        public virtual T this[double x]
        {
            get
            {
                if (theData.Count == 0) return default(T);
                int i = 0;
                while (i + 1 < theData.Count && theData[i + 1].X <= x) i++;
                return theData[i].Y;
            }
        }

        protected ConstFuncOfDouble(CanonicalTargetAttribute ct) { }

        public ConstFuncOfDouble(bool canchange = true)
        {
            canChange = canchange;
            theData = new List<FuncPointOfDouble<T>>();
        }

        public ConstFuncOfDouble(IChangable parent)
        {
            this.parent = parent;
            canChange = true;
            theData = new List<FuncPointOfDouble<T>>();
        }

        /// <summary>
        /// Copies the points; the copy belongs to newparent, or is free to change without one.
        /// </summary>
        public ConstFuncOfDouble(ConstFuncOfDouble<T> s, IChangable newparent = null)
        {
            parent = newparent;
            canChange = true;
            theData = s.GetDeepCopyData();
        }

        public ConstFuncOfDouble(double[] x, T[] y, bool canchange = true)
        {
            canChange = canchange;
            theData = new List<FuncPointOfDouble<T>>();
            for (int i = 0; i < x.Length; i++) theData.Add(new FuncPointOfDouble<T>(x[i], y[i]));
            theData.Sort((a, b) => a.X.CompareTo(b.X));
        }

        private void CheckChange()
        {
            if (!CanChange) throw new ChangingWriteProtectedException();
        }

        public List<FuncPointOfDouble<T>> GetDeepCopyData()
        {
            List<FuncPointOfDouble<T>> res = new List<FuncPointOfDouble<T>>();
            foreach (FuncPointOfDouble<T> p in theData) res.Add(new FuncPointOfDouble<T>(p));
            return res;
        }

        /// <summary>
        /// Adds a point in X order; a point with the same X gets the new Y.
        /// </summary>
        public void AddChange(double x, T y)
        {
            CheckChange();
            for (int i = 0; i < theData.Count; i++)
            {
                if (theData[i].X == x) { theData[i].Y = y; return; }
                if (x < theData[i].X) { theData.Insert(i, new FuncPointOfDouble<T>(x, y)); return; }
            }
            theData.Add(new FuncPointOfDouble<T>(x, y));
        }

        /// <summary>
        /// Adds a point at the end without ordering; Sort puts the points in X order afterwards.
        /// </summary>
        public void Append(double x, T y)
        {
            CheckChange();
            theData.Add(new FuncPointOfDouble<T>(x, y));
        }

        public void Sort()
        {
            theData.Sort((a, b) => a.X.CompareTo(b.X));
        }

        public override bool Equals(object obj)
        {
            if (!(obj is ConstFuncOfDouble<T> f) || f.theData.Count != theData.Count) return false;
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

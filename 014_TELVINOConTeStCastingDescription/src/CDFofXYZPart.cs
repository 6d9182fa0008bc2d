using System;
using System.Collections.Generic;

namespace TELVINO.ConTeSt.CastingDescription
{
    /// <summary>
    /// One part of a tabulated function F(x, y, z): the part for a fixed X, holding rows of F over
    /// z, one row per y. Between rows and table points the value is linearly interpolated; outside
    /// the table the nearest row or point is used. A part without rows gives its default value.
    /// </summary>
    [Serialization.CanonicalTarget("278F9108-E1DE-4524-9BC8-2FC01A22A5D4", Serialization.Scope.AP4)]
    public class CDFofXYZPart
    {
        #region Members and properties
        double theX;
        double theDefault;
        /// <summary>
        /// Row keys in ascending order; theZs[i] and theFs[i] belong to theYs[i].
        /// </summary>
        List<double> theYs;
        List<double[]> theZs;
        List<double[]> theFs;

        /// <summary>
        /// The fixed x of this part.
        /// </summary>
        public double X { get { return theX; } }

        public int Count { get { return theYs.Count; } }
        #endregion

        #region Constructors

        // Used for serialization
        protected CDFofXYZPart(Serialization.CanonicalTargetAttribute ct)
        {
        }

        public CDFofXYZPart(double x, double deffofyz)
        {
            theX = x;
            theDefault = deffofyz;
            theYs = new List<double>();
            theZs = new List<double[]>();
            theFs = new List<double[]>();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Deep copy of s, including its x and default value.
        /// </summary>
        public void SetTo(CDFofXYZPart s)
        {
            theX = s.theX;
            theDefault = s.theDefault;
            theYs = new List<double>(s.theYs);
            theZs = s.theZs.ConvertAll(a => (double[])a.Clone());
            theFs = s.theFs.ConvertAll(a => (double[])a.Clone());
        }

        /// <summary>
        /// Adds (or replaces) the row for y; zs must be ascending and as long as fs.
        /// </summary>
        public void AddY(double y, double[] zs, double[] fs)
        {
            int i = theYs.FindIndex(v => v >= y);
            if (i >= 0 && theYs[i] == y)
            {
                theZs[i] = (double[])zs.Clone();
                theFs[i] = (double[])fs.Clone();
                return;
            }
            if (i < 0) i = theYs.Count;
            theYs.Insert(i, y);
            theZs.Insert(i, (double[])zs.Clone());
            theFs.Insert(i, (double[])fs.Clone());
        }

        public double GetFofYZ(double y, double z)
        {
            if (theYs.Count == 0) return theDefault;
            if (y <= theYs[0]) return GetFofZ(0, z);
            int last = theYs.Count - 1;
            if (y >= theYs[last]) return GetFofZ(last, z);
            int i = 1;
            while (theYs[i] < y) i++;
            double f0 = GetFofZ(i - 1, z);
            double f1 = GetFofZ(i, z);
            return f0 + (f1 - f0) * (y - theYs[i - 1]) / (theYs[i] - theYs[i - 1]);
        }

        private double GetFofZ(int row, double z)
        {
            double[] zs = theZs[row];
            double[] fs = theFs[row];
            if (zs.Length == 0) return theDefault;
            if (z <= zs[0]) return fs[0];
            if (z >= zs[zs.Length - 1]) return fs[zs.Length - 1];
            int i = 1;
            while (zs[i] < z) i++;
            return fs[i - 1] + (fs[i] - fs[i - 1]) * (z - zs[i - 1]) / (zs[i] - zs[i - 1]);
        }
        #endregion
    }
}

/*
 * Holds a point inside one triangular element as three weights. These are used to interpolate
 * per-element corner values and to find the point's global position.
 */
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.Serialization;
using System;

namespace TELVINO.ConTeSt.Results
{
    [CanonicalTarget("CA167340-E64B-4435-8620-8E1D928EEFD1", Scope.Session)]
    public class RSLoCoTri2D : IEquatable<RSLoCoTri2D>
    {
        public RSElement theElement;
        public double[] theL;

        public RSElement Element { get => theElement; set => theElement = value; }

        public double[] L { get => theL; }

        protected RSLoCoTri2D(CanonicalTargetAttribute ct)
        {
        }

        public RSLoCoTri2D(RSElement el, double l1 = 0.0, double l2 = 0.0, double l3 = 0.0)
        {
            theElement = el;
            theL = new double[] { l1, l2, l3 };
        }
        public RSLoCoTri2D(RSLoCoTri2D lc)
        {
            theElement = lc.theElement;
            // The weight array is cloned, so changing the copy's weights leaves the source
            // untouched, while both keep the same element.
            theL = (double[])lc.L.Clone();
        }

        public double Get(float[,] T)
        {
            // Weighted sum over the element's row of T; for example, weights 0.5, 0.25, 0.25 on
            // row values 20, 24, 28 give 10 + 6 + 7 = 23.
            return L[0] * (T[Element.ResultIndex, 0]) + L[1] * (T[Element.ResultIndex, 1]) + L[2] * (T[Element.ResultIndex, 2]);
        }

        public GPoint GlobalPos
        {
            get
            {
                // Each coordinate is the weighted sum of the element's three corner points, so
                // weights 1, 0, 0 give corner 0 itself.
                return new GPoint(L[0]* (this.Element.P(0)).X + L[1] * (this.Element.P(1)).X + L[2] * (this.Element.P(2)).X,
                                  L[0] * (this.Element.P(0)).Y + L[1] * (this.Element.P(1)).Y + L[2] * (this.Element.P(2)).Y);
            }
        }

        public bool Equals(RSLoCoTri2D other)
        {
            // Uses exact double comparison, so equal positions reached by different arithmetic can
            // compare unequal.
            return this.theElement == other.theElement && L[0] == other.L[0] && L[1] == other.L[1] && L[2] == other.L[2];
        }
    }
}

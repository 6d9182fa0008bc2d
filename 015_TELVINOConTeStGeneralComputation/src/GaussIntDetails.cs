using System;
using System.Collections.Generic;
using System.Linq;

namespace TELVINO.ConTeSt.GeneralComputation
{
    /// <summary>
    /// A point on a line element. lc1 is the position from the element start in the range 0 to 1,
    /// and LoCo holds the two linear shape values (1 - lc1, lc1).
    /// </summary>
    public class GaussPoint1D
    {
        // 2 Area coordinates for a linear element

        public double[] LoCo { get; private set; }

        // Weight of this gauss point

        public double Weight { get; private set; }

        /// <summary>
        /// Example: lc1 = 0.25 gives LoCo = {0.75, 0.25}.
        /// </summary>
        public GaussPoint1D(double lc1, double w)
        {
            this.LoCo = new double[2];
            this.LoCo[0] = 1 - lc1;
            this.LoCo[1] = lc1;
            this.Weight = w;
        }

        // Calculate the value of the integrand in the gauss point as an interpolated value

        public double Value(double[] vertices)
        {
            return LoCo[0] * vertices[0] + LoCo[1] * vertices[1];
        }

        // Calculate the value of the weighted integrand for the gauss point

        public double WeightedValue(double[] vertices)
        {
            return Weight * (LoCo[0] * vertices[0] + LoCo[1] * vertices[1]);
        }
    }

    /// <summary>
    /// A line-element rule, the 1D counterpart of GaussInt2D.
    /// </summary>
    public class GaussInt1D
    {

        public List<GaussPoint1D> Points { get; private set; }

        public GaussInt1D(List<GaussPoint1D> points)
        {
            this.Points = points;
        }

        public int PointCount { get { return Points.Count; } }

        // Calculate the integral value for a linear element.

        public double GetInt(double[] vertices)
        {
            double sum = 0.0;
            Points.ForEach(p => { sum += p.WeightedValue(vertices); });
            return sum;
        }

        // Calculate the vertices for a given gradient defined by its gauss point values.
        // The order of the matrix is lower than for the triangle is: 4 instead of 9
        // In consequence the matrix inversion in this class is coded explicitly.

        public void Vertices(double[] pv, ref double[] v)
        {
            // A single point gives both nodes the same value.
            if (PointCount == 1)
            {
                // If just one deviating approach is needed

                v[0] = v[1] = pv[0];
                return;
            }

            // a11 a12
            // a21 a22

            double a11 = 0;
            double a12 = 0;
            double a22 = 0;
            double d1 = 0;
            double d2 = 0;
            double det;

            // If the vertex values are not simply interpolated from the near gauss point values
            // then try a least square approach at first.

            // a represents values independent of the value in the gauss points
            // d represents the varying part of the equations

            for (int i = 0; i < PointCount; ++i)
            {
                a11 += Points[i].LoCo[0] * Points[i].LoCo[0];
                a12 += Points[i].LoCo[0] * Points[i].LoCo[1];
                a22 += Points[i].LoCo[1] * Points[i].LoCo[1];
                d1 += Points[i].LoCo[0] * pv[i];
                d2 += Points[i].LoCo[1] * pv[i];
            }

            // Matrix diagonal elements are interchanged and off-diagonal elements change sign

            det = a11 * a22 - a12 * a12;

            // A near singular matrix falls back to the mean over PointCount values.
            if (Math.Abs(det) < 1e-10)
            {
                // if the determinant is 0 the mean of the gauss point values is used
                double sum = 0.0;
                for (int i = 0; i < PointCount; ++i)
                {
                    sum += pv[i];
                }
                sum /= PointCount;
                v[0] = v[1] = sum;
                return;
            }

            // Values in points are multiplied with the inverted matrix

            v[0] = (d1 * a22 - d2 * a12) / det;
            v[1] = (a11 * d2 - a12 * d1) / det;
        }
    }
}

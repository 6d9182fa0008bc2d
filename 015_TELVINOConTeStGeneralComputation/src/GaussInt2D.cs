using System;
using System.Collections.Generic;
using System.Linq;

namespace TELVINO.ConTeSt.GeneralComputation
{
    /// <summary>
    /// An integration rule for a triangle, made of the Gauss points in Points; GetInt and Vertices
    /// both walk this list in order.
    /// </summary>
    public class GaussInt2D
    {
        public List<GaussPoint2D> Points { get; private set; }

        public GaussInt2D(List<GaussPoint2D> points)
        {
            this.Points = points;
        }

        public int PointCount { get { return Points.Count; } }

        // Calculate the integral value for a given triangle.

        public double GetInt(double[] vertices)
        {
            double sum = 0.0;
            // The weights of each rule in GaussInt2DDef sum to 1, so a constant c on all three
            // vertices integrates to c.
            Points.ForEach(p => { sum += p.WeightedValue(vertices); });
            return sum;
        }

        // Calculate the vertices for a given function defined by its gauss point values.
        // The smoothed value will in general by worse than the original value in the gauss
        // point. The value will have better accuracy in the vertexes of the triangle. This is
        // used to calculate values from FEM calculations that are to be used by a finite
        // volume calculation.
        // A least square approximation of the real value is made; its coefficients are
        // the values in the vertexes.

        public void Vertices(double[] pv, ref double[] v)
        {
            // With a single point there is nothing to fit, so all vertices take that value.
            if (PointCount == 1)
            {
                // If just one deviating approach is needed

                v[0] = v[1] = v[2] = pv[0];
                return;
            }

            // Closed form for the mid-edge rule: each vertex is the sum of its two adjacent
            // midpoint values minus the opposite one. Example: pv = 2, 4, 6 gives v = 4, 0, 8, and
            // interpolating back gives the midpoints 2, 4, 6 again. The order of pv must match the
            // point order in GaussInt2DDef.
            if (PointCount == 3)
            {
                // gauss points are in the middle between the vertices

                v[0] = pv[0] - pv[1] + pv[2];
                v[1] = pv[0] + pv[1] - pv[2];
                v[2] = -pv[0] + pv[1] + pv[2];
                return;
            }

            // The normal equations D·v = E of the least squares fit, where D is the sum of
            // LoCo·LoCoᵀ and E is the sum of pv·LoCo over all points. The arrays start at zero, so
            // they can be accumulated directly.
            double[,] d = new double[3, 3];
            double[] e = new double[3];
            double l, p, s, t;

            // If the vertex values are not simply interpolated from the near gauss point values
            // then try a least square approach at first.

            // Put gauss point values in arrays to be used in the calculations
            // D represents values independent of the value in the gauss points
            // E represents the varying part of the equations

            for (int i = 0; i < PointCount; ++i)
            {
                e[0] += pv[i] * Points[i].LoCo[0];
                e[1] += pv[i] * Points[i].LoCo[1];
                e[2] += pv[i] * Points[i].LoCo[2];
                d[0, 0] += Points[i].LoCo[0] * Points[i].LoCo[0];
                d[1, 0] += Points[i].LoCo[1] * Points[i].LoCo[0];
                d[2, 0] += Points[i].LoCo[2] * Points[i].LoCo[0];
                d[1, 1] += Points[i].LoCo[1] * Points[i].LoCo[1];
                d[2, 1] += Points[i].LoCo[2] * Points[i].LoCo[1];
                d[2, 2] += Points[i].LoCo[2] * Points[i].LoCo[2];
            }

            // d is a symmetric matrix so some values can be just copied

            d[0, 1] = d[1, 0];
            d[0, 2] = d[2, 0];
            d[1, 2] = d[2, 1];

            // Matrix inversion is started

            l = d[0, 0] * (d[1, 1] * d[2, 2] - d[2, 1] * d[1, 2]) - d[1, 0] * (d[0, 1] * d[2, 2] - d[2, 1] * d[0, 2]) + d[2, 0] * (d[0, 1] * d[1, 2] - d[1, 1] * d[0, 2]);

            // A near singular D cannot be inverted reliably, so the mean is used. It divides by
            // pv.Length rather than PointCount, so any extra entries in pv are counted.
            if (Math.Abs(l) < 1e-10)
            {
                // If the determinant is not significantly different from zero
                // the mean of the gauss point values is used.

                double sum = 0.0;
                int cnt = 0;
                foreach (double val in pv)
                {
                    sum += val;
                    cnt++;
                }
                v[0] = v[1] = v[2] = sum / cnt;
                return;
            }

            // Calculate the varying part of the equations

            p = e[0] * (d[1, 1] * d[2, 2] - d[2, 1] * d[1, 2]) - e[1] * (d[0, 1] * d[2, 2] - d[2, 1] * d[0, 2]) + e[2] * (d[0, 1] * d[1, 2] - d[1, 1] * d[0, 2]);
            s = d[0, 0] * (e[1] * d[2, 2] - e[2] * d[1, 2]) - d[1, 0] * (e[0] * d[2, 2] - e[2] * d[0, 2]) + d[2, 0] * (e[0] * d[1, 2] - e[1] * d[0, 2]);
            t = d[0, 0] * (d[1, 1] * e[2] - d[2, 1] * e[1]) - d[1, 0] * (d[0, 1] * e[2] - d[2, 1] * e[0]) + d[2, 0] * (d[0, 1] * e[1] - d[1, 1] * e[0]);

            // Least square coefficients are calculated

            v[0] = p / l;
            v[1] = s / l;
            v[2] = t / l;
        }
    }
}

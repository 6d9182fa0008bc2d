/*
 * Builds the list of triangle quadrature rules in area coordinates, once in a static constructor,
 * with 1, 3, 4 and 7 points at indexes 0 to 3, so an index is not a point count. Each point's
 * three area coordinates add up to 1, and each rule's weights add up to 1. GaussInt2D.GetInt
 * therefore gives the triangle integral divided by its area.
 */
using System.Collections.Generic;

namespace TELVINO.ConTeSt.GeneralComputation
{
    public class GaussInt2DDef
    {
        public static List<GaussInt2D> ListGaussInt2D { get; private set; }

        static GaussInt2DDef()
        {
            ListGaussInt2D = new List<GaussInt2D>();


            // 1 point method position in middle, weight 1
            // 0.3333 0.3333 0.3333
            List<GaussPoint2D> points = new List<GaussPoint2D>();
            // Centroid rule. GaussInt2D.Vertices copies its single value to all three vertices.
            points.Add(new GaussPoint2D(0.3333333333333333, 0.3333333333333333, 0.3333333333333333, 1.0));
            ListGaussInt2D.Add(new GaussInt2D(points));

            // 3 points method position in the middle between vertices, weight 1/3
            // 0.5 0.5 0
            // 0 0.5 0.5
            // 0.5 0 0.5
            points = new List<GaussPoint2D>();
            // Points sit at the edge midpoints, so GaussInt2D.Vertices inverts this rule directly,
            // e.g. v[0] = pv[0] - pv[1] + pv[2], instead of using least squares.
            points.Add(new GaussPoint2D(0.5, 0.5, 0.0, 0.3333333333333333));
            points.Add(new GaussPoint2D(0.0, 0.5, 0.5, 0.3333333333333333));
            points.Add(new GaussPoint2D(0.5, 0.0, 0.5, 0.3333333333333333));
            ListGaussInt2D.Add(new GaussInt2D(points));

            // 4 points method, weight
            // 0.3333 0.3333 0.3333 -0.5625
            // 0.6 0.2 0.2 0.5208
            // 0.2 0.6 0.2 0.5208
            // 0.2 0.2 0.6 0.5208
            points = new List<GaussPoint2D>();
            // The negative centroid weight balances the three others: -0.5625 + 3 × 0.5208333 = 1.
            // This rule and the 7-point rule go through the least-squares branch of
            // GaussInt2D.Vertices.
            points.Add(new GaussPoint2D(0.3333333333333333, 0.3333333333333333, 0.3333333333333333, -0.5625));
            points.Add(new GaussPoint2D(0.6, 0.2, 0.2, 0.5208333333333334));
            points.Add(new GaussPoint2D(0.2, 0.6, 0.2, 0.5208333333333334));
            points.Add(new GaussPoint2D(0.2, 0.2, 0.6, 0.5208333333333334));
            ListGaussInt2D.Add(new GaussInt2D(points));

            // 7 points method, weight
            // 0.3333 0.3333 0.3333 0.225
            // a1 a2 a2 0.1323941527
            // a2 a1 a2 0.1323941527
            // a2 a2 a1 0.1323941527
            // a3 a4 a4 0.1259391805
            // a4 a3 a4 0.1259391805
            // a4 a4 a3 0.1259391805
            // a1 = 0.0597158717 a2 = 0.4701420641
            // a3 = 0.7974269853 a4 = 0.1012865073
            points = new List<GaussPoint2D>();
            // a1 + 2·a2 and a3 + 2·a4 each come to 1 within 1e-9, and 0.225 + 3·0.1323941527 +
            // 3·0.1259391805 ≈ 1.
            double a1 = 0.0597158717;
            double a2 = 0.4701420641;
            double a3 = 0.7974269853;
            double a4 = 0.1012865073;
            points.Add(new GaussPoint2D(0.3333333333333333, 0.3333333333333333, 0.3333333333333333, 0.225));
            points.Add(new GaussPoint2D(a1, a2, a2, 0.1323941527));
            points.Add(new GaussPoint2D(a2, a1, a2, 0.1323941527));
            points.Add(new GaussPoint2D(a2, a2, a1, 0.1323941527));
            points.Add(new GaussPoint2D(a3, a4, a4, 0.1259391805));
            points.Add(new GaussPoint2D(a4, a3, a4, 0.1259391805));
            points.Add(new GaussPoint2D(a4, a4, a3, 0.1259391805));
            ListGaussInt2D.Add(new GaussInt2D(points));
        }

    }
}

using System.Collections.Generic;
using System.Linq;

namespace TELVINO.ConTeSt.GeneralComputation
{
    /// <summary>
    /// Gauss-Legendre rules mapped onto the range 0 to 1. Index i holds i + 1 points.
    /// </summary>
    public class GaussInt1DDef
    {
        // 1 point method position in middle, weight 1

        // 2 points method at 0.211324865 * l and 0.788675135 * l, each with weight 1/2

        // 3 points method position in the middle, 
        // one outside the other inside at 0.112701665 * l and 0.887298335 * l, 
        // weights 0.277777778, 0.4444444444, 0.27777778

        // 4 points method position +-0.33998104, +-0.86113631 on the range [-1, 1], 
        // weights 0.3478548451, 0.6521451549, 0.6521451549, 0.3478548451

        public static List<GaussInt1D> ListGaussInt1D { get; private set; }

        static GaussInt1DDef()
        {

            // pIPos defines the intergration points location measured
            // from element start in line element coordinates
            // So values forom +/-1 (location is symmetric) are multiplied with
            // 0.5 and moved by 0.5 to the range [0 < x < 1]
            // pIWeight defines the weight of the integration point
            // corresponding to its location, however corrected to the fact
            // that the limits was -1 +1 and is now halved.
            // Arrays are sized 4 where 4 is the highest order implemented.

            double[,] pIPos = new double[4, 4]{
				{0.0,                  0.0,                   0.0,                  0.0},
				{-0.57735,             0.57735,              0.0,                  0.0},    
				{-0.77459,             0.0,                  0.77459,              0.0},
				{-0.86113,            -0.33998,              0.33998,              0.86113}
			};

            double[,] pIWeight = new double[4, 4]{
				{2.0,           0.0,            0.0,            0.0},
				{1.0,           1.0,            0.0,            0.0},
				{0.55556,       0.88889,        0.55556,        0.0},
				{0.34785,       0.65215,        0.65215,        0.34785}
			};

            // The mapping x → (x + 1) / 2 halves the interval, so each weight is halved too and
            // every row's weights sum to 1. Example: -0.57735 maps to 0.211325 with weight 0.5.
            for (int index = 0; index < 4; ++index)
                for (int jndex = 0; jndex <= index; ++jndex)
                {
                    // moving and resizing integration point locations
                    pIPos[index, jndex] = (pIPos[index, jndex] + 1.0) / 2.0;

                    // resizing integration point weights
                    pIWeight[index, jndex] = pIWeight[index, jndex] / 2.0;
                }

            ListGaussInt1D = new List<GaussInt1D>();
            for (int i = 0; i < 4; ++i)
            {
                List<GaussPoint1D> points = new List<GaussPoint1D>();
                for (int j = 0; j <= i; ++j)
                {
                    points.Add(new GaussPoint1D(pIPos[i, j], pIWeight[i, j]));
                }
                ListGaussInt1D.Add(new GaussInt1D(points));
            }
        }
    }
}

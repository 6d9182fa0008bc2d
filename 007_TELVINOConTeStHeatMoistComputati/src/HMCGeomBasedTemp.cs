/*
 * Gives a starting temperature as a function of a 2D point. Constant, linear and bilinear
 * descriptions become a plane T = A·x + B·y + C. The plane is solved in the constructor from three
 * points and their temperatures with Cramer's rule. The ground model instead keeps three depths
 * below the block top and interpolates linearly in Y between them. The indexer evaluates whichever
 * form was chosen.
 */
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.StructureGeometry;

namespace TELVINO.ConTeSt.HeatMoistComputation
{
    public class HMCGeomBasedTemp
    {
        private bool useGroundModel;
        /// <summary>
        /// Plane coefficients; in ground-model mode the indexer does not use them.
        /// </summary>
        private double A, B, C;
        /// <summary>
        /// Three support points and their temperatures; in ground-model mode only Y and T are used.
        /// </summary>
        private double[] X, Y, T;

        /// <summary>
        /// Constant field: A and B are zero, so every point returns T; the arrays stay unset and
        /// the indexer never reads them.
        /// </summary>
        public HMCGeomBasedTemp(double T)
        {
            A = B = 0;
            C = T;
        }
        public HMCGeomBasedTemp(CDStartTemp st, SGBlock block)
        {
            useGroundModel = st.TempType == CDStartTemp.StartTempType.GroundModel;

            X = new double[3];
            Y = new double[3];
            T = new double[3];
            switch(st.TempType)
            {
                case CDStartTemp.StartTempType.Constant:
                    A = B = 0;
                    C = st.T1;
                    // Returns before the plane solve, since A, B and C are already set.
                    return;
                case CDStartTemp.StartTempType.Linear:
                    X[0] = st.P1.X;
                    Y[0] = st.P1.Y;
                    T[0] = st.T1;
                    X[1] = st.P2.X;
                    Y[1] = st.P2.Y;
                    T[1] = st.T2;
                    // A third point is built from P1 along P2 − P1 using _L_ and given temperature
                    // T1, so the three points span a plane.
                    X[2] = (st.P1 + (st.P2 - st.P1)._L_).X;
                    Y[2] = (st.P1 + (st.P2 - st.P1)._L_).Y;
                    T[2] = T[0];
                    break;           
                case CDStartTemp.StartTempType.BiLinear:
                    X[0] = st.P1.X;
                    Y[0] = st.P1.Y;
                    T[0] = st.T1;
                    X[1] = st.P2.X;
                    Y[1] = st.P2.Y;
                    T[1] = st.T2;
                    X[2] = st.P3.X;
                    Y[2] = st.P3.Y;
                    T[2] = st.T3;  
                    break;
                case CDStartTemp.StartTempType.GroundModel:
                    // Top of the block; the ground model measures depth from here.
                    Y[0] = block.BoundRect.UpperRight.Y;
                    Y[1] = Y[0] - 0.7;
                    Y[2] = Y[0] - 2.0;
                    T[0] = st.T1;
                    // Halfway between T1 and 6.0, e.g. T1 = 20 gives 13 at 0.7 below the top, and
                    // 6.0 at 2.0 below.
                    T[1] = (st.T1 - 6.0) / 2.0 + 6.0;
                    T[2] = 6.0;
                    break;
            }

            // nner is the determinant of the three points (twice their signed area); the points
            // must not be collinear, or it is zero and the divisions fail.
            double nner =  X[1]*Y[2] - X[2]*Y[1] - X[0]*Y[2] + X[2]*Y[0] + X[0]*Y[1] - X[1]*Y[0];
            A = T[0] * (Y[1]-Y[2]) - T[1] * (Y[0]-Y[2]) + T[2] * (Y[0]-Y[1]);
            A /= nner;
            B = -T[0] * (X[1]-X[2]) + T[1] * (X[0]-X[2]) - T[2] * (X[0]-X[1]);
            B /= nner;
            C = T[0] * (X[1]*Y[2] - X[2]*Y[1]) - T[1] * (X[0]*Y[2] - X[2]*Y[0]) + T[2] * (X[0]*Y[1] - X[1]*Y[0]);
            C /= nner;
        }

        public double this[GAbsPoint p]
        {
            get
            {
                if (useGroundModel)
                {
                    // Above the top the value is held at T[0].
                    if (p.Y >= Y[0])
                        return T[0];
                    if (p.Y >= Y[1])
                    {
                        double m = (T[1] - T[0]) / (Y[1] - Y[0]);
                        // Example with T1 = 20, top at 0: slope (13 − 20)/(−0.7) = 10, so y =
                        // −0.35 gives 20 + (−0.35)·10 = 16.5.
                        return T[0] + (p.Y - Y[0]) * m;
                    }
                    if (p.Y >= Y[2])
                    {
                        double m = (T[2] - T[1]) / (Y[2] - Y[1]);
                        return T[1] + (p.Y - Y[1]) * m;
                    }
                    // Deeper than 2.0 below the top the value stays at T[2].
                    return T[2];
                }
                else
                    return A * p.X + B * p.Y + C;
            }
        }
    }
}

using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.StructureGeometry;

namespace TELVINO.ConTeSt.HeatComputation
{
  /// <summary>
  /// Starting temperature field of a block: a plane T = A·x + B·y + C through up to three points,
  /// or the ground model's piecewise-linear profile over depth.
  /// </summary>
  public class HCGeomBasedTemp
  {
    private bool useGroundModel;
    private double A, B, C;
    private double[] X, Y, T;

    public HCGeomBasedTemp(double T)
    {
      A = B = 0;
      C = T;
    }

    public HCGeomBasedTemp(CDStartTemp st, SGBlock block)
    {
      useGroundModel = st.TempType == CDStartTemp.StartTempType.GroundModel;

      X = new double[3];
      Y = new double[3];
      T = new double[3];
      switch (st.TempType)
      {
        case CDStartTemp.StartTempType.Constant:
          A = B = 0;
          C = st.T1;
          return;
        case CDStartTemp.StartTempType.Linear:
          X[0] = st.P1.X;
          Y[0] = st.P1.Y;
          T[0] = st.T1;
          X[1] = st.P2.X;
          Y[1] = st.P2.Y;
          T[1] = st.T2;
          // The third point lies beside P1 across the P1–P2 line with T1, so the plane only
          // varies along P1–P2.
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
          // Levels 0.7 and 2.0 below the top of the block; 6 degrees at depth.
          Y[0] = block.BoundRect.UpperRight.Y;
          Y[1] = Y[0] - 0.7;
          Y[2] = Y[0] - 2.0;
          T[0] = st.T1;
          T[1] = (st.T1 - 6.0) / 2.0 + 6.0;
          T[2] = 6.0;
          return;
      }

      double nner = X[1] * Y[2] - X[2] * Y[1] - X[0] * Y[2] + X[2] * Y[0] + X[0] * Y[1] - X[1] * Y[0];
      A = T[0] * (Y[1] - Y[2]) - T[1] * (Y[0] - Y[2]) + T[2] * (Y[0] - Y[1]);
      A /= nner;
      B = -T[0] * (X[1] - X[2]) + T[1] * (X[0] - X[2]) - T[2] * (X[0] - X[1]);
      B /= nner;
      C = T[0] * (X[1] * Y[2] - X[2] * Y[1]) - T[1] * (X[0] * Y[2] - X[2] * Y[0]) + T[2] * (X[0] * Y[1] - X[1] * Y[0]);
      C /= nner;
    }

    public double this[GAbsPoint p]
    {
      get
      {
        if (useGroundModel)
        {
          if (p.Y >= Y[0]) return T[0];
          if (p.Y >= Y[1]) return T[0] + (p.Y - Y[0]) * (T[1] - T[0]) / (Y[1] - Y[0]);
          if (p.Y >= Y[2]) return T[1] + (p.Y - Y[1]) * (T[2] - T[1]) / (Y[2] - Y[1]);
          return T[2];
        }
        return A * p.X + B * p.Y + C;
      }
    }
  }
}

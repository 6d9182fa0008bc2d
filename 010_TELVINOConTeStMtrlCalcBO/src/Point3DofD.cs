/*
 * A point whose x is fixed by a constructor while its three y values stay writable afterwards.
 * Point2DofD and PointDofD instead allow no changes outside their constructors.
 */
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.MtrlCalcBO
{
    [CanonicalTarget("54B86B03-48A9-46A2-AE23-7AB5D4F2C7A4", Scope.Global)]

    public class Point3DofD : IPoint3DoubleofDouble
    {
        #region Properties

        public double X { get; private set; }
        public double Y1 { get; set; }
        public double Y2 { get; set; }
        public double Y3 { get; set; }

        #endregion

        #region Constructors, Destructors

        protected Point3DofD(CanonicalTargetAttribute ct) { }

        public Point3DofD(double x = 0.0, double y1 = 0.0, double y2 = 0.0, double y3 = 0.0)
        {
            X = x;
            Y1 = y1;
            Y2 = y2;
            Y3 = y3;
        }

        public Point3DofD(Point3DofD p)
        {
            X = p.X;
            Y1 = p.Y1;
            Y2 = p.Y2;
            Y3 = p.Y3;
        }

        #endregion
    }
}

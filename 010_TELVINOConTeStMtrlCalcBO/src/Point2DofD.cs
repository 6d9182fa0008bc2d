/*
 * A point with one x and two y values. The values can be set only through a constructor, either
 * directly or by copying another point; the protected constructor leaves all three at 0.
 */
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.MtrlCalcBO
{
    [CanonicalTarget("50122A7D-01FC-413C-87A4-9C3A8B9F3923", Scope.Global)]

    public class Point2DofD : IPoint2DoubleofDouble
    {
        #region Properties

        public double X { get; private set; }
        public double Y1 { get; private set; }
        public double Y2 { get; private set; }

        #endregion

        #region Constructors, Destructors

        protected Point2DofD(CanonicalTargetAttribute ct) { }

        public Point2DofD(double x = 0.0, double y1 = 0.0, double y2 = 0.0)
        {
            X = x;
            Y1 = y1;
            Y2 = y2;
        }

        public Point2DofD(Point2DofD p)
        {
            X = p.X;
            Y1 = p.Y1;
            Y2 = p.Y2;
        }

        #endregion
    }
}

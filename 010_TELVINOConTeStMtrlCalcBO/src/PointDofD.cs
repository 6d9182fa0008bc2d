/*
 * A single (x, y) pair that cannot be changed after construction; FuncOfDoubleValueRowMap builds
 * these from a row's time and result.
 */
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.MtrlCalcBO
{
    [CanonicalTarget("A2BE62EE-D883-49A1-82A9-4BFA2035FA27", Scope.Global)]
    public class PointDofD : IPointDoubleofDouble
    {
        #region Properties
        public double X { get; private set; }
        public double Y { get; private set; }
        #endregion

        #region constructors, Destructors
        protected PointDofD(CanonicalTargetAttribute ct) { }

        public PointDofD(double x = 0.0, double y = 0.0)
        {
            X = x;
            Y = y;
        }

        public PointDofD(PointDofD p)
        {
            X = p.X;
            Y = p.Y;
        }

        #endregion
    }
}

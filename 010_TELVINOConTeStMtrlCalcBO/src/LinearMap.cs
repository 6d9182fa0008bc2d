/*
 * An affine map y = x·Factor + Offset. The default, factor 1 and offset 0, leaves values
 * unchanged; FuncOfDoubleValueRowMap appends such maps for new channels.
 */
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.MtrlCalcBO
{
    [CanonicalTarget("1C04C78F-EE13-4732-A1E9-9884C802A977", Scope.Global)]

    public class LinearMap
    {
        #region Properties

        public double Offset { get; set; }
        public double Factor { get; set; }

        #endregion

        #region Constructors, Destructors

        protected LinearMap(CanonicalTargetAttribute ct) { }

        public LinearMap(double fact = 1.0, double off = 0.0)
        {
            Factor = fact;
            Offset = off;
        }

        public LinearMap(LinearMap lm)
        {
            SetTo(lm);
        }

        public void SetTo(LinearMap lm)
        {
            Factor = lm.Factor;
            Offset = lm.Offset;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Example: with Factor 2 and Offset -1, an input of 3 maps to 5.
        /// </summary>
        public double Map(double x)
        {
            return x * Factor + Offset;
        }

        #endregion
    }
}

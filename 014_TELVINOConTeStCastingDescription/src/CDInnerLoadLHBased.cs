using System;

namespace TELVINO.ConTeSt.CastingDescription
{
    /// <summary>
    /// The inner load factor of a block restrained along one edge, from its length/height ratio
    /// (L/H) and the relative distance x from the restrained edge (0 at the edge, 1 at the free
    /// edge). It follows the restraint degree of ACI 207.2R: ((L/H - 2)/(L/H + 1))^x for
    /// L/H &gt;= 2.5 and ((L/H - 1)/(L/H + 10))^x below that; a block too short to be restrained
    /// (L/H &lt;= 1) is restrained only at the edge itself.
    /// </summary>
    [Serialization.CanonicalTarget("A6BBD0B6-1B84-4E35-8C11-57A6F3B43D0E", Serialization.Scope.AP4)]
    public class CDInnerLoadLHBased
    {
        #region Constructors

        // Used for serialization
        protected CDInnerLoadLHBased(Serialization.CanonicalTargetAttribute ct)
        {
        }

        public CDInnerLoadLHBased()
        {
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        public CDInnerLoadLHBased(CDInnerLoadLHBased s)
        {
        }
        #endregion

        #region Methods

        public double InnerLoad(double lh, double x)
        {
            double b = lh >= 2.5 ? (lh - 2.0) / (lh + 1.0) : (lh - 1.0) / (lh + 10.0);
            if (b <= 0.0) return x <= 0.0 ? 1.0 : 0.0;
            return Math.Pow(b, x);
        }
        #endregion
    }
}

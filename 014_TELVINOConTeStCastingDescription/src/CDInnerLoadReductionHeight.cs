namespace TELVINO.ConTeSt.CastingDescription
{
    /// <summary>
    /// The <see cref="CDInnerLoadReductionHeight"/> is the <see cref="CDFofXYZPart"/>
    /// containing the height dependent part of the inner load factor in addition to the width
    /// dependent part.
    /// </summary>
    [Serialization.CanonicalTarget("598D7A02-5757-4A68-B250-47FAB2E1C7EC", Serialization.Scope.AP4)]
    public class CDInnerLoadReductionHeight : CDFofXYZPart
    {
        #region Members and properties
        /* Members*/

        /* Properties */
        /// <summary>
        /// The fixed height.
        /// </summary>
        public double Height
        {
            // Height is stored as the X coordinate of the base part, so it stays fixed at whatever
            // value the constructor passed in.
            get
            {
                return this.X;
            }
        }
        #endregion

        #region Constructors

        // Used for serialization
        protected CDInnerLoadReductionHeight(Serialization.CanonicalTargetAttribute ct) : base(ct)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public CDInnerLoadReductionHeight(double height) : base(height, 1.0)
        {
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="s">The instance to copy from</param>
        public CDInnerLoadReductionHeight(CDInnerLoadReductionHeight s) : base(s.Height, 1.0)
        {
            this.SetTo(s);
        }
        #endregion

        #region Methods

        /* Public methods */

        public CDInnerLoadReductionHeight GetClone()
        {
            return new CDInnerLoadReductionHeight(this);
        }

        /// <summary>
        /// Adds one width row to the base table; lengths and ilrs are read as matching pairs, so
        /// they are expected to have the same count.
        /// </summary>
        public void AddWidth(double width, double[] lengths, double[] ilrs)
        {
            base.AddY(width, lengths, ilrs);
        }

        /// <summary>
        /// Looks up the factor for a width and length; the fixed height is not an argument because
        /// this instance already represents it.
        /// </summary>
        public double InnerLoadReduction(double width, double length)
        {
            return this.GetFofYZ(width, length);
        }
        #endregion
    }
}

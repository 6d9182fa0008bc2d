using System.Collections.Generic;

namespace TELVINO.ConTeSt.CastingDescription
{
    /// <summary>
    /// The breadth adjusted reduction of the inner load factor: a table over height, width and
    /// length made of one <see cref="CDInnerLoadReductionHeight"/> per height. Between heights the
    /// reduction is linearly interpolated, outside them the nearest height is used, and an empty
    /// table gives no reduction (1.0).
    /// </summary>
    [Serialization.CanonicalTarget("49253725-95DF-4E2E-A39B-A084891DF9A2", Serialization.Scope.AP4)]
    public class CDInnerLoadReduction
    {
        #region Members and properties
        /// <summary>
        /// The height parts in ascending height.
        /// </summary>
        public List<CDInnerLoadReductionHeight> Heights { get; private set; }
        #endregion

        #region Constructors

        // Used for serialization
        protected CDInnerLoadReduction(Serialization.CanonicalTargetAttribute ct)
        {
        }

        public CDInnerLoadReduction()
        {
            this.Heights = new List<CDInnerLoadReductionHeight>();
        }

        /// <summary>
        /// Copy constructor; every height part is cloned.
        /// </summary>
        public CDInnerLoadReduction(CDInnerLoadReduction s)
        {
            this.Heights = s.Heights.ConvertAll(h => h.GetClone());
        }
        #endregion

        #region Methods

        /// <summary>
        /// Adds a height part, keeping the parts sorted by height; a part for an existing height
        /// replaces it.
        /// </summary>
        public void AddHeight(CDInnerLoadReductionHeight h)
        {
            this.Heights.RemoveAll(x => x.Height == h.Height);
            int i = this.Heights.FindIndex(x => x.Height > h.Height);
            this.Heights.Insert(i < 0 ? this.Heights.Count : i, h);
        }

        public double InnerLoadReduction(double height, double width, double length)
        {
            if (this.Heights.Count == 0) return 1.0;
            if (height <= this.Heights[0].Height) return this.Heights[0].InnerLoadReduction(width, length);
            int last = this.Heights.Count - 1;
            if (height >= this.Heights[last].Height) return this.Heights[last].InnerLoadReduction(width, length);
            int i = 1;
            while (this.Heights[i].Height < height) i++;
            double r0 = this.Heights[i - 1].InnerLoadReduction(width, length);
            double r1 = this.Heights[i].InnerLoadReduction(width, length);
            return r0 + (r1 - r0) * (height - this.Heights[i - 1].Height) / (this.Heights[i].Height - this.Heights[i - 1].Height);
        }
        #endregion
    }
}

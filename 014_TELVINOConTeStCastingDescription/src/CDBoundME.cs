using System.Collections.Generic;

using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.StructureGeometry;

namespace TELVINO.ConTeSt.CastingDescription
{
    /// <summary>
    /// The <see cref="CDBoundME"/> is used to describe moisture related parameters
    /// for the <see cref="CDBlockBound"/> to which it belongs as a member.
    /// </summary>
    [Serialization.CanonicalTarget("3ED39F54-7803-4B5D-AD32-F5C02BA8924D", Serialization.Scope.AP4)]
    public class CDBoundME
    {
        #region Members and properties
        /* Members*/
        private double timeFrom;

        /* Properties */

        /// <summary>
        /// Gets the <see cref="CDBlockBound"/> owning this <see cref="CDBoundME"/>
        /// </summary>
        public CDBlockBound Bound
        {
            // Set only in the constructor; the serialization constructor leaves it for the
            // deserializer to fill.
            get;
            private set;
        }

        public CDAbsBound.BoundVisibility Visibility { get; set; }

        public double TimeFrom
        {
            get { return timeFrom; }
            set { timeFrom = value; }
        }

        /// <summary>
        /// Non-null if the <see cref="Bound"/>  supports visibility (not free) and an equalization depth can be calculated.
        /// </summary>
        public CDAbsMEBoundHandling Handling { get; set; }

        #endregion

        #region Constructors

        // Used for serialization
        protected CDBoundME(Serialization.CanonicalTargetAttribute ct) { }

        /// <summary>
        /// Constructor
        /// </summary>
        public CDBoundME(CDBlockBound bb)
        {
            this.Bound = bb;
            this.Handling = null;
        }
        #endregion

        #region Methods
        /* Public methods */

        public string VisibilityDescr
        {
            get
            {
                // Both VisibleUntil and VisibleBetween are reported with the same overlap error
                // text as Incompatible.
                switch(this.Visibility)
                {
                    case CDAbsBound.BoundVisibility.VisibleUntil:
                    case CDAbsBound.BoundVisibility.VisibleBetween:
                    case CDAbsBound.BoundVisibility.Incompatible:
                        return Xlator.X("Fel: betongpåfyllning överlappar i tid");
                    case CDAbsBound.BoundVisibility.Invisible:
                        return Xlator.X("Osynlig (full fuktkontakt)");
                    case CDAbsBound.BoundVisibility.Visible:
                        return Xlator.X("Kompletterande fuktrand");
                    case CDAbsBound.BoundVisibility.VisibleFrom:
                        return string.Format(Xlator.X("Kompletterande fuktrand från {0:F2}(h)"), this.TimeFrom);
                    default:
                        return "";

                }
            }
        }

        /// <summary>
        /// Checks visibility and updates if necessary
        /// </summary>
        /// <remarks>
        /// Adaption by extending classes is allowed, but must always call the super class method first.
        /// </remarks>
        public virtual void CheckVisibility(bool isfree)
        {
            // The non-short-circuit & evaluates both operands; the handling is dropped only when
            // the bound is invisible and the block is free.
            if(this.Visibility == CDAbsBound.BoundVisibility.Invisible & isfree) // Invisible --> Detach and remove bound ME member if free block!
            {
                if(this.Handling != null)
                {
                    // The bound is unregistered from the handling's reference manager before the
                    // link is cleared, so the manager does not keep a stale reference to it.
                    this.Handling.RefManager.Detach(this);
                }
                this.Handling = null;
            }
        }

        /// <summary>
        /// Detaches from objects.
        /// </summary>
        public virtual void Detach()
        {
            // Repeated calls do nothing once Handling is null.
            if (this.Handling != null)
            {
                this.Handling.RefManager.Detach(this);
                this.Handling = null;
            }
        }

        public virtual void GetRepDescr(List<MIReportTextRow> listrows, int curtab)
        {
            if(this.Handling != null)
            {
                listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.X("Kompletterande randtyp som ersätter blockkontakt i fuktberäkning : {0}"),this.Handling.ToString()),curtab));
            }
        }
        #endregion
    }
}

using System.Collections.Generic;

using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.CastingDescription
{
    /// <summary>
    /// The <see cref="CDRestraintPLS"/> is used to describe restraints for translations
    /// and rotations.<br />
    /// 
    /// Restraints for translations and rotations in the same axis (one horizontal and
    /// one vertical) are always lumped together to one three dimensional spring or damper, i.e.
    /// it is not allowed to let a block be free for translation and non-free for rotation in the
    /// same axis.
    /// </summary>
    [Serialization.CanonicalTarget("795F76AC-F754-4EC3-85E4-192504ED015C", Serialization.Scope.AP4)]
    public class CDRestraintPLS
    {
        #region Members and properties
        /* Members*/


        /// <summary>
        /// Gets or sets the info for the restraint for translation
        /// </summary>
        public CDRestraintPart Translation { get; set; }

        /// <summary>
        /// Gets or sets the info for horizontal rotation
        /// </summary>
        public CDRestraintPart RotationHorz { get; set; }

        /// <summary>
        /// Gets or sets the info for vertical rotation
        /// </summary>
        public CDRestraintPart RotationVert { get; set; }
        #endregion

        #region Constructors

        // Used for serialization
        protected CDRestraintPLS(Serialization.CanonicalTargetAttribute ct)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CDRestraintPLS"/> class.
        /// </summary>
        public CDRestraintPLS()
        {
            // Every degree of freedom starts as a separate part with full restraint.
            this.Translation = new CDRestraintPart();
            this.RotationHorz = new CDRestraintPart();
            this.RotationVert = new CDRestraintPart();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CDRestraintPLS"/> class.
        /// </summary>
        /// <param name="s">The instance to copy from</param>
        public CDRestraintPLS(CDRestraintPLS s)
        {
            this.SetTo(s);
        }
        #endregion

        #region Methods

        /* Public methods */
        public void SetTo(CDRestraintPLS s)
        {
            // A null source part is copied as null, but GetRepDescr calls every part directly, so
            // reporting expects all three parts to be non-null.
            this.Translation = s.Translation == null ? null : new CDRestraintPart(s.Translation);
            this.RotationHorz = s.RotationHorz == null ? null : new CDRestraintPart(s.RotationHorz);
            this.RotationVert = s.RotationVert == null ? null : new CDRestraintPart(s.RotationVert);
        }

        public CDRestraintPLS GetClone()
        {
            return new CDRestraintPLS(this);
        }

        public void GetRepDescr(List<MIReportTextRow> listrows, int curtab)
        {
            // The report order is fixed as translation, then horizontal rotation, then vertical
            // rotation, each with its details indented one level deeper.
            listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.X("Translation:"), curtab));
            this.Translation.GetRepDescr(listrows, curtab + 1);

            listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.X("Rotation horisontell:"), curtab));
            this.RotationHorz.GetRepDescr(listrows, curtab + 1);
            listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.X("Rotation vertikal:"), curtab));
            this.RotationVert.GetRepDescr(listrows, curtab + 1);
        }

        #endregion

        #region Private methods
        #endregion
    }
}

using System.Collections.Generic;

using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.CastingDescription
{
    /// <summary>
    /// The <see cref="CDBlockStress"/> is used to describe stress calculation parameters for the block
    /// </summary>
    [Serialization.CanonicalTarget("0C488CD1-4C05-452A-AC15-35D1391DAADE", Serialization.Scope.AP4)]
    public class CDBlockStress
    {
        #region Members and properties

        /// <summary>
        /// Gets the <see cref="CDBlock"/> owning this <see cref="CDBlockStress"/> description element
        /// </summary>
        public CDBlock Block { get; private set; }

        /// <summary>
        /// Created in the public constructor; an instance built through the serialization path gets
        /// it from the deserializer instead.
        /// </summary>
        public CDInnerLoad InnerLoad { get; set; }
        #endregion

        #region Constructors

        // Used for serialization
        protected CDBlockStress(Serialization.CanonicalTargetAttribute ct) { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="b">Gets the <see cref="CDBlock"/> owning this <see cref="CDBlockStress"/> description element</param>
        public CDBlockStress(CDBlock b)
        {
            this.Block = b;
            this.InnerLoad = new CDInnerLoad();
        }
        #endregion

        #region Methods
        /* Public methods */

        public void CheckForComputation(List<string> errors)
        {
        }

        /// <summary>
        /// Detaches from objects.
        /// </summary>
        public void Detach()
        {
        }

        /// <summary>
        /// Writes nothing when the block does not take part in the stress calculation. Block and
        /// InnerLoad must be set before this is called.
        /// </summary>
        public void GetRepDescr(List<MIReportTextRow> listrows, int curtab)
        {
            if (this.Block.IsStress)
            {
                listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.X("Deltar i spänningsberäkningen"), curtab));
                this.InnerLoad.GetRepDescr(listrows, curtab + 1);
            }
        }
        #endregion
    }
}

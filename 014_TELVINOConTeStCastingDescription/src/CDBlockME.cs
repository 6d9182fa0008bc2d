using System.Collections.Generic;

using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.StructureGeometry;

namespace TELVINO.ConTeSt.CastingDescription
{
    /// <summary>
    /// The <see cref="CDBlockME"/> is used to describe moisture and equalization parameters for the block
    /// </summary>
    /// <remarks>
    /// This is an element within a volume element which has parameters that determines
    /// how the volume element should be castingly described, and how the volume
    /// element parameters are computed. The <see cref="CDBlockME"/> element
    /// is capable of describing element parameters for the <see cref="CDBlock"/>.
    /// </remarks>
    [Serialization.CanonicalTarget("49115A38-4AB3-4583-9775-60938E25C0D8", Serialization.Scope.AP4)]
    public class CDBlockME
    {
        #region Members and properties
        /* Members*/

        /* Properties */

        /// <summary>
        /// Gets the <see cref="CDBlock"/> owning this <see cref="CDBlockME"/> description element
        /// </summary>
        public CDBlock Block { get; private set; }

        /// <summary>
        /// Initial moisture level (RH %)
        /// </summary>
        public double StartRH { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="CDBdHBottomYC"/>
        /// </summary>
        public CDBdHBottomYC ControlBbHEquDepth { get; set; }

        /// <summary>
        /// Set only by CheckForComputation when ControlBbHEquDepth is non-null; otherwise it keeps
        /// its previous value.
        /// </summary>
        public double EquDepth { get; set; }

        #endregion

        #region Constructors

        // Used for serialization
        protected CDBlockME(Serialization.CanonicalTargetAttribute ct) { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="b">Gets the <see cref="CDBlock"/> owning this <see cref="CDBlockME"/> description element</param>
        public CDBlockME(CDBlock b)
        {
            this.Block = b;
            // The starting relative humidity is 80 %.
            this.StartRH = 80.0;
        }
        #endregion

        #region Methods
        /* Public methods */
        public void CheckBoundVisibility(CDCastingDescription cd, bool isfree)
        {
            //If the block is supporting then it is not possible to be incompatible with something else
            //however, if the block is free then any subsequent block can become supporting and this removes
            //invisibility on our bounds which cares about the difference between milestone and removal times.
            if (!this.Block.SupportMoist)
            {
                // A block that does not support moisture hides all of its boundaries, whatever
                // lies on the other side.
                foreach(var b in this.Block.Boundaries)
                {
                    b.Moist.Visibility = CDAbsBound.BoundVisibility.Invisible;
                }
            }
            else
            {
                foreach(var b in this.Block.Boundaries)
                {
                    SGBlock osb = b.GetOtherSideBlock();

                    // A boundary with no block on its other side is hidden in the moisture
                    // calculation.
                    if(osb == null)
                    {
                        b.Moist.Visibility = CDAbsBound.BoundVisibility.Invisible;
                        continue;
                    }

                    // cd.BlockMapping must contain an entry for the other-side block, otherwise
                    // the lookup fails.
                    if (cd.BlockMapping[osb].SupportMoist) //This is also true also if the block itself is free...
                    {
                        //Bound is invisible if it has supporting contact with a supporting block.
                        b.Moist.Visibility = CDAbsBound.BoundVisibility.Invisible;
                    }
                    else
                    {
                        //Bound is visible if it has supporting contact with a finite block or
                        //if it has supporting contact with a free block.
                        b.Moist.Visibility = CDAbsBound.BoundVisibility.Visible;
                    }
                }
            }
        }

        /// <summary>
        /// CHecks, updates and propagates stuff which is only known when computing
        /// the casting description (and thus not at setup).
        /// </summary>
        public void CheckForComputation(List<string> errors)
        {
            // NonRemove gives an equalization depth of 40; every other FWType gives 20.
            if (this.ControlBbHEquDepth != null)
            {
                this.EquDepth = this.ControlBbHEquDepth.FWType == CDBdHBottomYC.FWTypeEnum.NonRemove ? 40 : 20;
            }
        }

        /// <summary>
        /// Detaches from objects.
        /// </summary>
        public void Detach()
        {
        }
        #endregion

        #region Private methods
        #endregion

        public void GetRepDescr(List<MIReportTextRow> listrows, int curtab)
        {
            // The label is taken from the StartRH variable's name instead of a translated literal.
            listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(VariableHandler.StartRH.Name + ": {0}", VariableHandler.StartRH.FormatWithUnit(this.StartRH)), curtab));
        }
    }
}

/*
 * Describes the restraint on one degree of freedom as a kind (full, factor or zero), a factor and
 * a limit kind. ResultingFactor reduces the kind and factor to a single number. GetRepDescr writes
 * a report row for the kind, and SetTo, the copy constructor and GetClone copy all three fields.
 */
using System.Collections.Generic;

using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.CastingDescription
{
    /// <summary>
    /// The <see cref="CDRestraintPart"/> is used to represent restraints for various degrees of freedom.
    /// </summary>
    [Serialization.CanonicalTarget("1EA4A561-6AC4-4600-8C70-C23044F07711", Serialization.Scope.AP4)]
    public class CDRestraintPart
    {
        #region Members and properties
        /* Members*/

        /// <summary>
        /// Gets or sets the <see cref="RestraintTypeEnum"/> 
        /// </summary>
        public RestraintTypeEnum RestraintType;

        /// <summary>
        /// Gets or sets the <see cref="Factor"/> in % of full restraint, if no full restraint is given.
        /// </summary>
        public double Factor;

        /// <summary>
        /// Gets or sets <see cref="RestraintLimitTypeEnum"/>.
        /// </summary>
        public RestraintLimitTypeEnum LimitType;
        #endregion

        #region Constructors

        // Used for serialization
        protected CDRestraintPart(Serialization.CanonicalTargetAttribute ct)
        {
            // Only the limit kind is set here. If deserialization does not fill them,
            // RestraintType stays at its first member, Full, and Factor stays at 0.0.
            this.LimitType = RestraintLimitTypeEnum.NoLimit;
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public CDRestraintPart()
        {
            this.RestraintType = RestraintTypeEnum.Full;
            // While the type is Full, this default factor of 0.5 is stored but ignored by
            // ResultingFactor.
            this.Factor = 0.5;
            this.LimitType = RestraintLimitTypeEnum.NoLimit;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="s"></param>
        public CDRestraintPart(CDRestraintPart s)
        {
            this.SetTo(s);
        }
        #endregion

        #region Methods

        /* Public methods */

        public void SetTo(CDRestraintPart s)
        {
            this.RestraintType = s.RestraintType;
            this.Factor = s.Factor;
            this.LimitType = s.LimitType;
        }
        /// <summary>
        /// Sets all three fields at once, with no check that the factor fits the chosen kind.
        /// </summary>
        public void SetTo(RestraintTypeEnum type, double factor, RestraintLimitTypeEnum limit)
        {
            this.RestraintType = type;
            this.Factor = factor;
            this.LimitType = limit;
        }

        public CDRestraintPart GetClone()
        {
            return new CDRestraintPart(this);
        }

        /// <summary>
        /// Full gives 1.0, Zero gives 0.0, and any other kind returns Factor. For example, Factor
        /// kind with a factor of 0.3 gives 0.3, while Full with a factor of 0.5 still gives 1.0.
        /// </summary>
        public double ResultingFactor
        {
            get
            {
                switch (this.RestraintType)
                {
                    case RestraintTypeEnum.Full:
                        return 1.0;
                    case RestraintTypeEnum.Zero:
                        return 0.0;
                    default:
                        return this.Factor;

                }
            }
        }

        public void GetRepDescr(List<MIReportTextRow> listrows, int curtab)
        {
            switch (this.RestraintType)
            {
                case RestraintTypeEnum.Full:
                    listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.X("Fullt mothåll")), curtab));
                    break;
                case RestraintTypeEnum.Zero:
                    listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.X("Fri rörelse")), curtab));
                    break;
                case RestraintTypeEnum.Factor:
                    // The factor row is written at curtab + 1, one level deeper than the rows for
                    // the Full and Zero kinds.
                    MIReportTextRow.RepOut(VariableHandler.RestraintFactor, this.Factor, listrows, curtab + 1);
                    break;
            }
        }
        #endregion

        #region Enums

        [Serialization.CanonicalTarget("937D9023-0FE4-4B21-A1FF-FB1F153C3394", Serialization.Scope.AP4)]
        public enum RestraintLimitTypeEnum
        {
            NoLimit,
            NonZero,
            Zero,
            Full
        }

        /// <summary>
        /// The order here also sets the default for uninitialized fields, because the first member,
        /// Full, is the enum's zero value.
        /// </summary>
        [Serialization.CanonicalTarget("97BB5B18-EB0A-4BBA-AD24-A12345EB195C", Serialization.Scope.AP4)]
        public enum RestraintTypeEnum
        {
            Full,
            Factor,
            Zero
        }
        #endregion
    }
}

/*
 * Abstract base for requirements checked on a casting. Each requirement carries an IsUsed flag and
 * a SimType fixed at construction, which default to used and CDSimTypeEnum.Temp. Name and
 * ReqLevelName return empty strings unless overridden, ResultName and ToString fall back to Name,
 * and CheckForComputation does nothing by default.
 */
using System.Collections.Generic;

using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.CastingDescription
{
    [CanonicalTargetAttribute("400FD124-7A99-4B78-B0FC-B894E6A00FAC", Scope.Home)]
    public abstract class CDAbsRequirement
    {
        #region Properties

        public bool IsUsed { get; set; }
        /// <summary>
        /// Private setter: only the public constructor assigns it, and the attribute constructor
        /// leaves the enum's default value.
        /// </summary>
        public CDSimTypeEnum SimType { get; private set; }

        #endregion

        #region Constructors and initialization

        protected CDAbsRequirement(CanonicalTargetAttribute ct)
        {}

        public CDAbsRequirement(bool used = true, CDSimTypeEnum simtype = CDSimTypeEnum.Temp)
        {
            IsUsed = used;
            SimType = simtype;
        }

        #endregion
      
        #region Inherited methods

        public virtual string Name
        {
            get { return ""; }
        }

        public virtual string ReqLevelName
        {
            get { return ""; }
        }

        /// <summary>
        /// Subclasses overriding only Name get the same text here.
        /// </summary>
        public virtual string ResultName
        {
            get { return Name; }
        }

        public override string ToString()
        {
            return Name;
        }

        #endregion

        /// <summary>
        /// Receives the block being computed so overrides can validate against it; errors are
        /// appended, not thrown.
        /// </summary>
        public virtual void CheckForComputation(List<string> errors, CDBlock block)
        {
        }

    }
}

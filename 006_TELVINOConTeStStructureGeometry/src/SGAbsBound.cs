using System.Collections.Generic;

using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc;

namespace TELVINO.ConTeSt.StructureGeometry
{
    /// <summary>
    /// This class defines the abstract behaviour of a structure
    /// boundary (= a border between two structures).
    /// </summary>
    [CanonicalTarget("F61641E9-608A-41CE-A2EC-66DE05AB72C3", Scope.ObjectSerialization)]
    public class SGAbsBound
    {
        /// <summary>
        /// Set only by the public constructor; it stays null after canonical construction until the
        /// stored data fills it.
        /// </summary>
        private SGBlock theBlock;

        /// <summary>
        /// Like the block, this is null until set by the public constructor or by deserialization.
        /// </summary>
        private NGName theName;

        /// <summary>
        /// Block the bound belongs to
        /// </summary>
        public SGBlock Block
        {
            get { return theBlock; }
        }

        /// <summary>
        /// Name of the bound.
        /// </summary>
        public NGName Name
        {
            get { return theName; }
        }

        /// <summary>
        /// Tag the bound with an object
        /// </summary>
        [CanonicalExclude]
        public object Tag { get; set; }

        /// <summary>
        /// Canonical constructor. DO NOT USE!
        /// </summary>
        protected SGAbsBound(CanonicalTargetAttribute ct) { }

        /// <summary>
        /// Public constructor.
        /// </summary>
        /// <param name="bl">Block the bound belongs to</param>
        /// <param name="name">Name of bound</param>
        public SGAbsBound(SGBlock bl, string name)
        {
            // The plain string is wrapped in NGName here, so callers never pass an NGName
            // directly.
            theName = new NGName(name);
            theBlock = bl;
        }

        /// <summary>
        /// Add the report description of the bound to a list of report rows.
        /// </summary>
        /// <param name="listrows">rows of the report</param>
        /// <param name="curtab">current indentation</param>
        public virtual void GetRepDescr(List<MIReportTextRow> listrows, int curtab)
        {
            // do nothing
        }
    }
}

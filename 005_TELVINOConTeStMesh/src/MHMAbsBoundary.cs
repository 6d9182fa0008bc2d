using System.Collections.Generic;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.Mesh
{
    /// <summary>
    /// This class representes a boundary consisting of line-segments that, for mesh-purposes only, are fixed.
    /// And for which elements are given a right and left side.
    /// </summary>
    [CanonicalTarget("62628833-68F1-4144-B773-698096EE4846", Scope.GlobalAssemblyCache)]
    public abstract class MHMAbsBoundary
    {
        #region Attributes

        /// <summary>
        /// The segments of this <see cref="MHMAbsBoundary"/>.
        /// </summary>
        protected List<MHMBoundSeg> listSegs;

        /// <summary>
        /// The segments of this <see cref="MHMAbsBoundary"/>.
        /// </summary>
        public List<MHMBoundSeg> ListSegs
        {
            // The live list is returned, so callers that add or clear segments change this
            // boundary directly.
            get { return listSegs; }
        }

        /// <summary>
        /// Extra properties, not serialized.
        /// </summary>
        [CanonicalExclude]
        public object Tag { get; set; }

        #endregion

        /// <summary>
        /// Empty constructor needed for deserialization.
        /// </summary>
        /// <param name="ct"></param>
        protected MHMAbsBoundary(CanonicalTargetAttribute ct)
        {
        }

        /// <summary>
        /// Create an empty boundary. Segments will be added later.
        /// </summary>
        public MHMAbsBoundary()
        {
            // Segments are added by the derived classes. The list is created here but not by the
            // deserialization constructor, which relies on the serializer to fill the field.
            listSegs = new List<MHMBoundSeg>();
        }
    }
}

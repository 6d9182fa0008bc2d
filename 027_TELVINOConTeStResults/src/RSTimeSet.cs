using TELVINO.ConTeSt.Serialization;
using System.Collections.Generic;
using System.Linq;

namespace TELVINO.ConTeSt.Results
{
    /// <summary>
    /// Represents time set
    /// </summary>
    [CanonicalTarget("9807EED8-E80F-425A-8000-307F9574D540", Scope.Global /* Types compatible with Serializer */)]
    public class RSTimeSet
    {
        /// <summary>
        /// Stores time points.
        /// </summary>
        public List<float> ListTimePoints { get; private set; }

        /// <summary>
        /// Represents the first point.
        /// </summary>
        public float Min
        {
            get
            {
                // An empty or missing list reports 0 as the first point, so an empty set spans 0
                // to 1 rather than a zero-width range.
                if (ListTimePoints != null && ListTimePoints.Count != 0) 
                {
                    // The list is read as already ordered; the first entry is taken as the minimum
                    // without searching for it.
                    return this.ListTimePoints[0];
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Represents the last point.
        /// </summary>
        public float Max
        {
            get
            {
                if (ListTimePoints != null && ListTimePoints.Count != 0)
                {
                    return this.ListTimePoints.Last();
                }
                else
                {
                    // An empty set reports 1 as the last point, so Max minus Min is 1 and never
                    // zero when no points exist.
                    return 1;
                }
            }
        }

        /// <summary>
        /// Base constructor is not used. Another constructor must be defined.
        /// </summary>
        /// <param name="ct"></param>
        protected RSTimeSet(CanonicalTargetAttribute ct) { }
        
        /// <summary>
        /// Constructs a new RSTimeSet
        /// </summary>
        public RSTimeSet() : base()
        {
            // The list starts empty, so Min and Max give 0 and 1 until points are added.
            ListTimePoints = new List<float> { };
        }

        /// <summary>
        /// Clears the ListTimePoints.
        /// </summary>
        public void Clear()
        {
            // The list object itself is kept, so callers holding a reference to ListTimePoints see
            // it emptied.
            ListTimePoints.Clear();
        }
    }
}

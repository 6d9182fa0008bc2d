using System;
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.Mesh
{
    /// <summary>
    /// This class is a basic constituent of the mesh.
    /// </summary>
    [CanonicalTarget("01D56FD3-BDEC-444D-ADF7-B0501FEDF5CD", Scope.GlobalAssemblyCache)]
    public class MHMElement : GAbsTri
    {
        #region Attributes

        /// <summary>
        /// The mesh-block that this element belongs to.
        /// </summary>
        private MHMBlock mBlock;

        /// <summary>
        /// The mesh-block that this element belongs to.
        /// </summary>
        public MHMBlock MBlock
        {
            get { return mBlock; }
        }

        /// <summary>
        /// The points that makes up this finite element.
        /// </summary>
        private MHMPoint[] thePoints;

        /// <summary>
        /// The points that makes up this finite element.
        /// </summary>
        public MHMPoint[] Points
        {
            get { return thePoints; }
        }

        /// <summary>
        /// Any finite element on any side of this element may be null.
        /// </summary>
        [CanonicalExclude]
        private MHMElement[] theElements;

        /// <summary>
        /// Any finite element on any side of this element may be null.
        /// </summary>
        public MHMElement[] Elements
        {
            get { return theElements; }
        }

        /// <summary>
        /// Any <see cref="MHMBoundSeg"/> on any side of this element may be null.
        /// </summary>
        private MHMBoundSeg[] theBoundSegs;

        /// <summary>
        /// Any <see cref="MHMBoundSeg"/> on any side of this element may be null.
        /// </summary>
        public MHMBoundSeg[] BoundSegs
        {
            get { return theBoundSegs; }
        }

        /// <summary>
        /// Evaluated in MYC analysis as the moment when this element is filled with concrete.
        /// When setting the value, the wakeup-time of each point is lowered to it if it is later or not set.
        /// </summary>
        private double wakeupTime;

        /// <summary>
        /// Evaluated in MYC analysis as the moment when this element is filled with concrete.
        /// When setting the value, the wakeup-time of each point is lowered to it if it is later or not set.
        /// </summary>
        public double WakeupTime
        {
            get { return wakeupTime; }
            set
            {
                wakeupTime = value;
                foreach (MHMPoint p in thePoints)
                {
                    // A point wakes at the earliest time of any element using it. NaN counts as
                    // not yet set.
                    if (double.IsNaN(p.WakeupTime) || p.WakeupTime > wakeupTime) p.WakeupTime = wakeupTime;
                }
            }
        }

        /// <summary>
        /// This is where the stresses will be allocated.
        /// The resultindex property in MYC elements in the <see cref="MHMesh"/>.
        /// </summary>
        private int resultIndex;

        /// <summary>
        /// This is where the stresses will be allocated.
        /// The resultindex property in MYC elements in the <see cref="MHMesh"/>.
        /// </summary>
        public int ResultIndex
        {
            get { return resultIndex; }
            set { resultIndex = value; }
        }

        public bool IsMoist
        {
            get { return MBlock.IsMoist; }
        }


        /// <summary>
        /// If this element has moist and pore liquid saturation pressure
        /// </summary>
        public bool IsPLS
        {
            get { return MBlock.IsPLS; }
        }

        /// <summary>
        /// Extra properties, not serialized.
        /// </summary>
        [CanonicalExclude]
        public object Tag { get; set; }



        /// <summary>
        /// Implementet IGAbsTri
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public override GPoint P(int i)
        {
            return thePoints[i];
        }
        #endregion

        /// <summary>
        /// Empty constructor needed for deserialization.
        /// </summary>
        /// <param name="ct"></param>
        protected MHMElement(CanonicalTargetAttribute ct)
        {
            // Boundary segments are not created here because they are serialized. Neighbours are
            // excluded from serialization and must be rebuilt.
            theElements = new MHMElement[3];
        }

        /// <summary>
        /// Create an element with 3 defined points. No other elements, or boundaries are attached to this element.
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <param name="p3"></param>
        /// <param name="mb"></param>
        public MHMElement(MHMPoint p1, MHMPoint p2, MHMPoint p3, MHMBlock mb)
        {
            mBlock = mb;

            thePoints = new MHMPoint[] { p1, p2, p3 };
            // Registers the element with its corners, which is what neighbour search later relies
            // on.
            foreach (MHMPoint i in thePoints) i.Attach(this);

            theElements = new MHMElement[3];
            theBoundSegs = new MHMBoundSeg[3];
        }

        #region Supplying methods for smoothing of mesh. 
        /// <summary>
        /// The passed point is on this element. 
        /// The sum is contributed to with the points of this element 
        /// other than the passed point "skip"
        /// </summary>
        /// <param name="oldsum"></param>
        /// <param name="skip"></param>
        /// <returns></returns>
        public GPoint ContributeToSmooting(GPoint oldsum, MHMPoint skip)
        {
            GPoint result = oldsum;
            for (int i = 0; i < 3; i++) if (thePoints[i] != skip) result += thePoints[i];
            return result;
        }

        /// <summary>
        /// Allocate the other two points in sorted order to to list. "sorted" is used to
        /// get reproduceability.
        /// </summary>
        /// <param name="list"></param>
        /// <param name="skip"></param>
        public void AddPoints(List<MHMPoint> list, MHMPoint skip)
        {
            int i;
            // If skip is not a corner, i ends at 3 and the modulo makes it behave as if skip were
            // corner 0.
            for (i = 0; i < 3; i++) if (thePoints[i] == skip) break;
            if (!list.Contains(thePoints[(i + 1) % 3])) list.Add(thePoints[(i + 1) % 3]);
            if (!list.Contains(thePoints[(i + 2) % 3])) list.Add(thePoints[(i + 2) % 3]);
        }

        /// <summary>
        /// Is the point p in this element?
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public bool HasPoint(MHMPoint p)
        {
            return thePoints.Contains(p);
        }
        #endregion

        #region Preparation of Connectivity Matrix
        /// <summary>
        /// Side i is shared with other element. 
        /// All sides without neighbours will be
        /// left as null.
        /// </summary>
        public void ConnectToElement(MHMElement el, MHMPoint p1, MHMPoint p2)
        {
            for (int i = 0; i < 3; i++)
            {
                // Neighbour slot k is the side opposite corner k. The caller passes the shared
                // side in this element's own corner order.
                if (p1 == Points[i] && p2 == Points[(i + 1) % 3])
                {
                    theElements[(i + 2) % 3] = el;
                    return;
                }
            }
        }

        /// <summary>
        /// Go through all elements on all sides that are null and test if they
        /// are attached to a neighbour. If found set side/element to neighbour and 
        /// call Connectto Element for the neighbout as well.
        /// </summary>
        public void ConnectToElements()
        {
            for (int i = 0; i < 3; i++)
            {
                if (theElements[i] == null)
                {
                    MHMElement found = null;
                    // The neighbour across side i is another element shared by both corners of
                    // that side. If more than one is found, the last match wins.
                    foreach (MHMElement el in Points[(i + 1) % 3].ListElements)
                    {
                        if (el != this)
                        {
                            foreach (MHMElement el2 in Points[(i + 2) % 3].ListElements)
                            {
                                if (el == el2)
                                {
                                    found = el2;
                                    break;
                                }
                            }
                        }
                    }
                    if (found != null)
                    {
                        theElements[i] = found;
                        // Sets the link on the neighbour as well, with the side's corners reversed
                        // to match its orientation.
                        found.ConnectToElement(this, Points[(i + 2) % 3], Points[(i + 1) % 3]);
                    }
                }
            }
        }

        /// <summary>
        /// Attached this element to all points on it.
        /// </summary>
        public void AttachToPoints()
        {
            foreach (MHMPoint p in thePoints) p.Attach(this);
        }

        /// <summary>
        /// Detach this element to all points on it.
        /// </summary>
        public void DetachFromPoints()
        {
            foreach (MHMPoint p in thePoints) p.Detach(this);
        }


        /// <summary>
        /// Is this element connected to a boundary-segment? Then side connect and let
        /// the boundary segment have a reference.
        /// </summary>
        /// <param name="bs"></param>
        public void ConnectToBoundSeg(MHMBoundSeg bs)
        {
            if (bs == null) return;
            //check order, this should always be true.
            if ((Points[0] == bs.MP1 && Points[1] == bs.MP2) || (Points[0] == bs.MP2 && Points[1] == bs.MP1)) theBoundSegs[2] = bs;
            else if ((Points[1] == bs.MP1 && Points[2] == bs.MP2) || (Points[1] == bs.MP2 && Points[2] == bs.MP1)) theBoundSegs[0] = bs;
            else if ((Points[2] == bs.MP1 && Points[0] == bs.MP2) || (Points[2] == bs.MP2 && Points[0] == bs.MP1)) theBoundSegs[1] = bs;
        }

        /// <summary>
        /// BoundSegments assumes this element on the proper side.
        /// </summary>
        public void ConnectBoundSegs()
        {
            foreach (MHMBoundSeg bs in theBoundSegs)
            {
                if (bs != null) bs.ConnectToElement(this);
            }
        }

        /// <summary>
        /// Add the boundary-segments of this element to the list.
        /// </summary>
        /// <param name="list"></param>
        public void CollectBoundSegs(List<MHMBoundSeg> list)
        {
            foreach (MHMBoundSeg bs in theBoundSegs) if (bs != null) list.Add(bs);
        }



        #endregion

        /// <summary>
        /// This is an MHObject and hence testing for equal instances are sufficient.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // Equality is by reference. A constant hash keeps hashing consistent with that but
            // puts every element in one bucket.
            return this == obj;
        }

        /// <summary>
        /// Constant hash code, equality is by instance.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            return 0;
        }

        /// <summary>
        /// Compares elements by instance.
        /// </summary>
        private class ElementComparer : IEqualityComparer<MHMElement>
        {
            public bool Equals(MHMElement x, MHMElement y)
            {
                return x == y;
            }

            public int GetHashCode(MHMElement product)
            {
                return 0;
            }
        }
    }
}

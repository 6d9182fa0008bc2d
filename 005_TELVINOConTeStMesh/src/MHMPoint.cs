/*
 * Represents a mesh point that knows the elements attached to it, whether it may be moved, a
 * wakeup time and its index in the calculation. Attach and Detach maintain the element list.
 * GetIndexList and GetMoistIndexList walk the attached elements' points to collect sorted,
 * distinct calculation indices, so CalcIndex must be set on every neighbouring point first.
 * Assigning a cable pins the point.
 */
namespace TELVINO.ConTeSt.Mesh
{
    using TELVINO.ConTeSt.Serialization;
    using System.Collections.Generic;
    using TELVINO.ConTeSt.FloatGeometry2D;
    using TELVINO.ConTeSt.StructureGeometry;
    using TELVINO.ConTeSt.CastingDescription;

    [CanonicalTarget("D4D57F54-0316-4A85-9DF7-9835511B2B2C")]
    public class MHMPoint : GPoint
    {
        [CanonicalExclude]
        private List<MHMElement> listElements;
        private bool isMoveable;
        private double wakeupTime;
        private int calcIndex;
        private SGCable theCable;

        public System.Collections.Generic.List<MHMElement> ListElements
        {
            get { return listElements; }
        }

        public bool IsMoveable
        {
            get { return isMoveable; }
        }

        public double WakeupTime
        {
            get { return wakeupTime; }
            set { wakeupTime = value; }
        }

        public int CalcIndex
        {
            get { return calcIndex; }
            set { calcIndex = value; }
        }

        public SGCable Cable
        {
            get { return theCable; }
            set
            {
                theCable = value;
                // Any assignment, null included, makes the point fixed. Only the public
                // constructor can make a point moveable.
                isMoveable = false;
            }
        }

        /// <summary>
        /// This constructor only creates the element list, so isMoveable stays false.
        /// </summary>
        protected MHMPoint(CanonicalTargetAttribute ct)
            : base(ct)
        {
            listElements = new List<MHMElement>();
        }

        public MHMPoint(GAbsPoint p, bool ismoveable = true)
            : base(p)
        {
            isMoveable = ismoveable;
            listElements = new List<MHMElement>();
        }

        public void Attach(MHMElement e)
        {
            // The Contains check keeps the list free of duplicates at the cost of a linear scan.
            if (listElements.Contains(e)) return;
            listElements.Add(e);
        }

        public void Detach(MHMElement e)
        {
            listElements.Remove(e);
        }

        /// <summary>
        /// Collects CalcIndex from every point of every attached element, without duplicates, in
        /// ascending order. Example: elements with point indices {3,5,7} and {5,7,9} give
        /// [3,5,7,9]. A point with no elements gives an empty list.
        /// </summary>
        public List<int> GetIndexList()
        {
            List<int> listind = new List<int>();
            foreach (MHMElement me in listElements)
            {
                foreach (MHMPoint mp in me.Points)
                {
                    if (listind.Contains(mp.CalcIndex)) continue;
                    listind.Add(mp.CalcIndex);
                }
            }
            listind.Sort();
            return listind;
        }

        /// <summary>
        /// Only of interest for moist problems
        /// </summary>
        public List<int> GetMoistIndexList(int numofnonmenodes)
        {
            // Returns null, not an empty list, when this point's own index lies below the
            // threshold, so callers must check for null.
            if (CalcIndex < numofnonmenodes)
                return null;
            List<int> listind = new List<int>();
            foreach (MHMElement me in listElements)
            {
                foreach (MHMPoint mp in me.Points)
                {
                    // Indices below the threshold are skipped and the rest are shifted down by it.
                    // Example: threshold 10 and neighbour indices 8, 12 and 15 give [2,5].
                    if (mp.CalcIndex < numofnonmenodes) continue;
                    if (listind.Contains(mp.CalcIndex - numofnonmenodes)) continue;
                    listind.Add(mp.CalcIndex - numofnonmenodes);
                }
            }
            listind.Sort();
            return listind;
        }

        public bool IsMoist(CDCastingDescription cd)
        {
            foreach (MHMElement me in listElements)
            {
                // Returns true at the first attached element that reports IsMoist. A point with no
                // elements gives false.
                if (me.IsMoist) return true;
            }
            return false;
        }

        public bool IsPLS(CDCastingDescription cd)
        {
            foreach (MHMElement me in listElements)
            {
                // Returns true at the first attached element that reports IsPLS. A point with no
                // elements gives false.
                if (me.IsPLS) return true;
            }
            return false;
        }
    }
}

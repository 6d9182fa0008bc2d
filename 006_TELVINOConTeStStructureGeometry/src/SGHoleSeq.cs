/*
 * Describes an evenly spaced row of holes, built from a start point, step vector, count, radius
 * and vertex count, with each hole made from the shared radius and vertex count. As in the cable
 * sequence, the setters only store values, so Generate must run after any change.
 * CheckForComputation reports holes that no block contains and holes that intersect a block. Each
 * message goes to a shared error list. The bounding rectangle, centre and distance are derived
 * from the current holes.
 */
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.FloatGeometry2D;

using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;

using TELVINO.ConTeSt.Serialization;


namespace TELVINO.ConTeSt.StructureGeometry
{
    /// <summary>
    /// SGHoleSeq is used for a sequence of holes (i.e. for cooling pipes)
    /// </summary>
    [CanonicalTarget("077C5EB9-4F55-4666-B8DC-C4211AB748EA", Scope.All)]
    public class SGHoleSeq : IGeometryItem
    {
        private GPoint startPoint;
        private GPoint deltaVector;
        private int seqCount;
        private double radius;
        private int numberOfVertices;

        private NGName theName;

        private List<SGHole> theHoles = new List<SGHole>();

        public List<SGHole> Holes
        {
            get { return theHoles; }
        }

        public GPoint StartPoint
        {
            get { return startPoint; }
            set { startPoint = value; }
        }

        public GPoint DeltaVector
        {
            get { return deltaVector; }
            set { deltaVector = value; }
        }

        public int SeqCount
        {
            get { return seqCount; }
            set { seqCount = value; }
        }

        public double Radius
        {
            get { return radius; }
            set { radius = value; }
        }

        public int NumberOfVertices
        {
            get { return numberOfVertices; }
            set { numberOfVertices = value; }
        }

        /// <summary>
        /// The function will re-generate the hole geometry based on the initital settings.
        /// </summary>
        public void Generate()
        {
            theHoles.Clear();
            for (int i = 0; i < seqCount; i++)
            {
                // Hole i is placed at startPoint + deltaVector * i. With the defaults this gives
                // five holes at x = 0, 0.2, 0.4, 0.6 and 0.8, each with radius 0.012 and 4
                // vertices. A count of zero or less leaves the list empty.
                theHoles.Add(new SGHole(startPoint + deltaVector * i, radius, numberOfVertices, this));
            }
        }

        /// <summary>
        /// This constructor leaves every field unset, with a null name, zero radius and zero count.
        /// It does not generate any holes.
        /// </summary>
        protected SGHoleSeq(CanonicalTargetAttribute ct)
        {}

        public SGHoleSeq(string numberedname)
        {
            theName = new NGName(numberedname);
            startPoint = new GPoint(0, 0);
            deltaVector = new GPoint(0.2, 0);
            seqCount = 5;

            // These defaults apply to every hole on the next Generate call. Changing Radius or
            // NumberOfVertices later has no effect on existing holes until Generate runs again.
            radius = 0.012;
            numberOfVertices = 4; 

            Generate();
        }


        public void CheckForComputation(List<string> errors, SGGeometry geo)
        {
            for (int i = 0; i < theHoles.Count; i++)
            {
                // Unlike the cable check, there is no base-point exception: containment in any
                // single block is enough to pass.
                if (!geo.Blocks.Any(x => x.Inside(theHoles[i])))
                {
                    errors.Add(string.Format(Xlator.XI("666f72aa-6059-4baf-ad0d-c1b6cbfc1d16", "{0}: Kylrör nr {1} utanför konstruktionen."), Name, i + 1));
                }

                // This test is independent of the containment test, so a hole lying partly outside
                // every block can raise both messages.
                if (geo.Blocks.Any(x => x.Intersect(theHoles[i])))
                {
                    errors.Add(string.Format(Xlator.XI("78c89ee8-db7c-46a1-adde-c4e0747e23c3", "{0}: Kylrör nr {1} skär en blockrand."), Name, i + 1));
                }
            }
        }

        public void GetRepDescr(List<MIReportTextRow> listrows, int curtab)
        {
            listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.XI("aeaa9441-16b3-4ce1-a19b-444ac7f36aa3", "Startpunkt : {0}"), startPoint.ToString()), curtab));
            listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.XI("68e076bc-7121-4f3f-8a6a-80637e4bbee2", "Förflyttning i serien : {0}"), deltaVector.ToString()), curtab));
            MIReportTextRow.RepOut(VariableHandler.PipeCoolingCount, seqCount, listrows, curtab);
            MIReportTextRow.RepOut(VariableHandler.PipeCoolingRadius, radius, listrows, curtab);
            MIReportTextRow.RepOut(VariableHandler.PipeCoolingVertexCount, numberOfVertices, listrows, curtab);
        }

        public GPoint Center
        {
            get { return BoundRect.Center; }
        }

        public GRect BoundRect
        {
            get
            {
                GRect br = null;
                // The first hole seeds the accumulator, and each later hole's rectangle is
                // combined into it.
                theHoles.ForEach(x => br = (br == null) ? x.BoundRect : br + x.BoundRect);
                if (br == null)
                {
                    // An empty sequence gets the fixed rectangle GRect(0,0,1,1) rather than null,
                    // so Center and Distance keep working.
                    return new GRect(0, 0, 1, 1);
                }
                return br;
            }
        }

        public double Distance(GAbsPoint rp)
        {
            // Measures to the bounding rectangle of all holes, not to the nearest hole.
            return BoundRect.Distance(rp);
        }

        public NGName Name
        {
            get { return theName; }
        }

        [CanonicalExclude]
        public object Tag { get; set; }
    }
}

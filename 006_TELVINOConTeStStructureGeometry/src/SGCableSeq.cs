/*
 * Describes an evenly spaced row of cable points, built from a start point, a step vector and a
 * count. Generate rebuilds the Cables list, and each cable keeps a reference back to this
 * sequence. The setters for StartPoint, DeltaVector and SeqCount only store values, so Generate
 * must be called afterwards or Cables will no longer match the settings. CheckForComputation tests
 * each generated cable against the blocks, hole sequences and boundaries of an SGGeometry and
 * appends messages to a shared error list. The bounding rectangle, centre and distance are all
 * derived from the current cables.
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
    /// The class is used to describe a sequence of cable- or wire points
    /// </summary>
    [CanonicalTarget("D97B1555-72BC-4CB5-B2A1-43ED8C11BA87", Scope.All)]
    public class SGCableSeq : IGeometryItem
    {
        private GPoint startPoint;
        private GPoint deltaVector;
        private int seqCount;

        private List<SGCable> theCables = new List<SGCable>();

        public List<SGCable> Cables
        { 
            get { return theCables; }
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

        /// <summary>
        /// The function will re-generate the cable geometry based on the initial settings.
        /// </summary>
        public void Generate()
        {
            theCables.Clear();
            for (int i = 0; i < seqCount; i++)
            {
                // Cable i lies at startPoint + deltaVector * i. With the defaults (start (0,0),
                // step (0.2,0), count 5) the cables sit at x = 0, 0.2, 0.4, 0.6 and 0.8 on y = 0.
                // A count of zero or less leaves the list empty.
                theCables.Add(new SGCable(startPoint + deltaVector * i, this));
            }
        }

        private NGName theName;

        /// <summary>
        /// This constructor leaves every field unset: theName is null, seqCount is zero and the
        /// points are null. It does not call Generate, so the cable list starts empty.
        /// </summary>
        protected SGCableSeq(CanonicalTargetAttribute ct)
        { }

        public SGCableSeq(string numberedname)
        {
            theName = new NGName(numberedname);
            startPoint = new GPoint(0, 0);
            deltaVector = new GPoint(0.2, 0);
            seqCount = 5;
            Generate();
        }

        public void CheckForComputation(List<string> errors, SGGeometry geo)
        {
            for (int i = 0; i < theCables.Count; i++)
            {
                // A cable passes if at least one block both contains it and does not report it as
                // that block's base point. Being a base point of one block does not fail the cable
                // if another block contains it normally. Cable numbers in the messages are
                // 1-based.
                if (!geo.Blocks.Any(x => x.Inside(theCables[i]) && !x.IsBasePoint(theCables[i])))
                {
                    errors.Add(string.Format(Xlator.XI("8f37a579-0d25-45fd-87dd-ebbad8528703", "{0}: Kabel nr {1} vid {2} utanför konstruktionen."), Name, i + 1, theCables[i].ToString()));
                }
                // Every hole of every hole sequence is tested, so a single cable can produce
                // several messages. Hole numbers in the messages are also 1-based.
                foreach (SGHoleSeq hs in geo.HoleSeqs)
                {
                    for (int j = 0; j < hs.Holes.Count; j++)
                    {
                        if (hs.Holes[j].Inside(theCables[i]))
                        {
                            errors.Add(string.Format(Xlator.XI("b052bd3a-7d5b-42d7-ade3-640b0287297c", "{0}: Kabel nr {1} vid {2} innanför kylrör {3} nr {4}."), Name, i + 1, theCables[i].ToString(), hs.Name, j + 1));
                        }
                    }
                }
                foreach (SGBoundary bb in geo.Boundaries)
                {
                    // The comparison is strict, so a cable exactly 0.01 from a boundary passes.
                    // Each boundary that is closer adds its own message.
                    if (bb.Distance(theCables[i]) < 0.01)
                    {
                        errors.Add(string.Format(Xlator.XI("7fa5ed36-b8ef-480c-ad80-275ab9260f02", "{0}: Kabel nr {1} vid {2} ligger för nära (< 0.01m) randsegment {3}."), Name, i + 1, theCables[i].ToString(), bb.ToString()));
                    }
                }
            }
        }

        public void GetRepDescr(List<MIReportTextRow> listrows, int curtab)
        {
            listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.XI("897faca5-4ca0-451c-957b-f7b3379d252d", "Startpunkt : {0}"), startPoint.ToString()), curtab));
            listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.XI("729b702e-48c0-4af6-a19f-79b6a17b554f", "Förflyttning i serien : {0}"), deltaVector.ToString()), curtab));
            MIReportTextRow.RepOut(VariableHandler.CableHeatingCount, seqCount, listrows, curtab);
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
                // The first cable seeds the accumulator, and each later cable's rectangle is
                // combined into it with the + operator.
                theCables.ForEach(x => br = (br == null) ? x.BoundRect : br + x.BoundRect);
                // With no cables, the fixed rectangle GRect(0,0,1,1) is returned instead of null,
                // so Center and Distance still work on an empty sequence.
                if (br == null)
                {
                    return new GRect(0, 0, 1, 1);
                }
                return br;
            }
        }

        public double Distance(GAbsPoint rp)
        {
            // The distance is measured to the bounding rectangle, not to the individual cables. A
            // point lying between widely spaced cables can therefore read as very close.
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

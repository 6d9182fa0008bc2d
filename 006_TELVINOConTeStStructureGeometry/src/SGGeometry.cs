/*
 * Keeps a two-dimensional structure model of base points, blocks bounded by shared boundary
 * segments, hole and cable sequences and measurement channels, and defines polygonal holes that
 * stand in for circles. New block outlines snap to base points already within a tolerance, so
 * neighbouring blocks share points and boundaries. After edits, CleanUp drops boundaries and
 * points that are no longer used. Edit mode is a transaction: SetEditMode saves the base point
 * list, and then either CommitEdit or RollBackFromEdit finishes it. One name factory supplies
 * numbered names for points, blocks, sequences and channels.
 */
using System;
using System.Xml.Serialization;
using TELVINO.ConTeSt.FloatGeometry2D;
using System.Collections.Generic;
using TELVINO.ConTeSt.Serialization;
using System.Linq;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.StructureGeometry
{
    //-----------------------------------------------------------------------------------
	// SGGeometry
	//-----------------------------------------------------------------------------------
    

    [CanonicalTarget("FC435A52-AF48-4FCF-952B-E4634ED3D204", Scope.Edit)]
    public class SGGeometry : IGeometryItem
    {

        #region Members

        /// <summary>
        /// Set only by the public constructor, and read back through CreatedAsTemplate.
        /// </summary>
        string createdAsTemplate;

        /// <summary>
        /// These lists are handed out live by the properties below, so callers that change them
        /// change the geometry itself.
        /// </summary>
        List<SGPoint> theBasePoints;
        List<SGBoundary> theBoundaries;
        List<SGBlock> theBlocks;
        List<SGHoleSeq> theHoleSeqs;
        List<SGCableSeq> theCableSeqs;
        List<SGMeasurementChannel> theChannels;

        /// <summary>
        /// HasSimulation is the negation of this flag, so exactly one of the two properties is
        /// true.
        /// </summary>
        bool hasOnlyMeasurements;

        /// <summary>
        /// Shared by every Add method, so points, blocks, sequences and channels all draw their
        /// numbered names from the same factory.
        /// </summary>
        NumberedNameFactory nameFactory;
        SGSizeManager theSizeManager;

        /// <summary>
        /// May be null; when set, UpdateBasePointPositions runs it before points are repositioned.
        /// </summary>
        SGGeneratorAbs theGenerator;

        //Editing
        [CanonicalExclude()]
        public bool IsEditing { get; private set; }
        /// <summary>
        /// A new list holding the same SGPoint objects, made by SetEditMode; RollBackFromEdit puts
        /// it back and CommitEdit clears it.
        /// </summary>
        [CanonicalExclude()]
        List<SGPoint> editBackUpBasePoints;

        #endregion

        #region Properties

        public string CreatedAsTemplate { get { return createdAsTemplate; } }
        public bool HasOnlyMeasurements { get { return hasOnlyMeasurements; } }
        public bool HasSimulation { get { return !hasOnlyMeasurements; } }
        public NumberedNameFactory NameFactory { get { return nameFactory; } }
        public List<SGPoint> BasePoints { get { return theBasePoints; } }
        public List<SGBoundary> Boundaries { get { return theBoundaries; } }
        public List<SGBlock> Blocks { get { return theBlocks; } }
        public List<SGHoleSeq> HoleSeqs { get { return theHoleSeqs; } }
        public List<SGCableSeq> CableSeqs { get { return theCableSeqs; } }
        public List<SGMeasurementChannel> Channels { get { return theChannels; } }
        public SGSizeManager SizeManager { get { return theSizeManager; } set { theSizeManager = value; } }
        public SGGeneratorAbs Generator { get { return theGenerator; } set { theGenerator = value; } }

        #endregion

        #region Construction

        /// <summary>
        /// Leaves every list and the name factory null, so they must be filled in by other means
        /// before any Add or Find method is used.
        /// </summary>
        protected SGGeometry(CanonicalTargetAttribute ct)
        {
            IsEditing = false;
        }

        public SGGeometry(string templatename, bool hasonlymeasurements = false)
        {
            createdAsTemplate = templatename;
            IsEditing = false;
            hasOnlyMeasurements = hasonlymeasurements;

            theBasePoints = new List<SGPoint>();
            theBoundaries = new List<SGBoundary>();
            theBlocks = new List<SGBlock>();
            theHoleSeqs = new List<SGHoleSeq>();
            theCableSeqs = new List<SGCableSeq>();
            theChannels=new List<SGMeasurementChannel>();

            nameFactory = new NumberedNameFactory();
        }

        #endregion

        #region Block operations

        /// <summary>
        /// Returns null and adds nothing if there are fewer than three points, or if an existing
        /// base point lies inside the new polygon without being one of its base points.
        /// </summary>
        public SGBlock AddBlock(List<GPoint> points, double d = 0.0005)
         {
            if (points.Count < 3) return null;
            // Moves the caller's GPoint objects onto nearby base points in place, so the
            // containment test below sees the snapped coordinates.
            FilterPoints(points, d);

            GPolygon poly = new GPolygon(points, true);
            // For example, a new square drawn around an existing point that is not one of its
            // corners is rejected, and no new points or names are used up.
            foreach (var p in theBasePoints)
                if (!poly.IsBasePoint(p))
                    if (poly.Inside(p))
                        return null;

            SGBlock block = new SGBlock(CreatePoints(points, d), this, nameFactory.GetNextName(Xlator.XI("a053129f-6e0b-46f6-a5ac-26dfab25ece0", "Bl")), false);
            theBlocks.Add(block);
            
            // While editing, unused boundaries and points are kept, and CommitEdit cleans them up
            // later.
            if (!IsEditing) CleanUp();
            return block;
        }

        /// <summary>
        /// Takes ready SGPoints as they are: no snapping, no containment test and no CleanUp,
        /// unlike the GPoint overload.
        /// </summary>
        public SGBlock AddBlock(List<SGPoint> points)
        {
            if (points.Count < 3) return null;
            SGBlock block = new SGBlock(points, this, nameFactory.GetNextName(Xlator.XI("6ee818c5-a833-4078-b992-f5ceeb236827", "Bl")), false);
            theBlocks.Add(block);
            return block;
        }

        public SGBlock AddBlockInEdit(SGBlock b)
        {
            theBlocks.Add(b);
            return b;
        }

        /// <summary>
        /// The block is detached first so that boundaries it alone used become deletable; CleanUp
        /// then removes those boundaries and any points they leave unused.
        /// </summary>
        public void DelBlock(SGBlock block)
        {
            block.DetachFromBoundaries();
            theBlocks.Remove(block);
            CleanUp();
        }

        /// <summary>
        /// Returns the first block in list order whose Inside test holds, or null.
        /// </summary>
        public SGBlock FindBlock(GAbsPoint p)
        {
            return theBlocks.Find(x => x.Inside(p));
        }

        internal void FilterPoints(List<GPoint> points, double d)
        {
            foreach (var p in points)
            {
                var bp = FindBasePoint(p, d);
                if (bp != null) p.SetTo(bp);
            }
        }

        /// <summary>
        /// Each new point is added to theBasePoints before the next input is checked, so two inputs
        /// within d of each other produce a single shared SGPoint.
        /// </summary>
        internal List<SGPoint> CreatePoints(List<GPoint> points, double d)
        {
            var newpoints = new List<SGPoint>();
            foreach (var p in points)
            {
                var bp = FindBasePoint(p, d);
                if (bp != null) { newpoints.Add(bp); continue; }

                // Passes false as the last argument, whereas AddBasePointInEdit passes true.
                bp = new SGPoint(p, nameFactory.GetNextName(Xlator.XI("16b67954-bc05-4334-b016-a300e6fbf8c1", "P")), false);
                theBasePoints.Add(bp);
                newpoints.Add(bp);
            }
            return newpoints;
        }

        public SGBoundary FindBoundSeg(GAbsPoint p,double d=0.0005)
        {
            return theBoundaries.Find(x => x.HitTest(p,d));
        }


        /// <summary>
        /// Reuses the first boundary that CanAttach accepts for this point pair; otherwise it
        /// creates and registers a new one. Either way, the block gets its own SGBlockBound on that
        /// boundary.
        /// </summary>
        internal SGBlockBound AddBoundary(SGPoint p1, SGPoint p2, SGBlock block, string numberedname)
        {
            var extended = theBoundaries.Find(x => x.CanAttach(p1,p2));
            if (extended != null) 
            {
                var bb=new SGBlockBound(block, extended, numberedname);
                extended.Attach(p1,p2,bb);
                return bb;
            }

            extended = new SGBoundary(p1,p2);
            theBoundaries.Add(extended);
            var sb = new SGBlockBound(block, extended, numberedname);
            extended.Attach(p1,p2,sb);
            return sb;
        }

        /// <summary>
        /// Boundaries go first, because detaching them from their points is what can make those
        /// points deletable in the second step.
        /// </summary>
        internal void CleanUp()
        {
            theBoundaries.RemoveAll(x => x.DetachFromPointsIfDeleteable());
            theBasePoints.RemoveAll(x => x.CanDelete());
        }

        #endregion

        #region BasePoint operations

        /// <summary>
        /// Returns the first base point whose HitTest within d succeeds, or null; callers treat
        /// null as no snap target.
        /// </summary>
        public SGPoint FindBasePoint(GAbsPoint p,double d)
        {
            return theBasePoints.Find(x => x.HitTest(p,d));
        }

        public SGPoint AddBasePointInEdit(GAbsPoint p)
        {
            var newpoint = new SGPoint(p, nameFactory.GetNextName(Xlator.XI("604e2190-8442-469e-b882-9fe0c2b9c288", "P")), true);
            theBasePoints.Add(newpoint);
            return newpoint;
        }

        public SGPoint AddBasePoint(string xn, string yn, SGSizeManager sm)
        {
            var newpoint = new SGPoint(xn, yn, sm, nameFactory.GetNextName(Xlator.XI("60515627-408c-4cab-83e7-5e7a0a3c089e", "P")));
            theBasePoints.Add(newpoint);
            return newpoint;
        }

        /// <summary>
        /// Order matters: the generator runs first, then points and channels take their positions
        /// from the size manager, and only after that do channels re-check which block they lie in.
        /// Returns whether a generator was present.
        /// </summary>
        public bool UpdateBasePointPositions()
        {
            if (theGenerator != null) theGenerator.Generate(this);

            // Needs theSizeManager to be usable by UpdatePosition whenever there are points or
            // channels.
            theBasePoints.ForEach(p => p.UpdatePosition(theSizeManager));
            theChannels.ForEach(p => p.UpdatePosition(theSizeManager));
            theChannels.ForEach(p => p.CheckMyBlock(this));

            return (theGenerator != null);
        }

        public bool MoveBasePoint(SGPoint point, GPoint newpos)
        {
            // Refuses any target that equals a base point, including the moving point itself, so
            // moving a point to where it already is returns false.
            if (theBasePoints.Find(x => x.ValueEquals(newpos)) != null) return false;

            point.SetTo(newpos);
            return true;
        }

        #endregion

        #region CableSeq operations

        public SGCableSeq AddCableSeq(string name)
        {
            var newcableseq = new SGCableSeq(nameFactory.GetNextName(Xlator.XI("81b1fe14-f25a-4792-848d-4e215db4c682", "VK")));
            newcableseq.Name.GivenName = name;
            theCableSeqs.Add(newcableseq);
            return newcableseq;
        }

        public bool CanNameCableSeq(string name)
        {
            // Uses an exact, case-sensitive comparison against every sequence, with no exemption
            // for empty names.
            return !theCableSeqs.Any(x => x.Name.GivenName.Equals(name));
        }

        public void DelCableSeq(SGCableSeq seq)
        {
            theCableSeqs.Remove(seq);
        }
        #endregion

        #region HoleSeq operations

        public SGHoleSeq AddHoleSeq(string name)
        {
            var newholeseq = new SGHoleSeq(nameFactory.GetNextName(Xlator.XI("09b60454-7b0e-4d5e-bb01-f278c33b1db2", "KH")));
            newholeseq.Name.GivenName = name;
            theHoleSeqs.Add(newholeseq);
            return newholeseq;
        }

        public bool CanNameHoleSeq(string name)
        {
            return !theHoleSeqs.Any(x => x.Name.GivenName.Equals(name));
        }

        public void DelHoleSeq(SGHoleSeq seq)
        {
            theHoleSeqs.Remove(seq);
        }

        #endregion

        #region Channel operations

        public SGMeasurementChannel AddChannel(SGMeasurementChannel.TypeEnum tp)
        {
            // Each AddChannel overload names the channel, adds it, and then runs CheckMyBlock so
            // the channel's block link is set straight away.
            SGMeasurementChannel c = new SGMeasurementChannel(tp, this.NameFactory.GetNextName(Xlator.XI("d963b8dc-e18b-4696-842d-ab3ea8c76f5d", "MK")));
            theChannels.Add(c);
            c.CheckMyBlock(this);
            return c;
        }

        public SGMeasurementChannel AddChannel(GAbsPoint p)
        {
            SGMeasurementChannel c = new SGMeasurementChannel(p, this.NameFactory.GetNextName(Xlator.XI("bb2528dc-74b4-4784-ad54-0134ff7fec41", "MK")));
            theChannels.Add(c);
            c.CheckMyBlock(this);
            return c;
        }

        public SGMeasurementChannel AddChannel(string xn, string yn)
        {
            SGMeasurementChannel c = new SGMeasurementChannel(xn, yn, theSizeManager, this.NameFactory.GetNextName(Xlator.XI("bdcd39ad-0786-47a9-b95f-a9ffcad470ad", "MK")));
            theChannels.Add(c);
            c.CheckMyBlock(this);
            return c;
        }

        public void DelChannel(SGMeasurementChannel ch)
        {
            theChannels.Remove(ch);
        }

        /// <summary>
        /// Null is rejected and an empty name is always allowed, even for several channels; any
        /// other name must differ from every other channel's given name.
        /// </summary>
        public bool CanSetChannelName(SGMeasurementChannel channel, string name)
        {
            if (name == null) return false;
            if (name.Equals("")) return true;
            return theChannels.Find(b=>b!=channel && b.Name.GivenName.Equals(name)) == null;
        }

        public void UpdateChannel(SGMeasurementChannel ch)
        {
            ch.CheckMyBlock(this);
        }

        /// <summary>
        /// When isfree is true, positions are left alone and only the block membership is
        /// re-checked.
        /// </summary>
        public void UpdateChannels(bool isfree)
        {
            foreach (var c in Channels)
            {
                if (!isfree) c.UpdatePosition(theSizeManager);
                c.CheckMyBlock(this);
            }
        }

        #endregion

        #region Semantic aspects

        /// <summary>
        /// Appends messages for base points with equal coordinates, for points strictly inside a
        /// block that does not use them, for points within 1E-4 of a boundary they don't end, and
        /// for crossing boundaries.
        /// </summary>
        public bool CheckValidity(List<string> errors)
        {
            bool valid = true;

            foreach (var p in theBasePoints)
            {
                // A pair with equal coordinates is found once from each side, because the outer
                // loop visits both points.
                var p2 = theBasePoints.Find(x => x != p && x.ValueEquals(p));
                if (p2 != null)
                {
                    errors.Add(string.Format(Xlator.XI("2c125931-6497-4932-8a74-7e3a08711c68", "Baspunkter {0} och {1} har samma koordinater."), p.Name.Name, p2.Name.Name));
                }
            }

            //Relation between BAsePoints and Points
            foreach (var p in theBasePoints)
            {
                var blocks = theBlocks.FindAll(x => x.Inside(p) && !x.IsBasePoint(p));
                if (blocks.Count > 0)
                {
                    errors.Add(string.Format(Xlator.XI("a5ed8ffe-3591-433c-9303-706a0ce3423d", "Baspunkt {0} felplacerad."),p.Name.Name));
                }
            }

            foreach (var p in theBasePoints)
            {
                var b = theBoundaries.Find(x =>    x.Point1!=p && x.Point2!=p &&  x.Distance(p) < 1E-4);
                if (b != null)
                {
                    errors.Add(string.Format(Xlator.XI("8aad32e1-3e32-47bd-8f3b-2273a81d024c", "Baspunkt {0} ligger på randsegmentet {1} ."), p.Name.Name,b.ToString()));
                }
            }

            //Relation between blocks
            foreach (var b1 in theBoundaries)
            {
                var a = theBoundaries.FindAll(x => x.Intersect(b1));
                if (a.Count>0)
                {
                    errors.Add(string.Format(Xlator.XI("f102c39e-a5c0-4783-b6f2-6d4d75527134", "Randsegment {0} korsar andra randsegment."), b1.ToString()));
                }
                
            }


            // The size manager check is skipped when none is set.
            if (theSizeManager!=null && !theSizeManager.CheckValidity(errors)) valid=false;

            return valid;
        }

        public bool CanSetBlockName(SGBlock block, string name)
        { 
            if (name == null) return false;
            if (name.Equals("")) return true;
            return theBlocks.Find(b => b!=block && b.Name.GivenName.Equals(name)) == null;
        }

        #endregion

        #region Connection aspects

        /// <summary>
        /// Adds the geometry, cable sequence, hole sequence and channel messages to the same list,
        /// in that order.
        /// </summary>
        public void CheckForComputation(List<string> errors)
        {
            CheckValidity(errors);
            theCableSeqs.ForEach(x => x.CheckForComputation(errors, this));
            theHoleSeqs.ForEach(x => x.CheckForComputation(errors, this));
            theChannels.ForEach(x => x.CheckValidity( errors));
         }

        #endregion

        #region Geometric operations

        public GPoint Center
        {
            get { return BoundRect.Center; }
        }

        /// <summary>
        /// The rectangle is the union of the base points' own rectangles; with no points it is the
        /// unit rectangle (0,0)-(1,1).
        /// </summary>
        public GRect BoundRect
        {
            get 
            {
                GRect br = new GRect(0, 0, 1, 1);
                if (theBasePoints.Count > 0) br = theBasePoints[0].BoundRect;

                theBasePoints.ForEach(x => br += x.BoundRect);

                // If the union has negative width or height, that axis falls back to the range 0
                // to 1.
                if (br.Width < 0) { br.P1.X = 0; br.P2.X = 1; }
                if (br.Height < 0) { br.P1.Y = 0; br.P2.Y = 1; }
                
                return (br);
            }
        }

        public double Distance(GAbsPoint rp)
        {
            return BoundRect.Distance(rp);
        }


        /// <summary>
        /// Points and blocks enter edit mode after the list is copied, so the saved list holds the
        /// same objects in their state before editing.
        /// </summary>
        public void SetEditMode()
        {
            editBackUpBasePoints = new List<SGPoint>(theBasePoints);
            theBasePoints.ForEach(x => x.SetEditMode());
            theBlocks.ForEach(x=>x.SetEditMode());
            IsEditing=true;
        }

        /// <summary>
        /// Blocks commit before points, and CleanUp runs only after both, so points released by
        /// block changes get removed; channels are then re-checked against the final blocks.
        /// </summary>
        public void CommitEdit()
        {
            editBackUpBasePoints = null;
            theBlocks.ForEach(x=>x.CommitEdit(this));
            theBasePoints.ForEach(x => x.CommitEdit());
            CleanUp();

            theChannels.ForEach(p => p.CheckMyBlock(this));

            IsEditing = false;
        }

        /// <summary>
        /// Needs a prior SetEditMode, because it replaces theBasePoints with the saved list. Blocks
        /// and points created during the edit are dropped, and the rest are rolled back.
        /// </summary>
        public void RollBackFromEdit()
        {
            theBasePoints = editBackUpBasePoints;
            theBlocks.RemoveAll(x => x.CreatedInEditMode);
            theBlocks.ForEach(x => x.RollBackFromEdit());
            theBasePoints.RemoveAll(x => x.CreatedInEditMode);
            theBasePoints.ForEach(x => x.RollBackFromEdit());
            IsEditing = false;
        }

        /// <summary>
        /// Fails as soon as any block reports itself invalid for edit mode.
        /// </summary>
        public bool CheckValidityEditMode()
        {
            if (theBlocks.Any(x => !x.CheckValidityEditMode(this))) return false;
            return true;
        }


        #endregion

    }





    //-----------------------------------------------------------------------------------
    // SGHole
    //-----------------------------------------------------------------------------------



    [CanonicalTarget("03442865-FA60-4EFA-9C47-084B7644622E", Scope.Edit)]
    public class SGHole : GAbsPolygon
    {
        #region Members

        /// <summary>
        /// The ratio of the circle's circumference to the polygon's perimeter, computed once in the
        /// constructor.
        /// </summary>
        double htcCorrectionFactor;
        [CanonicalExclude()]
        public object Tag { get; set; }
        SGHoleSeq theSeq;
        List<GPoint> vertexPoints = new List<GPoint>();

        #endregion

        #region Properties

        public double HTCCorrectionFactor { get { return htcCorrectionFactor; } }
        public SGHoleSeq Seq { get { return theSeq; } }
        /// <summary>
        /// Reports 0 when the vertex list is null, so an empty hole has no vertices.
        /// </summary>
        public override int Count { get { if (vertexPoints == null) return 0; else return vertexPoints.Count; } }
        /// <summary>
        /// The index wraps, so for an 8-vertex hole P(8) returns vertex 0 and P(9) returns vertex
        /// 1.
        /// </summary>
        public override GPoint P(int i) { return vertexPoints[i % vertexPoints.Count]; }

        #endregion

        #region Construction

        protected SGHole(CanonicalTargetAttribute ct) { }

        /// <summary>
        /// Replaces a circle of the given radius with a regular polygon of equal area. Solving
        /// n/2·r²·sin(2π/n) = π·radius² gives the circumradius r computed below.
        /// </summary>
        public SGHole(GAbsPoint centerPoint, double radius, int numberOfVertices, SGHoleSeq seq)
        {
            theSeq = seq;

            double alpha = 2 * Math.PI / numberOfVertices;
            // With 4 vertices, sin(alpha) is 1, so r = radius·√(π/2) ≈ 1.2533·radius.
            double r = radius * Math.Sqrt(2 * Math.PI / numberOfVertices / Math.Sin(alpha));
            double oC = radius * 2 * Math.PI;
            // This is the polygon's perimeter. For 4 vertices it is 4·2r·sin(π/4) ≈ 7.090·radius,
            // which gives a correction factor of 6.283/7.090 ≈ 0.886.
            double lC = numberOfVertices * 2 * r * Math.Sin(alpha / 2);
            htcCorrectionFactor = oC / lC;

            vertexPoints.Clear();
            for (int i = 0; i < numberOfVertices; i++)
            {
                // The angle falls from 2π(n−1)/n down to 0, so the vertices run clockwise.
                alpha = 2 * Math.PI * (numberOfVertices - i - 1) / numberOfVertices;
                vertexPoints.Add(new GPoint(centerPoint.X + r * Math.Cos(alpha), centerPoint.Y + r * Math.Sin(alpha)));
            }
        }

        /// <summary>
        /// Two holes are equal only when they are the same object; the constant hash code below
        /// stays consistent with that.
        /// </summary>
        public override bool Equals(object obj)
        {
            return this == obj;
        }

        public override int GetHashCode()
        {
            return 0;
        }

        #endregion
    }
}

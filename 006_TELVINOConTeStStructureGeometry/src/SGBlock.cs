/*
 * Models a polygon block as an ordered ring of shared SGPoint vertices, indexed cyclically, with
 * one SGBlockBound per edge that ties the block to an SGBoundary returned by
 * SGGeometry.AddBoundary. A block is either built complete, with its edge bounds named by its own
 * NumberedNameFactory, or created in edit mode with only vertices and a name. An edit runs
 * SetEditMode, then vertex changes, then CheckValidityEditMode, and ends in CommitEdit or
 * RollBackFromEdit.
 */
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TELVINO.ConTeSt.StructureGeometry
{
    [CanonicalTarget("1EB0B832-65D1-426C-B407-2F6B8939E0F7", Scope.Structure)]
    public class SGBlock:GAbsPolygon
    {
        /// <summary>
        /// Ring of vertices: edge k runs from vertex k to vertex k+1, and the last edge closes back
        /// to vertex 0.
        /// </summary>
        private List<SGPoint> vertexPoints;
        /// <summary>
        /// Holds one entry per edge, in vertex order. It stays null for a block created in edit
        /// mode until CommitEdit.
        /// </summary>
        private List<SGBlockBound> boundSegments;
        private SGMovingBound movingBound;
        private SGCompoundBound compoundBound;
        /// <summary>
        /// Names only this block's edge bounds. A block created in edit mode gets its factory in
        /// CommitEdit.
        /// </summary>
        private NumberedNameFactory nameFactory;

        public List<SGPoint> VertexPoints
        {
            get 
            {
                return vertexPoints;
            }
        }

        public List<SGBlockBound> BoundSegments
        {
            get 
            {
                return boundSegments;
            }
        }

        public SGMovingBound MovingBound
        {
            get 
            {
                return movingBound;
            }
        }

        public SGCompoundBound CompoundBound
        {
            get 
            {
                return compoundBound;
            }
        }

        [CanonicalExclude]
        public object Tag { get; set; }

        [CanonicalExclude]
        public bool isEditing { get; private set; }

        [CanonicalExclude]
        public bool CreatedInEditMode { get; private set; }

        /// <summary>
        /// SetEditMode fills this with a new list holding the same point objects. It therefore
        /// keeps which vertices there were and their order, but not their coordinates.
        /// </summary>
        [CanonicalExclude]
        private List<SGPoint> editBackUpVertexPoints;

        public override int Count
        {
            get 
            {
                if (vertexPoints == null) return 0;
                return vertexPoints.Count;
            }
        }

        /// <summary>
        /// Wraps any index into range, negatives included. With 4 vertices, i = -1 gives ((-1 % 4)
        /// + 4) % 4 = 3, and i = 5 gives 1. An empty ring makes the modulus zero, so the call
        /// throws.
        /// </summary>
        public override GPoint P(int i)
        {
            return vertexPoints[((i % vertexPoints.Count) + vertexPoints.Count) % vertexPoints.Count];
        }


        private NGName theName;
        public NGName Name
        {
            get 
            {
                return theName;
            }
        }

        public string PositionDescr
        {
            get 
            {
                return base.ToString();
            }
        }

        protected SGBlock(CanonicalTargetAttribute ct):base()
        {
            isEditing = false;
        }

        /// <summary>
        /// In edit mode only the name and the caller's point list are stored. The list is kept by
        /// reference, not copied.
        /// </summary>
        public SGBlock(List<SGPoint> points, SGGeometry geo, string numberedname, bool editmode = false)
        {
            isEditing= CreatedInEditMode = editmode;
            theName = new NGName(numberedname);
            vertexPoints = points;

            if (editmode) return;


            nameFactory = new NumberedNameFactory();

            boundSegments = new List<SGBlockBound>();
            // n vertices give n bounds: this loop adds edges 0→1 through (n-2)→(n-1), and the next
            // call closes (n-1)→0.
            for (int i = 0; i < vertexPoints.Count - 1; ++i)
                boundSegments.Add(geo.AddBoundary(vertexPoints[i], vertexPoints[i + 1],
                    this, nameFactory.GetNextName(Xlator.XI("067a3a2b-9222-4fa2-8125-d40cb5d5f6e6", "Ra"))));

            boundSegments.Add(geo.AddBoundary(vertexPoints[vertexPoints.Count - 1], vertexPoints[0],
                this, nameFactory.GetNextName(Xlator.XI("5ab8dfda-5870-494e-a72d-c3b4c15e2d21", "Ra"))));

            movingBound = new SGMovingBound(this);

            compoundBound = new SGCompoundBound(this);

        }

        internal void DetachFromBoundaries()
        {
            boundSegments.ForEach(x => x.Detach());
        }

        /// <summary>
        /// A null name is rejected and an empty name is always accepted. Any other name passes only
        /// if no other edge bound of this block has it as GivenName, so setting a bound to its own
        /// name passes.
        /// </summary>
        public bool CanSetBoundName(SGBlockBound bound, string name)
        {
            if (name == null)
                return false;

            if (name.Equals(""))
                return true;

            return null == boundSegments.Find(bb => (bb != bound && bb.Name.GivenName.Equals(name)));

        }

        /// <summary>
        /// Returns the first edge bound whose boundary passes HitTest within d of p, or null if
        /// none does.
        /// </summary>
        public SGBlockBound FindBound(GAbsPoint p, double d = .0005)
        {
            return boundSegments.Find(x => x.Boundary.HitTest(p, d));
        }

        public override bool Equals(object obj)
        {
            return this == obj;
        }

        /// <summary>
        /// Every block has hash code 0, which keeps hashing consistent with the reference-identity
        /// Equals above.
        /// </summary>
        public override int GetHashCode()
        {
            return 0;
        }

        /// <summary>
        /// Clears CreatedInEditMode, so a later RollBackFromEdit restores the backup even for a
        /// block first created in edit mode.
        /// </summary>
        public void SetEditMode()
        {
            editBackUpVertexPoints = new List<SGPoint>(vertexPoints);
            isEditing = true;
            CreatedInEditMode = false;
        }

        /// <summary>
        /// Both branches first reverse the vertex list when IsLeftOriented is false, so edges are
        /// always attached in left orientation. A block created in edit mode then gets a block name
        /// from the geometry and entirely new edge bounds. An existing block reuses the bounds it
        /// can.
        /// </summary>
        public void CommitEdit(SGGeometry geo)
        {
            if (CreatedInEditMode)
            {
                theName = new NGName(geo.NameFactory.GetNextName(Xlator.XI("62e06dba-b1d4-43ac-87ea-ad36948e11a9", "Bl")));

                nameFactory = new NumberedNameFactory();
                boundSegments = new List<SGBlockBound>();

                if (IsLeftOriented() == false)
                    vertexPoints.Reverse();

                for (int i = 0; i < vertexPoints.Count - 1; ++i)
                    boundSegments.Add(geo.AddBoundary(vertexPoints[i], vertexPoints[i + 1],
                        this, nameFactory.GetNextName(Xlator.XI("76628503-50a5-4383-8fbe-a403c631c1a1", "Ra"))));

                boundSegments.Add(geo.AddBoundary(vertexPoints[vertexPoints.Count - 1], vertexPoints[0],
                    this, nameFactory.GetNextName(Xlator.XI("c406fc87-b891-412c-9384-c9da2023bd3f", "Ra"))));

                movingBound = new SGMovingBound(this);

                compoundBound = new SGCompoundBound(this);
            }
            else
            {
                if (IsLeftOriented() == false)
                    vertexPoints.Reverse();

                // Each edge looks for an old bound whose boundary joins the same two points in
                // either direction. For a square A,B,C,D edited to A,B,E,C,D, edges A-B, C-D and
                // D-A reuse their bounds, B-E and E-C get new ones, and the old B-C bound is left
                // over.
                List<SGBlockBound> newBoundSegments = new List<SGBlockBound>();
                SGBlockBound existing_boundary;

                for (int i = 0; i < vertexPoints.Count - 1; ++i)
                {
                    existing_boundary = boundSegments.Find(x => x.Boundary.CanAttach(vertexPoints[i], vertexPoints[i + 1]));

                    if (existing_boundary == null)
                    {
                        newBoundSegments.Add(geo.AddBoundary(vertexPoints[i], vertexPoints[i + 1],
                            this, nameFactory.GetNextName(Xlator.XI("fff28f4b-4125-4357-a22b-6f18b36533ad", "Ra"))));
                    }
                    else
                    {
                        // Attach fills the boundary's left slot when the edge runs in the
                        // boundary's own direction, and the right slot when it runs the other way.
                        // Removing the match keeps a second edge from claiming the same bound.
                        existing_boundary.Boundary.Attach(vertexPoints[i], vertexPoints[i + 1], existing_boundary);
                        newBoundSegments.Add(existing_boundary);
                        boundSegments.Remove(existing_boundary);
                    }
                }

                existing_boundary = boundSegments.Find(x => x.Boundary.CanAttach(vertexPoints[vertexPoints.Count - 1], vertexPoints[0]));
                if (existing_boundary == null)
                {
                    newBoundSegments.Add(geo.AddBoundary(vertexPoints[vertexPoints.Count - 1], vertexPoints[0],
                    this, nameFactory.GetNextName(Xlator.XI("d0d9a4a6-edae-4db2-8bc5-27733bcf209f", "Ra"))));
                }
                else
                {
                    existing_boundary.Boundary.Attach(vertexPoints[vertexPoints.Count - 1], vertexPoints[0], existing_boundary);
                    newBoundSegments.Add(existing_boundary);
                    boundSegments.Remove(existing_boundary);
                }

                // Bounds not reused by any edge are detached from their boundaries before the list
                // is replaced.
                boundSegments.ForEach(x => x.Detach());

                boundSegments = newBoundSegments;

            }

            editBackUpVertexPoints = null;
            isEditing = false;
        }

        

        /// <summary>
        /// For a block created in edit mode the vertex list stays as edited, and only the flag is
        /// cleared.
        /// </summary>
        public void RollBackFromEdit()
        {
            if (CreatedInEditMode==false)
                vertexPoints = editBackUpVertexPoints;

            isEditing = false;
        }

        /// <summary>
        /// Runs four checks in order, each only while the earlier ones passed. No two vertices may
        /// coincide, by reference or by equal X and Y. No two edges may intersect. No vertex of
        /// another block may lie inside this one unless IsBasePoint is true for it. This block may
        /// not intersect any other block.
        /// </summary>
        public bool CheckValidityEditMode(SGGeometry geo)
        {
            List<SGPoint> origPoints = null;
            // The checks run on the left-oriented order. The original order is saved here, and
            // vertexPoints is set to that copy at the end.
            if (IsLeftOriented() == false)
            {
                origPoints = new List<SGPoint>(vertexPoints);
                vertexPoints.Reverse();
            }
            
            bool res = true;

            //vertex points do not coincide
            if (res)
            {
                for (int i = 0; i < vertexPoints.Count - 1 && res == true; ++i)
                {
                    for (int j = i + 1; j < vertexPoints.Count && res == true; ++j)
                    {
                        if (vertexPoints[i] == vertexPoints[j] ||
                            (vertexPoints[i].X == vertexPoints[j].X && vertexPoints[i].Y == vertexPoints[j].Y))
                            res = false;
                    }
                }
            }
            //block does not self intersect
            if (res)
            {
                for (int i = 0; i < vertexPoints.Count - 1 && res == true; ++i)
                {
                    for (int j = i + 1; j < vertexPoints.Count && res == true; ++j)
                    {
                        // Each unordered pair of edges is tested once, because j starts at i + 1.
                        if (Edge(i).Intersect(Edge(j)))
                            res = false;
                    }
                }
            }

            //block does not contain any other block
            if (res)
            {
                for (int k = 0; k < geo.Blocks.Count && res == true; ++k)
                {
                    if (geo.Blocks[k] != this)
                    {
                        for (int i = 0; i < geo.Blocks[k].VertexPoints.Count && res == true; ++i)
                        {
                            if (IsBasePoint(geo.Blocks[k].VertexPoints[i]) == false && Inside(geo.Blocks[k].VertexPoints[i]))
                            {
                                res = false;
                            }
                        }
                    }
                }
            }

            //block does not intersect any other block
            if (res)
            {
                for (int k = 0; k < geo.Blocks.Count && res == true; ++k)
                {
                    if (geo.Blocks[k] != this)
                    {
                        if (this.Intersect(geo.Blocks[k]))
                            res = false;
                    }
                }
            }

            if (origPoints != null)
                vertexPoints = origPoints;

            return res;
        }


        /// <summary>
        /// Adds one paragraph row at indentation curtab, holding a translated label followed by the
        /// point list from the base ToString.
        /// </summary>
        public void GetRepDescr( List<MIReportTextRow> listrows, int curtab)
        {
            listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.XI("7a4ed688-10b2-4c47-be66-bbbca637c42d", "Position : ")+ PositionDescr, curtab));
        }

        public override string ToString()
        {
            return Name.Name;
        }

        public string ToPointListString()
        {
            return base.ToString();
        }
    }

}

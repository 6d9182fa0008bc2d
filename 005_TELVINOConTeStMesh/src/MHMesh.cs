/*
 * Builds a triangle mesh from a structure geometry and a casting description, then keeps the
 * lists, the geometry-to-mesh maps and the solver numbering. CreateMesh runs in a fixed order: it
 * clears everything and builds a point tree, adds base points and cable points, creates
 * boundaries, holes and blocks, and meshes the boundaries and holes before the blocks. It then
 * filters out points with few elements, smooths, links neighbouring elements and numbers nodes and
 * elements. CreatePoint and DeletePoint need treePoints, which exists only while CreateMesh runs.
 * After deserialization, PostRealizeAction rebuilds the links between elements and points, because
 * those links are not read back.
 */
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.StructureGeometry;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace TELVINO.ConTeSt.Mesh {

      [CanonicalTarget("67E2A28D-DFF9-42B1-9F03-CDB7B15BB46F", Scope.LinkedComposite)]
      public class MHMesh : IPostRealize {
        // Members
        SGGeometry theGeo;
        CDCastingDescription theDescr;
        /// <summary>
        /// Boundary and hole meshing and the four-element case in Filter read local sizes from it;
        /// CreateMesh prepares it before any of those calls.
        /// </summary>
        MHSizeManager sizeManager;
        List<MHMPoint> listPoints;
        List<MHMBlock> listBlocks;
        List<MHMBoundary> listBoundaries;
        List<MHMHoleBoundary> listHoles;
        /// <summary>
        /// The four maps lead from geometry objects to their mesh counterparts, and the geometry
        /// objects also carry the same counterpart in their Tag.
        /// </summary>
        Dictionary<SGBlock, MHMBlock> blockMapping;
        Dictionary<SGBoundary, MHMBoundary> boundaryMapping;
        Dictionary<SGHole, MHMHoleBoundary> holeMapping;
        Dictionary<SGCable, MHMPoint> cableMapping;
        /// <summary>
        /// Becomes true only at the end of CreateMesh, and InvalidateMesh does nothing while it is
        /// false.
        /// </summary>
        bool isValid;
        /// <summary>
        /// Set by the CalcIndex methods; YC elements take indices 0 to numYCElements-1.
        /// </summary>
        int numYCElements;
        int numElements;

        // Public members
        public SGGeometry Geo {
          get { return theGeo; }
        }
        public CDCastingDescription Descr {
          get { return theDescr; }
        }
        public MHSizeManager SizeManager {
          get { return sizeManager; }
        }
        public List<MHMPoint> ListPoints {
          get { return listPoints; }
        }
        public List<MHMBlock> ListBlocks {
          get { return listBlocks; }
        }
        public List<MHMBoundary> ListBoundaries {
          get { return listBoundaries; }
        }
        public List<MHMHoleBoundary> ListHoles {
          get { return listHoles; }
        }
        public IReadOnlyDictionary<SGBlock, MHMBlock> BlockMapping {
          get { return blockMapping; }
        }
        public IReadOnlyDictionary<SGBoundary, MHMBoundary> BoundaryMapping {
          get { return boundaryMapping; }
        }
        public IReadOnlyDictionary<SGHole, MHMHoleBoundary> HoleMapping {
          get { return holeMapping; }
        }
        public IReadOnlyDictionary<SGCable, MHMPoint> CableMapping {
          get { return cableMapping; }
        }
        public bool IsValid {
          get { return isValid; }
        }
        /// <summary>
        /// Numbers of young concrete blocks in the mesh.
        /// </summary>
        public int NumYCBlocks {
          // Counts the blocks again on each read instead of caching the number.
          get { return ListBlocks.Count(x => x.IsYoungConcrete); }
        }
        public int NumMEBlocks {
          get { return ListBlocks.Count(x => x.IsMoist); }
        }
        public int NumBlocks {
          get { return ListBlocks.Count; }
        }
        public int NumPLSBlocks {
          get { return ListBlocks.Count(x => x.IsPLS); }
        }
        /// <summary>
        /// The number of YC-Elements in the globalized element vector.
        /// </summary>
        public int NumYCElements {
          get { return numYCElements; }
        }
        public int NumElements {
          get { return numElements; }
        }
        /// <summary>
        /// The numbering continues from the YC elements, so this is an end index: 10 YC elements
        /// and 5 ME elements give 15.
        /// </summary>
        public int NumMEElements {
          get; private set;
        }
        public int NumPLSElements {
          get; private set;
        }
        /// <summary>
        /// The number of non moist nodes in the graph
        /// </summary>
        public int NumNonMENodes {
          // Set only by CalcIndexMoist; these nodes take CalcIndex 0 to NumNonMENodes-1.
          get; private set;
        }
        /// <summary>
        /// Set only by CalcIndexPLS, in the same way as NumNonMENodes.
        /// </summary>
        public int NumNonPLSNodes {
          get; private set;
        }
        public GRect BoundRect {
          get { return Geo.BoundRect; }
        }

        /// <summary>
        /// Not serialized, and null outside CreateMesh.
        /// </summary>
        [CanonicalExclude]
        internal ADTree2D<MHMPoint> treePoints;

        /// <summary>
        /// Used by the deserializing process
        /// </summary>
        /// <param name="ct"></param>
        protected MHMesh(CanonicalTargetAttribute ct) { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="geo">The geometry for which to generate the mesh.</param>
        /// <param name="cd">The casting description for which to generate the mesh.</param>
        /// <param name="size">The size-manager to use for size calculation.</param>
        public MHMesh(SGGeometry geo, CDCastingDescription cd , MHSizeManager size) {
          // A new mesh starts out invalid, and CreateMesh must run before the lists hold anything.
          this.theGeo = geo;
          this.sizeManager = size;
          this.theDescr = cd;
          listBlocks = new List<MHMBlock>();
          listBoundaries = new List<MHMBoundary>();
          listPoints = new List<MHMPoint>();
          listHoles = new List<MHMHoleBoundary>();
          blockMapping = new Dictionary<SGBlock, MHMBlock>();
          boundaryMapping = new Dictionary<SGBoundary, MHMBoundary>();
          cableMapping = new Dictionary<SGCable, MHMPoint>();
          holeMapping = new Dictionary<SGHole, MHMHoleBoundary>();
          isValid = false;
        }
        /// <summary>
        /// Tries to find a point p in the supporting ADtree. If it is found it is returned and no new point is added.
        /// Otherwise the point p is added to the mesh and returned.
        /// </summary>
        /// <param name="p">The point to try to find.</param>
        /// <returns>Either a matching point in the tree or p.</returns>
        internal MHMPoint CreatePoint(MHMPoint p) {
          // When a match is found, p is discarded, so callers must go on with the returned
          // instance.
          MHMPoint p2 = treePoints.Find(p);
          if (p2 == null) {
            treePoints.Add(p, p);
            ListPoints.Add(p);
            return p;
          }
          return p2;
        }
        /// <summary>
        /// Deletes a point from the mesh.
        /// </summary>
        /// <param name="p">The point to delete.</param>
        internal void DeletePoint(MHMPoint p) {
          // Removes the point from the tree and from the list together, so that later CreatePoint
          // lookups cannot return a deleted point.
          treePoints.Del(p, p);
          ListPoints.Remove(p);
        }
        /// <summary>
        /// Tries to invalidate the mesh.
        /// </summary>
        public void InvalidateMesh() {
          // A mesh that is not valid is left untouched.
          if (!isValid) return;
          listPoints.Clear();
          listBoundaries.Clear();
          listBlocks.Clear();
          listHoles.Clear();
          blockMapping.Clear();
          boundaryMapping.Clear();
          cableMapping.Clear();
          holeMapping.Clear();
          isValid = false;
        }

        /// <summary>
        /// Creates a valid mesh for this MHMesh geometry.
        /// </summary>
        /// <param name="bgw">The background worker to use or null.</param>
        public void CreateMesh(BackgroundWorker bgw = null) {
          // CreateMesh clears the lists whether or not the mesh is valid, so it can always
          // rebuild.
          listPoints.Clear();
          listBoundaries.Clear();
          listBlocks.Clear();
          listHoles.Clear();
          blockMapping.Clear();
          boundaryMapping.Clear();
          cableMapping.Clear();
          holeMapping.Clear();

          sizeManager.PrepareForUse();

          // build mesh
          treePoints = new ADTree2D<MHMPoint>(theGeo.BoundRect);
          // create the points of the mesh.
          foreach (SGPoint p in theGeo.BasePoints) {
            // The Tag on the geometry point stores the mesh point, which may be an existing point
            // found by CreatePoint.
            MHMPoint mp = new MHMPoint(p, false);
            mp = CreatePoint(mp);
            p.Tag = mp;
          }
          foreach (SGCableSeq seq in theGeo.CableSeqs) {
            foreach (SGCable cable in seq.Cables) {
              MHMPoint p = new MHMPoint(cable, false);
              // A cable at the position of an existing point reuses that point, and the existing
              // point then gets the Cable set.
              p = CreatePoint(p);
              p.Cable = cable;
              cableMapping[cable] = p;
            }
          }
          // create the boundaries of the mesh.
          foreach (SGBoundary boundary in theGeo.Boundaries) {
            MHMBoundary mb = new MHMBoundary(boundary);
            boundary.Tag = mb;
            listBoundaries.Add(mb);
            boundaryMapping[boundary] = mb;
          }
          // .. and there holes.
          foreach (SGHoleSeq hs in theGeo.HoleSeqs) {
            foreach (SGHole hole in hs.Holes) {
              MHMHoleBoundary mb = new MHMHoleBoundary(hole);
              hole.Tag = mb;
              listHoles.Add(mb);
              holeMapping[hole] = mb;
            }
          }

          // create YC blocks
          foreach (SGBlock b in theGeo.Blocks) {
            // Blocks are added in groups: young concrete first, then moist blocks when the
            // description is moist, then stress blocks when it is PLS, then those with none of
            // these flags.
            if (theDescr.BlockMapping[b].IsYoungConcrete) {
              MHMBlock nb = new MHMBlock(b, Descr);
              b.Tag = nb;
              listBlocks.Add(nb);
              blockMapping[b] = nb;
            }
          }
          // create ME blocks if enabled
          if (Descr.IsMoist) {
            foreach (SGBlock b in theGeo.Blocks) {
              if (!theDescr.BlockMapping[b].IsYoungConcrete && theDescr.BlockMapping[b].SupportMoist) {
                MHMBlock nb = new MHMBlock(b, Descr);
                b.Tag = nb;
                listBlocks.Add(nb);
                blockMapping[b] = nb;
              }
            }
          }
          // create PLS blocks if enabled
          if (Descr.IsPLS) {
            foreach (SGBlock b in theGeo.Blocks) {
              if (!theDescr.BlockMapping[b].IsYoungConcrete && theDescr.BlockMapping[b].IsStress) {
                MHMBlock nb = new MHMBlock(b, Descr);
                b.Tag = nb;
                listBlocks.Add(nb);
                blockMapping[b] = nb;
              }
            }
          }
          // create the remaining blocks
          foreach (SGBlock b in theGeo.Blocks) {
            if (!theDescr.BlockMapping[b].IsYoungConcrete && !theDescr.BlockMapping[b].SupportMoist && !theDescr.BlockMapping[b].IsStress) {
              MHMBlock nb = new MHMBlock(b, Descr);
              b.Tag = nb;
              listBlocks.Add(nb);
              blockMapping[b] = nb;
            }
          }
          // assign blocks to boundaries
          listBoundaries.ForEach(x => x.FindBlocks());
          // realize the mesh for the points on the boundaries
          listBoundaries.ForEach(x => x.Mesh(this));
          // Boundaries and holes create their segment points through CreatePoint before the blocks
          // are meshed, so a later CreatePoint at the same position returns these points.
          listHoles.ForEach(x => x.Mesh(this));

          // generate the mesh in the blocks
          listBlocks.ForEach(x => x.Mesh(this, bgw));

          // Filter must run before treePoints is set to null, because DeletePoint uses the tree.
          Filter();
          // Eight passes, each moving every movable point halfway toward its smoothing target.
          for (int i = 0; i < 8; i++) {
            //smooth the mesh to get a better impression
            Smooth(0.5d);
          }

          // now connect the elements to adjacent ones on the edges.
          listBlocks.ForEach(x => x.ListElements.ForEach(y => y.ConnectToElements()));
          // Runs after every element has connected to its neighbours.
          listBlocks.ForEach(x => x.ListElements.ForEach(y => y.ConnectBoundSegs()));
          // After this, CreatePoint and DeletePoint cannot be used until the next CreateMesh.
          treePoints = null;
          // that's it. The mesh is now consistent.
          isValid = true;
          // Called after isValid is set, so the numbering always belongs to a complete mesh.
          CalcIndex();
        }

        /// <summary>
        /// Each element adds to Sum, and the total is divided by twice the element count;
        /// subtracting p turns that target into a displacement, scaled by degree. Example: with
        /// degree 0.5, p at (0,0) and a target at (2,0), p moves to (1,0). Points are updated in
        /// place in list order, so later points already see the moved positions of earlier ones.
        /// </summary>
        private void Smooth(double degree) {
          foreach (MHMPoint p in listPoints) {
            if (p.IsMoveable) {
              GPoint Sum = new GPoint(0.0, 0.0);
              p.ListElements.ForEach(x => Sum = x.ContributeToSmooting(Sum, p));
              Sum /= (p.ListElements.Count * 2.0);
              Sum -= p;
              p.X += degree * Sum.X;
              p.Y += degree * Sum.Y;
            }
          }
        }

        /// <summary>
        /// Removes each movable point that lies in exactly 3 or 4 elements and fills the hole left
        /// by those elements with one or two new elements in the same block.
        /// </summary>
        void Filter() {
          // Points to delete are collected here because DeletePoint changes listPoints, which the
          // loop is still iterating.
          List<MHMPoint> dellist = new List<MHMPoint>();
          foreach (var mp in listPoints) {
            if (!mp.IsMoveable) continue;
            var n = mp.ListElements.Count;
            if (n == 3) {
              List<MHMPoint> list = new List<MHMPoint>();
              mp.ListElements.ForEach(x => x.AddPoints(list, mp));
              var block = mp.ListElements[0].MBlock;

              // A copy is taken because DetachFromPoints changes mp.ListElements while the
              // elements are being processed.
              var old = new List<MHMElement>(mp.ListElements);
              var boundsegs = new List<MHMBoundSeg>();
              old.ForEach(x => x.CollectBoundSegs(boundsegs));
              old.ForEach(x => x.DetachFromPoints());
              old.ForEach(x => block.ListElements.Remove(x));

              dellist.Add(mp);

              MHMElement newel;
              // The sign of this test decides which of the two vertex orders the new element
              // receives.
              if ((list[1] - list[0])._L_.Dot(list[2] - list[0]) > 0.0) {
                newel = new MHMElement(list[0], list[1], list[2], block);
              } else {
                newel = new MHMElement(list[0], list[2], list[1], block);
              }

              // Boundary segments held by the removed elements are offered to the new element, so
              // boundary links are not lost.
              boundsegs.ForEach(x => newel.ConnectToBoundSeg(x));
              block.ListElements.Add(newel);
            } else if (n == 4) {
              List<MHMPoint> list = new List<MHMPoint>();
              // Walks from the first element to the element that holds list[1], then to the one
              // that holds list[2], so the four neighbours end up in ring order.
              var eles = new List<MHMElement>(mp.ListElements);
              eles[0].AddPoints(list, mp);
              eles.Remove(eles[0]);
              var next = eles.Find(x => x.HasPoint(list[1]));
              next.AddPoints(list, mp);
              eles.Remove(next);
              next = eles.Find(x => x.HasPoint(list[2]));
              next.AddPoints(list, mp);

              var block = mp.ListElements[0].MBlock;

              var old = new List<MHMElement>(mp.ListElements);
              var boundsegs = new List<MHMBoundSeg>();
              old.ForEach(x => x.CollectBoundSegs(boundsegs));
              old.ForEach(x => x.DetachFromPoints());
              old.ForEach(x => block.ListElements.Remove(x));

              dellist.Add(mp);

              int bestIndex = -1;
              for (int i = 0; i < 4; i++) {
                // The first corner that fails the test becomes bestIndex, and the diagonal then
                // starts at that corner. Example: failing at i=0 gives bestIndex 1 and the
                // triangles (1,2,3) and (3,0,1).
                if ((list[(i + 1) % 4] - list[i % 4])._L_.Dot(list[(i + 2) % 4] - list[(i + 1) % 4]) <= 0.0) {
                  bestIndex = i + 1;
                  break;
                }
              }
              if (bestIndex == -1) {
                // No concave corner - split along the diagonal whose length is closest to the local size.
                double middle = SizeManager.GetSize((list[0] + list[1] + list[2] + list[3]) / 4.0);
                // bestIndex 0 splits along diagonal 0-2 and bestIndex 1 along diagonal 1-3; the
                // code picks the diagonal whose length is closer to the size at the centroid.
                if (Math.Abs((list[2] - list[0]).Abs - middle) < Math.Abs((list[3] - list[1]).Abs - middle))
                  bestIndex = 0;
                else
                  bestIndex = 1;
              }

              // Both triangles share the diagonal from bestIndex to bestIndex+2, and every
              // collected boundary segment is offered to each of them.
              var newel = new MHMElement(list[bestIndex % 4], list[(bestIndex + 1) % 4], list[(bestIndex + 2) % 4], block);
              boundsegs.ForEach(x => newel.ConnectToBoundSeg(x));
              block.ListElements.Add(newel);
              newel = new MHMElement(list[(bestIndex + 2) % 4], list[(bestIndex + 3) % 4], list[bestIndex % 4], block);
              boundsegs.ForEach(x => newel.ConnectToBoundSeg(x));
              block.ListElements.Add(newel);
            }
          }

          dellist.ForEach(x => DeletePoint(x));
        }

        /// <summary>
        /// When the description is both moist and PLS, the moist numbering is used.
        /// </summary>
        public void CalcIndex() {
          if (Descr.IsMoist)
            CalcIndexMoist();
          else if (Descr.IsPLS)
            CalcIndexPLS();
          else
            CalcIndexHeat();
        }

        public void CalcIndexHeat() {
          // Points that no block gives a wakeup time keep NaN, and Double.CompareTo sorts NaN
          // before all numbers, so those points get the lowest CalcIndex.
          ListPoints.ForEach(x => x.WakeupTime = Double.NaN);
          ListBlocks.ForEach(x => x.CalcAndSetWakeupTime(Descr));
          ListPoints.Sort((x, y) => x.WakeupTime.CompareTo(y.WakeupTime));
          for (int i = 0; i < ListPoints.Count; i++)
            ListPoints[i].CalcIndex = i;

          int id = 0;
          // id runs on across all blocks, so YC elements are numbered before all the others.
          ListBlocks.ForEach(x => id = x.CalcAndSetResIndexYC(id));
          numYCElements = id;

          ListBlocks.ForEach(x => id = x.CalcAndSetResIndexNonMENonYC(id));
          numElements = id;
        }

        private void CalcIndexMoist() {
          ListPoints.ForEach(x => x.WakeupTime = Double.NaN);
          ListBlocks.ForEach(x => x.CalcAndSetWakeupTime(Descr));
          // Non-moist points come first and moist points last, each group ordered by wakeup time.
          ListPoints.Sort((x, y) => x.IsMoist(Descr) == y.IsMoist(Descr) ? x.WakeupTime.CompareTo(y.WakeupTime) : (x.IsMoist(Descr) ? 1 : -1));
          NumNonMENodes = 0;
          for (int i = 0; i < ListPoints.Count; i++) {
            ListPoints[i].CalcIndex = i;
            if (!ListPoints[i].IsMoist(Descr))
              NumNonMENodes++;
          }

          int id = 0;
          ListBlocks.ForEach(x => id = x.CalcAndSetResIndexYC(id));
          numYCElements = id;

          ListBlocks.ForEach(x => id = x.CalcAndSetResIndexMENonYC(id));
          NumMEElements = id;

          ListBlocks.ForEach(x => id = x.CalcAndSetResIndexNonMENonYC(id));
          numElements = id;
        }

        private void CalcIndexPLS() {
          ListPoints.ForEach(x => x.WakeupTime = Double.NaN);
          ListBlocks.ForEach(x => x.CalcAndSetWakeupTime(Descr));
          // Uses the same scheme as the moist numbering, but with the PLS test placing the non-PLS
          // points first.
          ListPoints.Sort((x, y) => x.IsPLS(Descr) == y.IsPLS(Descr) ? x.WakeupTime.CompareTo(y.WakeupTime) : (x.IsPLS(Descr) ? 1 : -1));
          NumNonPLSNodes = 0;
          for (int i = 0; i < ListPoints.Count; i++) {
            ListPoints[i].CalcIndex = i;
            if (!ListPoints[i].IsPLS(Descr))
              NumNonPLSNodes++;
          }

          int id = 0;
          ListBlocks.ForEach(x => id = x.CalcAndSetResIndexYC(id));
          numYCElements = id;

          ListBlocks.ForEach(x => id = x.CalcAndSetResIndexPLSNonYC(id));
          NumPLSElements = id;

          ListBlocks.ForEach(x => id = x.CalcAndSetResIndexNonPLSNonYC(id));
          numElements = id;
        }

        /// <summary>
        /// Used after deserialization: elements reattach to their points first, so that the
        /// neighbour and boundary-segment connections can be rebuilt afterwards.
        /// </summary>
        public void PostRealizeAction(){
          // now connect the elements to adjacent ones on the edges.
          listBlocks.ForEach(x => x.ListElements.ForEach(y => y.AttachToPoints()));
          listBlocks.ForEach(x => x.ListElements.ForEach(y => y.ConnectToElements()));
          listBlocks.ForEach(x => x.ListElements.ForEach(y => y.ConnectBoundSegs()));
        }
      }
    }

/*
 * Wraps an MHMesh and builds result-side blocks, a block lookup and a flat element list from it.
 * SetNewMesh must run after construction before the lists hold anything. InvalidateMesh empties
 * them again, while the counts and bounds still read from the wrapped mesh. The CalcCachedResults
 * methods hand the same input arrays to every block in parallel.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.StructureGeometry;
using TELVINO.ConTeSt.Mesh;
using TELVINO.ConTeSt.FloatGeometry2D;

namespace TELVINO.ConTeSt.Results
{
    [CanonicalTarget("453737B2-F434-45A7-B45C-3BB0B243C4C2", Scope.Session)]
    public class RSMesh
    {
        private MHMesh theMesh;
        private List<RSBlock> listBlocks;
        private Dictionary<SGBlock, RSBlock> blockMapping;

        private List<RSElement> listElements;

        public MHMesh Mesh { get => theMesh; }
        public List<RSBlock> ListBlocks { get => listBlocks; }
        public IReadOnlyDictionary<SGBlock, RSBlock> BlockMapping { get => blockMapping; }
        public List<RSElement> ListElements { get => listElements; }

        /// <summary>
        /// These counts come from the wrapped mesh, not from listBlocks, so InvalidateMesh does not
        /// change them.
        /// </summary>
        public int NumYCBlocks { get => theMesh.NumYCBlocks; }
        public int NumMEBlocks { get => theMesh.NumMEBlocks; }
        public int NumPLSBlocks { get => theMesh.NumPLSBlocks; }
        public int NumBlocks { get => theMesh.NumBlocks; }
        public int NumYCElements { get => theMesh.NumYCElements; }
        public int NumMEElements { get => theMesh.NumMEElements; }
        public int NumPLSElements { get => theMesh.NumPLSElements; }
        public int NumElements { get => theMesh.NumElements; }

        public GRect BoundRect
        {
            get
            {
                return theMesh.BoundRect;

            }
        }


        /// <summary>
        /// Leaves the mesh and all three collections null.
        /// </summary>
        protected RSMesh(CanonicalTargetAttribute ct)
        {
        }

        public RSMesh(MHMesh mesh)
        {
            this.theMesh = mesh;
            this.listBlocks = new List<RSBlock>();
            this.blockMapping = new Dictionary<SGBlock, RSBlock>();
            this.listElements = new List<RSElement>();
        }

        public void InvalidateMesh()
        {
            listBlocks.Clear();
            blockMapping.Clear();
            listElements.Clear();
        }
        public void SetNewMesh()
        {
            listBlocks.Clear();
            blockMapping.Clear();
            listElements.Clear();
            theMesh.ListBlocks.ForEach(x => listBlocks.Add(new RSBlock(x)));
            // Keyed by each mesh block's geometry block; if two blocks share one, the later block
            // wins.
            listBlocks.ForEach(x => blockMapping[x.MBlock.GeoBlock] = x);
            // Elements are flattened in block order, so each block's elements stay contiguous.
            listBlocks.ForEach(b => b.ListElements.ForEach(e => listElements.Add(e)));
        }

        public void CalcCachedResultsTemp(float[,] te, float[,] fcc)
        {
            // Blocks run concurrently on the shared arrays, and the call returns only after all
            // blocks finish; with an empty block list it does nothing.
            System.Threading.Tasks.Parallel.ForEach(ListBlocks, tr => tr.CalcCachedResultsTemp(te, fcc));
        }
        public void CalcCachedResultsMoist(float[,] rh)
        {
            System.Threading.Tasks.Parallel.ForEach(ListBlocks, tr => tr.CalcCachedResultsMoist(rh));
        }
        public void CalcCachedResultsPLS(float[,] stressrat, float[,] strainrat)
        {
            System.Threading.Tasks.Parallel.ForEach(ListBlocks, tr => tr.CalcCachedResultsPLS(stressrat, strainrat));
        }
    }
}

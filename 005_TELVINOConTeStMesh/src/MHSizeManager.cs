/*
 * Gathers the element size rules for a geometry's blocks, hole sequences and cable sequences, each
 * kept in a list and a dictionary keyed by its geometry object. Analyze lets every rule derive its
 * values from the casting description. PrepareForUse then combines the rules' maximum sizes into
 * one value and hands it back to all of them, so it works on whatever values Analyze or
 * construction left. GetSize answers the wanted size at a point by passing a running minimum
 * through every rule. SyncWithGeo reconciles the block rules with the geometry; hole and cable
 * rules change only through their Add and Del methods.
 */
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.StructureGeometry;
using System.Collections.Generic;
using System.Linq;
using static TELVINO.ConTeSt.MiscNoSer.Xlator;

namespace TELVINO.ConTeSt.Mesh
{
    [CanonicalTarget("6F3950F5-96FA-47FB-94F9-77E1D5826F2C")]
    public class MHSizeManager
    {
        private SGGeometry theGeo;
        private List<MHSizeBlock> theBlocks;
        private List<MHSizeHoleSeq> theHoleSeqs;
        private List<MHSizeCableSeq> theCableSeqs;
        private Dictionary<SGBlock, MHSizeBlock> blockMapping;
        private Dictionary<SGHoleSeq, MHSizeHoleSeq> holeSeqMapping;
        private Dictionary<SGCableSeq, MHSizeCableSeq> cableSeqMapping;

        public IReadOnlyDictionary<SGBlock, MHSizeBlock> BlockMapping { get { return blockMapping; } }
        public IReadOnlyDictionary<SGHoleSeq, MHSizeHoleSeq> HoleSeqMapping { get { return holeSeqMapping; } }
        public IReadOnlyDictionary<SGCableSeq, MHSizeCableSeq> CableSeqMapping { get { return cableSeqMapping; } }

        /// <summary>
        /// All fields stay null here.
        /// </summary>
        protected MHSizeManager(CanonicalTargetAttribute ct)
        {
        }

        public MHSizeManager(SGGeometry geo)
        {
            theGeo = geo;
            theBlocks = new List<MHSizeBlock>();
            theHoleSeqs = new List<MHSizeHoleSeq>();
            theCableSeqs = new List<MHSizeCableSeq>();
            blockMapping = new Dictionary<SGBlock, MHSizeBlock>();
            holeSeqMapping = new Dictionary<SGHoleSeq, MHSizeHoleSeq>();
            cableSeqMapping = new Dictionary<SGCableSeq, MHSizeCableSeq>();
        }

        public void AddBlock(SGBlock b)
        {
            MHSizeBlock mb = new MHSizeBlock(b);
            theBlocks.Add(mb);
            blockMapping[b] = mb;
        }

        public void DelBlock(SGBlock b)
        {
            // The dictionary indexer throws KeyNotFoundException for a block that was never added.
            MHSizeBlock mb = blockMapping[b];
            theBlocks.Remove(mb);
            blockMapping.Remove(b);
        }

        public void AddHoleSeq(SGHoleSeq s)
        {
            MHSizeHoleSeq mb = new MHSizeHoleSeq(s);
            theHoleSeqs.Add(mb);
            holeSeqMapping[s] = mb;
        }

        public void DelHoleSeq(SGHoleSeq s)
        {
            MHSizeHoleSeq mb = holeSeqMapping[s];
            theHoleSeqs.Remove(mb);
            holeSeqMapping.Remove(s);
        }

        public void AddCableSeq(SGCableSeq s)
        {
            MHSizeCableSeq mb = new MHSizeCableSeq(s);
            theCableSeqs.Add(mb);
            cableSeqMapping[s] = mb;
        }

        public void DelCableSeq(SGCableSeq s)
        {
            MHSizeCableSeq mb = cableSeqMapping[s];
            theCableSeqs.Remove(mb);
            cableSeqMapping.Remove(s);
        }

        public void Analyze(CDCastingDescription cd)
        {
            theBlocks.ForEach(x => x.Analyze(cd));
            theHoleSeqs.ForEach(x => x.Analyze(cd));
            theCableSeqs.ForEach(x => x.Analyze(cd));
        }

        public void PrepareForUse()
        {
            // The value is threaded through blocks, hole sequences and cable sequences, and the
            // final result is then given to every rule alike.
            double size = 0.0;
            theBlocks.ForEach(x => size = x.GetMaxSize(size));
            theHoleSeqs.ForEach(x => size = x.GetMaxSize(size));
            theCableSeqs.ForEach(x => size = x.GetMaxSize(size));
            theBlocks.ForEach(x => x.SetMaxSize(size));
            theHoleSeqs.ForEach(x => x.SetMaxSize(size));
            theCableSeqs.ForEach(x => x.SetMaxSize(size));
        }

        public double GetSize(GAbsPoint p)
        {
            // Starting at 1.0 means the size is 1.0 where no rule is tighter. Every rule shown
            // only lowers the value. Example: a block giving 0.25 near a hole giving 0.02 yields
            // 0.02.
            double size = 1.0;
            theBlocks.ForEach(x => size = x.GetSize(p, size));
            theHoleSeqs.ForEach(x => size = x.GetSize(p, size));
            theCableSeqs.ForEach(x => size = x.GetSize(p, size));
            return size;
        }

        /// <summary>
        /// Only blocks are reconciled. Existing block rules keep their settings and sync their own
        /// boundaries, new blocks get fresh rules, and rules of removed blocks are dropped when the
        /// list is replaced.
        /// </summary>
        public void SyncWithGeo()
        {
            List<MHSizeBlock> listready = new List<MHSizeBlock>();
            foreach (SGBlock b in theGeo.Blocks)
            {
                if (blockMapping.ContainsKey(b))
                {
                    MHSizeBlock mb = blockMapping[b];
                    mb.SyncWithGeo();
                    listready.Add(mb);
                    theBlocks.Remove(mb);
                }
                else
                {
                    MHSizeBlock mb = new MHSizeBlock(b);
                    listready.Add(mb);
                }
            }
            theBlocks = listready;
            // Rebuilding from the new list removes keys of blocks that no longer exist.
            blockMapping.Clear();
            theBlocks.ForEach(x => blockMapping[x.Block] = x);
        }

        public bool IsManual
        {
            get
            {
                if (theBlocks.Any(x => x.IsManual)) return true;
                if (theCableSeqs.Any(x => x.IsManual)) return true;
                return theHoleSeqs.Any(x => x.IsManual);
            }
        }

        public void GetRepDescr(List<MIReportTextRow> listrows, int curtab, bool onlyifmanual)
        {
            // The heading and rows are written unless only manual rules are requested and none
            // exists. Blocks are reported before cable sequences and hole sequences.
            if (!IsManual && onlyifmanual) return;
            listrows.Add(MIReportTextRow.GetSubChapter(XI("04f8c964-a570-46bf-996f-e5a2d0b9ebff","Nätstorleksdefinitioner")));
            theBlocks.ForEach(x => x.GetRepDescr(listrows, curtab, onlyifmanual));
            theCableSeqs.ForEach(x => x.GetRepDescr(listrows, curtab, onlyifmanual));
            theHoleSeqs.ForEach(x => x.GetRepDescr(listrows, curtab, onlyifmanual));
        }
    }
}

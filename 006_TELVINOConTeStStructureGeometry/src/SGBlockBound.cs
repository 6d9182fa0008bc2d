/*
 * Links one edge of a block to the SGBoundary it lies on. The boundary records this link in its
 * left or right slot, and Detach asks the boundary to clear whichever slot holds it.
 */
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using System.Collections.Generic;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.StructureGeometry
{
    [CanonicalTarget("BBC6121B-C644-445A-B62E-A3A1CDDCA0C2", Scope.Structure)]
    public class SGBlockBound : SGAbsBound
    {
        private SGBoundary theBoundary;
        public SGBoundary Boundary
        {
            get
            {
                return theBoundary;
            }
        }

        protected SGBlockBound(CanonicalTargetAttribute ct) : base(ct) { }
        public SGBlockBound(SGBlock bl, SGBoundary bd, string name) : base(bl, name)
        {
            theBoundary = bd;
        }


        internal void Detach()
        {
            theBoundary.Detach(this);
        }


        public override void GetRepDescr(List<MIReportTextRow> listrows, int curtab)
        {
            // Reports the position of the underlying boundary rather than of the owning block.
            listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.XI("b853df5f-5157-4dc2-9ab7-c5bfc9e134f5", "Position : ")+ theBoundary.ToString(), curtab));
        }
    }

}

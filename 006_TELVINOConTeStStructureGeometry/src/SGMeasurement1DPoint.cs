/*
 * A measurement point defined by a block and a depth, with its position computed on demand from
 * the block's current bounding rectangle. The point sits at the rectangle's horizontal centre,
 * DepthMM / 1000 below the centre of the upper edge. Nothing is cached, so resizing the block
 * moves the point, and IsValid and CheckValidity recheck it each time.
 */
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.FloatGeometry2D;

using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;

using TELVINO.ConTeSt.Serialization;


namespace TELVINO.ConTeSt.StructureGeometry
{
    [CanonicalTarget("262E6BB1-EA96-4EA5-A594-2FA917C7F9F7", Scope.All)]
    public class SGMeasurement1DPoint
    {
        public SGBlock Block
        {
            get; private set;
        }

        public double DepthMM
        {
            get;
            set;
        }

        protected SGMeasurement1DPoint(CanonicalTargetAttribute cta)
        { }

        public SGMeasurement1DPoint(SGBlock b, double depth = 40.0)
        {
            Block = b;
            DepthMM = depth;
        }

        public GPoint Position
        {
            get
            {
                GRect b = Block.BoundRect;
                // DepthMM is divided by 1000 before it is subtracted. For example, an upper edge
                // centred at Y = 0.5 with the default depth of 40 gives Y = 0.5 - 0.04 = 0.46.
                return new GPoint(b.Center.X, b.EdgeUpper.Center.Y - DepthMM / 1000);
            }
        }

        public bool IsValid
        {
            get
            {
                // Only the block's bounding rectangle is tested, not its actual outline.
                return Block.BoundRect.Inside(Position);
            }
        }

        public bool CheckValidity(List<string> errors)
        {
            if (!IsValid)
            {
                errors.Add(string.Format(MiscNoSer.Xlator.X("Mätpunkt {0} djupt i block {1} ligger utanför utanför blocket."), VariableHandler.DepthMillimeter.FormatWithUnit(DepthMM), Block.Name.Name));
                return false;
            }
            return true;
        }

        public void GetRepDescr(List<MIReportTextRow> listrows, int curtab)
        {
            listrows.Add(MIReportTextRow.GetTextParagraph(
    string.Format(Xlator.X("Mätpunkt {0} djupt i block {1}."),
    VariableHandler.DepthMillimeter.FormatWithUnit(DepthMM), Block.Name.Name), curtab));
        }

        public override string ToString()
        {
            return Block.Name.Name + Xlator.X(": djup ") + VariableHandler.DepthMillimeter.FormatWithUnit(DepthMM);
        }

    }
}

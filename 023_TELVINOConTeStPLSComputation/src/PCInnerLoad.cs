/*
 * Computes an inner-load factor, clamped to 0..1, at points of a block cross-section. For
 * Constant, Linear and BiLinear types, the constructor fits a plane factor = A·x + B·y + C through
 * three points. For LHBased types, it records the block's extent along the chosen direction.
 * SetCurGeo must supply the current offset, height and width before GetInnerLoad evaluates an
 * LHBased load. SetCurTime advances the clock that can switch such a load to the constant Factor1
 * at SwitchTime.
 */
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.Mesh;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.StructureGeometry;

namespace TELVINO.ConTeSt.PLSComputation
{
    internal class PCInnerLoad
    {
        private CDInnerLoad Descr;

        public double LocalHeight { get; internal set; }
        public double LocalWidth { get; internal set; }
        private double LocalOffset;
        private double GlobalOffset;
        private double CurHeight;
        private double CurWidth;
        private double SlipLoadReduction;
        private double A;
        private double B;
        private double C;

        /// <summary>
        /// LH-based only while the type is LHBased and either no switch is configured or the
        /// current time is still before SwitchTime. From then on, GetInnerLoad returns Factor1.
        /// </summary>
        public bool IsLHBased { get { return Descr.InnerLoadType == CDInnerLoad.InnerLoadTypeEnum.LHBased && (!Descr.SwitchFromLHToConst || Descr.SwitchTime.RelTotalHours > CurTimeHours); } }
        private double CurTimeHours = 0;

        /// <summary>
        /// Three support points and their factor values for the plane fit; they are filled only for
        /// Linear and BiLinear.
        /// </summary>
        private double[] X = new double[3];
        private double[] Y = new double[3];
        private double[] T = new double[3];

        /// <summary>
        /// Local offset and height come from the block's bounding rectangle along the chosen
        /// direction, so a HorizontalR2L load measures leftwards from the right edge.
        /// </summary>
        public PCInnerLoad(CDInnerLoad descr, GAbsPolygon blockshape)
        {
            CurTimeHours = 0;
            Descr = descr;
            switch (Descr.LHBasedType)
            {
                case CDInnerLoad.LHBasedTypeEnum.Vertical:
                    LocalOffset = blockshape.BoundRect.LowerLeft.Y;
                    LocalHeight = blockshape.BoundRect.Height;
                    break;
                case CDInnerLoad.LHBasedTypeEnum.HorizontalL2R:
                    LocalOffset = blockshape.BoundRect.LowerLeft.X;
                    LocalHeight = blockshape.BoundRect.Width;
                    break;
                case CDInnerLoad.LHBasedTypeEnum.HorizontalR2L:
                    LocalOffset = blockshape.BoundRect.LowerRight.X;
                    LocalHeight = blockshape.BoundRect.Width;
                    break;
            }
            // AutoWidth takes the block's bottom width; otherwise ManualWidth is used.
            if (Descr.AutoWidth) LocalWidth = blockshape.BottomWidth(); else LocalWidth = Descr.ManualWidth;
            switch (descr.InnerLoadType)
            {
                case CDInnerLoad.InnerLoadTypeEnum.Constant:
                    A = B = 0;
                    C = Descr.Factor1;
                    return;
                case CDInnerLoad.InnerLoadTypeEnum.Linear:
                    X[0] = Descr.P1.X;
                    Y[0] = Descr.P1.Y;
                    T[0] = Descr.Factor1;
                    X[1] = Descr.P2.X;
                    Y[1] = Descr.P2.Y;
                    T[1] = Descr.Factor2;
                    // The Linear third point is built from P1 and P2 − P1 through _L_ and carries
                    // Factor1. The plane therefore has equal values at P1 and that point.
                    X[2] = (Descr.P1 + (Descr.P2 - Descr.P1)._L_).X; ;
                    Y[2] = (Descr.P1 + (Descr.P2 - Descr.P1)._L_).Y; ;
                    T[2] = T[0];
                    break;
                case CDInnerLoad.InnerLoadTypeEnum.BiLinear:
                    X[0] = Descr.P1.X;
                    Y[0] = Descr.P1.Y;
                    T[0] = Descr.Factor1;
                    X[1] = Descr.P2.X;
                    Y[1] = Descr.P2.Y;
                    T[1] = Descr.Factor2;
                    X[2] = Descr.P3.X;
                    Y[2] = Descr.P3.Y;
                    T[2] = Descr.Factor3;
                    break;
                default:
                    return;
            }
            // Cramer's rule: denom is the determinant of the rows [x, y, 1]. Collinear points make
            // it zero and the coefficients infinite or NaN. Example: (0,0)→0, (1,0)→1, (0,1)→0
            // gives denom 1, A = 1, B = 0, C = 0, so factor = x.
            double denom = (X[1] * Y[2] - X[2] * Y[1]) - (X[0] * Y[2] - X[2] * Y[0]) + (X[0] * Y[1] - X[1] * Y[0]);
            A = T[0] * (Y[1] - Y[2]) - T[1] * (Y[0] - Y[2]) + T[2] * (Y[0] - Y[1]);
            A /= denom;
            B = -T[0] * (X[1] - X[2]) + T[1] * (X[0] - X[2]) - T[2] * (X[0] - X[1]);
            B /= denom;
            C = T[0] * (X[1] * Y[2] - X[2] * Y[1]) - T[1] * (X[0] * Y[2] - X[2] * Y[0]) + T[2] * (X[0] * Y[1] - X[1] * Y[0]);
            C /= denom;
        }

        /// <summary>
        /// Returns true only when this call flips IsLHBased, so the caller learns that the load
        /// mode changed. Other load types return false and leave the time unchanged.
        /// </summary>
        internal bool SetCurTime(double hours)
        {
            if (Descr.InnerLoadType != CDInnerLoad.InnerLoadTypeEnum.LHBased) return false;
            bool lhbased = IsLHBased;
            CurTimeHours = hours;
            if (IsLHBased != lhbased) return true; else return false;
        }

        internal void SetCurGeo(double globaloffset, double curheight, double curwidth)
        {
            GlobalOffset = globaloffset;
            CurHeight = curheight;
            CurWidth = curwidth;
            // The reduction uses the current height (or ManualHeight when AutoHeight is off), the
            // current width and Length. Every other case uses 1.
            if (Descr.InnerLoadType == CDInnerLoad.InnerLoadTypeEnum.LHBased && Descr.UseLoadReduction)
                SlipLoadReduction = Descr.Reduction.InnerLoadReduction(Descr.AutoHeight ? CurHeight : Descr.ManualHeight, CurWidth, Descr.Length);
            else
                SlipLoadReduction = 1.0;
        }

        /// <summary>
        /// Turns the point into a relative position along the direction: distance from the block's
        /// edge plus GlobalOffset, over CurHeight. R2L measures leftwards from the right edge.
        /// Example: Vertical, LocalOffset 2, GlobalOffset 0.5, CurHeight 5, p.Y 3 gives x = 0.3.
        /// </summary>
        private double GetILLHBased(GAbsPoint p)
        {
            double x = 0;
            switch (Descr.LHBasedType)
            {
                case CDInnerLoad.LHBasedTypeEnum.Vertical:
                    x = (p.Y - LocalOffset + GlobalOffset) / CurHeight;
                    break;
                case CDInnerLoad.LHBasedTypeEnum.HorizontalL2R:
                    x = (p.X - LocalOffset + GlobalOffset) / CurHeight;
                    break;
                case CDInnerLoad.LHBasedTypeEnum.HorizontalR2L:
                    x = (LocalOffset - p.X + GlobalOffset) / CurHeight;
                    break;
            }
            return Descr.LHBased.InnerLoad(Descr.Length / CurHeight, x) * SlipLoadReduction;
        }

        public double GetInnerLoad(GPoint p)
        {
            if (Descr.InnerLoadType == CDInnerLoad.InnerLoadTypeEnum.LHBased)
            {
                // The LH-based value is clamped to 0..1. After the switch time, Factor1 is
                // returned unclamped.
                if (IsLHBased)
                {
                    double il = GetILLHBased(p);
                    if (il < 0) il = 0; if (il > 1) il = 1;
                    return il;
                }
                else return Descr.Factor1;
            }
            // Plane types are clamped to 0..1. Constant yields Factor1, clamped the same way.
            double ptsF = A * p.X + B * p.Y + C;
            if (ptsF < 0) ptsF = 0;
            if (ptsF > 1) ptsF = 1;
            return ptsF;
        }
    }
}

/*
 * Wraps a mesh triangle for post-processing results. At construction it precomputes the affine map
 * from global (x, y) to the three barycentric weights of its vertices. GetGlCo is the inverse, so
 * points can be turned into RSLoCoTri2D local coordinates and back. Clipping against a rectangle,
 * cuts by horizontal, vertical or arbitrary lines, and the extreme and area-weighted statistics
 * all produce or consume those local coordinates. Nodal result values are read from a float[,]
 * table at row ResultIndex, one column per vertex, and a NaN in any of the three columns makes the
 * statistics report NaN.
 */
using System.Collections.Generic;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.Mesh;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.Results
{
    [CanonicalTargetAttribute(guidString: "47BDE3D3-A3AF-4345-99C7-5DA4ED2AC449", scope: Scope.AnyOldTarget)]
    public class RSElement : GAbsTri
    {
        /// <summary>
        /// Source mesh element; supplies the vertices through P and the row index into result
        /// tables.
        /// </summary>
        private MHMElement mElement;
        /// <summary>
        /// Row i holds the coefficients of vertex i's barycentric weight as a linear function of
        /// (x, y, 1); filled once by CalcD.
        /// </summary>
        private double[,]           D;

        public MHMElement MElement { get => mElement; }

        /// <summary>
        /// Row used for every pT table lookup and for the early-freezing flag array.
        /// </summary>
        public int ResultIndex { get => mElement.ResultIndex; }


        /// <summary>
        /// Vertices are read live from the wrapped element while D is computed once, so D no longer
        /// matches if that element's points change after construction.
        /// </summary>
        override public GPoint P(int i)
        {
            return MElement.P(i);
        }

        /// <summary>
        /// Assigns nothing: mElement and D stay null, so P, ResultIndex and GetLoCo throw on an
        /// instance built only this way.
        /// </summary>
        protected RSElement(CanonicalTargetAttribute ct)
        {
        }
        public RSElement(MHMElement mel)
        {
            // mElement must be assigned before CalcD, because CalcD reads the vertices through P.
            mElement = mel;
            CalcD();
        }

        /// <summary>
        /// Fills D with the cofactors of the vertex matrix, then divides by norm, which is the
        /// unnormalised weight of vertex 0 evaluated at P(0) (twice the signed area). After that,
        /// weight i is 1 at P(i) and 0 at the other two vertices. Example: P(0)=(0,0), P(1)=(1,0),
        /// P(2)=(0,1) gives row 0 = (-1, -1, 1) and norm 1, so weight 0 is 1 - x - y. Collinear
        /// vertices make norm zero.
        /// </summary>
        private void CalcD()
        {
            D = new double[3, 3];
            D[0, 0] = P(1).Y - P(2).Y;
            D[0, 1] = -P(1).X + P(2).X;
            D[0, 2] = P(1).X * P(2).Y - P(2).X * P(1).Y;
            D[1, 0] = -P(0).Y + P(2).Y;
            D[1, 1] = P(0).X - P(2).X;
            D[1, 2] = -P(0).X * P(2).Y + P(2).X * P(0).Y;
            D[2, 0] = P(0).Y - P(1).Y;
            D[2, 1] = -P(0).X + P(1).X;
            D[2, 2] = P(0).X * P(1).Y - P(1).X * P(0).Y;
            double norm = P(0).X * D[0, 0] + P(0).Y * D[0, 1] + D[0, 2];
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    D[i, j] /= norm;
        }

        /// <summary>
        /// Evaluates each row of D at (v.X, v.Y, 1). The three weights always sum to 1; inside the
        /// triangle all lie in [0, 1] and outside at least one is negative. No inside test is made,
        /// so outside points still get weights.
        /// </summary>
        public RSLoCoTri2D GetLoCo(GAbsPoint v)
        {
            return new RSLoCoTri2D(this,
                D[0, 0] * v.X + D[0, 1] * v.Y + D[0, 2],
                D[1, 0] * v.X + D[1, 1] * v.Y + D[1, 2],
                D[2, 0] * v.X + D[2, 1] * v.Y + D[2, 2]);
        }
        
        /// <summary>
        /// Returns null rather than extrapolated weights when Inside rejects v.
        /// </summary>
        public RSLoCoTri2D GetLoCoTest(GAbsPoint v)
        {
            if (Inside(v))
                return GetLoCo(v);
            else
                return null;
        }
        
        /// <summary>
        /// Inverse of GetLoCo: the weight-averaged vertices. For example, weights (0.5, 0.5, 0)
        /// give the midpoint of P(0)-P(1).
        /// </summary>
        public GPoint GetGlCo(RSLoCoTri2D v)
        {
            return new GPoint(P(0).X * v.L[0] + P(1).X * v.L[1] + P(2).X * v.L[2], 
                P(0).Y * v.L[0] + P(1).Y * v.L[1] + P(2).Y * v.L[2]);
        }

        /// <summary>
        /// An entry of the boundary ring walked by FindIntersection: either a triangle vertex, or a
        /// point on a rectangle edge whose index in the lower, right, upper, left order is RectSeg.
        /// </summary>
        class ISInfo : System.IEquatable<ISInfo>
        {
            public enum ISType { Vertex, Intersection };
            public ISType Type { get; set; }
            public int RectSeg { get; set; }
            public GPoint Point { get; set; }
            public ISInfo()
            {
                Point = new GPoint(0, 0);
                Type = ISType.Vertex;
                RectSeg = 0;
            }

            public ISInfo(ISType t, int r, GAbsPoint p)
            {
                Point = new GPoint(p); 
                Type = t;
                RectSeg = r;
            }

            public ISInfo(ISInfo i)
            {
                Point = new GPoint(i.Point);
                Type = i.Type;
                RectSeg = i.RectSeg;
            }

            /// <summary>
            /// Equality looks only at Point and ignores Type and RectSeg.
            /// </summary>
            public bool Equals(ISInfo other)
            {
                return Point.Equals(other.Point);
            }
        }

        /// <summary>
        /// A piece of the triangle boundary between two consecutive ring entries.
        /// </summary>
        class ISSeg : System.IEquatable<ISSeg>
        {
            public ISInfo P1 { get; set; }
            public ISInfo P2 { get; set; }

            public ISSeg() 
            {
                P1 = new ISInfo();
                P2 = new ISInfo();
            }

            public ISSeg(ISInfo p1, ISInfo p2) 
            {
                P1 = p1;
                P2 = p2;
            }

            public ISSeg(ISSeg s)
            {
                P1 = new ISInfo(s.P1);
                P2 = new ISInfo(s.P2);
            }

            /// <summary>
            /// Both endpoints must match in the same order, so a reversed segment is not equal.
            /// </summary>
            public bool Equals(ISSeg other)
            {
                return (P1.Equals(other.P1) && P2.Equals(other.P2));
            }
        }

        /// <summary>
        /// Appends to ispoints, in boundary order, the local coordinates of the polygon where the
        /// triangle and r overlap, and always returns true. If every ring segment's midpoint falls
        /// outside r, nothing is appended.
        /// </summary>
        public bool FindIntersection(GAbsRect r, List<RSLoCoTri2D> ispoints)
        {
            // 1) Check if the element is completly outside/inside the rectangle
            if (r.Inside(P(0)) && r.Inside(P(1)) && r.Inside(P(2)))
            {
                // The whole triangle lies in r, so the overlap is the triangle itself, given as
                // its three unit weight vectors.
                ispoints.Add(new RSLoCoTri2D(this, 1, 0, 0));
                ispoints.Add(new RSLoCoTri2D(this, 0, 1, 0));
                ispoints.Add(new RSLoCoTri2D(this, 0, 0, 1));
                return true;
            }
            if (Inside(r.LowerLeft) && Inside(r.LowerRight) && Inside(r.UpperLeft) && Inside(r.UpperRight))
            {
                // r lies inside the triangle, so the overlap is r; its corners are listed in the
                // same cyclic order as the ls edges below.
                ispoints.Add(GetLoCo(r.LowerLeft));
                ispoints.Add(GetLoCo(r.LowerRight));
                ispoints.Add(GetLoCo(r.UpperRight));
                ispoints.Add(GetLoCo(r.UpperLeft));
                return true;
            }
            
            // Rectangle edges are indexed 0 lower, 1 right, 2 upper, 3 left; RectSeg values and
            // the corner walk in step 5 depend on this order.
            GLineSeg[] ls = new GLineSeg[] { r.EdgeLower, r.EdgeRight, r.EdgeUpper, r.EdgeLeft };
            List<ISInfo> ispts = new List<ISInfo>();

            // 2) Find intersections and/or contained vertices of rectangle and element
            for (int j = 0; j < 3; j++)
            {
                var s = Seg(j);
                GLine li = new GLine(s);
                // Stays -1 unless some rectangle edge gives num2 == 0, in which case P(j) is
                // tagged as lying on that edge; the last such edge wins.
                int cutline_verification = -1;
                // Crossings are keyed by their parameter along the element edge, so they are
                // emitted in walking order. Two crossings at the same parameter (a rectangle
                // corner) are kept once, from the first rectangle edge that finds them.
                SortedList<double, ISInfo> tmpisinfo = new SortedList<double, ISInfo>();
                for (int i = 0; i < 4; i++)
                {
                    // num multiplies the two rectangle-edge endpoints' dot products with s._L_,
                    // taken relative to s.P1, so num <= 0 means they have opposite signs or one is
                    // zero. num2 and num3 do the same for the element edge endpoints against
                    // ls[i]._L_.
                    var num =  s._L_.Dot(ls[i].P1 - s.P1) * s._L_.Dot(ls[i].P2 - s.P1);
                    var num2 = ls[i]._L_.Dot(s.P1 - ls[i].P1);
                    var num3 = ls[i]._L_.Dot(s.P2 - ls[i].P1);
                    if (num2 != 0 || num3 != 0) // The two lines are not co-linear
                    {
                        if (num2 == 0)
                        {
                            cutline_verification = i;
                        } 
                        else if (num3 != 0 && num <= 0 && num2 * num3 < 0)
                        {
                            // A crossing needs num3 nonzero, num <= 0 and num2, num3 of strictly
                            // opposite sign. It is placed by similar triangles: with the
                            // rectangle-edge endpoints at distances l1 and l2 from their points on
                            // the element line, and those points l apart, the crossing lies
                            // l1*l/(l1+l2) from pl1. For example, l1=1, l2=3, l=4 puts it 1 unit
                            // from pl1.
                            var pl1 = li.Proj(ls[i].P1);
                            var pl2 = li.Proj(ls[i].P2);
                            var l = (pl2 - pl1).Abs;
                            var l1 = (ls[i].P1 - pl1).Abs;
                            var l2 = (ls[i].P2 - pl2).Abs;
                            var pp = pl1 + ((pl2 - pl1).Norm * (l1 * l / (l2 + l1)));
                            var key = li.X2To1(pp);
                            if (!tmpisinfo.ContainsKey(key))
                                tmpisinfo.Add(key, new ISInfo(ISInfo.ISType.Intersection, i, pp));
                        }
                    }
                }
                // ispts receives P(j) followed by the crossings on Seg(j), sorted by key.
                if (cutline_verification == -1)  
                    ispts.Add(new ISInfo(ISInfo.ISType.Vertex, 0, P(j)));
                else
                    ispts.Add(new ISInfo(ISInfo.ISType.Intersection, cutline_verification, P(j)));
                for (int i = 0; i < tmpisinfo.Count; i++)
                    ispts.Add(tmpisinfo.Values[i]);
            }

            // 3) Builds segments
            List<ISSeg> ispseg = new List<ISSeg>();
            // Joins each entry to the next into a closed ring, wrapping the last back to the
            // first; the first modulo has no effect because i < Count.
            for (int i = 0; i < ispts.Count; i++)
                ispseg.Add(new ISSeg(ispts[i % ispts.Count], ispts[(i + 1) % ispts.Count]));
            // 4) Erase external segments
            for (int i = 0; i < ispseg.Count; i++)
            {
                // A segment is kept when its midpoint lies in r. RemoveAt shifts later items down,
                // so i-- revisits the same index.
                var mp = (ispseg[i].P1.Point + ispseg[i].P2.Point) / 2;
                if (!r.Inside(mp))
                {
                    ispseg.RemoveAt(i);
                    i--;
                }
            }
            // 5) Use segments to add points
            for (int i = 0; i < ispseg.Count; i++)
            {
                // Each kept segment contributes its end point. When that point lies on a rectangle
                // edge, the boundary then follows r to the start of the next kept segment.
                ispoints.Add(GetLoCo(ispseg[i].P2.Point));
                if (ispseg[i].P2.Type == ISInfo.ISType.Intersection)
                {
                    // Walks around r starting at edge rectseg. If that edge's P1 corner is inside
                    // the triangle, the corner is added and the walk moves to the previous edge
                    // ((rectseg + 3) % 4); otherwise P2 is added and the walk moves to the next
                    // edge. The walk stops on reaching the next kept segment's rectangle edge and
                    // adds that segment's start; if both are on the same edge, the start is added
                    // at once.
                    var rectseg = ispseg[i].P2.RectSeg;
                    while (true)
                    {
                        if (rectseg == ispseg[(i + 1) % ispseg.Count].P1.RectSeg)
                        {
                            ispoints.Add(GetLoCo(ispseg[(i + 1) % ispseg.Count].P1.Point));
                            break;
                        }
                        if (Inside(ls[rectseg].P1))
                        {
                            ispoints.Add(GetLoCo(ls[rectseg].P1));
                            rectseg = (rectseg + 3) % 4;
                        } else
                        {
                            ispoints.Add(GetLoCo(ls[rectseg].P2));
                            rectseg = (rectseg + 1) % 4;
                        }
                        if (rectseg == ispseg[(i + 1) % ispseg.Count].P1.RectSeg)
                        {
                            ispoints.Add(GetLoCo(ispseg[(i + 1) % ispseg.Count].P1.Point));
                            break;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Largest value t.Get gives over the listed points; NaN if any of the element's three
        /// nodal values is NaN. An empty list returns double.MinValue.
        /// </summary>
        public double Max(List<RSLoCoTri2D> pLoCo, float [,] pT)
        {
            if (double.IsNaN(pT[ResultIndex, 0]) || double.IsNaN(pT[ResultIndex, 1]) || double.IsNaN(pT[ResultIndex, 2])) 
                return double.NaN;
            double maxpT = double.MinValue;
            foreach (RSLoCoTri2D t in pLoCo)
            {
                var cpT = t.Get(pT);
                if (maxpT < cpT) maxpT = cpT;
            }
            return maxpT;
        }
        
        /// <summary>
        /// Smallest value over the listed points, with the same NaN rule as Max; an empty list
        /// returns double.MaxValue.
        /// </summary>
        public double Min(List<RSLoCoTri2D> pLoCo, float[,] pT)
        {
            if (double.IsNaN(pT[ResultIndex, 0]) || double.IsNaN(pT[ResultIndex, 1]) || double.IsNaN(pT[ResultIndex, 2])) 
                return double.NaN;
            double minpT = double.MaxValue ;
            foreach (RSLoCoTri2D t in pLoCo)
            {
                var cpT = t.Get(pT);
                if (minpT > cpT) minpT = cpT;
            }
            return minpT;
        }

        /// <summary>
        /// Integrates over the polygon given by pLoCo, returning the integral in intT and the
        /// polygon area in surf, so intT / surf is the mean. Each triangle cut off adds its area,
        /// plus its area times the mean of its three vertex values, which is exact for values
        /// varying linearly. Fewer than three points leave both at zero and still return true.
        /// </summary>
        public bool Ave(List<RSLoCoTri2D> pLoCo, float[,] pT, out double intT, out double surf)
        {
            intT = surf = 0;
            if (double.IsNaN(pT[ResultIndex, 0]) || double.IsNaN(pT[ResultIndex, 1]) || double.IsNaN(pT[ResultIndex, 2]))
            {
                intT = double.NaN;
                return false;
            }
            List<GPoint> pts = new List<GPoint>();
            for (int i = 0; i < pLoCo.Count; i++)
                pts.Add(GetGlCo(pLoCo[i]));
            // Each pass takes the first i whose edge-i _L_ dotted with edge i+1 is not negative,
            // cuts off triangle (i, i+1, i+2) and removes its middle point.
            while (pts.Count > 3)
            {
                int j = pts.Count;
                for (int i = 0; i < j; i++)
                    if (!((pts[((i + 1) % j)] - pts[i])._L_.Dot(pts[(i + 2) % j] - pts[(i + 1) % j]) < 0))
                    {
                        var stri = new GTri(pts[i], pts[(i + 1) % j], pts[(i + 2) % j]);
                        surf += stri.Area;
                        intT += (GetLoCo(pts[i]).Get(pT) + GetLoCo(pts[(i + 1) % j]).Get(pT) + GetLoCo(pts[(i + 2) % j]).Get(pT)) / 3 * stri.Area;
                        pts.RemoveAt((i + 1) % j);
                        break;
                    }

            }
            // The final remaining triangle; skipped when pLoCo had fewer than three points.
            if (pts.Count == 3)
            {
                var stre = new GTri(pts[0], pts[1], pts[2]);
                surf += stre.Area;
                intT += (GetLoCo(pts[0]).Get(pT) + GetLoCo(pts[1]).Get(pT) + GetLoCo(pts[2]).Get(pT)) / 3 * stre.Area;
            }
            return true;
        }
        /// <summary>
        /// Compares only the three nodal values of row ResultIndex, widened from float; NaN if any
        /// of them is NaN.
        /// </summary>
        public double Max(float[,] pT)
        {
            if (double.IsNaN(pT[ResultIndex, 0]) || double.IsNaN(pT[ResultIndex, 1]) || double.IsNaN(pT[ResultIndex, 2])) 
                return double.NaN;
            double maxpT = pT[ResultIndex, 0];
            if (maxpT < pT[ResultIndex, 1]) maxpT = pT[ResultIndex, 1];
            if (maxpT < pT[ResultIndex, 2]) maxpT = pT[ResultIndex, 2];
            return maxpT;
        }

        /// <summary>
        /// Same as Max(pT) but keeps the smallest nodal value.
        /// </summary>
        public double Min(float[,] pT)
        {
            if (double.IsNaN(pT[ResultIndex, 0]) || double.IsNaN(pT[ResultIndex, 1]) || double.IsNaN(pT[ResultIndex, 2])) 
                return double.NaN;
            double minpT = pT[ResultIndex, 0];
            if (minpT > pT[ResultIndex, 1]) minpT = pT[ResultIndex, 1];
            if (minpT > pT[ResultIndex, 2]) minpT = pT[ResultIndex, 2];
            return minpT;
        }
        public bool Ave(float[,] pT, out double intT, out double surf)
        {
            // surf is set before the NaN check, so it holds the element area even when false is
            // returned. intT is the area times the mean nodal value; for example, values 1, 2, 3
            // and area 0.5 give 1.0.
            surf = Area;
            if (double.IsNaN(pT[ResultIndex, 0]) || double.IsNaN(pT[ResultIndex, 1]) || double.IsNaN(pT[ResultIndex, 2]))
            {
                intT = double.NaN;
                return false;
            }
            intT = ((pT[ResultIndex, 0] + pT[ResultIndex, 1] + pT[ResultIndex, 2]) / 3.0) * Area;
            return true;
        }

        /// <summary>
        /// Cuts the triangle with the horizontal line at y and returns the two crossings as local
        /// coordinates plus the global chord length. An edge lying on the line is returned whole,
        /// with the last matching edge winning. Otherwise each edge uses a half-open Y range, so a
        /// vertex on the line counts for one edge only: P(0) for edge 0-1, P(1) for edge 1-2, P(2)
        /// for edge 0-2.
        /// </summary>
        public bool FindIntersectionX(double y, out RSLoCoTri2D pl1, out RSLoCoTri2D pl2, out double length)
        {
            bool fl1 = false;
            bool fl2 = false;
            // cleaning variables
            pl1 = pl2 = null; 
            length = 0;

            // allowing special cases
            bool triedfirst = false;
            if (P(0).Y == y && P(1).Y == y)
            {
                pl1 = new RSLoCoTri2D(this, 1, 0, 0);
                pl2 = new RSLoCoTri2D(this, 0, 1, 0);
                triedfirst = true;
            }
            if (P(0).Y == y && P(2).Y == y)
            {
                pl1 = new RSLoCoTri2D(this, 1, 0, 0);
                pl2 = new RSLoCoTri2D(this, 0, 0, 1);
                triedfirst = true;
            }
            if (P(1).Y == y && P(2).Y == y)
            {
                pl1 = new RSLoCoTri2D(this, 0, 1, 0);
                pl2 = new RSLoCoTri2D(this, 0, 0, 1);
                triedfirst = true;
            }
            if (!triedfirst)
            {
                if ((P(0).Y <= y && y < P(1).Y) || (P(1).Y < y && y <= P(0).Y))
                {
                    // ll is the weight on P(0). With P(0).Y = 0, P(1).Y = 4 and y = 1, ll = (1 -
                    // 4) / (0 - 4) = 0.75, giving weights (0.75, 0.25, 0), whose Y is 0.25 * 4 =
                    // 1.
                    var ll = (y - P(1).Y) / (P(0).Y - P(1).Y);
                    pl1 = new RSLoCoTri2D(this, ll, 1 - ll, 0);
                    fl1 = true;
                }
                if ((P(1).Y <= y && y < P(2).Y) || (P(2).Y < y && y <= P(1).Y))
                {
                    var ll = (y - P(2).Y) / (P(1).Y - P(2).Y);
                    if (fl1)
                    {
                        pl2 = new RSLoCoTri2D(this, 0, ll, 1 - ll);
                        fl2 = true;
                    }
                    else
                    {
                        pl1 = new RSLoCoTri2D(this, 0, ll, 1 - ll);
                        fl1 = true;
                    }
                }
                if ((P(0).Y < y && y <= P(2).Y) || (P(2).Y <= y && y < P(0).Y))
                {
                    var ll = (y - P(0).Y) / (P(2).Y - P(0).Y);
                    // Edge 0-2 always fills pl2, and here ll is the weight on P(2).
                    pl2 = new RSLoCoTri2D(this, 1 - ll, 0, ll);
                    fl2 = true;
                }
            }
            // Both points are needed. A line that only touches an extreme vertex finds one point
            // and returns false; for example, y equal to P(0).Y with P(0) strictly above both
            // others is seen only by edge 0-1.
            if ((fl1 && fl2) || triedfirst)
            {
                length = (GetGlCo(pl1) - GetGlCo(pl2)).Abs;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same as FindIntersectionX for the vertical line at x, with X in place of Y throughout.
        /// </summary>
        public bool FindIntersectionY(double x, out RSLoCoTri2D pl1, out RSLoCoTri2D pl2, out double length)
        {
            bool fl1 = false;
            bool fl2 = false;
            // cleaning variables
            pl1 = pl2 = null;
            length = 0;

            // allowing special cases
            bool triedfirst = false;
            if (P(0).X == x && P(1).X == x)
            {
                pl1 = new RSLoCoTri2D(this, 1, 0, 0);
                pl2 = new RSLoCoTri2D(this, 0, 1, 0);
                triedfirst = true;
            }
            if (P(0).X == x && P(2).X == x)
            {
                pl1 = new RSLoCoTri2D(this, 1, 0, 0);
                pl2 = new RSLoCoTri2D(this, 0, 0, 1);
                triedfirst = true;
            }
            if (P(1).X == x && P(2).X == x)
            {
                pl1 = new RSLoCoTri2D(this, 0, 1, 0);
                pl2 = new RSLoCoTri2D(this, 0, 0, 1);
                triedfirst = true;
            }
            if (!triedfirst)
            {
                if ((P(0).X <= x && x < P(1).X) || (P(1).X < x && x <= P(0).X))
                {
                    var ll = (x - P(1).X) / (P(0).X - P(1).X);
                    pl1 = new RSLoCoTri2D(this, ll, 1 - ll, 0);
                    fl1 = true;
                }
                if ((P(1).X <= x && x < P(2).X) || (P(2).X < x && x <= P(1).X))
                {
                    var ll = (x - P(2).X) / (P(1).X - P(2).X);
                    if (fl1)
                    {
                        pl2 = new RSLoCoTri2D(this, 0, ll, 1 - ll);
                        fl2 = true;
                    }
                    else
                    {
                        pl1 = new RSLoCoTri2D(this, 0, ll, 1 - ll);
                        fl1 = true;
                    }
                }
                if ((P(0).X < x && x <= P(2).X) || (P(2).X <= x && x < P(0).X))
                {
                    var ll = (x - P(0).X) / (P(2).X - P(0).X);
                    pl2 = new RSLoCoTri2D(this, 1 - ll, 0, ll);
                    fl2 = true;
                }
            }
            if ((fl1 && fl2) || triedfirst)
            {
                length = (GetGlCo(pl1) - GetGlCo(pl2)).Abs;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Cuts the triangle with an arbitrary line. Returns false when the line misses the
        /// triangle, only touches a vertex, or contains all three vertices. On success, pl1 and pl2
        /// are ordered by increasing X2To1 parameter along cutline.
        /// </summary>
        public bool FindIntersectionL(GLine cutline, out RSLoCoTri2D pl1, out RSLoCoTri2D pl2)
        {
            pl1 = pl2 = null;
            bool[] cond = new bool[3];
            int ncond = 0;
            for (int i = 0; i < 3; i++)
            {
                // A vertex counts as on the line when mapping it to the line's parameter and back
                // gives an equal point.
                cond[i] = P(i).Equals(cutline.X1To2(cutline.X2To1(P(i))));
                if (cond[i])
                    ncond++;
            }
            //
            // Discarting all coincident triagles
            //
            if (ncond == 3)
                return false;
            //
            // Special cases in which I have 2 corner points that are in the cutline
            //
            if (ncond == 2)
            {
                // Two vertices on the line means the edge between them is the cut; pl1 and pl2
                // take those vertices in index order before the final swap.
                bool localmarker = false;
                if (cond[0])
                {
                    pl1 = new RSLoCoTri2D(this, 1, 0, 0);
                    localmarker = true;
                }
                if (cond[1])
                {
                    if (localmarker)
                        pl2 = new RSLoCoTri2D(this, 0, 1, 0);
                    else
                        pl1 = new RSLoCoTri2D(this, 0, 1, 0);
                }
                if (cond[2])
                {
                    pl2 = new RSLoCoTri2D(this, 0, 0, 1);
                }
                if (cutline.X2To1(GetGlCo(pl1)) > cutline.X2To1(GetGlCo(pl2)))
                { 
                    RSLoCoTri2D straux = pl1;
                    pl1 = pl2;
                    pl2 = straux;
                }
                return true;
            }
            //
            // No coincidant vertex
            //
            // I know the general algorithm works for the special cases as well
            // but it is possible to use the specialization in order to save
            // some operations
            //
            int i1, i2;
            i1 = 0;
            double[] par1 = new double[3];
            double[] par2 = new double[3];
            int q1, q2;
            q1 = q2 = 0;
            //
            // Verify if I have exactly 2 points on one side and one on the other!
            //
            if (ncond == 1)  // with ncond == 1 I know I have some coincident corner vertex
            {
                //
                // Verify how many points are on the left of the cutline
                //
                for (int i = 0; i < 3; i++)
                {
                    // Counts only the two vertices off the line; exactly one on the left means
                    // they straddle it and the line passes through the triangle.
                    if ((!cond[i]) && cutline.ToLeft(P(i)))
                        i1++;
                }
                if (i1 == 0 || i1 == 2)
                {
                    return false; // negative check improves speed
                }
                //
                // Identify crucial indexes (index of the coincident corner)
                //
                for (int i = 0; i < 3; i++)
                {
                    if (cond[i])
                    {
                        // The vertex on the line becomes one crossing with full weight.
                        par1[i] = 1;
                        q1 = (i + 1) % 3;
                        q2 = (i + 2) % 3;
                        break;
                    }
                }
                var pv1 = P(q1);
                var d1 = (pv1 - cutline.Proj(pv1)).Abs;
                var pv2 = P(q2);
                var d2 = (pv2 - cutline.Proj(pv2)).Abs;
                // The crossing on the opposite edge weights each end by the other end's distance
                // to the line. For example, d1 = 1, d2 = 3 gives 0.75 on P(q1) and 0.25 on P(q2),
                // a quarter of the way from P(q1), where the distance falls to zero.
                par2[q1] = d2 / (d1 + d2);
                par2[q2] = d1 / (d1 + d2);
                pl1 = new RSLoCoTri2D(this, par1[0], par1[1], par1[2]);
                pl2 = new RSLoCoTri2D(this, par2[0], par2[1], par2[2]);
                if (cutline.X2To1(GetGlCo(pl1)) > cutline.X2To1(GetGlCo(pl2)))
                {
                    RSLoCoTri2D straux = pl1;
                    pl1 = pl2;
                    pl2 = straux;
                }
                return true;
            }
            //
            // Check if I have 2 points on the left or on the right
            //
            i1 = 0;
            for (int i = 0; i < 3; i++)
                if (cutline.ToLeft(P(i)))
                    i1++;
            if (i1 == 0 || i1 == 3)
            {
                return false; // no intersection!
            }
            //
            // Identify crucial indexes (of points that are alone on a side) 
            //
            i2 = q1 = q2 = 0;
            // i2 is the vertex alone on its side, and q1, q2 are the other two; the line crosses
            // edges i2-q1 and i2-q2.
            if (i1 == 1)
            {
                for (int i = 0; i < 3; i++)
                {
                    if (cutline.ToLeft(P(i)))
                    {
                        i2 = i;
                        q1 = (i + 1) % 3;
                        q2 = (i + 2) % 3;
                        break;
                    }
                }
            }
            else
            {
                for (int i = 0; i < 3; i++)
                {
                    if (!cutline.ToLeft(P(i)))
                    {
                        i2 = i;
                        q1 = (i + 1) % 3;
                        q2 = (i + 2) % 3;
                        break;
                    }
                }
            }
            var pp0 = P(i2);
            var pp1 = P(q1);
            var pp2 = P(q2);
            var dist0 = (pp0 - cutline.Proj(pp0)).Abs;
            var dist1 = (pp1 - cutline.Proj(pp1)).Abs;
            var dist2 = (pp2 - cutline.Proj(pp2)).Abs;
            // Applies the same distance weighting as the single-vertex case to each of the two
            // crossed edges.
            par1[i2] = dist1 / (dist0 + dist1);
            par1[q1] = dist0 / (dist0 + dist1);
            par2[i2] = dist2 / (dist0 + dist2);
            par2[q2] = dist0 / (dist0 + dist2);
            pl1 = new RSLoCoTri2D(this, par1[0], par1[1], par1[2]);
            pl2 = new RSLoCoTri2D(this, par2[0], par2[1], par2[2]);
            if (cutline.X2To1(GetGlCo(pl1)) > cutline.X2To1(GetGlCo(pl2)))
            {
                RSLoCoTri2D straux = pl1;
                pl1 = pl2;
                pl2 = straux;
            }
            return true;
        }
        public bool HasEarlyFreezing(bool[] ef)
        {
            // Returns the flag stored at this element's ResultIndex in ef.
            return ef[ResultIndex];
        }
    }
}

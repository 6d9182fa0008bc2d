/*
 * Adds polygon algorithms over an implicitly closed vertex ring read through Count and P(i):
 * bounding box, vertex mean, containment, crossing, distance, orientation and width estimates.
 * Edges are built on the fly from P(i) to P(i+1), wrapping to P(0). Segment and line objects
 * supply the crossing, distance, projection and position arithmetic. BoundRect, Center,
 * BottomWidth, ToString and GetHashCode read P(0) without checking Count, so they expect at least
 * one vertex.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.FloatGeometry2D
{
	[CanonicalTarget("03B88A7B-91E9-4408-92F5-7BB023EB1EA1", Scope.All)]
    public abstract class GAbsPolygon : IGeometryItem
    {
        public abstract int Count { get; }
        public abstract GPoint P(int i);
        /// <summary>
        /// Indexes wrap modulo Count, so Edge(Count-1) closes the ring back to P(0).
        /// </summary>
        public GLineSeg Edge(int i) { return new GLineSeg(P(i % Count), P((i + 1) % Count)); }

        public GRect BoundRect
        {
            get
            {
                double minx = P(0).X, maxx = P(0).X, miny = P(0).Y, maxy = P(0).Y;
                for (int i = 1; i < Count; i++)
                {
                    if (minx > P(i).X) minx = P(i).X;
                    if (maxx < P(i).X) maxx = P(i).X;
                    if (miny > P(i).Y) miny = P(i).Y;
                    if (maxy < P(i).Y) maxy = P(i).Y;
                }
                return new GRect(minx, miny, maxx, maxy);
            }
        }

        public GPoint Center
        {
            get
            {
                // This is the plain mean of the vertices, not the area centroid. The square
                // (0,0),(2,0),(2,2),(0,2) gives (1,1).
                GPoint c = new GPoint(P(0));
                for (int i = 1; i < Count; i++) c = c + P(i);
                return c / Count;
            }
        }

        public bool IsBasePoint(GAbsPoint p)
        {
            for (int i = 0; i < Count; i++)
                if (P(i).Equals(p)) return true;
            return false;
        }

        /// <summary>
        /// Parity test: a segment from p is pushed past the bounding box, and the edges it crosses
        /// are counted. An odd count means inside. Fewer than 3 vertices, or a point outside the
        /// box, returns false early.
        /// </summary>
        public bool Inside(GAbsPoint p)//Метод Виннера
        {
            if (Count < 3) return false;
            GRect R = BoundRect;
            if (!R.Inside(p)) return false;

            GLineSeg l, l1 = new GLineSeg();
            
            //Находим l1, не параллельное отрезку полилинии
            for (int i=0; i<Count-1;i++)
            {
                // The ray aims from p through the midpoint of the first edge it is not nearly
                // parallel to (|cos| more than 0.01 below 1), so that edge is met mid-way rather
                // than at a vertex. If no edge qualifies, the last try stays in l1.
                GLineSeg edge = new GLineSeg(P(i), P(i + 1));
                l1 = new GLineSeg(p, (edge.P1+edge.P2)/2);

                if (Math.Abs(Math.Abs(l1.Dir.Dot(edge.Dir)) - 1) > 0.01)
                {
                    l = edge;
                    break;
                }
            }
            
            // Width plus height is at least the box diagonal, so extending by d past the midpoint
            // carries the end out of the box. Example: unit square and p (0.5,0.25): the ray goes
            // toward (0.5,0), d is 2 and the end is (0.5,-2). Only the bottom edge is crossed, ct
            // is 1, so p is inside.
            double d = R.P2.X - R.P1.X + R.P2.Y - R.P1.Y;
            l1 = new GLineSeg(l1.P1, l1.P2 + l1.Dir*d);

            int ct = 0;
            for (int i = 0; i < Count; i++)
            {
                // Edge i here runs from P(i-1) to P(i), and i = 0 takes the closing edge, so each
                // edge is tested once.
                if (i == 0) l = new GLineSeg(P(Count - 1), P(0));
                else l = new GLineSeg(P(i - 1), P(i));
                if (l.Intersect(l1)) ct++;
            }
            if (ct % 2 != 0) return true;
            return false;
        }
        /// <summary>
        /// Needs overlapping boxes, and every vertex of p must pass the parity test and differ from
        /// every vertex of this polygon. Edges of p are not checked.
        /// </summary>
        public bool Inside(GAbsPolygon p)
        {
            if (!p.BoundRect.Overlap(BoundRect)) return false;
            for (int i=0;i<p.Count;i++)
                if (!Inside(p.P(i)) || IsBasePoint(p.P(i))) return false;
            return true;
        }

        /// <summary>
        /// True at the first edge pair that crosses. A polygon wholly inside the other without
        /// crossing gives false.
        /// </summary>
        public bool Intersect(GAbsPolygon p)
        {
            if (!p.BoundRect.Overlap(BoundRect)) return false;
            for (int i = 0; i < Count; i++)
                for (int j = 0; j < p.Count; j++)
                {
                    if (Edge(i).Intersect(p.Edge(j))) return true;
                }
            return false;
        }

        public double Distance(GAbsPoint p)
        {
            if (Inside(p)) return 0;
            double dmin = 1e30;
            for (int i=0;i<Count;i++)
            {
                double d = (new GLineSeg(P(i), P((i + 1) % Count))).Distance(p);
                if (d < dmin) dmin = d;
            }
            return dmin;
        }

        /// <summary>
        /// Sums the signed turning angle at each vertex, using Acos of the dot of consecutive edge
        /// directions and the sign from the left normal. For a counterclockwise unit square each
        /// corner adds +π/2, the total 2π gives true, and clockwise gives -2π and false. Clamping
        /// keeps Acos defined when rounding pushes the dot past ±1. Straight turns add 0.
        /// </summary>
        public bool IsLeftOriented()
        {
            double sum = 0;
            for (int i=0;i<Count;i++)
            {
                GPoint p1 = (new GLineSeg(P(i), P((i + 1) % Count))).Dir;
                GPoint p2 = (new GLineSeg(P((i + 1) % Count), P((i + 2) % Count))).Dir;
                double c = p1.Dot(p2);
                if (double.IsNaN(c)) continue;
                double a = Math.Acos(Math.Max(-1.0, Math.Min(1.0, c)));
                sum += Math.Sign(p1._L_.Dot(p2)) * a;
            }
            return sum > 0;
        }

        /// <summary>
        /// X span of the vertices at the lowest Y. When only one vertex sits there, the vertices at
        /// the next higher Y level are added. Example: triangle (0,0),(-1,2),(1,2) has one lowest
        /// point, level 2 adds two more, and the span from -1 to 1 is 2.
        /// </summary>
        public double BottomWidth()
        {
            GPoint p0 = P(0);
            for (int i = 1; i < Count; i++)
            {
                if (P(i).Y < p0.Y) p0 = P(i);
            }
            var Pb = new List<GPoint>();
            for (int i = 0; i < Count; i++)
            {
                if (P(i).Y == p0.Y) Pb.Add(P(i));
            }
            if (Pb.Count < 2)
            {
                GPoint nPb = new GPoint(1e15, 1e15);
                for (int i = 0; i < Count; i++)
                {
                    if (P(i).Y < nPb.Y && P(i).Y > p0.Y) nPb = P(i);
                }
                for (int i = 0; i < Count; i++)
                {
                    if (P(i).Y == nPb.Y) Pb.Add(P(i));
                }
            }
            double bl = Pb[0].X;
            double br = Pb[0].X;
            
            for (int i = 0; i < Pb.Count; i++)
            {
                if (Pb[i].X < bl) bl = Pb[i].X;
                if (Pb[i].X > br) br = Pb[i].X;
            }
            return br - bl;
        }

        /// <summary>
        /// Samples five horizontal lines at the centres of five equal-height bands of the box (minY
        /// + h/10, then steps of h/5). It finds each line's crossings with the edges, sorts them
        /// and measures gaps. The result is the smallest gap, or the box width if no line yields
        /// two crossings. A polygon of height 0 samples nothing and returns its width.
        /// </summary>
        public double MinXCrossSectionEst //Оценочный контроль
        {
            get
            {
                double mw = BoundRect.Width;
                int n = 5;
                double y = BoundRect.P1.Y+BoundRect.Height/n/2;
                while (y < BoundRect.P2.Y)
                {
                    GLine lh = new GLine(new GPoint(0, y), new GPoint(1, y));
                    var ls = new List<double>();
                    for (int i = 0; i < Count; i++)
                    {
                        GLineSeg e = Edge(i);
                        // Skips edges wholly above or below the line. An edge with an endpoint
                        // exactly on the line is kept.
                        if (e.P1.Y < y & e.P2.Y < y) continue;
                        if (e.P1.Y > y & e.P2.Y > y) continue;
                        
                        // The crossing is the feet of both endpoints, each weighted by the other
                        // endpoint's distance from the line. Example: edge (0,0)-(2,4) at y = 1
                        // has feet (0,1) and (2,1) and distances 1 and 3, giving (2·1 + 0·3)/4 =
                        // (0.5,1). An edge lying on the line has both distances 0 and is skipped.
                        GPoint P1 = lh.Proj(e.P1);
                        double a1 = (P1 - e.P1).Abs;
                        GPoint P2 = lh.Proj(e.P2);
                        double a2 = (P2 - e.P2).Abs;
                        if (a1 + a2 == 0) continue;
                        // Positions closer than 1e-5 are merged, so a vertex shared by two edges
                        // counts once.
                        double l = lh.X2To1((P2 * a1 + P1 * a2) / (a1 + a2));
                        if (!ls.Any(p1 => Math.Abs(p1 - l) < 0.00001)) ls.Add(l);
                    }
                    if (ls.Count >= 2)
                    {
                        ls.Sort();
                        // An even count pairs crossings as entry and exit, so only gaps 0-1, 2-3
                        // and so on are widths. An odd count measures every neighbouring gap.
                        if (ls.Count % 2 == 0)
                            for (int i = 0; i < ls.Count - 1; i += 2)
                            {
                                double w = lh.X1To2(ls[i]).Distance(lh.X1To2(ls[i + 1]));
                                mw = Math.Min(mw, w);
                            }
                        else
                            for (int i = 0; i < ls.Count - 1; i++)
                            {
                                double w = lh.X1To2(ls[i]).Distance(lh.X1To2(ls[i + 1]));
                                mw = Math.Min(mw, w);
                            }
                    }
                    y += BoundRect.Height / n;
                }
                return mw;
            }
        }

        /// <summary>
        /// Vertical counterpart: five x samples, positions along lh are y values, and the fallback
        /// is the box height.
        /// </summary>
        public double MinYCrossSectionEst //Оценочный контроль
        {
            get
            {
                double mw = BoundRect.Height;
                int n = 5;
                double x = BoundRect.P1.X + BoundRect.Width / n / 2;
                while (x < BoundRect.P2.X)
                {
                    GLine lh = new GLine(new GPoint(x, 0), new GPoint(x, 1));
                    var ls = new List<double>();
                    for (int i = 0; i < Count; i++)
                    {
                        GLineSeg e = Edge(i);
                        if (e.P1.X < x & e.P2.X < x) continue;
                        if (e.P1.X > x & e.P2.X > x) continue;

                        GPoint P1 = lh.Proj(e.P1);
                        double a1 = (P1 - e.P1).Abs;
                        GPoint P2 = lh.Proj(e.P2);
                        double a2 = (P2 - e.P2).Abs;
                        if (a1 + a2 == 0) continue;
                        double l = lh.X2To1((P2 * a1 + P1 * a2) / (a1 + a2));
                        if (!ls.Any(p1 => Math.Abs(p1 - l) < 0.00001)) ls.Add(l);
                    }
                    if (ls.Count >= 2)
                    {
                        ls.Sort();
                        if (ls.Count % 2 == 0)
                            for (int i = 0; i < ls.Count - 1; i += 2)
                            {
                                double w = lh.X1To2(ls[i]).Distance(lh.X1To2(ls[i + 1]));
                                mw = Math.Min(mw, w);
                            }
                        else
                            for (int i = 0; i < ls.Count - 1; i++)
                            {
                                double w = lh.X1To2(ls[i]).Distance(lh.X1To2(ls[i + 1]));
                                mw = Math.Min(mw, w);
                            }
                    }
                    x += BoundRect.Width / n;
                }
                return mw;
            }
        }

        public double MinXYCrossSectionEst { get { return Math.Min(MinXCrossSectionEst, MinYCrossSectionEst); } }

        public override string ToString()
        {
            string str = string.Format("[{0}", P(0).ToString());
            for (int i = 1; i < Count; i++) str += string.Format("-{0}", P(i).ToString());
            return str+"]";
        }

        /// <summary>
        /// Equal when the counts match and p holds the same cycle, started from p's first vertex
        /// equal to P(0). [A,B,C] equals [B,C,A] but not [A,C,B]. Non-polygons are unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is GAbsPolygon)
            {
                GAbsPolygon p = (GAbsPolygon)obj;
                if (Count != p.Count) return false;
                int k = -1;
                
                for (int i = 0; i < p.Count; i++)
                    if (P(0).Equals(p.P(i)))
                    {
                        k = i;
                        break;
                    }
                if (k < 0) return false;
                
                for (int i = 1; i < Count; i++)
                {
                    if (!P(i).Equals(p.P((k + i) % p.Count))) return false;
                }
                return true;
            }
            return false;
                
        }

        /// <summary>
        /// XOR ignores order, so rotations of one cycle hash alike, matching Equals.
        /// </summary>
        public override int GetHashCode()
        {
            int res = P(0).GetHashCode();
            for (int i = 1; i < Count; i++) res = res ^ P(i).GetHashCode();
            return res;
        }
    }
}

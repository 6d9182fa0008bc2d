/*
 * Gives any two-point line shape, defined by abstract endpoints P1 and P2, its derived geometry
 * and tests for crossing, distance, projection and side. Positions along the line are measured
 * from P1 in length units along the unit vector Dir, and X2To1 and X1To2 convert between a point
 * and that scalar. Equality ignores endpoint order.
 */
using System;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.FloatGeometry2D
{
	[CanonicalTarget("CCC37149-46C0-471E-89A9-0CE62662E6CD", Scope.All)]
    public abstract class GAbsLine : IGeometryItem
    {
        public abstract GPoint P1 { get; }
        public abstract GPoint P2 { get; }

        public GPoint Center { get { return Middle; } }
        public GRect BoundRect { get { return new GRect(P1, P2); } }
        public GPoint Middle { get { return (P1 + P2) / 2; } }
        public GPoint Dir { get { return (P2 - P1).Norm; } }
        public Double Length { get { return (P2 - P1).Abs; } }
        
        public GPoint _L_ { get { return Dir._L_; } }
        public GPoint _R_ { get { return Dir._R_; } }

        /// <summary>
        /// Proper-crossing test: true only when each segment's endpoints lie strictly on opposite
        /// sides of the other's line. Segments that share an endpoint, or are parallel or
        /// antiparallel (|d1·d2| within 1e-8 of 1), give false. A point exactly on a line has dot 0
        /// and counts with the right side. Example: (0,0)-(2,2) against (0,2)-(2,0) gives dots of
        /// opposite sign both ways, so true.
        /// </summary>
        public bool Intersect(GAbsLine s)
        {
            if (P1.Equals(s.P1)) return false;
            if (P1.Equals(s.P2)) return false;
            if (P2.Equals(s.P1)) return false;
            if (P2.Equals(s.P2)) return false;
            GPoint d1 = Dir, d2 = s.Dir;
            GPoint l1 = Dir._L_, l2 = s.Dir._L_;
            if (Math.Abs(Math.Abs(d1.Dot(d2)) - 1) < 0.00000001) return false;

            GPoint h; bool t0, t1;
            h = s.P1 - P1; t0 = l1.Dot(h) > 0;
            h = s.P2 - P1; t1 = l1.Dot(h) > 0;
            if (t0 & t1) return false;
            if (!t0 & !t1) return false;
            
            h = P1 - s.P1; t0 = l2.Dot(h) > 0;
            h = P2 - s.P1; t1 = l2.Dot(h) > 0;
            if (t0 & t1) return false;
            if (!t0 & !t1) return false;
            
            return true;
        }
        /// <summary>
        /// Starts from the nearer endpoint. When the projection parameter scal lies in [0, Length],
        /// the foot of the perpendicular is on the segment and also competes. Example: segment
        /// (0,0)-(4,0) and point (1,3) give endpoint distances √10 and √18, scal 1, foot (1,0),
        /// result 3.
        /// </summary>
        public double Distance(GAbsPoint rp)
        {
            //Находим ближайщий край
            double min = 1e20;
            if ((rp - P1).Abs < min) min = (rp - P1).Abs;
            if ((rp - P2).Abs < min) min = (rp - P2).Abs;

            GPoint v = rp - P1;
            double scal = Dir.Dot(v);
            if (scal < 0 || scal > Length)
                return min;

            GPoint proj = P1 + Dir * scal;
            if ((rp - proj).Abs < min) min = (rp - proj).Abs;
            return min;
        }
        public GPoint Proj(GAbsPoint p)
        {
            return P1 + Dir * ((p - P1).Dot(Dir));
        }
        /// <summary>
        /// Signed position of p's foot, measured from P1 along Dir. X1To2 is the inverse: P1 (1,1),
        /// Dir (1,0) and d 3 give (4,1).
        /// </summary>
        public Double X2To1(GAbsPoint p)
        {
            return Dir.Dot(p - P1);
        }
        public GPoint X1To2(Double d)
        {
            return P1 + Dir * d;
        }
        /// <summary>
        /// Gives 0 for lines that are not Equal, 1 for the same endpoint order and -1 for the
        /// reversed order.
        /// </summary>
        public int Compare(GAbsLine l)
        {
            if (!this.Equals(l)) return 0;
            if (P1.Equals(l.P1) && P2.Equals(l.P2)) return 1;
            return -1;
        }
        public override string ToString()
        {
            return string.Format("[{0}-{1}]", P1.ToString(), P2.ToString());
        }
        /// <summary>
        /// [A-B] equals [B-A]. Non-lines fall back to reference equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is GAbsLine)
            {
                GAbsLine l = (GAbsLine)obj;
                if ((P1.Equals(l.P1) && P2.Equals(l.P2)) ||
                    (P1.Equals(l.P2) && P2.Equals(l.P1))) return true;
                else return false;
            }
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return P1.GetHashCode() ^ P2.GetHashCode();
        }

        /// <summary>
        /// Strictly left of the directed line P1→P2. Points on the line give false.
        /// </summary>
        public bool ToLeft(GAbsPoint p)
        {
            return this._L_.Dot(p - P1) > 0;
        }
    }
}

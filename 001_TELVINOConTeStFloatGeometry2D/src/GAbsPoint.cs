/*
 * Implements 2D vector arithmetic over abstract X and Y coordinates, so any point type gains
 * addition, subtraction, scaling, dot product, length, a unit vector and both perpendiculars, each
 * returned as a new GPoint. Norm of the zero vector and division by zero both return an unchanged
 * copy instead of NaN or infinity. Equality is exact on both coordinates.
 */
using System;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.FloatGeometry2D
{
	[CanonicalTarget("7A712D99-7CC9-4434-92A8-437331290FB2", Scope.All)]
    public abstract class GAbsPoint : IGeometryItem
	{
        public abstract double X { get; set; }
        public abstract double Y { get; set; }

        public GPoint Center { get { return new GPoint(this); } }
        public GRect BoundRect { get { return new GRect(this, this); } }

        public double Distance(GAbsPoint rp)
        {
            return (rp-this).Abs;
        }

        public double Abs { get { return Math.Sqrt(X * X + Y * Y); } }
        public double Dot(GAbsPoint p) { return X * p.X + Y * p.Y; }
        public GPoint Norm { get {
                if (X == 0 && Y == 0) return new GPoint(this);
                return new GPoint(X / this.Abs, Y / this.Abs); } }
        /// <summary>
        /// _L_ turns the vector +90 degrees, so (1,0) becomes (0,1). _R_ turns it -90 degrees, so
        /// (1,0) becomes (0,-1).
        /// </summary>
        public GPoint _L_ { get { return new GPoint(-Y, X); } }
        public GPoint _R_ { get { return new GPoint(Y, -X); } }

        /// <summary>
        /// True when p lies in the axis-aligned square of half-side d centred here, borders
        /// included. With centre (0,0) and d 1, the point (1,-1) is accepted.
        /// </summary>
        public bool HitTestR(GAbsPoint p, double d)
        {
            return (X - d <= p.X && X + d >= p.X &&
                    Y - d <= p.Y && Y + d >= p.Y);
        }

        public static GPoint operator +(GAbsPoint p1, GAbsPoint p2)
        {
            return new GPoint(p1.X + p2.X, p1.Y + p2.Y);
        }
        public static GPoint operator -(GAbsPoint p1, GAbsPoint p2)
        {
            return new GPoint(p1.X - p2.X, p1.Y - p2.Y);
        }
        public static GPoint operator *(GAbsPoint p, Double d)
        {
            return new GPoint(p.X * d, p.Y * d);
        }
        public static GPoint operator /(GAbsPoint p, Double d)
        {
            if (d == 0) return new GPoint(p);
            return new GPoint(p.X / d, p.Y / d);
        }
        /// <summary>
        /// Base length times the signed height of p3 over the base's left normal, halved and made
        /// positive. Example: (0,0),(2,0),(0,3) give base 2, height 3 and area 3. If p1 equals p2,
        /// Norm is zero and so is the area.
        /// </summary>
        public static Double TriArea(GAbsPoint p1, GAbsPoint p2, GAbsPoint p3)
        {
            return Math.Abs((p2 - p1).Abs * (p2 - p1).Norm._L_.Dot(p3-p1)/2);
        }
        public override string ToString()
        {
            return string.Format("({0:F4};{1:F4})", X, Y);
        }
        /// <summary>
        /// Compares the coordinates with no tolerance.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is GAbsPoint)
            {
                GAbsPoint p=(GAbsPoint)obj;
                if (this.X == p.X && this.Y == p.Y) return true;
                else return false;
            }
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return X.GetHashCode() ^ Y.GetHashCode();
        }
    }
}

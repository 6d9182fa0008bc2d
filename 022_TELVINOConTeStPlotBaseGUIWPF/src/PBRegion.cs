using TELVINO.ConTeSt.FloatGeometry2D;
using System;
using System.Linq;
using System.Windows;

namespace TELVINO.ConTeSt.PlotBaseGUIWPF
{
	/// <summary>
	/// Axis-aligned rectangle in data coordinates with Y growing upward; X1 &lt;= X2 and Y1 &lt;=
	/// Y2 after every constructor.
	/// </summary>
	public struct PBRegion
	{
		/// <summary>
		/// The left coordinate of the rectangle
		/// </summary>
		public readonly double X1;
		/// <summary>
		/// The lower coordinate of the rectangle
		/// </summary>
		public readonly double Y1;
		/// <summary>
		/// The right coordinate of the rectangle
		/// </summary>
		public readonly double X2;
		/// <summary>
		/// The upper coordinate of the rectangle
		/// </summary>
		public readonly double Y2;

		public PBRegion(double x1, double y1, double x2, double y2)
		{
			X1 = Math.Min(x1, x2);
			Y1 = Math.Min(y1, y2);
			X2 = Math.Max(x1, x2);
			Y2 = Math.Max(y1, y2);
		}

		public PBRegion(Point p1, Point p2)
		{
			X1 = Math.Min(p1.X, p2.X);
			Y1 = Math.Min(p1.Y, p2.Y);
			X2 = Math.Max(p1.X, p2.X);
			Y2 = Math.Max(p1.Y, p2.Y);
		}

		public PBRegion(Rect r)
		{
			// Takes Top as Y1 and Bottom as Y2, since Top is the smaller Y of a Rect.
			X1 = r.Left;
			Y1 = r.Top;
			X2 = r.Right;
			Y2 = r.Bottom;
		}

		public PBRegion(GRect r)
		{
			X1 = Math.Min(r.P1.X, r.P2.X);
			Y1 = Math.Min(r.P1.Y, r.P2.Y);
			X2 = Math.Max(r.P1.X, r.P2.X);
			Y2 = Math.Max(r.P1.Y, r.P2.Y);
		}

		public PBRegion GetMapped(Func<double,double> xmap, Func<double,double> ymap)
		{
			// A decreasing map swaps ends, but the constructor re-sorts them.
			return new PBRegion(xmap(X1), ymap(Y1), xmap(X2), ymap(Y2));
		}

		public GRect GRect { get { return new GRect(X1, Y1, X2, Y2); } }

		public static implicit operator PBRegion(GRect r) { return new PBRegion(r); }

		public PBRegion Offset(double x, double y)
		{
			return new PBRegion(X1 + x, Y1 + y, X2 + x, Y2 + y);
		}

		public PBRegion Offset(Point p)
		{
			return Offset(p.X, p.Y);
		}

		public PBRegion Scale(double x,double y)
		{
			return new PBRegion(X1 * x, Y1 * y, X2 * x, Y2 * y);
		}

		public Point Center { get { return new Point((X2 + X1) / 2, (Y2 + Y1) / 2); } }

		public PBRegion Centered()
		{
			Point c = Center;
			return Offset(-c.X, -c.Y);
		}

		public Size Size { get { return new Size(X2 - X1, Y2 - Y1); } }

		public bool IsInside(PBRegion boundingRegion)
		{
			// Tolerance of 1E-6 absorbs rounding so a region pushed to the edge still counts as
			// inside.
			return (boundingRegion.X1 - 1E-6 <= X1) && (boundingRegion.X2 + 1E-6 >= X2) && (boundingRegion.Y1 - 1E-6 <= Y1) && (boundingRegion.Y2 + 1E-6 >= Y2);
		}

		public PBRegion PushInside(PBRegion boundingRect)
		{
			PBRegion r = this;
			// Shrinks only, never enlarges; scale is capped at 1 and the center is kept.
			double xscale = Math.Min(1, boundingRect.Size.Width / this.Size.Width);
			double yscale = Math.Min(1, boundingRect.Size.Height / this.Size.Height);
			r = r.Centered().Scale(xscale, yscale).Offset(this.Center);

			double xoff = 0;
			double yoff = 0;
			// When the region fits, at most one side can overrun, so one offset per axis moves it
			// fully inside.
			if(r.X1 < boundingRect.X1)
			{
				xoff = boundingRect.X1 - r.X1;
			}
			else if(r.X2 > boundingRect.X2)
			{
				xoff = boundingRect.X2 - r.X2;
			}
			if (r.Y1 < boundingRect.Y1)
			{
				yoff = boundingRect.Y1 - r.Y1;
			}
			else if (r.Y2 > boundingRect.Y2)
			{
				yoff = boundingRect.Y2 - r.Y2;
			}
			r = r.Offset(xoff, yoff);

			return r;
		}

		public bool IsInside(Point p)
		{
			// Bounds are inclusive, with no tolerance.
			return X1 <= p.X && p.X <= X2 && Y1 <= p.Y && p.Y <= Y2;
		}


	}
}

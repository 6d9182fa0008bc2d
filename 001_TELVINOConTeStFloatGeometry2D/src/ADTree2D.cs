/*
 * Indexes objects by 2D position. World coordinates are mapped into the unit square, padded by one
 * percent of the area on each side, and handed to a node tree that stores, removes and
 * range-queries the points.
 */
using System.Collections.Generic;

namespace TELVINO.ConTeSt.FloatGeometry2D
{
	public partial class ADTree2D<T>
	{
		private Node<T> Root;
		double[] Xo;
		double[] Xd;
		const double dd = 0.000001;
		/// <summary>
		/// Maps a coordinate into the tree's 0..1 range; e.g. an area spanning 0..100 gives Xo=-1
		/// and Xd=102, so 50 maps to 51/102 = 0.5.
		/// </summary>
		double Norm(double x, int dim)
		{
			return (x - Xo[dim]) / Xd[dim];
		}
		public ADTree2D(GAbsRect area)
		{
			double dx = area.Width / 100;
			double dy = area.Height / 100;
			Xo = new double[] { area.P1.X - dx, area.P1.Y - dy };
			Xd = new double[] { area.Width + dx * 2, area.Height + dy * 2 };
			Root = new Node<T>(new Point(0, 0), new Point(1, 1), 0);
		}
		public void Add(GAbsPoint p, T so)
		{
			Root.Add(new RefPoint<T>(Norm(p.X, 0), Norm(p.Y, 1), so));
		}
		public void Del(GAbsPoint p, T so)
		{
			Root.Del(new RefPoint<T>(Norm(p.X, 0), Norm(p.Y, 1), so));
		}
		public bool Find(List<T> res, GAbsRect r)
		{
			Root.Find(res, new Point(Norm(r.P1.X, 0), Norm(r.P1.Y, 1)), new Point(Norm(r.P2.X, 0), Norm(r.P2.Y, 1)));
			// True when res ends empty, i.e. nothing matched and the caller passed an empty list.
			return res.Count == 0;
		}
		public T Find(GAbsPoint p)
		{
			List<T> res = new List<T>();
			Root.Find(res, new Point(Norm(p.X - dd, 0), Norm(p.Y - dd, 1)), new Point(Norm(p.X + dd, 0), Norm(p.Y + dd, 1)));
			if (res.Count == 0) return default(T);
			return res[0];
		}
	}
}

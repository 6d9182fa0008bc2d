/*
 * Indexes objects by bounding rectangle. Each rectangle, widened by 0.001, becomes a 4D point (x1,
 * y1, x2, y2) normalized into the unit hypercube, so overlap searches become box queries on the
 * node tree.
 */
using System.Collections.Generic;

namespace TELVINO.ConTeSt.FloatGeometry2D
{
	public partial class ADTree4D<T>
	{
		private Node<T> Root;
		double[] Xo;
		double[] Xd;
		double Norm(double x, int dim) { return (x - Xo[dim]) / Xd[dim]; }
		public ADTree4D(GAbsRect area)
		{
			Xo = new double[4];
			Xd = new double[4];
			Xo[0] = Xo[2] = area.P1.X - 0.002;
			Xo[1] = Xo[3] = area.P1.Y - 0.002;
			Xd[0] = Xd[2] = area.Width + 0.004;
			Xd[1] = Xd[3] = area.Height + 0.004;
			Root = new Node<T>(new Point(0, 0, 0, 0), new Point(1, 1, 1, 1), 0);
		}
		public void Add(IGeometryItem p, T so)
		{
			var r = p.BoundRect;
			Root.Add(new RefPoint<T>(Norm(r.P1.X - 0.001, 0), Norm(r.P1.Y - 0.001, 1), Norm(r.P2.X + 0.001, 2), Norm(r.P2.Y + 0.001, 3), so));
		}
		public void Del(IGeometryItem p, T so)
		{
			var r = p.BoundRect;
			Root.Del(new RefPoint<T>(Norm(r.P1.X - 0.001, 0), Norm(r.P1.Y - 0.001, 1), Norm(r.P2.X + 0.001, 2), Norm(r.P2.Y + 0.001, 3), so));
		}
		/// <summary>
		/// Expresses overlap as a box: matching items have a min corner at most the query's max and
		/// a max corner at least the query's min, and the unused axes span the full 0..1. Returns
		/// true when res ends empty.
		/// </summary>
		public bool Find(List<T> res, IGeometryItem p)
		{
			var r = p.BoundRect;
			Point c = new Point(0, 0, Norm(r.P1.X - 0.001, 2), Norm(r.P1.Y - 0.001, 3));
			Point d = new Point(Norm(r.P2.X + 0.001, 0), Norm(r.P2.Y + 0.001, 1), 1, 1);
			Root.Find(res, c, d);
			return res.Count == 0;
		}
		public bool Find(List<T> res, GAbsPoint r)
		{
			Point c = new Point(0, 0, Norm(r.X - 0.00000001, 2), Norm(r.Y - 0.00000001, 3));
			Point d = new Point(Norm(r.X + 0.00000001, 0), Norm(r.Y + 0.00000001, 1), 1, 1);
			Root.Find(res, c, d);
			return res.Count == 0;
		}
	}
}

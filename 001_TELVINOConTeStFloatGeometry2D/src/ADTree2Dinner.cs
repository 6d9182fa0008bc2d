/*
 * Each Node covers a box from C to D in normalized space and holds at most one point. A second
 * point splits the box in half along axis Level % 2, so the split axis alternates with depth. Add,
 * Del and Find all route with the same test: a point goes left when it lies within the left
 * child's upper corner D.
 */
using System.Collections.Generic;

namespace TELVINO.ConTeSt.FloatGeometry2D
{
	public partial class ADTree2D<T>
	{
		class Point
		{
			public double[] X { get; private set; }
			public Point(double x1 = 0, double x2 = 0)
			{
				X = new double[2] { x1, x2 };
			}
			public Point(Point p)
			{
				X = (double[])p.X.Clone();
			}
			public Point(GAbsPoint p)
			{
				X = new double[2] { p.X, p.Y };
			}
			public bool ValueLessEqual(Point r)
			{
				if (X[0] > r.X[0]) return false;
				if (X[1] > r.X[1]) return false;
				return true;
			}
			public bool ValueGreaterEqual(Point r)
			{
				if (X[0] < r.X[0]) return false;
				if (X[1] < r.X[1]) return false;
				return true;
			}
			public bool ValueEqual(Point r)
			{
				if (X[0] != r.X[0]) return false;
				if (X[1] != r.X[1]) return false;
				return true;
			}
		}
		class RefPoint<T> : Point
		{
			public T StoredObj { get; private set; }
			public RefPoint(double x1, double x2, T so) : base(x1, x2)
			{
				StoredObj = so;
			}
			public RefPoint(GAbsPoint p, T so) : base(p)
			{
				StoredObj = so;
			}
			public RefPoint(RefPoint<T> rp) : base(rp)
			{
				StoredObj = rp.StoredObj;
			}
		}
		class Node<T>
		{
			public RefPoint<T> StoredPoint { get; set; }
			int Level;

			Node<T> LeftNode;
			Node<T> RightNode;
			Point C;
			Point D;

			public Node(Point c, Point d, int level)
			{
				C = c; D = d; Level = level;
			}
			/// <summary>
			/// Both children are created together here and nulled together in Del, so they are null
			/// or non-null as a pair. Example at Level 0 with C=(0,0), D=(1,1): m=0.5, left box
			/// (0,0)-(0.5,1), right box (0.5,0)-(1,1); a point with x exactly 0.5 goes left.
			/// </summary>
			public void Add(RefPoint<T> p)
			{
				if (StoredPoint == null)
				{
					StoredPoint = p;
					return;
				}
				if (LeftNode == null)
				{
					double m = (D.X[Level % 2] - C.X[Level % 2]) / 2;
					Point d = new Point(D); d.X[Level % 2] -= m;
					LeftNode = new Node<T>(new Point(C), d, Level + 1);
					Point c = new Point(C); c.X[Level % 2] = d.X[Level % 2];
					RightNode = new Node<T>(c, new Point(D), Level + 1);
				}
				if (LeftNode.D.ValueGreaterEqual(p)) LeftNode.Add(p);
				else RightNode.Add(p);
			}
			/// <summary>
			/// Matches the entry by reference identity of the stored object, so p must carry the
			/// coordinates used on Add for routing to reach it. A node whose entry is removed takes
			/// over a child's point and deletes it there, and two empty children are dropped.
			/// </summary>
			public void Del(RefPoint<T> p)
			{
				if (StoredPoint == null) return;
				if ((object)StoredPoint.StoredObj != (object)p.StoredObj)
				{
					if (LeftNode != null)
					{
						if (LeftNode.D.ValueGreaterEqual(p)) LeftNode.Del(p);
						else RightNode.Del(p);
						if (LeftNode.StoredPoint == null & RightNode.StoredPoint == null)
						{
							LeftNode = RightNode = null;
						}
					}
				}
				else
				{
					StoredPoint = null;
					if (LeftNode != null)
					{
						StoredPoint = LeftNode.StoredPoint;
						if (StoredPoint != null)
						{
							LeftNode.Del(StoredPoint);
						}
						else
						{
							StoredPoint = RightNode.StoredPoint;
							if (StoredPoint != null)
							{
								RightNode.Del(StoredPoint);
							}
						}
						if (LeftNode.StoredPoint == null & RightNode.StoredPoint == null)
						{
							LeftNode = RightNode = null;
						}
					}
				}
			}
			/// <summary>
			/// Appends every stored object inside the closed box c..d, descending only into
			/// children whose box overlaps it.
			/// </summary>
			public void Find(List<T> res, Point c, Point d)
			{
				if ((StoredPoint != null) && (StoredPoint.ValueGreaterEqual(c) && StoredPoint.ValueLessEqual(d)))
					res.Add(StoredPoint.StoredObj);
				if (LeftNode != null)
				{
					if (LeftNode.C.ValueLessEqual(d) && LeftNode.D.ValueGreaterEqual(c))
						LeftNode.Find(res, c, d);
					if (RightNode.C.ValueLessEqual(d) && RightNode.D.ValueGreaterEqual(c))
						RightNode.Find(res, c, d);
				}
			}
		}
	}
}

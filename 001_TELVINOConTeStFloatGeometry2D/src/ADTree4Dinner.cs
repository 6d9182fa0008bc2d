/*
 * Point holds four normalized values compared component-wise, RefPoint attaches the stored object,
 * and each Node covers a box from C to D holding one entry. Once a second entry arrives, the node
 * splits in half along axis Level % 4. Add, Del and Find route by the same left-child upper-corner
 * test, so removal needs the entry's coordinates to be identical to those it was added with.
 */
using System.Collections.Generic;

namespace TELVINO.ConTeSt.FloatGeometry2D
{
	public partial class ADTree4D<T>
	{
		class Point
		{
			public double[] X { get; private set; }
			public Point(double x1 = 0, double x2 = 0, double x3 = 0, double x4 = 0)
			{
				X = new double[4] { x1, x2, x3, x4 };
			}
			public Point(Point p)
			{
				X = (double[])p.X.Clone();
			}
			/// <summary>
			/// True only when every component is at most r's; points not ordered on all four axes
			/// fail both this test and ValueGreaterEqual.
			/// </summary>
			public bool ValueLessEqual(Point r)
			{
				if (X[0] > r.X[0]) return false;
				if (X[1] > r.X[1]) return false;
				if (X[2] > r.X[2]) return false;
				if (X[3] > r.X[3]) return false;
				return true;
			}
			public bool ValueGreaterEqual(Point r)
			{
				if (X[0] < r.X[0]) return false;
				if (X[1] < r.X[1]) return false;
				if (X[2] < r.X[2]) return false;
				if (X[3] < r.X[3]) return false;
				return true;
			}
			public bool ValueEqual(Point r)
			{
				if (X[0] != r.X[0]) return false;
				if (X[1] != r.X[1]) return false;
				if (X[2] != r.X[2]) return false;
				if (X[3] != r.X[3]) return false;
				return true;
			}
		}
		class RefPoint<T> : Point
		{
			public T StoredObj { get; private set; }
			public RefPoint(double x1, double x2, double x3, double x4, T so) : base(x1, x2, x3, x4)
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
			public void Add(RefPoint<T> p)
			{
				if (StoredPoint == null)
				{
					StoredPoint = p;
					return;
				}
				// Children are created together here; e.g. at Level 5 the split axis is 1 (y1),
				// and a node spanning 0..1 on it yields halves 0..0.5 and 0.5..1.
				if (LeftNode == null)
				{
					double m = (D.X[Level % 4] - C.X[Level % 4]) / 2;
					Point d = new Point(D); d.X[Level % 4] -= m;
					LeftNode = new Node<T>(new Point(C), d, Level + 1);
					Point c = new Point(C); c.X[Level % 4] = d.X[Level % 4];
					RightNode = new Node<T>(c, new Point(D), Level + 1);
				}
				if (LeftNode.D.ValueGreaterEqual(p)) LeftNode.Add(p);
				else RightNode.Add(p);
			}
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
					// Keeps the subtree reachable by pulling a child's entry up into this node,
					// preferring the left child, and then deleting that entry from the child.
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
			public void Find(List<T> res, Point c, Point d)
			{
				if ((StoredPoint != null) && (StoredPoint.ValueGreaterEqual(c) && StoredPoint.ValueLessEqual(d)))
					res.Add(StoredPoint.StoredObj);
				// Skips a child unless its box overlaps the closed query box c..d on all four
				// axes.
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

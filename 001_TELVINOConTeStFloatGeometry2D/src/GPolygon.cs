/*
 * Polygon that stores its vertices in a list and allows wrap-around indexing. Every public
 * constructor reverses the list whenever IsLeftOriented reports false, so the stored vertex order
 * always ends up left-oriented. The vertices are the caller's own GPoint objects, not copies.
 */
using System;
using System.Collections.Generic;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.FloatGeometry2D
{
  [CanonicalTargetAttribute("B5490450-3E73-4046-8825-063510EC11BC", Scope.Model | Scope.View | Scope.Store)]
    public class GPolygon : GAbsPolygon
    {
    private List<GPoint> listPoints = new List<GPoint>();
    public override int Count
    {
      get
      {
        return listPoints.Count;
      }
    }
    /// <summary>
    /// Maps any index, including negative ones, into range. For example, with 4 vertices, i = -1
    /// gives (-1 % 4 + 4) % 4 = 3, and i = 5 gives 1.
    /// </summary>
    public override GPoint P(int i)
    {
      return listPoints[(i % listPoints.Count + listPoints.Count) % listPoints.Count];
    }

    protected GPolygon(CanonicalTargetAttribute ct)
    {
      /* done in serialization */
    }

    /// <summary>
    /// Builds a unit square, with the orientation check deciding its final vertex order.
    /// </summary>
    public GPolygon()
    {
      listPoints.Add(new GPoint(0, 0));
      listPoints.Add(new GPoint(0, 1));
      listPoints.Add(new GPoint(1, 1));
      listPoints.Add(new GPoint(1, 0));
      if (!this.IsLeftOriented())
        listPoints.Reverse();
    }

    /// <summary>
    /// Shares the GPoint instances from lp. When the order gets reversed and
    /// changeorderifrightoriented is true, the caller's list is reversed too, so its order matches
    /// the polygon's.
    /// </summary>
    public GPolygon(List<GPoint> lp, bool changeorderifrightoriented = false)
    {
      for (int i = 0; i < lp.Count; i++)
        listPoints.Add(lp[i]);
      if (!this.IsLeftOriented())
      {
        listPoints.Reverse();
        if (changeorderifrightoriented)
          lp.Reverse();
      }
    }
    /// <summary>
    /// Takes the source polygon's P(i) objects as they are, so the two polygons share vertex
    /// instances.
    /// </summary>
    public GPolygon(GAbsPolygon pl)
    {
      for (int i = 0; i < pl.Count; i++)
        listPoints.Add(pl.P(i));
      if (!this.IsLeftOriented())
        listPoints.Reverse();
    }
    }
}

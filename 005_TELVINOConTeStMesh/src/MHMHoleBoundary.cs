/*
 * Splits the closed outline of one geometry hole into boundary segments whose lengths follow the
 * mesh's local size. For each edge it steps from the first corner by the size at the current point
 * until it passes the edge end, then scales all steps so the last lands exactly on the corner.
 * Points are obtained through the mesh's CreatePoint, so the shared corners and repeated positions
 * become single mesh points.
 */
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.StructureGeometry;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TELVINO.ConTeSt.Mesh {
  [CanonicalTarget("A48587AF-CA62-4292-BE78-7D62AF6C20D2", Scope.LinkedComposite)]
  public class MHMHoleBoundary : MHMAbsBoundary {
    SGHole geoHole;
    public SGHole GeoHole {
      get { return geoHole; }
    }

    protected MHMHoleBoundary(CanonicalTargetAttribute ct)
        : base(ct) { }

    public MHMHoleBoundary(SGHole hole) {
      this.geoHole = hole;
    }

    public void Mesh(MHMesh theMesh) {
      // Clearing first lets Mesh run again without keeping segments from an earlier run.
      listSegs.Clear();
      // realize all segments defined by that boundary.
      for (int i = 0; i < geoHole.Count; i++) {
        var p1 = theMesh.CreatePoint(new MHMPoint(geoHole.P(i), false));
        // The modulo closes the outline, joining the last corner back to corner 0.
        var p2 = theMesh.CreatePoint(new MHMPoint(geoHole.P((i + 1) % geoHole.Count), false));

        GLine line = new GLine(p1, p2);
        List<double> list = new List<double>();
        var length = line.X2To1(p2);
        double l = 0.0;
        do {
          var p = line.X1To2(l);
          var h = theMesh.SizeManager.GetSize(p);
          l = l + h;
          list.Add(l);
        } while (l < length);

        // Example: length 10 and a constant size 3 give list [3, 6, 9, 12] and factor 10/12;
        // dropping 12 leaves inner points at 2.5, 5 and 7.5, then the final segment reaches p2.
        var factor = length / l;
        // The do-while always adds at least one entry, so this removal is always possible; when
        // the first step already passes the end, the edge becomes one segment p1-p2.
        list.RemoveAt(list.Count - 1);
        var z = p1;
        foreach (var w in list) {
          MHMPoint q = new MHMPoint(line.X1To2(w * factor), false);
          q = theMesh.CreatePoint(q);
          var n = new MHMBoundSeg(z, q, this);
          listSegs.Add(n);
          z = q;
        }

        var o = new MHMBoundSeg(z, p2, this);
        listSegs.Add(o);
      }
    }
  }
}

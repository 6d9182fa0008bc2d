/*
 * Tests mesh generation on small structures of rectangles: a slab over ground, with ground beside
 * it, and optional holes and cables. MeshOf keeps the order the program needs. It registers every
 * block, hole and cable sequence with both the casting description and the size manager, marks
 * young concrete and applies setup. Analyze runs next, then any manual sizes, and the mesh is
 * created last. The tests use Signed areas to check coverage and orientation, conformity across
 * blocks, index order, boundary refinement, size specs and a serializer round trip.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.Mesh;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.StructureGeometry;
using Xunit;

namespace TELVINO.ConTeSt.Tests
{
  public class MeshTests
  {
    /// <summary>
    /// The corners run counter-clockwise from (x1,y1).
    /// </summary>
    static SGBlock Rect(SGGeometry geo, double x1, double y1, double x2, double y2)
    {
      return geo.AddBlock(new List<GPoint> { new GPoint(x1, y1), new GPoint(x2, y1), new GPoint(x2, y2), new GPoint(x1, y2) });
    }

    // A young-concrete slab (1 x 0.3) cast on ground (1 x 0.4) with a second ground block beside it;
    // the corner (1,0) is shared by all three blocks.
    static SGGeometry Structure(out SGBlock slab)
    {
      var geo = new SGGeometry("mesh");
      slab = Rect(geo, 0, 0, 1, 0.3);
      Rect(geo, 0, -0.4, 1, 0);
      // This block shares the line x = 1 with the lower ground and touches the slab only at (1,0).
      Rect(geo, 1, -0.4, 1.5, 0);
      return geo;
    }

    static MHMesh MeshOf(SGGeometry geo, SGBlock yc, Action<MHSizeManager> sizes = null,
      CDSimTypeEnum sim = CDSimTypeEnum.Temp, Action<CDCastingDescription> setup = null)
    {
      var cd = new CDCastingDescription(geo, new SGTime(), sim);
      var sm = new MHSizeManager(geo);
      geo.Blocks.ForEach(b => { cd.AddBlock(b); sm.AddBlock(b); });
      geo.HoleSeqs.ForEach(h => { cd.AddHoleSeq(h); sm.AddHoleSeq(h); });
      geo.CableSeqs.ForEach(c => { cd.AddCableSeq(c); sm.AddCableSeq(c); });
      if (yc != null) cd.BlockMapping[yc].IsYoungConcrete = true;
      // setup runs before Analyze, so the bound types and visibility it sets reach the automatic
      // sizes.
      setup?.Invoke(cd);
      sm.Analyze(cd);
      // Manual sizes are applied after Analyze and before the mesh is created.
      sizes?.Invoke(sm);
      var mesh = new MHMesh(geo, cd, sm);
      mesh.CreateMesh();
      return mesh;
    }

    static double Signed(MHMElement e)
    {
      // Half the cross product of P1−P0 and P2−P0, positive for counter-clockwise order:
      // (0,0),(1,0),(0,1) gives 0.5.
      return ((e.P(1).X - e.P(0).X) * (e.P(2).Y - e.P(0).Y) - (e.P(2).X - e.P(0).X) * (e.P(1).Y - e.P(0).Y)) / 2;
    }

    [Fact]
    public void ElementsCoverEveryBlock()
    {
      var geo = Structure(out var slab);
      var mesh = MeshOf(geo, slab);

      Assert.True(mesh.IsValid);
      Assert.Equal(3, mesh.NumBlocks);
      foreach (var b in geo.Blocks)
      {
        var mb = mesh.BlockMapping[b];
        Assert.NotEmpty(mb.ListElements);
        // The element areas add up to the block's area, to 9 decimals.
        Assert.Equal(StructureGeometryTests.PolyArea(b), mb.ListElements.Sum(Signed), 9);
        Assert.All(mb.ListElements, e => Assert.True(Signed(e) > 0 && b.Inside(e.Center)));
      }
      Assert.Equal(geo.Blocks.Sum(b => mesh.BlockMapping[b].ListElements.Count), mesh.NumElements);
    }

    [Fact]
    public void MeshIsConformingAcrossBlockBoundaries()
    {
      var geo = Structure(out var slab);
      var mesh = MeshOf(geo, slab);
      var elements = mesh.ListBlocks.SelectMany(b => b.ListElements).ToList();

      foreach (var e in elements)
        for (int i = 0; i < 3; i++)
        {
          // every side has a neighbour that links back, or lies on a boundary segment
          var n = e.Elements[i];
          if (n == null) Assert.NotNull(e.BoundSegs[i]);
          else Assert.Contains(e, n.Elements);
        }
      // The segment at y = 0 separates the slab from the ground below.
      var common = mesh.BoundaryMapping[geo.FindBoundSeg(new GPoint(0.5, 0))];
      Assert.All(common.ListSegs, s =>
      {
        Assert.Same(mesh.BlockMapping[slab], s.LeftElement.MBlock);
        Assert.NotSame(s.LeftElement.MBlock, s.RightElement.MBlock);
      });
      var outer = mesh.BoundaryMapping[geo.FindBoundSeg(new GPoint(0.5, 0.3))];
      // On the outer top, exactly one side of each segment has an element.
      Assert.All(outer.ListSegs, s => Assert.True(s.LeftElement == null ^ s.RightElement == null));
      Assert.Equal(1.0, outer.ListSegs.Sum(s => s.Length), 12);
    }

    [Fact]
    public void NodesAndElementsAreIndexedYoungConcreteFirst()
    {
      var geo = Structure(out var slab);
      // cast at 0.5 m/h from y = 0, so concrete at height y is in place after y / 0.5 hours
      var mesh = MeshOf(geo, slab, setup: cd => cd.BlockMapping[slab].Filling.Type = CDFillingYC.FillingType.HeightSpeed);
      var yc = mesh.BlockMapping[slab].ListElements;

      Assert.Equal(yc.Count, mesh.NumYCElements);
      Assert.Equal(Enumerable.Range(0, yc.Count), yc.Select(e => e.ResultIndex).OrderBy(i => i));
      var all = mesh.ListBlocks.SelectMany(b => b.ListElements).ToList();
      Assert.Equal(Enumerable.Range(0, mesh.NumElements), all.Select(e => e.ResultIndex).OrderBy(i => i));
      // For example, an element centred at y = 0.2 wakes at 0.4 h.
      Assert.All(yc, e => Assert.Equal(e.Center.Y / 0.5, e.WakeupTime, 9));
      Assert.All(all.Except(yc), e => Assert.Equal(0.0, e.WakeupTime));
      var pts = mesh.ListPoints;
      // Points are listed in CalcIndex order.
      Assert.Equal(Enumerable.Range(0, pts.Count), pts.Select(p => p.CalcIndex));
      Assert.All(pts, p => Assert.Equal(p.ListElements.Min(e => e.WakeupTime), p.WakeupTime));
      // Each point wakes with its earliest element, and the list is sorted by wake time, so points
      // present earliest come first.
      Assert.True(pts.Zip(pts.Skip(1), (a, b) => a.WakeupTime <= b.WakeupTime).All(x => x));
    }

    [Fact]
    public void StressBlocksAreIndexedBetweenYoungConcreteAndTheRest()
    {
      var geo = Structure(out var slab);
      var ground = geo.Blocks[1];
      // The ground under the slab is marked as a stress block in a TempPLS run.
      var mesh = MeshOf(geo, slab, sim: CDSimTypeEnum.TempPLS, setup: cd => cd.BlockMapping[ground].IsStress = true);
      var yc = mesh.BlockMapping[slab].ListElements.Select(e => e.ResultIndex);
      var stress = mesh.BlockMapping[ground].ListElements.Select(e => e.ResultIndex);
      var rest = mesh.BlockMapping[geo.Blocks[2]].ListElements.Select(e => e.ResultIndex);

      Assert.Equal(Enumerable.Range(0, mesh.NumYCElements), yc.OrderBy(i => i));
      Assert.Equal(Enumerable.Range(mesh.NumYCElements, mesh.NumPLSElements - mesh.NumYCElements), stress.OrderBy(i => i));
      Assert.Equal(Enumerable.Range(mesh.NumPLSElements, mesh.NumElements - mesh.NumPLSElements), rest.OrderBy(i => i));
      Assert.InRange(mesh.NumNonPLSNodes, 1, mesh.ListPoints.Count - 1);
      // Nodes from NumNonPLSNodes on are exactly those touching a PLS element.
      Assert.All(mesh.ListPoints, p => Assert.Equal(p.CalcIndex >= mesh.NumNonPLSNodes, p.ListElements.Any(e => e.IsPLS)));
    }

    [Fact]
    public void PipesAreLeftOutAndCablesBecomeFixedNodes()
    {
      var geo = Structure(out var slab);
      var hs = geo.AddHoleSeq("pipes");
      hs.StartPoint = new GPoint(0.25, 0.15);
      hs.DeltaVector = new GPoint(0.5, 0);
      hs.SeqCount = 2;
      hs.Radius = 0.03;
      hs.NumberOfVertices = 8;
      // Two octagons of radius 0.03, centred at (0.25, 0.15) and (0.75, 0.15).
      hs.Generate();
      var cs = geo.AddCableSeq("cables");
      cs.StartPoint = new GPoint(0.25, -0.2);
      cs.DeltaVector = new GPoint(1.0, 0);
      cs.SeqCount = 2;
      // One cable in each ground block: (0.25, -0.2) and (1.25, -0.2).
      cs.Generate();
      var errors = new List<string>();
      geo.CheckForComputation(errors);
      Assert.Empty(errors);

      var mesh = MeshOf(geo, slab);
      var els = mesh.BlockMapping[slab].ListElements;
      // Math.Abs makes the hole area independent of vertex order.
      double holes = hs.Holes.Sum(h => Math.Abs(StructureGeometryTests.PolyArea(h)));
      Assert.Equal(0.3 - holes, els.Sum(Signed), 9);
      Assert.DoesNotContain(els, e => hs.Holes.Any(h => h.Inside(e.Center)));
      foreach (var c in cs.Cables)
      {
        var node = mesh.CableMapping[c];
        Assert.False(node.IsMoveable);
        // The node lies exactly on the cable and cannot move.
        Assert.Equal(0.0, node.Distance(c), 12);
        Assert.NotEmpty(node.ListElements);
      }
    }

    [Fact]
    public void BoundaryRuleRefinesOnlyVisibleYoungConcreteSurfaces()
    {
      var geo = Structure(out var slab);
      var top = slab.FindBound(new GPoint(0.5, 0.3));
      var bottom = slab.FindBound(new GPoint(0.5, 0));
      var groundSide = geo.Blocks[1].FindBound(new GPoint(0, -0.2));
      double depth = 0;
      var mesh = MeshOf(geo, slab, setup: cd =>
      {
        foreach (var bb in new[] { top, groundSide })
        {
          var cb = cd.BlockMapping[bb.Block].BoundMapping[bb];
          cb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
          cb.Visibility = CDAbsBound.BoundVisibility.Visible;
        }
        // The slab bottom is visible but lies against the ground.
        cd.BlockMapping[slab].BoundMapping[bottom].Visibility = CDAbsBound.BoundVisibility.Visible;
        // The refinement below is scaled by the top bound's sampling depth.
        depth = cd.BlockMapping[slab].BoundMapping[top].ReqBdClass.SamplingDef.Depth;
      });
      var rules = mesh.SizeManager.BlockMapping[slab].BoundMapping;

      Assert.True(rules[top].Spec.IsUsed);
      // If depth were 0.02, size would be 0.05 and dist 0.035.
      Assert.Equal(depth * 2.5, rules[top].Spec.Size, 12);
      Assert.Equal(depth * 2.5 * 0.7, rules[top].Spec.Dist, 12);
      Assert.False(rules[bottom].Spec.IsUsed);
      // Only the free young-concrete top is refined: neither the slab bottom on the ground nor the
      // ground's side.
      Assert.False(mesh.SizeManager.BlockMapping[geo.Blocks[1]].BoundMapping[groundSide].Spec.IsUsed);
      Assert.Equal(depth * 2.5, mesh.SizeManager.GetSize(new GPoint(0.5, 0.3 - depth)), 12);
      // the elements along the cast surface follow the finer size
      var surface = mesh.BoundaryMapping[top.Boundary].ListSegs;
      // Segments stay within 10 % of the refined size.
      Assert.InRange(surface.Max(x => x.Length), depth * 2.5 * 0.9, depth * 2.5 * 1.1);
      Assert.Equal(0.3, mesh.BlockMapping[slab].ListElements.Sum(Signed), 9);
    }

    [Fact]
    public void MeshAndStructureRoundTripThroughTheSerializer()
    {
      var sc = new SerialContext(new BasicXmlSerializer(), 5);
      FloatGeometry2D.SerialContextInit.Init(sc);
      Misc.SerialContextInit.Init(sc);
      Materials.SerialContextInit.Init(sc);
      MtrlManager.SerialContextInit.Init(sc);
      StructureGeometry.SerialContextInit.Init(sc);
      CastingDescription.SerialContextInit.Init(sc);
      // Every namespace whose types the mesh refers to registers with the context before writing.
      Mesh.SerialContextInit.Init(sc);
      var geo = Structure(out var slab);
      var mesh = MeshOf(geo, slab);

      var ms = new MemoryStream();
      var w = sc.CreateWriter(ms);
      w.WriteObject(mesh);
      w.Close();
      // Read back from a copy of the written bytes.
      var copy = (MHMesh)sc.CreateReader(new MemoryStream(ms.ToArray())).ReadObject();

      Assert.Equal(3, copy.Geo.Blocks.Count);
      Assert.Equal(geo.Boundaries.Count, copy.Geo.Boundaries.Count);
      var common = copy.Geo.FindBoundSeg(new GPoint(0.5, 0));
      // The shared segment still links two distinct blocks after reading.
      Assert.NotSame(common.LeftBlockBound.Block, common.RightBlockBound.Block);
      Assert.True(copy.Descr.BlockMapping[copy.Geo.Blocks[0]].IsYoungConcrete);
      Assert.Equal(mesh.ListPoints.Count, copy.ListPoints.Count);
      foreach (var b in copy.Geo.Blocks)
        Assert.Equal(StructureGeometryTests.PolyArea(b), copy.BlockMapping[b].ListElements.Sum(Signed), 9);
      var els = copy.ListBlocks.SelectMany(b => b.ListElements).ToList();
      Assert.Equal(mesh.NumElements, els.Count);
      // Every element side has a neighbour or a boundary segment after reading.
      Assert.All(els, e => Assert.All(Enumerable.Range(0, 3), i => Assert.True(e.Elements[i] != null || e.BoundSegs[i] != null)));
    }

    [Fact]
    public void ManualBlockSizeSetsTheElementSize()
    {
      var geo = new SGGeometry("one");
      var b = Rect(geo, 0, 0, 1, 0.4);
      int coarse = MeshOf(geo, b, sm => { var s = sm.BlockMapping[b].Spec; s.IsAuto = false; s.Size = 0.2; }).NumElements;
      var mesh = MeshOf(geo, b, sm => { var s = sm.BlockMapping[b].Spec; s.IsAuto = false; s.Size = 0.05; });

      // an equilateral triangle of side 0.05 has area 0.00108; 0.4 of them fill about 370
      Assert.InRange(mesh.NumElements, 250, 550);
      // Quartering the size multiplies elements by about 16; 8 leaves room.
      Assert.True(coarse * 8 < mesh.NumElements);
      Assert.Equal(0.4, mesh.ListBlocks[0].ListElements.Sum(Signed), 9);
    }

    [Fact]
    public void SizeSpecGrowsLinearlyFromItsItemUpToTheMaximum()
    {
      // The asserted values fit size 0.04 up to distance 0.2, then growth 0.5: 0.4 gives 0.04 +
      // 0.5·0.2 = 0.14, and 0.9 gives 0.39, capped at 0.24.
      var spec = new MHSizeSpec(false, 0.04, 0.2, 0.5);
      spec.SetMaxSize(0.24);
      var item = new GPoint(0, 0);
      Assert.Equal(0.04, spec.GetSize(new GPoint(0.1, 0), item), 12);
      Assert.Equal(0.14, spec.GetSize(new GPoint(0.4, 0), item), 12);
      Assert.Equal(0.24, spec.GetSize(new GPoint(0.9, 0), item), 12);

      var geo = Structure(out var slab);
      var sm = new MHSizeManager(geo);
      var cd = new CDCastingDescription(geo, new SGTime(), CDSimTypeEnum.Temp);
      geo.Blocks.ForEach(b => { cd.AddBlock(b); sm.AddBlock(b); });
      sm.Analyze(cd);
      // the automatic block size is the smallest cross section over four, at most 0.5
      Assert.Equal(0.3 / 4, sm.BlockMapping[slab].Spec.Size, 12);
      sm.PrepareForUse();
      // A point inside the slab gets 0.3 / 4 = 0.075.
      Assert.Equal(0.075, sm.GetSize(new GPoint(0.5, 0.1)), 12);
      // The side block, whose smallest cross section is 0.4, gets a coarser size.
      Assert.True(sm.GetSize(new GPoint(1.25, -0.2)) > 0.075);
    }
  }
}

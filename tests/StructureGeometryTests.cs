/*
 * Tests SGGeometry by building small structures and checking how points, boundaries and blocks are
 * counted and shared. They also cover lookups, validity and computation checks for channels, hole
 * and cable sequences, size managers and generators that position base points, and edit rollback.
 * Pts and PolyArea are helpers, and TwoBlocks builds the common fixture. Each test creates its own
 * geometry, so no state passes between tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.StructureGeometry;
using Xunit;

namespace TELVINO.ConTeSt.Tests
{
  public class StructureGeometryTests
  {
    /// <summary>
    /// Reads the values as x,y pairs, so it needs an even count; an odd count makes xy[i + 1]
    /// throw.
    /// </summary>
    static List<GPoint> Pts(params double[] xy)
    {
      var l = new List<GPoint>();
      for (int i = 0; i < xy.Length; i += 2) l.Add(new GPoint(xy[i], xy[i + 1]));
      return l;
    }

    /// <summary>
    /// Shoelace sum of cross products of consecutive vertices, halved, so the sign follows
    /// orientation: positive when counterclockwise. For the unit square the terms add to 2, giving
    /// 1.
    /// </summary>
    internal static double PolyArea(GAbsPolygon p)
    {
      double a = 0;
      for (int i = 0; i < p.Count; i++) a += p.P(i).X * p.P(i + 1).Y - p.P(i + 1).X * p.P(i).Y;
      return a / 2;
    }

    // Two unit squares side by side; the right one is given clockwise.
    internal static SGGeometry TwoBlocks(out SGBlock left, out SGBlock right)
    {
      var geo = new SGGeometry("test");
      left = geo.AddBlock(Pts(0, 0, 1, 0, 1, 1, 0, 1));
      right = geo.AddBlock(Pts(1, 0, 1, 1, 2, 1, 2, 0));
      return geo;
    }

    [Fact]
    public void BlocksShareCornersAndTheirCommonBoundary()
    {
      var geo = TwoBlocks(out var left, out var right);

      // The corners (1,0) and (1,1) are stored once, so 4+4-2 = 6 points; the shared edge is
      // stored once, so 4+4-1 = 7 boundaries.
      Assert.Equal(6, geo.BasePoints.Count);
      Assert.Equal(7, geo.Boundaries.Count);
      // The right square was passed clockwise, yet it reports left orientation and area +1, so
      // AddBlock reorders its vertices.
      Assert.True(right.IsLeftOriented());
      Assert.Equal(1.0, PolyArea(right), 12);
      // The midpoint of the shared edge finds one segment that has both blocks on its two sides.
      var common = geo.FindBoundSeg(new GPoint(1, 0.5));
      Assert.Same(left, common.LeftBlockBound.Block);
      Assert.Same(right, common.RightBlockBound.Block);
      Assert.Same(right, geo.FindBlock(new GPoint(1.5, 0.5)));
      Assert.Null(geo.FindBlock(new GPoint(2.5, 0.5)));
      var errors = new List<string>();
      Assert.True(geo.CheckValidity(errors));
      Assert.Empty(errors);
    }

    [Fact]
    public void AddBlockSnapsNearPointsAndRejectsCoveredPoints()
    {
      var geo = TwoBlocks(out var left, out _);
      // A two-point list and a square that encloses existing points both return null.
      Assert.Null(geo.AddBlock(Pts(0, 2, 1, 2)));
      Assert.Null(geo.AddBlock(Pts(-1, -1, 3, -1, 3, 3, -1, 3)));
      // (0,1.0002) is close enough to the corner (0,1) to reuse it, and (1,1) is reused too, so
      // only (1,2) and (0,2) are new: 6+2 = 8.
      var top = geo.AddBlock(Pts(0, 1.0002, 1, 1, 1, 2, 0, 2));
      Assert.Same(left.VertexPoints[3], top.VertexPoints[0]);
      Assert.Equal(8, geo.BasePoints.Count);

      // Deleting removes only the points and boundaries that no other block uses, and the top edge
      // of left loses its right side.
      geo.DelBlock(top);
      Assert.Equal(6, geo.BasePoints.Count);
      Assert.Equal(7, geo.Boundaries.Count);
      var common = geo.FindBoundSeg(new GPoint(0.5, 1));
      Assert.Same(left, common.LeftBlockBound.Block);
      Assert.Null(common.RightBlockBound);
    }

    [Fact]
    public void CheckValidityReportsPointsOnForeignBoundaries()
    {
      var geo = TwoBlocks(out _, out _);
      // The new block's bottom edge runs from (0,1) to (2,1) across the existing corner (1,1).
      geo.AddBlock(Pts(0, 1, 2, 1, 2, 2, 0, 2));
      var errors = new List<string>();
      geo.CheckValidity(errors);
      Assert.Contains(errors, e => e.Contains("ligger på randsegmentet"));
    }

    [Fact]
    public void UsedChannelsOutsideTheStructureAreReported()
    {
      var geo = TwoBlocks(out var left, out _);
      // A channel placed by a point gets the block that contains it; an air channel has no
      // position and is still valid.
      var inside = geo.AddChannel(new GPoint(0.5, 0.5));
      var outside = geo.AddChannel(new GPoint(3, 0.5));
      var air = geo.AddChannel(SGMeasurementChannel.TypeEnum.Air);
      Assert.Same(left, inside.MyBlock);
      Assert.Null(outside.MyBlock);
      Assert.True(air.IsValid);

      var errors = new List<string>();
      // Unused channels are not checked; once all are marked used, only the one outside is
      // reported.
      geo.CheckForComputation(errors);
      Assert.Empty(errors);

      inside.IsUsed = outside.IsUsed = air.IsUsed = true;
      geo.CheckForComputation(errors);
      Assert.Single(errors);
      Assert.Contains(outside.Name.Name, errors[0]);
    }

    [Fact]
    public void HolesKeepTheCircleAreaAndMustLieInsideABlock()
    {
      var geo = TwoBlocks(out _, out _);
      // Holes fall at x = 0.5, 1.0, 1.5, 2.0 and 2.5 on y = 0.5.
      var hs = geo.AddHoleSeq("pipes");
      hs.StartPoint = new GPoint(0.5, 0.5);
      hs.DeltaVector = new GPoint(0.5, 0);
      hs.SeqCount = 5;
      hs.Radius = 0.05;
      hs.NumberOfVertices = 6;
      hs.Generate();

      // The hexagon's area must equal πr², so its vertices lie outside the radius; Abs allows a
      // clockwise hole.
      Assert.Equal(Math.PI * 0.05 * 0.05, Math.Abs(PolyArea(hs.Holes[0])), 12);
      Assert.InRange(hs.Holes[0].HTCCorrectionFactor, 0.9, 1.0);
      var errors = new List<string>();
      geo.CheckForComputation(errors);
      // hole 2 sits on the common boundary, hole 4 on the outer edge, hole 5 outside
      Assert.Equal(new[] { "pipes: Kylrör nr 2 utanför konstruktionen.", "pipes: Kylrör nr 2 skär en blockrand.",
        "pipes: Kylrör nr 4 utanför konstruktionen.", "pipes: Kylrör nr 4 skär en blockrand.",
        "pipes: Kylrör nr 5 utanför konstruktionen." }, errors);
    }

    [Fact]
    public void CablesMustLieInsideAndAwayFromBoundaries()
    {
      var geo = TwoBlocks(out _, out _);
      var cs = geo.AddCableSeq("cables");
      // Cables fall at x = 0.995, 1.695 and 2.395: the first is 0.005 from the shared edge, the
      // second is inside, the third is beyond x = 2.
      cs.StartPoint = new GPoint(0.995, 0.5);
      cs.DeltaVector = new GPoint(0.7, 0);
      cs.SeqCount = 3;
      cs.Generate();
      var errors = new List<string>();
      geo.CheckForComputation(errors);
      Assert.Equal(2, errors.Count);
      Assert.StartsWith("cables: Kabel nr 1", errors[0]);
      Assert.Contains("för nära", errors[0]);
      Assert.StartsWith("cables: Kabel nr 3", errors[1]);
      Assert.Contains("utanför", errors[1]);
    }

    [Fact]
    public void SizeManagerPlacesPointsAndGuardsItsRules()
    {
      var geo = new SGGeometry("slab");
      var sm = new SGSMSlab01s();
      geo.SizeManager = sm;
      var p1 = geo.AddBasePoint("x1", "y1", sm);
      var p2 = geo.AddBasePoint("x2", "y1", sm);
      var p3 = geo.AddBasePoint("x2", "y3", sm);
      var p4 = geo.AddBasePoint("x1", "y3", sm);
      var block = geo.AddBlock(new List<SGPoint> { p1, p2, p3, p4 });
      // The points come from named sizes, giving a block 0.4 wide and 0.215 high.
      Assert.Equal(0.4 * 0.215, PolyArea(block), 12);

      // Changing h2 moves both p2 and p3 only after UpdateBasePointPositions.
      sm["h2"] = 0.3;
      geo.UpdateBasePointPositions();
      Assert.Equal(0.6, p2.X, 12);
      Assert.Equal(0.315, p3.Y, 12);

      // A rejected value throws a recoverable error and keeps the old one; an unknown name throws
      // an unrecoverable error.
      Assert.Throws<RecoverableException>(() => sm["h1"] = 0.001);
      Assert.Equal(0.015, sm["h1"]);
      Assert.Throws<UnrecoverableException>(() => sm["nope"]);
    }

    [Fact]
    public void ColumnGeneratorReshapesTheBlockIntoARegularPolygon()
    {
      var geo = new SGGeometry("column");
      geo.SizeManager = new SGSMColumn01();
      geo.Generator = new SGGeneratorColumn01();
      var block = geo.AddBlock(Pts(0, 0, 1, 0, 1, 1, 0, 1));
      Assert.True(geo.UpdateBasePointPositions());
      // The generator replaces the square with a regular polygon of radius 0.2 around the origin.
      // An area of 2r² means four vertices, and for n vertices the area is (n/2)r²sin(2π/n).
      Assert.Equal(2 * 0.2 * 0.2, PolyArea(block), 12);

      geo.SizeManager["c"] = 8;
      geo.UpdateBasePointPositions();
      Assert.Equal(4 * 0.2 * 0.2 * Math.Sin(Math.PI / 4), PolyArea(block), 12);
      Assert.Equal(8, geo.BasePoints.Count);
      Assert.Equal(8, geo.Boundaries.Count);
      Assert.All(block.VertexPoints, p => Assert.Equal(0.2, p.Distance(new GPoint(0, 0)), 12));

      // Going down to five vertices removes the surplus points and boundaries, and three is
      // refused.
      geo.SizeManager["c"] = 5;
      geo.UpdateBasePointPositions();
      Assert.Equal(5, geo.BasePoints.Count);
      Assert.Equal(5, geo.Boundaries.Count);
      Assert.Throws<RecoverableException>(() => geo.SizeManager["c"] = 3);
    }

    [Fact]
    public void RollBackUndoesAnEdit()
    {
      var geo = TwoBlocks(out var left, out _);
      var corner = left.VertexPoints[0];
      geo.SetEditMode();
      // A move onto another block's corner is refused, while a move to free space is accepted.
      Assert.False(geo.MoveBasePoint(corner, new GPoint(1, 0)));
      Assert.True(geo.MoveBasePoint(corner, new GPoint(-0.5, 0)));
      geo.AddBasePointInEdit(new GPoint(5, 5));
      Assert.Equal(7, geo.BasePoints.Count);
      // Rollback removes the added point, restores the corner and leaves edit mode.
      geo.RollBackFromEdit();
      Assert.Equal(6, geo.BasePoints.Count);
      Assert.Equal(0.0, corner.X);
      Assert.False(geo.IsEditing);
    }
  }
}

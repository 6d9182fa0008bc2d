/*
 * Stores a 2D mesh result as a series of time snapshots, each a Single[MaxElements, 3] array in
 * Data that lines up with a time point in Time.ListTimePoints, and derives curves, single values
 * and space-time maps from them. Snapshots are built through Cache. NewCache or
 * SetCacheToTimePoint puts a fresh array there, and AddCacheToRes appends it with its time and
 * widens the running MinValue and MaxValue. Reads first locate a position in an element of Mesh or
 * pick a block's elements. They then evaluate or aggregate each snapshot there, and interpolate
 * linearly between the two snapshots that bracket a requested time. The cut-line methods share the
 * nested ISectSeg type, which turns each element's piece of a line into space-time triangles.
 */
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.StructureGeometry;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TELVINO.ConTeSt.Results
{
    /// <summary>
    /// Data[i] and Time.ListTimePoints[i] describe the same snapshot. AddCacheToRes and
    /// SkipResBeforeTime change both lists together, and every reader indexes Data with a time
    /// index, so the two lists must stay the same length.
    /// </summary>
    [CanonicalTarget("8A777B9E-A929-4A78-B618-1357DF738772", Scope.Calc | Scope.Viz)]
    public class RSField2Dt
    {
        /// <summary>
        /// Holds one array per stored time point, indexed [element, k] with k from 0 to 2. NaN
        /// marks a value that was never written.
        /// </summary>
        public List<Single[,]> Data { get; private set; }

        public RSTimeSet Time { get; private set; }

        /// <summary>
        /// Row count of every snapshot array: NewCache allocates this many rows, and the
        /// interpolation loops read this many rows from each stored snapshot.
        /// </summary>
        public Int32 MaxElements { get; private set; }
        public Int32 MaxBlocks { get; private set; }

        /// <summary>
        /// Working snapshot. After AddCacheToRes this same array object is also an entry of Data,
        /// so it must be replaced by NewCache before the next snapshot is written into it.
        /// </summary>
        public Single[,] Cache { get; private set; }

        /// <summary>
        /// Running extremes over every non-NaN value passed through AddCacheToRes. The Get1DTMap
        /// methods copy them into the map as its value range.
        /// </summary>
        public Single MinValue { get; private set; }
        public Single MaxValue { get; private set; }

        /// <summary>
        /// Time argument of the AddCacheToRes call that last moved the matching extreme. It stays
        /// NaN until a non-NaN value has been added.
        /// </summary>
        public Single TimeForMin { get; private set; }
        public Single TimeForMax { get; private set; }

        /// <summary>
        /// Supplies the elements, blocks and block mapping that every lookup in this class
        /// searches.
        /// </summary>
        public RSMesh Mesh { get; private set; }

        /// <summary>
        /// Leaves every property at its default: Data, Time, Mesh and Cache are null, and the
        /// counts, extremes and their times are zero.
        /// </summary>
        protected RSField2Dt(CanonicalTargetAttribute ct) { }

        public RSField2Dt(Int32 maxblocks, Int32 maxels, RSMesh mesh)
        {
            Mesh = mesh;
            this.MaxBlocks = maxblocks;
            this.MaxElements = maxels;
            Data = new List<Single[,]>();
            Time = new RSTimeSet();
            this.TimeForMax = Single.NaN;
            this.TimeForMin = Single.NaN;
            // Starting the minimum at Single.MaxValue and the maximum at Single.MinValue lets the
            // first non-NaN value added replace both.
            this.MinValue = Single.MaxValue;
            this.MaxValue = Single.MinValue;
        }

        /// <summary>
        /// Allocates a new array rather than clearing the old one, because the old one may already
        /// be stored in Data by AddCacheToRes.
        /// </summary>
        public void NewCache()
        {
            Cache = new Single[MaxElements, 3];

            for (var i = 0; i < MaxElements; i++)
            {
                for (var ii = 0; ii < 3; ii++)
                {
                    // NaN marks slots not yet filled, and AddCacheToRes leaves such slots out of
                    // MinValue and MaxValue.
                    Cache[i, ii] = Single.NaN;
                }
            }
        }

        /// <summary>
        /// Fills a new Cache by linear interpolation between the two stored snapshots whose times
        /// bracket t. If t lies before the first or after the last time point, or fewer than two
        /// are stored, Cache stays all NaN.
        /// </summary>
        public void SetCacheToTimePoint(Double t)
        {
            NewCache();

            // The loop does not stop at the first match. When t equals an inner time point, both
            // adjacent intervals match, and both yield that snapshot's values, so the later write
            // changes nothing.
            for (var tn = 0; tn < this.Time.ListTimePoints.Count - 1; tn++)
            {
                if (this.Time.ListTimePoints[tn] <= t && t <= this.Time.ListTimePoints[tn + 1])
                {
                    // The two weights sum to one. Times 10 and 20 with t = 12.5 give c1 = 7.5 / 10
                    // = 0.75 and c2 = 2.5 / 10 = 0.25, so each value is 0.75 of the earlier
                    // snapshot plus 0.25 of the later.
                    var c1 = (this.Time.ListTimePoints[tn + 1] - t) / (this.Time.ListTimePoints[tn + 1] - this.Time.ListTimePoints[tn]);
                    var c2 = (t - this.Time.ListTimePoints[tn]) / (this.Time.ListTimePoints[tn + 1] - this.Time.ListTimePoints[tn]);

                    for (var i = 0; i < MaxElements; i++)
                    {
                        for (var ii = 0; ii < 3; ii++)
                        {
                            // Because t is Double, the blend is computed in Double and then
                            // narrowed back to Single for storage in the array.
                            Cache[i, ii] = (Single)(Data[tn][i, ii] * c1 + Data[tn + 1][i, ii] * c2);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Drops leading snapshots whose time is below skipbefore, removing from Time and Data
        /// together. It only looks at the front, so it relies on the time points being ascending.
        /// MinValue, MaxValue and their times keep any values that came from the removed snapshots.
        /// </summary>
        public void SkipResBeforeTime(Double skipbefore)
        {
            while (Time.ListTimePoints.Count > 0 && Time.ListTimePoints[0] < skipbefore)
            {
                Time.ListTimePoints.RemoveAt(0);
                Data.RemoveAt(0);
            }
        }

        /// <summary>
        /// Evaluates whatever Cache currently holds at the position loco describes. Cache must have
        /// been created first by NewCache or SetCacheToTimePoint, since the constructor leaves it
        /// null.
        /// </summary>
        public Double GetCacheValue(RSLoCoTri2D loco)
        {
            return loco.Get(this.Cache);
        }

        /// <summary>
        /// Stores the Cache array itself, together with t, then widens the running extremes with
        /// its non-NaN values. The next snapshot therefore needs NewCache first, or it would write
        /// into this stored entry.
        /// </summary>
        public void AddCacheToRes(Single t)
        {
            this.Data.Add(this.Cache);
            this.Time.ListTimePoints.Add(t);

            for (var i = 0; i < MaxElements; i++)
            {
                for (var ii = 0; ii < 3; ii++)
                {
                    if (!Single.IsNaN(Cache[i, ii]))
                    {
                        // Strict comparisons keep the earliest time for a tied extreme: if 5 is
                        // the maximum at t = 1 and appears again at t = 3, TimeForMax stays 1.
                        if (Cache[i, ii] > MaxValue)
                        {
                            MaxValue = Cache[i, ii];
                            TimeForMax = t;
                        }
                        if (Cache[i, ii] < MinValue)
                        {
                            MinValue = Cache[i, ii];
                            TimeForMin = t;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Dispatches on the runtime type of cd, checking point, block, rectangle and depth
        /// definitions in that order. Any other type gives null, so callers must allow for a null
        /// curve.
        /// </summary>
        public RSCurve GetCurve(RSAbsCurveDef cd)
        {
            if (cd is RSPointCurveDef curd)
            {
                return GetCurve(curd, null);
            }
            if (cd is RSBlockCurveDef curd2)
            {
                return GetCurve(curd2);
            }
            if (cd is RSRectCurveDef curd3)
            {
                return GetCurve(curd3);
            }
            if (cd is RSDepthCurveDef curd4)
            {
                return GetCurve(curd4);
            }

            return null;
        }

        /// <summary>
        /// Samples the field at cd.Point at every stored time. When altname is given, it replaces
        /// cd.Name as the curve name.
        /// </summary>
        public RSCurve GetCurve(RSPointCurveDef cd, String altname = null)
        {
            RSLoCoTri2D loco = null;

            // Uses the first element whose GetLoCoTest returns a location. A point on a shared
            // edge therefore takes its values from the element that comes earlier in
            // Mesh.ListElements.
            foreach (var el in Mesh.ListElements)
            {
                if ((loco = el.GetLoCoTest(cd.Point)) != null)
                {
                    break;
                }
            }

            var func = new LinearFuncOfDouble(true);
            // When no element holds the point, the curve is still returned, but with no points
            // rather than null.
            if (loco != null)
            {
                for (var tn = 0; tn < this.Time.ListTimePoints.Count; tn++)
                {
                    func.AddChange(
                        this.Time.ListTimePoints[tn],
                        loco.Get(this.Data[tn]));
                }
            }

            if (altname == null)
                return new RSCurve(cd.Name, func);
            else
                return new RSCurve(altname, func);
        }

        /// <summary>
        /// Places a point on the vertical centre line of the block's bounding rectangle, at a depth
        /// below its upper edge, and returns the field history there in the same way as the point
        /// curve.
        /// </summary>
        public RSCurve GetCurve(RSDepthCurveDef cd)
        {
            var block = Mesh.BlockMapping[cd.Block];

            // When Equ is set, this overwrites cd.Depth on the caller's own definition object, so
            // the new depth stays in place after the call.
            if (cd.Equ)
            {
                cd.Depth = Mesh.Mesh.Descr.BlockMapping[cd.Block].Moist.EquDepth;
            }

            // The block's bounding rectangle fixes both the X of the point (its centre) and the
            // reference edge for the depth (UpperLeft.Y).
            var rect = block.MBlock.GeoBlock.BoundRect;

            GPoint point;

            // In this branch Depth is divided by 1000, so Depth 50 puts the point 0.05 below
            // UpperLeft.Y.
            if (cd.DepthInMM)
            {
                point = new GPoint(
                    rect.Center.X,
                    rect.UpperLeft.Y - cd.Depth / 1000d);
            }
            else
            {
                // Otherwise Depth is a percentage of the rectangle height, so Depth 25 with Height
                // 0.4 puts the point 0.1 below UpperLeft.Y.
                point = new GPoint(
                    rect.Center.X,
                    rect.UpperLeft.Y - cd.Depth / 100d * rect.Height);
            }

            RSLoCoTri2D loco = null;

            foreach (var el in Mesh.ListElements)
            {
                if ((loco = el.GetLoCoTest(point)) != null)
                {
                    break;
                }
            }

            var func = new LinearFuncOfDouble(true);
            if (loco != null)
            {
                for (var tn = 0; tn < this.Time.ListTimePoints.Count; tn++)
                {
                    func.AddChange(
                        this.Time.ListTimePoints[tn],
                        loco.Get(this.Data[tn]));
                }
            }

            return new RSCurve(cd.Name, func);
        }

        /// <summary>
        /// Builds one curve point per stored time from an aggregate over all elements of the block
        /// mapped from cd.Block. A time at which no element gives a usable value gets no point.
        /// </summary>
        public RSCurve GetCurve(RSBlockCurveDef cd)
        {
            var block = Mesh.BlockMapping[cd.Block];

            var func = new LinearFuncOfDouble(true);

            switch (cd.ValueType)
            {
                case RSMinMaxAveEnum.Min:
                    for (var tn = 0; tn < this.Time.ListTimePoints.Count; tn++)
                    {
                        // Double.MaxValue serves as the marker for "no element has given a non-NaN
                        // minimum yet", and the check after the loop uses it to skip that time.
                        var val = Double.MaxValue;

                        foreach (var el in block.ListElements)
                        {
                            var val2 = el.Min(this.Data[tn]);
                            if (Double.IsNaN(val2)) continue;
                            if (val2 < val)
                            {
                                val = val2;
                            }
                        }

                        if (val < Double.MaxValue)
                            func.AddChange(
                                this.Time.ListTimePoints[tn],
                                val);
                    }
                    break;
                case RSMinMaxAveEnum.Max:
                    for (var tn = 0; tn < this.Time.ListTimePoints.Count; tn++)
                    {
                        // Double.MinValue plays the same marker role for the maximum.
                        var val = Double.MinValue;

                        foreach (var el in block.ListElements)
                        {
                            var val2 = el.Max(this.Data[tn]);
                            if (Double.IsNaN(val2)) continue;
                            if (val2 > val)
                            {
                                val = val2;
                            }
                        }

                        if (val > Double.MinValue)
                            func.AddChange(
                                this.Time.ListTimePoints[tn],
                                val);
                    }
                    break;
                // Sums the two out values of each element's Ave call that returns true. The point
                // is the first sum divided by the second, added only when the second sum is
                // positive, which also rules out dividing by zero.
                case RSMinMaxAveEnum.Ave:
                    for (var tn = 0; tn < this.Time.ListTimePoints.Count; tn++)
                    {
                        var val = 0d;
                        var area = 0d;

                        foreach (var el in block.ListElements)
                        {
                            Double area2;
                            Double val2;
                            if (!el.Ave(Data[tn], out area2, out val2)) continue;
                            val += val2;
                            area += area2;
                        }

                        if (val > 0)
                            func.AddChange(
                                this.Time.ListTimePoints[tn],
                                area / val);
                    }
                    break;
            }

            return new RSCurve(cd.Name, func);
        }

        /// <summary>
        /// Works like the block curve, but aggregates over the parts of elements that lie inside
        /// cd.Rect. The element intersections are found once, before the time loops, and reused for
        /// every snapshot.
        /// </summary>
        public RSCurve GetCurve(RSRectCurveDef cd)
        {
            List<List<RSLoCoTri2D>> cutlocos = new List<List<RSLoCoTri2D>>();

            foreach (var el in Mesh.ListElements)
            {
                // Intersect acts as a quick test before FindIntersection fills the location list.
                // Only elements for which FindIntersection returns true contribute.
                if (el.Intersect(cd.Rect))
                {
                    var cutlocosinel = new List<RSLoCoTri2D>();
                    if (el.FindIntersection(
                            cd.Rect,
                            cutlocosinel))
                    {
                        cutlocos.Add(cutlocosinel);
                    }
                }
            }

            var func = new LinearFuncOfDouble(true);

            switch (cd.ValueType)
            {
                case RSMinMaxAveEnum.Min:
                    for (var tn = 0; tn < this.Time.ListTimePoints.Count; tn++)
                    {
                        var val = Double.MaxValue;

                        foreach (var cutloco in cutlocos)
                        {
                            // Each list's first entry supplies the element whose Min is computed
                            // over the whole list, so every collected list must hold at least one
                            // location.
                            var val2 = cutloco[0].Element.Min(cutloco, this.Data[tn]);
                            if (Double.IsNaN(val2)) continue;
                            if (val2 < val)
                            {
                                val = val2;
                            }
                        }

                        if (val < Double.MaxValue)
                        {
                            func.AddChange(
                                this.Time.ListTimePoints[tn],
                                val);
                        }
                    }
                    break;
                case RSMinMaxAveEnum.Max:
                    for (var tn = 0; tn < this.Time.ListTimePoints.Count; tn++)
                    {
                        var val = Double.MinValue;

                        foreach (var cutloco in cutlocos)
                        {
                            var val2 = cutloco[0].Element.Max(cutloco, this.Data[tn]);
                            if (Double.IsNaN(val2)) continue;
                            if (val2 > val)
                            {
                                val = val2;
                            }
                        }

                        if (val > Double.MinValue)
                        {
                            func.AddChange(
                                this.Time.ListTimePoints[tn],
                                val);
                        }
                    }
                    break;
                // Uses the same quotient as the block average: the summed first out values of Ave
                // over the summed second ones, skipped when that denominator is not positive.
                case RSMinMaxAveEnum.Ave:
                    for (var tn = 0; tn < this.Time.ListTimePoints.Count; tn++)
                    {
                        var val = 0d;
                        var area = 0d;

                        foreach (var cutloco in cutlocos)
                        {
                            Double area2;
                            Double val2;
                            if (!cutloco[0].Element.Ave(cutloco, Data[tn], out area2, out val2)) continue;
                            val += val2;
                            area += area2;
                        }

                        if (val > 0)
                        {
                            func.AddChange(
                                this.Time.ListTimePoints[tn],
                                area / val);
                        }
                    }
                    break;
            }

            return new RSCurve(cd.Name, func);
        }

        /// <summary>
        /// One piece of a cut line inside a single element, holding its two end locations and their
        /// coordinates along the line. The ends are kept ordered so that LineCo1 is never greater
        /// than LineCo2.
        /// </summary>
        private class ISectSeg
        {
            public RSLoCoTri2D P1 { get; private set; }
            public RSLoCoTri2D P2 { get; private set; }

            public Double LineCo1 { get; private set; }
            public Double LineCo2 { get; private set; }

            public ISectSeg(RSLoCoTri2D p1, RSLoCoTri2D p2, GAbsLine line)
            {
                P1 = new RSLoCoTri2D(p1);
                P2 = new RSLoCoTri2D(p2);

                // X2To1 maps each end to a single coordinate along the line. The swap below then
                // orders the ends by that coordinate.
                this.LineCo1 = line.X2To1(P1.GlobalPos);
                this.LineCo2 = line.X2To1(P2.GlobalPos);

                // Points and coordinates are swapped together, which keeps P1 paired with LineCo1
                // and P2 with LineCo2.
                if (this.LineCo1 > this.LineCo2)
                {
                    var t = P1;
                    P1 = P2;
                    P2 = t;

                    var s = LineCo1;
                    LineCo1 = LineCo2;
                    LineCo2 = s;
                }
            }

            /// <summary>
            /// Variant for axis-parallel cuts: the line coordinate is the global X when
            /// usexaslineco is true and the global Y otherwise.
            /// </summary>
            public ISectSeg(RSLoCoTri2D p1, RSLoCoTri2D p2, Boolean usexaslineco)
            {
                P1 = new RSLoCoTri2D(p1);
                P2 = new RSLoCoTri2D(p2);

                this.LineCo1 = usexaslineco ? P1.GlobalPos.X : P1.GlobalPos.Y;
                this.LineCo2 = usexaslineco ? P2.GlobalPos.X : P2.GlobalPos.Y;

                if (this.LineCo1 > this.LineCo2)
                {
                    var t = P1;
                    P1 = P2;
                    P2 = t;

                    var s = LineCo1;
                    LineCo1 = LineCo2;
                    LineCo2 = s;
                }
            }

            /// <summary>
            /// Covers the space-time rectangle spanning time1 to time2 and LineCo1 to LineCo2 with
            /// two triangles, each vertex carrying the field value at its segment end and time. For
            /// example, times 0 and 10 with coordinates 0.2 and 0.3 give (0,0.2),(10,0.2),(10,0.3)
            /// and (0,0.2),(10,0.3),(0,0.3).
            /// </summary>
            public void AddResTri(Single time1, Single[,] rest1, Single time2, Single[,] rest2, List<GTri> listtri, List<Double[]> listvalues)
            {
                var tri = new GTri(
                    new GPoint(time1, this.LineCo1),
                    new GPoint(time2, this.LineCo1),
                    new GPoint(time2, this.LineCo2));

                var values = new[]
                {
                    this.P1.Get(rest1),
                    this.P1.Get(rest2),
                    this.P2.Get(rest2)
                };

                // A triangle is added only when all three vertex values are defined. A triangle
                // and its values are added together, so listtri and listvalues stay index-aligned.
                if (!Double.IsNaN(values[0]) &&
                    !Double.IsNaN(values[1]) &&
                    !Double.IsNaN(values[2]))
                {
                    listtri.Add(tri);
                    listvalues.Add(values);
                }

                tri = new GTri(
                    new GPoint(time1, this.LineCo1),
                    new GPoint(time2, this.LineCo2),
                    new GPoint(time1, this.LineCo2));

                values = new[]
                {
                    this.P1.Get(rest1),
                    this.P2.Get(rest2),
                    this.P2.Get(rest1)
                };

                if (!Double.IsNaN(values[0]) &&
                    !Double.IsNaN(values[1]) &&
                    !Double.IsNaN(values[2]))
                {
                    listtri.Add(tri);
                    listvalues.Add(values);
                }
            }
        }

        /// <summary>
        /// Builds a space-time map along the line through p1 and p2, using elements of the blocks
        /// that pass the three filters. In each triangle, x is time and y is the coordinate along
        /// the line.
        /// </summary>
        public RSOneDTimeMap Get1DTMapCutLine(GPoint p1, GPoint p2, Boolean onlyyc, Boolean onlymoist, Boolean onlystress, RSResults res)
        {
            var map = new RSOneDTimeMap();

            var line = new GLine(p1, p2);

            var listsegs = new List<ISectSeg>();

            foreach (var sgb in this.Mesh.ListBlocks)
            {
                // Each flag, when true, admits only blocks with the matching property. With all
                // three flags false, every block is used.
                if (!onlyyc || sgb.MBlock.IsYoungConcrete)
                {
                    if (!onlymoist || sgb.MBlock.IsMoist)
                    {
                        if (!onlystress || sgb.MBlock.IsPLS)
                        {
                            // 1e30 and -1e30 mean "no intersection yet". minl stays 1e30 when no
                            // element of the block meets the line, and then no bound is recorded
                            // for that block.
                            var minl = 1e30;
                            var maxl = -1e30;

                            foreach (var el in sgb.ListElements)
                            {
                                if (el.FindIntersectionL(
                                        line,
                                        out var p3,
                                        out var p4))
                                {
                                    var seg = new ISectSeg(p3, p4, line);
                                    listsegs.Add(seg);
                                    
                                    if (minl > seg.LineCo1)
                                    {
                                        minl = seg.LineCo1;
                                    }
                                    if (maxl < seg.LineCo1)
                                    {
                                        maxl = seg.LineCo1;
                                    }

                                    if (minl > seg.LineCo2)
                                    {
                                        minl = seg.LineCo2;
                                    }
                                    if (maxl < seg.LineCo2)
                                    {
                                        maxl = seg.LineCo2;
                                    }
                                }
                            }

                            if (minl < 1e30)
                            {
                                // A block's lowest and highest line coordinates are recorded as
                                // bounds, unless a bound within 1e-5 already exists, so touching
                                // blocks share one entry.
                                if (!map.BlockBoundY.Any(x => Math.Abs(x - minl) < 1e-5))
                                {
                                    map.BlockBoundY.Add(minl);
                                }

                                if (!map.BlockBoundY.Any(x => Math.Abs(x - maxl) < 1e-5))
                                {
                                    map.BlockBoundY.Add(maxl);
                                }
                            }
                        }
                    }
                }
            }

            // The map's value range is the field's overall extremes from AddCacheToRes, not the
            // range of the triangles added here.
            map.GlobalMinV = this.MinValue;
            map.GlobalMaxV = this.MaxValue;

            // Reading the first time point throws when no snapshot is stored, so at least one
            // snapshot is required. With exactly one, the loop below adds no triangles.
            map.TimeStart = this.Time.ListTimePoints[0];
            map.TimeStop = this.Time.ListTimePoints.Last();

            // Each segment adds up to two triangles per pair of consecutive snapshots. For
            // example, 3 snapshots and 4 segments give at most 2 * 4 * 2 = 16 triangles.
            for (var i = 0; i < this.Time.ListTimePoints.Count - 1; i++)
            {
                foreach (var seg in listsegs)
                {
                    seg.AddResTri(
                        this.Time.ListTimePoints[i],
                        this.Data[i],
                        this.Time.ListTimePoints[i + 1],
                        this.Data[i + 1],
                        map.ListTri,
                        map.ListValues);
                }
            }

            return map;
        }

        /// <summary>
        /// Builds the same map as Get1DTMapCutLine, but with the cut fixed as the horizontal line
        /// through the centre Y of res.Geo's bounding rectangle, running from its lower-left X to
        /// its lower-right X.
        /// </summary>
        public RSOneDTimeMap Get1DTMapCutMiddleAlongX(Boolean onlyyc, Boolean onlymoist, Boolean onlystress, RSResults res)
        {
            var my = res.Geo.BoundRect.Center.Y;
            var minx = res.Geo.BoundRect.LowerLeft.X;
            var maxx = res.Geo.BoundRect.LowerRight.X;

            var map = new RSOneDTimeMap();

            var line = new GLine(new GPoint(minx, my), new GPoint(maxx, my));

            var listsegs = new List<ISectSeg>();

            foreach (var sgb in this.Mesh.ListBlocks)
            {
                if (!onlyyc || sgb.MBlock.IsYoungConcrete)
                {
                    if (!onlymoist || sgb.MBlock.IsMoist)
                    {
                        if (!onlystress || sgb.MBlock.IsPLS)
                        {
                            var minl = 1e30;
                            var maxl = -1e30;

                            foreach (var el in sgb.ListElements)
                            {
                                if (el.FindIntersectionL(
                                        line,
                                        out var p1,
                                        out var p2))
                                {
                                    // Here the line coordinate is the global X, so the map's
                                    // vertical axis and its BlockBoundY entries hold X values.
                                    var seg = new ISectSeg(p1, p2, true);
                                    listsegs.Add(seg);

                                    if (minl > seg.LineCo1)
                                    {
                                        minl = seg.LineCo1;
                                    }
                                    if (maxl < seg.LineCo1)
                                    {
                                        maxl = seg.LineCo1;
                                    }

                                    if (minl > seg.LineCo2)
                                    {
                                        minl = seg.LineCo2;
                                    }
                                    if (maxl < seg.LineCo2)
                                    {
                                        maxl = seg.LineCo2;
                                    }
                                }
                            }

                            if (minl < 1e30)
                            {
                                if (!map.BlockBoundY.Any(x => Math.Abs(x - minl) < 1e-5))
                                {
                                    map.BlockBoundY.Add(minl);
                                }

                                if (!map.BlockBoundY.Any(x => Math.Abs(x - maxl) < 1e-5))
                                {
                                    map.BlockBoundY.Add(maxl);
                                }
                            }
                        }
                    }
                }
            }

            map.GlobalMinV = this.MinValue;
            map.GlobalMaxV = this.MaxValue;

            map.TimeStart = this.Time.ListTimePoints[0];
            map.TimeStop = this.Time.ListTimePoints.Last();

            for (var i = 0; i < this.Time.ListTimePoints.Count - 1; i++)
            {
                foreach (var seg in listsegs)
                {
                    seg.AddResTri(
                        this.Time.ListTimePoints[i],
                        this.Data[i],
                        this.Time.ListTimePoints[i + 1],
                        this.Data[i + 1],
                        map.ListTri,
                        map.ListValues);
                }
            }

            return map;
        }

        /// <summary>
        /// Builds the same map with the cut fixed as the vertical line through the centre X of
        /// res.Geo's bounding rectangle, running from its lower to its upper Y. Line coordinates
        /// here are global Y.
        /// </summary>
        public RSOneDTimeMap Get1DTMapCutMiddleAlongY(Boolean onlyyc, Boolean onlymoist, Boolean onlystress, RSResults res)
        {
            var mx = res.Geo.BoundRect.Center.X;
            var miny = res.Geo.BoundRect.LowerLeft.Y;
            var maxy = res.Geo.BoundRect.UpperLeft.Y;

            var map = new RSOneDTimeMap();

            var line = new GLine(new GPoint(mx, miny), new GPoint(mx, maxy));

            var listsegs = new List<ISectSeg>();

            foreach (var sgb in this.Mesh.ListBlocks)
            {
                if (!onlyyc || sgb.MBlock.IsYoungConcrete)
                {
                    if (!onlymoist || sgb.MBlock.IsMoist)
                    {
                        if (!onlystress || sgb.MBlock.IsPLS)
                        {
                            var minl = 1e30;
                            var maxl = -1e30;

                            foreach (var el in sgb.ListElements)
                            {
                                if (el.FindIntersectionL(
                                        line,
                                        out var p1,
                                        out var p2))
                                {
                                    var seg = new ISectSeg(p1, p2, false);
                                    listsegs.Add(seg);

                                    if (minl > seg.LineCo1)
                                    {
                                        minl = seg.LineCo1;
                                    }
                                    if (maxl < seg.LineCo1)
                                    {
                                        maxl = seg.LineCo1;
                                    }

                                    if (minl > seg.LineCo2)
                                    {
                                        minl = seg.LineCo2;
                                    }
                                    if (maxl < seg.LineCo2)
                                    {
                                        maxl = seg.LineCo2;
                                    }
                                }
                            }

                            if (minl < 1e30)
                            {
                                if (!map.BlockBoundY.Any(x => Math.Abs(x - minl) < 1e-5))
                                {
                                    map.BlockBoundY.Add(minl);
                                }

                                if (!map.BlockBoundY.Any(x => Math.Abs(x - maxl) < 1e-5))
                                {
                                    map.BlockBoundY.Add(maxl);
                                }
                            }
                        }
                    }
                }
            }

            map.GlobalMinV = this.MinValue;
            map.GlobalMaxV = this.MaxValue;

            map.TimeStart = this.Time.ListTimePoints[0];
            map.TimeStop = this.Time.ListTimePoints.Last();

            for (var i = 0; i < this.Time.ListTimePoints.Count - 1; i++)
            {
                foreach (var seg in listsegs)
                {
                    seg.AddResTri(
                        this.Time.ListTimePoints[i],
                        this.Data[i],
                        this.Time.ListTimePoints[i + 1],
                        this.Data[i + 1],
                        map.ListTri,
                        map.ListValues);
                }
            }

            return map;
        }

        /// <summary>
        /// Finds the element that holds p, then interpolates between the two snapshots that bracket
        /// t. It returns NaN when no element holds p, when t lies outside the stored times, or when
        /// fewer than two snapshots are stored.
        /// </summary>
        public Double GetValue(GAbsPoint p, Double t)
        {
            RSLoCoTri2D loco = null;

            foreach (var el in Mesh.ListElements)
            {
                if ((loco = el.GetLoCoTest(p)) != null)
                {
                    break;
                }
            }
            if (loco == null)
            {
                return Double.NaN;
            }

            for (var tn = 0; tn < this.Time.ListTimePoints.Count - 1; tn++)
            {
                if (Time.ListTimePoints[tn] <= t &&
                    t <= Time.ListTimePoints[tn + 1])
                {
                    var d1 = loco.Get(Data[tn]);
                    var d2 = loco.Get(Data[tn + 1]);

                    // Times 0 and 4 with t = 1 give fac1 = 0.75 and fac2 = 0.25. Values 10 and 30
                    // then yield 10 * 0.75 + 30 * 0.25 = 15.
                    var fac1 = (Time.ListTimePoints[tn + 1] - t) /
                        (Time.ListTimePoints[tn + 1] - Time.ListTimePoints[tn]);

                    var fac2 = (t - Time.ListTimePoints[tn]) /
                        (Time.ListTimePoints[tn + 1] - Time.ListTimePoints[tn]);

                    // Returns at the first bracketing interval. At an inner time point that is the
                    // earlier interval, which gives that snapshot's value either way.
                    return d1 * fac1 + d2 * fac2;
                }
            }

            return Double.NaN;
        }

        /// <summary>
        /// Computes the block aggregate in each of the two snapshots that bracket t and blends the
        /// two results with the same weights as the point lookup. Because it interpolates the
        /// aggregates rather than the field, a Min can differ from the minimum of an interpolated
        /// snapshot.
        /// </summary>
        public Double GetValue(SGBlock bl, Double t, RSMinMaxAveEnum vt)
        {
            var block = Mesh.BlockMapping[bl];

            switch (vt)
            {
                case RSMinMaxAveEnum.Min:
                    for (var tn = 0; tn < this.Time.ListTimePoints.Count - 1; tn++)
                    {
                        if (Time.ListTimePoints[tn] <= t &&
                            t <= Time.ListTimePoints[tn + 1])
                        {
                            var fac1 = (Time.ListTimePoints[tn + 1] - t) /
                                (Time.ListTimePoints[tn + 1] - Time.ListTimePoints[tn]);

                            var fac2 = (t - Time.ListTimePoints[tn]) /
                                (Time.ListTimePoints[tn + 1] - Time.ListTimePoints[tn]);

                            var val = Double.MaxValue;

                            foreach (var el in block.ListElements)
                            {
                                var val2 = el.Min(this.Data[tn]);
                                if (Double.IsNaN(val2)) continue;
                                if (val2 < val)
                                {
                                    val = val2;
                                }
                            }
                            var val3 = Double.MaxValue;

                            foreach (var el in block.ListElements)
                            {
                                var val2 = el.Min(this.Data[tn + 1]);
                                if (Double.IsNaN(val2)) continue;
                                if (val2 < val3)
                                {
                                    val3 = val2;
                                }
                            }

                            // Both snapshots need at least one element with a non-NaN minimum.
                            // Otherwise the result is NaN rather than a blend involving the marker
                            // value.
                            if (val < Double.MaxValue && val3 < Double.MaxValue)
                            {
                                return val * fac1 + val3 * fac2;
                            }

                            return Double.NaN;
                        }
                    }
                    return Double.NaN;
                case RSMinMaxAveEnum.Max:
                    for (var tn = 0; tn < this.Time.ListTimePoints.Count - 1; tn++)
                    {
                        if (Time.ListTimePoints[tn] <= t &&
                            t <= Time.ListTimePoints[tn + 1])
                        {
                            var fac1 = (Time.ListTimePoints[tn + 1] - t) /
                                (Time.ListTimePoints[tn + 1] - Time.ListTimePoints[tn]);

                            var fac2 = (t - Time.ListTimePoints[tn]) /
                                (Time.ListTimePoints[tn + 1] - Time.ListTimePoints[tn]);

                            var val = Double.MinValue;

                            foreach (var el in block.ListElements)
                            {
                                var val2 = el.Max(this.Data[tn]);
                                if (Double.IsNaN(val2)) continue;
                                if (val2 > val)
                                {
                                    val = val2;
                                }
                            }
                            var val3 = Double.MinValue;

                            foreach (var el in block.ListElements)
                            {
                                var val2 = el.Max(this.Data[tn + 1]);
                                if (Double.IsNaN(val2)) continue;
                                if (val2 > val3)
                                {
                                    val3 = val2;
                                }
                            }

                            // The same rule applies to the maximum: both sides must have moved off
                            // Double.MinValue.
                            if (val > Double.MinValue && val3 > Double.MinValue)
                            {
                                return val * fac1 + val3 * fac2;
                            }

                            return Double.NaN;
                        }
                    }
                    return Double.NaN;
                case RSMinMaxAveEnum.Ave:
                    for (var tn = 0; tn < this.Time.ListTimePoints.Count - 1; tn++)
                    {
                        if (Time.ListTimePoints[tn] <= t &&
                            t <= Time.ListTimePoints[tn + 1])
                        {
                            var fac1 = (Time.ListTimePoints[tn + 1] - t) /
                                (Time.ListTimePoints[tn + 1] - Time.ListTimePoints[tn]);

                            var fac2 = (t - Time.ListTimePoints[tn]) /
                                (Time.ListTimePoints[tn + 1] - Time.ListTimePoints[tn]);

                            var val = 0d;
                            var area = 0d;

                            foreach (var el in block.ListElements)
                            {
                                Double area2;
                                Double val2;
                                if (!el.Ave(Data[tn], out area2, out val2)) continue;
                                val += val2;
                                area += area2;
                            }

                            var val3 = 0d;
                            var area3 = 0d;

                            foreach (var el in block.ListElements)
                            {
                                Double area2;
                                Double val2;
                                if (!el.Ave(Data[tn + 1], out area2, out val2)) continue;
                                val3 += val2;
                                area3 += area2;
                            }

                            // Each side uses the same quotient of summed first and second Ave out
                            // values as the block curve, and both denominators must be positive.
                            if (val > 0 && val3 > 0)
                            {
                                return area / val * fac1 + area3 / val3 * fac2;
                            }

                            return Double.NaN;
                        }
                    }
                    return Double.NaN;
                // Any value type not listed above gives NaN.
                default:
                    return Double.NaN;
            }
        }
    }

}

/*
 * Builds one shared set of five named line-style palettes and draws the curves of a PBCurveDiag as
 * WPF paths on PlotCanvas. PBLinePlot takes each visible curve's style from the curve itself when
 * it has a style description, and otherwise from the next entry of the selected palette. The
 * palette indexer wraps around, so any number of curves can share a palette. Setting Data or
 * changing the axis mappings recomputes the extents and then redraws, while changing
 * LinePaletteIndex or UseOnlyLine only redraws. The Force* properties override both palette and
 * per-curve styles at draw time.
 */
using System.Collections.Generic;

using System.Windows;
using System.Windows.Media;

using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.PlotBaseGUIWPF
{
    /// <summary>
    /// Holds the palettes in a fixed order, so a LinePaletteIndex value refers to a position in
    /// Palettes and stays valid only while this order is kept.
    /// </summary>
    public class PBLinePaletteFactory
    {
        #region singelton
        /// <summary>
        /// Created on the first read of Instance and reused by every later read.
        /// </summary>
        private static PBLinePaletteFactory instance = null;

        public List<PBLinePalette> Palettes { get; private set; }

        /// <summary>
        /// Protected so that instances come from Instance. The thickness loops run i = 1, 3, 5, 7,
        /// so each looped palette repeats its whole colour or style block four times with growing
        /// width.
        /// </summary>
        protected PBLinePaletteFactory()
        {
            Palettes = new List<PBLinePalette>();

            PBLinePalette l1 =
                new PBLinePalette(Xlator.XI("4809775d-5c1c-4ce6-8dc8-265232fbcbdd", "Färg+tjocklek"));
            // 4 thicknesses × 8 colours gives 32 entries; entries 0–7 are 1 wide and entries 8–15
            // are 3 wide.
            for (int i = 1; i <= 7; i += 2)
            {
                l1.Lines.Add(new PBLineStyleDef(Brushes.Blue, i, PBLineStyleDef.Solid,null));
                l1.Lines.Add(new PBLineStyleDef(Brushes.Red, i, PBLineStyleDef.Solid, null));
                l1.Lines.Add(new PBLineStyleDef(Brushes.Green, i, PBLineStyleDef.Solid, null));
                l1.Lines.Add(new PBLineStyleDef(Brushes.Magenta, i, PBLineStyleDef.Solid, null));
                l1.Lines.Add(new PBLineStyleDef(Brushes.Cyan, i, PBLineStyleDef.Solid, null));
                l1.Lines.Add(new PBLineStyleDef(Brushes.DarkRed, i, PBLineStyleDef.Solid, null));
                l1.Lines.Add(new PBLineStyleDef(Brushes.LightGreen, i, PBLineStyleDef.Solid, null));
                l1.Lines.Add(new PBLineStyleDef(Brushes.LightBlue, i, PBLineStyleDef.Solid, null));
            }
            Palettes.Add(l1);

            PBLinePalette l2 =
                new PBLinePalette(Xlator.XI("9d7d837e-ce04-4f5d-a6ea-cdda98c02b05", "Färg+stil"));
            // 8 colours × 4 dash styles, all 1 wide, for 32 entries; the colour changes every
            // entry and the dash style every eight.
            l2.Lines.Add(new PBLineStyleDef(Brushes.Blue, 1, PBLineStyleDef.Solid, null));
            l2.Lines.Add(new PBLineStyleDef(Brushes.Red, 1, PBLineStyleDef.Solid, null));
            l2.Lines.Add(new PBLineStyleDef(Brushes.Green, 1, PBLineStyleDef.Solid, null));
            l2.Lines.Add(new PBLineStyleDef(Brushes.Magenta, 1, PBLineStyleDef.Solid, null));
            l2.Lines.Add(new PBLineStyleDef(Brushes.Cyan, 1, PBLineStyleDef.Solid, null));
            l2.Lines.Add(new PBLineStyleDef(Brushes.DarkRed, 1, PBLineStyleDef.Solid, null));
            l2.Lines.Add(new PBLineStyleDef(Brushes.LightGreen, 1, PBLineStyleDef.Solid, null));
            l2.Lines.Add(new PBLineStyleDef(Brushes.LightBlue, 1, PBLineStyleDef.Solid, null));
            l2.Lines.Add(new PBLineStyleDef(Brushes.Blue, 1, PBLineStyleDef.Dash, null));
            l2.Lines.Add(new PBLineStyleDef(Brushes.Red, 1, PBLineStyleDef.Dash, null));
            l2.Lines.Add(new PBLineStyleDef(Brushes.Green, 1, PBLineStyleDef.Dash, null));
            l2.Lines.Add(new PBLineStyleDef(Brushes.Magenta, 1, PBLineStyleDef.Dash, null));
            l2.Lines.Add(new PBLineStyleDef(Brushes.Cyan, 1, PBLineStyleDef.Dash, null));
            l2.Lines.Add(new PBLineStyleDef(Brushes.DarkRed, 1, PBLineStyleDef.Dash, null));
            l2.Lines.Add(new PBLineStyleDef(Brushes.LightGreen, 1, PBLineStyleDef.Dash, null));
            l2.Lines.Add(new PBLineStyleDef(Brushes.LightBlue, 1, PBLineStyleDef.Dash, null));
            l2.Lines.Add(new PBLineStyleDef(Brushes.Blue, 1, PBLineStyleDef.Dot, null));
            l2.Lines.Add(new PBLineStyleDef(Brushes.Red, 1, PBLineStyleDef.Dot, null));
            l2.Lines.Add(new PBLineStyleDef(Brushes.Green, 1, PBLineStyleDef.Dot, null));
            l2.Lines.Add(new PBLineStyleDef(Brushes.Magenta, 1, PBLineStyleDef.Dot, null));
            l2.Lines.Add(new PBLineStyleDef(Brushes.Cyan, 1, PBLineStyleDef.Dot, null));
            l2.Lines.Add(new PBLineStyleDef(Brushes.DarkRed, 1, PBLineStyleDef.Dot, null));
            l2.Lines.Add(new PBLineStyleDef(Brushes.LightGreen, 1, PBLineStyleDef.Dot, null));
            l2.Lines.Add(new PBLineStyleDef(Brushes.LightBlue, 1, PBLineStyleDef.Dot, null));
            l2.Lines.Add(new PBLineStyleDef(Brushes.Blue, 1, PBLineStyleDef.DashDot, null));
            l2.Lines.Add(new PBLineStyleDef(Brushes.Red, 1, PBLineStyleDef.DashDot, null));
            l2.Lines.Add(new PBLineStyleDef(Brushes.Green, 1, PBLineStyleDef.DashDot, null));
            l2.Lines.Add(new PBLineStyleDef(Brushes.Magenta, 1, PBLineStyleDef.DashDot, null));
            l2.Lines.Add(new PBLineStyleDef(Brushes.Cyan, 1, PBLineStyleDef.DashDot, null));
            l2.Lines.Add(new PBLineStyleDef(Brushes.DarkRed, 1, PBLineStyleDef.DashDot, null));
            l2.Lines.Add(new PBLineStyleDef(Brushes.LightGreen, 1, PBLineStyleDef.DashDot, null));
            l2.Lines.Add(new PBLineStyleDef(Brushes.LightBlue, 1, PBLineStyleDef.DashDot, null));
            Palettes.Add(l2);

            PBLinePalette l3 =
                new PBLinePalette(Xlator.XI("a4102f0f-a367-4451-a64b-5d95ec2e89a1", "Färg+tjocklek+markering"));
            for (int i = 1; i <= 7; i += 2)
            {
                // Same colour and thickness order as the first palette, but seven of the eight
                // colours also carry a marker and LightBlue carries none.
                l3.Lines.Add(new PBLineStyleDef(Brushes.Blue, i, PBLineStyleDef.Solid, 
                    new PBMarkerFactory(PBMarkerMetaFactory.HollowXMarkerFactory)));
                l3.Lines.Add(new PBLineStyleDef(Brushes.Red, i, PBLineStyleDef.Solid, 
                    new PBMarkerFactory(PBMarkerMetaFactory.DiamondMarkerFactory)));
                l3.Lines.Add(new PBLineStyleDef(Brushes.Green, i, PBLineStyleDef.Solid, 
                    new PBMarkerFactory(PBMarkerMetaFactory.DiscMarkerFactory)));
                l3.Lines.Add(new PBLineStyleDef(Brushes.Magenta, i, PBLineStyleDef.Solid, 
                    new PBMarkerFactory(PBMarkerMetaFactory.PlusMarkerFactory)));
                l3.Lines.Add(new PBLineStyleDef(Brushes.Cyan, i, PBLineStyleDef.Solid, 
                    new PBMarkerFactory(PBMarkerMetaFactory.SquareMarkerFactory)));
                l3.Lines.Add(new PBLineStyleDef(Brushes.DarkRed, i, PBLineStyleDef.Solid, 
                    new PBMarkerFactory(PBMarkerMetaFactory.XDiscMarkerFactory)));
                l3.Lines.Add(new PBLineStyleDef(Brushes.LightGreen, i, PBLineStyleDef.Solid, 
                    new PBMarkerFactory(PBMarkerMetaFactory.XMarkerFactory)));
                l3.Lines.Add(new PBLineStyleDef(Brushes.LightBlue, i, PBLineStyleDef.Solid, null));
            }
            Palettes.Add(l3);

            PBLinePalette l4 = new PBLinePalette(Xlator.XI("7ead43bc-3328-4e11-b71e-075c32dc001b", "Svart+tjocklek+stil"));
            // 6 dash styles × 4 thicknesses gives 24 entries, so a plot with 25 palette-styled
            // curves wraps back to entry 0.
            for (int i = 1; i <= 7; i +=2)
            {
                l4.Lines.Add(new PBLineStyleDef(Brushes.Black, i, PBLineStyleDef.Solid, null));
                l4.Lines.Add(new PBLineStyleDef(Brushes.Black, i, PBLineStyleDef.Dash, null));
                l4.Lines.Add(new PBLineStyleDef(Brushes.Black, i, PBLineStyleDef.LongDash, null));
                l4.Lines.Add(new PBLineStyleDef(Brushes.Black, i, PBLineStyleDef.DashDot, null));
                l4.Lines.Add(new PBLineStyleDef(Brushes.Black, i, PBLineStyleDef.LongDashDot, null));
                l4.Lines.Add(new PBLineStyleDef(Brushes.Black, i, PBLineStyleDef.Dot, null));
            }
            Palettes.Add(l4);

            PBLinePalette l5 = new PBLinePalette(Xlator.XI("6a42a361-80f8-463f-b9d6-2d24bd8b22ee", "Svart+tjocklek+markering"));
            for (int i = 1; i <= 7; i += 2)
            {
                // 8 entries per thickness, 32 in all; the eighth entry of each block has no
                // marker.
                l5.Lines.Add(new PBLineStyleDef(Brushes.Black, i, PBLineStyleDef.Solid, new PBMarkerFactory(PBMarkerMetaFactory.DiamondMarkerFactory)));
                l5.Lines.Add(new PBLineStyleDef(Brushes.Black, i, PBLineStyleDef.Solid, new PBMarkerFactory(PBMarkerMetaFactory.DiscMarkerFactory)));
                l5.Lines.Add(new PBLineStyleDef(Brushes.Black, i, PBLineStyleDef.Solid, new PBMarkerFactory(PBMarkerMetaFactory.HollowXMarkerFactory)));
                l5.Lines.Add(new PBLineStyleDef(Brushes.Black, i, PBLineStyleDef.Solid, new PBMarkerFactory(PBMarkerMetaFactory.PlusMarkerFactory)));
                l5.Lines.Add(new PBLineStyleDef(Brushes.Black, i, PBLineStyleDef.Solid, new PBMarkerFactory(PBMarkerMetaFactory.SquareMarkerFactory)));
                l5.Lines.Add(new PBLineStyleDef(Brushes.Black, i, PBLineStyleDef.Solid, new PBMarkerFactory(PBMarkerMetaFactory.XDiscMarkerFactory)));
                l5.Lines.Add(new PBLineStyleDef(Brushes.Black, i, PBLineStyleDef.Solid, new PBMarkerFactory(PBMarkerMetaFactory.XMarkerFactory)));
                l5.Lines.Add(new PBLineStyleDef(Brushes.Black, i, PBLineStyleDef.Solid, null));
            }
            Palettes.Add(l5);
            }
        #endregion

        /// <summary>
        /// A named, ordered list of line styles. ToString returns Name, so a list control bound to
        /// Palettes shows the names.
        /// </summary>
        public class PBLinePalette
        {
            public string Name { get; private set; }

            public List<PBLineStyleDef> Lines { get; private set; }

            /// <summary>
            /// Wraps the index so curves beyond the list length reuse earlier styles, e.g. 25 % 24
            /// = 1 picks the second entry. An empty Lines throws DivideByZeroException, and a
            /// negative i gives a negative remainder and an out-of-range index.
            /// </summary>
            public PBLineStyleDef this[int i]
            { get { return Lines[i % Lines.Count]; } }

            public PBLinePalette(string name)
            {
                Name = name;
                Lines = new List<PBLineStyleDef>();
            }

            public override string ToString()
            {
                return Name;
            }
        }

        public static PBLinePaletteFactory Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PBLinePaletteFactory();
                }
                return instance;
            }

        }
    }

    public class PBLinePlot : PBPlotBase
    {
        private PBRegion extents;

        /// <summary>
        /// Returns null, so this plot supplies no separate bounding rectangle to the base class;
        /// its range comes from Extents.
        /// </summary>
        protected override PBRegion? BoundingRect { get { return null; } }
        public override PBRegion Extents { get { return extents; } }
        public bool ForceThicknessOne { get; set; }
        public bool ForceNoMarker { get; set; }
        public bool ForceMarkerOnly { get; set; }
        public PBMarkerFactory ForcedMarker { get; set; }
        /// <summary>
        /// Null means each palette-styled curve takes the next palette entry. A value pins every
        /// such curve to that one entry, which the palette indexer still wraps.
        /// </summary>
        private int? useOnlyLine;
        public int? UseOnlyLine
        {
            get { return useOnlyLine; }
            set
            {
                if (useOnlyLine == value) return;
                useOnlyLine = value;
                UpdatePlots();
            }
        }

        /// <summary>
        /// Indexes PBLinePaletteFactory.Instance.Palettes; no range check is done here, so an index
        /// outside the list fails on the next redraw that needs a palette entry.
        /// </summary>
        public int LinePaletteIndex
        {
            get { return linePaletteIndex; }
            set
            {
                if (linePaletteIndex == value) return;
                linePaletteIndex = value;
                UpdatePlots();
            }
        }
        /// <summary>
        /// Starts at -1 so the constructor's assignment of 0 is not swallowed by the equality check
        /// in the setter.
        /// </summary>
        private int linePaletteIndex = -1;

        public PBLinePlot() : base()
        {
            MarkerSize = 5;
            // Triggers UpdatePlots while curveViewDef is still unset; this is harmless only
            // because data is null at that point and UpdatePlots returns before reading
            // curveViewDef.
            LinePaletteIndex = 0;
            curveViewDef = new TELVINO.ConTeSt.PlotBaseBO.PBCurvesViewDef(1);
        }

        /// <summary>
        /// Extents are recomputed before the redraw, since both pass every point through XMapping
        /// and YMapping.
        /// </summary>
        protected override void AxisMappingsUpdated()
        {
            UpdateExtents();
            UpdatePlots();
        }

        private TELVINO.ConTeSt.PlotBaseBO.PBCurvesViewDef curveViewDef;

        public TELVINO.ConTeSt.PlotBaseBO.PBCurvesViewDef CurveViewDef
        { get { return curveViewDef; } }

        private TELVINO.ConTeSt.PlotBaseBO.PBCurveDiag data = null;
        public TELVINO.ConTeSt.PlotBaseBO.PBCurveDiag Data
        {
            get { return data; }
            // Sizes the view definition to the curve count before any redraw reads
            // curveViewDef[i]. With a null value Count keeps its old value, and UpdatePlots
            // returns early.
            set
            {
                data = value;
                if (data != null)
                    curveViewDef.Count = data.ListCurves.Count;
                UpdateExtents();
                UpdatePlots();
            }
        }

        /// <summary>
        /// Rebuilds the canvas from scratch: it clears all children and cached marker brushes, then
        /// adds one path per visible curve plus one marker path per drawn point.
        /// </summary>
        public void UpdatePlots()
        {
            PlotCanvas.Children.Clear();
            ClearMarkerBrushes();
            if (data == null) return;
            // Counts only curves drawn with palette styles. Null curves, hidden curves and curves
            // with their own style do not advance it, so for curves [own style, palette, hidden,
            // palette] the palette entries used are 0 and 1.
            int iLine = 0;
            for (int i = 0; i < data.ListCurves.Count; i++)
            {
                var curveI = data.ListCurves[i];
                if (curveI == null) continue;
                if (!curveViewDef[i]) continue;

                // A curve's own StyleDescr takes precedence over the palette for stroke,
                // thickness, dash and marker; the four palette lookups below all resolve to the
                // same entry.
                var curveStyle = curveI.StyleDescr != null ? new PBLineStyleDef(curveI.StyleDescr) : null;
                var seg = new PolyLineSegment();
                var stroke = curveStyle == null ? PBLinePaletteFactory.Instance.Palettes[linePaletteIndex][!useOnlyLine.HasValue ? iLine : useOnlyLine.Value].Stroke : curveStyle.Stroke;
                var thickness = curveStyle == null ? PBLinePaletteFactory.Instance.Palettes[linePaletteIndex][!useOnlyLine.HasValue ? iLine : useOnlyLine.Value].StrokeThickness : curveStyle.StrokeThickness;
                if (ForceThicknessOne)
                {
                    thickness = 1;
                }
                var dashStyle = new DoubleCollection(curveStyle == null ? PBLinePaletteFactory.Instance.Palettes[linePaletteIndex][!useOnlyLine.HasValue ? iLine : useOnlyLine.Value].StrokeDash : curveStyle.StrokeDash);
                if (ForceMarkerOnly)
                {
                    dashStyle = PBLineStyleDef.None;
                }
                var markerFactory = curveStyle == null ? PBLinePaletteFactory.Instance.Palettes[linePaletteIndex][!useOnlyLine.HasValue ? iLine : useOnlyLine.Value].MarkerFactory : curveStyle.MarkerFactory;
                // Applied after the palette or curve-style choice, so a forced marker replaces
                // markers on every curve, including ones whose style had none.
                if (ForcedMarker != null)
                {
                    markerFactory = ForcedMarker;
                }
                // ForceNoMarker is checked last and wins over ForcedMarker. The factory runs once
                // per curve, and that one geometry serves all of the curve's markers.
                var markerGeometry = markerFactory == null || ForceNoMarker ? null : markerFactory();
                var figure = new PathFigure();

                if (curveStyle == null)
                {
                    iLine++;
                }
                bool first = true;
                // Every curve's Curve must be a ConstFuncOfDouble<double>, otherwise the cast
                // throws.
                foreach (var pt in ((TELVINO.ConTeSt.Misc.ConstFuncOfDouble<double>)curveI.Curve).Data)
                {
                    double x = XMapping(pt.X);
                    // Points whose mapped coordinates are NaN or infinite are skipped without
                    // breaking the line, so the polyline joins the valid points on either side of
                    // the gap.
                    if (double.IsNaN(x) || double.IsInfinity(x)) continue;
                    double y = YMapping(pt.Y);
                    if (double.IsNaN(y) || double.IsInfinity(y)) continue;
                    var point = new Point(x, y);
                    // The first valid point starts the figure and every later one extends the
                    // single PolyLineSegment. With no valid points the figure keeps its default
                    // start and an empty segment.
                    if (first)
                    {
                        figure.StartPoint = point;
                    }
                    else
                    {
                        seg.Points.Add(point);
                    }
                    first = false;
                    if (markerGeometry != null)
                    {
                        var markerPath = CreateMarkerPath(point);
                        markerPath.Fill = GetMarkerBrush(markerGeometry,stroke,stroke,thickness);
                        PlotCanvas.Children.Add(markerPath);
                    }
                }
                figure.Segments.Add(seg);

                PathGeometry pg = new PathGeometry();
                pg.Figures.Add(figure);
                var curvePath = CreatePlotPath(pg);
                curvePath.Stroke = stroke;
                curvePath.StrokeThickness = thickness;
                curvePath.StrokeDashArray = dashStyle;
                // Round joins and caps keep thick lines from showing sharp corners or square ends
                // at the vertices.
                curvePath.StrokeLineJoin = PenLineJoin.Round;
                curvePath.StrokeStartLineCap = PenLineCap.Round;
                curvePath.StrokeEndLineCap = PenLineCap.Round;
                PlotCanvas.Children.Add(curvePath);
            }
        }

        /// <summary>
        /// Computes the bounding box of all mapped points and resets CurrentView to it, so any zoom
        /// or pan is lost whenever Data or the axis mappings change.
        /// </summary>
        public void UpdateExtents()
        {
            // With no data the extents become the default PBRegion and the x axis is treated as
            // non-time.
            if (data == null)
            {
                IsXTime = false;
                extents = default(PBRegion);
                CurrentView = extents;
                return;
            }

            XRealTimeOffset = data.RealtimeOffset;
            IsXTime = data.IsXTime;
            double x1 = double.PositiveInfinity;
            double x2 = double.NegativeInfinity;
            double y1 = double.PositiveInfinity;
            double y2 = double.NegativeInfinity;

            // Hidden curves are not skipped here, so toggling a curve's visibility leaves the
            // extents unchanged.
            for (int i = 0; i < data.ListCurves.Count; i++)
            {
                var curveI = data.ListCurves[i];
                if (curveI == null) continue;
                foreach (var pt in ((TELVINO.ConTeSt.Misc.ConstFuncOfDouble<double>)curveI.Curve).Data)
                {
                    double x = XMapping(pt.X);
                    if (double.IsNaN(x) || double.IsInfinity(x)) continue;
                    double y = YMapping(pt.Y);
                    if (double.IsNaN(y) || double.IsInfinity(y)) continue;
                    if (x < x1) x1 = x;
                    if (x > x2) x2 = x;
                    if (y < y1) y1 = y;
                    if (y > y2) y2 = y;
                }
            }
            // Any bound still infinite means no finite point was found; the box then falls back to
            // -1..+1 on that axis.
            if (double.IsInfinity(x1)) x1 = -1;
            if (double.IsInfinity(x2)) x2 = +1;
            if (double.IsInfinity(y1)) y1 = -1;
            if (double.IsInfinity(y2)) y2 = +1;
            // A zero-width range is widened by 0.5 on each side, e.g. all y values equal to 3 give
            // y1 = 2.5 and y2 = 3.5.
            if (x1 == x2)
            {
                x1 -= 0.5;
                x2 += 0.5;
            }
            if (y1 == y2)
            {
                y1 -= 0.5;
                y2 += 0.5;
            }
            extents = new PBRegion(x1, y1, x2, y2);
            CurrentView = extents;
        }
    }
}

/*
 * Supplies marker shapes for line plots as static methods that fit the PBMarkerFactory delegate.
 * Each call builds and returns a new WPF geometry drawn around the origin at roughly unit size.
 * The plot code calls a curve's factory once and places that geometry at each data point. Most
 * shapes fit in the -1..+1 square, but the rotated ones reach √2 from the centre.
 */
using System.Windows;
using System.Windows.Media;

namespace TELVINO.ConTeSt.PlotBaseGUIWPF
{
    public static class PBMarkerMetaFactory
    {
        private static GeometryGroup xMarker = null;
        /// <summary>
        /// Two diagonals from corner to corner of the -1..+1 square.
        /// </summary>
        public static Geometry XMarkerFactory()
        {
            xMarker = new GeometryGroup();
            xMarker.Children.Add(new LineGeometry(new Point(-1, -1), new Point(+1, +1)));
            xMarker.Children.Add(new LineGeometry(new Point(-1, +1), new Point(+1, -1)));
            return xMarker;
        }

        private static GeometryGroup plusMarker = null;
        /// <summary>
        /// Rotating the diagonals by 45° about the origin turns them upright: (1,1) goes to (0,√2)
        /// and (1,-1) to (√2,0), so the arms reach about 1.41, farther than the X marker's.
        /// </summary>
        public static Geometry PlusMarkerFactory()
        {
            plusMarker = new GeometryGroup();

            var line1 = new LineGeometry(new Point(-1, -1), new Point(+1, +1));
            line1.Transform = new RotateTransform(45);
            plusMarker.Children.Add(line1);

            var line2 = new LineGeometry(new Point(-1, 1), new Point(+1, -1));
            line2.Transform = new RotateTransform(45);
            plusMarker.Children.Add(line2);
            return plusMarker;
        }

        private static PathGeometry hollowXMarker = null;
        /// <summary>
        /// A closed outline through the four corners and four points 0.3 from the centre on the
        /// axes; it encloses an X-shaped area that can be filled, unlike the stroked lines of
        /// XMarkerFactory.
        /// </summary>
        public static Geometry HollowXMarkerFactory()
        {
            var list = new System.Collections.Generic.List<Point>();
            list.Add(new Point(0, -0.3));
            list.Add(new Point(+1, -1));
            list.Add(new Point(+0.3, 0));
            list.Add(new Point(+1, +1));
            list.Add(new Point(0, +0.3));
            list.Add(new Point(-1, +1));
            list.Add(new Point(-0.3, 0));
            var figure = new PathFigure(new Point(-1, -1),
                new System.Collections.Generic.List<PathSegment>() { new PolyLineSegment(list, true) }, true);
            hollowXMarker = new PathGeometry();
            hollowXMarker.Figures.Add(figure);
            return hollowXMarker;
        }

        private static GeometryGroup diamondMarker = null;
        public static Geometry DiamondMarkerFactory()
        {
            diamondMarker = new GeometryGroup();
            // The 2×2 square rotated 45° about the origin puts its corners on the axes at distance
            // √2.
            var rectangle = new RectangleGeometry(new Rect(-1, -1, 2, 2));
            rectangle.Transform = new RotateTransform(45);
            diamondMarker.Children.Add(rectangle);
            return diamondMarker;
        }

        private static RectangleGeometry squareMarker = null;
        public static Geometry SquareMarkerFactory()
        {
            squareMarker = new RectangleGeometry(new Rect(-1, -1, 2, 2));
            return squareMarker;
        }

        private static EllipseGeometry discMarker = null;
        public static Geometry DiscMarkerFactory()
        {
            discMarker = new EllipseGeometry(new Rect(-1, -1, 2, 2));
            return discMarker;
        }

        private static GeometryGroup xDiscMarker = null;
        public static Geometry XDiscMarkerFactory()
        {
            xDiscMarker = new GeometryGroup();
            xDiscMarker.Children.Add(new EllipseGeometry(new Rect(-1, -1, 2, 2)));
            xDiscMarker.Children.Add(new LineGeometry(new Point(-1, -1), new Point(+1, +1)));
            xDiscMarker.Children.Add(new LineGeometry(new Point(-1, +1), new Point(+1, -1)));
            return xDiscMarker;
        }

        private static GeometryGroup levelMarker = null;
        /// <summary>
        /// A single diagonal rotated 45° becomes a horizontal line from (-√2,0) to (√2,0).
        /// </summary>
        public static Geometry LevelMarkerFactory()
        {
            levelMarker = new GeometryGroup();
            var line1 = new LineGeometry(new Point(-1, +1), new Point(+1, -1));
            line1.Transform = new RotateTransform(45);
            levelMarker.Children.Add(line1);
            return levelMarker;
        }
    }
}

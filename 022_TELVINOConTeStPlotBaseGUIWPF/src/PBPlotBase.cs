using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace TELVINO.ConTeSt.PlotBaseGUIWPF
{
	/// <summary>
	/// Abstract base class for defining a plot which can be drawn in a PBGraph. Inherited by classes representing a specific plot type such as xyline plots or pie plots.
	/// The PBPlotBase holds the parameters which all inheriting plots have in common; such as marker size.
	/// Every PBPlotBase holds a Canvas (PlotCanvas) onto which the plot lines and markers are drawn. The PlotCanvas is a UIElement and
	/// serves as GraphComponent of this PBGraph.
	/// The PBPlotBase maintains a plot transform which is updated with the field of view. This transform is applied to all plot geometry and marker positions
	/// and thus determines the actual plotting. It simply scales the plots such that the display region fills the entire PlotCanvas.
	/// </summary>
	public abstract class PBPlotBase : PBGraph
	{
		/// <summary>
		/// Shared by every plot path and marker rectangle; it is only ever updated in place.
		/// </summary>
		private MatrixTransform plotTransform = new MatrixTransform();
		private MatrixTransform markerSizeTransform = new MatrixTransform();
		private Dictionary<Brush, Dictionary<double, Pen>> markerPens = new Dictionary<Brush, Dictionary<double, Pen>>();
		private Dictionary<Geometry, Dictionary<Brush, Dictionary<Pen, DrawingBrush>>> markerBrushes = new Dictionary<Geometry, Dictionary<Brush, Dictionary<Pen, DrawingBrush>>>();

		protected override FrameworkElement GraphComponent { get { return PlotCanvas; } }

		private Canvas plotCanvas;
		protected Canvas PlotCanvas { get { if (plotCanvas == null) { plotCanvas = new Canvas(); } return plotCanvas; } }

		private double markerSize;
		public double MarkerSize { get { return markerSize; } set { markerSize = value; UpdateMarkerSizeTransform(); } }

		protected override void UpdateFieldOfView(Size windowSize, PBRegion displayRegion)
		{
			// Maps data to canvas pixels: x scales by width over region width, y is negated so
			// larger data values go up. Example: window 400x200, region X 0..10, Y 0..5 gives
			// scale 40 and -40, offset (0, 200), so point (0,5) lands at (0,0) and (10,0) at
			// (400,200). A zero-sized region divides by zero.
			double scale_x = windowSize.Width / displayRegion.Size.Width;
			double scale_y = -windowSize.Height / displayRegion.Size.Height;
			// The matrix object stays the same and only its Matrix is replaced, so every geometry
			// already holding plotTransform follows the new view without being rebuilt.
			plotTransform.Matrix = new Matrix(scale_x, 0, 0, scale_y, -displayRegion.X1 * scale_x, -displayRegion.Y2 * scale_y);
		}

		private void UpdateMarkerSizeTransform()
		{
			// Uniform scale so marker geometries built in unit size are drawn MarkerSize times
			// larger.
			markerSizeTransform.Matrix = new Matrix(MarkerSize, 0, 0, MarkerSize, 0, 0);
		}

		protected Path CreatePlotPath(Geometry plotGeometry)
		{
			// Assigning the transform overwrites any transform the caller set on this geometry.
			plotGeometry.Transform = plotTransform;
			return new Path()
			{
				Data = plotGeometry,
				StrokeLineJoin = PenLineJoin.Round,
				StrokeStartLineCap = PenLineCap.Round,
				StrokeEndLineCap = PenLineCap.Round
			};
		}

		protected Path CreateMarkerPath(Point position)
		{
			Path path = new Path();
			Point P1 = position;
			Point P2 = position;
			// The square spans MarkerSize on each side in data units and is then scaled by
			// plotTransform, so its pixel size changes with zoom.
			P1.Offset(-MarkerSize, -MarkerSize);
			P2.Offset(MarkerSize, MarkerSize);

			RectangleGeometry r = new RectangleGeometry(new Rect(P1, P2));
			r.Transform = plotTransform;
			path.Data = r;


			return path;
		}

		/// <summary>
		/// Empties the pen and brush dictionaries; GetMarkerPen and GetMarkerBrush build new
		/// objects on every call and never store them there.
		/// </summary>
		protected void ClearMarkerBrushes()
		{
			markerPens.Clear();
			markerBrushes.Clear();
		}

		protected Brush GetMarkerBrush(Geometry markerGeometry, Brush markerFill, Brush markerStroke, double markerStrokeThickness)
		{
			return GetMarkerBrush(
				markerGeometry,
				markerFill,
				GetMarkerPen(markerStroke, markerStrokeThickness));
		}

		private Pen GetMarkerPen(Brush markerStroke, double markerStrokeThickness)
		{
			return new Pen(markerStroke, markerStrokeThickness)
			{
				LineJoin = PenLineJoin.Round,
				StartLineCap = PenLineCap.Round,
				EndLineCap = PenLineCap.Round
			};
		}


		/// <summary>
		/// Returns null when no marker geometry is given, so callers must handle a missing brush.
		/// </summary>
		private Brush GetMarkerBrush(Geometry markerGeometry, Brush markerFill, Pen markerPen)
		{
			if (markerGeometry == null)
				return null;
			// Sets the transform on the caller's geometry, so all brushes sharing that geometry
			// follow later MarkerSize changes.
			markerGeometry.Transform = markerSizeTransform;
			// Stretch.None keeps the marker at its own size instead of filling the painted area.
			return new DrawingBrush( new GeometryDrawing(markerFill, markerPen, markerGeometry))
			{
				Stretch = Stretch.None
			};
		}

		protected Brush GetLabelBrush(string label, Brush textFill, Brush flagFill, Brush flagStroke, double flagStrokeThickness)
		{
			// Spaces pad the label so the highlight flag extends past the text on both sides; the
			// Black brush is unused since only geometry is taken.
			FormattedText text = new FormattedText(string.Format(" {0} ", label), System.Threading.Thread.CurrentThread.CurrentUICulture, FlowDirection.LeftToRight, new Typeface("Verdana"), 12, Brushes.Black);
			Geometry flagGeometry = text.BuildHighlightGeometry(new Point(0, 0));

			Geometry textGeometry = text.BuildGeometry(new Point(0, 0));
			GeometryDrawing textDrawing = new GeometryDrawing(textFill, null, textGeometry);
			GeometryDrawing flagDrawing = new GeometryDrawing(flagFill, GetMarkerPen(flagStroke, flagStrokeThickness), flagGeometry);
			// Flag is added first so the text draws on top of it.
			DrawingBrush brush = new DrawingBrush(new DrawingGroup() { Children = { flagDrawing, textDrawing } });
			brush.Stretch = Stretch.None;

			return brush;
		}

	}
}

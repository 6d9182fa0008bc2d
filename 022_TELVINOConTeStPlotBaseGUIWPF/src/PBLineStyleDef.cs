using System.Windows.Media;

using TELVINO.ConTeSt.PlotBaseBO;

namespace TELVINO.ConTeSt.PlotBaseGUIWPF
{
	/// <summary>
	/// A line style ready for drawing: stroke brush, thickness, dash pattern and marker factory
	/// (null: no marker). The dash patterns are those of PBLineStyleDescr, which holds the same
	/// style in storable form.
	/// </summary>
	public class PBLineStyleDef
	{
		public static readonly DoubleCollection Solid = Dashes(PBLineStyleDescr.StyleSolid);
		public static readonly DoubleCollection Dash = Dashes(PBLineStyleDescr.StyleDash);
		public static readonly DoubleCollection LongDash = Dashes(PBLineStyleDescr.StyleLongDash);
		public static readonly DoubleCollection DashDot = Dashes(PBLineStyleDescr.StyleDashDot);
		public static readonly DoubleCollection LongDashDot = Dashes(PBLineStyleDescr.StyleLongDashDot);
		public static readonly DoubleCollection Dot = Dashes(PBLineStyleDescr.StyleDot);
		public static readonly DoubleCollection None = Dashes(PBLineStyleDescr.StyleNone);

		public Brush Stroke { get; private set; }
		public double StrokeThickness { get; private set; }
		public DoubleCollection StrokeDash { get; private set; }
		public PBMarkerFactory MarkerFactory { get; private set; }

		public PBLineStyleDef(Brush stroke, double strokeThickness, DoubleCollection strokeDash, PBMarkerFactory markerFactory)
		{
			Stroke = stroke;
			StrokeThickness = strokeThickness;
			StrokeDash = strokeDash;
			MarkerFactory = markerFactory;
		}

		/// <summary>
		/// Colour bytes are R, G, B and an optional A (opaque when missing), as
		/// Extensions.GetColorAsByteArray gives them.
		/// </summary>
		public PBLineStyleDef(PBLineStyleDescr descr)
		{
			byte[] c = descr.Color;
			var brush = new SolidColorBrush(Color.FromArgb(c.Length > 3 ? c[3] : (byte)255, c[0], c[1], c[2]));
			brush.Freeze();
			Stroke = brush;
			StrokeThickness = descr.Thickness;
			StrokeDash = new DoubleCollection(descr.Style ?? PBLineStyleDescr.StyleSolid);
			MarkerFactory = GetMarkerFactory(descr.Marker);
		}

		private static PBMarkerFactory GetMarkerFactory(PBLineStyleDescr.MarkerType marker)
		{
			switch (marker)
			{
				case PBLineStyleDescr.MarkerType.Diamond: return PBMarkerMetaFactory.DiamondMarkerFactory;
				case PBLineStyleDescr.MarkerType.Disc: return PBMarkerMetaFactory.DiscMarkerFactory;
				case PBLineStyleDescr.MarkerType.HollowX: return PBMarkerMetaFactory.HollowXMarkerFactory;
				case PBLineStyleDescr.MarkerType.Plus: return PBMarkerMetaFactory.PlusMarkerFactory;
				case PBLineStyleDescr.MarkerType.Square: return PBMarkerMetaFactory.SquareMarkerFactory;
				case PBLineStyleDescr.MarkerType.XDisc: return PBMarkerMetaFactory.XDiscMarkerFactory;
				case PBLineStyleDescr.MarkerType.X: return PBMarkerMetaFactory.XMarkerFactory;
				default: return null;
			}
		}

		/// <summary>
		/// The shared patterns are frozen, so every plot may use them on any thread.
		/// </summary>
		private static DoubleCollection Dashes(double[] pattern)
		{
			var d = new DoubleCollection(pattern);
			d.Freeze();
			return d;
		}
	}
}

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace TELVINO.ConTeSt.PlotBaseGUIWPF
{
	/// <summary>
	/// Delegate type for function updating the mouse position in the diagram area
	/// </summary>
	public delegate void NotifyGetDiagPosDel(Point? pos);
	/// <summary>
	/// used to determine which axes of a graph need to be drawn
	/// </summary>
	[Flags]
	public enum PBAxesPosition
	{
		None = 0,
		Left = 1,
		Right = 2,
		Top = 4,
		Bottom = 8,
		BottomLeft = Bottom | Left,
		TopLeft = Top | Left,
		All = Left | Right | Top | Bottom
	}

	/// <summary>
	/// used to determine where grid lines shall be placed
	/// </summary>
	public enum PBGridVisibility
	{
		/// <summary>
		/// grid invisible
		/// </summary>
		Off,
		/// <summary>
		/// grid in front of any graphics
		/// </summary>
		InFront,
		/// <summary>
		/// grid behind any graphics
		/// </summary>
		Behind
	}

	public enum PBLabelPosition
	{
		Before,
		Centered,
		After
	}
	/// <summary>
	/// Creates a new marker geometry on each call; GetMarkerBrush assigns a transform to the
	/// geometry it receives.
	/// </summary>
	public delegate Geometry PBMarkerFactory();

	/// <summary>
	/// Base of a graph drawn in a diagram area. It shows its GraphComponent, holds the axis
	/// mappings from data to drawing coordinates and the current view (in mapped coordinates), and
	/// lets the graph update its field of view whenever the view or the component size changes.
	/// </summary>
	public abstract class PBGraph : UserControl
	{
		/// <summary>
		/// The element that the graph draws on; it fills the control.
		/// </summary>
		protected abstract FrameworkElement GraphComponent { get; }

		/// <summary>
		/// The region in which the current view is kept; null keeps it inside Extents.
		/// </summary>
		protected virtual PBRegion? BoundingRect { get { return null; } }

		/// <summary>
		/// The region, in mapped coordinates, that holds all of the graph's data.
		/// </summary>
		public abstract PBRegion Extents { get; }

		private Func<double, double> xMapping = x => x;
		public Func<double, double> XMapping
		{
			get { return xMapping; }
			set { xMapping = value; AxisMappingsUpdated(); }
		}

		private Func<double, double> yMapping = y => y;
		public Func<double, double> YMapping
		{
			get { return yMapping; }
			set { yMapping = value; AxisMappingsUpdated(); }
		}

		/// <summary>
		/// X holds times in hours; with real time they count from XRealTimeOffset.
		/// </summary>
		public bool IsXTime { get; set; }

		public DateTime XRealTimeOffset { get; set; }

		private PBRegion currentView;
		/// <summary>
		/// The shown region in mapped coordinates; a region reaching outside the bounds is shrunk
		/// and moved inside them.
		/// </summary>
		public PBRegion CurrentView
		{
			get { return currentView; }
			set
			{
				PBRegion bounds = BoundingRect ?? Extents;
				currentView = value.IsInside(bounds) ? value : value.PushInside(bounds);
				UpdateFieldOfView(GraphComponent.RenderSize, currentView);
				CurrentViewChanged?.Invoke(this, new PBCurrentViewChangedEventArgs(currentView));
			}
		}

		public event EventHandler<PBCurrentViewChangedEventArgs> CurrentViewChanged;

		protected PBGraph()
		{
			ClipToBounds = true;
			Content = GraphComponent;
			GraphComponent.SizeChanged += (s, e) => UpdateFieldOfView(e.NewSize, currentView);
		}

		/// <summary>
		/// Called after XMapping or YMapping has changed.
		/// </summary>
		protected virtual void AxisMappingsUpdated()
		{
		}

		/// <summary>
		/// Fits the drawing so that displayRegion fills windowSize.
		/// </summary>
		protected abstract void UpdateFieldOfView(Size windowSize, PBRegion displayRegion);
	}
}

using System;
using System.Windows;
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

}

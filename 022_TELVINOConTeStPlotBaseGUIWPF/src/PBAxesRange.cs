namespace TELVINO.ConTeSt.PlotBaseGUIWPF
{
	/// <summary>
	/// The value range shown along one axis, from min to max.
	/// </summary>
	public struct PBAxesRange
	{
		public readonly double min;
		public readonly double max;

		public PBAxesRange(double min, double max)
		{
			this.min = min;
			this.max = max;
		}

		public double Span { get { return max - min; } }
	}
}

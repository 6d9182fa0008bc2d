/*
 * Turns a WPF color, or a solid brush's color, into a four-byte array.
 */
using System.Windows.Media;

namespace TELVINO.ConTeSt.PlotBaseGUIWPF
{
	public static class Extensions 
	{
		public static byte[] GetColorAsByteArray(this Color c)
		{
			// Bytes come in red, green, blue, alpha order, with alpha last.
			return new byte[] { c.R, c.G, c.B, c.A };
		}

		public static byte[] GetColorAsByteArray(this SolidColorBrush scb)
		{
			return scb.Color.GetColorAsByteArray();
		}
	}
}

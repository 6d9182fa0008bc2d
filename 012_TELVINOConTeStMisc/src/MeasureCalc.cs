/*
 * Converts lengths between centimetres, inches and pixels, using 0.3937 inches per centimetre and
 * a dpi supplied by the caller. Cm2Inch96 returns the pixel count at 96 dpi as a double.
 */
namespace TELVINO.ConTeSt.Misc
{
    public static class MeasureCalc
    {
        public static double Cm2Inch96(double /*Distance in*/cm)
        {
            return cm * 0.3937 * 96;
        }
        public static double Cm2Inch(double cm)
        {
            return cm * 0.3937;
        }
        public static double Inch2Cm(double inch)
        {
            return inch / 0.3937;
        }
        public static int Inch2Pix(double /*Size in*/inch, double /*Fixed*/dpi)
        {
            return (int)(inch * dpi);
        }
        public static double Pix2Inch(int pix, double /*Fixed*/dpi)
        {
            return pix / dpi;
        }
        /// <summary>
        /// The int conversions truncate toward zero: Cm2Pix(1, 96) is 0.3937 * 96 = 37.7952,
        /// returned as 37.
        /// </summary>
        public static int Cm2Pix(double cm, double /*Fixed*/dpi)
        {
            return (int)(Cm2Inch(cm) * dpi);
        }
        public static double Pix2Cm(int pix, double /*Fixed*/dpi)
        {
            return Inch2Cm(pix / dpi);
        }
    }
}

namespace TELVINO.ConTeSt.GeneralComputation
{
    /// <summary>
    /// A point on a triangle given by three area coordinates, which sum to 1 for every point
    /// defined in GaussInt2DDef, with its integration weight.
    /// </summary>
    public class GaussPoint2D
    {
        // 3 Area coordinates for a triangle

        public double[] LoCo { get; private set; }

        // Weight of this gauss point

        public double Weight { get; private set; }

        public GaussPoint2D(double lc1, double lc2, double lc3, double w)
        {
            this.LoCo = new double[3];
            this.LoCo[0] = lc1;
            this.LoCo[1] = lc2;
            this.LoCo[2] = lc3;
            this.Weight = w;
        }

        // Calculate the value of the integrand in the gauss point as an interpolated value

        public double Value(double[] vertices)
        {
            return LoCo[0] * vertices[0] + LoCo[1] * vertices[1] + LoCo[2] * vertices[2];
        }

        // Calculate the value of the weighted integrand for the gauss point

        public double WeightedValue(double[] vertices)
        {
            // The linear interpolation of Value scaled by Weight; summing this over all points of
            // a rule gives the integral divided by the triangle area.
            return Weight * (LoCo[0] * vertices[0] + LoCo[1] * vertices[1] + LoCo[2] * vertices[2]);
        }
    }
}

/*
 * Describes how a curve line is drawn: a color byte array, a thickness, a style array and a marker
 * type. The static arrays are preset styles that a caller can assign to Style. The default
 * constructor gives three zero color bytes, thickness 1, StyleSolid and no marker.
 */
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.PlotBaseBO
{
    [CanonicalTargetAttribute("E92DF6CE-E853-49FD-BB9A-FCB279E829B6", Scope.Absolute)]
    public class PBLineStyleDescr
    {
        [CanonicalTargetAttribute("18620723-4E88-433A-BA0C-C3F2018A26E0", Scope.Absolute)]
        public enum MarkerType{None, Diamond, Disc, HollowX, Plus, Square, XDisc, X};

        /// <summary>
        /// readonly fixes only the array references, not their elements.
        /// </summary>
        public static readonly double[] StyleSolid = new double[] { };
        public static readonly double[] StyleDash = new double[] { 3, 3 };
        public static readonly double[] StyleLongDash = new double[] { 6, 3 };
        public static readonly double[] StyleDashDot = new double[] { 3, 2, 1, 2 };
        public static readonly double[] StyleLongDashDot = new double[] { 6, 2, 1, 2 };
        public static readonly double[] StyleDot = new double[] { 1, 1 };
        public static readonly double[] StyleNone = new double[] { 0, 10 };

        public byte[] Color
        { get; set; }

        public double Thickness
        { get; set; }

        public double[] Style
        { get; set; }

        public MarkerType Marker
        { get; set; }

        public PBLineStyleDescr()
        {
            this.Color = new byte[] { 0, 0, 0 };
            this.Thickness = 1;
            // This assigns the shared StyleSolid array by reference, so every default style uses
            // the same instance.
            this.Style = StyleSolid;
            this.Marker = MarkerType.None;
        }

        public PBLineStyleDescr(byte[] color, double thickness, double[] style, MarkerType marker)
        {
            // Color and style arrays are stored by reference, so later changes to the caller's
            // arrays show up here.
            this.Color = color;
            this.Thickness = thickness;
            this.Style = style;
            this.Marker = marker;
        }

        /// <summary>
        /// Uses the solid style and no marker.
        /// </summary>
        public PBLineStyleDescr(byte[] color, double thickness) : this(color, thickness, StyleSolid, MarkerType.None) { }

        /// <summary>
        /// Assigns nothing, so Color and Style stay null, Thickness stays 0 and Marker stays None.
        /// </summary>
        protected PBLineStyleDescr(CanonicalTargetAttribute ct)
        {
        }
    }
}

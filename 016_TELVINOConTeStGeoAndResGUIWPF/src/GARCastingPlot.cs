/*
 * Lets a WPF shape be highlighted and later returned to its previous look. GARCastingPlotStyle
 * records a shape's fill, stroke, stroke thickness and dash array, and can write them onto any
 * shape. Highlight.Create records the shape's current style and then applies the highlight style.
 * Undo writes the recorded style back, so it should be given the same shape that Create was given.
 */
using Brush = System.Windows.Media.Brush;
using Shape = System.Windows.Shapes.Shape;
using System.Windows.Media;


namespace TELVINO.ConTeSt.GeoAndResGUIWPF
{
    internal class GARCastingPlotStyle
    {
        internal readonly Brush fill;
        internal readonly Brush stroke;
        internal readonly double strokeThickness;
        internal readonly DoubleCollection strokeDashArray;

        internal static GARCastingPlotStyle FromShape(Shape shape)
        {
            // The snapshot holds references to the shape's own brush and dash collection objects.
            return new GARCastingPlotStyle(shape.Fill,shape.Stroke, shape.StrokeThickness, shape.StrokeDashArray);
        }

        internal void ApplyToShape(Shape shape)
        {
            shape.Fill = fill;
            shape.Stroke = stroke;
            shape.StrokeThickness = strokeThickness;
            shape.StrokeDashArray = strokeDashArray;
        }

        internal GARCastingPlotStyle(Brush fill, Brush stroke,double strokeThickness, DoubleCollection strokeDashArray)
        {
            this.fill = fill;
            this.stroke = stroke;
            this.strokeThickness = strokeThickness;
            this.strokeDashArray = strokeDashArray;
        }
    }

    internal class Highlight
    {
        internal readonly GARCastingPlotStyle highlightStyle;
        internal readonly GARCastingPlotStyle originalStyle;

        internal static Highlight Create(Shape shape, GARCastingPlotStyle style)
        {
            // The original style has to be recorded before the highlight is applied. Done the
            // other way round, Undo would reapply the highlight look instead of the shape's
            // previous one.
            Highlight result = new Highlight(style, GARCastingPlotStyle.FromShape(shape));
            style.ApplyToShape(shape);
            return result;
        }

        internal void Undo(Shape shape)
        {
            originalStyle.ApplyToShape(shape);
        }

        internal Highlight(GARCastingPlotStyle highlightStyle, GARCastingPlotStyle originalStyle)
        {
            this.highlightStyle = highlightStyle;
            this.originalStyle = originalStyle;
        }
    }
}

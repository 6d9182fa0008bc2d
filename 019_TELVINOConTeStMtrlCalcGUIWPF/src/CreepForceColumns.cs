/*
 * Defines the three grid column types for a creep-force table, all bound to a CreepForceRowProxy
 * item: a time point column, one force column per value index, and an average column. Each
 * constructor hands its Row.-prefixed binding paths to its base column. For the time and value
 * columns, the base also adds a strikethrough trigger. Each constructor then appends three
 * DataTriggers to the inherited ElementStyle. These triggers read the proxy's own IsTimeZeroLoad,
 * IsTimeFullLoad and IsPartOfForceAve flags and set a background colour and tooltip, so every
 * column highlights a row the same way.
 */
using System.Windows.Data;
using System.Windows.Controls;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.MiscGUIWPF;
using System.Windows;
using System.Windows.Media;

namespace TELVINO.ConTeSt.MtrlCalcGUIWPF
{
    internal class CreepForceColTimePoint : BaseColTimePoint
    {
        /// <summary>
        /// The paths start with Row. because the grid item is the proxy, not the value row. The
        /// text comes from Row.TimeStringSecondFraction, and the base strikes it through when
        /// Row.UsedTime is false.
        /// </summary>
        public CreepForceColTimePoint()
            : base("Row.TimeStringSecondFraction", "Row.UsedTime")
        {
            // Likewise: special triggers for coloring the background
            DataTrigger trigger = new DataTrigger();
            // A path without the Row. prefix resolves on the proxy itself, and the trigger matches
            // only when the flag is exactly true.
            trigger.Binding = new System.Windows.Data.Binding("IsTimeZeroLoad");
            trigger.Value = true;
            trigger.Setters.Add(new Setter(TextBlock.BackgroundProperty, Brushes.LightBlue));
            trigger.Setters.Add(new Setter(TextBlock.ToolTipProperty,
                    new ToolTip() { Content = Xlator.XI("56a39d1b-16b1-44f4-a9d3-4caa6b76263c", "Nollast") }));
            // The trigger goes into the Style the base constructor assigned to ElementStyle. It
            // sets background and tooltip, not text decorations, so the base's strikethrough keeps
            // working alongside it.
            ElementStyle.Triggers.Add(trigger);

            trigger = new DataTrigger();
            trigger.Binding = new System.Windows.Data.Binding("IsTimeFullLoad");
            trigger.Value = true;
            trigger.Setters.Add(new Setter(TextBlock.BackgroundProperty, Brushes.LightGreen));
            trigger.Setters.Add(new Setter(TextBlock.ToolTipProperty,
                    new ToolTip() { Content = Xlator.XI("b0264305-801e-45aa-9ffe-ad9a5a40b379", "Full last") }));
            ElementStyle.Triggers.Add(trigger);

            // When several triggers that set the same property match at once, WPF applies the one
            // added last. A zero-load or full-load row that also lies in the averaging window
            // therefore shows salmon and the averaging tooltip.
            trigger = new DataTrigger();
            trigger.Binding = new System.Windows.Data.Binding("IsPartOfForceAve");
            trigger.Value = true;
            trigger.Setters.Add(new Setter(TextBlock.BackgroundProperty, Brushes.LightSalmon));
            trigger.Setters.Add(new Setter(TextBlock.ToolTipProperty,
                    new ToolTip() { Content = Xlator.XI("29be215b-c136-4bf3-929c-3ca0ee8f69f2", "Ingår i kraftmedelvärde") }));
            ElementStyle.Triggers.Add(trigger);
        }
    }


    internal class CreepForceColValue : BaseColValue
    {
        /// <summary>
        /// This constructor adds no header, binding or triggers.
        /// </summary>
        public CreepForceColValue()
        {
        }

        /// <summary>
        /// pi is the zero-based index into the row's value arrays. For pi = 2 the text binds to
        /// Row.RawValues[2], the strikethrough follows Row.UsedValues[2], and the header number is
        /// pi + 1 = 3.
        /// </summary>
        public CreepForceColValue(int pi)
            : base(pi, Xlator.XI("dba0a777-de2e-4974-b07a-623bf1239a76", "Kraft{0} (kN)"), new MyForcekNConverter(),
                "Row.RawValues[{0}]", "Row.UsedValues[{0}]")
        {
            // Special triggers for coloring the background and showing tooltip
            DataTrigger trigger = new DataTrigger();
            trigger.Binding = new System.Windows.Data.Binding("IsTimeZeroLoad");
            trigger.Value = true;
            trigger.Setters.Add(new Setter(TextBlock.BackgroundProperty, Brushes.LightBlue));
            trigger.Setters.Add(new Setter(TextBlock.ToolTipProperty,
                    new ToolTip() { Content = Xlator.XI("901308e8-1b1a-4f55-a3f8-b6fe3ad10617", "Nollast") }));
            ElementStyle.Triggers.Add(trigger);

            trigger = new DataTrigger();
            trigger.Binding = new System.Windows.Data.Binding("IsTimeFullLoad");
            trigger.Value = true;
            trigger.Setters.Add(new Setter(TextBlock.BackgroundProperty, Brushes.LightGreen));
            trigger.Setters.Add(new Setter(TextBlock.ToolTipProperty,
                    new ToolTip() { Content = Xlator.XI("b5be94fe-c1bc-4eda-8447-6ad2dbffa075", "Full last") }));
            ElementStyle.Triggers.Add(trigger);

            trigger = new DataTrigger();
            trigger.Binding = new System.Windows.Data.Binding("IsPartOfForceAve");
            trigger.Value = true;
            trigger.Setters.Add(new Setter(TextBlock.BackgroundProperty, Brushes.LightSalmon));
            trigger.Setters.Add(new Setter(TextBlock.ToolTipProperty,
                    new ToolTip() { Content = Xlator.XI("1ac8f6ce-54e6-48e1-9446-d8b6ce5ca467", "Ingår i kraftmedelvärde") }));
            ElementStyle.Triggers.Add(trigger);
        }
    }


    internal class CreepForceColAve : BaseColAveValue
    {
        /// <summary>
        /// Shows Row.ResultValue through the force converter, with Row.Valid as the second path.
        /// ElementStyle must already hold a Style when this body runs, or the first Triggers.Add
        /// throws.
        /// </summary>
        public CreepForceColAve()
            : base(Xlator.XI("4dc96341-27e2-40e6-b72c-be5fea8227fc", "Medel (kN)"), new MyForcekNConverter(), 
            "Row.ResultValue", "Row.Valid")
        {
            // Special triggers for coloring the background and showing tooltip
            DataTrigger trigger = new DataTrigger();
            trigger.Binding = new System.Windows.Data.Binding("IsTimeZeroLoad");
            trigger.Value = true;
            trigger.Setters.Add(new Setter(TextBlock.BackgroundProperty, Brushes.LightBlue));
            trigger.Setters.Add(new Setter(TextBlock.ToolTipProperty,
                    new ToolTip() { Content = Xlator.XI("a871df75-ea6d-491f-b595-de30b999f65c", "Nollast") }));
            ElementStyle.Triggers.Add(trigger);

            trigger = new DataTrigger();
            trigger.Binding = new System.Windows.Data.Binding("IsTimeFullLoad");
            trigger.Value = true;
            trigger.Setters.Add(new Setter(TextBlock.BackgroundProperty, Brushes.LightGreen));
            trigger.Setters.Add(new Setter(TextBlock.ToolTipProperty,
                    new ToolTip() { Content = Xlator.XI("e683a6be-ed05-402a-8fdf-a3d2a19f4d5b", "Full last") }));
            ElementStyle.Triggers.Add(trigger);

            trigger = new DataTrigger();
            trigger.Binding = new System.Windows.Data.Binding("IsPartOfForceAve");
            trigger.Value = true;
            trigger.Setters.Add(new Setter(TextBlock.BackgroundProperty, Brushes.LightSalmon));
            trigger.Setters.Add(new Setter(TextBlock.ToolTipProperty,
                    new ToolTip() { Content = Xlator.XI("7e66bdad-07a3-4977-9e67-56bfbef6bd38", "Ingår i kraftmedelvärde") }));
            ElementStyle.Triggers.Add(trigger);
        }
    }
}

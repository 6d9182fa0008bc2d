/*
 * Supplies the shared DataGridTextColumn setup that the table-specific columns build on:
 * read-only, auto-width, non-sortable and non-reorderable columns with centred, padded text.
 * BaseColTimePoint and BaseColValue bind their text to a path the caller gives and strike the cell
 * through when a paired boolean path is false. BaseColAjdTime shows ResultTime through a time
 * converter and hides it when Valid is false. Each constructor builds a new Style and assigns it
 * to ElementStyle, which subclasses may then extend with more triggers.
 */
using System;
using System.Windows.Data;
using System.Windows.Controls;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.MiscGUIWPF;
using System.Windows;
using System.Windows.Media;

namespace TELVINO.ConTeSt.MtrlCalcGUIWPF
{
    internal class BaseColTimePoint : DataGridTextColumn
    {
        /// <summary>
        /// The default paths suit grids whose items are the value rows themselves. Subclasses pass
        /// prefixed paths when the item wraps a row.
        /// </summary>
        public BaseColTimePoint(string bindingstring = "TimeString", string usedstring = "UsedTime")
        {
            Width = DataGridLength.Auto;
            IsReadOnly = true;
            CanUserReorder = false;
            CanUserSort = false;
            Header = Xlator.XI("b693dd38-5c70-4806-be8b-3dfca04a021d", "Tidpunkt");

            Binding = new System.Windows.Data.Binding(bindingstring);

            // A single strikethrough decoration with a null pen, a zero offset and
            // font-recommended units.
            TextDecorationCollection strikethrough = new TextDecorationCollection();
            strikethrough.Add(new TextDecoration(TextDecorationLocation.Strikethrough, null, 0.0,
                TextDecorationUnit.FontRecommended, TextDecorationUnit.FontRecommended));

            DataTrigger trigger = new DataTrigger();
            trigger.Binding = new System.Windows.Data.Binding(usedstring);
            // Only a value equal to false strikes the text through; true, null or an unresolved
            // path leaves it plain.
            trigger.Value = false;
            trigger.Setters.Add(new Setter(TextBlock.TextDecorationsProperty, strikethrough));

            Style st = new Style();
            st.Setters.Add(new Setter(TextBlock.PaddingProperty, new Thickness(4.0, 2.0, 4.0, 2.0)));
            st.Setters.Add(new Setter(TextBlock.TextAlignmentProperty, TextAlignment.Center));
            st.Triggers.Add(trigger);
            // This replaces any earlier ElementStyle. Because base constructors run first, a
            // subclass constructor body can safely add its own triggers to this Style.
            ElementStyle = st;
        }
    }



    // Generic class for numeric values
    internal class BaseColValue : DataGridTextColumn
    {
        public int ValueIndex { get; private set; }

        // Initial default values needed.
        public BaseColValue()
        {
            // Gives a column with no header, binding or style, and ValueIndex 0.
            ValueIndex = 0;
            Width = DataGridLength.Auto;
            IsReadOnly = true;
            CanUserReorder = false;
            CanUserSort = false;
        }

        // Class for numeric values.
        public BaseColValue(int pi, string headerstring, IValueConverter valueconverter, string valuebindstring = "RawValues[{0}]",
            string usedbindstring = "UsedValues[{0}]")
        {
            ValueIndex = pi;
            Width = DataGridLength.Auto;
            IsReadOnly = true;
            CanUserReorder = false;
            CanUserSort = false;

            // The header shows a one-based number: ValueIndex 0 with "Prov{0}" gives "Prov1".
            Header = string.Format(headerstring, ValueIndex + 1);

            // The same zero-based index fills both paths, so the value and its used flag always
            // come from the same array slot.
            Binding = new System.Windows.Data.Binding(string.Format(valuebindstring, ValueIndex));
            ((System.Windows.Data.Binding)Binding).Converter = valueconverter;

            TextDecorationCollection strikethrough = new TextDecorationCollection();
            strikethrough.Add(new TextDecoration(TextDecorationLocation.Strikethrough, null, 0.0,
                TextDecorationUnit.FontRecommended, TextDecorationUnit.FontRecommended));

            DataTrigger trigger = new DataTrigger();
            trigger.Binding = new System.Windows.Data.Binding(string.Format(usedbindstring, ValueIndex));
            trigger.Value = false;
            trigger.Setters.Add(new Setter(TextBlock.TextDecorationsProperty, strikethrough));

            Style st = new Style();
            st.Setters.Add(new Setter(TextBlock.PaddingProperty, new Thickness(4.0, 2.0, 4.0, 2.0)));
            st.Setters.Add(new Setter(TextBlock.TextAlignmentProperty, TextAlignment.Center));
            st.Triggers.Add(trigger);
            ElementStyle = st;
        }
    }



    internal class BaseColAjdTime : DataGridTextColumn
    {
        public BaseColAjdTime()
        {
            Width = DataGridLength.Auto;
            IsReadOnly = true;
            CanUserReorder = false;
            CanUserSort = false;
            FontStyle = FontStyles.Italic;
            Header = Xlator.XI("7e305945-94a6-4776-8ed4-87b0b0645fe4", "Justerad tid (h)");

            Binding = new System.Windows.Data.Binding("ResultTime");
            ((System.Windows.Data.Binding)Binding).Converter = new MyTimeRelConverter();

            DataTrigger trigger = new DataTrigger();
            trigger.Binding = new System.Windows.Data.Binding("Valid");
            trigger.Value = false;
            // An invalid row keeps its cell, but the text is drawn with a transparent foreground,
            // so it is invisible instead of collapsed.
            trigger.Setters.Add(new Setter(TextBlock.ForegroundProperty, Brushes.Transparent));

            Style st = new Style();
            st.Setters.Add(new Setter(TextBlock.PaddingProperty, new Thickness(4.0, 2.0, 4.0, 2.0)));
            st.Setters.Add(new Setter(TextBlock.TextAlignmentProperty, TextAlignment.Center));
            st.Triggers.Add(trigger);
            ElementStyle = st;
        }
    }
}

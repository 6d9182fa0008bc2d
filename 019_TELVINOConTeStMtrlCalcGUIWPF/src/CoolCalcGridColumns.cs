/*
 * Defines the read-only columns of the cooling calculation grid as DataGridTextColumn subclasses
 * that configure themselves entirely in their constructors. Each column sets auto width, disables
 * editing, reordering and sorting, gets its header from XI, binds to a property of the row item
 * and attaches an element style with padding and centred text. The measured-value columns bind one
 * indexed element of RawConcrete or RawAir and strike the text through when the matching Used
 * entry is false. The italic result columns hide their text when the row's Valid flag is false.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using System.Windows.Media;
using TELVINO.ConTeSt.MiscGUIWPF;

using static TELVINO.ConTeSt.MiscNoSer.Xlator;

namespace TELVINO.ConTeSt.MtrlCalcGUIWPF
{
  /// <summary>
  /// Time column: shows the row's TimeString and strikes it through when UsedTime is false.
  /// </summary>
  class CoolColTimePoint : DataGridTextColumn
  {
    public CoolColTimePoint() : base()
    {
      Width = DataGridLength.Auto;
      IsReadOnly = true;
      CanUserReorder = false;
      CanUserSort = false;
      // The header key passed to XI here is the same one HardColTimePoint uses.
      Header = XI("587b3c44-0bea-4a5c-b460-274fa243e213", "Tidpunkt");
      Binding = new Binding("TimeString");

      // For strike through if value not used in calculation
      TextDecorationCollection textDecorationStrikethrough = new TextDecorationCollection();
      textDecorationStrikethrough.Add(new TextDecoration { Location = TextDecorationLocation.Strikethrough });
      // The trigger matches only when UsedTime equals false, so true, null or a missing property
      // all leave the text without decoration.
      DataTrigger dataTriggerNotUsedStrikethrough = new DataTrigger();
      dataTriggerNotUsedStrikethrough.Binding = new Binding("UsedTime");
      dataTriggerNotUsedStrikethrough.Value = false;
      dataTriggerNotUsedStrikethrough.Setters.Add(new Setter(TextBlock.TextDecorationsProperty, textDecorationStrikethrough));

      // The style has no TargetType. TextBox.TextAlignmentProperty is the dependency property that
      // TextBlock registers, so it still applies to the TextBlock that displays the cell.
      Style elementStyle = new Style();
      elementStyle.Setters.Add(new Setter(TextBlock.PaddingProperty, new Thickness(4, 2, 4, 2)));
      elementStyle.Setters.Add(new Setter(TextBox.TextAlignmentProperty, TextAlignment.Center));
      elementStyle.Triggers.Add(dataTriggerNotUsedStrikethrough);

      // ElementStyle styles the TextBlock shown outside edit mode. Because the column is
      // read-only, that is the only element the style reaches.
      ElementStyle = elementStyle;
    }
  }

  /// <summary>
  /// One column per concrete sensor, chosen by ValueIndex.
  /// </summary>
  class CoolColConTempValue : DataGridTextColumn
  {
    /// <summary>
    /// Zero-based position into both RawConcrete and UsedConcrete. The private setter fixes it
    /// after construction because the paths below are built from it once.
    /// </summary>
    public int ValueIndex { get; private set; }
    /// <summary>
    /// Sets only the layout and behaviour flags. No header, binding or style is attached, so the
    /// column shows no data.
    /// </summary>
    public CoolColConTempValue() : base()
    {
      ValueIndex = 0;
      Width = DataGridLength.Auto;
      IsReadOnly = true;
      CanUserReorder = false;
      CanUserSort = false;
    }
    /// <summary>
    /// pi is the zero-based sensor index that is baked into the header and both binding paths.
    /// </summary>
    public CoolColConTempValue( int pi) : base()
    {
      ValueIndex = pi;
      Width = DataGridLength.Auto;
      IsReadOnly = true;
      CanUserReorder = false;
      CanUserSort = false;
      // The header counts from one, so pi = 0 gives "Betong1 T(°C)".
      Header = string.Format(XI("82f8a647-1a34-4f6d-a553-66575c4641d8", "Betong{0} T(°C)"), ValueIndex + 1);
      // For pi = 2 the path becomes "RawConcrete[2]", an indexer lookup on the row item, and
      // MyTConverter converts the value before display.
      Binding = new Binding(string.Format("RawConcrete[{0}]", ValueIndex)) { Converter = new MyTConverter() };

      // For strike through if value not used in calculation
      TextDecorationCollection textDecorationStrikethrough = new TextDecorationCollection();
      textDecorationStrikethrough.Add(new TextDecoration { 
        Location = TextDecorationLocation.Strikethrough 
      });
      DataTrigger dataTriggerNotUsedStrikethrough = new DataTrigger();
      // The trigger binds the same index in UsedConcrete, so the strikethrough follows the exact
      // value shown in this column.
      dataTriggerNotUsedStrikethrough.Binding = new Binding(string.Format("UsedConcrete[{0}]", ValueIndex));
      dataTriggerNotUsedStrikethrough.Value = false;
      dataTriggerNotUsedStrikethrough.Setters.Add(new Setter(TextBlock.TextDecorationsProperty, textDecorationStrikethrough));

      Style elementStyle = new Style();
      elementStyle.Setters.Add(new Setter(TextBlock.PaddingProperty, new Thickness(4, 2, 4, 2)));
      elementStyle.Setters.Add(new Setter(TextBox.TextAlignmentProperty, TextAlignment.Center));
      elementStyle.Triggers.Add(dataTriggerNotUsedStrikethrough);

      ElementStyle = elementStyle;
    }
  }

  /// <summary>
  /// Air-sensor counterpart of CoolColConTempValue, reading RawAir and UsedAir at ValueIndex.
  /// </summary>
  class CoolColAirTempValue : DataGridTextColumn
  {
    public int ValueIndex { get; private set; }
    /// <summary>
    /// Leaves Header, Binding and ElementStyle unset and fixes ValueIndex at 0.
    /// </summary>
    public CoolColAirTempValue() : base()
    {
      ValueIndex = 0;
      Width = DataGridLength.Auto;
      IsReadOnly = true;
      CanUserReorder = false;
      CanUserSort = false;
    }
    public CoolColAirTempValue( int pi) : base()
    {
      ValueIndex = pi;
      Width = DataGridLength.Auto;
      IsReadOnly = true;
      CanUserReorder = false;
      CanUserSort = false;
      // For pi = 1 the header reads "Luft2 T(°C)".
      Header = string.Format(XI("a1e5c8db-cf57-4ab2-ae78-cd69f1645f30", "Luft{0} T(°C)"), ValueIndex + 1);
      Binding = new Binding(string.Format("RawAir[{0}]", ValueIndex)) { Converter = new MyTConverter() };

      // For strike through if value not used in calculation
      TextDecorationCollection textDecorationStrikethrough = new TextDecorationCollection();
      textDecorationStrikethrough.Add(new TextDecoration { Location = TextDecorationLocation.Strikethrough });
      DataTrigger dataTriggerNotUsedStrikethrough = new DataTrigger();
      // Pairs the strikethrough with UsedAir at the same index as the displayed RawAir value.
      dataTriggerNotUsedStrikethrough.Binding = new Binding(string.Format("UsedAir[{0}]", ValueIndex));
      dataTriggerNotUsedStrikethrough.Value = false;
      dataTriggerNotUsedStrikethrough.Setters.Add(new Setter(TextBlock.TextDecorationsProperty, textDecorationStrikethrough));

      Style elementStyle = new Style();
      elementStyle.Setters.Add(new Setter(TextBlock.PaddingProperty, new Thickness(4, 2, 4, 2)));
      elementStyle.Setters.Add(new Setter(TextBox.TextAlignmentProperty, TextAlignment.Center));
      elementStyle.Triggers.Add(dataTriggerNotUsedStrikethrough);

      ElementStyle = elementStyle;
    }
  }
  /// <summary>
  /// Italic result column for the row's ResultTime, blanked when Valid is false.
  /// </summary>
  class CoolColAjdTime : DataGridTextColumn
  {
    public CoolColAjdTime() : base()
    {
      Width = DataGridLength.Auto;
      IsReadOnly = true;
      CanUserReorder = false;
      CanUserSort = false;
      FontStyle = FontStyles.Italic;
      Header = XI("85a7fb82-158e-4ed6-ae0e-2b1eb8263432", "Justerad tid (h)");
      // MyTimeRelConverter, not MyTConverter, converts this value.
      Binding = new Binding("ResultTime") { Converter = new MyTimeRelConverter() };

      DataTrigger dataTriggerNotValid = new DataTrigger();
      dataTriggerNotValid.Binding = new Binding("Valid");
      dataTriggerNotValid.Value = false;
      // A transparent foreground hides the text but keeps it in layout, so the auto-sized column
      // still reserves width for hidden values.
      dataTriggerNotValid.Setters.Add( new Setter(TextBox.ForegroundProperty, Brushes.Transparent));

      Style elementStyle = new Style();
      elementStyle.Setters.Add(new Setter(TextBlock.PaddingProperty, new Thickness(4, 2, 4, 2)));
      elementStyle.Setters.Add(new Setter(TextBox.TextAlignmentProperty, TextAlignment.Center));
      elementStyle.Triggers.Add(dataTriggerNotValid);

      ElementStyle = elementStyle;
}
  }

  /// <summary>
  /// Italic column for the row's ResultConcrete, hidden when Valid is false.
  /// </summary>
  class CoolColAveConTemp : DataGridTextColumn
  {
    public CoolColAveConTemp() : base()
    {
      Width = DataGridLength.Auto;
      IsReadOnly = true;
      CanUserReorder = false;
      CanUserSort = false;
      FontStyle = FontStyles.Italic;
      Header = XI("3498b203-5e6b-41e1-aa32-3c561f3d1639", "Betong medel T(°C)");
      Binding = new Binding("ResultConcrete") { Converter = new MyTConverter() };

      DataTrigger dataTriggerNotValid = new DataTrigger();
      dataTriggerNotValid.Binding = new Binding("Valid");
      dataTriggerNotValid.Value = false;
      // Label.ForegroundProperty and TextBlock's foreground are the same inherited dependency
      // property, so this setter reaches the TextBlock.
      dataTriggerNotValid.Setters.Add(new Setter(Label.ForegroundProperty, Brushes.Transparent));

      Style elementStyle = new Style();
      elementStyle.Setters.Add(new Setter(TextBlock.PaddingProperty, new Thickness(4, 2, 4, 2)));
      elementStyle.Setters.Add(new Setter(TextBox.TextAlignmentProperty, TextAlignment.Center));
      elementStyle.Triggers.Add(dataTriggerNotValid);

      ElementStyle = elementStyle;
    }
  }

  /// <summary>
  /// Italic column for the row's ResultAir, with the same Valid-based hiding as the other result
  /// columns.
  /// </summary>
  class CoolColAveAirTemp : DataGridTextColumn
  {
    public CoolColAveAirTemp() : base()
    {
      Width = DataGridLength.Auto;
      IsReadOnly = true;
      CanUserReorder = false;
      CanUserSort = false;
      FontStyle = FontStyles.Italic;
      Header = XI("e8917b32-3df0-4d36-a1c9-2d3558c422a2", "Luft medel T(°C)");
      Binding = new Binding("ResultAir") { Converter = new MyTConverter() };

      DataTrigger dataTriggerNotValid = new DataTrigger();
      dataTriggerNotValid.Binding = new Binding("Valid");
      dataTriggerNotValid.Value = false;
      // Only the brush changes. The cell keeps its content and size when Valid is false.
      dataTriggerNotValid.Setters.Add(new Setter(Label.ForegroundProperty, System.Windows.Media.Brushes.Transparent));

      Style elementStyle = new Style();
      elementStyle.Setters.Add(new Setter(TextBlock.PaddingProperty, new Thickness(4, 2, 4, 2)));
      elementStyle.Setters.Add(new Setter(TextBox.TextAlignmentProperty, TextAlignment.Center));
      elementStyle.Triggers.Add(dataTriggerNotValid);

      ElementStyle = elementStyle;
    }
  }
}

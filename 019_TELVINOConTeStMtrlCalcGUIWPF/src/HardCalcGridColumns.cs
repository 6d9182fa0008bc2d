/*
 * Defines the read-only columns of the hardening calculation grid, mirroring the cooling grid's
 * columns in structure and bindings. Each constructor sets auto width, no editing, reordering or
 * sorting, a header from XI, a binding to a row property and a padded, centred element style. The
 * sensor columns read one index of RawConcrete or RawAir and strike the text through when
 * UsedConcrete or UsedAir at that index is false. The italic result columns bind ResultTime,
 * ResultConcrete or ResultAir and turn their text transparent when Valid is false. No state is
 * shared between columns; each builds its own style, trigger and decoration collection.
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
  /// Time point column for the hardening calculation; like the cooling one it binds the
  /// preformatted TimeString and strikes it through when UsedTime is false.
  /// </summary>
  class HardColTimePoint : DataGridTextColumn
  {
    /// <summary>
    /// Every setting is applied here, so the column needs no XAML or further setup after it is
    /// added to a grid's Columns.
    /// </summary>
    public HardColTimePoint() : base()
    {
      Width = DataGridLength.Auto;
      IsReadOnly = true;
      CanUserReorder = false;
      CanUserSort = false;
      Header = XI("587b3c44-0bea-4a5c-b460-274fa243e213", "Tidpunkt");
      Binding = new Binding("TimeString");

      // For strike through if value not used in calculation
      TextDecorationCollection textDecorationStrikethrough = new TextDecorationCollection();
      textDecorationStrikethrough.Add(new TextDecoration { Location = TextDecorationLocation.Strikethrough });
      // A DataTrigger compares the bound UsedTime with false. Any other value, including null,
      // leaves the style's plain setters in force.
      DataTrigger dataTriggerNotUsedStrikethrough = new DataTrigger();
      dataTriggerNotUsedStrikethrough.Binding = new Binding("UsedTime");
      dataTriggerNotUsedStrikethrough.Value = false;
      dataTriggerNotUsedStrikethrough.Setters.Add(new Setter(TextBlock.TextDecorationsProperty, textDecorationStrikethrough));

      Style elementStyle = new Style();
      elementStyle.Setters.Add(new Setter(TextBlock.PaddingProperty, new Thickness(4, 2, 4, 2)));
      // The alignment setter uses TextBox's identifier for TextBlock's own TextAlignment property,
      // which makes it effective on the displayed TextBlock even though the style names no target
      // type.
      elementStyle.Setters.Add(new Setter(TextBox.TextAlignmentProperty, TextAlignment.Center));
      elementStyle.Triggers.Add(dataTriggerNotUsedStrikethrough);

      ElementStyle = elementStyle;
    }
  }

  /// <summary>
  /// Concrete-sensor column whose header, value path and strikethrough path all derive from
  /// ValueIndex.
  /// </summary>
  class HardColConTempValue : DataGridTextColumn
  {
    public int ValueIndex { get; private set; }
    /// <summary>
    /// The parameterless form gives a column with flags only: no header, no binding and no element
    /// style.
    /// </summary>
    public HardColConTempValue() : base()
    {
      ValueIndex = 0;
      Width = DataGridLength.Auto;
      IsReadOnly = true;
      CanUserReorder = false;
      CanUserSort = false;
    }
    /// <summary>
    /// pi is zero-based. It selects the RawConcrete and UsedConcrete element and is shown plus one
    /// in the header.
    /// </summary>
    public HardColConTempValue( int pi) : base()
    {
      ValueIndex = pi;
      Width = DataGridLength.Auto;
      IsReadOnly = true;
      CanUserReorder = false;
      CanUserSort = false;
      // With pi = 3 the header becomes "Betong4 T(°C)".
      Header = string.Format(XI("0f34185c-a2bd-4fb6-a44b-b46e496cfb6d", "Betong{0} T(°C)"), ValueIndex + 1);
      // The index is written into the path string, so pi = 3 binds "RawConcrete[3]" on the row
      // item and passes the value through MyTConverter.
      Binding = new Binding(string.Format("RawConcrete[{0}]", ValueIndex)) { Converter = new MyTConverter() };

      // For strike through if value not used in calculation
      TextDecorationCollection textDecorationStrikethrough = new TextDecorationCollection();
      textDecorationStrikethrough.Add(new TextDecoration { 
        Location = TextDecorationLocation.Strikethrough 
      });
      DataTrigger dataTriggerNotUsedStrikethrough = new DataTrigger();
      // The trigger uses the same index as the value binding, so each sensor column is struck
      // through independently of the others.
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
  /// Air-sensor column; identical in shape to HardColConTempValue but bound to RawAir and UsedAir.
  /// </summary>
  class HardColAirTempValue : DataGridTextColumn
  {
    public int ValueIndex { get; private set; }
    public HardColAirTempValue() : base()
    {
      ValueIndex = 0;
      Width = DataGridLength.Auto;
      IsReadOnly = true;
      CanUserReorder = false;
      CanUserSort = false;
    }
    /// <summary>
    /// The header, value path and trigger path are all computed once here, so changing ValueIndex
    /// later would not move them; the private setter prevents that.
    /// </summary>
    public HardColAirTempValue( int pi) : base()
    {
      ValueIndex = pi;
      Width = DataGridLength.Auto;
      IsReadOnly = true;
      CanUserReorder = false;
      CanUserSort = false;
      Header = string.Format(XI("c4d50474-5fb8-4729-ba2d-bb638bf8e4f2", "Luft{0} T(°C)"), ValueIndex + 1 );
      // For pi = 0 the cell shows RawAir[0] after conversion by MyTConverter.
      Binding = new Binding(string.Format("RawAir[{0}]", ValueIndex)) { Converter = new MyTConverter() };

      // For strike through if value not used in calculation
      TextDecorationCollection textDecorationStrikethrough = new TextDecorationCollection();
      textDecorationStrikethrough.Add(new TextDecoration { Location = TextDecorationLocation.Strikethrough });
      DataTrigger dataTriggerNotUsedStrikethrough = new DataTrigger();
      // Striking through follows UsedAir at the same index, leaving the value visible but marked.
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
  /// Italic computed-time column. It shows ResultTime through MyTimeRelConverter and hides it for
  /// rows whose Valid is false.
  /// </summary>
  class HardColAjdTime : DataGridTextColumn
  {
    public HardColAjdTime() : base()
    {
      Width = DataGridLength.Auto;
      IsReadOnly = true;
      CanUserReorder = false;
      CanUserSort = false;
      FontStyle = FontStyles.Italic;
      Header = XI("67f600df-34d5-4804-9ebf-c2465e0d8393", "Justerad tid (h)");
      Binding = new Binding("ResultTime") { Converter = new MyTimeRelConverter() };

      DataTrigger dataTriggerNotValid = new DataTrigger();
      dataTriggerNotValid.Binding = new Binding("Valid");
      dataTriggerNotValid.Value = false;
      // The value is hidden by a transparent brush rather than removed, so the row keeps its
      // height and the column its width.
      dataTriggerNotValid.Setters.Add(new Setter(TextBox.ForegroundProperty, Brushes.Transparent));

      Style elementStyle = new Style();
      elementStyle.Setters.Add(new Setter(TextBlock.PaddingProperty, new Thickness(4, 2, 4, 2)));
      elementStyle.Setters.Add(new Setter(TextBox.TextAlignmentProperty, TextAlignment.Center));
      elementStyle.Triggers.Add(dataTriggerNotValid);

      ElementStyle = elementStyle;
    }
  }

  /// <summary>
  /// Italic computed average for concrete, bound to ResultConcrete and hidden when Valid is false.
  /// </summary>
  class HardColAveConTemp : DataGridTextColumn
  {
    public HardColAveConTemp() : base()
    {
      Width = DataGridLength.Auto;
      IsReadOnly = true;
      CanUserReorder = false;
      CanUserSort = false;
      FontStyle = FontStyles.Italic;
      Header = XI("785b6b68-af01-4de7-99f5-5d645ded3cdc", "Betong medel T(°C)");
      Binding = new Binding("ResultConcrete") { Converter = new MyTConverter() };

      DataTrigger dataTriggerNotValid = new DataTrigger();
      dataTriggerNotValid.Binding = new Binding("Valid");
      dataTriggerNotValid.Value = false;
      // The cooling version sets Label.ForegroundProperty here. Both identifiers name the same
      // dependency property, so both columns behave alike.
      dataTriggerNotValid.Setters.Add(new Setter(TextBox.ForegroundProperty, Brushes.Transparent));

      Style elementStyle = new Style();
      elementStyle.Setters.Add(new Setter(TextBlock.PaddingProperty, new Thickness(4, 2, 4, 2)));
      elementStyle.Setters.Add(new Setter(TextBox.TextAlignmentProperty, TextAlignment.Center));
      elementStyle.Triggers.Add(dataTriggerNotValid);

      ElementStyle = elementStyle;
    }
  }

  /// <summary>
  /// Italic computed average for air, bound to ResultAir and hidden when Valid is false.
  /// </summary>
  class HardColAveAirTemp : DataGridTextColumn
  {
    public HardColAveAirTemp() : base()
    {
      Width = DataGridLength.Auto;
      IsReadOnly = true;
      CanUserReorder = false;
      CanUserSort = false;
      FontStyle = FontStyles.Italic;
      Header = XI("9f9ab5fc-6e72-4268-9049-5a5d003ff806", "Luft medel T(°C)");
      Binding = new Binding("ResultAir") { Converter = new MyTConverter() };

      DataTrigger dataTriggerNotValid = new DataTrigger();
      dataTriggerNotValid.Binding = new Binding("Valid");
      dataTriggerNotValid.Value = false;
      // Valid false is the only case that blanks the text. True or null keep the inherited
      // foreground.
      dataTriggerNotValid.Setters.Add(new Setter(TextBox.ForegroundProperty, Brushes.Transparent));

      Style elementStyle = new Style();
      elementStyle.Setters.Add(new Setter(TextBlock.PaddingProperty, new Thickness(4, 2, 4, 2)));
      elementStyle.Setters.Add(new Setter(TextBox.TextAlignmentProperty, TextAlignment.Center));
      elementStyle.Triggers.Add(dataTriggerNotValid);

      // Assigned last so the style is complete, with its setters and trigger, before the column
      // uses it.
      ElementStyle = elementStyle;
    }
  }

}

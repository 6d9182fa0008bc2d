/*
 * Builds a read-only, non-sortable italic DataGrid text column that shows each row's converted
 * result value and hides that text whenever the row's validity property is false.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using TELVINO.ConTeSt.MtrlCalcBO;

namespace TELVINO.ConTeSt.MtrlCalcGUIWPF
  {
  class BaseColAveValue : DataGridTextColumn
    {
    public BaseColAveValue( string headerstring , IValueConverter converter , string valuebindstring = "ResultValue" , string validbindstring = "Valid" ) {

      Width = DataGridLength.Auto;
      IsReadOnly = true;
      CanUserReorder = false;
      CanUserSort = false;
      FontStyle = FontStyles.Italic;

      Header = headerstring;
      // The path is resolved against each row's item, so the default "ResultValue" must exist on
      // the rows; the converter turns it into the displayed text.
      Binding = new Binding( valuebindstring ) { Converter = converter };

      TextDecorationCollection tdecs = new TextDecorationCollection();
      tdecs.Add( new TextDecoration( TextDecorationLocation.Strikethrough , null , 0.0 , TextDecorationUnit.FontRecommended , TextDecorationUnit.FontRecommended ) );

      DataTrigger dt = new DataTrigger();
      dt.Binding = new Binding( validbindstring );
      // Fires only when the bound value equals false, so true or null leaves the text visible.
      dt.Value = false;
      // Transparent text hides an invalid value but keeps the cell's layout and auto width.
      dt.Setters.Add( new Setter( TextBlock.ForegroundProperty , Brushes.Transparent ) );

      Style ElemStyle = new Style();
      ElemStyle.Setters.Add( new Setter( TextBlock.PaddingProperty , new Thickness( 4 , 2 , 4 , 2 ) ) );
      ElemStyle.Setters.Add( new Setter( TextBlock.TextAlignmentProperty , TextAlignment.Center ) );
      ElemStyle.Triggers.Add( dt );
      ElementStyle = ElemStyle;
      }
    }
  }

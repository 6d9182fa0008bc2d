/*
 * Shows the messages in ErrorStrings, which the caller sets before the window loads, one per line
 * in a single text box. OK closes the dialog with true.
 */
using System.Collections.Generic;
using System.Text;
using System.Windows;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.MtrlCalcGUIWPF {
  /// <summary>
  /// Interaction logic for DlgPresentErrors.xaml
  /// </summary>
  public partial class DlgPresentErrors {
    public List<string> ErrorStrings  { get; set; }

    public DlgPresentErrors() {
      InitializeComponent();
      Title                 = Xlator.XI("96d2ac30-8020-4bfc-9c8a-4025c2f3f58a", "Fel");
      gbhdErrors.Text       = Xlator.XI("2a8a2bb1-ea18-4a53-b047-687075c730ce", "Kan inte utföra begärd funktion pga.:");
      buOK.Content          = Xlator.XI("1d84c554-bff0-4203-bfa6-a13cad6de149", "Ok");
      buCancel.Content      = Xlator.XI("dbb7a4ff-95a0-447d-81d0-44e77159f62c", "Avbryt");
    }

    private void Window_Loaded(object sender, RoutedEventArgs e) {
      // A null list leaves the text box empty.
      if (ErrorStrings == null) { return; }

      StringBuilder sb = new StringBuilder();
      ErrorStrings.ForEach(action: s => sb.AppendLine(s));
      tbxErrors.Text = sb.ToString();
    }

    private void buOK_Click(object sender, RoutedEventArgs e) {
      DialogResult = true;
      Close();
    }
  }
}

/*
 * Edits a single energy correction factor in a dialog. The caller sets EnergyCorrFactor before
 * showing it, Window_Loaded formats that value into the text box, and OK parses and validates the
 * text, storing it and closing with DialogResult true only when it is valid.
 */
using System.Windows;

using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Misc;

namespace TELVINO.ConTeSt.MtrlCalcGUIWPF
{
  /// <summary>
  /// Dialog box for heat problem.
  /// </summary>
  public partial class DlgHeatOtherSAParam : Window
  {
    public DlgHeatOtherSAParam()
    {
        InitializeComponent();

        Title = Xlator.XI("e9518690-e4cd-44c0-9c70-2ed358476d3f", "Andra semiadiabatparametrar");
        txECF.Text = VariableHandler.EnergyCorrFactor.NameAndUnit;

        buOK.Content = Xlator.XI("86689209-0646-4525-959f-19d2d5fa38e9", "Ok");
        buCancel.Content = Xlator.XI("136b32a2-7243-4136-a2a3-ebb1b1ebc332", "Avbryt");
    }

    /// <summary>
    /// Window_Loaded reads this property, so it must be set before the window is shown.
    /// </summary>
    public double EnergyCorrFactor { get; set; }

    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
        tbxECF.Text = VariableHandler.EnergyCorrFactor.Format(EnergyCorrFactor);
    }

    private void buOK_Click(object sender, RoutedEventArgs e)
    {
        try
        {
          // If validation throws, the assignment never happens and the property keeps its previous
          // value.
          EnergyCorrFactor = VariableHandler.EnergyCorrFactor.ParseAndValidateFullMsg( tbxECF.Text );
        }
        catch (RecoverableException ex)
        {
            MessageBox.Show(ex.Message,
                            Xlator.XI("39948a6e-b248-4d6c-9807-4c88316d7a1c", "Avsluta dialog"), MessageBoxButton.OK, MessageBoxImage.Hand);
            e.Handled = true;
            // Returning here leaves the dialog open so the user can correct the entry.
            return;
        }
        // Setting DialogResult to true tells the ShowDialog caller that EnergyCorrFactor holds an
        // accepted value.
        DialogResult = true;
        this.Close();
    }
  }
}

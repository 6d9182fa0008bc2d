/*
 * Lets the user view and edit three concrete parameters: density, heat capacity and cement
 * content. The caller sets the three properties before showing the dialog, and they are formatted
 * into the text boxes when the window loads. On OK, all three texts are parsed and validated. If
 * any entry fails, an error box appears and the dialog stays open. Otherwise the dialog closes
 * with a true result.
 */
using System.Windows;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.MtrlCalcGUIWPF
{
    public partial class DlgHeatOtherConcreteParam : Window
    {
        /// <summary>
        /// After a true dialog result, these properties hold the parsed values.
        /// </summary>
        public double Density { get; set; }
        public double HeatCap { get; set; }
        public double CemHalt { get; set; }

        public DlgHeatOtherConcreteParam()
        {
            InitializeComponent();
            Title = Xlator.XI("d584d195-7e99-4b69-84b4-8bc117075d55", "Andra betongparametrar");
            txDensity.Text = VariableHandler.Density.NameAndUnit;
            txHeatCap.Text = VariableHandler.HeatCap.NameAndUnit;
            txCemCont.Text = VariableHandler.CemCont.NameAndUnit;
            buOK.Content = Xlator.XI("d955bae7-65c2-4aef-b3a8-cfd363d1d9ed", "Ok");
            buCancel.Content = Xlator.XI("35b95f00-b658-4f88-8408-df256ef1fa6b", "Avbryt");
        }

        /// <summary>
        /// Formatting happens at load time rather than in the constructor, so values assigned after
        /// construction are shown.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            tbxDensity.Text = VariableHandler.Density.Format(Density);
            tbxHeatCap.Text = VariableHandler.HeatCap.Format(HeatCap);
            tbxCemCont.Text = VariableHandler.CemCont.Format(CemHalt);
        }

        private void buOK_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The values are assigned in order, so if HeatCap fails, Density has already been
                // replaced.
                Density = VariableHandler.Density.ParseAndValidateFullMsg(tbxDensity.Text);
                HeatCap = VariableHandler.HeatCap.ParseAndValidateFullMsg(tbxHeatCap.Text);
                CemHalt = VariableHandler.CemCont.ParseAndValidateFullMsg(tbxCemCont.Text);
            }
            catch (RecoverableException ex)
            {
                MessageBox.Show(ex.Message, Xlator.XI("89301b99-cce3-4444-a6f8-9cd7cf391241", "Avsluta dialog"), MessageBoxButton.OK, MessageBoxImage.Error);
                e.Handled = true;
                return;
            }
            // Setting this to true makes ShowDialog return true to the caller.
            this.DialogResult = true;
            Close();
        }
    }
}

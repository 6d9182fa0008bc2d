/*
 * Modal dialog for the three heat parameters in a HeatParam, working like the reference-strength
 * dialog. The caller sets Param, and loading formats Wu, t1 and Kappa1 into text boxes through
 * VariableHandler. OK parses them in order, replaces Param with a new HeatParam and closes with
 * DialogResult true.
 */
using System.Windows;
using System.Windows.Controls;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscGUIWPF;
using TELVINO.ConTeSt.MtrlCalcBO;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.MtrlCalcGUIWPF
{
    /// <summary>
    /// Interaction logic for DlgHeatParam.xaml
    /// </summary>
    public partial class DlgHeatParam : Window
    {
        /// <summary>
        /// Vilka värden som har matats in.
        /// </summary>
        public HeatParam Param { get; set; }

        public DlgHeatParam()
        {
            InitializeComponent();
            this.Title = Xlator.XI("9ea70abc-5590-4ded-a2a0-6095ffb4b0d2", "Redigera parametrar för värme");
            txWu.Text = VariableHandler.Wu_k.NameAndUnit;
            txt1.Text = VariableHandler.t1.NameAndUnit;
            txKappa1.Text = VariableHandler.Kappa1.NameAndUnit;
            buOK.Content = Xlator.XI("ddcc9dfb-882d-4af3-b094-c0c2d8eeb240", "Ok");
            buCancel.Content = Xlator.XI("fe445bb1-0f62-47dc-a8c5-5862395a9996", "Avbryt");
        }

        /// <summary>
        /// Param must be assigned before the window loads, because its properties are read here
        /// without a null check.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            tbxWu.Text = VariableHandler.Wu_k.Format(Param.Wu);
            tbxt1.Text = VariableHandler.t1.Format(Param.Time1);
            tbxKappa1.Text = VariableHandler.Kappa1.Format(Param.Kappa1);
        }

        /// <summary>
        /// Hanterar att Ok-knappen har klickats.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buOK_Click(object sender, RoutedEventArgs e)
        {
            // Parsar inmatade värden...
            double dWu = 0;
            // The first value that fails to parse shows a message and ends the handler. The dialog
            // then stays open and Param keeps its earlier object.
            if (!VariableHandler.Wu_k.Parse(tbxWu.Text, ref dWu))
            {
                MessageBox.Show(Xlator.XI("0ef7521a-5f40-4c2b-98a3-f50be435c3df", "Ogiltig Wu."));
                // Marking the click as handled stops the routed event from bubbling further.
                e.Handled = true;
                return;
            }
            double dt1 = 0;
            if (!VariableHandler.t1.Parse(tbxt1.Text, ref dt1))
            {
                MessageBox.Show(Xlator.XI("407ead37-6d39-4751-bb1d-c3d23d14708e", "Ogiltig t1."));
                e.Handled = true;
                return;
            }
            double dKappa1 = 0;
            // After this last check, all three parsed values are known to be valid. They are
            // passed to the HeatParam constructor in the order Wu, t1, Kappa1.
            if (!VariableHandler.Kappa1.Parse(tbxKappa1.Text, ref dKappa1))
            {
                MessageBox.Show(Xlator.XI("ac4ba6f4-223a-4123-9e43-3eceffbb59ca", "Ogiltig Kappa1."));
                e.Handled = true;
                return;
            }

            // Sätter Param till inmatade värden...
            Param = new HeatParam(dWu, dt1, dKappa1);

            // Stänger dialogen...
            DialogResult = true;
            // Closing follows the DialogResult assignment, so the ShowDialog caller gets true and
            // can read the new Param.
            Close();
        }
    }
}

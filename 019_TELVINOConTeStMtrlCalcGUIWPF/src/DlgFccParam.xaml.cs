/*
 * Modal dialog for editing the seven reference-strength parameters held in an FccParam. The caller
 * assigns Param before showing the window. On load, each value is written into its text box
 * through the matching VariableHandler formatter. On OK, each box is parsed back in a fixed order.
 * Only when all seven parse does the dialog build a new FccParam, assign it to Param and close
 * with DialogResult true, so the caller should read Param only after a true result.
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
    /// Interaction logic for DlgFccParam.xaml
    /// </summary>
    public partial class DlgFccParam : Window
    {
        /// <summary>
        /// Vilka värden som har matats in.
        /// </summary>
        public FccParam Param { get; set; }

        /// <summary>
        /// Labels come from VariableHandler name-and-unit strings, and the title and button
        /// captions go through Xlator.XI, so none of this caption text is taken from the XAML.
        /// </summary>
        public DlgFccParam()
        {
            InitializeComponent();
            this.Title = Xlator.XI("7d04f910-aac7-42b7-8d7a-ef1c94f94868", "Redigera parametrar för referenshållfasthet");
            txteini.Text = VariableHandler.te_ini.NameAndUnit;
            txtefin.Text = VariableHandler.te_fin.NameAndUnit;
            txS.Text = VariableHandler.s.NameAndUnit;
            txFccset.Text = VariableHandler.Fcc_set.NameAndUnit;
            txnset.Text = VariableHandler.N_set.NameAndUnit;
            txFcc28d.Text = VariableHandler.Fcc28d.NameAndUnit;
            txNcc28d.Text = VariableHandler.Ncc28d.NameAndUnit;
            
            buOK.Content = Xlator.XI("ffe6b49c-53a0-46f8-8dab-fac121ade28b", "Ok");
            buCancel.Content = Xlator.XI("bc9cc10e-7987-45e1-a8f5-4b520523979e", "Avbryt");
            
        }

        /// <summary>
        /// Param is read here without a null check, so it must be assigned before the window loads
        /// or this handler throws.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            tbxteini.Text = VariableHandler.TimeFresh.Format(Param.TimeFresh);
            tbxFccset.Text = VariableHandler.Fcc_set.Format(Param.FccSurf);
            tbxnset.Text = VariableHandler.N_set.Format(Param.NSurf);
            tbxtefin.Text = VariableHandler.TimeSurf.Format(Param.TimeSurf);
            tbxFcc28d.Text = VariableHandler.Fcc28d.Format(Param.Fcc28d);
            tbxS.Text = VariableHandler.s.Format(Param.S);
            tbxNcc28d.Text = VariableHandler.Ncc28d.Format(Param.Ncc28d);
        }

        /// <summary>
        /// Hanterar att Ok-knappen har klickats.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buOK_Click(object sender, RoutedEventArgs e)
        {

            // Parsar inmatade värden...
            double dteini = 0;
            // Fields are checked one at a time. The first one that fails shows its own message and
            // returns, which leaves the dialog open and Param unchanged so the user can correct
            // the entry. Fields after the failing one are not parsed at all.
            if (!VariableHandler.TimeFresh.Parse(tbxteini.Text, ref dteini))
            {
                MessageBox.Show(Xlator.XI("cfa66d72-940e-40a3-8fb8-fe32ead32aea", "Ogiltig te_ini"));
                // Marking the click as handled stops the routed event from travelling further up
                // the element tree.
                e.Handled = true;
                return;
            }
            double dFccset = 0;
            if (!VariableHandler.Fcc_set.Parse(tbxFccset.Text, ref dFccset))
            {
                MessageBox.Show(Xlator.XI("366131c8-784d-475a-ac5a-81f67864d92c", "Ogiltig Fcc_set"));
                e.Handled = true;
                return;
            }
            double dnset = 0;
            if (!VariableHandler.N_set.Parse(tbxnset.Text, ref dnset))
            {
                MessageBox.Show(Xlator.XI("39803876-2c6a-42f9-a7d6-d95ff435fef0", "Ogiltig N_set"));
                e.Handled = true;
                return;
            }
            double dtefin = 0;
            if (!VariableHandler.TimeSurf.Parse(tbxtefin.Text, ref dtefin))
            {
                MessageBox.Show(Xlator.XI("f534af2d-25bc-4202-8788-09878e6550fe", "Ogiltig te_fin"));
                e.Handled = true;
                return;
            }
            double dFcc28d = 0;
            if (!VariableHandler.Fcc28d.Parse(tbxFcc28d.Text, ref dFcc28d))
            {
                MessageBox.Show(Xlator.XI("c36c04d1-7bd2-454f-8399-c5fa5849f069", "Ogiltig Fcc28d"));
                e.Handled = true;
                return;
            }
            double dS = 0;
            if (!VariableHandler.s.Parse(tbxS.Text, ref dS))
            {
                MessageBox.Show(Xlator.XI("434d4e5b-1832-42e3-886c-866a2d868903", "Ogiltig s"));
                e.Handled = true;
                return;
            }
            double dNcc28d = 0;
            // This is the last check. Only after it passes is a new FccParam built from the seven
            // parsed locals, in the same order they were read. The new object replaces the
            // previous Param rather than altering it, so a caller holding the old FccParam keeps
            // its old values.
            if (!VariableHandler.Ncc28d.Parse(tbxNcc28d.Text, ref dNcc28d))
            {
                MessageBox.Show(Xlator.XI("a7ac52b3-fce8-4a0e-b369-f343d12d0362", "Ogiltig Ncc28d"));
                e.Handled = true;
                return;
            }

            // Sätter Param till inmatade värden...
            Param = new FccParam(dteini, dFccset, dnset, dtefin, dFcc28d, dS, dNcc28d);

            // Stänger dialogen...
            DialogResult = true;
            // DialogResult is set before closing so that a ShowDialog caller receives true and
            // knows Param now holds the entered values.
            Close();
        }
    }
}

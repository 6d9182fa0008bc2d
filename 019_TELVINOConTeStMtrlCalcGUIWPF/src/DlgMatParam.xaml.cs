/*
 * Dialog for editing four MatParam values (Dte0, BetaD, ThetaRef, Kappa3). The caller assigns
 * Param before the window loads, and the load handler formats each value into its text box using
 * the matching VariableHandler entry. On OK, each box is parsed back with the same entry. Param is
 * replaced and DialogResult set to true only if all four parse.
 */
using System.Windows;
using System.Windows.Controls;

using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MtrlCalcBO;

namespace TELVINO.ConTeSt.MtrlCalcGUIWPF
{
    public partial class DlgMatParam : Window
    {
        /// <summary>
        /// Set after the first fill, so a later run of the load handler does not overwrite what the
        /// user has typed.
        /// </summary>
        private bool firstExecuted = false;

        public DlgMatParam()
        {
            InitializeComponent();

            // Xlator.XI takes a fixed key and a Swedish fallback text, and the labels below show
            // each variable's name with its unit.
            this.Title = Xlator.XI(
                "2461510d-6015-4cd1-8778-f8b6338a41a9",
                "Redigera parametrar för mognad");

            txDte0.Text = VariableHandler.te0.NameAndUnit;
            txBetaD.Text = VariableHandler.BetaD.NameAndUnit;
            txThetaRef.Text = VariableHandler.ThetaRef.NameAndUnit;
            txKappa3.Text = VariableHandler.Kappa3.NameAndUnit;
            buOK.Content = Xlator.XI(
                "a994a4eb-696d-4e5f-ae81-70066852959c", "Ok");
            buCancel.Content = Xlator.XI(
                "ae34ca71-2dc7-4075-b4c8-69c45b53473d", "Avbryt");

        }

        public MatParam Param { get; set; }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (!this.firstExecuted)
            {
                // Param must already be assigned here, since its four values are read to fill the
                // boxes.
                tbxDte0.Text = VariableHandler.te0.Format(this.Param.Dte0);
                tbxBetaD.Text = VariableHandler.BetaD.Format(this.Param.BetaD);
                tbxThetaRef.Text = VariableHandler.ThetaRef.Format(this.Param.ThetaRef);
                tbxKappa3.Text = VariableHandler.Kappa3.Format(this.Param.Kappa3);

                this.firstExecuted = true;
            }
        }

        private void buOK_Click(object sender, RoutedEventArgs e)
        {
            // Fields are checked in order. The first one that fails shows its message and returns,
            // which leaves the dialog open, Param unchanged and the remaining fields unchecked.
            double Dte0 = 0;
            if (!VariableHandler.te0.Parse(this.tbxDte0.Text, ref Dte0))
            {
                MessageBox.Show(
                    Xlator.XI(
                        "9a1357e2-2c60-4a6f-b1e4-a1ff420bd85e",
                        "Ogiltig te0."
                        )
                    );
                e.Handled = true;
                return;
            }

            double BetaD = 0;
            if (!VariableHandler.BetaD.Parse(this.tbxBetaD.Text, ref BetaD))
            {
                MessageBox.Show(
                    Xlator.XI(
                        "f90db319-eb1e-40dc-90d3-c74597f97fc5",
                        "Ogiltig BetaD."
                        )
                    );
                e.Handled = true;
                return;
            }

            double ThetaRef = 0;
            if (!VariableHandler.ThetaRef.Parse(this.tbxThetaRef.Text, ref ThetaRef))
            {
                MessageBox.Show(
                    Xlator.XI(
                        "1121c5ca-60e2-4b7b-9502-60939970a36b",
                        "Ogiltig ThetaRef."
                        )
                    );
                e.Handled = true;
                return;
            }

            double Kappa3 = 0;
            if (!VariableHandler.Kappa3.Parse(this.tbxKappa3.Text, ref Kappa3))
            {
                MessageBox.Show(
                    Xlator.XI(
                        "3ab0c26a-398a-4218-8d86-5d502558423f",
                        "Ogiltig Kappa3."
                        )
                    );
                e.Handled = true;
                return;
            }

            // A new MatParam replaces the one passed in, so the caller's original object is left
            // as it was.
            this.Param = new MatParam(Dte0, BetaD, ThetaRef, Kappa3);
            this.DialogResult = true;
            this.Close();

        }
    }
}

/*
 * Lets the user edit a one-dimensional relaxation data set: a list of retardation times, one
 * E-modulus value per retardation time, and a multiplication factor. When the window loads,
 * Window_Loaded writes the values of Relax into text boxes as space-separated numbers formatted by
 * the VariableHandler descriptors. buOK_Click parses and validates every field in turn and writes
 * the results back into the same Relax object only after all of them pass. Any rejected input
 * shows a message box and leaves both the dialog and Relax as they were.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.MiscGUIWPF;

namespace TELVINO.ConTeSt.MaterialGUIWPF {
    /// <summary>
    /// Interaction logic for DlgEditRelax.xaml
    /// </summary>
    public partial class DlgEditRelax : Window {
        /// <summary>
        /// The object being edited. It must be set before the window is shown. If it is null the
        /// text boxes are not filled, and buOK_Click writes into it directly without a null check.
        /// </summary>
        public MRelaxData Relax { get; set; }
        public double TimeFresh { get; set; }

        /// <summary>
        /// Sets every caption here in code, each passed through Xlator.X. Unit and name labels come
        /// from the VariableHandler descriptors, so they follow whatever units those descriptors
        /// use.
        /// </summary>
        public DlgEditRelax() {
            InitializeComponent();

            this.Title = Xlator.X("Redigera bindemedel");
            this.gbRetTime.Header = Xlator.X("Retardationstider (kolumner i relaxationsmatrisen)");
            this.tbRetTimeCount.Text = Xlator.X("Antal");
            this.buRetTimeStd.Content = Xlator.X("Sätt retardationstider till standard");
            this.tbRetTime.Text = String.Format(Xlator.X("Retardationstider ({0})"), VariableHandler.RetardationTime.Unit);
            this.gbRelax.Header = String.Format(Xlator.X("Relaxationsdata ({0})"), VariableHandler.Emodulus.NameAndUnit);
            this.tbRelaxAdjust.Text = VariableHandler.AdjRelaxFactor.NameAndUnit;
            this.tbRelaxData.Text = VariableHandler.Emodulus.NameAndUnit;
            this.buOK.Content = Xlator.X("Ok");
            this.buCancel.Content = Xlator.X("Avbryt");

        }

        private void Window_Loaded(object sender, RoutedEventArgs e) {
            if (Relax == null)
                return;
            tbxRetTimeCount.Text = Relax.RetardationTimes.Length.ToString();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < Relax.RetardationTimes.Length; i++) {
                if (i > 0) sb.Append(" ");
                sb.Append(VariableHandler.RetardationTime.Format(Relax.RetardationTimes[i]));
            }
            tbxRetTime.Text = sb.ToString();
            tbxRelaxAdjust.Text = VariableHandler.AdjRelaxFactor.Format(Relax.RelaxMulFactor);
            sb = new StringBuilder();
            // The E-modulus row is read with the retardation-time count, so Relax.Relax must hold
            // at least as many entries as RetardationTimes.
            for (int i = 0; i < Relax.RetardationTimes.Length; i++) {
                if (i > 0) sb.Append(" ");
                sb.Append(VariableHandler.EmodulusRelax.Format(Relax.Relax[i]));
            }
            tbxRelaxData.Text = sb.ToString();

        }

        /// <summary>
        /// Fills in eight standard retardation times: seven decades from 0.005 up to 5000 (0.005,
        /// 0.05, …, 5000), then 1e30.
        /// </summary>
        private void buRetTimeStd_Click(object sender, RoutedEventArgs e) {
            StringBuilder sb = new StringBuilder();
            double t = 0.005;

            for (int i = 0; i < 7; i++) {
                sb.Append(VariableHandler.RetardationTime.Format(t));
                sb.Append(" ");
                t *= 10;
            }
            t = 1e30;
            sb.Append(VariableHandler.RetardationTime.Format(t));
            this.tbxRetTime.Text = sb.ToString();
            // The count box is set to 8 to match the list, because buOK_Click requires the count
            // and the number of entries to be exactly equal.
            this.tbxRetTimeCount.Text = "8";

        }


        private void buOK_Click(object sender, RoutedEventArgs e) {
            e.Handled = true;

            // The count is checked against the NumberOfRetardationTimesElast descriptor. If that
            // check fails, the method returns before anything else is parsed.
            int n = 0;
            if (!ProcessAndValidate.ProcessAndVaildate(
                ref n, VariableHandler.NumberOfRetardationTimesElast, tbxRetTimeCount))
                return;
            double[] retTimes = new double[n];
            var strings = tbxRetTime.Text.Trim().SplitDel(" ");
            // The number of retardation times must equal n exactly, while the E-modulus list below
            // only needs at least n entries.
            if (strings.Count != n) {
                MessageBox.Show(Xlator.X("Antalet stämmer inte överens"),
                Xlator.X("Retardationstider"), MessageBoxButton.OK,
                    MessageBoxImage.Hand);
                return;
            }
            for (int i = 0; i < n; i++) {
                try {
                    retTimes[i] = VariableHandler.RetardationTime.ParseAndValidate(strings[i].Trim());
                }
                catch (Exception ee) {
                    MessageBox.Show(ee.Message, VariableHandler.RetardationTime.Name, MessageBoxButton.OK,
                        MessageBoxImage.Hand);
                    return;
                }
            }
            // Adjust factor
            double f = 0;
            if (!ProcessAndValidate.ProcessAndVaildate(
                ref f, VariableHandler.AdjRelaxFactor, tbxRelaxAdjust))
                return;

            // E-modulus at various retardation times
            double[] relax = new double[n];
            strings = tbxRelaxData.Text.Trim().SplitDel(" ");
            // Entries beyond the first n are ignored, so a longer list is accepted and silently
            // truncated.
            if (strings.Count < n) {
                MessageBox.Show(Xlator.X("Antalet för litet"),
                Xlator.X("Ralaxationsdata - e-moduler"), MessageBoxButton.OK,
                    MessageBoxImage.Hand);
                return;
            }
            for (int i = 0; i < n; i++) {
                try {
                    relax[i] = VariableHandler.EmodulusRelax.ParseAndValidate(strings[i].Trim());
                }
                catch (Exception ee) {
                    MessageBox.Show(ee.Message, VariableHandler.Emodulus.Name, MessageBoxButton.OK,
                        MessageBoxImage.Hand);
                    return;
                }
            }
            // All fields are assigned only after every parse has succeeded, so an error anywhere
            // above leaves Relax unchanged.
            Relax.RetardationTimes = retTimes;
            Relax.Relax = relax;
            Relax.RelaxMulFactor = f;
            this.DialogResult = true;
            this.Close();
        }


    }
}

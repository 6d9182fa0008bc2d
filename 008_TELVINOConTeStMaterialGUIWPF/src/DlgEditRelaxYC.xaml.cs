/*
 * Lets the user edit a two-dimensional relaxation matrix: retardation times as columns, ages as
 * rows, an E-modulus per cell, and a multiplication factor. Window_Loaded writes the matrix one
 * age per line, with the values for each retardation time separated by spaces. Two buttons fill in
 * standard retardation times or standard ages, and the ages are derived from te_ini. A third
 * button transposes the text grid in place without parsing it. buOK_Click validates the counts,
 * the lists, the factor and the matrix in that order, and commits everything to Relax only when
 * all of them pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.MiscGUIWPF;

namespace TELVINO.ConTeSt.MaterialGUIWPF {
    /// <summary>
    /// Interaction logic for DlgEditRelaxYC.xaml
    /// </summary>
    public partial class DlgEditRelaxYC : Window {
        /// <summary>
        /// Edited in place. Relax.Relax is indexed [age, retardation time], which matches the [m,
        /// n] array built in buOK_Click.
        /// </summary>
        public MRelaxDataYC Relax { get; set; }
        /// <summary>
        /// Read only by buAgesStd_Click, where it is divided by 24 to get the base value for the
        /// standard ages.
        /// </summary>
        public double te_ini { get; set; }

        public DlgEditRelaxYC() {
            InitializeComponent();

            this.Title = Xlator.X("Redigera bindemedel");
            this.gbRetTime.Header = Xlator.X("Retardationstider (kolumner i relaxationsmatrisen)");
            this.tbRetTimeCount.Text = Xlator.X("Antal");
            this.buRetTimeStd.Content = Xlator.X("Sätt retardationstider till standard");
            this.tbRetTime.Text = String.Format(Xlator.X("Retardationstider ({0})"), VariableHandler.RetardationTime.Unit);
            this.gbAge.Header = Xlator.X("Åldrar (rader i relaxationsmatrisen)");
            this.tbAgesCount.Text = Xlator.X("Antal");
            this.buAgesStd.Content = Xlator.X("Sätt åldrar till standard");
            this.tbAges.Text = String.Format(Xlator.X("Åldrar ({0})"), VariableHandler.Age.Unit);
            this.gbRelax.Header = String.Format(Xlator.X("Relaxationsdata ({0})"), VariableHandler.Emodulus.NameAndUnit);
            this.tbRelaxAdjust.Text = VariableHandler.AdjRelaxFactor.NameAndUnit;
            this.buRelaxTranspose.Content = Xlator.X("Transponera relaxationsmatrisen");
            this.buOK.Content = Xlator.X("Ok");
            this.buCancel.Content = Xlator.X("Avbryt");

        }

        private void Window_Loaded(object sender, RoutedEventArgs e) {
            if (Relax == null)
                return;
            tbxRetTimeCount.Text = Relax.RetardationTimesCount.ToString();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < Relax.RetardationTimesCount; i++) {
                if (i > 0) sb.Append(" ");
                sb.Append(VariableHandler.RetardationTime.Format(Relax.RetardationTimes[i]));
            }
            tbxRetTime.Text = sb.ToString();
            tbxAgesCount.Text = Relax.AgesCount.ToString();
            sb = new StringBuilder();
            for (int i = 0; i < Relax.AgesCount; i++) {
                if (i > 0) sb.Append(" ");
                sb.Append(VariableHandler.Age.Format(Relax.Age[i]));
            }
            tbxAges.Text = sb.ToString();
            tbxRelaxAdjust.Text = VariableHandler.AdjRelaxFactor.Format(Relax.RelaxMulFactor);
            sb = new StringBuilder();
            // One text line per age row, with AppendLine after each row, so the text ends in a
            // line break.
            for (int i = 0; i < Relax.AgesCount; i++) {
                for (int j = 0; j < Relax.RetardationTimesCount; j++) {
                    if (j > 0) sb.Append(" ");
                    sb.Append(VariableHandler.EmodulusRelax.Format(Relax.Relax[i, j]));
                }
                sb.AppendLine();
            }
            tbxRelaxData.Text = sb.ToString();
        }

        /// <summary>
        /// Same standard list as the one-dimensional dialog: 0.005 to 5000 in decades, then 1e30,
        /// eight values in total.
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
            this.tbxRetTimeCount.Text = "8";

        }

        /// <summary>
        /// Builds ten ages. Let b be te_ini/24 − 0.001. The list is b, then te_ini/24 + 0.15, then
        /// eight more values, each the previous one multiplied by √10. For example, with te_ini =
        /// 24, b is 0.999, and the list is 0.999, 1.15, 3.159, 9.99, 31.59, 99.9, 315.9, 999, 3159,
        /// 9990.
        /// </summary>
        private void buAgesStd_Click(object sender, RoutedEventArgs e) {
            StringBuilder sb = new StringBuilder();
            double t = this.te_ini / 24.0 - 0.001;

            double mul = Math.Pow(10, 0.5);
            for (int i = 0; i < 8; i++) {
                t *= mul;
                sb.Append(" ");
                sb.Append(VariableHandler.Age.Format(t));
            }
            t = te_ini / 24.0 + 0.15;
            // The two leading values are inserted at the front after the loop, and each insert
            // goes to index 0. Inserting the later value first puts it second.
            sb.Insert(0, VariableHandler.Age.Format(t));
            sb.Insert(0, " ");
            t = te_ini / 24.0 - 0.001;
            sb.Insert(0, VariableHandler.Age.Format(t));

            this.tbxAges.Text = sb.ToString();
            this.tbxAgesCount.Text = "10";

        }


        /// <summary>
        /// Transposes the text grid only. Entries are moved as strings and are not parsed, so
        /// invalid numbers pass through unchanged. Lines that are exactly empty are dropped first.
        /// With no lines left, m stays 0 and the box is cleared.
        /// </summary>
        private void buRelaxTranspose_Click(object sender, RoutedEventArgs e) {
            var lines = tbxRelaxData.Text.SplitLines();
            for (int i = 0; i < lines.Count;) {
                if (String.IsNullOrEmpty(lines[i])) {
                    lines.RemoveAt(i);
                } else {
                    i++;
                }
            }
            int m = 0;
            List<string>[] strings = new List<string>[lines.Count];
            for (int i = 0; i< lines.Count; i++) {
                strings[i] = lines[i].Trim().SplitDel(" ");
                if (i == 0) {
                    m = strings[i].Count;
                } else {
                    // Every row must have the same entry count as the first row. Otherwise the
                    // grid is not rectangular and the text is left untouched.
                    if (strings[i].Count != m) {
                        MessageBox.Show(Xlator.X("Antalet kolumner varierar mellan raderna"),
                            Xlator.X("Transponera relaxationsmatris"), MessageBoxButton.OK,
                            MessageBoxImage.Hand);
                        return;
                    }
                }
            }
            StringBuilder sb = new StringBuilder();
            // Output row i is built from entry i of every input line, so an r-by-m grid becomes
            // m-by-r.
            for (int i = 0; i < m; i++) {
                for (int j = 0; j < lines.Count; j++) {
                    if (j > 0) sb.Append(" ");
                    sb.Append(strings[j][i]);
                }
                sb.AppendLine();
            }

            this.tbxRelaxData.Text = sb.ToString();
        }

        private void buOK_Click(object sender, RoutedEventArgs e) {
            e.Handled = true;

            int n = 0;
            // Retardation times are validated first, using NumberOfRetardationTimes. The
            // one-dimensional dialog uses NumberOfRetardationTimesElast for this check.
            if (!ProcessAndValidate.ProcessAndVaildate(
                ref n, VariableHandler.NumberOfRetardationTimes, tbxRetTimeCount))
                return;
            double[] retTimes = new double[n];
            var strings = tbxRetTime.Text.Trim().SplitDel(" ");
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
            int m = 0;
            // Ages follow the same pattern: the count is validated first, then the list must
            // contain exactly m entries.
            if (!ProcessAndValidate.ProcessAndVaildate(
                ref m, VariableHandler.NumberOfAges, tbxAgesCount))
                return;
            double[] ages = new double[m];
            strings = tbxAges.Text.Trim().SplitDel(" ");
            if (strings.Count != m) {
                MessageBox.Show(Xlator.X("Antalet stämmer inte överens"),
                Xlator.X("Åldrar"), MessageBoxButton.OK,
                    MessageBoxImage.Hand);
                return;
            }
            for (int i = 0; i < m; i++) {
                try {
                    ages[i] = VariableHandler.Age.ParseAndValidate(strings[i].Trim());
                }
                catch (Exception ee) {
                    MessageBox.Show(ee.Message, VariableHandler.Age.Name, MessageBoxButton.OK,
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
            double[,] relax = new double[m,n];
            var lines = tbxRelaxData.Text.SplitLines();
            // At least m lines are required. Lines beyond the first m are ignored. Empty lines are
            // not removed here, unlike in the transpose step.
            if (lines.Count < m) {
                MessageBox.Show(Xlator.X("Antalet rader för litet"),
                Xlator.X("Ralaxationsmatris"), MessageBoxButton.OK,
                    MessageBoxImage.Hand);
                return;
            }
            for (int j = 0; j < m; j++) {
                strings = lines[j].Trim().SplitDel(" ");
                // Each of the first m lines needs at least n entries. Extra entries are dropped,
                // so a line of 10 values with n = 8 uses only the first 8.
                if (strings.Count < n) {
                    MessageBox.Show(Xlator.X("Antalet kolumner för litet"),
                    Xlator.X("Ralaxationsmatris"), MessageBoxButton.OK,
                        MessageBoxImage.Hand);
                    return;
                }
                for (int i = 0; i < n; i++) {
                    try {
                        relax[j, i] = VariableHandler.EmodulusRelax.ParseAndValidate(strings[i].Trim());
                    }
                    catch (Exception ee) {
                        MessageBox.Show(ee.Message, VariableHandler.Emodulus.Name, MessageBoxButton.OK,
                            MessageBoxImage.Hand);
                        return;
                    }
                }
            }
            // Commits all fields together only after every parse has passed, so Relax is never
            // left half-updated.
            Relax.Age = ages;
            Relax.RetardationTimes = retTimes;
            Relax.Relax = relax;
            Relax.RelaxMulFactor = f;
            this.DialogResult = true;
            this.Close();
        }
    }
}

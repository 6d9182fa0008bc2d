/*
 * Edits a list of time-stamped matrices that share one size and one set of curvature limits, with
 * one tab per time point. On load, each matrix in ListMatrix is rebuilt into TmpListMatrix and
 * shown in its own matrix control. Adding or deleting a time point changes TmpListMatrix and
 * tcMatrixList at the same index, which keeps list entry i and tab i in step. On OK the size and
 * limits are parsed and every tab is checked at the new size. Only then does ListMatrix become the
 * working list.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Text;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscGUIWPF;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.MtrlEditGUIWPF
{
    /// <summary>
    /// Interaction logic for DlgEditSorpTranspOfTime.xaml
    /// </summary>
    public partial class DlgEditSorpTranspOfTime : Window
    {
        public VarDefD VarMatrix { get; set; }

        public int MatrixSize { get; set; }

        public double[] CurvatureLimits { get; set; }

        public List<METimeBasedMatrix> ListMatrix { get; set; }

        /// <summary>
        /// Working list edited by the tabs, where entry i belongs to tab i; it is assigned only in
        /// Window_Loaded, after the null checks pass.
        /// </summary>
        private List<METimeBasedMatrix> TmpListMatrix { get; set; }

        public DlgEditSorpTranspOfTime()
        {
            InitializeComponent();

            tbCount.Text = VariableHandler.SorpTranspMatrixSize.NameAndUnit;
            tbCurvature.Text = VariableHandler.MeniscusCurvature.NameAndUnit;

            buOK.Content = Xlator.X("Ok");
            buCancel.Content = Xlator.X("Avbryt");
        }

        protected virtual void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Without both values, no text is filled in and neither tabs nor working copies are
            // built.
            if (CurvatureLimits == null || ListMatrix == null) return;

            tbxCount.Text = VariableHandler.SorpTranspMatrixSize.Format(MatrixSize);

            StringBuilder sb = new StringBuilder();

            // Shows MatrixSize+1 limits; for example, size 2 gives three space-separated values.
            for (int i = 0; i < MatrixSize + 1; ++i)
            {
                sb.Append(VariableHandler.MeniscusCurvature.Format(CurvatureLimits[i]));
                sb.Append(" ");
            }

            tbxCurvature.Text = sb.ToString();

            // Removing any existing tabs first makes the tabs match TmpListMatrix index for index.
            tcMatrixList.Items.Clear();

            TmpListMatrix = new List<METimeBasedMatrix>();

            foreach (METimeBasedMatrix m in ListMatrix)
            {
                // The tab edits the object built from m by this constructor, and ListMatrix is
                // replaced by these objects only on a successful OK.
                METimeBasedMatrix newMatrix = new METimeBasedMatrix(m);

                TmpListMatrix.Add(newMatrix);

                UCMSorpTransMatrix ucstm = new UCMSorpTransMatrix();

                ucstm.VarMatrix = VarMatrix;
                ucstm.MatrixSize = MatrixSize;
                ucstm.Matrix = newMatrix;

                TabItem ti = new TabItem();

                // The header is the time with its unit, and the delete handler reuses this same
                // text in its confirmation question.
                ti.Header = Xlator.X("t = ") + VariableHandler.EventTimeDoubleD.FormatWithUnit(newMatrix.Time);
                ti.Content = ucstm;

                tcMatrixList.Items.Add(ti);
            }

            // Make first tab selected
            tcMatrixList.SelectedIndex = 0;
        }

        protected virtual void buOK_Click(object sender, RoutedEventArgs e)
        {
            int matrixsize = 0;

            if (!ProcessAndValidate.ProcessAndVaildate(ref matrixsize, VariableHandler.SorpTranspMatrixSize, tbxCount))
                return;

            double[] curvaturelimits = new double[matrixsize + 1];

            // Extra tokens are ignored; too few make limitsstr[i] throw, which is caught and
            // reported below.
            List<string> limitsstr = tbxCurvature.Text.Trim().SplitDel(" ");

            for (int i = 0; i < matrixsize + 1; ++i)
            {
                try
                {
                    curvaturelimits[i] = VariableHandler.MeniscusCurvature.ParseAndValidate(limitsstr[i].Trim());
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, VarMatrix.Name, MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
            }

            // At least one time point is required; this check runs after parsing, so size and
            // limit errors are reported first.
            if (tcMatrixList.Items.Count == 0)
            {
                MessageBox.Show(Xlator.X("Minst en tidpunkt måste vara definierad"), Title,
                                MessageBoxButton.OK, MessageBoxImage.Error);

                return;
            }

            // The first tab that fails validation aborts OK and leaves the dialog open. Each tab
            // gets the newly entered size before CheckAndGetInput runs.
            foreach (TabItem ti in tcMatrixList.Items)
            {
                ((UCMSorpTransMatrix)ti.Content).MatrixSize = matrixsize;
                if (!((UCMSorpTransMatrix)ti.Content).CheckAndGetInput())
                    return;
            }

            MatrixSize = matrixsize;
            CurvatureLimits = curvaturelimits;
            // ListMatrix receives the working list itself, which is sorted by time and includes
            // added points but not deleted ones.
            ListMatrix = TmpListMatrix;

            DialogResult = true;

            Close();
        }

        private void bnAddTimePoint_Click(object sender, RoutedEventArgs e)
        {
            // The times already in use are passed on so that DlgNewTimePoint can refuse a repeat.
            List<double> existingtimepoints = new List<double>();

            TmpListMatrix.ForEach(x => { existingtimepoints.Add(x.Time); });

            DlgNewTimePoint dnp = new DlgNewTimePoint();

            dnp.Owner = Window.GetWindow(this);

            dnp.TimePoint = 0.0;
            dnp.AlreadyUsedTP = existingtimepoints;

            if (dnp.ShowDialog() != true) return;

            // A new time point starts from a MatrixSize×MatrixSize matrix, the size of the other
            // tabs, with 1e-15 on the diagonal.
            double[,] m = new double[MatrixSize, MatrixSize];
            for (int k = 0; k < MatrixSize; ++k) m[k, k] = 1e-15;
            // The size comes from MatrixSize as loaded, not from a value typed into the size box
            // but not yet confirmed with OK.
            METimeBasedMatrix newMatrix = new METimeBasedMatrix(dnp.TimePoint, m, 1.0);

            // Find position
            int i = 0;

            // Linear search for the first time later than the new one; for example, with times 0,
            // 10, 20 and a new time of 15, i stops at 2, and a time later than all of them gives i
            // = Count, which appends.
            for (; i < TmpListMatrix.Count; ++i)
            {
                if (newMatrix.Time < TmpListMatrix[i].Time) break;
            }

            TmpListMatrix.Insert(i, newMatrix);

            UCMSorpTransMatrix ucstm = new UCMSorpTransMatrix();

            ucstm.VarMatrix = VarMatrix;
            ucstm.MatrixSize = MatrixSize;
            ucstm.Matrix = newMatrix;

            TabItem ti = new TabItem();

            ti.Header = Xlator.X("t = ") + VariableHandler.EventTimeDoubleD.FormatWithUnit(newMatrix.Time);
            ti.Content = ucstm;

            // The tab goes in at the same index as the matrix, so the tabs stay aligned with
            // TmpListMatrix; the selected tab does not change.
            tcMatrixList.Items.Insert(i, ti);
        }

        private void bnDelTimePoint_Click(object sender, RoutedEventArgs e)
        {
            // SelectedIndex is -1 when no tab is selected, for example after the last tab has been
            // deleted.
            if (tcMatrixList.SelectedIndex < 0) return;

            TabItem ti = (TabItem)tcMatrixList.Items[tcMatrixList.SelectedIndex];

            // The header is cast to string because it was set as a string when the tab was
            // created.
            if (MessageBox.Show(Xlator.X("Vill du verkligen ta bort ") + (string)ti.Header +  "?",
                Xlator.X("Ta bort tidpunkt"),
                MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                return;

            // Both removals use SelectedIndex, and the list entry is removed first, while the tab
            // is still selected, because removing the selected tab changes the selection.
            TmpListMatrix.RemoveAt(tcMatrixList.SelectedIndex);
            tcMatrixList.Items.RemoveAt(tcMatrixList.SelectedIndex);
        }
    }
}

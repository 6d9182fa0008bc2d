/*
 * Edits one square matrix together with its size and the curvature limits that go with it. The
 * caller sets VarMatrix, MatrixSize, CurvatureLimits and Matrix before showing the window. On load
 * these fill the size box, the limits box and the embedded matrix control. On OK the size and
 * limits are parsed again from the text boxes, and the control checks its cells at the new size.
 * Only when every step passes are the public properties replaced and DialogResult set to true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscGUIWPF;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.MtrlEditGUIWPF
{
    /// <summary>
    /// Interaction logic for DlgEditSorpTransp.xaml
    /// </summary>
    public partial class DlgEditSorpTransp : Window
    {
        public VarDefD VarMatrix { get; set; }

        public int MatrixSize { get; set; }

        public double[] CurvatureLimits { get; set; }

        public METimeBasedMatrix Matrix { get; set; }

        public DlgEditSorpTransp()
        {
            InitializeComponent();

            tbCount.Text = VariableHandler.SorpTranspMatrixSize.NameAndUnit;
            tbCurvature.Text = VariableHandler.MeniscusCurvature.NameAndUnit;

            buOK.Content = Xlator.X("Ok");
            buCancel.Content = Xlator.X("Avbryt");
        }

        protected virtual void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // If either value is missing, nothing is filled in and SetupControls is never called
            // for the matrix control.
            if (CurvatureLimits == null || Matrix == null) return;

            tbxCount.Text = VariableHandler.SorpTranspMatrixSize.Format(MatrixSize);

            StringBuilder sb = new StringBuilder();

            // A size of n needs n+1 limits, so CurvatureLimits must hold at least MatrixSize+1
            // entries; for example, size 3 shows four values separated by spaces.
            for (int i = 0; i < MatrixSize + 1; ++i)
            {
                sb.Append(VariableHandler.MeniscusCurvature.Format(CurvatureLimits[i]));
                sb.Append(" ");
            }

            tbxCurvature.Text = sb.ToString();

            ucEditSorpTransp.VarMatrix = VarMatrix;
            ucEditSorpTransp.MatrixSize = MatrixSize;
            ucEditSorpTransp.Matrix = Matrix;
            ucEditSorpTransp.SetupControls();
        }

        protected virtual void buOK_Click(object sender, RoutedEventArgs e)
        {
            int matrixsize = 0;

            if (!ProcessAndValidate.ProcessAndVaildate(ref matrixsize, VariableHandler.SorpTranspMatrixSize, tbxCount))
                return;

            double[] curvaturelimits = new double[matrixsize + 1];

            // Tokens beyond matrixsize+1 are ignored; too few tokens make limitsstr[i] throw
            // inside the try, and that error is shown like a parse error.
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

            // The control gets the newly entered size before CheckAndGetInput, so its check uses
            // that size rather than the one from load.
            ucEditSorpTransp.MatrixSize = matrixsize;

            if (!ucEditSorpTransp.CheckAndGetInput())
                return;

            // The properties change only after every check has passed, so a failed check leaves
            // the caller's values as they were.
            MatrixSize = matrixsize;
            CurvatureLimits = curvaturelimits;
            Matrix = ucEditSorpTransp.Matrix;

            DialogResult = true;

            Close();
        }
    }
}

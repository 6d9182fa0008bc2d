/*
 * Shows and parses one square matrix of doubles plus a multiplication factor for a
 * METimeBasedMatrix. The owner sets VarMatrix, MatrixSize and Matrix, then calls SetupControls,
 * which writes the factor and MatrixSize rows of space-separated values into text boxes.
 * CheckInput and CheckAndGetInput parse the same text back. Only CheckAndGetInput stores the
 * parsed factor and matrix into Matrix, and only after every cell has parsed.
 */
using System;
using System.Text;
using System.Windows;
using TELVINO.ConTeSt.MiscGUIWPF;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.Misc;
using System.Collections.Generic;

namespace TELVINO.ConTeSt.MtrlEditGUIWPF
{
    /// <summary>
    /// Interaction logic for UCMSorpTransMatrix.xaml
    /// </summary>
    public partial class UCMSorpTransMatrix : MtrlUC 
    {
        public VarDefD VarMatrix { get; set; }
        public METimeBasedMatrix Matrix { get; set; }
        /// <summary>
        /// Number of rows and of columns read and written; the stored matrix must be at least this
        /// large in both dimensions.
        /// </summary>
        public int MatrixSize { get; set; }

        private bool firstExecuted = false;

        public UCMSorpTransMatrix()
        {
            InitializeComponent();
        }

        private void UCLoaded(object sender, RoutedEventArgs e)
        {
            if (!firstExecuted)
            {
                SetupControls();
                firstExecuted = true;
            }
        }

        /// <summary>
        /// Returns before setting the labels when Matrix is null. VarMatrix must be set whenever
        /// Matrix is. With MatrixSize 0, the matrix box is left empty.
        /// </summary>
        public void SetupControls()
        {
            if (Matrix == null) return;

            tbFactor.Text = VariableHandler.MulFactor.NameAndUnit;
            tbMatrix.Text = VarMatrix.NameAndUnit;

            tbxFactor.Text = VariableHandler.MulFactor.Format(Matrix.MulFact);
            StringBuilder sb = new StringBuilder();
            // Each row gets a trailing space and a line break; the parsers trim lines, so this
            // round-trips. A size of 3 gives 3 lines of 3 values.
            for (int i = 0; i < MatrixSize; i++)
            {
                for (int j = 0; j < MatrixSize; j++)
                {
                    sb.Append(VarMatrix.Format(Matrix.Matrix[i, j]));
                    sb.Append(" ");
                }
                sb.AppendLine();
            }
            tbxMatrix.Text = sb.ToString();
        }

        /// <summary>
        /// Validates without storing anything. Too few lines or columns return false with no
        /// message, while a cell that fails ParseAndValidate shows its exception message titled
        /// with VarMatrix.Name.
        /// </summary>
        public bool CheckInput()
        {
            double mulFact = 0;

            if (!ProcessAndValidate.ProcessAndVaildate<double>(ref mulFact, VariableHandler.MulFactor, tbxFactor))
                return false;

            double[,] data = new double[MatrixSize, MatrixSize];

            List<string> lines = tbxMatrix.Text.SplitLines();
            // Lines and columns beyond MatrixSize are ignored. MatrixSize 0 skips all checks, so
            // only the factor is validated.
            if (lines.Count < MatrixSize)
                return false;
            for (int i = 0; i < MatrixSize; i++)
            {
                List<string> cols = lines[i].Trim().SplitDel(" ");
                if (cols.Count < MatrixSize)
                    return false;

                for (int j = 0; j < MatrixSize; j++)
                {
                    try
                    {
                        data[i, j] = VarMatrix.ParseAndValidate(cols[j].Trim());
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, VarMatrix.Name, MessageBoxButton.OK, MessageBoxImage.Error);
                        return false;
                    }
                }
            }
          
            return true;
        }
        /// <summary>
        /// Parses into local variables first, so any failure returns false and leaves Matrix
        /// untouched.
        /// </summary>
        public bool CheckAndGetInput()
        {
            double mulFact = 0;

            if (!ProcessAndValidate.ProcessAndVaildate<double>(ref mulFact, VariableHandler.MulFactor, tbxFactor))
                return false;

            double[,] data = new double[MatrixSize, MatrixSize];

            List<string> lines = tbxMatrix.Text.SplitLines();
            if (lines.Count < MatrixSize)
                return false;
            for (int i = 0; i < MatrixSize; i++)
            {
                List<string> cols = lines[i].Trim().SplitDel(" ");
                if (cols.Count < MatrixSize)
                    return false;

                for (int j = 0; j < MatrixSize; j++)
                {
                    try
                    {
                        data[i, j] = VarMatrix.ParseAndValidate(cols[j].Trim());
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, VarMatrix.Name, MessageBoxButton.OK, MessageBoxImage.Error);
                        return false;
                    }
                }
            }

            // Reached only when every cell has parsed. The factor and the new array replace the
            // old ones together.
            Matrix.MulFact = mulFact;
            Matrix.Matrix = data;
            return true;
        }
    }
}

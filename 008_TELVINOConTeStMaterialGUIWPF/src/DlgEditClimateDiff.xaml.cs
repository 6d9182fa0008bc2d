/*
 * Dialog that edits a twelve-month set of climate differences against a climate town shown for
 * reference. The constructor builds, for every month, a label and eight text boxes in the main
 * grid: four read-only boxes with the town's existing temperature, humidity, rain amount and rain
 * days, each beside an editable box for the change. Window_Loaded formats Town and Diff values
 * into these boxes, and the Ok handler parses and validates all 48 change boxes before writing any
 * of them into Diff. Town is only read; Diff is changed in place, and both must be set before the
 * window is shown.
 */
using System.Windows;
using System.Windows.Controls;

using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.MiscGUIWPF;
using TELVINO.ConTeSt.Materials;

namespace TELVINO.ConTeSt.MaterialGUIWPF
{
    // Dialog box for editing climate differences for diffusion models

    public partial class DlgEditClimateDiff : System.Windows.Window
    {

        #region Data
        // Climate 
        public MClimateTown Town { get; set; } = null;

        // The climate difference taken to the dialog box via property Diff (below).
        public MClimateDiff Diff { get; set; } = null;
        #endregion

        #region Controls
        // Text blocks with month names
        private TextBlock[] txMonthNames;
    
        // Text boxes for inputs: existing and change.
        private TextBox[] tbxTIs;
        /// <summary>
        /// Each array holds one box per month, index 0 to 11, in the same month order as
        /// VariableHandler.MonthNames3Letters.
        /// </summary>
        private TextBox[] tbxRHIs;
        private TextBox[] tbxRAIs;
        private TextBox[] tbxRDIs;
        private TextBox[] tbxTDiff;
        private TextBox[] tbxRHDiff;
        private TextBox[] tbxRADiff;
        private TextBox[] tbxRDDiff;
        #endregion

        #region Constructor
        
        // Constructor
        public DlgEditClimateDiff()
		{
			this.InitializeComponent();
            this.Title = Xlator.X("Redigera klimatändringar");
            tbMonth.Text = Xlator.X("Månad");
			this.tbT.Text = VariableHandler.T.NameAndUnit;
			this.tbRH.Text = VariableHandler.RH.NameAndUnit;
			this.tbRA.Text = VariableHandler.RainAmountPerMonth.NameAndUnit;
			this.tbRD.Text = VariableHandler.RainDaysPerMonth.NameAndUnit;
			this.tbTIs.Text = this.tbRHIs.Text = this.tbRAIs.Text = this.tbRDIs.Text = Xlator.X("Befintlig");
			this.tbTDiff.Text = this.tbRHDiff.Text = this.tbRADiff.Text = this.tbRDDiff.Text = Xlator.X("Ändring");
			this.buOK.Content = Xlator.X("Ok");
			this.buCancel.Content = Xlator.X("Avbryt");

            // Every array is sized 12 and filled by the loop below, so all later month loops can
            // index 0 to 11 without checks.
            txMonthNames = new TextBlock[12];
            tbxTIs = new TextBox[12];
            tbxRHIs = new TextBox[12];
            tbxRAIs = new TextBox[12];
            tbxRDIs = new TextBox[12];
            tbxTDiff = new TextBox[12];
            tbxRHDiff = new TextBox[12];
            tbxRADiff = new TextBox[12];
            tbxRDDiff = new TextBox[12];
            for (int i = 0; i < 12; i++)
            {
                txMonthNames[i] = new TextBlock();
                txMonthNames[i].Text = VariableHandler.MonthNames3Letters[i];
                // Month rows start at grid row 2, below the first two rows; for example month
                // index 3 goes in row 5.
                txMonthNames[i].SetValue(Grid.RowProperty, i + 2);
                txMonthNames[i].SetValue(Grid.ColumnProperty, 0);
                grMain.Children.Add(txMonthNames[i]);
                
                // Columns pair up per variable: existing values in odd columns 1, 3, 5 and 7, and
                // changes in the next even column, so humidity uses columns 3 and 4.
                tbxTIs[i] = new TextBox();
                tbxTIs[i].IsReadOnly = true;
                tbxTIs[i].SetValue(Grid.RowProperty, i + 2);
                tbxTIs[i].SetValue(Grid.ColumnProperty, 1);
                grMain.Children.Add(tbxTIs[i]);

                tbxRHIs[i] = new TextBox();
                tbxRHIs[i].IsReadOnly = true;
                tbxRHIs[i].SetValue(Grid.RowProperty, i + 2);
                tbxRHIs[i].SetValue(Grid.ColumnProperty, 3);
                grMain.Children.Add(tbxRHIs[i]);

                tbxRAIs[i] = new TextBox();
                tbxRAIs[i].IsReadOnly = true;
                tbxRAIs[i].SetValue(Grid.RowProperty, i + 2);
                tbxRAIs[i].SetValue(Grid.ColumnProperty, 5);
                grMain.Children.Add(tbxRAIs[i]);

                tbxRDIs[i] = new TextBox();
                tbxRDIs[i].IsReadOnly = true;
                tbxRDIs[i].SetValue(Grid.RowProperty, i + 2);
                tbxRDIs[i].SetValue(Grid.ColumnProperty, 7);
                grMain.Children.Add(tbxRDIs[i]);

                // The change boxes are left editable, because they are the only input that the Ok
                // handler reads back.
                tbxTDiff[i] = new TextBox();
                tbxTDiff[i].SetValue(Grid.RowProperty, i + 2);
                tbxTDiff[i].SetValue(Grid.ColumnProperty, 2);
                grMain.Children.Add(tbxTDiff[i]);

                tbxRHDiff[i] = new TextBox();
                tbxRHDiff[i].SetValue(Grid.RowProperty, i + 2);
                tbxRHDiff[i].SetValue(Grid.ColumnProperty, 4);
                grMain.Children.Add(tbxRHDiff[i]);

                tbxRADiff[i] = new TextBox();
                tbxRADiff[i].SetValue(Grid.RowProperty, i + 2);
                tbxRADiff[i].SetValue(Grid.ColumnProperty, 6);
                grMain.Children.Add(tbxRADiff[i]);

                tbxRDDiff[i] = new TextBox();
                tbxRDDiff[i].SetValue(Grid.RowProperty, i + 2);
                tbxRDDiff[i].SetValue(Grid.ColumnProperty, 8);
                grMain.Children.Add(tbxRDDiff[i]);
            }
        }
        #endregion

        #region Event_Methods
        // Activated when the window is loaded
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // With either object missing, the boxes stay empty; the per-month arrays of both
            // objects are read at indices 0 to 11, so they need at least twelve entries.
            if (Town == null || Diff == null)
                return;
            for (int i = 0; i < 12; i++)
            {
                tbxTIs[i].Text = VariableHandler.T.Format(Town.TempAvePerMonth[i]);
                tbxRHIs[i].Text = VariableHandler.RH.Format(Town.RHAvePerMonth[i]);
                tbxRAIs[i].Text = VariableHandler.RainAmountPerMonth.Format(Town.RainAvePerMonth[i]);
                tbxRDIs[i].Text = VariableHandler.RainDaysPerMonth.Format(Town.RainDaysAvePerMonth[i]);

                // Change values are formatted through the ClimDiff variables, the same ones the Ok
                // handler uses to parse them, so the displayed text goes back through matching
                // rules.
                tbxTDiff[i].Text = VariableHandler.ClimDiffT.Format(Diff.TempAvePerMonth[i]);
                tbxRHDiff[i].Text = VariableHandler.ClimDiffRH.Format(Diff.RHAvePerMonth[i]);
                tbxRADiff[i].Text = VariableHandler.ClimDiffRA.Format(Diff.RainAvePerMonth[i]);
                tbxRDDiff[i].Text = VariableHandler.ClimDiffRD.Format(Diff.RainDaysAvePerMonth[i]);
            }
        }

        // Activated when the user clicks Ok button.
        private void buOK_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // Parsed values go into these temporary arrays first, so a failed box leaves Diff
            // untouched rather than half updated.
            double[] t = new double[12];
            double[] rh = new double[12];
            double[] ra = new double[12];
            double[] rd = new double[12];

            // Validation runs month by month, in the order temperature, humidity, rain amount,
            // rain days, and stops at the first box whose call returns false; the dialog then
            // stays open without a result.
            for (int i = 0; i < 12; i++)
            {
                if (!ProcessAndValidate.ProcessAndVaildate(ref t[i], VariableHandler.ClimDiffT, tbxTDiff[i]))
                    return;
                if (!ProcessAndValidate.ProcessAndVaildate(ref rh[i], VariableHandler.ClimDiffRH, tbxRHDiff[i]))
                    return;
                if (!ProcessAndValidate.ProcessAndVaildate(ref ra[i], VariableHandler.ClimDiffRA, tbxRADiff[i]))
                    return;
                if (!ProcessAndValidate.ProcessAndVaildate(ref rd[i], VariableHandler.ClimDiffRD, tbxRDDiff[i]))
                    return;
            }

            // This point is reached only after all 48 boxes passed validation, so every month of
            // Diff is overwritten together.
            for (int i = 0; i < 12; i++)
            {
                Diff.TempAvePerMonth[i] = t[i];
                Diff.RHAvePerMonth[i] = rh[i];
                Diff.RainAvePerMonth[i] = ra[i];
                Diff.RainDaysAvePerMonth[i] = rd[i];
            }

            DialogResult = true;
            Close();
        }
        #endregion
    }
}

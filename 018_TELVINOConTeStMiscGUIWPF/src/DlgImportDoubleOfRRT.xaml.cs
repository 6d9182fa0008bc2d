/*
 * An import dialog that turns delimited text into one time series. The caller sets InputText, and
 * ImportedDataValidator before OK is pressed. On load the text is split into lines. Each change to
 * separator, skipped rows or columns, date format or date/time column layout calls SetupAll, which
 * re-parses everything. InterpretTemp fills listProcValues and ColCount, and SetupTempRes shows
 * them in a grid with a check-box header on each value column. On OK, CheckPossibleImport requires
 * exactly one checked column with usable values, then DoImport builds ImportedData from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using MessageBox = System.Windows.MessageBox;

namespace TELVINO.ConTeSt.MiscGUIWPF
{
    /// <summary>
    /// Interaction logic for DlgImportDoubleOfRRT.xaml
    /// </summary>
    public partial class DlgImportDoubleOfRRT : Window
    {
        /// <summary>
        /// All output data is handled in ImportedData
        /// </summary>
        public LinearFuncOfRRT ImportedData { get; set; }
        /// <summary>
        /// Its theValidator filters values in both CheckPossibleImport and DoImport, so it must be
        /// non-null by the time OK is clicked.
        /// </summary>
        public VarDefD ImportedDataValidator { get; set; }
        /// <summary>
        /// Must be non-null when the window loads, since Window_Loaded calls Split on it.
        /// </summary>
        public string InputText { get; set; }

        /// <summary>
        /// Lines of InputText split on CR and LF with empty entries removed, so blank lines vanish
        /// and are not counted by SkipFirstLines.
        /// </summary>
        private string[] InputStrings;
        private char ColSeparator;
        private int SkipFirstLines;
        private int SkipFirstCols;
        private enum DateFormatEnum { YYYYMMDD, DDMMYYYY, MMDDYYYY };
        private DateFormatEnum dateFormat;
        private enum DateTimeColsEnum { One, DateFirst, TimeFirst };
        private DateTimeColsEnum dateTimeCols;
        /// <summary>
        /// Accepts only non-negative integers; shared by both skip-count text boxes.
        /// </summary>
        private VarDefI myVarDefI = new VarDefI("", "", x => x >= 0, "0 <= ___");
        /// <summary>
        /// One parsed input row: its time point plus the raw value list, later widened to a common
        /// channel count for grid binding.
        /// </summary>
        public class MyProcItem
        {
            private List<double> listD;
            public DateTime TimePoint { get; private set; }
            public String TimePointStr { get; private set; }
            public double[] Values { get; private set; }
            public String[] ValuesStr { get; private set; }
            /// <summary>
            /// Values and ValuesStr stay null until SetChannelCount runs, so each item must get
            /// that call before it is bound or read.
            /// </summary>
            public MyProcItem(DateTime dt, List<double> ld)
            {
                this.listD = ld;
                this.TimePoint = dt;
                this.TimePointStr = VariableHandler.RealTimePoint.Format(TimePoint);
            }

            /// <summary>
            /// Pads or truncates the row to c channels, with missing cells as NaN shown as empty
            /// text; e.g. listD [1.5] with c = 3 gives Values [1.5, NaN, NaN] and ValuesStr
            /// [formatted 1.5, "", ""].
            /// </summary>
            public void SetChannelCount(int c)
            {
                Values = new double[c];
                ValuesStr = new string[c];
                for (int i = 0; i < c; i++)
                {
                    if (i < listD.Count)
                        Values[i] = listD[i];
                    else
                        Values[i] = Double.NaN;
                    ValuesStr[i] = Double.IsNaN(Values[i]) ?
                        "" : VariableHandler.T.Format(Values[i]);
                }
            }
        }
        /// <summary>
        /// Rows accepted by the last InterpretTemp run, in strictly increasing time order.
        /// </summary>
        List<MyProcItem> listProcValues;
        /// <summary>
        /// Largest value count of any accepted row; also the number of value columns in the grid.
        /// </summary>
        private int ColCount;

        /// <summary>
        /// True only when at least one row and at least one value column were parsed.
        /// </summary>
        public bool Valid { get; private set; }

        /// <summary>
        /// Last accepted text of each skip box, passed by ref so ProcessAndValidateInput can
        /// compare against it.
        /// </summary>
        private string prevFirstLines, prevFirstCols;

        public DlgImportDoubleOfRRT()
        {
            InitializeComponent();
            Title = Xlator.X("Importera data från fil");
            gbColSeparator.Header = Xlator.X("Kolumnavskiljare");
            rbColSepTab.Content = Xlator.X("Tab");
            rbColSepComma.Content = Xlator.X(", (komma)");
            rbColSepSemicolon.Content = Xlator.X("; (semikolon)");
            gbSkip.Header = Xlator.X("Hoppa över");
            txFirstRows.Text = Xlator.X("Första rader");
            txFirstCols.Text = Xlator.X("Första kolumner");
            gbInput.Header = Xlator.X("Inläst text");
            gbProcessed.Header = Xlator.X("Interpreterade tidpunkter och data för import");
            buOK.Content = Xlator.X("Ok");
            buCancel.Content = Xlator.X("Avbryt");
            gbDateFormat.Header = Xlator.X("Datumformat");
            rbDFYYYYMMDD.Content = Xlator.X("yyyy-mm-dd");
            rbDFDDMMYYYY.Content = Xlator.X("dd-mm-yyyy");
            rbDFMMDDYYYY.Content = Xlator.X("mm-dd-yyyy");
            gbDateTimeColums.Header = Xlator.X("Kolumner för datum och tid");
            rbDTColsOne.Content = Xlator.X("En kolumn med bägge");
            rbDTColsDateFirst.Content = Xlator.X("Två kolumner, datum först");
            rbDTColsTimeFirst.Content = Xlator.X("Två kolumner, tid först");
        }

        /// <summary>
        /// Resets every parsing option to its default and syncs the radio buttons before SetupAll,
        /// because InterpretTemp reads these fields directly.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            tbxFirstRows.Text = prevFirstLines =
                myVarDefI.Format(SkipFirstLines = 0);
            tbxFirstCols.Text = prevFirstCols =
                myVarDefI.Format(SkipFirstCols = 0);
            ColSeparator = '\t';
            rbColSepTab.IsChecked = true;
            tbxInput.Text = InputText;
            InputStrings = InputText.Split(
                new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            dateFormat = DateFormatEnum.YYYYMMDD;
            rbDFYYYYMMDD.IsChecked = true;
            dateTimeCols = DateTimeColsEnum.One;
            rbDTColsOne.IsChecked = true;
            listProcValues = new List<MyProcItem>();
            SetupAll();
        }

        /// <summary>
        /// Number of leading columns (after the skipped ones) consumed by date and time.
        /// </summary>
        int DateTimeColsCount
            => dateTimeCols == DateTimeColsEnum.One ? 1 : 2;

        /// <summary>
        /// On rejected input the event is marked handled and the grid is not rebuilt; otherwise
        /// SkipFirstLines already holds the new value when SetupAll runs.
        /// </summary>
        private void tbxFirstRows_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidate.ProcessAndValidateInput<int>(ref prevFirstLines,
                tbxFirstRows, () => SkipFirstLines, x => SkipFirstLines = x, myVarDefI))
            {
                e.Handled = true;
                return;
            }
            SetupAll();
        }

        private void tbxFirstCols_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidate.ProcessAndValidateInput<int>(ref prevFirstCols,
                tbxFirstCols, () => SkipFirstCols, x => SkipFirstCols = x, myVarDefI))
            {
                e.Handled = true;
                return;
            }
            SetupAll();
        }

        /// <summary>
        /// Each option handler returns early when the choice is unchanged, avoiding a needless
        /// re-parse and grid rebuild.
        /// </summary>
        private void rbColSepTab_Click(object sender, RoutedEventArgs e)
        {
            if (ColSeparator == '\t')
                return;
            ColSeparator = '\t';
            SetupAll();
        }
        private void rbColSepComma_Click(object sender, RoutedEventArgs e)
        {
            if (ColSeparator == ',')
                return;
            ColSeparator = ',';
            SetupAll();
        }
        private void rbColSepSemicolon_Click(object sender, RoutedEventArgs e)
        {
            if (ColSeparator == ';')
                return;
            ColSeparator = ';';
            SetupAll();
        }

        /// <summary>
        /// Parses InputStrings into listProcValues, dropping any row whose time cannot be parsed or
        /// does not increase.
        /// </summary>
        void InterpretTemp()
        {
            listProcValues.Clear();
            Valid = false;
            char[] chSep = new char[] { ColSeparator };
            // Counts input lines consumed so far, so the first SkipFirstLines lines are skipped
            // before any other test.
            int skipLines = 0;
            DateTime prevDate = new DateTime(1900, 1, 1, 0, 0, 0);
            ColCount = 0;
            foreach(string strRow in InputStrings)
            {
                if(skipLines < SkipFirstLines)
                {
                    skipLines++;
                    continue;
                }
                if (String.IsNullOrEmpty(strRow)) continue;
                string[] strCols = strRow.Split(chSep);
                // A row needs at least one value column beyond the skipped and date/time columns;
                // e.g. SkipFirstCols = 1 with DateFirst needs 4 or more cells.
                if(strCols.Length <= DateTimeColsCount + SkipFirstCols)
                    continue;
                DateTime dt = DateTime.Now;
                try
                {
                    // Builds "<date> <time>" in either two-column layout; for TimeFirst the cells
                    // are swapped so the parser always sees the date first.
                    string strDT = "";
                    switch (dateTimeCols)
                    {
                        case DateTimeColsEnum.One:
                            strDT = strCols[SkipFirstCols].Trim();
                            break;
                        case DateTimeColsEnum.DateFirst:
                            strDT = strCols[SkipFirstCols].Trim() + " "
                                + strCols[SkipFirstCols + 1].Trim();
                            break;
                        case DateTimeColsEnum.TimeFirst:
                            strDT = strCols[SkipFirstCols + 1].Trim() + " "
                                + strCols[SkipFirstCols].Trim();
                            break;
                    }
                    switch (dateFormat)
                    {
                        case DateFormatEnum.YYYYMMDD:
                            dt = VariableHandler.RealTimePoint.ParseAndValidateYYYYMMDD(strDT);
                            break;
                        case DateFormatEnum.DDMMYYYY:
                            dt = VariableHandler.RealTimePoint.ParseAndValidateDDMMYYYY(strDT);
                            break;
                        case DateFormatEnum.MMDDYYYY:
                            dt = VariableHandler.RealTimePoint.ParseAndValidateMMDDYYYY(strDT);
                            break;
                    }
                }
                catch (Exception) { continue; }
                // Keeps times strictly increasing: duplicate or earlier timestamps, and anything
                // not after the initial 1900-01-01 value, are dropped.
                if (dt <= prevDate)
                    continue;
                prevDate = dt;
                List<double> listD = new List<double>();
                // A cell that fails to parse becomes NaN instead of being skipped, so each value
                // keeps its column index across rows.
                for (int i = SkipFirstCols + DateTimeColsCount; i < strCols.Length; i++)
                {
                    try
                    {
                        listD.Add(VariableHandler.T.ParseAndValidate(strCols[i]));
                    }
                    catch (Exception) { listD.Add(Double.NaN); }
                }
                if (ColCount < listD.Count) ColCount = listD.Count;
                listProcValues.Add(new MyProcItem(dt, listD));
            }
            // Runs only after all rows are read, because ColCount is final only then.
            listProcValues.ForEach(x => x.SetChannelCount(ColCount));
            if(listProcValues.Count > 0 && ColCount > 0)
                Valid = true;
        }

        /// <summary>
        /// Builds a time column followed by ColCount value columns. Value column i sits at grid
        /// index i + 1 and binds to ValuesStr[i], which CheckPossibleImport and DoImport rely on.
        /// </summary>
        void SetupTempRes()
        {
            if(!Valid)
            {
                lvProcessed.IsEnabled = false;
                return;
            }
            GridView gv = new GridView();
            gv.AllowsColumnReorder = false;
            GridViewColumn gvc = new GridViewColumn();
            gvc.DisplayMemberBinding = new System.Windows.Data.Binding("TimePointStr");
            gvc.Header = Xlator.X("Tidpunkt");
            // NaN lets the time column size itself to its content.
            gvc.Width = Double.NaN;
            gv.Columns.Add(gvc);
            for (int i = 0; i < ColCount; i++)
            {
                gvc = new GridViewColumn();
                gvc.DisplayMemberBinding =
                    new System.Windows.Data.Binding(String.Format("ValuesStr[{0}]", i));
                // A fresh CheckBox per column; its IsChecked state is the user's channel selection
                // read back on OK.
                gvc.Header = GetColHeader();
                gvc.Width = 100;
                gv.Columns.Add(gvc);
            }
            lvProcessed.ItemsSource = listProcValues;
            lvProcessed.View = gv;
            lvProcessed.IsEnabled = true;
        }

        object GetColHeader()
        {
            return new CheckBox { Content = Xlator.X("Importera") };
        }

        /// <summary>
        /// Clears the old source and view first, so when parsing yields nothing the list stays
        /// empty and disabled.
        /// </summary>
        void SetupAll()
        {
            lvProcessed.ItemsSource = null;
            lvProcessed.View = null;
            InterpretTemp();
            SetupTempRes();
        }

        /// <summary>
        /// Counts checked columns holding at least one non-NaN value that passes the validator.
        /// Checked columns without such values are ignored. More than one such column or none shows
        /// a message and returns false. The View cast is reached only when ColCount &gt; 0, and
        /// that implies Valid and a built GridView.
        /// </summary>
        bool CheckPossibleImport()
        {
            Boolean foundChCandidate = false;
            for (int i = 0; i < ColCount; i++)
            {
                CheckBox cb = (CheckBox)((GridView)lvProcessed.View).Columns[i+1].Header;
                if(cb.IsChecked != true)
                    continue;
                DateTime earliest
                    = VariableHandler.RealTimePoint.ParseAndValidate("2100-01-01 00:00");
                DateTime latest
                    = VariableHandler.RealTimePoint.ParseAndValidate("1900-01-01 00:00");
                Boolean foundInVect = false;
                foreach(MyProcItem mpii in listProcValues)
                {
                    if (Double.IsNaN(mpii.Values[i]))
                        continue;
                    if (!ImportedDataValidator.theValidator(mpii.Values[i]))
                        continue;
                    if (earliest > mpii.TimePoint)
                        earliest = mpii.TimePoint;
                    if (latest < mpii.TimePoint)
                        latest = mpii.TimePoint;
                    foundInVect = true;
                }
                if(foundInVect)
                {
                    if(foundChCandidate)
                    {
                        MessageBox.Show(Xlator.X("Kan inte importera fler än en kanal."),
                            Xlator.X("Avsluta dialog"), MessageBoxButton.OK, MessageBoxImage.Hand);
                        return false;
                    }
                    foundChCandidate = true;
                }
            }
            if(!foundChCandidate)
            {
                MessageBox.Show(Xlator.X("Inga värden valda eller giltiga för import."),
                    Xlator.X("Avsluta dialog"), MessageBoxButton.OK, MessageBoxImage.Hand);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds ImportedData from the first checked column with usable values; after
        /// CheckPossibleImport that is the only such column. Values are added in the rows'
        /// increasing time order.
        /// </summary>
        void DoImport()
        {
            for (int i = 0; i < ColCount; i++)
            {
                CheckBox cb = (CheckBox)((GridView)lvProcessed.View).Columns[i + 1].Header;
                if (cb.IsChecked != true)
                    continue;
                ConstFuncOfRRT<double> imported = new ConstFuncOfRRT<double>(true);
                foreach (MyProcItem mpii in listProcValues)
                {
                    if (Double.IsNaN(mpii.Values[i]))
                        continue;
                    if (!ImportedDataValidator.theValidator(mpii.Values[i]))
                        continue;
                    imported.AddChange(new RRTimeGO(mpii.TimePoint), mpii.Values[i]);
                }
                // When no value survives, ImportedData keeps whatever value it had before.
                if(imported.Data.Count > 0)
                {
                    ImportedData = new LinearFuncOfRRT(imported, null);
                    return;
                }
            }
        }

        /// <summary>
        /// A failed check keeps the dialog open; only a passed check imports, sets DialogResult and
        /// closes.
        /// </summary>
        private void buOK_Click(object sender, RoutedEventArgs e)
        {
            if (!CheckPossibleImport())
            {
                e.Handled = true;
                return;
            }
            DoImport();
            DialogResult = true;
            Close();
        }

        /// <summary>
        /// Date-format handlers: each switches the parser used in InterpretTemp and re-parses.
        /// </summary>
        private void rbDFYYYYMMDD_Click(object sender, RoutedEventArgs e)
        {
            if (dateFormat == DateFormatEnum.YYYYMMDD)
                return;
            dateFormat = DateFormatEnum.YYYYMMDD;
            SetupAll();
        }

        private void rbDFDDMMYYYY_Click(object sender, RoutedEventArgs e)
        {
            if (dateFormat == DateFormatEnum.DDMMYYYY)
                return;
            dateFormat = DateFormatEnum.DDMMYYYY;
            SetupAll();
        }

        private void rbDFMMDDYYYY_Click(object sender, RoutedEventArgs e)
        {
            if (dateFormat == DateFormatEnum.MMDDYYYY)
                return;
            dateFormat = DateFormatEnum.MMDDYYYY;
            SetupAll();
        }

        /// <summary>
        /// Date/time layout handlers: changing the layout shifts where value columns start, so the
        /// whole grid is rebuilt.
        /// </summary>
        private void rbDTColsOne_Click(object sender, RoutedEventArgs e)
        {
            if (dateTimeCols == DateTimeColsEnum.One)
                return;
            dateTimeCols = DateTimeColsEnum.One;
            SetupAll();
        }

        private void rbDTColsDateFirst_Click(object sender, RoutedEventArgs e)
        {
            if (dateTimeCols == DateTimeColsEnum.DateFirst)
                return;
            dateTimeCols = DateTimeColsEnum.DateFirst;
            SetupAll();
        }

        private void rbDTColsTimeFirst_Click(object sender, RoutedEventArgs e)
        {
            if (dateTimeCols == DateTimeColsEnum.TimeFirst)
                return;
            dateTimeCols = DateTimeColsEnum.TimeFirst;
            SetupAll();
        }
    }
}

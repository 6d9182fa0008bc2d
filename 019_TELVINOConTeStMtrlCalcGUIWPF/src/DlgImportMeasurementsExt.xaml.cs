/*
 * Turns pasted delimited text into timed measurement rows and lets the user assign each value
 * column to an import target. Window_Loaded resets the settings and splits InputText into lines.
 * Each accepted settings change calls SetupAll, which reparses every line (InterpretTemp),
 * rebuilds the preview grid with a combo box header per value column (SetupTempRes), and toggles
 * the time option groups. On OK, CheckPossibleImport reads the combo choices back from the grid
 * headers and checks per-target column counts, then DoImport builds ImportResult. The caller sets
 * ImportSpec and InputText before showing the dialog and reads ImportResult after DialogResult is
 * true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

// Meaning of RoutedEventArgs.Handled = true:
//  The event will use my handling and the event will not go further by the
//  underlying mechanisms.

namespace TELVINO.ConTeSt.MtrlCalcGUIWPF {

    public partial class DlgImportMeasurementsExt : Window {

        /// <summary>
        /// Import targets. Index k here matches index k in ListImportSpecColumns and ImportResult,
        /// and item k+1 in every column header combo box.
        /// </summary>
        public List<ImportDescr> ImportSpec { get; set; }
        /// <summary>
        /// Set only by DoImport. It holds one entry per ImportSpec entry, and the entry is null
        /// where no column was assigned to that target.
        /// </summary>
        public List<List<MtrlCalcBO.DoubleValueRow>> ImportResult { get; private set; }

        /// <summary>
        /// Must be non-null before the window loads, because Window_Loaded splits it.
        /// </summary>
        public string InputText { get; set; }
        /// <summary>
        /// True after InterpretTemp only when at least one row was accepted and it has at least one
        /// value column.
        /// </summary>
        public bool Valid { get; private set; }  // OUT

        // vars to be setup dependent of all dialog setups

        readonly Misc.VarDefI myVarDefI = 
            new Misc.VarDefI("", "", a => a >= 0, "0 <= ___");

        /// <summary>
        /// Always a one-element array; the separator click handlers compare only element 0.
        /// </summary>
        char[] ColSeparator;  // fixed

        /// <summary>
        /// Counts lines of InputStrings, which excludes blank lines because the split removes empty
        /// entries.
        /// </summary>
        int SkipFirstLines;   // editable
        /// <summary>
        /// Fields skipped at the start of every line, before the time field or fields.
        /// </summary>
        int SkipFirstCols;    // editable
        /// <summary>
        /// Set once in Window_Loaded; every reparse reads from this same array.
        /// </summary>
        string[] InputStrings;
        /// <summary>
        /// True: times are parsed as dates from one or two fields. False: one numeric field is an
        /// offset from RelativeTimeStart.
        /// </summary>
        bool UseRealTime;     // Realtime or Relative time period
        /// <summary>
        /// Base time for relative mode; each offset is converted to seconds and added to it.
        /// </summary>
        DateTime RelativeTimeStart;  // start time period

        /// <summary>
        /// Chooses which RealTimePoint parser InterpretTemp calls on the date and time text.
        /// </summary>
        enum DateFormatEnum {
            YYYYMMDD,
            DDMMYYYY,
            MMDDYYYY
        };
        DateFormatEnum dateFormat;  // if UseRealTime

        /// <summary>
        /// One means date and time share a field. The other two mean two adjacent fields that are
        /// joined as "date time" before parsing.
        /// </summary>
        enum DateTimeColsEnum {
            One,
            DateFirst,
            TimeFirst
        };
        DateTimeColsEnum dateTimeCols;  // combo of realtime 

        // intermediate values

        private int ColCount;

        /// <summary>
        /// Last accepted text of each edit box, passed by ref to ProcessAndValidateInput with the
        /// box and the matching field.
        /// </summary>
        string prevFirstLines;
        string prevFirstCols;
        string prevRelativeTimeStart;

        /// <summary>
        /// One accepted input line: its time point and its parsed values, padded to the common
        /// column count.
        /// </summary>
        public class MyProcItem {
            /// <summary>
            /// Raw parsed values; this can be shorter than ColCount when the line had fewer fields.
            /// </summary>
            List<double> listD;

            public DateTime TimePoint { get; private set; }
            public string   TimePointStr { get; private set; }

            public double[] Values { get; private set; }
            public string[] ValuesStr { get; private set; }

            /// <summary>
            /// Values and ValuesStr stay null until SetChannelCount is called, so it must run
            /// before the grid binds to this item.
            /// </summary>
            public MyProcItem(DateTime dt, List<double> ld) {
                listD = ld;
                TimePoint = dt;
                TimePointStr = Misc.VariableHandler.RealTimePoint.Format(TimePoint);
            }

            /// <summary>
            /// Pads or cuts to c columns. With c = 3 and listD [1.5, NaN], Values becomes [1.5,
            /// NaN, NaN], and ValuesStr gets the formatted 1.5 and then two empty strings.
            /// </summary>
            public void SetChannelCount(int c) {
                Values = new double[c];
                ValuesStr = new string[c];
                for (int i = 0; i < c; i++) {
                    if (i < listD.Count)
                        Values[i] = listD[i]; else
                        Values[i] = double.NaN;
                    ValuesStr[i] = double.IsNaN(Values[i]) ? "" :
                        Misc.VariableHandler.T.Format(Values[i]);
                }
            }
        }

        /// <summary>
        /// Preview rows. The grid binds to this list, and InterpretTemp clears and refills it in
        /// place.
        /// </summary>
        List<MyProcItem> listProcValues = new List<MyProcItem>();

        /// <summary>
        /// For each ImportSpec index, the value column indices whose header combo selects that
        /// target, in grid column order.
        /// </summary>
        List<List<int>> ListImportSpecColumns;


        /// <summary>
        /// Sets the localized texts only; settings are given their defaults later in Window_Loaded.
        /// </summary>
        public DlgImportMeasurementsExt() {
            InitializeComponent();
            Title = MiscNoSer.Xlator.XI("ade76c23-6289-4687-bf90-adc08ea7ca89", "Importera mätdata");

            gbColSeparator.Header = MiscNoSer.Xlator.XI("071c647c-12ba-40b4-8adb-823e127b7887", "Kolumnavskiljare");
            rbColSepTab.Content = MiscNoSer.Xlator.XI("e784d99f-796c-499f-a602-78ca5ec37236", "Tab");
            rbColSepComma.Content = MiscNoSer.Xlator.XI("3d1f6a5d-24b8-4c3e-b6c1-e35b5b916a60", ", (komma)");
            rbColSepSemicolon.Content = MiscNoSer.Xlator.XI("3fd1728c-f48f-4687-b90e-ec8a21868419", "; (semikolon)");

            gbSkip.Header = MiscNoSer.Xlator.XI("8bf78695-d9af-4d08-b1be-0dbfbc4700a9", "Hoppa över");
            txFirstRows.Text = MiscNoSer.Xlator.XI("47fedb3b-7344-40ca-83bc-b28b582dd227", "Första rader");
            txFirstCols.Text = MiscNoSer.Xlator.XI("888ff7f4-05b9-43e4-9914-42af1d35b90a", "Första kolumner");

            gbInput.Header = MiscNoSer.Xlator.XI("b3e8b3e9-41de-41a2-840a-a6567329832f", "Inläst text");
            gbProcessed.Header = MiscNoSer.Xlator.XI("459306c7-bf7d-4959-af54-3d40195b8cf4", "Interpreterade tidpunkter och data för import");

            buOK.Content = MiscNoSer.Xlator.XI("9b1269a9-03dd-4088-9607-dc5b2b52f01d", "Ok");
            buCancel.Content = MiscNoSer.Xlator.XI("bd1a2d70-44c7-4190-b868-e82a2a8f75ce", "Avbryt");

            gbDateTimeType.Header = MiscNoSer.Xlator.XI("cf51f037-102a-42c5-a078-7f48812926ac", "Typ av tidsspecifikation");
            rbRealtime.Content = MiscNoSer.Xlator.XI("16920521-9150-4942-b519-b46eedc36ed7", "Realtid");
            rbRelativeTime.Content = MiscNoSer.Xlator.XI("09816154-4961-4c73-9e3a-e958e6a72612", "Relativ tid");

            gbRelativeTime.Header = MiscNoSer.Xlator.XI("a7c6ee51-dfd3-4be0-957b-f555098e210e", "Relativ tid");
            tbRelativeTimeUnit.Text = MiscNoSer.Xlator.XI("e7f4c3b7-8be7-4adb-a8ef-a5298f79a876", "Enhet");
            tbRelativeTimeStart.Text = MiscNoSer.Xlator.XI("32dcb0f4-38f3-4fa0-9413-9c1be541dc5b", "Start (åååå-mm-dd tt.mm.ss)");

            gbDateFormat.Header = MiscNoSer.Xlator.XI("0b4dec9e-2fd8-49f9-8d90-ba43fb8fc8e5", "Datumformat");
            rbDFYYYYMMDD.Content = MiscNoSer.Xlator.XI("bc21bccc-e666-4221-8943-a330f92c95b9", "yyyy-mm-dd");
            rbDFDDMMYYYY.Content = MiscNoSer.Xlator.XI("29d6177d-6cba-4703-b01e-518df7ebb76d", "dd-mm-yyyy");
            rbDFMMDDYYYY.Content = MiscNoSer.Xlator.XI("cfc9fb55-6d5f-4e88-9852-5759b90a47fb", "mm-dd-yyyy");

            gbDateTimeColums.Header = MiscNoSer.Xlator.XI("723c9d56-4542-44a3-8a50-c39e6f946199", "Kolumner för datum och tid");
            rbDTColsOne.Content = MiscNoSer.Xlator.XI("71dee3f1-3d81-43c2-ae89-8d71e511ad4b", "En kolumn med bägge");
            rbDTColsDateFirst.Content = MiscNoSer.Xlator.XI("af3ca9c7-c9df-40d4-a205-389104eb6da6", "Två kolumner, datum först");
            rbDTColsTimeFirst.Content = MiscNoSer.Xlator.XI("89e7db8a-a527-46c4-93c8-497ae429dce2", "Två kolumner, tid först");

        }

        /// <summary>
        /// Resets every setting to its default on each load: no skipped lines or columns, tab
        /// separator, real time, first relative unit, relative start at the current time,
        /// year-first dates and a single date/time field.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e) {
            // General parameters

            tbxFirstRows.Text = prevFirstLines =
                        myVarDefI.Format(SkipFirstLines = 0);
            tbxFirstCols.Text = prevFirstCols =
                        myVarDefI.Format(SkipFirstCols = 0);
            ColSeparator = new char[] { '\t' };
            rbColSepTab.IsChecked = true;

            // Date / time

            tbxInput.Text = InputText;
            // Splitting on both '\r' and '\n' with RemoveEmptyEntries treats CRLF as one break and
            // drops blank lines.
            InputStrings = InputText.Split(
                new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

            rbRealtime.IsChecked = (UseRealTime = true);
            cbRelativeTimeUnit.Items.Clear();
            RelTimeUnit.UnitList.ForEach(x => cbRelativeTimeUnit.Items.Add(x));
            cbRelativeTimeUnit.SelectedIndex = 0;
            RelativeTimeStart = DateTime.Now;
            tbxRelativeTimeStart.Text = prevRelativeTimeStart =
                                Misc.VariableHandler.RealTimePoint.Format(RelativeTimeStart);

            dateFormat = DateFormatEnum.YYYYMMDD;
            rbDFYYYYMMDD.IsChecked = true;

            dateTimeCols = DateTimeColsEnum.One;
            rbDTColsOne.IsChecked = true;

            SetupAll();
        }

        /// <summary>
        /// Detaching the grid first keeps it from showing listProcValues while InterpretTemp clears
        /// and refills it in place. Every column choice the user made in the headers is lost,
        /// because new combo boxes are created.
        /// </summary>
        private void SetupAll() {
            lvProcessed.ItemsSource = null;
            lvProcessed.View = null;
            InterpretTemp();
            SetupTempRes();
            EnableControls();
        }

        /// <summary>
        /// Date format and field layout apply only in real-time mode, and the relative time group
        /// applies only in relative mode.
        /// </summary>
        private void EnableControls() {
            gbDateFormat.IsEnabled = UseRealTime;
            gbDateTimeColums.IsEnabled = UseRealTime;
            gbRelativeTime.IsEnabled = !UseRealTime;
        }

        /// <summary>
        /// If the text is rejected, the event is marked handled and the preview is not rebuilt. If
        /// it is accepted, SkipFirstLines is updated and everything is reparsed.
        /// </summary>
        private void tbxFirstRows_TELVINOValidate(object sender, RoutedEventArgs e) {
            if (!MiscGUIWPF.ProcessAndValidate.ProcessAndValidateInput(
                        ref prevFirstLines, tbxFirstRows,
                        () => SkipFirstLines, x => SkipFirstLines = x,
                        myVarDefI)) {
                e.Handled = true;
                return;
            }
            SetupAll();
        }

        private void tbxFirstCols_TELVINOValidate(object sender, RoutedEventArgs e) {
            if (!MiscGUIWPF.ProcessAndValidate.ProcessAndValidateInput(
                        ref prevFirstCols, tbxFirstCols,
                        () => SkipFirstCols, x => SkipFirstCols = x,
                        myVarDefI)) {
                e.Handled = true;
                return;
            }
            SetupAll();
        }

        private void rbColSepTab_Click(object sender, RoutedEventArgs e) {
            // Click also fires on a radio button that is already checked, so this guard avoids a
            // needless reparse, which would also reset the column choices.
            if (ColSeparator[0] == '\t') return;
            ColSeparator = new char[] { '\t' };
            SetupAll();
        }

        private void rbColSepComma_Click(object sender, RoutedEventArgs e) {
            if (ColSeparator[0] == ',') return;
            ColSeparator = new char[] { ',' };
            SetupAll();
        }

        private void rbColSepSemicolon_Click(object sender, RoutedEventArgs e) {
            if (ColSeparator[0] == ';') return;
            ColSeparator = new char[] { ';' };
            SetupAll();
        }

        /// <summary>
        /// If the check fails, the dialog stays open. DoImport depends on the ListImportSpecColumns
        /// that CheckPossibleImport has just built, so this order is required.
        /// </summary>
        private void buOK_Click(object sender, RoutedEventArgs e) {
            if (!CheckPossibleImport()) {
                e.Handled = true;
                return;
            }

            DoImport();

            DialogResult = true;
            Close();  // Window closes and returns DialogResult == true
            // (shortcircuits redundant default behavior)
        }

        /// <summary>
        /// Fields used by the time in real-time mode. Relative mode always uses one field.
        /// </summary>
        int DateTimeColsCount => (dateTimeCols == DateTimeColsEnum.One) ? 1 : 2;

        /// <summary>
        /// Parses every line after SkipFirstLines into a MyProcItem and drops lines with too few
        /// fields, an unparsable time, or a time not later than the previously accepted one.
        /// ColCount ends as the widest accepted row's value count.
        /// </summary>
        private void InterpretTemp() {
            listProcValues.Clear();
            Valid = false;

            int LineIx = 0;
            // Start value for the "time must progress" rule. With times 10:00, 10:00, 09:59 and
            // 10:01, only the first and the last are kept.
            DateTime PrevValue = new DateTime(1900, 1, 1, 0, 0, 0);
            ColCount = 0;

            foreach (string LineStr in InputStrings) {
                if (LineIx++ < SkipFirstLines) continue;
                if (string.IsNullOrEmpty(LineStr)) continue;
                        // ignore empty lines.

                string[] LineCols = LineStr.Split(ColSeparator);
                // A line needs at least one value column after the skipped columns and the time
                // columns. With SkipFirstCols = 1 and two date/time columns, a line needs 4 or
                // more fields, so a 3-field line is dropped. In relative mode the time uses one
                // column.
                if (LineCols.Length <= (UseRealTime ? DateTimeColsCount : 1) + SkipFirstCols) 
                    continue;

                // datum och tid:

                DateTime dt = DateTime.Now;
                // Any exception from picking fields or parsing drops the line.
                if (UseRealTime) {
                    try {
                        string pdStr = "";
                        switch (dateTimeCols) {
                            case DateTimeColsEnum.One:
                                pdStr = LineCols[SkipFirstCols].Trim(); break;
                            case DateTimeColsEnum.DateFirst:
                                // DateFirst joins field k and field k+1. TimeFirst joins them in
                                // reverse order, so the parser always gets the date before the
                                // time.
                                pdStr = LineCols[SkipFirstCols].Trim() + " " +
                                        LineCols[SkipFirstCols+1].Trim(); break;
                            case DateTimeColsEnum.TimeFirst:
                                pdStr = LineCols[SkipFirstCols+1].Trim() + " " +
                                        LineCols[SkipFirstCols].Trim(); break;
                        }
                        switch (dateFormat) {
                            case DateFormatEnum.YYYYMMDD:
                                dt = Misc.VariableHandler.RealTimePoint.ParseAndValidateYYYYMMDD(pdStr);
                                break;
                            case DateFormatEnum.DDMMYYYY:
                                dt = Misc.VariableHandler.RealTimePoint.ParseAndValidateDDMMYYYY(pdStr);
                                break;
                            case DateFormatEnum.MMDDYYYY:
                                dt = Misc.VariableHandler.RealTimePoint.ParseAndValidateMMDDYYYY(pdStr);
                                break;
                        }
                    } catch (Exception) {
                        continue;  // cannot interpret line
                    }

                    // DateTime interpreted.

                    if (dt <= PrevValue) continue;

                    // Time must progress.

                    PrevValue = dt;

                } else {  // relative time

                    try {
                        string p = LineCols[SkipFirstCols].Trim();
                        double rt = Misc.VariableHandler.TimeRelNoRound.ParseAndValidate(p);
                        // Converts the offset with the selected unit's factor. With rt = 1.5 and a
                        // factor of 60, the time is RelativeTimeStart plus 90 seconds.
                        dt = RelativeTimeStart.AddSeconds(rt * ((RelTimeUnit)cbRelativeTimeUnit.SelectedItem).MulFactorToSec);
                    } catch (Exception) {
                        continue;  // cannot interpret line
                    }

                    // DateTime interpreted.

                    if (dt <= PrevValue) continue;

                    // Time must progress.

                    PrevValue = dt;

                }

                // dataserierna:

                List<double> lvv = new List<double>();
                // Value columns start right after the skipped fields and the time fields, so
                // lvv[0] is the first value column.
                for (int ix = SkipFirstCols + (UseRealTime ? DateTimeColsCount : 1); 
                            ix < LineCols.Length; ix++) {
                    // A blank or unparsable field becomes NaN instead of being removed, so later
                    // values keep their column position.
                    if (string.IsNullOrWhiteSpace(LineCols[ix]))
                        lvv.Add(double.NaN);
                        else
                    try {
                        lvv.Add(Misc.VariableHandler.ParseDouble(LineCols[ix]));
                    } catch (Exception) {
                        lvv.Add(double.NaN);
                    }
                }
                if (ColCount < lvv.Count) ColCount = lvv.Count;

                // Both are valid, add-

                listProcValues.Add(new MyProcItem(dt, lvv));
            }

            // Pads every row to ColCount, so each grid column binds to an existing ValuesStr
            // index.
            listProcValues.ForEach(x => x.SetChannelCount(ColCount));

            if (listProcValues.Count > 0 && ColCount > 0) Valid = true;
        }

        /// <summary>
        /// Builds the preview grid. The first column shows the time, and each value column has a
        /// combo box as its header, which CheckPossibleImport reads back by position.
        /// </summary>
        private void SetupTempRes() {
            if (!Valid) {
                lvProcessed.IsEnabled = false;
                return;
            }

            GridView gv = new GridView();
            gv.AllowsColumnReorder = false;

            GridViewColumn gvc = new GridViewColumn();
            gvc.DisplayMemberBinding = new System.Windows.Data.Binding("TimePointStr");
            gvc.Header = MiscNoSer.Xlator.XI("e30d9ab1-f9d3-4ad9-9fe5-694ca0ed467f", "Tidpunkt");
            // NaN width makes the time column size itself to its content.
            gvc.Width = double.NaN;
            gv.Columns.Add(gvc);

            for (int i = 0; i < ColCount; i++) {
                gvc = new GridViewColumn();
               // The binding indexes the row's ValuesStr array, so value column i shows
               // ValuesStr[i].
               gvc.DisplayMemberBinding = new System.Windows.Data.Binding($"ValuesStr[{i}]");

                gvc.Header = GetColHeader();
                gvc.Width = 100;
                gv.Columns.Add(gvc);
            }

            lvProcessed.ItemsSource = listProcValues;
            lvProcessed.View = gv;

            lvProcessed.IsEnabled = true;
        }

        /// <summary>
        /// Item 0 means "do not import" and item k+1 is ImportSpec[k], so SelectedIndex - 1 gives
        /// the target index.
        /// </summary>
        private object GetColHeader() {
            ComboBox cb = new ComboBox();
            cb.Margin = new Thickness(4.0);
            cb.Items.Add(MiscNoSer.Xlator.XI("77c59dc7-6021-4484-a0b1-9b909c91a5a0", "Importera inte"));
            ImportSpec.ForEach(x => cb.Items.Add(x));
            cb.SelectedIndex = 0;
            return cb;
        }

        /// <summary>
        /// Maps each selected value column to its target. A column with only NaN values is not
        /// counted, even when a target is selected for it. Then each target's IsNumberOk is asked
        /// whether its column count is allowed.
        /// </summary>
        private bool CheckPossibleImport() {
            ListImportSpecColumns = new List<List<int>>();
            for (int i = 0; i < ImportSpec.Count(); i++)
                ListImportSpecColumns.Add(new List<int>());

            for (int i = 0; i < ColCount; i++) {
                // Grid column 0 is the time, so value column i is at position i + 1.
                ComboBox cb = (ComboBox)(((GridView)(lvProcessed.View)).Columns[i + 1].Header);
                int ix = cb.SelectedIndex;
                if (ix != 0) {  // not "Importera inte"
                    ix--;  // Adjust.
                           // it is a column where the user wants data.

                    DateTime dMin = Misc.VariableHandler.RealTimePoint.ParseAndValidate(
                        "2100-01-01 00:00");
                    DateTime dMax =Misc.VariableHandler.RealTimePoint.ParseAndValidate(
                        "1900-01-01 00:00");

                    // A selected column counts only if at least one row has a non-NaN value in it.
                    bool AtLeastOneValue = false;
                    foreach (var t in listProcValues) {
                        if (!double.IsNaN(t.Values[i])) {
                            if (dMin > t.TimePoint) dMin = t.TimePoint;  // first time stamp
                            if (dMax < t.TimePoint) dMax = t.TimePoint;  // last time stamp
                            AtLeastOneValue = true;  // NaN may be used as a spacer
                        }
                    }

                    if (AtLeastOneValue) {
                        // add this column
                        ListImportSpecColumns[ix].Add(i);
                    }
                }
            }

            // The first target whose count is rejected shows a message, and false keeps the dialog
            // open.
            for (int i = 0; i < ImportSpec.Count(); i++)
                if (!ImportSpec[i].IsNumberOk(ListImportSpecColumns[i].Count())) {
                    MessageBox.Show(
                        string.Format(
                        MiscNoSer.Xlator.XI("c2cf44ec-884d-4fa3-bc7d-aa269a749587", "Antalet valda kolumner för {0} ej tillåtet."),
                        ImportSpec[i].Name),
                    MiscNoSer.Xlator.XI("b87a0689-2877-475f-be9a-133c851dc240", "Avsluta dialog"), MessageBoxButton.OK, MessageBoxImage.Hand);
                    return false;
                }

            return true;
        }

        /// <summary>
        /// For each target with d assigned columns, every accepted row becomes one DoubleValueRow
        /// with d values in column order. For columns 0 and 2 and row values [5, 7, NaN], the row
        /// gives v = [5, 0] and use = [true, false].
        /// </summary>
        private void DoImport() {
            ImportResult = new List<List<MtrlCalcBO.DoubleValueRow>>();
            for (int i = 0; i < ImportSpec.Count(); i++) {
                int d = ListImportSpecColumns[i].Count();
                // A null entry marks a target that got no columns, so indices stay aligned with
                // ImportSpec.
                if (d == 0) { ImportResult.Add(null); continue; }

                List<MtrlCalcBO.DoubleValueRow> ldv = new List<MtrlCalcBO.DoubleValueRow>();

                foreach (var t in listProcValues) {
                    // one time base - and one time base only
                    double[] v = new double[d];
                    bool[] use = new bool[d];
                    for (int dim = 0; dim < d; dim++) {
                        if (double.IsNaN(t.Values[ListImportSpecColumns[i][dim]])) {
                            // NaN is stored as 0 with use set to false, so a missing value is
                            // flagged rather than passed on.
                            v[dim] = 0E0;
                            use[dim] = false;
                        } else {
                            v[dim] = t.Values[ListImportSpecColumns[i][dim]];
                            use[dim] = true;
                        }

                    }

                    MtrlCalcBO.DoubleValueRow dvr = new MtrlCalcBO.DoubleValueRow(t.TimePoint, v, use);
                    ldv.Add(dvr);
                }

                ImportResult.Add(ldv);
            }
        }

        /// <summary>
        /// Each date format handler reparses only when the format actually changes.
        /// </summary>
        private void rbDFYYYYMMDD_Click(object sender, RoutedEventArgs e) {
            if (dateFormat == DateFormatEnum.YYYYMMDD) return;

            dateFormat = DateFormatEnum.YYYYMMDD;
            SetupAll();
        }

        private void rbDFDDMMYYYY_Click(object sender, RoutedEventArgs e) {
            if (dateFormat == DateFormatEnum.DDMMYYYY) return;

            dateFormat = DateFormatEnum.DDMMYYYY;
            SetupAll();
        }

        private void rbDFMMDDYYYY_Click(object sender, RoutedEventArgs e) {
            if (dateFormat == DateFormatEnum.MMDDYYYY) return;

            dateFormat = DateFormatEnum.MMDDYYYY;
            SetupAll();
        }

        /// <summary>
        /// Changing the field layout changes which fields hold the time and where the value columns
        /// begin, so the rows are reparsed.
        /// </summary>
        private void rbDTColsOne_Click(object sender, RoutedEventArgs e) {
            if (dateTimeCols == DateTimeColsEnum.One) return;

            dateTimeCols = DateTimeColsEnum.One;
            SetupAll();
        }

        private void rbDTColsDateFirst_Click(object sender, RoutedEventArgs e) {
            if (dateTimeCols == DateTimeColsEnum.DateFirst) return;

            dateTimeCols = DateTimeColsEnum.DateFirst;
            SetupAll();
        }

        private void rbDTColsTimeFirst_Click(object sender, RoutedEventArgs e) {
            if (dateTimeCols == DateTimeColsEnum.TimeFirst) return;

            dateTimeCols = DateTimeColsEnum.TimeFirst;
            SetupAll();
        }

        /// <summary>
        /// A new unit rescales every relative offset, so the rows are reparsed on each change.
        /// </summary>
        private void cbRelativeTimeUnit_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            SetupAll();
        }

        /// <summary>
        /// The start text is checked with the same real-time parser used for time points. If it is
        /// rejected, the previous start time is kept and nothing is rebuilt.
        /// </summary>
        private void tbxRelativeTimeStart_TELVINOValidate(object sender, RoutedEventArgs e) {
            if (!MiscGUIWPF.ProcessAndValidate.ProcessAndValidateInput(
                        ref prevRelativeTimeStart, tbxRelativeTimeStart,
                        () => RelativeTimeStart, x => RelativeTimeStart = x,
                        Misc.VariableHandler.RealTimePoint)) {
                e.Handled = true;
                return;
            }
            SetupAll();
        }

        /// <summary>
        /// Switching the time mode changes how many leading fields are time fields, so the rows are
        /// reparsed and the option groups are enabled or disabled again.
        /// </summary>
        private void rbRealtime_Click(object sender, RoutedEventArgs e) {
            if (UseRealTime) return;

            UseRealTime = true;
            SetupAll();
        }

        private void rbRelativeTime_Click(object sender, RoutedEventArgs e) {
            if (!UseRealTime) return;

            UseRealTime = false;
            SetupAll();
        }
    }
}

/*
 * A WPF user control that edits the temperature history held by a CreepAge object. It covers two
 * series: storage temperatures (casting and storage) and testing temperatures (measurement).
 * Readings arrive through clipboard or file import into two DataGrids. Double-clicks and
 * context-menu items switch whole rows or single values in and out of use. Each change rebuilds
 * the series' used list, redraws its chart and calls CAge.ImportDataChanged. Up to two extra time
 * points can be placed before the first storage reading, and an average-temperature checkbox per
 * series swaps the measured curve for a single value. CAge must be assigned before
 * NewMixStructure, which loads everything.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscGUIWPF;
using TELVINO.ConTeSt.MtrlCalcBO;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.PlotBaseBO;
using TELVINO.ConTeSt.PlotBaseGUIWPF;

namespace TELVINO.ConTeSt.MtrlCalcGUIWPF
    {
    /// <summary>
    /// Interaction logic for UCCreepAgeTemp.xaml
    /// </summary>
    public partial class UCCreepAgeTemp : MyMechUC
        {
        #region Fields

        private bool firstExecuted = false;
        /// <summary>
        /// The prev* fields hold the last text accepted for each text box and are passed by ref to
        /// ProcessAndValidateInput; SetupAll and the offset setup methods assign them together with
        /// the text they write, so they match what is shown.
        /// </summary>
        private string prevTime1;
        private string prevT1;
        private string prevTime2;
        private string prevT2;
        private string prevCastingTime;
        private string prevTAveStorage;
        private string prevTAveTesting;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Links both chart controls to this control, fills the fixed labels through Xlator.XI and
        /// turns on real-time X for both charts; no data is shown until CAge is set and
        /// NewMixStructure is called.
        /// </summary>
        public UCCreepAgeTemp()
            {
            InitializeComponent();
            ucchrtTS.MNSetParent(this);
            ucchrtTM.MNSetParent(this);

            tbCastingTime.Text = Xlator.XI("8fc8ffae-c7f6-4943-8ca1-b334b7baa369","Gjuttidpunkt (åååå-mm-dd tt:mm:ss)");
            gbhdTempStorageValues.Text = Xlator.XI("762a75f1-e2a2-4927-a005-d298a490d95d","Temperatur under gjutning och lagring");
            gbhdOffsets.Text = Xlator.XI("1e515db2-cbad-4176-8a79-faa9a4e9eb30","Extra tidpunkter (blandning etc.)");
            chbTime1.Content = chbTime2.Content = Xlator.XI("5b1136c3-2dde-4227-a5bd-0348a22c92b5","Tid (åååå-mm-dd tt.mm.ss)");
            txT1.Text = txT2.Text = Xlator.XI("198d6e55-6b6b-461b-81f4-87e4d42b4db4","T (°C)");
            buImpFile.Content = Xlator.XI("953bc466-78ad-4a4b-80d7-475078d6c205", "Importera från fil...");
            buImpClp.Content = Xlator.XI("0ae50f9c-227f-4d9a-a0af-376155bf0265","Importera från urklipp...");
            miDgvTSEnable.Header = Xlator.XI("6ee6bc95-3149-41dd-933e-a1f53891c4ca","På");
            miDgvTSDisable.Header = Xlator.XI("7ce8a202-ced5-4efa-ba3d-1e682df2705d","Av");
            gbhdTempMeasureValues.Text = Xlator.XI("5e0d0929-52b4-41da-8543-e00594c9be3b", "Temperatur under mätning");
            miDgvTMEnable.Header = Xlator.XI("3df32cb4-9077-4c1a-80bf-347735c37337","På");
            miDgvTMDisable.Header = Xlator.XI("f7c2c753-d175-4066-9780-52568ebe879e","Av");

            // Both charts plot time on X, matching the IsXTime and RealtimeOffset values that
            // SetupTSChart and SetupTMChart put on their diagrams.
            ucchrtTS.UseRealTimeX = true;
            ucchrtTM.UseRealTimeX = true;
            }

        private void OnLoaded(object sender, RoutedEventArgs e)
            {
            }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// The model this control edits; SetupAll is the only place that checks it for null, so
        /// every event handler below assumes it is already set.
        /// </summary>
        public CreepAge CAge { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Public entry point that reloads every control from CAge, for example after a different
        /// CreepAge has been assigned.
        /// </summary>
        public void NewMixStructure()
            {
            SetupAll();
            return;
            }

        /// <summary>
        /// Order matters: the text boxes and their prev* copies come first, then grids, offsets and
        /// charts, and EnableControls runs last because SetupTSOffsets always enables gbOffsets and
        /// EnableControls must be able to disable it again in average mode.
        /// </summary>
        private void SetupAll()
            {
            if (CAge == null) return;

            tbCastingTime.Text = Xlator.XI("6cc2d5ca-2af7-414c-98e6-c1e79fb4c608","Gjuttidpunkt (åååå-mm-dd tt.mm.ss)");
            // Setting prevCastingTime to the same text means the freshly loaded value counts as
            // already accepted.
            tbxCastingTime.Text = prevCastingTime = VariableHandler.RealTimePoint.Format(CAge.CastingTime);
            chbUSeAveStorageTemp.Content = Xlator.XI("49db86bb-d68f-4450-9946-9a03d26eeef5","Använd medelvärde (°C)");
            chbUSeAveStorageTemp.IsChecked = CAge.UseAveStorageTemp;
            tbxTAveStorage.Text = prevTAveStorage = VariableHandler.T.Format(CAge.AveStorageTemp);
            chbUSeAveTestingTemp.Content = Xlator.XI("7f680336-e994-49c9-b49e-abb5b1455b0f","Använd medelvärde (°C)");
            chbUSeAveTestingTemp.IsChecked = CAge.UseAveTestingTemp;
            tbxTAveTesting.Text = prevTAveTesting = VariableHandler.T.Format(CAge.AveTestingTemp);

            SetupTS();
            SetupTSOffsets();
            SetupTSChart();
            SetupTM();
            SetupTMChart();
            EnableControls();
            return;
            }

        /// <summary>
        /// Average mode and measured-series mode exclude each other: when UseAveStorageTemp is true
        /// the storage grid, chart and offset group are disabled and only the average box is
        /// enabled, and the reverse when it is false. The testing side follows the same rule but
        /// has no offset group.
        /// </summary>
        private void EnableControls()
            {
            gbOffsets.IsEnabled = dgvTS.IsEnabled = ucchrtTS.IsEnabled = !CAge.UseAveStorageTemp;
            tbxTAveStorage.IsEnabled = CAge.UseAveStorageTemp;
            ucchrtTM.IsEnabled = dgvTM.IsEnabled = !CAge.UseAveTestingTemp;
            tbxTAveTesting.IsEnabled = CAge.UseAveTestingTemp;
            return;
            }

        /// <summary>
        /// Rebuilds the storage grid from scratch because the number of value columns depends on
        /// the data. ItemsSource is cleared before the columns so the grid never binds rows to a
        /// stale column set; an empty RawList leaves the grid with no columns and no source.
        /// </summary>
        private void SetupTS()
            {
            dgvTS.ItemsSource = null;
            dgvTS.Columns.Clear();

            FuncOfDoubleValueRow valueRows = CAge.StorageTemp;

            // Set up headers
            if (valueRows.RawList.Count <= 0) return;
            // The column count comes from the first row only; a first row with 3 raw values gives
            // 5 columns: time, values 0 to 2, and the average. Adding and deleting rows is
            // switched off because rows come only from import.
            int colV = valueRows.RawList[0].RawValues.Count<double>();
            dgvTS.CanUserAddRows = false;
            dgvTS.CanUserDeleteRows = false;
            dgvTS.Columns.Add(new TempColTimePoint());
            for (int i = 0; i < colV; i++)
                {
                dgvTS.Columns.Add(new TempColValue(i));
                }
            dgvTS.Columns.Add(new TempColAve(false));

            // Move in data
            dgvTS.ItemsSource = valueRows.RawList;
            return;
            }

        /// <summary>
        /// Offset 1 must be set up before offset 2, because SetupTSOffset2 reads chbTime1.IsChecked
        /// to decide whether chbTime2 can be switched.
        /// </summary>
        private void SetupTSOffsets()
            {
            gbOffsets.IsEnabled = true;

            SetupTSOffset1();

            SetupTSOffset2();
            }

        private void SetupTSOffset1()
            {
            chbTime1.Content = Xlator.XI("ad4294fe-5cd7-446b-b4c0-4dfff376b324","Tid (åååå.mm.dd. tt.mm.ss)");
            // The checkbox and both text boxes follow UsedTime. Setting IsChecked here can raise
            // chbTime1_Checked or chbTime1_Unchecked, which return at once because the model
            // already matches.
            chbTime1.IsChecked = tbxTime1.IsEnabled = tbxT1.IsEnabled = CAge.TSOffset1.UsedTime;
            // When the offset is unused the boxes are blanked, and their prev copies are blanked
            // too, so they stay in step with the display.
            tbxTime1.Text = prevTime1 = tbxTime1.IsEnabled ? CAge.TSOffset1.TimeString : "";
            tbxT1.Text = prevT1 = tbxT1.IsEnabled ? VariableHandler.T.Format(CAge.TSOffset1.ResultValue) : "";

            return;
            }

        private void SetupTSOffset2()
            {
            chbTime2.Content = Xlator.XI("eda0ff39-d68b-4f65-a92a-b5a5892b170d","Tid (åååå.mm.dd. tt.mm.ss)");
            // The second extra time point can only be switched while the first one is checked.
            chbTime2.IsEnabled = chbTime1.IsChecked == true;
            chbTime2.IsChecked = tbxTime2.IsEnabled = tbxT2.IsEnabled = CAge.TSOffset2.UsedTime;
            tbxTime2.Text = prevTime2 = tbxTime2.IsEnabled ? CAge.TSOffset2.TimeString : "";
            tbxT2.Text = prevT2 = tbxT2.IsEnabled ? VariableHandler.T.Format(CAge.TSOffset2.ResultValue) : "";

            return;
            }

        /// <summary>
        /// Same layout as SetupTS, applied to the testing series and dgvTM.
        /// </summary>
        private void SetupTM()
            {
            dgvTM.ItemsSource = null;
            dgvTM.Columns.Clear();

            FuncOfDoubleValueRow valueRows = CAge.TestingTemp;

            // Set up headers
            if (valueRows.RawList.Count <= 0) return;
            int colV = valueRows.RawList[0].RawValues.Count<double>();
            dgvTM.CanUserAddRows = false;
            dgvTM.CanUserDeleteRows = false;
            dgvTM.Columns.Add(new TempColTimePoint());
            for (int i = 0; i < colV; i++)
                {
                dgvTM.Columns.Add(new TempColValue(i));
                }
            dgvTM.Columns.Add(new TempColAve(false));

            // Move in data
            dgvTM.ItemsSource = valueRows.RawList;
            return;
            }

        /// <summary>
        /// Builds the storage diagram. With fewer than two used readings, or in average mode, the
        /// chart gets the diagram with no curves. Otherwise X is measured in hours from startTime,
        /// which is the first used reading, or offset 1 if it is in use and earlier.
        /// </summary>
        private void SetupTSChart()
            {
            ucchrtTS.Data = null;

            PBCurveDiag curveDiag = new PBCurveDiag();
            curveDiag.IsXTime = true;
            curveDiag.Name = Xlator.XI("32d677aa-d5f7-4ec6-bc1a-95c3883cd000", "Temperatur");
            curveDiag.XDef = VariableHandler.TimeRelRound15min;
            curveDiag.YDef = VariableHandler.T;

            if (CAge.StorageTemp.UsedList.Count <= 1 || CAge.UseAveStorageTemp)
                {
                ucchrtTS.Data = curveDiag;
                return;
                }

            DateTime startTime = CAge.StorageTemp.UsedList[0].RealTime;

            // Example: first reading 10:00, offset 1 at 08:00 and offset 2 at 09:00 give startTime
            // 08:00. Offset 1 is then added at 0 h, offset 2 at 1 h, and the readings start at 2
            // h.
            if (CAge.TSOffset1.UsedTime && CAge.TSOffset1.RealTime < startTime) startTime = CAge.TSOffset1.RealTime;

            // The offset is set on the series before GetUsedAsFuncOfDouble so the function's X
            // values are relative to startTime, the same reference given to the diagram as
            // RealtimeOffset.
            CAge.StorageTemp.SetTimeOffset(startTime);
            curveDiag.RealtimeOffset = startTime;
            LinearFuncOfDouble func = CAge.StorageTemp.GetUsedAsFuncOfDouble();
            if (CAge.TSOffset1.UsedTime && CAge.TSOffset1.RealTime < CAge.StorageTemp.UsedList[0].RealTime)
                func.AddChange((CAge.TSOffset1.RealTime - startTime).TotalHours, CAge.TSOffset1.ResultValue);
            // Offset 2 must lie strictly between startTime and the first reading. When offset 1 is
            // unused or not earlier, startTime equals the first reading, so this condition cannot
            // hold and offset 2 is only drawn together with an earlier offset 1.
            if (CAge.TSOffset2.UsedTime && CAge.TSOffset2.RealTime < CAge.StorageTemp.UsedList[0].RealTime && CAge.TSOffset2.RealTime > startTime)
                func.AddChange((CAge.TSOffset2.RealTime - startTime).TotalHours, CAge.TSOffset2.ResultValue);
            curveDiag.ListCurves.Add(new PBCurve(
                Xlator.XI("35232162-aacb-44af-a53f-01ffcd767ad3","Under gjutning och lagring"), func)
                    {
                        StyleDescr = new PBLineStyleDescr(Brushes.Red.GetColorAsByteArray(), 1.0, PBLineStyleDescr.StyleSolid, PBLineStyleDescr.MarkerType.None)
                    });
            ucchrtTS.Data = curveDiag;
            }

        /// <summary>
        /// Builds the testing diagram with the same early-out rules as the storage chart. X is
        /// relative to the first used reading through SetStdTimeOffset, and no extra time points
        /// are added.
        /// </summary>
        private void SetupTMChart()
            {
            ucchrtTM.Data = null;

            PBCurveDiag curveDiag = new PBCurveDiag();
            curveDiag.IsXTime = true;
            curveDiag.Name = Xlator.XI("3bf22f50-b162-4129-8483-6c906c4e3781", "Temperatur");
            curveDiag.XDef = VariableHandler.TimeRelRound15min;
            curveDiag.YDef = VariableHandler.T;

            if (CAge.TestingTemp.UsedList.Count <= 1 || CAge.UseAveTestingTemp)
                {
                ucchrtTM.Data = curveDiag;
                return;
                }

            CAge.TestingTemp.SetStdTimeOffset();
            curveDiag.RealtimeOffset = CAge.TestingTemp.UsedList[0].RealTime;
            curveDiag.ListCurves.Add(new PBCurve(
                Xlator.XI("0aba20c4-e559-4743-a3b8-7c696deba97a","Under mätning"), CAge.TestingTemp.GetUsedAsFuncOfDouble())
                    {
                        StyleDescr = new PBLineStyleDescr(Brushes.Red.GetColorAsByteArray(), 1.0, PBLineStyleDescr.StyleSolid, PBLineStyleDescr.MarkerType.None)
                    });
            ucchrtTM.Data = curveDiag;
            }

        /// <summary>
        /// A double-click on the time column toggles the whole row through
        /// StorageTemp.ToggleUsedTime. A double-click on a value column toggles only that value and
        /// lets the row recompute its derived values. Other columns, such as the average, do
        /// nothing.
        /// </summary>
        private void dgvTS_MouseDoubleClick(object sender, MouseButtonEventArgs e)
            {
            DataGridCellInfo info = dgvTS.CurrentCell;

            if (dgvTS.CurrentCell.Column is TempColTimePoint)
                {
                if (dgvTS.CurrentCell.Item != null)
                    {
                    // The index comes from dgvTS.Items, which is bound to StorageTemp.RawList, so
                    // it is the row's position in RawList.
                    int row = dgvTS.Items.IndexOf(dgvTS.CurrentCell.Item);
                    CAge.StorageTemp.ToggleUsedTime(row);
                    // Resetting ItemsSource to null and back makes the grid re-read every row.
                    // UpdateUsedList must run before SetupTSChart because the chart reads
                    // UsedList.
                    dgvTS.ItemsSource = null;
                    dgvTS.ItemsSource = CAge.StorageTemp.RawList;
                    CAge.StorageTemp.UpdateUsedList();
                    SetupTSChart();
                    CAge.ImportDataChanged();
                    return;
                    }
                }
            else if (dgvTS.CurrentCell.Column is TempColValue)
                {
                if (dgvTS.CurrentCell.Item != null)
                    {
                    DoubleValueRow row = dgvTS.CurrentCell.Item as DoubleValueRow;
                    int valueIndex = (dgvTS.CurrentCell.Column as TempColValue).ValueIndex;
                    row.UsedValues[valueIndex] = !row.UsedValues[valueIndex];
                    row.RecalcValues();
                    dgvTS.ItemsSource = null;
                    dgvTS.ItemsSource = CAge.StorageTemp.RawList;
                    CAge.StorageTemp.UpdateUsedList();
                    SetupTSChart();
                    CAge.ImportDataChanged();
                    return;
                    }
                }
            return;
            }

        /// <summary>
        /// Same as the storage handler, except that a time-column click flips UsedTime on the row
        /// object directly rather than through ToggleUsedTime.
        /// </summary>
        private void dgvTM_MouseDoubleClick(object sender, MouseButtonEventArgs e)
            {
            DataGridCellInfo info = dgvTM.CurrentCell;

            if (dgvTM.CurrentCell.Column is TempColTimePoint)
                {
                if (dgvTM.CurrentCell.Item != null)
                    {
                    (dgvTM.CurrentCell.Item as DoubleValueRow).UsedTime =
                        !(dgvTM.CurrentCell.Item as DoubleValueRow).UsedTime;
                    dgvTM.ItemsSource = null;
                    dgvTM.ItemsSource = CAge.TestingTemp.RawList;
                    CAge.TestingTemp.UpdateUsedList();
                    SetupTMChart();
                    CAge.ImportDataChanged();
                    return;
                    }
                }
            else if (dgvTM.CurrentCell.Column is TempColValue)
                {
                if (dgvTM.CurrentCell.Item != null)
                    {
                    DoubleValueRow row = dgvTM.CurrentCell.Item as DoubleValueRow;
                    int valueIndex = (dgvTM.CurrentCell.Column as FccColValue).ValueIndex;
                    row.UsedValues[valueIndex] = !row.UsedValues[valueIndex];
                    row.RecalcValues();
                    dgvTM.ItemsSource = null;
                    dgvTM.ItemsSource = CAge.TestingTemp.RawList;
                    CAge.TestingTemp.UpdateUsedList();
                    SetupTMChart();
                    CAge.ImportDataChanged();
                    return;
                    }
                }
            return;
            }

        /// <summary>
        /// Sets rather than toggles each selected cell: a time cell or value cell is changed only
        /// when its state differs from enable, so applying the same command twice changes nothing.
        /// The grid, used list, chart and model are refreshed once after the loop; an empty
        /// selection returns before any refresh or notification.
        /// </summary>
        private void EnableTSSel(bool enable)
            {
            if (dgvTS.SelectedCells.Count == 0) return;
            foreach (DataGridCellInfo info in dgvTS.SelectedCells)
                {
                if (info.Item != null)
                    {
                    DoubleValueRow row = info.Item as DoubleValueRow;

                    if (info.Column is TempColTimePoint)
                        {
                        // The row index is looked up for each cell. A row whose time cell is
                        // selected more than once is toggled only on the first visit, because
                        // later visits already see the new state.
                        int rowNo = dgvTS.Items.IndexOf(row);
                        if (row.UsedTime != enable)
                            {
                            CAge.StorageTemp.ToggleUsedTime(rowNo);
                            }
                        }
                    else if (info.Column is TempColValue)
                        {
                        int valueIndex = (info.Column as TempColValue).ValueIndex;
                        if (row.UsedValues[valueIndex] != enable)
                            {
                            row.UsedValues[valueIndex] = enable;
                            row.RecalcValues();
                            }
                        }
                    }
                }
            dgvTS.ItemsSource = null;
            dgvTS.ItemsSource = CAge.StorageTemp.RawList;
            CAge.StorageTemp.UpdateUsedList();
            SetupTSChart();
            CAge.ImportDataChanged();
            return;
            }

        /// <summary>
        /// Same rules as EnableTSSel, applied to the testing grid and TestingTemp.
        /// </summary>
        private void EnableTMSel(bool enable)
            {
            if (dgvTM.SelectedCells.Count == 0) return;
            foreach (DataGridCellInfo info in dgvTM.SelectedCells)
                {
                if (info.Item != null)
                    {
                    DoubleValueRow row = info.Item as DoubleValueRow;

                    if (info.Column is TempColTimePoint)
                        {
                        int rowNo = dgvTM.Items.IndexOf(row);
                        if (row.UsedTime != enable)
                            {
                            CAge.TestingTemp.ToggleUsedTime(rowNo);
                            }
                        }
                    else if (info.Column is TempColValue)
                        {
                        int valueIndex = (info.Column as FccColValue).ValueIndex;
                        if (row.UsedValues[valueIndex] != enable)
                            {
                            row.UsedValues[valueIndex] = enable;
                            row.RecalcValues();
                            }
                        }
                    }
                }
            dgvTM.ItemsSource = null;
            dgvTM.ItemsSource = CAge.TestingTemp.RawList;
            CAge.TestingTemp.UpdateUsedList();
            SetupTMChart();
            CAge.ImportDataChanged();
            return;
            }

        /// <summary>
        /// The four menu handlers map the enable and disable items of each grid's menu onto
        /// EnableTSSel and EnableTMSel.
        /// </summary>
        private void miDgvTSEnable_Click(object sender, RoutedEventArgs e)
            {
            EnableTSSel(true);
            }

        private void miDgvTSDisable_Click(object sender, RoutedEventArgs e)
            {
            EnableTSSel(false);
            }

        private void miDgvTMEnable_Click(object sender, RoutedEventArgs e)
            {
            EnableTMSel(true);
            }

        private void miDgvTMDisable_Click(object sender, RoutedEventArgs e)
            {
            EnableTMSel(false);
            }

        /// <summary>
        /// The guard makes this a no-op when the model already matches, which covers the event
        /// raised when SetupTSOffset1 sets IsChecked itself. Both offsets are set up again because
        /// the first checkbox decides whether chbTime2 is enabled.
        /// </summary>
        private void chbTime1_Checked(object sender, RoutedEventArgs e)
            {
            if (CAge.TSOffset1.UsedTime) return;
            CAge.TSOffset1.UsedTime = true;
            SetupTSOffsets();
            SetupTSChart();
            CAge.ImportDataChanged();
            return;
            }

        /// <summary>
        /// TSOffset2.UsedTime is left unchanged here. SetupTSChart still leaves offset 2 out,
        /// because with offset 1 off its condition cannot hold.
        /// </summary>
        private void chbTime1_Unchecked(object sender, RoutedEventArgs e)
            {
            if (!CAge.TSOffset1.UsedTime) return;
            CAge.TSOffset1.UsedTime = false;
            SetupTSOffsets();
            SetupTSChart();
            CAge.ImportDataChanged();
            return;
            }

        /// <summary>
        /// Validates and stores offset 1's time. ProcessAndValidateInput is given the prev text,
        /// the box, a getter, a setter and the variable definition, plus a check that returns an
        /// error text or null. A false result marks the event handled.
        /// </summary>
        private void tbxTime1_TELVINOValidate(object sender, RoutedEventArgs e)
            {
            if (!ProcessAndValidateInput(ref prevTime1, tbxTime1,
                    () => { return CAge.TSOffset1.RealTime; },
                    (x) => {
                        CAge.TSOffset1.SetTime(x);
                        SetupTSChart();
                        CAge.ImportDataChanged();
                        },
                    VariableHandler.RealTimePoint, null,
                    (dt) => {
                        // Offset 1 must lie strictly before the first used storage reading, if
                        // there is one, and before offset 2 when offset 2 is in use. Example:
                        // first reading 10:00 and offset 2 at 09:00 accept 08:30 but reject 09:00.
                        if (CAge.StorageTemp.UsedList.Count > 0 && dt >= CAge.StorageTemp.UsedList[0].RealTime)
                            return Xlator.XI("a2751bf3-53e1-4356-9a5f-2215ac1ab46c",
                                "Tidpunkten ligger inte före första tidpunkten i listan.");
                        if (CAge.TSOffset2.UsedTime && dt >= CAge.TSOffset2.RealTime)
                            return Xlator.XI("d2e5b77a-2fb3-4e24-b73e-59de1aa5272e",
                                "Tidpunkten ligger inte före andra extra tidpunkten.");
                        return null;})) e.Handled = true;
            return;
            }

        /// <summary>
        /// Validates and stores offset 1's temperature.
        /// </summary>
        private void tbxT1_TELVINOValidate(object sender, RoutedEventArgs e)
            {
            if (!ProcessAndValidateInput(ref prevT1, tbxT1,
                    () => { return CAge.TSOffset1.ResultValue; },
                    (x) => {
                        // The temperature is written into RawValues[0] and RecalcValues follows,
                        // so ResultValue, which the chart and SetupTSOffset1 read, reflects the
                        // new entry.
                        CAge.TSOffset1.RawValues[0] = x;
                        CAge.TSOffset1.RecalcValues();
                        SetupTSChart();
                        CAge.ImportDataChanged();
                        },
                    VariableHandler.T)) e.Handled = true;
            return;
            }

        /// <summary>
        /// Only offset 2 is set up again, because switching it does not change anything about
        /// offset 1.
        /// </summary>
        private void chbTime2_Checked(object sender, RoutedEventArgs e)
            {
            if (CAge.TSOffset2.UsedTime) return;
            CAge.TSOffset2.UsedTime = true;
            SetupTSOffset2();
            SetupTSChart();
            CAge.ImportDataChanged();
            return;
            }

        private void chbTime2_Unchecked(object sender, RoutedEventArgs e)
            {
            if (!CAge.TSOffset2.UsedTime) return;
            CAge.TSOffset2.UsedTime = false;
            SetupTSOffset2();
            SetupTSChart();
            CAge.ImportDataChanged();
            return;
            }

        /// <summary>
        /// Validates and stores offset 2's time and redraws the storage chart.
        /// </summary>
        private void tbxTime2_TELVINOValidate(object sender, RoutedEventArgs e)
            {
            if (!ProcessAndValidateInput(ref prevTime2, tbxTime2,
                    () => { return CAge.TSOffset2.RealTime; },
                    (x) => {
                        CAge.TSOffset2.SetTime(x);
                        SetupTSChart();
                        CAge.ImportDataChanged();
                        },
                    VariableHandler.RealTimePoint, null,
                    (dt) => {
                        // Offset 2 must lie strictly before the first used storage reading and
                        // strictly after offset 1's time. Offset 1's time is compared whether or
                        // not offset 1 is in use.
                        if (CAge.StorageTemp.UsedList.Count > 0 && dt >= CAge.StorageTemp.UsedList[0].RealTime)
                            return Xlator.XI("d42054fd-299e-4706-9faf-d2dc00f90671",
                                "Tidpunkten ligger inte före första tidpunkten i listan.");
                        if (dt <= CAge.TSOffset1.RealTime)
                            return Xlator.XI("7c66c83a-be73-4dc3-9c59-83bbb918f38c",
                                "Tidpunkten ligger inte efter första extra tidpunkten.");
                        return null;})) e.Handled = true;
            return;
            }

        /// <summary>
        /// Validates and stores offset 2's temperature in RawValues[0] and recomputes ResultValue,
        /// as is done for offset 1.
        /// </summary>
        private void tbxT2_TELVINOValidate(object sender, RoutedEventArgs e)
            {
            if (!ProcessAndValidateInput(ref prevT2, tbxT2,
                    () => { return CAge.TSOffset2.ResultValue; },
                    (x) => {
                        CAge.TSOffset2.RawValues[0] = x;
                        CAge.TSOffset2.RecalcValues();
                        SetupTSChart();
                        CAge.ImportDataChanged();
                        },
                    VariableHandler.T)) e.Handled = true;
            return;
            }

        /// <summary>
        /// Only the model is updated and notified here; neither chart is redrawn, because neither
        /// diagram uses CastingTime.
        /// </summary>
        private void tbxCastingTime_TELVINOValidate(object sender, RoutedEventArgs e)
            {
            if (!ProcessAndValidateInput(ref prevCastingTime, tbxCastingTime,
                    () => { return CAge.CastingTime; },
                    (x) => {
                        CAge.CastingTime = x;
                        CAge.ImportDataChanged();
                        },
                    VariableHandler.RealTimePoint)) e.Handled = true;
            return;
            }

        /// <summary>
        /// Imports both series from clipboard text. With no text on the clipboard, an error is
        /// shown and nothing changes.
        /// </summary>
        private void buImpClp_Click(object sender, RoutedEventArgs e)
            {
            if (!Clipboard.ContainsText())
                {
                MessageBox.Show(Xlator.XI("6d7b901d-b6e7-4c27-a696-da4c73b6dff4","Det finns ingen text i klippboken."),
                    Xlator.XI("ed1133b9-495e-450f-b411-01ae0b56c781","Fel"));
                return;
                }
            string text = Clipboard.GetText();
            DlgImportMeasurementsExt dlg = new DlgImportMeasurementsExt();
            dlg.Owner = Window.GetWindow(this);
            dlg.InputText = text;
            // ImportResult entries follow the order of ImportSpec: index 0 is the storage series
            // and index 1 the testing series. A null entry leaves that series as it was.
            dlg.ImportSpec = new List<ImportDescr>();
            dlg.ImportSpec.Add(
                new ImportDescr(Xlator.XI("b571e037-e7bd-408c-9317-be9428ebc216","T - gjutning och lagring"), ImportDescr.IDType.Many, 1));
            dlg.ImportSpec.Add(
                new ImportDescr(Xlator.XI("c74eea82-24bc-455d-a9e2-f0fd174a2295","T - mätning"), ImportDescr.IDType.Many, 1));
            if ((bool)dlg.ShowDialog())
                {
                bool updated = false;
                if (dlg.ImportResult[0] != null)
                    {
                    // A new storage import places both offsets 2 h and 1 h before the first
                    // imported reading and switches them off. Example: a first reading at 12:00
                    // gives offsets at 10:00 and 11:00, ready to be enabled.
                    CAge.TSOffset1.SetTime(dlg.ImportResult[0][0].RealTime.AddHours(-2));
                    CAge.TSOffset1.UsedTime = false;
                    CAge.TSOffset2.SetTime(dlg.ImportResult[0][0].RealTime.AddHours(-1));
                    CAge.TSOffset2.UsedTime = false;
                    CAge.StorageTemp.SetNewRawList(dlg.ImportResult[0]);
                    SetupTSOffsets();
                    SetupTS();
                    SetupTSChart();
                    updated = true;
                    }
                if (dlg.ImportResult[1] != null)
                    {
                    CAge.TestingTemp.SetNewRawList(dlg.ImportResult[1]);
                    SetupTM();
                    SetupTMChart();
                    updated = true;
                    }
                // ImportDataChanged is called once, even when both series were replaced.
                if (updated) CAge.ImportDataChanged();
                }
            return;
            }

        /// <summary>
        /// Same import flow as the clipboard, but the text is read from a chosen file, with the
        /// .txt filter preselected. A file that cannot be read shows an error and nothing changes.
        /// </summary>
        private void buImpFile_Click(object sender, RoutedEventArgs e)
            {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.CheckFileExists = true;
            dlg.CheckPathExists = true;
            dlg.Filter = Xlator.XI("a07af2bc-d1b8-4c7d-9c69-4409732a5708","Textfiler (*.txt)|*.txt|Alla filer (*.*)|*.*");
            dlg.FilterIndex = 1;
            if ((bool)dlg.ShowDialog())
                {
                string inpFileText;
                try
                    {
                    inpFileText = System.IO.File.ReadAllText(dlg.FileName);
                    }
                catch (Exception)
                    {
                    MessageBox.Show(Xlator.XI("a2c84500-76f9-4faa-90c6-47ac8182a0e9","Kan inte läsa fil"),
                        Xlator.XI("03c68aa6-bd36-42d4-b716-de67fc25e1a5","Fel"));
                    return;
                    }
                DlgImportMeasurementsExt dlg2 = new DlgImportMeasurementsExt();
                dlg2.Owner = Window.GetWindow(this);
                dlg2.InputText = inpFileText;
                dlg2.ImportSpec = new List<ImportDescr>();
                dlg2.ImportSpec.Add(
                    new ImportDescr(Xlator.XI("de253aac-3282-4983-b656-00df666140b2","T - gjutning och lagring"), ImportDescr.IDType.Many, 1));
                dlg2.ImportSpec.Add(
                    new ImportDescr(Xlator.XI("0d802178-3dc3-42f4-a1e2-72e0dc749d2c","T - mätning"), ImportDescr.IDType.Many, 1));
                if ((bool)dlg2.ShowDialog())
                    {
                    bool updated = false;
                    if (dlg2.ImportResult[0] != null)
                        {
                        CAge.TSOffset1.SetTime(dlg2.ImportResult[0][0].RealTime.AddHours(-2));
                        CAge.TSOffset1.UsedTime = false;
                        CAge.TSOffset2.SetTime(dlg2.ImportResult[0][0].RealTime.AddHours(-1));
                        CAge.TSOffset2.UsedTime = false;
                        CAge.StorageTemp.SetNewRawList(dlg2.ImportResult[0]);
                        SetupTSOffsets();
                        SetupTS();
                        SetupTSChart();
                        updated = true;
                        }
                    if (dlg2.ImportResult[1] != null)
                        {
                        CAge.TestingTemp.SetNewRawList(dlg2.ImportResult[1]);
                        SetupTM();
                        SetupTMChart();
                        updated = true;
                        }
                    if (updated) CAge.ImportDataChanged();
                    }
                }
            return;
            }

        /// <summary>
        /// Switches storage to average mode. With UseAveStorageTemp true, SetupTSChart shows a
        /// diagram with no curves.
        /// </summary>
        private void chbUSeAveStorageTemp_Checked(object sender, RoutedEventArgs e)
            {
            if (CAge.UseAveStorageTemp) return;
            CAge.UseAveStorageTemp = true;
            EnableControls();
            SetupTSChart();
            CAge.ImportDataChanged();
            return;
            }

        /// <summary>
        /// Switches storage back to the measured series and redraws it from the current used list.
        /// </summary>
        private void chbUSeAveStorageTemp_Unchecked(object sender, RoutedEventArgs e)
            {
            if (!CAge.UseAveStorageTemp) return;
            CAge.UseAveStorageTemp = false;
            EnableControls();
            SetupTSChart();
            CAge.ImportDataChanged();
            return;
            }

        /// <summary>
        /// Validates the average storage temperature, stores it and redraws the storage chart.
        /// </summary>
        private void tbxTAveStorage_TELVINOValidate(object sender, RoutedEventArgs e)
            {
            if (!ProcessAndValidateInput(ref prevTAveStorage, tbxTAveStorage,
                    () => { return CAge.AveStorageTemp; },
                    (x) => {
                        CAge.AveStorageTemp = x;
                        SetupTSChart();
                        CAge.ImportDataChanged();
                        },
                    VariableHandler.T)) e.Handled = true;
            return;
            }

        /// <summary>
        /// Switches testing to average mode, leaving the testing chart with no curves.
        /// </summary>
        private void chbUSeAveTestingTemp_Checked(object sender, RoutedEventArgs e)
            {
            if (CAge.UseAveTestingTemp) return;
            CAge.UseAveTestingTemp = true;
            EnableControls();
            SetupTMChart();
            CAge.ImportDataChanged();
            return;
            }

        /// <summary>
        /// Switches testing back to the measured testing series.
        /// </summary>
        private void chbUSeAveTestingTemp_Unchecked(object sender, RoutedEventArgs e)
            {
            if (!CAge.UseAveTestingTemp) return;
            CAge.UseAveTestingTemp = false;
            EnableControls();
            SetupTMChart();
            CAge.ImportDataChanged();
            return;
            }

        /// <summary>
        /// Validates the average testing temperature and writes it into AveTestingTemp before
        /// notifying the model.
        /// </summary>
        private void tbxTAveTesting_TELVINOValidate(object sender, RoutedEventArgs e)
            {
            if (!ProcessAndValidateInput(ref prevTAveTesting, tbxTAveTesting,
                    () => { return CAge.AveTestingTemp; },
                    (x) => {
                        CAge.AveTestingTemp = x;
                        SetupTSChart();
                        CAge.ImportDataChanged();
                        },
                    VariableHandler.T)) e.Handled = true;
            return;
            }

        #endregion Methods

        }
    }

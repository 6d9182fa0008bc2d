using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscGUIWPF;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.MtrlCalcBO;
using static TELVINO.ConTeSt.MtrlCalcBO.Notifies;
using TELVINO.ConTeSt.PlotBaseBO;
using TELVINO.ConTeSt.PlotBaseGUIWPF;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace TELVINO.ConTeSt.MtrlCalcGUIWPF
{
    public partial class UCHeatImport : MyUC
    {
        /// <summary>
        /// The Heat whose SemiAd list this control edits. Every handler except the two setup entry
        /// points dereferences it and ListSemiAd[CurSAIndex] without a null check.
        /// </summary>
        public Heat AHeat { get; set; }

        /// <summary>
        /// Builds the XAML tree, gives both chart controls this control through MNSetParent, and
        /// fills every static caption and menu header through Xlator.
        /// </summary>
        public UCHeatImport() {
            InitializeComponent();

            ucchrtHard.MNSetParent(this);
            ucchrtCool.MNSetParent(this);

            txSemiAds.Text = Xlator.XI("abaffccb-5f9d-4590-a735-0e9d9bf37756", "Semiad.");

            buOtherSemiAdParams.Content = Xlator.XI("7b303790-d5ec-4da3-b860-543067d93249", "Andra semiadiabatparametrar...");
            buOtherMixParams.Content = Xlator.XI("d635ce0b-9501-4f45-8383-05c2a6b89938", "Andra betongparametrar...");

            gbhdHard.Text = Xlator.XI("eca64eb4-8c7c-4969-ab65-1f664144a87b", "Härdning");

            gbhdOffsets.Text = Xlator.XI("de950aa8-f315-4ade-94cf-526b78591b89", "Extra tidpunkter (blandning etc.)");

            // Both offset checkboxes start with one shared caption. SetupSAHardOffset1 and
            // SetupSAHardOffset2 replace it with a date-time or an hours caption once the
            // hardening series is known.
            chbTime1.Content = chbTime2.Content = Xlator.XI("be6fdaf7-e851-49c0-ab53-af715147981d", "Tid (åååå-mm-dd tt.mm.ss)");
            txT1.Text = txT2.Text = Xlator.XI("96fc0e0c-5e59-40c1-9972-7924d7b41873", "T (°C)");

            buImpHardFile.Content = Xlator.XI("7a11dc26-8252-4415-9030-e62c5d03df96", "Importera temperatur från fil...");
            buImpHardClp.Content = Xlator.XI("3c1cce94-eba7-40ab-bd2e-8d70c8a5f2d1", "Importera temperatur från urklipp...");

            miDgvHardEnable.Header = Xlator.XI("7834d84f-be01-46e0-9a01-2863bc98fab1", "På");
            miDgvHardDisable.Header = Xlator.XI("9ce56264-c100-430a-9d91-ff8d28e628be", "Av");

            gbhdCool.Text = Xlator.XI("5583e235-4846-4bc2-aa85-f31097444154", "Avsvalning");
            buFilterCool.Content = Xlator.XI("814455f0-80b6-4f7c-a562-e694fd50543a", "Standardfiltrering");

            buImpCoolFile.Content = Xlator.XI("a1416a30-b346-4069-a506-7eb5a2c71398", "Importera temperatur från fil...");
            buImpCoolClp.Content = Xlator.XI("b64a9f1b-17f1-4979-8838-9d03ae85085e", "Importera temperatur från urklipp...");

            miDgvCoolEnable.Header = Xlator.XI("8176de3a-9db8-4ee5-b419-b078bc5e655b", "På");
            miDgvCoolDisable.Header = Xlator.XI("cb986595-5fae-4f9e-8d8f-fcf841f0eff4", "Av");

            // The caption appends the unit of VariableHandler.CoolingCoefficient in parentheses,
            // so it matches the format SetupCoolCoeff uses for the value.
            chbCoolCoeffKnown.Content = Xlator.X("Använt känt avsvalningstal") + "(" + VariableHandler.CoolingCoefficient.Unit + ")";
        }

        #region General
        /// <summary>
        /// Nothing is set up on Loaded; the control fills itself only when NewMixStructure runs.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e) {
        }

        /// <summary>
        /// Public entry point that rebuilds every panel from AHeat, for example after a different
        /// Heat has been assigned.
        /// </summary>
        public void NewMixStructure() {
            SetupAll();
        }
        #endregion

        #region Selection and single data
        /// <summary>
        /// Index into AHeat.ListSemiAd of the SemiAd on display. cbSemiAds_SelectionChanged
        /// compares it with the combo box to skip redundant switches, and every other handler uses
        /// it to reach the model.
        /// </summary>
        private int CurSAIndex;
        /// <summary>
        /// The prev fields hold the last text written to each validated text box. They are passed
        /// by ref to ProcessAndValidateInput and are overwritten whenever a setup method refills
        /// the matching box from the model.
        /// </summary>
        private string prevTime1;
        private string prevT1;
        private string prevTime2;
        private string prevT2;
        private string prevCoolCoeff;

        /// <summary>
        /// Refills the combo box with one entry per SemiAd name, returns to the first SemiAd and
        /// subscribes to its FilterDirtyChanged before drawing. It needs at least one SemiAd,
        /// because element 0 is accessed directly.
        /// </summary>
        private void SetupAll() {
            if (AHeat == null) return;

            cbSemiAds.Items.Clear();
            foreach (SemiAd sa in AHeat.ListSemiAd) cbSemiAds.Items.Add(sa.Name);
            // CurSAIndex is set before SelectedIndex. The resulting SelectionChanged event then
            // finds both equal and returns, so the subscription made on the next line is not moved
            // a second time.
            CurSAIndex = 0;
            cbSemiAds.SelectedIndex = CurSAIndex;
            AHeat.ListSemiAd[CurSAIndex].FilterDirtyChanged += new NotifyNoArgs(NotifyFilterDirtyChanged);

            SetupSA();
        }

        /// <summary>
        /// Redraws every panel for the current SemiAd in a fixed order: hardening grid, offsets,
        /// hardening chart, then the known-coefficient checkbox, cooling enablement, cooling grid,
        /// cooling chart and coefficient text.
        /// </summary>
        private void SetupSA() {
            if (AHeat == null) return;

            SetupSAHard();
            SetupSAHardOffsets();
            SetupSAHardChart();
            // Setting IsChecked raises chbCoolCoeffKnown_Checked or _Unchecked. Those handlers
            // return at once because the flag they compare against was just copied from the model.
            chbCoolCoeffKnown.IsChecked = AHeat.ListSemiAd[CurSAIndex].Cooling.IsCoolCoeffKnown;
            EnableSACool();
            SetupSACool();
            SetupSACoolChart();
            SetupCoolCoeff();
        }

        /// <summary>
        /// Rebuilds the hardening grid from scratch. The source is detached and the columns are
        /// cleared first; with an empty RawList the grid is left without rows or columns.
        /// </summary>
        private void SetupSAHard() {
            dgvHard.ItemsSource = null;
            dgvHard.Columns.Clear();
            SemiAdHardening sh = AHeat.ListSemiAd[CurSAIndex].Hardening;
            if (sh.RawList.Count <= 0) return;

            dgvHard.CanUserAddRows = false;
            dgvHard.CanUserDeleteRows = false;
            dgvHard.Columns.Add(new HardColTimePoint());
            // The number of sensor columns comes from RawList[0] only. For example, 3 concrete and
            // 2 air values give 1 time + 3 + 2 + 3 derived = 9 columns. Each sensor column carries
            // its ValueIndex, which the edit handlers use to find the value in each row.
            for (int i = 0; i < sh.RawList[0].RawConcrete.Count(); i++)
                dgvHard.Columns.Add(new HardColConTempValue(i));
            for (int i = 0; i < sh.RawList[0].RawAir.Count(); i++)
                dgvHard.Columns.Add(new HardColAirTempValue(i));
            dgvHard.Columns.Add(new HardColAjdTime());
            dgvHard.Columns.Add(new HardColAveConTemp());
            dgvHard.Columns.Add(new HardColAveAirTemp());
            dgvHard.ItemsSource = sh.RawList;
        }

        /// <summary>
        /// The offset group is disabled when there are no hardening rows. The offset validators
        /// compare input with RawList[0], which would not exist.
        /// </summary>
        private void SetupSAHardOffsets() {
            if (AHeat.ListSemiAd[CurSAIndex].Hardening.RawList.Count <= 0) {
                gbOffsets.IsEnabled = false;
                return;
            }
            gbOffsets.IsEnabled = true;

            SetupSAHardOffset1();
            SetupSAHardOffset2();
        }

        /// <summary>
        /// Fills the first offset's controls from Hardening.Offset1. The time caption shows a
        /// date-time format when HasRealTime is set and hours otherwise. When the offset is not
        /// used, both boxes are disabled and empty, and the same empty text is stored in prevTime1
        /// and prevT1.
        /// </summary>
        private void SetupSAHardOffset1() {
            SemiAdHardening sh = AHeat.ListSemiAd[CurSAIndex].Hardening;

            chbTime1.Content = sh.HasRealTime ?
                Xlator.XI("b32ff0bc-9b55-43ee-9326-cc5564c78831", "Tid (åååå.mm.dd. hh.mm.ss)") :
                Xlator.XI("deb1f882-8264-427c-939d-9481977e7741", "Tid (h)");
            chbTime1.IsEnabled = sh.RawList.Count >= 0;
            // One chained assignment ties the checkbox and both text boxes to Offset1.UsedTime.
            // The Checked/Unchecked events this raises return early because UsedTime already
            // matches the new state.
            chbTime1.IsChecked = tbxTime1.IsEnabled = tbxT1.IsEnabled = sh.Offset1.UsedTime;
            tbxTime1.Text = prevTime1 = tbxTime1.IsEnabled ? sh.Offset1.TimeString : "";
            tbxT1.Text = prevT1 = tbxT1.IsEnabled ? VariableHandler.T.Format(sh.Offset1.ResultConcrete) : "";
        }

        /// <summary>
        /// Mirrors SetupSAHardOffset1 for Offset2. Its checkbox is enabled only while chbTime1 is
        /// checked, so the second offset can only be switched on after the first.
        /// </summary>
        private void SetupSAHardOffset2() {
            SemiAdHardening sh = AHeat.ListSemiAd[CurSAIndex].Hardening;

            chbTime2.Content = sh.HasRealTime ?
                Xlator.XI("453ef4db-b9d7-4167-a5e1-07c32998c8cd", "Tid (åååå.mm.dd. hh.mm.ss)") :
                Xlator.XI("44d1f89a-977c-4a56-9148-76a309000533", "Tid (h)");
            chbTime2.IsEnabled = chbTime1.IsChecked == true;
            chbTime2.IsChecked = tbxTime2.IsEnabled = tbxT2.IsEnabled = sh.Offset2.UsedTime;
            tbxTime2.Text = prevTime2 = tbxTime2.IsEnabled ? sh.Offset2.TimeString : "";
            tbxT2.Text = prevT2 = tbxT2.IsEnabled ? VariableHandler.T.Format(sh.Offset2.ResultConcrete) : "";
        }

        /// <summary>
        /// With a known coefficient, the coefficient box becomes editable and the cooling grid,
        /// both import buttons and the filter button are disabled. Otherwise the coefficient box is
        /// read-only, and the filter button is enabled only while the SemiAd's FilterDirty flag is
        /// set. NotifyFilterDirtyChanged also calls this method.
        /// </summary>
        private void EnableSACool() {
            if (AHeat.ListSemiAd[CurSAIndex].Cooling.IsCoolCoeffKnown) {
                tbxCollCoeff.IsReadOnly = false;
                dgvCool.IsEnabled = buImpCoolFile.IsEnabled = buImpCoolClp.IsEnabled = buFilterCool.IsEnabled = false;
            }
            else {
                tbxCollCoeff.IsReadOnly = true;
                dgvCool.IsEnabled = buImpCoolFile.IsEnabled = buImpCoolClp.IsEnabled = true;
                buFilterCool.IsEnabled = AHeat.ListSemiAd[CurSAIndex].FilterDirty;
            }
        }

        /// <summary>
        /// Builds the cooling grid in the same layout as the hardening grid, using the cooling
        /// column types and Cooling.RawList. It stays empty when the coefficient is known or there
        /// are no cooling rows.
        /// </summary>
        private void SetupSACool() {
            dgvCool.ItemsSource = null;
            dgvCool.Columns.Clear();
            if (AHeat.ListSemiAd[CurSAIndex].Cooling.IsCoolCoeffKnown) return;
            SemiAdCooling sh = AHeat.ListSemiAd[CurSAIndex].Cooling;
            if (sh.RawList.Count <= 0) return;

            dgvCool.CanUserAddRows = false;
            dgvCool.CanUserDeleteRows = false;
            dgvCool.Columns.Add(new CoolColTimePoint());
            for (int i = 0; i < sh.RawList[0].RawConcrete.Count(); i++)
                dgvCool.Columns.Add(new CoolColConTempValue(i));
            for (int i = 0; i < sh.RawList[0].RawAir.Count(); i++)
                dgvCool.Columns.Add(new CoolColAirTempValue(i));
            dgvCool.Columns.Add(new CoolColAjdTime());
            dgvCool.Columns.Add(new CoolColAveConTemp());
            dgvCool.Columns.Add(new CoolColAveAirTemp());
            dgvCool.ItemsSource = sh.RawList;
        }

        /// <summary>
        /// Writes Cooling.CoolCoeff, formatted by VariableHandler.CoolingCoefficient, to the
        /// coefficient box and stores the same text in prevCoolCoeff.
        /// </summary>
        private void SetupCoolCoeff() {
            tbxCollCoeff.Text = prevCoolCoeff = VariableHandler.CoolingCoefficient.Format(AHeat.ListSemiAd[CurSAIndex].Cooling.CoolCoeff);
        }

        /// <summary>
        /// Builds a new diagram with relative time rounded to 15 minutes on the X axis and
        /// temperature on the Y axis, then assigns it to the chart. The concrete curve is red and
        /// the air curve blue, both taken from the hardening series as functions of its used
        /// values.
        /// </summary>
        private void SetupSAHardChart() {
            ucchrtHard.Data = null;
            PBCurveDiag dia = new PBCurveDiag {
                IsXTime = false,
                Name = Xlator.XI("84b210bd-6085-41c0-b651-7ac31051d8be", "Härdning"),
                XDef = VariableHandler.TimeRelRound15min,
                YDef = VariableHandler.T
            };
            // With zero or one hardening point, an empty diagram is assigned and no curves are
            // drawn; for example, Count 1 clears the chart.
            if (AHeat.ListSemiAd[CurSAIndex].Hardening.Count <= 1) {
                ucchrtHard.Data = dia;
                return;
            }
            dia.ListCurves.Add(new PBCurve(AHeat.ListSemiAd[CurSAIndex].Name + Xlator.XI("bfe915bd-a134-4de1-9144-61dcf983b1a7", " Betong"),
                AHeat.ListSemiAd[CurSAIndex].Hardening.GetUsedConAsFunc()) {
                StyleDescr = new PBLineStyleDescr(Brushes.Red.GetColorAsByteArray(), 1.0)
            });
            dia.ListCurves.Add(new PBCurve(AHeat.ListSemiAd[CurSAIndex].Name + Xlator.XI("403358f5-cab8-429b-886f-5cc5c57d1531", " Luft"),
                AHeat.ListSemiAd[CurSAIndex].Hardening.GetUsedAirAsFunc()) {
                StyleDescr = new PBLineStyleDescr(Brushes.Blue.GetColorAsByteArray(), 1.0)
            });
            ucchrtHard.Data = dia;
        }

        /// <summary>
        /// The coefficient text is refreshed first, so every path that redraws the cooling chart
        /// also updates tbxCollCoeff. A third, green curve shows the adapted cooling function next
        /// to the measured concrete and air curves.
        /// </summary>
        private void SetupSACoolChart() {
            SetupCoolCoeff();

            ucchrtCool.Data = null;
            PBCurveDiag dia = new PBCurveDiag {
                IsXTime = false,
                Name = Xlator.XI("acdbc38e-058f-492c-890c-360e6373f891", "Avsvalning"),
                XDef = VariableHandler.TimeRelRound15min,
                YDef = VariableHandler.T
            };
            // No cooling curves are drawn while the hardening series has at most one point, or
            // while a known coefficient replaces the measured cooling data.
            if (AHeat.ListSemiAd[CurSAIndex].Hardening.Count <= 1 || AHeat.ListSemiAd[CurSAIndex].Cooling.IsCoolCoeffKnown) {
                ucchrtCool.Data = dia;
                return;
            }
            dia.ListCurves.Add(new PBCurve(AHeat.ListSemiAd[CurSAIndex].Name + Xlator.XI("cc079e67-4fbc-42a1-a1b2-424ef347f6b1", " Betong"),
                AHeat.ListSemiAd[CurSAIndex].Cooling.GetUsedConAsFunc()) {
                StyleDescr = new PBLineStyleDescr(Brushes.Red.GetColorAsByteArray(), 1.0)
            });
            dia.ListCurves.Add(new PBCurve(AHeat.ListSemiAd[CurSAIndex].Name + Xlator.XI("a15242fa-92ea-46ff-8cbf-c177989207d8", " Luft"),
                AHeat.ListSemiAd[CurSAIndex].Cooling.GetUsedAirAsFunc()) {
                StyleDescr = new PBLineStyleDescr(Brushes.Blue.GetColorAsByteArray(), 1.0)
            });
            dia.ListCurves.Add(new PBCurve(AHeat.ListSemiAd[CurSAIndex].Name + Xlator.XI("d59a7060-7608-4441-b47b-84fccd604bcb", " Anpassad avsvalningskurva"),
                AHeat.ListSemiAd[CurSAIndex].Cooling.GetUsedAdaptedAsFunc()) {
                StyleDescr = new PBLineStyleDescr(Brushes.Green.GetColorAsByteArray(), 1.0)
            });
            ucchrtCool.Data = dia;
        }

        /// <summary>
        /// A double-click toggles whatever the current cell stands for. A time cell switches the
        /// whole time point through ToggleUsedTime by row index; a concrete or air cell flips that
        /// one sensor flag at the column's ValueIndex. Each branch then rebinds the grid, rebuilds
        /// the used list and the chart, and calls ImportDataChanged.
        /// </summary>
        private void dgvHard_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
            var sa = dgvHard.CurrentCell.Item as SemiAdValueRow;

            if (dgvHard.CurrentCell.Column is HardColTimePoint) {
                if (dgvHard.CurrentCell.Item != null) {
                    int rowInd = dgvHard.Items.IndexOf(dgvHard.CurrentCell.Item);
                    // The bool returned by ToggleUsedTime decides whether RecalcOffsetChange runs
                    // before the refresh. Apart from that call, both branches do the same refresh.
                    if (AHeat.ListSemiAd[CurSAIndex].Hardening.ToggleUsedTime(rowInd)) {
                        AHeat.ListSemiAd[CurSAIndex].Hardening.RecalcOffsetChange();
                        // Setting ItemsSource to null and back makes the DataGrid re-read every
                        // row, so changed flags show. UpdateUsedList runs before the chart is
                        // rebuilt from the used values.
                        dgvHard.ItemsSource = null;
                        dgvHard.ItemsSource = AHeat.ListSemiAd[CurSAIndex].Hardening.RawList;
                        AHeat.ListSemiAd[CurSAIndex].Hardening.UpdateUsedList();
                        SetupSAHardChart();
                    }
                    else {
                        dgvHard.ItemsSource = null;
                        dgvHard.ItemsSource = AHeat.ListSemiAd[CurSAIndex].Hardening.RawList;
                        AHeat.ListSemiAd[CurSAIndex].Hardening.UpdateUsedList();
                        SetupSAHardChart();
                    }
                    AHeat.ImportDataChanged();
                }
            }
            else if (dgvHard.CurrentCell.Column is HardColConTempValue) {
                if (dgvHard.CurrentCell.Item != null) {
                    int ind = (dgvHard.CurrentCell.Column as HardColConTempValue).ValueIndex;
                    // RecalcValues is called on the edited row after the flag flips, so its values
                    // are recomputed without that sensor.
                    sa.UsedConcrete[ind] = !sa.UsedConcrete[ind];
                    sa.RecalcValues();
                    dgvHard.ItemsSource = null;
                    dgvHard.ItemsSource = AHeat.ListSemiAd[CurSAIndex].Hardening.RawList;
                    AHeat.ListSemiAd[CurSAIndex].Hardening.UpdateUsedList();
                    SetupSAHardChart();
                    AHeat.ImportDataChanged();
                }
            }
            else if (dgvHard.CurrentCell.Column is HardColAirTempValue) {
                if (dgvHard.CurrentCell.Item != null) {
                    int ind = (dgvHard.CurrentCell.Column as HardColAirTempValue).ValueIndex;
                    sa.UsedAir[ind] = !sa.UsedAir[ind];
                    sa.RecalcValues();
                    dgvHard.ItemsSource = null;
                    dgvHard.ItemsSource = AHeat.ListSemiAd[CurSAIndex].Hardening.RawList;
                    AHeat.ListSemiAd[CurSAIndex].Hardening.UpdateUsedList();
                    SetupSAHardChart();
                    AHeat.ImportDataChanged();
                }
            }
        }

        /// <summary>
        /// Cooling counterpart of dgvHard_MouseDoubleClick, ignored when a known coefficient is in
        /// use. Time points are flipped directly through the row's UsedTime, with no offset
        /// recalculation. Every change also calls SetFilterDirty(true) on the SemiAd, and
        /// EnableSACool uses that flag for the filter button.
        /// </summary>
        private void dgvCool_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
            if (AHeat.ListSemiAd[CurSAIndex].Cooling.IsCoolCoeffKnown) return;

            var sa = dgvCool.CurrentCell.Item as SemiAdValueRow;

            if (dgvCool.CurrentCell.Column is CoolColTimePoint) {
                if (dgvCool.CurrentCell.Item != null) {
                    int rowInd = dgvCool.Items.IndexOf(dgvCool.CurrentCell.Item);
                    sa.UsedTime = !sa.UsedTime;
                    dgvCool.ItemsSource = null;
                    dgvCool.ItemsSource = AHeat.ListSemiAd[CurSAIndex].Cooling.RawList;
                    AHeat.ListSemiAd[CurSAIndex].Cooling.UpdateUsedList();
                    SetupSACoolChart();
                    AHeat.ImportDataChanged();
                    AHeat.ListSemiAd[CurSAIndex].SetFilterDirty(true);
                }
            }
            else if (dgvCool.CurrentCell.Column is CoolColConTempValue) {
                if (dgvCool.CurrentCell.Item != null) {
                    int ind = (dgvCool.CurrentCell.Column as CoolColConTempValue).ValueIndex;
                    sa.UsedConcrete[ind] = !sa.UsedConcrete[ind];
                    sa.RecalcValues();
                    dgvCool.ItemsSource = null;
                    dgvCool.ItemsSource = AHeat.ListSemiAd[CurSAIndex].Cooling.RawList;
                    AHeat.ListSemiAd[CurSAIndex].Cooling.UpdateUsedList();
                    SetupSACoolChart();
                    AHeat.ImportDataChanged();
                    AHeat.ListSemiAd[CurSAIndex].SetFilterDirty(true);
                }
            }
            else if (dgvCool.CurrentCell.Column is CoolColAirTempValue) {
                if (dgvCool.CurrentCell.Item != null) {
                    int ind = (dgvCool.CurrentCell.Column as CoolColAirTempValue).ValueIndex;
                    sa.UsedAir[ind] = !sa.UsedAir[ind];
                    sa.RecalcValues();
                    dgvCool.ItemsSource = null;
                    dgvCool.ItemsSource = AHeat.ListSemiAd[CurSAIndex].Cooling.RawList;
                    AHeat.ListSemiAd[CurSAIndex].Cooling.UpdateUsedList();
                    SetupSACoolChart();
                    AHeat.ImportDataChanged();
                    AHeat.ListSemiAd[CurSAIndex].SetFilterDirty(true);
                }
            }
        }

        /// <summary>
        /// Sets every selected cell to the requested state instead of toggling it. Cells already in
        /// that state are skipped, so a mixed selection ends up uniform. For example, choosing
        /// Disable on three time cells of which two are used toggles only those two. An empty
        /// selection returns before anything is refreshed.
        /// </summary>
        private void EnableHardSel(bool enable) {
            if (dgvHard.SelectedCells.Count == 0) return;
            bool recalcOffset = false;
            foreach (DataGridCellInfo cell in dgvHard.SelectedCells) {
                if (cell.Item != null) {
                    var sa = cell.Item as SemiAdValueRow;
                    if (cell.Column is HardColTimePoint) {
                        int rowInd = dgvHard.Items.IndexOf(sa);
                        if (sa.UsedTime != enable) {
                            // The results of ToggleUsedTime are OR-ed together, so one true result
                            // is enough to run RecalcOffsetChange once after the loop rather than
                            // once for each cell.
                            recalcOffset |= AHeat.ListSemiAd[CurSAIndex].Hardening.ToggleUsedTime(rowInd);
                        }
                    }
                    else if (cell.Column is HardColConTempValue) {
                        int ind = (cell.Column as HardColConTempValue).ValueIndex;
                        if (sa.UsedConcrete[ind] != enable) {
                            sa.UsedConcrete[ind] = enable;
                            sa.RecalcValues();
                        }
                    }
                    else if (cell.Column is HardColAirTempValue) {
                        int ind = (cell.Column as HardColAirTempValue).ValueIndex;
                        if (sa.UsedAir[ind] != enable) {
                            sa.UsedAir[ind] = enable;
                            sa.RecalcValues();
                        }
                    }
                }
            }
            if (recalcOffset) {
                AHeat.ListSemiAd[CurSAIndex].Hardening.RecalcOffsetChange();
                dgvHard.ItemsSource = null;
                dgvHard.ItemsSource = AHeat.ListSemiAd[CurSAIndex].Hardening.RawList;
                AHeat.ListSemiAd[CurSAIndex].Hardening.UpdateUsedList();
                SetupSAHardChart();
            }
            else {
                dgvHard.ItemsSource = null;
                dgvHard.ItemsSource = AHeat.ListSemiAd[CurSAIndex].Hardening.RawList;
                AHeat.ListSemiAd[CurSAIndex].Hardening.UpdateUsedList();
                SetupSAHardChart();
            }
            // Filter-dirty marking and ImportDataChanged run once per menu action, even if no cell
            // changed state.
            AHeat.ListSemiAd[CurSAIndex].SetFilterDirty(true);
            AHeat.ImportDataChanged();
        }

        /// <summary>
        /// Cooling counterpart of EnableHardSel, ignored when a known coefficient is in use. Time
        /// flags are set directly on each row, and the grid, used list and chart are refreshed once
        /// after the loop.
        /// </summary>
        private void EnableCoolSel(bool enable) {
            if (AHeat.ListSemiAd[CurSAIndex].Cooling.IsCoolCoeffKnown) return;
            if (dgvCool.SelectedCells.Count == 0) return;
            foreach (DataGridCellInfo cell in dgvCool.SelectedCells) {
                if (cell.Item != null) {
                    var sa = cell.Item as SemiAdValueRow;
                    if (cell.Column is CoolColTimePoint) {
                        int row = dgvCool.Items.IndexOf(sa);
                        if (sa.UsedTime != enable) {
                            sa.UsedTime = enable;
                        }
                    }
                    else if (cell.Column is CoolColConTempValue) {
                        int ind = (cell.Column as CoolColConTempValue).ValueIndex;
                        if (sa.UsedConcrete[ind] != enable) {
                            sa.UsedConcrete[ind] = enable;
                            sa.RecalcValues();
                        }
                    }
                    else if (cell.Column is CoolColAirTempValue) {
                        int ind = (cell.Column as CoolColAirTempValue).ValueIndex;
                        if (sa.UsedAir[ind] != enable) {
                            sa.UsedAir[ind] = enable;
                            sa.RecalcValues();
                        }
                    }
                }
            }
            dgvCool.ItemsSource = null;
            dgvCool.ItemsSource = AHeat.ListSemiAd[CurSAIndex].Cooling.RawList;
            AHeat.ListSemiAd[CurSAIndex].Cooling.UpdateUsedList();
            SetupSACoolChart();
            AHeat.ListSemiAd[CurSAIndex].SetFilterDirty(true);
            AHeat.ImportDataChanged();
        }

        #endregion

        #region User input methods

        /// <summary>
        /// Ignores a cleared selection (-1) and a reselection of the current SemiAd. The
        /// FilterDirtyChanged subscription moves from the old SemiAd to the new one, so only the
        /// SemiAd on display notifies this control. Removing through a new delegate works because
        /// delegates to the same method and target compare equal.
        /// </summary>
        private void cbSemiAds_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            if ((cbSemiAds.SelectedIndex < 0) || (CurSAIndex == cbSemiAds.SelectedIndex)) return;
            AHeat.ListSemiAd[CurSAIndex].FilterDirtyChanged -= new NotifyNoArgs(NotifyFilterDirtyChanged);
            CurSAIndex = cbSemiAds.SelectedIndex;
            AHeat.ListSemiAd[CurSAIndex].FilterDirtyChanged += new NotifyNoArgs(NotifyFilterDirtyChanged);
            SetupSA();
        }

        private void miDgvHardEnable_Click(object sender, RoutedEventArgs e) {
            EnableHardSel(true);
        }

        private void miDgvHardDisable_Click(object sender, RoutedEventArgs e) {
            EnableHardSel(false);
        }

        private void miDgvCoolEnable_Click(object sender, RoutedEventArgs e) {
            EnableCoolSel(true);
        }

        private void miDgvCoolDisable_Click(object sender, RoutedEventArgs e) {
            EnableCoolSel(false);
        }

        /// <summary>
        /// Returns when Offset1 is already in use, which is the case when SetupSAHardOffset1 sets
        /// IsChecked from the model. Otherwise it enables the offset, recomputes offsets and the
        /// used list, and runs the full SetupSA, since chbTime2's enabled state depends on this
        /// checkbox.
        /// </summary>
        private void chbTime1_Checked(object sender, RoutedEventArgs e) {
            if (AHeat.ListSemiAd[CurSAIndex].Hardening.Offset1.UsedTime) return;
            AHeat.ListSemiAd[CurSAIndex].Hardening.ResetOffset1(true);
            AHeat.ListSemiAd[CurSAIndex].Hardening.RecalcOffsetChange();
            AHeat.ListSemiAd[CurSAIndex].Hardening.UpdateUsedList();
            SetupSA();
            AHeat.ListSemiAd[CurSAIndex].SetFilterDirty(true);
            AHeat.ImportDataChanged();
        }

        /// <summary>
        /// Mirrors chbTime1_Checked: returns when the model already has Offset1 unused, otherwise
        /// switches it off and redraws everything.
        /// </summary>
        private void chbTime1_Unchecked(object sender, RoutedEventArgs e) {
            if (!AHeat.ListSemiAd[CurSAIndex].Hardening.Offset1.UsedTime) return;
            AHeat.ListSemiAd[CurSAIndex].Hardening.ResetOffset1(false);
            AHeat.ListSemiAd[CurSAIndex].Hardening.RecalcOffsetChange();
            AHeat.ListSemiAd[CurSAIndex].Hardening.UpdateUsedList();
            SetupSA();
            AHeat.ListSemiAd[CurSAIndex].SetFilterDirty(true);
            AHeat.ImportDataChanged();
        }

        /// <summary>
        /// Parses the first offset time as a DateTime when the series has real times and as hours
        /// otherwise. ProcessAndValidateInput receives the previous text, the box, a getter for the
        /// current model value, an action that applies the parsed value, the variable definition
        /// and a check that returns an error text or null.
        /// </summary>
        private void tbxTime1_TELVINOValidate(object sender, RoutedEventArgs e) {
            if (AHeat.ListSemiAd[CurSAIndex].Hardening.HasRealTime) {
                if (!this.ProcessAndValidateInput<DateTime>(ref prevTime1, tbxTime1,
                    () => AHeat.ListSemiAd[CurSAIndex].Hardening.Offset1.RealTime,
                    x => {
                        AHeat.ListSemiAd[CurSAIndex].Hardening.Offset1.SetTime(x);
                        AHeat.ListSemiAd[CurSAIndex].Hardening.RecalcOffsetChange();
                        AHeat.ListSemiAd[CurSAIndex].Hardening.UpdateUsedList();
                        SetupSA();
                        AHeat.ListSemiAd[CurSAIndex].SetFilterDirty(true);
                        AHeat.ImportDataChanged();
                    }, VariableHandler.RealTimePoint, null,
                    dt => {
                        // The offset must be strictly earlier than the first raw time and, when
                        // Offset2 is in use, strictly earlier than Offset2.
                        if (dt >= AHeat.ListSemiAd[CurSAIndex].Hardening.RawList[0].RealTime) return Xlator.XI("49437862-f55f-47c7-b0c9-059d25ee7b7e", "Tidpunkten ligger inte före första tidpunkten i listan.");
                        if (AHeat.ListSemiAd[CurSAIndex].Hardening.Offset2.UsedTime && dt >= AHeat.ListSemiAd[CurSAIndex].Hardening.Offset2.RealTime) return Xlator.XI("7a00091a-be72-4bf7-a7dc-dc8dce705965", "Tidpunkten ligger inte före andra extra tidpunkten.");
                        return null;
                    })) {
                    e.Handled = true;
                    return;
                }
            }
            else {
                if (!this.ProcessAndValidateInput<double>(ref prevTime1, tbxTime1,
                    () => AHeat.ListSemiAd[CurSAIndex].Hardening.Offset1.RelativeTime,
                    x => {
                        AHeat.ListSemiAd[CurSAIndex].Hardening.Offset1.SetTime(x);
                        AHeat.ListSemiAd[CurSAIndex].Hardening.RecalcOffsetChange();
                        AHeat.ListSemiAd[CurSAIndex].Hardening.UpdateUsedList();
                        SetupSA();
                        AHeat.ListSemiAd[CurSAIndex].SetFilterDirty(true);
                        AHeat.ImportDataChanged();
                    }, VariableHandler.TimeRelRound15min, null,
                    dt => {
                        // For example, with the first row at 2.0 h and Offset2 at 1.0 h, 0.5 is
                        // accepted, while 1.0 fails the second test and 2.0 fails the first.
                        if (dt >= AHeat.ListSemiAd[CurSAIndex].Hardening.RawList[0].RelativeTime) return Xlator.XI("e71d5928-5001-4ef3-830d-43509feca528", "Tidpunkten ligger inte före första tidpunkten i listan.");
                        if (AHeat.ListSemiAd[CurSAIndex].Hardening.Offset2.UsedTime && dt >= AHeat.ListSemiAd[CurSAIndex].Hardening.Offset2.RelativeTime) return Xlator.XI("11a446fa-f77e-4c04-b136-22843cce2616", "Tidpunkten ligger inte före andra extra tidpunkten.");
                        return null;
                    })) {
                    e.Handled = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Applies a new concrete temperature for Offset1 by writing RawConcrete[0] and calling
        /// RecalcValues, so ResultConcrete, which the getter and SetupSAHardOffset1 read, reflects
        /// the input. Only the chart is redrawn, not the grids.
        /// </summary>
        private void tbxT1_TELVINOValidate(object sender, RoutedEventArgs e) {
            if (!this.ProcessAndValidateInput<double>(ref prevT1, tbxT1,
                () => AHeat.ListSemiAd[CurSAIndex].Hardening.Offset1.ResultConcrete,
                x => {
                    AHeat.ListSemiAd[CurSAIndex].Hardening.Offset1.RawConcrete[0] = x;
                    AHeat.ListSemiAd[CurSAIndex].Hardening.Offset1.RecalcValues();
                    AHeat.ListSemiAd[CurSAIndex].Hardening.UpdateUsedList();
                    SetupSAHardChart();
                    AHeat.ListSemiAd[CurSAIndex].SetFilterDirty(true);
                    AHeat.ImportDataChanged();
                }, VariableHandler.T)) e.Handled = true;
        }

        /// <summary>
        /// Same guard as chbTime1_Checked, applied to Offset2. Only the Offset2 controls and the
        /// hardening chart are rebuilt afterwards, not the whole panel.
        /// </summary>
        private void chbTime2_Checked(object sender, RoutedEventArgs e) {
            if (AHeat.ListSemiAd[CurSAIndex].Hardening.Offset2.UsedTime) return;
            AHeat.ListSemiAd[CurSAIndex].Hardening.ResetOffset2(true);
            AHeat.ListSemiAd[CurSAIndex].Hardening.RecalcOffsetChange();
            AHeat.ListSemiAd[CurSAIndex].Hardening.UpdateUsedList();
            SetupSAHardOffset2();
            SetupSAHardChart();
            AHeat.ListSemiAd[CurSAIndex].SetFilterDirty(true);
            AHeat.ImportDataChanged();
        }

        /// <summary>
        /// Mirrors chbTime2_Checked: returns when Offset2 is already unused, otherwise switches it
        /// off and refreshes the Offset2 controls and the chart.
        /// </summary>
        private void chbTime2_Unchecked(object sender, RoutedEventArgs e) {
            if (!AHeat.ListSemiAd[CurSAIndex].Hardening.Offset2.UsedTime) return;
            AHeat.ListSemiAd[CurSAIndex].Hardening.ResetOffset2(false);
            AHeat.ListSemiAd[CurSAIndex].Hardening.RecalcOffsetChange();
            AHeat.ListSemiAd[CurSAIndex].Hardening.UpdateUsedList();
            SetupSAHardOffset2();
            SetupSAHardChart();
            AHeat.ListSemiAd[CurSAIndex].SetFilterDirty(true);
            AHeat.ImportDataChanged();
        }

        /// <summary>
        /// The second offset time is validated in the same way as the first, but it must lie
        /// strictly after Offset1 and strictly before the first raw time. The accepted order is
        /// therefore Offset1 &lt; Offset2 &lt; first measurement.
        /// </summary>
        private void tbxTime2_TELVINOValidate(object sender, RoutedEventArgs e) {
            if (AHeat.ListSemiAd[CurSAIndex].Hardening.HasRealTime) {
                if (!this.ProcessAndValidateInput<DateTime>(ref prevTime2, tbxTime2,
                () => AHeat.ListSemiAd[CurSAIndex].Hardening.Offset2.RealTime,
                    x => {
                        AHeat.ListSemiAd[CurSAIndex].Hardening.Offset2.SetTime(x);
                        AHeat.ListSemiAd[CurSAIndex].Hardening.RecalcOffsetChange();
                        AHeat.ListSemiAd[CurSAIndex].Hardening.UpdateUsedList();
                        SetupSAHardChart();
                        AHeat.ListSemiAd[CurSAIndex].SetFilterDirty(true);
                        AHeat.ImportDataChanged();
                    }, VariableHandler.RealTimePoint, null,
                    dt => {
                        if (dt >= AHeat.ListSemiAd[CurSAIndex].Hardening.RawList[0].RealTime) return Xlator.XI("1e643b7f-20bf-4030-9a8c-77ed6bc96e85", "Tidpunkten ligger inte före första tidpunkten i listan.");
                        if (dt <= AHeat.ListSemiAd[CurSAIndex].Hardening.Offset1.RealTime) return Xlator.XI("ea1eb1fc-f064-4e93-9079-aca365aafdbd", "Tidpunkten ligger inte efter första extra tidpunkten.");
                        return null;
                    })) {
                    e.Handled = true;
                    return;
                }
            }
            else {
                if (!this.ProcessAndValidateInput<double>(ref prevTime2, tbxTime2,
                    () => AHeat.ListSemiAd[CurSAIndex].Hardening.Offset2.RelativeTime,
                    x => {
                        AHeat.ListSemiAd[CurSAIndex].Hardening.Offset2.SetTime(x);
                        AHeat.ListSemiAd[CurSAIndex].Hardening.RecalcOffsetChange();
                        AHeat.ListSemiAd[CurSAIndex].Hardening.UpdateUsedList();
                        SetupSAHardChart();
                        AHeat.ListSemiAd[CurSAIndex].SetFilterDirty(true);
                        AHeat.ImportDataChanged();
                    }, VariableHandler.TimeRelRound15min, null,
                    dt => {
                        // For example, with Offset1 at 0.5 h and the first row at 2.0 h, 1.0 is
                        // accepted, 0.5 fails the second test and 2.0 fails the first.
                        if (dt >= AHeat.ListSemiAd[CurSAIndex].Hardening.RawList[0].RelativeTime) return Xlator.XI("3a6bf52d-8aa0-4785-a09e-98035dbf1a2d", "Tidpunkten ligger inte före första tidpunkten i listan.");
                        if (dt <= AHeat.ListSemiAd[CurSAIndex].Hardening.Offset1.RelativeTime) return Xlator.XI("4c53dae8-57ca-4551-b3e3-baa5bd245dd9", "Tidpunkten ligger inte efter första extra tidpunkten.");
                        return null;
                    })) {
                    e.Handled = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Mirrors tbxT1_TELVINOValidate for Offset2: the value goes into RawConcrete[0], then
        /// RecalcValues runs and the used list and chart are refreshed.
        /// </summary>
        private void tbxT2_TELVINOValidate(object sender, RoutedEventArgs e) {
            if (!this.ProcessAndValidateInput<double>(ref prevT2, tbxT2,
                () => AHeat.ListSemiAd[CurSAIndex].Hardening.Offset2.ResultConcrete,
                x => {
                    AHeat.ListSemiAd[CurSAIndex].Hardening.Offset2.RawConcrete[0] = x;
                    AHeat.ListSemiAd[CurSAIndex].Hardening.Offset2.RecalcValues();
                    AHeat.ListSemiAd[CurSAIndex].Hardening.UpdateUsedList();
                    SetupSAHardChart();
                    AHeat.ListSemiAd[CurSAIndex].SetFilterDirty(true);
                    AHeat.ImportDataChanged();
                }, VariableHandler.T)) e.Handled = true;
        }

        /// <summary>
        /// Imports hardening data from clipboard text; without text, a message is shown and nothing
        /// changes. The dialog is configured for two groups, concrete and air. ImportResult[0] and
        /// [1] are merged row by row into SemiAd rows that replace the hardening raw list.
        /// </summary>
        private void buImpHardClp_Click(object sender, RoutedEventArgs e) {
            if (!Clipboard.ContainsText()) {
                MessageBox.Show(Xlator.XI("9c798cf8-056a-4f9f-a3e7-2a264f123394", "Det finns ingen text i klippboken."),
                    Xlator.XI("3ae9a5bd-6a4b-4e3f-b1b5-92bbadcccca0", "Fel"));
                return;
            }
            string data = Clipboard.GetText();
            DlgImportMeasurementsExt dlg = new DlgImportMeasurementsExt {
                Owner = Window.GetWindow(this), InputText = data, ImportSpec = new List<ImportDescr>()
            };
            dlg.ImportSpec.Add(new ImportDescr(Xlator.XI("9d3f6746-525f-41ad-b0f1-922e7f1104b1", "Betong"), ImportDescr.IDType.OneOrMore, 1));
            dlg.ImportSpec.Add(new ImportDescr(Xlator.XI("2072105b-3815-4c1b-9b51-e0f98cad216a", "Luft"), ImportDescr.IDType.OneOrMore, 1));
            if (dlg.ShowDialog() != true) return;

            // After the hardening list is replaced, FilterCooling runs and the whole SemiAd is
            // redrawn, because the sensor column counts and the offset controls depend on the new
            // rows.
            AHeat.ListSemiAd[CurSAIndex].Hardening.SetNewRawList(SemiAd.MergeDoubleRowsToSemiList(dlg.ImportResult[0], dlg.ImportResult[1]));
            AHeat.ListSemiAd[CurSAIndex].FilterCooling();
            SetupSA();
            AHeat.ImportDataChanged();
        }

        /// <summary>
        /// File version of the hardening import. The file is read as a whole, and any read
        /// exception shows a message and returns before the model is touched.
        /// </summary>
        private void buImpHardFile_Click(object sender, RoutedEventArgs e) {
            OpenFileDialog ofd = new OpenFileDialog {
                CheckFileExists = true, CheckPathExists = true,
                Filter = Xlator.XI("a468bab7-f0af-4f79-b419-3ac63dfd7360", "Textfiler (*.txt)|*.txt|Alla filer (*.*)|*.*"),
                FilterIndex = 1
            };
            if (ofd.ShowDialog() != true) return;

            string data;
            try {
                data = System.IO.File.ReadAllText(ofd.FileName);
            }
            catch (Exception) {
                MessageBox.Show(Xlator.XI("fa081dad-aeba-4798-948f-efc75b331e7c", "Kan inte läsa fil"), Xlator.XI("9648bc18-6e0a-4e96-9cd5-962249969304", "Fel"));
                return;
            }

            DlgImportMeasurementsExt dlg = new DlgImportMeasurementsExt {
                Owner = Window.GetWindow(this), InputText = data, ImportSpec = new List<ImportDescr>()
            };
            dlg.ImportSpec.Add(new ImportDescr(Xlator.XI("29409ac5-a185-4bf1-ae7e-130c647516a9", "Betong"), ImportDescr.IDType.OneOrMore, 1));
            dlg.ImportSpec.Add(new ImportDescr(Xlator.XI("1e7015cd-39c1-4d1b-afa8-a831e22ba87a", "Luft"), ImportDescr.IDType.OneOrMore, 1));
            if (dlg.ShowDialog() != true) return;

            AHeat.ListSemiAd[CurSAIndex].Hardening.SetNewRawList(SemiAd.MergeDoubleRowsToSemiList(dlg.ImportResult[0], dlg.ImportResult[1]));
            AHeat.ListSemiAd[CurSAIndex].FilterCooling();
            SetupSA();
            AHeat.ImportDataChanged();
        }

        /// <summary>
        /// Edits the energy correction factor of the current SemiAd only. The dialog is prefilled
        /// with the current value, and the value is written back only when the dialog returns true.
        /// </summary>
        private void buOtherSemiAdParams_Click(object sender, RoutedEventArgs e) {
            DlgHeatOtherSAParam dlg = new DlgHeatOtherSAParam { Owner = Window.GetWindow(this) };
            dlg.EnergyCorrFactor = AHeat.ListSemiAd[CurSAIndex].EnergyCorrFactor;

            if (dlg.ShowDialog() != true) return;
            AHeat.ListSemiAd[CurSAIndex].EnergyCorrFactor = dlg.EnergyCorrFactor;
            AHeat.ImportDataChanged();
        }

        /// <summary>
        /// Density, heat capacity and the CemHalt value belong to the Heat itself and are shared by
        /// all its SemiAds. As with the SemiAd dialog, they are written back only when the dialog
        /// returns true.
        /// </summary>
        private void buOtherMixParams_Click(object sender, RoutedEventArgs e) {
            DlgHeatOtherConcreteParam dlg = new DlgHeatOtherConcreteParam {
                Owner = Window.GetWindow(this)
            };
            dlg.Density = AHeat.Density;
            dlg.HeatCap = AHeat.HeatCap;
            dlg.CemHalt = AHeat.CemHalt;

            if (dlg.ShowDialog() != true) return;
            AHeat.Density = dlg.Density;
            AHeat.HeatCap = dlg.HeatCap;
            AHeat.CemHalt = dlg.CemHalt;
            AHeat.ImportDataChanged();
        }

        /// <summary>
        /// Handler subscribed to the current SemiAd's FilterDirtyChanged. It re-runs EnableSACool
        /// so the filter button follows FilterDirty.
        /// </summary>
        public void NotifyFilterDirtyChanged() {
            EnableSACool();
        }

        /// <summary>
        /// Runs the cooling filter under a wait cursor and then rebuilds the cooling grid and
        /// chart. The override cursor is reset to null after ImportDataChanged returns.
        /// </summary>
        private void buFilterCool_Click(object sender, RoutedEventArgs e) {
            if (AHeat.ListSemiAd[CurSAIndex].Cooling.IsCoolCoeffKnown) return;
            Mouse.OverrideCursor = Cursors.Wait;
            AHeat.ListSemiAd[CurSAIndex].FilterCooling();
            SetupSACool();
            SetupSACoolChart();
            AHeat.ImportDataChanged();
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Clipboard import for the cooling series. Like the file variant, it returns when a known
        /// coefficient is in use. Only the cooling grid and chart are rebuilt, because the
        /// hardening data is unchanged.
        /// </summary>
        private void buImpCoolClp_Click(object sender, RoutedEventArgs e) {
            if (AHeat.ListSemiAd[CurSAIndex].Cooling.IsCoolCoeffKnown) return;
            if (!Clipboard.ContainsText()) {
                MessageBox.Show(Xlator.XI("5521854b-a533-4fbe-b1f2-1b68301a81ff", "Det finns ingen text i klippboken."),
                    Xlator.XI("d3d82612-7812-421a-8e00-a4c29ae7651c", "Fel"));
                return;
            }
            string data = Clipboard.GetText();
            DlgImportMeasurementsExt dlg = new DlgImportMeasurementsExt {
                Owner = Window.GetWindow(this), InputText = data, ImportSpec = new List<ImportDescr>()
            };
            dlg.ImportSpec.Add(new ImportDescr(Xlator.XI("86dd6fc3-aa90-485c-ba7b-70e4bd3ac3bb", "Betong"), ImportDescr.IDType.OneOrMore, 1));
            dlg.ImportSpec.Add(new ImportDescr(Xlator.XI("ab965511-2c43-48a7-b6cc-f73800d844e6", "Luft"), ImportDescr.IDType.OneOrMore, 1));
            if (dlg.ShowDialog() != true) return;

            AHeat.ListSemiAd[CurSAIndex].Cooling.SetNewRawList(SemiAd.MergeDoubleRowsToSemiList(dlg.ImportResult[0], dlg.ImportResult[1]));
            AHeat.ListSemiAd[CurSAIndex].FilterCooling();
            SetupSACool();
            SetupSACoolChart();
            AHeat.ImportDataChanged();
        }

        /// <summary>
        /// File version of the cooling import. A read failure shows a message and returns before
        /// the dialog opens or the cooling list is replaced.
        /// </summary>
        private void buImpCoolFile_Click(object sender, RoutedEventArgs e) {
            if (AHeat.ListSemiAd[CurSAIndex].Cooling.IsCoolCoeffKnown) return;
            OpenFileDialog ofd = new OpenFileDialog {
                CheckFileExists = true,
                CheckPathExists = true,
                Filter = Xlator.XI("ca2a0283-f53e-4e43-a3f6-c948788d3585", "Textfiler (*.txt)|*.txt|Alla filer (*.*)|*.*"),
                FilterIndex = 1
            };
            if (ofd.ShowDialog() != true) return;

            string data;
            try {
                data = System.IO.File.ReadAllText(ofd.FileName);
            }
            catch (Exception) {
                MessageBox.Show(Xlator.XI("5c8b9a2f-f288-489a-9b87-f5b659bab85c", "Kan inte läsa fil"), Xlator.XI("f41f81c6-82a1-4af5-b180-b6b0de0b0c16", "Fel"));
                return;
            }

            DlgImportMeasurementsExt dlg = new DlgImportMeasurementsExt {
                Owner = Window.GetWindow(this), InputText = data, ImportSpec = new List<ImportDescr>()
            };
            dlg.ImportSpec.Add(new ImportDescr(Xlator.XI("36f87243-b69d-4f63-a773-b54b7e1ced8e", "Betong"), ImportDescr.IDType.OneOrMore, 1));
            dlg.ImportSpec.Add(new ImportDescr(Xlator.XI("d7eae260-2de4-40ce-b307-3aa11dc7cf27", "Luft"), ImportDescr.IDType.OneOrMore, 1));
            if (dlg.ShowDialog() != true) return;

            AHeat.ListSemiAd[CurSAIndex].Cooling.SetNewRawList(SemiAd.MergeDoubleRowsToSemiList(dlg.ImportResult[0], dlg.ImportResult[1]));
            AHeat.ListSemiAd[CurSAIndex].FilterCooling();
            SetupSACool();
            SetupSACoolChart();
            AHeat.ImportDataChanged();
        }

        /// <summary>
        /// The parsed coefficient is stored only while IsCoolCoeffKnown is set. While the
        /// coefficient is computed, the action accepts the input but leaves the model unchanged.
        /// </summary>
        private void tbxCollCoeff_TELVINOValidate(object sender, RoutedEventArgs e) {
            if (!this.ProcessAndValidateInput<double>(ref prevCoolCoeff, tbxCollCoeff,
                () => AHeat.ListSemiAd[CurSAIndex].Cooling.CoolCoeff,
                x => {
                    if (AHeat.ListSemiAd[CurSAIndex].Cooling.IsCoolCoeffKnown) {
                        AHeat.ListSemiAd[CurSAIndex].Cooling.CoolCoeff = x;
                        AHeat.ImportDataChanged();
                    }
                }, VariableHandler.CoolingCoefficient)) e.Handled = true;
        }

        /// <summary>
        /// Returns when the model already has a known coefficient, as happens when SetupSA sets
        /// IsChecked. Otherwise it switches to the known coefficient, which disables and empties
        /// the cooling grid and removes the cooling curves.
        /// </summary>
        private void chbCoolCoeffKnown_Checked(object sender, RoutedEventArgs e) {
            if (AHeat.ListSemiAd[CurSAIndex].Cooling.IsCoolCoeffKnown) return;
            AHeat.ListSemiAd[CurSAIndex].Cooling.IsCoolCoeffKnown = true;
            EnableSACool();
            SetupSACool();
            SetupSACoolChart();
            SetupCoolCoeff();
            AHeat.ImportDataChanged();
        }

        /// <summary>
        /// Switching back to measured cooling calls CalcCoolingFactor before the panels are
        /// rebuilt, so SetupCoolCoeff shows the recomputed coefficient in the now read-only box.
        /// </summary>
        private void chbCoolCoeffKnown_Unchecked(object sender, RoutedEventArgs e) {
            if (!AHeat.ListSemiAd[CurSAIndex].Cooling.IsCoolCoeffKnown) return;
            AHeat.ListSemiAd[CurSAIndex].Cooling.IsCoolCoeffKnown = false;
            AHeat.ListSemiAd[CurSAIndex].Cooling.CalcCoolingFactor();
            EnableSACool();
            SetupSACool();
            SetupSACoolChart();
            SetupCoolCoeff();
            AHeat.ImportDataChanged();
        }

        #endregion
    }
}

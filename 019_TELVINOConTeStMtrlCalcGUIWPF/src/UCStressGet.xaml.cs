/*
 * Provides the panel for fitting stress-model parameters to a measured stress sample.
 * NewMixStructure binds the control to AStress and its AdaptStress object (AdStr). After that, the
 * buttons, lock checkboxes, text boxes and chart menu picks edit the fit inputs held in AdStr and
 * then call InvalidateRes. The SetupRes* methods rebuild the result list and both charts purely
 * from AdStr and AStress.Sample state. The prev* string fields keep the last accepted text of each
 * editable box for the shared input validation helper.
 */
namespace TELVINO.ConTeSt.MtrlCalcGUIWPF
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using TELVINO.ConTeSt.Misc;
    using MiscGUIWPF;
    using MiscNoSer;
    using MtrlCalcBO;
    using PlotBaseGUIWPF;

    public partial class UCStressGet : MyUC
    {
        /// <summary>
        /// Must be set before NewMixStructure is called; every other method dereferences it and its
        /// Sample without a null check.
        /// </summary>
        public StressEtc AStress { get; set; }
        /// <summary>
        /// Copied from AStress.AdStr in NewMixStructure and used by every handler as the holder of
        /// fit inputs, lock flags and search results.
        /// </summary>
        public AdaptStress AdStr { get; set; }
        /// <summary>
        /// Last text accepted into each matching box. The SetupRes* methods and UpdateTimes refresh
        /// these whenever they rewrite a box, and each validate handler passes its field by ref to
        /// ProcessAndValidateInput.
        /// </summary>
        private string prevAlfaCT;
        private string prevRhoT;
        private string prevRhoFi;
        private string prevAdjRelax;
        private string prevStartTime;
        private string prevStopTime;

        /// <summary>
        /// Sets up the captions through Xlator, where the GUID is the lookup key and the second
        /// argument is the fallback text. It also links both chart controls back to this control.
        /// </summary>
        public UCStressGet()
        {
            InitializeComponent();
            buPrepare.Content = Xlator.XI("0affb1a4-9923-4b4f-a8ad-5ecaf19a2225", "Förbered");
            buSearch.Content = Xlator.XI("60ebbabf-c48e-4c9c-b4e6-180054c54faa", "Anpassa");
            buParams.Content = Xlator.XI("91dad783-32e2-4323-a016-45dff709d832", "Parametrar...");
            tbFct28d.Text = VariableHandler.Fct28d.NameAndUnit;
            tbStartTime.Text = Xlator.XI("751c510c-0f04-42dc-914c-b6424ecea852", "Anpassa inte före (h)");
            tbStopTime.Text = Xlator.XI("a8c71ed7-3993-4d53-8e1d-a428f0204b6e", "Anpassa inte efter (h)");
            // The four lock checkbox captions share one format pattern, with the variable name
            // filled into the {0} slot.
            chbLockAlfaCT.Content = String.Format(Xlator.XI("32163260-1dde-4cf5-a1de-013c44edbe09", "Lås {0} till"), VariableHandler.AlfaCT.Name);
            chbLockRhoT.Content = String.Format(Xlator.XI("cd8d1236-1d45-44bb-ae3e-e5550971bf7e", "Lås {0} till"), VariableHandler.RhoT.Name);
            chbLockRhoFi.Content = String.Format(Xlator.XI("3e2420e6-3235-4c3d-a7b5-7581802ad7e7", "Lås {0} till"), VariableHandler.RhoFi.Name);
            chbLockAdjRel.Content = String.Format(Xlator.XI("09b9a91a-dee5-41fb-86b0-84255294292d", "Lås {0} till"), VariableHandler.AdjRelaxFactor.Name);
            gbhrResults.Text = Xlator.XI("ba5ecbab-6028-42fb-a820-fa4c83146463", "Resultat");
            ucchrtStress.MNSetParent(this);
            ucchrtTemp.MNSetParent(this);
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
        }

        public void NewMixStructure()
        {
            // Without a stress object there is nothing to bind, so the control keeps whatever
            // state it had.
            if (AStress == null) return;

            AdStr = AStress.AdStr;

            // The subscription lets any InvalidateRes made by this control's handlers or elsewhere
            // rebuild the list and charts through AdaptChanged. A further += is made on each call.
            AdStr.NotifyInvalidated += this.AdaptChanged;
            // Index i of this delegate array is paired with index i of the caption array below.
            // The first chart menu entry therefore sets the start time and the second sets the
            // stop time.
            NotifyGetDiagPosDel[] adel = new NotifyGetDiagPosDel[]
            {
                SetStartTime,
                SetStopTime
            };
            string[] s = new string[]
            {
                Xlator.XI("310ebfb7-dbde-477f-ba10-f7039eb2c9e7", "Välj värde för 'Anpassa inte före' i diagrammet"),
                Xlator.XI("73739dbe-76f2-4043-80c9-c250ef73fbcc", "Välj värde för 'Anpassa inte efter' i diagrammet")
            };

            ucchrtStress.SetGetPosMenuItems(s, adel);
            // SetupResCtrl runs only here, not in AdaptChanged, because it rewrites the lock
            // checkboxes and locked values from AdStr.
            SetupResCtrl();
            SetupResList();
            SetupResChartStress();
            SetupResChartTemp();
            EnableControls();
        }

        /// <summary>
        /// Rebuilds everything except the lock controls. Those already reflect the user's own
        /// edits, which are what triggered the invalidation.
        /// </summary>
        public void AdaptChanged()
        {
            SetupResList();
            SetupResChartStress();
            SetupResChartTemp();
            EnableControls();
        }

        private void SetupResCtrl()
        {
            tbxAlfaCTLocked.Text = prevAlfaCT = VariableHandler.AlfaCT.Format(AdStr.AlfaCTLocked);
            // Setting IsChecked raises the Checked or Unchecked handler. That handler returns at
            // once because AdStr already holds the same flag.
            chbLockAlfaCT.IsChecked = tbxAlfaCTLocked.IsEnabled = AdStr.LockAlfaCT;
            tbxRhoTLocked.Text = prevRhoT = VariableHandler.RhoT.Format(AdStr.RhoTLocked);
            chbLockRhoT.IsChecked = tbxRhoTLocked.IsEnabled = AdStr.LockRhoT;
            tbxRhoFiLocked.Text = prevRhoFi = VariableHandler.RhoFi.Format(AdStr.RhoFiLocked);
            chbLockRhoFi.IsChecked = tbxRhoFiLocked.IsEnabled = AdStr.LockRhoFi;
            tbxAdjRelLocked.Text = prevAdjRelax = VariableHandler.AdjRelaxFactor.Format(AdStr.AdjRelLocked);
            chbLockAdjRel.IsChecked = tbxAdjRelLocked.IsEnabled = AdStr.LockAdjRel;
        }

        private void EnableControls()
        {
            // Prepare is offered only while the sample is unprepared. Search is offered only while
            // AdStr reports that its results are out of date.
            buPrepare.IsEnabled = !AStress.Sample.IsPrepared;
            buSearch.IsEnabled = AdStr.SearchNeeded();
            tbxAlfaCTLocked.IsEnabled = AdStr.LockAlfaCT;
            tbxRhoTLocked.IsEnabled = AdStr.LockRhoT;
            tbxRhoFiLocked.IsEnabled = AdStr.LockRhoFi;
            tbxAdjRelLocked.IsEnabled = AdStr.LockAdjRel;
        }

        /// <summary>
        /// Fills the result box and list. Fct28d shows a placeholder until the sample is prepared.
        /// The list stays empty while a search is still needed, since SearchRes is then not read.
        /// </summary>
        private void SetupResList()
        {
            UpdateTimes();
            lbxResults.Items.Clear();
            tbxFct28d.Text = Xlator.XI("a2db499c-b420-4a2a-b1f8-7bee2be00382", "- inga resultat - ");
            if (AStress.Sample.IsPrepared)
            {
                tbxFct28d.Text = VariableHandler.Fct28d.Format(AStress.Sample.Fct28d);
            }
            if (AdStr.SearchNeeded()) return;

            for (int i = 0; i < AdStr.SearchRes.Count; i++)
            {
                // Each entry shows the short parameter text and the fit error in exponential form
                // with four decimals. For example, an error of 0.000123 is shown as 1.2300E-004.
                lbxResults.Items.Add(String.Format(Xlator.XI("af4f855c-3440-4d9b-acf5-71669e4ad3da", "{0} (fel={1:E4})"),
                    StressParam.FormatShort(AdStr.SearchRes[i].X), AdStr.SearchRes[i].Error));
            }
            // Setting the index raises SelectionChanged, but that handler returns because the
            // index already equals AdStr.SelIndex.
            lbxResults.SelectedIndex = AdStr.SelIndex;
        }

        private void UpdateTimes()
        {
            // Writes both time boxes and their prev values together, so the validators compare
            // against what is actually shown.
            tbxStartTime.Text = prevStartTime = VariableHandler.TimeRelRound15min.Format(AdStr.StartTime);
            tbxStopTime.Text = prevStopTime = VariableHandler.TimeRelRound15min.Format(AdStr.StopTime);
        }

        private void SetupResChartStress()
        {
            // Clears the chart before building a new diagram object, so the chart gets a fresh
            // Data value each time.
            ucchrtStress.Data = null;

            PlotBaseBO.PBCurveDiag diag = new PlotBaseBO.PBCurveDiag();
            diag.IsXTime = false;
            diag.Name = VariableHandler.Stress.Name;
            diag.XDef = VariableHandler.TimeRelRound15min;
            diag.YDef = VariableHandler.Stress;
            // The whole measured stress curve is drawn thin and blue once the sample is prepared.
            if (AStress.Sample.IsPrepared)
            {
                diag.ListCurves.Add(new PlotBaseBO.PBCurve(Xlator.XI("dae52c1b-8d0b-4bad-95ed-22783430fb55", "mätt"), AStress.Sample.ResStress)
                    { StyleDescr = new PlotBaseBO.PBLineStyleDescr(System.Windows.Media.Colors.Blue.GetColorAsByteArray(), 1.0) });
            }
            if (!AdStr.SearchNeeded())
            {
                // Takes the parameters of the currently selected result and simulates stress from
                // them. The red fitted curve is added only if ComputeStress returns true.
                StressParam param = AdStr.GetStressParam();
                StressSimulation sim = AdStr.GetStressSim();
                if (sim.ComputeStress(param, 0))
                {
                    diag.ListCurves
                        .Add(new PlotBaseBO.PBCurve(Xlator.XI("36f8ab78-4dc5-494d-b0da-6532d8756882", "anpassad"), sim.ResStress)
                        { StyleDescr = new PlotBaseBO.PBLineStyleDescr(System.Windows.Media.Colors.Red.GetColorAsByteArray(), 1.0) });
                }
                // The measured stress actually used for fitting is overdrawn in blue at width 3.
                // This shows the part of the measured curve that lies inside the chosen time
                // window.
                diag.ListCurves.Add(new PlotBaseBO.PBCurve(Xlator.XI("3edd505f-0829-4ee2-a13f-7bdda8182203", "mätt, använd för anpassning"), AdStr.MeasuredStress)
                { StyleDescr = new PlotBaseBO.PBLineStyleDescr(System.Windows.Media.Colors.Blue.GetColorAsByteArray(), 3.0) });
            }
            ucchrtStress.Data = diag;
        }

        private void SetupResChartTemp()
        {
            ucchrtTemp.Data = null;

            PlotBaseBO.PBCurveDiag diag = new PlotBaseBO.PBCurveDiag();
            diag.IsXTime = false;
            diag.Name = VariableHandler.T.Name;
            diag.XDef = VariableHandler.TimeRelRound15min;
            diag.YDef = VariableHandler.T;
            // The computed control temperature curve is drawn in red only when it is valid, and
            // measured temperature is drawn in blue only after preparation.
            if (AStress.AMix.AFreeMovement.TempCtrlCurve.IsValid)
            {
                diag.ListCurves
                    .Add(new PlotBaseBO.PBCurve(Xlator.XI("16ceb92e-befa-4cd7-b677-90787418f258", "beräknad styrkurva"), AStress.AMix.AFreeMovement.TempCtrlCurve.TempCtrlCurve)
                    { StyleDescr = new PlotBaseBO.PBLineStyleDescr(System.Windows.Media.Colors.Red.GetColorAsByteArray(), 1.0) });
            }
            if (AStress.Sample.IsPrepared)
            {
                diag.ListCurves
                    .Add(new PlotBaseBO.PBCurve(Xlator.XI("90df3758-1c4c-4352-8bce-a349743d1232", "mätt temperatur"), AStress.Sample.ResTemp)
                    { StyleDescr = new PlotBaseBO.PBLineStyleDescr(System.Windows.Media.Colors.Blue.GetColorAsByteArray(), 1.0) });
            }

            ucchrtTemp.Data = diag;
        }

        /// <summary>
        /// Checks readiness twice. The first check fills the mix's shared error list, shown through
        /// PProvider, and reports by message box. The second check collects into a local list shown
        /// in DlgPresentErrors. Only when both pass is the sample prepared.
        /// </summary>
        private void buPrepare_Click(object sender, RoutedEventArgs e)
        {
            ((ConcreteMix)AStress.AMix).Errors.Clear();
            // Refreshes the error display right after clearing, so errors from an earlier attempt
            // disappear even if this check passes.
            PProvider.UpdateErrors();
            if (!AStress.Sample.CanPrepare(((ConcreteMix)AStress.AMix).Errors))
            {
                PProvider.UpdateErrors();
                MessageBox.Show(Xlator.XI("34da3c0c-3b36-4ac4-9fe1-58daf5875f74", "Kan inte förbereda. Se fellistan nedan."),
                    Xlator.XI("324aea7d-73ca-41a1-9b43-2daf0098947d", "Förbered"), MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            List<String> errs = new List<string>();
            if (!AStress.Sample.CanPrepare(errs))
            {
                new DlgPresentErrors()
                {
                    Owner = Window.GetWindow(this),
                    ErrorStrings = errs,
                }.ShowDialog();
                return;
            }

            AStress.Sample.PrepareForAdapt();

            SetupResList();
            SetupResChartTemp();
            SetupResChartStress();
            // Calls Changed after the refresh so that other listeners on AdStr learn of the newly
            // prepared sample.
            AdStr.Changed();

            EnableControls();
        }

        private void buSearch_Click(object sender, RoutedEventArgs e)
        {
            ((ConcreteMix)AStress.AMix).Errors.Clear();
            PProvider.UpdateErrors();
            if (!AdStr.CanSearch(((ConcreteMix)AStress.AMix).Errors))
            {
                PProvider.UpdateErrors();
                MessageBox.Show(Xlator.XI("64c1f394-b5d2-4c8e-8393-af7c3f11510f", "Kan inte anpassa. Se fellistan nedan."),
                    Xlator.XI("4ca986dd-0ead-4b9d-a960-d351c1b83cc0", "Anpassa"), MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            List<String> errs = new List<string>();
            if (!AdStr.CanSearch(errs))
            {
                new DlgPresentErrors()
                {
                    Owner = Window.GetWindow(this),
                    ErrorStrings = errs,
                }.ShowDialog();
                return;
            }

            // The search itself runs as the dialog's worker. The dialog returns true only when the
            // worker finishes normally.
            DlgSearchNum dlg = new DlgSearchNum()
            {
                Owner = Window.GetWindow(this),
                ExtWorker = AdStr.Search,
            };
            bool? ret = dlg.ShowDialog();
            // A search counts as successful only if the dialog returned true and AdStr no longer
            // needs a search. A cancelled dialog or a null result also shows the failure message.
            if (ret == true && !AdStr.SearchNeeded())
            {
                SetupResList();
                SetupResChartTemp();
                SetupResChartStress();
                AdStr.Changed();
            }
            else
            {
                MessageBox.Show(Xlator.XI("aafb2ac2-fbe9-415c-90c2-ca6b5eeafb2a", "Anpassningen misslyckades"),
                    Xlator.XI("5751a7d7-1883-4c30-9293-c138d6a88507", "Sök"), MessageBoxButton.OK, MessageBoxImage.Error);
            }
            EnableControls();
        }

        private void buParams_Click(object sender, RoutedEventArgs e)
        {
            // The VarDef slots 0 to 3 follow the same order as the four lock checkboxes, and
            // AParams is edited in the dialog. The four variable definitions tell the dialog how
            // each parameter is named and formatted.
            DlgGenSearchParams dlg = new DlgGenSearchParams();
            dlg.Owner = Window.GetWindow(this);
            dlg.AParams = AdStr.AParams;
            dlg.VarDef[0] = VariableHandler.AlfaCT;
            dlg.VarDef[1] = VariableHandler.RhoT;
            dlg.VarDef[2] = VariableHandler.RhoFi;
            dlg.VarDef[3] = VariableHandler.AdjRelaxFactor;
            dlg.Title = Xlator.XI("2df3c10b-a55b-4eda-95c8-a3c47c28313d", "Sökdefinition för parametrar för spänning");

            bool? ret = dlg.ShowDialog();
            if (ret != true) return;

            // Copies the accepted parameters into AdStr only when the user confirms with OK. The
            // results are then marked stale.
            AdStr.AParams.SetTo(dlg.AParams);

            AdStr.InvalidateRes();
        }

        private void lbxResults_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // An index of -1 occurs when the list is cleared in SetupResList and is ignored. An
            // unchanged index means the selection was set from AdStr, so nothing needs redrawing.
            if (lbxResults.SelectedIndex < 0) return;
            if (AdStr.SelIndex == lbxResults.SelectedIndex) return;

            AdStr.SelIndex = lbxResults.SelectedIndex;

            // Only the charts are redrawn, since the list contents do not depend on which entry is
            // selected.
            SetupResChartTemp();
            SetupResChartStress();
            AdStr.Changed();
        }

        private void chbLockAlfaCT_Checked(object sender, RoutedEventArgs e)
        {
            if (AdStr.LockAlfaCT) return; // cancels infinite loop at startup
            // Updates the flag before EnableControls, because EnableControls reads the lock flags
            // to enable or disable the locked-value box.
            AdStr.LockAlfaCT = true;
            EnableControls();
            // Every fit-input edit ends with InvalidateRes. The view is then rebuilt through
            // AdaptChanged, which is subscribed to NotifyInvalidated.
            AdStr.InvalidateRes();
        }

        private void chbLockAlfaCT_Unchecked(object sender, RoutedEventArgs e)
        { // no test needed, always valid
            if (!AdStr.LockAlfaCT) return; // cancels infinite loop at startup
            AdStr.LockAlfaCT = false;
            EnableControls();
            AdStr.InvalidateRes();
        }

        private void tbxAlfaCTLocked_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            // ProcessAndValidateInput is passed the previous text by ref, the box, a getter, a
            // setter that stores the value and invalidates results, and the variable definition.
            // When it returns false, the event is marked handled.
            if (!ProcessAndValidateInput<double>(ref prevAlfaCT,
                tbxAlfaCTLocked,
                () => AdStr.AlfaCTLocked,
                (double x) => { AdStr.AlfaCTLocked = x; AdStr.InvalidateRes(); },
                VariableHandler.AlfaCT
                    )) { e.Handled = true; }
        }

        private void chbLockRhoT_Checked(object sender, RoutedEventArgs e)
        {
            if (AdStr.LockRhoT) return; // cancels infinite loop at startup
            AdStr.LockRhoT = true;
            EnableControls();
            AdStr.InvalidateRes();
        }

        private void chbLockRhoT_Unchecked(object sender, RoutedEventArgs e)
        { // no test needed, always valid
            if (!AdStr.LockRhoT) return; // cancels infinite loop at startup
            AdStr.LockRhoT = false;
            EnableControls();
            AdStr.InvalidateRes();
        }

        private void tbxRhoTLocked_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput<double>(ref prevRhoT,
                tbxRhoTLocked,
                () => AdStr.RhoTLocked,
                (double x) => { AdStr.RhoTLocked = x; AdStr.InvalidateRes(); },
                VariableHandler.RhoT
                    )) { e.Handled = true; }
        }

        private void chbLockRhoFi_Checked(object sender, RoutedEventArgs e)
        {
            if (AdStr.LockRhoFi) return; // cancels infinite loop at startup
            AdStr.LockRhoFi = true;
            EnableControls();
            AdStr.InvalidateRes();
        }

        private void chbLockRhoFi_Unchecked(object sender, RoutedEventArgs e)
        { // no test needed, always valid
            if (!AdStr.LockRhoFi) return; // cancels infinite loop at startup
            AdStr.LockRhoFi = false;
            EnableControls();
            AdStr.InvalidateRes();
        }

        private void tbxRhoFiLocked_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput<double>(ref prevRhoFi,
                tbxRhoFiLocked,
                () => AdStr.RhoFiLocked,
                (double x) => { AdStr.RhoFiLocked = x; AdStr.InvalidateRes(); },
                VariableHandler.RhoFi
                    )) { e.Handled = true; }
        }

        private void tbxStartTime_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            // The window limits are validated and formatted with the 15-minute-rounded relative
            // time definition, which is also the X axis of both charts.
            if (!ProcessAndValidateInput<double>(ref prevStartTime,
                tbxStartTime,
                () => AdStr.StartTime,
                (double x) => { AdStr.StartTime = x; AdStr.InvalidateRes(); },
                VariableHandler.TimeRelRound15min
                    )) { e.Handled = true; }
        }

        private void tbxStopTime_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput<double>(ref prevStopTime,
                tbxStopTime,
                () => AdStr.StopTime,
                (double x) => { AdStr.StopTime = x; AdStr.InvalidateRes(); },
                VariableHandler.TimeRelRound15min
                    )) { e.Handled = true; }
        }

        /// <summary>
        /// Invoked from the stress chart's menu with the clicked position, or with null when no
        /// point was picked. X is stored unrounded, and only the box text goes through the
        /// 15-minute formatter.
        /// </summary>
        public void SetStartTime(Point? pos)
        {
            if (pos == null) return;
            AdStr.StartTime = pos.Value.X;
            // UpdateTimes refreshes both boxes and their prev values, so a later edit of either
            // box is compared against the chart-picked value.
            UpdateTimes();
            AdStr.InvalidateRes();
        }

        public void SetStopTime(Point? pos)
        {
            // Mirrors SetStartTime for the upper time limit. A null position leaves the limit and
            // the results untouched.
            if (pos == null) return;
            AdStr.StopTime = pos.Value.X;
            UpdateTimes();
            AdStr.InvalidateRes();
        }

        private void chbLockAdjRel_Checked(object sender, RoutedEventArgs e)
        {
            // Same pattern as the other lock checkboxes, applied to the adjustment relaxation
            // factor, which is the fourth search parameter.
            if (AdStr.LockAdjRel) return; // cancels infinite loop at startup
            AdStr.LockAdjRel = true;
            EnableControls();
            AdStr.InvalidateRes();
        }

        private void chbLockAdjRel_Unchecked(object sender, RoutedEventArgs e)
        { // no test needed, always valid
            if (!AdStr.LockAdjRel) return; // cancels infinite loop at startup
            AdStr.LockAdjRel = false;
            EnableControls();
            AdStr.InvalidateRes();
        }

        private void tbxAdjRelLocked_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            // Validates the locked relaxation factor with its own variable definition and stores
            // it into AdjRelLocked, which invalidates the fit.
            if (!ProcessAndValidateInput<double>(ref prevAdjRelax,
                tbxAdjRelLocked,
                () => AdStr.AdjRelLocked,
                (double x) => { AdStr.AdjRelLocked = x; AdStr.InvalidateRes(); },
                VariableHandler.AdjRelaxFactor
                    )) { e.Handled = true; }
        }
    }
}

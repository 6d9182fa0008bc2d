/*
 * Edits the restrained sample of a ConcreteMixMech and shows its force and temperature readings.
 * SetNewMix stores the mix, gives its AStress to the stress-fit child and calls NewMixStructure.
 * NewMixStructure fills the text boxes and check box from Sample, rebuilds grids and charts in
 * SetupData, then refreshes the child. Each text box commits through ProcessAndValidateInput with
 * a getter, a setter and its variable definition. The setters, the check box and imports all end
 * in Sample.ImportDataChanged. Sample is read through Mix on each use, so these handlers need a
 * mix set first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.MtrlCalcBO;
using TELVINO.ConTeSt.PlotBaseBO;

namespace TELVINO.ConTeSt.MtrlCalcGUIWPF
{
    /// <summary>
    /// The stress page of MtrlCalcMech: the restrained sample's data (casting time, cross-section,
    /// failure force, force and temperature readings, imported like the other measurements) and
    /// the stress fit (UCStressGet).
    /// </summary>
    public partial class UCStress : MyUC
    {
        /// <summary>
        /// Guards OnLoaded, since WPF can raise Loaded again for the same control; the stress-fit
        /// child gets its parent only the first time.
        /// </summary>
        private bool firstExecuted = false;
        /// <summary>
        /// These fields hold the text each box last received from Sample. Each is passed by ref to
        /// ProcessAndValidateInput together with its box, so every box needs its own field.
        /// </summary>
        private string prevCastingTime;
        private string prevCrossSectionArea;
        private string prevFailureForce;
        private string prevFailureTime;

        public ConcreteMixMech Mix { get; private set; }

        private StressSample Sample => Mix.AStress.Sample;

        public UCStress()
        {
            InitializeComponent();
            tblImport.Text = Xlator.XI("60894504-6488-4a56-830a-7558e086f9c1", "Import av data");
            tblGet.Text = Xlator.XI("898c40a3-7f2d-4ce6-a98b-dce489f6fa8a", "Beräkning av parametrar");
            tbCastingTime.Text = Xlator.XI("6cc2d5ca-2af7-414c-98e6-c1e79fb4c608", "Gjuttidpunkt (åååå-mm-dd tt.mm.ss)");
            tbCrossSectionArea.Text = Xlator.XI("7bcf1b6d-afb5-407e-a290-aaf037e493f2", "Provets tvärsnittsarea (m²)");
            chbFailureForce.Content = Xlator.XI("c5334e53-bf74-4397-85df-e7c6808992e3", "Använd manuellt angiven brottkraft");
            tbFailureForce.Text = VariableHandler.ForcekN.NameAndUnit;
            tbFailureTime.Text = Xlator.XI("b4020edd-1c24-4e99-8f57-2cca12c1efad", "Tidpunkt för brott (åååå-mm-dd tt.mm.ss)");
            gbhdForce.Text = Xlator.XI("a1bf8e73-aa0e-4cac-85eb-9bf9450bed94", "Kraft");
            gbhdTemp.Text = Xlator.XI("253ecb9f-c73e-4d70-8c35-e0f247c338f9", "Temperatur");
            buImpFile.Content = Xlator.XI("e7142d35-c375-4132-8935-a15804614eeb", "Importera från fil...");
            buImpClp.Content = Xlator.XI("a99b498b-a982-4723-9a89-5d1b6d82be34", "Importera från urklipp...");
            // Both charts use a real-time x axis; SetupData supplies the offset from the first
            // used reading.
            ucchrtForce.UseRealTimeX = true;
            ucchrtTemp.UseRealTimeX = true;
            ucchrtForce.MNSetParent(this);
            ucchrtTemp.MNSetParent(this);
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (!firstExecuted)
            {
                firstExecuted = true;
                ucStressGet.MNSetParent(this);
            }
        }

        public void SetNewMix(ConcreteMixMech mix)
        {
            // A null mix only disables the page; the children keep what they last held.
            if (mix == null)
            {
                IsEnabled = false;
                return;
            }
            Mix = mix;
            // The child receives AStress before NewMixStructure, which ends by calling the child's
            // NewMixStructure.
            ucStressGet.AStress = Mix.AStress;
            NewMixStructure();
        }

        public void NewMixStructure()
        {
            IsEnabled = Mix != null;
            if (Mix == null)
                return;
            // The box and its prev field get the same formatted text, so they start out equal.
            tbxCastingTime.Text = prevCastingTime = VariableHandler.RealTimePoint.Format(Sample.CastingTime);
            tbxCrossSectionArea.Text = prevCrossSectionArea = VariableHandler.CrossSectionArea.Format(Sample.CrossSectionArea);
            tbxFailureForce.Text = prevFailureForce = VariableHandler.ForcekN.Format(Sample.FailureForceManual);
            tbxFailureTime.Text = prevFailureTime = VariableHandler.RealTimePoint.Format(Sample.FailureForceManualTime);
            chbFailureForce.IsChecked = Sample.UseFailureForceManual;
            // The manual failure force and its time are editable only while the manual value is in
            // use.
            tbxFailureForce.IsEnabled = tbxFailureTime.IsEnabled = Sample.UseFailureForceManual;
            SetupData();
            ucStressGet.NewMixStructure();
        }

        /// <summary>
        /// Grids and charts of the force and temperature readings, in hours after their first used
        /// reading.
        /// </summary>
        private void SetupData()
        {
            // The grid is unbound and stripped of its columns first; with no raw rows it stays
            // empty.
            dgvForce.ItemsSource = null;
            dgvForce.Columns.Clear();
            if (Sample.Force.RawMappedList.Count > 0)
            {
                dgvForce.Columns.Add(new StressForceColTimePoint());
                // The number of value columns follows the first row. A row with three raw values
                // gives a time column, three value columns and the average, five in all.
                for (int i = 0; i < Sample.Force.RawMappedList[0].RawValues.Count(); i++)
                    dgvForce.Columns.Add(new StressForceColValue(i));
                dgvForce.Columns.Add(new StressForceColAve());
                dgvForce.ItemsSource = Sample.Force.RawMappedList;
            }
            dgvTemp.ItemsSource = null;
            dgvTemp.Columns.Clear();
            if (Sample.Temperature.RawList.Count > 0)
            {
                dgvTemp.Columns.Add(new TempColTimePoint());
                for (int i = 0; i < Sample.Temperature.RawList[0].RawValues.Count(); i++)
                    dgvTemp.Columns.Add(new TempColValue(i));
                dgvTemp.Columns.Add(new TempColAve(false));
                dgvTemp.ItemsSource = Sample.Temperature.RawList;
            }
            PBCurveDiag fd = new PBCurveDiag { IsXTime = true, Name = Xlator.XI("f02b1a56-4a34-46dc-928b-096c7a6ec2c2", "Kraft"),
                XDef = VariableHandler.TimeRelRound15min, YDef = VariableHandler.ForcekN };
            // A curve needs at least two used readings; with one or none the chart keeps its axes
            // only.
            if (Sample.Force.UsedList.Count > 1)
            {
                DateTime offset = Sample.Force.UsedList[0].RealTime;
                // The same offset goes to the readings and to the diagram, so the curve's relative
                // times and the axis labels count from one moment.
                Sample.Force.SetTimeOffset(offset);
                fd.RealtimeOffset = offset;
                fd.ListCurves.Add(new PBCurve(Xlator.XI("49bc3a63-a660-4b5e-beac-955fd5f89ede", "Kraft"), Sample.Force.GetUsedAsFunc()));
            }
            ucchrtForce.Data = fd;
            PBCurveDiag td = new PBCurveDiag { IsXTime = true, Name = Xlator.XI("253ecb9f-c73e-4d70-8c35-e0f247c338f9", "Temperatur"),
                XDef = VariableHandler.TimeRelRound15min, YDef = VariableHandler.T };
            // Temperature follows the same rule as force: at least two used readings.
            if (Sample.Temperature.UsedList.Count > 1)
            {
                DateTime offset = Sample.Temperature.UsedList[0].RealTime;
                Sample.Temperature.SetTimeOffset(offset);
                td.RealtimeOffset = offset;
                td.ListCurves.Add(new PBCurve(Xlator.XI("253ecb9f-c73e-4d70-8c35-e0f247c338f9", "Temperatur"), Sample.Temperature.GetUsedAsFuncOfDouble()));
            }
            ucchrtTemp.Data = td;
        }

        private void tbxCastingTime_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            // If validation fails, the event is marked handled. The setter stores the value and
            // calls Sample.ImportDataChanged.
            if (!ProcessAndValidateInput(ref prevCastingTime, tbxCastingTime, () => Sample.CastingTime,
                x => { Sample.CastingTime = x; Sample.ImportDataChanged(); }, VariableHandler.RealTimePoint)) e.Handled = true;
        }

        private void tbxCrossSectionArea_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput<double>(ref prevCrossSectionArea, tbxCrossSectionArea, () => Sample.CrossSectionArea,
                x => { Sample.CrossSectionArea = x; Sample.ImportDataChanged(); }, VariableHandler.CrossSectionArea)) e.Handled = true;
        }

        private void tbxFailureForce_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput<double>(ref prevFailureForce, tbxFailureForce, () => Sample.FailureForceManual,
                x => { Sample.FailureForceManual = x; Sample.ImportDataChanged(); }, VariableHandler.ForcekN)) e.Handled = true;
        }

        private void tbxFailureTime_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevFailureTime, tbxFailureTime, () => Sample.FailureForceManualTime,
                x => { Sample.FailureForceManualTime = x; Sample.ImportDataChanged(); }, VariableHandler.RealTimePoint)) e.Handled = true;
        }

        private void chbFailureForce_Changed(object sender, RoutedEventArgs e)
        {
            // Setting IsChecked in NewMixStructure lands here with the value already in Sample.
            if (Mix == null || Sample.UseFailureForceManual == (chbFailureForce.IsChecked == true)) return;
            Sample.UseFailureForceManual = chbFailureForce.IsChecked == true;
            tbxFailureForce.IsEnabled = tbxFailureTime.IsEnabled = Sample.UseFailureForceManual;
            Sample.ImportDataChanged();
        }

        /// <summary>
        /// Opens the import dialog on the text; each block found replaces the force or temperature
        /// readings.
        /// </summary>
        private void Import(string text)
        {
            DlgImportMeasurementsExt dlg = new DlgImportMeasurementsExt();
            dlg.Owner = Window.GetWindow(this);
            dlg.InputText = text;
            // Results come back in the order of this spec: ImportResult[0] holds force and
            // ImportResult[1] holds temperature.
            dlg.ImportSpec = new List<ImportDescr>();
            dlg.ImportSpec.Add(new ImportDescr(Xlator.XI("0f362cfa-9d4e-4601-93d8-d7a6a69e3267", "Kraft"), ImportDescr.IDType.Many, 1));
            dlg.ImportSpec.Add(new ImportDescr(Xlator.XI("253ecb9f-c73e-4d70-8c35-e0f247c338f9", "Temperatur"), ImportDescr.IDType.Many, 1));
            // A cancelled dialog leaves both reading sets untouched.
            if (dlg.ShowDialog() != true)
                return;
            bool changed = false;
            // A null result leaves that set as it was, so importing only temperature keeps the old
            // force readings.
            if (dlg.ImportResult[0] != null)
            {
                Sample.Force.SetNewRawList(dlg.ImportResult[0]);
                changed = true;
            }
            if (dlg.ImportResult[1] != null)
            {
                Sample.Temperature.SetNewRawList(dlg.ImportResult[1]);
                changed = true;
            }
            // If neither block was imported, nothing is redrawn or reported.
            if (!changed)
                return;
            // The grids and charts are rebuilt before the listeners of Sample.ImportDataChanged
            // run.
            SetupData();
            Sample.ImportDataChanged();
        }

        private void buImpClp_Click(object sender, RoutedEventArgs e)
        {
            // Without text on the clipboard, an error box is shown and the import dialog never
            // opens.
            if (!Clipboard.ContainsText())
            {
                MessageBox.Show(Xlator.XI("98df67f4-f443-4ff4-adcf-0c7b2c3db0ab", "Det finns ingen text i klippboken."), Xlator.XI("0a527ea1-a784-47ec-9153-c50d80b309aa", "Fel"));
                return;
            }
            Import(Clipboard.GetText());
        }

        private void buImpFile_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.CheckFileExists = true;
            dlg.CheckPathExists = true;
            dlg.Filter = Xlator.XI("034d1b4e-95fd-4faf-8214-d6740c5726cb", "Textfiler (*.txt)|*.txt|Alla filer (*.*)|*.*");
            // FilterIndex is 1-based, so the text-file filter is preselected.
            dlg.FilterIndex = 1;
            if (dlg.ShowDialog() != true)
                return;
            string text;
            try
            {
                // Any read failure, such as a locked or vanished file, shows a message and imports
                // nothing.
                text = System.IO.File.ReadAllText(dlg.FileName);
            }
            catch (Exception)
            {
                MessageBox.Show(Xlator.XI("4af21f15-c4d6-4644-a423-7dea607c1f51", "Kan inte läsa fil"), Xlator.XI("ab8312e3-599b-44f4-bbcb-2c0997cd93e9", "Fel"));
                return;
            }
            Import(text);
        }
    }
}

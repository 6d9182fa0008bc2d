/*
 * Edits one unloaded creep sample held in Sample: its measuring length, a grid of position
 * readings and a chart of those readings. NewMixStructure copies the measuring length into its
 * text box and builds the grid and chart from Sample.RawMappedList. The grid binds directly to
 * that list and has a time column, one column per raw value of the first row, and an average
 * column. Each edit (import, linear mapping, enabling or disabling cells, temperature factors,
 * measuring length) updates Sample and then calls ImportDataChanged. Sample must be set before
 * NewMixStructure.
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
  /// One unloaded creep specimen of an age with common unloaded samples: its measuring length, the
  /// position readings (import, linear adjustment, temperature factors, on/off per cell) and their
  /// diagram. It works like the position half of UCCreepLoadedSample.
  /// </summary>
  public partial class UCCreepUnloadedSample : MyMechUC
  {
    /// <summary>
    /// Last text placed in the length box. It is first set in NewMixStructure and then passed by
    /// reference to ProcessAndValidateInput.
    /// </summary>
    private string prevMeasuringLength;

    public CreepSample Sample { get; set; }

    public UCCreepUnloadedSample()
    {
      InitializeComponent();
      ucchrtPos.MNSetParent(this);
      tbMeasuringLength.Text = Xlator.XI("6871ba68-adea-492f-941e-daa23c8a308c", "Mätområdets längd (m)");
      gbhdPos.Text = Xlator.XI("a7bf3b0a-f255-4548-9d80-2926c20fbb55", "Position");
      buPosLinMap.Content = Xlator.XI("99576fe6-29ec-47bd-b5cf-9a66971676af", "Linjär justering...");
      buPosTempAdj.Content = Xlator.XI("d07e2c96-2514-4957-9a46-68bd44e6ff37", "Temperaturkorrigering...");
      miDgvPosEnable.Header = Xlator.XI("b723d1fd-c97e-4c26-8afd-578e02d45a21", "På");
      miDgvPosDisable.Header = Xlator.XI("76ec469d-7f1d-4c58-87ce-4704f1c4776b", "Av");
      buImpFile.Content = Xlator.XI("e7142d35-c375-4132-8935-a15804614eeb", "Importera från fil...");
      buImpClp.Content = Xlator.XI("a99b498b-a982-4723-9a89-5d1b6d82be34", "Importera från urklipp...");
      ucchrtPos.UseRealTimeX = true;
    }

    /// <summary>
    /// Rebuilds the box, grid and chart from Sample; does nothing while Sample is null.
    /// </summary>
    public void NewMixStructure()
    {
      if (Sample == null)
        return;
      // The box and prevMeasuringLength get the same formatted text, so validation starts from the
      // value that is shown.
      tbxMeasuringLength.Text = prevMeasuringLength = VariableHandler.MeasuringLength.Format(Sample.MeasuringLength);
      SetupPos();
      SetupPosChart();
    }

    private void SetupPos()
    {
      // ItemsSource is detached before the columns are cleared. An empty reading list leaves the
      // grid with no columns at all.
      dgvPos.ItemsSource = null;
      dgvPos.Columns.Clear();
      if (Sample.RawMappedList.Count <= 0)
        return;
      dgvPos.CanUserAddRows = false;
      dgvPos.CanUserDeleteRows = false;
      dgvPos.Columns.Add(new PosColTimePoint());
      // The value column count comes from the first row, so every row must hold as many raw
      // values. For example, 3 values give 5 columns: time, three values and average.
      for (int i = 0; i < Sample.RawMappedList[0].RawValues.Count(); i++)
        dgvPos.Columns.Add(new PosColValue(i));
      dgvPos.Columns.Add(new PosColAve());
      dgvPos.ItemsSource = Sample.RawMappedList;
    }

    /// <summary>
    /// One curve per reading, in hours after the first reading.
    /// </summary>
    private void SetupPosChart()
    {
      PBCurveDiag cd = new PBCurveDiag();
      cd.IsXTime = true;
      cd.Name = Xlator.XI("6fe9ad1f-6512-40c8-acae-31c530e67d08", "Position");
      cd.XDef = VariableHandler.TimeRelRound15min;
      cd.YDef = VariableHandler.PosUm;
      // At least two readings are needed before any curve is drawn; with one reading or none, the
      // chart is empty.
      if (Sample.RawMappedList.Count > 1)
      {
        // Times are measured from the first reading, and the same offset is given to every curve
        // so that they all share that zero.
        DateTime realtimeOffset = Sample.RawMappedList[0].RealTime;
        cd.RealtimeOffset = realtimeOffset;
        for (int i = 0; i < Sample.RawMappedList[0].RawValues.Count(); i++)
          cd.ListCurves.Add(new PBCurve(string.Format(Xlator.XI("36db3f3a-d9dc-43ff-a707-99c5e137759c", "Obelastad{0}"), i + 1), Sample.GetRawMappedAsFunc(i, realtimeOffset)));
      }
      ucchrtPos.Data = cd;
    }

    private void EnablePosSel(bool enable)
    {
      if (dgvPos.SelectedCells.Count == 0)
        return;
      foreach (var vcell in dgvPos.SelectedCells)
      {
        DoubleValueRow v = vcell.Item as DoubleValueRow;
        if (v == null)
          continue;
        // A time cell controls the whole time point through Sample, located by its row position. A
        // value cell changes only that value's flag and then recalculates its row.
        if (vcell.Column is PosColTimePoint)
        {
          // ToggleUsedTime flips the flag, so it is called only when the current state differs
          // from the wanted one; cells already in the wanted state are left alone.
          if (v.UsedTime != enable)
            Sample.ToggleUsedTime(dgvPos.Items.IndexOf(v));
        }
        else if (vcell.Column is PosColValue)
        {
          int c = (vcell.Column as PosColValue).ValueIndex;
          if (v.UsedValues[c] != enable)
          {
            v.UsedValues[c] = enable;
            v.RecalcValues();
          }
        }
      }
      // Rebinding the grid makes it show the changed flags and recalculated rows.
      dgvPos.ItemsSource = null;
      dgvPos.ItemsSource = Sample.RawMappedList;
      SetupPosChart();
      Sample.ImportDataChanged();
    }

    private void miDgvPosEnable_Click(object sender, RoutedEventArgs e)
    {
      EnablePosSel(true);
    }

    private void miDgvPosDisable_Click(object sender, RoutedEventArgs e)
    {
      EnablePosSel(false);
    }

    private void tbxMeasuringLength_TELVINOValidate(object sender, RoutedEventArgs e)
    {
      // The getter and setter let the shared validation read and write Sample.MeasuringLength. An
      // accepted value also calls ImportDataChanged, and a rejected one marks the event handled.
      if (!this.ProcessAndValidateInput<double>(ref prevMeasuringLength, tbxMeasuringLength, (() => { return Sample.MeasuringLength; }),
        (x => { Sample.MeasuringLength = x; Sample.ImportDataChanged(); }), VariableHandler.MeasuringLength, null, null))
        e.Handled = true;
    }

    /// <summary>
    /// Opens the import dialog on the text and takes its one position block.
    /// </summary>
    private void Import(string text)
    {
      DlgImportMeasurementsExt dlg = new DlgImportMeasurementsExt();
      dlg.Owner = Window.GetWindow(this);
      dlg.InputText = text;
      dlg.ImportSpec = new List<ImportDescr>();
      // A single import block is requested, so its readings arrive in ImportResult[0].
      dlg.ImportSpec.Add(new ImportDescr(Xlator.XI("79069428-0549-45ca-810a-e1fbe991ef5e", "Position obelastad provkropp"), ImportDescr.IDType.Many, 1));
      // A cancelled dialog or an empty first result leaves the sample unchanged.
      if (dlg.ShowDialog() != true || dlg.ImportResult[0] == null)
        return;
      // New readings replace the old list, so the grid columns are rebuilt rather than only
      // rebound.
      Sample.SetNewRawList(dlg.ImportResult[0]);
      SetupPos();
      SetupPosChart();
      Sample.ImportDataChanged();
    }

    private void buImpClp_Click(object sender, RoutedEventArgs e)
    {
      // Without text on the clipboard an error message is shown and nothing is imported.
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
      dlg.FilterIndex = 1;
      if (dlg.ShowDialog() != true)
        return;
      string text;
      try
      {
        // Any failure while reading the file is reported in a message box and ends the import.
        text = System.IO.File.ReadAllText(dlg.FileName);
      }
      catch (Exception)
      {
        MessageBox.Show(Xlator.XI("4af21f15-c4d6-4644-a423-7dea607c1f51", "Kan inte läsa fil"), Xlator.XI("ab8312e3-599b-44f4-bbcb-2c0997cd93e9", "Fel"));
        return;
      }
      Import(text);
    }

    private void buPosLinMap_Click(object sender, RoutedEventArgs e)
    {
      DlgLinMap dlg = new DlgLinMap();
      // The dialog receives the sample's own MapList, without the copying done for the temperature
      // factors. On OK, UpdateMapping is called and the grid and chart are rebuilt.
      dlg.MapList = Sample.MapList;
      dlg.MapNameList = new List<string>();
      // One display name per mapping, numbered from 1.
      for (int i = 0; i < Sample.MapList.Count; i++)
        dlg.MapNameList.Add(string.Format(Xlator.XI("adaccbfd-31f1-44f7-b132-bbd3007e1c8a", "Obelastad{0}"), i + 1));
      if (dlg.ShowDialog() != true)
        return;
      Sample.UpdateMapping();
      dgvPos.ItemsSource = null;
      dgvPos.ItemsSource = Sample.RawMappedList;
      SetupPosChart();
      Sample.ImportDataChanged();
    }

    private void buPosTempAdj_Click(object sender, RoutedEventArgs e)
    {
      DlgFactor dlg = new DlgFactor();
      // The factors are copied, so a cancelled dialog leaves Sample untouched.
      dlg.FactorList = new List<double>(Sample.TempFactorList);
      dlg.SetNameList = new List<string>();
      for (int i = 0; i < Sample.TempFactorList.Count; i++)
        dlg.SetNameList.Add(string.Format(Xlator.XI("aa0e2a33-70cd-4715-b715-dfc8c597e04d", "Obelastad{0}"), i + 1));
      dlg.Title = Xlator.XI("aa40f20b-a1d0-4d40-b3b0-e7a2753ac607", "Temperaturkorrigering");
      dlg.FactorName = Xlator.XI("8850b3b5-e769-4cdd-8fe2-fcbd9fc9f970", "Temperaturfaktor");
      if (dlg.ShowDialog() != true)
        return;
      // On OK the factors are written back by index into the sample's existing list. Only
      // ImportDataChanged follows; the grid and chart are not rebuilt.
      for (int i = 0; i < Sample.TempFactorList.Count; i++)
        Sample.TempFactorList[i] = dlg.FactorList[i];
      Sample.ImportDataChanged();
    }
  }
}

/*
 * Edits the free movement measurement data of a mechanical mix. Casting time, start time and
 * casting temperature apply to all samples. Measuring length, position readings, temperature
 * readings and temperature factors belong to the selected sample. NewMixStructure fills the common
 * boxes and the sample combo, and SetupSample rebuilds both grids and both charts for the selected
 * sample. Common values report changes through FM.ImportDataChanged, and sample values through the
 * sample's ImportDataChanged. Readings are imported as text from the clipboard or a file through
 * DlgImportMeasurementsExt, which returns a position block, a temperature block or both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.MtrlCalcBO;
using TELVINO.ConTeSt.PlotBaseBO;

namespace TELVINO.ConTeSt.MtrlCalcGUIWPF
{
  /// <summary>
  /// The free movement measurements: casting and start time, casting temperature, and per sample
  /// (constant and controlled temperature) the measuring length, positions and temperatures,
  /// imported like the creep samples' readings.
  /// </summary>
  public partial class UCFreeMovementInput : MyMechUC
  {
    /// <summary>
    /// Last accepted text of each box, passed by ref to ProcessAndValidateInput.
    /// prevMeasuringLength is reset whenever another sample is shown.
    /// </summary>
    private string prevCastingTime;
    private string prevStartTime;
    private string prevCastingTemp;
    private string prevMeasuringLength;

    public ConcreteMixMech Mix { get; private set; }

    /// <summary>
    /// Dereferences Mix, so nothing that uses FM works before SetNewMix.
    /// </summary>
    private FreeMovement FM => Mix.AFreeMovement;

    /// <summary>
    /// The constant temperature samples first, then the controlled ones, in combo box order.
    /// </summary>
    private List<FreeMovementSample> Samples => FM.AutogenDefSamples.Concat(FM.AutogenDefTempSamples).ToList();

    /// <summary>
    /// Null when nothing is selected (index -1) or when the index lies beyond the list.
    /// </summary>
    private FreeMovementSample Sample => cbSamples.SelectedIndex >= 0 && cbSamples.SelectedIndex < Samples.Count ? Samples[cbSamples.SelectedIndex] : null;

    public UCFreeMovementInput()
    {
      InitializeComponent();
      ucchrtPos.MNSetParent(this);
      ucchrtTemp.MNSetParent(this);
      tbCastingTime.Text = Xlator.XI("6cc2d5ca-2af7-414c-98e6-c1e79fb4c608", "Gjuttidpunkt (åååå-mm-dd tt.mm.ss)");
      tbStartTime.Text = Xlator.XI("1344c7c1-f66b-4d04-872d-c044a3fd35e5", "Starttidpunkt (åååå-mm-dd tt.mm.ss)");
      tbCastingTemp.Text = VariableHandler.CastingTemp.NameAndUnit;
      tbSample.Text = Xlator.XI("8f8ac432-2b66-45db-bc93-ed310f4f189a", "Prov");
      tbMeasuringLength.Text = Xlator.XI("6871ba68-adea-492f-941e-daa23c8a308c", "Mätområdets längd (m)");
      gbhdPos.Text = Xlator.XI("a7bf3b0a-f255-4548-9d80-2926c20fbb55", "Position");
      gbhdTemp.Text = Xlator.XI("253ecb9f-c73e-4d70-8c35-e0f247c338f9", "Temperatur");
      buPosTempAdj.Content = Xlator.XI("d07e2c96-2514-4957-9a46-68bd44e6ff37", "Temperaturkorrigering...");
      buImpFile.Content = Xlator.XI("e7142d35-c375-4132-8935-a15804614eeb", "Importera från fil...");
      buImpClp.Content = Xlator.XI("a99b498b-a982-4723-9a89-5d1b6d82be34", "Importera från urklipp...");
      // Both charts use real time on x, with the offset set in SetupCharts.
      ucchrtPos.UseRealTimeX = true;
      ucchrtTemp.UseRealTimeX = true;
    }

    private void OnLoaded(object sender, RoutedEventArgs e)
    {
    }

    public void SetNewMix(ConcreteMixMech mix)
    {
      if (mix == null)
      {
        IsEnabled = false;
        return;
      }
      Mix = mix;
    }

    public void NewMixStructure()
    {
      if (Mix == null)
        return;
      tbxCastingTime.Text = prevCastingTime = VariableHandler.RealTimePoint.Format(FM.CastingTime);
      tbxStartTime.Text = prevStartTime = VariableHandler.RealTimePoint.Format(FM.StartTime);
      tbxCastingTemp.Text = prevCastingTemp = VariableHandler.CastingTemp.Format(FM.CastingTemp);
      // Clearing leaves no selection, and selecting index 0 raises SelectionChanged, which already
      // calls SetupSample. The explicit call below covers an empty list, where the index stays -1
      // and no event fires.
      cbSamples.Items.Clear();
      Samples.ForEach(s => cbSamples.Items.Add(s.Name));
      cbSamples.SelectedIndex = cbSamples.Items.Count > 0 ? 0 : -1;
      SetupSample();
    }

    private void SetupSample()
    {
      FreeMovementSample s = Sample;
      // Both grids lose their rows and columns before the new sample's columns are built.
      dgvPos.ItemsSource = null;
      dgvPos.Columns.Clear();
      dgvTemp.ItemsSource = null;
      dgvTemp.Columns.Clear();
      // Measuring length, temperature correction and both imports are enabled only when a sample
      // is shown.
      tbxMeasuringLength.IsEnabled = buPosTempAdj.IsEnabled = buImpClp.IsEnabled = buImpFile.IsEnabled = s != null;
      if (s == null)
      {
        ucchrtPos.Data = null;
        ucchrtTemp.Data = null;
        return;
      }
      tbxMeasuringLength.Text = prevMeasuringLength = VariableHandler.MeasuringLength.Format(s.MeasuringLength);
      // The column count comes from the first reading: a time column, one column per raw value and
      // an average column. For example, three values give five columns.
      if (s.RawMappedList.Count > 0)
      {
        dgvPos.Columns.Add(new PosColTimePoint());
        for (int i = 0; i < s.RawMappedList[0].RawValues.Count(); i++)
          dgvPos.Columns.Add(new PosColValue(i));
        dgvPos.Columns.Add(new PosColAve());
        dgvPos.ItemsSource = s.RawMappedList;
      }
      // The temperature grid uses the same layout, built from RawList.
      if (s.Temperature.RawList.Count > 0)
      {
        dgvTemp.Columns.Add(new TempColTimePoint());
        for (int i = 0; i < s.Temperature.RawList[0].RawValues.Count(); i++)
          dgvTemp.Columns.Add(new TempColValue(i));
        dgvTemp.Columns.Add(new TempColAve(false));
        dgvTemp.ItemsSource = s.Temperature.RawList;
      }
      SetupCharts(s);
    }

    /// <summary>
    /// Positions and temperatures in hours after their first reading.
    /// </summary>
    private void SetupCharts(FreeMovementSample s)
    {
      PBCurveDiag cd = new PBCurveDiag { IsXTime = true, Name = Xlator.XI("6fe9ad1f-6512-40c8-acae-31c530e67d08", "Position"),
        XDef = VariableHandler.TimeRelRound15min, YDef = VariableHandler.PosUm };
      // Positions are drawn only with at least two readings. Times run from the first reading's
      // RealTime, and curve i is named P(i+1), as in P1, P2.
      if (s.RawMappedList.Count > 1)
      {
        DateTime offset = s.RawMappedList[0].RealTime;
        cd.RealtimeOffset = offset;
        for (int i = 0; i < s.RawMappedList[0].RawValues.Count(); i++)
          cd.ListCurves.Add(new PBCurve(string.Format("P{0}", i + 1), s.GetRawMappedAsFunc(i, offset)));
      }
      ucchrtPos.Data = cd;
      PBCurveDiag td = new PBCurveDiag { IsXTime = true, Name = Xlator.XI("253ecb9f-c73e-4d70-8c35-e0f247c338f9", "Temperatur"),
        XDef = VariableHandler.TimeRelRound15min, YDef = VariableHandler.T };
      // Temperature is drawn from UsedList rather than from RawList as in the grid. SetTimeOffset
      // gets the first used reading's time before GetUsedAsFuncOfDouble is called.
      if (s.Temperature.UsedList.Count > 1)
      {
        DateTime offset = s.Temperature.UsedList[0].RealTime;
        s.Temperature.SetTimeOffset(offset);
        td.RealtimeOffset = offset;
        td.ListCurves.Add(new PBCurve(Xlator.XI("253ecb9f-c73e-4d70-8c35-e0f247c338f9", "Temperatur"), s.Temperature.GetUsedAsFuncOfDouble()));
      }
      ucchrtTemp.Data = td;
    }

    private void cbSamples_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      // The combo can raise SelectionChanged while Mix is still null, and Sample needs FM.
      if (Mix != null)
        SetupSample();
    }

    private void tbxCastingTime_TELVINOValidate(object sender, RoutedEventArgs e)
    {
      // The type argument is inferred from the getter. An accepted time is stored and FM told that
      // its import data changed, while a rejected one marks the event handled.
      if (!ProcessAndValidateInput(ref prevCastingTime, tbxCastingTime, () => FM.CastingTime,
        x => { FM.CastingTime = x; FM.ImportDataChanged(); }, VariableHandler.RealTimePoint)) e.Handled = true;
    }

    private void tbxStartTime_TELVINOValidate(object sender, RoutedEventArgs e)
    {
      if (!ProcessAndValidateInput(ref prevStartTime, tbxStartTime, () => FM.StartTime,
        x => { FM.StartTime = x; FM.ImportDataChanged(); }, VariableHandler.RealTimePoint)) e.Handled = true;
    }

    private void tbxCastingTemp_TELVINOValidate(object sender, RoutedEventArgs e)
    {
      if (!ProcessAndValidateInput<double>(ref prevCastingTemp, tbxCastingTemp, () => FM.CastingTemp,
        x => { FM.CastingTemp = x; FM.ImportDataChanged(); }, VariableHandler.CastingTemp)) e.Handled = true;
    }

    private void tbxMeasuringLength_TELVINOValidate(object sender, RoutedEventArgs e)
    {
      // The lambdas read Sample when they run, and this box is enabled only while a sample is
      // shown.
      if (!ProcessAndValidateInput<double>(ref prevMeasuringLength, tbxMeasuringLength, () => Sample.MeasuringLength,
        x => { Sample.MeasuringLength = x; Sample.ImportDataChanged(); }, VariableHandler.MeasuringLength)) e.Handled = true;
    }

    /// <summary>
    /// Opens the import dialog on the text; each block found replaces the sample's readings.
    /// </summary>
    private void Import(string text)
    {
      DlgImportMeasurementsExt dlg = new DlgImportMeasurementsExt();
      dlg.Owner = Window.GetWindow(this);
      dlg.InputText = text;
      dlg.ImportSpec = new List<ImportDescr>();
      // Spec order sets ImportResult order: index 0 holds positions and index 1 temperatures.
      dlg.ImportSpec.Add(new ImportDescr(Xlator.XI("a7bf3b0a-f255-4548-9d80-2926c20fbb55", "Position"), ImportDescr.IDType.Many, 1));
      dlg.ImportSpec.Add(new ImportDescr(Xlator.XI("253ecb9f-c73e-4d70-8c35-e0f247c338f9", "Temperatur"), ImportDescr.IDType.Many, 1));
      if (dlg.ShowDialog() != true)
        return;
      FreeMovementSample s = Sample;
      bool changed = false;
      // A null result leaves that part of the sample as it was.
      if (dlg.ImportResult[0] != null)
      {
        s.SetNewRawList(dlg.ImportResult[0]);
        changed = true;
      }
      if (dlg.ImportResult[1] != null)
      {
        s.Temperature.SetNewRawList(dlg.ImportResult[1]);
        changed = true;
      }
      // With neither block imported, nothing is refreshed or reported.
      if (!changed)
        return;
      // Grids and charts are rebuilt before the sample reports its change.
      SetupSample();
      s.ImportDataChanged();
    }

    private void buImpClp_Click(object sender, RoutedEventArgs e)
    {
      // A clipboard without text gives a message and no import dialog.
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
        // Any read failure is reported, and the import is skipped.
        text = System.IO.File.ReadAllText(dlg.FileName);
      }
      catch (Exception)
      {
        MessageBox.Show(Xlator.XI("4af21f15-c4d6-4644-a423-7dea607c1f51", "Kan inte läsa fil"), Xlator.XI("ab8312e3-599b-44f4-bbcb-2c0997cd93e9", "Fel"));
        return;
      }
      Import(text);
    }

    private void buPosTempAdj_Click(object sender, RoutedEventArgs e)
    {
      FreeMovementSample s = Sample;
      DlgFactor dlg = new DlgFactor();
      // The dialog edits a copy of the factors, and the names P1, P2 match the position curves.
      // Factors are written back one by one only on OK, using the sample's own count.
      dlg.FactorList = new List<double>(s.TempFactorList);
      dlg.SetNameList = new List<string>();
      for (int i = 0; i < s.TempFactorList.Count; i++)
        dlg.SetNameList.Add(string.Format("P{0}", i + 1));
      dlg.Title = Xlator.XI("aa40f20b-a1d0-4d40-b3b0-e7a2753ac607", "Temperaturkorrigering");
      dlg.FactorName = Xlator.XI("8850b3b5-e769-4cdd-8fe2-fcbd9fc9f970", "Temperaturfaktor");
      if (dlg.ShowDialog() != true)
        return;
      for (int i = 0; i < s.TempFactorList.Count; i++)
        s.TempFactorList[i] = dlg.FactorList[i];
      s.ImportDataChanged();
    }
  }
}

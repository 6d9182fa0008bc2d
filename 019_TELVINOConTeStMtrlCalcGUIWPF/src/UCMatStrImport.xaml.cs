/*
 * A WPF user control for reviewing and importing the temperature and strength measurements of each
 * water bath in a mix. For the bath picked in the combo box it shows the raw rows in two grids and
 * plots the used points in two charts. The user can toggle single time points and values, set up
 * to two extra temperature time points and a mixing time for strength, and load new raw lists from
 * the clipboard or a text file. Every handler edits the current bath through MixMatFcc and
 * CurWBIndex, calls UpdateUsedList, rebinds the affected grid, redraws the chart and ends with
 * MixMatFcc.ImportDataChanged. MixMatFcc must be set and NewMixStructure called before anything is
 * shown.
 */
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscGUIWPF;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.MtrlCalcBO;
using TELVINO.ConTeSt.PlotBaseBO;
using TELVINO.ConTeSt.PlotBaseGUIWPF;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace TELVINO.ConTeSt.MtrlCalcGUIWPF
{
  public partial class UCMatStrImport : MyUC 
  {
    /// <summary>
    /// The mix whose ListWaterBath this control edits; every handler indexes it with CurWBIndex,
    /// and SetupAll does nothing while it is null. Assigning it does not refresh the view;
    /// NewMixStructure has to be called afterwards.
    /// </summary>
    public MatFcc MixMatFcc {get;set;}

    /// <summary>
    /// Builds the XAML tree, hands both chart controls this control as parent, and then fills every
    /// caption, header and button text through Xlator.XI.
    /// </summary>
    public UCMatStrImport()
    {
      InitializeComponent();

      ucchrtTemp.MNSetParent(this);
      ucchrtFcc.MNSetParent(this);

      //Texter
      txWaterBaths.Text = Xlator.XI("03ff9ed4-47ea-44ed-9874-467de3e2fce6","Vattenbad");
      gbhdTempValues.Text = Xlator.XI("ea414fd7-50c3-4f87-a3f5-b91491d43275","Temperaturvärden");
      gbhdOffsets.Text = Xlator.XI("b0731e50-7601-4874-8c24-b954c7f2b448","Extra tidpunkter (blandning etc.)");
      // Both time check boxes get a shared caption here, but SetupWBTempOffset1 and
      // SetupWBTempOffset2 replace it with a date-time or an hours caption depending on
      // HasRealTime.
      chbTime1.Content = chbTime2.Content = Xlator.XI("97a1a8e3-40db-4908-b6ac-417f3c34d531","Tid (åååå-mm-dd tt.mm.ss)");
      txT1.Text = txT2.Text = Xlator.XI("2da5167b-550a-4912-b0e8-e75a705130a2","T (°C)");
      miDgvTempEnable.Header = Xlator.XI("97421517-baff-444c-a904-6101eec213c5","På");
      miDgvTempDisable.Header = Xlator.XI("745048c1-16dd-4f5a-8b04-885bace43ec7","Av");
      gbhdFccValues.Text = Xlator.XI("ee7427d0-f21f-4c3f-a283-d8d6a9c231ce","Hållfasthetsvärden");
      txFccMixTime.Text = Xlator.XI("b3bc124a-ef6d-4115-bbc7-a9ef75e9a154","Tidpunkt för blandning (h)");
      buImpFile.Content = Xlator.XI("4915fa72-5e93-44ed-9ac6-228a8fd43311","Importera från fil...");
      buImpClp.Content = Xlator.XI("98b53a45-0fd8-419b-a755-eddabf6ca78f","Importera från urklipp...");
      miDgvFccEnable.Header = Xlator.XI("5b7d0cd1-b4cd-44ff-8dc1-cd6dd4e977e2","På");
      miDgvFccDisable.Header = Xlator.XI("4e014ead-bb38-4405-aaa4-057f7d4f254c","Av");
    }

    private bool firstExecuted = false;
    private void OnLoaded(object sender, RoutedEventArgs e)
    {
    }
    /// <summary>
    /// Index into MixMatFcc.ListWaterBath of the bath being shown. SetupAll resets it to 0, and
    /// cbWaterBaths_SelectionChanged keeps it in step with the combo box.
    /// </summary>
    private int CurWBIndex = 0;

    /// <summary>
    /// Public entry point for rebuilding the whole view after MixMatFcc or its list of water baths
    /// has been replaced.
    /// </summary>
    public void NewMixStructure()
    {
      SetupAll();
    }

    /// <summary>
    /// Lists the bath names in the combo box, selects the first bath and builds its view.
    /// </summary>
    private void SetupAll()
    {
      if (MixMatFcc == null)
        return;

      //Vattenbadet
      cbWaterBaths.Items.Clear();
      foreach (WaterBath wb in MixMatFcc.ListWaterBath)
      {
        cbWaterBaths.Items.Add(wb.Name);
      }
      // CurWBIndex is set before SelectedIndex so that the SelectionChanged handler sees no change
      // and returns early; SetupWB then runs only once, on the next line.
      CurWBIndex = 0;
      cbWaterBaths.SelectedIndex = CurWBIndex;
      SetupWB();
    }

    /// <summary>
    /// Rebuilds the temperature grid, its extra time points and chart, then the strength grid,
    /// chart and mixing time, all for the bath at CurWBIndex.
    /// </summary>
    private void SetupWB()
    {
      if (MixMatFcc == null)
        return;
      SetupWBTemp();
      SetupWBTempOffsets();
      SetupWBTempChart();
      SetupWBFcc();
      SetupWBFccChart();
      SetupWBFccOffset();
    }

    /// <summary>
    /// Rebuilds the temperature grid from scratch: one time column, one column per raw value, an
    /// adjusted-time column and an average column. For example, rows with 3 raw values give 6
    /// columns. With an empty RawList the grid is left with no columns and no source.
    /// </summary>
    private void SetupWBTemp()
    {
      // The binding is dropped before the columns are removed, so the grid is never bound while
      // its column set is changing.
      dgvTemp.ItemsSource = null;
      dgvTemp.Columns.Clear();

      //Temperatur
      WaterBathTemp wbt = MixMatFcc.ListWaterBath[CurWBIndex].Temp;

      if (wbt.RawList.Count <= 0)
        return;

      // The number of value columns is taken from the first row only, so every row is expected to
      // hold at least that many raw values; TempColValue(i) shows value i.
      int nNoOfValues = MixMatFcc.ListWaterBath[CurWBIndex].Temp.RawList[0].RawValues.Count();

      // Rows come only from imports, so the user may neither add nor delete rows in the grid.
      dgvTemp.CanUserAddRows = false;
      dgvTemp.CanUserDeleteRows = false;

      //Tidpunkt
      dgvTemp.Columns.Add(new TempColTimePoint());

      //Mätvärden
      for (int i = 0; i < nNoOfValues; i++)
        dgvTemp.Columns.Add(new TempColValue(i));

      //Mätvärde, genomsnitt
      dgvTemp.Columns.Add(new TempColAjdTime());
      dgvTemp.Columns.Add(new TempColAve(false));

      dgvTemp.ItemsSource = wbt.RawList;
    }

    /// <summary>
    /// The extra time point group is enabled only when temperature rows exist; with an empty list
    /// it returns before refreshing the boxes. Offset 2 is set up after offset 1 because its check
    /// box reads chbTime1.IsChecked.
    /// </summary>
    private void SetupWBTempOffsets()
    {
      if (MixMatFcc.ListWaterBath[CurWBIndex].Temp.RawList.Count <= 0)
      {
        gbOffsets.IsEnabled = false; 
        return;
      }

      gbOffsets.IsEnabled = true;

      SetupWBTempOffset1();
      SetupWBTempOffset2();
    }

    /// <summary>
    /// Sets up the first extra time point. The chained assignment copies Offset1.UsedTime to the
    /// check box and to both text boxes' IsEnabled. The Checked and Unchecked handlers fired by
    /// this return early because the model already matches. Texts are filled only when enabled, and
    /// the same strings go into prevTime1 and prevT1 so validation starts from what is shown.
    /// </summary>
    private void SetupWBTempOffset1()
    {
      WaterBathTemp wbt = MixMatFcc.ListWaterBath[CurWBIndex].Temp;

      chbTime1.Content = wbt.HasRealTime ? Xlator.XI("2dd8cbe8-7b39-4f94-b3d3-755d92c5d60c","Tid (åååå.mm.dd. tt.mm.ss)") : Xlator.XI("223c03de-1e96-4d00-bf9b-9de21fdcd86f", "Tid (h)");
      chbTime1.IsEnabled = wbt.RawList.Count >= 0;

      //Val
      chbTime1.IsChecked = tbxTime1.IsEnabled = tbxT1.IsEnabled = wbt.Offset1.UsedTime;

      tbxTime1.Text = prevTime1 = tbxTime1.IsEnabled ? wbt.Offset1.TimeString : "";
      tbxT1.Text = prevT1 = tbxT1.IsEnabled ? VariableHandler.T.Format(wbt.Offset1.ResultValue) : "";
    }

    /// <summary>
    /// The second extra time point can be switched on only while the first one is checked, so
    /// offset 2 never exists without offset 1 in the UI.
    /// </summary>
    private void SetupWBTempOffset2()
    {
      WaterBathTemp wbt = MixMatFcc.ListWaterBath[CurWBIndex].Temp;

      chbTime2.Content = wbt.HasRealTime ? Xlator.XI("e8520347-b0eb-4c5e-94fe-ea603af3a256","Tid (åååå.mm.dd. tt.mm.ss)") : Xlator.XI("108223c7-2534-4994-9562-439092cc1e0f", "Tid (h)");
      // Reads the IsChecked value that SetupWBTempOffset1 has just set, which is why the call
      // order in SetupWBTempOffsets matters.
      chbTime2.IsEnabled = chbTime1.IsChecked == true;

      //Val
      chbTime2.IsChecked = tbxTime2.IsEnabled = tbxT2.IsEnabled = wbt.Offset2.UsedTime;

      tbxTime2.Text = prevTime2 = tbxTime2.IsEnabled ? wbt.Offset2.TimeString : "";
      tbxT2.Text = prevT2 = tbxT2.IsEnabled ? VariableHandler.T.Format(wbt.Offset2.ResultValue) : "";
    }
    /// <summary>
    /// The mixing time can be edited only for relative-time strength data; with real time the box
    /// is disabled and empty. prevFccMixTime gets the same text as the box, so the validator
    /// compares against what is shown.
    /// </summary>
    private void SetupWBFccOffset()
    {
      WaterBathFcc wbf = MixMatFcc.ListWaterBath[CurWBIndex].Fcc;

      //Extra tidpunkt
      tbxFccMixTime.IsEnabled = !wbf.HasRealTime;

      string s = wbf.HasRealTime ? "" : wbf.Offset.ToString();
      prevFccMixTime = s;
      tbxFccMixTime.Text = s;
    }

    /// <summary>
    /// Rebuilds the strength grid the same way SetupWBTemp builds the temperature grid, with its
    /// column count taken from the first strength row.
    /// </summary>
    private void SetupWBFcc()
    {
      dgvFcc.ItemsSource = null;
      dgvFcc.Columns.Clear();

      //Hållfasthet
      WaterBathFcc wbf = MixMatFcc.ListWaterBath[CurWBIndex].Fcc;
      if (wbf.RawList.Count <= 0)
        return;

      int nNoOfValues = MixMatFcc.ListWaterBath[CurWBIndex].Fcc.RawList[0].RawValues.Count();

      dgvFcc.CanUserAddRows = false;
      dgvFcc.CanUserDeleteRows = false;

      //Tidpunkt
      dgvFcc.Columns.Add(new FccColTimePoint());

      //Mätvärden
      for (int i = 0; i < nNoOfValues; i++)
        dgvFcc.Columns.Add(new FccColValue(i));

      //Mätvärde, genomsnitt
      dgvFcc.Columns.Add(new FccColAjdTime());
      dgvFcc.Columns.Add(new FccColAve());

      dgvFcc.ItemsSource = wbf.RawList;
    }

    /// <summary>
    /// Builds a fresh temperature diagram with VariableHandler.TimeRelRound15min on the X axis and
    /// VariableHandler.T on the Y axis. It is assigned even without data so that a stale curve is
    /// cleared.
    /// </summary>
    private void SetupWBTempChart()
    {
      ucchrtTemp.Data = null;

      PBCurveDiag curveDiag = new PBCurveDiag();
      curveDiag.IsXTime = false;
      curveDiag.Name = Xlator.XI("cc492e3a-dc8d-4ede-969b-253a9c8408e4","Temperatur");
      curveDiag.XDef = VariableHandler.TimeRelRound15min;
      curveDiag.YDef = VariableHandler.T;

      // The temperature curve is a solid line without markers, so it is added only when Count is
      // above 1. For example, a count of 1 leaves an empty diagram.
      if (MixMatFcc.ListWaterBath[CurWBIndex].Temp.Count <= 1)
      {
        ucchrtTemp.Data = curveDiag;
        return;
      }

      curveDiag.ListCurves.Add(new PBCurve(MixMatFcc.ListWaterBath[CurWBIndex].Name, MixMatFcc.ListWaterBath[CurWBIndex].Temp.GetUsedAsFunc()) { StyleDescr = new PBLineStyleDescr(PlotBaseGUIWPF.Extensions.GetColorAsByteArray(Brushes.Red), 1, PBLineStyleDescr.StyleSolid, PBLineStyleDescr.MarkerType.None) });

      ucchrtTemp.Data = curveDiag;
    }

    /// <summary>
    /// The strength diagram uses the same X axis with VariableHandler.Fcc on Y.
    /// </summary>
    private void SetupWBFccChart()
    {
      ucchrtFcc.Data = null;

      PBCurveDiag curveDiag = new PBCurveDiag();
      curveDiag.IsXTime = false;
      curveDiag.Name = Xlator.XI("002a0943-46a5-42ca-b1bb-6f5dfb2ff9f4","Hållfasthet");
      curveDiag.XDef = VariableHandler.TimeRelRound15min;
      curveDiag.YDef = VariableHandler.Fcc;

      // Strength is plotted as diamond markers with no line, so a single point is enough and only
      // a count of 0 leaves the diagram empty.
      if (MixMatFcc.ListWaterBath[CurWBIndex].Fcc.Count < 1)
      {
        ucchrtFcc.Data = curveDiag;
        return;
      }

      curveDiag.ListCurves.Add(new PBCurve(MixMatFcc.ListWaterBath[CurWBIndex].Name, MixMatFcc.ListWaterBath[CurWBIndex].Fcc.GetUsedAsFunc(true)) { StyleDescr = new PBLineStyleDescr(PlotBaseGUIWPF.Extensions.GetColorAsByteArray(Brushes.Red), 1, PBLineStyleDescr.StyleNone, PBLineStyleDescr.MarkerType.Diamond)});

      ucchrtFcc.Data = curveDiag;
    }

    /// <summary>
    /// Double-click toggles the clicked temperature cell. On the time column, Temp.ToggleUsedTime
    /// decides the path. A true result leads to RecalcOffsetChange with the Fcc object and a
    /// refresh of both grids and charts. A false result refreshes only the temperature side. On a
    /// value column, one value flag is flipped and the row recomputed. Clicks on other columns
    /// change nothing.
    /// </summary>
    private void dgvTemp_MouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
      //Current cell
      object cell = dgvTemp.CurrentCell;

      //Time
      if (dgvTemp.CurrentCell.Column is TempColTimePoint)
      {
        if (dgvTemp.CurrentCell.Item != null)
        {
          // The grid's item index is passed on as the RawList index, since the grid is bound
          // directly to RawList.
          int ind = dgvTemp.Items.IndexOf(dgvTemp.CurrentCell.Item);
          if (MixMatFcc.ListWaterBath[CurWBIndex].Temp.ToggleUsedTime(ind))
          {
            //Hela setup'en behöver göras om
            MixMatFcc.ListWaterBath[CurWBIndex].Temp.RecalcOffsetChange(MixMatFcc.ListWaterBath[CurWBIndex].Fcc);

            // Setting ItemsSource to null and back makes the grid re-read the rows of the same,
            // modified list; assigning the unchanged list alone would not count as a property
            // change.
            dgvTemp.ItemsSource = null;
            dgvTemp.ItemsSource = MixMatFcc.ListWaterBath[CurWBIndex].Temp.RawList;

            dgvFcc.ItemsSource = null;
            dgvFcc.ItemsSource = MixMatFcc.ListWaterBath[CurWBIndex].Fcc.RawList;

            // The used lists are rebuilt after the offset recalculation and rebinding, so the
            // charts drawn next see the recalculated rows.
            MixMatFcc.ListWaterBath[CurWBIndex].Temp.UpdateUsedList();
            MixMatFcc.ListWaterBath[CurWBIndex].Fcc.UpdateUsedList();

            SetupWBTempChart();
            SetupWBFccChart();
          }
          else
          {
            dgvTemp.ItemsSource = null;
            dgvTemp.ItemsSource = MixMatFcc.ListWaterBath[CurWBIndex].Temp.RawList;
            MixMatFcc.ListWaterBath[CurWBIndex].Temp.UpdateUsedList();
            SetupWBTempChart();
          }

          // Every data-changing path ends with ImportDataChanged before it returns.
          MixMatFcc.ImportDataChanged();
          return;
        }
      }
      //Values
      if (dgvTemp.CurrentCell.Column is TempColValue)
      {
        if (dgvTemp.CurrentCell.Item != null)
        {
          DoubleValueRow rw = dgvTemp.CurrentCell.Item as DoubleValueRow;
          int ind = (dgvTemp.CurrentCell.Column as TempColValue).ValueIndex;
          // For example, double-clicking value column 2 flips UsedValues[2]. RecalcValues then
          // recomputes the row from its new set of flags.
          rw.UsedValues[ind] = !rw.UsedValues[ind];
          rw.RecalcValues();

          dgvTemp.ItemsSource = null;
          dgvTemp.ItemsSource = MixMatFcc.ListWaterBath[CurWBIndex].Temp.RawList;

          MixMatFcc.ListWaterBath[CurWBIndex].Temp.UpdateUsedList();
          SetupWBTempChart();
          MixMatFcc.ImportDataChanged();
          return;
        }
      }
    }

    /// <summary>
    /// Same as the temperature handler. A time click flips the row's UsedTime directly with no
    /// offset recalculation, and only the strength grid and chart are refreshed.
    /// </summary>
    private void dgvFcc_MouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
      //Current cell
      object cell = dgvFcc.CurrentCell;

      //Time
      if (dgvFcc.CurrentCell.Column is FccColTimePoint)
      {
        if (dgvFcc.CurrentCell.Item != null)
        {
          DoubleValueRow rw = dgvFcc.CurrentCell.Item as DoubleValueRow;
          rw.UsedTime = !rw.UsedTime;

          dgvFcc.ItemsSource = null;
          dgvFcc.ItemsSource = MixMatFcc.ListWaterBath[CurWBIndex].Fcc.RawList;

          MixMatFcc.ListWaterBath[CurWBIndex].Fcc.UpdateUsedList();
          SetupWBFccChart();
          MixMatFcc.ImportDataChanged();
          return;
        }
      }
      //Values
      if (dgvFcc.CurrentCell.Column is FccColValue)
      {
        if (dgvFcc.CurrentCell.Item != null)
        {
          DoubleValueRow rw = dgvFcc.CurrentCell.Item as DoubleValueRow;
          int ind = (dgvFcc.CurrentCell.Column as FccColValue).ValueIndex;
          rw.UsedValues[ind] = !rw.UsedValues[ind];
          rw.RecalcValues();

          dgvFcc.ItemsSource = null;
          dgvFcc.ItemsSource = MixMatFcc.ListWaterBath[CurWBIndex].Fcc.RawList;

          MixMatFcc.ListWaterBath[CurWBIndex].Fcc.UpdateUsedList();
          SetupWBFccChart();
          MixMatFcc.ImportDataChanged();
          return;
        }
      }
    }

    /// <summary>
    /// Sets every selected temperature cell to the given state from the context menu. Only cells
    /// whose flag differs are changed, so "on" leaves cells that are already used alone. With no
    /// selection it returns without touching anything. Otherwise it always rebinds, redraws and
    /// reports a change, even if no flag moved.
    /// </summary>
    private void EnableTempSel(bool enable)
    {
      if (dgvTemp.SelectedCells.Count == 0)
        return;

      // Becomes true if any ToggleUsedTime call in the loop returned true. The costly
      // recalculation across both grids then runs once after the loop, not once per cell.
      bool opOccurred = false;

      //Alla utvalda celler
      foreach (DataGridCellInfo dgci in dgvTemp.SelectedCells)
      {
        if (dgci.Item != null)
        {
          DoubleValueRow rw = dgci.Item as DoubleValueRow;

          //Time
          if (dgci.Column is TempColTimePoint)
          {
            // The row index is looked up per cell, so a row with several selected cells is handled
            // once for each cell.
            int ind = dgvTemp.Items.IndexOf(rw);
            if (rw.UsedTime != enable)
            {
              // The OR keeps the flag true once any toggle has reported it, even if later toggles
              // return false.
              opOccurred |= MixMatFcc.ListWaterBath[CurWBIndex].Temp.ToggleUsedTime(ind);
            }
          }
          //Values
          else if (dgci.Column is TempColValue)
          {
            int ind = (dgci.Column as TempColValue).ValueIndex;
            if (rw.UsedValues[ind] != enable)
            {
              rw.UsedValues[ind] = enable;
              rw.RecalcValues();
            }
          }
        }
      }

      if (opOccurred)
      {
        //Hela setup'en behöver göras om
        MixMatFcc.ListWaterBath[CurWBIndex].Temp.RecalcOffsetChange(MixMatFcc.ListWaterBath[CurWBIndex].Fcc);

        dgvTemp.ItemsSource = null;
        dgvTemp.ItemsSource = MixMatFcc.ListWaterBath[CurWBIndex].Temp.RawList;

        dgvFcc.ItemsSource = null;
        dgvFcc.ItemsSource = MixMatFcc.ListWaterBath[CurWBIndex].Fcc.RawList;

        MixMatFcc.ListWaterBath[CurWBIndex].Temp.UpdateUsedList();
        MixMatFcc.ListWaterBath[CurWBIndex].Fcc.UpdateUsedList();

        SetupWBTempChart();
        SetupWBFccChart();
      }
      else
      {
        dgvTemp.ItemsSource = null;
        dgvTemp.ItemsSource = MixMatFcc.ListWaterBath[CurWBIndex].Temp.RawList;
        MixMatFcc.ListWaterBath[CurWBIndex].Temp.UpdateUsedList();
        SetupWBTempChart();
      }

      MixMatFcc.ImportDataChanged();
    }

    /// <summary>
    /// The strength version of EnableTempSel. Time flags are set directly on the rows with no
    /// offset recalculation, and only the strength grid and chart are refreshed.
    /// </summary>
    private void EnableFccSel(bool enable)
    {
      if (dgvFcc.SelectedCells.Count == 0)
        return;

      //Alla utvalda celler
      foreach (DataGridCellInfo dgci in dgvFcc.SelectedCells)
      {
        if (dgci.Item != null)
        {
          DoubleValueRow rw = dgci.Item as DoubleValueRow;

          //Time
          if (dgci.Column is FccColTimePoint)
          {
            if (rw.UsedTime != enable)
            {
              rw.UsedTime = !rw.UsedTime;
            }
          }
          //Values
          else if (dgci.Column is FccColValue)
          {
            int ind = (dgci.Column as FccColValue).ValueIndex;

            if (rw.UsedValues[ind] != enable)
            {
              rw.UsedValues[ind] = enable;
              rw.RecalcValues();
            }
          }
        }
      }

      dgvFcc.ItemsSource = null;
      dgvFcc.ItemsSource = MixMatFcc.ListWaterBath[CurWBIndex].Fcc.RawList;
      MixMatFcc.ListWaterBath[CurWBIndex].Fcc.UpdateUsedList();
      SetupWBFccChart();
      MixMatFcc.ImportDataChanged();
    }

    private void cbWaterBaths_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      // Ignores index -1, which the combo box gets when its items are cleared, and reselection of
      // the bath already shown.
      if (cbWaterBaths.SelectedIndex < 0 || CurWBIndex == cbWaterBaths.SelectedIndex)
        return;
      CurWBIndex = cbWaterBaths.SelectedIndex;
      SetupWB();
    }

    private void miDgvTempEnable_Click(object sender, RoutedEventArgs e)
    {
      EnableTempSel(true);
    }

    private void miDgvTempDisable_Click(object sender, RoutedEventArgs e)
    {
      EnableTempSel(false);
    }

    private void miDgvFccEnable_Click(object sender, RoutedEventArgs e)
    {
      EnableFccSel(true);
    }

    private void miDgvFccDisable_Click(object sender, RoutedEventArgs e)
    {
      EnableFccSel(false);
    }

    //Prev values
    private string prevTime1, prevT1, prevTime2, prevT2, prevFccMixTime;

    /// <summary>
    /// Switches on the first extra time point. The UsedTime guard makes this a no-op when
    /// SetupWBTempOffset1 set IsChecked to match the model, so only a real change reaches
    /// ResetOffset1. Because this time point also affects strength, the recalculation gets the Fcc
    /// object and the full SetupWB follows, which also re-enables the offset 2 check box.
    /// </summary>
    private void chbTime1_Checked(object sender, RoutedEventArgs e)
    {
      if (MixMatFcc.ListWaterBath[CurWBIndex].Temp.Offset1.UsedTime)
        return;

      //Aktiverat extra tid1
      MixMatFcc.ListWaterBath[CurWBIndex].Temp.ResetOffset1(true);

      //Hela setup'en behöver göras om
      MixMatFcc.ListWaterBath[CurWBIndex].Temp.RecalcOffsetChange(MixMatFcc.ListWaterBath[CurWBIndex].Fcc);

      MixMatFcc.ListWaterBath[CurWBIndex].Temp.UpdateUsedList();

      SetupWB();

      MixMatFcc.ImportDataChanged();
    }

    /// <summary>
    /// Reverses chbTime1_Checked, with the same guard and the same full recalculation and rebuild.
    /// </summary>
    private void chbTime1_Unchecked(object sender, RoutedEventArgs e)
    {
      if (!MixMatFcc.ListWaterBath[CurWBIndex].Temp.Offset1.UsedTime)
        return;

      //Avaktiverat extra tid1
      MixMatFcc.ListWaterBath[CurWBIndex].Temp.ResetOffset1(false);

      //Hela setup'en behöver göras om
      MixMatFcc.ListWaterBath[CurWBIndex].Temp.RecalcOffsetChange(MixMatFcc.ListWaterBath[CurWBIndex].Fcc);

      MixMatFcc.ListWaterBath[CurWBIndex].Temp.UpdateUsedList();

      SetupWB();

      MixMatFcc.ImportDataChanged();
    }

    /// <summary>
    /// Validates the first extra time point, as a DateTime when the data has real times and as
    /// hours otherwise. The getter lambda gives the current model value, and the setter lambda
    /// stores an accepted value and reruns the full recalculation. The check lambda returns a
    /// message when the time is not strictly before the first raw row or, if offset 2 is used, not
    /// strictly before offset 2. Otherwise it returns null. When ProcessAndValidateInput returns
    /// false, the routed event is marked handled.
    /// </summary>
    private void tbxTime1_TELVINOValidate(object sender, RoutedEventArgs e)
    {
      if (MixMatFcc.ListWaterBath[CurWBIndex].Temp.HasRealTime)
      {
        if (!this.ProcessAndValidateInput<DateTime>(ref prevTime1, tbxTime1,
          () => { return MixMatFcc.ListWaterBath[CurWBIndex].Temp.Offset1.RealTime; },
          x => 
          {
            //Newvalue
            MixMatFcc.ListWaterBath[CurWBIndex].Temp.Offset1.SetTime(x);

            //Hela setup'en behöver göras om
            MixMatFcc.ListWaterBath[CurWBIndex].Temp.RecalcOffsetChange(MixMatFcc.ListWaterBath[CurWBIndex].Fcc);

            MixMatFcc.ListWaterBath[CurWBIndex].Temp.UpdateUsedList();

            SetupWB();

            MixMatFcc.ImportDataChanged();      
          }, 
          VariableHandler.RealTimePoint, null,
          dt =>
          {
            // RawList[0] is read without a count check; the box can only be edited while gbOffsets
            // is enabled, which SetupWBTempOffsets allows only when rows exist.
            if (dt >= MixMatFcc.ListWaterBath[CurWBIndex].Temp.RawList[0].RealTime)
              return Xlator.XI("d5c5e652-b04a-4c03-9874-f215bd9e6bbb","Tidpunkten ligger inte före första tidpunkten i listan.");
            if (MixMatFcc.ListWaterBath[CurWBIndex].Temp.Offset2.UsedTime && dt >= MixMatFcc.ListWaterBath[CurWBIndex].Temp.Offset2.RealTime)
              return Xlator.XI("d4198489-9dee-461d-8dc4-74ec57509c16","Tidpunkten ligger inte före andra extra tidpunkten.");
            return null;
          }))
        {
          e.Handled = true;
        }

        return;
      }
      else
      {
        if (!this.ProcessAndValidateInput<double>(ref prevTime1, tbxTime1,
          () => { return MixMatFcc.ListWaterBath[CurWBIndex].Temp.Offset1.RelativeTime; },
          x =>
          {
            //Newvalue
            MixMatFcc.ListWaterBath[CurWBIndex].Temp.Offset1.SetTime(x);

            //Hela setup'en behöver göras om
            MixMatFcc.ListWaterBath[CurWBIndex].Temp.RecalcOffsetChange(MixMatFcc.ListWaterBath[CurWBIndex].Fcc);

            MixMatFcc.ListWaterBath[CurWBIndex].Temp.UpdateUsedList();

            SetupWB();

            MixMatFcc.ImportDataChanged();
          },
          VariableHandler.TimeRelRound15min, null,
          dt =>
          {
            // For example, with the first row at 2.0 h and offset 2 at 1.5 h, an entry of 1.0
            // passes, while 1.5 or 2.0 returns a message.
            if (dt >= MixMatFcc.ListWaterBath[CurWBIndex].Temp.RawList[0].RelativeTime)
              return Xlator.XI("eb8a17e2-18f5-4b7c-a2b3-c60386598068","Tidpunkten ligger inte före första tidpunkten i listan.");
            if (MixMatFcc.ListWaterBath[CurWBIndex].Temp.Offset2.UsedTime && dt >= MixMatFcc.ListWaterBath[CurWBIndex].Temp.Offset2.RelativeTime)
              return Xlator.XI("dc02318e-3be9-485e-b4a0-0477b8599e18","Tidpunkten ligger inte före andra extra tidpunkten.");
            return null;
          }))
        {
          e.Handled = true;
        }
        return;
      }
    }

    /// <summary>
    /// Stores the entered value as the first raw value of offset 1 and recomputes that row. Only
    /// the temperature chart is redrawn, because no time point moves. No check lambda is passed.
    /// </summary>
    private void tbxT1_TELVINOValidate(object sender, RoutedEventArgs e)
    {
      if (!this.ProcessAndValidateInput<double>(ref prevT1, tbxT1,
        () => { return MixMatFcc.ListWaterBath[CurWBIndex].Temp.Offset1.ResultValue; },
        x =>
        {
          MixMatFcc.ListWaterBath[CurWBIndex].Temp.Offset1.RawValues[0] = x;
          MixMatFcc.ListWaterBath[CurWBIndex].Temp.Offset1.RecalcValues();
          MixMatFcc.ListWaterBath[CurWBIndex].Temp.UpdateUsedList();
          SetupWBTempChart();
          MixMatFcc.ImportDataChanged();
        },
        VariableHandler.T, null, null))
      {
        e.Handled = true;
      }
    }

    /// <summary>
    /// Switches on the second extra time point. RecalcOffsetChange gets null instead of the Fcc
    /// object, so strength is not recalculated. Only the offset 2 controls and the temperature
    /// chart are rebuilt instead of the full SetupWB.
    /// </summary>
    private void chbTime2_Checked(object sender, RoutedEventArgs e)
    {
      if (MixMatFcc.ListWaterBath[CurWBIndex].Temp.Offset2.UsedTime)
        return;

      //Aktiverat extra tid2
      MixMatFcc.ListWaterBath[CurWBIndex].Temp.ResetOffset2(true);

      //Inget behöver göras om
      MixMatFcc.ListWaterBath[CurWBIndex].Temp.RecalcOffsetChange(null);

      MixMatFcc.ListWaterBath[CurWBIndex].Temp.UpdateUsedList();

      SetupWBTempOffset2();
      SetupWBTempChart();
      MixMatFcc.ImportDataChanged();
    }

    private void chbTime2_Unchecked(object sender, RoutedEventArgs e)
    {
      if (!MixMatFcc.ListWaterBath[CurWBIndex].Temp.Offset2.UsedTime)
        return;

      //Avaktiverat extra tid2
      MixMatFcc.ListWaterBath[CurWBIndex].Temp.ResetOffset2(false);

      //Inget behöver göras om
      MixMatFcc.ListWaterBath[CurWBIndex].Temp.RecalcOffsetChange(null);

      MixMatFcc.ListWaterBath[CurWBIndex].Temp.UpdateUsedList();

      SetupWBTempOffset2();
      SetupWBTempChart();
      MixMatFcc.ImportDataChanged();
    }

    /// <summary>
    /// Validates the second extra time point. It must lie strictly before the first raw row and
    /// strictly after offset 1. For example, with offset 1 at 0.5 h and the first row at 2.0 h, 1.0
    /// passes but 0.5 and 2.0 return a message. An accepted value redraws only the temperature
    /// chart.
    /// </summary>
    private void tbxTime2_TELVINOValidate(object sender, RoutedEventArgs e)
    {
      if (MixMatFcc.ListWaterBath[CurWBIndex].Temp.HasRealTime)
      {
        if (!this.ProcessAndValidateInput<DateTime>(ref prevTime2, tbxTime2,
          () => { return MixMatFcc.ListWaterBath[CurWBIndex].Temp.Offset2.RealTime; },
          x =>
          {
            //Newvalue
            MixMatFcc.ListWaterBath[CurWBIndex].Temp.Offset2.SetTime(x);

            //Inget behöver göras om
            MixMatFcc.ListWaterBath[CurWBIndex].Temp.RecalcOffsetChange(null);

            MixMatFcc.ListWaterBath[CurWBIndex].Temp.UpdateUsedList();

            SetupWBTempChart();
            MixMatFcc.ImportDataChanged();
          },
          VariableHandler.RealTimePoint, null,
          dt =>
          {
            if (dt >= MixMatFcc.ListWaterBath[CurWBIndex].Temp.RawList[0].RealTime)
              return Xlator.XI("985da671-58e0-4a1b-ac17-4958c1909f87","Tidpunkten ligger inte före första tidpunkten i listan.");
            if (dt <= MixMatFcc.ListWaterBath[CurWBIndex].Temp.Offset1.RealTime)
              return Xlator.XI("741546b5-8d98-462d-a442-e01eac7ba3d9","Tidpunkten ligger inte efter första extra tidpunkten.");

            return null;
          }))
        {
          e.Handled = true;
        }
        return;
      }
      else
      {
        if (!this.ProcessAndValidateInput<double>(ref prevTime2, tbxTime2,
          () => { return MixMatFcc.ListWaterBath[CurWBIndex].Temp.Offset2.RelativeTime; },
          x =>
          {
            //Newvalue
            MixMatFcc.ListWaterBath[CurWBIndex].Temp.Offset2.SetTime(x);

            //Inget behöver göras om
            MixMatFcc.ListWaterBath[CurWBIndex].Temp.RecalcOffsetChange(null);

            MixMatFcc.ListWaterBath[CurWBIndex].Temp.UpdateUsedList();

            SetupWBTempChart();
            MixMatFcc.ImportDataChanged();
          },
          VariableHandler.TimeRelRound15min, null,
          dt =>
          {
            if (dt >= MixMatFcc.ListWaterBath[CurWBIndex].Temp.RawList[0].RelativeTime)
              return Xlator.XI("d6776b60-dc8d-448f-bd4e-cc2c74451735","Tidpunkten ligger inte före första tidpunkten i listan.");
            if (dt <= MixMatFcc.ListWaterBath[CurWBIndex].Temp.Offset1.RelativeTime)
              return Xlator.XI("687ecafa-83dc-41ac-b77c-53f14bd5138a","Tidpunkten ligger inte efter första extra tidpunkten.");

            return null;
          }))
        {
          e.Handled = true;
        }
      }
    }

    /// <summary>
    /// Same as tbxT1_TELVINOValidate, but writes to offset 2.
    /// </summary>
    private void tbxT2_TELVINOValidate(object sender, RoutedEventArgs e)
    {
      if (!this.ProcessAndValidateInput<double>(ref prevT2, tbxT2,
        () => { return MixMatFcc.ListWaterBath[CurWBIndex].Temp.Offset2.ResultValue; },
        x =>
        {
          MixMatFcc.ListWaterBath[CurWBIndex].Temp.Offset2.RawValues[0] = x;
          MixMatFcc.ListWaterBath[CurWBIndex].Temp.Offset2.RecalcValues();
          MixMatFcc.ListWaterBath[CurWBIndex].Temp.UpdateUsedList();
          SetupWBTempChart();
          MixMatFcc.ImportDataChanged();
        },
        VariableHandler.T, null, null))
      {
        e.Handled = true;
      }
    }

    /// <summary>
    /// Validates the mixing time of the strength data, in hours. When strength rows exist it must
    /// lie strictly before the first row's relative time: with a first row at 24 h, 23.5 passes and
    /// 24 returns a message. An empty list accepts any value. After an accepted edit, SetupWBFcc
    /// rebuilds the grid, since the rows' adjusted times are recalculated from the new offset.
    /// </summary>
    private void tbxFccMixTime_TELVINOValidate(object sender, RoutedEventArgs e)
    {
      if (!this.ProcessAndValidateInput<double>(ref prevFccMixTime, tbxFccMixTime,
        () => { return MixMatFcc.ListWaterBath[CurWBIndex].Fcc.Offset; },
        x =>
        {
          MixMatFcc.ListWaterBath[CurWBIndex].Fcc.Offset = x;
          MixMatFcc.ListWaterBath[CurWBIndex].Fcc.RecalcOffsetChange();
          MixMatFcc.ListWaterBath[CurWBIndex].Fcc.UpdateUsedList();
          SetupWBFcc();
          SetupWBFccChart();
          MixMatFcc.ImportDataChanged();
        },
        VariableHandler.TimeRelRound15min, null,
        dt =>
        {
          if (MixMatFcc.ListWaterBath[CurWBIndex].Fcc.RawList.Count > 0 && dt >= MixMatFcc.ListWaterBath[CurWBIndex].Fcc.RawList[0].RelativeTime)
            return Xlator.XI("280f5d78-0f90-48e1-960f-1ee4df487713","Tidpunkten för blandning ligger inte före första tidpunkten i listan.");
          return null;
        }))
      {
        e.Handled = true;
      }
    }

    /// <summary>
    /// Imports measurements from clipboard text through DlgImportMeasurementsExt, set up with one
    /// spec for temperature and one for strength. Cancelling the dialog changes nothing.
    /// </summary>
    private void buImpClp_Click(object sender, RoutedEventArgs e)
    {
      // Hämta från klippboken.
      if (!Clipboard.ContainsText())
      {
        MessageBox.Show(Xlator.XI("d455d2ad-3da1-4322-83e1-56d783f14ddb","Det finns ingen text i klippboken."), Xlator.XI("f9810e39-390f-41ec-b094-af380ff4b4d2","Fel"));
        return;
      }

      string t = Clipboard.GetText();

      DlgImportMeasurementsExt dlg = new DlgImportMeasurementsExt();
      dlg.Owner = Window.GetWindow(this);
      dlg.InputText = t;
      dlg.ImportSpec = new List<ImportDescr>();
      dlg.ImportSpec.Add(new ImportDescr(Xlator.XI("20c5cbff-efbe-4a77-ba5b-bf756ba47ba6","Temperatur"), ImportDescr.IDType.Many, 1));
      dlg.ImportSpec.Add(new ImportDescr(Xlator.XI("3acdae4a-b7f6-4610-bd40-6ac7573868fe","Hållfasthet"), ImportDescr.IDType.Many, 1));

      if (dlg.ShowDialog() != true)
      {
        return;
      }

      bool dataImported = false;

      // The code reads ImportResult[0] as temperature and ImportResult[1] as strength, in the
      // order the specs were added; null means that part was not imported. A new temperature list
      // gets the Fcc object and a full rebuild. A new strength list gets the Temp object and
      // rebuilds only the strength parts.
      if (dlg.ImportResult[0] != null)
      {
        MixMatFcc.ListWaterBath[CurWBIndex].Temp.SetNewRawList(dlg.ImportResult[0], MixMatFcc.ListWaterBath[CurWBIndex].Fcc);
        SetupWB();
        dataImported = true;
      }

      if (dlg.ImportResult[1] != null)
      {
        MixMatFcc.ListWaterBath[CurWBIndex].Fcc.SetNewRawList(dlg.ImportResult[1], MixMatFcc.ListWaterBath[CurWBIndex].Temp);
        SetupWBFcc();
        SetupWBFccChart();
        SetupWBFccOffset();
        dataImported = true;
      }

      // Listeners are told only when at least one of the two lists was replaced.
      if (dataImported)
        MixMatFcc.ImportDataChanged();
    }

    /// <summary>
    /// Same import flow as buImpClp_Click, but the text comes from a file picked in an
    /// OpenFileDialog. FilterIndex is 1-based, so the text-file filter is preselected.
    /// </summary>
    private void buImpFile_Click(object sender, RoutedEventArgs e)
    {
      // Hämta från fil.
      OpenFileDialog oFile = new OpenFileDialog();
      oFile.CheckFileExists = true;
      oFile.CheckPathExists = true;
      oFile.Filter = Xlator.XI("92be1307-ceb8-4397-a87c-ca9da35c7969","Textfiler (*.txt)|*.txt|Alla filer (*.*)|*.*");
      oFile.FilterIndex = 1;

      if (oFile.ShowDialog() != true)
        return;

      //Läs från fil
      string text;

      // The whole file is read as one string; any read failure shows an error message and aborts
      // before the dialog opens.
      try
      {
        text = File.ReadAllText(oFile.FileName);
      }
      catch (Exception)
      {
        MessageBox.Show(Xlator.XI("d1bba7a8-a857-4f32-adbb-0d779033b517","Kan inte läsa fil"), Xlator.XI("1af38d7c-e500-4e61-b74d-20e2c323f8cc","Fel"));
        return;
      }

      //Real import
      DlgImportMeasurementsExt dlg = new DlgImportMeasurementsExt();
      dlg.Owner = Window.GetWindow(this);
      dlg.InputText = text;
      dlg.ImportSpec = new List<ImportDescr>();
      dlg.ImportSpec.Add(new ImportDescr(Xlator.XI("8542492c-e4e5-4df8-82d0-e324e2e70cfe","Temperatur"), ImportDescr.IDType.Many, 1));
      dlg.ImportSpec.Add(new ImportDescr(Xlator.XI("687530f2-4a06-4a03-9f20-1d19f9621efc","Hållfasthet"), ImportDescr.IDType.Many, 1));

      if (dlg.ShowDialog() != true)
      {
        return;
      }

      bool dataImported = false;

      if (dlg.ImportResult[0] != null)
      {
        MixMatFcc.ListWaterBath[CurWBIndex].Temp.SetNewRawList(dlg.ImportResult[0], MixMatFcc.ListWaterBath[CurWBIndex].Fcc);
        SetupWB();
        dataImported = true;
      }

      if (dlg.ImportResult[1] != null)
      {
        MixMatFcc.ListWaterBath[CurWBIndex].Fcc.SetNewRawList(dlg.ImportResult[1], MixMatFcc.ListWaterBath[CurWBIndex].Temp);
        SetupWBFcc();
        SetupWBFccChart();
        SetupWBFccOffset();
        dataImported = true;
      }

      if (dataImported)
        MixMatFcc.ImportDataChanged();
    }
  }
}

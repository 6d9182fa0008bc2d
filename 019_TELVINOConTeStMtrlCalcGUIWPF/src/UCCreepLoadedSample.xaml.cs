/*
 * Lets the user view and edit one creep-loaded sample held in Sample: its times, cross-section
 * area and measuring length, a force grid and chart, and a position grid and chart.
 * NewMixStructure calls SetupAll, which fills the text boxes and builds each grid before its
 * chart. The position grid and chart take one of two layouts, chosen by
 * Sample.CAge.UseCommonSamples: loaded rows alone, or loaded and unloaded rows merged on time.
 * Every user action (cell double-click, context or chart popup menu, text validation, import,
 * mapping or factor dialog) changes Sample, rebuilds only the grids and charts it affects, and
 * then calls Sample.ImportDataChanged.
 */
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscGUIWPF;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.MtrlCalcBO;
using TELVINO.ConTeSt.PlotBaseBO;
using TELVINO.ConTeSt.PlotBaseGUIWPF;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace TELVINO.ConTeSt.MtrlCalcGUIWPF
{
  /// <summary>
  /// Interaction logic for UCCreepLoadedSample.xaml
  /// </summary>
  // Encapsulates a CreepLoadedSample as a UC.
  public partial class UCCreepLoadedSample : MyMechUC
  {
    /// <summary>
    /// The prev* strings hold the text last written to each text box and are passed by ref to
    /// ProcessAndValidateInput; SetupAll and UpdateTimes reset them whenever they rewrite the
    /// boxes.
    /// </summary>
    private string prevTimeZeroLoad;
    private string prevTimeFullLoad;
    private string prevStartTimeForceAve;
    private string prevStopTimeForceAve;
    private string prevCrossSectionArea;
    private string prevMeasuringLength;

    /// <summary>
    /// Holds one CreepForceRowProxy per row of Sample.Force.RawMappedList, in the same order, so a
    /// row's index in dgvForce equals its index in RawMappedList; the ToggleUsedTime calls depend
    /// on that. The same list instance is cleared and refilled, never replaced.
    /// </summary>
    private List<CreepForceRowProxy> ForceRowProxyList;
    /// <summary>
    /// Holds the loaded and unloaded rows merged on time; it is filled only when UseCommonSamples
    /// is false, and SetupPosChart then takes its first entry's time as the chart offset.
    /// </summary>
    private List<DoubleValueRowPairProxy> PosRowProxyList;

    /// <summary>
    /// Must be set before NewMixStructure: SetupAll returns silently while it is null, but every
    /// handler below dereferences it without a check.
    /// </summary>
    public CreepLoadedSample Sample { get; set; }

    /// <summary>
    /// Touches no sample data: it links both charts to this control, sets the translated labels and
    /// creates the empty proxy lists.
    /// </summary>
    public UCCreepLoadedSample()
    {
      InitializeComponent();
      ucchrtForce.MNSetParent(this);
      ucchrtPos.MNSetParent(this);
      tbTimeZeroLoad.Text = Xlator.XI("4affe21b-382e-4ec2-9211-78df1b8aa0a3", "Tidpunkt för nollast (åååå-mm-dd tt.mm.ss.ff)");
      tbTimeFullLoad.Text = Xlator.XI("57cd61e2-34df-4a16-9671-8b9091a717a8", "Tidpunkt för full last (åååå-mm-dd tt.mm.ss.ff)");
      tbStartTimeForceAve.Text = Xlator.XI("1881b71f-b94e-4d7e-802b-5926db20f29f", "Starttidpunkt för kraftmedelv. (åååå-mm-dd tt.mm.ss)");
      tbStopTimeForceAve.Text = Xlator.XI("2983892e-bd4f-4a20-bc21-95a522a5a9da", "Stopptidpunkt för kraftmedelv. (åååå-mm-dd tt.mm.ss)");
      tbCrossSectionArea.Text = Xlator.XI("7bcf1b6d-afb5-407e-a290-aaf037e493f2", "Provets tvärsnittsarea (m²)");
      tbMeasuringLength.Text = Xlator.XI("6871ba68-adea-492f-941e-daa23c8a308c", "Mätområdets längd (m)");

      gbhdForce.Text = Xlator.XI("a1bf8e73-aa0e-4cac-85eb-9bf9450bed94", "Kraft");
      buForceLinMap.Content = Xlator.XI("315b3c4d-ddce-49dd-a5de-c6db5aba49ea", "Linjär justering...");
      miDgvForceEnable.Header = Xlator.XI("513fb177-67ad-40a4-b84d-e7389bdc26a2", "På");
      miDgvForceDisable.Header = Xlator.XI("0c31b1cd-767b-45eb-8f58-9096469c05e6", "Av");
      miDgvForceTimeZeroLoad.Header = Xlator.XI("047cb1b8-4a71-4a50-9666-49be8a050417", "Sätt tidpunkt för nollast");
      miDgvForceTimeFullLoad.Header = Xlator.XI("50402d2b-98d5-4587-afb5-d9a81421a8f5", "Sätt tidpunkt för full last");
      miDgvForceStartTimeAve.Header = Xlator.XI("7204716f-9b23-46cc-83e9-5ade4f76619e", "Sätt starttid för kraftmedelvärde");
      miDgvForceStopTimeAve.Header = Xlator.XI("eca93ce9-53c7-468f-8b0a-2d35d3381371", "Sätt stoptid för kraftmedelvärde");

      gbhdPos.Text = Xlator.XI("a7bf3b0a-f255-4548-9d80-2926c20fbb55", "Position");
      buPosLinMap.Content = Xlator.XI("99576fe6-29ec-47bd-b5cf-9a66971676af", "Linjär justering...");
      buPosTempAdj.Content = Xlator.XI("d07e2c96-2514-4957-9a46-68bd44e6ff37", "Temperaturkorrigering...");
      miDgvPosEnable.Header = Xlator.XI("b723d1fd-c97e-4c26-8afd-578e02d45a21", "På");
      miDgvPosDisable.Header = Xlator.XI("76ec469d-7f1d-4c58-87ce-4704f1c4776b", "Av");

      buImpFile.Content = Xlator.XI("e7142d35-c375-4132-8935-a15804614eeb", "Importera från fil...");
      buImpClp.Content = Xlator.XI("a99b498b-a982-4723-9a89-5d1b6d82be34", "Importera från urklipp...");
      // The diagrams built below store X as hours after their RealtimeOffset; the chart popup
      // callbacks turn such an X back into a DateTime with AddHours.
      ucchrtForce.UseRealTimeX = true;
      ucchrtPos.UseRealTimeX = true;
      ForceRowProxyList = new List<CreepForceRowProxy>();
      PosRowProxyList = new List<DoubleValueRowPairProxy>();
    }

    private void OnLoaded(object sender, RoutedEventArgs e)
    { }

    /// <summary>
    /// Public entry point that rebuilds every box, grid and chart from the current Sample.
    /// </summary>
    public void NewMixStructure()
    {
      SetupAll();
    }

    private void SetupAll()
    {
      if (Sample == null)
        return;
      // Registers four popup entries on the force chart, labelled with the force grid's
      // context-menu headers; labels and callbacks are paired by position, so both arrays must
      // keep the same order.
      ucchrtForce.SetGetPosMenuItems(
        new string[] { (string)miDgvForceTimeZeroLoad.Header, (string)miDgvForceTimeFullLoad.Header,
            (string)miDgvForceStartTimeAve.Header, (string)miDgvForceStopTimeAve.Header },
        new NotifyGetDiagPosDel[] { SetTimeZeroLoad, SetTimeFullLoad, SetStartTimeForceAve, SetStopTimeForceAve });

      // Writing the text box and its prev* string in one chained assignment keeps the validation
      // baseline equal to what is shown.
      tbxCrossSectionArea.Text = prevCrossSectionArea = VariableHandler.CrossSectionArea.Format(Sample.CrossSectionArea);
      tbxMeasuringLength.Text = prevMeasuringLength = VariableHandler.MeasuringLength.Format(Sample.MeasuringLength);

      // SetupPos must run before SetupPosChart, because in the paired layout the chart reads
      // PosRowProxyList, which SetupPos fills.
      UpdateTimes();
      SetupForce();
      SetupForceChart();
      SetupPos();
      SetupPosChart();
    }

    // Call to update times and curve diagram for them from Sample (does not rebuild the sample-data diagram).
    private void UpdateTimes()
    {
      // Load times use the RealTimePointSecondFraction format, while the average window below uses
      // RealTimePoint.
      tbxTimeZeroLoad.Text = prevTimeZeroLoad = VariableHandler.RealTimePointSecondFraction.Format(Sample.TimeZeroLoad);
      tbxTimeFullLoad.Text = prevTimeFullLoad = VariableHandler.RealTimePointSecondFraction.Format(Sample.TimeFullLoad);
      tbxStartTimeForceAve.Text = prevStartTimeForceAve = VariableHandler.RealTimePoint.Format(Sample.ForceAveStartTime);
      tbxStopTimeForceAve.Text = prevStopTimeForceAve = VariableHandler.RealTimePoint.Format(Sample.ForceAveStopTime);
    }

    // Call to update data changes for the times for loaded and for full load times.
    // This will update average force times, the sample-data diagram and the two curves.
    private void ChangeLoadTimes()
    {
      // Load times appear as vertical markers in both charts and as row flags in the force
      // proxies, so both charts and the flags are rebuilt here.
      ucchrtForce.ReuseLastView();
      SetupForceChart();
      ucchrtPos.ReuseLastView();
      SetupPosChart();
      RefreshForceProxyList();
      // A plain List raises no change events, and assigning the same reference again is no change,
      // so the source is cleared first to make the grid re-read its rows.
      dgvForce.ItemsSource = null;
      dgvForce.ItemsSource = ForceRowProxyList;
    }

    // Call to update data changes for the times for force average period.
    // This will update the sample-data diagram and the force measuring curve.
    // This will not update the position measuring curves.
    private void ChangeForceAveTimes()
    {
      // The position chart is left alone here because it draws only the load-time markers, not the
      // force-average window.
      ucchrtForce.ReuseLastView();
      SetupForceChart();
      RefreshForceProxyList();
      dgvForce.ItemsSource = null;
      dgvForce.ItemsSource = ForceRowProxyList;
    }

    // Call to recreate the Force diagram.
    // This will not recreate the force curve or the average times,
    //  must call UpdateTimes and SetupForceChart to do that
    private void SetupForce()
    {
      // An empty force list leaves the grid with no columns and no rows.
      dgvForce.ItemsSource = null;
      dgvForce.Columns.Clear();
      if (Sample.Force.RawMappedList.Count <= 0)
        return;
      dgvForce.CanUserAddRows = false;
      dgvForce.CanUserDeleteRows = false;
      dgvForce.Columns.Add(new CreepForceColTimePoint());
      // The number of value columns comes from the first row. For example, 3 raw values per row
      // give 5 columns: time, three values and the average.
      for (int i = 0; i < Sample.Force.RawMappedList[0].RawValues.Count(); i++)
        dgvForce.Columns.Add(new CreepForceColValue(i));
      dgvForce.Columns.Add(new CreepForceColAve());
      RefreshForceProxyList();
      dgvForce.ItemsSource = ForceRowProxyList; // SampleData
    }

    // Call to refresh ForceRowProxyList from Sample.Force.
    private void RefreshForceProxyList()
    {
      // Each proxy is made new, so flags from an earlier pass do not carry over.
      ForceRowProxyList.Clear();
      bool stop = false;
      bool full = false;
      // Walks the rows in time order. It flags the first row whose time equals TimeZeroLoad. If no
      // time matches, it flags the first later row together with the row before it. Example: rows
      // at 10:00, 10:01 and 10:02 with TimeZeroLoad at 10:01:30 flag 10:01 and 10:02. A time
      // before the first row flags only row 0, and a time after the last row flags nothing. Full
      // load is flagged the same way, independently.
      for (int i = 0; i < Sample.Force.RawMappedList.Count; i++)
      {
        var v = Sample.Force.RawMappedList[i];
        ForceRowProxyList.Add(new CreepForceRowProxy(Sample, v));
        if (!stop)
        {
          if (v.RealTime == Sample.TimeZeroLoad)  // mark it
          {
            ForceRowProxyList[i].IsTimeZeroLoad = true;
            stop = true;
          }
          else if (v.RealTime > Sample.TimeZeroLoad) // mark this or the previous (rounding?)
          {
            ForceRowProxyList[i].IsTimeZeroLoad = true;
            if (i > 0)
              ForceRowProxyList[i - 1].IsTimeZeroLoad = true;
            stop = true;
          }
        }
        if (!full)
        {
          if (v.RealTime == Sample.TimeFullLoad)  // mark it
          {
            ForceRowProxyList[i].IsTimeFullLoad = true;
            full = true;
          }
          else if (v.RealTime > Sample.TimeFullLoad) // mark this or the previous (rounding?)
          {
            ForceRowProxyList[i].IsTimeFullLoad = true;
            if (i > 0)
              ForceRowProxyList[i - 1].IsTimeFullLoad = true;
            full = true;
          }
        }
      }
    }

    // Call to recreate the Position diagram.
    // This will not recreate the position curves, 
    //  must call SetupPosChart to do that
    private void SetupPos()
    {
      dgvPos.ItemsSource = null;
      dgvPos.Columns.Clear();
      // In the common layout the grid binds straight to Sample.RawMappedList, so edits change
      // those rows directly and no proxy list is needed.
      if (Sample.CAge.UseCommonSamples)   // The Unloaded maplist is not used, use the ordinary list.
      {
        if (Sample.RawMappedList.Count <= 0)
          return;
        dgvPos.CanUserAddRows = false;
        dgvPos.CanUserDeleteRows = false;
        dgvPos.Columns.Add(new PosColTimePoint());
        for (int i = 0; i < Sample.RawMappedList[0].RawValues.Count(); i++)
          dgvPos.Columns.Add(new PosColValue(i));
        dgvPos.Columns.Add(new PosColAve());
        dgvPos.ItemsSource = Sample.RawMappedList;
      }
      else
      {
        // The list is cleared before the early return, so SetupPosChart sees an empty list and
        // draws an empty diagram.
        PosRowProxyList.Clear();
        // The paired layout needs rows in both the loaded and the unloaded list.
        if (Sample.RawMappedList.Count <= 0 || Sample.Unloaded.RawMappedList.Count <= 0)
          return;
        dgvPos.CanUserAddRows = false;
        dgvPos.CanUserDeleteRows = false;
        // Columns in order: time, loaded values, loaded average, unloaded values, unloaded
        // average. Two channels on each side give 7 columns.
        dgvPos.Columns.Add(new PosTwoTypesColTimePoint());
        for (int i = 0; i < Sample.RawMappedList[0].RawValues.Count(); i++)
          dgvPos.Columns.Add(new PosTwoTypesColValueOne(i));
        dgvPos.Columns.Add(new PosTwoTypesColAveOne());
        for (int i = 0; i < Sample.Unloaded.RawMappedList[0].RawValues.Count(); i++)
          dgvPos.Columns.Add(new PosTwoTypesColValueTwo(i));
        dgvPos.Columns.Add(new PosTwoTypesColAveTwo());
        RefreshPosProxyList();
        dgvPos.ItemsSource = PosRowProxyList; // SampleData
      }
    }

    // Call to refresh PosRowProxyList from Sample.RawMappedList and Sample.Unloaded.RawMappedList
    private void RefreshPosProxyList()
    {
      PosRowProxyList.Clear();
      // Two-pointer merge of two time-ordered lists. Equal times become one pair; otherwise the
      // earlier row goes alone with a null partner, and once one list runs out the rest of the
      // other follows. Example: loaded 1, 2, 4 and unloaded 2, 3 give (1,-), (2,2), (-,3), (4,-).
      // Each pass advances i or j, so the loop ends.
      int i = 0, j = 0;
      while (true)
      {
        if (i < Sample.RawMappedList.Count)
        {
          if (j < Sample.Unloaded.RawMappedList.Count)
          {
            if (Sample.RawMappedList[i].RealTime == Sample.Unloaded.RawMappedList[j].RealTime)
            {
              PosRowProxyList.Add(new DoubleValueRowPairProxy(
                 Sample.RawMappedList[i++], Sample.Unloaded.RawMappedList[j++]));
            }
            else if (Sample.RawMappedList[i].RealTime <= Sample.Unloaded.RawMappedList[j].RealTime)
            {
              PosRowProxyList.Add(new DoubleValueRowPairProxy(Sample.RawMappedList[i++], null));
            }
            else
            {
              PosRowProxyList.Add(new DoubleValueRowPairProxy(null, Sample.Unloaded.RawMappedList[j++]));
            }
          }
          else // Sample.Unloaded.RawMappedList is done
          {
            PosRowProxyList.Add(new DoubleValueRowPairProxy(Sample.RawMappedList[i++], null));
          }
        }
        else
        {
          if (j < Sample.Unloaded.RawMappedList.Count)
          {
            PosRowProxyList.Add(new DoubleValueRowPairProxy(null, Sample.Unloaded.RawMappedList[j++]));
          }
          else
            break;
        }
      }
    }

    // Call to recreate the Force diagram.
    // This will not recreate the force average times, 
    //  must call UpdateTimes to update times.
    private void SetupForceChart()
    {
      // A new diagram is built on every call. With one used point or none it gets no curves, no
      // offset and no markers.
      PBCurveDiag cd = new PBCurveDiag();
      cd.IsXTime = true;
      cd.Name = Xlator.XI("f02b1a56-4a34-46dc-928b-096c7a6ec2c2", "Kraft");
      cd.XDef = VariableHandler.TimeRelRound15min;
      cd.YDef = VariableHandler.ForcekN;
      if (Sample.Force.UsedList.Count <= 1)
      {
        ucchrtForce.Data = cd;
        return;
      }
      // The window filter and the markers below turn times into hours after realtimeOffset and
      // compare those with fu's X values, so the curve has to use the same origin; that is why the
      // offset is set on the force data before GetUsedAsFunc.
      DateTime realtimeOffset = Sample.Force.UsedList[0].RealTime;
      Sample.Force.SetTimeOffset(realtimeOffset);
      cd.RealtimeOffset = realtimeOffset;

      LinearFuncOfDouble fu = Sample.Force.GetUsedAsFunc();
      cd.ListCurves.Add(new PBCurve(Xlator.XI("49bc3a63-a660-4b5e-beac-955fd5f89ede", "Kraft"), fu)
      {
        StyleDescr = new PBLineStyleDescr(Brushes.Red.GetColorAsByteArray(), 1, PBLineStyleDescr.StyleSolid, 0)
      }
      );
      // Example: offset 08:00 and an average window from 09:30 to 11:00 give 1.5 and 3.0 hours.
      // The used points with X in [1.5, 3.0] are copied into fused and drawn in width 3 over the
      // thin force curve. A start after the stop leaves fused empty.
      double starttime = (Sample.ForceAveStartTime - realtimeOffset).TotalHours;
      double stoptime = (Sample.ForceAveStopTime - realtimeOffset).TotalHours;
      LinearFuncOfDouble fused = new LinearFuncOfDouble(true);
      fu.Data.ForEach(v =>
      {
        if (starttime <= v.X && v.X <= stoptime)
          fused.Append(v.X, v.Y);
      }
      );

      cd.ListCurves.Add(new PBCurve(Xlator.XI("bfa0dd92-8eed-4198-a15c-f6e0664bc0d3", "Kraft, använd för medelvärde"), fused)
      {
        StyleDescr = new PBLineStyleDescr(Brushes.Red.GetColorAsByteArray(), 3, PBLineStyleDescr.StyleSolid, 0)
      }
      );

      // The marker height comes from the force curve's Y range, with ±1e30 as sentinels. No points
      // (min > max) falls back to 0..1, and a flat curve gets max + 1. Then 10% of the range is
      // added on each side. Example: Y from 20 to 30 gives markers from 19 to 31; a flat 5 gives
      // 4.9 to 6.1.
      double min, max;
      min = 1e30;
      max = -1e30;
      fu.Data.ForEach(v =>
      {
        if (min > v.Y)
          min = v.Y;
        if (max < v.Y)
          max = v.Y;
      }
      );
      if (min > max)
      {
        min = 0.0;
        max = 1.0;
      }
      if (min == max)
        max += 1.0;
      double dist = max - min;
      min -= 0.1 * dist;
      max += 0.1 * dist;
      // Each marker is a vertical segment: two points with the same X at the padded min and max.
      // Zero load is dashed and full load dotted.
      LinearFuncOfDouble sfu = new LinearFuncOfDouble(true);
      sfu.Append((Sample.TimeZeroLoad - realtimeOffset).TotalHours, min);
      sfu.Append((Sample.TimeZeroLoad - realtimeOffset).TotalHours, max);
      cd.ListCurves.Add(new PBCurve(Xlator.XI("44fbf3e4-b20f-40fa-820f-45c1d2fba99c", "Nollast"), sfu)
      {
        StyleDescr = new PBLineStyleDescr(Brushes.Black.GetColorAsByteArray(), 1, PBLineStyleDescr.StyleDash, 0)
      }
      );
      LinearFuncOfDouble sff = new LinearFuncOfDouble(true);
      sff.Append((Sample.TimeFullLoad - realtimeOffset).TotalHours, min);
      sff.Append((Sample.TimeFullLoad - realtimeOffset).TotalHours, max);
      cd.ListCurves.Add(new PBCurve(Xlator.XI("db312ede-1ca1-470b-9dd2-f2c9fa4ac62c", "Full last"), sff)
      {
        StyleDescr = new PBLineStyleDescr(Brushes.Black.GetColorAsByteArray(), 1, PBLineStyleDescr.StyleDot, 0)
      }
      );

      ucchrtForce.Data = cd;
    }

    // Call to recreate the Position diagram.
    // This will not recreate the average times, (no position marks...)
    private void SetupPosChart()
    {
      PBCurveDiag cd = new PBCurveDiag();
      cd.IsXTime = true;
      cd.Name = Xlator.XI("6fe9ad1f-6512-40c8-acae-31c530e67d08", "Position");
      cd.XDef = VariableHandler.TimeRelRound15min;
      cd.YDef = VariableHandler.PosUm;
      // Min and max are collected over every position curve, so the markers span all channels
      // together.
      double min = 1e30;
      double max = -1e30;
      if (Sample.CAge.UseCommonSamples)   // The Unloaded maplist is not used
      {
        if (Sample.RawMappedList.Count <= 1)
        {
          ucchrtPos.Data = cd;
          return;
        }
        // In the common layout the chart origin is the first loaded row's time.
        DateTime realtimeOffset = Sample.RawMappedList[0].RealTime;
        cd.RealtimeOffset = realtimeOffset;
        for (int i = 0; i < Sample.RawMappedList[0].RawValues.Count(); i++)
        {
          LinearFuncOfDouble rmu = Sample.GetRawMappedAsFunc(i, realtimeOffset);
          cd.ListCurves.Add(new PBCurve(string.Format(Xlator.XI("f466ea53-271f-4876-be7b-c43fabb0dd92", "Belastad{0}"), i + 1), rmu));
          rmu.Data.ForEach(v =>
          {
            if (min > v.Y)
              min = v.Y;
            if (max < v.Y)
              max = v.Y;
          }
          );
        }
      }
      else
      {
        // Depends on PosRowProxyList having been filled by SetupPos or RefreshPosProxyList since
        // the last data change.
        if (PosRowProxyList.Count <= 1)
        {
          ucchrtPos.Data = cd;
          return;
        }
        // The merged list starts with the earlier of the two lists' first rows, so both sides get
        // curves measured from the same origin.
        DateTime realtimeOffset = PosRowProxyList[0].RealTime;
        cd.RealtimeOffset = realtimeOffset;
        for (int i = 0; i < Sample.RawMappedList[0].RawValues.Count(); i++)
        {
          LinearFuncOfDouble rmu = Sample.GetRawMappedAsFunc(i, realtimeOffset);
          cd.ListCurves.Add(new PBCurve(string.Format(Xlator.XI("52308ac3-16aa-4fff-a4e5-633cab82a8f1", "Belastad{0}"), i + 1), Sample.GetRawMappedAsFunc(i, realtimeOffset)));
          rmu.Data.ForEach(v =>
          {
            if (min > v.Y)
              min = v.Y;
            if (max < v.Y)
              max = v.Y;
          }
          );
        }
        // Unloaded channels follow the loaded ones and use the same offset, so both groups share
        // one time axis.
        for (int i = 0; i < Sample.Unloaded.RawMappedList[0].RawValues.Count(); i++)
        {
          LinearFuncOfDouble rmu = Sample.Unloaded.GetRawMappedAsFunc(i, realtimeOffset);
          cd.ListCurves.Add(new PBCurve(string.Format(Xlator.XI("36db3f3a-d9dc-43ff-a707-99c5e137759c", "Obelastad{0}"), i + 1), Sample.Unloaded.GetRawMappedAsFunc(i, realtimeOffset)));
          rmu.Data.ForEach(v =>
          {
            if (min > v.Y)
              min = v.Y;
            if (max < v.Y)
              max = v.Y;
          }
          );
        }
      }
      if (min > max)
      {
        min = 0.0;
        max = 1.0;
      }
      if (min == max)
        max += 1.0;
      double dist = max - min;
      min -= 0.1 * dist;
      max += 0.1 * dist;
      LinearFuncOfDouble sfu = new LinearFuncOfDouble(true);
      // The offset is read back from cd.RealtimeOffset because each branch's local realtimeOffset
      // is out of scope here.
      sfu.Append((Sample.TimeZeroLoad - cd.RealtimeOffset).TotalHours, min);
      sfu.Append((Sample.TimeZeroLoad - cd.RealtimeOffset).TotalHours, max);
      cd.ListCurves.Add(new PBCurve(Xlator.XI("3e410179-bb9b-4462-b733-eef40cd8a770", "Nollast"), sfu)
      {
        StyleDescr = new PBLineStyleDescr(Brushes.Black.GetColorAsByteArray(), 1, PBLineStyleDescr.StyleDash, 0)
      }
      );
      LinearFuncOfDouble sff = new LinearFuncOfDouble(true);
      sff.Append((Sample.TimeFullLoad - cd.RealtimeOffset).TotalHours, min);
      sff.Append((Sample.TimeFullLoad - cd.RealtimeOffset).TotalHours, max);
      cd.ListCurves.Add(new PBCurve(Xlator.XI("dbb65dad-a6b9-4fab-96c9-75f7bd9cbc5a", "Full last"), sff)
      {
        StyleDescr = new PBLineStyleDescr(Brushes.Black.GetColorAsByteArray(), 1, PBLineStyleDescr.StyleDot, 0)
      }
      );

      ucchrtPos.Data = cd;
    }

    /// <summary>
    /// A double-click on the time cell toggles the whole row by its grid index, which matches the
    /// RawMappedList index because proxies are one-to-one. A double-click on a value cell flips
    /// that single value. Any other column, such as the average, is ignored.
    /// </summary>
    private void dgvForce_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
      var currentCell = dgvForce.CurrentCell;
      if (dgvForce.CurrentCell.Column is CreepForceColTimePoint)
      {
        if (dgvForce.CurrentCell.Item != null)
        {
          int vv = dgvForce.Items.IndexOf(dgvForce.CurrentCell.Item);
          Sample.Force.ToggleUsedTime(vv);
          dgvForce.ItemsSource = null;
          dgvForce.ItemsSource = ForceRowProxyList;

          // UpdateUsedList has to run before SetupForceChart, because the chart is built only from
          // Sample.Force.UsedList.
          Sample.Force.UpdateUsedList();
          SetupForceChart();
          Sample.ImportDataChanged();
        }
      }
      else if (dgvForce.CurrentCell.Column is CreepForceColValue)
      {
        if (dgvForce.CurrentCell.Item != null)
        {
          CreepForceRowProxy v = dgvForce.CurrentCell.Item as CreepForceRowProxy;
          int column = (dgvForce.CurrentCell.Column as CreepForceColValue).ValueIndex;
          // RecalcValues follows the flip so that the row's computed values reflect the new flag
          // before the grid is rebound.
          v.Row.UsedValues[column] = !v.Row.UsedValues[column];
          v.Row.RecalcValues();
          dgvForce.ItemsSource = null;
          dgvForce.ItemsSource = ForceRowProxyList;

          Sample.Force.UpdateUsedList();
          SetupForceChart();
          Sample.ImportDataChanged();
        }
      }
    }

    /// <summary>
    /// Handles the column types of both layouts. Common-layout items are DoubleValueRow objects and
    /// are edited directly. Paired-layout items are proxies: their time flag sits on the proxy,
    /// loaded values on Row1 and unloaded values on Row2.
    /// </summary>
    private void dgvPos_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
      var currentCell = dgvPos.CurrentCell;
      if (dgvPos.CurrentCell.Column is PosColTimePoint)
      {
        if (dgvPos.CurrentCell.Item != null)
        {
          DoubleValueRow activeRow = dgvPos.CurrentCell.Item as DoubleValueRow;
          activeRow.UsedTime = !activeRow.UsedTime;
          dgvPos.ItemsSource = null;
          dgvPos.ItemsSource = Sample.RawMappedList;
          SetupPosChart();
          Sample.ImportDataChanged();
        }
      }
      else if (dgvPos.CurrentCell.Column is PosColValue)
      {
        if (dgvPos.CurrentCell.Item != null)
        {
          DoubleValueRow activeRow = dgvPos.CurrentCell.Item as DoubleValueRow;
          int column = (dgvPos.CurrentCell.Column as PosColValue).ValueIndex;
          activeRow.UsedValues[column] = !activeRow.UsedValues[column];
          activeRow.RecalcValues();
          dgvPos.ItemsSource = null;
          dgvPos.ItemsSource = Sample.RawMappedList;
          SetupPosChart();
          Sample.ImportDataChanged();
        }
      }
      else if (dgvPos.CurrentCell.Column is PosTwoTypesColTimePoint)
      {
        if (dgvPos.CurrentCell.Item != null)
        {
          DoubleValueRowPairProxy activeProxy = dgvPos.CurrentCell.Item as DoubleValueRowPairProxy;
          activeProxy.UsedTime = !activeProxy.UsedTime;
          dgvPos.ItemsSource = null;
          dgvPos.ItemsSource = PosRowProxyList;
          SetupPosChart();
          Sample.ImportDataChanged();
        }
      }
      else if (dgvPos.CurrentCell.Column is PosTwoTypesColValueOne)
      {
        if (dgvPos.CurrentCell.Item != null)
        {
          DoubleValueRowPairProxy activeProxy = dgvPos.CurrentCell.Item as DoubleValueRowPairProxy;
          int column = (dgvPos.CurrentCell.Column as PosTwoTypesColValueOne).ValueIndex;
          // Row1 is null when this time exists only in the unloaded list, so there is nothing to
          // flip and nothing is rebuilt.
          if (activeProxy.Row1 == null)
            return;
          activeProxy.Row1.UsedValues[column] = !activeProxy.Row1.UsedValues[column];
          activeProxy.Row1.RecalcValues();
          dgvPos.ItemsSource = null;
          dgvPos.ItemsSource = PosRowProxyList;
          SetupPosChart();
          Sample.ImportDataChanged();
        }
      }
      else if (dgvPos.CurrentCell.Column is PosTwoTypesColValueTwo)
      {
        if (dgvPos.CurrentCell.Item != null)
        {
          DoubleValueRowPairProxy activeProxy = dgvPos.CurrentCell.Item as DoubleValueRowPairProxy;
          int column = (dgvPos.CurrentCell.Column as PosTwoTypesColValueTwo).ValueIndex;
          // Row2 is null when this time exists only in the loaded list.
          if (activeProxy.Row2 == null)
            return;
          activeProxy.Row2.UsedValues[column] = !activeProxy.Row2.UsedValues[column];
          activeProxy.Row2.RecalcValues();
          dgvPos.ItemsSource = null;
          dgvPos.ItemsSource = PosRowProxyList;
          SetupPosChart();
          Sample.ImportDataChanged();
        }
      }
    }

    // Call to set all selected cells to Used (enable true) or not Used (enable false).
    private void EnableForceSel(bool enable)
    {
      // An empty selection returns before any rebuild.
      if (dgvForce.SelectedCells.Count == 0)
        return;
      // Sets cells rather than toggling them: only a cell whose state differs from enable is
      // changed, so a mixed selection ends up uniform. The grid, used list and chart are rebuilt
      // once after the loop, not per cell.
      foreach (var vcell in dgvForce.SelectedCells)
      {
        if (vcell.Item != null)
        {
          CreepForceRowProxy v = vcell.Item as CreepForceRowProxy;
          if (vcell.Column is CreepForceColTimePoint)
          {
            int vr = dgvForce.Items.IndexOf(v); // Index of row in ItemSource, assumes changes do not effect ItemSource order.
            // ToggleUsedTime is used to set the time flag, and the inequality guard ensures that a
            // toggle always lands on the requested state.
            if (v.Row.UsedTime != enable)       // Enable state must be changed
              Sample.Force.ToggleUsedTime(vr);  // Toggle it.
          }
          else if (vcell.Column is CreepForceColValue)
          {
            int c = (vcell.Column as CreepForceColValue).ValueIndex;
            if (v.Row.UsedValues[c] != enable)
            {
              v.Row.UsedValues[c] = enable;
              v.Row.RecalcValues();
            }
          }
        }
      }
      dgvForce.ItemsSource = null;
      dgvForce.ItemsSource = ForceRowProxyList;

      Sample.Force.UpdateUsedList();
      SetupForceChart();
      Sample.ImportDataChanged();
    }

    // Call to set all selected cells to Used (enable true) or not Used (enable false).
    private void EnablePosSel(bool enable)
    {
      // Same set-not-toggle rule as EnableForceSel, split by layout.
      if (dgvPos.SelectedCells.Count == 0)
        return;
      if (Sample.CAge.UseCommonSamples)   // Only Sample is working with Unloaded is not used.
      {
        foreach (var vcell in dgvPos.SelectedCells)
        {
          if (vcell.Item != null)
          {
            DoubleValueRow v = vcell.Item as DoubleValueRow;
            if (vcell.Column is PosColTimePoint)
            {
              // The grid is bound straight to Sample.RawMappedList here, so the grid index is also
              // the index Sample.ToggleUsedTime expects.
              int vr = dgvPos.Items.IndexOf(v);
              if (v.UsedTime != enable)
                Sample.ToggleUsedTime(vr);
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
        }
        dgvPos.ItemsSource = null;
        dgvPos.ItemsSource = Sample.RawMappedList;
      }
      else
      {
        foreach (var vcell in dgvPos.SelectedCells)
        {
          if (vcell.Item != null)
          {
            DoubleValueRowPairProxy v = vcell.Item as DoubleValueRowPairProxy;
            if (vcell.Column is PosTwoTypesColTimePoint)
            {
              int vr = dgvPos.Items.IndexOf(v);
              // In the paired layout the proxy's UsedTime is assigned directly.
              if (v.UsedTime != enable)
                v.UsedTime = enable;
            }
            else if (vcell.Column is PosTwoTypesColValueOne)
            {
              int c = (vcell.Column as PosTwoTypesColValueOne).ValueIndex;
              // A null side is skipped, so selecting across rows that exist in only one list is
              // harmless.
              if (v.Row1 != null && v.Row1.UsedValues[c] != enable)
              {
                v.Row1.UsedValues[c] = enable;
                v.Row1.RecalcValues();
              }
            }
            else if (vcell.Column is PosTwoTypesColValueTwo)
            {
              int c = (vcell.Column as PosTwoTypesColValueTwo).ValueIndex;
              if (v.Row2 != null && v.Row2.UsedValues[c] != enable)
              {
                v.Row2.UsedValues[c] = enable;
                v.Row2.RecalcValues();
              }
            }
          }
        }
        dgvPos.ItemsSource = null;
        dgvPos.ItemsSource = PosRowProxyList;
      }
      SetupPosChart();
      Sample.ImportDataChanged();
    }

    /// <summary>
    /// The force grid's context menu: enable marks every selected cell as used and disable as
    /// unused.
    /// </summary>
    private void miDgvForceEnable_Click(object sender, RoutedEventArgs e)
    {
      EnableForceSel(true);
    }

    private void miDgvForceDisable_Click(object sender, RoutedEventArgs e)
    {
      EnableForceSel(false);
    }

    /// <summary>
    /// The position grid's context menu, with the same meaning for its selected cells.
    /// </summary>
    private void miDgvPosEnable_Click(object sender, RoutedEventArgs e)
    {
      EnablePosSel(true);
    }

    private void miDgvPosDisable_Click(object sender, RoutedEventArgs e)
    {
      EnablePosSel(false);
    }

    private void tbxCrossSectionArea_TELVINOValidate(object sender, RoutedEventArgs e)
    {
      // ProcessAndValidateInput receives the prev text, the text box, a getter, a setter and the
      // variable definition; the setter stores the area and notifies. When the call returns false,
      // the event is marked handled.
      if (!this.ProcessAndValidateInput<double>(ref prevCrossSectionArea, tbxCrossSectionArea, (() => { return Sample.CrossSectionArea; }),
        (x => { Sample.CrossSectionArea = x; Sample.ImportDataChanged(); }), VariableHandler.CrossSectionArea, null, null))
        e.Handled = true;
    }

    private void tbxMeasuringLength_TELVINOValidate(object sender, RoutedEventArgs e)
    {
      // The measuring length is also copied to Unloaded when present, so both samples use the same
      // length.
      if (!this.ProcessAndValidateInput<double>(ref prevMeasuringLength, tbxMeasuringLength, (() => { return Sample.MeasuringLength; }),
        (x => { Sample.MeasuringLength = x; if (Sample.Unloaded != null) Sample.Unloaded.MeasuringLength = x; Sample.ImportDataChanged(); }), VariableHandler.MeasuringLength, null, null))
        e.Handled = true;
    }

    private void buImpClp_Click(object sender, RoutedEventArgs e)
    {
      // Without text on the clipboard the user gets an error box and nothing is imported.
      if (!System.Windows.Clipboard.ContainsText())
      {
        System.Windows.MessageBox.Show(Xlator.XI("98df67f4-f443-4ff4-adcf-0c7b2c3db0ab", "Det finns ingen text i klippboken."), Xlator.XI("0a527ea1-a784-47ec-9153-c50d80b309aa", "Fel"));
        return;
      }
      string txt = System.Windows.Clipboard.GetText();
      DlgImportMeasurementsExt dlg = new DlgImportMeasurementsExt();
      dlg.Owner = Window.GetWindow(this);
      dlg.InputText = txt;
      // ImportResult entries follow the order of ImportSpec: 0 is force, 1 is loaded position and
      // 2 is unloaded position, the last only in the paired layout.
      dlg.ImportSpec = new List<ImportDescr>();
      dlg.ImportSpec.Add(new ImportDescr(Xlator.XI("0f362cfa-9d4e-4601-93d8-d7a6a69e3267", "Kraft"), ImportDescr.IDType.Many, 1));
      dlg.ImportSpec.Add(new ImportDescr(Xlator.XI("dabf0706-6809-4795-b227-37028f4b3d2e", "Position belastad provkropp"), ImportDescr.IDType.Many, 1));
      if (!Sample.CAge.UseCommonSamples)
        dlg.ImportSpec.Add(new ImportDescr(Xlator.XI("79069428-0549-45ca-810a-e1fbe991ef5e", "Position obelastad provkropp"), ImportDescr.IDType.Many, 1));
      if (dlg.ShowDialog() != true)
        return;
      bool importDataChanged = false;
      // Handle the Force result one block had three results - first timepoint, full load time, stop average time.
      if (dlg.ImportResult[0] != null)
      {
        // Times come from the imported force rows: the first row gives zero load, the second full
        // load, the third the average start and the last the average stop, with indexes clamped to
        // the last row. Five rows give 0, 1, 2, 4; two rows give 0, 1, 1, 1; one row gives the
        // same time to all four.
        int timei = 0;
        Sample.TimeZeroLoad = dlg.ImportResult[0][timei].RealTime;
        timei++;
        if (timei >= dlg.ImportResult[0].Count)
          timei = dlg.ImportResult[0].Count - 1;
        Sample.TimeFullLoad = dlg.ImportResult[0][timei].RealTime;
        timei++;
        if (timei >= dlg.ImportResult[0].Count)
          timei = dlg.ImportResult[0].Count - 1;
        Sample.ForceAveStartTime = dlg.ImportResult[0][timei].RealTime;
        timei = dlg.ImportResult[0].Count - 1;
        Sample.ForceAveStopTime = dlg.ImportResult[0][timei].RealTime;
        // The times are set before SetupForce, so the rebuilt proxies are flagged against the new
        // load times.
        Sample.Force.SetNewRawList(dlg.ImportResult[0]);
        SetupForce();
        SetupForceChart();
        importDataChanged = true;
      }
      if (Sample.CAge.UseCommonSamples && dlg.ImportResult[1] != null)
      {
        Sample.SetNewRawList(dlg.ImportResult[1]);
        SetupPos();
        SetupPosChart();
        importDataChanged = true;
      }
      // The paired layout applies positions only when both blocks were imported; one block alone
      // is ignored.
      if (!Sample.CAge.UseCommonSamples && dlg.ImportResult[1] != null && dlg.ImportResult[2] != null)
      {
        Sample.SetNewRawList(dlg.ImportResult[1]);
        Sample.Unloaded.SetNewRawList(dlg.ImportResult[2]);
        SetupPos();
        SetupPosChart();
        importDataChanged = true;
      }
      // Sends a single notification however many blocks were applied.
      if (importDataChanged)
        Sample.ImportDataChanged();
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
      // A read failure of any kind shows an error box and stops the import.
      try
      {
        text = System.IO.File.ReadAllText(dlg.FileName);
      }
      catch (Exception)
      {
        System.Windows.MessageBox.Show(Xlator.XI("4af21f15-c4d6-4644-a423-7dea607c1f51", "Kan inte läsa fil"), Xlator.XI("ab8312e3-599b-44f4-bbcb-2c0997cd93e9", "Fel"));
        return;
      }
      DlgImportMeasurementsExt dlgg = new DlgImportMeasurementsExt();
      dlgg.Owner = Window.GetWindow(this);
      dlgg.InputText = text;
      // The same three-block spec as the clipboard import, with slightly different labels but the
      // same order, so the result indexes mean the same.
      dlgg.ImportSpec = new List<ImportDescr>();
      dlgg.ImportSpec.Add(new ImportDescr(Xlator.XI("e26bea8d-30a1-4dee-9180-7d7ecf465bd3", "Kraft"), ImportDescr.IDType.Many, 1));
      dlgg.ImportSpec.Add(new ImportDescr(Xlator.XI("fb2f8102-dc63-4c8e-85b3-081a423cc1c7", "Belastad position"), ImportDescr.IDType.Many, 1));
      if (!Sample.CAge.UseCommonSamples)
        dlgg.ImportSpec.Add(new ImportDescr(Xlator.XI("ab634fae-8fa5-4b34-b111-88a47398edd3", "Obelastad position"), ImportDescr.IDType.Many, 1));
      if (dlgg.ShowDialog() != true)
        return;
      bool importDataChanged = false;
      // Handle the Force result one block had three results - first timepoint, full load time, stop average time.
      if (dlgg.ImportResult[0] != null)
      {
        // The same clamped time assignment as the clipboard import.
        int timei = 0;
        Sample.TimeZeroLoad = dlgg.ImportResult[0][timei].RealTime;
        timei++;
        if (timei >= dlgg.ImportResult[0].Count)
          timei = dlgg.ImportResult[0].Count - 1;
        Sample.TimeFullLoad = dlgg.ImportResult[0][timei].RealTime;
        timei++;
        if (timei >= dlgg.ImportResult[0].Count)
          timei = dlgg.ImportResult[0].Count - 1;
        Sample.ForceAveStartTime = dlgg.ImportResult[0][timei].RealTime;
        timei = dlgg.ImportResult[0].Count - 1;
        Sample.ForceAveStopTime = dlgg.ImportResult[0][timei].RealTime;
        Sample.Force.SetNewRawList(dlgg.ImportResult[0]);
        SetupForce();
        SetupForceChart();
        importDataChanged = true;
      }
      if (Sample.CAge.UseCommonSamples && dlgg.ImportResult[1] != null)
      {
        Sample.SetNewRawList(dlgg.ImportResult[1]);
        SetupPos();
        SetupPosChart();
        importDataChanged = true;
      }
      if (!Sample.CAge.UseCommonSamples && dlgg.ImportResult[1] != null && dlgg.ImportResult[2] != null)
      {
        Sample.SetNewRawList(dlgg.ImportResult[1]);
        Sample.Unloaded.SetNewRawList(dlgg.ImportResult[2]);
        SetupPos();
        SetupPosChart();
        importDataChanged = true;
      }
      if (importDataChanged)
        Sample.ImportDataChanged();
    }

    private void buForceLinMap_Click(object sender, RoutedEventArgs e)
    {
      DlgLinMap dlg = new DlgLinMap();
      // The dialog gets the force's own MapList together with one numbered name per map.
      // Cancelling rebuilds nothing.
      dlg.MapList = Sample.Force.MapList;
      dlg.MapNameList = new List<string>();
      for (int i = 0; i < dlg.MapList.Count; i++)
        dlg.MapNameList.Add(string.Format(Xlator.XI("b3378eb3-d720-4311-b379-e40f4d0e79fb", "Kraft{0}"), i + 1));       // Map must know how to add "Force"
      if (dlg.ShowDialog() != true)
        return;
      // After the dialog, the mapping is reapplied and the proxies, grid and chart are rebuilt
      // from the remapped rows.
      Sample.Force.UpdateMapping();
      RefreshForceProxyList();
      dgvForce.ItemsSource = null;
      dgvForce.ItemsSource = ForceRowProxyList;
      SetupForceChart();
      Sample.ImportDataChanged();
    }

    private void buPosLinMap_Click(object sender, RoutedEventArgs e)
    {
      DlgLinMap dlg = new DlgLinMap();
      // A new list holds the same LinearMap objects, loaded first and then unloaded, each group
      // numbered from 1. Nothing is copied back from dlg.MapList, so results arrive only through
      // the shared map objects.
      dlg.MapList = new List<LinearMap>();
      dlg.MapNameList = new List<string>();
      Sample.MapList.ForEach(x => { dlg.MapList.Add(x); });
      for (int i = 0; i < Sample.MapList.Count; i++)
        dlg.MapNameList.Add(string.Format(Xlator.XI("fd116bd8-6835-44c1-9850-61ac9abad562", "Belastad{0}"), i + 1));       // Map must know how to add "Position"
      if (!Sample.CAge.UseCommonSamples)
      {
        Sample.Unloaded.MapList.ForEach(x => { dlg.MapList.Add(x); });
        for (int i = 0; i < Sample.Unloaded.MapList.Count; i++)
          dlg.MapNameList.Add(string.Format(Xlator.XI("adaccbfd-31f1-44f7-b132-bbd3007e1c8a", "Obelastad{0}"), i + 1));       // Map must know how to add "Position"
      }
      if (dlg.ShowDialog() != true)
        return;
      // Only the lists in use are remapped; in the paired layout the merged proxy list is rebuilt
      // before rebinding.
      if (Sample.CAge.UseCommonSamples)
      {
        Sample.UpdateMapping();
        dgvPos.ItemsSource = null;
        dgvPos.ItemsSource = Sample.RawMappedList;
      }
      else
      {
        Sample.UpdateMapping();
        Sample.Unloaded.UpdateMapping();
        RefreshPosProxyList();
        dgvPos.ItemsSource = null;
        dgvPos.ItemsSource = PosRowProxyList;
      }
      SetupPosChart();
      Sample.ImportDataChanged();
    }

    private void buPosTempAdj_Click(object sender, RoutedEventArgs e)
    {
      DlgFactor dlg = new DlgFactor();
      dlg.FactorList = new List<double>();
      dlg.SetNameList = new List<string>();

      // The factors are copied into the dialog's list as plain doubles, loaded first and then
      // unloaded, so results must be written back by position.
      Sample.TempFactorList.ForEach(x => { dlg.FactorList.Add(x); });
      for (int i = 0; i < Sample.TempFactorList.Count; i++)
        dlg.SetNameList.Add(string.Format(Xlator.XI("cf55a1fb-b27d-4f84-9cf1-66103938612b", "Belastad{0}"), i + 1));       // Map must know how to add "Position"
      if (!Sample.CAge.UseCommonSamples)
      {
        Sample.Unloaded.TempFactorList.ForEach(x => { dlg.FactorList.Add(x); });
        for (int i = 0; i < Sample.Unloaded.TempFactorList.Count; i++)
          dlg.SetNameList.Add(string.Format(Xlator.XI("aa0e2a33-70cd-4715-b715-dfc8c597e04d", "Obelastad{0}"), i + 1));       // Map must know how to add "Position"
      }
      dlg.Title = Xlator.XI("aa40f20b-a1d0-4d40-b3b0-e7a2753ac607", "Temperaturkorrigering");
      dlg.FactorName = Xlator.XI("8850b3b5-e769-4cdd-8fe2-fcbd9fc9f970", "Temperaturfaktor");
      if (dlg.ShowDialog() != true)
        return;
      // With 2 loaded and 3 unloaded factors, loaded k takes FactorList[k] and unloaded k takes
      // FactorList[k + 2]. Only the sample is notified; no grid or chart is rebuilt here.
      for (int i = 0; i < Sample.TempFactorList.Count; i++)
      {
        Sample.TempFactorList[i] = dlg.FactorList[i];
      }
      if (!Sample.CAge.UseCommonSamples)
      {
        for (int i = 0; i < Sample.Unloaded.TempFactorList.Count; i++)
        {
          Sample.Unloaded.TempFactorList[i] = dlg.FactorList[i + Sample.TempFactorList.Count];
        }
      }
      Sample.ImportDataChanged();
    }

    private void miDgvForceTimeZeroLoad_Click(object sender, RoutedEventArgs e)
    {
      // The cast holds because dgvForce is bound to ForceRowProxyList. UpdateTimes rewrites the
      // boxes and their prev text, and ChangeLoadTimes redraws both charts and the row flags.
      if (dgvForce.CurrentItem != null)
      {
        Sample.TimeZeroLoad = ((CreepForceRowProxy)dgvForce.CurrentItem).Row.RealTime;
        UpdateTimes();
        ChangeLoadTimes();
        Sample.ImportDataChanged();
      }
    }

    private void miDgvForceTimeFullLoad_Click(object sender, RoutedEventArgs e)
    {
      if (dgvForce.CurrentItem != null)
      {
        Sample.TimeFullLoad = ((CreepForceRowProxy)dgvForce.CurrentItem).Row.RealTime;
        UpdateTimes();
        ChangeLoadTimes();
        Sample.ImportDataChanged();
      }
    }

    private void miDgvForceStartTimeAve_Click(object sender, RoutedEventArgs e)
    {
      // Average-window times go through ChangeForceAveTimes, which leaves the position chart
      // alone.
      if (dgvForce.CurrentItem != null)
      {
        Sample.ForceAveStartTime = ((CreepForceRowProxy)dgvForce.CurrentItem).Row.RealTime;
        UpdateTimes();
        ChangeForceAveTimes();
        Sample.ImportDataChanged();
      }
    }

    private void miDgvForceStopTimeAve_Click(object sender, RoutedEventArgs e)
    {
      if (dgvForce.CurrentItem != null)
      {
        Sample.ForceAveStopTime = ((CreepForceRowProxy)dgvForce.CurrentItem).Row.RealTime;
        UpdateTimes();
        ChangeForceAveTimes();
        Sample.ImportDataChanged();
      }
    }

    // Called from popup menu in ucchrtForce diagram.
    public void SetTimeZeroLoad(System.Windows.Point? pos)
    {
      // pos carries the chart X in hours after the force diagram's RealtimeOffset. Example: offset
      // 08:00 and X = 2.25 give 10:15. A missing position does nothing.
      if (!pos.HasValue)
        return;
      Sample.TimeZeroLoad = ucchrtForce.Data.RealtimeOffset.AddHours(pos.Value.X);
      UpdateTimes();
      ChangeLoadTimes();
      Sample.ImportDataChanged();
    }

    // Called from popup menu in ucchrtForce diagram.
    public void SetTimeFullLoad(System.Windows.Point? pos)
    {
      // Same conversion as SetTimeZeroLoad; a load time redraws both charts.
      if (!pos.HasValue)
        return;
      Sample.TimeFullLoad = ucchrtForce.Data.RealtimeOffset.AddHours(pos.Value.X);
      UpdateTimes();
      ChangeLoadTimes();
      Sample.ImportDataChanged();
    }

    // Called from popup menu in ucchrtForce diagram.
    public void SetStartTimeForceAve(System.Windows.Point? pos)
    {
      // Same conversion; an average time redraws only the force side.
      if (!pos.HasValue)
        return;
      Sample.ForceAveStartTime = ucchrtForce.Data.RealtimeOffset.AddHours(pos.Value.X);
      UpdateTimes();
      ChangeForceAveTimes();
      Sample.ImportDataChanged();
    }

    // Called from popup menu in ucchrtForce diagram.
    public void SetStopTimeForceAve(System.Windows.Point? pos)
    {
      if (!pos.HasValue)
        return;
      Sample.ForceAveStopTime = ucchrtForce.Data.RealtimeOffset.AddHours(pos.Value.X);
      UpdateTimes();
      ChangeForceAveTimes();
      Sample.ImportDataChanged();
    }

    private void tbxTimeZeroLoad_TELVINOValidate(object sender, RoutedEventArgs e)
    {
      // The setter stores the value and calls ChangeLoadTimes but not UpdateTimes; the box text
      // and prev text are left to ProcessAndValidateInput.
      if (!this.ProcessAndValidateInput<System.DateTime>(ref prevTimeZeroLoad, tbxTimeZeroLoad, (() => { return Sample.TimeZeroLoad; }),
        (x => { Sample.TimeZeroLoad = x; ChangeLoadTimes(); Sample.ImportDataChanged(); }), VariableHandler.RealTimePointSecondFraction, null, null))
        e.Handled = true;
    }

    private void tbxTimeFullLoad_TELVINOValidate(object sender, RoutedEventArgs e)
    {
      // Full-load input uses the same fractional-second format and the same refresh as zero load.
      if (!this.ProcessAndValidateInput<DateTime>(ref prevTimeFullLoad, tbxTimeFullLoad, (() => { return Sample.TimeFullLoad; }),
        (x => { Sample.TimeFullLoad = x; ChangeLoadTimes(); Sample.ImportDataChanged(); }), VariableHandler.RealTimePointSecondFraction, null, null))
        e.Handled = true;
    }

    private void tbxStartTimeForceAve_TELVINOValidate(object sender, RoutedEventArgs e)
    {
      // The average window is parsed with RealTimePoint, not the fractional-second format used for
      // load times, and refreshes only the force side.
      if (!this.ProcessAndValidateInput<DateTime>(ref prevStartTimeForceAve, tbxStartTimeForceAve, (() => { return Sample.ForceAveStartTime; }),
        (x => { Sample.ForceAveStartTime = x; ChangeForceAveTimes(); Sample.ImportDataChanged(); }), VariableHandler.RealTimePoint, null, null))
        e.Handled = true;
    }

    private void tbxStopTimeForceAve_TELVINOValidate(object sender, RoutedEventArgs e)
    {
      // The stop time follows the same format and refresh as the start time.
      if (!this.ProcessAndValidateInput<DateTime>(ref prevStopTimeForceAve, tbxStopTimeForceAve, (() => { return Sample.ForceAveStopTime; }),
        (x => { Sample.ForceAveStopTime = x; ChangeForceAveTimes(); Sample.ImportDataChanged(); }), VariableHandler.RealTimePoint, null, null))
        e.Handled = true;
    }
  }
}

/*
 * Fits the strength reduction parameters of a concrete mix to its water baths and lets the user
 * pick one of the candidate fits. SetNewMix stores the mix and calls NewMixStructure.
 * NewMixStructure subscribes NotifyInvalidatedData to AFccRed's NotifyInvalidated, copies the five
 * locks into the check boxes and draws the page. Lock boxes, locked values and search ranges all
 * write into AFccRed and call InvalidateRes, and the page rebuilds its list, chart and button
 * states in NotifyInvalidatedData. Search runs AFccRed.Search inside DlgSearchNum. The list
 * selection is written to AFccRed.SelIndex, which picks the fit drawn in the chart.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using TELVINO.ConTeSt.MtrlCalcBO;
using TELVINO.ConTeSt.PlotBaseBO;
using TELVINO.ConTeSt.PlotBaseGUIWPF;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Misc;

namespace TELVINO.ConTeSt.MtrlCalcGUIWPF
  {
  /// <summary>
  /// Fits the strength reduction parameters (AdaptFccRed) to the water baths, like the other fit
  /// pages; the five search ranges are edited in DlgGenSearchParams.
  /// </summary>
  public partial class UCFccRedGetFccRed : MyUC
    {
    /// <summary>
    /// Stays null until SetNewMix receives a non-null mix, and a later null mix leaves the old one
    /// here. AFccRed dereferences it, which is why NewMixStructure returns early while it is null.
    /// </summary>
    public ConcreteMix Mix { get; private set; }

    /// <summary>
    /// Read through Mix on every use, so a new mix is seen without a cached reference.
    /// </summary>
    private AdaptFccRed AFccRed => Mix.AFccRed.AdFccRed;
    /// <summary>
    /// Last accepted text of each locked-value box, one field per lock. SetupLocks fills them, and
    /// ProcessAndValidateInput receives them by ref.
    /// </summary>
    private string prevDMaxDrop28d;
    private string prevTempD;
    private string prevKappaTemp;
    private string prevTimeD;
    private string prevKappaTime;

    public UCFccRedGetFccRed()
      {
      this.InitializeComponent();
      this.buSearch.Content = Xlator.XI("e84a31be-2446-43b4-851b-0ec3dc03e8ca", "Sök");
      this.buParams.Content = Xlator.XI("91dad783-32e2-4323-a016-45dff709d832", "Parametrar...");
      this.chbLockDMaxDrop28d.Content = String.Format(Xlator.XI("0eb2d18f-20e8-4642-8cae-a925be1ff730", "Lås {0} till"), VariableHandler.DMaxDrop28d.Name);
      this.chbLockTempD.Content = String.Format(Xlator.XI("cb6cbd38-5b77-41f0-8dcf-17c2994c6a1d", "Lås {0} till"), VariableHandler.TempD.Name);
      this.chbLockKappaTemp.Content = String.Format(Xlator.XI("fed21bee-a71b-4b0b-8422-a5c7d6aa709b", "Lås {0} till"), VariableHandler.KappaTemp.Name);
      this.chbLockTimeD.Content = String.Format(Xlator.XI("717a6561-6d7c-4ab0-a411-d8aed3fb8eba", "Lås {0} till"), VariableHandler.TimeD.Name);
      this.chbLockKappaTime.Content = String.Format(Xlator.XI("afb2fde9-bf0d-41ac-84fb-3dbcf30dd370", "Lås {0} till"), VariableHandler.KappaTime.Name);
      this.gbhrResults.Text = Xlator.XI("eb5f7486-bdc3-4cfc-b639-8700cb98dee4", "Resultat");
      this.ucchrtResults.LogXChoiceString = Xlator.XI("57148b66-0fc0-4c1b-b069-8bcfc08077a7", "Logaritmisk mognadsålder");
      this.ucchrtResults.MNSetParent(this);
      }

    private void OnLoaded(object sender, RoutedEventArgs e)
      {
      }

    public void SetNewMix(ConcreteMix mix)
      {
      // A null mix only disables the page, like the other pages of the main window.
      if (mix == null)
        {
        IsEnabled = false;
        return;
        }
      Mix = mix;
      // Draws the page for the new mix at once.
      NewMixStructure();
      }

    public void NewMixStructure()
      {
      if (this.Mix == null) return;
      // Subscribed before the first draw, so every later invalidation of AFccRed redraws this
      // page.
      this.AFccRed.NotifyInvalidated += NotifyInvalidatedData;
      // Runs before NotifyInvalidatedData, so box texts and check states match AFccRed before the
      // enabled states are set.
      this.SetupLocks();
      this.NotifyInvalidatedData();
      }

    /// <summary>
    /// The lock boxes mirror AFccRed, as on the stress page. Setting IsChecked raises the boxes'
    /// handlers, which return at once because AFccRed already holds that lock.
    /// </summary>
    private void SetupLocks()
      {
      // Each chained assignment puts the same formatted text into the box and into its prev field.
      this.tbxDMaxDrop28dLocked.Text = prevDMaxDrop28d = VariableHandler.DMaxDrop28d.Format(AFccRed.DMaxDrop28dLocked);
      this.chbLockDMaxDrop28d.IsChecked = AFccRed.LockDMaxDrop28d;
      this.tbxTempDLocked.Text = prevTempD = VariableHandler.TempD.Format(AFccRed.TempDLocked);
      this.chbLockTempD.IsChecked = AFccRed.LockTempD;
      this.tbxKappaTempLocked.Text = prevKappaTemp = VariableHandler.KappaTemp.Format(AFccRed.KappaTempLocked);
      this.chbLockKappaTemp.IsChecked = AFccRed.LockKappaTemp;
      this.tbxTimeDLocked.Text = prevTimeD = VariableHandler.TimeD.Format(AFccRed.TimeDLocked);
      this.chbLockTimeD.IsChecked = AFccRed.LockTimeD;
      this.tbxKappaTimeLocked.Text = prevKappaTime = VariableHandler.KappaTime.Format(AFccRed.KappaTimeLocked);
      this.chbLockKappaTime.IsChecked = AFccRed.LockKappaTime;
      }

    /// <summary>
    /// Rebuilds the list and the chart, and enables Search only while AFccRed.SearchNeeded() holds.
    /// Each locked-value box is editable only while its lock is set, and the lock flags are read
    /// from AFccRed rather than from the check boxes.
    /// </summary>
    public void NotifyInvalidatedData()
      {
      this.SetupList();
      this.SetupChart();
      this.buSearch.IsEnabled = this.AFccRed.SearchNeeded();
      this.tbxDMaxDrop28dLocked.IsEnabled = AFccRed.LockDMaxDrop28d;
      this.tbxTempDLocked.IsEnabled = AFccRed.LockTempD;
      this.tbxKappaTempLocked.IsEnabled = AFccRed.LockKappaTemp;
      this.tbxTimeDLocked.IsEnabled = AFccRed.LockTimeD;
      this.tbxKappaTimeLocked.IsEnabled = AFccRed.LockKappaTime;
      }

    private void SetupList()
      {
      this.lbxResults.Items.Clear();
      // Without results the list stays empty.
      if (this.AFccRed.SearchRes == null)
        return;
      // One entry per result, showing the short form of its parameter vector X and its error in E4
      // notation, such as 1.2345E-003.
      for (int i = 0; i < this.AFccRed.SearchRes.Count; i++)
        this.lbxResults.Items.Add(String.Format(Xlator.XI("be15eaae-8503-4966-a6fb-f2583a43f960", "{0} (fel={1:E4})"),
          FccRedParam.FormatShort(this.AFccRed.SearchRes[i].X), this.AFccRed.SearchRes[i].Error));
      // Restoring SelIndex raises SelectionChanged, whose handler returns because the index
      // already matches. A SelIndex of -1 leaves nothing selected.
      this.lbxResults.SelectedIndex = this.AFccRed.SelIndex;
      }

    /// <summary>
    /// Each bath's measured strength and its reduced strength curve of the chosen fit, against
    /// maturity age.
    /// </summary>
    private void SetupChart()
      {
      PBCurveDiag diag = new PBCurveDiag();
      diag.IsXTime = false;
      diag.Name = Xlator.XI("40fc6fae-5e3a-457a-882c-68243119ebfb", "Hållfasthet");
      diag.XDef = VariableHandler.teh;
      diag.YDef = VariableHandler.Fcc;
      // With no fit chosen, the axes are shown without curves and SetupResCurves is not called.
      if (this.AFccRed.SelIndex < 0)
        {
        this.ucchrtResults.Data = diag;
        return;
        }
      // WBP and its result points are read only after SetupResCurves has run for the current
      // selection.
      this.AFccRed.SetupResCurves();
      foreach (AdaptFccRed.WBPoints wbp in this.AFccRed.WBP)
        {
        // The bath's measured points are sorted by maturity age after appending. StyleNone means
        // they are drawn as markers only.
        LinearFuncOfDouble pts = new LinearFuncOfDouble(true);
        wbp.ListPoint.ForEach(p => pts.Append(p.Te, p.Fcc));
        pts.Sort();
        diag.ListCurves.Add(new PBCurve(wbp.WB.Name, pts)
          {
          StyleDescr = new PBLineStyleDescr(Brushes.Blue.GetColorAsByteArray(), 1, PBLineStyleDescr.StyleNone, PBLineStyleDescr.MarkerType.XDisc)
          });
        // Fitted points are appended in index order 0..ResCount-1 without sorting and drawn as a
        // solid red line without markers. A ResCount of 0 gives an empty curve.
        LinearFuncOfDouble res = new LinearFuncOfDouble(true);
        for (int i = 0; i < wbp.ResCount; i++)
          res.Append(wbp.ResTe(i), wbp.ResFcc(i));
        diag.ListCurves.Add(new PBCurve(wbp.WB.Name + ", " + Xlator.XI("1e6fe123-ea5f-4cd9-981e-faad7bb9c8e1", "Anpassad kurva"), res)
          {
          StyleDescr = new PBLineStyleDescr(Brushes.Red.GetColorAsByteArray(), 1, PBLineStyleDescr.StyleSolid, PBLineStyleDescr.MarkerType.None)
          });
        }
      this.ucchrtResults.Data = diag;
      }

    private void buSearch_Click(object sender, RoutedEventArgs e)
      {
      // Old errors are cleared and the error list refreshed first, so only this attempt's errors
      // are shown.
      AFccRed.AMix.Errors.Clear();
      PProvider.UpdateErrors();
      // CanSearch adds its reasons to the mix's error list, and the second UpdateErrors shows them
      // before the message box.
      if (!AFccRed.CanSearch(AFccRed.AMix.Errors))
        {
        PProvider.UpdateErrors();
        MessageBox.Show(Xlator.XI("b86bca76-3be8-4d67-8fdb-e0b3e665da7c", "Kan inte anpassa. Se fellistan nedan."),
          Xlator.XI("b81f3bea-5f1a-451e-afac-56a54559111b", "Anpassa"), MessageBoxButton.OK, MessageBoxImage.Hand);
        return;
        }
      DlgSearchNum dlg = new DlgSearchNum();
      dlg.Owner = Window.GetWindow(this);
      dlg.ExtWorker = new DlgSearchNum.ExternalWorker(AFccRed.Search);
      // The list and chart are refreshed and Changed is called only when the dialog returns true.
      // The Search button is refreshed in either case.
      if (dlg.ShowDialog() == true)
        {
        this.SetupList();
        this.SetupChart();
        AFccRed.Changed();
        }
      this.buSearch.IsEnabled = this.AFccRed.SearchNeeded();
      }

    private void buParams_Click(object sender, RoutedEventArgs e)
      {
      // VarDef slots follow FccRedParam.ParIndex, the order of the dialog's five rows.
      DlgGenSearchParams dlg = new DlgGenSearchParams();
      dlg.Owner = Window.GetWindow(this);
      dlg.AParams = AFccRed.AParams;
      dlg.VarDef[(int)FccRedParam.ParIndex.DMaxDrop28d] = VariableHandler.DMaxDrop28d;
      dlg.VarDef[(int)FccRedParam.ParIndex.TempD] = VariableHandler.TempD;
      dlg.VarDef[(int)FccRedParam.ParIndex.KappaTemp] = VariableHandler.KappaTemp;
      dlg.VarDef[(int)FccRedParam.ParIndex.TimeD] = VariableHandler.TimeD;
      dlg.VarDef[(int)FccRedParam.ParIndex.KappaTime] = VariableHandler.KappaTime;
      // Anything but OK returns before AFccRed is touched again.
      if (dlg.ShowDialog() != true) return;
      // The dialog's values are applied with SetTo on AFccRed's own AParams. The results are then
      // invalidated because they were found with the old ranges.
      AFccRed.AParams.SetTo(dlg.AParams);
      AFccRed.InvalidateRes();
      }

    private void lbxResults_SelectionChanged(object sender, SelectionChangedEventArgs e)
      {
      // A cleared list reports -1, and both that and an unchanged index are ignored. This means
      // that refilling the list neither redraws the chart nor calls Changed.
      if (this.lbxResults.SelectedIndex < 0) return;
      if (this.AFccRed.SelIndex == this.lbxResults.SelectedIndex) return;
      this.AFccRed.SelIndex = this.lbxResults.SelectedIndex;
      this.SetupChart();
      AFccRed.Changed();
      }

    /// <summary>
    /// A lock or its value changes the search, so the results are invalidated, which also enables
    /// the value's box (NotifyInvalidatedData).
    /// </summary>
    private void chbLockDMaxDrop28d_Changed(object sender, RoutedEventArgs e)
      {
      // Returns when AFccRed already holds the box's state; an indeterminate box counts as
      // unchecked.
      if (AFccRed.LockDMaxDrop28d == (chbLockDMaxDrop28d.IsChecked == true)) return;
      AFccRed.LockDMaxDrop28d = chbLockDMaxDrop28d.IsChecked == true;
      AFccRed.InvalidateRes();
      }

    private void tbxDMaxDrop28dLocked_TELVINOValidate(object sender, RoutedEventArgs e)
      {
      // The setter lambda runs only for input the helper accepts: it stores the value, then
      // invalidates the results. When the helper returns false, the event is marked handled.
      if (!ProcessAndValidateInput<double>(ref prevDMaxDrop28d, tbxDMaxDrop28dLocked, () => AFccRed.DMaxDrop28dLocked,
        (double x) => { AFccRed.DMaxDrop28dLocked = x; AFccRed.InvalidateRes(); }, VariableHandler.DMaxDrop28d)) { e.Handled = true; }
      }

    private void chbLockTempD_Changed(object sender, RoutedEventArgs e)
      {
      // Same guard as for DMaxDrop28d: nothing is invalidated when the flag already matches.
      if (AFccRed.LockTempD == (chbLockTempD.IsChecked == true)) return;
      AFccRed.LockTempD = chbLockTempD.IsChecked == true;
      AFccRed.InvalidateRes();
      }

    private void tbxTempDLocked_TELVINOValidate(object sender, RoutedEventArgs e)
      {
      // Same pattern as the DMaxDrop28d box, with TempD's definition passed to the helper.
      if (!ProcessAndValidateInput<double>(ref prevTempD, tbxTempDLocked, () => AFccRed.TempDLocked,
        (double x) => { AFccRed.TempDLocked = x; AFccRed.InvalidateRes(); }, VariableHandler.TempD)) { e.Handled = true; }
      }

    private void chbLockKappaTemp_Changed(object sender, RoutedEventArgs e)
      {
      if (AFccRed.LockKappaTemp == (chbLockKappaTemp.IsChecked == true)) return;
      AFccRed.LockKappaTemp = chbLockKappaTemp.IsChecked == true;
      AFccRed.InvalidateRes();
      }

    private void tbxKappaTempLocked_TELVINOValidate(object sender, RoutedEventArgs e)
      {
      if (!ProcessAndValidateInput<double>(ref prevKappaTemp, tbxKappaTempLocked, () => AFccRed.KappaTempLocked,
        (double x) => { AFccRed.KappaTempLocked = x; AFccRed.InvalidateRes(); }, VariableHandler.KappaTemp)) { e.Handled = true; }
      }

    private void chbLockTimeD_Changed(object sender, RoutedEventArgs e)
      {
      if (AFccRed.LockTimeD == (chbLockTimeD.IsChecked == true)) return;
      AFccRed.LockTimeD = chbLockTimeD.IsChecked == true;
      AFccRed.InvalidateRes();
      }

    private void tbxTimeDLocked_TELVINOValidate(object sender, RoutedEventArgs e)
      {
      if (!ProcessAndValidateInput<double>(ref prevTimeD, tbxTimeDLocked, () => AFccRed.TimeDLocked,
        (double x) => { AFccRed.TimeDLocked = x; AFccRed.InvalidateRes(); }, VariableHandler.TimeD)) { e.Handled = true; }
      }

    private void chbLockKappaTime_Changed(object sender, RoutedEventArgs e)
      {
      // Same guard as the other four lock boxes.
      if (AFccRed.LockKappaTime == (chbLockKappaTime.IsChecked == true)) return;
      AFccRed.LockKappaTime = chbLockKappaTime.IsChecked == true;
      AFccRed.InvalidateRes();
      }

    private void tbxKappaTimeLocked_TELVINOValidate(object sender, RoutedEventArgs e)
      {
      // Same pattern as the other locked-value boxes, with KappaTime's definition passed to the
      // helper.
      if (!ProcessAndValidateInput<double>(ref prevKappaTime, tbxKappaTimeLocked, () => AFccRed.KappaTimeLocked,
        (double x) => { AFccRed.KappaTimeLocked = x; AFccRed.InvalidateRes(); }, VariableHandler.KappaTime)) { e.Handled = true; }
      }
    }
  }

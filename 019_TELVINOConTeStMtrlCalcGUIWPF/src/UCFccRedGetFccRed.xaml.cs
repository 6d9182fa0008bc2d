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
    public ConcreteMix Mix { get; private set; }

    private AdaptFccRed AFccRed => Mix.AFccRed.AdFccRed;

    public UCFccRedGetFccRed()
      {
      this.InitializeComponent();
      this.buSearch.Content = Xlator.XI("e84a31be-2446-43b4-851b-0ec3dc03e8ca", "Sök");
      this.buParams.Content = Xlator.XI("91dad783-32e2-4323-a016-45dff709d832", "Parametrar...");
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
      NewMixStructure();
      }

    public void NewMixStructure()
      {
      if (this.Mix == null) return;
      this.AFccRed.NotifyInvalidated += NotifyInvalidatedData;
      this.NotifyInvalidatedData();
      }

    public void NotifyInvalidatedData()
      {
      this.SetupList();
      this.SetupChart();
      this.buSearch.IsEnabled = this.AFccRed.SearchNeeded();
      }

    private void SetupList()
      {
      this.lbxResults.Items.Clear();
      if (this.AFccRed.SearchRes == null)
        return;
      for (int i = 0; i < this.AFccRed.SearchRes.Count; i++)
        this.lbxResults.Items.Add(String.Format(Xlator.XI("be15eaae-8503-4966-a6fb-f2583a43f960", "{0} (fel={1:E4})"),
          FccRedParam.FormatShort(this.AFccRed.SearchRes[i].X), this.AFccRed.SearchRes[i].Error));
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
      if (this.AFccRed.SelIndex < 0)
        {
        this.ucchrtResults.Data = diag;
        return;
        }
      this.AFccRed.SetupResCurves();
      foreach (AdaptFccRed.WBPoints wbp in this.AFccRed.WBP)
        {
        LinearFuncOfDouble pts = new LinearFuncOfDouble(true);
        wbp.ListPoint.ForEach(p => pts.Append(p.Te, p.Fcc));
        pts.Sort();
        diag.ListCurves.Add(new PBCurve(wbp.WB.Name, pts)
          {
          StyleDescr = new PBLineStyleDescr(Brushes.Blue.GetColorAsByteArray(), 1, PBLineStyleDescr.StyleNone, PBLineStyleDescr.MarkerType.XDisc)
          });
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
      AFccRed.AMix.Errors.Clear();
      PProvider.UpdateErrors();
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
      if (dlg.ShowDialog() != true) return;
      AFccRed.AParams.SetTo(dlg.AParams);
      AFccRed.InvalidateRes();
      }

    private void lbxResults_SelectionChanged(object sender, SelectionChangedEventArgs e)
      {
      if (this.lbxResults.SelectedIndex < 0) return;
      if (this.AFccRed.SelIndex == this.lbxResults.SelectedIndex) return;
      this.AFccRed.SelIndex = this.lbxResults.SelectedIndex;
      this.SetupChart();
      AFccRed.Changed();
      }
    }
  }

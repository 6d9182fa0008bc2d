/*
 * Fits the reference strength parameters of a MatFcc and shows the result. NewMixStructure, which
 * needs MixMatFcc set, subscribes NotifyInvalidatedData to AdRefFcc's invalidation and draws at
 * once. The chart depends on two fits: it places each water bath's points at maturity ages
 * computed from the maturity fit (AdMat) and overlays the chosen reference curve. A search in
 * DlgSearchNum and a pick in the list both redraw and then call Changed on the fit object.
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
  /// Fits the reference strength parameters (AdaptRefFcc) to the water baths' strength points at
  /// the maturity ages of the maturity fit.
  /// </summary>
  public partial class UCMatStrGetFcc : MyUC
    {
    /// <summary>
    /// Must be set before NewMixStructure.
    /// </summary>
    public MatFcc MixMatFcc { get; set; }

    /// <summary>
    /// Read through MixMatFcc on each use, so every handler needs MixMatFcc set.
    /// </summary>
    private AdaptRefFcc ARefFcc => MixMatFcc.AdRefFcc;

    public UCMatStrGetFcc()
      {
      this.InitializeComponent();
      this.buSearch.Content = Xlator.XI("e84a31be-2446-43b4-851b-0ec3dc03e8ca", "Sök");
      this.gbhrResults.Text = Xlator.XI("eb5f7486-bdc3-4cfc-b639-8700cb98dee4", "Resultat");
      this.ucchrtResults.LogXChoiceString = Xlator.XI("57148b66-0fc0-4c1b-b069-8bcfc08077a7", "Logaritmisk mognadsålder");
      this.ucchrtResults.MNSetParent(this);
      }

    private void OnLoaded(object sender, RoutedEventArgs e)
      {
      }

    public void NewMixStructure()
      {
      // Without a MatFcc nothing is subscribed or drawn, and the page keeps its previous content.
      if (this.MixMatFcc == null) return;
      this.ARefFcc.NotifyInvalidated += NotifyInvalidatedData;
      this.NotifyInvalidatedData();
      }

    public void NotifyInvalidatedData()
      {
      this.SetupList();
      this.SetupChart();
      this.buSearch.IsEnabled = this.ARefFcc.SearchNeeded();
      }

    private void SetupList()
      {
      this.lbxResults.Items.Clear();
      if (this.ARefFcc.SearchRes == null)
        return;
      for (int i = 0; i < this.ARefFcc.SearchRes.Count; i++)
        this.lbxResults.Items.Add(String.Format(Xlator.XI("be15eaae-8503-4966-a6fb-f2583a43f960", "{0} (fel={1:E4})"),
          FccParam.FormatShort(this.ARefFcc.SearchRes[i].X), this.ARefFcc.SearchRes[i].Error));
      // This selection comes back into lbxResults_SelectionChanged with the same index and is
      // ignored there.
      this.lbxResults.SelectedIndex = this.ARefFcc.SelIndex;
      }

    /// <summary>
    /// The fitted reference strength curve against maturity age, with each bath's points at the
    /// maturity age of the maturity parameters.
    /// </summary>
    private void SetupChart()
      {
      PBCurveDiag diag = new PBCurveDiag();
      diag.IsXTime = false;
      diag.Name = Xlator.XI("40fc6fae-5e3a-457a-882c-68243119ebfb", "Hållfasthet");
      diag.XDef = VariableHandler.teh;
      diag.YDef = VariableHandler.Fcc;
      // The maturity parameters come from the other fit of the same MatFcc. Without them, or
      // without a selected row, the chart has axes but no curves.
      MatParam mp = this.ARefFcc.AMatFcc.AdMat.GetMatParam();
      if (this.ARefFcc.SelIndex < 0 || mp == null)
        {
        this.ucchrtResults.Data = diag;
        return;
        }
      FccParam fp = this.ARefFcc.GetRefFccParam();
      double tmax = 1.0;
      foreach (AdaptRefFcc.WBPoints wbp in this.ARefFcc.WBP)
        {
        // Recomputes each point's maturity age te from the current maturity parameters, so the
        // plotted points follow the maturity fit even when this fit is unchanged.
        wbp.GetNewte(mp);
        LinearFuncOfDouble pts = new LinearFuncOfDouble(true);
        wbp.ListPoint.ForEach(p => { pts.Append(p.te, p.fcc); tmax = Math.Max(tmax, p.te); });
        pts.Sort();
        diag.ListCurves.Add(new PBCurve(wbp.WB.Name, pts)
          {
          StyleDescr = new PBLineStyleDescr(Brushes.Blue.GetColorAsByteArray(), 1, PBLineStyleDescr.StyleNone, PBLineStyleDescr.MarkerType.XDisc)
          });
        }
      // A selection can exist without reference parameters, and then only the bath points are
      // drawn. The curve runs from 1 to 1.1 times the largest te, which is at least 1.1.
      if (fp != null)
        diag.ListCurves.Add(new PBCurve(Xlator.XI("1e6fe123-ea5f-4cd9-981e-faad7bb9c8e1", "Anpassad kurva"), UCMatStrGetMat.SampleCurve(fp.FccRef, 1, tmax * 1.1))
          {
          StyleDescr = new PBLineStyleDescr(Brushes.Red.GetColorAsByteArray(), 1, PBLineStyleDescr.StyleSolid, PBLineStyleDescr.MarkerType.None)
          });
      this.ucchrtResults.Data = diag;
      }

    private void buSearch_Click(object sender, RoutedEventArgs e)
      {
      // Errors are cleared and redisplayed before CanSearch fills the mix's list again, so the
      // display holds only this check's errors.
      ARefFcc.AMix.Errors.Clear();
      PProvider.UpdateErrors();
      if (!ARefFcc.CanSearch(ARefFcc.AMix.Errors))
        {
        PProvider.UpdateErrors();
        MessageBox.Show(Xlator.XI("b86bca76-3be8-4d67-8fdb-e0b3e665da7c", "Kan inte anpassa. Se fellistan nedan."),
          Xlator.XI("b81f3bea-5f1a-451e-afac-56a54559111b", "Anpassa"), MessageBoxButton.OK, MessageBoxImage.Hand);
        return;
        }
      DlgSearchNum dlg = new DlgSearchNum();
      dlg.Owner = Window.GetWindow(this);
      dlg.ExtWorker = new DlgSearchNum.ExternalWorker(ARefFcc.Search);
      if (dlg.ShowDialog() == true)
        {
        this.SetupList();
        this.SetupChart();
        ARefFcc.Changed();
        }
      // This is re-evaluated whether the dialog was accepted or cancelled.
      this.buSearch.IsEnabled = this.ARefFcc.SearchNeeded();
      }

    private void lbxResults_SelectionChanged(object sender, SelectionChangedEventArgs e)
      {
      if (this.lbxResults.SelectedIndex < 0) return;
      if (this.ARefFcc.SelIndex == this.lbxResults.SelectedIndex) return;
      this.ARefFcc.SelIndex = this.lbxResults.SelectedIndex;
      this.SetupChart();
      ARefFcc.Changed();
      }
    }
  }

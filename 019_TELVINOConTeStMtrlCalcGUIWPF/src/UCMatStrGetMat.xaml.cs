/*
 * Fits the maturity parameters of a MatFcc and shows their effect. NewMixStructure, which needs
 * MixMatFcc set, subscribes NotifyInvalidatedData to AdMat's invalidation and draws the current
 * state. The chart places each water bath's strength points at the maturity ages the selected
 * parameters give them. It overlays the preliminary reference curve from AdPrelFcc of the same
 * MatFcc. SampleCurve turns a function into a drawable curve and is also called by the reference
 * strength and heat pages.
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
  /// Fits the maturity parameters (AdaptMat) to the water baths' strength points, like the
  /// preliminary strength page.
  /// </summary>
  public partial class UCMatStrGetMat : MyUC
    {
    /// <summary>
    /// Must be set before NewMixStructure.
    /// </summary>
    public MatFcc MixMatFcc { get; set; }

    private AdaptMat AMat => MixMatFcc.AdMat;

    public UCMatStrGetMat()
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
      // Without a MatFcc the page keeps its previous content and nothing is subscribed.
      if (this.MixMatFcc == null) return;
      this.AMat.NotifyInvalidated += NotifyInvalidatedData;
      this.NotifyInvalidatedData();
      }

    public void NotifyInvalidatedData()
      {
      this.SetupList();
      this.SetupChart();
      this.buSearch.IsEnabled = this.AMat.SearchNeeded();
      }

    private void SetupList()
      {
      this.lbxResults.Items.Clear();
      if (this.AMat.SearchRes == null)
        return;
      for (int i = 0; i < this.AMat.SearchRes.Count; i++)
        this.lbxResults.Items.Add(String.Format(Xlator.XI("be15eaae-8503-4966-a6fb-f2583a43f960", "{0} (fel={1:E4})"),
          MatParam.FormatShort(this.AMat.SearchRes[i].X), this.AMat.SearchRes[i].Error));
      // The resulting SelectionChanged carries AMat's own index and is ignored by the handler.
      this.lbxResults.SelectedIndex = this.AMat.SelIndex;
      }

    /// <summary>
    /// The preliminary strength curve against maturity age, with each bath's points placed at the
    /// maturity age that the chosen parameters give them.
    /// </summary>
    private void SetupChart()
      {
      PBCurveDiag diag = new PBCurveDiag();
      diag.IsXTime = false;
      diag.Name = Xlator.XI("40fc6fae-5e3a-457a-882c-68243119ebfb", "Hållfasthet");
      diag.XDef = VariableHandler.teh;
      diag.YDef = VariableHandler.Fcc;
      MatParam mp = this.AMat.GetMatParam();
      // A selected result and its parameters are both needed; otherwise only the axes are shown.
      if (this.AMat.SelIndex < 0 || mp == null)
        {
        this.ucchrtResults.Data = diag;
        return;
        }
      // The drawn curve belongs to the preliminary strength fit, not to this fit. When it is null,
      // only the bath points appear.
      FccParam fp = this.AMat.AMatFcc.AdPrelFcc.GetPrelFccParam();
      double tmax = 1.0;
      foreach (AdaptMat.WBPoints wbp in this.AMat.WBP)
        {
        // Each point's maturity age is recomputed from the selected parameters, so choosing
        // another row moves the points along the x axis.
        wbp.GetNewte(mp);
        LinearFuncOfDouble pts = new LinearFuncOfDouble(true);
        wbp.ListPoint.ForEach(p => { pts.Append(p.te, p.fcc); tmax = Math.Max(tmax, p.te); });
        pts.Sort();
        diag.ListCurves.Add(new PBCurve(wbp.WB.Name, pts)
          {
          StyleDescr = new PBLineStyleDescr(Brushes.Blue.GetColorAsByteArray(), 1, PBLineStyleDescr.StyleNone, PBLineStyleDescr.MarkerType.XDisc)
          });
        }
      if (fp != null)
        diag.ListCurves.Add(new PBCurve(Xlator.XI("1e6fe123-ea5f-4cd9-981e-faad7bb9c8e1", "Anpassad kurva"), SampleCurve(fp.FccRef, 1, tmax * 1.1))
          {
          StyleDescr = new PBLineStyleDescr(Brushes.Red.GetColorAsByteArray(), 1, PBLineStyleDescr.StyleSolid, PBLineStyleDescr.MarkerType.None)
          });
      this.ucchrtResults.Data = diag;
      }

    /// <summary>
    /// f sampled from tmin to tmax in 500 steps, as the preliminary strength page samples FccRef.
    /// </summary>
    internal static LinearFuncOfDouble SampleCurve(Func<double, double> f, double tmin, double tmax)
      {
      LinearFuncOfDouble lfd = new LinearFuncOfDouble(true);
      // For example, tmin 1 and tmax 44 give dt 0.086 and about 501 samples; the floating sum may
      // pass tmax and drop the last one. The callers pass tmin 1 and a tmax of at least 1.1, so dt
      // stays positive.
      double dt = (tmax - tmin) / 500;
      for (double ti = tmin; ti <= tmax; ti += dt)
        lfd.AddChange(ti, f(ti));
      return lfd;
      }

    private void buSearch_Click(object sender, RoutedEventArgs e)
      {
      AMat.AMix.Errors.Clear();
      PProvider.UpdateErrors();
      // CanSearch reports into the mix's error list, which was just cleared, and the second
      // UpdateErrors shows what it found.
      if (!AMat.CanSearch(AMat.AMix.Errors))
        {
        PProvider.UpdateErrors();
        MessageBox.Show(Xlator.XI("b86bca76-3be8-4d67-8fdb-e0b3e665da7c", "Kan inte anpassa. Se fellistan nedan."),
          Xlator.XI("b81f3bea-5f1a-451e-afac-56a54559111b", "Anpassa"), MessageBoxButton.OK, MessageBoxImage.Hand);
        return;
        }
      DlgSearchNum dlg = new DlgSearchNum();
      dlg.Owner = Window.GetWindow(this);
      // The dialog runs AMat.Search as its worker. Only an accepted dialog refreshes the list and
      // chart and calls AMat.Changed.
      dlg.ExtWorker = new DlgSearchNum.ExternalWorker(AMat.Search);
      if (dlg.ShowDialog() == true)
        {
        this.SetupList();
        this.SetupChart();
        AMat.Changed();
        }
      this.buSearch.IsEnabled = this.AMat.SearchNeeded();
      }

    private void lbxResults_SelectionChanged(object sender, SelectionChangedEventArgs e)
      {
      if (this.lbxResults.SelectedIndex < 0) return;
      if (this.AMat.SelIndex == this.lbxResults.SelectedIndex) return;
      this.AMat.SelIndex = this.lbxResults.SelectedIndex;
      this.SetupChart();
      AMat.Changed();
      }
    }
  }

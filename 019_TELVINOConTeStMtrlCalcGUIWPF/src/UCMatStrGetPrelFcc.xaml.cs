/*
 * Shows the result of a preliminary strength-curve fit held in an AdaptPrelFcc: a list of search
 * results, a chart of the selected fitted curve against the measured points, and a search button.
 * NewMixStructure attaches to the data's invalidation event, and both it and that event rebuild
 * the list and chart and update the button. The search button checks the preconditions, runs
 * AdaptPrelFcc.Search inside DlgSearchNum, and refreshes the display on success. Choosing a list
 * row changes APrelFcc.SelIndex, redraws the chart and reports the change.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using TELVINO.ConTeSt.MtrlCalcBO;
using TELVINO.ConTeSt.PlotBaseBO;
using TELVINO.ConTeSt.PlotBaseGUIWPF;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Misc;

namespace TELVINO.ConTeSt.MtrlCalcGUIWPF
  {
  public partial class UCMatStrGetPrelFcc : MyUC
    {
    public AdaptPrelFcc APrelFcc
      {
      get;
      set;
      }

    public UCMatStrGetPrelFcc()
      {
      this.InitializeComponent();
      this.ucchrtResults.MNSetParent(this);

      this.buSearch.Content = Xlator.XI("e84a31be-2446-43b4-851b-0ec3dc03e8ca", "Sök");
      this.gbhrResults.Text = Xlator.XI("eb5f7486-bdc3-4cfc-b639-8700cb98dee4", "Resultat");

      // Sets the label of the embedded diagram's log-X check box.
      this.ucchrtResults.LogXChoiceString = Xlator.XI("57148b66-0fc0-4c1b-b069-8bcfc08077a7", "Logaritmisk mognadsålder");
      this.ucchrtResults.MNSetParent(this);
      }

    private void OnLoaded(object sender, RoutedEventArgs e)
      {
      }

    public void NewMixStructure()
      {
      // Nothing is shown or subscribed until an AdaptPrelFcc has been assigned.
      if (this.APrelFcc == null) return;
      this.APrelFcc.NotifyInvalidated += NotifyInvalidatedData;

      this.SetupList();
      this.SetupChart();
      this.buSearch.IsEnabled = this.APrelFcc.SearchNeeded();
      }

    public void NotifyInvalidatedData()
      {
      this.SetupList();
      this.SetupChart();
      this.buSearch.IsEnabled = this.APrelFcc.SearchNeeded();
      }

    /// <summary>
    /// One row per search result: the fitted parameters in short form and the error in E4 notation,
    /// e.g. an error of 0.00123 shows as 1.2300E-003.
    /// </summary>
    private void SetupList()
      {
      this.lbxResults.Items.Clear();
      if (this.APrelFcc.SearchRes == null)
        return;
      for (int i = 0; i < this.APrelFcc.SearchRes.Count; i++)
        {
        this.lbxResults.Items.Add(
          String.Format(Xlator.XI("be15eaae-8503-4966-a6fb-f2583a43f960", "{0} (fel={1:E4})"),
          FccParam.FormatShort(this.APrelFcc.SearchRes[i].X),
          this.APrelFcc.SearchRes[i].Error));
        }
      // The list row is selected from the model. The SelectionChanged this raises returns early
      // because the indexes already match.
      this.lbxResults.SelectedIndex = this.APrelFcc.SelIndex;
      }

    private void SetupChart()
      {
      this.ucchrtResults.Data = null;

      // The X axis shows the values defined by VariableHandler.teh and the Y axis shows Fcc. With
      // no selected result, the diagram is shown without curves.
      PBCurveDiag diag = new PBCurveDiag();
      diag.IsXTime = false;
      diag.Name = Xlator.XI("40fc6fae-5e3a-457a-882c-68243119ebfb", "Hållfasthet");
      diag.XDef = VariableHandler.teh;
      diag.YDef = VariableHandler.Fcc;

      if (this.APrelFcc.SelIndex < 0)
        {
        this.ucchrtResults.Data = diag;
        return;
        }
      FccParam fm = new FccParam(this.APrelFcc.SearchRes[this.APrelFcc.SelIndex].X[0], this.APrelFcc.SearchRes[this.APrelFcc.SelIndex].X[1], this.APrelFcc.SearchRes[this.APrelFcc.SelIndex].X[2]);

      // The curve runs from X = 1 to 10% past the last measured X in steps of one five-hundredth
      // of that span. Example: a last X of 28 gives Tmax 30.8 and dt 0.0596, about 500 samples. If
      // Tmax is below 1, the curve gets no points.
      double Tmax = this.APrelFcc.UsedPoints[this.APrelFcc.UsedPoints.Count - 1].X; // Skall alltid vara sista inskrivna punkt..
      Tmax = Tmax * 1.1; // Lite extra marginal
      double dt = (Tmax - 1) / 500;
      double ti = 1;
      LinearFuncOfDouble lfd = new LinearFuncOfDouble(true);
      while (ti <= Tmax)
        {
        double el = fm.FccRef(ti);
        lfd.AddChange(ti, el);
        ti = ti + dt;
        }

      // Lägg in i kurvserien.
      diag.ListCurves.Add(new PBCurve(Xlator.XI("1e6fe123-ea5f-4cd9-981e-faad7bb9c8e1", "Anpassad kurva"), lfd)
      {
      StyleDescr = new PBLineStyleDescr(Brushes.Red.GetColorAsByteArray(), 1, PBLineStyleDescr.StyleSolid, PBLineStyleDescr.MarkerType.Disc)
      }
      );

      // The measured points are drawn as markers only, with no connecting line.
      diag.ListCurves.Add(new PBCurve(Xlator.XI("aed26831-7067-4765-804a-bcc66c7315cf", "Uppmätta värden"), this.APrelFcc.GetUsedPointsAsFunc())
      {
      StyleDescr = new PBLineStyleDescr(Brushes.Blue.GetColorAsByteArray(), 1, PBLineStyleDescr.StyleNone, PBLineStyleDescr.MarkerType.XDisc)
      }
      );
      this.ucchrtResults.Data = diag;
      }

    /// <summary>
    /// Errors are cleared and the shown list refreshed first; CanSearch then fills AMix.Errors, and
    /// the second refresh shows them.
    /// </summary>
    private void buSearch_Click(object sender, RoutedEventArgs e)
      {
      // Anropa beräkningen här med direktåterställning av fel först.
      APrelFcc.AMix.Errors.Clear();
      PProvider.UpdateErrors();
      if (!APrelFcc.CanSearch(APrelFcc.AMix.Errors))
        {
        PProvider.UpdateErrors();
        MessageBox.Show(Xlator.XI("b86bca76-3be8-4d67-8fdb-e0b3e665da7c", "Kan inte anpassa. Se fellistan nedan."), 
          Xlator.XI("b81f3bea-5f1a-451e-afac-56a54559111b", "Anpassa"), MessageBoxButton.OK, MessageBoxImage.Hand);
        return;
        }
      DlgSearchNum dlg = new DlgSearchNum();
      dlg.Owner = Window.GetWindow(this);
      dlg.ExtWorker = new DlgSearchNum.ExternalWorker(APrelFcc.Search);
      bool? bull = dlg.ShowDialog();
      // Only a dialog closed with true refreshes the results and signals Changed; otherwise only
      // the button state is updated.
      if (bull == true)
        {
        this.SetupList();
        this.SetupChart();
        this.buSearch.IsEnabled = this.APrelFcc.SearchNeeded();
        APrelFcc.Changed();
        }
      else
        {
        this.buSearch.IsEnabled = this.APrelFcc.SearchNeeded();
        }


      }

    private void lbxResults_SelectionChanged(object sender, SelectionChangedEventArgs e)
      {
      // A cleared selection (-1) and re-selection of the current row are ignored, so neither
      // redraws the chart nor signals a change.
      if (this.lbxResults.SelectedIndex < 0) return;
      if (this.APrelFcc.SelIndex == this.lbxResults.SelectedIndex) return;
      this.APrelFcc.SelIndex = this.lbxResults.SelectedIndex;
      this.SetupChart();
      APrelFcc.Changed();
      }
    }
  }

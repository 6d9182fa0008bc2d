/*
 * Fits the free movement parameters held by Adfm, which the caller sets instead of passing a mix.
 * NewMixStructure subscribes NotifyInvalidatedData to Adfm's NotifyInvalidated and draws. Prepare
 * checks CanAdapt and runs PrepareForAdapt on Adfm.FM. Search runs Adfm.Search in DlgSearchNum,
 * and the list selection sets Adfm.SelIndex, which chooses the parameters drawn. Prepare stays
 * enabled until FM is prepared, and Search follows SearchNeeded.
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
  /// Fits the free movement parameters (AdaptFreeMovement): Prepare readies the samples like the
  /// stress page does, Search runs the fit, and the diagram shows each sample's measured and
  /// calculated movement.
  /// </summary>
  public partial class UCFreeMovementGet : MyMechUC
    {
    /// <summary>
    /// Must be set before NewMixStructure.
    /// </summary>
    public AdaptFreeMovement Adfm { get; set; }

    public UCFreeMovementGet()
      {
      this.InitializeComponent();
      this.buPrepare.Content = Xlator.XI("0affb1a4-9923-4b4f-a8ad-5ecaf19a2225", "Förbered");
      this.buSearch.Content = Xlator.XI("e84a31be-2446-43b4-851b-0ec3dc03e8ca", "Sök");
      this.gbhrResults.Text = Xlator.XI("eb5f7486-bdc3-4cfc-b639-8700cb98dee4", "Resultat");
      this.ucchrtResults.MNSetParent(this);
      }

    private void OnLoaded(object sender, RoutedEventArgs e)
      {
      }

    public void NewMixStructure()
      {
      // With no Adfm nothing is subscribed or drawn; the other methods use Adfm without a null
      // check.
      if (this.Adfm == null) return;
      this.Adfm.NotifyInvalidated += NotifyInvalidatedData;
      this.NotifyInvalidatedData();
      }

    public void NotifyInvalidatedData()
      {
      this.SetupList();
      this.SetupChart();
      // Prepare is offered only while the samples are not yet prepared.
      this.buPrepare.IsEnabled = !this.Adfm.FM.IsPreparedForAdapt;
      this.buSearch.IsEnabled = this.Adfm.SearchNeeded();
      }

    private void SetupList()
      {
      this.lbxResults.Items.Clear();
      if (this.Adfm.SearchRes == null)
        return;
      // Each entry shows the parameters in short form, formatted with AlfaHCEqual as well, and the
      // error in E4 notation.
      for (int i = 0; i < this.Adfm.SearchRes.Count; i++)
        this.lbxResults.Items.Add(String.Format(Xlator.XI("be15eaae-8503-4966-a6fb-f2583a43f960", "{0} (fel={1:E4})"),
          FreeMovementParam.FormatShort(this.Adfm.SearchRes[i].X, this.Adfm.AlfaHCEqual), this.Adfm.SearchRes[i].Error));
      this.lbxResults.SelectedIndex = this.Adfm.SelIndex;
      }

    /// <summary>
    /// Measured (blue) and calculated (red) movement of every prepared sample, against maturity age.
    /// </summary>
    private void SetupChart()
      {
      PBCurveDiag diag = new PBCurveDiag();
      diag.IsXTime = false;
      diag.Name = VariableHandler.StrainU.Name;
      diag.XDef = VariableHandler.ted;
      diag.YDef = VariableHandler.StrainU;
      // Parameters come from the selected fit. Without a selection, or before preparation, the
      // diagram has axes only.
      FreeMovementParam fmp = this.Adfm.SelIndex >= 0 ? this.Adfm.GetFreeMovementParam() : null;
      if (fmp != null && this.Adfm.FM.IsPreparedForAdapt)
        {
        // AutogenDefSamples come first, then AutogenDefTempSamples, with two curves per sample.
        this.Adfm.FM.AutogenDefSamples.ForEach(s => AddCurves(diag, s, fmp));
        this.Adfm.FM.AutogenDefTempSamples.ForEach(s => AddCurves(diag, s, fmp));
        }
      this.ucchrtResults.Data = diag;
      }

    private static void AddCurves(PBCurveDiag diag, FreeMovementSample s, FreeMovementParam fmp)
      {
      // Both the measured and the calculated curve are obtained with the selected parameters fmp.
      diag.ListCurves.Add(new PBCurve(s.Name + ", " + Xlator.XI("dae52c1b-8d0b-4bad-95ed-22783430fb55", "mätt"), s.GetMeasuredTotalRel(fmp))
        {
        StyleDescr = new PBLineStyleDescr(Brushes.Blue.GetColorAsByteArray(), 1, PBLineStyleDescr.StyleSolid, PBLineStyleDescr.MarkerType.None)
        });
      diag.ListCurves.Add(new PBCurve(s.Name + ", " + Xlator.XI("36f8ab78-4dc5-494d-b0da-6532d8756882", "anpassad"), s.GetCalculatedTotalRel(fmp))
        {
        StyleDescr = new PBLineStyleDescr(Brushes.Red.GetColorAsByteArray(), 1, PBLineStyleDescr.StyleSolid, PBLineStyleDescr.MarkerType.None)
        });
      }

    private void buPrepare_Click(object sender, RoutedEventArgs e)
      {
      // Errors go to the mix that owns FM, and that list is what UpdateErrors shows.
      ConcreteMix mix = Adfm.FM.AMix;
      mix.Errors.Clear();
      PProvider.UpdateErrors();
      // CanAdapt fills mix.Errors with its reasons, which are shown before the message box.
      if (!Adfm.FM.CanAdapt(mix.Errors))
        {
        PProvider.UpdateErrors();
        MessageBox.Show(Xlator.XI("34da3c0c-3b36-4ac4-9fe1-58daf5875f74", "Kan inte förbereda. Se fellistan nedan."),
          Xlator.XI("324aea7d-73ca-41a1-9b43-2daf0098947d", "Förbered"), MessageBoxButton.OK, MessageBoxImage.Error);
        return;
        }
      Adfm.FM.PrepareForAdapt();
      // The page is refreshed directly, then Changed is called.
      this.NotifyInvalidatedData();
      Adfm.Changed();
      }

    private void buSearch_Click(object sender, RoutedEventArgs e)
      {
      ConcreteMix mix = Adfm.FM.AMix;
      mix.Errors.Clear();
      PProvider.UpdateErrors();
      // Same check as on the strength reduction page: reasons are collected in mix.Errors and
      // shown before the message.
      if (!Adfm.CanSearch(mix.Errors))
        {
        PProvider.UpdateErrors();
        MessageBox.Show(Xlator.XI("b86bca76-3be8-4d67-8fdb-e0b3e665da7c", "Kan inte anpassa. Se fellistan nedan."),
          Xlator.XI("b81f3bea-5f1a-451e-afac-56a54559111b", "Anpassa"), MessageBoxButton.OK, MessageBoxImage.Hand);
        return;
        }
      DlgSearchNum dlg = new DlgSearchNum();
      dlg.Owner = Window.GetWindow(this);
      dlg.ExtWorker = new DlgSearchNum.ExternalWorker(Adfm.Search);
      if (dlg.ShowDialog() == true)
        {
        this.SetupList();
        this.SetupChart();
        Adfm.Changed();
        }
      this.buSearch.IsEnabled = this.Adfm.SearchNeeded();
      }

    private void lbxResults_SelectionChanged(object sender, SelectionChangedEventArgs e)
      {
      // Ignores a cleared list and an unchanged index, so refilling the list neither redraws nor
      // calls Changed.
      if (this.lbxResults.SelectedIndex < 0) return;
      if (this.Adfm.SelIndex == this.lbxResults.SelectedIndex) return;
      this.Adfm.SelIndex = this.lbxResults.SelectedIndex;
      this.SetupChart();
      Adfm.Changed();
      }
    }
  }

/*
 * Lets the user prepare the creep data and then fit the E-modulus development held by AEmod.
 * NewMixStructure subscribes to AEmod's invalidation event and fills the page.
 * NotifyInvalidatedData rebuilds the candidate list and the chart. It enables Prepare only while
 * the creep data are unprepared, and Search only while AEmod reports that a search is needed. Each
 * button first clears and checks the mix's error list and shows a message if the check fails.
 * Choosing a list row stores it as AEmod.SelIndex, redraws the chart and calls Changed.
 */
using System;
using System.Linq;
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
  /// Fits the E-modulus development (AdaptEmodulus) to the loaded samples' moduli, like the
  /// preliminary strength page: Prepare readies the creep data like the free movement page does.
  /// </summary>
  public partial class UCCreepGetEmodulus : MyMechUC
    {
    /// <summary>
    /// Must be set before NewMixStructure.
    /// </summary>
    public AdaptEmodulus AEmod { get; set; }

    public UCCreepGetEmodulus()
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
      if (this.AEmod == null) return;
      this.AEmod.NotifyInvalidated += NotifyInvalidatedData;
      this.NotifyInvalidatedData();
      }

    public void NotifyInvalidatedData()
      {
      this.SetupList();
      this.SetupChart();
      // Prepare is offered only while the creep object reports that it is not prepared for
      // adaptation.
      this.buPrepare.IsEnabled = !this.AEmod.ACreep.IsPreparedForAdapt;
      this.buSearch.IsEnabled = this.AEmod.SearchNeeded();
      }

    private void SetupList()
      {
      this.lbxResults.Items.Clear();
      if (this.AEmod.SearchRes == null)
        return;
      for (int i = 0; i < this.AEmod.SearchRes.Count; i++)
        this.lbxResults.Items.Add(String.Format(Xlator.XI("be15eaae-8503-4966-a6fb-f2583a43f960", "{0} (fel={1:E4})"),
          EmodulusParam.FormatShort(this.AEmod.SearchRes[i].X), this.AEmod.SearchRes[i].Error));
      // Restoring the stored index raises SelectionChanged. That handler returns early because
      // SelIndex already matches, so no change is reported.
      this.lbxResults.SelectedIndex = this.AEmod.SelIndex;
      }

    /// <summary>
    /// The samples' moduli and the fitted E(te), against maturity age in days.
    /// </summary>
    private void SetupChart()
      {
      PBCurveDiag diag = new PBCurveDiag();
      diag.IsXTime = false;
      diag.Name = VariableHandler.Emodulus.Name;
      diag.XDef = VariableHandler.ted;
      diag.YDef = VariableHandler.Emodulus;
      EmodulusParam ep = this.AEmod.GetEmodulusParam();
      // With no parameters or no used points, the empty diagram is still assigned, which clears
      // any earlier curves. This also keeps Max below from running on an empty list.
      if (ep == null || this.AEmod.UsedPoints.Count == 0)
        {
        this.ucchrtResults.Data = diag;
        return;
        }
      // The curve is sampled to 10% past the latest used age. For example, points up to 56 days
      // give tmax = 61.6.
      double tmax = this.AEmod.UsedPoints.Max(p => p.X) * 1.1;
      diag.ListCurves.Add(new PBCurve(Xlator.XI("1e6fe123-ea5f-4cd9-981e-faad7bb9c8e1", "Anpassad kurva"), UCMatStrGetMat.SampleCurve(ep.E, ep.TimeS, tmax))
        {
        StyleDescr = new PBLineStyleDescr(Brushes.Red.GetColorAsByteArray(), 1, PBLineStyleDescr.StyleSolid, PBLineStyleDescr.MarkerType.None)
        });
      diag.ListCurves.Add(new PBCurve(Xlator.XI("aed26831-7067-4765-804a-bcc66c7315cf", "Uppmätta värden"), this.AEmod.GetUsedPointsAsFunc())
        {
        StyleDescr = new PBLineStyleDescr(Brushes.Blue.GetColorAsByteArray(), 1, PBLineStyleDescr.StyleNone, PBLineStyleDescr.MarkerType.XDisc)
        });
      this.ucchrtResults.Data = diag;
      }

    private void buPrepare_Click(object sender, RoutedEventArgs e)
      {
      ConcreteMix mix = AEmod.ACreep.AMix;
      mix.Errors.Clear();
      PProvider.UpdateErrors();
      if (!AEmod.ACreep.CanAdapt(mix.Errors))
        {
        PProvider.UpdateErrors();
        MessageBox.Show(Xlator.XI("34da3c0c-3b36-4ac4-9fe1-58daf5875f74", "Kan inte förbereda. Se fellistan nedan."),
          Xlator.XI("324aea7d-73ca-41a1-9b43-2daf0098947d", "Förbered"), MessageBoxButton.OK, MessageBoxImage.Error);
        return;
        }
      // Preparation runs on the creep object rather than on AEmod. The page is then refreshed so
      // that the Prepare button reflects the new prepared state.
      AEmod.ACreep.PrepareForAdapt();
      this.NotifyInvalidatedData();
      AEmod.Changed();
      }

    private void buSearch_Click(object sender, RoutedEventArgs e)
      {
      ConcreteMix mix = AEmod.ACreep.AMix;
      mix.Errors.Clear();
      PProvider.UpdateErrors();
      if (!AEmod.CanSearch(mix.Errors))
        {
        PProvider.UpdateErrors();
        MessageBox.Show(Xlator.XI("b86bca76-3be8-4d67-8fdb-e0b3e665da7c", "Kan inte anpassa. Se fellistan nedan."),
          Xlator.XI("b81f3bea-5f1a-451e-afac-56a54559111b", "Anpassa"), MessageBoxButton.OK, MessageBoxImage.Hand);
        return;
        }
      DlgSearchNum dlg = new DlgSearchNum();
      dlg.Owner = Window.GetWindow(this);
      dlg.ExtWorker = new DlgSearchNum.ExternalWorker(AEmod.Search);
      // Only a confirmed dialog refreshes the list and chart and calls Changed; the Search button
      // state is updated in either case.
      if (dlg.ShowDialog() == true)
        {
        this.SetupList();
        this.SetupChart();
        AEmod.Changed();
        }
      this.buSearch.IsEnabled = this.AEmod.SearchNeeded();
      }

    private void lbxResults_SelectionChanged(object sender, SelectionChangedEventArgs e)
      {
      // An index of -1 occurs while the list is cleared, and equal indices come from SetupList
      // restoring the stored choice. Both are ignored, so neither overwrites SelIndex nor reports
      // a change.
      if (this.lbxResults.SelectedIndex < 0) return;
      if (this.AEmod.SelIndex == this.lbxResults.SelectedIndex) return;
      this.AEmod.SelIndex = this.lbxResults.SelectedIndex;
      this.SetupChart();
      AEmod.Changed();
      }
    }
  }

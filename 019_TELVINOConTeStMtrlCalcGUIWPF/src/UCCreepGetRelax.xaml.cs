/*
 * Shows the relaxation spectra of the AdaptRelax in ARel and lets the user recompute them.
 * NewMixStructure subscribes to ARel's invalidation event and fills the page.
 * NotifyInvalidatedData lists the result lines produced by ARel.GetRes and redraws the chart, both
 * only once Relax exists. The search button is enabled while ARel reports that a search is needed.
 * A click checks the mix's errors, runs Search directly, refreshes the page and then calls
 * Changed.
 */
using System;
using System.Collections.Generic;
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
  /// Computes the relaxation spectra (AdaptRelax) from the E-modulus and A-functions. The list
  /// shows the result lines, the diagram one relaxation curve per age.
  /// </summary>
  public partial class UCCreepGetRelax : MyMechUC
    {
    /// <summary>
    /// Must be set before NewMixStructure.
    /// </summary>
    public AdaptRelax ARel { get; set; }

    public UCCreepGetRelax()
      {
      this.InitializeComponent();
      this.buSearch.Content = Xlator.XI("e84a31be-2446-43b4-851b-0ec3dc03e8ca", "Sök");
      this.gbhrResults.Text = Xlator.XI("eb5f7486-bdc3-4cfc-b639-8700cb98dee4", "Resultat");
      this.ucchrtResults.MNSetParent(this);
      }

    private void OnLoaded(object sender, RoutedEventArgs e)
      {
      }

    public void NewMixStructure()
      {
      if (this.ARel == null) return;
      this.ARel.NotifyInvalidated += NotifyInvalidatedData;
      this.NotifyInvalidatedData();
      }

    public void NotifyInvalidatedData()
      {
      this.lbxResults.Items.Clear();
      // Before any spectra exist, the list stays empty and the chart has no curves.
      if (this.ARel.Relax != null)
        {
        List<string> ls = new List<string>();
        // GetRes fills the string list, and each line then becomes one list box row.
        this.ARel.GetRes(ls);
        ls.ForEach(s => this.lbxResults.Items.Add(s));
        }
      this.SetupChart();
      this.buSearch.IsEnabled = this.ARel.SearchNeeded();
      }

    private void SetupChart()
      {
      PBCurveDiag diag = new PBCurveDiag();
      diag.IsXTime = false;
      diag.Name = VariableHandler.Relaxation.Name;
      diag.XDef = VariableHandler.LoadDuration;
      diag.YDef = VariableHandler.Relaxation;
      // One curve per age, labelled with that age and its unit, plotted against load duration.
      if (this.ARel.Relax != null)
        for (int ai = 0; ai < this.ARel.Relax.NumberOfAges; ai++)
          diag.ListCurves.Add(new PBCurve(VariableHandler.Age.FormatWithUnit(this.ARel.Relax.Ages[ai]), this.ARel.Relax.GetRelaxCurve(ai)));
      this.ucchrtResults.Data = diag;
      }

    /// <summary>
    /// The spectra are computed directly, without the search dialog.
    /// </summary>
    private void buSearch_Click(object sender, RoutedEventArgs e)
      {
      ConcreteMix mix = ARel.ACreep.AMix;
      mix.Errors.Clear();
      PProvider.UpdateErrors();
      // Errors are cleared and displayed before the check and displayed again after it, so only
      // this check's errors are shown.
      if (!ARel.CanSearch(mix.Errors))
        {
        PProvider.UpdateErrors();
        MessageBox.Show(Xlator.XI("b86bca76-3be8-4d67-8fdb-e0b3e665da7c", "Kan inte anpassa. Se fellistan nedan."),
          Xlator.XI("b81f3bea-5f1a-451e-afac-56a54559111b", "Anpassa"), MessageBoxButton.OK, MessageBoxImage.Hand);
        return;
        }
      ARel.Search();
      this.NotifyInvalidatedData();
      ARel.Changed();
      }

    private void lbxResults_SelectionChanged(object sender, SelectionChangedEventArgs e)
      {
      }
    }
  }

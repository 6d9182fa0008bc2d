/*
 * Shows the A-values computed for each age of a creep object and lets the user recompute them.
 * NewMixStructure subscribes to the AValues invalidation event and fills the page.
 * NotifyInvalidatedData rebuilds the age list, then the chart, then the button state. The chart
 * follows the list's selection, so filling the list and selecting its first row already draws that
 * age.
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
  /// Computes the A-values of every age (AdaptAValues, one AdaptAVAge each). The list holds one
  /// age per row; the diagram shows the chosen age's compliance curves and the fitted one.
  /// </summary>
  public partial class UCCreepGetAValues : MyMechUC
    {
    /// <summary>
    /// Must be set before NewMixStructure.
    /// </summary>
    public Creep ACreep { get; set; }

    /// <summary>
    /// Evaluated through ACreep on every access, so ACreep must be set before any method that uses
    /// it.
    /// </summary>
    private AdaptAValues AValues => ACreep.AValues;

    public UCCreepGetAValues()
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
      if (this.ACreep == null) return;
      this.AValues.NotifyInvalidated += NotifyInvalidatedData;
      this.NotifyInvalidatedData();
      }

    public void NotifyInvalidatedData()
      {
      this.SetupList();
      this.SetupChart();
      this.buSearch.IsEnabled = this.AValues.SearchNeeded();
      }

    private void SetupList()
      {
      this.lbxResults.Items.Clear();
      // One row per age, with its E-modulus and both A-values, each formatted by its own variable
      // definition.
      foreach (AdaptAVAge age in this.AValues.ListAges)
        this.lbxResults.Items.Add(String.Format("{0}: E={1}, A1={2}, A2={3}", age.CAge.Name,
          VariableHandler.Emodulus.Format(age.Emodulus), VariableHandler.AValue.Format(age.A1), VariableHandler.AValue.Format(age.A2)));
      // Selecting the first row raises SelectionChanged, which draws that age's curves. An empty
      // list leaves the selection at -1 and the chart without curves.
      if (this.lbxResults.Items.Count > 0)
        this.lbxResults.SelectedIndex = 0;
      }

    /// <summary>
    /// The chosen age's measured compliance per loaded sample and the compliance function of its
    /// A-values, against load duration in days.
    /// </summary>
    private void SetupChart()
      {
      PBCurveDiag diag = new PBCurveDiag();
      diag.IsXTime = false;
      diag.Name = VariableHandler.Compliance.Name;
      diag.XDef = VariableHandler.LoadDuration;
      diag.YDef = VariableHandler.Compliance;
      int sel = this.lbxResults.SelectedIndex;
      // With nothing selected (-1), the diagram is still assigned but holds no curves.
      if (sel >= 0 && sel < this.AValues.ListAges.Count)
        {
        AdaptAVAge age = this.AValues.ListAges[sel];
        // One blue curve per loaded sample, numbered from 1 in the legend, followed by the red
        // curve of the fitted compliance function.
        for (int i = 0; i < age.SampleCount; i++)
          diag.ListCurves.Add(new PBCurve(String.Format(Xlator.XI("068337df-9646-4be6-be0e-5c47d96dbb5d", "Belastad provkropp {0}"), i + 1), age.GetSampleFunc(i))
            {
            StyleDescr = new PBLineStyleDescr(Brushes.Blue.GetColorAsByteArray(), 1, PBLineStyleDescr.StyleSolid, PBLineStyleDescr.MarkerType.None)
            });
        diag.ListCurves.Add(new PBCurve(Xlator.XI("1e6fe123-ea5f-4cd9-981e-faad7bb9c8e1", "Anpassad kurva"), age.GetAdaptedFunc())
          {
          StyleDescr = new PBLineStyleDescr(Brushes.Red.GetColorAsByteArray(), 1, PBLineStyleDescr.StyleSolid, PBLineStyleDescr.MarkerType.None)
          });
        }
      this.ucchrtResults.Data = diag;
      }

    /// <summary>
    /// The A-values are computed directly, without the search dialog.
    /// </summary>
    private void buSearch_Click(object sender, RoutedEventArgs e)
      {
      ConcreteMix mix = ACreep.AMix;
      mix.Errors.Clear();
      // Errors are cleared and displayed before the check and displayed again after it, so only
      // this check's errors are shown.
      PProvider.UpdateErrors();
      if (!AValues.CanSearch(mix.Errors))
        {
        PProvider.UpdateErrors();
        MessageBox.Show(Xlator.XI("b86bca76-3be8-4d67-8fdb-e0b3e665da7c", "Kan inte anpassa. Se fellistan nedan."),
          Xlator.XI("b81f3bea-5f1a-451e-afac-56a54559111b", "Anpassa"), MessageBoxButton.OK, MessageBoxImage.Hand);
        return;
        }
      // Search runs directly on the calling thread. The page is then rebuilt from the new values
      // before Changed is called.
      AValues.Search();
      this.NotifyInvalidatedData();
      AValues.Changed();
      }

    private void lbxResults_SelectionChanged(object sender, SelectionChangedEventArgs e)
      {
      this.SetupChart();
      }
    }
  }

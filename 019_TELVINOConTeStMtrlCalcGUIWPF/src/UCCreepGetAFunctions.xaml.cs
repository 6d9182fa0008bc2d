/*
 * Lets the user fit the two A-functions held by ACreep (AA1Func and AA2Func) and choose among each
 * one's search results. NewMixStructure subscribes to both functions' invalidation events and then
 * fills the page at once. NotifyInvalidatedData rebuilds both result lists, the shared chart and
 * the two search buttons from the current model. A search button first clears and checks the mix's
 * error list, then runs the function's Search inside the numeric search dialog. Picking a list row
 * writes the index back to that function, redraws the chart and calls Changed.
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
  /// Fits the A1 and A2 functions of age (AdaptAFunc) to the A-values of the ages, one list per
  /// function and one diagram for both.
  /// </summary>
  public partial class UCCreepGetAFunctions : MyMechUC
    {
    /// <summary>
    /// Must be set before NewMixStructure.
    /// </summary>
    public Creep ACreep { get; set; }

    public UCCreepGetAFunctions()
      {
      this.InitializeComponent();
      this.buSearchA1.Content = Xlator.XI("e84a31be-2446-43b4-851b-0ec3dc03e8ca", "Sök") + " A1";
      this.buSearchA2.Content = Xlator.XI("e84a31be-2446-43b4-851b-0ec3dc03e8ca", "Sök") + " A2";
      this.gbhrResultsA1.Text = Xlator.XI("eb5f7486-bdc3-4cfc-b639-8700cb98dee4", "Resultat") + " A1";
      this.gbhrResultsA2.Text = Xlator.XI("eb5f7486-bdc3-4cfc-b639-8700cb98dee4", "Resultat") + " A2";
      this.ucchrtResults.MNSetParent(this);
      }

    private void OnLoaded(object sender, RoutedEventArgs e)
      {
      }

    public void NewMixStructure()
      {
      // Without a creep object nothing is subscribed and the page is left as built, since
      // everything below reads ACreep.
      if (this.ACreep == null) return;
      this.ACreep.AA1Func.NotifyInvalidated += NotifyInvalidatedData;
      this.ACreep.AA2Func.NotifyInvalidated += NotifyInvalidatedData;
      // Fills the page immediately, because the subscriptions only fire on later invalidations.
      this.NotifyInvalidatedData();
      }

    public void NotifyInvalidatedData()
      {
      SetupList(ACreep.AA1Func, lbxResultsA1);
      SetupList(ACreep.AA2Func, lbxResultsA2);
      this.SetupChart();
      // A search button is enabled only while its function reports that a new search is needed.
      this.buSearchA1.IsEnabled = ACreep.AA1Func.SearchNeeded();
      this.buSearchA2.IsEnabled = ACreep.AA2Func.SearchNeeded();
      }

    private static void SetupList(AdaptAFunc af, ListBox lbx)
      {
      lbx.Items.Clear();
      if (af.SearchRes == null)
        return;
      // One row per search candidate, showing its short parameter text and its error in E4 form.
      // For example, an error of 0.000123 is shown as 1.2300E-004.
      for (int i = 0; i < af.SearchRes.Count; i++)
        lbx.Items.Add(String.Format(Xlator.XI("be15eaae-8503-4966-a6fb-f2583a43f960", "{0} (fel={1:E4})"),
          AFuncParam.FormatShort(af.SearchRes[i].X), af.SearchRes[i].Error));
      // Restoring the stored index raises SelectionChanged. That handler returns early because
      // af.SelIndex already equals the index, so refilling the list does not report a change.
      lbx.SelectedIndex = af.SelIndex;
      }

    /// <summary>
    /// The A-values of the ages and each fitted function, against maturity age in days.
    /// </summary>
    private void SetupChart()
      {
      PBCurveDiag diag = new PBCurveDiag();
      diag.IsXTime = false;
      diag.Name = VariableHandler.AValue.Name;
      diag.XDef = VariableHandler.ted;
      diag.YDef = VariableHandler.AValue;
      AddCurves(diag, ACreep.AA1Func, "A1", Brushes.Red);
      AddCurves(diag, ACreep.AA2Func, "A2", Brushes.Blue);
      this.ucchrtResults.Data = diag;
      }

    private static void AddCurves(PBCurveDiag diag, AdaptAFunc af, string name, SolidColorBrush color)
      {
      AFuncParam ap = af.GetAFuncParam();
      if (ap == null || af.UsedPoints.Count == 0)
        return;
      // The fitted curve is sampled to 10% past the latest used age. For example, points up to 28
      // days give tmax = 30.8.
      double tmax = af.UsedPoints.Max(p => p.X) * 1.1;
      diag.ListCurves.Add(new PBCurve(name, UCMatStrGetMat.SampleCurve(ap.A, ap.TimeS, tmax))
        {
        StyleDescr = new PBLineStyleDescr(color.GetColorAsByteArray(), 1, PBLineStyleDescr.StyleSolid, PBLineStyleDescr.MarkerType.None)
        });
      diag.ListCurves.Add(new PBCurve(name + ", " + Xlator.XI("aed26831-7067-4765-804a-bcc66c7315cf", "Uppmätta värden"), af.GetUsedPointsAsFunc())
        {
        StyleDescr = new PBLineStyleDescr(color.GetColorAsByteArray(), 1, PBLineStyleDescr.StyleNone, PBLineStyleDescr.MarkerType.XDisc)
        });
      }

    private void Search(AdaptAFunc af)
      {
      ConcreteMix mix = ACreep.AMix;
      mix.Errors.Clear();
      PProvider.UpdateErrors();
      if (!af.CanSearch(mix.Errors))
        {
        PProvider.UpdateErrors();
        MessageBox.Show(Xlator.XI("b86bca76-3be8-4d67-8fdb-e0b3e665da7c", "Kan inte anpassa. Se fellistan nedan."),
          Xlator.XI("b81f3bea-5f1a-451e-afac-56a54559111b", "Anpassa"), MessageBoxButton.OK, MessageBoxImage.Hand);
        return;
        }
      DlgSearchNum dlg = new DlgSearchNum();
      dlg.Owner = Window.GetWindow(this);
      dlg.ExtWorker = new DlgSearchNum.ExternalWorker(af.Search);
      // The page is refreshed whether or not the dialog was confirmed, but Changed is called only
      // for a confirmed result.
      bool ok = dlg.ShowDialog() == true;
      NotifyInvalidatedData();
      if (ok)
        af.Changed();
      }

    private void buSearchA1_Click(object sender, RoutedEventArgs e)
      {
      Search(ACreep.AA1Func);
      }

    private void buSearchA2_Click(object sender, RoutedEventArgs e)
      {
      Search(ACreep.AA2Func);
      }

    private void SelectionChanged(AdaptAFunc af, ListBox lbx)
      {
      // An index of -1 occurs while a list is cleared; ignoring it keeps the stored choice.
      if (lbx.SelectedIndex < 0) return;
      // Equal indices come from SetupList restoring the stored choice, so nothing is redrawn or
      // reported.
      if (af.SelIndex == lbx.SelectedIndex) return;
      af.SelIndex = lbx.SelectedIndex;
      this.SetupChart();
      af.Changed();
      }

    private void lbxResultsA1_SelectionChanged(object sender, SelectionChangedEventArgs e)
      {
      SelectionChanged(ACreep.AA1Func, lbxResultsA1);
      }

    private void lbxResultsA2_SelectionChanged(object sender, SelectionChangedEventArgs e)
      {
      SelectionChanged(ACreep.AA2Func, lbxResultsA2);
      }
    }
  }

/*
 * Shows and runs the fit of a mix's heat development. SetNewMix stores the mix, hands its AHeat to
 * the import child and calls NewMixStructure, which subscribes NotifyInvalidatedData to AdHeat's
 * invalidation and draws at once. NotifyInvalidatedData rebuilds the result list and the chart
 * from AdHeat's SearchRes, SelIndex and SAP points. Running a search in DlgSearchNum and picking a
 * list row both redraw and then call AdHeat.Changed. AdHeat is read through Mix on each use, so
 * these handlers need SetNewMix to have stored a mix first.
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
    /// The heat page: the semi-adiabatic import (UCHeatImport) and the fit of the heat parameters
    /// (AdaptHeat), which works like the strength fit pages.
    /// </summary>
    public partial class UCHeat : MyUC
    {
        /// <summary>
        /// Guards OnLoaded, since WPF can raise Loaded more than once for the same control; the
        /// import child gets its parent only the first time.
        /// </summary>
        private bool firstExecuted = false;

        public ConcreteMix Mix { get; private set; }

        private AdaptHeat AdHeat => Mix.AHeat.AdHeat;

        public UCHeat()
        {
            InitializeComponent();
            tblImport.Text = Xlator.XI("60894504-6488-4a56-830a-7558e086f9c1", "Import av data");
            tblGet.Text = Xlator.XI("898c40a3-7f2d-4ce6-a98b-dce489f6fa8a", "Beräkning av parametrar");
            buSearch.Content = Xlator.XI("e84a31be-2446-43b4-851b-0ec3dc03e8ca", "Sök");
            gbhrResults.Text = Xlator.XI("eb5f7486-bdc3-4cfc-b639-8700cb98dee4", "Resultat");
            ucchrtResults.LogXChoiceString = Xlator.XI("57148b66-0fc0-4c1b-b069-8bcfc08077a7", "Logaritmisk mognadsålder");
            ucchrtResults.MNSetParent(this);
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (!firstExecuted)
            {
                firstExecuted = true;
                ucHeatImport.MNSetParent(this);
            }
        }

        public void SetNewMix(ConcreteMix mix)
        {
            // A null mix only disables the page; the children keep what they last held.
            if (mix == null)
            {
                IsEnabled = false;
                return;
            }
            Mix = mix;
            // The import child receives AHeat before NewMixStructure runs, because that method
            // ends by calling the child's own NewMixStructure.
            ucHeatImport.AHeat = Mix.AHeat;
            NewMixStructure();
        }

        public void NewMixStructure()
        {
            IsEnabled = Mix != null;
            if (Mix == null)
                return;
            ucHeatImport.NewMixStructure();
            // Whenever AdHeat raises NotifyInvalidatedRes, the list and chart are redrawn; the
            // call right after draws the current state at once.
            AdHeat.NotifyInvalidatedRes += NotifyInvalidatedData;
            NotifyInvalidatedData();
        }

        public void NotifyInvalidatedData()
        {
            SetupList();
            SetupChart();
            buSearch.IsEnabled = AdHeat.SearchNeeded();
        }

        private void SetupList()
        {
            lbxResults.Items.Clear();
            if (AdHeat.SearchRes == null)
                return;
            for (int i = 0; i < AdHeat.SearchRes.Count; i++)
                lbxResults.Items.Add(String.Format(Xlator.XI("be15eaae-8503-4966-a6fb-f2583a43f960", "{0} (fel={1:E4})"),
                    HeatParam.FormatShort(AdHeat.SearchRes[i].X), AdHeat.SearchRes[i].Error));
            // Setting SelectedIndex raises lbxResults_SelectionChanged with the value AdHeat
            // already holds, so that handler ignores it. A row shows an error of 0.000123456 as
            // 1.2346E-004, because E4 keeps four decimals.
            lbxResults.SelectedIndex = AdHeat.SelIndex;
        }

        /// <summary>
        /// Each test's heat points against maturity age and the fitted heat development W(te).
        /// </summary>
        private void SetupChart()
        {
            PBCurveDiag diag = new PBCurveDiag();
            diag.IsXTime = false;
            diag.Name = VariableHandler.Wu_k.Name;
            diag.XDef = VariableHandler.teh;
            diag.YDef = VariableHandler.Wu_k;
            // With no selected result there are no parameters, and the chart keeps its axes but
            // gets no curves.
            HeatParam hp = AdHeat.SelIndex >= 0 ? AdHeat.GetHeatParam() : null;
            if (hp == null)
            {
                ucchrtResults.Data = diag;
                return;
            }
            // Starting at 1.0 keeps the sampled range at least 1 to 1.1. If the largest point age
            // is 40, the curve runs from 1 to 44.
            double tmax = 1.0;
            foreach (AdaptHeat.SAPoints sap in AdHeat.SAP)
            {
                LinearFuncOfDouble pts = new LinearFuncOfDouble(true);
                sap.ListPoints.ForEach(p => { pts.Append(p.X, p.Y); tmax = Math.Max(tmax, p.X); });
                pts.Sort();
                // Each semi-adiabatic test is drawn as blue X markers with no connecting line.
                diag.ListCurves.Add(new PBCurve(sap.SA.Name, pts)
                {
                    StyleDescr = new PBLineStyleDescr(Brushes.Blue.GetColorAsByteArray(), 1, PBLineStyleDescr.StyleNone, PBLineStyleDescr.MarkerType.XDisc)
                });
            }
            diag.ListCurves.Add(new PBCurve(Xlator.XI("1e6fe123-ea5f-4cd9-981e-faad7bb9c8e1", "Anpassad kurva"), UCMatStrGetMat.SampleCurve(hp.W, 1, tmax * 1.1))
            {
                StyleDescr = new PBLineStyleDescr(Brushes.Red.GetColorAsByteArray(), 1, PBLineStyleDescr.StyleSolid, PBLineStyleDescr.MarkerType.None)
            });
            ucchrtResults.Data = diag;
        }

        private void buSearch_Click(object sender, RoutedEventArgs e)
        {
            // The shared error list is emptied and redisplayed first, so after the second
            // UpdateErrors only the errors CanSearch adds now are shown.
            Mix.Errors.Clear();
            PProvider.UpdateErrors();
            if (!AdHeat.CanSearch(Mix.Errors))
            {
                PProvider.UpdateErrors();
                MessageBox.Show(Xlator.XI("b86bca76-3be8-4d67-8fdb-e0b3e665da7c", "Kan inte anpassa. Se fellistan nedan."),
                    Xlator.XI("b81f3bea-5f1a-451e-afac-56a54559111b", "Anpassa"), MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            DlgSearchNum dlg = new DlgSearchNum();
            dlg.Owner = Window.GetWindow(this);
            // The dialog runs AdHeat.Search as its worker. Only an accepted dialog refreshes the
            // list and chart and reports through AdHeat.Changed.
            dlg.ExtWorker = new DlgSearchNum.ExternalWorker(AdHeat.Search);
            if (dlg.ShowDialog() == true)
            {
                SetupList();
                SetupChart();
                AdHeat.Changed();
            }
            buSearch.IsEnabled = AdHeat.SearchNeeded();
        }

        private void lbxResults_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing the list (-1) and the selection that SetupList restores both land here and
            // return, so neither of them calls AdHeat.Changed.
            if (lbxResults.SelectedIndex < 0) return;
            if (AdHeat.SelIndex == lbxResults.SelectedIndex) return;
            AdHeat.SelIndex = lbxResults.SelectedIndex;
            SetupChart();
            AdHeat.Changed();
        }
    }
}

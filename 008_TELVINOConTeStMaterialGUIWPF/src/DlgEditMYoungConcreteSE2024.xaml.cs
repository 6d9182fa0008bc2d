/*
 * Shows a modal WPF dialog for editing the parameters of a young-concrete material held in Mtrl.
 * The constructor sets every label, using Xlator translations or the NameAndUnit text of the
 * matching VariableHandler entry. Window_Loaded then writes the material's values into the text
 * boxes and makes working copies of the heat conductivity function and the relaxation data. The
 * two "Redigera..." buttons open sub-dialogs that change only those copies. buOK_Click parses all
 * fields in a fixed order and changes Mtrl only after every field has passed, copying the working
 * copies back at the same time. The caller must set Mtrl and OrgMtrl before the window loads.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscGUIWPF;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.MaterialGUIWPF
{
  /// <summary>
  /// Interaction logic for DlgEditMYoungConcreteSE2024.xaml
  /// </summary>
  public partial class DlgEditMYoungConcreteSE2024: Window
  {
    /// <summary>
    /// Material being edited. It is read in Window_Loaded and written only in buOK_Click, after
    /// every field has validated. If it is still null when the window loads, Window_Loaded returns
    /// and leaves all boxes unfilled.
    /// </summary>
    public MYoungConcreteSE2024 Mtrl { get; set; } = null;
    /// <summary>
    /// Read only for RecipeTypeString in Window_Loaded, so it must be non-null whenever Mtrl is
    /// non-null.
    /// </summary>
    public MYoungConcreteSE2024 OrgMtrl { get; set; } = null;
    /// <summary>
    /// Decides whether the name text box is enabled. It is applied at the end of Window_Loaded, so
    /// it must be set before the window is shown.
    /// </summary>
    public bool EditName { get; set; } = false;

    #region Privata variabler

    /// <summary>
    /// Working copy of the heat conductivity function. It is created in Window_Loaded from
    /// Mtrl.HeatConductivity.GetDeepCopyData() and edited by DlgEditFuncOfDoubleDouble. Its Data is
    /// handed to Mtrl only when OK succeeds.
    /// </summary>
    private LinearFuncOfDouble copyHeatCond;
    /// <summary>
    /// Working copy of the relaxation data, built in Window_Loaded from Mtrl.RelaxData and Mtrl. It
    /// is edited by DlgEditRelaxYC and also holds the ThetaTemp value typed in the main dialog.
    /// buOK_Click pushes it into Mtrl.RelaxData with SetTo.
    /// </summary>
    private MRelaxDataYC copyRelax = null;

    #endregion

    #region Con- och destruktorer

    /// <summary>
    /// Builds the controls and fills in their static label texts; material values are filled in
    /// later by Window_Loaded.
    /// </summary>
    public DlgEditMYoungConcreteSE2024()
    {
      // Must run first, because every named control used below is created by the XAML here.
      InitializeComponent();

      Title = Xlator.X("Redigera ung betong");
      tbName.Text = Xlator.X("Namn");
      gbhdClassification.Text = Xlator.X("Klassificering");
      tbRecipeType.Text = Xlator.X("Recepttyp");
      tbStrengthClass.Text = Xlator.X("Hållfasthetsklass");
      tbBindClass.Text = Xlator.X("Bindemedel");
      tbVct.Text = Xlator.X("Vct_ekv ≤ (-)");
      tbConClass.Text = Xlator.X("Konsistensklass");
      // Labels for numeric fields take NameAndUnit from the same VariableHandler entry whose
      // Format and parsing are used for the value. This keeps the unit shown beside a box in step
      // with the number inside it.
      tbDmax.Text = VariableHandler.Dmax.NameAndUnit;
      tbExpClass.Text = Xlator.X("");
      tbValidFrom.Text = Xlator.X("Giltigt fr.o.m.");
      tbValidTo.Text = Xlator.X("Giltigt t.o.m.");
      tbHistorical.Text = Xlator.X("Historiskt recept");
      tbCO2Ekv.Text = Xlator.X("CO2-ekv (kg/ton)");
      tbDescription.Text = Xlator.X("Beskrivning");
      gbhdGeneral.Text = Xlator.X("Allmänt");
      tbDensity.Text = VariableHandler.Density.NameAndUnit;
      tbHeatCap.Text = VariableHandler.HeatCap.NameAndUnit;
      // Only Name is used here, because this row has no single value to carry a unit; the function
      // is edited through buEditHeatCond.
      tbHeatCond.Text = VariableHandler.HeatCond.Name;
      buEditHeatCond.Content = Xlator.X("Redigera...");
      gbhdHeatDevelopment.Text = Xlator.X("Värmeutveckling");
      tbWc.Text = VariableHandler.Wu.NameAndUnit;
      tbCemCont.Text = VariableHandler.CemCont.NameAndUnit;
      tbt1.Text = VariableHandler.t1.NameAndUnit;
      tbKappa1.Text = VariableHandler.Kappa1.NameAndUnit;
      tbLambda1.Text = VariableHandler.Lambda1.NameAndUnit;
      gbhdMaturityStrength.Text = Xlator.X("Mognad och hållfasthet");
      tbteIni.Text = VariableHandler.te_ini.NameAndUnit;
      tbteFin.Text = VariableHandler.te_fin.NameAndUnit;
      tbte0.Text = VariableHandler.te0.NameAndUnit;
      tbBetaDIni.Text = VariableHandler.BetaD_ini.NameAndUnit;
      tbThetaRefIni.Text = VariableHandler.ThetaRef_ini.NameAndUnit;
      tbKappa3Ini.Text = VariableHandler.Kappa3_ini.NameAndUnit;
      tbBetaDSet.Text = VariableHandler.BetaD_set.NameAndUnit;
      tbThetaRefSet.Text = VariableHandler.ThetaRef_set.NameAndUnit;
      tbKappa3Set.Text = VariableHandler.Kappa3_set.NameAndUnit;
      tbBetaDFin.Text = VariableHandler.BetaD_fin.NameAndUnit;
      tbThetaRefFin.Text = VariableHandler.ThetaRef_fin.NameAndUnit;
      tbKappa3Fin.Text = VariableHandler.Kappa3_fin.NameAndUnit;
      tbS.Text = VariableHandler.s.NameAndUnit;
      tbNSet.Text = VariableHandler.N_set.NameAndUnit;
      tbNCC28d.Text = VariableHandler.Ncc28d.NameAndUnit;
      tbFSet.Text = VariableHandler.Fcc_set.NameAndUnit;
      tbFCC28d.Text = VariableHandler.Fcc28d.NameAndUnit;
      gbhdStrengthReduction.Text = Xlator.X("Hållfasthetssänkning pga. hög temperatur");
      tbDMaxDrop28d.Text = VariableHandler.DMaxDrop28d.NameAndUnit;
      tbTempD.Text = VariableHandler.TempD.NameAndUnit;
      tbKappaTemp.Text = VariableHandler.KappaTemp.NameAndUnit;
      tbTimeD.Text = VariableHandler.TimeD.NameAndUnit;
      tbKappaTime.Text = VariableHandler.KappaTime.NameAndUnit;
      tbTimeSHR1.Text = VariableHandler.TimeSHR1.NameAndUnit;
      tbEpsSHRTOT.Text = VariableHandler.EpsSHRTOT.NameAndUnit;
      tbThetaSHR.Text = VariableHandler.ThetaSHR.NameAndUnit;
      tbEthaSHR.Text = VariableHandler.EthaSHR.NameAndUnit;
      tbThetaTemp.Text = VariableHandler.ThetaTemp.NameAndUnit;
      tbRelax.Text = Xlator.X("Relaxationsdata");
      buEditRelax.Content = Xlator.X("Redigera...");
      tbPoRatio.Text = VariableHandler.PoissonsRatio.NameAndUnit;
      tbAlfaHeat.Text = VariableHandler.AlfaH.NameAndUnit;
      tbFct28d.Text = VariableHandler.Fct28d.NameAndUnit;
      tbBeta1.Text = VariableHandler.Beta1.NameAndUnit;
      tbAlfact.Text = VariableHandler.AlfaCT.NameAndUnit;
      tbRhoT.Text = VariableHandler.RhoT.NameAndUnit;
      tbRhoFi.Text = VariableHandler.RhoFi.NameAndUnit;
      buOK.Content = Xlator.X("Ok");
      buCancel.Content = Xlator.X("Avbryt");

    }

    #endregion

    #region Event-rutiner

    /// <summary>
    /// Copies the material into the controls. Values go through VariableHandler Format calls so
    /// that buOK_Click can parse them back with ProcessAndVaildate. It runs at load time rather
    /// than in the constructor because Mtrl, OrgMtrl and EditName are set after construction.
    /// </summary>
    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
      if (Mtrl == null)
        return;

      // A confidential material is not offered for editing. The dialog sets DialogResult to true
      // and closes, so buOK_Click never runs and no field of Mtrl is changed by this window.
      if (Mtrl.IsConfidential)
      {
        DialogResult = true;
        Close();
      }

      tbxRecipeType.Text = OrgMtrl.RecipeTypeString;
      tbxBinder.Text = Mtrl.Binder.ToString();
      cbStrengthClass.ItemsSource = MStrengthClassCol.List;
      cbStrengthClass.SelectedItem = Mtrl.StrengthClass;
      tbxVct.Text = VariableHandler.Vct.Format(Mtrl.Vct);
      cbConClass.ItemsSource = MConsistenceClassCol.List;
      cbConClass.SelectedItem = Mtrl.ConClass;
      tbxDmax.Text = VariableHandler.Dmax.Format(Mtrl.Dmax);
      tbxExpClass.Text = Mtrl.ExpClass.ToString();
      tbxValidFrom.Text = VariableHandler.ValidFromDate.Format(Mtrl.ValidFrom);
      // Optional values hide both their label and their box when the material has no such value.
      // Collapsed also frees the layout space, so no empty row remains.
      tbValidFrom.Visibility = Mtrl.HasValidFrom ? Visibility.Visible : Visibility.Collapsed;
      tbxValidFrom.Visibility = Mtrl.HasValidFrom ? Visibility.Visible : Visibility.Collapsed;
      tbxValidTo.Text = VariableHandler.ValidToDate.Format(Mtrl.ValidTo);
      tbValidTo.Visibility = Mtrl.HasValidTo ? Visibility.Visible : Visibility.Collapsed;
      tbxValidTo.Visibility = Mtrl.HasValidTo ? Visibility.Visible : Visibility.Collapsed;
      // Nothing is shown for this label; it appears only as a marker when the recipe is
      // historical.
      tbHistorical.Visibility = Mtrl.IsHistorical ? Visibility.Visible : Visibility.Collapsed;
      tbxCO2Ekv.Text = VariableHandler.CO2Equ.Format(Mtrl.CO2Equ);
      tbCO2Ekv.Visibility = Mtrl.HasCO2Equ ? Visibility.Visible : Visibility.Collapsed;
      tbxCO2Ekv.Visibility = Mtrl.HasCO2Equ ? Visibility.Visible : Visibility.Collapsed;
      tbxDescription.Text = Mtrl.Description;
      // The classification values are shown for reference only. They are disabled here and
      // buOK_Click never reads them, so Mtrl keeps its strength class, Vct, consistence class and
      // Dmax unchanged.
      cbStrengthClass.IsEnabled = false;
      tbxVct.IsEnabled = false;
      cbConClass.IsEnabled = false;
      tbxDmax.IsEnabled = false;
      tbxDensity.Text = VariableHandler.Density.Format(Mtrl.Density);
      tbxHeatCap.Text = VariableHandler.HeatCap.Format(Mtrl.HeatCapacitivity);
      // The function is edited through a separate copy so that changes made in the sub-dialog are
      // dropped if this dialog is left without OK.
      copyHeatCond = new LinearFuncOfDouble(true);
      copyHeatCond.Data = Mtrl.HeatConductivity.GetDeepCopyData();
      tbxWc.Text = VariableHandler.Wu.Format(Mtrl.Wc);
      tbxCemCont.Text = VariableHandler.CemCont.Format(Mtrl.CemCont);
      tbxt1.Text = VariableHandler.t1.Format(Mtrl.t1);
      tbxKappa1.Text = VariableHandler.Kappa1.Format(Mtrl.Kappa1);
      tbxLambda1.Text = VariableHandler.Lambda1.Format(Mtrl.Lambda1);
      // All three maturity times are formatted with the teh variable, not with their own te_ini,
      // te_fin and te0 entries.
      tbxteIni.Text = VariableHandler.teh.Format(Mtrl.teIni);
      tbxteFin.Text = VariableHandler.teh.Format(Mtrl.teFin);
      tbxte0.Text = VariableHandler.teh.Format(Mtrl.te0);
      tbxBetaDIni.Text = VariableHandler.BetaD_ini.Format(Mtrl.BetaD_ini);
      tbxThetaRefIni.Text = VariableHandler.ThetaRef_ini.Format(Mtrl.ThetaRef_ini);
      tbxKappa3Ini.Text = VariableHandler.Kappa3_ini.Format(Mtrl.Kappa3_ini);
      tbxBetaDSet.Text = VariableHandler.BetaD_set.Format(Mtrl.BetaD_set);
      tbxThetaRefSet.Text = VariableHandler.ThetaRef_set.Format(Mtrl.ThetaRef_set);
      tbxKappa3Set.Text = VariableHandler.Kappa3_set.Format(Mtrl.Kappa3_set);
      tbxBetaDFin.Text = VariableHandler.BetaD_fin.Format(Mtrl.BetaD_fin);
      tbxThetaRefFin.Text = VariableHandler.ThetaRef_fin.Format(Mtrl.ThetaRef_fin);
      tbxKappa3Fin.Text = VariableHandler.Kappa3_fin.Format(Mtrl.Kappa3_fin);
      tbxS.Text = VariableHandler.s.Format(Mtrl.S);
      tbxNSet.Text = VariableHandler.N_set.Format(Mtrl.n_set);
      tbxNCC28d.Text = VariableHandler.Ncc28d.Format(Mtrl.nCC28d);
      tbxFSet.Text = VariableHandler.Fcc_set.Format(Mtrl.FSet);
      tbxFCC28d.Text = VariableHandler.Fcc28d.Format(Mtrl.Fcc28d);
      tbxDMaxDrop28d.Text = VariableHandler.DMaxDrop28d.Format(Mtrl.DMaxDrop28);
      tbxTempD.Text = VariableHandler.TempD.Format(Mtrl.TempD);
      tbxKappaTemp.Text = VariableHandler.KappaTemp.Format(Mtrl.KappaTemp);
      tbxTimeD.Text = VariableHandler.TimeD.Format(Mtrl.TimeD);
      tbxKappaTime.Text = VariableHandler.KappaTime.Format(Mtrl.KappaTime);
      tbxTimeSHR1.Text = VariableHandler.TimeSHR1.Format(Mtrl.TimeSHR1);
      tbxEpsSHRTOT.Text = VariableHandler.EpsSHRTOT.Format(Mtrl.EpsSHRTOT);
      tbxThetaSHR.Text = VariableHandler.ThetaSHR.Format(Mtrl.ThetaSHR);
      tbxEthaSHR.Text = VariableHandler.EthaSHR.Format(Mtrl.EthaSHR);
      // ThetaTemp is shown from the copy rather than from Mtrl, because buOK_Click writes it back
      // into the copy before the copy is applied to Mtrl.RelaxData.
      copyRelax = new MRelaxDataYC(Mtrl.RelaxData, Mtrl);
      tbxThetaTemp.Text = VariableHandler.ThetaTemp.Format(copyRelax.ThetaTemp);
      tbxPoRatio.Text = VariableHandler.PoissonsRatio.Format(Mtrl.PoRatio);
      tbxAlfaHeat.Text = VariableHandler.AlfaH.Format(Mtrl.AlfaHeat);
      tbxFct28d.Text = VariableHandler.Fct28d.Format(Mtrl.Fct28d);
      tbxBeta1.Text = VariableHandler.Beta1.Format(Mtrl.Beta1);
      tbxAlfact.Text = VariableHandler.AlfaCT.Format(Mtrl.Alfact);
      tbxRhoT.Text = VariableHandler.RhoT.Format(Mtrl.RhoT);
      tbxRhoFi.Text = VariableHandler.RhoFi.Format(Mtrl.RhoFi);
      tbxName.Text = Mtrl.Name;
      // The name is filled in last and enabled only when the caller asked for name editing through
      // EditName.
      tbxName.IsEnabled = EditName;
    }

    /// <summary>
    /// Opens the function editor modally on copyHeatCond, with teh as the x variable and HeatCond
    /// as the y variable. The result of ShowDialog is not checked. Whatever the sub-dialog leaves
    /// in copyHeatCond reaches Mtrl only if OK is pressed here afterwards.
    /// </summary>
    private void buEditHeatCond_Click(object sender, RoutedEventArgs e)
    {
      new DlgEditFuncOfDoubleDouble() { Owner = GetWindow(this), Title = VariableHandler.HeatCond.Name, VarX = VariableHandler.teh, VarY = VariableHandler.HeatCond, Func = copyHeatCond }.ShowDialog();
    }

    /// <summary>
    /// Validates and stores all editable values. Each field is parsed in the order shown, and the
    /// first one that fails returns before any assignment. Mtrl is therefore either fully updated
    /// or not touched at all, and the dialog stays open for correction.
    /// </summary>
    private void buOK_Click(object sender, RoutedEventArgs e)
    {
      // Marks the routed Click event as handled so it does not bubble further up the element tree.
      e.Handled = true;

      double density = 0;
      // Each local starts at 0 and receives the parsed value through ref only when
      // ProcessAndVaildate returns true. A false result ends the method with nothing written.
      if (!ProcessAndValidate.ProcessAndVaildate(ref density, VariableHandler.Density, tbxDensity))
        return;
      double heatCapacitivity = 0;
      if (!ProcessAndValidate.ProcessAndVaildate(ref heatCapacitivity, VariableHandler.HeatCap, tbxHeatCap))
        return;
      double wc = 0;
      if (!ProcessAndValidate.ProcessAndVaildate(ref wc, VariableHandler.Wu, tbxWc))
        return;
      double cc = 0;
      if (!ProcessAndValidate.ProcessAndVaildate(ref cc, VariableHandler.CemCont, tbxCemCont))
        return;
      double t1 = 0;
      if (!ProcessAndValidate.ProcessAndVaildate(ref t1, VariableHandler.t1, tbxt1))
        return;
      double kappa1 = 0;
      if (!ProcessAndValidate.ProcessAndVaildate(ref kappa1, VariableHandler.Kappa1, tbxKappa1))
        return;
      double lambda1 = 0;
      if (!ProcessAndValidate.ProcessAndVaildate(ref lambda1, VariableHandler.Lambda1, tbxLambda1))
        return;
      double teIni = 0;
      // teIni and teFin are parsed with the teh variable, matching how Window_Loaded formatted
      // them.
      if (!ProcessAndValidate.ProcessAndVaildate(ref teIni, VariableHandler.teh, tbxteIni))
        return;
      double teFin = 0;
      if (!ProcessAndValidate.ProcessAndVaildate(ref teFin, VariableHandler.teh, tbxteFin))
        return;
      double te0 = 0;
      // te0 is parsed with VariableHandler.te0, although Window_Loaded formatted it with teh.
      if (!ProcessAndValidate.ProcessAndVaildate(ref te0, VariableHandler.te0, tbxte0))
        return;
      double betaD_ini = 0;
      if (!ProcessAndValidate.ProcessAndVaildate(ref betaD_ini, VariableHandler.BetaD_ini, tbxBetaDIni))
        return;
      double thetaRef_ini = 0;
      if (!ProcessAndValidate.ProcessAndVaildate(ref thetaRef_ini, VariableHandler.ThetaRef_ini, tbxThetaRefIni))
        return;
      double kappa3_ini = 0;
      if (!ProcessAndValidate.ProcessAndVaildate(ref kappa3_ini, VariableHandler.Kappa3_ini, tbxKappa3Ini))
        return;
      double betaD_set = 0;
      if (!ProcessAndValidate.ProcessAndVaildate(ref betaD_set, VariableHandler.BetaD_set, tbxBetaDSet))
        return;
      double thetaRef_set = 0;
      if (!ProcessAndValidate.ProcessAndVaildate(ref thetaRef_set, VariableHandler.ThetaRef_set, tbxThetaRefSet))
        return;
      double kappa3_set = 0;
      if (!ProcessAndValidate.ProcessAndVaildate(ref kappa3_set, VariableHandler.Kappa3_set, tbxKappa3Set))
        return;
      double betaD_fin = 0;
      if (!ProcessAndValidate.ProcessAndVaildate(ref betaD_fin, VariableHandler.BetaD_fin, tbxBetaDFin))
        return;
      double thetaRef_fin = 0;
      if (!ProcessAndValidate.ProcessAndVaildate(ref thetaRef_fin, VariableHandler.ThetaRef_fin, tbxThetaRefFin))
        return;
      double kappa3_fin = 0;
      if (!ProcessAndValidate.ProcessAndVaildate(ref kappa3_fin, VariableHandler.Kappa3_fin, tbxKappa3Fin))
        return;
      double s = 0;
      if (!ProcessAndValidate.ProcessAndVaildate(ref s, VariableHandler.s, tbxS))
        return;
      double n_set = 0;
      if (!ProcessAndValidate.ProcessAndVaildate(ref n_set, VariableHandler.N_set, tbxNSet))
        return;
      double nCC28d = 0;
      if (!ProcessAndValidate.ProcessAndVaildate(ref nCC28d, VariableHandler.Ncc28d, tbxNCC28d))
        return;
      double fSet = 0;
      if (!ProcessAndValidate.ProcessAndVaildate(ref fSet, VariableHandler.Fcc_set, tbxFSet))
        return;
      double fcc28d = 0;
      if (!ProcessAndValidate.ProcessAndVaildate(ref fcc28d, VariableHandler.Fcc28d, tbxFCC28d))
        return;
      double dMaxDrop28d = 0;
      if (!ProcessAndValidate.ProcessAndVaildate(ref dMaxDrop28d, VariableHandler.DMaxDrop28d, tbxDMaxDrop28d))
        return;
      double tempD = 0;
      if (!ProcessAndValidate.ProcessAndVaildate(ref tempD, VariableHandler.TempD, tbxTempD))
        return;
      double kappaTemp = 0;
      if (!ProcessAndValidate.ProcessAndVaildate(ref kappaTemp, VariableHandler.KappaTemp, tbxKappaTemp))
        return;
      double timeD = 0;
      if (!ProcessAndValidate.ProcessAndVaildate(ref timeD, VariableHandler.TimeD, tbxTimeD))
        return;
      double kappaTime = 0;
      if (!ProcessAndValidate.ProcessAndVaildate(ref kappaTime, VariableHandler.KappaTime, tbxKappaTime))
        return;
      double timeSHR1 = 0;
      if (!ProcessAndValidate.ProcessAndVaildate(ref timeSHR1, VariableHandler.TimeSHR1, tbxTimeSHR1))
        return;
      double epsSHRTOT = 0;
      if (!ProcessAndValidate.ProcessAndVaildate(ref epsSHRTOT, VariableHandler.EpsSHRTOT, tbxEpsSHRTOT))
        return;
      double thetaSHR = 0;
      if (!ProcessAndValidate.ProcessAndVaildate(ref thetaSHR, VariableHandler.ThetaSHR, tbxThetaSHR))
        return;
      double ethaSHR = 0;
      if (!ProcessAndValidate.ProcessAndVaildate(ref ethaSHR, VariableHandler.EthaSHR, tbxEthaSHR))
        return;
      double thetaTemp = 0;
      if (!ProcessAndValidate.ProcessAndVaildate(ref thetaTemp, VariableHandler.ThetaTemp, tbxThetaTemp))
        return;
      double poRatio = 0;
      if (!ProcessAndValidate.ProcessAndVaildate(ref poRatio, VariableHandler.PoissonsRatio, tbxPoRatio))
        return;
      double alfaHeat = 0;
      if (!ProcessAndValidate.ProcessAndVaildate(ref alfaHeat, VariableHandler.AlfaH, tbxAlfaHeat))
        return;
      double fct28d = 0;
      if (!ProcessAndValidate.ProcessAndVaildate(ref fct28d, VariableHandler.Fct28d, tbxFct28d))
        return;
      double beta1 = 0;
      if (!ProcessAndValidate.ProcessAndVaildate(ref beta1, VariableHandler.Beta1, tbxBeta1))
        return;
      double alfact = 0;
      if (!ProcessAndValidate.ProcessAndVaildate(ref alfact, VariableHandler.AlfaCT, tbxAlfact))
        return;
      double rhoT = 0;
      if (!ProcessAndValidate.ProcessAndVaildate(ref rhoT, VariableHandler.RhoT, tbxRhoT))
        return;
      double rhoFi = 0;
      if (!ProcessAndValidate.ProcessAndVaildate(ref rhoFi, VariableHandler.RhoFi, tbxRhoFi))
        return;

      // The write-back starts only after the last field has passed. From here on the values are
      // assigned one by one with no further checks in this method.
      Mtrl.Density = density;
      Mtrl.HeatCapacitivity = heatCapacitivity;
      // Hands the edited function data from the working copy back to the material.
      Mtrl.HeatConductivity.Data = copyHeatCond.Data;
      Mtrl.Wc = wc;
      Mtrl.CemCont = cc;
      Mtrl.t1 = t1;
      Mtrl.Kappa1 = kappa1;
      Mtrl.Lambda1 = lambda1;
      Mtrl.teIni = teIni;
      Mtrl.teFin = teFin;
      Mtrl.te0 = te0;
      Mtrl.BetaD_ini = betaD_ini;
      Mtrl.ThetaRef_ini = thetaRef_ini;
      Mtrl.Kappa3_ini = kappa3_ini;
      Mtrl.BetaD_set = betaD_set;
      Mtrl.ThetaRef_set = thetaRef_set;
      Mtrl.Kappa3_set = kappa3_set;
      Mtrl.BetaD_fin = betaD_fin;
      Mtrl.ThetaRef_fin = thetaRef_fin;
      Mtrl.Kappa3_fin = kappa3_fin;
      Mtrl.S = s;
      Mtrl.n_set = n_set;
      Mtrl.nCC28d = nCC28d;
      Mtrl.FSet = fSet;
      Mtrl.Fcc28d = fcc28d;
      Mtrl.DMaxDrop28 = dMaxDrop28d;
      Mtrl.TempD = tempD;
      Mtrl.KappaTemp = kappaTemp;
      Mtrl.TimeD = timeD;
      Mtrl.KappaTime = kappaTime;
      Mtrl.TimeSHR1 = timeSHR1;
      Mtrl.EpsSHRTOT = epsSHRTOT;
      Mtrl.ThetaSHR = thetaSHR;
      Mtrl.EthaSHR = ethaSHR;
      // ThetaTemp is set on the copy first because SetTo replaces the relaxation data from
      // copyRelax. If SetTo ran first, the value typed in tbxThetaTemp would not reach Mtrl.
      copyRelax.ThetaTemp = thetaTemp;
      Mtrl.RelaxData.SetTo(copyRelax);
      Mtrl.PoRatio = poRatio;
      Mtrl.AlfaHeat = alfaHeat;
      Mtrl.Fct28d = fct28d;
      Mtrl.Beta1 = beta1;
      Mtrl.Alfact = alfact;
      Mtrl.RhoT = rhoT;
      Mtrl.RhoFi = rhoFi;

      // DialogResult true tells the code that called ShowDialog that Mtrl now holds the accepted
      // values.
      DialogResult = true;
      Close();
    }

    /// <summary>
    /// Opens the relaxation editor on copyRelax. It first parses the current text of tbxteIni
    /// rather than using Mtrl.teIni, so the sub-dialog sees an initial time that has been typed but
    /// not yet saved. If that text does not validate, the method returns and the editor is not
    /// opened.
    /// </summary>
    private void buEditRelax_Click(object sender, RoutedEventArgs e)
    {
      double te_ini = 0;
      if (!ProcessAndValidate.ProcessAndVaildate(ref te_ini, VariableHandler.teh, tbxteIni))
        return;

      // As with the heat conductivity editor, the result of ShowDialog is ignored. Changes to
      // copyRelax reach Mtrl only when buOK_Click succeeds later.
      new DlgEditRelaxYC() { Owner = GetWindow(this), Title = Xlator.X("Relaxationsdata"), Relax = copyRelax, te_ini = te_ini }.ShowDialog();
    }

    #endregion



  }
}

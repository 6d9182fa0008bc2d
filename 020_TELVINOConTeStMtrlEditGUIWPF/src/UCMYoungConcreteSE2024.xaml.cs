/*
 * Edits one MYoungConcreteSE2024 material in a WPF user control derived from MtrlUC. The
 * constructor fills only labels and captions. On the first Loaded event, SetupControls copies
 * every value from Mtrl into the text boxes, combo boxes, check boxes and buttons, formatting each
 * number with a VariableHandler entry and keeping that text in a matching prev field. Each text
 * box's TELVINOValidate handler gives the inherited ProcessAndValidateInput or
 * ProcessAndValidateInputString a getter, a setter, a check or entry and a notification, and marks
 * the event handled when that call returns false. Check boxes, radio buttons, combo boxes and
 * dialog buttons write to Mtrl directly and call MNSendAll: MNMtrlNameChange for name, strength
 * class, consistence class, Vct, Dmax and description, and MNMtrlDataChange for all else.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.MaterialGUIWPF;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscGUIWPF;

using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.MtrlEditGUIWPF
{
    /// <summary>
    /// Interaction logic for UCMYoungConcreteSE2024.xaml
    /// </summary>
    public partial class UCMYoungConcreteSE2024 : MtrlUC
    {
        /// <summary>
        /// Material being edited. It is a public auto-property, so it is still null inside the
        /// constructor; even an object initializer assigns it only after the constructor has run.
        /// Apart from the two combo box handlers and SetupControls, the handlers below dereference
        /// it without a null check.
        /// </summary>
        public MYoungConcreteSE2024 Mtrl { get; set; }
        /// <summary>
        /// Defaults to false so that SetupControls runs once. WPF can raise Loaded again when the
        /// control is re-added to a visual tree, and a second setup would overwrite the text boxes
        /// and prev fields with the material's values.
        /// </summary>
        bool firstExecuted;

        /// <summary>
        /// Each prev field holds the text last written into its text box, starting as the formatted
        /// material value from SetupControls. It is passed by ref to ProcessAndValidateInput, so
        /// that helper can both read it and assign a new string to it on every validation.
        /// </summary>
        string prevVct;
        string prevDmax;

        /// <summary>
        /// The date and CO2 prev fields get text even while their Has flags are off, because
        /// SetupControls formats those values unconditionally.
        /// </summary>
        string prevValidFrom;
        string prevValidTo;
        string prevCO2;

        string prevDensity;
        string prevHeatCap;

        string prevWc;
        string prevCemCont;
        string prevt1;
        string prevKappa1;
        string prevLambda1;
        string prevteini;
        string prevtefin;
        string prevte0;

        /// <summary>
        /// prevBetaBIni, prevBetaBSet and prevBetaBFin are the prev fields for tbxBetaDIni,
        /// tbxBetaDSet and tbxBetaDFin. The pairing is fixed only by which field each handler
        /// passes by ref.
        /// </summary>
        string prevBetaBIni;
        string prevThetaRefIni;
        string prevKappa3Ini;

        string prevBetaBSet;
        string prevThetaRefSet;
        string prevKappa3Set;

        string prevBetaBFin;
        string prevThetaRefFin;
        string prevKappa3Fin;

        string prevS;
        string prevNSet;
        /// <summary>
        /// prevN28d backs tbxNCC28d and Mtrl.nCC28d, and prevFccSet backs tbxFSet and Mtrl.FSet.
        /// </summary>
        string prevN28d;
        string prevFccSet;
        string prevFcc28d;

        string prevDMaxDrop28d;
        string prevTempD;
        string prevKappaTemp;
        string prevTimeD;
        string prevKappaTime;

        string prevTimeSHR1;
        string prevEpsSHRTOT;
        string prevThetaSHR;
        string prevEthaSHR;

        /// <summary>
        /// Backs tbxThetaTemp. Its value lives on Mtrl.RelaxData rather than on Mtrl itself, and
        /// that same object is handed to DlgEditRelaxYC.
        /// </summary>
        string prevThetaTemp;

        string prevPoRatio;
        string prevAlfaHeat;
        string prevFct28d;
        string prevBeta1;
        string prevAlfact;
        string prevRhoT;
        string prevRhoFi;

        /// <summary>
        /// Only labels and button captions are set here, because Mtrl has not been assigned yet.
        /// InitializeComponent has to come first, since it creates the named elements that the
        /// following lines assign to.
        /// </summary>
        public UCMYoungConcreteSE2024()
        {
            InitializeComponent();

            // Fixed captions go through Xlator.X, while most quantity labels take NameAndUnit from
            // a VariableHandler entry.
            txMaterialModel.Text = Xlator.X("Ung betong:");

            gbhdClassification.Text = Xlator.X("Klassificering");

            tbRecipeType.Text = Xlator.X("Recepttyp");
            rbOwn.Content = Xlator.X("Eget");
            rbGeneral.Content = Xlator.X("Generellt");
            rbFullTested.Content = Xlator.X("Fullprovat");

            tbStrengthClass.Text = Xlator.X("Hållfasthetsklass");

            tbBindClass.Text = Xlator.X("Bindemedel");

            tbVct.Text = Xlator.X("Vct_ekv ≤ (-)");

            tbConClass.Text = Xlator.X("Konsistensklass");

            // The Dmax label comes from VariableHandler.Dmax, the same entry SetupControls uses
            // for formatting and the validate handler passes for input.
            tbDmax.Text = VariableHandler.Dmax.NameAndUnit;

            tbExpClass.Text = Xlator.X("");

            chbValidFrom.Content = Xlator.X("Giltigt fr.o.m.");
            chbValidTo.Content = Xlator.X("Giltigt t.o.m.");
            chbHistorical.Content = Xlator.X("Historiskt");
            chbCO2Ekv.Content = Xlator.X("CO2-ekv (kg/ton)");

            tbDescription.Text = Xlator.X("Beskrivning");

            gbhdGeneral.Text = Xlator.X("Allmänt");
            tbDensity.Text = VariableHandler.Density.NameAndUnit;
            tbHeatCap.Text = VariableHandler.HeatCap.NameAndUnit;

            // Heat conductivity shows only Name, has no text box, and is edited as a function
            // through buEditHeatCond_Click.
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

            // Relaxation data has no text box of its own here apart from ThetaTemp; the rest is
            // edited through buEditRelax_Click.
            tbRelax.Text = Xlator.X("Relaxationsdata");
            buEditRelax.Content = Xlator.X("Redigera...");

            tbPoRatio.Text = VariableHandler.PoissonsRatio.NameAndUnit;
            tbAlfaHeat.Text = VariableHandler.AlfaH.NameAndUnit;
            tbFct28d.Text = VariableHandler.Fct28d.NameAndUnit;
            tbBeta1.Text = VariableHandler.Beta1.NameAndUnit;
            tbAlfact.Text = VariableHandler.AlfaCT.NameAndUnit;
            tbRhoT.Text = VariableHandler.RhoT.NameAndUnit;
            tbRhoFi.Text = VariableHandler.RhoFi.NameAndUnit;
        }

        /// <summary>
        /// firstExecuted is set even when SetupControls returned early for a null Mtrl. Mtrl
        /// therefore has to be assigned before the first Loaded event for the controls to be filled
        /// at all.
        /// </summary>
        private void UCLoaded(object sender, RoutedEventArgs e)
        {
            if (!firstExecuted)
            {
                SetupControls();
                firstExecuted = true;
            }
        }

        /// <summary>
        /// Copies every material value into its control. Each numeric line uses a chained
        /// assignment, so the text box and its prev field start with the same string. Setting
        /// IsChecked here does not raise the Click handlers, which react only to user clicks, so
        /// setup sends no notifications.
        /// </summary>
        void SetupControls()
        {
            // With no material, nothing is filled and EnableControls, which reads Mtrl, is skipped
            // as well.
            if (Mtrl == null)
            {
                return;
            }

            tbxName.Text = Mtrl.ProductName;

            // When RecipeTypeWannaBe is one of these three values, exactly one radio button ends
            // up checked. For any other value, all three stay unchecked.
            rbOwn.IsChecked = (Mtrl.RecipeTypeWannaBe == MAbsYoungConcrete.MConcreteRecipeTypeEnum.Own);
            rbGeneral.IsChecked = (Mtrl.RecipeTypeWannaBe == MAbsYoungConcrete.MConcreteRecipeTypeEnum.General);
            rbFullTested.IsChecked = (Mtrl.RecipeTypeWannaBe == MAbsYoungConcrete.MConcreteRecipeTypeEnum.FullyTested);
            // Binder and exposure class appear only as button captions built with ToString. Their
            // dialogs refresh these captions on OK.
            buBindClass.Content = Mtrl.Binder.ToString();

            // ItemsSource is set before SelectedItem so the material's class can be matched
            // against the list items. The SelectionChanged this raises reaches
            // cbStrengthClass_SelectionChanged, which returns early when the selection equals
            // Mtrl.StrengthClass.
            cbStrengthClass.ItemsSource = MStrengthClassCol.List;
            cbStrengthClass.SelectedItem = Mtrl.StrengthClass;

            // Vct is formatted with VariableHandler.Vct, the same entry that
            // tbxVct_TELVINOValidate passes to ProcessAndValidateInput.
            tbxVct.Text = prevVct = VariableHandler.Vct.Format(Mtrl.Vct);

            // Consistence classes follow the same order as strength classes: list first, then
            // selection.
            cbConClass.ItemsSource = MConsistenceClassCol.List;
            cbConClass.SelectedItem = Mtrl.ConClass;

            tbxDmax.Text = prevDmax = VariableHandler.Dmax.Format(Mtrl.Dmax);

            buExpClass.Content = Mtrl.ExpClass.ToString();

            // The date and CO2 boxes are filled whatever their flags say. EnableControls at the
            // end disables each box whose flag is off, so the value stays visible but cannot be
            // edited.
            chbValidFrom.IsChecked = Mtrl.HasValidFrom;
            tbxValidFrom.Text = prevValidFrom = VariableHandler.ValidFromDate.Format(Mtrl.ValidFrom);
            chbValidTo.IsChecked = Mtrl.HasValidTo;
            tbxValidTo.Text = prevValidTo = VariableHandler.ValidToDate.Format(Mtrl.ValidTo);
            chbHistorical.IsChecked = Mtrl.IsHistorical;
            chbCO2Ekv.IsChecked = Mtrl.HasCO2Equ;
            tbxCO2Ekv.Text = prevCO2 = VariableHandler.CO2Equ.Format(Mtrl.CO2Equ);
            tbxDescription.Text = Mtrl.Description;

            tbxDensity.Text = prevDensity = VariableHandler.Density.Format(Mtrl.Density);
            tbxHeatCap.Text = prevHeatCap = VariableHandler.HeatCap.Format(Mtrl.HeatCapacitivity);

            tbxWc.Text = prevWc = VariableHandler.Wu.Format(Mtrl.Wc);
            tbxCemCont.Text = prevCemCont = VariableHandler.CemCont.Format(Mtrl.CemCont);
            tbxt1.Text = prevt1 = VariableHandler.t1.Format(Mtrl.t1);
            tbxKappa1.Text = prevKappa1 = VariableHandler.Kappa1.Format(Mtrl.Kappa1);
            tbxLambda1.Text = prevLambda1 = VariableHandler.Lambda1.Format(Mtrl.Lambda1);

            tbxteIni.Text = prevteini = VariableHandler.teh.Format(Mtrl.teIni);
            tbxteFin.Text = prevtefin = VariableHandler.teh.Format(Mtrl.teFin);
            tbxte0.Text = prevte0 = VariableHandler.teh.Format(Mtrl.te0);

            tbxBetaDIni.Text = prevBetaBIni = VariableHandler.BetaD_ini.Format(Mtrl.BetaD_ini);
            tbxThetaRefIni.Text = prevThetaRefIni = VariableHandler.ThetaRef_ini.Format(Mtrl.ThetaRef_ini);
            tbxKappa3Ini.Text = prevKappa3Ini = VariableHandler.Kappa3_ini.Format(Mtrl.Kappa3_ini);

            tbxBetaDSet.Text = prevBetaBSet = VariableHandler.BetaD_set.Format(Mtrl.BetaD_set);
            tbxThetaRefSet.Text = prevThetaRefSet = VariableHandler.ThetaRef_set.Format(Mtrl.ThetaRef_set);
            tbxKappa3Set.Text = prevKappa3Set = VariableHandler.Kappa3_set.Format(Mtrl.Kappa3_set);

            tbxBetaDFin.Text = prevBetaBFin = VariableHandler.BetaD_fin.Format(Mtrl.BetaD_fin);
            tbxThetaRefFin.Text = prevThetaRefFin = VariableHandler.ThetaRef_fin.Format(Mtrl.ThetaRef_fin);
            tbxKappa3Fin.Text = prevKappa3Fin = VariableHandler.Kappa3_fin.Format(Mtrl.Kappa3_fin);

            tbxS.Text = prevS = VariableHandler.s.Format(Mtrl.S);
            tbxNSet.Text = prevNSet = VariableHandler.N_set.Format(Mtrl.n_set);
            tbxNCC28d.Text = prevN28d = VariableHandler.Ncc28d.Format(Mtrl.nCC28d);
            tbxFSet.Text = prevFccSet = VariableHandler.Fcc_set.Format(Mtrl.FSet);
            tbxFCC28d.Text = prevFcc28d = VariableHandler.Fcc28d.Format(Mtrl.Fcc28d);

            tbxDMaxDrop28d.Text = prevDMaxDrop28d = VariableHandler.DMaxDrop28d.Format(Mtrl.DMaxDrop28);
            tbxTempD.Text = prevTempD = VariableHandler.TempD.Format(Mtrl.TempD);
            tbxKappaTemp.Text = prevKappaTemp = VariableHandler.KappaTemp.Format(Mtrl.KappaTemp);
            tbxTimeD.Text = prevTimeD = VariableHandler.TimeD.Format(Mtrl.TimeD);
            tbxKappaTime.Text = prevKappaTime = VariableHandler.KappaTime.Format(Mtrl.KappaTime);

            tbxTimeSHR1.Text = prevTimeSHR1 = VariableHandler.TimeSHR1.Format(Mtrl.TimeSHR1);
            tbxEpsSHRTOT.Text = prevEpsSHRTOT = VariableHandler.EpsSHRTOT.Format(Mtrl.EpsSHRTOT);
            tbxThetaSHR.Text = prevThetaSHR = VariableHandler.ThetaSHR.Format(Mtrl.ThetaSHR);
            tbxEthaSHR.Text = prevEthaSHR = VariableHandler.EthaSHR.Format(Mtrl.EthaSHR);

            // ThetaTemp is read through Mtrl.RelaxData, which must therefore be non-null when
            // setup runs.
            tbxThetaTemp.Text = prevThetaTemp = VariableHandler.ThetaTemp.Format(Mtrl.RelaxData.ThetaTemp);

            tbxPoRatio.Text = prevPoRatio = VariableHandler.PoissonsRatio.Format(Mtrl.PoRatio);
            tbxAlfaHeat.Text = prevAlfaHeat = VariableHandler.AlfaH.Format(Mtrl.AlfaHeat);
            tbxFct28d.Text = prevFct28d = VariableHandler.Fct28d.Format(Mtrl.Fct28d);
            tbxBeta1.Text = prevBeta1 = VariableHandler.Beta1.Format(Mtrl.Beta1);
            tbxAlfact.Text = prevAlfact = VariableHandler.AlfaCT.Format(Mtrl.Alfact);
            tbxRhoT.Text = prevRhoT = VariableHandler.RhoT.Format(Mtrl.RhoT);
            tbxRhoFi.Text = prevRhoFi = VariableHandler.RhoFi.Format(Mtrl.RhoFi);

            // Called last so the enabled state matches the flags just shown in the check boxes.
            EnableControls();
        }

        /// <summary>
        /// Ties each optional text box to its flag on Mtrl. For example, with HasValidTo false and
        /// HasCO2Equ true, tbxValidTo is disabled and tbxCO2Ekv is enabled. It reads Mtrl, so
        /// callers need a material, and the check box handlers call it only after writing the new
        /// flag.
        /// </summary>
        void EnableControls()
        {
            tbxValidFrom.IsEnabled = Mtrl.HasValidFrom;
            tbxValidTo.IsEnabled = Mtrl.HasValidTo;
            tbxCO2Ekv.IsEnabled = Mtrl.HasCO2Equ;
        }

        /// <summary>
        /// The predicate rejects null and empty text, and the helper is given a message for that
        /// case. A name of three spaces has Length 3 and is accepted. Unlike the numeric boxes, no
        /// prev field is involved.
        /// </summary>
        private void tbxName_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInputString(tbxName,
                                               () => Mtrl.ProductName,
                                               x => Mtrl.ProductName = x,
                                               x => x != null && x.Length > 0,
                                               Xlator.X("Namnet får inte vara tomt"),
                                               new MNMtrlNameChange()))
            {
                // Marking the routed event handled stops later handlers on its route from acting
                // on it, unless they were registered to receive handled events.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Also runs for selection changes caused by SetupControls. The null check covers changes
        /// before Mtrl is assigned, and the equality check skips both the write and the
        /// notification when the combo already shows the material's class.
        /// Mtrl.StrengthClass.Equals is an instance call, so the material's strength class must be
        /// non-null here.
        /// </summary>
        private void cbStrengthClass_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if ((Mtrl == null) ||
                (Mtrl.StrengthClass.Equals(cbStrengthClass.SelectedItem)))
            {
                return;
            }

            // The cast relies on the items coming from MStrengthClassCol.List, which SetupControls
            // sets as ItemsSource.
            Mtrl.StrengthClass = (MStrengthClass)cbStrengthClass.SelectedItem;
            MNSendAll(new MNMtrlNameChange());
        }

        /// <summary>
        /// Same guard as the strength class handler. The static object.Equals accepts null on
        /// either side, so a material without a consistence class does not cause an exception here.
        /// </summary>
        private void cbConClass_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if ((Mtrl == null) ||
                Equals(Mtrl.ConClass, cbConClass.SelectedItem))
            {
                return;
            }

            Mtrl.ConClass = (MConsistenceClass)cbConClass.SelectedItem;
            MNSendAll(new MNMtrlNameChange());
        }

        /// <summary>
        /// The getter and setter lambdas capture this control and read Mtrl only when the helper
        /// invokes them. They therefore act on whatever Mtrl holds at that moment, not at the time
        /// the lambdas were built.
        /// </summary>
        private void tbxVct_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevVct, tbxVct,
                                         () => Mtrl.Vct,
                                         x => { Mtrl.Vct = x; },
                                         VariableHandler.Vct,
                                         new MNMtrlNameChange()))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Like Vct, Dmax sends MNMtrlNameChange on a change. The numeric boxes from Density onward
        /// send MNMtrlDataChange instead.
        /// </summary>
        private void tbxDmax_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevDmax, tbxDmax,
                                         () => Mtrl.Dmax,
                                         x => { Mtrl.Dmax = x; },
                                         VariableHandler.Dmax,
                                         new MNMtrlNameChange()))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// From here on, the numeric handlers share one pattern. Only the prev field, the text box,
        /// the Mtrl property and the VariableHandler entry differ between them.
        /// </summary>
        private void tbxDensity_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevDensity, tbxDensity,
                                         () => Mtrl.Density,
                                         x => { Mtrl.Density = x; },
                                         VariableHandler.Density,
                                         new MNMtrlDataChange()))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// The HeatCap box writes Mtrl.HeatCapacitivity through the HeatCap entry.
        /// </summary>
        private void tbxHeatCap_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevHeatCap, tbxHeatCap,
                                         () => Mtrl.HeatCapacitivity,
                                         x => { Mtrl.HeatCapacitivity = x; },
                                         VariableHandler.HeatCap,
                                         new MNMtrlDataChange()))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Opens DlgEditFuncOfDoubleDouble with teh as the X variable and HeatCond as the Y
        /// variable. The dialog receives Mtrl.HeatConductivity itself, and nothing is copied back
        /// here, so OK only sends MNMtrlDataChange; cancelling sends nothing.
        /// </summary>
        private void buEditHeatCond_Click(object sender, RoutedEventArgs e)
        {
            // Owner ties the dialog to the window containing this control, and ShowDialog below
            // blocks until the dialog closes.
            DlgEditFuncOfDoubleDouble dlg = new DlgEditFuncOfDoubleDouble() { Owner = Window.GetWindow(this) };
            dlg.Title = VariableHandler.HeatCond.Name;
            dlg.VarX = VariableHandler.teh;
            dlg.VarY = VariableHandler.HeatCond;
            dlg.Func = Mtrl.HeatConductivity;
            dlg.ShowDialog();
            // DialogResult is a bool?, so comparing it with true treats both false and null as a
            // cancel.
            if (dlg.DialogResult == true)
            {
                MNSendAll(new MNMtrlDataChange());
            }
        }

        /// <summary>
        /// Mtrl.Wc is formatted and passed with VariableHandler.Wu, the entry whose NameAndUnit
        /// labels tbWc.
        /// </summary>
        private void tbxWc_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevWc, tbxWc,
                                         () => Mtrl.Wc,
                                         x => { Mtrl.Wc = x; },
                                         VariableHandler.Wu,
                                         new MNMtrlDataChange()))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// CemCont uses the entry of the same name for its label, its formatting and its input.
        /// </summary>
        private void tbxCemCont_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevCemCont, tbxCemCont,
                                         () => Mtrl.CemCont,
                                         x => { Mtrl.CemCont = x; },
                                         VariableHandler.CemCont,
                                         new MNMtrlDataChange()))
            {
                e.Handled = true;
            }
        }

        private void tbxt1_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevt1, tbxt1,
                                         () => Mtrl.t1,
                                         x => { Mtrl.t1 = x; },
                                         VariableHandler.t1,
                                         new MNMtrlDataChange()))
            {
                e.Handled = true;
            }
        }

        private void tbxKappa1_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevKappa1, tbxKappa1,
                                         () => Mtrl.Kappa1,
                                         x => { Mtrl.Kappa1 = x; },
                                         VariableHandler.Kappa1,
                                         new MNMtrlDataChange()))
            {
                e.Handled = true;
            }
        }

        private void tbxLambda1_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevLambda1, tbxLambda1,
                                         () => Mtrl.Lambda1,
                                         x => { Mtrl.Lambda1 = x; },
                                         VariableHandler.Lambda1,
                                         new MNMtrlDataChange()))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// teIni and teFin both use VariableHandler.teh, while tbxte0_TELVINOValidate passes
        /// VariableHandler.te0.
        /// </summary>
        private void tbxteIni_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevteini, tbxteIni,
                                         () => Mtrl.teIni,
                                         x => { Mtrl.teIni = x; },
                                         VariableHandler.teh,
                                         new MNMtrlDataChange()))
            {
                e.Handled = true;
            }
        }

        private void tbxteFin_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevtefin, tbxteFin,
                                         () => Mtrl.teFin,
                                         x => { Mtrl.teFin = x; },
                                         VariableHandler.teh,
                                         new MNMtrlDataChange()))
            {
                e.Handled = true;
            }
        }

        private void tbxte0_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevte0, tbxte0,
                                         () => Mtrl.te0,
                                         x => { Mtrl.te0 = x; },
                                         VariableHandler.te0,
                                         new MNMtrlDataChange()))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// The initial, set and final groups each have a BetaD, a ThetaRef and a Kappa3 box, and
        /// every box has its own prev field.
        /// </summary>
        private void tbxBetaDIni_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevBetaBIni, tbxBetaDIni,
                                         () => Mtrl.BetaD_ini,
                                         x => { Mtrl.BetaD_ini = x; },
                                         VariableHandler.BetaD_ini,
                                         new MNMtrlDataChange()))
            {
                e.Handled = true;
            }
        }

        private void tbxThetaRefIni_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevThetaRefIni, tbxThetaRefIni,
                                         () => Mtrl.ThetaRef_ini,
                                         x => { Mtrl.ThetaRef_ini = x; },
                                         VariableHandler.ThetaRef_ini,
                                         new MNMtrlDataChange()))
            {
                e.Handled = true;
            }
        }

        private void tbxKappa3Ini_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevKappa3Ini, tbxKappa3Ini,
                                         () => Mtrl.Kappa3_ini,
                                         x => { Mtrl.Kappa3_ini = x; },
                                         VariableHandler.Kappa3_ini,
                                         new MNMtrlDataChange()))
            {
                e.Handled = true;
            }
        }

        private void tbxBetaDSet_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevBetaBSet, tbxBetaDSet,
                                         () => Mtrl.BetaD_set,
                                         x => { Mtrl.BetaD_set = x; },
                                         VariableHandler.BetaD_set,
                                         new MNMtrlDataChange()))
            {
                e.Handled = true;
            }
        }

        private void tbxThetaRefSet_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevThetaRefSet, tbxThetaRefSet,
                                         () => Mtrl.ThetaRef_set,
                                         x => { Mtrl.ThetaRef_set = x; },
                                         VariableHandler.ThetaRef_set,
                                         new MNMtrlDataChange()))
            {
                e.Handled = true;
            }
        }

        private void tbxKappa3Set_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevKappa3Set, tbxKappa3Set,
                                         () => Mtrl.Kappa3_set,
                                         x => { Mtrl.Kappa3_set = x; },
                                         VariableHandler.Kappa3_set,
                                         new MNMtrlDataChange()))
            {
                e.Handled = true;
            }
        }

        private void tbxBetaDFin_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevBetaBFin, tbxBetaDFin,
                                         () => Mtrl.BetaD_fin,
                                         x => { Mtrl.BetaD_fin = x; },
                                         VariableHandler.BetaD_fin,
                                         new MNMtrlDataChange()))
            {
                e.Handled = true;
            }
        }

        private void tbxThetaRefFin_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevThetaRefFin, tbxThetaRefFin,
                                         () => Mtrl.ThetaRef_fin,
                                         x => { Mtrl.ThetaRef_fin = x; },
                                         VariableHandler.ThetaRef_fin,
                                         new MNMtrlDataChange()))
            {
                e.Handled = true;
            }
        }

        private void tbxKappa3Fin_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevKappa3Fin, tbxKappa3Fin,
                                         () => Mtrl.Kappa3_fin,
                                         x => { Mtrl.Kappa3_fin = x; },
                                         VariableHandler.Kappa3_fin,
                                         new MNMtrlDataChange()))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Mtrl.S is paired with the lower-case VariableHandler.s entry.
        /// </summary>
        private void tbxS_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevS, tbxS,
                                         () => Mtrl.S,
                                         x => { Mtrl.S = x; },
                                         VariableHandler.s,
                                         new MNMtrlDataChange()))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// n_set goes through the N_set entry, and nCC28d in the next handler goes through Ncc28d
        /// with prevN28d.
        /// </summary>
        private void tbxNSet_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevNSet, tbxNSet,
                                         () => Mtrl.n_set,
                                         x => { Mtrl.n_set = x; },
                                         VariableHandler.N_set,
                                         new MNMtrlDataChange()))
            {
                e.Handled = true;
            }
        }

        private void tbxNCC28d_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevN28d, tbxNCC28d,
                                         () => Mtrl.nCC28d,
                                         x => { Mtrl.nCC28d = x; },
                                         VariableHandler.Ncc28d,
                                         new MNMtrlDataChange()))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// tbxFSet writes Mtrl.FSet, keeps its text in prevFccSet and passes
        /// VariableHandler.Fcc_set.
        /// </summary>
        private void tbxFSet_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevFccSet, tbxFSet,
                                         () => Mtrl.FSet,
                                         x => { Mtrl.FSet = x; },
                                         VariableHandler.Fcc_set,
                                         new MNMtrlDataChange()))
            {
                e.Handled = true;
            }
        }

        private void tbxFCC28d_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevFcc28d, tbxFCC28d,
                                         () => Mtrl.Fcc28d,
                                         x => { Mtrl.Fcc28d = x; },
                                         VariableHandler.Fcc28d,
                                         new MNMtrlDataChange()))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Writes Mtrl.DMaxDrop28 through the DMaxDrop28d entry.
        /// </summary>
        private void tbxDMaxDrop28d_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevDMaxDrop28d, tbxDMaxDrop28d,
                                         () => Mtrl.DMaxDrop28,
                                         x => { Mtrl.DMaxDrop28 = x; },
                                         VariableHandler.DMaxDrop28d,
                                         new MNMtrlDataChange()))
            {
                e.Handled = true;
            }
        }

        private void tbxTempD_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevTempD, tbxTempD,
                                         () => Mtrl.TempD,
                                         x => { Mtrl.TempD = x; },
                                         VariableHandler.TempD,
                                         new MNMtrlDataChange()))
            {
                e.Handled = true;
            }
        }

        private void tbxKappaTemp_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevKappaTemp, tbxKappaTemp,
                                         () => Mtrl.KappaTemp,
                                         x => { Mtrl.KappaTemp = x; },
                                         VariableHandler.KappaTemp,
                                         new MNMtrlDataChange()))
            {
                e.Handled = true;
            }
        }

        private void tbxTimeD_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevTimeD, tbxTimeD,
                                         () => Mtrl.TimeD,
                                         x => { Mtrl.TimeD = x; },
                                         VariableHandler.TimeD,
                                         new MNMtrlDataChange()))
            {
                e.Handled = true;
            }
        }

        private void tbxKappaTime_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevKappaTime, tbxKappaTime,
                                         () => Mtrl.KappaTime,
                                         x => { Mtrl.KappaTime = x; },
                                         VariableHandler.KappaTime,
                                         new MNMtrlDataChange()))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Gives the dialog Mtrl.Binder and, on OK, rebuilds the caption from
        /// Mtrl.Binder.ToString(). Because Mtrl.Binder is not reassigned here, the caption shows
        /// whatever state that object holds after the dialog closes.
        /// </summary>
        private void buBindClass_Click(object sender, RoutedEventArgs e)
        {
            DlgEditBinders dlg = new DlgEditBinders() { Owner = Window.GetWindow(this) };
            dlg.Bind = Mtrl.Binder;
            dlg.ShowDialog();
            if (dlg.DialogResult == true)
            {
                buBindClass.Content = Mtrl.Binder.ToString();
                MNSendAll(new MNMtrlDataChange());
            }
        }

        /// <summary>
        /// Works like buBindClass_Click, but for Mtrl.ExpClass and the buExpClass caption.
        /// </summary>
        private void buExpClass_Click(object sender, RoutedEventArgs e)
        {
            DlgEditExpClasses dlg = new DlgEditExpClasses() { Owner = Window.GetWindow(this) };
            dlg.ExpClass = Mtrl.ExpClass;
            dlg.ShowDialog();
            if (dlg.DialogResult == true)
            {
                buExpClass.Content = Mtrl.ExpClass.ToString();
                MNSendAll(new MNMtrlDataChange());
            }
        }

        /// <summary>
        /// IsChecked is a bool?, and comparing it with true counts an indeterminate state as false.
        /// The flag is written before EnableControls, which reads it, and the notification is sent
        /// last, after the flag and the enabled state are both updated.
        /// </summary>
        private void chbValidFrom_Click(object sender, RoutedEventArgs e)
        {
            Mtrl.HasValidFrom = (chbValidFrom.IsChecked == true);
            EnableControls();
            MNSendAll(new MNMtrlDataChange());
        }

        /// <summary>
        /// Same order as chbValidFrom_Click, applied to HasValidTo and tbxValidTo.
        /// </summary>
        private void chbValidTo_Click(object sender, RoutedEventArgs e)
        {
            Mtrl.HasValidTo = (chbValidTo.IsChecked == true);
            EnableControls();
            MNSendAll(new MNMtrlDataChange());
        }

        /// <summary>
        /// No text box depends on IsHistorical, so EnableControls is not called here.
        /// </summary>
        private void chbHistorical_Click(object sender, RoutedEventArgs e)
        {
            Mtrl.IsHistorical = (chbHistorical.IsChecked == true);
            MNSendAll(new MNMtrlDataChange());
        }

        /// <summary>
        /// Same order again, for HasCO2Equ and tbxCO2Ekv.
        /// </summary>
        private void chbCO2Ekv_Click(object sender, RoutedEventArgs e)
        {
            Mtrl.HasCO2Equ = (chbCO2Ekv.IsChecked == true);
            EnableControls();
            MNSendAll(new MNMtrlDataChange());
        }

        /// <summary>
        /// Uses VariableHandler.ValidFromDate, as SetupControls does, and keeps its text in
        /// prevValidFrom.
        /// </summary>
        private void tbxValidFrom_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevValidFrom, tbxValidFrom,
                                         () => Mtrl.ValidFrom,
                                         x => { Mtrl.ValidFrom = x; },
                                         VariableHandler.ValidFromDate,
                                         new MNMtrlDataChange()))
            {
                e.Handled = true;
            }
        }

        private void tbxValidTo_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevValidTo, tbxValidTo,
                                         () => Mtrl.ValidTo,
                                         x => { Mtrl.ValidTo = x; },
                                         VariableHandler.ValidToDate,
                                         new MNMtrlDataChange()))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Writes Mtrl.CO2Equ whatever HasCO2Equ holds; the flag only decides whether the box is
        /// enabled.
        /// </summary>
        private void tbxCO2Ekv_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevCO2, tbxCO2Ekv,
                                         () => Mtrl.CO2Equ,
                                         x => { Mtrl.CO2Equ = x; },
                                         VariableHandler.CO2Equ,
                                         new MNMtrlDataChange()))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// The always-true predicate accepts any text, including an empty one, so no rejection
        /// message is given. A description change sends MNMtrlNameChange, just as a name change
        /// does.
        /// </summary>
        private void tbxDescription_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInputString(tbxDescription,
                                               () => Mtrl.Description,
                                               x => { Mtrl.Description = x; },
                                               x => true,
                                               "",
                                               new MNMtrlNameChange()))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Clicking the option that is already selected returns without writing or notifying. For
        /// example, clicking General while RecipeTypeWannaBe is General sends nothing, whereas
        /// clicking it while the value is Own stores General and sends MNMtrlDataChange.
        /// </summary>
        private void rbGeneral_Click(object sender, RoutedEventArgs e)
        {
            if (Mtrl.RecipeTypeWannaBe == MAbsYoungConcrete.MConcreteRecipeTypeEnum.General)
            {
                return;
            }

            Mtrl.RecipeTypeWannaBe = MAbsYoungConcrete.MConcreteRecipeTypeEnum.General;
            MNSendAll(new MNMtrlDataChange());
        }

        /// <summary>
        /// Same guard as rbGeneral_Click, for FullyTested.
        /// </summary>
        private void rbFullTested_Click(object sender, RoutedEventArgs e)
        {
            if (Mtrl.RecipeTypeWannaBe == MAbsYoungConcrete.MConcreteRecipeTypeEnum.FullyTested)
            {
                return;
            }

            Mtrl.RecipeTypeWannaBe = MAbsYoungConcrete.MConcreteRecipeTypeEnum.FullyTested;
            MNSendAll(new MNMtrlDataChange());
        }

        /// <summary>
        /// Same guard again, for Own.
        /// </summary>
        private void rbOwn_Click(object sender, RoutedEventArgs e)
        {
            if (Mtrl.RecipeTypeWannaBe == MAbsYoungConcrete.MConcreteRecipeTypeEnum.Own)
            {
                return;
            }

            Mtrl.RecipeTypeWannaBe = MAbsYoungConcrete.MConcreteRecipeTypeEnum.Own;
            MNSendAll(new MNMtrlDataChange());
        }

        /// <summary>
        /// The four SHR boxes follow the numeric pattern, each with its own prev field and
        /// VariableHandler entry.
        /// </summary>
        private void tbxTimeSHR1_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevTimeSHR1, tbxTimeSHR1,
                                         () => Mtrl.TimeSHR1,
                                         x => { Mtrl.TimeSHR1 = x; },
                                         VariableHandler.TimeSHR1,
                                         new MNMtrlDataChange()))
            {
                e.Handled = true;
            }
        }

        private void tbxEpsSHRTOT_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevEpsSHRTOT, tbxEpsSHRTOT,
                                         () => Mtrl.EpsSHRTOT,
                                         x => { Mtrl.EpsSHRTOT = x; },
                                         VariableHandler.EpsSHRTOT,
                                         new MNMtrlDataChange()))
            {
                e.Handled = true;
            }
        }

        private void tbxThetaSHR_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevThetaSHR, tbxThetaSHR,
                                         () => Mtrl.ThetaSHR,
                                         x => { Mtrl.ThetaSHR = x; },
                                         VariableHandler.ThetaSHR,
                                         new MNMtrlDataChange()))
            {
                e.Handled = true;
            }
        }

        private void tbxEthaSHR_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevEthaSHR, tbxEthaSHR,
                                         () => Mtrl.EthaSHR,
                                         x => { Mtrl.EthaSHR = x; },
                                         VariableHandler.EthaSHR,
                                         new MNMtrlDataChange()))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Both lambdas go through Mtrl.RelaxData, so it must be non-null whenever the helper calls
        /// them.
        /// </summary>
        private void tbxThetaTemp_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevThetaTemp, tbxThetaTemp,
                                         () => Mtrl.RelaxData.ThetaTemp,
                                         x => { Mtrl.RelaxData.ThetaTemp = x; },
                                         VariableHandler.ThetaTemp,
                                         new MNMtrlDataChange()))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Mtrl.PoRatio is paired with the PoissonsRatio entry.
        /// </summary>
        private void tbxPoRatio_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevPoRatio, tbxPoRatio,
                                         () => Mtrl.PoRatio,
                                         x => { Mtrl.PoRatio = x; },
                                         VariableHandler.PoissonsRatio,
                                         new MNMtrlDataChange()))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Mtrl.AlfaHeat is paired with the AlfaH entry.
        /// </summary>
        private void tbxAlfaHeat_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevAlfaHeat, tbxAlfaHeat,
                                         () => Mtrl.AlfaHeat,
                                         x => { Mtrl.AlfaHeat = x; },
                                         VariableHandler.AlfaH,
                                         new MNMtrlDataChange()))
            {
                e.Handled = true;
            }
        }

        private void tbxFct28d_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevFct28d, tbxFct28d,
                                         () => Mtrl.Fct28d,
                                         x => { Mtrl.Fct28d = x; },
                                         VariableHandler.Fct28d,
                                         new MNMtrlDataChange()))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Mtrl.Alfact is paired with the AlfaCT entry.
        /// </summary>
        private void tbxAlfact_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevAlfact, tbxAlfact,
                                         () => Mtrl.Alfact,
                                         x => { Mtrl.Alfact = x; },
                                         VariableHandler.AlfaCT,
                                         new MNMtrlDataChange()))
            {
                e.Handled = true;
            }
        }

        private void tbxRhoT_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevRhoT, tbxRhoT,
                                         () => Mtrl.RhoT,
                                         x => { Mtrl.RhoT = x; },
                                         VariableHandler.RhoT,
                                         new MNMtrlDataChange()))
            {
                e.Handled = true;
            }
        }

        private void tbxRhoFi_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevRhoFi, tbxRhoFi,
                                         () => Mtrl.RhoFi,
                                         x => { Mtrl.RhoFi = x; },
                                         VariableHandler.RhoFi,
                                         new MNMtrlDataChange()))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Beta1 follows the same pattern, with prevBeta1 and VariableHandler.Beta1.
        /// </summary>
        private void tbxBeta1_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevBeta1, tbxBeta1,
                                         () => Mtrl.Beta1,
                                         x => { Mtrl.Beta1 = x; },
                                         VariableHandler.Beta1,
                                         new MNMtrlDataChange()))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Opens DlgEditRelaxYC with Mtrl.RelaxData and the value Mtrl.teIni holds when the button
        /// is clicked. On OK, only MNMtrlDataChange is sent, because nothing is copied back from
        /// the dialog here.
        /// </summary>
        private void buEditRelax_Click(object sender, RoutedEventArgs e)
        {
            DlgEditRelaxYC dlg = new DlgEditRelaxYC() { Owner = Window.GetWindow(this) };
            dlg.Title = Xlator.X("Relaxationsdata");
            dlg.Relax = Mtrl.RelaxData;
            dlg.te_ini = Mtrl.teIni;
            dlg.ShowDialog();
            if (dlg.DialogResult == true)
            {
                MNSendAll(new MNMtrlDataChange());
            }
        }
    }
}

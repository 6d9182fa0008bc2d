/*
 * Editor control for a young-concrete material held in Mtrl (type MYoungConcrete2013). The
 * constructor fills every caption from Xlator or VariableHandler, and the first Loaded event
 * copies the material's values into the controls and records each formatted number or date in a
 * matching prev field. Each text box has a TELVINOValidate handler that passes that prev field, a
 * getter, a setter and the matching VariableHandler entry to ProcessAndValidateInput. Combo boxes,
 * check boxes, radio buttons and dialog buttons write into Mtrl directly. Every change is
 * announced with MNSendAll: MNMtrlNameChange for name, strength class, consistence class, vct,
 * Dmax and description, and MNMtrlDataChange for all other fields.
 */
using System;
using System.Collections.Generic;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Materials;
using System.Windows.Controls;
using System.Windows;
using TELVINO.ConTeSt.MiscGUIWPF;
using TELVINO.ConTeSt.MaterialGUIWPF;

namespace TELVINO.ConTeSt.MtrlEditGUIWPF
{
    /// <summary>
    /// Interaction logic for UCMYoungConcrete2013.xaml
    /// </summary>
    public partial class UCMYoungConcrete2013 : MtrlUC
    {
        /// <summary>
        /// The material being edited. It must be assigned before the control is first loaded,
        /// because its values are copied into the controls only once. Most handlers below
        /// dereference it without a null check.
        /// </summary>
        public MYoungConcrete2013 Mtrl { get; set; }

        /// <summary>
        /// Sets captions only. No material values are read here, since Mtrl is normally not yet
        /// assigned when the constructor runs.
        /// </summary>
        public UCMYoungConcrete2013()
        {
            InitializeComponent();
            // XI is called with a fixed key string plus the default caption, while X gets the
            // caption text alone.
            txMaterialModel.Text = Xlator.XI("7b172bf8-fd99-4bee-9dec-023ff2644aed", "Ung betong:");
            gbhdClassification.Text = Xlator.XI("c0565284-37d3-441e-a9a1-17773618a1d5", "Klassificering");
            tbRecipeType.Text = Xlator.X("Recepttyp");
            rbOwn.Content = Xlator.X("Eget");
            rbGeneral.Content = Xlator.X("Generellt");
            rbFullTested.Content = Xlator.X("Fullprovat");
            tbStrengthClass.Text = Xlator.XI("699976f1-b085-471d-8bea-099491a82b6a", "Hållfasthetsklass");
            tbBindClass.Text = Xlator.X("Bindemedel");
            tbVct.Text = Xlator.XI("a366c7fc-828c-444f-8fc4-aa2441194de0", "Vct_ekv ≤ (-)");
            tbConClass.Text = Xlator.XI("e4aef800-cd5a-4b71-a422-9e2bf9fdfd90", "Konsistensklass");
            // Captions taken from a VariableHandler entry use NameAndUnit, so the label names the
            // same variable whose Format and validation are used for the box beside it.
            tbDmax.Text = VariableHandler.Dmax.NameAndUnit;
            tbExpClass.Text = Xlator.X("");
            chbValidFrom.Content = Xlator.X("Giltigt fr.o.m.");
            chbValidTo.Content = Xlator.X("Giltigt t.o.m.");
            chbHistorical.Content = Xlator.X("Historiskt");
            chbCO2Ekv.Content = Xlator.X("CO2-ekv (kg/ton)");
            tbDescription.Text = Xlator.X("Beskrivning");

            gbhdGeneral.Text = Xlator.XI("4e4c2502-eff5-4913-a0da-003ea5ae676d", "Allmänt");
            tbDensity.Text = VariableHandler.Density.NameAndUnit;
            tbHeatCap.Text = VariableHandler.HeatCap.NameAndUnit;
            // Only Name is used here, without a unit. The value is a function edited through
            // buEditHeatCond, not typed into a text box.
            tbHeatCond.Text = VariableHandler.HeatCond.Name;
            buEditHeatCond.Content = Xlator.XI("ee877548-bdae-455e-87ef-32547308d512", "Redigera...");

            gbhdHeatDevelopment.Text = Xlator.XI("0ddba4a9-0287-4bef-aa59-2df2652098cb", "Värmeutveckling");
            tbWc.Text = VariableHandler.Wu.NameAndUnit;
            tbCemCont.Text = VariableHandler.CemCont.NameAndUnit;
            tbt1.Text = VariableHandler.t1.NameAndUnit;
            tbKappa1.Text = VariableHandler.Kappa1.NameAndUnit;
            tbLambda1.Text = VariableHandler.Lambda1.NameAndUnit;

            gbhdMaturityStrength.Text = Xlator.XI("57961ba0-544e-4a3b-934e-5c3c76092422", "Mognad och hållfasthet");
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

            gbhdStrengthReduction.Text = Xlator.XI("2baae2ca-a748-48e7-b2b8-aa527ec97454", "Hållfasthetssänkning pga. hög temperatur");
            tbDMaxDrop28d.Text = VariableHandler.DMaxDrop28d.NameAndUnit;
            tbTempD.Text = VariableHandler.TempD.NameAndUnit;
            tbKappaTemp.Text = VariableHandler.KappaTemp.NameAndUnit;
            tbTimeD.Text = VariableHandler.TimeD.NameAndUnit;
            tbKappaTime.Text = VariableHandler.KappaTime.NameAndUnit;
        }

        /// <summary>
        /// WPF raises Loaded again each time the control re-enters a visual tree, for example when
        /// a tab is revisited. This flag limits SetupControls to the first time. As a result, a
        /// Mtrl assigned after the first load is not shown.
        /// </summary>
        private bool firstExecuted = false;
        private void UCLoaded(object sender, RoutedEventArgs e)
        {
            if (!firstExecuted)
            {
                SetupControls();
                firstExecuted = true;
            }
        }

        /// <summary>
        /// Copies each property of Mtrl into its control. Each numeric or date box and its prev
        /// field receive the same formatted string through a chained assignment, so every prev
        /// field starts equal to the text on screen. Does nothing while Mtrl is null.
        /// </summary>
        private void SetupControls()
        {
            if (Mtrl != null)
            {
                tbxName.Text = Mtrl.ProductName;
                // Exactly one radio button ends up checked when RecipeTypeWannaBe is Own, General
                // or FullyTested. Any other value leaves all three unchecked.
                rbOwn.IsChecked = (Mtrl.RecipeTypeWannaBe == MAbsYoungConcrete.MConcreteRecipeTypeEnum.Own);
                rbGeneral.IsChecked = (Mtrl.RecipeTypeWannaBe == MAbsYoungConcrete.MConcreteRecipeTypeEnum.General);
                rbFullTested.IsChecked = (Mtrl.RecipeTypeWannaBe == MAbsYoungConcrete.MConcreteRecipeTypeEnum.FullyTested);

                buBindClass.Content = Mtrl.Binder.ToString();
                // ItemsSource is set before SelectedItem so the item can be found in the list. The
                // SelectionChanged this raises sees StrengthClass already equal to the selection
                // and returns without sending a message.
                cbStrengthClass.ItemsSource = MStrengthClassCol.List;
                cbStrengthClass.SelectedItem = Mtrl.StrengthClass;

                // Vct is shown and later validated through VariableHandler.Vct. Keeping the same
                // entry for Format here and for validation keeps the text format consistent.
                tbxVct.Text = prevVct = VariableHandler.Vct.Format(Mtrl.Vct);

                cbConClass.ItemsSource = MConsistenceClassCol.List;
                cbConClass.SelectedItem = Mtrl.ConClass;

                // Dmax is an int property, yet it goes through the same Format call pattern as the
                // double fields.
                tbxDmax.Text = prevDmax = VariableHandler.Dmax.Format(Mtrl.Dmax);

                buExpClass.Content = Mtrl.ExpClass.ToString();

                chbValidFrom.IsChecked = Mtrl.HasValidFrom;
                // The date text is filled even when HasValidFrom is false. EnableControls then
                // only disables the box, so the stored date stays visible.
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

                // All three te values are formatted with the teh entry.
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

                // Called last, after the flag check boxes are set, so the date and CO2 boxes open
                // enabled or disabled to match the loaded flags.
                EnableControls();
            }
        }

        /// <summary>
        /// Enables each box only while its flag on Mtrl is set. Disabling a box does not clear the
        /// value held in Mtrl. Mtrl is read unguarded, so call this only after a material is
        /// assigned.
        /// </summary>
        private void EnableControls()
        {
            tbxValidFrom.IsEnabled = Mtrl.HasValidFrom;
            tbxValidTo.IsEnabled = Mtrl.HasValidTo;
            tbxCO2Ekv.IsEnabled = Mtrl.HasCO2Equ;
        }

        /// <summary>
        /// The predicate rejects null or empty text, and the translated message is passed along for
        /// that case. For example, clearing the box fails the check and the handler marks the event
        /// handled.
        /// </summary>
        private void tbxName_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInputString(tbxName,
                delegate() { return Mtrl.ProductName; },
                delegate(string x) { Mtrl.ProductName = x; },
                delegate(string x) { return x != null && x.Length > 0; },
                Xlator.XI("464db5a3-5ae9-4995-a2ea-ec5a3e9d075e", "Namnet får inte vara tomt"),
                new MNMtrlNameChange()))
            {
                // A false result from the helper marks the routed event handled. In WPF, this
                // stops it reaching later handlers that did not register for handled events.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Guards return early when no material is attached or the selection already equals the
        /// stored class. Without the second guard, the programmatic SelectedItem assignment in
        /// SetupControls would send a spurious name-change message.
        /// </summary>
        private void cbStrengthClass_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (Mtrl == null) return;

            if(Mtrl.StrengthClass.Equals(cbStrengthClass.SelectedItem)) return;

            // The cast expects the selected item to come from MStrengthClassCol.List, the
            // ItemsSource set in SetupControls.
            Mtrl.StrengthClass = (MStrengthClass)cbStrengthClass.SelectedItem;

            MNSendAll(new MNMtrlNameChange());
        }

        private void cbConClass_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (Mtrl == null) return;

            // Object.Equals treats two nulls as equal and allows a null on either side, so a
            // cleared selection that matches a null ConClass sends nothing.
            if (Object.Equals(Mtrl.ConClass, cbConClass.SelectedItem)) return;

            Mtrl.ConClass = (MConsistenceClass)cbConClass.SelectedItem;

            MNSendAll(new MNMtrlNameChange());
        }

        /// <summary>
        /// Last text accepted for the vct box. It is passed by ref, so the helper can both read it
        /// and replace it.
        /// </summary>
        private string prevVct;
        private void tbxVct_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            // Vct changes are announced as name changes, the same as strength class and
            // consistence class.
            if (!ProcessAndValidateInput(ref prevVct, tbxVct,
                delegate() { return Mtrl.Vct; },
                delegate(double x) { Mtrl.Vct = x; },
                VariableHandler.Vct,
                new MNMtrlNameChange()
                ))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Last accepted Dmax text, passed by ref like the other prev fields.
        /// </summary>
        private string prevDmax;
        private void tbxDmax_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            // Dmax is held as an int, so this call passes int getter and setter delegates, while
            // nearly all other fields use double.
            if (!ProcessAndValidateInput(ref prevDmax, tbxDmax,
                delegate() { return Mtrl.Dmax; },
                delegate(int x) { Mtrl.Dmax = x; },
                VariableHandler.Dmax,
                new MNMtrlNameChange()
                ))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Last accepted density text.
        /// </summary>
        private string prevDensity;
        private void tbxDensity_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            // Density and the fields after it send MNMtrlDataChange rather than a name change.
            if (!ProcessAndValidateInput(ref prevDensity, tbxDensity,
                delegate() { return Mtrl.Density; },
                delegate(double x) { Mtrl.Density = x; },
                VariableHandler.Density,
                new MNMtrlDataChange()
                ))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Last accepted heat capacity text. SetupControls fills it from Mtrl.HeatCapacitivity.
        /// </summary>
        private string prevHeatCap;
        private void tbxHeatCap_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevHeatCap, tbxHeatCap,
                delegate() { return Mtrl.HeatCapacitivity; },
                delegate(double x) { Mtrl.HeatCapacitivity = x; },
                VariableHandler.HeatCap,
                new MNMtrlDataChange()
                ))
            {
                e.Handled = true;
            }
        }
        
        /// <summary>
        /// Opens a modal function editor on Mtrl.HeatConductivity, with teh as the x variable and
        /// HeatCond as the y variable. The dialog is owned by the window that hosts this control.
        /// </summary>
        private void buEditHeatCond_Click(object sender, RoutedEventArgs e)
        {
            DlgEditFuncOfDoubleDouble dlg = new DlgEditFuncOfDoubleDouble();
            dlg.Owner = Window.GetWindow(this);

            dlg.Title = VariableHandler.HeatCond.Name;
            dlg.VarX = VariableHandler.teh;
            dlg.VarY = VariableHandler.HeatCond;
            dlg.Func = Mtrl.HeatConductivity;
            
            // ShowDialog blocks until the dialog closes, so DialogResult is final when it is
            // checked below.
            dlg.ShowDialog();

            // DialogResult is a nullable bool. Only an explicit true sends the change message,
            // while false or null (cancel or close) sends nothing. Nothing is read back from the
            // dialog here.
            if (dlg.DialogResult == true)
            {
                MNSendAll(new MNMtrlDataChange());
            }
        }

        /// <summary>
        /// Last accepted text for the Wc box.
        /// </summary>
        private string prevWc;
        private void tbxWc_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            // Wc is formatted and validated with VariableHandler.Wu, the same entry SetupControls
            // and the caption use.
            if (!ProcessAndValidateInput(ref prevWc, tbxWc,
                delegate() { return Mtrl.Wc; },
                delegate(double x) { Mtrl.Wc = x; },
                VariableHandler.Wu,
                new MNMtrlDataChange()
                ))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Last accepted cement content text.
        /// </summary>
        private string prevCemCont;
        private void tbxCemCont_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevCemCont, tbxCemCont,
                delegate() { return Mtrl.CemCont; },
                delegate(double x) { Mtrl.CemCont = x; },
                VariableHandler.CemCont,
                new MNMtrlDataChange()
                ))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Last accepted t1 text.
        /// </summary>
        private string prevt1;
        private void tbxt1_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevt1, tbxt1,
                delegate() { return Mtrl.t1; },
                delegate(double x) { Mtrl.t1 = x; },
                VariableHandler.t1,
                new MNMtrlDataChange()
                ))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Last accepted Kappa1 text.
        /// </summary>
        private string prevKappa1;
        private void tbxKappa1_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevKappa1, tbxKappa1,
                delegate() { return Mtrl.Kappa1; },
                delegate(double x) { Mtrl.Kappa1 = x; },
                VariableHandler.Kappa1,
                new MNMtrlDataChange()
                ))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Last accepted Lambda1 text.
        /// </summary>
        private string prevLambda1;
        private void tbxLambda1_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevLambda1, tbxLambda1,
                delegate() { return Mtrl.Lambda1; },
                delegate(double x) { Mtrl.Lambda1 = x; },
                VariableHandler.Lambda1,
                new MNMtrlDataChange()
                ))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Last accepted teIni text.
        /// </summary>
        private string prevteini;
        private void tbxteIni_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            // Validated with the teh entry, the same one SetupControls uses to format teIni.
            if (!ProcessAndValidateInput(ref prevteini, tbxteIni,
                delegate() { return Mtrl.teIni; },
                delegate(double x) { Mtrl.teIni = x; },
                VariableHandler.teh,
                new MNMtrlDataChange()
                ))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Last accepted teFin text.
        /// </summary>
        private string prevtefin;
        private void tbxteFin_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            // Validated with the teh entry, like teIni.
            if (!ProcessAndValidateInput(ref prevtefin, tbxteFin,
                delegate() { return Mtrl.teFin; },
                delegate(double x) { Mtrl.teFin = x; },
                VariableHandler.teh,
                new MNMtrlDataChange()
                ))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Last accepted te0 text.
        /// </summary>
        private string prevte0;
        private void tbxte0_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevte0, tbxte0,
                delegate() { return Mtrl.te0; },
                delegate(double x) { Mtrl.te0 = x; },
                VariableHandler.te0,
                new MNMtrlDataChange()
                ))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Last accepted text for the initial BetaD box.
        /// </summary>
        private string prevBetaBIni;
        private void tbxBetaDIni_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            // The three ini, set and fin groups each pair a BetaD, a ThetaRef and a Kappa3 value.
            // Every one of these handlers follows the same getter, setter and entry pattern.
            if (!ProcessAndValidateInput(ref prevBetaBIni, tbxBetaDIni,
                delegate() { return Mtrl.BetaD_ini; },
                delegate(double x) { Mtrl.BetaD_ini = x; },
                VariableHandler.BetaD_ini,
                new MNMtrlDataChange()
                ))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Last accepted initial ThetaRef text.
        /// </summary>
        private string prevThetaRefIni;
        private void tbxThetaRefIni_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevThetaRefIni, tbxThetaRefIni,
                delegate() { return Mtrl.ThetaRef_ini; },
                delegate(double x) { Mtrl.ThetaRef_ini = x; },
                VariableHandler.ThetaRef_ini,
                new MNMtrlDataChange()
                ))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Last accepted initial Kappa3 text.
        /// </summary>
        private string prevKappa3Ini;
        private void tbxKappa3Ini_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevKappa3Ini, tbxKappa3Ini,
                delegate() { return Mtrl.Kappa3_ini; },
                delegate(double x) { Mtrl.Kappa3_ini = x; },
                VariableHandler.Kappa3_ini,
                new MNMtrlDataChange()
                ))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Last accepted BetaD_set text.
        /// </summary>
        private string prevBetaBSet;
        private void tbxBetaDSet_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevBetaBSet, tbxBetaDSet,
                delegate() { return Mtrl.BetaD_set; },
                delegate(double x) { Mtrl.BetaD_set = x; },
                VariableHandler.BetaD_set,
                new MNMtrlDataChange()
                ))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Last accepted ThetaRef_set text.
        /// </summary>
        private string prevThetaRefSet;
        private void tbxThetaRefSet_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevThetaRefSet, tbxThetaRefSet,
                delegate() { return Mtrl.ThetaRef_set; },
                delegate(double x) { Mtrl.ThetaRef_set = x; },
                VariableHandler.ThetaRef_set,
                new MNMtrlDataChange()
                ))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Last accepted Kappa3_set text.
        /// </summary>
        private string prevKappa3Set;
        private void tbxKappa3Set_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevKappa3Set, tbxKappa3Set,
                delegate() { return Mtrl.Kappa3_set; },
                delegate(double x) { Mtrl.Kappa3_set = x; },
                VariableHandler.Kappa3_set,
                new MNMtrlDataChange()
                ))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Last accepted BetaD_fin text.
        /// </summary>
        private string prevBetaBFin;
        private void tbxBetaDFin_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevBetaBFin, tbxBetaDFin,
                delegate() { return Mtrl.BetaD_fin; },
                delegate(double x) { Mtrl.BetaD_fin = x; },
                VariableHandler.BetaD_fin,
                new MNMtrlDataChange()
                ))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Last accepted ThetaRef_fin text.
        /// </summary>
        private string prevThetaRefFin;
        private void tbxThetaRefFin_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevThetaRefFin, tbxThetaRefFin,
                delegate() { return Mtrl.ThetaRef_fin; },
                delegate(double x) { Mtrl.ThetaRef_fin = x; },
                VariableHandler.ThetaRef_fin,
                new MNMtrlDataChange()
                ))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Last accepted Kappa3_fin text.
        /// </summary>
        private string prevKappa3Fin;
        private void tbxKappa3Fin_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevKappa3Fin, tbxKappa3Fin,
                delegate() { return Mtrl.Kappa3_fin; },
                delegate(double x) { Mtrl.Kappa3_fin = x; },
                VariableHandler.Kappa3_fin,
                new MNMtrlDataChange()
                ))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Last accepted text for the s box.
        /// </summary>
        private string prevS;
        private void tbxS_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            // The box maps to property S, using the VariableHandler.s entry.
            if (!ProcessAndValidateInput(ref prevS, tbxS,
                delegate() { return Mtrl.S; },
                delegate(double x) { Mtrl.S = x; },
                VariableHandler.s,
                new MNMtrlDataChange()
                ))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Last accepted N_set text.
        /// </summary>
        private string prevNSet;
        private void tbxNSet_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            // Maps to Mtrl.n_set through the N_set entry.
            if (!ProcessAndValidateInput(ref prevNSet, tbxNSet,
                delegate() { return Mtrl.n_set; },
                delegate(double x) { Mtrl.n_set = x; },
                VariableHandler.N_set,
                new MNMtrlDataChange()
                ))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Last accepted Ncc28d text.
        /// </summary>
        private string prevN28d;
        private void tbxNCC28d_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevN28d, tbxNCC28d,
                delegate() { return Mtrl.nCC28d; },
                delegate(double x) { Mtrl.nCC28d = x; },
                VariableHandler.Ncc28d,
                new MNMtrlDataChange()
                ))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Last accepted Fcc_set text.
        /// </summary>
        private string prevFccSet;
        private void tbxFSet_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            // The box maps to Mtrl.FSet, using the Fcc_set entry for formatting and validation.
            if (!ProcessAndValidateInput(ref prevFccSet, tbxFSet,
                delegate() { return Mtrl.FSet; },
                delegate(double x) { Mtrl.FSet = x; },
                VariableHandler.Fcc_set,
                new MNMtrlDataChange()
                ))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Last accepted Fcc28d text.
        /// </summary>
        private string prevFcc28d;
        private void tbxFCC28d_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevFcc28d, tbxFCC28d,
                delegate() { return Mtrl.Fcc28d; },
                delegate(double x) { Mtrl.Fcc28d = x; },
                VariableHandler.Fcc28d,
                new MNMtrlDataChange()
                ))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Last accepted text for the high-temperature strength drop at 28 days.
        /// </summary>
        private string prevDMaxDrop28d;
        private void tbxDMaxDrop28d_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            // Maps to Mtrl.DMaxDrop28 through the DMaxDrop28d entry.
            if (!ProcessAndValidateInput(ref prevDMaxDrop28d, tbxDMaxDrop28d,
                delegate() { return Mtrl.DMaxDrop28; },
                delegate(double x) { Mtrl.DMaxDrop28 = x; },
                VariableHandler.DMaxDrop28d,
                new MNMtrlDataChange()
                ))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Last accepted TempD text.
        /// </summary>
        private string prevTempD;
        private void tbxTempD_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevTempD, tbxTempD,
                delegate() { return Mtrl.TempD; },
                delegate(double x) { Mtrl.TempD = x; },
                VariableHandler.TempD,
                new MNMtrlDataChange()
                ))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Last accepted KappaTemp text.
        /// </summary>
        private string prevKappaTemp;
        private void tbxKappaTemp_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevKappaTemp, tbxKappaTemp,
                delegate() { return Mtrl.KappaTemp; },
                delegate(double x) { Mtrl.KappaTemp = x; },
                VariableHandler.KappaTemp,
                new MNMtrlDataChange()
                ))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Last accepted TimeD text.
        /// </summary>
        private string prevTimeD;
        private void tbxTimeD_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevTimeD, tbxTimeD,
                delegate() { return Mtrl.TimeD; },
                delegate(double x) { Mtrl.TimeD = x; },
                VariableHandler.TimeD,
                new MNMtrlDataChange()
                ))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Last accepted KappaTime text.
        /// </summary>
        private string prevKappaTime;
        private void tbxKappaTime_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevKappaTime, tbxKappaTime,
                delegate() { return Mtrl.KappaTime; },
                delegate(double x) { Mtrl.KappaTime = x; },
                VariableHandler.KappaTime,
                new MNMtrlDataChange()
                ))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Opens the binder dialog on Mtrl.Binder. Only when the dialog returns true is the button
        /// caption rebuilt from Binder.ToString() and a data change sent. On cancel, both the
        /// caption and the listeners are left untouched.
        /// </summary>
        private void buBindClass_Click(object sender, RoutedEventArgs e)
        {
            DlgEditBinders dlg = new DlgEditBinders();
            dlg.Owner = Window.GetWindow(this);

            dlg.Bind = Mtrl.Binder;
            dlg.ShowDialog();

            if (dlg.DialogResult == true)
            {
                buBindClass.Content = Mtrl.Binder.ToString();
                MNSendAll(new MNMtrlDataChange());
            }
        }

        /// <summary>
        /// Same flow as the binder button, applied to Mtrl.ExpClass. The button caption shows
        /// ExpClass.ToString().
        /// </summary>
        private void buExpClass_Click(object sender, RoutedEventArgs e)
        {
            DlgEditExpClasses dlg = new DlgEditExpClasses();
            dlg.Owner = Window.GetWindow(this);

            dlg.ExpClass = Mtrl.ExpClass;
            dlg.ShowDialog();

            if (dlg.DialogResult == true)
            {
                buExpClass.Content = Mtrl.ExpClass.ToString();
                MNSendAll(new MNMtrlDataChange());
            }
        }

        /// <summary>
        /// IsChecked is a nullable bool, so comparing it with true maps an indeterminate (null)
        /// state to false. The order matters: the flag is set first so EnableControls reads the new
        /// value before listeners are notified.
        /// </summary>
        private void chbValidFrom_Click(object sender, RoutedEventArgs e)
        {
            Mtrl.HasValidFrom = chbValidFrom.IsChecked == true;
            EnableControls();
            MNSendAll(new MNMtrlDataChange());
        }

        /// <summary>
        /// Same order as the ValidFrom check box: flag, then EnableControls, then the message.
        /// </summary>
        private void chbValidTo_Click(object sender, RoutedEventArgs e)
        {
            Mtrl.HasValidTo = chbValidTo.IsChecked == true;
            EnableControls();
            MNSendAll(new MNMtrlDataChange());
        }

        /// <summary>
        /// No EnableControls call, because no box depends on the historical flag.
        /// </summary>
        private void chbHistorical_Click(object sender, RoutedEventArgs e)
        {
            Mtrl.IsHistorical = chbHistorical.IsChecked == true;
            MNSendAll(new MNMtrlDataChange());
        }

        /// <summary>
        /// Toggles HasCO2Equ and enables or disables tbxCO2Ekv to match. The CO2 value itself is
        /// kept.
        /// </summary>
        private void chbCO2Ekv_Click(object sender, RoutedEventArgs e)
        {
            Mtrl.HasCO2Equ = chbCO2Ekv.IsChecked == true;
            EnableControls();
            MNSendAll(new MNMtrlDataChange());
        }

        /// <summary>
        /// Last accepted ValidFrom text, formatted from a DateTime.
        /// </summary>
        private string prevValidFrom;
        private void tbxValidFrom_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            // The date boxes pass DateTime getter and setter delegates together with the date
            // entries of VariableHandler. The box can only be edited while HasValidFrom is set.
            if (!ProcessAndValidateInput(ref prevValidFrom, tbxValidFrom,
                delegate() { return Mtrl.ValidFrom; },
                delegate(DateTime x) { Mtrl.ValidFrom = x; },
                VariableHandler.ValidFromDate,
                new MNMtrlDataChange()
                ))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Last accepted ValidTo text.
        /// </summary>
        private string prevValidTo;
        private void tbxValidTo_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevValidTo, tbxValidTo,
                delegate() { return Mtrl.ValidTo; },
                delegate(DateTime x) { Mtrl.ValidTo = x; },
                VariableHandler.ValidToDate,
                new MNMtrlDataChange()
                ))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Last accepted CO2-equivalent text.
        /// </summary>
        private string prevCO2;
        private void tbxCO2Ekv_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevCO2, tbxCO2Ekv,
                delegate() { return Mtrl.CO2Equ; },
                delegate(double x) { Mtrl.CO2Equ = x; },
                VariableHandler.CO2Equ,
                new MNMtrlDataChange()
                ))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Returns early when the type is already General, so clicking the checked button again
        /// sends no message. For example, with RecipeTypeWannaBe equal to General, a click here
        /// changes nothing.
        /// </summary>
        private void rbGeneral_Click(object sender, RoutedEventArgs e)
        {
            if (Mtrl.RecipeTypeWannaBe == MAbsYoungConcrete.MConcreteRecipeTypeEnum.General) return;

            Mtrl.RecipeTypeWannaBe = MAbsYoungConcrete.MConcreteRecipeTypeEnum.General;

            MNSendAll(new MNMtrlDataChange());
        }

        /// <summary>
        /// Same early return for FullyTested. Otherwise the type is switched and a data change is
        /// sent.
        /// </summary>
        private void rbFullTested_Click(object sender, RoutedEventArgs e)
        {
            if (Mtrl.RecipeTypeWannaBe == MAbsYoungConcrete.MConcreteRecipeTypeEnum.FullyTested) return;

            Mtrl.RecipeTypeWannaBe = MAbsYoungConcrete.MConcreteRecipeTypeEnum.FullyTested;

            MNSendAll(new MNMtrlDataChange());
        }

        /// <summary>
        /// Same early return for Own before switching and notifying.
        /// </summary>
        private void rbOwn_Click(object sender, RoutedEventArgs e)
        {
            if (Mtrl.RecipeTypeWannaBe == MAbsYoungConcrete.MConcreteRecipeTypeEnum.Own) return;

            Mtrl.RecipeTypeWannaBe = MAbsYoungConcrete.MConcreteRecipeTypeEnum.Own;

            MNSendAll(new MNMtrlDataChange());
        }

        /// <summary>
        /// The predicate accepts every string, including empty text, and the error message is
        /// empty, so this box never fails validation on content. Changes are sent as name changes,
        /// like the product name.
        /// </summary>
        private void tbxDescription_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInputString(tbxDescription,
                delegate() { return Mtrl.Description; },
                delegate(string x) { Mtrl.Description = x; },
                delegate(string x) { return true; },
                "",
                new MNMtrlNameChange()))
            {
                e.Handled = true;
            }
        }
    }
}

/*
 * Shows a modal WPF window where the user edits the numeric parameters of one MYoungConcrete2013
 * material. The constructor sets the title and every label, taking the texts from Xlator or from
 * the VariableHandler descriptors. Window_Loaded then fills the input boxes from Mtrl and makes a
 * private copy of its heat-conductivity function, which buEditHeatCond_Click hands to a sub-dialog
 * for editing. buOK_Click parses and validates every numeric box first, and only when all of them
 * pass does it write the values and the edited function back into Mtrl and close with DialogResult
 * true. The caller must assign Mtrl, OrgMtrl and EditName before the window loads.
 */
using System;
using System.Windows;

using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscGUIWPF;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.MaterialGUIWPF
{
    /// <summary>
    /// Interaction logic for DlgEditMYoungConcrete2013.xaml
    /// </summary>
    public partial class DlgEditMYoungConcrete2013 : Window
    {
        /// <summary>
        /// The material being edited. buOK_Click assigns directly to its properties, so a caller
        /// holding the same reference sees the new values once the dialog returns true.
        /// </summary>
        public MYoungConcrete2013 Mtrl { get; set; }
        /// <summary>
        /// Only read for its RecipeTypeString in Window_Loaded. It must be non-null whenever Mtrl
        /// is non-null and not confidential, or that access throws.
        /// </summary>
        public MYoungConcrete2013 OrgMtrl { get; set; }
        /// <summary>
        /// Decides in Window_Loaded whether the name box is enabled.
        /// </summary>
        public bool EditName { get; set; }

        /// <summary>
        /// Working copy of the heat-conductivity function, created in Window_Loaded. The sub-dialog
        /// edits this object and not Mtrl.HeatConductivity, so the material only receives the
        /// edited points in buOK_Click. Cancel therefore leaves it unchanged. It stays null if
        /// Window_Loaded returned early.
        /// </summary>
        private LinearFuncOfDouble copyHeatCond;

        /// <summary>
        /// Only sets static texts; no material data is read here, because Mtrl is not yet assigned
        /// when the constructor runs.
        /// </summary>
        public DlgEditMYoungConcrete2013()
        {
            InitializeComponent();

            this.Title = Xlator.XI("3823f402-45a0-4310-8677-65b9117deca7", "Redigera ung betong");
            tbName.Text = Xlator.XI("6b9f178c-01ff-455f-a483-2af9caffe847", "Namn");

            #region Classification
            gbhdClassification.Text = Xlator.XI("374cc429-69d2-4fa2-b1f5-11e67716915d", "Klassificering");
            tbRecipeType.Text = Xlator.X("Recepttyp");
            tbStrengthClass.Text = Xlator.XI("d29fc62c-c39f-4ce3-a75e-f8c388d7ca04", "Hållfasthetsklass");
            tbBindClass.Text = Xlator.X("Bindemedel");
            tbVct.Text = Xlator.XI("e5a19926-f21e-4f9e-a781-3698f1d02f63", "Vct_ekv ≤ (-)");
            tbConClass.Text = Xlator.XI("dca705aa-a9b0-4a73-b659-3a1e66136487", "Konsistensklass");
            tbDmax.Text = VariableHandler.Dmax.NameAndUnit;
            tbExpClass.Text = Xlator.X("");
            tbValidFrom.Text = Xlator.X("Giltigt fr.o.m.");
            tbValidTo.Text = Xlator.X("Giltigt t.o.m.");
            tbHistorical.Text = Xlator.X("Historiskt recept");
            tbCO2Ekv.Text = Xlator.X("CO2-ekv (kg/ton)");
            tbDescription.Text = Xlator.X("Beskrivning");
            #endregion Classification

            #region General
            gbhdGeneral.Text = Xlator.XI("2a7bb9da-0e24-4b50-8014-3a472bdaf046", "Allmänt");
            tbDensity.Text = VariableHandler.Density.NameAndUnit;
            tbHeatCap.Text = VariableHandler.HeatCap.NameAndUnit;
            // The heat-conductivity label uses Name rather than NameAndUnit because this row shows
            // an edit button for a function, not a single value box.
            tbHeatCond.Text = VariableHandler.HeatCond.Name;
            buEditHeatCond.Content = Xlator.XI("341b711f-f8eb-431c-a58b-64a029acbdcc", "Redigera...");
            #endregion General

            #region HeatDevelopment
            gbhdHeatDevelopment.Text = Xlator.XI("73faf854-ecb4-4808-bffb-ef804c52bb44", "Värmeutveckling");
            tbWc.Text = VariableHandler.Wu.NameAndUnit;
            tbCemCont.Text = VariableHandler.CemCont.NameAndUnit;
            tbt1.Text = VariableHandler.t1.NameAndUnit;
            tbKappa1.Text = VariableHandler.Kappa1.NameAndUnit;
            tbLambda1.Text = VariableHandler.Lambda1.NameAndUnit;
            #endregion HeatDevelopment

            #region MaturityStrength
            gbhdMaturityStrength.Text = Xlator.XI("8032dcc8-4e15-49f1-a9c0-8659fe0f519b", "Mognad och hållfasthet");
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
            #endregion MaturityStrength

            #region StrengthReduction
            gbhdStrengthReduction.Text = Xlator.XI("00b83c8d-6241-435a-b120-dcad6e208ccb", "Hållfasthetssänkning pga. hög temperatur");
            tbDMaxDrop28d.Text = VariableHandler.DMaxDrop28d.NameAndUnit;
            tbTempD.Text = VariableHandler.TempD.NameAndUnit;
            tbKappaTemp.Text = VariableHandler.KappaTemp.NameAndUnit;
            tbTimeD.Text = VariableHandler.TimeD.NameAndUnit;
            tbKappaTime.Text = VariableHandler.KappaTime.NameAndUnit;
            #endregion StrengthReduction

            #region Buttons
            buOK.Content = Xlator.XI("ae6cedab-11c0-4ce2-b466-01fd14e4f950", "Ok");
            buCancel.Content = Xlator.XI("9e12370a-20ea-47c5-9e03-a04e612e18ea", "Avbryt");
            #endregion Buttons
        }

        /// <summary>
        /// Copies every value of Mtrl into the controls using each variable's Format, so the text
        /// is shaped the same way ProcessAndVaildate later reads it back. Nothing is filled when
        /// Mtrl is null.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (Mtrl is null) { return; }

            // For a confidential material the dialog reports true and calls Close instead of
            // showing its contents.
            if (Mtrl.IsConfidential)
            {
                this.DialogResult = true;
                this.Close();
            }

            // The recipe type comes from OrgMtrl, while every other shown value comes from Mtrl.
            tbxRecipeType.Text = OrgMtrl.RecipeTypeString;
            tbxBinder.Text = Mtrl.Binder.ToString();
            // Each combo box gets its full list before the selection is set. With WPF the
            // selection appears only if the material's class is one of the list's items.
            cbStrengthClass.ItemsSource = MStrengthClassCol.List;
            cbStrengthClass.SelectedItem = Mtrl.StrengthClass;
            tbxVct.Text = VariableHandler.Vct.Format(Mtrl.Vct);
            cbConClass.ItemsSource = MConsistenceClassCol.List;
            cbConClass.SelectedItem = Mtrl.ConClass;
            tbxDmax.Text = VariableHandler.Dmax.Format(Mtrl.Dmax);
            tbxExpClass.Text = Mtrl.ExpClass.ToString();
            tbxValidFrom.Text = VariableHandler.ValidFromDate.Format(Mtrl.ValidFrom);
            // An optional value's label and box are toggled together, so a material without
            // ValidFrom, ValidTo or CO2 equivalent shows no empty row. The historical label
            // appears only for historical recipes.
            tbValidFrom.Visibility = Mtrl.HasValidFrom ? Visibility.Visible : Visibility.Collapsed;
            tbxValidFrom.Visibility = Mtrl.HasValidFrom ? Visibility.Visible : Visibility.Collapsed;
            tbxValidTo.Text = VariableHandler.ValidToDate.Format(Mtrl.ValidTo);
            tbValidTo.Visibility = Mtrl.HasValidTo ? Visibility.Visible : Visibility.Collapsed;
            tbxValidTo.Visibility = Mtrl.HasValidTo ? Visibility.Visible : Visibility.Collapsed;
            tbHistorical.Visibility = Mtrl.IsHistorical ? Visibility.Visible : Visibility.Collapsed;
            tbxCO2Ekv.Text = VariableHandler.CO2Equ.Format(Mtrl.CO2Equ);
            tbCO2Ekv.Visibility = Mtrl.HasCO2Equ ? Visibility.Visible : Visibility.Collapsed;
            tbxCO2Ekv.Visibility = Mtrl.HasCO2Equ ? Visibility.Visible : Visibility.Collapsed;
            tbxDescription.Text = Mtrl.Description;

            // These four classification controls are disabled, making them display-only.
            // buOK_Click reads none of the classification boxes, so nothing typed there would
            // reach the material.
            cbStrengthClass.IsEnabled = false;
            tbxVct.IsEnabled = false;
            cbConClass.IsEnabled = false;
            tbxDmax.IsEnabled = false;

            tbxDensity.Text = VariableHandler.Density.Format(Mtrl.Density);
            tbxHeatCap.Text = VariableHandler.HeatCap.Format(Mtrl.HeatCapacitivity);
            // The copy is built from GetDeepCopyData of the material's own function; buOK_Click
            // later assigns copyHeatCond.Data back to Mtrl.HeatConductivity.Data.
            copyHeatCond = new LinearFuncOfDouble(true)
            {
                Data = Mtrl.HeatConductivity.GetDeepCopyData()
            };

            tbxWc.Text = VariableHandler.Wu.Format(Mtrl.Wc);
            tbxCemCont.Text = VariableHandler.CemCont.Format(Mtrl.CemCont);
            tbxt1.Text = VariableHandler.t1.Format(Mtrl.t1);
            tbxKappa1.Text = VariableHandler.Kappa1.Format(Mtrl.Kappa1);
            tbxLambda1.Text = VariableHandler.Lambda1.Format(Mtrl.Lambda1);

            // All three maturity times are formatted with the teh variable rather than with
            // descriptors of their own.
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

            tbxName.Text = Mtrl.Name;
            // The name is shown in every case but can be typed into only when the caller set
            // EditName to true.
            tbxName.IsEnabled = EditName;
        }

        /// <summary>
        /// Opens the function editor owned by this window, with teh on the X axis and HeatCond on
        /// the Y axis, over copyHeatCond. The sub-dialog's result is discarded; what it leaves in
        /// copyHeatCond is applied only if the user later presses OK here. The handler depends on
        /// Window_Loaded having created copyHeatCond.
        /// </summary>
        private void buEditHeatCond_Click(object sender, RoutedEventArgs e)
        {
            DlgEditFuncOfDoubleDouble dlg = new DlgEditFuncOfDoubleDouble()
            {
                Owner = GetWindow(this),
                Title = VariableHandler.HeatCond.Name,
                VarX = VariableHandler.teh,
                VarY = VariableHandler.HeatCond,
                Func = copyHeatCond
            };
            _ = dlg.ShowDialog();
        }

        private void buOK_Click(object sender, RoutedEventArgs e)
        {
            // Avoid form to close
            e.Handled = true;

            // Process input and validate
            double density = 0d;
            // Each call parses one text box against its variable descriptor and writes the result
            // into the ref local. A false result ends the handler at once, with the dialog still
            // open and no property of Mtrl touched. If for example tbxKappa1 fails, density, heat
            // capacity, wc, cement content and t1 have been parsed but are thrown away, because
            // the assignments below run only after all 27 checks pass.
            if (!ProcessAndValidate.ProcessAndVaildate(ref density, VariableHandler.Density, tbxDensity)) { return; }
            double heatCap = 0d;
            if (!ProcessAndValidate.ProcessAndVaildate(ref heatCap, VariableHandler.HeatCap, tbxHeatCap)) { return; }
            double wc = 0d;
            if (!ProcessAndValidate.ProcessAndVaildate(ref wc, VariableHandler.Wu, tbxWc)) { return; }
            double cemCont = 0d;
            if (!ProcessAndValidate.ProcessAndVaildate(ref cemCont, VariableHandler.CemCont, tbxCemCont)) { return; }

            double t1 = 0d;
            if (!ProcessAndValidate.ProcessAndVaildate(ref t1, VariableHandler.t1, tbxt1)) { return; }
            double kappa1 = 0d;
            if (!ProcessAndValidate.ProcessAndVaildate(ref kappa1, VariableHandler.Kappa1, tbxKappa1)) { return; }
            double lambda1 = 0d;
            if (!ProcessAndValidate.ProcessAndVaildate(ref lambda1, VariableHandler.Lambda1, tbxLambda1)) { return; }

            double teIni = 0d;
            if (!ProcessAndValidate.ProcessAndVaildate(ref teIni, VariableHandler.teh, tbxteIni)) { return; }
            double teFin = 0d;
            if (!ProcessAndValidate.ProcessAndVaildate(ref teFin, VariableHandler.teh, tbxteFin)) { return; }
            double te0 = 0d;
            // te0 is validated against the te0 descriptor, although Window_Loaded formatted it
            // with teh.
            if (!ProcessAndValidate.ProcessAndVaildate(ref te0, VariableHandler.te0, tbxte0)) { return; }
            double betaDIni = 0d;
            if (!ProcessAndValidate.ProcessAndVaildate(ref betaDIni, VariableHandler.BetaD_ini, tbxBetaDIni)) { return; }
            double thetaRefIni = 0d;
            if (!ProcessAndValidate.ProcessAndVaildate(ref thetaRefIni, VariableHandler.ThetaRef_ini, tbxThetaRefIni)) { return; }
            double kappa3Ini = 0d;
            if (!ProcessAndValidate.ProcessAndVaildate(ref kappa3Ini, VariableHandler.Kappa3_ini, tbxKappa3Ini)) { return; }
            double betaDSet = 0d;
            if (!ProcessAndValidate.ProcessAndVaildate(ref betaDSet, VariableHandler.BetaD_set, tbxBetaDSet)) { return; }
            double thetaRefSet = 0d;
            if (!ProcessAndValidate.ProcessAndVaildate(ref thetaRefSet, VariableHandler.ThetaRef_set, tbxThetaRefSet)) { return; }
            double kappa3Set = 0d;
            if (!ProcessAndValidate.ProcessAndVaildate(ref kappa3Set, VariableHandler.Kappa3_set, tbxKappa3Set)) { return; }
            double betaDFin = 0d;
            if (!ProcessAndValidate.ProcessAndVaildate(ref betaDFin, VariableHandler.BetaD_fin, tbxBetaDFin)) { return; }
            double thetaRefFin = 0d;
            if (!ProcessAndValidate.ProcessAndVaildate(ref thetaRefFin, VariableHandler.ThetaRef_fin, tbxThetaRefFin)) { return; }
            double kappa3Fin = 0d;
            if (!ProcessAndValidate.ProcessAndVaildate(ref kappa3Fin, VariableHandler.Kappa3_fin, tbxKappa3Fin)) { return; }
            double s = 0d;
            if (!ProcessAndValidate.ProcessAndVaildate(ref s, VariableHandler.s, tbxS)) { return; }
            double nSet = 0d;
            if (!ProcessAndValidate.ProcessAndVaildate(ref nSet, VariableHandler.N_set, tbxNSet)) { return; }
            double nCC28d = 0d;
            if (!ProcessAndValidate.ProcessAndVaildate(ref nCC28d, VariableHandler.Ncc28d, tbxNCC28d)) { return; }
            double fSet = 0d;
            if (!ProcessAndValidate.ProcessAndVaildate(ref fSet, VariableHandler.Fcc_set, tbxFSet)) { return; }
            double fCC28d = 0d;
            // The order of these checks is the order in which problems are reported: the first
            // failing box stops validation, so later boxes are not checked until it is corrected.
            if (!ProcessAndValidate.ProcessAndVaildate(ref fCC28d, VariableHandler.Fcc28d, tbxFCC28d)) { return; }

            double dMaxDrop28d = 0d;
            if (!ProcessAndValidate.ProcessAndVaildate(ref dMaxDrop28d, VariableHandler.DMaxDrop28d, tbxDMaxDrop28d)) { return; }
            double tempD = 0d;
            if (!ProcessAndValidate.ProcessAndVaildate(ref tempD, VariableHandler.TempD, tbxTempD)) { return; }
            double kappaTemp = 0d;
            if (!ProcessAndValidate.ProcessAndVaildate(ref kappaTemp, VariableHandler.KappaTemp, tbxKappaTemp)) { return; }
            double timeD = 0d;
            if (!ProcessAndValidate.ProcessAndVaildate(ref timeD, VariableHandler.TimeD, tbxTimeD)) { return; }
            double kappaTime = 0d;
            if (!ProcessAndValidate.ProcessAndVaildate(ref kappaTime, VariableHandler.KappaTime, tbxKappaTime)) { return; }

            // Set properties
            Mtrl.Density = density;
            Mtrl.HeatCapacitivity = heatCap;
            // The edited points of the working copy are moved into the material's existing
            // function object by assigning its Data, rather than replacing the HeatConductivity
            // object. Any other holder of that object sees the change.
            Mtrl.HeatConductivity.Data = copyHeatCond.Data;
            Mtrl.Wc = wc;
            Mtrl.CemCont = cemCont;
            Mtrl.t1 = t1;
            Mtrl.Kappa1 = kappa1;
            Mtrl.Lambda1 = lambda1;
            Mtrl.teIni = teIni;
            Mtrl.teFin = teFin;
            Mtrl.te0 = te0;
            Mtrl.BetaD_ini = betaDIni;
            Mtrl.ThetaRef_ini = thetaRefIni;
            Mtrl.Kappa3_ini = kappa3Ini;
            Mtrl.BetaD_set = betaDSet;
            Mtrl.ThetaRef_set = thetaRefSet;
            Mtrl.Kappa3_set = kappa3Set;
            Mtrl.BetaD_fin = betaDFin;
            Mtrl.ThetaRef_fin = thetaRefFin;
            Mtrl.Kappa3_fin = kappa3Fin;
            Mtrl.S = s;
            Mtrl.n_set = nSet;
            Mtrl.nCC28d = nCC28d;
            Mtrl.FSet = fSet;
            Mtrl.Fcc28d = fCC28d;
            Mtrl.DMaxDrop28 = dMaxDrop28d;
            Mtrl.TempD = tempD;
            Mtrl.KappaTemp = kappaTemp;
            Mtrl.TimeD = timeD;
            Mtrl.KappaTime = kappaTime;

            // Normal exit via OK button
            this.DialogResult = true;
            // Reached only after every value has been validated and assigned, so a true
            // DialogResult always means Mtrl already holds the new values. Cancel and the window's
            // close box never reach here, and they leave Mtrl unchanged.
            this.Close();
        }
    }
}

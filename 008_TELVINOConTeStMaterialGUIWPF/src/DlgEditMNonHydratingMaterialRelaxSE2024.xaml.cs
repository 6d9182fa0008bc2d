/*
 * Lets the user edit a MNonHydratingMaterialRelaxSE2024 in a modal WPF window. The caller sets
 * Mtrl and EditName before showing it. Window_Loaded then fills each text box from the material,
 * formatted by the matching VariableHandler entry, and builds copyRelax from the material's relax
 * data. Relaxation data is edited in a separate DlgEditRelax that works on copyRelax. buOK_Click
 * parses every box and writes the values back to Mtrl, and copyRelax back into Mtrl.RelaxData,
 * only after all of them pass validation.
 */
using System.Windows;
using System.Windows.Controls;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.MiscGUIWPF;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.MaterialGUIWPF
{
    /// <summary>
    /// Interaction logic for DlgEditMNonHydratingMaterialRelaxSE2024.xaml
    /// </summary>
    public partial class DlgEditMNonHydratingMaterialRelaxSE2024 : Window
    {
        /// <summary>
        /// The material being edited. It must be set before the window loads, because Window_Loaded
        /// does nothing when it is null and buOK_Click writes into it.
        /// </summary>
        public TELVINO.ConTeSt.Materials.MNonHydratingMaterialRelaxSE2024 Mtrl { get; set; }
        /// <summary>
        /// Controls only whether the name box is enabled.
        /// </summary>
        public bool EditName { get; set; }

        public DlgEditMNonHydratingMaterialRelaxSE2024()
        {
            // Captions come from the same VariableHandler entries that format and parse the
            // values, so labels and units match what is shown. Fixed texts go through Xlator.X.
            InitializeComponent();

            this.Title = Xlator.X("Redigera material");

            this.tbName.Text = Xlator.X("Namn");
            this.tbDensity.Text = TELVINO.ConTeSt.Misc.VariableHandler.Density.NameAndUnit;
            this.tbHeatCap.Text = TELVINO.ConTeSt.Misc.VariableHandler.HeatCap.NameAndUnit;
            this.tbHeatCond.Text = TELVINO.ConTeSt.Misc.VariableHandler.HeatCond.NameAndUnit;
            
            this.tbThetaTemp.Text = TELVINO.ConTeSt.Misc.VariableHandler.ThetaTemp.NameAndUnit;
            
            this.tbRelax.Text = Xlator.X("Relaxationsdata");
            this.buEditRelax.Content = Xlator.X("Redigera...");
            
            this.tbPoRatio.Text = TELVINO.ConTeSt.Misc.VariableHandler.PoissonsRatio.NameAndUnit;
            this.tbAlfaHeat.Text = TELVINO.ConTeSt.Misc.VariableHandler.AlfaH.NameAndUnit;
            this.tbFcc.Text = TELVINO.ConTeSt.Misc.VariableHandler.Fcc.NameAndUnit;
            this.tbFct.Text = TELVINO.ConTeSt.Misc.VariableHandler.Fct.NameAndUnit;
            this.chbAlfaCT.Content = TELVINO.ConTeSt.Misc.VariableHandler.AlfaCT.NameAndUnit;

            this.buOK.Content = Xlator.X("Ok");
            this.buCancel.Content = Xlator.X("Avbryt");
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.Mtrl == null) return;

            // A confidential material closes the dialog at once with a true result.
            if (this.Mtrl.IsConfidential)
            {
                this.DialogResult = true;
                this.Close();
            }

            this.tbxDensity.Text = TELVINO.ConTeSt.Misc.VariableHandler.Density.Format(this.Mtrl.Density);
            this.tbxHeatCap.Text = TELVINO.ConTeSt.Misc.VariableHandler.HeatCap.Format(this.Mtrl.HeatCapacitivity);
            this.tbxHeatCond.Text = TELVINO.ConTeSt.Misc.VariableHandler.HeatCond.Format(this.Mtrl.HeatConductivity);

            // copyRelax is a new MRelaxData built from the material's relax data and the material.
            // ThetaTemp is displayed from it, and DlgEditRelax edits it. The shown way back to
            // Mtrl.RelaxData is SetTo in buOK_Click.
            this.copyRelax = new MRelaxData(this.Mtrl.RelaxData, this.Mtrl);
            this.tbxThetaTemp.Text = TELVINO.ConTeSt.Misc.VariableHandler.ThetaTemp.Format(this.copyRelax.ThetaTemp);

            this.tbxPoRatio.Text = TELVINO.ConTeSt.Misc.VariableHandler.PoissonsRatio.Format(this.Mtrl.PoRatio);
            this.tbxAlfaHeat.Text = TELVINO.ConTeSt.Misc.VariableHandler.AlfaH.Format(this.Mtrl.AlfaHeat);
            this.tbxFcc.Text = TELVINO.ConTeSt.Misc.VariableHandler.Fcc.Format(this.Mtrl.Fcc);
            this.tbxFct.Text = TELVINO.ConTeSt.Misc.VariableHandler.Fct.Format(this.Mtrl.Fct);
            this.tbxAlfaCT.Text = TELVINO.ConTeSt.Misc.VariableHandler.AlfaCT.Format(this.Mtrl.AlfaCT);
            // The AlfaCT box starts enabled only when the material uses AlfaCT. The checkbox
            // handlers keep it in step afterwards.
            this.tbxAlfaCT.IsEnabled = this.Mtrl.UseAlfaCT;
            this.chbAlfaCT.IsChecked = this.Mtrl.UseAlfaCT;

            this.tbxName.Text = this.Mtrl.Name;
            this.tbxName.IsEnabled = this.EditName;
        }

        /// <summary>
        /// Working relax data shared by Window_Loaded, buEditRelax_Click and buOK_Click. It stays
        /// null until Window_Loaded runs with a material.
        /// </summary>
        MRelaxData copyRelax;

        private void buOK_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            //General
            double density = 0;
            // Each box is parsed in turn against its VariableHandler entry. The first box that
            // fails returns at once, so Mtrl is only written after every value has passed.
            if (!ProcessAndValidate.ProcessAndVaildate<double>(ref density, TELVINO.ConTeSt.Misc.VariableHandler.Density, this.tbxDensity))
                return;

            double heatCap = 0;
            if (!ProcessAndValidate.ProcessAndVaildate<double>(ref heatCap, TELVINO.ConTeSt.Misc.VariableHandler.HeatCap, this.tbxHeatCap))
                return;

            double heatCond = 0;
            if (!ProcessAndValidate.ProcessAndVaildate<double>(ref heatCond, TELVINO.ConTeSt.Misc.VariableHandler.HeatCond, this.tbxHeatCond))
                return;

            double thetaTemp = 0;
            if (!ProcessAndValidate.ProcessAndVaildate<double>(ref thetaTemp, TELVINO.ConTeSt.Misc.VariableHandler.ThetaTemp, this.tbxThetaTemp))
                return;

            double poRatio = 0;
            if (!ProcessAndValidate.ProcessAndVaildate<double>(ref poRatio, TELVINO.ConTeSt.Misc.VariableHandler.PoissonsRatio, this.tbxPoRatio))
                return;
            double alfaHeat = 0;
            if (!ProcessAndValidate.ProcessAndVaildate<double>(ref alfaHeat, TELVINO.ConTeSt.Misc.VariableHandler.AlfaH, this.tbxAlfaHeat))
                return;
            double Fcc = 0;
            if (!ProcessAndValidate.ProcessAndVaildate<double>(ref Fcc, TELVINO.ConTeSt.Misc.VariableHandler.Fcc, this.tbxFcc))
                return;
            double Fct = 0;
            if (!ProcessAndValidate.ProcessAndVaildate<double>(ref Fct, TELVINO.ConTeSt.Misc.VariableHandler.Fct, this.tbxFct))
                return;
            double alfaCT = 0;
            // AlfaCT is parsed only when the checkbox is ticked. When it is unticked, the box's
            // text is ignored, UseAlfaCT becomes false and Mtrl.AlfaCT keeps its old value.
            bool useAlfaCT = this.chbAlfaCT.IsChecked == true;
            if (useAlfaCT &&
                !ProcessAndValidate.ProcessAndVaildate<double>(ref alfaCT, TELVINO.ConTeSt.Misc.VariableHandler.AlfaCT, this.tbxAlfaCT))
                return;

            //General
            this.Mtrl.Density = density;
            this.Mtrl.HeatCapacitivity = heatCap;
            this.Mtrl.HeatConductivity = heatCond;

            // ThetaTemp is held in copyRelax, so it must be stored there before SetTo copies
            // copyRelax into the material. Storing it after SetTo would leave the typed value out
            // of Mtrl.
            this.copyRelax.ThetaTemp = thetaTemp;
            this.Mtrl.RelaxData.SetTo(this.copyRelax);

            this.Mtrl.PoRatio = poRatio;
            this.Mtrl.AlfaHeat = alfaHeat;
            this.Mtrl.Fcc = Fcc;
            this.Mtrl.Fct = Fct;
            this.Mtrl.UseAlfaCT = useAlfaCT;
            if (useAlfaCT) this.Mtrl.AlfaCT = alfaCT;

            // A true DialogResult tells the ShowDialog caller that the material was updated.
            this.DialogResult = true;
            this.Close();
        }

        private void buEditRelax_Click(object sender, RoutedEventArgs e)
        {
            // The relax dialog is handed copyRelax as Relax, so its edits go to this window's
            // working data rather than straight to Mtrl. ShowDialog's result is not checked.
            DlgEditRelax dlgEditRelax = new DlgEditRelax()
            {
                Owner = Window.GetWindow(this),
                Title = Xlator.X("Relaxationsdata"),
                Relax = this.copyRelax
            };

            dlgEditRelax.ShowDialog();
        }

        private void chbAlfaCT_Checked(object sender, RoutedEventArgs e)
        {
            // Checking enables the AlfaCT box and the next handler disables it on uncheck, which
            // matches the useAlfaCT test in buOK_Click.
            this.tbxAlfaCT.IsEnabled = true;
        }

        private void chbAlfaCT_Unchecked(object sender, RoutedEventArgs e)
        {
            this.tbxAlfaCT.IsEnabled = false;
        }
    }
}

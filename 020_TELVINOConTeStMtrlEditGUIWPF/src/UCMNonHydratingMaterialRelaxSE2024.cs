/*
 * A WPF user control for editing a non-hydrating material that carries relaxation data. On its
 * first load it fills each text box from the bound Mtrl as a formatted string and keeps a copy of
 * that string in a matching prev field. Each text box's validate handler passes its prev field,
 * box, getter and setter closures, a VariableHandler entry and a notification to the base helper
 * ProcessAndValidateInput. It marks the routed event handled when the helper returns false. The
 * two check boxes flip a flag on Mtrl, broadcast a data change through MNSendAll and re-enable the
 * dependent boxes, while the relax button hands Mtrl.RelaxData to a modal dialog.
 */
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.Misc;
using System.Windows;
using System.Windows.Controls;
using TELVINO.ConTeSt.MiscGUIWPF;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.MaterialGUIWPF;

namespace TELVINO.ConTeSt.MtrlEditGUIWPF
{
    /// <summary>
    /// Interaction logic for UCMNonHydratingMaterialRelaxSE2024.xaml
    /// </summary>
    public partial class UCMNonHydratingMaterialRelaxSE2024 : MtrlUC
    {
        /// <summary>
        /// Guards SetupControls so it runs only on the first Loaded event. WPF raises Loaded again
        /// when a control re-enters the visual tree, and without this guard that would overwrite
        /// whatever the boxes currently show.
        /// </summary>
        private bool firstExecuted = false;
        /// <summary>
        /// Holds the last formatted text for each numeric box. Each field is passed by ref to
        /// ProcessAndValidateInput, so the helper can read and replace it.
        /// </summary>
        private string prevDensity, prevHeatCap, prevHeatCond, prevMoistTransp,
            prevThetaTemp, prevPoRatio, prevAlfaHeat, prevFcc, prevFct, prevAlfaCT;

        /// <summary>
        /// Must be assigned before the control first loads, because SetupControls reads it only
        /// once.
        /// </summary>
        public MNonHydratingMaterialRelaxSE2024 Mtrl { get; set; }
        #region construction

        /// <summary>
        /// Creates new instance of class
        /// </summary>
        public UCMNonHydratingMaterialRelaxSE2024()
        {
            // Must come first because it creates the named controls that the following label
            // assignments use.
            this.InitializeComponent();

            // Sets static captions only: translated headings through Xlator.X and variable names
            // with units from VariableHandler, so labels and values share one source of units.
            this.txMaterialModel.Text = Xlator.X("Icke hydratiserande blockmaterial:");
            this.tbDensity.Text = VariableHandler.Density.NameAndUnit;
            this.tbHeatCap.Text = VariableHandler.HeatCap.NameAndUnit;
            this.tbHeatCond.Text = VariableHandler.HeatCond.NameAndUnit;
            this.chbMoistTransp.Content = VariableHandler.MoistTransp.NameAndUnit;
            this.tbThetaTemp.Text = VariableHandler.ThetaTemp.NameAndUnit;
            this.tbRelax.Text = Xlator.X("Relaxationsdata");
            this.buEditRelax.Content = Xlator.X("Redigera...");
            this.tbPoRatio.Text = VariableHandler.PoissonsRatio.NameAndUnit;
            this.tbAlfaHeat.Text = VariableHandler.AlfaH.NameAndUnit;
            this.tbFcc.Text = VariableHandler.Fcc.NameAndUnit;
            this.tbFct.Text = VariableHandler.Fct.NameAndUnit;
            this.chbAlfaCT.Content = VariableHandler.AlfaCT.NameAndUnit;
        }
        #endregion

        #region event handlers

        /// <summary>
        /// Handles the control's Loaded event.
        /// </summary>
        private void UCLoaded(object sender, RoutedEventArgs e)
        {
            if (!firstExecuted)
            {
                this.SetupControls();
                firstExecuted = true;
            }
        }
        #endregion

        /// <summary>
        /// Setups controls
        /// </summary>
        private void SetupControls()
        {
            // With no material the boxes keep their defaults, yet the caller still sets
            // firstExecuted, so assigning Mtrl after the first load never fills them.
            if (Mtrl == null)
            {
                return;
            }
            tbxName.Text = Mtrl.ProductName;
            // The chained assignment puts the same formatted string in the box and the prev field,
            // so both start equal. The same VariableHandler entry is later passed to the
            // validator.
            tbxDensity.Text = prevDensity = VariableHandler.Density.Format(Mtrl.Density);
            tbxHeatCap.Text = prevHeatCap = VariableHandler.HeatCap.Format(Mtrl.HeatCapacitivity);
            tbxHeatCond.Text = prevHeatCond = VariableHandler.HeatCond.Format(Mtrl.HeatConductivity);
            tbxMoistTransp.Text = prevMoistTransp = VariableHandler.MoistTransp.Format(Mtrl.MoistTransp);
            // Setting IsChecked can raise Checked or Unchecked. Those handlers return early
            // because the flag already matches Mtrl, so setup sends no change notification.
            chbMoistTransp.IsChecked = Mtrl.HasMoistTransp;
            // ThetaTemp lives on Mtrl.RelaxData rather than on Mtrl itself, so RelaxData must be
            // non-null here.
            tbxThetaTemp.Text = prevThetaTemp = VariableHandler.ThetaTemp.Format(Mtrl.RelaxData.ThetaTemp);
            tbxPoRatio.Text = prevPoRatio = VariableHandler.PoissonsRatio.Format(Mtrl.PoRatio);
            tbxAlfaHeat.Text = prevAlfaHeat = VariableHandler.AlfaH.Format(Mtrl.AlfaHeat);
            tbxFcc.Text = prevFcc = VariableHandler.Fcc.Format(Mtrl.Fcc);
            tbxFct.Text = prevFct = VariableHandler.Fct.Format(Mtrl.Fct);
            tbxAlfaCT.Text = prevAlfaCT = VariableHandler.AlfaCT.Format(Mtrl.AlfaCT);
            tbxAlfaCT.IsEnabled = Mtrl.UseAlfaCT;
            chbAlfaCT.IsChecked = Mtrl.UseAlfaCT;
            this.EnableControls();
        }

        /// <summary>
        /// Enables controls
        /// </summary>
        private void EnableControls()
        {
            // Has no null check on Mtrl; it is called only from SetupControls after its null test
            // and from the check-box handlers after theirs.
            tbxMoistTransp.IsEnabled = Mtrl.HasMoistTransp;
            tbxAlfaCT.IsEnabled = Mtrl.UseAlfaCT;
        }

        /// <summary>
        /// Validates ProductName and sends notifications.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The  e.</param>
        private void tbxName_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            
            // The name uses the string variant, which takes no prev field. Its rule accepts any
            // non-null, non-empty text, and a change sends MNMtrlNameChange rather than
            // MNMtrlDataChange.
            if (!this.ProcessAndValidateInputString(tbxName, () => Mtrl.ProductName, x => Mtrl.ProductName = x, x => x != null && x.Length > 0,
                    Xlator.X("Namnet får inte vara tomt"), new MNMtrlNameChange()))
            {
                // Reached only when the helper returns false for the entered name.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Validates Density and sends notifications.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The  e.</param>
        private void tbxDensity_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            // Every numeric handler from here on has this shape: prev field, box, closures reading
            // and writing one Mtrl property, the VariableHandler used to format it, and an
            // MNMtrlDataChange to broadcast. Adding a field means adding a prev field, a line in
            // SetupControls and a handler like this one.
            if( !this.ProcessAndValidateInput(ref this.prevDensity, this.tbxDensity, 
                () => this.Mtrl.Density, x => this.Mtrl.Density = x, VariableHandler.Density, new MNMtrlDataChange()))
            {
                // Set only when ProcessAndValidateInput reports false.
                e.Handled = true;
            }
        }
        /// <summary>
        /// Validates HeatCap and sends notifications.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The  e.</param>
        private void tbxHeatCap_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!this.ProcessAndValidateInput(ref this.prevHeatCap, this.tbxHeatCap,
                () => this.Mtrl.HeatCapacitivity, x => this.Mtrl.HeatCapacitivity = x, VariableHandler.HeatCap, new MNMtrlDataChange()))
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Validates HeatCond and sends notifications.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The  e.</param>
        private void tbxHeatCond_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!this.ProcessAndValidateInput(ref this.prevHeatCond, this.tbxHeatCond,
                () => this.Mtrl.HeatConductivity, x => this.Mtrl.HeatConductivity = x, VariableHandler.HeatCond, new MNMtrlDataChange()))
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Validates MoistTransp and sends notifications.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The  e.</param>
        private void tbxMoistTransp_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!this.ProcessAndValidateInput(ref this.prevMoistTransp, this.tbxMoistTransp,
                () => this.Mtrl.MoistTransp, x => this.Mtrl.MoistTransp = x, VariableHandler.MoistTransp, new MNMtrlDataChange()))
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Sets HasMoistTransp and sends notifications.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The  e.</param>
        private void chbMoistTransp_Checked(object sender, RoutedEventArgs e)
        {
            // Returns without notifying when there is no material or the flag is already set. This
            // stops repeat notifications such as the one triggered by IsChecked in SetupControls.
            if (Mtrl == null || Mtrl.HasMoistTransp)
            {
                return;
            }
            Mtrl.HasMoistTransp = true;
            // Notifies before EnableControls; the box's enabled state follows the flag just
            // written to Mtrl.
            this.MNSendAll(new MNMtrlDataChange(), null);
            this.EnableControls();
        }
        /// <summary>
        /// Clears HasMoistTransp and sends notifications.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The  e.</param>
        private void chbMoistTransp_Unchecked(object sender, RoutedEventArgs e)
        {
            // Mirror of the Checked guard: returns early when there is no material or the flag is
            // already cleared.
            if (Mtrl == null || !Mtrl.HasMoistTransp)
            {
                return;
            }
            Mtrl.HasMoistTransp = false;
            this.MNSendAll(new MNMtrlDataChange(), null);
            this.EnableControls();
        }
        /// <summary>
        /// Sets UseAlfaCT and sends notifications.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The  e.</param>
        private void chbAlfaCT_Checked(object sender, RoutedEventArgs e)
        {
            // Same guard for UseAlfaCT, which controls whether tbxAlfaCT can be edited.
            if (Mtrl == null || Mtrl.UseAlfaCT)
            {
                return;
            }
            Mtrl.UseAlfaCT = true;
            this.MNSendAll(new MNMtrlDataChange(), null);
            this.EnableControls();
        }
        /// <summary>
        /// Clears UseAlfaCT and sends notifications.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The  e.</param>
        private void chbAlfaCT_Unchecked(object sender, RoutedEventArgs e)
        {
            // Returns early when there is no material or UseAlfaCT is already false, so clearing
            // it twice sends one notification.
            if (Mtrl == null || !Mtrl.UseAlfaCT)
            {
                return;
            }
            Mtrl.UseAlfaCT = false;
            this.MNSendAll(new MNMtrlDataChange(), null);
            this.EnableControls();
        }
        /// <summary>
        /// Validates ThetaTemp and sends notifications.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The  e.</param>
        private void tbxThetaTemp_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            // The closures read and write through Mtrl.RelaxData, the same object handed to
            // DlgEditRelax. A relax edit in the dialog and this box therefore touch one RelaxData
            // instance as long as the dialog keeps the reference.
            if (!this.ProcessAndValidateInput(ref this.prevThetaTemp, this.tbxThetaTemp,
                () => this.Mtrl.RelaxData.ThetaTemp, x => this.Mtrl.RelaxData.ThetaTemp = x, VariableHandler.ThetaTemp, new MNMtrlDataChange()))
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Validates PoRatio and sends notifications.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The  e.</param>
        private void tbxPoRatio_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            // Formats and checks the value with the PoissonsRatio handler, while the material
            // property is named PoRatio.
            if (!this.ProcessAndValidateInput(ref this.prevPoRatio, this.tbxPoRatio,
                () => this.Mtrl.PoRatio, x => this.Mtrl.PoRatio = x, VariableHandler.PoissonsRatio, new MNMtrlDataChange()))
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Validates AlfaHeat and sends notifications.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The  e.</param>
        private void tbxAlfaHeat_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            // Uses the AlfaH handler for the AlfaHeat property, the same pairing as in
            // SetupControls.
            if (!this.ProcessAndValidateInput(ref this.prevAlfaHeat, this.tbxAlfaHeat,
                () => this.Mtrl.AlfaHeat, x => this.Mtrl.AlfaHeat = x, VariableHandler.AlfaH, new MNMtrlDataChange()))
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Validates Fcc and sends notifications.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The  e.</param>
        private void tbxFcc_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            // Like the other numeric handlers, it writes into Mtrl only through the setter closure
            // given to the helper.
            if (!this.ProcessAndValidateInput(ref this.prevFcc, this.tbxFcc,
                () => this.Mtrl.Fcc, x => this.Mtrl.Fcc = x, VariableHandler.Fcc, new MNMtrlDataChange()))
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Validates Fct and sends notifications.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The  e.</param>
        private void tbxFct_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            // Pairs the Fct handler with Mtrl.Fct, following the same pattern as Fcc.
            if (!this.ProcessAndValidateInput(ref this.prevFct, this.tbxFct,
                () => this.Mtrl.Fct, x => this.Mtrl.Fct = x, VariableHandler.Fct, new MNMtrlDataChange()))
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Validates AlfaCT and sends notifications.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The  e.</param>
        private void tbxAlfaCT_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            // Runs whether or not UseAlfaCT is set; the box can only receive input while
            // EnableControls leaves it enabled.
            if (!this.ProcessAndValidateInput(ref this.prevAlfaCT, this.tbxAlfaCT,
                () => this.Mtrl.AlfaCT, x => this.Mtrl.AlfaCT = x, VariableHandler.AlfaCT, new MNMtrlDataChange()))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Opens the relaxation data editor. This handler does not check Mtrl for null, unlike the
        /// check-box handlers.
        /// </summary>
        private void buEditRelax_Click(object sender, RoutedEventArgs e)
        {
            DlgEditRelax dlg = new DlgEditRelax();
            // Makes the dialog owned by the window that hosts this control, so it stays on top of
            // it while modal.
            dlg.Owner = Window.GetWindow(this);
            dlg.Title = Xlator.X("Relaxationsdata");
            // Passes the material's RelaxData reference, not a formatted string, so no prev field
            // is involved.
            dlg.Relax = Mtrl.RelaxData;
            dlg.ShowDialog();
            // DialogResult is a nullable bool, so comparing it with true skips both false and
            // null. Cancelling or closing the dialog therefore sends no notification.
            if(dlg.DialogResult == true)
            {
                this.MNSendAll(new MNMtrlDataChange(), null);
            }
        }
    }
}

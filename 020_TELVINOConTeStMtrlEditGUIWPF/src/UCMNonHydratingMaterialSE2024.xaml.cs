/*
 * Binds a WPF user control to the one MNonHydratingMaterialSE2024 held in Mtrl. The constructor
 * sets the captions from VariableHandler entries, and the first Loaded event copies the material's
 * values into the text boxes. Each box's validate handler passes its box, a getter and setter over
 * one material property, the matching VariableHandler entry and a change message to helpers
 * inherited from MtrlUC. The numeric boxes also pass by reference a prev string that SetupControls
 * first seeded with the formatted value, and a false result marks the event handled. The
 * moisture-transport check box switches a flag on the material and decides whether its value box
 * can be edited.
 */
using System.Windows;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.MtrlEditGUIWPF
{
    /// <summary>
    /// Interaction logic for UCMNonHydratingMaterialSE2024.xaml
    /// </summary>
    public partial class UCMNonHydratingMaterialSE2024 : MtrlUC
    {
        #region Properties

        /// <summary>
        /// Setup and every handler read and write this object directly, so it must be assigned
        /// before the first Loaded event or the boxes are never filled from it.
        /// </summary>
        public MNonHydratingMaterialSE2024 Mtrl { get; set; }

        #endregion

        #region Construction/Destruction
        /// <summary>
        /// Each caption comes from the same VariableHandler entry that later formats and validates
        /// that box's value, so label, unit and format stay matched.
        /// </summary>
        public UCMNonHydratingMaterialSE2024()
        {
            InitializeComponent();

            // Apply localization

            txMaterialModel.Text = Xlator.X("Icke hydratiserande blockmaterial:");
            tbDensity.Text = VariableHandler.Density.NameAndUnit;
            tbHeatCap.Text = VariableHandler.HeatCap.NameAndUnit;
            tbHeatCond.Text = VariableHandler.HeatCond.NameAndUnit;
            // This caption goes on the check box, which both labels the moisture-transport value
            // and switches it on or off.
            chbMoistTransp.Content = VariableHandler.MoistTransp.NameAndUnit;
            tbPoRatio.Text = VariableHandler.PoissonsRatio.NameAndUnit;
            tbAlfaHeat.Text = VariableHandler.AlfaH.NameAndUnit;
            tbEModulus.Text = VariableHandler.Emodulus.NameAndUnit;
            tbFcc.Text = VariableHandler.Fcc.NameAndUnit;
            tbFct.Text = VariableHandler.Fct.NameAndUnit;
        }
        #endregion

        #region Internal Methods
        /// <summary>
        /// WPF may raise Loaded more than once, for example when the control is put back into the
        /// visual tree, and the flag lets the boxes and prev strings be filled only on the first
        /// one.
        /// </summary>
        private void UCLoaded(object sender, RoutedEventArgs e)
        {
            if (!firstExecuted)
            {
                SetupControls();
                // Set even when SetupControls returned early on a null Mtrl, so a later Loaded
                // event does not retry the setup.
                firstExecuted = true;
            }
        }
        private void SetupControls()
        {
            if (Mtrl == null)
                return;

            tbxName.Text = Mtrl.ProductName;
            // Each value is formatted once and stored both in its box and in its prev field, so
            // every validate handler starts with the two equal.
            tbxDensity.Text = prevDensity = VariableHandler.Density.Format(Mtrl.Density);
            tbxHeatCap.Text = prevHeatCap = VariableHandler.HeatCap.Format(Mtrl.HeatCapacitivity);
            tbxHeatCond.Text = prevHeatCond = VariableHandler.HeatCond.Format(Mtrl.HeatConductivity);
            tbxMoistTransp.Text = prevMoistTransp = VariableHandler.MoistTransp.Format(Mtrl.MoistTransp);
            // Changing IsChecked here can raise Checked or Unchecked, but those handlers find
            // HasMoistTransp already equal to the new state and return without sending a message.
            chbMoistTransp.IsChecked = Mtrl.HasMoistTransp;
            tbxPoRatio.Text = prevPoRatio = VariableHandler.PoissonsRatio.Format(Mtrl.PoRatio);
            tbxAlfaHeat.Text = prevAlfaHeat = VariableHandler.AlfaH.Format(Mtrl.AlfaHeat);
            tbxEModulus.Text = prevEModulus = VariableHandler.Emodulus.Format(Mtrl.EModulus);
            tbxFcc.Text = prevFcc = VariableHandler.Fcc.Format(Mtrl.Fcc);
            tbxFct.Text = prevFct = VariableHandler.Fct.Format(Mtrl.Fct);

            EnableControls();
        }
        /// <summary>
        /// Reads Mtrl without a null check, so callers must first make sure it is set, as
        /// SetupControls and both check-box handlers do.
        /// </summary>
        private void EnableControls()
        {
            tbxMoistTransp.IsEnabled = Mtrl.HasMoistTransp;
        }
        #endregion

        #region Eventhandlers

        private void tbxName_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            // A name passes only when it is non-null with at least one character, so a single
            // space is accepted. A name edit sends MNMtrlNameChange, not the MNMtrlDataChange that
            // every numeric box sends.
            if (!ProcessAndValidateInputString(tbxName, new getter<string>(() => Mtrl.ProductName), new setter<string>(x => Mtrl.ProductName = x),
                                              new validatestring(x => (x != null) && (x.Length > 0)), Xlator.X("Namnet får inte vara tomt"), new MNMtrlNameChange()))
                e.Handled = true;
        }

        private void tbxDensity_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            // Same pattern in every numeric handler below: the prev field goes by reference so the
            // helper can read and update it, and the VariableHandler entry supplies the format
            // used to fill the box.
            if (!ProcessAndValidateInput(ref prevDensity, tbxDensity, new getter<double>(() => Mtrl.Density), new setter<double>(x => Mtrl.Density = x),
                                        VariableHandler.Density, new MNMtrlDataChange()))
                e.Handled = true;
        }

        private void tbxHeatCap_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevHeatCap, tbxHeatCap, new getter<double>(() => Mtrl.HeatCapacitivity), new setter<double>(x => Mtrl.HeatCapacitivity = x),
                                        VariableHandler.HeatCap, new MNMtrlDataChange()))
                e.Handled = true;
        }

        private void tbxHeatCond_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevHeatCond, tbxHeatCond, new getter<double>(() => Mtrl.HeatConductivity), new setter<double>(x => Mtrl.HeatConductivity = x),
                                        VariableHandler.HeatCond, new MNMtrlDataChange()))
                e.Handled = true;
        }

        private void tbxMoistTransp_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevMoistTransp, tbxMoistTransp, new getter<double>(() => Mtrl.MoistTransp), new setter<double>(x => Mtrl.MoistTransp = x),
                                        VariableHandler.MoistTransp, new MNMtrlDataChange()))
                e.Handled = true;
        }

        private void chbMoistTransp_Checked(object sender, RoutedEventArgs e)
        {
            // Returning when the flag already matches stops a second message when IsChecked is set
            // from code, and the null check covers events raised before Mtrl is assigned.
            if ((Mtrl == null) || Mtrl.HasMoistTransp)
                return;

            Mtrl.HasMoistTransp = true;
            // The flag is changed before the message is sent, so anything reading Mtrl on receipt
            // sees the new value, and EnableControls then unlocks the value box.
            MNSendAll(new MNMtrlDataChange());
            EnableControls();
        }

        private void chbMoistTransp_Unchecked(object sender, RoutedEventArgs e)
        {
            if ((Mtrl == null) || !Mtrl.HasMoistTransp)
                return;

            // Only the flag changes. The MoistTransp value stays on the material and its box is
            // merely disabled, so checking again restores it unchanged.
            Mtrl.HasMoistTransp = false;
            MNSendAll(new MNMtrlDataChange());
            EnableControls();
        }

        private void tbxPoRatio_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevPoRatio, tbxPoRatio, new getter<double>(() => Mtrl.PoRatio), new setter<double>(x => Mtrl.PoRatio = x),
                                        VariableHandler.PoissonsRatio, new MNMtrlDataChange()))
                e.Handled = true;
        }
        private void tbxAlfaHeat_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevAlfaHeat, tbxAlfaHeat, new getter<double>(() => Mtrl.AlfaHeat), new setter<double>(x => Mtrl.AlfaHeat = x),
                                        VariableHandler.AlfaH, new MNMtrlDataChange()))
                e.Handled = true;
        }

        private void tbxEModulus_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevEModulus, tbxEModulus, new getter<double>(() => Mtrl.EModulus), new setter<double>(x => Mtrl.EModulus = x),
                                        VariableHandler.Emodulus, new MNMtrlDataChange()))
                e.Handled = true;
        }
        private void tbxFcc_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevFcc, tbxFcc, new getter<double>(() => Mtrl.Fcc), new setter<double>(x => Mtrl.Fcc = x),
                                        VariableHandler.Fcc, new MNMtrlDataChange()))
                e.Handled = true;
        }
        private void tbxFct_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevFct, tbxFct, new getter<double>(() => Mtrl.Fct), new setter<double>(x => Mtrl.Fct = x),
                                        VariableHandler.Fct, new MNMtrlDataChange()))
                e.Handled = true;
        }
        #endregion
        #region Attributes

        private bool firstExecuted;
        private string prevDensity;
        private string prevHeatCap;
        private string prevHeatCond;
        private string prevMoistTransp;
        private string prevThetaTemp;
        private string prevPoRatio;
        private string prevAlfaHeat;
        private string prevEModulus;
        private string prevFcc;
        private string prevFct;
        #endregion
    }
}

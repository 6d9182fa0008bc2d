/*
 * Edits the one MSLGlueME2020 held in Mtrl through a name box and three numeric boxes for density,
 * dry contents percent and usage area per liter. The constructor sets the captions from
 * VariableHandler, and the first Loaded event copies the material's values into the boxes and the
 * prev strings. Each validate handler passes a getter and setter over one property, its
 * VariableHandler entry and a change message to helpers inherited from MtrlUC, and marks the event
 * handled when they return false. Mtrl has to be set before the control first loads.
 */
using System.Windows;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.MtrlEditGUIWPF
{
    /// <summary>
    /// Interaction logic for UCMSLGlueME2020.xaml
    /// </summary>
    public partial class UCMSLGlueME2020 : MtrlUC
    {
        #region Properties

        public MSLGlueME2020 Mtrl { get; set; }

        #endregion

        #region Construction/Destruction
        public UCMSLGlueME2020()
        {
            InitializeComponent();

            // Apply localization

            txMaterialModel.Text = Xlator.X("Golvlim:");
            tbDensity.Text = VariableHandler.Density.NameAndUnit;
            tbDryContents.Text = VariableHandler.DryContentsPercent.NameAndUnit;
            tbUsage.Text = VariableHandler.UsageAreaPerLiter.NameAndUnit;
        }
        #endregion

        #region Internal Methods
        /// <summary>
        /// Setup runs only on the first Loaded event, since WPF may raise Loaded again. The flag is
        /// set even when Mtrl was null, so setup is not retried.
        /// </summary>
        private void UCLoaded(object sender, RoutedEventArgs e)
        {
            if (!firstExecuted)
            {
                SetupControls();
                firstExecuted = true;
            }
        }
        private void SetupControls()
        {
            if (Mtrl == null)
                return;

            tbxName.Text = Mtrl.ProductName;
            // The box and its prev string get the same formatted text, and the validate handlers
            // later pass that string by reference.
            tbxDensity.Text = prevDensity = VariableHandler.Density.Format(Mtrl.Density);
            tbxDryContents.Text = prevDryContents = VariableHandler.DryContentsPercent.Format(Mtrl.DryContentsPercent);
            tbxUsage.Text = prevUsage = VariableHandler.UsageAreaPerLiter.Format(Mtrl.UsageAreaPerLiter);
        }

        #endregion
        #region Eventhandlers

        private void tbxDensity_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevDensity, tbxDensity, new getter<double>(() => Mtrl.Density), new setter<double>(x => Mtrl.Density = x),
                                        VariableHandler.Density, new MNMtrlDataChange()))
                e.Handled = true;
        }

        private void tbxDryContents_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevDryContents, tbxDryContents, new getter<double>(() => Mtrl.DryContentsPercent), new setter<double>(x => Mtrl.DryContentsPercent = x),
                                        VariableHandler.DryContentsPercent, new MNMtrlDataChange()))
                e.Handled = true;
        }
        private void tbxUsage_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput(ref prevUsage, tbxUsage, new getter<double>(() => Mtrl.UsageAreaPerLiter), new setter<double>(x => Mtrl.UsageAreaPerLiter = x),
                                        VariableHandler.UsageAreaPerLiter, new MNMtrlDataChange()))
                e.Handled = true;
        }

        private void tbxName_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            // A null or empty name fails the check and sets e.Handled, while a name change sends
            // MNMtrlNameChange rather than the MNMtrlDataChange used by the numeric boxes.
            if (!ProcessAndValidateInputString(tbxName, new getter<string>(() => Mtrl.ProductName), new setter<string>(x => Mtrl.ProductName = x),
                                              new validatestring(x => (x != null) && (x.Length > 0)), Xlator.X("Namnet får inte vara tomt"), new MNMtrlNameChange()))
                e.Handled = true;
        }
        #endregion
        #region Attributes

        private bool firstExecuted;
        private string prevDensity;
        private string prevDryContents;
        private string prevUsage;
        #endregion
    }
}

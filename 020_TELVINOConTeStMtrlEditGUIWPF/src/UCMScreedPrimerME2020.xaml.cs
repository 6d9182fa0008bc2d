/*
 * Edits a screed primer's name, water amount and ZMoist in a WPF user control. On first load it
 * fills the three text boxes from Mtrl, storing the formatted numbers as the previous text. Each
 * box's validate handler hands a getter and setter on Mtrl to the base class validation helpers
 * and marks the routed event handled when the input is rejected. Mtrl must be assigned before the
 * control loads.
 */
using System.Windows;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.MiscGUIWPF;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.MtrlEditGUIWPF
{
    /// <summary>
    /// Interaction logic for UCMScreedPrimerME2020.xaml
    /// </summary>
    public partial class UCMScreedPrimerME2020 : MtrlUC
    {
        public MScreedPrimerME2020 Mtrl { get; set; }

        /// <summary>
        /// Keeps setup to the first Loaded event only. If Mtrl is null at that point, the boxes
        /// stay empty.
        /// </summary>
        private bool firstExecuted = false;
        /// <summary>
        /// Last formatted text of each numeric box; the field is passed by ref to
        /// ProcessAndValidateInput.
        /// </summary>
        private string prevZMoist = "";
        private string prevWaterAmount = "";

        public UCMScreedPrimerME2020()
        {
            InitializeComponent();
            txMaterialModel.Text = Xlator.X("Primer:");

            tbWaterAmount.Text = VariableHandler.WaterAmount.NameAndUnit;
            tbZMoist.Text = VariableHandler.ZMoist.NameAndUnit;
        }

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
            if (Mtrl == null) return;

            tbxName.Text = Mtrl.ProductName;
            // Each chained assignment puts the same formatted string in both the box and its prev
            // field.
            tbxWaterAmount.Text = prevWaterAmount = VariableHandler.WaterAmount.Format(Mtrl.WaterAmount);
            tbxZMoist.Text = prevZMoist = VariableHandler.ZMoist.Format(Mtrl.ZMoist);
        }

        private void tbxWaterAmount_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput<double>(ref prevWaterAmount, tbxWaterAmount,
                                        delegate () { return Mtrl.WaterAmount; },
                                        delegate (double x) { Mtrl.WaterAmount = x; },
                                        VariableHandler.WaterAmount,
                                        new MNMtrlDataChange(), null))
                e.Handled = true;
        }
        private void tbxZMoist_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput<double>(ref prevZMoist, tbxZMoist,
                                        delegate () { return Mtrl.ZMoist; },
                                        delegate (double x) { Mtrl.ZMoist = x; },
                                        VariableHandler.ZMoist,
                                        new MNMtrlDataChange(), null))
                e.Handled = true;
        }

        /// <summary>
        /// Accepts any non-null, non-empty name and sends a name change message rather than a data
        /// change message.
        /// </summary>
        private void tbxName_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInputString(tbxName, delegate () { return Mtrl.ProductName; },
                                              delegate (string x) { Mtrl.ProductName = x; },
                                              delegate (string x) { return x != null && x.Length > 0; },
                                              Xlator.X("Namnet får inte vara tomt"),
                                              new MNMtrlNameChange()))
                e.Handled = true;
        }
    }
}

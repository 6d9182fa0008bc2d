/*
 * Lets the user edit a MNonHydratingMaterialSE2024 in a modal WPF window. The caller sets Mtrl and
 * EditName before showing it. Window_Loaded copies each property into its text box using the
 * Format method of the matching VariableHandler entry. buOK_Click parses the boxes back with
 * ProcessAndVaildate against the same entries. Mtrl is changed only after all eight values parse,
 * so a failure leaves the material as it was.
 */
using System.Windows;
using System.Windows.Controls;
using TELVINO.ConTeSt.MiscGUIWPF;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Materials;


namespace TELVINO.ConTeSt.MaterialGUIWPF
{
    /// <summary>
    /// Interaction logic for DlgEditMNonHydratingMaterialSE2024.xaml
    /// </summary>
    public partial class DlgEditMNonHydratingMaterialSE2024 : Window
    {
        /// <summary>
        /// Must be set before the window loads. When it is null, Window_Loaded leaves the boxes
        /// empty.
        /// </summary>
        public TELVINO.ConTeSt.Materials.MNonHydratingMaterialSE2024 Mtrl { get; set; }
        /// <summary>
        /// Controls only whether the name box is enabled.
        /// </summary>
        public bool EditName { get; set; }
          

        public DlgEditMNonHydratingMaterialSE2024()
        {
            // Labels use the NameAndUnit of the same VariableHandler entries that later format and
            // parse the values, so captions and units match. Fixed texts go through Xlator.X.
            InitializeComponent();

            this.Title = Xlator.X("Redigera material");
            
            this.tbName.Text = Xlator.X("Namn");
            this.tbDensity.Text = TELVINO.ConTeSt.Misc.VariableHandler.Density.NameAndUnit;
            this.tbHeatCap.Text = TELVINO.ConTeSt.Misc.VariableHandler.HeatCap.NameAndUnit;
            this.tbHeatCond.Text = TELVINO.ConTeSt.Misc.VariableHandler.HeatCond.NameAndUnit;
            
            this.tbPoRatio.Text = TELVINO.ConTeSt.Misc.VariableHandler.PoissonsRatio.NameAndUnit;
            this.tbAlfaHeat.Text = TELVINO.ConTeSt.Misc.VariableHandler.AlfaH.NameAndUnit;
            this.tbEModulus.Text = TELVINO.ConTeSt.Misc.VariableHandler.Emodulus.NameAndUnit;
            this.tbFcc.Text = TELVINO.ConTeSt.Misc.VariableHandler.Fcc.NameAndUnit;
            this.tbFct.Text = TELVINO.ConTeSt.Misc.VariableHandler.Fct.NameAndUnit;
            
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
            this.tbxPoRatio.Text = TELVINO.ConTeSt.Misc.VariableHandler.PoissonsRatio.Format(this.Mtrl.PoRatio);
            this.tbxAlfaHeat.Text = TELVINO.ConTeSt.Misc.VariableHandler.AlfaH.Format(this.Mtrl.AlfaHeat);
            this.tbxEModulus.Text = TELVINO.ConTeSt.Misc.VariableHandler.Emodulus.Format(this.Mtrl.EModulus);
            this.tbxFcc.Text = TELVINO.ConTeSt.Misc.VariableHandler.Fcc.Format(this.Mtrl.Fcc);
            this.tbxFct.Text = TELVINO.ConTeSt.Misc.VariableHandler.Fct.Format(this.Mtrl.Fct);
            
            this.tbxName.Text = this.Mtrl.Name;
            this.tbxName.IsEnabled = this.EditName;
        }
        
        
        private void buOK_Click(object sender, RoutedEventArgs e)
        {
            // Marks the routed click event as handled so it does not bubble further up the element
            // tree.
            e.Handled = true;
            //General
            double density = 0;
            // Values are parsed in form order. The first box that fails returns at once, before
            // any property of Mtrl is assigned.
            if (!ProcessAndValidate.ProcessAndVaildate<double>(ref density, TELVINO.ConTeSt.Misc.VariableHandler.Density, this.tbxDensity))
                return;

            double heatCap = 0;
            if (!ProcessAndValidate.ProcessAndVaildate<double>(ref heatCap, TELVINO.ConTeSt.Misc.VariableHandler.HeatCap, this.tbxHeatCap))
                return;

            double heatCond = 0;
            if (!ProcessAndValidate.ProcessAndVaildate<double>(ref heatCond, TELVINO.ConTeSt.Misc.VariableHandler.HeatCond, this.tbxHeatCond))
                return;

            double poRatio = 0;
            if (!ProcessAndValidate.ProcessAndVaildate<double>(ref poRatio, TELVINO.ConTeSt.Misc.VariableHandler.PoissonsRatio, this.tbxPoRatio))
                return;
            double alfaHeat = 0;
            if (!ProcessAndValidate.ProcessAndVaildate<double>(ref alfaHeat, TELVINO.ConTeSt.Misc.VariableHandler.AlfaH, this.tbxAlfaHeat))
                return;
            double eModulus = 0;
            // Unlike the relax variant, this material type takes an E-modulus directly from its
            // own text box.
            if (!ProcessAndValidate.ProcessAndVaildate<double>(ref eModulus, TELVINO.ConTeSt.Misc.VariableHandler.Emodulus, this.tbxEModulus))
                return;

            double Fcc = 0;
            if (!ProcessAndValidate.ProcessAndVaildate<double>(ref Fcc, TELVINO.ConTeSt.Misc.VariableHandler.Fcc, this.tbxFcc))
                return;

            double Fct = 0;
            if (!ProcessAndValidate.ProcessAndVaildate<double>(ref Fct, TELVINO.ConTeSt.Misc.VariableHandler.Fct, this.tbxFct))
                return;

            //General
            this.Mtrl.Density = density;
            // Assignments begin only here, after all eight boxes have parsed successfully.
            this.Mtrl.HeatCapacitivity = heatCap;
            this.Mtrl.HeatConductivity = heatCond;
            
            this.Mtrl.PoRatio = poRatio;
            this.Mtrl.AlfaHeat = alfaHeat;
            this.Mtrl.EModulus = eModulus;            
            this.Mtrl.Fcc = Fcc;
            this.Mtrl.Fct = Fct;

            // A true DialogResult tells the ShowDialog caller that the material was updated.
            this.DialogResult = true;
            this.Close();
        }


    }
}

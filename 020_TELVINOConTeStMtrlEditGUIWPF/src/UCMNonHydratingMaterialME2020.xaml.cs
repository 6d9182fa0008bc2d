/*
 * Edits a non-hydrating material in a WPF user control. On first load it copies the material's
 * name, density, heat capacity, heat conductivity and start RF into text boxes, then fills the
 * sorption and transport sections. Each section comes from a curvature-limit array and a matrix,
 * which are handed to a child matrix control. Each text box's validate handler passes a getter, a
 * setter and a change message to the base class helpers to write the edited value back into Mtrl.
 * The two edit buttons open a modal dialog on the current arrays and copy its results back only
 * when it is accepted. Mtrl must be assigned before the control loads.
 */
using System.Text;
using System.Windows;
using TELVINO.ConTeSt.MiscGUIWPF;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.Misc;

namespace TELVINO.ConTeSt.MtrlEditGUIWPF
{
    /// <summary>
    /// Interaction logic for UCMNonHydratingMaterialME2020.xaml
    /// </summary>
    public partial class UCMNonHydratingMaterialME2020 : MtrlUC
    {
        /// <summary>
        /// Material being edited; assigned by the owner before Loaded fires, because SetupControls
        /// reads it only once.
        /// </summary>
        public MNonHydratingMaterialME2020 Mtrl { get; set; }

        /// <summary>
        /// Guards against repeated Loaded events, which WPF can raise again when the control is
        /// re-attached, so setup runs once. If Mtrl is still null at first load, setup returns
        /// early but the flag is still set, and the fields stay empty afterwards.
        /// </summary>
        private bool firstExecuted = false;
        /// <summary>
        /// Holds the last formatted text of each numeric box. Each one is seeded in SetupControls
        /// and passed by ref to ProcessAndValidateInput.
        /// </summary>
        private string prevStartRF = "";
        private string prevDensity = "";
        private string prevHeatCap = "";
        private string prevHeatCond = "";

        public UCMNonHydratingMaterialME2020()
        {
            InitializeComponent();
            txMaterialModel.Text = Xlator.X("Icke hydratiserande blockmaterial (fukt):");
            gbhdGeneral.Text = Xlator.X("Allmänt");
            tbDensity.Text = VariableHandler.Density.NameAndUnit;
            tbHeatCap.Text = VariableHandler.HeatCap.NameAndUnit;
            tbHeatCond.Text = VariableHandler.HeatCond.NameAndUnit;
            tbStartRF.Text = VariableHandler.StartRF.NameAndUnit;
            gbhdSorption.Text = Xlator.X("Sorption");
            gbhdTransport.Text = Xlator.X("Mognad och hållfasthet");
        }

        private void UCLoaded(object sender, RoutedEventArgs e)
        {
            if (!firstExecuted)
            {
                SetupControls();
                firstExecuted = true;
            }
        }

        /// <summary>
        /// Each prev field is assigned the same formatted string that goes into its box, so the
        /// stored text and the shown text start out identical.
        /// </summary>
        private void SetupControls()
        {
            if (Mtrl == null) return;

            tbxName.Text = Mtrl.ProductName;

            tbxDensity.Text = prevDensity = VariableHandler.Density.Format(Mtrl.Density);
            tbxHeatCap.Text = prevHeatCap = VariableHandler.HeatCap.Format(Mtrl.HeatCapacitivity);
            tbxHeatCond.Text = prevHeatCond = VariableHandler.HeatCond.Format(Mtrl.HeatConductivity);
            tbxStartRF.Text = prevStartRF = VariableHandler.StartRF.Format(Mtrl.StartRF);

            SetupSorption();
            SetupTransport();
        }

        /// <summary>
        /// Rebuilds the sorption display from Mtrl, and is called again after the dialog changes
        /// the arrays. The matrix size is one less than the number of curvature values: 5 limits
        /// give a 4×4 matrix and a count of 4.
        /// </summary>
        private void SetupSorption()
        {
            if (Mtrl == null) return;

            tbxSPCount.Text = VariableHandler.SorpTranspMatrixSize.Format(Mtrl.CurvatureBaseSorption.Length - 1);

            // Lists every curvature value, each followed by a space, so the text ends with a
            // trailing space.
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < Mtrl.CurvatureBaseSorption.Length; i++)
            {
                sb.Append(VariableHandler.MeniscusCurvature.Format(Mtrl.CurvatureBaseSorption[i]));
                sb.Append(" ");
            }
            tbxSPCurvature.Text = sb.ToString();

            // VarMatrix and MatrixSize are set before Matrix and SetupControls, because the
            // child's SetupControls formats the cells with VarMatrix over MatrixSize rows and
            // columns.
            ucSorption.VarMatrix = VariableHandler.SorpMatrixCompPerm3;
            ucSorption.MatrixSize = Mtrl.CurvatureBaseSorption.Length - 1;
            ucSorption.Matrix = Mtrl.SorptionData;
            ucSorption.SetupControls();
        }

        /// <summary>
        /// Same steps as SetupSorption, but using the transport curvature base, the transport
        /// matrix and the transport variable definition.
        /// </summary>
        private void SetupTransport()
        {
            if (Mtrl == null) return;

            tbxTPCount.Text = VariableHandler.SorpTranspMatrixSize.Format(Mtrl.CurvatureBaseTransport.Length - 1);

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < Mtrl.CurvatureBaseTransport.Length; i++)
            {
                sb.Append(VariableHandler.MeniscusCurvature.Format(Mtrl.CurvatureBaseTransport[i]));
                sb.Append(" ");
            }
            tbxTPCurvature.Text = sb.ToString();

            ucTransport.VarMatrix = VariableHandler.TranspMatrixComp;
            ucTransport.MatrixSize = Mtrl.CurvatureBaseTransport.Length - 1;
            ucTransport.Matrix = Mtrl.TransportData;
            ucTransport.SetupControls();
        }

        private void tbxName_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            // The validator accepts any non-null, non-empty string, so a name made only of spaces
            // passes. A rejected input marks the routed event handled.
            if (!ProcessAndValidateInputString(tbxName, delegate () { return Mtrl.ProductName; },
                                              delegate (string x) { Mtrl.ProductName = x; },
                                              delegate (string x) { return x != null && x.Length > 0; },
                                              Xlator.XI("464db5a3-5ae9-4995-a2ea-ec5a3e9d075e","Namnet får inte vara tomt"),
                                              new MNMtrlNameChange()))
                e.Handled = true;
        }
        private void tbxDensity_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput<double>(ref prevDensity, tbxDensity,
                                        delegate () { return Mtrl.Density; },
                                        delegate (double x) { Mtrl.Density = x; },
                                        VariableHandler.Density,
                                        new MNMtrlDataChange(), null))
                e.Handled = true;
        }
        private void tbxHeatCap_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput<double>(ref prevHeatCap, tbxHeatCap,
                                        delegate () { return Mtrl.HeatCapacitivity; },
                                        delegate (double x) { Mtrl.HeatCapacitivity = x; },
                                        VariableHandler.HeatCap,
                                        new MNMtrlDataChange(), null))
                e.Handled = true;
        }
        private void tbxHeatCond_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput<double>(ref prevHeatCond, tbxHeatCond,
                                        delegate () { return Mtrl.HeatConductivity; },
                                        delegate (double x) { Mtrl.HeatConductivity = x; },
                                        VariableHandler.HeatCond,
                                        new MNMtrlDataChange(), null))
                e.Handled = true;
        }

        /// <summary>
        /// Starts the dialog on the current sorption limits and matrix, with this control's window
        /// as its owner. Mtrl is written only when DialogResult is true; false or null (closed
        /// without a result) leaves the material unchanged.
        /// </summary>
        private void bnSPEdit_Click(object sender, RoutedEventArgs e)
        {
            DlgEditSorpTransp dlgEdit = new DlgEditSorpTransp();
            dlgEdit.Owner = Window.GetWindow(this);
            dlgEdit.Title = Xlator.X("Redigera sorption...");
            dlgEdit.VarMatrix = VariableHandler.SorpMatrixCompPerm3;
            dlgEdit.MatrixSize = Mtrl.CurvatureBaseSorption.Length - 1;
            dlgEdit.CurvatureLimits = Mtrl.CurvatureBaseSorption;
            dlgEdit.Matrix = Mtrl.SorptionData;
            dlgEdit.ShowDialog();
            if (dlgEdit.DialogResult != true)
                return;

            // Copies the dialog's results into the material before broadcasting the change and
            // redrawing, so the listeners and the redisplay see the new arrays.
            Mtrl.CurvatureBaseSorption = dlgEdit.CurvatureLimits;
            Mtrl.SorptionData = dlgEdit.Matrix;

            MNSendAll(new MNMtrlDataChange(), null);

            SetupSorption();
        }
        /// <summary>
        /// Transport counterpart of bnSPEdit_Click, with the same accept-only rule and the same
        /// order of update, broadcast and redraw.
        /// </summary>
        private void bnTPEdit_Click(object sender, RoutedEventArgs e)
        {
            DlgEditSorpTransp dlgEdit = new DlgEditSorpTransp();
            dlgEdit.Owner = Window.GetWindow(this);
            dlgEdit.Title = Xlator.X("Redigera transport...");
            dlgEdit.VarMatrix = VariableHandler.TranspMatrixComp;
            dlgEdit.MatrixSize = Mtrl.CurvatureBaseTransport.Length - 1;
            dlgEdit.CurvatureLimits = Mtrl.CurvatureBaseTransport;
            dlgEdit.Matrix = Mtrl.TransportData;
            dlgEdit.ShowDialog();
            if (dlgEdit.DialogResult != true)
                return;

            Mtrl.CurvatureBaseTransport = dlgEdit.CurvatureLimits;
            Mtrl.TransportData = dlgEdit.Matrix;

            MNSendAll(new MNMtrlDataChange(), null);

            SetupTransport();
        }
        private void tbxStartRF_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidateInput<double>(ref prevStartRF, tbxStartRF,
                                        delegate () { return Mtrl.StartRF; },
                                        delegate (double x) { Mtrl.StartRF = x; },
                                        VariableHandler.StartRF,
                                        new MNMtrlDataChange(), null))
                e.Handled = true;
        }
    }
}

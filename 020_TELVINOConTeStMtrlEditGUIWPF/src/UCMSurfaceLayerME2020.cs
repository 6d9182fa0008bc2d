/*
 * Edits a surface-layer material's product name and two numeric values through text boxes. On the
 * first Loaded event it copies the values from Mtrl into the boxes, and remembers the formatted
 * numeric text. Each box's validate handler passes getter and setter lambdas, a variable handler
 * and a change notification to a shared helper.
 */
using System.Windows;
using System.Windows.Controls;

using TELVINO.ConTeSt.Materials;

using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Misc;

namespace TELVINO.ConTeSt.MtrlEditGUIWPF
{
	/// <summary>
	/// Interaction logic for UCMSurfaceLayerME2020.xaml
	/// </summary>
	public partial class UCMSurfaceLayerME2020 : MtrlUC
	{
		/// <summary>
		/// Makes SetupControls run only on the first Loaded event, because WPF can raise Loaded
		/// more than once.
		/// </summary>
		bool firstExecuted = false;
		/// <summary>
		/// Last formatted text of each numeric box, passed by ref to the validation helper.
		/// </summary>
		string prevHTC, prevZMoist;

		public MSurfaceLayerME2020 Mtrl { get; set; }

		public UCMSurfaceLayerME2020()
		{
			InitializeComponent();

			txMaterialModel.Text = Xlator.X("Ytskikt:");
			tbHTC.Text = VariableHandler.HTC.NameAndUnit;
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

		void SetupControls()
		{
			if (Mtrl == null)
				return;

			tbxName.Text = Mtrl.ProductName; // might return null!

			tbxHTC.Text = prevHTC = VariableHandler.HTC.Format(Mtrl.HTC);
			tbxZMoist.Text = prevZMoist = VariableHandler.ZMoist.Format(Mtrl.ZMoist);
		}

		private void tbxHTC_TELVINOValidate(object sender, RoutedEventArgs e)
		{
			// A false result from the helper sets e.Handled. The lambdas read and write Mtrl
			// directly.
			if (!ProcessAndValidateInput(ref prevHTC, tbxHTC,
				getvalue: () => Mtrl.HTC,
				setvalue: x => Mtrl.HTC = x,
				varhandler: VariableHandler.HTC,
				notif: new MNMtrlDataChange()))
				e.Handled = true;
		}

		private void tbxZMoist_TELVINOValidate(object sender, RoutedEventArgs e)
		{
			if (!ProcessAndValidateInput(ref prevZMoist, tbxZMoist,
				getvalue: () => Mtrl.ZMoist,
				setvalue: x => Mtrl.ZMoist = x,
				varhandler: VariableHandler.ZMoist,
				notif: new MNMtrlDataChange()))
				e.Handled = true;
		}

		private void tbxName_TELVINOValidate(object sender, RoutedEventArgs e)
		{
			// The validator rejects null and empty names, but a whitespace-only name passes.
			if (!ProcessAndValidateInputString(tbxName,
				getvalue: () => Mtrl.ProductName,
				setvalue: x => Mtrl.ProductName = x,
				validator: x => x != null && x.Length > 0,
				errorstring: Xlator.X("Namnet får inte vara tomt"),
				notif: new MNMtrlNameChange()))
				e.Handled = true;
		}
	}
}

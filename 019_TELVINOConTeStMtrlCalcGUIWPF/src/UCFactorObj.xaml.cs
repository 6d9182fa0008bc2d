/*
 * Edits one named factor: OnLoaded shows the names and the formatted Factor, IsContentsValid
 * parses the text box into ResultFactor, and GetContentBeforeClosing copies that result into
 * Factor.
 */
using System.Windows;
using System.Windows.Controls;

using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.MtrlCalcBO;
using TELVINO.ConTeSt.MiscGUIWPF;

namespace TELVINO.ConTeSt.MtrlCalcGUIWPF
{
	public partial class UCFactorObj : UserControl
	{
		public double Factor { get; set; }
		public string FactorName { get; set; }
		public string SetName { get; set; }
		VarDefDG vdFactor;

		public UCFactorObj()
		{
			InitializeComponent();
		}

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			tbFactor.Text = FactorName;

			// The validator accepts every double, so only the parsing of the text decides
			// validity.
			vdFactor = new VarDefDG(SetName + ": " + tbFactor.Text, "",
				new ValidatorDel<double>(delegate (double d) { return true; }), "", 6);

			tbxFactor.Text = prevFactor = vdFactor.Format(Factor);
			gbhdFactor.Text = SetName;
		}

		protected double ResultFactor;
		private string prevFactor;

		public bool IsContentsValid
		{
			get
			{
				if (!ProcessAndValidate.ProcessAndVaildate(ref ResultFactor, vdFactor,
					tbxFactor)) return false;
				return true;
			}
		}

		/// <summary>
		/// Takes the value stored by the last IsContentsValid read, so that read must come first.
		/// </summary>
		public void GetContentBeforeClosing()
		{
			Factor = ResultFactor;
		}
	}
}

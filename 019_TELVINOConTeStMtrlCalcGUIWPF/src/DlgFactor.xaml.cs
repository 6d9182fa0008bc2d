/*
 * Edits a list of numeric factors in a dialog. On load, one UCFactorObj per FactorList entry is
 * stacked with its set name and the shared factor name. Ok keeps the window open if any editor is
 * invalid; otherwise it writes each edited value back into FactorList in place and returns true.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.MtrlCalcGUIWPF
{
	public partial class DlgFactor : Window
	{
		public List<double> FactorList { get; set; }
		public List<string> SetNameList { get; set; }
		public string FactorName { get; set; }

		public DlgFactor()
		{
			this.InitializeComponent();

			this.buOK.Content = Xlator.XI("ca5f9909-178b-4b68-a00d-74566153d96e", "Ok");
			this.buCancel.Content = Xlator.XI("12cf5790-a808-4ba1-977c-d05078740037", "Avbryt");
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			if (this.FactorList == null || this.SetNameList == null)
				return;
			// SetNameList needs at least FactorList.Count entries, or indexing throws.
			for (int i = 0; i < this.FactorList.Count; ++i)
			{
				UCFactorObj uc = new UCFactorObj();
				uc.Factor = this.FactorList[i];
				uc.SetName = this.SetNameList[i];
				uc.FactorName = this.FactorName;
				this.spDetails.Children.Add(uc);
			}
		}

		private void buOK_Click(object sender, RoutedEventArgs e)
		{
			foreach (UCFactorObj uc in this.spDetails.Children)
			{
				if (!uc.IsContentsValid)
				{ e.Handled = true; return; }
			}
			// Child i was built from FactorList[i] in Window_Loaded, so the same index maps each
			// value straight back.
			for (int i = 0; i < this.spDetails.Children.Count; ++i)
			{
				((UCFactorObj)this.spDetails.Children[i]).GetContentBeforeClosing();
				this.FactorList[i] = ((UCFactorObj)this.spDetails.Children[i]).Factor;
			}
			this.DialogResult = true;
			this.Close();
		}
	}
}

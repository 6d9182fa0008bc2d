/*
 * Lets the user adjust LinearMap objects in a dialog. On load, one UCLinMapObj per map is stacked
 * with the name at the same MapNameList index. Ok stays open while any editor is invalid;
 * otherwise each editor commits its content and the dialog returns true.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using TELVINO.ConTeSt.MtrlCalcBO;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.MtrlCalcGUIWPF
{
	public partial class DlgLinMap : Window
	{
		public List<LinearMap> MapList { get; set; }
		public List<string> MapNameList { get; set; }

		public DlgLinMap()
		{
			this.InitializeComponent();

			this.Title = Xlator.XI("812b13fe-cc07-4658-af6d-d44b731d88be", "Linjär justering");
			this.buOK.Content = Xlator.XI("b6ed9f16-bf3a-425d-b77f-9180599bf408", "Ok");
			this.buCancel.Content = Xlator.XI("e9b896a8-1659-4b4e-aef1-8002159b3907", "Avbryt");
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			// Without both lists no editors are shown, and Ok then succeeds with nothing to
			// commit.
			if (this.MapList == null || this.MapNameList == null)
				return;
			// MapNameList needs at least MapList.Count names, or indexing throws.
			for (int i = 0; i < this.MapList.Count; ++i)
			{
				UCLinMapObj uc = new UCLinMapObj();
				uc.Map = this.MapList[i];
				uc.MapName = this.MapNameList[i];
				this.spDetails.Children.Add(uc);
			}
		}

		private void buOK_Click(object sender, RoutedEventArgs e)
		{
			foreach (UCLinMapObj uc in this.spDetails.Children)
			{
				if (!uc.IsContentsValid)
				{ e.Handled = true; return; }
			}
			foreach (UCLinMapObj uc in this.spDetails.Children)
			{
				uc.GetContentBeforeClosing();
			}
			this.DialogResult = true;
			this.Close();
		}
	}
}

/*
 * A modal WPF window for editing a non-hydrating material's density, heat capacity and heat
 * conductivity. The caller assigns Mtrl and EditName before showing it. Window_Loaded copies the
 * three values into text boxes through the VariableHandler formatters, and buOK_Click parses them
 * back with the matching handlers.
 */
using System.Windows;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscGUIWPF;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.MaterialGUIWPF
{
	public partial class DlgEditMNonHydratingMaterial2013 : Window
	{
		public MNonHydratingMaterial2013 Mtrl { get; set; }
		public bool EditName { get; set; }

		public DlgEditMNonHydratingMaterial2013()
		{
			InitializeComponent();
			this.Title = Xlator.XI("61573883-e795-4db5-85ec-696ac52af3ca", "Redigera material");
			tbName.Text = Xlator.XI("afcacc0d-021a-4570-83e8-532d280ca8b6", "Namn");
			tbDensity.Text = VariableHandler.Density.NameAndUnit;
			tbHeatCap.Text = VariableHandler.HeatCap.NameAndUnit;
			tbHeatCond.Text = VariableHandler.HeatCond.NameAndUnit;
			buOK.Content = Xlator.XI("a941529e-21eb-4902-a680-eab53e5948b2", "Ok");
			buCancel.Content = Xlator.XI("a24e9bfb-d9a1-4c09-9d1c-a74cc0ed6ff7", "Avbryt");
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			if(this.Mtrl == null) return;
			// A confidential material ends the dialog with a true DialogResult as soon as it
			// loads.
			if(Mtrl.IsConfidential)
			{
				this.DialogResult = true;
				this.Close();
			}
			tbxDensity.Text = VariableHandler.Density.Format(Mtrl.Density);
			tbxHeatCap.Text = VariableHandler.HeatCap.Format(Mtrl.HeatCapacitivity);
			tbxHeatCond.Text = VariableHandler.HeatCond.Format(Mtrl.HeatConductivity);
			tbxName.Text = Mtrl.Name;
			// The name box is always shown, but it is enabled only when the caller sets EditName.
			tbxName.IsEnabled = this.EditName;
		}

		private void buOK_Click(object sender, RoutedEventArgs e)
		{
			e.Handled = true;
			double val = 0d;
			// All three fields are parsed before any property is assigned. One invalid entry
			// returns with the dialog still open and Mtrl left as it was.
			if(!ProcessAndValidate.ProcessAndVaildate(ref val, VariableHandler.Density, tbxDensity)) return;
			double val2 = 0d;
			if(!ProcessAndValidate.ProcessAndVaildate(ref val2, VariableHandler.HeatCap, tbxHeatCap)) return;
			double val3 = 0d;
			if(!ProcessAndValidate.ProcessAndVaildate(ref val3, VariableHandler.HeatCond, tbxHeatCond)) return;

			Mtrl.Density = val;
			Mtrl.HeatCapacitivity = val2;
			Mtrl.HeatConductivity = val3;

			this.DialogResult = true;
			this.Close();
		}
	}
}

/*
 * A modal WPF window for editing an insulation layer. The constructor sets the labels,
 * Window_Loaded fills the boxes from InsLayer, and buOK_Click validates the input and writes it
 * back. The caller must set InsLayer and EditName before showing the window, because Loaded reads
 * both. The layer's HTCOnly flag picks the mode: either one heat transfer coefficient field, or
 * conductivity plus thickness. On OK, the same flag decides which fields are read.
 */
using System.Windows;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscGUIWPF;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.MaterialGUIWPF
{
	public partial class DlgEditMInsLayer2013 : Window
	{
		/// <summary>
		/// The layer being edited. OK changes it in place, so the caller sees the new values
		/// through its own reference.
		/// </summary>
		public MInsLayer2013 InsLayer { get; set; }
		public bool EditName { get; set; }
		public DlgEditMInsLayer2013()
		{
			this.InitializeComponent();
			this.Title = Xlator.XI("dd123bf4-dd9b-47f4-b5ae-02f604372d3b", "Redigera isolering");
			this.tbName.Text = Xlator.XI("436cc6d1-fadf-46b0-a0af-1eff91b5cbac", "Namn");
			// Numeric labels come from VariableHandler's NameAndUnit, the same handlers used to
			// format and parse those fields.
			this.tbHTC.Text = VariableHandler.HTC.NameAndUnit;
			this.tbCond.Text = VariableHandler.HeatCond.NameAndUnit;
			this.tbThick.Text = VariableHandler.Thickness.NameAndUnit;
			this.buOK.Content = Xlator.XI("efb85aa3-5bf5-4d08-b20b-37f13ec43810", "Ok");
			this.buCancel.Content = Xlator.XI("75f02222-412b-43ba-9a69-0289e6ebb97a", "Avbryt");
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			if(this.InsLayer == null) return;
			// A confidential layer ends the dialog with a true DialogResult as soon as it loads.
			if(InsLayer.IsConfidential)
			{
				this.DialogResult = true;
				this.Close();
			}
			if(InsLayer.HTCOnly)
			{
				this.tbxHTC.Text = VariableHandler.HTC.Format(InsLayer.HeatTransferCoefficient);
				// Only the active mode's fields stay visible. The others are collapsed so they
				// take no layout space.
				this.tbxCond.Visibility = this.tbCond.Visibility = this.tbxThick.Visibility = this.tbThick.Visibility = Visibility.Collapsed;
			}
			else
			{
				this.tbxCond.Text = VariableHandler.HeatCond.Format(InsLayer.HeatConductivity);
				this.tbxThick.Text = VariableHandler.Thickness.Format(InsLayer.LayerThickness);
				this.tbxHTC.Visibility = this.tbHTC.Visibility = Visibility.Collapsed;
			}
			this.tbxName.Text = InsLayer.Name;
			this.tbxName.IsEnabled = this.EditName;
		}

		private void buOK_Click(object sender, RoutedEventArgs e)
		{
			e.Handled = true;
			if(InsLayer.HTCOnly)
			{
				double val = 0d;
				// If validation returns false, the handler returns without closing, so the dialog
				// stays open and the layer is unchanged.
				if(!ProcessAndValidate.ProcessAndVaildate(ref val, VariableHandler.HTC, tbxHTC)) return;
				InsLayer.Set(val);
			}
			else
			{
				double val = 0d;
				// Both values are validated before Set is called, so a bad thickness also leaves
				// the conductivity untouched. Set takes the thickness first, then the
				// conductivity.
				if(!ProcessAndValidate.ProcessAndVaildate(ref val, VariableHandler.HeatCond, tbxCond)) return;
				double val2 = 0d;
				if(!ProcessAndValidate.ProcessAndVaildate(ref val2, VariableHandler.Thickness, tbxThick)) return;

				InsLayer.Set(val2, val);
			}
			this.DialogResult = true;
			this.Close();
		}
	}
}

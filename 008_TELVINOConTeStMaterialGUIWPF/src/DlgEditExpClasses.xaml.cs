/*
 * Dialog that edits an exposure class combination in place, covering carbonation, chloride,
 * freeze/thaw and chemical attack. Window_Loaded binds the carbonation, chloride and chemical
 * combo boxes to their class name lists and selects the position given by each class's Index. The
 * four freeze classes are separate check boxes, so several may be set at once. The Ok handler
 * writes the selected indices and check states back into ExpClass, which must be set before the
 * window is shown.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Materials;

namespace TELVINO.ConTeSt.MaterialGUIWPF
{
    // Dialog box for editing environmental class.

	public partial class DlgEditExpClasses : System.Windows.Window
	{

        // The class to edit
        public MExpClassComb ExpClass { get; set; } = null;

        // Constructor
		public DlgEditExpClasses()
		{
			this.InitializeComponent();
			this.Title = Xlator.X("");
			this.tbCarbonatisation.Text = Xlator.X("Karbonatisering");
			this.tbClorides.Text = Xlator.X("Kloridinträngning");
			this.tbFreeze.Text = Xlator.X("Frysning/upptining");
			// Freeze names are read from positions 1 to 4, the same numbers passed to HasClass and
			// SetClass below.
			this.chbXF1.Content = MExpFreezeClass.Names[1];
			this.chbXF2.Content = MExpFreezeClass.Names[2];
			this.chbXF3.Content = MExpFreezeClass.Names[3];
			this.chbXF4.Content = MExpFreezeClass.Names[4];
			this.tbChemical.Text = Xlator.X("Kemiskt angrepp");
			this.buOK.Content = Xlator.X("Ok");
			this.buCancel.Content = Xlator.X("Avbryt");
        }

        // Activated when the window is loaded. Data is transferred to the controls.
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (ExpClass == null)
                return;

            // WPF refuses ItemsSource while the Items collection still holds entries, so each
            // combo box is cleared first.
            cbCarbonatisation.Items.Clear();
            cbCarbonatisation.ItemsSource = MExpCarbClass.Names;
            // SelectedIndex maps directly to Index, so the order of the Names list has to match
            // the class index numbering.
            cbCarbonatisation.SelectedIndex = ExpClass.Carb.Index;

            cbChlorides.Items.Clear();
            cbChlorides.ItemsSource = MExpChlorideClass.Names;
            cbChlorides.SelectedIndex = ExpClass.Chloride.Index;

            // Each check box is read and written on its own, so any combination of the four freeze
            // classes can be stored.
            chbXF1.IsChecked = ExpClass.Freeze.HasClass(1);
            chbXF2.IsChecked = ExpClass.Freeze.HasClass(2);
            chbXF3.IsChecked = ExpClass.Freeze.HasClass(3);
            chbXF4.IsChecked = ExpClass.Freeze.HasClass(4);

            cbChemical.Items.Clear();
            cbChemical.ItemsSource = MExpChemicalClass.Names;
            cbChemical.SelectedIndex = ExpClass.Chemical.Index;
        }

        // Activated when the user clicks Ok. Data is transferred from the controls.
        private void buOK_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // SelectedIndex is -1 when no item is selected, and that value is passed to Index as
            // it is.
            ExpClass.Carb.Index = cbCarbonatisation.SelectedIndex;
            ExpClass.Chloride.Index = cbChlorides.SelectedIndex;
            ExpClass.Freeze.SetClass(1, chbXF1.IsChecked == true);
            ExpClass.Freeze.SetClass(2, chbXF2.IsChecked == true);
            ExpClass.Freeze.SetClass(3, chbXF3.IsChecked == true);
            ExpClass.Freeze.SetClass(4, chbXF4.IsChecked == true);
            ExpClass.Chemical.Index = cbChemical.SelectedIndex;
            DialogResult = true;
            Close();
        }
    }
}

/*
 * Dialog that edits one binder object in place, choosing among three binder types, each with its
 * own combo box. Window_Loaded fills the combo boxes from the shared class lists and checks the
 * radio button that matches the binder's current type. EnableControls then enables only the
 * controls that belong to the checked radio button, and each radio button's Click handler calls it
 * again. The Ok handler copies the checked type and its selected item back into Bind before
 * closing with a true result, so Bind must be set before the window is shown.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Materials;

namespace TELVINO.ConTeSt.MaterialGUIWPF
{
    /// <summary>
    /// Interaction logic for DlgEditBinders.xaml
    /// </summary>

    // Dialog box for editing binder.

    public partial class DlgEditBinders : System.Windows.Window
    {
        // The binder to edit
        public MBinderClass Bind { get; set; } = null;

        // Constructor
        public DlgEditBinders()
		{
			this.InitializeComponent();
            this.Title = Xlator.X("Redigera bindemedel");
            this.rbCement.Content = Xlator.X("Cement");
            this.rbCementPlus.Content = Xlator.X("Cement");
            this.rbBinderCombination.Content = Xlator.X("Bindemedelskombination");
            this.tbSCM.Text = Xlator.X("+ tillsatsmaterial");
            this.buOK.Content = Xlator.X("Ok");
            this.buCancel.Content = Xlator.X("Avbryt");
        }

        // Activated when the window is loaded. Data is transferred to the controls.
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (Bind == null)
                return;
            
            // ItemsSource is set before SelectedItem in each pair, because a selection only takes
            // effect when the value is found among the items; a CemClass not in the list leaves
            // the box unselected.
            cbCemClass.ItemsSource = MCementClassCol.List;
            cbCemClass.SelectedItem = Bind.CemClass;
            // Both cement combo boxes share one list and start on the same class, so switching
            // between the two cement types shows the binder's current class.
            cbCemClassPlus.ItemsSource = MCementClassCol.List;
            cbCemClassPlus.SelectedItem = Bind.CemClass;
            cbBinderCombination.ItemsSource = MBinderCombinationClassCol.List;
            cbBinderCombination.SelectedItem = Bind.BinderCombinationClass;

            rbCement.IsChecked = (Bind.BinderType == MBinderClass.MBinderTypeEnum.Cement);
            rbCementPlus.IsChecked = (Bind.BinderType == MBinderClass.MBinderTypeEnum.CementPlus);
            rbBinderCombination.IsChecked = (Bind.BinderType == MBinderClass.MBinderTypeEnum.BinderCombination);
            // Setting IsChecked from code does not raise the Click handlers, so the enabled state
            // has to be refreshed here once.
            EnableControls();
        }

        // Enables the controls
        private void EnableControls()
        {
            // IsChecked is a nullable bool, and comparing with true treats an undetermined (null)
            // state as unchecked.
            cbCemClass.IsEnabled = (rbCement.IsChecked == true);
            cbCemClassPlus.IsEnabled = (rbCementPlus.IsChecked == true);
            tbSCM.IsEnabled = (rbCementPlus.IsChecked == true);
            cbBinderCombination.IsEnabled = (rbBinderCombination.IsChecked == true);
        }

        // Activated when the user clicks Ok. Data is transferred from the controls.
        private void buOK_Click(object sender, RoutedEventArgs e)
        {
            // The three checks are independent: with no radio button checked, Bind keeps its old
            // values but the dialog still closes with true.
            e.Handled = true;
            if (rbCement.IsChecked == true)
            {
                Bind.BinderType = MBinderClass.MBinderTypeEnum.Cement;
                Bind.CemClass = (MCementClass)cbCemClass.SelectedItem;
            }
            if (rbCementPlus.IsChecked == true)
            {
                Bind.BinderType = MBinderClass.MBinderTypeEnum.CementPlus;
                Bind.CemClass = (MCementClass)cbCemClassPlus.SelectedItem;
            }
            if (rbBinderCombination.IsChecked == true)
            {
                Bind.BinderType = MBinderClass.MBinderTypeEnum.BinderCombination;
                Bind.BinderCombinationClass = (MBinderCombinationClass)cbBinderCombination.SelectedItem;
            }
            DialogResult = true;
            Close();
        }
        private void rbCement_Click(object sender, RoutedEventArgs e) { EnableControls(); }
        private void rbCementPlus_Click(object sender, RoutedEventArgs e) { EnableControls(); }
        private void rbBinderCombination_Click(object sender, RoutedEventArgs e) { EnableControls(); }
    }
}

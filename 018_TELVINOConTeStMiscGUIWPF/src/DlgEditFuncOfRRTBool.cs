/*
 * Does the same editing job as the double dialog, but for on/off values: two radio buttons pick
 * the Y value. NameTrue and NameFalse give the texts shown on those buttons and in the list rows.
 * tmpData, a deep copy of Func's data, and lbItems stay index-aligned through every add, change,
 * delete and clear. CheckForceMode ties the time editor to the first point's time type. VarX,
 * NameTrue, NameFalse and Func must be set before the window loads, and Func.Data is written only
 * on OK with a non-empty list.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.MiscGUIWPF {

    public partial class DlgEditFuncOfRRTBool : Window {

        public VarDefRRT VarX { get; set; }

        public string NameTrue { get; set; }

        public string NameFalse { get; set; }

        public ConstFuncOfRRT<bool> Func { get; set; }

        double widthX, widthY;
        private List<FuncPointOfRRT<bool>> tmpData;

        public DlgEditFuncOfRRTBool() {
            this.InitializeComponent();
            rbTrue.Content = Xlator.X("På");
            rbFalse.Content = Xlator.X("Av");
            buAddChange.Content = Xlator.X("Lägg till/Ändra");
            buDel.Content = Xlator.X("Ta bort");
            buClear.Content = Xlator.X("Rensa listan");
            buOK.Content = Xlator.X("Ok");
            buCancel.Content = Xlator.X("Avbryt");
        }

        /// <summary>
        /// The widths need the laid-out list width, 90% split 60/40. The radio captions from the
        /// constructor are replaced by NameTrue and NameFalse, and true is preselected.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e) {
            widthX = lbItems.ActualWidth * 0.9 * 0.6;
            widthY = lbItems.ActualWidth * 0.9 * 0.4;
            tbX.Text = VarX.NameAndUnit;
            rbTrue.Content = NameTrue;
            rbFalse.Content = NameFalse;
            rbTrue.IsChecked = true;
            tmpData = Func.GetDeepCopyData();
            SetupListMode();
        }

        private void SetupListMode() {
            lbItems.Items.Clear();
            foreach (FuncPointOfRRT<bool> fp in tmpData) {
                lbItems.Items.Add(GetLBItem(fp));
            }
            CheckForceMode();
        }

        /// <summary>
        /// An empty list lifts the force; otherwise the editor follows whether the first point is
        /// real or relative.
        /// </summary>
        private void CheckForceMode() {
            if (tmpData.Count > 0) {
                if (tmpData[0].X.IsReal) edrrtX.SetForceReal();
                else edrrtX.SetForceRelative();
            }
            else edrrtX.SetNoForce();
        }

        /// <summary>
        /// Each row shows the formatted time, then NameTrue or NameFalse for the value.
        /// </summary>
        private object GetLBItem(FuncPointOfRRT<bool> fp) {
            StackPanel sp = new StackPanel() { Orientation = Orientation.Horizontal };
            TextBlock tb = new TextBlock() { Width = widthX, TextAlignment = TextAlignment.Left, Text = VarX.FormatWithUnit(fp.X) };
            sp.Children.Add(tb);
            tb = new TextBlock() { Width = widthY, TextAlignment = TextAlignment.Left, Text = (fp.Y) ? NameTrue : NameFalse };
            sp.Children.Add(tb);
            return sp;
        }

        /// <summary>
        /// Inserts in ascending RelTotalHours order; a point at an existing time only overwrites
        /// that point's value. IsChecked is a nullable bool, so anything but true gives false.
        /// </summary>
        private void buAddChange_Click(object sender, RoutedEventArgs e) {
            RRTimeGO newRRT = new RRTimeGO(edrrtX.Time);
            bool newY = (rbTrue.IsChecked == true);
            FuncPointOfRRT<bool> newFP = new FuncPointOfRRT<bool>(newRRT, newY);
            for (int i = 0; i < tmpData.Count; i++) {
                if (newFP.X.RelTotalHours < tmpData[i].X.RelTotalHours) {
                    tmpData.Insert(i, newFP);
                    lbItems.Items.Insert(i, GetLBItem(newFP));
                    return;
                }
                if (newFP.X.RelTotalHours == tmpData[i].X.RelTotalHours) {
                    tmpData[i].Y = newFP.Y;
                    lbItems.Items[i] = GetLBItem(newFP);
                    return;
                }
            }
            tmpData.Add(newFP);
            lbItems.Items.Add(GetLBItem(newFP));
            CheckForceMode();
        }

        /// <summary>
        /// Removes from tmpData while SelectedIndex still holds, since removing the list item drops
        /// the selection.
        /// </summary>
        private void buDel_Click(object sender, RoutedEventArgs e) {
            if (lbItems.SelectedIndex < 0) return;
            tmpData.RemoveAt(lbItems.SelectedIndex);
            lbItems.Items.RemoveAt(lbItems.SelectedIndex);
            CheckForceMode();
        }

        private void buClear_Click(object sender, RoutedEventArgs e) {
            if (MessageBox.Show(Xlator.XI("ad69ee57-1f47-4b11-a7fa-f7735215760c", "Vill du verkjligen rensa hela listan?"), 
                    Xlator.XI("cb33a1f6-c937-436c-89de-b162fe583e35", "Rensa listan"), MessageBoxButton.YesNo, MessageBoxImage.Question) 
                    != MessageBoxResult.Yes) return;
            tmpData.Clear();
            lbItems.Items.Clear();
            CheckForceMode();
        }

        /// <summary>
        /// The selection is -1 after a delete or clear. Otherwise this puts the chosen point's time
        /// and value back into the editors.
        /// </summary>
        private void lbItems_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            if (lbItems.SelectedIndex < 0) return;
            edrrtX.Time = new RRTimeGO(tmpData[lbItems.SelectedIndex].X);
            edrrtX.SetupControls();
            if (tmpData[lbItems.SelectedIndex].Y) rbTrue.IsChecked = true;
            else rbFalse.IsChecked = true;
        }

        /// <summary>
        /// The list must not be empty; tmpData itself becomes Func's data, while Cancel leaves Func
        /// untouched.
        /// </summary>
        private void buOK_Click(object sender, RoutedEventArgs e) {
            if (tmpData.Count <= 0) {
                MessageBox.Show(Xlator.XI("d530b20b-06f6-43c1-9e3d-e50ea19cf38d", "Listan får inte vara tom!"),
                        Xlator.XI("475bd326-776a-4edd-aa60-2b18077aecdc", "Avsluta dialog"), MessageBoxButton.OK, MessageBoxImage.Stop);
                e.Handled = true;
                return;
            }
            Func.Data = tmpData;
            this.DialogResult = true;
            this.Close();
        }

        private void buCancel_Click(object sender, RoutedEventArgs e) {
            this.DialogResult = false;
            this.Close();
        }

        /// <summary>
        /// Toggles every point's time type in place, then rebuilds the rows and the forced mode.
        /// </summary>
        private void buChangeTimeType_Click(object sender, RoutedEventArgs e) {
            foreach (FuncPointOfRRT<bool> fp in tmpData) fp.X.ChangeTimeType();
            SetupListMode();
        }

    }

}

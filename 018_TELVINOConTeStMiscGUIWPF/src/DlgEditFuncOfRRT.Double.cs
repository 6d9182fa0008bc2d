/*
 * Lets the user edit, in a WPF dialog, a list of points that map an RRT time to a double. The
 * dialog works on tmpData, a copy of Func's data taken through GetDeepCopyData. tmpData and the
 * list box lbItems are kept index for index in step: the add, change, delete and clear handlers
 * touch both at the same position, and CheckForceMode locks the time editor edrrtX to the first
 * point's time type. VarX, VarY and Func must be set before the window loads, because
 * Window_Loaded reads all three. Func.Data is written only when OK is pressed with a non-empty
 * list, so Cancel leaves Func as it was.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.MiscGUIWPF;


namespace TELVINO.ConTeSt.MiscGUIWPF {

    public partial class DlgEditFuncOfRRTDouble : Window {

        public VarDefRRT VarX { get; set; }

        public VarDefD VarY { get; set; }

        public ConstFuncOfRRT<double> Func { get; set; }

        /// <summary>
        /// Column widths for the X and Y text blocks of each list row, set once the list box has
        /// been laid out.
        /// </summary>
        double widthX, widthY;
        private List<FuncPointOfRRT<double>> tmpData;

        public DlgEditFuncOfRRTDouble() {
            this.InitializeComponent();
            tbX.Text = Xlator.X("Tidpunkt") + " (" + VariableHandler.EventTimeRRT.Unit + ")"; 
            buAddChange.Content = Xlator.X("Lägg till/Ändra");
            buDel.Content = Xlator.X("Ta bort");
            buClear.Content = Xlator.X("Rensa listan");
            buChangeTimeType.Content = Xlator.X("Ändra tidtyp");
            buImport.Content = Xlator.X("Importera från fil...");
            buOK.Content = Xlator.X("Ok");
            buCancel.Content = Xlator.X("Avbryt");
        }

        /// <summary>
        /// ActualWidth is only known after layout, so the widths are set here: 90% of the list
        /// width, split 60/40. A 500-pixel list gives widthX 270 and widthY 180. The time label set
        /// in the constructor is replaced by VarX.NameAndUnit.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e) {
            widthX = lbItems.ActualWidth * 0.9 * 0.6;
            widthY = lbItems.ActualWidth * 0.9 * 0.4;
            tbX.Text = VarX.NameAndUnit;
            tbY.Text = VarY.NameAndUnit;
            tmpData = Func.GetDeepCopyData();
            SetupListMode();
        }

        /// <summary>
        /// Rebuilds every list row from tmpData; used when tmpData is replaced or its points are
        /// changed in place.
        /// </summary>
        private void SetupListMode() {
            lbItems.Items.Clear();
            foreach (FuncPointOfRRT<double> fp in tmpData) {
                lbItems.Items.Add(GetLBItem(fp));
            }
            CheckForceMode();
        }

        /// <summary>
        /// The first point's time type decides the editor's mode: a real time forces real, anything
        /// else forces relative. An empty list lifts the force so either type can be entered.
        /// </summary>
        private void CheckForceMode() {
            if (tmpData.Count > 0) {
                if (tmpData[0].X.IsReal) edrrtX.SetForceReal();
                else edrrtX.SetForceRelative();
            }
            else edrrtX.SetNoForce();
        }

        private object GetLBItem(FuncPointOfRRT<double> fp) {
            StackPanel sp = new StackPanel() { Orientation = Orientation.Horizontal };
            TextBlock tb = new TextBlock() { Width = widthX, TextAlignment = TextAlignment.Left, Text = VarX.FormatWithUnit(fp.X) };
            sp.Children.Add(tb);
            tb = new TextBlock() { Width = widthY, TextAlignment = TextAlignment.Left, Text = VarY.FormatWithUnit(fp.Y) };
            sp.Children.Add(tb);
            return sp;
        }

        /// <summary>
        /// Keeps tmpData sorted ascending by RelTotalHours. With points at 1 h and 3 h, a new point
        /// at 2 h is inserted at index 1. One at 3 h only replaces the Y of index 1, and one at 5 h
        /// is appended.
        /// </summary>
        private void buAddChange_Click(object sender, RoutedEventArgs e) {
            RRTimeGO newRRT = new RRTimeGO(edrrtX.Time);
            double newY;
            // Invalid Y text raises RecoverableException; its message is shown and the list is
            // left unchanged.
            try {
                newY = VarY.ParseAndValidate(tbxY.Text.Trim());
            }
            catch (RecoverableException re) {
                MessageBox.Show(re.Message, Xlator.X("Ogiltig inmatning: ") + VarY.Name, MessageBoxButton.OK, MessageBoxImage.Stop);
                return;
            }
            FuncPointOfRRT<double> newFP = new FuncPointOfRRT<double>(newRRT, newY);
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
        /// tmpData is removed first because removing the list box item drops its selection, and
        /// SelectedIndex would then no longer point at the row.
        /// </summary>
        private void buDel_Click(object sender, RoutedEventArgs e) {
            if (lbItems.SelectedIndex < 0) return;
            tmpData.RemoveAt(lbItems.SelectedIndex);
            lbItems.Items.RemoveAt(lbItems.SelectedIndex);
            CheckForceMode();
        }

        private void buClear_Click(object sender, RoutedEventArgs e) {
            if (MessageBox.Show(Xlator.X("Vill du verkjligen rensa hela listan?"), 
                    Xlator.X("Rensa listan"), MessageBoxButton.YesNo, MessageBoxImage.Question) 
                    != MessageBoxResult.Yes) return;
            tmpData.Clear();
            lbItems.Items.Clear();
            CheckForceMode();
        }

        /// <summary>
        /// Deleting or clearing rows can fire this with no selection, hence the guard. Loads the
        /// chosen point into the editors so Add/Change can overwrite it.
        /// </summary>
        private void lbItems_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            if (lbItems.SelectedIndex < 0) return;
            edrrtX.Time = new RRTimeGO(tmpData[lbItems.SelectedIndex].X);
            edrrtX.SetupControls();
            tbxY.Text = VarY.Format(tmpData[lbItems.SelectedIndex].Y);
        }

        /// <summary>
        /// The empty-list check keeps the dialog open. Otherwise the working list itself becomes
        /// Func's data.
        /// </summary>
        private void buOK_Click(object sender, RoutedEventArgs e) {
            if (tmpData.Count <= 0) {
                MessageBox.Show(Xlator.X("Listan får inte vara tom!"),
                        Xlator.X("Avsluta dialog"), MessageBoxButton.OK, MessageBoxImage.Stop);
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
        /// Switches every point's time type in place, then redraws the rows, which also resets the
        /// forced mode from the new first point.
        /// </summary>
        private void buChangeTimeType_Click(object sender, RoutedEventArgs e) {
            foreach (FuncPointOfRRT<double> fp in tmpData) fp.X.ChangeTimeType();
            SetupListMode();
        }

        /// <summary>
        /// Any error while reading the file ends the import with a message. The import dialog
        /// checks values against VarY. An accepted import replaces the whole working list with a
        /// copy of the imported data.
        /// </summary>
        private void buImport_Click(object sender, RoutedEventArgs e) {
            var od = new Microsoft.Win32.OpenFileDialog() { CheckFileExists = true, CheckPathExists = true,
                Filter = Xlator.X("Textfiler (*.txt)|*.txt|Alla filer (*.*)|*.*"), 
                FilterIndex = 1 };
            if (od.ShowDialog() != true) return;
            string importText;
            try {
                importText = System.IO.File.ReadAllText(od.FileName);
            }
            catch (Exception) {
                MessageBox.Show(Xlator.X("Kan inte läsa fil"), Xlator.X("Fel"), 
                        MessageBoxButton.OK, MessageBoxImage.Stop);
                return;
            }
            DlgImportDoubleOfRRT dlg = new DlgImportDoubleOfRRT();
            dlg.ImportedDataValidator = VarY;
            dlg.InputText = importText;
            dlg.Owner = Window.GetWindow(this);
            dlg.ShowDialog();
            if (dlg.DialogResult == true) {
                tmpData = dlg.ImportedData.GetDeepCopyData();
                SetupListMode();
            }
        }

    }

}

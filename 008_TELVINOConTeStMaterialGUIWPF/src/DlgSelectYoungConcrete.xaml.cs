/*
 * Shows a modal WPF list of young-concrete materials grouped by group name, lets the user pick one
 * and returns it in SelectedYoungConcrete with DialogResult true. When the window loads, one
 * collapsible group is built for each distinct group name, the current filters are applied to
 * every row, and any preselected material is highlighted. Selection state is shared: the dialog
 * keeps the selected group, the group keeps its selected material and row, and the row keeps its
 * highlight flag. A filter change asks every group to re-run Filter on each of its rows, and a
 * selected row that becomes hidden clears the dialog's selection.
 */
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Misc.Security;
using TELVINO.ConTeSt.MiscNoSer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;


namespace TELVINO.ConTeSt.MaterialGUIWPF
{
    /// <summary>
    /// Interaction logic for DlgSelectYoungConcrete.xaml
    /// </summary>
    public partial class DlgSelectYoungConcrete : Window
    {
          // user def parts
        private const double DefWidthClassCol = 100.0;

        public DlgSelectYoungConcrete()
        {
            InitializeComponent();
            // Created here rather than on load, so ChangeFilter and SelectedYC can safely walk an
            // empty list before Window_Loaded_1 has built any groups.
            GroupsList = new List<DlgSelectYoungConcrete.YCGroup>();
        }

        #region Public props
        /// <summary>
        /// Ställs in checkoption över vct
        /// </summary>
        public IIsYoungConcreteOK VCTCheck { get; set; }

        /// <summary>
        /// Ställs in checkoption över hållfasthetsklass
        /// </summary>
        public IIsYoungConcreteOK StrengthClassCheck { get; set; }

        /// <summary>
        /// Skyddad lista med young betongmaterial
        /// </summary>
        public List<SecCapsule<MAbsYoungConcrete>> ListYC { get; set; }

        /// <summary>
        /// Vald MABsYN
        /// </summary>
        public SecCapsule<MAbsYoungConcrete> SelectedYoungConcrete { get; set; }
        #endregion

        /// <summary>
        /// Callers set ListYC, the two checks and an optional preselection before showing the
        /// window, because this handler reads them once to build the groups.
        /// </summary>
        private void Window_Loaded_1(object sender, RoutedEventArgs e)
        {
            #region i.ö. göra alla grupper

            // kolla om vi skall bak bort klass hållfasthetsfiltret
            try
            {
                // A true registry flag hides the strength-class filter by dropping its check,
                // which later collapses its checkbox and makes Filter skip it; an exception from
                // the read is ignored and leaves the check as it was passed in.
                if (ExecEnvData.Instance.ReadRegBool("ConcreteChoiceFilterStrengthHide"))
                {
                    StrengthClassCheck = null;
                }
            }
            catch (Exception)
            {
            }

            // kolla om vi skall bak bort vct filter
            try
            {
                // Same as above for the water-cement filter: a true flag nulls VCTCheck, and a
                // failing read changes nothing.
                if (ExecEnvData.Instance.ReadRegBool("ConcreteChoiceFilterVctHide"))
                {
                    VCTCheck = null;
                }
            }
            catch (Exception)
            {
            }
            // guititexter
            this.Title = (Xlator.XI("3af7dc44-e24f-4db1-aff7-4c63661fce31", "Välj ung betong"));
            this.tbName.Text = (Xlator.XI("1a14bb44-a8c3-46c0-88df-76aff42f4ddd", "Namn"));
            this.tbStrengthClass.Text = (Xlator.XI("c65989e3-cb1a-4686-b664-93e9ef49cd6b", "Hållf.klass"));
            // The header columns get the same fixed width as the matching row cells created in
            // YCRow.SetupControls, so headers line up with the data.
            this.tbStrengthClass.Width = DefWidthClassCol;

            this.tbBinder.Text = (Xlator.X("Bindemedel"));
            this.tbBinder.Width = DefWidthClassCol;

            this.tbVct.Text = (Xlator.XI("ef972358-14cd-4b80-8e83-cdabfb7aafbe", "Vct_ekv"));
            this.tbVct.Width = DefWidthClassCol;

            this.tbCO2.Text = (Xlator.X("CO2-ekv A1-A3"));
            this.tbCO2.Width = DefWidthClassCol;

            this.tbRecipeType.Text = (Xlator.X("Recepttyp"));
            this.tbRecipeType.Width = DefWidthClassCol;
            // backa upp litet
            this.Width -= (100.0 - 100.0);

            #endregion

            #region filterinställningar
            this.chbFilterStrengthClass.Content = Xlator.XI("ce736fb2-ee50-49a0-bcff-603f90514883", "Filtrera hållfasthetsklass");
            this.chbFilterVCT.Content = Xlator.X("");
            this.chbShowHistorical.Content = Xlator.X("8f87d0c1-037e-44ac-8582-016043f7a4a3", "Visa historiska recept");
            // A historical preselection turns on "show historical", otherwise Filter would hide
            // that row and it could not be shown as selected.
            this.chbShowHistorical.IsChecked = SelectedYoungConcrete == null ? false : SelectedYoungConcrete.Obj.IsHistorical;
            #endregion

            // With no list there is nothing to show, so group building, selection and the filter
            // checkbox setup below are all skipped.
            if (ListYC == null) { return; }

            #region i.ö. göra alla grupper

            spDetails.Children.Clear();
            // GroupBy keeps the order in which each group name first appears in ListYC, and each
            // YCGroup adds its own expander to spDetails, so the expanders appear in that order.
            foreach (var item in ListYC.GroupBy(x => x.Obj.GroupName))
            {
                GroupsList.Add(new DlgSelectYoungConcrete.YCGroup(
                    this, item.Key, new List<SecCapsule<MAbsYoungConcrete>>(item)));
            }

            // Marks every row enabled or disabled through Filter before any row controls exist;
            // rows only store the flag until their group is first expanded.
            this.ChangeFilter(null, null);

            // Routes the preselection through the SelectedYC setter, which finds the group holding
            // it; if no group holds it, nothing is selected.
            this.SelectedYC = this.SelectedYoungConcrete;

            #endregion

            // Each filter checkbox is usable, checked and visible only when its check exists, so
            // an available filter starts active.
            this.chbFilterVCT.IsEnabled = (VCTCheck != null);
            this.chbFilterVCT.IsChecked = (VCTCheck != null);
            this.chbFilterVCT.Visibility = (VCTCheck == null) ?
                System.Windows.Visibility.Collapsed :
                System.Windows.Visibility.Visible;


            this.chbFilterStrengthClass.IsEnabled = (StrengthClassCheck != null);
            this.chbFilterStrengthClass.IsChecked = (StrengthClassCheck != null);
            this.chbFilterStrengthClass.Visibility = (StrengthClassCheck == null) ?
                System.Windows.Visibility.Collapsed :
                System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Kollar om betongen klarar filtreringen
        /// </summary>
        /// <param name="YC">Betong</param>
        /// <returns>True om den klarar filtreringen</returns>
        public bool Filter(SecCapsule<TELVINO.ConTeSt.Materials.MAbsYoungConcrete> YC)
        {
            // A null material never passes the filter.
            if (YC != null)
            {
                // Each check applies only when it exists and its checkbox is ticked, and the
                // material must pass every active check. For example, with both checks set and
                // both boxes ticked, a material that fails only the strength-class check is
                // rejected.
                if (this.VCTCheck != null && chbFilterVCT.IsChecked == true && !VCTCheck.IsOK(YC.Obj))
                { return false; }

                if (this.StrengthClassCheck != null && chbFilterStrengthClass.IsChecked == true && !StrengthClassCheck.IsOK(YC.Obj))
                { return false; }
                // Historical materials are hidden unless "show historical" is ticked, regardless
                // of the other checks.
                if (chbShowHistorical.IsChecked != true && YC.Obj.IsHistorical) { return false; }

                return true;
            }
            return false;
        }

        /// <summary>
        /// Startar filtrering för alla grupper
        /// </summary>
        private void ChangeFilter(object sender, RoutedEventArgs e)
        {
            // Called from Window_Loaded_1 with null arguments as well as with event arguments;
            // each group updates its rows and then its own enabled look.
            GroupsList.ForEach(x => x.ChangeFilter());
        }

        #region Hanterar grupper och selektionen

        /// <summary>
        /// XYC, som hålls synkat med selektionen
        /// </summary>
        private SecCapsule<MAbsYoungConcrete> SelectedYC
        {
            // The dialog's selection lives in the selected group; a group whose Selection was
            // cleared makes this read null even when selectedGroup is still set.
            get { return selectedGroup == null ? null : selectedGroup.Selection; }
            set
            {
                // Assigning the current value again does nothing, which avoids clearing and
                // re-highlighting the same row.
                if (SelectedYC == value) { return; }

                // The old group's highlight is cleared first, so at most one group and one row are
                // highlighted at a time.
                UnSelectYC();
                if (value == null) { return; }
                // hitta gruppen
                this.selectedGroup = this.GroupsList.Find(g => g.HasYC(value));
                // A material that is in no group leaves nothing selected.
                if (this.selectedGroup == null) { return; }

                // okej ok
                this.selectedGroup.Selection = value;
            }
        }

        /// <summary>
        /// Avselektera ev vald XYC
        /// </summary>
        private void UnSelectYC()
        {
            if (this.selectedGroup == null) { return; }
            this.selectedGroup.Selection = null;
        }

        /// <summary>
        /// Ställer in selektionen till radens betong
        /// </summary>
        /// <param name="row">Rad</param>
        /// <param name="group">Radens grupp</param>
        private void SetSelectedYC(YCRow row, YCGroup group)
        {
            // The row already knows its group, so unlike the SelectedYC setter no search through
            // GroupsList is needed.
            if (SelectedYC == row.YC) { return; }
            UnSelectYC();
            this.selectedGroup = group;
            selectedGroup.Selection = row.YC;
        }

        private void DoubleClickRow(YCRow row)
        {
            if (row == null) { return; }
            // Confirms the row directly, without going through the OK button's empty-selection
            // check.
            this.SelectedYoungConcrete = row.YC;
            this.DialogResult = true;
            this.Close();
        }

        private void buOK_Click(object sender, RoutedEventArgs e)
        {
            // OK without a selection shows a message and keeps the dialog open; the event is
            // marked handled.
            if (this.SelectedYC == null)
            {
                MessageBox.Show(Xlator.XI("623c13f4-d429-47c2-b7a7-1e1eeffb9cd2", "Ingen betong vald"),
                    Xlator.XI("02cb193d-c1ac-4785-83e0-b542093bf591", "Avsluta dialog"),
                    MessageBoxButton.OK, MessageBoxImage.Hand);
                e.Handled = true;
                return;
            }
            // SelectedYoungConcrete is only overwritten on confirmation, so closing the dialog any
            // other way keeps the value the caller passed in.
            SelectedYoungConcrete = SelectedYC;
            this.DialogResult = true;
            this.Close();
        }
        #endregion

        #region Klass för rad
        /// <summary>
        /// One material as a display row whose controls are built lazily by SetupControls; until
        /// then IsSelected and IsEnabled only store their values.
        /// </summary>
        private class YCRow
        {
            StackPanel spHorz;
            /// <summary>
            /// The six data cells, in display order; SetupBkgColor colours all of them together.
            /// </summary>
            TextBlock tbxName, tbxBinder, tbxStrengthClass, tbxVct, tbxCO2, tbxRecipeType;

            public YCRow(YCGroup parentgroup, SecCapsule<MAbsYoungConcrete> yc)
            {
                this.ParentGroup = parentgroup;
                this.YC = yc;
            }

            /// <summary>
            /// Builds a horizontal row of six cells separated by 1-pixel vertical rectangles,
            /// wrapped in a vertical panel with a 1-pixel horizontal rectangle above and below;
            /// spVert is what the group adds to its panel.
            /// </summary>
            public void SetupControls()
            {
                // horizontella stackpanelen
                this.spHorz = new StackPanel();
                this.spHorz.Orientation = Orientation.Horizontal;
                tbxName = this.GetTB();
                tbxName.Text = YC.Obj.ProductNameWithSign;
                // Only the name column is wider than the shared column width.
                this.tbxName.Width = 350.0; // tvingad width pga långt namn .....
                tbxBinder = this.GetTB(true);
                tbxBinder.Text = YC.Obj.Binder.ToString();
                tbxBinder.Width = DefWidthClassCol;
                tbxStrengthClass = this.GetTB(true);
                tbxStrengthClass.Text = YC.Obj.StrengthClass.ToString();
                tbxStrengthClass.Width = DefWidthClassCol;
                tbxVct = this.GetTB(true);
                tbxVct.Text = VariableHandler.Vct.Format(YC.Obj.Vct);
                tbxVct.Width = DefWidthClassCol;
                tbxCO2 = this.GetTB(true);
                // Materials without a CO2 value show "---" instead of a formatted number.
                tbxCO2.Text = YC.Obj.HasCO2Equ ?
                    VariableHandler.CO2Equ.FormatWithUnit(YC.Obj.CO2Equ) :
                    "---";
                tbxCO2.Width = DefWidthClassCol;
                tbxRecipeType = this.GetTB(true);
                tbxRecipeType.Text = YC.Obj.RecipeTypeString;
                tbxRecipeType.Width = DefWidthClassCol;

                // tooltip
                StringBuilder sb = new StringBuilder();
                // The tooltip joins consistency class, maximum aggregate size and the material's
                // own tooltip text, separated by CRLF line breaks.
                sb.Append(Xlator.X("Konsistensklass: ") + YC.Obj.ConClass.ToString());
                sb.Append(Xlator.X("\r\nD-max: ") + VariableHandler.Dmax.FormatWithUnit(YC.Obj.Dmax));
                sb.Append("\r\n" + YC.Obj.ToolTipInfo);
                spHorz.ToolTip = sb.ToString();

                // lägga in stack
                this.spHorz.Children.Add(GetRVert());
                this.spHorz.Children.Add(tbxName);
                this.spHorz.Children.Add(GetRVert());
                this.spHorz.Children.Add(tbxBinder);
                this.spHorz.Children.Add(GetRVert());
                this.spHorz.Children.Add(tbxStrengthClass);
                this.spHorz.Children.Add(GetRVert());
                this.spHorz.Children.Add(tbxVct);
                this.spHorz.Children.Add(GetRVert());
                this.spHorz.Children.Add(tbxCO2);
                this.spHorz.Children.Add(GetRVert());
                this.spHorz.Children.Add(tbxRecipeType);
                this.spHorz.Children.Add(GetRVert());
                // vertilal stack
                this.spVert = new StackPanel();
                this.spVert.Orientation = Orientation.Vertical;
                this.spVert.Children.Add(GetRHorz());
                this.spVert.Children.Add(spHorz);
                this.spVert.Children.Add(GetRHorz());
                // Must follow the cell creation above, because SetupBkgColor writes to every cell;
                // it applies a selection that was made before the controls existed.
                SetupBkgColor();

                // Applies an IsEnabled value that was set by filtering before the row was built.
                spVert.Visibility = IsEnabled ? Visibility.Visible : Visibility.Collapsed;
            }

            Rectangle GetRVert()
            {
                Rectangle r = new Rectangle();
                r.Stroke = System.Windows.Media.Brushes.Black;
                r.StrokeThickness = 1.0;
                r.Width = 1.0;
                return r;
            }

            Rectangle GetRHorz()
            {
                Rectangle r = new Rectangle();
                r.Stroke = System.Windows.Media.Brushes.Black;
                r.StrokeThickness = 1.0;
                r.Height = 1.0;
                return r;
            }

            TextBlock GetTB(bool center = false)
            {
                TextBlock tb = new TextBlock();
                tb.Margin = new Thickness(0.0);
                // Every cell gets the click handler, so a click anywhere on the text selects the
                // row.
                tb.MouseDown += tbx_MouseDown;
                tb.TextAlignment = (center ? System.Windows.TextAlignment.Center : System.Windows.TextAlignment.Left);
                tb.Padding = new Thickness(2.0);
                return tb;
            }

            void tbx_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
            {
                // A double-click first raises MouseDown with ClickCount 1 and then with 2, so the
                // row is selected and then confirmed, closing the dialog.
                if (e.ClickCount == 1) { ParentGroup.ParentDlg.SetSelectedYC(this, this.ParentGroup); }

                if (e.ClickCount == 2) { ParentGroup.ParentDlg.DoubleClickRow(this); }
            }
            /// <summary>
            /// Properties
            /// </summary>
            public StackPanel spVert { get; private set; }

            public SecCapsule<MAbsYoungConcrete> YC { get; private set; }

            public YCGroup ParentGroup { get; private set; }

            bool isSelected = false;

            /// <summary>
            /// Shared by all rows, and the same colour as the group's selected brush, so a selected
            /// row and its group header match.
            /// </summary>
            static Brush BrushSelected = new SolidColorBrush(Color.FromArgb(255, 51, 153, 255));

            static Brush BrushNormal = Brushes.White;

            public bool IsSelected
            {
                get { return isSelected; }
                set
                {
                    isSelected = value;
                    // Before SetupControls runs there are no cells to colour; the flag is applied
                    // later by SetupControls.
                    if (this.spVert != null) { SetupBkgColor(); }
                }
            }

            private void SetupBkgColor()
            {
                if (this.IsSelected)
                {
                    this.tbxName.Background = YCRow.BrushSelected;
                    this.tbxBinder.Background = YCRow.BrushSelected;
                    this.tbxStrengthClass.Background = YCRow.BrushSelected;
                    this.tbxVct.Background = YCRow.BrushSelected;
                    this.tbxCO2.Background = YCRow.BrushSelected;
                    this.tbxRecipeType.Background = YCRow.BrushSelected;
                }
                else
                {
                    this.tbxName.Background = YCRow.BrushNormal;
                    this.tbxBinder.Background = YCRow.BrushNormal;
                    this.tbxStrengthClass.Background = YCRow.BrushNormal;
                    this.tbxVct.Background = YCRow.BrushNormal;
                    this.tbxCO2.Background = YCRow.BrushNormal;
                    this.tbxRecipeType.Background = YCRow.BrushNormal;
                }
            }

            bool isEnabled = true;

            public bool IsEnabled
            {
                get { return isEnabled; }
                set
                {
                    isEnabled = value;
                    if (this.spVert != null)
                    {
                        spVert.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
                    }
                    // Hiding the selected row clears the dialog's selection, so OK cannot confirm
                    // a material the filter has hidden.
                    if (IsSelected && !value) { ParentGroup.ParentDlg.SelectedYC = null; }
                }
            }
        }
        #endregion

        #region Klass för grupp

        /// <summary>
        /// Hålls synkad med selection
        /// </summary>
        private YCGroup selectedGroup;

        /// <summary>
        /// One expander per group name, holding the group's materials, its lazily built rows and
        /// its current selection.
        /// </summary>
        private class YCGroup
        {
            Expander expMain;
            TextBlock tbHeader;
            StackPanel spMain;
            List<YCRow> listRows;
            /// <summary>
            /// listRows holds one row per entry of listYC, in the same order.
            /// </summary>
            List<SecCapsule<MAbsYoungConcrete>> listYC;

            public YCGroup(DlgSelectYoungConcrete parentdlg, string name, List<SecCapsule<MAbsYoungConcrete>> listyc)
            {
                ParentDlg = parentdlg;
                Name = name;
                listYC = listyc;
                listRows = new List<YCRow>();
                listYC.ForEach(yc => listRows.Add(new DlgSelectYoungConcrete.YCRow(this, yc)));

                this.expMain = new Expander();
                this.expMain.IsExpanded = false;
                this.expMain.Expanded += expMain_Expanded;
                expMain.Tag = this;
                this.tbHeader = new TextBlock();
                this.tbHeader.Text = name;
                this.tbHeader.FontWeight = System.Windows.FontWeights.Bold;
                this.expMain.Header = this.tbHeader;
                this.spMain = new StackPanel();
                this.spMain.Orientation = Orientation.Vertical;
                this.expMain.Content = this.spMain;
                this.SetupBkgColor();
                // The group adds itself to the dialog's panel at construction, so building a group
                // is enough to show it.
                this.ParentDlg.spDetails.Children.Add(expMain);
            }

            void expMain_Expanded(object sender, RoutedEventArgs e)
            {
                // Groups built from GroupBy always hold at least one material, so the first row
                // exists; a null spVert there means rows have not been built yet, and rows are
                // built and added only on the first expand.
                if (this.listRows[0].spVert == null)
                {
                    this.listRows.ForEach(row => row.SetupControls());
                    this.listRows.ForEach(r => this.spMain.Children.Add(r.spVert));
                }
            }

            static Brush BrushSelected = new SolidColorBrush(Color.FromArgb(255, 51, 153, 255));
            static Brush BrushNormal = Brushes.White;
            static Brush BrushDisabled = new SolidColorBrush(Color.FromArgb(255, 236, 236, 236));
            /// <summary>
            /// StatusVariabler
            /// </summary>
            bool hasSelection = false;
            /// <summary>
            /// Setting this also recolours the group header.
            /// </summary>
            public bool HasSelection
            {
                get { return hasSelection; }
                private set
                {
                    hasSelection = value;
                    SetupBkgColor();
                }
            }

            YCRow selectedRow = null;

            SecCapsule<MAbsYoungConcrete> selectedYC = null;

            public SecCapsule<MAbsYoungConcrete> Selection
            {
                get { return selectedYC; }
                set
                {
                    if (value != null)
                    {
                        this.selectedYC = value;
                        this.HasSelection = true;
                        // Finds the row holding the same material, so the row highlight follows
                        // the group's selection.
                        this.selectedRow = listRows.Find(r => r.YC == value);
                        this.selectedRow.IsSelected = true;
                    }
                    else
                    {
                        // Clearing a group that has no selection is a no-op, which keeps
                        // UnSelectYC harmless and avoids touching a null selectedRow.
                        if (this.selectedYC == null) { return; }
                        this.selectedYC = null;
                        this.HasSelection = false;
                        this.selectedRow.IsSelected = false;
                        this.selectedRow = null;
                    }
                }
            }

            bool isEnabled = true;
            public bool IsEnabled
            {
                get { return isEnabled; }
                private set
                {
                    isEnabled = value;
                    this.SetupBkgColor();
                }
            }

            /// <summary>
            /// A selected group is blue and bold whether or not it is enabled; otherwise an enabled
            /// group is white and bold and a group with every row filtered out is grey with normal
            /// weight.
            /// </summary>
            private void SetupBkgColor()
            {
                if (this.HasSelection)
                {
                    this.expMain.Background = YCGroup.BrushSelected;
                    this.tbHeader.FontWeight = System.Windows.FontWeights.Bold;
                }
                else
                {
                    this.expMain.Background = this.IsEnabled ? YCGroup.BrushNormal : YCGroup.BrushDisabled;
                    this.tbHeader.FontWeight = this.IsEnabled ? System.Windows.FontWeights.Bold : System.Windows.FontWeights.Normal;
                }
            }



            /// <summary>
            /// Om XYC test hör till denna grupp
            /// </summary>
            /// <param name="yc">Betong</param>
            /// <returns>True om betongen finns i gruppen</returns>
            public bool HasYC(SecCapsule<MAbsYoungConcrete> yc)
            {
                // Compares with ==, so it finds the material by the capsule it was given in
                // ListYC.
                return listYC.Any(y => y == yc);
            }

            /// <summary>
            /// Startar filtrering för alla rader i grupp
            /// </summary>
            public void ChangeFilter()
            {
                // Row IsEnabled setters may clear the dialog's selection here, before the group's
                // own enabled look is updated.
                this.listRows.ForEach(row => row.IsEnabled = ParentDlg.Filter(row.YC));
                // A group counts as enabled when at least one of its rows passes the filter; a
                // group with no passing rows is shown greyed out.
                this.IsEnabled = this.listRows.Any(r => r.IsEnabled);
            }

            /// <summary>
            /// Properties
            /// </summary>
            public string Name { get; private set; }

            public DlgSelectYoungConcrete ParentDlg { get; private set; }

        }

        #endregion

        #region private maskindata

        /// <summary>
        /// Lista med grupper
        /// </summary>
        private List<YCGroup> GroupsList;


        #endregion

    }
}

/*
 * Modal dialog that edits an RPTargetPageDescr which the caller assigns to PageDescr. On load it
 * fills the page-size list and the size and margin boxes from the descriptor. Two radio buttons
 * switch between a predefined page and a custom width and height. OK validates every field, and
 * only then writes the values back and sets DialogResult to true; a failed field leaves the dialog
 * open and the descriptor unchanged.
 */
using System.Windows;
using System.Windows.Controls;

using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.MiscGUIWPF.Printing
{
    /// <summary>
    /// Interaction logic for DlgEditTargetPage.xaml
    /// </summary>
    public partial class DlgEditTargetPage : Window
    {
        /// <summary>
        /// Must be set before the window loads; while it is null, SetupControls fills nothing and
        /// both radio handlers do nothing.
        /// </summary>
        public RPTargetPageDescr PageDescr;
        /// <summary>
        /// Mirrors which radio button is checked; it decides which controls EnableControls turns on
        /// and which size values OK stores.
        /// </summary>
        private bool useCustom;

        public DlgEditTargetPage()
        {
            InitializeComponent();

            // Each caption comes from Xlator.XI, which is given a key and a Swedish fallback text.
            Title = Xlator.XI(
                    "b6c0a0f8-0f99-410c-9def-92a8d2c0f0d3",
                    "Sidinställningar för förhandsvisning");
            gbhdPage.Text = Xlator.XI(
                    "5ad88899-5dbc-4487-a0d7-8cd4d2d2a1ff",
                    "Sidstorlek");
            rbPageSizePredefined.Content = Xlator.XI(
                    "8dfd3eb3-5150-47ac-b704-aa6a338fb57a",
                    "Fördefinierad");
            rbPageSizeCustom.Content = Xlator.XI(
                    "9b2be76f-0ba8-42e5-beb6-ac8c259c0018",
                    "Egen");
            txCustomWidth.Text = Xlator.XI(
                    "2c743187-07bd-4682-9fc6-67595c8c464d",
                    "Bredd (cm)");
            txCustomHeight.Text = Xlator.XI(
                    "33b2e4f4-0d0a-4729-9bef-539d70043b97",
                    "Höjd (cm)");
            gbhdMargin.Text = Xlator.XI(
                    "f34ef9dd-7137-4d60-9785-466f5e08bcfe",
                    "Marginaler");
            txMargLeft.Text = Xlator.XI(
                    "e2924514-b5b4-4a6a-ba40-ac6b16a56a36",
                    "Vänstra (cm)");
            txMargRight.Text = Xlator.XI(
                    "3122257a-60b5-4d28-9e66-0510805b5b27",
                    "Högra (cm)");
            txMargTop.Text = Xlator.XI(
                    "89679d42-816c-4a58-ae0a-fd358836df05",
                    "Övre (cm)");
            txMargBottom.Text = Xlator.XI(
                    "0bde3ab4-f917-437b-9b31-85b496aa90ad",
                    "Undre (cm)");
            buOK.Content = Xlator.XI(
                    "dc1b70b2-0545-4587-bc58-d6d7ec66a80a",
                    "Ok");
            buCancel.Content = Xlator.XI(
                    "69553bb2-ad27-46ba-8364-c3d1ee6810f3",
                    "Avbryt");
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            SetupControls();
        }

        private void SetupControls()
        {
            if (PageDescr == null)
                return;

            // The combo lists RPPage.ListTypes and selects the descriptor's page among them.
            cbPageSize.ItemsSource = RPPage.ListTypes;

            cbPageSize.SelectedItem = PageDescr.Page;
            // Sizes and margins are shown in cm through the same VariableHandler formatters whose
            // validation buOK_Click uses to parse them back.
            tbxCustomHeight.Text = VariableHandler.PageSize.Format(PageDescr.CustomHeightCM);
            tbxCustomWidth.Text = VariableHandler.PageSize.Format(PageDescr.CustomWidthCM);
            tbxMargLeft.Text = VariableHandler.PageMargin.Format(PageDescr.MargLeftCM);
            tbxMargRight.Text = VariableHandler.PageMargin.Format(PageDescr.MargRightCM);
            tbxMargTop.Text = VariableHandler.PageMargin.Format(PageDescr.MargTopCM);
            tbxMargBottom.Text = VariableHandler.PageMargin.Format(PageDescr.MargBottomCM);

            // useCustom is set before the radio buttons are checked, so any Checked handler that
            // fires sees no change and returns early; EnableControls is then called once
            // explicitly.
            useCustom = PageDescr.UseCustom;

            rbPageSizePredefined.IsChecked = !useCustom;
            rbPageSizeCustom.IsChecked = useCustom;

            EnableControls();
        }

        private void EnableControls()
        {
            // Custom width and height are editable only in custom mode, and the predefined list
            // only in predefined mode.
            tbxCustomHeight.IsEnabled = tbxCustomWidth.IsEnabled = useCustom;
            cbPageSize.IsEnabled = !useCustom;
        }

        private void rbPageSizePredefined_Checked(object sender, RoutedEventArgs e)
        {
            if (PageDescr == null)
                return;

            // Ignores a Checked event that matches the mode already in effect.
            if (!useCustom)
                return;

            useCustom = false;
            EnableControls();
        }

        private void rbPageSizeCustom_Checked(object sender, RoutedEventArgs e)
        {
            if (PageDescr == null)
                return;

            if (useCustom)
                return;

            useCustom = true;
            EnableControls();
        }

        private void buOK_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // Margins are parsed in the order left, right, top, bottom. The first failure returns
            // with no field of PageDescr written, because every assignment comes after all
            // validation.
            double margleft = 0.0;
            if(!ProcessAndValidate.ProcessAndVaildate(ref margleft,
                    VariableHandler.PageMargin,
                    tbxMargLeft))
                return;

            double margright = 0.0;
            if(!ProcessAndValidate.ProcessAndVaildate(ref margright,
                    VariableHandler.PageMargin,
                    tbxMargRight))
                return;

            double margtop = 0.0;
            if(!ProcessAndValidate.ProcessAndVaildate(ref margtop,
                    VariableHandler.PageMargin,
                    tbxMargTop))
                return;

            double margbottom = 0.0;
            if(!ProcessAndValidate.ProcessAndVaildate(ref margbottom,
                    VariableHandler.PageMargin,
                    tbxMargBottom))
                return;

            // Custom sizes are validated only in custom mode, where Page keeps its old value. In
            // predefined mode, the stored custom sizes are kept as they were.
            if (useCustom)
            {
                double customheight = 0.0;
                if (!ProcessAndValidate.ProcessAndVaildate(ref customheight,
                        VariableHandler.PageSize,
                        tbxCustomHeight))
                    return;

                double customwidth = 0.0;
                if (!ProcessAndValidate.ProcessAndVaildate(ref customwidth,
                        VariableHandler.PageSize,
                        tbxCustomWidth))
                    return;

                PageDescr.CustomHeightCM = customheight;
                PageDescr.CustomWidthCM = customwidth;
            }
            else
                PageDescr.Page = (RPPage)cbPageSize.SelectedItem;

            PageDescr.UseCustom = useCustom;

            PageDescr.MargLeftCM = margleft;
            PageDescr.MargRightCM = margright;
            PageDescr.MargTopCM = margtop;
            PageDescr.MargBottomCM = margbottom;

            // A true DialogResult tells the ShowDialog caller that the descriptor was updated.
            DialogResult = true;
            Close();
        }
    }
}

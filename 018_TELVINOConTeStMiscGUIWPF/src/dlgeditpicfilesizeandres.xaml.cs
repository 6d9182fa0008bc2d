/*
 * Lets the user edit a PicFileSizeAndRes object's export width and height, in centimetres or
 * pixels, and its DPI. The object is changed in place as each control is edited. SetupControls
 * fills the DPI list and the unit radio buttons from the object. Each later change goes through
 * EnableControls, which enables only the boxes of the chosen unit and redisplays all four sizes
 * from the object. The prev* fields keep the last text shown in each box for the shared validation
 * helper.
 */
using System;
using System.Windows;

using TELVINO;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Misc;

namespace TELVINO.ConTeSt.MiscGUIWPF
{
    /// <summary>
    /// Interaction logic for DlgEditPicFileSizeAndRes.xaml
    /// </summary>
    public partial class DlgEditPicFileSizeAndRes : Window
    {
        /// <summary>
        /// Must be assigned before the window loads; without it SetupControls leaves every control
        /// empty.
        /// </summary>
        public PicFileSizeAndRes SizeAndRes;
        /// <summary>
        /// Last text written to each size box; passed by ref to ProcessAndValidateInput as its
        /// baseline and refreshed by every EnableControls call.
        /// </summary>
        private string prevWidthCm;
        private string prevWidthPix;
        private string prevHeightCm;
        private string prevHeightPix;

        public DlgEditPicFileSizeAndRes()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            SetupControls();
            Title = Xlator.XI("cd58f348-7d18-433e-bbac-e4ccab72dcfc", "Export av bild - storlek och upplösning");

            rbCm.Content = Xlator.XI("aaf461d0-61d8-4eb0-8780-1cbf7116124c", "(cm)");
            rbPix.Content = Xlator.XI("1ba6a66a-e32d-4070-9711-1308df56c293", "(pixlar)");

            txWidth.Text = Xlator.XI("f35bc7b7-2a1e-4100-9944-05b3639a7427", "Bredd");
            txHeight.Text = Xlator.XI("c5702501-219e-43e3-8d3c-1c67d648db77", "Höjd");
            txDPI.Text = Xlator.XI("03d8db85-1e00-41fb-94d9-37f68388210d", "Upplösning (DPI)");
            
            buOK.Content = Xlator.XI("50318ec1-45e8-4a36-98ff-38af139adbbf", "Ok");
            buCancel.Content = Xlator.XI("20ab6647-db0a-483a-8e11-94faf2e7b480", "Avbryt");
        }

        private void SetupControls()
        {
            // With no object to edit, the DPI list and radio buttons are left unset.
            if (ReferenceEquals(SizeAndRes, null)) return;

            cbxDPI.Items.Add(96);
            cbxDPI.Items.Add(150);
            cbxDPI.Items.Add(300);
            cbxDPI.Items.Add(600);
            cbxDPI.Items.Add(1200);
            // The items are boxed ints, so the cast lets the ComboBox match by value; a DPI of
            // 300.0 selects the third entry.
            cbxDPI.SelectedItem = (int)SizeAndRes.DPI;
            // A DPI not in the list, such as 200, leaves nothing selected, so the first entry (96)
            // is chosen and written back to the object.
            if (cbxDPI.SelectedIndex < 0)
            {
                cbxDPI.SelectedIndex = 0;
                SizeAndRes.DPI = (int)cbxDPI.SelectedItem;
            }

            // Setting these raises the Checked handlers, whose guards return at once because
            // UsePix already matches.
            rbCm.IsChecked = !SizeAndRes.UsePix;
            rbPix.IsChecked = SizeAndRes.UsePix;
            EnableControls();
        }

        /// <summary>
        /// Re-reads all four sizes rather than only the edited one, so whatever the object reports
        /// after a unit, size or DPI change appears in every box.
        /// </summary>
        private void EnableControls()
        {
            tbxHeightCm.IsEnabled = tbxWidthCm.IsEnabled = !SizeAndRes.UsePix;
            tbxHeightPix.IsEnabled = tbxWidthPix.IsEnabled = SizeAndRes.UsePix;
            tbxWidthCm.Text = prevWidthCm = VariableHandler.PicSizeCm.Format(SizeAndRes.WidthCm);
            tbxHeightCm.Text = prevHeightCm = VariableHandler.PicSizeCm.Format(SizeAndRes.HeightCm);

            tbxWidthPix.Text = prevWidthPix = VariableHandler.PicSizePix.Format(SizeAndRes.WidthPix);
            tbxHeightPix.Text = prevHeightPix = VariableHandler.PicSizePix.Format(SizeAndRes.HeightPix);
        }

        private void rbPix_Checked(object sender, RoutedEventArgs e)
        {
            // Skips the refresh when pixels are already the active unit.
            if (SizeAndRes.UsePix) return;
            SizeAndRes.UsePix = true;
            EnableControls();
        }

        private void rbCm_Checked(object sender, RoutedEventArgs e)
        {
            if (!SizeAndRes.UsePix) return;
            SizeAndRes.UsePix = false;
            EnableControls();
        }

        private void tbxWidthCm_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            // Only the boxes of the active unit are validated; the others are disabled and just
            // display values.
            if (SizeAndRes.UsePix) return;
            // The getter and setter lambdas bind the helper to WidthCm. After a value is stored,
            // every box is refreshed. A false result marks the event handled.
            if (!ProcessAndValidate.ProcessAndValidateInput(ref prevWidthCm, tbxWidthCm,
                () => SizeAndRes.WidthCm,
                x =>
                {
                    SizeAndRes.WidthCm = x;
                    EnableControls();
                },
                VariableHandler.PicSizeCm))
                e.Handled = true;
        }

        private void tbxWidthPix_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!SizeAndRes.UsePix) return;
            if (!ProcessAndValidate.ProcessAndValidateInput(ref prevWidthPix, tbxWidthPix,
                () => SizeAndRes.WidthPix,
                x =>
                {
                    SizeAndRes.WidthPix = x;
                    EnableControls();
                },
                VariableHandler.PicSizePix))
                e.Handled = true;
        }

        private void tbxHeightCm_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (SizeAndRes.UsePix) return;
            if (!ProcessAndValidate.ProcessAndValidateInput(ref prevHeightCm, tbxHeightCm,
                () => SizeAndRes.HeightCm,
                x =>
                {
                    SizeAndRes.HeightCm = x;
                    EnableControls();
                },
                VariableHandler.PicSizeCm))
                e.Handled = true;
        }

        private void tbxHeightPix_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!SizeAndRes.UsePix) return;
            if (!ProcessAndValidate.ProcessAndValidateInput(ref prevHeightPix, tbxHeightPix,
                () => SizeAndRes.HeightPix,
                x =>
                {
                    SizeAndRes.HeightPix = x;
                    EnableControls();
                },
                VariableHandler.PicSizePix))
                e.Handled = true;
        }

        private void cbxDPI_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Ignores an empty selection and a selection equal to the current DPI, which is what
            // SetupControls produces when it selects the existing value.
            if ((cbxDPI.SelectedIndex < 0) || cbxDPI.SelectedItem.Equals((int)SizeAndRes.DPI)) return;
            SizeAndRes.DPI = (int)cbxDPI.SelectedItem;
            EnableControls();
        }

        private void buOK_Click(object sender, RoutedEventArgs e)
        {
            // Edits were already written to SizeAndRes as they were made; OK only reports a true
            // DialogResult.
            e.Handled = true;
            DialogResult = true;
            Close();
        }
    }
}

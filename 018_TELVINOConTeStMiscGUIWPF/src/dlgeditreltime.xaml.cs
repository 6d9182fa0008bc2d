/*
 * Lets the user edit a RelTime as separate years, months, days and hours fields. Edits go to a
 * copy, TempTime, made in SetupControls, and reach Time only when OK passes the optional
 * ValueValidator. Each field's validate handler rebuilds the copy through SetRelative, passing the
 * other three components unchanged. Hours use a 15-minute rounding format and the other fields a
 * non-rounding one.
 */
using System.Windows;

using TELVINO.ConTeSt.Misc;
using TELVINO;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.MiscGUIWPF
{
    /// <summary>
    /// Interaction logic for DlgEditRelTime.xaml
    /// </summary>
    public partial class DlgEditRelTime : Window
    {
        /// <summary>
        /// Returns an error message for a candidate value, or null when it is acceptable.
        /// </summary>
        public delegate string validator(TELVINO.ConTeSt.Misc.RelTime v);
        public validator ValueValidator { get; set; }
        /// <summary>
        /// Must be set before the window loads; it is only written to when OK succeeds.
        /// </summary>
        public RelTime Time { get; set; }

        /// <summary>
        /// Working copy that the text boxes edit, so the caller's Time stays untouched until OK.
        /// </summary>
        private RelTime TempTime;

        /// <summary>
        /// Last text shown in each box, used by ProcessAndValidateInput as the baseline for that
        /// field.
        /// </summary>
        private string prevYears;
        private string prevMonths;
        private string prevDays;
        private string prevHours;

        public DlgEditRelTime()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            SetupControls();
            Title = Xlator.X("Redigera relativ tid");

            txYears.Text = Xlator.X("År (12 månader)");
            txMonths.Text = Xlator.X("Månader (30 dygn)");
            txDays.Text = Xlator.X("Dygn");
            txHours.Text = Xlator.X("Timmar");

            buOK.Content = Xlator.X("Ok");
            buCancel.Content = Xlator.X("Avbryt");
        }

        private void SetupControls()
        {
            if (ReferenceEquals(Time, null)) return;

            TempTime = new RelTime(Time);
            tbxYears.Text = prevYears = VariableHandler.TimeRelNoRoundPos.Format(TempTime.Years);
            tbxMonths.Text = prevMonths = VariableHandler.TimeRelNoRoundPos.Format(TempTime.Months);
            tbxDays.Text = prevDays = VariableHandler.TimeRelNoRoundPos.Format(TempTime.Days);
            tbxHours.Text = prevHours = VariableHandler.TimeRelRound15minPos.Format(TempTime.Hours);
        }

        private void buOK_Click(object sender, RoutedEventArgs e)
        {
            // A non-null message shows an error box and keeps the dialog open with Time unchanged.
            if (ValueValidator != null)
            {
                string s = ValueValidator(TempTime);
                if (s != null)
                {
                    MessageBox.Show(s, Xlator.X("Avsluta dialog"), MessageBoxButton.OK, MessageBoxImage.Hand);
                    e.Handled = true;
                    return;
                }
            }
            // Copies the edited values into the caller's object rather than replacing the
            // reference.
            Time.SetTo(TempTime);
            e.Handled = true;
            DialogResult = true;
            Close();
        }

        private void tbxYears_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidate.ProcessAndValidateInput(ref prevYears, tbxYears,
                 () => TempTime.Years,
                 x => TempTime.SetRelative((double)x, TempTime.Months, TempTime.Days, TempTime.Hours),
                 VariableHandler.TimeRelNoRoundPos))
                 e.Handled = true;
        }

        private void tbxMonths_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidate.ProcessAndValidateInput(ref prevMonths, tbxMonths,
                 () => TempTime.Months,
                 x => TempTime.SetRelative(TempTime.Years, (double)x, TempTime.Days, TempTime.Hours),
                 VariableHandler.TimeRelNoRoundPos))
                e.Handled = true;
        }

        private void tbxDays_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidate.ProcessAndValidateInput(ref prevDays, tbxDays,
                 () => TempTime.Days,
                 x => TempTime.SetRelative(TempTime.Years, TempTime.Months, (double)x, TempTime.Hours),
                 VariableHandler.TimeRelNoRoundPos))
                e.Handled = true;
        }

        private void tbxHours_TELVINOValidate(object sender, RoutedEventArgs e)
        {
            if (!ProcessAndValidate.ProcessAndValidateInput(ref prevHours, tbxHours,
                 () => TempTime.Hours,
                 x => TempTime.SetRelative(TempTime.Years, TempTime.Months, TempTime.Days, (double)x),
                 VariableHandler.TimeRelRound15minPos))
                e.Handled = true;
        }
    }
}

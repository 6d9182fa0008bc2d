/*
 * Edits an RRTimeGO that holds either a real clock time or a relative span of years, months, days
 * and hours, with radio buttons to switch between the two. SetupControls builds TempTime with new
 * RRTimeGO(Time), fills both groups of controls, checks the matching radio button and enables only
 * the active group. The validation handlers and the calendar change one component of TempTime
 * through SetRelative or SetReal. The radio handlers call ChangeToReal or ChangeToRelative and
 * refill the group that becomes active. buOK_Click runs the optional ValueValidator, then writes
 * TempTime into Time with SetTo.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.MiscGUIWPF
    {
    /// <summary>
    /// Interaction logic for DlgEditRRTime.xaml
    /// </summary>
    public partial class DlgEditRRTime : Window
        {
        /// <summary>
        /// Working object the controls edit. It stays null when Time is null, so Time must be set
        /// before the window loads.
        /// </summary>
        private RRTimeGO TempTime;

        /// <summary>
        /// Returns null to accept the value, or the message to show the user.
        /// </summary>
        public delegate string validator(RRTimeGO v);
        public validator ValueValidator { get; set; }
        public RRTimeGO Time { get; set; }

        public DlgEditRRTime()
            {
            InitializeComponent();
            }

        private void Window_Loaded(object sender, RoutedEventArgs e)
            {
            SetupControls();
            Title = Xlator.X("Redigera tid");
            txYears.Text = Xlator.X("År (12 månader)");
            txMonths.Text = Xlator.X("Månader (30 dygn)");
            txDays.Text = Xlator.X("Dygn");
            txHours.Text = Xlator.X("Timmar");
            txHourOfTheDay.Text = Xlator.X("Klockslag (tt:mm:ss)");
            buOK.Content = Xlator.X("Ok");
            buCancel.Content = Xlator.X("Avbryt");
            }

        /// <summary>
        /// Last accepted text of each box, passed by ref to ProcessAndValidateInput alongside the
        /// box itself.
        /// </summary>
        private string prevYears, prevMonths, prevDays, prevHours, prevHourOD, prevMinuteOD, prevSecondOD;
        private void SetupControls()
            {
            // Without a Time, the controls keep their defaults.
            if (Time == null) return;
            TempTime = new RRTimeGO(Time);
            // Both groups are filled regardless of mode, so switching modes later shows the values
            // TempTime already holds.
            SetupRelative();
            SetupReal();
            // Setting IsChecked raises the Checked handlers. They return at once because
            // TempTime's mode already matches.
            rbRealTime.IsChecked = TempTime.IsReal;
            rbRelativeTime.IsChecked = !TempTime.IsReal;
            EnableControls();
            }

        private void SetupRelative()
            {
            // Years, months and days use TimeRelNoRoundPos and hours use TimeRelRound15minPos.
            // These are the same variables that later parse each box.
            tbxYears.Text = prevYears = VariableHandler.TimeRelNoRoundPos.Format(TempTime.RelativeTP.Years);
            tbxMonths.Text = prevMonths = VariableHandler.TimeRelNoRoundPos.Format(TempTime.RelativeTP.Months);
            tbxDays.Text = prevDays = VariableHandler.TimeRelNoRoundPos.Format(TempTime.RelativeTP.Days);
            tbxHours.Text = prevHours = VariableHandler.TimeRelRound15minPos.Format(TempTime.RelativeTP.Hours);
            }

        private void SetupReal()
            {
            tbxHourOD.Text = prevHourOD = VariableHandler.HourOfDay.Format(TempTime.RealTP.Hour);
            tbxMinuteOD.Text = prevMinuteOD = VariableHandler.MinuteOfDay.Format(TempTime.RealTP.Minute);
            tbxSecondOD.Text = prevSecondOD = VariableHandler.SecondOfDay.Format(TempTime.RealTP.Second);
            // Setting SelectedDate raises clDate_SelectedDatesChanged. That handler does nothing
            // while TempTime is relative or when the date already equals RealTP.
            clDate.SelectedDate = TempTime.RealTP;
            clDate.DisplayDate = TempTime.RealTP;
            }

        /// <summary>
        /// Only the group for the current mode is editable. The other group keeps its last values
        /// on screen.
        /// </summary>
        private void EnableControls()
            {
            clDate.IsEnabled = TempTime.IsReal;
            tbxHourOD.IsEnabled = TempTime.IsReal;
            tbxMinuteOD.IsEnabled = TempTime.IsReal;
            tbxSecondOD.IsEnabled = TempTime.IsReal;
            tbxYears.IsEnabled = !TempTime.IsReal;
            tbxMonths.IsEnabled = !TempTime.IsReal;
            tbxDays.IsEnabled = !TempTime.IsReal;
            tbxHours.IsEnabled = !TempTime.IsReal;
            }

        private void buOK_Click(object sender, RoutedEventArgs e)
            {
            if (ValueValidator != null)
                {
                string errs = ValueValidator(TempTime);
                if (errs != null)
                    {
                    MessageBox.Show(errs, Xlator.X("Avsluta dialog"), MessageBoxButton.OK, MessageBoxImage.Error);
                    e.Handled = true;
                    return;
                    }
                }
            // SetTo writes into the object the caller supplied rather than giving Time a new
            // reference, so the caller's existing reference sees the result.
            Time.SetTo(TempTime);
            e.Handled = true;
            DialogResult = true;
            Close();
            }

        private void tbxYears_TELVINOValidate(object sender, RoutedEventArgs e)
            {
            // The setter passes the current months, days and hours back into SetRelative so that
            // only years change. For example, 1 year 2 months 3 days 4 h with 5 typed becomes 5,
            // 2, 3, 4.
            if (!ProcessAndValidate.ProcessAndValidateInput(ref prevYears, tbxYears,
                   () => TempTime.RelativeTP.Years,
                   (x) => TempTime.SetRelative(x, TempTime.RelativeTP.Months, TempTime.RelativeTP.Days, TempTime.RelativeTP.Hours),
                   VariableHandler.TimeRelNoRoundPos))
                e.Handled = true;
            }

        private void tbxMonths_TELVINOValidate(object sender, RoutedEventArgs e)
            {
            if (!ProcessAndValidate.ProcessAndValidateInput(ref prevMonths, tbxMonths,
                  () => TempTime.RelativeTP.Months,
                  (x) => TempTime.SetRelative(TempTime.RelativeTP.Years, x, TempTime.RelativeTP.Days, TempTime.RelativeTP.Hours),
                  VariableHandler.TimeRelNoRoundPos))
                e.Handled = true;
            }

        private void tbxDays_TELVINOValidate(object sender, RoutedEventArgs e)
            {
            if (!ProcessAndValidate.ProcessAndValidateInput(ref prevDays, tbxDays,
                  () => TempTime.RelativeTP.Days,
                  (x) => TempTime.SetRelative(TempTime.RelativeTP.Years, TempTime.RelativeTP.Months, x, TempTime.RelativeTP.Hours),
                  VariableHandler.TimeRelNoRoundPos))
                e.Handled = true;
            }

        private void tbxHours_TELVINOValidate(object sender, RoutedEventArgs e)
            {
            // Hours is the only relative field using TimeRelRound15minPos, both to check the input
            // and to reformat it.
            if (!ProcessAndValidate.ProcessAndValidateInput(ref prevHours, tbxHours,
                 () => TempTime.RelativeTP.Hours,
                 (x) => TempTime.SetRelative(TempTime.RelativeTP.Years, TempTime.RelativeTP.Months, TempTime.RelativeTP.Days, x),
                 VariableHandler.TimeRelRound15minPos))
                e.Handled = true;
            }

        private void tbxHourOD_TELVINOValidate(object sender, RoutedEventArgs e)
            {
            // Rebuilds RealTP with only the hour replaced and hands it to SetReal. The date and
            // the other clock fields stay as they are.
            if (!ProcessAndValidate.ProcessAndValidateInput(ref prevHourOD, tbxHourOD,
                   () => TempTime.RealTP.Hour,
                   (x) => TempTime.SetReal(new DateTime(TempTime.RealTP.Year, TempTime.RealTP.Month, TempTime.RealTP.Day, x, TempTime.RealTP.Minute, TempTime.RealTP.Second)),
                   VariableHandler.HourOfDay))
                e.Handled = true;
            }

        private void tbxMinuteOD_TELVINOValidate(object sender, RoutedEventArgs e)
            {
            if (!ProcessAndValidate.ProcessAndValidateInput(ref prevMinuteOD, tbxMinuteOD,
                   () => TempTime.RealTP.Minute,
                   (x) => TempTime.SetReal(new DateTime(TempTime.RealTP.Year, TempTime.RealTP.Month, TempTime.RealTP.Day, TempTime.RealTP.Hour, x, TempTime.RealTP.Second)),
                   VariableHandler.MinuteOfDay))
                e.Handled = true;
            }

        private void tbxSecondOD_TELVINOValidate(object sender, RoutedEventArgs e)
            {
            if (!ProcessAndValidate.ProcessAndValidateInput(ref prevSecondOD, tbxSecondOD,
                   () => TempTime.RealTP.Second,
                   (x) => TempTime.SetReal(new DateTime(TempTime.RealTP.Year, TempTime.RealTP.Month, TempTime.RealTP.Day, TempTime.RealTP.Hour, TempTime.RealTP.Minute, x)),
                   VariableHandler.SecondOfDay))
                e.Handled = true;
            }

        private void clDate_SelectedDatesChanged(object sender, SelectionChangedEventArgs e)
            {
            // Reacts only in real mode with a date selected. It skips when the selection already
            // equals RealTP, and otherwise keeps RealTP's hour, minute and second with the new
            // date.
            if (clDate.SelectedDate.HasValue && TempTime.IsReal)
                {
                if (!clDate.SelectedDate.Equals(TempTime.RealTP))
                    {
                    var t = clDate.SelectedDate.Value;
                    TempTime.SetReal(new DateTime(t.Year, t.Month, t.Day, TempTime.RealTP.Hour, TempTime.RealTP.Minute, TempTime.RealTP.Second));
                    };
                }
            }

        private void rbRealTime_Checked(object sender, RoutedEventArgs e)
            {
            // Returns early when already real, which covers the Checked event raised from
            // SetupControls. Otherwise it converts TempTime and refreshes the real group from the
            // result before changing which controls are enabled.
            if (TempTime.IsReal) return;
            TempTime.ChangeToReal();
            SetupReal();
            EnableControls();
            }

        private void rbRelativeTime_Checked(object sender, RoutedEventArgs e)
            {
            // Mirror of rbRealTime_Checked: it converts to relative mode and refills the relative
            // boxes.
            if (!TempTime.IsReal) return;
            TempTime.ChangeToRelative();
            SetupRelative();
            EnableControls();
            }
        }
    }

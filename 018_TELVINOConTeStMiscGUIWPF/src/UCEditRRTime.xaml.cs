/*
 * Editor control for an RRTimeGO that is either a real date and time or a relative span of years,
 * months, days and hours. Each text box's validation handler writes one part back into Time
 * through ProcessAndValidateInput, the calendar sets the date, and the radio buttons convert Time
 * between the two kinds. SetupControls is the single refresh point: it applies the forced kind,
 * fills both editor groups, sets the radio buttons and enables only the group matching Time's
 * kind.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.MiscGUIWPF
    {
    /// <summary>
    /// The time editor of DlgEditRRTime as a control: edits go straight into Time. The owner can
    /// force the time kind (real or relative), which converts Time and locks the other kind.
    /// </summary>
    public partial class UCEditRRTime : UserControl
        {
        /// <summary>
        /// Edited in place by every handler; when it is null, SetupControls and both radio handlers
        /// return at once.
        /// </summary>
        public RRTimeGO Time { get; set; }

        /// <summary>
        /// Changed only through the three SetForce methods, each of which reruns SetupControls
        /// straight away.
        /// </summary>
        private ForceTimeTypeEnum forceType = ForceTimeTypeEnum.NoForce;

        public UCEditRRTime()
            {
            InitializeComponent();
            Time = new RRTimeGO();
            rbRealTime.Content = Xlator.X("Realtid");
            rbRelativeTime.Content = Xlator.X("Relativ tid");
            txYears.Text = Xlator.X("År (12 månader)");
            txMonths.Text = Xlator.X("Månader (30 dygn)");
            txDays.Text = Xlator.X("Dygn");
            txHours.Text = Xlator.X("Timmar");
            txHourOfTheDay.Text = Xlator.X("Klockslag (tt:mm:ss)");
            SetupControls();
            }

        public void SetForceReal()
            {
            forceType = ForceTimeTypeEnum.ForceReal;
            SetupControls();
            }

        public void SetForceRelative()
            {
            forceType = ForceTimeTypeEnum.ForceRelative;
            SetupControls();
            }

        public void SetNoForce()
            {
            forceType = ForceTimeTypeEnum.NoForce;
            SetupControls();
            }

        /// <summary>
        /// Last accepted text per box, passed by ref to ProcessAndValidateInput.
        /// </summary>
        private string prevYears, prevMonths, prevDays, prevHours, prevHourOD, prevMinuteOD, prevSecondOD;

        /// <summary>
        /// Converts Time to a forced kind and shows it; call it after assigning Time.
        /// </summary>
        public void SetupControls()
            {
            if (Time == null) return;
            // Converting before the boxes are filled means both groups show the forced kind's
            // value; with NoForce, Time keeps its kind.
            if (forceType == ForceTimeTypeEnum.ForceReal) Time.ChangeToReal();
            else if (forceType == ForceTimeTypeEnum.ForceRelative) Time.ChangeToRelative();
            // Both groups are filled whatever the kind, so the disabled group also shows a current
            // value.
            SetupRelative();
            SetupReal();
            // The Checked handlers return at once, since Time already has this kind.
            rbRealTime.IsChecked = Time.IsReal;
            rbRelativeTime.IsChecked = !Time.IsReal;
            // Under ForceRelative the real button is disabled and under ForceReal the relative
            // one, so the user cannot leave the forced kind.
            rbRealTime.IsEnabled = forceType != ForceTimeTypeEnum.ForceRelative;
            rbRelativeTime.IsEnabled = forceType != ForceTimeTypeEnum.ForceReal;
            EnableControls();
            }

        private void SetupRelative()
            {
            // Text and previous value are set together, so the validator's last accepted text
            // matches what is shown.
            tbxYears.Text = prevYears = VariableHandler.TimeRelNoRoundPos.Format(Time.RelativeTP.Years);
            tbxMonths.Text = prevMonths = VariableHandler.TimeRelNoRoundPos.Format(Time.RelativeTP.Months);
            tbxDays.Text = prevDays = VariableHandler.TimeRelNoRoundPos.Format(Time.RelativeTP.Days);
            // Hours use their own format, TimeRelRound15minPos, and their validation handler uses
            // the same one.
            tbxHours.Text = prevHours = VariableHandler.TimeRelRound15minPos.Format(Time.RelativeTP.Hours);
            }

        private void SetupReal()
            {
            tbxHourOD.Text = prevHourOD = VariableHandler.HourOfDay.Format(Time.RealTP.Hour);
            tbxMinuteOD.Text = prevMinuteOD = VariableHandler.MinuteOfDay.Format(Time.RealTP.Minute);
            tbxSecondOD.Text = prevSecondOD = VariableHandler.SecondOfDay.Format(Time.RealTP.Second);
            clDate.SelectedDate = Time.RealTP;
            // DisplayDate moves the visible month of the calendar to the selected date.
            clDate.DisplayDate = Time.RealTP;
            }

        private void EnableControls()
            {
            // The calendar and clock boxes are editable only for real time, and the four relative
            // boxes only for relative time.
            clDate.IsEnabled = Time.IsReal;
            tbxHourOD.IsEnabled = Time.IsReal;
            tbxMinuteOD.IsEnabled = Time.IsReal;
            tbxSecondOD.IsEnabled = Time.IsReal;
            tbxYears.IsEnabled = !Time.IsReal;
            tbxMonths.IsEnabled = !Time.IsReal;
            tbxDays.IsEnabled = !Time.IsReal;
            tbxHours.IsEnabled = !Time.IsReal;
            }

        private void tbxYears_TELVINOValidate(object sender, RoutedEventArgs e)
            {
            // Each relative handler passes the current values of the other three parts to
            // SetRelative, so only one part changes; when the validator returns false, the routed
            // event is marked handled.
            if (!ProcessAndValidate.ProcessAndValidateInput(ref prevYears, tbxYears,
                   () => Time.RelativeTP.Years,
                   (x) => Time.SetRelative(x, Time.RelativeTP.Months, Time.RelativeTP.Days, Time.RelativeTP.Hours),
                   VariableHandler.TimeRelNoRoundPos))
                e.Handled = true;
            }

        private void tbxMonths_TELVINOValidate(object sender, RoutedEventArgs e)
            {
            if (!ProcessAndValidate.ProcessAndValidateInput(ref prevMonths, tbxMonths,
                  () => Time.RelativeTP.Months,
                  (x) => Time.SetRelative(Time.RelativeTP.Years, x, Time.RelativeTP.Days, Time.RelativeTP.Hours),
                  VariableHandler.TimeRelNoRoundPos))
                e.Handled = true;
            }

        private void tbxDays_TELVINOValidate(object sender, RoutedEventArgs e)
            {
            if (!ProcessAndValidate.ProcessAndValidateInput(ref prevDays, tbxDays,
                  () => Time.RelativeTP.Days,
                  (x) => Time.SetRelative(Time.RelativeTP.Years, Time.RelativeTP.Months, x, Time.RelativeTP.Hours),
                  VariableHandler.TimeRelNoRoundPos))
                e.Handled = true;
            }

        private void tbxHours_TELVINOValidate(object sender, RoutedEventArgs e)
            {
            if (!ProcessAndValidate.ProcessAndValidateInput(ref prevHours, tbxHours,
                 () => Time.RelativeTP.Hours,
                 (x) => Time.SetRelative(Time.RelativeTP.Years, Time.RelativeTP.Months, Time.RelativeTP.Days, x),
                 VariableHandler.TimeRelRound15minPos))
                e.Handled = true;
            }

        private void tbxHourOD_TELVINOValidate(object sender, RoutedEventArgs e)
            {
            // The DateTime is rebuilt from the current date and the other two clock parts, so only
            // the hour changes; the minute and second handlers follow the same pattern.
            if (!ProcessAndValidate.ProcessAndValidateInput(ref prevHourOD, tbxHourOD,
                   () => Time.RealTP.Hour,
                   (x) => Time.SetReal(new DateTime(Time.RealTP.Year, Time.RealTP.Month, Time.RealTP.Day, x, Time.RealTP.Minute, Time.RealTP.Second)),
                   VariableHandler.HourOfDay))
                e.Handled = true;
            }

        private void tbxMinuteOD_TELVINOValidate(object sender, RoutedEventArgs e)
            {
            if (!ProcessAndValidate.ProcessAndValidateInput(ref prevMinuteOD, tbxMinuteOD,
                   () => Time.RealTP.Minute,
                   (x) => Time.SetReal(new DateTime(Time.RealTP.Year, Time.RealTP.Month, Time.RealTP.Day, Time.RealTP.Hour, x, Time.RealTP.Second)),
                   VariableHandler.MinuteOfDay))
                e.Handled = true;
            }

        private void tbxSecondOD_TELVINOValidate(object sender, RoutedEventArgs e)
            {
            if (!ProcessAndValidate.ProcessAndValidateInput(ref prevSecondOD, tbxSecondOD,
                   () => Time.RealTP.Second,
                   (x) => Time.SetReal(new DateTime(Time.RealTP.Year, Time.RealTP.Month, Time.RealTP.Day, Time.RealTP.Hour, Time.RealTP.Minute, x)),
                   VariableHandler.SecondOfDay))
                e.Handled = true;
            }

        private void clDate_SelectedDatesChanged(object sender, SelectionChangedEventArgs e)
            {
            // Calendar changes are ignored while the time is relative or unchanged.
            if (clDate.SelectedDate.HasValue && Time.IsReal && !clDate.SelectedDate.Equals(Time.RealTP))
                {
                // Only the date comes from the calendar; hour, minute and second are kept from
                // Time.
                var t = clDate.SelectedDate.Value;
                Time.SetReal(new DateTime(t.Year, t.Month, t.Day, Time.RealTP.Hour, Time.RealTP.Minute, Time.RealTP.Second));
                }
            }

        private void rbRealTime_Checked(object sender, RoutedEventArgs e)
            {
            if (Time == null || Time.IsReal) return;
            // A user switch converts Time and refills only the real group; the relative boxes keep
            // their last text until the next SetupControls.
            Time.ChangeToReal();
            SetupReal();
            EnableControls();
            }

        private void rbRelativeTime_Checked(object sender, RoutedEventArgs e)
            {
            if (Time == null || !Time.IsReal) return;
            // A user switch converts Time and refills only the relative group; the clock boxes and
            // calendar keep their last values.
            Time.ChangeToRelative();
            SetupRelative();
            EnableControls();
            }
        }
    }

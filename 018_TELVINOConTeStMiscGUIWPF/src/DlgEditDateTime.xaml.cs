/*
 * Edits a DateTime with a calendar for the date and three text boxes for hour, minute and second.
 * SetupControls copies Time into the working field TempTime. Each box's validation handler and the
 * calendar selection then rebuild TempTime by replacing one component and keeping the rest.
 * buOK_Click runs the optional ValueValidator on TempTime and copies TempTime into Time only when
 * the validator returns null. Time must be set before the window loads.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.MiscGUIWPF
    {
    /// <summary>
    /// Interaction logic for DlgEditDateTime.xaml
    /// </summary>
    public partial class DlgEditDateTime : Window
        {
        /// <summary>
        /// Working copy. DateTime is a value type, so edits here reach Time only when buOK_Click
        /// assigns it.
        /// </summary>
        private DateTime TempTime;
        /// <summary>
        /// Returns null when the value is acceptable, or the message to show the user.
        /// </summary>
        public delegate string validator(DateTime v);
        public validator ValueValidator { get; set; }
        public DateTime Time { get; set; }

        public DlgEditDateTime()
            {
            InitializeComponent();
            }

        private void Window_Loaded(object sender, RoutedEventArgs e)
            {
            SetupControls();
            Title = Xlator.X("Redigera realtid");
            txHourOfTheDay.Text = Xlator.X("Klockslag (hh:mm:ss)");
            buOK.Content = Xlator.X("Ok");
            buCancel.Content = Xlator.X("Avbryt");
            }

        /// <summary>
        /// Last accepted text of each time box, passed by ref to ProcessAndValidateInput alongside
        /// the box itself.
        /// </summary>
        private string prevHourOD, prevMinuteOD, prevSecondOD;
        private void SetupControls()
            {
            TempTime = Time;
            tbxHourOD.Text = prevHourOD = VariableHandler.HourOfDay.Format(TempTime.Hour);
            tbxMinuteOD.Text = prevMinuteOD = VariableHandler.MinuteOfDay.Format(TempTime.Minute);
            tbxSecondOD.Text = prevSecondOD = VariableHandler.SecondOfDay.Format(TempTime.Second);
            clDate.SelectedDate = TempTime;
            clDate.DisplayDate = TempTime;
            }

        private void buOK_Click(object sender, RoutedEventArgs e)
            {
            if (ValueValidator != null)
                {
                // A non-null result blocks closing, and Time keeps its old value.
                string errs = ValueValidator(TempTime);
                if (errs != null)
                    {
                    MessageBox.Show(errs, Xlator.X("Avsluta dialog"), MessageBoxButton.OK, MessageBoxImage.Error);
                    e.Handled = true;
                    return;
                    }
                }
            Time = TempTime;
            e.Handled = true;
            DialogResult = true;
            Close();
            }

        private void tbxHourOD_TELVINOValidate(object sender, RoutedEventArgs e)
            {
            // The setter lambda rebuilds TempTime with only the hour changed, so 08:30:15 with
            // hour 14 typed becomes 14:30:15 on the same day. The event is marked handled when
            // ProcessAndValidateInput returns false.
            if (!ProcessAndValidate.ProcessAndValidateInput(ref prevHourOD, tbxHourOD,
                   () => TempTime.Hour,
                   (x) => TempTime = new DateTime(TempTime.Year, TempTime.Month, TempTime.Day, x, TempTime.Minute, TempTime.Second),
                   VariableHandler.HourOfDay))
                e.Handled = true;
            }

        private void tbxMinuteOD_TELVINOValidate(object sender, RoutedEventArgs e)
            {
            // Same pattern as the hour box, with the minute as the only component replaced.
            if (!ProcessAndValidate.ProcessAndValidateInput(ref prevMinuteOD, tbxMinuteOD,
                   () => TempTime.Minute,
                   (x) => TempTime = new DateTime(TempTime.Year, TempTime.Month, TempTime.Day, TempTime.Hour, x, TempTime.Second),
                   VariableHandler.MinuteOfDay))
                e.Handled = true;
            }

        private void tbxSecondOD_TELVINOValidate(object sender, RoutedEventArgs e)
            {
            // Same pattern again, replacing only the second.
            if (!ProcessAndValidate.ProcessAndValidateInput(ref prevSecondOD, tbxSecondOD,
                   () => TempTime.Second,
                   (x) => TempTime = new DateTime(TempTime.Year, TempTime.Month, TempTime.Day, TempTime.Hour, TempTime.Minute, x),
                   VariableHandler.SecondOfDay))
                e.Handled = true;
            }

        private void clDate_SelectedDatesChanged(object sender, SelectionChangedEventArgs e)
            {
            // Ignores a cleared selection. Only year, month and day come from the calendar, so the
            // hour, minute and second already entered are kept.
            if (clDate.SelectedDate.HasValue)
                {
                var t = clDate.SelectedDate.Value;
                TempTime = new DateTime(t.Year, t.Month, t.Day, TempTime.Hour, TempTime.Minute, TempTime.Second);
                };
            }
        }
    }

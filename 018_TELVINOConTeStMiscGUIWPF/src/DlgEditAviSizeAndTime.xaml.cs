/*
 * Lets the user edit an AviFileSizeAndTime object in place. Window_Loaded sets the translated
 * labels and, when SizeAndTime is set, loads the resolution, start and stop times and playing
 * speed into the controls. buOK_Click parses and checks both times, then writes all four values
 * back to the same object and closes with DialogResult true. The caller must set SizeAndTime and
 * MaxTime before the window loads, because MaxTime caps the stop time and is shown in the
 * stop-time label.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Misc;

namespace TELVINO.ConTeSt.MiscGUIWPF
    {
    /// <summary>
    /// Interaction logic for DlgEditAviSizeAndTime.xaml
    /// </summary>
    public partial class DlgEditAviSizeAndTime : Window
        {
        /// <summary>
        /// Edited in place: the caller keeps this reference and reads the new values from it after
        /// ShowDialog returns true.
        /// </summary>
        public AviFileSizeAndTime SizeAndTime { get; set; }
        /// <summary>
        /// Upper bound in hours for the stop time. It is shown with no decimals, so 24.0 appears as
        /// "max=24".
        /// </summary>
        public double MaxTime { get; set; }

        public DlgEditAviSizeAndTime()
            {
            InitializeComponent();
            }

        private void Window_Loaded(object sender, RoutedEventArgs e)
            {
            Title = Xlator.XI("83d552fc-bc00-4d92-acc8-83e04f0c3d30", "Export av video - storlek och tid");
            txResolution.Text = Xlator.XI("944228bf-4780-4f8f-962d-0e6c7ef97575", "Upplösning");
            txStartTime.Text = Xlator.XI("fb9f19fc-e1f1-4cc1-b8c6-f34b8ee77578", "Starttid (h) (min=0)");
            txStopTime.Text = String.Format(Xlator.XI("2473d297-15a3-44b2-9cfa-334605a6d36c", "Sluttid (h) (max={0:F0})"), MaxTime);
            txPlayingSpeed.Text = Xlator.XI("da7da980-d357-4540-9c61-8ba067211938", "Uppspelningshastighet");
            buOK.Content = Xlator.XI("466c3c34-1176-43d9-b285-fa7d0be4a7d7", "Ok");
            buCancel.Content = Xlator.XI("b2f87048-a110-42ac-bbe8-e6f3dad3353f", "Avbryt");
            // With no object to edit, the window keeps its labels but leaves the combo boxes and
            // time boxes empty.
            if (SizeAndTime == null) return;
            cbxResolution.ItemsSource = AviFileSizeAndTime.VideoResList;
            cbxResolution.SelectedItem = SizeAndTime.VideoRes;
            tbxStartTime.Text = VariableHandler.TimeRelRound15min.Format(SizeAndTime.StartTime);
            // Clamps an incoming stop time above MaxTime. A stored 30 h with MaxTime 24 is shown
            // as 24, and the caller's object is changed to 24 even if the dialog is cancelled.
            if (SizeAndTime.StopTime > MaxTime) SizeAndTime.StopTime = MaxTime;
            tbxStopTime.Text = VariableHandler.TimeRelRound15min.Format(SizeAndTime.StopTime);
            cbxSpeed.ItemsSource = AnimationSpeed.SelectionList;
            cbxSpeed.SelectedItem = SizeAndTime.PlayingSpeed;
            }

        private void buOK_Click(object sender, RoutedEventArgs e)
            {
            double st = 0d;
            // Parses with the same VariableHandler.TimeRelRound15min variable used to format the
            // box. On failure it shows an error and keeps the dialog open.
            if (!ProcessAndValidate.ProcessAndVaildate(ref st, VariableHandler.TimeRelRound15min, tbxStartTime))
                { MessageBox.Show(Xlator.XI("aa07f0ef-5d0c-4ba8-852c-0c74e790a832", "Ogiltig starttid"), Xlator.XI("c2fa0363-e4b5-4604-891b-e79c3b403ede", "Avsluta dialog"), MessageBoxButton.OK, MessageBoxImage.Error); e.Handled = true; return; }
            double sp = 0d;
            // The stop time must parse, be strictly later than the start time and not exceed
            // MaxTime. With MaxTime 24, start 2 and stop 2 is rejected, and so is stop 25.
            if (!ProcessAndValidate.ProcessAndVaildate(ref sp, VariableHandler.TimeRelRound15min, tbxStopTime) || sp <= st || sp > MaxTime)
                { MessageBox.Show(Xlator.XI("d95a050f-442d-45a3-ae73-fa24ad1c40a6", "Ogiltig sluttid"), Xlator.XI("5c80cdd5-2077-4486-b87d-e4754b8e044e", "Avsluta dialog"), MessageBoxButton.OK, MessageBoxImage.Error); e.Handled = true; return; }
            // Nothing is written until both times pass, so a rejected entry leaves the object as
            // it was after loading.
            SizeAndTime.VideoRes = (AviFileSizeAndTime.VideoResDef)cbxResolution.SelectedItem;
            SizeAndTime.StartTime = st;
            SizeAndTime.StopTime = sp;
            SizeAndTime.PlayingSpeed = (AnimationSpeed)cbxSpeed.SelectedItem;
            e.Handled = true;
            // Setting DialogResult makes ShowDialog return true to the caller.
            DialogResult = true;
            Close();
            }
        }
    }

/*
 * Asks for one time value, shown and parsed through the VarT variable definition. The caller may
 * set TimePoint as the starting value and AlreadyUsedTP to list times that may not be reused.
 * After ShowDialog returns true, TimePoint holds the accepted value.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscGUIWPF;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.MtrlEditGUIWPF
{
    /// <summary>
    /// DlgNewTimePoint.xaml:s interaction logic
    /// </summary>
    public partial class DlgNewTimePoint : Window
    {
        public double TimePoint { get; set; }

        /// <summary>
        /// When this is null, no duplicate check is done.
        /// </summary>
        public List<double> AlreadyUsedTP { get; set; }

        public VarDefD VarT { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public DlgNewTimePoint()
        {
            InitializeComponent();

            Title = Xlator.X("Ny tidpunkt");

            // VarT is set here rather than on load, so a caller can replace it between
            // construction and showing the window.
            VarT = VariableHandler.EventTimeDoubleD;

            buOK.Content = Xlator.X("Ok");
            buCancel.Content = Xlator.X("Avbryt");
        }

        /// <summary>
        /// On Window loaded
        /// </summary>
        protected virtual void Window_Loaded(object sender, RoutedEventArgs e)
        {
            tbTimePoint.Text = VarT.NameAndUnit;
            tbxTimePoint.Text = VarT.Format(TimePoint);
        }

        /// <summary>
        /// Ok button clicked
        /// </summary>
        protected virtual void buOK_Click(object sender, RoutedEventArgs e)
        {
            // Check and get values. If not ProcessAndVaildate handles displaying msg
            double timepoint = 0;

            if (!ProcessAndValidate.ProcessAndVaildate(ref timepoint, VarT, tbxTimePoint))
                return;

            // Contains compares doubles exactly, so 10 and 10.0000001 count as different times.
            if (AlreadyUsedTP != null && AlreadyUsedTP.Contains(timepoint))
            {
                MessageBox.Show(Xlator.X("Tidpunkten är redan använd"), Xlator.X("Ny tidpunkt"),
                                MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            // TimePoint changes only on success, so a refused entry leaves the caller's starting
            // value in place.
            TimePoint = timepoint;

            DialogResult = true;
            Close();
        }
    }
}

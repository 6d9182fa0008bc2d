/*
 * A modal progress dialog that runs the caller's ExtWorker on a BackgroundWorker. The caller sets
 * ExtWorker before showing the dialog, and loading the window starts the worker. ExtWorker reports
 * progress through ReportProgress with a UserState, which updates the text and bar on the UI
 * thread. When the work ends, the dialog closes with DialogResult false on an error or
 * cancellation and true otherwise. The Cancel button and closing the window only request
 * cancellation, so ExtWorker has to poll CancellationPending and set Cancel on its
 * DoWorkEventArgs.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.MiscGUIWPF
{
    /// <summary>
    /// Interaction logic for DlgWorkerProcess.xaml
    /// </summary>
    public partial class DlgWorkerProcess : Window
    {
        /// <summary>
        /// The worker argument is for ReportProgress and CancellationPending. The DoWorkEventArgs
        /// argument is for setting Cancel or Result.
        /// </summary>
        public delegate void ExternalWorker(BackgroundWorker worker, DoWorkEventArgs workargs);
        public ExternalWorker ExtWorker { get; set; }


        private readonly BackgroundWorker worker = new BackgroundWorker();
        /// <summary>
        /// Set once the window has closed, so that completion does not try to set a result on a
        /// closed window.
        /// </summary>
        private bool closed;

        public DlgWorkerProcess()
        {
            InitializeComponent();

            buCancel.Content = Xlator.XI("92b60879-1af1-4e83-b466-209223aabc1f", "Avbryt");

            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;
            worker.DoWork += worker_DoWork;
            worker.RunWorkerCompleted += worker_RunWorkerCompleted;
            worker.ProgressChanged += worker_ProgressChanged;
            // Closing the window does not stop ExtWorker at once; it keeps running until it
            // notices the cancellation request and returns.
            Closed += (s, e) => { closed = true; worker.CancelAsync(); };
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            tbSearching.Text = "";
            pbMain.Maximum = 100;
            pbMain.Value = 0;
            if(ExtWorker != null)
            {
                worker.RunWorkerAsync();
            }
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (ExtWorker != null)
            {
                ExtWorker(worker, e);
            }
        }

        /// <summary>
        /// Progress payload: Cur and Max become the bar's value and maximum, Msg the status text.
        /// With defaults, new UserState(25) shows a bar a quarter full.
        /// </summary>
        public class UserState
        {
            public double Max { get; set; }
            public double Cur { get; set; }
            public string Msg { get; set; }
            public UserState(double cur = 0, double max = 100, string msg = "")
            {
                this.Max = max;
                this.Cur = cur;
                this.Msg = msg;
            }
        }

        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Only the state object is read and the percentage is ignored, so every ReportProgress
            // call must pass a UserState.
            UserState us = (UserState) e.UserState;
            tbSearching.Text = us.Msg;
            pbMain.Maximum = us.Max;
            pbMain.Value = us.Cur;
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (closed)
            {
                return;
            }
            // An exception from ExtWorker arrives in Error. Cancelled is true only if ExtWorker
            // set Cancel.
            if (e.Error != null || e.Cancelled)
            {
                DialogResult = false;
            }
            else
            {
                DialogResult = true;
            }
            this.Close();
        }

        private void buCancel_Click(object sender, RoutedEventArgs e)
        {
            // The button is disabled so cancellation is requested once; the dialog closes only
            // when the worker completes.
            worker.CancelAsync();
            buCancel.IsEnabled = false;
        }
    }
}

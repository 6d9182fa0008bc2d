/*
 * Runs a search supplied by the caller on a BackgroundWorker while showing its progress. The
 * dialog closes itself when the work ends, with true on normal completion and false on error or
 * cancellation. The caller sets ExtWorker before the window loads, and loading starts the worker.
 */
using System;
using System.Windows;
using System.ComponentModel;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.MtrlCalcGUIWPF {
  /// <summary>
  /// Interaction logic for DlgSearchNum.xaml
  /// </summary>
  public partial class DlgSearchNum {
    /// <summary>
    /// The delegate receives the worker so it can call ReportProgress and check
    /// CancellationPending. It receives the args so it can set Result or Cancel.
    /// </summary>
    public delegate void ExternalWorker(BackgroundWorker worker, DoWorkEventArgs workargs);
    public ExternalWorker ExtWorker { get; set; }

    readonly BackgroundWorker worker = new BackgroundWorker();

    public DlgSearchNum() {
      InitializeComponent();

      Title             = Xlator.XI("0720b79a-ccb6-486a-8cd2-653739357619", "Sökning");
      buCancel.Content  = Xlator.XI("e7e0d2ca-d603-48c1-a705-4b341f5dbce1", "Avbryt");

      // Konfigurerar arbetstråden
      worker.WorkerReportsProgress = true;
      worker.WorkerSupportsCancellation = true;
      worker.DoWork += worker_DoWork;
      worker.RunWorkerCompleted += worker_RunWorkerCompleted;
      worker.ProgressChanged += worker_ProgressChanged;
    }

    private void Window_Loaded(object sender, RoutedEventArgs e) {
      tbSearching.Text = String.Format(format: Xlator.XI("45011752-b5b2-405e-a51b-810350037b60", "Utför sökning {0} av {1}"),1,100);
      pbMain.Maximum = 100;
      pbMain.Value = 1;
      if (ExtWorker != null) { worker.RunWorkerAsync(); }
    }

    private void worker_DoWork(object sender, DoWorkEventArgs e) {
      if (ExtWorker != null) { ExtWorker.Invoke(worker: worker, workargs: e); }
    }

    private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e) {
      int step = e.ProgressPercentage;
      // UserState must be a boxed int holding the total. For example, ReportProgress(3, 20) shows
      // step 3 of 20 and puts the bar at 3 of a maximum of 20.
      int tot = (int)e.UserState;
      tbSearching.Text = string.Format(format: Xlator.XI("7ec88663-38c4-4f34-8ddc-7e284fc5e0e0", "Utför sökning {0} av {1}"), step, tot);
      pbMain.Maximum = tot;
      pbMain.Value = step;
    }

    private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
      if (e.Error != null || e.Cancelled) { DialogResult = false; }
      else { DialogResult = true; }

      Close();
    }

    private void buCancel_Click(object sender, RoutedEventArgs e) {
      // This only requests cancellation. The dialog closes when the delegate notices the request
      // and returns, and the button is disabled so the request is not repeated.
      worker.CancelAsync();
      buCancel.IsEnabled = false;
    }
  }
}

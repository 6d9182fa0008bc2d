/*
 * Exports an animated control to a video file. It renders the control frame by frame into numbered
 * BMP files in the temp folder, then runs ffmpeg.exe there to join them. A DispatcherTimer on the
 * UI thread drives the work one step per tick. Each tick stops the timer and restarts it only if
 * more work remains, so steps never overlap and the window stays responsive to Cancel. The phases
 * run in order: PrepareWork lays out the control, then bitmaps are generated, then ffmpeg is
 * polled. FinnishWork sets DialogResult, deletes the bitmaps and closes.
 */
using System;
using System.Windows;
using System.Diagnostics;
using System.IO;
using System.Windows.Threading;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using TELVINO;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Misc;

namespace TELVINO.ConTeSt.MiscGUIWPF
{
    /// <summary>
    /// Interaction logic for DlgExportToAviProcess2.xaml
    /// </summary>
    public partial class DlgExportToAviProcess2 : Window
    {
        public AviFileSizeAndTime SizeAndTime { get; set; }
        public string FileName { get; set; }
        public AnimatedUC theUC { get; set; }

        private RenderTargetBitmap bmpr;
        /// <summary>
        /// Replaced by 12 in PrepareWork; the same value sets both the time step and ffmpeg's input
        /// frame rate.
        /// </summary>
        private double framespersec = 25.0;
        private double stepinhours;
        private double timespan;
        private double curtime;
        private int curindex;
        /// <summary>
        /// True while frames are being rendered, false once ffmpeg has been started.
        /// </summary>
        private bool GeneratingBitmaps = true;
        private string BMPFileNamePattern;
        private bool Cancelled;
        private bool IterationStopped;
        /// <summary>
        /// Set when the stop time has been reached or clamped, so exactly one more frame is
        /// rendered at that time.
        /// </summary>
        private bool HasLastTime;
        private DispatcherTimer timer;
        private Process ffmpegProcess;
        private const string BMPFNSearchPattern = "GDMBMP*.BMP";
        /// <summary>
        /// Index 5 becomes GDMBMP00000005.BMP, which matches the %08d pattern ffmpeg reads and the
        /// wildcard used for cleanup.
        /// </summary>
        private const string BMPFNFormatPattern = "\\GDMBMP{0:D8}.BMP";
        private const string BMPFNCMDPattern = "GDMBMP%08d.BMP";

        public DlgExportToAviProcess2()
        {
            InitializeComponent();
            buCancel.Content = Xlator.XI("45aa81bb-e4e7-4428-be6e-e1b6abff5516", "Avbryt");
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            tbSearching.Text = "";
            pbMain.Maximum = 100;
            pbMain.Value = 0;
            timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromMilliseconds(1);
            timer.Tick += (o, a) => { IterateWork(); };

            PrepareWork();

            timer.Start();
        }

        private void PrepareWork()
        {
            theUC.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            theUC.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            theUC.Width = SizeAndTime.VideoRes.Width;
            theUC.Height = SizeAndTime.VideoRes.Height;
            theUC.SnapsToDevicePixels = true;

            // Lays the control out at the video size without showing it, so RenderTargetBitmap at
            // 96 dpi maps one layout unit to one pixel.
            theUC.Measure(new System.Windows.Size(SizeAndTime.VideoRes.Width, SizeAndTime.VideoRes.Height));
            theUC.Arrange(new System.Windows.Rect(new System.Windows.Size(SizeAndTime.VideoRes.Width, SizeAndTime.VideoRes.Height)));
            theUC.UpdateLayout();

            bmpr = new RenderTargetBitmap(SizeAndTime.VideoRes.Width, SizeAndTime.VideoRes.Height, 96, 96, PixelFormats.Pbgra32);

            framespersec = 12.0;
            // One frame covers HoursPerSec/12 hours; at 6 hours per second each frame advances 0.5
            // h.
            stepinhours = SizeAndTime.PlayingSpeed.HoursPerSec / framespersec;

            timespan = SizeAndTime.StopTime - SizeAndTime.StartTime;
            curtime = SizeAndTime.StartTime;
            curindex = 0;

            tbSearching.Text = String.Format(Xlator.XI("8d5b808c-e4ba-45ff-af4e-b45b841c304b", "Exporterar bitmap, tid {0:F1} (h) av {1:F1} (h)"), curtime, SizeAndTime.StopTime);
            pbMain.Maximum = (SizeAndTime.StopTime - SizeAndTime.StartTime);
            pbMain.Value = curtime - SizeAndTime.StartTime;
            BMPFileNamePattern = ExecEnvData.Instance.TempPath + BMPFNFormatPattern;
            // Clears leftover frames so ffmpeg's numbered sequence holds only this export.
            FileExtensions.DeleteByPattern(ExecEnvData.Instance.TempPath, BMPFNSearchPattern);
        }

        private void IterateWork()
        {
            timer.Stop();
            // Guards against a tick arriving after FinnishWork has started.
            if (IterationStopped) return;

            if (Cancelled)
            {
                IterationStopped = true;
                FinnishWork();
                return;
            }

            if (GeneratingBitmaps)
            {
                // True means more frames remain; the timer is restarted for the next one.
                if (GenerateBMP())
                {
                    timer.Start();
                    return;
                }

                tbSearching.Text = String.Format(Xlator.XI("121d3e30-b6b5-488f-b6f6-80d70244f35d", "Konverterar bitmappar till video..."), curtime, SizeAndTime.StopTime);
                FileInfo fi = new FileInfo(FileName);
                // ffmpeg asks before overwriting an existing output unless told to, and the hidden
                // window could not answer.
                if (fi.Exists) fi.Delete();

                ProcessStartInfo prs = new ProcessStartInfo(
                    ExecEnvData.Instance.ExecPathTools + "\\ffmpeg.exe",
                    String.Format("-f image2 -framerate {0:F0} -i {1} -s {2} \"{3}\"",
                        framespersec, BMPFNCMDPattern,
                        SizeAndTime.VideoRes.Name, FileName));
                prs.WindowStyle = ProcessWindowStyle.Hidden;
                prs.CreateNoWindow = true;
                prs.UseShellExecute = true;
                // The relative BMP pattern is resolved in this folder, where the frames were
                // written.
                prs.WorkingDirectory = ExecEnvData.Instance.TempPath;
                prs.RedirectStandardInput = false;
                prs.RedirectStandardOutput = false;
                prs.RedirectStandardError = false;

                GeneratingBitmaps = false;
                ffmpegProcess = Process.Start(prs);
                timer.Start();
                return;
            }

            // Waits at most 10 ms per tick so the UI thread is not blocked while ffmpeg runs.
            ffmpegProcess.WaitForExit(10);
            if (ffmpegProcess.HasExited)
            {
                IterationStopped = true;
                FinnishWork();
            }
            else timer.Start();
        }

        private bool GenerateBMP()
        {
            tbSearching.Text = String.Format(Xlator.XI("fdba072e-e75f-48dc-bdf5-5782716a7968", "Exporterar bitmap, tid {0:F1} (h) av {1:F1} (h)"), curtime, SizeAndTime.StopTime);
            pbMain.Maximum = (SizeAndTime.StopTime - SizeAndTime.StartTime);
            pbMain.Value = curtime - SizeAndTime.StartTime;

            theUC.CurTime = curtime;
            bmpr.Render(theUC);

            using (Stream ss = File.Create(String.Format(BMPFileNamePattern, curindex)))
            {
                BmpBitmapEncoder bmpe = new BmpBitmapEncoder();
                bmpe.Frames.Add(BitmapFrame.Create(bmpr));
                bmpe.Save(ss);
                ss.Close();
            }

            // From 0 to 2 h with a 0.5 h step, frames are rendered at 0, 0.5, 1, 1.5 and 2.
            // Reaching 2 exactly sets HasLastTime, and the next call renders 2 and returns false.
            // With a stop of 1.8, the step to 2.0 is clamped to 1.8, so the last frame always
            // shows the stop time.
            curtime += stepinhours;
            curindex++;

            if (HasLastTime) return false;

            if (curtime == SizeAndTime.StopTime)
            {
                HasLastTime = true;
                return true;
            }

            if (curtime > SizeAndTime.StopTime)
            {
                curtime = SizeAndTime.StopTime;
                HasLastTime = true;
                return true;
            }
            return true;
        }

        private void FinnishWork()
        {
            // On cancel, a running ffmpeg is killed. A cancel during bitmap generation has no
            // process, so the result is simply false.
            if (Cancelled)
            {
                if (ffmpegProcess != null)
                {
                    ffmpegProcess.Kill();
                    ffmpegProcess.Close();
                }
                DialogResult = false;
            }
            else if (ffmpegProcess != null)
            {
                ffmpegProcess.WaitForExit();
                // Success depends only on ffmpeg's exit code being zero.
                DialogResult = ffmpegProcess.ExitCode == 0;
                ffmpegProcess.Close();
            }
            else DialogResult = false;

            FileExtensions.DeleteByPattern(ExecEnvData.Instance.TempPath, BMPFNSearchPattern);

            Close();
        }

        private void buCancel_Click(object sender, RoutedEventArgs e)
        {
            // Only sets a flag, which the next timer tick acts on; disabling the button prevents a
            // repeated cancel.
            Cancelled = true;
            buCancel.IsEnabled = false;
        }
    }
}

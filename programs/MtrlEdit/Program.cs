using System;
using System.Windows;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.MtrlEditGUIWPF;

namespace TELVINO.ConTeSt.MtrlEdit
{
    /// <summary>
    /// The material editor: one window hosting UCMainWindowME; an optional argument names a
    /// database file to open.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            // The release check in InitRelease ends an exe without the maker's signature here.
            ExecEnvData.InitRelease(AppContext.BaseDirectory.TrimEnd('\\', '/'), @"\TELVINO\ConTeSt", @"\ConTeSt Material");
            MainProgSettings.Init(ExecEnvData.Instance);
            Materials.SerialContextInit.Init();

            Window window = new Window() { Title = ExecEnvData.Instance.MtrlEditExeName, Width = 1100, Height = 800 };
            UCMainWindowME main = new UCMainWindowME()
            {
                MainWindow = window,
                CmdLineFileName = args.Length > 0 ? args[0] : null,
                OnAboutDel = () => MessageBox.Show(window, ExecEnvData.Instance.MtrlEditExeName + " " + typeof(Program).Assembly.GetName().Version,
                                                   Xlator.X("Om"), MessageBoxButton.OK, MessageBoxImage.Information),
            };
            window.Content = main;
            window.Closing += (s, e) => e.Cancel = !main.CanClose();
            new Application().Run(window);
        }
    }
}

using System;
using System.Windows;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.MtrlCalcBO;
using TELVINO.ConTeSt.MtrlCalcGUIWPF;

namespace TELVINO.ConTeSt.MtrlCalc
{
    /// <summary>
    /// Material calculation for heat and strength: one window hosting UCMainCalcWindow; an optional
    /// argument names a document to open.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            // The release check in InitRelease ends an exe without the maker's signature here.
            ExecEnvData.InitRelease(AppContext.BaseDirectory.TrimEnd('\\', '/'), @"\TELVINO\ConTeSt", @"\ConTeSt Material");
            ExecEnvData eed = ExecEnvData.Instance;
            eed.CalcFileDefExt = "." + eed.MDBFileDefExtPart + "calc";
            eed.CalcFileFilter = eed.MtrlCalcExeName + " (*" + eed.CalcFileDefExt + ")|*" + eed.CalcFileDefExt;
            SerialContextInit.Init();
            MtrlCalcSettings.Init(eed);

            Window window = new Window() { Title = eed.MtrlCalcExeName, Width = 1100, Height = 800 };
            UCMainCalcWindow main = new UCMainCalcWindow()
            {
                MainWindow = window,
                CmdLineFileName = args.Length > 0 ? args[0] : null,
                OnAboutDel = () => MessageBox.Show(window, eed.MtrlCalcExeName + " " + typeof(Program).Assembly.GetName().Version,
                                                   Xlator.X("Om"), MessageBoxButton.OK, MessageBoxImage.Information),
            };
            window.Content = main;
            window.Closing += (s, e) => e.Cancel = !main.CanClose();
            new Application().Run(window);
        }
    }
}

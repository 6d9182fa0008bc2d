using System;
using System.Windows;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.MtrlCalcBO;
using TELVINO.ConTeSt.MtrlCalcGUIWPF;

namespace TELVINO.ConTeSt.MtrlCalcMech
{
    /// <summary>
    /// Material calculation for creep, free movement and stress: one window hosting
    /// UCMainCalcMechWindow; an optional argument names a document to open. It also imports
    /// MtrlCalc documents, so both file kinds are set.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            // The release check in InitRelease ends an exe without the maker's signature here.
            ExecEnvData.InitRelease(AppContext.BaseDirectory.TrimEnd('\\', '/'), @"\TELVINO\ConTeSt", @"\ConTeSt Material");
            ExecEnvData eed = ExecEnvData.Instance;
            eed.MtrlCalcMechExeName = "ProTeSt MtrlCalcMech";
            eed.CalcFileDefExt = "." + eed.MDBFileDefExtPart + "calc";
            eed.CalcFileFilter = eed.MtrlCalcExeName + " (*" + eed.CalcFileDefExt + ")|*" + eed.CalcFileDefExt;
            eed.CalcMechFileDefExt = "." + eed.MDBFileDefExtPart + "calcmech";
            eed.CalcMechFileFilter = eed.MtrlCalcMechExeName + " (*" + eed.CalcMechFileDefExt + ")|*" + eed.CalcMechFileDefExt;
            SerialContextInit.Init();
            MtrlCalcMechSettings.Init(eed);

            Window window = new Window() { Title = eed.MtrlCalcMechExeName, Width = 1100, Height = 800 };
            UCMainCalcMechWindow main = new UCMainCalcMechWindow()
            {
                MainWindow = window,
                CmdLineFileName = args.Length > 0 ? args[0] : null,
                OnAboutDel = () => MessageBox.Show(window, eed.MtrlCalcMechExeName + " " + typeof(Program).Assembly.GetName().Version,
                                                   Xlator.X("Om"), MessageBoxButton.OK, MessageBoxImage.Information),
            };
            window.Content = main;
            window.Closing += (s, e) => e.Cancel = !main.CanClose();
            new Application().Run(window);
        }
    }
}

/*
 * Declares the application's routed UI commands as static singletons. Each command is created
 * once, when the class is first used, and exposed through a getter-only static property. Every
 * reference from XAML or code therefore gets the same instance. CommandBindings need this, because
 * they match on the command object.
 */
using System.Windows.Input;

namespace TELVINO.ConTeSt.MtrlCalcGUIWPF
{
    // UI commands available to the application
    public static class MtrlCalcGUICommands
    {
        /// <summary>
        /// Each command uses one string for both its text and its name, and names this class as its
        /// owner type. No input gestures are given, so a keyboard shortcut needs a separate
        /// InputBinding.
        /// </summary>
        private static RoutedUICommand zoomin = new RoutedUICommand("ZoomIn", "ZoomIn", typeof(MtrlCalcGUICommands));
        private static RoutedUICommand zoomout = new RoutedUICommand("ZoomOut", "ZoomOut", typeof(MtrlCalcGUICommands));
        private static RoutedUICommand viewall = new RoutedUICommand("ViewAll", "ViewAll", typeof(MtrlCalcGUICommands));
        private static RoutedUICommand addview = new RoutedUICommand("AddView", "AddView", typeof(MtrlCalcGUICommands));
        private static RoutedUICommand deleteview = new RoutedUICommand("DeleteView", "DeleteView", typeof(MtrlCalcGUICommands));
        private static RoutedUICommand viewcurves = new RoutedUICommand("ViewCurves", "ViewCurves", typeof(MtrlCalcGUICommands));
        private static RoutedUICommand print = new RoutedUICommand("Print", "Print", typeof(MtrlCalcGUICommands));
        private static RoutedUICommand generatereport = new RoutedUICommand("GenerateReport", "GenerateReport", typeof(MtrlCalcGUICommands));
        private static RoutedUICommand pagesize = new RoutedUICommand("PageSize", "PageSize", typeof(MtrlCalcGUICommands));
        private static RoutedUICommand export = new RoutedUICommand("Export", "Export", typeof(MtrlCalcGUICommands));
        private static RoutedUICommand exporttotextfile = new RoutedUICommand("ExportToTextFile", "ExportToTextFile", typeof(MtrlCalcGUICommands));
        private static RoutedUICommand getpos = new RoutedUICommand("GetPos", "GetPos", typeof(MtrlCalcGUICommands));

        public static RoutedUICommand ZoomIn
        {
            get { return zoomin; }
        }

        public static RoutedUICommand ZoomOut
        {
            get { return zoomout; }
        }

        public static RoutedUICommand ViewAll
        {
            get { return viewall; }
        }

        public static RoutedUICommand AddView
        {
            get { return addview; }
        }

        public static RoutedUICommand DeleteView
        {
            get { return deleteview; }
        }

        public static RoutedUICommand ViewCurves
        {
            get { return viewcurves; }
        }

        /// <summary>
        /// This is a separate object from ApplicationCommands.Print, so a binding for one does not
        /// handle the other.
        /// </summary>
        public static RoutedUICommand Print
        {
            get { return print; }
        }

        public static RoutedUICommand GenerateReport
        {
            get { return generatereport; }
        }

        public static RoutedUICommand PageSize
        {
            get { return pagesize; }
        }

        /// <summary>
        /// Export and ExportToTextFile are two distinct commands, each needing its own binding.
        /// </summary>
        public static RoutedUICommand Export
        {
            get { return export; }
        }

        public static RoutedUICommand ExportToTextFile
        {
            get { return exporttotextfile; }
        }

        public static RoutedUICommand GetPos
        {
            get { return getpos; }
        }
}
}

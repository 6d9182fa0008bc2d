using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.IO;

using Microsoft.Win32;

using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Misc;

namespace TELVINO.ConTeSt.MiscGUIWPF
{
    /// <summary>
    /// Records an AnimatedUC to an avi file through DlgExportToAviProcess2. Every Export overload
    /// returns false on any exception or cancelled dialog instead of throwing.
    /// </summary>
    public class ExportUCToAviFile
    {
        /// <summary>
        /// Shared by all instances, so the last confirmed size and time become the starting value
        /// for the next export.
        /// </summary>
        static AviFileSizeAndTime defSizeAndTime = new AviFileSizeAndTime();
        /// <summary>
        /// Filled from ExecEnvData.Instance.WorkPath by the first constructor call and null before
        /// that.
        /// </summary>
        static string defDirectory = null;

        private AnimatedUC theUC = null;

        public AviFileSizeAndTime SizeAndTime { get; set; }

        public string FileName { get; set; }

        public string Directory { get; set; }

        public ExportUCToAviFile()
        {
            if(defDirectory == null)
            {
                defDirectory = ExecEnvData.Instance.WorkPath;
            }
            SizeAndTime = defSizeAndTime;
        }

        /// <summary>
        /// Throws RecoverableException when the dialog is cancelled. Export catches it and returns
        /// false.
        /// </summary>
        protected void SelectSizeAndTime(Visual owner, double maxtime)
        {
            DlgEditAviSizeAndTime sizedlg = new DlgEditAviSizeAndTime();
            sizedlg.Owner = Window.GetWindow(owner);
            sizedlg.SizeAndTime = SizeAndTime;
            sizedlg.MaxTime = maxtime;
            if (sizedlg.ShowDialog() != true) // Cannot just do ==, because of nullable types ...
                throw new TELVINO.ConTeSt.MiscNoSer.RecoverableException(Xlator.XI("c1441cae-0de8-4f52-b75b-5b7853a92a01", "Storleksdialog avbruten"));
            else
                SizeAndTime = defSizeAndTime = sizedlg.SizeAndTime;
        }

        /// <summary>
        /// Throws RecoverableException on cancel or when the file cannot be written. The message
        /// box is the only feedback, because Export swallows the exception.
        /// </summary>
        protected void SelectFilename()
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.CheckPathExists = true;
            sfd.InitialDirectory = defDirectory;
            sfd.Filter = Xlator.XI("f3215517-d316-4070-814d-8a8c68c79625", "Videofiler") + "(*.avi)|*.avi";
            sfd.DefaultExt = ".avi";
            sfd.FileName = ""; // We have no clue about a filename ...

            if (sfd.ShowDialog() != true)// Cannot just do ==, because of nullable types ...
                throw new TELVINO.ConTeSt.MiscNoSer.RecoverableException(Xlator.XI("ab0bc062-f1b8-4ad5-af84-7105cff15b81", "Filnamnsdialog avbruten"));
            else
            {
                // FileName is assigned before the writability check, so it keeps the rejected name
                // when this throws.
                FileName = sfd.FileName;
                // Check if we can save ...
                if (!FileExtensions.IsFileNewWritable(FileName))
                {
                    MessageBox.Show(
                        Xlator.XI("b027ad2b-286f-4a1b-af56-7a953e1d0aea", "Kan inte skriva till fil"),
                        Xlator.XI("6c4cd045-dd5d-4c26-b840-f43f4f3e6a6c", "Fel"),
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                    throw new TELVINO.ConTeSt.MiscNoSer.RecoverableException(Xlator.XI("b78b51d9-0047-4959-b595-db8e0f47ef37", "Kan inte skriva till fil"));
                }
            }
        }
        /// <summary>
        /// Export to AviFile.
        /// </summary>
        /// <param name="owner">Owner of name and size dialogs</param>
        /// <param name="uc">Control to be recorded to Avi file</param>
        /// <returns>True if successful - false if not</returns>
        public bool Export(Visual owner, AnimatedUC uc)
        {
            theUC = uc;
            try
            {
                // The file name is chosen before size and time, and cancelling either one stops
                // before any recording starts.
                SelectFilename();
                // uc.MaxTime is handed to the size dialog as its MaxTime.
                SelectSizeAndTime(owner, uc.MaxTime);

                DlgExportToAviProcess2 dexp = new DlgExportToAviProcess2()
                {
                    Owner = Window.GetWindow(owner),
                    Title = Xlator.XI("f92f3d9a-7236-4c17-9334-c8209772eb9d", "Exportera till videofil"),
                    theUC = theUC,
                    FileName = FileName,
                    SizeAndTime = SizeAndTime
                };
                // The process dialog does the recording, and its result decides the return value.
                if(dexp.ShowDialog() != true) // Cannot use == because of nullable types ...
                    return false; 
            }
            catch
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Export to AviFile without dialogs
        /// </summary>
        /// <param name="owner">Owner of name and size dialogs</param>
        /// <param name="uc">Control to be recorded to Avi file</param>
        /// <param name="filename">Name of Avi file</param>
        /// <returns>True if successful - false if not</returns>
        public bool Export(Visual owner, AnimatedUC uc, string filename)
        {
            // The caller's filename gets neither a file dialog nor the writability check.
            theUC = uc;
            FileName = filename;
            try
            {
                SelectSizeAndTime(owner, uc.MaxTime);

                DlgExportToAviProcess2 dexp = new DlgExportToAviProcess2()
                {
                    Owner = Window.GetWindow(owner),
                    Title = Xlator.XI("c299b9d9-0b2b-4094-920b-0db0a09277a3", "Exportera till videofil"),
                    theUC = theUC,
                    FileName = FileName,
                    SizeAndTime = SizeAndTime
                };
                if (dexp.ShowDialog() != true) // Cannot use == because of nullable types ...
                    return false;
            }
            catch
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Use only for pure automation (no dialogs), and with specification of all
        /// arguments
        /// </summary>
        /// <param name="owner">Only used as owner for process window</param>
        /// <param name="uc">Control to be recorded to Avi file</param>
        /// <param name="filename">Name of Avi file to be written</param>
        /// <param name="sizeandtime">Format of Avi file to be written</param>
        /// <returns></returns>
        public bool Export(Visual owner, AnimatedUC uc, string filename, AviFileSizeAndTime sizeandtime)
        {
            // No dialog apart from the process window. The given sizeandtime is not stored as the
            // shared default.
            theUC = uc;
            FileName = filename;
            SizeAndTime = sizeandtime;
            try
            {
               DlgExportToAviProcess2 dexp = new DlgExportToAviProcess2()
                {
                    Owner = Window.GetWindow(owner),
                    Title = Xlator.XI("13b9ee9e-5f31-4a35-a3a6-1a9c927e5747", "Exportera till videofil"),
                    theUC = theUC,
                    FileName = FileName,
                    SizeAndTime = SizeAndTime
                };
                if (dexp.ShowDialog() != true) // Cannot use == because of nullable types ...
                    return false;
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Open a filename choosing dialog ...
        /// </summary>
        /// <param name="filter"></param>
        /// <param name="defext"></param>
        /// <returns></returns>
        public static string SelectFileName(string filter, string defext)
        {
            // Returns null on cancel instead of throwing. defDirectory is still null if no
            // instance has been constructed yet.
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.CheckPathExists = true;
            sfd.InitialDirectory = defDirectory;
            sfd.Filter = filter;
            sfd.DefaultExt = defext;
            sfd.FileName = ""; // We have no clue about a filename ...

            if (sfd.ShowDialog() != true)// Cannot just do ==, because of nullable types ...
                return null;
            else
                return sfd.FileName;
        }
    }
}

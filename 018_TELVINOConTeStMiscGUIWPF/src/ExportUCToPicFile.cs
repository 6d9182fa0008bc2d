/*
 * Renders a WPF UserControl into a bitmap and saves it as BMP, JPEG, PNG or TIFF. The overloads of
 * Export differ in what they ask for: the first asks for both file name and size, the second asks
 * only for size, and the third asks for nothing. Each then calls EncodeAndSave, which reads theUC,
 * FileName, chosenFileType and SizeAndRes, so all four must be set first. A cancelled dialog
 * throws a RecoverableException, and every Export turns any exception into a false result. Static
 * fields keep the last accepted size and resolution and the start folder for all instances.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.IO;

using Microsoft.Win32;

using MSUT = TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.MiscGUIWPF
{
    public class ExportUCToPicFile
    {
        /// <summary>
        /// Replaced each time the size dialog is accepted, so the next exporter starts from the
        /// last choice.
        /// </summary>
        static MSUT.PicFileSizeAndRes defSizeAndRes = new MSUT.PicFileSizeAndRes();
        /// <summary>
        /// Set by the first constructor call; until then the static SelectFileName opens with no
        /// initial folder.
        /// </summary>
        static string defDirectory = null;

        /// <summary>
        /// Masks for file types that are possibleto specify in some Export methods
        /// </summary>
        [Flags]
        public enum FileTypeEnum : int {Bmp=1, Jpg=2, Png=4, Tiff=8};

        /// <summary>
        /// Must hold exactly one flag, because EncodeAndSave only writes a file for the four single
        /// values.
        /// </summary>
        private FileTypeEnum chosenFileType;
        private UserControl theUC;

        public MSUT.PicFileSizeAndRes SizeAndRes { get; set; }

        public string FileName { get; set; }

        public string Directory { get; set; }

        public ExportUCToPicFile()
        {
            if(defDirectory == null)
            {
                defDirectory = ExecEnvData.Instance.WorkPath;
            }
            SizeAndRes = defSizeAndRes;
        }

        /// <summary>
        /// Adds a description and pattern pair for each set flag, in the order Bmp, Jpg, Png, Tiff,
        /// and puts "|" between pairs once f shows one was added. For Jpg|Png the result is "Jpg
        /// (*.jpg)|*.jpg|Png (*.png)|*.png" with translated descriptions. An empty mask gives an
        /// empty string.
        /// </summary>
        protected string GetFilter(FileTypeEnum allowedft)
        {
            StringBuilder sb = new StringBuilder();
            bool f = false;
            if ((allowedft & FileTypeEnum.Bmp) == FileTypeEnum.Bmp)
            {
                if (f)
                    sb.Append("|");
                f = true;
                sb.Append(Xlator.XI("dad5a011-2752-46fa-9ca0-4c53d52e9172","Bitmap") + " (*.bmp)|*.bmp");
            }
                
            if ((allowedft & FileTypeEnum.Jpg) == FileTypeEnum.Jpg)
            {
                if (f)
                    sb.Append("|");
                f = true;
                sb.Append(Xlator.XI("e3e532ad-d129-4928-a633-5ffaa04c26a8","Jpg") + " (*.jpg)|*.jpg");
            }
            if ((allowedft & FileTypeEnum.Png) == FileTypeEnum.Png)
            {
                if (f)
                    sb.Append("|");
                f = true;
                sb.Append(Xlator.XI("99145443-fe21-4b7e-a7f0-c70c71b22589","Png")+ " (*.png)|*.png");
            }
                
            if ((allowedft & FileTypeEnum.Tiff) == FileTypeEnum.Tiff)
            {
                if (f)
                    sb.Append("|");
                f = true;
                sb.Append(Xlator.XI("7018040d-1202-42b6-9f28-53a88d661e6c","Tiff") + " (*.tif)|*.tif");
            }
            return sb.ToString();
        }

        /// <summary>
        /// The lowest set flag wins: Jpg|Tiff gives ".jpg", and an empty mask gives "".
        /// </summary>
        protected string GetDefExt(FileTypeEnum allowedft)
        {
            if ((allowedft & FileTypeEnum.Bmp) == FileTypeEnum.Bmp)
                return ".bmp";
            if ((allowedft & FileTypeEnum.Jpg) == FileTypeEnum.Jpg)
                return ".jpg";
            if ((allowedft & FileTypeEnum.Png) == FileTypeEnum.Png)
                return ".png";
            if ((allowedft & FileTypeEnum.Tiff) == FileTypeEnum.Tiff)
                return ".tif";
            return "";
        }

        /// <summary>
        /// The dialog opens with the current settings. On cancel it throws, and Export returns
        /// false; on accept the choice is stored in both the instance and the shared default.
        /// </summary>
        protected void SelectSizeAndRes(Visual owner)
        {
            DlgEditPicFileSizeAndRes sizedlg = new DlgEditPicFileSizeAndRes();
            sizedlg.Owner = Window.GetWindow(owner);
            sizedlg.SizeAndRes = this.SizeAndRes;
            if (sizedlg.ShowDialog() != true)// Cannot just do ==, because of nullable types ...
                throw new TELVINO.ConTeSt.MiscNoSer.RecoverableException(Xlator.XI("2df6e5e1-25a1-485b-96e5-2a62a10b8827", "Storleksdialog avbruten"));
            else
                this.SizeAndRes = defSizeAndRes = sizedlg.SizeAndRes;
        }

        /// <summary>
        /// The file type comes from the extension of the chosen name, not from the selected filter.
        /// Any of the four known extensions is accepted whatever the mask allows.
        /// </summary>
        protected void SelectFilenameAndType(FileTypeEnum allowedft)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.CheckPathExists = true;
            sfd.InitialDirectory = defDirectory;
            sfd.Filter = GetFilter(allowedft);
            sfd.DefaultExt = GetDefExt(allowedft);
            sfd.FileName = ""; // We have no clue about a filename ...

            if (sfd.ShowDialog() != true)// Cannot just do ==, because of nullable types ...
                throw new TELVINO.ConTeSt.MiscNoSer.RecoverableException(Xlator.XI("65295148-195f-435d-9124-db1c9b5b93fe", "Filnamnsdialog avbruten"));
            else
            {
                // Set before the extension check, so FileName keeps the name even when its type is
                // then refused.
                FileName = sfd.FileName;
                // Assume that the user has selected the filter by choosing different extension ...
                FileInfo fi = new FileInfo(FileName);
                // Lowercasing lets ".PNG" match. Other spellings such as ".jpeg" or ".tiff" reach
                // the default case and throw.
                switch (fi.Extension.ToLower())
                {
                    case ".bmp":
                        chosenFileType = FileTypeEnum.Bmp;
                        break;
                    case ".jpg":
                        chosenFileType = FileTypeEnum.Jpg;
                        break;
                    case ".png":
                        chosenFileType = FileTypeEnum.Png;
                        break;
                    case ".tif":
                        chosenFileType = FileTypeEnum.Tiff;
                        break;
                    default:
                        throw new TELVINO.ConTeSt.MiscNoSer.RecoverableException(Xlator.XI("33540aa7-def1-4005-8c21-658266a4301d", "Okänd filtyp"));
                }
            }
        }

        protected void EncodeAndSave()
        {
            // The settings object is rebuilt from SizeAndRes, so setting UsePix here leaves the
            // SizeAndRes object itself untouched.
            MSUT.PicFileSizeAndRes sr = new TELVINO.ConTeSt.Misc.PicFileSizeAndRes(this.SizeAndRes);
            sr.UsePix = true;
            // The control is pinned to the top left and given the target size in
            // device-independent units. It is then measured, arranged at the origin and updated so
            // the render sees that layout. These settings stay on the control after export.
            theUC.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            theUC.VerticalAlignment = VerticalAlignment.Top;
            theUC.Width = MSUT.MeasureCalc.Cm2Inch96(sr.WidthCm);
            theUC.Height = MSUT.MeasureCalc.Cm2Inch96(sr.HeightCm);
            theUC.SnapsToDevicePixels = true;
            theUC.Measure(new Size(MSUT.MeasureCalc.Cm2Inch96(sr.WidthCm), MSUT.MeasureCalc.Cm2Inch96(sr.HeightCm)));
            theUC.Arrange(new Rect(new Size(MSUT.MeasureCalc.Cm2Inch96(sr.WidthCm), MSUT.MeasureCalc.Cm2Inch96(sr.HeightCm))));
            theUC.UpdateLayout();
            // The bitmap is WidthPix by HeightPix at DPI. WPF scales device-independent units by
            // DPI/96, so at 192 DPI a 100-unit width fills 200 pixels.
            RenderTargetBitmap bmp = new RenderTargetBitmap(sr.WidthPix,sr.HeightPix,sr.DPI, sr.DPI, PixelFormats.Pbgra32);
            bmp.Render(theUC);
            // Each case writes one frame. File.Create replaces an existing file, and the using
            // block closes the stream even if the encoder fails.
            switch (chosenFileType)
            {
                case FileTypeEnum.Bmp:
                    BmpBitmapEncoder bmpe = new BmpBitmapEncoder();
                    bmpe.Frames.Add(BitmapFrame.Create(bmp));
                    using (Stream fs = File.Create(FileName))
                    {
                        bmpe.Save(fs);
                    }
                    break;
                case FileTypeEnum.Png:
                    PngBitmapEncoder pnge = new PngBitmapEncoder();
                    pnge.Frames.Add(BitmapFrame.Create(bmp));
                    using (Stream fs = File.Create(FileName))
                    {
                        pnge.Save(fs);
                    }
                    break;
                case FileTypeEnum.Jpg:
                    JpegBitmapEncoder jpge = new JpegBitmapEncoder();
                    jpge.Frames.Add(BitmapFrame.Create(bmp));
                    using(Stream fs = File.Create(FileName))
                    {
                        jpge.Save(fs);
                    }
                    break;
                case FileTypeEnum.Tiff:
                    TiffBitmapEncoder tiffe = new TiffBitmapEncoder();
                    tiffe.Frames.Add(BitmapFrame.Create(bmp));
                    using (Stream fs = File.Create(FileName))
                    {
                        tiffe.Save(fs);
                    }
                    break;
            }
        }

        /// <summary>
        /// Export to Pic file.
        /// </summary>
        /// <param name="owner">Owner of name and size dialogs</param>
        /// <param name="uc">Control to be saved</param>
        /// <param name="allowedft">Mask for file types</param>
        /// <returns>True if successful - false if not</returns>
        public bool Export(Visual owner, UserControl uc, FileTypeEnum allowedft =FileTypeEnum.Bmp | FileTypeEnum.Jpg | FileTypeEnum.Png | FileTypeEnum.Tiff)
        {
            theUC = uc;
            try
            {
                // The file name is asked for before the size, so cancelling either one returns
                // false before anything is written.
                SelectFilenameAndType(allowedft);
                SelectSizeAndRes(owner);
                EncodeAndSave();
            }
            catch
            {
                // Every failure, including a file write error, gives false with no message shown.
                return false;
            }
            return true;
        }
        /// <summary>
        /// Export to Pic file without size dialogue (still filename dialogue) 
        /// </summary>
        /// <param name="owner">Owner of size dialog</param>
        /// <param name="uc">Control to be saved</param>
        /// <param name="filename">Name of picture file</param>
        /// <param name="ft">Picture file format</param>
        /// <returns></returns>
        public bool Export(Visual owner, UserControl uc, string filename, FileTypeEnum ft)
        {
            // The caller's name and type are taken as given; the extension is not compared with
            // ft. The size dialog is still shown.
            theUC = uc;
            FileName = filename;
            chosenFileType = ft;
            try
            {
                SelectSizeAndRes(owner);
                EncodeAndSave();
            }
            catch
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Export to Pic file without any dialogues (need full specification of dialogues)
        /// </summary>
        /// <param name="uc">Control to be saved</param>
        /// <param name="filename">Name of picture file</param>
        /// <param name="ft">Picture file format</param>
        /// <param name="sizeandres">Format of picture file</param>
        /// <returns></returns>
        public bool Export(UserControl uc, string filename, FileTypeEnum ft, MSUT.PicFileSizeAndRes sizeandres)
        {
            theUC = uc;
            FileName = filename;
            chosenFileType = ft;
            // The given settings replace SizeAndRes for this instance only; the shared default is
            // not changed.
            SizeAndRes = sizeandres;
            try
            {
                EncodeAndSave();
            }
            catch
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Open a filename choose dialog ...
        /// </summary>
        /// <param name="filter"></param>
        /// <param name="defext"></param>
        /// <returns></returns>
        public static string SelectFileName(string filter, string defext)
        {
            // Unlike the instance dialogs, this returns null on cancel instead of throwing, and it
            // does not set the file type.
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

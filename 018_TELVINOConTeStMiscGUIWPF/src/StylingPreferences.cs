using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace TELVINO.ConTeSt.MiscGUIWPF
{
    /// <summary>
    /// Process-wide defaults, meant to be replaced by each program before its screens are built.
    /// Each brush is one shared instance, so changing it affects every screen using it.
    /// </summary>
    public static class StylingPreferences
    {
        /// <summary>
        /// The brush that is used for the background around the user and message area
        /// </summary>
        public static Brush BkgBrushMain { get; set; }
        /// <summary>
        /// The brush that is used for the background of the user area
        /// </summary>
        public static Brush BkgBrushUserArea { get; set; }
        /// <summary>
        /// The brush that is used for the background of the message area
        /// </summary>
        public static Brush BkgBrushMsgArea { get; set; }
        /// <summary>
        /// The bitmap that is used for printouts
        /// </summary>
        public static BitmapImage PrintLogo { get; set; }


        static StylingPreferences()
        {
            BkgBrushMain = new SolidColorBrush(Colors.LightGray);
            BkgBrushMsgArea = new SolidColorBrush(Colors.White);
            BkgBrushUserArea = new SolidColorBrush(Colors.LightSlateGray);
            // Stays null unless a program sets it, so code printing the logo must allow for null.
            PrintLogo = null; // The various programs take care of their own logos ...
        }

    }
}

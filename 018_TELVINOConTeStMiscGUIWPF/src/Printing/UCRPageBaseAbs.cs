/*
 * Base for report page controls: derived pages expose title, page number and date texts and two
 * content panels, and named page types are created through a registry of factory delegates.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace TELVINO.ConTeSt.MiscGUIWPF.Printing
{
    public abstract class UCRPageBaseAbs : UserControl
    {
        // Abstract properties so that classes derived from UCRPageBaseAbs are
        // forced to implement them.
        public abstract string TitleText { get; set; }
        public abstract string PageNumberText { get; set; }
        public abstract string DateTimeText { get; set; }
        public abstract StackPanel SPMain { get; }
        public abstract Grid GridMain { get; }

        public static UCRPageBaseAbs CreateDefaultPage()
        {
            return new UCRPageBase();
        }

        public static UCRPageBaseAbs CreatePage(string pagetype)
        {
            try
            {
                // An unknown page type or a failing factory falls back to the default UCRPageBase
                // instead of throwing.
                return PageDic[pagetype]();
            }
            catch
            {
                return new UCRPageBase();
            }
        }

        // Page type declarations and creation
        public delegate UCRPageBaseAbs CreatePageBaseDel();

        /// <summary>
        /// Page type name to factory; the static constructor registers DefaultPage, and more
        /// entries can be added at run time.
        /// </summary>
        public static Dictionary<string, CreatePageBaseDel> PageDic { get; private set; }
            = new Dictionary<string, CreatePageBaseDel>();

        static UCRPageBaseAbs()
        {
            PageDic["DefaultPage"] = CreateDefaultPage;
        }

        public bool GridVisible
        {
            get { return GridMain.Visibility == Visibility.Visible; }
            // Exactly one of GridMain and SPMain is visible: true shows the grid, false the stack
            // panel.
            set
            {
                GridMain.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
                SPMain.Visibility = value ? Visibility.Collapsed : Visibility.Visible;
            }
        }
    }
}

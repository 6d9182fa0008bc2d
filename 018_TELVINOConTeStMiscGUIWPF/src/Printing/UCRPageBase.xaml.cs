/*
 * A report page that exposes its title, page-number and date/time strings as the Text of three
 * header and footer text blocks. It also hands out its main stack panel and grid so callers can
 * add page content.
 */
using System.Windows;
using System.Windows.Controls;

namespace TELVINO.ConTeSt.MiscGUIWPF.Printing
{
    /// <summary>
    /// Interaction logic for UCRPageBase.xaml
    /// </summary>
    public partial class UCRPageBase : UCRPageBaseAbs
    {
        public UCRPageBase()
        {
            InitializeComponent();

            // The three strings start empty until a caller sets them. InitializeComponent must run
            // first because each setter writes to a named element.
            TitleText = "";
            PageNumberText = "";
            DateTimeText = "";
        }

        public override string TitleText    { get { return tbHeaderMiddle.Text; } set { tbHeaderMiddle.Text = value; } }
        public override string PageNumberText { get { return tbFooterMiddle.Text; } set { tbFooterMiddle.Text = value; }
        }

        public override string DateTimeText { get { return tbHeaderRight.Text; } set { tbHeaderRight.Text = value; } }

        public override StackPanel SPMain { get { return spMain; } }
        public override Grid GridMain { get { return gridMain; } }

   }
}
